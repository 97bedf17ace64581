using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Start-up window that RecordRepository.StartServices closes once the services run.
/// </summary>
public sealed class SplashForm : Form
{
    public SplashForm()
    {
        this.ClientSize = new Size(360, 120);
        this.FormBorderStyle = FormBorderStyle.None;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = AppConfig.OptionSettings.GetTitle();
    }
}
