/*
 * Tests that bills and the stock move together through the real data layer. Each test saves,
 * changes or deletes a rent or return bill, then calls 调整库存 with the same contract and lines. It
 * then reads the totals from 库存总表 through the Stock helper. Other tests cover the purchase and
 * loss entries summed into 库存明细表, and the sheet import, which saves bills and moves the stock in
 * one call and marks its rows so they can be counted, unmarked or deleted. The fixture helpers
 * AddSpec, AddContract, RentLine and BackLine come from the other parts of this partial class.
 */
using System.Collections;
using System.Linq;
using Xunit;
using 主界面.BLEntityClass;
using 主界面.DALayer;
using 主界面.ExcelData;
using 主界面.Stock;

namespace 主界面.Tests
{
    /// <summary>Data layer: rent bills, return bills, stock and the sheet import.</summary>
    public partial class DatabaseTests
    {
        // ---- rent bills ----

        [Fact]
        public void Rent_bills_are_added_changed_and_deleted_and_take_the_stock_with_them()
        {
            // Each fact starts from its own fresh database, so the stock totals asserted below
            // come only from the bills made in that fact.
            Database db = TestDatabase.Fresh();
            AddSpec(db);
            POJOContract c = AddContract(db);
            // With no bill stored the default number is 0001. Once bill 0001 is saved, the default
            // becomes 0002.
            Assert.Equal("0001", db.get租赁单据缺省编号());
            // The deposit shares bill number 0001 with the material line. It has no material name
            // or spec, and it is read back below with fid 21 and the 1000 paid.
            POJORentBill deposit = new POJORentBill { billno = "0001", rentdate = D(3, 1), billtype = 21, payedsecurity = 1000, name = "", materialtype = "" };
            AddRent(db, c, RentLine("0001", D(3, 1), 10), deposit);
            // Nothing was bought, so renting out 10 根 of the 6米 spec (6 米 each) leaves the stock
            // at -10 pieces and -60 米. The deposit line moves nothing.
            Assert.Equal(new[] { "-10|-60" }, Stock(db));
            Assert.Equal("0002", db.get租赁单据缺省编号());

            // The material line reads back first and the deposit second. Alias, coefficient and
            // decimal places are filled from the spec, not from the line.
            ArrayList lines = db.get合同租赁账单(c.sno);
            POJORentBill line = (POJORentBill)lines[0];
            Assert.Equal(("0001", D(3, 1), "钢管", "6米", 10.0, 60.0, 0.05, 10), (line.billno, line.rentdate, line.name, line.materialtype, line.pieces, line.numbers, line.price, line.fid));
            Assert.Equal(("GG6", 6.0, 1), (line.materialalias, line.coeff, line.coefffractbits));
            Assert.Equal((21, 1000.0), (((POJORentBill)lines[1]).fid, ((POJORentBill)lines[1]).payedsecurity));
            // The single-bill read also brings back the piece and number units.
            POJORentBill brief = db.取账单指定项By账单序号(line.id);
            Assert.Equal((10.0, "根", 60.0, "米"), (brief.pieces, brief.pieceunit, brief.numbers, brief.numberunit));

            ArrayList changed = new ArrayList { RentLine("0001", D(3, 1), 12) };
            int count;
            // Saving the change and moving the stock are separate calls, and they are made in this
            // order. The stock call gets the old line and the new list, so the totals end at the
            // new amount: -12 and -72, not -22.
            Assert.Equal("", db.修改租赁账单(line, c, changed, out count));
            Assert.True(db.调整库存("租赁账单", "修改", c, line, changed, "租出"));
            Assert.Equal(new[] { "-12|-72" }, Stock(db));

            // The material line is picked by fid 10, because the deposit line of the same bill has
            // fid 21.
            POJORentBill now = db.get合同租赁账单(c.sno).Cast<POJORentBill>().Single(b => b.fid == 10);
            Assert.Equal(12.0, now.pieces);
            Assert.True(db.delete指定账单(now.id));
            // Deleting passes no new lines. The 12 taken go back and the stock returns to 0|0,
            // while the deposit line stays stored.
            Assert.True(db.调整库存("租赁账单", "删除", c, now, null, "租出"));
            Assert.Equal(new[] { "0|0" }, Stock(db));
            Assert.Equal(21, ((POJORentBill)Assert.Single(db.get合同租赁账单(c.sno))).fid);
        }

