using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The page image editor: opens a picture file, turns it a quarter at a time, and on "Use" keeps
/// it. When it closes it hands its image (null when none was kept) to the handler, which
/// re-enables the calling window.
/// </summary>
public sealed class EditorDialog : Form
{
    public delegate void LockHandler(Image image);

    private readonly MainForm mainForm;
    private readonly LockHandler lockHandler;
    private Image image;
    private readonly PictureBox pictureBox = new PictureBox();
    private readonly OpenFileDialog openFileDialog = new OpenFileDialog();
    internal readonly Button openButton = new Button();
    internal readonly Button rotateButton = new Button();
    internal readonly Button useButton = new Button();
    internal readonly Button closeButton = new Button();

    public EditorDialog(MainForm mainForm, LockHandler lockHandler)
    {
        this.mainForm = mainForm;
        this.lockHandler = lockHandler;
        this.ClientSize = new Size(640, 480);
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = AppConstants.ApplicationInfo.GetTitle();
        // This runs on every close, from the Close button or the title bar alike. The image is
        // null unless Use was clicked since the last Reset.
        this.FormClosed += (sender, e) => this.lockHandler(this.image);

        Panel buttons = new Panel { Dock = DockStyle.Right, Width = 110 };
        AddButton(buttons, this.openButton, "Open...", 10, this.OnOpenClick);
        AddButton(buttons, this.rotateButton, "Rotate 90\u00b0", 45, this.OnRotateClick);
        AddButton(buttons, this.useButton, "Use", 80, this.OnUseClick);
        AddButton(buttons, this.closeButton, "Close", 115, (sender, e) => this.Close());
        this.pictureBox.Dock = DockStyle.Fill;
        this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        this.pictureBox.BackColor = Color.Gray;
        this.openFileDialog.Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff|All Files|*.*";
        this.Controls.Add(this.pictureBox);
        this.Controls.Add(buttons);
        this.Reset();
    }

    private static void AddButton(Panel panel, Button button, string text, int top, EventHandler click)
    {
        button.Text = text;
        button.SetBounds(10, top, 90, 28);
        button.Click += click;
        panel.Controls.Add(button);
    }

    /// <summary>
    /// Clears the image before the dialog is shown again.
    /// </summary>
    public void Reset()
    {
        // Without this, a later close would hand the previously kept image to the handler again.
        this.image = null;
        this.pictureBox.Image = null;
        // Both stay disabled until a picture loads, so OnRotateClick always has an image to turn.
        this.rotateButton.Enabled = this.useButton.Enabled = false;
    }

    internal void LoadPicture(string fileName)
    {
        // Image.FromFile keeps the file open for as long as the image lives.
        this.pictureBox.Image = Image.FromFile(fileName);
        this.rotateButton.Enabled = this.useButton.Enabled = true;
    }

    private void OnOpenClick(object sender, EventArgs e)
    {
        if (this.openFileDialog.ShowDialog() != DialogResult.OK)
            return;

        try
        {
            this.LoadPicture(this.openFileDialog.FileName);
        }
        catch (Exception ex)
        {
            // A file that fails to load leaves the shown picture and the button states unchanged.
            MessageDialogs.ShowError(ex.Message);
        }
    }

    private void OnRotateClick(object sender, EventArgs e)
    {
        // The image is turned in place, and Refresh repaints because the Image property itself
        // does not change.
        this.pictureBox.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
        this.pictureBox.Refresh();
    }

    private void OnUseClick(object sender, EventArgs e)
    {
        // This keeps the same object, not a copy, with all turns made so far.
        this.image = this.pictureBox.Image;
        this.Close();
    }
}
