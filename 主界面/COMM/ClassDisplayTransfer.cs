using System.Text;

namespace 主界面.COMM
{
    /// <summary>
    /// 显示转换: text fitted to a display width counted in bytes, as the GBK code page counts
    /// them (a Chinese character takes two bytes, an ASCII character one).
    /// </summary>
    public class ClassDisplayTransfer
    {
        private static readonly Encoding Gbk = Encoding.GetEncoding(936);

        /// <summary>
        /// The longest beginning of s that fits in maxBytes; a character is never split.
        /// </summary>
        public static string CutStringByBytes(string s, int maxBytes)
        {
            if (s == null)
            {
                return "";
            }
            int bytes = 0;
            for (int i = 0; i < s.Length; i++)
            {
                int n = Gbk.GetByteCount(s.Substring(i, 1));
                if (bytes + n > maxBytes)
                {
                    return s.Substring(0, i);
                }
                bytes += n;
            }
            return s;
        }
    }
}
