using System;

namespace 主界面.COMM
{
    /// <summary>
    /// 日期间隔: counts days or months between two dates, both end dates included.
    /// </summary>
    public class DateDiff
    {
        /// <summary>
        /// "天": days from one date to the other, both counted: Diff(d, d) is 1 and Diff(d, d-1) is 0.
        /// "月": calendar months, both end months counted: [1月1日, 3月31日] is 3, [2月1日, 1月31日] is 0.
        /// A start after the end gives 0 or less.
        /// </summary>
        public static int Diff(DateTime from, DateTime to, string unit)
        {
            if (unit == "月")
            {
                return (to.Year - from.Year) * 12 + to.Month - from.Month + 1;
            }
            return (to.Date - from.Date).Days + 1;
        }

        /// <summary>
        /// The first day of the month that comes n months after the month of d.
        /// </summary>
        public static DateTime SetToNextMonth(DateTime d, int n)
        {
            return new DateTime(d.Year, d.Month, 1).AddMonths(n);
        }
    }
}
