/// <summary>
/// Main window that drives a ChannelWorker through buttons and shows entries in an owner-drawn log
/// list. At first only Start and the five send buttons are usable; OnJobResult enables the worker
/// buttons after a successful Connect and disables them again after a successful Disconnect. Start,
/// Stop and Reset report errors through ErrorReporter, while Test and the three worklist checks
/// discard them. Closing the form stops the worker if one is set. The send buttons only add a fixed
/// LogEntry to the list and select it.
/// </summary>
public sealed class MainForm2 : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnStart;
    private System.Windows.Forms.Button btnStop;
    private System.Windows.Forms.Button btnCheckWa;
    private System.Windows.Forms.Button btnReset;
    private System.Windows.Forms.Button btnTest;
    private System.Windows.Forms.Button btnQuickCheckWorklist;
    private System.Windows.Forms.Button btnCheckWorklistSpinning;
    private System.Windows.Forms.Button btnCheckWorklistManual;
    private LogListBox lstLog;
    private System.Windows.Forms.Button btnSendMessage;
    private System.Windows.Forms.Button btnGetMessage;
    private System.Windows.Forms.Button btnSendMedia;
    private System.Windows.Forms.Button btnSendContact;
    private System.Windows.Forms.Button btnSendLocation;
    private System.Random random = new System.Random();
    /// <summary>
    /// Shared by every worker button handler; FormClosing checks it for null before stopping it.
    /// </summary>
    private ChannelWorker worker;
    public MainForm2()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Disposes the designer container only when called from Dispose and not from a finalizer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Designer layout; Stop, Cek WA, Reset, Tes and the three worklist buttons start disabled
    /// until a Connect result enables them.
    /// </summary>
    private void InitializeComponent()
    {
        btnStart = new System.Windows.Forms.Button();
        btnStop = new System.Windows.Forms.Button();
        btnCheckWa = new System.Windows.Forms.Button();
        btnReset = new System.Windows.Forms.Button();
        btnTest = new System.Windows.Forms.Button();
        btnQuickCheckWorklist = new System.Windows.Forms.Button();
        btnCheckWorklistSpinning = new System.Windows.Forms.Button();
        btnCheckWorklistManual = new System.Windows.Forms.Button();
        lstLog = new LogListBox();
        btnSendMessage = new System.Windows.Forms.Button();
        btnGetMessage = new System.Windows.Forms.Button();
        btnSendMedia = new System.Windows.Forms.Button();
        btnSendContact = new System.Windows.Forms.Button();
        btnSendLocation = new System.Windows.Forms.Button();
        SuspendLayout();
        btnStart.Location = new System.Drawing.Point(22, 24);
        btnStart.Name = "btnStart";
        btnStart.Size = new System.Drawing.Size(75, 23);
        btnStart.TabIndex = 0;
        btnStart.Text = "Start";
        btnStart.UseVisualStyleBackColor = true;
        btnStart.Click += new System.EventHandler(btnStart_Click);
        btnStop.Enabled = false;
        btnStop.Location = new System.Drawing.Point(103, 24);
        btnStop.Name = "btnStop";
        btnStop.Size = new System.Drawing.Size(75, 23);
        btnStop.TabIndex = 1;
        btnStop.Text = "Stop";
        btnStop.UseVisualStyleBackColor = true;
        btnStop.Click += new System.EventHandler(btnStop_Click);
        btnCheckWa.Enabled = false;
        btnCheckWa.Location = new System.Drawing.Point(103, 53);
        btnCheckWa.Name = "btnCheckWa";
        btnCheckWa.Size = new System.Drawing.Size(75, 23);
        btnCheckWa.TabIndex = 2;
        btnCheckWa.Text = "Cek WA";
        btnCheckWa.UseVisualStyleBackColor = true;
        btnCheckWa.Click += new System.EventHandler(btnCheckWa_Click);
        btnReset.Enabled = false;
        btnReset.Location = new System.Drawing.Point(184, 53);
        btnReset.Name = "btnReset";
        btnReset.Size = new System.Drawing.Size(75, 23);
        btnReset.TabIndex = 3;
        btnReset.Text = "Reset";
        btnReset.UseVisualStyleBackColor = true;
        btnReset.Click += new System.EventHandler(btnReset_Click);
        btnTest.Enabled = false;
        btnTest.Location = new System.Drawing.Point(22, 82);
        btnTest.Name = "btnTest";
        btnTest.Size = new System.Drawing.Size(75, 23);
        btnTest.TabIndex = 4;
        btnTest.Text = "Tes";
        btnTest.UseVisualStyleBackColor = true;
        btnTest.Click += new System.EventHandler(btnTest_Click);
        btnQuickCheckWorklist.Enabled = false;
        btnQuickCheckWorklist.Location = new System.Drawing.Point(103, 82);
        btnQuickCheckWorklist.Name = "btnQuickCheckWorklist";
        btnQuickCheckWorklist.Size = new System.Drawing.Size(156, 23);
        btnQuickCheckWorklist.TabIndex = 5;
        btnQuickCheckWorklist.Text = "Quick Cek WorkList";
        btnQuickCheckWorklist.UseVisualStyleBackColor = true;
        btnQuickCheckWorklist.Click += new System.EventHandler(btnQuickCheckWorklist_Click);
        btnCheckWorklistSpinning.Enabled = false;
        btnCheckWorklistSpinning.Location = new System.Drawing.Point(22, 111);
        btnCheckWorklistSpinning.Name = "btnCheckWorklistSpinning";
        btnCheckWorklistSpinning.Size = new System.Drawing.Size(156, 23);
        btnCheckWorklistSpinning.TabIndex = 6;
        btnCheckWorklistSpinning.Text = "Cek WorkList (Spinning)";
        btnCheckWorklistSpinning.UseVisualStyleBackColor = true;
        btnCheckWorklistSpinning.Click += new System.EventHandler(btnCheckWorklistSpinning_Click);
        btnCheckWorklistManual.Enabled = false;
        btnCheckWorklistManual.Location = new System.Drawing.Point(22, 140);
        btnCheckWorklistManual.Name = "btnCheckWorklistManual";
        btnCheckWorklistManual.Size = new System.Drawing.Size(156, 23);
        btnCheckWorklistManual.TabIndex = 7;
        btnCheckWorklistManual.Text = "Cek WorkList (Manual)";
        btnCheckWorklistManual.UseVisualStyleBackColor = true;
        btnCheckWorklistManual.Click += new System.EventHandler(btnCheckWorklistManual_Click);
        lstLog.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
        lstLog.FormattingEnabled = true;
        lstLog.Location = new System.Drawing.Point(22, 182);
        lstLog.Name = "lstLog";
        lstLog.Size = new System.Drawing.Size(786, 277);
        lstLog.TabIndex = 8;
        btnSendMessage.Location = new System.Drawing.Point(245, 140);
        btnSendMessage.Name = "btnSendMessage";
        btnSendMessage.Size = new System.Drawing.Size(87, 23);
        btnSendMessage.TabIndex = 9;
        btnSendMessage.Text = "Send Message";
        btnSendMessage.UseVisualStyleBackColor = true;
        btnSendMessage.Click += new System.EventHandler(btnSendMessage_Click);
        btnGetMessage.Location = new System.Drawing.Point(338, 140);
        btnGetMessage.Name = "btnGetMessage";
        btnGetMessage.Size = new System.Drawing.Size(87, 23);
        btnGetMessage.TabIndex = 10;
        btnGetMessage.Text = "Get Message";
        btnGetMessage.UseVisualStyleBackColor = true;
        btnGetMessage.Click += new System.EventHandler(btnGetMessage_Click);
        btnSendMedia.Location = new System.Drawing.Point(431, 140);
        btnSendMedia.Name = "btnSendMedia";
        btnSendMedia.Size = new System.Drawing.Size(87, 23);
        btnSendMedia.TabIndex = 11;
        btnSendMedia.Text = "Send Media";
        btnSendMedia.UseVisualStyleBackColor = true;
        btnSendMedia.Click += new System.EventHandler(btnSendMedia_Click);
        btnSendContact.Location = new System.Drawing.Point(524, 140);
        btnSendContact.Name = "btnSendContact";
        btnSendContact.Size = new System.Drawing.Size(87, 23);
        btnSendContact.TabIndex = 12;
        btnSendContact.Text = "Send Contact";
        btnSendContact.UseVisualStyleBackColor = true;
        btnSendContact.Click += new System.EventHandler(btnSendContact_Click);
        btnSendLocation.Location = new System.Drawing.Point(617, 140);
        btnSendLocation.Name = "btnSendLocation";
        btnSendLocation.Size = new System.Drawing.Size(87, 23);
        btnSendLocation.TabIndex = 13;
        btnSendLocation.Text = "Send Location";
        btnSendLocation.UseVisualStyleBackColor = true;
        btnSendLocation.Click += new System.EventHandler(btnSendLocation_Click);
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(846, 480);
        Controls.Add(btnSendLocation);
        Controls.Add(btnSendContact);
        Controls.Add(btnSendMedia);
        Controls.Add(btnGetMessage);
        Controls.Add(btnSendMessage);
        Controls.Add(lstLog);
        Controls.Add(btnCheckWorklistManual);
        Controls.Add(btnCheckWorklistSpinning);
        Controls.Add(btnQuickCheckWorklist);
        Controls.Add(btnTest);
        Controls.Add(btnReset);
        Controls.Add(btnCheckWa);
        Controls.Add(btnStop);
        Controls.Add(btnStart);
        Name = "MainForm2";
        Text = "SMS Gateway EVNEDOR v3.0";
        Load += new System.EventHandler(MainForm2_Load);
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainForm2_FormClosing);
        ResumeLayout(false);
    }
    /// <summary>
    /// Prepares the application paths on load; a failure is shown to the user and written to the
    /// file log, and the form still opens.
    /// </summary>
    private void MainForm2_Load(object sender, System.EventArgs e)
    {
        try
        {
            AppConfig.AppPaths.Prepare();
        }
        catch (System.Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            FileLogger.Write("Event Dasar", ex.Message, ex);
        }
    }
    /// <summary>
    /// Routes a finished job by Kind; only a Result of 1 counts as success, and only Connect and
    /// Disconnect change the buttons.
    /// </summary>
    private void OnJobResult(JobResult result)
    {
        if (result.Kind == JobKind.Connect)
        {
            if (result.Result == 1)
            {
                // Successful connect: Start is locked out and all worker actions become available.
                btnStart.Enabled = false;
                btnStop.Enabled = true;
                btnCheckWa.Enabled = true;
                btnReset.Enabled = true;
                btnTest.Enabled = true;
                btnQuickCheckWorklist.Enabled = true;
                btnCheckWorklistSpinning.Enabled = true;
                btnCheckWorklistManual.Enabled = true;
                return;
            }
        }
        else
        {
            if (result.Kind == JobKind.Disconnect)
            {
                if (result.Result == 1)
                {
                    // Successful disconnect puts the buttons back to their designer state.
                    btnStart.Enabled = true;
                    btnStop.Enabled = false;
                    btnCheckWa.Enabled = false;
                    btnReset.Enabled = false;
                    btnTest.Enabled = false;
                    btnQuickCheckWorklist.Enabled = false;
                    btnCheckWorklistSpinning.Enabled = false;
                    btnCheckWorklistManual.Enabled = false;
                    return;
                }
            }
            else if (result.Kind == JobKind.Reset)
            {
                if (result.Result == 1)
                {
                    return;
                }
            }
            else
            {
                if (result.Kind == JobKind.SendBatch)
                {
                    if (result.Result == 1)
                    {
                        // A successful batch may carry no response, which ends handling here.
                        if (result.Response == null)
                        {
                            return;
                        }
                        EntryBatch batch = (EntryBatch)result.Response;
                        foreach (FileEntry entry in batch)
                        {
                        }
                    }
                }
                else
                {
                    if (result.Kind == JobKind.Receive)
                    {
                        if (result.Result == 1)
                        {
                            // The cast throws InvalidCastException if the response is not a
                            // DownloadItem.
                            _ = (DownloadItem)result.Response;
                            return;
                        }
                    }
                    else
                    {
                        if (result.Kind == JobKind.ResendBatch)
                        {
                            if (result.Result == 1)
                            {
                                if (result.Response == null)
                                {
                                    return;
                                }
                                EntryBatch entries = (EntryBatch)result.Response;
                                foreach (FileEntry entry in entries)
                                {
                                }
                            }
                        }
                        else
                        {
                            if (result.Kind == JobKind.Query)
                            {
                                if (result.Result == 1 && result.Response == null)
                                {
                                    return;
                                }
                            }
                            else
                            {
                                if (result.Kind == JobKind.Message && result.Result == 1)
                                {
                                    _ = result.Response;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Errors are passed to ErrorReporter with the handler name as the source.
    /// </summary>
    private void btnStart_Click(object sender, System.EventArgs e)
    {
        try
        {
            worker.Start();
        }
        catch (System.Exception ex)
        {
            ErrorReporter.LogErrorAndReport("btnStart_Click", ex.Message, ex);
        }
    }
    private void btnStop_Click(object sender, System.EventArgs e)
    {
        try
        {
            worker.Stop();
        }
        catch (System.Exception ex)
        {
            ErrorReporter.LogErrorAndReport("btnStop_Click", ex.Message, ex);
        }
    }
    private void btnCheckWa_Click(object sender, System.EventArgs e)
    {
    }
    private void btnReset_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Reset is carried out through the worker's Fail call.
            worker.Fail();
        }
        catch (System.Exception ex)
        {
            ErrorReporter.LogErrorAndReport("btnReset_Click", ex.Message, ex);
        }
    }
    /// <summary>
    /// Stops the worker while closing; any exception is ignored so the close is never blocked.
    /// </summary>
    private void MainForm2_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
        try
        {
            if (worker == null)
            {
                return;
            }
            worker.Stop();
        }
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// Builds five random digits, each from Next(0, 10) whose upper bound is exclusive, so every
    /// index hits 0 to 9; leading zeros are kept, e.g. "04721".
    /// </summary>
    private string GetRandomDigits()
    {
        string digits = "0123456789";
        string result = string.Empty;
        for (int i = 0; i < 5; i++)
        {
            // The shared Random field keeps successive calls from repeating the same sequence.
            int index = random.Next(0, digits.Length);
            result += digits.Substring(index, 1);
        }
        return result;
    }
    private void btnTest_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Sends a status text with the local long time string and five random digits, then a
            // separate ping message.
            worker.Send("{{TEST_STATUS}}", "Program dijalankan pada jam " + System.DateTime.Now.ToLongTimeString() + "dengan angka random " + GetRandomDigits());
            worker.Send("{{TEST_PING}}");
        }
        catch (System.Exception)
        {
        }
    }
    private void btnQuickCheckWorklist_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Only Cancel stops here; any other dialog result goes on to run the check.
            if (MessageDialogs.ShowConfirm("Ini akan menghapus semua data di tabel smsgateway_outbox setelah datanya dieksekusi, Proses ini tidak bisa dibatalkan, Lanjutkan eksekusi?") == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            worker.Check();
        }
        catch (System.Exception)
        {
        }
    }
    private void btnCheckWorklistSpinning_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Exceptions here are discarded without any report.
            worker.Check();
        }
        catch (System.Exception)
        {
        }
    }
    private void btnCheckWorklistManual_Click(object sender, System.EventArgs e)
    {
        try
        {
            worker.Check();
        }
        catch (System.Exception)
        {
        }
    }
    private void btnSendMessage_Click(object sender, System.EventArgs e)
    {
        // Adds a fixed entry and selects it; Count - 1 is valid because an item was just added.
        lstLog.Items.Add(new LogEntry("Tes", "This Message come from intranet : Kirim Pesan Personal/Umum", "The program will get all messages that sent directly", "Sent"));
        lstLog.SelectedIndex = lstLog.Items.Count - 1;
    }
    private void btnGetMessage_Click(object sender, System.EventArgs e)
    {
        lstLog.Items.Add(new LogEntry("All Inbox", "This Message come from intranet : Kirim Pesan Personal/Umum", "The program will decrypt message that sent directly then save it in database", "Sent"));
        lstLog.SelectedIndex = lstLog.Items.Count - 1;
    }
    private void btnSendMedia_Click(object sender, System.EventArgs e)
    {
        lstLog.Items.Add(new LogEntry("All File", "This Message come from intranet : Kirim Pesan Personal/Umum", "The program will decrypt file that receive directly", "Sent"));
        lstLog.SelectedIndex = lstLog.Items.Count - 1;
    }
    private void btnSendContact_Click(object sender, System.EventArgs e)
    {
        // Same pattern as the other send buttons, but with an empty fourth LogEntry argument
        // instead of "Sent".
        lstLog.Items.Add(new LogEntry("Send Contact", "This Message come from intranet : Kirim Pesan Personal/Umum", "The program will check the outbox then save message for  personal or all into outbox for sms gateway", string.Empty));
        lstLog.SelectedIndex = lstLog.Items.Count - 1;
    }
    private void btnSendLocation_Click(object sender, System.EventArgs e)
    {
        lstLog.Items.Add(new LogEntry("Send Location", "This Message come from intranet : Kirim Pesan Personal/Umum", "The program will check worklist does status smsnumberfind", string.Empty));
        lstLog.SelectedIndex = lstLog.Items.Count - 1;
    }
}
