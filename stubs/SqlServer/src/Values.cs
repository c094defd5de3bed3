// Part of the SQL Server stand-in: TDS column metadata and row values for the CLR types the SQLite readers give,
// and the RPC request (sp_executesql) with its typed parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    partial class Session
    {
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);

        void ResultSet(SqlCeDataReader r, bool more)
        {
            int n = r.FieldCount;
            var types = new Type[n];
            var scales = new int[n];
            var money = new bool[n];
            for (int i = 0; i < n; i++)
            {
                types[i] = r.GetFieldType(i) ?? typeof(string);
                string decl = r.GetDataTypeName(i) ?? "";
                money[i] = Regex.IsMatch(decl, @"^\s*(small)?money\b", RegexOptions.IgnoreCase);
                Match s = Regex.Match(decl, @"\(\s*\d+\s*,\s*(\d+)\s*\)");
                scales[i] = s.Success ? int.Parse(s.Groups[1].Value) : 4;
            }
            DataTable schema = browse ? r.GetSchemaTable() : null;
            var tables = new List<string>();
            if (schema != null)
                foreach (DataRow row in schema.Rows)
                {
                    string t = row["BaseTableName"] as string;
                    if (!string.IsNullOrEmpty(t) && !tables.Contains(t)) tables.Add(t);
                }
            // COLMETADATA
            B(0x81); U16(n);
            for (int i = 0; i < n; i++)
            {
                if (tds72) I32(0); else U16(0);
                bool identity = schema != null && schema.Rows[i]["IsAutoIncrement"] is bool && (bool)schema.Rows[i]["IsAutoIncrement"];
                U16(0x0001 | 0x0008 | (identity ? 0x0010 : 0));
                TypeInfo(types[i], scales[i], money[i]);
                BVarChar(r.GetName(i));
            }
            if (schema != null && tables.Count > 0)
            {
                // TABNAME and COLINFO: the command builder's base tables and key columns
                Token(0xA4, () => { foreach (string t in tables) { B(1); UsVarChar(t); } });
                Token(0xA5, () =>
                {
                    for (int i = 0; i < n; i++)
                    {
                        DataRow row = schema.Rows[i];
                        string t = row["BaseTableName"] as string, c = row["BaseColumnName"] as string;
                        bool key = row["IsKey"] is bool && (bool)row["IsKey"];
                        int status = string.IsNullOrEmpty(t) ? 0x04 : (key ? 0x08 : 0) | (c != null && c != r.GetName(i) ? 0x20 : 0);
                        B(i + 1); B(string.IsNullOrEmpty(t) ? 0 : tables.IndexOf(t) + 1); B(status);
                        if ((status & 0x20) != 0) BVarChar(c);
                    }
                });
            }
            long count = 0;
            if (!fmtOnly)
                while (r.Read())
                {
                    B(0xD1);
                    for (int i = 0; i < n; i++) Write(types[i], scales[i], money[i], r.GetValue(i));
                    count++;
                }
            Done(0x0010, count, more);
        }

        // the types sent with a fixed length; the others (text, binary) go as PLP, the length first and then one chunk
        static readonly HashSet<Type> FixedSize = new HashSet<Type> { typeof(int), typeof(long), typeof(short), typeof(byte), typeof(bool), typeof(DateTime), typeof(decimal), typeof(double), typeof(float), typeof(Guid) };

        void TypeInfo(Type t, int scale, bool money)
        {
            if (!FixedSize.Contains(t))
            {
                // Every type outside FixedSize, strings included, is described with the
                // maximum-length marker and sent as PLP, whereas SQL Server gives a column
                // declared with a length its declared length.
                if (t == typeof(byte[])) { B(0xA5); U16(0xFFFF); }
                else { B(0xE7); U16(0xFFFF); Bytes(Collation); }
            }
            else if (t == typeof(int)) { B(0x26); B(4); }
            else if (t == typeof(long)) { B(0x26); B(8); }
            else if (t == typeof(short)) { B(0x26); B(2); }
            else if (t == typeof(byte)) { B(0x26); B(1); }
            else if (t == typeof(bool)) { B(0x68); B(1); }
            else if (t == typeof(DateTime)) { B(0x6F); B(8); }
            else if (t == typeof(decimal) && money) { B(0x6E); B(8); }
            else if (t == typeof(decimal)) { B(0x6A); B(17); B(38); B(scale); }
            else if (t == typeof(double)) { B(0x6D); B(8); }
            else if (t == typeof(float)) { B(0x6D); B(4); }
            else if (t == typeof(Guid)) { B(0x24); B(16); }
        }

        void Write(Type t, int scale, bool money, object v)
        {
            bool nil = v == null || v is DBNull;
            if (!FixedSize.Contains(t))
            {
                // PLP: total length, one chunk, terminator
                if (nil) { I64(-1); return; }
                byte[] b = v as byte[] ?? Encoding.Unicode.GetBytes(v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v, CultureInfo.InvariantCulture));
                I64(b.Length);
                if (b.Length > 0) { I32(b.Length); Bytes(b); }
                I32(0);
                return;
            }
            if (nil) { B(0); return; }
            var ci = CultureInfo.InvariantCulture;
            if (t == typeof(int)) { B(4); I32(Convert.ToInt32(v, ci)); }
            else if (t == typeof(long)) { B(8); I64(Convert.ToInt64(v, ci)); }
            else if (t == typeof(short)) { B(2); U16(Convert.ToInt16(v, ci)); }
            else if (t == typeof(byte)) { B(1); B(Convert.ToByte(v, ci)); }
            else if (t == typeof(bool)) { B(1); B(Convert.ToBoolean(v, ci) ? 1 : 0); }
            else if (t == typeof(DateTime))
            {
                var d = Convert.ToDateTime(v, ci);
                B(8); I32((d.Date - Epoch).Days); I32((int)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
            }
            else if (t == typeof(decimal) && money)
            {
                long x = (long)Math.Round(Convert.ToDecimal(v, ci) * 10000m);
                B(8); I32((int)(x >> 32)); I32((int)x);
            }
            else if (t == typeof(decimal))
            {
                decimal d = Convert.ToDecimal(v, ci);
                var x = BigInteger.Abs(new BigInteger(Math.Round(d * (decimal)Math.Pow(10, scale))));
                B(17); B(d < 0 ? 0 : 1);
                var b = new byte[16];
                byte[] xb = x.ToByteArray();
                Buffer.BlockCopy(xb, 0, b, 0, Math.Min(16, xb.Length));
                Bytes(b);
            }
            else if (t == typeof(double)) { B(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v, ci))); }
            else if (t == typeof(float)) { B(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(v, ci))); }
            else if (t == typeof(Guid)) { B(16); Bytes(v is Guid ? ((Guid)v).ToByteArray() : new Guid(v.ToString()).ToByteArray()); }
        }

        // ---- RPC: sp_executesql (statement, declarations, parameters); other procedures are not served
        void Rpc(byte[] m)
        {
            int at = Headers(m);
            int nameLength = BitConverter.ToUInt16(m, at); at += 2;
            string proc;
            if (nameLength == 0xFFFF) { proc = BitConverter.ToUInt16(m, at) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(m, at); at += 2; }
            else { proc = Encoding.Unicode.GetString(m, at, nameLength * 2); at += nameLength * 2; }
            at += 2;
            var ps = new List<SqlCeParameter>();
            try
            {
                while (at < m.Length && m[at] != 0x80 && m[at] != 0xFF && m[at] != 0xFE)
                {
                    int len = m[at++];
                    string name = Encoding.Unicode.GetString(m, at, len * 2); at += len * 2;
                    // The status byte is skipped, so a parameter marked for output is read as an
                    // input and no value is sent back for it, unlike SQL Server.
                    at++; // status flags
                    ps.Add(new SqlCeParameter(name, ReadValue(m, ref at)));
                }
            }
            catch (Exception e) { Fail(new ServerError(8016, "The incoming RPC request could not be read: " + e.Message)); return; }
            // Only sp_executesql, named or given as procedure ID 10, is served; any other
            // procedure fails with error 2812, while SQL Server runs whatever stored procedure
            // exists.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || ps.Count == 0)
            {
                Fail(new ServerError(2812, "Could not find stored procedure '" + proc + "'."));
                return;
            }
            string sql = Convert.ToString(ps[0].Value);
            // The declaration string in the second parameter is not read, so the parameters keep
            // the CLR types they arrived with and are not converted to the declared types as SQL
            // Server does.
            Batch(sql, ps.Skip(2).ToList());
        }

        static object ReadValue(byte[] m, ref int at)
        {
            byte type = m[at++];
            switch (type)
            {
                case 0x26: case 0x68: case 0x6F: case 0x6E: case 0x6D: case 0x24: case 0x6A: case 0x6C: case 0x28: case 0x29: case 0x2A: case 0x2B:
                    {
                        int scale = 0;
                        if (type == 0x6A || type == 0x6C) { scale = m[at + 2]; at += 3; }      // length, precision, scale
                        else if (type == 0x29 || type == 0x2A || type == 0x2B) scale = m[at++]; // scale
                        else if (type != 0x28) at++;                                             // length
                        int len = m[at++];
                        if (len == 0) return DBNull.Value;
                        object v = Fixed(type, m, at, len, scale);
                        at += len;
                        return v;
                    }
                case 0x30: return m[at++];
                case 0x32: return m[at++] != 0;
                case 0x34: at += 2; return BitConverter.ToInt16(m, at - 2);
                case 0x38: at += 4; return BitConverter.ToInt32(m, at - 4);
                case 0x7F: at += 8; return BitConverter.ToInt64(m, at - 8);
                case 0x3E: at += 8; return BitConverter.ToDouble(m, at - 8);
                case 0x3B: at += 4; return BitConverter.ToSingle(m, at - 4);
                case 0x3D: at += 8; return Fixed(0x6F, m, at - 8, 8, 0);
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = BitConverter.ToUInt16(m, at); at += 2;
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text) at += 5;
                        byte[] b;
                        if (max == 0xFFFF)
                        {
                            ulong total = BitConverter.ToUInt64(m, at); at += 8;
                            if (total == ulong.MaxValue) return DBNull.Value;
                            var ms = new System.IO.MemoryStream();
                            int chunk;
                            while ((chunk = BitConverter.ToInt32(m, at)) != 0) { at += 4; ms.Write(m, at, chunk); at += chunk; }
                            at += 4;
                            b = ms.ToArray();
                        }
                        else
                        {
                            int len = BitConverter.ToUInt16(m, at); at += 2;
                            if (len == 0xFFFF) return DBNull.Value;
                            b = new byte[len]; Buffer.BlockCopy(m, at, b, 0, len); at += len;
                        }
                        return Bytes(type, b);
                    }
                case 0x63: case 0x23: case 0x22:
                    {
                        at += 4;
                        if (type != 0x22) at += 5;
                        int len = BitConverter.ToInt32(m, at); at += 4;
                        if (len == -1) return DBNull.Value;
                        var b = new byte[len]; Buffer.BlockCopy(m, at, b, 0, len); at += len;
                        return Bytes(type, b);
                    }
                // Any parameter type not listed above throws here, and Rpc reports it as error
                // 8016, even for types SQL Server itself accepts.
                default: throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        static object Bytes(byte type, byte[] b)
        {
            if (type == 0xE7 || type == 0xEF || type == 0x63) return Encoding.Unicode.GetString(b);
            if (type == 0xA7 || type == 0xAF || type == 0x23) return Encoding.GetEncoding(28591).GetString(b);
            return b;
        }

        static object Fixed(byte type, byte[] m, int at, int len, int scale)
        {
            switch (type)
            {
                case 0x26: return len == 1 ? (object)m[at] : len == 2 ? (object)BitConverter.ToInt16(m, at) : len == 4 ? (object)BitConverter.ToInt32(m, at) : BitConverter.ToInt64(m, at);
                case 0x68: return m[at] != 0;
                case 0x6D: return len == 4 ? (object)(double)BitConverter.ToSingle(m, at) : BitConverter.ToDouble(m, at);
                case 0x24: var g = new byte[16]; Buffer.BlockCopy(m, at, g, 0, 16); return new Guid(g);
                case 0x6E: return len == 4 ? BitConverter.ToInt32(m, at) / 10000m : (((long)BitConverter.ToInt32(m, at) << 32) | BitConverter.ToUInt32(m, at + 4)) / 10000m;
                case 0x6F:
                    if (len == 4) return Epoch.AddDays(BitConverter.ToUInt16(m, at)).AddMinutes(BitConverter.ToUInt16(m, at + 2));
                    return Epoch.AddDays(BitConverter.ToInt32(m, at)).AddTicks((long)Math.Round(BitConverter.ToUInt32(m, at + 4) * (double)TimeSpan.TicksPerSecond / 300));
                case 0x6A: case 0x6C:
                    {
                        var mag = new byte[len]; Buffer.BlockCopy(m, at + 1, mag, 0, len - 1);
                        decimal d = (decimal)new BigInteger(mag) / (decimal)Math.Pow(10, scale);
                        return m[at] == 0 ? -d : d;
                    }
                case 0x28: return new DateTime(1, 1, 1).AddDays(m[at] | (m[at + 1] << 8) | (m[at + 2] << 16));
                case 0x2A:
                    {
                        int tl = len - 3;
                        long time = 0;
                        for (int i = tl - 1; i >= 0; i--) time = (time << 8) | m[at + i];
                        int days = m[at + tl] | (m[at + tl + 1] << 8) | (m[at + tl + 2] << 16);
                        return new DateTime(1, 1, 1).AddDays(days).AddTicks(time * (long)Math.Pow(10, 7 - scale));
                    }
                default: throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }
    }
}
