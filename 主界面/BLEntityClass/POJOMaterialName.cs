/*
 * Holds one material-name record: an id, names, a rent unit and two flags.
 */
namespace 主界面.BLEntityClass
{
    class POJOMaterialName
    {
        public int id { get; set; }
        public string materialname;
        public string rentunit;
        public bool used;
        public bool byMonth;
    }
}
