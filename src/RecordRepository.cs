using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

/// <summary>
/// MDI parent window of the console. It owns the dispatcher and every child window, and hands
/// dispatcher results to the main child window.
/// </summary>
public sealed class RecordRepository : RibbonForm
{
	/// <summary>
	/// Signature used to re-enter ShowThreadSafeMessage on the UI thread.
	/// </summary>
	private delegate void MessageHandler(string source, string message, string detail);

	private IContainer components;
	private Ribbon ribbon;
	private StatusStrip statusStrip;
	private RibbonTab messagingTab;
	private RibbonTab settingsTab;
	private RibbonPanel sendPanel;
	private RibbonButton mainButton;
	private RibbonButton bulkEntryButton;
	private RibbonPanel recordsPanel;
	private RibbonButton reportButton;
	private RibbonButton historyButton;
	private RibbonPanel dataPanel;
	private RibbonButton dataButton;
	private RibbonButton scheduleButton;
	private RibbonPanel toolsPanel;
	private RibbonButton aboutButton;
	private RibbonButton helpButton;
	private ToolStripStatusLabel connectionLabel;
	private ToolStripStatusLabel separatorLabel;
	private ToolStripStatusLabel versionLabel;
	private RibbonButton optionsButton;
	internal NotifyIcon trayIcon;
	private RibbonOrbMenuItem exitMenuItem;
	private MessageDispatcher dispatcher;
	private GatewayForm mainForm;
	private BulkEntryForm bulkEntryForm;
	private HistoryForm historyForm;
	private GatewayReportForm reportForm;
	private SplashForm splashForm;
	private DataForm dataForm;
	private ScheduleForm scheduleForm;
	private AboutForm aboutForm;
	private HelpForm2 helpForm;
	private OptionsForm optionsForm;
	
