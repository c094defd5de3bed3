// Stand-in for the SQL Server Compact data reader: reads SQLite rows and gives each column the CLR type of its declared SQL type.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Common;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        readonly SqliteDataReader inner;
        readonly SqliteCommand command;
        readonly SqlCeConnection connection;
        readonly CommandBehavior behavior;
        Type[] types;
        List<object[]> rows;
        int pos = -1;
        bool started;
        string[] declared;
        int result;

        internal SqlCeDataReader(SqliteDataReader inner, SqliteCommand command, SqlCeConnection connection, CommandBehavior behavior)
        {
            this.inner = inner; this.command = command; this.connection = connection; this.behavior = behavior;
        }

        // Declared SQL Server type name -> CLR type; null where the column has no declared type (expressions, views).
        internal static Type MapDeclaredType(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return null;
            string t = decl.ToLowerInvariant().Trim();
            int p = t.IndexOf('(');
            if (p >= 0) t = t.Substring(0, p).Trim();
            switch (t)
            {
                case "int": case "integer": return typeof(int);
                case "bigint": return typeof(long);
                case "smallint": return typeof(short);
                case "tinyint": return typeof(byte);
                case "bit": case "boolean": return typeof(bool);
                case "datetime": case "date": case "smalldatetime": case "datetime2": return typeof(DateTime);
                case "money": case "smallmoney": case "numeric": case "decimal": return typeof(decimal);
                case "float": case "double": return typeof(double);
                case "real": return typeof(float);
                case "image": case "varbinary": case "binary": case "rowversion": case "timestamp": case "blob": return typeof(byte[]);
                case "uniqueidentifier": return typeof(Guid);
                case "nvarchar": case "ntext": case "nchar": case "varchar": case "char": case "text": case "xml": return typeof(string);
                default: return null;
            }
        }

        internal static object Convert(object v, Type t)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (t == null || t == typeof(object) || v.GetType() == t) return v;
            var ci = CultureInfo.InvariantCulture;
            try
            {
                if (t == typeof(bool))
                {
                    string s = v as string;
                    if (s != null) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
                    return System.Convert.ToDouble(v, ci) != 0;
                }
                if (t == typeof(DateTime))
                {
                    if (v is string) return DateTime.Parse((string)v, ci, DateTimeStyles.AllowWhiteSpaces);
                    return DateTime.FromOADate(System.Convert.ToDouble(v, ci));
                }
                if (t == typeof(Guid)) return v is byte[] ? new Guid((byte[])v) : new Guid(v.ToString());
                if (t == typeof(byte[])) return v is string ? Text.Encoding.Unicode.GetBytes((string)v) : v;
                if (t == typeof(string)) return System.Convert.ToString(v, ci);
                if (t == typeof(int) && v is long && ((long)v > int.MaxValue || (long)v < int.MinValue)) return v;
                return System.Convert.ChangeType(v, t, ci);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                throw new SqlCeException("Data conversion failed. [ Value = " + v + ", Type = " + t.Name + " ]", 25923, null);
            }
        }

        // Columns without a declared type (expressions) take the type of their values; a reader asked for types
        // before its first row (DataAdapter.Fill) reads the rows ahead to see them.
        public override Type GetFieldType(int ordinal)
        {
            if (types == null) types = new Type[inner.FieldCount];
            if (types[ordinal] == null)
            {
                Type t = DeclaredType(ordinal);
                if (t == null)
                {
                    if (!started && rows == null && !behavior.HasFlag(CommandBehavior.SchemaOnly)) ReadAhead();
                    // Under SchemaOnly, no value is ever read, so a column without a declared type
                    // is reported as string here; SQL Server Compact reports the expression's own
                    // type.
                    t = rows != null ? ValueType(rows.Select(r => r[ordinal])) : started ? ValueType(new[] { inner.GetValue(ordinal) }) : typeof(string);
                }
                types[ordinal] = t;
            }
            return types[ordinal];
        }

        // the declared type of a result column (sqlite3_column_decltype); null for expressions
        Type DeclaredType(int ordinal)
        {
            if (declared == null) declared = SqlCeTranslator.DeclaredTypes(connection.Inner, command.CommandText, result) ?? new string[0];
            return ordinal < declared.Length ? MapDeclaredType(declared[ordinal]) : null;
        }

        void ReadAhead()
        {
            rows = new List<object[]>();
            try
            {
                while (inner.Read())
                {
                    var v = new object[inner.FieldCount];
                    inner.GetValues(v);
                    rows.Add(v);
                }
            }
            catch (SqliteException e) { throw SqlCeException.From(e, connection); }
        }

        static readonly Regex IsoDate = new Regex(@"^\d{4}-\d\d-\d\d( \d\d:\d\d(:\d\d(\.\d+)?)?)?$");

        // whole numbers -> int (long when too big), numbers with fractions -> decimal, ISO date text -> DateTime
        static Type ValueType(IEnumerable<object> values)
        {
            var v = values.Where(x => x != null && !(x is DBNull)).ToList();
            if (v.Count == 0) return typeof(string);
            if (v.All(x => x is long)) return v.All(x => (long)x >= int.MinValue && (long)x <= int.MaxValue) ? typeof(int) : typeof(long);
            if (v.All(x => x is long || x is double)) return typeof(decimal);
            if (v.All(x => x is string)) return v.All(x => IsoDate.IsMatch((string)x)) ? typeof(DateTime) : typeof(string);
            if (v.All(x => x is byte[])) return typeof(byte[]);
            return typeof(object);
        }

        object Raw(int ordinal) { return rows != null ? rows[pos][ordinal] : inner.GetValue(ordinal); }

        public override object GetValue(int ordinal) { return Convert(Raw(ordinal), GetFieldType(ordinal)); }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override int Depth { get { return 0; } }
        public override bool HasRows { get { return rows != null ? rows.Count > 0 : inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        // SQLite names a column of a parenthesized join "Name:1" where the join holds Name twice; SQL CE says "Name"
        public override string GetName(int ordinal) { return Regex.Replace(inner.GetName(ordinal), @":\d+$", ""); }
        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++)
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override bool IsDBNull(int ordinal) { return Raw(ordinal) is DBNull; }
        public override bool Read()
        {
            started = true;
            if (rows != null) return ++pos < rows.Count;
            try { return inner.Read(); }
            catch (SqliteException e) { throw SqlCeException.From(e, connection); }
        }
        public override bool NextResult()
        {
            types = null; rows = null; pos = -1; started = false; declared = null; result++;
            try { return inner.NextResult(); }
            catch (SqliteException e) { throw SqlCeException.From(e, connection); }
        }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, behavior.HasFlag(CommandBehavior.CloseConnection)); }

        public override bool GetBoolean(int ordinal) { return (bool)Convert(Raw(ordinal), typeof(bool)); }
        public override byte GetByte(int ordinal) { return (byte)Convert(Raw(ordinal), typeof(byte)); }
        public override char GetChar(int ordinal) { return GetString(ordinal)[0]; }
        public override DateTime GetDateTime(int ordinal) { return (DateTime)Convert(Raw(ordinal), typeof(DateTime)); }
        public override decimal GetDecimal(int ordinal) { return (decimal)Convert(Raw(ordinal), typeof(decimal)); }
        public override double GetDouble(int ordinal) { return (double)Convert(Raw(ordinal), typeof(double)); }
        public override float GetFloat(int ordinal) { return (float)Convert(Raw(ordinal), typeof(float)); }
        public override Guid GetGuid(int ordinal) { return (Guid)Convert(Raw(ordinal), typeof(Guid)); }
        public override short GetInt16(int ordinal) { return (short)Convert(Raw(ordinal), typeof(short)); }
        public override int GetInt32(int ordinal) { return (int)Convert(Raw(ordinal), typeof(int)); }
        public override long GetInt64(int ordinal) { return (long)Convert(Raw(ordinal), typeof(long)); }
        public override string GetString(int ordinal) { return (string)Convert(Raw(ordinal), typeof(string)); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] data = (byte[])Convert(Raw(ordinal), typeof(byte[]));
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string s = GetString(ordinal);
            if (buffer == null) return s.Length;
            int n = (int)Math.Max(0, Math.Min(length, s.Length - dataOffset));
            s.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        // SQLite's schema table, with DataType set to the CLR type of the declared SQL type (the command builder reads it).
        public override DataTable GetSchemaTable()
        {
            DataTable t;
            try { t = inner.GetSchemaTable(); }
            catch (SqliteException e) { throw SqlCeException.From(e, connection); }
            if (t == null) return null;
            // Only DataType is replaced, and only for columns with a mappable declared type; every
            // other field of each row stays as Microsoft.Data.Sqlite filled it, not as SQL Server
            // Compact would report it.
            for (int i = 0; i < t.Rows.Count && i < FieldCount; i++)
            {
                Type ft = DeclaredType(i);
                if (ft != null) t.Rows[i]["DataType"] = ft;
            }
            return t;
        }

        public override void Close()
        {
            if (inner.IsClosed) return;
            inner.Close();
            command.Dispose();
            if (behavior.HasFlag(CommandBehavior.CloseConnection)) connection.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}
