// Part of the SQL Server Compact stand-in: turns the T-SQL / SQL CE dialect the callers send into SQLite, and gives each
// SQLite connection the functions and INFORMATION_SCHEMA tables that dialect needs.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// the SQL Server stand-in splits its batches with TopLevelEnd
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SqlServer")]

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
            R(@"\bISNULL\s*\(", "IFNULL("),
            // a number written against the next keyword ("[Is start balance]=0AND (...)" of DualEntries) is two tokens to SQL Server
            R(@"(?<![\w.\[])(\d+)(AND|OR)\b", "$1 $2"),
            R(@"\bCHARINDEX\s*\(\s*((?:[^,()]|\([^()]*\))+?)\s*,\s*((?:[^,()]|\([^()]*\))+?)\s*\)", "instr($2, $1)"),
            R(@"\b(DATEADD|DATEDIFF|DATEPART)\s*\(\s*\[?(\w+)\]?\s*,", "$1('$2',"),
            R(@"\bCONVERT\s*\(\s*\[?(\w+)\]?\s*(\([^)]*\))?\s*,", "CE_CONVERT('$1',"),
            R(@"\bOFFSET\s+(\d+|@\w+)\s+ROWS?\s+FETCH\s+(?:NEXT|FIRST)\s+(\d+|@\w+)\s+ROWS?\s+ONLY\b", "LIMIT $2 OFFSET $1"),
            R(@"\bOFFSET\s+(\d+|@\w+)\s+ROWS?\b", "LIMIT -1 OFFSET $1"),
            R(@"^(\s*)DELETE\s+(?!FROM\b)", "$1DELETE FROM "),
            R(@"^\s*DROP\s+INDEX\s+(?:\[?\w+\]?)\.(\[?\w+\]?)", "DROP INDEX $1"),
            R(@"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+ALTER\s+COLUMN\s+\S+\s+IDENTITY\s*\(\s*(\d+)\s*,\s*\d+\s*\).*", "UPDATE sqlite_sequence SET seq = $2 - 1 WHERE name = '$1'"),
            // changes SQLite cannot make to an existing column or constraint are left out (SQLite columns take any value)
            R(@"^\s*ALTER\s+TABLE\s+\S+\s+(ALTER\s+COLUMN|ADD\s+CONSTRAINT|DROP\s+CONSTRAINT)\b.*", "SELECT 0 WHERE 0"),
        };

        static KeyValuePair<Regex, string> R(string pattern, string replacement)
        {
            return new KeyValuePair<Regex, string>(new Regex(pattern, I | RegexOptions.Multiline), replacement);
        }

        static readonly Regex DateLiteral = new Regex(@"^'\d{4}-\d\d-\d\d[ T]\d\d:\d\d(:\d\d(\.\d+)?)?'$");
        static readonly string[] IsoDate = { "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" };
        static readonly Regex HexLiteral = new Regex(@"\b0x([0-9A-Fa-f]*)\b");
        static readonly Regex BoolLiteral = new Regex("((?<![@\\w.\\]])(?:\\[[^\\]]+\\]|\\w+)(?:\\.(?:\\[[^\\]]+\\]|\\w+))*\\s*)?(=|<>|!=)\\s*\u0001(\\d+)\u0002");
        static readonly Regex Top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(?\s*(\d+)\s*\)?(\s*PERCENT\b)?", I);
        static readonly Regex CreateTable = new Regex(@"^\s*CREATE\s+TABLE\s+(?:\[[^\]]+\]|""[^""]+""|\w+)\s*\(", I);
        static readonly Regex TableConstraint = new Regex(@"^\s*(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN|CHECK|INDEX)\b", I);
        static readonly Regex ColumnDef = new Regex(@"^\s*(\[[^\]]+\]|""[^""]+""|\w+)\s+(\[\w+\]|\w+)(\s*\(\s*(?:\d+|max)\s*(?:,\s*\d+\s*)?\))?(.*)$", I | RegexOptions.Singleline);
        static readonly Regex TextTypes = new Regex(@"^(nvarchar|nchar|ntext|varchar|char|text|uniqueidentifier)$", I);
        static readonly Regex PkConstraint = new Regex(@"(CONSTRAINT\s+(?:\[[^\]]+\]|\w+)\s+)?PRIMARY\s+KEY\s*\(([^)]*)\)", I);
        static readonly Regex AlterAdd = new Regex(@"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\w+)\s+ADD\s+(?!CONSTRAINT\b|PRIMARY\b|FOREIGN\b|UNIQUE\b|COLUMN\b)(.*)$", I | RegexOptions.Singleline);
        static readonly Regex DefaultCall = new Regex(@"\bDEFAULT\s+(\w+\s*\(\s*\))", I);

        [ThreadStatic] static bool caseSensitive;

        // caseSensitive: the database was created with "Case Sensitive=True", so new text columns compare as written
        public static string Translate(string sql, bool caseSensitive = false)
        {
            SqlCeTranslator.caseSensitive = caseSensitive;
            if (string.IsNullOrWhiteSpace(sql)) return sql;
            var literals = new List<string>();
            string s = Literal.Replace(sql, m =>
            {
                string lit = m.Groups[1].Success ? m.Value.Substring(1) : m.Value;
                // date-time literals in the form the dates are stored: yyyy-MM-dd[ HH:mm:ss]
                DateTime v;
                if (DateLiteral.IsMatch(lit) && DateTime.TryParseExact(lit.Substring(1, lit.Length - 2), IsoDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out v))
                    lit = "'" + FormatDate(v) + "'";
                if (lit.Length == 38 && GuidText.IsMatch(lit.Substring(1, 36))) lit = lit.ToUpperInvariant();
                literals.Add(lit);
                return "\u0001" + (literals.Count - 1) + "\u0002";
            });
            // bit columns hold 1/0: = 'True' / = 'False'; a column = N'' is = 0 where it holds numbers (bit, int), as SQL
            // Server converts the '' to the column's type
            s = BoolLiteral.Replace(s, m =>
            {
                string lit = literals[int.Parse(m.Groups[3].Value)], op = m.Groups[1].Value + m.Groups[2].Value;
                return lit.Equals("'true'", StringComparison.OrdinalIgnoreCase) ? op + " 1" : lit.Equals("'false'", StringComparison.OrdinalIgnoreCase) ? op + " 0"
                    : lit == "''" && m.Groups[1].Success ? op + " (CASE typeof(" + m.Groups[1].Value.Trim() + ") WHEN 'text' THEN '' ELSE 0 END)" : m.Value;
            });
            var statements = new List<string>();
            foreach (string part in s.Split(';'))
            {
                string st = part;
                // Each rewrite runs on every statement, in the order the array lists them. Two of
                // them make this stub do less than SQL Server Compact. SET IDENTITY_INSERT becomes
                // a statement that returns no rows, so an explicit value for an identity column is
                // accepted whether or not the setting was turned on; SQL Server Compact rejects
                // such an insert unless IDENTITY_INSERT is ON. ALTER TABLE ... ALTER COLUMN, ADD
                // CONSTRAINT and DROP CONSTRAINT also become that empty statement, so the schema
                // change is never made, where SQL Server Compact applies it.
                foreach (var r in Rewrites) st = r.Key.Replace(st, r.Value);
                // binary 0x0102... -> X'0102'
                st = HexLiteral.Replace(st, m => "X'" + (m.Groups[1].Length % 2 == 1 ? "0" : "") + m.Groups[1].Value + "'");
                st = TranslateTop(st);
                st = NestJoins(st);
                st = Concatenation(st);
                st = TranslateDdl(st);
                st = TranslateInsertDefaults(st);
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
                // TOP n PERCENT gets no LIMIT, so the query returns every row; SQL Server returns
                // only that percentage of the rows. For example, "SELECT TOP 10 PERCENT a FROM t"
                // becomes "SELECT a FROM t".
                string limit = m.Groups[3].Success ? "" : " LIMIT " + m.Groups[2].Value;
                s = s.Substring(0, m.Index) + "SELECT" + m.Groups[1].Value + " " + body + limit + (tail.Length > 0 && tail[0] == ')' ? "" : " ") + tail;
            }
            return s;
        }

        // "A JOIN B JOIN C ON c1 ON c2" (ON clauses after the joins they close) -> "A JOIN (B JOIN C ON c1) ON c2"
        static string NestJoins(string s)
        {
            if (!NestedJoin.IsMatch(s)) return s;
            s = NestedJoin.Replace(s, m => m.Value.Substring(0, m.Groups[1].Index - m.Index) + "(" + m.Value.Substring(m.Groups[1].Index - m.Index));
            var sb = new StringBuilder(s);
            var ons = Regex.Matches(s, @"\bON\b", I).Cast<Match>().ToList();
            for (int k = ons.Count - 1; k >= 0; k--)
            {
                int depth = 0, i = ons[k].Index + 2;
                for (; i < s.Length; i++)
                {
                    if (s[i] == '(') depth++;
                    else if (s[i] == ')' && --depth < 0) break;
                    else if (depth == 0 && JoinEnd.Match(s, i).Success && (i == 0 || !char.IsLetterOrDigit(s[i - 1]))) break;
                }
                if (i < s.Length && Regex.IsMatch(s.Substring(i), @"^ON\b", I)) sb.Insert(i, ") ");
            }
            return sb.ToString();
        }

        static readonly Regex NestedJoin = new Regex(@"\bJOIN\s+((?:\[[^\]]+\]|\w+)(?:\s+(?:AS\s+)?(?!(?:LEFT|RIGHT|INNER|FULL|CROSS|JOIN|ON|OUTER)\b)(?:\[[^\]]+\]|\w+))?\s+)(?=(?:LEFT|RIGHT|INNER|FULL|CROSS|JOIN)\b)", I);
        static readonly Regex JoinEnd = new Regex(@"\G(ON|JOIN|LEFT|RIGHT|INNER|FULL|CROSS|WHERE|GROUP|ORDER|HAVING|UNION)\b", I);

        // SQL Server DDL -> SQLite: an IDENTITY column becomes INTEGER PRIMARY KEY AUTOINCREMENT (the rowid), text columns
        // compare case-insensitively as SQL CE's default collation does, ALTER TABLE ADD adds one column per statement.
        static string TranslateDdl(string s)
        {
            Match add = AlterAdd.Match(s);
            if (add.Success)
            {
                string idName = null;
                return string.Join(";", SplitTop(add.Groups[2].Value).Select(c => "ALTER TABLE " + add.Groups[1].Value + " ADD COLUMN " + ColumnDefinition(c, ref idName)));
            }
            Match create = CreateTable.Match(s);
            if (!create.Success) return s;
            int open = create.Index + create.Length - 1, depth = 0, close = s.Length;
            for (int i = open; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth == 0) { close = i; break; }
            }
            if (close == s.Length) return s;
            string id = null;
            var defs = SplitTop(s.Substring(open + 1, close - open - 1)).Select(d => TableConstraint.IsMatch(d) ? d : ColumnDefinition(d, ref id)).ToList();
            // a separate primary key on the identity column is already said; on other columns it stays a unique key
            if (id != null)
                defs = defs.Select(d => PkConstraint.Replace(d, m =>
                {
                    var cols = m.Groups[2].Value.Split(',').Select(c => Regex.Replace(c, @"\s+(ASC|DESC)\s*$", "", I).Trim().Trim('[', ']')).ToList();
                    // When the table has an identity column, a PRIMARY KEY constraint naming any
                    // other columns is written as UNIQUE. Those columns then do not form the
                    // table's primary key, as they would in SQL Server Compact. A PRIMARY KEY on
                    // just the identity column becomes "CHECK (1)", which has no effect, because
                    // the column is already the rowid key.
                    return cols.Count == 1 && cols[0].Equals(id, StringComparison.OrdinalIgnoreCase) ? "CHECK (1)" : m.Groups[1].Value + "UNIQUE (" + m.Groups[2].Value + ")";
                })).ToList();
            return s.Substring(0, open + 1) + string.Join(",", defs) + s.Substring(close);
        }

        static string ColumnDefinition(string def, ref string identityName)
        {
            Match m = ColumnDef.Match(def);
            if (!m.Success) return def;
            string name = m.Groups[1].Value, type = m.Groups[2].Value.Trim('[', ']'), size = m.Groups[3].Value, rest = m.Groups[4].Value;
            rest = DefaultCall.Replace(rest, "DEFAULT ($1)");
            if (Regex.IsMatch(rest, @"\bIDENTITY\b", I))
            {
                identityName = name.Trim('[', ']', '"');
                // The IDENTITY seed and increment are dropped here. The column always numbers from
                // 1 upward in steps of 1, as SQLite AUTOINCREMENT does, whatever the declaration
                // says. In SQL Server Compact, IDENTITY(100, 5) starts at 100 and steps by 5.
                rest = Regex.Replace(rest, @"\bIDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?|\bPRIMARY\s+KEY\b", "", I);
                return m.Groups[0].Value.Substring(0, m.Groups[1].Index - m.Index) + name + " integer PRIMARY KEY AUTOINCREMENT" + rest;
            }
            string collate = !caseSensitive && TextTypes.IsMatch(type) && !Regex.IsMatch(rest, @"\bCOLLATE\b", I) ? " COLLATE NOCASE" : "";
            return m.Groups[0].Value.Substring(0, m.Groups[1].Index - m.Index) + name + " " + type + Regex.Replace(size, @"\s+", "") + collate + rest;
        }

        static readonly Regex InsertValues = new Regex(@"^(\s*INSERT\s+INTO\s+(?:\[[^\]]+\]|\w+))\s*\(([^)]*)\)\s*VALUES\s*\((.*)\)\s*$", I | RegexOptions.Singleline);
        static readonly Regex TextCall = new Regex(@"^(?:(SUBSTRING|UPPER|LOWER|LTRIM|RTRIM|REPLACE)\s*\(|CAST\s*\(.*\bAS\s+\[?(N?VARCHAR|N?CHAR|NTEXT|TEXT)\b[^()]*(\([^()]*\))?\s*\)$|CE_CONVERT\s*\(\s*'(N?VARCHAR|N?CHAR|NTEXT)\b)", I | RegexOptions.Singleline);

        // INSERT ... (a, b) VALUES (DEFAULT, x): SQLite has no DEFAULT value keyword, so such columns are left out
        static string TranslateInsertDefaults(string s)
        {
            Match m = InsertValues.Match(s);
            if (!m.Success) return s;
            var cols = SplitTop(m.Groups[2].Value);
            var vals = SplitTop(m.Groups[3].Value);
            if (cols.Count != vals.Count) return s;
            var keep = Enumerable.Range(0, cols.Count).Where(i => cols[i].Trim().Length > 0 && !vals[i].Trim().Equals("DEFAULT", StringComparison.OrdinalIgnoreCase)).ToList();
            if (keep.Count == cols.Count) return s;
            if (keep.Count == 0) return m.Groups[1].Value + " DEFAULT VALUES";
            return m.Groups[1].Value + " (" + string.Join(",", keep.Select(i => cols[i])) + ") VALUES (" + string.Join(",", keep.Select(i => vals[i])) + ")";
        }

        // '+' joins text where an operand is a text literal or a text-valued call: SQLite joins with '||'
        static string Concatenation(string s)
        {
            if (s.IndexOf('+') < 0) return s;
            var sb = new StringBuilder(s);
            for (int i = s.Length - 1; i >= 0; i--)
                if (s[i] == '+' && (TextBefore(s, i) || TextAfter(s, i))) { sb.Remove(i, 1); sb.Insert(i, "||"); }
            return sb.ToString();
        }

        static bool TextBefore(string s, int i)
        {
            int j = i - 1;
            while (j >= 0 && char.IsWhiteSpace(s[j])) j--;
            if (j < 0) return false;
            if (s[j] == '\u0002') return true;
            if (s[j] != ')') return false;
            int depth = 0, k = j;
            for (; k >= 0; k--) { if (s[k] == ')') depth++; else if (s[k] == '(' && --depth == 0) break; }
            if (k < 0) return false;
            int w = k - 1;
            while (w >= 0 && char.IsWhiteSpace(s[w])) w--;
            while (w >= 0 && (char.IsLetterOrDigit(s[w]) || s[w] == '_')) w--;
            return TextCall.IsMatch(s.Substring(w + 1, j - w));
        }

        static bool TextAfter(string s, int i)
        {
            int j = i + 1;
            while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
            if (j >= s.Length) return false;
            if (s[j] == '\u0001') return true;
            int w = j;
            while (w < s.Length && (char.IsLetterOrDigit(s[w]) || s[w] == '_')) w++;
            int k = w;
            while (k < s.Length && char.IsWhiteSpace(s[k])) k++;
            if (w == j || k >= s.Length || s[k] != '(') return false;
            int depth = 0, e = k;
            for (; e < s.Length; e++) { if (s[e] == '(') depth++; else if (s[e] == ')' && --depth == 0) break; }
            return e < s.Length && TextCall.IsMatch(s.Substring(j, e - j));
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

        static readonly Dictionary<string, Regex> likeCache = new Dictionary<string, Regex>();

        static Regex LikeRegex(string pattern, string escape)
        {
            if (pattern == null) return null;
            string key = pattern + "\u0000" + escape;
            lock (likeCache)
            {
                Regex r;
                if (likeCache.TryGetValue(key, out r)) return r;
                var sb = new StringBuilder("^");
                for (int i = 0; i < pattern.Length; i++)
                {
                    char ch = pattern[i];
                    int close;
                    if (!string.IsNullOrEmpty(escape) && ch == escape[0] && i + 1 < pattern.Length) sb.Append(Regex.Escape(pattern[++i].ToString()));
                    else if (ch == '%') sb.Append(".*");
                    else if (ch == '_') sb.Append('.');
                    else if (ch == '[' && (close = pattern.IndexOf(']', i + 2)) > 0)
                    {
                        string set = pattern.Substring(i + 1, close - i - 1);
                        bool not = set.StartsWith("^");
                        sb.Append(not ? "[^" : "[").Append(set.Substring(not ? 1 : 0).Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                        i = close;
                    }
                    else sb.Append(Regex.Escape(ch.ToString()));
                }
                r = new Regex(sb.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);
                if (likeCache.Count < 1000) likeCache[key] = r;
                return r;
            }
        }

        // GUIDs are kept as upper-case text, as the databases' seed rows and the code's literals write them
        public static string FormatGuid(Guid g) { return g.ToString().ToUpperInvariant(); }
        internal static readonly Regex GuidText = new Regex(@"^\{?[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}\}?$");

        public static string FormatDate(DateTime d)
        {
            // a date without time is stored as yyyy-MM-dd, so that both "= '2026-01-31'" and ranges compare as text
            return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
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

        // declared column types of the n-th statement of the text that returns columns; an expression column takes the
        // type its CAST names, as SQL CE types it
        public static string[] DeclaredTypes(SqliteConnection c, string sql, int n)
        {
            string tail = sql;
            while (!string.IsNullOrWhiteSpace(tail))
            {
                SQLitePCL.sqlite3_stmt stmt;
                string text = tail;
                if (SQLitePCL.raw.sqlite3_prepare_v2(c.Handle, text, out stmt, out tail) != 0) return null;
                using (stmt)
                {
                    int count = stmt.IsInvalid ? 0 : SQLitePCL.raw.sqlite3_column_count(stmt);
                    if (count > 0 && n-- == 0)
                    {
                        string[] types = Enumerable.Range(0, count).Select(i => SQLitePCL.raw.sqlite3_column_decltype(stmt, i).utf8_to_string()).ToArray();
                        string[] casts = types.Contains(null) ? CastTypes(text.Substring(0, text.Length - tail.Length), count) : null;
                        return casts == null ? types : types.Select((t, i) => t ?? casts[i]).ToArray();
                    }
                }
            }
            return null;
        }

        static readonly Regex SelectStart = new Regex(@"^\s*SELECT\s+(?:ALL\s+|DISTINCT\s+)?", I);
        static readonly Regex SelectEnd = new Regex(@"\G(FROM|WHERE|GROUP|ORDER|LIMIT|UNION|HAVING)\b", I);
        static readonly Regex CastColumn = new Regex(@"^\s*CAST\s*\(.*\bAS\s+\[?(\w+)\]?\s*(\([^()]*\))?\s*\)(\s+(AS\s+)?(\[[^\]]*\]|""[^""]*""|\w+))?\s*$", I | RegexOptions.Singleline);

        // the type each item of a statement's SELECT list names by its CAST (null for other items; null where the items
        // are not the columns one for one)
        static string[] CastTypes(string sql, int count)
        {
            Match m = SelectStart.Match(sql);
            if (!m.Success) return null;
            int i = TopLevelEnd(sql, m.Length, at => sql[at] == ';' || !char.IsLetterOrDigit(sql[at - 1]) && SelectEnd.IsMatch(sql, at));
            var items = SplitTop(sql.Substring(m.Length, i - m.Length));
            return items.Count == count ? items.Select(x => CastColumn.Match(x) is Match c && c.Success ? c.Groups[1].Value : null).ToArray() : null;
        }

        // the first place from start where stop holds outside literals, [names] and parentheses; s.Length if there is none
        public static int TopLevelEnd(string s, int start, Func<int, bool> stop)
        {
            int depth = 0;
            char close = '\0';
            for (int i = start; i < s.Length; i++)
            {
                char ch = s[i];
                if (close != '\0') { if (ch == close) close = '\0'; }
                else if (ch == '\'' || ch == '"') close = ch;
                else if (ch == '[') close = ']';
                else if (ch == '(') depth++;
                else if (ch == ')') depth--;
                else if (depth == 0 && stop(i)) return i;
            }
            return s.Length;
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
            // NOCASE ignores case in every script, as SQL CE's collation does (SQLite's own folds A-Z only), and trailing
            // spaces, as SQL Server's = on text does; indexes made with SQLite's NOCASE (sqlite3 tool) are rebuilt once
            // in this order, marked by the application_id
            c.CreateCollation("NOCASE", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "PRAGMA application_id";
                if ((long)cmd.ExecuteScalar() != 0x43453031)
                {
                    cmd.CommandText = "REINDEX NOCASE; PRAGMA application_id = " + 0x43453031;
                    try { cmd.ExecuteNonQuery(); } catch (SqliteException) { }
                }
            }
            c.CreateFunction("GETDATE", () => FormatDate(DateTime.Now), false);
            // LIKE as T-SQL has it: case-insensitive in every script, with [abc] / [^abc] character sets; UPPER likewise
            c.CreateFunction("like", (string pattern, object value) => LikeRegex(pattern, null) is Regex r && value != null ? (bool?)r.IsMatch(Convert.ToString(value, CultureInfo.InvariantCulture)) : null, true);
            c.CreateFunction("like", (string pattern, object value, string escape) => LikeRegex(pattern, escape) is Regex r && value != null ? (bool?)r.IsMatch(Convert.ToString(value, CultureInfo.InvariantCulture)) : null, true);
            c.CreateFunction("upper", (string v) => v == null ? null : v.ToUpperInvariant(), true);
            c.CreateFunction("DATEADD", (string part, long n, object d) => ToDate(d) is DateTime x ? FormatDate(DateAdd(part, n, x)) : null, true);
            c.CreateFunction("DATEDIFF", (string part, object a, object b) => ToDate(a) is DateTime x && ToDate(b) is DateTime y ? (long?)DateDiff(part, x, y) : null, true);
            c.CreateFunction("DATEPART", (string part, object d) => ToDate(d) is DateTime x ? (long?)DatePart(part, x) : null, true);
            // Only the type name and the value are passed to ConvertTo, so a third style argument
            // is ignored. CONVERT(nvarchar, d, 103) gives the same text as CONVERT(nvarchar, d),
            // the yyyy-MM-dd form from FormatDate. SQL Server formats dates by the style number.
            c.CreateFunction("CE_CONVERT", (object[] a) => ConvertTo((string)a[0], a[1]), true);
            c.CreateFunction("CE_TYPENAME", (string t) => t == null ? null : Regex.Replace(t, @"\s*\(.*$", "").ToLowerInvariant(), true);
            c.CreateFunction("CE_TYPESIZE", (string t, long part) => TypeSize(t, part), true);
            // a view that no longer compiles (a column of its tables dropped) is left out of INFORMATION_SCHEMA.COLUMNS
            c.CreateFunction("CE_COMPILES", (string view) =>
            {
                SQLitePCL.sqlite3_stmt stmt;
                int rc = SQLitePCL.raw.sqlite3_prepare_v2(c.Handle, "SELECT * FROM \"" + view.Replace("\"", "\"\"") + "\"", out stmt);
                stmt.Dispose();
                return rc == 0;
            }, false);
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = SchemaTables;
                cmd.ExecuteNonQuery();
            }
        }

        // length (part 0), precision (1) or scale (2) of a declared type, as INFORMATION_SCHEMA.COLUMNS shows them
        static long? TypeSize(string t, long part)
        {
            string name = Regex.Replace(t ?? "", @"\s*\(.*$", "").ToLowerInvariant();
            Match m = Regex.Match(t ?? "", @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
            if (part == 0)
            {
                if (name == "ntext") return 536870911;
                if (name == "text" || name == "image") return 1073741823;
                if (Regex.IsMatch(name, "char|binary")) return m.Success ? long.Parse(m.Groups[1].Value) : name.StartsWith("n") ? 4000 : 1;
                return null;
            }
            switch (name)
            {
                case "numeric": case "decimal": return part == 1 ? (m.Success ? long.Parse(m.Groups[1].Value) : 18) : (m.Success && m.Groups[2].Success ? long.Parse(m.Groups[2].Value) : 0);
                case "money": return part == 1 ? 19 : 4;
                case "int": case "integer": return part == 1 ? 10 : (long?)null;
                case "bigint": return part == 1 ? 19 : (long?)null;
                case "smallint": return part == 1 ? 5 : (long?)null;
                case "tinyint": return part == 1 ? 3 : (long?)null;
                case "float": return part == 1 ? 15 : (long?)null;
                case "real": return part == 1 ? 7 : (long?)null;
                default: return null;
            }
        }

        // INFORMATION_SCHEMA as temporary tables with declared SQL CE column types (so readers type them), filled
        // from SQLite's catalog before each command that reads them.
        const string SchemaTables = @"
CREATE TEMP TABLE INFORMATION_SCHEMA_TABLES (TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) COLLATE NOCASE, TABLE_TYPE nvarchar(128), TABLE_GUID uniqueidentifier, DESCRIPTION nvarchar(4000), TABLE_PROPID bigint, DATE_CREATED datetime, DATE_MODIFIED datetime);
CREATE TEMP TABLE INFORMATION_SCHEMA_VIEWS (TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) COLLATE NOCASE, VIEW_DEFINITION ntext, CHECK_OPTION nvarchar(10), IS_UPDATABLE nvarchar(3));
CREATE TEMP TABLE INFORMATION_SCHEMA_COLUMNS (TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) COLLATE NOCASE, COLUMN_NAME nvarchar(128) COLLATE NOCASE, ORDINAL_POSITION int,
 COLUMN_HASDEFAULT bit, COLUMN_DEFAULT ntext, COLUMN_FLAGS int, IS_NULLABLE nvarchar(3), DATA_TYPE nvarchar(128), CHARACTER_MAXIMUM_LENGTH int, CHARACTER_OCTET_LENGTH int,
 NUMERIC_PRECISION smallint, NUMERIC_SCALE smallint, DATETIME_PRECISION int, AUTOINC_MIN bigint, AUTOINC_MAX bigint, AUTOINC_NEXT bigint, AUTOINC_SEED bigint, AUTOINC_INCREMENT bigint, DESCRIPTION nvarchar(4000));
