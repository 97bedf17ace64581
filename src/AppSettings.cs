public sealed partial class AppSettings
{
    /// <summary>
    /// State of the gateway's channels (RuntimeSettings.CurrentState).
    /// </summary>
    public enum ChannelState
    {
        Stopped,
        Running
    }
}
