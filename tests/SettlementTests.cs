using System;
using System.Collections;
using System.Data;
using System.Linq;
using Xunit;
using 主界面.BLEntityClass;
using 主界面.DALayer;

namespace 主界面.Tests
{
    /// <summary>
    /// Rent settlement through AccountCalc, in the order a settlement screen runs it, on one contract
    /// entered through the Database calls. Contract 20240001, 租出, 计算方式 "1 入库日整月，出库日整月"
    /// (no day shift: with DateDiff counting both ends, a row that runs from a lend or return day to
    /// the day before the next one charges the lend day and not the return day), 月付租金率 80,
    /// agreed prices 钢管 0.5 元/根·天 and 扣件 0.1 元/套·天. Bills, settled to 03-31:
    ///   02-28 预付押金 500 (21)    03-01 lend 钢管 100    03-11 lend 钢管 50 and 扣件 200
    ///   03-15 已付租金 300 (22)    03-21 return 钢管 60, with 附加费 运费 2 车 × 40 = 80 (31)
    ///   03-26 return 扣件 200
    /// </summary>
    public class SettlementTests
    {
        const int Sno = 20240001;
        static DateTime D(int m, int d) { return new DateTime(2024, m, d); }

        static POJORentBill Bill(string no, DateTime day, string name, string spec, double n, double price, string unit)
        {
            return new POJORentBill { billno = no, rentdate = day, name = name, materialtype = spec, materialalias = "", pieces = n,
                pieceunit = unit, numbers = n, numberunit = unit, price = price, priceunit = "元/" + unit + "·天", note = "" };
        }

        static POJOBackBill Back(string no, DateTime day, string name, string spec, double n, string unit)
        {
            return new POJOBackBill { billno = no, backdate = day, name = name, materialtype = spec, pieces = n, pieceunit = unit, numbers = n, numberunit = unit };
        }

        /// <summary>Enters the contract and its bills on a fresh database; stop adds 报停 03-16..03-20.</summary>
        internal static Database Enter(bool stop = false)
        {
            Database db = TestDatabase.Fresh();
            var contract = new POJOContract { sno = Sno, type = "租出", date = D(2, 28), name = "华建公司", address = "幸福路1号", call = "张工",
                phone = "13800000000", calcmethod = "1 入库日整月，出库日整月", moreback = "多还倒扣租金", rentmethod = "保持不变", rate = 80, setstopdateflag = stop };
            Assert.True(db.AddNewContract(contract, new ArrayList {
                new POJORentMaterial { sno = Sno, name = "钢管", feeunit = "0.5", priceunit = "元/根·天", startdate = D(1, 1), enddate = D(12, 31) },
                new POJORentMaterial { sno = Sno, name = "扣件", feeunit = "0.1", priceunit = "元/套·天", startdate = D(1, 1), enddate = D(12, 31) } }));
            if (stop)
                Assert.Equal("", db.Update指定合同的报停日期表(Sno, new ArrayList { new POJOContractDatesRanges { sno = Sno, start = D(3, 16), end = D(3, 20) } }));
            Assert.True(db.模板_表格数据保存(new ArrayList { new POJOExfee { 物品名称 = "钢管", 项目名称 = "运费", 数量单位 = "车", 费用单位 = "元/车" } }, false, "附加费模板"));
            int n;
            var deposit = Bill("0001", D(2, 28), "", "", 0, 0, ""); deposit.billtype = 21; deposit.payedsecurity = 500;
            var rentPaid = Bill("0004", D(3, 15), "", "", 0, 0, ""); rentPaid.billtype = 22; rentPaid.payedrent = 300;
            Assert.Equal("", db.增加租赁新账单(Sno, new ArrayList { deposit, Bill("0002", D(3, 1), "钢管", "Φ48", 100, 0.5, "根") }, out n));
            Assert.Equal("", db.增加租赁新账单(Sno, new ArrayList { Bill("0003", D(3, 11), "钢管", "Φ48", 50, 0.5, "根"), Bill("0003", D(3, 11), "扣件", "直角", 200, 0.1, "套"), rentPaid }, out n));
            var fee = Back("0005", D(3, 21), "钢管", "", 2, "车"); fee.billtype = 31; fee.price = 40; fee.ex_name = "运费"; fee.ex_cash = 80;
            Assert.Equal("", db.增加归还新账单(Sno, new ArrayList { Back("0005", D(3, 21), "钢管", "Φ48", 60, "根"), fee }, null, out n));
            Assert.Equal("", db.增加归还新账单(Sno, new ArrayList { Back("0006", D(3, 26), "扣件", "直角", 200, "套") }, null, out n));
            return db;
        }

