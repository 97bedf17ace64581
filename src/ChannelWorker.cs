using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;

/// <summary>
/// One GSM modem channel: entry `index` of AppConfig.EntryList (port name and baud rate in
/// GetPorts().GetItem(index)). Each request is queued as a job; the ChannelRun thread carries the
/// jobs out in order and hands each outcome to the handler as a JobResult.
/// The modem is spoken to with standard GSM AT commands (GSM 07.05/07.07) in text mode; status reports
/// are kept in the modem's "SR" memory and read as PDUs for EncodedRecord. While no job waits, the
/// thread reads what the modem announces (+CMTI: a received message, +CDSI: a status report).
/// </summary>
public sealed class ChannelWorker
{
    private sealed class Job
    {
        public JobKind Kind;
        public string Number;
        public string Text;
        public int Id;
    }

    // The characters of one SMS in text mode.
    private const int PartLength = 160;

    private readonly int index;
    private readonly Queue<Job> jobs = new Queue<Job>();
    // One job at a time on the port, however many runs carry this worker's jobs.
    private readonly object busy = new object();
    private readonly Queue<string> notices = new Queue<string>();
    private volatile SerialPort port;
    private Action<JobResult> handler;
    private volatile bool stopping;

    public ChannelWorker(int index)
    {
        this.index = index;
    }

    public void SetHandler(Action<JobResult> handler)
    {
        this.handler = handler;
    }

    /// <summary>
    /// Makes the worker ready for a new run: no jobs left over, not stopping.
    /// </summary>
    public void Prepare()
    {
        lock (jobs)
        {
            jobs.Clear();
            stopping = false;
        }
    }

    /// <summary>Opens the modem's port (a Connect result).</summary>
    public void Start() { Enqueue(JobKind.Connect, null, null); }

    /// <summary>Closes the modem's port (a Disconnect result).</summary>
    public void Stop() { Enqueue(JobKind.Disconnect, null, null); }

    /// <summary>Sets the modem up after it opened (a ModemState result).</summary>
    public void Configure() { Enqueue(JobKind.ModemState, null, null); }

    /// <summary>Asks the modem who it is (an Identify result; success marks the entry ready).</summary>
    public void QueryStatus() { Enqueue(JobKind.Identify, null, null); }

    /// <summary>Checks the modem and its waiting work (a Query result).</summary>
    public void Check() { Enqueue(JobKind.Query, null, null); }

    /// <summary>Reports the modem's state while idle (a ModemState result).</summary>
    public void ReportIdle() { Enqueue(JobKind.ModemState, null, null); }

    /// <summary>Sends one message (a SendBatch result carrying it as FileEntry(id, number, text)).</summary>
    public void Send(string number, string text, int id = 0) { Enqueue(JobKind.SendBatch, number, text, id); }

    /// <summary>Sends a status text (a Message result).</summary>
    public void Send(string text) { Enqueue(JobKind.Message, null, text); }

    /// <summary>
    /// Gives the channel up after repeated errors: the waiting jobs are dropped.
    /// </summary>
    public void Fail()
    {
        lock (jobs)
        {
            jobs.Clear();
        }
    }

    public void RequestStop()
    {
        stopping = true;
    }

    /// <summary>
    /// Wakes the thread so it sees the stop request, and closes the modem's port.
    /// </summary>
    public void Close()
    {
        lock (jobs)
        {
            Monitor.PulseAll(jobs);
        }
        ClosePort();
    }

    /// <summary>
    /// Called by the ChannelRun thread: waits up to `wait` ms for a job and carries it out.
    /// </summary>
    public void RunNext(int wait)
    {
        lock (busy)
        {
            Job job = null;
            lock (jobs)
            {
                if (jobs.Count == 0 && !stopping)
                {
                    Monitor.Wait(jobs, wait);
                }
                if (jobs.Count > 0 && !stopping)
                {
                    job = jobs.Dequeue();
                }
            }
            if (job != null)
            {
                Execute(job);
            }
            // Close may drop the port from the other thread at any time.
            SerialPort serial = port;
            if (serial != null && serial.IsOpen && !stopping)
            {
                ReadNotices(serial);
            }
        }
    }

