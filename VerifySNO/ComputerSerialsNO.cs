/*
 * Reads hardware identifiers through WMI and returns them as text. GetDeviceInfor picks one WMI
 * class from a short key, walks its instances and joins one property per instance with tab
 * characters. The other two methods are stand-alone queries: one reads the C: volume serial, and
 * one repeats the processor branch. All members are static and share no state, so calls can happen
 * in any order.
 */
using System.Management;


namespace VerifySNO
{
    public class ComputerSerialsNO
    {
      //得到本机的硬件序列号
        public static string GetDeviceInfor(string DeviceName)
        {
            // InforItem collects the joined result, so a class with no instances makes the method
            // return an empty string.
            string InforItem = "";
            string InforValue="";
            // The key is matched exactly, so "CPU" or " cpu" matches no branch and falls through
            // to the empty return at the end.
            if (DeviceName == "cpu")
            {
                ManagementClass ManagementData = new ManagementClass("Win32_Processor");
                ManagementObjectCollection Collection = ManagementData.GetInstances();
                foreach (ManagementObject Mobj in Collection)
                {
                    InforValue = Mobj.Properties["ProcessorId"].Value.ToString();
                    // The first value starts the string and later ones get a tab before them, so
                    // two processors give "id1\tid2".
                    if (InforItem == "")
                    {
                        InforItem = InforValue.ToString();
                    }
                    else
                    {
                        InforItem+= "\t"+InforValue.ToString();
                    }
                }
                return InforItem;
            }

            if (DeviceName == "hd")
            {
                ManagementClass ManagementData = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection Collection = ManagementData.GetInstances();
                foreach (ManagementObject Mobj in Collection)
                {
                    // The disk branch joins each drive's Model property rather than a serial
                    // field, and casts it straight to string.
                    string hdid = (string)Mobj.Properties["Model"].Value;
                    if (InforItem != "") InforItem += "\t";
                    InforItem+= hdid.ToString();
                }
                return InforItem;
            }
            if (DeviceName == "mac")
            {
                ManagementClass ManagementData = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection Collection = ManagementData.GetInstances();
                foreach (ManagementObject Mobj in Collection)
                {
                    // Only adapters with IP enabled contribute an address; all other adapter
                    // entries are skipped.
                    if ((bool)Mobj["IPEnabled"] == true)
                    {
                        if (InforItem != "") InforItem += "\t";
                        InforItem+= Mobj["MacAddress"].ToString();
                        Mobj.Dispose();
                    }
                }
                return InforItem;
            }

            if (DeviceName == "board")
            {
                string hdCollection = string.Empty;
                // The board branch uses a WQL query through ManagementObjectSearcher instead of
                // GetInstances, but joins the results with tabs in the same way.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_baseboard");
                foreach (ManagementObject wmi in searcher.Get())
                {
                    hdCollection =  wmi["SerialNumber"].ToString();
                    if (InforItem != "") InforItem += "\t";
                    InforItem+=hdCollection;
                }
                return InforItem;
            }
            return "";
        }
        //获取磁盘C、卷标号
        public static string GetDiskVolumeSerialNumber()
        {
            // Binds directly to the logical disk whose DeviceID is "c:" by object path, and Get()
            // loads its properties before VolumeSerialNumber is read.
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            return disk.GetPropertyValue("VolumeSerialNumber").ToString();
        }
        //获取CPUID
        public static string GetCPUSerialNumber()
        {
            string Item=""; 
            string ItemValue="";

            // Same enumeration and tab joining as the "cpu" branch of GetDeviceInfor, so both
            // return identical text.
            ManagementClass ManagementData=new ManagementClass("Win32_Processor");
            ManagementObjectCollection Collection=ManagementData.GetInstances();
            foreach(ManagementObject Mobj in Collection)
            {
                ItemValue=Mobj.Properties["ProcessorId"].Value.ToString();
                if(Item=="")
                {
                    Item=ItemValue.ToString();
                }
                else
                {
                    Item+="\t"+ItemValue.ToString();
                }
            }
            return Item;
        }
    }
}
