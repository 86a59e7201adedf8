/*
 * Lets the user edit one contract's agreed fees in a grid, one row per fee: fee type, material
 * category, project, unit price, and a unit that is looked up automatically. myDB must be set
 * before Load, because Load and every list or unit lookup call it; setting dx_feeItems redraws the
 * rows. Edits cascade: changing the fee type or material clears the project, picking a project
 * looks up its unit, and clicking an empty project cell loads its choices. Save checks the rows
 * and passes them to the CommitDataForFee subscriber. Closing hides the form and raises CloseForm
 * instead of disposing it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace 主界面
{
    public partial class Form合同附加费赔偿费约定 : Form
    {
        public Form合同附加费赔偿费约定()
        {
            InitializeComponent();
        }

        #region 需要的方法，事件处理，以及一些变量定义

        #region 需要的方法开始

        private void Form合同附加费赔偿费约定_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Builds one POJOContractFees per complete row, rejects bad prices and duplicates, then
        /// raises CommitDataForFee and closes.
        /// </summary>
        private void tsBtnSave_Click(object sender, EventArgs e)
        {
            int rowCount = DGrid.Rows.Count;

            // With AllowUserToAddRows on, the blank new row counts here, but its null fee type
            // makes the loop skip it.
            if (rowCount <= 0) return;

            // Commits a cell still being edited, so a value typed but not yet confirmed is
            // included in the save.
            if (DGrid.IsCurrentCellDirty || DGrid.IsCurrentRowDirty)
            {
                DGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }

            System.Collections.ArrayList feeArrayList = new System.Collections.ArrayList();

            主界面.BLEntityClass.POJOContractFees feeItem = null;

            double dTest = 0.0;

            // A row without fee type, material or price is skipped silently rather than rejected.
            for (int nRow = 0; nRow < DGrid.Rows.Count; nRow++)
            {
                if (DGrid[1, nRow].Value == null)
                {
                    continue;
                }

                if (DGrid[2, nRow].Value == null)
                    continue;

                if (DGrid[4, nRow].Value == null)
                    continue;

                // One price that does not parse as a double stops the whole save, for example
                // "12a"; nothing is committed.
                if (!主界面.COMM.ClassDataValuePaser.IsDouble(DGrid[4, nRow].Value, out dTest))
                {
                    System.Windows.Forms.MessageBox.Show("保存前，请订正费用单价: " + DGrid[4, nRow].Value);
                    return;
                }

                feeItem = new 主界面.BLEntityClass.POJOContractFees();

                feeItem.sno = contractno;
                feeItem.feetype = DGrid[1, nRow].Value.ToString();
                feeItem.name = DGrid[2, nRow].Value.ToString();
                feeItem.priceunit = DGrid[4, nRow].Value.ToString();
                // Project and unit are optional and become "" when empty, so the duplicate check
                // compares them as strings.
                feeItem.project = DGrid[3, nRow].Value != null ? DGrid[3, nRow].Value.ToString() : "";
                feeItem.feeunit = DGrid[5, nRow].Value != null ? DGrid[5, nRow].Value.ToString() : "";

                feeArrayList.Add(feeItem);
            }

            if (相同费用项目检查(feeArrayList))
            {
                System.Windows.Forms.MessageBox.Show("设置了相同的费用项目，请予以修正!");
                return;
            }

            int cnt = feeArrayList.Count;

            // "约定费用" is passed as the first argument, together with the list and the current
            // editing flag. An empty list is still committed, which the next message reports as
            // all items cancelled.
            CommitDataForFee("约定费用",
                feeArrayList,
                _bEditing);

            if (cnt == 0)
            {
                System.Windows.Forms.MessageBox.Show("已经取消了所有费用约定项");

            }
            else
            {
                System.Windows.Forms.MessageBox.Show("费用约定已经保存, 共" + cnt.ToString() + "项");
            }
            // Save is disabled before Close so that FormClosing does not ask for confirmation a
            // second time.
            tsBtnSave.Enabled = false;

            this.Close();
        }

        /// <summary>
        /// Returns true when any two entries share fee type, material and project; price and unit
        /// are not compared. For example, (附加费, A, X) at 5 and (附加费, A, X) at 8 count as
        /// duplicates.
        /// </summary>
        private bool 相同费用项目检查(System.Collections.ArrayList arr)
        {
            if (arr.Count < 2)
                return false;

            // Compares every pair once: i runs to the second-to-last entry and idx starts after i.
            for (int i = 0; i < arr.Count - 1; i++)
            {
                主界面.BLEntityClass.POJOContractFees fee1 = arr[i] as 主界面.BLEntityClass.POJOContractFees;
                for (int idx = i + 1; idx < arr.Count; idx++)
                {
                    主界面.BLEntityClass.POJOContractFees fee2 = arr[idx] as 主界面.BLEntityClass.POJOContractFees;
                    if (fee1.feetype == fee2.feetype && fee1.name == fee2.name && fee1.project == fee2.project)
                    {
                        return true;
                    }

                }
            }

            return false;
        }
        /// <summary>
        /// Fills the material column's drop-down with the keys of the table returned by myDB; the
        /// order follows the Hashtable's key order.
        /// </summary>
        private void Form合同附加费赔偿费约定_Load(object sender, EventArgs e)
        {
            DataGridViewComboBoxColumn colMaterial = (DataGridViewComboBoxColumn)DGrid.Columns[2];

            System.Collections.Hashtable hs = null;

            hs = myDB.getFieldsFor材料类别();
            if (hs != null)
            {
                foreach (string temp in hs.Keys)
                {
                    colMaterial.Items.Add(temp);
                }
            }
        }

        /// <summary>
        /// Empties the grid and resets the toolbar for the current bEditing mode without touching
        /// dx_feeItems.
        /// </summary>
        public void ClearData()
        {
            DGrid.Rows.Clear();
            SetInitToolbarStates(bEditing);
            bChanged = false;
        }
        /// <summary>
        /// Replaces the choices of one combo cell, not the whole column, with the project of each
        /// non-null fee whose unit is not "". Each row therefore keeps its own project list for its
        /// fee type and material.
        /// </summary>
        private void Reload项目名称(string feeType, string Material, int row, int col)
        {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)DGrid.Rows[row].Cells[col];
            cell.Items.Clear();

            主界面.BLEntityClass.POJOContractFees[] fees = myDB.get附加或赔偿费项目(feeType, Material);

            if (fees == null)
                return;
            foreach (主界面.BLEntityClass.POJOContractFees fee in fees)
            {
                if (fee != null)
                    if (fee.feeunit != "")
                    {
                        cell.Items.Add(fee.project);
                    }
            }
        }
        /// <summary>
        /// Writes the unit that myDB returns for type, material and project into the given cell;
        /// the result is always true.
        /// </summary>
        private bool Reload费用单位(string type, string material, string project, int row, int col)
        {
            string str费用单位 = myDB.get附加或赔偿费项目计价单位(type, material, project, "费用单位");

            DGrid[col, row].Value = str费用单位;

            return true;
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// Runs for user edits and for values set in code, including the clearing assignments
        /// below, which re-enter this handler.
        /// </summary>
        private void DGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Any change outside the number column enables Save and Cancel, but only while the
            // grid is editable.
            if (e.ColumnIndex > 0)
            {
                if (!DGrid.ReadOnly)
                {
                    tsBtnSave.Enabled = true;
                    tsBtnCancel.Enabled = true;
                }
            }

            // A chosen project fills in the unit in column 5, only when fee type, material and
            // project are all non-empty.
            if (e.RowIndex >= 0 && (e.ColumnIndex == 3))
            {
                object orgFeeType = DGrid[1, e.RowIndex].Value;
                object orgMaterialName = DGrid[2, e.RowIndex].Value;
                object orgProject = DGrid[3, e.RowIndex].Value;
                if (orgFeeType != null && orgMaterialName != null && orgProject != null)
                {
                    string strFeeType = orgFeeType.ToString();
                    string strMaterialName = orgMaterialName.ToString();
                    string strProject = orgProject.ToString();
                    if (strFeeType != "" && strMaterialName != "" && strProject != "")
                    {
                        Reload费用单位(strFeeType, strMaterialName, strProject, e.RowIndex, 5);
                    }
                }
            }

            // A new fee type makes the old project list invalid, so the project value and its
            // choices are dropped. Because of this, code that loads a row must set the project
            // after the fee type and material.
            if (e.RowIndex >= 0 && (e.ColumnIndex == 1))
            {
                DataGridViewComboBoxCell cellItem = (DataGridViewComboBoxCell)DGrid[3, e.RowIndex];
                cellItem.Value = null;
                cellItem.Items.Clear();
            }

            // A new material also clears the unit, since the unit depends on the material.
            if (e.RowIndex >= 0 && (e.ColumnIndex == 2))
            {
                DataGridViewComboBoxCell cellItem = (DataGridViewComboBoxCell)DGrid[3, e.RowIndex];
                cellItem.Value = null;
                cellItem.Items.Clear();

                DGrid[5, e.RowIndex].Value = null;

            }
        }

        /// <summary>
        /// Renumbers the 序号 column from the rows' current positions.
        /// </summary>
        private void DGrid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            foreach (DataGridViewRow row in DGrid.Rows)
            {
                // All rows are renumbered on every row paint, so the numbers stay 1..n after rows
                // are added or removed. A number is written only where it changed, and not on the
                // new row: each write repaints the cell under Mono, and the new row does not keep it.
                if (!row.IsNewRow && !Equals(row.Cells[0].Value, row.Index + 1))
                    row.Cells[0].Value = row.Index + 1;
            }
        }
        private void DGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

        }
        /// <summary>
        /// Handles the delete link and the lazy loading of project choices; does nothing unless
        /// bEditing is true.
        /// </summary>
        private void DGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!bEditing) return;


            if (e.ColumnIndex == DGrid.Columns["删除"].Index)
            {
                int rowNo = e.RowIndex;
                // RemoveAt throws for the header row (index -1) or the uncommitted new row; such
                // exceptions are ignored and nothing changes.
                try
                {
                    DGrid.Rows.RemoveAt(rowNo);
                    bChanged = true;
                    tsBtnCancel.Enabled = true;
                    tsBtnCancel.Visible = true;
                    tsBtnSave.Enabled = true;
                    tsBtnSave.Visible = true;

                    CellDataChanged();
                }
                catch (Exception)
                {

                }
            }

            if (e.RowIndex < 0 || e.ColumnIndex <= 0)
                return;
            switch (e.ColumnIndex)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)DGrid[e.ColumnIndex, e.RowIndex];
                    if (cell == null)
                        return;
                    // The list is loaded only while it is empty, so it is loaded at most once
                    // after each clear, and an existing list is reused.
                    if (cell.Items.Count > 0)
                        return;
                    object o1 = DGrid[1, e.RowIndex].Value;
                    if (o1 != null)
                    {
                        string strFeeType = o1.ToString();

                        object o2 = DGrid[2, e.RowIndex].Value;
                        if (o2 != null)
                        {
                            string strMaterialName = o2.ToString();
                            // Project lists are loaded only for the two fee types offered by the
                            // fee-type column.
                            if (strFeeType == "附加费" || strFeeType == "赔偿费")
                            {
                                if (strMaterialName != "")
                                {
                                    Reload项目名称(strFeeType, strMaterialName, e.RowIndex, 3);

                                }
                            }
                        }
                    }
                    break;
                // A click on the price cell already counts as a change, before any value is typed.
                case 4:

                    bChanged = true;
                    tsBtnCancel.Enabled = true;
                    tsBtnSave.Enabled = true;

                    CellDataChanged();
                    break;

                case 5:
                    break;
                default:
                    break;
            }
        }

        private void DGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        private void tsBtnQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Cancels every close and hides the form instead, so the instance and its data stay
        /// available. When Save is still enabled the user must confirm first, and answering No
        /// keeps the form open.
        /// </summary>
        private void Form合同附加费赔偿费约定_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            if (tsBtnSave.Enabled)
            {
                if (System.Windows.Forms.MessageBox.Show("确认退出？", "操作提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
            }

            // CloseForm is raised before the hide, and only when the close is not aborted.
            if (CloseForm != null)
                CloseForm();

            this.Hide();
        }

        /// <summary>
        /// Makes the grid editable and shows the blank new row; the button stays disabled
        /// afterwards.
        /// </summary>
        private void tsBtnAddNew_Click(object sender, EventArgs e)
        {
            DGrid.ReadOnly = false;
            DGrid.AllowUserToAddRows = true;
            tsBtnAddNew.Enabled = false;
        }

        /// <summary>
        /// Handling DataError stops the grid's default error dialog, for example for a combo value
        /// missing from its list, and the error is dropped.
        /// </summary>
        private void DGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Enables the Delete button only when the grid is editable and at least one whole row is
        /// selected.
        /// </summary>
        private void DGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (!DGrid.ReadOnly)
            {
                if (DGrid.SelectedRows.Count > 0)
                {
                    tsBtnDelete.Enabled = true;
                }
            }
        }

        #endregion

        #region 事件对应的方法区
        /// <summary>
        /// Asks only when rows exist and bChanged is set. Answering Yes redraws the rows from
        /// dx_feeItems, which discards the edits, and then closes. Otherwise Close still passes
        /// through FormClosing, which asks when Save is enabled.
        /// </summary>
        private void tsBtnCancel_Click(object sender, EventArgs e)
        {
            if (DGrid.Rows.Count > 0)
            {
                if (bChanged)
                {
                    if (MessageBox.Show("确认要放弃本次的录入或修改的内容？",
                    "放弃操作的确认",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
                    {
                        DX_DisplayItems();
                        bChanged = false;
                        tsBtnCancel.Enabled = false;
                        tsBtnSave.Enabled = false;

                        this.Close();
                        return;
                    }
                    else
                        return;
                }
            }
            this.Close();
        }

        /// <summary>
        /// Removes the first selected row; any exception from the removal is ignored.
        /// </summary>
        private void tsBtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (DGrid.SelectedRows.Count > 0)
                {
                    DGrid.Rows.Remove(DGrid.SelectedRows[0]);
                    DGrid.Refresh();
                }
            }
            catch (Exception)
            {

            }

        }
        #endregion
        #endregion

        #region 代理申明
        /// <summary>
        /// Raised from FormClosing just before the form hides.
        /// </summary>
        public event 主界面.CloseSubForm CloseForm;
        /// <summary>
        /// Receives the label "约定费用", the list of fee items and the editing flag when Save
        /// succeeds.
        /// </summary>
        public event 主界面.CommitData CommitDataForFee;
        /// <summary>
        /// Raised after a row is removed by the delete link or a price cell is clicked.
        /// </summary>
        public event 主界面.DataChanged CellDataChanged;
        #endregion

        /// <summary>
        /// Reads the grid's ReadOnly, column 1's ReadOnly and the grid's Enabled state, then makes
        /// the grid editable and shows the three earlier values.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            bool y1 = DGrid.ReadOnly;
            bool y2 = DGrid.Columns[1].ReadOnly;
            bool y3 = DGrid.Enabled;

            DGrid.ReadOnly = false;
            MessageBox.Show("ReadOnly= " + y1 + "," + y2 + "," + y3);
        }
    }
}