        /// <summary>Enters the contract and its bills, then runs the engine.</summary>
        static Database Settle(int method, bool stop = false, bool fromMarch16 = false, int mode = 1)
        {
            Database db = Enter(stop);
            db.清空所有统计表();
            var calc = new AccountCalc(db, db.加载指定合同(Sno), D(3, 31), method, "1110");
            if (fromMarch16) { calc.Set设置时间段计算标志(D(3, 16)); calc.StartSetMode = mode; }
            calc.报表用输出表集 = new[] { "报表_材料租赁汇总结算单I", "报表_材料租赁简明结算单I" };
            Assert.True(calc.Calc());
            Assert.True(calc.Calc已付费运算());
            Assert.True(calc.Calc附赔费运算());
            Assert.True(calc.Calc费用总汇总());
            Assert.True(calc.Calc应付租金运算());
            return db;
        }

        /// <summary>The rows of a report table, each as its named columns joined by spaces, in ordinal order
        /// (materials come in the engine's culture-dependent sort order).</summary>
        static string[] Rows(Database db, string table, params string[] columns)
        {
            return db.GetDataTableBySql(new DataSet(), table).Rows.Cast<DataRow>().Select(r => string.Join(" ", columns.Select(c =>
                r[c] is DateTime ? ((DateTime)r[c]).ToString("MM-dd") : r[c] is double ? ((double)r[c]).ToString("0.##") : r[c].ToString())))
                .OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        static readonly string[] Summary = { "材料类别", "起始日期", "截止日期", "租赁天数", "报停天数", "租借数量", "归还数量", "在用数量", "前期结余", "租金单价", "产生租金", "累计法倒扣法" };
        static readonly string[] Detail = { "材料类别", "起始日期", "截止日期", "租赁天数", "报停天数", "在用数量", "租金单价", "产生租金" };
        static readonly string[] Totals = { "产生租金合计", "附加费合计", "赔偿费合计", "产生费用合计", "预付押金合计", "已付租金合计", "已付运费合计", "实欠费用", "实欠费用大写" };

        /// <summary>What both methods write for the whole contract: the same rent, 1745 + 300 = 2045.</summary>
        static void AssertWholeContract(Database db, int method)
        {
            Assert.Equal(new[] {
                "扣件 03-11 03-31 21 0 200 200 0 0 0.1 300 " + method,      // 租赁天数 = DateDiff(03-11, 03-31) = 21
                "钢管 03-01 03-31 31 0 150 60 90 0 0.5 1745 " + method }, Rows(db, "报表_材料租赁汇总结算单I", Summary));
            Assert.Equal(new ArrayList { "2024-03-01", "2024-03-31" }, db.报表操作_取当前合同结算区间());
            Assert.Equal(new[] { "02-28 预付押金 500", "03-15 已付租金 300" }, Rows(db, "报表_材料租赁简明计算单II", "日期", "已付款项", "已付金额"));
            Assert.Equal(new[] { "03-21 钢管 附加费 运费 80 2 40 车 元/车" },
                Rows(db, "报表_材料租赁简明结算单III", "付陪费日期", "材料类别", "附赔费项", "项目名称", "附赔费金额", "项目数量", "费用单价", "项目单位", "费用单位"));
            // 2045 + 80 = 2125 charged; 2125 − 500 deposit − 300 rent paid = 1325 owed
            Assert.Equal(new[] { "2045 80 0 2125 500 300 0 1325 壹仟叁佰贰拾伍元整" }, Rows(db, "报表_材料租赁简明计算单IV", Totals));
            // 2045 × 80 / 100 = 1636
            Assert.Equal(new[] { "80 1636" }, Rows(db, "报表_材料租赁月汇总_表七_1", "月付租金率", "本期应付租金U"));
        }

        [Fact]
        public void 累计法_charges_each_balance_from_its_day_to_the_day_before_the_next()
        {
            Database db = Settle(1);
            Assert.Equal(new[] {
                "扣件 03-11 03-25 15 0 200 0.1 300",     // 200 × 0.1 × 15 = 300
                "扣件 03-26 03-31 6 0 0 0.1 0",          // all returned: 0 × 0.1 × 6
                "钢管 03-01 03-10 10 0 100 0.5 500",     // 100 × 0.5 × 10 = 500
                "钢管 03-11 03-20 10 0 150 0.5 750",     // 150 × 0.5 × 10 = 750
                "钢管 03-21 03-31 11 0 90 0.5 495" },    //  90 × 0.5 × 11 = 495, 钢管 1745
                Rows(db, "报表_材料租赁简明结算单I", Detail));
            AssertWholeContract(db, 1);
        }

        [Fact]
        public void 倒扣法_charges_every_line_to_the_end_and_takes_returns_off()
        {
            Database db = Settle(2);
            Assert.Equal(new[] {
                "扣件 03-11 03-31 21 0 200 0.1 420",     //  200 × 0.1 × 21 = 420
                "扣件 03-26 03-31 6 0 0 0.1 -120",       // −200 × 0.1 × 6 = −120, 扣件 300
                "钢管 03-01 03-31 31 0 100 0.5 1550",    //  100 × 0.5 × 31 = 1550
                "钢管 03-11 03-31 21 0 150 0.5 525",     //   50 × 0.5 × 21 = 525
                "钢管 03-21 03-31 11 0 90 0.5 -330" },   //  −60 × 0.5 × 11 = −330, 钢管 1745
                Rows(db, "报表_材料租赁简明结算单I", Detail));
            AssertWholeContract(db, 2);
        }

        /// <summary>
        /// By period from 03-16 (StartSetMode 1, or the default 0): what is out on 03-16 (钢管 150, 扣件 200) is carried in
        /// as 前期结余 and charged from 03-16; the payments before 03-16 are not in the period.
        /// 累计法 钢管 150 × 0.5 × 5 (03-16..20) + 90 × 0.5 × 11 = 375 + 495 = 870, 扣件 200 × 0.1 × 10 = 200.
        /// 倒扣法 钢管 150 × 0.5 × 16 − 60 × 0.5 × 11 = 1200 − 330 = 870, 扣件 200 × 0.1 × 16 − 200 × 0.1 × 6 = 200.
        /// </summary>
        [Theory, InlineData(1, 1), InlineData(2, 1), InlineData(1, 0)]
        public void A_period_starts_from_the_balance_then_out(int method, int mode)
        {
            Database db = Settle(method, fromMarch16: true, mode: mode);
            Assert.Equal(new[] {
                "扣件 03-16 03-31 16 0 0 200 0 200 0.1 200 " + method,
                "钢管 03-16 03-31 16 0 0 60 90 150 0.5 870 " + method }, Rows(db, "报表_材料租赁汇总结算单I", Summary));
            Assert.Empty(Rows(db, "报表_材料租赁简明计算单II", "已付金额"));
            // 1070 + 80 = 1150 charged, nothing paid in the period
            Assert.Equal(new[] { "1070 80 0 1150 0 0 0 1150 壹仟壹佰伍拾元整" }, Rows(db, "报表_材料租赁简明计算单IV", Totals));
            Assert.Equal(new[] { "80 856" }, Rows(db, "报表_材料租赁月汇总_表七_1", "月付租金率", "本期应付租金U"));  // 1070 × 80%
        }

        /// <summary>
        /// 报停 03-16..03-20: those 5 days (both ends counted) are charged on no line that spans them.
        /// 累计法 钢管 500 + 150 × 0.5 × (10 − 5) + 495 = 1370, 扣件 200 × 0.1 × (15 − 5) = 200.
        /// 倒扣法 钢管 100 × 0.5 × (31 − 5) + 50 × 0.5 × (21 − 5) − 330 = 1300 + 400 − 330 = 1370,
        ///        扣件 200 × 0.1 × (21 − 5) − 120 = 200.
        /// </summary>
        [Theory, InlineData(1, "扣件 03-11 03-25 10 5 200 0.1 200"), InlineData(2, "扣件 03-11 03-31 16 5 200 0.1 320")]
        public void Suspended_days_are_not_charged(int method, string 扣件lent)
        {
            Database db = Settle(method, stop: true);
            Assert.Equal(扣件lent, Rows(db, "报表_材料租赁简明结算单I", Detail)[0]);
            Assert.Equal(new[] { "扣件 200", "钢管 1370" }, Rows(db, "报表_材料租赁汇总结算单I", "材料类别", "产生租金"));
            // 1570 + 80 − 500 − 300 = 850
            Assert.Equal(new[] { "1570 80 0 1650 500 300 0 850 捌佰伍拾元整" }, Rows(db, "报表_材料租赁简明计算单IV", Totals));
            Assert.Equal(new[] { "80 1256" }, Rows(db, "报表_材料租赁月汇总_表七_1", "月付租金率", "本期应付租金U"));  // 1570 × 80%
        }
    }
}