        // ---- return bills ----

        [Fact]
        public void Return_bills_are_added_changed_and_deleted_and_put_the_stock_back()
        {
            Database db = TestDatabase.Fresh();
            AddSpec(db);
            POJOContract c = AddContract(db);
            AddRent(db, c, RentLine("0001", D(3, 1), 10));
            // After rent bill 0001 exists, the default return bill number is 0002.
            Assert.Equal("0002", db.get归还单据缺省编号());
            // The fee line sets no ex_type. It is read back with ex_type 附加费, while the plain
            // return line has an empty ex_type.
            POJOBackBill fee = new POJOBackBill { billno = "0002", backdate = D(3, 20), billtype = 31, name = "钢管", ex_name = "清洗费", ex_cash = 50 };
            AddBack(db, c, BackLine("0002", D(3, 20), 4), fee);
            // 10 rented out, then 4 returned: -10 + 4 = -6 pieces and -60 + 24 = -36 米. The fee
            // line leaves the stock alone.
            Assert.Equal(new[] { "-6|-36" }, Stock(db));

            POJOBackBill[] lines = db.get合同归还账单(c.sno).Cast<POJOBackBill>().ToArray();
            Assert.Equal(2, lines.Length);
            Assert.Equal(("0002", D(3, 20), 4.0, 24.0, "GG6", 6.0, ""), (lines[0].billno, lines[0].backdate, lines[0].pieces, lines[0].numbers, lines[0].materialalias, lines[0].coeff, lines[0].ex_type));
            Assert.Equal((31, "附加费", "清洗费", 50.0), (lines[1].billtype, lines[1].ex_type, lines[1].ex_name, lines[1].ex_cash));
            // Read by its id, the fee line also carries the contract number.
            POJOBackBill readFee = db.取指定归还账单的赔附数据By账单序号(lines[1].id);
            Assert.Equal((c.sno, 31, "附加费", "清洗费", 50.0), (readFee.sno, readFee.billtype, readFee.ex_type, readFee.ex_name, readFee.ex_cash));

            ArrayList changed = new ArrayList { BackLine("0002", D(3, 20), 5) };
            Assert.Equal("", db.修改归还账单(lines[0], c, changed));
            // Changing the return from 4 to 5 puts one more back: -10 + 5 = -5 and -30.
            Assert.True(db.调整库存("归还账单", "修改", c, lines[0], changed, "归还"));
            Assert.Equal(new[] { "-5|-30" }, Stock(db));

            POJOBackBill now = db.get合同归还账单(c.sno).Cast<POJOBackBill>().Single(b => b.billtype == 10);
            Assert.Equal(5.0, now.pieces);
            Assert.True(db.delete指定归还账单(now.id));
            // Deleting the return leaves only the rent in effect, so the stock is back at -10|-60.
            Assert.True(db.调整库存("归还账单", "删除", c, now, null, "归还"));
            Assert.Equal(new[] { "-10|-60" }, Stock(db));
            Assert.Equal(31, ((POJOBackBill)Assert.Single(db.get合同归还账单(c.sno))).billtype);

            // A compensated line takes from the stock; changed and still compensated, the old
            // amount goes back and the new one is taken.
            POJOBackBill lost = BackLine("0003", D(3, 25), 2);
            // pc_flag marks the line as compensated. Here 2 more are taken: -10 - 2 = -12 and -72.
            lost.pc_flag = true;
            AddBack(db, c, lost);
            Assert.Equal(new[] { "-12|-72" }, Stock(db));
            POJOBackBill stored = db.get合同归还账单(c.sno).Cast<POJOBackBill>().Single(b => b.pc_flag);
            POJOBackBill more = BackLine("0003", D(3, 25), 3);
            more.pc_flag = true;
            // The old 2 go back and the new 3 are taken: -12 + 2 - 3 = -13 pieces and -78 米.
            Assert.True(db.调整库存("归还账单", "修改", c, stored, new ArrayList { more }, "归还"));
            Assert.Equal(new[] { "-13|-78" }, Stock(db));
        }

