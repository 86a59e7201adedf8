using System;
using System.Globalization;

namespace 主界面.COMM
{
    /// <summary>
    /// 数值解析: reads numbers from database values and grid cells without throwing.
    /// </summary>
    public class ClassDataValuePaser
    {
        /// <summary>
        /// True when v holds a number or numeric text; false, with d = 0, for null, DBNull, true/false
        /// and other text.
        /// </summary>
        public static bool IsDouble(object v, out double d)
        {
            d = 0;
            if (v == null || v is DBNull || v is bool)
            {
                return false;
            }
            if (v is string || v is char)
            {
                return double.TryParse(v.ToString().Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d);
            }
            try
            {
                d = Convert.ToDouble(v, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception)
            {
                return double.TryParse(v.ToString(), out d);
            }
        }

        public static bool IsSingle(object v, out float f)
        {
            double d;
            bool ok = IsDouble(v, out d);
            f = (float)d;
            return ok;
        }

        /// <summary>
        /// A value read from the database, such as a SUM; DBNull gives 0.
        /// </summary>
        public static double getDBDouble(object v)
        {
            return getDouble(v);
        }

        /// <summary>
        /// A DataRow or grid cell; a missing, null or non-numeric cell gives 0.
        /// </summary>
        public static double getDouble(object v)
        {
            double d;
            return IsDouble(v, out d) ? d : 0;
        }
    }
}
