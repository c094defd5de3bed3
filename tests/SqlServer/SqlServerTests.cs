/*
 * Runs the program's SQL Server work against a server process that the fixture starts on a free
 * loopback port. SqlServerFixture copies the Entrepreneurial En template into a private temp
 * folder, starts the server on that folder, waits until the port accepts connections and moves the
 * template into a Firm database with MoveSQLDB. This happens once for the class. Every test then
 * reaches that same Firm database through Open, which puts the licence state in place before
 * DataBase.DatabaseConnection. The tests add and read records, check a refused delete and a failed
 * move, and back up and restore Firm through the private members of the backup and restore
 * screens.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BralaDex;
using GalmeBex;
using MelroRo;
using OA_BusinessObject;
using OA_InterfaceOptions;
using Xunit;

namespace Tests
{
    // The replacement in stubs/SqlServer started on a free loopback port, and a local template moved to it by MoveSQLDB.
    public sealed class SqlServerFixture : IDisposable
    {
        /// <summary>
        /// The constructor looks for this name under install and copies it, so the folder search
        /// and the file MoveSQLDB reads must agree on it.
        /// </summary>
        const string Template = "InitDatabaseEntrepreneurialEn.sdf";
        /// <summary>
        /// A new Guid per fixture gives each run its own folder. It holds the template copy and is
        /// also the folder the server process is started on, where Firm.mdf is expected to appear.
        /// </summary>
        readonly string Folder = Path.Combine(Path.GetTempPath(), "SqlServerTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can kill the process.
        /// </summary>
        readonly Process Server;
        public readonly string ServerName;
        /// <summary>
        /// True only when CreateDataBase returned true and Firm.mdf exists in Folder; the test
        /// class's constructor asserts it.
        /// </summary>
        public readonly bool Moved;
        /// <summary>
        /// The move's error description and comment joined by a space, used as the failure message
        /// when Moved is false.
        /// </summary>
        public readonly string MoveErrors;
        /// <summary>
        /// The template copy's path written relative to Application.StartupPath, as CreateDataBase
        /// is given it; the failing-move test reuses it.
        /// </summary>
        public readonly string Source;

        public SqlServerFixture()
        {
            // Walks up one parent folder at a time from the test binaries until a folder holding
            // install/<Template> is found; the server's dll path below is built from the same
            // folder.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", Template)))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            // MoveSQLDB reads the template beside the program (Application.StartupPath, shared by other runs): a copy of our own
            // is named from there
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(dir, "install", Template), Path.Combine(Folder, Template));
            // One "..\\" per level of StartupPath climbs to the root, then the absolute copy path
            // follows without its leading slash: "/home/u/bin" splits into "", "home", "u", "bin"
            // (4 parts), giving "..\\..\\..\\" +
            // "tmp/SqlServerTests_…/InitDatabaseEntrepreneurialEn.sdf".
            Source = string.Concat(Enumerable.Repeat("..\\", Application.StartupPath.TrimEnd('/').Split('/').Length - 1)) + Path.Combine(Folder, Template).TrimStart('/');
            // Binding port 0 lets the system choose a free loopback port; LocalEndpoint then
            // reports its number.
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            // Stopping releases the port so the server process can bind it.
            Probe.Stop();
            ServerName = "127.0.0.1," + Port;
            string Dll = Path.Combine(dir, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
            // Port and folder are passed as the two arguments, quoted where paths may hold spaces;
            // UseShellExecute false starts dotnet directly.
            Server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Dll + "\" " + Port + " \"" + Folder + "\"") { UseShellExecute = false });
            // Up to 100 attempts 200 ms apart, about 20 seconds. The first successful connect
            // leaves at once. If none succeeds, the move below fails and Moved reports it.
            for (int I = 0; I < 100; I++)
            {
                // The using disposes the probe connection before break leaves the loop.
                try { using (new TcpClient("127.0.0.1", Port)) break; }
                catch (SocketException) { Thread.Sleep(200); }
            }
            var Move = new MoveSQLDB();
            // The move is done once here, so all tests share Firm. The file check confirms that
            // the server actually wrote the database into Folder, not only that the call returned
            // true.
            Moved = Move.CreateDataBase(Source, ServerName, false, "Firm", "sa", "sa", 15, 60, new ORIS_Interface()) && File.Exists(Path.Combine(Folder, "Firm.mdf"));
            MoveErrors = Move.ErrorDescription + " " + Move.ErrorCommend;
        }

        public void Dispose()
        {
            // Killing and then waiting for exit lets the process release Firm's files before the
            // folder is deleted.
            Server.Kill();
            Server.WaitForExit();
            // Delete errors are swallowed so a leftover file cannot fail the run.
            try { Directory.Delete(Folder, true); } catch { }
        }
    }

    // The SQL Server jobs through the project's classes: the moved database opened with DataBase.DatabaseConnection(server, ...)
    // behind the licence check.
    [Collection("HASP_Tools")]
    public class SqlServerTests : IDisposable, IClassFixture<SqlServerFixture>
    {
        /// <summary>
        /// xUnit makes one SqlServerFixture for the class and hands it to every test instance, so
        /// all tests share one server and one Firm database and see each other's records. The
        /// HASP_Tools collection keeps these tests from running alongside other classes that touch
        /// the same static licence state.
        /// </summary>
        readonly SqlServerFixture Fixture;
        /// <summary>
        /// Null until Open runs. The backup test closes it itself and sets it back to null.
        /// </summary>
        DataBase db;

        public SqlServerTests(SqlServerFixture Fixture)
        {
            this.Fixture = Fixture;
            // Stops every test early with the move's errors when setup could not create Firm.
            Assert.True(Fixture.Moved, Fixture.MoveErrors);
        }

        public void Dispose()
        {
            if (db != null)
            {
                db.CloseDatabase();
                db.Dispose();
            }
            // Logging out after every test returns the static key state to where it was before
            // Open, for the next test in the collection.
            HASP_Tools.HASP_LogOut();
        }

        string Errors()
        {
            string errors = "";
            // One line per error row, description then comment; used as assertion messages so a
            // failing call shows why.
            foreach (DataRow row in db.ErrorDataTable.Rows) errors += row["Description"] + " " + row["Comment"] + "\n";
            return errors;
        }

        void Open(string DatabaseName)
        {
            // The key state a login leaves, then LicenseProgramming set to 1 through reflection on
            // the static property (null target), before the connection that checks the licence.
            KeyState.LoggedIn();
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
            db = new DataBase();
            Assert.True(db.DatabaseConnection(Fixture.ServerName, false, "sa", "sa", DatabaseName, 15, 60, "sa", "", true), Errors());
        }

        [Fact]
        public void DatabaseMovedToTheServerOpensAndReadsItsParameters()
        {
            // The language parameter "1" is the index of En in the Ge, En, Ru order that
            // TemplateTests checks, which matches the En template the fixture moved.
            Open("Firm");
            Assert.False(db.isDBCompactEdition);
            Assert.Equal(1, db.OA_UsersID);
            Assert.Equal("1", db.DatabaseLanguage);
            Assert.Equal(11, new DORVOTRO_Tools().GetSQLVersion(db.MSSQLProductVersion));
        }

        [Fact]
        public void CurrencyAddedAndChangedOnTheServerIsReadBack()
        {
            Open("Firm");
            Currency MyCurrency = new Currency();
            // AddNew ties the new record to db before its fields are set; Update(true) then writes
            // it to the server.
            Assert.True(MyCurrency.AddNew(db), Errors());
            MyCurrency.Currency_ = "USD";
            MyCurrency.Name = "US dollar";
            MyCurrency.RateDate = new DateTime(2024, 3, 1);
            MyCurrency.Rate = 2.7;
            MyCurrency.NumberOfUnits = 1;
            Assert.True(MyCurrency.Update(true), Errors());
            Currency Read = new Currency();
            // The read asks for 5 March, four days after the 1 March rate date, and must find the
            // 2.7 rate, compared to 6 decimal places because Rate is a double.
            Assert.True(Read.GetByID(MyCurrency.ID, new DateTime(2024, 3, 5), db, false), Errors());
            Assert.Equal("US dollar", Read.Name);
            Assert.Equal(2.7, Read.Rate, 6);
            Read.Name = "Dollar";
            // The rename goes through a record that was read back, and a fresh object reads it
            // again, so the change is checked on the server and not in memory.
            Assert.True(Read.Update(), Errors());
            Currency Changed = new Currency();
            Assert.True(Changed.GetByID(MyCurrency.ID, new DateTime(2024, 3, 5), db, false), Errors());
            Assert.Equal("Dollar", Changed.Name);
        }

        // Account's check before a delete asks the server IF EXISTS(SELECT ... [ParentID] = ...) SELECT 1 ELSE SELECT 0
        [Fact]
        public void AnAccountWithASubAccountOnTheServerIsNotDeleted()
        {
            Open("Firm");
            Account Parent = new Account();
            // The parent is added under ID 0 and the sub-account under Parent.ID, so the server
            // holds a parent with one child.
            Assert.True(Parent.AddNew(0, db), Errors());
            Parent.AccountNumber = "1610";
            Parent.AccountName = "Goods";
            Assert.True(Parent.Update(), Errors());
            Account Sub = new Account();
            Assert.True(Sub.AddNew(Parent.ID, db), Errors());
            Sub.AccountNumber = "1610 1";
            Sub.AccountName = "Goods in stock";
            Assert.True(Sub.Update(), Errors());
            Assert.False(new Account().Delete(Parent.ID, db, false));
            // ErrorDataTable must hold exactly one row, 51014; an extra error or a different
            // number fails the sequence comparison.
            Assert.Equal(new[] { 51014 }, db.ErrorDataTable.Rows.Cast<DataRow>().Select(Row => (int)Row["ErrorNumber"]));
        }

        // A database the server cannot create (its name makes no file) stops the move with the server's error; nothing
        // is copied into the database the connection stands in, the server's default one.
        [Fact]
        public void ADatabaseTheServerCannotCreateStopsTheMoveWithTheServersError()
        {
            var Move = new MoveSQLDB();
            // Same template and server, but the name "No/Firm"; the call must return false with
            // the SqlException text in ErrorDescription.
            Assert.False(Move.CreateDataBase(Fixture.Source, Fixture.ServerName, false, "No/Firm", "sa", "sa", 15, 60, new ORIS_Interface()));
            Assert.Contains("SqlException", Move.ErrorDescription);
        }

        /// <summary>
        /// Reads a private instance field of the object's runtime type; GetField gives null for an
        /// unknown name, so a renamed field fails at its first use.
        /// </summary>
        static FieldInfo Field(object Owner, string Name) => Owner.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Invokes a private instance method; an exception inside it arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        static object Call(object Owner, string Name, params object[] Args) => Owner.GetType().GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Owner, Args);

        // BralaDex signs in to the server with Windows sign-in: SPNEGO negotiates NTLM (gss-ntlmssp) with a user file for this user
        [Fact]
        public void BackUpAndRestoreWithWindowsSignInBringBackAChangedRecord()
        {
            string Folder = Path.Combine(Path.GetTempPath(), "SqlServerBackUp_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // One line in the domain:user:password form for the current user name; NTLM_USER_FILE
            // points this process at it before any Windows sign-in is tried.
            File.WriteAllText(Path.Combine(Folder, "ntlm_users"), "WORKGROUP:" + Environment.UserName + ":password\n");
            Environment.SetEnvironmentVariable("NTLM_USER_FILE", Path.Combine(Folder, "ntlm_users"));
            // FormBackUp lists the local databases of the Data folder in the working folder
            Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), "Data"));
            Open("Firm");
            Currency MyCurrency = new Currency();
            Assert.True(MyCurrency.AddNew(db), Errors());
            // "Pound" is saved before the backup, and it is the value the restore must bring back.
            MyCurrency.Currency_ = "GBP";
            MyCurrency.Name = "Pound";
            MyCurrency.RateDate = new DateTime(2024, 3, 1);
            Assert.True(MyCurrency.Update(true), Errors());
            // a failed sign-in would wait at DataBaseListSQL's message box: it fails here instead
            using (SqlConnection Signed = new SqlConnection("server=" + Fixture.ServerName + "; Trusted_Connection=yes;")) Signed.Open();
            // The form is built but never shown. Its private BackUpFolder, server list and
            // selection are set directly.
            FormBackUp Back = new FormBackUp(new ORIS_Interface(), false, false);
            Field(Back, "BackUpFolder").SetValue(Back, Folder);
            ComboBox Servers = (ComboBox)Field(Back, "comboSQLServers").GetValue(Back);
            Servers.Items.Add(Fixture.ServerName);
            Servers.SelectedIndex = 0;
            CheckedListBox Databases = (CheckedListBox)Field(Back, "checkedListBoxDataBaseListSQL").GetValue(Back);
            Databases.SetItemChecked(Databases.FindStringExact("Firm - [" + Fixture.ServerName + "]"), true);
            // Wrapping the string array in an object[] makes it one argument; passed directly, the
            // string[] would itself be taken as the params array and the method would get a single
            // string.
            Assert.True((bool)Call(Back, "MakeSQLBackUp", new object[] { new[] { Fixture.ServerName } }));
            Currency Changed = new Currency();
            Assert.True(Changed.GetByID(MyCurrency.ID, new DateTime(2024, 3, 5), db, false), Errors());
            // This change comes after the backup, so the restore must undo it.
            Changed.Name = "Sterling";
            Assert.True(Changed.Update(), Errors());
            db.CloseDatabase();
            db.Dispose();
            // Nulling db stops Dispose from closing it a second time, and Open below builds a new
            // one.
            db = null;
            // the closed connections stay in the pool, signed in to Firm
            SqlConnection.ClearAllPools();
            // Like the backup form, never shown: folder, server and the target database name are
            // set in its private fields.
            FormRestore Restore = new FormRestore(new ORIS_Interface());
            Field(Restore, "BackUpFolder").SetValue(Restore, Folder);
            Field(Restore, "SQLServer").SetValue(Restore, Fixture.ServerName);
            Field(Restore, "RestoreDatabaseName").SetValue(Restore, "Firm");
            CheckedListBox Zips = (CheckedListBox)Field(Restore, "checkedListBoxDataBaseList").GetValue(Restore);
            // Single requires exactly one Firm_*.zip in the folder, the one MakeSQLBackUp just
            // wrote; its name is added checked.
            Zips.Items.Add(Path.GetFileName(Directory.GetFiles(Folder, "Firm_*.zip").Single()), true);
            Assert.True((bool)Call(Restore, "UnzipAndGetDBType", "", ""));
            // The server must count no open connection to Firm, which the pool clearing above
            // brings about.
            Assert.Equal(0, (int)Call(Restore, "DatabaseActiveConnections", "Firm"));
            // The result is not checked here; the read below shows whether the restore worked.
            Call(Restore, "MakeRestoreSQL");
            Open("Firm");
            Currency Read = new Currency();
            Assert.True(Read.GetByID(MyCurrency.ID, new DateTime(2024, 3, 5), db, false), Errors());
            // "Pound", not "Sterling": the change made after the backup is gone.
            Assert.Equal("Pound", Read.Name);
        }
    }
}