        /// <summary>
        /// For a 租入 contract the signs turn: renting in 10 gives 10|60, and returning 4 of them
        /// leaves 6|36.
        /// </summary>
        [Fact]
        public void A_rented_in_contract_adds_to_the_stock_and_its_return_takes_it_away()
        {
            Database db = TestDatabase.Fresh();
            AddSpec(db);
            POJOContract c = AddContract(db, "租入", "顺通租赁");
            AddRent(db, c, RentLine("0001", D(3, 1), 10));
            Assert.Equal(new[] { "10|60" }, Stock(db));
            AddBack(db, c, BackLine("0002", D(3, 20), 4));
            Assert.Equal(new[] { "6|36" }, Stock(db));
        }

        // ---- stock ----

        [Fact]
        public void Stock_entries_are_kept_and_summed_with_the_bills_into_the_stock_detail()
        {
            Database db = TestDatabase.Fresh();
            AddSpec(db);
            // With false, 保存库存输入 adds new entries. With true, it writes the changed entry back by
            // its id.
            ArrayList entries = new ArrayList { StockEntry("购入", D(2, 20), 100), StockEntry("报损", D(2, 25), 2) };
            Assert.True(db.保存库存输入(entries, false));
            // 加载库存表 returns only the entries of the type asked for.
            POJOStock bought = (POJOStock)Assert.Single(db.加载库存表("购入"));
            Assert.Equal(("钢管", "6米", D(2, 20), 100.0, 600.0, 0.5, "华北钢厂"),
                (bought.material, bought.spec, bought.xdate, bought.pieces, bought.nums, bought.price, bought.customer));
            bought.pieces = 120;
            bought.nums = 720;
            Assert.True(db.保存库存输入(new ArrayList { bought }, true));
            Assert.Equal(120.0, ((POJOStock)Assert.Single(db.加载库存表("购入"))).pieces);
            // The delete is by the entry's id, so it also removes the 报损 entry.
            Assert.True(db.删除购入材料登记记录(((POJOStock)Assert.Single(db.加载库存表("报损"))).id));
            Assert.Empty(db.加载库存表("报损"));

            POJOContract c = AddContract(db);
            AddRent(db, c, RentLine("0001", D(3, 1), 10));
            AddBack(db, c, BackLine("0002", D(3, 20), 4));
            // The statistics table gets one row per material and spec, here only 钢管 6米.
            System.Data.DataTable table = db.创建统计表项目();
            Assert.Equal("钢管|6米", string.Join("|", Assert.Single(table.Rows.Cast<System.Data.DataRow>()).ItemArray.Take(2)));
            // The counts are first computed into the table, then written to 库存明细表. Stock now =
            // bought - rented + returned: 120 - 10 + 4 = 114 pieces and 720 - 60 + 24 = 684 米. The
            // deleted loss counts as 0.
            Assert.True(db.统计库存量(table, 0));
            Assert.True(db.写入库存统计表(table, 0));
            Assert.Equal(new[] { "钢管|6米|120|720|0|0|10|60|4|24|114|684" },
                Rows(db, "select 物品名称, 规格名称, 购入件数, 购入数量, 报损件数, 报损数量, 租出件数, 租出数量, 租出归还件数, 租出归还数量, 现库存件数, 现库存数量 from 库存明细表"));
        }

