using System;

namespace 主界面.BLEntityClass
{
    /// <summary>
    /// 合同: one row of table 合同.
    /// </summary>
    public class POJOContract
    {
        /// <summary>
        /// id is the row number. sno is the contract number, which the date ranges, fees and bills
        /// carry in their own sno field.
        /// </summary>
        public int id;              //序号
        public int sno;             //合同编号
        public string type;         //租赁类型: 租出 or 租入
        public DateTime date;       //签订日期
        public string name;         //客户名称
        public string address;      //项目地址
        public string call;         //联系人
        public string phone;        //联系电话
        public string calcmethod;   //计算方式
        public string moreback;     //多还处理
        public string rentmethod;   //租金方式
        public int rate;            //月付租金率, a percentage
        public DateTime end;        //终止日期
        public bool setstopdateflag;//约定报停日期
        public bool bStop;          //合同终止标志
    }
}
