/*
 * Tests the fee templates and the material statistics through the real data layer. The fee
 * template tests store, look up, change and delete 附加费模板 and 赔偿费模板 rows. A template row is changed
 * by reading its 项目编号 back from the loaded dataset. Each statistics call fills report tables that
 * the tests read with plain queries. For the contract, category and spec reports there is one
 * table for all contracts, one for 租出 and one for 租入. TwoContractsWithBills gives the shared data:
 * one contract rented out and one rented in.
 */
using System.Collections;
using System.Data;
using System.Linq;
using Xunit;
using 主界面.BLEntityClass;
using 主界面.DALayer;

namespace 主界面.Tests
{
    /// <summary>Data layer: fee templates and the material statistics.</summary>
    public partial class DatabaseTests
    {
        // ---- fee templates ----

        [Fact]
        public void Fee_templates_are_saved_looked_up_changed_and_deleted()
        {
            Database db = TestDatabase.Fresh();
            // false inserts new rows, and the last argument picks the template table.
            Assert.True(db.模板_表格数据保存(new ArrayList { Exfee("清洗费", "根", "元/根"), Exfee("运输费", "车", "元/车") }, false, "附加费模板"));
            Assert.True(db.模板_表格数据保存(new ArrayList { Exfee("丢失", "根", "元/根") }, false, "赔偿费模板"));
            // Each name lookup searches its own template, so 清洗费 is found as a 附加费 only.
            Assert.True(db.查询附加费项目名称("清洗费"));
            Assert.False(db.查询赔偿费项目名称("清洗费"));
            Assert.True(db.查询赔偿费项目名称("丢失"));
            POJOContractFees[] items = db.get附加或赔偿费项目("附加费", "钢管");
            // Template items carry contract number -1, being tied to no contract.
            Assert.Equal(new[] { "附加费|钢管|清洗费|元/根|-1", "附加费|钢管|运输费|元/车|-1" },
                items.Select(f => string.Join("|", f.feetype, f.name, f.project, f.feeunit, f.sno)));
            Assert.Equal("元/车", db.get附加或赔偿费项目计价单位("附加费", "钢管", "运输费"));
            // Without a column name the 费用单位 is returned. With 数量单位 that column is returned
            // instead, here 根.
            Assert.Equal("根", db.get附加或赔偿费项目计价单位("赔偿费", "钢管", "丢失", "数量单位"));

            DataTable table = db.LoadPatternDS("附加费模板").Tables["附加费模板"];
            int id = System.Convert.ToInt32(table.Rows.Cast<DataRow>().Single(r => (string)r["项目名称"] == "运输费")["项目编号"]);
            POJOExfee edit = Exfee("运输费", "吨", "元/吨");
            edit.项目编号 = id;
            // true writes the row back by 项目编号, so 运输费 now reads 元/吨.
            Assert.True(db.模板_表格数据保存(new ArrayList { edit }, true, "附加费模板"));
            Assert.Equal("元/吨", db.get附加或赔偿费项目计价单位("附加费", "钢管", "运输费"));
            // Deletes by the named key column and value, leaving only 清洗费.
            Assert.True(db.通用表格删除("附加费模板", "项目编号", id));
            Assert.Equal("清洗费", Assert.Single(db.get附加或赔偿费项目("附加费", "钢管")).project);
        }

        // ---- material statistics ----

        /// <summary>
        /// 宏达建筑 rents out 10 根 on 3-1 (bill 0001) and returns 4 on 3-20 (0002, with a fee line
        /// that the statistics leave out); 顺通租赁 rents in 20 根 on 3-5 (0003).
        /// </summary>
        private static POJOContract TwoContractsWithBills(Database db)
        {
            AddSpec(db);
            POJOContract lent = AddContract(db);
            POJOContract borrowed = AddContract(db, "租入", "顺通租赁");
            AddRent(db, lent, RentLine("0001", D(3, 1), 10));
            AddBack(db, lent, BackLine("0002", D(3, 20), 4), new POJOBackBill { billno = "0002", backdate = D(3, 20), billtype = 31, name = "钢管", ex_name = "清洗费", ex_cash = 50 });
            AddRent(db, borrowed, RentLine("0003", D(3, 5), 20));
            return lent;
        }

        /// <summary>
        /// Orders by customer and rent type, so the joined rows compare in a fixed order.
        /// </summary>
        private static string[] Section(Database db, string table, string columns)
        {
            return Rows(db, "select " + columns + " from " + table + " order by 客户名称, 租赁类型");
        }

        /// <summary>
        /// Rented, returned and still owed; owed = rented - returned.
        /// </summary>
        private const string Counts = "租借件数, 归还件数, 仍欠件数";

