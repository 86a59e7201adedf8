/*
 * Wraps the Dongle.DongleClass lock API in static helpers that enumerate the attached locks, open
 * lock 0, verify a PIN, write or read a data file and then close the lock. The public read path,
 * 读出3DES密钥, calls 打开加密锁 to open the lock and verify the PIN. It passes the resulting handle to
 * 读出数据文件 and finally hands it to 关闭加密锁, which resets the state and closes the lock. Each helper
 * creates its own DongleClass instance, and the helpers share only the numeric handle. ResetDongle
 * runs its own enumerate, open, RFS and close sequence. Results reach callers only through the
 * bool return value; the formatted message strings remain local variables.
 */
using System;
using System.Text;
using System.Windows.Forms;
using VerifySNO;
using System.Security.Cryptography;

namespace 主界面
{
    public class ClassDongleUntils
    {
        //检测加密狗信息
        static private bool 检测加密狗信息()
        {
            Object oArm = null;
            UInt32 uiArmQuantity = 0;
            UInt32 uiRtn = 0;
            String strData = "";

            UInt32 i;
            UInt32 uiRet;
            UInt32 uiHandle = 0;
            UInt32 uiTest;
            UInt32 uiStartFrom;
            UInt32 uiSize;
            UInt32 uiOffset;

            Object pID = null;
            Object pSN = null;

            UInt32 uiError;

            strData = "";

            Dongle.DongleClass pDongle = new Dongle.DongleClass();

            pDongle.Enum(ref oArm, ref uiArmQuantity, ref uiRtn);
            if (uiRtn != 0 || uiArmQuantity == 0)
            {
                strData = string.Format("找不到有加密锁!\r\n");
                return false;
            }

            // Index 0 selects the first lock. The handle is closed right away because this check
            // only needs to prove that the lock can be opened.
            pDongle.Open(ref uiHandle, 0, ref uiRtn);
            if (uiRtn != 0)
            {
                return false;
            }


            pDongle.Close(uiHandle, ref uiRtn);
            if (uiRtn != 0)
            {
                strData = string.Format("关闭锁失败!\r\n");
                return false;
            }

            return true;
        }

