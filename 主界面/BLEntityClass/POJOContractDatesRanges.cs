using System;

namespace 主界面.BLEntityClass
{
    /// <summary>
    /// 合同报停日期: one agreed suspension period of a contract.
    /// </summary>
    public class POJOContractDatesRanges
    {
        public int sno;             //合同编号
        public DateTime start;      //起始日期
        public DateTime end;        //结束日期
        public bool isNewFlag;
        public bool isChanged;
    }
}
