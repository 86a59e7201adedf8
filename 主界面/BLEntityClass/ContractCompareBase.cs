/*
 * Carries the inputs for comparing two contracts: a date range, each side's customer, project
 * address and lease type, and the user's company contact details.
 */
namespace 主界面.BLEntityClass
{
    /// <summary>
    /// 合同比较基类
    /// </summary>
    public class ContractCompareBase
    {
        public string 日期起点;
        public string 日期终点;
        public string 客户名称1;
        public string 项目地址1;
        public string 租赁类型1;
        public string 客户名称2;
        public string 项目地址2;
        public string 租赁类型2;
        public string 用户_公司名称;
        public string 用户_联系人;
        public string 用户_电话;
    }
}
