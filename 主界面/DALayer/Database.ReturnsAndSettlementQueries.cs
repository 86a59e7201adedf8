/*
 * Reads and writes rental and return bills and gathers the inputs for contract settlement, all
 * through the shared conn connection of the partial Database class, which must already be open.
 * Reads use OleDb readers or adapters. Their rows become POJO objects, LeaseMaterialVector rows,
 * Period arrays or plain arrays. Return bills are written through stored procedures inside one
 * transaction, so an edit deletes the old row and inserts its replacements together or not at all.
 * For settlement the file supplies the material list, dated rental and return rows, price periods,
 * suspension periods and fee totals. Bill type 10 marks ordinary material rows, and types 20 and
 * above mark fee and payment rows.
 */
using System;
using System.Data;
using System.Data.OleDb;
using 主界面.BLEntityClass;

namespace 主界面.DALayer
{
    public partial class Database
    {
        /// <summary>
        /// Deletes the 合同租赁账单 row whose 序号 equals id. It returns true once the command runs without
        /// throwing, even when no row matched, and false on any exception.
        /// </summary>
        public bool delete指定账单(int id)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.CommandText = "delete from 合同租赁账单 where [序号]=@xh";
                cmd.CommandType = CommandType.Text;
                cmd.Connection = conn;

                OleDbParameter para_xh = new OleDbParameter("@xh", OleDbType.Integer);
                para_xh.Value = id;
                cmd.Parameters.Add(para_xh);
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the same delete against 合同租赁账单 by 序号 as delete指定账单, with the same true/false
        /// result.
        /// </summary>
        public bool delete指定归还账单(int id)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.CommandText = "delete from 合同租赁账单 where [序号]=@xh";
                cmd.CommandType = CommandType.Text;
                cmd.Connection = conn;

                OleDbParameter para_xh = new OleDbParameter("@xh", OleDbType.Integer);
                para_xh.Value = id;
                cmd.Parameters.Add(para_xh);
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 指定合同的归还账单
        /// </summary>
        /// <param name="sno"></param>
        /// <returns></returns>
        public System.Collections.ArrayList get合同归还账单(int sno)
        {
            // Builds one POJOBackBill per row returned by the stored procedure for contract sno.
            // The list is empty when the procedure returns no rows, and the reader is closed
            // before returning.
            System.Collections.ArrayList vector = new System.Collections.ArrayList();

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = "proc指定合同的归还账单";
            cmd.CommandType = CommandType.StoredProcedure;

            // OleDb binds parameters by their order of addition, not by name, so the procedure
            // receives sno as its single positional argument.
            OleDbParameter para_no = new OleDbParameter("@sno", OleDbType.Integer);
            para_no.Value = sno;
            cmd.Parameters.Add(para_no);


            OleDbDataReader dr = cmd.ExecuteReader();

            float cash = 0;
            double value = 0;
            while (dr.Read())
            {
                POJOBackBill p = new POJOBackBill();
                p.id = Convert.ToInt32(dr["序号"]);
                p.sno = sno;
                p.billno = dr["账单编号"].ToString();
                // The return date is taken from the 租赁日期 column of the procedure's result.
                p.backdate = Convert.ToDateTime(dr["租赁日期"]);

                // Bill type falls back to 10, the type the queries below use for ordinary material
                // rows, when the indexer yields null.
                if (dr["账单类型"] != null)
                {
                    p.billtype = Convert.ToInt32(dr["账单类型"]);
                }
                else
                {
                    p.billtype = 10;
                }

                // Text columns map DBNull to an empty string, here and for category, spec and the
                // unit columns below.
                p.note = dr["备注"] != DBNull.Value ? dr["备注"].ToString() : "";

                p.name = dr["材料类别"] != DBNull.Value ? dr["材料类别"].ToString() : "";
                p.materialtype = dr["材料规格"] != DBNull.Value ? dr["材料规格"].ToString() : "";

                value = 0;
                // IsDouble reports whether the cell parses as a number; a blank or non-numeric
                // piece count becomes 0.
                p.pieces = COMM.ClassDataValuePaser.IsDouble(dr["租借件数"], out value) ? value : 0;
                p.pieceunit = dr["件数单位"] != DBNull.Value ? dr["件数单位"].ToString() : "";

                cash = 0;
                value = 0;
                // numbers is assigned only when the quantity parses; otherwise it keeps the value
                // POJOBackBill starts with.
                if (COMM.ClassDataValuePaser.IsDouble(dr["租借数量"], out value))
                {
                    p.numbers = value;
                }

                p.numberunit = dr["数量单位"] != DBNull.Value ? dr["数量单位"].ToString() : "";

                double price = 0;
                p.price = COMM.ClassDataValuePaser.IsDouble(dr["租金单价"], out price) ? price : 0;
                p.priceunit = dr["租金单位"] != DBNull.Value ? dr["租金单位"].ToString() : "";

                // The compensation flag is parsed from the cell's text, so a stored value must
                // read as True or False; DBNull gives false.
                p.pc_flag = dr["赔偿标志"] != DBNull.Value ? Convert.ToBoolean(dr["赔偿标志"].ToString()) : false;
                // Coefficient, its decimal places and the mnemonic alias come from the spec table,
                // looked up by category and specification once per row. An empty category or spec,
                // or a spec that is not found, sets them to 0, 0.0 and an empty alias.
                if (p.name != "" && p.materialtype != "")
                {
                    POJOSpec pojo = 查询规格表(p.name, p.materialtype);
                    if (pojo != null)
                    {
                        p.coefffractbits = pojo.小数点位数;
                        p.coeff = pojo.系数;
                        p.materialalias = pojo.助记符;
                    }
                    else
                    {
                        p.coefffractbits = 0;
                        p.coeff = 0.0;
                        p.materialalias = "";
                    }
                }
                else
                {
                    p.coefffractbits = 0;
                    p.coeff = 0.0;
                    p.materialalias = "";
                }

                p.ex_type = "";
                // Only types 31 and 32 get a label, 附加费 and 赔偿费; every other type, including 10,
                // gets an empty ex_type.
                if (p.billtype == 31)
                {
                    p.ex_type = "附加费";
                }
                else if (p.billtype == 32)
                {
                    p.ex_type = "赔偿费";
                }
                else
                {
                    p.ex_type = "";
                }

                p.ex_name = dr["附加费项目"] != DBNull.Value ? dr["附加费项目"].ToString() : "";

                // The extra-charge amount is parsed as single precision and defaults to 0 when the
                // cell is not numeric.
                p.ex_cash = COMM.ClassDataValuePaser.IsSingle(dr["附加费金额"], out cash) ? cash : 0;

                vector.Add(p);
            }
            dr.Close();
            return vector;
        }

