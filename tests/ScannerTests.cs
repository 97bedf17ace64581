using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Job L7 (scanner settings and scanning) on the WIA stand-in, which lists one scanner.
/// </summary>
public class ScannerTests : IDisposable
{
    private const string DeviceId = "{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}\\0000";
    private static readonly string ConfigPath = Path.Combine(AppConstants.Paths.applicationFolder, StringResources.bin(206011561));
    private readonly MainForm mainForm = new MainForm();
    private readonly List<string> messages = new List<string>();
    private readonly Timer closer = new Timer { Interval = 50 };

    public ScannerTests()
    {
        ScannerConfig.scanner = null;
        ScannerConfig.defaultScanName = DeviceId;
        ScannerConfig.Resolution = 150;
        ScannerConfig.PageWidthPixels = 874;
        ScannerConfig.PageHeightPixels = 1240;
        // Every message box a test reaches is answered, and its text kept.
        closer.Tick += delegate
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
            {
                messages.Add(Convert.ToString(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)));
                box.DialogResult = DialogResult.OK;
            }
        };
        closer.Start();
    }

    public void Dispose()
    {
        closer.Dispose();
        mainForm.Dispose();
        ScannerConfig.scanner = null;
        ScannerConfig.defaultScanName = "scanSetting.conf";
        File.Delete(ConfigPath);
    }

    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    private static void Click(object owner, string handler)
    {
        owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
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
        Assert.Equal(new object[] { 2, 150, 150, 0, 0, 874, 1240, 0 }, new[] { 6146, 6147, 6148, 6149, 6150, 6151, 6152, 6154 }.Select(value));
        Image page = ScanService.ScanImage();
        Assert.Equal(new Size(874, 1240), page.Size);
    }

    [Fact]
    public void PhotoDetailsShowsTheSettingsAndTheTestScanWithItsSize()
    {
        ScannerConfig.defaultScanId = "Flatbed Scanner";
        PhotoDetailsForm form = PhotoDetails(1);
        form.ShowImageInfo();
        Assert.Equal("Flatbed Scanner", Field<TextBox>(form, "_textBoxScannerName").Text);
        Assert.Equal("150", Field<TextBox>(form, "_textBoxResolution").Text);

        Click(form, "_buttonScan_Click");

        // An A5 page at 150 dpi (874x1240) with its long side brought to 1000 pixels.
        Assert.Empty(messages);
        Assert.Equal(new Size(705, 1000), Field<PictureBox>(form, "_pictureBoxPreview").Image.Size);
        Label info = Field<Label>(form, "_labelImageInfo");
        Assert.True(info.Visible);
        Assert.StartsWith(StringResources.Get(206021601) + 705 + StringResources.Get(206021528) + 1000, info.Text);
        form.Close();
    }

    [Fact]
    public void SettingsAreRefusedForRankTwoAndOtherwiseAppliedStoredSavedAndShown()
    {
        PhotoDetailsForm refused = PhotoDetails(2);
        Click(refused, "_buttonSettings_Click");
        Assert.Equal(new[] { StringResources.Get(206022921) }, messages);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is DetailsDialog);

        PhotoDetailsForm form = PhotoDetails(1);
        var dialog = new DetailsDialog(form);
        dialog.Show();
        ListBox devices = Field<ListBox>(dialog, "lstDevices");
        Assert.Equal(new object[] { "Flatbed Scanner" }, devices.Items.Cast<object>());
        devices.SelectedIndex = 0;
        ComboBox paper = Field<ComboBox>(dialog, "cmbPageSize");
        paper.SelectedItem = "A5";
        Assert.Equal("148", Field<TextBox>(dialog, "txtWidth").Text);
        // The resolution list's text comes from the hidden table (here the id's digits, which do not
        // fit an Int16): the test gives the list a number as the real table would.
        ComboBox resolution = Field<ComboBox>(dialog, "cmbResolution");
        resolution.Items.Add("300");
        resolution.SelectedItem = "300";

        Click(dialog, "btnScan_Click");

        Assert.Empty(messages.Skip(1));
        Assert.Equal(new object[] { "Flatbed Scanner", DeviceId, (short)300, 148, 210, 1748, 2480, 50L },
            new object[] { ScannerConfig.defaultScanId, ScannerConfig.defaultScanName, ScannerConfig.Resolution, ScannerConfig.PageWidth,
                ScannerConfig.PageHeight, ScannerConfig.PageWidthPixels, ScannerConfig.PageHeightPixels, ScannerConfig.MaxFileSize });
        Assert.Equal(1748, ScannerConfig.scanner.Items[1].Properties[6151].get_Value());
        string[] saved = File.ReadAllLines(ConfigPath);
        Assert.Contains(StringResources.bin(206011088) + DeviceId, saved);
        Assert.Contains(StringResources.bin(206010662) + 148, saved);
        Assert.Equal("300", Field<TextBox>(form, "_textBoxResolution").Text);
        Assert.EndsWith("Flatbed Scanner", Field<ToolStripStatusLabel>(mainForm, "scannerLabel").Text);
        Assert.True(dialog.IsDisposed);
        form.Close();
    }

    [Fact]
    public void TheImagePickersCaptureScansFromTheSameDevice()
    {
        var picker = new ImagePickerForm(1, 1, null, "", "", null, mainForm);
        picker.Show();

        Click(picker, "_buttonCapture_Click");

        Assert.Empty(messages);
        Assert.Equal(new Size(874, 1240), Field<PictureBox>(picker, "_pictureBoxRaster").Image.Size);
        Assert.Equal(DeviceId, ScannerConfig.scanner.DeviceID);
        picker.Close();
    }
}
