/*
 * Reads bill rows through a stored procedure into rent or return bill objects, fills unit names
 * for a material, checks whether a surcharge or compensation item name exists, and turns bill add,
 * edit and delete actions into quantity and piece changes on 库存总表. 调整库存 picks the sign of each
 * change from the contract type, the bill type and the user action. It queues parameterised UPDATE
 * statements together with the name/spec pairs they touch, and passes both to 登记库存总表新项目. That
 * helper first inserts any pair not yet in 库存总表, then runs all queued updates in one transaction.
 * 创建统计表项目 empties 库存明细表 and returns an in-memory table of counters, one row per material/spec
 * pair. Every method uses the shared conn field and none of them opens it, so it must already be
 * open.
 */
using System;
using System.Linq;
using 主界面.BLEntityClass;
using System.Data.OleDb;
using System.Collections;
using System.Data;

namespace 主界面.DALayer
{
   public partial class Database
    {

       /// <summary>
       /// 用账单序号查询宏例表取合同的摘要元素：租借件数、租借数量、货币数
       /// </summary>
       /// <param name="id"></param>
       public POJORentBill 取账单指定项By账单序号(int id)
       {

           // Runs the stored procedure with the bill's 序号 as its only parameter. Only the first
           // returned row is read, and the method returns null when there is none.
           string sql = "proc取合同账单ByID";
           OleDbCommand cmd = new OleDbCommand(sql, conn);
           cmd.CommandType = CommandType.StoredProcedure;

           OleDbParameter p = new OleDbParameter("@id", OleDbType.Integer);
           p.Value = id;
           cmd.Parameters.Add(p);
           OleDbDataReader dr = cmd.ExecuteReader();
           POJORentBill pj=null;

           if (dr.Read())
           {
               pj = new POJORentBill();
               pj.pieces = dr["租借件数"] != DBNull.Value ? Convert.ToDouble(dr["租借件数"]) : 0;
               pj.pieceunit = dr["件数单位"] != DBNull.Value ? dr["件数单位"].ToString() : "";
               pj.numbers = dr["租借数量"] != DBNull.Value ? Convert.ToDouble(dr["租借数量"]) : 0;
               pj.numberunit = dr["数量单位"] != DBNull.Value ? dr["数量单位"].ToString() : "";
           }

           // The reader is closed before returning so that conn can carry the next command issued
           // on it.
           dr.Close();
           dr.Dispose();
           cmd.Dispose();
           return pj;
       }
        
