using System.Drawing;

/// <summary>
/// One search result: four texts and a photo, as ItemLoader reads them, and the row's ids.
/// SearchForm reads the texts as fv, fw, fx, fy and the photo as fu.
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
        this.fw = kindLabel;
        this.fx = name;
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