    private void Enqueue(JobKind kind, string number, string text, int id = 0)
    {
        lock (jobs)
        {
            jobs.Enqueue(new Job { Kind = kind, Number = number, Text = text, Id = id });
            Monitor.PulseAll(jobs);
        }
    }

    private ModemPort Entry { get { return AppConfig.EntryList.GetPorts().GetItem(index); } }

    private void Execute(Job job)
    {
        JobResult result;
        try
        {
            result = new JobResult(job.Kind, index, 1, Carry(job), null, null);
        }
        catch (Exception ex)
        {
            result = new JobResult(job.Kind, index, -1, null, ex.Message, ex);
        }
        Report(result);
    }

    /// <summary>
    /// Carries out one job on the modem and returns the result's Response; a failure throws.
    /// </summary>
    private object Carry(Job job)
    {
        switch (job.Kind)
        {
            case JobKind.Connect:
            case JobKind.Reconnect:
                OpenPort();
                return Entry.Name;
            case JobKind.ModemState:
                // Text mode; CSMP first octet 49 asks for a status report of each message sent;
                // CNMI announces received messages (+CMTI) and stored status reports (+CDSI).
                Command("AT+CMGF=1");
                Command("AT+CSMP=49,167,0,0");
                Command("AT+CNMI=2,1,0,2,0");
                Command("AT+CPMS=\"SM\",\"SM\",\"SM\"");
                if (Entry.portSmsc.Length > 0)
                {
                    Command("AT+CSCA=\"" + Entry.portSmsc + "\"");
                }
                // The state: operator and signal (+CSQ: rssi,ber).
                string signal = Command("AT+CSQ")[0];
                return Quoted(Command("AT+COPS?")[0]) + " " + signal.Substring(signal.IndexOf(':') + 1).Trim();
            case JobKind.Identify:
                if (Command("AT+CPIN?")[0].IndexOf("READY") < 0)
                {
                    throw new IOException("Modem " + Entry.Name + ": SIM not ready.");
                }
                return Command("AT+CGMI")[0] + " " + Command("AT+CGMM")[0] + " " + Command("AT+CGSN")[0];
            case JobKind.Query:
                string quality = Command("AT+CSQ")[0];
                // Messages that arrived while the channel was down wait in the SIM.
                foreach (string line in Command("AT+CMGL=\"ALL\""))
                {
                    if (line.StartsWith("+CMGL:"))
                    {
                        notices.Enqueue("+CMTI: \"SM\"," + line.Substring(6).Split(',')[0].Trim());
                    }
                }
                return quality;
            case JobKind.SendBatch:
            case JobKind.ResendBatch:
                SendMessage(job.Number, job.Text);
                return new EntryBatch { new FileEntry(job.Id, job.Number, job.Text) };
            case JobKind.Disconnect:
                Entry.Ready = false;
                ClosePort();
                return Entry.Name;
            default:
                return job.Text;
        }
    }

    private void OpenPort()
    {
        ClosePort();
        SerialPort serial = SerialPortOpener.CreatePort(Entry.portNumber, Convert.ToInt32(Entry.portBaudRate));
        serial.NewLine = "\n";
        serial.Open();
        port = serial;
        notices.Clear();
        Command("ATE0");
    }

    private void ClosePort()
    {
        SerialPort serial = port;
        port = null;
        if (serial != null)
        {
            serial.Close();
        }
    }

    /// <summary>
    /// Sends in text mode as consecutive messages of at most PartLength characters, in order; a part
    /// the modem refuses fails the whole send.
    /// </summary>
    private void SendMessage(string number, string text)
    {
        int start = 0;
        do
        {
            SendPart(number, text.Substring(start, Math.Min(PartLength, text.Length - start)));
            start += PartLength;
        }
        while (start < text.Length);
    }

