/*
 * Moves a DataGridView row to a new position.
 */
namespace 主界面.COMM
{
    using System.Windows.Forms;

    internal class GridOperate
    {
        /// <summary>
        /// Removes the row at oldRow and inserts the first selected row at destRow, so oldRow
        /// should be that row's index; grids with one or zero rows are left unchanged, and true is
        /// returned either way.
        /// </summary>
        public static bool SwapRowForGrid(DataGridView grid, int destRow, int oldRow)
        {
            if (grid.Rows.Count > 1)
            {
                DataGridViewRow row = grid.SelectedRows[0];
                grid.Rows.RemoveAt(oldRow);
                grid.Rows.Insert(destRow, row);
            }
            return true;
        }
    }
}
