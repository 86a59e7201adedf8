/*
 * Reads and writes the specification table (规格表) and the stock table (库存表) through the shared
 * OleDb connection conn, and builds the fee summary for a settlement report. The summary method
 * sums report tables through 单项数据汇总 and hands the totals to 报表_汇总统计数据_通用写入_按字段. The spec methods
 * check for duplicate names or codes, then insert, update, look up or delete rows. The stock
 * methods load rows as POJOStock objects, and 保存库存输入 saves a list of them inside one transaction.
 * All queries use positional OLE DB parameters, so each parameter must be added in the same order
 * as its placeholder in the SQL text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.SqlClient;
using 主界面.BLEntityClass;
using 主界面.Stock;
using 主界面.COMM;
namespace 主界面.DALayer
{
    /// <summary>
    /// 数据库访问层基类
    /// </summary>
    public partial class Database
    {
        //取得汇总数据
        public bool 报表_汇总统计数据_费用总汇总
            (string mdb数据表名称, POJOContract 合同,DateTime 计算区间的起点,DateTime ExpirationDate,bool Add_预付押金, bool Add_已付租金, bool Add_已付运费, out double[] 看板数据,bool 按月计算 = false)
        {
            // Fixed layout of the eight slots: 0 rent, 1 surcharges, 2 compensation, 3 deposit
            // paid, 4 rent paid, 5 freight paid, 6 amount still owed, 7 rent before the rate
            // scaling.
            看板数据 = new double[8];
            string sql1 = "select sum(产生租金) from 报表_材料租赁汇总结算单I ";
            string sql2 = "select sum(附赔费金额) from 报表_材料租赁简明结算单III  where 附赔费项='附加费'";
            string sql3 = "select sum(附赔费金额) from 报表_材料租赁简明结算单III  where 附赔费项='赔偿费'";
            //下面是从付款计算单中读取的数据
            string sql4 = "select sum(已付金额) from 报表_材料租赁简明计算单II   where 已付款项='预付押金'";
            string sql5 = "select sum(已付金额) from 报表_材料租赁简明计算单II   where 已付款项='已付租金'";
            string sql6 = "select sum(已付金额) from 报表_材料租赁简明计算单II   where 已付款项='已付运费'";
            // Each sum comes from 单项数据汇总, so a sum over no rows, or a failed query, counts as 0
            // and never stops the report.
            double 产生的租金 = 单项数据汇总(sql1) ;
            // Keeps the unscaled rent, because the monthly branch below overwrites 产生的租金; it ends
            // up in slot 7.
            double 租金只与当月有关 = 产生的租金;
            double 费率;
            if (按月计算)
            { 
                 //按合同费率(百分比)折算产生的租金
                 费率 = 合同.rate;
                 // The contract rate is a percentage. For example, rent 1000 with rate 50 gives
                 // 1000 * 50 / 100 = 500, while slot 7 still holds 1000.
                 产生的租金 = 产生的租金 * 费率 / 100d;    
            }
            double 产生的附加费 = 单项数据汇总(sql2);
            double 产生的赔偿费 = 单项数据汇总(sql3);
            double 产生的费用合计 = 产生的租金 + 产生的附加费 + 产生的赔偿费;
            double 预付押金总额 =  单项数据汇总(sql4);
            double 已付租金总额 =  单项数据汇总(sql5);
            double 已付运费总额 = 单项数据汇总(sql6);
            // The amount owed starts as all fees and each flag subtracts one payment total. For
            // example, fees 1500 with only Add_预付押金 set and deposits 300 gives 1200. The payment
            // totals stay in slots 3 to 5 whether or not they were subtracted.
            double 应收费用 = 产生的费用合计;
            if (Add_预付押金 == true) 应收费用 -= 预付押金总额 ;
            if (Add_已付租金 == true) 应收费用 -= 已付租金总额 ;
            if (Add_已付运费 == true) 应收费用 -= 已付运费总额 ;
            看板数据[0] = 产生的租金;
            看板数据[1] = 产生的附加费;
            看板数据[2] = 产生的赔偿费;
            看板数据[3] = 预付押金总额;
            看板数据[4] = 已付租金总额;
            看板数据[5] = 已付运费总额;
            看板数据[6] = 应收费用;
            看板数据[7] = 租金只与当月有关;
            SheetDataItem 产生租金合计 = new SheetDataItem("产生租金合计","F",产生的租金.ToString());
            SheetDataItem 附加费合计 = new SheetDataItem("附加费合计","F",产生的附加费.ToString());
            SheetDataItem 赔偿费合计 = new SheetDataItem("赔偿费合计","F",产生的赔偿费.ToString());
            SheetDataItem 产生费用合计 = new SheetDataItem("产生费用合计","F",产生的费用合计.ToString());
            SheetDataItem 预付押金合计 = new SheetDataItem("预付押金合计","F",预付押金总额.ToString());
            SheetDataItem 已付租金合计 = new SheetDataItem("已付租金合计","F",已付租金总额.ToString());
            SheetDataItem 已付运费合计 = new SheetDataItem("已付运费合计","F",已付运费总额.ToString());
            SheetDataItem 实欠费用 = new SheetDataItem("实欠费用","F",应收费用.ToString());
            // The owed amount is also turned into a money string and written under the "C" tag,
            // while every number above uses the "F" tag.
            string 大写金额 = ClassNumbericMoneyToString.ConvertSum(应收费用.ToString());  
            SheetDataItem 实欠费用大写 = new SheetDataItem("实欠费用大写", "C", 大写金额);      
            // Writes all nine items into the given report table in one call. The method then
            // returns true, whatever the sums were.
            报表_汇总统计数据_通用写入_按字段(mdb数据表名称, new SheetDataItem[] { 产生租金合计,附加费合计,赔偿费合计,产生费用合计,预付押金合计,已付租金合计,已付运费合计,实欠费用,实欠费用大写 });  
            return true;

        }

        private double 单项数据汇总(string sql)
        {
            double ret = 0;
            OleDbCommand com = new OleDbCommand(sql, conn);
            com.CommandType = CommandType.Text;
            try
            {
                object obj = com.ExecuteScalar();
                ret = Convert.ToDouble(obj);
            }
            catch (Exception)
            {
                ret = 0;
            }
            com.Dispose();
            return ret;     
        }
        /// <summary>
        /// 检查规格名是否存在
        /// </summary>
        /// <param name="materialname"></param>
        /// <param name="规格名称"></param>
        /// <returns></returns>
        public string CheckIfExistSpec(string materialname,string 规格名称,int specID = -1)
        {
            string sql = "";
            // A negative specID, the default, means a new spec, so any row with the same material
            // and name is a duplicate. When editing, the row's own 自动编码 is left out, so keeping
            // its current name is not flagged.
            if (specID < 0)
            {
               sql = "select count(*)  from 规格表 where 物品名称=@material AND 规格名称=@spec";
            }
            else
            {               
                sql = "select count(*)  from 规格表 where 物品名称=@material AND 规格名称=@spec AND 自动编码 <> " +specID;
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            com.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@material", OleDbType.Char); p1.Value = materialname;
            OleDbParameter p2 = new OleDbParameter("@spec", OleDbType.Char); p2.Value = 规格名称;
            com.Parameters.Add(p1);
            com.Parameters.Add(p2);
            // The count is cast straight to int. A positive count returns the message text, and an
            // empty string means the name is free.
            int value = (int)com.ExecuteScalar();
            com.Dispose();
            if (value > 0)
            {
                return "该规格名称已经存在!";
            }
            else
                return "";  
         }
        
        /// <summary>
        /// 检查规格名是否存在,添加助记码
        /// </summary>
        /// <param name="materialname"></param>
        /// <param name="规格名称"></param>
        /// <returns></returns>
        public string CheckIfExistSpecAlias(string materialname, string 规格名称, string 规格别名, int specID = -1)
        {
            string sql = "";
            // Same rule as CheckIfExistSpec: when specID is given, the spec being edited is left
            // out of the search.
            if (specID < 0)
            {
                sql = "select 助记编码  from 规格表 where 物品名称=@material AND 助记编码 = @alias  ";
            }
            else
            {
                sql = "select 助记编码  from 规格表 where 物品名称=@material AND 助记编码 = @alias AND 自动编码 <>" +specID;
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            com.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@material", OleDbType.Char); p1.Value = materialname;
            OleDbParameter p2 = new OleDbParameter("@alias", OleDbType.Char); p2.Value = 规格别名;
            com.Parameters.Add(p1);
            com.Parameters.Add(p2);
            OleDbDataReader reader = com.ExecuteReader();
            string 输出信息 = "";
            // Only the first matching row is read, and the message is set only if the stored code
            // equals 规格别名 exactly as a C# string. An empty return means no clash was found.
            if (reader.Read())
            {
                string alias1 = reader[0].ToString();
                if (alias1 == 规格别名)
                {
                    输出信息 = "规格编码已经存在!";
                }
            }
            reader.Close();
            com.Dispose();
            return 输出信息;      
        }
        /// <summary>
        /// 修改规格信息
        /// </summary>
        /// <param name="newSpec"></param>
        /// <returns></returns>
        public bool 规格修改入库(POJOMaterialSpec newSpec)
        {
            // Parameters bind by position, so the AddRange order below must match the order of the
            // placeholders here. The row is chosen by 自动编码 (newSpec.id), and 物品名称 is not changed
            // by this update.
            string cmdtxt = "update 规格表 Set 规格名称=@spec,件数单位=@unit1,数量单位=@unit2,系数=@coeff, 助记编码=@xalias, 小数点位数=@fractbits   where 自动编码=@id ";
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@spec", OleDbType.Char);p1.Value = newSpec.specname;
            OleDbParameter p2 = new OleDbParameter("@unit1", OleDbType.Char); p2.Value = newSpec.pieceunit;
            OleDbParameter p3 = new OleDbParameter("@unit2", OleDbType.Char); p3.Value = newSpec.numberunit;
            OleDbParameter p4 = new OleDbParameter("@coeff",OleDbType.Double); p4.Value = newSpec.coeff;
            OleDbParameter pxalias = new OleDbParameter("@xalias", OleDbType.Char); pxalias.Value = newSpec.alias;
            OleDbParameter pfractbits = new OleDbParameter("@fractbits", OleDbType.Double); pfractbits.Value = newSpec.coefffractbits;
            OleDbParameter pid = new OleDbParameter("@id",OleDbType.Integer); pid.Value = newSpec.id;
            com.Parameters.AddRange(new OleDbParameter[] { p1,p2,p3,p4,pxalias,pfractbits,pid });
            int i = com.ExecuteNonQuery();
            com.Dispose();
            // True only if at least one row was updated, so an id that matches no row returns
            // false.
            return i > 0;      
        }        
        /// <summary>
        /// 新规格输入入库
        /// </summary>
        /// <param name="newSpec"></param>
        /// <returns></returns>
        public bool 新规格入库(POJOMaterialSpec newSpec)
        {
            // The AddRange order must follow this column list, because the parameter names are not
            // used to match values.
            string cmdtxt = "Insert into 规格表(物品名称,规格名称,助记编码,件数单位,数量单位,系数,小数点位数) values(@material,@spec, @xalias,@pieceunit,@numunit,@coeff,@fractbits)";
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@material", OleDbType.Char); p1.Value = newSpec.materialname;
            OleDbParameter p2 = new OleDbParameter("@spec", OleDbType.Char); p2.Value = newSpec.specname;
            OleDbParameter pxalias = new OleDbParameter("@xalias", OleDbType.Char); pxalias.Value = newSpec.alias;
            OleDbParameter p3 = new OleDbParameter("@pieceunit", OleDbType.Char); p3.Value = newSpec.pieceunit;
            OleDbParameter p4 = new OleDbParameter("@numunit", OleDbType.Char);p4.Value = newSpec.numberunit;
            OleDbParameter p5 = new OleDbParameter("@coeff", OleDbType.Double);p5.Value = newSpec.coeff;
            OleDbParameter p6 = new OleDbParameter("@fractbits", OleDbType.Integer); p6.Value = newSpec.coefffractbits;
            com.Parameters.AddRange(new OleDbParameter[] { p1,p2,pxalias,p3,p4,p5,p6 });        
            int i = com.ExecuteNonQuery();
            com.Dispose();
            return i > 0;
        }
        /// <summary>
        /// 指定规格自动编码,删除该规格记录
        /// </summary>
        /// <param name="specID"></param>
        /// <returns></returns>
        public bool DeleteSpec(int specID)
        {
            // The integer id is written straight into the SQL text. A count of 0 means no spec had
            // that id, and the method returns false.
            string cmdtxt = "delete from 规格表 where 自动编码=" + specID;
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            int count = com.ExecuteNonQuery();
            com.Dispose();
            if (count <= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 加载库存表，按登记类型读取
        /// </summary>
        /// <returns></returns>
        public ArrayList 加载库存表(string 库存数据类型="购入")
        {
            ArrayList ar = new ArrayList();
            // This parameterized form serves the default "购入" and any type not handled below,
            // ordered newest first with 自动编号 breaking ties on the same date.
            string cmdtxt = "select * from 库存表  where  登记类型 =@billtype   order by 日期 desc,自动编号 desc ";
            bool 使用类型参数 = true;
            if (库存数据类型 == "购入")
            {
            }
            else if (库存数据类型 == "调入" || 库存数据类型 == "调出" || 库存数据类型 == "调拨")
            {
                // Any of the three transfer values loads both inbound and outbound transfer rows
                // together, whichever value was passed, and orders them by date only.
                cmdtxt = "select * from 库存表  where  ( 登记类型 ='调入'  OR 登记类型 ='调出' )  order by 日期 desc ";
                使用类型参数 = false;
            }
            else if (库存数据类型 == "报损")
            {
                cmdtxt = "select * from 库存表  where  ( 登记类型 ='报损')  order by 日期 desc ";
                使用类型参数 = false;
            }
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            if (使用类型参数)
            {
                // A null type is bound as an empty string, so it matches only rows whose type is
                // empty.
                OleDbParameter p1 = new OleDbParameter("@billtype", OleDbType.Char); p1.Value = 库存数据类型 ?? "";
                com.Parameters.Add(p1);
            }
            OleDbDataReader reader = com.ExecuteReader();
            while (reader.Read())
            {
                POJOStock line = new POJOStock();
                line.billtype = reader["登记类型"].ToString(); 
                // 自动编号 and 日期 are converted without a DBNull check, so a row with either empty
                // throws. The numeric columns below fall back to 0 and the text columns to "".
                line.id = Convert.ToInt32(reader["自动编号"]);
                // Every loaded line gets the same constant alias, not a value read from the row.
                line.alias = "XXXX";
                line.material = reader["物品名称"].ToString();
                line.spec = reader["规格名称"].ToString();  
                line.xdate = Convert.ToDateTime(reader["日期"]);
                line.pieces = reader["件数"] == System.DBNull.Value ? 0 : Convert.ToDouble(reader["件数"]);
                line.nums = reader["数量"] == System.DBNull.Value ? 0 : Convert.ToDouble(reader["数量"]);
                line.notes = reader["备注"] == System.DBNull.Value ? "" : reader["备注"].ToString();
                line.price = reader["单价"] == System.DBNull.Value ? 0 : Convert.ToDouble(reader["单价"]);
                line.customer = reader["客户名称"] == DBNull.Value ? "" : reader["客户名称"].ToString();
                line.piecesunit = reader["件数单位"] == DBNull.Value ? "" : reader["件数单位"].ToString();
                line.numsunit = reader["数量单位"] == DBNull.Value ? "" : reader["数量单位"].ToString();
                ar.Add(line);
            }
            reader.Close();
            com.Dispose();
            return ar;      
        }
        /// <summary>
        /// 删除选中记录,根据自动编码进行删除
        /// </summary>
        /// <returns></returns>
        public bool 删除购入材料登记记录(int 记录的自动编号)
        {
            // Deletes by record number alone, whatever the row's 登记类型. The result is true only if
            // a row was removed.
            string cmdtxt = "delete from 库存表 where 自动编号 = "+记录的自动编号; 
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            int count = com.ExecuteNonQuery();
            com.Dispose();
            return count > 0;      
        }
        /// <summary>
        /// 查询采购入库中助记符
        /// </summary>
        /// <returns></returns>
        public ArrayList 在用助记符检索()
        {
            // Joins specs to materials so that only codes of materials whose 使用标志 is True are
            // listed, each code once and sorted.
            string cmdtxt = "SELECT DISTINCT  规格表.助记编码 FROM 规格表, 物品表 WHERE 规格表.物品名称=物品表.物品名称 And 物品表.使用标志=True ORDER BY 规格表.助记编码 ";
            ArrayList ar = new ArrayList();
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            OleDbDataReader reader = com.ExecuteReader();
            while (reader.Read())
            {
                ar.Add(reader[0].ToString());
            }
            reader.Close();
            com.Dispose();
            return ar;      
        }
   
        /// <summary>
        /// 通用字段检索
        /// </summary>
        /// <returns></returns>
        public ArrayList 通用字段检索(string tableName, string fieldName)
        {
            // Table and field names are pasted into the SQL as given, so they must be valid Access
            // identifiers. It returns each distinct value of that one field as a string, in
            // ascending order.
            string cmdtxt = "select distinct " + fieldName+ " from " + tableName + " order by " + fieldName+"  asc ";
            ArrayList ar = new ArrayList();
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            OleDbDataReader reader = com.ExecuteReader();
            while (reader.Read())
            {
                ar.Add(reader[0].ToString());
            }
            reader.Close();
            com.Dispose();
            return ar;
        }
        /// <summary>
        /// 通过规格表自动编号查询助记符
        /// </summary>
        /// <returns></returns>
        public POJOMaterialSpec 检索规格By自动编号(int id)
        {
            // Returns null when no spec has this 自动编码. A missing 系数 becomes 1, and missing names
            // or units become "".
            string cmdtxt = "select * from 规格表  where 自动编码 = "+id+" "; 
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            OleDbDataReader reader = com.ExecuteReader();
            POJOMaterialSpec specline = null;
            if (reader.Read())
            {
                specline = new POJOMaterialSpec();
                specline.alias = reader["助记编码"].ToString();
                specline.coeff = reader["系数"] == DBNull.Value ? 1 : Convert.ToDouble(reader["系数"]);
                specline.id = Convert.ToInt32(reader["自动编码"]);
                specline.materialname =  reader["物品名称"].ToString() ;
                specline.specname = reader["规格名称"] == DBNull.Value ? "" : reader["规格名称"].ToString();
                specline.pieceunit =  reader["件数单位"] == DBNull.Value ? "" : reader["件数单位"].ToString() ;
                specline.numberunit =  reader["数量单位"] == DBNull.Value ? "" : reader["数量单位"].ToString() ;
            }
            reader.Close();
            com.Dispose();
            return specline;      
        }
        /// <summary>
        /// 通过规格表助记符查询助记符
        /// </summary>
        /// <returns></returns>
        public POJOMaterialSpec 检索规格By助记符(string alias)
        {
            // A null alias is bound as "". When several specs share a code, only the first row
            // read is used, and null is returned when none match.
            string cmdtxt = "select * from 规格表  where 助记编码 = @alias "; 
            OleDbCommand com = new OleDbCommand(cmdtxt, conn);
            com.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@alias", OleDbType.Char); p1.Value = alias ?? "";
            com.Parameters.Add(p1);
            OleDbDataReader reader = com.ExecuteReader();
            POJOMaterialSpec specline = null;
            if (reader.Read())
            {
                specline = new POJOMaterialSpec();
                // The alias is copied from the argument rather than read from the row.
                specline.alias = alias;
                specline.coeff = reader["系数"] == DBNull.Value ? 1 : Convert.ToDouble(reader["系数"]);
                specline.id = Convert.ToInt32(reader["自动编码"]);
                specline.materialname =  reader["物品名称"].ToString() ;
                specline.specname = reader["规格名称"] == DBNull.Value ? "" : reader["规格名称"].ToString();
                specline.pieceunit =  reader["件数单位"] == DBNull.Value ? "" : reader["件数单位"].ToString() ;
                specline.numberunit =  reader["数量单位"] == DBNull.Value ? "" : reader["数量单位"].ToString() ;
            }
            reader.Close();
            com.Dispose();
            return specline;      
        }
 
        //保存修改
        public bool 保存库存输入(ArrayList ar,bool 修改模式)
        {
            // 修改模式 chooses the path: false inserts every line as a new row, and true updates
            // existing rows by their id. Both paths run in one transaction and return false on
            // failure.
            if (修改模式 == false)
            {
                return 库存记录新增(ar);
            }
            else
            {
                return 库存记录修改(ar);          
            }       
        }
        /// <summary>
        /// 库存记录新增
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        private bool 库存记录新增(ArrayList ar)
        {
            // One transaction covers the whole list, so either every line is inserted or none is.
            // An empty list commits nothing and returns true.
            OleDbTransaction myTrans = conn.BeginTransaction();
            OleDbCommand com = new OleDbCommand();
            com.Connection = conn;
            com.Transaction = myTrans;
            string cmdtxt = " insert into 库存表(物品名称,规格名称,单价,日期, 件数, 数量, 备注, 登记类型, 数量单位, 件数单位, 客户名称)" +
                             "  values(@name,@spec, @price, @xdate, @pieces,@nums,@notes, @xtype,@nunit, @punit, @customer) ";
            com.CommandText = cmdtxt;
            com.CommandType = CommandType.Text;
            // The parameters are created once and reused for every line. Only their values change
            // in the loop, in the same order as the VALUES placeholders.
            OleDbParameter p1 = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter p2 = new OleDbParameter("@spec", OleDbType.Char);
            OleDbParameter p3 = new OleDbParameter("@price", OleDbType.Double);
            OleDbParameter p4 = new OleDbParameter("@xdate", OleDbType.DBDate);
            OleDbParameter p5 = new OleDbParameter("@pieces", OleDbType.Double);
            OleDbParameter p6 = new OleDbParameter("@nums", OleDbType.Double);
            OleDbParameter p7 = new OleDbParameter("@notes", OleDbType.Char);
            OleDbParameter p8 = new OleDbParameter("@xtype", OleDbType.Char);
            OleDbParameter p9 = new OleDbParameter("@nunit", OleDbType.Char);
            OleDbParameter p10 = new OleDbParameter("@punit", OleDbType.Char);
            OleDbParameter p11 = new OleDbParameter("@customer", OleDbType.Char);
          
            try
            {
                for (int i = 0; i < ar.Count; i++)
                {
                    // A list item that is not a POJOStock becomes null here, and the
                    // NullReferenceException that follows is caught below, which rolls back the
                    // batch.
                    POJOStock lineout = ar[i] as POJOStock;
                    com.Parameters.Clear();
                    p1.Value = lineout.material;
                    p2.Value = lineout.spec;
                    p3.Value = lineout.price;
                    p4.Value = lineout.xdate;
                    p5.Value = lineout.pieces;
                    p6.Value = lineout.nums;
                    p7.Value = lineout.notes;
                    p8.Value = lineout.billtype;
                    p9.Value = lineout.numsunit;
                    p10.Value = lineout.piecesunit;
                    p11.Value = lineout.customer;

                    
                    // Clearing first lets the same parameter objects be added again, because a
                    // parameter already in a collection cannot be added a second time.
                    com.Parameters.Clear();
                    com.Parameters.AddRange(new OleDbParameter[] { p1, p2, p3, p4, p5, p6, p7,p8, p9,p10,p11 });
                    int count = com.ExecuteNonQuery();
               
                    // An insert that affects no row rolls back every earlier line of the batch.
                    // Error is left unchanged in this case.
                    if (count <= 0)
                    {
                        myTrans.Rollback();
                        return false;
                    }
                }
                myTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The exception message is kept in Error for the caller, and the transaction is
                // rolled back so that no partial batch stays in the table.
                Error = ex.Message;
                myTrans.Rollback();
                return false;
            }
        }
        /// <summary>
        /// 库存记录修改
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        private bool 库存记录修改(ArrayList ar)
        {
            // Same all-or-nothing transaction as the insert path. Each line updates the row whose
            // 自动编号 equals its id.
            OleDbTransaction myTrans = conn.BeginTransaction();
            OleDbCommand com = new OleDbCommand();
            com.Connection = conn;
            com.Transaction = myTrans;
            string cmdtxt = "update 库存表 set 物品名称=@name, 规格名称=@spec, 单价 =@price, 日期=@xdate, 件数 = @pieces, 数量 = @nums, 备注 = @notes," +
                            " 登记类型 = @xtype, 数量单位 =@nunit, 件数单位 =@punit, 客户名称 =@customer " +
                            " where  自动编号= @id ";
            com.CommandText = cmdtxt;
            com.CommandType = CommandType.Text;
            OleDbParameter p1 = new OleDbParameter("@name", OleDbType.Char);
            OleDbParameter p2 = new OleDbParameter("@spec", OleDbType.Char);
            OleDbParameter p3 = new OleDbParameter("@price", OleDbType.Double);
            OleDbParameter p4 = new OleDbParameter("@xdate", OleDbType.DBDate);
            OleDbParameter p5 = new OleDbParameter("@pieces", OleDbType.Double);
            OleDbParameter p6 = new OleDbParameter("@nums", OleDbType.Double);
            OleDbParameter p7 = new OleDbParameter("@notes", OleDbType.Char);
            OleDbParameter p8 = new OleDbParameter("@xtype", OleDbType.Char);
            OleDbParameter p9 = new OleDbParameter("@nunit", OleDbType.Char);
            OleDbParameter p10 = new OleDbParameter("@punit", OleDbType.Char);
            OleDbParameter p11 = new OleDbParameter("@customer", OleDbType.Char);
            // @id comes last in both the SQL text and the parameter array, matching its place in
            // the WHERE clause.
            OleDbParameter p12 = new OleDbParameter("@id", OleDbType.Integer);

            try
            {
                for (int i = 0; i < ar.Count; i++)
                {
                    POJOStock lineout = ar[i] as POJOStock;
                    com.Parameters.Clear();
                    p1.Value = lineout.material;
                    p2.Value = lineout.spec;
                    p3.Value = lineout.price;
                    p4.Value = lineout.xdate;
                    p5.Value = lineout.pieces;
                    p6.Value = lineout.nums;
                    p7.Value = lineout.notes;
                    p8.Value = lineout.billtype;
                    p9.Value = lineout.numsunit;
                    p10.Value = lineout.piecesunit;
                    p11.Value = lineout.customer;
                    p12.Value = lineout.id;

                    com.Parameters.Clear();
                    com.Parameters.AddRange(new OleDbParameter[] { p1, p2, p3, p4, p5, p6, p7,p8, p9, p10, p11,p12 });
                    int count = com.ExecuteNonQuery();
                    // An id that matches no row counts as a failure. It sets Error and undoes
                    // every update made earlier in the batch.
                    if (count <= 0)
                    {
                        Error = "更新数据失败！";
                        myTrans.Rollback();
                        return false;
                    }
                }
                myTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                myTrans.Rollback();
                return false;
            }      
        }              
    }
}
