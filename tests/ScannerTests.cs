using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Ui;

/// <summary>
/// Job L7 (scanner settings and scanning) on the WIA stand-in, which lists one scanner.
/// </summary>
public class ScannerTests : IDisposable
{
    private const string DeviceId = "{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}\\0000";
    private static readonly string ConfigPath = Path.Combine(AppConstants.Paths.applicationFolder, StringResources.bin(206011561));
    private readonly MainForm mainForm = new MainForm();
    // Every message box a test reaches is answered, and its text kept.
    private readonly Modals modals = new Modals();

    /// <summary>
    /// xUnit builds a new instance for each test, so ScannerConfig's static values are set fresh
    /// here. 874x1240 is an A5 page (148x210 mm) at 150 dpi: 148 / 25.4 * 150 = 874 and 210 / 25.4
    /// * 150 = 1240.
    /// </summary>
    public ScannerTests()
    {
        ScannerConfig.scanner = null;
        ScannerConfig.scannerDeviceId = DeviceId;
        ScannerConfig.Resolution = 150;
        ScannerConfig.PageWidthPixels = 874;
        ScannerConfig.PageHeightPixels = 1240;
    }

    /// <summary>
    /// ScannerConfig is static and shared by every test. The connected scanner and the saved
    /// settings file are cleared so the next test starts without them. File.Delete does not throw
    /// when the file is absent.
    /// </summary>
    public void Dispose()
    {
        modals.Dispose();
        mainForm.Dispose();
        ScannerConfig.scanner = null;
        ScannerConfig.scannerDeviceId = "scanSetting.conf";
        File.Delete(ConfigPath);
    }

    private PhotoDetailsForm PhotoDetails(int rank)
    {
        var form = new PhotoDetailsForm(mainForm, new RecordSet(1, "user", "category", rank, "", new List<string>()));
        form.Show();
        return form;
    }

    [Fact]
    public void ConnectScannerPutsEachSettingOnItsOwnWiaPropertyAndScansThatPage()
    {
        ScannerConfig.ColorDepth = 2;
        ScanService.ConnectScanner();

        WIA.Properties item = ScannerConfig.scanner.Items[1].Properties;
        Func<int, object> value = id => item[id].get_Value();
        // In order: ColorDepth, the resolution on both axes, a zero origin, the page size in
        // pixels from the constructor, then 0.
        Assert.Equal(new object[] { 2, 150, 150, 0, 0, 874, 1240, 0 }, new[] { 6146, 6147, 6148, 6149, 6150, 6151, 6152, 6154 }.Select(value));
        Image page = ScanService.ScanImage();
        Assert.Equal(new Size(874, 1240), page.Size);
    }

    [Fact]
    public void PhotoDetailsShowsTheSettingsAndTheTestScanWithItsSize()
    {
        ScannerConfig.scannerName = "Flatbed Scanner";
        PhotoDetailsForm form = PhotoDetails(1);
        form.ShowImageInfo();
        Assert.Equal("Flatbed Scanner", Get<TextBox>(form, "_textBoxScannerName").Text);
        Assert.Equal("150", Get<TextBox>(form, "_textBoxResolution").Text);

        Call(form, "_buttonScan_Click", null, EventArgs.Empty);

        // An A5 page at 150 dpi (874x1240) with its long side brought to 1000 pixels.
        Assert.Empty(modals.Messages);
        // 874 * 1000 / 1240 = 704.8, which rounds to 705.
        Assert.Equal(new Size(705, 1000), Get<PictureBox>(form, "_pictureBoxPreview").Image.Size);
        Label info = Get<Label>(form, "_labelImageInfo");
        Assert.True(info.Visible);
        Assert.StartsWith(StringResources.Get(206021601) + 705 + StringResources.Get(206021528) + 1000, info.Text);
        form.Close();
    }

    [Fact]
    public void SettingsAreRefusedForRankTwoAndOtherwiseAppliedStoredSavedAndShown()
    {
        PhotoDetailsForm refused = PhotoDetails(2);
        Call(refused, "_buttonSettings_Click", null, EventArgs.Empty);
        // The rank 2 form refuses with exactly one message box and opens no settings dialog.
        Assert.Equal(new[] { StringResources.Get(206022921) }, modals.Messages);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is DetailsDialog);

        PhotoDetailsForm form = PhotoDetails(1);
        var dialog = new DetailsDialog(form);
        dialog.Show();
        ListBox devices = Get<ListBox>(dialog, "lstDevices");
        Assert.Equal(new object[] { "Flatbed Scanner" }, devices.Items.Cast<object>());
        devices.SelectedIndex = 0;
        ComboBox paper = Get<ComboBox>(dialog, "cmbPageSize");
        paper.SelectedItem = "A5";
        // 148 is the A5 width in millimetres.
        Assert.Equal("148", Get<TextBox>(dialog, "txtWidth").Text);
        // The resolution list's text comes from the hidden table (here the id's digits, which do not
        // fit an Int16): the test gives the list a number as the real table would.
        ComboBox resolution = Get<ComboBox>(dialog, "cmbResolution");
        resolution.Items.Add("300");
        resolution.SelectedItem = "300";

        Call(dialog, "btnScan_Click", null, EventArgs.Empty);

        // The first message is the rank 2 refusal above; the scan must add none.
        Assert.Empty(modals.Messages.Skip(1));
        // At 300 dpi on A5, 148 / 25.4 * 300 = 1748 and 210 / 25.4 * 300 = 2480 pixels.
        Assert.Equal(new object[] { "Flatbed Scanner", DeviceId, (short)300, 148, 210, 1748, 2480, 50L },
            new object[] { ScannerConfig.scannerName, ScannerConfig.scannerDeviceId, ScannerConfig.Resolution, ScannerConfig.PageWidth,
                ScannerConfig.PageHeight, ScannerConfig.PageWidthPixels, ScannerConfig.PageHeightPixels, ScannerConfig.JpegQuality });
        // The new width must reach the connected device's item, not only ScannerConfig.
        Assert.Equal(1748, ScannerConfig.scanner.Items[1].Properties[6151].get_Value());
        string[] saved = File.ReadAllLines(ConfigPath);
        Assert.Contains(StringResources.bin(206011088) + DeviceId, saved);
        Assert.Contains(StringResources.bin(206010662) + 148, saved);
        Assert.Equal("300", Get<TextBox>(form, "_textBoxResolution").Text);
        Assert.EndsWith("Flatbed Scanner", Get<ToolStripStatusLabel>(mainForm, "scannerLabel").Text);
        // A successful scan closes the settings dialog.
        Assert.True(dialog.IsDisposed);
        form.Close();
    }

    [Fact]
    public void TheImagePickersCaptureScansFromTheSameDevice()
    {
        var picker = new ImagePickerForm(1, 1, null, "", "", null, mainForm);
        picker.Show();

        Call(picker, "_buttonCapture_Click", null, EventArgs.Empty);

        Assert.Empty(modals.Messages);
        Assert.Equal(new Size(874, 1240), Get<PictureBox>(picker, "_pictureBoxRaster").Image.Size);
        // The picker scans from the device id set in the constructor.
        Assert.Equal(DeviceId, ScannerConfig.scanner.DeviceID);
        picker.Close();
    }
}
