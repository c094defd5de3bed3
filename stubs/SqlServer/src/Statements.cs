// Part of the SQL Server stand-in: runs a batch statement by statement; administration statements work on the database
// files, catalog queries run on master's tables, everything else goes to SQLite through the SqlServerCe stand-in.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServer
{
    partial class Session
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        const string Name = @"(?:\[([^\]]+)\]|""([^""]+)""|N?'([^']*)'|(@\w+)|(\w+))";
        static readonly Regex UseDb = new Regex(@"^USE\s+" + Name + @"\s*$", I);
        static readonly Regex CreateDb = new Regex(@"^CREATE\s+DATABASE\s+" + Name + @"(.*)$", I);
        static readonly Regex DropDb = new Regex(@"^DROP\s+DATABASE\s+" + Name + @"\s*$", I);
        static readonly Regex BackupDb = new Regex(@"^BACKUP\s+DATABASE\s+" + Name + @"\s+TO\s+DISK\s*=\s*" + Name, I);
        static readonly Regex RestoreList = new Regex(@"^RESTORE\s+FILELISTONLY\s+FROM\s+DISK\s*=\s*" + Name, I);
        static readonly Regex RestoreDb = new Regex(@"^RESTORE\s+DATABASE\s+" + Name + @"\s+FROM\s+DISK\s*=\s*" + Name, I);
        // the client's catalog queries for SQL Server 2008 and later (GetSchema): the catalog exists, so its ELSE branch runs
        static readonly Regex IfCatalog = new Regex(@"^IF\s+OBJECT_ID\s*\(\s*'master\.\.\w+'\s*\)\s+IS\s+NULL\b.*\bELSE\s+EXEC\s+sp_executesql\s+N'((?:[^']|'')*)'", I);
        // the business objects' existence checks, IF [NOT] EXISTS(<select>) SELECT a ELSE SELECT b: one SELECT of a CASE
        static readonly Regex IfExists = new Regex(@"^IF\s+((?:NOT\s+)?EXISTS\s*\(.*\))\s*SELECT\s+([^;]+?)\s+ELSE\s+SELECT\s+([^;]+?)\s*$", I);
        static readonly Regex AlterDb = new Regex(@"^ALTER\s+DATABASE\b", I);
        static readonly Regex SetOption = new Regex(@"^SET\s+(?!IDENTITY_INSERT\b)(\w+)\s+(\w+)", I);
        static readonly Regex TranText = new Regex(@"^(BEGIN\s+TRAN(SACTION)?|COMMIT(\s+TRAN(SACTION)?)?|ROLLBACK(\s+TRAN(SACTION)?)?)\s*\w*\s*$", I);
        static readonly Regex ServerProperty = new Regex(@"SERVERPROPERTY\s*\(\s*N?'(\w+)'\s*\)", I);
        static readonly Regex Catalog = new Regex(@"\b(?:master\s*\.\s*(?:(?:dbo\s*)?\.\s*)?)?(?:(sys)\s*\.\s*(databases|master_files|sysprocesses)|(?:dbo\s*\.\s*)?(sysdatabases))\b", I);
        static readonly Regex DbId = new Regex(@"\bDB_ID\s*\(([^()]*)\)", I);
        static readonly Regex DbName = new Regex(@"\bDB_NAME\s*\(([^()]*)\)", I);
        bool fmtOnly, browse;

        void Batch(string sql, List<SqlCeParameter> parameters)
        {
            // the client's key-info query: "SET FMTONLY ON; <select> SET FMTONLY OFF;"
            var statements = Split(Regex.Replace(sql, @"\bSET\s+FMTONLY\s+(ON|OFF)\b", ";SET FMTONLY $1;", RegexOptions.IgnoreCase));
            for (int i = 0; i < statements.Count; i++)
            {
                try { Statement(statements[i], parameters, i < statements.Count - 1); }
                catch (Exception e) { Console.Error.WriteLine(e.Message + " in: " + statements[i]); Fail(e); return; }
            }
            if (statements.Count == 0) Done(0, 0, false);
        }

        void Statement(string st, List<SqlCeParameter> ps, bool more)
        {
            Match m;
            string text = st.Trim();
            if ((m = SetOption.Match(text)).Success)
            {
                bool on = m.Groups[2].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
                if (m.Groups[1].Value.Equals("FMTONLY", StringComparison.OrdinalIgnoreCase)) fmtOnly = on;
                if (m.Groups[1].Value.Equals("NO_BROWSETABLE", StringComparison.OrdinalIgnoreCase)) browse = on;
                // SET options other than FMTONLY and NO_BROWSETABLE are accepted and have no
                // effect.
                Done(0, 0, more);
            }
            else if ((m = UseDb.Match(text)).Success)
            {
                string name = Databases.Find(Value(m, 1, ps));
                if (name == null) throw new ServerError(911, "Database '" + Value(m, 1, ps) + "' does not exist. Make sure that the name is entered correctly.");
                string old = DatabaseName;
                Use(name);
                EnvChange(1, name, old);
                Done(0, 0, more);
            }
            else if (AlterDb.IsMatch(text))
            {
                // database options (single user, recovery...) have no meaning for a SQLite file
                Done(0, 0, more);
            }
            else if ((m = CreateDb.Match(text)).Success)
            {
                // Of CREATE DATABASE's clauses, only a COLLATE naming a _CS_ collation is used;
                // file specifications and other options are ignored.
                Databases.Create(Value(m, 1, ps), Regex.IsMatch(m.Groups[6].Value, @"COLLATE\s+\w*_CS_", I));
                Done(0, 0, more);
            }
            else if ((m = DropDb.Match(text)).Success)
            {
                Databases.Drop(Value(m, 1, ps));
                Done(0, 0, more);
            }
            else if ((m = BackupDb.Match(text)).Success)
            {
                Databases.Backup(Value(m, 1, ps), Value(m, 6, ps));
                Done(0, 0, more);
            }
            else if ((m = RestoreList.Match(text)).Success)
            {
                string file = Databases.LocalPath(Value(m, 1, ps));
                if (!File.Exists(file)) throw new ServerError(3201, "Cannot open backup device '" + file + "'.");
                string n = Path.GetFileNameWithoutExtension(file);
                // The logical names come from the backup file's own name rather than from the
                // database the backup holds, where SQL Server reads them from the backup; the
                // physical paths are where this server would place that database.
                Run("SELECT @n AS LogicalName, @f AS PhysicalName, 'D' AS Type, 'PRIMARY' AS FileGroupName, 1 AS FileId UNION ALL SELECT @n || '_log', @l, 'L', NULL, 2",
                    new List<SqlCeParameter> { new SqlCeParameter("@n", n), new SqlCeParameter("@f", Databases.PathOf(n)), new SqlCeParameter("@l", Databases.LogPathOf(n)) }, more, Master());
            }
            else if ((m = RestoreDb.Match(text)).Success)
            {
                // REPLACE anywhere after the device counts; MOVE and other RESTORE options are
                // ignored, and the file always goes into the folder under the database's name.
                Databases.Restore(Value(m, 1, ps), Value(m, 6, ps), Regex.IsMatch(text.Substring(m.Length), @"\bREPLACE\b", I));
                Done(0, 0, more);
            }
            else if ((m = IfCatalog.Match(text)).Success) Statement(m.Groups[1].Value.Replace("''", "'"), ps, more);
            else if ((m = IfExists.Match(text)).Success) Statement("SELECT CASE WHEN " + m.Groups[1].Value + " THEN " + m.Groups[2].Value + " ELSE " + m.Groups[3].Value + " END", ps, more);
            else if ((m = TranText.Match(text)).Success)
            {
                if (text.StartsWith("BEGIN", StringComparison.OrdinalIgnoreCase)) Begin(); else End(text.StartsWith("COMMIT", StringComparison.OrdinalIgnoreCase));
                Done(0, 0, more);
            }
            else
            {
                text = ServerProperty.Replace(text, p => Property(p.Groups[1].Value));
                text = Regex.Replace(text, @"@@VERSION\b", "'Microsoft SQL Server " + Program.ProductVersion + " (SQLite stand-in)'", RegexOptions.IgnoreCase);
                // @@TRANCOUNT is only ever 0 or 1, since transactions do not nest here.
                text = Regex.Replace(text, @"@@TRANCOUNT\b", transaction == null ? "0" : "1", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"@@SPID\b", Spid.ToString(), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\bDB_NAME\s*\(\s*\)", "'" + DatabaseName + "'", RegexOptions.IgnoreCase);
                text = ServerDdl(text);
                // the database's own objects: sysobjects and OBJECT_ID('[dbo].[name]'[, type]) over SQLite's catalog
                text = Regex.Replace(text, @"(?<![\w.])(?:\[?dbo\]?\s*\.\s*)?\[?sysobjects\]?", "(SELECT rowid AS id, name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'K' END AS xtype FROM sqlite_master)", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\bOBJECT_ID\s*\(\s*([^,()]+?)\s*(?:,\s*N?'(\w+)'\s*)?\)", o => "(SELECT rowid FROM sqlite_master WHERE type IN (" + (o.Groups[2].Value.ToUpperInvariant() == "U" ? "'table'" : o.Groups[2].Value.ToUpperInvariant() == "V" ? "'view'" : "'table','view'")
                    + ") AND lower(name) = lower(replace(replace(replace(replace(" + o.Groups[1].Value + ", '[dbo].', ''), 'dbo.', ''), '[', ''), ']', '')))", RegexOptions.IgnoreCase);
                bool catalog = Catalog.IsMatch(text) || DbId.IsMatch(text) || DbName.IsMatch(text);
                text = Catalog.Replace(text, c => c.Groups[3].Success ? "sysdatabases" : "sys_" + c.Groups[2].Value.ToLowerInvariant());
                // the default schema: [dbo].[Table] -> [Table]
                text = Regex.Replace(text, @"(?<![\w\].])(\[dbo\]|\bdbo)\s*\.\s*(?=[\[\w""])", "", RegexOptions.IgnoreCase);
                if (catalog)
                {
                    text = DbId.Replace(text, c => "(SELECT database_id FROM sys_databases WHERE name = " + c.Groups[1].Value + ")");
                    text = DbName.Replace(text, c => "(SELECT name FROM sys_databases WHERE database_id = " + c.Groups[1].Value + ")");
                    using (var master = Master())
                    {
                        Databases.RefreshCatalog(master);
                        Run(text, ps, more, master);
                    }
                }
                else Run(text, ps, more, db);
            }
        }

        // storage clauses of SQL Server DDL that SQL CE (and so the translation) does not have
        static string ServerDdl(string text)
        {
            if (!Regex.IsMatch(text, @"^\s*(CREATE|ALTER)\b", RegexOptions.IgnoreCase)) return text;
            // Enabling or disabling a constraint becomes a query that returns nothing, so
            // constraints stay as they are.
            if (Regex.IsMatch(text, @"^\s*ALTER\s+TABLE\s+\S+\s+(NO)?CHECK\s+CONSTRAINT\b", RegexOptions.IgnoreCase)) return "SELECT 0 WHERE 0";
            text = Regex.Replace(text, @"\b(NON)?CLUSTERED\b", "", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\bWITH\s*\(\s*(PAD_INDEX|STATISTICS_NORECOMPUTE|IGNORE_DUP_KEY|ALLOW_ROW_LOCKS|ALLOW_PAGE_LOCKS|FILLFACTOR|SORT_IN_TEMPDB|DROP_EXISTING|ONLINE|DATA_COMPRESSION)\b[^)]*\)", "", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\b(TEXTIMAGE_)?ON\s+\[PRIMARY\]", "", RegexOptions.IgnoreCase);
            return Regex.Replace(text, @"\bWITH\s+(NO)?CHECK\s+(?=ADD\b)", "", RegexOptions.IgnoreCase);
        }

        static SqlCeConnection Master() { return Databases.Open("master"); }

        string Property(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "productversion": return "'" + Program.ProductVersion + "'";
                case "productlevel": return "'SP4'";
                case "edition": return "'Express Edition'";
                case "servername": case "machinename": return "'127.0.0.1'";
                case "instancedefaultdatapath": case "instancedefaultlogpath": case "instancedefaultbackuppath": return "'" + Program.Folder + "'";
                default: return "NULL";
            }
        }

        // a name written in the statement, or the value of the parameter standing for it
        static string Value(Match m, int first, List<SqlCeParameter> ps)
        {
            for (int g = first; g < first + 5; g++)
                if (m.Groups[g].Success)
                {
                    if (g == first + 3)
                    {
                        var p = ps.FirstOrDefault(x => x.ParameterName.TrimStart('@').Equals(m.Groups[g].Value.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                        if (p == null) throw new ServerError(137, "Must declare the scalar variable \"" + m.Groups[g].Value + "\".");
                        return Convert.ToString(p.Value, CultureInfo.InvariantCulture);
                    }
                    return m.Groups[g].Value;
                }
            return "";
        }

        // splits on ';' outside literals, brackets and parentheses
        static List<string> Split(string sql)
        {
            var list = new List<string>();
            for (int start = 0; start <= sql.Length; )
            {
                int end = SqlCeTranslator.TopLevelEnd(sql, start, at => sql[at] == ';');
                string part = sql.Substring(start, end - start);
                if (part.Trim().Length > 0) list.Add(part);
                start = end + 1;
            }
            return list;
        }

        void Run(string text, List<SqlCeParameter> ps, bool more, SqlCeConnection connection)
        {
            bool isSelect = Regex.IsMatch(text, @"^\s*(\(\s*)*(SELECT|WITH)\b", RegexOptions.IgnoreCase);
            if (fmtOnly && !isSelect) { Done(0, 0, more); return; }
            using (var cmd = new SqlCeCommand(text, connection))
            {
                if (connection == db) cmd.Transaction = transaction;
                foreach (var p in ps) cmd.Parameters.Add(new SqlCeParameter(p.ParameterName, p.Value));
                if (!isSelect) { Done(0x0010, Math.Max(0, cmd.ExecuteNonQuery()), more, 0xC3); return; }
                using (var r = cmd.ExecuteReader(fmtOnly ? CommandBehavior.SchemaOnly : CommandBehavior.Default))
                {
                    if (r.FieldCount == 0) Done(0, 0, more); else ResultSet(r, more);
                }
            }
        }
    }
}
