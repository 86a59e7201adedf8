/*
 * Shows and exports the rental settlement summary (表7). Load replaces the data source bound in
 * InitializeComponent with a fresh 报表_材料租赁汇总结算单I table. It then builds header parameters from that
 * table's first row and from user configuration, and hooks a handler that gives two more tables to
 * any subreport being rendered. 输出Excel表 renders what the viewer currently holds, so it relies on
 * Load having bound the data and parameters. myDB must be assigned before the form is shown.
 */
namespace 主界面
{
    using Microsoft.Reporting.WinForms;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using 主界面.COMM;
    using System.Diagnostics;

    public class Form报表_账目结算_汇总表7 : Form
    {
        private ReportViewer reportViewer1;
        private BindingSource 报表_材料租赁汇总结算单IBindingSource;
        private 建筑材料租赁DataSet6 建筑材料租赁DataSet6;
        private 主界面.建筑材料租赁DataSet6TableAdapters.报表_材料租赁汇总结算单ITableAdapter 报表_材料租赁汇总结算单ITableAdapter;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DataSet1 is first bound to a BindingSource over the typed dataset. Load clears that
        /// binding and substitutes a DataTable under the same name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ReportDataSource reportDataSource1 = new ReportDataSource();
            this.报表_材料租赁汇总结算单IBindingSource = new BindingSource(this.components);
            this.建筑材料租赁DataSet6 = new 建筑材料租赁DataSet6();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.报表_材料租赁汇总结算单ITableAdapter = new 主界面.建筑材料租赁DataSet6TableAdapters.报表_材料租赁汇总结算单ITableAdapter();
            ((ISupportInitialize)(this.报表_材料租赁汇总结算单IBindingSource)).BeginInit();
            ((ISupportInitialize)(this.建筑材料租赁DataSet6)).BeginInit();
            base.SuspendLayout();
            this.报表_材料租赁汇总结算单IBindingSource.DataMember = "报表_材料租赁汇总结算单I";
            this.报表_材料租赁汇总结算单IBindingSource.DataSource = this.建筑材料租赁DataSet6;
            this.建筑材料租赁DataSet6.DataSetName = "建筑材料租赁DataSet6";
            this.建筑材料租赁DataSet6.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            this.reportViewer1.Dock = DockStyle.Fill;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.报表_材料租赁汇总结算单IBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表.Report_表7.rdlc";
            this.reportViewer1.Location = new Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new Size(723, 388);
            this.reportViewer1.TabIndex = 0;
            this.报表_材料租赁汇总结算单ITableAdapter.ClearBeforeFill = true;
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(723, 388);
            base.Controls.Add(this.reportViewer1);
            base.Name = "Form报表_账目结算_汇总表7";
            this.Text = "报表_账目结算_汇总表7";
            base.FormClosing += new FormClosingEventHandler(this.Form报表_账目结算_汇总表7_FormClosing);
            base.Load += new EventHandler(this.Form报表_账目结算_汇总表7_Load);
            ((ISupportInitialize)(this.报表_材料租赁汇总结算单IBindingSource)).EndInit();
            ((ISupportInitialize)(this.建筑材料租赁DataSet6)).EndInit();
            base.ResumeLayout(false);
        }

        public DALayer.Database myDB { get { return _mydb; } set { _mydb = value; } }
        private IContainer components = null;
        private DALayer.Database _mydb = null;

        public Form报表_账目结算_汇总表7()
        {
            InitializeComponent();
        }

        public void Form报表_账目结算_汇总表7_Load(object sender, EventArgs e)
        {
            string recordname = "报表_材料租赁汇总结算单I";

            // Clearing first removes the BindingSource entry; otherwise two sources would share
            // the name DataSet1.
            reportViewer1.LocalReport.DataSources.Clear();

            DataSet ds1 = new DataSet();
            string ds1name = "DataSet1";
            DataTable dt1 = myDB.GetDataTableBySql(ds1, recordname);
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource(ds1name, dt1));


            Hashtable ht = new Hashtable();
            GetMainReportParameters(ht, dt1);

            List<ReportParameter> paralist = new List<ReportParameter>();
            foreach (DictionaryEntry item in ht)
            {
                ReportParameter para = new ReportParameter(item.Key.ToString(), item.Value.ToString());
                paralist.Add(para);
            }
            reportViewer1.LocalReport.SetParameters(paralist);
           
