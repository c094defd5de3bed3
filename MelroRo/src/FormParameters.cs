/*--------------------------------------------------------------------------------------*/
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;
/*--------------------------------------------------------------------------------------*/
namespace MelroRo
{
    public partial class FormParameters : Form
    {
        public int ID;
        public int ChildID_Bank;
        public int ChildID_Phone;
        public int ChildID_Address;
        public int UpdateAction;
        public string OwnerCode;
        /// <summary>
        /// Stays false until Init has copied the stored values into the check boxes, so
        /// checkBox1_CheckedChanged shows no explanation dialog when checkBoxSaveLog is set in code
        /// rather than by the user.
        /// </summary>
        private bool FormAlreadyActivated = false;



    /// <summary>
    /// Resource manager returned by TranslateForm. Both FormParameters_Load and TranslateMDIForm
    /// assign it.
    /// </summary>
    private System.Resources.ResourceManager LocRM = null;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        public string OwnerName;
        public string OwnerAddress;
        public string OwnerFirstPerson;
        public string OwnerSecondPerson;

        public int OA_OwnerBankAccountsID;
        public int OA_BanksID;
        public string OwnerBankCode;
        public string OwnerBankName;
        public string OwnerBankAccount;

        public int OA_OwnerAddressesID;
        public string OwnerSelectedAddress;

        /// <summary>
        /// Shared database object passed in by the caller. It supplies the connections, licence
        /// type, error list and user ID. After a successful save it also receives the ComboButton
        /// list settings.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase = null;
        /// <summary>
        /// Created only at the end of FormParameters_Load, after every control has been filled, so
        /// the values set by Init and Load do not count as user edits. FormClosing reads IsDirty,
        /// and buttonOK_Click clears it before closing.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker = null;
        /// <summary>
        /// Loaded by Init through Get and written back by buttonOK_Click through Update. The values
        /// read at load time are what buttonOK_Click compares against to decide whether the
        /// database must be reopened.
        /// </summary>
        private Parameters MyParameters = new Parameters();
        /// <summary>
        /// Copied from the database object and used only to choose which of the two connection
        /// fields the constructor fills.
        /// </summary>
        private bool isDBCompactEdition;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        /// <summary>
        /// Rows of OA_SystemOptions plus an added "Option name" column. It is bound to the grid on
        /// the second tab and released in FormParameters_FormClosed.
        /// </summary>
        private DataTable SystemOptionsBDataTable = new DataTable();
        /// <summary>
        /// Tab to show first. The constructor ignores it unless it is a valid page index.
        /// </summary>
        private int lActiveTabIndex = 0;
        /// <summary>
        /// Section and key to preselect in the options grid when the form loads. An empty string
        /// means no preselection.
        /// </summary>
        private string lSelectOtherOptionsSection = "";
        private string lSelectOtherOptionsKey = "";

