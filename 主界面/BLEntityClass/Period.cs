using System;

namespace 主界面.BLEntityClass
{
    /// <summary>
    /// 时间区间: a price period or a suspension period; both ends are included.
    /// </summary>
    public class Period
    {
        public DateTime start;
        public DateTime end;
        public double price;        //单价, for price periods
    }
}
