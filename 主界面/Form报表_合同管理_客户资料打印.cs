/*
 * Shows a client contract report. On load the form replaces the designer's bound source with rows
 * read from the 合同 table through myDB, filtered by SQLWhereString. It then passes company contact
 * parameters taken from user configuration and refreshes the viewer. Load reads both myDB and
 * SQLWhereString, so a caller must assign them before showing the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using 主界面.BLEntityClass;
using Microsoft.Reporting.WinForms;
using 主界面.COMM;
using 主界面;
using System.Data.SqlClient;

namespace 主界面
{
    public partial class Form报表_合同管理_客户资料打印 : Form
    {
        public Form报表_合同管理_客户资料打印()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开窗体后加载的内容
        /// </summary>
        private void Form报表_合同管理_客户资料打印_Load(object sender, EventArgs e)
        {
            // 后台取得查询结果
            string tableName = @"合同";

            // 加载数据
            reportViewer1.LocalReport.DataSources.Clear();
            reportViewer1.ShowExportButton = false;
            DataSet tmpds = new DataSet();
            string commname1 = "DataSet1";
            // SQLWhereString starts as an empty string, so a caller that never sets it passes an
            // empty condition to GetDataTableBySql.
            DataTable commdt = myDB.GetDataTableBySql(tmpds, tableName,SQLWhereString);

            // The source is registered as DataSet1, the same name the designer gave the source
            // that Clear removed above.
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource(commname1, commdt));

            // 设置参数
            Hashtable ht = new Hashtable();
            GetMainReportParameters(ht, commdt);
            List<ReportParameter> mylist = new List<ReportParameter>();

            foreach (DictionaryEntry item in ht)
            {
                // Every value must be non-null, since ToString is called on it here.
                ReportParameter parameter = new ReportParameter(item.Key.ToString(), item.Value.ToString());
                mylist.Add(parameter);
            }

            reportViewer1.LocalReport.SetParameters(mylist);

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
            // Each key becomes a report parameter name, and Hashtable.Add throws if the same key
            // is added twice.
            ht.Add("rp_公司名称", user公司名称);
            ht.Add("rp_联系人", user联系人);
            ht.Add("rp_联系电话", user联系电话);
        }

        private void SubreportProcessingEventHandler(object sender,
            SubreportProcessingEventArgs e)
        {
        }

        private void Form报表_合同管理_客户资料打印_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The viewer is disposed here on FormClosing, before the form's own Dispose runs.
            reportViewer1.Dispose();
        }

    }
}
