/*
 * Builds period statistics report tables from the contract lease ledger 合同租赁账单. Each public method
 * empties 报表_材料租还日期明细表_表十五 and then runs one grouped query for a contract, filtered either by a
 * date range or by one category and spec. Every result row becomes a MateriaSumlItem that holds
 * either rented or returned totals, with 仍欠 set to rented minus returned. The list then goes to a
 * merge helper, or to 子表插入空记录 when it is empty. The private merge helpers walk the list once, fold
 * matching items into the current head and flag them, then insert each unflagged item using one
 * reused parameterised command on the shared conn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using 主界面.BLEntityClass;
using System.Collections;

namespace 主界面.DALayer
{ 
    /// <summary>
    /// 数据库操作类
    /// </summary>
    public partial class Database
    {
        // 后面结果都写入一个具体的子表中了，不是集中写入一个子表
        private bool 合并并写入表30的分类表(ArrayList ar, string mdb的数据表名称)
        {

            // Merges runs of items that 同合同规格比较 treats as equal by adding their rented and
            // returned totals into the first item of the run. It then inserts every unmerged item
            // into the table named by mdb的数据表名称. Items are changed in place, so the caller's list
            // keeps the new totals and flags. ar must hold at least one item, because ar[0] is
            // read without a check.
            MateriaSumlItem mi = null;
            MateriaSumlItem mj = null;

            // 刚开始选取第一个元素进行比较
            mi = (MateriaSumlItem)ar[0];
            // i starts at 1 because ar[0] is the first head. Only the current head mi is compared,
            // so matching items are folded together only when no non-matching, unflagged item lies
            // between them. The input order therefore decides the grouping.
            int i = 1;
            while (i < ar.Count)
            {
                mj = (MateriaSumlItem)ar[i];
                // Items flagged 1 are skipped here and again at insert time. Rows built by the
                // statistics methods in this file start at flag 0.
                if (mj.flag == 1)
                {
                    i++;
                    continue;
                }
             
                // Example: head A rented 10 pieces with quantity 100, and the next item B is a 归还
                // of 4 pieces and 40 with the same contract and spec. A ends with rented 10/100,
                // returned 4/40 and 仍欠 6/60. B is flagged so it is not inserted.
                if (mi.同合同规格比较(mj))
                {
                    // 更新账单记录
                    if (mj.租还方式 == "归还")
                    {
                        mi.归还件数 += mj.归还件数;
                        mi.归还数量 += mj.归还数量;
                    }
                    else
                    {
                        mi.租借件数 += mj.租借件数;
                        mi.租借数量 += mj.租借数量;
                    }

                    // 标记
                    mj.flag = 1;

                    // 计算余额
                    mi.仍欠件数 = mi.租借件数 - mi.归还件数;
                    mi.仍欠数量 = mi.租借数量 - mi.归还数量;
                }
                else
                {
                    // A non-matching item becomes the new head. Later items are compared only
                    // against it, and the earlier head is never revisited.
                    mi = mj;
                }

                i++;

            }


            //插入数据
            OleDbCommand myCommand = new OleDbCommand();
            // The command runs on the class's shared conn, which must be open for ExecuteNonQuery.
            // The table name is part of the statement text, while all values go through
            // parameters.
            myCommand.Connection = conn;
            string insertCommand =
"insert into " + mdb的数据表名称
+"(材料类别, "
+"  材料规格, 租借件数, 租借数量, 归还件数, "
+" 归还数量, 仍欠件数, 仍欠数量, 客户名称, 项目地址, 租赁类型 )"
+" values(@material,@spec,    @pairs1, @num1,    @pairs2,  @num2,    @pairs3,  @num3,  @name,    @xaddr,   @xtype )";



            myCommand.CommandText = insertCommand;
            // OleDb binds parameters by position, not by name, so these eleven must be added in
            // the same order as the placeholders in the values list.
            OleDbParameter param = new OleDbParameter("@material", OleDbType.Char);
            OleDbParameter param2 = new OleDbParameter("@spec", OleDbType.Char);
            OleDbParameter param3 = new OleDbParameter("@pairs1", OleDbType.Decimal);
            OleDbParameter param4 = new OleDbParameter("@num1", OleDbType.Decimal);
            OleDbParameter param5 = new OleDbParameter("@pairs2", OleDbType.Decimal);
            OleDbParameter param6 = new OleDbParameter("@num2", OleDbType.Decimal);
            OleDbParameter param7 = new OleDbParameter("@pairs3", OleDbType.Decimal);
            OleDbParameter param8 = new OleDbParameter("@num3", OleDbType.Decimal);
            OleDbParameter param9 = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter param10 = new OleDbParameter("@xaddr", OleDbType.Char);
            OleDbParameter param11= new OleDbParameter("@xtype", OleDbType.Char);

            MateriaSumlItem  it;
            for (int j = 0; j < ar.Count; j++)
            {
                it = ar[j] as MateriaSumlItem;
                if (it.flag == 1)
                    continue;

                param.Value = it.材料类别;
                param2.Value = it.材料规格;
                // Each count is converted with Convert.ToDecimal to match the Decimal parameter
                // type.
                param3.Value = Convert.ToDecimal(it.租借件数);
                param4.Value = Convert.ToDecimal(it.租借数量);
                param5.Value = Convert.ToDecimal(it.归还件数);
                param6.Value = Convert.ToDecimal(it.归还数量);
                param7.Value = Convert.ToDecimal(it.仍欠件数);
                param8.Value = Convert.ToDecimal(it.仍欠数量);
                param9.Value = it.客户名称;
                param10.Value = it.项目地址;
                param11.Value = it.租赁类型;
             


                // The same parameter objects are reused for every row. Clearing first means each
                // execution holds exactly these eleven, in placeholder order.
                myCommand.Parameters.Clear();
                myCommand.Parameters.AddRange(new OleDbParameter[] { param, param2, param3, param4,param5, param6, param7, param8, param9, param10,param11
                    });
                myCommand.ExecuteNonQuery();
            }
            myCommand.Dispose();
            // Returns true after the last insert. A failing insert throws out of the method
            // instead of returning false.
            return true;

        }

        /// <summary>
        /// Same merge-then-insert scheme as above, but matching is by contract, date, category and
        /// spec, and remarks are concatenated.
        /// </summary>
        private bool 合并并写入表20的分类表(ArrayList ar, string mdb的数据表名称)
        {

            // Uses the same single pass as the category merge above, but a matching item's rented
            // or returned counts are copied onto the head rather than added. With two matching 归还
            // items, the head keeps the later one's values. The output row also carries contract
            // number, remark, date, bill number and spec. ar must not be empty.
            MateriaSumlItem mi = null;
            MateriaSumlItem mj = null;

            // 刚开始选取第一个元素进行比较
            mi = (MateriaSumlItem)ar[0];
            int i = 1;
            while (i < ar.Count)
            {
                mj = (MateriaSumlItem)ar[i];
                if (mj.flag == 1)
                {
                    i++;
                    continue;
                }
               
                if (mi.同合同日期同规格比较(mj))
                {
                    // 更新账单记录
                    if (mj.租还方式 == "归还")
                    {
                        // Example: the head rented 10/100 with no returns and a matching 归还 item
                        // holds 4/40. The head's returned counts become 4/40, and its balance
                        // below becomes 6/60.
                        mi.归还件数 = mj.归还件数;
                        mi.归还数量 = mj.归还数量;
                    }
                    else
                    {
                        mi.租借件数 = mj.租借件数;
                        mi.租借数量 = mj.租借数量;
                    }

                    // Remarks are joined with one space only when both are non-empty. For example,
                    // "a" and "b" give "a b", while "" and "b" give "b".
                    if (mi.备注 != "" && mj.备注 != "")
                        mi.备注 += " ";
                    mi.备注 += mj.备注;

                    // 计算余额
                    mi.仍欠件数 = mi.租借件数 - mi.归还件数;
                    mi.仍欠数量 = mi.租借数量 - mi.归还数量;

                    // 标记
                    mj.flag = 1;
                }
                else
                {
                    mi = mj;
                }

                i++;

                
            }

            //插入数据
            OleDbCommand myCommand = new OleDbCommand();
            myCommand.Connection = conn;
            string insertCommand =
    "insert into " + mdb的数据表名称 +
   "(合同编号,客户名称,项目地址,租赁类型, 材料类别, 租借件数," +
                "租借数量,归还件数,归还数量,仍欠件数,仍欠数量, 备注, 租还日期, 单据号,材料规格)" +
                " values(@sno, @name, @xaddr, @xtype,@material,    @pairs1, @num1,    @pairs2,  @num2,    @pairs3,  @num3,  @xnote,@xdate, @bill, @spec)";
            

            myCommand.CommandText = insertCommand;
            // The fifteen parameters must follow the placeholder order, from @sno through @spec.
            // 合同编号 goes as Integer, and the date goes as text because 租还日期 holds a yyyy-MM-dd
            // string.
            OleDbParameter param = new OleDbParameter("@sno", OleDbType.Integer); 
            OleDbParameter param2 = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter param3 = new OleDbParameter("@xaddr", OleDbType.Char);
            OleDbParameter param4 = new OleDbParameter("@xtype", OleDbType.Char);
            OleDbParameter param5 = new OleDbParameter("@material", OleDbType.Char);
            OleDbParameter param6 = new OleDbParameter("@pairs1", OleDbType.Decimal);
            OleDbParameter param7 = new OleDbParameter("@num1", OleDbType.Decimal);
            OleDbParameter param8 = new OleDbParameter("@pairs2", OleDbType.Decimal);
            OleDbParameter param9 = new OleDbParameter("@num2", OleDbType.Decimal);
            OleDbParameter param10 = new OleDbParameter("@pairs3", OleDbType.Decimal);
            OleDbParameter param11 = new OleDbParameter("@num3", OleDbType.Decimal);
            OleDbParameter param12 = new OleDbParameter("@xnote", OleDbType.Char);
            OleDbParameter param13 = new OleDbParameter("@xdate", OleDbType.Char);
            OleDbParameter param14 = new OleDbParameter("@bill", OleDbType.Char);
            OleDbParameter param15 = new OleDbParameter("@spec", OleDbType.Char);

            MateriaSumlItem it;
            for (int j = 0; j < ar.Count; j++)
            {
                it = ar[j] as MateriaSumlItem;
                if (it.flag == 1)
                    continue;

                param.Value = it.合同编号 ;
                param2.Value = it.客户名称;
                param3.Value = it.项目地址;
                param4.Value = it.租赁类型;
                param5.Value = it.材料类别;
                param6.Value = Convert.ToDecimal(it.租借件数);
                param7.Value = Convert.ToDecimal(it.租借数量);
                param8.Value = Convert.ToDecimal(it.归还件数);
                param9.Value = Convert.ToDecimal(it.归还数量);
                param10.Value = Convert.ToDecimal(it.仍欠件数);
                param11.Value = Convert.ToDecimal(it.仍欠数量);
                param12.Value = it.备注;
                param13.Value = it.租还日期;
                param14.Value = it.单据号;
                param15.Value = it.材料规格;

                // Clearing before re-adding keeps exactly these fifteen reused objects in
                // positional order for each row.
                myCommand.Parameters.Clear();
                myCommand.Parameters.AddRange(new OleDbParameter[] { param, param2, param3, param4, param5, 
                    param6, param7, param8, param9, param10, param11, param12, param13, param14, param15
                    });
                myCommand.ExecuteNonQuery();
            }
            myCommand.Dispose();
            return true;

        }

        private bool 合并并写入表30(ArrayList ar)
        {

            // Works like 合并并写入表20的分类表 but matches by 同合同规格比较, copies counts onto the head and
            // joins remarks. The target is fixed to 报表_材料租还日期明细表_表十五, and the date, bill number
            // and spec columns are not written. ar must not be empty.
            MateriaSumlItem mi = null;
            MateriaSumlItem mj = null;

            // 刚开始选取第一个元素进行比较
            mi = (MateriaSumlItem)ar[0];
            int i = 1;
            while (i < ar.Count)
            {
                mj = (MateriaSumlItem)ar[i];
                if (mj.flag == 1)
                {
                    i++;
                    continue;
                }
              
                if (mi.同合同规格比较(mj))
                {
                    // 更新账单记录
                    if (mj.租还方式 == "归还")
                    {
                        mi.归还件数 = mj.归还件数;
                        mi.归还数量 = mj.归还数量;
                    }
                    else
                    {
                        mi.租借件数 = mj.租借件数;
                        mi.租借数量 = mj.租借数量;
                    }

                    // 标记
                    mj.flag = 1;

                    // 计算余额
                    mi.仍欠件数 = mi.租借件数 - mi.归还件数;
                    mi.仍欠数量 = mi.租借数量 - mi.归还数量;

                    // Remarks are joined after the balance is recomputed, using the same
                    // single-space rule as the table-20 helper.
                    if (mi.备注 != "" && mj.备注 != "")
                        mi.备注 += " ";
                    mi.备注 += mj.备注;
                }
                else
                {
                    mi = mj;
                }

                i++;

               
            }

            //插入数据
            OleDbCommand myCommand = new OleDbCommand();
            myCommand.Connection = conn;
            string insertCommand =
                "insert into 报表_材料租还日期明细表_表十五(合同编号,客户名称,项目地址,租赁类型, 材料类别, 租借件数," +
                "租借数量,归还件数,归还数量,仍欠件数,仍欠数量, 备注)" +
                " values(@sno, @name, @addrx, @xtype,@material,    @pairs1, @num1,    @pairs2,  @num2,    @pairs3,  @num3,  @xnote)";

            myCommand.CommandText = insertCommand;
            // There are twelve positional parameters. param31 is placed between param3 and param4
            // in AddRange because @xtype sits between @addrx and @material in the values list.
            OleDbParameter param = new OleDbParameter("@sno", OleDbType.Integer);
            OleDbParameter param2 = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter param3 = new OleDbParameter("@addrx", OleDbType.Char);
            OleDbParameter param31 = new OleDbParameter("@xtype", OleDbType.Char);
            OleDbParameter param4 = new OleDbParameter("@material", OleDbType.Char);
            OleDbParameter param5 = new OleDbParameter("@pairs1", OleDbType.Decimal);
            OleDbParameter param6 = new OleDbParameter("@num1", OleDbType.Decimal);
            OleDbParameter param7 = new OleDbParameter("@pairs2", OleDbType.Decimal);
            OleDbParameter param8 = new OleDbParameter("@num2", OleDbType.Decimal);
            OleDbParameter param9 = new OleDbParameter("@pairs3", OleDbType.Decimal);
            OleDbParameter param10 = new OleDbParameter("@num3", OleDbType.Decimal);
            OleDbParameter param11 = new OleDbParameter("@xnote", OleDbType.Char) ;

           
            MateriaSumlItem it ;
            for (int j = 0; j < ar.Count; j++)
            {
                it = ar[j] as MateriaSumlItem;
                if (it.flag == 1)
                    continue;

                param.Value = it.合同编号 ;
                param2.Value = it.客户名称;
                param3.Value = it.项目地址;
                param31.Value = it.租赁类型;
                param4.Value = it.材料类别;
                param5.Value = Convert.ToDecimal(it.租借件数);
                param6.Value = Convert.ToDecimal(it.租借数量);
                param7.Value = Convert.ToDecimal(it.归还件数);
                param8.Value = Convert.ToDecimal(it.归还数量);
                param9.Value = Convert.ToDecimal(it.仍欠件数);
                param10.Value = Convert.ToDecimal(it.仍欠数量);
                param11.Value = it.备注;

                myCommand.Parameters.Clear();
                myCommand.Parameters.AddRange(new OleDbParameter[] { param, param2, param3, param31, param4, 
                    param5, param6, param7, param8, param9, param10, param11
                    });
                myCommand.ExecuteNonQuery();
            }
            myCommand.Dispose();
            return true;

        }

        /* 前五表统计 全部材料，按时间段
         */
        public bool 材料统计_全部类别_按时间段(int sno, DateTime start, DateTime end)
        {
            // 清空子表
            OleDbCommand myCommand = new OleDbCommand();
            // Rebuilds 表十五 for contract sno from start to end, inclusive at both ends. It clears
            // the table, reads ledger totals grouped per bill, date, category, spec and 租还方式, and
            // passes them to 合并并写入表15. It returns true unless an exception is thrown.
            myCommand.Connection = conn;

            // Deleting first means the report table holds only this run's result. Every row is
            // removed, not only this contract's rows.
            myCommand.CommandText = "delete from 报表_材料租还日期明细表_表十五";
            myCommand.ExecuteNonQuery();
            // Only ledger rows with 账单类型 <= 10 are counted. The reader indexes below depend on
            // this column order: [0] is the sum of 租借数量, [1] is the sum of 租借件数, then bill,
            // category, spec, date and mode. The list is built in ORDER BY order and handed on
            // unchanged.
            string queryCommand =
         @" select sum(租借数量),sum(租借件数), 账单编号, 材料类别, 材料规格, 租赁日期, 租还方式 from 合同租赁账单 " +
         " where 账单类型 <= 10 and 合同编号 = @sno " +
         " AND (租赁日期 >= @start AND 租赁日期 <= @end ) " +
         " Group By 账单编号, 租赁日期, 材料类别, 材料规格, " +
         " 租还方式 " +
         "  Order by 账单编号, 租赁日期, 材料类别, 材料规格, " +
         " 租还方式 ";


            myCommand.CommandText = queryCommand;
            // The parameters are added in the order @sno, @start, @end appear in the SQL because
            // OleDb binds by position. DBDate carries only the date part of start and end.
            OleDbParameter param1 = new OleDbParameter("@sno", OleDbType.Integer);
            param1.Value = sno;
            OleDbParameter param2 = new OleDbParameter("@start", OleDbType.DBDate);
            param2.Value = start;
            OleDbParameter param3 = new OleDbParameter("@end", OleDbType.DBDate);
            param3.Value = end;

            myCommand.Parameters.AddRange(new OleDbParameter[] { param1, param2, param3 });

            OleDbDataReader myReader = myCommand.ExecuteReader();

            ArrayList ar = new ArrayList();
            MateriaSumlItem mi;

             // 读取数据，放在
            while (myReader.Read())
            {
                mi = new MateriaSumlItem();
                mi.备注 = "";
                mi.单据号 = myReader[2].ToString();
                mi.材料类别 = myReader[3].ToString();
                mi.材料规格 = myReader[4].ToString() ;
                // The date is kept as yyyy-MM-dd text.
                mi.租还日期 = Convert.ToDateTime(myReader[5]).ToString("yyyy-MM-dd");
                mi.租还方式 = myReader[6].ToString();
                // The ledger stores both directions in the same 租借 columns, and 租还方式 tells them
                // apart. For a 归还 row the sums go to the returned fields and rented is zeroed. Any
                // other value is counted as rented.
                if (mi.租还方式 == "归还")
                {
                    mi.租借件数 = 0;
                    mi.租借数量 = 0;
                    mi.归还件数 = Convert.ToDouble(myReader[1]);
                    mi.归还数量 = Convert.ToDouble(myReader[0]);
                }
                else
                {
                    mi.归还件数 = 0;
                    mi.归还数量 = 0;
                    mi.租借件数 = Convert.ToDouble(myReader[1]);
                    mi.租借数量 = Convert.ToDouble(myReader[0]);
                }
                // The per-row balance is rented minus returned, so a return row on its own is
                // negative. For example, returning 5 pieces gives 仍欠件数 -5.
                mi.仍欠件数 = mi.租借件数 - mi.归还件数;
                mi.仍欠数量 = mi.租借数量 - mi.归还数量;
               
                
                mi.flag = 0;
                ar.Add(mi);
            }

            // The merge helpers in this file read ar[0] without a check. An empty result therefore
            // skips merging and goes to 子表插入空记录 for the cleared table.
            if (ar.Count > 0)
             合并并写入表15(ar);
            else
                子表插入空记录("报表_材料租还日期明细表_表十五");

            ar.Clear();
            myReader.Close();
            myCommand.Dispose();

            return true;

        }

        public bool 材料统计_全部类别_按时间段_表22(int sno, DateTime start, DateTime end)
        {
            // 清空子表
            OleDbCommand myCommand = new OleDbCommand();
            // Like the method above, but it totals the whole period per category, spec and 租还方式
            // with no bill or date grouping, so each such key yields one row. It writes to the
            // same 表十五 table through 合并并写入表15.
            myCommand.Connection = conn;

            myCommand.CommandText = "delete from 报表_材料租还日期明细表_表十五";
            myCommand.ExecuteNonQuery();
            string queryCommand =
         @" select sum(租借数量),sum(租借件数), 材料类别, 材料规格, 租还方式 from 合同租赁账单 " +
         " where 账单类型 <= 10 and 合同编号 = @sno " +
         " AND (租赁日期 >= @start AND 租赁日期 <= @end ) " +
         " Group By  材料类别, 材料规格, " +
         " 租还方式 " +
         "  Order by  材料类别, 材料规格, " +
         " 租还方式 ";


            // The group columns shift down: [2] is category, [3] is spec and [4] is 租还方式. The sums
            // remain at [0] quantity and [1] pieces.
            myCommand.CommandText = queryCommand;
            OleDbParameter param1 = new OleDbParameter("@sno", OleDbType.Integer);
            param1.Value = sno;
            OleDbParameter param2 = new OleDbParameter("@start", OleDbType.DBDate);
            param2.Value = start;
            OleDbParameter param3 = new OleDbParameter("@end", OleDbType.DBDate);
            param3.Value = end;

            myCommand.Parameters.AddRange(new OleDbParameter[] { param1, param2, param3 });

            OleDbDataReader myReader = myCommand.ExecuteReader();

            ArrayList ar = new ArrayList();
            MateriaSumlItem mi;

            // 读取数据，放在
            while (myReader.Read())
            {
                mi = new MateriaSumlItem();
                mi.备注 = "";
                // Rows have no bill number here because bills are not grouped.
                mi.单据号 = "";
                mi.材料类别 = myReader[2].ToString();
                mi.材料规格 = myReader[3].ToString();
                mi.租还方式 = myReader[4].ToString();
                // Every row carries the period start formatted as yyyy-MM-dd, not a ledger date.
                mi.租还日期 = start.ToString("yyyy-MM-dd");
                 
                if (mi.租还方式 == "归还")
                {
                    mi.租借件数 = 0;
                    mi.租借数量 = 0;
                    mi.归还件数 = Convert.ToDouble(myReader[1]);
                    mi.归还数量 = Convert.ToDouble(myReader[0]);
                }
                else
                {
                    mi.归还件数 = 0;
                    mi.归还数量 = 0;
                    mi.租借件数 = Convert.ToDouble(myReader[1]);
                    mi.租借数量 = Convert.ToDouble(myReader[0]);
                }
                mi.仍欠件数 = mi.租借件数 - mi.归还件数;
                mi.仍欠数量 = mi.租借数量 - mi.归还数量;


                mi.flag = 0;
                ar.Add(mi);
            }

            if (ar.Count > 0)
                合并并写入表15(ar);
            else
                子表插入空记录("报表_材料租还日期明细表_表十五");

            ar.Clear();
            myReader.Close();
            myCommand.Dispose();

            return true;

        }


        /* 前五表统计 全部材料，按时间段，不考虑规格
         */
        public bool 材料统计_全部类别_按时间段_不考虑规格(int sno, DateTime start, DateTime end)
        {
            // 清空子表
            OleDbCommand myCommand = new OleDbCommand();
            // Same flow, but grouped without spec: totals are per bill, date, category and 租还方式,
            // ordered by date first and then bill. The result goes to 合并并写入表15 or, when empty, to
            // 子表插入空记录.
            myCommand.Connection = conn;

            myCommand.CommandText = "delete from 报表_材料租还日期明细表_表十五";
            myCommand.ExecuteNonQuery();

            string queryCommand =
         @" select sum(租借数量),sum(租借件数), 账单编号, 材料类别, 租赁日期, 租还方式 from 合同租赁账单 " +
         " where 账单类型 <= 10 and 合同编号 = @sno" +
         " AND (租赁日期 >= @start AND 租赁日期 <= @end ) " +
         " Group By 账单编号, 租赁日期, 材料类别, " +
         " 租还方式 " +
         "  Order by 租赁日期 asc," +
         "账单编号 asc, 材料类别, " +
         " 租还方式 ";


            // With no spec column selected, the date is at [4] and 租还方式 at [5].
            myCommand.CommandText = queryCommand;
            OleDbParameter param1 = new OleDbParameter("@sno", OleDbType.Integer);
            param1.Value = sno;
            OleDbParameter param2 = new OleDbParameter("@start", OleDbType.DBDate);
            param2.Value = start;
            OleDbParameter param3 = new OleDbParameter("@end", OleDbType.DBDate);
            param3.Value = end;

            myCommand.Parameters.AddRange(new OleDbParameter[] { param1, param2, param3 });

            OleDbDataReader myReader = myCommand.ExecuteReader();
        
            ArrayList ar = new ArrayList();
            MateriaSumlItem mi;

            // 读取数据，放在
            while (myReader.Read())
            {
                mi = new MateriaSumlItem();
                mi.备注 = "";
                mi.单据号 = myReader[2].ToString();
                mi.材料类别 = myReader[3].ToString();
                mi.租还日期 = Convert.ToDateTime(myReader[4]).ToString("yyyy-MM-dd");
                mi.租还方式 = myReader[5].ToString();
                if (mi.租还方式 == "归还")
                {
                    mi.租借件数 = 0;
                    mi.租借数量 = 0;
                    mi.归还件数 = Convert.ToDouble(myReader[1]);
                    mi.归还数量 = Convert.ToDouble(myReader[0]);
                }
                else
                {
                    mi.归还件数 = 0;
                    mi.归还数量 = 0;
                    mi.租借件数 = Convert.ToDouble(myReader[1]);
                    mi.租借数量 = Convert.ToDouble(myReader[0]);
                }
                // Spec is set to "" on every item, so all items of one category carry the same
                // empty spec.
                mi.材料规格 = "";
                mi.仍欠件数 = mi.租借件数 - mi.归还件数;
                mi.仍欠数量 = mi.租借数量 - mi.归还数量;

         

                mi.flag = 0;
                ar.Add(mi);
            }

            if (ar.Count > 0)
                合并并写入表15(ar);
            else
                子表插入空记录("报表_材料租还日期明细表_表十五");

            ar.Clear();
            myReader.Close();
            myCommand.Dispose();

            return true;

        }

        public bool 材料统计_特定规格_全部日期(int sno, string material, string spec)
        {
            // 清空子表
            OleDbCommand myCommand = new OleDbCommand();
            // Covers every date for one category and spec of contract sno, with no date filter. It
            // groups per bill, date and 租还方式, orders by date then bill, and hands the list to
            // 合并并写入表27. An empty result still goes to 子表插入空记录 for 表十五.
            myCommand.Connection = conn;

            myCommand.CommandText = "delete from 报表_材料租还日期明细表_表十五";
            myCommand.ExecuteNonQuery();
            string queryCommand =
         @" select sum(租借数量),sum(租借件数), 账单编号, 材料类别, 材料规格, 租赁日期, 租还方式 from 合同租赁账单 " +
         " where 账单类型 <= 10 and 合同编号 = @sno " +
         " AND ( 材料类别 = @material AND 材料规格 = @spec ) " +
         " Group By 账单编号, 租赁日期, 材料类别, 材料规格, " +
         " 租还方式 " +
         "  Order by 租赁日期, 账单编号, 材料类别, 材料规格, " +
         " 租还方式  " ;


            myCommand.CommandText = queryCommand;
            OleDbParameter param1 = new OleDbParameter("@sno", OleDbType.Integer);
            param1.Value = sno;
            // Category and spec are matched as exact text through Char parameters, added in the
            // order they appear in the WHERE clause.
            OleDbParameter param2 = new OleDbParameter("@material", OleDbType.Char);
            param2.Value = material;
            OleDbParameter param3 = new OleDbParameter("@spec", OleDbType.Char);
            param3.Value = spec;

            myCommand.Parameters.AddRange(new OleDbParameter[] { param1, param2, param3 });

            OleDbDataReader myReader = myCommand.ExecuteReader();

            ArrayList ar = new ArrayList();
            MateriaSumlItem mi;

            // 读取数据，放在
            while (myReader.Read())
            {
                mi = new MateriaSumlItem();
                mi.备注 = "";
                mi.单据号 = myReader[2].ToString();
                mi.材料类别 = myReader[3].ToString();
                mi.材料规格 = myReader[4].ToString();
                mi.租还日期 = Convert.ToDateTime(myReader[5]).ToString("yyyy-MM-dd");
                mi.租还方式 = myReader[6].ToString();

                // Same direction split as the other statistics methods: 归还 rows fill the returned
                // fields and every other mode fills the rented fields.
                if (mi.租还方式 == "归还")
                {
                    mi.租借件数 = 0;
                    mi.租借数量 = 0;
                    mi.归还件数 = Convert.ToDouble(myReader[1]);
                    mi.归还数量 = Convert.ToDouble(myReader[0]);
                }
                else
                {
                    mi.归还件数 = 0;
                    mi.归还数量 = 0;
                    mi.租借件数 = Convert.ToDouble(myReader[1]);
                    mi.租借数量 = Convert.ToDouble(myReader[0]);
                }
                mi.仍欠件数 = mi.租借件数 - mi.归还件数;
                mi.仍欠数量 = mi.租借数量 - mi.归还数量;

         

                mi.flag = 0;
                ar.Add(mi);
            }

            if (ar.Count > 0)
                合并并写入表27(ar);
            else
                子表插入空记录("报表_材料租还日期明细表_表十五");

            ar.Clear();
            myReader.Close();
            myCommand.Dispose();
            return true;

        }

    }
}
