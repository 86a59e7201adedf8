/*
 * Turns the chosen contract, date range, calculation method and payment check boxes into
 * AccountCalc runs, and opens report, check and fee screens on the results. Most menu handlers
 * first resolve a contract from a combo box with 选定合同, build a calculator with 新建计算, run it, and
 * then hand a form the shared myDB through 显示, which also updates the status line. The settlement,
 * all-customer and comparison paths clear statistics tables before computing, so each run starts
 * from emptied tables. myDB must be set before the form loads, because Load fills the contract
 * lists from it. Backup and restore work on the database file named by its connection string.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using 主界面.BLEntityClass;
using 主界面.COMM;
using 主界面.DALayer;

namespace 主界面
{
    /// <summary>
    /// 主界面: the main window that the login opens. It holds the inputs the settlement, statistics
    /// and contract screens need and opens each of them.
    /// </summary>
    public partial class Form主界面 : Form
    {
        /// <summary>
        /// 输出Excel表 of the settlement summary (汇总表1, 4, 7 or 十二) opened last.
        /// </summary>
        private Action 输出Excel表;

        public Form主界面()
        {
            InitializeComponent();
        }

        public Database myDB { get; set; }

        private void Form主界面_Load(object sender, EventArgs e)
        {
            string mode;
            // The registration check for 租赁管理 returns a text through mode, which is appended to
            // the configured software name in the title bar.
            new ClassRegisterItems("租赁管理").Load(out mode);
            Text = Properties.Settings.Default.软件名称 + mode;
            加载合同列表();
            // Selects the first report entry so the switch in mnu结算_Click has a value; setting
            // index 0 throws ArgumentOutOfRangeException if cmbReport has no items.
            cmbReport.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills both lists from the same query. With no contracts nothing is selected, so 选定合同
        /// later reports "请先选择合同".
        /// </summary>
        internal void 加载合同列表()
        {
            cmbContract.Items.Clear();
            cmbContract2.Items.Clear();
            foreach (string sno in myDB.查询全部合同号(true))
            {
                cmbContract.Items.Add(sno);
                cmbContract2.Items.Add(sno);
            }
            if (cmbContract.Items.Count > 0)
            {
                cmbContract.SelectedIndex = 0;
                // The first list starts on the first contract and the second on the last, so a
                // comparison starts with two different contracts when at least two exist; with one
                // contract both lists select it.
                cmbContract2.SelectedIndex = cmbContract2.Items.Count - 1;
            }
        }

        private POJOContract 选定合同(ComboBox list)
        {
            int sno;
            // Empty or non-numeric text stops here with a status message and null, and every
            // caller returns on null.
            if (!int.TryParse(list.Text, out sno))
            {
                lblStatus.Text = "请先选择合同";
                return null;
            }
            return myDB.加载指定合同(sno);
        }

        /// <summary>
        /// An AccountCalc over the chosen dates, method and payments; by period it starts at the
        /// start date.
        /// </summary>
        private AccountCalc 新建计算(POJOContract 合同)
        {
            // The flags are deposit, paid rent and paid freight, then a fixed "0"; for example,
            // with deposit and freight checked the string is "1010".
            string 四项辅助数据 = (chk预付押金.Checked ? "1" : "0") + (chk已付租金.Checked ? "1" : "0") + (chk已付运费.Checked ? "1" : "0") + "0";
            // The method code is 1 when 累计法 is chosen and 2 otherwise; the end date's time part is
            // dropped.
            AccountCalc calc = new AccountCalc(myDB, 合同, dtpEnd.Value.Date, rdo累计法.Checked ? 1 : 2, 四项辅助数据);
            // When by-period is unchecked neither call runs, so dtpStart has no effect on the
            // calculation.
            if (chk按时间段.Checked)
            {
                calc.Set设置时间段计算标志(dtpStart.Value.Date);
                calc.StartSetMode = 1;
            }
            return calc;
        }

        /// <summary>
        /// The check path: every material's rent and the contract's fees and payments, in memory.
        /// </summary>
        private AccountCalc 核查计算(POJOContract 合同, ListView list)
        {
            AccountCalc calc = 新建计算(合同);
            // n is the material count used to bound the loop. The stop dates are fetched once,
            // before any per-material rent is computed.
            int n = calc.取合同中相关的材料表();
            calc.取合同的报停日期();
            for (int i = 0; i < n; i++)
            {
                calc.材料租金计算(i);
                // The all-customer path passes null so that only totals are computed.
                if (list != null)
                {
                    // Columns: category, leased, returned, in use, and rent with two decimals.
                    list.Items.Add(new ListViewItem(new[] { calc.当前材料_材料类别, calc.当前材料_租赁数量.ToString(), calc.当前材料_归还数量.ToString(), calc.当前材料_在用数量.ToString(), calc.当前材料_租金计算值.ToString("0.00") }));
                }
            }
            // Fees and compensation are totalled once, after every material's rent.
            calc.合同中附加费用赔偿费用统计();
            return calc;
        }

        /// <summary>
        /// Shows a screen; a settlement summary also becomes the one 输出Excel exports.
        /// </summary>
        private void 显示(Form f, Action 输出Excel = null)
        {
            // Forms without an export leave the previous target in place, so the Excel menu still
            // exports the last summary that was opened.
            if (输出Excel != null)
            {
                输出Excel表 = 输出Excel;
            }
            f.Show();
            lblStatus.Text = f.Text;
        }

        private void mnu结算_Click(object sender, EventArgs e)
        {
            POJOContract 合同 = 选定合同(cmbContract);
            if (合同 == null)
            {
                return;
            }
            myDB.清空所有统计表();
            AccountCalc calc = 新建计算(合同);
            // The two report table names are handed to the calculator before Calc runs.
            calc.报表用输出表集 = new string[] { "报表_材料租赁汇总结算单I", "报表_材料租赁简明结算单I" };
            // The steps run in a fixed sequence: base calculation, paid fees, added and
            // compensation fees, overall total, then payable rent.
            calc.Calc();
            calc.Calc已付费运算();
            calc.Calc附赔费运算();
            calc.Calc费用总汇总();
            calc.Calc应付租金运算();
            // Any text that matches none of the listed cases, 表6 included, opens 表6.
            switch (cmbReport.Text)
            {
                case "汇总表1":
                    Form报表_账目结算_汇总表1 f1 = new Form报表_账目结算_汇总表1 { myDB = myDB };
                    显示(f1, f1.输出Excel表);
                    break;
                case "汇总表4":
                    Form报表_账目结算_汇总表4 f4 = new Form报表_账目结算_汇总表4 { myDB = myDB };
                    显示(f4, f4.输出Excel表);
                    break;
                case "汇总表7":
                    Form报表_账目结算_汇总表7 f7 = new Form报表_账目结算_汇总表7 { myDB = myDB };
                    显示(f7, f7.输出Excel表);
                    break;
                case "表2":
                    显示(new Form报表_账目结算_表2 { myDB = myDB });
                    break;
                case "表3":
                    显示(new Form报表_账目结算_表3 { myDB = myDB });
                    break;
                case "表5":
                    显示(new Form报表_账目结算_表5 { myDB = myDB });
                    break;
                default:
                    显示(new Form报表_账目结算_表6 { myDB = myDB });
                    break;
            }
        }

        private void mnu输出Excel_Click(object sender, EventArgs e)
        {
            // Stays null until summary 1, 4, 7 or 十二 has been shown.
            if (输出Excel表 == null)
            {
                lblStatus.Text = "请先打开汇总表1、4、7或十二";
                return;
            }
            // The status is set before the export runs; only a Win32Exception is caught, and any
            // other exception propagates.
            lblStatus.Text = "已输出到 " + Path.Combine(Application.StartupPath, "Excel输出表");
            try
            {
                输出Excel表();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // The table is written before the system is asked to open it.
                lblStatus.Text += "，无法打开: " + ex.Message;
            }
        }

        private void mnu全部客户汇总_Click(object sender, EventArgs e)
        {
            myDB.清空报表十的统计表();
            foreach (string sno in myDB.查询全部合同号(true))
            {
                // int.Parse throws FormatException if a contract number from the query is not
                // numeric.
                POJOContract 合同 = myDB.加载指定合同(int.Parse(sno));
                AccountCalc calc = 核查计算(合同, null);
                // The saved period starts at dtpStart when by-period is checked and otherwise at
                // the contract's own date; the seven Result_ totals are stored for each contract.
                myDB.保存合同统计数据(合同, chk按时间段.Checked ? dtpStart.Value.Date : 合同.date, dtpEnd.Value.Date,
                    calc.Result_产生租金, calc.Result_产生附加费, calc.Result_产生赔偿费,
                    calc.Result_预收押金, calc.Result_已付租金, calc.Result_已付运费, calc.Result_实欠费用);
            }
            Form报表_账目结算_汇总表十二 f = new Form报表_账目结算_汇总表十二 { myDB = myDB };
            f.StartDate = dtpStart.Value.ToString("yyyy-MM-dd");
            f.EndDate = dtpEnd.Value.ToString("yyyy-MM-dd");
            显示(f, f.输出Excel表);
        }

        private void mnu合同核查_Click(object sender, EventArgs e)
        {
            POJOContract 合同 = 选定合同(cmbContract);
            if (合同 == null)
            {
                return;
            }
            // Material rows come first, then seven total rows that carry their figure in the fifth
            // column.
            lvResult.Items.Clear();
            AccountCalc calc = 核查计算(合同, lvResult);
            lvResult.Items.Add(new ListViewItem(new[] { "产生租金", "", "", "", calc.Result_产生租金.ToString("0.00") }));
            lvResult.Items.Add(new ListViewItem(new[] { "附加费", "", "", "", calc.Result_产生附加费.ToString("0.00") }));
            lvResult.Items.Add(new ListViewItem(new[] { "赔偿费", "", "", "", calc.Result_产生赔偿费.ToString("0.00") }));
            lvResult.Items.Add(new ListViewItem(new[] { "预收押金", "", "", "", calc.Result_预收押金.ToString("0.00") }));
            lvResult.Items.Add(new ListViewItem(new[] { "已付租金", "", "", "", calc.Result_已付租金.ToString("0.00") }));
            lvResult.Items.Add(new ListViewItem(new[] { "已付运费", "", "", "", calc.Result_已付运费.ToString("0.00") }));
            lvResult.Items.Add(new ListViewItem(new[] { "实欠费用", "", "", "", calc.Result_实欠费用.ToString("0.00") }));
            lblStatus.Text = "合同" + 合同.sno + "核查完成";
        }

        private void mnu合同对比_Click(object sender, EventArgs e)
        {
            POJOContract 合同1 = 选定合同(cmbContract);
            // Both lookups run before the check, so either list failing to parse stops the
            // comparison.
            POJOContract 合同2 = 选定合同(cmbContract2);
            if (合同1 == null || 合同2 == null)
            {
                return;
            }
            myDB.清空所有统计表();
            // Indices 0 and 1 place the two contracts in the first and second slots; both runs use
            // the same dates and options.
            新建计算(合同1).CalcFor合同对比(0);
            新建计算(合同2).CalcFor合同对比(1);
            Form报表_报表通用显示输出 f = new Form报表_报表通用显示输出 { myDB = myDB };
            f.报表文件 = "Report_表十四";
            f.报表标题 = "同行拆借比较";
            f.数据集中表名称 = "报表_同行拆借比较_表十四";
            f.日期起点 = dtpStart.Value.ToString("yyyy-MM-dd");
            f.日期终点 = dtpEnd.Value.ToString("yyyy-MM-dd");
            // Each header field joins both contracts' values with " / ".
            f.客户名称 = 合同1.name + " / " + 合同2.name;
            f.项目地址 = 合同1.address + " / " + 合同2.address;
            f.租赁类型 = 合同1.type + " / " + 合同2.type;
            显示(f);
        }

        private void mnu材料统计_Click(object sender, EventArgs e)
        {
            POJOContract 合同 = 选定合同(cmbContract);
            if (合同 == null)
            {
                return;
            }
            // The counts cover the chosen period when by-period is checked, and the whole history
            // otherwise.
            if (chk按时间段.Checked)
            {
                myDB.材料统计_全部类别_按时间段(合同.sno, dtpStart.Value.Date, dtpEnd.Value.Date);
            }
            else
            {
                myDB.材料统计_全部类别_全部日期(合同.sno);
            }
            显示(new Form报表_表20_II { myDB = myDB });
        }

        private void mnu报损清单_Click(object sender, EventArgs e)
        {
            显示(new Form报表_报损清单 { myDB = myDB });
        }

        private void mnu客户资料_Click(object sender, EventArgs e)
        {
            POJOContract 合同 = 选定合同(cmbContract);
            if (合同 == null)
            {
                return;
            }
            Form报表_合同管理_客户资料打印 f = new Form报表_合同管理_客户资料打印 { myDB = myDB };
            // For contract 12 the filter becomes "合同编号 = 12".
            f.SQLWhereString = "合同编号 = " + 合同.sno;
            显示(f);
        }

        private void mnu附加费约定_Click(object sender, EventArgs e)
        {
            POJOContract 合同 = 选定合同(cmbContract);
            if (合同 == null)
            {
                return;
            }
            Form合同附加费赔偿费约定 f = new Form合同附加费赔偿费约定();
            f.myDB = myDB;
            f.contractno = 合同.sno;
            f.dx_feeItems = myDB.get指定合同的附加费用数据表(合同.sno);
            f.bEditing = true;
            // The form closes itself after a save; the status line then keeps what the save said.
            string 保存结果 = null;
            f.CommitDataForFee += (类别, 数据, 编辑模式) =>
            {
                // An empty string from the update means success; any other text is shown after the
                // failure prefix.
                string err = myDB.Update指定合同的附加费用数据表(合同.sno, 数据);
                lblStatus.Text = 保存结果 = err == "" ? "附加费约定已保存" : "附加费约定保存失败: " + err;
            };
            f.CellDataChanged += () => lblStatus.Text = "附加费约定已修改，尚未保存";
            // The captured 保存结果 stays null unless a save ran, so closing without saving shows the
            // plain closed message.
            f.CloseForm += () => lblStatus.Text = 保存结果 ?? "附加费约定已关闭";
            显示(f);
        }

        private void mnu附加费模板_Click(object sender, EventArgs e)
        {
            Form附加费新增与修改 f = new Form附加费新增与修改();
            f.myDB = myDB;
            f.CloseForm += () => lblStatus.Text = "附加费模板已关闭";
            显示(f);
        }

        /// <summary>
        /// The database file that Database's connection string names.
        /// </summary>
        private string 数据库文件()
        {
            // The connection is only constructed to parse DataSource from the connection string;
            // it is never opened and is disposed when the using block ends.
            using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(myDB.getConnectStirng()))
            {
                return conn.DataSource;
            }
        }

        private void mnu备份_Click(object sender, EventArgs e)
        {
            备份数据();
        }

        internal string 备份数据()
        {
            string path = DBBackAndRestoreClass.getDefaultPath();
            string file = Path.Combine(path, DBBackAndRestoreClass.CreateBackFileName());
            // On failure no log line is written and the method returns null; on success it returns
            // the backup path.
            if (!DBBackAndRestoreClass.BackFile(数据库文件(), file))
            {
                lblStatus.Text = "数据备份失败";
                return null;
            }
            DBBackAndRestoreClass.DoBackLog(Path.Combine(path, "备份记录.TXT"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 备份到 " + file);
            lblStatus.Text = "数据已备份到 " + file;
            return file;
        }

        private void mnu恢复_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = DBBackAndRestoreClass.getDefaultPath();
            dlg.Filter = "数据备份 (*.mdb)|*.mdb";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                恢复数据(dlg.FileName);
            }
        }

        /// <summary>
        /// Closes the database, copies the backup over its file and opens it again.
        /// </summary>
        internal bool 恢复数据(string backupFile)
        {
            string dbFile = 数据库文件();
            string oldFile = dbFile + ".old";
            Database.CloseDatabase();
            // File.Move throws if the destination exists, so any earlier .old copy is deleted
            // first.
            File.Delete(oldFile);
            File.Move(dbFile, oldFile);
            bool ok = DBBackAndRestoreClass.RestoreFile(backupFile, dbFile);
            if (!ok)
            {
                // On failure the current file is moved back; on success the previous data stays in
                // the .old file.
                File.Move(oldFile, dbFile);
            }
            // The database is reopened and the contract lists are reloaded whether or not the copy
            // succeeded.
            myDB = Database.getInstance();
            加载合同列表();
            lblStatus.Text = ok ? "数据已从 " + backupFile + " 恢复" : "数据恢复失败";
            return ok;
        }
    }
}
