using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// A background thread that answers each queued form with HasFlaggedDisks, in queue order, on that
/// form's UI thread when needed.
/// </summary>
public sealed class UiInvoker
{
    #region Fields

    private Thread workerThread;
    private readonly ManualResetEvent signal = new ManualResetEvent(false);
    private readonly List<PendingCall> pendingCalls = new List<PendingCall>();
    public bool HasFlaggedDisks;
    private bool isRunning;

    #endregion


    #region Konstruktor

    public UiInvoker()
    {
        // Do nothing
    }

    #endregion


    #region Public Methods

    public void Start()
    {
        if (isRunning) return;

        isRunning = true;
        workerThread = new Thread(Run);
        workerThread.Start();
    }

    public void Stop()
    {
        if (!isRunning) return;
        // The flag is cleared before Set, so the woken worker returns. Queued calls stay until the
        // next Start.
        isRunning = false;
        signal.Set();
    }

    public void Enqueue(Form form, ConfirmCallback callback)
    {
        PendingCall call;
        lock (pendingCalls)
        {
            pendingCalls.Add(call = new PendingCall { Callback = callback, TargetForm = form });
        }

        // Set comes after the add, and the worker resets the signal before draining. A call added
        // mid-drain is either drained or wakes the worker again.
        signal.Set();
    }
    #endregion Public Methods
    #region Private Methods

    private bool HasPendingCalls()
    {
        bool result;
        lock (pendingCalls) result = pendingCalls.Count != 0;

        return result;
    }

    private PendingCall DequeueCall()
    {
        PendingCall call;
        lock (pendingCalls)
        {
            call = pendingCalls[0];
            pendingCalls.RemoveAt(0);
        }

        return call;
    }

    private void Run()
    {
        while (isRunning)
        {
            signal.WaitOne();
            // Resetting here, before the drain, keeps a Set made during draining from being lost.
            signal.Reset();

            if (isRunning == false) return;

            // A worker that Stop and a new Start have replaced leaves the queue to the new one,
            // passing on the wake-up it took.
            if (workerThread != Thread.CurrentThread)
            {
                signal.Set();
                return;
            }

            while (HasPendingCalls())
            {
                PendingCall call = DequeueCall();
                // A form closed while its call waited has nothing left to answer.
                if (call.TargetForm.IsDisposed) continue;
                // Invoke blocks until the form's thread has run the callback, so calls never
                // overlap.
                if (call.TargetForm.InvokeRequired) call.TargetForm.Invoke(call.Callback, HasFlaggedDisks);
                else call.Callback(HasFlaggedDisks);
            }
        }
    }

    #endregion Private Methods

    #region Private Classes

    sealed class PendingCall
    {
        #region Fields

        public ConfirmCallback Callback;
        public Form TargetForm;

        #endregion Fields
    }

    #endregion Private Classes
}
