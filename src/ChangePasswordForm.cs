/*
 * Sets a new password for the user id given at construction. Pressing Save runs ValidateInput,
 * then a confirmation prompt, then SavePassword. SavePassword fills a command template from
 * StringResources with the trimmed, escaped password and the id, and runs it over a new MySQL
 * connection. The form closes only after the command runs without an exception; Cancel closes it
 * without touching the database.
 */
using MySql.Data.MySqlClient;
using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

public sealed class ChangePasswordForm : Form
{
    private IContainer components;

    private Button cancelButton;

    private Button saveButton;

    private TextBox confirmPasswordTextBox;

    private Label confirmPasswordLabel;

    private TextBox newPasswordTextBox;

    private Label newPasswordLabel;

    /// <summary>
    /// Fixed for the life of the form and passed as the second format argument of the update
    /// command.
    /// </summary>
    private readonly int userId;

    public ChangePasswordForm(int userId)
    {
        this.InitializeComponent();
        this.userId = userId;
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangePasswordForm));
        this.confirmPasswordTextBox = new TextBox();
        this.confirmPasswordLabel = new Label();
        this.newPasswordTextBox = new TextBox();
        this.newPasswordLabel = new Label();
        this.cancelButton = new Button();
        this.saveButton = new Button();
        base.SuspendLayout();
        this.confirmPasswordTextBox.Location = new Point(78, 47);
        this.confirmPasswordTextBox.Name = StringResources.GetString(206024178);
        this.confirmPasswordTextBox.PasswordChar = '?';
        this.confirmPasswordTextBox.Size = new Size(229, 20);
        this.confirmPasswordTextBox.TabIndex = 26;
        this.confirmPasswordLabel.Location = new Point(4, 44);
        this.confirmPasswordLabel.Name = StringResources.GetString(206023684);
        this.confirmPasswordLabel.Size = new Size(68, 36);
        this.confirmPasswordLabel.TabIndex = 25;
        this.confirmPasswordLabel.Text = StringResources.GetString(206023699);
        this.confirmPasswordLabel.TextAlign = ContentAlignment.TopRight;
        this.newPasswordTextBox.Location = new Point(78, 19);
        this.newPasswordTextBox.Name = StringResources.GetString(206023725);
        this.newPasswordTextBox.PasswordChar = '?';
        this.newPasswordTextBox.Size = new Size(229, 20);
        this.newPasswordTextBox.TabIndex = 24;
        this.newPasswordLabel.Location = new Point(19, 12);
        this.newPasswordLabel.Name = StringResources.GetString(206023743);
        this.newPasswordLabel.Size = new Size(53, 32);
        this.newPasswordLabel.TabIndex = 23;
        this.newPasswordLabel.Text = StringResources.GetString(206023754);
        this.newPasswordLabel.TextAlign = ContentAlignment.TopRight;
        this.cancelButton.Image = ImageResources.GetCancel16x16();
        this.cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.cancelButton.Location = new Point(170, 86);
        this.cancelButton.Name = StringResources.GetString(206023774);
        this.cancelButton.Size = new Size(75, 27);
        this.cancelButton.TabIndex = 28;
        this.cancelButton.Text = StringResources.GetString(206023788);
        this.cancelButton.TextAlign = ContentAlignment.MiddleRight;
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += this.CancelButton_Click;
        this.saveButton.Image = ImageResources.GetNote16x16();
        this.saveButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.saveButton.Location = new Point(89, 86);
        this.saveButton.Name = StringResources.GetString(206023800);
        this.saveButton.Size = new Size(75, 27);
        this.saveButton.TabIndex = 27;
        this.saveButton.Text = StringResources.GetString(206023817);
        this.saveButton.TextAlign = ContentAlignment.MiddleRight;
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += this.SaveButton_Click;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(334, 126);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.saveButton);
        base.Controls.Add(this.confirmPasswordTextBox);
        base.Controls.Add(this.confirmPasswordLabel);
        base.Controls.Add(this.newPasswordTextBox);
        base.Controls.Add(this.newPasswordLabel);
        base.FormBorderStyle = FormBorderStyle.FixedSingle;
        base.Icon = (Icon)resources.GetObject(StringResources.GetString(206023828));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = StringResources.GetString(206023847);
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(206023868);
        base.Load += this.ChangePasswordForm_Load;
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Both checks compare trimmed text, so surrounding spaces neither count toward the
    /// five-character minimum nor cause a mismatch. For example, "  abcd " trims to four characters
    /// and is rejected. On either failure focus returns to the new-password box.
    /// </summary>
    private bool ValidateInput()
    {
        bool result;
        if (this.newPasswordTextBox.Text.Trim().Length < 5)
        {
            MessageDialogs.ShowError(StringResources.GetString(206023891));
            this.newPasswordTextBox.Focus();
            result = false;
        }
        else if (!this.newPasswordTextBox.Text.Trim().Equals(this.confirmPasswordTextBox.Text.Trim()))
        {
            MessageDialogs.ShowError(StringResources.GetString(206023932));
            this.newPasswordTextBox.Focus();
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    private void SavePassword()
    {
        MySqlConnection mySqlConnection = null;
        try
        {
            mySqlConnection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            mySqlConnection.Open();
            MySqlCommand mySqlCommand = new MySqlCommand();
            mySqlCommand.Connection = mySqlConnection;
            string commandText = StringResources.GetString(206023449);
            // Format argument 0 is the escaped, trimmed new password, matching the trimmed value
            // that ValidateInput checked; argument 1 is the user id.
            commandText = string.Format(commandText, MySqlHelper.EscapeString(this.newPasswordTextBox.Text.Trim()), this.userId);
            mySqlCommand.CommandText = commandText;
            mySqlCommand.ExecuteNonQuery();
            // Reached only when ExecuteNonQuery did not throw; on an exception the error is
            // reported and the dialog stays open for another try.
            base.Close();
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.GetString(206023585), ex.Message, ex);
        }
        finally
        {
            // The null check covers a throw from the MySqlConnection constructor, before the
            // variable was assigned.
            if (mySqlConnection != null)
            {
                mySqlConnection.Close();
            }
        }
    }

    private void ChangePasswordForm_Load(object sender, EventArgs e)
    {
    }

    private void SaveButton_Click(object sender, EventArgs e)
    {
        if (this.ValidateInput())
        {
            // Any answer other than Cancel goes on to save.
            if (MessageDialogs.ShowConfirm(StringResources.GetString(206023623)) != DialogResult.Cancel)
            {
                this.SavePassword();
            }
        }
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
        base.Close();
    }
}
