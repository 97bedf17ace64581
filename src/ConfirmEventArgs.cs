using System;

/// <summary>
/// Arguments of the Notifier callbacks; a handler declines by setting Accepted to false.
/// </summary>
public sealed class ConfirmEventArgs : EventArgs
{
    public bool Accepted { get; set; }
}