        /// <summary>
        /// This overload only forwards contract.sno, so contract must not be null.
        /// </summary>
        public string 增加归还新账单(POJOContract contract, System.Collections.ArrayList arBill, POJOBackBill oldBill, out int cnt)
        {
            cnt = 0;

            return 增加归还新账单(contract.sno, arBill, oldBill, out cnt);
        }

        /// <summary>
        /// Inserts every bill in arBill through proc归还账单新增 inside one transaction, first deleting
        /// oldBill's row when one is given. On success it returns an empty string and sets cnt to
        /// arBill.Count. Otherwise it returns the error text and cnt stays 0.
        /// </summary>
        public string 增加归还新账单(int sno, System.Collections.ArrayList arBill, POJOBackBill oldBill, out int cnt)
        {
            cnt = 0;

            // A null or empty list reports success at once without opening a transaction; in that
            // case oldBill is not deleted either.
            if (arBill == null || arBill.Count <= 0) return "";

            // BeginTransaction needs conn to be open. While the transaction is pending, every
            // command on conn must carry it or OleDb refuses to execute.
            OleDbTransaction transaction = conn.BeginTransaction();

            OleDbCommand cmd = new OleDbCommand("proc归还账单新增", conn);
            cmd.Transaction = transaction;
            cmd.CommandType = CommandType.StoredProcedure;
            OleDbParameter para_billtype = new OleDbParameter("@billtype", OleDbType.Integer);
            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            OleDbParameter para_billno = new OleDbParameter("@billno", OleDbType.Char);
            OleDbParameter para_backdate = new OleDbParameter("@xdate", OleDbType.DBDate);
            OleDbParameter para_materialalias = new OleDbParameter("@alias", OleDbType.Char);
            OleDbParameter para_name = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter para_materialtype = new OleDbParameter("@mtype", OleDbType.Char);        //规格
            OleDbParameter para_pieces = new OleDbParameter("@piece", OleDbType.BigInt);
            OleDbParameter para_pieceunit = new OleDbParameter("@pieceunit", OleDbType.Char);
            OleDbParameter para_numbers = new OleDbParameter("@nums", OleDbType.Double);
            OleDbParameter para_numberunit = new OleDbParameter("@numunit", OleDbType.Char);
            OleDbParameter para_price = new OleDbParameter("@price", OleDbType.Double);
            OleDbParameter para_priceunit = new OleDbParameter("@priceunit", OleDbType.Char);
            OleDbParameter para_backnote = new OleDbParameter("@xnote", OleDbType.Char);        //note
            OleDbParameter para_ex_cash = new OleDbParameter("@ex_cash", OleDbType.Double);
            OleDbParameter para_ex_name = new OleDbParameter("@ex_name", OleDbType.Char);
            OleDbParameter para_pcflag = new OleDbParameter("@pc_flag", OleDbType.Boolean);
            OleDbParameter para_coefffractbits = new OleDbParameter("@coefffractbits", OleDbType.Integer);

            // The procedure sees this list's order, not the declaration order, because OleDb binds
            // by position; billtype therefore goes fourteenth, after the note.
            cmd.Parameters.AddRange(new OleDbParameter[]{
                                                             para_sno,
                                                             para_billno,
                                                             para_backdate, 
                                                             para_materialalias,
                                                             para_name, 
                                                             para_materialtype,
                                                             para_pieces,
                                                             para_pieceunit,
                                                             para_numbers,
                                                             para_numberunit,
                                                             para_price,
                                                             para_priceunit,
                                                             para_backnote,
                                                             para_billtype,
                                                             para_ex_cash,
                                                             para_ex_name,
                                                             para_pcflag,
                                                             para_coefffractbits
                                                             });


            // When editing, the old bill's row is removed by its 序号 before any insert. If that
            // fails, the transaction is rolled back and the exception message is returned.
            if (oldBill != null)
            {
                OleDbCommand cmd1 = new OleDbCommand("proc归还账单删除_by账单序号", conn);
                cmd1.Transaction = transaction;
                cmd1.CommandType = CommandType.StoredProcedure;
                OleDbParameter para_xh = new OleDbParameter("@xh", OleDbType.Integer);
                para_xh.Value = oldBill.id;
                cmd1.Parameters.AddRange(new OleDbParameter[] { para_xh });
                try
                {
                    cmd1.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    transaction.Dispose();
                    return ex.Message;
                }
            }
           

            try
            {
                foreach (POJOBackBill backBill in arBill)
                {
                    // Clearing and re-adding the same parameter objects keeps the positional order
                    // identical for every row, while only their values change.
                    cmd.Parameters.Clear();
                    //把当前显示数据插入表中
                    para_sno.Value = sno;
                    para_billno.Value = backBill.billno;
                    para_backdate.Value = backBill.backdate;
                    para_materialalias.Value = backBill.materialalias;
                    para_name.Value = backBill.name;
                    para_materialtype.Value = backBill.materialtype;
                    // pieces is truncated to a whole number for the BigInt parameter; for example,
                    // 12.7 becomes 12.
                    para_pieces.Value = (long)backBill.pieces;
                    para_pieceunit.Value = backBill.pieceunit;
                    para_numbers.Value = backBill.numbers;
                    para_numberunit.Value = backBill.numberunit;
                    para_price.Value = backBill.price;
                    para_priceunit.Value = backBill.priceunit;
                    para_backnote.Value = backBill.note;
                    para_billtype.Value = backBill.billtype;
                    para_ex_cash.Value = backBill.ex_cash;
                    para_ex_name.Value = backBill.ex_name;
                    para_pcflag.Value = backBill.pc_flag;
                    para_coefffractbits.Value = backBill.coefffractbits;

                    cmd.Parameters.AddRange(new OleDbParameter[]{
                                                                     para_sno,
                                                                     para_billno,
                                                                     para_backdate, 
                                                                     para_materialalias,
                                                                     para_name, 
                                                                     para_materialtype,
                                                                     para_pieces,
                                                                     para_pieceunit,
                                                                     para_numbers,
                                                                     para_numberunit,
                                                                     para_price,
                                                                     para_priceunit,
                                                                     para_backnote,
                                                                     para_billtype,
                                                                     para_ex_cash,
                                                                     para_ex_name,
                                                                     para_pcflag,
                                                                     para_coefffractbits
                                                             });

                    int ret = cmd.ExecuteNonQuery();
                    // A call that affects no row counts as failure. The whole batch, including the
                    // earlier delete, is rolled back and 数据有错 is returned.
                    if (ret <= 0)
                    {
                        transaction.Rollback();
                        return "数据有错";
                    }
                }//foreach
            }
            catch (Exception ex)
            {
                // Any exception during the inserts rolls back the delete and every row inserted so
                // far, then returns the exception text.
                transaction.Rollback();
                string szMsg = ex.Message;

                transaction.Dispose();
                return szMsg;
            }//catch

            // cnt is set only here, after all rows were inserted and just before the commit.
            cnt = arBill.Count;

            transaction.Commit();
            transaction.Dispose();
            return "";
        }


