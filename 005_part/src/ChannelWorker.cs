using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// One GSM modem channel: entry `index` of AppConfig.EntryList (port name and baud rate in
/// GetPorts().GetItem(index)). Each request is queued as a job; the ChannelRun thread carries the
/// jobs out in order and hands each outcome to the handler as a JobResult.
/// The AT-command work on the serial port is not written yet: Execute reports every job as failed.
/// </summary>
public sealed class ChannelWorker
{
    private sealed class Job
    {
        public JobKind Kind;
        public string Number;
        public string Text;
    }

    private readonly int index;
    private readonly Queue<Job> jobs = new Queue<Job>();
    private Action<JobResult> handler;
    private volatile bool stopping;

    public ChannelWorker(int index)
    {
        this.index = index;
    }

    public void SetHandler(Action<JobResult> handler)
    {
        this.handler = handler;
    }

    /// <summary>
    /// Makes the worker ready for a new run: no jobs left over, not stopping.
    /// </summary>
    public void Prepare()
    {
        lock (jobs)
        {
            jobs.Clear();
            stopping = false;
        }
    }

    /// <summary>Opens the modem's port (a Connect result).</summary>
    public void Start() { Enqueue(JobKind.Connect, null, null); }

    /// <summary>Closes the modem's port (a Disconnect result).</summary>
    public void Stop() { Enqueue(JobKind.Disconnect, null, null); }

    /// <summary>Sets the modem up after it opened (a ModemState result).</summary>
    public void Configure() { Enqueue(JobKind.ModemState, null, null); }

    /// <summary>Asks the modem who it is (an Identify result; success marks the entry ready).</summary>
    public void QueryStatus() { Enqueue(JobKind.Identify, null, null); }

    /// <summary>Checks the modem and its waiting work (a Query result).</summary>
    public void Check() { Enqueue(JobKind.Query, null, null); }

    /// <summary>Reports the modem's state while idle (a ModemState result).</summary>
    public void ReportIdle() { Enqueue(JobKind.ModemState, null, null); }

    /// <summary>Sends one message (a SendBatch result).</summary>
    public void Send(string number, string text) { Enqueue(JobKind.SendBatch, number, text); }

    /// <summary>Sends a status text (a Message result).</summary>
    public void Send(string text) { Enqueue(JobKind.Message, null, text); }

    /// <summary>
    /// Gives the channel up after repeated errors: the waiting jobs are dropped.
    /// </summary>
    public void Fail()
    {
        lock (jobs)
        {
            jobs.Clear();
        }
    }

    public void RequestStop()
    {
        stopping = true;
    }

    /// <summary>
    /// Wakes the thread so it sees the stop request.
    /// </summary>
    public void Close()
    {
        lock (jobs)
        {
            Monitor.PulseAll(jobs);
        }
    }

    /// <summary>
    /// Called by the ChannelRun thread: waits up to `wait` ms for a job and carries it out.
    /// </summary>
    public void RunNext(int wait)
    {
        Job job = null;
        lock (jobs)
        {
            if (jobs.Count == 0 && !stopping)
            {
                Monitor.Wait(jobs, wait);
            }
            if (jobs.Count > 0 && !stopping)
            {
                job = jobs.Dequeue();
            }
        }
        if (job != null)
        {
            Execute(job);
        }
    }

    private void Enqueue(JobKind kind, string number, string text)
    {
        lock (jobs)
        {
            jobs.Enqueue(new Job { Kind = kind, Number = number, Text = text });
            Monitor.PulseAll(jobs);
        }
    }

    private void Execute(Job job)
    {
        string port = AppConfig.EntryList.GetPorts().GetItem(index).portNumber;
        Exception error = new NotSupportedException("Modem " + port + ": the modem worker is not written yet.");
        Report(new JobResult(job.Kind, index, -1, null, error.Message, error));
    }

    private void Report(JobResult result)
    {
        Action<JobResult> h = handler;
        if (h != null && !stopping)
        {
            h(result);
        }
    }
}
