namespace 主界面
{
    partial class Form附加费新增与修改
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form附加费新增与修改));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.EXFeeGrid = new System.Windows.Forms.DataGridView();
            this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.材料类别 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.项目名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.数量单位 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.项目编号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EXFeeGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.Font = new System.Drawing.Font("宋体", 12F);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton4,
            this.toolStripButton6});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(750, 63);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(76, 60);
            this.toolStripButton4.Text = "  保存  ";
            this.toolStripButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton4.ToolTipText = "  保存  ";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(76, 60);
            this.toolStripButton6.Text = "  退出  ";
            this.toolStripButton6.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // EXFeeGrid
            // 
            this.EXFeeGrid.AllowUserToAddRows = false;
            this.EXFeeGrid.AllowUserToDeleteRows = false;
            this.EXFeeGrid.AllowUserToResizeRows = false;
            this.EXFeeGrid.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.EXFeeGrid.ColumnHeadersHeight = 32;
            this.EXFeeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.EXFeeGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.序号,
            this.材料类别,
            this.项目名称,
            this.数量单位,
            this.Column6,
            this.项目编号});
            this.EXFeeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EXFeeGrid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.EXFeeGrid.Location = new System.Drawing.Point(0, 63);
            this.EXFeeGrid.Margin = new System.Windows.Forms.Padding(4);
            this.EXFeeGrid.MultiSelect = false;
            this.EXFeeGrid.Name = "EXFeeGrid";
            this.EXFeeGrid.RowHeadersVisible = false;
            this.EXFeeGrid.RowTemplate.Height = 40;
            this.EXFeeGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.EXFeeGrid.Size = new System.Drawing.Size(750, 321);
            this.EXFeeGrid.TabIndex = 7;
            this.EXFeeGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.EXFeeGrid_CellValueChanged);
            this.EXFeeGrid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.EXFeeGrid_RowPostPaint);
            // 
            // 序号
            // 
            this.序号.Frozen = true;
            this.序号.HeaderText = "序号";
            this.序号.MinimumWidth = 60;
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            this.序号.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.序号.Width = 60;
            // 
            // 材料类别
            // 
            this.材料类别.FillWeight = 400F;
            this.材料类别.HeaderText = "材料类别";
            this.材料类别.MinimumWidth = 130;
            this.材料类别.Name = "材料类别";
            this.材料类别.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.材料类别.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.材料类别.Width = 130;
            // 
            // 项目名称
            // 
            this.项目名称.FillWeight = 400F;
            this.项目名称.HeaderText = "项目名称";
            this.项目名称.MinimumWidth = 180;
            this.项目名称.Name = "项目名称";
            this.项目名称.Width = 180;
            // 
            // 数量单位
            // 
            this.数量单位.FillWeight = 400F;
            this.数量单位.HeaderText = "数量单位";
            this.数量单位.MinimumWidth = 120;
            this.数量单位.Name = "数量单位";
            this.数量单位.Width = 120;
            // 
            // Column6
            // 
            this.Column6.FillWeight = 400F;
            this.Column6.HeaderText = "费用单位";
            this.Column6.MinimumWidth = 120;
            this.Column6.Name = "Column6";
            this.Column6.Width = 120;
            // 
            // 项目编号
            // 
            this.项目编号.HeaderText = "项目编号";
            this.项目编号.Name = "项目编号";
            this.项目编号.Visible = false;
            // 
            // Form附加费新增与修改
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 384);
            this.Controls.Add(this.EXFeeGrid);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("宋体", 12F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Form附加费新增与修改";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "附加费新增与修改";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form附加费新增与修改_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form附加费新增与修改_FormClosed);
            this.Load += new System.EventHandler(this.Form附加费新增与修改_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EXFeeGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public event CloseSubForm CloseForm;

        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.DataGridView EXFeeGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
        private System.Windows.Forms.DataGridViewComboBoxColumn 材料类别;
        private System.Windows.Forms.DataGridViewTextBoxColumn 项目名称;
        private System.Windows.Forms.DataGridViewTextBoxColumn 数量单位;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn 项目编号;
    }
}
