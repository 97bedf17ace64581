using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Task window of the reports panel, a plain window.
/// </summary>
public sealed class TaskForm : Form
{
    private readonly RecordSet recordSet;

    public TaskForm(RecordSet recordSet)
    {
        this.recordSet = recordSet;
        this.ClientSize = new Size(640, 420);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
    }
}
