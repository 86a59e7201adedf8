/*
 * Reads and writes the lease-settlement report data through the shared OleDb connection `conn`,
 * which must already be open because every method runs its commands on it directly. Read methods
 * fetch outbound and inbound bills by joining 合同 with 合同租赁账单, the overall date span of
 * 报表_材料租赁简明结算单I, a material's lease and return totals in a date window, its unit and price, and
 * its decimal places. Write methods empty the report tables, then insert rows either with a fixed
 * column list, with caller-chosen columns, as a monthly line, or as a per-step detail line. OleDb
 * ignores parameter names in text commands and binds by position, so each insert adds its
 * parameters in the same order as its placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using VerifySNO;
using 主界面.BLEntityClass;

namespace 主界面.DALayer
{
    public partial class Database
    {
        /// <summary>
        /// Pairs each contract with its bills and keeps the bills whose direction matches the
        /// contract type: 租出 bills of 租出 contracts and 归还 bills of 租入 contracts. where条件 is spliced
        /// in as raw SQL before the first AND, so it must be a non-empty, valid condition; an empty
        /// string leaves "where  AND". Rows go into ds under tableName, and that same table is
        /// returned, sorted by date, bill type and bill number.
        /// </summary>
        public DataTable GetDataTableBySql多表组合型数据_全部出库单(DataSet ds, string tableName, string where条件)
        {
            string sql = "select a.租赁类型, b.*  from 合同 a, 合同租赁账单 b where " +
                           where条件 + " AND ( a.合同编号=b.合同编号) AND  " +
                "( (a.租赁类型='租出' and b.租还方式='租出') OR ( a.租赁类型='租入' and b.租还方式='归还' )) " +
                "ORDER BY b.租赁日期 asc, b.账单类型 asc, b.账单编号 ASC ";
            OleDbDataAdapter da = new OleDbDataAdapter(sql, conn);
            da.Fill(ds, tableName);
            return ds.Tables[tableName];
        }
        /// <summary>
        /// Mirror of the method above with the pairing reversed: 归还 bills of 租出 contracts and 租出
        /// bills of 租入 contracts. It has the same raw where条件 splice and the same ordering, and
        /// fills and returns ds.Tables[tableName].
        /// </summary>
        public DataTable GetDataTableBySql多表组合型数据_全部入库单(DataSet ds, string tableName, string where条件)
        {
            string sql = "select a.租赁类型, b.*  from 合同 a, 合同租赁账单 b where " +
                           where条件 + " AND ( a.合同编号=b.合同编号) AND " +
                "( ( a.租赁类型='租出' and b.租还方式='归还') OR ( a.租赁类型='租入' and b.租还方式='租出') ) " +
                " ORDER BY b.租赁日期 asc, b.账单类型 asc, b.账单编号 ASC ";
            OleDbDataAdapter da = new OleDbDataAdapter(sql, conn);
            da.Fill(ds, tableName);
            return ds.Tables[tableName];
        }

        /// <summary>
        ///  报表操作 简明表格式化参数
        /// </summary>
        public System.Collections.ArrayList 报表操作_简明表格式化参数()
        {
            // Five standard .NET numeric format strings in a fixed order: F2 rounds to two
            // decimals (12.5 becomes "12.50") and F3 to three (12.5 becomes "12.500").
            System.Collections.ArrayList fmtx = new System.Collections.ArrayList();
            fmtx.Add("F2");
            fmtx.Add("F2");
            fmtx.Add("F3");
            fmtx.Add("F3");
            fmtx.Add("F2");

            return fmtx;
        }
        /// <summary>
        /// 报表操作 取当前合同结算区间
        /// </summary>
        public System.Collections.ArrayList 报表操作_取当前合同结算区间()
        {
            // The aggregate always yields one row, even on an empty table, but both values are
            // then DBNull. In that case rstL stays null and null is returned.
            string sql = "select min(起始日期),max(截止日期) from 报表_材料租赁简明结算单I";
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            OleDbDataReader dr = sc.ExecuteReader();
            System.Collections.ArrayList rstL = null;
            string date = "";
            if (dr.Read())
            {
                if (dr[0] != System.DBNull.Value)
                {
                    rstL = new System.Collections.ArrayList();
                    // A stored value equal to DateTime.MinValue formats as "0001-01-01" and is
                    // shown as a run of spaces instead of a date. The end date is only added when
                    // the start was non-null, so the list can hold one or two entries.
                    date = System.Convert.ToDateTime(dr[0]).ToString("yyyy-MM-dd");
                    if (date == "0001-01-01") rstL.Add("           "); else rstL.Add(date);
                    if (dr[1] != System.DBNull.Value)
                    {
                        date = System.Convert.ToDateTime(dr[1]).ToString("yyyy-MM-dd");
                        if (date == "0001-01-01") rstL.Add("           "); else rstL.Add(date);
                    }
                }
            }
            // Closes the reader before returning so the shared connection is free for the next
            // command.
            dr.Close();
            return rstL;
        }



        /// <summary>
        /// 清空所有结帐统计表
        /// </summary>
        public void 清空所有统计表()
        {
            // Report tables emptied before a settlement run; each one gets its own DELETE with no
            // WHERE, so all rows go.
            string[] tables = {
                "报表_材料租赁汇总结算单I", "报表_材料租赁简明结算单I", "报表_材料租赁简明计算单II",
                "报表_材料租赁简明结算单III", "报表_材料租赁简明计算单IV",
                "报表_材料租赁月汇总_表七_1", "报表_同行拆借比较_表十四" };
            OleDbCommand sc = null;
            string sql = "";
            foreach (string tn in tables)
            {
                sql = "Delete from " + tn;
                // Any exception on one table, such as a missing table, is caught and ignored, and
                // the loop goes on to the next table.
                try
                {
                    sc = new OleDbCommand();
                    sc.Connection = conn;
                    sc.CommandText = sql;
                    sc.CommandType = CommandType.Text;
                    sc.ExecuteNonQuery();
                    sc.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 清空报表十的统计表
        /// </summary>
        public void 清空报表十的统计表()
        {
            //清空结帐月汇总表
            string[] tables = {
                "报表_材料租赁汇总统计表十",
                "报表_材料租赁简明结算单I", "报表_材料租赁简明计算单II",
                "报表_材料租赁简明结算单III", "报表_材料租赁简明计算单IV","报表_材料租赁月汇总_表七_1" };
            // Unlike 清空所有统计表 there is no try here. The first failing DELETE throws to the caller,
            // and tables later in the list are left as they were.
            OleDbCommand sc = null;
            string sql = "";
            foreach (string tn in tables)
            {
                sql = "Delete from " + tn;
                sc = new OleDbCommand();
                sc.Connection = conn;
                sc.CommandText = sql;
                sc.CommandType = CommandType.Text;
                sc.ExecuteNonQuery();
                sc.Dispose();
            }
        }


        /// <summary>
        /// 取指定材料 "特点时间段" 租还数量
        /// </summary>
        public double[] get指定材料_特点时间段_租还数量(int sno, string materialName, DateTime 起点, DateTime 终点)
        {
            // arr[0] ends up as the total quantity leased out and arr[1] as the total returned.
            // Both start at 0 so that a SUM over no rows, which comes back as DBNull, leaves 0.
            double[] arr = new double[2];
            arr[0] = 0; arr[1] = 0;
            // Only bills with 账单类型 below 20 count, and both window ends are inclusive. Example: 租出
            // 10 on a date inside the window, 租出 5 after it, and 归还 3 inside it give {10, 3}.
            string sql = "select sum(租借数量)  from  合同租赁账单 where 合同编号=@sno and 材料类别 = @name and "
                + "租还方式='租出' and  账单类型 < 20  and  ( 租赁日期 >= @start AND  租赁日期 <= @end )  ";
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@sno", OleDbType.Integer); p1.Value = sno;
            OleDbParameter p2 = new OleDbParameter("@name", OleDbType.Char); p2.Value = materialName;
            OleDbParameter p3 = new OleDbParameter("@start", OleDbType.DBDate); p3.Value = 起点;
            OleDbParameter p4 = new OleDbParameter("@end", OleDbType.DBDate); p4.Value = 终点;
            // Positional binding: the order sno, name, start, end must match the order of the
            // placeholders in the SQL.
            sc.Parameters.Add(p1);
            sc.Parameters.Add(p2);
            sc.Parameters.Add(p3);
            sc.Parameters.Add(p4);
            OleDbDataReader dr = sc.ExecuteReader();
            if (dr.Read())
            {
                arr[0] = (dr[0] != System.DBNull.Value) ? System.Convert.ToDouble(dr[0]) : 0;
            }
            dr.Close();
            sc.Dispose();
            // A second command on the same connection, differing from the first only in 租还方式='归还';
            // it runs after the first reader is closed.
            sql = "select sum(租借数量)  from  合同租赁账单 where 合同编号=@sno and 材料类别 = @name and "
                + "租还方式='归还' and  账单类型 < 20 and  ( 租赁日期 >= @start AND  租赁日期 <= @end )  ";
            sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            OleDbParameter p21 = new OleDbParameter("@sno", OleDbType.Integer); p21.Value = sno;
            OleDbParameter p22 = new OleDbParameter("@name", OleDbType.Char); p22.Value = materialName;
            OleDbParameter p23 = new OleDbParameter("@start", OleDbType.DBDate); p23.Value = 起点;
            OleDbParameter p24 = new OleDbParameter("@end", OleDbType.DBDate); p24.Value = 终点;
            sc.Parameters.Add(p21);
            sc.Parameters.Add(p22);
            sc.Parameters.Add(p23);
            sc.Parameters.Add(p24);
            OleDbDataReader dr2 = sc.ExecuteReader();
            if (dr2.Read())
            {
                arr[1] = (dr2[0] != System.DBNull.Value) ? System.Convert.ToDouble(dr2[0]) : 0;
            }
            dr2.Close();
            sc.Dispose();
            return arr;
        }
        /// <summary>
        /// 取当前合同当前材料的数量单位，租金单价、单价单位
        /// </summary>
        public bool get指定合同_指定材料_租赁数据(int sno, string materialName, out string 当前材料_数量单位, out double 当前材料_租金单价, out string 当前材料_单价单位)
        {
            // The outputs are set first so they hold "", 0 and "" when no bill matches.
            当前材料_数量单位 = "";
            当前材料_租金单价 = 0;
            当前材料_单价单位 = "";
            // There is no ORDER BY, so the values come from whichever matching bill the provider
            // returns first. The method returns true whether or not a row was found, and only a
            // thrown exception signals failure.
            string sql = "select * from  合同租赁账单 where 合同编号=@sno and 材料类别 = @name ";
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@sno", OleDbType.Integer); p1.Value = sno;
            OleDbParameter p2 = new OleDbParameter("@name", OleDbType.Char); p2.Value = materialName;
            sc.Parameters.Add(p1);
            sc.Parameters.Add(p2);
            OleDbDataReader dr = sc.ExecuteReader();
            if (dr.Read())
            {
                当前材料_数量单位 = (dr["数量单位"] != System.DBNull.Value) ? dr["数量单位"].ToString() : "";
                当前材料_租金单价 = (dr["租金单价"] != System.DBNull.Value) ? System.Convert.ToDouble(dr["租金单价"]) : 0;
                当前材料_单价单位 = (dr["租金单位"] != System.DBNull.Value) ? dr["租金单位"].ToString() : "";
            }
            dr.Close();
            sc.Dispose();
            return true;
        }

        //-------------------------------------------------------------------------------------------
        //以下为写数据表操作
        public int get材料系数的小数点位数(string material)
        {
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            // Takes the largest 小数点位数 over every 规格表 row for that item name.
            sc.CommandText = "select max(小数点位数)" + "from 规格表 where 物品名称=@name";
            sc.CommandType = CommandType.Text;
            // A null material is sent as an empty string. When no row matches, MAX gives DBNull
            // and the result stays 0.
            OleDbParameter p1 = new OleDbParameter("@name", OleDbType.Char); p1.Value = material ?? "";
            sc.Parameters.Add(p1);
            OleDbDataReader dr = sc.ExecuteReader();

            int 小数点位数 = 0;
            if (dr.Read() && dr[0] != System.DBNull.Value)//运行下面的命令
                小数点位数 = System.Convert.ToInt32(dr[0]);

            dr.Close();
            dr.Dispose();
            sc.Dispose();
            return 小数点位数;
        }
        /// <summary>
        /// 统计表汇总计算--例：“#结算单的结算单 - 租出：三”及其派生
        /// </summary>
        public bool 报表_汇总统计数据_通用写入(
            string mdb表名称, POJOContract 合同, DateTime 起点, DateTime 终点,
            string materialName, double 当前材料_租赁数量, double 当前材料_归还数量,
            double 当前材料_在用数量,
            string 当前材料_数量单位, double 当前材料_租金单价, string 当前材料_单价单位,
            int 当前材料_计租天数, int 当前材料_报停天数,
            double 当前材料_租金计算值, double 当前材料_前期结余,
            int 当前材料_系数小数点位数 = 0, int 累计法1Or倒扣法2 = 1)
        {
            // mdb表名称 is concatenated into the statement and must name an existing table with these
            // columns. The 21 placeholders match p0 to p20 in order, and the contract fields fill
            // the first six columns.
            string sql = "insert into " + mdb表名称 + "(合同编号, 客户名称, 租赁类型, 项目地址, 联系人, 联系电话, " +
                         "材料类别, 起始日期, 截止日期, " +
                         " 租赁天数, 报停天数, 租借数量, 归还数量, 在用数量, 数量单位, " +
                         "租金单价, 单价单位, 产生租金, 前期结余, " +
                         "系数小数位数,累计法倒扣法" +
                         ") values(@sno, @customer, @xtype, @xaddr, @who,@tel, " +
                         "@materials, @startDate, @endDate, @xDays, @stopDays, @num1, @num2, @num3," +
                         " @unit, @price, @punit, @fee, @remain, " +
                         "@coefffractbits,@calcmethod)";
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            OleDbParameter p0 = new OleDbParameter("@sno", OleDbType.Integer); p0.Value = 合同.sno;
            OleDbParameter p1 = new OleDbParameter("@customer", OleDbType.Char); p1.Value = 合同.name;
            OleDbParameter p2 = new OleDbParameter("@xtype", OleDbType.Char); p2.Value = 合同.type;
            OleDbParameter p3 = new OleDbParameter("@xaddr", OleDbType.Char); p3.Value = 合同.address;
            OleDbParameter p4 = new OleDbParameter("@who", OleDbType.Char); p4.Value = 合同.call;
            OleDbParameter p5 = new OleDbParameter("@tel", OleDbType.Char); p5.Value = 合同.phone;

            OleDbParameter p6 = new OleDbParameter("@materials", OleDbType.Char); p6.Value = materialName;
            OleDbParameter p7 = new OleDbParameter("@startDate", OleDbType.DBDate); p7.Value = 起点;
            OleDbParameter p8 = new OleDbParameter("@endDate", OleDbType.DBDate); p8.Value = 终点;

            OleDbParameter p9 = new OleDbParameter("@xDays", OleDbType.Integer); p9.Value = 当前材料_计租天数;
            OleDbParameter p10 = new OleDbParameter("@stopDays", OleDbType.Integer); p10.Value = 当前材料_报停天数;
            OleDbParameter p11 = new OleDbParameter("@num1", OleDbType.Double); p11.Value = 当前材料_租赁数量;
            OleDbParameter p12 = new OleDbParameter("@num2", OleDbType.Double);  p12.Value = 当前材料_归还数量;
            OleDbParameter p13 = new OleDbParameter("@num3", OleDbType.Double); p13.Value = 当前材料_在用数量;
            OleDbParameter p14 = new OleDbParameter("@unit", OleDbType.Char); p14.Value = 当前材料_数量单位;

            OleDbParameter p15 = new OleDbParameter("@price", OleDbType.Double); p15.Value = 当前材料_租金单价;
            OleDbParameter p16 = new OleDbParameter("@punit", OleDbType.Char); p16.Value = 当前材料_单价单位;

            OleDbParameter p17 = new OleDbParameter("@fee", OleDbType.Double); p17.Value = 当前材料_租金计算值;
            OleDbParameter p18 = new OleDbParameter("@remain", OleDbType.Double); p18.Value = 当前材料_前期结余;

            OleDbParameter p19 = new OleDbParameter("@coefffractbits", OleDbType.Integer); p19.Value = 当前材料_系数小数点位数;


            OleDbParameter p20 = new OleDbParameter("@calcmethod", OleDbType.Integer); p20.Value = 累计法1Or倒扣法2;

            sc.Parameters.AddRange(new OleDbParameter[] { p0, p1, p2, p3, p4, p5, p6,
                p7, p8, p9, p10, p11,p12,p13,p14,p15,p16,p17,p18,p19,p20});
            // Any insert failure, such as a wrong table name or a type mismatch, is turned into a
            // false return value.
            try
            {
                sc.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 报表_汇总统计数据_通用写入_按字段
        /// </summary>
        public bool 报表_汇总统计数据_通用写入_按字段(string mdb表名称, params 主界面.COMM.SheetDataItem[] data)
        {
            // An empty field list returns false without building or running a statement.
            if (!(data.Length > 0))
                return false;
            string fds = "", vls = "", oneVls = "";
            List<OleDbParameter> ps = new List<OleDbParameter>();
            // Builds the column list and the placeholders @p0, @p1 and so on in the same order as
            // data. Example: fields 名称 (C, "x") and 数量 (N, "3.5") produce "insert into T(名称, 数量)
            // Values( @p0, @p1 )" with a text parameter and a double parameter.
            for (int i = 0; i < data.Length; i++)
            {
                switch (data[i].字段类型)
                {
                    // Type "C" is sent as Unicode text, with null turned into "". Type "D" passes
                    // the value on as a Date. Every other type code goes through 按字段_创建数值参数.
                    case "C":
                        oneVls = "@p" + i;
                        ps.Add(new OleDbParameter(oneVls, OleDbType.VarWChar) { Value = data[i].字段值 ?? "" });
                        break;
                    case "D":
                        oneVls = "@p" + i;
                        ps.Add(new OleDbParameter(oneVls, OleDbType.Date) { Value = data[i].字段值 });
                        break;
                    default:
                        oneVls = "@p" + i;
                        ps.Add(按字段_创建数值参数(oneVls, data[i].字段值));
                        break;
                }
                // The first field starts both lists and later fields are appended after ", ", so
                // neither list gets a leading separator.
                if (fds == "")
                {
                    fds = data[i].字段名;
                    vls = oneVls;
                }
                else
                {
                    fds = fds + ", " + data[i].字段名;
                    vls = vls + ", " + oneVls;
                }
            }
            string sql = "insert into " + mdb表名称 + "(" + fds + ") Values( " + vls + " )";
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            sc.Parameters.AddRange(ps.ToArray());

            try
            {
                sc.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // A failed insert returns false here before sc.Dispose below is reached.
                return false;
            }
            sc.Dispose();
            return true;
        }
        /// <summary>
        /// Chooses the parameter type from the trimmed text, testing in a fixed order: number, then
        /// boolean, then empty or "null", then plain text.
        /// </summary>
        private static OleDbParameter 按字段_创建数值参数(string name, string text)
        {
            string s = (text ?? "").Trim();
            double number;
            // Invariant culture with NumberStyles.Float accepts forms like "3.5", "-2" and "1e3"
            // but not "1,5". Because numbers are tested first, "1" becomes the double 1 and not a
            // boolean.
            if (double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
                return new OleDbParameter(name, OleDbType.Double) { Value = number };
            bool flag;
            // bool.TryParse accepts "true" and "false" in any letter case, so "False" is stored as
            // a Boolean.
            if (bool.TryParse(s, out flag))
                return new OleDbParameter(name, OleDbType.Boolean) { Value = flag };
            // Empty text, or the word null in any case, becomes a database NULL. Anything left
            // over, such as "1,5", is stored as the trimmed text.
            if (s.Length == 0 || string.Equals(s, "null", StringComparison.OrdinalIgnoreCase))
                return new OleDbParameter(name, OleDbType.VarWChar) { Value = DBNull.Value };
            return new OleDbParameter(name, OleDbType.VarWChar) { Value = s };
        }
        /// <summary>
        /// 报表_月汇总统计数据_写入表七_1
        /// </summary>
        public bool 报表_月汇总统计数据_写入表七_1(string mdb表名称, 主界面.BLEntityClass.POJOContract 合同, double 当前材料_租金计算值)
        {
            string sql = "insert into " + mdb表名称 +
                        "(合同编号,月付租金率,本期应付租金U) " +
                        "values(@sno, @rate, @pay)";
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            // The monthly amount is the computed rent times the contract rate as a percentage; for
            // example, rent 1000 with rate 30 gives 1000 * 30 / 100.00 = 300.
            double 本期应付租金U = 当前材料_租金计算值 * 合同.rate / 100.00;
            OleDbParameter p0 = new OleDbParameter("@sno", OleDbType.Integer); p0.Value = 合同.sno;
            OleDbParameter p1 = new OleDbParameter("@rate", OleDbType.Integer); p1.Value = 合同.rate;
            OleDbParameter p2 = new OleDbParameter("@pay", OleDbType.Char); p2.Value = 本期应付租金U;
            sc.Parameters.AddRange(new OleDbParameter[] { p0, p1, p2 });
            int result = 0;
            try
            {
                // Returns true only when the insert reports at least one affected row, and false
                // on any exception.
                result = sc.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }
            return result > 0;
        }
        /// <summary>
        /// 明细数据单 -- 每笔计算之后的中间数据记录
        /// </summary>
        public bool 报表_明细数据单_单笔计算数据(
            string mdb表名称, POJOContract 合同, DateTime 起点, DateTime 终点,
            string materialName, LeaseMaterialVector vector, int 累计法Or倒扣法, int 计算序号)
        {
            //合同编号, 客户名称, 租赁类型, 材料类别, 项目地址, 联系人, 联系电话, 租还日期, 起始日期, 截止日期, 租赁天数, 报停天数, 租借数量, 归还数量, 在用数量, 数量单位, 前期结余, 租金单价, 单价单位, 产生租金, 累积法倒扣法, 处理标记
            string sql = "insert into " + mdb表名称 +
                        "(合同编号, 客户名称, 租赁类型, 材料类别, 项目地址, 联系人, 联系电话, 租还日期, 起始日期, 截止日期, 租赁天数, 报停天数, 租借数量, 归还数量, 在用数量, 数量单位, 前期结余, 租金单价, 单价单位, 产生租金, 累积法倒扣法, 处理标记) " +
                        "values(@sno, @customer, @xtype, @materials,@xaddr, @who, @tel,@RentDate, @startDate, @endDate, @xDays, @stopDays, @num1, @num2, @num3,  @unit, @remain, @price, @punit, @fee, @method, @simpledDisplay)";
            // In this statement 材料类别 is the fourth column, ahead of 项目地址, so p4 is the material
            // and p5 the address, matching the placeholder order by position.
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@sno", OleDbType.Integer); p1.Value = 合同.sno;
            OleDbParameter p2 = new OleDbParameter("@customer", OleDbType.Char); p2.Value = 合同.name;
            OleDbParameter p3 = new OleDbParameter("@xtype", OleDbType.Char); p3.Value = 合同.type;
            OleDbParameter p4 = new OleDbParameter("@materials", OleDbType.Char); p4.Value = materialName;
            OleDbParameter p5 = new OleDbParameter("@xaddr", OleDbType.Char); p5.Value = 合同.address;
            OleDbParameter p6 = new OleDbParameter("@who", OleDbType.Char); p6.Value = 合同.call;
            OleDbParameter p7 = new OleDbParameter("@tel", OleDbType.Char); p7.Value = 合同.phone;
            OleDbParameter p8 = new OleDbParameter("@rentDate", OleDbType.DBDate); p8.Value = vector.租还日期;
            OleDbParameter p9 = new OleDbParameter("@startDate", OleDbType.DBDate); p9.Value = vector.租还日期_调整;
            OleDbParameter p10 = new OleDbParameter("@endDate", OleDbType.DBDate); p10.Value = vector.结算日期_调整;
            OleDbParameter p11 = new OleDbParameter("@xDays", OleDbType.Integer); p11.Value = vector.总天数;
            OleDbParameter p12 = new OleDbParameter("@stopDays", OleDbType.Integer); p12.Value = vector.报停天数;
            OleDbParameter p13 = new OleDbParameter("@num1", OleDbType.Double);
            OleDbParameter p14 = new OleDbParameter("@num2", OleDbType.Double);
            // A step's quantity goes to 租借数量 when the vector is 租出 and to 归还数量 otherwise, with the
            // other column set to 0. Example: 归还 20 writes num1 = 0 and num2 = 20. The running
            // total 累计数量 goes to 在用数量.
            if (vector.租还方式 == "租出")
            {
                p13.Value = vector.租还数量;
                p14.Value = 0;
            }
            else
            {
                p13.Value = 0;
                p14.Value = vector.租还数量;
            }
            OleDbParameter p15 = new OleDbParameter("@num3", OleDbType.Double); p15.Value = vector.累计数量;
            OleDbParameter p16 = new OleDbParameter("@unit", OleDbType.Char); p16.Value = vector.数量单位;
            OleDbParameter p17 = new OleDbParameter("@remain", OleDbType.Double); p17.Value = vector.前期结余量;
            OleDbParameter p18 = new OleDbParameter("@price", OleDbType.Double); p18.Value = vector.参与计算价格;
            OleDbParameter p19 = new OleDbParameter("@punit", OleDbType.Char); p19.Value = vector.租金单位;
            OleDbParameter p20 = new OleDbParameter("@fee", OleDbType.Double); p20.Value = vector.租金计算值;
            // The method flag is stored as text, so 1 is written as "1" and 2 as "2".
            OleDbParameter p21 = new OleDbParameter("@method", OleDbType.Char); p21.Value = 累计法Or倒扣法.ToString();
            // 处理标记 is "Y" only for the step whose 计算序号 equals the one passed in, and "N" for every
            // other step.
            OleDbParameter p22 = new OleDbParameter("@simpledDisplay", OleDbType.Char); p22.Value = vector.计算序号 == 计算序号 ? "Y" : "N";
            sc.Parameters.AddRange(new OleDbParameter[] { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, p14, p15, p16, p17, p18, p19, p20, p21, p22 });

            int result = 0;
            try
            {
                result = sc.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }
            return result > 0;
        }




        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// 取得所有合同号列表
        /// </summary>
        public System.Collections.ArrayList 查询全部合同号(bool b包含已终止合同)
        {
            System.Collections.ArrayList alist = new System.Collections.ArrayList();
            // By default contracts whose 合同终止标志 is true are left out. Passing true drops the
            // filter so every contract number is listed. Numbers come back as strings in ascending
            // order, without duplicates.
            string sql = "select distinct 合同编号  from 合同 where 合同终止标志 <> true order by 合同编号 asc";
            if (b包含已终止合同)
            {
                sql = "select distinct 合同编号  from 合同  order by 合同编号 asc";
            }
            OleDbCommand sc = new OleDbCommand();
            sc.Connection = conn;
            sc.CommandText = sql;
            sc.CommandType = CommandType.Text;
            OleDbDataReader dr = sc.ExecuteReader();
            while (dr.Read())
            {
                alist.Add(dr[0].ToString());
            }
            dr.Close();
            return alist;
        }
    }
}
