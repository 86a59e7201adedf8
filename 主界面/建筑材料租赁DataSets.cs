namespace 主界面
{
    // The typed DataSets the report forms bind their designer data sources to. Each holds the one
    // table its BindingSource names; the forms load their data from Database at Load time, so these
    // tables stay empty.

    public class 建筑材料租赁DataSet5 : System.Data.DataSet
    {
        public 建筑材料租赁DataSet5()
        {
            Tables.Add("报表_材料租赁简明结算单I");
        }
    }

    public class 建筑材料租赁DataSet6 : System.Data.DataSet
    {
        public 建筑材料租赁DataSet6()
        {
            Tables.Add("报表_材料租赁汇总结算单I");
        }
    }

    public class 建筑材料租赁DataSet9 : System.Data.DataSet
    {
        public 建筑材料租赁DataSet9()
        {
            Tables.Add("报表_材料租还日期明细表_表十五");
        }
    }

    public class 建筑材料租赁DataSet10 : System.Data.DataSet
    {
        public 建筑材料租赁DataSet10()
        {
            Tables.Add("报表_材料租赁汇总统计表十");
        }
    }

    public class 建筑材料租赁DataSet20 : System.Data.DataSet
    {
        public 建筑材料租赁DataSet20()
        {
            Tables.Add("合同");
        }
    }

    namespace 建筑材料租赁DataSet5TableAdapters
    {
        public class 报表_材料租赁简明结算单ITableAdapter
        {
            public bool ClearBeforeFill { get; set; }
        }
    }

    namespace 建筑材料租赁DataSet6TableAdapters
    {
        public class 报表_材料租赁汇总结算单ITableAdapter
        {
            public bool ClearBeforeFill { get; set; }
        }
    }

    namespace 建筑材料租赁DataSet9TableAdapters
    {
        public class 报表_材料租还日期明细表_表十五TableAdapter
        {
            public bool ClearBeforeFill { get; set; }
        }
    }

    namespace 建筑材料租赁DataSet10TableAdapters
    {
        public class 报表_材料租赁汇总统计表十TableAdapter
        {
            public bool ClearBeforeFill { get; set; }
        }
    }

    namespace 建筑材料租赁DataSet20TableAdapters
    {
        public class 合同TableAdapter
        {
            public bool ClearBeforeFill { get; set; }
        }
    }
}
