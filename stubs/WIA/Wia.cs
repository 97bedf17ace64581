// Stand-in for the WIA scanner device (the WIA automation interop the scanner code calls). It lists
// one scanner, keeps the property values the code sets on the scanner's item (by property id, as an
// int or as the id's digits in a string) and reads them back, and its Transfer returns a blank white
// JPEG page: XEXTENT x YEXTENT pixels (6151/6152) at XRES/YRES (6147/6148) dpi, or an A4 page at that
// resolution where no extent was set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace WIA
{
    public enum WiaDeviceType
    {
        UnspecifiedDeviceType = 0,
        ScannerDeviceType = 1,
        CameraDeviceType = 2,
        VideoDeviceType = 3
    }

    public class Property
    {
        private object value;

        internal Property(int id, string name, object value)
        {
            PropertyID = id;
            Name = name;
            this.value = value;
        }

        public int PropertyID { get; private set; }
        public string Name { get; private set; }

        public object get_Value() { return value; }
        public void set_Value(ref object Value) { value = Value; }
    }

    public interface IProperties : IEnumerable
    {
        int Count { get; }
        Property get_Item(ref object Index);
        Property this[object Index] { get; }
    }

    /// <summary>
    /// Looked up by property id (an int, or its digits in a string) or by name. An id the item does not
    /// have yet is added on first use, so every id the code sets is kept and read back.
    /// </summary>
    public class Properties : IProperties
    {
        private readonly List<Property> list = new List<Property>();

        internal Properties Add(int id, string name, object value)
        {
            list.Add(new Property(id, name, value));
            return this;
        }

        public int Count { get { return list.Count; } }

        public Property get_Item(ref object Index) { return this[Index]; }

        public Property this[object Index]
        {
            get
            {
                int id;
                if (Index is int || Index is short || Index is long)
                    id = Convert.ToInt32(Index);
                else if (!int.TryParse(Convert.ToString(Index), out id))
                {
                    foreach (Property p in list)
                        if (p.Name == Convert.ToString(Index)) return p;
                    throw new ArgumentException("Property not found: " + Index);
                }
                foreach (Property p in list)
                    if (p.PropertyID == id) return p;
                var added = new Property(id, id.ToString(), null);
                list.Add(added);
                return added;
            }
        }

        internal int GetInt(int id, int fallback)
        {
            foreach (Property p in list)
                if (p.PropertyID == id && p.get_Value() != null) return Convert.ToInt32(p.get_Value());
            return fallback;
        }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Vector
    {
        private readonly byte[] data;
        internal Vector(byte[] data) { this.data = data; }
        public object BinaryData { get { return data; } }
    }

    public class ImageFile
    {
        internal ImageFile(byte[] data) { FileData = new Vector(data); }
        public Vector FileData { get; private set; }
    }

    public interface IItem
    {
        Properties Properties { get; }
        object Transfer(string FormatID);
    }

    public class Item : IItem
    {
        private const int XRes = 6147, YRes = 6148, XExtent = 6151, YExtent = 6152;
        private readonly Properties properties = new Properties();

        public Properties Properties { get { return properties; } }

        /// <summary>
        /// Scans a blank white page as JPEG, whatever format is asked for.
        /// </summary>
        public object Transfer(string FormatID)
        {
            int xres = properties.GetInt(XRes, 100);
            int yres = properties.GetInt(YRes, xres);
            int width = properties.GetInt(XExtent, 0);
            int height = properties.GetInt(YExtent, 0);
            if (width <= 0) width = (int)Math.Round(xres * 210 / 25.4);
            if (height <= 0) height = (int)Math.Round(yres * 297 / 25.4);

            using (var page = new Bitmap(Math.Max(1, width), Math.Max(1, height)))
            using (var g = Graphics.FromImage(page))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.White);
                if (xres > 0 && yres > 0) page.SetResolution(xres, yres);
                page.Save(ms, ImageFormat.Jpeg);
                return new ImageFile(ms.ToArray());
            }
        }
    }

    public class Items : IEnumerable
    {
        private readonly List<Item> list = new List<Item>();
        internal Items(Item item) { list.Add(item); }
        public int Count { get { return list.Count; } }
        /// <summary>1-based, as WIA's collections are.</summary>
        public Item this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Device
    {
        internal Device(string id) { DeviceID = id; Items = new Items(new Item()); }
        public string DeviceID { get; private set; }
        public Items Items { get; private set; }
    }

    public class DeviceInfo
    {
        internal DeviceInfo(string id, string name)
        {
            DeviceID = id;
            Properties = new Properties().Add(2, "Unique Device ID", id).Add(7, "Name", name);
        }

        public string DeviceID { get; private set; }
        public WiaDeviceType Type { get { return WiaDeviceType.ScannerDeviceType; } }
        public Properties Properties { get; private set; }

        public Device Connect() { return new Device(DeviceID); }
    }

    public class DeviceInfos : IEnumerable
    {
        private readonly List<DeviceInfo> list = new List<DeviceInfo>();
        internal DeviceInfos(DeviceInfo info) { list.Add(info); }
        public int Count { get { return list.Count; } }
        /// <summary>1-based, as WIA's collections are.</summary>
        public DeviceInfo this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class DeviceManagerClass
    {
        private static readonly DeviceInfos infos =
            new DeviceInfos(new DeviceInfo("{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}\\0000", "Flatbed Scanner"));

        public DeviceInfos DeviceInfos { get { return infos; } }
    }
}
