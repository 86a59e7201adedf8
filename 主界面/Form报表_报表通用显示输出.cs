/*
 * Shows a report chosen at run time. Before the form loads, the caller sets myDB, the embedded
 * report file name, the title, the table name and the display fields. On Load the viewer is
 * pointed at the embedded .rdlc, and one table fetched through myDB is attached as the report's
 * data source. Stored user configuration and the caller's fields then become named report
 * parameters. Load uses myDB directly, so it must be set before the form is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace 主界面
{
    /// <summary>
    /// 通用报表显示界面
    /// </summary>
    public class Form报表_报表通用显示输出 : Form
    {
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 报表所需参数
        /// <example for="Load">
        ///     提供报表数据的数据库
        /// </example>
        /// </summary>
        public 主界面.DALayer.Database myDB
        {
            get
            {
                return _mydb;
            }
            set
            {
                _mydb = value;
            }
        }
        private 主界面.DALayer.Database _mydb = null;

        /// <summary>
        /// 报表所需参数
        /// <example for="Load">
        ///     报表文件名，不含“主界面.报表.”前缀和“.rdlc”后缀
        /// </example>
        /// </summary>
        public string 报表文件 = "";

        /// <summary>
        /// 报表所需参数
        /// <example for="Load">
        ///     报表的标题
        /// </example>
        /// </summary>
        public string 报表标题 = "";

        /// <summary>
        /// 报表所需参数
        /// <example for="Load">
        ///     数据集名称
        /// </example>
        /// </summary>
        public string 数据集名称 = "DataSet1";

        /// <summary>
        /// 报表所需参数
        /// <example for="Load">
        ///     数据集中表名称，本参数是对数据集中表进行命名，为了报表显示处理方便和规范使用
        /// </example>
        /// </summary>
        public string 数据集中表名称 = "";

        /// <summary>
        /// 报表所需的参数定义开始
        /// </summary>
        public string 用户_公司名称;
        public string 用户_联系人;
        public string 用户_电话;
        public string 日期起点;
        public string 日期终点;
        public string 客户名称;
        public string 项目地址;
        public string 租赁类型;
        // 报表所需的参数定义结束

        public Form报表_报表通用显示输出()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载过程，要给报表类填充数据
        /// </summary>
        private void Form报表_报表通用显示输出_Load(object sender, EventArgs e)
        {
            this.Text = 报表标题;
            // The resource name is the namespace prefix, then the file name, then the extension;
            // with 报表文件 "X" it becomes 主界面.报表.X.rdlc.
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表." + 报表文件+ ".rdlc";

            // 清空数据集集合
            this.reportViewer1.LocalReport.DataSources.Clear();

            // 新建数据集
            DataSet myDataSet = new DataSet();
            // The data source name is fixed at DataSet1 here and must match the dataset name
            // declared in the .rdlc; the 数据集名称 field does not change it.
            string myDataSetName = "DataSet1";

            // The configured table name is passed to myDB together with a fresh DataSet, and the
            // returned table becomes the report's only data source.
            DataTable 报表数据集 = myDB.GetDataTableBySql(myDataSet, 数据集中表名称);
            this.reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource(myDataSetName, 报表数据集));

            // 报表参数
            Hashtable ht = new Hashtable();
            GetMainReportParameters(ht, 报表数据集);
            List<Microsoft.Reporting.WinForms.ReportParameter> listRP = new List<Microsoft.Reporting.WinForms.ReportParameter>();
            Microsoft.Reporting.WinForms.ReportParameter reportParam;
            // Hashtable order is unspecified. This does no harm because the viewer matches
            // parameters by name, not by position.
            foreach (DictionaryEntry item in ht)
            {
                reportParam = new Microsoft.Reporting.WinForms.ReportParameter(item.Key.ToString(), item.Value.ToString());
                listRP.Add(reportParam);
            }

            // 配置参数
            try
            {
                // A parameter error is shown to the user in a message box, and Load then carries
                // on to bind events and refresh the viewer.
                this.reportViewer1.LocalReport.SetParameters(listRP);
            }
            catch (Exception ex)
            {
                MessageBox.Show("报表处理数据时出现错误: " + ex.Message);
            }

            // 事件捆绑
            this.reportViewer1.LocalReport.SubreportProcessing += new Microsoft.Reporting.WinForms.SubreportProcessingEventHandler(this.SubreportProcessingEventHandler);
            this.reportViewer1.ShowExportButton = false;

            // The subreport handler attached above adds no data sources, so this form supplies
            // none to subreports in the chosen .rdlc.
            this.reportViewer1.RefreshReport();
        }

        /// <summary>
        /// 根据配置参数和所选对象信息来设置主报表参数
        /// </summary>
        /// <param name="ht">参数哈希表</param>
        /// <param name="dt">统计数据集</param>
        private void GetMainReportParameters(Hashtable ht, DataTable dt)
        {
            // 用户信息
            ht.Add("rp_username", 主界面.COMM.ConfigModul.GetUserConfiguration("公司名称"));                // 制表单位
            ht.Add("rp_who", 主界面.COMM.ConfigModul.GetUserConfiguration("联系人"));                         // 制表单位——联系人
            ht.Add("rp_tel", 主界面.COMM.ConfigModul.GetUserConfiguration("联系电话"));                       // 制表单位——联系电话

            // 选择对象具体信息
            ht.Add("rp_start", this.日期起点);               // 租入单位——起点日期
            ht.Add("rp_end", this.日期终点);                 // 租入单位——终点日期
            ht.Add("rp_name1", this.客户名称);               // 租入单位——客户名称
            ht.Add("rp_addr1", this.项目地址);               // 租入单位——项目地址
            ht.Add("rp_type1", this.租赁类型);               // 租入单位——租赁类型
        }

        /// <summary>
        /// 子报表数据集处理
        /// </summary>
        private void SubreportProcessingEventHandler(object sender, Microsoft.Reporting.WinForms.SubreportProcessingEventArgs e)
        {
        }

        private void Form报表_报表通用显示输出_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The viewer is released when the form closes. Dispose below only releases components,
            // which InitializeComponent never assigns in this form.
            this.reportViewer1.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a single viewer docked to fill the form, centred on its parent. The report
        /// resource and data are set later in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.SuspendLayout();
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(788, 481);
            this.reportViewer1.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 481);
            this.Controls.Add(this.reportViewer1);
            this.Name = "Form报表_报表通用显示输出";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报表_报表通用显示输出";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form报表_报表通用显示输出_FormClosing);
            this.Load += new System.EventHandler(this.Form报表_报表通用显示输出_Load);
            this.ResumeLayout(false);
        }
    }
}
