/// <summary>
/// One message a worker read from its modem (JobResult.Response of Receive).
/// </summary>
public sealed class DownloadItem
{
    public int MessageId;
    public string PhoneNumber;
    public string MessageText;

    public DownloadItem(int messageId, string phoneNumber, string messageText)
    {
        MessageId = messageId;
        PhoneNumber = phoneNumber;
        MessageText = messageText;
    }
}
