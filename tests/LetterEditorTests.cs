using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

/// <summary>
/// Answers every message box (recording its text) and hands each modal dialog of a registered type
/// to its handler, from a timer that keeps running inside the modal loops.
/// </summary>
sealed class EditorModals : IDisposable
{
    public readonly List<string> Messages = new List<string>();
    public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
    public readonly Dictionary<string, Action<Form>> Handlers = new Dictionary<string, Action<Form>>();
    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
    private readonly HashSet<Form> handled = new HashSet<Form>();

    public EditorModals()
    {
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                Action<Form> handler;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(Convert.ToString(text.GetValue(form)));
                    form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                    return;
                }
                if (form.Visible && !handled.Contains(form) && Handlers.TryGetValue(form.GetType().Name, out handler))
                {
                    handled.Add(form);
                    form.BeginInvoke((MethodInvoker)(() => handler(form)));
                    return;
                }
            }
        };
        timer.Start();
    }

    public void Dispose()
    {
        timer.Dispose();
    }
}

/// <summary>
/// Job L4: the letter editor and its dialogs, behind the login (StartSession + Reconnect).
/// </summary>
public class LetterEditorTests : IDisposable
{
    private const string Scanner = "{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}\\0000";
    private readonly EditorModals modals = new EditorModals();
    private readonly MainForm form;
    private RecordEditorForm editor;

    public LetterEditorTests()
    {
        AppConstants.DbSettings.connectionPart1 = "tester";
        AppConstants.DbSettings.connectionPart2 = "3306";
        AppConstants.DbSettings.connectionPart3 = "127.0.0.1";
        AppConstants.DbSettings.connectionPart4 = "tester";
        ScannerConfig.defaultScanName = Scanner;
        ScannerConfig.scanner = null;
        ConfigFile.SaveConfig();
        form = new MainForm();
        form.Show();
        Application.DoEvents();
        Login(1);
    }

    public void Dispose()
    {
        modals.Answers.Clear();
        form.Close();
        modals.Dispose();
        File.Delete(Path.Combine(AppConstants.Paths.applicationFolder, StringResources.bin(206011561)));
    }

    private void Login(int rank)
    {
        form.StartSession(1, "clerk", "archive", rank, "2024", new List<string> { "2024" });
        form.Reconnect();
        // The server date comes from the hidden statistics query: set as that query would.
        foreach (var stat in new[] { Tuple.Create(1, 10), Tuple.Create(2, 2), Tuple.Create(3, 2024) })
            typeof(DatabaseStatistics).GetField("_statistic" + stat.Item1, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, stat.Item2);
        modals.Messages.Clear();
    }

    private static void Pump(int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    private static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
    }

    private static void Call(object owner, string method, params object[] args)
    {
        owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
    }

    private void Click(string handler)
    {
        Call(editor, handler, null, EventArgs.Empty);
        Pump(100);
    }