            // The handler runs once for each subreport instance during rendering.
            reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(this.SubreportProcessingEventHandler);
            reportViewer1.ShowExportButton = false;
            this.reportViewer1.RefreshReport();
        }

        private void GetMainReportParameters(Hashtable ht,DataTable dt)
        {
            string 公司名称 = ConfigModul.GetUserConfiguration("公司名称");
            string 客户名称 = "";
            string 租赁类型 = "";
            string 项目地址 = "";
            string 起始日期 = "";
            string 截止日期 = "";
            string 制表单位 = "示例建材租赁管理软件";
            string 联系人 = "";
            string 联系电话 = "";


            联系人 = ConfigModul.GetUserConfiguration("联系人");
            联系电话 = ConfigModul.GetUserConfiguration("联系电话");

            // Header fields come from the first row only, and with no rows every field stays
            // empty. Dates are reformatted as year-month-day with hyphens, and Convert.ToDateTime
            // throws if a non-null value is not a date.
            if (dt.Rows.Count > 0)
            {
                DataRow dr1 = dt.Rows[0];
                if (dr1["客户名称"] != DBNull.Value) 客户名称 = dr1["客户名称"].ToString();
                if (dr1["租赁类型"] != DBNull.Value) 租赁类型 = dr1["租赁类型"].ToString();
                if (dr1["项目地址"] != DBNull.Value) 项目地址 = dr1["项目地址"].ToString();
                if (dr1["起始日期"] != DBNull.Value) 起始日期 = Convert.ToDateTime(dr1["起始日期"]).ToString("yyyy-MM-dd");
                if (dr1["截止日期"] != DBNull.Value) 截止日期 = Convert.ToDateTime(dr1["截止日期"]).ToString("yyyy-MM-dd"); 
            }

            ht.Add("rp_公司名称", 公司名称);
            ht.Add("rp_客户名称", 客户名称);
            ht.Add("rp_租赁类型", 租赁类型);
            ht.Add("rp_项目地址", 项目地址);
            ht.Add("rp_结算日期_起点", 起始日期);
            ht.Add("rp_结算日期_终点", 截止日期);
            // rp_制表单位 receives the configured company name, the same value as rp_公司名称.
            ht.Add("rp_制表单位", 公司名称);
            ht.Add("rp_联系人", 联系人);
            ht.Add("rp_联系电话", 联系电话);
        }

        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
            // Each subreport call queries both tables again and adds both. A subreport binds only
            // the one whose name, DataSet4 or DataSet7, matches a dataset in its own definition.
            string dsname = "DataSet4";
            string recordname = "报表_材料租赁简明计算单IV";
            string dsname1 = "DataSet7";
            string recordname1 = "报表_材料租赁月汇总_表七_1";
            DataSet ds = new DataSet();
            DataTable dt = myDB.GetDataTableBySql(ds, recordname);

            DataSet ds1 = new DataSet();
            DataTable dt1 = myDB.GetDataTableBySql(ds1, recordname1);

            e.DataSources.Add(new ReportDataSource(dsname, dt));
            e.DataSources.Add(new ReportDataSource(dsname1, dt1));
        }

        public void Form报表_账目结算_汇总表7_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.reportViewer1.Dispose();
        }

        public  void 输出Excel表()
        {
            // SimplePageHeaders makes the Excel renderer put the report's page header into the
            // worksheet page header instead of the cell grid.
            string deviceInfo = "<DeviceInfo><SimplePageHeaders>True</SimplePageHeaders></DeviceInfo>";
            Warning[] warnings;
            string[] streamIds;
            string mimeType;
            string encoding;
            string extension;
            byte[] bytes = this.reportViewer1.LocalReport.Render("Excel", deviceInfo, out mimeType, out encoding, out extension, out streamIds, out warnings);
            string path = Application.StartupPath + "\\Excel输出表";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // The renderer supplies the extension. FileMode.Create overwrites any earlier export
            // at this path, and Process.Start then opens the file with the application associated
            // with that extension.
            string localName = Application.StartupPath + "\\Excel输出表\\报表_账目结算汇总表7."+extension;
            FileStream fs = new FileStream(localName, FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
            Process.Start(localName);
           
        }
    }
}
