/// <summary>
/// Names session events: connect, disconnect, error, information, and received update info, file
/// lists or files.
/// </summary>
internal enum SessionEvent
{
    Connected = 1,
    Disconnected = 2,
    Error = 3,
    Information = 4,
    ReceiveUpdateInfo = 5,
    ReceiveFileList = 6,
    ReceiveFile = 7
}
