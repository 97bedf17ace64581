using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Job L6, the lists browser (RecordBrowserForm) behind the login: its list SQL is hidden, so the
/// tests feed the grid the rows that SQL would give and check what each action does up to its
/// own hidden SQL, whose failure the browser reports.
/// </summary>
public class ListsBrowserTests : IDisposable
{
    private const BindingFlags Instance = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
    private readonly List<string> messages = new List<string>();
    private readonly Queue<DialogResult> answers = new Queue<DialogResult>();
    private readonly Dictionary<Type, Action<Form>> dialogs = new Dictionary<Type, Action<Form>>();
    private readonly Timer timer = new Timer { Interval = 50 };
    private MainForm main;

    public ListsBrowserTests()
    {
        // Answers the message boxes (next queued answer, else OK) and hands each modal dialog once to its handler.
        HashSet<Form> handled = new HashSet<Form>();
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                Action<Form> handler;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    messages.Add(Convert.ToString(Get(form, "msgbox_text")));
                    form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                    return;
                }
                if (form.Modal && handled.Add(form) && dialogs.TryGetValue(form.GetType(), out handler))
                {
                    // Run after this tick, so the message boxes the handler reaches are answered too.
                    form.BeginInvoke(handler, form);
                    return;
                }
            }
        };
        timer.Start();
    }

    public void Dispose()
    {
        answers.Clear();
        if (main != null && !main.IsDisposed) main.Close();
        timer.Dispose();
    }

    private static object Get(object owner, string field)
    {
        return owner.GetType().GetField(field, Instance).GetValue(owner);
    }

    private static void Call(object owner, string method, params object[] args)
    {
        owner.GetType().GetMethod(method, Instance).Invoke(owner, args);
    }

    /// <summary>Logs in as LoginDialog does on success, then clicks the browse button.</summary>
    private RecordBrowserForm OpenBrowser(int rank)
    {
        if (main == null)
        {
            main = new MainForm();
            main.Show();
            Application.DoEvents();
        }
        AppConstants.DbSettings.connectionPart1 = "tester";
        AppConstants.DbSettings.connectionPart2 = "3306";
        AppConstants.DbSettings.connectionPart3 = "127.0.0.1";
        AppConstants.DbSettings.connectionPart4 = "tester";
        main.StartSession(7, "tester", "staff", rank, "secret", new List<string> { "t1" });
        main.Reconnect();
        Call(Get(main, "browseButton"), "OnClick");
        Application.DoEvents();
        RecordBrowserForm browser = main.MdiChildren.OfType<RecordBrowserForm>().Single();
        // The rows the hidden list SQL would give: id, name, group, third text, flag, three button texts.
        DataTable lists = new DataTable();
        for (int i = 0; i < 8; i++) lists.Columns.Add("c" + i, typeof(object));
        lists.Rows.Add(11, "List one", "Unit A", "2", true, "+", "x", ">");
        lists.Rows.Add(12, "List two", "Unit B", "0", false, "+", "x", ">");
        ((GridController)Get(browser, "_dbtLetter")).Bind(lists);
        return browser;
    }

    /// <summary>A click on a grid cell's content, as the grid raises it.</summary>
    private static void ClickCell(object grid, int row, int column)
    {
        typeof(DataGridView).GetMethod("OnCellContentClick", Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        Application.DoEvents();
    }

    [Fact]
    public void L6_FilterLoadsTheListsAndTheGridColumnsActAsWrittenRank2Refused()
    {
        RecordBrowserForm browser = OpenBrowser(1);
        int loads = messages.Count(m => m.StartsWith("205992858 "));
        ((ComboBox)Get(browser, "what")).SelectedIndex = 2;
        Assert.Equal(loads + 1, messages.Count(m => m.StartsWith("205992858 ")));

        DataGridView lists = (DataGridView)Get(browser, "dgvLetter");
        ClickCell(lists, 0, 7);
        Assert.True(((Panel)Get(browser, "pnlLetterDetail")).Visible);
        Assert.Equal("List one", ((Label)Get(browser, "lblAddressName")).Text);
        Assert.StartsWith("205992656 ", messages.Last());

        // Ticking List two's box: the grid already shows it ticked, so the "on" question is asked.
        lists.Rows[1].Cells[4].Value = true;
        answers.Enqueue(DialogResult.OK);
        answers.Enqueue(DialogResult.Cancel);
        ClickCell(lists, 1, 4);
        Assert.Equal("205994347", messages.Last());

        browser.Close();
        browser = OpenBrowser(2);
        int count = messages.Count;
        ClickCell(Get(browser, "dgvLetter"), 0, 6);
        Assert.Equal(new[] { "206022921" }, messages.Skip(count));
    }

    [Fact]
    public void L6_AddAndEditListOpenTheListEditorAndTheBrowserReloadsAfter()
    {
        RecordBrowserForm browser = OpenBrowser(1);
        List<string> names = new List<string>();
        dialogs[typeof(EditRecordForm)] = form =>
        {
            TextBox[] fields = (TextBox[])Get(form, "fields");
            names.Add(fields[0].Text);
            fields[0].Text = "List three";
            Call(form, "SaveButton_Click", null, EventArgs.Empty);
            form.Close();
        };
        ((Button)Get(browser, "btnAddPack")).PerformClick();
        Assert.Equal(new[] { "" }, names);
        Assert.Contains("not stored", messages[messages.Count - 2]);
        Assert.StartsWith("205992858 ", messages.Last());

        ClickCell(Get(browser, "dgvLetter"), 0, 5);
        Assert.Equal(new[] { "", "List one" }, names);
        Assert.StartsWith("205992858 ", messages.Last());
    }

    [Fact]
    public void L6_SearchBoxOpensTheFixedSearchAndAPickGoesBackToTheBrowser()
    {
        RecordBrowserForm browser = OpenBrowser(1);
        ClickCell(Get(browser, "dgvLetter"), 0, 7);
        TextBox query = (TextBox)Get(browser, "tbQuery");
        bool searched = false, fixedType = false;
        string searchReport = null;
        dialogs[typeof(SearchForm)] = form =>
        {
            searched = true;
            ComboBox type = (ComboBox)Get(form, "cmbTipeData");
            fixedType = type.SelectedIndex == 1 && !type.Enabled;
            searchReport = messages.Last();
            // A row as ItemLoader builds it, picked with Enter.
            ItemRecord record = new ItemRecord("jdoe", "kind", "John Doe", "0812", null, string.Empty, -1, -1);
            form.GetType().GetField("listDatas", Instance).SetValue(form, new List<ItemRecord> { record });
            ListBox results = (ListBox)Get(form, "lvSearchResult");
            results.Items.Add(record);
            results.SelectedIndex = 0;
            query.Text = string.Empty;
            Call(form, "lvSearchResult_KeyUp", results, new KeyEventArgs(Keys.Enter));
            form.Close();
        };
        query.Text = "ab";
        Call(browser, "search_key_up", query, new KeyEventArgs(Keys.Return));
        Assert.False(searched);

        query.Text = "abc";
        Call(browser, "search_key_up", query, new KeyEventArgs(Keys.Return));
        Assert.True(searched && fixedType);
        Assert.StartsWith("Sistem gagal mencari data instansi ", searchReport);
        Assert.Equal("abc", query.Text);
        Assert.StartsWith("205991959 ", messages.Last());
    }
}
