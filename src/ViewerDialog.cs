using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

/// <summary>
/// Contact picker of the bulk window: lists the clients (name and mobile number) of the target
/// database; Select hands each ticked one to BulkEntryForm.AppendEntry.
/// </summary>
public sealed class ViewerDialog : Form
{
    private readonly BulkEntryForm owner;
    internal ListView ContactList;
    internal Button SelectButton;
    internal Button CloseButton;

    public ViewerDialog(BulkEntryForm owner)
    {
        this.owner = owner;
        ContactList = new ListView();
        ContactList.CheckBoxes = true;
        ContactList.View = View.Details;
        ContactList.FullRowSelect = true;
        ContactList.Columns.Add("Nama Klien", 200);
        ContactList.Columns.Add("Nomor Telepon", 140);
        ContactList.Location = new System.Drawing.Point(12, 12);
        ContactList.Size = new System.Drawing.Size(370, 300);
        SelectButton = new Button();
        SelectButton.Text = "Select";
        SelectButton.Location = new System.Drawing.Point(226, 320);
        SelectButton.Click += SelectButtonClick;
        CloseButton = new Button();
        CloseButton.Text = "Close";
        CloseButton.Location = new System.Drawing.Point(307, 320);
        CloseButton.Click += delegate { Close(); };
        Controls.Add(ContactList);
        Controls.Add(SelectButton);
        Controls.Add(CloseButton);
        ClientSize = new System.Drawing.Size(394, 355);
        Text = "Select ...";
        Load += ViewerDialogLoad;
    }

    /// <summary>
    /// Rows come in client_name order. On failure the error is reported, and rows already read stay
    /// listed.
    /// </summary>
    private void ViewerDialogLoad(object sender, EventArgs e)
    {
        try
        {
            using (MySqlConnection connection = new MySqlConnection(AppConfig.ProfileSettings.GetConnectionString()))
            {
                connection.Open();
                MySqlCommand command = new MySqlCommand("SELECT client_name, cellular_phone1 FROM clients ORDER BY client_name", connection);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Convert.ToString turns a NULL column into an empty string. The phone
                        // always goes into SubItems[1], which SelectButtonClick reads.
                        ContactList.Items.Add(Convert.ToString(reader[0])).SubItems.Add(Convert.ToString(reader[1]));
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport("ViewerDialog", ex.Message, ex);
        }
    }

    private void SelectButtonClick(object sender, EventArgs e)
    {
        // Only ticked rows count, not selected ones. With none ticked, the dialog just closes.
        foreach (ListViewItem item in ContactList.CheckedItems)
        {
            owner.AppendEntry(item.Text, item.SubItems[1].Text);
        }
        Close();
    }
}
