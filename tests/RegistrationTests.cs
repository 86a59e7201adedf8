/*
 * Checks how ClassRegisterItems reads the registration store, and which machine identifiers
 * ComputerSerialsNO reports. Each store test first deletes the 租赁管理 key under HKLM\SOFTWARE,
 * optionally writes values through RegisterInfor, then loads ClassRegisterItems and checks the
 * mode suffix, the registered flag and the company. An unregistered or unverified store falls back
 * to the default company.
 */
using System.Linq;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using VerifySNO;
using Xunit;
using 主界面.COMM;

namespace 主界面.Tests
{
    /// <summary>
    /// The registry store lives where MONO_REGISTRY_PATH points (tests/run sets a fresh folder).
    /// </summary>
    [Collection("registry")]
    public class RegistrationTests
    {
        private static void ClearStore()
        {
            using (RegistryKey software = Registry.LocalMachine.CreateSubKey("SOFTWARE"))
            {
                // With false, DeleteSubKeyTree does not throw when the key is already absent, so
                // the first run works too.
                software.DeleteSubKeyTree("租赁管理", false);
            }
        }

        [Fact]
        public void First_start_is_unregistered_with_the_default_company()
        {
            ClearStore();
            var items = new ClassRegisterItems("租赁管理");
            string mode;
            items.Load(out mode);
            Assert.Equal("(未注册)", mode);
            Assert.False(items.registered);
            Assert.Equal("样例科技公司", items.company);
            Assert.Equal("样例科技公司", ConfigModul.GetConfiguration("公司名称"));
            Assert.Equal("13800000000", ConfigModul.GetConfiguration("联系电话"));
        }

        [Fact]
        public void Registered_flag_with_a_code_but_no_key_is_not_verified()
        {
            ClearStore();
            var store = new RegisterInfor();
            store.ReadAllRegisterItems();
            // The store gets the flag, a PIN and a code, yet loading reports (未验证) and keeps the
            // default company.
            store.setRegistValue("注册标志", "True");
            store.setRegistValue("PIN序列号", "1234-5678");
            store.setRegistValue("注册码", "0A1B-2C3D-4E5F-6071");
            store.setRegistValue("公司名称", "测试建材公司");
            var items = new ClassRegisterItems("租赁管理");
            string mode;
            items.Load(out mode);
            Assert.Equal("(未验证)", mode);
            Assert.False(items.registered);
            Assert.Equal("样例科技公司", items.company);
        }

        [Fact]
        public void ComputerSerialsNO_reads_this_machine()
        {
            string cpu = ComputerSerialsNO.GetDeviceInfor("cpu");
            // Each CPU id is 16 uppercase hex digits; several ids are separated by tabs.
            Assert.Matches("^[0-9A-F]{16}(\t[0-9A-F]{16})*$", cpu);
            Assert.Equal(cpu, ComputerSerialsNO.GetCPUSerialNumber());
            // The expected MAC list is built independently. It takes interfaces that are not
            // loopback, are up and have a unicast address, writes each address as two-digit hex
            // bytes joined by colons, and joins the interfaces with tabs.
            string[] up = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Up && n.GetIPProperties().UnicastAddresses.Count > 0)
                .Select(n => string.Join(":", n.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")))).ToArray();
            Assert.Equal(string.Join("\t", up), ComputerSerialsNO.GetDeviceInfor("mac"));
            // An unrecognised device kind gives an empty string.
            Assert.Equal("", ComputerSerialsNO.GetDeviceInfor("gpu"));
        }
    }
}
