using System.Collections.Generic;

/// <summary>
/// One outbox message as a worker sent it.
/// </summary>
public sealed class FileEntry
{
    private readonly int id;
    private readonly string phoneNumber;
    private readonly string text;

    public FileEntry(int id, string phoneNumber, string text)
    {
        this.id = id;
        this.phoneNumber = phoneNumber;
        this.text = text;
    }

    public int IdMessage() { return id; }
    public string ToPhoneNumber() { return phoneNumber; }
    public string MessageText() { return text; }
}

/// <summary>
/// The messages one send job handled (JobResult.Response of SendBatch/ResendBatch).
/// </summary>
public sealed class EntryBatch : List<FileEntry>
{
}