        /// <summary>
        /// Edits a return bill by replacing oldBill with the rows of arNewBill in one transaction,
        /// returning an empty string on success. An empty arNewBill leaves the old bill untouched.
        /// </summary>
        public string 修改归还账单(POJOBackBill oldBill, POJOContract contract, System.Collections.ArrayList arNewBill)
        {
            int cnt = 0;
            return 增加归还新账单(contract, arNewBill, oldBill, out cnt);
        }

        /// <summary>
        /// 按装约定显示
        /// </summary>
        /// <param name="cno"></param>
        /// <param name="materialname"></param>
        /// <param name="materialtype"></param>
        /// <returns></returns>
        public System.Collections.ArrayList get合同租金约定1(int cno, string materialname, string materialtype)
        {
            // Reads the rental terms for material materialname in contract cno through a stored
            // procedure. Each row becomes a POJORentMaterial holding the passed contract and name
            // plus two unit columns.
            System.Collections.ArrayList vector = new System.Collections.ArrayList();

            OleDbCommand cmd = new OleDbCommand("proc合同_物品_出租数据", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            para_sno.Value = cno;

            OleDbParameter para_name = new OleDbParameter("@name", OleDbType.Char);
            para_name.Value = materialname;

            // sno is added before name, matching the procedure's positional argument order.
            cmd.Parameters.Add(para_sno);
            cmd.Parameters.Add(para_name);

            OleDbDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                POJORentMaterial pojo = new POJORentMaterial();
                pojo.sno = cno;
                pojo.name = materialname;

                // feeunit takes the 租金单位 column and priceunit the 单价单位 column; a DBNull cell
                // becomes an empty string through ToString.
                pojo.feeunit = dr["租金单位"].ToString();
                pojo.priceunit = dr["单价单位"].ToString();

                vector.Add(pojo);
            }//while
            dr.Close();
            return vector;
        }

