/*
 * Shows a rental settlement report in a ReportViewer. On Load it queries the 报表_材料租赁简明结算单I view
 * sorted by dates, binds it as DataSet1, and builds nine rp_ parameters from user configuration
 * and the first row. It then registers a handler that feeds three more tables into subreports
 * before refreshing the viewer. myDB must be set before the form is shown, since both the load and
 * subreport paths query through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using 主界面.DALayer;
using 主界面.COMM;
using Microsoft.Reporting.WinForms;

namespace 主界面
{
    public partial class Form报表_账目结算_表2 : Form
    {
        public Database myDB
        {
            get { return _mydb; }
            set { _mydb = value; }
        }
        private Database _mydb = null;
        public Form报表_账目结算_表2()
        {
            // Besides building the controls, this wires the Load and FormClosing handlers below.
            InitializeComponent();
        }


        /// <summary>
        /// load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form报表_账目结算_表2_Load(object sender, EventArgs e)
        {
            string sViewTableName = "报表_材料租赁简明结算单I";

            // Removes the DataSet1 source the designer bound to the typed dataset, so the report
            // reads only the table queried next under the same name.
            reportViewer1.LocalReport.DataSources.Clear();
            DataSet dsNow = new DataSet();
            string sDataSourceName= "DataSet1";
            // Because of the ascending sort on 租还日期, then 起始日期, then 截止日期, row 0 (which supplies
            // the header parameters) is the earliest transaction.
            string strSQL = "select * from " + sViewTableName + " Order by  租还日期,起始日期,截止日期 asc ";
            DataTable dtResults = myDB.GetDataTableBySql2(dsNow, sViewTableName, strSQL);
            reportViewer1.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource(sDataSourceName, dtResults));

            //******************************************
            //得到主报表参数
            Hashtable ht = new Hashtable();
            // Fills ht with nine rp_ keys whose names must match the parameters declared in
            // Report_表2.rdlc.
            GetMainReportParameters(ht, dtResults);
            List<ReportParameter> paralist2 = new List<ReportParameter>();

            // Hashtable order is unspecified, which does not matter because SetParameters matches
            // parameters by name.
            foreach (DictionaryEntry de in ht)
            {
                //防止参数中类型为INT的参数报错   进行2次TOSTRING() 
                ReportParameter myparameter = new ReportParameter(de.Key.ToString(), de.Value.ToString());
                paralist2.Add(myparameter);
            }

            //****************************
            this.reportViewer1.LocalReport.SetParameters(paralist2);
            //****************************
            this.reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler);

            //********************
            reportViewer1.ShowExportButton = false;
            // Rendering starts here, after the parameters and the subreport handler are in place.
            reportViewer1.RefreshReport();

        }
        /// <summary>
        /// 得到主报表参数
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="dt"></param>
        private void GetMainReportParameters(Hashtable ht, DataTable dt)
        {
            //公司名称
            string s_公司名称 = ConfigModul.GetUserConfiguration("公司名称"); 

            // A single space is the fallback so each parameter still gets a non-empty value when
            // the table has no rows.
            string s_客户名称 = " ";
            string s_租赁类型 = " ";
            string s_项目地址 = " ";
            string s_结算日期起始 = " ";
            string s_结算日期截止 = " ";
            string s_制表单位 = "示例器材租赁公司";
            string s_联系人 = " "; 
            string s_联系电话 = " ";

            s_联系人 = ConfigModul.GetUserConfiguration("联系人");
            s_联系电话 = ConfigModul.GetUserConfiguration("联系电话");

            // Customer, type, address and dates come only from the first row; with an empty table
            // only the configuration values are filled in.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];

                if (dr["客户名称"] != DBNull.Value) s_客户名称 = dr["客户名称"].ToString();
                if (dr["租赁类型"] != DBNull.Value) s_租赁类型 = dr["租赁类型"].ToString();
                if (dr["项目地址"] != DBNull.Value) s_项目地址 = dr["项目地址"].ToString();

                // Row dates are formatted yyyy-MM-dd, but they are only fallbacks: the interval
                // from 报表操作_取当前合同结算区间 overwrites both when it returns entries.
                if (dr["起始日期"] != DBNull.Value) s_结算日期起始 = Convert.ToDateTime(dr["起始日期"]).ToString("yyyy-MM-dd");
                if (dr["截止日期"] != DBNull.Value) s_结算日期截止 = Convert.ToDateTime(dr["截止日期"]).ToString("yyyy-MM-dd"); 
                //得到最后一次结算的起点和终点日期
                ArrayList arLastTime = myDB.报表操作_取当前合同结算区间();
                //如果没有取到再赋上原值
                if (arLastTime != null && arLastTime.Count > 0) s_结算日期起始 = arLastTime[0].ToString(); 
                if (arLastTime != null && arLastTime.Count > 0) s_结算日期截止 = arLastTime[1].ToString(); 
            }

            // Hashtable.Add throws on a repeated key, so each rp_ name may be added only once.
            ht.Add("rp_公司名称", s_公司名称);
            ht.Add("rp_客户名称", s_客户名称);
            ht.Add("rp_租赁类型", s_租赁类型);
            ht.Add("rp_项目地址", s_项目地址);
            ht.Add("rp_结算日期_起点", s_结算日期起始);
            ht.Add("rp_结算日期_终点", s_结算日期截止);
            ht.Add("rp_制表单位", s_公司名称);
            ht.Add("rp_联系人", s_联系人);
            ht.Add("rp_联系电话", s_联系电话);
        }

        /// <summary>
        ///  设置子报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
            string s_2 = "报表_材料租赁简明计算单II";
            string s_3 = "报表_材料租赁简明结算单III";
            string s_4 = "报表_材料租赁简明计算单IV";

            DataSet dsNow = new DataSet();
            // Every subreport event queries all three tables and attaches all three sources,
            // without checking which subreport is being processed.
            DataTable dt_2 = myDB.GetDataTableBySql(dsNow, s_2);
            DataTable dt_3 = myDB.GetDataTableBySql(dsNow, s_3);
            DataTable dt_4 = myDB.GetDataTableBySql(dsNow, s_4); 
            // DataSet2, DataSet3 and DataSet4 must match the dataset names declared in the
            // subreport definitions.
            e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DataSet2", dt_2)); 
            e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DataSet3", dt_3));
            e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DataSet4", dt_4));
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form报表_账目结算_表2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Frees the local report's resources when the form closes.
            reportViewer1.LocalReport.Dispose();
        }
    }
}
