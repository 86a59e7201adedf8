/*
 * Builds rental and return statistics into report tables of an OleDb database. The query methods
 * sum borrowed and returned pieces and quantities from 合同租赁账单. One of them turns each grouped row
 * into a MateriaSumlItem and hands the list to a 合并并写入 method. Each merge method walks its list
 * once, folding an item into the current head item when a comparison matches and flagging it, so
 * only consecutive matches merge and input order matters. A second pass inserts every unflagged
 * item through parameterized commands on the class's conn connection, and caller-supplied table
 * names are bracket-quoted by QuoteTableName before being spliced into SQL.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using 主界面.BLEntityClass;
using System.Data.OleDb;

namespace 主界面.DALayer
{
    public partial class Database
    {
        /// <summary>
        /// Builds three grouped queries over the same date range and passes each, with a target
        /// report table name, to a statistics generator. sql1 keeps per-contract detail for both
        /// lease types; sql2 and sql3 drop the contract fields and keep only 租入 and 租出 contracts
        /// respectively. Returns true once the three calls finish.
        /// </summary>
        public bool 材料统计_全部类别_按时间段_表24(int sno, DateTime start, DateTime end)
        {
            string condition, sql1, sql2, sql3;

            // Dates are written as Access #yyyy-MM-dd# literals with no time part, so both bounds
            // are inclusive and compare against midnight of their day. The fragment starts with
            // AND so it can be appended to a WHERE clause that already has terms.
            condition = " AND 租赁日期 >=#" + start.ToString("yyyy-MM-dd") + "# AND 租赁日期 <= #"+ end.ToString("yyyy-MM-dd") + "# ";
            // Groups by contract, customer, address, category, lease type and rent/return method.
            // The literal 'BBB', 'XXX' and fixed date columns only fill the Bill, SPEC and XDate
            // positions of the result and are not grouped on. Only bills whose 账单类型 is at most 10
            // are counted.
            sql1 = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, 'BBB' as Bill, 材料类别, 'XXX' as SPEC, 租还方式, #2000-1-1# as XDate from 合同租赁账单, 合同" +
             " where 账单类型 <= 10 and " +
             " 合同租赁账单.合同编号 = 合同.合同编号 " + condition + 
              " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 材料类别, 合同.租赁类型, 租还方式 " +
              " Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 材料类别, 合同.租赁类型, 租还方式 ";

            // Same sums without contract fields, limited to 租入 contracts, so each category, type
            // and method combination yields one row across all matching contracts.
            sql2 = " select sum(租借数量), sum(租借件数), 材料类别, 租赁类型, 租还方式 from 合同租赁账单, 合同" +
             " where 账单类型 <= 10 and " +
             " 合同租赁账单.合同编号 = 合同.合同编号 " + 
             " AND  租赁类型='租入' " + condition +
              " Group By 材料类别, 租赁类型, 租还方式 " +
              " Order by 材料类别, 租赁类型, 租还方式 ";

            // Mirror of sql2 for 租出 contracts.
            sql3 = " select sum(租借数量), sum(租借件数), 材料类别, 租赁类型, 租还方式 from 合同租赁账单, 合同" +
             " where 账单类型 <= 10 and " +
             " 合同租赁账单.合同编号 = 合同.合同编号 " +
             " AND  租赁类型='租出' " + condition +
              " Group By 材料类别, 租赁类型, 租还方式 " +
              " Order by 材料类别, 租赁类型, 租还方式 ";
            // sql1 goes to the general generator, and the two type-restricted queries go to the 18
            // variant. sql3 (租出) feeds the 租出 table and sql2 (租入) feeds the 租入 table.
            产生租还统计数据(sql1, "报表_类别统计表_合并所有合同");
            产生租还统计数据18(sql3, "报表_类别统计表_合并租出合同");
            产生租还统计数据18(sql2, "报表_类别统计表_合并租入合同");
            return true;
        }
        /// <summary>
        /// Rebuilds the date-detail report table for contract sno. It empties the table, sums
        /// amounts per category, spec, date and method, and turns each row into an item with the
        /// sum on its borrow or return side. The items are then merged and written through
        /// 合并并写入表15, or one blank row is written when the contract has no matching bills.
        /// </summary>
        public bool 材料统计_全部类别_全部日期_表16(int sno)
        {   
            //查询记录
            string sql = " select sum(租借数量),sum(租借件数), 材料类别, 材料规格, 租赁日期, 租还方式 from 合同租赁账单" +
             " where 账单类型 <= 10 and " +                   //账单类型 <= 10
             " 合同编号 = " + sno.ToString() +
              " Group By 材料类别, 材料规格, 租赁日期, 租还方式  " +
              "  Order by 材料类别, 材料规格, 租赁日期, 租还方式";


            //清空
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            // The whole table is emptied, not only rows of this contract, so after this call it
            // holds only the report being built.
            cmd.CommandText = "delete from 报表_材料租还日期明细表_表十五";
            cmd.ExecuteNonQuery();

            cmd.CommandText = sql;

            // The ORDER BY places rows with equal category, spec and date next to each other,
            // which the merge step depends on because it only folds consecutive items.
            OleDbDataReader reader = cmd.ExecuteReader();

            System.Collections.ArrayList xar = new System.Collections.ArrayList();
            // Column positions follow the SELECT: 0 is the summed 租借数量, 1 the summed 租借件数, and 2
            // to 5 are category, spec, date and method.
            while (reader.Read())
            {
                MateriaSumlItem xbill = new MateriaSumlItem();
                xbill.备注 = "";
                xbill.单据号 = "";
                xbill.材料类别=reader[2].ToString();
                xbill.材料规格 = reader[3].ToString();
                // The date is kept as a yyyy-MM-dd string; a null date makes Convert.ToDateTime
                // throw.
                xbill.租还日期 = Convert.ToDateTime(reader[4]).ToString("yyyy-MM-dd");
                xbill.租还方式 = reader[5].ToString();
                // Only the exact string 归还 is booked as a return; any other method value,
                // including an empty one, is booked as a borrow. Example: a 归还 row summing 30
                // quantity over 5 pieces gives 归还数量 30, 归还件数 5, borrow fields 0, and owing of -5
                // pieces and -30 quantity.
                if (xbill.租还方式 == "归还")
                {
                    xbill.租借件数 = 0;
                    xbill.租借数量 = 0;
                    xbill.归还件数 = Convert.ToDouble(reader[1]);
                    xbill.归还数量 = Convert.ToDouble(reader[0]);
                }
                else
                {
                    xbill.归还件数 = 0;
                    xbill.归还数量 = 0;
                    xbill.租借件数 = Convert.ToDouble(reader[1]);
                    xbill.租借数量 = Convert.ToDouble(reader[0]);
                }
                // Flag 0 marks a live item; the merge step sets 1 on items it folds into another,
                // and those are not written.
                xbill.flag = 0;
                xbill.仍欠件数 = xbill.租借件数 - xbill.归还件数;
                xbill.仍欠数量 = xbill.租借数量 - xbill.归还数量;
                xar.Add(xbill);


            }
            // The merge method reads ar[0] unconditionally, so it is only called with a non-empty
            // list.
            if (xar.Count > 0)
            {
                合并并写入表15(xar);
            }
            else
            {
                // Writes a single row with an empty customer name so the table is not left empty.
                子表插入空记录("报表_材料租还日期明细表_表十五");
            }
            xar.Clear();
            reader.Close();
            cmd.Dispose();
            return true;
        }
        /// <summary>
        /// Collapses each run of consecutive items that 四同比较 reports as matching into the first
        /// item of the run, then inserts every surviving item into the date-detail table. ar must
        /// be non-empty. Returns true once all inserts have run.
        /// </summary>
        private bool 合并并写入表15(ArrayList ar)
        {
            MateriaSumlItem xmdest = null, xsource=null;
            xmdest = (MateriaSumlItem)ar[0];
            // xmdest is the head of the current run and only moves forward, so a matching item
            // that follows a non-matching one starts a new row instead of merging back. ar[0] is
            // never flagged, because flagging only touches items from index 1 on.
            for (int i = 1; i < ar.Count; i++)
            {
                xsource = (MateriaSumlItem)ar[i];
                if (xsource.flag == 1)
                {
                    continue;
                }
                else if (xmdest.四同比较(xsource))
                {
                    // Example: a head with borrow 10 quantity and 2 pieces meets a matching 归还
                    // item of 4 and 1. The head's return fields become 4 and 1, its owing becomes
                    // 6 quantity and 1 piece, and the second item is flagged.
                    if (xsource.租还方式 == "归还")
                    {
                        xmdest.归还件数 += xsource.归还件数;
                        xmdest.归还数量 += xsource.归还数量;
                    }
                    else
                    {
                        xmdest.租借件数 += xsource.租借件数;
                        xmdest.租借数量 += xsource.租借数量;
                    }
                    xsource.flag = 1;
                    xmdest.仍欠件数 = xmdest.租借件数 - xmdest.归还件数;
                    xmdest.仍欠数量 = xmdest.租借数量 - xmdest.归还数量;
                }
                else
                {
                    // A non-matching item becomes the new head and keeps the owing values it was
                    // built with.
                    xmdest = xsource;
                }
            }
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            // OleDb binds these placeholders by position, not by name, so the AddRange order below
            // must match this values list exactly.
            string sql = "insert into 报表_材料租还日期明细表_表十五(单据号,租还日期,材料类别,材料规格,租借件数,租借数量,归还件数,归还数量,备注,仍欠件数,仍欠数量)  values(@bill, @xdate, @material, @spec, @pairs1, @num1, @pairs2, @num2, @xnote,@pairs3, @num3)";
            cmd.CommandText = sql;
            // Each parameter object is created once; only its Value changes per row.
            OleDbParameter bill = new OleDbParameter("@bill", OleDbType.Char);
            OleDbParameter xdate = new OleDbParameter("@xdate", OleDbType.Char);
            OleDbParameter material = new OleDbParameter("@material", OleDbType.Char);
            OleDbParameter spec = new OleDbParameter("@spec", OleDbType.Char);

            OleDbParameter pairs1 = new OleDbParameter("@pairs1", OleDbType.Double);
            OleDbParameter num1 = new OleDbParameter("@num1", OleDbType.Double);

            OleDbParameter pairs2 = new OleDbParameter("@pairs2", OleDbType.Double);
            OleDbParameter num2 = new OleDbParameter("@num2", OleDbType.Double);

            OleDbParameter xnote = new OleDbParameter("@xnote", OleDbType.Char);


            //仍欠
            OleDbParameter pairs3 = new OleDbParameter("@pairs3", OleDbType.Double);
            OleDbParameter num3 = new OleDbParameter("@num3", OleDbType.Double);
            for (int i = 0; i < ar.Count; i++)
            {
                xmdest = ar[i] as MateriaSumlItem;
                if (xmdest.flag == 0)
                {
                    //赋值

                    bill.Value = xmdest.单据号;
                    xdate.Value = xmdest.租还日期;
                    material.Value = xmdest.材料类别;
                    spec.Value = xmdest.材料规格;
                    pairs1.Value = xmdest.租借件数;
                    num1.Value = xmdest.租借数量;
                    pairs2.Value = xmdest.归还件数;
                    num2.Value = xmdest.归还数量;
                    xnote.Value = xmdest.备注;

                    //仍欠
                    pairs3.Value = xmdest.租借件数 - xmdest.归还件数;
                    // The owing written here is recomputed from borrow minus return rather than
                    // read from the item's owing fields.
                    num3.Value = xmdest.租借数量 - xmdest.归还数量;

                    // Clearing before AddRange keeps the collection at exactly the eleven
                    // parameters of this statement on every iteration.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(new OleDbParameter[] { bill, xdate, material, spec, pairs1,num1, pairs2,num2, xnote,pairs3,num3});
                    cmd.ExecuteNonQuery();
                }
            }
            cmd.Dispose();
            return true;
        }
        /// <summary>
        /// Collapses runs matched by 同合同类别比较 the same way, then writes contract, customer, address,
        /// lease type and category with decimal amounts into the same 表十五 table. ar must be
        /// non-empty. Returns true once all inserts have run.
        /// </summary>
        private bool 合并并写入表18(ArrayList ar)
        {
            MateriaSumlItem xmdest = null, xsource = null;
            xmdest = (MateriaSumlItem)ar[0];
            for (int i = 1; i < ar.Count; i++)
            {
                xsource = (MateriaSumlItem)ar[i];
                if (xsource.flag == 1)
                {
                    continue;
                }
                else
                {
                    if (xmdest.同合同类别比较(xsource))
                    {
                        if (xsource.租还方式 == "归还")
                        {
                            xmdest.归还件数 += xsource.归还件数;
                            xmdest.归还数量 += xsource.归还数量;
                        }
                        else
                        {
                            xmdest.租借件数 += xsource.租借件数;
                            xmdest.租借数量 += xsource.租借数量;
                        }
                        xmdest.仍欠件数 = xmdest.租借件数 - xmdest.归还件数;
                        xmdest.仍欠数量 = xmdest.租借数量 - xmdest.归还数量;
                        xsource.flag = 1;
                    }
                    else
                    {
                        xmdest = xsource;
                    }
                    // This runs on both branches, so a new head also has its owing refreshed from
                    // its own borrow and return amounts.
                    xmdest.仍欠件数 = xmdest.租借件数 - xmdest.归还件数;
                    xmdest.仍欠数量 = xmdest.租借数量 - xmdest.归还数量;
                }
                
            }
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            // Twelve placeholders, bound by position; the note comes last here, so xnote must stay
            // last in the AddRange array.
            string sql = "insert into 报表_材料租还日期明细表_表十五(合同编号,客户名称,项目地址,租赁类型, 材料类别, 租借件数,租借数量,归还件数,归还数量,仍欠件数,仍欠数量, 备注)  values(@sno, @name, @addrx, @xtype, @material, @pairs1, @num1, @pairs2, @num2,@pairs3, @num3, @xnote)";
            cmd.CommandText = sql;

            OleDbParameter sno = new OleDbParameter("@sno", OleDbType.Integer);
            OleDbParameter name = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter addrx = new OleDbParameter("@addrx", OleDbType.Char);
            OleDbParameter xtype = new OleDbParameter("@xtype", OleDbType.Char);
            OleDbParameter material = new OleDbParameter("@material", OleDbType.Char);

            // Amounts are bound as Decimal. Convert.ToDecimal throws OverflowException for a
            // double outside decimal's range, and also for NaN.
            OleDbParameter pairs1 = new OleDbParameter("@pairs1", OleDbType.Decimal);
            OleDbParameter num1 = new OleDbParameter("@num1", OleDbType.Decimal);

            OleDbParameter pairs2 = new OleDbParameter("@pairs2", OleDbType.Decimal);
            OleDbParameter num2 = new OleDbParameter("@num2", OleDbType.Decimal);

            //仍欠
            OleDbParameter pairs3 = new OleDbParameter("@pairs3", OleDbType.Decimal);
            OleDbParameter num3 = new OleDbParameter("@num3", OleDbType.Decimal);


            OleDbParameter xnote = new OleDbParameter("@xnote", OleDbType.Char);



            for (int i = 0; i < ar.Count; i++)
            {
                xmdest = ar[i] as MateriaSumlItem;
                if (xmdest.flag == 0)
                {
                    //赋值
                    sno.Value = xmdest.合同编号;
                    name.Value = xmdest.客户名称;
                    addrx.Value = xmdest.项目地址;
                    xtype.Value = xmdest.租赁类型;
                    material.Value = xmdest.材料类别;
                    // Owing is taken from the item's stored fields rather than recomputed here,
                    // unlike in the 表15 writer.
                    pairs1.Value = System.Convert.ToDecimal(xmdest.租借件数);
                    num1.Value = System.Convert.ToDecimal(xmdest.租借数量);
                    pairs2.Value = System.Convert.ToDecimal(xmdest.归还件数);
                    num2.Value = System.Convert.ToDecimal(xmdest.归还数量);
                    //仍欠
                    pairs3.Value = System.Convert.ToDecimal(xmdest.仍欠件数);
                    num3.Value = System.Convert.ToDecimal(xmdest.仍欠数量);

                    xnote.Value = xmdest.备注;

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(new OleDbParameter[] { sno, name, addrx, xtype, material, pairs1, num1, pairs2, num2,pairs3,num3, xnote });
                    cmd.ExecuteNonQuery();
                }
            }
            cmd.Dispose();
            return true;
        }


        //表24
        private bool 合并并写入表24(ArrayList ar)
        {
            // Collapses consecutive items matched by 同合同规格比较 and writes the survivors to 表十五 with
            // contract and category columns. Unlike the 表18 writer, a new head's owing is not
            // refreshed, so an item that never absorbs another is written with the owing it
            // arrived with.
            MateriaSumlItem xmdest = null, xsource = null;
            xmdest = (MateriaSumlItem)ar[0];
            for (int i = 1; i < ar.Count; i++)
            {
                xsource = (MateriaSumlItem)ar[i];
                if (xsource.flag == 1)
                {
                    continue;
                }
                else if (xmdest.同合同规格比较(xsource))
                {
                    if (xsource.租还方式 == "归还")
                    {
                        xmdest.归还件数 += xsource.归还件数;
                        xmdest.归还数量 += xsource.归还数量;
                    }
                    else
                    {
                        xmdest.租借件数 += xsource.租借件数;
                        xmdest.租借数量 += xsource.租借数量;
                    }
                    xsource.flag = 1;
                    xmdest.仍欠件数 = xmdest.租借件数 - xmdest.归还件数;
                    xmdest.仍欠数量 = xmdest.租借数量 - xmdest.归还数量;
                }
                else
                {
                    // The previous head is left as written; later matching items merge only into
                    // this new head.
                    xmdest = xsource;
                }
            }
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            string sql = "insert into 报表_材料租还日期明细表_表十五(合同编号,客户名称,项目地址,租赁类型, 材料类别, 租借件数,租借数量,归还件数,归还数量,仍欠件数,仍欠数量, 备注)  values(@sno, @name, @addrx, @xtype, @material, @pairs1, @num1, @pairs2, @num2,@pairs3, @num3, @xnote)";
            cmd.CommandText = sql;

            OleDbParameter sno = new OleDbParameter("@sno", OleDbType.Integer);
            OleDbParameter name = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter addrx = new OleDbParameter("@addrx", OleDbType.Char);
            OleDbParameter xtype = new OleDbParameter("@xtype", OleDbType.Char);
            OleDbParameter material = new OleDbParameter("@material", OleDbType.Char);

            OleDbParameter pairs1 = new OleDbParameter("@pairs1", OleDbType.Decimal);
            OleDbParameter num1 = new OleDbParameter("@num1", OleDbType.Decimal);

            OleDbParameter pairs2 = new OleDbParameter("@pairs2", OleDbType.Decimal);
            OleDbParameter num2 = new OleDbParameter("@num2", OleDbType.Decimal);

            //仍欠
            OleDbParameter pairs3 = new OleDbParameter("@pairs3", OleDbType.Decimal);
            OleDbParameter num3 = new OleDbParameter("@num3", OleDbType.Decimal);

            OleDbParameter xnote = new OleDbParameter("@xnote", OleDbType.Char);



            for (int i = 0; i < ar.Count; i++)
            {
                xmdest = ar[i] as MateriaSumlItem;
                if (xmdest.flag == 0)
                {
                    //赋值
                    sno.Value = xmdest.合同编号;
                    name.Value = xmdest.客户名称;
                    addrx.Value = xmdest.项目地址;
                    xtype.Value = xmdest.租赁类型;
                    material.Value = xmdest.材料类别;
                    pairs1.Value = System.Convert.ToDecimal(xmdest.租借件数);
                    num1.Value = System.Convert.ToDecimal(xmdest.租借数量);
                    pairs2.Value = System.Convert.ToDecimal(xmdest.归还件数);
                    num2.Value = System.Convert.ToDecimal(xmdest.归还数量);
                    //仍欠
                    pairs3.Value = System.Convert.ToDecimal(xmdest.仍欠件数);
                    num3.Value = System.Convert.ToDecimal(xmdest.仍欠数量);

                    xnote.Value = xmdest.备注;

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(new OleDbParameter[] { sno, name, addrx, xtype, material, pairs1, num1, pairs2, num2, pairs3, num3, xnote });
                    cmd.ExecuteNonQuery();
                }
            }
            cmd.Dispose();
            return true;
        }

        //表20
        private bool 合并并写入表20(ArrayList ar)
        {
            // Collapses consecutive items matched by 同合同日期同规格比较, also joining their notes, and
            // writes each survivor with its 租还日期 into 表十五. ar must be non-empty.
            MateriaSumlItem xmdest = null, xsource = null;
            xmdest = (MateriaSumlItem)ar[0];
            for (int i = 1; i < ar.Count; i++)
            {
                xsource = (MateriaSumlItem)ar[i];
                if (xsource.flag == 1)
                {
                    continue;
                }
                else if (xmdest.同合同日期同规格比较(xsource))
                {
                    if (xsource.租还方式 == "归还")
                    {
                        xmdest.归还件数 += xsource.归还件数;
                        xmdest.归还数量 += xsource.归还数量;
                    }
                    else
                    {
                        xmdest.租借件数 += xsource.租借件数;
                        xmdest.租借数量 += xsource.租借数量;
                    }
                    // The space is inserted only when both notes are non-empty. For example, "A"
                    // and "B" give "A B", "" and "B" give "B", and "A" and "" stay "A".
                    if (xmdest.备注 != "" && xsource.备注 != "")
                        xmdest.备注 += " ";
                    xmdest.备注 += xsource.备注;
                    xsource.flag = 1;
                    xmdest.仍欠件数 = xmdest.租借件数 - xmdest.归还件数;
                    xmdest.仍欠数量 = xmdest.租借数量 - xmdest.归还数量;
                }
                else
                {
                    xmdest = xsource;
                }
            }
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            // 租还日期 is the last placeholder, so xdate must stay last in the AddRange array.
            string sql = "insert into 报表_材料租还日期明细表_表十五(合同编号,客户名称,项目地址,租赁类型, 材料类别, 租借件数,租借数量,归还件数,归还数量,仍欠件数,仍欠数量, 备注, 租还日期)  values(@sno, @name, @xaddr, @xtype, @material, @pairs1, @num1, @pairs2, @num2,@pairs3, @num3, @xnote,@xdate)";
            cmd.CommandText = sql;

            OleDbParameter sno = new OleDbParameter("@sno", OleDbType.Integer);
            OleDbParameter name = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter xaddr = new OleDbParameter("@xaddr", OleDbType.Char);
            OleDbParameter xtype = new OleDbParameter("@xtype", OleDbType.Char);
            OleDbParameter material = new OleDbParameter("@material", OleDbType.Char);

            OleDbParameter pairs1 = new OleDbParameter("@pairs1", OleDbType.Decimal);
            OleDbParameter num1 = new OleDbParameter("@num1", OleDbType.Decimal);

            OleDbParameter pairs2 = new OleDbParameter("@pairs2", OleDbType.Decimal);
            OleDbParameter num2 = new OleDbParameter("@num2", OleDbType.Decimal);

            OleDbParameter xnote = new OleDbParameter("@xnote", OleDbType.Char);
            //仍欠
            OleDbParameter pairs3 = new OleDbParameter("@pairs3", OleDbType.Decimal);
            OleDbParameter num3 = new OleDbParameter("@num3", OleDbType.Decimal);

            OleDbParameter xdate = new OleDbParameter("@xdate", OleDbType.Char);

            for (int i = 0; i < ar.Count; i++)
            {
                xmdest = ar[i] as MateriaSumlItem;
                if (xmdest.flag == 0)
                {
                    //赋值
                    sno.Value = xmdest.合同编号;
                    name.Value = xmdest.客户名称;
                    xaddr.Value = xmdest.项目地址;
                    xtype.Value = xmdest.租赁类型;
                    material.Value = xmdest.材料类别;
                    pairs1.Value = System.Convert.ToDecimal(xmdest.租借件数);
                    num1.Value = System.Convert.ToDecimal(xmdest.租借数量);
                    pairs2.Value = System.Convert.ToDecimal(xmdest.归还件数);
                    num2.Value = System.Convert.ToDecimal(xmdest.归还数量);
                    //仍欠
                    pairs3.Value = System.Convert.ToDecimal(xmdest.仍欠件数);
                    num3.Value = System.Convert.ToDecimal(xmdest.仍欠数量);

                    xnote.Value = xmdest.备注;
                    xdate.Value = xmdest.租还日期;

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(new OleDbParameter[] { sno, name, xaddr, xtype, material, pairs1, num1, pairs2, num2, pairs3 , num3 , xnote, xdate });
                    cmd.ExecuteNonQuery();
                }
            }
            cmd.Dispose();
            return true;
        }


        /// <summary>
        /// Collapses consecutive items with an identical 材料类别 (ordinal, case-sensitive string
        /// equality) and writes lease type, category and the six amounts into the caller-named
        /// table. Matching ignores 租赁类型, so a run that mixes types is written under the head's
        /// type.
        /// </summary>
        private bool 合并并写入表18的分类表(ArrayList ar,string mdb的数据表名称)
        {
            MateriaSumlItem xmdest = null, xsource = null;
            xmdest = (MateriaSumlItem)ar[0];
            for (int i = 1; i < ar.Count; i++)
            {
                xsource = (MateriaSumlItem)ar[i];
                if (xsource.flag == 1)
                {
                    continue;
                }
                else if (xmdest.材料类别 == xsource.材料类别)
                {
                    if (xsource.租还方式 == "归还")
                    {
                        xmdest.归还件数 += xsource.归还件数;
                        xmdest.归还数量 += xsource.归还数量;
                    }
                    else
                    {
                        xmdest.租借件数 += xsource.租借件数;
                        xmdest.租借数量 += xsource.租借数量;
                    }
                    xsource.flag = 1;
                    xmdest.仍欠件数 = xmdest.租借件数 - xmdest.归还件数;
                    xmdest.仍欠数量 = xmdest.租借数量 - xmdest.归还数量;
                }
                else
                {
                    xmdest = xsource;
                }
            }
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            // The table name is bracket-quoted before being spliced in; all values go through
            // positional parameters.
            string sql = @"insert into " + QuoteTableName(mdb的数据表名称) + "(租赁类型, 材料类别,  租借件数,租借数量,归还件数, 归还数量,仍欠件数, 仍欠数量)  values(@xtype, @material, @pairs1, @num1,  @pairs2,  @num2,  @pairs3,  @num3 ) ";
            cmd.CommandText = sql;


            OleDbParameter xtype = new OleDbParameter("@xtype", OleDbType.Char);
            OleDbParameter material = new OleDbParameter("@material", OleDbType.Char);

            OleDbParameter pairs1 = new OleDbParameter("@pairs1", OleDbType.Decimal);
            OleDbParameter num1 = new OleDbParameter("@num1", OleDbType.Decimal);

            OleDbParameter pairs2 = new OleDbParameter("@pairs2", OleDbType.Decimal);
            OleDbParameter num2 = new OleDbParameter("@num2", OleDbType.Decimal);

            //仍欠
            OleDbParameter pairs3 = new OleDbParameter("@pairs3", OleDbType.Decimal);
            OleDbParameter num3 = new OleDbParameter("@num3", OleDbType.Decimal);


            // Only heads survive; every folded item carries flag 1 and is skipped.
            for (int i = 0; i < ar.Count; i++)
            {
                xmdest = ar[i] as MateriaSumlItem;
                if (xmdest.flag == 0)
                {
                    //赋值
                    xtype.Value = xmdest.租赁类型;
                    material.Value = xmdest.材料类别;
                    pairs1.Value = System.Convert.ToDecimal(xmdest.租借件数);
                    num1.Value = System.Convert.ToDecimal(xmdest.租借数量);
                    pairs2.Value = System.Convert.ToDecimal(xmdest.归还件数);
                    num2.Value = System.Convert.ToDecimal(xmdest.归还数量);
                    //仍欠
                    pairs3.Value = System.Convert.ToDecimal(xmdest.仍欠件数);
                    num3.Value = System.Convert.ToDecimal(xmdest.仍欠数量);

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(new OleDbParameter[] { xtype, material, pairs1, num1, pairs2, num2, pairs3, num3 });
                    cmd.ExecuteNonQuery();
                }
            }
            cmd.Dispose();
            return true;
        }
        //生成一个空记录
        private bool 子表插入空记录(string mdb_TableName)
        {


            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            // Only 客户名称 is set, to an empty string; every other column gets the table's default or
            // NULL.
            string sql = @"insert into " + QuoteTableName(mdb_TableName) + "       (客户名称)  values('') ";
            cmd.CommandText = sql;

            cmd.ExecuteNonQuery();
            cmd.Dispose();
            return true;
        }

        /// <summary>
        /// Wraps a table name in Access brackets. Any leading or trailing brackets are stripped
        /// first and inner ']' characters are doubled. Example: "[报表]" becomes "[报表]", and "a]b"
        /// becomes "[a]]b]".
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            // A null or empty name is returned unchanged, without brackets.
            if (string.IsNullOrEmpty(tableName))
                return tableName;
            return "[" + tableName.Trim('[', ']').Replace("]", "]]") + "]";
        }

    }
}
