using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Adds (listId 0) or edits one list of the lists browser (owner).
/// </summary>
public sealed class EditRecordForm : Form
{
    private readonly RecordSet user;
    private readonly RecordBrowserForm owner;
    private readonly int listId;

    public EditRecordForm(RecordSet user, RecordBrowserForm owner, int listId)
    {
        this.user = user;
        this.owner = owner;
        this.listId = listId;
        this.ClientSize = new Size(480, 360);
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = AppConstants.ApplicationInfo.GetTitle();
    }
}
