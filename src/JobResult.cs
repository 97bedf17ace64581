using System;

/// <summary>
/// What a modem job was (the dispatcher, GatewayForm and MainForm2 read one set of names).
/// </summary>
public enum JobKind
{
    Connect,
    Reconnect,
    Identify,
    Query,
    Receive,
    SendBatch,
    ResendBatch,
    ModemState,
    Disconnect,
    Reset,
    Message,
    StatusReport
}

/// <summary>
/// Outcome of one ChannelWorker job: Result 1 is success and -1 failure; Channel is the
/// channel (entry) index; Response carries the job's payload (EntryBatch, DownloadItem, state text,
/// EncodedRecord).
/// </summary>
public sealed class JobResult
{
    public JobResult(JobKind kind, int channel, int result, object response, string responseText, Exception error)
    {
        this.Kind = kind;
        this.Channel = channel;
        this.Result = result;
        this.Response = response;
        this.ResponseText = responseText;
        this.Error = error;
    }

    public JobKind Kind;
    public int Channel;
    public int Result;
    public object Response;
    public string ResponseText;
    public Exception Error;
}
