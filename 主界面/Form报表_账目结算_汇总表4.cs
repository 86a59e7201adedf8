/*
 * Shows a rental settlement summary report in a ReportViewer, using the embedded RDLC "Report_表4".
 * The caller must set myDB before the form loads. Load queries myDB for the main table, builds the
 * header parameters from its first row plus user configuration, and hooks subreport processing.
 * Each subreport request runs a second query and supplies its result as DataSet4. 输出Excel表 renders
 * the loaded report to Excel, saves it under the startup folder and opens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using 主界面.COMM;


namespace 主界面
{
    public class Form报表_账目结算_汇总表4 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ReportViewer reportViewer1;
        private BindingSource 报表_材料租赁汇总结算单IBindingSource;
        private 建筑材料租赁DataSet6 建筑材料租赁DataSet6;
        private 主界面.建筑材料租赁DataSet6TableAdapters.报表_材料租赁汇总结算单ITableAdapter 报表_材料租赁汇总结算单ITableAdapter;

        /// <summary>
        /// Stays null until the caller assigns myDB, yet Load, GetMainReportParameters and the
        /// subreport handler all dereference it.
        /// </summary>
        private DALayer.Database _mydb = null;

        public DALayer.Database myDB
        {
            set { this._mydb = value; }
            get { return this._mydb; }
        } 
        public Form报表_账目结算_汇总表4()
        {
            InitializeComponent();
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
        /// The designer binds DataSet1 to the typed dataset through the binding source. Load clears
        /// that binding and adds a queried table, so this file never fills the typed dataset or
        /// uses the table adapter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ReportDataSource reportDataSource1 = new ReportDataSource();
            this.reportViewer1 = new ReportViewer();
            this.建筑材料租赁DataSet6 = new 建筑材料租赁DataSet6();
            this.报表_材料租赁汇总结算单IBindingSource = new BindingSource(this.components);
            this.报表_材料租赁汇总结算单ITableAdapter = new 主界面.建筑材料租赁DataSet6TableAdapters.报表_材料租赁汇总结算单ITableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租赁汇总结算单IBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = DockStyle.Fill;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.报表_材料租赁汇总结算单IBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表.Report_表4.rdlc";
            this.reportViewer1.Location = new Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new Size(723, 388);
            this.reportViewer1.TabIndex = 0;
            // 
            // 建筑材料租赁DataSet6
            // 
            this.建筑材料租赁DataSet6.DataSetName = "建筑材料租赁DataSet6";
            this.建筑材料租赁DataSet6.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // 报表_材料租赁汇总结算单IBindingSource
            // 
            this.报表_材料租赁汇总结算单IBindingSource.DataMember = "报表_材料租赁汇总结算单I";
            this.报表_材料租赁汇总结算单IBindingSource.DataSource = this.建筑材料租赁DataSet6;
            // 
            // 报表_材料租赁汇总结算单ITableAdapter
            // 
            this.报表_材料租赁汇总结算单ITableAdapter.ClearBeforeFill = true;
            // 
            // Form报表_账目结算_汇总表4
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(723, 388);
            this.Controls.Add(this.reportViewer1);
            this.Name = "Form报表_账目结算_汇总表4";
            this.Text = "报表_账目结算_汇总表4";
            this.FormClosing += new FormClosingEventHandler(this.Form报表_账目结算_汇总表4_FormClosing);
            this.Load += new EventHandler(this.Form报表_账目结算_汇总表4_Load);
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租赁汇总结算单IBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        public void Form报表_账目结算_汇总表4_Load(object sender, EventArgs e)
        {
            string sql = "报表_材料租赁汇总结算单I";

            // Clearing drops the designer-added DataSet1, so the queried table can be added under
            // the same name without a duplicate.
            this.reportViewer1.LocalReport.DataSources.Clear();
            DataSet ds = new DataSet();
            string dsname = "DataSet1";
            // The resulting table feeds both the report body and the header parameters.
            DataTable tb = myDB.GetDataTableBySql(ds, sql);
            this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource(dsname, tb));

            #region 主报表参数
            Hashtable ht = new Hashtable();
            GetMainReportParameters(ht, tb);
            List<ReportParameter> listParas = new List<ReportParameter>();  
            ReportParameter rp;      
            // Each value is added through ToString, and all of them are strings, possibly empty.
            // Order does not matter because report parameters match by name.
            foreach (DictionaryEntry k in ht)
            {
                rp = new ReportParameter(k.Key.ToString(), k.Value.ToString());
                listParas.Add(rp);
            }
            this.reportViewer1.LocalReport.SetParameters(listParas);        
            #endregion
           
            // The handler is attached before RefreshReport, so the subreports rendered by that
            // refresh get their data.
            this.reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler);
            this.reportViewer1.ShowExportButton = false;
            this.reportViewer1.RefreshReport();
        }

        //把报表参数放在HashTable中
        private void GetMainReportParameters(Hashtable ht, DataTable dt)
        {
            string 公司名称 = ConfigModul.GetUserConfiguration("公司名称");
            string 合同客户名称 = "";
            string 合同租赁类型 = "";
            string 合同项目地址 = "";
            string 合同起始日期 = "";
            string 合同截止日期 = "";
            string 联系人 = "";
            string 联系电话 = "";
           

            联系人 = ConfigModul.GetUserConfiguration("联系人");
            联系电话 = ConfigModul.GetUserConfiguration("联系电话");

            // With no rows, the customer and date fields stay empty strings, while company,
            // contact and phone still come from configuration.
            if (dt.Rows.Count > 0)
            {
                DataRow rowTemp = dt.Rows[0];
                if (rowTemp["客户名称"] != System.DBNull.Value) 合同客户名称 = rowTemp["客户名称"].ToString();
                if (rowTemp["租赁类型"] != System.DBNull.Value) 合同租赁类型 = rowTemp["租赁类型"].ToString();
                if (rowTemp["项目地址"] != System.DBNull.Value) 合同项目地址 = rowTemp["项目地址"].ToString();
                if (rowTemp["起始日期"] != System.DBNull.Value) 合同起始日期 = Convert.ToDateTime(rowTemp["起始日期"]).ToString("yyyy-MM-dd");
                if (rowTemp["截止日期"] != System.DBNull.Value) 合同截止日期 = Convert.ToDateTime(rowTemp["截止日期"]).ToString("yyyy-MM-dd");

                // A non-empty settlement interval from myDB replaces the contract dates, with
                // element 0 as the start and element 1 as the end.
                ArrayList ar = myDB.报表操作_取当前合同结算区间();
                if (ar != null && ar.Count > 0) 合同起始日期 = ar[0].ToString();
                if (ar != null && ar.Count > 0) 合同截止日期 = ar[1].ToString();
            }

            ht.Add("rp_公司名称", 公司名称);
            ht.Add("rp_客户名称", 合同客户名称);
            ht.Add("rp_租赁类型", 合同租赁类型);
            ht.Add("rp_项目地址", 合同项目地址);
            ht.Add("rp_结算日期_起点", 合同起始日期);
            ht.Add("rp_结算日期_终点", 合同截止日期);

            // The company name fills both the company and the issuing-unit parameters.
            ht.Add("rp_制表单位", 公司名称);
            ht.Add("rp_联系人", 联系人);
            ht.Add("rp_联系电话", 联系电话);
        }
        
        //处理子报表
        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
            // Every subreport request gets this same table, whichever subreport asks. The name
            // must match the dataset name inside the RDLC.
            string dsname = "DataSet4";
            string sql = "报表_材料租赁简明计算单IV";

            DataSet ds = new DataSet();
            DataTable tb = myDB.GetDataTableBySql(ds, sql);
            e.DataSources.Add(new ReportDataSource(dsname, tb));
        }

        public void Form报表_账目结算_汇总表4_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.reportViewer1.Dispose();
        }

        public void 输出Excel表()
        {
            Warning[] warnings;
            string[] streams;
            string mimeType;
            string encoding;
            string extension;
            // Renders the report as currently loaded, parameters included, and the renderer's
            // extension decides the file suffix.
            byte[] bytes = this.reportViewer1.LocalReport.Render("Excel", null, out mimeType,out encoding, out extension, out streams, out warnings);


            string path = Application.StartupPath + "\\Excel输出表";

            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            // The file name is fixed, and FileMode.Create overwrites the previous export each
            // time.
            string localName = Application.StartupPath + "\\Excel输出表\\报表_账目结算汇总表4." + extension;
            
            System.IO.FileStream stream = new System.IO.FileStream(localName, 
                System.IO.FileMode.Create);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            // Opens the saved file with the program associated with its extension.
            System.Diagnostics.Process.Start(localName);
        }
    }
}
