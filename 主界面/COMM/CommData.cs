/*
 * Holds small shared helpers. The first is a plain record of one form field's name, type and
 * value. The second searches a grid column and selects and scrolls to the first row whose cell
 * text starts with a given string. The third is a registration record that fills itself from
 * stored registration items. ClassRegisterItems is created with the application name, and Load
 * must then be called to fill the other fields; until then they keep their defaults.
 */
using System;
using System.Windows.Forms;
using 主界面;
using VerifySNO;
using Microsoft.Reporting.WinForms;

namespace 主界面
{
    namespace COMM
    {
        /// <summary>
        /// 表单数据项
        /// </summary>
        public class SheetDataItem
        {
            public string 字段名 = ""; //列名称,唯并且有意义
            public string 字段类型 = ""; //文本,文本变长, 整形数值,..
            public string 字段值 = ""; //该列中的数据值

            public SheetDataItem(string name = "", string xtype = "", string v = "")
            {
                //构造函数对成员进行赋值
                字段名 = name; //列名称,唯并且有意义
                字段类型 = xtype; //文本,文本变长, 整形数值,..
                字段值 = v; //该列中的数据值
            }
        }

        /// <summary>
        /// 表格单元格检索
        /// </summary>
        public class RetrieveGridCell
        {
            /// <summary>
            /// The match is an exact prefix comparison, and the method stops at the first matching
            /// row. Example: dest "AB" against cells null, "A", "ABC": the null cell and the
            /// too-short "A" are skipped, and "ABC".Substring(0,2) equals "AB", so that row is
            /// selected and true is returned. An empty dest has length 0 and matches the first
            /// non-null cell.
            /// </summary>
            public static bool CellLikeString(DataGridView grid, int col, string dest)
            {
                //检查grid控件中的col列是否有以dest开头的单元格，如有则选中该行
                string CellValue = dest;
                if (CellValue == null)
                {
                    return false;
                }

                int CellNumber = col;
                int CellLength = CellValue.Length;

                for (int i = 0; i < grid.Rows.Count; i++)
                {
                    //遍历grid的所有行
                    if (grid.Rows[i].Cells[CellNumber].Value == null)
                    {
                        continue;
                    }
                    string cv = grid.Rows[i].Cells[CellNumber].Value.ToString();
                    if (cv.Length < CellLength)
                    {
                        continue;
                    }
                    if (cv.Substring(0, CellLength) == CellValue)
                    {
                        grid.Rows[i].Selected = true;
                        // The grid scrolls only when the matched row is off screen, so an already
                        // visible match leaves the view where it is.
                        if (!grid.Rows[i].Displayed)
                        {
                            //使可见
                            grid.FirstDisplayedScrollingRowIndex = i;
                        }
                        return true;
                    }
                }
                return false;
            }
        }

        ///以下是注册模块

        /// <summary>
        /// 注册信息_信息提示，处理对象
        /// </summary>
        public class Class注册信息看板
        {
            /// <summary>
            /// 注册信息看板，初始化
            /// </summary>
            public Class注册信息看板()
            {
            }
        }

        /// <summary>
        /// 注册信息处理类
        /// </summary>
        public class ClassRegisterItems
        {
            public string PIN = "";
            public string softName;
            public string softVer;
            public DateTime RegDate;
            public string RegCode;
            public string company;
            public string who;
            public string tel;
            public bool registered;

            public ClassRegisterItems(string AppName)
            {
                softName = AppName;
            }

            /// <summary>
            /// 读取注册内容，并构造返回信息，并给外部使用的参数赋值
            /// </summary>
            public void Load( out string mode)
            {
                // Load reads indices 0 to 10, so it needs at least eleven items from
                // ReadAllRegisterItems. mode starts as the registered label and is overwritten for
                // the unregistered and failed-validation cases.
                RegisterInfor ri = new RegisterInfor();
                string[] buffer = ri.ReadAllRegisterItems();
                mode = "(已注册)";
                // TRUE in any casing counts as registered; any other text counts as not
                // registered.
                registered = buffer[0].ToUpper() == "TRUE" ? true : false;
                softVer = buffer[1];
                DateTime rd;
                // A date that does not parse falls back to today.
                if (DateTime.TryParse(buffer[2], out rd))
                {
                    RegDate = rd;
                }
                else
                {
                    RegDate = DateTime.Today;
                }
                PIN = buffer[3];
                RegCode = buffer[4];
                // The contact fields first take items 8 to 10. They are replaced by items 5 to 7
                // only when the dongle check below passes.
                company = buffer[8];
                who = buffer[9];
                tel = buffer[10];
                if (registered)
                {
                    // Hyphens are removed from PIN and code before the check, so dashed and
                    // undashed forms are compared the same way. If the check fails, the record is
                    // marked unregistered and given the unverified label.
                    if (ClassDongleAndCrypt.DongleValidCompanyName(PIN.Replace("-", ""), RegCode.Replace("-", ""), buffer[5]))
                    {
                        company = buffer[5];
                        who = buffer[6];
                        tel = buffer[7];
                    }
                    else
                    {
                        mode = "(未验证)";
                        registered = false;
                    }
                }
                else
                {
                    mode = "(未注册)";
                }
            }
        }
    }
}