        /// <summary>
        /// On success the lock stays open with the PIN verified, so the caller must later pass
        /// uiHandle to 关闭加密锁. If enumeration fails, uiHandle remains 0.
        /// </summary>
        static private bool 打开加密锁(String adminPIN, out UInt32 uiHandle)
        {
            Object oArm = null;
            UInt32 uiArmQuantity = 0;
            UInt32 uiRtn = 0;
            String msg = "";
            UInt32 pRetry = 0;

            uiHandle = 0;

            Dongle.DongleClass pDongle = new Dongle.DongleClass();

            pDongle.Enum(ref oArm, ref uiArmQuantity, ref uiRtn);
            // A zero lock count is treated as failure even when Enum itself returns status 0.
            if (uiRtn != 0 || uiArmQuantity == 0)
            {
                msg += String.Format("没发现任何锁。错误码：0x{0:x8}", uiRtn);
                return false;
            }

            pDongle.Open(ref uiHandle, 0, ref uiRtn);
            if (uiRtn != 0)
            {
                msg += String.Format("打开锁失败。 错误码：0x{0:X8}", uiRtn);
                return false;
            }

            Object pPinPassword = adminPIN;
            // Verifies adminPIN against the open handle. Any non-zero status makes the method
            // return false.
            pDongle.VerifyPIN(uiHandle, 1, pPinPassword, ref pRetry, ref uiRtn);
            if (uiRtn != 0)
            {
                msg += String.Format("校验开发商PIN失败。 错误码：0x{0:X8}\r\n", uiRtn);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the device security state before closing, so a PIN verified by 打开加密锁 does not
        /// carry over. If the reset fails, the handle is still closed before the method returns
        /// false.
        /// </summary>
        static private bool 关闭加密锁(UInt32 uiHandle)
        {
            Object pID = null;
            Object pSN = null;
            UInt32 uiError = 0;
            String msg = "";
            UInt32 uiRtn = 0;
            String strData = "";

            Dongle.DongleClass pDongle = new Dongle.DongleClass();

            pDongle.ResetState(uiHandle, ref uiRtn);
            if (uiRtn != 0)
            {
                msg = String.Format("重置COS安全状态失败。 错误码：0x{0:X8}\r\n", uiRtn);
                pDongle.Close(uiHandle, ref uiRtn);
                return false;
            }

            pDongle.Close(uiHandle, ref uiRtn);
            if (uiRtn != 0)
            {
                msg = String.Format("关闭加密锁失败。 错误码：0x{0:X8}\r\n", uiRtn);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Creates file 1 at address type 0x1100, writes the bytes at offset 0, reads them back and
        /// compares them byte by byte. Returns true only if every compared byte matches.
        /// </summary>
        static private bool 写入数据文件(byte[] data, UInt32 uiHandle)
        {
            Object pID = null;
            UInt32 uiSize = (UInt32)data.Length;
            UInt32 i;
            UInt16 usCreateFlags;
            UInt16 usFileIdentifier;
            UInt16 usAddressType;
            Object pAttributes = null;
            UInt32 uiLengthAttributes = 0;
            Object pSN = null;
            UInt32 uiError = 0;
            UInt32 uiRtn = 0;
            String strData = "";
            UInt32 uiOffset;
            Dongle.DongleClass pDongle = new Dongle.DongleClass();

            // Caps the size at 1024 bytes. For example, a 1500-byte array has only its first 1024
            // bytes created, written, read and compared, while a 20-byte array uses all 20.
            uiSize = (uiSize > 1024) ? 1024 : uiSize;
            usCreateFlags = 0;
            usFileIdentifier = 1;
            usAddressType = 0x1100;

            // Packs the size, flags and identifier into the attribute buffer that CreateFile
            // takes. CreateFile overwrites uiError, so only CreateFile's status is checked.
            pDongle.Convert_DATA_FILE_ATTR_To_Buffer(uiSize, usCreateFlags, usFileIdentifier, ref pAttributes, ref uiLengthAttributes, ref uiError);

            pDongle.CreateFile(uiHandle, 1, usAddressType, pAttributes, uiLengthAttributes, ref uiError);
            if (uiError != 0)
            {
                strData += String.Format("创建文件失败。 错误码：0x{0:X8}\r\n", uiError);
                return false;
            }


            Object pData = data;
            UInt16 usOffset;
            usOffset = 0;

            pDongle.WriteFile(uiHandle, 1, usAddressType, usOffset, pData, uiSize, ref uiError);
            if (uiError != 0)
            {
                strData += String.Format("写文件失败。 错误码：0x{0:X8}\r\n", uiError);
                return false;
            }

            byte[] hostBuffer = new byte[uiSize];
            Array.Clear(hostBuffer, 0, (int)uiSize);

            // ReadFile replaces pData with the bytes read from the device, so the loop below
            // compares the device copy against the caller's original array.
            pDongle.ReadFile(uiHandle, usAddressType, usOffset, ref pData, uiSize, ref uiError);
            if (uiError != 0)
            {
                strData += String.Format("读文件失败。 错误码：0x{0:X8}\r\n", uiError);
                return false;
            }
            hostBuffer = (byte[])pData;
            bool blSame = true;
            for (i = 0; i < uiSize; i++)
            {
                if (hostBuffer[i] != data[i])
                {
                    blSame = false;
                    break;
                }
            }

            return blSame;

        }

        /// <summary>
        /// Reads a fixed 32 bytes from offset 0 at the same address type the write path uses,
        /// independent of how large the file was created.
        /// </summary>
        static private bool 读出数据文件(UInt32 uiHandle, out String data)
        {
            Object pID = null;
            UInt32 uiSize = 32;
            UInt32 i;
            UInt16 usCreateFlags;
            UInt16 usFileIdentifier;
            UInt16 usAddressType;
            UInt16 usOffset;
            Object pAttributes = null;
            UInt32 uiLengthAttributes = 0;
            Object pSN = null;
            UInt32 uiError = 0;
            UInt32 uiRtn = 0;
            String strData = "";
            String strSN = "";
            Dongle.DongleClass pDongle = new Dongle.DongleClass();

            uiSize = (uiSize > 1024) ? 1024 : uiSize;
            usCreateFlags = 0;
            usFileIdentifier = 1;
            usAddressType = 0x1100;
            pDongle.Convert_DATA_FILE_ATTR_To_Buffer(uiSize, usCreateFlags, usFileIdentifier, ref pAttributes, ref uiLengthAttributes, ref uiError);


            usOffset = 0;

            byte[] hostData = new byte[uiSize];
            Array.Clear(hostData, 0, (int)uiSize);

            Object pData = hostData;

            pDongle.ReadFile(uiHandle, usAddressType, usOffset, ref pData, uiSize, ref uiError);
            if (uiError != 0)
            {
                data = "";
                strData += String.Format("读文件失败。 错误码：0x{0:X8}\r\n", uiError);
                return false;
            }

            // Encoding.ASCII maps zero bytes to NUL characters and bytes above 0x7F to '?', so a
            // 32-byte read always yields a 32-character string, including any trailing padding.
            data = System.Text.Encoding.ASCII.GetString((byte[])pData);

            return true;
        }

        /// <summary>
        /// Opens lock 0 and verifies the PIN, reads the 32-character string into DESKey, then
        /// resets and closes the lock. DESKey is empty on any failure, and the result of closing
        /// does not change the returned true.
        /// </summary>
        static public bool 读出3DES密钥(String adminPIN, out String DESKey)
        {
            UInt32 uiHandle = 0;
            String DataFilePath;

            DataFilePath = "";
            DESKey = "";

            // The handle from 打开加密锁 must be the one passed to both the read and the close that
            // follow.
            if (!打开加密锁(adminPIN, out uiHandle))
            {
                DataFilePath = "打开加密锁失败！";
                return false;
            }

            if (!读出数据文件(uiHandle, out DESKey))
            {
                DataFilePath = "不能读出Key数据！";
                return false;
            }

            关闭加密锁(uiHandle);
            return true;
        }



        /// <summary>
        /// Enumerates, opens lock 0, calls RFS (the one-click factory restore named in its error
        /// message) and closes. A zero lock count is not checked here, so Open's status alone
        /// decides whether RFS runs.
        /// </summary>
        static public bool ResetDongle()
        {
            Object pID = null;
            UInt32 uiArmQuantity = 0;
            UInt32 uiRtn = 0;
            string strSO = "FFFFFFFFFFFFFFFF";
            string strPIN = "1111111111111111";
            String strPINUnblock = "12345678";
            UInt32 pPINRetry = 0;
            Byte[] bnRandomInput = null;
            UInt32 uiRandomLength = 0;
            UInt32 uiHandle = 0;
            String strSN = "";
            String strData = "";
            UInt32 i, uiReturn;

            Dongle.DongleClass pDongle = new Dongle.DongleClass();

            pDongle.Enum(ref pID, ref uiArmQuantity, ref uiRtn);
            if (uiRtn != 0)
            {
                strData += String.Format("枚举锁失败。 错误码：0x{0:X8}", uiRtn);
                return false;
            }

            strData += String.Format("Enum Dongle ARM count:[{0}].\r\n", uiArmQuantity);
            pDongle.Open(ref uiHandle, 0, ref uiRtn);
            if (uiRtn != 0)
            {
                strData += String.Format("打开锁失败。 错误码：0x{0:X8}", uiRtn);
                return false;
            }
            strData += String.Format("Open Dongle ARM [0] success.\r\n");

            // RFS takes the handle by ref, so Close afterwards receives whatever value RFS leaves
            // in uiHandle.
            pDongle.RFS(ref uiHandle, ref uiRtn);
            if (uiRtn != 0)
            {
                strData += String.Format("一键恢复出厂设置失败。 错误码：0x{0:X8}\r\n", uiRtn);
                // On RFS failure the lock is closed before returning false, and the status of that
                // Close is ignored.
                pDongle.Close(uiHandle, ref uiRtn);
                return false;
            }
            strData += String.Format("RFS success.\r\n", uiRtn);

            // The status of this final Close is not checked; once RFS succeeds the method returns
            // true.
            pDongle.Close(uiHandle, ref uiRtn);
            strData += String.Format("Close Dongle ARM .\r\n", uiRtn);
            return true;
        }
    }
}
