namespace 主界面.BLEntityClass
{
    /// <summary>
    /// 算头算尾调整: whether the lend day and the return day of a bill are charged, in day mode.
    /// </summary>
    public class HeadTailAdjust
    {
        /// <summary>
        /// The days added to a lend or return date. Rows are counted with DateDiff.Diff, both ends
        /// included, so with no shift the lend day is charged and the return day is not (算头不算尾).
        /// Rule chosen: under "0 前后整天" both days are charged, so a return (租还方式 归还) moves one
        /// day later (+1); under every other 计算方式 nothing moves (0). Lend dates never move.
        /// 累计法 and 倒扣法 count the same days for the same shifts, and the contract type does not
        /// change which days are charged, so 方法 and 合同类型 leave the result as it is.
        /// </summary>
        public static int getAdjustValue(string 计算方式, int 方法, string 合同类型, string 租还方式)
        {
            if (计算方式 != null && 计算方式.StartsWith("0") && 租还方式 == "归还")
            {
                return 1;
            }
            return 0;
        }
    }
}