    private void OpenEditor()
    {
        typeof(RibbonButton).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<RibbonButton>(form, "editorButton"), null);
        editor = form.MdiChildren.OfType<RecordEditorForm>().Single(f => !f.IsDisposed);
        Pump(100);
    }

    private static string PictureFile(int width, int height)
    {
        string file = Path.Combine(Path.GetTempPath(), "page" + Guid.NewGuid().ToString("N") + ".png");
        using (Bitmap bitmap = new Bitmap(width, height))
            bitmap.Save(file, ImageFormat.Png);
        return file;
    }

    // The file dialog answered as a user would: the name typed, then Open.
    private void ChooseFile(string dialogOwnerField, object owner, string file)
    {
        FileDialog dialog = Get<FileDialog>(owner, dialogOwnerField);
        BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
        modals.Handlers["DialogForm"] = f =>
        {
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = file;
            ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
        };
    }

    private void AddPage(Image page)
    {
        Call(editor, "GetImageFromBrowser", page);
        Click("OnAddNewImageToBarcodeList");
    }

    private static bool IsSyntaxError(string message, string id)
    {
        return message.Contains("SQL syntax") && message.Contains(id);
    }

    [Fact]
    public void ListsReportTheirHiddenSqlAndTheCombosWork()
    {
        OpenEditor();
        Assert.Contains(modals.Messages, m => IsSyntaxError(m, "206025339"));
        Assert.Contains(modals.Messages, m => IsSyntaxError(m, "206036464"));
        Assert.Equal("2024", Get<ComboBox>(editor, "cbDateYear").Text);
        Assert.Equal(10, Get<ComboBox>(editor, "cbDateDay").SelectedItem);

        Get<ComboBox>(editor, "cbDateMonth").SelectedIndex = 1;
        Assert.Equal(29, Get<ComboBox>(editor, "cbDateDay").Items.Count);

        modals.Messages.Clear();
        Get<ComboBox>(editor, "cbRelationCode").SelectedIndex = 1;
        Pump(100);
        Assert.True(Get<Panel>(editor, "pnlAdditionalLocation").Visible);
        Assert.Contains(modals.Messages, m => IsSyntaxError(m, "206035295"));
        Assert.Contains(modals.Messages, m => IsSyntaxError(m, "206035556"));
    }

    [Fact]
    public void PageFromFileIsScaledAddedOpenedAndDeleted()
    {
        OpenEditor();
        ChooseFile("openFileDialog1", editor, PictureFile(3000, 1500));
        Click("OnGetImageFromBrowser");
        PictureBox preview = Get<PictureBox>(editor, "pbLetterImage");
        Assert.Equal(new Size(1000, 500), preview.Image.Size);
        Assert.Equal(ImageFormat.Jpeg.Guid, preview.Image.RawFormat.Guid);
        Assert.Equal("205990929", Get<string>(editor, "strImageType"));

        Click("OnAddNewImageToBarcodeList");
        AddPage(new Bitmap(300, 200));
        AddPage(new Bitmap(200, 300));
        ListView pages = Get<ListView>(editor, "lvLetterBarcodeImage");
        Assert.Equal(3, pages.Items.Count);

        // Open the first page, switch the scale mode, and hand it back with a new caption.
        pages.Focus();
        pages.Items[0].Focused = true;
        Call(editor, "OnDoubleClickImageViewer", pages, EventArgs.Empty);
        ImagePickerForm picker = form.MdiChildren.OfType<ImagePickerForm>().Single();
        Pump(100);
        Get<ComboBox>(picker, "_comboBoxScale").SelectedIndex = 3;
        Get<TextBox>(picker, "_textBoxCaption").Text = "page one";
        Get<Button>(picker, "_buttonShareInfo").PerformClick();
        Assert.True(picker.IsDisposed);

        // Delete the first page: the thumbnails left still show their own pages.
        pages.Focus();
        pages.Items[0].Focused = true;
        modals.Answers.Enqueue(DialogResult.OK);
        Call(editor, "OnKeyUpImageViewer", pages, new KeyEventArgs(Keys.Delete));
        Assert.Equal(2, pages.Items.Count);
        Assert.Equal(new[] { 0, 1 }, pages.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
        Assert.Equal(new[] { "2060380122", "2060380123" }, pages.Items.Cast<ListViewItem>().Select(i => i.Text));
    }

    [Fact]
    public void ScanReachesTheScannerStandInBehindTheLoadingWindow()
    {
        OpenEditor();
        modals.Messages.Clear();
        Click("OnGetImageFromCamera");
        Assert.Empty(modals.Messages);
        Assert.Equal(Scanner, ScannerConfig.scanner.DeviceID);
        Image page = Get<PictureBox>(editor, "pbLetterImage").Image;
        Assert.Equal(1000, Math.Max(page.Width, page.Height));
        Assert.Equal("205991392", Get<string>(editor, "strImageType"));
        Assert.Empty(Application.OpenForms.OfType<LoadingForm>());
        Assert.True(Get<Button>(editor, "btnSaveEditing").Enabled);
    }

    [Fact]
    public void ImageEditorReturnsItsImageOrNullToBothCallers()
    {
        OpenEditor();
        string file = PictureFile(400, 100);
        modals.Handlers["EditorDialog"] = f =>
        {
            EditorDialog dialog = (EditorDialog)f;
            dialog.LoadPicture(file);
            dialog.rotateButton.PerformClick();
            dialog.useButton.PerformClick();
        };
        Click("OnOpenEditor");
        Pump(300);
        Assert.Equal(new Size(100, 400), Get<PictureBox>(editor, "pbLetterImage").Image.Size);
        Assert.Equal("205988600", Get<string>(editor, "strImageType"));
        Assert.True(Get<Button>(editor, "btnOpenEditor").Enabled);

        // The page opened in the picker: the editor closed without an image leaves the page as it was.
        Click("OnAddNewImageToBarcodeList");
        ListView pages = Get<ListView>(editor, "lvLetterBarcodeImage");
        pages.Focus();
        pages.Items[0].Focused = true;
        Call(editor, "OnDoubleClickImageViewer", pages, EventArgs.Empty);
        ImagePickerForm picker = form.MdiChildren.OfType<ImagePickerForm>().Single();
        Pump(100);
        modals.Handlers["EditorDialog"] = f => ((EditorDialog)f).closeButton.PerformClick();
        Call(picker, "_buttonInfoDHP_Click", null, EventArgs.Empty);
        Pump(300);
        Assert.Equal(new Size(100, 400), Get<PictureBox>(picker, "_pictureBoxRaster").Image.Size);
        Assert.True(Get<Button>(picker, "_buttonShareInfo").Enabled);
        picker.Close();
    }

    [Fact]
    public void AddPersonWritesLetterCategoryAndRankTwoIsRefused()
    {
        OpenEditor();
        string name = "Bagian " + Guid.NewGuid().ToString("N").Substring(0, 8);
        modals.Handlers["PersonEditor"] = f =>
        {
            Get<TextBox>(f, "txtCategory").Text = name;
            Get<TextBox>(f, "txtDescription").Text = "unit's desk";
            Get<Button>(f, "btnSave").PerformClick();
        };
        Click("OnAddNewPersonContact");
        Pump(200);
        using (MySqlConnection connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString()))
        {
            connection.Open();
            MySqlCommand command = new MySqlCommand("SELECT parent, description FROM lettercategory WHERE categoryname = @name", connection);
            command.Parameters.AddWithValue("@name", name);
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal("2024", reader.GetString(0));
                Assert.Equal("unit`s desk", reader.GetString(1));
            }
        }
        Assert.Contains(modals.Messages, m => IsSyntaxError(m, "206025339"));

        editor.Close();
        Login(2);
        OpenEditor();
        modals.Messages.Clear();
        Click("OnAddNewPersonContact");
        Click("OnAddNewFileLetterCategory");
        Assert.Equal(new[] { "206022921", "206022921" }, modals.Messages);
        Assert.Empty(Application.OpenForms.OfType<PersonEditor>());
    }

    [Fact]
    public void CategoryEditorAndItemPickerRunTheirSearchAndPick()
    {
        OpenEditor();
        modals.Messages.Clear();
        modals.Handlers["CategoryEditor"] = f =>
        {
            Get<TextBox>(f, "nameTextBox").Text = "Arsip";
            Get<Button>(f, "saveButton").PerformClick();
            f.Close();
        };
        Click("OnAddNewFileLetterCategory");
        Pump(200);
        Assert.Contains(modals.Messages, m => IsSyntaxError(m, "205987581"));

        modals.Messages.Clear();
        modals.Handlers["ItemPicker"] = f =>
        {
            ItemPicker picker = (ItemPicker)f;
            TextBox search = picker.Controls.OfType<TextBox>().Single();
            search.Text = "umum";
            Call(search, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            picker.resultList.Items.Add(new ItemRecord("Bagian Umum", "205993240", "Umum", "", null, "17", 1, 2));
            picker.resultList.SelectedIndex = 0;
            Call(picker.resultList, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            picker.Close();
        };
        Click("OnAddNewSender");
        Pump(200);
        Assert.Contains(modals.Messages, m => m.Contains("SQL syntax"));
        CheckedListBox temp = Get<CheckedListBox>(editor, "chkLetterSender");
        ComboItem item = (ComboItem)temp.CheckedItems.Cast<object>().Single();
        Assert.Equal("205993240" + "206016794" + "17", item.GetValue());
        Assert.Equal("Bagian Umum", item.GetText());
    }

    [Fact]
    public void SaveValidatesAsksThenTheKeyDiskGateRefusesCancelClears()
    {
        // The editor as the editor button builds it, with the invoker the main window's services
        // start (here the start stops before them, at the key store's hidden column type).
        UiInvoker invoker = new UiInvoker();
        invoker.Start();
        editor = new RecordEditorForm(form, form.GetSession(), invoker, 0, string.Empty, null) { MdiParent = form };
        editor.Show();
        Pump(100);
        modals.Messages.Clear();
        Click("OnSaveEditing");
        Assert.Equal(new[] { "206035105" }, modals.Messages);

        ComboItem unit = new ComboItem();
        unit.SetValue(1);
        unit.SetText("Sekretariat");
        Get<ComboBox>(editor, "cbArchivesPersonName").Items.Add(unit);
        Get<ComboBox>(editor, "cbArchivesPersonName").SelectedIndex = 0;
        Get<TextBox>(editor, "txtLetterTitle").Text = "Undangan rapat";
        modals.Messages.Clear();
        Click("OnSaveEditing");
        Assert.Equal(new[] { "205957977" }, modals.Messages);

        Get<TextBox>(editor, "txtRemarks").Text = "Segera";
        Get<ComboBox>(editor, "cbPersonName").Text = "Budi";
        modals.Messages.Clear();
        Click("OnSaveEditing");
        Assert.Equal(new[] { "206035134" }, modals.Messages);

        ComboItem sender = new ComboItem();
        sender.SetValue("a" + "206016794" + "1");
        sender.SetText("Dinas");
        Get<CheckedListBox>(editor, "chkLetterSender").Items.Add(sender, true);
        modals.Messages.Clear();
        Click("OnSaveEditing");
        Assert.Equal(new[] { "206034809" }, modals.Messages);

        AddPage(new Bitmap(50, 80));
        modals.Messages.Clear();
        Click("OnSaveEditing");
        Pump(300);
        Assert.Equal(new[] { "206034863", "206034903" }, modals.Messages);

        // Behind the gate: the save runs its hidden SQL and reports the failure.
        invoker.HasFlaggedDisks = true;
        modals.Messages.Clear();
        Click("OnSaveEditing");
        Pump(300);
        Assert.Equal("206034863", modals.Messages[0]);
        Assert.True(IsSyntaxError(modals.Messages[1], "206034207"), modals.Messages[1]);

        modals.Answers.Enqueue(DialogResult.OK);
        Click("OnCancelEditing");
        Assert.Equal(string.Empty, Get<TextBox>(editor, "txtLetterTitle").Text);
        Assert.Empty(Get<ListView>(editor, "lvLetterBarcodeImage").Items);
        invoker.Stop();
    }
}
