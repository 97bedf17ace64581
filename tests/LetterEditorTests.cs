using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;
using static Ui;

/// <summary>
/// Job L4: the letter editor behind the login (StartSession + Reconnect). Its window stops in its
/// own construction at the hidden file-dialog filter, so its dialogs are tested as the pieces they
/// are: built the way the editor builds them, with handlers of the editor's shape.
/// </summary>
public class LetterEditorTests : IDisposable
{
    private readonly Modals modals = new Modals();
    private readonly MainForm form;

    public LetterEditorTests()
    {
        UseThisMachine();
        form = new MainForm();
        form.Show();
        Application.DoEvents();
        form.StartSession(1, "clerk", "archive", 1, "2024", new List<string> { "2024" });
        form.Reconnect();
        // Messages from the session start are dropped, so each test counts only its own.
        modals.Messages.Clear();
    }

    public void Dispose()
    {
        modals.Answers.Clear();
        form.Close();
        modals.Dispose();
    }

    private static string PictureFile(int width, int height)
    {
        // A GUID name keeps files from different tests apart.
        string file = Path.Combine(Path.GetTempPath(), "page" + Guid.NewGuid().ToString("N") + ".png");
        using (Bitmap bitmap = new Bitmap(width, height))
            bitmap.Save(file, ImageFormat.Png);
        return file;
    }

