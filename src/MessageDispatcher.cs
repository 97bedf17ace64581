/*
 * Coordinates one ChannelWorker per configured entry and a GatewayStore, sends outgoing messages
 * through a ready channel, and passes every worker and store result to the owner window on its UI
 * thread. Results reach the window through the Forward handlers. The public HandleLogEvent and
 * HandleStatusEvent turn results into updates of the shared counters errorCount, activeCount and
 * readyCount and of the global connection flags. Workers are created once and indexed in step with
 * AppConfig.EntryList, so the entry count must not grow after construction. RefreshWorkers and
 * ResetRecorder start the work; ShutdownWorkers stops and closes it.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

/// <summary>
/// Holds one ChannelWorker per config entry, where workers[i] serves entry i, plus a GatewayStore.
/// Tracks consecutive errors and ready channels, and passes results back to the owner window.
/// </summary>
public sealed class MessageDispatcher
{
	/// <summary>
	/// These delegate types let each Forward overload pass itself to Control.Invoke, so the
	/// matching overload runs again on the UI thread.
	/// </summary>
	private delegate void NotificationHandler(FailureInfo info);

	private delegate void LogHandler(JobResult result);

	private readonly GatewayStore store;
	private readonly List<ChannelWorker> workers;
	private readonly List<ChannelRun> runs;
	private readonly RecordRepository owner;
	/// <summary>
	/// Counts consecutive failed results. Any success resets it to zero, and more than 10 in a row
	/// fails all enabled workers.
	/// </summary>
	private int errorCount;
	/// <summary>
	/// Number of enabled entries at the last RefreshWorkers. HandleOpenResult compares readyCount
	/// against it.
	/// </summary>
	private int activeCount;
	/// <summary>
	/// Rises by one for each successful Connect or Reconnect and falls by one for each Query result
	/// of -1.
	/// </summary>
	private int readyCount;
	
	public MessageDispatcher(RecordRepository owner)
	{
		workers = new List<ChannelWorker>();
		runs = new List<ChannelRun>();
		this.owner = owner;
		// The store gets this dispatcher and the same Forward handler, so its results reach the
		// window by the same path as worker results.
		store = new GatewayStore(this);
		store.SetHandler(Forward);
		// A worker is created for every entry, enabled or not, so workers[i] matches entry i in
		// every later loop.
		int last = (AppConfig.EntryList.Count() - 1);
		for (int i = 0; i <= last; i++)
		{
			ChannelWorker worker = new ChannelWorker(i);
			worker.SetHandler(Forward);
			workers.Add(worker);
		}
	}
	
	/// <summary>
	/// Resets both counters, then for each enabled entry prepares its worker, starts a ChannelRun
	/// wrapping it and starts the worker itself. With three entries where only 0 and 2 are enabled,
	/// activeCount ends at 2 and runs gains two items.
	/// </summary>
	public void RefreshWorkers()
	{
		activeCount = 0;
		readyCount = 0;
		int last = (AppConfig.EntryList.Count() - 1);
		for (int i = 0; i <= last; i++)
		{
			if (AppConfig.EntryList.Items().Get(i).Enabled)
			{
				activeCount++;
				ChannelWorker worker = workers[i];
				worker.Prepare();
				ChannelRun run = new ChannelRun(worker);
				run.Start();
				runs.Add(run);
				workers[i].Start();
			}
		}
	}
	
	/// <summary>
	/// The store is reset before it is started again.
	/// </summary>
	public void ResetRecorder()
	{
		store.Reset();
		store.Start();
	}
	
	/// <summary>
	/// Only the workers of enabled entries are stopped; runs and the store are not touched here.
	/// </summary>
	public void StopWorkers()
	{
		int last = (AppConfig.EntryList.Count() - 1);
		for (int i = 0; i <= last; i++)
		{
			if (AppConfig.EntryList.Items().Get(i).Enabled)
			{
				workers[i].Stop();
			}
		}
	}
	
	public void FlushRecorder()
	{
		store.Flush();
	}
	
	public void StopReceiving()
	{
		store.Stop();
	}
	
	public void LoadInbox()
	{
		store.LoadInbox();
	}
	
	/// <summary>
	/// A sent message gets its History row and is marked sent in the store.
	/// </summary>
	public void MarkSent(int id, string text, string phone)
	{
		// The History row is written first, with the current local time and the phone as its
		// source.
		RecordLogLine(DateTime.Now, phone, text);
		store.MarkSent(id);
	}
	
	public void MarkReceived(int id, string text, string phone)
	{
		store.MarkReceived(id, text, phone);
	}
	
	/// <summary>
	/// Shuts down in two phases: first every enabled worker, every run and the store are asked to
	/// stop, then the workers are closed, each run is joined and the store is closed, so no thread
	/// is waited on before all have been signalled. Any exception is logged and ends the sequence,
	/// leaving the later steps undone.
	/// </summary>
	public void ShutdownWorkers()
	{
		try
		{
			int last = (AppConfig.EntryList.Count() - 1);
			for (int i = 0; i <= last; i++)
			{
				if (AppConfig.EntryList.Items().Get(i).Enabled)
				{
					workers[i].RequestStop();
				}
			}
			// runs holds one run per start of an enabled entry, not one per entry.
			foreach (ChannelRun run in runs)
			{
				run.RequestStop();
			}
			
			if ((store != null))
			{
				store.Stop();
			}
		
			int count = (AppConfig.EntryList.Count() - 1);
			for (int j = 0; j <= count; j++)
			{
				if (AppConfig.EntryList.Items().Get(j).Enabled)
				{
					workers[j].Close();
				}
			}
			foreach (ChannelRun run in runs)
			{
				run.Join();
			}
			
			if ((store != null))
			{
				store.Close();
			}
			// With both flags cleared, PushStatus, CheckWorkers and ReportIdleWorkers return
			// without doing anything.
			AppSettings.FeatureFlags.DatabaseConnected = false;
			AppSettings.FeatureFlags.ModemsConnected = false;
		}
		catch (Exception ex)
		{
			ErrorReporter.LogError("ShutdownWorkers", ex.Message, ex);
		}
	}
	
	/// <summary>
	/// If the window is missing or disposed, the result is dropped. From another thread, it calls
	/// itself again through Invoke, which waits for the UI thread, and then returns.
	/// </summary>
	private void Forward(JobResult result)
	{
		if ((owner == null) || (owner.IsDisposed))
		{
			return;
		}
		if (owner.InvokeRequired)
		{
			owner.Invoke(new LogHandler(Forward), result);
			return;
		}
		owner.ShowLogEntry(result);
	}
	
	/// <summary>
	/// Same marshalling as the JobResult overload, but it ends in ShowStatusEntry.
	/// </summary>
	private void Forward(FailureInfo info)
	{
		if ((owner == null) || (owner.IsDisposed))
		{
			return;
		}
		if (owner.InvokeRequired)
		{
			owner.Invoke(new NotificationHandler(Forward), info);
			return;
		}
		owner.ShowStatusEntry(info);
	}
	
	/// <summary>
	/// A result with an error adds to the failure streak; any other result resets the streak and is
	/// handled by its kind. A StatusReport carries an EncodedRecord whose discharge time, recipient
	/// and status text become a Report line.
	/// </summary>
	public void HandleLogEvent(JobResult result)
	{
		if ((result.Error != null))
		{
			RegisterError();
		}
		else
		{
			errorCount = 0;
			switch (result.Kind)
			{
				case JobKind.Connect:
				case JobKind.Reconnect:
					HandleOpenResult(result);
					break;
				case JobKind.Identify:
					HandleIdentify(result);
					break;
				case JobKind.Query:
					HandleCheckResult(result);
					break;
				case JobKind.StatusReport:
					EncodedRecord record = (EncodedRecord)result.Response;
					RecordReportLine(record.GetDischargeTime(), record.Recipient, record.StatusText);
					break;
				default:
					break;
			}
		}
	}
	
	private void HandleCheckResult(JobResult result)
	{
		// Only a result of -1 counts as a channel lost.
		if (result.Result != -1)
		{
			return;
		}
		readyCount--;
		AppSettings.FeatureFlags.ModemsConnected = (readyCount == 0);
	}
	
	/// <summary>
	/// A result of 1 marks entry result.Channel ready, which RouteMessage later reads through
	/// IsReady.
	/// </summary>
	private static void HandleIdentify(JobResult result)
	{
		if (result.Result == 1)
		{
			AppConfig.EntryList.Items().Get(result.Channel).MarkReady();
		}
	}
	
	/// <summary>
	/// A result of 1 counts the channel as ready, and ModemsConnected turns true once every enabled
	/// entry has opened; for example, activeCount 2 needs two such results. Any result other than
	/// -1, including 0, still configures the worker and queries its status.
	/// </summary>
	private void HandleOpenResult(JobResult result)
	{
		if ((result.Result == 1))
		{
			readyCount++;
			AppSettings.FeatureFlags.ModemsConnected = (readyCount == activeCount);
		}
		if ((result.Result == -1))
		{
			return;
		}
		workers[result.Channel].Configure();
		workers[result.Channel].QueryStatus();
	}
	
	/// <summary>
	/// On success, only CheckDatabase operations lead to further work.
	/// </summary>
	public void HandleStatusEvent(FailureInfo info)
	{
		if ((info.Error != null))
		{
			RegisterError();
		}
		else
		{
			errorCount = 0;
			if ((info.Operation == OperationType.CheckDatabase))
			{
				HandleDatabaseCheck(info);
			}
		}
	}
	
	/// <summary>
	/// On the 11th consecutive error, every enabled worker is failed and the store and the window
	/// monitor are cleared. errorCount is not reset here, so each further error repeats this until
	/// a success arrives.
	/// </summary>
	private void RegisterError()
	{
		errorCount++;
		if ((errorCount > 10))
		{
			int last = (AppConfig.EntryList.Count() - 1);
			for (int i = 0; i <= last; i++)
			{
				if (AppConfig.EntryList.Items().Get(i).Enabled)
				{
					workers[i].Fail();
				}
			}
			store.Clear();
			owner.ClearMonitor();
		}
	}
	
	private static void HandleDatabaseCheck(FailureInfo info)
	{
		// Index 1 sets DatabaseConnected and -1 skips installation; any other value installs the schema
		// with it cleared. Errors are reported, not thrown, and the connection is closed even when
		// opening fails.
		AppSettings.FeatureFlags.DatabaseConnected = (info.Index == 1);
		if ((info.Index == -1))
		{
			return;
		}
		MySqlConnection connection = null;
		try
		{
			connection = new MySqlConnection(AppConfig.ProfileSettings.GetConnectionString());
			connection.Open();
			SchemaInstaller.InstallSchema(new MySqlCommand { Connection = connection });
		}
		catch (Exception ex)
		{
			// Failures are logged and reported with a fixed heading taken from StringTable.
			ErrorReporter.LogErrorAndReport(StringTable.Get(-1893365971), ex.Message, ex);
		}
		finally
		{
			if (connection != null)
			{
				connection.Close();
			}
		}
	}
	
	/// <summary>
	/// Each line goes to both the window and the store, with an empty fourth field;
	/// RecordReportLine does the same for Report lines.
	/// </summary>
	public void RecordLogLine(DateTime time, string source, string message)
	{
		owner.AppendLogLine(time, source, message);
		store.WriteLog(time, source, message, string.Empty);
	}
	
	public void RecordReportLine(DateTime time, string source, string message)
	{
		owner.AppendReportLine(time, source, message);
		store.WriteReport(time, source, message, string.Empty);
	}
	
	/// <summary>
	/// Picks the first enabled entry that accepts the number and is ready. Each accepting entry
	/// that is not ready logs a notice plus the message. A second pass repeats this with a fixed
	/// key instead of the number. Entry 0 is the last resort; otherwise a notice is logged and
	/// nothing is sent. The id (an outbox message's) comes back in the SendBatch result for MarkSent.
	/// </summary>
	public void RouteMessage(string number, string text, int id = 0)
	{
		int index = 0;
		bool accepted = false;
		bool ready = false;
		int channel;
		int port;
		int fallbackChannel;
		int fallbackPort;
		while ((index < AppConfig.EntryList.Count()))
		{
			if (AppConfig.EntryList.Items().Get(index).Enabled)
			{
				accepted = AppConfig.EntryList.Items().Get(index).Accepts(number);
				if (accepted)
				{
					ready = AppConfig.EntryList.Items().Get(index).IsReady();
					if (ready)
					{
						workers[index].Send(number, text, id);
						return;
					}
					// Channels are shown 1-based, so entry 0 appears as channel 1 along with its
					// port.
					channel = (index + 1);
					port = AppConfig.EntryList.Items().Get(index).Port;
					owner.ShowThreadSafeMessage(string.Concat(StringTable.Get(-1893366075), channel), string.Concat(StringTable.Get(-1893366055), channel, StringTable.Get(-1893366034), port, StringTable.Get(-1893340475)), string.Empty);
					owner.ShowThreadSafeMessage(string.Concat(StringTable.Get(-1893366075), channel), text, number);
				}
			}
			index++;
		}
		// In the second pass, Accepts is asked about the fixed key rather than the number, but a
		// chosen worker still sends to the original number.
		index = 0;
		while ((index < AppConfig.EntryList.Count()))
		{
			if (AppConfig.EntryList.Items().Get(index).Enabled)
			{
				accepted = AppConfig.EntryList.Items().Get(index).Accepts(StringTable.Get(-1893348035));
				if (accepted)
				{
					ready = AppConfig.EntryList.Items().Get(index).IsReady();
					if (ready)
					{
						workers[index].Send(number, text, id);
						return;
					}
					fallbackChannel = (index + 1);
					fallbackPort = AppConfig.EntryList.Items().Get(index).Port;
					owner.ShowThreadSafeMessage(string.Concat(StringTable.Get(-1893366075), fallbackChannel), string.Concat(StringTable.Get(-1893366124), fallbackPort, StringTable.Get(-1893340475)), string.Empty);
					owner.ShowThreadSafeMessage(string.Concat(StringTable.Get(-1893366075), fallbackChannel), text, number);
				}
			}
			index++;
		}
		// Entry 0 is used whenever it is ready, even if it is disabled or declined the number in
		// both passes.
		if (AppConfig.EntryList.Items().Get(0).IsReady())
		{
			workers[0].Send(number, text, id);
			return;
		}
		owner.ShowThreadSafeMessage(StringTable.Get(-1893348359), StringTable.Get(-1893366189), string.Empty);
		owner.ShowThreadSafeMessage(StringTable.Get(-1893348359), text, number);
	}
	
	/// <summary>
	/// Sends only when both the database and the modems are connected.
	/// </summary>
	public void PushStatus(string text)
	{
		// The non-short-circuit & evaluates both flags; if either is false, the method returns
		// before any worker is touched.
		if (!(AppSettings.FeatureFlags.DatabaseConnected & AppSettings.FeatureFlags.ModemsConnected))
		{
			return;
		}
		int last = (AppConfig.EntryList.Count() - 1);
		for (int i = 0; i <= last; i++)
		{
			if (AppConfig.EntryList.Items().Get(i).Enabled)
			{
				// Every enabled worker gets the same text, unlike RouteMessage, which picks one.
				workers[i].Send(text);
			}
		}
	}
	
	public void ClearRecorder()
	{
		store.Clear();
	}
	
	public void Pause()
	{
	}
	
	public void Resume()
	{
	}
	
	/// <summary>
	/// Fails the enabled workers without touching errorCount, the store or the monitor, unlike
	/// RegisterError.
	/// </summary>
	public void FailWorkers()
	{
		int last = (AppConfig.EntryList.Count() - 1);
		for (int i = 0; i <= last; i++)
		{
			if (AppConfig.EntryList.Items().Get(i).Enabled)
			{
				workers[i].Fail();
			}
		}
	}
	
	/// <summary>
	/// Runs only while ModemsConnected. Each enabled entry gets a window message titled with its
	/// 1-based channel and carrying its Name, then its worker's ReportIdle is called.
	/// </summary>
	public void ReportIdleWorkers()
	{
		if (!(AppSettings.FeatureFlags.ModemsConnected))
		{
			return;
		}
		int last = (AppConfig.EntryList.Count() - 1);
		for (int i = 0; i <= last; i++)
		{
			if (AppConfig.EntryList.Items().Get(i).Enabled)
			{
				int channel = (i + 1);
				owner.ShowThreadSafeMessage(string.Concat(StringTable.Get(-1893345738), channel), StringTable.Get(-1893344588), AppConfig.EntryList.Items().Get(i).Name);
				workers[i].ReportIdle();
			}
		}
	}
	
	/// <summary>
	/// Needs both flags, as PushStatus does, and then asks each enabled worker to Check.
	/// </summary>
	public void CheckWorkers()
	{
		if (!(AppSettings.FeatureFlags.DatabaseConnected & AppSettings.FeatureFlags.ModemsConnected))
		{
			return;
		}
		int last = (AppConfig.EntryList.Count() - 1);
		for (int i = 0; i <= last; i++)
		{
			if (AppConfig.EntryList.Items().Get(i).Enabled)
			{
				workers[i].Check();
			}
		}
	}
	
	public void ProbeState()
	{
	}
}