        /*--------------------------------------------------------------------------------------*/
        public FormParameters(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, ORIS_Interface pORIS_Interface, int ActiveTabIndex = 0, string SelectOtherOptionsSection = "", string SelectOtherOptionsKey = "")
        {
            // pActiveDatabase is read before anything else, so the caller must pass a non-null
            // database.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            this.lActiveTabIndex = ActiveTabIndex;
            this.lSelectOtherOptionsSection = SelectOtherOptionsSection;
            this.lSelectOtherOptionsKey = SelectOtherOptionsKey;
            // ID is fixed at 1, the same record number button1_Click passes when it opens the
            // OA_Parameters record log.
            this.UpdateAction = 1;
            this.ID = 1;

            // Only the connection matching the database edition is stored; the other field stays
            // null.
            if (isDBCompactEdition == true) { this.DBCeConnection = pActiveDatabase.DBCeConnection; } else { this.DBConnection = pActiveDatabase.DBConnection; }
            MyORIS_Interface = pORIS_Interface;

            // InitializeComponent must run before the tab selection and Init, because both touch
            // controls it creates.
            InitializeComponent();

            this.ShowInTaskbar = true;                          // Show MDI child in windows task bar

            // set active tab page
            if (this.lActiveTabIndex >= 0 && this.lActiveTabIndex < this.tabControl1.TabPages.Count) 
            {
                // The range check against TabPages.Count (two pages) means a value such as -1 or 5
                // leaves the first tab, "Main", selected.
                this.tabControl1.SelectedIndex = this.lActiveTabIndex;
            }

            // Exceptions from Init are not rethrown. They go into the database error list, which
            // FormParameters_Load checks with ErrorsCount and shows to the user. An exception
            // part-way through leaves the rest of Init undone.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /*--------------------------------------------------------------------------------------*/
        private bool Init()
        {
            // The cursor is reset a few lines below, before the combos and grid are filled, so
            // only the parameter read runs under the wait cursor.
            Cursor.Current = Cursors.WaitCursor;

            MyParameters.Get(this.ActiveDatabase, true);

            this.checkBoxSaveLog.Checked = MyParameters.MakeActionLog;
            // The stored count passes through a string and GetIntValue. The NumericUpDown accepts
            // 10 up to int.MaxValue, so a stored value below 10 makes this setter throw; the
            // constructor's catch then records the error.
            this.textBoxComboButtonListItemsCount.Value = this.MyORIS_Tools.GetIntValue(MyParameters.ComboButtonListItemsCount.ToString());
            this.checkBoxEnableItemCodeContecstSearch.Checked = MyParameters.ComboButtonListEnableItemCodeContecstSearch;
            this.checkBoxSetTransCreateUpdtaeDateTime.Checked = MyParameters.SetTransactionCreateAndLastUpdateDateTime;

            Cursor.Current = Cursors.Default;
            // Set only after the check boxes hold their stored values, so later user clicks
            // trigger the explanation dialog but this initial load does not.
            FormAlreadyActivated = true;

            // Must follow MyParameters.Get, because the combos take their selected indexes and
            // currencies from the loaded parameters.
            FillTypeAndLanguageCombos();
            CheckLicence();


            #region SystemOptionsBDataTable
            DataTable tempTable = new DataTable();
            // Loads every system option sorted by SectionName. Both connections are passed, one of
            // which the constructor left null in its own fields.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SystemOptions] ORDER BY [SectionName]", this.SystemOptionsBDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, null, null);
            // The column is added after the fill, so the query result does not need to contain it.
            this.SystemOptionsBDataTable.Columns.Add("Option name", System.Type.GetType("System.String"));
            for (int i = 0; i < this.SystemOptionsBDataTable.Rows.Count; i++)
            {
                // Any row with a non-zero ParentID is forced to Level 1; rows with ParentID 0 keep
                // the Level value read from the table. The display name is SectionName followed
                // directly by KeyName, with no separator: for example, section "A" and key "B"
                // give "AB".
                if (this.MyORIS_Tools.GetIntValue(this.SystemOptionsBDataTable.Rows[i]["ParentID"].ToString()) != 0) { this.SystemOptionsBDataTable.Rows[i]["Level"] = 1; }
                this.SystemOptionsBDataTable.Rows[i]["Option name"] = this.MyORIS_Tools.GetStringValue(this.SystemOptionsBDataTable.Rows[i]["SectionName"].ToString()) + this.MyORIS_Tools.GetStringValue(this.SystemOptionsBDataTable.Rows[i]["KeyName"].ToString());
            }
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableCollapsAll = true;
            this.dataTreeGridView1.EnableExpandAll = true;
            // tempTable describes each grid column in the layout CreateFieldDescriptionTable
            // defines. The three names repeat per row. OA_SystemOptionsID is the only row with
            // true in the eighth value, and ValueBinary the only one with true in the tenth.
            this.MyVELVETRO_Tools.CreateFieldDescriptionTable(ref tempTable);
            tempTable.Rows.Add("OA_SystemOptionsID", "OA_SystemOptionsID", "OA_SystemOptionsID", "", "", "", false, true, false, false, 0);
            tempTable.Rows.Add("Option name", "Option name", "Option name", "", "", "", false, false, false, false, 0);
            tempTable.Rows.Add("ParentID", "ParentID", "ParentID", "", "", "", false, false, false, false, 0);
            tempTable.Rows.Add("SectionName", "SectionName", "SectionName", "", "", "", false, false, false, false, 0);
            tempTable.Rows.Add("KeyName", "KeyName", "KeyName", "", "", "", false, false, false, false, 0);
            tempTable.Rows.Add("ValueString", "ValueString", "ValueString", "", "", "", false, false, false, false, 0);
            tempTable.Rows.Add("ValueBinary", "ValueBinary", "ValueBinary", "", "", "", false, false, false, true, 0);
            tempTable.Rows.Add("OA_UsersID", "OA_UsersID", "OA_UsersID", "", "", "", false, false, false, false, 0);
            tempTable.Rows.Add("Level", "Level", "Level", "", "", "", false, false, false, false, 0);
            // Translation runs before SetDataSourse so the grid shows the translated names. Its
            // AcceptChanges also marks the Level and name edits above as unchanged.
            this.TranslateSystemOptions();
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridView1.SetDataSourse(this.SystemOptionsBDataTable, ActiveDatabase, tempTable, "OA_SystemOptions", this.Name, this.MyORIS_Interface, "", "", null, null, null, "");
            // Everything starts collapsed; FormParameters_Load then expands only the requested
            // section, if any.
            this.dataTreeGridView1.CollapsAll();
            #endregion


            return true;
        }
        /*--------------------------------------------------------------------------------------*/
        private void TranslateSystemOptions()
        {
            for (int i = 0; i < this.SystemOptionsBDataTable.Rows.Count; i++)
            {
                // Each name is trimmed before lookup, and the translated text replaces the
                // concatenated section-and-key name in place.
                string S = this.MyVELVETRO_Tools.TranslateString(this.SystemOptionsBDataTable.Rows[i]["Option name"].ToString().Trim(), this.MyORIS_Interface, "JaldaDor");
                this.SystemOptionsBDataTable.Rows[i]["Option name"] = S;
            }
            // Marks all edits made since the fill as accepted, so the rows enter the grid with no
            // pending changes.
            this.SystemOptionsBDataTable.AcceptChanges();
            return;
        }
        /*--------------------------------------------------------------------------------------*/
        private void CheckLicence()
        {
            
            // Multi currency hides only the second register currency. Single hides both. Any other licence type shows
            // both. The combos are disabled in the designer, so they are display only.
            switch (this.ActiveDatabase.LicenseType)
            {
                case LicenseTypeENUM.LicenseTypeENUM_MultyCurrency: 
                    {
                        this.label1.Visible = false;            this.comboBoxRegisterCurrency2.Visible = false;
                        break;
                    }
                case LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                    {
                        this.label5.Visible = false;            this.comboBoxRegisterCurrency.Visible  = false;
                        this.label1.Visible = false;            this.comboBoxRegisterCurrency2.Visible = false;
                        break;
                    }
                default:                    break;
            }
        }
        /*--------------------------------------------------------------------------------------*/
        private void FillTypeAndLanguageCombos()
        {
            // Item order is significant: SelectedIndex takes the stored DatabaseType directly, so
            // 0, 1 and 2 mean the three entries in the order added. A stored value outside -1 to 2
            // makes the setter throw.
            this.ComboBoxTypeOfOrganization.Items.Clear();
            this.ComboBoxTypeOfOrganization.Items.Add(MyVELVETRO_Tools.TranslateString("Entrepreneurial", this.MyORIS_Interface, "JaldaDor"));
            this.ComboBoxTypeOfOrganization.Items.Add(MyVELVETRO_Tools.TranslateString("Public"     , this.MyORIS_Interface, "JaldaDor"));
            this.ComboBoxTypeOfOrganization.Items.Add(MyVELVETRO_Tools.TranslateString("Microfinance", this.MyORIS_Interface, "JaldaDor"));
            this.ComboBoxTypeOfOrganization.SelectedIndex = this.MyParameters.DatabaseType;
            // Same index-based mapping for the stored DatabaseLanguage: 0, 1 and 2 select the
            // three languages in the order added.
            this.ComboBoxInitialDataLanguage.Items.Clear();
            this.ComboBoxInitialDataLanguage.Items.Add(MyVELVETRO_Tools.TranslateString("Georgian", this.MyORIS_Interface, "JaldaDor"));
            this.ComboBoxInitialDataLanguage.Items.Add(MyVELVETRO_Tools.TranslateString("English" , this.MyORIS_Interface, "JaldaDor"));
            this.ComboBoxInitialDataLanguage.Items.Add(MyVELVETRO_Tools.TranslateString("Russian" , this.MyORIS_Interface, "JaldaDor"));
            this.ComboBoxInitialDataLanguage.SelectedIndex = this.MyParameters.DatabaseLanguage;

            this.comboBoxRegisterCurrency.Items.Clear();
            this.comboBoxRegisterCurrency2.Items.Clear();
            DataTable dt = new DataTable();
            // Both currency combos get the same list, in the order the query returns it, since the
            // SELECT has no ORDER BY.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies]", dt, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, null, null);
            foreach (DataRow dr in dt.Rows)
            {
                comboBoxRegisterCurrency.Items.Add(dr[0].ToString());
                comboBoxRegisterCurrency2.Items.Add(dr[0].ToString());
            }
            // The stored currency codes are matched by text against the items just added; both
            // combos stay disabled, so they only display the values.
            this.comboBoxRegisterCurrency.Text = MyParameters.RegisterCurrency;
            this.comboBoxRegisterCurrency2.Text = MyParameters.RegisterCurrency2;
        }
        /*--------------------------------------------------------------------------------------*/
        public void TranslateMDIForm()
        {
            // Makes the same TranslateForm call that FormParameters_Load makes, so the interface
            // can be translated again from outside the form.
            LocRM = MyVELVETRO_Tools.TranslateForm(
                Assembly.GetExecutingAssembly().FullName,
                this,
                MyORIS_Interface,
                toolTip1
                );
        }
        /*--------------------------------------------------------------------------------------*/
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Prevents the dialog while Init is assigning the stored value.
            if (FormAlreadyActivated == false) { return; }
            // Text inside the <T> markers is translated as separate phrases. The lead-in line and
            // the icon depend on the new state: Information when logging is switched on,
            // Exclamation when it is switched off.
            MessageBox.Show(this.MyVELVETRO_Tools.TranslateString(
                    "[<T>Save actions in log.</T>] \n\n" +
                    ((this.checkBoxSaveLog.Checked == true) ? "<T>Check this field will save in log:</T>" : "<T>Uncheck this field will not save in log:</T>") +
                    "\n\n - <T>User login and logout.</T>" +
                    "\n - <T>In case addnew record in data table - who and when added certain record.</T>" +
                    "\n - <T>In case update data table record - who and when eddit certain record and record fields previous values.</T>" +
                    "\n - <T>In case delete data table record  - who and when delete certain record and record fields last values.</T>" +
                    "\n - <T>SQL command which change database contents.</T>"
                    , this.MyORIS_Interface, "MelroRo"),
                this.MyVELVETRO_Tools.TranslateString("Attention!", this.MyORIS_Interface, "JaldaDor"),
                MessageBoxButtons.OK, (((this.checkBoxSaveLog.Checked == true)) ? MessageBoxIcon.Information : MessageBoxIcon.Exclamation));
        }
        /*--------------------------------------------------------------------------------------*/
        private void FormParameters_Load(object sender, EventArgs e)
        {
            // Restores saved form options, which FormParameters_FormClosing stores again through
            // SaveFormOptionsInToUI.
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            // Shows any errors collected by the constructor's catch or by the database calls in
            // Init.
            if (this.ActiveDatabase.ErrorsCount() > 0) 
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(
                    this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Translate form interface
            LocRM = MyVELVETRO_Tools.TranslateForm(
                Assembly.GetExecutingAssembly().FullName,
                this,
                this.MyORIS_Interface, this.toolTip1);


            // select in grid according to input parameters
            if (this.lSelectOtherOptionsSection != "")
            {
                // select section
                int RowIndex = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, "SectionName", lSelectOtherOptionsSection, -1, false, false);
                // FindInDataGridView returns -1 when no row matches, in which case nothing is
                // selected or expanded.
                if (RowIndex != -1)
                {
                    this.dataTreeGridView1.SetCurrentCell(0, RowIndex);
                    this.dataTreeGridView1.ExpandRow(RowIndex);

                    // select key
                    if (this.lSelectOtherOptionsKey != "")
                    {
                        // The key search starts from the section row, and the ParentID check below
                        // confirms the match belongs to that section. A key with the same name
                        // under another section is therefore not selected.
                        int RowIndex2 = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, "KeyName", lSelectOtherOptionsKey, RowIndex, false, false);
                        if (RowIndex2 != -1
                            && this.dataTreeGridView1.treeGridView1.Rows[RowIndex2].Cells["ParentID"].Value.ToString() == this.dataTreeGridView1.treeGridView1.Rows[RowIndex].Cells["OA_SystemOptionsID"].Value.ToString())
                        {
                            this.dataTreeGridView1.SetCurrentCell(0, RowIndex2);
                        }
                    }
                }
            }

