using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs connect and update-info requests on one background thread, one at a time; a request made
/// while stopped or busy is dropped.
/// </summary>
internal sealed class Coordinator
{
    private Thread worker;
    private bool running;
    private bool busy;
    private readonly Form owner;
    private string command;
    private object argument;
    /// <summary>
    /// Static, so every instance shares one connection state, read through the getters from any
    /// thread.
    /// </summary>
    private static bool connected;
    private static string connectedServer;
    private static string connectedPath;
    private static string connectedLabel;
    private ReloadHandler statusHandlers;
    private readonly ManualResetEvent signal = new ManualResetEvent(false);

    public Coordinator(Form owner)
    {
        this.owner = owner;
    }

    public static bool IsConnected()
    {
        return connected;
    }

    public static string GetConnectedServer()
    {
        return connectedServer;
    }

    public static string GetConnectedPath()
    {
        return connectedPath;
    }

    public static string GetConnectedLabel()
    {
        return connectedLabel;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStatusHandler(ReloadHandler handler)
    {
        statusHandlers += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStatusHandler(ReloadHandler handler)
    {
        statusHandlers -= handler;
    }

    /// <summary>
    /// Marshals to the owner form's thread so handlers can touch controls; at least one handler
    /// must be registered, because the delegate is invoked without a check.
    /// </summary>
    private void RaiseStatus(SessionEvent status, string message)
    {
        if (owner.InvokeRequired)
        {
            ReloadHandler callback = new ReloadHandler(this.RaiseStatus);
            owner.Invoke(callback, new object[] { status, message });
            return;
        }
        statusHandlers(status, message);
    }

    public void StartWorker()
    {
        if (running)
        {
            return;
        }
        worker = new Thread(new ThreadStart(WorkerLoop));
        worker.Start();
        running = true;
    }

    public void StopWorker()
    {
        // The loop checks running after it wakes, so clearing it before the signal makes the
        // worker exit.
        running = false;
        signal.Set();
    }

    private void WorkerLoop()
    {
        while (signal.WaitOne())
        {
            busy = true;
            // The reset comes before the work, so a StopWorker during the work leaves the signal
            // set and the next pass exits.
            signal.Reset();
            if (!running)
            {
                return;
            }
            // Any other command counts as a connect whose argument is a ManualResetEvent or null.
            if (command.Equals(KeyProvider.GetString(15509582)))
            {
                // Connects first when no server has answered yet.
                if (!connected)
                {
                    Connect(null);
                }
                RequestUpdateInfo((string)argument);
            }
            else
            {
                Connect((ManualResetEvent)argument);
            }
            busy = false;
        }
    }

    private void RequestUpdateInfo(string value)
    {
        FormRequest request = new FormRequest();
        request.AddField(KeyProvider.GetString(15509440), KeyProvider.GetString(15509582));
        request.AddField(KeyProvider.GetString(15509595), value);
        request.AddField(KeyProvider.GetString(15509544), AppConfig.ClientVersion);
        string response = string.Empty;
        int attempt = 0;
        // Up to three attempts, and only a thrown exception retries. Only the third failure is
        // reported and logged; response holds the last body returned, or stays empty if no post
        // returned.
        while (attempt < 3)
        {
            try
            {
                RaiseStatus(SessionEvent.Information, KeyProvider.GetString(15509561));
                response = request.Post(connectedPath);
                RaiseStatus(SessionEvent.ReceiveUpdateInfo, response);
            }
            catch (Exception ex)
            {
                attempt++;
                if (attempt >= 3)
                {
                    RaiseStatus(SessionEvent.Error, KeyProvider.GetString(15509700));
                    FileLogger.Write(KeyProvider.GetString(15509655), KeyProvider.GetString(15513441), ex);
                    FileLogger.Write(KeyProvider.GetString(15509655), KeyProvider.GetString(15513387) + response + KeyProvider.GetString(15513583));
                }
                continue;
            }
            break;
        }
    }

    private void Connect(ManualResetEvent done)
    {
        // Servers are tried in list order, and the first that accepts the post ends the loop; each
        // failure is reported and logged for that server.
        for (int index = 0; index < AppConfig.ServerList.Length; index++)
        {
            string url = string.Format(KeyProvider.GetString(15513587), AppConfig.ServerList[index], AppConfig.ServicePort);
            try
            {
                FormRequest request = new FormRequest();
                request.AddField(KeyProvider.GetString(15509440), KeyProvider.GetString(15513550));
                request.Post(url);
                // Nothing in this class sets connected back to false, so a later failed Connect
                // keeps the earlier server's values.
                connected = true;
                connectedServer = AppConfig.ServerList[index];
                connectedPath = url;
                connectedLabel = string.Format(KeyProvider.GetString(15513555), AppConfig.ServerList[index]);
            }
            catch (Exception ex)
            {
                RaiseStatus(SessionEvent.Error, KeyProvider.GetString(15513516) + AppConfig.ServerList[index]);
                FileLogger.Write(KeyProvider.GetString(15509655), KeyProvider.GetString(15513516) + AppConfig.ServerList[index], ex);
                continue;
            }
            break;
        }
        if (!IsConnected())
        {
            RaiseStatus(SessionEvent.Error, KeyProvider.GetString(15513499));
        }
        else
        {
            RaiseStatus(SessionEvent.Connected, KeyProvider.GetString(15513122) + connectedServer);
        }
        // Set after success and failure alike, so a caller waiting on it is released.
        if (done != null)
        {
            done.Set();
        }
    }

    public void RequestConnect(ManualResetEvent done)
    {
        // The caller gets no signal when the request is dropped, so anyone waiting on done must
        // allow for that.
        if (!running || busy)
        {
            return;
        }
        command = KeyProvider.GetString(15513150);
        argument = done;
        signal.Set();
    }

    public void RequestCommand(int value)
    {
        if (!running || busy)
        {
            return;
        }
        command = KeyProvider.GetString(15509582);
        // The number travels in its string form, for example 42 becomes "42".
        argument = Convert.ToString(value);
        signal.Set();
    }

    public delegate void ReloadHandler(SessionEvent status, string message);
}
