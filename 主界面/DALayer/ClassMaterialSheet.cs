namespace 主界面.DALayer
{
    /// <summary>
    /// 分类明细: one row of the category → material → spec tree (procMaterialView).
    /// </summary>
    public class ClassMaterialSheet
    {
        /// <summary>
        /// The three key/name/icon triples describe the category, material and spec levels of the
        /// same row.
        /// </summary>
        public string CKey;         //分类编码
        public string category;     //分类名称
        public int CPicID;          //分类图标
        public string GKey;         //物品编码
        public string Group;        //物品名称
        public int GPicID;          //物品图标
        public string SKey;         //规格编码
        public string Spec;         //规格名称
        public int SPicID;          //规格图标
        public string PriceUnit;    //单价单位
        public string PackageUnit;  //件数单位
        public string NumberUnit;   //数量单位
        public double Factor;       //系数
    }
}
