// Stand-in for System.Data.OleDb (the Access/Jet engine) that hands the work on to SQLite.
// The .mdb named by the Jet connection string is an SQLite file, made from the .sql beside it if missing.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private SqliteConnection sqlite;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetLeft));
            SqliteFunction.RegisterFunction(typeof(JetSpace));
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database
        {
            get { return ""; }
        }

        public override string DataSource
        {
            get { return DataFile(); }
        }

        /// <summary>The version Jet 4.0 reports.</summary>
        public override string ServerVersion
        {
            // Returned whatever the state, where OleDb throws InvalidOperationException while the
            // connection is closed.
            get { return "04.00.0000"; }
        }

        public override ConnectionState State
        {
            get { return sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        internal SqliteConnection Sqlite
        {
            get { return sqlite; }
        }

        public override void Open()
        {
            if (sqlite != null)
            {
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            }
            string file = DataFile();
            // A missing file is built from the .sql script beside it, or else reported as
            // FileNotFoundException, whereas OleDb creates no file and reports a missing one as
            // OleDbException.
            if (!File.Exists(file))
            {
                string script = Path.ChangeExtension(file, ".sql");
                if (!File.Exists(script))
                {
                    throw new FileNotFoundException("Could not find file '" + file + "'.", file);
                }
                Create(file, script);
            }
            SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Pooling=False");
            c.Open();
            sqlite = c;
        }

        /// <summary>Closes the SQLite connection, which releases the file.</summary>
        public override void Close()
        {
            if (sqlite != null)
            {
                sqlite.Dispose();
                sqlite = null;
            }
        }

        /// <summary>
        /// Each command on this connection runs inside the transaction whether or not its
        /// Transaction is set, where OleDb throws InvalidOperationException for a command without
        /// it while a transaction is pending.
        /// </summary>
        public new OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(this);
        }

        /// <summary>
        /// The isolation level asked for is ignored here and IsolationLevel always reports
        /// ReadCommitted, unlike OleDb, which keeps the level asked for.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand("", this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        internal void Run(string sql)
        {
            using (SqliteCommand command = new SqliteCommand(sql, sqlite))
            {
                command.ExecuteNonQuery();
            }
        }

        // Data Source with |DataDirectory| expanded and \ read as the folder separator; Provider,
        // Persist Security Info and the Jet OLEDB:* keys (the password too) are ignored.
        private string DataFile()
        {
            foreach (string part in (ConnectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0 || !part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string path = part.Substring(eq + 1).Trim();
                const string macro = "|DataDirectory|";
                if (path.StartsWith(macro, StringComparison.OrdinalIgnoreCase))
                {
                    string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                    path = Path.Combine(string.IsNullOrEmpty(dir) ? AppDomain.CurrentDomain.BaseDirectory : dir,
                        path.Substring(macro.Length).TrimStart('\\', '/'));
                }
                return path.Replace('\\', Path.DirectorySeparatorChar);
            }
            throw new ArgumentException("The connection string has no Data Source.");
        }

        // Runs the whole script into a new database file; a failed script leaves no file behind.
        private static void Create(string file, string script)
        {
            string sql = File.ReadAllText(script);
            try
            {
                using (SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
                {
                    c.Open();
                    using (SqliteCommand command = new SqliteCommand(sql, c))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                File.Delete(file);
                throw;
            }
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection connection;
        private bool done;

        internal OleDbTransaction(OleDbConnection connection)
        {
            this.connection = connection;
            connection.Run("BEGIN");
        }

        public new OleDbConnection Connection
        {
            get { return connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return IsolationLevel.ReadCommitted; }
        }

        public override void Commit()
        {
            Finish("COMMIT");
        }

        public override void Rollback()
        {
            Finish("ROLLBACK");
        }

        /// <summary>A transaction neither committed nor rolled back is rolled back.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !done && connection.State == ConnectionState.Open)
            {
                Rollback();
            }
            base.Dispose(disposing);
        }

        private void Finish(string sql)
        {
            if (done)
            {
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
            }
            done = true;
            connection.Run(sql);
        }
    }

    // Jet's left(text, n): registered as jet_left, since LEFT is a keyword in SQLite.
    [SqliteFunction(Name = "jet_left", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class JetLeft : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull)
            {
                return DBNull.Value;
            }
            string s = Convert.ToString(args[0], Globalization.CultureInfo.InvariantCulture);
            return s.Substring(0, Math.Max(0, Math.Min(s.Length, Convert.ToInt32(args[1]))));
        }
    }

    // Jet's space(n): n spaces.
    [SqliteFunction(Name = "space", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal sealed class JetSpace : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return args[0] is DBNull ? (object)DBNull.Value : new string(' ', Math.Max(0, Convert.ToInt32(args[0])));
        }
    }
}
