/*
 * Holds one lease-material row and the intermediate values a rent calculation derives for it, such
 * as counted quantity, applied price, day and month totals and the computed rent. The constructor
 * gives every field a neutral starting value, defaulting the direction to 租出 and all dates to
 * today at midnight. clone produces a separate copy whose dates are cut to the calendar day.
 * Boolean markers flag a row as a split point for price changes, suspension periods,
 * interval-based calculation or same-day merging. Any data field added here must also be assigned
 * in clone, or copies will carry only its constructor default.
 */
using System;

namespace 主界面.BLEntityClass
{
    /// <summary>
    /// 租赁材料数据 及 算法数据向量  务必需要修改clone
    /// </summary>
    public class LeaseMaterialVector
    {
        /// <summary>
        /// Numbers start at zero and text starts empty, apart from the direction, so an unfilled
        /// vector adds nothing to a rent total.
        /// </summary>
        public LeaseMaterialVector()
        {
            this.计算序号 = 0;
            this.账单编号 = "";
            this.合同编号 = 0;
            this.材料类别 = "";
            this.材料规格 = "";
            this.租还方式 = "租出";
            // Formatting today as yyyy-MM-dd and parsing it back drops the time of day, so the
            // stored value is today at 00:00.
            this.租还日期 = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
            this.结算日期 = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
            // The adjusted dates start equal to the raw dates. DateTime is a value type, so
            // changing one later does not change the other.
            this.租还日期_调整 = this.租还日期;
            this.结算日期_调整 = this.结算日期;
            this.租还数量 = 0;
            this.累计数量 = 0;
            this.多还数量 = 0;
            this.数量单位 = "";
            this.租金单位 = "";
            this.租还价格 = 0;
            this.参与计算量 = 0;
            this.前期结余量 = 0;
            this.参与计算价格 = 0;
            this.总天数 = 0;
            this.总月数 = 0;
            this.区间总数 = 0;
            this.租金计算值 = 0;
            this.报停天数 = 0;
            this.系数小数点位数 = 0;
        }

        /// <summary>
        /// Builds a one-line, comma-separated trace of the row, with dates shown as yyyy-MM-dd, so
        /// each calculation step can be inspected.
        /// </summary>
        public String ToString()
        {
            return
                string.Format("{0},{1},{2},{3},日期:{4:yyyy-MM-dd},租还日期_调整:{5:yyyy-MM-dd},结算日期_调整:{6:yyyy-MM-dd}，报停:{7}天,租还数量:{8},累计数量:{9},参与计算数量:{10},数量单位:{11}，租金单位:{12},参与计算价格:{13},租金计算值:{14},前期结余量:{15}",
                    this.计算序号,this.材料类别, this.材料规格, this.租还方式, this.租还日期, this.租还日期_调整,this.结算日期_调整,this.报停天数,
                    this.租还数量, this.累计数量, this.参与计算量, this.数量单位, this.租金单位,
                    this.参与计算价格,this.租金计算值,this.前期结余量
                    );
        }
        /// <summary>
        /// 材料租赁价格调整前价格，当价格改变时使用
        /// </summary>
        public bool 原始租还点 = true;
        /// <summary>
        /// 用于计算价格改变阶段的计算数据分割点
        /// </summary>
        public bool 价格变化点 = false;
        /// <summary>
        /// 从此行记录开始使用区间的计算方式进行阶段的计算
        /// </summary>
        public bool 按区间计算起点 = false;
        /// <summary>
        /// 用于计算报停时间分割时间
        /// </summary>
        public bool 报停日期断点 = false;
        /// <summary>
        /// 当前点不能参与倒扣租金算法
        /// </summary>
        public bool 不倒扣租金点 = false;
        /// <summary>
        /// 同天之间的租还合并点
        /// </summary>
        public bool 同日租还合并点 = false;
        /// <summary>
        /// 租金计算 小数点后面的位数
        /// </summary>
        public int 系数小数点位数 = 0;
        /// <summary>
        /// 此对象克隆方法
        /// </summary>
        /// <returns></returns>
        public LeaseMaterialVector clone()
        {
            // Starts from the constructor's defaults, then overwrites the data fields one by one.
            LeaseMaterialVector vector = new LeaseMaterialVector();
            vector.计算序号 = this.计算序号;
            vector.合同编号 = this.合同编号;
            vector.账单编号 = this.账单编号;
            vector.材料类别 = this.材料类别;
            vector.材料规格 = this.材料规格;
            vector.租还方式 = this.租还方式;
            // Rebuilding the date from year, month and day keeps only the calendar date, so a
            // source value at 14:30 comes out as 00:00 on the same day.
            vector.租还日期 = new DateTime(this.租还日期.Year,this.租还日期.Month, this.租还日期.Day);
            vector.结算日期 = new DateTime(this.结算日期.Year, this.结算日期.Month, this.结算日期.Day);
            vector.租还日期_调整 = new DateTime(this.租还日期_调整.Year, this.租还日期_调整.Month, this.租还日期_调整.Day);
            vector.结算日期_调整 = new DateTime(this.结算日期_调整.Year, this.结算日期_调整.Month, this.结算日期_调整.Day);
            vector.报停天数 = this.报停天数;
            vector.租还数量 = this.租还数量;
            vector.累计数量 = this.累计数量;
            vector.多还数量 = this.多还数量;
            vector.前期结余量 = this.前期结余量;
            vector.数量单位 = this.数量单位;
            vector.租金单位 = this.租金单位;
            vector.租还价格 = this.租还价格;
            vector.参与计算量 = this.参与计算量;
            vector.参与计算价格 = this.参与计算价格;
            vector.总天数 = this.总天数;
            vector.总月数 = this.总月数;
            vector.区间总数 = this.区间总数;
            vector.租金计算值 = this.租金计算值;
            vector.系数小数点位数 = this.系数小数点位数;
            return vector; 
        }

        /// <summary>
        /// Raw row data: which contract and bill the row belongs to, what material it covers, the
        /// direction, the date and the quantity and price.
        /// </summary>
        public int 计算序号;
        public int 合同编号;
        public string 账单编号;
        public string 材料类别;
        public string 材料规格;
        public string 租还方式;
        public DateTime 租还日期;
        public DateTime 结算日期;
        public double 租还数量;
        public double 累计数量;//防止当天有相同的记录
        public double 多还数量;
        public double 前期结余量;
        public string 数量单位;
        public string 租金单位;
        public double 租还价格;

        /// <summary>
        /// The quantity and price actually used by the calculation, which can differ from the raw
        /// quantity and price.
        /// </summary>
        public double 参与计算量;

        public double 参与计算价格; //价格区间调整

        /// <summary>
        /// Totals derived for the row's period, which feed the rent amount in 租金计算值.
        /// </summary>
        public int 总天数;
        public int 总月数;
        public int 区间总数;//总月数多出来的较小区间

        public double 租金计算值;

        /// <summary>
        /// 报停天数： 数据初始化为零
        /// </summary>
        public int 报停天数;

        /// <summary>
        /// 租还日期调整   初始化数据和租还日期相同
        /// </summary>
        public DateTime 租还日期_调整;
        /// <summary>
        /// 结算日期
        /// </summary>
        public DateTime 结算日期_调整;
    }
}
