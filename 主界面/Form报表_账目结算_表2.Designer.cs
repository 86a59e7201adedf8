namespace 主界面
{
    partial class Form报表_账目结算_表2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.报表_材料租赁简明结算单IBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.建筑材料租赁DataSet5 = new 主界面.建筑材料租赁DataSet5();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.报表_材料租赁简明结算单ITableAdapter = new 主界面.建筑材料租赁DataSet5TableAdapters.报表_材料租赁简明结算单ITableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租赁简明结算单IBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet5)).BeginInit();
            this.SuspendLayout();
            // 
            // 报表_材料租赁简明结算单IBindingSource
            // 
            this.报表_材料租赁简明结算单IBindingSource.DataMember = "报表_材料租赁简明结算单I";
            this.报表_材料租赁简明结算单IBindingSource.DataSource = this.建筑材料租赁DataSet5;
            // 
            // 建筑材料租赁DataSet5
            // 
            this.建筑材料租赁DataSet5.DataSetName = "建筑材料租赁DataSet5";
            this.建筑材料租赁DataSet5.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.报表_材料租赁简明结算单IBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "主界面.报表.Report_表2.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ShowExportButton = false;
            this.reportViewer1.Size = new System.Drawing.Size(832, 466);
            this.reportViewer1.TabIndex = 0;
            // 
            // 报表_材料租赁简明结算单ITableAdapter
            // 
            this.报表_材料租赁简明结算单ITableAdapter.ClearBeforeFill = true;
            // 
            // Form报表_账目结算_表2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 466);
            this.Controls.Add(this.reportViewer1);
            this.Name = "Form报表_账目结算_表2";
            this.Text = "报表_材料租赁_账目结算_表2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form报表_账目结算_表2_FormClosing);
            this.Load += new System.EventHandler(this.Form报表_账目结算_表2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.报表_材料租赁简明结算单IBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.建筑材料租赁DataSet5)).EndInit();
            this.ResumeLayout(false);

        }

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource 报表_材料租赁简明结算单IBindingSource;
        private 建筑材料租赁DataSet5 建筑材料租赁DataSet5;
        private 主界面.建筑材料租赁DataSet5TableAdapters.报表_材料租赁简明结算单ITableAdapter 报表_材料租赁简明结算单ITableAdapter;
    }
}
