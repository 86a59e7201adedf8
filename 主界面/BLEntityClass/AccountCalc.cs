/*
 * Computes the rent and related charges a lease contract has built up for each of its materials,
 * from a start point up to ExpirationDate, and sends the totals to report tables through the
 * Database object. Calc, or 取合同中相关的材料表 and 取合同的报停日期 followed by 材料租金计算 for each index, fetches the
 * material list and the contract's stop periods. MaterialCalc then turns each material's lease and
 * return records into the ledger 计算单 and prices it. That ledger goes through a fixed order of
 * steps: date adjustment, sorting, same-day merging, running balances, billing spans, price-period
 * splitting, stop-period cutting and multiplication. Per-material results pass through the shared
 * 当前材料_ fields into the Result_ totals, which the fee, payment and summary methods later read or
 * overwrite.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using 主界面.DALayer;

namespace 主界面.BLEntityClass
{
    /// <summary>
    /// Every step reads and rewrites instance fields such as 计算单, 计算区间的起点 and the 当前材料_ values. One
    /// instance therefore serves one contract, and its public methods are meant to be called one
    /// after another rather than interleaved.
    /// </summary>
    class AccountCalc
    {
        /// <summary>
        /// Orders LeaseMaterialVector objects by their original 租还日期, not by the adjusted date.
        /// Both arguments must be LeaseMaterialVector: anything else becomes null under the as
        /// cast, and the property access then throws.
        /// </summary>
        public class LeaseVectorComparer : System.Collections.IComparer
        {
            int System.Collections.IComparer.Compare(object x,	object y)
            {
                LeaseMaterialVector xx = x as LeaseMaterialVector;
                LeaseMaterialVector yy = y as LeaseMaterialVector;
                return System.DateTime.Compare(xx.租还日期, yy.租还日期);
            }
        }

        /// <summary>
        /// 费用计算类，输入起始日，结束日，辅助信息，计算方式等，输出租金，附赔费等
        /// </summary>
        #region 初始化
        public System.DateTime ExpirationDate;
        /// <summary>
        /// 输入自定义时间段标志
        /// </summary>
        public bool 按时间段计算;
        /// <summary>
        /// Used only as the last argument to the total-summary writer. It is separate from the
        /// private 按月计租, which is reloaded for each material.
        /// </summary>
        public bool 按月计算;
        /// <summary>
        /// A value of 1 selects the cumulative branch in 确定计算链, and every other value takes the
        /// deduction branch. 按计算方式调整起止日期 passes CalcMethod - 1 to HeadTailAdjust.
        /// </summary>
        public int CalcMethod;

        /// <summary>
        /// Grows by one material's rent at a time in Calc and 材料租金计算, and Calc费用总汇总 replaces it
        /// with the database's figure.
        /// </summary>
        public double Result_产生租金;
        /// <summary>
        /// Only Calc adds to this, so after a 材料租金计算 loop it stays 0 unless Calc费用总汇总 loads it.
        /// </summary>
        public double Result_产生原始租金;
        public double Result_产生附加费;
        public double Result_产生赔偿费;
        public double Result_预收押金;
        public double Result_已付租金;
        public double Result_已付运费;
        /// <summary>
        /// Set either by 合同中附加费用赔偿费用统计 from the other Result_ fields or by Calc费用总汇总 from the
        /// database.
        /// </summary>
        public double Result_实欠费用;

        public ArrayList DailyData;
        public double 起始日在用数量;
        public double 终止日在用数量;
        public int 总天数;
        public int 报停总天数;
        public int 归还发生次数;
        public int 价格变动次数;
        public int 报停区间数量;
        public int 价格区间数量;
        public int 租还区间数量;
        public int 总区间数量;

        public string 当前材料_材料类别;
        public string 当前材料_规格型号;
        /// <summary>
        /// The two quantities come from the database for the material over the window from 计算区间的起点
        /// to ExpirationDate, before MaterialCalc moves the start.
        /// </summary>
        public double 当前材料_租赁数量;
        public double 当前材料_归还数量;
        /// <summary>
        /// Set by 统计在用量 to the final running balance of the current material's ledger.
        /// </summary>
        public double 当前材料_在用数量;

        /// <summary>
        /// The parameterless constructor leaves both myDB and 合同 null, and every data method
        /// dereferences them. Only the four-argument constructor therefore yields an instance that
        /// can calculate.
        /// </summary>
        Database myDB = null;
        POJOContract 合同 = null;
        /// <summary>
        /// An empty string means the last material calculation succeeded. MaterialCalc puts a
        /// message here when the material has no usable records.
        /// </summary>
        public string Error = "";
        /// 起始计算点的多种设定，在计算租金的子程序中作为辅助参数
        /// mode=0,固定的起始点 2000-1-1
        /// mode=1,用户自定义的起始日期
        /// mode=2, 自动在查询期间查找最小起始日期，但不小于2000-1-1
        public DateTime 计算区间的起点 = new System.DateTime(2000, 1, 1);  
        /// <summary>
        /// Mode 1 keeps the caller's start in MaterialCalc. Mode 2 makes the report writers take
        /// the first ledger row's original date as the start.
        /// </summary>
        public int StartSetMode = 0;


        /// <summary>
        /// 下面是辅助计算数据，由用户设定，准备计入价格，以便增加强租金
        /// </summary>
        public Boolean Add_预付押金 = false;
        /// <summary>
        /// The three Add_ flags decide which payments 合同中附加费用赔偿费用统计 subtracts from the amount owed,
        /// and they are passed on to every report writer.
        /// </summary>
        public Boolean Add_已付租金 = false;
        public Boolean Add_已付运费 = false;
        /// <summary>
        /// 报表输出时要统计租金的辅助信息，用来描述报表抬头行的标题
        /// </summary>
        public Boolean Report_Gutter = false;
     

        /// <summary>
        /// 包含租出信息的材料单（租金期间内产生的某种材料按租借信息排序的数据）
        /// </summary>
        private ArrayList 租出材料单 = new ArrayList();
        /// <summary>
        /// 包含归还信息的材料单（租金期间内产生的某种材料按归还信息排序的数据）
        /// </summary>
        private ArrayList 归还材料单 = new ArrayList();
        /// <summary>
        /// 铺租信息链表
        /// </summary>
        public ArrayList 计算单 = new ArrayList();

        /// <summary>
        /// 单价信息链表, 当设定了报停和调价处理后，需要清理计算区间的包含项
        /// </summary>
        private Period[] 材料价格表 = null;

        /// <summary>
        /// 当设定了报停和调价处理后，需要清理计算区间的包含项
        /// </summary>
        private Period[] 报停日期表 = null;



        /// <summary>
        /// Filled by 取合同中相关的材料表 or Calc. 材料租金计算 and 保存当前材料租金计算结果_For表14 index into it, so it must
        /// be loaded first.
        /// </summary>
        ArrayList materials = null; //物资名称链表
        ArrayList specs = null;     //物资规格链表

        /// <summary>
        /// Holds the last sequence number handed out by 计算前数据合并, which equals the row count after
        /// its final renumbering.
        /// </summary>
        private int 最大序号 = 0;

        /// <summary>
        /// 计费时间单位，true 按月，false 按天
        /// </summary>
        private bool 按月计租 = false;
        /// <summary>
        /// 在指定的计算期内出现租还记录的次数，因有可能有对一的几率
        /// 这里填写的是按不同物资规格统计的数量
        /// </summary>
        private int 租还计次 = 0;

        /// <summary>
        /// 合同中的附加费或赔偿费发生次数
        /// </summary>
        private int 附赔计次 = 0;
        
        //以下数据用户报表中的统计
        public string 当前材料_数量单位 = "";
        /// <summary>
        /// These three, along with the decimal count below, are filled through out parameters by
        /// 填写报表_统计数据_表1 just before the report row is written.
        /// </summary>
        public double 当前材料_租金单价 = 0;
        public string 当前材料_单价单位 =""; //采取项公文格式 【元/吨，天】，【元/吨，月】
        public int 当前材料_系数小数点位数 = 0;
        #endregion

        /// <summary>
        /// Zeroes the results but leaves the database and contract unset, so the instance cannot
        /// run any query until those are assigned.
        /// </summary>
        public AccountCalc()
        {
            Result_产生租金 = 0;
            Result_产生原始租金 = 0;
            Result_产生附加费 = 0;
            Result_产生赔偿费 = 0;
            Result_预收押金 = 0;
            Result_已付租金 = 0;
            Result_已付运费 = 0;
            Result_实欠费用 = 0;
            按时间段计算 = false;
            租还计次 = 0;
            附赔计次 = 0;
        }

        /// <summary>
        /// 在界面输入计算条件，交给函数calc()检测并赋值
        /// </summary>
        /// <param name="db"></param>
        /// <param name="contract"></param>
        /// <param name="计算日期_终点"></param>
        /// <param name="累计法1倒扣法2"></param>
        /// <param name="四项辅助数据"></param>
        public AccountCalc(Database db, POJOContract contract, System.DateTime 计算日期_终点, int 累计法1倒扣法2, string 四项辅助数据)
        {
            // Stores the database, contract and end date, and keeps the method code unchanged, so
            // any value other than 1 is billed by deduction.
            myDB = db;
            合同 = contract;
            ExpirationDate = 计算日期_终点;
            按时间段计算 = false;
            CalcMethod = 累计法1倒扣法2;
            // The string must have at least four characters or the indexing throws. Each position
            // turns its flag on only for '1': "1010" turns on deposit and paid freight and leaves
            // paid rent and the gutter flag off.
            char[] s = 四项辅助数据.ToCharArray();
            Add_预付押金 = s[0] == '1';
            Add_已付租金 = s[1] == '1';
            Add_已付运费 = s[2] == '1';
            Report_Gutter = s[3] == '1';
            租还计次 = 0;
            附赔计次 = 0;
        }


        /// <summary>
        /// 租金规费的统计计算多采用自定义时间段进行计算，该方法是辅助的
        /// 辅助给calc方法赋值适当的标记项,变为从起点计算的规费统计（如一周，一旬规费）
        /// </summary>
        /// <param name="起点日期"></param>
        public void Set设置时间段计算标志(DateTime  起点日期)
        {
            // With this flag set, the material list, fee counts and summaries are limited to the
            // window from 起点日期 to ExpirationDate. MaterialCalc keeps this start unless it is on or
            // before its fixed floor date, and it carries earlier balances into the window.
            按时间段计算 = true;
            计算区间的起点 = 起点日期;
        }
        /// <summary>
        /// 取出合同中全部租还链条的物资，并统计出现的次数
        /// </summary>
        /// <returns></returns>
        public int 取合同中相关的材料表()
        {
            // Returns the number of materials and also records it in 租还计次. It must run before
            // 材料租金计算, whose index refers to this list.
            materials = null;
            if (!按时间段计算)
            {
                materials = myDB.get计算目录(合同.sno, ExpirationDate);
            }
            else
            {
                materials = myDB.get计算目录(合同.sno, ExpirationDate, 计算区间的起点);
            }

            if (materials.Count > 0)
            {
                租还计次 = materials.Count;
            }
            else
            {
                租还计次 = 0;
                return 0;
            }

            return 租还计次;
        }
        /// <summary>
        ///检测合同是否有报停
        ///注意，在材料租金计算函数中很多地方将会用到合同报停数据，须本函数先执行
        /// </summary>
        public void 取合同的报停日期()
        {
            // Must run before 材料租金计算, because MaterialCalc only cuts stop periods out of the
            // ledger when 报停日期表 is loaded. Without the contract flag, the table and the stop-day
            // counter are cleared.
            if (合同.setstopdateflag)
            {
                //取出合同的停租时间点集合
                报停日期表 = myDB.get报停时间点(合同.sno);
            }
            else
            {
                当前材料_报停天数 = 0;
                报停日期表 = null;
            }
        }

        /// <summary>
        /// 指定序号的材料计算租金数据项，该方法单纯用户与合同核查界面
        /// calc函数里的封装了该逻辑，加以改进形成本逻辑
        /// </summary>
        /// <param name="index">索引序号，由界面查询先前取出的传参</param>
        public bool 材料租金计算(int index)
        {
            // The index must lie within materials. Unlike Calc, this adds the rent only to
            // Result_产生租金, not to the original-rent total, and it writes no report rows.
            string materialName = materials[index].ToString();
            当前材料_材料类别 = materialName;
            当前材料_规格型号 = "";

            // Element 0 is the leased quantity and element 1 the returned quantity in the window.
            double[] 租还数量 = myDB.get指定材料_特点时间段_租还数量(合同.sno, materialName, 计算区间的起点, ExpirationDate);
            当前材料_租赁数量 = 租还数量[0];
            当前材料_归还数量 = 租还数量[1];
            当前材料_在用数量 = 0;
            当前材料_租金计算值 = 0;

            // The specification is set to "" just above, so the price table is requested for the
            // material without a specification, as in Calc.
            材料价格表 = myDB.get物品价格区间(合同.sno, 当前材料_材料类别, 当前材料_规格型号);
            按月计租 = myDB.get租金计算的时间单位(当前材料_材料类别);

            Error = "";
            //MaterialCalc moves 计算区间的起点 to the material's first record unless StartSetMode is 1 or it
            //settles by period, so the next material, and the fees after it, start again from the caller's start
            DateTime 起点 = 计算区间的起点;
            当前材料_租金计算值 = MaterialCalc(当前材料_材料类别);
            计算区间的起点 = 起点;

            if (Error == "")
            {
                // The rent is added again on each call, so calling twice for the same index counts
                // that material twice.
                Result_产生租金 += 当前材料_租金计算值;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 这个方法用于明细核查界面调用，得到合同的其他费用，按行要求填入传参，
        /// 但格式不同，需做一些转换工作，该方法顺便计算了实欠费用
        /// </summary>
        public void 合同中附加费用赔偿费用统计()
        {
            // The returned array holds, in order: extra charges, compensation, deposit received,
            // rent paid and freight paid.
            double[] 详情 = 合同附加费赔偿费统计();
            Result_产生附加费 = 详情[0];
            Result_产生赔偿费 = 详情[1];
            Result_预收押金 = 详情[2];
            Result_已付租金 = 详情[3];
            Result_已付运费 = 详情[4];
            // Uses whatever rent has been added up so far, so the materials must be calculated
            // first. Example: rent 1000 plus extra 50 plus compensation 20 gives 1070; with a
            // deposit of 200 and Add_预付押金 set, 870 is owed.
            Result_实欠费用 = Result_产生租金 + Result_产生附加费 + Result_产生赔偿费;
            if (Add_预付押金) Result_实欠费用 -= Result_预收押金;
            if (Add_已付租金) Result_实欠费用 -= Result_已付租金;
            if (Add_已付运费) Result_实欠费用 -= Result_已付运费;
        }



        /// <summary>
        /// 专用与合同前后对比函数，与Calc函数处理计算部分相同，但不做报表填表处理
        /// </summary>
        /// <param name="seq"></param>
        /// <returns></returns>
        public bool CalcFor合同对比(int seq){        
            // The result of 材料租金计算 is not checked, so every material is saved under seq, including
            // one whose calculation set Error and left a zero rent.
            取合同中相关的材料表();
            取合同的报停日期();
            for (int pos = 0; pos < materials.Count; pos++){                
                材料租金计算(pos);
                保存当前材料租金计算结果_For表14(seq,pos);
            }
            return true;
        }
        /// <summary>
        /// 围绕CalcFor合同对比函数使用
        /// </summary>
        /// <param name="seq"></param>
        /// <param name="index"></param>
        private void 保存当前材料租金计算结果_For表14(int seq,int index){
            // Stores the current material's quantities and rent under the comparison key seq, read
            // from the fields that 材料租金计算 has just filled.
            myDB.保存当前材料租金计算结果(
           seq,
            materials[index].ToString(),
            合同,
            当前材料_在用数量,
            当前材料_租赁数量,
            当前材料_归还数量,
            当前材料_租金计算值);

        }
        /// <summary>
        /// 主计算函数,多采用该函数，在合同对比函数中，提取其反射函数获得相同结果
        /// </summary>
        /// <returns></returns>
        public bool Calc()
        {
            //先取合同中的相关的材料清单,信息记录在 materials 数组中
            materials = null;
            // Repeats the material-list and stop-period loading of 取合同中相关的材料表 and 取合同的报停日期. A
            // contract with no materials returns true and leaves every result at zero.
            if (!按时间段计算)
            {
                materials = myDB.get计算目录(合同.sno, ExpirationDate);
            }
            else
            {
                materials = myDB.get计算目录(合同.sno, ExpirationDate, 计算区间的起点);
            }

            if (materials.Count > 0)
            {
                租还计次 = materials.Count;
            }
            else
            {
                租还计次 = 0;
                return true;
            }
            //setstopdateflag
            if (合同.setstopdateflag)
            {
                //取出合同的停租时间点集合
                报停日期表 = myDB.get报停时间点(合同.sno);
            }
            else
            {
                当前材料_报停天数 = 0;
                报停日期表 = null;
            }

            //循环拿每一种材料类型
            //MaterialCalc moves 计算区间的起点 to the material's first record unless StartSetMode is 1 or it
            //settles by period, so each material, and the payments and fees after Calc, start again from the
            //caller's start
            DateTime 起点 = 计算区间的起点;
            for (int i = 0; i < materials.Count; i++)
            {
                // Restores the caller's start for each material, because the previous material's
                // MaterialCalc may have moved it.
                计算区间的起点 = 起点;
                string materialName = materials[i].ToString();
                double[] 租还数量 = myDB.get指定材料_特点时间段_租还数量(合同.sno, materialName, 计算区间的起点, ExpirationDate);
                当前材料_租赁数量 = 租还数量[0];
                当前材料_归还数量 = 租还数量[1];
                当前材料_在用数量 = 0;
                当前材料_租金计算值 = 0;
                当前材料_前期结余 = 0;


                材料价格表 = myDB.get物品价格区间(合同.sno, materialName,"");
                按月计租 = myDB.get租金计算的时间单位(materialName);

                Error = "";
                //进入计算业务计算当前材料的租金，materialName是外部循环租还链条的名称
                当前材料_租金计算值 = MaterialCalc(materialName);
                // The first material that fails ends the whole calculation. Materials before it
                // have already been added to the totals and written to the reports.
                if (Error != "")
                {
                    return false;
                }
                //合计当前租赁材料的租金
                Result_产生租金 += 当前材料_租金计算值;
                Result_产生原始租金 += 当前材料_租金计算值;
                // Writes this material's report rows while 计算单 and the 当前材料_ fields still describe
                // it, before the next pass overwrites them.
                填写输出表(materialName);
            }
            计算区间的起点 = 起点;

            return true;
        }



        /// <summary>
        /// When null, Calc writes no report rows. Otherwise each name that matches a case in 填写输出表
        /// is filled, in array order.
        /// </summary>
        public string[] 报表用输出表集 = null;
        public string[] 汇总类数据表集 = null;
        /// <summary>
        /// 根据计算时区方式的不同，选择不同的明细类数据表进行填表计算
        /// 
        /// </summary>
        /// <param name="materialName"></param>
        private void 填写输出表(string materialName){
            if (报表用输出表集 == null)
                return;

            string tableName = "";
            // Names without a case are ignored, and a name listed twice is written twice.
            for (int i = 0; i < 报表用输出表集.Length; i++){
                tableName = 报表用输出表集[i];
                switch (tableName){
                    case "报表_材料租赁汇总结算单I":
                        填写报表_统计数据_表1(materialName);
                        break;
                    case "报表_材料租赁简明结算单I":
                        填写报表_明细数据_明细表I(materialName);
                        break;
                }
            }
        }
        /// <summary>
        /// 合同统计数据调整，目前只填写表1表2表3的子表IV
        /// </summary>
        /// <param name="表名称"></param>
        /// <param name="合同"></param>
        /// <param name="计算的时区方式"></param>
        /// <param name="累计法1Or倒扣法2"></param>
        /// <returns></returns>
        public bool 合同统计数据调整(string 表名称, POJOContract 合同, string 计算的时区方式,int 累计法1Or倒扣法2){
            填写报表_统计数据_表1表2表3_子表IV();

            return true;
        }
       
        /// <summary>
        /// 计算物资租金
        /// 采用setstopdateflag报停标志、报停时间点列表、租还列表参数去
        ///  出库和入库材料折算量列
        /// </summary>
        /// <param name="materialName">材料名称</param>
        /// <returns></returns>
        private double MaterialCalc(string materialName)
        {
            #region 初始化数据
            // The order of the steps below matters. Sorting uses the adjusted dates, merging
            // relies on same-day rows lying next to each other after the sort, and balances need
            // the merged rows. Billing spans need the final order, and price splitting has to come
            // before stop cutting and the final multiplication.
            Error = "";
            最大序号 = 0;
            //为了后面过程先获得租出和归还记录链条

            if (!采集合同租还数据(materialName))
            {
                Error = "数据采集失败!";
                return 0;
            }

            if (计算单.Count <= 0)
            {
                Error = "账单中没有【" + materialName + "】的租借归还数据。";
                return 0;
            }


            //按给定时间段计租特征
            if (!按时间段计算)
            {
                if (计算单.Count > 0)
                {
                    //计算起点的取值方式
                    //mode=0,固定的起始点 2000-1-1
                    //mode=1,用户自定义的起始日期
                    //mode=2, 
                }
                else
                {
                    计算区间的起点 = ExpirationDate;
                }
            }


            // The start moves to the first ledger row's original date, capped at ExpirationDate.
            // This happens unless mode 1 or the period flag keeps the caller's start, and a start
            // on or before the floor date is replaced in every case. Example: if the first record
            // is later than ExpirationDate, the start becomes ExpirationDate.
            if ((StartSetMode != 1 && !按时间段计算) || (计算区间的起点 <= new DateTime(2000, 1, 1)))
            {
                计算区间的起点 = ExpirationDate;
                if (计算单.Count > 0)
                {
                    LeaseMaterialVector ff = 计算单[0] as LeaseMaterialVector;
                    计算区间的起点 = ff.租还日期;
                    if (计算区间的起点 > ExpirationDate)
                    {
                        计算区间的起点 = ExpirationDate;
                    }
                }
            }

            //当前合同项下的N个同样资源对象的租金合计，
            //算完一个加一次,计费模式预处理，提供在计租算法中判断标志
            当前材料_计租天数 = 主界面.COMM.DateDiff.Diff(计算区间的起点, ExpirationDate, "天");
            if (当前材料_计租天数 < 0) 当前材料_计租天数 = 0;


            //取租金（租金链接<出库链条 + 入库链条>）按租金计算方式中的按天、按月的计算方式，
            //将租金记录归纳到整天、月区间块上。
            按计算方式调整起止日期();
            //调整后再排序
            按调整后的整起止日期重新排序();
            //计算运算处理前的数据合并
            计算前数据合并();
            //累计租金数据，从头(租出，减去归还)，用于累计的链条的计算
            统计在用量();
            当前材料_前期结余 = 0;
            if (按时间段计算)
            {
                // The balance of all records dated before the window start. 调整计算点 then replaces
                // those records with one opening lease row of that size.
                当前材料_前期结余 = 统计结余量(计算区间的起点);

                //StartDate之前的全部租出，－归还数据合计，再调整计费起始点
                调整计算点(计算区间的起点, 当前材料_前期结余);
            }


            确定计算链();

            //下面采用分段计费，然后算租金，每段租金累计的方式
            区间内单价变动处理();
            // Stop periods are cut only for daily rent. Monthly rent keeps whole months whatever
            // the contract's stop setting.
            当前材料_报停天数 = 0;
            if (!按月计租)
            {
                if (合同.setstopdateflag && 报停日期表 != null)
                {
                    报停日期处理();
                }
            }

            //带入计价链循环计算资源租金
            double 所求租金 = 租金值计算();
            // Rejoins only pieces created by the stop cutting, after their rent has already been
            // calculated.
            if (当前材料_报停天数 > 0)
            {
                按租还记录合并_取消计算单的报停行();
            }
            if (计算单.Count > 0)
            {
                // The first row carries the opening balance, so the report writers can read it
                // from the ledger.
                LeaseMaterialVector vector = 计算单[0] as LeaseMaterialVector;
                vector.前期结余量 = 当前材料_前期结余;
            }
            return 所求租金;
            #endregion
        }
        /// <summary>
        /// 按调整后的所用日期排序
        /// </summary>
        private void 按调整后的整起止日期重新排序()
        {
            // Selection sort by adjusted date at day precision. The strict < keeps the earliest
            // index on ties, so rows with the same day stay in their original order.
            if (计算单.Count <= 1) return;

            // The search starts above any date in the ledger, so the first row examined becomes
            // the current minimum.
            System.DateTime 最小日期 = new DateTime(2500, 1, 1);
            int 最小日期序号 = -1;
            ArrayList temp = new ArrayList();
            LeaseMaterialVector vector = null;
            LeaseMaterialVector vector1 = null;
            while (计算单.Count > 0)
            {
                最小日期 = new System.DateTime(2500, 1, 1);
                for (int i = 0; i < 计算单.Count; i++)
                {
                    vector = 计算单[i] as LeaseMaterialVector;

                    System.DateTime 调整日期 = Convert.ToDateTime(vector.租还日期_调整.ToString("yyyy-MM-dd"));
                    if (调整日期 < 最小日期)
                    {
                        最小日期序号 = i;
                        最小日期 = 调整日期;
                        vector1 = vector;
                    }
                }

                temp.Add(vector1);
                计算单.RemoveAt(最小日期序号);
            }

            计算单 = temp;
        }

        /// <summary>
        /// 比较可以作废，对于完全的报停，合并了租还记录后，在租还日期范围，该过程无法发现
        /// </summary>
        private int 按租还记录合并_取消计算单的报停行()
        {
            // Merges neighbouring rows that share a 计算序号 and a price, which is how pieces of one
            // row split by a stop period look. Pieces split by a price change keep different
            // prices and stay apart. After each merge the scan restarts from the top, and the
            // number of merges is returned.
            LeaseMaterialVector vector = null;
            int 上一行计算序号 = -1;
            int count = 0;
            System.DateTime 报停终点, 报停起点;
            bool 有合并 = true;
            int 报停天数 = 0;
            double 计算价格 = 0;
            while (有合并)
            {
                if (计算单.Count <= 1) return count;

                有合并 = false;

                vector = 计算单[0] as LeaseMaterialVector;
                上一行计算序号 = vector.计算序号;
                计算价格 = vector.参与计算价格;

                for (int i = 1; i < 计算单.Count; i++)
                {
                    vector = 计算单[i] as LeaseMaterialVector;

                    if (vector.计算序号 == 上一行计算序号 && 计算价格 == vector.参与计算价格)
                    {
                        LeaseMaterialVector vector1 = 计算单[i - 1] as LeaseMaterialVector;
                        // The gap between the first piece's end and the second piece's start is
                        // the stopped span. Example: a piece ending on day 10 and one starting on
                        // day 16 give DateDiff over days 11 to 15. The result replaces the row's
                        // stop days rather than adding to them.
                        报停起点 = vector1.结算日期_调整.AddDays(1);
                        报停终点 = vector.租还日期_调整.AddDays(-1);
                        报停天数 = 主界面.COMM.DateDiff.Diff(报停起点, 报停终点, "天");
                        vector1.报停天数 = 报停天数;
                        // The merged row spans both pieces and sums their days, months and rent.
                        vector1.结算日期_调整 = vector.结算日期_调整;                        
                        vector1.总天数 += vector.总天数;
                        vector1.总月数 += vector.总月数;
                        vector1.租金计算值 += vector.租金计算值;
                        计算单.RemoveAt(i);
                        count++;
                        有合并 = true;
                        break;
                    }

                    上一行计算序号 = vector.计算序号;
                    计算价格 = vector.参与计算价格;
                }
            }
            return count;
        }


        public double 当前材料_租金计算值 = 0;
        public int 当前材料_报停天数 = 0;
        public int 当前材料_计租天数 = 0;
        public double 当前材料_前期结余 = 0;
        /// <summary>
        /// 统计指定时间切点之前的各种资源的结余
        /// </summary>
        /// <param name="时间切点"></param>
        /// <returns></returns>
        private double 统计结余量(DateTime 时间切点)
        {
            // Relies on the ledger being in date order and stops at the first row dated on or
            // after the cut. Example: +100 and -30 before the cut, then +50, gives 70. If there
            // are no earlier rows it gives 0.
            LeaseMaterialVector vector = null;
            double 结余量 = 0.0;
            for (int i = 0; i < 计算单.Count; i++)
            {
                vector = (LeaseMaterialVector)计算单[i];
                if (vector.租还日期 < 时间切点)
                    结余量 = vector.累计数量;
                else
                    break;
            }
            return 结余量;
        }

        /// <summary>
        /// 按照新的起点，对链条进行处理
        /// </summary>
        /// <param name="新起点"></param>
        /// <param name="前期租出结余值"></param>
        private void 调整计算点(System.DateTime 新起点, double 前期租出结余值)
        {
            // Needs a non-empty ledger, which MaterialCalc guarantees. The first row is cloned so
            // the opening row keeps the material's descriptive fields, and its account number
            // "0000" tells it apart from real bills.
            ArrayList temp = new ArrayList();
            LeaseMaterialVector vector = null;

            vector = (计算单[0] as LeaseMaterialVector).clone();

            vector.租还方式 = "租出";
            vector.租还数量 = 前期租出结余值;
            vector.租还日期 = 新起点;
            vector.结算日期_调整 = 新起点;
            vector.租还日期_调整 = 新起点;
            vector.累计数量 = 前期租出结余值;
            vector.账单编号 = "0000";
            vector.参与计算量 = 前期租出结余值;
            vector.多还数量 = 0;

            temp.Add(vector);

            int index = 0;
            while (index < 计算单.Count)
            {
                vector = (LeaseMaterialVector)计算单[index];

                // Compares the original date, the same one 统计结余量 used, so every row already
                // counted in the balance is dropped. Later rows keep their running totals from the
                // full history.
                if (vector.租还日期 < 新起点)
                {
                    //新起点之前的数据已计入结余，不再保留
                }
                else
                {
                    temp.Add(vector);
                }
                index++;
            }

            计算单 = temp;
        }



        /// <summary>
        /// 出库和入库(包括多还的)计算前期的数据合并
        /// 倒扣法要加上多还的也要参与计算
        /// </summary>
        private int 计算前数据合并()
        {
            // First gives every row a sequence number from 1 to n. Rows that get merged away are
            // then marked with negative numbers, so the outer loop and the later deletion can
            // recognise them.
            int i = 0;
            LeaseMaterialVector vectorI, vectorII;
            int 合并的数量 = 0;
            bool find = false;
            bool exchange = false;
            //清楚序列中可能有的计算标记位，下面的过程相关
            for (i = 0; i < 计算单.Count; i++)
            {
                最大序号 = (i + 1);
                ((LeaseMaterialVector)计算单[i]).计算序号 = 最大序号;
            }
            for (i = 0; i < 计算单.Count - 1; i++)
            {
                vectorI = (LeaseMaterialVector)计算单[i];
                find = false;
                if (vectorI.计算序号 < 0) continue;
                exchange = false;
                for (int ii = i + 1; ii < 计算单.Count && (!find); ii++)
                {
                    vectorII = (LeaseMaterialVector)计算单[ii];
                    // The ledger is sorted, so the first row with a different adjusted date ends
                    // the run of same-day rows.
                    if (vectorII.租还日期_调整 != vectorI.租还日期_调整)
                    {
                        find = true; break;
                    }
                    else
                    {
                        #region 同一天的数据进行计数
                        if (vectorII.计算序号 < 0)
                        {
                            //已经合并的不再处理
                            continue;
                        }
                        else if (vectorII.租还方式 == vectorI.租还方式)
                        {
                            //发生了租出—租出合并处理
                            合并的数量++;
                            // Same direction adds and opposite direction subtracts, always into
                            // the first row of the day. Example: lease 100 and return 130 on one
                            // day give -30, which the flip below turns into a return of 30.
                            vectorI.租还数量 += vectorII.租还数量;
                            vectorII.计算序号 = -合并的数量;
                        }
                        else
                        {
                            //发生了租出—归还合并处理
                            exchange = true;
                            合并的数量++;
                            vectorI.租还数量 -= vectorII.租还数量;
                            vectorII.计算序号 = -合并的数量;
                        }
                        #endregion
                    }
                }
                if (exchange)
                {
                    //租出归还互相抵消
                    if (vectorI.租还数量 < 0)
                    {
                        //倒置发出和归还
                        vectorI.租还数量 = -vectorI.租还数量;
                        if (vectorI.租还方式 == "租出")
                        {
                            vectorI.租还方式 = "归还";
                        }
                        else
                        {
                            vectorI.租还方式 = "租出";
                        }
                    }
                }
            }


            //剔除计算标记过程中发现要被合并掉数据对象
            if (合并的数量 <= 0)
            {
                return 合并的数量;
            }

            #region 把合并部删除，从后向前删除
            // Deleting from the end keeps the indexes of rows not yet visited valid.
            for (i = 计算单.Count - 1; i >= 0; i--)
            {
                vectorI = (LeaseMaterialVector)计算单[i];
                if (vectorI.计算序号 < 0)
                {

                    计算单.RemoveAt(i);
                }
            }
            #endregion

            #region 按结束的数据合并，重设计算标记
            // Renumbering afterwards gives the surviving rows unbroken numbers from 1, which the
            // later steps and reports rely on.
            最大序号 = 0;
            for (i = 0; i < 计算单.Count; i++)
            {
                最大序号 = (i + 1);
                ((LeaseMaterialVector)计算单[i]).计算序号 = 最大序号;
            }
            #endregion



            return 合并的数量;
        }
        /// <summary>
        /// 计算合同的附加费、赔偿费，并取出时间期间内的运费和预付押金等5项数据
        ///     包括预付押金、已付运费这三项
        /// </summary>
        /// <returns></returns>
        private double[] 合同附加费赔偿费统计()
        {
            // Records how often charges occurred, in 附赔计次. The five amounts are summed from the
            // window start in period mode, or from the contract date otherwise.
            int n = 0;
            if (!按时间段计算)
            {
                n = myDB.get附赔次数(合同.sno, ExpirationDate);
            }
            else
            {
                n = myDB.get附赔次数(合同.sno, ExpirationDate, 计算区间的起点);
            }

            附赔计次 = n;
            return myDB.get统计合同附加费赔偿费运费小三费(合同.sno, 按时间段计算 ? 计算区间的起点 : 合同.date, ExpirationDate);
        }
        /// <summary>
        /// 根据合同编号、计价日期，查出该合同下期间（计价日期前）的该物资全部租还记录
        /// </summary>
        /// <returns>数据集表， ArrayList返回，元素结构：LeaseMaterialVector</returns>
        private bool 采集合同租还数据(string materialName)
        {
            //取出该合同下指定物资在计价日期前的租出和归还记录，合并为计价材料的链条
            计算单 = myDB.get合同期间内租还材料单(合同,ExpirationDate, materialName);
            // Replaces any previous material's ledger with this material's lease and return
            // records up to ExpirationDate.
            return true;
        }
        /// <summary>
        /// 计算以天、月方式为单位的计价
        /// </summary>
        private void 按计算方式调整起止日期()
        {
            //按 四种算法分类 处理
            //"0 前后整天"==mode==这种选择有计费周期不成立的问题，需排除
            //"1 入库日整月，出库日整月"==mode==这种选择有一次起，按起帐月算的现象
            //"2 入库周整月（末尾没有周的剩余在计费），出库周整月（末尾没有周的剩余在计费）"==mode==这种选择有计费周期不成立的问题，需排除
            //"3 入库月整月，出库月整月"==mode

            string mode = 合同.calcmethod.Trim();
            // Only 租还日期_调整 is changed, and the original 租还日期 is kept for balances, carry-over and
            // reports.
            LeaseMaterialVector vector = null;
            for (int i = 0; i < 计算单.Count; i++)
            {
                vector = (LeaseMaterialVector)计算单[i];


                #region 按月计租，合同中的计算方法无意义
                if (按月计租)
                {
                    vector.租还日期_调整 = vector.租还日期;
                    if (vector.租还方式 == "租出")
                    {                        
                        // Monthly rent bills whole months at both ends. A lease is moved back to
                        // the first day of its month, and a return is moved to the first day of
                        // the next month, so the month of a return is still billed.
                        vector.租还日期_调整 = new System.DateTime(vector.租还日期.Year, vector.租还日期.Month, 1);

                    }
                    else
                    {
                        vector.租还日期_调整 = new System.DateTime(vector.租还日期.Year, vector.租还日期.Month, 1).AddMonths(1);

                    }
                }
                #endregion

                #region 按天计租，合同中的多种计租方法结合合同类型，得到调整指标
                else
                {
                    //CalcMethod=1累计法=1, CalcMethod=2倒扣法=2 ，其他值默认按倒扣法
                    int 调整天数 = HeadTailAdjust.getAdjustValue(mode, CalcMethod - 1, 合同.type, vector.租还方式);
                    if (调整天数 != 0)
                    {
                        vector.租还日期_调整 = vector.租还日期.AddDays(调整天数);
                    }
                    else
                    {
                        vector.租还日期_调整 = vector.租还日期;
                    }
                }
                #endregion
            }
        }


        /// <summary>
        /// 计算指定材料在合同期间内的在用量
        /// </summary>
        /// <returns></returns>
        private void 统计在用量()
        {
            // Leases add to the running balance and returns subtract. Example: +100 then -120
            // gives 累计数量 -20, and a 多还数量 of -20 marks the over-return.
            LeaseMaterialVector vector = null;
            double 在用量 = 0.0;
            for (int i = 0; i < 计算单.Count; i++)
            {
                vector = (LeaseMaterialVector)计算单[i];
                if (vector.租还方式 == "租出")
                {
                    在用量 += vector.租还数量;
                }
                else
                {
                    在用量 -= vector.租还数量;
                }
                vector.累计数量 = 在用量;
                if (在用量 < 0)
                {
                    vector.多还数量 = 在用量;
                }
                else
                {
                    vector.多还数量 = 0;
                }
            }

            当前材料_在用数量 = 在用量;
        }

        /// <summary>
        /// 计租处理前的最后一步，对数据链按计费方式初步确定计租区间，分倒扣法和累计法来计算
        /// 累计法下还要按多还的倒扣法进行特殊处理
        /// </summary>
        private void 确定计算链()
        {
            // Sets each row's billed quantity and the last day it is billed. The numbering here is
            // what the price and stop steps copy into their pieces.
            LeaseMaterialVector vector = null;
            for (int i = 0; i < 计算单.Count; i++)
            {
                vector = (LeaseMaterialVector)计算单[i];
                vector.计算序号 = i + 1;
                if (CalcMethod == 1)
                {
                    // Cumulative method: a row bills the running balance from its date until the
                    // day before the next row, and the last row runs to ExpirationDate. Example:
                    // lease 100 on day 1 and return 40 on day 11 give 100 for days 1 to 10, then
                    // 60 from day 11.
                    vector.参与计算量 = vector.累计数量;
                    // A balance below the small tolerance is an over-return. Under "多还不倒扣租金" it is
                    // billed as zero rather than earning a credit.
                    if (vector.累计数量 < -0.0001)
                    {
                        if (合同.moreback == "多还不倒扣租金")
                        {
                            vector.参与计算量 = 0;
                        }
                    }
                    if (i + 1 < 计算单.Count)
                    {
                        vector.结算日期_调整 = (计算单[i + 1] as LeaseMaterialVector).租还日期_调整;
                        vector.结算日期_调整 = vector.结算日期_调整.AddDays(-1);
                    }
                    else
                    {
                        vector.结算日期_调整 = ExpirationDate;
                    }
                }
                else
                {
                    //倒扣法时，每行都计算到结束日期，归还行的计算数量取负值
                    vector.参与计算量 = vector.租还数量;
                    if (vector.租还方式 == "归还") vector.参与计算量 = -vector.参与计算量;
                    vector.结算日期_调整 = ExpirationDate;
                }
            }

            if (合同.moreback == "多还不倒扣租金")
            {
                if (CalcMethod != 1)
                {
                    倒扣法_多还不倒扣租金_多还数据的特殊处理();
                }
            }

        }

        /// <summary>
        /// 这方法只有在倒扣法下才使用，处理数据，将多还的时间段重新在剩余的时间区间分摊
        /// </summary>
        private void 倒扣法_多还不倒扣租金_多还数据的特殊处理()
        {
            //归还大于已发生的租金，有一段多还记录，则扣除对应的日期重新调整
            //这种情况下，倒扣法初步做的调整还有问题
            int n;
            // Finds the first run of over-returned rows and removes the span from the run's start
            // to the day before the next normal row from every row's billing, and from the ledger
            // end if the run is last. It then starts again on the rebuilt ledger until no row has
            // a 多还数量 below the tolerance.
            System.DateTime dt1, dt2;
            double 多还数量 = 0;
            LeaseMaterialVector vector;
            bool flag = true;
            while (flag)
            {
                flag = false;
                for (int k = 0; k < 计算单.Count; k++)
                {
                    vector = 计算单[k] as LeaseMaterialVector;
                    if (vector.多还数量 > -0.0001) continue;
                    //发现多还区间，对初步计费区间做具体的去掉多还租金的调整
                    n = k;
                    flag = true;
                    for (int j = k + 1; j < 计算单.Count; j++)
                    {
                        //寻找多还段的终止点
                        vector = 计算单[j] as LeaseMaterialVector;
                        if (vector.多还数量 < -0.0001)
                        {
                            n = j;
                        }
                        else
                        {
                            break;
                        }
                    }
                    dt1 = (计算单[k] as LeaseMaterialVector).租还日期_调整;
                    多还数量 = 0;
                    if (n + 1 < 计算单.Count)
                    {
                        dt2 = (计算单[n + 1] as LeaseMaterialVector).租还日期_调整.AddDays(-1);
                        多还数量 = (计算单[n + 1] as LeaseMaterialVector).多还数量;
                    }
                    else
                    {
                        dt2 = (计算单[n] as LeaseMaterialVector).结算日期_调整;
                        多还数量 = 0;
                    }
                    ArrayList ar = new ArrayList();
                    LeaseMaterialVector xx;
                    LeaseMaterialVector yy;

                    for (int i = 0; i < 计算单.Count; i++)
                    {
                        xx = 计算单[i] as LeaseMaterialVector;

                        // Rows that end before the span are kept. Rows that cross its start are
                        // cut the day before. A row that covers the whole span is split into a
                        // head and a cloned tail starting the day after it.
                        if (xx.结算日期_调整 < dt1)
                        {
                            ar.Add(xx);
                        }
                        else if (xx.租还日期_调整 < dt1 && xx.结算日期_调整 >= dt1 && xx.结算日期_调整 <= dt2)
                        {
                            xx.结算日期_调整 = dt1.AddDays(-1);
                            ar.Add(xx);
                        }
                        else if (xx.租还日期_调整 < dt1 && xx.结算日期_调整 > dt2)
                        {
                            yy = xx.clone();
                            xx.结算日期_调整 = dt1.AddDays(-1);
                            yy.租还日期_调整 = dt2.AddDays(1);
                            yy.多还数量 = 多还数量;
                            ar.Add(xx);
                            ar.Add(yy);
                        }
                        else if (xx.租还日期_调整 >= dt1 && xx.结算日期_调整 <= dt2)
                        {
                            //完全落在多还区间内的行去掉
                        }
                        else if (xx.租还日期_调整 >= dt1 && xx.租还日期_调整 <= dt2 && xx.结算日期_调整 > dt2)//多日-多日
                        {
                            // Rows that start inside the span are moved to the day after it and
                            // take the next normal row's 多还数量. That value is 0 when the run ends
                            // the ledger, so a moved row is not found again.
                            xx.租还日期_调整 = dt2.AddDays(1);
                            xx.多还数量 = 多还数量;
                            ar.Add(xx);
                        }
                        else if (xx.租还日期_调整 > dt2)//多日-多日
                        {
                            ar.Add(xx);
                        }
                        else ar.Add(xx);
                    }

                    计算单 = ar;
                    break; //计算单修改了，两次使用，本轮必须终止。
                }

            }
        }
        /// <summary>
        /// 处理合同期间内出现的单价重新设置问题
        /// </summary>
        private void 区间内单价变动处理()
        {
            //发生租价变动时，按材料价格表的区间重新划分租还链条，并为每段设置单价
            string mode = this.合同.rentmethod;

            // Expands each ledger row into one or more clones whose dates stay within one price
            // period, each with its own price. The clones keep the source row's 计算序号, which the
            // stop merging and the detail report later read.
            LeaseMaterialVector vector = null;
            ArrayList ar = new ArrayList();
            //租还链条循环
            for (int t = 0; t < 计算单.Count; t++)
            {
                vector = (LeaseMaterialVector)计算单[t];

                //以租还链条的时间区段-----起---止 
                System.DateTime begin = new System.DateTime(vector.租还日期_调整.Year, vector.租还日期_调整.Month, vector.租还日期_调整.Day);
                // Times are dropped so the comparisons with the price and stop periods work on
                // whole days.
                System.DateTime end = new System.DateTime(vector.结算日期_调整.Year, vector.结算日期_调整.Month, vector.结算日期_调整.Day);
                LeaseMaterialVector x = null;
                int posPrice = 0;
                while (begin <= end)
                {
                    x = vector.clone();

                    ar.Add(x);
                    // Without "分段设置", each row becomes one clone at the first listed price, or at
                    // 0 if there is no price table. Moving begin past end ends the loop, which in
                    // monthly mode relies on SetToNextMonth returning a date after end.
                    if (mode != "分段设置")
                    {
                        //不是分段设置时，只取价格表的第一个价格
                        if (材料价格表 == null || 材料价格表.Length<1)
                        {
                            x.租还价格 = 0;
                        }
                        else
                        {
                            posPrice = 0;
                            x.租还价格 = 材料价格表[posPrice].price;
                        }
                        if (!按月计租)
                        {
                            begin = end.AddDays(1);
                        }
                        else
                        {
                            begin = 主界面.COMM.DateDiff.SetToNextMonth(end, 1);
                        }

                    }
                    else
                    {
                        //租还链条起点在价格表中的定位
                        posPrice = 定位材料价格表(begin, end);
                        //调整链条的起止日期
                        if (posPrice < 0)
                        {
                            //价格表中不存在的区间，价格按0处理
                            x.租还价格 = 0;
                            if (!按月计租)
                            {
                                begin = end.AddDays(1);
                            }
                            else
                            {
                                begin = 主界面.COMM.DateDiff.SetToNextMonth(end, 1);
                            }

                        }
                        else
                        {
                            x.租还日期_调整 = new DateTime(begin.Year, begin.Month, begin.Day);
                            x.租还价格 = 材料价格表[posPrice].price;

                            //租还区间超出当前价格区间时，截断到价格区间的终点，剩余部分下一轮处理
                            if (end > 材料价格表[posPrice].end)
                            {
                                x.结算日期_调整 = 材料价格表[posPrice].end;
                                if (!按月计租)
                                {
                                    begin = 材料价格表[posPrice].end.AddDays(1);
                                }
                                else
                                {
                                    begin = 主界面.COMM.DateDiff.SetToNextMonth(材料价格表[posPrice].end, 1);
                                }
                            }
                            else
                            {
                                x.结算日期_调整 = end;
                                begin = end.AddDays(1);
                                if (!按月计租)
                                {
                                    begin = end.AddDays(1);
                                }
                                else
                                {
                                    begin = 主界面.COMM.DateDiff.SetToNextMonth(end, 1);
                                }
                            }
                        }
                    }
                }
            }
            计算单 = ar;
        }
        /// <summary>
        /// 定位租还链条的时间期在材料价格表中的位置
        /// 租还链要被材料价格所匹配
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private int 定位材料价格表(System.DateTime start, DateTime end)
        {
            // Returns the first period whose inclusive start and end contain start, or -1 if the
            // table is null, empty or has no match.
            if (材料价格表 != null && 材料价格表.Length > 0)
            {
                for (int posPrice = 0; posPrice < 材料价格表.Length; posPrice++)
                {
                    if (start >= 材料价格表[posPrice].start && start <= 材料价格表[posPrice].end)
                    {
                        return posPrice;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// 按合同的报停区间调整租还链条，报停区间内的天数不计租金
        /// </summary>
        private void 报停日期处理()
        {
            // After each change the scan restarts from the first row, because rows may have been
            // inserted or removed. The counter stops the whole process after 4000 row checks in
            // total.
            if (!合同.setstopdateflag) return;
            if (报停日期表 == null) return;
            LeaseMaterialVector vectorT;
            LeaseMaterialVector vector_new;
            int 报停区间序号 = 0;
            int 相交情形 = 0;
            bool 有改动 = true;
            int 本段报停天数 = 0;
            int rowcount = 0;
            for (; 有改动 && rowcount < 4000; )
            {
                有改动 = false;
                for (int i = 0; i < 计算单.Count && rowcount < 4000; i++)
                {
                    rowcount++;
                    vectorT = 计算单[i] as LeaseMaterialVector;
                    相交情形 = 包含报停日期检测(vectorT, ref 报停区间序号);
                    switch (相交情形)
                    {
                        // The stop period covers the row's start, so the row now begins the day
                        // after the stop ends and keeps the skipped days in 报停天数.
                        case 1:
                            有改动 = true;
                            本段报停天数 = 主界面.COMM.DateDiff.Diff(vectorT.租还日期_调整, 报停日期表[报停区间序号].end, "天");
                            当前材料_报停天数 += 本段报停天数;
                            vectorT.租还日期_调整 = 报停日期表[报停区间序号].end.AddDays(1);
                            vectorT.报停天数 += 本段报停天数;
                            break;
                        // The stop lies inside the row, so the row is cut the day before the stop,
                        // and a clone starting the day after the stop is inserted next to it. The
                        // clone is checked again against later stop periods on the next pass.
                        case 2:
                            //要对链表插入一行
                            有改动 = true;
                            本段报停天数 = 主界面.COMM.DateDiff.Diff(报停日期表[报停区间序号].start, 报停日期表[报停区间序号].end, "天");
                            当前材料_报停天数 += 本段报停天数;
                            vector_new = vectorT.clone();
                            vectorT.结算日期_调整 = 报停日期表[报停区间序号].start.AddDays(-1);
                            vectorT.报停天数 += 本段报停天数;
                            vector_new.租还日期_调整 = 报停日期表[报停区间序号].end.AddDays(1);
                            计算单.Insert(i + 1, vector_new);
                            break;
                        // The stop covers the row's end, so the row ends the day before the stop.
                        // This case leaves 有改动 unset, so the scan continues with the next row
                        // instead of restarting.
                        case 3:
                            本段报停天数 = 主界面.COMM.DateDiff.Diff(报停日期表[报停区间序号].start, vectorT.结算日期_调整, "天");
                            当前材料_报停天数 += 本段报停天数;
                            vectorT.结算日期_调整 = 报停日期表[报停区间序号].start.AddDays(-1);
                            vectorT.报停天数 += 本段报停天数;
                            break;
                        // The row lies wholly inside a stop period and is removed. Its stopped
                        // days go to the previous row, or to the next row if it was first, so the
                        // report total still shows them.
                        case 4:
                            本段报停天数 = 主界面.COMM.DateDiff.Diff(vectorT.租还日期_调整, vectorT.结算日期_调整, "天");
                            当前材料_报停天数 += 本段报停天数;
                            int pos = i - 1;
                            if (pos < 0)
                            {
                                pos = i + 1;
                                if (pos >= 计算单.Count) pos = -1;
                            }
                            if (pos >= 0 && pos < 计算单.Count)
                            {
                                LeaseMaterialVector xx = 计算单[pos] as LeaseMaterialVector;
                                xx.报停天数 += 本段报停天数;
                            }
                            else
                            {
                                //没有其他行可以挂靠该行
                            }
                            计算单.RemoveAt(i);
                            有改动 = true;
                            break;
                        case 5:
                            有改动 = false;
                            break;

                        case 0:
                            有改动 = false;
                            break;

                        default:
                            有改动 = false;
                            break;
                    }
                    if (有改动) break;
                }
            }
        }
        /// <summary>
        /// 检测租还链条的区间是否包含报停区间
        /// 0 没有交汇
        /// 1 报停区间覆盖租还区间的起点
        /// 2 报停区间在租还区间中间
        /// 3 报停区间覆盖租还区间的终点
        /// 4 租还区间完全在报停区间内
        /// 5 报停区间在租还区间之后，不应该继续检测了
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="pos">相交的报停区间序号</param>
        /// <returns></returns>
        private int 包含报停日期检测(LeaseMaterialVector vector, ref int pos)
        {
            // Walks the stop periods in table order and reports the first one that meets the row.
            // It returns 5 at the first period starting after the row ends, so the table has to be
            // ordered by start date.
            pos = 0;
            //检测租还链条的区间是否包含报停区间
            int j = 0;
            while (j < 报停日期表.Length)
            {
                pos = j;
                if (报停日期表[j].start > vector.结算日期_调整) return 5;
                if (报停日期表[j].end < vector.租还日期_调整)
                {
                    //没有交汇继续检测
                }
                else
                {
                    //发现相交情况

                    System.DateTime startJ, endJ;
                    System.DateTime start, end;
                    startJ = 报停日期表[j].start;
                    endJ = 报停日期表[j].end;
                    start = vector.租还日期_调整;
                    end = vector.结算日期_调整;


                    // Example for a row on days 5 to 20: a stop on 8 to 10 gives 2, on 1 to 7
                    // gives 1, on 18 to 25 gives 3, and on 1 to 30 gives 4.
                    if (start > endJ || end < startJ) return 0;
                    if (start >= startJ && end <= endJ) return 4;

                    if (start < startJ && end > endJ) return 2;
                    if (start == startJ && end > endJ) return 1;
                    if (end == startJ && start < startJ) return 3;
                    if (startJ <= start && endJ >= start && end > endJ) { pos = j; return 1; };
                    if (start < startJ && end > endJ) { pos = j; return 2; };
                    if (start < startJ && startJ <= end) { pos = j; return 3; };

                    if (start >= startJ && end <= endJ) { pos = j; return 4; };
                } j++;
            }
            return 0;
        }
        /// <summary>
        /// 采用合同的报停条件，调整了租还链条后，用该方法进行租金汇总数据处理
        /// </summary>
        /// <returns></returns>
        private double 租金值计算()
        {
            // Each row's rent is billed quantity times price times length. Example: 60 units at
            // 0.5 for 20 days gives 600. Under deduction, return rows have negative quantities, so
            // they subtract.
            double sum = 0.0;
            double 长度 = 0;
            double 区间价格 = 0;
            for (int i = 0; i < 计算单.Count; i++)
            {
                LeaseMaterialVector vector = 计算单[i] as LeaseMaterialVector;
                长度 = 区间长度(vector);
                区间价格 = vector.租还价格;
                // The length is truncated to a whole number, and in monthly mode the number of
                // months is what gets stored in 总天数.
                vector.总天数 = (int)长度;
                vector.参与计算价格 = 区间价格;

                double 数量 = vector.参与计算量;

                double ss = 数量 * 区间价格 * 长度;
                vector.租金计算值 = ss;
                sum += ss;
            }
            return sum;
        }
        /// <summary>
        /// 取计算的区间的长度，换算为天、月
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        private double 区间长度(LeaseMaterialVector vector)
        {
            string 材料规格 = vector.材料规格;
            string 材料名称 = vector.材料类别;

            // The length comes from DateDiff between the adjusted start and end, counted in months
            // when 按月计租 is set and in days otherwise.
            string 计算单位 = "天";
            if (按月计租) 计算单位 = "月";
            return 主界面.COMM.DateDiff.Diff(vector.租还日期_调整, vector.结算日期_调整, 计算单位);
        }








        public bool 填写报表_统计数据_表1表2表3_子表IV()
        {

            return true;
        }
        /// <summary>
        /// Must run right after MaterialCalc for the same material, because it reads the 当前材料_
        /// fields and, in mode 2, the first row of the current ledger.
        /// </summary>
        public bool 填写报表_统计数据_表1(string materialName)
        {
            //按报表1的要求，补充价格随时间变动的数据
            myDB.get指定合同_指定材料_租赁数据(合同.sno, materialName, out 当前材料_数量单位, out 当前材料_租金单价,out 当前材料_单价单位);
            当前材料_系数小数点位数 = myDB.get材料系数的小数点位数(materialName);

            DateTime startDate = 计算区间的起点;
            //如果是取最小计价时间，就不能够从计算目录租还链条取出数据了，应该从租还计算单的最小备份去取才对
            if (StartSetMode == 2)
            {
                startDate = 参与计算的最小起点时间();
            }
            //报表_统计数据_表1
            return myDB.报表_汇总统计数据_通用写入(
                "报表_材料租赁汇总结算单I",
                合同,
                startDate,
                ExpirationDate,
                materialName,
                当前材料_租赁数量,
                当前材料_归还数量,
                当前材料_在用数量,
                当前材料_数量单位,
                当前材料_租金单价,
                当前材料_单价单位,
                当前材料_计租天数,
                当前材料_报停天数,
                当前材料_租金计算值,
                当前材料_前期结余,
                当前材料_系数小数点位数,
                CalcMethod
                );
        }

        /// <summary>
        /// 填写表七参数，记录的其他附加费
        /// 
        /// </summary>
        public bool 填写报表_材料租赁月汇总_表七_1()
        {
            DateTime startDate = 计算区间的起点;
            //如果是取最小计价时间，就不能够从计算目录租还链条取出数据了，应该从租还计算单的最小备份去取才对
            if (StartSetMode == 2)
            {
                startDate = 参与计算的最小起点时间();
            }

            // Writes the original rent total, which Calc adds up or Calc费用总汇总 loads. Before either
            // runs it is 0.
            return myDB.报表_月汇总统计数据_写入表七_1(
                "",
                合同,
                Result_产生原始租金
                );
        }


    
        private DateTime 参与计算的最小起点时间()
        {
            // Returns the first ledger row's original date after all processing. In period mode
            // that is the opening row placed at the window start. With no ledger rows it falls
            // back to 计算区间的起点.
            if (计算单 != null)
            {
                if (计算单.Count > 0)
                {
                    LeaseMaterialVector vectorT = 计算单[0] as LeaseMaterialVector;
                    return vectorT.租还日期;
                }
            }
            return 计算区间的起点;
        }
        public bool 填写报表_明细数据_明细表I(string materialName)
        {
            DateTime startDate = 计算区间的起点;

            //如果是取最小计价时间，就不能够从计算目录租还链条取出数据了，应该从租还计算单的最小备份去取才对
            if (StartSetMode == 2)
            {
                startDate = 参与计算的最小起点时间();
            }

            bool ok = false;
            // The writer receives each row together with the previous row's 计算序号, and -9999 before
            // the first row. Pieces cut from one source row therefore arrive with matching
            // numbers.
            int 上一行计算序号 = -9999;
            for (int i = 0; i<计算单.Count;i++){
                LeaseMaterialVector xx = 计算单[i] as LeaseMaterialVector;


                //以计算单行数据为单位，累加填表
                ok = myDB.报表_明细数据单_单笔计算数据(
                "报表_材料租赁简明结算单I",
                合同,
                startDate,
                ExpirationDate,
                materialName,
                xx,
                CalcMethod,
                上一行计算序号
                );
                // Stops at the first row that fails to write. An empty ledger writes nothing and
                // returns false.
                if (!ok){
                    return false;
                }

                上一行计算序号 = xx.计算序号;
            }
            return ok;
        }

        /// <summary>
        /// Calc_已付费运算 对合同已付款中费用的分类统计，按月为时间单位，填写数据到核查功能页面中
        /// </summary>
        public bool Calc已付费运算()
        {
            // With none of the three payment flags set there is nothing to write, and the method
            // reports success.
            if (!Add_预付押金 && !Add_已付租金 && !Add_已付运费)
            {
                return true;
            }
            //预付款，已付租金，已付运费全部计算至 报表_材料租赁简明计算单II
            return myDB.报表_汇总统计数据_3项已付款(
                "报表_材料租赁简明计算单II",
                    合同,
                    计算区间的起点,
                    ExpirationDate,
                    Add_预付押金,
                    Add_已付租金,
                    Add_已付运费
                    );
        }
        /// <summary>
        /// Calc_附赔费运算 对合同规费发生中其他项与赔偿费的分类统计，按月为时间单位，填写数据到核查功能页面中
        /// </summary>
        public bool Calc附赔费运算()
        {
            // Sends the window and the three payment flags to the writer for the extra-charge and
            // compensation table.
            return myDB.报表_汇总统计数据_附赔费运算(
                "报表_材料租赁简明结算单III",
                               合同,
                               计算区间的起点,
                               ExpirationDate,
                               Add_预付押金,
                               Add_已付租金,
                               Add_已付运费
                               );
        }
        /// <summary>
        /// CalcTotal 租金总和与各项其他加合数据的计算统计
        /// </summary>
        public bool Calc费用总汇总()
        {

            double[] 算出的数据;
            bool result = myDB.报表_汇总统计数据_费用总汇总(
                "报表_材料租赁简明计算单IV",
                               合同,
                               计算区间的起点,
                               ExpirationDate,
                               Add_预付押金,
                               Add_已付租金,
                               Add_已付运费,
                               out 算出的数据,
                               按月计算
                               );
            if (result)
            {

                // On success the array's eight values replace every Result_ field: rent, extra,
                // compensation, deposit, paid rent, paid freight, amount owed and original rent.
                // On failure the fields keep their old values.
                Result_产生租金 = 算出的数据[0];
                Result_产生附加费 = 算出的数据[1];
                Result_产生赔偿费 = 算出的数据[2];
                Result_预收押金 = 算出的数据[3];
                Result_已付租金 = 算出的数据[4];
                Result_已付运费 = 算出的数据[5];
                Result_实欠费用 = 算出的数据[6];
                Result_产生原始租金 = 算出的数据[7];


            }
            return result;
        }
        /// <summary>
        /// 应付租金的计算
        /// </summary>
        public bool Calc应付租金运算()
        {
            // The rate is read as a percentage. Example: rent 2000 at rate 5 gives 2000 × 5 / 100
            // = 100.
            double yfzj = Result_产生租金 * 合同.rate / 100;

            return myDB.报表_汇总统计数据_应付租金运算(
                "报表_材料租赁月汇总_表七_1",
                               合同.rate,
                               yfzj
                               );
        }
    }
}
