// Stand-in for System.Data.OleDb (the Access/Jet engine) that hands the work on to SQLite.
// The reader copies the whole result at once, so open readers never hold SQLite statements.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly string[] names;
        private readonly Type[] types;
        private readonly List<object[]> rows = new List<object[]>();
        private int position = -1;
        private bool closed;

        /// <summary>Reads every row, typing the columns as Jet's provider does.</summary>
        internal OleDbDataReader(SqliteDataReader reader)
        {
            int n = reader.FieldCount;
            names = new string[n];
            types = new Type[n];
            for (int i = 0; i < n; i++)
            {
                names[i] = reader.GetName(i);
                types[i] = Declared(reader.GetDataTypeName(i));
            }
            while (reader.Read())
            {
                object[] row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    row[i] = Cell(reader, i, types[i]);
                }
                rows.Add(row);
            }
            for (int i = 0; i < n; i++)
            {
                if (types[i] == null)
                {
                    types[i] = Infer(i);
                    foreach (object[] row in rows)
                    {
                        row[i] = To(row[i], types[i]);
                    }
                }
            }
        }

        // The Jet type of a declared column type; null when it is to be inferred from the values.
        private static Type Declared(string declared)
        {
            switch ((declared ?? "").Split('(')[0].Trim().ToUpperInvariant())
            {
                case "INTEGER":
                case "INT":
                    return typeof(int);
                case "DOUBLE":
                    return typeof(double);
                case "CURRENCY":
                    return typeof(decimal);
                case "DATETIME":
                    return typeof(DateTime);
                case "BOOLEAN":
                    return typeof(bool);
                case "TEXT":
                    return typeof(string);
                default:
                    return null;
            }
        }

        // Mono's GetValue converts by the declared type (INTEGER gives Int64, and so on), so declared
        // columns are read through the plain text and double getters.
        private static object Cell(SqliteDataReader r, int i, Type type)
        {
            if (r.IsDBNull(i))
            {
                return DBNull.Value;
            }
            if (type == null)
            {
                return r.GetValue(i);   // no declared type: Int64, Double, String or byte[]
            }
            if (type == typeof(string))
            {
                return r.GetString(i);
            }
            if (type == typeof(DateTime))
            {
                return JetSql.ParseDate(r.GetString(i));
            }
            double d = r.GetDouble(i);
            if (type == typeof(int))
            {
                return Convert.ToInt32(d);
            }
            if (type == typeof(bool))
            {
                return d != 0;
            }
            if (type == typeof(decimal))
            {
                return Convert.ToDecimal(d);
            }
            return d;
        }

        // Type of a column without declared type: whole numbers that fit are Int32, else Int64;
        // reals Double; text DateTime when every value is a stored date form, else String.
        private Type Infer(int i)
        {
            bool whole = false, real = false, text = false, dates = true, fits = true;
            Type other = null;
            foreach (object[] row in rows)
            {
                object v = row[i];
                if (v is long)
                {
                    whole = true;
                    fits &= (long)v >= int.MinValue && (long)v <= int.MaxValue;
                }
                else if (v is double)
                {
                    real = true;
                }
                else if (v is string)
                {
                    text = true;
                    dates &= JetSql.IsStoredDate((string)v);
                }
                else if (!(v is DBNull))
                {
                    other = other == null || other == v.GetType() ? v.GetType() : typeof(object);
                }
            }
            if (other != null)
            {
                return whole || real || text ? typeof(object) : other;
            }
            if (text)
            {
                return whole || real || !dates ? typeof(string) : typeof(DateTime);
            }
            if (real)
            {
                return typeof(double);
            }
            return whole ? (fits ? typeof(int) : typeof(long)) : typeof(object);
        }

        private static object To(object v, Type type)
        {
            if (v is DBNull || type == typeof(object) || v.GetType() == type)
            {
                return v;
            }
            if (type == typeof(DateTime))
            {
                return JetSql.ParseDate((string)v);
            }
            return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
        }

        public override bool Read()
        {
            if (closed)
            {
                throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            }
            if (position < rows.Count)
            {
                position++;
            }
            return position < rows.Count;
        }

        public override object GetValue(int ordinal)
        {
            if (position < 0 || position >= rows.Count)
            {
                throw new InvalidOperationException("No data exists for the row/column.");
            }
            return rows[position][ordinal];
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        /// <summary>The first column of that name, ignoring case as Jet does.</summary>
        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException(name);
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, names.Length);
            for (int i = 0; i < n; i++)
            {
                values[i] = GetValue(i);
            }
            return n;
        }

        public override DataTable GetSchemaTable()
        {
            // Only seven schema columns are filled, with ColumnSize -1, every column nullable and
            // none a key, where OleDb reports the real sizes, nullability and, with KeyInfo, the
            // keys.
            DataTable schema = new DataTable("SchemaTable");
            schema.Columns.Add(SchemaTableColumn.ColumnName, typeof(string));
            schema.Columns.Add(SchemaTableColumn.ColumnOrdinal, typeof(int));
            schema.Columns.Add(SchemaTableColumn.ColumnSize, typeof(int));
            schema.Columns.Add(SchemaTableColumn.DataType, typeof(Type));
            schema.Columns.Add(SchemaTableColumn.AllowDBNull, typeof(bool));
            schema.Columns.Add(SchemaTableColumn.IsKey, typeof(bool));
            schema.Columns.Add(SchemaTableColumn.IsUnique, typeof(bool));
            for (int i = 0; i < names.Length; i++)
            {
                schema.Rows.Add(names[i], i, -1, types[i], true, false, false);
            }
            return schema;
        }

        public override int FieldCount
        {
            get { return names.Length; }
        }

        public override string GetName(int ordinal)
        {
            return names[ordinal];
        }

        public override Type GetFieldType(int ordinal)
        {
            return types[ordinal];
        }

        public override string GetDataTypeName(int ordinal)
        {
            // Gives the .NET type name, such as Int32, where OleDb gives the provider type name,
            // such as DBTYPE_I4.
            return types[ordinal].Name;
        }

        public override bool IsDBNull(int ordinal)
        {
            return GetValue(ordinal) is DBNull;
        }

        /// <summary>
        /// These getters, down to GetInt64, convert the value, so GetInt32 on a Double 2.0 gives 2,
        /// where OleDb performs no conversion and throws InvalidCastException unless the column
        /// already holds that type.
        /// </summary>
        public override bool GetBoolean(int ordinal)
        {
            return Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override byte GetByte(int ordinal)
        {
            return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override char GetChar(int ordinal)
        {
            return Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override double GetDouble(int ordinal)
        {
            return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override float GetFloat(int ordinal)
        {
            return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override Guid GetGuid(int ordinal)
        {
            return (Guid)GetValue(ordinal);
        }

        public override short GetInt16(int ordinal)
        {
            return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override int GetInt32(int ordinal)
        {
            return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override long GetInt64(int ordinal)
        {
            return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override string GetString(int ordinal)
        {
            return (string)GetValue(ordinal);
        }

        /// <summary>
        /// Long data cannot be read in pieces here: GetBytes and GetChars throw, where OleDb copies
        /// the requested part into the buffer.
        /// </summary>
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        public override bool NextResult()
        {
            return false;
        }

        public override void Close()
        {
            closed = true;
        }

        public override bool IsClosed
        {
            get { return closed; }
        }

        public override bool HasRows
        {
            get { return rows.Count > 0; }
        }

        public override int Depth
        {
            get { return 0; }
        }

        /// <summary>
        /// Always -1 here, while in OleDb an INSERT, UPDATE or DELETE run through ExecuteReader
        /// reports the rows it changed.
        /// </summary>
        public override int RecordsAffected
        {
            get { return -1; }
        }
    }
}
