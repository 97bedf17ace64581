/// <summary>
/// The other half of ScanService: the WIA property ids and the setter ApplyScanSettings uses.
/// </summary>
internal sealed partial class ScanService
{
    /// <summary>
    /// Each id is the one its single caller (ApplyScanSettings) writes through it: the names run in
    /// alphabetical order, the values in the usual WIA order (x/y resolution 6147/6148, start x/y
    /// 6149/6150, extent x/y 6151/6152, brightness 6154, contrast 6155, current intent 6146).
    /// </summary>
    private sealed class WIA_Constants
    {
        public const string WIA_IPS_BRIGHTNESS = "6147";
        public const string WIA_IPS_BRIGHTNESS_PERCENT = "6148";
        public const string WIA_IPS_CONTRAST = "6149";
        public const string WIA_IPS_CONTRAST_PERCENT = "6150";
        public const string WIA_IPS_CUR_INTENT = "6151";
        public const string WIA_IPS_GAMMA = "6152";
        public const string WIA_IPS_HORIZONTAL_BED_SIZE = "6154";
        public const string WIA_IPS_PAGES = "6155";
        public const string WIA_IPS_XRES = "6146";
        public const string wiaFormatJPEG = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
    }

    private static void setWIAProperty(WIA.Properties properties, object propertyId, object value)
    {
        WIA.Property property = properties.get_Item(ref propertyId);
        property.set_Value(ref value);
    }
}