    /// <summary>
    /// Sends one message in text mode, trying up to the port's RETRY count.
    /// </summary>
    private void SendPart(string number, string text)
    {
        for (int attempt = 1; ; attempt++)
        {
            try
            {
                Command("AT+CMGS=\"" + number + "\"", text);
                return;
            }
            catch (IOException)
            {
                if (attempt >= Entry.portInternalRetry)
                {
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Sends one AT command (and after the "> " prompt the text, ended by Ctrl-Z) and returns the
    /// information lines of the answer. ERROR throws; announcements met on the way are kept.
    /// </summary>
    private List<string> Command(string command, string text = null)
    {
        SerialPort serial = port;
        if (serial == null)
        {
            throw new InvalidOperationException("Modem " + Entry.Name + " is not connected.");
        }
        serial.Write(command + "\r");
        if (text != null)
        {
            Keep(serial.ReadTo("> "));
            serial.Write(text + "\x1a");
        }
        List<string> lines = new List<string>();
        while (true)
        {
            string line = serial.ReadLine().Trim();
            if (line == "OK")
            {
                return lines;
            }
            if (line == "ERROR" || line.StartsWith("+CMS ERROR") || line.StartsWith("+CME ERROR"))
            {
                throw new IOException("Modem " + Entry.Name + ": " + command + ": " + line);
            }
            if (!Keep(line) && line.Length > 0 && line != command)
            {
                lines.Add(line);
            }
        }
    }

    private bool Keep(string text)
    {
        bool kept = false;
        foreach (string line in text.Split('\n'))
        {
            if (line.StartsWith("+CMTI:") || line.StartsWith("+CDSI:"))
            {
                notices.Enqueue(line.Trim());
                kept = true;
            }
        }
        return kept;
    }

    private static string Quoted(string line)
    {
        int start = line.IndexOf('"');
        return start < 0 ? line : line.Substring(start + 1, line.LastIndexOf('"') - start - 1);
    }

    /// <summary>
    /// Reads what the modem announced and fetches each message or status report it names: a
    /// received message is a Receive result (DownloadItem, its SIM index as id), a status report
    /// a StatusReport result (EncodedRecord). Each is deleted from the modem once read.
    /// </summary>
    private void ReadNotices(SerialPort serial)
    {
        try
        {
            while (serial.BytesToRead > 0)
            {
                Keep(serial.ReadLine());
            }
        }
        catch (Exception ex)
        {
            Report(new JobResult(JobKind.Receive, index, -1, null, ex.Message, ex));
            return;
        }
        while (notices.Count > 0 && !stopping)
        {
            string notice = notices.Dequeue();
            int slot = Convert.ToInt32(notice.Substring(notice.LastIndexOf(',') + 1));
            JobKind kind = notice.StartsWith("+CMTI:") ? JobKind.Receive : JobKind.StatusReport;
            JobResult result;
            try
            {
                result = new JobResult(kind, index, 1, kind == JobKind.Receive ? ReadMessage(slot) : ReadReport(slot), null, null);
            }
            catch (Exception ex)
            {
                result = new JobResult(kind, index, -1, null, ex.Message, ex);
            }
            Report(result);
        }
    }

    private object ReadMessage(int slot)
    {
        // +CMGR: "REC UNREAD","+6281234567",,"yy/MM/dd,hh:mm:ss+zz" then the text lines.
        List<string> lines = Command("AT+CMGR=" + slot);
        Command("AT+CMGD=" + slot);
        string phone = lines[0].Split(',')[1].Trim('"');
        return new DownloadItem(slot, phone, string.Join("\n", lines.GetRange(1, lines.Count - 1)));
    }

    private object ReadReport(int slot)
    {
        Command("AT+CMGF=0");
        Command("AT+CPMS=\"SR\"");
        try
        {
            // +CMGR: <stat>,,<length> then the PDU.
            List<string> lines = Command("AT+CMGR=" + slot);
            Command("AT+CMGD=" + slot);
            return new EncodedRecord(lines[1], index, null);
        }
        finally
        {
            Command("AT+CPMS=\"SM\"");
            Command("AT+CMGF=1");
        }
    }

    private void Report(JobResult result)
    {
        Action<JobResult> h = handler;
        if (h != null && !stopping)
        {
            h(result);
        }
    }
}
