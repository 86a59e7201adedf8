/*
 * Stores and reads application registration data in the Windows registry. A general group of
 * methods maps KeyType to a root hive through getRegistryKey and works on any key path the caller
 * passes. A second group works only on HKEY_LOCAL_MACHINE\SOFTWARE\AppName. ReadAllRegisterItems
 * is the main reader: it makes sure that subkey exists, seeds default values when it had to create
 * it, then returns eleven values in a fixed order. Writing under HKEY_LOCAL_MACHINE needs write
 * access, and several methods turn failures into false or into message text instead of throwing.
 */
using System;
using Microsoft.Win32;
using System.Management;

namespace VerifySNO
{
    public class RegisterInfor
    {
        /// <summary>
        /// Subkey name used by every method that does not take a key path, so changing it moves
        /// where registration data is read and written.
        /// </summary>
        public string AppName = "租赁管理";
        private string[] items = { "已注册标志", "版本号", "注册日期", "PIN序列号", "注册码", "公司名称", "联系人", "联系电话", "缺省_公司名称", "缺省_联系人", "缺省_联系电话" };

        public enum KeyType { 
            HKEY_CLASS_ROOT, 
            HKEY_CURRENT_USER, 
            HKEY_LOCAL_MACHINE, 
            HKEY_USERS, 
            HKEY_CURRENT_CONFIG };
        /// <summary>
        /// Returns the predefined root key for the enum value as Object, so every caller casts it
        /// to RegistryKey; a value outside the five members yields null.
        /// </summary>
        private Object getRegistryKey(KeyType keytype)
        {
            RegistryKey key=null;
            switch(keytype)
            {
                case KeyType.HKEY_CLASS_ROOT:
                    key = Registry.ClassesRoot;
                    break;
                case KeyType.HKEY_CURRENT_USER:
                    key = Registry.CurrentUser;
                    break;
                case KeyType.HKEY_LOCAL_MACHINE:
                    key = Registry.LocalMachine;
                    break;
                case KeyType.HKEY_USERS:
                    key = Registry.Users;
                    break;
                case KeyType.HKEY_CURRENT_CONFIG:
                    key = Registry.CurrentConfig;
                    break;
            }
            return key;
        }
        /// <summary>
        /// Creates or opens AppName directly under the HKEY_LOCAL_MACHINE root, not under SOFTWARE
        /// like the methods further down. Any exception is caught and reported only as false.
        /// </summary>
        public bool setValue(string name, string values)
        {
            try
            {
                RegistryKey key = (RegistryKey)getRegistryKey(KeyType.HKEY_LOCAL_MACHINE);
                RegistryKey bonjwa = key.CreateSubKey(AppName);

                if (bonjwa != null)
                    bonjwa.SetValue(name, values);
                else
                {
                    throw new Exception("要写入的项不存在");
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// On failure the exception's message is returned in place of the value, so callers cannot
        /// tell an error from real data. A missing value name makes GetValue return null, and the
        /// ToString call then throws; that exception's message is what comes back.
        /// </summary>
        public string getValue(KeyType keytype, string key, string name)
        {
            try
            {
                RegistryKey rk = (RegistryKey)getRegistryKey(keytype);
                RegistryKey sk = rk.OpenSubKey(key);
                if (sk != null)
                   return sk.GetValue(name).ToString();
                else
                {
                    throw new Exception("无法找到指定项");
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        public bool deleteValue(KeyType keytype, string key, string name)
        {
            try
            {
                RegistryKey rk = (RegistryKey)getRegistryKey(keytype);
                // Opened writable because DeleteValue needs it; passing true makes a missing value
                // name throw, which the catch turns into false.
                RegistryKey sk = rk.OpenSubKey(key,true);
                if (sk != null)
                    sk.DeleteValue(name, true);
                else
                    throw new Exception("无法找到指定项");
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool deleteSubKey(KeyType keytype, string key)
        {
            try
            {
                RegistryKey rk = (RegistryKey)getRegistryKey(keytype);
                // Removes the key and everything under it; a missing key or denied access gives
                // false.
                rk.DeleteSubKeyTree(key);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool isExist(KeyType keytype, string key)
        {
            // Only reads, and has no catch, so an error opening the key reaches the caller.
            RegistryKey rk = (RegistryKey)getRegistryKey(keytype);
            if (rk.OpenSubKey(key) == null) return false;
               return true;
        }
        public string[] getValues(KeyType keytype, string key)
        {
            RegistryKey rk = (RegistryKey)getRegistryKey(keytype);
            RegistryKey sk = rk.OpenSubKey(key);
            if (sk != null)
            {
                // Values come back as strings in GetValueNames order, so an index matches the name
                // at the same position; an empty key returns the empty name array, and a missing
                // key throws.
                string[] name = sk.GetValueNames();
                if (name.Length == 0)
                    return name;
                else
                {
                    string[] vName = new string[name.Length];
                    int i = 0;
                    foreach (string j in name)
                    {
                        vName[i] =sk.GetValue(j).ToString();
                        i++;
                    }
                    return vName;
                }
            }
            else
            {
                throw new Exception("指定项不存在");
            }
        }
        public string GetRegistData(string name)
        {
            string registData = "";
            RegistryKey lm = Registry.LocalMachine; 
            // These opens sit outside the try, so a failure here reaches the caller. Only a failed
            // read of the value itself, including a missing AppName subkey, which leaves aimdir
            // null, is handled below.
            RegistryKey software = lm.OpenSubKey("SOFTWARE", true);
            RegistryKey aimdir = software.OpenSubKey(AppName, true);
           
            try
            {
                
                registData = aimdir.GetValue(name).ToString();
            }
            catch(Exception)
            {
                registData = "";
                // The failed name is written back with an empty value, so the next read finds it
                // and returns "" without taking this path.
                CreateRegedit(name, "");
            }

            return registData;

        }

        public void CreateRegedit(string name, string tovalue)
        {
            RegistryKey lm = Registry.LocalMachine; 
            RegistryKey software = lm.OpenSubKey("SOFTWARE", true);
            // CreateSubKey opens the subkey if it exists or creates it, so repeated calls just
            // overwrite the value.
            RegistryKey aimdir = software.CreateSubKey(AppName);
            aimdir.SetValue(name, tovalue);
        }
        public void DeleteRegist(string name)
        {
            string[] temp;
            RegistryKey lm = Registry.LocalMachine;
            RegistryKey software = lm.OpenSubKey("SOFTWARE", true);
            RegistryKey aimdir = software.OpenSubKey(AppName, true);

            // Works on subkeys under AppName, not on values, so entries written by CreateRegedit
            // are not removed. If AppName is missing, aimdir is null and this call throws.
            temp = aimdir.GetSubKeyNames();
            foreach (string s in temp)
            {
                if (s == name)
                    aimdir.DeleteSubKeyTree(name);
            }
        }

        /// <summary>
        /// Has a side effect: a missing AppName subkey is created here, so only the first call
        /// returns false.
        /// </summary>
        private bool IsMainKeyExist()
        {
            RegistryKey lm = Registry.LocalMachine;
            RegistryKey software = lm.OpenSubKey("SOFTWARE", true);
            RegistryKey aimdir = software.OpenSubKey(AppName, true);
            if (aimdir == null)
            {
                aimdir = software.CreateSubKey(AppName);
                return false;
            }
            else
                return true;
        }
        public bool IsRegeditExist(string name)
        {
            bool _exit = false;
            string[] temp;
            RegistryKey lm = Registry.LocalMachine;
            RegistryKey software = lm.OpenSubKey("SOFTWARE", true);
            RegistryKey aimdir = software.OpenSubKey(AppName, true);
            if (aimdir == null)
            {
                return false;
            }
            else
            {
                // Exact string comparison against each value name; the first match returns true.
                temp = aimdir.GetValueNames();
                foreach (string s in temp)
                {
                    if (s == name)
                    {
                        _exit = true;
                        return _exit;
                    }
                }

                return _exit;
            }
        }

        public string[] ReadAllRegisterItems()
        {
            // On first run defaults are written before any read, so the reads below find real
            // values instead of falling back to empty entries.
            if (!IsMainKeyExist())
            {
                RegisterByDefaultInfor();
            }
            string haveRegistStr = GetRegistData("注册标志");
            string VersionStr = GetRegistData("版本号");
            string registDate = GetRegistData("注册日期");
            string PINValue = GetRegistData("PIN序列号");
            string PINRegistValue = GetRegistData("注册码");
            string CompantName = GetRegistData("公司名称");
            string CompantLinkMan = GetRegistData("联系人");
            string CompanyLinkTel = GetRegistData("联系电话");
            string CompanyDefaultName = GetRegistData("缺省_公司名称");
            string CompanyDefaultLinkMan = GetRegistData("缺省_联系人");
            string CompanyDefaultLonkTel = GetRegistData("缺省_联系电话");
            // Array positions 0 to 10 follow the read order above, and callers must index by
            // position.
            return new string[] { haveRegistStr, VersionStr, registDate, PINValue, PINRegistValue, CompantName, CompantLinkMan, CompanyLinkTel, CompanyDefaultName, CompanyDefaultLinkMan, CompanyDefaultLonkTel };
        }
        private bool RegisterByDefaultInfor()
        {
            CreateRegedit("注册标志", "FALSE");
            CreateRegedit("版本号", "1.00");
            // Stores today's date as four-digit year, month and day joined by hyphens.
            CreateRegedit("注册日期", DateTime.Now.ToString("yyyy-MM-dd"));
            CreateRegedit("PIN序列号", "");
            CreateRegedit("注册码", "");
            CreateRegedit("缺省_公司名称", "样例科技公司");
            CreateRegedit("缺省_联系人", "李明");
            CreateRegedit("缺省_联系电话", "13800000000");
            CreateRegedit("公司名称", "样例科技公司");
            CreateRegedit("联系人", "李明");
            CreateRegedit("联系电话", "13800000000");
            return true;
        }

        public bool setRegistValue(string name, string values)
        {
            try
            {
                RegistryKey lm = (RegistryKey)getRegistryKey(KeyType.HKEY_LOCAL_MACHINE);
                RegistryKey software = lm.OpenSubKey("SOFTWARE", true);
                // The subkey is opened without write access, so SetValue here throws and the value
                // is stored by CreateRegedit in the catch. Both paths return true, and an
                // exception inside CreateRegedit reaches the caller.
                RegistryKey aimdir = software.OpenSubKey(AppName);
                aimdir.SetValue(name, values);


                return true;
            }
            catch (Exception)
            {
                CreateRegedit(name, values);
                return true;
            }
        }

        public bool 设置缺省注册信息()
        {
            // Rewrites only the three default-prefixed entries and leaves the current company,
            // contact and phone values as they are.
            CreateRegedit("缺省_公司名称", "样例科技公司");
            CreateRegedit("缺省_联系人", "李明");
            CreateRegedit("缺省_联系电话", "13800000000");
            return true;
        }
    }
}