       /// <summary>
        /// 查询归还的账单中的赔附数据，用以在调整库存表时作用
       /// </summary>
       /// <param name="id"></param>
       /// <returns></returns>
       public POJOBackBill 取指定归还账单的赔附数据By账单序号(int id)
        {

            // Uses the same stored procedure as 取账单指定项By账单序号 but reads many more columns into a
            // return-bill object. It again returns null when no row comes back.
            string sql = "proc取合同账单ByID";
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.CommandType = CommandType.StoredProcedure;

            OleDbParameter p = new OleDbParameter("@id", OleDbType.Integer);
            p.Value = id;
            cmd.Parameters.Add(p);
            OleDbDataReader dr = cmd.ExecuteReader();
            POJOBackBill pj=null;
            int ki;
            double kd;
            if (dr.Read())
            {
                pj = new POJOBackBill();
                // 合同编号, 序号, 租赁日期 and 账单类型 go through Convert with no DBNull check, so a null in
                // any of them throws InvalidCastException.
                pj.sno = Convert.ToInt32(dr["合同编号"]);
                pj.id = Convert.ToInt32(dr["序号"]);
                pj.billno = dr["账单编号"].ToString();
                pj.backdate = Convert.ToDateTime(dr["租赁日期"]);
                pj.name = dr["材料类别"].ToString();
                pj.materialtype = dr["材料规格"] != DBNull.Value ? dr["材料规格"].ToString() : "";
                // Pieces are parsed as an integer from the column's text. A stored value such as
                // "2.5" fails int.TryParse and leaves pieces at 0, while 租借数量 below is parsed as
                // double and keeps the fraction.
                pj.pieces = 0;
                ki=0;
                if(dr["租借件数"]!=DBNull.Value)
                {
                  if(int.TryParse(dr["租借件数"].ToString(),out ki))
                  {
                      pj.pieces = ki;
                  }
                }
                pj.pieceunit = dr["件数单位"] != DBNull.Value ? dr["件数单位"].ToString() : "";
                
                pj.numbers = 0;
                kd=0;
                if(dr["租借数量"]!=DBNull.Value)
                {
                    if(double.TryParse(dr["租借数量"].ToString(),out kd))
                    {  pj.numbers = kd; }
                }
                pj.numberunit = dr["数量单位"] != DBNull.Value ? dr["数量单位"].ToString() : "";
                // Price follows the same pattern: null or unparsable text leaves 0, and any double
                // text is kept as is.
                pj.price = 0;
                double pr = 0;
                if(dr["租金单价"]!=DBNull.Value)
                {
                    if(double.TryParse(dr["租金单价"].ToString(),out pr))
                    {
                        pj.price = pr;
                    }
                   
                }
                pj.priceunit =dr["租金单位"]!=DBNull.Value ? dr["租金单位"].ToString():"";
                // 账单类型 only decides the ex_type label: 32 gives 赔偿费 and every other value gives
                // 附加费. The item name and amount are read the same way in both branches.
                pj.billtype = Convert.ToInt32(dr["账单类型"]);
                double dg;
                if(pj.billtype==32)
                {
                    pj.ex_type="赔偿费";
                    pj.ex_name = dr["附加费项目"] != DBNull.Value ?  dr["附加费项目"].ToString() : "";
                    pj.ex_cash = 0;
                   // An amount that is null or does not parse as a double leaves ex_cash at 0.
                   if(dr["附加费金额"] != DBNull.Value ){
                       dg=0;
                       if(double.TryParse( dr["附加费金额"].ToString(),out dg)){
                           pj.ex_cash = dg;
                       }
                   }
                }
                else
                {
                    pj.ex_type="附加费";
                    pj.ex_name = dr["附加费项目"] != DBNull.Value ?  dr["附加费项目"].ToString() : "";
                    pj.ex_cash = 0;
                   if(dr["附加费金额"] != DBNull.Value  ){
                       dg=0;
                       if( double.TryParse( dr["附加费金额"].ToString(),out dg)){
                           pj.ex_cash = dg;
                       }
                   }
                }
            }

            dr.Close();
            dr.Dispose();
            cmd.Dispose();
            return pj;
        }

        /// <summary>
        ///  查找规格最接近的数据，用最新的m数据填充单位2个项
      /// </summary>
      /// <param name="spec"></param>
      /// <returns></returns>
        public bool 查找相近的规格数据(POJOMaterialSpec spec)
       {
           // Only the empty string is rejected before querying, and in that case the method
           // returns false without touching spec.
           if (spec.materialname == "")
               return false; 
           // The stored procedure receives the material name, and the first row it returns
           // supplies both unit names, which are written into the passed spec object in place.
           string sql = "proc取类别中的最大序号规格";

           OleDbCommand cmd = new OleDbCommand(sql, conn);
           cmd.CommandType = CommandType.StoredProcedure;

           OleDbParameter p = new OleDbParameter("@material", OleDbType.Char);
           p.Value = spec.materialname;
           cmd.Parameters.Add(p);
           OleDbDataReader dr = cmd.ExecuteReader();
           // When no row comes back, spec keeps its previous unit values, yet the method still
           // returns true. The result only tells whether a query was made.
           if (dr.Read())
           {
               // ToString on a DBNull value yields an empty string, so null units arrive as "".
               spec.pieceunit =dr["件数单位"].ToString();
               spec.numberunit = dr["数量单位"].ToString();
            }

           dr.Close();
           dr.Dispose();
           cmd.Dispose();
           return true; 
        }