        /// <summary>
        /// 获取 指定合同编号下、附加费的项目名称如:安装费、拉运费等
        /// </summary>
        /// <param name="sno">合同编号</param>
        /// <param name="xm_type"></param>
        /// <param name="name"></param>
        /// <param name="isNewBill"></param>
        /// <returns></returns>
        public System.Collections.ArrayList get合同附加费赔偿费项目名称(int sno, string xm_type, string name, bool isNewBill)
        {
            // Uses the 附加费 procedure only when xm_type is exactly 附加费, and the 赔偿费 procedure for
            // any other value. The procedure gets name as its only argument, and the result holds
            // the first column of each row as text.
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            if (xm_type == "附加费")
                cmd.CommandText = "proc归还明细_附加费项目类别查询";
            else
                cmd.CommandText = "proc归还明细_赔偿费项目类别查询";

            cmd.CommandType = CommandType.StoredProcedure;

            OleDbParameter para_xm = new OleDbParameter("@xm", OleDbType.Char);
            para_xm.Value = name;
            cmd.Parameters.Add(para_xm);

            OleDbDataReader r = cmd.ExecuteReader();

            System.Collections.ArrayList vector = new System.Collections.ArrayList();
            while (r.Read())
            {
                vector.Add(r[0].ToString());
            } //while
            r.Close();
            return vector;
        }//end get合同附加费赔偿费项目名称

        public System.Collections.ArrayList get合同附加费材料类别(int sno, string name, bool isNewBill)
        {
            // Lists the extra-charge items agreed for material name under contract sno, with the
            // type argument fixed to 附加费.
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = "proc合同_类型_物品查询";
            cmd.CommandType = CommandType.StoredProcedure;

            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            para_sno.Value = sno;
            OleDbParameter para_type = new OleDbParameter("@type", OleDbType.Char);
            para_type.Value = "附加费";
            OleDbParameter para_material = new OleDbParameter("@material", OleDbType.Char);
            para_material.Value = name;

            cmd.Parameters.Add(para_sno);
            cmd.Parameters.Add(para_type);
            cmd.Parameters.Add(para_material);

            OleDbDataReader r = cmd.ExecuteReader();

            System.Collections.ArrayList vector = new System.Collections.ArrayList();

            while (r.Read())
            {
                POJOContractFees p = new POJOContractFees();
                p.sno = sno;
                p.feetype = "附加费";
                p.name = name;

                // Each row becomes a POJOContractFees: project from 项目名称, priceunit from 费用单价 and
                // feeunit from 费用单位, all as text.
                p.project = r["项目名称"].ToString();
                p.priceunit = r["费用单价"].ToString();
                p.feeunit = r["费用单位"].ToString();
                vector.Add(p);
            }//while
            r.Close();

            return vector;
        }//end get合同附加费材料类别

