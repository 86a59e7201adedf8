/*
 * Static helpers that act on a DataGridView: one blanks chosen cells in a single row, the other
 * scans one column for a repeated value.
 */
using System;
using System.Windows.Forms;

namespace 主界面.COMM
{
    public class ClassDisplayProcess
    {
        //清空指定网格的单元格内容
        public static void ClearGridCells(DataGridView grid, int row, int[] columns, bool state = false)
        {
            for (int i = 0; i < columns.Length; i++)
            {
               // Cells get an empty string, not null. An out-of-range row or column index throws
               // from the grid indexer.
               grid[columns[i], row].Value = "";
            }
        }
        //网格指定列中是否有重复值
        public static bool Check有设置重复行(DataGridView grid,int col) { 
            if (grid.Rows.Count<2){
              return false;  
            }
            string str1="";
            string str2="";
            for (int i = 0; i < grid.Rows.Count-1; i++)
            {
                if (grid[col, i].Value != null)
                {
                    // Values are compared as trimmed strings, so " 5" and "5" match, and two
                    // non-null blank cells also match. Null cells are skipped on both sides of the
                    // comparison.
                    str1 = grid[col, i].Value.ToString().Trim();
                    for (int j = i + 1; j < grid.Rows.Count; j++)
                    {
                        if (grid[col, j].Value != null)
                        {
                            str2 = grid[col, j].Value.ToString().Trim();
                            if (str2 == str1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
