/*
 * Builds report tables of material and payment statistics with OleDb commands on the shared
 * connection conn, using Jet/Access SQL such as #date# literals. The spec-statistics methods build
 * grouped SUM queries over 合同租赁账单 joined with 合同: one for every contract, one for 租出 and one for
 * 租入. Each query goes with a target table name to 产生租还统计数据 or 产生租还统计数据30, which read different
 * column orders. 材料统计_特定规格_按时间段 clears its detail table, reads one contract's grouped rent and
 * return rows, and hands them to 合并并写入表27, which merges adjacent matching rows and inserts the
 * rest. The summary methods read payment bills (types 21–23) or surcharge and compensation bills
 * (31–32) in a date range and write each one as SheetDataItem fields through 报表_汇总统计数据_通用写入_按字段.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using 主界面.COMM;
using 主界面.BLEntityClass;
using System.Collections.Generic;


namespace 主界面.DALayer
{
    public partial class Database
    {
        #region /**功能15增加的第二个函数 */

        /**功能15所要调用的余威函数，该函数的功能是生成单条报表记录并将其插入到子表中
         * 功能15中的第2个统计子功能
         * 本功能有3个版本，他们只是在WHERE部分不同而已
         * 本版本是未制定时间段的版本
        */

        /**
         * sno必须指定，表示合同编号 属于 Integer类型
         * material必须指定，表示材料类别 属于 Char类型
        */
        /// <summary>
        /// 材料統計後硣関数１５－２ 参数3个
        /// </summary>
        /// <param name="sno"> Int型合同編号</param>
        /// <param name="material">材料类别</param>
        /// <param name="spec">材料规格</param>
        /// <returns></returns>
        public bool 材料统计_特定规格_全部日期_表31(int sno,
                            string material,
                            string spec)
        {
            // Shared filter for all three queries below, with material and spec quote-escaped by
            // SQL转义. It has no leading AND because each query ends its fixed WHERE text with "AND"
            // just before it; sno is not part of the filter, so rows of every contract are summed.
            string WhereTail = " 材料类别 = '" + SQL转义(material) +
               "' AND  材料规格 ='" + SQL转义(spec) + "' ";

            // Groups by contract, client, address, lease type, date, bill, material, spec and
            // 租还方式, so each output row is the total for one bill of one contract on one day. Rent
            // and return stay in separate rows because 租还方式 is a grouping key. 账单类型 <= 10
            // restricts the rows to material bills.
            string strSQLAll = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
                "合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
                "合同租赁账单.合同编号 = 合同.合同编号  AND  " + WhereTail + " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
                "合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  " + " Order by 合同.合同编号, 合同.客户名称, " +
                "合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";
            // Same shape as the all-contracts query, with the extra condition 合同.租赁类型='租出'. The
            // column list and order must stay identical, because all three results go to the same
            // writer 产生租还统计数据.
            string strSQLOut = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
               "合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
               "合同租赁账单.合同编号 = 合同.合同编号  AND  合同.租赁类型='租出' AND " + WhereTail + " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
               "合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  " + " Order by 合同.合同编号, 合同.客户名称, " +
               "合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";

            // Same as the 租出 query but restricted to 合同.租赁类型='租入'.
            string strSQLIn = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
               "合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
               "合同租赁账单.合同编号 = 合同.合同编号  AND  合同.租赁类型='租入' AND " + WhereTail + " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
               "合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  " + " Order by 合同.合同编号, 合同.客户名称, " +
               "合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";


            // Each call gets its own target table: every contract, 租出 only and 租入 only. The three
            // run one after another on the same connection.
            产生租还统计数据(strSQLAll, "报表_合同统计表_合并所有合同");
            产生租还统计数据(strSQLOut, "报表_合同统计表_合并租出合同");
            产生租还统计数据(strSQLIn, "报表_合同统计表_合并租入合同");

            // Returns true on every path that does not throw; a database error surfaces as an
            // exception from the calls above, not as false.
            return true;
        }


        /**功能15中的第2个统计子功能
         * 本功能有3个版本，他们只是在WHERE部分不同而已
         * 本版本是指定了时间段的版本,指定了开始时间和结束时间
        */
        /// <summary>
        /// 材料統計後硣関数１５－２ 参数5个
        /// </summary>
        /// <param name="sno"> Int型合同編号</param>
        /// <param name="material">材料类别</param>
        /// <param name="spec">材料规格</param>
        /// <param name="start">开始时间 datetime型 带时刻</param>
        /// <param name="end">结束时间 datetime型 带时刻</param>
        /// <returns></returns>
        public bool 材料统计_特定规格_按时间段_表31_2(int sno,
                             string material,
                             string spec,
                                System.DateTime start,
                                System.DateTime end)
        {
            // Adds an inclusive date range to the material and spec filter. Formatting with
            // "yyyy-MM-dd" drops the time of day from start and end, so for example start 2:30 pm
            // on one day still compares against midnight #yyyy-MM-dd# of that day.
            string WhereTail = " 材料类别 = '" + SQL转义(material) +
               "' AND  材料规格 = '" + SQL转义(spec) +
               "' AND 租赁日期 <=#" + end.ToString("yyyy-MM-dd") +
               "# AND 租赁日期 >=  #" + start.ToString("yyyy-MM-dd") + "# ";

            // Same grouping and column order as the undated 表31 version; only WhereTail differs,
            // so both versions fill the same three tables in the same layout.
            string strSQLAll = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
                "合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
                "合同租赁账单.合同编号 = 合同.合同编号  AND  " + WhereTail + " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
                "合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  " + " Order by 合同.合同编号, 合同.客户名称, " +
                "合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";

            // 租出-only variant of the dated query, with the same eleven columns in the same order
            // as the query above.
            string strSQLOut = " select sum(租借数量), sum(租借件数), 合同.合同编号, " +
 "合同.客户名称, 合同.项目地址, " +
     "合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
     "合同租赁账单.合同编号 = 合同.合同编号  AND  合同.租赁类型='租出' AND " + WhereTail + " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
     "合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  " + " Order by 合同.合同编号, 合同.客户名称, " +
                "合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";

            // 租入-only variant of the dated query, with the same eleven columns in the same order.
            string strSQLIn = " select sum(租借数量), sum(租借件数), 合同.合同编号, " + " 合同.客户名称, 合同.项目地址, " +
     "合同.租赁类型, 账单编号, 材料类别,材料规格,租还方式,租赁日期 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
     "合同租赁账单.合同编号 = 合同.合同编号  AND  合同.租赁类型='租入' AND " + WhereTail + " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, " +
     "合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式  " + " Order by 合同.合同编号, 合同.客户名称, " +
                "合同.项目地址, 合同.租赁类型, 租赁日期, 账单编号, 材料类别, 材料规格,  租还方式 ";


            // Same target tables as the undated version. Which version ran decides whether the
            // totals are limited to the date range.
            产生租还统计数据(strSQLAll, "报表_合同统计表_合并所有合同");
            产生租还统计数据(strSQLOut, "报表_合同统计表_合并租出合同");
            产生租还统计数据(strSQLIn, "报表_合同统计表_合并租入合同");

            return true;

        }

        /// <summary>
        /// 材料統計後硣関数表30-２ 参数5个
        /// </summary>
        /// <param name="sno"> Int型合同編号</param>
        /// <param name="material">材料类别</param>
        /// <param name="spec">材料规格</param>
        /// <param name="start">开始时间 datetime型 带时刻</param>
        /// <param name="end">结束时间 datetime型 带时刻</param>
        /// <returns></returns>
        public bool 材料统计_特定规格_特定时间段_表30_2(int sno,
                                           string material,
                                           string spec,
                                           System.DateTime start,
                                           System.DateTime end)
        {
            // Unlike the 表31 versions, this tail starts with "AND", because the queries below end
            // their fixed WHERE text on the join condition. The date range is inclusive at both
            // ends and drops the time of day, as in 表31_2.
            string WhereTail = "  AND  材料类别 = '" + SQL转义(material) +
               "' AND 材料规格 = '" + SQL转义(spec) +
               "'   AND  租赁日期 >= #" + start.ToString("yyyy-MM-dd") + "#" +
               " AND 租赁日期 <= #" + end.ToString("yyyy-MM-dd") + "# ";

            // Groups without date or bill, so each row totals a whole contract per material, spec,
            // lease type and 租还方式. The constant columns 'BBB' as Bill and #2000-1-1# as XDate fill
            // the bill and date positions. This keeps the eleven-column order that 产生租还统计数据 reads,
            // the same as in the 表31 queries.
            string strSQLIn = " select sum(租借数量), sum(租借件数), 合同.合同编号, 合同.客户名称, 合同.项目地址, 合同.租赁类型, " +
"'BBB' as Bill, 材料类别, 材料规格, 租还方式, #2000-1-1# as XDate from 合同租赁账单, 合同  where " +
"  账单类型 <= 10 and  " + "合同租赁账单.合同编号 = 合同.合同编号  " + WhereTail +
 " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 材料类别, 材料规格, 合同.租赁类型, 租还方式  " + " Order by 合同.合同编号, " +
" 合同.客户名称, 合同.项目地址, 材料类别, 材料规格, 合同.租赁类型, 租还方式 ";

            // 租出 query with only nine columns, and material and spec come right after the contract
            // number. This order matches what 产生租还统计数据30 reads, so it must not be sent to
            // 产生租还统计数据.
            string strSQLOut = " select sum(租借数量), sum(租借件数), 合同.合同编号, " +
"材料类别, 材料规格, 客户名称, 项目地址, " + "租赁类型, 租还方式 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
"合同租赁账单.合同编号 = 合同.合同编号  AND  租赁类型='租出' " + WhereTail + " Group By 合同.合同编号, 客户名称, 项目地址, 材料类别, " +
"材料规格, 租赁类型, 租还方式  " + " Order by 合同.合同编号, 客户名称, 项目地址, 材料类别, 材料规格, 租赁类型, 租还方式 ";

            // 租入 counterpart of the 租出 query, with the same nine-column order for 产生租还统计数据30.
            string strSQLIn2 = " select sum(租借数量), sum(租借件数), 合同.合同编号, 材料类别, 材料规格, 客户名称, " +
"项目地址, " + "租赁类型, 租还方式 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " + "合同租赁账单.合同编号 = 合同.合同编号  " +
"AND  租赁类型='租入' " + WhereTail + " Group By 合同.合同编号, 客户名称, 项目地址, 材料类别, 材料规格, 租赁类型, 租还方式  " +
" Order by 合同.合同编号, 客户名称, 项目地址, 材料类别, 材料规格, 租赁类型, 租还方式 ";

            // The all-contracts query has the eleven-column shape and goes to 产生租还统计数据. The 租出 and
            // 租入 queries have nine columns and go to 产生租还统计数据30. Swapping the writers would
            // misread the columns.
            产生租还统计数据(strSQLIn, "报表_规格统计表_合并所有合同");
            产生租还统计数据30(strSQLOut, "报表_规格统计表_合并租出合同");
            产生租还统计数据30(strSQLIn2, "报表_规格统计表_合并租入合同");




            return true;
        }


        /// <summary>
        /// Undated counterpart of 材料统计_特定规格_特定时间段_表30_2. It fills the same three 规格统计表 tables with
        /// per-contract totals of one material and spec across all dates, and returns true unless a
        /// call throws.
        /// </summary>
        public bool 材料统计_特定规格_全部日期_表30(int sno,
                                              string material,
                                              string spec)
        {
            // Material and spec filter only, led by "AND" to follow the join condition in each
            // query; sno is not used.
            string WhereTail = "  AND  材料类别 = '" + SQL转义(material) +
               "' AND 材料规格 = '" + SQL转义(spec) +
               "'  ";

            // Per-contract totals for all lease types. The constant Bill and XDate columns keep
            // the eleven-column order read by 产生租还统计数据.
            string strSQLIn = " select sum(租借数量), sum(租借件数), 合同.合同编号, " +
"合同.客户名称, 合同.项目地址, 合同.租赁类型, " + "'BBB' as Bill, 材料类别, 材料规格," + " 租还方式, #2000-1-1# as XDate from 合同租赁账单, 合同  where " +
"账单类型 <= 10 and  " + "合同租赁账单.合同编号 = 合同.合同编号  " + WhereTail + " Group By 合同.合同编号, 合同.客户名称, 合同.项目地址, 材料类别, " +
"材料规格, 合同.租赁类型, 租还方式  " + " Order by 合同.合同编号, 合同.客户名称, 合同.项目地址, 材料类别, 材料规格, 合同.租赁类型, 租还方式 ";

            // Nine-column 租出 query; the column order matches 产生租还统计数据30.
            string strSQLOut = " select sum(租借数量), sum(租借件数), 合同.合同编号, " +
"材料类别, 材料规格, 客户名称, 项目地址, " + "租赁类型, 租还方式 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
"合同租赁账单.合同编号 = 合同.合同编号  AND  租赁类型='租出' " + WhereTail + " Group By 合同.合同编号, 客户名称, " +
"项目地址, 材料类别, 材料规格, 租赁类型, 租还方式  " + " Order by 合同.合同编号" +
", 客户名称, 项目地址, 材料类别, 材料规格, 租赁类型, 租还方式 ";

            string strSQLIn2 = " select sum(租借数量), sum(租借件数), 合同.合同编号," + " 材料类别, 材料规格, " +
"客户名称, 项目地址, " + "租赁类型, " + "租还方式 from 合同租赁账单, 合同  where 账单类型 <= 10 and  " +
"合同租赁账单.合同编号 = 合同.合同编号  AND  租赁类型='租入' " + WhereTail + " Group By 合同.合同编号, 客户名称, " +
"项目地址, 材料类别, 材料规格, 租赁类型, 租还方式  " + " Order by 合同.合同编号, 客户名称, 项目地址, " +
"材料类别, 材料规格, 租赁类型, " + "租还方式 ";

            // Same writer pairing as the dated 表30 version: the eleven-column query goes to
            // 产生租还统计数据, the two nine-column queries go to 产生租还统计数据30.
            产生租还统计数据(strSQLIn, "报表_规格统计表_合并所有合同");
            产生租还统计数据30(strSQLOut, "报表_规格统计表_合并租出合同");
            产生租还统计数据30(strSQLIn2, "报表_规格统计表_合并租入合同");




            return true;
        }


        /// <summary>
        /// 将拼入SQL语句的文本中的单引号转义
        /// </summary>
        private static string SQL转义(string value)
        {
            // Doubling each single quote keeps a value such as O'Neil inside its '...' literal as
            // O''Neil. A null input returns null, which string concatenation turns into an empty
            // literal ''.
            return value == null ? null : value.Replace("'", "''");
        }


        //有出、入两种项的累积表，
        //进行合并并进行仍欠计算的函数，为child功能所调用
        //该算法要求所有数据要有序
        /// <summary>
        /// 合并2个账目到一条记录里　私有函数
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        private bool 合并并写入表27(ArrayList ar)
        {
            // RecordX is the row that absorbs later matching rows; RecordY is the row being
            // compared with it.
            MateriaSumlItem RecordX = null;
            MateriaSumlItem RecordY = null;

            // Precondition: ar has at least one item. The only caller checks ar.Count > 0 before
            // calling.
            RecordX = (MateriaSumlItem)ar[0];
            int i = 1;

            // A single forward pass that compares each row only with the current RecordX. Matching
            // rows must therefore be adjacent, which the caller's ORDER BY on date, bill, material
            // and spec guarantees.
            while (i < ar.Count)
            {
                RecordY = (MateriaSumlItem)ar[i];

                // Items marked flag 1 have already been merged and are skipped. The caller creates
                // every item with flag 0.
                if (RecordY.flag == 1)
                {
                    ++i;
                    continue;
                }

                // When 四同比较 reports a match, RecordY's counts are copied into RecordX. For
                // example, X rents 100 units in 10 pieces and Y returns 40 units in 4 pieces on
                // the same bill; X ends with return 40/4 and outstanding 60/6.
                if (RecordX.四同比较(RecordY))
                {
                    // The counts are assigned, not added. A third matching row of the same 租还方式
                    // would replace the earlier values instead of adding to them.
                    if (RecordY.租还方式 == "归还")
                    {

                        RecordX.归还件数 = RecordY.归还件数;
                        RecordX.归还数量 = RecordY.归还数量;

                    }
                    else
                    {
                        RecordX.租借件数 = RecordY.租借件数;
                        RecordX.租借数量 = RecordY.租借数量;
                    }

                    // Outstanding is recomputed after every merge, so it always reflects RecordX's
                    // current rent and return fields.
                    RecordX.仍欠件数 = RecordX.租借件数 - RecordX.归还件数;
                    RecordX.仍欠数量 = RecordX.租借数量 - RecordX.归还数量;
                    //如果原 备注部分不为空，要补上一个空格
                    if (RecordX.备注 != "" && RecordY.备注 != "")
                        RecordX.备注 = RecordX.备注 + " ";

                    // The space is added above only when both remarks are non-empty, so "A" and
                    // "B" become "A B", and "" and "B" become "B".
                    RecordX.备注 = RecordX.备注 + RecordY.备注;
                    // The flag marks RecordY as absorbed, so the insert loop below skips it and
                    // only the merged RecordX row is written.
                    RecordY.flag = 1;
                }
                else
                {
                    // On a mismatch the new row becomes the merge target, and later rows are
                    // compared with it instead.
                    RecordX = RecordY;
                }
                ++i;

            }//end while

            // One command and one set of parameter objects are reused for every insert on the
            // shared connection.
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;

            // The date goes into 租还日期 as "yyyy-MM-dd" text, matching the Char type of @xdate.
            // OleDb binds parameters by position, not by name, so the order of the values in
            // AddRange must follow the column list.
            string strSQL = "insert into 报表_材料租还日期明细表_表十五(单据号,租还日期,材料类别,材料规格,租借件数,租借数量," +
                "归还件数,归还数量,仍欠件数,仍欠数量,备注)" +
                "  values(@bill, @xdate, @material, @spec, @pairs1, @num1, @pairs2, @num2, @pair3, @num3, @xnote)";

            cmd.CommandText = strSQL;

            // Text parameters use Char. The six count parameters use Decimal and receive the
            // double fields through Convert.ToDecimal.
            OleDbParameter param1 = new OleDbParameter("@bill", OleDbType.Char);
            OleDbParameter param2 = new OleDbParameter("@xdate", OleDbType.Char);
            OleDbParameter param3 = new OleDbParameter("@material", OleDbType.Char);
            OleDbParameter param4 = new OleDbParameter("@spec", OleDbType.Char);
            OleDbParameter param5 = new OleDbParameter("@pairs1", OleDbType.Decimal);
            OleDbParameter param6 = new OleDbParameter("@num1", OleDbType.Decimal);
            OleDbParameter param7 = new OleDbParameter("@pairs2", OleDbType.Decimal);
            OleDbParameter param8 = new OleDbParameter("@num2", OleDbType.Decimal);
            OleDbParameter param9 = new OleDbParameter("@pairs3", OleDbType.Decimal);
            OleDbParameter param10 = new OleDbParameter("@num3", OleDbType.Decimal);
            OleDbParameter param11 = new OleDbParameter("@xnote", OleDbType.Char);


            // Walks the whole list again and writes only rows that were not absorbed into an
            // earlier row.
            for (int j = 0; j < ar.Count; j++)
            {
                RecordX = ar[j] as MateriaSumlItem;

                if (RecordX.flag == 0)
                {
                    //插入数据子表 27
                    param1.Value = RecordX.单据号;
                    // 租还日期 was already formatted by the caller as a date string, so it is stored
                    // as text.
                    param2.Value = RecordX.租还日期;
                    param3.Value = RecordX.材料类别;
                    param4.Value = RecordX.材料规格;
                    param5.Value = Convert.ToDecimal(RecordX.租借件数);
                    param6.Value = Convert.ToDecimal(RecordX.租借数量);
                    param7.Value = Convert.ToDecimal(RecordX.归还件数);
                    param8.Value = Convert.ToDecimal(RecordX.归还数量);
                    param9.Value = Convert.ToDecimal(RecordX.仍欠件数);
                    param10.Value = Convert.ToDecimal(RecordX.仍欠数量);
                    param11.Value = RecordX.备注;

                    // Clearing and re-adding the same parameter objects on each row keeps exactly
                    // eleven parameters bound, in column order.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(new OleDbParameter[] { param1, param2, param3, param4, param5, param6,
                       param7,param8, param9,param10, param11});
                    // One insert per surviving row. An exception here stops the loop with earlier
                    // rows already inserted.
                    cmd.ExecuteNonQuery();

                }
            }

            cmd.Dispose();

            return true;
        }


        /// <summary>
        /// 本算法是先取来数据，再逐条操作的算法，以取代一条Sql语句完成全部子功能的算法，(由于原来
        /// 的算法频繁跨数据表操作，容易在Sql语句里出现Invalid Sql This) ，其具体的合并算法由合并
        /// 并写入子表函数具体实现
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="material"></param>
        /// <param name="spec"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public bool 材料统计_特定规格_按时间段(int sno,
                                            string material,
                                            string spec,
                                            System.DateTime start,
                                            System.DateTime end)//按时间段
        {
            //先清空子功能表
            OleDbCommand cmd = new OleDbCommand();
            // The detail table 报表_材料租还日期明细表_表十五 is emptied first, so each run leaves only this
            // contract, spec and range in it.
            cmd.Connection = conn;
            cmd.CommandText = "delete from 报表_材料租还日期明细表_表十五";
            cmd.ExecuteNonQuery();


            // Unlike the 表31 and 表30 methods, this query is parameterized and limited to one
            // contract. ORDER BY 租赁日期 then 账单编号 puts rent and return rows of the same bill and day
            // next to each other, which is what 合并并写入表27 needs.
            string strSQL = " select sum(租借数量),sum(租借件数), 账单编号, 材料类别, 材料规格, 租赁日期, 租还方式 " +
                "from 合同租赁账单  where 账单类型 <= 10 " + "and 合同编号 = @sno " +        //合同编号是要指定的
                " AND ( 材料类别 = @material AND 材料规格 = @spec ) " +         //材料类别 和规格也是要指定的
                " AND ( 租赁日期 >= @start AND 租赁日期 <= @end ) " +     //需要指定租赁日期的范围
                " Group By 账单编号, 租赁日期, 材料类别, 材料规格,  租还方式  " +
                " Order By 租赁日期, 账单编号, 材料类别, 材料规格, 租还方式";

            cmd.CommandText = strSQL;

            //编写参数化查询
            OleDbParameter param1 = new OleDbParameter("@sno", OleDbType.Integer);
            param1.Value = sno;

            OleDbParameter param2 = new OleDbParameter("@material", OleDbType.Char);
            param2.Value = material;

            OleDbParameter param3 = new OleDbParameter("@spec", OleDbType.Char);
            param3.Value = spec;

            OleDbParameter param4 = new OleDbParameter("@start", OleDbType.DBDate);
            param4.Value = start;

            OleDbParameter param5 = new OleDbParameter("@end", OleDbType.DBDate);
            param5.Value = end;


            // The parameters are added in the order their placeholders appear in the SQL (sno,
            // material, spec, start, end), which OleDb's positional binding requires.
            cmd.Parameters.AddRange(new OleDbParameter[] { param1, param2, param3, param4, param5 });

            // Column 0 is SUM(租借数量), column 1 is SUM(租借件数), and columns 2 to 6 are bill, material,
            // spec, date and 租还方式.
            OleDbDataReader dr = cmd.ExecuteReader();

            //本list保存的是实例对象
            ArrayList ar = new ArrayList();

            //合并 逻辑算法实现
            string s = "";

            while (dr.Read())
            {
                // Accumulates a text dump of each row; the string is not read later in this
                // method.
                s += dr[0].ToString() + ", " + dr[1].ToString() + ",  " + dr[2].ToString() + 
                    ",  " + dr[3].ToString() + ",  " + dr[4].ToString() + 
                    ",  " + dr[5].ToString() + ",  " + dr[6].ToString() + System.Environment.NewLine;

                MateriaSumlItem r = new MateriaSumlItem();
                r.备注 = "";
                r.单据号 = dr[2].ToString();
                r.材料类别 = dr[3].ToString();
                r.材料规格 = dr[4].ToString();
                // Converts the date to "yyyy-MM-dd" text. This is both the value stored and part
                // of what the merge compares.
                r.租还日期 = Convert.ToDateTime(dr[5]).ToString("yyyy-MM-dd");
                r.租还方式 = dr[6].ToString();

                // A grouped row is either all return or all rent, so only one pair of count fields
                // is filled and the other pair is set to zero.
                if (r.租还方式 == "归还")
                {
                    r.租借件数 = 0;
                    r.租借数量 = 0;
                    r.归还件数 = Convert.ToDouble(dr[1]);
                    r.归还数量 = Convert.ToDouble(dr[0]);
                }
                else
                {
                    r.归还件数 = 0;
                    r.归还数量 = 0;
                    r.租借件数 = Convert.ToDouble(dr[1]);
                    r.租借数量 = Convert.ToDouble(dr[0]);
                }

                // Per-row outstanding before merging. For example, a lone rent row of 100/10 gives
                // 100/10 outstanding, and a lone return row of 40/4 gives -40/-4.
                r.仍欠件数 = r.租借件数 - r.归还件数;
                r.仍欠数量 = r.租借数量 - r.归还数量;
                r.flag = 0;

                ar.Add(r);
            }

            // If no rows match, 子表插入空记录 is called on the cleared table instead of merging.
            if (ar.Count > 0)
            {
                // Merging and inserting happen while dr is still open on the same connection; the
                // reader is closed only after this call returns.
                合并并写入表27(ar);
            }
            else
            {
                //子表插入空记录
                子表插入空记录("报表_材料租还日期明细表_表十五");
            }

            ar.Clear();
            dr.Close();
            cmd.Dispose();
            return true;           
        }

        #endregion


        #region 表21 汇总统计数据
        /** 报表21的子表的建立与填充
         * 报表2中的代码简化逻辑
         * 7个参数
         * mdb数据表名,poj合同 对象，计算区间的起点，计算区间的尾部，3个bool参数
         * 免除了对报表01合同文本框的调用，而改以全参数的形式实现
         */

        public bool 报表_汇总统计数据_3项已付款(
            String mdb数据表名称,
            POJOContract 合同,
            DateTime 计算区间的起点,
            DateTime ExpirationDate,
            bool Add_预付押金 = true,
            bool Add_已付租金 = true,
            bool Add_已付运费 = true)//注意返回值类型
        {
            // Reads payment bills of types 21 to 23 for one contract in an inclusive date range,
            // ordered by type and then date, so the output lists all deposits, then rent paid,
            // then freight paid. The Add_ flags do not affect this query or the loop.
            string strSQL = "select 租赁日期, 预付押金, 已付租金, 已付运费, 账单类型 " +
                "from 合同租赁账单 where ( 合同编号=@sno ) AND ( 租赁日期 >=@start AND 租赁日期 <= @end ) AND " +
               "( 账单类型 >=21 AND 账单类型 <= 23 )  ORDER BY  账单类型, 租赁日期 ";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = strSQL;

            OleDbParameter param1 = new OleDbParameter("@sno", OleDbType.Integer);
            param1.Value = 合同.sno;

            OleDbParameter param2 = new OleDbParameter("@start", OleDbType.DBDate);
            param2.Value = 计算区间的起点;

            OleDbParameter param3 = new OleDbParameter("@end", OleDbType.DBDate);
            param3.Value = ExpirationDate;

            cmd.Parameters.AddRange(new OleDbParameter[] { param1, param2, param3 });

            // Each row below becomes one record of three fields: date (type D), payment kind (type
            // C) and amount (type F).
            OleDbDataReader mydr = cmd.ExecuteReader();

            int 账单类型 = 0;

            while (mydr.Read())
            {
                SheetDataItem Field1 = new SheetDataItem("", "", "");
                SheetDataItem Field2 = new SheetDataItem("", "", "");
                SheetDataItem Field3 = new SheetDataItem("", "", "");

                Field1.字段名 = "日期";
                Field1.字段类型 = "D";
                Field1.字段值 = Convert.ToDateTime(mydr["租赁日期"]).ToString("yyyy-MM-dd");

                Field2.字段名 = "已付款项";
                Field2.字段类型 = "C";
                Field2.字段值 = "?";

                Field3.字段名 = "已付金额";
                Field3.字段类型 = "F";
                Field3.字段值 = "0";


                // The bill type decides which of the three payment columns holds the amount for
                // this row.
                账单类型 = Convert.ToInt32(mydr["账单类型"]);

                // The query limits 账单类型 to 21–23, so one of the three named cases normally
                // applies.
                switch(账单类型)
                {
                    case 21://预付押金
                        Field2.字段值="预付押金";
                        Field3.字段值=Convert.ToDouble(mydr["预付押金"]).ToString();
                        break;
                    case 22://已付租金
                        Field2.字段值="已付租金";
                        Field3.字段值=Convert.ToDouble(mydr["已付租金"]).ToString();
                        break;
                    case 23://已付运费
        		    Field2.字段值="已付运费";
        		    Field3.字段值=Convert.ToDouble(mydr["已付运费"]).ToString();
                        break;
                    // Any other type value is treated like a deposit and reads 预付押金.
                    default:
                        Field2.字段值="预付押金";
        		        Field3.字段值=Convert.ToDouble(mydr["预付押金"]).ToString();
                        break;
                }

                 // Writes one record per payment bill to the table named by mdb数据表名称.
                 报表_汇总统计数据_通用写入_按字段(mdb数据表名称, Field1, Field2, Field3);
            }

            mydr.Close();
            cmd.Dispose();


            return true;
        }



        public bool 报表_汇总统计数据_附赔费运算(
            String mdb数据表名称,
            POJOContract 合同,
            DateTime 计算区间的起点,
            DateTime ExpirationDate,
            bool Add_预付押金 = true,
            bool Add_已付租金 = true,
            bool Add_已付运费 = true)
        {
            // Reads surcharge (31) and compensation (32) bills for one contract in an inclusive
            // date range, ordered by type and date. It selects all columns because the quantity,
            // price, material, item and amount fields are all needed below.
            string strSQL = "select * from 合同租赁账单 where ( 合同编号=@sno ) AND ( 租赁日期 >=@start AND 租赁日期 <= @end ) AND " +
               "( 账单类型 >=31 AND 账单类型 <= 32 )  ORDER BY  账单类型,  租赁日期 ";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = strSQL;

            OleDbParameter param1 = new OleDbParameter("@sno", OleDbType.Integer);
            param1.Value = 合同.sno;

            OleDbParameter param2 = new OleDbParameter("@start", OleDbType.DBDate);
            param2.Value = 计算区间的起点;

            OleDbParameter param3 = new OleDbParameter("@end", OleDbType.DBDate);
            param3.Value = ExpirationDate;

            cmd.Parameters.AddRange(new OleDbParameter[] { param1, param2, param3 });

            OleDbDataReader mydr = cmd.ExecuteReader();

            int 账单类型 = 0;

            while (mydr.Read())
            {
                SheetDataItem Field1 = new SheetDataItem("", "", "");
                SheetDataItem Field2 = new SheetDataItem("", "", "");
                SheetDataItem Field3 = new SheetDataItem("", "", "");
                SheetDataItem Field4 = new SheetDataItem("", "", "");
                SheetDataItem Field5 = new SheetDataItem("", "", "");
                SheetDataItem Field6 = new SheetDataItem("", "", "");
                SheetDataItem Field7 = new SheetDataItem("", "", "");

                Field6.字段名 = "项目数量";
                Field6.字段类型 = "F";
                // A database null in a text column becomes a single space rather than an empty
                // string.
                Field6.字段值 = mydr["租借数量"]==System.DBNull.Value ? " ":mydr["租借数量"].ToString();

                Field7.字段名 = "费用单价";
                Field7.字段类型 = "F";
                Field7.字段值 = mydr["租金单价"]==System.DBNull.Value ? " ":mydr["租金单价"].ToString();

                Field5.字段名 = "材料类别";
                Field5.字段类型 = "C";
                Field5.字段值 = mydr["材料类别"]==System.DBNull.Value ? " ":mydr["材料类别"].ToString();


                Field1.字段名 = "付陪费日期";
                Field1.字段类型 = "D";
                // The date is stored as "yyyy-MM-dd" text under the D field type.
                Field1.字段值 = Convert.ToDateTime(mydr["租赁日期"]).ToString("yyyy-MM-dd");

                Field2.字段名 = "附赔费项";
                Field2.字段类型 = "C";
                Field2.字段值 = "?";   //他是赔偿费还是附加费

                Field3.字段名 = "附赔费金额";
                Field3.字段类型 = "F";
                Field3.字段值 = "0";

                Field4.字段名 = "项目名称";
                Field4.字段类型 = "C";

                String strSQLInner = "";       //内部使用，用以决定从哪个数据表中寻找单位

                String materialName="";	 //材料类别
                String 项目名称="";      //项目名称


                // Type 31 is a surcharge and type 32 a compensation. Both read their amount from
                // 附加费金额 and their item name from 附加费项目.
                账单类型 = Convert.ToInt32(mydr["账单类型"]);//决定是附加费还是赔偿费
                materialName=mydr["材料类别"].ToString();
                项目名称=mydr["附加费项目"].ToString();

                // The case chosen also picks the template table, 附加费模板 or 赔偿费模板, where the units
                // are looked up.
                switch(账单类型)
                {
                    case 31://付加费
        		    Field2.字段值="附加费";
        		    Field3.字段值=Convert.ToDouble(mydr["附加费金额"]).ToString();
        		    Field4.字段值=mydr["附加费项目"]==System.DBNull.Value ? " ":mydr["附加费项目"].ToString();
                        // Only the table is chosen here; the WHERE clause is appended after the
                        // switch.
                        strSQLInner = "select * from 附加费模板 ";
                        break;
                    case 32://赔偿费
        		    Field2.字段值="赔偿费";
        		    Field3.字段值=Convert.ToDouble(mydr["附加费金额"]).ToString();
        		    Field4.字段值=mydr["附加费项目"]==System.DBNull.Value ? " ":mydr["附加费项目"].ToString();
                        strSQLInner = "select * from 赔偿费模板 ";
                        break;
                }


                // Looks up the template row whose 物品名称 equals the bill's material and whose 项目名称
                // equals the item, both bound as positional parameters.
                strSQLInner = strSQLInner + " where 物品名称=@material AND 项目名称=@item ";

                // Both unit fields default to a single space, which is what gets written when no
                // template row matches.
                SheetDataItem Field9 = new SheetDataItem("", "", "");
                Field9.字段名 = "项目单位";
                Field9.字段类型 = "C";
                Field9.字段值 = " ";

                SheetDataItem Field8 = new SheetDataItem("", "", "");
                Field8.字段名 = "费用单位";
                Field8.字段类型 = "C";
                Field8.字段值 = " ";

                OleDbCommand cmd1 = new OleDbCommand();
                cmd1.Connection = conn;
                cmd1.CommandText = strSQLInner;

                OleDbParameter paramMaterial = new OleDbParameter("@material", OleDbType.Char);
                paramMaterial.Value = materialName;

                OleDbParameter paramItem = new OleDbParameter("@item", OleDbType.Char);
                paramItem.Value = 项目名称;

                cmd1.Parameters.AddRange(new OleDbParameter[] { paramMaterial, paramItem });

                OleDbDataReader mydr1 = cmd1.ExecuteReader();

                // Only the first matching template row is read. Its 数量单位 and 费用单位 supply the two
                // unit fields.
                if (mydr1.Read())
                {
                    Field9.字段值 = mydr1["数量单位"].ToString();
                    Field8.字段值 = mydr1["费用单位"].ToString();
                }

                mydr1.Close();
                mydr1.Dispose();
                cmd1.Dispose();


                 // Writes nine fields per bill in this order: date, material, kind, item name,
                 // amount, quantity, unit price, quantity unit and fee unit. This order is what
                 // the target table receives.
                 报表_汇总统计数据_通用写入_按字段(mdb数据表名称, Field1, Field5, Field2, Field4, Field3, Field6, Field7, Field9, Field8);


            }

            mydr.Close();
            cmd.Dispose();

            return true;
        }




        public bool 报表_汇总统计数据_应付租金运算(String mdb数据表名称,int 合同的应付租金率, double 应付租金值)
        {
         	// Writes a single record of two F-type fields, the monthly rent rate and the payable
         	// rent, both as text from ToString. It always returns true unless the write throws.
         	报表_汇总统计数据_通用写入_按字段(mdb数据表名称, 
		        new SheetDataItem("月付租金率", "F", 合同的应付租金率.ToString()),
		        new SheetDataItem("本期应付租金U", "F", 应付租金值.ToString() )
		        );
        
         	return true;
        }
        
        #endregion
    }
}
