using System;

namespace VerifySNO
{
    /// <summary>
    /// 字符串工具
    /// </summary>
    public class ClassStrUntils
    {
        /// <summary>
        /// 十六进制文本转为字节: "0A1B" gives {0x0A, 0x1B}. Spaces are skipped; an odd digit count or a
        /// character that is not a hex digit throws FormatException.
        /// </summary>
        public static byte[] StrToHexBytes(string hex)
        {
            hex = hex.Replace(" ", "");
            if (hex.Length % 2 != 0)
            {
                throw new FormatException("十六进制字符串长度必须为偶数");
            }
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
