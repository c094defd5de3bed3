// Part of the SQL Server Compact stand-in: turns the T-SQL / SQL CE dialect the callers send into SQLite, and gives each
// SQLite connection the functions and INFORMATION_SCHEMA views that dialect needs.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeTranslator
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        static readonly Regex Literal = new Regex(@"(\bN)?'(?:[^']|'')*'", I);
        static readonly Regex Masked = new Regex("\u0001(\\d+)\u0002");
        const string Lit = "\u0001\\d+\u0002";

        // token rewrites, applied outside string literals
        static readonly KeyValuePair<Regex, string>[] Rewrites = new[]
        {
            R(@"\bSET\s+IDENTITY_INSERT\s+\S+\s+(ON|OFF)\b", "SELECT 0 WHERE 0"),
            R(@"@@IDENTITY\b|\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()"),
            R(@"\bINFORMATION_SCHEMA\s*\.\s*\[?(\w+)\]?", "INFORMATION_SCHEMA_$1"),
            R(@"(\[dbo\]|\bdbo)\s*\.\s*", ""),
            R(@"\bWITH\s*\(\s*NOLOCK\s*\)", ""),
            R(@"\bISNULL\s*\(", "IFNULL("),
            R(@"\bLEN\s*\(", "LENGTH("),
            R(@"\b(LEFT|RIGHT)\s*\(", "CE_$1("),
            R(@"\b(DATEADD|DATEDIFF|DATEPART|DATENAME)\s*\(\s*\[?(\w+)\]?\s*,", "$1('$2',"),
            R(@"\bCONVERT\s*\(\s*\[?(\w+)\]?\s*(\([^)]*\))?\s*,", "CE_CONVERT('$1',"),
            R(@"\(\s*max\s*\)", ""),
            R(@"\b(NON)?CLUSTERED\b", ""),
            R(@"\bON\s+\[PRIMARY\]", ""),
            R(@"^(\s*)DELETE\s+(?!FROM\b)", "$1DELETE FROM "),
            // string concatenation with '+' where one side is a text literal or a text conversion
            R(@"(?<=" + Lit + @")\s*\+", " ||"),
            R(@"\+\s*(?=" + Lit + ")", "|| "),
        };

        static KeyValuePair<Regex, string> R(string pattern, string replacement)
        {
            return new KeyValuePair<Regex, string>(new Regex(pattern, I | RegexOptions.Multiline), replacement);
        }

        static readonly Regex Top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(?\s*(\d+)\s*\)?(\s+PERCENT)?", I);
        static readonly Regex Identity = new Regex(@"(\[\w+\]|\w+)\s+(?:int|integer|bigint|smallint|numeric\s*\(\s*\d+\s*(?:,\s*0\s*)?\))\s+(?:NOT\s+NULL\s+)?IDENTITY\s*(?:\(\s*\d+\s*,\s*\d+\s*\))?(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", I);
        static readonly Regex PkConstraint = new Regex(@"(CONSTRAINT\s+(?:\[[^\]]+\]|\w+)\s+)?PRIMARY\s+KEY\s*\(([^)]*)\)", I);
        static readonly Regex TextType = new Regex(@"\b(nvarchar|nchar|ntext|varchar|char|text|uniqueidentifier)\b(\s*\(\s*\d+\s*\))?(?!\s*COLLATE)", I);
        static readonly Regex AlterAdd = new Regex(@"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\w+)\s+ADD\s+(?!CONSTRAINT\b|PRIMARY\b|FOREIGN\b|UNIQUE\b|COLUMN\b)(.*)$", I | RegexOptions.Singleline);
        static readonly Regex DefaultCall = new Regex(@"\bDEFAULT\s+(\w+\s*\(\s*\))", I);

        public static string Translate(string sql)
        {
            if (string.IsNullOrWhiteSpace(sql)) return sql;
            var literals = new List<string>();
            string s = Literal.Replace(sql, m =>
            {
                literals.Add(m.Groups[1].Success ? m.Value.Substring(1) : m.Value);
                return "\u0001" + (literals.Count - 1) + "\u0002";
            });
            var statements = new List<string>();
            foreach (string part in s.Split(';'))
            {
                string st = part;
                foreach (var r in Rewrites) st = r.Key.Replace(st, r.Value);
                st = TranslateTop(st);
                st = TranslateDdl(st);
                statements.Add(st);
            }
            s = string.Join(";", statements);
            return Masked.Replace(s, m => literals[int.Parse(m.Groups[1].Value)]);
        }

        // SELECT TOP n ... -> SELECT ... LIMIT n, closing at the end of the (sub)query the TOP stands in.
        static string TranslateTop(string s)
        {
            Match m;
            while ((m = Top.Match(s)).Success)
            {
                int depth = 0, end = s.Length;
                for (int i = m.Index + m.Length; i < s.Length; i++)
                {
                    if (s[i] == '(') depth++;
                    else if (s[i] == ')' && --depth < 0) { end = i; break; }
                }
                string tail = s.Substring(end);
                string body = s.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd();
                s = s.Substring(0, m.Index) + "SELECT" + m.Groups[1].Value + body + " LIMIT " + m.Groups[2].Value + (tail.Length > 0 && tail[0] == ')' ? "" : " ") + tail;
            }
            return s;
        }

        // SQL Server DDL -> SQLite: IDENTITY columns become INTEGER PRIMARY KEY AUTOINCREMENT (rowid), text
        // compares case-insensitively as SQL CE's default collation does, ALTER TABLE ADD adds one column per statement.
        static string TranslateDdl(string s)
        {
            Match add = AlterAdd.Match(s);
            if (add.Success)
            {
                var cols = SplitTop(add.Groups[2].Value);
                return string.Join(";", cols.Select(c => "ALTER TABLE " + add.Groups[1].Value + " ADD COLUMN " + TextType.Replace(DefaultCall.Replace(c, "DEFAULT ($1)"), "$0 COLLATE NOCASE")));
            }
            if (!Regex.IsMatch(s, @"^\s*CREATE\s+TABLE\b", I)) return s;
            s = DefaultCall.Replace(s, "DEFAULT ($1)");
            s = TextType.Replace(s, "$0 COLLATE NOCASE");
            Match id = Identity.Match(s);
            if (!id.Success) return s;
            string idName = id.Groups[1].Value.Trim('[', ']');
            s = s.Substring(0, id.Index) + id.Groups[1].Value + " INTEGER PRIMARY KEY AUTOINCREMENT" + s.Substring(id.Index + id.Length);
            // a separate primary key on the identity column is already said; on other columns it stays a unique key
            return PkConstraint.Replace(s, m =>
            {
                var cols = m.Groups[2].Value.Split(',').Select(c => Regex.Replace(c, @"\s+(ASC|DESC)\s*$", "", I).Trim().Trim('[', ']')).ToList();
                if (cols.Count == 1 && cols[0].Equals(idName, StringComparison.OrdinalIgnoreCase)) return "CHECK (1)";
                return m.Groups[1].Value + "UNIQUE (" + m.Groups[2].Value + ")";
            });
        }

        // splits on commas outside parentheses
        static List<string> SplitTop(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == ',' && depth == 0) { parts.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(s.Substring(start));
            return parts;
        }

        public static string FormatDate(DateTime d)
        {
            return d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        static DateTime? ToDate(object v)
        {
            if (v == null || v is DBNull) return null;
            return (DateTime)SqlCeDataReader.Convert(v, typeof(DateTime));
        }

        // the rowid column of a table (INTEGER PRIMARY KEY), which SQLite fills on insert
        public static string IdentityColumn(SqliteConnection c, string table)
        {
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type FROM pragma_table_info(@t) WHERE pk > 0";
                cmd.Parameters.AddWithValue("@t", table);
                var pk = new List<string>();
                string type = null;
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) { pk.Add(r.GetString(0)); type = r.GetString(1); }
                return pk.Count == 1 && string.Equals(type, "INTEGER", StringComparison.OrdinalIgnoreCase) ? pk[0] : null;
            }
        }

        // the unique index of a table that holds exactly the given columns
        public static string IndexName(SqliteConnection c, string table, List<string> columns)
        {
            if (c == null) return "";
            try
            {
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT il.name, group_concat(ii.name, ',') FROM pragma_index_list(@t) il, pragma_index_info(il.name) ii WHERE il.\"unique\" = 1 GROUP BY il.name";
                    cmd.Parameters.AddWithValue("@t", table);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                            if (r.GetString(1).Split(',').OrderBy(x => x).SequenceEqual(columns.OrderBy(x => x), StringComparer.OrdinalIgnoreCase)) return r.GetString(0);
                }
            }
            catch (SqliteException) { }
            return "";
        }

        // functions of the T-SQL dialect and the INFORMATION_SCHEMA views, per connection
        public static void Prepare(SqliteConnection c)
        {
            c.CreateFunction("GETDATE", () => FormatDate(DateTime.Now), false);
            c.CreateFunction("GETUTCDATE", () => FormatDate(DateTime.UtcNow), false);
            c.CreateFunction("NEWID", () => Guid.NewGuid().ToString(), false);
            c.CreateFunction("DATEADD", (string part, long n, object d) => ToDate(d) is DateTime x ? FormatDate(DateAdd(part, n, x)) : null, true);
            c.CreateFunction("DATEDIFF", (string part, object a, object b) => ToDate(a) is DateTime x && ToDate(b) is DateTime y ? (long?)DateDiff(part, x, y) : null, true);
            c.CreateFunction("DATEPART", (string part, object d) => ToDate(d) is DateTime x ? (long?)DatePart(part, x) : null, true);
            c.CreateFunction("YEAR", (object d) => ToDate(d) is DateTime x ? (long?)x.Year : null, true);
            c.CreateFunction("MONTH", (object d) => ToDate(d) is DateTime x ? (long?)x.Month : null, true);
            c.CreateFunction("DAY", (object d) => ToDate(d) is DateTime x ? (long?)x.Day : null, true);
            c.CreateFunction("CE_LEFT", (string s, long n) => s == null ? null : s.Substring(0, (int)Math.Min(Math.Max(n, 0), s.Length)), true);
            c.CreateFunction("CE_RIGHT", (string s, long n) => s == null ? null : s.Substring(s.Length - (int)Math.Min(Math.Max(n, 0), s.Length)), true);
            c.CreateFunction("CHARINDEX", (string find, string s) => s == null || find == null ? (long?)null : s.IndexOf(find, StringComparison.OrdinalIgnoreCase) + 1, true);
            c.CreateFunction("CE_CONVERT", (object[] a) => ConvertTo((string)a[0], a[1], a.Length > 2 ? a[2] : null), true);
            c.CreateFunction("CE_TYPENAME", (string t) => t == null ? null : Regex.Replace(t, @"\s*\(.*$", "").ToLowerInvariant(), true);
            c.CreateFunction("CE_TYPELEN", (string t) => { Match m = Regex.Match(t ?? "", @"\(\s*(\d+)"); return m.Success && TextType.IsMatch(t) ? (long?)long.Parse(m.Groups[1].Value) : (t != null && Regex.IsMatch(t, "^n?text|image", I) ? 1073741823 : (long?)null); }, true);
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = Views;
                cmd.ExecuteNonQuery();
            }
        }

        const string Views = @"
