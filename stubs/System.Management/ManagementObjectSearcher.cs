// Stand-in for WMI's ManagementObjectSearcher under Mono on Linux. It answers the three queries that
// ProgramUtilty.GetExternalDrives sends (disk drives, a drive's partitions, a partition's logical
// disk) from /sys/block and /proc/mounts.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        /// <summary>
        /// An unknown property name throws KeyNotFoundException from the dictionary here;
        /// System.Management throws ManagementException instead.
        /// </summary>
        public object this[string propertyName] => _properties[propertyName];
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>
    {
        private readonly List<ManagementBaseObject> _objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator() => _objects.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ManagementObjectSearcher
    {
        private const string SysBlock = "/sys/block";
        private const string Mounts = "/proc/mounts";

        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            var found = new List<ManagementBaseObject>();
            // Only a Class.DeviceID='…' pair in braces is read, and any other query text falls to
            // the disk-drive branch. System.Management instead runs the query through WMI.
            var association = Regex.Match(_query, @"\{(\w+)\.DeviceID='([^']*)'\}");
            if (!association.Success)
            {
                // select MediaType, DeviceID from Win32_DiskDrive
                foreach (var disk in Directory.GetDirectories(SysBlock))
                {
                    var removable = File.Exists(Path.Combine(disk, "removable")) && File.ReadAllText(Path.Combine(disk, "removable")).Trim() == "1";
                    found.Add(Create("DeviceID", "/dev/" + Path.GetFileName(disk),
                        "MediaType", removable ? "Removable Media" : "Fixed hard disk media"));
                }
            }
            else if (association.Groups[1].Value == "Win32_DiskDrive")
            {
                // the drive's partitions
                var disk = Path.Combine(SysBlock, Path.GetFileName(association.Groups[2].Value));
                if (Directory.Exists(disk))
                {
                    foreach (var partition in Directory.GetDirectories(disk).Where(p => File.Exists(Path.Combine(p, "partition"))))
                    {
                        found.Add(Create("DeviceID", "/dev/" + Path.GetFileName(partition)));
                    }
                }
            }
            else
            {
                // the partition's mounted logical disks
                foreach (var fields in File.ReadAllLines(Mounts).Select(l => l.Split(' ')).Where(f => f.Length > 1 && f[0] == association.Groups[2].Value))
                {
                    found.Add(Create("Name", fields[1].Replace("\\040", " ")));
                }
            }
            return new ManagementObjectCollection(found);
        }

        private static ManagementBaseObject Create(params string[] namesAndValues)
        {
            var properties = new Dictionary<string, object>();
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                properties[namesAndValues[i]] = namesAndValues[i + 1];
            }
            return new ManagementBaseObject(properties);
        }
    }
}
