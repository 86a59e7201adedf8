namespace 主界面
{
    partial class Form合同附加费赔偿费约定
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form合同附加费赔偿费约定));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsBtnAddNew = new System.Windows.Forms.ToolStripButton();
            this.tsBtnDelete = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsBtnCancel = new System.Windows.Forms.ToolStripButton();
            this.tsBtnQuit = new System.Windows.Forms.ToolStripButton();
            this.DGrid = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.删除 = new System.Windows.Forms.DataGridViewLinkColumn();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.Font = new System.Drawing.Font("宋体", 12F);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnAddNew,
            this.tsBtnDelete,
            this.tsBtnSave,
            this.tsBtnCancel,
            this.tsBtnQuit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(882, 63);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsBtnAddNew
            // 
            this.tsBtnAddNew.Font = new System.Drawing.Font("宋体", 12F);
            this.tsBtnAddNew.Image = global::主界面.Properties.Resources.Add;
            this.tsBtnAddNew.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsBtnAddNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnAddNew.Name = "tsBtnAddNew";
            this.tsBtnAddNew.Size = new System.Drawing.Size(76, 60);
            this.tsBtnAddNew.Text = "  新增  ";
            this.tsBtnAddNew.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsBtnAddNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsBtnAddNew.Click += new System.EventHandler(this.tsBtnAddNew_Click);
            // 
            // tsBtnDelete
            // 
            this.tsBtnDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnDelete.Image")));
            this.tsBtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnDelete.Name = "tsBtnDelete";
            this.tsBtnDelete.Size = new System.Drawing.Size(76, 60);
            this.tsBtnDelete.Text = "  删除  ";
            this.tsBtnDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsBtnDelete.Visible = false;
            this.tsBtnDelete.Click += new System.EventHandler(this.tsBtnDelete_Click);
            // 
            // tsBtnSave
            // 
            this.tsBtnSave.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSave.Image")));
            this.tsBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSave.Name = "tsBtnSave";
            this.tsBtnSave.Size = new System.Drawing.Size(76, 60);
            this.tsBtnSave.Text = "  保存  ";
            this.tsBtnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsBtnSave.ToolTipText = "  保存  ";
            this.tsBtnSave.Click += new System.EventHandler(this.tsBtnSave_Click);
            // 
            // tsBtnCancel
            // 
            this.tsBtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnCancel.Image")));
            this.tsBtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnCancel.Name = "tsBtnCancel";
            this.tsBtnCancel.Size = new System.Drawing.Size(76, 60);
            this.tsBtnCancel.Text = "  取消  ";
            this.tsBtnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsBtnCancel.Click += new System.EventHandler(this.tsBtnCancel_Click);
            // 
            // tsBtnQuit
            // 
            this.tsBtnQuit.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnQuit.Image")));
            this.tsBtnQuit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnQuit.Name = "tsBtnQuit";
            this.tsBtnQuit.Size = new System.Drawing.Size(76, 60);
            this.tsBtnQuit.Text = "  退出  ";
            this.tsBtnQuit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsBtnQuit.Click += new System.EventHandler(this.tsBtnQuit_Click);
            // 
            // DGrid
            // 
            this.DGrid.AllowUserToAddRows = false;
            this.DGrid.AllowUserToDeleteRows = false;
            this.DGrid.AllowUserToResizeColumns = false;
            this.DGrid.AllowUserToResizeRows = false;
            this.DGrid.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.DGrid.ColumnHeadersHeight = 32;
            this.DGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column4,
            this.Column2,
            this.Column3,
            this.Column5,
            this.Column6,
            this.删除});
            this.DGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGrid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.DGrid.Location = new System.Drawing.Point(0, 63);
            this.DGrid.MultiSelect = false;
            this.DGrid.Name = "DGrid";
            this.DGrid.RowHeadersVisible = false;
            this.DGrid.RowHeadersWidth = 32;
            this.DGrid.RowTemplate.Height = 32;
            this.DGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DGrid.Size = new System.Drawing.Size(882, 471);
            this.DGrid.TabIndex = 10;
            this.DGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGrid_CellClick);
            this.DGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGrid_CellContentClick);
            this.DGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DGrid_CellPainting);
            this.DGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGrid_CellValueChanged);
            this.DGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DGrid_DataError);
            this.DGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGrid_RowEnter);
            this.DGrid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.DGrid_RowPostPaint);
            // 
            // Column1
            // 
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "序号";
            this.Column1.MinimumWidth = 60;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Width = 65;
            // 
            // Column4
            // 
            dataGridViewCellStyle1.NullValue = "-请选择-";
            this.Column4.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column4.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Column4.HeaderText = "费用类型";
            this.Column4.Items.AddRange(new object[] {
            "附加费",
            "赔偿费"});
            this.Column4.Name = "Column4";
            // 
            // Column2
            // 
            dataGridViewCellStyle2.NullValue = "-请选择-";
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Column2.FillWeight = 400F;
            this.Column2.HeaderText = "材料类别";
            this.Column2.MinimumWidth = 150;
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column2.Width = 150;
            // 
            // Column3
            // 
            dataGridViewCellStyle3.NullValue = "-请选择-";
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Column3.FillWeight = 400F;
            this.Column3.HeaderText = "项目名称";
            this.Column3.MinimumWidth = 150;
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column3.Width = 150;
            // 
            // Column5
            // 
            this.Column5.FillWeight = 400F;
            this.Column5.HeaderText = "费用单价";
            this.Column5.MinimumWidth = 150;
            this.Column5.Name = "Column5";
            this.Column5.Width = 150;
            // 
            // Column6
            // 
            dataGridViewCellStyle4.NullValue = "-自动设置-";
            this.Column6.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column6.FillWeight = 400F;
            this.Column6.HeaderText = "费用单位";
            this.Column6.MinimumWidth = 150;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 150;
            // 
            // 删除
            // 
            dataGridViewCellStyle5.NullValue = "删除...";
            this.删除.DefaultCellStyle = dataGridViewCellStyle5;
            this.删除.HeaderText = "删除";
            this.删除.Name = "删除";
            // 
            // Form合同附加费赔偿费约定
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 534);
            this.Controls.Add(this.DGrid);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimizeBox = false;
            this.Name = "Form合同附加费赔偿费约定";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "合同附加费赔偿费约定";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form合同附加费赔偿费约定_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form合同附加费赔偿费约定_FormClosed);
            this.Load += new System.EventHandler(this.Form合同附加费赔偿费约定_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsBtnAddNew;
        private System.Windows.Forms.ToolStripButton tsBtnCancel;
        private System.Windows.Forms.ToolStripButton tsBtnSave;
        private System.Windows.Forms.ToolStripButton tsBtnDelete;
        private System.Windows.Forms.ToolStripButton tsBtnQuit;
        private System.Windows.Forms.DataGridView DGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column4;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column2;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewLinkColumn 删除;

        public int contractno = 0;
        bool _bEditing;
        public bool bEditing
        {
            set
            {
                _bEditing = value;
                if (_bEditing)
                {
                    SetInitToolbarStates(true);
                    DGrid.Columns["删除"].Visible = true;
                }
                else
                {
                    SetInitToolbarStates(false);
                    DGrid.Columns["删除"].Visible = false;
                }

                bChanged = false;
            }
            get { return _bEditing; }
        }
        public bool bChanged = false;
        System.Collections.ArrayList _dx_feeItems;
        public System.Collections.ArrayList dx_feeItems
        {
            set
            {
                _dx_feeItems = value;
                DX_DisplayItems();
            }
            get { return _dx_feeItems; }
        }
        主界面.DALayer.Database _mydb = null;
        public 主界面.DALayer.Database myDB
        {
            set { _mydb = value; }
            get { return _mydb; }
        }
        void DX_DisplayItems()
        {
            DGrid.Enabled = false;

            DGrid.Rows.Clear();

            if( _dx_feeItems == null)
            {
                DGrid.Enabled = true;
                bChanged = false;
                DGrid.Rows.Clear();
                return;
            }

            int nrow;

            foreach( 主界面.BLEntityClass.POJOContractFees feeitem in _dx_feeItems)
            {
                nrow = DGrid.Rows.Add();

                DGrid[1, nrow].Value = feeitem.feetype;
                DGrid[2, nrow].Value = feeitem.name;
                Reload项目名称(feeitem.feetype, feeitem.name, nrow, 3);
                DGrid[3, nrow].Value = feeitem.project;
                DGrid[5, nrow].Value = feeitem.feeunit;
                DGrid[4, nrow].Value = feeitem.priceunit;
            }

            DGrid.Enabled = true;
            bChanged = false;
        }
        private void SetInitToolbarStates(bool actState)
        {
            if (actState)
            {
                DGrid.ReadOnly = false;
                DGrid.AllowUserToAddRows = true;
                tsBtnAddNew.Visible = false;
                DGrid.ReadOnly = false;

                DGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            }
            else
            {
                DGrid.ReadOnly = true;
                DGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
                tsBtnAddNew.Visible = false;
            }
            tsBtnAddNew.Enabled = actState;
            tsBtnSave.Enabled = false;
            tsBtnDelete.Enabled = false;
            tsBtnQuit.Enabled = true;
            tsBtnCancel.Enabled = false;
        }
    }
}
