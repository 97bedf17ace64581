using System;

public enum RecordKind
{
    StatusReport
}

public enum RecordStatus
{
    Ok,
    Undelivered,
    TempError
}

/// <summary>
/// Base of a parsed modem record (EncodedRecord is the status report): its kind, the channel index
/// it came from and the phone number it came with.
/// </summary>
public class RecordBase
{
    public readonly RecordKind Kind;
    public readonly int Index;
    public readonly string Phone;
    /// <summary>Message reference.</summary>
    protected internal int MessageReference;
    /// <summary>Recipient number.</summary>
    protected internal string Recipient;
    /// <summary>Status text.</summary>
    protected internal string StatusText;
    /// <summary>Record time.</summary>
    protected internal DateTime RecordTime;

    public RecordBase(RecordKind kind, int index, string phone)
    {
        Kind = kind;
        Index = index;
        Phone = phone;
    }
}
