/*
 * Builds and stores report rows for a rental-contract database through the shared OleDb connection
 * conn, which every method here uses and which must already be open. One group of methods writes
 * single rows: a contract's totals, and per-material quantities into a two-slot comparison table
 * whose row is created when first needed. Another group reads material names, specifications and
 * units from the spec tables and returns them as lists or strings. The statistics methods each
 * empty a report table and run a grouped query over 合同租赁账单 limited to bill types 10 and below.
 * They turn every group into a MateriaSumlItem holding either borrowed or returned amounts, then
 * pass the list to a merge-and-write helper, or call 子表插入空记录 when nothing matched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using 主界面.BLEntityClass;

namespace 主界面.DALayer
{
    public partial class Database
    {
        //保存合同统计数据
        public Boolean 保存合同统计数据(POJOContract 合同, DateTime 计算的起点日期, DateTime 计算的终点日期,
            Double Result_产生租金, Double Result_产生附加费, Double Result_产生赔偿费,
            Double Result_预收押金, Double Result_已付租金, Double Result_已付运费, Double Result_实欠费用 )
        {
            //插入/保存
            string sqlinsert ="insert into [报表_材料租赁汇总统计表十](合同编号,客户名称,租赁类型,项目地址,联系人,联系电话,结算起点日期,结算终点日期,产生租金,附加费,赔偿费,产生费用合计,预付押金,已付租金,已付运费,实欠费用) values(@sno,@name,@ctype,@xaddr,@who,@tel,@start,@end,@fee,@fjf,@pcf,@hej, @yj, @zj, @yf, @qian)";

            // Saves one summary row for a contract and a calculation period, returning false if
            // the insert throws and true otherwise.
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sqlinsert;
            cmd.CommandType = CommandType.Text;

            // OleDb binds text-command placeholders by position, not by name, so the order of the
            // array given to AddRange must follow the column order of the insert; the @xtype
            // parameter therefore fills the third slot, written @ctype in the statement.
            OleDbParameter sno = new OleDbParameter("@sno", OleDbType.Integer);
            sno.Value = 合同.sno;
            OleDbParameter name = new OleDbParameter("@name", OleDbType.Char);
            name.Value = 合同.name;
            OleDbParameter xtype = new OleDbParameter("@xtype", OleDbType.Char);
            xtype.Value = 合同.type;
            OleDbParameter xaddr = new OleDbParameter("@xaddr", OleDbType.Char);
            xaddr.Value = 合同.address;
            OleDbParameter who = new OleDbParameter("@who", OleDbType.Char);
            who.Value = 合同.call;
            OleDbParameter tel = new OleDbParameter("@tel", OleDbType.Char);
            tel.Value = 合同.phone;

            OleDbParameter start = new OleDbParameter("@start", OleDbType.DBDate);
            start.Value = 计算的起点日期;
            OleDbParameter end = new OleDbParameter("@end", OleDbType.DBDate);
            end.Value = 计算的终点日期;
            OleDbParameter fee = new OleDbParameter("@fee", OleDbType.Currency);
            fee.Value = Result_产生租金;
            OleDbParameter fjf = new OleDbParameter("@fjf", OleDbType.Currency);
            fjf.Value = Result_产生附加费;
            OleDbParameter pcf = new OleDbParameter("@pcf", OleDbType.Currency);
            pcf.Value = Result_产生赔偿费;
            OleDbParameter hej = new OleDbParameter("@hej", OleDbType.Currency);
            // The total is derived here rather than passed in, and covers only the charges: rent
            // 1200, surcharge 50 and compensation 30 give 1280, while deposit, paid rent, paid
            // freight and the owed amount stay separate columns.
            hej.Value = Result_产生租金 + Result_产生附加费 + Result_产生赔偿费;
            OleDbParameter yj = new OleDbParameter("@yj", OleDbType.Currency);
            yj.Value = Result_预收押金;
            OleDbParameter zj = new OleDbParameter("@zj", OleDbType.Currency);
            zj.Value = Result_已付租金;
            OleDbParameter yf = new OleDbParameter("@yf", OleDbType.Currency);
            yf.Value = Result_已付运费;
            OleDbParameter qian = new OleDbParameter("@qian", OleDbType.Currency);
            qian.Value = Result_实欠费用;

            // Sixteen parameters for sixteen columns; adding a column means inserting its
            // parameter at the same position in both the SQL and this array.
            cmd.Parameters.AddRange(new OleDbParameter[] { sno, name, xtype, xaddr, who, tel, start, end, fee, fjf, pcf, hej, yj, zj, yf, qian });

            try
            {

                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // The command is disposed on the failure path as well as after success.
                cmd.Dispose();
                return false;
            }
            cmd.Dispose();
 
            return true;
        }
        //保存表14的材料
        public Boolean 保存当前材料租金计算结果(int seq, string materialsName, POJOContract 合同,
            Double 当前材料_在用数量, Double 当前材料_租赁数量, Double 当前材料_归还数量,
            Double 当前材料_租金计算值)
        {
            // Records one material's leased, returned and in-use quantities and its computed rent
            // in one of two column sets of the 表十四 comparison table, keyed by material name. Any
            // exception from the count, the row creation or the update returns false.
            string sql = "Select count(*) from 报表_同行拆借比较_表十四 where 材料类别=@name";

            OleDbCommand cmd0 = new OleDbCommand();
            cmd0.Connection = conn;
            cmd0.CommandText = sql;
            cmd0.CommandType = CommandType.Text;
            OleDbParameter name = new OleDbParameter("@name", OleDbType.Char);
            name.Value = materialsName;
            cmd0.Parameters.AddRange(new OleDbParameter[] { name });
            try
            {

                // A count of zero means no row exists for this material yet, so one is created
                // with its unit first; otherwise the update below would match no row and change
                // nothing.
                int n = (int)cmd0.ExecuteScalar();
                if (n <= 0)
                {
                    string mUnitName = 取材料的数量单位(materialsName);
                    // Row creation runs inside this try block, so an insert failure in 产生比较行 also
                    // ends in false.
                    产生比较行(materialsName, mUnitName);
                }
                string sqlUpdate;
                // seq selects the column set: 0 writes the columns ending in 1, any other value
                // writes those ending in 2, so two calculations for the same material end up side
                // by side in one row.
                if (seq == 0)
                {
                    sqlUpdate = "update 报表_同行拆借比较_表十四 set 租赁数量1=@d1,归还数量1=@d2,在用数量1=@d3,产生租金1=@d4 where 材料类别=@name";
                }
                else
                {
                    sqlUpdate = "update 报表_同行拆借比较_表十四 set 租赁数量2=@d1,归还数量2=@d2,在用数量2=@d3,产生租金2=@d4 where 材料类别=@name";
                }

                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;
                cmd.CommandText = sqlUpdate;
                cmd.CommandType = CommandType.Text;

                OleDbParameter d1 = new OleDbParameter("@d1", OleDbType.Decimal);
                d1.Value = 当前材料_租赁数量;
                OleDbParameter d2 = new OleDbParameter("@d2", OleDbType.Decimal);
                d2.Value = 当前材料_归还数量;
                OleDbParameter d3 = new OleDbParameter("@d3", OleDbType.Decimal);
                d3.Value = 当前材料_在用数量;
                OleDbParameter d4 = new OleDbParameter("@d4", OleDbType.Currency);
                d4.Value = 当前材料_租金计算值;
                // This fifth parameter fills the @name slot of the where clause by position, so it
                // has to stay last in the array.
                OleDbParameter d5 = new OleDbParameter("@d5", OleDbType.Char);
                d5.Value = materialsName;

                cmd.Parameters.AddRange(new OleDbParameter[] { d1, d2, d3, d4, d5 });
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts a comparison row holding only the material name and its unit. There is no try
        /// block, so an insert error propagates to the caller; it returns true whenever it
        /// finishes.
        /// </summary>
        private Boolean 产生比较行(string materialsName, string 数量单位)
        {
            string sqlinsert = "Insert into 报表_同行拆借比较_表十四(材料类别,数量单位) values(@name1,@unit1)";

            OleDbParameter name = new OleDbParameter("@name1", OleDbType.Char);
            name.Value = materialsName;
            OleDbParameter unit = new OleDbParameter("@unit1", OleDbType.Char);
            unit.Value = 数量单位;

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sqlinsert;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddRange(new OleDbParameter[] { name, unit });

            cmd.ExecuteNonQuery();
            cmd.Dispose();
 
            return true;
        }


        /// <summary>
        /// Returns the unit from the first 规格表 row for the material, or an empty string when no row
        /// matches or the column is null; query errors propagate.
        /// </summary>
        public string 取材料的数量单位(string materialsName)
        {
            string sql = "Select 数量单位 from 规格表 where 物品名称 =@name";
            string unit = "";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;
            OleDbParameter name = new OleDbParameter("@name", OleDbType.Char);
            name.Value = materialsName;
            cmd.Parameters.AddRange(new OleDbParameter[] { name });
            // Only the first row is read, so if a material has several spec rows with different
            // units, whichever the database returns first wins.
            OleDbDataReader rt = cmd.ExecuteReader();
            if (rt.Read())
            {
                if (rt[0] != DBNull.Value) {
                    unit = rt[0].ToString();
                }
            }
            rt.Close();
            cmd.Dispose();
 
            return unit;
        }
        /// <summary>
        /// Lists each distinct material name that has a spec entry and whose 物品表 row has 使用标志 set
        /// to true, skipping empty names; an empty list is returned when none match.
        /// </summary>
        public ArrayList 取材料类别()
        {
            OleDbCommand cmd0 = new OleDbCommand();
            cmd0.Connection = conn;
            string sql = "select  distinct a.物品名称 from 规格表 a, 物品表 b where a.物品名称=b.物品名称 and b.使用标志=true";
            cmd0.CommandText = sql;

            OleDbDataReader rt = cmd0.ExecuteReader();
            ArrayList materials = new ArrayList();
            while (rt.Read())
            {
                if (rt["物品名称"] != null && rt["物品名称"].ToString() != "")
                {
                    materials.Add(rt["物品名称"].ToString());
                }
            }
            rt.Close();
            cmd0.Dispose();
            return materials;
        }

        /// <summary>
        /// Lists the distinct spec names of one material in sorted order, skipping empty ones.
        /// </summary>
        public ArrayList 取材料规格(string material)
        {
            OleDbCommand cmd0 = new OleDbCommand();
            cmd0.Connection = conn;
            cmd0.CommandText = "select distinct 规格名称 from 规格表  where 物品名称=@name order by 规格名称";
            OleDbParameter name = new OleDbParameter("@name", OleDbType.Char);
            // A null material is sent as DBNull; because an equality test against NULL is never
            // true in SQL, that call returns an empty list.
            name.Value = (object)material ?? DBNull.Value;
            cmd0.Parameters.Add(name);

            OleDbDataReader rt = cmd0.ExecuteReader();
            ArrayList specs = new ArrayList();
            while (rt.Read())
            {
                if (rt["规格名称"] != null && rt["规格名称"].ToString() != "")
                {
                    specs.Add(rt["规格名称"].ToString());
                }
            }
            rt.Close();
            cmd0.Dispose();
            return specs;
        }
        /// <summary>
        /// Rebuilds 表十五 for one contract without spec detail: bills are grouped by bill number,
        /// material, date and direction, so all specs of a material on one bill are summed into a
        /// single row.
        /// </summary>
        public Boolean 材料统计_全部类别_全部日期_不考虑规格(int sno)
        {
            // The contract number is an int joined straight into the SQL text. Columns are read by
            // index below: 0 and 1 are the summed quantity and piece count, 2 to 5 the grouping
            // fields in select order.
            string sql = " select sum(租借数量),sum(租借件数), 账单编号, 材料类别, 租赁日期, 租还方式 from 合同租赁账单  where 账单类型 <= 10 and 合同编号 = " +
                sno + " Group By 账单编号, 材料类别, 租赁日期, 租还方式   Order by 账单编号, 材料类别, 租赁日期, 租还方式 ";
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            // The table is emptied before the query runs, so no earlier contract's rows survive
            // whether or not this contract has bills.
            cmd.CommandText = "delete from 报表_材料租还日期明细表_表十五";
            cmd.ExecuteNonQuery();

            cmd.CommandText = sql;
            OleDbDataReader rt = cmd.ExecuteReader();
            ArrayList myitemlist= new ArrayList();
            while (rt.Read())
            {
                MateriaSumlItem sum = new MateriaSumlItem();
                sum.备注 = "";
                sum.单据号 = rt[2].ToString();
                sum.材料类别 = rt[3].ToString();
                // The date is kept as yyyy-MM-dd text, dropping any time of day; a null date makes
                // Convert.ToDateTime throw after the table has already been emptied.
                sum.租还日期 = Convert.ToDateTime(rt[4]).ToString("yyyy-MM-dd");
                sum.租还方式 = rt[5].ToString();
                // Only the exact text 归还 counts as a return; every other 租还方式 value is treated as
                // a lease.
                if (sum.租还方式 == "归还")
                {
                    sum.租借件数 = 0;
                    sum.租借数量 = 0;
                    sum.归还件数 = Convert.ToDouble(rt[1]);
                    sum.归还数量 = Convert.ToDouble(rt[0]);
                }
                else
                {
                    sum.归还件数 = 0;
                    sum.归还数量 = 0;
                    sum.租借件数 = Convert.ToDouble(rt[1]);
                    sum.租借数量 = Convert.ToDouble(rt[0]);
                }
                // Spec is blank because this query does not group by it.
                sum.材料规格 = "";
                sum.flag = 0;
                // Outstanding amounts are per group, so a return row goes negative: returning 30
                // gives 仍欠数量 0 - 30 = -30, while a lease of 50 gives +50.
                sum.仍欠件数 = sum.租借件数 - sum.归还件数;
                sum.仍欠数量 = sum.租借数量 - sum.归还数量;
                myitemlist.Add(sum);
            }
            if (myitemlist.Count > 0)
            {
                // Items reach the helper in the query's Order by sequence: bill, material, date,
                // direction.
                合并并写入表15(myitemlist);
            }
            else
            {
                // With no groups, the table name is handed to 子表插入空记录 instead of merged data.
                子表插入空记录("报表_材料租还日期明细表_表十五");
            }
            myitemlist.Clear();

            rt.Close();
            cmd.Dispose();
            return true;
        }
        //表15 报表_材料租还日期明细表
        public Boolean 材料统计_全部类别_全部日期(int sno)
        {
            // Keeps the spec, unlike the method above, and groups and orders by date first, then
            // material, spec, direction and bill, so the list passed on runs in date order.
            string sql = " select sum(租借数量),sum(租借件数), 账单编号, 材料类别, 材料规格, 租赁日期, 租还方式 from 合同租赁账单  where 账单类型 <= 10 and 合同编号 = " +
                sno + " Group By 租赁日期, 材料类别, 材料规格, 租还方式, 账单编号  Order by 租赁日期, 材料类别, 材料规格, 租还方式, 账单编号 ";
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = "delete from 报表_材料租还日期明细表_表十五";
            cmd.ExecuteNonQuery();

            cmd.CommandText = sql;
            OleDbDataReader rt = cmd.ExecuteReader();
            ArrayList myitemlist= new ArrayList();
            while (rt.Read()) {
                MateriaSumlItem sum = new MateriaSumlItem();
                sum.备注 = "";
                sum.单据号 = rt[2].ToString();

                sum.材料类别 = rt[3].ToString();
                // Spec sits at index 4 here, which shifts date and direction to 5 and 6 compared
                // with the version without spec.
                sum.材料规格 = rt[4].ToString();
                sum.租还日期 = Convert.ToDateTime(rt[5]).ToString("yyyy-MM-dd");
                sum.租还方式 = rt[6].ToString();
                if (sum.租还方式 == "归还")
                {
                    sum.租借件数 = 0;
                    sum.租借数量 = 0;
                    sum.归还件数 = Convert.ToDouble(rt[1]);
                    sum.归还数量 = Convert.ToDouble(rt[0]);
                }
                else
                {
                    sum.归还件数 = 0;
                    sum.归还数量 = 0;
                    sum.租借件数 = Convert.ToDouble(rt[1]);
                    sum.租借数量 = Convert.ToDouble(rt[0]);
                }
                sum.flag = 0;
                sum.仍欠件数 = sum.租借件数 - sum.归还件数;
                sum.仍欠数量 = sum.租借数量 - sum.归还数量;
                myitemlist.Add(sum);
            }
            if (myitemlist.Count > 0)
            {
                合并并写入表15(myitemlist);
            }
            else
            {
                子表插入空记录("报表_材料租还日期明细表_表十五");
            }
            myitemlist.Clear();

            rt.Close();
            cmd.Dispose();
            return true;
        }

        /// <summary>
        /// Fills three category tables from the bills of every contract: one keyed by contract and
        /// material across all contracts, and one each for 租出 and 租入 contracts summed by material
        /// alone.
        /// </summary>
        public Boolean 材料统计_全部类别_全部日期_表18(int sno)
        {
            // This query must match the eleven-column layout that 产生租还统计数据 reads by index, but it
            // does not group by bill, spec or date, so the constant columns BBB, XXX and
            // #2000-1-1# fill positions 6, 8 and 10 and keep every index aligned.
            string sql = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 'BBB' as Bill, 材料类别, 'XXX' as SPEC, 租还方式, #2000-1-1# as XDate from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号   Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 材料类别, 合同.租赁类型, 租还方式  Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 材料类别, 合同.租赁类型, 租还方式 ";
            string sql1 = " select sum(租借数量), sum(租借件数), 材料类别, 租赁类型, 租还方式 from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号  AND  租赁类型='租入'  Group By 材料类别, 租赁类型, 租还方式  Order by 材料类别, 租赁类型, 租还方式 ";
            string sql2 = " select sum(租借数量), sum(租借件数), 材料类别, 租赁类型, 租还方式 from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号  AND  租赁类型='租出'  Group By 材料类别, 租赁类型, 租还方式  Order by 材料类别, 租赁类型, 租还方式 ";
            产生租还统计数据(sql, "报表_类别统计表_合并所有合同");
            // sql2, the 租出 query, feeds the 租出 table and sql1 feeds the 租入 table; both use the
            // five-column reader 产生租还统计数据18.
            产生租还统计数据18(sql2, "报表_类别统计表_合并租出合同");
            产生租还统计数据18(sql1, "报表_类别统计表_合并租入合同");
            return true;
        }
        //表20 报表_合同统计表_合并所有合同 
        public Boolean 材料统计_全部类别_全部日期_表20(int sno)
        {
            // Fills three contract tables at full detail, per contract, date, bill, material, spec
            // and direction: all contracts, then 租出 only, then 租入 only. 材料统计_全部类别_按时间段_表26 writes
            // the same three tables, so whichever of the two runs last decides their contents.
            string sql = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 账单编号, 材料类别,材料规格, 租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号   Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";
            string sql1 = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号  AND  合同.租赁类型='租出'  Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";
            string sql2 = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号  AND  合同.租赁类型='租入'  Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";
            产生租还统计数据(sql, "报表_合同统计表_合并所有合同");
            产生租还统计数据(sql1, "报表_合同统计表_合并租出合同");
            产生租还统计数据(sql2, "报表_合同统计表_合并租入合同");
            return true;
        }
        /// <summary>
        /// Empties the named table, turns each row of an eleven-column query laid out as listed
        /// below into an item, and passes the list to 合并并写入表20的分类表, or calls 子表插入空记录 when the query
        /// returned nothing.
        /// </summary>
        private Boolean 产生租还统计数据(string sql, string mdb_TableName)
        {
            /*
             0: sum(租借数量), 
             1: sum(租借件数), 
           2: 合同.合同编号, 
           3: 合同.客户名称, 
           4: 合同.项目地址, 
           5: 合同.租赁类型, 
           6: 账单编号, 
           7: 材料类别,
           8: 材料规格, 
            9: 租还方式,
           10:租赁日期 
            */
            OleDbCommand cmd10 = new OleDbCommand();
            cmd10.Connection = conn;
            // The table name is joined into the delete text unquoted, so callers must pass one of
            // the fixed report table names.
            cmd10.CommandText = "delete from " + mdb_TableName;
            cmd10.ExecuteNonQuery();

            cmd10.CommandText = sql;
            OleDbDataReader rt = cmd10.ExecuteReader();
            ArrayList myitemlist = new ArrayList();
            while (rt.Read())
            {
                MateriaSumlItem sum = new MateriaSumlItem();
                sum.备注 = "";
                sum.单据号 = rt[6].ToString();
                // Convert.ToInt32 throws on a null contract number, which would stop the loop with
                // the table already emptied.
                sum.合同编号 = Convert.ToInt32(rt[2]);
                sum.客户名称 = rt[3].ToString();
                sum.项目地址 = rt[4].ToString();
                sum.租赁类型 = rt[5].ToString();
                sum.材料类别 = rt[7].ToString();
                sum.材料规格 = rt[8].ToString();
                sum.租还方式 = rt[9].ToString();
                sum.租还日期 = Convert.ToDateTime(rt[10]).ToString("yyyy-MM-dd");
                
                
                // As in the other readers, each group becomes either a lease or a return item,
                // never both, because direction is a grouping column.
                if (sum.租还方式 == "归还")
                {
                    sum.租借件数 = 0;
                    sum.租借数量 = 0;
                    sum.归还件数 = Convert.ToDouble(rt[1]);
                    sum.归还数量 = Convert.ToDouble(rt[0]);
                }
                else
                {
                    sum.归还件数 = 0;
                    sum.归还数量 = 0;
                    sum.租借件数 = Convert.ToDouble(rt[1]);
                    sum.租借数量 = Convert.ToDouble(rt[0]);
                }
                sum.仍欠件数 = sum.租借件数 - sum.归还件数;
                sum.仍欠数量 = sum.租借数量 - sum.归还数量;

                sum.flag = 0;
                myitemlist.Add(sum);
            }
            //所有的合同在一个表中
            if (myitemlist.Count > 0)
            {
                // The whole list, across every contract the query returned, goes to one helper
                // call for one table.
                合并并写入表20的分类表(myitemlist, mdb_TableName);
            }
            else
            {
                子表插入空记录(mdb_TableName);
            }
            myitemlist.Clear();
            rt.Close();
            cmd10.Dispose();
            return true;
        }

        /// <summary>
        /// Variant that reads columns by name, so its query must return columns named 合同编号, 项目地址,
        /// 客户名称, 材料类别, 材料规格, 租赁类型 and 租还方式, with the two sums still at positions 0 and 1. Bill
        /// number and date are not read; the list goes to 合并并写入表30的分类表.
        /// </summary>
        private Boolean 产生租还统计数据30(string sql, string mdb_TableName)
        {
            OleDbCommand cmd10 = new OleDbCommand();
            cmd10.Connection = conn;
            // Same delete-then-refill order as the other readers: the table is cleared even if the
            // query that follows fails.
            cmd10.CommandText = "delete from " + mdb_TableName;
            cmd10.ExecuteNonQuery();

            cmd10.CommandText = sql;
            OleDbDataReader rt = cmd10.ExecuteReader();
            ArrayList myitemlist = new ArrayList();
            while (rt.Read()) {
                MateriaSumlItem sum = new MateriaSumlItem();
                sum.备注 = "";
                sum.合同编号 = Convert.ToInt32(rt["合同编号"]);
                sum.项目地址 = rt["项目地址"].ToString();
                sum.客户名称= rt["客户名称"].ToString();
                sum.材料类别 = rt["材料类别"].ToString();
                sum.材料规格 = rt["材料规格"].ToString();
                sum.租赁类型 = rt["租赁类型"].ToString();
                sum.租还方式 = rt["租还方式"].ToString();

                if (sum.租还方式 == "归还")
                {
                    sum.租借件数 = 0;
                    sum.租借数量 = 0;
                    sum.归还件数 =  Convert.ToDouble(rt[1]);
                    sum.归还数量 = Convert.ToDouble(rt[0]);
                }
                else
                {
                    sum.归还件数 = 0;
                    sum.归还数量 = 0;
                    sum.租借件数 = Convert.ToDouble(rt[1]);
                    sum.租借数量 = Convert.ToDouble(rt[0]);
                }
                sum.flag = 0;
                sum.仍欠件数 = sum.租借件数 - sum.归还件数;
                sum.仍欠数量 = sum.租借数量 - sum.归还数量;
                myitemlist.Add(sum);
            }
            if (myitemlist.Count > 0)
            {
                合并并写入表30的分类表(myitemlist, mdb_TableName);
            }
            else
            {
                子表插入空记录(mdb_TableName);
            }
            myitemlist.Clear();

            rt.Close();
            cmd10.Dispose();
            return true;
        }
        /// <summary>
        /// Variant for the five-column per-material queries: sums at 0 and 1, then material, lease
        /// type and direction at 2 to 4. Contract, customer, address, spec, bill and date are not
        /// assigned on these items; the list goes to 合并并写入表18的分类表.
        /// </summary>
        private Boolean 产生租还统计数据18(string sql, string mdb_TableName)
        {
            OleDbCommand cmd10 = new OleDbCommand();
            cmd10.Connection = conn;
            cmd10.CommandText = "delete from " + mdb_TableName;
            cmd10.ExecuteNonQuery();

            cmd10.CommandText = sql;
            OleDbDataReader rt = cmd10.ExecuteReader();
            ArrayList myitemlist = new ArrayList();
            while (rt.Read())
            {
                MateriaSumlItem sum = new MateriaSumlItem();
                sum.备注 = "";
                sum.材料类别 = rt[2].ToString();
                sum.租赁类型 = rt[3].ToString();
                sum.租还方式 = rt[4].ToString();
                if (sum.租还方式 == "归还")
                {
                    sum.租借件数 = 0;
                    sum.租借数量 = 0;
                    sum.归还件数 = Convert.ToDouble(rt[1]);
                    sum.归还数量 = Convert.ToDouble(rt[0]);
                }
                else
                {
                    sum.归还件数 = 0;
                    sum.归还数量 = 0;
                    sum.租借件数 = Convert.ToDouble(rt[1]);
                    sum.租借数量 = Convert.ToDouble(rt[0]);
                }
                sum.flag = 0;
                // Here too a return group yields negative outstanding values, for example
                // returning 12 pieces gives 仍欠件数 -12.
                sum.仍欠件数 = sum.租借件数 - sum.归还件数;
                sum.仍欠数量 = sum.租借数量 - sum.归还数量;
                myitemlist.Add(sum);
            }
            if (myitemlist.Count > 0)
            {
                合并并写入表18的分类表(myitemlist, mdb_TableName);
            }
            else
            {
                子表插入空记录(mdb_TableName);
            }
            myitemlist.Clear();

            rt.Close();
            cmd10.Dispose();
            return true;
        }

        /// <summary>
        /// Writes the same three tables as 材料统计_全部类别_全部日期_表20 but only from bills whose 租赁日期 lies
        /// between start and end.
        /// </summary>
        public Boolean 材料统计_全部类别_按时间段_表26(int sno, DateTime start, DateTime end)
        {
            // The bounds are formatted as yyyy-MM-dd inside # signs, the Access date literal form,
            // so any time part of start and end is ignored; both comparisons are inclusive.
            string sql = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号  AND  租赁日期 <=#" +
                end.ToString("yyyy-MM-dd") + "# AND 租赁日期>=#" + start.ToString("yyyy-MM-dd") +
                "#  Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";
            string sql1 = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号  AND  合同.租赁类型='租出' AND  租赁日期 <=#" +
                end.ToString("yyyy-MM-dd") + "# AND 租赁日期>=#" + start.ToString("yyyy-MM-dd") +
                "#  Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";
            string sql2 = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  合同租赁账单.合同编号 = 合同.合同编号  AND  合同.租赁类型='租入' AND  租赁日期 <=#" +
                end.ToString("yyyy-MM-dd") + "# AND 租赁日期>=#" + start.ToString("yyyy-MM-dd") +
                "#  Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";

            // The three calls run in sequence, each clearing and refilling its own table; an
            // exception in one leaves the later tables as they were.
            产生租还统计数据(sql, "报表_合同统计表_合并所有合同");
            产生租还统计数据(sql1, "报表_合同统计表_合并租出合同");
            产生租还统计数据(sql2, "报表_合同统计表_合并租入合同");
            return true;
        }
    }
}
