using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BralaDex;
using OA_InterfaceOptions;
using Xunit;

namespace Tests
{
    // The main program's database jobs, behind the licence check, with a database "Firm" on the SQL Server replacement.
    [Collection("HASP_Tools")]
    public class DatabaseJobsTests : IDisposable
    {
        readonly string Folder = Path.Combine(Path.GetTempPath(), "DatabaseJobs_" + Guid.NewGuid().ToString("N"));
        readonly Server Sql;
        readonly string ServerName;

        public DatabaseJobsTests()
        {
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(MainWindow.InstallFolder, "InitDatabaseEntrepreneurialEn.sdf"), Path.Combine(Folder, "Firm.mdf"));
            Sql = new Server("SqlServer", Folder);
            ServerName = "127.0.0.1," + new Uri(Sql.Url).Port;
        }

        public void Dispose()
        {
            Sql.Dispose();
            try { Directory.Delete(Folder, true); } catch { }
        }

        // File > Create new database > Network: the database "Branch" made on the server from the chosen template and connected,
        // the status bar and the next start's reading of the settings.
        [Fact]
        public void AServerDatabaseCreatedFromTheChosenTemplateIsConnectedAndStaysTheCurrentOne()
        {
            using (MainWindow Window = new MainWindow())
            {
                Window.Answer = Dialog =>
                {
                    if (!(Dialog is FormConnectToDatabase)) return false;
                    Dialog.Controls["textBoxSQLServer"].Text = ServerName;
                    Dialog.Controls["textBoxDatabaseName"].Text = "Branch";
                    ((ComboBox)Dialog.Controls["comboBoxTemplate"]).SelectedItem = "InitDatabasePublicEn.sdf";
                    ((CheckBox)Dialog.Controls["checkBoxWindowsAuthentication"]).Checked = false;
                    Dialog.Controls["textBoxDatabaseUserName"].Text = "sa";
                    Dialog.BeginInvoke((Action)delegate
                    {
                        Window.ActiveDatabase.DBCeConnection.Close();
                        MainWindow.KeyLoggedIn();
                        ((Button)Dialog.Controls["buttonOK"]).PerformClick();
                    });
                    return true;
                };
                Window.Call("networkToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("(" + ServerName + ")Branch", ((ToolStripStatusLabel)Window.Field("toolStripStatusLabelDBName")).Text);
                Assert.True(File.Exists(Path.Combine(Folder, "Branch.mdf")), string.Join("\n", Window.Messages));
                Assert.Equal("1", Window.ActiveDatabase.DatabaseType);

                // as the start reads them (ForMain's ClassInterfaceDB): network, name, server, SQL user
                object InterfaceDB = Window.Field("MyClassInterfaceDB");
                object[] Read = { false, 0, "", "", "", false, "", "", 0, 0, Window.Field("MyORIS_Interface"), "" };
                Assert.True((bool)InterfaceDB.GetType().GetMethod("GetCurrentDatabasePropertiesFromUI").Invoke(InterfaceDB, Read));
                Assert.Equal(new object[] { true, "Branch", ServerName, "sa" }, new[] { Read[0], Read[2], Read[4], Read[6] });
            }
        }

        // The server's "Firm" in the list of network databases, as File > Create new database > Network records it.
        void LinkFirm(MainWindow Window)
        {
            ORIS_Interface Interface = (ORIS_Interface)Window.Field("MyORIS_Interface");
            SqlCeCommand Link = new SqlCeCommand("INSERT INTO [NetworkDatabases] ([SQL Server],[Windows Authentication],[SQL User],[SQL Password],[Database name]) VALUES (@Server,0,'sa',@Password,'Firm')", Interface.InterfaceDBConnection);
            Link.Parameters.AddWithValue("@Server", ServerName);
            Link.Parameters.AddWithValue("@Password", new GalmeBex.ORIS_Tools().EncreptPassword(""));
            Link.ExecuteNonQuery();
        }

        // File > Create new database > Copy of network database: "Firm" copied on its server as "Firm copy", which File > Open existing
        // lists and opens with Firm's account 1610 (with the reminder that it was never backed up); a second copy onto "Firm copy" is
        // refused by the server.
        [Fact]
        public void ANetworkDatabaseIsCopiedOnItsServerWithItsAccounts()
        {
            using (MainWindow Window = new MainWindow())
            {
                LinkFirm(Window);
                OA_BusinessObject.DataBase Firm = new OA_BusinessObject.DataBase();
                MainWindow.KeyLoggedIn();
                Assert.True(Firm.DatabaseConnection(ServerName, false, "sa", "", "Firm", 15, 60, "sa", "", true));
                OA_BusinessObject.Account Goods = new OA_BusinessObject.Account();
                Assert.True(Goods.AddNew(0, Firm));
                Goods.AccountNumber = "1610";
                Goods.AccountName = "Goods";
                Assert.True(Goods.Update());
                Firm.CloseDatabase();
                Window.Answer = Dialog =>
                {
                    if (Dialog.Name != "FormCopyOfNetwork") return false;
                    ((ComboBox)Dialog.Controls["comboBoxDatabase"]).SelectedIndex = 0;
                    Dialog.Controls["textBoxNewDatabaseName"].Text = "Firm copy";
                    // a failed copy leaves the dialog open after its message
                    Dialog.BeginInvoke((Action)(() => { ((Button)Dialog.Controls["buttonOK"]).PerformClick(); Dialog.Close(); }));
                    return true;
                };
                Window.Call("copyOfNetworkToolStripMenuItem_Click", null, EventArgs.Empty);
                Window.Call("copyOfNetworkToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Contains("The backup set holds a backup of a database other than the existing 'Firm copy' database.", Assert.Single(Window.Messages));

                Window.Messages.Clear();
                Window.Answer = ProgramsTests.LogIn(Window, "(" + ServerName + ") Firm copy", "");
                Window.Call("openExistingDataBaseToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Firm copy", Window.ActiveDatabase.DatabaseName);
                // the server's backup history (msdb) has Firm's backup, none of the copy: the reminder is the one message
                Assert.Contains("days has been passed since the date, last backup was done", Assert.Single(Window.Messages));
                OA_BusinessObject.Account Read = new OA_BusinessObject.Account();
                Assert.True(Read.GetByID(Goods.ID, Window.ActiveDatabase, false));
                Assert.Equal("1610", Read.AccountNumber);
            }
        }

        // File > Open existing, cancelled on the server's "Firm", open and backed up: Firm keeps its fields, so the backup check
        // that follows reads Firm's history on its server and shows nothing (blank fields gave an error and a never-backed-up reminder).
        [Fact]
        public void ACancelledOpenOnABackedUpNetworkDatabaseShowsNoMessage()
        {
            using (MainWindow Window = new MainWindow())
            {
                LinkFirm(Window);
                Window.Answer = ProgramsTests.LogIn(Window, "(" + ServerName + ") Firm", "");
                Window.Call("openExistingDataBaseToolStripMenuItem_Click", null, EventArgs.Empty);
                System.Data.SqlClient.SqlCommand Backup = new System.Data.SqlClient.SqlCommand("BACKUP DATABASE @Source TO DISK = @File WITH INIT", Window.ActiveDatabase.DBConnection);
                Backup.Parameters.AddWithValue("@Source", "Firm");
                Backup.Parameters.AddWithValue("@File", Path.Combine(Folder, "Firm.bak"));
                Backup.ExecuteNonQuery();
                Window.Messages.Clear();
                Window.Answer = Dialog =>
                {
                    if (!(Dialog is FormOpenDatabase)) return false;
                    Dialog.BeginInvoke((Action)Dialog.Close);
                    return true;
                };
                Window.Call("openExistingDataBaseToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Empty(Window.Messages);
            }
        }

        // File > Database list, and the main window's Delete record with two local databases and the server one chosen:
        // FormDeleteDatabases is answered Delete (once for the local ones, once for the server one), and the list is read again.
        [Fact]
        public void DatabasesChosenInTheListAreDeletedThroughFormDeleteDatabases()
        {
            using (MainWindow Window = new MainWindow())
            {
                foreach (string Name in new[] { "First", "Second" })
                    File.Copy(Path.Combine(MainWindow.InstallFolder, "InitDatabasePublicEn.sdf"), MainWindow.DataFile(Name));
                LinkFirm(Window);

                // opened and closed three times first: each opening merges its buttons anew
                for (int Opening = 0; Opening < 3; Opening++)
                {
                    Window.Call("toolStripMenuItem1_Click", null, EventArgs.Empty);
                    Window.Form.ActiveMdiChild.Close();
                }
                Window.Call("toolStripMenuItem1_Click", null, EventArgs.Empty);
                Form List = Window.Form.ActiveMdiChild;
                DataGridView Grid = (DataGridView)List.Controls["dataGridViewDatabases"];
                foreach (DataGridViewRow Row in Grid.Rows)
                    Row.Selected = Row.Cells["Database name"].Value.ToString() != Window.DatabaseName;
                Window.Answer = Dialog =>
                {
                    if (!(Dialog is FormDeleteDatabases)) return false;
                    Dialog.BeginInvoke((Action)(() => ((Button)Dialog.Controls["buttonDelete"]).PerformClick()));
                    return true;
                };
                // Clicked as a user clicks it: the mouse moves onto the merged button, goes down and comes up there.
                ToolStrip Strip = (ToolStrip)Window.Field("toolStripAction");
                Rectangle Bounds = Strip.Items.Cast<ToolStripItem>().Single(Item => Item.Text == "Delete record - Del").Bounds;
                foreach (string Event in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                    typeof(ToolStrip).GetMethod(Event, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Strip, new object[] { new MouseEventArgs(Event == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1, Bounds.X + 2, Bounds.Y + 2, 0) });

                Assert.False(File.Exists(MainWindow.DataFile("First")) || File.Exists(MainWindow.DataFile("Second")) || File.Exists(Path.Combine(Folder, "Firm.mdf")), string.Join("\n", Window.Messages));
                Assert.Equal(new[] { Window.DatabaseName }, Grid.Rows.Cast<DataGridViewRow>().Select(Row => Row.Cells["Database name"].Value.ToString()));
            }
        }

        // Back up (FormBackUp, signed in with Windows) of Firm and Branch, chosen on two servers listed as the screen lists the
        // servers of the databases that the database list's Backup hands it (this computer's, which the replacement cannot
        // serve under their names): each is backed up from its own server (each was tried on every server, and the first
        // that was not there ended the run).
        [Fact]
        public void DatabasesChosenOnTwoServersAreBackedUpEachFromItsOwnServer()
        {
            File.WriteAllText(Path.Combine(Folder, "ntlm_users"), "WORKGROUP:" + Environment.UserName + ":password\n");
            Environment.SetEnvironmentVariable("NTLM_USER_FILE", Path.Combine(Folder, "ntlm_users"));
            string Second = Path.Combine(Folder, "Second");
            Directory.CreateDirectory(Second);
            File.Copy(Path.Combine(MainWindow.InstallFolder, "InitDatabasePublicEn.sdf"), Path.Combine(Second, "Branch.mdf"));
            using (Server Other = new Server("SqlServer", Second))
            using (MainWindow Window = new MainWindow())
            {
                string[] Servers = { ServerName, "127.0.0.1," + new Uri(Other.Url).Port };
                FormBackUp Back = new FormBackUp((ORIS_Interface)Window.Field("MyORIS_Interface"), false, false);
                typeof(FormBackUp).GetField("BackUpFolder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Back, Folder);
                CheckedListBox Databases = (CheckedListBox)MainWindow.Field(Back, "checkedListBoxDataBaseListSQL");
                Databases.Items.AddRange((string[])typeof(FormBackUp).GetMethod("DataBaseListSQL", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Back, new object[] { Servers }));
                foreach (string Chosen in new[] { "Firm - [" + Servers[0] + "]", "Branch - [" + Servers[1] + "]" })
                    Databases.SetItemChecked(Databases.FindStringExact(Chosen), true);
                Assert.True((bool)typeof(FormBackUp).GetMethod("MakeSQLBackUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Back, new object[] { Servers }), string.Join("\n", Window.Messages));
                Assert.True(Directory.GetFiles(Folder, "Firm_*.zip").Length == 1 && Directory.GetFiles(Folder, "Branch_*.zip").Length == 1);
                Back.Dispose();
            }
        }
    }
}