        /// <summary>
        ///  查询附加费项目名称
      /// </summary>
      /// <param name="附加费项目名称"></param>
      /// <returns></returns>
        public bool 查询附加费项目名称(string 附加费项目名称)
        {
            // True when at least one template row has exactly this name. The name is bound as a
            // positional parameter, not spliced into the SQL.
            string sql = "select count(*) from 附加费模板 where 项目名称 = ?";
            return 通用表查询统计(sql, 附加费项目名称) > 0;
        }
        /// <summary>
        ///  查询赔偿费项目名称
      /// </summary>
      /// <param name="赔偿费项目名称"></param>
      /// <returns></returns>
        public bool 查询赔偿费项目名称(string 赔偿费项目名称)
        {
            // Same check against the compensation template table.
            string sql = "select count(*) from 赔偿费模板 where 项目名称 = ?";
            return 通用表查询统计(sql, 赔偿费项目名称) > 0;
        }  

        /// <summary>
        /// Runs a scalar count query with the values bound in order to its "?" marks. OleDb matches
        /// parameters by position rather than by name, so values must follow the order of the
        /// marks. A null value is bound as an empty string.
        /// </summary>
        private int 通用表查询统计(string sql, params object[] values)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            cmd.CommandType = CommandType.Text;
            foreach (object value in values)
                cmd.Parameters.AddWithValue("?", value ?? "");
            // The cast assumes the provider returns count(*) as a boxed Int32, and any other
            // numeric type would throw InvalidCastException.
            int result = (int)cmd.ExecuteScalar();
            cmd.Dispose();
            return result;
        }
        
