// Stand-in for the SQL Server Compact data reader: reads SQLite rows and gives each column the CLR type of its declared SQL type.
using System.Collections;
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

        public override Type GetFieldType(int ordinal)
        {
            if (types == null) types = new Type[inner.FieldCount];
            if (types[ordinal] == null)
            {
                Type t = MapDeclaredType(inner.GetDataTypeName(ordinal));
                if (t == null)
                {
                    // no declared type: the stored value's type, whole numbers as int
                    t = inner.HasRows && !(behavior.HasFlag(CommandBehavior.SchemaOnly)) && !inner.IsDBNull(ordinal) ? inner.GetFieldType(ordinal) : typeof(string);
                    if (t == typeof(long)) t = typeof(int);
                }
                types[ordinal] = t;
            }
            return types[ordinal];
        }

        public override object GetValue(int ordinal) { return Convert(inner.GetValue(ordinal), GetFieldType(ordinal)); }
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
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override bool Read()
        {
            try { return inner.Read(); }
            catch (SqliteException e) { throw SqlCeException.From(e, connection); }
        }
        public override bool NextResult()
        {
            types = null;
            try { return inner.NextResult(); }
            catch (SqliteException e) { throw SqlCeException.From(e, connection); }
        }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, behavior.HasFlag(CommandBehavior.CloseConnection)); }

        public override bool GetBoolean(int ordinal) { return (bool)Convert(inner.GetValue(ordinal), typeof(bool)); }
        public override byte GetByte(int ordinal) { return (byte)Convert(inner.GetValue(ordinal), typeof(byte)); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return (DateTime)Convert(inner.GetValue(ordinal), typeof(DateTime)); }
        public override decimal GetDecimal(int ordinal) { return (decimal)Convert(inner.GetValue(ordinal), typeof(decimal)); }
        public override double GetDouble(int ordinal) { return (double)Convert(inner.GetValue(ordinal), typeof(double)); }
        public override float GetFloat(int ordinal) { return (float)Convert(inner.GetValue(ordinal), typeof(float)); }
        public override Guid GetGuid(int ordinal) { return (Guid)Convert(inner.GetValue(ordinal), typeof(Guid)); }
        public override short GetInt16(int ordinal) { return (short)Convert(inner.GetValue(ordinal), typeof(short)); }
        public override int GetInt32(int ordinal) { return (int)Convert(inner.GetValue(ordinal), typeof(int)); }
        public override long GetInt64(int ordinal) { return (long)Convert(inner.GetValue(ordinal), typeof(long)); }
        public override string GetString(int ordinal) { return (string)Convert(inner.GetValue(ordinal), typeof(string)); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] data = (byte[])Convert(inner.GetValue(ordinal), typeof(byte[]));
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
            for (int i = 0; i < t.Rows.Count && i < FieldCount; i++)
            {
                Type ft = MapDeclaredType(inner.GetDataTypeName(i));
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
