namespace 主界面.BLEntityClass
{
    /// <summary>
    /// Plain record for one compensation charge item; its fields are public and start unset.
    /// </summary>
    class POJOCompensation
    {
        public POJOCompensation()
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
