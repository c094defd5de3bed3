using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using GalmeBex;
using MelroRo;
using OA_BusinessObject;
using OA_InterfaceOptions;
using Xunit;

namespace Tests
{
    // The SQL Server jobs against the replacement in stubs/SqlServer, started on a free loopback port: a local template moved
    // to the server by MoveSQLDB, opened with DataBase.DatabaseConnection(server, ...) behind the licence check.
    [Collection("HASP_Tools")]
    public class SqlServerTests : IDisposable
    {
        const string Template = "InitDatabaseEntrepreneurialEn.sdf";
        readonly string Folder = Path.Combine(Path.GetTempPath(), "SqlServerTests_" + Guid.NewGuid().ToString("N"));
        readonly Process Server;
        readonly string ServerName;

        public SqlServerTests()
        {
            Directory.SetCurrentDirectory(Application.StartupPath);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", Template)))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            if (!File.Exists(Path.Combine(Application.StartupPath, Template)))
                File.Copy(Path.Combine(dir, "install", Template), Path.Combine(Application.StartupPath, Template), true);
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            ServerName = "127.0.0.1," + Port;
            string Dll = Path.Combine(dir, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
            Server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Dll + "\" " + Port + " \"" + Folder + "\"") { UseShellExecute = false });
            for (int I = 0; I < 100; I++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) break; }
                catch (SocketException) { Thread.Sleep(200); }
            }
        }

        public void Dispose()
        {
            HASP_Tools.HASP_LogOut();
            Server.Kill();
            Server.WaitForExit();
            try { Directory.Delete(Folder, true); } catch { }
        }

        DataBase Open(string DatabaseName)
        {
            // the state a successful key login leaves (a DataBase that goes away logs the key out)
            typeof(HASP_Tools).GetProperty("HaspExists").SetValue(null, true);
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
            var db = new DataBase();
            bool opened = db.DatabaseConnection(ServerName, false, "sa", "sa", DatabaseName, 15, 60, "sa", "", true);
            string errors = "";
            foreach (DataRow row in db.ErrorDataTable.Rows) errors += row["Description"] + " " + row["Comment"] + "\n";
            Assert.True(opened, errors);
            return db;
        }

        [Fact]
        public void DatabaseMovedToTheServerOpensAndReadsItsParameters()
        {
            var Move = new MoveSQLDB();
            Assert.True(Move.CreateDataBase(Template, ServerName, false, "Firm", "sa", "sa", 15, 60, new ORIS_Interface()), Move.ErrorDescription + " " + Move.ErrorCommend);
            Assert.True(File.Exists(Path.Combine(Folder, "Firm.mdf")));
            DataBase db = Open("Firm");
            Assert.False(db.isDBCompactEdition);
            Assert.Equal(1, db.OA_UsersID);
            Assert.Equal("1", db.DatabaseLanguage);
            Assert.Equal(11, new DORVOTRO_Tools().GetSQLVersion(db.MSSQLProductVersion));
            db.CloseDatabase();
        }
    }
}
