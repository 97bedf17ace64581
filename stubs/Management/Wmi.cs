// Stand-in for WMI (the System.Management types DiskMonitor uses), answering from this machine's block
// devices as WMI would answer the same queries on Windows: Win32_DiskDrive from /sys/block (disks with a
// device, CD drives left out), Win32_DiskPartition from their partitions, Win32_LogicalDisk from the
// partitions mounted in /proc/mounts (given drive letters from C: on), and the two association classes
// linking them by object path. It understands "SELECT * FROM Class [WHERE Property = 'text']" and object
// paths; like WMI, an unknown class, a malformed query or a bad escape in a WQL string fails on
// enumeration, an unknown property throws "Not found", and it lists only what the machine has.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace System.Management
{
    public enum ManagementStatus
    {
        NotFound = -2147217406,
        InvalidClass = -2147217392,
        InvalidQuery = -2147217385
    }

    public class ManagementException : SystemException
    {
        public ManagementException(ManagementStatus code, string message) : base(message) { ErrorCode = code; }
        public ManagementStatus ErrorCode { get; private set; }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> list;
        internal PropertyDataCollection(List<PropertyData> list) { this.list = list; }
        public int Count { get { return list.Count; } }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class ManagementBaseObject
    {
        internal string ClassName;
        internal readonly List<PropertyData> Props = new List<PropertyData>();

        internal ManagementBaseObject() { }

        internal ManagementBaseObject Set(string name, object value)
        {
            Props.Add(new PropertyData(name, value));
            return this;
        }

        internal string RelPath
        {
            get
            {
                var keys = new List<string>();
                foreach (PropertyData p in Props)
                    if (WmiData.IsKey(ClassName, p.Name)) keys.Add(p.Name + "=\"" + WmiData.Escape(Convert.ToString(p.Value)) + "\"");
                return ClassName + "." + string.Join(",", keys.ToArray());
            }
        }

        internal string Path { get { return "\\\\" + Environment.MachineName + "\\root\\cimv2:" + RelPath; } }

        internal virtual void Load() { }

        public PropertyDataCollection Properties
        {
            get { Load(); return new PropertyDataCollection(Props); }
        }

        public object this[string propertyName]
        {
            get
            {
                Load();
                if (propertyName == "__CLASS") return ClassName;
                if (propertyName == "__RELPATH") return RelPath;
                if (propertyName == "__PATH") return Path;
                foreach (PropertyData p in Props)
                    if (string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase)) return p.Value;
                throw new ManagementException(ManagementStatus.NotFound, "Not found ");
            }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly string path;

        private ManagementObject() { }

        internal static ManagementObject Of(string className) { return new ManagementObject { ClassName = className }; }

        /// <summary>
        /// Binds to the object at an object path ([\\server\namespace:]Class.Key="value"); the object is read
        /// when a property is first asked for, and "Not found" is thrown then if the machine has none.
        /// </summary>
        public ManagementObject(string path)
        {
            if (!Regex.IsMatch(path, "^(\\\\\\\\[^\\\\]+\\\\[^:]+:)?\\w+\\.\\w+=(\"([^\"\\\\]|\\\\.)*\"|\\w+)(,\\w+=(\"([^\"\\\\]|\\\\.)*\"|\\w+))*$"))
                throw new ArgumentOutOfRangeException("path");
            this.path = path;
        }

        internal override void Load()
        {
            if (path == null || ClassName != null) return;
            string rel = path.StartsWith("\\\\") ? path.Substring(path.IndexOf(':') + 1) : path;
            string cls = rel.Substring(0, rel.IndexOf('.'));
            foreach (ManagementObject mo in WmiData.Objects(cls))
                if (string.Equals(mo.RelPath, rel, StringComparison.OrdinalIgnoreCase))
                {
                    ClassName = mo.ClassName;
                    Props.AddRange(mo.Props);
                    return;
                }
            throw new ManagementException(ManagementStatus.NotFound, "Not found ");
        }
    }

    /// <summary>Runs its query when enumerated, as WMI's semisynchronous results do.</summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly string query;
        internal ManagementObjectCollection(string query) { this.query = query; }

        public int Count { get { return WmiData.Query(query).Count; } }
        public IEnumerator GetEnumerator() { return WmiData.Query(query).GetEnumerator(); }
        /// <summary>
        /// Does nothing in this stub, whereas System.Management's Dispose releases the underlying
        /// WMI enumerator.
        /// </summary>
        public void Dispose() { }
    }

    public class ManagementObjectSearcher
    {
        private readonly string queryString;
        public ManagementObjectSearcher(string queryString) { this.queryString = queryString; }
        public ManagementObjectCollection Get() { return new ManagementObjectCollection(queryString); }
    }

    internal static class WmiData
    {
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr realpath(string path, IntPtr resolved);

        [DllImport("libc")]
        private static extern void free(IntPtr ptr);

        private static string RealPath(string path)
        {
            IntPtr p = realpath(path, IntPtr.Zero);
            if (p == IntPtr.Zero) return path;
            string s = Marshal.PtrToStringAnsi(p);
            free(p);
            return s;
        }

        private static string Read(string file)
        {
            try { return File.Exists(file) ? File.ReadAllText(file).Trim() : null; }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        internal static bool IsKey(string cls, string prop)
        {
            return cls.Contains("To")
                ? prop == "Antecedent" || prop == "Dependent"
                : prop == "DeviceID";
        }

        internal static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\"", "\\\""); }

        internal static List<ManagementObject> Objects(string cls)
        {
            var drives = new List<ManagementObject>();
            var parts = new List<ManagementObject>();
            var driveToPart = new List<ManagementObject>();
            var logical = new List<ManagementObject>();
            var logicalToPart = new List<ManagementObject>();

            var mounts = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines("/proc/mounts"))
            {
                string[] f = line.Split(' ');
                if (f.Length > 2 && f[0].StartsWith("/dev/") && !mounts.ContainsKey(f[0])) mounts[f[0]] = f;
            }

            var names = new List<string>();
            foreach (string dir in Directory.GetDirectories("/sys/block"))
            {
                string name = System.IO.Path.GetFileName(dir);
                if (Directory.Exists(dir + "/device") && Read(dir + "/device/type") != "5" && !name.StartsWith("sr"))
                    names.Add(name);
            }
            names.Sort(StringComparer.Ordinal);

            char letter = 'C';
            for (int i = 0; i < names.Count; i++)
            {
                string dir = "/sys/block/" + names[i];
                string sys = RealPath(dir);
                string model = Read(dir + "/device/model");
                string caption = string.IsNullOrEmpty(model) ? names[i] : model;
                string serial = Read(dir + "/device/serial") ?? Read(dir + "/serial");
                bool removable = Read(dir + "/removable") == "1";

                var partNames = new List<string>();
                foreach (string sub in Directory.GetDirectories(dir))
                    if (File.Exists(sub + "/partition")) partNames.Add(System.IO.Path.GetFileName(sub));
                partNames.Sort((a, b) => int.Parse(Read(dir + "/" + a + "/partition")).CompareTo(int.Parse(Read(dir + "/" + b + "/partition"))));

                var drive = ManagementObject.Of("Win32_DiskDrive");
                drive.Set("Caption", caption).Set("DeviceID", "\\\\.\\PHYSICALDRIVE" + i).Set("Index", (uint)i)
                    .Set("InterfaceType", sys.Contains("/usb") ? "USB" : sys.Contains("/ata") ? "IDE" : "SCSI")
                    .Set("MediaType", removable ? "Removable Media" : "Fixed hard disk media")
                    .Set("Model", caption).Set("Name", "\\\\.\\PHYSICALDRIVE" + i).Set("Partitions", (uint)partNames.Count)
                    .Set("SerialNumber", serial).Set("Size", ulong.Parse(Read(dir + "/size") ?? "0") * 512);
                drives.Add(drive);

                for (int j = 0; j < partNames.Count; j++)
                {
                    string pdir = dir + "/" + partNames[j];
                    string pid = "Disk #" + i + ", Partition #" + j;
                    var part = ManagementObject.Of("Win32_DiskPartition");
                    part.Set("Caption", pid).Set("DeviceID", pid).Set("DiskIndex", (uint)i).Set("Index", (uint)j).Set("Name", pid)
                        .Set("Size", ulong.Parse(Read(pdir + "/size") ?? "0") * 512)
                        .Set("StartingOffset", ulong.Parse(Read(pdir + "/start") ?? "0") * 512);
                    parts.Add(part);
                    driveToPart.Add((ManagementObject)ManagementObject.Of("Win32_DiskDriveToDiskPartition")
                        .Set("Antecedent", drive.Path).Set("Dependent", part.Path));

                    string[] mount;
                    if (!mounts.TryGetValue("/dev/" + partNames[j], out mount) || letter > 'Z') continue;
                    string id = letter++ + ":";
                    var disk = ManagementObject.Of("Win32_LogicalDisk");
                    disk.Set("Caption", id).Set("DeviceID", id).Set("DriveType", (uint)(removable ? 2 : 3))
                        .Set("FileSystem", mount[2]).Set("Name", id).Set("VolumeSerialNumber", VolumeSerial(partNames[j]));
                    logical.Add(disk);
                    logicalToPart.Add((ManagementObject)ManagementObject.Of("Win32_LogicalDiskToPartition")
                        .Set("Antecedent", part.Path).Set("Dependent", disk.Path));
                }
            }

            switch (cls.ToLowerInvariant())
            {
                case "win32_diskdrive": return drives;
                case "win32_diskpartition": return parts;
                case "win32_diskdrivetodiskpartition": return driveToPart;
                case "win32_logicaldisk": return logical;
                case "win32_logicaldisktopartition": return logicalToPart;
                default: throw new ManagementException(ManagementStatus.InvalidClass, "Invalid class ");
            }
        }

        // The filesystem's id from /dev/disk/by-uuid, without dashes, where the machine has one.
        private static string VolumeSerial(string partName)
        {
            if (!Directory.Exists("/dev/disk/by-uuid")) return null;
            foreach (string link in Directory.GetFiles("/dev/disk/by-uuid"))
                if (RealPath(link) == "/dev/" + partName)
                    return System.IO.Path.GetFileName(link).Replace("-", "").ToUpperInvariant();
            return null;
        }

        internal static List<ManagementObject> Query(string wql)
        {
            Match m = Regex.Match(wql, "^\\s*SELECT\\s+\\*\\s+FROM\\s+(\\w+)(?:\\s+WHERE\\s+(\\w+)\\s*=\\s*'((?:[^'\\\\]|\\\\.)*)')?\\s*$",
                RegexOptions.IgnoreCase);
            if (!m.Success) throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");
            List<ManagementObject> all = Objects(m.Groups[1].Value);
            if (!m.Groups[2].Success) return all;

            string prop = m.Groups[2].Value;
            string value = Unescape(m.Groups[3].Value);
            var found = new List<ManagementObject>();
            foreach (ManagementObject mo in all)
            {
                object v;
                try { v = mo[prop]; }
                catch (ManagementException) { throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query "); }
                string text = Convert.ToString(v);
                bool match = string.Equals(text, value, StringComparison.OrdinalIgnoreCase);
                // A reference also matches by its path relative to the namespace.
                if (!match && IsKey(mo.ClassName, prop) && prop != "DeviceID" && text.Contains(":"))
                    match = string.Equals(text.Substring(text.IndexOf(':') + 1), value, StringComparison.OrdinalIgnoreCase);
                if (match) found.Add(mo);
            }
            return found;
        }

        // WQL string escapes: \\, \' and \" only; any other backslash makes the query invalid.
        private static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\') { sb.Append(s[i]); continue; }
                char next = ++i < s.Length ? s[i] : ' ';
                if (next != '\\' && next != '\'' && next != '"')
                    throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");
                sb.Append(next);
            }
            return sb.ToString();
        }
    }
}