CREATE TEMP VIEW INFORMATION_SCHEMA_TABLES AS
 SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'table' THEN 'TABLE' ELSE 'VIEW' END AS TABLE_TYPE,
 NULL AS TABLE_GUID, NULL AS DESCRIPTION, NULL AS TABLE_PROPID, NULL AS DATE_CREATED, NULL AS DATE_MODIFIED
 FROM main.sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%';
CREATE TEMP VIEW INFORMATION_SCHEMA_VIEWS AS
 SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, name AS TABLE_NAME, sql AS VIEW_DEFINITION, 'NONE' AS CHECK_OPTION, 'NO' AS IS_UPDATABLE
 FROM main.sqlite_master WHERE type = 'view';
CREATE TEMP VIEW INFORMATION_SCHEMA_COLUMNS AS
 SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION,
 p.dflt_value IS NOT NULL AS COLUMN_HASDEFAULT, p.dflt_value AS COLUMN_DEFAULT, CASE WHEN p.""notnull"" THEN 'NO' ELSE 'YES' END AS IS_NULLABLE,
 CASE WHEN p.pk AND lower(p.type) = 'integer' THEN 'int' ELSE CE_TYPENAME(p.type) END AS DATA_TYPE,
 CE_TYPELEN(p.type) AS CHARACTER_MAXIMUM_LENGTH, CE_TYPELEN(p.type) * 2 AS CHARACTER_OCTET_LENGTH,
 CASE WHEN p.pk AND lower(p.type) = 'integer' THEN 10 END AS NUMERIC_PRECISION, NULL AS NUMERIC_SCALE,
 CASE WHEN p.pk AND lower(p.type) = 'integer' AND m.sql LIKE '%AUTOINCREMENT%' THEN 1 END AS AUTOINC_SEED,
 CASE WHEN p.pk AND lower(p.type) = 'integer' AND m.sql LIKE '%AUTOINCREMENT%' THEN 1 END AS AUTOINC_INCREMENT,
 NULL AS DESCRIPTION
 FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table','view') AND m.name NOT LIKE 'sqlite%';
