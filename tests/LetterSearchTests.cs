using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using static Ui;

/// <summary>
/// Job L5: the letter search (ReportForm) behind the login, its grid, the target picker, the page
/// gallery and the export. The search, unit and gallery SQL is hidden, so those steps fail the way
/// the forms handle it; rows and pages are put in below that step.
/// </summary>
public class LetterSearchTests : IDisposable
{
    /// <summary>
    /// Text of every message box seen, in the order shown; tests assert by index, so a stray box
    /// shifts every later one.
    /// </summary>
    private readonly List<string> boxes = new List<string>();
    /// <summary>
    /// A WinForms timer ticks on the UI thread only while messages are pumped, so both timers also
    /// run inside the modal loops of message boxes and file dialogs.
    /// </summary>
    private readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 50 };
    private readonly System.Windows.Forms.Timer filler = new System.Windows.Forms.Timer { Interval = 50 };
    /// <summary>
    /// Cancel unless a test sets OK, so a confirmation is declined by default.
    /// </summary>
    private DialogResult answer = DialogResult.Cancel;
    /// <summary>
    /// One-shot file name for the next file dialog; it is cleared once typed.
    /// </summary>
    private string saveAs;
    private MainForm main;

    public LetterSearchTests()
    {
        // Every message box is recorded and answered; the next file dialog gets saveAs. Two timers, so
        // a message box the file dialog raises while its Save click runs is answered too.
        answerer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                {
                    boxes.Add(Get<string>(f, "msgbox_text"));
                    // Setting DialogResult on a modal form ends its modal loop, which answers the
                    // box.
                    f.DialogResult = answer;
                }
            }
        };
        filler.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name == "DialogForm" && f.Visible)
                {
                    if (saveAs == null)
                    {
                        // Still open after its file was given (a message box refused it): give up.
                        f.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    List<Control> all = Flatten(f).ToList();
                    // The file name box is the editable ComboBox of exactly that type; the exact
                    // type check skips derived combo boxes.
                    all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = saveAs;
                    // Cleared before Save is clicked: a message box raised by the click runs its
                    // own modal loop, in which this timer ticks again and would otherwise retype
                    // the name.
                    saveAs = null;
                    // The ampersand marks the mnemonic, so it is stripped before comparing.
                    all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                }
            }
        };
        answerer.Start();
        filler.Start();
    }

    public void Dispose()
    {
        if (main != null)
        {
            // OK so that any confirmation raised while the main window closes is accepted.
            answer = DialogResult.OK;
            main.Close();
            // Lets the close finish while the timers are still answering.
            Pump(200);
        }
        answerer.Stop();
        filler.Stop();
    }

    private static IEnumerable<Control> Flatten(Control c)
    {
        foreach (Control child in c.Controls)
        {
            yield return child;
            foreach (Control d in Flatten(child)) yield return d;
        }
    }

    private static string TempFile(string name)
    {
        // A fresh random folder per call lets fixed file names repeat without clashing with
        // earlier runs.
        string dir = Path.Combine(Path.GetTempPath(), "l5" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, name);
    }

    // What LoginDialog does on success, against this machine's MariaDB; then the Report button.
    // The statistics query is hidden, so the period it would give (1/2023 to 12/2024) is set here.
    private ReportForm OpenSearch(int level)
    {
        UseThisMachine();
        // Static non-public fields, set before MainForm exists, give the period January 2023 to
        // December 2024.
        foreach (var s in new[] { Tuple.Create("_startYear", 2023), Tuple.Create("_startMonth", 1), Tuple.Create("_currentYear", 2024), Tuple.Create("_currentMonth", 12) })
            typeof(DatabaseStatistics).GetField(s.Item1, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, s.Item2);
        main = new MainForm();
        main.Show();
        Pump(300);
        main.StartSession(1, "user", "Staff", level, "2023", new List<string> { "2023", "2024" });
        main.Reconnect();
        Call(main, "reportButton_Click", main, EventArgs.Empty);
        Pump(300);
        // Drops boxes raised while opening, so boxes[0] is the test's own first box.
        boxes.Clear();
        return Get<ReportForm>(main, "reportForm");
    }

    [Fact]
    public void GridCopiesRowsByPositionAndCallsTheColumnHandler()
    {
        using (Form form = new Form())
        {
            RecordGrid grid = new RecordGrid { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            GridController controller = new GridController(grid, false, false);
            controller.Initialize();
            controller.AddColumn("Name", 80, true);
            controller.AddCheckColumn("On", 40, false);
            controller.AddButtonColumn("Go", 40);
            int clicked = -1;
            // Table columns land in grid columns by position: the checkbox in cell 2 and the
            // button in cell 3, with id in cell 0.
            controller.SetColumnHandler(3, (row, r) => clicked = Convert.ToInt32(r.Cells[0].Value));
            form.Show();

            DataTable table = new DataTable();
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("x");
            table.Columns.Add("y", typeof(bool));
            table.Columns.Add("z");
            table.Rows.Add(7, "first", true, "go");
            table.Rows.Add(9, "second", false, "go");
            controller.Bind(table);
            // A click on row 1's button: the handler reads id 9 from cell 0.
            Call(grid, "OnCellContentClick", new DataGridViewCellEventArgs(3, 1));

            Assert.Equal(9, clicked);
            Assert.IsType<DataGridViewCheckBoxCell>(grid.Rows[0].Cells[2]);
            // Columns are taken in the order given, 1 then 0, and come back as text ("7", not 7).
            DataTable picked = controller.GetTable(new[] { 1, 0 });
            Assert.Equal(new object[] { "first", "7" }, picked.Rows[0].ItemArray);
            Assert.Equal(2, picked.Rows.Count);
        }
    }

    [Fact]
    public void SearchFillsItsChoicesShowsTheFieldInputsAndValidates()
    {
        ReportForm report = OpenSearch(0);
        ComboBox cat = Get<ComboBox>(report, "CboCat"), year = Get<ComboBox>(report, "CboYear"), field = Get<ComboBox>(report, "CboField");
        Assert.Equal(new[] { "206025275", "Masuk", "Keluar" }, cat.Items.Cast<object>().Select(i => i.ToString()));
        Assert.Equal(new[] { "2023", "2024" }, year.Items.Cast<object>().Select(i => i.ToString()));
        Assert.Equal(8, field.Items.Count);

        // Field 6 takes its value from the employee button, not the text box, which is hidden.
        field.SelectedIndex = 6;
        Assert.True(Get<Control>(report, "BtnEmployee").Visible);
        Assert.False(Get<Control>(report, "TxtSearch").Visible);
        // Nothing picked yet, so this search is refused (boxes[0]).
        Call(report, "BtnSearch_Click", report, EventArgs.Empty);
        field.SelectedIndex = 0;
        // Field 0 with empty text is refused as shorter than 3 characters (boxes[1]).
        Call(report, "BtnSearch_Click", report, EventArgs.Empty);
        // With a unit chosen the search reaches its hidden SQL, whose failure is shown.
        ComboItem all = new ComboItem();
        all.SetText("SEMUA");
        all.SetValue(0);
        Get<ComboBox>(report, "CboSubCat1").Items.Add(all);
        Get<ComboBox>(report, "CboSubCat1").SelectedIndex = 0;
        Get<Control>(report, "TxtSearch").Text = "surat";
        Call(report, "BtnSearch_Click", report, EventArgs.Empty);

        Assert.Equal("Silahkan tentukan Pangkat & Golongan yang akan dicari", boxes[0]);
        Assert.Equal("Kata Kunci Pencarian masih kurang dari 3 karakter", boxes[1]);
        Assert.Contains("SQL syntax", boxes[2]);
    }

    [Fact]
    public void PickerShowsItsTabsAndHandsTheChoiceBack()
    {
        ReportForm report = OpenSearch(0);
        Get<ComboBox>(report, "CboField").SelectedIndex = 5;
        PickerForm picker = new PickerForm(report, 5, "2023", 0, 1, 2023, 12, 2023);
        picker.Show();
        Pump(200);
        TabControl tabs = Get<TabControl>(picker, "tabControl1");
        Assert.Equal(3, tabs.TabPages.Count);
        Assert.Contains("SQL syntax", boxes.Single());

        ListBox list = Get<ListBox>(picker, "listBox1");
        ComboItem item = new ComboItem();
        item.SetValue(42);
        item.SetText("Dinas Pendidikan");
        list.Items.Add(item);
        list.SelectedIndex = 0;
        // The double click passes item 42 back, sets category index 1 and disposes the picker.
        Call(picker, "ListBox1_DoubleClick", list, EventArgs.Empty);

        Assert.True(picker.IsDisposed);
        Assert.Equal("Dinas Pendidikan", Get<Control>(report, "TxtEmployee").Text);
        Assert.Equal(1, Get<ComboBox>(report, "CboCat").SelectedIndex);
        Assert.Equal("42", Get<object>(Get<object>(report, "selection"), "Value"));
    }

    [Fact]
    public void GallerySavesOnePageAndAllPagesAsAZip()
    {
        UseThisMachine();
        ImageGalleryForm gallery = new ImageGalleryForm();
        gallery.SetSelectedRecord(5);
        Assert.Contains("SQL syntax", boxes.Single());
        // Two pages as the hidden image query would have buffered them.
        Type itemType = typeof(ImageGalleryForm).GetNestedType("ImageItem", BindingFlags.NonPublic);
        System.Collections.IList list = Get<System.Collections.IList>(gallery, "_images");
        for (int i = 0; i < 2; i++)
        {
            object item = Activator.CreateInstance(itemType, true);
            // Widths 3000 and 3001 tell the pages apart; page 1 is shown at full size first.
            itemType.GetField("Picture").SetValue(item, new Bitmap(3000 + i, 2000));
            itemType.GetField("Caption").SetValue(item, "page " + i);
            list.Add(item);
        }
        Get<Control>(gallery, "txTOA").Text = "Old Seal";
        gallery.Show();
        Call(gallery, "ShowImageRow", 1);
        PictureBox picture = Get<PictureBox>(gallery, "picImage");
        Assert.Equal(new Size(3001, 2000), picture.Size);
        Get<ComboBox>(gallery, "cbSize").SelectedIndex = 1;
        // Size index 1 fits the picture to the viewer panel, 40 to 41 px narrower than the panel.
        Assert.InRange(picture.Width, Get<Control>(gallery, "pnImageViewer").Width - 41, Get<Control>(gallery, "pnImageViewer").Width - 40);

        string jpg = TempFile("page.jpg"), zip = TempFile("all.evnedor");
        saveAs = jpg;
        Call(gallery, "SaveImage");
        saveAs = zip;
        Call(gallery, "SaveAllImages");
        gallery.Close();

        Assert.Equal(ImageFormat(jpg), System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
        using (ZipFile archive = new ZipFile(zip))
        {
            Assert.Equal(new[] { "jibasimg00000.jpg", "jibasimg00001.jpg" }, archive.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n));
        }
        // Writing the zip leaves no "jibask*" working folder behind.
        Assert.Empty(Directory.GetDirectories(AppConstants.Paths.applicationFolder, "jibask*"));
    }

    private static Guid ImageFormat(string file)
    {
        using (Image image = Image.FromFile(file)) return image.RawFormat.Guid;
    }

    [Fact]
    public void DeleteIsRefusedForRankTwo()
    {
        ReportForm report = OpenSearch(2);
        GridController grid = Get<GridController>(report, "gridController");
        DataTable table = new DataTable();
        // 12 columns so that column 11, the one clicked below, exists; the cells left out are
        // null.
        for (int i = 0; i < 12; i++) table.Columns.Add("c" + i);
        table.Rows.Add("3", "2023-01-02", "Masuk");
        grid.Bind(table);
        RecordGrid view = Get<RecordGrid>(report, "DgView");

        // OK would accept a delete confirmation; at rank 2 only the refusal box appears and the
        // row stays.
        answer = DialogResult.OK;
        Call(view, "OnCellContentClick", new DataGridViewCellEventArgs(11, 0));

        Assert.Equal(new[] { "206022921" }, boxes);
        Assert.Equal(1, view.Rows.Count);
    }

    [Fact]
    public void ExportWritesTheChosenGridColumnsUnderTheirHeaders()
    {
        ReportForm report = OpenSearch(0);
        DataTable table = new DataTable();
        for (int i = 0; i < 12; i++) table.Columns.Add("c" + i);
        // Of the 12 columns, column 0 is not exported, and lines start with the date; the empty
        // last value still leaves a trailing tab.
        table.Rows.Add("3", "02/01/2023", "Masuk", "Dinas", "001/2023", "Undangan", "2", "Kepala", "rapat");
        table.Rows.Add("4", "05/01/2023", "Keluar", "Dinas", "002/2023", "Laporan", "1", "Bupati", "");
        Get<GridController>(report, "gridController").Bind(table);

        string file = TempFile("result.txt");
        saveAs = file;
        Call(report, "LnkHelp_LinkClicked", report, new LinkLabelLinkClickedEventArgs(null));

        string[] lines = File.ReadAllLines(file);
        Assert.Equal(3, lines.Length);
        Assert.Equal("No\tNama\tDari SKPD\tTanggal Surat\tSemua (Tgl Surat / Tujuan)\tSKPD\tPHL\tTHT", lines[0]);
        Assert.Equal("02/01/2023\tMasuk\tDinas\t001/2023\tUndangan\t2\tKepala\trapat", lines[1]);
        Assert.Equal("05/01/2023\tKeluar\tDinas\t002/2023\tLaporan\t1\tBupati\t", lines[2]);
    }
}
