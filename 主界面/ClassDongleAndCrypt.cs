/*
 * Checks a registration code against a company name using a key read from a hardware dongle.
 * DongleValidCompanyName fetches a Base64 key string through DongleRead, then DecryptString
 * Triple-DES-decrypts the dash-free registration code with it. CreateKey fits the key and the
 * fixed sIV to the cipher's byte sizes. The check passes only when the dongle read and decryption
 * both succeed and the decrypted text occurs in the company name.
 */
using System;
using System.IO;
using System.Text;
using VerifySNO;
using System.Security.Cryptography;
using System.Windows.Forms;
using 主界面.COMM;

namespace 主界面
{
    public class ClassDongleAndCrypt
    {
        public static bool DongleValidCompanyName(string PIN,string RegCode, string CompanyName)
        {
            string decStr = ClassDongleAndCrypt.DongleRead(PIN);

            // An empty string is DongleRead's failure signal.
            if (decStr == "") return false;
            bool ok = false;
            // Dashes are only grouping, so "AB-CD" becomes "ABCD" before it is converted to bytes.
            string reg = RegCode.Replace("-", "");
            string str = ClassDongleAndCrypt.DecryptString(reg, decStr, out ok);
            if (!ok) return false;
            if (string.IsNullOrEmpty(str)) return false;
            // This is an ordinal substring test, so decrypted "ABC" accepts "ABC Ltd" but rejects
            // "abc Ltd".
            return(CompanyName.IndexOf(str, StringComparison.Ordinal)>=0);
        }
       

       /// <summary>
       /// On failure this returns message text rather than plaintext, so callers must check ok
       /// before using the result.
       /// </summary>
       private static string DecryptString(string Value, string sKey, out bool ok) {
            SymmetricAlgorithm mCSP = new TripleDESCryptoServiceProvider();
            ok = false;
            try
            {
                byte[] keyBytes, IVBytes;
                if (!CreateKey(sKey, ClassDongleAndCrypt.sIV, out keyBytes, out IVBytes))
                {
                    ok = false;
                    return "Key 错误!";
                }

                mCSP.Key = keyBytes;
                mCSP.IV = IVBytes;
                // ECB mode does not use the IV, so IVBytes has no effect on the output.
                mCSP.Mode = CipherMode.ECB;
                mCSP.Padding = PaddingMode.PKCS7;

                ICryptoTransform ct = mCSP.CreateDecryptor(mCSP.Key, mCSP.IV);

                byte[] byt = ClassStrUntils.StrToHexBytes(Value);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                cs.Write(byt, 0, byt.Length);
                // The final block must be flushed so that PKCS7 padding is removed before ms is
                // read; bad padding or a wrong key throws here.
                cs.FlushFinalBlock();
                cs.Close();
                ok = true;
                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch (Exception ex)
            {
                ok = false;
                return "Error in Decrypting " + ex.Message;
            }
        }

        /// <summary>
        /// This never returns false, but invalid Base64 throws FormatException, which DecryptString
        /// catches.
        /// </summary>
        private static bool CreateKey(string sKey, string sIV, out byte[] key_buff, out byte[] IV_buff)
        {
            byte[] key_ret = Convert.FromBase64String(sKey);
            byte[] iv_ret = Convert.FromBase64String(sIV);

            key_buff = new byte[24];
            IV_buff = new byte[8];
            Array.Clear(key_buff, 0, key_buff.Length);
            Array.Clear(IV_buff, 0, IV_buff.Length);

            int i;
            // The key is truncated or zero-padded to 24 bytes; a 16-byte decoded key gets 8
            // trailing zeros.
            for (i = 0; i < key_ret.Length && i < 24; i++)
            {
                key_buff[i] = key_ret[i];
            }
            for (i = 0; i < iv_ret.Length && i < 8; i++)
            {
                IV_buff[i] = iv_ret[i];
            }
            return true;
        }
        private static string DongleRead(string PIN)
        {
             string PASS111111="";
             // When this call fails, the empty string returned below makes validation fail.
             if (ClassDongleUntils.读出3DES密钥(PIN, out PASS111111))
             {
                 return PASS111111;
             }
             else
             {
                 return "";
             }
            
        }
        private static string sIV = "IVPLACEHOLD=";

    }
}
