/*
 * Builds the application's main MDI window: a ribbon with two tabs of panels and buttons, an orb
 * menu with login and exit items, and a status strip whose information labels alternate with
 * spacer labels. On load it prepares paths, configuration, the record store and the disk
 * monitoring services, then tries a database connection and records the outcome in shared
 * AppConstants flags that the login menu checks. StartSession stores a RecordSet, and ApplyMode
 * switches between a logged-out mode that disables the work panels and a logged-in mode that fills
 * the user and tag labels from that session. Each ribbon button lazily creates its MDI child form,
 * recreating it once disposed, and most of them pass in the session current at that moment.
 * Closing asks for confirmation and then stops the disk monitor and the UI invoker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

public sealed class MainForm : RibbonForm
{
    /// <summary>
    /// InitializeComponent below never assigns this, so Dispose only disposes it when it has been
    /// set.
    /// </summary>
    private IContainer components;
    private Ribbon ribbon;
    private RibbonTab mainTab;
    private RibbonTab systemTab;
    private StatusStrip statusStrip;
    private RibbonPanel dataPanel;
    private RibbonButton photoDetailsButton;
    private RibbonButton detailButton;
    private RibbonOrbMenuItem loginMenuItem;
    private ToolStripStatusLabel connectionLabel;
    /// <summary>
    /// All five spacer labels share one resource string as text; their place between the
    /// information labels comes from the array order built in InitializeComponent.
    /// </summary>
    private ToolStripStatusLabel separatorLabel1;
    private ToolStripStatusLabel versionLabel;
    private ToolStripStatusLabel separatorLabel2;
    private ToolStripStatusLabel userLabel;
    private ToolStripStatusLabel separatorLabel3;
    private ToolStripStatusLabel tagsLabel;
    private RibbonPanel recordsPanel;
    private RibbonPanel editorPanel;
    private RibbonButton editorButton;
    private RibbonButton browseButton;
    private RibbonButton profileButton;
    private RibbonButton archiveButton;
    private RibbonButton logButton;
    private RibbonSeparator recordsSeparator;
    private RibbonButton importButton;
    private RibbonPanel reportsPanel;
    private RibbonButton monitorButton;
    private RibbonButton reportButton;
    private RibbonButton taskButton;
    private RibbonButton dataImportButton;
    private RibbonPanel infoPanel;
    private RibbonButton aboutButton;
    private RibbonButton helpButton;
    private ToolStripStatusLabel separatorLabel4;
    private ToolStripStatusLabel diskStatusLabel;
    private RibbonPanel connectionPanel;
    private RibbonButton connectionButton;
    private ToolStripStatusLabel separatorLabel5;
    private ToolStripStatusLabel scannerLabel;
    private RibbonSeparator orbSeparator;
    private RibbonOrbMenuItem exitMenuItem;
    /// <summary>
    /// Created in MainForm_Load before the first connection attempt and shared with every
    /// ConnectionSettingsForm instance.
    /// </summary>
    private Authenticator authenticator;
    /// <summary>
    /// Each child form field holds the last instance its button handler created; once that form is
    /// closed and disposed, the next click replaces it.
    /// </summary>
    private PhotoDetailsForm photoDetailsForm;
    private ConnectionSettingsForm connectionSettingsForm;
    private DetailForm detailForm;
    private DataImportForm dataImportForm;
    private AboutForm aboutForm;
    private HelpForm2 helpForm;
    private ProfileForm profileForm;
    private ArchiveForm archiveForm;
    private LogForm logForm;
    private RecordBrowserForm recordBrowserForm;
    private ImportForm importForm;
    private RecordEditorForm recordEditorForm;
    private MonitorForm monitorForm;
    private ReportForm reportForm;
    private TaskForm taskForm;
    /// <summary>
    /// Built with this form and the UI invoker in InitializeServices. Its three callbacks write
    /// diskStatusLabel, and it is also handed to DataImportForm.
    /// </summary>
    private DiskMonitor diskMonitor;
    private Notifier notifier;
    /// <summary>
    /// Started before the disk monitor that receives it, and stopped after that monitor when the
    /// window closes.
    /// </summary>
    private UiInvoker uiInvoker;
    /// <summary>
    /// Null until StartSession runs. Child forms capture whatever value it holds when they are
    /// constructed.
    /// </summary>
    private RecordSet session;

    public MainForm()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the ribbon, orb menu and status strip and wires every Click handler. Layout is
    /// suspended on the strip and the form while items are added, then resumed at the end.
    /// Captions, control names and most images are looked up by numeric key in StringResources and
    /// the form's resource manager. The form becomes a maximised MDI container, and Load and
    /// FormClosing are hooked here, so MainForm_Load can only run after this method has finished.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        this.mainTab = new RibbonTab();
        this.recordsPanel = new RibbonPanel();
        this.profileButton = new RibbonButton();
        this.archiveButton = new RibbonButton();
        this.logButton = new RibbonButton();
        this.importButton = new RibbonButton();
        this.recordsSeparator = new RibbonSeparator();
        this.browseButton = new RibbonButton();
        this.editorPanel = new RibbonPanel();
        this.editorButton = new RibbonButton();
        this.reportsPanel = new RibbonPanel();
        this.monitorButton = new RibbonButton();
        this.reportButton = new RibbonButton();
        this.taskButton = new RibbonButton();
        this.systemTab = new RibbonTab();
        this.connectionPanel = new RibbonPanel();
        this.connectionButton = new RibbonButton();
        this.dataPanel = new RibbonPanel();
        this.photoDetailsButton = new RibbonButton();
        this.detailButton = new RibbonButton();
        this.dataImportButton = new RibbonButton();
        this.infoPanel = new RibbonPanel();
        this.aboutButton = new RibbonButton();
        this.helpButton = new RibbonButton();
        this.statusStrip = new StatusStrip();
        this.connectionLabel = new ToolStripStatusLabel();
        this.separatorLabel1 = new ToolStripStatusLabel();
        this.versionLabel = new ToolStripStatusLabel();
        this.separatorLabel2 = new ToolStripStatusLabel();
        this.userLabel = new ToolStripStatusLabel();
        this.separatorLabel3 = new ToolStripStatusLabel();
        this.tagsLabel = new ToolStripStatusLabel();
        this.separatorLabel4 = new ToolStripStatusLabel();
        this.diskStatusLabel = new ToolStripStatusLabel();
        this.separatorLabel5 = new ToolStripStatusLabel();
        this.scannerLabel = new ToolStripStatusLabel();
        this.ribbon = new Ribbon();
        this.loginMenuItem = new RibbonOrbMenuItem();
        this.orbSeparator = new RibbonSeparator();
        this.exitMenuItem = new RibbonOrbMenuItem();
        this.statusStrip.SuspendLayout();
        base.SuspendLayout();
        this.mainTab.Panels.Add(this.recordsPanel);
        this.mainTab.Panels.Add(this.editorPanel);
        this.mainTab.Panels.Add(this.reportsPanel);
        this.mainTab.Text = StringResources.GetString(206006867);
        this.recordsPanel.ButtonMoreEnabled = false;
        this.recordsPanel.ButtonMoreVisible = false;
        this.recordsPanel.Items.Add(this.profileButton);
        this.recordsPanel.Items.Add(this.archiveButton);
        this.recordsPanel.Items.Add(this.logButton);
        this.recordsPanel.Items.Add(this.importButton);
        this.recordsPanel.Items.Add(this.recordsSeparator);
        this.recordsPanel.Items.Add(this.browseButton);
        this.recordsPanel.Text = StringResources.GetString(206006883);
        this.profileButton.Image = ImageResources.GetMailInBox32x32();
        this.profileButton.MinimumSize = new Size(70, 0);
        this.profileButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006899));
        this.profileButton.Text = StringResources.GetString(206040170);
        this.profileButton.Click += new EventHandler(this.profileButton_Click);
        this.archiveButton.Image = ImageResources.GetLetters();
        this.archiveButton.MinimumSize = new Size(70, 0);
        this.archiveButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006929));
        this.archiveButton.Text = StringResources.GetString(206040562);
        this.archiveButton.Click += new EventHandler(this.archiveButton_Click);
        this.logButton.Image = ImageResources.GetLocation16x16();
        this.logButton.MinimumSize = new Size(70, 0);
        this.logButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006959));
        this.logButton.Text = StringResources.GetString(206037629);
        this.logButton.Click += new EventHandler(this.logButton_Click);
        this.importButton.Image = ImageResources.GetCheck();
        this.importButton.MinimumSize = new Size(70, 0);
        this.importButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006991));
        this.importButton.Text = StringResources.GetString(206007017);
        this.importButton.Click += new EventHandler(this.importButton_Click);
        this.browseButton.Image = ImageResources.GetExternals();
        this.browseButton.MinimumSize = new Size(70, 0);
        this.browseButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206007039));
        this.browseButton.Text = StringResources.GetString(206016839);
        this.browseButton.Click += new EventHandler(this.browseButton_Click);
        this.editorPanel.ButtonMoreEnabled = false;
        this.editorPanel.ButtonMoreVisible = false;
        this.editorPanel.Image = ImageResources.GetNotes16x16();
        this.editorPanel.Items.Add(this.editorButton);
        this.editorPanel.Text = StringResources.GetString(206026972);
        this.editorButton.Image = ImageResources.GetNotes16x16();
        this.editorButton.MinimumSize = new Size(70, 0);
        this.editorButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006559));
        this.editorButton.Text = StringResources.GetString(206006867);
        this.editorButton.Click += new EventHandler(this.editorButton_Click);
        this.reportsPanel.ButtonMoreEnabled = false;
        this.reportsPanel.ButtonMoreVisible = false;
        this.reportsPanel.Items.Add(this.monitorButton);
        this.reportsPanel.Items.Add(this.reportButton);
        this.reportsPanel.Items.Add(this.taskButton);
        this.reportsPanel.Text = StringResources.GetString(206006590);
        this.monitorButton.Image = (Image) resources.GetObject(StringResources.GetString(206006606));
        this.monitorButton.MinimumSize = new Size(70, 0);
        this.monitorButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006636));
        this.monitorButton.Text = StringResources.GetString(206016732);
        this.monitorButton.Click += new EventHandler(this.monitorButton_Click);
        this.reportButton.Image = (Image) resources.GetObject(StringResources.GetString(206006673));
        this.reportButton.MinimumSize = new Size(70, 0);
        this.reportButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006701));
        this.reportButton.Text = StringResources.GetString(206026254);
        this.reportButton.Click += new EventHandler(this.reportButton_Click);
        this.taskButton.Image = (Image) resources.GetObject(StringResources.GetString(206006732));
        this.taskButton.MinimumSize = new Size(70, 0);
        this.taskButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006763));
        this.taskButton.Text = StringResources.GetString(206006285);
        this.taskButton.Click += new EventHandler(this.taskButton_Click);
        this.systemTab.Panels.Add(this.connectionPanel);
        this.systemTab.Panels.Add(this.dataPanel);
        this.systemTab.Panels.Add(this.infoPanel);
        this.systemTab.Text = StringResources.GetString(206006303);
        this.connectionPanel.ButtonMoreEnabled = false;
        this.connectionPanel.ButtonMoreVisible = false;
        this.connectionPanel.Items.Add(this.connectionButton);
        this.connectionPanel.Text = StringResources.GetString(206006321);
        this.connectionButton.Image = ImageResources.GetDrawingAttribute();
        this.connectionButton.MinimumSize = new Size(70, 0);
        this.connectionButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006336));
        this.connectionButton.Text = StringResources.GetString(206006321);
        this.connectionButton.Click += new EventHandler(this.connectionButton_Click);
        this.dataPanel.ButtonMoreEnabled = false;
        this.dataPanel.ButtonMoreVisible = false;
        this.dataPanel.Items.Add(this.photoDetailsButton);
        this.dataPanel.Items.Add(this.detailButton);
        this.dataPanel.Items.Add(this.dataImportButton);
        this.dataPanel.Text = StringResources.GetString(206006303);
        this.photoDetailsButton.Image = ImageResources.GetPaper32x32();
        this.photoDetailsButton.MinimumSize = new Size(70, 0);
        this.photoDetailsButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006370));
        this.photoDetailsButton.Text = StringResources.GetString(206006403);
        this.photoDetailsButton.Click += new EventHandler(this.photoDetailsButton_Click);
        this.detailButton.Image = ImageResources.GetPrint16x16();
        this.detailButton.MinimumSize = new Size(70, 0);
        this.detailButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006416));
        this.detailButton.Text = StringResources.GetString(206006448);
        this.detailButton.Click += new EventHandler(this.detailButton_Click);
        this.dataImportButton.Image = (Image) resources.GetObject(StringResources.GetString(206006465));
        this.dataImportButton.MinimumSize = new Size(80, 0);
        this.dataImportButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006491));
        this.dataImportButton.Text = StringResources.GetString(206023274);
        this.dataImportButton.Click += new EventHandler(this.dataImportButton_Click);
        this.infoPanel.ButtonMoreEnabled = false;
        this.infoPanel.ButtonMoreVisible = false;
        this.infoPanel.Items.Add(this.aboutButton);
        this.infoPanel.Items.Add(this.helpButton);
        this.infoPanel.Text = StringResources.GetString(206040352);
        this.aboutButton.Image = (Image) resources.GetObject(StringResources.GetString(206006520));
        this.aboutButton.MinimumSize = new Size(70, 0);
        this.aboutButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006036));
        this.aboutButton.Text = StringResources.GetString(206006071);
        this.aboutButton.Click += new EventHandler(this.aboutButton_Click);
        this.helpButton.Image = (Image) resources.GetObject(StringResources.GetString(206006085));
        this.helpButton.MinimumSize = new Size(70, 0);
        this.helpButton.SmallImage = (Image) resources.GetObject(StringResources.GetString(206006111));
        this.helpButton.Text = StringResources.GetString(206006140);
        this.helpButton.Click += new EventHandler(this.helpButton_Click);
        ToolStripItemCollection statusItems = this.statusStrip.Items;
        ToolStripItem[] labels = new ToolStripItem[11];
        labels[0] = this.connectionLabel;
        labels[1] = this.separatorLabel1;
        labels[2] = this.versionLabel;
        labels[3] = this.separatorLabel2;
        labels[4] = this.userLabel;
        labels[5] = this.separatorLabel3;
        labels[6] = this.tagsLabel;
        labels[7] = this.separatorLabel4;
        labels[8] = this.diskStatusLabel;
        labels[9] = this.separatorLabel5;
        labels[10] = this.scannerLabel;
        statusItems.AddRange(labels);
        this.statusStrip.Location = new Point(0, 627);
        this.statusStrip.Name = StringResources.GetString(206006154);
        this.statusStrip.Size = new Size(1166, 22);
        this.statusStrip.TabIndex = 3;
        this.statusStrip.Text = StringResources.GetString(206006154);
        this.connectionLabel.Name = StringResources.GetString(206006175);
        this.connectionLabel.Size = new Size(22, 17);
        this.connectionLabel.Text = StringResources.GetString(206006190);
        this.separatorLabel1.Name = StringResources.GetString(206006201);
        this.separatorLabel1.Size = new Size(10, 17);
        this.separatorLabel1.Text = StringResources.GetString(206014417);
        this.versionLabel.Name = StringResources.GetString(206006229);
        this.versionLabel.Size = new Size(27, 17);
        this.versionLabel.Text = StringResources.GetString(206006245);
        this.separatorLabel2.Name = StringResources.GetString(206006255);
        this.separatorLabel2.Size = new Size(10, 17);
        this.separatorLabel2.Text = StringResources.GetString(206014417);
        this.userLabel.Name = StringResources.GetString(206005771);
        this.userLabel.Size = new Size(34, 17);
        this.userLabel.Text = StringResources.GetString(206005789);
        this.separatorLabel3.Name = StringResources.GetString(206005798);
        this.separatorLabel3.Size = new Size(10, 17);
        this.separatorLabel3.Text = StringResources.GetString(206014417);
        this.tagsLabel.Name = StringResources.GetString(206005826);
        this.tagsLabel.Size = new Size(31, 17);
        this.tagsLabel.Text = StringResources.GetString(206005847);
        this.separatorLabel4.Name = StringResources.GetString(206005857);
        this.separatorLabel4.Size = new Size(10, 17);
        this.separatorLabel4.Text = StringResources.GetString(206014417);
        this.diskStatusLabel.Name = StringResources.GetString(206005885);
        this.diskStatusLabel.Size = new Size(47, 17);
        this.diskStatusLabel.Text = StringResources.GetString(206005899);
        this.separatorLabel5.Name = StringResources.GetString(206005911);
        this.separatorLabel5.Size = new Size(10, 17);
        this.separatorLabel5.Text = StringResources.GetString(206014417);
        this.scannerLabel.Name = StringResources.GetString(206005939);
        this.scannerLabel.Size = new Size(38, 17);
        this.scannerLabel.Text = StringResources.GetString(205991392);
        this.ribbon.Font = new Font(StringResources.GetString(206005959), 9f);
        this.ribbon.Location = new Point(0, 0);
        this.ribbon.Minimized = false;
        this.ribbon.Name = StringResources.GetString(206005972);
        this.ribbon.OrbDropDown.BorderRoundness = 8;
        this.ribbon.OrbDropDown.Location = new Point(0, 0);
        this.ribbon.OrbDropDown.MenuItems.Add(this.loginMenuItem);
        this.ribbon.OrbDropDown.MenuItems.Add(this.orbSeparator);
        this.ribbon.OrbDropDown.MenuItems.Add(this.exitMenuItem);
        this.ribbon.OrbDropDown.Name = string.Empty;
        this.ribbon.OrbDropDown.Size = new Size(527, 163);
        this.ribbon.OrbDropDown.TabIndex = 0;
        this.ribbon.OrbImage = ImageResources.GetSend16x16();
        this.ribbon.OrbStyle = RibbonOrbStyle.Office_2013;
        this.ribbon.RibbonTabFont = new Font(StringResources.GetString(206005986), 9f);
        this.ribbon.Size = new Size(1166, 141);
        this.ribbon.TabIndex = 1;
        this.ribbon.Tabs.Add(this.mainTab);
        this.ribbon.Tabs.Add(this.systemTab);
        this.ribbon.TabsMargin = new Padding(12, 26, 20, 0);
        this.ribbon.Text = StringResources.GetString(206005972);
        this.ribbon.ThemeColor = RibbonTheme.Blue;
        this.loginMenuItem.DropDownArrowDirection = RibbonArrowDirection.Left;
        this.loginMenuItem.Image = (Image) resources.GetObject(StringResources.GetString(206006007));
        this.loginMenuItem.SmallImage = (Image) resources.GetObject(StringResources.GetString(206005518));
        this.loginMenuItem.Text = StringResources.GetString(205985061);
        this.loginMenuItem.Click += new EventHandler(this.loginMenuItem_Click);
        this.exitMenuItem.DropDownArrowDirection = RibbonArrowDirection.Left;
        this.exitMenuItem.Image = (Image) resources.GetObject(StringResources.GetString(206005548));
        this.exitMenuItem.SmallImage = (Image) resources.GetObject(StringResources.GetString(206005576));
        this.exitMenuItem.Text = StringResources.GetString(206005611);
        this.exitMenuItem.Click += new EventHandler(this.exitMenuItem_Click);
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(1166, 649);
        base.Controls.Add(this.statusStrip);
        base.Controls.Add(this.ribbon);
        base.Icon = (Icon) resources.GetObject(StringResources.GetString(206023828));
        base.IsMdiContainer = true;
        base.Name = StringResources.GetString(206005630);
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(206005647);
        base.WindowState = FormWindowState.Maximized;
        base.Load += new EventHandler(this.MainForm_Load);
        base.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Returns null until StartSession has stored a RecordSet. ApplyMode's logged-in branch
    /// dereferences the result without checking.
    /// </summary>
    public RecordSet GetSession()
    {
        return this.session;
    }

    private void SetSession(RecordSet value)
    {
        this.session = value;
    }

    /// <summary>
    /// The invoker is started before the monitor that is constructed with it. The monitor gets its
    /// three handlers before Start and is then asked for a first refresh, so the disk label is
    /// filled at startup without waiting for a drive event. All three Notifier callbacks act on
    /// this same monitor.
    /// </summary>
    private void InitializeServices()
    {
        this.uiInvoker = new UiInvoker();
        this.uiInvoker.Start();
        this.diskMonitor = new DiskMonitor(this, this.uiInvoker);
        this.diskMonitor.AddStatusHandler(new DiskMonitor.StatusHandler(this.OnMonitorStatus));
        this.diskMonitor.AddCompletedHandler(new DiskMonitor.CompletedHandler(this.OnMonitorCompleted));
        this.diskMonitor.AddErrorHandler(new DiskMonitor.ErrorHandler(this.OnMonitorError));
        this.diskMonitor.Start();
        this.diskMonitor.RequestRefresh();
        this.notifier = new Notifier();
        this.notifier.AddArrivalHandler(new Callback(this.OnDriveArrived));
        this.notifier.AddRemovalHandler(new Callback(this.OnDriveRemoved));
        this.notifier.AddQueryRemoveHandler(new Callback(this.OnQueryRemove));
    }

    /// <summary>
    /// A drive's arrival or removal only triggers a disk refresh and leaves the event arguments
    /// untouched.
    /// </summary>
    private void OnDriveArrived(object sender, ConfirmEventArgs e)
    {
        this.diskMonitor.RequestRefresh();
    }

    private void OnDriveRemoved(object sender, ConfirmEventArgs e)
    {
        this.diskMonitor.RequestRefresh();
    }

    /// <summary>
    /// Sets Accepted to false on every removal query. Unlike arrival and removal, it does not
    /// request a refresh.
    /// </summary>
    private void OnQueryRemove(object sender, ConfirmEventArgs e)
    {
        e.Accepted = false;
    }

    /// <summary>
    /// Puts a fixed prefix before the status text. OnMonitorCompleted later replaces the whole
    /// label with a fixed text.
    /// </summary>
    private void OnMonitorStatus(string status)
    {
        this.diskStatusLabel.Text = StringResources.GetString(206005659) + status;
    }

    private void OnMonitorCompleted()
    {
        this.diskStatusLabel.Text = StringResources.GetString(206005696);
    }

    /// <summary>
    /// A failed disk reading is shown in the same label and logged; the monitor keeps running.
    /// </summary>
    private void OnMonitorError(Exception exception)
    {
        this.diskStatusLabel.Text = exception.Message;
        Logger.WriteLogWithException(typeof(DiskMonitor).Name, exception.Message, exception);
    }

    /// <summary>
    /// The three readiness flags are cleared first, so a throw at any later step keeps the login
    /// menu blocked. Steps run in this order: paths, authenticator, placeholder labels, config,
    /// status bar, record store, services, connection. Any exception is shown to the user and
    /// logged, and the form stays open with only the steps that had already run.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
        AppConstants.ApplicationInfo.isDatabaseReady = false;
        AppConstants.ApplicationInfo.isConnected = false;
        AppConstants.ApplicationInfo.isOptionThree = false;
        try
        {
            AppConstants.Paths.Initialize();
            this.authenticator = new Authenticator();
            this.InitializeStatus();
            ConfigFile.LoadConfig();
            this.RefreshStatusBar();
            RecordStore.Initialize();
            this.InitializeServices();
            // On failure the label is put back to its disconnected text. On success the statistics
            // load must succeed before isDatabaseReady is set, so a throw there leaves it false.
            if (!this.TryConnect())
            {
                this.connectionLabel.Text = StringResources.GetString(206005739);
                AppConstants.ApplicationInfo.isDatabaseReady = false;
            }
            else
            {
                DatabaseStatistics.LoadStatistics();
                AppConstants.ApplicationInfo.isDatabaseReady = true;
            }
        }
        catch (Exception exception)
        {
            MessageDialogs.ShowError(exception.Message);
            Logger.WriteLogWithException(StringResources.GetString(206005261), exception.Message, exception);
        }
    }

    /// <summary>
    /// Fills placeholder texts and puts the ribbon in logged-out mode. RefreshStatusBar, called
    /// after the config load, rewrites these labels, including the user and tag texts that
    /// ApplyMode has just set.
    /// </summary>
    private void InitializeStatus()
    {
        this.MinimumSize = new Size(800, 600);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
        this.connectionLabel.Text = StringResources.GetString(206005739);
        this.versionLabel.Text = string.Format(StringResources.GetString(206005290), AppConstants.ApplicationInfo.ConnectionFileName, AppConstants.ApplicationInfo.EncryptionFileName);
        this.userLabel.Text = StringResources.GetString(206005315);
        this.tagsLabel.Text = StringResources.GetString(206005329);
        this.ApplyMode(StringResources.GetString(206005346));
    }

    /// <summary>
    /// isConnected always mirrors the result of the last connection attempt. The login menu refuses
    /// to open while it is false.
    /// </summary>
    private bool TryConnect()
    {
        // Host, port, user name and password are read from DbSettings at call time, so each call
        // uses their current values.
        if (!this.authenticator.TryConnect(AppConstants.DbSettings.userName, AppConstants.DbSettings.port, AppConstants.DbSettings.host, AppConstants.DbSettings.password))
        {
            AppConstants.ApplicationInfo.isConnected = false;
            return false;
        }
        AppConstants.ApplicationInfo.isConnected = true;
        return true;
    }

    /// <summary>
    /// Creates the photo details and connection settings forms as MDI children but does not show
    /// them. Both ResetSession (through CloseChildForms) and Reconnect call this, overwriting the
    /// fields that the button handlers reuse.
    /// </summary>
    private void CreateDefaultChildren()
    {
        this.photoDetailsForm = new PhotoDetailsForm(this, this.GetSession());
        this.photoDetailsForm.MdiParent = this;
        this.connectionSettingsForm = new ConnectionSettingsForm(this, this.authenticator);
        this.connectionSettingsForm.MdiParent = this;
    }

    /// <summary>
    /// Reads DbSettings and ScannerConfig, so it shows loaded values only after
    /// ConfigFile.LoadConfig has run. If a line throws, labels set before it keep their new text,
    /// later ones keep their old text, and the exception is logged.
    /// </summary>
    private void RefreshStatusBar()
    {
        try
        {
            this.connectionLabel.Text = string.Format(StringResources.GetString(206005366), AppConstants.DbSettings.host, AppConstants.DbSettings.userName, AppConstants.DbSettings.port);
            this.versionLabel.Text = string.Format(StringResources.GetString(206005290), AppConstants.ApplicationInfo.ConnectionFileName, AppConstants.ApplicationInfo.EncryptionFileName);
            this.userLabel.Text = StringResources.GetString(206005315);
            this.tagsLabel.Text = StringResources.GetString(206005329);
            this.diskStatusLabel.Text = StringResources.GetString(206005396);
            this.scannerLabel.Text = StringResources.GetString(206005425) + ScannerConfig.scannerName;
        }
        catch (Exception exception)
        {
            Logger.WriteLogWithException(StringResources.GetString(206005440), exception.Message, exception);
        }
    }

    /// <summary>
    /// Uses the same format key and argument order as RefreshStatusBar (host, user name, port).
    /// </summary>
    public void UpdateConnectionStatus()
    {
        this.connectionLabel.Text = string.Format(StringResources.GetString(206005366), AppConstants.DbSettings.host, AppConstants.DbSettings.userName, AppConstants.DbSettings.port);
    }

    /// <summary>
    /// Same prefix and scanner name as in RefreshStatusBar, but without its try/catch, so a failure
    /// here reaches the caller.
    /// </summary>
    public void UpdateScannerStatus()
    {
        this.scannerLabel.Text = StringResources.GetString(206005425) + ScannerConfig.scannerName;
    }

    /// <summary>
    /// A closed MDI child is disposed and cannot be shown again, so both a null field and a
    /// disposed instance lead to a new form. Every button handler below repeats this pattern. Here
    /// ShowImageInfo is called after Show and Activate.
    /// </summary>
    private void photoDetailsButton_Click(object sender, EventArgs e)
    {
        if (this.photoDetailsForm == null)
        {
            this.photoDetailsForm = new PhotoDetailsForm(this, this.GetSession());
            this.photoDetailsForm.MdiParent = this;
        }
        else if (this.photoDetailsForm.IsDisposed)
        {
            this.photoDetailsForm = new PhotoDetailsForm(this, this.GetSession());
            this.photoDetailsForm.MdiParent = this;
        }
        this.photoDetailsForm.Show();
        this.photoDetailsForm.Activate();
        this.photoDetailsForm.ShowImageInfo();
    }

    /// <summary>
    /// Clears isReady, switches to logged-out mode, and then replaces every open child form with a
    /// fresh pair of default children.
    /// </summary>
    public void ResetSession()
    {
        AppConstants.RuntimeFlags.isReady = false;
        this.ApplyMode(StringResources.GetString(206005346));
        this.CloseChildForms();
    }

    /// <summary>
    /// MdiChildren returns an array, so closing and disposing forms inside the loop does not change
    /// which forms are visited. The per-button fields still point at the disposed forms, which the
    /// handlers' IsDisposed checks catch on the next click.
    /// </summary>
    private void CloseChildForms()
    {
        foreach (Form form in base.MdiChildren)
        {
            form.Close();
            form.Dispose();
        }
        this.CreateDefaultChildren();
    }

    /// <summary>
    /// RefreshData runs before Show on every click, so a reused form is reloaded too.
    /// </summary>
    private void detailButton_Click(object sender, EventArgs e)
    {
        if (this.detailForm == null)
        {
            this.detailForm = new DetailForm(this.GetSession());
            this.detailForm.MdiParent = this;
        }
        else if (this.detailForm.IsDisposed)
        {
            this.detailForm = new DetailForm(this.GetSession());
            this.detailForm.MdiParent = this;
        }
        this.detailForm.RefreshData();
        this.detailForm.Show();
        this.detailForm.Activate();
    }

    /// <summary>
    /// Only replaces the stored RecordSet. Labels and panels change only when ApplyMode is called
    /// with the logged-in mode, as Reconnect does, and forms already open keep the instance they
    /// were given.
    /// </summary>
    public void StartSession(int id, string userName, string category, int level, string password, List<string> tagList)
    {
        this.SetSession(new RecordSet(id, userName, category, level, password, tagList));
    }

    /// <summary>
    /// The logged-in ApplyMode call reads the session, so StartSession must have run first. isReady
    /// is set only if every earlier step completes. A throw is reported instead, which leaves
    /// isReady as it was even though ApplyMode may already have enabled the panels.
    /// </summary>
    public void Reconnect()
    {
        try
        {
            this.ApplyMode(StringResources.GetString(206005468));
            this.CreateDefaultChildren();
            this.photoDetailsForm.ShowImageInfo();
            this.connectionSettingsForm.LoadSettings();
            DatabaseStatistics.LoadStatistics();
            AppConstants.RuntimeFlags.isReady = true;
        }
        catch (Exception exception)
        {
            ErrorReporter.LogErrorAndReport(StringResources.GetString(206005484), exception.Message, exception);
        }
    }

    /// <summary>
    /// Compares mode with two resource strings. The logged-out string disables the four work panels
    /// and sets placeholder texts. The logged-in string falls through to the code after the
    /// if-else, which fills the labels from the session and enables those panels. Null or any other
    /// string changes nothing. Neither branch touches the connection and info panels, so they stay
    /// usable in both modes.
    /// </summary>
    public void ApplyMode(string mode)
    {
        string str;
        if ((str = mode) != null)
        {
            if (str != StringResources.GetString(206005346))
            {
                if (str != StringResources.GetString(206005468))
                {
                    return;
                }
            }
            else
            {
                this.userLabel.Text = StringResources.GetString(206021829);
                this.tagsLabel.Text = StringResources.GetString(206021829);
                this.loginMenuItem.Text = StringResources.GetString(205985061);
                this.recordsPanel.Enabled = false;
                this.editorPanel.Enabled = false;
                this.reportsPanel.Enabled = false;
                this.dataPanel.Enabled = false;
                return;
            }
            // Throws a NullReferenceException if no session has been started.
            this.userLabel.Text = StringResources.GetString(206005002) + this.GetSession().GetCategory();
            // Every occurrence of one resource string is removed from the joined tag text before
            // it is shown.
            this.tagsLabel.Text = StringResources.GetString(206005017) + this.GetSession().JoinTags().Replace(StringResources.GetString(206014446), string.Empty);
            this.loginMenuItem.Text = StringResources.GetString(206005035);
            this.recordsPanel.Enabled = true;
            this.editorPanel.Enabled = true;
            this.reportsPanel.Enabled = true;
            this.dataPanel.Enabled = true;
        }
    }

    /// <summary>
    /// Nothing happens unless the app is connected (isConnected) and startup finished
    /// (isDatabaseReady). Which action runs depends on the menu text matching the exact string
    /// ApplyMode sets for the logged-out state. If that text changes, a logged-out click would be
    /// treated as a logout.
    /// </summary>
    private void loginMenuItem_Click(object sender, EventArgs e)
    {
        if (!AppConstants.ApplicationInfo.isConnected)
        {
            MessageDialogs.ShowWarning(StringResources.GetString(206005046));
        }
        else if (AppConstants.ApplicationInfo.isDatabaseReady)
        {
            if (this.loginMenuItem.Text.Equals(StringResources.GetString(205985061)))
            {
                LoginDialog loginDialog = new LoginDialog(this);
                loginDialog.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here explicitly.
                loginDialog.Dispose();
            }
            else if (MessageDialogs.ShowConfirm(StringResources.GetString(206005107)) != DialogResult.Cancel)
            {
                // Any confirmation result other than Cancel counts as consent.
                this.ResetSession();
            }
        }
    }

    private void editorButton_Click(object sender, EventArgs e)
    {
        if (this.recordEditorForm == null)
        {
            // Built with 0, an empty string and null as its last three arguments. RefreshLayout
            // runs after Show on each click.
            this.recordEditorForm = new RecordEditorForm(this, this.GetSession(), this.uiInvoker, 0, string.Empty, null);
            this.recordEditorForm.MdiParent = this;
        }
        else if (this.recordEditorForm.IsDisposed)
        {
            this.recordEditorForm = new RecordEditorForm(this, this.GetSession(), this.uiInvoker, 0, string.Empty, null);
            this.recordEditorForm.MdiParent = this;
        }
        this.recordEditorForm.Show();
        this.recordEditorForm.Activate();
        this.recordEditorForm.RefreshLayout();
    }

    private void browseButton_Click(object sender, EventArgs e)
    {
        if (this.recordBrowserForm == null)
        {
            this.recordBrowserForm = new RecordBrowserForm(this.GetSession());
            this.recordBrowserForm.MdiParent = this;
        }
        else if (this.recordBrowserForm.IsDisposed)
        {
            this.recordBrowserForm = new RecordBrowserForm(this.GetSession());
            this.recordBrowserForm.MdiParent = this;
        }
        this.recordBrowserForm.Show();
        this.recordBrowserForm.Activate();
    }

    private void profileButton_Click(object sender, EventArgs e)
    {
        if (this.profileForm == null)
        {
            this.profileForm = new ProfileForm(this.GetSession());
            this.profileForm.MdiParent = this;
        }
        else if (this.profileForm.IsDisposed)
        {
            this.profileForm = new ProfileForm(this.GetSession());
            this.profileForm.MdiParent = this;
        }
        this.profileForm.Show();
        this.profileForm.Activate();
    }

    private void archiveButton_Click(object sender, EventArgs e)
    {
        if (this.archiveForm == null)
        {
            this.archiveForm = new ArchiveForm(this.GetSession());
            this.archiveForm.MdiParent = this;
        }
        else if (this.archiveForm.IsDisposed)
        {
            this.archiveForm = new ArchiveForm(this.GetSession());
            this.archiveForm.MdiParent = this;
        }
        this.archiveForm.Show();
        this.archiveForm.Activate();
    }

    private void logButton_Click(object sender, EventArgs e)
    {
        if (this.logForm == null)
        {
            this.logForm = new LogForm(this.GetSession());
            this.logForm.MdiParent = this;
        }
        else if (this.logForm.IsDisposed)
        {
            this.logForm = new LogForm(this.GetSession());
            this.logForm.MdiParent = this;
        }
        this.logForm.Show();
        this.logForm.Activate();
    }

    private void importButton_Click(object sender, EventArgs e)
    {
        if (this.importForm == null)
        {
            this.importForm = new ImportForm(this.GetSession());
            this.importForm.MdiParent = this;
        }
        else if (this.importForm.IsDisposed)
        {
            this.importForm = new ImportForm(this.GetSession());
            this.importForm.MdiParent = this;
        }
        this.importForm.Show();
        this.importForm.Activate();
    }

    private void monitorButton_Click(object sender, EventArgs e)
    {
        if (this.monitorForm == null)
        {
            // Like ReportForm, this form receives the main form and the shared UI invoker as well
            // as the session.
            this.monitorForm = new MonitorForm(this, this.GetSession(), this.uiInvoker);
            this.monitorForm.MdiParent = this;
        }
        else if (this.monitorForm.IsDisposed)
        {
            this.monitorForm = new MonitorForm(this, this.GetSession(), this.uiInvoker);
            this.monitorForm.MdiParent = this;
        }
        this.monitorForm.Show();
        this.monitorForm.Activate();
    }

    private void reportButton_Click(object sender, EventArgs e)
    {
        if (this.reportForm == null)
        {
            this.reportForm = new ReportForm(this, this.GetSession(), this.uiInvoker);
            this.reportForm.MdiParent = this;
        }
        else if (this.reportForm.IsDisposed)
        {
            this.reportForm = new ReportForm(this, this.GetSession(), this.uiInvoker);
            this.reportForm.MdiParent = this;
        }
        this.reportForm.Show();
        this.reportForm.Activate();
    }

    private void taskButton_Click(object sender, EventArgs e)
    {
        if (this.taskForm == null)
        {
            this.taskForm = new TaskForm(this.GetSession());
            this.taskForm.MdiParent = this;
        }
        else if (this.taskForm.IsDisposed)
        {
            this.taskForm = new TaskForm(this.GetSession());
            this.taskForm.MdiParent = this;
        }
        this.taskForm.Show();
        this.taskForm.Activate();
    }

    private void dataImportButton_Click(object sender, EventArgs e)
    {
        if (this.dataImportForm == null)
        {
            // Shares the running DiskMonitor with the form. RefreshGrid runs before Show on each
            // click, including for a reused form.
            this.dataImportForm = new DataImportForm(this.diskMonitor, this.GetSession());
            this.dataImportForm.MdiParent = this;
        }
        else if (this.dataImportForm.IsDisposed)
        {
            this.dataImportForm = new DataImportForm(this.diskMonitor, this.GetSession());
            this.dataImportForm.MdiParent = this;
        }
        this.dataImportForm.RefreshGrid();
        this.dataImportForm.Show();
        this.dataImportForm.Activate();
    }

    private void aboutButton_Click(object sender, EventArgs e)
    {
        if (this.aboutForm == null)
        {
            // About and help forms take no arguments, so they do not depend on the session or the
            // connection.
            this.aboutForm = new AboutForm();
            this.aboutForm.MdiParent = this;
        }
        else if (this.aboutForm.IsDisposed)
        {
            this.aboutForm = new AboutForm();
            this.aboutForm.MdiParent = this;
        }
        this.aboutForm.Show();
        this.aboutForm.Activate();
    }

    private void helpButton_Click(object sender, EventArgs e)
    {
        if (this.helpForm == null)
        {
            this.helpForm = new HelpForm2();
            this.helpForm.MdiParent = this;
        }
        else if (this.helpForm.IsDisposed)
        {
            this.helpForm = new HelpForm2();
            this.helpForm.MdiParent = this;
        }
        this.helpForm.Show();
        this.helpForm.Activate();
    }

    /// <summary>
    /// The exit menu item also comes through here, because it calls Close. On Cancel the window
    /// stays open and the services keep running. Otherwise the monitor is stopped before the
    /// invoker it was built with.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (MessageDialogs.ShowConfirm(StringResources.GetString(206005121)) == DialogResult.Cancel)
        {
            e.Cancel = true;
        }
        else
        {
            // If MainForm_Load throws before InitializeServices, both services are still null,
            // hence these checks.
            if (this.diskMonitor != null)
            {
                this.diskMonitor.Stop();
            }
            if (this.uiInvoker != null)
            {
                this.uiInvoker.Stop();
            }
        }
    }

    /// <summary>
    /// Built with the shared authenticator rather than the session. ApplyMode never disables the
    /// connection panel, so this form can be opened while logged out.
    /// </summary>
    private void connectionButton_Click(object sender, EventArgs e)
    {
        if (this.connectionSettingsForm == null)
        {
            this.connectionSettingsForm = new ConnectionSettingsForm(this, this.authenticator);
            this.connectionSettingsForm.MdiParent = this;
        }
        else if (this.connectionSettingsForm.IsDisposed)
        {
            this.connectionSettingsForm = new ConnectionSettingsForm(this, this.authenticator);
            this.connectionSettingsForm.MdiParent = this;
        }
        this.connectionSettingsForm.Show();
        this.connectionSettingsForm.Activate();
    }

    private void exitMenuItem_Click(object sender, EventArgs e)
    {
        // Goes through MainForm_FormClosing, so exiting still asks for confirmation.
        base.Close();
    }
}
