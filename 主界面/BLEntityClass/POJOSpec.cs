/*
 * Holds one material specification record, each public property reading and writing its own
 * private field with no validation or conversion.
 */
namespace 主界面.BLEntityClass
{
    public class POJOSpec
    {
        private int autoCode; // 自动编码
        private string itemName; // 物品名称
        private string specName; // 规格名称
        private string mnemonic; // 助记符
        /// <summary>
        /// The coefficient is only stored here; nothing in this class multiplies by it or checks
        /// its range.
        /// </summary>
        private double coefficient; // 系数
        /// <summary>
        /// This count is not applied to any value in this class, so rounding to it happens wherever
        /// the properties are read.
        /// </summary>
        private int decimalPlaces; // 小数点位数
        private string quantityUnit; // 数量单位
        private string pieceUnit; // 件数单位
        private string otherInfo; // other

        /// <summary>
        /// Every property below is a plain pass-through, so assigning null to a string property
        /// stores null and reading it back returns null.
        /// </summary>
        public int 自动编码
        {
            get
            {
                return autoCode;
            }
            set
            {
                autoCode = value;
            }
        }

        public string 物品名称
        {
            get
            {
                return itemName;
            }
            set
            {
                itemName = value;
            }
        }

        public string 规格名称
        {
            get
            {
                return specName;
            }
            set
            {
                specName = value;
            }
        }

        public string 助记符
        {
            get
            {
                return mnemonic;
            }
            set
            {
                mnemonic = value;
            }
        }

        public double 系数
        {
            get
            {
                return coefficient;
            }
            set
            {
                coefficient = value;
            }
        }

        public int 小数点位数
        {
            get
            {
                return decimalPlaces;
            }
            set
            {
                decimalPlaces = value;
            }
        }

        public string 数量单位
        {
            get
            {
                return quantityUnit;
            }
            set
            {
                quantityUnit = value;
            }
        }

        public string 件数单位
        {
            get
            {
                return pieceUnit;
            }
            set
            {
                pieceUnit = value;
            }
        }

        /// <summary>
        /// This property keeps the lower-case name other while its backing field is otherInfo.
        /// </summary>
        public string other
        {
            get
            {
                return otherInfo;
            }
            set
            {
                otherInfo = value;
            }
        }
    }
}
