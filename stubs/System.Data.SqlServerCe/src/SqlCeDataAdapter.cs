// Stand-in for the SQL Server Compact data adapter, command builder and errors, over SQLite.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter() { }
        public SqlCeDataAdapter(SqlCeCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection) { SelectCommand = new SqlCeCommand(selectCommandText, selectConnection); }

        public new SqlCeCommand SelectCommand { get { return (SqlCeCommand)base.SelectCommand; } set { base.SelectCommand = value; } }

        // the command builder writes the row's command here
        internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            if (RowUpdating != null) RowUpdating(this, value);
        }

        // After an insert the row gets the identity value SQLite gave it (INTEGER PRIMARY KEY = rowid).
        protected override void OnRowUpdated(RowUpdatedEventArgs value)
        {
            if (value.StatementType == StatementType.Insert && value.Errors == null && value.Row != null && value.Command is SqlCeCommand)
            {
                var cmd = (SqlCeCommand)value.Command;
                Match m = Regex.Match(cmd.CommandText, @"^\s*INSERT\s+INTO\s+(?:\[([^\]]+)\]|""([^""]+)""|(\w+))", RegexOptions.IgnoreCase);
                string column = m.Success ? SqlCeTranslator.IdentityColumn(cmd.Connection.Inner, m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value) : null;
                if (column != null && value.Row.Table.Columns.Contains(column))
                {
                    DataColumn col = value.Row.Table.Columns[column];
                    bool ro = col.ReadOnly;
                    col.ReadOnly = false;
                    value.Row[col] = SQLitePCL.raw.sqlite3_last_insert_rowid(cmd.Connection.Inner.Handle);
                    col.ReadOnly = ro;
                }
            }
        }
    }

    public sealed class SqlCeCommandBuilder : DbCommandBuilder
    {
        // Rows are found again by their key alone: SQLite keeps values in forms that compare unlike the typed originals.
        public SqlCeCommandBuilder() { QuotePrefix = "["; QuoteSuffix = "]"; ConflictOption = ConflictOption.OverwriteChanges; }
        public SqlCeCommandBuilder(SqlCeDataAdapter adapter) : this() { DataAdapter = adapter; }

        public new SqlCeDataAdapter DataAdapter { get { return (SqlCeDataAdapter)base.DataAdapter; } set { base.DataAdapter = value; } }

        /// <summary>
        /// This is an empty body, so a generated parameter gets nothing from the schema row here,
        /// whereas the SQL Server Compact builder sets the parameter's SQL type from it.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "@p" + parameterOrdinal; }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == base.DataAdapter) ((SqlCeDataAdapter)adapter).RowUpdating -= Handler;
            else ((SqlCeDataAdapter)adapter).RowUpdating += Handler;
        }

        void Handler(object sender, RowUpdatingEventArgs e) { RowUpdatingHandler(e); }
    }

    public sealed class SqlCeError
    {
        internal SqlCeError(string message, int nativeError, string[] errorParameters)
        {
            Message = message; NativeError = nativeError;
            ErrorParameters = errorParameters ?? new[] { "", "", "" };
        }
        public string Message { get; private set; }
        public int NativeError { get; private set; }
        public int HResult { get { return -2147467259; } }
        public string Source { get { return "SQL Server Compact ADO.NET Data Provider"; } }
        public string[] ErrorParameters { get; private set; }
        /// <summary>
        /// This is always three zeros in this stub; SQL Server Compact fills it with the numeric
        /// parameters of the error.
        /// </summary>
        public int[] NumericErrorParameters { get { return new int[3]; } }
        public override string ToString() { return "SqlCeError: " + Message; }
    }

    public sealed class SqlCeErrorCollection : ICollection
    {
        readonly List<SqlCeError> items = new List<SqlCeError>();
        internal SqlCeErrorCollection(SqlCeError error) { items.Add(error); }
        public SqlCeError this[int index] { get { return items[index]; } }
        public int Count { get { return items.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class SqlCeException : DbException
    {
        readonly SqlCeErrorCollection errors;

        internal SqlCeException(string message, int nativeError, string[] errorParameters, Exception inner = null) : base(message, inner)
        {
            errors = new SqlCeErrorCollection(new SqlCeError(message, nativeError, errorParameters));
            HResult = -2147467259;
        }

        public SqlCeErrorCollection Errors { get { return errors; } }
        public int NativeError { get { return errors[0].NativeError; } }
        public override string Source { get { return errors[0].Source; } }

        // SQLite errors with the SQL Server Compact native error numbers the callers switch on.
        internal static SqlCeException From(SqliteException e, SqlCeConnection connection = null)
        {
            string msg = e.Message;
            int native = 25501;
            string[] parameters = null;
            Match m;
            if ((m = Regex.Match(msg, @"(?:UNIQUE|PRIMARY KEY) constraint failed: (\w+)\.(\w+)((?:, \w+\.\w+)*)")).Success)
            {
                native = 25016;
                var cols = new List<string> { m.Groups[2].Value };
                foreach (Match c in Regex.Matches(m.Groups[3].Value, @"\.(\w+)")) cols.Add(c.Groups[1].Value);
                parameters = new[] { m.Groups[1].Value, SqlCeTranslator.IndexName(connection == null ? null : connection.Inner, m.Groups[1].Value, cols), "" };
                msg = "A duplicate value cannot be inserted into a unique index. [ Table name = " + parameters[0] + ",Constraint name = " + parameters[1] + " ]";
            }
            else if (msg.Contains("FOREIGN KEY constraint failed"))
            {
                // Every foreign key failure, whatever statement caused it, gets this one delete
                // message with empty parameters and no constraint name; SQL Server Compact names
                // the constraint.
                native = 25025;
                parameters = new[] { "", "", "" };
                msg = "The primary key value cannot be deleted because references to this key still exist. [ Foreign key constraint name = ]";
            }
            else if ((m = Regex.Match(msg, @"NOT NULL constraint failed: (\w+)\.(\w+)")).Success)
            {
                native = 25005;
                parameters = new[] { m.Groups[2].Value, m.Groups[1].Value, "" };
                msg = "The column cannot contain null values. [ Column name = " + parameters[0] + ",Table name = " + parameters[1] + " ]";
            }
            else if ((m = Regex.Match(msg, @"no such table: ([\w.]+)")).Success)
            {
                native = 25614;
                msg = "The specified table does not exist. [ " + m.Groups[1].Value + " ]";
            }
            else if (e.SqliteErrorCode == 14) native = 25046;
            else if (e.SqliteErrorCode == 13) { native = 25104; msg = "The database file is larger than the configured maximum database size. [ " + msg + " ]"; }
            else if (e.SqliteErrorCode == 5 || e.SqliteErrorCode == 6) native = 25090;
            return new SqlCeException(msg, native, parameters, e);
        }
    }
}
