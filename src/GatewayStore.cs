using System;
using System.Collections.Generic;
using System.Threading;
using MySql.Data.MySqlClient;

/// <summary>
/// The gateway's database side: it connects to the target database
/// (AppConfig.ProfileSettings), hands the outbox (smsgateway_outbox) to the modems, stores and
/// answers received messages (gateway_inbox, CommandProcessor), keeps the log and report lines and
/// the auto-reply's requests, and hands each event to the handler as a FailureInfo.
/// Each call opens its own connection, so the UI thread and the outbox thread share none.
/// </summary>
public sealed class GatewayStore
{
    private const string PhoneColumns = "office_phone1,office_phone2,home_phone1,home_phone2,cellular_phone1,cellular_phone2,ext_phone1,ext_phone2";

    private readonly MessageDispatcher dispatcher;
    private readonly List<string[]> requests = new List<string[]>();
    private readonly object outboxLock = new object();
    private Action<FailureInfo> handler;
    private volatile bool connected;
    private Thread outboxThread;

    public GatewayStore(MessageDispatcher dispatcher)
    {
        this.dispatcher = dispatcher;
    }

    public void SetHandler(Action<FailureInfo> handler)
    {
        this.handler = handler;
    }

    /// <summary>Drops what a previous run left.</summary>
    public void Reset()
    {
        Clear();
    }

    /// <summary>
    /// Connects to the target database: a CheckDatabase event (the dispatcher installs
    /// nextsmsstatus), then Connect with Index 1, or Connect with Index -1 and the error. While
    /// connected, a thread hands the waiting outbox to the modems every few seconds.
    /// </summary>
    public void Start()
    {
        try
        {
            Open().Close();
        }
        catch (Exception ex)
        {
            Report(new FailureInfo(OperationType.Connect, -1, ex.Message, null, ex));
            return;
        }
        connected = true;
        Report(new FailureInfo(OperationType.CheckDatabase, 0, AppConfig.ProfileSettings.Database, null, null));
        Report(new FailureInfo(OperationType.Connect, 1, AppConfig.ProfileSettings.Database, null, null));
        if (outboxThread == null || !outboxThread.IsAlive)
        {
            outboxThread = new Thread(WatchOutbox);
            outboxThread.IsBackground = true;
            outboxThread.Start();
        }
    }

    private void WatchOutbox()
    {
        while (connected)
        {
            Thread.Sleep(Thresholds.LongDelay);
            Flush();
        }
    }

