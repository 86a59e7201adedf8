/*
 * Shows the 表20_II report. On load the form replaces the designer's bound source with the rows
 * myDB returns for the 报表_材料租还日期明细表_表十五 table, hides the export button and refreshes. Unlike the
 * contract report it sets no report parameters, since Load never calls GetMainReportParameters.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using 主界面.BLEntityClass;
using Microsoft.Reporting.WinForms;
using 主界面.COMM;
using 主界面;
using System.Data.SqlClient;

namespace 主界面
{
    public partial class Form报表_表20_II : Form
    {
        public Form报表_表20_II()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开窗体后加载的内容
        /// </summary>
        private void Form报表_表20_II_Load(object sender, EventArgs e)
        {
            // 后台取得查询结果
            string tableName = @"报表_材料租还日期明细表_表十五";

            // 加载数据
            reportViewer1.LocalReport.DataSources.Clear();
            DataSet tmpds = new DataSet();
            string commname1 = "DataSet1";
            // No condition argument is passed here, so the whole table is requested, and myDB must
            // be assigned before Load or this line throws a NullReferenceException.
            DataTable commdt = myDB.GetDataTableBySql(tmpds, tableName);

            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource(commname1, commdt));

            reportViewer1.ShowExportButton = false;

            // The handler is subscribed on every Load, and since its body is empty it adds no data
            // for subreports.
            reportViewer1.LocalReport.SubreportProcessing +=
                new SubreportProcessingEventHandler(SubreportProcessingEventHandler);

            reportViewer1.RefreshReport();//刷新报表
        }
        //获取主报表参数
        private void GetMainReportParameters(Hashtable ht, DataTable dt)
        {
            string 公司名称 = ConfigModul.GetConfiguration("公司名称");
            string 联系人 = ConfigModul.GetConfiguration("联系人");
            string 联系电话 = ConfigModul.GetConfiguration("联系电话");

            string user公司名称 = ConfigModul.GetUserConfiguration("公司名称");
            string user联系人 = ConfigModul.GetUserConfiguration("联系人");
            string user联系电话 = ConfigModul.GetUserConfiguration("联系电话");
            ht.Add("rp_公司名称", user公司名称);
            // The two settlement-date parameters get fixed literal text, not values taken from dt
            // or from configuration.
            ht.Add("rp_结算日期_起点", "aaaa");
            ht.Add("rp_结算日期_终点", "bbbb");
            ht.Add("rp_联系人", user联系人);
            ht.Add("rp_联系电话", user联系电话);
        }

        private void SubreportProcessingEventHandler(object sender,
            SubreportProcessingEventArgs e)
        {
        }

        private void Form报表_表20_II_FormClosing(object sender, FormClosingEventArgs e)
        {
            reportViewer1.Dispose();
        }

    }
}
