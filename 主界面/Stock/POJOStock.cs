/*
 * Holds one stock record as a plain data object. Each public property reads and writes only its
 * own private backing field, with no validation, conversion or side effects, so a value assigned
 * is returned unchanged. Properties share no state and need no order of calls.
 */
using System;

namespace 主界面.Stock
{
    /// <summary>
    /// A new instance has id and the double fields at 0, every string field null, and xdate at
    /// default(DateTime), so a caller must set each value it later reads.
    /// </summary>
    public class POJOStock
    {
        /// <summary>
        ///id号
        /// </summary>
        private int idValue;
        public int id
        {
            get { return this.idValue; }
            set { this.idValue = value; }
        }
        /// <summary>
        ///物料名称
        /// </summary>
        private string aliasValue;
        /// <summary>
        /// The @ prefix makes the property name the literal identifier alias, which is also a
        /// contextual keyword in C#; reflection and data binding see it as alias.
        /// </summary>
        public string @alias
        {
            get { return this.aliasValue; }
            set { this.aliasValue = value; }
        }

        /// <summary>
        ///物料编码
        /// </summary>
        private string materialValue;

        public string material
        {
            get { return this.materialValue; }
            set { this.materialValue = value; }
        }


        /// <summary>
        ///规格型号
        /// </summary>
        private string specValue;


        public string spec
        {
            get { return this.specValue; }
            set { this.specValue = value; }
        }

        /// <summary>
        ///日期
        /// </summary>
        private DateTime xdateValue;

        /// <summary>
        /// DateTime is a value type, so this can never be null; an unset date equals
        /// default(DateTime), not a missing value.
        /// </summary>
        public DateTime xdate
        {
            get { return this.xdateValue; }
            set { this.xdateValue = value; }
        }
        /// <summary>
        ///件数
        /// </summary>
        private double piecesValue;

        /// <summary>
        /// Stored as a double, so fractional and negative counts are accepted as given.
        /// </summary>
        public double pieces
        {
            get { return this.piecesValue; }
            set { this.piecesValue = value; }
        }
        /// <summary>
        ///单位
        /// </summary>

        private string piecesunitValue;



        /// <summary>
        /// Free text with no enforced link to pieces; the two are kept consistent only by whoever
        /// sets them.
        /// </summary>
        public string piecesunit
        {
            get { return this.piecesunitValue; }
            set { this.piecesunitValue = value; }
        }
        /// <summary>
        ///数量
        /// </summary>
        private double numsValue;


        /// <summary>
        /// Like pieces, any double is accepted, and nothing ties it to numsunit or price.
        /// </summary>
        public double nums
        {
            get { return this.numsValue; }
            set { this.numsValue = value; }
        }
        /// <summary>
        ///数量单位
        /// </summary>
        private string numsunitValue;


        public string numsunit
        {
            get { return this.numsunitValue; }
            set { this.numsunitValue = value; }
        }

        /// <summary>
        ///单据类型
        /// </summary>
        private string billtypeValue;

        public string billtype
        {
            get { return this.billtypeValue; }
            set { this.billtypeValue = value; }
        }
        /// <summary>
        ///备注
        /// </summary>
        private string notesValue;

        public string notes
        {
            get { return this.notesValue; }
            set { this.notesValue = value; }
        }
        /// <summary>
        ///单价
        /// </summary>
        private double priceValue;

        public double price
        {
            get { return this.priceValue; }
            set { this.priceValue = value; }
        }

        /// <summary>
        ///客户
        /// </summary>
        private string customerValue;

        /// <summary>
        /// Plain string with no lookup or check; null until assigned.
        /// </summary>
        public string customer
        {
            get { return this.customerValue; }
            set { this.customerValue = value; }
        }
    }
}
