using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Schedule window of the console's settings tab. The source holds nothing of its content, so it is the plain window.
/// </summary>
public sealed class ScheduleForm : Form
{
    private readonly RecordRepository Repository;
    private readonly MessageDispatcher Dispatcher;

    public ScheduleForm(RecordRepository Repository, MessageDispatcher Dispatcher)
    {
        this.Repository = Repository;
        this.Dispatcher = Dispatcher;
        this.ClientSize = new Size(640, 400);
        this.Text = "Schedule";
    }
}
