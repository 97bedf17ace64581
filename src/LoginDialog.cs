/*
 * Signs a user in against MySQL and starts a session on the main form. OnSaveClick does nothing
 * when the login or password is blank after trimming, sends one reserved login name to
 * LoginAsAdministrator and sends every other login to LoginAsUser. Both paths load a list of
 * rights, call StartSession and then Reconnect on the main form, clear both boxes and close the
 * dialog. A rejected login shows an error and leaves the dialog open, and an exception is logged
 * and reported. Each path opens its own connection and closes it in finally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

public sealed class LoginDialog : Form
{
    private readonly MainForm mainForm;

    private IContainer components;

    internal TextBox passwordTextBox;

    internal Label passwordLabel;

    internal TextBox loginTextBox;

    internal Button cancelButton;

    internal Button saveButton;

    internal Label nameLabel;

    public LoginDialog(MainForm mainForm)
    {
        this.InitializeComponent();
        this.mainForm = mainForm;
    }

    private void LoginAsAdministrator()
    {
        MySqlConnection connection = null;
        try
        {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();
            string sql = StringResources.GetString(205985819);
            sql = string.Format(sql, MySqlHelper.EscapeString(this.passwordTextBox.Text.Trim()));
            MySqlCommand command = new MySqlCommand
            {
                Connection = connection,
                CommandText = sql
            };
            // The administrator path checks only the password; a scalar result of 0 rejects the
            // login.
            int count = Convert.ToInt32(command.ExecuteScalar());
            if (count == 0)
            {
                MessageDialogs.ShowError(StringResources.GetString(205985950));
                return;
            }

            sql = StringResources.GetString(205985972);
            command.CommandText = sql;
            // The rights query takes no arguments, and the first column of each row is added as
            // one right.
            MySqlDataReader reader = command.ExecuteReader();
            List<string> rights = new List<string>();
            while (reader.Read())
            {
                rights.Add(Convert.ToString(reader[0]));
            }

            reader.Close();
            // The administrator session uses id 0, level 0, a fixed login and display name from
            // resources, and the trimmed password text.
            this.mainForm.StartSession(0, StringResources.GetString(206033842), StringResources.GetString(205985580), 0, this.passwordTextBox.Text.Trim(), rights);
            this.mainForm.Reconnect();
            this.loginTextBox.Text = string.Empty;
            this.passwordTextBox.Text = string.Empty;
            base.Close();
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.GetString(205985606), ex.Message, ex);
        }
        finally
        {
            if (connection != null)
            {
                connection.Close();
            }
        }
    }

    private void LoginAsUser()
    {
        MySqlConnection connection = null;
        try
        {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();
            string sql = StringResources.GetString(205985637);
            sql = string.Format(sql, MySqlHelper.EscapeString(this.loginTextBox.Text.Trim()), MySqlHelper.EscapeString(this.passwordTextBox.Text.Trim()));
            MySqlCommand command = new MySqlCommand
            {
                Connection = connection,
                CommandText = sql
            };
            MySqlDataReader reader = command.ExecuteReader();
            // No row means the login and password did not match; the reader is closed before the
            // error is shown.
            if (!reader.Read())
            {
                reader.Close();
                MessageDialogs.ShowError(StringResources.GetString(205985353));
                return;
            }

            // The columns are read by position: id, level, then display name.
            int userId = Convert.ToInt32(reader[0]);
            int level = Convert.ToInt32(reader[1]);
            string userName = Convert.ToString(reader[2]);
            // The reader must be closed before the command is reused, because a MySQL connection
            // allows only one open reader at a time.
            reader.Close();
            sql = StringResources.GetString(206028153);
            sql = string.Format(sql, userId);
            command.CommandText = sql;
            reader = command.ExecuteReader();
            List<string> rights = new List<string>();
            while (reader.Read())
            {
                rights.Add(Convert.ToString(reader[0]));
            }

            reader.Close();
            sql = StringResources.GetString(205985428);
            sql = string.Format(sql, userId);
            command.CommandText = sql;
            // A further statement runs for the same user id before the session starts; if it
            // throws, no session is started.
            command.ExecuteNonQuery();
            this.mainForm.StartSession(userId, this.loginTextBox.Text.Trim(), userName, level, this.passwordTextBox.Text.Trim(), rights);
            this.mainForm.Reconnect();
            this.loginTextBox.Text = string.Empty;
            this.passwordTextBox.Text = string.Empty;
            base.Close();
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.GetString(205985501), ex.Message, ex);
        }
        finally
        {
            if (connection != null)
            {
                connection.Close();
            }
        }
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
    }

    private void OnSaveClick(object sender, EventArgs e)
    {
        // A blank field ends the click silently, without any message.
        if (this.loginTextBox.Text.Trim().Length == 0 || this.passwordTextBox.Text.Trim().Length == 0)
        {
            return;
        }

        // The administrator path is chosen only when the trimmed login exactly matches the
        // reserved name, case included.
        if (this.loginTextBox.Text.Trim().Equals(StringResources.GetString(206033842)))
        {
            this.LoginAsAdministrator();
            return;
        }

        this.LoginAsUser();
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        this.Close();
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginDialog));
        this.passwordTextBox = new TextBox();
        this.passwordLabel = new Label();
        this.loginTextBox = new TextBox();
        this.cancelButton = new Button();
        this.nameLabel = new Label();
        this.saveButton = new Button();
        this.SuspendLayout();
        this.passwordTextBox.Location = new Point(79, 41);
        this.passwordTextBox.MaxLength = 100;
        this.passwordTextBox.Name = StringResources.GetString(205985529);
        this.passwordTextBox.PasswordChar = '●';
        this.passwordTextBox.Size = new Size(201, 20);
        this.passwordTextBox.TabIndex = 37;
        this.passwordTextBox.Tag = string.Empty;
        this.passwordLabel.AutoSize = true;
        this.passwordLabel.Location = new Point(24, 44);
        this.passwordLabel.Name = StringResources.GetString(206022356);
        this.passwordLabel.Size = new Size(53, 13);
        this.passwordLabel.TabIndex = 41;
        this.passwordLabel.Text = StringResources.GetString(206023964);
        this.loginTextBox.Location = new Point(79, 15);
        this.loginTextBox.MaxLength = 100;
        this.loginTextBox.Name = StringResources.GetString(205979922);
        this.loginTextBox.Size = new Size(201, 20);
        this.loginTextBox.TabIndex = 36;
        this.loginTextBox.Tag = string.Empty;
        this.cancelButton.Image = ImageResources.GetCancel16x16();
        this.cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.cancelButton.Location = new Point(155, 75);
        this.cancelButton.Name = StringResources.GetString(206023774);
        this.cancelButton.Size = new Size(86, 27);
        this.cancelButton.TabIndex = 39;
        this.cancelButton.Text = StringResources.GetString(206023788);
        this.cancelButton.TextAlign = ContentAlignment.MiddleRight;
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.OnCancelClick);
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new Point(52, 18);
        this.nameLabel.Name = StringResources.GetString(205985032);
        this.nameLabel.Size = new Size(25, 13);
        this.nameLabel.TabIndex = 40;
        this.nameLabel.Text = StringResources.GetString(206023087);
        this.saveButton.Image = ImageResources.GetLanguage16x16();
        this.saveButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.saveButton.Location = new Point(63, 75);
        this.saveButton.Name = StringResources.GetString(205985047);
        this.saveButton.Size = new Size(86, 27);
        this.saveButton.TabIndex = 38;
        this.saveButton.Text = StringResources.GetString(205985061);
        this.saveButton.TextAlign = ContentAlignment.MiddleRight;
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += new EventHandler(this.OnSaveClick);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(304, 117);
        this.Controls.Add(this.passwordTextBox);
        this.Controls.Add(this.passwordLabel);
        this.Controls.Add(this.loginTextBox);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.saveButton);
        this.Controls.Add(this.nameLabel);
        base.FormBorderStyle = FormBorderStyle.FixedSingle;
        base.Icon = (Icon)resources.GetObject(StringResources.GetString(206023828));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        this.Name = StringResources.GetString(205985073);
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(205985089);
        base.Load += new EventHandler(this.OnFormLoad);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
