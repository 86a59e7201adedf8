namespace 主界面
{
    partial class Form报表_表20_II
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private 主界面.DALayer.Database _mydb = null;
        private System.Windows.Forms.BindingSource 报表_材料租还日期明细表_表十五BindingSource;
        private 建筑材料租赁DataSet9 建筑材料租赁DataSet9;
        private 主界面.建筑材料租赁DataSet9TableAdapters.报表_材料租还日期明细表_表十五TableAdapter 报表_材料租还日期明细表_表十五TableAdapter;
        public 主界面.DALayer.Database myDB
        {
            get { return _mydb; }
            set { _mydb = value; }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.建筑材料租赁DataSet9 = new 主界面.建筑材料租赁DataSet9();
            this.报表_材料租还日期明细表_表十五BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.报表_材料租还日期明细表_表十五TableAdapter = new 主界面.建筑材料租赁DataSet9TableAdapters.报表_材料租还日期明细表_表十五TableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租还日期明细表_表十五BindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.报表_材料租还日期明细表_表十五BindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表.Report_表20_II.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(735, 428);
            this.reportViewer1.TabIndex = 0;
            // 
            // 建筑材料租赁DataSet9
            // 
            this.建筑材料租赁DataSet9.DataSetName = "建筑材料租赁DataSet9";
            this.建筑材料租赁DataSet9.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // 报表_材料租还日期明细表_表十五BindingSource
            // 
            this.报表_材料租还日期明细表_表十五BindingSource.DataMember = "报表_材料租还日期明细表_表十五";
            this.报表_材料租还日期明细表_表十五BindingSource.DataSource = this.建筑材料租赁DataSet9;
            // 
            // 报表_材料租还日期明细表_表十五TableAdapter
            // 
            this.报表_材料租还日期明细表_表十五TableAdapter.ClearBeforeFill = true;
            // 
            // Form报表_表20_II
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 428);
            this.Controls.Add(this.reportViewer1);
            this.Name = "Form报表_表20_II";
            this.Text = "Form报表_表20_II";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form报表_表20_II_FormClosing);
            this.Load += new System.EventHandler(this.Form报表_表20_II_Load);
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租还日期明细表_表十五BindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