    // The file dialog answered as a user would: the name typed, then Open.
    private void ChooseFile(string dialogOwnerField, object owner, string file)
    {
        FileDialog dialog = Get<FileDialog>(owner, dialogOwnerField);
        // The handler is keyed by the file dialog's private nested form type and runs when that
        // form shows.
        modals.Handlers[typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic)] = f =>
        {
            Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        };
    }

    private static bool IsSyntaxError(string message, string id)
    {
        // Matches MySQL's syntax-error text together with the id passed to the query.
        return message.Contains("SQL syntax") && message.Contains(id);
    }

    // The picker as the editor opens a page in it: an MDI child of the main window.
    private ImagePickerForm OpenPicker(Image page, PhotoSavedHandler handler)
    {
        ImagePickerForm picker = new ImagePickerForm(3, 0, page, "page one", "206038012", handler, form) { MdiParent = form };
        picker.Show();
        picker.Activate();
        // Pumping lets the picker lay out, so the panel sizes used below are real.
        Pump(100);
        return picker;
    }

    [Fact]
    public void EditorButtonStopsAtItsHiddenFileFilter()
    {
        Exception stop = RibbonClicks.Click(form, "editorButton");
        // The Filter setter throws inside the editor's constructor, so no editor window opens and
        // no message box is shown.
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
        // Before a scale is chosen, the picture box is the size of the image.
        Assert.Equal(new Size(3000, 1000), shown.Size);
        Get<ComboBox>(picker, "_comboBoxScale").SelectedIndex = 3;
        // Index 3 shrinks the 3000x1000 page to fit inside the panel.
        Assert.True(shown.Width < panel.Width && shown.Height < panel.Height, shown.Size.ToString());

        ChooseFile("_openFileDialog", picker, PictureFile(400, 300));
        Get<Button>(picker, "_buttonBrowse").PerformClick();
        Pump(100);
        // The PNG that was picked comes back as JPEG, so browsing re-encodes the picture.
        Assert.Equal(ImageFormat.Jpeg.Guid, shown.Image.RawFormat.Guid);
        Image loaded = shown.Image;
        Assert.Equal(new Size(400, 300), loaded.Size);

        Get<TextBox>(picker, "_textBoxCaption").Text = "page two";
        Get<Button>(picker, "_buttonUse").PerformClick();
        Assert.True(picker.IsDisposed);
        // The handler receives the picker's id 3 and index 0, the loaded image, the new caption,
        // and isNew set to true.
        Assert.Equal(new object[] { 3, 0, loaded, "page two", "205990929", true }, saved.Single());
    }

    [Fact]
    public void ImageEditorHandsItsImageOrNullToThePickersHandler()
    {
        ImagePickerForm picker = OpenPicker(new Bitmap(200, 100), delegate { });
        string file = PictureFile(400, 100);
        modals.Handlers[typeof(EditorDialog)] = f =>
        {
            EditorDialog dialog = (EditorDialog)f;
            dialog.LoadPicture(file);
            dialog.rotateButton.PerformClick();
            dialog.useButton.PerformClick();
        };
        Call(picker, "_buttonInfoDHP_Click", null, EventArgs.Empty);
        Pump(300);
        // Rotating turns the 400x100 picture into 100x400.
        Assert.Equal(new Size(100, 400), Get<PictureBox>(picker, "_pictureBoxRaster").Image.Size);
        Assert.Equal("205988600", Get<string>(picker, "_pictureSource"));
        Assert.True(Get<Button>(picker, "_buttonUse").Enabled);

        // Closed without an image: the picture stays, the buttons come back.
        modals.Handlers[typeof(EditorDialog)] = f => ((EditorDialog)f).closeButton.PerformClick();
        Call(picker, "_buttonInfoDHP_Click", null, EventArgs.Empty);
        Pump(300);
        // Closing without an image keeps the rotated picture from before.
        Assert.Equal(new Size(100, 400), Get<PictureBox>(picker, "_pictureBoxRaster").Image.Size);
        Assert.True(Get<Button>(picker, "_buttonUse").Enabled);
        picker.Close();
    }

    [Fact]
    public void PersonEditorWritesLetterCategory()
    {
        string name = "Bagian " + Guid.NewGuid().ToString("N").Substring(0, 8);
        List<string> saved = new List<string>();
        modals.Handlers[typeof(PersonEditor)] = f =>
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
                // The apostrophe is stored as a backtick: "unit's" becomes "unit`s".
                Assert.Equal("unit`s desk", reader.GetString(1));
            }
        }
    }

    [Fact]
    public void CategoryEditorAndItemPickerRunTheirSearchAndPick()
    {
        modals.Handlers[typeof(CategoryEditor)] = f =>
        {
            Get<TextBox>(f, "nameTextBox").Text = "Arsip";
            Get<Button>(f, "saveButton").PerformClick();
            f.Close();
        };
        // The save fails on a syntax error, so the callback must never run.
        new CategoryEditor(0, "2024", delegate { Assert.True(false, "nothing saved"); }).ShowDialog();
        Assert.Contains(modals.Messages, m => IsSyntaxError(m, "205987581"));

        modals.Messages.Clear();
        List<string[]> picks = new List<string[]>();
        ItemPicker picker = new ItemPicker(form.GetSession(), (category, classification, group, code, description, extra, image, file) =>
            picks.Add(new[] { category, classification, group, code, description, extra, file }), false);
        modals.Handlers[typeof(ItemPicker)] = f =>
        {
            TextBox search = picker.Controls.OfType<TextBox>().Single();
            search.Text = "umum";
            // Enter runs the search, which fails with the message checked below. The row added
            // next is picked anyway.
            Call(search, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            // A row as ItemLoader.LoadItemsByFilter builds it: user name, kind word, name, employee id.
            picker.resultList.Items.Add(new ItemRecord("Bagian Umum", "205993240", "Umum", "", null, "17", 1, 2));
            picker.resultList.SelectedIndex = 0;
            Call(picker.resultList, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            picker.Close();
        };
        picker.ShowDialog();
        Assert.Contains(modals.Messages, m => m.StartsWith("Sistem gagal mencari data instansi") && m.Contains("SQL syntax"));
        // The callback gets the kind word, "", "Umum", employee id "17", the user name, the
        // record's last value "2", and the search text "umum".
        Assert.Equal(new[] { "205993240", "", "Umum", "17", "Bagian Umum", "2", "umum" }, picks.Single());
    }

    [Fact]
    public void DeletingAPageKeepsEachOtherThumbnailAndDeleteOnAnEmptyListDoesNothing()
    {
        // The editor stops in its construction (above): its Delete handler runs on an editor object
        // that skipped it, over a thumbnail list and pages as the editor's add-page button leaves them.
        RecordEditorForm editor = (RecordEditorForm)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(RecordEditorForm));
        Type entry = typeof(RecordEditorForm).GetNestedType("PhotoEntry", BindingFlags.NonPublic);
        // The list is built as List<PhotoEntry> by reflection so that it can be assigned to the
        // editor's field of that type.
        System.Collections.IList entries = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(entry));
        ImageList thumbnails = new ImageList();
        ListView list = new ListView { LargeImageList = thumbnails };
        foreach (Color color in new[] { Color.Red, Color.Green, Color.Blue })
        {
            Bitmap page = new Bitmap(16, 16);
            page.SetPixel(0, 0, color);
            thumbnails.Images.Add(page);
            entries.Add(Activator.CreateInstance(entry, true));
            // The image index points at the thumbnail and Tag at the page entry, so deleting must
            // keep both in line.
            list.Items.Add(new ListViewItem(color.Name, thumbnails.Images.Count - 1) { Tag = entries.Count - 1 });
        }
        typeof(RecordEditorForm).GetField("imageListBarcodeImage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, thumbnails);
        typeof(RecordEditorForm).GetField("LetterImages", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, entries);
        Form host = new Form();
        host.Controls.Add(list);
        host.Show();
        list.Focus();
        list.FocusedItem = list.Items[0];

        Call(editor, "OnKeyUpImageViewer", list, new KeyEventArgs(Keys.Delete));
        // After red is deleted, the items left still show green and blue, so their image indexes
        // moved along with the removed thumbnail.
        Assert.Equal(new[] { Color.Green.ToArgb(), Color.Blue.ToArgb() },
            list.Items.Cast<ListViewItem>().Select(i => ((Bitmap)thumbnails.Images[i.ImageIndex]).GetPixel(0, 0).ToArgb()));

        // Back in the list after its message box, with no page left to focus.
        list.Items.Clear();
        list.Focus();
        Call(editor, "OnKeyUpImageViewer", list, new KeyEventArgs(Keys.Delete));
        // With no items, Delete shows exactly one message and throws nothing.
        Assert.Single(modals.Messages);
        host.Close();
    }
}
