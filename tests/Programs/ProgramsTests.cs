using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BralaDex;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;
using Xunit;

namespace Tests
{
    // The programs' start and login, under Xvfb, in the folder the programs run from (Application.StartupPath),
    // with the interface database that ClassInterfaceDB makes there.
    [Collection("HASP_Tools")]
    public class ProgramsTests : IDisposable
    {
        readonly string DatabaseName = "ProgramsTests_" + Guid.NewGuid().ToString("N");
        readonly string DataFile;
        readonly string InstallFolder;
        readonly ORIS_Interface Interface = new ORIS_Interface();

        public ProgramsTests()
        {
            Directory.SetCurrentDirectory(Application.StartupPath);
            InstallFolder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(InstallFolder, "install", "InitDatabaseEntrepreneurialGe.sdf")))
                InstallFolder = Path.GetDirectoryName(InstallFolder.TrimEnd(Path.DirectorySeparatorChar));
            InstallFolder = Path.Combine(InstallFolder, "install");
            DataFile = Path.Combine(Application.StartupPath, "Data", DatabaseName + ".sdf");
            // the database of the test is in Data/ before the start looks there (no template is copied beside a test host)
            Directory.CreateDirectory(Path.GetDirectoryName(DataFile));
            File.Copy(Path.Combine(InstallFolder, "InitDatabaseEntrepreneurialGe.sdf"), DataFile);
            Type ClassInterfaceDB = typeof(FormOpenDatabase).Assembly.GetType("JaldaDor.ClassInterfaceDB");
            Interface.InterfaceDBConnection = (SqlCeConnection)ClassInterfaceDB.GetMethod("CheckInterfaceDB").Invoke(Activator.CreateInstance(ClassInterfaceDB, true), null);
            // as the main forms set it before any database is opened
            Interface.LanguageAbreviation = new VELVETRO.VELVETRO_Tools().GetSetting("Main form", "Current language", "ka-GE", Interface, true);
        }

        public void Dispose()
        {
            HASP_Tools.HASP_LogOut();
            Interface.InterfaceDBConnection.Close();
            try { File.Delete(DataFile); } catch { }
        }

        // The state a successful key login leaves.
        static void KeyLoggedIn()
        {
            KeyState.LoggedIn();
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
        }

        // Fills the login as the user does and presses OK; an error message the form shows is closed from a timer.
        FormOpenDatabase Login(DataBase Database, string Password)
        {
            FormOpenDatabase Form = new FormOpenDatabase(Interface, ref Database);
            ComboBox Databases = (ComboBox)Form.Controls["comboBoxDatabase"];
            Databases.SelectedIndex = Enumerable.Range(0, Databases.Items.Count).First(i => Databases.GetItemText(Databases.Items[i]) == DatabaseName);
            Form.Controls["textBoxUser"].Text = "sa";
            Form.Controls["textBoxPassword"].Text = Password;
            Timer CloseMessages = new Timer() { Interval = 500 };
            CloseMessages.Tick += delegate
            {
                foreach (Form Open in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal).ToList())
                    Open.Close();
            };
            CloseMessages.Start();
            KeyLoggedIn();
            typeof(FormOpenDatabase).GetMethod("buttonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { null, EventArgs.Empty });
            CloseMessages.Stop();
            return Form;
        }


        // Starts a program's main window as its Main does (without the message loop): the dialogs it opens on the way
        // (the login, the key messages, questions) are cancelled from a timer. Its interface database is made anew.
        Form Start(Type MainWindow)
        {
            string File_ = Path.Combine(Application.StartupPath, "JaldaDorInterface_" + Environment.UserName + ".sdf");
            Interface.InterfaceDBConnection.Close();
            File.Delete(File_);
            Timer CancelDialogs = new Timer() { Interval = 1000 };
            CancelDialogs.Tick += delegate
            {
                foreach (Form Open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    Open.Close();
            };
            CancelDialogs.Start();
            Form Main = (Form)Activator.CreateInstance(MainWindow);
            CancelDialogs.Stop();
            Assert.True(File.Exists(File_));
            using (SqlCeConnection Connection = new SqlCeConnection("Data Source = " + File_))
            {
                Connection.Open();
                Assert.Equal(0, Convert.ToInt32(new SqlCeCommand("SELECT COUNT(*) FROM [NetworkDatabases]", Connection).ExecuteScalar()));
            }
            return Main;
        }

        [Fact]
        public void TheAdministrationProgramStartsAndMakesItsInterfaceDatabase()
        {
            using (Form Main = Start(Type.GetType("BralaDex.ForMain, BralaDex", true)))
                Assert.True(Main.IsMdiContainer);
        }

        [Fact]
        public void TheMainProgramStartsAndMakesItsInterfaceDatabase()
        {
            // JaldaDor.exe is loaded from the install folder: beside JaldaDor.dll a reference to it would take its place
            using (Form Main = Start(System.Reflection.Assembly.LoadFrom(Path.Combine(InstallFolder, "JaldaDor.exe")).GetType("JaldaDor.ForMain", true)))
                Assert.True(Main.IsMdiContainer);
        }

        [Fact]
        public void OpenDatabaseRefusesAWrongPassword()
        {
            DataBase Database = new DataBase();
            Assert.NotEqual(DialogResult.OK, Login(Database, "wrong").DialogResult);
            Assert.Equal(0, Database.OA_UsersID);
        }

        [Fact]
        public void OpenDatabaseConnectsTheAdministratorAndMakesItCurrent()
        {
            DataBase Database = new DataBase();
            FormOpenDatabase Form = Login(Database, "");
            Assert.Equal(DialogResult.OK, Form.DialogResult);
            Assert.Equal(DatabaseName, Form.DBName);
            Assert.False(Form.IsNetworkDatabase);
            Assert.Equal(1, Database.OA_UsersID);
            Assert.Equal(DatabaseName, new VELVETRO.VELVETRO_Tools().GetSetting("CurrentDB", "DatabaseName", "", Interface, false));
            Database.CloseDatabase();
            Database.Dispose();
        }
    }
}
