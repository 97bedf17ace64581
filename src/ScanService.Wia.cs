/// <summary>
/// The other half of ScanService: the WIA property ids and the setter ApplyScanSettings uses.
/// </summary>
internal sealed partial class ScanService
{
    /// <summary>
    /// WIA's own ids for the item properties ApplyScanSettings writes, and its JPEG format id.
    /// </summary>
    private sealed class WIA_Constants
    {
        public const string WIA_IPS_CUR_INTENT = "6146";
        public const string WIA_IPS_XRES = "6147";
        public const string WIA_IPS_YRES = "6148";
        public const string WIA_IPS_XPOS = "6149";
        public const string WIA_IPS_YPOS = "6150";
        public const string WIA_IPS_XEXTENT = "6151";
        public const string WIA_IPS_YEXTENT = "6152";
        public const string WIA_IPS_BRIGHTNESS = "6154";
        public const string WIA_IPS_PAGES = "3096";
        public const string wiaFormatJPEG = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
    }

    private static void setWIAProperty(WIA.Properties properties, object propertyId, object value)
    {
        WIA.Property property = properties.get_Item(ref propertyId);
        property.set_Value(ref value);
    }
}