        public System.Collections.ArrayList get合同期间内租还材料单(POJOContract 合同, DateTime ExpDate, string materialName)
        {
            // Selects the type-10 rows for materialName under the contract that are dated on or
            // before ExpDate. Rows are ordered oldest first, then by 租还方式 and 账单编号, so same-day
            // rows come back in a stable order.
            string sql = "Select * from 合同租赁账单 where 合同编号=@sno and 租赁日期<=@xdate and  账单类型=10 and 材料类别 = @name order by 租赁日期 asc, 租还方式 asc, 账单编号 asc";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;

            // Parameters are added in the order their placeholders appear in the SQL: contract,
            // date, name.
            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            para_sno.Value = 合同.sno;
            OleDbParameter para_date = new OleDbParameter("@xdate", OleDbType.DBDate);
            para_date.Value = ExpDate;
            OleDbParameter para_name = new OleDbParameter("@name", OleDbType.Char);
            para_name.Value = materialName;

            cmd.Parameters.Add(para_sno);
            cmd.Parameters.Add(para_date);
            cmd.Parameters.Add(para_name);

            OleDbDataReader r = cmd.ExecuteReader();

            System.Collections.ArrayList vector = new System.Collections.ArrayList();
            LeaseMaterialVector p = null;
            if (r != null)
            {
                while (r.Read())
                {
                    p = new LeaseMaterialVector();
                    // Each row becomes a LeaseMaterialVector with 计算序号 0 and 结算日期 set to ExpDate.
                    // Quantity, price and fraction bits go through Convert, which throws on a
                    // DBNull cell.
                    p.计算序号 = 0;
                    p.合同编号 = 合同.sno;
                    p.账单编号 = r["账单编号"].ToString();
                    p.租还方式 = r["租还方式"].ToString();
                    p.租还日期 = Convert.ToDateTime(r["租赁日期"]);
                    p.结算日期 = ExpDate;
                    p.材料类别 = r["材料类别"].ToString();
                    p.材料规格 = r["材料规格"].ToString();
                    p.数量单位 = r["数量单位"].ToString();
                    p.租金单位 = r["租金单位"].ToString();

                    p.租还数量 = Convert.ToDouble(r["租借数量"]);
                    p.租还价格 = Convert.ToDouble(r["租金单价"]);
                    p.系数小数点位数 = Convert.ToInt32(r["系数小数位数"]);
                    vector.Add(p);
                }
                r.Close();
            }
            return vector;
        }//end get合同期间租还材料单

