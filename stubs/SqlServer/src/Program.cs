// Stand-in for SQL Server: a TDS server on 127.0.0.1 that hands each statement to SQLite through the SQL Server Compact
// stand-in (its dialect translation), one SQLite file <name>.mdf per database. Usage: SqlServer PORT FOLDER
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    static class Program
    {
        internal static string Folder;
        internal const string ProductVersion = "11.0.7001.0";
        internal static readonly ConcurrentDictionary<Session, string> Sessions = new ConcurrentDictionary<Session, string>();

        static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            Folder = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
            Directory.CreateDirectory(Folder);
            Databases.Init();
            // statements that fail are written to ERRORLOG in the folder
            Console.SetError(new StreamWriter(Path.Combine(Folder, "ERRORLOG"), true) { AutoFlush = true });
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port + " (" + Folder + ")");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var session = new Session(client);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }

    // The databases are the .mdf files in the folder; master.mdf holds the catalog tables the code reads (sys.databases...).
    static class Databases
    {
        internal static readonly object Lock = new object();

        internal static void Init()
        {
            string master = PathOf("master");
            // master.mdf is rebuilt empty at every start with only these catalog tables, which
            // RefreshCatalog refills before each catalog query; in SQL Server, master persists and
            // is never rebuilt.
            if (File.Exists(master)) File.Delete(master);
            new SqlCeEngine("Data Source=" + master).CreateDatabase();
            using (var c = Open("master"))
                Run(c, @"CREATE TABLE sys_databases (name nvarchar(128), database_id int, create_date datetime, state int, compatibility_level int);
CREATE TABLE sysdatabases (name nvarchar(128), dbid int, sid varbinary(85), crdate datetime, filename nvarchar(260), cmptlevel int);
CREATE TABLE sys_master_files (database_id int, file_id int, type int, name nvarchar(128), physical_name nvarchar(260), size int);
CREATE TABLE sys_sysprocesses (spid int, dbid int, loginame nvarchar(128), status nvarchar(30));");
            // msdb keeps the backup history the main program reads (backupset), across the server's starts
            if (File.Exists(PathOf("msdb"))) return;
            new SqlCeEngine("Data Source=" + PathOf("msdb")).CreateDatabase();
            using (var c = Open("msdb"))
                Run(c, "CREATE TABLE backupset (database_name nvarchar(128), backup_finish_date datetime)");
        }

        internal static string PathOf(string name) { return Path.Combine(Program.Folder, name + ".mdf"); }

        // the log file the catalog and RESTORE FILELISTONLY name beside each database (there is none on disk)
        internal static string LogPathOf(string name) { return Path.Combine(Program.Folder, name + "_log.ldf"); }

        internal static List<string> Names()
        {
            var names = Directory.GetFiles(Program.Folder, "*.mdf").Select(Path.GetFileNameWithoutExtension).Where(n => !n.Equals("master", StringComparison.OrdinalIgnoreCase)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
            names.Insert(0, "master");
            return names;
        }

        // the name as stored (databases are found without regard to case), or null
        internal static string Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return "master";
            return Names().FirstOrDefault(n => n.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        // a database's id from its place in Names(): master is 1, the others follow from 5; 0 for a name not there
        static int IdAt(int index) { return index < 0 ? 0 : index == 0 ? 1 : index + 4; }

        static int Id(List<string> names, string name) { return IdAt(names.FindIndex(n => n.Equals(name, StringComparison.OrdinalIgnoreCase))); }

        internal static SqlCeConnection Open(string name)
        {
            var c = new SqlCeConnection("Data Source=" + PathOf(name));
            c.Open();
            return c;
        }

        internal static void Run(SqlCeConnection c, string sql, params SqlCeParameter[] ps)
        {
            foreach (string st in sql.Split(';').Where(s => s.Trim().Length > 0))
                using (var cmd = new SqlCeCommand(st, c))
                {
                    foreach (var p in ps) cmd.Parameters.Add(new SqlCeParameter(p.ParameterName, p.Value));
                    cmd.ExecuteNonQuery();
                }
        }

        // fills master's catalog tables from the folder and the open sessions
        internal static void RefreshCatalog(SqlCeConnection master)
        {
            lock (Lock)
            {
                Run(master, "DELETE FROM sys_databases; DELETE FROM sysdatabases; DELETE FROM sys_master_files; DELETE FROM sys_sysprocesses");
                List<string> names = Names();
                for (int i = 0; i < names.Count; i++)
                {
                    string n = names[i], f = PathOf(n);
                    var p = new[] { new SqlCeParameter("@n", n), new SqlCeParameter("@id", IdAt(i)), new SqlCeParameter("@f", f), new SqlCeParameter("@l", LogPathOf(n)),
                        new SqlCeParameter("@d", File.GetCreationTime(f)), new SqlCeParameter("@s", (int)(new FileInfo(f).Length / 8192)) };
                    // state is always 0 (online) and compatibility_level always 110, whatever the
                    // database; the log row has size 1 and no file behind it.
                    Run(master, "INSERT INTO sys_databases (name, database_id, create_date, state, compatibility_level) VALUES (@n, @id, @d, 0, 110);" +
                        "INSERT INTO sysdatabases (name, dbid, crdate, filename, cmptlevel) VALUES (@n, @id, @d, @f, 110);" +
                        "INSERT INTO sys_master_files (database_id, file_id, type, name, physical_name, size) VALUES (@id, 1, 0, @n, @f, @s);" +
                        "INSERT INTO sys_master_files (database_id, file_id, type, name, physical_name, size) VALUES (@id, 2, 1, @n || '_log', @l, 1)", p);
                }
                foreach (var s in Program.Sessions)
                    Run(master, "INSERT INTO sys_sysprocesses (spid, dbid, loginame, status) VALUES (@spid, @dbid, @login, 'sleeping')",
                        new SqlCeParameter("@spid", s.Key.Spid), new SqlCeParameter("@dbid", Id(names, s.Key.DatabaseName)), new SqlCeParameter("@login", s.Value));
            }
        }

        internal static void Create(string name, bool caseSensitive)
        {
            if (Find(name) != null) throw new ServerError(1801, "Database '" + name + "' already exists. Choose a different database name.");
            new SqlCeEngine("Data Source=" + PathOf(name) + (caseSensitive ? ";Case Sensitive=True" : "")).CreateDatabase();
        }

        internal static void Drop(string name)
        {
            string n = Find(name);
            if (n == null || n == "master") throw new ServerError(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
            // No check is made for sessions using the database, unlike SQL Server, which refuses
            // to drop a database that is in use.
            File.Delete(PathOf(n));
        }

        // a backup file is a SQLite copy of the database, its table backup_header naming the database it holds (RESTORE HEADERONLY's
        // DatabaseName)
        internal static void Backup(string name, string file)
        {
            string n = Find(name);
            if (n == null) throw new ServerError(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            file = LocalPath(file);
            // An existing backup file is always overwritten, unlike SQL Server, which by default
            // appends a new backup set to the media.
            if (File.Exists(file)) File.Delete(file);
            Copy(PathOf(n), file);
            Sqlite(file, "CREATE TABLE backup_header (DatabaseName TEXT); INSERT INTO backup_header VALUES ($n)", n);
            using (var c = Open("msdb"))
                Run(c, "INSERT INTO backupset (database_name, backup_finish_date) VALUES (@n, @d)", new SqlCeParameter("@n", n), new SqlCeParameter("@d", DateTime.Now));
        }

        // an existing database is replaced by a backup of another only WITH REPLACE
        internal static void Restore(string name, string file, bool replace)
        {
            file = LocalPath(file);
            if (!File.Exists(file)) throw new ServerError(3201, "Cannot open backup device '" + file + "'. Operating system error 2(The system cannot find the file specified.).");
            string n = Find(name);
            if (n != null && !replace && !n.Equals(Sqlite(file, "SELECT DatabaseName FROM backup_header", null) as string, StringComparison.OrdinalIgnoreCase))
                throw new ServerError(3154, "The backup set holds a backup of a database other than the existing '" + n + "' database.");
            n = n ?? name;
            if (Program.Sessions.Keys.Any(s => n.Equals(s.DatabaseName, StringComparison.OrdinalIgnoreCase)))
                throw new ServerError(3101, "Exclusive access could not be obtained because the database is in use.");
            Copy(file, PathOf(n));
            Sqlite(PathOf(n), "DROP TABLE IF EXISTS backup_header", null);
        }

        static object Sqlite(string file, string sql, string name)
        {
            using (var c = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            using (var cmd = new SqliteCommand(sql, c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("$n", (object)name ?? DBNull.Value);
                return cmd.ExecuteScalar();
            }
        }

        static void Copy(string from, string to)
        {
            using (var src = new SqliteConnection("Data Source=" + from + ";Mode=ReadOnly;Pooling=False"))
            using (var dst = new SqliteConnection("Data Source=" + to + ";Pooling=False"))
            {
                src.Open(); dst.Open();
                src.BackupDatabase(dst);
            }
        }

        internal static string LocalPath(string p) { return Path.DirectorySeparatorChar == '/' ? p.Replace('\\', '/') : p; }
    }

    class ServerError : Exception
    {
        public readonly int Number;
        public ServerError(int number, string message) : base(message) { Number = number; }
    }
}