    /// <summary>
    /// Hands every waiting outbox message to the modems (RouteMessage) once a channel is ready,
    /// marking it '1' (handed); MarkSent marks it '2' when the modem reports it sent. A flush
    /// already running on the other thread is not waited for.
    /// </summary>
    public void Flush()
    {
        if (!connected || !AppSettings.FeatureFlags.ModemsConnected || !AnyChannelReady())
        {
            return;
        }
        if (!Monitor.TryEnter(outboxLock))
        {
            return;
        }
        try
        {
            List<object[]> waiting = new List<object[]>();
            using (MySqlConnection connection = Open())
            {
                MySqlCommand command = new MySqlCommand("SELECT id, phone, message FROM smsgateway_outbox WHERE sent='0' ORDER BY id", connection);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        waiting.Add(new object[] { reader[0], Convert.ToString(reader[1]), Convert.ToString(reader[2]) });
                    }
                }
                command = new MySqlCommand("UPDATE smsgateway_outbox SET sent='1' WHERE id=@id", connection);
                foreach (object[] row in waiting)
                {
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@id", row[0]);
                    command.ExecuteNonQuery();
                    dispatcher.RouteMessage((string)row[1], (string)row[2], Convert.ToInt32(row[0]));
                }
            }
        }
        catch (Exception ex)
        {
            Fail(ex);
        }
        finally
        {
            Monitor.Exit(outboxLock);
        }
    }

    private static bool AnyChannelReady()
    {
        for (int i = 0; i < AppConfig.EntryList.Count(); i++)
        {
            if (AppConfig.EntryList.Items().Get(i).Enabled && AppConfig.EntryList.Items().Get(i).IsReady())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Answers the stored messages that have no reply yet (called once the database is connected).
    /// </summary>
    public void LoadInbox()
    {
        if (!connected)
        {
            return;
        }
        List<object[]> waiting = new List<object[]>();
        try
        {
            using (MySqlConnection connection = Open())
            {
                MySqlCommand command = new MySqlCommand("SELECT id, message, sender FROM gateway_inbox WHERE is_reply='0' ORDER BY id", connection);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        waiting.Add(new object[] { Convert.ToInt32(reader[0]), Convert.ToString(reader[1]), Convert.ToString(reader[2]) });
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Fail(ex);
        }
        foreach (object[] row in waiting)
        {
            Answer((int)row[0], (string)row[1], (string)row[2]);
        }
    }

    /// <summary>
    /// Disconnects: the outbox thread ends and a Disconnect event with Index 1 follows.
    /// </summary>
    public void Stop()
    {
        if (!connected)
        {
            return;
        }
        connected = false;
        Report(new FailureInfo(OperationType.Disconnect, 1, AppConfig.ProfileSettings.Database, null, null));
    }

    public void Close()
    {
        connected = false;
    }

    /// <summary>Drops the waiting work.</summary>
    public void Clear()
    {
        lock (requests)
        {
            requests.Clear();
        }
    }

    /// <summary>
    /// Marks a handed-out outbox message sent. The id is the outbox row's, given with the message
    /// to RouteMessage; a message from elsewhere (bulk send, auto-reply) has id 0 and matches no row.
    /// </summary>
    public void MarkSent(int id)
    {
        Execute("UPDATE smsgateway_outbox SET sent='2' WHERE id=@p0 AND sent='1'", id);
    }

    /// <summary>
    /// Stores a message a modem received in gateway_inbox and answers it.
    /// </summary>
    public void MarkReceived(int id, string text, string phone)
    {
        if (!connected)
        {
            return;
        }
        long inboxId;
        try
        {
            using (MySqlConnection connection = Open())
            {
                MySqlCommand command = new MySqlCommand("INSERT INTO gateway_inbox (sender, message) VALUES (@sender, @message)", connection);
                command.Parameters.AddWithValue("@sender", phone);
                command.Parameters.AddWithValue("@message", text);
                command.ExecuteNonQuery();
                inboxId = command.LastInsertedId;
            }
        }
        catch (Exception ex)
        {
            Fail(ex);
            return;
        }
        Answer((int)inboxId, text, phone);
    }

    /// <summary>
    /// Runs the auto-reply on one inbox message; a reply is marked on the row, shown as a Message
    /// event and routed back to the sender through the modems.
    /// </summary>
    private void Answer(int inboxId, string text, string phone)
    {
        try
        {
            string reply;
            using (MySqlConnection connection = Open())
            {
                reply = new CommandProcessor(this, connection).Handle(inboxId, text, phone);
            }
            if (reply.Length == 0)
            {
                return;
            }
            Execute("UPDATE gateway_inbox SET is_reply='1' WHERE id=@p0", inboxId);
            Report(new FailureInfo(OperationType.Message, 1, reply, phone, null));
            dispatcher.RouteMessage(phone, reply);
        }
        catch (Exception ex)
        {
            Fail(ex);
        }
    }

    public void WriteLog(DateTime time, string source, string message, string detail)
    {
        Execute("INSERT INTO smsgateway_log (log_time, source, message, detail) VALUES (@p0, @p1, @p2, @p3)", time, source, message, detail);
    }

    public void WriteReport(DateTime time, string source, string message, string detail)
    {
        Execute("INSERT INTO smsgateway_report (log_time, source, message, detail) VALUES (@p0, @p1, @p2, @p3)", time, source, message, detail);
    }

    /// <summary>
    /// The sender's level; CommandProcessor answers only senders below RuntimeSettings.MaxLevel.
    /// A sender listed in clients (as 08… or +628…) has level 0, any other MaxLevel.
    /// </summary>
    public int GetLevel(string sender)
    {
        string local = sender.IndexOf("+62") == 0 ? "0" + sender.Substring(3) : sender;
        string international = sender.IndexOf("0") == 0 ? "+62" + sender.Substring(1) : sender;
        using (MySqlConnection connection = Open())
        {
            MySqlCommand command = new MySqlCommand("SELECT COUNT(*) FROM clients WHERE @p0 IN (" + PhoneColumns + ") OR @p1 IN (" + PhoneColumns + ")", connection);
            command.Parameters.AddWithValue("@p0", local);
            command.Parameters.AddWithValue("@p1", international);
            return Convert.ToInt32(command.ExecuteScalar()) > 0 ? 0 : AppSettings.RuntimeSettings.MaxLevel;
        }
    }

    /// <summary>
    /// Keeps a ganti/hapus/reset request from an SMS for the database to carry out.
    /// </summary>
    public void QueueRequest(string content, string sender, string action)
    {
        lock (requests)
        {
            requests.Add(new string[] { content, sender, action });
        }
    }

    private static MySqlConnection Open()
    {
        MySqlConnection connection = new MySqlConnection(AppConfig.ProfileSettings.GetConnectionString());
        connection.Open();
        return connection;
    }

    /// <summary>
    /// Runs one statement with its values as @p0, @p1, … while connected; a failure is reported.
    /// </summary>
    private void Execute(string sql, params object[] values)
    {
        if (!connected)
        {
            return;
        }
        try
        {
            using (MySqlConnection connection = Open())
            {
                MySqlCommand command = new MySqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }
        catch (Exception ex)
        {
            Fail(ex);
        }
    }

    private void Fail(Exception ex)
    {
        FileLogger.Write("GatewayStore", ex.Message, ex);
        Report(new FailureInfo(OperationType.Failure, -1, ex.Message, null, ex));
    }

    private void Report(FailureInfo info)
    {
        Action<FailureInfo> h = handler;
        if (h != null)
        {
            h(info);
        }
    }
}