        /// <summary>
        /// 
        /// </summary>
        /// <param name="合同"></param>
        /// <param name="ExpDate"></param>
        /// <returns></returns>
        public System.Collections.ArrayList get合同期间内归还材料单(POJOContract 合同, DateTime ExpDate, string materialName)
        {
            // Works like the rental query but reads 合同归还账单 ordered by 归还日期, and every row is
            // tagged 归还 as its 租还方式.
            string sql = "Select * from 合同归还账单 where 合同编号=@sno  and 归还日期<=@xdate  and  账单类型=10  and 材料类别=@name order by 归还日期 asc, 账单编号 asc";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;

            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            para_sno.Value = 合同.sno;
            OleDbParameter para_date = new OleDbParameter("@xdate", OleDbType.DBDate);
            para_date.Value = ExpDate;
            OleDbParameter para_name = new OleDbParameter("@name", OleDbType.Char);
            para_name.Value = materialName;

            cmd.Parameters.Add(para_sno);
            cmd.Parameters.Add(para_date);
            cmd.Parameters.Add(para_name);

            OleDbDataReader r = cmd.ExecuteReader();

            System.Collections.ArrayList vector = new System.Collections.ArrayList();
            LeaseMaterialVector p = null;

            if (r != null)
            {
                while (r.Read())
                {
                    p = new LeaseMaterialVector();
                    p.计算序号 = 0;
                    p.合同编号 = 合同.sno;
                    p.账单编号 = r["账单编号"].ToString();
                    p.租还方式 = "归还";
                    p.租还日期 = Convert.ToDateTime(r["归还日期"]);
                    p.结算日期 = ExpDate;
                    p.材料类别 = r["材料类别"].ToString();
                    p.材料规格 = r["材料规格"].ToString();
                    // The quantity comes from 归还数量. Units and fraction bits are left at their
                    // defaults in this list.
                    p.租还数量 = Convert.ToDouble(r["归还数量"]);
                    p.租还价格 = Convert.ToDouble(r["租金单价"]);
                    vector.Add(p);
                }
                r.Close();
            }

            return vector;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="lastEnd"></param>
        /// <param name="beginStart"></param>
        /// <returns></returns>
        public int get附赔次数(int sno, DateTime lastEnd, DateTime beginStart)
        {
            // Counts the contract's fee and payment rows (type 20 and above) dated from beginStart
            // to lastEnd inclusive. The dates are written into the SQL as Access #yyyy-MM-dd#
            // literals, so the time of day is dropped, and the scalar result is unboxed as int.
            string sql = "select count(*)  from 合同租赁账单 where 合同编号=" + sno + " and ( 账单类型 >= 20 )  and ( 租赁日期<=#" + lastEnd.ToString("yyyy-MM-dd") + "#  and  租赁日期>=#" + beginStart.ToString("yyyy-MM-dd") + "#  )  ";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;

            return (int)cmd.ExecuteScalar();
        }//END



        public int get附赔次数(int sno, DateTime lastEnd)
        {
            // DateTime.MinValue formats as 0001-01-01, so the count covers every row up to
            // lastEnd.
            DateTime startDate = DateTime.MinValue;
            return get附赔次数(sno, lastEnd, startDate);
        }//end 

        public System.Collections.ArrayList get计算目录(int sno, System.DateTime lastEnd, System.DateTime beginStart)
        {
            // Lists the materials billed under the contract on or before lastEnd; the date is
            // embedded as a #yyyy-MM-dd# literal.
            string sql = "select distinct 材料类别 from 合同租赁账单 where 合同编号=" + sno + " and  ( 租赁日期<=#" + lastEnd.ToString("yyyy-MM-dd") + "#  )    order by 材料类别 asc";
            return 材料查找(sql);
        }

        public System.Collections.ArrayList get计算目录(int sno, System.DateTime lastEnd)
        {
            // Builds the same query as the three-argument overload; both pass the SQL to 材料查找.
            string sql = "select distinct 材料类别 from 合同租赁账单 where 合同编号=" + sno + " and  ( 租赁日期<=#" + lastEnd.ToString("yyyy-MM-dd") + "# )   order by 材料类别 asc";
            return 材料查找(sql);
        }

        /// <summary>
        /// Runs the given SQL and returns its non-empty 材料类别 values, sorted and without duplicates.
        /// </summary>
        private System.Collections.ArrayList 材料查找(string sql)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;

            OleDbDataReader dr = cmd.ExecuteReader();
            System.Collections.ArrayList vector = new System.Collections.ArrayList();
            while (dr.Read())
            {
                if (dr["材料类别"] != null && dr["材料类别"].ToString() != "")
                {
                    vector.Add(dr["材料类别"].ToString());
                }
            }
            dr.Close();
            cmd.Dispose();

            // After sorting, equal names sit next to each other. The loop removes one adjacent
            // duplicate per pass and rescans until a pass finds none. For example, A, B, A sorts
            // to A, A, B; the first pass removes the second A, and the next pass ends with A, B.
            vector.Sort();

            bool flag = false;
            while (!flag)
            {
                flag = true;
                for (int i = 1; i < vector.Count; i++)
                {
                    if (vector[i - 1].ToString() == vector[i].ToString())
                    {
                        vector.RemoveAt(i);
                        flag = false;
                        break;
                    }
                }
            }
            return vector;
        }//


