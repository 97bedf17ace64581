using System.Drawing;

/// <summary>
/// One search result: four texts and a photo, as ItemLoader reads them, and the row's ids.
/// SearchForm hands fv as the name, fw as the address, fy as the phone, fx as the group and fu
/// as the picture to its callback. The lists browser puts the name and fw into its detail grid's
/// value and name columns, so fw is the record's name (ItemLoader's third text) and fx the kind
/// label (the second, the word the browser compares its type labels with).
/// </summary>
public sealed class ItemRecord
{
    public Image fu;
    public string fv;
    public string fw;
    public string fx;
    public string fy;
    public string GenId;
    public int PersonIdNumber;
    public int Identity;

    public ItemRecord(string userName, string kindLabel, string name, string subText, Image photo, string genId, int personIdNumber, int identity)
    {
        this.fv = userName;
        this.fx = kindLabel;
        this.fw = name;
        this.fy = subText;
        this.fu = photo;
        this.GenId = genId;
        this.PersonIdNumber = personIdNumber;
        this.Identity = identity;
    }

    public override string ToString()
    {
        return this.fv;
    }
}
