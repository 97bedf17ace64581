using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Picks a sender, subject or location item for the letter editor and hands it to the handler.
/// </summary>
public sealed class ItemPicker : Form
{
    public delegate void SelectedHandler(string categoryCode, string classificationCode, string groupCode, string itemCode, string description, string extra, Image image, string fileName);

    private readonly RecordSet recordSet;
    private readonly SelectedHandler selectedHandler;
    private readonly bool closeOnSelect;
    private bool outgoingMode;

    public ItemPicker(RecordSet recordSet, SelectedHandler selectedHandler, bool closeOnSelect)
    {
        this.recordSet = recordSet;
        this.selectedHandler = selectedHandler;
        this.closeOnSelect = closeOnSelect;
        this.ClientSize = new Size(400, 420);
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = AppConstants.ApplicationInfo.GetTitle();
    }

    /// <summary>
    /// Picks for an outgoing letter instead of an incoming one.
    /// </summary>
    public void SetOutgoingMode()
    {
        this.outgoingMode = true;
    }
}
