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

    public void Join()
    {
        thread.Join();
    }

    private void Loop()
    {
        while (!stopRequested)
        {
            worker.RunNext(200);
        }
    }
}
