using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Picks a sender, subject or location item for the letter editor and hands it to the handler.
/// Like SearchForm beside it, it looks items up through ItemLoader: the senders and makers under
/// the user's tags, or (outgoing mode) the incoming/outgoing entries by keyword. Each pick passes
/// the item's kind as the category code, its code and its name; the list stays open for more picks
/// unless closeOnSelect is set.
/// </summary>
public sealed class ItemPicker : Form
{
    public delegate void SelectedHandler(string categoryCode, string classificationCode, string groupCode, string itemCode, string description, string extra, Image image, string fileName);

    private readonly RecordSet recordSet;
    private readonly SelectedHandler selectedHandler;
    private readonly bool closeOnSelect;
    private bool outgoingMode;
    private readonly TextBox searchTextBox = new TextBox();
    private readonly ComboBox searchForComboBox = new ComboBox();
    private readonly Label statusLabel = new Label();
    internal readonly ResultListBox resultList = new ResultListBox();

    public ItemPicker(RecordSet recordSet, SelectedHandler selectedHandler, bool closeOnSelect)
    {
        this.recordSet = recordSet;
        this.selectedHandler = selectedHandler;
        this.closeOnSelect = closeOnSelect;
        this.ClientSize = new Size(400, 420);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = AppConstants.ApplicationInfo.GetTitle();

        this.searchForComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.searchForComboBox.Items.AddRange(new object[] { StringResources.bin(206023097), StringResources.bin(205994255) });
        this.searchForComboBox.SelectedIndex = 0;
        this.searchForComboBox.SetBounds(12, 10, 130, 21);
        this.searchTextBox.SetBounds(150, 10, 235, 20);
        this.searchTextBox.KeyUp += (sender, e) => { if (e.KeyCode == Keys.Enter) this.Search(); };
        this.statusLabel.SetBounds(12, 36, 373, 15);
        this.resultList.DrawMode = DrawMode.OwnerDrawVariable;
        this.resultList.SetBounds(12, 55, 373, 352);
        this.resultList.MouseDoubleClick += (sender, e) => this.SelectItem();
        this.resultList.KeyUp += (sender, e) => { if (e.KeyCode == Keys.Enter) this.SelectItem(); };
        this.Controls.AddRange(new Control[] { this.searchForComboBox, this.searchTextBox, this.statusLabel, this.resultList });
    }

    /// <summary>
    /// Picks for an outgoing letter instead of an incoming one.
    /// </summary>
    public void SetOutgoingMode()
    {
        this.outgoingMode = true;
    }

    /// <summary>
    /// Needs at least 3 non-blank characters, as SearchForm does.
    /// </summary>
    private void Search()
    {
        string searchText = this.searchTextBox.Text.Trim();
        if (searchText.Length < 3)
        {
            this.statusLabel.Text = "Maaf, kata banyak di singkat";
            return;
        }

        try
        {
            this.resultList.Items.Clear();
            if (this.outgoingMode)
            {
                string field = this.searchForComboBox.SelectedIndex == 0 ? StringResources.bin(206031354) : StringResources.bin(206031342);
                this.resultList.Items.AddRange(ItemLoader.LoadItemsByKeyword(searchText, field).ToArray());
            }
            else
            {
                string nameField = this.searchForComboBox.SelectedIndex == 0 ? StringResources.bin(206008203) : StringResources.bin(206007552);
                this.resultList.Items.AddRange(ItemLoader.LoadItemsByFilter(searchText, nameField, this.recordSet.JoinTags()).ToArray());
            }

            this.statusLabel.Text = this.resultList.Items.Count == 0 ? "Tidak ada yang cocok" : "Menemukan " + this.resultList.Items.Count + " data yang cocok";
        }
        catch (Exception exp)
        {
            ErrorReporter.LogErrorAndReport("Sistem gagal mencari data instansi", exp.Message, exp);
        }
    }

    private void SelectItem()
    {
        ItemRecord item = this.resultList.SelectedItem as ItemRecord;
        if (item == null)
            return;

        string code = item.GenId.Length != 0 ? item.GenId : item.SubText;
        this.selectedHandler(item.KindLabel, item.SubText, item.Name, code, item.UserName, Convert.ToString(item.Identity), item.Photo, this.searchTextBox.Text);

        if (this.closeOnSelect)
            this.Close();
    }
}
