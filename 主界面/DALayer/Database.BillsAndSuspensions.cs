/*
 * Reads and writes a contract's fees, suspension periods and rental bills through the shared OleDb
 * connection conn, which must already be open, since nothing here opens or closes it. Read methods
 * run a parameterised query or stored procedure, copy each row into a POJO object and close the
 * reader before returning, because the connection can hold only one open reader at a time. Write
 * methods run inside one transaction on conn. Fee agreements and suspension dates are replaced by
 * deleting all of a contract's rows and reinserting the list, while bills are appended or swapped.
 * Write failures are rolled back and reported as a returned message or through Error, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.OleDb;
using 主界面.BLEntityClass;

namespace 主界面.DALayer
{
    public partial class Database
    {
        #region 账单与报停

        /// <summary>
        /// Builds one fee entry for a contract, fee type, item and project from two lookups. The
        /// template table is chosen by xtype: exactly "赔偿费" reads the compensation template, and
        /// any other value reads the add-on template. The first matching template row supplies the
        /// quantity and fee units. The contract's agreement table then supplies the unit price,
        /// which is stored as text in priceunit. If no template row matches, projectunit and
        /// feeunit keep whatever a new POJOContractFees starts with.
        /// </summary>
        public POJOContractFees get合同_类型_物品_项目查询(int sno, string xtype, string name, string project)
        {
            OleDbCommand comm0 = new OleDbCommand();
            comm0.Connection = conn;
            POJOContractFees fee = new POJOContractFees();
            fee.sno = sno;
            fee.feetype = xtype;
            fee.name = name;
            fee.project = project; 
            string q = "Select * from 附加费模板 where 物品名称=@name and 项目名称=@project";
            if (xtype == "赔偿费")
            {
                q = "Select * from 赔偿费模板 where 物品名称=@name and 项目名称=@project";
            }
            comm0.CommandText = q;
            comm0.CommandType = System.Data.CommandType.Text;
            // OleDb binds parameters by position, not by name, so they must be added in the order
            // @name then @project appear in the query text.
            OleDbParameter op2 = new OleDbParameter("@name", OleDbType.Char);
            op2.Value = name;
            OleDbParameter op4 = new OleDbParameter("@project", OleDbType.Char);
            op4.Value = project;
            comm0.Parameters.Add(op2);
            comm0.Parameters.Add(op4);
            OleDbDataReader rdr0 = comm0.ExecuteReader();
            if (rdr0.Read())
            {
                fee.projectunit = rdr0["数量单位"].ToString();
                fee.feeunit = rdr0["费用单位"].ToString();
            }
            // The first reader has to be closed before the second query runs, since the connection
            // allows only one open reader.
            rdr0.Close();

            OleDbCommand comm = new OleDbCommand();
            comm.Connection = conn;
            string q2 = "Select 费用单价  from 合同附加费赔偿费约定表 where  合同编号=@sno and 费用类型=@xtype and  材料类别=@name and 项目名称=@project";
            comm.CommandText = q2;
            comm.CommandType = System.Data.CommandType.Text;
            // These are added in the same order as the placeholders in q2: contract, fee type,
            // item, project.
            OleDbParameter op1 = new OleDbParameter("@sno", OleDbType.Integer);
            op1.Value = sno;
            OleDbParameter op5 = new OleDbParameter("@xtype", OleDbType.Char);
            op5.Value = xtype;
            OleDbParameter op6 = new OleDbParameter("@name", OleDbType.Char);
            op6.Value = name;
            OleDbParameter op8 = new OleDbParameter("@project", OleDbType.Char);
            op8.Value = project;
            comm.Parameters.Add(op1);
            comm.Parameters.Add(op5);
            comm.Parameters.Add(op6);
            comm.Parameters.Add(op8);
            OleDbDataReader rdr = comm.ExecuteReader();
            // A contract with no agreed price for this item yields priceunit "" rather than null,
            // so callers can test for an empty string.
            if (rdr.Read())
            {
                fee.priceunit = rdr["费用单价"].ToString();
           }
            else
            {
                fee.priceunit = "";
            }
            rdr.Close();
            return fee;
        }

        #region 指定合同的租赁账单
        /// <summary>
        /// 指定合同的租赁账单
        /// </summary>
        /// <param name="sno"></param>
        /// <returns></returns>
        public ArrayList  get合同租赁账单(int sno)
        {
            // Maps every row returned by the procedure into a POJORentBill, in the procedure's
            // order, and adds coefficient data from the spec table. It returns an empty list,
            // never null, when the contract has no bills.
            ArrayList ar = new ArrayList();

            OleDbCommand comm = new OleDbCommand();
            comm.Connection = conn;
            comm.CommandText = "proc指定合同的租赁账单";
            comm.CommandType = System.Data.CommandType.StoredProcedure;
            OleDbParameter para0 = new OleDbParameter("@sno", System.Data.OleDb.OleDbType.Integer);
            para0.Value = sno;
            comm.Parameters.Add(para0);
            OleDbDataReader rdr = comm.ExecuteReader();
            while (rdr.Read())
            {
                POJORentBill bill = new POJORentBill();
                bill.id=Convert.ToInt32(rdr["序号"]);
                bill.sno = sno;
                bill.billno = rdr["账单编号"].ToString();
                bill.rentdate = Convert.ToDateTime(rdr["租赁日期"]);
                bill.name = rdr["材料类别"].ToString();
                bill.materialtype = rdr["材料规格"].ToString();
                bill.pieces = Convert.ToDouble(rdr["租借件数"]);
                bill.pieceunit = rdr["件数单位"].ToString();
                // The nullable columns read here (price decimals, paid rent, add-on amount and
                // bill type) fall back to defaults. The other numeric and date columns are
                // converted directly, and Convert throws InvalidCastException on DBNull, so the
                // procedure must return values for them.
                bill.pricefractbits = (rdr["租金单价小数位数"] != DBNull.Value ? Convert.ToInt32(rdr["租金单价小数位数"]):0);
                bill.numbers = Convert.ToDouble(rdr["租借数量"]);
                bill.numberunit = rdr["数量单位"].ToString();
                bill.price = Convert.ToDouble(rdr["租金单价"]);
                bill.priceunit = rdr["租金单位"].ToString();
                bill.payedsecurity = Convert.ToDouble(rdr["预付押金"]);
                if (rdr["已付租金"] != DBNull.Value)
                {
                    bill.payedrent = Convert.ToDouble(rdr["已付租金"]);
                }
                else
                {
                    bill.payedrent = 0;
                }
                bill.payedtransport = Convert.ToDouble(rdr["已付运费"]);
                bill.attachedproject = rdr["附加费项目"].ToString();
                if (rdr["附加费金额"] == DBNull.Value)
                {
                    bill.cash = 0;
                }
                else
                {
                    bill.cash = Convert.ToDouble(rdr["附加费金额"]);
                }
                bill.note = rdr["备注"].ToString();
                if (rdr["账单类型"] != DBNull.Value)
                {
                    bill.fid = Convert.ToInt32(rdr["账单类型"]);
                }
                else
                {
                    // A null bill type is loaded as fid 10.
                    bill.fid = 10;
                }
                //加入规格信息和系数信息 
                if (bill.name != "" && bill.materialtype != "")
                {
                    // The spec lookup runs only when both category and spec are non-empty. A pair
                    // missing from the spec table gets 2 coefficient decimals and coefficient 0.0.
                    // A row lacking either field gets 0 decimals and coefficient 0.0.
                    POJOSpec info = 查询规格表(bill.name, bill.materialtype);
                    if (info != null)
                    {
                        bill.coefffractbits = info.小数点位数;
                        bill.coeff = info.系数;
                        bill.materialalias = info.助记符;
                    }
                    else
                    {
                        bill.coefffractbits = 2;
                        bill.coeff = 0.0;
                        bill.materialalias="";
                    }
                }
                else
                {
                    bill.coefffractbits = 0;
                    bill.coeff = 0.0;
                    bill.materialalias="";
                }
                    ar.Add(bill);
            }
            rdr.Close();
            return ar;
        }
        #endregion
        #endregion

        #region public bool DeleteContract(int sno, string proj)
        /// <summary>
        /// 删除合同及其相关数据
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="proj"></param>
        /// <returns></returns>
        public bool DeleteContract(int sno, string proj)
        {
            // Deletes a contract and its dependent rows in one transaction. The daily rent table,
            // price agreements, fee agreements, suspension dates and rental bills are cleared by
            // contract number, and the main record is removed last through procDeleteContract. Any
            // exception rolls back every delete made so far, stores the message in Error and
            // returns false. Success clears Error and returns true.
            OleDbTransaction Tx = conn.BeginTransaction();
            try
            {
                //删除日租金计算表(290116)
                #region 按位删除日租金计算表
                OleDbCommand comm = new OleDbCommand();
                comm.Connection = conn;
                // Every command must carry Tx, because ADO.NET rejects a command run on a
                // connection with a pending local transaction unless the command is enrolled in
                // it.
                comm.Transaction = Tx;
                comm.CommandText = "delete from 日租金计算表 where 合同编号=" + sno;
                comm.CommandType = System.Data.CommandType.Text;
                // A delete that matches no rows is not an error, so a contract with no entries in
                // some of these tables still deletes.
                comm.ExecuteNonQuery();
                comm.Dispose();
                #endregion
                #region 按位删除材料单价约定表(290115 )
                OleDbCommand comm1 = new OleDbCommand();
                comm1.Connection = conn;
                comm1.Transaction = Tx;
                comm1.CommandText = "delete from 合同租赁材料单价约定表 where 合同编号=" + sno;
                comm1.CommandType = System.Data.CommandType.Text;
                comm1.ExecuteNonQuery();
                comm1.Dispose();
                #endregion
                #region 按位删除合同附加费赔偿费约定表(290114 )
                OleDbCommand comm2 = new OleDbCommand();
                comm2.Connection = conn;
                comm2.Transaction = Tx;
                comm2.CommandText = "delete from 合同附加费赔偿费约定表 where 合同编号=" + sno;
                comm2.CommandType = System.Data.CommandType.Text;
                comm2.ExecuteNonQuery();
                comm2.Dispose();
                #endregion
                #region 按位删除合同报停日期(290113 )
                OleDbCommand comm3 = new OleDbCommand();
                comm3.Connection = conn;
                comm3.Transaction = Tx;
                comm3.CommandText = "delete from 合同报停日期 where 合同编号=" + sno;
                comm3.CommandType = System.Data.CommandType.Text;
                comm3.ExecuteNonQuery();
                comm3.Dispose();
                #endregion
                #region 按位删除合同租赁账单(290112)
                OleDbCommand comm4 = new OleDbCommand();
                comm4.Connection = conn;
                comm4.Transaction = Tx;
                comm4.CommandText = "delete from 合同租赁账单 where 合同编号=" + sno;
                comm4.CommandType = System.Data.CommandType.Text;
                comm4.ExecuteNonQuery();
                comm4.Dispose();
                #endregion
                #region 合同主表删除
                // The main record goes last, after every table keyed by its contract number has
                // been cleared.
                OleDbCommand cmd10 = new OleDbCommand();
                cmd10.Connection = conn;
                cmd10.Transaction = Tx;
                cmd10.CommandText = "procDeleteContract";
                cmd10.CommandType = System.Data.CommandType.StoredProcedure;
                OleDbParameter op0 = new OleDbParameter("@cno", OleDbType.Integer);
                op0.Value = sno;
                cmd10.Parameters.Add(op0);
                cmd10.ExecuteNonQuery();
                cmd10.Dispose();
                #endregion
                Error = "";
                Tx.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                Error = ex.Message;
                Tx.Rollback();

            }
            return false;
        }
        #endregion



     

        /// <summary>
        /// 合同附加费赔偿费约定
        /// </summary>
        /// <param name="sno"></param>
        /// <returns></returns>
        public ArrayList get指定合同的附加费用数据表(int sno)
        {
            // Loads every fee agreement of the contract and marks each one as neither new nor
            // changed, so later edits can be tracked against it. It returns null rather than an
            // empty list when there are none, so callers must check for null.
            ArrayList ar = new ArrayList();

            OleDbCommand comm = new OleDbCommand();
            comm.Connection = conn;
            comm.CommandText = "proc合同附加费赔偿费查询";
            comm.CommandType = System.Data.CommandType.StoredProcedure;
            OleDbParameter para0 = new OleDbParameter("@sno", System.Data.OleDb.OleDbType.Integer);
            para0.Value = sno;
            comm.Parameters.Add(para0);
            OleDbDataReader rdr = comm.ExecuteReader();
            while (rdr.Read())
            {
                POJOContractFees fee = new POJOContractFees();
                fee.sno = sno;
                fee.feetype = rdr["费用类型"].ToString();
                fee.name = rdr["材料类别"].ToString();
                fee.project = rdr["项目名称"].ToString();
                // priceunit carries the agreed unit price as text, the same field that
                // get合同_类型_物品_项目查询 fills.
                fee.priceunit = rdr["费用单价"].ToString();
                fee.feeunit = rdr["费用单位"].ToString();
                fee.isNewFlag = false;
                fee.isChanged = false;
                ar.Add(fee);
            }
            rdr.Close();
            if (ar.Count > 0) return ar;
            return null;

        }
        /// <summary>
        /// 合同报停日期设定
        /// </summary>
        /// <param name="sno"></param>
        /// <returns></returns>
        public ArrayList get指定合同的报停日期设定表(int sno)
        {
            // Loads the contract's suspension periods in procedure order, each flagged as an
            // unchanged existing row. It returns null, not an empty list, when none exist.
            ArrayList ar = new ArrayList();

            OleDbCommand comm = new OleDbCommand();
            comm.Connection = conn;
            comm.CommandText = "proc合同报停日期查询";
            comm.CommandType = System.Data.CommandType.StoredProcedure;
            OleDbParameter para0 = new OleDbParameter("@sno", System.Data.OleDb.OleDbType.Integer);
            para0.Value = sno;
            comm.Parameters.Add(para0);
            OleDbDataReader rdr = comm.ExecuteReader();
            while (rdr.Read())
            {
                POJOContractDatesRanges range = new POJOContractDatesRanges();
                range.sno = sno;
                // Each date goes through ToString and back, so it is parsed using the current
                // culture's date format.
                range.start =Convert.ToDateTime(rdr["起始日期"].ToString());
                range.end = Convert.ToDateTime(rdr["结束日期"].ToString());
                range.isNewFlag = false;
                range.isChanged = false;
                ar.Add(range);
            }
            rdr.Close();
            if (ar.Count > 0) return ar;
            return null;

        }
        /// <summary>
        /// 更新附加费用数据表
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="arr"></param>
        /// <returns></returns>
        public string Update指定合同的附加费用数据表(int sno, ArrayList arr)
        {
            // 开始事务 
            OleDbTransaction Tx = conn.BeginTransaction();
            // Replaces the contract's fee agreements wholesale: every existing row for sno is
            // deleted, then each item in arr is inserted, all in one transaction. A null or empty
            // arr still commits the delete, which leaves the contract with no agreements. The
            // method returns "" on success, or the exception message after rolling back.
            try
            {
                #region 一步 删除
                OleDbCommand comm1 = new OleDbCommand();
                comm1.Connection = conn;
                comm1.Transaction = Tx; //启动事务
                comm1.CommandText = "proc合同附加费赔偿费删除约定";
                comm1.CommandType = System.Data.CommandType.StoredProcedure;
                OleDbParameter op1_0 = new OleDbParameter("@sno", System.Data.OleDb.OleDbType.Integer);
                op1_0.Value = sno;
                comm1.Parameters.Add(op1_0);
                comm1.ExecuteNonQuery();
            #endregion
                if (arr != null && arr.Count > 0)
                {
                    #region 第二次
                    OleDbCommand comm2 = new OleDbCommand();
                    comm2.Connection = conn;
                    comm2.Transaction = Tx; //启动事务
                    comm2.CommandText = "proc合同附加费赔偿费增加约定";
                    comm2.CommandType = System.Data.CommandType.StoredProcedure;
                    // One set of parameter objects is reused for every item; only their values
                    // change on each pass.
                    OleDbParameter op11_1 = null;
                    OleDbParameter op2_1 = null;
                    OleDbParameter op3_1 = null;
                    OleDbParameter op4_1 = null;
                    OleDbParameter op5_1 = null;
                    OleDbParameter op6_1 = null;
                    op11_1 = new OleDbParameter("@sno", System.Data.OleDb.OleDbType.Integer);
                    op2_1 = new OleDbParameter("@type", System.Data.OleDb.OleDbType.Char);
                    op3_1 = new OleDbParameter("@name", System.Data.OleDb.OleDbType.Char);
                    op4_1 = new OleDbParameter("@project", System.Data.OleDb.OleDbType.Char);
                    op5_1 = new OleDbParameter("@unit", System.Data.OleDb.OleDbType.Char);
                    // @price is sent as text, since priceunit holds the price as a string.
                    op6_1 = new OleDbParameter("@price", System.Data.OleDb.OleDbType.Char);

                    foreach (POJOContractFees fee in arr)
                    {
                        // Each row is stored under its own fee.sno, not the sno argument, so items
                        // must carry the right contract number.
                        op11_1.Value = fee.sno;
                        op2_1.Value = fee.feetype;
                        op3_1.Value = fee.name;
                        op4_1.Value = fee.project;
                        op5_1.Value = fee.feeunit;
                        op6_1.Value = fee.priceunit;
                        // Clear must run before AddRange because the same parameter objects are
                        // re-added on each pass, and a parameter cannot sit in a collection twice.
                        comm2.Parameters.Clear();
                        comm2.Parameters.AddRange(new OleDbParameter[] { op11_1, op2_1, op3_1, op4_1, op5_1, op6_1 });
                        comm2.ExecuteNonQuery();
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Tx.Rollback();
                return ex.Message;
            }
            // Commit runs only after every insert has gone through without an exception.
            Tx.Commit();
            return "";
        }
        /// <summary>
        /// 更新报停日期数据表
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="arr"></param>
        /// <returns></returns>
        public string Update指定合同的报停日期表(int sno, ArrayList arr)
        {
            // 开始事务 
            OleDbTransaction Tx = conn.BeginTransaction();
            // Uses the same replace-all pattern as the fee update: it deletes all suspension
            // periods for sno, then inserts each range from arr. A null or empty arr commits an
            // empty set. On any exception it rolls back and returns the message; otherwise it
            // returns "".
            try
            {
                #region 一步 删除合同报停日期
                OleDbCommand comm1 = new OleDbCommand();
                comm1.Connection = conn;
                comm1.Transaction = Tx; //启动事务
                comm1.CommandText = "proc合同报停日期删除约定";
                comm1.CommandType = System.Data.CommandType.StoredProcedure;
                OleDbParameter op1_0 = new OleDbParameter("@sno", System.Data.OleDb.OleDbType.Integer);
                op1_0.Value = sno;
                comm1.Parameters.Add(op1_0);
                comm1.ExecuteNonQuery();
                #endregion
                if (arr != null && arr.Count > 0)
                {
                    #region 第二 再增加
                    OleDbCommand comm2 = new OleDbCommand();
                    comm2.Connection = conn;
                    comm2.Transaction = Tx; //启动事务
                    comm2.CommandText = "proc合同报停日期增加约定";
                    comm2.CommandType = System.Data.CommandType.StoredProcedure;
                    OleDbParameter op2_0 = null;
                    OleDbParameter op2_1 = null;
                    OleDbParameter op2_2 = null;
                    foreach (POJOContractDatesRanges range in arr)
                    {
                        // Fresh parameter objects are made on each pass, and Clear still empties
                        // the previous pass's set before the new three are added.
                        op2_0 = new OleDbParameter("@sno", System.Data.OleDb.OleDbType.Integer);
                        // Each period is stored under range.sno, not the sno argument.
                        op2_0.Value = range.sno;
                        op2_1 = new OleDbParameter("@start", System.Data.OleDb.OleDbType.DBDate);
                        op2_1.Value = range.start;
                        op2_2 = new OleDbParameter("@end", System.Data.OleDb.OleDbType.DBDate);
                        op2_2.Value = range.end;
                        comm2.Parameters.Clear();
                        comm2.Parameters.AddRange(new OleDbParameter[] { op2_0, op2_1, op2_2 });
                        comm2.ExecuteNonQuery();
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Tx.Rollback();
                return ex.Message;
            }
            Tx.Commit();
            return "";
        }
        /// <summary>
        /// 取得附加费或赔偿费项目列表
        /// </summary>
        /// <param name="feeType"></param>
        /// <param name="Material"></param>
        /// <returns></returns>
        public POJOContractFees[] get附加或赔偿费项目(string feeType, string Material)
        {
            // The procedure is chosen by feeType: exactly "附加费" lists add-on items, and any other
            // value lists compensation items. Each row becomes a fee whose sno is set to -1 rather
            // than a contract number, with feetype copied from the argument. The result is an
            // array, or null when the material has no items.
            string procName = "proc特定物品赔偿费项目列表";
            if (feeType == "附加费")
            {
                procName = "proc特定物品附加费项目列表";
            }
            ArrayList ar = new ArrayList();
            #region 读取附加或赔偿费，返回数组

            OleDbCommand comm = new OleDbCommand();
            comm.Connection = conn;
            comm.CommandText = procName;
            comm.CommandType = System.Data.CommandType.StoredProcedure;
            OleDbParameter para0 = new OleDbParameter("@material", System.Data.OleDb.OleDbType.Char);
            para0.Value = Material;
            comm.Parameters.Add(para0);
            OleDbDataReader rdr = comm.ExecuteReader();

            while (rdr.Read())
            {
                POJOContractFees fee = new POJOContractFees();
                fee.sno = -1;
                fee.feetype = feeType;
                fee.name = rdr["物品名称"].ToString();
                fee.project = rdr["项目名称"].ToString();
                fee.feeunit = rdr["费用单位"].ToString();
                ar.Add(fee);
            }
            rdr.Close();
            #endregion
            // ToArray with the element type builds a typed POJOContractFees[], so the as cast
            // yields the array rather than null.
            if (ar.Count > 0) return ar.ToArray(typeof(POJOContractFees)) as POJOContractFees[];
            return null;
        }

        /// <summary>
        /// Returns one column from the first row of the unit query for a material and project. This
        /// is the 费用单位 column unless DataField names another. Exactly "附加费" picks the add-on
        /// procedure and anything else picks the compensation one. If no row matches, the method
        /// returns "".
        /// </summary>
        public string get附加或赔偿费项目计价单位(string feeType, string material, string project, string DataField="费用单位")
        {
            OleDbCommand comm = new OleDbCommand();
            comm.Connection = conn;
            if (feeType == "附加费")
            {
                comm.CommandText = "proc附加费项目单位查询";
            }
            else
            {
                comm.CommandText = "proc赔偿费项目单位查询";
            }
            comm.CommandType = System.Data.CommandType.StoredProcedure;
            OleDbParameter para0 = new OleDbParameter("@material", System.Data.OleDb.OleDbType.Char);
            para0.Value = material;
            OleDbParameter para1 = new OleDbParameter("@project", System.Data.OleDb.OleDbType.Char);
            para1.Value = project;
            comm.Parameters.Add(para0);
            comm.Parameters.Add(para1);
            OleDbDataReader rdr = comm.ExecuteReader();
            string x = "";
            if (rdr.Read())
            {
                // DataField must name a column that the procedure returns, or the reader's indexer
                // throws.
                x = rdr[DataField].ToString();
            }
            rdr.Close();
            return x;
        }

        /// <summary>
        /// 设置终止标志
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="bState"></param>
        /// <returns></returns>
        public bool set合同终止标志(int sno, bool bState)
        {
            // Sets or clears the contract's termination flag. When bState is true, the current
            // time is sent as the date; when it is false, DBNull is sent instead. The method
            // returns true when at least one row was affected and false when none matched sno.
            OleDbCommand comm = new OleDbCommand();
            comm.Connection = conn;
            comm.CommandText = "proc设置合同终止标志";
            comm.CommandType = System.Data.CommandType.StoredProcedure;
            OleDbParameter para0 = new OleDbParameter("@sno", System.Data.OleDb.OleDbType.Integer);
            para0.Value = sno;
            OleDbParameter para1 = new OleDbParameter("@state", System.Data.OleDb.OleDbType.Boolean);
            para1.Value = bState;
            OleDbParameter para2 = new OleDbParameter("@xdate", System.Data.OleDb.OleDbType.Date);
            if (bState)
            {
                para2.Value = DateTime.Now;
            }
            else
            {
                para2.Value = DBNull.Value;
            }
            // OleDb binds by position, so this add order (state, date, contract number) is what
            // the procedure receives, not the order in which the parameters were created.
            comm.Parameters.Add(para1);
            comm.Parameters.Add(para2);
            comm.Parameters.Add(para0);
            int iR = comm.ExecuteNonQuery();
            return iR > 0;
        }

        #region 更新账单之系列子方法
        /// <summary>
        /// This overload inserts the bills under contract.sno, and count reports whatever the sno
        /// overload sets.
        /// </summary>
        public string 增加租赁新账单(POJOContract contract, ArrayList arBill, out int count)
        {
            count = 0;
            return 增加租赁新账单(contract.sno, arBill, out count);
        }

        /// <summary>
        /// 增加新的租赁账单记录，无更改租赁账单功能
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="arBill"></param>
        /// <returns></returns>
        public string 增加租赁新账单(int sno, ArrayList arBill, out int count)
        {
            // Appends every bill in arBill to contract sno in one transaction; it never changes
            // existing bills. A null or empty list returns "" without opening a transaction and
            // leaves count at 0. Each bill is stored under the sno argument. count becomes
            // arBill.Count only after all inserts succeed. On any failure, everything is rolled
            // back and count stays 0.
            count = 0;
            if (arBill == null || arBill.Count <= 0) return "";
            OleDbTransaction Tx = conn.BeginTransaction();

            OleDbCommand comm = new OleDbCommand("proc租赁账单新增", conn);
            comm.Transaction = Tx;
            try
            {
                comm.CommandType = System.Data.CommandType.StoredProcedure;
                // Parameters are created once and reused, with their values reset from each bill
                // below.
                OleDbParameter opatr0 = new OleDbParameter("@sno", OleDbType.Integer);
                OleDbParameter opatr1 = new OleDbParameter("@billno", OleDbType.Char);
                OleDbParameter opatr2 = new OleDbParameter("@rdate", OleDbType.DBDate);
                OleDbParameter opatr3 = new OleDbParameter("@alias", OleDbType.Char);
                OleDbParameter opatr4 = new OleDbParameter("@name", OleDbType.Char);
                OleDbParameter opatr5 = new OleDbParameter("@mtype", OleDbType.Char);
                OleDbParameter opatr6 = new OleDbParameter("@piece", OleDbType.BigInt);
                OleDbParameter opatr7 = new OleDbParameter("@pieceunit", OleDbType.Char);
                OleDbParameter opatr8 = new OleDbParameter("@nums", OleDbType.Double);
                OleDbParameter opatr9 = new OleDbParameter("@numunit", OleDbType.Char);

                OleDbParameter opatr10 = new OleDbParameter("@price", OleDbType.Double);
                OleDbParameter opatr11 = new OleDbParameter("@priceunit", OleDbType.Char);
                OleDbParameter opatr12 = new OleDbParameter("@paysecurity", OleDbType.Double);
                OleDbParameter opatr13 = new OleDbParameter("@payrent", OleDbType.Double);
                OleDbParameter opatr14 = new OleDbParameter("@paytransport", OleDbType.Double);
                OleDbParameter opatr15 = new OleDbParameter("@projectname", OleDbType.Char);
                OleDbParameter opatr16 = new OleDbParameter("@cashyuan", OleDbType.Double);
                OleDbParameter opatr17 = new OleDbParameter("@xnote", OleDbType.Char);
                OleDbParameter opatr18 = new OleDbParameter("@billtype", OleDbType.Integer);
                OleDbParameter opatr19 = new OleDbParameter("@fractbits", OleDbType.Integer);
                OleDbParameter opatr20 = new OleDbParameter("@coefffractbits", OleDbType.Integer);

                foreach (POJORentBill bill in arBill)
                {
                    comm.Parameters.Clear();
                    opatr0.Value = sno;
                    opatr1.Value = bill.billno;
                    opatr2.Value = bill.rentdate;
                    opatr3.Value = bill.materialalias;
                    opatr4.Value = bill.name;
                    opatr5.Value = bill.materialtype;
                    // Pieces are sent as a whole number because the cast to long drops any
                    // fraction; for example, 12.7 pieces is stored as 12.
                    opatr6.Value = (long)bill.pieces;
                    opatr7.Value = bill.pieceunit;
                    opatr8.Value = bill.numbers;
                    opatr9.Value = bill.numberunit;
                    opatr10.Value = bill.price;
                    opatr11.Value = bill.priceunit;
                    opatr12.Value = bill.payedsecurity;
                    opatr13.Value = bill.payedrent;
                    opatr14.Value = bill.payedtransport;
                    opatr15.Value = bill.attachedproject;
                    opatr16.Value = bill.cash;
                    opatr17.Value = bill.note;
                    opatr18.Value = bill.billtype;
                    opatr19.Value = bill.pricefractbits;
                    opatr20.Value = bill.coefffractbits;
                    // The array order must match the procedure's parameter order, since OleDb
                    // ignores the names.
                    comm.Parameters.AddRange(new OleDbParameter[] { opatr0,opatr1,opatr2,opatr3,opatr4,opatr5,opatr6,opatr7,opatr8,opatr9
                    ,opatr10,opatr11,opatr12,opatr13,opatr14,opatr15,opatr16,opatr17,opatr18,opatr19,opatr20});
                    int ii = comm.ExecuteNonQuery();
                    // An insert that reports no affected row aborts the whole batch, so the bills
                    // inserted before it are undone too.
                    if (ii <= 0)//当这项有错时
                    {
                        Tx.Rollback();
                        return "增加租赁数据时，发生数据错误。";
                    }
                }
            }
            catch (Exception e)
            {
                // The message is copied before Dispose, and the returned text has "。 " appended.
                Tx.Rollback();
                string x = e.Message;
                Tx.Dispose();
                return x + "。 ";
            }
            // count is set only here, past every failure return, so a failed run reports 0.
            count = arBill.Count;
            Tx.Commit();
            Tx.Dispose();
            return "";
        }

        /// <summary>
        /// 修改租赁账单记录：删除oldBill，再增加arNewBill中的记录
        /// </summary>
        /// <param name="oldBill"></param>
        /// <param name="contract"></param>
        /// <param name="arNewBill"></param>
        /// <returns></returns>
        public string 修改租赁账单(POJORentBill oldBill, POJOContract contract,ArrayList arNewBill, out int cnt)
        {
            // Deletes the bill with oldBill.id, then inserts each bill in arNewBill under the
            // contract's sno, in one transaction. A null or empty arNewBill returns "" before
            // anything is deleted.
            cnt = 0;
            if (arNewBill == null || arNewBill.Count <= 0) return "";
            OleDbTransaction Tx = conn.BeginTransaction();
            OleDbCommand comm = new OleDbCommand("proc租赁账单新增", conn);
            comm.Transaction = Tx;
            comm.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                #region 步一: 删除记录
                // The delete's row count is not checked, so if no row has oldBill.id the new bills
                // are still inserted.
                OleDbCommand comm2 = new OleDbCommand("proc租赁账单删除", conn);
                comm2.Transaction = Tx;
                comm2.CommandType = System.Data.CommandType.StoredProcedure;
                OleDbParameter opatr10 = new OleDbParameter("@id", OleDbType.Integer);
                opatr10.Value = oldBill.id;
                comm2.Parameters.Add(opatr10);
                comm2.ExecuteNonQuery();
                #endregion
                #region 步二 新增记录
                comm.CommandType = System.Data.CommandType.StoredProcedure;
                OleDbParameter opatr0 = new OleDbParameter("@sno", OleDbType.Integer);
                OleDbParameter opatr1 = new OleDbParameter("@billno", OleDbType.Char);
                OleDbParameter opatr2 = new OleDbParameter("@rdate", OleDbType.DBDate);
                // These names differ slightly from the add method's (@malias, @numsunit). This has
                // no effect, because OleDb binds by position.
                OleDbParameter opatr3 = new OleDbParameter("@malias", OleDbType.Char);
                OleDbParameter opatr4 = new OleDbParameter("@name", OleDbType.Char);
                OleDbParameter opatr5 = new OleDbParameter("@mtype", OleDbType.Char);
                OleDbParameter opatr6 = new OleDbParameter("@piece", OleDbType.BigInt);
                OleDbParameter opatr7 = new OleDbParameter("@pieceunit", OleDbType.Char);
                OleDbParameter opatr8 = new OleDbParameter("@nums", OleDbType.Double);
                OleDbParameter opatr9 = new OleDbParameter("@numsunit", OleDbType.Char);

                OleDbParameter opatr10a = new OleDbParameter("@price", OleDbType.Double);
                OleDbParameter opatr11 = new OleDbParameter("@priceunit", OleDbType.Char);
                OleDbParameter opatr12 = new OleDbParameter("@paysecurity", OleDbType.Double);
                OleDbParameter opatr13 = new OleDbParameter("@payrent", OleDbType.Double);
                OleDbParameter opatr14 = new OleDbParameter("@paytransport", OleDbType.Double);
                OleDbParameter opatr15 = new OleDbParameter("@projectname", OleDbType.Char);
                OleDbParameter opatr16 = new OleDbParameter("@cashyuan", OleDbType.Double);
                OleDbParameter opatr17 = new OleDbParameter("@xnote", OleDbType.Char);
                OleDbParameter opatr18 = new OleDbParameter("@billtype", OleDbType.Integer);
                OleDbParameter opatr19 = new OleDbParameter("@fractbits", OleDbType.Integer);
                OleDbParameter opatr20 = new OleDbParameter("@coefffractbits", OleDbType.Integer);

                foreach (POJORentBill bill in arNewBill)
                {
                    comm.Parameters.Clear();
                    // New bills take contract.sno, not oldBill's contract or any number on the
                    // bill itself.
                    opatr0.Value = contract.sno;
                    opatr1.Value = bill.billno;
                    opatr2.Value = bill.rentdate;
                    opatr3.Value = bill.materialalias;
                    opatr4.Value = bill.name;
                    opatr5.Value = bill.materialtype;
                    opatr6.Value = (long)bill.pieces;
                    opatr7.Value = bill.pieceunit;
                    opatr8.Value = bill.numbers;
                    opatr9.Value = bill.numberunit;
                    opatr10a.Value = bill.price;
                    opatr11.Value = bill.priceunit;
                    opatr12.Value = bill.payedsecurity;
                    opatr13.Value = bill.payedrent;
                    opatr14.Value = bill.payedtransport;
                    opatr15.Value = bill.attachedproject;
                    opatr16.Value = bill.cash;
                    opatr17.Value = bill.note;
                    opatr18.Value = bill.billtype;
                    opatr19.Value = bill.pricefractbits;
                    opatr20.Value = bill.coefffractbits;
                    comm.Parameters.AddRange(new OleDbParameter[] { opatr0,opatr1,opatr2,opatr3,opatr4,opatr5,opatr6,opatr7,opatr8,opatr9,opatr10a
                    ,opatr11,opatr12,opatr13,opatr14,opatr15,opatr16,opatr17,opatr18,opatr19,opatr20});
                    // As in the add method, a zero row count rolls back the delete as well, so the
                    // old bill survives.
                    int ii = comm.ExecuteNonQuery();
                    if (ii <= 0)//当这项有错时
                    {
                        Tx.Rollback();
                        return "新增加的条目有错";
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Tx.Rollback();
                string x = ex.Message;
                Tx.Dispose();
                return x + "。 ";
            }
            // cnt counts only the inserted bills; the deleted old bill is not included.
            cnt = arNewBill.Count;
            Tx.Commit();
            Tx.Dispose();
            return "";
        }
        #endregion

    }
}
