using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BralaDex;
using Xunit;

namespace Tests
{
    // The programs' start and login, under Xvfb, as their users start them (MainWindow), behind the licence check.
    [Collection("HASP_Tools")]
    public class ProgramsTests
    {
        // Fills the open dialog as the user does (the database by its name, the user, the password) and presses OK,
        // after the timer's tick, so that a message the press brings up is closed from the timer. A present key logs
        // in again after the logout with which a switch of databases begins; the stand-in finds none, so the old
        // connection is closed first, and the switch has no session to log out.
        internal static Func<Form, bool> LogIn(MainWindow Window, string DatabaseName, string Password)
        {
            return Dialog =>
            {
                if (!(Dialog is FormOpenDatabase)) return false;
                ComboBox Databases = (ComboBox)Dialog.Controls["comboBoxDatabase"];
                Databases.SelectedIndex = Enumerable.Range(0, Databases.Items.Count).First(i => Databases.GetItemText(Databases.Items[i]) == DatabaseName);
                Dialog.Controls["textBoxUser"].Text = "sa";
                Dialog.Controls["textBoxPassword"].Text = Password;
                Dialog.BeginInvoke((Action)delegate
                {
                    Window.ActiveDatabase.DBCeConnection.Close();
                    MainWindow.KeyLoggedIn();
                    ((Button)Dialog.Controls["buttonOK"]).PerformClick();
                    if (Dialog.DialogResult != DialogResult.OK) Dialog.Close();
                });
                return true;
            };
        }

