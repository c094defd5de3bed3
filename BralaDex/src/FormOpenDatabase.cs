/*
 * Logs a user into one database from the list built by FormDataBases.GetDatabaseList and chooses
 * the interface language. The constructor fills the database combo, preselecting the database
 * recorded in the CurrentDB settings, and fills the language combo from the program's culture
 * folders. On OK the caller may veto through RaiseOpenDatabase. Then, on the ActiveDatabase object
 * passed in, a network row is connected with its stored SQL Server details, or a local database is
 * connected or upgraded. The settings are written only after a connection succeeds.
 */
namespace BralaDex
{
    using System;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using OA_InterfaceOptions;
    using JaldaDor;

    public delegate void RaiseOpenDatabaseEventHandler(object sender, RaiseOpenDatabaseEventArgs e);

    public class RaiseOpenDatabaseEventArgs : EventArgs
    {
        public RaiseOpenDatabaseEventArgs(bool Cancel)
        {
            this.Cancel = Cancel;
        }

        /// <summary>
        /// A handler sets it to keep the current database open.
        /// </summary>
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Login to a database of the list (FormDataBases.GetDatabaseList): the caller's database object is connected here, and the caller reads
    /// back what was chosen.
    /// </summary>
    public class FormOpenDatabase : Form
    {
        public event RaiseOpenDatabaseEventHandler RaiseOpenDatabase;

        /// <summary>
        /// Filled by buttonOK_Click; these are meaningful to the caller only after the dialog
        /// returns OK.
        /// </summary>
        public bool IsNetworkDatabase = false;
        public string DBName = "";
        public string User = "";
        public string SQLServer = "";
        public bool UseWindowsAuthentication = false;
        public string DatabaseUserName = "";
        public string DatabaseUserPassword = "";
        public int ConnectionTimeout = 30;
        public int CommandTimeout = 0;
        public string ConnectionString = "";
        public string ChoosedLangiageItemText = "";

        private OA_BusinessObject.DataBase ActiveDatabase;
        private ORIS_Interface MyORIS_Interface;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyGalmeBex = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Bound as the combo's DataSource, so a combo index is also a row index here.
        /// </summary>
        private DataTable DatabaseList;

        private ComboBox comboBoxDatabase;
        private TextBox textBoxUser;
        private TextBox textBoxPassword;
        private ComboBox comboBoxLanguage;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonExit;

        public FormOpenDatabase(ORIS_Interface pORIS_Interface, ref OA_BusinessObject.DataBase pActiveDatabase, bool ShowExitMenu = false)
        {
            MyORIS_Interface = pORIS_Interface;
            ActiveDatabase = pActiveDatabase;
            InitializeComponent();
            // Exit appears only on request. It closes with DialogResult.Ignore, so the caller can
            // tell it apart from Cancel.
            buttonExit.Visible = ShowExitMenu;
            FillDatabaseList();
            FillLanguageList();
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void FillDatabaseList()
        {
            DatabaseList = FormDataBases.GetDatabaseList(MyORIS_Interface);
            comboBoxDatabase.DataSource = DatabaseList;
            comboBoxDatabase.DisplayMember = "Text";

            // A network database is matched by its NetworkDatabasesID, a local one by ID -1 plus
            // its name. If several rows match, the last one wins; if none matches, the binding's
            // own selection stays.
            bool CurrentIsNetwork = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "IsNetworkDatabase", "False", MyORIS_Interface, true));
            string CurrentRow = MyVELVETRO_Tools.GetSetting("CurrentDB", "CurrentRowInNetworkDB", "0", MyORIS_Interface, true);
            string CurrentName = MyVELVETRO_Tools.GetSetting("CurrentDB", "DatabaseName", "", MyORIS_Interface, true);
            for (int i = 0; i < DatabaseList.Rows.Count; i++)
            {
                if (CurrentIsNetwork ? DatabaseList.Rows[i]["NetworkDatabasesID"].ToString() == CurrentRow : (int)DatabaseList.Rows[i]["NetworkDatabasesID"] == -1 && DatabaseList.Rows[i]["Database name"].ToString() == CurrentName)
                {
                    comboBoxDatabase.SelectedIndex = i;
                }
            }
            // With no stored user, the box shows "sa".
            textBoxUser.Text = MyVELVETRO_Tools.GetSetting("CurrentDB", "UserName", "sa", MyORIS_Interface, true);
        }

