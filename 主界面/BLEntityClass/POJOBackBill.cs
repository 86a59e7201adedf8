/*
 * Holds one back-bill record as a plain set of values. Each public lower-case property reads and
 * writes its matching private field with no checks, conversion or change notification, so any
 * value is stored exactly as given, including negative amounts or null strings. The only logic
 * lies in the field initializers, which decide what a newly constructed object reports before
 * anything is assigned.
 */
using System;

namespace 主界面.BLEntityClass
{
    /// <summary>
    /// The fields form a main material line plus an ex_ group and an ex_pc_ group. Each property
    /// maps to exactly one field of the same name without the leading underscore.
    /// </summary>
    public class POJOBackBill
    {
        private int _id = 0;
        private int _sno = 0;
        /// <summary>
        /// A new bill starts with bill number "0000" and bill type 10 rather than empty or zero.
        /// Code that tests whether a bill is unset must therefore compare against these values.
        /// </summary>
        private string _billno = "0000";
        private int _billtype = 10;
        /// <summary>
        /// DateTime.Now is evaluated as each object is constructed. So backdate defaults to the
        /// moment that instance was created, not to a shared fixed time.
        /// </summary>
        private DateTime _backdate = DateTime.Now;
        private string _materialalias = "";
        private string _name = "";
        private string _materialtype = "";
        private double _pieces = 0;
        private string _pieceunit = "";
        private double _numbers = 0;
        private string _numberunit = "";
        private double _price = 0;
        private int _pricefractbits = 0;
        private int _coefffractbits = 0;
        private double _coeff = 0 ;
        private string _priceunit = "";
        private string _ex_type = "";
        private string _ex_name = "";
        /// <summary>
        /// This field and the other ex_ and ex_pc_ fields without initializers start at 0 for
        /// doubles and null for strings. Unlike name, note or the main units, their text properties
        /// return null until assigned.
        /// </summary>
        private double _ex_nums;
        private string _ex_numsunit;
        private double _ex_price;
        private string _ex_priceunit;
        private double _ex_cash = 0;
        private string _ex_pc_name;
        private string _ex_pc_type;
        private double _ex_pc_pieces;
        private string _ex_pc_piecesunit;
        private double _ex_pc_nums;
        private string _ex_pc_numsunit;
        private double _ex_pc_cash = 0;
        private string _note = "";
        private bool _pc_flag = false;

        public int id { get { return _id; } set { _id = value; } }
        public int sno { get { return _sno; } set { _sno = value; } }
        public string billno { get { return _billno; } set { _billno = value; } }
        public int billtype { get { return _billtype; } set { _billtype = value; } }
        public DateTime backdate { get { return _backdate; } set { _backdate = value; } }
        public string materialalias { get { return _materialalias; } set { _materialalias = value; } }
        public string name { get { return _name; } set { _name = value; } }
        public string materialtype { get { return _materialtype; } set { _materialtype = value; } }
        public double pieces { get { return _pieces; } set { _pieces = value; } }
        public string pieceunit { get { return _pieceunit; } set { _pieceunit = value; } }
        public double numbers { get { return _numbers; } set { _numbers = value; } }
        public string numberunit { get { return _numberunit; } set { _numberunit = value; } }
        public double price { get { return _price; } set { _price = value; } }
        public int pricefractbits { get { return _pricefractbits; } set { _pricefractbits = value; } }
        public int coefffractbits { get { return _coefffractbits; } set { _coefffractbits = value; } }
        public double coeff { get { return _coeff; } set { _coeff = value; } }
        public string priceunit { get { return _priceunit; } set { _priceunit = value; } }
        public string ex_type { get { return _ex_type; } set { _ex_type = value; } }
        public string ex_name { get { return _ex_name; } set { _ex_name = value; } }
        public double ex_nums { get { return _ex_nums; } set { _ex_nums = value; } }
        public string ex_numsunit { get { return _ex_numsunit; } set { _ex_numsunit = value; } }
        public double ex_price { get { return _ex_price; } set { _ex_price = value; } }
        public string ex_priceunit { get { return _ex_priceunit; } set { _ex_priceunit = value; } }
        public double ex_cash { get { return _ex_cash; } set { _ex_cash = value; } }
        public string ex_pc_name { get { return _ex_pc_name; } set { _ex_pc_name = value; } }
        public string ex_pc_type { get { return _ex_pc_type; } set { _ex_pc_type = value; } }
        public double ex_pc_pieces { get { return _ex_pc_pieces; } set { _ex_pc_pieces = value; } }
        public string ex_pc_piecesunit { get { return _ex_pc_piecesunit; } set { _ex_pc_piecesunit = value; } }
        public double ex_pc_nums { get { return _ex_pc_nums; } set { _ex_pc_nums = value; } }
        public string ex_pc_numsunit { get { return _ex_pc_numsunit; } set { _ex_pc_numsunit = value; } }
        public double ex_pc_cash { get { return _ex_pc_cash; } set { _ex_pc_cash = value; } }
        public string note { get { return _note; } set { _note = value; } }
        public bool pc_flag { get { return _pc_flag; } set { _pc_flag = value; } }
    }
}
