/*
 * Holds one material specification record: material and spec names, alias, units and numeric
 * settings.
 */
namespace 主界面.BLEntityClass
{
    public class POJOMaterialSpec
    {
        /// <summary>
        /// Only id is a property; the other members are public fields.
        /// </summary>
        public int id { get; set; }
        public string materialname;
        public string specname;
        public string alias;
        public string pieceunit;
        public string numberunit;
        public double coeff;
        public int coefffractbits = 0;
        public string 租金单位;
    }
}
