/*
 * Copies an existing database under a new name chosen in a small dialog: this form handles local
 * database files, and its subclass handles databases on a SQL Server. The constructor fills the
 * drop-down from FormDataBases.GetDatabaseList, keeping only local rows or only network rows as
 * Network() decides. The OK handler filters the same list again so the selected index points at
 * the same row, then passes that row and the trimmed name to Copy. Any exception from Copy is
 * shown, and the dialog stays open.
 */
namespace JaldaDor
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using OA_InterfaceOptions;
    using BralaDex;

    /// <summary>
    /// A copy of a local database under a new name in the Data folder.
    /// </summary>
    public class FormCopyOfLocal : Form
    {
        /// <summary>
        /// Suffix used only when testing whether the new name is taken: with NewName "Sales" and
        /// OwnerApp "X", both Data\SalesX.sdf and Data\Sales.sdf must be absent, but the copy is
        /// always written as Sales.sdf.
        /// </summary>
        public string OwnerApp = "";

        protected ORIS_Interface MyORIS_Interface;
        protected bool EvaluationCopy;
        protected VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Every database row from GetDatabaseList. It is filtered again on each OK press, so it
        /// must not change while the dialog is open, or the drop-down index would point at another
        /// row.
        /// </summary>
        protected DataTable DatabaseList;
        protected ComboBox comboBoxDatabase;
        protected TextBox textBoxNewDatabaseName;
        private Button buttonOK;
        private Button buttonCancel;

        public FormCopyOfLocal(ORIS_Interface pORIS_Interface, bool pEvaluationCopy)
        {
            MyORIS_Interface = pORIS_Interface;
            EvaluationCopy = pEvaluationCopy;
            this.comboBoxDatabase = new ComboBox() { Name = "comboBoxDatabase", Location = new System.Drawing.Point(130, 12), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
            this.textBoxNewDatabaseName = new TextBox() { Name = "textBoxNewDatabaseName", Location = new System.Drawing.Point(130, 39), Width = 220 };
            this.buttonOK = new Button() { Name = "buttonOK", Text = "OK", Location = new System.Drawing.Point(194, 72) };
            this.buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", Location = new System.Drawing.Point(275, 72), DialogResult = DialogResult.Cancel };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 107);
            this.Controls.AddRange(new Control[] { new Label() { Text = "Database", Location = new System.Drawing.Point(12, 15), AutoSize = true }, new Label() { Text = "New database name", Location = new System.Drawing.Point(12, 42), AutoSize = true }, this.comboBoxDatabase, this.textBoxNewDatabaseName, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = this.GetType().Name;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Copy of database";
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
            DatabaseList = FormDataBases.GetDatabaseList(MyORIS_Interface);
            // Local rows carry NetworkDatabasesID -1 and network rows any other value. Network()
            // is virtual, so in FormCopyOfNetwork the override answers true even here in the base
            // constructor, and only network rows are listed.
            foreach (DataRow Row in DatabaseList.Select(Network() ? "NetworkDatabasesID<>-1" : "NetworkDatabasesID=-1"))
            {
                comboBoxDatabase.Items.Add(Row["Text"].ToString());
            }
        }

        /// <summary>
        /// Chooses which rows this dialog lists and copies; the base class takes the local rows,
        /// which its file Copy fits.
        /// </summary>
        protected virtual bool Network()
        {
            return false;
        }

        /// <summary>
        /// Makes the copy of the chosen database (a row of the list) under NewName.
        /// </summary>
        protected virtual void Copy(DataRow Row, string NewName)
        {
            // The Data folder sits beside the program's executable; the row's "Database name" is
            // the file name without .sdf.
            string DataFolder = Application.StartupPath + "\\Data\\";
            if (File.Exists(DataFolder + NewName + OwnerApp + ".sdf") || File.Exists(DataFolder + NewName + ".sdf"))
            {
                throw new Exception(MyVELVETRO_Tools.TranslateString("<T>Can't create Database.</T>\n<T>Local Database already exists!</T>", MyORIS_Interface, "JaldaDor"));
            }
            // With overwrite false, File.Copy also throws if the target appeared after the check
            // above; every exception here reaches buttonOK_Click as a message.
            File.Copy(DataFolder + Row["Database name"].ToString() + ".sdf", DataFolder + NewName + ".sdf", false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // No selection or a blank name does nothing and leaves the dialog open; "  Sales " is
            // trimmed and copies to Sales.
            if (comboBoxDatabase.SelectedIndex == -1 || textBoxNewDatabaseName.Text.Trim() == "")
            {
                return;
            }
            try
            {
                // Same filter as in the constructor, so drop-down index 2 is the third matching
                // row here too.
                Copy(DatabaseList.Select(Network() ? "NetworkDatabasesID<>-1" : "NetworkDatabasesID=-1")[comboBoxDatabase.SelectedIndex], textBoxNewDatabaseName.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // OK is reported only after Copy returns without an exception.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }

    /// <summary>
    /// A copy of a SQL Server database on its own server under a new name (backup and restore there).
    /// </summary>
    public class FormCopyOfNetwork : FormCopyOfLocal
    {
        public FormCopyOfNetwork(ORIS_Interface pORIS_Interface, bool pEvaluationCopy)
            : base(pORIS_Interface, pEvaluationCopy)
        {
        }

        protected override bool Network()
        {
            return true;
        }

        /// <summary>
        /// Works in three steps on the source's own server: a backup, a restore under NewName with
        /// each file moved to a new path, then a NetworkDatabases row so the copy shows in the
        /// list.
        /// </summary>
        protected override void Copy(DataRow Row, string NewName)
        {
            string DatabaseName = "", UserName = "", SQLServer = "", DatabaseUserName = "", DatabaseUserPassword = "", ConnectionString = "";
            bool UseWindowsAuthentication = true;
            int ConnectionTimeout = 30, CommandTimeout = 0;
            // Fills the server, database name, sign-in and time-outs of the chosen row from its
            // NetworkDatabasesID.
            new ClassInterfaceDB().GetDatabasePropertiesFromUI((int)Row["NetworkDatabasesID"], ref DatabaseName, ref UserName, ref SQLServer, ref UseWindowsAuthentication,
                ref DatabaseUserName, ref DatabaseUserPassword, ref ConnectionTimeout, ref CommandTimeout, MyORIS_Interface, ref ConnectionString);
            // Connects to master rather than the source, so from this one connection the source
            // can be backed up and the new database restored.
            System.Data.SqlClient.SqlConnectionStringBuilder Builder = new System.Data.SqlClient.SqlConnectionStringBuilder() { DataSource = SQLServer, InitialCatalog = "master", IntegratedSecurity = UseWindowsAuthentication };
            if (!UseWindowsAuthentication)
            {
                Builder.UserID = DatabaseUserName;
                Builder.Password = DatabaseUserPassword;
            }
            using (System.Data.SqlClient.SqlConnection Connection = new System.Data.SqlClient.SqlConnection(Builder.ConnectionString))
            {
                Connection.Open();
                // The copy is restored from a copy-only backup beside the server's own files, each file renamed after the new database:
                // plain statements with parameters, one step at a time, as a SQL Server and its replacement here both run them.
                System.Data.SqlClient.SqlCommand Command = new System.Data.SqlClient.SqlCommand("SELECT CAST(SERVERPROPERTY('InstanceDefaultBackupPath') AS nvarchar(4000))", Connection);
                // One command object is reused for every step, so this time-out and all parameters
                // apply to the backup, the file query and the restore alike; for SqlCommand, 0
                // means no time limit.
                Command.CommandTimeout = CommandTimeout;
                // The backup file lies in the server's default backup folder, on the server and
                // not on this computer, and is named after the new database, e.g. Sales2.bak.
                Command.Parameters.AddWithValue("@File", Command.ExecuteScalar().ToString() + "\\" + NewName + ".bak");
                Command.Parameters.AddWithValue("@Source", DatabaseName);
                Command.Parameters.AddWithValue("@NewName", NewName);
                // COPY_ONLY leaves the source's regular backup sequence untouched; INIT overwrites
                // an older file of that name instead of appending to it.
                Command.CommandText = "BACKUP DATABASE @Source TO DISK = @File WITH COPY_ONLY, INIT";
                Command.ExecuteNonQuery();
                // Lists each source file with the source name in its path swapped for the new
                // name: for Sales2, D:\Data\Sales.mdf becomes D:\Data\Sales2.mdf.
                Command.CommandText = "SELECT name, REPLACE(physical_name, @Source, @NewName) FROM sys.master_files WHERE database_id = DB_ID(@Source)";
                string Restore = "RESTORE DATABASE @NewName FROM DISK = @File WITH ";
                using (System.Data.SqlClient.SqlDataReader Files = Command.ExecuteReader())
                {
                    // Each file adds a MOVE clause with its own numbered parameters: a data file
                    // and a log file give "WITH MOVE @Name0 TO @Path0, MOVE @Name1 TO @Path1". The
                    // restore itself runs only after the reader is closed.
                    for (int i = 0; Files.Read(); i++)
                    {
                        Restore += (i == 0 ? "" : ", ") + "MOVE @Name" + i + " TO @Path" + i;
                        Command.Parameters.AddWithValue("@Name" + i, Files.GetString(0));
                        Command.Parameters.AddWithValue("@Path" + i, Files.GetString(1));
                    }
                }
                Command.CommandText = Restore;
                Command.ExecuteNonQuery();
            }
            // the copy is linked as FormConnectToDatabase links a database, a row of NetworkDatabases: the source's server, sign-in and time-outs
            System.Data.SqlServerCe.SqlCeCommand Link = new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [NetworkDatabases] ([SQL Server],[Windows Authentication],[SQL User],[SQL Password],[Database name],[Connection time-out],[Command execution time-out]) "
                + "SELECT [SQL Server],[Windows Authentication],[SQL User],[SQL Password],@DatabaseName,[Connection time-out],[Command execution time-out] FROM [NetworkDatabases] WHERE [NetworkDatabasesID]=@ID", MyORIS_Interface.InterfaceDBConnection);
            Link.Parameters.AddWithValue("@DatabaseName", NewName);
            Link.Parameters.AddWithValue("@ID", Row["NetworkDatabasesID"]);
            // This is reached only after the backup and restore succeeded; an exception before
            // this leaves no row behind.
            Link.ExecuteNonQuery();
        }
    }
}
