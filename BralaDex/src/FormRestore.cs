/*
 * Restores a database from a ZIP backup picked from a folder. The list of .zip file names is
 * filled on load from the saved backup folder, or after a folder is chosen, and the ItemCheck
 * handler keeps at most one item checked. Restore reads the checked archive into the shared zip
 * field. It accepts the archive only if it holds one entry whose base name starts the checked file
 * name and whose path stays inside the backup folder, then asks FormRestoreConfirm for the target
 * name and server. An entry with extension .sdf replaces a file in the Data folder; any other type
 * is restored through SQL Server.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace BralaDex
{
    public partial class FormRestore : Form
    {
        private string BackUpFolder;
        private string DataBaseFolder;
        private string RestoreDatabaseName = "";
        private string ZipDatabaseName = "";
        private string ZipDatabaseType = "";
        private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Set by UnzipAndGetDBType and read by MakeRestoreSQL and MakeRestoreLocal, so a restore
        /// step may run only after that method has returned true.
        /// </summary>
        private ZipFile zip;
        /// <summary>
        /// Server name taken from the confirm dialog and put into each connection string, which
        /// uses Windows authentication.
        /// </summary>
        private string SQLServer = "";
        /// <summary>
        /// A local database was restored: the main program reopens its database.
        /// </summary>
        public bool CENeedReopen = false;

        public FormRestore(ORIS_Interface pORIS_Interface)
        {
            // InitializeComponent must run first, because Init clears the list and translates
            // controls that it creates.
            InitializeComponent();
            this.MyORIS_Interface = pORIS_Interface;
            Init();
        }

        private void Init()
        {
            BackUpFolder = "";
            // Local .sdf databases live in the Data folder under the program folder; the trailing
            // separator does no harm to the Path.Combine calls made with it.
            DataBaseFolder = Application.StartupPath + @"\Data\";
            checkedListBoxDataBaseList.Items.Clear();
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private string[] FileListByFolderAndExtension(string Folder, string Extension)
        {
            // Directory.GetFiles throws when the folder is missing. Only the names are kept,
            // without a path, so UnzipAndGetDBType joins them with BackUpFolder again.
            String[] DBBackupFilePath = Directory.GetFiles(Folder, Extension);
            for (int i = 0; i < DBBackupFilePath.Length; i++)
            {
                DBBackupFilePath[i] = Path.GetFileName(DBBackupFilePath[i]);
            }
            return DBBackupFilePath;
        }

        private void buttonRestoreFolder_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";
            folderBrowserDialog1.ShowDialog();
            // The dialog result is not tested; SelectedPath stays empty until some folder is
            // chosen, and the check below then leaves the list unchanged.
            BackUpFolder = folderBrowserDialog1.SelectedPath;
            if (BackUpFolder != "")
            {
                labelBackUpFilePath.Text = BackUpFolder;
                checkedListBoxDataBaseList.Items.Clear();
                checkedListBoxDataBaseList.Items.AddRange(FileListByFolderAndExtension(BackUpFolder, "*.zip"));
            }
        }

        private void buttonRestore_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";
            Restore();
        }

        private bool UnzipAndGetDBType(ref string DatabaseName, ref string DatabaseType)
        {
            // Only the first checked item is read, and the ItemCheck handler keeps it the only
            // one. With nothing checked or no folder it returns false without a message, and
            // Restore flags the empty fields.
            if (checkedListBoxDataBaseList.CheckedItems.Count > 0 && !string.IsNullOrWhiteSpace(BackUpFolder))
            {
                zip = ZipFile.Read(Path.Combine(BackUpFolder, checkedListBoxDataBaseList.CheckedItems[0].ToString()));
                if (!CheckZipFile(zip, checkedListBoxDataBaseList))
                {
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("This ZIP file was not created by this program. Please restore it yourself!", MyORIS_Interface, "BralaDex"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // For an entry "Shop.bak" the name is "Shop" and the type is ".bak", with the dot,
                // which is the form Restore compares with ".sdf".
                DatabaseName = Path.GetFileNameWithoutExtension(zip[0].FileName);
                DatabaseType = Path.GetExtension(zip[0].FileName);
                return true;
            }
            return false;
        }

        private void Restore()
        {
            // Steps run in order: read the archive, confirm the target, for SQL check that the
            // target has no connections, ask the user again, then restore. Any refusal returns
            // before a file or database changes.
            if (UnzipAndGetDBType(ref ZipDatabaseName, ref ZipDatabaseType))
            {
                FormRestoreConfirm fromRestoreConfirm = new FormRestoreConfirm(ZipDatabaseName, ZipDatabaseType, MyORIS_Interface);
                fromRestoreConfirm.ShowDialog();
                if (fromRestoreConfirm.DialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                RestoreDatabaseName = fromRestoreConfirm.RestoreDatabaseName;
                SQLServer = fromRestoreConfirm.SQLServer;
                // Only SQL Server databases are checked for connections, since a .sdf file is not
                // on a server.
                if (ZipDatabaseType != ".sdf")
                {
                    if (DatabaseActiveConnections(RestoreDatabaseName) > 0)
                    {
                        MessageBox.Show(MyVELVETRO_Tools.TranslateString("Database is in use. Restore is not posible!", MyORIS_Interface, "BralaDex"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                if (ZipDatabaseName == RestoreDatabaseName)
                {
                    if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("Are you sure?", MyORIS_Interface, "BralaDex"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    // Restoring under another name defaults to No, so pressing Enter does not
                    // overwrite a different database.
                    if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("The source and destination databases are different restore anyway?", MyORIS_Interface, "BralaDex"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
                labelStatus.ForeColor = Color.Red;
                labelStatus.Text = MyVELVETRO_Tools.TranslateString("Restoring...", MyORIS_Interface, "BralaDex");
                // Lets the status text paint before the restore blocks the UI thread.
                Application.DoEvents();
                if (ZipDatabaseType == ".sdf")  // Local non SQL Database
                {
                    MakeRestoreLocal();
                    // Tells the caller, through CENeedReopen, that its local database file was
                    // replaced.
                    CENeedReopen = true;
                }
                else
                {
                    MakeRestoreSQL();
                }
                labelStatus.ForeColor = Color.Green;
                labelStatus.Text = MyVELVETRO_Tools.TranslateString("Restore completed!", MyORIS_Interface, "BralaDex");
            }
            // These checks run after every attempt; when a folder is set and an item is checked,
            // neither control is flagged.
            if (string.IsNullOrWhiteSpace(BackUpFolder))
            {
                MyVELVETRO_Tools.AlarmIsReaqired(labelBackUpFilePath, true);
            }
            if (checkedListBoxDataBaseList.CheckedItems.Count == 0)
            {
                MyVELVETRO_Tools.AlarmIsReaqired(checkedListBoxDataBaseList, true);
            }
        }

        private async void Blink(object controlName, int delay, Color blinkColor, Color backColor)
        {
            // Throws if the argument is not a Control. The await resumes on the UI context, so the
            // colour is reset there after delay milliseconds.
            Control control = (Control)controlName;
            control.BackColor = blinkColor;
            await Task.Delay(delay);
            control.BackColor = backColor;
        }

        private int DatabaseActiveConnections(string RestoreDatabaseName)
        {
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(@"server=" + SQLServer + "; Trusted_Connection=yes;");
            // There is one row for each login connected to the database; DB_ID returns NULL for an
            // unknown name, which gives no rows.
            string Str = "SELECT COUNT(dbid) as NumberOfConnections, DB_NAME(dbid) as DBName, loginame as LoginName FROM sys.sysprocesses WHERE dbid IN (SELECT DB_ID(@DatabaseName)) GROUP BY dbid, loginame";
            System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand(Str, myConn);
            Cmd.Parameters.AddWithValue("@DatabaseName", RestoreDatabaseName);
            myConn.Open();
            // ExecuteScalar returns the first row's count, which is at least 1 whenever any
            // connection exists, and that is all the caller tests; no rows gives null and so 0.
            object result = Cmd.ExecuteScalar();
            myConn.Close();
            if (result != null)
            {
                return (int)result;
            }
            return 0;
        }

        private void MakeRestoreSQL()
        {
            // The archive entry is written next to the ZIP, overwriting any file of the same name;
            // IsEntryInsideFolder has already checked that its path stays in BackUpFolder.
            zip.ExtractAll(BackUpFolder, ExtractExistingFileAction.OverwriteSilently);   // unzip - Extract the data base to the BackUpFolder location

            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(@"server=" + SQLServer + "; Trusted_Connection=yes;");
            string backupFilePath = System.IO.Path.Combine(BackUpFolder, zip[0].FileName);
            // Derives the server's data folder from master's data file: for
            // "C:\SQL\DATA\master.mdf" CHARINDEX finds position 13, so the first 12 characters
            // "C:\SQL\DATA\" remain, with the trailing separator.
            string Str = "SELECT SUBSTRING(physical_name, 1, CHARINDEX(N'master.mdf', LOWER(physical_name)) - 1)FROM master.sys.master_files WHERE database_id = 1 AND file_id = 1";
            System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand(Str, myConn);
            myConn.Open();
            String SQLDBFolder = (String)Cmd.ExecuteScalar();
            myConn.Close();

            Str = "RESTORE FILELISTONLY FROM DISK = @BackupFilePath";
            Cmd = new System.Data.SqlClient.SqlCommand(Str, myConn);
            Cmd.Parameters.AddWithValue("@BackupFilePath", backupFilePath);
            myConn.Open();
            System.Data.SqlClient.SqlDataAdapter dataAdapter = new System.Data.SqlClient.SqlDataAdapter(Cmd);
            System.Data.DataTable DbBackup = new System.Data.DataTable();
            dataAdapter.Fill(DbBackup);
            dataAdapter.Dispose();
            myConn.Close();
            // Row 0 is taken as the backup's data file and row 1 as its log file; their logical
            // names are needed for the MOVE clauses.
            String RestoreLogcalName = DbBackup.Rows[0]["LogicalName"].ToString();
            String RestoreLog_LogcalName = DbBackup.Rows[1]["LogicalName"].ToString();
            // REPLACE overwrites an existing database of that name, and MOVE puts its files in the
            // server's data folder named after the target, so a restore under a new name does not
            // reuse the source database's file names.
            Str = "RESTORE DATABASE @DatabaseName FROM DISK = @BackupFilePath WITH REPLACE, "
                + "MOVE @DataLogicalName TO @DataFilePath, "
                + "MOVE @LogLogicalName TO @LogFilePath";
            myConn.Open();
            Cmd = new System.Data.SqlClient.SqlCommand(Str, myConn);
            Cmd.Parameters.AddWithValue("@DatabaseName", RestoreDatabaseName);
            Cmd.Parameters.AddWithValue("@BackupFilePath", backupFilePath);
            Cmd.Parameters.AddWithValue("@DataLogicalName", RestoreLogcalName);
            Cmd.Parameters.AddWithValue("@DataFilePath", SQLDBFolder + RestoreDatabaseName + ".mdf");
            Cmd.Parameters.AddWithValue("@LogLogicalName", RestoreLog_LogcalName);
            Cmd.Parameters.AddWithValue("@LogFilePath", SQLDBFolder + RestoreDatabaseName + "_log.ldf");
            Cmd.ExecuteNonQuery();
            myConn.Close();
            // The extracted backup is deleted, leaving only the ZIP in the backup folder.
            if (File.Exists(backupFilePath)) // Remove temp file
            {
                File.Delete(backupFilePath);
            }
        }

        private void MakeRestoreLocal()
        {
            //Remove All tmp files
            foreach (string filePath in System.IO.Directory.EnumerateFiles(DataBaseFolder, "*.tmp"))
            {
                System.IO.File.Delete(filePath);
            }
            // The current file must be renamed first, because File.Move throws when the
            // destination already exists.
            MakeBAKFile(RestoreDatabaseName);
            zip.ExtractAll(BackUpFolder, ExtractExistingFileAction.OverwriteSilently);
            // Moves the extracted .sdf into the Data folder under the target name, so no extracted
            // copy stays in the backup folder.
            System.IO.File.Move(Path.Combine(BackUpFolder, zip[0].FileName), Path.Combine(DataBaseFolder, RestoreDatabaseName + ".sdf"));
        }

        /// <summary>
        /// Older data name will be extended with ".BAK"
        /// </summary>
        private void MakeBAKFile(string DatabaseName)
        {
            // For "Shop" this gives Data\Shop.sdf.
            string FilePath = Path.Combine(DataBaseFolder, DatabaseName + ".sdf");
            if (File.Exists(FilePath))
            {
                // Appends day.month.year and hour-minute-second, using hyphens because ':' is not
                // allowed in Windows file names; renames made in different seconds get different
                // names.
                File.Move(FilePath, FilePath + "." + DateTime.Now.ToString("dd.MM.yyyy H-mm-ss") + ".BAK");
            }
        }

        private bool CheckZipFile(ZipFile zip, CheckedListBox Sender)
        {
            // For the checked "Shop_full.zip" and the entry "Shop.bak", "Shop" is found at index 0
            // and the name check passes; an archive with zero or several entries fails.
            if (zip.Entries.Count == 1 && Sender.CheckedItems[0].ToString().IndexOf(Path.GetFileNameWithoutExtension(zip[0].FileName)) == 0
                && IsEntryInsideFolder(BackUpFolder, zip[0].FileName))
            {
                return true;
            }
            return false;
        }

        private bool IsEntryInsideFolder(string folder, string entryName)
        {
            // The separator added to the base stops a sibling such as "C:\Backup2" from matching
            // "C:\Backup", and an entry such as "..\x.bak" resolves outside the folder and fails.
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string targetFull = Path.GetFullPath(Path.Combine(folder, entryName));
            return targetFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        #region [ControlEvents]

        private void checkedListBoxDataBaseList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the new state applies. Unchecking the others keeps a single
            // checked item, and each SetItemChecked call re-enters this handler with Unchecked,
            // which only clears the status.
            if (e.NewValue == System.Windows.Forms.CheckState.Checked)
            {
                for (int i = 0; i < checkedListBoxDataBaseList.Items.Count; i++)
                {
                    if (e.Index != i)
                    {
                        checkedListBoxDataBaseList.SetItemChecked(i, false);
                    }
                }
            }
            labelStatus.Text = "";
        }

        private void FormRestore_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the form's options, which FormRestore_Load restores on the next opening.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        #endregion

        private void FormRestore_Load(object sender, EventArgs e)
        {
            // Reads the saved backup folder and, if one is set, fills the list in the same way as
            // the folder button.
            BackUpFolder = MyVELVETRO_Tools.GetSetting("BackupSettings", "BackupFolder", "", MyORIS_Interface, true);
            if (BackUpFolder != "")
            {
                labelBackUpFilePath.Text = BackUpFolder;
                checkedListBoxDataBaseList.Items.Clear();
                checkedListBoxDataBaseList.Items.AddRange(FileListByFolderAndExtension(BackUpFolder, "*.zip"));
            }
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }
    }
}
