/*
 * Holds one imported spreadsheet line of rental data as strings, and classifies it as a rental,
 * surcharge or damage-fee form by which name fields are filled.
 */
namespace 主界面
{
    namespace ExcelData
    {
        public class SheetLine
        {
            public string 租还日期;
            public string 单据编号;
            public string 材料类别;
            public string 材料规格;
            public string 租借件数;
            public string 租借数量;
            public string 归还件数;
            public string 归还数量;
            public string 附加费项目名称;
            public string 附加费金额;
            public string 赔偿费项目名称;
            public string 赔偿费金额;
            /// <summary>
            /// The fields have no initializer, so an unset (null) field counts as non-empty here.
            /// Example: category and spec set with both fee names empty gives form材料租赁; any other
            /// mix gives child未知.
            /// </summary>
            public int 识别表单类型()
            {
                if ((材料类别 != "") && (材料规格 != "") && (附加费项目名称 == "") && (赔偿费项目名称 == ""))    return (int)CONST_DLG_SheetType.form材料租赁;
                if ((材料类别 == "") && (材料规格 == "") && (附加费项目名称 != "") && (赔偿费项目名称 == ""))    return (int)CONST_DLG_SheetType.form租赁附加费;
                if ((材料类别 == "") && (材料规格 == "") && (附加费项目名称 == "") && (赔偿费项目名称 != ""))    return (int)CONST_DLG_SheetType.form租赁损失费;
                return (int)CONST_DLG_SheetType.child未知;
            }
        }
    }
}
