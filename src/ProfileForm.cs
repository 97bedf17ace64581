using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The logged-in user's profile: name and category, and the password change (ChangePasswordForm).
/// </summary>
public sealed class ProfileForm : Form
{
    private readonly RecordSet recordSet;
    private Label nameLabel;
    private Label categoryLabel;
    private Button changePasswordButton;

    public ProfileForm(RecordSet recordSet)
    {
        this.recordSet = recordSet;
        // recordSet is assigned first because InitializeComponent reads the label texts from it.
        // Swapping these two lines would throw NullReferenceException.
        this.InitializeComponent();
    }

    private void InitializeComponent()
    {
        this.nameLabel = new Label();
        this.categoryLabel = new Label();
        this.changePasswordButton = new Button();
        this.SuspendLayout();
        this.nameLabel.AutoSize = true;
        this.nameLabel.Font = new Font(this.Font.FontFamily, 11f);
        this.nameLabel.ForeColor = Color.Teal;
        this.nameLabel.Location = new Point(21, 20);
        this.nameLabel.Text = this.recordSet.GetName();
        this.categoryLabel.AutoSize = true;
        this.categoryLabel.Location = new Point(21, 50);
        this.categoryLabel.Text = this.recordSet.GetCategory();
        this.changePasswordButton.Location = new Point(21, 80);
        this.changePasswordButton.Size = new Size(150, 28);
        this.changePasswordButton.Text = "Password...";
        this.changePasswordButton.Click += this.ChangePasswordButton_Click;
        this.ClientSize = new Size(420, 140);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.categoryLabel);
        this.Controls.Add(this.changePasswordButton);
        this.Text = AppConstants.ApplicationInfo.GetTitle();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void ChangePasswordButton_Click(object sender, EventArgs e)
    {
        new ChangePasswordForm(this.recordSet.GetId()).ShowDialog();
    }
}