        [Fact]
        public void Material_statistics_fill_the_detail_table_and_the_three_sections()
        {
            Database db = TestDatabase.Fresh();
            POJOContract lent = TwoContractsWithBills(db);

            // The detail table holds one row per bill of the given contract: 0001 owes 10 - 0 =
            // 10, 0002 owes 0 - 4 = -4. The fee line of 0002 has no row.
            Assert.True(db.材料统计_全部类别_全部日期(lent.sno));
            Assert.Equal(new[] { "0001|2024-03-01|钢管|6米|10|0|10", "0002|2024-03-20|钢管|6米|0|4|-4" },
                Rows(db, "select 单据号, 租还日期, 材料类别, 材料规格, " + Counts + " from 报表_材料租还日期明细表_表十五 order by 单据号"));

            // Bills of both contracts go into the all-contracts table. The 租出 table holds the two
            // bills of 宏达建筑, the 租入 table only 0003.
            Assert.True(db.材料统计_全部类别_全部日期_表20(0));
            Assert.Equal(new[] { "宏达建筑|0001|2024-03-01|10|0|10", "宏达建筑|0002|2024-03-20|0|4|-4", "顺通租赁|0003|2024-03-05|20|0|20" },
                Rows(db, "select 客户名称, 单据号, 租还日期, " + Counts + " from 报表_合同统计表_合并所有合同 order by 单据号"));
            Assert.Equal(2, Rows(db, "select 单据号 from 报表_合同统计表_合并租出合同").Length);
            Assert.Equal(new[] { "顺通租赁|0003" }, Rows(db, "select 客户名称, 单据号 from 报表_合同统计表_合并租入合同"));

            // Summed per customer and material: 宏达建筑 10 out, 4 back, 6 owed; 顺通租赁 20 in, none
            // back.
            Assert.True(db.材料统计_全部类别_全部日期_表18(0));
            Assert.Equal(new[] { "宏达建筑|租出|钢管|10|4|6", "顺通租赁|租入|钢管|20|0|20" }, Section(db, "报表_类别统计表_合并所有合同", "客户名称, 租赁类型, 材料类别, " + Counts));
            Assert.Equal(new[] { "租出|钢管|10|4|6" }, Section(db, "报表_类别统计表_合并租出合同", "租赁类型, 材料类别, " + Counts));
            Assert.Equal(new[] { "租入|钢管|20|0|20" }, Section(db, "报表_类别统计表_合并租入合同", "租赁类型, 材料类别, " + Counts));

            // The spec report of 租出 contracts also gives 项目地址, the contract address 东城工地.
            Assert.True(db.材料统计_特定规格_全部日期_表30(0, "钢管", "6米"));
            Assert.Equal(new[] { "宏达建筑|6米|10|4|6", "顺通租赁|6米|20|0|20" }, Section(db, "报表_规格统计表_合并所有合同", "客户名称, 材料规格, " + Counts));
            Assert.Equal(new[] { "宏达建筑|东城工地|钢管|6米|10|4|6" }, Section(db, "报表_规格统计表_合并租出合同", "客户名称, 项目地址, 材料类别, 材料规格, " + Counts));
            Assert.Equal(new[] { "顺通租赁|钢管|6米|20|0|20" }, Section(db, "报表_规格统计表_合并租入合同", "客户名称, 材料类别, 材料规格, " + Counts));
        }

        [Fact]
        public void Category_section_of_all_contracts_keeps_each_material_on_its_own_row()
        {
            // No spec is defined here. Bills and statistics still take the material names written
            // on the lines.
            Database db = TestDatabase.Fresh();
            POJOContract lent = AddContract(db);
            POJORentBill clamps = RentLine("0001", D(3, 1), 30);
            POJOBackBill clampsBack = BackLine("0002", D(3, 20), 10);
            clamps.name = clampsBack.name = "扣件";
            clamps.materialtype = clampsBack.materialtype = "直角";
            AddRent(db, lent, clamps, RentLine("0001", D(3, 1), 10));
            AddBack(db, lent, clampsBack);

            // Both materials come from bill 0001, yet each sums on its own row: 扣件 30 - 10 = 20,
            // 钢管 10 - 0 = 10.
            Assert.True(db.材料统计_全部类别_全部日期_表18(0));
            // 扣件 30 out, 10 back, 20 owed; 钢管 10 out, none back.
            Assert.Equal(new[] { "扣件|30|10|20", "钢管|10|0|10" },
                Rows(db, "select 材料类别, " + Counts + " from 报表_类别统计表_合并所有合同 order by 材料类别"));
        }

        [Fact]
        public void Material_statistics_for_a_period_leave_out_other_dates_and_mark_an_empty_section()
        {
            Database db = TestDatabase.Fresh();
            POJOContract lent = TwoContractsWithBills(db);

            // The period 3-1 to 3-10 keeps bill 0001 of its first day and leaves out 0002 of 3-20.
            Assert.True(db.材料统计_全部类别_按时间段(lent.sno, D(3, 1), D(3, 10)));
            Assert.Equal(new[] { "0001|钢管|10|0|10" }, Rows(db, "select 单据号, 材料类别, " + Counts + " from 报表_材料租还日期明细表_表十五"));

            // 顺通租赁's bill of 3-5 falls in the period, so both customers show with nothing
            // returned.
            Assert.True(db.材料统计_全部类别_按时间段_表24(0, D(3, 1), D(3, 10)));
            Assert.Equal(new[] { "宏达建筑|10|0|10", "顺通租赁|20|0|20" }, Section(db, "报表_类别统计表_合并所有合同", "客户名称, " + Counts));
            Assert.Equal(new[] { "租出|钢管|10|0|10" }, Section(db, "报表_类别统计表_合并租出合同", "租赁类型, 材料类别, " + Counts));

            // No bill falls in April. Each contract table then holds one row with an empty
            // customer and 0 rented.
            Assert.True(db.材料统计_特定规格_按时间段_表31_2(0, "钢管", "6米", D(4, 1), D(4, 30)));
            foreach (string table in new[] { "报表_合同统计表_合并所有合同", "报表_合同统计表_合并租出合同", "报表_合同统计表_合并租入合同" })
            {
                Assert.Equal(new[] { "|0" }, Rows(db, "select 客户名称, 租借件数 from " + table));
            }
        }
    }
}
