/*
 * Imports rental, return and fee rows read from an Excel sheet into a contract's bills and the
 * 库存总表 stock totals, and offers the lookups that import needs: spec details, the contract's price
 * agreement and fee-template units. It also lets callers count, unmark or delete bills tagged with
 * the import note, saves fee-template rows inside a transaction, loads and creates users together
 * with their permission columns, and binds spec lists to a DataGridView combo column. Every method
 * runs commands on the class's shared `conn` connection without opening or closing it. Most
 * failures either throw to the caller or are reported through the `Error` field and a false or
 * negative return.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using 主界面.BLEntityClass;
using 主界面.COMM;
using 主界面.ExcelData;

namespace 主界面.DALayer
{
    public partial class Database
    {
        /// <summary>
        /// 导入Excel表中_租赁/归还明细
        /// </summary>
        /// <param name="sno">合同编号</param>
        /// <param name="ar">Excel数据</param>
        /// <param name="Err">出错信息</param>
        /// <param name="count">增加租赁新账单返回的记录数</param>
        /// <param name="合同类型">为"租入"时库存增减方向与租出相反</param>
        /// <returns></returns>
        public int AppendExcelData(int sno, ArrayList ar, out string Err, out int count, String 合同类型)
        {
            // Works in two passes. The loop only reads: it sorts each row into a rent list or a
            // return/fee list and builds one stock-update statement per material row. After the
            // loop, each non-empty list is written by its bill-adding method, and the stock
            // statements for that list run only if Err is still empty at that moment. A parse
            // exception inside the loop therefore ends the import before any bill or stock row is
            // written.
            Err = "";
            SheetLine sh = null;
            int 表单类型 = 0;
            // tempArBack holds both material returns and fee rows, but only material returns add
            // entries to the AL_back lists. Each AL_* group is parallel: index k of AL_Rent,
            // AL_rent_v and AL_rent_sql all describe the same sheet row, as 登记库存总表新项目 expects.
            ArrayList tempArBack = new ArrayList();
            ArrayList arRent = new ArrayList();
            ArrayList AL_Rent = new ArrayList();   //租用 物品
            ArrayList AL_rent_v = new ArrayList(); //租用 规格
            ArrayList AL_rent_sql = new ArrayList(); //账单按规格更新 的 SQL语句

            ArrayList AL_Back = new ArrayList();   //归还 物品
            ArrayList AL_back_v = new ArrayList(); //归还 规格
            ArrayList AL_back_sql = new ArrayList(); //账单按规格更新 的 SQL语句

            int i = 0;
            POJOBackBill bb = null;
            POJORentBill rb = null;
            for (i = 0; i < ar.Count; i++)
            {
                // Every element must be a SheetLine. With `as`, any other object becomes null and
                // the following call throws.
                sh = ar[i] as SheetLine;
                // Only three sheet types are handled: material rental, extra fee and loss fee.
                // Rows of any other type are skipped without a message.
                表单类型 = sh.识别表单类型();

                if (表单类型 == (int)CONST_DLG_SheetType.form材料租赁)
                {
                    // A row is a rental only when at least one rent field is filled and both
                    // return fields are empty. Every other material row goes to the return branch.
                    // For example, 租借件数="5" with both return fields empty is a rental. 租借件数="5"
                    // with 归还件数="2" is a return of 2 pieces. A row with all four fields empty
                    // becomes a return of 0.
                    if ((sh.租借件数 != "" || sh.租借数量 != "") && sh.归还件数 == "" && sh.归还数量 == "")
                    {
                        rb = new POJORentBill();
                        // Material rows use billtype 10. Fee rows further down store the sheet
                        // type value itself.
                        rb.billtype = 10;
                        rb.sno = sno;
                        rb.billno = sh.单据编号;
                        rb.materialalias = "";
                        rb.name = sh.材料类别;
                        rb.materialtype = sh.材料规格;
                        rb.note = "导入数据";
                        rb.numbers = sh.租借数量!="" ? Convert.ToDouble(sh.租借数量):0.0;
                        rb.pieces = sh.租借件数 !="" ? Convert.ToDouble(sh.租借件数):0.0;
                        // Convert.ToDateTime throws on an empty or unparsable date, and that
                        // aborts the whole import.
                        rb.rentdate = Convert.ToDateTime(sh.租还日期);
                        // When no spec matches, alias and units stay blank and decimal places stay
                        // 0. The row is still imported.
                        POJOSpec ps = this.查询规格表(rb.name, rb.materialtype);
                        if (ps != null) 
                        {
                            rb.materialalias = ps.助记符;
                            rb.pieceunit = ps.件数单位;
                            rb.numberunit = ps.数量单位;
                            rb.coefffractbits = ps.小数点位数;
                        }
                        else
                        {
                            rb.materialalias = "";
                            rb.pieceunit = "";
                            rb.numberunit = "";
                            rb.coefffractbits = 0;
                        }
                        rb.price = 0.0;
                        rb.priceunit = "";
                        double price = 0.0;
                        string punit = "";
                        // The price comes from the contract's agreement, not from the sheet, so
                        // every row of this contract gets the same price and unit. With no
                        // agreement row, the price stays 0.0 and the unit stays blank.
                        bool ok = this.查询合同单价约定(sno, out price, out punit);
                        if (ok)
                        {
                            rb.price = price;
                            rb.priceunit = punit;
                        }
                        arRent.Add(rb);
                        string material = rb.name;
                        string spec = rb.materialtype;
                        double pieces = rb.pieces;
                        double nums = rb.numbers;
                        string sql = "";
                        // The sign depends on the direction. Under "租入", renting adds to stock.
                        // Under any other value, renting subtracts. For example, 租出 with numbers
                        // 100 and pieces 10 gives "数量 = 数量 - 100, 件数 = 件数 - 10". Single quotes in
                        // names are doubled so they stay inside the SQL literal.
                        if (合同类型 == "租入")
                        {
                            sql = "update 库存总表 set 数量 = 数量 + " + nums + ", 件数 = 件数 + " + pieces + " where 物品名称 = '" + (material ?? "").Replace("'", "''") + "' and 规格名称 = '" + (spec ?? "").Replace("'", "''") + "'  ";
                        }
                        else
                        {
                            sql = "update 库存总表 set 数量 = 数量 - " + nums + ", 件数 = 件数 - " + pieces + " where 物品名称 = '" + (material ?? "").Replace("'", "''") + "' and 规格名称 = '" + (spec ?? "").Replace("'", "''") + "'  ";
                        }

                        // The statement is only stored here. It runs after the bills are written,
                        // together with the material and spec at the same list index.
                        AL_rent_sql.Add(sql);
                        AL_Rent.Add(material);
                        AL_rent_v.Add(spec);
                    }
                    else
                    {
                        // Mirrors the rental branch using the return fields. Unlike a rental, it
                        // sets pc_flag to false and leaves coefffractbits unset.
                        bb = new POJOBackBill();
                        bb.billtype = 10;
                        bb.sno = sno;
                        bb.billno = sh.单据编号;
                        bb.materialalias = "";
                        bb.name = sh.材料类别;
                        bb.materialtype = sh.材料规格;
                        bb.note = "导入数据";
                        bb.numbers = sh.归还数量 !="" ? Convert.ToDouble(sh.归还数量):0.0;
                        bb.pieces = sh.归还件数 !="" ? Convert.ToDouble(sh.归还件数):0.0;
                        bb.backdate = Convert.ToDateTime(sh.租还日期);
                        bb.pc_flag = false;

                        POJOSpec ps = this.查询规格表(bb.name, bb.materialtype);
                        if (ps != null)
                        {
                            bb.materialalias = ps.助记符;
                            bb.pieceunit = ps.件数单位;
                            bb.numberunit = ps.数量单位;
                        }
                        else
                        {
                            bb.materialalias = "";
                            bb.pieceunit = "";
                            bb.numberunit = "";
                        }
                        bb.price = 0.0;
                        bb.priceunit = "";
                        double price = 0.0;
                        string punit = "";
                        bool ok = this.查询合同单价约定(sno, out price, out punit);
                        if (ok)
                        {
                            bb.price = price;
                            bb.priceunit = punit;
                        }
                        tempArBack.Add(bb);
                        string material = bb.name;
                        string spec = bb.materialtype;
                        double pieces = bb.pieces;
                        double nums = bb.numbers;
                        string sql = "";
                        // The signs are the reverse of the rental branch: a return under "租入"
                        // lowers stock, and under any other value it raises stock.
                        if (合同类型 == "租入")
                        {
                            sql = "update 库存总表 set 数量 = 数量 - " + nums + ", 件数 = 件数 - " + pieces + " where 物品名称 = '" + (material ?? "").Replace("'", "''") + "' and 规格名称 = '" + (spec ?? "").Replace("'", "''") + "'  ";
                        }
                        else
                        {
                            sql = "update 库存总表 set 数量 = 数量 + " + nums + ", 件数 = 件数 + " + pieces + " where 物品名称 = '" + (material ?? "").Replace("'", "''") + "' and 规格名称 = '" + (spec ?? "").Replace("'", "''") + "'  ";
                        }
                        AL_back_sql.Add(sql);
                        AL_Back.Add(material);
                        AL_back_v.Add(spec);
                    }
                }
                else if (表单类型 == (int)CONST_DLG_SheetType.form租赁附加费 || 表单类型 == (int)CONST_DLG_SheetType.form租赁损失费)
                {
                    // Fee rows carry the sheet type as billtype and label ex_type as 附加费 or 赔偿费.
                    // They take their amount from the sheet and produce no stock statement.
                    bb = new POJOBackBill();
                    bb.billtype = 表单类型;
                    bb.ex_type = "附加费";
                    if (表单类型 == (int)CONST_DLG_SheetType.form租赁损失费) bb.ex_type = "赔偿费";
                    bb.sno = sno;
                    bb.billno = sh.单据编号;
                    bb.backdate = Convert.ToDateTime(sh.租还日期);
                    bb.name = sh.材料类别;
                    bb.materialtype = sh.材料规格;

                    String tempStrNunit = "";
                    String tempStrPunit = "";
                    if (表单类型 == (int)CONST_DLG_SheetType.form租赁附加费)
                    {
                        bb.ex_name = sh.附加费项目名称;
                        bb.ex_cash = Convert.ToDouble(sh.附加费金额);
                        // Looks up units by exact item-name equality in the matching template
                        // table. The bool result is ignored, so an unknown item leaves both units
                        // empty.
                        this.模糊查询附赔费项目参数("附加费模板", sh.附加费项目名称,out tempStrNunit, out tempStrPunit);
                    }
                    else
                    {
                        bb.ex_name = sh.赔偿费项目名称;
                        bb.ex_cash = Convert.ToDouble(sh.赔偿费金额);
                        this.模糊查询附赔费项目参数("赔偿费模板", sh.赔偿费项目名称,out tempStrNunit,out tempStrPunit);
                    }

                    bb.pieceunit = "";
                    bb.numberunit = tempStrNunit;
                    bb.priceunit = tempStrPunit;
                    bb.price = 0.0;
                    bb.note = "导入数据";
                    tempArBack.Add(bb);
                }
            }
            // count receives the number of rental records written, and c receives the number of
            // return records.
            count = 0;
            int c=0;
            if (arRent.Count > 0)
            {
                // Err accumulates text from both writes. A rental error therefore also stops the
                // return-side stock updates, even if the return bills themselves succeed.
                Err = Err + this.增加租赁新账单(sno, arRent, out count);
                if (Err == "")  //说明这个时候账单修改成功了!
                {
                    this.登记库存总表新项目(AL_Rent, AL_rent_v, AL_rent_sql);
                }
            }

            if (tempArBack.Count > 0)
            {
                // Return and fee bills are written in one call. The third argument is passed as
                // null.
                Err = Err + this.增加归还新账单(sno,tempArBack, null, out c);
                if (Err == "")  //说明这个时候账单修改成功了!
                {
                    this.登记库存总表新项目(AL_Back, AL_back_v, AL_back_sql);
                }
            }
            // The total is the number of rental records plus return records reported by the two
            // bill methods. It is 0 when both lists are empty.
            return count + c;
        }
    
        /// <summary>
        /// 按项目名称查询附加费,赔偿费模板中的数量单位和费用单位
        /// </summary>
        /// <param name="templateTableName">模板表名称</param>
        /// <param name="ExFeeName">这个是名称(附加费的名称,赔偿费的名称)</param>
        /// <param name="numberUnit">数量单位</param>
        /// <param name="priceUnit">费用单位</param>
        /// <returns></returns>
        private bool 模糊查询附赔费项目参数(String templateTableName, String ExFeeName, out String numberUnit, out String priceUnit)
        {
            // Both units start empty, so a miss returns false with empty strings. The table name
            // is concatenated into the SQL. Callers in this file pass only 附加费模板 or 赔偿费模板.
            numberUnit = "";
            priceUnit = "";
            String tempStrSql = "Select * from " + templateTableName + "  where 项目名称=@name ";
            OleDbCommand myCmd = new OleDbCommand(tempStrSql, conn);

            myCmd.CommandType = CommandType.Text;
            // OleDb binds parameters by position, not by name. The order of Add calls must match
            // the order of the placeholders in the SQL.
            OleDbParameter param = new OleDbParameter("@name", OleDbType.Char);
            param.Value = ExFeeName;

            myCmd.Parameters.Add(param);
            OleDbDataReader dr = myCmd.ExecuteReader();
            bool boolRe = false;
            // Only the first matching row is read. Duplicate item names in a template resolve to
            // whichever row the database returns first.
            if (dr.Read())
            {
                numberUnit = dr["数量单位"].ToString();
                priceUnit = dr["费用单位"].ToString();
                boolRe = true;
            }
            else
            {
                boolRe = false;
            }
            // The reader is closed before returning because an open reader on the shared
            // connection blocks further commands on conn.
            dr.Close();
            return boolRe;
        }
        /// <summary>
        /// 查询选定规格的数据
        /// </summary>
        /// <param name="material"></param>
        /// <param name="spec"></param>
        /// <returns></returns>
        public POJOSpec 查询规格表(string material, string spec)
        {
            // Matches on both material name and spec name, with name added first to match
            // placeholder order. Returns null when no row matches.
            String tempStrSql = "Select * from 规格表 where 物品名称=@name AND 规格名称=@spec";
            OleDbCommand myCmd = new OleDbCommand(tempStrSql,conn);

            myCmd.CommandType = CommandType.Text;
            OleDbParameter param = new OleDbParameter("@name",OleDbType.Char);
            param.Value = material;
            OleDbParameter param1 = new OleDbParameter("@spec", OleDbType.Char);
            param1.Value = spec;
            myCmd.Parameters.Add(param);
            myCmd.Parameters.Add(param1);
            OleDbDataReader dr=myCmd.ExecuteReader();
            POJOSpec ps = null;
            if (dr.Read())
            {
                ps = new POJOSpec();
                // Name and spec are copied from the arguments, not from the row.
                ps.物品名称 = material;
                ps.规格名称 = spec;
                ps.数量单位 = dr["数量单位"].ToString();
                ps.件数单位 = dr["件数单位"].ToString();
                // 系数 and 小数点位数 are converted without a DBNull check, so a null in either column
                // throws. Only 助记编码 falls back to an empty string.
                ps.系数 = Convert.ToDouble(dr["系数"]);
                ps.小数点位数 = Convert.ToInt32(dr["小数点位数"]);
                ps.助记符 = dr["助记编码"] != DBNull.Value ? dr["助记编码"].ToString() : "";
                ps.自动编码 =Convert.ToInt32( dr["自动编码"].ToString());
                ps.other = "";
            }
            dr.Close();
            return ps;
        }
        
        /// <summary>
        /// 查询 租金单价和单价单位
        /// </summary>
        /// <param name="sno"></param>
        /// <param name="price"></param>
        /// <param name="punit"></param>
        /// <returns></returns>
        private bool 查询合同单价约定(int sno, out double price, out String punit)
        {
            // Returns false with price 0.0 and an empty unit when the contract has no agreement
            // row. Otherwise it uses the first row only.
            price = 0.0;
            punit = "";
            String tempStrSql = "Select * from 合同租赁材料单价约定表 where 合同编号=@sno ";
            OleDbCommand myCmd = new OleDbCommand(tempStrSql, conn);

            myCmd.CommandType = CommandType.Text;
            OleDbParameter param = new OleDbParameter("@sno", OleDbType.Integer);
            param.Value = sno;

            myCmd.Parameters.Add(param);
            OleDbDataReader dr = myCmd.ExecuteReader();
            bool boolRe = false;
            if (dr.Read())
            {
                boolRe = true;
                // The price is read from the column 租金单位 and parsed from text. A null or
                // non-numeric value throws.
                price = Convert.ToDouble(dr["租金单位"].ToString());
                punit = dr["单价单位"].ToString(); 
            }
            dr.Close();
            return boolRe;
        }

        /// <summary>
        /// 取消导入数据的标志
        /// </summary>
        public void 取消导入数据的标志()
        {
            // Clears the marker on bills whose 备注 is 导入数据, across every contract. This is the same
            // text AppendExcelData puts in each bill's note. Once cleared, 统计导入的数据 and 删除导入的数据 no
            // longer see those rows.
            String tempStrSql = "Update 合同租赁账单 Set 备注 = '' where  备注 = '导入数据'";

            OleDbCommand cmd = new OleDbCommand(tempStrSql, conn);
            cmd.CommandType = CommandType.Text;
            
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }
        /// <summary>
        /// 统计导入的数据
        /// </summary>
        public int 统计导入的数据()
        {
            // Counts marked rows across every contract, not just one.
            String tempStrSql = "select count(*)  from  合同租赁账单 where  备注 = '导入数据'";

            OleDbCommand cmd = new OleDbCommand(tempStrSql, conn);
            cmd.CommandType = CommandType.Text;

            int c = (int)cmd.ExecuteScalar();
            cmd.Dispose();
            return c;
        }
        /// <summary>
        /// 删除导入的数据
        /// </summary>
        public int 删除导入的数据()
        {
            // Removes marked bill rows from every contract and returns how many were deleted.
            // Stock totals changed during the import are not touched here.
            String tempStrSql = "delete from 合同租赁账单  where  备注 = '导入数据'";

            OleDbCommand cmd = new OleDbCommand(tempStrSql, conn);
            cmd.CommandType = CommandType.Text;

            int c =  cmd.ExecuteNonQuery();
            cmd.Dispose();
            return c;
        }
        /// <summary>
        /// 检索当前使用的材料种类
        /// </summary>
        public ArrayList 检索在用物品名称()
        {
            // Returns names from 物品表 where 使用标志 is true, in database order. The list is empty when
            // none match.
            String tempStrSql = "Select 物品名称 from 物品表 where 使用标志 = true ";
            OleDbCommand myCmd = new OleDbCommand(tempStrSql, conn);

            myCmd.CommandType = CommandType.Text;
            
            OleDbDataReader dr = myCmd.ExecuteReader();
            ArrayList ar = new ArrayList();
            while (dr.Read())
            {
                ar.Add(dr["物品名称"].ToString());
            }
            dr.Close();
            return ar;
        }
        /// <summary>
        /// 通用表格删除
        /// </summary>
        /// <param name="TableName">表格名称</param>
        /// <param name="FieldName">字段名称</param>
        /// <param name="Val">数值</param>
        /// <returns></returns>
        public bool 通用表格删除(String TableName,String FieldName,int Val)
        {
            // Table and field names are concatenated into the SQL. Val is an int, so it always
            // becomes a numeric literal. Returns true only when at least one row was deleted, so
            // zero matches gives false.
            String tempStrSql = "delete from "+TableName+" where "+FieldName+"  =  "+Val;
            OleDbCommand myCmd = new OleDbCommand(tempStrSql, conn); 

            myCmd.CommandType = CommandType.Text;
            
            int rInt = myCmd.ExecuteNonQuery();
            myCmd.Dispose();
            return rInt > 0;
        }

        /// <summary>
        /// 模板_常用费用_附加费的保存
        /// </summary>
        /// <param name="ar">装表格数据的ArrayList</param>
        /// <param name="修改模式">true:修改 false:新增</param>
        public bool 模板_表格数据保存(ArrayList ar, bool 修改模式, String TableName)
        {
            // false inserts every element as a new row. true updates existing rows by their 项目编号.
            if (!修改模式)
            {
                return this.模板_记录新增(ar, TableName);
            }
            else
            {
                return this.模板_记录修改(ar, TableName);
            }
        }
        /// <summary>
        /// 模板_常用项目_附加费的保存 __新增记录
        /// </summary>
        /// <param name="ar">装表格数据的ArrayList</param>
        /// <returns></returns>
        private bool 模板_记录新增(ArrayList ar, String TableName)
        {
            // All inserts share one transaction. Any row that affects zero records, or any
            // exception, rolls back every row from this call. Either way the method returns false.
            OleDbTransaction mytran = conn.BeginTransaction();
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.Transaction = mytran;
            String strSql = " insert into " + TableName + "(物品名称,项目名称,数量单位,费用单位)  values(@name,@proj, @nunit, @funit) ";
            cmd.CommandText = strSql;
            cmd.CommandType = CommandType.Text;

            OleDbParameter param_name = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter param_proj = new OleDbParameter("@proj", OleDbType.Char);
            OleDbParameter param_nunit = new OleDbParameter("@nunit", OleDbType.Char);
            OleDbParameter param_funit = new OleDbParameter("@funit", OleDbType.Char);

            try
            {
                for (int i = 0; i < ar.Count; i++)
                {
                    // Each element must be a POJOExfee. Otherwise m is null, the property access
                    // throws, and the catch rolls the batch back.
                    POJOExfee m = ar[i] as POJOExfee;
                    cmd.Parameters.Clear();
                    param_name.Value = m.物品名称;
                    param_proj.Value = m.项目名称;
                    param_nunit.Value = m.数量单位;
                    param_funit.Value = m.费用单位;
                    
                    cmd.Parameters.Clear();
                    // The same four parameter objects are reused for every row. They are cleared
                    // and re-added each time in placeholder order: name, project, number unit,
                    // price unit.
                    cmd.Parameters.AddRange(new OleDbParameter[] 
                        { 
                        param_name, 
                        param_proj, 
                        param_nunit, 
                        param_funit });
                    int c = cmd.ExecuteNonQuery();
                    // On this zero-row path Error is not set, unlike the exception path and unlike
                    // 模板_记录修改.
                    if (c <= 0)
                    {
                        mytran.Rollback();
                        return false;
                    }
                }
                mytran.Commit();
                return true;
            }
            catch (Exception e)
            {
                Error = e.Message;
                mytran.Rollback();
                return false;
            }
        }
        /// <summary>
        /// 模板_常用项目_附加费的保存 __修改记录
        /// </summary>
        /// <param name="ar">装表格数据的ArrayList</param>
        /// <returns></returns>
        private bool 模板_记录修改(ArrayList ar, String TableName)
        {
            OleDbTransaction mytran = conn.BeginTransaction();
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.Transaction = mytran;
            String strSql = "update " + TableName + " set 物品名称=@name, 项目名称=@proj, 数量单位 =@nunit, 费用单位=@punit" +
                            "  where  项目编号= @id ";
             cmd.CommandText = strSql;
            cmd.CommandType = CommandType.Text;

            OleDbParameter param_name = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter param_proj = new OleDbParameter("@proj",OleDbType.Char);
            OleDbParameter param_nunit = new OleDbParameter("@nunit", OleDbType.Char);
            OleDbParameter param_punit = new OleDbParameter("@punit", OleDbType.Char);
            OleDbParameter param_id = new OleDbParameter("@id", OleDbType.Integer);

            try
            {
                for (int i = 0; i < ar.Count; i++)
                {
                    POJOExfee m = ar[i] as POJOExfee;
                    cmd.Parameters.Clear();
                    param_name.Value = m.物品名称;
                    param_proj.Value = m.项目名称;
                    param_nunit.Value = m.数量单位;
                    param_punit.Value = m.费用单位;
                    param_id.Value = m.项目编号;
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(new OleDbParameter[] 
                        { param_name, param_proj, param_nunit, param_punit, param_id});
                   int c= cmd.ExecuteNonQuery();
                   if (c <= 0)
                   {
                       Error = "更新数据失败！";
                       mytran.Rollback();
                       return false;
                   }
                }
                mytran.Commit();
                return true;
            }
            catch (Exception e)
            {
                Error = e.Message;
                mytran.Rollback();
                return false;
            }
        }
       
         /// <summary>
        /// 加载授权表
        /// </summary>
        /// <returns></returns>
        public ArrayList 加载授权表()
        {
            ArrayList ar = new ArrayList();
            // Ordinals 0–4 are the explicit user columns, with 权限 listed twice. b.* starts at
            // ordinal 5. 用户名 is not in the explicit list, so it is read from the 权限表 columns.
            // Users without a 权限表 row are left out by the join.
            string strSql = "select  a.id, a.密码, a.权限, a.登录时间, a.权限, b.*  from  用户表 a, 权限表 b where a.用户名 = b.用户名 ";
            OleDbCommand cmd = new OleDbCommand(strSql, conn);
            cmd.CommandType = CommandType.Text;
            OleDbDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                UserInfor uinfor = new UserInfor();
                uinfor.id = Convert.ToInt32(dr["id"]);
                uinfor.user = dr["用户名"].ToString();
                uinfor.pwd = dr["密码"].ToString();
                uinfor.logDate = dr["登录时间"].ToString();
                uinfor.usergroup = Convert.ToInt32(dr["权限"]);
                int j = 0;
                // Every column from ordinal 6 onward is taken as a permission flag: its column
                // name is the item and its boolean is the grant. For example, if 权限表 has 9
                // columns, FieldCount is 14 and j ends at 8. GetBoolean throws on a null or
                // non-boolean column.
                for (int i = 6; i < dr.FieldCount; i++)
                {
                    uinfor.操作项目[j] = dr.GetName(i);
                    uinfor.操作授权值[j] = dr.GetBoolean(i);
                    j++;
                }
                uinfor.操作项目数量 = j;
                ar.Add(uinfor);
            }
            dr.Close();
            cmd.Dispose();
            return ar;
        }

        /// <summary>
        /// 执行"UPDATE 语句"
        /// </summary>
        /// <param name="UpdateSql">包含数据的SQL语句</param>
        /// <returns>返回修改的记录数</returns>
        public int ExecUpdateStatement(String UpdateSql)
        {
            // Runs whatever statement text the caller supplies, unchanged. It returns the number
            // of affected rows, and exceptions propagate to the caller.
            OleDbCommand command = new OleDbCommand();
            command.Connection = conn;
            command.CommandText = UpdateSql;
            command.CommandType = CommandType.Text;

            int r = command.ExecuteNonQuery();
            command.Dispose();
            return r;
        }

        /// <summary>
        /// Inserts the user and then the permission row, as two separate commands with no
        /// transaction. Returns 1 on success and -1 if the user insert fails, in which case nothing
        /// is written. Returns -2 if the permission insert fails after the user row already exists.
        /// Error is set only when an exception occurs.
        /// </summary>
        public int 增加新用户(String userName,String pwd)
        {
            // A new user always gets 权限 1 and the current time as 登录时间.
            String sql = "Insert into 用户表(用户名,密码,权限,登录时间) values(@name,@pwd,1,@xdate)";
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;
           
            OleDbParameter p1 = new OleDbParameter("@name",OleDbType.Char);
            OleDbParameter p2 = new OleDbParameter("@pwd",OleDbType.Char);
            OleDbParameter p3 = new OleDbParameter("@xdate",OleDbType.DBDate);
            p1.Value = userName;
            p2.Value = pwd;
            p3.Value = DateTime.Now;
            cmd.Parameters.AddRange(new OleDbParameter[] { p1, p2,p3 });
            int r = 0;
            try
            {
                r = cmd.ExecuteNonQuery();
                cmd.Dispose();
                if (r <= 0) return -1;
            }
            catch (Exception e)
            {
                cmd.Dispose();
                this.Error = e.Message;
                return -1;
            }

            // Only 用户名 is supplied for the permission row. All other permission columns take the
            // table's defaults.
            sql = "Insert into 权限表(用户名) values(@name)";
            OleDbCommand cmd1 = new OleDbCommand();
            cmd1.Connection = conn;
            cmd1.CommandText = sql;
            cmd1.CommandType = CommandType.Text;
            OleDbParameter p11 = new OleDbParameter("@name", OleDbType.Char);
            
            p11.Value = userName;
            cmd1.Parameters.Add(p11);
            int r1=0;
            try
            {
                r1 = cmd1.ExecuteNonQuery();
                cmd1.Dispose();
                if (r1 <= 0) return -2;
            }
            catch (Exception e)
            {
                Error = e.Message;
                cmd1.Dispose();
                return -2;
            }
            return 1;
        }

        /// <summary>
        /// 加载当前用户信息
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public UserInfor 加载当前用户信息(String userName)
        {
            // Uses the same column layout as 加载授权表, so the ordinal-6 rule below applies here too.
            // Returns null when no joined row matches.
            string strSql = "select  a.id, a.密码, a.权限, a.登录时间, a.权限, b.*  from  用户表 a, 权限表 b where a.用户名 = b.用户名 and " +
                            " a.用户名 = @name ";
            OleDbCommand cmd = new OleDbCommand(strSql, conn);
            cmd.CommandType = CommandType.Text;
            OleDbParameter param = new OleDbParameter("@name", OleDbType.Char);
            // A null name is sent as DBNull. An equality test against null matches no row, so the
            // result is null.
            param.Value = (object)userName ?? DBNull.Value;
            cmd.Parameters.Add(param);
            OleDbDataReader dr = cmd.ExecuteReader();
            UserInfor uinfor=null;
            if (dr.Read())
            {
                uinfor = new UserInfor();
                uinfor.id = Convert.ToInt32(dr["id"]);
                uinfor.user = dr["用户名"].ToString();
                uinfor.pwd = dr["密码"].ToString();
                uinfor.logDate = dr["登录时间"].ToString();
                uinfor.usergroup = Convert.ToInt32(dr["权限"]);
                int j = 0;
                for (int i = 6; i < dr.FieldCount; i++)
                {
                    uinfor.操作项目[j] = dr.GetName(i);
                    uinfor.操作授权值[j] = dr.GetBoolean(i);
                    j++;
                }
                uinfor.操作项目数量 = j;
            }
            dr.Close();
            cmd.Dispose();
            return uinfor;
        }

        /// <summary>
        /// DataGridViewComboBoxColumn列的数据源
        /// </summary>
        /// <param name="bindingSource">外传绑定控件bindingSource</param>
        /// <param name="MGrid">外传DataGridView</param>
        /// <param name="colIndex">外传DataGridView列索引</param>
        /// <returns></returns>
        public bool 提供数据源(BindingSource bindingSource, DataGridView MGrid, int colIndex)
        {
            DataSet myDs = new DataSet("库存管理DataSet");
            OleDbCommand tempComm = new OleDbCommand();
            tempComm.Connection = conn;
            // Reads from the stored query proc在用物品规格表. Its result must include the columns 选择项,
            // 物品名称, 规格名称 and 助记编码.
            tempComm.CommandText = "proc在用物品规格表";
            tempComm.CommandType = CommandType.StoredProcedure;
            OleDbDataReader dr = tempComm.ExecuteReader(); 

            DataTable myTable = new DataTable("规格表");
            myTable.Load(dr);

            string sOut = "";
            string tempStrAlias = "";
            string tempStrMaterial = "";
            string tempStrSpec = "";

            // DataTable.Load can mark columns read-only from the reader's schema. This flag is
            // cleared so the loop can write the display text into 选择项.
            myTable.Columns["选择项"].ReadOnly = false;
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                tempStrMaterial = myTable.Rows[i]["物品名称"].ToString();
                tempStrSpec = myTable.Rows[i]["规格名称"].ToString();
                tempStrAlias = myTable.Rows[i]["助记编码"].ToString();
                // Builds the display text as alias|material|spec. The alias is cut to 6 and the
                // material to 10 by ClassDisplayTransfer.CutStringByBytes, and the spec is kept
                // whole.
                sOut = ClassDisplayTransfer.CutStringByBytes(tempStrAlias,6) + "|" + ClassDisplayTransfer.CutStringByBytes(tempStrMaterial,10) + "|" + tempStrSpec;
                myTable.Rows[i]["选择项"] = sOut;

            }

            myDs.Tables.Add(myTable);
            bindingSource.DataSource = myDs;
            bindingSource.DataMember = "规格表";

            // The column at colIndex must be a DataGridViewComboBoxColumn, or the cast throws.
            // Cells show 选择项 and store 助记编码. Each call builds a new DataSet and replaces the
            // previous binding.
            DataGridViewComboBoxColumn dcc = (DataGridViewComboBoxColumn)MGrid.Columns[colIndex];
            dcc.DataSource = bindingSource;
            dcc.DisplayMember = "选择项";
            dcc.ValueMember = "助记编码";
            MGrid.Refresh();
            tempComm.Dispose();
            return true;
        }

        /// <summary>
        /// Binds the same kind of combo column as 提供数据源, but builds the label in SQL and lists
        /// every 规格表 row, not only specs in use.
        /// </summary>
        public bool OK_提供数据源(BindingSource bindingSource,
                                  DataGridView MGrid, 
                                  int colIndex)
        { 
            DataSet myDs = new DataSet("库存管理DataSet");
            // left(助记编码+space(8),8) pads or cuts the alias to exactly 8 characters so that
            // material names line up. For example, alias "AB" becomes "AB" followed by 6 spaces,
            // then the material, two spaces and the spec. Rows are sorted by alias, then material,
            // then spec.
            string strSql = "SELECT left(助记编码+space(8),8)  + 物品名称 + '  ' + 规格名称 AS 选择项, 助记编码, 系数, " +
                            "数量单位, 件数单位, 自动编码 FROM 规格表 ORDER BY 助记编码, 物品名称, 规格名称";
           
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandText = strSql;
            cmd.CommandType = CommandType.Text;
            OleDbDataReader dr = cmd.ExecuteReader();
            DataTable myTable = new DataTable("规格表");
            myTable.Load(dr);
            myDs.Tables.Add(myTable);
            cmd.Dispose();
            bindingSource.DataSource = myDs;
            bindingSource.DataMember = "规格表";
            DataGridViewComboBoxColumn dcc = (DataGridViewComboBoxColumn)MGrid.Columns[colIndex];
            dcc.DataSource = bindingSource;
            dcc.DisplayMember = "选择项";
            dcc.ValueMember = "助记编码";
            MGrid.Refresh();
            return true;
        }

        /// <summary>
        /// 按物品名称和规格名称检索规格表
        /// </summary>
        /// <param name="material">物品名称</param>
        /// <param name="spec">规格名称</param>
        /// <returns></returns>
        public POJOMaterialSpec 检索规格表By物品名称And规格名称(string material, string spec)
        {
            // Calls a stored query whose two parameters are bound in order, material first and
            // then spec. Returns null when no row matches.
            String strSql = "pro检索规格表By物品名称And规格名称";
            OleDbCommand mycmd = new OleDbCommand(strSql, conn);
            mycmd.CommandType = CommandType.StoredProcedure;

            OleDbParameter param = new OleDbParameter("@m", OleDbType.Char);
            param.Value = material;
            OleDbParameter param1 = new OleDbParameter("@s", OleDbType.Char);
            param1.Value = spec;

            mycmd.Parameters.Add(param);
            mycmd.Parameters.Add(param1);

            OleDbDataReader dr = mycmd.ExecuteReader();
            POJOMaterialSpec specline = null;
            if (dr.Read())
            {
                specline = new POJOMaterialSpec();
                specline.alias = dr["助记编码"] != DBNull.Value ? dr["助记编码"].ToString() : "";
                // Nullable columns fall back to "" or 0.0. 自动编码 has no DBNull check and throws if
                // it is null.
                specline.coeff = dr["系数"]!= DBNull.Value ? Convert.ToDouble(dr["系数"]) :0.0;
                specline.id = Convert.ToInt32(dr["自动编码"]);
                specline.materialname = material;
                specline.specname = spec;
                specline.pieceunit = dr["件数单位"] != DBNull.Value ? dr["件数单位"].ToString() : "";
                specline.numberunit = dr["数量单位"] != DBNull.Value ? dr["数量单位"].ToString() : "";
            }
            dr.Close();
            dr.Dispose();
            mycmd.Dispose();
            return specline;
        }

        /// <summary>
        ///  取助记编码和系数By物品名称And规格名称
        /// </summary>
        /// <param name="materialName">物品名称</param>
        /// <param name="materialSpec">规格名称</param>
        /// <param name="alias">助记编码</param>
        /// <param name="coeff">系数</param>
        /// <returns></returns>
        public bool 取助记编码和系数By物品名称And规格名称(string materialName, string materialSpec, out string alias, out double coeff)
        {
            // Returns true whether or not a row was found. A missing row leaves alias empty and
            // coeff 0.0, so callers have to judge success from those values.
            alias = "";
            coeff = 0.0;
            String strSql = "proc取助记编码和系数By物品名称And规格名称";
            OleDbCommand mycmd = new OleDbCommand(strSql, conn);
            mycmd.CommandType = CommandType.StoredProcedure;

            OleDbParameter param = new OleDbParameter("@m", OleDbType.Char);
            param.Value = materialName;
            OleDbParameter param1 = new OleDbParameter("@s", OleDbType.Char);
            param1.Value = materialSpec;

            mycmd.Parameters.Add(param);
            mycmd.Parameters.Add(param1);

            OleDbDataReader dr = mycmd.ExecuteReader();
            if (dr.Read())
            {
                alias = dr["助记编码"] != DBNull.Value ? dr["助记编码"].ToString() : "";
                coeff = dr["系数"] != DBNull.Value ? Convert.ToDouble(dr["系数"]) : 0.0;
            }
            dr.Close();
            dr.Dispose();
            mycmd.Dispose();
            return true;
        }

    }
}
