/*
 * Writes diagnostic text to a per-day log file in the application's base directory and handles
 * data backups. DebugToFile's methods all build the same dated file name, so ClearDebugData
 * deletes the current day's log and the three print methods append to it. DBBackAndRestoreClass
 * reads and stores the backup folder in the application settings, copies files in either
 * direction, makes timestamped backup names and keeps a one-line backup log. Most methods catch
 * exceptions and report failure as false or a marker string instead of throwing.
 */
namespace 主界面.COMM
{
    using 主界面.BLEntityClass;
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Text;

    internal class DebugToFile
    {
        public static void ClearDebugData()
        {
            try
            {
                // The name holds only the current date, so logs from earlier days are never
                // removed, and any failure to delete is ignored.
                string fileName = AppDomain.CurrentDomain.BaseDirectory + DateTime.Now.ToString("yyyy-MM-dd") + " 运行记录.TXT";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void PrintProcessData(POJOContract 合同, ArrayList 计算表, string 调试过程名)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(Environment.NewLine + "=============" + 调试过程名 + "(" + DateTime.Now.ToShortTimeString() + ")=============" + Environment.NewLine);
            // The contract header records the settings that steer the calculation so each dump can
            // be read against them.
            stringBuilder.AppendLine("合同号:" + 合同.sno.ToString() + ", 多还处理方式:" + 合同.moreback + ",租金计算方式：" + 合同.rentmethod + ", 计算方式：" + 合同.calcmethod + ",报停日期设置:" + 合同.setstopdateflag.ToString());
            // A null table writes the 计算单为空 marker instead of rows; a non-null table writes one
            // line per element using that element's ToString.
            if (计算表 != null)
            {
                for (int j = 0; j < 计算表.Count; j++)
                {
                    LeaseMaterialVector vector = 计算表[j] as LeaseMaterialVector;
                    stringBuilder.AppendLine(vector.ToString());
                }
            }
            else
            {
                stringBuilder.AppendLine("计算单为空");
            }
            stringBuilder.AppendLine("-------------------------------------------------------");
            stringBuilder.AppendLine("");
            // The path is rebuilt at write time, so output produced after midnight goes to the
            // next day's file.
            string path = AppDomain.CurrentDomain.BaseDirectory + DateTime.Now.ToString("yyyy-MM-dd") + " 运行记录.TXT";
            // The second argument true opens in append mode, so earlier entries of the day stay
            // and the file is created if missing.
            StreamWriter writer = new StreamWriter(path, true);
            writer.WriteLine(stringBuilder.ToString());
            writer.Close();
        }

        /// <summary>
        /// Like PrintProcessData, this appends to the dated file, so earlier entries of the day stay.
        /// </summary>
        public static void PrintProcessInfor(POJOContract 合同, ArrayList 计算表, string 过程信息)
        {
            StringBuilder sb = new StringBuilder(Environment.NewLine + "=============" + 过程信息 + "(" + DateTime.Now.ToShortTimeString() + ")=============" + Environment.NewLine);
            sb.AppendLine("合同号:" + 合同.sno.ToString() + ", 多还处理方式:" + 合同.moreback + ",租金计算方式：" + 合同.rentmethod + ", 计算方式：" + 合同.calcmethod + ",报停日期设置:" + 合同.setstopdateflag.ToString());
            sb.AppendLine("-------------------------------------------------------");
            sb.AppendLine("");
            string path = AppDomain.CurrentDomain.BaseDirectory + DateTime.Now.ToString("yyyy-MM-dd") + " 运行记录.TXT";
            // Write is used rather than WriteLine because the builder already ends with the
            // separator and a blank line.
            StreamWriter sw = File.AppendText(path);
            sw.Write(sb.ToString());
            sw.Close();
        }

        /// <summary>
        /// Each row is written as one column:[value] line per column, followed by a dashed
        /// separator line.
        /// </summary>
        public static void PrintDataTable(string title, DataTable dt)
        {
            int iNumCols = dt.Columns.Count;
            int iNumRows = dt.Rows.Count;
            string[] sColHeaders = new string[iNumCols];
            string sLogString = "";
            for (int k = 0; k < iNumCols; k++)
            {
                sColHeaders[k] = dt.Columns[k].ColumnName;
            }
            for (int j = 0; j < iNumRows; j++)
            {
                for (int k = 0; k < iNumCols; k++)
                {
                    // A database null in a DataRow is DBNull rather than null, so it takes this
                    // branch and prints as empty brackets, for example 数量:[].
                    if (dt.Rows[j][k] != null)
                    {
                        sLogString = sLogString + sColHeaders[k] + ":[" + dt.Rows[j][k].ToString() + "]" + Environment.NewLine;
                    }
                    else
                    {
                        sLogString = sLogString + sColHeaders[k] + ":[--]" + Environment.NewLine;
                    }
                }
                sLogString = sLogString + "-----------" + Environment.NewLine;
            }
            string fileName = AppDomain.CurrentDomain.BaseDirectory + DateTime.Now.ToString("yyyy-MM-dd") + " 运行记录.TXT";
            StreamWriter sw = new StreamWriter(fileName, true);
            sw.WriteLine("DataTable输出：" + title);
            sw.WriteLine("=====================================================================================");
            sw.Write(sLogString);
            sw.WriteLine("");
            sw.Close();
        }
    }

