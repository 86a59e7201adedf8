/*
 * Shows a rental settlement report in a ReportViewer and fills it with data fetched through myDB.
 * On Load, the designer-bound data source is swapped for a table fetched by passing a caption
 * string to myDB. Report parameters are then built from user configuration and that table's first
 * row. A subreport handler is hooked up before the report is refreshed. The subreport handler
 * fetches three further tables each time it runs. myDB must be assigned before the form loads,
 * because every data step calls it without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using 主界面.DALayer;
using 主界面.COMM;

namespace 主界面
{
    public partial class Form报表_账目结算_表5 : Form
    {
        private Database _mydb = null;
        public Database myDB
        {
            get { return _mydb; }
            set { _mydb = value; }
        }
        public Form报表_账目结算_表5()
        {
            InitializeComponent();
        }

        private void Form报表_账目结算_表5_Load(object sender, EventArgs e)
        {

            string SubReportCaption清单 = "报表_材料租赁简明结算单I";

            // Clearing drops the designer-added "DataSet1" source that points at the typed
            // DataSet, so the only "DataSet1" left is the table from myDB.
            this.reportViewer1.LocalReport.DataSources.Clear();
            DataSet rptDataSet = new DataSet();
            System.Data.DataTable dt = myDB.GetDataTableBySql(rptDataSet, SubReportCaption清单);

            ReportDataSource rds = new ReportDataSource("DataSet1", dt);
            this.reportViewer1.LocalReport.DataSources.Add(rds);
            主界面.COMM.DebugToFile.PrintDataTable(SubReportCaption清单, dt);

            Hashtable ht = new Hashtable();
            // Hashtable.Add throws on a repeated key, so GetMainReportParameters must add each
            // parameter name only once.
            GetMainReportParameters(ht, dt);
            //设置中文指标名称
            List<ReportParameter> ReportParaList = new List<ReportParameter>();
            ReportParameter paratemp;
            // Hashtable enumeration order is not defined, but SetParameters matches parameters by
            // name, so the order does not matter.
            foreach (DictionaryEntry de in ht)
            {
                paratemp = new ReportParameter(de.Key.ToString(), de.Value.ToString());
                ReportParaList.Add(paratemp);
            }
            this.reportViewer1.LocalReport.SetParameters(ReportParaList);




            // The handler is attached before RefreshReport so that it is in place when subreports
            // are rendered.
            this.reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler);




            reportViewer1.ShowExportButton = false;
            this.reportViewer1.RefreshReport();
        }

        private void GetMainReportParameters(Hashtable ht, System.Data.DataTable dt)
        {

            string reportTitle = COMM.ConfigModul.GetUserConfiguration("公司名称");

            string 客户名称;
            string 租赁类型;
            string 项目地址;
            string 起始日期_查询;
            string 截止日期_查询;
            string 联系人;
            string 联系电话;

            客户名称 = "";
            租赁类型 = "";
            项目地址 = "";
            起始日期_查询 = "";
            截止日期_查询 = "";

            联系人 = "";
            联系电话 = "";

            联系人 = COMM.ConfigModul.GetUserConfiguration("联系人");
            联系电话 = COMM.ConfigModul.GetUserConfiguration("联系电话");

            // If the table is empty, customer, lease type, address and both dates stay as empty
            // strings.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                if (dr["客户名称"] != DBNull.Value) 客户名称 = dr["客户名称"].ToString();
                if (dr["租赁类型"] != DBNull.Value) 租赁类型 = dr["租赁类型"].ToString();
                if (dr["项目地址"] != DBNull.Value) 项目地址 = dr["项目地址"].ToString();
                // Dates from the row are formatted as yyyy-MM-dd.
                if (dr["起始日期"] != DBNull.Value) 起始日期_查询 = Convert.ToDateTime(dr["起始日期"]).ToString("yyyy-MM-dd");
                if (dr["截止日期"] != DBNull.Value) 截止日期_查询 = Convert.ToDateTime(dr["截止日期"]).ToString("yyyy-MM-dd");


                // When this list has items, its first two entries replace the row's start and end
                // dates, so the row's dates are only a fallback.
                ArrayList ar = myDB.报表操作_取当前合同结算区间();
                if (ar != null && ar.Count > 0) 起始日期_查询 = ar[0].ToString();
                if (ar != null && ar.Count > 0) 截止日期_查询 = ar[1].ToString();
            }

            ht.Add("rp_公司名称", reportTitle);

            ht.Add("rp_客户名称", 客户名称);
            ht.Add("rp_租赁类型", 租赁类型);
            ht.Add("rp_项目地址", 项目地址);
            ht.Add("rp_结算日期_起点", 起始日期_查询);
            ht.Add("rp_结算日期_终点", 截止日期_查询);
            // The company name is used for both the title and the issuing-unit parameter.
            ht.Add("rp_制表单位", reportTitle);

            ht.Add("rp_联系人", 联系人);
            ht.Add("rp_联系电话", 联系电话);

        }


        /// <summary>
        /// Runs for every subreport instance the viewer processes. Each run queries all three
        /// tables and adds them under DataSet2, DataSet3 and DataSet4, so each subreport's dataset
        /// names must match these.
        /// </summary>
        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
            string SubDataSet清单 = "DataSet2";
            string SubDataSet递增 = "DataSet3";
            string SubDataSet赔偿 = "DataSet4";


            string SubReportCaption清单 = "报表_材料租赁简明计算单II";
            string SubReportCaption递增 = "报表_材料租赁简明结算单III";
            string SubReportCaption赔偿 = "报表_材料租赁简明计算单IV";


            System.Data.DataSet subDataSet = new System.Data.DataSet();
            System.Data.DataTable dt清单 = myDB.GetDataTableBySql(subDataSet, SubReportCaption清单);
            System.Data.DataTable dt递增 = myDB.GetDataTableBySql(subDataSet, SubReportCaption递增);
            System.Data.DataTable dt赔偿 = myDB.GetDataTableBySql(subDataSet, SubReportCaption赔偿);



            e.DataSources.Add(new ReportDataSource(SubDataSet清单, dt清单));
            e.DataSources.Add(new ReportDataSource(SubDataSet递增, dt递增));
            e.DataSources.Add(new ReportDataSource(SubDataSet赔偿, dt赔偿));
        }

        private void Form报表_账目结算_表5_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposing the LocalReport frees its processing resources when the window closes.
            this.reportViewer1.LocalReport.Dispose();
        }
    }
}
