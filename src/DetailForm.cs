using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Detail window of the data panel, a plain window; RefreshData, which MainForm calls before
/// showing it, has nothing to reload.
/// </summary>
public sealed class DetailForm : Form
{
    private readonly RecordSet recordSet;

    public DetailForm(RecordSet recordSet)
    {
        this.recordSet = recordSet;
        this.ClientSize = new Size(640, 420);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
    }

    public void RefreshData()
    {
    }
}
