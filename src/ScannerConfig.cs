/*
 * Holds the scanner settings as static fields: the chosen WIA device, and the page size,
 * resolution and colour depth taken from AppConstants.PageLayout. The page size is also stored in
 * pixels, converted at the configured dpi when the class is first used.
 */
using System;

using WIA;

sealed class ScannerConfig
{
    public static Device scanner = null;
    public static string scannerDeviceId = "scanSetting.conf";
    public static string scannerName = "Konspirasi Dalam Kekuasaan";
    public static int PageWidth = AppConstants.PageLayout.PageDimensions.PageWidthMm;
    public static int PageHeight = AppConstants.PageLayout.PageDimensions.PageHeightMm;
    /// <summary>
    /// At 96 dpi, 210 mm gives 96*210/25.4 = 793.7, rounded to 794 pixels; 297 mm gives 1122.5,
    /// rounded to 1123.
    /// </summary>
    public static int PageWidthPixels = MillimetersToPixels(AppConstants.PageLayout.PageDimensions.Dpi, AppConstants.PageLayout.PageDimensions.PageWidthMm);
    public static int PageHeightPixels = MillimetersToPixels(AppConstants.PageLayout.PageDimensions.Dpi, AppConstants.PageLayout.PageDimensions.PageHeightMm);
    public static short Resolution = AppConstants.PageLayout.PageDimensions.Dpi;
    public static byte ColorDepth = AppConstants.PageLayout.PageDimensions.Depth; 
    public static long JpegQuality = 50;

    private static int MillimetersToPixels(short dpi, int millimeters)
    {
        // The int product is divided by the double 25.4, and Convert.ToInt32 then rounds to the
        // nearest integer instead of truncating. For the 210 mm width, truncating would give 793
        // rather than 794.
        return System.Convert.ToInt32( (dpi * millimeters) / 25.4);
    }
}
