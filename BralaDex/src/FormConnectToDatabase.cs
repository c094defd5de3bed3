/*
 * Collects a SQL Server address, database name, log-in and template. On OK it checks the two
 * names, asks the caller through RaiseBefore, builds the database through Prepare, and only then
 * inserts or updates its NetworkDatabases row in the interface database. RaiseBefore and Prepare
 * are virtual, so a derived form can raise its own event and build the database another way while
 * reusing the same recording step. CurrentRowInNetworkDB holds the row id afterwards.
 */
namespace BralaDex
{
    using System;
    using System.Data.SqlServerCe;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    public delegate void RaiseConnectDatabaseEventHandler(object sender, RaiseConnectDatabaseEventArgs e);

    /// <summary>
    /// A new SQL Server database: made on the server from the chosen template (an InitDatabase*.sdf beside the program),
    /// its server, log-in and database name kept as a row of NetworkDatabases in the interface database
    /// (CurrentRowInNetworkDB), and the caller connects it.
    /// </summary>
    public class FormConnectToDatabase : Form
    {
        public event RaiseConnectDatabaseEventHandler RaiseConnectDatabase;

        /// <summary>
        /// -1 means there is no row yet, so OK inserts one and replaces this with the new id. Any
        /// other value is the NetworkDatabasesID of the row that OK updates.
        /// </summary>
        public int CurrentRowInNetworkDB = -1;
        public string SQLServer = "";
        public string DatabaseName = "";
        public bool UseWindowsAuthentication = true;
        public string DatabaseUserName = "";
        public string DatabaseUserPassword = "";
        /// <summary>
        /// Neither timeout is edited by this form, so the defaults 30 and 0 go both to the database
        /// creation and into the stored row.
        /// </summary>
        public int ConnectionTimeout = 30;
        public int CommandTimeout = 0;
        public string ConnectionString = "";

        protected ORIS_Interface MyORIS_Interface;
        protected VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        protected GalmeBex.ORIS_Tools MyGalmeBex = new GalmeBex.ORIS_Tools();

        protected TextBox textBoxSQLServer;
        protected TextBox textBoxDatabaseName;
        protected CheckBox checkBoxWindowsAuthentication;
        protected ComboBox comboBoxTemplate;
        protected TextBox textBoxDatabaseUserName;
        protected TextBox textBoxDatabaseUserPassword;
        protected Button buttonOK;
        protected Button buttonCancel;