	public RecordRepository()
	{
		InitializeComponent();
	}
	
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if ((components != null))
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	
	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(RecordRepository));
		messagingTab = new RibbonTab();
		sendPanel = new RibbonPanel();
		mainButton = new RibbonButton();
		bulkEntryButton = new RibbonButton();
		recordsPanel = new RibbonPanel();
		reportButton = new RibbonButton();
		historyButton = new RibbonButton();
		statusStrip = new StatusStrip();
		connectionLabel = new ToolStripStatusLabel();
		separatorLabel = new ToolStripStatusLabel();
		versionLabel = new ToolStripStatusLabel();
		settingsTab = new RibbonTab();
		dataPanel = new RibbonPanel();
		dataButton = new RibbonButton();
		scheduleButton = new RibbonButton();
		toolsPanel = new RibbonPanel();
		optionsButton = new RibbonButton();
		aboutButton = new RibbonButton();
		helpButton = new RibbonButton();
		trayIcon = new NotifyIcon(components);
		ribbon = new Ribbon();
		exitMenuItem = new RibbonOrbMenuItem();
		statusStrip.SuspendLayout();
		base.SuspendLayout();
		messagingTab.Panels.Add(sendPanel);
		messagingTab.Panels.Add(recordsPanel);
		messagingTab.Text = StringTable.Get(-1893367053);
		sendPanel.ButtonMoreEnabled = false;
		sendPanel.ButtonMoreVisible = false;
		sendPanel.Items.Add(mainButton);
		sendPanel.Items.Add(bulkEntryButton);
		sendPanel.Text = StringTable.Get(-1893350903);
		mainButton.Image = IconResources.MainImage();
		mainButton.MinimumSize = new Size(70, 0);
		mainButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367165))));
		mainButton.Text = StringTable.Get(-1893345407);
		mainButton.Click += MainButtonClick;
		bulkEntryButton.Image = IconResources.BulkEntryImage();
		bulkEntryButton.MinimumSize = new Size(70, 0);
		bulkEntryButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367135))));
		bulkEntryButton.Text = StringTable.Get(-1893346827);
		bulkEntryButton.Click += BulkEntryButtonClick;
		recordsPanel.ButtonMoreEnabled = false;
		recordsPanel.ButtonMoreVisible = false;
		recordsPanel.Items.Add(reportButton);
		recordsPanel.Items.Add(historyButton);
		recordsPanel.Text = StringTable.Get(-1893367226);
		reportButton.Image = IconResources.ReportImage();
		reportButton.MinimumSize = new Size(80, 0);
		reportButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367212))));
		reportButton.Text = StringTable.Get(-1893346991);
		reportButton.Click += ReportButtonClick;
		historyButton.Image = IconResources.HistoryImage();
		historyButton.MinimumSize = new Size(80, 0);
		historyButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367174))));
		historyButton.Text = StringTable.Get(-1893346974);
		historyButton.Click += HistoryButtonClick;
		statusStrip.Items.AddRange(new ToolStripItem[] { connectionLabel, separatorLabel, versionLabel });
		statusStrip.Location = new Point(0, 579);
		statusStrip.Name = StringTable.Get(-1893367265);
		statusStrip.Size = new Size(984, 22);
		statusStrip.TabIndex = 2;
		statusStrip.Text = StringTable.Get(-1893367265);
		connectionLabel.Name = StringTable.Get(-1893367254);
		connectionLabel.Size = new Size(22, 17);
		connectionLabel.Text = StringTable.Get(-1893367237);
		separatorLabel.Name = StringTable.Get(-1893367348);
		separatorLabel.Size = new Size(10, 17);
		separatorLabel.Text = StringTable.Get(-1893346513);
		versionLabel.Name = StringTable.Get(-1893367344);
		versionLabel.Size = new Size(27, 17);
		versionLabel.Text = StringTable.Get(-1893367328);
		settingsTab.Panels.Add(dataPanel);
		settingsTab.Panels.Add(toolsPanel);
		settingsTab.Text = StringTable.Get(-1893367302);
		dataPanel.ButtonMoreEnabled = false;
		dataPanel.ButtonMoreVisible = false;
		dataPanel.Items.Add(dataButton);
		dataPanel.Items.Add(scheduleButton);
		dataPanel.Text = StringTable.Get(-1893367302);
		dataButton.Image = IconResources.DataImage();
		dataButton.MinimumSize = new Size(70, 0);
		dataButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367420))));
		dataButton.Text = StringTable.Get(-1893367387);
		dataButton.Click += DataButtonClick;
		scheduleButton.Image = IconResources.ScheduleImage();
		scheduleButton.MinimumSize = new Size(70, 0);
		scheduleButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367370))));
		scheduleButton.Text = StringTable.Get(-1893367461);
		scheduleButton.Click += ScheduleButtonClick;
		toolsPanel.ButtonMoreEnabled = false;
		toolsPanel.ButtonMoreVisible = false;
		toolsPanel.Items.Add(optionsButton);
		toolsPanel.Items.Add(aboutButton);
		toolsPanel.Items.Add(helpButton);
		toolsPanel.Text = StringTable.Get(-1893367456);
		optionsButton.Image = IconResources.OptionsImage();
		optionsButton.MinimumSize = new Size(70, 0);
		optionsButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367440))));
		optionsButton.Text = StringTable.Get(-1893349613);
		optionsButton.Click += OptionsButtonClick;
		aboutButton.Image = IconResources.AboutImage();
		aboutButton.MinimumSize = new Size(70, 0);
		aboutButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367532))));
		aboutButton.Text = StringTable.Get(-1893367226);
		aboutButton.Click += AboutButtonClick;
		helpButton.Image = IconResources.HelpImage();
		helpButton.MinimumSize = new Size(70, 0);
		helpButton.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367493))));
		helpButton.Text = StringTable.Get(-1893367590);
		helpButton.Click += HelpButtonClick;
		trayIcon.BalloonTipIcon = ToolTipIcon.Info;
		trayIcon.BalloonTipText = StringTable.Get(-1893367576);
		trayIcon.BalloonTipTitle = StringTable.Get(-1893367576);
		trayIcon.Icon = ((Icon)(resources.GetObject(StringTable.Get(-1893367568))));
		trayIcon.Text = StringTable.Get(-1893367576);
		trayIcon.Visible = true;
		trayIcon.BalloonTipClicked += TrayBalloonClicked;
		trayIcon.DoubleClick += TrayDoubleClick;
		trayIcon.MouseDoubleClick += TrayMouseDoubleClick;
		ribbon.Font = new Font(StringTable.Get(-1893367649), 9f);
		ribbon.Location = new Point(0, 0);
		ribbon.Minimized = false;
		ribbon.Name = StringTable.Get(-1893367634);
		ribbon.OrbDropDown.BorderRoundness = 8;
		ribbon.OrbDropDown.Location = new Point(0, 0);
		ribbon.OrbDropDown.MenuItems.Add(exitMenuItem);
		ribbon.OrbDropDown.Name = string.Empty;
		ribbon.OrbDropDown.Size = new Size(527, 116);
		ribbon.OrbDropDown.TabIndex = 0;
		ribbon.OrbImage = IconResources.OrbImage();
		ribbon.OrbStyle = RibbonOrbStyle.Office_2013;
		ribbon.RibbonTabFont = new Font(StringTable.Get(-1893367620), 9f);
		ribbon.Size = new Size(984, 151);
		ribbon.TabIndex = 1;
		ribbon.Tabs.Add(messagingTab);
		ribbon.Tabs.Add(settingsTab);
		ribbon.TabsMargin = new Padding(12, 26, 20, 0);
		ribbon.Text = StringTable.Get(-1893367634);
		ribbon.ThemeColor = RibbonTheme.Blue_2010;
		exitMenuItem.DropDownArrowDirection = RibbonArrowDirection.Left;
		exitMenuItem.Image = ((Image)(resources.GetObject(StringTable.Get(-1893367729))));
		exitMenuItem.SmallImage = ((Image)(resources.GetObject(StringTable.Get(-1893367721))));
		exitMenuItem.Text = StringTable.Get(-1893367692);
		exitMenuItem.Click += ExitMenuItemClick;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(984, 601);
		base.Controls.Add(statusStrip);
		base.Controls.Add(ribbon);
		base.Icon = ((Icon)(resources.GetObject(StringTable.Get(-1893350085))));
		base.IsMdiContainer = true;
		MinimumSize = new Size(1000, 639);
		base.Name = StringTable.Get(-1893367807);
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = StringTable.Get(-1893367576);
		base.Load += HandleLoad;
		Shown += HandleShown;
		base.FormClosing += HandleFormClosing;
		Resize += HandleResize;
		statusStrip.ResumeLayout(false);
		statusStrip.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
	
	private void HandleLoad(object sender, EventArgs e)
	{
		// Both flags are cleared on every load. Only dispatcher results set them again, so status
		// sends and checks that depend on them stay off until channels and the database report in.
		Text = AppConfig.OptionSettings.GetTitle();
		AppSettings.FeatureFlags.ModemsConnected = false;
		AppSettings.FeatureFlags.DatabaseConnected = false;
		try
		{
			// Order matters here. Paths and the config file come before version info and the entry
			// list. The entry list is loaded before the dispatcher, which creates one worker per
			// entry when it is constructed.
			AppConfig.AppPaths.Prepare();
			GatewayConfigFile.LoadConfig();
			ShowVersionInfo();
			AppConfig.EntryList.Load();
			dispatcher = new MessageDispatcher(this);
			// Child windows take the dispatcher, so they are opened last.
			OpenDefaultWindows();
		}
		catch (Exception ex)
		{
			// A failure skips every later step, so the dispatcher and the child windows can remain
			// null.
			MessageDialogs.ShowError(ex.Message);
			FileLogger.Write(StringTable.Get(-1893367792), ex.Message, ex);
		}
	}
	
	/// <summary>
	/// Runs the same start sequence as HandleShown for a configured setup, then closes the splash
	/// window if one was assigned.
	/// </summary>
	public void StartServices()
	{
		mainForm.BeginSync();
		dispatcher.ResetRecorder();
		dispatcher.RefreshWorkers();
		if (splashForm != null)
		{
			splashForm.Close();
		}
	}
	
	private void HandleShown(object sender, EventArgs e)
	{
		// Nothing starts while unconfigured; the main window only gets its button states set.
		// StartServices can start everything later. After a failed load there is no main window.
		if (mainForm == null)
		{
			return;
		}
		if (!AppConfig.OptionSettings.IsConfigured)
		{
			mainForm.UpdateButtonStates(StringTable.Get(-1893345599), StringTable.Get(-1893367753));
			return;
		}
		mainForm.BeginSync();
		dispatcher.ResetRecorder();
		dispatcher.RefreshWorkers();
	}
	
	/// <summary>
	/// Opens history, then report, then main. Main comes last and is brought to front so it ends up
	/// on top. Each window is created only when absent or disposed, so a live instance is reused.
	/// </summary>
	private void OpenDefaultWindows()
	{
		if (((historyForm == null) || (historyForm.IsDisposed)))
		{
			HistoryForm history = new HistoryForm(this, dispatcher);
			history.MdiParent = this;
			historyForm = history;
		}
		historyForm.Show();
		historyForm.Activate();
		
		if (((reportForm == null) || (reportForm.IsDisposed)))
		{
			GatewayReportForm report = new GatewayReportForm(this, dispatcher);
			report.MdiParent = this;
			reportForm = report;
		}
		reportForm.Show();
		reportForm.Activate();
		
		if (((mainForm == null) || (mainForm.IsDisposed)))
		{
			GatewayForm main = new GatewayForm(this, dispatcher);
			main.MdiParent = this;
			mainForm = main;
		}
		mainForm.Show();
		mainForm.BringToFront();
		mainForm.Activate();
	}
	
	private void ShowVersionInfo()
	{
		try
		{
			connectionLabel.Text = StringTable.Get(-1893365796);
			versionLabel.Text = string.Format(StringTable.Get(-1893365783), AppConfig.OptionSettings.Version, AppConfig.OptionSettings.Build);
		}
		catch (Exception ex)
		{
			FileLogger.Write(StringTable.Get(-1893365776), ex.Message, ex);
		}
	}
	
	/// <summary>
	/// Status bar text built from the profile's database, host and port.
	/// </summary>
	public void ShowSummary()
	{
		connectionLabel.Text = string.Format(StringTable.Get(-1893365868), AppConfig.ProfileSettings.Database, AppConfig.ProfileSettings.Host, AppConfig.ProfileSettings.Port);
	}
	
	public void ReloadMonitor()
	{
		mainForm.RefreshSlots();
	}
	
	public void ResetView()
	{
	}
	
	/// <summary>
	/// Once the modems are connected the outbox is sent; once the database is, the inbox is read.
	/// </summary>
	public void LoadOutbox()
	{
		dispatcher.FlushRecorder();
	}
	
	public void LoadInbox()
	{
		dispatcher.LoadInbox();
	}
	
	private void DataButtonClick(object sender, EventArgs e)
	{
		if (((dataForm == null) || (dataForm.IsDisposed)))
		{
			DataForm form = new DataForm(this, dispatcher);
			form.MdiParent = this;
			dataForm = form;
		}
		dataForm.Show();
		dataForm.Activate();
	}
	
	private void ScheduleButtonClick(object sender, EventArgs e)
	{
		if (((scheduleForm == null) || (scheduleForm.IsDisposed)))
		{
			ScheduleForm form = new ScheduleForm(this, dispatcher);
			form.MdiParent = this;
			scheduleForm = form;
		}
		scheduleForm.Show();
		scheduleForm.Activate();
	}
	
	private void MainButtonClick(object sender, EventArgs e)
	{
		if (((mainForm == null) || (mainForm.IsDisposed)))
		{
			GatewayForm form = new GatewayForm(this, dispatcher);
			form.MdiParent = this;
			mainForm = form;
		}
		mainForm.Show();
		mainForm.Activate();
	}
	
	private void BulkEntryButtonClick(object sender, EventArgs e)
	{
		if (((bulkEntryForm == null) || (bulkEntryForm.IsDisposed)))
		{
			BulkEntryForm form = new BulkEntryForm(this, dispatcher);
			form.MdiParent = this;
			bulkEntryForm = form;
		}
		bulkEntryForm.Show();
		bulkEntryForm.Activate();
	}
	
	/// <summary>
	/// Reached on the UI thread through the dispatcher's Forward. Counters update before the main
	/// window sees the result. Exceptions are logged and swallowed so a bad result does not
	/// propagate back into the worker's Invoke.
	/// </summary>
	public void ShowLogEntry(JobResult result)
	{
		try
		{
			dispatcher.HandleLogEvent(result);
			mainForm.HandleJobResult(result);
		}
		catch (Exception ex)
		{
			ErrorReporter.LogError(StringTable.Get(-1893365937), ex.Message, ex);
		}
	}
	
	public void ShowStatusEntry(FailureInfo info)
	{
		try
		{
			dispatcher.HandleStatusEvent(info);
			mainForm.HandleStatusResult(info);
		}
		catch (Exception ex)
		{
			ErrorReporter.LogError(StringTable.Get(-1893365911), ex.Message, ex);
		}
	}
	
	/// <summary>
	/// Cancel keeps the window open. Any other answer shuts down workers and ignores their errors,
	/// so closing always proceeds.
	/// </summary>
	private void HandleFormClosing(object sender, FormClosingEventArgs e)
	{
		if ((MessageDialogs.ShowConfirm(StringTable.Get(-1893366009)) == DialogResult.Cancel))
		{
			e.Cancel = true;
		}
		else
		{
			try
			{
				if ((dispatcher != null))
				{
					dispatcher.ShutdownWorkers();
				}
			}
			catch (Exception)
			{
			}
		}
	}
	
	/// <summary>
	/// Requires historyForm, which OpenDefaultWindows creates at load.
	/// </summary>
	public void AppendLogLine(DateTime time, string source, string message)
	{
		historyForm.AddRow(time, source, message);
	}
	
	public void AppendReportLine(DateTime time, string source, string message)
	{
		reportForm.AddRow(time, source, message);
	}
	
	private void HistoryButtonClick(object sender, EventArgs e)
	{
		if (((historyForm == null) || (historyForm.IsDisposed)))
		{
			HistoryForm form = new HistoryForm(this, dispatcher);
			form.MdiParent = this;
			historyForm = form;
		}
		historyForm.Show();
		historyForm.Activate();
	}
	
	private void ReportButtonClick(object sender, EventArgs e)
	{
		if (((reportForm == null) || (reportForm.IsDisposed)))
		{
			GatewayReportForm form = new GatewayReportForm(this, dispatcher);
			form.MdiParent = this;
			reportForm = form;
		}
		reportForm.Show();
		reportForm.Activate();
	}
	
	public void ShowNotice(string message)
	{
	}
	
	public void RefreshMonitor()
	{
		mainForm.ShowIdleStatus();
	}
	
	private void HelpButtonClick(object sender, EventArgs e)
	{
		if (((helpForm == null) || (helpForm.IsDisposed)))
		{
			HelpForm2 form = new HelpForm2();
			form.MdiParent = this;
			helpForm = form;
		}
		helpForm.Show();
		helpForm.Activate();
	}
	
	private void AboutButtonClick(object sender, EventArgs e)
	{
		if (((aboutForm == null) || (aboutForm.IsDisposed)))
		{
			AboutForm form = new AboutForm();
			form.MdiParent = this;
			aboutForm = form;
		}
		aboutForm.Show();
		aboutForm.Activate();
	}
	
	private void OptionsButtonClick(object sender, EventArgs e)
	{
		if (((optionsForm == null) || (optionsForm.IsDisposed)))
		{
			OptionsForm form = new OptionsForm();
			form.MdiParent = this;
			optionsForm = form;
		}
		optionsForm.Show();
		optionsForm.Activate();
	}
	
	/// <summary>
	/// Brings the window back from the tray: normal state, in front, and shown in the taskbar
	/// again.
	/// </summary>
	private void RestoreWindow()
	{
		WindowState = FormWindowState.Normal;
		BringToFront();
		ShowInTaskbar = true;
	}
	
	private void TrayBalloonClicked(object sender, EventArgs e)
	{
		RestoreWindow();
	}
	
	private void TrayDoubleClick(object sender, EventArgs e)
	{
		RestoreWindow();
	}
	
	private void TrayMouseDoubleClick(object sender, MouseEventArgs e)
	{
		RestoreWindow();
	}
	
	private void HandleResize(object sender, EventArgs e)
	{
	}
	
	public void ClearMonitor()
	{
		mainForm.BeginTransfer();
	}
	
	private void ExitMenuItemClick(object sender, EventArgs e)
	{
		Close();
	}
	
	/// <summary>
	/// Callable from worker threads. It re-enters itself through Invoke, which blocks the caller
	/// until the UI thread has appended the entry.
	/// </summary>
	public void ShowThreadSafeMessage(string source, string message, string detail)
	{
		if (InvokeRequired)
		{
			Invoke(new MessageHandler(ShowThreadSafeMessage), source, message, detail);
			return;
		}
		mainForm.AppendLogEntry(source, message, detail);
	}
}
