// Stand-in for the WMI query "SELECT * From Win32_LogicalDisk" that FolderViewControl runs through
// System.Management (Mono's System.Management throws NotImplementedException). These types sit in
// VelmeTro.Framework, so FolderViewControl's ManagementObjectSearcher/ManagementObjectCollection/
// ManagementObject bind to them before the imported System.Management ones. The disks are the
// mounted drives that DriveInfo reports, with the Win32_LogicalDisk properties the caller reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace VelmeTro.Framework
{
    public class ManagementObjectSearcher
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            string[] words = _query.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            if (from < 0 || from + 1 >= words.Length || !words[from + 1].Equals("Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only Win32_LogicalDisk can be queried: " + _query);

            var disks = new List<ManagementObject>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
                disks.Add(new ManagementObject(drive));
            return new ManagementObjectCollection(disks);
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public int Count
        {
            get { return _objects.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        // Win32_LogicalDisk.DriveType uses the same numbers as System.IO.DriveType.
        private static readonly string[] Descriptions =
            { "Unknown", "No Root Directory", "Removable Disk", "Local Fixed Disk", "Network Connection", "CD-ROM Disc", "RAM Disk" };

        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(DriveInfo drive)
        {
            int type = (int)drive.DriveType;
            _properties["Name"] = drive.Name;
            _properties["DriveType"] = (uint)type;
            _properties["Description"] = Descriptions[type];
            try
            {
                _properties["VolumeName"] = drive.IsReady ? drive.VolumeLabel : null;
            }
            catch (IOException)
            {
                _properties["VolumeName"] = null;
            }
        }

        /// <summary>A property of the disk; null for one the disk does not have (as ProviderName off the network).</summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                return _properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }
    }
}
