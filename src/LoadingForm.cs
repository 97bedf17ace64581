/*
 * Shows a small borderless splash with an image and a message, centered on screen and kept out of
 * the taskbar. When it loads, it makes the main form passed to its constructor its owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class LoadingForm : Form
{
    private IContainer components;

    private PictureBox pictureBox;

    private Label messageLabel;

    private readonly MainForm mainForm;

    public LoadingForm(MainForm mainForm)
    {
        this.InitializeComponent();
        this.mainForm = mainForm;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(LoadingForm));
        this.pictureBox = new PictureBox();
        this.messageLabel = new Label();
        ((ISupportInitialize)this.pictureBox).BeginInit();
        this.SuspendLayout();
        this.pictureBox.Image = ImageResources.GetPaper32x32();
        this.pictureBox.Location = new Point(39, 21);
        this.pictureBox.Name = StringResources.GetString(206029691);
        this.pictureBox.Size = new Size(58, 50);
        this.pictureBox.TabIndex = 0;
        this.pictureBox.TabStop = false;
        this.messageLabel.AutoSize = true;
        this.messageLabel.Location = new Point(98, 37);
        this.messageLabel.Name = StringResources.GetString(206024453);
        this.messageLabel.Size = new Size(63, 13);
        this.messageLabel.TabIndex = 1;
        this.messageLabel.Text = StringResources.GetString(205988231);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.YellowGreen;
        base.ClientSize = new Size(200, 92);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.pictureBox);
        base.FormBorderStyle = FormBorderStyle.None;
        base.Icon = (Icon)resources.GetObject(StringResources.GetString(206023828));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        this.Name = StringResources.GetString(205985108);
        base.ShowIcon = false;
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(205985129);
        base.Load += new EventHandler(this.OnFormLoad);
        base.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
        ((ISupportInitialize)this.pictureBox).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        // As an owned form, the splash stays in front of the main form and is minimized and closed
        // along with it.
        base.Owner = this.mainForm;
    }
}
