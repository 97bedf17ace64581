using System;
using System.Collections.Generic;

/// <summary>
/// The gateway's database side (the 005 record store): it connects to the target database
/// (AppConfig.ProfileSettings), reads the inbox and outbox, keeps the log and report lines and the
/// auto-reply's requests, and hands each event to the handler as a FailureInfo.
/// The database work is not written yet: Start reports a failed connect and nothing is read.
/// </summary>
public sealed class GatewayStore
{
    private readonly MessageDispatcher dispatcher;
    private readonly List<string[]> requests = new List<string[]>();
    private Action<FailureInfo> handler;

    public GatewayStore(MessageDispatcher dispatcher)
    {
        this.dispatcher = dispatcher;
    }

    public void SetHandler(Action<FailureInfo> handler)
    {
        this.handler = handler;
    }

    /// <summary>Drops what a previous run left.</summary>
    public void Reset()
    {
        Clear();
    }

    /// <summary>Connects to the target database (a Connect event).</summary>
    public void Start()
    {
        Exception error = new NotSupportedException("Database " + AppConfig.ProfileSettings.Database + "@" + AppConfig.ProfileSettings.Host + ": the database store is not written yet.");
        Report(new FailureInfo(OperationType.Connect, -1, error.Message, null, error));
    }

    /// <summary>Sends what waits in the outbox (called once the modems are connected).</summary>
    public void Flush()
    {
    }

    /// <summary>Reads what waits in the inbox (called once the database is connected).</summary>
    public void LoadInbox()
    {
    }

    public void Stop()
    {
    }

    public void Close()
    {
    }

    /// <summary>Drops the waiting work.</summary>
    public void Clear()
    {
        lock (requests)
        {
            requests.Clear();
        }
    }

    public void MarkSent(int id)
    {
    }

    public void MarkReceived(int id, string text, string phone)
    {
    }

    public void WriteLog(DateTime time, string source, string message, string detail)
    {
    }

    public void WriteReport(DateTime time, string source, string message, string detail)
    {
    }

    /// <summary>
    /// The sender's level; CommandProcessor answers only senders below RuntimeSettings.MaxLevel.
    /// No sender is known yet, so every sender gets MaxLevel.
    /// </summary>
    public int GetLevel(string sender)
    {
        return AppSettings.RuntimeSettings.MaxLevel;
    }

    /// <summary>
    /// Keeps a ganti/hapus/reset request from an SMS for the database to carry out.
    /// </summary>
    public void QueueRequest(string content, string sender, string action)
    {
        lock (requests)
        {
            requests.Add(new string[] { content, sender, action });
        }
    }

    private void Report(FailureInfo info)
    {
        Action<FailureInfo> h = handler;
        if (h != null)
        {
            h(info);
        }
    }
}
