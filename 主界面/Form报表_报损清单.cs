/*
 * Shows the loss-registration list in a local report. On load it fetches the 库存表 rows whose 登记类型
 * is '报损' through myDB and binds them as DataSet1 to the embedded report. It also passes contact
 * details from user configuration as report parameters. The caller must assign myDB before the
 * form loads, because Load dereferences it.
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
    using System.Windows.Forms;
    using 主界面.COMM;

    public class Form报表_报损清单 : Form
    {
        private ReportViewer reportViewer1;
        public DALayer.Database myDB { get { return _mydb; } set { _mydb = value; } }
        private DALayer.Database _mydb = null;
        private IContainer components = null;
        
       
        public Form报表_报损清单()
        {
            InitializeComponent();
        }
        private void Form报表_报损清单_Load(object sender, EventArgs e)
        {

            string recordname = "库存表";
            reportViewer1.LocalReport.DataSources.Clear();
            reportViewer1.ShowExportButton = false;
            DataSet ds1 = new DataSet();
            string ds1name = "DataSet1";
            // The third argument is a condition string that limits the rows to loss records. The
            // resulting table is registered as DataSet1, and a ReportDataSource name must match a
            // dataset name in the report definition.
            DataTable dt1 = myDB.GetDataTableBySql(ds1, recordname, " 登记类型 = '报损'  ");
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource(ds1name, dt1));

            Hashtable ht = new Hashtable();
            GetMainReportParameters(ht, dt1);
            List<ReportParameter> paralist = new List<ReportParameter>();
            // Each hashtable entry becomes one string parameter. SetParameters rejects names the
            // report does not define, and a null value would fail at ToString.
            foreach (DictionaryEntry item in ht)
            {
                ReportParameter para = new ReportParameter(item.Key.ToString(), item.Value.ToString());
                paralist.Add(para);
            }
            reportViewer1.LocalReport.SetParameters(paralist);
            reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(this.SubreportProcessingEventHandler);
            reportViewer1.RefreshReport();
        }


        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
        }
        private void GetMainReportParameters(Hashtable ht, DataTable dt)
        {

            string 公司名称 = ConfigModul.GetConfiguration("公司名称");
            string 联系人 = ConfigModul.GetConfiguration("联系人");
            string 联系电话 = ConfigModul.GetConfiguration("联系电话");

            string username = ConfigModul.GetUserConfiguration("公司名称");
            string who = ConfigModul.GetUserConfiguration("联系人");
            string tel = ConfigModul.GetUserConfiguration("联系电话");


            // Only the user-configuration values reach the report, under the three rp_ keys.
            // Hashtable.Add throws on a duplicate key, so ht must start empty.
            ht.Add("rp_username", username);
            ht.Add("rp_who", who);
            ht.Add("rp_tel", tel);

        }
        private void Form报表_报损清单_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.reportViewer1.Dispose();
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
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            base.SuspendLayout();
            this.reportViewer1.Dock = DockStyle.Fill;
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表.Report_报损清单.rdlc";
            this.reportViewer1.Location = new Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new Size(645, 414);
            this.reportViewer1.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(645, 414);
            base.Controls.Add(this.reportViewer1);
            base.Name = "Form报表_报损清单";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "报损清单";
            base.FormClosing += new FormClosingEventHandler(this.Form报表_报损清单_FormClosing);
            base.Load += new EventHandler(this.Form报表_报损清单_Load);
            base.ResumeLayout(false);
        }

    }
}
