namespace 主界面
{
    namespace ExcelData
    {
        /// <summary>
        /// 导入表单行的类型; the numbers are the 账单类型 codes the lines are saved under.
        /// </summary>
        public enum CONST_DLG_SheetType
        {
            child未知 = 0,
            form材料租赁 = 10,
            form租赁附加费 = 31,
            form租赁损失费 = 32
        }
    }
}