CREATE TEMP VIEW INFORMATION_SCHEMA_INDEXES AS
 SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, m.name AS TABLE_NAME, il.name AS INDEX_NAME,
 CASE WHEN il.origin = 'pk' THEN 'TRUE' ELSE 'FALSE' END AS PRIMARY_KEY, CASE WHEN il.""unique"" THEN 'TRUE' ELSE 'FALSE' END AS ""UNIQUE"",
 ii.seqno + 1 AS ORDINAL_POSITION, ii.name AS COLUMN_NAME
 FROM main.sqlite_master m JOIN pragma_index_list(m.name) il JOIN pragma_index_info(il.name) ii WHERE m.type = 'table'
 UNION ALL
 SELECT NULL, NULL, m.name, 'PK_' || m.name, 'TRUE', 'TRUE', 1, p.name
 FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' AND p.pk = 1 AND lower(p.type) = 'integer';
";

        static DateTime DateAdd(string part, long n, DateTime d)
        {
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return d.AddYears((int)n);
                case "quarter": case "qq": case "q": return d.AddMonths(3 * (int)n);
                case "month": case "mm": case "m": return d.AddMonths((int)n);
                case "week": case "wk": case "ww": return d.AddDays(7 * n);
                case "hour": case "hh": return d.AddHours(n);
                case "minute": case "mi": case "n": return d.AddMinutes(n);
                case "second": case "ss": case "s": return d.AddSeconds(n);
                case "millisecond": case "ms": return d.AddMilliseconds(n);
                default: return d.AddDays(n);
            }
        }

        static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return b.Year - a.Year;
                case "quarter": case "qq": case "q": return (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3);
                case "month": case "mm": case "m": return (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month);
                case "week": case "wk": case "ww": return (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                case "hour": case "hh": return (long)(b.Date.AddHours(b.Hour) - a.Date.AddHours(a.Hour)).TotalHours;
                case "minute": case "mi": case "n": return (long)(new DateTime(b.Year, b.Month, b.Day, b.Hour, b.Minute, 0) - new DateTime(a.Year, a.Month, a.Day, a.Hour, a.Minute, 0)).TotalMinutes;
                case "second": case "ss": case "s": return (long)(b.AddTicks(-(b.Ticks % TimeSpan.TicksPerSecond)) - a.AddTicks(-(a.Ticks % TimeSpan.TicksPerSecond))).TotalSeconds;
                case "millisecond": case "ms": return (long)(b - a).TotalMilliseconds;
                default: return (long)(b.Date - a.Date).TotalDays;
            }
        }

        static long DatePart(string part, DateTime d)
        {
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return d.Year;
                case "quarter": case "qq": case "q": return (d.Month - 1) / 3 + 1;
                case "month": case "mm": case "m": return d.Month;
                case "dayofyear": case "dy": case "y": return d.DayOfYear;
                case "week": case "wk": case "ww": return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case "weekday": case "dw": return (int)d.DayOfWeek + 1;
                case "hour": case "hh": return d.Hour;
                case "minute": case "mi": case "n": return d.Minute;
                case "second": case "ss": case "s": return d.Second;
                case "millisecond": case "ms": return d.Millisecond;
                default: return d.Day;
            }
        }

        // CONVERT(type, value[, style]): to the storage form of the target type; dates to text by style 103/104/112/120 or ISO
        static object ConvertTo(string type, object v, object style)
        {
            if (v == null || v is DBNull) return null;
            Type t = SqlCeDataReader.MapDeclaredType(type) ?? typeof(string);
            if (t == typeof(string))
            {
                if (style != null && v is string && Regex.IsMatch((string)v, @"^\d{4}-\d\d-\d\d"))
                {
                    DateTime d = (DateTime)SqlCeDataReader.Convert(v, typeof(DateTime));
                    switch (Convert.ToInt32(style, CultureInfo.InvariantCulture))
                    {
                        case 103: return d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        case 104: return d.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                        case 101: return d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                        case 112: return d.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                        case 108: return d.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                }
                return v is double ? ((double)v).ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
            }
            if (t == typeof(DateTime))
            {
                if (v is string && style != null)
                {
                    string f = Convert.ToInt32(style, CultureInfo.InvariantCulture) == 103 ? "dd/MM/yyyy" : Convert.ToInt32(style, CultureInfo.InvariantCulture) == 104 ? "dd.MM.yyyy" : null;
                    DateTime d;
                    if (f != null && DateTime.TryParseExact(((string)v).Trim(), new[] { f, f + " HH:mm:ss", f + " HH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return FormatDate(d);
                }
                return FormatDate((DateTime)SqlCeDataReader.Convert(v, typeof(DateTime)));
            }
            object r = SqlCeDataReader.Convert(v, t);
            if (r is bool) return (bool)r ? 1L : 0L;
            if (r is decimal || r is float) return Convert.ToDouble(r, CultureInfo.InvariantCulture);
            if (r is int || r is short || r is byte) return Convert.ToInt64(r, CultureInfo.InvariantCulture);
            if (r is Guid) return r.ToString();
            return r;
        }
    }
}