CREATE TEMP TABLE INFORMATION_SCHEMA_INDEXES (TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) COLLATE NOCASE, INDEX_NAME nvarchar(128) COLLATE NOCASE, PRIMARY_KEY bit, ""UNIQUE"" bit, CLUSTERED bit,
 ORDINAL_POSITION int, COLUMN_NAME nvarchar(128) COLLATE NOCASE, COLLATION smallint, NULLS int);
CREATE TEMP TABLE INFORMATION_SCHEMA_TABLE_CONSTRAINTS (CONSTRAINT_CATALOG nvarchar(128), CONSTRAINT_SCHEMA nvarchar(128), CONSTRAINT_NAME nvarchar(128) COLLATE NOCASE, TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) COLLATE NOCASE, CONSTRAINT_TYPE nvarchar(20));
CREATE TEMP TABLE INFORMATION_SCHEMA_KEY_COLUMN_USAGE (CONSTRAINT_CATALOG nvarchar(128), CONSTRAINT_SCHEMA nvarchar(128), CONSTRAINT_NAME nvarchar(128) COLLATE NOCASE, TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) COLLATE NOCASE, COLUMN_NAME nvarchar(128) COLLATE NOCASE, ORDINAL_POSITION int);
CREATE TEMP TABLE INFORMATION_SCHEMA_REFERENTIAL_CONSTRAINTS (CONSTRAINT_CATALOG nvarchar(128), CONSTRAINT_SCHEMA nvarchar(128), CONSTRAINT_NAME nvarchar(128) COLLATE NOCASE, CONSTRAINT_TABLE_NAME nvarchar(128) COLLATE NOCASE,
 UNIQUE_CONSTRAINT_CATALOG nvarchar(128), UNIQUE_CONSTRAINT_SCHEMA nvarchar(128), UNIQUE_CONSTRAINT_NAME nvarchar(128) COLLATE NOCASE, UNIQUE_CONSTRAINT_TABLE_NAME nvarchar(128) COLLATE NOCASE, MATCH_OPTION nvarchar(7), UPDATE_RULE nvarchar(11), DELETE_RULE nvarchar(11));
