using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The page image editor. When it closes it hands its image (null when none was made) to the
/// handler, which re-enables the calling window.
/// </summary>
public sealed class EditorDialog : Form
{
    public delegate void LockHandler(Image image);

    private readonly MainForm mainForm;
    private readonly LockHandler lockHandler;
    private Image image;

    public EditorDialog(MainForm mainForm, LockHandler lockHandler)
    {
        this.mainForm = mainForm;
        this.lockHandler = lockHandler;
        this.ClientSize = new Size(640, 480);
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = AppConstants.ApplicationInfo.GetTitle();
        this.FormClosed += (sender, e) => this.lockHandler(this.image);
    }

    /// <summary>
    /// Clears the image before the dialog is shown again.
    /// </summary>
    public void Reset()
    {
        this.image = null;
    }
}
