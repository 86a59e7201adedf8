namespace 主界面
{
    partial class Form报表_账目结算_汇总表1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.报表_材料租赁汇总结算单IBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.建筑材料租赁DataSet6 = new 主界面.建筑材料租赁DataSet6();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.报表_材料租赁汇总结算单ITableAdapter = new 主界面.建筑材料租赁DataSet6TableAdapters.报表_材料租赁汇总结算单ITableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租赁汇总结算单IBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet6)).BeginInit();
            this.SuspendLayout();
            // 
            // 报表_材料租赁汇总结算单IBindingSource
            // 
            this.报表_材料租赁汇总结算单IBindingSource.DataMember = "报表_材料租赁汇总结算单I";
            this.报表_材料租赁汇总结算单IBindingSource.DataSource = this.建筑材料租赁DataSet6;
            // 
            // 建筑材料租赁DataSet6
            // 
            this.建筑材料租赁DataSet6.DataSetName = "建筑材料租赁DataSet6";
            this.建筑材料租赁DataSet6.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.报表_材料租赁汇总结算单IBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表.Report_表1.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ShowExportButton = false;
            this.reportViewer1.Size = new System.Drawing.Size(723, 388);
            this.reportViewer1.TabIndex = 0;
            // 
            // 报表_材料租赁汇总结算单ITableAdapter
            // 
            this.报表_材料租赁汇总结算单ITableAdapter.ClearBeforeFill = true;
            // 
            // Form报表_账目结算_汇总表1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(723, 388);
            this.Controls.Add(this.reportViewer1);
            this.Name = "Form报表_账目结算_汇总表1";
            this.Text = "报表_账目结算_汇总表1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form报表_账目结算_汇总表1_FormClosing);
            this.Load += new System.EventHandler(this.Form报表_账目结算_汇总表1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租赁汇总结算单IBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet6)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
    }
}
