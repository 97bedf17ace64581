using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Import window of the records panel, a plain window.
/// </summary>
public sealed class ImportForm : Form
{
    private readonly RecordSet recordSet;

    public ImportForm(RecordSet recordSet)
    {
        this.recordSet = recordSet;
        this.ClientSize = new Size(640, 420);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
    }
}
