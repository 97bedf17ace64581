/*
 * Dialog that lists report targets matching a search text, an optional unit and a month/year
 * range, and passes the one the user double-clicks back to the ReportForm that opened it. The
 * constructor stores the criteria and removes the tab that the given kind leaves unused. On Load
 * the read-only header boxes are filled, and Populate opens one MySQL connection, looks up the
 * unit name and dispatches on kind. Each populate method runs its queries in turn on one shared
 * command and fills list boxes with ComboItem entries. A double-click handler turns the chosen
 * entry's value into arguments for ReportForm.SelectTarget and closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

public sealed class PickerForm : Form
{
	/// <summary>
	/// Receives the chosen target through SelectTarget; the form closes right after each such call.
	/// </summary>
	private readonly ReportForm parent;

	/// <summary>
	/// Picks title, tabs and query set: 5 uses PopulateByCompany, 6 PopulateByPerson, 7
	/// PopulateByCategory; any other value fills only the unit box.
	/// </summary>
	private int kind;
	private string searchtext;
	private int unitid;
	private int monthfrom;
	private int yearfrom;
	private int monththru;
	private int yearthru;

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TabControl tabControl1;
	private System.Windows.Forms.TabPage tabPage1;
	private System.Windows.Forms.ListBox listBox1;
	private System.Windows.Forms.TabPage tabPage2;
	private System.Windows.Forms.ListBox listBox2;
	private System.Windows.Forms.TabPage tabPage3;
	private System.Windows.Forms.ListBox listBox3;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox textBox1;
	private System.Windows.Forms.TextBox textBox2;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.TextBox textBox3;
	private System.Windows.Forms.Label label6;
	private System.Windows.Forms.TextBox textBox4;
	private System.Windows.Forms.TextBox textBox5;
	private System.Windows.Forms.TextBox textBox6;
	private System.Windows.Forms.Label label11;
	private System.Windows.Forms.Button button1;
	private System.Windows.Forms.TabPage tabPage4;
	private System.Windows.Forms.ListBox listBox4;

	public PickerForm(ReportForm parent, int kind, string search, int unitid, int monthfrom, int yearfrom, int monththru, int yearthru)
	{
		InitializeComponent();

		this.parent = parent;

		this.kind = kind;
		this.searchtext = search;
		this.unitid = unitid;
		this.monthfrom = monthfrom;
		this.yearfrom = yearfrom;
		this.monththru = monththru;
		this.yearthru = yearthru;

		// Each kind fills three list boxes: 5 and 7 leave listBox4 empty and 6 leaves listBox3
		// empty, so the matching tab is removed before the form is shown.
		if (kind == 5)
		{
			tabControl1.TabPages.Remove(tabPage4);
		}
		else if (kind == 6)
		{
			tabControl1.TabPages.Remove(tabPage3);
		}
		else if (kind == 7)
		{
			tabControl1.TabPages.Remove(tabPage4);
		}
	}

	private void Button1_Click(object sender, EventArgs e)
	{
		this.Close();
	}
	
	private void PickerForm_Load(object sender, EventArgs e)
	{
		// Kinds 5 and 6 get their own titles; every other kind gets the third one.
		this.Text = kind == 5 ? StringResources.Get(206026345) : kind == 6 ? StringResources.Get(206026368) : StringResources.Get(206026394);
		textBox1.Text = searchtext;
		textBox3.Text = DateTimeHelper.MonthName(monthfrom);
		textBox4.Text = yearfrom.ToString();
		textBox6.Text = DateTimeHelper.MonthName(monththru);
		textBox5.Text = yearthru.ToString();

		Populate();
	}

	private void Populate()
	{
		// Declared outside the try so the finally block can close it even when Open or a query
		// throws.
		MySqlConnection sqlConnection = null;

		try
		{
			sqlConnection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
			sqlConnection.Open();

			// One command serves the unit lookup and every query of the populate method, which
			// changes only its CommandText.
			MySqlCommand sqlCommand = new MySqlCommand();
			sqlCommand.Connection = sqlConnection;

			// A unit id of 0 means no unit filter: the unit box gets a fixed resource text and the
			// populate methods add no unit clause.
			if (unitid == 0)
			{
				textBox2.Text = StringResources.Get(206024991);
			}
			else
			{
				// The unit id is appended as its integer text; only the first column of the first
				// row is shown, and the box stays unchanged when no row comes back.
				string sql =
					StringResources.Get(206012631)+
					unitid;
					
				sqlCommand.CommandText = sql;

				MySqlDataReader sqlReader = sqlCommand.ExecuteReader();

				if (sqlReader.Read())
				{
					textBox2.Text = Convert.ToString(sqlReader[0]);
				}

				// The reader must be closed before the next ExecuteReader, since a MySqlConnection
				// allows only one open reader at a time.
				sqlReader.Close();
			}

			if (kind == 5)
			{
				PopulateByCompany(ref sqlCommand);
			}
			else if (kind == 6)
			{
				PopulateByPerson(ref sqlCommand);
			}
			else if (kind == 7)
			{
				PopulateByCategory(ref sqlCommand);
			}
		}
		catch (Exception exception)
		{
			// Any failure in opening, the lookup or a query is shown and logged; lists filled
			// before the failure keep their items.
			MessageDialogs.ShowError(exception.Message);
			Logger.WriteLogWithException(StringResources.Get(206020440), exception.Message, exception);
		}
		finally
		{
			// Runs on success and failure alike, so the connection is closed before Populate
			// returns.
			if (sqlConnection != null) sqlConnection.Close();
		}
	}
	
	/// <summary>
	/// Runs four queries: integer ids into listBox1, two result sets merged into listBox2 with
	/// resource prefixes on their keys, and string ids into listBox4. Each query is a base text, a
	/// unit clause plus the unit id when unitid is not 0, and a closing text.
	/// </summary>
	private void PopulateByPerson(ref MySqlCommand sqlCommand)
	{
		tabPage3.Visible = false;

		// A null search becomes empty, then MySqlHelper.EscapeString escapes characters that are
		// special inside a MySQL string literal.
		string search = MySqlHelper.EscapeString(searchtext ?? string.Empty);

		string sql =
			StringResources.Get(206020472);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206020256);

		// string.Format puts the escaped search in {0} and monthfrom, yearfrom, monththru,
		// yearthru in {1} to {4}; with unitid 12 the unit clause and 12 are appended before
		// formatting.
		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);

		MySqlDataReader sqlReader;
		ComboItem item;

		listBox1.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();
		while (sqlReader.Read())
		{
			item = new ComboItem();
			// Convert.ToInt32 throws for a DBNull or non-numeric first column, which ends Populate
			// in its catch block.
			item.SetValue(Convert.ToInt32(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox1.Items.Add(item);
		}
		sqlReader.Close();

		sql =
			StringResources.Get(206020285);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206020079);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);
		// listBox2 is cleared only here; the next query appends to it, so both result sets share
		// one tab.
		listBox2.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();
		while (sqlReader.Read())
		{
			item = new ComboItem();
			// The key is a resource prefix plus the row id; ListBox2_DoubleClick splits it on a
			// resource separator and passes the first two parts on.
			item.SetValue(StringResources.Get(206019588)+Convert.ToString(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox2.Items.Add(item);
		}
		sqlReader.Close();

		sql =
			StringResources.Get(206019603);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206019401);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);
		sqlReader = sqlCommand.ExecuteReader();
		while (sqlReader.Read())
		{
			item = new ComboItem();
			item.SetValue(StringResources.Get(206019424)+Convert.ToString(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox2.Items.Add(item);
		}
		sqlReader.Close();

		sql =
			StringResources.Get(206019439);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206019222);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);
		listBox4.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();
		while (sqlReader.Read())
		{
			item = new ComboItem();
			// listBox4 keeps ids as strings, handed on unchanged by ListBox4_DoubleClick.
			item.SetValue(Convert.ToString(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox4.Items.Add(item);
		}
		sqlReader.Close();
	}
	
	/// <summary>
	/// Same pattern as PopulateByPerson with its own base texts: integer ids into listBox1, two
	/// prefixed result sets into listBox2, and string ids into listBox3 instead of listBox4.
	/// </summary>
	private void PopulateByCompany(ref MySqlCommand sqlCommand)
	{
		tabPage4.Visible = false;

		string search = MySqlHelper.EscapeString(searchtext ?? string.Empty);

		string sql =
			StringResources.Get(206019249);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206020256);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);
		
		MySqlDataReader sqlReader;
		ComboItem item;

		listBox1.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();

		while (sqlReader.Read())
		{
			item = new ComboItem();
			item.SetValue(Convert.ToInt32(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox1.Items.Add(item);
		}
		sqlReader.Close();

		sql =
			StringResources.Get(206019034);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206020079);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);

		listBox2.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();

		while (sqlReader.Read())
		{
			item = new ComboItem();
			item.SetValue(StringResources.Get(206019588)+Convert.ToString(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox2.Items.Add(item);
		}
		sqlReader.Close();

		sql =
			StringResources.Get(206018317);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206019401);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);
		sqlReader = sqlCommand.ExecuteReader();
		while (sqlReader.Read())
		{
			item = new ComboItem();
			item.SetValue(StringResources.Get(206019424)+Convert.ToString(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox2.Items.Add(item);
		}
		sqlReader.Close();

		sql =
			StringResources.Get(206018116);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206020079);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);

		// listBox3 holds the fourth query's string ids for ListBox3_DoubleClick.
		listBox3.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();

		while (sqlReader.Read())
		{
			item = new ComboItem();
			item.SetValue(Convert.ToString(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox3.Items.Add(item);
		}
		sqlReader.Close();
	}

	/// <summary>
	/// Runs three queries: integer ids into listBox1, one prefixed result set into listBox2, and
	/// string ids into listBox3.
	/// </summary>
	private void PopulateByCategory(ref MySqlCommand sqlCommand)
	{
		tabPage4.Visible = false;

		string search = MySqlHelper.EscapeString(searchtext ?? string.Empty);

		string sql =
			StringResources.Get(206017915);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206020256);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);

		MySqlDataReader sqlReader;
		ComboItem item;

		listBox1.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();
		while (sqlReader.Read())
		{
			item = new ComboItem();
			item.SetValue(Convert.ToInt32(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox1.Items.Add(item);
		}
		sqlReader.Close();

		sql =
			StringResources.Get(206017702);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206020079);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);
		listBox2.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();
		while (sqlReader.Read())
		{
			item = new ComboItem();
			// This prefix differs from the two used by the other methods; ListBox2_DoubleClick
			// still needs the split key to yield at least two parts.
			item.SetValue(StringResources.Get(206017496)+Convert.ToString(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox2.Items.Add(item);
		}
		sqlReader.Close();

		sql =
			StringResources.Get(206017510);

		if (unitid != 0)
			sql += StringResources.Get(206014454)+unitid;

		sql +=
			StringResources.Get(206020079);

		sqlCommand.CommandText = string.Format(sql, search, monthfrom, yearfrom, monththru, yearthru);
		listBox3.Items.Clear();
		sqlReader = sqlCommand.ExecuteReader();
		while (sqlReader.Read())
		{
			item = new ComboItem();
			item.SetValue(Convert.ToString(sqlReader[0]));
			item.SetText(Convert.ToString(sqlReader[1]));
			listBox3.Items.Add(item);
		}
		sqlReader.Close();
	}

	private void ListBox1_DoubleClick(object sender, EventArgs e)
	{
		// Returns without closing when nothing is selected.
		if (listBox1.SelectedItem == null) return;

		// The id goes int to string, so SelectTarget receives its decimal text together with a
		// fixed resource key for this list.
		int id = Convert.ToInt32(((ComboItem)listBox1.SelectedItem).GetValue());
		string text = Convert.ToString(((ComboItem)listBox1.SelectedItem).GetText());
		
		parent.SelectTarget(kind, StringResources.Get(206015454), id.ToString(), text);
		this.Close();
	}

	private void ListBox2_DoubleClick(object sender, EventArgs e)
	{
		if (listBox2.SelectedItem == null) return;

		string key = Convert.ToString(((ComboItem)listBox2.SelectedItem).GetValue());
		string value = Convert.ToString(((ComboItem)listBox2.SelectedItem).GetText());
		string[] parts;

		// RemoveEmptyEntries drops empty pieces, e.g. from a separator at the start; parts[0] and
		// parts[1] must both exist or the indexing throws IndexOutOfRangeException, which this
		// handler does not catch.
		parts = key.Split(new string[1] { StringResources.Get(206016794) }, StringSplitOptions.RemoveEmptyEntries);

		parent.SelectTarget(kind, parts[0], parts[1], value);
		this.Close();
	}
	
	private void ListBox3_DoubleClick(object sender, EventArgs e)
	{
		if (listBox3.SelectedItem == null) return;

		string id = Convert.ToString(((ComboItem)listBox3.SelectedItem).GetValue());
		string text = Convert.ToString(((ComboItem)listBox3.SelectedItem).GetText());
		
		// Same flow as listBox4's handler, with a different fixed key.
		parent.SelectTarget(kind, StringResources.Get(206015005), id, text);
		this.Close();
	}
	
	private void ListBox4_DoubleClick(object sender, EventArgs e)
	{
		if (listBox4.SelectedItem == null) return;

		string id = Convert.ToString(((ComboItem)listBox4.SelectedItem).GetValue());
		string text = Convert.ToString(((ComboItem)listBox4.SelectedItem).GetText());
		
		parent.SelectTarget(kind, StringResources.Get(206014513), id, text);
		this.Close();
	}

	protected override void Dispose(bool disposing)
	{
		// Releases the components container only on explicit disposal, not from a finalizer, then
		// lets Form dispose its controls.
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the layout: four tab pages with one list box each, read-only boxes for search, unit
	/// and the from/to month and year, and a close button. All control names and captions come from
	/// StringResources, and the double-click and Load handlers are wired here.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickerForm));
		this.tabControl1 = new System.Windows.Forms.TabControl();
		this.tabPage1 = new System.Windows.Forms.TabPage();
		this.listBox1 = new System.Windows.Forms.ListBox();
		this.tabPage2 = new System.Windows.Forms.TabPage();
		this.listBox2 = new System.Windows.Forms.ListBox();
		this.tabPage3 = new System.Windows.Forms.TabPage();
		this.listBox3 = new System.Windows.Forms.ListBox();
		this.label1 = new System.Windows.Forms.Label();
		this.textBox1 = new System.Windows.Forms.TextBox();
		this.textBox2 = new System.Windows.Forms.TextBox();
		this.label4 = new System.Windows.Forms.Label();
		this.textBox3 = new System.Windows.Forms.TextBox();
		this.label6 = new System.Windows.Forms.Label();
		this.textBox4 = new System.Windows.Forms.TextBox();
		this.textBox5 = new System.Windows.Forms.TextBox();
		this.textBox6 = new System.Windows.Forms.TextBox();
		this.label11 = new System.Windows.Forms.Label();
		this.button1 = new System.Windows.Forms.Button();
		this.tabPage4 = new System.Windows.Forms.TabPage();
		this.listBox4 = new System.Windows.Forms.ListBox();
		this.tabControl1.SuspendLayout();
		this.tabPage1.SuspendLayout();
		this.tabPage2.SuspendLayout();
		this.tabPage3.SuspendLayout();
		this.tabPage4.SuspendLayout();
		this.SuspendLayout();
		// 
		// tabControl1
		// 
		this.tabControl1.Controls.Add(this.tabPage1);
		this.tabControl1.Controls.Add(this.tabPage2);
		this.tabControl1.Controls.Add(this.tabPage3);
		this.tabControl1.Controls.Add(this.tabPage4);
		this.tabControl1.Location = new System.Drawing.Point(12, 94);
		this.tabControl1.Name = StringResources.Get(206016804);
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new System.Drawing.Size(406, 214);
		this.tabControl1.TabIndex = 17;
		// 
		// tabPage1
		// 
		this.tabPage1.Controls.Add(this.listBox1);
		this.tabPage1.Location = new System.Drawing.Point(4, 22);
		this.tabPage1.Name = StringResources.Get(206016822);
		this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
		this.tabPage1.Size = new System.Drawing.Size(398, 188);
		this.tabPage1.TabIndex = 0;
		this.tabPage1.Text = StringResources.Get(206016839);
		this.tabPage1.UseVisualStyleBackColor = true;
		// 
		// listBox1
		// 
		this.listBox1.FormattingEnabled = true;
		this.listBox1.Location = new System.Drawing.Point(6, 6);
		this.listBox1.Name = StringResources.Get(206016852);
		this.listBox1.Size = new System.Drawing.Size(386, 160);
		this.listBox1.TabIndex = 0;
		this.listBox1.DoubleClick += new System.EventHandler(this.ListBox1_DoubleClick);
		// 
		// tabPage2
		// 
		this.tabPage2.Controls.Add(this.listBox2);
		this.tabPage2.Location = new System.Drawing.Point(4, 22);
		this.tabPage2.Name = StringResources.Get(206016866);
		this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
		this.tabPage2.Size = new System.Drawing.Size(398, 188);
		this.tabPage2.TabIndex = 1;
		this.tabPage2.Text = StringResources.Get(206016880);
		this.tabPage2.UseVisualStyleBackColor = true;
		// 
		// listBox2
		// 
		this.listBox2.FormattingEnabled = true;
		this.listBox2.Location = new System.Drawing.Point(6, 7);
		this.listBox2.Name = StringResources.Get(206016899);
		this.listBox2.Size = new System.Drawing.Size(386, 160);
		this.listBox2.TabIndex = 1;
		this.listBox2.DoubleClick += new System.EventHandler(this.ListBox2_DoubleClick);
		// 
		// tabPage3
		// 
		this.tabPage3.Controls.Add(this.listBox3);
		this.tabPage3.Location = new System.Drawing.Point(4, 22);
		this.tabPage3.Name = StringResources.Get(206016910);
		this.tabPage3.Size = new System.Drawing.Size(398, 188);
		this.tabPage3.TabIndex = 2;
		this.tabPage3.Text = StringResources.Get(206016922);
		this.tabPage3.UseVisualStyleBackColor = true;
		// 
		// listBox3
		// 
		this.listBox3.FormattingEnabled = true;
		this.listBox3.Location = new System.Drawing.Point(6, 7);
		this.listBox3.Name = StringResources.Get(206016939);
		this.listBox3.Size = new System.Drawing.Size(387, 160);
		this.listBox3.TabIndex = 1;
		this.listBox3.DoubleClick += new System.EventHandler(this.ListBox3_DoubleClick);
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(14, 19);
		this.label1.Name = StringResources.Get(206024453);
		this.label1.Size = new System.Drawing.Size(68, 13);
		this.label1.TabIndex = 18;
		this.label1.Text = StringResources.Get(206016948);
		// 
		// textBox1
		// 
		this.textBox1.Location = new System.Drawing.Point(88, 16);
		this.textBox1.Name = StringResources.Get(206016966);
		this.textBox1.ReadOnly = true;
		this.textBox1.Size = new System.Drawing.Size(188, 20);
		this.textBox1.TabIndex = 19;
		// 
		// textBox2
		// 
		this.textBox2.Location = new System.Drawing.Point(88, 42);
		this.textBox2.Name = StringResources.Get(206016981);
		this.textBox2.ReadOnly = true;
		this.textBox2.Size = new System.Drawing.Size(188, 20);
		this.textBox2.TabIndex = 23;
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.Location = new System.Drawing.Point(33, 45);
		this.label4.Name = StringResources.Get(206023743);
		this.label4.Size = new System.Drawing.Size(49, 13);
		this.label4.TabIndex = 22;
		this.label4.Text = StringResources.Get(206016996);
		// 
		// textBox3
		// 
		this.textBox3.Location = new System.Drawing.Point(88, 68);
		this.textBox3.Name = StringResources.Get(206017012);
		this.textBox3.ReadOnly = true;
		this.textBox3.Size = new System.Drawing.Size(90, 20);
		this.textBox3.TabIndex = 25;
		// 
		// label6
		// 
		this.label6.AutoSize = true;
		this.label6.Location = new System.Drawing.Point(45, 71);
		this.label6.Name = StringResources.Get(206023684);
		this.label6.Size = new System.Drawing.Size(37, 13);
		this.label6.TabIndex = 24;
		this.label6.Text = StringResources.Get(206016517);
		// 
		// textBox4
		// 
		this.textBox4.Location = new System.Drawing.Point(181, 68);
		this.textBox4.Name = StringResources.Get(206016528);
		this.textBox4.ReadOnly = true;
		this.textBox4.Size = new System.Drawing.Size(56, 20);
		this.textBox4.TabIndex = 26;
		// 
		// textBox5
		// 
		this.textBox5.Location = new System.Drawing.Point(353, 68);
		this.textBox5.Name = StringResources.Get(206016545);
		this.textBox5.ReadOnly = true;
		this.textBox5.Size = new System.Drawing.Size(56, 20);
		this.textBox5.TabIndex = 28;
		// 
		// textBox6
		// 
		this.textBox6.Location = new System.Drawing.Point(260, 68);
		this.textBox6.Name = StringResources.Get(206016558);
		this.textBox6.ReadOnly = true;
		this.textBox6.Size = new System.Drawing.Size(90, 20);
		this.textBox6.TabIndex = 27;
		// 
		// label11
		// 
		this.label11.AutoSize = true;
		this.label11.Location = new System.Drawing.Point(239, 71);
		this.label11.Name = StringResources.Get(206021773);
		this.label11.Size = new System.Drawing.Size(21, 13);
		this.label11.TabIndex = 29;
		this.label11.Text = StringResources.Get(206026529);
		// 
		// button1
		// 
		this.button1.Location = new System.Drawing.Point(178, 314);
		this.button1.Name = StringResources.Get(206023774);
		this.button1.Size = new System.Drawing.Size(75, 23);
		this.button1.TabIndex = 30;
		this.button1.Text = StringResources.Get(206023788);
		this.button1.UseVisualStyleBackColor = true;
		this.button1.Click += new System.EventHandler(this.Button1_Click);
		// 
		// tabPage4
		// 
		this.tabPage4.Controls.Add(this.listBox4);
		this.tabPage4.Location = new System.Drawing.Point(4, 22);
		this.tabPage4.Name = StringResources.Get(206016575);
		this.tabPage4.Size = new System.Drawing.Size(398, 188);
		this.tabPage4.TabIndex = 3;
		this.tabPage4.Text = StringResources.Get(206016588);
		this.tabPage4.UseVisualStyleBackColor = true;
		// 
		// listBox4
		// 
		this.listBox4.FormattingEnabled = true;
		this.listBox4.Location = new System.Drawing.Point(6, 14);
		this.listBox4.Name = StringResources.Get(206016602);
		this.listBox4.Size = new System.Drawing.Size(386, 160);
		this.listBox4.TabIndex = 1;
		this.listBox4.DoubleClick += new System.EventHandler(this.ListBox4_DoubleClick);
		// 
		// PickerForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(430, 344);
		this.Controls.Add(this.button1);
		this.Controls.Add(this.label11);
		this.Controls.Add(this.textBox5);
		this.Controls.Add(this.textBox6);
		this.Controls.Add(this.textBox4);
		this.Controls.Add(this.textBox3);
		this.Controls.Add(this.label6);
		this.Controls.Add(this.textBox2);
		this.Controls.Add(this.label4);
		this.Controls.Add(this.textBox1);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.tabControl1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringResources.Get(206023828))));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = StringResources.Get(206016616);
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = StringResources.Get(206016616);
		this.Load += new EventHandler(this.PickerForm_Load);
		this.tabControl1.ResumeLayout(false);
		this.tabPage1.ResumeLayout(false);
		this.tabPage2.ResumeLayout(false);
		this.tabPage3.ResumeLayout(false);
		this.tabPage4.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
