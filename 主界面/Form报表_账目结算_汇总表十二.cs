/*
 * Shows and exports the all-customer rental summary statistics report (表十二). Load replaces the
 * source bound in InitializeComponent with a fresh 报表_材料租赁汇总统计表十 table under DataSet1. It sets
 * header parameters from user configuration and from the StartDate and EndDate fields. The caller
 * must assign myDB, and both date fields for the header period, before the form loads. 输出Excel表
 * renders what the viewer then holds to a fixed file and opens it.
 */
namespace 主界面
{
    using Microsoft.Reporting.WinForms;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using 主界面.COMM;

    public class Form报表_账目结算_汇总表十二 : Form
    {
        private IContainer components = null;
        public 主界面.DALayer.Database myDB { get { return _mydb; } set { _mydb = value; } }
        private 主界面.DALayer.Database _mydb = null;
        /// <summary>
        /// These values go to the report unchanged as the settlement period bounds. They are not
        /// parsed or checked, and they stay empty unless the caller sets them before Load.
        /// </summary>
        public string StartDate = "";
        public string EndDate = "";

        private ReportViewer reportViewer1;
        private BindingSource 报表_材料租赁汇总统计表十BindingSource;
        private 建筑材料租赁DataSet10 建筑材料租赁DataSet10;
        private 主界面.建筑材料租赁DataSet10TableAdapters.报表_材料租赁汇总统计表十TableAdapter 报表_材料租赁汇总统计表十TableAdapter;
        
    
        public Form报表_账目结算_汇总表十二()
        {
            InitializeComponent();
        }

        public void Form报表_账目结算_汇总表十二_Load(object sender, EventArgs e)
        {
            string recordname = "报表_材料租赁汇总统计表十";

            // Removes the BindingSource entry added in InitializeComponent, so only the DataTable
            // is bound under DataSet1.
            reportViewer1.LocalReport.DataSources.Clear();

            DataSet ds1 = new DataSet();
            string ds1name="DataSet1";
            DataTable dt1 = myDB.GetDataTableBySql(ds1, recordname);
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource(ds1name, dt1));


            Hashtable ht = new Hashtable();
            GetMainReportParameters(ht, dt1);

            List<ReportParameter> paralist = new List<ReportParameter>();
            // Every hashtable entry becomes a string report parameter, and a name the report does
            // not define makes SetParameters throw.
            foreach (DictionaryEntry item in ht)
            {
                ReportParameter para = new ReportParameter(item.Key.ToString(), item.Value.ToString());
                paralist.Add(para);
            }
            reportViewer1.LocalReport.SetParameters(paralist);
            reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(this.SubreportProcessingEventHandler);
            reportViewer1.ShowExportButton = false;
            this.reportViewer1.RefreshReport();
        }

        private void GetMainReportParameters(Hashtable ht, DataTable dt)
        {     
            string 公司名称 = ConfigModul.GetConfiguration("公司名称");
            
            string 联系人 = ConfigModul.GetConfiguration("联系人");
            
            string 联系电话 = ConfigModul.GetConfiguration("联系电话");
            

            string username = ConfigModul.GetUserConfiguration("公司名称");
            
            string who = ConfigModul.GetUserConfiguration("联系人");
            
            string tel = ConfigModul.GetUserConfiguration("联系电话");
           

            // Only the user-configuration values and the two date fields reach the report. The
            // company name is sent as rp_公司名称.
            ht.Add("rp_公司名称", username);

            ht.Add("rp_结算日期_起点", StartDate);
            ht.Add("rp_结算日期_终点", EndDate);
            ht.Add("rp_联系人", who);
            ht.Add("rp_联系电话", tel);
        }

        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
        }

        public void Form报表_账目结算_汇总表十二_FormClosing(object sender, FormClosingEventArgs e)
        {
            reportViewer1.Dispose();
        }

        public void 输出Excel表()
        {
            // SimplePageHeaders puts the report page header into the Excel page header rather than
            // into worksheet cells.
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
            // The output name is fixed, so each export overwrites the previous one through
            // FileMode.Create. Process.Start then opens the file with the associated application.
            string localName = Application.StartupPath + "\\Excel输出表\\全部客户月结算汇总表." + extension;
            FileStream fs = new FileStream(localName, FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
            Process.Start(localName);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ReportDataSource reportDataSource1 = new ReportDataSource();
            this.报表_材料租赁汇总统计表十BindingSource = new BindingSource(this.components);
            this.建筑材料租赁DataSet10 = new 建筑材料租赁DataSet10();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.报表_材料租赁汇总统计表十TableAdapter = new 主界面.建筑材料租赁DataSet10TableAdapters.报表_材料租赁汇总统计表十TableAdapter();
            ((ISupportInitialize)(this.报表_材料租赁汇总统计表十BindingSource)).BeginInit();
            ((ISupportInitialize)(this.建筑材料租赁DataSet10)).BeginInit();
            base.SuspendLayout();
            this.报表_材料租赁汇总统计表十BindingSource.DataMember = "报表_材料租赁汇总统计表十";
            this.报表_材料租赁汇总统计表十BindingSource.DataSource = this.建筑材料租赁DataSet10;
            this.建筑材料租赁DataSet10.DataSetName = "建筑材料租赁DataSet10";
            this.建筑材料租赁DataSet10.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            this.reportViewer1.Dock = DockStyle.Fill;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.报表_材料租赁汇总统计表十BindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表.Report_表十二.rdlc";
            this.reportViewer1.Location = new Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new Size(832, 466);
            this.reportViewer1.TabIndex = 0;
            this.报表_材料租赁汇总统计表十TableAdapter.ClearBeforeFill = true;
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(832, 466);
            base.Controls.Add(this.reportViewer1);
            base.Name = "Form报表_账目结算_汇总表十二";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "报表_账目结算_汇总表十二";
            base.FormClosing += new FormClosingEventHandler(this.Form报表_账目结算_汇总表十二_FormClosing);
            base.Load += new EventHandler(this.Form报表_账目结算_汇总表十二_Load);
            ((ISupportInitialize)(this.报表_材料租赁汇总统计表十BindingSource)).EndInit();
            ((ISupportInitialize)(this.建筑材料租赁DataSet10)).EndInit();
            base.ResumeLayout(false);
        }
    }
}
