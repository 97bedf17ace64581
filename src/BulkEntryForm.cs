/*
 * Collects a list of phone numbers and one message text, then hands each distinct number to
 * MessageDispatcher.RouteMessage. Numbers can be typed by hand or added by AppendEntry as "Name
 * <number>" entries separated by ';'. On Send, getNoTelepon reduces the box to digits, spaces, '+'
 * and ';', and the click handler splits, filters and de-duplicates the result. The Send and Stop
 * buttons toggle each other's enabled state, and a failure during routing is reported through
 * ErrorReporter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Text.RegularExpressions;

public sealed class BulkEntryForm : Form
{
    #region ### DEKLARASI VARIABEL ###

    private readonly RecordRepository Repository;
    private readonly MessageDispatcher Dispatcher;

    private IContainer components;

    private Label label1;
    private TextBox txtNoTelepon;
    private Label label2;
    private Label label3;
    private TextBox txtIsi;
    internal TextBox CountBox;
    internal Label HintLabel;
    internal Button CloseButton;
    internal Button StopButton;
    internal Button SendButton;
    internal Button BrowseButton;
    #endregion

    #region ### PROSES ###
    public BulkEntryForm(RecordRepository Repository, MessageDispatcher Dispatcher)
    {
        InitializeComponent();

        this.Repository = Repository;
        this.Dispatcher = Dispatcher;
    }

    /// <summary>
    /// Mengambil hanya angka, spasi dan tanda + dari isian nomor telepon
    /// </summary>
    private string getNoTelepon()
    {
        // An entry that AppendEntry writes ("Name <number>") gives only its number, so digits in a
        // name stay out. Then every character other than digits, spaces, '+' and the ';' separator
        // is dropped.
        string Result = string.Empty;
        // Example: "A <0811111111>; 0822 222" becomes "0811111111; 0822 222"; the pattern cannot
        // cross a ';', so each entry is unpacked on its own.
        string Input = Regex.Replace(txtNoTelepon.Text, "[^;<>]*<([^<>]*)>", "$1").Trim();
        for (int i = 0; i < Input.Length; i++)
        {
            char c = Input[i];
            // ';' is kept so that SendButton_Click can split the result back into entries.
            if (c == ' ' || c == '+' || c == ';' || (c >= '0' && c <= '9'))
                Result += c;
        }
        return Result;
    }

    private bool isValidEntries()
    {
        // The number box is checked against bounds 6 and 2000 and the message box against 2 and
        // 2000; && skips the second check when the first fails.
        return InputValidator.ValidateTextBoxLength(txtNoTelepon, 6, 2000) && InputValidator.ValidateTextBoxLength(txtIsi, 2, 2000);
    }

    private void SendButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Nothing is sent unless both boxes pass InputValidator.ValidateTextBoxLength.
            if (!isValidEntries())
                return;

            string NoTelepon = getNoTelepon();
            // Text that passed the length check can still filter down to nothing, for example a
            // box holding only letters.
            if (NoTelepon.Trim().Length == 0)
                return;

            // Send stays disabled after the loop finishes; only StopButton_Click or the catch
            // block below enable it again.
            SendButton.Enabled = false;
            StopButton.Enabled = true;

            // RemoveEmptyEntries drops the empty pieces left by ";;" or by a trailing ';'.
            string[] ArrListNoTelephone = NoTelepon.Split(new string[] { ";" },
                StringSplitOptions.RemoveEmptyEntries);
            string Content = txtIsi.Text.Trim();
            string Check = string.Empty;
            for (int i = 0; i < ArrListNoTelephone.Length; i++)
            {
                string NoTelp = ArrListNoTelephone[i].Trim();
                // Entries shorter than 10 characters after trimming are skipped without notice;
                // inner spaces and '+' count toward the length.
                if (NoTelp.Length >= 10)
                {
                    // Dedup key: a +62 prefix becomes 0, so "+62811111111" and "0811111111" count
                    // as one recipient; the brackets keep "[081111111]" from matching inside an
                    // already seen "[0811111111]".
                    string NoTelp2 = NoTelp.IndexOf("+62") == 0 ? NoTelp.Replace("+62", "0") : NoTelp;
                    NoTelp2 = "[" + NoTelp2 + "]";
                    if (Check.IndexOf(NoTelp2) < 0)
                    {
                        Check = Check + NoTelp2;
                        // The number is routed as typed, not in its normalised form, and the
                        // content is the trimmed message text.
                        Dispatcher.RouteMessage(NoTelp, Content);
                    }
                }
            }

            Dispatcher.PushStatus("***");
        }
        catch (Exception Err)
        {
            // Numbers routed before the exception stay routed and the rest are not tried; the
            // buttons are restored so the user can send again.
            SendButton.Enabled = true;
            StopButton.Enabled = false;
            ErrorReporter.LogErrorAndReport("Gagal mengirim SMS", Err.Message,
                Err);
        }
    }

    private void StopButton_Click(object sender, EventArgs e)
    {
        SendButton.Enabled = true;
        StopButton.Enabled = false;
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void txtIsi_TextChanged(object sender, EventArgs e)
    {
        // Counts the untrimmed text, so leading or trailing spaces show in the count even though
        // SendButton_Click trims them.
        CountBox.Text = txtIsi.Text.Length.ToString();
    }

    private void BulkEntryForm_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Menambahkan satu entri ke daftar nomor telepon
    /// </summary>
    public void AppendEntry(string Name, string Number)
    {
        // The "; " separator is added only when the box already holds non-blank text, so two calls
        // on an empty box give "A <0811111111>; B <0822222222>".
        if (txtNoTelepon.Text.Trim().Length > 0)
            txtNoTelepon.Text += "; ";

        txtNoTelepon.Text = txtNoTelepon.Text + Name + " <" + Number + ">";
    }

    private void BrowseButton_Click(object sender, EventArgs e)
    {
        // The dialog receives this form as its argument and runs modally; it is disposed once
        // ShowDialog returns.
        ViewerDialog dlg = new ViewerDialog(this);
        dlg.ShowDialog();
        dlg.Dispose();
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.txtNoTelepon = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.txtIsi = new System.Windows.Forms.TextBox();
        this.CountBox = new System.Windows.Forms.TextBox();
        this.HintLabel = new System.Windows.Forms.Label();
        this.CloseButton = new System.Windows.Forms.Button();
        this.StopButton = new System.Windows.Forms.Button();
        this.SendButton = new System.Windows.Forms.Button();
        this.BrowseButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = System.Drawing.Color.Teal;
        this.label1.Location = new System.Drawing.Point(21, 20);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(89, 18);
        this.label1.TabIndex = 46;
        this.label1.Text = "Kirim SMS";
        // 
        // txtNoTelepon
        // 
        this.txtNoTelepon.Location = new System.Drawing.Point(117, 67);
        this.txtNoTelepon.Multiline = true;
        this.txtNoTelepon.Name = "txtNoTelepon";
        this.txtNoTelepon.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.txtNoTelepon.Size = new System.Drawing.Size(338, 137);
        this.txtNoTelepon.TabIndex = 47;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(34, 67);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(77, 13);
        this.label2.TabIndex = 48;
        this.label2.Text = "Nomor Telepon";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(70, 220);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(40, 13);
        this.label3.TabIndex = 49;
        this.label3.Text = "Isi SMS";
        // 
        // txtIsi
        // 
        this.txtIsi.Location = new System.Drawing.Point(117, 223);
        this.txtIsi.Multiline = true;
        this.txtIsi.Name = "txtIsi";
        this.txtIsi.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.txtIsi.Size = new System.Drawing.Size(338, 137);
        this.txtIsi.TabIndex = 50;
        this.txtIsi.TextChanged += new System.EventHandler(this.txtIsi_TextChanged);
        // 
        // CountBox
        // 
        this.CountBox.Location = new System.Drawing.Point(63, 236);
        this.CountBox.Name = "txtPanjangSMS";
        this.CountBox.ReadOnly = true;
        this.CountBox.Size = new System.Drawing.Size(47, 20);
        this.CountBox.TabIndex = 51;
        this.CountBox.Text = "0";
        this.CountBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // HintLabel
        // 
        this.HintLabel.AutoSize = true;
        this.HintLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.HintLabel.ForeColor = System.Drawing.Color.Gray;
        this.HintLabel.Location = new System.Drawing.Point(114, 204);
        this.HintLabel.Name = "label4";
        this.HintLabel.Size = new System.Drawing.Size(127, 13);
        this.HintLabel.TabIndex = 52;
        this.HintLabel.Text = "Pisahkan nomor dengan ;";
        // 
        // CloseButton
        // 
        this.CloseButton.Location = new System.Drawing.Point(350, 366);
        this.CloseButton.Name = "btnClose";
        this.CloseButton.Size = new System.Drawing.Size(75, 23);
        this.CloseButton.TabIndex = 55;
        this.CloseButton.Text = "Close";
        this.CloseButton.UseVisualStyleBackColor = true;
        this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
        // 
        // StopButton
        // 
        this.StopButton.Enabled = false;
        this.StopButton.Location = new System.Drawing.Point(198, 366);
        this.StopButton.Name = "btnStop";
        this.StopButton.Size = new System.Drawing.Size(75, 23);
        this.StopButton.TabIndex = 54;
        this.StopButton.Text = "Stop";
        this.StopButton.UseVisualStyleBackColor = true;
        this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
        // 
        // SendButton
        // 
        this.SendButton.Location = new System.Drawing.Point(117, 366);
        this.SendButton.Name = "btnSend";
        this.SendButton.Size = new System.Drawing.Size(75, 23);
        this.SendButton.TabIndex = 53;
        this.SendButton.Text = "Send";
        this.SendButton.UseVisualStyleBackColor = true;
        this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
        // 
        // BrowseButton
        // 
        this.BrowseButton.Location = new System.Drawing.Point(461, 67);
        this.BrowseButton.Name = "btnSelect";
        this.BrowseButton.Size = new System.Drawing.Size(102, 23);
        this.BrowseButton.TabIndex = 56;
        this.BrowseButton.Text = "Select ...";
        this.BrowseButton.UseVisualStyleBackColor = true;
        this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
        // 
        // BulkEntryForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(771, 437);
        this.Controls.Add(this.BrowseButton);
        this.Controls.Add(this.CloseButton);
        this.Controls.Add(this.StopButton);
        this.Controls.Add(this.SendButton);
        this.Controls.Add(this.CountBox);
        this.Controls.Add(this.txtIsi);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.txtNoTelepon);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.HintLabel);
        this.Name = "BulkEntryForm";
        this.Text = "Kirim SMS Massal";
        this.Load += new System.EventHandler(this.BulkEntryForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