       /// <summary>
        ///  调整库存表
       /// </summary>
       /// <param name="操作功能">操作的功能，前两个字为归还时按归还账单处理</param>
       /// <param name="用户动作">哪种方式修改调整：增加，修改，删除</param>
       /// <param name="contract">合同</param>
       /// <param name="原始账单">修改时原始数据</param>
       /// <param name="ar">提交时新增和修改的数据</param>
       /// <param name="账单类型">账单类型：租出，归还</param>
       /// <returns></returns>
       public bool 调整库存(string 操作功能, string 用户动作, POJOContract contract, Object 原始账单, ArrayList ar,string 账单类型="租出")
        {
            // Only the first two characters of 操作功能 are compared. A string shorter than two
            // characters makes Substring throw ArgumentOutOfRangeException.
            string 功能 = 操作功能.Substring(0, 2);

            POJOBackBill pj_history = null;
            POJORentBill pj_history2 = null;
            // Both casts use as, so a 原始账单 of the other bill type gives null instead of throwing.
            if (功能 == "归还")
            {
                pj_history = 原始账单 as POJOBackBill;
            }
            else
            {
                pj_history2 = 原始账单 as POJORentBill;
            }

            string name_now = "";
            string spec_now = "";

            int billtype_now = 0;
            double number_now = 0;
            double n = 0;
            string sql1 = "";
            // These four lists run in parallel. ar_sql[i] pairs with ar_para[i], an object[]
            // ordered quantity, pieces, name, spec to match the four marks of the UPDATE.
            // arMaterial[i] pairs with arSpec[i] and lists each item whose stock row must exist
            // before the updates run.
            ArrayList ar_sql = new ArrayList();
            ArrayList ar_para = new ArrayList();
            ArrayList arMaterial = new ArrayList();
            ArrayList arSpec = new ArrayList();

            // Four independent blocks follow, one per combination of contract.type and 账单类型. An
            // unlisted combination, or a 用户动作 other than 增加, 修改 or 删除, queues nothing, and the
            // method then commits an empty transaction and returns true.
            if (contract.type == "租出" && 账单类型 == "租出")
            {
                 
                if(pj_history2!=null)
                {
                name_now =pj_history2.name;
                spec_now = pj_history2.materialtype;
                }
                switch (用户动作)
                {

                    case "增加":

                        // Renting out on a 租出 contract lowers stock. Each new line whose fid is
                        // below 20 subtracts its amounts, and lines with fid 20 or more change no
                        // stock. Example: a line of 100 with 5 pieces runs 数量 = 数量 - 100 and 件数 =
                        // 件数 - 5 on its name/spec row.
                        for (int index = 0; index < ar.Count; ++index )
                        {
                        POJORentBill rb = ar[index] as POJORentBill;

                        billtype_now = rb.fid;
                        if (billtype_now < 20)
                        {
                            name_now = rb.name;
                            spec_now = rb.materialtype;
                            number_now = rb.numbers;
                            n = rb.pieces;
                            sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                            ar_sql.Add(sql1);
                            ar_para.Add(new object[] { number_now, n, name_now, spec_now });
                            arMaterial.Add(name_now);
                            arSpec.Add(spec_now);
                        }



                         }
                        break;
                    case "修改":
                        
                         // Only ar[0] is used, and its fid decides whether anything happens. The
                         // old line's amounts are added back first, then the new line's amounts
                         // are subtracted. Example: old 100 and new 80 on the same item give +100
                         // then -80, a net rise of 20.
                         POJORentBill rb1 = ar[0] as POJORentBill;
                         billtype_now = rb1.fid;
                         if (billtype_now < 20)
                         {
                        POJORentBill pj_po_pri = 原始账单 as POJORentBill;
                        string name_pri = pj_po_pri.name;
                        string spec_pri = pj_po_pri.materialtype;

                        sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                        ar_sql.Add(sql1);
                        ar_para.Add(new object[] { pj_po_pri.numbers, pj_po_pri.pieces, name_pri, spec_pri });
                        arMaterial.Add(name_pri);
                        arSpec.Add(spec_pri);
                        number_now = rb1.numbers;
                        n = rb1.pieces;
                        name_now = rb1.name;
                        spec_now = rb1.materialtype;
                        sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                        ar_sql.Add(sql1);
                        ar_para.Add(new object[] { number_now, n, name_now, spec_now });


                        // The new pair is listed for row creation only when it differs from the
                        // old one. When both pairs match, the old pair is already listed.
                        if (name_now != name_pri || spec_now!= spec_pri  )
                        {
                            arMaterial.Add(name_now);
                            arSpec.Add(spec_now);
                        }
                         }
                        break;
                    case "删除":

                        // Deleting restores the original line's amounts to stock. No fid check is
                        // made here, unlike 增加 and 修改.
                        POJORentBill pj_po_pri2 = 原始账单 as POJORentBill;
                        name_now = pj_po_pri2.name;
                        spec_now = pj_po_pri2.materialtype;
                        number_now = pj_po_pri2.numbers;
                        n = pj_po_pri2.pieces;

                        sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                        ar_sql.Add(sql1);
                        ar_para.Add(new object[] { number_now, n, name_now, spec_now });
                        arMaterial.Add(name_now);
                        arSpec.Add(spec_now);
                        break;

                }
            }

//================================================================
                    /////////////////////以下是租入的就
            if (contract.type == "租入" && 账单类型 == "租出")
            {
                // For a 租入 contract, a 租出 bill brings material in, so every sign is the reverse of
                // the block above. 增加 adds, 修改 subtracts the old amounts and then adds the new,
                // and 删除 subtracts.
                switch (用户动作)
                {

                    case "增加":

                        for (int index = 0; index < ar.Count; ++index)
                        {
                            POJORentBill rb = ar[index] as POJORentBill;
                            billtype_now = rb.fid;
                            if (billtype_now < 20)
                            {
                                arMaterial.Add(rb.name);
                                arSpec.Add(rb.materialtype);
                                sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                                ar_sql.Add(sql1);
                                ar_para.Add(new object[] { rb.numbers, rb.pieces, rb.name, rb.materialtype });
                            }


                        }

                        break;
                    case "修改":

                        // As above, only the first entry of ar is used for an edit, and the fid
                        // filter applies to it alone.
                        POJORentBill rb1 = ar[0] as POJORentBill;
                        billtype_now = rb1.fid;
                        if (billtype_now < 20)
                        {
                            POJORentBill pj_po_pri = 原始账单 as POJORentBill;
                            string name_pri = pj_po_pri.name;
                            string spec_pri = pj_po_pri.materialtype;
                            arMaterial.Add(name_pri);
                            arSpec.Add(spec_pri);
                            sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                            ar_sql.Add(sql1);
                            ar_para.Add(new object[] { pj_po_pri.numbers, pj_po_pri.pieces, name_pri, spec_pri });
                            number_now = rb1.numbers;
                            n = rb1.pieces;
                            name_now = rb1.name;
                            spec_now = rb1.materialtype;
                            sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                            ar_sql.Add(sql1); 
                            ar_para.Add(new object[] { number_now, n, name_now, spec_now });

                            if (name_now != name_pri || spec_now != spec_pri)
                            {
                                arMaterial.Add(name_now);
                                arSpec.Add(spec_now);
                            }
                        }

                        break;
                    case "删除":

                        // No fid check is made on delete. The original amounts are taken back out
                        // of stock.
                        POJORentBill pj_po_pri2 = 原始账单 as POJORentBill;
                        name_now = pj_po_pri2.name;
                        spec_now = pj_po_pri2.materialtype;
                        number_now = pj_po_pri2.numbers;
                        n = pj_po_pri2.pieces;

                        arMaterial.Add(name_now);
                        arSpec.Add(spec_now); 
                        sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                        ar_sql.Add(sql1);
                        ar_para.Add(new object[] { number_now, n, name_now, spec_now });
                        break;

                }
            }

//================================================================
///////以下是租出的归还
            if (contract.type == "租出" && 账单类型 == "归还")
            {
 
                // For a 租出 contract, a return normally adds material back to stock, and pc_flag
                // reverses the sign for a line. The filter here reads billtype rather than fid.
                switch (用户动作)
                {

                    case "增加":

                        for (int index = 0; index < ar.Count; ++index)
                        {
                            POJOBackBill rb = ar[index] as POJOBackBill;
                            billtype_now = rb.billtype;
                            if (billtype_now < 20)
                            {
                                // The pair is listed before the pc_flag test, so a missing row is
                                // created whichever sign is used.
                                arMaterial.Add(rb.name);
                                arSpec.Add(rb.materialtype);
                                
                                // The two conditions are exclusive, so exactly one statement is
                                // queued for each line with billtype below 20. Example: an
                                // unflagged line of 40 adds 40, and a flagged line of 40 subtracts
                                // 40.
                                if (!rb.pc_flag)
                                {
                                    sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                                    ar_sql.Add(sql1);
                                    ar_para.Add(new object[] { rb.numbers, rb.pieces, rb.name, rb.materialtype });
                                }
                                
                                if(rb.pc_flag)
                                {
                                    sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                                    ar_sql.Add(sql1);
                                    ar_para.Add(new object[] { rb.numbers, rb.pieces, rb.name, rb.materialtype });

                                }
                                
                                
                            }
                        }

                    break;
                    case "修改":

                        // Each of the four pc_flag combinations of the old and new line queues its
                        // own statements. Both flagged gives +old then -new. Old flagged and new
                        // not gives +old only. Neither flagged gives -old then +new. Old unflagged
                        // and new flagged gives -old only. Example, neither flagged: old 30 and
                        // new 50 run -30 then +50, a net rise of 20.
                        POJOBackBill rb1 = ar[0] as POJOBackBill;
                        billtype_now = rb1.billtype;
                        if (billtype_now < 20)
                        {
                            POJOBackBill pj_po_pri = 原始账单 as POJOBackBill;
                            string name_pri = pj_po_pri.name;
                            string spec_pri = pj_po_pri.materialtype;
                            // Both the old and the new pair are listed before the flag tests, so
                            // their rows exist even when a combination queues a statement for only
                            // one of them.
                            arMaterial.Add(name_pri);
                            arSpec.Add(spec_pri);
                            
                            name_now = rb1.name;
                            spec_now = rb1.materialtype;
                            number_now = rb1.numbers;
                            n = rb1.pieces;
                            if (name_now != name_pri || spec_now != spec_pri)
                            {
                                arMaterial.Add(name_now);
                                arSpec.Add(spec_now);
                            }
                            if (pj_po_pri.pc_flag && rb1.pc_flag)
                            {
                                sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                                ar_sql.Add(sql1);
                                ar_para.Add(new object[] { pj_po_pri.numbers, pj_po_pri.pieces, name_pri, spec_pri });

                                sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                                ar_sql.Add(sql1);
                                ar_para.Add(new object[] { number_now, n, name_now, spec_now });
                            }
                            if (pj_po_pri.pc_flag && !rb1.pc_flag)
                            {
                                sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                                ar_sql.Add(sql1);
                                ar_para.Add(new object[] { pj_po_pri.numbers, pj_po_pri.pieces, name_pri, spec_pri });
                            }
                            if (!pj_po_pri.pc_flag && !rb1.pc_flag)
                            {
                                sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                                ar_sql.Add(sql1); 
                                ar_para.Add(new object[] { pj_po_pri.numbers, pj_po_pri.pieces, name_pri, spec_pri });
                                sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                                ar_sql.Add(sql1);
                                ar_para.Add(new object[] { number_now, n, name_now, spec_now });
                            }
                            if (!pj_po_pri.pc_flag && rb1.pc_flag)
                            {
                                sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                                ar_sql.Add(sql1);
                                ar_para.Add(new object[] { pj_po_pri.numbers, pj_po_pri.pieces, name_pri, spec_pri });
                            }
                        }
                    break;

                    case "删除":

                    // Deleting subtracts the original line's amounts only when it was unflagged. A
                    // flagged line queues no statement, though its row is still checked and
                    // created if absent.
                    POJOBackBill pj_po_pri2 = 原始账单 as POJOBackBill;
                      name_now = pj_po_pri2.name;
                      spec_now = pj_po_pri2.materialtype; 
                      number_now = pj_po_pri2.numbers;
                      n = pj_po_pri2.pieces;

                       arMaterial.Add(name_now);
                       arSpec.Add(spec_now);
                        if( !pj_po_pri2.pc_flag)
                        {
                       sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                       ar_sql.Add(sql1);
                       ar_para.Add(new object[] { number_now, n, name_now, spec_now });
                        }
                   break;

                }
            }

//================================================================
            ///////以下是租入的归还
            if (contract.type == "租入" && 账单类型 == "归还")
            {
                // For a 租入 contract, a return sends material out. 增加 subtracts each line with
                // billtype below 20, 修改 adds the old amounts back and then subtracts the new, and
                // 删除 adds the old amounts back. pc_flag is not read in this block.
                switch (用户动作)
                {

                    case "增加":

                        for (int index = 0; index < ar.Count; ++index)
                        {
                            POJOBackBill rb = ar[index] as POJOBackBill;
                            billtype_now = rb.billtype;
                            if (billtype_now < 20)
                            {
                                arMaterial.Add(rb.name);
                                arSpec.Add(rb.materialtype);
                                sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                                ar_sql.Add(sql1);
                                ar_para.Add(new object[] { rb.numbers, rb.pieces, rb.name, rb.materialtype });
                            }


                        }

                    break;
                    case "修改":

                        POJOBackBill rb1 = ar[0] as POJOBackBill;
                        billtype_now = rb1.billtype;
                        if (billtype_now < 20)
                        {
                            POJOBackBill pj_po_pri = 原始账单 as POJOBackBill;
                            string name_pri = pj_po_pri.name;
                            string spec_pri = pj_po_pri.materialtype;
                            // The order matters only for readability: both statements run in one
                            // transaction, and addition and subtraction on the same row commute.
                            sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                            ar_sql.Add(sql1); 
                            ar_para.Add(new object[] { pj_po_pri.numbers, pj_po_pri.pieces, name_pri, spec_pri });
                            arMaterial.Add(name_pri);
                            arSpec.Add(spec_pri);
                            
                            name_now = rb1.name;
                            spec_now = rb1.materialtype;
                            number_now = rb1.numbers;
                            n = rb1.pieces;
                            sql1 = "update 库存总表 set 数量 = 数量 - ?, 件数 = 件数 - ? where 物品名称 = ? and 规格名称 = ?";
                            ar_sql.Add(sql1);
                            ar_para.Add(new object[] { number_now, n, name_now, spec_now });
                            if (name_now != name_pri || spec_now != spec_pri)
                            {
                                arMaterial.Add(name_now);
                                arSpec.Add(spec_now);
                            }
                        }
                        break;

                    case "删除":

                        POJOBackBill pj_po_pri2 = 原始账单 as POJOBackBill;
                         name_now = pj_po_pri2.name;
                         spec_now = pj_po_pri2.materialtype;
                         number_now = pj_po_pri2.numbers;
                         n = pj_po_pri2.pieces;

                       arMaterial.Add(name_now);
                       arSpec.Add(spec_now);
                       sql1 = "update 库存总表 set 数量 = 数量 + ?, 件数 = 件数 + ? where 物品名称 = ? and 规格名称 = ?";
                       ar_sql.Add(sql1);
                       ar_para.Add(new object[] { number_now, n, name_now, spec_now });
                        break;

                }
            }

            // The result is the transaction's outcome. Inserting rows for unknown items happens
            // inside the callee before that transaction begins.
            return 登记库存总表新项目(arMaterial, arSpec, ar_sql, ar_para);
        }

