using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// About window of both main windows: the product's title and version texts (AppConstants.AppText).
/// </summary>
public sealed class AboutForm : Form
{
    private Label titleLabel;
    private Label versionLabel;
    private Label copyrightLabel;

    public AboutForm()
    {
        this.InitializeComponent();
    }

    private void InitializeComponent()
    {
        this.titleLabel = new Label();
        this.versionLabel = new Label();
        this.copyrightLabel = new Label();
        this.SuspendLayout();
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(this.Font.FontFamily, 14f, FontStyle.Bold);
        this.titleLabel.Location = new Point(20, 20);
        this.titleLabel.Text = AppConstants.AppText.ProductName;
        this.versionLabel.AutoSize = true;
        this.versionLabel.Location = new Point(20, 60);
        this.versionLabel.Text = AppConstants.AppText.ProductVersion;
        this.copyrightLabel.AutoSize = true;
        this.copyrightLabel.Location = new Point(20, 90);
        this.copyrightLabel.Text = "\u00a9 " + AppConstants.AppText.CopyrightYear + " " + AppConstants.AppText.CompanyName;
        this.ClientSize = new Size(420, 140);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.versionLabel);
        this.Controls.Add(this.copyrightLabel);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.Text = AppConstants.ApplicationInfo.GetTitle();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
