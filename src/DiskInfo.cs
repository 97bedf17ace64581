/// <summary>
/// Plain field holder; each string stays null until a caller assigns it.
/// </summary>
public sealed class DiskInfo
{
    #region Fields

    public string ParentId;
    public string SerialNumber;
    public string VolumeLabel;
    public string ComputedKey;

    #endregion Fields
}