            // Created last, so that filling the combos, grid and check boxes does not mark the
            // form as changed.
            this._dirtyTracker = new ClassFormDirtyTracker(this, "");              // Init dirty tracker object
        }
        /*--------------------------------------------------------------------------------------*/
        private void FormParameters_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled only when there are unsaved edits and the user declines the
            // confirmation. buttonOK_Click clears IsDirty before it calls Close, so a successful
            // save closes without this prompt.
            if (this._dirtyTracker.IsDirty && !this.MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text))
            {
                e.Cancel = true;
                return;
            }
            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            this._dirtyTracker.IsDirty = false;
        }
        /*--------------------------------------------------------------------------------------*/
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /*--------------------------------------------------------------------------------------*/
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Set when the database must be reopened for the change to apply; it only decides
            // whether the notice at the end is shown.
            bool NeedToReopenDB = false;
            // The clearing options cannot be undone, so they need explicit confirmation. The
            // dialog defaults to No (Button2), and answering No returns before any parameter is
            // saved.
            if (this.checkBoxClearLog.Checked == true || this.checkBoxClearDateTiemInTrans.Checked == true)
            {
                DialogResult MyChoise = System.Windows.Forms.MessageBox.Show(
                    this.MyVELVETRO_Tools.TranslateString("<T>Before executing this action, I recommend taking a backup of the database.</T>\n\n" +
                    ((this.checkBoxClearLog.Checked == true) ? "<T>Existing system log will be cleared!</T>\n\n" : "") +
                    ((this.checkBoxClearDateTiemInTrans.Checked == true) ? "<T>Create and last update datetiems will be cleared in existing transactions</T>\n\n" : "") +
                    "<T>Are you sure?</T>", this.MyORIS_Interface, "MelroRo"),
                    this.MyVELVETRO_Tools.TranslateString("Attention!", this.MyORIS_Interface, "MelroRo"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (MyChoise == DialogResult.No) { return; }
                NeedToReopenDB = true;
            }


            Cursor.Current = Cursors.WaitCursor;
            // The comparison must run before the two assignments below overwrite the loaded
            // values. A change to either logging setting requires reopening the database.
            if (this.checkBoxSaveLog.Checked != this.MyParameters.MakeActionLog || this.checkBoxSetTransCreateUpdtaeDateTime.Checked != this.MyParameters.SetTransactionCreateAndLastUpdateDateTime) { NeedToReopenDB = true; }
            this.MyParameters.MakeActionLog = this.checkBoxSaveLog.Checked;
            this.MyParameters.SetTransactionCreateAndLastUpdateDateTime = this.checkBoxSetTransCreateUpdtaeDateTime.Checked;
            // The decimal Value goes through a string to GetIntValue. The control's minimum keeps
            // the saved count at 10 or more.
            this.MyParameters.ComboButtonListItemsCount = this.MyORIS_Tools.GetIntValue(this.textBoxComboButtonListItemsCount.Value.ToString());
            this.MyParameters.ComboButtonListEnableItemCodeContecstSearch = this.MyORIS_Tools.GetBooleanValue(this.checkBoxEnableItemCodeContecstSearch.Checked.ToString());


            // If Update fails, nothing further runs: the ComboButton settings are not pushed to
            // ActiveDatabase and neither clearing operation executes.
            if (this.MyParameters.Update() == false)
            {
                Cursor.Current = Cursors.Default;
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, "", true);
                return;
            }


            // These two settings are copied into the live database object, so they take effect in
            // this session without reopening, unlike the logging settings.
            this.ActiveDatabase.ComboButtonListItemsCount = this.MyParameters.ComboButtonListItemsCount;
            this.ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch = this.MyParameters.ComboButtonListEnableItemCodeContecstSearch;


            // Both clearing steps run only after the parameters were saved. A failure in either
            // shows the error and leaves the form open.
            if (this.checkBoxClearLog.Checked == true)
            {
                if (this.MyParameters.ClearLog(this.ActiveDatabase) == false)
                {
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, "", true);
                    return;
                }
            }
            if (this.checkBoxClearDateTiemInTrans.Checked == true)
            {
                if (this.MyParameters.ClearCreateAndLastUpdateDateTimeInTransactions(this.ActiveDatabase) == false)
                {
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, "", true);
                    return;
                }
            }


            // Re-reads the child option rows (ParentID greater than 0) and compares each row's
            // ValueString with the grid's edited copy. Only values that differ get an UPDATE, so
            // section rows are never written.
            DataTable tempTable = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SystemOptions] WHERE ParentID>0", tempTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, null, null);
            foreach (DataRow dr in tempTable.Rows)
            {
                int i = this.MyORIS_Tools.FindInDataTable(this.dataTreeGridView1.SourceDataTable, "OA_SystemOptionsID", dr["OA_SystemOptionsID"].ToString());
                if (i != -1)
                {
                    if (this.dataTreeGridView1.SourceDataTable.Rows[i]["ValueString"].ToString() != dr["ValueString"].ToString())
                    {
                        // The new value is trimmed and single quotes are doubled: a'b becomes
                        // N'a''b'. The N prefix keeps Unicode text. The ID goes through
                        // GetIntValue, so only an integer is placed in the WHERE clause. The
                        // action-log flag, user ID, form name, table and record ID are passed on
                        // for logging.
                        this.MyORIS_Tools.RunSQLCommand("UPDATE [OA_SystemOptions] SET [ValueString]=N'" + this.dataTreeGridView1.SourceDataTable.Rows[i]["ValueString"].ToString().Trim().Replace("'", "''") + "' WHERE [OA_SystemOptionsID]=" + this.MyORIS_Tools.GetIntValue(dr["OA_SystemOptionsID"].ToString()).ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.MakeActionLog, null, null, this.ActiveDatabase.OA_UsersID, this.GetType().Name, "OA_SystemOptions", this.MyORIS_Tools.GetIntValue(dr["OA_SystemOptionsID"].ToString()));
                    }
                }
            }



            if (NeedToReopenDB == true)
            {
                // Shown once for either reason, a clearing operation or a changed logging setting,
                // after all saves have succeeded.
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, "Attention!",
                    "<T>The stored parameters will only take an affect after reopen this database.</T>" +
                    "\n\n" + "<T>Ask all users to reopen this database.</T>", "MelroRo", "SaveSystemParameters.", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }


            // Clearing IsDirty first stops FormParameters_FormClosing from asking for confirmation
            // on this close.
            this._dirtyTracker.IsDirty = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
            Cursor.Current = Cursors.Default;
        }
        /*--------------------------------------------------------------------------------------*/
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Only the ValueString column may be edited in the grid. AnalizeProperty still runs
            // for every column, and either check on its own cancels the edit.
            if (e.ColumnName != "ValueString") 
	        {
                e.Cancel = true;
	        }

            if (this.AnalizeProperty(e.GridRowIndex, e.ColumnIndex) == false)
            {
                e.Cancel = true;
            }
        }
        /*--------------------------------------------------------------------------------------*/
        private bool AnalizeProperty(int GridRowIndex, int ColumnIndex) 
        {
            // The KeyName of the edited row decides whether a warning is needed. Only the single
            // key compared below gets one.
            string S = this.dataTreeGridView1.treeGridView1.Rows[GridRowIndex].Cells["KeyName"].Value.ToString();

            // For that key, answering No cancels the grid update; any other key, or a Yes answer,
            // lets the edit through.
            if (S == "Always reflect information in accounting entries after performing a managerial operation" &&
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, "Attention!",
                "<T>If you write True in this field then the system will create the appropriate accounting entries for each updating of this managerial operation.</T>\n\n" +
                "<T>Set True only if you are not going to make any changes in the appropriate accounting transactions performed by the system.</T>\n\n" +
                "<T>If you enter True in this field, but you still have to change the accounting entries, we recommend marking [documentary confirmation] to avoid creating new accounting entries after updating the managerial operation.</T>\n\n" +
                "<T>Continue the change?</T>", "MelroRo", "", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return false;
            }

            return true;
        }
        /*--------------------------------------------------------------------------------------*/
        private void FormParameters_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape and Enter act only when DetectFocusOnFormControll returns true. Shift+Enter
            // is excluded from saving.
            if (e.KeyCode == Keys.Escape && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Return && !e.Shift && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Runs the same save path as the OK button; the handler does not use its sender or
                // event arguments, so passing nulls is harmless.
                this.buttonOK_Click(null, null);
            }
        }
        /*--------------------------------------------------------------------------------------*/
        private void button1_Click(object sender, EventArgs e)
        {
            // Opens the change log for record 1 of OA_Parameters, matching the fixed ID. The
            // window is shown without blocking this form.
            FormRecordLog MyFormRecordLog = new FormRecordLog(this.MyORIS_Interface, this.ActiveDatabase, "MelroRo", "OA_Parameters", 1, false, "");
            MyFormRecordLog.Show();
        }
        /*--------------------------------------------------------------------------------------*/
        private void FormParameters_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the helpers, parameters object and grid once the form has closed. A full
            // garbage collection is forced only when the database's EnableLaunchGCC setting is the
            // string "1".
            this.SystemOptionsBDataTable = null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyORIS_Tools.Dispose();
            this.MyParameters.Dispose();
            this.dataTreeGridView1.Dispose();
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }
        /*--------------------------------------------------------------------------------------*/
    }
}
/*---------------------------------------------------------------------------------------*/
