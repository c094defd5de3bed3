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
    }
}
