using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Archive window of the records panel, a plain window.
/// </summary>
public sealed class ArchiveForm : Form
{
    private readonly RecordSet recordSet;

    public ArchiveForm(RecordSet recordSet)
    {
        this.recordSet = recordSet;
        this.ClientSize = new Size(640, 420);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
    }
}
