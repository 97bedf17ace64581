using System.Drawing;

/// <summary>
/// One search result, as ItemLoader reads it: the user name, the kind label (the word the lists
/// browser compares its type labels with), the record's name, a sub text and a photo, and the
/// row's ids. SearchForm hands UserName, Name, SubText, Photo and KindLabel to its callback as name,
/// address, phone, picture and group; the lists browser puts the first two into its detail grid's
/// value and name columns.
/// </summary>
public sealed class ItemRecord
{
    public Image Photo;
    public string UserName;
    public string Name;
    public string KindLabel;
    public string SubText;
    public string GenId;
    public int PersonIdNumber;
    public int Identity;

    public ItemRecord(string userName, string kindLabel, string name, string subText, Image photo, string genId, int personIdNumber, int identity)
    {
        this.UserName = userName;
        this.KindLabel = kindLabel;
        this.Name = name;
        this.SubText = subText;
        this.Photo = photo;
        this.GenId = genId;
        this.PersonIdNumber = personIdNumber;
        this.Identity = identity;
    }

    public override string ToString()
    {
        return this.UserName;
    }
}