        /// <summary>
        /// 获取指定合同，指定材料的按时间排序的价格区间
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="material类别"></param>
        /// <param name="material规格"></param>
        /// <returns></returns>
        public Period[] get物品价格区间(int sno, string material类别, string material规格)
        {
            // Reads the agreed price periods for category material类别 under contract sno, earliest
            // start first. No rows yields an empty array.
            string sql = "select 起始日期, 终止日期, 租金单位, 单价单位 from 合同租赁材料单价约定表  where 合同编号=@sno and 物品名称=@name order by  起始日期 asc";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;

            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            para_sno.Value = sno;

            OleDbParameter para_name = new OleDbParameter("@name", OleDbType.Char);
            para_name.Value = material类别;

            cmd.Parameters.Add(para_sno);
            cmd.Parameters.Add(para_name);

            OleDbDataReader r = cmd.ExecuteReader();

            System.Collections.ArrayList vector = new System.Collections.ArrayList();

            while (r.Read())
            {
                Period p = new Period();
                p.start = Convert.ToDateTime(r["起始日期"]);
                p.end = Convert.ToDateTime(r["终止日期"]);
                // The price is the 租金单位 column converted to double, so that column must hold a
                // number.
                p.price = Convert.ToDouble(r["租金单位"]);
                vector.Add(p);
            }
            r.Close();
            cmd.Dispose();
            return (Period[])vector.ToArray(typeof(Period));
        }

        public Period[] get报停时间点(int sno)
        {
            // Reads the contract's suspension periods, earliest start first.
            string sql = "Select 起始日期,结束日期 from 合同报停日期 where  合同编号=@sno order by 起始日期 asc ";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;

            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            para_sno.Value = sno;

            cmd.Parameters.Add(para_sno);

            OleDbDataReader r = cmd.ExecuteReader();
            System.Collections.ArrayList vector = new System.Collections.ArrayList();
            while (r.Read())
            {
                Period p = new Period();
                p.start = Convert.ToDateTime(r["起始日期"]);
                p.end = Convert.ToDateTime(r["结束日期"]);
                vector.Add(p);
            }
            r.Close();
            cmd.Dispose();

            // Returns null rather than an empty array when there are none, unlike get物品价格区间, so
            // callers must check for null.
            if (vector.Count > 0)
                return (Period[])vector.ToArray(typeof(Period));
            else
                return null;
        }

