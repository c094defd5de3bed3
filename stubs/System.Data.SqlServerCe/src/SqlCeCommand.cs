// Stand-in for SQL Server Compact commands and parameters: the SQL is translated to SQLite and run through Microsoft.Data.Sqlite.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        string commandText = "";
        SqlCeConnection connection;
        SqlCeTransaction transaction;
        readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand() { }
        public SqlCeCommand(string commandText) { CommandText = commandText; }
        public SqlCeCommand(string commandText, SqlCeConnection connection) { CommandText = commandText; this.connection = connection; }
        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction) : this(commandText, connection) { this.transaction = transaction; }

        public override string CommandText { get { return commandText; } set { commandText = value ?? ""; } }
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// Build never reads CommandType, so a TableDirect or StoredProcedure command still runs
        /// its text as an SQL statement, whereas SQL Server Compact opens the named table for
        /// TableDirect.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.None;
        public new SqlCeConnection Connection { get { return connection; } set { connection = value; } }
        public new SqlCeTransaction Transaction { get { return transaction; } set { transaction = value; } }
        public new SqlCeParameterCollection Parameters { get { return parameters; } }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (SqlCeConnection)value; } }
        protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (SqlCeTransaction)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public override void Cancel() { }
        public override void Prepare() { }
        public new SqlCeParameter CreateParameter() { return new SqlCeParameter(); }
        protected override DbParameter CreateDbParameter() { return CreateParameter(); }

        // One SQLite connection holds one transaction: a command runs inside the connection's open transaction.
        SqliteCommand Build(string method)
        {
            if (connection == null || connection.Inner == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is Closed.");
            var c = connection.Inner.CreateCommand();
            c.CommandText = SqlCeTranslator.Translate(commandText, connection.CaseSensitive);
            c.Transaction = connection.SqliteTransaction;
            foreach (SqlCeParameter p in parameters)
            {
                string name = p.ParameterName.Length > 0 && "@$:".IndexOf(p.ParameterName[0]) >= 0 ? p.ParameterName : "@" + p.ParameterName;
                c.Parameters.Add(new SqliteParameter(name, ToSqlite(p)));
            }
            try { SqlCeTranslator.RefreshSchema(c, connection); }
            catch (SqliteException e) { c.Dispose(); throw SqlCeException.From(e, connection); }
            return c;
        }

        // Values go to SQLite as the text/number forms the translator's functions and readers expect.
        static object ToSqlite(SqlCeParameter p)
        {
            object v = p.Value;
            if (v == null || v is DBNull) return DBNull.Value;
            if (p.TypeSet && v is string && p.DbType != DbType.String && p.DbType != DbType.StringFixedLength && p.DbType != DbType.AnsiString && p.DbType != DbType.AnsiStringFixedLength)
            {
                Type t = SqlCeParameter.ClrType(p.DbType);
                try { if (t == typeof(Guid)) v = new Guid((string)v); else if (t != typeof(byte[]) && t != typeof(object)) v = Convert.ChangeType(v, t, CultureInfo.InvariantCulture); } catch (FormatException) { }
            }
            if (v is Guid) return SqlCeTranslator.FormatGuid((Guid)v);
            if (v is string && ((string)v).Length == 36 && SqlCeTranslator.GuidText.IsMatch((string)v)) return ((string)v).ToUpperInvariant();
            if (v is DateTime) return SqlCeTranslator.FormatDate((DateTime)v);
            if (v is bool) return (bool)v ? 1L : 0L;
            // Decimals are handed to SQLite as double, so digits beyond double precision are
            // rounded away, unlike SQL Server Compact, which keeps numeric values exact.
            if (v is decimal) return (double)(decimal)v;
            if (v is Enum) return Convert.ToInt64(v);
            if (v is char) return v.ToString();
            if (v is TimeSpan) return ((TimeSpan)v).ToString();
            return v;
        }

        public override int ExecuteNonQuery()
        {
            using (var c = Build("ExecuteNonQuery"))
            {
                try { return c.ExecuteNonQuery(); }
                catch (SqliteException e) { throw SqlCeException.From(e, connection); }
            }
        }

        public override object ExecuteScalar()
        {
            using (var r = ExecuteReader())
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
        }

        public new SqlCeDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior) { return (SqlCeDataReader)ExecuteDbDataReader(behavior); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var c = Build("ExecuteReader");
            try { return new SqlCeDataReader(c.ExecuteReader(behavior), c, connection, behavior); }
            catch (SqliteException e) { c.Dispose(); throw SqlCeException.From(e, connection); }
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        string name = "";
        DbType dbType = DbType.String;
        SqlDbType sqlDbType = SqlDbType.NVarChar;
        internal bool TypeSet;

        public SqlCeParameter() { }
        public SqlCeParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
        public SqlCeParameter(string parameterName, SqlDbType dbType) { ParameterName = parameterName; SqlDbType = dbType; }

        public override string ParameterName { get { return name; } set { name = value ?? ""; } }
        public override object Value { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override DbType DbType
        {
            get { return dbType; }
            // Setting DbType leaves SqlDbType at its old value here, whereas the provider's
            // parameter keeps the two types in step; only the SqlDbType setter updates both.
            set { dbType = value; TypeSet = true; }
        }
        public SqlDbType SqlDbType
        {
            get { return sqlDbType; }
            set { sqlDbType = value; DbType = ToDbType(value); }
        }
        public override void ResetDbType() { dbType = DbType.String; sqlDbType = SqlDbType.NVarChar; TypeSet = false; }

        static DbType ToDbType(SqlDbType t)
        {
            switch (t)
            {
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.DateTime: case SqlDbType.SmallDateTime: case SqlDbType.Date: case SqlDbType.DateTime2: return DbType.DateTime;
                case SqlDbType.Money: case SqlDbType.SmallMoney: case SqlDbType.Decimal: return DbType.Decimal;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.Image: case SqlDbType.VarBinary: case SqlDbType.Binary: case SqlDbType.Timestamp: return DbType.Binary;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                default: return DbType.String;
            }
        }

        internal static Type ClrType(DbType t)
        {
            switch (t)
            {
                case DbType.Int64: return typeof(long);
                case DbType.Int32: return typeof(int);
                case DbType.Int16: return typeof(short);
                case DbType.Byte: return typeof(byte);
                case DbType.Boolean: return typeof(bool);
                case DbType.DateTime: case DbType.Date: case DbType.DateTime2: return typeof(DateTime);
                case DbType.Decimal: case DbType.Currency: return typeof(decimal);
                case DbType.Double: return typeof(double);
                case DbType.Single: return typeof(float);
                case DbType.Binary: return typeof(byte[]);
                case DbType.Guid: return typeof(Guid);
                case DbType.String: case DbType.StringFixedLength: case DbType.AnsiString: case DbType.AnsiStringFixedLength: return typeof(string);
                default: return typeof(object);
            }
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public SqlCeParameter Add(SqlCeParameter value) { items.Add(value); return value; }
        public SqlCeParameter Add(string parameterName, object value) { return Add(new SqlCeParameter(parameterName, value)); }
        public SqlCeParameter Add(string parameterName, SqlDbType type) { return Add(new SqlCeParameter(parameterName, type)); }
        public SqlCeParameter AddWithValue(string parameterName, object value) { return Add(new SqlCeParameter(parameterName, value ?? DBNull.Value)); }

        public new SqlCeParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
        public new SqlCeParameter this[string parameterName] { get { return items[IndexOfName(parameterName)]; } set { items[IndexOfName(parameterName)] = value; } }

        int IndexOfName(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException("An SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
            return i;
        }

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }
        public override int Add(object value) { items.Add((SqlCeParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains(value as SqlCeParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf(value as SqlCeParameter); }
        public override int IndexOf(string parameterName)
        {
            string n = (parameterName ?? "").TrimStart('@');
            return items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), n, StringComparison.OrdinalIgnoreCase));
        }
        public override void Insert(int index, object value) { items.Insert(index, (SqlCeParameter)value); }
        public override void Remove(object value) { items.Remove((SqlCeParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOfName(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return this[parameterName]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (SqlCeParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { this[parameterName] = (SqlCeParameter)value; }
    }
}
