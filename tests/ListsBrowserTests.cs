using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Ui;

/// <summary>
/// Job L6, the lists browser (RecordBrowserForm) behind the login: its window stops in its own
/// construction at a hidden column type name. Its item search (SearchForm in fixed mode, the
/// ResultListBox it lists in) is tested as the piece it is, with a callback of the browser's shape.
/// </summary>
public class ListsBrowserTests : IDisposable
{
    /// <summary>
    /// Reaches fields whatever their visibility.
    /// </summary>
    private const BindingFlags Instance = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
    private readonly Modals modals = new Modals();
    private MainForm main;

    public void Dispose()
    {
        modals.Answers.Clear();
        if (main != null && !main.IsDisposed) main.Close();
        modals.Dispose();
    }

    [Fact]
    public void L6_BrowseButtonStopsAtItsHiddenColumnType()
    {
        main = new MainForm();
        main.Show();
        Application.DoEvents();
        UseThisMachine();
        main.StartSession(7, "tester", "staff", 1, "secret", new List<string> { "t1" });
        main.Reconnect();
        // Drops startup messages, so the Empty check sees only what the click raises.
        modals.Messages.Clear();

        // Returns the exception thrown by the click handler instead of letting it escape.
        Exception stop = RibbonClicks.Click(main, "browseButton");
        ArgumentNullException missing = Assert.IsType<ArgumentNullException>(stop);
        Assert.Equal("dataType", missing.ParamName);
        // Thrown in the constructor called from the click handler: no browser window opened and no
        // message box shown.
        Assert.Contains("RecordBrowserForm..ctor", stop.StackTrace);
        Assert.Contains("MainForm.browseButton_Click", stop.StackTrace);
        Assert.Empty(Application.OpenForms.OfType<RecordBrowserForm>());
        Assert.Empty(modals.Messages);
    }

    [Fact]
    public void L6_FixedSearchReportsItsHiddenSqlAndAPickGoesBackThroughTheCallback()
    {
        List<object[]> picks = new List<object[]>();
        Image photo = new Bitmap(42, 42);
        SearchForm search = new SearchForm((field, type, text, name, description, detail, image, remark) =>
            picks.Add(new object[] { field, type, text, name, description, detail, image, remark }), "t1", false);
        bool fixedType = false;
        modals.Handlers[typeof(SearchForm)] = form =>
        {
            ComboBox type = Get<ComboBox>(form, "cmbTipeData");
            // Fixed mode shows type index 1 and locks the choice.
            fixedType = type.SelectedIndex == 1 && !type.Enabled;
            // The rows ItemLoader.LoadItemsByKeyword would give: user name, kind word, name, received at.
            ItemRecord record = new ItemRecord("jdoe", "205993262", "John Doe", "0812", photo, string.Empty, -1, -1);
            // Both the data list and the visible list get the row, as a finished search would fill
            // them.
            form.GetType().GetField("listDatas", Instance).SetValue(form, new List<ItemRecord> { record });
            ListBox results = Get<ListBox>(form, "lvSearchResult");
            results.Items.Add(record);
            results.SelectedIndex = 0;
            // Enter on a selected row hands it to the callback.
            Call(form, "lvSearchResult_KeyUp", results, new KeyEventArgs(Keys.Enter));
            form.Close();
        };
        // As the browser's search box opens it.
        search.ShowFixedMode();
        // The callback's first three values come back from here: 0, 1 and "abc".
        search.RestoreState(0, 1, "abc");
        // Runs before ShowDialog; its SQL failure is the only message box.
        search.SearchNow();
        search.ShowDialog();
        Assert.True(fixedType);
        Assert.StartsWith("Sistem gagal mencari data instansi ", modals.Messages.Single());
        Assert.Contains("SQL syntax", modals.Messages.Single());
        // The callback order differs from the record's constructor order: the kind word comes
        // last.
        Assert.Equal(new object[] { 0, 1, "abc", "jdoe", "John Doe", "0812", photo, "205993262" }, picks.Single());
    }

    [Fact]
    public void L6_ResultListDrawsThePhotoAndTheTwoNames()
    {
        Bitmap photo = new Bitmap(42, 42);
        using (Graphics g = Graphics.FromImage(photo)) g.Clear(Color.Red);
        ResultListBox list = new ResultListBox { DrawMode = DrawMode.OwnerDrawVariable, Width = 300 };
        list.Items.Add(new ItemRecord("jdoe", "205993262", "John Doe", "0812", photo, string.Empty, -1, -1));
        MeasureItemEventArgs measure = new MeasureItemEventArgs(Graphics.FromImage(new Bitmap(1, 1)), 0, 13);
        Call(list, "OnMeasureItem", measure);
        // 46 px is the 42 px photo plus 4 px.
        Assert.Equal(46, measure.ItemHeight);

        Bitmap drawn = new Bitmap(300, 46);
        using (Graphics g = Graphics.FromImage(drawn))
        {
            g.Clear(Color.White);
            Call(list, "OnDrawItem", new DrawItemEventArgs(g, list.Font, new Rectangle(0, 0, 300, 46), 0, DrawItemState.None, Color.Black, Color.White));
        }
        Assert.Equal(Color.Red.ToArgb(), drawn.GetPixel(20, 20).ToArgb());
        // Text starts right of the photo (x 48 to 247); one dark band per name line.
        Func<int, int, bool> inked = (top, bottom) =>
            Enumerable.Range(48, 200).Any(x => Enumerable.Range(top, bottom - top).Any(y => drawn.GetPixel(x, y).GetBrightness() < 0.5f));
        Assert.True(inked(4, 20) && inked(22, 40));
    }
}
