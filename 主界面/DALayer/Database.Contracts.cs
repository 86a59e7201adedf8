/*
 * Reads and writes contract records in an OLE DB database through the shared connection `conn`,
 * using stored procedures and a few text queries. The write methods (new contract, two update
 * variants, added fees) each open a transaction on `conn` and end every path in either Commit or
 * Rollback, so later calls on the same connection are not left inside a pending transaction. A
 * contract's rented materials are stored as separate rows: insert writes them after the contract
 * row, and updates delete the old rows and re-insert the full list in the same transaction. The
 * read methods build the POJO entity objects or lookup lists from data readers and close each
 * reader before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using 主界面.BLEntityClass;
using System.Collections;
using System.Data;

namespace 主界面.DALayer
{
    public partial class Database
    {
        /// <summary>
        /// 提交一条新的合同数据
        /// </summary>
        /// <param name="contract">合同数据</param>
        /// <param name="materials">与之关联的租赁材料，如果没有为为 null</param>
        /// <returns>操作成功为 TRUE</returns>
        public bool AddNewContract(POJOContract contract, ArrayList materials)
        {
            ///事务开始
            OleDbTransaction trans = conn.BeginTransaction();

            // Every statement from here until Commit or Rollback runs in `trans`, so the contract
            // row and its material rows are kept or discarded together.
            OleDbCommand cmd = new OleDbCommand("procAddNewContract", conn);   //录入新的合同数据
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.StoredProcedure;

            // OLE DB binds parameters by position, not by name. The names here only label the
            // values, and what counts is the order given to AddRange below.
            OleDbParameter p1 = new OleDbParameter("@sno", OleDbType.Integer);
            p1.Value = contract.sno;
            OleDbParameter p2 = new OleDbParameter("@type", OleDbType.Char);
            p2.Value = contract.type;
            OleDbParameter p3 = new OleDbParameter("@cdate", OleDbType.DBDate);
            p3.Value = contract.date;
            OleDbParameter p4 = new OleDbParameter("@name", OleDbType.Char);
            p4.Value = contract.name;
            OleDbParameter p5 = new OleDbParameter("@addr", OleDbType.Char);
            p5.Value = contract.address;
            OleDbParameter p6 = new OleDbParameter("@call", OleDbType.Char);
            p6.Value = contract.call;
            OleDbParameter p7 = new OleDbParameter("@phone", OleDbType.Char);
            p7.Value = contract.phone;
            OleDbParameter p8 = new OleDbParameter("@calcmethod", OleDbType.Char);
            p8.Value = contract.calcmethod;
            OleDbParameter p9 = new OleDbParameter("@moreback", OleDbType.Char);
            p9.Value = contract.moreback;
            OleDbParameter p10 = new OleDbParameter("@rentmethod", OleDbType.Char);
            p10.Value = contract.rentmethod;
            OleDbParameter p12 = new OleDbParameter("@rate", OleDbType.Integer);
            p12.Value = contract.rate;
            OleDbParameter p13 = new OleDbParameter("@setstopdateflag", OleDbType.Boolean);
            p13.Value = contract.setstopdateflag;

            // The array order (sno, type, name, addr, date, ...) differs from the p-numbering, so
            // `procAddNewContract` receives the date fifth. If parameters are added or reordered,
            // this list must keep the procedure's positional order. p11 does not exist.
            cmd.Parameters.AddRange(new OleDbParameter[] { p1, p2, p4, p5, p3, p6, p7, p8, p9, p10, p12,p13 });
            int nRet;
            // A thrown exception is treated the same as zero affected rows. Both lead to a
            // rollback and a false result, so the caller never sees the exception.
            try { nRet = cmd.ExecuteNonQuery(); }
            catch (Exception) { nRet = 0; }
            if (nRet <= 0)
            {
                trans.Rollback();    ///事务撤销
                return false;
            }
            ///增加合同租赁材料表记录
            ///
            OleDbCommand cmd2 = new OleDbCommand();
            // The command must carry `trans` explicitly. A command on a connection with a pending
            // transaction must be enlisted in that transaction to run.
            cmd2.Connection = conn;
            cmd2.Transaction = trans;
            cmd2.CommandText = "proc增加合同租赁材料";
            cmd2.CommandType = CommandType.StoredProcedure;
            // These seven parameter objects are created once and reused for every material. Only
            // their values change on each pass.
            OleDbParameter c1 = new OleDbParameter("@cno", OleDbType.Integer);
            OleDbParameter c2 = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter c3 = new OleDbParameter("@feeunit", OleDbType.Char);
            OleDbParameter c4 = new OleDbParameter("@priceunit", OleDbType.Char);
            OleDbParameter c5 = new OleDbParameter("@startdate", OleDbType.DBDate);
            OleDbParameter c6 = new OleDbParameter("@enddate", OleDbType.DBDate);
            OleDbParameter c7 = new OleDbParameter("@pricefractbits", OleDbType.Integer);
            int nbits = 0;
            try
            {
                // A contract without materials (null) is committed with none.
                if (materials != null) foreach (POJORentMaterial m in materials)
                {
                    c1.Value = m.sno;
                    c2.Value = m.name;
                    c3.Value = m.feeunit;
                    c4.Value = m.priceunit;
                    c5.Value = m.startdate;
                    c6.Value = m.enddate;
                    ///计算出小数点的位数
                    nbits = 0;
                    // The number of digits after the first '.' in the price text is stored as
                    // `@pricefractbits`. For example, "12.50" has '.' at index 2, so 5 - 2 - 1 =
                    // 2. "12" has no '.', so the value stays 0. "12." gives 3 - 2 - 1 = 0. A null
                    // priceunit throws here, which the catch below turns into a rollback.
                    int nx = m.priceunit.IndexOf('.');
                    if (nx >= 0)
                    {
                        nbits = m.priceunit.Length - nx - 1;
                        if (nbits < 0) nbits = 0;
                    }
                    c7.Value = nbits;

                    // The same parameter objects are re-added on each pass, so the collection is
                    // cleared first. Otherwise they would be added a second time.
                    cmd2.Parameters.Clear();
                    cmd2.Parameters.AddRange(new OleDbParameter[] { c1, c2, c3, c4, c5, c6 ,c7});
                    // If any single material insert affects no rows, the whole contract, including
                    // the contract row already inserted, is rolled back.
                    int nRetMaterial = cmd2.ExecuteNonQuery();
                    if (nRetMaterial <= 0)
                    {
                        trans.Rollback();
                        return false;
                    }
                }
                // Reached only when the contract row and every material row (or none, for a null
                // list) were inserted.
                trans.Commit();
                return true;
            }
            catch (Exception)
            {
                trans.Rollback();
                return false;
            }
        }
        /// <summary>
        /// 把附加数据 （合同附加费赔偿明细表（含约定＋若干明细）和期间费用表）提交打数据库量
        /// </summary>
        /// <param name="contract">合同数据</param>
        /// <param name="fees">合同附加费 类型：常规费用录入录入的内容</param>
        /// <param name="periods">期间费用 类型</param>
        /// <returns></returns>
        public string AddNewContract附加数据(POJOContract contract, ArrayList fees, ArrayList periods)
        {
            // Fees are written first and periods second. The first non-empty error message is
            // returned and the rest is skipped. Each helper uses its own transaction, so fees
            // already committed stay in the database even if a later step fails.
            if (fees != null)
            {
                string s1 = AddNewContract附加数据_费用项目( contract,fees);
                if (s1 != "") return s1;    ///非空表示有错。
            }
            if (periods != null)
            {
                ///在合同与租赁材料两个表都已经录入好的情况下：
                ///录入租赁期间表；
                ///
                string s1 = AddNewContract附加数据_期间(contract,periods);
                if (s1 != "") return s1;
            }
            return "";
        }
        /// <summary>
        /// 增加合同费用项目内容，为录入费用 类型 使用
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="fees"></param>
        /// <returns>空字符串表示成功，否则为错误信息</returns>
        private string AddNewContract附加数据_费用项目(POJOContract contract, ArrayList fees)
        {
            // Only the contract number is needed to write fee rows. This overload passes
            // `contract.sno` to the int version.
            return AddNewContract附加数据_费用项目(contract.sno, fees);
        }

        private string AddNewContract附加数据_费用项目(int sno, ArrayList fees)
        {
            // All fee rows for one call share this transaction. Any exception rolls back every fee
            // row from this call, and the exception message becomes the return value.
            OleDbTransaction trans = conn.BeginTransaction();
            try
            {
                OleDbCommand cmd2 = new OleDbCommand();
                cmd2.Connection = conn;
                cmd2.Transaction = trans;
                cmd2.CommandText = "proc合同附加费赔偿费增加约定";
                cmd2.CommandType = CommandType.StoredProcedure;
                OleDbParameter c1 = null;
                OleDbParameter c2 = null;
                OleDbParameter c3 = null;
                OleDbParameter c4 = null;
                OleDbParameter c5 = null;
                OleDbParameter c6 = null;
                // The rows affected by each fee insert are not checked. Only an exception stops
                // the loop.
                foreach (POJOContractFees fee in fees)
                {
                    cmd2.Parameters.Clear();
                    // Unlike the material loops, new parameter objects are built for every fee.
                    // Each row is bound in the order sno, type, name, project, unit, price.
                    c1 = new OleDbParameter("@sno", OleDbType.Integer);
                    c1.Value = sno;
                    c2 = new OleDbParameter("@type", OleDbType.Char);
                    c2.Value = fee.feetype;
                    c3 = new OleDbParameter("@name", OleDbType.Char);
                    c3.Value = fee.name;
                    c4 = new OleDbParameter("@project", OleDbType.Char);
                    c4.Value = fee.project;
                    c5 = new OleDbParameter("@unit", OleDbType.Char);
                    c5.Value = fee.feeunit;
                    c6 = new OleDbParameter("@price", OleDbType.Char);
                    c6.Value = fee.priceunit;
                    cmd2.Parameters.AddRange(new OleDbParameter[] { c1, c2, c3, c4, c5, c6 });
                    // The price goes in as text (`OleDbType.Char`) taken from `priceunit`, not as
                    // a number.
                    cmd2.ExecuteNonQuery();
                }
                trans.Commit();
                return "";
            }
            catch (Exception ex)
            {
                trans.Rollback();
                return ex.Message;
            }

        }
        ///增加合同期间费用项目内容

        private string AddNewContract附加数据_期间(POJOContract contract, ArrayList dx_peroids)
        {
            return "";
        }
        /// <summary>
        /// 创建一个合同的临时版本
        /// </summary>
        /// <param name="contract"></param>
        /// <param name="materials"></param>
        /// <returns>"":更新成功，否则表示更新失败</returns>
        public string UpdateContractTemp(POJOContract contract, ArrayList materials)
        {
            // Does the same update as UpdateContract, but with an inline SQL text statement
            // instead of the `procUpdateContract` procedure. The material handling that follows is
            // identical.
            OleDbTransaction trans = conn.BeginTransaction(); ///事务开始

            try
            {
                ///先更新合同数据
                StringBuilder builder = new StringBuilder();
                // The statement mixes two styles. The eight text fields use `?` placeholders,
                // while the date (as yyyy-MM-dd), rate, stop-date flag and contract number are
                // written straight into the SQL text.
                builder.Append("update 合同 set ");
                builder.Append("  租赁类型=?,    ");
                builder.Append("  客户名称=?,    ");
                builder.Append("  项目地址=?, ");
                builder.Append("  签订日期='" + contract.date.ToString("yyyy-MM-dd") + "', ");
                builder.Append("  联系人=?, ");
                builder.Append("  联系电话=?, ");
                builder.Append("  计算方式=?, ");
                builder.Append("  多还处理=?, ");
                builder.Append("  租金方式=?, ");
                builder.Append("  月付租金率= " + contract.rate.ToString() + ",  ");
                builder.Append("  约定报停日期=  " + contract.setstopdateflag.ToString() + "  ");
                // For example, sno 15 ends the statement with "where 合同编号=15", so only that
                // contract row is targeted.
                builder.Append(" where 合同编号=" + contract.sno.ToString() + "");
                OleDbCommand cmd = new OleDbCommand(builder.ToString(), conn);
                cmd.CommandType = CommandType.Text;
                cmd.Transaction = trans;
                // The eight AddWithValue calls must stay in the same order as the eight `?` marks
                // above: type, name, address, contact, phone, calc method, over-return handling,
                // rent method. Null fields are written as empty strings.
                cmd.Parameters.AddWithValue("@type", contract.type ?? "");
                cmd.Parameters.AddWithValue("@name", contract.name ?? "");
                cmd.Parameters.AddWithValue("@addr", contract.address ?? "");
                cmd.Parameters.AddWithValue("@call", contract.call ?? "");
                cmd.Parameters.AddWithValue("@phone", contract.phone ?? "");
                cmd.Parameters.AddWithValue("@calcmethod", contract.calcmethod ?? "");
                cmd.Parameters.AddWithValue("@moreback", contract.moreback ?? "");
                cmd.Parameters.AddWithValue("@rentmethod", contract.rentmethod ?? "");
                int nRet = cmd.ExecuteNonQuery();
                // Zero affected rows means no contract with this number exists. In that case
                // nothing is changed and the materials are left untouched.
                if (nRet <= 0)
                {
                    trans.Rollback();      ///事务撤销
                    return "数据没有更新，操作失败（1）";
                }
                ///清除老的租赁材料表记录
                OleDbCommand cmd2 = new OleDbCommand();
                cmd2.Connection = conn;
                cmd2.Transaction = trans;
                cmd2.CommandText = "procDeleteContractMaterials";
                cmd2.CommandType = CommandType.StoredProcedure;
                OleDbParameter p1 = new OleDbParameter("@cno", OleDbType.Integer);
                p1.Value = contract.sno;
                cmd2.Parameters.Add(p1);
                // The number of deleted rows is not checked. A contract that had no materials is
                // still valid, and the delete may remove nothing.
                cmd2.ExecuteNonQuery();
                ///增加合同租赁材料表记录
                OleDbCommand cmd3 = new OleDbCommand();
                cmd3.Connection = conn;
                cmd3.Transaction = trans;
                cmd3.CommandText = "proc增加合同租赁材料";
                cmd3.CommandType = CommandType.StoredProcedure;
                OleDbParameter c1 = new OleDbParameter("@cno", OleDbType.Integer);
                OleDbParameter c2 = new OleDbParameter("@name", OleDbType.Char);
                OleDbParameter c3 = new OleDbParameter("@feeunit", OleDbType.Char);
                OleDbParameter c4 = new OleDbParameter("@priceunit", OleDbType.Char);
                OleDbParameter c5 = new OleDbParameter("@startdate", OleDbType.DBDate);
                OleDbParameter c6 = new OleDbParameter("@enddate", OleDbType.DBDate);
                OleDbParameter c7 = new OleDbParameter("@pricefractbits", OleDbType.Integer);
                int nbits = 0;
                // The full material list replaces the old rows. Each row is re-inserted with the
                // same scale count as in AddNewContract.
                foreach (POJORentMaterial m in materials)
                {
                    c1.Value = m.sno;
                    c2.Value = m.name;
                    c3.Value = m.feeunit;
                    c4.Value = m.priceunit;
                    c5.Value = m.startdate;
                    c6.Value = m.enddate;
                    nbits = 0;
                    int nx = m.priceunit.IndexOf('.');
                    if (nx >= 0)
                    {
                        nbits = m.priceunit.Length - nx - 1;
                        if (nbits < 0) nbits = 0;
                    }
                    c7.Value = nbits;

                    cmd3.Parameters.Clear();
                    cmd3.Parameters.AddRange(new OleDbParameter[] { c1, c2, c3, c4, c5, c6, c7 });
                    int nRetMaterial = cmd3.ExecuteNonQuery();

                    // A failed insert rolls back the delete and the contract update as well, so
                    // the old materials are kept.
                    if (nRetMaterial <= 0)
                    {
                        trans.Rollback();
                        return "数据内部的更新无效,操作失败（2）。";
                    }
                }
                trans.Commit();
                return "";
            }
            catch (Exception ex)
            {
                trans.Rollback();
                // Returned messages carry a number (1), (2) or (3) that shows which stage failed:
                // contract update, material insert, or exception.
                return "数据库更新失败，原因如下(3)：" + ex.Message;
            }
        }
        public string UpdateContract(POJOContract contract, ArrayList materials)
        {
            OleDbTransaction trans = conn.BeginTransaction(); ///事务开始

            try
            {
                ///先更新合同数据
                OleDbCommand cmd = new OleDbCommand("procUpdateContract", conn);    ///更新现有的合同数据
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.StoredProcedure;
                // Unlike AddNewContract, the contract number p1 is added last (see the AddRange
                // below). With positional binding, `procUpdateContract` therefore receives sno as
                // its final parameter, after the rate and the stop-date flag.
                OleDbParameter p1 = new OleDbParameter("@sno", OleDbType.Integer);
                p1.Value = contract.sno;
                OleDbParameter p2 = new OleDbParameter("@type", OleDbType.Char);
                p2.Value = contract.type;
                OleDbParameter p3 = new OleDbParameter("@cdate", OleDbType.DBDate);
                p3.Value = contract.date;
                OleDbParameter p4 = new OleDbParameter("@name", OleDbType.Char);
                p4.Value = contract.name;
                OleDbParameter p5 = new OleDbParameter("@addr", OleDbType.Char);
                p5.Value = contract.address;
                OleDbParameter p6 = new OleDbParameter("@call", OleDbType.Char);
                p6.Value = contract.call;
                OleDbParameter p7 = new OleDbParameter("@phone", OleDbType.Char);
                p7.Value = contract.phone;
                OleDbParameter p8 = new OleDbParameter("@calcmethod", OleDbType.Char);
                p8.Value = contract.calcmethod;
                OleDbParameter p9 = new OleDbParameter("@moreback", OleDbType.Char);
                p9.Value = contract.moreback;
                OleDbParameter p10 = new OleDbParameter("@rentmethod", OleDbType.Char);
                p10.Value = contract.rentmethod;
                OleDbParameter p12 = new OleDbParameter("@ratex", OleDbType.Integer);
                p12.Value = contract.rate;
                OleDbParameter p13 = new OleDbParameter("@setdateflag", OleDbType.Boolean);
                p13.Value = contract.setstopdateflag;
                
                // The order here is type, name, addr, date, call, phone, calcmethod, moreback,
                // rentmethod, rate, flag, sno. Keep it in step with the procedure's parameter
                // order.
                cmd.Parameters.AddRange(new OleDbParameter[] { p2, p4, p5, p3, p6, p7, p8, p9, p10,  p12,p13,p1 });
                int nRet = cmd.ExecuteNonQuery();
                if (nRet <= 0)
                {
                    trans.Rollback();      ///事务撤销
                    return "数据没有更新，操作失败（1）";
                }
                ///清除老的租赁材料表记录
                OleDbCommand cmd2 = new OleDbCommand();
                cmd2.Connection = conn;
                cmd2.Transaction = trans;
                cmd2.CommandText = "procDeleteContractMaterials";
                cmd2.CommandType = CommandType.StoredProcedure;
                OleDbParameter p0 = new OleDbParameter("@cno", OleDbType.Integer);
                p0.Value = contract.sno;
                cmd2.Parameters.Add(p0);
                // The old material rows are removed inside `trans`. If anything after this fails,
                // the rollback restores them.
                cmd2.ExecuteNonQuery();    ///删除旧的租赁物品表记录。

                ///增加合同租赁材料表记录
                OleDbCommand cmd3 = new OleDbCommand();
                cmd3.Connection = conn;
                cmd3.Transaction = trans;
                cmd3.CommandText = "proc增加合同租赁材料";
                cmd3.CommandType = CommandType.StoredProcedure;
                OleDbParameter c1 = new OleDbParameter("@cno", OleDbType.Integer);
                OleDbParameter c2 = new OleDbParameter("@name", OleDbType.Char);
                OleDbParameter c3 = new OleDbParameter("@feeunit", OleDbType.Char);
                OleDbParameter c4 = new OleDbParameter("@priceunit", OleDbType.Char);
                OleDbParameter c5 = new OleDbParameter("@startdate", OleDbType.DBDate);
                OleDbParameter c6 = new OleDbParameter("@enddate", OleDbType.DBDate);
                OleDbParameter c7 = new OleDbParameter("@pricefractbits", OleDbType.Integer);
                int nbits = 0;
                foreach (POJORentMaterial m in materials)
                {
                    c1.Value = m.sno;
                    c2.Value = m.name;
                    c3.Value = m.feeunit;
                    c4.Value = m.priceunit;
                    c5.Value = m.startdate;
                    c6.Value = m.enddate;
                    nbits = 0;
                    int nx = m.priceunit.IndexOf('.');
                    if (nx >= 0)
                    {
                        nbits = m.priceunit.Length - nx - 1;
                        if (nbits < 0) nbits = 0;
                    }
                    c7.Value = nbits;
                    cmd3.Parameters.Clear();
                    cmd3.Parameters.AddRange(new OleDbParameter[] { c1, c2, c3, c4, c5, c6, c7 });
                    int nRetMaterial = cmd3.ExecuteNonQuery();
                    if (nRetMaterial <= 0)
                    {
                        trans.Rollback();    ///事务撤销
                        return "数据内部的更新无效,操作失败（2）。";
                    }
                }
                // Contract update, material delete and all material inserts become permanent
                // together.
                trans.Commit();   ///几个SQL语句一起提交
                return "";
            }
            catch (Exception ex)
            {
                trans.Rollback();
                return "数据库更新失败，原有如下(3)：" + ex.Message;
            }
        }

        public bool test(POJOContract contract)
        {
            // Runs `test001` with sno, type and date on `conn` without a transaction. It returns
            // true when at least one row was affected.
            OleDbCommand cmd = new OleDbCommand("test001", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            OleDbParameter p1 = new OleDbParameter("@sno", OleDbType.Integer);
            p1.Value = contract.sno;
            OleDbParameter p2 = new OleDbParameter("@type", OleDbType.Char);
            p2.Value = contract.type;
            OleDbParameter p3 = new OleDbParameter("@cdate", OleDbType.DBDate);
            p3.Value = contract.date;
            cmd.Parameters.AddRange(new OleDbParameter[] { p1, p2, p3 });
            int nRet = cmd.ExecuteNonQuery();
            return nRet > 0;
        }
        public POJOContract 加载指定合同(int sno)
        {
            // The contract number is an int, so it is appended to the SQL text directly as digits.
            string s1 = "select  *  from [合同]  where 合同编号= " + sno.ToString();
            OleDbCommand cmd1 = new OleDbCommand(s1, conn);
            cmd1.CommandType = CommandType.Text;
            OleDbDataReader rd = cmd1.ExecuteReader();
            POJOContract pjc = null;
            // Reads at most one row. If no contract has this number, `pjc` stays null and null is
            // returned.
            if (rd != null)    ///录入合同
            {
                if (rd.Read())
                {
                    pjc = new POJOContract();
                    pjc.id = Convert.ToInt32(rd["序号"]);
                    pjc.sno = Convert.ToInt32(rd["合同编号"]);
                    pjc.type = rd["租赁类型"].ToString();
                    pjc.name = rd["客户名称"].ToString();
                    pjc.address = rd["项目地址"].ToString();
                    pjc.call = rd["联系人"].ToString();
                    pjc.phone = rd["联系电话"].ToString();
                    pjc.date = Convert.ToDateTime(rd["签订日期"]);
                    pjc.calcmethod = rd["计算方式"].ToString();
                    pjc.moreback = rd["多还处理"].ToString();
                    pjc.rentmethod = rd["租金方式"].ToString();
                    pjc.rate = Convert.ToInt32(rd["月付租金率"]);
                    // A null end date leaves `pjc.end` at whatever value POJOContract gives it by
                    // default. The date is converted through its string form.
                    if (!Convert.IsDBNull(rd["终止日期"]))
                    {
                        pjc.end = Convert.ToDateTime(rd["终止日期"].ToString());
                    }
                    pjc.setstopdateflag = Convert.ToBoolean(rd["约定报停日期"]);
                    pjc.bStop = Convert.ToBoolean(rd["合同终止标志"]);
                }
            }
            // The reader is closed before returning, so the shared connection is free for the next
            // command.
            rd.Close();
            rd.Dispose();
            return pjc;
        }
        public ArrayList LoadContract(int mode)   ///mode : 0 所有，1 当前有效的合同
        {
            // Mode 1 adds a filter on the termination flag, so only contracts not yet terminated
            // are returned. Any other mode value returns all contracts. The results are ordered by
            // contract number from largest to smallest.
            string s1 = "select  *  from [合同] ";
            if (mode == 1)
            {
                s1 += "where 合同终止标志 = false ";
            }
            s1 += "Order by 合同编号 desc ";
            OleDbCommand cmd1 = new OleDbCommand(s1, conn);
            cmd1.CommandType = CommandType.Text;
            OleDbDataReader rd = cmd1.ExecuteReader();

            ArrayList list = new ArrayList();
            // The loop ends through the break once Read returns false. The `rd != null` test by
            // itself does not end it.
            while (rd != null)    ///录入合同
            {
                if (rd.Read())
                {
                    POJOContract pjc = new POJOContract();
                    pjc.id = Convert.ToInt32(rd["序号"]);
                    pjc.sno = Convert.ToInt32(rd["合同编号"]);
                    pjc.type = rd["租赁类型"].ToString();
                    pjc.name = rd["客户名称"].ToString();
                    pjc.address = rd["项目地址"].ToString();
                    pjc.call = rd["联系人"].ToString();
                    pjc.phone = rd["联系电话"].ToString();
                    pjc.date = Convert.ToDateTime(rd["签订日期"]);
                    pjc.calcmethod = rd["计算方式"].ToString();
                    pjc.moreback = rd["多还处理"].ToString();
                    pjc.rentmethod = rd["租金方式"].ToString();
                    pjc.rate = Convert.ToInt32(rd["月付租金率"]);
                    if (Convert.IsDBNull(rd["终止日期"]))
                    {
                        ///在读取是发现空，在写入时是小心不要修改原来的值。
                    }
                    else
                    {
                        pjc.end = Convert.ToDateTime(rd["终止日期"].ToString());
                    }
                    // The object is added to the list before its two flags are set. POJOContract
                    // is a reference type, so the flags still end up on the stored object.
                    list.Add(pjc);
                    pjc.setstopdateflag = Convert.ToBoolean(rd["约定报停日期"]);
                    pjc.bStop = Convert.ToBoolean(rd["合同终止标志"]);
                }
                else
                {
                    break;
                }
            }
            rd.Close();
            rd.Dispose();
            return list;
        }
        /// <summary>
        /// 验证相同类别、客户名称和项目地址的合同是否存在
        /// </summary>
        /// <param name="contract"></param>
        /// <returns></returns>
        public bool ValidNewContract(POJOContract contract)
        {
            // Sends type, name and address in that order. True is returned only when the
            // procedure's scalar result is 0, meaning no contract with the same combination was
            // found.
            OleDbCommand cmd = new OleDbCommand("procValidContractUnique", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            OleDbParameter p1 = new OleDbParameter("@type", OleDbType.Char);
            p1.Value = contract.type;
            OleDbParameter p2 = new OleDbParameter("@name", OleDbType.Char);
            p2.Value = contract.name;
            OleDbParameter p3 = new OleDbParameter("@addr", OleDbType.Char);
            p3.Value = contract.address;
            cmd.Parameters.Add(p1);
            cmd.Parameters.Add(p2);
            cmd.Parameters.Add(p3);
            int nRet = (int)cmd.ExecuteScalar();
            cmd.Dispose();
            return (nRet == 0);
        }
        ///获取材料类别列表
        public Hashtable getFieldsFor材料类别()
        {
            OleDbCommand cmd = new OleDbCommand("proc取材料类别", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            OleDbDataReader rd = cmd.ExecuteReader();
            // Maps the first column to the second. A repeated value in the first column makes
            // Hashtable.Add throw, because keys must be unique.
            Hashtable list = new Hashtable();
            while (rd.Read())
            {
                list.Add(rd[0].ToString(), rd[1].ToString());
            }
            rd.Close();
            return list;
        }
        /// <summary>
        /// Returns only the first column of each row, in the order the procedure yields them. The
        /// compensation-fee list below works the same way.
        /// </summary>
        public ArrayList getFieldsFor附加费项目类别()
        {
            OleDbCommand cmd = new OleDbCommand("proc取附加费项目类别", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            OleDbDataReader rd = cmd.ExecuteReader();
            ArrayList list = new ArrayList();
            while (rd.Read())
            {
                list.Add(rd[0].ToString());
            }
            rd.Close();
            return list;
        }
        public ArrayList getFieldsFor赔偿费项目类别()
        {
            OleDbCommand cmd = new OleDbCommand("proc取赔偿费项目类别", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            OleDbDataReader rd = cmd.ExecuteReader();
            ArrayList list = new ArrayList();
            while (rd.Read())
            {
                list.Add(rd[0].ToString());
            }
            rd.Close();
            return list;
        }
       
        public ArrayList get材料类别助记符()
        {
            // Each row becomes one POJOMaterialSpec. The numeric columns are read as text and then
            // converted, so a null in 自动编码, 系数 or 小数点位数 would fail the conversion.
            OleDbCommand cmd = new OleDbCommand("proc取物品规格助记符", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            OleDbDataReader rd = cmd.ExecuteReader();
            ArrayList list = new ArrayList();
            while (rd.Read())
            {
                POJOMaterialSpec spec = new POJOMaterialSpec();
                spec.id = Convert.ToInt32(rd["自动编码"].ToString() );
                spec.materialname = rd["物品名称"].ToString();
                spec.specname = rd["规格名称"].ToString();
                spec.alias = rd["助记编码"].ToString();
                spec.pieceunit = rd["件数单位"].ToString();
                spec.numberunit = rd["数量单位"].ToString();
                spec.coeff = Convert.ToDouble(rd["系数"].ToString());
                spec.租金单位 = rd["租金单位"].ToString();
                spec.coefffractbits = Convert.ToInt32(rd["小数点位数"].ToString());

                list.Add(spec);
            }
            rd.Close();
            return list;
        }
        /// <summary>
        /// Loads the material rows of contract `sno`. Only the number is passed to the query
        /// procedure.
        /// </summary>
        public POJORentMaterial[] getMaterialsDataForSpecialContract(int sno, string proj ,string  addr)
        {
            ArrayList materialList = new ArrayList();

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = "proc合同租赁材料查询";
            cmd.CommandType = CommandType.StoredProcedure;
            OleDbParameter p1 = new OleDbParameter("@sno", OleDbType.Integer);
            p1.Value = sno;
            cmd.Parameters.Add(p1);

            OleDbDataReader rd = cmd.ExecuteReader();
            while (rd.Read())
            {
                POJORentMaterial oMaterial = new POJORentMaterial();
                oMaterial.id = Convert.ToInt32(rd["序号"]);
                oMaterial.sno = sno;
                oMaterial.name = rd["物品名称"].ToString();
                oMaterial.priceunit = rd["单价单位"].ToString();
                oMaterial.feeunit = rd["租金单位"].ToString();
                DateTime dt;
                // A database null comes back as DBNull, whose ToString is empty, so TryParse fails
                // and the date keeps its default. The `!= null` test does not exclude that case.
                if (rd["起始日期"] != null)
                {
                    if (DateTime.TryParse(rd["起始日期"].ToString(), out dt))
                    {
                        oMaterial.startdate = dt;
                    }
                }
                if (rd["终止日期"] != null)
                {
                    if (DateTime.TryParse(rd["终止日期"].ToString(), out dt))
                    {
                        oMaterial.enddate = dt;
                    }
                }

                materialList.Add(oMaterial);
            }
            rd.Close();
            // No rows gives null rather than an empty array, so callers must check for null.
            if (materialList.Count <= 0) return null;
            return materialList.ToArray(typeof(POJORentMaterial)) as POJORentMaterial[];
        }
        /// <summary>
        /// Looks up the agreed unit price for one contract, item name and project. `xtype` equal to
        /// "赔偿费" selects the compensation-fee procedure, and any other value selects the surcharge
        /// procedure.
        /// </summary>
        public double  get合同_类型_物品_项目查询_查询合同附加费赔偿费约定表( int sno , string  xtype , string name,string project )
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection= conn;
            cmd.CommandText = "proc合同_附加费_物品_项目查询_查询合同数据表";
            if( xtype == "赔偿费" ) cmd.CommandText = "proc合同_赔偿费_物品_项目查询_查询合同数据表";
            cmd.CommandType = CommandType.StoredProcedure;
            // `xtype` only selects which procedure runs and is not sent. The parameters go in the
            // order sno, name, project.
            OleDbParameter p1 = new OleDbParameter("@sno", OleDbType.Char);
            p1.Value = sno;
            OleDbParameter p2 = new OleDbParameter("@name", OleDbType.Char);
            p2.Value = name;
            OleDbParameter p3 = new OleDbParameter("@project", OleDbType.Char);
            p3.Value = project;
            cmd.Parameters.Add(p1);
            cmd.Parameters.Add(p2);
            cmd.Parameters.Add(p3);
            double price = 0;
            OleDbDataReader rd = cmd.ExecuteReader();
            // Only the first row is used. If there is no row, or its 费用单价 is null, the result is
            // 0, which looks the same as a real price of 0.
            if ( rd.Read() )
            {
                if (rd["费用单价"] != DBNull.Value)
                {
                    price = Convert.ToDouble( rd["费用单价"]);
                }
            }
            rd.Close();
            return price ;
        }

    }
}
