/*
 * Lets the user enter new extra-fee items in a grid, or edit one existing item. An owner calls
 * 设置修改模式 before showing the form to edit an item. Load fills the category combo options from myDB
 * and, in edit mode, one row from the given POJOExfee. Cell edits set bChanged. Saving turns each
 * complete row into a POJOExfee and passes the list to myDB under "附加费模板". Closing asks for
 * confirmation while bChanged is set, and once the close goes through, CloseForm notifies the
 * owner.
 */
using System;
using System.Windows.Forms;
using 主界面.BLEntityClass;
using 主界面.DALayer;

namespace 主界面
{
    public partial class Form附加费新增与修改 : Form
    {
        #region.变量定义块.........................

        /// <summary>
        /// Set only by 设置修改模式; it chooses the Load path and is passed to the save call.
        /// </summary>
        private bool 修改模式 = false;

        private POJOExfee exfee = null;

        private int 当前行 = -1;   

        /// <summary>
        /// Cleared at the end of Load and after a successful save; FormClosing reads it.
        /// </summary>
        private bool bChanged = false;

        private 主界面.DALayer.Database _mydb = null;

        private bool bCheckedChanged = false;
        #endregion

        public Form附加费新增与修改()
        {
            InitializeComponent();
        }

        public 主界面.DALayer.Database myDB
        {
            set { _mydb = value; }
            get { return _mydb; }
        }

        /// <summary>
        /// Must run before the form is shown, since Load reads exfee and 修改模式; Load then replaces
        /// this title with "修改附加费项目".
        /// </summary>
        public void 设置修改模式(主界面.BLEntityClass.POJOExfee fee)
        {
            Text = "修改当前记录"; 
            修改模式 = true;
            exfee = fee;
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form附加费新增与修改_Load(object sender, EventArgs e)
        {
            //绑定下拉选项的内容              
            加载材料类别字段选项();

            // The combo options are loaded before this point because a combo cell whose value is
            // not among its Items raises DataError when it is displayed.
            if (exfee != null && 修改模式)
            {
                // Detached while the row is filled so that loading does not count as a user edit.
                EXFeeGrid.CellValueChanged -= new DataGridViewCellEventHandler(this.EXFeeGrid_CellValueChanged);
                int row = EXFeeGrid.Rows.Add();
                DataGridViewRow dr = EXFeeGrid.Rows[row];
                // Cell order follows the designer columns: 0 sequence, 1 category combo, 2 item
                // name, 3 quantity unit, 4 fee unit, 5 hidden item number.
                dr.Cells[0].Value = 1; 
                dr.Cells[1].Value = exfee.物品名称;
                dr.Cells[2].Value = exfee.项目名称;
                dr.Cells[3].Value = exfee.数量单位; 
                dr.Cells[4].Value = exfee.费用单位; 
                dr.Cells[5].Value = exfee.项目编号;
                EXFeeGrid.Refresh();
                EXFeeGrid.CellValueChanged += new DataGridViewCellEventHandler(this.EXFeeGrid_CellValueChanged);
                EXFeeGrid.AllowUserToAddRows = false;
                this.Text = "修改附加费项目";
            }
            else
            { 
                // In new mode the grid shows a blank new row for entry; the save loop skips it
                // because its cells are null.
                EXFeeGrid.AllowUserToAddRows = true;
                this.Text = "新增附加费项目";
            }

            bChanged = false;
        }

        private void 加载材料类别字段选项()
        {
            // Relies on column 1 being the combo column.
            DataGridViewComboBoxColumn col材料类别 = (DataGridViewComboBoxColumn)EXFeeGrid.Columns[1];
            // A null list leaves the combo with no options.
            System.Collections.ArrayList arrList = myDB.检索在用物品名称();
            if (arrList != null)
            {
                for (int i = 0; i < arrList.Count; i++)
                {
                    col材料类别.Items.Add(arrList[i] as string);
                }
            }
        }

        private void EXFeeGrid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The sequence column is set on every paint, so numbers stay 1..n after rows are added
            // or sorted. It is written only where it changed, and not on the new row: each write
            // repaints the cell under Mono, and the new row does not keep it.
            DataGridViewRow row = EXFeeGrid.Rows[e.RowIndex];
            if (!row.IsNewRow && !Equals(row.Cells[0].Value, e.RowIndex + 1))
                row.Cells[0].Value = e.RowIndex + 1;
            // Keeps every row, including the new row, at the template's 40-pixel height.
            row.Height = EXFeeGrid.RowTemplate.Height;

        }

        private void Form附加费新增与修改_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reached only when FormClosing did not cancel, whether or not anything was saved.
            CloseForm();
        }

        private void Form附加费新增与修改_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool bContinueClose = true;
            if (bChanged)
            {
                // Any answer other than Yes cancels the close and keeps the edits.
                if (MessageBox.Show("数据没有保存，是否继续退出?",
                    "请确继续退出",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    != DialogResult.Yes)
                {
                    bContinueClose = false;
                }
            }

            if (!bContinueClose)
            {
                e.Cancel = true;
            }
        }

        //监测单元格修改代码

        private void EXFeeGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row, and header changes are ignored.
            if (e.RowIndex >= 0)
            {
                bChanged = true;
                toolStripButton4.Enabled = true;
            }
        }

        //保存按钮

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            DataGridView grid = EXFeeGrid;
            // Pushes the cell still being edited into its Value; without this the last typed entry
            // would be missed.
            grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            if (grid.Rows.Count > 0)
            {

                int curR = 0;
                //检查输入
                //检查行列表

                System.Collections.ArrayList exlist = new System.Collections.ArrayList();
                while (curR < grid.Rows.Count)
                {
                    // Rows missing any of columns 1 to 4 are skipped silently. For example, with
                    // three rows where the second lacks a fee unit, two items are saved.
                    if (grid[1, curR].Value != null &&
                        grid[2, curR].Value != null &&
                        grid[3, curR].Value != null &&
                        grid[4, curR].Value != null)
                    {
                        POJOExfee itm = new POJOExfee();
                        itm.物品名称 = grid[1, curR].Value.ToString();
                        itm.项目名称 = grid[2, curR].Value.ToString();
                        itm.数量单位 = grid[3, curR].Value.ToString();
                        itm.费用单位 = grid[4, curR].Value.ToString();
                        // A new row's hidden cell holds null, and Convert.ToInt32(null) gives 0,
                        // which is the same result as DBNull.
                        itm.项目编号 = grid[5, curR].Value != DBNull.Value ? Convert.ToInt32(grid[5, curR].Value) : 0;
                        exlist.Add(itm);
                    }
                    curR++;
                }

                // When no row is complete, nothing is saved, no message is shown and the form
                // stays open.
                if (exlist.Count>0)
                {
                    if (myDB.模板_表格数据保存(exlist ,修改模式,"附加费模板"))
                    {
                        MessageBox.Show("数据保存完成！");
                        // Cleared before Close so that FormClosing does not ask about unsaved
                        // data.
                        bChanged = false;
                        Close();
                    }
                    else
                    {
                        // Shows the error text that myDB exposes; the form stays open for another
                        // try.
                        MessageBox.Show("数据保存失败:"+myDB.Error );
                    }
                }
            }
        }

   
    }
}
