// Stand-in for Windows' WMI (System.Management), which Mono does not implement.
// It declares only what LicenseHandler calls: a ManagementObject for a
// "win32_logicaldisk.deviceid=..." path whose VolumeSerialNumber is read off the
// device number of the mount that holds that path, from /proc/self/mountinfo.
using System;
using System.IO;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly string path;
        private string serial;

        public ManagementObject(string path)
        {
            this.path = path;
        }

        public void Get()
        {
            string dir = path.Substring(path.IndexOf('=') + 1).Trim('"');
            if (dir.Length == 0)
                dir = "/";
            string best = null;
            int bestLength = -1;
            foreach (string line in File.ReadAllLines("/proc/self/mountinfo"))
            {
                // fields: id parent major:minor root mount-point ...
                string[] f = line.Split(' ');
                string mount = f[4];
                bool holds = dir == mount || dir.StartsWith(mount.TrimEnd('/') + "/");
                if (holds && mount.Length > bestLength)
                {
                    best = f[2];
                    bestLength = mount.Length;
                }
            }
            if (best == null)
                throw new IOException("No disk holds " + dir);
            string[] dev = best.Split(':');
            serial = ((uint.Parse(dev[0]) << 20) | uint.Parse(dev[1])).ToString("X8");
        }

        public object this[string propertyName]
        {
            get
            {
                if (propertyName != "VolumeSerialNumber")
                    throw new ArgumentException("Not found: " + propertyName);
                return serial;
            }
        }
    }
}
