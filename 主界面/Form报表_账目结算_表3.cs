/*
 * Shows the concise material-rental settlement report embedded as Report_表3.rdlc for the current
 * contract. Load fetches the main table through myDB with a date-ordered query and binds it as
 * DataSet1. It builds header parameters from user configuration, the first data row and the
 * contract's settlement interval, then refreshes the viewer. Whenever the report asks for
 * subreport data, the handler queries three more tables and supplies them as DataSet2 to DataSet4.
 * The caller must set myDB before the form loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using 主界面.COMM;

namespace 主界面
{
    public class Form报表_账目结算_表3 : Form
    {
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource 报表_材料租赁简明结算单IBindingSource;
        private 建筑材料租赁DataSet5 建筑材料租赁DataSet5;
        private 主界面.建筑材料租赁DataSet5TableAdapters.报表_材料租赁简明结算单ITableAdapter 报表_材料租赁简明结算单ITableAdapter;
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

        public Form报表_账目结算_表3()
        {
            InitializeComponent();
        }

        private void Form报表_账目结算_表3_Load(object sender, EventArgs e)
        {
            // 简明结算单重新计算
            string strSql = "报表_材料租赁简明结算单I";
            // This removes the designer-added binding source, so only the freshly queried table is
            // bound under the name DataSet1.
            this.reportViewer1.LocalReport.DataSources.Clear();
            DataSet myDataSet = new DataSet();
            // Rows are sorted by 租还日期, then 起始日期, then 截止日期, so the report lists entries in date
            // order. The table name doubles as the query's FROM target.
            string sql = "select * from " + strSql + " Order by  租还日期 asc,起始日期 asc,截止日期 asc ";
            DataTable myDataSetTable = myDB.GetDataTableBySql2(myDataSet, strSql, sql);
            this.reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DataSet1", myDataSetTable));

            // 报表参数
            Hashtable ht = new Hashtable();
            GetMainReportParameters(ht, myDataSetTable);
            List<Microsoft.Reporting.WinForms.ReportParameter> listRP = new List<Microsoft.Reporting.WinForms.ReportParameter>();
            Microsoft.Reporting.WinForms.ReportParameter reportParam;
            foreach (DictionaryEntry item in ht)
            {
                reportParam = new Microsoft.Reporting.WinForms.ReportParameter(item.Key.ToString(), item.Value.ToString());
                listRP.Add(reportParam);
            }

            this.reportViewer1.LocalReport.SetParameters(listRP);

            // 子报表数据关联
            this.reportViewer1.LocalReport.SubreportProcessing += new Microsoft.Reporting.WinForms.SubreportProcessingEventHandler(this.SubreportProcessingEventHandler);
            this.reportViewer1.ShowExportButton = false;
            this.reportViewer1.RefreshReport();
        }

        /// <summary>
        /// 根据配置参数和统计数据外加结算区间来设置主报表参数
        /// </summary>
        /// <param name="ht">参数哈希表</param>
        /// <param name="dt">统计数据集</param>
        private void GetMainReportParameters(Hashtable ht, DataTable dt)
        {
            // 用户信息
            string 公司名称 = 主界面.COMM.ConfigModul.GetUserConfiguration("公司名称");
            string 客户名称 = "";
            string 租赁类型 = "";
            string 项目地址 = "";
            string 起始日期 = "";
            string 截止日期 = "";
            string 联系人 = "";
            string 联系电话 = "";
            联系人 = 主界面.COMM.ConfigModul.GetUserConfiguration("联系人");  // 制表人
            联系电话 = 主界面.COMM.ConfigModul.GetUserConfiguration("联系电话");  // 制表人

            // 选择对象具体信息
            if (dt.Rows.Count > 0)
            {
                // Customer, type, address and dates come from the first row only. With an empty
                // table they stay empty strings, while the three configuration values are still
                // filled. The company name fills both rp_公司名称 and rp_制表单位.
                DataRow dr = dt.Rows[0];
                if (dr["客户名称"] != System.DBNull.Value) 客户名称 = dr["客户名称"].ToString();
                if (dr["租赁类型"] != System.DBNull.Value) 租赁类型 = dr["租赁类型"].ToString();
                if (dr["项目地址"] != System.DBNull.Value) 项目地址 = dr["项目地址"].ToString();
                // Dates from the row are written as four-digit year, month and day, separated by
                // hyphens.
                if (dr["起始日期"] != System.DBNull.Value) 起始日期 = Convert.ToDateTime(dr["起始日期"]).ToString("yyyy-MM-dd");
                if (dr["截止日期"] != System.DBNull.Value) 截止日期 = Convert.ToDateTime(dr["截止日期"]).ToString("yyyy-MM-dd");

                // When the contract's settlement interval has elements, it overrides the row's
                // dates: element 0 becomes the start and element 1 the end.
                ArrayList arr查询日期区间 = myDB.报表操作_取当前合同结算区间();
                if (arr查询日期区间 != null && arr查询日期区间.Count > 0)
                    起始日期 = arr查询日期区间[0].ToString();
                if (arr查询日期区间 != null && arr查询日期区间.Count > 0)
                    截止日期 = arr查询日期区间[1].ToString();
            }

            ht.Add("rp_公司名称", 公司名称);
            ht.Add("rp_客户名称", 客户名称);
            ht.Add("rp_租赁类型", 租赁类型);
            ht.Add("rp_项目地址", 项目地址);
            ht.Add("rp_结算日期_起点", 起始日期);
            ht.Add("rp_结算日期_终点", 截止日期);
            ht.Add("rp_制表单位", 公司名称);
            ht.Add("rp_联系人", 联系人);
            ht.Add("rp_联系电话", 联系电话);
        }

        /// <summary>
        /// 子报表数据集处理
        /// </summary>
        /// <remarks>
        /// 使用数据库中的计算单/结算单页面中的数据来生成或者处理合同的结算单内容
        /// </remarks>
        private void SubreportProcessingEventHandler(object sender, Microsoft.Reporting.WinForms.SubreportProcessingEventArgs e)
        {
            // This runs for each subreport instance the report processes and queries all three
            // tables each time. Every subreport receives all three sources under the names its
            // .rdlc expects.
            string strSql2 = "报表_材料租赁简明计算单II";
            string strSql3 = "报表_材料租赁简明结算单III";
            string strSql4 = "报表_材料租赁简明计算单IV";

            DataSet ds计算单I = new DataSet();
            DataTable dt租用部分 = myDB.GetDataTableBySql(ds计算单I, strSql2);
            DataTable dt退还部分 = myDB.GetDataTableBySql(ds计算单I, strSql3);
            DataTable dt结算部分 = myDB.GetDataTableBySql(ds计算单I, strSql4);

            // 子报表数据源
            e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DataSet2", dt租用部分));
            e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DataSet3", dt退还部分));
            e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DataSet4", dt结算部分));
        }

        private void Form报表_账目结算_表3_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the local report is disposed when the form closes. The designer Dispose below
            // handles the container-owned components.
            this.reportViewer1.LocalReport.Dispose();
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
        /// The designer binds DataSet1 to a binding source over the typed dataset and sets the
        /// embedded resource. Load keeps the resource but clears and replaces that data source.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.报表_材料租赁简明结算单IBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.建筑材料租赁DataSet5 = new 主界面.建筑材料租赁DataSet5();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.报表_材料租赁简明结算单ITableAdapter = new 主界面.建筑材料租赁DataSet5TableAdapters.报表_材料租赁简明结算单ITableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租赁简明结算单IBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet5)).BeginInit();
            this.SuspendLayout();
            this.报表_材料租赁简明结算单IBindingSource.DataMember = "报表_材料租赁简明结算单I";
            this.报表_材料租赁简明结算单IBindingSource.DataSource = this.建筑材料租赁DataSet5;
            this.建筑材料租赁DataSet5.DataSetName = "建筑材料租赁DataSet5";
            this.建筑材料租赁DataSet5.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.报表_材料租赁简明结算单IBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表.Report_表3.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(832, 418);
            this.reportViewer1.TabIndex = 0;
            this.报表_材料租赁简明结算单ITableAdapter.ClearBeforeFill = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 418);
            this.Controls.Add(this.reportViewer1);
            this.Name = "Form报表_账目结算_表3";
            this.Text = "Form报表_材料租赁简明结算单";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form报表_账目结算_表3_FormClosing);
            this.Load += new System.EventHandler(this.Form报表_账目结算_表3_Load);
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租赁简明结算单IBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet5)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
