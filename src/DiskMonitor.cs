using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;

/// <summary>
/// Watches drive letters on a worker thread. Each RequestRefresh queues one rebuild of the letter
/// map, and results reach the handlers on the UI thread through mainForm.
/// </summary>
public sealed class DiskMonitor
{
    #region Fields

    private readonly MainForm mainForm;
    private Thread workerThread;
    private bool isRunning;
    private readonly UiInvoker uiInvoker;
    private StatusHandler statusHandlers;
    private CompletedHandler completedHandlers;
    private ErrorHandler errorHandlers;
    /// <summary>
    /// This only wakes the worker. Pending work lives in requests, so a Set cleared by the Reset in
    /// Run is never lost, because the inner loop drains the list anyway.
    /// </summary>
    private readonly ManualResetEvent signal = new ManualResetEvent(false);
    /// <summary>
    /// One entry per requested refresh, and only the count matters. Three quick requests give three
    /// refreshes in a row.
    /// </summary>
    private readonly List<int> requests = new List<int>();
    private readonly Dictionary<string, DiskInfo> disks = new Dictionary<string, DiskInfo>();
    #endregion Fields

    #region Konstruktor

    public DiskMonitor(MainForm _mf, UiInvoker _sp)
    {
        mainForm = _mf;
        uiInvoker = _sp;
    }
    #endregion Konstruktor
    #region Public Methods

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStatusHandler(StatusHandler _delegate)
    {
        statusHandlers += _delegate;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStatusHandler(StatusHandler _delegate)
    {
        statusHandlers -= _delegate;
    }
    public void RaiseStatus(string _message)
    {
        // Invoke blocks the worker until the handlers have run on the UI thread, then re-enters
        // this method there.
        if (mainForm.InvokeRequired) mainForm.Invoke(new StatusHandler(RaiseStatus), new object[] { _message });
        else statusHandlers(_message);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCompletedHandler(CompletedHandler _delegate)
    {
        completedHandlers += _delegate;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCompletedHandler(CompletedHandler _delegate)
    {
        completedHandlers -= _delegate;
    }
    public void RaiseCompleted()
    {
        if (mainForm.InvokeRequired) mainForm.Invoke(new CompletedHandler(RaiseCompleted));
        else completedHandlers();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddErrorHandler(ErrorHandler _delegate)
    {
        errorHandlers += _delegate;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveErrorHandler(ErrorHandler _delegate)
    {
        errorHandlers -= _delegate;
    }
    public void RaiseError(Exception _exception)
    {
        if (mainForm.InvokeRequired) mainForm.Invoke(new ErrorHandler(RaiseError), new object[] { _exception });
        else errorHandlers(_exception);
    }

    /// <summary>
    /// This is the live dictionary, which RefreshDisks clears and refills on the worker thread.
    /// </summary>
    public Dictionary<string, DiskInfo> GetDisks()
    {
        return disks;
    }

    public void Start()
    {
        if (isRunning) return;

        isRunning = true;
        workerThread = new Thread(Run);
        workerThread.Start();
    }

    public void Stop()
    {
        if (isRunning == false) return;

        // The flag is set first, then the signal, so the woken worker checks the flag before
        // touching any request and exits. Requests still queued stay in the list.
        isRunning = false;
        signal.Set();
    }

    public void RequestRefresh()
    {
        lock (requests) requests.Add(0);
        signal.Set();
    }
    #endregion Public Methods
    #region Private Methods

    private bool HasRequests()
    {
        bool result;
        lock (requests) result = requests.Count != 0;

        return result;
    }

    private void RemoveRequest()
    {
        lock (requests) requests.RemoveAt(0);
    }

    private void Run()
    {
        while (isRunning)
        {
            signal.WaitOne();
            signal.Reset();

            if (!isRunning) return;

            // Every queued request is handled before the worker waits again.
            while (HasRequests())
            {
                RemoveRequest();
                RefreshDisks();
            }
        }
    }

    /// <summary>
    /// Two passes over Win32_DiskDrive. The first maps each drive letter to its physical disk
    /// through the partition associations. The second gives every letter on a disk that disk's
    /// caption and its MD5 hex. Letters whose key RecordStore knows are then listed.
    /// </summary>
    public void RefreshDisks()
    {
        try
        {
            String message = String.Empty;

            // Clear collection
            disks.Clear();

            // Get HardDisk Serial no
            string queryString = "SELECT * FROM Win32_DiskDrive";

            ManagementObjectSearcher moSearch1 = new ManagementObjectSearcher(queryString);

            // Retrieve all HardDisk
            foreach (ManagementObject mo in moSearch1.Get())
            {
                // Get HardDisk Id
                string diskid = (string)mo["DeviceID"].ToString();

                // WQL string literals escape backslashes, so each one in the object path is
                // doubled.
                queryString = "SELECT * FROM Win32_DiskDriveToDiskPartition WHERE Antecedent = '" + mo["__PATH"].ToString().Replace("\\", "\\\\") + "'";

                ManagementObjectSearcher moSearch2 = new ManagementObjectSearcher(queryString);

                // Retrieve all Partition
                foreach (ManagementObject mo2 in moSearch2.Get())
                {
                    queryString = "SELECT * FROM Win32_LogicalDiskToPartition WHERE Antecedent = '" + mo2["Dependent"].ToString().Replace("\\", "\\\\") + "'";

                    ManagementObjectSearcher moSearch3 = new ManagementObjectSearcher(queryString);

                    //  Retrieve all Drive
                    foreach (ManagementObject mo3 in moSearch3.Get())
                    {
                        // Get drive letter
                        ManagementObject logicalDisk = new ManagementObject(Convert.ToString(mo3["Dependent"]));
                        String driveletter = Convert.ToString(logicalDisk["DeviceID"]).Trim();

                        if (driveletter.Length != 0)
                        {
                            // Only the letter stays, e.g. "C:" becomes "C".
                            driveletter = driveletter.Substring(0, 1);

                            string driveSerial = Convert.ToString(logicalDisk["VolumeSerialNumber"]);

                            // Store them
                            DiskInfo object1 = new DiskInfo()
                            {
                                SerialNumber = driveSerial,
                                ParentId = diskid
                            };

                            // A letter seen twice makes Add throw, and the catch reports it with
                            // the map left partial.
                            disks.Add(driveletter, object1);
                        }
                    }
                }
            }

            queryString = "SELECT * FROM Win32_DiskDrive";

            moSearch1 = new ManagementObjectSearcher(queryString);

            foreach (ManagementObject mo in moSearch1.Get())
            {
                String caption = string.Empty;
                String diskId = string.Empty;

                // get disk properties, and store
                PropertyDataCollection propsCollection = mo.Properties;
                foreach (PropertyData propertyData in propsCollection)
                {
                    string propName = propertyData.Name;
                    object propValue = mo[propName];

                    if (propValue != null)
                    {
                        propName = propName.ToLower().Trim();

                        // نحن نحتاج الى قيمتين فقط ، و هذا هو السبب في هذا الشرط
                        if (propName.Equals("caption")) caption = propValue.ToString();
                        else if (propName.Equals("deviceid")) diskId = propValue.ToString();
                    }
                }

                if (diskId.Equals(String.Empty) == false)
                {
                    // قارن جهاز القرص الذي تم استخراجهم بالذي استطعنا الحصول عليهم من محركات الأقراص المنطقية
                    foreach (string key in disks.Keys)
                    {
                        DiskInfo storageDevice = disks[key];

                        if (storageDevice.ParentId.Equals(diskId))
                        {
                            storageDevice.VolumeLabel = caption;
                            // The key depends only on the caption, so all letters on one physical
                            // disk share it.
                            storageDevice.ComputedKey = Md5Hasher.ComputeMd5Hex(storageDevice.VolumeLabel);
                        }
                    }
                }
            }

            // check for errors
            foreach (string key in disks.Keys)
            {
                DiskInfo storageDevice = disks[key];

                if (RecordStore.HasKey(storageDevice.ComputedKey))
                {
                    // One letter per line, e.g. "C" and "D" give "C\r\nD\r\n" on Windows.
                    message = message + key + Environment.NewLine;
                }
            }

            if (message.Length == 0)
            {
                uiInvoker.HasFlaggedDisks = false;
                RaiseCompleted();
            }
            else
            {
                uiInvoker.HasFlaggedDisks = true;
                RaiseStatus(message);
            }
        }
        catch (Exception exception)
        {
            RaiseError(exception);
        }
    }

    #endregion Private Methods
    #region Delegate

    public delegate void ErrorHandler(Exception o);

    public delegate void StatusHandler(string o);

    public delegate void CompletedHandler();

    #endregion Delegate
}
