namespace 主界面
{
    partial class Form主界面
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu结算菜单 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu结算 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu输出Excel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu全部客户汇总 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu合同核查 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu合同对比 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu统计菜单 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu材料统计 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu报损清单 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu客户资料 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu合同菜单 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu附加费约定 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu附加费模板 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu数据菜单 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu备份 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu恢复 = new System.Windows.Forms.ToolStripMenuItem();
            this.panelInput = new System.Windows.Forms.Panel();
            this.lblContract = new System.Windows.Forms.Label();
            this.cmbContract = new System.Windows.Forms.ComboBox();
            this.lblContract2 = new System.Windows.Forms.Label();
            this.cmbContract2 = new System.Windows.Forms.ComboBox();
            this.lblReport = new System.Windows.Forms.Label();
            this.cmbReport = new System.Windows.Forms.ComboBox();
            this.lblStart = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblEnd = new System.Windows.Forms.Label();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.chk按时间段 = new System.Windows.Forms.CheckBox();
            this.rdo累计法 = new System.Windows.Forms.RadioButton();
            this.rdo倒扣法 = new System.Windows.Forms.RadioButton();
            this.chk预付押金 = new System.Windows.Forms.CheckBox();
            this.chk已付租金 = new System.Windows.Forms.CheckBox();
            this.chk已付运费 = new System.Windows.Forms.CheckBox();
            this.lvResult = new System.Windows.Forms.ListView();
            this.colMaterial = new System.Windows.Forms.ColumnHeader();
            this.colRent = new System.Windows.Forms.ColumnHeader();
            this.colBack = new System.Windows.Forms.ColumnHeader();
            this.colInUse = new System.Windows.Forms.ColumnHeader();
            this.colFee = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.panelInput.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu结算菜单,
            this.mnu统计菜单,
            this.mnu合同菜单,
            this.mnu数据菜单});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // mnu结算菜单
            // 
            this.mnu结算菜单.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu结算,
            this.mnu输出Excel,
            this.mnu全部客户汇总,
            this.mnu合同核查,
            this.mnu合同对比});
            this.mnu结算菜单.Name = "mnu结算菜单";
            this.mnu结算菜单.Text = "结算";
            // 
            // mnu结算
            // 
            this.mnu结算.Name = "mnu结算";
            this.mnu结算.Text = "结算";
            this.mnu结算.Click += new System.EventHandler(this.mnu结算_Click);
            // 
            // mnu输出Excel
            // 
            this.mnu输出Excel.Name = "mnu输出Excel";
            this.mnu输出Excel.Text = "输出Excel";
            this.mnu输出Excel.Click += new System.EventHandler(this.mnu输出Excel_Click);
            // 
            // mnu全部客户汇总
            // 
            this.mnu全部客户汇总.Name = "mnu全部客户汇总";
            this.mnu全部客户汇总.Text = "全部客户汇总";
            this.mnu全部客户汇总.Click += new System.EventHandler(this.mnu全部客户汇总_Click);
            // 
            // mnu合同核查
            // 
            this.mnu合同核查.Name = "mnu合同核查";
            this.mnu合同核查.Text = "合同核查";
            this.mnu合同核查.Click += new System.EventHandler(this.mnu合同核查_Click);
            // 
            // mnu合同对比
            // 
            this.mnu合同对比.Name = "mnu合同对比";
            this.mnu合同对比.Text = "合同对比";
            this.mnu合同对比.Click += new System.EventHandler(this.mnu合同对比_Click);
            // 
            // mnu统计菜单
            // 
            this.mnu统计菜单.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu材料统计,
            this.mnu报损清单,
            this.mnu客户资料});
            this.mnu统计菜单.Name = "mnu统计菜单";
            this.mnu统计菜单.Text = "统计";
            // 
            // mnu材料统计
            // 
            this.mnu材料统计.Name = "mnu材料统计";
            this.mnu材料统计.Text = "材料统计";
            this.mnu材料统计.Click += new System.EventHandler(this.mnu材料统计_Click);
            // 
            // mnu报损清单
            // 
            this.mnu报损清单.Name = "mnu报损清单";
            this.mnu报损清单.Text = "报损清单";
            this.mnu报损清单.Click += new System.EventHandler(this.mnu报损清单_Click);
            // 
            // mnu客户资料
            // 
            this.mnu客户资料.Name = "mnu客户资料";
            this.mnu客户资料.Text = "客户资料";
            this.mnu客户资料.Click += new System.EventHandler(this.mnu客户资料_Click);
            // 
            // mnu合同菜单
            // 
            this.mnu合同菜单.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu附加费约定,
            this.mnu附加费模板});
            this.mnu合同菜单.Name = "mnu合同菜单";
            this.mnu合同菜单.Text = "合同";
            // 
            // mnu附加费约定
            // 
            this.mnu附加费约定.Name = "mnu附加费约定";
            this.mnu附加费约定.Text = "附加费约定";
            this.mnu附加费约定.Click += new System.EventHandler(this.mnu附加费约定_Click);
            // 
            // mnu附加费模板
            // 
            this.mnu附加费模板.Name = "mnu附加费模板";
            this.mnu附加费模板.Text = "附加费模板";
            this.mnu附加费模板.Click += new System.EventHandler(this.mnu附加费模板_Click);
            // 
            // mnu数据菜单
            // 
            this.mnu数据菜单.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu备份,
            this.mnu恢复});
            this.mnu数据菜单.Name = "mnu数据菜单";
            this.mnu数据菜单.Text = "数据";
            // 
            // mnu备份
            // 
            this.mnu备份.Name = "mnu备份";
            this.mnu备份.Text = "备份";
            this.mnu备份.Click += new System.EventHandler(this.mnu备份_Click);
            // 
            // mnu恢复
            // 
            this.mnu恢复.Name = "mnu恢复";
            this.mnu恢复.Text = "恢复";
            this.mnu恢复.Click += new System.EventHandler(this.mnu恢复_Click);
            // 
            // panelInput
            // 
            this.panelInput.Controls.Add(this.lblContract);
            this.panelInput.Controls.Add(this.cmbContract);
            this.panelInput.Controls.Add(this.lblContract2);
            this.panelInput.Controls.Add(this.cmbContract2);
            this.panelInput.Controls.Add(this.lblReport);
            this.panelInput.Controls.Add(this.cmbReport);
            this.panelInput.Controls.Add(this.lblStart);
            this.panelInput.Controls.Add(this.dtpStart);
            this.panelInput.Controls.Add(this.lblEnd);
            this.panelInput.Controls.Add(this.dtpEnd);
            this.panelInput.Controls.Add(this.chk按时间段);
            this.panelInput.Controls.Add(this.rdo累计法);
            this.panelInput.Controls.Add(this.rdo倒扣法);
            this.panelInput.Controls.Add(this.chk预付押金);
            this.panelInput.Controls.Add(this.chk已付租金);
            this.panelInput.Controls.Add(this.chk已付运费);
            this.panelInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInput.Name = "panelInput";
            this.panelInput.Size = new System.Drawing.Size(900, 104);
            // 
            // lblContract
            // 
            this.lblContract.AutoSize = true;
            this.lblContract.Location = new System.Drawing.Point(12, 12);
            this.lblContract.Name = "lblContract";
            this.lblContract.Size = new System.Drawing.Size(60, 21);
            this.lblContract.Text = "合同";
            // 
            // cmbContract
            // 
            this.cmbContract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbContract.Location = new System.Drawing.Point(80, 9);
            this.cmbContract.Name = "cmbContract";
            this.cmbContract.Size = new System.Drawing.Size(120, 21);
            // 
            // lblContract2
            // 
            this.lblContract2.AutoSize = true;
            this.lblContract2.Location = new System.Drawing.Point(220, 12);
            this.lblContract2.Name = "lblContract2";
            this.lblContract2.Size = new System.Drawing.Size(60, 21);
            this.lblContract2.Text = "对比合同";
            // 
            // cmbContract2
            // 
            this.cmbContract2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbContract2.Location = new System.Drawing.Point(290, 9);
            this.cmbContract2.Name = "cmbContract2";
            this.cmbContract2.Size = new System.Drawing.Size(120, 21);
            // 
            // lblReport
            // 
            this.lblReport.AutoSize = true;
            this.lblReport.Location = new System.Drawing.Point(430, 12);
            this.lblReport.Name = "lblReport";
            this.lblReport.Size = new System.Drawing.Size(60, 21);
            this.lblReport.Text = "结算报表";
            // 
            // cmbReport
            // 
            this.cmbReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReport.Location = new System.Drawing.Point(500, 9);
            this.cmbReport.Name = "cmbReport";
            this.cmbReport.Size = new System.Drawing.Size(100, 21);
            this.cmbReport.Items.AddRange(new object[] {
            "汇总表1",
            "汇总表4",
            "汇总表7",
            "表2",
            "表3",
            "表5",
            "表6"});
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(12, 44);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(60, 21);
            this.lblStart.Text = "起始日期";
            // 
            // dtpStart
            // 
            this.dtpStart.Location = new System.Drawing.Point(80, 40);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(120, 21);
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // lblEnd
            // 
            this.lblEnd.AutoSize = true;
            this.lblEnd.Location = new System.Drawing.Point(220, 44);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(60, 21);
            this.lblEnd.Text = "结束日期";
            // 
            // dtpEnd
            // 
            this.dtpEnd.Location = new System.Drawing.Point(290, 40);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(120, 21);
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // chk按时间段
            // 
            this.chk按时间段.Location = new System.Drawing.Point(430, 42);
            this.chk按时间段.Name = "chk按时间段";
            this.chk按时间段.Size = new System.Drawing.Size(90, 21);
            this.chk按时间段.Text = "按时间段";
            // 
            // rdo累计法
            // 
            this.rdo累计法.Location = new System.Drawing.Point(12, 74);
            this.rdo累计法.Name = "rdo累计法";
            this.rdo累计法.Size = new System.Drawing.Size(70, 21);
            this.rdo累计法.Text = "累计法";
            this.rdo累计法.Checked = true;
            // 
            // rdo倒扣法
            // 
            this.rdo倒扣法.Location = new System.Drawing.Point(90, 74);
            this.rdo倒扣法.Name = "rdo倒扣法";
            this.rdo倒扣法.Size = new System.Drawing.Size(70, 21);
            this.rdo倒扣法.Text = "倒扣法";
            // 
            // chk预付押金
            // 
            this.chk预付押金.Location = new System.Drawing.Point(220, 74);
            this.chk预付押金.Name = "chk预付押金";
            this.chk预付押金.Size = new System.Drawing.Size(80, 21);
            this.chk预付押金.Text = "预付押金";
            // 
            // chk已付租金
            // 
            this.chk已付租金.Location = new System.Drawing.Point(310, 74);
            this.chk已付租金.Name = "chk已付租金";
            this.chk已付租金.Size = new System.Drawing.Size(80, 21);
            this.chk已付租金.Text = "已付租金";
            // 
            // chk已付运费
            // 
            this.chk已付运费.Location = new System.Drawing.Point(400, 74);
            this.chk已付运费.Name = "chk已付运费";
            this.chk已付运费.Size = new System.Drawing.Size(80, 21);
            this.chk已付运费.Text = "已付运费";
            // 
            // lvResult
            // 
            this.lvResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMaterial,
            this.colRent,
            this.colBack,
            this.colInUse,
            this.colFee});
            this.lvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvResult.FullRowSelect = true;
            this.lvResult.Name = "lvResult";
            this.lvResult.View = System.Windows.Forms.View.Details;
            // 
            // colMaterial
            // 
            this.colMaterial.Text = "材料类别";
            this.colMaterial.Width = 160;
            // 
            // colRent
            // 
            this.colRent.Text = "租赁数量";
            this.colRent.Width = 100;
            // 
            // colBack
            // 
            this.colBack.Text = "归还数量";
            this.colBack.Width = 100;
            // 
            // colInUse
            // 
            this.colInUse.Text = "在用数量";
            this.colInUse.Width = 100;
            // 
            // colFee
            // 
            this.colFee.Text = "租金";
            this.colFee.Width = 120;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            // 
            // Form主界面
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.lvResult);
            this.Controls.Add(this.panelInput);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form主界面";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form主界面_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelInput.ResumeLayout(false);
            this.panelInput.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu结算菜单;
        private System.Windows.Forms.ToolStripMenuItem mnu结算;
        private System.Windows.Forms.ToolStripMenuItem mnu输出Excel;
        private System.Windows.Forms.ToolStripMenuItem mnu全部客户汇总;
        private System.Windows.Forms.ToolStripMenuItem mnu合同核查;
        private System.Windows.Forms.ToolStripMenuItem mnu合同对比;
        private System.Windows.Forms.ToolStripMenuItem mnu统计菜单;
        private System.Windows.Forms.ToolStripMenuItem mnu材料统计;
        private System.Windows.Forms.ToolStripMenuItem mnu报损清单;
        private System.Windows.Forms.ToolStripMenuItem mnu客户资料;
        private System.Windows.Forms.ToolStripMenuItem mnu合同菜单;
        private System.Windows.Forms.ToolStripMenuItem mnu附加费约定;
        private System.Windows.Forms.ToolStripMenuItem mnu附加费模板;
        private System.Windows.Forms.ToolStripMenuItem mnu数据菜单;
        private System.Windows.Forms.ToolStripMenuItem mnu备份;
        private System.Windows.Forms.ToolStripMenuItem mnu恢复;
        private System.Windows.Forms.Panel panelInput;
        private System.Windows.Forms.Label lblContract;
        private System.Windows.Forms.ComboBox cmbContract;
        private System.Windows.Forms.Label lblContract2;
        private System.Windows.Forms.ComboBox cmbContract2;
        private System.Windows.Forms.Label lblReport;
        private System.Windows.Forms.ComboBox cmbReport;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.CheckBox chk按时间段;
        private System.Windows.Forms.RadioButton rdo累计法;
        private System.Windows.Forms.RadioButton rdo倒扣法;
        private System.Windows.Forms.CheckBox chk预付押金;
        private System.Windows.Forms.CheckBox chk已付租金;
        private System.Windows.Forms.CheckBox chk已付运费;
        private System.Windows.Forms.ListView lvResult;
        private System.Windows.Forms.ColumnHeader colMaterial;
        private System.Windows.Forms.ColumnHeader colRent;
        private System.Windows.Forms.ColumnHeader colBack;
        private System.Windows.Forms.ColumnHeader colInUse;
        private System.Windows.Forms.ColumnHeader colFee;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    }
}
