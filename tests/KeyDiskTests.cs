using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Ui;

/// <summary>
/// LetterStore job L8: the disk monitor over the WMI stand-in, the key store, the notifier, the key
/// window and the key-disk gate on the editor's save. The start stops before the services here (the
/// config file and the store's column type are hidden), so the tests start them as MainForm does.
/// </summary>
public class KeyDiskTests : IDisposable
{
    private static readonly string StorePath = RecordStore.GetStorePath();
    // Every message box is answered with OK and its text kept.
    private readonly Modals modals = new Modals();
    private MainForm form;

    public KeyDiskTests()
    {
        UseThisMachine();
    }

    public void Dispose()
    {
        if (form != null && !form.IsDisposed)
        {
            Get<DiskMonitor>(form, "diskMonitor").Stop();
            Get<UiInvoker>(form, "uiInvoker").Stop();
            form.Dispose();
        }
        modals.Dispose();
        File.Delete(StorePath);
    }

    private ToolStripStatusLabel DiskLabel { get { return Get<ToolStripStatusLabel>(form, "diskStatusLabel"); } }

    // The main window behind the login, with the services MainForm_Load starts.
    private void StartServices(int rank)
    {
        form = new MainForm();
        form.Show();
        form.StartSession(1, "tester", "staff", rank, string.Empty, new List<string>());
        Call(form, "InitializeServices");
        PumpUntil(() => DiskLabel.Text == StringResources.GetString(206005696));
    }

    [Fact]
    public void L8_MonitorReadsTheDisksThroughWmiAndShowsItsResultAtStartAndOnRequest()
    {
        StartServices(1);
        Assert.Equal(StringResources.GetString(206005696), DiskLabel.Text);

        DiskLabel.Text = "x";
        Get<DiskMonitor>(form, "diskMonitor").RequestRefresh();
        PumpUntil(() => DiskLabel.Text != "x");

        Assert.Equal(StringResources.GetString(206005696), DiskLabel.Text);
        Assert.False(Get<UiInvoker>(form, "uiInvoker").HasFlaggedDisks);
    }

    [Fact]
    public void L8_KeyStoreDerivesItsKeyAndStopsAtTheHiddenColumnTypeLeavingTheStoreFile()
    {
        File.WriteAllText(StorePath, "stored keys\n");

        Assert.Throws<ArgumentNullException>(() => RecordStore.Initialize());

        Assert.Equal("stored keys\n", File.ReadAllText(StorePath));
        string key = AppConstants.LookupTables.lastQuery, iv = AppConstants.LookupTables.lastStatus;
        Assert.Equal("<table/>", RijndaelCipher.DecryptString(RijndaelCipher.EncryptString("<table/>", key, iv), key, iv));
    }

    [Fact]
    public void L8_DriveArrivalAndRemovalAskTheMonitorForANewReading()
    {
        StartServices(1);
        FieldInfo drives = typeof(Notifier).GetField("drives", BindingFlags.NonPublic | BindingFlags.Instance);
        Notifier notifier = Get<Notifier>(form, "notifier");

        foreach (List<string> before in new[] { new List<string>(), new List<string>(DriveInfo.GetDrives().Select(d => d.Name)) { "/media/gone/" } })
        {
            drives.SetValue(notifier, before);
            DiskLabel.Text = "x";
            PumpUntil(() => DiskLabel.Text != "x");
            Assert.Equal(StringResources.GetString(206005696), DiskLabel.Text);
        }
    }

    [Fact]
    public void L8_KeyWindowRefusesRank2AndABadKeyFileLeavesTheStore()
    {
        StartServices(2);
        Call(Get<RibbonButton>(form, "dataImportButton"), "OnClick");
        DataImportForm keys = form.MdiChildren.OfType<DataImportForm>().Single();
        Assert.Equal(4, Get<RecordGrid>(keys, "recordGrid").Columns.Count);

        Call(keys, "ImportButton_Click", null, EventArgs.Empty);
        PumpUntil(() => modals.Messages.Count > 0);
        Assert.Equal(StringResources.GetString(206022921), modals.Messages.Last());

        // Below the file dialog (its filter text is hidden): a file that is not a key file.
        string bad = Path.GetTempFileName();
        File.WriteAllText(bad, "not a key file\n");
        File.WriteAllText(StorePath, "stored keys\n");
        Assert.Throws<ArgumentNullException>(() => RecordStore.Initialize());
        Assert.ThrowsAny<FormatException>(() => RecordStore.ImportRecord(bad));
        Assert.Equal("stored keys\n", File.ReadAllText(StorePath));
        File.Delete(bad);
    }

    [Fact]
    public void L8_EditorSaveStaysRefusedWithoutARegisteredKeyDisk()
    {
        StartServices(1);
        UiInvoker invoker = Get<UiInvoker>(form, "uiInvoker");
        // The editor's window stops in its InitializeComponent on a hidden file-dialog filter here:
        // its gate is taken on an editor object that skipped it.
        object editor = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(RecordEditorForm));
        modals.Messages.Clear();

        MethodInfo confirmed = typeof(RecordEditorForm).GetMethod("OnSaveConfirmed", BindingFlags.NonPublic | BindingFlags.Instance);
        invoker.Enqueue(form, (ConfirmCallback)Delegate.CreateDelegate(typeof(ConfirmCallback), editor, confirmed));
        PumpUntil(() => modals.Messages.Count > 0);

        Assert.False(invoker.HasFlaggedDisks);
        Assert.Equal(new[] { StringResources.Get(206034903) }, modals.Messages);
    }
}