        static void AssertStartedOn(MainWindow Window, string DatabaseName)
        {
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "JaldaDorInterface_" + Environment.UserName + ".sdf")));
            Assert.True(Window.Form.IsMdiContainer);
            Assert.Equal(ConnectionState.Open, Window.ActiveDatabase.DBCeConnection.State);
            Assert.Equal(1, Window.ActiveDatabase.OA_UsersID);
            Assert.Equal(DatabaseName, Window.ActiveDatabase.DatabaseName);
        }

        [Fact]
        public void TheMainProgramOpensTheDatabaseOfItsDataFolderAtStart()
        {
            using (MainWindow Window = new MainWindow())
                AssertStartedOn(Window, Window.DatabaseName);
        }

        [Fact]
        public void TheAdministrationProgramOpensTheDatabaseOfItsDataFolderAtStart()
        {
            using (MainWindow Window = new MainWindow("BralaDex.exe"))
                AssertStartedOn(Window, Window.DatabaseName);
        }

        // File > Open existing database, on a second database made from another template.
        [Fact]
        public void OpenExistingDatabaseRefusesAWrongPasswordAndOpensTheChosenDatabase()
        {
            using (MainWindow Window = new MainWindow())
            {
                string Second = "Second_" + Guid.NewGuid().ToString("N");
                File.Copy(Path.Combine(MainWindow.InstallFolder, "InitDatabasePublicEn.sdf"), MainWindow.DataFile(Second));
                try
                {
                    Window.Answer = LogIn(Window, Second, "wrong");
                    Window.Call("openExistingDataBaseToolStripMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(Window.DatabaseName, Window.ActiveDatabase.DatabaseName);

                    Window.Answer = LogIn(Window, Second, "");
                    Window.Call("openExistingDataBaseToolStripMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(Second, Window.ActiveDatabase.DatabaseName);
                    Assert.Equal(1, Window.ActiveDatabase.OA_UsersID);
                    Assert.Equal(Second, new VELVETRO.VELVETRO_Tools().GetSetting("CurrentDB", "DatabaseName", "", (OA_InterfaceOptions.ORIS_Interface)Window.Field("MyORIS_Interface"), false));
                }
                finally
                {
                    Window.ActiveDatabase.CloseDatabase();
                    File.Delete(MainWindow.DataFile(Second));
                }
            }
        }

        // The administration program's File > Open existing database, cancelled: the open database keeps the network flag,
        // name and user its layout is saved under on close (they were blanked, so the layout went under "Local//").
        [Fact]
        public void ACancelledOpenInTheAdministrationProgramKeepsTheOpenDatabasesLayoutKey()
        {
            using (MainWindow Window = new MainWindow("BralaDex.exe"))
            {
                Func<string> LayoutKey = () => ((bool)Window.Field("IsNetworkDatabase") ? "Netwirk/" : "Local/") + Window.Field("DBName") + "/" + Window.Field("User");
                string Before = LayoutKey();
                Assert.StartsWith("Local/" + Window.DatabaseName + "/", Before);
                Window.Answer = Dialog =>
                {
                    if (!(Dialog is FormOpenDatabase)) return false;
                    Dialog.BeginInvoke((Action)Dialog.Close);
                    return true;
                };
                Window.Call("openExistingDataBaseToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(Before, LayoutKey());
            }
        }

        // A settings file of version 1.0.0 (its network databases without the connection string columns), as the start
        // checks it (ClassInterfaceDB): it gets both columns, which reading a network database's settings needs.
        [Fact]
        public void AVersion100SettingsFileGetsTheConnectionStringColumns()
        {
            string Settings = Path.Combine(Path.GetTempPath(), "JaldaDorInterface_" + Guid.NewGuid().ToString("N") + ".sdf");
            new SqlCeEngine("DataSource=" + Settings + "; Case Sensitive=True;").CreateDatabase();
            using (SqlCeConnection Old = new SqlCeConnection("Data Source = " + Settings))
            {
                Old.Open();
                foreach (string SQL in new[] { "CREATE TABLE [DatabaseVersion]([DatabaseVersionID] [int] IDENTITY(1,1) PRIMARY KEY,[Major] [int],[Minor] [int],[Revision] [int])",
                    "INSERT INTO [DatabaseVersion] ([Major],[Minor],[Revision]) VALUES (1,0,0)",
                    "CREATE TABLE [NetworkDatabases]([NetworkDatabasesID] [int] IDENTITY(1,1) PRIMARY KEY,[SQL Server] [nvarchar](1000) NULL,[Windows Authentication] [bit] NULL,"
                        + "[SQL User] [nvarchar](100) NULL,[SQL Password] [image] NULL,[Database name] [nvarchar](1000) DEFAULT(''),[Connection time-out] [int] NULL,[Command execution time-out] [int] NULL)",
                    "CREATE TABLE [SystemOptions]([SystemOptionsID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,[ParentID] [int],[Level] [int],[SectionName] [nvarchar](1000) NULL,"
                        + "[KeyName] [nvarchar](1000) NULL,[ValueString] [ntext] NULL,[ValueBinary] [image] NULL)" })
                    new SqlCeCommand(SQL, Old).ExecuteNonQuery();
            }
            Type Checker = System.Reflection.Assembly.LoadFrom(Path.Combine(MainWindow.InstallFolder, "JaldaDor.exe")).GetType("JaldaDor.ClassInterfaceDB", true);
            object InterfaceDB = Activator.CreateInstance(Checker, true);
            Checker.GetField("InterfaceDBFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(InterfaceDB, Settings);
            try
            {
                Checker.GetMethod("ConnectAndCheckConsistencyInterfaceFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(InterfaceDB, null);
                DataTable Columns = new DataTable();
                new SqlCeDataAdapter("SELECT * FROM [NetworkDatabases] WHERE 1=2", (SqlCeConnection)MainWindow.Field(InterfaceDB, "InterfaceDBConnection")).Fill(Columns);
                Assert.True(Columns.Columns.Contains("Connection string") && Columns.Columns.Contains("Password for show connection string"));
            }
            finally
            {
                ((SqlCeConnection)MainWindow.Field(InterfaceDB, "InterfaceDBConnection")).Close();
                File.Delete(Settings);
            }
        }

        // Help > News with news stored beside the program, and Download news from internet, which fails (its host is of the
        // reserved .example domain): the stored news stay (they were deleted, or replaced by the download's empty file).
        [Fact]
        public void StoredNewsStayWhenTheirDownloadFails()
        {
            using (MainWindow Window = new MainWindow())
            {
                string News = Path.Combine(Application.StartupPath, "JaldaDorNews.XML");
                File.WriteAllText(News, "<NewDataSet><News><ID>1</ID><ParentID>0</ParentID><Level>0</Level><Comment>Version 2 is out</Comment></News></NewDataSet>");
                try
                {
                    Window.Call("newsToolStripMenuItem_Click", null, EventArgs.Empty);
                    Form Shown = Application.OpenForms.OfType<FormNews>().Single();
                    ((ToolStripButton)MainWindow.Field(Shown, "toolStripButton1")).PerformClick();
                    for (int Wait = 0; Wait < 200 && (bool)MainWindow.Field(Shown, "ProgressStarted"); Wait++)
                    {
                        System.Threading.Thread.Sleep(50);
                        Application.DoEvents();
                    }
                    Assert.False((bool)MainWindow.Field(Shown, "ProgressStarted"));
                    Assert.Contains("Version 2 is out", File.ReadAllText(News));
                }
                finally
                {
                    File.Delete(News);
                }
            }
        }
    }
}
