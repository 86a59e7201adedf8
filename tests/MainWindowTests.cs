/*
 * Drives the main window end to end on a fresh database for each test. Each test seeds data
 * through Database calls or SettlementTests.Enter, logs in through FormLogin, and sets the
 * window's pickers, check boxes and combo boxes. It then clicks a menu item by name and reads back
 * the form, grid, file or status text that results. Report screens are read as the text of the
 * first control inside their ReportViewer, and message boxes are answered by a timer while the
 * action runs. Dispose disposes every form left open, so later Single lookups over
 * Application.OpenForms see only the current test's windows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Xunit;
using 主界面.BLEntityClass;
using 主界面.COMM;
using 主界面.DALayer;

namespace 主界面.Tests
{
    /// <summary>
    /// The main window as the program joins it: logged in through FormLogin, driven through its
    /// inputs and menu items, with the screens it opens read back.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own database made
        /// from the schema script.
        /// </summary>
        private readonly Database db = TestDatabase.Fresh();

        public void Dispose()
        {
            // ToList snapshots OpenForms first, because disposing a form changes that collection
            // while it would still be enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Dispose();
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Find with true also searches nested containers. Single throws when the name is
            // missing or appears twice, so a renamed control fails the test here, at the lookup.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static FormLogin LoginWith(string password)
        {
            // Only the password is filled in; the user name stays whatever the login form starts
            // with.
            FormLogin login = new FormLogin();
            login.Show();
            Find<TextBox>(login, "txtPassword").Text = password;
            Find<Button>(login, "btnLogin").PerformClick();
            // The login form is returned so a failed login can be checked through its message
            // label and visibility.
            return login;
        }

        private static Form主界面 Login()
        {
            LoginWith("admin");
            // A successful login is expected to open exactly one main window; Single fails if none
            // or several are open.
            return Application.OpenForms.OfType<Form主界面>().Single();
        }

        private static void Click(Form主界面 main, string item)
        {
            // Only the second menu level is searched: the drop-down items of each top-level
            // ToolStripMenuItem. A top-level item or a deeper submenu item is not found.
            main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Name == item).PerformClick();
        }

        private static string Report<T>() where T : Form
        {
            // Last picks the newest form of that type in OpenForms, in case an earlier report of
            // the same kind is still open.
            T f = Application.OpenForms.OfType<T>().Last();
            // The report is read as the Text of the viewer's first child control; tests match
            // tab-separated fields against it.
            return f.Controls.OfType<ReportViewer>().Single().Controls[0].Text;
        }

        /// <summary>
        /// Answers every message box the action shows and returns their texts.
        /// </summary>
        private static List<string> Answering(Action action)
        {
            var texts = new List<string>();
            // A Windows Forms timer ticks on this thread's message loop, so it fires while the
            // action blocks inside a modal message box that pumps messages.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Message boxes are recognised by the type name MessageBoxForm, and their text
                    // is read from the private field msgbox_text through reflection.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        // Setting DialogResult on a modal form closes it, so the code that showed
                        // the box continues as if Yes had been clicked.
                        box.DialogResult = DialogResult.Yes;
                    }
                };
                timer.Start();
                action();
            }
            // Texts come back in the order the boxes were answered; an action that shows no box
            // gives an empty list.
            return texts;
        }

        private POJOContract AddContract(int sno, string name)
        {
            // Contract under 计算方式 "3" with 月付租金率 100, and one agreed 钢管 price valid from
            // 2024-01-01 to 2025-12-31.
            var c = new POJOContract { sno = sno, type = "租出", date = new DateTime(2024, 3, 1), name = name, address = name + "工地", call = "张三", phone = "139", calcmethod = "3 入库月整月，出库月整月", moreback = "", rentmethod = "保持不变", rate = 100 };
            var price = new POJORentMaterial { sno = sno, name = "钢管", feeunit = "0.5", priceunit = "元/米·天", startdate = new DateTime(2024, 1, 1), enddate = new DateTime(2025, 12, 31) };
            Assert.True(db.AddNewContract(c, new ArrayList { price }));
            return c;
        }

        [Fact]
        public void Login_refuses_a_wrong_password_and_stays()
        {
            FormLogin login = LoginWith("wrong");
            Assert.Equal("用户名或密码错误", Find<Label>(login, "lblMessage").Text);
            Assert.True(login.Visible);
            // No main window may open after a refused login.
            Assert.Empty(Application.OpenForms.OfType<Form主界面>());
        }

        [Fact]
        public void Main_window_title_shows_the_registration_status()
        {
            Form主界面 main = Login();
            // The title is the 软件名称 setting with the registration suffix appended.
            Assert.Equal(Properties.Settings.Default.软件名称 + "(未注册)", main.Text);
        }

        [Fact]
        public void 报损清单_lists_the_written_off_stock()
        {
            // A purchase of 100 on 02-20 and a write-off of 2 on 02-25; only the write-off should
            // reach the report.
            db.保存库存输入(new ArrayList { DatabaseTests.StockEntry("购入", new DateTime(2024, 2, 20), 100), DatabaseTests.StockEntry("报损", new DateTime(2024, 2, 25), 2) }, false);
            Form主界面 main = Login();
            Click(main, "mnu报损清单");
            string text = Report<Form报表_报损清单>();
            Assert.Matches("钢管\t6米\t.*\t2\t12\t", text);
            Assert.DoesNotContain("购入", text);
        }
    

        /// <summary>
        /// The settlement contract of SettlementTests, chosen with its dates, 累计法 and all three payments.
        /// </summary>
        private static Form主界面 LoginForSettlement(Action more = null)
        {
            // SettlementTests.Enter replaces the database with a fresh one holding contract
            // 20240001 and its bills. more runs after that and before login, so its extra data is
            // in place when the main window opens.
            SettlementTests.Enter();
            more?.Invoke();
            Form主界面 main = Login();
            // Settlement period 03-16 to 03-31, with all three payment kinds included.
            Find<DateTimePicker>(main, "dtpStart").Value = new DateTime(2024, 3, 16);
            Find<DateTimePicker>(main, "dtpEnd").Value = new DateTime(2024, 3, 31);
            Find<CheckBox>(main, "chk预付押金").Checked = true;
            Find<CheckBox>(main, "chk已付租金").Checked = true;
            Find<CheckBox>(main, "chk已付运费").Checked = true;
            return main;
        }

        [Theory]
        [InlineData("汇总表1", "Form报表_账目结算_汇总表1", "钢管\t.*\t31\t0\t150\t60\t90\t.*\t1745\t")]
        [InlineData("汇总表4", "Form报表_账目结算_汇总表4", "钢管\t.*\t31\t0\t150\t60\t90\t.*\t1745\t")]
        [InlineData("汇总表7", "Form报表_账目结算_汇总表7", "钢管\t.*\t31\t0\t150\t60\t90\t.*\t1745\t")]
        [InlineData("表2", "Form报表_账目结算_表2", "钢管\t.*\t11\t0\t.*\t495\t")]
        [InlineData("表3", "Form报表_账目结算_表3", "钢管\t.*\t11\t0\t.*\t495\t")]
        [InlineData("表5", "Form报表_账目结算_表5", "钢管\t.*\t11\t0\t.*\t495\t")]
        [InlineData("表6", "Form报表_账目结算_表6", "钢管\t.*\t11\t0\t.*\t495\t")]
        public void 结算_opens_the_chosen_report_with_the_rent_and_the_amount_owed(string report, string form, string 钢管行)
        {
            Form主界面 main = LoginForSettlement();
            // The report chosen in cmbReport decides which form mnu结算 opens. The form is then
            // located by its type name, since the theory passes it as a string.
            Find<ComboBox>(main, "cmbReport").SelectedItem = report;
            Click(main, "mnu结算");
            Form f = Application.OpenForms.Cast<Form>().Single(x => x.GetType().Name == form);
            string text = f.Controls.OfType<ReportViewer>().Single().Controls[0].Text;
            // 钢管 as SettlementTests works it out: 1745 in all (31 days, 150 lent, 60 back), 495 for 03-21..31
            Assert.Matches(钢管行, text);
            Assert.Contains("壹仟叁佰贰拾伍元整", text);  // 实欠费用 1325 in 简明计算单IV
        }

        [Fact]
        public void 输出Excel_writes_the_open_summary_as_a_table()
        {
            Form主界面 main = LoginForSettlement();
            Find<ComboBox>(main, "cmbReport").SelectedItem = "汇总表7";
            // The summary must be open before mnu输出Excel, which exports the report currently
            // shown.
            Click(main, "mnu结算");
            string file = Path.Combine(Application.StartupPath, "Excel输出表", "报表_账目结算汇总表7.tsv");
            // The old file is deleted so ReadAllLines sees only what this click writes;
            // File.Delete does nothing if the file is missing.
            File.Delete(file);
            Click(main, "mnu输出Excel");
            string[] lines = File.ReadAllLines(file);
            Assert.Contains(lines, l => l.StartsWith("20240001\t华建公司") && l.Contains("\t钢管\t") && l.Contains("\t1745\t"));
            Assert.Contains("\t80\t1636", lines);   // 表七_1: 月付租金率 80, 2045 × 80%
        }

        [Fact]
        public void 全部客户汇总_saves_every_contract_and_opens_表十二()
        {
            Form主界面 main = LoginForSettlement();
            // The second contract has no bills, so every amount in its row of 表十二 is expected to
            // be 0.
            AddContract(20240002, "乙公司");
            Click(main, "mnu全部客户汇总");
            string text = Report<Form报表_账目结算_汇总表十二>();
            Assert.Contains("rp_结算日期_起点\t2024-03-16", text);
            // 华建公司: rent 2045, 附加费 80, 押金 500, 已付租金 300, 实欠 1325; 乙公司 has no bills.
            Assert.Matches("20240001\t华建公司\t租出\t.*\t2045\t80\t0\t2125\t500\t300\t0\t1325", text);
            Assert.Matches("20240002\t乙公司\t.*\t0\t0\t0\t0\t0\t0\t0\t0", text);
        }

        [Fact]
        public void 合同核查_lists_each_material_and_the_totals()
        {
            Form主界面 main = LoginForSettlement();
            Click(main, "mnu合同核查");
            // Each ListView row is flattened to its subitem texts joined by single spaces. For
            // example, "产生租金    2045.00" has four spaces, meaning three empty subitems between the
            // label and the amount.
            string[] rows = Find<ListView>(main, "lvResult").Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))).ToArray();
            Assert.Contains("钢管 150 60 90 1745.00", rows);
            Assert.Contains("扣件 200 200 0 300.00", rows);
            Assert.Contains("产生租金    2045.00", rows);
            Assert.Contains("实欠费用    1325.00", rows);

            // By period from 03-16: rent 1070 and the 附加费 80 of 03-21; the payments came before.
            Find<CheckBox>(main, "chk按时间段").Checked = true;
            Click(main, "mnu合同核查");
            Assert.Contains("实欠费用    1150.00", Find<ListView>(main, "lvResult").Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))));
        }

        [Fact]
        public void 合同对比_compares_two_contracts_in_表十四()
        {
            Form主界面 main = LoginForSettlement(() =>
            {
                AddContract(20240002, "乙公司");
                int n;
                // Contract 20240002 gets one lend bill, 钢管 10 at 0.5 on 03-01; the bill count
                // written to n is not used.
                db.增加租赁新账单(20240002, new ArrayList { new POJORentBill { billno = "0007", rentdate = new DateTime(2024, 3, 1), name = "钢管", materialtype = "Φ48", materialalias = "", pieces = 10, numbers = 10, price = 0.5, note = "" } }, out n);
            });
            // cmbContract2 picks the contract compared against the one chosen for settlement.
            Find<ComboBox>(main, "cmbContract2").SelectedItem = "20240002";
            Click(main, "mnu合同对比");
            string text = Report<Form报表_报表通用显示输出>();
            Assert.Contains("rp_name1\t华建公司 / 乙公司", text);
            // 钢管: 1745 under 华建公司 against 10 × 0.5 × 31 days = 155 under 乙公司.
            Assert.Matches("钢管\t.*\t150\t60\t90\t1745\t10\t0\t10\t155", text);
        }

        [Fact]
        public void 材料统计_by_period_lists_the_bills_of_the_period()
        {
            Form主界面 main = LoginForSettlement();
            Find<CheckBox>(main, "chk按时间段").Checked = true;
            Click(main, "mnu材料统计");
            string text = Report<Form报表_表20_II>();
            Assert.Matches("0005\t2024-03-21\t钢管\tΦ48\t", text);
            Assert.Matches("0006\t2024-03-26\t扣件\t直角\t", text);
            // Bills dated before the period start (03-01) must not appear.
            Assert.DoesNotContain("2024-03-01", text);
        }

        [Fact]
        public void 客户资料_prints_the_chosen_contract()
        {
            AddContract(20240001, "甲公司");
            AddContract(20240002, "乙公司");
            Form主界面 main = Login();
            // Of the two contracts entered, only the selected one should be printed.
            Find<ComboBox>(main, "cmbContract").SelectedItem = "20240002";
            Click(main, "mnu客户资料");
            string text = Report<Form报表_合同管理_客户资料打印>();
            Assert.Contains("乙公司工地", text);
            Assert.DoesNotContain("甲公司", text);
        }

        [Fact]
        public void 附加费约定_saves_the_edited_agreement()
        {
            AddContract(20240001, "甲公司");
            // The template row is entered alongside the contract's stored fee (运输费, 2 元/米).
            db.模板_表格数据保存(new ArrayList { new POJOExfee { 物品名称 = "钢管", 项目名称 = "运输费", 数量单位 = "米", 费用单位 = "元/米" } }, false, "附加费模板");
            db.Update指定合同的附加费用数据表(20240001, new ArrayList { new POJOContractFees { sno = 20240001, feetype = "附加费", name = "钢管", project = "运输费", feeunit = "元/米", priceunit = "2" } });
            Form主界面 main = Login();
            Click(main, "mnu附加费约定");
            Form合同附加费赔偿费约定 f = Application.OpenForms.OfType<Form合同附加费赔偿费约定>().Single();
            DataGridView grid = Find<DataGridView>(f, "DGrid");
            // Column 4 shows the stored priceunit.
            Assert.Equal("2", grid[4, 0].Value);
            grid[4, 0].Value = "2.5";
            // Saving shows a confirmation box, so the save button is clicked inside Answering to
            // read and dismiss it.
            List<string> said = Answering(() => ((ToolStrip)f.Controls.Find("toolStrip1", true).Single()).Items["tsBtnSave"].PerformClick());
            Assert.Equal(new[] { "费用约定已经保存, 共1项" }, said);
            // The edited value is read back from the database rather than from the grid.
            POJOContractFees saved = (POJOContractFees)db.get指定合同的附加费用数据表(20240001).Cast<object>().Single();
            Assert.Equal("2.5", saved.priceunit);
            // The main window's first status item reports the save.
            Assert.Equal("附加费约定已保存", main.Controls.OfType<StatusStrip>().Single().Items[0].Text);
        }

        /// <summary>
        /// Lets the message loop run for a moment and counts the grid's paints; a grid that keeps
        /// repainting is hidden after the bound, so the loop returns and the count shows it.
        /// </summary>
        private static int PaintsWhileShown(DataGridView grid)
        {
            int paints = 0;
            // After the 20th paint the grid is hidden, which stops further paints. The count
            // therefore reaches at most 21, and 21 means the grid kept repainting.
            grid.Paint += (s, e) => { if (++paints > 20) grid.Visible = false; };
            // About 30 rounds of DoEvents with a 10 ms sleep give the grid time to paint and
            // settle.
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return paints;
        }

        [Fact]
        public void 附加费约定_grid_settles_after_numbering_its_rows()
        {
            AddContract(20240001, "甲公司");
            db.Update指定合同的附加费用数据表(20240001, new ArrayList { new POJOContractFees { sno = 20240001, feetype = "附加费", name = "钢管", project = "运输费", feeunit = "元/米", priceunit = "2" } });
            Form主界面 main = Login();
            Click(main, "mnu附加费约定");
            DataGridView grid = Find<DataGridView>(Application.OpenForms.OfType<Form合同附加费赔偿费约定>().Single(), "DGrid");
            // At least one paint shows the grid was drawn; at most 20 shows it stopped repainting.
            Assert.InRange(PaintsWhileShown(grid), 1, 20);
            // The first column holds the row number, 1 for the first row.
            Assert.Equal(1, grid[0, 0].Value);
        }

        [Fact]
        public void 附加费模板_grid_settles_after_numbering_its_rows()
        {
            Form主界面 main = Login();
            Click(main, "mnu附加费模板");
            DataGridView grid = Find<DataGridView>(Application.OpenForms.OfType<Form附加费新增与修改>().Single(), "EXFeeGrid");
            Assert.InRange(PaintsWhileShown(grid), 1, 20);
        }

        [Fact]
        public void 附加费模板_opens_the_template_editor_with_the_materials_in_use()
        {
            // A material group for 钢管 is added so it appears in the editor's material column.
            db.AddNewGroup("钢管", "元/米·天", false, out string infor);
            Form主界面 main = Login();
            Click(main, "mnu附加费模板");
            Form附加费新增与修改 f = Application.OpenForms.OfType<Form附加费新增与修改>().Single();
            Assert.Contains("钢管", ((DataGridViewComboBoxColumn)Find<DataGridView>(f, "EXFeeGrid").Columns[1]).Items.Cast<object>());
            f.Close();
            // Closing the editor updates the main window's status text.
            Assert.Equal("附加费模板已关闭", main.Controls.OfType<StatusStrip>().Single().Items[0].Text);
        }

        [Fact]
        public void 备份_and_恢复_copy_the_database_file_and_reopen_it()
        {
            AddContract(20240001, "甲公司");
            Form主界面 main = Login();
            // A new temp folder keeps this backup and its log apart from other runs.
            string folder = Path.Combine(Path.GetTempPath(), "rental-tests", Guid.NewGuid().ToString("N"));
            DBBackAndRestoreClass.setDefaultPath(folder);
            string backup = main.备份数据();
            Assert.True(File.Exists(backup));
            Assert.Contains(backup, DBBackAndRestoreClass.ReadBackLog(Path.Combine(folder, "备份记录.TXT")));
            // This contract is added after the backup, so restoring must drop it again.
            AddContract(20240002, "乙公司");
            Assert.True(main.恢复数据(backup));
            // After restore the contract list is reloaded from the restored file.
            Assert.Equal(new[] { "20240001" }, Find<ComboBox>(main, "cmbContract").Items.Cast<string>());
            Assert.Null(Database.getInstance().加载指定合同(20240002));
        }

        [Fact]
        public void 备份_writes_to_the_shipped_folder_beside_the_working_folder()
        {
            // DataDirectory is the test database folder set by TestDatabase.Fresh when the db
            // field was built.
            string dir = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
            string cwd = Environment.CurrentDirectory;
            // The working directory is moved so the default backup path resolves against the data
            // folder. The finally block restores it so later tests are unaffected.
            Environment.CurrentDirectory = dir;
            try
            {
                // Reload discards settings changed in memory by earlier tests, including any
                // backup path set there.
                Properties.Settings.Default.Reload();   // drops what another test set
                string backup = Login().备份数据();
                string folder = DBBackAndRestoreClass.getDefaultPath();
                Assert.NotNull(backup);
                // The default backup folder is expected to resolve to 示例数据备份 under the data
                // folder.
                Assert.Equal(Path.Combine(dir, "示例数据备份"), Path.GetFullPath(folder));
                Assert.True(File.Exists(Path.Combine(folder, Path.GetFileName(backup))));
                Assert.Contains(backup, DBBackAndRestoreClass.ReadBackLog(Path.Combine(folder, "备份记录.TXT")));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }
    }
}