        public FormConnectToDatabase(int pCurrentRowInNetworkDB, string pSQLServer, string pDatabaseName, ORIS_Interface pORIS_Interface)
        {
            MyORIS_Interface = pORIS_Interface;
            CurrentRowInNetworkDB = pCurrentRowInNetworkDB;
            InitializeComponent();
            textBoxSQLServer.Text = pSQLServer ?? "";
            textBoxDatabaseName.Text = pDatabaseName ?? "";
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        /// <summary>
        /// Raises the caller's event; true when the caller lets the database change.
        /// </summary>
        protected virtual bool RaiseBefore()
        {
            // Cancel starts false, so with no handler attached the result is true and creation
            // goes ahead.
            RaiseConnectDatabaseEventArgs Args = new RaiseConnectDatabaseEventArgs(false);
            if (RaiseConnectDatabase != null)
            {
                RaiseConnectDatabase(this, Args);
            }
            return !Args.Cancel;
        }

        /// <summary>
        /// The work done on the database before it is recorded: the database is made from the template, as
        /// CreateDB_FromWOB makes its server database.
        /// </summary>
        protected virtual bool Prepare()
        {
            // comboBoxTemplate.Text is the bare file name of the chosen template, because the list
            // holds names without folders. It is empty when no item is selected.
            MelroRo.MoveSQLDB MySQLDB = new MelroRo.MoveSQLDB();
            if (!MySQLDB.CreateDataBase(comboBoxTemplate.Text, SQLServer, UseWindowsAuthentication, DatabaseName, DatabaseUserName, DatabaseUserPassword, ConnectionTimeout,
                CommandTimeout, MyORIS_Interface))
            {
                // Returning false makes buttonOK_Click stop before any row is written, so the
                // dialog stays open.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Error in create database!", MySQLDB.ErrorDescription, MySQLDB.ErrorCommend,
                0, "CreateDataBase", "FormConnectToDatabase", "Prepare", "MelroRo");
                return false;
            }
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Server and database name are trimmed so that an all-blank entry counts as empty in
            // the check below. User name and password are kept exactly as typed.
            SQLServer = textBoxSQLServer.Text.Trim();
            DatabaseName = textBoxDatabaseName.Text.Trim();
            UseWindowsAuthentication = checkBoxWindowsAuthentication.Checked;
            DatabaseUserName = textBoxDatabaseUserName.Text;
            DatabaseUserPassword = textBoxDatabaseUserPassword.Text;
            // The || short-circuits in order: missing names return silently, the event can veto
            // before anything is made, and Prepare runs before the row is written. A failed
            // creation therefore never writes a NetworkDatabases row.
            if (SQLServer == "" || DatabaseName == "" || !RaiseBefore() || !Prepare())
            {
                return;
            }
            try
            {
                SqlCeCommand Command = new SqlCeCommand(CurrentRowInNetworkDB == -1
                    ? "INSERT INTO [NetworkDatabases] ([SQL Server],[Windows Authentication],[SQL User],[SQL Password],[Database name],[Connection time-out],[Command execution time-out]) VALUES (@SQLServer,@WindowsAuthentication,@SQLUser,@SQLPassword,@DatabaseName,@ConnectionTimeout,@CommandTimeout)"
                    : "UPDATE [NetworkDatabases] SET [SQL Server]=@SQLServer,[Windows Authentication]=@WindowsAuthentication,[SQL User]=@SQLUser,[SQL Password]=@SQLPassword,[Database name]=@DatabaseName,[Connection time-out]=@ConnectionTimeout,[Command execution time-out]=@CommandTimeout WHERE [NetworkDatabasesID]=@ID",
                    MyORIS_Interface.InterfaceDBConnection);
                Command.Parameters.AddWithValue("@SQLServer", SQLServer);
                Command.Parameters.AddWithValue("@WindowsAuthentication", UseWindowsAuthentication);
                Command.Parameters.AddWithValue("@SQLUser", DatabaseUserName);
                // The password column gets the value returned by MyGalmeBex.EncreptPassword, not
                // the typed text.
                Command.Parameters.AddWithValue("@SQLPassword", MyGalmeBex.EncreptPassword(DatabaseUserPassword));
                Command.Parameters.AddWithValue("@DatabaseName", DatabaseName);
                Command.Parameters.AddWithValue("@ConnectionTimeout", ConnectionTimeout);
                Command.Parameters.AddWithValue("@CommandTimeout", CommandTimeout);
                Command.Parameters.AddWithValue("@ID", CurrentRowInNetworkDB);
                Command.ExecuteNonQuery();
                if (CurrentRowInNetworkDB == -1)
                {
                    // SELECT @@IDENTITY on the same connection returns the identity the INSERT
                    // just generated, so after OK the caller can read the new row id from
                    // CurrentRowInNetworkDB.
                    CurrentRowInNetworkDB = Convert.ToInt32(new SqlCeCommand("SELECT @@IDENTITY", MyORIS_Interface.InterfaceDBConnection).ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                // Any exception from the insert or update shows its message and keeps the dialog
                // open; DialogResult is not set to OK.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The template list holds the sorted file names of every InitDatabase*.sdf in the program
        /// folder; if the preset name is missing, nothing is selected. Only the template label gets
        /// a Name, which lets a derived form find it through Controls["labelTemplate"].
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxSQLServer = new TextBox();
            this.textBoxDatabaseName = new TextBox();
            this.checkBoxWindowsAuthentication = new CheckBox();
            this.textBoxDatabaseUserName = new TextBox();
            this.textBoxDatabaseUserPassword = new TextBox();
            this.comboBoxTemplate = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            Label labelSQLServer = new Label() { Text = "SQL Server", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            Label labelDatabaseName = new Label() { Text = "Database name", Location = new System.Drawing.Point(12, 42), AutoSize = true };
            Label labelDatabaseUserName = new Label() { Text = "SQL user", Location = new System.Drawing.Point(12, 96), AutoSize = true };
            Label labelDatabaseUserPassword = new Label() { Text = "SQL password", Location = new System.Drawing.Point(12, 123), AutoSize = true };
            Label labelTemplate = new Label() { Name = "labelTemplate", Text = "Template", Location = new System.Drawing.Point(12, 153), AutoSize = true };
            this.SuspendLayout();
            this.textBoxSQLServer.SetBounds(130, 12, 220, 20);
            this.textBoxSQLServer.Name = "textBoxSQLServer";
            this.textBoxDatabaseName.SetBounds(130, 39, 220, 20);
            this.textBoxDatabaseName.Name = "textBoxDatabaseName";
            this.checkBoxWindowsAuthentication.SetBounds(130, 66, 220, 20);
            this.checkBoxWindowsAuthentication.Name = "checkBoxWindowsAuthentication";
            this.checkBoxWindowsAuthentication.Text = "Windows authentication";
            this.checkBoxWindowsAuthentication.Checked = true;
            this.textBoxDatabaseUserName.SetBounds(130, 93, 220, 20);
            this.textBoxDatabaseUserName.Name = "textBoxDatabaseUserName";
            this.textBoxDatabaseUserPassword.SetBounds(130, 120, 220, 20);
            this.textBoxDatabaseUserPassword.Name = "textBoxDatabaseUserPassword";
            this.textBoxDatabaseUserPassword.UseSystemPasswordChar = true;
            this.comboBoxTemplate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTemplate.Sorted = true;
            this.comboBoxTemplate.Items.AddRange(System.Array.ConvertAll(System.IO.Directory.GetFiles(Application.StartupPath, "InitDatabase*.sdf"), System.IO.Path.GetFileName));
            this.comboBoxTemplate.SelectedItem = "InitDatabaseEntrepreneurialGe.sdf";
            this.comboBoxTemplate.SetBounds(130, 150, 220, 21);
            this.comboBoxTemplate.Name = "comboBoxTemplate";
            this.buttonOK.SetBounds(194, 190, 75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.SetBounds(275, 190, 75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 225);
            this.Controls.AddRange(new Control[] { labelSQLServer, labelDatabaseName, labelDatabaseUserName, labelDatabaseUserPassword, labelTemplate, this.textBoxSQLServer, this.textBoxDatabaseName, this.checkBoxWindowsAuthentication, this.textBoxDatabaseUserName, this.textBoxDatabaseUserPassword, this.comboBoxTemplate, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnectToDatabase";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create SQL Server database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
