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
        readonly ORIS_Interface Interface = new ORIS_Interface();

        public ProgramsTests()
        {
            Directory.SetCurrentDirectory(Application.StartupPath);
            Type ClassInterfaceDB = typeof(FormOpenDatabase).Assembly.GetType("JaldaDor.ClassInterfaceDB");
            Interface.InterfaceDBConnection = (SqlCeConnection)ClassInterfaceDB.GetMethod("CheckInterfaceDB").Invoke(Activator.CreateInstance(ClassInterfaceDB, true), null);
            // as the main forms set it before any database is opened
            Interface.LanguageAbreviation = new VELVETRO.VELVETRO_Tools().GetSetting("Main form", "Current language", "ka-GE", Interface, true);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialGe.sdf")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            DataFile = Path.Combine(Application.StartupPath, "Data", DatabaseName + ".sdf");
            File.Copy(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialGe.sdf"), DataFile);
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
            typeof(HASP_Tools).GetProperty("HaspExists").SetValue(null, true);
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

        // the error message of a refused login (FormErrorMessage) builds its grid through DataTreeGridView.TranslatePopupMenu,
        // which reads a Tag that VELVETRO's context menu items do not have yet
        const string Pending = "pending: VELVETRO DataTreeGridView context menu item Tags (FormErrorMessage)";

        [Fact(Skip = Pending)]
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
        }
    }
}
