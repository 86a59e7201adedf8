namespace 主界面.BLEntityClass
{
    public class MateriaSumlItem
    {
        public int flag = 0;
        public string 客户名称 = "";
        public string 项目地址 = "";
        public int 合同编号 = 0;
        public string 租赁类型 = "";
        public string 单据号;
        public string 租还日期;
        public string 材料类别;
        public string 材料规格;
        public double 租借件数;
        public double 租借数量;
        public double 归还件数;
        public double 归还数量;
        public double 仍欠件数;
        public double 仍欠数量;
        public string 租还方式;
        public string 备注;

        /// <summary>
        /// True when receipt number, date, category and spec all match but the rent/return mode
        /// differs, pairing a rent entry with its return.
        /// </summary>
        public bool 四同比较(MateriaSumlItem msi)
        {
            return ((((this.单据号 == msi.单据号) && (this.租还日期 == msi.租还日期)) && (this.材料类别 == msi.材料类别)) && (this.材料规格 == msi.材料规格)) && (this.租还方式 != msi.租还方式);
        }

        /// <summary>
        /// Pairs items on the same contract and category with differing rent/return mode.
        /// </summary>
        public bool 同合同类别比较(MateriaSumlItem msi)
        {
            return ((this.合同编号 == msi.合同编号) && (this.材料类别 == msi.材料类别)) && (this.租还方式 != msi.租还方式);
        }

        /// <summary>
        /// Like the category check but matched by spec within the contract.
        /// </summary>
        public bool 同合同规格比较(MateriaSumlItem msi)
        {
            return ((this.合同编号 == msi.合同编号) && (this.材料规格 == msi.材料规格)) && (this.租还方式 != msi.租还方式);
        }

        /// <summary>
        /// Matches contract, date, category and spec with differing mode, narrower than the
        /// spec-only check. The category keeps rows with a placeholder spec (the category sections)
        /// from pairing across materials.
        /// </summary>
        public bool 同合同日期同规格比较(MateriaSumlItem msi)
        {
            return ((((this.合同编号 == msi.合同编号) && (this.租还日期 == msi.租还日期)) && (this.材料类别 == msi.材料类别)) && (this.材料规格 == msi.材料规格)) && (this.租还方式 != msi.租还方式);
        }
    }
}
