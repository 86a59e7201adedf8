// Stand-in for System.Data.OleDb (the Access/Jet engine) that hands the work on to SQLite.
// A command translates its Jet SQL (or the saved query of that name) and binds by position.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
            CommandText = "";
            CommandType = CommandType.Text;
        }

        public OleDbCommand(string cmdText) : this()
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection) : this(cmdText)
        {
            Connection = connection;
        }

        public override string CommandText { get; set; }
        public override CommandType CommandType { get; set; }
        /// <summary>
        /// CommandTimeout starts at 0 here, where OleDb starts it at 30, and no call in this stub
        /// reads it.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        public new OleDbTransaction Transaction { get; set; }

        public new OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OleDbConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (OleDbTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = Build())
            {
                return command.ExecuteNonQuery();
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            using (SqliteCommand command = Build())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                return new OleDbDataReader(reader);
            }
        }

        /// <summary>
        /// The behavior is ignored here, so with CommandBehavior.CloseConnection, closing the
        /// reader leaves the connection open, unlike OleDb.
        /// </summary>
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return ExecuteReader();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader();
        }

        /// <summary>First column of the first row, typed as a reader types it; null when no row.</summary>
        public override object ExecuteScalar()
        {
            using (OleDbDataReader reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        /// <summary>
        /// Cancel does nothing here, unlike OleDb, which tries to stop the running command.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        // The SQLite command: markers become @p1..@pN and take the parameters in the order added.
        private SqliteCommand Build()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The command needs an open and available Connection.");
            }
            string sql = CommandType == CommandType.StoredProcedure ? SavedQuery(CommandText) : CommandText;
            int count;
            SqliteCommand command = new SqliteCommand(JetSql.Translate(sql, out count), Connection.Sqlite);
            // Too few parameters throw InvalidOperationException here, where OleDb throws
            // OleDbException with this message, so a catch of OleDbException does not see it.
            if (parameters.Count < count)
            {
                command.Dispose();
                throw new InvalidOperationException("No value given for one or more required parameters.");
            }
            for (int i = 0; i < count; i++)
            {
                command.Parameters.Add(new SqliteParameter("@p" + (i + 1), parameters[i].SqliteValue()));
            }
            return command;
        }

        // Saved queries are kept as text in the table 已存查询 (名称, 语句).
        private string SavedQuery(string name)
        {
            using (SqliteCommand command = new SqliteCommand("select 语句 from 已存查询 where 名称 = @name", Connection.Sqlite))
            {
                command.Parameters.Add(new SqliteParameter("@name", name));
                object text = command.ExecuteScalar();
                if (!(text is string))
                {
                    throw new InvalidOperationException("The Microsoft Jet database engine cannot find the input table or query '"
                        + name + "'. Make sure it exists and that its name is spelled correctly.");
                }
                return (string)text;
            }
        }
    }
}
