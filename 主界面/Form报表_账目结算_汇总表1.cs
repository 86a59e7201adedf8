/*
 * Shows a settlement summary report in a ReportViewer and can export it to Excel. On Load, the
 * main report's data, its parameters and its subreport data all come from queries through myDB.
 * GetMainReportParameters supplies the parameter values: the first data row gives the client
 * fields, and user configuration gives the company fields. 输出Excel表 renders whatever Load has
 * bound, so it relies on Load having run first.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Reporting.WinForms;
using 主界面.COMM;


namespace 主界面
{
    public partial class Form报表_账目结算_汇总表1 : Form
    {
        private BindingSource 报表_材料租赁汇总结算单IBindingSource;
        private 建筑材料租赁DataSet6 建筑材料租赁DataSet6;
        private 建筑材料租赁DataSet6TableAdapters.报表_材料租赁汇总结算单ITableAdapter 报表_材料租赁汇总结算单ITableAdapter;

        /// <summary>
        /// Must be set before the form loads, because both Load and the subreport handler query
        /// through it.
        /// </summary>
        private 主界面.DALayer.Database _mydb = null;
        public 主界面.DALayer.Database myDB
        {
            set { _mydb = value; }
            get { return _mydb; }
        }
        public Form报表_账目结算_汇总表1()
        {
            InitializeComponent();
        }

        public void Form报表_账目结算_汇总表1_Load(object sender, EventArgs e)
        {
            string sql = "报表_材料租赁汇总结算单I";

            // Removes the designer-added source bound to the BindingSource, so the report reads
            // only the DataTable added under the same name "DataSet1" below.
            this.reportViewer1.LocalReport.DataSources.Clear();
            DataSet 结算单DataSet = new DataSet();
            string dataSourceName = "DataSet1";
            DataTable 结算单DgtTable = myDB.GetDataTableBySql(结算单DataSet, sql);
            this.reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource(dataSourceName, 结算单DgtTable));

            //添加参数
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            // Fills ht with nine "rp_" keys; Hashtable.Add would throw on a repeated key.
            GetMainReportParameters(ht, 结算单DgtTable); //传递参数

            List<ReportParameter> paras = new List<ReportParameter>();
            ReportParameter para;
            foreach (System.Collections.DictionaryEntry de in ht)
            {
                // SetParameters matches parameters by name, so Hashtable's unordered enumeration
                // does not matter.
                para = new ReportParameter(de.Key.ToString(), de.Value.ToString());
                paras.Add(para);
            }
            this.reportViewer1.LocalReport.SetParameters(paras);

            // Subscribed before RefreshReport so the first render can already supply subreport
            // data.
            this.reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(this.SubreportProcessingEventHandler);
            this.reportViewer1.ShowExportButton = false;
            this.reportViewer1.RefreshReport();
        }

        /// <summary>
        /// Uses only row 0 of dt. With an empty table, or a DBNull column, that parameter stays "",
        /// so the report still renders with blank client and date fields.
        /// </summary>
        private void GetMainReportParameters(System.Collections.Hashtable ht, DataTable dt)
        {
            //传递软件中预设的参数，主要是报表中的单位名称、制表单位等
            string sCompany = ConfigModul.GetUserConfiguration("公司名称");
            string sClient = "";
            string sRent = "";
            string sProject = "";
            string sBeginDate = "";
            string sEndDate = "";

            string sMaker = "";
            string sTel = "";
            
            sMaker = ConfigModul.GetUserConfiguration("联系人");
            sTel = ConfigModul.GetUserConfiguration("联系电话");

            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                if (dr["客户名称"] != DBNull.Value) sClient = dr["客户名称"].ToString();
                if (dr["租赁类型"] != DBNull.Value) sRent = dr["租赁类型"].ToString();
                if (dr["项目地址"] != DBNull.Value) sProject = dr["项目地址"].ToString();
                // Dates are reduced to the "yyyy-MM-dd" text form, dropping any time part.
                if (dr["起始日期"] != DBNull.Value) sBeginDate = Convert.ToDateTime(dr["起始日期"]).ToString("yyyy-MM-dd");
                if (dr["截止日期"] != DBNull.Value) sEndDate = Convert.ToDateTime(dr["截止日期"]).ToString("yyyy-MM-dd");
            }

            ht.Add("rp_公司名称", sCompany);
            ht.Add("rp_客户名称", sClient);
            ht.Add("rp_租赁类型", sRent);
            ht.Add("rp_项目地址", sProject);
            ht.Add("rp_结算日期_起点", sBeginDate);
            ht.Add("rp_结算日期_终点", sEndDate);
            // The preparing unit gets the same configured company name as rp_公司名称.
            ht.Add("rp_制表单位", sCompany);
            ht.Add("rp_联系人", sMaker);
            ht.Add("rp_联系电话", sTel);
        }

        /// <summary>
        /// Runs on every subreport processing event and re-queries each time; whichever subreport
        /// asks gets the same table under "DataSet4".
        /// </summary>
        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
            string sql = "报表_材料租赁简明计算单IV";
            string dataSourceName = "DataSet4";
            DataSet dSet = new DataSet();
            DataTable table = myDB.GetDataTableBySql(dSet, sql);
            e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource(dataSourceName, table));
        }

        public void Form报表_账目结算_汇总表1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the viewer on every close attempt, even if another handler later cancels
            // the close.
            reportViewer1.Dispose();
        }

        public void 输出Excel表()
        {

            // SimplePageHeaders puts page headers into the Excel sheet cells.
            string deviceInfo = "<DeviceInfo><SimplePageHeaders>True</SimplePageHeaders></DeviceInfo>";

            Warning[] warnings;
            string[] streamids;
            string mimeType;
            string encoding;
            string filenameExtension;

            byte[] bytes = reportViewer1.LocalReport.Render("Excel",
                                                            deviceInfo,
                                                            out mimeType,
                                                            out encoding,
                                                            out filenameExtension,
                                                            out streamids,
                                                            out warnings);
            // The folder is created on first export under the program's startup folder.
            string filepath = Application.StartupPath + "\\Excel输出表";
            if (!System.IO.Directory.Exists(filepath))
            {
                System.IO.Directory.CreateDirectory(filepath);
            }
            string filename = filepath + "\\账目结算_汇总表1." + filenameExtension;
            // FileMode.Create overwrites the previous export, so each export replaces the single
            // file 账目结算_汇总表1 with the extension the renderer returns.
            System.IO.FileStream fstream = new System.IO.FileStream(filename
                                                                ,System.IO.FileMode.Create
                                                                );
            fstream.Write(bytes, 0, bytes.Length);
            fstream.Close(); 
            // Opens the file with whatever program the shell associates with that extension.
            System.Diagnostics.Process.Start(filename);
        }
    }
}
