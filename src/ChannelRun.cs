using System.Threading;

/// <summary>
/// The thread of one ChannelWorker: it carries out the worker's queued jobs until asked to stop.
/// </summary>
public sealed class ChannelRun
{
    private readonly ChannelWorker worker;
    private readonly Thread thread;
    private volatile bool stopRequested;

    public ChannelRun(ChannelWorker worker)
    {
        this.worker = worker;
        thread = new Thread(Loop);
        thread.IsBackground = true;
    }

    public void Start()
    {
        thread.Start();
    }

    public void RequestStop()
    {
        stopRequested = true;
    }

    /// <summary>
    /// Called on the window's thread, which the worker's results reach through a blocking Invoke:
    /// the window's messages are handled while waiting, so a result on its way cannot hang the wait.
    /// </summary>
    public void Join()
    {
        while (!thread.Join(50))
        {
            System.Windows.Forms.Application.DoEvents();
        }
    }

    private void Loop()
    {
        while (!stopRequested)
        {
            worker.RunNext(200);
        }
    }
}
