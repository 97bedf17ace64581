/*
 * Runs a Windows Forms control panel for a gateway. Buttons start and stop two kinds of connection
 * through MessageDispatcher, and the results come back through HandleJobResult (jobs on the modem
 * side, keyed by channel) and HandleStatusResult (the side tracked by DatabaseConnected). Connect
 * and disconnect handlers set the shared AppSettings.FeatureFlags, count down pendingStarts or
 * pendingStops, and then call UpdateButtonStates, which enables buttons from those flags and
 * counters. Receive, send and inbound message results append to the log list and raise the
 * counters shown at the top right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class GatewayForm : Form
{

    #region VARIABLES

    private System.ComponentModel.IContainer components;
    private Label lblTitle;
    private LogListBox loglist;
    private Button btnSend;
    private Button btnStartSmsOut;
    private Button btnConnect;
    private Button btnLogClear;
    private TextBox txtTotalOut;
    private TextBox txtSent;
    private TextBox txtUnSent;
    private Label lblTotalOut;
    private Label lblSent;
    private Label lblUnSent;
    private Button btnStop;
    private Button btnPrepare;
    private Label lblFrom;
    private TextBox txtFrom;
    private TextBox txtFromState;
    private TextBox txtModem2State;
    private TextBox txtModem2;
    private Label lblModem2;
    private TextBox txtSmsTextState;
    private TextBox txtSmsText;
    private Label lblSmsText;
    private readonly RecordRepository repository;
    private readonly MessageDispatcher dispatcher;
    /// <summary>
    /// Running counts shown in txtSent, txtTotalOut and txtUnSent; each handler raises its count by
    /// one per item, and only btnPrepareClick sets them back to zero.
    /// </summary>
    private int sent;
    private int total;
    private int unsent;
    /// <summary>
    /// Number of start requests still waiting for a connect result. Incremented once per
    /// ResetRecorder/RefreshWorkers call and decremented by each connect handler; SEND stays
    /// disabled until it returns to zero.
    /// </summary>
    private int pendingStarts;
    /// <summary>
    /// Stop requests still waiting for a disconnect result: raised in btnStartSmsOutClick and
    /// lowered by both disconnect handlers, never below zero; START stays disabled until it returns
    /// to zero.
    /// </summary>
    private int pendingStops;


    #endregion

    #region INITIALIZATION

    /// <summary>
    /// Controls are built first, then the repository and dispatcher are stored for the event
    /// handlers, which call them only after a button click or an incoming result.
    /// </summary>
    public GatewayForm(RecordRepository repository, MessageDispatcher dispatcher)
    {
        InitializeComponent();

        this.repository = repository;
        this.dispatcher = dispatcher;
    }

    /// <summary>
    /// Standard dispose pattern: the designer container is released only on an explicit dispose,
    /// and the base class always runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places every control and wires the click, load and closing handlers. PREPARE,
    /// CONNECT, START and SEND begin disabled; the log-clear and STOP buttons, the second modem row
    /// and the text row begin hidden until RefreshSlots or other code changes them.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblTitle = new System.Windows.Forms.Label();
        this.btnLogClear = new System.Windows.Forms.Button();
        this.txtTotalOut = new System.Windows.Forms.TextBox();
        this.txtSent = new System.Windows.Forms.TextBox();
        this.txtUnSent = new System.Windows.Forms.TextBox();
        this.lblTotalOut = new System.Windows.Forms.Label();
        this.lblSent = new System.Windows.Forms.Label();
        this.lblUnSent = new System.Windows.Forms.Label();
        this.btnStop = new System.Windows.Forms.Button();
        this.btnPrepare = new System.Windows.Forms.Button();
        this.btnConnect = new System.Windows.Forms.Button();
        this.btnStartSmsOut = new System.Windows.Forms.Button();
        this.btnSend = new System.Windows.Forms.Button();
        this.lblFrom = new System.Windows.Forms.Label();
        this.txtFrom = new System.Windows.Forms.TextBox();
        this.txtFromState = new System.Windows.Forms.TextBox();
        this.txtModem2State = new System.Windows.Forms.TextBox();
        this.txtModem2 = new System.Windows.Forms.TextBox();
        this.lblModem2 = new System.Windows.Forms.Label();
        this.txtSmsTextState = new System.Windows.Forms.TextBox();
        this.txtSmsText = new System.Windows.Forms.TextBox();
        this.lblSmsText = new System.Windows.Forms.Label();
        this.loglist = new LogListBox();
        this.SuspendLayout();
        // 
        // lblTitle
        // 
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new System.Drawing.Font(StringTable.Get(-1893348716), 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblTitle.ForeColor = System.Drawing.Color.Teal;
        this.lblTitle.Location = new System.Drawing.Point(21, 20);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new System.Drawing.Size(111, 18);
        this.lblTitle.TabIndex = 46;
        this.lblTitle.Text = "HPS - Gateway";
        // 
        // btnLogClear
        // 
        this.btnLogClear.Location = new System.Drawing.Point(38, 393);
        this.btnLogClear.Name = "btnLogClear";
        this.btnLogClear.Size = new System.Drawing.Size(123, 29);
        this.btnLogClear.TabIndex = 51;
        this.btnLogClear.Text = "Hapus Log";
        this.btnLogClear.UseVisualStyleBackColor = true;
        this.btnLogClear.Visible = false;
        this.btnLogClear.Click += new System.EventHandler(this.btnLogClearClick);
        // 
        // txtTotalOut
        // 
        this.txtTotalOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.txtTotalOut.BackColor = System.Drawing.Color.SteelBlue;
        this.txtTotalOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtTotalOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtTotalOut.ForeColor = System.Drawing.Color.White;
        this.txtTotalOut.Location = new System.Drawing.Point(698, 34);
        this.txtTotalOut.Name = "txtTotalOut";
        this.txtTotalOut.ReadOnly = true;
        this.txtTotalOut.Size = new System.Drawing.Size(68, 29);
        this.txtTotalOut.TabIndex = 52;
        this.txtTotalOut.Text = "-";
        this.txtTotalOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // txtSent
        // 
        this.txtSent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.txtSent.BackColor = System.Drawing.Color.SeaGreen;
        this.txtSent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtSent.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtSent.ForeColor = System.Drawing.Color.White;
        this.txtSent.Location = new System.Drawing.Point(620, 34);
        this.txtSent.Name = "txtSent";
        this.txtSent.ReadOnly = true;
        this.txtSent.Size = new System.Drawing.Size(68, 29);
        this.txtSent.TabIndex = 53;
        this.txtSent.Text = "-";
        this.txtSent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // txtUnSent
        // 
        this.txtUnSent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.txtUnSent.BackColor = System.Drawing.Color.DarkGoldenrod;
        this.txtUnSent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtUnSent.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtUnSent.ForeColor = System.Drawing.Color.White;
        this.txtUnSent.Location = new System.Drawing.Point(775, 34);
        this.txtUnSent.Name = "txtUnSent";
        this.txtUnSent.ReadOnly = true;
        this.txtUnSent.Size = new System.Drawing.Size(68, 29);
        this.txtUnSent.TabIndex = 54;
        this.txtUnSent.Text = "-";
        this.txtUnSent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // lblTotalOut
        // 
        this.lblTotalOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblTotalOut.AutoSize = true;
        this.lblTotalOut.Location = new System.Drawing.Point(701, 20);
        this.lblTotalOut.Name = "lblTotalOut";
        this.lblTotalOut.Size = new System.Drawing.Size(63, 13);
        this.lblTotalOut.TabIndex = 55;
        this.lblTotalOut.Text = "Tot.Out-Box";
        // 
        // lblSent
        // 
        this.lblSent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblSent.AutoSize = true;
        this.lblSent.Location = new System.Drawing.Point(623, 20);
        this.lblSent.Name = "lblSent";
        this.lblSent.Size = new System.Drawing.Size(65, 13);
        this.lblSent.TabIndex = 56;
        this.lblSent.Text = "SENT";
        // 
        // lblUnSent
        // 
        this.lblUnSent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblUnSent.AutoSize = true;
        this.lblUnSent.Location = new System.Drawing.Point(770, 20);
        this.lblUnSent.Name = "lblUnSent";
        this.lblUnSent.Size = new System.Drawing.Size(80, 13);
        this.lblUnSent.TabIndex = 57;
        this.lblUnSent.Text = "UN-SENT";
        // 
        // btnStop
        // 
        this.btnStop.Location = new System.Drawing.Point(38, 428);
        this.btnStop.Name = "btnStop";
        this.btnStop.Size = new System.Drawing.Size(123, 29);
        this.btnStop.TabIndex = 58;
        this.btnStop.Text = "STOP";
        this.btnStop.UseVisualStyleBackColor = true;
        this.btnStop.Visible = false;
        this.btnStop.Click += new System.EventHandler(this.btnStopClick);
        // 
        // btnPrepare
        // 
        this.btnPrepare.Enabled = false;
        this.btnPrepare.Image = IconResources.Prepare19x19();
        this.btnPrepare.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnPrepare.Location = new System.Drawing.Point(24, 244);
        this.btnPrepare.Name = "btnPrepare";
        this.btnPrepare.Size = new System.Drawing.Size(137, 44);
        this.btnPrepare.TabIndex = 59;
        this.btnPrepare.Text = "(1) PREPARE";
        this.btnPrepare.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.btnPrepare.UseVisualStyleBackColor = true;
        this.btnPrepare.Click += new System.EventHandler(this.btnPrepareClick);
        // 
        // btnConnect
        // 
        this.btnConnect.Enabled = false;
        this.btnConnect.Image = IconResources.Connect19x19();
        this.btnConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnConnect.Location = new System.Drawing.Point(24, 192);
        this.btnConnect.Name = "btnConnect";
        this.btnConnect.Size = new System.Drawing.Size(137, 44);
        this.btnConnect.TabIndex = 50;
        this.btnConnect.Text = "(2) CONNECT";
        this.btnConnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.btnConnect.UseVisualStyleBackColor = true;
        this.btnConnect.Click += new System.EventHandler(this.btnConnectClick);
        // 
        // btnStartSmsOut
        // 
        this.btnStartSmsOut.Enabled = false;
        this.btnStartSmsOut.Image = IconResources.SendOut19x19();
        this.btnStartSmsOut.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnStartSmsOut.Location = new System.Drawing.Point(24, 119);
        this.btnStartSmsOut.Name = "btnStartSmsOut";
        this.btnStartSmsOut.Size = new System.Drawing.Size(137, 44);
        this.btnStartSmsOut.TabIndex = 49;
        this.btnStartSmsOut.Text = "START";
        this.btnStartSmsOut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.btnStartSmsOut.UseVisualStyleBackColor = true;
        this.btnStartSmsOut.Click += new System.EventHandler(this.btnStartSmsOutClick);
        // 
        // btnSend
        // 
        this.btnSend.Enabled = false;
        this.btnSend.Image = IconResources.Send19x19();
        this.btnSend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnSend.Location = new System.Drawing.Point(24, 69);
        this.btnSend.Name = "btnSend";
        this.btnSend.Size = new System.Drawing.Size(137, 44);
        this.btnSend.TabIndex = 48;
        this.btnSend.Text = "SEND SMS";
        this.btnSend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.btnSend.UseVisualStyleBackColor = true;
        this.btnSend.Click += new System.EventHandler(this.btnSendClick);
        // 
        // lblFrom
        // 
        this.lblFrom.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.lblFrom.AutoSize = true;
        this.lblFrom.Location = new System.Drawing.Point(167, 466);
        this.lblFrom.Name = "lblFrom";
        this.lblFrom.Size = new System.Drawing.Size(58, 13);
        this.lblFrom.TabIndex = 60;
        this.lblFrom.Text = "From";
        // 
        // txtFrom
        // 
        this.txtFrom.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.txtFrom.BackColor = System.Drawing.Color.Ivory;
        this.txtFrom.Location = new System.Drawing.Point(231, 463);
        this.txtFrom.Name = "txtFrom";
        this.txtFrom.ReadOnly = true;
        this.txtFrom.Size = new System.Drawing.Size(111, 20);
        this.txtFrom.TabIndex = 61;
        // 
        // txtFromState
        // 
        this.txtFromState.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.txtFromState.BackColor = System.Drawing.Color.Ivory;
        this.txtFromState.Location = new System.Drawing.Point(343, 463);
        this.txtFromState.Name = StringTable.Get(-1893347234);
        this.txtFromState.ReadOnly = true;
        this.txtFromState.Size = new System.Drawing.Size(39, 20);
        this.txtFromState.TabIndex = 62;
        this.txtFromState.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // txtModem2State
        // 
        this.txtModem2State.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.txtModem2State.BackColor = System.Drawing.Color.AliceBlue;
        this.txtModem2State.Location = new System.Drawing.Point(574, 463);
        this.txtModem2State.Name = StringTable.Get(-1893347217);
        this.txtModem2State.ReadOnly = true;
        this.txtModem2State.Size = new System.Drawing.Size(39, 20);
        this.txtModem2State.TabIndex = 65;
        this.txtModem2State.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.txtModem2State.Visible = false;
        // 
        // txtModem2
        // 
        this.txtModem2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.txtModem2.BackColor = System.Drawing.Color.AliceBlue;
        this.txtModem2.Location = new System.Drawing.Point(461, 463);
        this.txtModem2.Name = StringTable.Get(-1893347208);
        this.txtModem2.ReadOnly = true;
        this.txtModem2.Size = new System.Drawing.Size(111, 20);
        this.txtModem2.TabIndex = 64;
        this.txtModem2.Visible = false;
        // 
        // lblModem2
        // 
        this.lblModem2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.lblModem2.AutoSize = true;
        this.lblModem2.Location = new System.Drawing.Point(398, 466);
        this.lblModem2.Name = StringTable.Get(-1893347318);
        this.lblModem2.Size = new System.Drawing.Size(58, 13);
        this.lblModem2.TabIndex = 63;
        this.lblModem2.Text = StringTable.Get(-1893347303);
        this.lblModem2.Visible = false;
        // 
        // txtSmsTextState
        // 
        this.txtSmsTextState.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.txtSmsTextState.BackColor = System.Drawing.Color.LavenderBlush;
        this.txtSmsTextState.Location = new System.Drawing.Point(804, 463);
        this.txtSmsTextState.Name = StringTable.Get(-1893347288);
        this.txtSmsTextState.ReadOnly = true;
        this.txtSmsTextState.Size = new System.Drawing.Size(39, 20);
        this.txtSmsTextState.TabIndex = 68;
        this.txtSmsTextState.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.txtSmsTextState.Visible = false;
        // 
        // txtSmsText
        // 
        this.txtSmsText.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.txtSmsText.BackColor = System.Drawing.Color.LavenderBlush;
        this.txtSmsText.Location = new System.Drawing.Point(691, 463);
        this.txtSmsText.Name = "txtSmsText";
        this.txtSmsText.ReadOnly = true;
        this.txtSmsText.Size = new System.Drawing.Size(111, 20);
        this.txtSmsText.TabIndex = 67;
        this.txtSmsText.Visible = false;
        // 
        // lblSmsText
        // 
        this.lblSmsText.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.lblSmsText.AutoSize = true;
        this.lblSmsText.Location = new System.Drawing.Point(630, 466);
        this.lblSmsText.Name = "lblSmsText";
        this.lblSmsText.Size = new System.Drawing.Size(58, 13);
        this.lblSmsText.TabIndex = 66;
        this.lblSmsText.Text = "Text      :     ___________";
        this.lblSmsText.Visible = false;
        // 
        // loglist
        // 
        this.loglist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.loglist.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
        this.loglist.FormattingEnabled = true;
        this.loglist.HorizontalScrollbar = true;
        this.loglist.Location = new System.Drawing.Point(167, 69);
        this.loglist.Name = "loglist";
        this.loglist.ScrollAlwaysVisible = true;
        this.loglist.Size = new System.Drawing.Size(676, 388);
        this.loglist.TabIndex = 47;
        // 
        // GatewayForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(855, 495);
        this.Controls.Add(this.txtSmsTextState);
        this.Controls.Add(this.txtSmsText);
        this.Controls.Add(this.lblSmsText);
        this.Controls.Add(this.txtModem2State);
        this.Controls.Add(this.txtModem2);
        this.Controls.Add(this.lblModem2);
        this.Controls.Add(this.txtFromState);
        this.Controls.Add(this.txtFrom);
        this.Controls.Add(this.lblFrom);
        this.Controls.Add(this.btnPrepare);
        this.Controls.Add(this.btnStop);
        this.Controls.Add(this.lblUnSent);
        this.Controls.Add(this.lblSent);
        this.Controls.Add(this.lblTotalOut);
        this.Controls.Add(this.txtUnSent);
        this.Controls.Add(this.txtSent);
        this.Controls.Add(this.txtTotalOut);
        this.Controls.Add(this.btnLogClear);
        this.Controls.Add(this.btnConnect);
        this.Controls.Add(this.btnStartSmsOut);
        this.Controls.Add(this.btnSend);
        this.Controls.Add(this.loglist);
        this.Controls.Add(this.lblTitle);
        this.Name = "HPSgateway";
        this.Text = "HPS Gateway Emulator";
        this.Load += new System.EventHandler(this.ProgramLoad);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgramFormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    #region UTILITY METHODS

    /// <summary>
    /// Puts the buttons into the state of the first branch in UpdateButtonStates, which disables
    /// SEND, START and CONNECT.
    /// </summary>
    public void BeginSync()
    {
        // Overwrites rather than adds: two connect results must arrive, one per side, before SEND
        // can be re-enabled.
        pendingStarts = 2;
        UpdateButtonStates(StringTable.Get(-1893345390), StringTable.Get(-1893345371));
    }

    /// <summary>
    /// Uses the second branch in UpdateButtonStates, which leaves only SEND enabled.
    /// </summary>
    public void BeginTransfer()
    {
        UpdateButtonStates(StringTable.Get(-1893345360), StringTable.Get(-1893345472));
    }

    private void ProgramLoad(object sender, EventArgs e)
    {
        this.WindowState = FormWindowState.Maximized;
    }

    public void AppendLogEntry(string eventType, string eventText, string eventDetail)
    {
        loglist.Items.Add(new LogEntry(eventType, System.DateTime.Now.ToString(StringTable.Get(-1893345425)), eventText, eventDetail));
        // Selecting the newly added last item scrolls the list so the newest entry is visible.
        loglist.SelectedIndex = loglist.Items.Count - 1;
    }

    /// <summary>
    /// Routes each job result by its kind; any kind not listed here is ignored.
    /// </summary>
    public void HandleJobResult(JobResult args)
    {
        switch (args.Kind)
        {
            case JobKind.Connect:
            case JobKind.Reconnect:
                HandleConnectEvent(args);
                break;

            case JobKind.Receive:
                HandleReceiveEvent(args);
                break;

            case JobKind.Query:
                HandleQueryEvent(args);
                break;

            case JobKind.SendBatch:
            case JobKind.ResendBatch:
                HandleSendResultEvent(args);
                break;

            case JobKind.ModemState:
                HandleModemStateEvent(args);
                break;

            // Disconnect results go to HandleSendEvent, which is the modem-side stop handler.
            case JobKind.Disconnect:
                HandleSendEvent(args);
                break;
        }
    }

    /// <summary>
    /// Clears ModemsConnected only when the stop succeeded (Result 1); a failure without an Error
    /// logs nothing. Channel 0 is logged as "INFO 1" or "ERROR 1". Then it uses the fourth branch
    /// in UpdateButtonStates.
    /// </summary>
    private void HandleSendEvent(JobResult args)
    {
        if (pendingStops > 0) pendingStops--;
        int ix = args.Channel + 1;
        if (args.Result == 1)
        {
            AppSettings.FeatureFlags.ModemsConnected = false;
            AppendLogEntry("INFO " + ix, StringTable.Get(-1893345422), string.Empty);
        }
        else
        {
            if (args.Error != null)
            {
                AppendLogEntry("ERROR " + ix, StringTable.Get(-1893345497), string.Empty);
                AppendLogEntry("ERROR " + ix, args.Error.Message, string.Empty);
            }
        }
        UpdateButtonStates(StringTable.Get(-1893345599), StringTable.Get(-1893345577));
    }

    /// <summary>
    /// Writes a channel's state into the box for slot 0, 1 or 2; any other slot is ignored. On
    /// success the text is the response followed by a fixed suffix, otherwise a fixed default.
    /// </summary>
    private void HandleModemStateEvent(JobResult args)
    {
        int slot = args.Channel;
        string state = StringTable.Get(-1893345542);
        if (args.Result == 1)
        {
            state = args.Response + StringTable.Get(-1893345550);
        }

        if (slot == 0)
        {
            txtFromState.Text = state;
        }
        else if (slot == 1)
        {
            txtModem2State.Text = state;
        }
        else if (slot == 2)
        {
            txtSmsTextState.Text = state;
        }
    }

    private void HandleConnectEvent(JobResult args)
    {
        if (pendingStarts > 0) pendingStarts--;
        // The flag follows the latest connect result from any channel, so a later failure clears a
        // flag that an earlier success set.
        AppSettings.FeatureFlags.ModemsConnected = args.Result == 1;
        int slot = args.Channel;
        int ix = slot + 1;
        if (args.Result == 1)
        {
            AppendLogEntry("INFO " + ix, StringTable.Get(-1893345654) + AppConfig.Modems.GetSlots().At(slot).Port + StringTable.Get(-1893345623) + AppConfig.Modems.GetSlots().At(slot).Speed, string.Empty);
            // The outbox is loaded only after a successful modem connection.
            repository.LoadOutbox();
        }
        else if (args.Error != null)
        {
            AppendLogEntry("ERROR " + ix, StringTable.Get(-1893345605), string.Empty);
            AppendLogEntry("ERROR " + ix, args.Error.Message, string.Empty);
            FileLogger.Write(StringTable.Get(-1893345687), args.Error.Message, args.Error);
        }
        // Uses the third branch in UpdateButtonStates, which reads the flags and pendingStarts
        // that were updated above.
        UpdateButtonStates(StringTable.Get(-1893345763), StringTable.Get(-1893345773));
    }

    private void HandleReceiveEvent(JobResult args)
    {
        int ix = args.Channel + 1;
        if (args.Result == 1)
        {
            // On success the response must be a DownloadItem; each one is logged, reported to the
            // dispatcher and counted once in total.
            DownloadItem item = (DownloadItem)args.Response;
            AppendLogEntry(StringTable.Get(-1893345738) + ix, item.PhoneNumber, item.MessageText);
            dispatcher.MarkReceived(item.MessageId, item.MessageText, item.PhoneNumber);
            total++;
            txtTotalOut.Text = total.ToString();
            return;
        }

        if (args.Error != null)
        {
            AppendLogEntry("ERROR " + ix, StringTable.Get(-1893345846), string.Empty);
            AppendLogEntry("ERROR " + ix, args.Error.Message, string.Empty);
            FileLogger.Write(StringTable.Get(-1893345816), args.Error.Message, args.Error);
        }
    }

    /// <summary>
    /// Result 1 means the response is an EntryBatch; each entry is logged, marked sent and counted,
    /// so a batch of three raises sent by three. Result -1 logs an error; any other result does
    /// nothing.
    /// </summary>
    private void HandleSendResultEvent(JobResult args)
    {
        int ix = args.Channel + 1;
        if (args.Result == 1)
        {
            EntryBatch outBox = (EntryBatch)args.Response;
            foreach (FileEntry mes in outBox)
            {
                AppendLogEntry(StringTable.Get(-1893345913) + ix, mes.ToPhoneNumber(), mes.MessageText());
                dispatcher.MarkSent(mes.IdMessage(), mes.MessageText(), mes.ToPhoneNumber());
                sent++;
                txtSent.Text = sent.ToString();
            }
        }
        else if (args.Result == -1)
        {
            if (args.Error != null)
            {
                AppendLogEntry("ERROR " + ix, StringTable.Get(-1893345893), string.Empty);
                AppendLogEntry("ERROR " + ix, args.Error.Message, string.Empty);
                FileLogger.Write(StringTable.Get(-1893345859), args.Error.Message, args.Error);
                return;
            }

            // With no exception attached, the response text is logged and written to the file log
            // instead.
            AppendLogEntry("ERROR " + ix, StringTable.Get(-1893345893), string.Empty);
            AppendLogEntry("ERROR " + ix, args.ResponseText, string.Empty);
            FileLogger.Write(StringTable.Get(-1893345859), StringTable.Get(-1893345958) + args.ResponseText);
        }

    }

    /// <summary>
    /// Logs the query response or its error.
    /// </summary>
    private void HandleQueryEvent(JobResult args)
    {
        int ix = args.Channel + 1;
        if (args.Result == 1)
        {
            AppendLogEntry("INFO " + ix, args.Response.ToString(), string.Empty);
        }
        else if (args.Error != null)
        {
            AppendLogEntry("ERROR " + ix, StringTable.Get(-1893345924), string.Empty);
            AppendLogEntry("ERROR " + ix, args.Error.Message, string.Empty);
            FileLogger.Write(StringTable.Get(-1893346028), args.Error.Message, args.Error);
        }
        // Re-enables START and CONNECT whatever the result, which ends the lock set in
        // btnConnectClick.
        btnStartSmsOut.Enabled = true;
        btnConnect.Enabled = true;
    }

    /// <summary>
    /// Starts only the sides that are not yet connected, raising pendingStarts once per start. With
    /// both sides down, pendingStarts goes from 0 to 2. The first result brings it to 1, which
    /// keeps SEND disabled; the second brings it to 0.
    /// </summary>
    private void btnSendClick(object sender, System.EventArgs e)
    {
        try
        {
            btnSend.Enabled = false;
            // SEND is disabled before any start call, so if both flags are already set, nothing
            // re-enables it here.
            if (!AppSettings.FeatureFlags.DatabaseConnected)
            {
                pendingStarts++;
                dispatcher.ResetRecorder();
            }

            if (!AppSettings.FeatureFlags.ModemsConnected)
            {
                pendingStarts++;
                dispatcher.RefreshWorkers();
            }
        }
        catch (Exception x)
        {
            ErrorReporter.LogError(StringTable.Get(-1893346098), x.Message, x);
        }
    }

    private void ProgramFormClosing(object sender, FormClosingEventArgs e)
    {
    }

    /// <summary>
    /// Both buttons stay disabled until HandleQueryEvent arrives; if CheckWorkers throws, they stay
    /// disabled.
    /// </summary>
    private void btnConnectClick(object sender, System.EventArgs e)
    {
        try
        {
            btnStartSmsOut.Enabled = false;
            btnConnect.Enabled = false;
            dispatcher.CheckWorkers();
        }
        catch (Exception x)
        {
            ErrorReporter.LogError(StringTable.Get(-1893346075), x.Message, x);
        }
    }

    /// <summary>
    /// Despite the button's name, it asks the dispatcher to report idle workers; the button itself
    /// is hidden.
    /// </summary>
    private void btnLogClearClick(object sender, EventArgs e)
    {
        try
        {
            dispatcher.ReportIdleWorkers();
        }
        catch (Exception x)
        {
            ErrorReporter.LogError(StringTable.Get(-1893346153), x.Message, x);
        }
    }

    /// <summary>
    /// Routes inbound status results by operation; a Failure only adds a log line.
    /// </summary>
    public void HandleStatusResult(FailureInfo args)
    {
        switch (args.Operation)
        {
            case OperationType.Connect:
                HandleInboundConnectEvent(args);
                break;

            case OperationType.Disconnect:
                HandleInboundDisconnectEvent(args);
                break;

            case OperationType.Message:
                HandleInboundMessageEvent(args);
                break;

            case OperationType.Failure:
                AppendLogEntry(StringTable.Get(-1893348359), args.Message, string.Empty);
                break;
        }
    }

    private void HandleInboundMessageEvent(FailureInfo args)
    {
        if (args.Index == 1)
        {
            AppendLogEntry(StringTable.Get(-1893348384), args.Message, args.Payload.ToString());
            // A message is counted as unsent only when it begins with a fixed prefix; IndexOf
            // returning 0 means a match at the start.
            if (args.Message.IndexOf(StringTable.Get(-1893346125)) == 0)
            {
                unsent++;
                txtUnSent.Text = unsent.ToString();
            }
        }
        else
        {
            AppendLogEntry(StringTable.Get(-1893348359), StringTable.Get(-1893346238), string.Empty);
            AppendLogEntry(StringTable.Get(-1893348359), args.Error.Message, string.Empty);
        }
    }

    /// <summary>
    /// Clears DatabaseConnected only on success (Index 1), then uses the fourth branch in
    /// UpdateButtonStates, as the modem-side stop does.
    /// </summary>
    private void HandleInboundDisconnectEvent(FailureInfo args)
    {
        if (pendingStops > 0) pendingStops--;
        if (args.Index == 1)
        {
            AppSettings.FeatureFlags.DatabaseConnected = false;
            AppendLogEntry(StringTable.Get(-1893348365), StringTable.Get(-1893346182), string.Empty);
        }
        UpdateButtonStates(StringTable.Get(-1893345599), StringTable.Get(-1893346286));
    }

    /// <summary>
    /// Index 1 means the connection succeeded; it sets DatabaseConnected, logs the host, name and
    /// port, and loads the inbox.
    /// </summary>
    private void HandleInboundConnectEvent(FailureInfo args)
    {
        if (pendingStarts > 0) pendingStarts--;
        AppSettings.FeatureFlags.DatabaseConnected = args.Index == 1;
        if (args.Index == 1)
        {
            AppendLogEntry(StringTable.Get(-1893348365), string.Format(StringTable.Get(-1893346253), AppConfig.Server.Host, AppConfig.Server.Name, AppConfig.Server.Port), string.Empty);
            repository.LoadInbox();
        }
        else
        {
            AppendLogEntry(StringTable.Get(-1893348359), StringTable.Get(-1893340164), string.Empty);
            AppendLogEntry(StringTable.Get(-1893348359), args.Error.Message, string.Empty);
        }
        UpdateButtonStates(StringTable.Get(-1893345763), StringTable.Get(-1893340267));
    }

    /// <summary>
    /// Matches taskname against four keys from StringTable; any other value leaves the buttons
    /// unchanged.
    /// </summary>
    public void UpdateButtonStates(string taskname, string filename)
    {
        if (taskname == StringTable.Get(-1893345390))
        {
            btnSend.Enabled = false;
            btnStartSmsOut.Enabled = false;
            btnConnect.Enabled = false;
        }
        else if (taskname == StringTable.Get(-1893345360))
        {
            btnSend.Enabled = true;
            btnStartSmsOut.Enabled = false;
            btnConnect.Enabled = false;
        }
        else if (taskname == StringTable.Get(-1893345763))
        {
            if (AppSettings.FeatureFlags.DatabaseConnected && AppSettings.FeatureFlags.ModemsConnected)
            {
                btnSend.Enabled = false;
                btnStartSmsOut.Enabled = true;
                btnConnect.Enabled = true;
            }
            else
            {
                // SEND comes back only after every pending start has reported. A partial
                // connection therefore re-enables SEND alone, so the missing side can be started
                // again.
                btnSend.Enabled = (pendingStarts == 0);
                btnStartSmsOut.Enabled = false;
                btnConnect.Enabled = false;
            }

            btnPrepare.Enabled = true;
        }
        else if (taskname == StringTable.Get(-1893345599))
        {
            if (!AppSettings.FeatureFlags.DatabaseConnected && !AppSettings.FeatureFlags.ModemsConnected)
            {
                btnSend.Enabled = true;
                btnStartSmsOut.Enabled = false;
                btnConnect.Enabled = false;
                return;
            }

            btnSend.Enabled = false;
            // START stays disabled while any stop result is still pending. SEND is enabled only
            // once both flags are cleared.
            btnStartSmsOut.Enabled = (pendingStops == 0);
            btnConnect.Enabled = false;
        }
    }

    /// <summary>
    /// Any dialog result other than Cancel goes on to FailWorkers.
    /// </summary>
    private void btnStopClick(object sender, EventArgs e)
    {
        if (MessageDialogs.ShowConfirm(StringTable.Get(-1893340235)) == System.Windows.Forms.DialogResult.Cancel)
            return;

        dispatcher.FailWorkers();
    }

    /// <summary>
    /// After confirmation, it sets the three counters to zero, shows "-" in their boxes and empties
    /// the log; connection state is left alone.
    /// </summary>
    private void btnPrepareClick(object sender, EventArgs e)
    {
        if (MessageDialogs.ShowConfirm("Yakin setiap pesan di log dibuang ?") == System.Windows.Forms.DialogResult.Cancel)
            return;

        total = 0;
        txtTotalOut.Text = "-";
        sent = 0;
        txtSent.Text = "-";
        unsent = 0;
        txtUnSent.Text = "-";
        loglist.Items.Clear();
    }

    /// <summary>
    /// Reuses the third branch in UpdateButtonStates, so the buttons match the current flags.
    /// </summary>
    public void ShowIdleStatus()
    {
        UpdateButtonStates(StringTable.Get(-1893345763), StringTable.Get(-1893340317));
    }

    private void btnStartSmsOutClick(object sender, System.EventArgs e)
    {
        if (MessageDialogs.ShowConfirm("Yakin mengirim SMS melalui modem ?") == System.Windows.Forms.DialogResult.Cancel)
            return;

        btnStartSmsOut.Enabled = false;
        // Each connected side gets its own stop call and pendingStops increment, so with both
        // connected two disconnect results are expected.
        if (AppSettings.FeatureFlags.ModemsConnected)
        {
            pendingStops++;
            dispatcher.StopWorkers();
        }

        if (AppSettings.FeatureFlags.DatabaseConnected)
        {
            pendingStops++;
            dispatcher.StopReceiving();
        }
    }

    /// <summary>
    /// Hides the optional rows, fills slot 0 into txtFrom, then shows a row for each enabled slot
    /// after it. Slot 1 fills the second modem row. Any enabled slot at index 2 or above shows the
    /// text row, filled from slot 2.
    /// </summary>
    public void RefreshSlots()
    {
        lblModem2.Visible = false;
        txtModem2.Visible = false;
        txtModem2State.Visible = false;
        lblSmsText.Visible = false;
        txtSmsText.Visible = false;
        txtSmsTextState.Visible = false;

        txtFrom.Text = AppConfig.Modems.GetSlots().At(0).Name + StringTable.Get(-1893340468) + AppConfig.Modems.GetSlots().At(0).Port + StringTable.Get(-1893340475);
        for (int i = 1; i < AppConfig.Modems.GetSlots().Count(); i++)
        {
            if (AppConfig.Modems.GetSlots().At(i).Enabled)
            {
                if (i == 1)
                {
                    lblModem2.Visible = true;
                    txtModem2.Visible = true;
                    txtModem2State.Visible = true;
                    txtModem2.Text = AppConfig.Modems.GetSlots().At(1).Name + StringTable.Get(-1893340468) + AppConfig.Modems.GetSlots().At(1).Port + StringTable.Get(-1893340475);
                }
                else
                {
                    lblSmsText.Visible = true;
                    txtSmsText.Visible = true;
                    txtSmsTextState.Visible = true;
                    txtSmsText.Text = AppConfig.Modems.GetSlots().At(2).Name + StringTable.Get(-1893340468) + AppConfig.Modems.GetSlots().At(2).Port + StringTable.Get(-1893340475);
                }
            }
        }
    }
    #endregion

}


internal sealed class ServerSettings
{
    public string Address;
    public string Label;
    public string Token;
    public string Region;
    public string Description;
    public int RetryLimit;
    public int TimeoutSeconds;
    /// <summary>
    /// Options is created with each instance, so it is not null at construction.
    /// </summary>
    public ConnectionOptions Options = new ConnectionOptions();
}
