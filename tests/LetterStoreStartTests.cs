using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Ui;

public class LetterStoreStartTests : IDisposable
{
    /// <summary>
    /// Deleted before and after each test, so every start begins without stored settings.
    /// </summary>
    private static readonly string ConfigPath = Path.Combine(AppConstants.Paths.applicationFolder, StringResources.bin(206011561));
    private readonly Modals modals = new Modals();
    private MainForm form;

    public LetterStoreStartTests()
    {
        // File.Delete does not throw when the file is missing.
        File.Delete(ConfigPath);
        UseThisMachine();
    }

    public void Dispose()
    {
        if (form != null && !form.IsDisposed)
        {
            // A leftover queued answer could otherwise decide a close confirmation.
            modals.Answers.Clear();
            form.Close();
        }
        modals.Dispose();
        File.Delete(ConfigPath);
    }

    /// <summary>A click on a ribbon button or orb item of the main window, as its control raises it.</summary>
    private void Click(string button)
    {
        Call(Get<RibbonButton>(form, button), "OnClick");
    }

    private T Child<T>() where T : Form
    {
        // Single fails if the window opened twice or not at all.
        return form.MdiChildren.OfType<T>().Single();
    }

    private void Start()
    {
        form = new MainForm();
        form.Show();
        // Lets the startup message about the missing config file appear and be recorded.
        Application.DoEvents();
    }

    private ConnectionSettingsForm SaveSettings(string host)
    {
        Click("connectionButton");
        ConnectionSettingsForm settings = Child<ConnectionSettingsForm>();
        settings.UserTextBox.Text = "tester";
        settings.PortTextBox.Text = "3306";
        settings.HostTextBox.Text = host;
        settings.PasswordTextBox.Text = "tester";
        Call(settings, "SaveButton_Click", null, EventArgs.Empty);
        return settings;
    }

    [Fact]
    public void L1_StartOpensTheRibbonWindowAndReportsTheMissingConfigFile()
    {
        Start();

        Assert.Equal(new[] { StringResources.bin(206011576) }, modals.Messages);
        Assert.True(form.Visible && form.IsMdiContainer);
        Assert.Equal(AppConstants.ApplicationInfo.GetTitle(), form.Text);
        Assert.True(Get<StatusStrip>(form, "statusStrip").Visible);
        Assert.False(Get<RibbonPanel>(form, "recordsPanel").Enabled);
        Click("aboutButton");
        Assert.True(Child<AboutForm>().Visible);
    }

    [Fact]
    public void L1_DiskMonitorFailureIsShownInItsLabelNotFatal()
    {
        Start();
        Call(form, "InitializeServices");
        ToolStripStatusLabel label = Get<ToolStripStatusLabel>(form, "diskStatusLabel");
        string before = label.Text;
        // Waits up to 2 s (100 × 20 ms) for the monitor's first status text.
        for (int i = 0; i < 100 && label.Text == before; i++) { Application.DoEvents(); Thread.Sleep(20); }

        DiskMonitor monitor = Get<DiskMonitor>(form, "diskMonitor");
        // The error comes from another thread; pumping until it ends keeps a synchronous Invoke
        // back to the UI thread from blocking forever.
        Thread worker = new Thread(() => monitor.RaiseError(new Exception("disk query failed")));
        worker.Start();
        while (worker.IsAlive) { Application.DoEvents(); Thread.Sleep(10); }

        Assert.Equal("disk query failed", label.Text);
    }

    [Fact]
    public void L2_SaveTestsTheConnectionStoresTheFileAndTheNextStartReadsIt()
    {
        Start();
        SaveSettings("127.0.0.1");

        Assert.Equal(StringResources.GetString(206024274), modals.Messages.Last());
        Assert.True(AppConstants.ApplicationInfo.isConnected);
        string[] lines = File.ReadAllLines(ConfigPath);
        // The password is stored encrypted and the host as plain text.
        Assert.Contains(StringResources.bin(206011011) + AesCipher.EncryptText("tester"), lines);
        Assert.Contains(StringResources.bin(206010995) + "127.0.0.1", lines);

        modals.Messages.Clear();
        form.Close();
        Start();
        // The second start found the stored file, so the missing-config message is not repeated.
        Assert.DoesNotContain(StringResources.bin(206011576), modals.Messages);
        Assert.Equal(string.Format(StringResources.GetString(206005366), "127.0.0.1", "tester", "3306"), Get<ToolStripStatusLabel>(form, "connectionLabel").Text);
    }

