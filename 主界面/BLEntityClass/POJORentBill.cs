using System;

namespace 主界面.BLEntityClass
{
    /// <summary>
    /// 租赁账单: one line of a bill in 合同租赁账单.
    /// </summary>
    public class POJORentBill
    {
        public int id;              //序号
        public int sno;             //合同编号
        public string billno;       //账单编号
        public DateTime rentdate;   //租赁日期
        public string name;         //材料类别
        public string materialtype; //材料规格
        public string materialalias;//助记编码
        public double pieces;       //租借件数
        public string pieceunit;    //件数单位
        public double numbers;      //租借数量
        public string numberunit;   //数量单位
        public double price;        //租金单价
        public string priceunit;    //租金单位
        public int pricefractbits;  //租金单价小数位数
        public double coeff;        //系数
        public int coefffractbits;  //系数小数位数
        public double payedsecurity;//预付押金
        public double payedrent;    //已付租金
        public double payedtransport;//已付运费
        public string attachedproject;//附加费项目
        public double cash;         //附加费金额
        public string note;         //备注
        public int billtype = 10;   //账单类型

        /// <summary>
        /// 账单类型 as the reader and the stock adjustment name it; the same datum as billtype.
        /// </summary>
        public int fid
        {
            get { return billtype; }
            set { billtype = value; }
        }
    }
}
