namespace 主界面.BLEntityClass
{
    /// <summary>
    /// 合同附加费赔偿费约定: one agreed surcharge or compensation item of a contract.
    /// </summary>
    public class POJOContractFees
    {
        public int sno;             //合同编号, -1 for a template item
        public string feetype;      //费用类型: 附加费 or 赔偿费
        public string name;         //材料类别
        public string project;      //项目名称
        public string priceunit;    //费用单价, as text
        public string feeunit;      //费用单位
        public string projectunit;  //数量单位
        public bool isNewFlag;
        public bool isChanged;
    }
}