        private void FillLanguageList()
        {
            // The same languages as the main form's language menu: English, then each culture folder.
            string CurrentLanguage = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true);
            // English gets no entry in LanguageTags, so choosing it stores an empty language
            // setting.
            comboBoxLanguage.Items.Add("English");
            comboBoxLanguage.SelectedIndex = 0;
            foreach (string Folder in Directory.GetDirectories(Application.StartupPath))
            {
                // A folder whose name is not a culture, or any other exception in this block, is
                // swallowed, and that folder is simply left out.
                try
                {
                    CultureInfo CI = new CultureInfo(Path.GetFileName(Folder), false);
                    // The list text is the native name up to the first "(". The index returned by
                    // Add becomes the key in LanguageTags.
                    int Index = comboBoxLanguage.Items.Add(CI.NativeName.Substring(0, CI.NativeName.IndexOf("(")));
                    LanguageTags[Index] = CI.Name;
                    if (CI.Name == CurrentLanguage)
                    {
                        comboBoxLanguage.SelectedIndex = Index;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Maps a combo index to its culture name. Its initializer runs before the constructor
        /// body, so the dictionary exists when FillLanguageList fills it.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, string> LanguageTags = new System.Collections.Generic.Dictionary<int, string>();

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no database chosen, OK does nothing.
            if (comboBoxDatabase.SelectedIndex == -1)
            {
                return;
            }
            RaiseOpenDatabaseEventArgs Args = new RaiseOpenDatabaseEventArgs(false);
            if (RaiseOpenDatabase != null)
            {
                RaiseOpenDatabase(this, Args);
            }
            if (Args.Cancel)
            {
                return;
            }

            DataRow Row = DatabaseList.Rows[comboBoxDatabase.SelectedIndex];
            // The cast requires an int column. -1 marks a local database; any other value is a
            // NetworkDatabases row.
            int CurrentRowInNetworkDB = (int)Row["NetworkDatabasesID"];
            IsNetworkDatabase = CurrentRowInNetworkDB != -1;
            DBName = Row["Database name"].ToString();
            User = textBoxUser.Text;
            bool Connected;
            if (IsNetworkDatabase)
            {
                // Fills server, log-in, timeouts and connection string from the interface database
                // row through the ref arguments, DBName and User included.
                new ClassInterfaceDB().GetDatabasePropertiesFromUI(CurrentRowInNetworkDB, ref DBName, ref User, ref SQLServer, ref UseWindowsAuthentication,
                    ref DatabaseUserName, ref DatabaseUserPassword, ref ConnectionTimeout, ref CommandTimeout, MyORIS_Interface, ref ConnectionString);
                // User is taken from the text box again after the call, so the typed login name is
                // the one used to connect.
                User = textBoxUser.Text;
                Connected = ActiveDatabase.DatabaseConnection(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DBName, ConnectionTimeout, CommandTimeout, User, textBoxPassword.Text, true, true, false, false, "", "", ConnectionString);
            }
            else
            {
                // Size limits come from the CurrentDB settings, defaulting to 4091 and 0 when
                // unset.
                int MaxDatabaseSize = MyGalmeBex.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxDatabaseSize", "4091", MyORIS_Interface, true));
                int MaxBufferSize = MyGalmeBex.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxBufferSize", "0", MyORIS_Interface, true));
                // As the programs' own connections go: the versions compared, and an older database upgraded.
                Connected = ActiveDatabase.DatabaseConnection(DBName, User, textBoxPassword.Text, true, true, MaxDatabaseSize, MaxBufferSize, true)
                    || new MelroRo.MelroRo_Tools().UpgradeAfterDatabaseConnectionCE(ActiveDatabase, MyORIS_Interface, DBName, User, textBoxPassword.Text, true, true, MaxDatabaseSize, MaxBufferSize, true);
            }
            if (!Connected)
            {
                // On failure the error is shown and the database object's error state is cleared
                // for the next try. The dialog stays open with nothing saved.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                ActiveDatabase.ErrorClear();
                return;
            }

            // The main form reads the current database back from these settings.
            MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", DBName, MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", IsNetworkDatabase.ToString(), MyORIS_Interface);
            // A local database is stored with row 0. For example, a local "Shop" gives
            // DatabaseName "Shop", IsNetworkDatabase "False" and CurrentRowInNetworkDB "0", which
            // FillDatabaseList later matches by ID -1 and name.
            MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", (IsNetworkDatabase ? CurrentRowInNetworkDB : 0).ToString(), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentDB", "SQLServerName", SQLServer, MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName", User, MyORIS_Interface);
            string Language;
            // The culture name comes from LanguageTags; any index without a tag stores an empty
            // string.
            MyVELVETRO_Tools.SetSetting("Main form", "Current language", LanguageTags.TryGetValue(comboBoxLanguage.SelectedIndex, out Language) ? Language : "", MyORIS_Interface);
            // The visible text of the chosen language item is also handed back to the caller.
            ChoosedLangiageItemText = comboBoxLanguage.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Only buttonOK runs code; Cancel and Exit just close the form through their DialogResult
        /// values.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxDatabase = new ComboBox();
            this.textBoxUser = new TextBox();
            this.textBoxPassword = new TextBox();
            this.comboBoxLanguage = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.buttonExit = new Button();
            Label labelDatabase = new Label() { Text = "Database", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            Label labelUser = new Label() { Text = "User", Location = new System.Drawing.Point(12, 42), AutoSize = true };
            Label labelPassword = new Label() { Text = "Password", Location = new System.Drawing.Point(12, 69), AutoSize = true };
            Label labelLanguage = new Label() { Text = "Language", Location = new System.Drawing.Point(12, 96), AutoSize = true };
            this.SuspendLayout();
            this.comboBoxDatabase.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDatabase.SetBounds(100, 12, 250, 21);
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.textBoxUser.SetBounds(100, 39, 250, 20);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxPassword.SetBounds(100, 66, 250, 20);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.comboBoxLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.SetBounds(100, 93, 250, 21);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.buttonOK.SetBounds(113, 128, 75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.SetBounds(194, 128, 75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonExit.SetBounds(275, 128, 75, 23);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Text = "Exit";
            this.buttonExit.DialogResult = DialogResult.Ignore;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 163);
            this.Controls.AddRange(new Control[] { labelDatabase, labelUser, labelPassword, labelLanguage, this.comboBoxDatabase, this.textBoxUser, this.textBoxPassword, this.comboBoxLanguage, this.buttonOK, this.buttonCancel, this.buttonExit });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOpenDatabase";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Open database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
