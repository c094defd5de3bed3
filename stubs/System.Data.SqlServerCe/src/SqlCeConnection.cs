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
        public override string ServerVersion { get { return "4.0.8876.1"; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        // The Data Source key names the file; every other key (Password, Max Database Size, Mode...) is ignored.
        internal static string FilePath(string connectionString)
        {
            var b = new DbConnectionStringBuilder();
            try { b.ConnectionString = connectionString; } catch (ArgumentException) { }
            object v;
            string path = b.TryGetValue("Data Source", out v) || b.TryGetValue("DataSource", out v) ? Convert.ToString(v) : "";
            path = path.Replace("|DataDirectory|", AppDomain.CurrentDomain.BaseDirectory);
            if (Path.DirectorySeparatorChar == '/') path = path.Replace('\\', '/');
            return path;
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
                SqlCeTranslator.Prepare(Inner);
            }
            catch (SqliteException e) { Inner.Dispose(); Inner = null; throw SqlCeException.From(e); }
        }

        public override void Close()
        {
            if (Inner == null) return;
            if (CurrentTransaction != null) { try { CurrentTransaction.Rollback(); } catch { } }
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

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null) throw new InvalidOperationException("The connection is not open.");
            if (CurrentTransaction != null) throw new InvalidOperationException("SqlCeConnection does not support parallel transactions.");
            try { CurrentTransaction = new SqlCeTransaction(this, Inner.BeginTransaction(), isolationLevel); }
            catch (SqliteException e) { throw SqlCeException.From(e); }
            return CurrentTransaction;
        }

        public new SqlCeCommand CreateCommand() { return new SqlCeCommand("", this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        public override DataTable GetSchema() { return GetSchema("Tables"); }

        // "Tables": the user tables and views of the file, as INFORMATION_SCHEMA.TABLES shows them.
        public override DataTable GetSchema(string collectionName)
        {
            DataTable t = new DataTable(collectionName);
            using (var a = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.TABLES ORDER BY TABLE_NAME", this))
                a.Fill(t);
            return t;
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        readonly SqlCeConnection connection;
        readonly IsolationLevel isolationLevel;
        internal SqliteTransaction Inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner, IsolationLevel isolationLevel)
        {
            this.connection = connection; Inner = inner; this.isolationLevel = isolationLevel;
        }

        public new SqlCeConnection Connection { get { return Inner == null ? null : connection; } }
        protected override DbConnection DbConnection { get { return Connection; } }
        public override IsolationLevel IsolationLevel { get { return isolationLevel; } }

        public override void Commit()
        {
            if (Inner == null) throw new InvalidOperationException("This SqlCeTransaction has completed; it is no longer usable.");
            try { Inner.Commit(); } catch (SqliteException e) { throw SqlCeException.From(e); }
            finally { End(); }
        }

        public override void Rollback()
        {
            if (Inner == null) throw new InvalidOperationException("This SqlCeTransaction has completed; it is no longer usable.");
            try { Inner.Rollback(); } catch (SqliteException e) { throw SqlCeException.From(e); }
            finally { End(); }
        }

        void End()
        {
            Inner.Dispose();
            Inner = null;
            if (connection.CurrentTransaction == this) connection.CurrentTransaction = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Inner != null) { try { Rollback(); } catch { } }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine() { }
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
                try { c.Open(); using (var cmd = c.CreateCommand()) { cmd.CommandText = "PRAGMA user_version = 0"; cmd.ExecuteNonQuery(); } }
                catch (SqliteException e) { throw SqlCeException.From(e); }
            }
        }

        // A SQLite file has no older format to upgrade from.
        public void Upgrade() { }
        public void Upgrade(string destConnectionString) { }
        public void Shrink() { }
        public void Compact(string connectionString) { }
        public bool Verify() { return File.Exists(SqlCeConnection.FilePath(LocalConnectionString)); }
        public void Dispose() { }
    }
}
