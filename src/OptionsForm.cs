using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Editor of gateway.conf: the target database and, when PRIVATE.SHOWDEVICE is on, the modem
/// ports. Save puts the edits in the Temp fields, takes them over and writes the file through
/// GatewayConfigFile.SaveConfig; the next start reads it back.
/// </summary>
public sealed class OptionsForm : Form
{
    /// <summary>
    /// txtPass holds the database name and txtWord the password.
    /// </summary>
    internal TextBox txtHost;
    internal TextBox txtUser;
    internal TextBox txtPass;
    internal TextBox txtWord;
    private GroupBox portsGroup;
    /// <summary>
    /// Each array holds port, baud rate, SMSC and reply in that order; SaveButtonClick reads them
    /// by index 0 to 3.
    /// </summary>
    internal readonly List<TextBox[]> portBoxes = new List<TextBox[]>();
    private readonly List<CheckBox> activeBoxes = new List<CheckBox>();
    internal Button SaveButton;
    internal Button DiscardButton;

    public OptionsForm()
    {
        InitializeComponent();
    }

    private TextBox AddField(Control parent, string caption, int y, string value)
    {
        Label label = new Label();
        label.Text = caption;
        label.Location = new Point(12, y + 3);
        label.AutoSize = true;
        TextBox box = new TextBox();
        box.Location = new Point(130, y);
        box.Size = new Size(220, 20);
        box.Text = value;
        parent.Controls.Add(label);
        parent.Controls.Add(box);
        return box;
    }

    /// <summary>
    /// Each port takes 140 pixels: the checkbox, then four fields. For example, two ports make the
    /// group 22 + 280 = 302 high. The buttons sit below the group even when it is hidden.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        GroupBox target = new GroupBox();
        target.Text = "Target database";
        target.Location = new Point(12, 12);
        target.Size = new Size(370, 135);
        txtHost = AddField(target, "Host", 22, AppConfig.ProfileSettings.host);
        txtUser = AddField(target, "User", 49, AppConfig.ProfileSettings.user);
        txtPass = AddField(target, "Database", 76, AppConfig.ProfileSettings.database);
        txtWord = AddField(target, "Password", 103, AppConfig.ProfileSettings.password);
        txtWord.PasswordChar = '*';

        portsGroup = new GroupBox();
        portsGroup.Text = "Modem ports";
        portsGroup.Location = new Point(12, 155);
        int y = 22;
        for (int i = 0; i < AppConfig.EntryList.Count(); i++)
        {
            ModemPort port = AppConfig.EntryList.GetPorts().GetItem(i);
            CheckBox active = new CheckBox();
            active.Text = "Port " + (i + 1) + " active";
            active.Location = new Point(12, y);
            active.AutoSize = true;
            active.Checked = port.portActive;
            // Port 1 has no ACTIVE key in gateway.conf: it is always active.
            active.Enabled = i > 0;
            portsGroup.Controls.Add(active);
            activeBoxes.Add(active);
            portBoxes.Add(new TextBox[] {
                AddField(portsGroup, "Port", y + 24, port.portNumber),
                AddField(portsGroup, "Baud rate", y + 51, port.portBaudRate),
                AddField(portsGroup, "SMSC", y + 78, port.portSmsc),
                AddField(portsGroup, "Reply", y + 105, port.portSmscReply) });
            y += 140;
        }
        portsGroup.Size = new Size(370, y);
        portsGroup.Visible = AppConfig.OptionSettings.showDevices;

        SaveButton = new Button();
        SaveButton.Text = "Save";
        SaveButton.Location = new Point(226, portsGroup.Bottom + 10);
        SaveButton.Click += SaveButtonClick;
        DiscardButton = new Button();
        DiscardButton.Text = "Cancel";
        DiscardButton.Location = new Point(307, portsGroup.Bottom + 10);
        DiscardButton.Click += delegate { Close(); };

        this.Controls.Add(target);
        this.Controls.Add(portsGroup);
        this.Controls.Add(SaveButton);
        this.Controls.Add(DiscardButton);
        this.ClientSize = new Size(394, SaveButton.Bottom + 12);
        this.AutoScroll = true;
        this.Text = "Options";
        this.ResumeLayout(false);
    }

    private void SaveButtonClick(object sender, EventArgs e)
    {
        try
        {
            AppConfig.ProfileSettings.hostTemp = txtHost.Text.Trim();
            AppConfig.ProfileSettings.userTemp = txtUser.Text.Trim();
            AppConfig.ProfileSettings.databaseTemp = txtPass.Text.Trim();
            // The password is taken untrimmed; every other field is trimmed.
            AppConfig.ProfileSettings.passwordTemp = txtWord.Text;
            AppConfig.ProfileSettings.host = AppConfig.ProfileSettings.hostTemp;
            AppConfig.ProfileSettings.user = AppConfig.ProfileSettings.userTemp;
            AppConfig.ProfileSettings.database = AppConfig.ProfileSettings.databaseTemp;
            AppConfig.ProfileSettings.password = AppConfig.ProfileSettings.passwordTemp;
            // Entry i of portBoxes was built from port i, so both lists share the same order.
            for (int i = 0; i < portBoxes.Count; i++)
            {
                ModemPort port = AppConfig.EntryList.GetPorts().GetItem(i);
                port.portTempNumber = portBoxes[i][0].Text.Trim();
                port.portTempBaudRate = portBoxes[i][1].Text.Trim();
                port.portTempSmsc = portBoxes[i][2].Text.Trim();
                port.portTempSmscReply = portBoxes[i][3].Text.Trim();
                port.portNumber = port.portTempNumber;
                port.portBaudRate = port.portTempBaudRate;
                // Runs after number and baud rate are taken over, but before SMSC, reply and
                // active are. If it throws, those keep their old values, nothing is written, the
                // error is reported and the form stays open.
                port.validate();
                port.portSmsc = port.portTempSmsc;
                port.portSmscReply = port.portTempSmscReply;
                port.portActive = activeBoxes[i].Checked;
            }
            GatewayConfigFile.SaveConfig();
            Close();
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport("Options", ex.Message, ex);
        }
    }
}
