using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.IO;

internal sealed partial class ScanService
{
    #region Methods

    /// <summary>
    /// Applies the scan settings to the scanner item
    /// </summary>
    /// <param name="_item">Scanner item</param>
    /// <param name="resolution">Scan resolution</param>
    /// <param name="startX">Start position, from left</param>
    /// <param name="startY">Start position, from top</param>
    /// <param name="remainPixX">Pixel width</param>
    /// <param name="remainPixY">Pixel height</param>
    /// <param name="brightness">Brightness</param>
    /// <param name="pages">Pages</param>
    /// <param name="colorDepth">Color depth</param>
    public static void ApplyScanSettings(WIA.IItem _item, int resolution, int startX, int startY, int remainPixX, int remainPixY, int brightness, int pages, int colorDepth)
    {
        // Both axes get the same value, so the scan resolution is square.
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_XRES, resolution);
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_YRES, resolution);
        // Position and extent are pixel counts, so they assume the resolution written above.
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_XPOS, startX);
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_YPOS, startY);
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_XEXTENT, remainPixX);
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_YEXTENT, remainPixY);
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_BRIGHTNESS, brightness);
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_PAGES, pages);
        setWIAProperty(_item.Properties, WIA_Constants.WIA_IPS_CUR_INTENT, colorDepth);
    }

    /// <summary>
    /// Scaner setup, alias the device WIA
    /// </summary>
    public static void ConnectScanner()
    {
        // Every WIA device is listed. Only a scanner whose DeviceID exactly equals
        // ScannerConfig.scannerDeviceId is taken, and if several match, the last one wins.
        WIA.DeviceManagerClass dm = new WIA.DeviceManagerClass();
        IEnumerator iEnum = dm.DeviceInfos.GetEnumerator();
        WIA.DeviceInfo deviceInfo = null;

        while (iEnum.MoveNext())
        {
            WIA.DeviceInfo d = (WIA.DeviceInfo)iEnum.Current;
            if (d != null && d.Type == WIA.WiaDeviceType.ScannerDeviceType &&
                d.DeviceID == ScannerConfig.scannerDeviceId)
                deviceInfo = d;
        }

        // With no match nothing is connected and ScannerConfig.scanner keeps its previous value.
        if (deviceInfo == null)
            throw new Exception("Can't detected the scanners. Please install the latest drivers.");

        // WIA collections are indexed from 1, so Items[1] is the first item.
        ScannerConfig.scanner = deviceInfo.Connect();
        // Full page from the top-left corner, with brightness 0 and pages 0. ColorDepth goes into
        // the intent property.
        ScanService.ApplyScanSettings(ScannerConfig.scanner.Items[1],
                        ScannerConfig.Resolution,
                        0, //X pos
                        0, //Y pos
                        ScannerConfig.PageWidthPixels,
                        ScannerConfig.PageHeightPixels,
                        0,
                        0,
                        ScannerConfig.ColorDepth);
    }


    /// <summary>
    /// Scan
    /// </summary>
    public static Image ScanImage()
    {
        // Requires ConnectScanner to have run first. Otherwise ScannerConfig.scanner is null and
        // this throws.
        WIA.ImageFile imgFile = (WIA.ImageFile)((WIA.IItem)ScannerConfig.scanner.Items[1]).Transfer(WIA_Constants.wiaFormatJPEG);
        byte[] fileData = (byte[])imgFile.FileData.BinaryData;

        // The stream is not disposed because Image.FromStream needs it for the image's whole
        // lifetime.
        MemoryStream ms = new MemoryStream(fileData);
        return Image.FromStream(ms);
    }

    #endregion Methods
}
