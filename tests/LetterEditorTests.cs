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
            // A dialog shown again (the picker reuses its editor dialog) is handled again.
            handled.RemoveWhere(f => !f.Visible);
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
/// Clicks a ribbon button the way a user's click arrives: mouse down and up sent to its control
/// through Mono's window procedure, which hands an exception thrown in a click handler to
/// Application.ThreadException. The program sets no handler of its own, so Mono would print it and
/// call Application.Exit (its closing question then shows); the test's handler takes that place.
/// </summary>
static class RibbonClicks
{
    public static Exception Click(Form owner, string buttonField)
    {
        BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        object ribbonButton = owner.GetType().GetField(buttonField, flags).GetValue(owner);
        Control button = (Control)typeof(RibbonButton).GetField("button", flags).GetValue(ribbonButton);
        Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
        MethodInfo send = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
            .GetMethod("SendMessage", flags, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
        IntPtr point = (IntPtr)((button.Height / 2 << 16) | (button.Width / 2));
        Exception caught = null;
        ThreadExceptionEventHandler handler = (sender, e) => caught = e.Exception;
        Application.ThreadException += handler;
        try
        {
            send.Invoke(null, new object[] { button.Handle, Enum.ToObject(msg, 0x201), (IntPtr)1, point });
            send.Invoke(null, new object[] { button.Handle, Enum.ToObject(msg, 0x202), IntPtr.Zero, point });
            Application.DoEvents();
        }
        finally
        {
            Application.ThreadException -= handler;
        }
        return caught;
    }
}

/// <summary>
/// Job L4: the letter editor behind the login (StartSession + Reconnect). Its window stops in its
/// own construction at the hidden file-dialog filter, so its dialogs are tested as the pieces they
/// are: built the way the editor builds them, with handlers of the editor's shape.
/// </summary>
public class LetterEditorTests : IDisposable
{
    private readonly EditorModals modals = new EditorModals();
    private readonly MainForm form;

    public LetterEditorTests()
    {
        AppConstants.DbSettings.connectionPart1 = "tester";
        AppConstants.DbSettings.connectionPart2 = "3306";
        AppConstants.DbSettings.connectionPart3 = "127.0.0.1";
        AppConstants.DbSettings.connectionPart4 = "tester";
        form = new MainForm();
        form.Show();
        Application.DoEvents();
        form.StartSession(1, "clerk", "archive", 1, "2024", new List<string> { "2024" });
        form.Reconnect();
        modals.Messages.Clear();
    }

