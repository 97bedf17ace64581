/*
 * Runs a letter search screen whose results appear in a grid, from which a row can have its images
 * shown, be edited or be deleted. On load the filter combo boxes are filled while the shared flag
 * field is set, so their change handlers do not clear a grid that does not exist yet; the grid and
 * its backing DataTable are created afterwards. BtnSearch_Click validates the filters for the
 * chosen search field and calls DgView_Generate. That method builds a query, then runs further
 * lookups per letter on the same connection and binds the rows. Edit, delete and the employee
 * picker feed back into the same grid through RefreshGrid, DeleteLetter and SelectTarget.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

public sealed partial class ReportForm : Form
{
	private readonly RecordSet	recordSet;
	private readonly MainForm	mainForm;
	/// <summary>
	/// Created in DgView_Initialize, so it is null until the Load handler finishes; every change
	/// handler that calls Clear on it relies on the flag check to run only after that.
	/// </summary>
	private GridController		gridController;

	/// <summary>
	/// Backing table for the grid, reused across searches: DgView_Generate clears its rows and
	/// refills them. Its twelve columns line up by position with the grid columns, so the handlers
	/// attached at indices 9 to 11 fall on its last three columns.
	/// </summary>
	private DataTable			dtbl;
	/// <summary>
	/// While true, the SelectedIndexChanged handlers return at once. Code that changes combo boxes
	/// itself sets it around the change so those changes neither clear the grid nor cascade into
	/// reloads.
	/// </summary>
	private bool				flag;
	/// <summary>
	/// Null until SelectTarget stores a pick. CboField_SelectedIndexChanged resets it for field
	/// indices 5 to 7, and validation for those indices refuses to search while it is null.
	/// </summary>
	private TargetSelection		selection;
	private readonly UiInvoker	uiInvoker;

	public ReportForm(MainForm mainForm, RecordSet recordSet, UiInvoker uiInvoker)
	{
		InitializeComponent();

		this.mainForm	= mainForm;
		this.recordSet	= recordSet;
		this.uiInvoker	= uiInvoker;

		// TxtSearch, CboDivision and TxtEmployee share one spot and only one of them is visible at
		// a time, depending on the search field. With TxtSearch at (247,130), BtnEmployee lands at
		// (463,129), just right of the 208-pixel-wide TxtEmployee.
		CboDivision.Location	= TxtSearch.Location;
		TxtEmployee.Location	= TxtSearch.Location;
		BtnEmployee.Location	= new System.Drawing.Point(TxtEmployee.Location.X + 216, TxtEmployee.Location.Y - 1);

		TxtSearch.Visible		= true;
		CboDivision.Visible		= false;
		TxtEmployee.Visible		= false;
		BtnEmployee.Visible		= false;
	}

	private void FrmSearchLetter_Load(object sender, System.EventArgs e)
	{
		WindowState = FormWindowState.Maximized;

		// Setting and loading the combo boxes raises their change handlers, which would call Clear
		// on a gridController that is still null; the flag makes them return.
		flag = true;

		// CboYear must be filled before CboSubCat1, because the CboSubCat1 query is built from
		// CboYear.Text.
		CboCat_Generate();
		CboYear_Generate();
		CboSubCat1_Generate();
		CboPeriod1_Generate();
		CboField_Generate();

		flag = false;
		DgView_Initialize();
	}

	private void CboField_Generate()
	{
		CboField.Items.Clear();
		CboField.Items.Add("Semua (Tgl Surat / Tujuan)");
		CboField.Items.Add("Tanggal Surat");
		CboField.Items.Add("Nomor Surat");
		CboField.Items.Add("Perihal Surat");
		CboField.Items.Add("Ditujukan Kepada SKPD");
		CboField.Items.Add("Ditujukan Kepada Pegawai");
		CboField.Items.Add("Ditujukan Kepada UNOR");
		CboField.Items.Add("Ditujukan Kepada UNORKER");
		// Selecting index 0 here fires no visibility switch because the flag is set, so the
		// constructor's layout (TxtSearch shown) stays in effect.
		CboField.SelectedIndex = 0;
	}

	private void DgView_Initialize()
	{
		gridController = new GridController(DgView, false, false);
		gridController.Initialize();
		gridController.AddColumn("No", 80, true);
		gridController.AddColumn("Nama", 80, true);
		gridController.AddColumn("Dari SKPD", 140, true);
		gridController.AddColumn("Tanggal Surat", 120, true);
		gridController.AddColumn("Semua (Tgl Surat / Tujuan)", 180, true);
		gridController.AddColumn("SKPD", 60, true);
		gridController.AddColumn("PHL", 200, true);
		gridController.AddColumn("THT", 200, true);
		gridController.AddButtonColumn(StringResources.Get(206023159), 50);
		gridController.AddButtonColumn(StringResources.Get(206023159), 50);
		gridController.AddButtonColumn(StringResources.Get(206023159), 50);
		// Indices 9, 10 and 11 are where dtbl holds its three button-text columns. The handlers
		// receive the clicked row and read the letter id from its first cell.
		gridController.SetColumnHandler(9, new GridRowHandler(ShowImages));
		gridController.SetColumnHandler(10, new GridRowHandler(EditRecord));
		gridController.SetColumnHandler(11, new GridRowHandler(DeleteRecord));

		dtbl = new DataTable();
		// Column names and type names come from StringResources. The first column is the letter id
		// that the row handlers read from cell 0, and the seventh shares its type and receives the
		// count from GetItemCount.
		dtbl.Columns.Add(StringResources.Get(206026473), Type.GetType(StringResources.Get(206026484)));
		dtbl.Columns.Add(StringResources.Get(206025993), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026007), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026019), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026032), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026044), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026058), Type.GetType(StringResources.Get(206026484)));
		dtbl.Columns.Add(StringResources.Get(206026073), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026084), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026099), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026110), Type.GetType(StringResources.Get(206023359)));
		dtbl.Columns.Add(StringResources.Get(206026123), Type.GetType(StringResources.Get(206023359)));
	}

	/// <summary>
	/// Opens the gallery as a modal dialog for the letter in cell 0, then disposes it once the
	/// dialog closes.
	/// </summary>
	private static void ShowImages(int rowIndex, DataGridViewRow row)
	{
		int letterId = Convert.ToInt32(row.Cells[0].Value);
		ImageGalleryForm galleryForm = new ImageGalleryForm();
		galleryForm.SetSelectedRecord(letterId);
		galleryForm.ShowDialog();
		galleryForm.Dispose();
	}

	private void RefreshGrid()
	{
		// Passing false reruns the current filters without the "no result" message, so a refresh
		// that finds nothing just leaves the grid empty.
		this.DgView_Generate(false);
	}

	private void EditRecord(int rowIndex, DataGridViewRow row)
	{
		int letterId = Convert.ToInt32(row.Cells[0].Value);
		// The editor opens as a non-modal MDI child and gets RefreshGrid as its callback, so it
		// can re-query this grid.
		RecordEditorForm editorForm = new RecordEditorForm(mainForm, recordSet, uiInvoker, letterId, "PENCARIAN SURAT", new RefreshCallback(RefreshGrid));
		editorForm.MdiParent = mainForm;
		editorForm.Show();
		editorForm.Activate();
		editorForm.RefreshLayout();
	}

	private void DeleteRecord(int rowIndex, DataGridViewRow row)
	{
		// A user whose rank is 2 gets an error and nothing is deleted; anyone else must confirm
		// first, and Cancel aborts.
		if (recordSet.GetRank() == 2)
		{
			MessageDialogs.ShowError(StringResources.Get(206022921));
			return;
		}

		if (MessageDialogs.ShowConfirm(StringResources.Get(206026135)) == DialogResult.Cancel)
			return;

		int letterId = Convert.ToInt32(row.Cells[0].Value);
		this.DeleteLetter(letterId);
	}

	/// <summary>
	/// Runs ten statements, each a resource text with the letter id appended, inside one
	/// ReadCommitted transaction, so either all are committed or the rollback undoes them. If the
	/// connection fails to open, myTrans is still null and no rollback is attempted. The connection
	/// is closed in every case.
	/// </summary>
	private void DeleteLetter(int letterId)
	{
		MySqlTransaction	myTrans = null;
		MySqlConnection		myConn	= null;
		try
		{
			myConn		= new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
			myConn.Open();
			myTrans		= myConn.BeginTransaction(IsolationLevel.ReadCommitted);
			MySqlCommand	myComm	= new MySqlCommand();
			myComm.Connection		= myConn;
			myComm.Transaction		= myTrans;

			string strOrder;
			strOrder = string.Concat(StringResources.Get(206026185), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025728), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025784), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025847), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025907), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025965), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025508), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025570), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025633), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();
			strOrder = string.Concat(StringResources.Get(206025690), letterId);
			myComm.CommandText = strOrder;
			myComm.ExecuteNonQuery();

			myTrans.Commit();
			// Refresh only after the commit. DgView_Generate catches its own exceptions, so a
			// failing refresh does not reach the rollback below.
			this.DgView_Generate(false);
		}
		catch(Exception exc)
		{
			if(myTrans != null)
			{
				myTrans.Rollback();
			}
			Logger.WriteLogWithException(StringResources.Get(206025228), exc.Message, exc);
			MessageDialogs.ShowError(exc.Message);
		}
		finally
		{
			if(myConn != null)
			{
				myConn.Close();
			}
		}
	}

	private void CboCat_Generate()
	{
		CboCat.Items.Clear();

		ComboItem itemAll = new ComboItem();
		itemAll.SetValue(StringResources.Get(206025265));
		itemAll.SetText(StringResources.Get(206025275));
		CboCat.Items.Add(itemAll);

		ComboItem itemIn = new ComboItem();
		itemIn.SetValue("2");
		itemIn.SetText("Masuk");
		CboCat.Items.Add(itemIn);

		ComboItem itemOut = new ComboItem();
		itemOut.SetValue("1");
		itemOut.SetText("Keluar");
		CboCat.Items.Add(itemOut);

		CboCat.SelectedIndex = 0;
	}

	private void CboYear_Generate()
	{
		CboYear.Items.Clear();
		// Text and value are both the tag string. With no tags nothing is selected.
		foreach(string t in recordSet.GetTags())
		{
			ComboItem item = new ComboItem();
			item.SetText(t);
			item.SetValue(t);
			CboYear.Items.Add(item);
		}
		if(CboYear.Items.Count > 0)	CboYear.SelectedIndex = 0;
	}

	private void CboSubCat1_Generate()
	{
		try
		{
			string	strOrder = StringResources.Get(206025339);
			// The query depends on the selected year text, which is escaped before being placed
			// into the template.
			strOrder		= string.Format(strOrder, EscapeValue(CboYear.Text));
			DataTable tabel	= MySqlHelper.QueryTable(strOrder);
			// Cleared only after the query succeeds, so a failing query leaves the previous items
			// in place.
			CboSubCat1.Items.Clear();

			ComboItem itemAll = new ComboItem();
			itemAll.SetText("SEMUA");
			// Value 0 means no source filter; DgView_Generate adds the source clause only for
			// nonzero values.
			itemAll.SetValue(0);
			CboSubCat1.Items.Add(itemAll);

			foreach(DataRow dRow in tabel.Rows)
			{
				ComboItem item = new ComboItem();
				item.SetText(Convert.ToString(dRow[StringResources.Get(206026019)]));
				item.SetValue(Convert.ToInt32(dRow[StringResources.Get(206026473)]));
				CboSubCat1.Items.Add(item);
			}

			if(CboSubCat1.Items.Count > 0)	
				CboSubCat1.SelectedIndex = 0;
		}
		catch(Exception exc)
		{
			MessageDialogs.ShowError(exc.Message);
			Logger.WriteLogWithException("Application.Feature.Office.FrmSearchLetter", exc.Message, exc);
		}
	}

	private void CboPeriod1_Generate()
	{
		CboPeriod1.Items.Clear();
		// Year lists run from the application's base year up to the start year (CboPeriod1) and up
		// to the current year (CboPeriod2). The month lists are twelve names, where index = month
		// − 1. For example, start month 3 selects index 2, and DgView_Generate adds 1 back to get
		// 3.
		for(int icnt = AppConstants.ApplicationInfo.BaseYear; icnt <= DatabaseStatistics.GetStartYear(); icnt++)
		{
			CboPeriod1.Items.Add(icnt);
		}
		CboPeriod1.Text = DatabaseStatistics.GetStartYear().ToString();

		CboFrom.Items.Clear();
		for(int icnt = 1; icnt <= 12; icnt++)
		{
			CboFrom.Items.Add(DateTimeHelper.MonthName(icnt));
		}
		CboFrom.SelectedIndex = DatabaseStatistics.GetStartMonth() - 1;

		CboPeriod2.Items.Clear();
		for(int icnt = AppConstants.ApplicationInfo.BaseYear; icnt <= DatabaseStatistics.GetCurrentYear(); icnt++)
		{
			CboPeriod2.Items.Add(icnt);
		}
		CboPeriod2.Text = DatabaseStatistics.GetCurrentYear().ToString();

		CboTo.Items.Clear();
		for(int icnt = 1; icnt <= 12; icnt++)
		{
			CboTo.Items.Add(DateTimeHelper.MonthName(icnt));
		}
		CboTo.SelectedIndex = DatabaseStatistics.GetCurrentMonth() - 1;
	}

	/// <summary>
	/// Indices 0 to 3 search by typed text, 4 by a unit picked from CboDivision, and 5 to 7 by a
	/// target chosen through BtnEmployee. Every switch clears the grid so old results never sit
	/// beside new criteria.
	/// </summary>
	private void CboField_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		if (CboField.SelectedIndex == 4)
		{
			CboDivision.Visible		= true;
			TxtSearch.Visible		= false;
			TxtEmployee.Visible		= false;
			BtnEmployee.Visible		= false;

			CboDivision_Generate();
		}
		else if (CboField.SelectedIndex == 5)
		{
			CboDivision.Visible		= false;
			TxtSearch.Visible		= false;
			TxtEmployee.Visible		= true;
			BtnEmployee.Visible		= true;
			TxtEmployee.Text		= string.Empty;
			// Dropping the previous pick forces a new choice through the picker, because
			// validation rejects indices 5 to 7 while selection is null.
			selection				= null;
		}
		else if (CboField.SelectedIndex == 6)
		{
			CboDivision.Visible		= false;
			TxtSearch.Visible		= false;
			TxtEmployee.Visible		= true;
			BtnEmployee.Visible		= true;
			TxtEmployee.Text		= string.Empty;
			selection				= null;
		}
		else if (CboField.SelectedIndex == 7)
		{
			CboDivision.Visible		= false;
			TxtSearch.Visible		= false;
			TxtEmployee.Visible		= true;
			BtnEmployee.Visible		= true;
			TxtEmployee.Text		= string.Empty;
			selection				= null;
		}
		else
		{
			CboDivision.Visible		= false;
			TxtSearch.Visible		= true;
			TxtEmployee.Visible		= false;
			BtnEmployee.Visible		= false;
			TxtSearch.Text			= string.Empty;
		}
		gridController.Clear();
	}

	/// <summary>
	/// Fills CboDivision from a year-specific query, with value = column 0 as an int and text =
	/// column 1. It is called only from the year handler when the search field is index 6.
	/// CboDivision_Generate has the same shape but uses a different query.
	/// </summary>
	private void CboUnit_Generate()
	{
		try
		{
			string	year	 = CboYear.Text;
			string	strOrder = StringResources.Get(206025051);
			strOrder		= string.Format(strOrder, EscapeValue(year));
			DataTable tabel	= MySqlHelper.QueryTable(strOrder);
			CboDivision.Items.Clear();

			foreach(DataRow dRow in tabel.Rows)
			{
				ComboItem item = new ComboItem();
				item.SetValue(Convert.ToInt32(dRow[0]));
				item.SetText(Convert.ToString(dRow[1]));
				CboDivision.Items.Add(item);
			}

			if(CboDivision.Items.Count > 0)	
				CboDivision.SelectedIndex = 0;
		}
		catch(Exception exc)
		{
			MessageDialogs.ShowError(exc.Message);
			Logger.WriteLogWithException(StringResources.Get(206025195), exc.Message, exc);
		}
	}

	private void CboDivision_Generate()
	{
		try
		{
			string	year	 = CboYear.Text;
			string	strOrder = StringResources.Get(206024716);
			strOrder		= string.Format(strOrder, EscapeValue(year));
			DataTable tabel	= MySqlHelper.QueryTable(strOrder);
			CboDivision.Items.Clear();

			foreach(DataRow dRow in tabel.Rows)
			{
				ComboItem item = new ComboItem();
				item.SetValue(Convert.ToInt32(dRow[0]));
				item.SetText(Convert.ToString(dRow[1]));
				CboDivision.Items.Add(item);
			}

			if(CboDivision.Items.Count > 0)	
				CboDivision.SelectedIndex = 0;
		}
		catch(Exception exc)
		{
			MessageDialogs.ShowError(exc.Message);
			Logger.WriteLogWithException(StringResources.Get(206024861), exc.Message, exc);
		}
	}

	private void CboYear_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		// The flag keeps the CboDivision and CboSubCat1 reloads below from firing their own
		// handlers. The grid is cleared once here instead.
		flag = true;

		gridController.Clear();

		if (CboField.SelectedIndex == 4)
			CboDivision_Generate();
		else if (CboField.SelectedIndex == 6)
			CboUnit_Generate();

		CboSubCat1_Generate();

		flag = false;
	}

	private void CboDivision_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		gridController.Clear();
	}

	private void CboCat_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		gridController.Clear();
	}

	private void CboSubCat1_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		gridController.Clear();
	}

	private void CboFrom_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		gridController.Clear();
	}

	private void CboPeriod1_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		gridController.Clear();
	}

	private void CboTo_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		gridController.Clear();
	}

	private void CboPeriod2_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (flag)
			return;

		gridController.Clear();
	}

	/// <summary>
	/// Checks the input needed by the current search field before a search runs. For indices 0 to 3
	/// the trimmed text needs at least 3 characters; for example, "ab " trims to "ab" (length 2)
	/// and is refused. Index 4 needs at least one loaded unit, and indices 5 to 7 need a selection.
	/// Other indices pass.
	/// </summary>
	private bool _CheckEmployee_Validate()
	{
		if(CboField.SelectedIndex < 4)
		{
			if(TxtSearch.Text.Trim().Length < 3)
			{
				MessageDialogs.ShowWarning("Kata Kunci Pencarian masih kurang dari 3 karakter");
				TxtSearch.Focus();
				return false;
			}
		}
		else if(CboField.SelectedIndex == 4)
		{
			if(CboDivision.Items.Count == 0)
			{
				MessageDialogs.ShowWarning("Data Unit Kerja pada SKPD yang dipilih tidak ditemukan");
				CboDivision.Focus();
				return false;
			}
		}
		else if(CboField.SelectedIndex == 5)
		{
			if(selection == null)
			{
				MessageDialogs.ShowWarning("Silahkan tentukan Pegawai yang akan dicari");
				TxtEmployee.Focus();
				return false;
			}
		}
		else if(CboField.SelectedIndex == 6)
		{
			if(selection == null)
			{
				MessageDialogs.ShowWarning("Silahkan tentukan Pangkat & Golongan yang akan dicari");
				TxtEmployee.Focus();
				return false;
			}
		}
		else if(CboField.SelectedIndex == 7)
		{
			if(selection == null)
			{
				MessageDialogs.ShowWarning("Silahkan tentukan Jabatan yang akan dicari");
				TxtEmployee.Focus();
				return false;
			}
		}
		return true;
	}

	private static string EscapeValue(string value)
	{
		// Null passes through unchanged; any other value goes through MySqlHelper.EscapeString
		// before being inserted into query text.
		return value == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
	}

	/// <summary>
	/// Builds and runs the search, then enriches each result row and binds dtbl. flagMessage is
	/// true only from the search button, so refreshes after edit or delete stay silent when nothing
	/// is found. Any exception is shown and logged, and the connection is closed in finally.
	/// </summary>
	private void DgView_Generate(bool flagMessage)
	{
		MySqlConnection	myConn = null;
		try
		{
			myConn		= new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
			myConn.Open();
			MySqlCommand		myComm		= new MySqlCommand();
			myComm.Connection				= myConn;
			MySqlDataAdapter	myAdapter	= new MySqlDataAdapter();
			myAdapter.SelectCommand			= myComm;
			// These are the same filter values BtnEmployee_Click passes to the picker. Months come
			// back from the combo indices by adding 1.
			string search	= ((ComboItem)CboYear.SelectedItem).GetValue().ToString();
			string category	= ((ComboItem)CboCat.SelectedItem).GetValue().ToString();
			int source		= Convert.ToInt32(((ComboItem)CboSubCat1.SelectedItem).GetValue());
			int from		= CboFrom.SelectedIndex + 1;
			int year1		= Convert.ToInt32(CboPeriod1.Text);
			int to			= CboTo.SelectedIndex + 1;
			int year2		= Convert.ToInt32(CboPeriod2.Text);

			string strOrder = string.Empty;
			// The base template depends on the search field. For indices 5 to 7 it is first filled
			// with three pieces chosen by selection.Type plus the escaped selection value, and
			// then a shared resource suffix is appended.
			if (CboField.SelectedIndex < 4)
			{
				strOrder = StringResources.Get(206016431);
			}
			else if (CboField.SelectedIndex == 4)
			{
				strOrder = StringResources.Get(206015751);
			}
			else if (CboField.SelectedIndex == 5)
			{
				strOrder = StringResources.Get(206015606);
				if (selection.Type == StringResources.Get(206015376))
					strOrder = string.Format(strOrder, StringResources.Get(206015386), StringResources.Get(206015419), EscapeValue(selection.Value));
				else if (selection.Type == StringResources.Get(206015430))
					strOrder = string.Format(strOrder, StringResources.Get(206015386), StringResources.Get(206015440), EscapeValue(selection.Value));
				else if (selection.Type == StringResources.Get(206015454))
					strOrder = string.Format(strOrder, StringResources.Get(206015466), StringResources.Get(206014986), EscapeValue(selection.Value));
				else if (selection.Type == StringResources.Get(206015005))
					strOrder = string.Format(strOrder, StringResources.Get(206015012), StringResources.Get(206015419), EscapeValue(selection.Value));
				strOrder += StringResources.Get(206015043);
			}
			else if (CboField.SelectedIndex == 6)
			{
				strOrder = StringResources.Get(206015224);
				if (selection.Type == StringResources.Get(206015376))
					strOrder = string.Format(strOrder, StringResources.Get(206014485), StringResources.Get(206015419), EscapeValue(selection.Value));
				else if (selection.Type == StringResources.Get(206015430))
					strOrder = string.Format(strOrder, StringResources.Get(206014485), StringResources.Get(206015440), EscapeValue(selection.Value));
				else if (selection.Type == StringResources.Get(206015454))
					strOrder = string.Format(strOrder, StringResources.Get(206014485), StringResources.Get(206014986), EscapeValue(selection.Value));
				else if (selection.Type == StringResources.Get(206014513))
					strOrder = string.Format(strOrder, StringResources.Get(206014485), StringResources.Get(206014525), EscapeValue(selection.Value));
				strOrder += StringResources.Get(206015043);
			}
			else if (CboField.SelectedIndex == 7)
			{
				strOrder = StringResources.Get(206014538);
				if (selection.Type == StringResources.Get(206014311))
					strOrder = string.Format(strOrder, StringResources.Get(206014320), StringResources.Get(206015419), EscapeValue(selection.Value));
				else if (selection.Type == StringResources.Get(206015454))
					strOrder = string.Format(strOrder, StringResources.Get(206014352), StringResources.Get(206014986), EscapeValue(selection.Value));
				else if (selection.Type == StringResources.Get(206015005))
					strOrder = string.Format(strOrder, StringResources.Get(206014387), StringResources.Get(206015419), EscapeValue(selection.Value));
				strOrder += StringResources.Get(206015043);
			}

			// Clauses are appended to a resource prefix: category unless the "all" marker is
			// selected, source unless it is 0, then the trimmed, escaped text clause for field
			// indices 0 to 3, or the selected unit value for index 4.
			string strFilter = StringResources.Get(206014417);
			if (!category.Equals(StringResources.Get(206025265)))
				strFilter = strFilter + StringResources.Get(206014425) + EscapeValue(category) + StringResources.Get(206014446);
			if (source != 0)
				strFilter = string.Concat(strFilter, StringResources.Get(206014454), source);

			if     (CboField.SelectedIndex == 0) 
				strFilter = strFilter + StringResources.Get(206013971) + EscapeValue(TxtSearch.Text.Trim()) + StringResources.Get(206013998);
			else if(CboField.SelectedIndex == 1)  
				strFilter = strFilter + StringResources.Get(206014009) + EscapeValue(TxtSearch.Text.Trim()) + StringResources.Get(206013998);
			else if(CboField.SelectedIndex == 2) 
				strFilter = strFilter + StringResources.Get(206014034) + EscapeValue(TxtSearch.Text.Trim()) + StringResources.Get(206013998);
			else if(CboField.SelectedIndex == 3) 
				strFilter = strFilter + StringResources.Get(206014067) + EscapeValue(TxtSearch.Text.Trim()) + StringResources.Get(206013998);
			else if(CboField.SelectedIndex == 4) 
				strFilter = string.Concat(strFilter, StringResources.Get(206014099), ((ComboItem)CboDivision.SelectedItem).GetValue());

			// Final fill: {0} year tag, {1} from-month, {2} from-year, {3} to-month, {4} to-year,
			// {5} the filter text.
			strOrder		= string.Format(strOrder, EscapeValue(search), from, year1, to, year2, strFilter);
			myAdapter.SelectCommand.CommandText = strOrder;
			DataTable tabel			= new DataTable();
			myAdapter.Fill(tabel);
			// The grid is cleared before the empty check, so a search with no hits leaves an empty
			// grid rather than stale rows.
			gridController.Clear();
			if(tabel.Rows.Count == 0)
			{
				if(flagMessage) MessageDialogs.ShowInformation("Tidak ditemukan Pegawai sesuai dengan kriteria pencarian yang ditentukan");
				return;
			}
			dtbl.Rows.Clear();
			// Every row costs four more queries on the shared command: type "2" gives 1 target, 2
			// detail and 1 count queries, and any other type gives 2, 1 and 1. So 10 hits means 1
			// + 4 × 10 = 41 queries.
			foreach(DataRow dRow in tabel.Rows)
			{
				int	letterId			= Convert.ToInt32(dRow[StringResources.Get(206026473)]);
				string letterType		= Convert.ToString(dRow[StringResources.Get(206026007)]);
				string strTarget		= GetTargetText(letterId, letterType, ref myComm);
				string strDetail		= GetDetailText(letterId, letterType, ref myComm);
				int itemCount			= this.GetItemCount(letterId, ref myComm);
				DataRow newRow			= dtbl.NewRow();
				newRow[StringResources.Get(206026473)] = dRow[StringResources.Get(206026473)];
				newRow[StringResources.Get(206025993)] = dRow[StringResources.Get(206025993)];
				// Only "2" displays as "Masuk"; every other type value displays as "Keluar".
				newRow[StringResources.Get(206026007)] = letterType.Equals("2") ? "Masuk" : "Keluar";
				newRow[StringResources.Get(206026019)] = dRow[StringResources.Get(206026019)];
				newRow[StringResources.Get(206026032)] = dRow[StringResources.Get(206026032)];
				newRow[StringResources.Get(206026044)] = dRow[StringResources.Get(206026044)];
				newRow[StringResources.Get(206026058)] = itemCount;
				newRow[StringResources.Get(206026073)] = strTarget;
				newRow[StringResources.Get(206026084)] = strDetail;
				// The three button columns get their own resource text as cell value.
				newRow[StringResources.Get(206026099)] = StringResources.Get(206026099);
				newRow[StringResources.Get(206026110)] = StringResources.Get(206026110);
				newRow[StringResources.Get(206026123)] = StringResources.Get(206026123);
				dtbl.Rows.Add(newRow);
			}
			gridController.Bind(dtbl);
		}
		catch(Exception exc)
		{
			MessageDialogs.ShowError(exc.Message);
			Logger.WriteLogWithException(StringResources.Get(206014152), exc.Message, exc);
		}
		finally
		{
			if(myConn != null)
			{
				myConn.Close();
			}
		}
	}

	private void BtnSearch_Click(object sender, System.EventArgs e)
	{
		if(!_CheckEmployee_Validate())
			return;
		DgView_Generate(true);
	}

	/// <summary>
	/// For type "2", the result is the first column of the first row of one query, or empty if
	/// there is no row. Otherwise the rows of two queries are joined with a resource separator
	/// placed only between values; for example, rows "A","B" then "C" give "A", separator, "B",
	/// separator, "C". Each reader is closed before the command runs again, since the connection
	/// allows only one open reader at a time.
	/// </summary>
	private static string GetTargetText(int letterId, string letterType, ref MySqlCommand myComm)
	{
		string	strOrder;
		string	strResult = string.Empty;

		if(letterType.Equals("2"))
		{
			strOrder = StringResources.Get(206014197);
			strOrder = string.Format(strOrder, letterId);
			myComm.CommandText	= strOrder;
			MySqlDataReader dbReader	= myComm.ExecuteReader();
			if(dbReader.Read())
			{
				strResult = Convert.ToString(dbReader[0]);
			}
			dbReader.Close();
		}
		else
		{
			strOrder = StringResources.Get(206013842);
			strOrder = string.Format(strOrder, letterId);
			myComm.CommandText = strOrder;
			MySqlDataReader dbReader = myComm.ExecuteReader();
			while(dbReader.Read())
			{
				if(!strResult.Equals(string.Empty))
				{
					strResult += StringResources.Get(206022293);
				}
				strResult += Convert.ToString(dbReader[0]);
			}
			dbReader.Close();

			strOrder = StringResources.Get(206013568);
			strOrder = string.Format(strOrder, letterId);
			myComm.CommandText = strOrder;
			dbReader = myComm.ExecuteReader();
			while(dbReader.Read())
			{
				if(!strResult.Equals(string.Empty))
				{
					strResult += StringResources.Get(206022293);
				}
				strResult += Convert.ToString(dbReader[0]);
			}
			dbReader.Close();
		}

		return strResult;
	}

	/// <summary>
	/// Same joining rule as GetTargetText, with the branches swapped: type "2" joins the rows of
	/// two queries, and any other type joins the rows of one.
	/// </summary>
	private static string GetDetailText(int letterId, string letterType, ref MySqlCommand myComm)
	{
		string strOrder;
		string strResult = string.Empty;

		if(letterType.Equals("2"))
		{
			strOrder = StringResources.Get(206013239);
			strOrder = string.Format(strOrder, letterId);
			myComm.CommandText = strOrder;
			MySqlDataReader dbReader = myComm.ExecuteReader();
			while(dbReader.Read())
			{
				if(!strResult.Equals(string.Empty))
				{
					strResult += StringResources.Get(206022293);
				}
				strResult += Convert.ToString(dbReader[0]);
			}
			dbReader.Close();

			strOrder = StringResources.Get(206012968);
			strOrder = string.Format(strOrder, letterId);
			myComm.CommandText = strOrder;
			dbReader = myComm.ExecuteReader();
			while(dbReader.Read())
			{
				if(!strResult.Equals(string.Empty))
				{
					strResult += StringResources.Get(206022293);
				}
				strResult += Convert.ToString(dbReader[0]);
			}
			dbReader.Close();
		}
		else
		{
			strOrder = StringResources.Get(206013152);
			strOrder = string.Format(strOrder, letterId);
			myComm.CommandText = strOrder;
			MySqlDataReader dbReader = myComm.ExecuteReader();
			while(dbReader.Read())
			{
				if(!strResult.Equals(string.Empty))
				{
					strResult += StringResources.Get(206022293);
				}
				strResult += Convert.ToString(dbReader[0]);
			}
			dbReader.Close();
		}

		return strResult;
	}

	private int GetItemCount(int letterId, ref MySqlCommand myComm)
	{
		string strOrder;

		strOrder				= StringResources.Get(206012460);
		strOrder				= string.Format(strOrder, letterId);
		myComm.CommandText		= strOrder;
		// The scalar result of the formatted count query, converted to int, fills the seventh dtbl
		// column.
		return Convert.ToInt32(myComm.ExecuteScalar());
	}

	private void BtnEmployee_Click(object sender, System.EventArgs e)
	{
		// Opens the picker modally with the current field index and the same year, source and
		// period values the search uses, so the choices it offers can match the active filters.
		PickerForm pickerForm = new PickerForm(this, CboField.SelectedIndex, CboYear.Text, Convert.ToInt32(((ComboItem)CboSubCat1.SelectedItem).GetValue()), CboFrom.SelectedIndex + 1, Convert.ToInt32(CboPeriod1.Text), CboTo.SelectedIndex + 1, Convert.ToInt32(CboPeriod2.Text));
		pickerForm.ShowDialog();
	}

	/// <summary>
	/// The only member here that makes selection non-null. It clears the grid, shows the display
	/// text and, under the flag, moves CboCat to match the kind: 5 selects index 1 (value "2"),
	/// while 6 and 7 select index 2 (value "1"). Any other kind leaves the category unchanged.
	/// </summary>
	public void SelectTarget(int kind, string type, string value, string display)
	{
		TargetSelection target	= new TargetSelection();
		target.Kind				= kind;
		target.Type				= type;
		target.Value			= value;
		target.Display			= display;
		this.selection			= target;
		gridController.Clear();
		TxtEmployee.Text		= display;

		flag = true;
		if(kind == 5) 
		{
			CboCat.SelectedIndex	= 1;
		}
		else if(kind == 6) 
		{
			CboCat.SelectedIndex	= 2;
		}
		else if(kind == 7) 
		{
			CboCat.SelectedIndex	= 2;
		}
		flag = false;
	}

	private void PbEmployee_Click(object sender, System.EventArgs e)
	{
		flag = true;
		// Clears grid rows directly and reloads the source list under the flag, so the reload's
		// index change does not run its handler.
		DgView.Rows.Clear();
		CboSubCat1_Generate();
		flag = false;
	}
	
	private void LnkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			// Takes grid columns 1 through 8 and pairs them with eight header texts in the order
			// the text columns were added in DgView_Initialize. An empty table exports nothing.
			int[]		pars	= {1, 2, 3, 4, 5, 6, 7, 8};
			DataTable	tabel	= gridController.GetTable(pars);
			if(tabel.Rows.Count == 0) return;

			string[] columnHeader = new string[8];
			columnHeader[0] = "No";
			columnHeader[1] = "Nama";
			columnHeader[2] = "Dari SKPD";
			columnHeader[3] = "Tanggal Surat";
			columnHeader[4] = "Semua (Tgl Surat / Tujuan)";
			columnHeader[5] = "SKPD";
			columnHeader[6] = "PHL";
			columnHeader[7] = "THT";

			ReportExporter.Export(columnHeader, tabel);
		}
		catch(Exception exc)
		{
			ErrorReporter.LogErrorAndReport(StringResources.Get(206012589), exc.Message, exc);
		}
	}

	/// <summary>
	/// A picked search target. Type is compared with resource strings in DgView_Generate to choose
	/// query pieces, Value is escaped into the query, Display is shown in TxtEmployee, and Kind
	/// drives the CboCat choice in SelectTarget.
	/// </summary>
	private sealed class TargetSelection
	{
		public int		Kind;
		public string	Type;
		public string	Value;
		public string	Display;
	}
}
