/*
 * Data-access routines for stock statistics and related lookups, all run through the one static
 * OleDb connection shared by the partial Database class. 统计库存量 fills a DataTable row with summed
 * stock movements and contract rental totals; the row is keyed by the material name and spec in
 * its first two columns. 写入库存统计表 reads that same row back, derives current stock and inserts it
 * into 库存明细表, so its output reflects the statistics only if 统计库存量 ran on that row first. The other
 * two methods update a user's password and read a coefficient's decimal-place count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using 主界面.COMM;

namespace 主界面.DALayer
{
    public partial class Database
    {
        //单件对象(只创建一个)
        private static Database _database = null;
        /// <summary>
        /// Every method here builds its command on this connection without opening or closing it.
        /// The connection must already be open before any of them is called.
        /// </summary>
        private static OleDbConnection conn = null;

        //access开发版本，access2007为10;access2000为04
        public static string AccessVersion = "04";

        //access数据库连接字符串
        private static string ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
        "Data Source=|DataDirectory|\\Data\\建筑材料租赁.mdb;Jet OLEDB:Database Password=<db-password>;";
        
        //出租出库单统计库存量的函数
        public bool 统计库存量(DataTable dt, int index)
        { 
            // Column 0 of the row holds the material name and column 1 the spec; both queries
            // below filter on these two values.
            string material = dt.Rows[index][0].ToString();
            string spec = dt.Rows[index][1].ToString();
            // Grouped by 登记类型, so each registration type yields one row of summed 件数 and 数量 for
            // this material and spec.
            string sql = "select 登记类型, sum(件数) as 件数A, sum(数量) as 数量B from 库存表 where 物品名称=@material and 规格名称=@spec group by 登记类型";
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            //准备数据
            OleDbParameter name = new OleDbParameter("@material",OleDbType.Char);
            name.Value = material;
            OleDbParameter spec_ = new OleDbParameter("@spec", OleDbType.Char);
            spec_.Value = spec;
            // OleDb binds text-command parameters by position, not by name. The Add order must
            // therefore match the order of the @ placeholders in the SQL.
            cmd.Parameters.Add(name);
            cmd.Parameters.Add(spec_);
            OleDbDataReader reader = cmd.ExecuteReader();
            string bill_type = "";
            while (reader.Read())
            {
                bill_type = reader[0].ToString();
                // Only these four registration types are copied into the row and any other type is
                // ignored. A type with no stock records leaves its two columns holding whatever
                // the row already had.
                switch (bill_type)
                {
                    case "购入":
                        dt.Rows[index]["购入件数"] = Convert.ToInt32(reader["件数A"]);
                        dt.Rows[index]["购入数量"] = Convert.ToDouble(reader["数量B"]);
                        break;
                    case "调出":
                        dt.Rows[index]["调拨出件数"] = Convert.ToInt32(reader["件数A"]);
                        dt.Rows[index]["调拨出数量"] = Convert.ToDouble(reader["数量B"]);
                        break;
                    case "调入":
                        dt.Rows[index]["调拨入件数"] = Convert.ToInt32(reader["件数A"]);
                        dt.Rows[index]["调拨入数量"] = Convert.ToDouble(reader["数量B"]);
                        break;
                    case "报损":
                        dt.Rows[index]["报损件数"] = Convert.ToInt32(reader["件数A"]);
                        dt.Rows[index]["报损数量"] = Convert.ToDouble(reader["数量B"]);
                        break;
                }
            }
            // The reader must be closed before the command executes again on the same connection.
            reader.Close();
            reader.Dispose();
            //合同统计账单
            sql = "select b.租赁类型, a.租还方式, a.赔偿标志, sum(a.租借件数) as 件数A, sum(a.租借数量) as 数量B from 合同租赁账单 a, 合同 b " +
                      " where a.材料类别=@material and a.材料规格=@spec and a.合同编号=b.合同编号 " +
                      " and a.账单类型<20 group by b.租赁类型,a.租还方式, a.赔偿标志";
            // Only bills with 账单类型 below 20 are joined to their contract. Because grouping also
            // includes 赔偿标志, one lease-type/return-mode pair can come back as two rows (flag true
            // and flag false), which is why the totals below use += rather than plain assignment.
            double zr = 0, zr_g=0, zgh_gr=0, zgh_g=0, zc_gr=0, zc_g=0, zcgh_gr=0, zcgh_g=0, pc_gr=0, pc_g=0;
            cmd.CommandText = sql;
            // Re-adding the same parameter objects after clearing keeps their values and restores
            // the material-then-spec order the new SQL needs.
            cmd.Parameters.Clear();
            cmd.Parameters.Add(name);
            cmd.Parameters.Add(spec_);
            reader = cmd.ExecuteReader();
            string 租赁类型 = "";
            string 租还方式 = "";
            bool 赔偿标志 = false;
            while (reader.Read())
            {
                租赁类型 = reader[0].ToString();
                租还方式 = reader[1].ToString();
                // reader[3] is the summed 件数A and reader[4] the summed 数量B.
                赔偿标志 = Convert.ToBoolean(reader[2]);
                if (租赁类型 == "租入" && 租还方式 == "租出")
                {
                    zr += 
                        ClassDataValuePaser.getDBDouble(reader[3]);
                    zr_g += ClassDataValuePaser.getDBDouble(reader[4]);
                }
                else if (租赁类型 == "租入" && 租还方式 == "归还")
                {
                    zgh_gr += ClassDataValuePaser.getDBDouble(reader[3]);
                    zgh_g += ClassDataValuePaser.getDBDouble(reader[4]);
                }
                else if (租赁类型 == "租出" && 租还方式 == "租出")
                {
                    zc_gr += ClassDataValuePaser.getDBDouble(reader[3]);
                    zc_g += ClassDataValuePaser.getDBDouble(reader[4]);
                }
                else if (租赁类型 == "租出" && 租还方式 == "归还")
                {
                    zcgh_gr += ClassDataValuePaser.getDBDouble(reader[3]);
                    zcgh_g += ClassDataValuePaser.getDBDouble(reader[4]);
                    // A compensated return counts in both the 租出归还 totals and the 赔偿 totals.
                    // Example: rows (租出, 归还, true, 5, 10) and (租出, 归还, false, 3, 6) give 租出归还件数 8,
                    // 租出归还数量 16, 赔偿件数 5 and 赔偿数量 10.
                    if (赔偿标志) { 
                        pc_gr += ClassDataValuePaser.getDBDouble(reader[3]);
                        pc_g += ClassDataValuePaser.getDBDouble(reader[4]);
                    }
                }
            }
            reader.Close();
            reader.Dispose();
            // All ten rental columns are always written, so a material with no matching bills gets
            // zeros here, unlike the four stock pairs filled above.
            dt.Rows[index]["租入件数"] = zr;
            dt.Rows[index]["租入数量"] = zr_g;
            dt.Rows[index]["租入归还件数"] = zgh_gr;
            dt.Rows[index]["租入归还数量"] = zgh_g;
            dt.Rows[index]["租出件数"] = zc_gr;
            dt.Rows[index]["租出数量"] = zc_g;
            dt.Rows[index]["租出归还件数"] = zcgh_gr;
            dt.Rows[index]["租出归还数量"] = zcgh_g;
            dt.Rows[index]["赔偿件数"] = pc_gr;
            dt.Rows[index]["赔偿数量"] = pc_g;
            cmd.Dispose();
            // Returns true whenever it finishes; a failing query surfaces as an exception, never
            // as false.
            return true;
        }

        public bool 写入库存统计表(DataTable dt, int index) {
            // Reads the same material and spec keys from columns 0 and 1 that 统计库存量 used.
            string material = dt.Rows[index][0].ToString();
            string spec = dt.Rows[index][1].ToString();
            string columnsall = "物品名称,规格名称,购入件数,购入数量,报损件数,报损数量,调拨入件数,调拨入数量,调拨出件数,调拨出数量," +
                                 "租入件数,租入数量,租入归还件数,租入归还数量,租出件数,租出数量,租出归还件数,租出归还数量,赔偿件数,赔偿数量,现库存件数,现库存数量";
            // The placeholders follow columnsall one for one. Because OleDb binds by position, the
            // AddRange array further down must keep this exact order too.
            string valuesall = "@name,@spec,@gr_x,  @gr_n,   @bs_x,@bs_n,    @dbr_x,@dbr_n,   @dbc_x,@dbc_n,@zr_x,  @zr_n,   @zrgh_x,@zrgh_n,@zc_x,@zc_n,     @zcgh_x,@zcgh_n,   @pc_x,@pc_n,@xkc_x, @xkc_n";
            string sql = "insert into 库存明细表(" + columnsall + ")values(" + valuesall + ")";
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            //准备数据
            OleDbParameter name = new OleDbParameter("@name", OleDbType.Char);
            name.Value = material;
            OleDbParameter spec_ = new OleDbParameter("@spec", OleDbType.Char);
            spec_.Value = spec;
            //购入
            OleDbParameter gr_x = new OleDbParameter("@gr_x", OleDbType.Double);
            gr_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["购入件数"]);
            OleDbParameter gr_n = new OleDbParameter("@gr_n",OleDbType.Double);
            gr_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["购入数量"]);
            //报损
            OleDbParameter bs_x = new OleDbParameter("@bs_x", OleDbType.Double);
            bs_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["报损件数"]);
            OleDbParameter bs_n = new OleDbParameter("@bs_n", OleDbType.Double);
            bs_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["报损数量"]);
            //调入
            OleDbParameter dbr_x = new OleDbParameter("@dbr_x", OleDbType.Double);
            dbr_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["调拨入件数"]);
            OleDbParameter dbr_n = new OleDbParameter("@dbr_n", OleDbType.Double);
            dbr_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["调拨入数量"]);
            //调出
            OleDbParameter dbc_x = new OleDbParameter("@dbc_x", OleDbType.Double);
            dbc_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["调拨出件数"]);
            OleDbParameter dbc_n = new OleDbParameter("@dbc_n", OleDbType.Double);
            dbc_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["调拨出数量"]);
            //租入
            OleDbParameter zr_x = new OleDbParameter("@zr_x", OleDbType.Double);
            zr_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["租入件数"]);
            OleDbParameter zr_n = new OleDbParameter("@zr_n", OleDbType.Double);
            zr_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["租入数量"]);
            //租入归还
            OleDbParameter zrgh_x = new OleDbParameter("@zrgh_x", OleDbType.Double);
            zrgh_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["租入归还件数"]);
            OleDbParameter zrgh_n = new OleDbParameter("@zrgh_n", OleDbType.Double);
            zrgh_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["租入归还数量"]);
            //租出
            OleDbParameter zc_x = new OleDbParameter("@zc_x", OleDbType.Double);
            zc_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["租出件数"]);
            OleDbParameter zc_n = new OleDbParameter("@zc_n", OleDbType.Double);
            zc_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["租出数量"]);
            //租出归还
            OleDbParameter zcgh_x = new OleDbParameter("@zcgh_x", OleDbType.Double);
            zcgh_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["租出归还件数"]);
            OleDbParameter zcgh_n = new OleDbParameter("@zcgh_n", OleDbType.Double);
            zcgh_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["租出归还数量"]);
            //赔偿
            OleDbParameter pc_x = new OleDbParameter("@pc_x", OleDbType.Double);
            pc_x.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["赔偿件数"]);
            OleDbParameter pc_n = new OleDbParameter("@pc_n", OleDbType.Double);
            pc_n.Value = ClassDataValuePaser.getDouble(dt.Rows[index]["赔偿数量"]);
            //累计计算库存剩余量
            double xkc_x = 0;
            double xkc_n = 0;
            // Current pieces are purchased − damaged + transferred in − transferred out + rented
            // in − rented-in returned − rented out + rented-out returned. The 赔偿 counts are stored
            // but not included. Example: 100 − 5 + 10 − 20 + 30 − 10 − 50 + 40 = 95.
            xkc_x = ClassDataValuePaser.getDouble(dt.Rows[index]["购入件数"])
            - ClassDataValuePaser.getDouble(dt.Rows[index]["报损件数"])
            + ClassDataValuePaser.getDouble(dt.Rows[index]["调拨入件数"])
            - ClassDataValuePaser.getDouble(dt.Rows[index]["调拨出件数"])
            + ClassDataValuePaser.getDouble(dt.Rows[index]["租入件数"])
            - ClassDataValuePaser.getDouble(dt.Rows[index]["租入归还件数"])
            - ClassDataValuePaser.getDouble(dt.Rows[index]["租出件数"])
            + ClassDataValuePaser.getDouble(dt.Rows[index]["租出归还件数"]);
            // Quantity applies the same formula to the 数量 columns and is computed separately from
            // the pieces total.
            xkc_n = ClassDataValuePaser.getDouble(dt.Rows[index]["购入数量"])
            - ClassDataValuePaser.getDouble(dt.Rows[index]["报损数量"])
            + ClassDataValuePaser.getDouble(dt.Rows[index]["调拨入数量"])
            - ClassDataValuePaser.getDouble(dt.Rows[index]["调拨出数量"])
            + ClassDataValuePaser.getDouble(dt.Rows[index]["租入数量"])
            - ClassDataValuePaser.getDouble(dt.Rows[index]["租入归还数量"])
            - ClassDataValuePaser.getDouble(dt.Rows[index]["租出数量"])
            + ClassDataValuePaser.getDouble(dt.Rows[index]["租出归还数量"]);
            OleDbParameter xkc_x_param = new OleDbParameter("@xkc_x",OleDbType.Double);
            xkc_x_param.Value = xkc_x;
            OleDbParameter xkc_n_param = new OleDbParameter("@xkc_n", OleDbType.Double);
            xkc_n_param.Value = xkc_n;
            cmd.Parameters.AddRange(new OleDbParameter[]{name,spec_,gr_x,gr_n,bs_x,bs_n,dbr_x,dbr_n,dbc_x,dbc_n,
                zr_x,zr_n,zrgh_x,zrgh_n,zc_x,zc_n,zcgh_x,zcgh_n,pc_x,pc_n,xkc_x_param,xkc_n_param});
            int i = cmd.ExecuteNonQuery();
            cmd.Dispose();
            // True when the insert added a row.
            return i > 0;
        }

        //修改用户密码
        public bool 修改用户密码(string username, string pwd) {
            string sql = "update 用户表 set 密码 = @pwd where 用户名 = @username";
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            // A null argument becomes an empty string. @pwd is added before @username to match
            // their positional order in the SQL.
            cmd.Parameters.AddWithValue("@pwd", pwd ?? "");
            cmd.Parameters.AddWithValue("@username", username ?? "");
            int i = cmd.ExecuteNonQuery();
            cmd.Dispose();
            // Returns false when no user has that name, since then no row is updated.
            return i > 0;
        }

        public int 取系数的小数点位数(string material, string spec) {
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            // Runs the saved query pro取系数的小数点位数 as a stored procedure, with material and spec as
            // its two inputs in that order.
            cmd.CommandText = "pro取系数的小数点位数";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(new OleDbParameter[]{new OleDbParameter("@material", OleDbType.Char),
                    new OleDbParameter("@spec", OleDbType.Char)});
                cmd.Parameters["@material"].Value = material;
                cmd.Parameters["@spec"].Value = spec;
                OleDbDataReader reader = cmd.ExecuteReader();
                // Falls back to 1 when the procedure returns no rows. Otherwise only the first
                // column of the first row is used.
                int i = 1;
                if (reader.Read()) {
                   i = Convert.ToInt32(reader[0]);
                }
                reader.Close();
            cmd.Dispose();
            return i;
        }
    }
}
