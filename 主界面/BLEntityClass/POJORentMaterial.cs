/*
 * Holds one rental material's record as plain get/set properties over private fields. The
 * properties do no validation or conversion, so any value is stored as given, including a null
 * name or an end date earlier than the start date.
 */
using System;

namespace 主界面.BLEntityClass
{
    public class POJORentMaterial
    {
        private int _id;
        private int _sno;
        private string _name;
        private string _feeunit;
        private string _priceunit;
        /// <summary>
        /// Defaults to 0 when never set. It is not range-checked, so a negative count is kept
        /// unchanged.
        /// </summary>
        private int _pricefractbits;
        /// <summary>
        /// Until assigned, both dates hold DateTime.MinValue, the default for a DateTime field,
        /// rather than null.
        /// </summary>
        private DateTime _startdate;
        private DateTime _enddate;
        
        /// <summary>
        /// 值字段：租赁材料编号
        /// </summary>
        public int id { get => _id; set => _id = value; }

        /// <summary>
        /// 值字段：租赁材料序号
        /// </summary>
        public int sno { get => _sno; set => _sno = value; }

        /// <summary>
        /// 父表关联字段：租赁材料名称
        /// </summary>
        public string name { get => _name; set => _name = value; }

        /// <summary>
        /// 非主键字段：租赁材料收费单位长度
        /// </summary>
        public string feeunit { get => _feeunit; set => _feeunit = value; }

        /// <summary>
        /// 非主键字段：租赁材料价格单位
        /// </summary>
        public string priceunit { get => _priceunit; set => _priceunit = value; }

        /// <summary>
        /// 非主键字段：价格小数位
        /// </summary>
        public int pricefractbits { get => _pricefractbits; set => _pricefractbits = value; }

        /// <summary>
        /// 非主键字段：正常租期开始日期
        /// </summary>
        public DateTime startdate { get => _startdate; set => _startdate = value; }

        /// <summary>
        /// 非主键字段：正常租期结束日期
        /// </summary>
        public DateTime enddate { get => _enddate; set => _enddate = value; }
    }
}