CREATE TEMP TABLE INFORMATION_SCHEMA_PROVIDER_TYPES (TYPE_NAME nvarchar(128), DATA_TYPE smallint, COLUMN_SIZE int, LITERAL_PREFIX nvarchar(128), LITERAL_SUFFIX nvarchar(128), CREATE_PARAMS nvarchar(128), IS_NULLABLE bit, CASE_SENSITIVE bit, SEARCHABLE int, FIXED_PREC_SCALE bit, AUTO_UNIQUE_VALUE bit);
INSERT INTO INFORMATION_SCHEMA_PROVIDER_TYPES (TYPE_NAME, DATA_TYPE, COLUMN_SIZE, LITERAL_PREFIX, LITERAL_SUFFIX, CREATE_PARAMS, IS_NULLABLE, CASE_SENSITIVE, SEARCHABLE, FIXED_PREC_SCALE, AUTO_UNIQUE_VALUE) VALUES
 ('smallint', 2, 5, NULL, NULL, NULL, 1, 0, 2, 1, 0), ('int', 3, 10, NULL, NULL, NULL, 1, 0, 2, 1, 1), ('real', 4, 7, NULL, NULL, NULL, 1, 0, 2, 0, 0),
 ('float', 5, 15, NULL, NULL, NULL, 1, 0, 2, 0, 0), ('money', 6, 19, '$', NULL, NULL, 1, 0, 2, 1, 0), ('bit', 11, 1, NULL, NULL, NULL, 1, 0, 2, 1, 0),
 ('tinyint', 17, 3, NULL, NULL, NULL, 1, 0, 2, 1, 1), ('bigint', 20, 19, NULL, NULL, NULL, 1, 0, 2, 1, 1), ('uniqueidentifier', 72, 16, '''', '''', NULL, 1, 0, 2, 0, 0),
 ('varbinary', 128, 8000, '0x', NULL, 'max length', 1, 0, 2, 0, 0), ('binary', 128, 8000, '0x', NULL, 'length', 1, 0, 2, 0, 0), ('image', 128, 1073741823, '0x', NULL, NULL, 1, 0, 1, 0, 0),
 ('nvarchar', 130, 4000, 'N''', '''', 'max length', 1, 0, 2, 0, 0), ('nchar', 130, 4000, 'N''', '''', 'length', 1, 0, 2, 0, 0), ('ntext', 130, 536870911, 'N''', '''', NULL, 1, 0, 1, 0, 0),
 ('numeric', 131, 38, NULL, NULL, 'precision,scale', 1, 0, 2, 1, 1), ('datetime', 135, 23, '''', '''', NULL, 1, 0, 2, 0, 0), ('rowversion', 128, 8, '0x', NULL, NULL, 0, 0, 2, 0, 0);
";

        /// <summary>
        /// AUTOINC_SEED and AUTOINC_INCREMENT are reported as 1 for every AUTOINCREMENT column,
        /// which matches how TranslateDdl builds those columns. DATETIME_PRECISION, COLUMN_FLAGS
        /// and the catalog and schema columns stay NULL. CLUSTERED is always 0, and every PRIMARY
        /// KEY is named "PK_" plus the table name, not by the constraint name given when it was
        /// created.
        /// </summary>
        const string Refresh = @"
DELETE FROM temp.INFORMATION_SCHEMA_TABLES; DELETE FROM temp.INFORMATION_SCHEMA_VIEWS; DELETE FROM temp.INFORMATION_SCHEMA_COLUMNS; DELETE FROM temp.INFORMATION_SCHEMA_INDEXES;
DELETE FROM temp.INFORMATION_SCHEMA_TABLE_CONSTRAINTS; DELETE FROM temp.INFORMATION_SCHEMA_KEY_COLUMN_USAGE; DELETE FROM temp.INFORMATION_SCHEMA_REFERENTIAL_CONSTRAINTS;
INSERT INTO temp.INFORMATION_SCHEMA_TABLES (TABLE_NAME, TABLE_TYPE) SELECT name, CASE type WHEN 'table' THEN 'TABLE' ELSE 'VIEW' END FROM main.sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%';
INSERT INTO temp.INFORMATION_SCHEMA_VIEWS (TABLE_NAME, VIEW_DEFINITION, CHECK_OPTION, IS_UPDATABLE) SELECT name, sql, 'NONE', 'NO' FROM main.sqlite_master WHERE type = 'view';
INSERT INTO temp.INFORMATION_SCHEMA_COLUMNS (TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, COLUMN_HASDEFAULT, COLUMN_DEFAULT, IS_NULLABLE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, CHARACTER_OCTET_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, AUTOINC_SEED, AUTOINC_INCREMENT)
 SELECT m.name, p.name, p.cid + 1, p.dflt_value IS NOT NULL, p.dflt_value, CASE WHEN p.""notnull"" OR p.pk THEN 'NO' ELSE 'YES' END,
 CASE WHEN p.pk AND lower(p.type) = 'integer' THEN 'int' ELSE CE_TYPENAME(p.type) END, CE_TYPESIZE(p.type, 0), CE_TYPESIZE(p.type, 0) * 2,
 CE_TYPESIZE(p.type, 1), CE_TYPESIZE(p.type, 2),
 CASE WHEN p.pk AND lower(p.type) = 'integer' AND m.sql LIKE '%AUTOINCREMENT%' THEN 1 END, CASE WHEN p.pk AND lower(p.type) = 'integer' AND m.sql LIKE '%AUTOINCREMENT%' THEN 1 END
 FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE (m.type = 'table' OR m.type = 'view' AND CE_COMPILES(m.name)) AND m.name NOT LIKE 'sqlite%';
INSERT INTO temp.INFORMATION_SCHEMA_INDEXES (TABLE_NAME, INDEX_NAME, PRIMARY_KEY, ""UNIQUE"", CLUSTERED, ORDINAL_POSITION, COLUMN_NAME, COLLATION, NULLS)
 SELECT m.name, CASE WHEN il.origin = 'pk' THEN 'PK_' || m.name ELSE il.name END, il.origin = 'pk', il.""unique"", 0, ii.seqno + 1, ii.name, CASE WHEN ii.""desc"" THEN 2 ELSE 1 END, 1
 FROM main.sqlite_master m JOIN pragma_index_list(m.name) il JOIN pragma_index_xinfo(il.name) ii WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%' AND ii.key = 1
 UNION ALL SELECT m.name, 'PK_' || m.name, 1, 1, 0, 1, p.name, 1, 1
 FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%' AND p.pk = 1 AND lower(p.type) = 'integer';
INSERT INTO temp.INFORMATION_SCHEMA_TABLE_CONSTRAINTS (CONSTRAINT_NAME, TABLE_NAME, CONSTRAINT_TYPE)
 SELECT DISTINCT INDEX_NAME, TABLE_NAME, CASE WHEN PRIMARY_KEY THEN 'PRIMARY KEY' ELSE 'UNIQUE' END FROM temp.INFORMATION_SCHEMA_INDEXES WHERE PRIMARY_KEY OR INDEX_NAME LIKE 'sqlite_autoindex%'
 UNION ALL SELECT DISTINCT 'FK_' || m.name || '_' || f.id, m.name, 'FOREIGN KEY' FROM main.sqlite_master m JOIN pragma_foreign_key_list(m.name) f WHERE m.type = 'table';
INSERT INTO temp.INFORMATION_SCHEMA_KEY_COLUMN_USAGE (CONSTRAINT_NAME, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION)
 SELECT INDEX_NAME, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION FROM temp.INFORMATION_SCHEMA_INDEXES WHERE PRIMARY_KEY OR INDEX_NAME LIKE 'sqlite_autoindex%'
 UNION ALL SELECT 'FK_' || m.name || '_' || f.id, m.name, f.""from"", f.seq + 1 FROM main.sqlite_master m JOIN pragma_foreign_key_list(m.name) f WHERE m.type = 'table';
INSERT INTO temp.INFORMATION_SCHEMA_REFERENTIAL_CONSTRAINTS (CONSTRAINT_NAME, CONSTRAINT_TABLE_NAME, UNIQUE_CONSTRAINT_NAME, UNIQUE_CONSTRAINT_TABLE_NAME, MATCH_OPTION, UPDATE_RULE, DELETE_RULE)
 SELECT DISTINCT 'FK_' || m.name || '_' || f.id, m.name, 'PK_' || f.""table"", f.""table"", 'SIMPLE', f.on_update, f.on_delete FROM main.sqlite_master m JOIN pragma_foreign_key_list(m.name) f WHERE m.type = 'table';
";

        // before a command reads INFORMATION_SCHEMA, its tables are filled from the catalog, when that changed since
        public static void RefreshSchema(SqliteCommand command, SqlCeConnection connection)
        {
            if (command.CommandText.IndexOf("INFORMATION_SCHEMA_", StringComparison.OrdinalIgnoreCase) < 0) return;
            using (var cmd = command.Connection.CreateCommand())
            {
                cmd.Transaction = command.Transaction;
                cmd.CommandText = "PRAGMA schema_version";
                long version = (long)cmd.ExecuteScalar();
                if (version == connection.SchemaVersion) return;
                cmd.CommandText = Refresh;
                cmd.ExecuteNonQuery();
                connection.SchemaVersion = version;
            }
        }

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
                // A date part this switch does not know is treated as days, where SQL Server
                // rejects an unrecognized date part. Day, dayofyear and weekday also land here,
                // and SQL Server adds days for those too.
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
                // A date part this switch does not know counts day boundaries, where SQL Server
                // rejects an unrecognized date part.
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
                // A date part this switch does not know returns the day of the month, where SQL
                // Server rejects an unrecognized date part.
                default: return d.Day;
            }
        }

        // CONVERT(type, value[, style]): the value in the storage form of the type
        static object ConvertTo(string type, object v)
        {
            if (v == null || v is DBNull) return null;
            object r = SqlCeDataReader.Convert(v, SqlCeDataReader.MapDeclaredType(type) ?? typeof(string));
            if (r is DateTime) return FormatDate((DateTime)r);
            if (r is bool) return (bool)r ? 1L : 0L;
            if (r is decimal || r is float) return Convert.ToDouble(r, CultureInfo.InvariantCulture);
            if (r is int || r is short || r is byte) return Convert.ToInt64(r, CultureInfo.InvariantCulture);
            if (r is Guid) return FormatGuid((Guid)r);
            return r;
        }
    }
}
