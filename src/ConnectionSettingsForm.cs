/*
 * Screen, shown maximized, for editing the database user, port, host and password. Save first
 * tests the entered values through the Authenticator. On failure it clears the shared connected
 * and database-ready flags and leaves DbSettings unchanged. On success it sets both flags, copies
 * the trimmed values into DbSettings, calls ConfigFile.SaveConfig, reloads the fields and resets
 * the main form's session. LoadSettings fills the boxes from DbSettings and also refreshes the
 * main form's connection status, so it needs the MainForm given at construction.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

public sealed class ConnectionSettingsForm : Form
{
    private readonly MainForm mainForm;

    /// <summary>
    /// Used only to test candidate credentials before anything is stored.
    /// </summary>
    private readonly Authenticator authenticator;

    private IContainer components;

    private Label titleLabel;

    internal Label HintLabel;

    internal TextBox PortTextBox;

    private Button saveButton;

    internal Label PasswordLabel;

    internal Label HostLabel;

    internal TextBox PasswordTextBox;

    internal TextBox HostTextBox;

    internal Label UserLabel;

    internal TextBox UserTextBox;

    public ConnectionSettingsForm(MainForm mainForm, Authenticator authenticator)
    {
        this.InitializeComponent();
        this.mainForm = mainForm;
        this.authenticator = authenticator;
    }

    private void ConnectionSettingsForm_Load(object sender, EventArgs e)
    {
        base.WindowState = FormWindowState.Maximized;
        this.LoadSettings();
    }

    private void SaveButton_Click(object sender, EventArgs e)
    {
        // Arguments go in the order user, port, host, password; DbSettings changes only when this
        // test returns true.
        if (!this.authenticator.TryConnect(this.UserTextBox.Text.Trim(), this.PortTextBox.Text.Trim(), this.HostTextBox.Text.Trim(), this.PasswordTextBox.Text.Trim()))
        {
            AppConstants.ApplicationInfo.isDatabaseReady = false;
            AppConstants.ApplicationInfo.isConnected = false;
            MessageDialogs.ShowError(StringResources.GetString(206024226));
            return;
        }
        AppConstants.ApplicationInfo.isDatabaseReady = true;
        AppConstants.ApplicationInfo.isConnected = true;
        AppConstants.DbSettings.userName = this.UserTextBox.Text.Trim();
        AppConstants.DbSettings.port = this.PortTextBox.Text.Trim();
        AppConstants.DbSettings.host = this.HostTextBox.Text.Trim();
        AppConstants.DbSettings.password = this.PasswordTextBox.Text.Trim();
        ConfigFile.SaveConfig();
        // Shows the stored trimmed values back in the boxes and updates the main form's status
        // display before the session reset.
        this.LoadSettings();
        this.mainForm.ResetSession();
        MessageDialogs.ShowInformation(StringResources.GetString(206024274));
    }

    /// <summary>
    /// Public, so callers can refill the fields from the current DbSettings at any time; each call
    /// also calls UpdateConnectionStatus on the main form.
    /// </summary>
    public void LoadSettings()
    {
        this.UserTextBox.Text = AppConstants.DbSettings.userName;
        this.PortTextBox.Text = AppConstants.DbSettings.port;
        this.HostTextBox.Text = AppConstants.DbSettings.host;
        this.PasswordTextBox.Text = AppConstants.DbSettings.password;
        this.mainForm.UpdateConnectionStatus();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.titleLabel = new Label();
        this.HintLabel = new Label();
        this.PortTextBox = new TextBox();
        this.PasswordLabel = new Label();
        this.HostLabel = new Label();
        this.PasswordTextBox = new TextBox();
        this.HostTextBox = new TextBox();
        this.UserLabel = new Label();
        this.UserTextBox = new TextBox();
        this.saveButton = new Button();
        base.SuspendLayout();
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(StringResources.GetString(206024342), 11f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.titleLabel.ForeColor = Color.Teal;
        this.titleLabel.Location = new Point(21, 20);
        this.titleLabel.Name = StringResources.GetString(206024453);
        this.titleLabel.Size = new Size(98, 18);
        this.titleLabel.TabIndex = 24;
        this.titleLabel.Text = StringResources.GetString(206024356);
        this.HintLabel.AutoSize = true;
        this.HintLabel.ForeColor = Color.Gray;
        this.HintLabel.Location = new Point(21, 59);
        this.HintLabel.Name = StringResources.GetString(206024375);
        this.HintLabel.Size = new Size(263, 13);
        this.HintLabel.TabIndex = 44;
        this.HintLabel.Text = StringResources.GetString(206024389);
        this.HintLabel.TextAlign = ContentAlignment.MiddleRight;
        this.PortTextBox.Location = new Point(248, 84);
        this.PortTextBox.Name = StringResources.GetString(206023937);
        this.PortTextBox.Size = new Size(42, 20);
        this.PortTextBox.TabIndex = 43;
        this.PasswordLabel.AutoSize = true;
        this.PasswordLabel.Location = new Point(56, 139);
        this.PasswordLabel.Name = StringResources.GetString(206023950);
        this.PasswordLabel.Size = new Size(53, 13);
        this.PasswordLabel.TabIndex = 41;
        this.PasswordLabel.Text = StringResources.GetString(206023964);
        this.PasswordLabel.TextAlign = ContentAlignment.MiddleRight;
        this.HostLabel.AutoSize = true;
        this.HostLabel.Location = new Point(68, 113);
        this.HostLabel.Name = StringResources.GetString(206023981);
        this.HostLabel.Size = new Size(43, 13);
        this.HostLabel.TabIndex = 39;
        this.HostLabel.Text = StringResources.GetString(206023995);
        this.HostLabel.TextAlign = ContentAlignment.MiddleRight;
        this.PasswordTextBox.Location = new Point(117, 136);
        this.PasswordTextBox.Name = StringResources.GetString(206024009);
        this.PasswordTextBox.PasswordChar = '?';
        this.PasswordTextBox.Size = new Size(125, 20);
        this.PasswordTextBox.TabIndex = 42;
        this.HostTextBox.Location = new Point(117, 110);
        this.HostTextBox.Name = StringResources.GetString(206024026);
        this.HostTextBox.Size = new Size(125, 20);
        this.HostTextBox.TabIndex = 40;
        this.UserLabel.AutoSize = true;
        this.UserLabel.Location = new Point(73, 87);
        this.UserLabel.Name = StringResources.GetString(206024043);
        this.UserLabel.Size = new Size(38, 13);
        this.UserLabel.TabIndex = 37;
        this.UserLabel.Text = StringResources.GetString(206024057);
        this.UserTextBox.Location = new Point(117, 84);
        this.UserTextBox.Name = StringResources.GetString(206024068);
        this.UserTextBox.Size = new Size(125, 20);
        this.UserTextBox.TabIndex = 38;
        this.saveButton.Image = ImageResources.GetNew();
        this.saveButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.saveButton.Location = new Point(117, 162);
        this.saveButton.Name = StringResources.GetString(206024087);
        this.saveButton.Size = new Size(150, 28);
        this.saveButton.TabIndex = 36;
        this.saveButton.Text = StringResources.GetString(206024105);
        this.saveButton.TextAlign = ContentAlignment.MiddleRight;
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += this.SaveButton_Click;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(676, 433);
        base.Controls.Add(this.HintLabel);
        base.Controls.Add(this.PortTextBox);
        base.Controls.Add(this.saveButton);
        base.Controls.Add(this.PasswordLabel);
        base.Controls.Add(this.HostLabel);
        base.Controls.Add(this.PasswordTextBox);
        base.Controls.Add(this.HostTextBox);
        base.Controls.Add(this.UserLabel);
        base.Controls.Add(this.UserTextBox);
        base.Controls.Add(this.titleLabel);
        base.Name = StringResources.GetString(206024131);
        this.Text = StringResources.GetString(206024151);
        base.Load += this.ConnectionSettingsForm_Load;
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
