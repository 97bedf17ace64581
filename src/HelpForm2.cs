using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Help window of both main windows. The source holds no help text, so it is the plain window.
/// </summary>
public sealed class HelpForm2 : Form
{
    public HelpForm2()
    {
        this.ClientSize = new Size(480, 320);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
    }
}
