/*
 * Tests users, the material catalogue and contracts through the real data layer, and holds the
 * fixture helpers the other parts of this partial class share. The fixture is one material type,
 * 钢管, with spec 6米 of 6 米 a 根, and contracts priced at 0.05. Rent and return lines always give
 * number = pieces × 6. AddRent and AddBack first save a bill, then call 调整库存 with the same lines,
 * as the stock tests expect. Rows turns any query into text rows joined by | for comparison.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using 主界面.BLEntityClass;
using 主界面.DALayer;

namespace 主界面.Tests
{
    /// <summary>
    /// The data layer's work, each part through the real Database on a fresh database. This part holds
    /// users, the material catalogue, contracts and the small helpers the other parts share.
    /// </summary>
    public partial class DatabaseTests
    {
        // ---- shared helpers ----

        private static DateTime D(int month, int day) => new DateTime(2024, month, day);

        /// <summary>Each row of the query as its values joined by |.</summary>
        private static string[] Rows(Database db, string sql) =>
            db.GetDataTableBySql2(new DataSet(), "t", sql).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();

        /// <summary>
        /// With one spec in use, the stock totals come out as a single row.
        /// </summary>
        private static string[] Stock(Database db) => Rows(db, "select 件数, 数量 from 库存总表");

        /// <summary>Material type 钢管, in use, with spec 6米 (code GG6, 6 米 a 根, 1 decimal).</summary>
        private static void AddSpec(Database db)
        {
            string info;
            Assert.True(db.AddNewGroup("钢管", "元/米·天", false, out info));
            // The spec's coefficient 6 is what turns 10 根 into 60 米 in the stock and statistics.
            Assert.True(db.新规格入库(Spec("6米", "GG6", 6)));
        }

        private static POJOMaterialSpec Spec(string name, string alias, double coeff) => new POJOMaterialSpec
            { materialname = "钢管", specname = name, alias = alias, pieceunit = "根", numberunit = "米", coeff = coeff, coefffractbits = 1 };

        /// <summary>
        /// The number comes from GetNextContractSNO, the year followed by four digits. The contract
        /// is not stored until AddNewContract.
        /// </summary>
        private static POJOContract Contract(Database db, string type, string name) => new POJOContract
        {
            sno = int.Parse(db.GetNextContractSNO()), type = type, name = name, address = "东城工地", call = "王工", phone = "13800000000",
            date = D(3, 1), calcmethod = "0", moreback = "多还不倒扣租金", rentmethod = "保持不变", rate = 100
        };

        /// <summary>A stored contract renting 钢管 at 0.05 元/米·天.</summary>
        private static POJOContract AddContract(Database db, string type = "租出", string name = "宏达建筑")
        {
            POJOContract c = Contract(db, type, name);
            // The contract is stored together with its price rows. The contract number is passed
            // on so the price rows belong to it.
            Assert.True(db.AddNewContract(c, Prices(c.sno, "0.05")));
            return c;
        }

        /// <summary>
        /// The price goes in feeunit as text, and its unit in priceunit. It holds from 3-1 to
        /// 12-31.
        /// </summary>
        private static ArrayList Prices(int sno, string price) => new ArrayList
            { new POJORentMaterial { sno = sno, name = "钢管", feeunit = price, priceunit = "元/米·天", startdate = D(3, 1), enddate = D(12, 31) } };

        /// <summary>
        /// The number follows the spec coefficient: 10 pieces give 60 米.
        /// </summary>
        private static POJORentBill RentLine(string billno, DateTime date, int pieces) => new POJORentBill
        {
            billno = billno, rentdate = date, name = "钢管", materialtype = "6米", materialalias = "GG6", pieces = pieces, pieceunit = "根",
            numbers = pieces * 6, numberunit = "米", price = 0.05, priceunit = "元/米·天", attachedproject = "", note = "", coefffractbits = 1
        };

        private static POJOBackBill BackLine(string billno, DateTime date, int pieces) => new POJOBackBill
        {
            billno = billno, backdate = date, name = "钢管", materialtype = "6米", materialalias = "GG6", pieces = pieces, pieceunit = "根",
            numbers = pieces * 6, numberunit = "米", price = 0.05, priceunit = "元/米·天", coefffractbits = 1
        };

        /// <summary>Saves a rent bill and moves the stock totals for it.</summary>
        private static void AddRent(Database db, POJOContract c, params POJORentBill[] lines)
        {
            int count;
            // The count returned equals the number of lines passed, including a deposit line given
            // beside a material line.
            Assert.Equal("", db.增加租赁新账单(c, new ArrayList(lines), out count));
            Assert.Equal(lines.Length, count);
            Assert.True(db.调整库存("租赁账单", "增加", c, null, new ArrayList(lines), "租出"));
        }

        /// <summary>Saves a return bill and moves the stock totals for it.</summary>
        private static void AddBack(Database db, POJOContract c, params POJOBackBill[] lines)
        {
            int count;
            Assert.Equal("", db.增加归还新账单(c, new ArrayList(lines), null, out count));
            Assert.Equal(lines.Length, count);
            Assert.True(db.调整库存("归还账单", "增加", c, null, new ArrayList(lines), "归还"));
        }

        // ---- users ----

        [Fact]
        public void Users_log_in_with_the_right_password_only()
        {
            Database db = TestDatabase.Fresh();
            int author = -1;
            // admin with password admin is there from the start, in user group 0.
            Assert.True(db.LoginValidate("admin", "admin", ref author));
            Assert.Equal(0, author);
            Assert.False(db.LoginValidate("admin", "wrong", ref author));
            Assert.Equal(new ArrayList { "admin" }, db.GetAllUsers());
        }

        [Fact]
        public void A_new_user_starts_without_permissions_and_can_change_the_password()
        {
            Database db = TestDatabase.Fresh();
            // 1 is returned for a new user and -1 for a name already taken.
            Assert.Equal(1, db.增加新用户("李会计", "123"));
            Assert.Equal(-1, db.增加新用户("李会计", "456"));
            Assert.Equal(new ArrayList { "admin", "李会计" }, db.GetAllUsers());
            Assert.Equal("123", db.GetLoginPassword("李会计"));

            Assert.True(db.修改用户密码("李会计", "456"));
            int author = -1;
            Assert.True(db.LoginValidate("李会计", "456", ref author));
            // A new user is in group 1.
            Assert.Equal(1, author);

            UserInfor user = db.加载当前用户信息("李会计");
            // A user has 10 operations, starting with 合同管理 and 租赁账单. None of them is granted yet.
            Assert.Equal(("李会计", "456", 1, 10), (user.user, user.pwd, user.usergroup, user.操作项目数量));
            Assert.Equal(new[] { "合同管理", "租赁账单" }, user.操作项目.Take(2));
            Assert.DoesNotContain(true, user.操作授权值);
            UserInfor admin = db.加载授权表().Cast<UserInfor>().Single(u => u.user == "admin");
            Assert.Equal(0, admin.usergroup);
            // admin holds every permission within its operation count.
            Assert.All(admin.操作授权值.Take(admin.操作项目数量), Assert.True);
        }

        // ---- material catalogue ----

        [Fact]
        public void Materials_and_specs_are_defined_changed_listed_and_deleted()
        {
            Database db = TestDatabase.Fresh();
            // The spec grid is padded to 100 rows, also before any spec was loaded.
            Assert.True(db.AddNewSpecTemp("钢管"));
            Assert.Equal(100, db.GetMaterialDS().Tables["规格管理表"].Rows.Count);
            AddSpec(db);
            // 3米 is listed before 6米 below although it was added later.
            Assert.True(db.新规格入库(Spec("3米", "GG3", 3)));
            DataTable groups = db.GetMaterialDS().Tables["物品管理表"];
            // The first four columns of the material row.
            Assert.Equal(new[] { "True|钢管|元/米·天|False" }, groups.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Take(4))));
            Assert.Equal(new object[] { "3米", "6米" }, db.GetSpecDS("钢管").Tables["规格管理表"].Rows.Cast<DataRow>().Select(r => r["材料规格"]));

            POJOMaterialSpec six = db.检索规格By助记符("GG6");
            Assert.Equal(("6米", 6.0, "根", "米"), (db.检索规格By自动编号(six.id).specname, six.coeff, six.pieceunit, six.numberunit));
            six.alias = "GG60";
            six.coeff = 6.5;
            six.coefffractbits = 2;
            // The changed alias, coefficient and decimal places are saved. The spec keeps its id,
            // as 查询规格表 shows.
            Assert.True(db.规格修改入库(six));
            POJOSpec stored = db.查询规格表("钢管", "6米");
            Assert.Equal(("GG60", 6.5, 2, six.id), (stored.助记符, stored.系数, stored.小数点位数, stored.自动编码));

            Assert.Equal(new ArrayList { "钢管" }, db.取材料类别());
            Assert.Equal(new ArrayList { "3米", "6米" }, db.取材料规格("钢管"));
            Assert.Equal(new ArrayList { "钢管" }, db.检索在用物品名称());
            DataGridView grid = new DataGridView();
            grid.Columns.Add(new DataGridViewComboBoxColumn());
            BindingSource source = new BindingSource();
            // The first pick list writes each choice padded: code, material and spec. The second
            // joins them with |, and row 1 shows the changed code GG60.
            Assert.True(db.OK_提供数据源(source, grid, 0));
            Assert.Equal("GG3     钢管  3米", ((DataSet)source.DataSource).Tables["规格表"].Rows[0]["选择项"]);
            Assert.True(db.提供数据源(source, grid, 0));
            Assert.Equal("GG60|钢管|6米", ((DataSet)source.DataSource).Tables["规格表"].Rows[1]["选择项"]);

            // A material type taken out of use leaves the pick lists.
            Assert.True(db.修改规格定义(Convert.ToInt32(groups.Rows[0]["序号"]), "钢管", "元/米·天", true, false));
            Assert.Equal("False|钢管|元/米·天|True", string.Join("|", db.GetMaterialDS().Tables["物品管理表"].Rows[0].ItemArray.Take(4)));
            Assert.Empty(db.取材料类别());
            Assert.Empty(db.检索在用物品名称());

            // The spec is deleted by id: 3米 remains, and 6米 can no longer be found.
            Assert.True(db.DeleteSpec(six.id));
            Assert.Equal(new ArrayList { "3米" }, db.取材料规格("钢管"));
            Assert.Null(db.查询规格表("钢管", "6米"));
        }

        [Fact]
        public void A_duplicate_material_spec_or_spec_code_is_refused()
        {
            Database db = TestDatabase.Fresh();
            AddSpec(db);
            string info;
            Assert.False(db.AddNewGroup("钢管", "元/米·天", false, out info));
            Assert.Equal("材料类别重复!", info);
            int id = db.检索规格By助记符("GG6").id;
            // A name or code taken by another spec gives a message. Passing the spec's own id, as
            // when it is edited, gives "".
            Assert.Equal("该规格名称已经存在!", db.CheckIfExistSpec("钢管", "6米"));
            Assert.Equal("", db.CheckIfExistSpec("钢管", "6米", id));
            Assert.Equal("规格编码已经存在!", db.CheckIfExistSpecAlias("钢管", "9米", "GG6"));
            Assert.Equal("", db.CheckIfExistSpecAlias("钢管", "6米", "GG6", id));
        }

        [Fact]
        public void The_old_category_tree_holds_a_material_and_its_spec()
        {
            Database db = TestDatabase.Fresh();
            string category, spec, info;
            // The category key comes back through out as "1". The same name a second time is
            // refused.
            Assert.True(db.AddNewCategory("钢材", 1, out category));
            Assert.False(db.AddNewCategory("钢材", 1, out info));
            Assert.True(db.AddNewGroup("钢管", "元/米·天", false, out info));
            // No method of the old tree puts a material under a category; the first category is 1.
            Assert.Equal("1", category);
            // Ties the material to category 1, so the sheet below shows it under 钢材.
            db.ExecUpdateStatement("update 物品表 set 物品编码 = 序号, 分类编码 = 1");
            string group = db.GetMaterialDS().Tables["物品管理表"].Rows[0]["序号"].ToString();

            // The new spec key comes back through out. The same spec name under the same material
            // is refused.
            Assert.True(db.AddNewSpec(category, group, out spec, "6米", 3, "元/米·天", "根", "米", 6f));
            Assert.False(db.AddNewSpec(category, group, out info, "6米", 3, "元/米·天", "根", "米", 6f));
            // Renames 钢管 to 焊管 with picture id 2; the spec then gets a new price unit and factor
            // 6.5.
            Assert.True(db.UpdateGroup(category, "焊管", 2, group));
            Assert.True(db.UpdateSpec(category, group, spec, "6米", 4, "元/根·天", "根", "米", 6.5f));
            ClassMaterialSheet row = (ClassMaterialSheet)Assert.Single(db.GetAllMaterialSheet());
            Assert.Equal(("钢材", 1, "焊管", 2, spec, "6米", 4, "元/根·天", 6.5),
                (row.category, row.CPicID, row.Group, row.GPicID, row.SKey, row.Spec, row.SPicID, row.PriceUnit, row.Factor));

            Assert.True(db.DeleteSpec(spec));
            Assert.True(db.DeleteGroup("焊管"));
            // After its spec and material are deleted, the category still shows as one row with an
            // empty material key, in both sheet readers.
            Assert.Equal("", ((ClassMaterialSheet)Assert.Single(db.GetAllMaterialSheet())).GKey);
            Assert.Equal("", ((ClassMaterialSheet)Assert.Single(db.GetAllMaterialSheet2())).GKey);
            Assert.True(db.DeleteCategory(category));
            Assert.Empty(db.GetAllMaterialSheet());
        }

        // ---- contracts ----

        [Fact]
        public void A_contract_is_stored_with_prices_fees_and_suspensions_then_changed_ended_and_deleted()
        {
            Database db = TestDatabase.Fresh();
            // Contract numbers are the current year followed by 0001, 0002 and so on.
            string year = DateTime.Now.Year.ToString();
            POJOContract c = Contract(db, "租出", "宏达建筑");
            Assert.Equal(int.Parse(year + "0001"), c.sno);
            // A number not yet stored is valid; once the contract is stored it is not.
            Assert.True(db.ValidNewContract(c));
            Assert.True(db.AddNewContract(c, Prices(c.sno, "0.05")));
            Assert.False(db.ValidNewContract(c));
            Assert.Equal(year + "0002", db.GetNextContractSNO());
            POJOContractFees fee = new POJOContractFees { sno = c.sno, feetype = "附加费", name = "钢管", project = "清洗费", priceunit = "2.5", feeunit = "元/根" };
            // The fee's price is the text 2.5 in priceunit, and its unit is in feeunit.
            Assert.Equal("", db.AddNewContract附加数据(c, new ArrayList { fee }, null));
            POJOContractDatesRanges stop = new POJOContractDatesRanges { sno = c.sno, start = D(4, 1), end = D(4, 10) };
            Assert.Equal("", db.Update指定合同的报停日期表(c.sno, new ArrayList { stop }));

            POJOContract read = db.加载指定合同(c.sno);
            Assert.Equal(("租出", "宏达建筑", "13800000000", D(3, 1), "保持不变", 100, false, false),
                (read.type, read.name, read.phone, read.date, read.rentmethod, read.rate, read.setstopdateflag, read.bStop));
            POJORentMaterial price = Assert.Single(db.getMaterialsDataForSpecialContract(c.sno, "", ""));
            Assert.Equal(("钢管", "0.05", "元/米·天", D(3, 1), D(12, 31)), (price.name, price.feeunit, price.priceunit, price.startdate, price.enddate));
            POJOContractFees readFee = (POJOContractFees)Assert.Single(db.get指定合同的附加费用数据表(c.sno));
            Assert.Equal(("附加费", "清洗费", "2.5", "元/根"), (readFee.feetype, readFee.project, readFee.priceunit, readFee.feeunit));
            Assert.Equal(2.5, db.get合同_类型_物品_项目查询_查询合同附加费赔偿费约定表(c.sno, "附加费", "钢管", "清洗费"));
            // A fee row whose price is null is read as 0.
            db.ExecUpdateStatement("update 合同附加费赔偿费约定表 set 费用单价 = null");
            Assert.Equal(0, db.get合同_类型_物品_项目查询_查询合同附加费赔偿费约定表(c.sno, "附加费", "钢管", "清洗费"));
            POJOContractDatesRanges readStop = (POJOContractDatesRanges)Assert.Single(db.get指定合同的报停日期设定表(c.sno));
            Assert.Equal((D(4, 1), D(4, 10)), (readStop.start, readStop.end));

            c.name = "宏达建筑二公司";
            c.setstopdateflag = true;
            // Updating the contract replaces its prices, leaving the single row 0.06.
            Assert.Equal("", db.UpdateContract(c, Prices(c.sno, "0.06")));
            Assert.Equal("0.06", Assert.Single(db.getMaterialsDataForSpecialContract(c.sno, "", "")).feeunit);
            // An ended contract drops out of LoadContract(1) and shows in LoadContract(0), with
            // its end date set to today.
            Assert.True(db.set合同终止标志(c.sno, true));
            Assert.Empty(db.LoadContract(1));
            POJOContract ended = (POJOContract)Assert.Single(db.LoadContract(0));
            Assert.Equal(("宏达建筑二公司", true, true, DateTime.Today), (ended.name, ended.setstopdateflag, ended.bStop, ended.end.Date));

            // The contract goes with its prices, fees and suspensions. Each reader then returns
            // null rather than an empty list.
            Assert.True(db.DeleteContract(c.sno, ""));
            Assert.Null(db.加载指定合同(c.sno));
            Assert.Null(db.getMaterialsDataForSpecialContract(c.sno, "", ""));
            Assert.Null(db.get指定合同的附加费用数据表(c.sno));
            Assert.Null(db.get指定合同的报停日期设定表(c.sno));
        }

        [Fact]
        public void Contract_numbers_start_again_at_0001_in_a_new_year()
        {
            Database db = TestDatabase.Fresh();
            POJOContract last = Contract(db, "租出", "宏达建筑");
            // A number from last year, such as the year before followed by 0007, does not carry
            // on: the next number is this year's 0001.
            last.sno = (DateTime.Now.Year - 1) * 10000 + 7;
            Assert.True(db.AddNewContract(last, Prices(last.sno, "0.05")));
            Assert.Equal(DateTime.Now.Year + "0001", db.GetNextContractSNO());
        }

        [Fact]
        public void A_contract_whose_prices_cannot_be_saved_is_not_stored()
        {
            Database db = TestDatabase.Fresh();
            POJOContract c = Contract(db, "租出", "宏达建筑");
            // A price row with no price or dates cannot be saved. The contract is then not stored
            // either, and its number stays free.
            Assert.False(db.AddNewContract(c, new ArrayList { new POJORentMaterial { sno = c.sno, name = "钢管" } }));
            Assert.Null(db.加载指定合同(c.sno));
            Assert.True(db.ValidNewContract(c));
            // A contract without materials is stored as it is.
            Assert.True(db.AddNewContract(c, null));
            Assert.Equal("宏达建筑", db.加载指定合同(c.sno).name);
            Assert.Null(db.getMaterialsDataForSpecialContract(c.sno, "", ""));
        }
    }
}
