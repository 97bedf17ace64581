/*
 * Shows a read-only window with the logged request XML selected by the key string passed to the
 * constructor. The key is stored first and read on Load, where it is compared with four Program
 * constants; the matching branch sets the title, the heading and the text from the corresponding
 * Program log field. A key that matches none of them leaves the designer defaults in place.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
 

public sealed class HelpForm : Form
{
    public HelpForm(string Src)
    {
        this.Src = Src;

        InitializeComponent();

    }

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpForm));
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // textBox1
        // 
        this.textBox1.BackColor = System.Drawing.Color.White;
        this.textBox1.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBox1.Location = new System.Drawing.Point(12, 39);
        this.textBox1.Multiline = true;
        this.textBox1.Name = "textBox1";
        this.textBox1.ReadOnly = true;
        this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.textBox1.Size = new System.Drawing.Size(695, 358);
        this.textBox1.TabIndex = 0;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = System.Drawing.Color.Teal;
        this.label1.Location = new System.Drawing.Point(12, 14);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(18, 18);
        this.label1.TabIndex = 1;
        this.label1.Text = ":::";
        // 
        // HelpForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(718, 409);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.textBox1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmReqXml";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "frmReqXml";
        this.TopMost = true;
        this.Load += new System.EventHandler(this.HelpForm_Load);
        this.Shown += new System.EventHandler(this.HelpForm_Shown);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
    #region ### DEKLARASI VARIABEL ###
    private IContainer components;

    private TextBox textBox1;
    private Label label1;

    private readonly string Src;
    #endregion
    #region ### PROSES ###
    private void HelpForm_Load(object sender, EventArgs e)
    {
        // == on strings compares values, so any string equal to the constant selects this branch.
        if (Src == Program.ReqSendSMS)
        {
            this.Text = "Request Post SMS Notification";
            label1.Text = ">>> REQUEST XML POST SMS NOTIFICATION :::";
            textBox1.Text = Program.Log_ReqSendSMS;
        }
        else if (Src == Program.ReqSendMail)
        {
            this.Text = "Request Post Mail Notification";
            label1.Text = ">>> REQUEST XML POST MAIL NOTIFICATION :::";
            textBox1.Text = Program.Log_ReqSendMail;
        }
        else if (Src == Program.ReqTableVersion)
        {
            this.Text = "Request get Table Version";
            label1.Text = ">>> REQUEST XML GET TABLE VERSION :::";
            textBox1.Text = Program.Log_ReqTableVersion;
        }
        else if (Src == Program.ReqActiveSignal)
        {
            this.Text = "Request Update Active Table";
            label1.Text = ">>> REQUEST XML UPDATE ACTIVE TABLE SIGNAL :::";
            textBox1.Text = Program.Log_ReqActiveSignal;
        }
    }

    private void HelpForm_Shown(object sender, EventArgs e)
    {
        // Shown fires after Load, so deselecting here clears any selection the read-only box got
        // when it first took focus.
        textBox1.DeselectAll();
    }
    #endregion
}
