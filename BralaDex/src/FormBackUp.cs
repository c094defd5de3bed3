/*
 * Backs up chosen databases into one zip archive per database in a folder the user picks. The
 * sources are either local .sdf files from the Data folder under the working directory, or
 * databases on SQL Server instances of this machine. The Backup button dispatches on the selected
 * tab to BackUpLocal or BackUpSQL; each checks that a folder and at least one ticked item are set
 * before calling MakeLocalBackUp or MakeSQLBackUp. SQL list items carry their instance as a "name
 * - [INSTANCE]" suffix, which the backup loop uses to match items to each connection. Passing
 * pSelectedDatabaseNames switches Load into a preselected mode that shows one tab, ticks the given
 * databases and skips saving settings on close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OA_InterfaceOptions;
using System.IO;
using System.Data.SqlClient;
using Ionic.Zip;
using System.Threading.Tasks;

namespace BralaDex
{
    public partial class FormBackUp : Form
    {
        /// <summary>
        /// Supplies translation, the settings store and the required-field marking used throughout
        /// the form.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private string BackUpFolder;
        private string DataBaseFolder;
        /// <summary>
        /// Host interface handed to every tool call for translation and settings, and driven
        /// directly for the progress bar and status bar text during a backup.
        /// </summary>
        private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        /// <summary>
        /// Null means normal interactive mode. Otherwise each row holds a database name in column 0
        /// and its instance name in column 1, and Load uses the rows to preselect databases.
        /// </summary>
        private string[,] SelectedDatabaseNames;
        /// <summary>
        /// Built only in preselected SQL mode by Load; BackUpSQL uses it instead of the combo box
        /// text.
        /// </summary>
        private string[] InstanceNames;
        /// <summary>
        /// Only read in preselected mode, to decide whether the local tab or the network tab is
        /// kept.
        /// </summary>
        private bool IsSQLCEDatabase;

        /// <summary>
        /// The local list is filled here in Init, before Load runs, so Load can tick preselected
        /// .sdf names. An evaluation copy loses the network tab entirely.
        /// </summary>
        public FormBackUp(OA_InterfaceOptions.ORIS_Interface pORIS_Interface, bool EvaluationCopy, bool pIsSQLCEDatabase = true, string[,] pSelectedDatabaseNames = null)
        {
            InitializeComponent();
            MyORIS_Interface = pORIS_Interface;
            SelectedDatabaseNames = pSelectedDatabaseNames;
            IsSQLCEDatabase = pIsSQLCEDatabase;
            Init();

            if (EvaluationCopy)
            {
                tabControl1.Controls.Remove(tabPage2);                
            }
        }

        private void Init()
        {
            BackUpFolder = "";

            // Local databases are read from the Data subfolder of the current working directory,
            // not of the executable's folder.
            DataBaseFolder = Directory.GetCurrentDirectory() + @"\Data\";

            Init_Local();
            // The SQL list starts empty; it is filled only after an instance is chosen or
            // preselected instances are resolved in Load.
            Init_SQL();

            // Übersetzen
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void Init_Local()
        {
            checkedListBoxDataBaseListLocal.Items.Clear();
            checkedListBoxDataBaseListLocal.Items.AddRange(DataBaseListLocal());
        }

        private void Init_SQL()
        {            
            checkedListBoxDataBaseListSQL.Items.Clear();           
        }

        /// <summary>
        /// Connects to each instance with Windows authentication, reads its database list and
        /// returns the entries sorted by name per instance. System databases are left out. Each
        /// entry is tagged with the upper-cased instance, e.g. "Orders" on pc1\sqlexpress becomes
        /// "Orders - [PC1\SQLEXPRESS]". If one connection fails, a message is shown and the names
        /// gathered so far are returned without trying later instances.
        /// </summary>
        private string[] DataBaseListSQL(string[] InstanceName)
        {
            Cursor.Current = Cursors.WaitCursor;

            List<string> databases = new List<string>();

            for (int j = 0; j < InstanceName.Length; j++)
            {
                SqlConnection con = new SqlConnection("server=" + InstanceName[j] + "; Trusted_Connection=yes;");
                try
                {
                    con.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // SQL Connection konnte nicht aufgebaut werden
                    return databases.ToArray(); ;
                }


                DataTable dt = con.GetSchema("Databases");
                con.Close();

                // Sorting through DefaultView and copying back with ToTable gives the rows in
                // database_name order for the loop below.
                dt.DefaultView.Sort = "database_name";
                dt = dt.DefaultView.ToTable();

                string databasename;

                foreach (DataRow row in dt.Rows)
                {
                    databasename = row["database_name"].ToString();
                    // The comparison is on upper-cased names, so master, Model and MSDB are all
                    // excluded.
                    if (databasename.ToUpper() != "MASTER" &&
                        databasename.ToUpper() != "MODEL" &&
                        databasename.ToUpper() != "MSDB" &&
                        databasename.ToUpper() != "TEMPDB")
                    {
                        databases.Add(databasename + " - " + "[" + InstanceName[j].ToUpper() + "]");
                    }
                }
            }

            Cursor.Current = Cursors.Default;

            return databases.ToArray();
        }

        private string[] DataBaseListLocal()
        {
            // Only the file names without path or extension are listed; MakeLocalBackUp rebuilds
            // the full path from DataBaseFolder plus ".sdf".
            string[] dbname = Directory.GetFiles(DataBaseFolder, "*.sdf");
            for (int i = 0; i < dbname.Length; i++)
            {
                dbname[i] = Path.GetFileNameWithoutExtension(dbname[i]);
            }
            return dbname;
        }           

        private void buttonBackUpFolder_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";
            folderBrowserDialog1.ShowDialog();

            // BackUpFolder is later checked with IsNullOrWhiteSpace by both backup paths before
            // any work starts.
            BackUpFolder = folderBrowserDialog1.SelectedPath;
            labelBackUpFilePath.Text = BackUpFolder;
        }

        private void buttonBackUp_Click(object sender, EventArgs e)
        {                        
            labelStatus.Text = "";

            // tabPage1 is the "Local" tab; any other selected tab is treated as the network tab.
            if (tabControl1.SelectedTab == tabPage1)
            {
                BackUpLocal();
                return;
            }

            BackUpSQL();  
        }

        private void BackUpSQL()
        {
            if (checkedListBoxDataBaseListSQL.CheckedItems.Count > 0 && !(string.IsNullOrWhiteSpace(BackUpFolder)))
            {
                labelStatus.ForeColor = Color.Red;
                labelStatus.Text = MyVELVETRO_Tools.TranslateString("Backing up...", MyORIS_Interface, "BralaDex");
                bool ret;

                // In preselected mode the instances resolved in Load are used; otherwise the
                // single instance shown in the combo box is used.
                if (SelectedDatabaseNames != null)
                {                    
                    ret = MakeSQLBackUp(InstanceNames);
                }
                else
                {
                    ret = MakeSQLBackUp(new string[] { comboSQLServers.Text });
                }

                if (ret)
                {
                    labelStatus.ForeColor = Color.Green;
                    labelStatus.Text = MyVELVETRO_Tools.TranslateString("Back up completed!", MyORIS_Interface, "BralaDex");
                }
                else
                {
                    labelStatus.Text = MyVELVETRO_Tools.TranslateString("Back up error!", MyORIS_Interface, "BralaDex");
                }
            }

            // These checks run after a backup attempt too, so a missing folder and an empty
            // selection are both flagged when each applies.
            if (string.IsNullOrWhiteSpace(BackUpFolder))
            {
                MyVELVETRO_Tools.AlarmIsReaqired(labelBackUpFilePath, true);
            }

            if (checkedListBoxDataBaseListSQL.CheckedItems.Count == 0)
            {
                MyVELVETRO_Tools.AlarmIsReaqired(checkedListBoxDataBaseListSQL, true);
            }                    
        }

        /// <summary>
        /// Opens one connection and one reusable zip object per instance, then backs up each ticked
        /// item whose suffix matches that instance. The progress bar is started with the total
        /// ticked count for every instance. Returns false at the first failed BACKUP command, after
        /// showing its message.
        /// </summary>
        private bool MakeSQLBackUp(string[] InstanceName)
        {

            for (int i = 0; i < InstanceName.Length; i++)
            {
                SqlConnection SQLCon = new SqlConnection("server=" + InstanceName[i] + "; Trusted_Connection=yes;");
                ZipFile MyZipFile = new ZipFile();
                MyZipFile.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;

                MyORIS_Interface.ProgressStart(checkedListBoxDataBaseListSQL.CheckedItems.Count, "");
                SQLCon.Open();
                foreach (string fn in checkedListBoxDataBaseListSQL.CheckedItems)
                {
                    // Items of other instances are skipped here; they are handled when the outer
                    // loop reaches their instance.
                    if (!fn.EndsWith(" - " + "[" + InstanceName[i].ToUpper() + "]"))
                    {
                        continue;
                    }
                    MyORIS_Interface.Progress(-1);
                    MyORIS_Interface.SetStatusBarLabel(fn);

                    // Strips the " - [" suffix, e.g. "Orders - [PC1\SQLEXPRESS]" gives "Orders",
                    // which is used both as the database to back up and as the .Bak file name.
                    string databasename = fn.Substring(0, fn.IndexOf(" - " + "["));
                    string destination = Path.Combine(BackUpFolder, databasename + ".Bak");
                    // WITH INIT overwrites any backup sets already in the .Bak file. The path is
                    // opened and written by the SQL Server service, not by this process.
                    string comstring = "BACKUP DATABASE @databasename TO DISK = @destination WITH INIT";

                    SqlCommand com = new SqlCommand(comstring, SQLCon);
                    com.Parameters.AddWithValue("@databasename", databasename);
                    com.Parameters.AddWithValue("@destination", destination);
                    try
                    {
                        com.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }

                    // zip
                    MyZipFile.ParallelDeflateThreshold = -1;
                    // The .Bak is stored at the archive root, and each save writes a separate
                    // archive named database_day.month.year hour-minute-second.zip.
                    MyZipFile.AddFile(destination, "");
                    MyZipFile.Save(Path.Combine(BackUpFolder, databasename + "_" + DateTime.Now.ToString("dd.MM.yyyy H-mm-ss") + ".zip"));
                    // Removing the single entry after each save empties the reused zip object, so
                    // the next database's archive holds only its own file.
                    MyZipFile.RemoveEntry(MyZipFile.Entries.First());

                    // Datenbankdatei löschen
                    if (File.Exists(destination))
                    {
                        // Only the zip is kept; the intermediate .Bak file is removed after it has
                        // been archived.
                        File.Delete(destination);
                    }
                }
                MyORIS_Interface.ProgressFinish();
            }
            return true;
        }

        private void BackUpLocal()
        {
            if (checkedListBoxDataBaseListLocal.CheckedItems.Count > 0 && !(string.IsNullOrWhiteSpace(BackUpFolder)))
            {
                labelStatus.ForeColor = Color.Red;
                labelStatus.Text = MyVELVETRO_Tools.TranslateString("Backing up...", MyORIS_Interface, "BralaDex");

                MakeLocalBackUp();

                labelStatus.ForeColor = Color.Green;
                labelStatus.Text = MyVELVETRO_Tools.TranslateString("Back up completed!", MyORIS_Interface, "BralaDex");
            }

            if (string.IsNullOrWhiteSpace(BackUpFolder))
            {
                MyVELVETRO_Tools.AlarmIsReaqired(labelBackUpFilePath, true);
            }

            if (checkedListBoxDataBaseListLocal.CheckedItems.Count == 0)
            {
                MyVELVETRO_Tools.AlarmIsReaqired(checkedListBoxDataBaseListLocal, true);
            }          
        }

        /// <summary>
        /// Zips each ticked .sdf file into its own timestamped archive in BackUpFolder, reusing one
        /// zip object. Unlike the SQL path, it returns no result and does no error handling of its
        /// own.
        /// </summary>
        private void MakeLocalBackUp()
        {      
            ZipFile MyZipFile = new ZipFile();
            MyZipFile.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;

            MyORIS_Interface.ProgressStart(checkedListBoxDataBaseListLocal.CheckedItems.Count, "");

            foreach (string fn in checkedListBoxDataBaseListLocal.CheckedItems)
            {
                MyORIS_Interface.Progress(-1);
                MyORIS_Interface.SetStatusBarLabel(fn);

                MyZipFile.ParallelDeflateThreshold = -1;
                MyZipFile.AddFile(Path.Combine(DataBaseFolder, fn + ".sdf"), "");
                MyZipFile.Save(Path.Combine(BackUpFolder, fn + "_" + DateTime.Now.ToString("dd.MM.yyyy H-mm-ss") + ".zip"));
                // The entry name is just the file name because AddFile was given an empty
                // directory in the archive; removing it leaves the zip object empty for the next
                // file.
                MyZipFile.RemoveEntry(fn + ".sdf");
            }

            MyORIS_Interface.ProgressFinish();            
        }

        /// <summary>
        /// Sets the control's back color, waits delay milliseconds without blocking the UI thread,
        /// then applies backColor. The continuation after the await runs on the UI context.
        /// </summary>
        private async void Blink(object controlName, int delay, Color blinkColor, Color backColor)
        {
            ((Control)controlName).BackColor = blinkColor;
            await Task.Delay(delay);
            ((Control)controlName).BackColor = backColor;
        }

        #region "Form" Events...
        private void checkedListBoxDataBaseList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            labelStatus.Text = "";
        }
        
        private void FormBackUp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings and form options are saved only in normal mode, so a preselected run leaves
            // the user's stored choices unchanged.
            if (SelectedDatabaseNames == null)
            {
                MyVELVETRO_Tools.SetSetting("BackupSettings", "BackupFolder", BackUpFolder, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("BackupSettings", "comboSQLServers", comboSQLServers.Text, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("BackupSettings", "tab", tabControl1.SelectedIndex.ToString(), MyORIS_Interface);
                MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            }
        }

        /// <summary>
        /// Restores the saved backup folder, then either sets up preselected mode or restores the
        /// last instance and tab.
        /// </summary>
        private void FormBackUp_Load(object sender, EventArgs e)
        {
            BackUpFolder = MyVELVETRO_Tools.GetSetting("BackupSettings", "BackupFolder", "", MyORIS_Interface, true);                     
            labelBackUpFilePath.Text = BackUpFolder;

            if (SelectedDatabaseNames != null)
            {
                CheckedListBox chkLB;

                if (IsSQLCEDatabase)
                {                    
                    // Preselected local mode: only the Local tab remains and names are matched
                    // against the .sdf list built in Init.
                    tabControl1.SelectedIndex = 0;
                    chkLB = checkedListBoxDataBaseListLocal;
                    tabControl1.Controls.Remove(tabPage2);
                }
                else
                {
                    // In preselected network mode the instance picker is hidden because the
                    // instances come from SelectedDatabaseNames.
                    label5.Visible = false;
                    comboSQLServers.Visible = false;

                    tabControl1.SelectedIndex = 1;
                    chkLB = checkedListBoxDataBaseListSQL;
                    tabControl1.Controls.Remove(tabPage1);
                }

            
                if (IsSQLCEDatabase)
                {
                    // Length / 2 is the row count of the two-column array, e.g. a 3 by 2 array has
                    // Length 6 and gives 3 rows.
                    for (int i = 0; i < SelectedDatabaseNames.Length / 2; i++)
                    {
                        if (chkLB.FindStringExact(SelectedDatabaseNames[i, 0]) != -1)
                        {
                            chkLB.SetItemChecked(chkLB.FindStringExact(SelectedDatabaseNames[i, 0]), true);
                        }
                    }
                }
                else
                {
                    List<string> lstInstances = new List<string>();


                    for (int i = 0; i < SelectedDatabaseNames.Length / 2; i++)
                    {
                        // Only instance names starting with this machine's name are kept.
                        if (SelectedDatabaseNames[i, 1].IndexOf(Environment.MachineName) == 0)
                        {
                            if (lstInstances.IndexOf(SelectedDatabaseNames[i, 1]) == -1)
                            {
                                // Guards against the same instance twice. A name without a
                                // backslash must equal an existing entry; otherwise any entry
                                // containing the same "\INSTANCE" part counts as present. For
                                // example, after "PC1\SQLEXPRESS" is added, a second
                                // "PC1\SQLEXPRESS" row is not added.
                                if (lstInstances.FindIndex(str => SelectedDatabaseNames[i, 1].IndexOf("\\") == -1 ? str == SelectedDatabaseNames[i, 1].ToUpper() : str.Contains(SelectedDatabaseNames[i, 1].ToUpper().Substring(SelectedDatabaseNames[i, 1].IndexOf("\\")))) == -1)
                                {
                                    lstInstances.Add(SelectedDatabaseNames[i, 1].ToUpper());
                                }
                            }
                        }
                    }

                    InstanceNames = lstInstances.ToArray();

                    chkLB.Items.AddRange(DataBaseListSQL(InstanceNames));

                    for (int i = 0; i < SelectedDatabaseNames.Length / 2; i++)
                    {
                        // Rebuilds the list text in the same "name - [INSTANCE]" form as
                        // DataBaseListSQL so FindStringExact can find and tick it.
                        if (chkLB.FindStringExact(SelectedDatabaseNames[i, 0] + " - " + "[" + SelectedDatabaseNames[i, 1].ToUpper() + "]") != -1)
                        {
                            chkLB.SetItemChecked(chkLB.FindStringExact(SelectedDatabaseNames[i, 0] + " - " + "[" + SelectedDatabaseNames[i, 1].ToUpper() + "]"), true);
                        }
                    }
                }
            }
            else
            {
                string SQLInstanceName_LastSelected = MyVELVETRO_Tools.GetSetting("BackupSettings", "comboSQLServers", "", MyORIS_Interface, true);
                if (SQLInstanceName_LastSelected != "")
                {
                    // The saved instance becomes the only combo item. Selecting it raises
                    // SelectedIndexChanged, which loads that instance's database list.
                    comboSQLServers.Items.Add(SQLInstanceName_LastSelected);
                    comboSQLServers.SelectedIndex = 0;
                }

                string tab = MyVELVETRO_Tools.GetSetting("BackupSettings", "tab", "", MyORIS_Interface, true);
                if (tab != "")
                {
                    // Restores the last active tab; the index was written by FormClosing as a
                    // plain integer.
                    tabControl1.SelectedIndex = int.Parse(tab);
                }
            }

            // Form Options aus UI lesen...
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxDataBaseListLocal.Items.Count; i++)
            {
                checkedListBoxDataBaseListLocal.SetItemChecked(i, checkBoxSelectAllLocal.Checked);
            }
        }

        private void comboSQLServers_DropDown(object sender, EventArgs e)
        {
            FillServersIntoCombolist();
        }

        /// <summary>
        /// Asks SqlDataSourceEnumerator for visible SQL Server instances and lists only those whose
        /// server name equals this machine's name, as "server\instance". Runs on every drop-down,
        /// so the list is refreshed each time.
        /// </summary>
        private void FillServersIntoCombolist()
        {
            Cursor.Current = Cursors.WaitCursor;      

            System.Data.Sql.SqlDataSourceEnumerator instance = System.Data.Sql.SqlDataSourceEnumerator.Instance;
            DataTable table = instance.GetDataSources();

            comboSQLServers.Items.Clear();

            foreach (DataRow dr in table.Rows)
            {
                if (Environment.MachineName == dr["ServerName"].ToString())
                {
                    comboSQLServers.Items.Add(dr["ServerName"].ToString() + "\\" + dr["InstanceName"].ToString());
                }
            }            

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Replaces the network list with the databases of the newly selected instance, unless the
        /// combo box is empty or has no text.
        /// </summary>
        private void comboSQLServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboSQLServers.Items.Count != 0)
            {
                if (comboSQLServers.Text != "")
                {
                    checkedListBoxDataBaseListSQL.Items.Clear();
                    checkedListBoxDataBaseListSQL.Items.AddRange(DataBaseListSQL(new string[] { comboSQLServers.Text })); 
                }
            }
        }

        /// <summary>
        /// Sets every local item to the state of the "Check all" box, so unticking it clears all
        /// items.
        /// </summary>
        private void checkBoxSelectAllLocal_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxDataBaseListLocal.Items.Count; i++)
            {
                checkedListBoxDataBaseListLocal.SetItemChecked(i, checkBoxSelectAllLocal.Checked);
            }
        }

        /// <summary>
        /// Same as the local handler but for the network list; items added later by a new instance
        /// selection are not affected.
        /// </summary>
        private void checkBoxSelectAllSQL_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxDataBaseListSQL.Items.Count; i++)
            {
                checkedListBoxDataBaseListSQL.SetItemChecked(i, checkBoxSelectAllSQL.Checked);
            }
        }
        #endregion
    }
}
