/// <summary>
/// Holds the three notification handlers MainForm registers: the first two ask the disk monitor
/// for a new reading, the third answers a confirmation.
/// </summary>
public sealed class Notifier
{
    private Callback firstHandlers;
    private Callback secondHandlers;
    private Callback thirdHandlers;

    public void AddFirstHandler(Callback handler)
    {
        this.firstHandlers += handler;
    }

    public void AddSecondHandler(Callback handler)
    {
        this.secondHandlers += handler;
    }

    public void AddThirdHandler(Callback handler)
    {
        this.thirdHandlers += handler;
    }
}