        /// <summary>
        /// Number = pieces × 6, matching the 6米 spec; 100 pieces give 600 米.
        /// </summary>
        internal static POJOStock StockEntry(string type, System.DateTime date, int pieces)
        {
            return new POJOStock
            {
                billtype = type, material = "钢管", spec = "6米", xdate = date, pieces = pieces, piecesunit = "根", nums = pieces * 6,
                numsunit = "米", price = 0.5, notes = "", customer = "华北钢厂"
            };
        }

        // ---- import of sheet lines ----

        [Fact]
        public void Sheet_lines_are_imported_as_bills_counted_unmarked_and_deleted()
        {
            Database db = TestDatabase.Fresh();
            AddSpec(db);
            POJOContract c = AddContract(db);
            // The fee line of the sheet takes its number unit 根 from this template row; the
            // imported fee reads back with 根.
            Assert.True(db.模板_表格数据保存(new ArrayList { Exfee("清洗费", "根", "元/根") }, false, "附加费模板"));
            // All values are text, as read from a sheet. The return and the fee share bill number
            // 0002.
            ArrayList sheet = new ArrayList
            {
                Line("2024-03-01", "0001", "钢管", "6米", rent: "10", rentNums: "60"),
                Line("2024-03-20", "0002", "钢管", "6米", back: "4", backNums: "24"),
                Line("2024-03-20", "0002", fee: "清洗费", cash: "50"),
            };
            string err;
            int count;
            // Three lines are saved with no error text. Unlike AddRent and AddBack, the import
            // moves the stock itself, to -6|-36.
            Assert.Equal(3, db.AppendExcelData(c.sno, sheet, out err, out count, "租出"));
            Assert.Equal(("", 1), (err, count));
            Assert.Equal(new[] { "-6|-36" }, Stock(db));
            POJORentBill rent = (POJORentBill)Assert.Single(db.get合同租赁账单(c.sno));
            // The imported rent line is noted 导入数据, and its price 0.05 equals the contract price.
            Assert.Equal(("导入数据", "根", 0.05, "元/米·天"), (rent.note, rent.pieceunit, rent.price, rent.priceunit));
            POJOBackBill[] back = db.get合同归还账单(c.sno).Cast<POJOBackBill>().ToArray();
            Assert.Equal((10, 4.0, "GG6"), (back[0].billtype, back[0].pieces, back[0].materialalias));
            Assert.Equal((31, "清洗费", 50.0, "根"), (back[1].billtype, back[1].ex_name, back[1].ex_cash, back[1].numberunit));

            // The three imported rows are counted as marked. Once unmarked they count 0, and
            // importing again adds three more marked rows. Deleting removes only those three, so
            // one rent and two return lines stay.
            Assert.Equal(3, db.统计导入的数据());
            db.取消导入数据的标志();
            Assert.Equal(0, db.统计导入的数据());
            db.AppendExcelData(c.sno, sheet, out err, out count, "租出");
            Assert.Equal(3, db.删除导入的数据());
            Assert.Equal(3, db.get合同租赁账单(c.sno).Count + db.get合同归还账单(c.sno).Count);
        }

        /// <summary>
        /// Parameters not given stay "", and both compensation fields are always "".
        /// </summary>
        private static SheetLine Line(string date, string billno, string material = "", string spec = "", string rent = "", string rentNums = "", string back = "", string backNums = "", string fee = "", string cash = "")
        {
            return new SheetLine
            {
                租还日期 = date, 单据编号 = billno, 材料类别 = material, 材料规格 = spec, 租借件数 = rent, 租借数量 = rentNums,
                归还件数 = back, 归还数量 = backNums, 附加费项目名称 = fee, 附加费金额 = cash, 赔偿费项目名称 = "", 赔偿费金额 = ""
            };
        }

        /// <summary>
        /// The material is always 钢管, the only one the fixture defines.
        /// </summary>
        private static POJOExfee Exfee(string project, string unit, string feeUnit)
        {
            return new POJOExfee { 物品名称 = "钢管", 项目名称 = project, 数量单位 = unit, 费用单位 = feeUnit };
        }
    }
}
