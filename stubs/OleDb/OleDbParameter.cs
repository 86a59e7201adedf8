// Stand-in for System.Data.OleDb (the Access/Jet engine) that hands the work on to SQLite.
// Parameters: Jet binds them by position, so their names only serve the collection's indexer.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    /// <summary>The OleDbType values the program uses (numbers as in System.Data.OleDb).</summary>
    public enum OleDbType
    {
        Double = 5,
        Currency = 6,
        Date = 7,
        Boolean = 11,
        Decimal = 14,
        Integer = 3,
        BigInt = 20,
        Char = 129,
        DBDate = 133,
        VarWChar = 202
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter()
        {
            OleDbType = OleDbType.VarWChar;
            ParameterName = "";
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, object value) : this()
        {
            ParameterName = name;
            Value = value;
        }

        public OleDbType OleDbType { get; set; }
        public override object Value { get; set; }
        public override string ParameterName { get; set; }
        /// <summary>
        /// Kept apart from OleDbType in this stub, so setting one leaves the other as it was; in
        /// System.Data.OleDb the two are linked, and setting either one changes both.
        /// </summary>
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }

        /// <summary>
        /// Empty here, so nothing is reset; the library's ResetDbType sets the type back to one
        /// inferred from Value.
        /// </summary>
        public override void ResetDbType()
        {
        }

        /// <summary>
        /// The value as SQLite stores it: dates as text in the one stored form (DBDate without the
        /// time), booleans as 1/0, whole numbers as integers, decimals as doubles.
        /// </summary>
        internal object SqliteValue()
        {
            object v = Value;
            if (v == null || v is DBNull)
            {
                return DBNull.Value;
            }
            if (v is DateTime || OleDbType == OleDbType.Date || OleDbType == OleDbType.DBDate)
            {
                DateTime d = v is DateTime ? (DateTime)v : JetSql.ParseDate(Convert.ToString(v, CultureInfo.InvariantCulture));
                return JetSql.DateText(OleDbType == OleDbType.DBDate ? d.Date : d);
            }
            if (v is bool)
            {
                return (bool)v ? 1L : 0L;
            }
            if (v is decimal || v is double || v is float)
            {
                return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
            if (v is string || v is byte[])
            {
                return v;
            }
            if (v is IConvertible && !(v is char))
            {
                return Convert.ToInt64(v, CultureInfo.InvariantCulture);
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        internal OleDbParameterCollection()
        {
        }

        public new OleDbParameter this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public new OleDbParameter this[string parameterName]
        {
            get { return items[CheckedIndex(parameterName)]; }
            set { items[CheckedIndex(parameterName)] = value; }
        }

        /// <summary>
        /// No checks here: a null or a parameter already held by another collection is appended as
        /// is, while System.Data.OleDb throws for both.
        /// </summary>
        public OleDbParameter Add(OleDbParameter value)
        {
            items.Add(value);
            return value;
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            return Add(new OleDbParameter(parameterName, value));
        }

        public override int Add(object value)
        {
            Add((OleDbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values)
            {
                Add((OleDbParameter)v);
            }
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)items).SyncRoot; }
        }

        public override bool Contains(object value)
        {
            return items.Contains(value as OleDbParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            items.Remove((OleDbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(CheckedIndex(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return items[CheckedIndex(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[CheckedIndex(parameterName)] = (OleDbParameter)value;
        }

        private int CheckedIndex(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0)
            {
                throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName
                    + "' is not contained by this OleDbParameterCollection.");
            }
            return i;
        }
    }
}
