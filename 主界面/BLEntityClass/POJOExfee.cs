namespace 主界面.BLEntityClass
{
    /// <summary>
    /// Plain record for one fee template item (附加费模板 or 赔偿费模板); its fields are public and start unset.
    /// </summary>
    public class POJOExfee
    {
        public POJOExfee()
        { }

        #region Model
        /// <summary>
        /// 项目编号
        /// </summary>
        public int 项目编号;
        /// <summary>
        /// 物品名称
        /// </summary>
        public string 物品名称;
        /// <summary>
        /// 项目名称
        /// </summary>
        public string 项目名称;
        /// <summary>
        /// 数量单位
        /// </summary>
        public string 数量单位;
        /// <summary>
        /// 费用单位
        /// </summary>
        public string 费用单位;
        #endregion Model
    }
}