        /// <summary>
        /// 返回指定合同中指定物品特定日子的租金单价和单位
        /// </summary>
        /// <param name="contract"></param>
        /// <param name="日期"></param>
        /// <param name="name"></param>
        /// <param name="price"></param>
        /// <param name="priceunit"></param>
        /// <returns></returns>
        public bool get合同物品的租金单价和单位(POJOContract contract, DateTime 日期, string name, out string price, out string priceunit)
        {
            // Finds the price text and unit text for material name on 日期 from the contract's
            // agreement rows, earliest start first.
            string sql = "Select * from 合同租赁材料单价约定表 where  合同编号=@sno and 物品名称=@name order by 起始日期 asc ";
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;

            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            para_sno.Value = contract.sno;

            OleDbParameter para_name = new OleDbParameter("@name", OleDbType.Char);
            para_name.Value = name;

            cmd.Parameters.Add(para_sno);
            cmd.Parameters.Add(para_name);

            OleDbDataReader r = cmd.ExecuteReader();

            // The defaults returned when nothing matches are price 0.000 and unit ****. The method
            // returns true whenever it does not throw.
            price = "0.000";
            priceunit = "****";

            // When the rent method is 保持不变, the earliest agreement row applies whatever 日期 is.
            // Otherwise the first row whose range contains 日期, inclusive, wins. For example, with
            // periods Jan 1–Mar 31 and Apr 1–Jun 30, 日期 Apr 15 picks the second row, while Jul 1
            // matches none and keeps the defaults.
            if (contract.rentmethod == "保持不变")
            {
                if (r.Read())
                {
                    price = r["租金单位"].ToString();
                    priceunit = r["单价单位"].ToString();
                }
            }//if
            else
            {
                while (r.Read())
                {
                    if (日期 >= Convert.ToDateTime(r["起始日期"]) && 日期 <= Convert.ToDateTime(r["终止日期"]))
                    {
                        price = r["租金单位"].ToString();
                        priceunit = r["单价单位"].ToString();
                        break;

                    }
                }//while
            }//else

            r.Close();
            r.Dispose();
            cmd.Dispose();

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="材料类别"></param>
        /// <returns></returns>
        public bool get租金计算的时间单位(string 材料类别)
        {
            // Returns the 按月计算 flag from the first matching row for the material, or false when
            // there is none. A null name is sent as DBNull.
            string sql = "select 按月计算 from 物品表 where 物品名称=@name";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;

            OleDbParameter para_name = new OleDbParameter("@name", OleDbType.Char);
            para_name.Value = 材料类别 != null ? (object)材料类别 : DBNull.Value;
            cmd.Parameters.Add(para_name);

            bool retValue = false;

            OleDbDataReader r = cmd.ExecuteReader();

            if (r.Read())
            {
                if (r[0] != null)
                {
                    retValue = Convert.ToBoolean(r[0]);
                }
            }
            r.Close();

            return retValue;
        }//end get租金计算的时间单位

        /// <summary>
        /// 统计 附加费 赔偿费 运费  小三费
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="startDate"></param>
        /// <param name="ExpDate"></param>
        /// <returns></returns>
        public double[] get统计合同附加费赔偿费运费小三费(int sno, System.DateTime startDate, System.DateTime ExpDate)
        {
            // Result slots: 0 holds extra charges (type 31), 1 compensation (32), 2 deposit (21),
            // 3 rent paid (22) and 4 freight paid (23). A slot with no rows stays 0.
            double[] p = new double[5];

            // Groups the contract's type 20+ rows between startDate and ExpDate inclusive by type
            // and sums four money columns. Each type then reads only the sum that belongs to its
            // slot.
            string sql = "SELECT 账单类型, sum(附加费金额), sum(预付押金), sum(已付租金), sum(已付运费) " +
                        "FROM 合同租赁账单 WHERE 合同编号=@sno and 租赁日期>=@startdate and 租赁日期<=@expdate " +
                        "AND 账单类型 >=20 GROUP BY 账单类型 ORDER BY 账单类型";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;

            OleDbParameter para_sno = new OleDbParameter("@sno", OleDbType.Integer);
            para_sno.Value = sno;

            OleDbParameter para_start = new OleDbParameter("@startdate", OleDbType.DBDate);
            para_start.Value = startDate;

            OleDbParameter para_date = new OleDbParameter("@expdate", OleDbType.DBDate);
            para_date.Value = ExpDate;

            cmd.Parameters.Add(para_sno);
            cmd.Parameters.Add(para_start);
            cmd.Parameters.Add(para_date);

            int billtype = 0;
            OleDbDataReader r = cmd.ExecuteReader();
            while (r.Read())
            {
                billtype = Convert.ToInt32(r[0]);
                switch (billtype)
                {
                    case 31:    //附加费
                        // Types 31 and 32 both take the 附加费金额 sum. For example, two type-32 rows
                        // of 100 and 50 give p[1] = 150. Other types at or above 20 are read but
                        // not stored.
                        p[0] = r[1] != DBNull.Value ? Convert.ToDouble(r[1]) : 0;
                        break;
                    case 32:    //赔偿费
                        p[1] = r[1] != DBNull.Value ? Convert.ToDouble(r[1]) : 0;
                        break;
                    case 21:    //押金
                        p[2] = r[2] != DBNull.Value ? Convert.ToDouble(r[2]) : 0;
                        break;
                    case 22:    //已付租金
                        p[3] = r[3] != DBNull.Value ? Convert.ToDouble(r[3]) : 0;
                        break;
                    case 23:    //已付运费
                        p[4] = r[4] != DBNull.Value ? Convert.ToDouble(r[4]) : 0;
                        break;
                }//end switch
            }//while

            r.Close();
            r.Dispose();
            cmd.Dispose();

            return p;
        }

        public DataTable GetDataTableBySql(DataSet ds, string tableName)
        {
            // Fills ds with every row of tableName into a DataTable of that name and returns it.
            // tableName is concatenated into the SQL as is, and Fill adds rows to an existing
            // table of that name, so reusing the DataSet accumulates rows.
            OleDbDataAdapter dap = new OleDbDataAdapter("select * from " + tableName, conn);
            dap.Fill(ds, tableName);
            return ds.Tables[tableName];
        }

        public DataTable GetDataTableBySql2(DataSet ds, string tableName, string sql)
        {
            // Same as above, but with SQL supplied by the caller; the result is stored under
            // tableName.
            OleDbDataAdapter dap = new OleDbDataAdapter(sql, conn);
            dap.Fill(ds, tableName);
            return ds.Tables[tableName];
        }

        public DataTable GetDataTableBySql(DataSet ds, string tableName, string where条件)
        {
            // where条件 is appended verbatim after the where keyword, so it must be a complete
            // Access SQL condition.
            string sql = "select * from " + tableName + " where " + where条件;
            OleDbDataAdapter dap = new OleDbDataAdapter(sql, conn);
            dap.Fill(ds, tableName);
            return ds.Tables[tableName];
        }

    }
}
