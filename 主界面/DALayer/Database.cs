/*
 * Wraps one shared OLE DB connection behind a single Database instance and runs the application's
 * login, catalogue and numbering queries through it. getInstance opens the static connection on
 * first use and caches the instance, and CloseDatabase tears both down, so the next getInstance
 * reconnects. The catalogue methods work on three levels: categories (分类表), goods (物品表) and
 * specifications (规格表). Most inserts check for a duplicate name first. The category and
 * specification inserts then read the generated key back by name. Grid data goes into one shared
 * DataSet whose tables the Get/Load methods clear and refill, while the numbering methods derive
 * the next bill or contract number from the current maximum.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.OleDb;
using System.Data;
using 主界面;

namespace 主界面.DALayer
{
    public partial class Database
    {
        private String _error;

        public String Error
        {
            get { return _error; }
            set { _error = value; }
        }

        
        /// <summary>
        /// Private so instances come only from getInstance, which creates one only after the
        /// connection has opened.
        /// </summary>
        private Database()
        { }

        /// <summary>
        /// Returns the cached instance, or opens the static connection and then creates the
        /// instance. Returns null when the connection cannot be opened, so callers must check the
        /// result before use.
        /// </summary>
        public static Database getInstance()
        {
            if (_database != null)
            {
                return _database;
            }
            else
            {
                if (OpenDatabase())
                {
                    _database = new Database();
                    return _database;
                }
                else
                {
                    return null;
                }
            }
        }
        
        /// <summary>
        /// 打开数据库连接
        /// </summary>
        private static Boolean OpenDatabase()
        {
            try
            {
                conn = new OleDbConnection(Database.ConnectionString);
                conn.Open();
                // ServerVersion is read after Open because it is only available on an open
                // connection. The value is kept in the static AccessVersion.
                Database.AccessVersion = conn.ServerVersion;
                // A state other than Open after Open() returns counts as failure, the same as any
                // exception below.
                if (conn.State != ConnectionState.Open)
                {
                    return false;
                }

            }
            catch (DataException e)
            {
                // Errors go only to the console. The caller sees just false, and getInstance turns
                // that into null.
                Console.WriteLine("数据库的错误是1:" + e.Message);
                return false;
            }
            catch (Exception e)
            {
                 Console.WriteLine("数据库的错误是2:" + e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public static void CloseDatabase()
        {
            // Any exception during the close is swallowed, so this method never throws and callers
            // get no report of a failed close.
            try
            {

                // Close only when not already closed, then Dispose. Both steps are skipped when no
                // connection was ever opened.
                if (conn != null && conn.State != ConnectionState.Closed)  // 若数据库没有关闭
                {
                    conn.Close();
                }
                if (conn != null)
                {
                    conn.Dispose();
                }
                // Clearing both statics makes the next getInstance open a fresh connection and
                // build a new instance.
                conn = null;
                Database._database = null;
                GC.Collect();   // 强迫垃圾回收	
            }
            catch (Exception)
            { }

        }

        public String getConnectStirng()
        {
            return Database.ConnectionString;
        }
 
        /// <summary>
        /// 登陆验证
        /// </summary>
        /// <returns> 验证是否成功 </returns>
        public bool LoginValidate(string user, string pwd, ref int author)
        {
            // OLE DB binds parameters by position, not by name, so the two Add calls must stay in
            // the procedure's parameter order: user, then password.
            OleDbCommand cmd = new OleDbCommand("procLoginValidate", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            OleDbParameter para1 = new OleDbParameter("@user", System.Data.OleDb.OleDbType.Char);
            para1.Value = user;
            OleDbParameter para2 = new OleDbParameter("@pwd", System.Data.OleDb.OleDbType.Char);
            para2.Value = pwd;

            cmd.Parameters.Add(para1);
            cmd.Parameters.Add(para2);

            OleDbDataReader dr = cmd.ExecuteReader();
            bool bRead = false;
            if (dr.Read())
            {
                // 权限 is read as text and converted, so an empty or non-numeric value throws
                // FormatException. Only the first returned row is used.
                author = Convert.ToInt32(dr["权限"].ToString());
                bRead = true;
            }
            else
            {
                // author is set to 0 whenever no row matches, so a failed login never leaves the
                // caller's previous value in place.
                author = 0;
            }

            // ADO.NET allows one open reader per OleDbConnection, so the reader is closed here to
            // keep later commands on conn from failing.
            dr.Close();
            return bRead;
        }
        /// <summary>
        /// 获取登陆密码
        /// </summary>
        /// <returns> 密码</returns>
        public string GetLoginPassword(string User)
        {
            OleDbCommand cmd = new OleDbCommand("procGetUserPassword", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            OleDbParameter para1 = new OleDbParameter("@user", System.Data.OleDb.OleDbType.Char);
            para1.Value = User;
            cmd.Parameters.Add(para1);

            OleDbDataReader dr = cmd.ExecuteReader();

            // An unknown user yields an empty string, not null, so callers cannot tell it apart
            // from an empty stored password.
            string RetPwd = "";

            if (dr.Read())
            {
                RetPwd = dr["密码"].ToString();
            }

            dr.Close();
            return RetPwd;
         }
        /// <summary>
        /// 获取所有用户
        /// </summary>
        /// <returns> 用户名列表 </returns>
        public ArrayList GetAllUsers()
        {
            ArrayList ret = new ArrayList();

            OleDbCommand cmd = new OleDbCommand("procGetAllUsers", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            OleDbDataReader dr = cmd.ExecuteReader();

            if (dr == null)
            {
                return null;
            }


            String userName = "";
            // Names come back in the procedure's row order. An empty user table gives an empty
            // list.
            while (dr.Read())
            {
                userName = dr["用户名"].ToString();
                ret.Add(userName);
            }
            dr.Close();

            return ret;
        }

      

        /// <summary>
        /// 新增一个材料分类
        /// </summary>
        public Boolean AddNewCategory(String text, int index, out String CategoryKey)
        {
            //先判断名字的重复性
            string cmdText = "select count(*)  from 分类表 where 分类名称=@CategoryText";
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para1 = new OleDbParameter("@CategoryText", System.Data.OleDb.OleDbType.Char);
            para1.Value = text;
            cmd.Parameters.Add(para1);
            // Any existing category with exactly this name stops the insert. This also keeps the
            // name lookup below unambiguous.
            int result = (int)cmd.ExecuteScalar();
            cmd.Dispose();
            if (result > 0)
            {
                CategoryKey = "";
                return false;
            }
            //执行插入命令
            cmdText = "Insert into 分类表(分类名称,图标) values(@CategoryText,@ImageIndex)";
            cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para = new OleDbParameter("@CategoryText", System.Data.OleDb.OleDbType.Char);
            para.Value = text;
            OleDbParameter para2 = new OleDbParameter("@ImageIndex", System.Data.OleDb.OleDbType.Integer);
            para2.Value = index;
            cmd.Parameters.Add(para);
            cmd.Parameters.Add(para2);
            int retnum = cmd.ExecuteNonQuery();       //执行Insert语句 插入数据
            cmd.Dispose();
            // retnum is the affected-row count, and zero means nothing was inserted.
            if (retnum <= 0)
            {
                CategoryKey = "";
                return false;
            }

            // The generated 分类编码 is found by name, which relies on the duplicate check above
            // having kept category names unique.
            cmdText = "Select 分类编码 from 分类表 where 分类名称=@CategoryText";
            cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;

            para = new OleDbParameter("@CategoryText", System.Data.OleDb.OleDbType.Char);
            para.Value = text;

            cmd.Parameters.Add(para);

            //执行查询命令
            OleDbDataReader dr = cmd.ExecuteReader();
            bool bRet = false;
            if (dr.Read())
            {
                // The key is returned as text. DeleteCategory later converts such a key back with
                // Convert.ToInt32.
                CategoryKey = dr[0].ToString();
                bRet = true;
            }
            else
            {
                CategoryKey = "";
            }
            dr.Close();
            dr.Dispose();
            cmd.Dispose();
            return bRet;

        }

        /// <summary>
        /// Follows the same check-then-insert pattern as AddNewCategory, on 物品表. Instead of
        /// returning a key, it reports the outcome as a message in RetInfor.
        /// </summary>
        public bool AddNewGroup(string 材料类别, string 租金单位, bool 按月计租, out String RetInfor)
        {
            //先判断名字的重复性
            string cmdText = "select count(*)  from 物品表 where 物品名称=@MaterialName";
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para1 = new OleDbParameter("@MaterialName", System.Data.OleDb.OleDbType.Char);
            para1.Value = 材料类别;
            cmd.Parameters.Add(para1);
            int result = (int)cmd.ExecuteScalar();
            cmd.Dispose();
            if (result > 0)
            {
                RetInfor = "材料类别重复!";
                return false;
            }
            //执行插入命令
            cmdText = "Insert into 物品表(物品名称,租金单位,使用标志,按月计算) values(@Name,@Unit,@Used,@ByMonth)";
            cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para = new OleDbParameter("@Name", System.Data.OleDb.OleDbType.Char);
            para.Value = 材料类别;
            OleDbParameter para2 = new OleDbParameter("@Unit", System.Data.OleDb.OleDbType.Char);
            para2.Value = 租金单位;

            OleDbParameter para3 = new OleDbParameter("@Used", System.Data.OleDb.OleDbType.Boolean);
            para3.Value = true;  // 自动填写为使用状态

            OleDbParameter para4 = new OleDbParameter("@ByMonth", System.Data.OleDb.OleDbType.Boolean);
            para4.Value = 按月计租;


            // Added in the same order as the placeholders in the INSERT, because OLE DB binds by
            // position.
            cmd.Parameters.Add(para);
            cmd.Parameters.Add(para2);
            cmd.Parameters.Add(para3);
            cmd.Parameters.Add(para4);

            int retnum = cmd.ExecuteNonQuery();       //执行Insert语句 插入数据
            cmd.Dispose();
            if (retnum <= 0)
            {
                RetInfor = "数据库操作失败（可能在使用中）";
                return false;
            }
            RetInfor = "新增材料分类成功!";
            return true;
        }

        /// <summary>
        /// 初始化规格定义表格的控件
        /// </summary>
        public Boolean AddNewSpecTemp(string 材料类别)
        {
            // The spec grid is padded to 100 rows. A new table gets 100 blank rows; an existing
            // one gets only enough to reach 100, so 30 loaded rows gain 70. At 100 rows or more
            // the loop adds nothing.
            int rownum = 100;

            DataTable table = null;
            if (ds.Tables["规格管理表"] == null)
            {
                // this time is add
                table = new DataTable("规格管理表");

                ds.Tables.Add(table);
                // Columns follow GetSpecDS's SELECT list up to 修改, so the index-based writes in
                // the loop line up whichever method created the table.
                DataColumn column1 = new DataColumn("材料规格");
                DataColumn column2 = new DataColumn("材料编号");
                DataColumn column3 = new DataColumn("系数");
                DataColumn column4 = new DataColumn("件数单位");
                DataColumn column5 = new DataColumn("数量单位");
                DataColumn column6 = new DataColumn("修改");

                DataColumnCollection columns = table.Columns;
                columns.AddRange(new DataColumn[] { column1, column2, column3, column4, column5, column6 });
            }
            else
            {
                int used = ds.Tables["规格管理表"].Rows.Count;
                rownum = rownum - used;
                table = ds.Tables["规格管理表"];
            }

            // When GetSpecDS created the table, the columns after index 5 (删除, 自动编码) keep their
            // defaults in these padding rows.
            DataRow row = null;
            while (rownum > 0)
            {
                row = table.NewRow();
                row[0] = "";
                row[1] = "";
                row[2] = (float)0;
                row[3] = "";
                row[4] = "";
                // Index 5 is 修改, as in the table GetSpecDS fills.
                row[5] = true;

                table.Rows.Add(row);
                rownum--;
            }
            // Returns true in every case; there is no failure path.
            return true;
        }



        /// <summary>
        /// 新增一个材料规格
        /// </summary>
        /// <returns> True 新增成功, False 新增失败</returns>
        public Boolean AddNewSpec(string CKey, string GKey, out string SpecKey, string SText, int index, string PriceUnit, string PackageUnit, string NumberUnit, float Coeff)
        {
            //先判断名字的重复性
            string cmdText = "select count(*)  from 规格表 where 物品编码=@GroupKey AND 规格名称=@SpecText";
            // The duplicate check covers only one goods item, so the same spec name may exist
            // under a different 物品编码.
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para1 = new OleDbParameter("@GroupKey", System.Data.OleDb.OleDbType.Integer);
            // GKey must be numeric text. Otherwise Convert.ToInt32 throws FormatException before
            // any SQL runs.
            para1.Value = Convert.ToInt32(GKey);
            OleDbParameter para2 = new OleDbParameter("@SpecText", System.Data.OleDb.OleDbType.Char);
            para2.Value = SText;
            cmd.Parameters.Add(para1);
            cmd.Parameters.Add(para2);

            int result = (int)cmd.ExecuteScalar();
            cmd.Dispose();
            if (result > 0)
            {
                SpecKey = "";
                return false;
            }
            //执行插入命令
            cmdText = "Insert into 规格表(规格名称,图标,物品编码,单价单位,件数单位,数量单位,系数) values(@SpecText,@ImageIndex,@GroupKey,@PriceUnit,@PackageUnit,@NumberUnit,@Coeff)";
            cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;

            // Fresh parameter objects are built here because a parameter already held by one
            // command's collection cannot be added to another.
            para2 = new OleDbParameter("@SpecText", System.Data.OleDb.OleDbType.Char);
            para2.Value = SText;
            OleDbParameter para3 = new OleDbParameter("@ImageIndex", System.Data.OleDb.OleDbType.Integer);
            para3.Value = index;
            OleDbParameter para4 = new OleDbParameter("@GroupKey", System.Data.OleDb.OleDbType.Integer);
            para4.Value = Convert.ToInt32(GKey);
            OleDbParameter para5 = new OleDbParameter("@PriceUnit", System.Data.OleDb.OleDbType.Char);
            para5.Value = PriceUnit;
            OleDbParameter para6 = new OleDbParameter("@PackageUnit", System.Data.OleDb.OleDbType.Char);
            para6.Value = PackageUnit;
            OleDbParameter para7 = new OleDbParameter("@NumberUnit", System.Data.OleDb.OleDbType.Char);
            para7.Value = NumberUnit;
            // The float Coeff is bound as a Double, and widening float to double keeps its value
            // exactly.
            OleDbParameter para8 = new OleDbParameter("@Coeff", System.Data.OleDb.OleDbType.Double);
            para8.Value = Coeff;

            // The array order para2 to para8 matches the VALUES list position by position.
            cmd.Parameters.AddRange(new OleDbParameter[] { para2, para3, para4, para5, para6, para7, para8 });

            int retnum = cmd.ExecuteNonQuery();       //执行Insert语句 插入数据
            cmd.Dispose();
            if (retnum <= 0)
            {
                SpecKey = "";
                return false;
            }

            // The new 规格编码 is found by the same goods-plus-name pair that the duplicate check
            // guarded.
            cmdText = "Select 规格编码 from 规格表 where 物品编码=@GroupKey AND 规格名称=@SpecText";
            cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            para1 = new OleDbParameter("@GroupKey", System.Data.OleDb.OleDbType.Integer);
            para1.Value = Convert.ToInt32(GKey);
            para2 = new OleDbParameter("@SpecText", System.Data.OleDb.OleDbType.Char);
            para2.Value = SText;

            cmd.Parameters.Add(para1);
            cmd.Parameters.Add(para2);

            //执行查询命令
            OleDbDataReader dr = cmd.ExecuteReader();
            bool bRet = false;
            if (dr.Read())
            {
                SpecKey = dr[0].ToString();
                bRet = true;
            }
            else
            {
                SpecKey = "";
            }
            dr.Close();
            dr.Dispose();
            cmd.Dispose();

            return bRet;

        }

        /// <summary>
        /// Rewrites the editable fields of the 物品表 row whose 序号 equals id, the key column that
        /// GetMaterialDS returns. Unlike AddNewGroup, it makes no duplicate-name check before
        /// renaming. Returns true when a row was updated.
        /// </summary>
        public bool 修改规格定义(int id, string 材料类别, string 租金单位, bool 单价按月计, bool 使用状态)
        {
            //执行更新命令
            string cmdText = "update 物品表 Set 物品名称=@name, 租金单位 = @unit, 使用标志 = @flag, 按月计算 = @bymonth  where 序号=@id ";
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para = new OleDbParameter("@name", System.Data.OleDb.OleDbType.Char);
            para.Value = 材料类别;
            OleDbParameter para2 = new OleDbParameter("@unit", System.Data.OleDb.OleDbType.Char);
            para2.Value = 租金单位;

            OleDbParameter para3 = new OleDbParameter("@flag", System.Data.OleDb.OleDbType.Boolean);
            para3.Value = 使用状态;


            OleDbParameter para5 = new OleDbParameter("@bymonth", System.Data.OleDb.OleDbType.Boolean);
            para5.Value = 单价按月计;

            OleDbParameter para4 = new OleDbParameter("@id", System.Data.OleDb.OleDbType.Integer);
            para4.Value = id;

            // The variables are numbered out of order, but they are added as name, unit, flag,
            // bymonth, id, matching the SET and WHERE placeholders. OLE DB binds by position, so
            // this order must be kept.
            cmd.Parameters.Add(para);
            cmd.Parameters.Add(para2);
            cmd.Parameters.Add(para3);
            cmd.Parameters.Add(para5);
            cmd.Parameters.Add(para4);
            int retnum = cmd.ExecuteNonQuery();       //执行Update语句 更新数据
            cmd.Dispose();

            return (retnum > 0);
        }

        /// <summary>
        /// 更新 材料名称
        /// </summary>
        public bool UpdateGroup(string CategroyKey, string text, int index, string GroupKey)
        {
            //执行更新命令
            string cmdText = "update 物品表 Set 物品名称=@GroupText,图标 = @ImageIndex  where 物品编码=@GroupKey";
            // Changes the name and icon of the 物品表 row whose 物品编码 equals GroupKey. GroupKey must
            // parse as an integer.
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para1 = new OleDbParameter("@GroupText", System.Data.OleDb.OleDbType.Char);
            para1.Value = text;
            OleDbParameter para2 = new OleDbParameter("@ImageIndex", System.Data.OleDb.OleDbType.Integer);
            para2.Value = index;
            OleDbParameter para3 = new OleDbParameter("@GroupKey", System.Data.OleDb.OleDbType.Integer);
            para3.Value = Convert.ToInt32(GroupKey);


            cmd.Parameters.Add(para1);
            cmd.Parameters.Add(para2);
            cmd.Parameters.Add(para3);


            int retnum = cmd.ExecuteNonQuery();       //执行Update语句 更新数据
            cmd.Dispose();
            // False means no row had that key.
            return retnum > 0;
        }

        /// <summary>
        /// 更新 材料规格
        /// </summary>
        public bool UpdateSpec(string CKey, string GKey, string SpecKey, string SText, int index, string PriceUnit, string PackageUnit, string NumberUnit, float Coeff)
        {
            //执行更新命令
            string cmdText = "update 规格表 Set 规格名称=@SpecText,图标=@ImageIndex,单价单位=@PriceUnit,件数单位=@PackageUnit,数量单位=@NumberUnit,系数=@Coeff where 规格编码=@SpecKey";
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para = new OleDbParameter("@SpecText", System.Data.OleDb.OleDbType.Char);
            para.Value = SText;
            OleDbParameter para2 = new OleDbParameter("@ImageIndex", System.Data.OleDb.OleDbType.Integer);
            para2.Value = index;
            OleDbParameter para8 = new OleDbParameter("@SpecKey", System.Data.OleDb.OleDbType.Integer);
            para8.Value = Convert.ToInt32(SpecKey);
            OleDbParameter para4 = new OleDbParameter("@PriceUnit", System.Data.OleDb.OleDbType.Char);
            para4.Value = PriceUnit;
            OleDbParameter para5 = new OleDbParameter("@PackageUnit", System.Data.OleDb.OleDbType.Char);
            para5.Value = PackageUnit;
            OleDbParameter para6 = new OleDbParameter("@NumberUnit", System.Data.OleDb.OleDbType.Char);
            para6.Value = NumberUnit;
            OleDbParameter para7 = new OleDbParameter("@Coeff", System.Data.OleDb.OleDbType.Double);
            para7.Value = Coeff;

            // The order SpecText, ImageIndex, PriceUnit, PackageUnit, NumberUnit, Coeff, SpecKey
            // follows the SQL, with the WHERE key last. Reordering it would write values into the
            // wrong columns.
            cmd.Parameters.AddRange( new OleDbParameter[] {para, para2,para4,para5,para6,para7, para8});


            int retnum = cmd.ExecuteNonQuery();       //执行Update语句 更新数据
            cmd.Dispose();
            return retnum > 0;
        }

        /// <summary>
        /// 删除分类
        /// </summary>
        public Boolean DeleteCategory(String Key)
        {
            string cmdText = "delete from 分类表 where 分类编码=@Key";

            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para = new OleDbParameter("@Key", System.Data.OleDb.OleDbType.Integer);
            // Key must be numeric text, such as the key returned by AddNewCategory.
            para.Value = Convert.ToInt32(Key);
            cmd.Parameters.Add(para);
            int result = cmd.ExecuteNonQuery();
            cmd.Dispose();
            // Deleting a key that does not exist returns false rather than throwing.
            if (result <= 0)
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// 删除物品
        /// </summary>
        public Boolean DeleteGroup(String 材料类别)
        {
            // Matches by name rather than by key, so every 物品表 row with this name is removed. The
            // result is true when at least one row went.
            string cmdText = "delete from 物品表 where 物品名称=@Name";
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;

            OleDbParameter para = new OleDbParameter("@Name", System.Data.OleDb.OleDbType.Char);
            para.Value = 材料类别;
            cmd.Parameters.Add(para);

            int result = cmd.ExecuteNonQuery();
            cmd.Dispose();
            if (result <= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 删除材料
        /// </summary>
        public Boolean DeleteSpec(String Key)
        {
            string cmdText = "delete from 规格表 where 规格编码=@Key";

            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = System.Data.CommandType.Text;
            OleDbParameter para = new OleDbParameter("@Key", System.Data.OleDb.OleDbType.Integer);
            // Key must be numeric text, such as the key returned by AddNewSpec.
            para.Value = Convert.ToInt32(Key);
            cmd.Parameters.Add(para);
            int result = cmd.ExecuteNonQuery();
            cmd.Dispose();
            if (result <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取第二套分类明细
        /// </summary>
        public ArrayList GetAllMaterialSheet2()
        {
            ArrayList ret = new ArrayList();

            ClassMaterialSheet tagClassSheet = null;

            // Each row of procMaterialView becomes one ClassMaterialSheet. Each object is added to
            // the list before its fields are filled.
            OleDbCommand cmd = new OleDbCommand("procMaterialView", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            OleDbDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {

                tagClassSheet = new ClassMaterialSheet();

                ret.Add(tagClassSheet);

                tagClassSheet.CKey = dr["分类编码"].ToString();
                tagClassSheet.category = dr["分类名称"].ToString();
                // A category with no type or specification gives "" here, and its icons stay 0, as
                // in GetAllMaterialSheet.
                tagClassSheet.CPicID = Convert.ToInt32(dr["分类图标"].ToString());

                tagClassSheet.GKey = dr["物品编码"].ToString();
                tagClassSheet.Group = dr["物品名称"].ToString();
                // The icon is read only when the key is present, because Convert.ToInt32 of
                // DBNull's empty text would throw. The name fields simply read as empty strings.
                if (dr["物品编码"] != DBNull.Value) tagClassSheet.GPicID = Convert.ToInt32(dr["物品图标"].ToString());

                tagClassSheet.SKey = dr["规格编码"].ToString();
                tagClassSheet.Spec = dr["规格名称"].ToString();
                if (dr["规格编码"] != DBNull.Value) tagClassSheet.SPicID = Convert.ToInt32(dr["规格图标"].ToString());
                // Unlike GetAllMaterialSheet, this copies only 单价单位 among the unit fields and does
                // not read 系数.
                tagClassSheet.PriceUnit = dr["单价单位"].ToString();
            }

            dr.Close();
            dr.Dispose();
            cmd.Dispose();

            return ret;
        }




        /// <summary>
        /// Reads the same view as GetAllMaterialSheet2 but nests the checks. Group fields are
        /// filled only when 物品编码 is present, and spec fields only when 规格编码 is present as well.
        /// </summary>
        public ArrayList GetAllMaterialSheet()
        {
            ArrayList ret = new ArrayList();

            ClassMaterialSheet tagClassSheet = null;

 
            OleDbCommand cmd = new OleDbCommand("procMaterialView", conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            OleDbDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {

                tagClassSheet = new ClassMaterialSheet();

                ret.Add(tagClassSheet);

                tagClassSheet.CKey = dr["分类编码"].ToString();
                tagClassSheet.category = dr["分类名称"].ToString();
                tagClassSheet.CPicID = Convert.ToInt32(dr["分类图标"].ToString());

                // GKey is forced to "" for rows without a goods item. SKey is set to "" only
                // inside the group branch, so a row without a group leaves SKey untouched.
                tagClassSheet.GKey = "";

                if (dr["物品编码"] != DBNull.Value)
                {
                    tagClassSheet.GKey = dr["物品编码"].ToString();
                    tagClassSheet.Group = dr["物品名称"].ToString();
                    tagClassSheet.GPicID = Convert.ToInt32(dr["物品图标"].ToString());

                    tagClassSheet.SKey = "";
                    if (dr["规格编码"] != DBNull.Value)
                    {
                        tagClassSheet.SKey = dr["规格编码"].ToString();
                        tagClassSheet.Spec = dr["规格名称"].ToString();
                        tagClassSheet.SPicID = Convert.ToInt32(dr["规格图标"].ToString());
                        tagClassSheet.PriceUnit = dr["单价单位"].ToString();
                        tagClassSheet.PackageUnit = dr["件数单位"].ToString();
                        tagClassSheet.NumberUnit = dr["数量单位"].ToString();
                        tagClassSheet.Factor = Convert.ToDouble(dr["系数"]);
                    }
                }
            }

            dr.Close();
            dr.Dispose();
            cmd.Dispose();

            return ret;
        }

        public ArrayList GetAllMaterialSheet(bool bTest)
        {
            ArrayList ret = new ArrayList();

            return ret;
        }

        /// <summary>
        /// One DataSet is shared by every grid method. Its tables are looked up by name and reused
        /// across calls, so all callers see the same DataTable objects.
        /// </summary>
        private DataSet ds = new DataSet();

        /// <summary>
        /// The adapters are kept after Fill, and each call replaces its field with a new adapter.
        /// </summary>
        OleDbDataAdapter materialAdapter = null;
        OleDbDataAdapter specAdapter = null;
        OleDbDataAdapter patternAdapter = null;

        /// <summary>
        /// 获取物品分类列表的数据集
        /// </summary>
        public DataSet GetMaterialDS()
        {
            // Clearing first stops Fill from appending a second copy of the rows to the existing
            // table.
            if (ds.Tables["物品管理表"] != null)
            {
                ds.Tables["物品管理表"].Clear();
            }
            // 序号 is the row id that 修改规格定义 updates by. 使用标志 appears under the name 选择.
            string selcmd = "Select 使用标志 as 选择, 物品名称 as 材料类别, 租金单位,按月计算,序号 from 物品表 order by 物品名称";

            materialAdapter = new OleDbDataAdapter(selcmd, conn);

            materialAdapter.Fill(ds, "物品管理表");
            return ds;
        }

        /// <summary>
        /// 加载指定材料的规格列表dataset （正常流程使用）
        /// </summary>
        public DataSet GetSpecDS(string MaterialName)
        {
            // Cleared for the same reason as in GetMaterialDS, so rows from the previous material
            // do not stay in the grid.
            if (ds.Tables["规格管理表"] != null)
            {
                ds.Tables["规格管理表"].Clear();
            }

            // '修改' and '删除' are constant text columns in every row. 修改 sits at index 5, the index
            // AddNewSpecTemp writes.
            string selcmd = "Select 规格名称 as 材料规格, 助记编码 as 材料编号,系数, 件数单位, 数量单位, '修改' as 修改, '删除' as 删除, 自动编码 from 规格表 where 物品名称= @MaterialName order by 规格名称";
            OleDbCommand cmd = new OleDbCommand(selcmd, conn);
            OleDbParameter para = new OleDbParameter("@MaterialName", System.Data.OleDb.OleDbType.Char);
            // A null material name is bound as an empty string instead of a null value.
            para.Value = MaterialName ?? "";
            cmd.Parameters.Add(para);
            // The previous adapter is disposed before the new one replaces it.
            if (specAdapter != null)
            {
                specAdapter.Dispose();
            }
            specAdapter = new OleDbDataAdapter(cmd);

            specAdapter.Fill(ds, "规格管理表");

            return ds;
        }

        /// <summary>
        /// 套红模板明细获取（正常流程使用）
        /// </summary>
        public DataSet LoadPatternDS(string TableName)
        {
            // The DataSet table is named by the unmodified TableName, while the SQL uses the name
            // with square brackets removed. For example, "a]b" queries [ab] but fills
            // ds.Tables["a]b"].
            if (ds.Tables[TableName] != null)
            {
                ds.Tables[TableName].Clear();
            }

            string selcmd = "Select 物品名称 as 材料类别,项目名称,数量单位,费用单位, 项目编号 from [" + TableName.Replace("[", "").Replace("]", "") + "] order by 物品名称";
            patternAdapter = new OleDbDataAdapter(selcmd, conn);

            // Any table name passed here becomes a table in the shared ds, alongside 物品管理表 and
            // 规格管理表.
            patternAdapter.Fill(ds, TableName);

            return ds;
        }
        /// <summary>
        /// The next bill number is the current maximum 账单编号 plus one, zero-padded and cut to its
        /// last four digits. For a maximum of 41, 42 becomes "000042", which has length 6, so
        /// Substring(2, 4) gives "0042". A maximum of 9999 gives "000010000", so the result is
        /// "0000".
        /// </summary>
        public string get租赁单据缺省编号()
        {
            string selcmd = "Select max([账单编号]) from [合同租赁账单] ";

            // Returned unchanged when the table is empty or the maximum is not an integer. An
            // empty table gives DBNull from MAX, whose text is "".
            string RetKeyString = "0001";

            OleDbCommand cmd = new OleDbCommand(selcmd, conn);
            cmd.CommandType = System.Data.CommandType.Text;

            //执行查询命令
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr != null && dr.Read())
            {
                string StrKey = dr[0].ToString();
                int lastNo = 0;
                if (int.TryParse(StrKey, out lastNo))
                {
                    string NewKeyString = ("0000" + (lastNo + 1).ToString());
                    int start = NewKeyString.Length - 4;
                    RetKeyString = NewKeyString.Substring(start, 4);
                }
            }
            dr.Close();
            dr.Dispose();
            return RetKeyString;

        }
        /// <summary>
        /// Runs the same query on the same table 合同租赁账单 as get租赁单据缺省编号, so for the same data both
        /// return the same number.
        /// </summary>
        public string get归还单据缺省编号()
        {
            string selcmd = "Select max([账单编号]) from [合同租赁账单] ";

            string RetKeyString = "0001";

            OleDbCommand cmd = new OleDbCommand(selcmd, conn);
            cmd.CommandType = System.Data.CommandType.Text;

            //执行查询命令
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr != null && dr.Read())
            {
                string StrKey = dr[0].ToString();
                int lastNo =0;
                if (int.TryParse(StrKey, out lastNo))
                {
                    string NewKeyString = ("0000" + (lastNo + 1).ToString());
                    int start = NewKeyString.Length - 4;
                    RetKeyString = NewKeyString.Substring(start, 4);
                }
            }
            dr.Close();
            dr.Dispose();
            return RetKeyString;

        }
        /// <summary>
        /// 正常流程下  产生一个新的合同号
        /// </summary>
        public string GetNextContractSNO()
        {
            // The year is the prefix of every contract number, giving the form yyyynnnn.
            int year = DateTime.Now.Year;
            string RetKeyString = year.ToString();
            // Only numbers above yyyy0000 count, so each year's sequence starts again at yyyy0001.
            string selcmd = "Select max([合同编号]) from 合同 where 合同编号 >" + RetKeyString + "0000";

            OleDbCommand cmd = new OleDbCommand(selcmd, conn);
            cmd.CommandType = System.Data.CommandType.Text;

            //执行查询命令
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr != null && dr.Read())
            {

                string StrKey = "";
                if (dr[0] != null) StrKey = dr[0].ToString();
                // MAX over no matching rows gives DBNull, not null, so it passes the check above
                // and its empty text is caught here. The year's first number is then yyyy0000 + 1
                // = yyyy0001.
                if (StrKey == "") StrKey = RetKeyString + "0000";


                // A maximum of yyyy0017 gives yyyy0018. The eight-digit value fits in an int.
                int SNum = Convert.ToInt32(StrKey);
                SNum++;
                RetKeyString = SNum.ToString();

            }
            else
            {
                // Reached only when the reader has no row at all. It gives the same yyyy0001 as
                // the empty-maximum case.
                RetKeyString += "0001";
            }
            dr.Close();
            dr.Dispose();
            return RetKeyString;



        }


    }
}
