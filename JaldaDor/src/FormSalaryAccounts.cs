/*
 * Shows salary accounts in an upper grid and, for the row that is current there, its accounts per
 * employee department in a lower grid. Each grid edits through its own Before/After events: the
 * Before handler loads or creates a record in the one shared SalaryAccounts object and saves it,
 * and the After handler writes row values back and resynchronises that row from its database view.
 * A change of current row in the upper grid refreshes the lower grid, whose BeforeRefreshGrid
 * handler loads department accounts for that salary account. As an MDI child the form keeps filter
 * and sort per database in settings; as a dialog it lets the user choose records, and FormClosing
 * reports the chosen IDs through GetSalaryAccountsID. FormAlreadyActivated holds off selection
 * handling until Load has finished.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using OA_BusinessObject;
using OA_InterfaceOptions;

using VELVETRO;

using GalmeBex;

namespace JaldaDor
    {
    public partial class FormSalaryAccounts : Form, TranslateMDI
        {
        #region Properties

        /// <summary>
        /// Raised from FormClosing on every close, not only after Choose, so a subscriber reads
        /// OKClicked to tell a confirmed choice from Close or Escape.
        /// </summary>
        public event GetSalaryAccountsIDEventHandler GetSalaryAccountsID;
        /// <summary>
        /// Checks for subscribers first, so raising the event with none attached does nothing.
        /// </summary>
        protected virtual void OnGetSalaryAccountsID(GetSalaryAccountsIDEventArgs e)
            {
            if (GetSalaryAccountsID != null)
                {
                GetSalaryAccountsID(this, e);
                }
            }

        /// <summary>
        /// Passed only as the last argument of the upper grid's SetDataSourse; the lower grid gets
        /// an empty string there.
        /// </summary>
        private string TaskMenuGUID = "08CFB2AC-779E-4482-BCDB-15170FDB98C9";

        private string DBName;

        /// <summary>
        /// FilterXML keeps the filter as XML for the grid and for saving; Filter keeps the WHERE
        /// text that GetWHERE_From_FilterXML derives from it. In dialog mode the caller's filter
        /// arrives in Filter and Init moves it into FilterXML before converting it.
        /// </summary>
        private string FilterXML = "";

        /// <summary>
        /// Saved back under the "CurrentSort" setting in FormClosing, under a key that depends on
        /// the show mode.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";

        private DataBase ActiveDatabase;

        private ResourceManager LocRM;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// Decides which of DBConnection and DBCeConnection the constructors fill; the other one
        /// stays null.
        /// </summary>
        private bool isDBCompactEdition;
        /// <summary>
        /// Shared by the handlers of both grids: salary account fields serve the upper grid and the
        /// department account fields serve the lower one. Each Before handler loads or creates the
        /// record that the matching After handler then saves, so the two must refer to the same
        /// row.
        /// </summary>
        private SalaryAccounts MySalaryAccounts = new SalaryAccounts();
        /// <summary>
        /// Rows of the upper grid. RefreshGrid replaces the instance on every refresh, and
        /// GetDepartmentAccrueds and the upper combo button handler index it by the upper grid's
        /// current row.
        /// </summary>
        private System.Data.DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Rows of the lower grid, refilled by GetDepartmentAccrueds for the salary account of the
        /// current upper row.
        /// </summary>
        private System.Data.DataTable DataTableDepartmentAccounts = new System.Data.DataTable();

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

         /// <summary>
         /// Used for account lookups: building combo lists and reading the account number after a
         /// choice in FormAccounts.
         /// </summary>
         private Account MyAccount = new Account();


        /// <summary>
        /// Only the second constructor sets this; with the first it stays false, so Return in
        /// KeyDown never acts as Choose.
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// Comma-separated IDs: on input it lists the rows to preselect in Load, on output it lists
        /// the rows chosen with the Choose button.
        /// </summary>
        public string SelectedIDs = "";
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After the loop in buttonOK_Click this holds the ID of the last entry in the selected
        /// indexes.
        /// </summary>
        public int SelectedID;
        private bool OKClicked;

        /// <summary>
        /// True from the end of Load until FormClosing; while false, SelectionChanged ignores the
        /// upper grid so that binding and preselection do not reload the lower grid.
        /// </summary>
        private bool FormAlreadyActivated;

       /// <summary>
       /// Starts at 0, so if row 0 is current after Load, SelectionChanged sees no change; Load
       /// refreshes the lower grid itself for that case.
       /// </summary>
       private int PreviousSelectedRowIndex;

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Leaves SelectedIDs, Filter and SORT_String at their defaults and ShowChooseButton false,
        /// and does not set ShowInTaskbar.
        /// </summary>
        public FormSalaryAccounts(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
            {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;

            DBName = pActiveDatabase.DatabaseName;

            // Only the connection matching the database edition is copied.
            if (isDBCompactEdition)
                {
                DBCeConnection = pActiveDatabase.DBCeConnection;
                }
            else
                {
                DBConnection = pActiveDatabase.DBConnection;
                }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Must run before Init, which sets properties on the controls created here.
            InitializeComponent();

            // Any exception from Init is logged in ActiveDatabase's error list instead of being
            // thrown, so the form still opens; Load shows such errors when ErrorsCount is above
            // zero.
            try
                {
                Init();
                }

            catch (Exception Ex)
                {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
                }
            }

        /// <summary>
        /// The optional arguments preselect rows, pass a filter in XML form and a sort, and decide
        /// whether Return may act as Choose.
        /// </summary>
        public FormSalaryAccounts(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, 
            OA_BusinessObject.DataBase pActiveDatabase, 
            OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, 
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "",
             bool pShowChooseButton = true)
            {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;

            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;


            DBName = pActiveDatabase.DatabaseName;

            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
                {
                DBCeConnection = pActiveDatabase.DBCeConnection;
                }
            else
                {
                DBConnection = pActiveDatabase.DBConnection;
                }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            // ShowInTaskbar follows whether Owner is set at the time the constructor runs.
            if (Owner == null)
                {
                ShowInTaskbar = true;
                }
            else
                {
                ShowInTaskbar = false;
                }

            try
                {
                Init();
                }

            catch (Exception Ex)
                {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
                }
            }
        #endregion Constructors
        #region Methods
        /// <summary>
        /// Lays out the form for its show mode, turns on grid features, loads filter and sort,
        /// fills and binds the upper grid, binds the lower grid and translates the form, in that
        /// order.
        /// </summary>
        private void Init()
            {
            // As an MDI child the bottom buttons are hidden and the split container fills the
            // form; the toolbars and menu stay as InitializeComponent left them, hidden.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new System.Drawing.Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                splitContainer1.Dock = DockStyle.Fill;
                }
            else
                {
                // DoEvents lets the wait cursor appear before the slow loading below.
                Application.UseWaitCursor = true;

                Application.DoEvents();

                MinimizeBox = false;

                // With AutoSize off each strip keeps its designer size, so the strips sit side by
                // side. For example Action is 156 wide, so Tools goes to X 156 and Miscellaneous
                // to 156 + 322 = 478. The split container starts at Y 1 + 25 = 26 and gets height
                // 389 - 1 - 25 - 2 = 361, ending 2 pixels above the buttons.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                splitContainer1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                splitContainer1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }

            // The Enable flags are set before SetDataSourse binds the grid below.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;

            dataTreeGridView1.EnableQuickSearch = true;

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableQuickSearch = false;


            // The setting keys are the form name plus "/" plus the database name, the same keys
            // FormClosing writes, so each database keeps its own filter and sort.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                this.MinimumSize = new System.Drawing.Size(0, 0);

                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                    }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                }
            else
                {
                // In dialog mode the filter argument is treated as filter XML; the sort comes from
                // the "/Selection" key only when the caller passed none.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                    {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                    }
                }

            // If loading fails the error is shown, but binding still goes on with whatever
            // DataTable holds.
            if (!MySalaryAccounts.ListFillData(ActiveDatabase, ref DataTable, 0, 0))
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }


            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            // The upper grid is tied to the hidden Tools toolbar, the Miscellaneous toolbar and
            // the Tools menu, and gets the saved filter XML and sort.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MySalaryAccounts.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Fills the department table with 0 as the salary account ID; the rows shown later
            // come from GetDepartmentAccrueds when the lower grid refreshes.
            MySalaryAccounts.ListFillDataSalaryDepartmentAccounts(ActiveDatabase, ref DataTableDepartmentAccounts, 0);

            dataTreeGridView2.EnableInsert = true;
            dataTreeGridView2.EnableUpdate = true;
            dataTreeGridView2.EnableDelete = true;

            dataTreeGridView2.EnablePrint = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableExport = true;
            dataTreeGridView2.EnableStyle = true; 
            dataTreeGridView2.EnableRecordLog = true;
            dataTreeGridView2.EnableRefresh = true;
            // Unlike the upper grid, the lower grid gets this flag off and, in SetDataSourse
            // below, only its own toolbar toolStripTools2, with no menu, Miscellaneous toolbar,
            // filter, sort or task GUID.
            dataTreeGridView2.ReflectEnablesOnToolsAndMenus = false;

            dataTreeGridView2.DLL_NameForTranslate = GetType().Namespace;
            // The name passed here adds "/DataTableDepartmentAccounts" to the form name, so the
            // lower grid's settings are stored apart from the upper grid's.
            dataTreeGridView2.SetDataSourse(
                DataTableDepartmentAccounts, 
                ActiveDatabase, 
                null, "ViewOA_SalaryDepartmentAccounts",
                this.Name + "/DataTableDepartmentAccounts", 
                MyDORVOTRO_Interface, "", "", toolStripTools2, null, null, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", true);

            // Runs after both grids are bound.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                Cursor.Current = Cursors.Default;
                }
            else
                {
                Application.UseWaitCursor = false;
                }

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }


        /// <summary>
        /// Called from the upper grid's BeforeRefreshGrid handler. It drops the old table, runs a
        /// collection when EnableLaunchGCC is "1", and lets ListRefresh build a new DataTable that
        /// the handler hands to the grid.
        /// </summary>
        private void RefreshGrid()
            {
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
            
            MySalaryAccounts.ListRefresh(ref DataTable);
            
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

        /// <summary>
        /// Implements TranslateMDI; the resource manager that TranslateForm returns is kept in
        /// LocRM.
        /// </summary>
        public void TranslateMDIForm()
            {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            }


        #endregion Methods

        #region EventHandlers
        #region Form

        /// <summary>
        /// Restores form options, shows errors gathered so far (including any logged by the
        /// constructor's catch), focuses the upper grid and preselects rows from SelectedIDs. Only
        /// then does it set FormAlreadyActivated and refresh the lower grid once by hand.
        /// </summary>
        private void FormSalaryAccounts_Load(object sender, EventArgs e)
            {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }

            dataTreeGridView1.treeGridView1.Select();
            
            // Rows are matched on the SalaryAccounts ID field; the selection changes this causes
            // come while FormAlreadyActivated is still false, so they do not reload the lower
            // grid.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MySalaryAccounts.IDFieldName);

            FormAlreadyActivated = true;

            dataTreeGridView2.RefreshGrid();
            }

        /// <summary>
        /// Writes filter and sort to the same keys Init reads (both in MDI mode, sort only under
        /// the "/Selection" key in dialog mode). It then saves grid style and form options and
        /// raises GetSalaryAccountsID with the current SelectedIDs and OKClicked.
        /// </summary>
        private void FormSalaryAccounts_FormClosing(object sender, FormClosingEventArgs e)
            {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
                }
            else
                {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
                }

            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            OnGetSalaryAccountsID(new GetSalaryAccountsIDEventArgs(SelectedIDs, OKClicked));
            FormAlreadyActivated = false;
            }
        #endregion Form

        /// <summary>
        /// The grid asks for fresh data here: RefreshGrid replaces DataTable and the new table goes
        /// back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
            {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
            }

        #region Buttons
        #region Bottom
        /// <summary>
        /// Builds SelectedIDs from the selected rows' ID field. For example, selected rows with IDs
        /// 4 and 9 give "4,9" and SelectedID 9. With no selection the grid's AlarmIsReaqired is
        /// called and the form stays open. Otherwise the dialog result becomes OK and Close leads
        /// to FormClosing, which raises the event.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
            {
            // Cleared first so that the preselection passed to the constructor is not kept in
            // front of the new IDs.
            SelectedIDs = "";

            int[] pSelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            
            if (pSelectedRowIndexes != null && pSelectedRowIndexes.Length > 0)
                {
                for (int i = 0; i < pSelectedRowIndexes.Length; i++)
                    {
                    if (SelectedIDs != "")
                        {
                        SelectedIDs += "," ;
                        }

                    SelectedIDs +=   dataTreeGridView1.SourceDataTable.Rows[pSelectedRowIndexes[i]][MySalaryAccounts.IDFieldName].ToString();
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[pSelectedRowIndexes[i]][MySalaryAccounts.IDFieldName].ToString());
                    }
                }

            // With no selection SelectedIDs is left empty and OKClicked is not set.
            if (pSelectedRowIndexes == null || pSelectedRowIndexes.Length == 0)
                {
                dataTreeGridView1.AlarmIsReaqired();
                return;
                }
            OKClicked = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
            }

        private void buttonClose_Click(object sender, EventArgs e)
            {
            Close();
            }

        #endregion Bottom
        #endregion Buttons
        #endregion EventHandlers


        /// <summary>
        /// Creates the salary account and saves it at once, before the grid adds its row; if either
        /// step fails the insert is cancelled. The new ID stays in MySalaryAccounts.ID for
        /// AfterInsert.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
            {

            bool Success = MySalaryAccounts.AddNew(ActiveDatabase);

            if (Success)
                {
                Success = MySalaryAccounts.Update();
                }


            if (!Success)
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
                }
            }

        /// <summary>
        /// Puts the ID saved in BeforeInsert into the new row, then reloads that row from the view
        /// so computed columns are filled.
        /// </summary>
        private void dataTreeGridView1_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
            {
            dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MySalaryAccounts.IDFieldName] = MySalaryAccounts.ID;

            MySalaryAccounts.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySalaryAccounts.ViewName, MySalaryAccounts.IDFieldName, MySalaryAccounts.ID);
            }

        /// <summary>
        /// Loads the row's record into MySalaryAccounts by its ID before editing starts, so
        /// AfterUpdate saves into that record; if loading fails, editing is cancelled.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
            {
            int ID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MySalaryAccounts.IDFieldName].ToString());
            bool success = MySalaryAccounts.Get(ID, ActiveDatabase, true);

            if (!success)
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
                }
            }

        /// <summary>
        /// Copies the editable columns (Name, Description, OA_AccountsID and "Create sub accounts")
        /// into the loaded record and saves it. If saving fails the error is shown, but the row is
        /// still reloaded from the view.
        /// </summary>
        private void dataTreeGridView1_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
            {
            MySalaryAccounts.Name = MyDORVOTRO_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Name"].ToString());
            MySalaryAccounts.Description = MyDORVOTRO_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Description"].ToString());

            MySalaryAccounts.OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString());
            MySalaryAccounts.CreateSubAccounts = 
                MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Create sub accounts"].ToString());
            
            
            bool success = MySalaryAccounts.Update();

            if (!success)
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                }

            // Stops the row reload from raising SelectionChanged, which would otherwise reload the
            // lower grid; the flag is reset right after.
            dataTreeGridView1.DonotRiseSelectionChange = true;
            MySalaryAccounts.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySalaryAccounts.ViewName, MySalaryAccounts.IDFieldName, MySalaryAccounts.ID);
            dataTreeGridView1.DonotRiseSelectionChange = false;

            }

        /// <summary>
        /// Runs once per row being deleted. IsProgressStart opens the progress display with the
        /// number of rows, each success advances it, and a failure closes it, shows the error and
        /// cancels. AfterEndDelete closes it after the last row.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
            {
            if (e.IsProgressStart)
                {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
                }

            int ID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MySalaryAccounts.IDFieldName].ToString());

            bool success = MySalaryAccounts.Delete(ID, ActiveDatabase, true);

            if (!success)
                {
                MyDORVOTRO_Interface.ProgressFinish();
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
                }
            else
                {
                MyDORVOTRO_Interface.Progress(-1);
                }
            }

        /// <summary>
        /// Only the "Account" column gets a list. Matching accounts have neither an item nor a
        /// debitor or creditor link, and the typed text, upper-cased and passed through
        /// CorrectForTSQLLike, is a prefix of the account number or appears anywhere in the name.
        /// The result is ordered by account and capped at ComboButtonListItemsCount. Typing "41"
        /// lists accounts starting with 41 and names containing 41.
        /// </summary>
        private void dataTreeGridView1_ComboButtonListNeeded(object sender, VELVETRO.ComboButtonListNeededEventArgs e)
            {
            if (e.ColumnName == "Account")
                {
                e.ComboList.Clear();

                DataTable dt = new DataTable();
                if (!MyAccount.ListFillData(ActiveDatabase, ref dt, ActiveDatabase.ComboButtonListItemsCount,
                       " [OA_ItemsID] IS NULL AND [OA_DebitorCreditorID] IS NULL AND (" + 
                       "UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " +
                       "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')", "[Account]", 0))
                    {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                    }

                for (int j = 0; j < dt.Rows.Count; j++)
                    {
                    // Each entry shows "account - name" and carries the bare account number as its
                    // value.
                    e.ComboList.Rows.Add(new object[] { dt.Rows[j]["Account"].ToString() + " - " + dt.Rows[j]["Name"].ToString(), dt.Rows[j]["Account"].ToString() });
                    }
                }

            
            }

        /// <summary>
        /// Opens the accounts dialog, preselecting the OA_AccountsID of the current upper row and
        /// limited to accounts without an item link. On OK the chosen account's number is written
        /// into the cell's text box.
        /// </summary>
        private void dataTreeGridView1_ComboButtonButtonClick(object sender, VELVETRO.ComboButtonButtonEventArgs e)
            {
            string SELECT_1 = "[OA_ItemsID] IS NULL";

            string ID;

            ID = DataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_AccountsID"].ToString();
            FormAccounts MyControl = new FormAccounts(OAFormShowModeENUM.ShowDialog, 
                ActiveDatabase, MyDORVOTRO_Interface, ID, SELECT_1, "", true, true);

            if (MyControl.ShowDialog() == DialogResult.OK)
                {
                string[] temp = MyControl.SelectedIDs.Split(',');

                // Only MyControl.SelectedID is used, so a single account is applied whatever
                // SelectedIDs holds.
                if (temp.Length >= 0 && MyAccount.Get(MyControl.SelectedID, ActiveDatabase, true))
                    {
                    e.CellTextBox.Text = MyAccount.AccountNumber;
                    }
                }
            }

        /// <summary>
        /// The menu handlers send each command to the lower grid when it is the split container's
        /// active control, and to the upper grid otherwise.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if(splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.InsertNewRecord();
                }
            else
                {
                dataTreeGridView1.InsertNewRecord();
                }
            }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.StartEditing();
                }
            else
                {
                 dataTreeGridView1.StartEditing();
                }
            }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.DeleteMarkedRecords();
                }
            else
                {
                 dataTreeGridView1.DeleteMarkedRecords();
                }
            }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.ShowPrintPreview();
                }
            else
                {
                 dataTreeGridView1.ShowPrintPreview();
                }
            }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.ShowFormFind();
                }
            else
                {
                 dataTreeGridView1.ShowFormFind();
                }
            }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.ShowFormStyle();
                }
            else
                {
                 dataTreeGridView1.ShowFormStyle();
                }
            }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.ShowFormExport("");
                }
            else
                {
                 dataTreeGridView1.ShowFormExport("");
                }
            }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.ShowRecordLog();
                }
            else
                {
                 dataTreeGridView1.ShowRecordLog();
                }
            }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (splitContainer1.ActiveControl.Name == dataTreeGridView2.Name)
                {
                dataTreeGridView2.RefreshGrid();
                }
            else
                {
                dataTreeGridView1.RefreshGrid();
                }
            }

        /// <summary>
        /// The buttons of the top Action and Tools strips act only on the upper grid; the lower
        /// grid has its own strips in the second panel.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.InsertNewRecord();
            }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.StartEditing();
            }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.DeleteMarkedRecords();
            }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
            {
            dataTreeGridView1.ShowPrintPreview();
            }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.ShowFormFind();
            }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
            {
            dataTreeGridView1.ShowFormStyle();
            }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.ShowFormExport("");
            }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.ShowRecordLog();
            }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.RefreshGrid();
            }

        /// <summary>
        /// Ignored until Load has finished. Afterwards it reacts only when the current row index
        /// changes, so moving between cells of the same row does not reload the lower grid.
        /// </summary>
        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
            {
            if (FormAlreadyActivated)
                {
                if(PreviousSelectedRowIndex ==  dataTreeGridView1.CurrentRowIndex) return;

                PreviousSelectedRowIndex = dataTreeGridView1.CurrentRowIndex;

                RefreshGridDeapartment();

                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                }
            }

        /// <summary>
        /// Refreshing the lower grid raises its BeforeRefreshGrid, which loads the departments for
        /// the current upper row.
        /// </summary>
        public void RefreshGridDeapartment()
            {
            dataTreeGridView2.RefreshGrid();
            }

        /// <summary>
        /// A row index of -2 means "use the upper grid's current row"; -1 means there is no row,
        /// and the department table is left unchanged. Otherwise the department table is refilled
        /// for that row's OA_SalaryAccountsID.
        /// </summary>
        private void GetDepartmentAccrueds(int pRowIndex = -2)
        {
            int RowIndex = pRowIndex;

            if (RowIndex == -2)
            {
                RowIndex = dataTreeGridView1.CurrentRowIndex;
            }

            if (RowIndex == -1)
            {
                return;
            }


            int OA_SalaryAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable.Rows[RowIndex]["OA_SalaryAccountsID"].ToString());

            MySalaryAccounts.ListFillDataSalaryDepartmentAccounts(ActiveDatabase, ref DataTableDepartmentAccounts, OA_SalaryAccountsID);
        }

        /// <summary>
        /// With no current upper row nothing is set, so e.pDatatable is left as it came. Otherwise
        /// the heading becomes the translated title followed by the row's name in brackets and its
        /// description, for example "Salary accounts by departments [Name] Description", and the
        /// department rows are loaded.
        /// </summary>
        private void dataTreeGridView2_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            if (dataTreeGridView1.CurrentRowIndex != -1)
            {
                Cursor.Current = Cursors.WaitCursor;

                label1.Text = MyVELVETRO_Tools.TranslateString("Salary accounts by departments", MyDORVOTRO_Interface, "JaldaDor")
                    + " [" + dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Name"].ToString() +   "] " + dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Description"].ToString();

                GetDepartmentAccrueds();

                e.pDatatable = DataTableDepartmentAccounts;
                
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// These buttons on the lower strip act only on the lower grid.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.InsertNewRecord();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.DeleteMarkedRecords();
        }

        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowPrintPreview();
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }

        private void toolStripButtonStyle2_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormStyle();
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormExport("");
        }

        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowRecordLog();
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.RefreshGrid();

        }

        /// <summary>
        /// A department account needs a parent: the insert is cancelled when the upper grid has no
        /// current row or its OA_SalaryAccountsID reads as 0. The new record is tied to that ID and
        /// saved at once, and a failure cancels the insert.
        /// </summary>
        private void dataTreeGridView2_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
            {
            if (dataTreeGridView1.CurrentRowIndex < 0)
                {
                e.Cancel = true;
                return;
                }

            int OA_SalaryAccountsID = MyDORVOTRO_Tools.GetIntValue( dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_SalaryAccountsID"].ToString());

            if (OA_SalaryAccountsID == 0)
                {
                e.Cancel = true;
                return;
                }

            bool Success = MySalaryAccounts.AddNewDepartmentAccounts(ActiveDatabase, OA_SalaryAccountsID);

            if (Success)
                {
                Success = MySalaryAccounts.UpdateDepartmentAccounts();
                }


            if (!Success)
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
                }
            }

        /// <summary>
        /// Puts the new department account ID into the row, then reloads the row from
        /// ViewOA_SalaryDepartmentAccounts.
        /// </summary>
        private void dataTreeGridView2_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
            {
            dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_SalaryDepartmentAccountsID"] = MySalaryAccounts.OA_SalaryDepartmentAccountsID;

            MySalaryAccounts.ListSynchronizeOneRecordSalaryDepartmentAccounts(ActiveDatabase, dataTreeGridView2.SourceDataTable, "ViewOA_SalaryDepartmentAccounts", "OA_SalaryDepartmentAccountsID", MySalaryAccounts.OA_SalaryDepartmentAccountsID);
            }

        /// <summary>
        /// Left empty; the lower grid loads its record in BeforeUpdate instead.
        /// </summary>
        private void dataTreeGridView2_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
            {
            }

        private void dataTreeGridView2_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
            {
            UpdateDepartmentAccountRecord(e.RowIndex);
            }

        /// <summary>
        /// Relies on BeforeUpdate having loaded the department account into MySalaryAccounts; it
        /// copies account, department and "Create sub accounts" from the row and saves. If saving
        /// fails it returns before reloading the row.
        /// </summary>
        private void UpdateDepartmentAccountRecord(int RowIndex)
            {
            MySalaryAccounts.OA_AccountsID =   MyDORVOTRO_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[RowIndex]["OA_AccountsID"].ToString());
            MySalaryAccounts.OA_EmployeeDepartmentID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[RowIndex]["OA_EmployeeDepartmentID"].ToString());
            MySalaryAccounts.CreateSubAccounts = MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridView2.SourceDataTable.Rows[RowIndex]["Create sub accounts"].ToString());


            
            
            bool success = MySalaryAccounts.UpdateDepartmentAccounts();

            if (!success)
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                return;
                }

            MySalaryAccounts.ListSynchronizeOneRecordSalaryDepartmentAccounts(ActiveDatabase, dataTreeGridView2.SourceDataTable, "ViewOA_SalaryDepartmentAccounts", "OA_SalaryDepartmentAccountsID", MySalaryAccounts.OA_SalaryDepartmentAccountsID);
            }


        /// <summary>
        /// Same per-row progress pattern as the upper grid's delete, using the department account
        /// ID.
        /// </summary>
        private void dataTreeGridView2_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
            {
            if (e.IsProgressStart)
                {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
                }

            int OA_SalaryDepartmentAccountsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_SalaryDepartmentAccountsID"].ToString());

            bool success = MySalaryAccounts.DeleteDepartmentAccounts(OA_SalaryDepartmentAccountsID, ActiveDatabase);

            if (!success)
                {
                MyDORVOTRO_Interface.ProgressFinish();
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
                }
            else
                {
                MyDORVOTRO_Interface.Progress(-1);
                }
            }


        /// <summary>
        /// Only the "Account" column opens the dialog, limited to the same accounts as the combo
        /// list. MySalaryAccounts.OA_SalaryDepartmentAccountsID is passed as its preselection
        /// string.
        /// </summary>
        private void dataTreeGridView2_ComboButtonButtonClick(object sender, VELVETRO.ComboButtonButtonEventArgs e)
            {
            if (e.ColumnName == "Account") // OA_AccountsID
                {
                string SELECT_1 = "[OA_ItemsID] IS NULL AND [OA_DebitorCreditorID] IS NULL";

                FormAccounts MyControl = new FormAccounts(OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyDORVOTRO_Interface, MySalaryAccounts.OA_SalaryDepartmentAccountsID.ToString(), SELECT_1, "", true, true);

                if (MyControl.ShowDialog() == DialogResult.OK)
                    {
                    string[] temp = MyControl.SelectedIDs.Split(',');

                    if (temp.Length >= 0 && MyAccount.Get(MyControl.SelectedID, ActiveDatabase, true))
                        {
                        e.CellTextBox.Text = MyAccount.AccountNumber;
                        }
                    }
                }
            }


        /// <summary>
        /// Builds the lower grid's "Account" list with the same query and entry format as the upper
        /// grid's list.
        /// </summary>
        private void dataTreeGridView2_ComboButtonListNeeded(object sender, VELVETRO.ComboButtonListNeededEventArgs e)
            {
            if (e.ColumnName == "Account")
                {
                e.ComboList.Clear();

                DataTable dt = new DataTable();
                if (!MyAccount.ListFillData(ActiveDatabase, ref dt, ActiveDatabase.ComboButtonListItemsCount,
                       " [OA_ItemsID] IS NULL AND [OA_DebitorCreditorID] IS NULL AND (" +
                       "UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " +
                       "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')", "[Account]", 0))
                    {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                    }

                for (int j = 0; j < dt.Rows.Count; j++)
                    {
                    e.ComboList.Rows.Add(new object[] { dt.Rows[j]["Account"].ToString() + " - " + dt.Rows[j]["Name"].ToString(), dt.Rows[j]["Account"].ToString() });
                    }
                }


            }

        /// <summary>
        /// Loads the department account for the row before the edit, and cancels it if loading
        /// fails. For the "Department" column the cell edit is cancelled and the department dialog
        /// opens with the current department preselected; on OK the chosen ID goes into the current
        /// row and is saved here at once.
        /// </summary>
        private void dataTreeGridView2_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
            {
            int OA_SalaryDepartmentAccountsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_SalaryDepartmentAccountsID"].ToString());

            bool success = MySalaryAccounts.GetDepartmentAccount(OA_SalaryDepartmentAccountsID, ActiveDatabase);

            if (!success)
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
                return;
                }

            if (e.ColumnName == "Department")
            {
                e.Cancel = true;

                FormEmployeeDepartment MyForm =   new  FormEmployeeDepartment(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MySalaryAccounts.OA_EmployeeDepartmentID.ToString(), "", "", true);

                if (MyForm.ShowDialog() == DialogResult.OK)
                    {
                    dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex]["OA_EmployeeDepartmentID"] = MyForm.SelectedID;
                    UpdateDepartmentAccountRecord(dataTreeGridView2.CurrentRowIndex);
                    }
                }
            }

            private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
            {

            }

            /// <summary>
            /// After a salary account delete the progress display is closed and the lower grid is
            /// refreshed for whichever row is now current.
            /// </summary>
            private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
            {
                MyDORVOTRO_Interface.ProgressFinish();

                RefreshGridDeapartment();
            }

            private void dataTreeGridView2_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
            {

            }

            /// <summary>
            /// Closes the progress display opened in BeforeStartDelete.
            /// </summary>
            private void dataTreeGridView2_AfterEndDelete(object sender, EventArgs e)
            {
                MyDORVOTRO_Interface.ProgressFinish();
            }

        /// <summary>
        /// KeyPreview lets the form see keys before its controls. As an MDI child nothing happens
        /// here. Otherwise Escape closes the form and Return acts as Choose when ShowChooseButton
        /// is set, both only while DetectFocusOnFormControll(this) holds.
        /// </summary>
        private void FormSalaryAccounts_KeyDown(object sender, KeyEventArgs e)
            {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                this.Close();
                }

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                buttonOK_Click(null, null);
                }

            }

        /// <summary>
        /// The menu item and the toolbar button both copy marked rows of the upper grid only.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.CopyMarkedRecords();
            }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
            {
            dataTreeGridView1.CopyMarkedRecords();
            }

        /// <summary>
        /// Releases the tables, helper objects, the business object and the upper grid once the
        /// form is closed, then runs a collection when EnableLaunchGCC is "1".
        /// </summary>
        private void FormSalaryAccounts_FormClosed(object sender, FormClosedEventArgs e)
            {
            DataTable = null;
            DataTableDepartmentAccounts = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();

            MySalaryAccounts.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect(); // GC = Garbage Collector
            }
        }
    }
