/*
 * Lets a user create or edit one category inside a fixed group, with the data stored in MySQL. The
 * constructor stores the category id, the group name and a callback. OnFormLoad fills the
 * read-only group box and, for a non-zero id, loads the name and description from the database.
 * OnSaveClick checks the name length and then calls SaveCategory, which runs a check query
 * followed by an insert or an update. Only when the save succeeds does it call the callback with
 * the saved id and name and close the form; an id of 0 selects the create path throughout.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

public sealed class CategoryEditor : Form
{
    private IContainer components;

    private Button cancelButton;

    private Button saveButton;

    private Label descriptionLabel;

    private TextBox descriptionTextBox;

    private TextBox nameTextBox;

    private Label nameLabel;

    private TextBox groupTextBox;

    private Label groupLabel;

    /// <summary>
    /// Zero means a new category; any other value is the row that is loaded and later updated.
    /// </summary>
    private readonly int categoryId;

    private readonly string groupName;

    /// <summary>
    /// Invoked once after a successful save with the stored id and name; it is not invoked on
    /// cancel, on a rejected name or on an error.
    /// </summary>
    private readonly CategorySavedHandler savedHandler;

    public CategoryEditor(int categoryId, string groupName, CategorySavedHandler savedHandler)
    {
        this.InitializeComponent();
        this.categoryId = categoryId;
        this.groupName = groupName;
        this.savedHandler = savedHandler;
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(CategoryEditor));
        this.cancelButton = new Button();
        this.saveButton = new Button();
        this.descriptionLabel = new Label();
        this.descriptionTextBox = new TextBox();
        this.nameTextBox = new TextBox();
        this.nameLabel = new Label();
        this.groupTextBox = new TextBox();
        this.groupLabel = new Label();
        this.SuspendLayout();
        this.cancelButton.Image = ImageResources.GetCancel16x16();
        this.cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.cancelButton.Location = new Point(214, 164);
        this.cancelButton.Name = StringResources.GetString(206023774);
        this.cancelButton.Size = new Size(69, 26);
        this.cancelButton.TabIndex = 28;
        this.cancelButton.Text = StringResources.GetString(206023788);
        this.cancelButton.TextAlign = ContentAlignment.MiddleRight;
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.OnCancelClick);
        this.saveButton.Image = ImageResources.GetNew();
        this.saveButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.saveButton.Location = new Point(139, 164);
        this.saveButton.Name = StringResources.GetString(206023800);
        this.saveButton.Size = new Size(69, 26);
        this.saveButton.TabIndex = 27;
        this.saveButton.Text = StringResources.GetString(206023817);
        this.saveButton.TextAlign = ContentAlignment.MiddleRight;
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += new EventHandler(this.OnSaveClick);
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.Location = new Point(28, 72);
        this.descriptionLabel.Name = StringResources.GetString(206023743);
        this.descriptionLabel.Size = new Size(62, 13);
        this.descriptionLabel.TabIndex = 26;
        this.descriptionLabel.Text = StringResources.GetString(206023340);
        this.descriptionTextBox.Location = new Point(96, 69);
        this.descriptionTextBox.Multiline = true;
        this.descriptionTextBox.Name = StringResources.GetString(206039851);
        this.descriptionTextBox.Size = new Size(283, 86);
        this.descriptionTextBox.TabIndex = 25;
        this.nameTextBox.Location = new Point(96, 43);
        this.nameTextBox.Name = StringResources.GetString(206040507);
        this.nameTextBox.Size = new Size(215, 20);
        this.nameTextBox.TabIndex = 24;
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new Point(47, 46);
        this.nameLabel.Name = StringResources.GetString(206022356);
        this.nameLabel.Size = new Size(40, 13);
        this.nameLabel.TabIndex = 23;
        this.nameLabel.Text = StringResources.GetString(206026458);
        this.groupTextBox.Location = new Point(96, 17);
        this.groupTextBox.Name = StringResources.GetString(206016966);
        this.groupTextBox.ReadOnly = true;
        this.groupTextBox.Size = new Size(215, 20);
        this.groupTextBox.TabIndex = 22;
        this.groupLabel.AutoSize = true;
        this.groupLabel.Location = new Point(25, 20);
        this.groupLabel.Name = StringResources.GetString(206024453);
        this.groupLabel.Size = new Size(65, 13);
        this.groupLabel.TabIndex = 21;
        this.groupLabel.Text = StringResources.GetString(206026752);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(416, 201);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.saveButton);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.descriptionTextBox);
        this.Controls.Add(this.nameTextBox);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.groupTextBox);
        this.Controls.Add(this.groupLabel);
        base.FormBorderStyle = FormBorderStyle.FixedSingle;
        base.Icon = (Icon)resources.GetObject(StringResources.GetString(206023828));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        this.Name = StringResources.GetString(205987831);
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(205987340);
        base.Load += new EventHandler(this.OnFormLoad);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        this.groupTextBox.Text = this.groupName;
        // Only an existing category has a row to read, so a new one starts with an empty name and
        // description.
        if (this.categoryId != 0)
        {
            this.LoadCategory();
        }

        this.Text = this.categoryId == 0 ? StringResources.GetString(205987396) : StringResources.GetString(205987367);
    }

    private void LoadCategory()
    {
        MySqlConnection connection = null;
        try
        {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();
            string sql = StringResources.GetString(205987431);
            // The category id fills the query's format slot. Only the first returned row is used,
            // so when no row comes back both boxes keep their current text.
            sql = string.Format(sql, this.categoryId);
            MySqlCommand command = new MySqlCommand(sql, connection);
            MySqlDataReader reader = command.ExecuteReader();
            if (reader.Read())
            {
                this.nameTextBox.Text = Convert.ToString(reader[StringResources.GetString(206026084)]);
                this.descriptionTextBox.Text = Convert.ToString(reader[StringResources.GetString(206039443)]);
            }

            reader.Close();
        }
        catch (Exception ex)
        {
            // The error is logged and reported, and the form stays open with whatever was already
            // filled in.
            ErrorReporter.LogErrorAndReport(StringResources.GetString(205987488), ex.Message, ex);
        }
        finally
        {
            if (connection != null)
            {
                connection.Close();
            }
        }
    }

    private void OnSaveClick(object sender, EventArgs e)
    {
        // The trimmed name needs at least 3 characters. For example, "  ab " trims to "ab" (2
        // characters), so it is refused and focus returns to the name box.
        if (this.nameTextBox.Text.Trim().Length < 3)
        {
            MessageDialogs.ShowError(StringResources.GetString(205987516));
            this.nameTextBox.Focus();
            return;
        }

        this.SaveCategory();
    }

    private void SaveCategory()
    {
        MySqlConnection connection = null;
        try
        {
            int savedId = 0;
            string savedName = string.Empty;
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();
            MySqlCommand command = new MySqlCommand
            {
                Connection = connection
            };
            string sql;
            if (this.categoryId == 0)
            {
                sql = StringResources.GetString(205987581);
                // Apostrophes in the name are replaced with backticks before escaping, so "Bob's"
                // is checked as "Bob`s". The same replacement is applied every time the name or
                // description is sent to the database.
                sql = string.Format(sql, MySqlHelper.EscapeString(this.groupTextBox.Text), MySqlHelper.EscapeString(this.nameTextBox.Text.Trim().Replace('\'', '`')));
            }
            else
            {
                sql = StringResources.GetString(205987220);
                // The edit variant also passes the category id as the query's third argument.
                sql = string.Format(sql, MySqlHelper.EscapeString(this.groupTextBox.Text), MySqlHelper.EscapeString(this.nameTextBox.Text.Trim().Replace('\'', '`')), this.categoryId);
            }

            command.CommandText = sql;
            // A non-zero scalar from the check query stops the save. The error message shows the
            // name exactly as typed, nothing is written and the form stays open.
            if (Convert.ToInt32(command.ExecuteScalar()) != 0)
            {
                MessageDialogs.ShowError(StringResources.GetString(205995963) + this.nameTextBox.Text + StringResources.GetString(205995975));
                this.nameTextBox.Focus();
                return;
            }

            if (this.categoryId == 0)
            {
                sql = StringResources.GetString(205986884);
                sql = string.Format(sql, MySqlHelper.EscapeString(this.groupTextBox.Text), MySqlHelper.EscapeString(this.nameTextBox.Text.Trim().Replace('\'', '`')), MySqlHelper.EscapeString(this.descriptionTextBox.Text.Trim().Replace('\'', '`')));
                command.CommandText = sql;
                command.ExecuteNonQuery();
                // Runs with no arguments on the same open connection directly after the insert,
                // and its scalar result is used as the new category id.
                sql = StringResources.GetString(206027749);
                command.CommandText = sql;
                savedId = Convert.ToInt32(command.ExecuteScalar());
                savedName = this.nameTextBox.Text.Trim().Replace('\'', '`');
            }
            else
            {
                sql = StringResources.GetString(205987015);
                // The update is given the name, description and id, but not the group text.
                sql = string.Format(sql, MySqlHelper.EscapeString(this.nameTextBox.Text.Trim().Replace('\'', '`')), MySqlHelper.EscapeString(this.descriptionTextBox.Text.Trim().Replace('\'', '`')), this.categoryId);
                command.CommandText = sql;
                command.ExecuteNonQuery();
                savedId = this.categoryId;
                savedName = this.nameTextBox.Text.Trim().Replace('\'', '`');
            }

            // The callback runs before Close and receives the name with the apostrophe replacement
            // applied. An exception anywhere above skips both the callback and the close.
            this.savedHandler(savedId, savedName);
            base.Close();
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.GetString(205986654), ex.Message, ex);
        }
        finally
        {
            if (connection != null)
            {
                connection.Close();
            }
        }
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        this.Close();
    }
}
