// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the .sdf file is a SQLite file, the work is done by Microsoft.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        static readonly object initLock = new object();
        static bool initialized;
        internal SqliteConnection Inner;
        internal SqlCeTransaction CurrentTransaction;
        internal bool CaseSensitive;
        internal long SchemaVersion = -1;
        string connectionString = "";

        public SqlCeConnection() { }
        public SqlCeConnection(string connectionString) { ConnectionString = connectionString; }

        internal static void Init()
        {
            lock (initLock)
            {
                if (initialized) return;
                SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_sqlite3());
                initialized = true;
            }
        }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value ?? ""; } }
        public override string Database { get { return DataSource; } }
        public override string DataSource { get { return FilePath(connectionString); } }
        /// <summary>
        /// This is a fixed string, whatever file is open; SQL Server Compact reports the version of
        /// its own engine here.
        /// </summary>
        public override string ServerVersion { get { return "4.0.8876.1"; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        // The Data Source key names the file; every other key (Password, Max Database Size, Mode...) is ignored.
        internal static string FilePath(string connectionString)
        {
            var b = Parse(connectionString);
            object v;
            string path = b.TryGetValue("Data Source", out v) || b.TryGetValue("DataSource", out v) ? Convert.ToString(v) : "";
            path = path.Replace("|DataDirectory|", AppDomain.CurrentDomain.BaseDirectory);
            if (Path.DirectorySeparatorChar == '/') path = path.Replace('\\', '/');
            return path;
        }

        internal static DbConnectionStringBuilder Parse(string connectionString)
        {
            var b = new DbConnectionStringBuilder();
            try { b.ConnectionString = connectionString; } catch (ArgumentException) { }
            return b;
        }

        public override void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            string path = DataSource;
            if (path.Length == 0 || !File.Exists(path))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + path + " ]", 25046, null);
            Init();
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite, Pooling = false }.ToString());
            try
            {
                Inner.Open();
                SchemaVersion = -1;
                SqlCeTranslator.Prepare(Inner);
                using (var cmd = Inner.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA foreign_keys = ON; PRAGMA user_version";
                    CaseSensitive = Convert.ToInt64(cmd.ExecuteScalar()) == 1;
                }
            }
            catch (SqliteException e) { Inner.Dispose(); Inner = null; throw SqlCeException.From(e); }
        }

        public override void Close()
        {
            if (Inner == null) return;
            while (CurrentTransaction != null) { try { CurrentTransaction.Rollback(); } catch { CurrentTransaction = null; } }
            Inner.Dispose();
            Inner = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new SqlCeException("ChangeDatabase is not supported by SQL Server Compact.", 25000, null);
        }

        public new SqlCeTransaction BeginTransaction() { return BeginTransaction(IsolationLevel.ReadCommitted); }
        public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel) { return (SqlCeTransaction)BeginDbTransaction(isolationLevel); }

        // A transaction begun inside another is nested (a SQLite savepoint), as SQL CE nests them.
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null) throw new InvalidOperationException("The connection is not open.");
            try
            {
                // The isolation level is only kept for the IsolationLevel property and is never
                // passed to SQLite, unlike SQL Server Compact, which applies the requested level
                // to the transaction.
                CurrentTransaction = CurrentTransaction == null
                    ? new SqlCeTransaction(this, Inner.BeginTransaction(), null, isolationLevel)
                    : new SqlCeTransaction(this, null, CurrentTransaction, isolationLevel);
            }
            catch (SqliteException e) { throw SqlCeException.From(e); }
            return CurrentTransaction;
        }

        // the SQLite transaction the connection's commands run in
        internal SqliteTransaction SqliteTransaction
        {
            get
            {
                SqlCeTransaction t = CurrentTransaction;
                while (t != null && t.Parent != null) t = t.Parent;
                return t == null ? null : t.Inner;
            }
        }

        public new SqlCeCommand CreateCommand() { return new SqlCeCommand("", this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        readonly SqlCeConnection connection;
        readonly IsolationLevel isolationLevel;
        internal SqliteTransaction Inner;
        internal readonly SqlCeTransaction Parent;
        readonly string savepoint;
        bool completed;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner, SqlCeTransaction parent, IsolationLevel isolationLevel)
        {
            this.connection = connection; Inner = inner; Parent = parent; this.isolationLevel = isolationLevel;
            if (parent != null)
            {
                savepoint = "ce" + Guid.NewGuid().ToString("N");
                Run("SAVEPOINT " + savepoint);
            }
        }

        public new SqlCeConnection Connection { get { return completed ? null : connection; } }
        protected override DbConnection DbConnection { get { return Connection; } }
        public override IsolationLevel IsolationLevel { get { return isolationLevel; } }

        void Run(string sql)
        {
            using (var cmd = connection.Inner.CreateCommand())
            {
                cmd.Transaction = connection.SqliteTransaction;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        public override void Commit() { End(true); }
        public override void Rollback() { End(false); }

        void End(bool commit)
        {
            if (completed || connection.Inner == null) throw new InvalidOperationException("This SqlCeTransaction has completed; it is no longer usable.");
            try
            {
                if (Parent != null) Run(commit ? "RELEASE " + savepoint : "ROLLBACK TO " + savepoint + "; RELEASE " + savepoint);
                else if (commit) Inner.Commit();
                else Inner.Rollback();
            }
            catch (SqliteException e) { throw SqlCeException.From(e, connection); }
            finally
            {
                completed = true;
                if (!commit) connection.SchemaVersion = -1; // the INFORMATION_SCHEMA tables are rolled back too
                if (Inner != null) { Inner.Dispose(); Inner = null; }
                // ending a transaction ends those begun inside it
                for (SqlCeTransaction t = connection.CurrentTransaction; t != null && t != Parent; t = t.Parent) t.completed = true;
                connection.CurrentTransaction = Parent != null && !Parent.completed ? Parent : null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !completed && connection.Inner != null) { try { Rollback(); } catch { } }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeEngine
    {
        public SqlCeEngine(string connectionString) { LocalConnectionString = connectionString; }
        public string LocalConnectionString { get; set; }

        // An empty database is an empty SQLite file.
        public void CreateDatabase()
        {
            string path = SqlCeConnection.FilePath(LocalConnectionString);
            if (File.Exists(path)) throw new SqlCeException("The database file already exists. [ Data Source = " + path + " ]", 25114, null);
            SqlCeConnection.Init();
            using (var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWriteCreate, Pooling = false }.ToString()))
            {
                // user_version 1 keeps "Case Sensitive=True" of the new database
                object v;
                bool caseSensitive = SqlCeConnection.Parse(LocalConnectionString).TryGetValue("Case Sensitive", out v) && string.Equals(Convert.ToString(v), "true", StringComparison.OrdinalIgnoreCase);
                try { c.Open(); using (var cmd = c.CreateCommand()) { cmd.CommandText = "PRAGMA application_id = " + 0x43453031 + "; PRAGMA user_version = " + (caseSensitive ? 1 : 0); cmd.ExecuteNonQuery(); } }
                catch (SqliteException e) { throw SqlCeException.From(e); }
            }
        }

        // A SQLite file has no older format to upgrade from.
        public void Upgrade() { }
    }
}
