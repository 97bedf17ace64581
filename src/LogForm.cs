using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Shows the file Logger writes, read when the window opens.
/// </summary>
public sealed class LogForm : Form
{
    private readonly RecordSet recordSet;
    private TextBox logTextBox;

    public LogForm(RecordSet recordSet)
    {
        this.recordSet = recordSet;
        this.InitializeComponent();
    }

    private void InitializeComponent()
    {
        this.logTextBox = new TextBox();
        this.SuspendLayout();
        this.logTextBox.Dock = DockStyle.Fill;
        this.logTextBox.Multiline = true;
        this.logTextBox.ReadOnly = true;
        this.logTextBox.ScrollBars = ScrollBars.Both;
        this.logTextBox.WordWrap = false;
        this.ClientSize = new Size(640, 420);
        this.Controls.Add(this.logTextBox);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
        this.Load += this.LogForm_Load;
        this.ResumeLayout(false);
    }

    /// <summary>
    /// A missing file leaves the box empty. The file is read whole, once, when the window loads.
    /// </summary>
    private void LogForm_Load(object sender, System.EventArgs e)
    {
        if (File.Exists(Logger.logFilePath))
        {
            this.logTextBox.Text = File.ReadAllText(Logger.logFilePath);
        }
    }
}