        /// <summary>
         /// 把新产生的材料尺寸类项目登记到 库存总表，前提是数据记录的动作是完整
        /// 的，并不是单项
       /// </summary>
       /// <param name="arMaterial"></param>
       /// <param name="arSpec"></param>
       /// <param name="sqls"></param>
       /// <param name="paras"></param>
       /// <returns></returns>
        private bool 登记库存总表新项目(ArrayList arMaterial, ArrayList arSpec,  ArrayList sqls, ArrayList paras = null)
        {
            // Accepts queued statements from 调整库存, and paras may be null when each statement
            // carries no marks. arSpec must hold at least as many entries as arMaterial, or the
            // indexing below throws.
            string sql;
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            string material="";
            string spec = "";
            int n = 0;
            // First pass, outside any transaction: for each listed name/spec pair, count matching
            // 库存总表 rows and insert one only when none exist, so that each later UPDATE finds a
            // row. A pair listed twice is inserted once, because the second count already sees the
            // first insert.
            for (int index = 0; index < arMaterial.Count; ++index)
            {
                // as string yields null for a non-string entry, and null is then bound as an empty
                // string.
                material = arMaterial[index] as string;
                spec = arSpec[index] as string;


                sql = "select count(*) from 库存总表 where 物品名称 = ? and 规格名称 = ?";
                cmd.CommandText = sql;
                // The same command object is reused for every pair, so its parameters are cleared
                // before binding the next two.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("?", material ?? "");
                cmd.Parameters.AddWithValue("?", spec ?? "");
                 n = (int)cmd.ExecuteScalar();
                if (n > 0)
                {
                    continue;
                }

                // An UPDATE on a pair that has no row affects zero rows without raising an error,
                // so the transaction below can still commit in that case.
                增加库存总表项目(material, spec);
            }

            cmd.Dispose();
            // Second pass: all queued statements run in list order inside one transaction. Either
            // every stock change commits or, on the first exception, all of them roll back. Rows
            // inserted in the first pass are not part of this transaction and stay.
            OleDbTransaction trans = conn.BeginTransaction();
            OleDbCommand cmdTran = new OleDbCommand();
            cmdTran.Connection = conn;
            cmdTran.CommandType = CommandType.Text;
            cmdTran.Transaction = trans;
            bool retTran = true;
            try
            {
                for (int index = 0; index < sqls.Count; ++index)
                {
                    sql = sqls[index] as string;
                    cmdTran.CommandText = sql;
                    cmdTran.Parameters.Clear();
                    // Each entry in paras must be an object[] whose length matches the number of
                    // "?" marks in the SQL at the same index. A null value is sent as an empty
                    // string. Without paras, each SQL is a complete statement.
                    if (paras != null) foreach (object value in (object[])paras[index])
                        cmdTran.Parameters.AddWithValue("?", value ?? "");
                    cmdTran.ExecuteNonQuery();
                }
                cmdTran.Dispose();

                trans.Commit();
            }
            catch (Exception)
            {
                // Any exception rolls back the queued changes and yields false instead of
                // propagating. This includes a mark-count mismatch, a paras entry that is not an
                // object[], or a paras list shorter than sqls.
                retTran = false;
                trans.Rollback();
                cmdTran.Dispose();
            }
            // The transaction is disposed on both paths, after either Commit or Rollback has run.
            trans.Dispose();

            return retTran;
        }

