// Stand-in for WMI (System.Management), which Mono does not implement. Only the classes and
// members that VerifySNO.ComputerSerialsNO calls; each WMI class is answered from this machine
// itself (/proc, /sys, the network interfaces, the root file system). What the machine cannot tell
// stays null, and an object that cannot be found throws, as WMI does.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, object> values;

        internal PropertyDataCollection(Dictionary<string, object> values)
        {
            this.values = values;
        }

        public PropertyData this[string name]
        {
            get
            {
                object v;
                if (!values.TryGetValue(name, out v))
                {
                    throw new ManagementException("Not found");
                }
                return new PropertyData { Value = v };
            }
        }
    }

    public class ManagementObject : IDisposable
    {
        private readonly string path;
        private Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(Dictionary<string, object> values)
        {
            foreach (var pair in values) this.values[pair.Key] = pair.Value;
        }

        /// <summary>An object path such as win32_logicaldisk.deviceid="c:"; Get() binds it.</summary>
        public ManagementObject(string path)
        {
            this.path = path;
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(values); }
        }

        public object this[string name]
        {
            get { return Properties[name].Value; }
        }

        public object GetPropertyValue(string name)
        {
            return this[name];
        }

        public void Get()
        {
            string p = path.ToLowerInvariant().Replace(" ", "");
            // The system volume stands for drive c:.
            if (p != "win32_logicaldisk.deviceid=\"c:\"")
            {
                throw new ManagementException("Not found");
            }
            values["DeviceID"] = "C:";
            values["VolumeSerialNumber"] = Machine.RootVolumeSerial();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string className)
        {
            this.className = className;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(Machine.Instances(className));
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string className;

        /// <summary>Only "select * from &lt;class&gt;" queries.</summary>
        public ManagementObjectSearcher(string query)
        {
            string[] words = query.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Only the fourth word is kept. Any other word count, as with a WHERE clause, leaves
            // the name empty, and Instances then throws "Invalid class". The first two words go
            // unchecked, so a four-word query with a column list still returns every property. WMI
            // runs the WQL and filters both.
            className = words.Length == 4 && words[2].Equals("from", StringComparison.OrdinalIgnoreCase) ? words[3] : "";
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(Machine.Instances(className));
        }
    }

    /// <summary>Reads the answers of the WMI classes from this machine.</summary>
    internal static class Machine
    {
        // Names of CPUID(1).EDX bits 0-31 as /proc/cpuinfo lists them (x86); "-" marks a reserved bit.
        private static readonly string[] EdxFlags = ("fpu vme de pse tsc msr pae mce cx8 apic - sep mtrr pge mca cmov " +
            "pat pse36 pn clflush - dts acpi mmx fxsr sse sse2 ss ht tm ia64 pbe").Split(' ');

        internal static List<ManagementObject> Instances(string className)
        {
            var list = new List<ManagementObject>();
            switch (className.ToLowerInvariant())
            {
                case "win32_processor":
                    foreach (string id in ProcessorIds())
                        list.Add(Instance("ProcessorId", id));
                    break;
                case "win32_diskdrive":
                    foreach (string dir in Directory.GetDirectories("/sys/block"))
                    {
                        string name = Path.GetFileName(dir);
                        // Only disks backed by a device; loop, zram and device-mapper volumes are not drives.
                        if (!Directory.Exists(Path.Combine(dir, "device")) || name.StartsWith("loop") || name.StartsWith("zram") || name.StartsWith("dm-"))
                            continue;
                        list.Add(Instance("Model", ReadText(Path.Combine(dir, "device/model"))));
                    }
                    break;
                case "win32_networkadapterconfiguration":
                    foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                            continue;
                        bool ipEnabled = nic.OperationalStatus == OperationalStatus.Up && nic.GetIPProperties().UnicastAddresses.Count > 0;
                        byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                        list.Add(new ManagementObject(new Dictionary<string, object>
                        {
                            { "IPEnabled", ipEnabled },
                            { "MacAddress", mac.Length == 0 ? null : string.Join(":", mac.Select(b => b.ToString("X2"))) }
                        }));
                    }
                    break;
                case "win32_baseboard":
                    // Without DMI tables the machine has no board to report.
                    if (Directory.Exists("/sys/class/dmi/id"))
                        list.Add(Instance("SerialNumber", ReadText("/sys/class/dmi/id/board_serial")));
                    break;
                default:
                    throw new ManagementException("Invalid class");
            }
            return list;
        }

        private static ManagementObject Instance(string name, object value)
        {
            return new ManagementObject(new Dictionary<string, object> { { name, value } });
        }

        private static string ReadText(string file)
        {
            try
            {
                string s = File.ReadAllText(file).Trim();
                return s == "" ? null : s;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>One id per physical processor: the MIDR register on ARM, the CPUID(1) EDX and EAX words on x86.</summary>
        private static IEnumerable<string> ProcessorIds()
        {
            var ids = new List<string>();
            var seen = new HashSet<string>();
            foreach (string block in File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var f = new Dictionary<string, string>();
                foreach (string line in block.Split('\n'))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0) f[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                if (!f.ContainsKey("processor"))
                    continue;
                string package = f.ContainsKey("physical id") ? f["physical id"] : "0";
                if (!seen.Add(package))
                    continue;
                string midr = ReadText("/sys/devices/system/cpu/cpu" + f["processor"] + "/regs/identification/midr_el1");
                if (midr != null)
                {
                    ids.Add(Convert.ToUInt64(midr, 16).ToString("X16"));
                }
                else if (f.ContainsKey("cpu family") && f.ContainsKey("model") && f.ContainsKey("stepping") && f.ContainsKey("flags"))
                {
                    int family = int.Parse(f["cpu family"]), model = int.Parse(f["model"]), stepping = int.Parse(f["stepping"]);
                    uint eax = (uint)(stepping | (model & 0xF) << 4 | Math.Min(family, 15) << 8 | (model >> 4) << 16 | Math.Max(family - 15, 0) << 20);
                    string[] flags = f["flags"].Split(' ');
                    uint edx = 0;
                    for (int bit = 0; bit < 32; bit++)
                        if (flags.Contains(EdxFlags[bit])) edx |= 1u << bit;
                    ids.Add(edx.ToString("X8") + eax.ToString("X8"));
                }
                else
                {
                    ids.Add(null);
                }
            }
            return ids;
        }

        /// <summary>The UUID of the root file system (ext2/3/4), read from its superblock.</summary>
        internal static string RootVolumeSerial()
        {
            string device = File.ReadAllLines("/proc/mounts").Select(l => l.Split(' ')).Where(w => w.Length > 2 && w[1] == "/").Select(w => w[0]).LastOrDefault();
            try
            {
                var block = new byte[1024];
                using (var fs = new FileStream(device, FileMode.Open, FileAccess.Read))
                {
                    fs.Seek(1024, SeekOrigin.Begin);
                    if (fs.Read(block, 0, block.Length) != block.Length || block[0x38] != 0x53 || block[0x39] != 0xEF)
                        throw new ManagementException("Not found");
                }
                // Win32_LogicalDisk gives VolumeSerialNumber as eight hex digits; here it is the
                // 16-byte file system UUID at superblock offset 0x68, written as 32 uppercase hex
                // digits without dashes.
                return BitConverter.ToString(block, 0x68, 16).Replace("-", "");
            }
            catch (ManagementException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Reading the raw block device normally needs root, so an ordinary account gets
                // "Access denied" where WMI returns the serial. A missing root mount line leaves
                // device null, and that ends here as "Not found".
                throw new ManagementException(ex is UnauthorizedAccessException ? "Access denied" : "Not found", ex);
            }
        }
    }
}