    [Fact]
    public void L2_WrongHostIsRefusedAndNothingIsSaved()
    {
        Start();
        // Names under .invalid never resolve, so the connection test fails.
        SaveSettings("no-such-host.invalid");

        Assert.Equal(StringResources.GetString(206024226), modals.Messages.Last());
        Assert.False(AppConstants.ApplicationInfo.isConnected);
        Assert.False(File.Exists(ConfigPath));
    }

    [Fact]
    public void L3_LoginWarnsOfflineFailsAsReportedAndLogoutResets()
    {
        Start();
        Click("loginMenuItem");
        Assert.Equal(StringResources.GetString(206005046), modals.Messages.Last());

        SaveSettings("127.0.0.1");
        // Cancel follows Save so the dialog closes even when the failed login leaves it open.
        modals.Handlers[typeof(LoginDialog)] = dialog =>
        {
            LoginDialog login = (LoginDialog)dialog;
            login.loginTextBox.Text = "user";
            login.passwordTextBox.Text = "secret";
            login.saveButton.PerformClick();
            login.cancelButton.PerformClick();
        };
        modals.Messages.Clear();
        Click("loginMenuItem");
        Assert.StartsWith(StringResources.GetString(205985501), modals.Messages.Single());
        Assert.False(Get<RibbonPanel>(form, "recordsPanel").Enabled);

        // Sets the session as a successful login would.
        form.StartSession(0, "admin", "administrator", 0, "secret", new List<string> { "all" });
        form.Reconnect();
        Assert.True(Get<RibbonPanel>(form, "recordsPanel").Enabled && Get<RibbonPanel>(form, "dataPanel").Enabled);
        Assert.Equal(StringResources.GetString(206005035), Get<RibbonOrbMenuItem>(form, "loginMenuItem").Text);

        // While logged in, the same item logs out.
        Click("loginMenuItem");
        Assert.False(Get<RibbonPanel>(form, "recordsPanel").Enabled || Get<RibbonPanel>(form, "reportsPanel").Enabled);
        Assert.Equal(StringResources.GetString(205985061), Get<RibbonOrbMenuItem>(form, "loginMenuItem").Text);

        // The first exit is declined; the second, with no queued answer left, closes the window.
        modals.Answers.Enqueue(DialogResult.Cancel);
        Click("exitMenuItem");
        Assert.False(form.IsDisposed);
        Click("exitMenuItem");
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void L9_EachMissingWindowOpensAsAnMdiChild()
    {
        Start();
        form.StartSession(7, "clerk", "archive", 1, "secret", new List<string> { "all" });
        form.Reconnect();

        Click("profileButton");
        Click("archiveButton");
        Click("logButton");
        Click("importButton");
        Click("monitorButton");
        Click("taskButton");
        Click("detailButton");
        Click("aboutButton");
        Click("helpButton");

        Type[] expected = { typeof(ProfileForm), typeof(ArchiveForm), typeof(LogForm), typeof(ImportForm), typeof(MonitorForm), typeof(TaskForm), typeof(DetailForm), typeof(AboutForm), typeof(HelpForm2) };
        foreach (Type type in expected)
        {
            Assert.Contains(form.MdiChildren, child => child.GetType() == type && child.Visible);
        }
        Assert.Equal(File.ReadAllText(Logger.logFilePath), Get<TextBox>(Child<LogForm>(), "logTextBox").Text);

        bool passwordWindowShown = false;
        modals.Handlers[typeof(ChangePasswordForm)] = dialog => { passwordWindowShown = true; dialog.Close(); };
        Get<Button>(Child<ProfileForm>(), "changePasswordButton").PerformClick();
        Assert.True(passwordWindowShown);
    }
}
