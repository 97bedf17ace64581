using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Monitor window of the reports panel, built like ReportForm; a plain window.
/// </summary>
public sealed class MonitorForm : Form
{
    private readonly MainForm mainForm;
    private readonly RecordSet recordSet;
    private readonly UiInvoker uiInvoker;

    public MonitorForm(MainForm mainForm, RecordSet recordSet, UiInvoker uiInvoker)
    {
        this.mainForm = mainForm;
        this.recordSet = recordSet;
        this.uiInvoker = uiInvoker;
        this.ClientSize = new Size(640, 420);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
    }
}