    public void Dispose()
    {
        modals.Answers.Clear();
        form.Close();
        modals.Dispose();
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

    private static bool IsSyntaxError(string message, string id)
    {
        return message.Contains("SQL syntax") && message.Contains(id);
    }

    // The picker as the editor opens a page in it: an MDI child of the main window.
    private ImagePickerForm OpenPicker(Image page, PhotoSavedHandler handler)
    {
        ImagePickerForm picker = new ImagePickerForm(3, 0, page, "page one", "206038012", handler, form) { MdiParent = form };
        picker.Show();
        picker.Activate();
        Pump(100);
        return picker;
    }

    [Fact]
    public void EditorButtonStopsAtItsHiddenFileFilter()
    {
        Exception stop = RibbonClicks.Click(form, "editorButton");
        Assert.IsType<ArgumentException>(stop);
        Assert.Equal("set_Filter", stop.TargetSite.Name);
        Assert.Contains("RecordEditorForm..ctor", stop.StackTrace);
        Assert.Contains("MainForm.editorButton_Click", stop.StackTrace);
        Assert.Empty(Application.OpenForms.OfType<RecordEditorForm>());
        Assert.Empty(modals.Messages);
    }

    [Fact]
    public void ImagePickerScalesBrowsesAndHandsItsPictureBack()
    {
        List<object[]> saved = new List<object[]>();
        ImagePickerForm picker = OpenPicker(new Bitmap(3000, 1000), (id, index, photo, file, caption, isNew) => saved.Add(new object[] { id, index, photo, file, caption, isNew }));
        PictureBox shown = Get<PictureBox>(picker, "_pictureBoxRaster");
        Panel panel = Get<Panel>(picker, "_panelRasterContainer");
        Assert.Equal(new Size(3000, 1000), shown.Size);
        Get<ComboBox>(picker, "_comboBoxScale").SelectedIndex = 3;
        Assert.True(shown.Width < panel.Width && shown.Height < panel.Height, shown.Size.ToString());

        ChooseFile("_openFileDialog", picker, PictureFile(400, 300));
        Get<Button>(picker, "_buttonBrowse").PerformClick();
        Pump(100);
        Assert.Equal(ImageFormat.Jpeg.Guid, shown.Image.RawFormat.Guid);
        Image loaded = shown.Image;
        Assert.Equal(new Size(400, 300), loaded.Size);

        Get<TextBox>(picker, "_textBoxCaption").Text = "page two";
        Get<Button>(picker, "_buttonShareInfo").PerformClick();
        Assert.True(picker.IsDisposed);
        Assert.Equal(new object[] { 3, 0, loaded, "page two", "205990929", true }, saved.Single());
    }

    [Fact]
    public void ImageEditorHandsItsImageOrNullToThePickersHandler()
    {
        ImagePickerForm picker = OpenPicker(new Bitmap(200, 100), delegate { });
        string file = PictureFile(400, 100);
        modals.Handlers["EditorDialog"] = f =>
        {
            EditorDialog dialog = (EditorDialog)f;
            dialog.LoadPicture(file);
            dialog.rotateButton.PerformClick();
            dialog.useButton.PerformClick();
        };
        Call(picker, "_buttonInfoDHP_Click", null, EventArgs.Empty);
        Pump(300);
        Assert.Equal(new Size(100, 400), Get<PictureBox>(picker, "_pictureBoxRaster").Image.Size);
        Assert.Equal("205988600", Get<string>(picker, "_pictureSource"));
        Assert.True(Get<Button>(picker, "_buttonShareInfo").Enabled);

        // Closed without an image: the picture stays, the buttons come back.
        modals.Handlers["EditorDialog"] = f => ((EditorDialog)f).closeButton.PerformClick();
        Call(picker, "_buttonInfoDHP_Click", null, EventArgs.Empty);
        Pump(300);
        Assert.Equal(new Size(100, 400), Get<PictureBox>(picker, "_pictureBoxRaster").Image.Size);
        Assert.True(Get<Button>(picker, "_buttonShareInfo").Enabled);
        picker.Close();
    }

    [Fact]
    public void PersonEditorWritesLetterCategory()
    {
        string name = "Bagian " + Guid.NewGuid().ToString("N").Substring(0, 8);
        List<string> saved = new List<string>();
        modals.Handlers["PersonEditor"] = f =>
        {
            Get<TextBox>(f, "txtCategory").Text = name;
            Get<TextBox>(f, "txtDescription").Text = "unit's desk";
            Get<Button>(f, "btnSave").PerformClick();
        };
        new PersonEditor(0, "2024", saved.Add).ShowDialog();
        Assert.Equal(new[] { name }, saved);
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
    }

    [Fact]
    public void CategoryEditorAndItemPickerRunTheirSearchAndPick()
    {
        modals.Handlers["CategoryEditor"] = f =>
        {
            Get<TextBox>(f, "nameTextBox").Text = "Arsip";
            Get<Button>(f, "saveButton").PerformClick();
            f.Close();
        };
        new CategoryEditor(0, "2024", delegate { Assert.True(false, "nothing saved"); }).ShowDialog();
        Assert.Contains(modals.Messages, m => IsSyntaxError(m, "205987581"));

        modals.Messages.Clear();
        List<string[]> picks = new List<string[]>();
        ItemPicker picker = new ItemPicker(form.GetSession(), (category, classification, group, code, description, extra, image, file) =>
            picks.Add(new[] { category, classification, group, code, description, extra, file }), false);
        modals.Handlers["ItemPicker"] = f =>
        {
            TextBox search = picker.Controls.OfType<TextBox>().Single();
            search.Text = "umum";
            Call(search, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            // A row as ItemLoader.LoadItemsByFilter builds it: user name, kind word, name, employee id.
            picker.resultList.Items.Add(new ItemRecord("Bagian Umum", "205993240", "Umum", "", null, "17", 1, 2));
            picker.resultList.SelectedIndex = 0;
            Call(picker.resultList, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            picker.Close();
        };
        picker.ShowDialog();
        Assert.Contains(modals.Messages, m => m.StartsWith("Sistem gagal mencari data instansi") && m.Contains("SQL syntax"));
        Assert.Equal(new[] { "205993240", "", "Umum", "17", "Bagian Umum", "2", "umum" }, picks.Single());
    }
}
