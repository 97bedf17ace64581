/*
 * Dialog that creates or edits one row of the lettercategory table under a fixed parent name. On
 * load it shows the parent, fetches the row's name and description when an ID was given, and
 * titles itself. Save rejects a name already used under the same parent, then inserts or updates
 * the row. It passes the stored name to the handler and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

public sealed class PersonEditor : Form
{
	/// <summary>
	/// Zero means a new row; any other value is the idcategory that is loaded and updated.
	/// </summary>
	private readonly int _categoryId;
	private readonly string _parentName;
	/// <summary>
	/// Called with the saved name only after a successful write.
	/// </summary>
	private readonly PersonSavedHandler _savedHandler;

	private System.ComponentModel.IContainer components;
	private Button btnClose;
	private Button btnSave;
	private Label lblDescription;
	private TextBox txtDescription;
	private TextBox txtCategory;
	private Label lblCategory;
	private TextBox txtParent;
	private Label lblParent;

	public PersonEditor(int id, string parentName, PersonSavedHandler savedHandler)
	{
		InitializeComponent();

		_categoryId = id;
		_parentName = parentName;
		_savedHandler = savedHandler;
	}

	private void PersonEditor_Load(object sender, EventArgs e)
	{
		txtParent.Text = _parentName;

		if (_categoryId != 0)
			RetrieveCategory();

		Text = _categoryId == 0 ?
			"New Category" : "Update Category";
	}

	/// <summary>
	/// If no row matches, the boxes stay empty. On error it logs, reports and closes the form, and
	/// the finally block closes the connection on both paths.
	/// </summary>
	private void RetrieveCategory()
	{
		MySqlConnection conn = null;
		try
		{
			conn = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
			conn.Open();

			string sql = "SELECT * FROM lettercategory WHERE idcategory = @idcategory";

			var cmd = new MySqlCommand(sql, conn);
			cmd.Parameters.AddWithValue("@idcategory", _categoryId);
			MySqlDataReader reader = cmd.ExecuteReader();
			if (reader.Read())
			{
				txtCategory.Text = Convert.ToString(reader["categoryname"]);
				txtDescription.Text = Convert.ToString(reader["description"]);
			}
			reader.Close();
		}
		catch (Exception ex)
		{
			ErrorReporter.LogErrorAndReport("av:RetrieveCategory", ex.Message, ex);
			Close();
		}
		finally
		{
			if (conn != null) conn.Close();
		}
	}

	private void btnSave_Click(object sender, EventArgs e)
	{
		// The trimmed name must be at least three characters, so "ab" is rejected.
		if (txtCategory.Text.Trim().Length < 3)
		{
			MessageDialogs.ShowError("Please specify a valid category name!");
			txtCategory.Focus();
			return;
		}
		Save();
	}

	private void Save()
	{
		MySqlConnection conn = null;
		try
		{
			conn = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
			conn.Open();

			var cmd = new MySqlCommand {Connection = conn};

			string sql;
			// Duplicates share both parent and name; on update, idcategory <> @idcategory excludes
			// the row being edited.
			if (_categoryId == 0)
			{
				sql = "SELECT COUNT(idcategory) FROM lettercategory " +
				      "WHERE parent = @parent AND categoryname = @categoryname";
			}
			else
			{
				sql = "SELECT COUNT(idcategory) FROM lettercategory " +
				      "WHERE parent = @parent AND categoryname = @categoryname AND idcategory <> @idcategory";
			}
			cmd.CommandText = sql;
			cmd.Parameters.AddWithValue("@parent", txtParent.Text);
			// Apostrophes become backticks here and in the saved value, so the check compares the
			// same form that is stored.
			cmd.Parameters.AddWithValue("@categoryname", txtCategory.Text.Trim().Replace('\'', '`'));
			// Parameters remain on cmd, so the insert or update below reuses them. The insert
			// never references @idcategory.
			cmd.Parameters.AddWithValue("@idcategory", _categoryId);

			int jumlah = Convert.ToInt32(cmd.ExecuteScalar());
			// A nonzero count stops before any write, and finally still closes the connection.
			if (jumlah != 0)
			{
				MessageDialogs.ShowError("There is already a category " + txtCategory.Text + " exists in the above selected category!");
				txtCategory.Focus();
				return;
			}

			if (_categoryId == 0)
			{
				sql = "INSERT INTO lettercategory (parent, categoryname, description) " +
				      "VALUES(@parent, @categoryname, @description) ";
			}
			else
			{
				// Only the name and description change, and the parent stays as stored.
				sql = "UPDATE lettercategory SET categoryname = @categoryname, description = @description " +
				      "WHERE idcategory = @idcategory";
			}
			cmd.CommandText = sql;
			cmd.Parameters.AddWithValue("@description", txtDescription.Text.Trim().Replace('\'', '`'));
			cmd.ExecuteNonQuery();

			// This is reached only after the write succeeds. On any exception the error is logged
			// and shown, and the form stays open.
			_savedHandler(txtCategory.Text.Trim().Replace('\'', '`'));
			Close();
		}
		catch (Exception ex)
		{
			ErrorReporter.LogErrorAndReport("av:Save", ex.Message, ex);
		}
		finally
		{
			if (conn != null) conn.Close();
		}
	}

	/// <summary>
	/// Closes without saving, so the handler is not called.
	/// </summary>
	private void btnClose_Click(object sender, EventArgs e)
	{
		Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonEditor));
		lblDescription = new Label();
		txtDescription = new TextBox();
		txtCategory = new TextBox();
		lblCategory = new Label();
		txtParent = new TextBox();
		lblParent = new Label();
		btnClose = new Button();
		btnSave = new Button();
		SuspendLayout();

		lblDescription.AutoSize = true;
		lblDescription.Location = new Point(29, 71);
		lblDescription.Name = StringResources.GetString(206023743);
		lblDescription.Size = new Size(62, 13);
		lblDescription.TabIndex = 26;
		lblDescription.Text = StringResources.GetString(206023340);

		txtDescription.Location = new Point(97, 68);
		txtDescription.Multiline = true;
		txtDescription.Name = StringResources.GetString(206039851);
		txtDescription.Size = new Size(283, 86);
		txtDescription.TabIndex = 25;

		txtCategory.Location = new Point(97, 42);
		txtCategory.Name = StringResources.GetString(206016981);
		txtCategory.Size = new Size(215, 20);
		txtCategory.TabIndex = 24;

		lblCategory.AutoSize = true;
		lblCategory.Location = new Point(45, 45);
		lblCategory.Name = StringResources.GetString(206022356);
		lblCategory.Size = new Size(46, 13);
		lblCategory.TabIndex = 23;
		lblCategory.Text = StringResources.GetString(206026945);

		txtParent.Location = new Point(97, 16);
		txtParent.Name = StringResources.GetString(206016966);
		txtParent.ReadOnly = true;
		txtParent.Size = new Size(215, 20);
		txtParent.TabIndex = 22;

		lblParent.AutoSize = true;
		lblParent.Location = new Point(26, 19);
		lblParent.Name = StringResources.GetString(206024453);
		lblParent.Size = new Size(65, 13);
		lblParent.TabIndex = 21;
		lblParent.Text = StringResources.GetString(206026752);

		btnClose.Image = ImageResources.GetCancel16x16();
		btnClose.ImageAlign = ContentAlignment.MiddleLeft;
		btnClose.Location = new Point(215, 163);
		btnClose.Name = StringResources.GetString(206023774);
		btnClose.Size = new Size(69, 26);
		btnClose.TabIndex = 28;
		btnClose.Text = StringResources.GetString(206023788);
		btnClose.TextAlign = ContentAlignment.MiddleRight;
		btnClose.UseVisualStyleBackColor = true;
		btnClose.Click += btnClose_Click;

		btnSave.Image = ImageResources.GetNew();
		btnSave.ImageAlign = ContentAlignment.MiddleLeft;
		btnSave.Location = new Point(140, 163);
		btnSave.Name = StringResources.GetString(206023800);
		btnSave.Size = new Size(69, 26);
		btnSave.TabIndex = 27;
		btnSave.Text = StringResources.GetString(206023817);
		btnSave.TextAlign = ContentAlignment.MiddleRight;
		btnSave.UseVisualStyleBackColor = true;
		btnSave.Click += btnSave_Click;

		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(419, 201);
		Controls.Add(btnClose);
		Controls.Add(btnSave);
		Controls.Add(lblDescription);
		Controls.Add(txtDescription);
		Controls.Add(txtCategory);
		Controls.Add(lblCategory);
		Controls.Add(txtParent);
		Controls.Add(lblParent);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		Icon = (Icon)resources.GetObject(StringResources.GetString(206023828));
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringResources.GetString(205995289);
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = StringResources.GetString(205995312);
		Load += PersonEditor_Load;
		ResumeLayout(false);
		PerformLayout();
	}
}