        /// <summary>
        ///  增加库存总表项目
       /// </summary>
       /// <param name="material">物品名称</param>
       /// <param name="spec">规格名称</param>
       /// <returns></returns>
        private bool 增加库存总表项目(string material, string spec)
        {

            // Inserts a row with only 物品名称 and 规格名称 set, so every other column takes whatever the
            // table supplies by default.
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;

            string sql = "insert into 库存总表(物品名称,规格名称) values(?, ?)";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("?", material ?? "");
            cmd.Parameters.AddWithValue("?", spec ?? "");
            bool ret = true;
            // Any exception from the insert is caught and reported as false rather than thrown.
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                ret = false;
            }
            cmd.Dispose();
            return ret;

        }
        

        /// <summary>
        ///  基于统计表中一月一行为了按日期统计出各种材料的进出情况的虚表
      /// </summary>
      /// <returns></returns>
        public DataTable 创建统计表项目()
        {
            // Clears 库存明细表 first. An error from this delete is swallowed and the method carries
            // on.
            string sql = "delete from 库存明细表 ";
            // Builds one row per distinct name/spec pair found in 库存表, with every counter column
            // set to a literal zero. The piece columns use 0 and the quantity columns use 0.0, and
            // the result is sorted by name and then spec.
            string sql1 = "select distinct 物品名称, 规格名称,0 as 购入件数, 0.0 as 购入数量, 0 as 报损件数, 0.0 as 报损数量, 0 as 调拨入件数, 0.0 as 调拨入数量, 0 as 调拨出件数,0.0 as 调拨出数量, 0 as 租入件数, 0.0 as 租入数量, 0 as 租入归还件数, 0.0 as 租入归还数量, 0 as 租出件数, 0.0 as 租出数量, 0 as 租出归还件数, 0.0 as 租出归还数量, 0 as 赔偿件数, 0.0 as 赔偿数量, 0 as 现库存件数, 0.0 as 现库存数量 from 库存表   order by 物品名称,规格名称";
            string sql2 = "select distinct 物品名称, 规格名称  from 库存总表 order by 物品名称,规格名称";

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
            //  ==== 新增项目
            DataTable dtAdd = new DataTable();
            // The same command is reused with new text for each query, and each reader is closed
            // before the next ExecuteReader on conn.
            cmd.CommandText = sql1;
            OleDbDataReader dr = cmd.ExecuteReader();
            dtAdd.Load(dr);
            dr.Close();
            
            // Then each pair from 库存总表 not already present in dtAdd is appended to it, so the
            // result covers items known to either table.
            DataTable dt = new DataTable();
            cmd.CommandText = sql2;
            OleDbDataReader dr1 = cmd.ExecuteReader();
            dt.Load(dr1);
            dr1.Close();
            string material="";
            string spec = "";
            for (int index = 0; index < dt.Rows.Count; ++index)
            {
                material = dt.Rows[index][0].ToString();
                spec =  dt.Rows[index][1].ToString();
                // An appended row gets only its name and spec, and its counter columns are left
                // unset here rather than zeroed.
                不重复的插入到主表(dtAdd, material, spec);
            }
            dt.Dispose();

            cmd.Dispose();
            // Returns the in-memory table only. Nothing in this method writes rows back to 库存明细表.
            return dtAdd;
            

        }

        /// <summary>
        ///  根据另外库存总表来填充库存明细表的每个月的库存 
      /// </summary>
      /// <param name="dt"></param>
      /// <param name="material"></param>
      /// <param name="spec"></param>
        private void 不重复的插入到主表(DataTable dt, string material, string spec)
        {
            // A linear scan compares column 0 and column 1 as strings, and both must match for a
            // row to count as present. Example: with rows (A,1) and (A,2), a call for (A,3) scans
            // both rows, finds no match and appends one; a second call for (A,3) finds it and
            // changes nothing.
            bool hasit = false;
            for (int index = 0; index < dt.Rows.Count; ++index)
            {
                if (dt.Rows[index][0].ToString() == material)
                {
                    if (dt.Rows[index][1].ToString() == spec)
                    { hasit = true; break; }   
                }
            }
            if (!hasit)
            {
                // The new row carries only the two key columns. Its position follows the existing
                // rows, so the table is no longer sorted when such rows are added.
                DataRow NewRow = dt.NewRow();
                NewRow[0] = material;
                NewRow[1] = spec;
                dt.Rows.Add(NewRow);
            }
        }
    }
}