    public class DBBackAndRestoreClass
    {
        public static string getDefaultPath()
        {
            string strKeyName = "数据备份路径";
            // The setting keyed 数据备份路径 supplies the folder; the fixed drive path is used only when
            // that value is null.
            string oPath = 主界面.Properties.Settings.Default[strKeyName].ToString();
            string sPath = @"D:\租赁数据备份";
            if (oPath != null)
            {
                sPath = oPath;
            }
            // Directory creation failures are swallowed, so the returned path may still not exist.
            if (!Directory.Exists(sPath))
            {
                try
                {
                    Directory.CreateDirectory(sPath);
                }
                catch (Exception)
                {
                }
            }
            return sPath;
        }

        public static bool setDefaultPath(string path)
        {
            string strKeyName = "数据备份路径";
            try
            {
                // The value is changed in the settings object only; this method does not call
                // Save, so persisting it across runs is left to callers.
                主界面.Properties.Settings.Default[strKeyName] = path;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool BackFile(string sourceFile, string destFile)
        {
            try
            {
                // File.Copy without the overwrite flag fails when destFile already exists, and
                // that failure comes back as false.
                File.Copy(sourceFile, destFile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool RestoreFile(string sourceFileName, string destFileName)
        {
            try
            {
                // As with BackFile, restoring onto an existing file returns false, so the target
                // must be removed first for a restore to succeed.
                File.Copy(sourceFileName, destFileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string CreateBackFileName()
        {
            // The timestamp goes down to the second, so two backups started within the same second
            // get the same name and the second copy fails.
            return "数据备份_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".mdb";
        }

        public static bool DoBackLog(string logFile, string infor)
        {
            try
            {
                // FileMode.Create truncates any existing log, so the file only ever holds the
                // latest entry.
                FileStream logStream = new FileStream(logFile, FileMode.Create, FileAccess.Write);
                StreamWriter logSw = new StreamWriter(logStream);
                logSw.WriteLine(infor);
                logSw.Close();
                logStream.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string ReadBackLog(string logFile)
        {
            StreamReader logSr;
            string sLog;
            try
            {
                // A missing log yields the 数据未备份 marker instead of an exception.
                if (!File.Exists(logFile))
                {
                    return "(数据未备份)";
                }
                logSr = new StreamReader(logFile);
                // Only the first line is returned, matching the single line DoBackLog writes; an
                // empty file gives null.
                sLog = logSr.ReadLine();
                logSr.Close();
                return sLog;
            }
            catch (IOException)
            {
                return "(没有找到以前的备份记录)";
            }
        }
    }
}
