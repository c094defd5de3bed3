/*
 * Lists capital-and-liability trial balance accounts in a tree grid, either as an MDI child window
 * or as a selection window that hands back the chosen IDs. The constructors store the database,
 * connection and show mode, then Init resolves the filter and sort, fills DataTable through the
 * business object and binds it to dataTreeGridView1 with the tool strips and Tools menu. The
 * grid's Before and After events send insert and update to a modal update form, delete through
 * DeleteByID, reload DataTable with the current Filter on refresh, and import rows from a file. On
 * closing, filter, sort, style and form options are saved and GetPassiveTrialBalanceAccountsID
 * reports SelectedIDs and whether Choose was clicked.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormTrialBalancePassiveAccounts : Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormClosing with SelectedIDs and the OKClicked flag, so a caller learns the
        /// choice whether the form was shown as a dialog or not.
        /// </summary>
        public event GetPassiveTrialBalanceAccountsIDEventHandler GetPassiveTrialBalanceAccountsID;

        /// <summary>
        /// Invokes the event only when at least one handler is attached.
        /// </summary>
        protected virtual void OnGetPassiveTrialBalanceAccountsID(GetPassiveTrialBalanceAccountsIDEventArgs e)
        {
            if (GetPassiveTrialBalanceAccountsID != null)
                GetPassiveTrialBalanceAccountsID(this, e);
        }
 
        /// <summary>
        /// Also part of the settings key this.Name + "/" + DBName under which filter and sort are
        /// saved, so each database keeps its own.
        /// </summary>
        string DBName;                                      // Data Base Name

        /// <summary>
        /// Supplies the connections, the error list and the EnableLaunchGCC flag used across the
        /// form.
        /// </summary>
        DataBase ActiveDatabase;                            // Data base for current user
        /// <summary>
        /// Set by TranslateMDIForm during Init; BeforeStartDelete reads its BaseName when showing
        /// delete errors.
        /// </summary>
        ResourceManager LocRM;                              // Local resource manager
        /// <summary>
        /// Bold copy of the grid font, made once in Init and applied by CellFormatting to rows
        /// whose OA_AccountsID is empty.
        /// </summary>
        Font BoldFont;
        /// <summary>
        /// Decides which of the two connections the constructors copy from the database; the other
        /// stays null.
        /// </summary>
        bool isDBCompactEdition;                            // Flag for DBComactEdition

        DORVOTRO_Interface MyDORVOTRO_Interface;                    // Form interface
        System.Data.SqlClient.SqlConnection DBConnection;       // SQL Connection
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection; // SQLCe Connection

        /// <summary>
        /// Only the selection constructor sets this; it decides whether the buttons are shown, how
        /// tall the grid is, and whether Return chooses in KeyDown.
        /// </summary>
        bool ShowChooseButton;                              // Flag for visibility of choose row button (for form selection)
        /// <summary>
        /// MDIChildForm gives a docked grid and per-database settings; every other value takes the
        /// selection layout and settings path.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;                  // Form show mode

        /// <summary>
        /// Set by buttonOK_Click to the ID of the last row in the selection order, converted with
        /// GetIntValue.
        /// </summary>
        public int SelectedID = 0;                          // Last selected ID

        string TaskMenuGUID = "2a52c60b-9107-4a4b-9ec2-64d853b93fb5"; // This is GUID for the form - used for display manual pages for the form	
        /// <summary>
        /// The same list drives CheckImportDataTableColumns, the back-translation of imported
        /// headers and the import result form; each name has to exist as a column in the import
        /// file.
        /// </summary>
        string ColumnNamesForImport = "OA_TrialBalanceAccountsID,Account,Comment1,Comment2,SequenceNumber"; // List of feilds for import, separated by comas (,)

        /// <summary>
        /// Kept next to Filter because the grid and the saved setting use the XML form while the
        /// data load uses the WHERE form.
        /// </summary>
        string FilterXML = "";                              // Filter in XML format
        /// <summary>
        /// Replaced by AfterConstructSort and saved when the form closes.
        /// </summary>
        string SORT_String = "";                            // Sort expression
        /// <summary>
        /// Derived from FilterXML with GetWHERE_From_FilterXML, except that the selection
        /// constructor first stores the caller's filter text here.
        /// </summary>
        string Filter = "";                                 // Filter string as WHERE for SQL

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();    // Tools and aditional functions objects
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// Provides IDFieldName and ViewName used throughout and does the list, delete, sync and
        /// tree-order work; disposed in FormClosed.
        /// </summary>
        TrialBalancePassiveAccounts MyPassiveTrialBalanceAccounts = new TrialBalancePassiveAccounts(); // Business objects   
        /// <summary>
        /// Replaced rather than cleared by RefreshGrid; the new table reaches the grid through the
        /// event args.
        /// </summary>
        DataTable DataTable = new DataTable();                      // DataSource

        /// <summary>
        /// Input in selection mode, where Load marks these IDs in the grid; output rebuilt by
        /// buttonOK_Click, e.g. selected rows with IDs 4 and 9 give "4,9".
        /// </summary>
        public string SelectedIDs = "";                     // Selected IDs, separated by comas (,)

        /// <summary>
        /// Sent with the closing event so a handler can tell Choose apart from Close, Escape or the
        /// window's close box.
        /// </summary>
        bool OKClicked = false;                             // Flag for OK click


        /// <summary>
        /// Constructor only for form designer. Normal work is forbiden!
        /// </summary>
        public FormTrialBalancePassiveAccounts()
        {
            // Leaves the database fields unset and skips Init, so this instance cannot load data.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for show form as mdi child form
        /// </summary>
        /// <param name="pOAFormShowMode">Form show mode (show mode and form type)</param>
        /// <param name="pActiveDatabase">Database for work with currnt user</param>
        /// <param name="pDORVOTRO_Interface">Interface object</param>
        public FormTrialBalancePassiveAccounts(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Connection fields are taken before InitializeComponent; only the one matching the
            // edition is kept.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Controls have to exist before Init sizes and binds them.
            InitializeComponent();

            // Init failures go into the database error list instead of being thrown, so the form
            // still opens and Load shows the recorded errors.
            try
            {
                Init();
            }
            catch (Exception ex) { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", ""); }
        }

        /// <summary>
        /// Constructor, for show form selection (as mdi child form or dialog)
        /// </summary>
        /// <param name="pOAFormShowMode">Form show mode (show mode and form type)</param>
        /// <param name="pActiveDatabase">Database for work with currnt user</param>
        /// <param name="pDORVOTRO_Interface">Interface object</param>
        /// <param name="pSelectedIDs">selected IDs, separated by comas (,)</param>
        /// <param name="pFilter_String">Filter in WHERE clause SQL standard</param>
        /// <param name="pSORT_String">SORT value for DataView</param>
        /// <param name="pShowChooseButton">flag for showing of choose button</param>
        public FormTrialBalancePassiveAccounts(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // Here Filter holds the caller's filter text, which Init treats as filter XML and
            // turns into a WHERE clause.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            if (Owner == null) this.ShowInTaskbar = true;
            else this.ShowInTaskbar = false;   

            try
            {
                Init();
            }
            catch (Exception ex) { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", ""); }
        }
 
        /// <summary>
        /// Lays out the form for its show mode, enables every grid feature, resolves filter and
        /// sort, loads the rows and binds them to the grid; it depends on controls created by
        /// InitializeComponent.
        /// </summary>
        void Init()
        {
            BoldFont = new Font(dataTreeGridView1.Font, FontStyle.Bold);

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // In MDI mode the grid fills the window, the buttons are hidden, and the three
                // tool strips keep the Visible = false set by the designer.
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Selection mode shows the three tool strips side by side along the top and fits
                // the grid between them and the buttons.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Each strip starts where the one before it ends, e.g. Action at X 0 with the
                // designer width of 202 puts Tools at X 202.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons the grid stretches over their row: adding buttonOK.Height
                    // (24) reaches the buttons' bottom edge, less a 2-pixel margin.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With buttons the grid stops 2 pixels above buttonOK; with designer sizes
                    // that is 393 - 0 - 25 - 2 = 366 pixels high.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // Feature flags are all set before SetDataSourse, which receives the tool strips and
            // menu along with the data.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableTreeMoveUp = true;
            dataTreeGridView1.EnableTreeMoveDown = true;
            dataTreeGridView1.EnableDrillDown = true;


            // Check the Form is in 'master form' mode, 'selection mode' or ... and set the filter and sort
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode restores the user's last filter and sort for this form and database
                // from the settings store.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // The caller's filter text is kept as FilterXML for the grid and converted to the
                // WHERE clause used for loading.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // If SORT string param for call is empty, then sort result is user settings
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);

            }
            // Loads rows with the resolved WHERE clause; a failure shows the error but binding
            // still goes ahead with whatever DataTable holds.
            if (!MyPassiveTrialBalanceAccounts.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);


            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the table and hands the grid the tool strips, Tools menu and help GUID;
            // FilterXML and SORT_String give it the active filter and sort.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyPassiveTrialBalanceAccounts.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Runs after binding, so the grid exists when texts are translated, and sets LocRM.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors queued while initialising.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>    Refresh the grid    </summary>
        void RefreshGrid()
        {
            // Refills DataTable through ref with the current Filter; callers pass the new table
            // back to the grid through their event args.
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }  //  Launch garbage collector for RAM clear
            MyPassiveTrialBalanceAccounts.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Translates the form's texts and keeps the returned resource manager in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        private void FormPassiveTrialBalanceAccounts_Load(object sender, EventArgs e)
        {
            // Applies the saved form options before focus and selection are set.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            // Focus goes to the inner grid, then rows whose IDs are in SelectedIDs are selected,
            // so a selection window opens with the caller's earlier choice marked.
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPassiveTrialBalanceAccounts.IDFieldName);
        }

        /// <summary>
        /// Runs when the user builds a filter: both forms of the filter are stored, the rows are
        /// reloaded, and the new table goes back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the update form in add mode (action 0), passing
        /// on whether a child was asked for.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// pUpdateAction 0 adds, 1 edits and 2 returns at once. Shows
        /// FormTrialBalancePassiveAccountsUpdate as a dialog and, on OK, adds or syncs the row and
        /// puts the cursor back on it.
        /// </summary>
        void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
          if (pUpdateAction == 2) return;             // delete action
          int ColIndex, RowIndex;
          int ID = 0;
          int NewSequenceNumber = 0;
          ColIndex = dataTreeGridView1.GetGridViewColIndex();
          RowIndex = dataTreeGridView1.GetGridViewRowIndex();

          // For an edit, the ID is read from the current row of the grid's source table.
          if (pUpdateAction > 0)                // If not new row
            ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPassiveTrialBalanceAccounts.IDFieldName].ToString());
          // When a current row exists its SequenceNumber seeds the dialog, and in add mode it is
          // raised by one so the new record follows it, e.g. 7 becomes 8; otherwise it stays 0.
          if (RowIndex < this.dataTreeGridView1.SourceDataTable.Rows.Count)
          {
            NewSequenceNumber = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["SequenceNumber"].ToString());
            if (pUpdateAction == 0) NewSequenceNumber++;
          }
          FormTrialBalancePassiveAccountsUpdate FormPassiveTrialBalanceAccountsUpdate = new FormTrialBalancePassiveAccountsUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface, NewSequenceNumber);
          if (FormPassiveTrialBalanceAccountsUpdate.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          {
            ID = FormPassiveTrialBalanceAccountsUpdate.ID;
            // A new record first gets a placeholder row holding only its ID, which
            // ListSynchronizeOneRecord then fills from the view.
            if (pUpdateAction == 0)
            {
              DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
              NewRow[MyPassiveTrialBalanceAccounts.IDFieldName] = FormPassiveTrialBalanceAccountsUpdate.ID;
              dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
            }
            // The grid is refreshed first, then the single row is synchronised from the database
            // view by ID.
            dataTreeGridView1.RefreshGrid();
            MyPassiveTrialBalanceAccounts.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPassiveTrialBalanceAccounts.ViewName, MyPassiveTrialBalanceAccounts.IDFieldName, ID);
            // The cursor goes back to the original column, on the row now holding this ID.
            RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPassiveTrialBalanceAccounts.IDFieldName, ID.ToString(), 0, false, false);
            dataTreeGridView1.SetCursor(ColIndex, RowIndex);
            dataTreeGridView1.Focus();
          }

        }

        /// <summary>
        /// Grid refresh request: reload with the current Filter and hand the new table back through
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called once per row being deleted; the call flagged IsProgressStart starts the progress
        /// bar sized to RowsForDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
          if (e.IsProgressStart)
            MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

          // Deletes the database record whose ID is in the grid row; on failure the progress bar
          // is ended, the grid's delete cancelled and the error shown.
          if (!MyPassiveTrialBalanceAccounts.DeleteByID(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyPassiveTrialBalanceAccounts.IDFieldName].ToString()), ActiveDatabase, true))
          {
            MyDORVOTRO_Interface.ProgressFinish();
            e.Cancel = true;
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
          }
          // Reports progress for this row; AfterEndDelete ends the bar once the grid finishes
          // deleting.
          MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Replaces in-grid editing with the update dialog in edit mode.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        #region buttons
        /// <summary>
        /// Builds SelectedIDs from every selected row; with none selected the grid raises its alarm
        /// and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] rows = dataTreeGridView1.GetSelectedRowIndexes();
            if (rows != null && rows.Length > 0)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[rows[i]][MyPassiveTrialBalanceAccounts.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[rows[i]][MyPassiveTrialBalanceAccounts.IDFieldName].ToString());
                }
            }
            if (rows == null || rows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }


            // OKClicked is set before Close so that FormClosing reports it in the result event.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Menu and ToolBar
        /// <summary>
        /// Each menu item and its tool button call the same grid method, so both paths behave
        /// alike.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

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

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Runs after the import dialog: reads the file into a table, writes each row through
        /// ListImportData, reloads the saved records, merges them into the grid and shows a per-row
        /// result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedResultsDataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            // A separate business object instance holds the record being imported, so
            // MyPassiveTrialBalanceAccounts is not changed by the import.
            TrialBalancePassiveAccounts ImportObject = new TrialBalancePassiveAccounts();

            bool ImportSucceeded = true;
            bool ListImportSucceeded = true;

            ImportSucceeded = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedResultsDataTable, 
                                               dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName , "", true);
            if (ImportSucceeded)
            {
                ListImportSucceeded = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;

            // When the file could not be read or its columns fail the check, the grid is left
            // untouched. Row-level failures still go on to sync and the result form.
            if (!ImportSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            // A failed column check ends here, with the recorded error shown and the grid
            // unchanged.
            if (!ListImportSucceeded) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); return; }

            // Reloads the imported records by ID, using an IN list that ConcatenateIDs builds from
            // the result table.
            DataTable TMPDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName +
                                                              " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
                                                           
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMPDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result form receives the full result table, including the success flag and
                // error columns per row.
                FormFormImportResult MyForm = new FormFormImportResult(ImportedResultsDataTable, MyDORVOTRO_Interface, dataTreeGridView1
                    , MyPassiveTrialBalanceAccounts.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                MyForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyForm.Show();
                // Moves the cursor to the first reloaded record; if nothing was reloaded, Rows[0]
                // throws and the catch leaves the cursor where it was.
                try
                { dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, TMPDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false); }
                catch { }

            }
        }

        /// <summary>
        /// Import data to database from datatable
        /// </summary>
        /// <param name="pActiveDatabase">Database for work with current user</param>
        /// <param name="ImportedDataTable">DataTable for imported data</param>
        /// <param name="InsertImportedRecords">Insert new records or only update exists</param>
        /// <returns></returns>
        bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, TrialBalancePassiveAccounts ImportObject)
        {
            // Headers are translated back to internal column names first, so a file exported with
            // translated headers can pass the column check.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) return false;

            // An empty file counts as success without starting progress or adding the result
            // columns.
            int NumRows = ImportedDataTable.Rows.Count;
            if (NumRows == 0) return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool AllImportSucceeded = true; int ProgressIndex = 0;

            // Result columns are added to the imported table itself, where the caller and the
            // result form read them.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            int ErrorIndex;
            // Each row starts as failed and is marked true only after Update succeeds; its ID cell
            // then receives the saved ID, so inserted rows carry their new ID.
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(ProgressIndex); ProgressIndex++;
                // Properties are filled only if AddNew or Get first succeeded for this row.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(row, ImportObject) )
                {
                    if (ImportObject.Update())
                    {
                        row[ImportObject.IDFieldName] = ImportObject.ID;
                        row["OA_ImportSucceeded"] = true;
                    }
                    else
                    {
                        // Only the newest error is copied into the row, then the error list is
                        // cleared so the next row starts clean and its ErrorsCount check in
                        // fillPropertiesFromImportRow is not tripped by an earlier row.
                        ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        if (ErrorIndex > -1)
                        {
                            row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                            row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                            row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                            ActiveDatabase.ErrorDataTable.Rows.Clear();
                        }
                    }
                }
                else
                {
                    // Same capture when starting, loading or filling the row failed.
                    ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return AllImportSucceeded;
        }

        /// <summary>
        /// Insert mode starts a new record with AddNew; update mode loads the record by the ID in
        /// the row, and a failed load fails only that row.
        /// </summary>
        bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, TrialBalancePassiveAccounts ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;

            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)) return false;
            }
            return true;
        }

        /// <summary>
        /// Every import column is read from every row, so each is required, and the absence of one
        /// is reported as error 51003.
        /// </summary>
        bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, TrialBalancePassiveAccounts ImportObject)
        {
            // Stops at the first missing column, e.g. a file without Comment2 gives one error
            // naming Comment2.
            string[] ColumnNames = ColumnNamesForImport.Split(',');
            for (int i = 0; i < ColumnNames.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnNames[i]))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnNames[i], "", ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }

            return true;
        }

        bool fillPropertiesFromImportRow(DataRow row, TrialBalancePassiveAccounts ImportObject)
        {


            // The ID cell must not be empty in either mode; the error gives a 1-based row number,
            // e.g. the third data row reports 3.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }
            // The Account cell is trimmed and turned into an integer before it is put in the
            // lookup condition; the matching OA_AccountsID from OA_Accounts is stored on the
            // object.
            object retValue = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]='" + MyDORVOTRO_Tools.GetIntValue(row["Account"].ToString().Trim()) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            ImportObject.OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(Convert.ToString(retValue));
            ImportObject.Comment1 = row["Comment1"].ToString();
            ImportObject.Comment2 = row["Comment2"].ToString();
            ImportObject.SequenceNumber=MyDORVOTRO_Tools.GetIntValue(row["SequenceNumber"].ToString());
            // Any error recorded while filling fails the row; this depends on the list having been
            // cleared after each earlier failed row.
            if (ActiveDatabase.ErrorsCount() > 0) return false;

            return true;
        }

        #endregion

        private void FormPassiveTrialBalanceAccounts_KeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard shortcuts here apply only to the selection window.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            // Escape closes only when DetectFocusOnFormControll allows it for the control that has
            // focus.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            // Return acts as Choose only when the Choose button is meant to be shown.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Keeps the sort the grid built so FormClosing saves it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Saves the grid style only when a new style was set.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// A return value of -1 asks for a full refresh; otherwise it is a comma list of IDs whose
        /// records are reloaded and merged into the grid one by one.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if(dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new MethodInvoker(() => { dataTreeGridView1.RefreshGrid(); }));
                return;
            }

            TrialBalancePassiveAccounts ForSyncronization = new TrialBalancePassiveAccounts();
            DataTable TMPDataTable = new DataTable();
            // Each part is trimmed and passed through GetIntValue, so the IN list holds only
            // integers, e.g. " 5, 7" becomes "5,7".
            string FilterIDs = string.Join(",", Array.ConvertAll(e.ReturnValue.Split(new char[] { ',' }), s => MyDORVOTRO_Tools.GetIntValue(s.Trim()).ToString()));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + FilterIDs + ")", "", 0);
            // Stops if loading recorded an error.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) return;

            // When raised off the grid's thread, the merge into SourceDataTable and the repaint
            // are marshalled through Invoke.
            if (dataTreeGridView1.InvokeRequired)
            { dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable dataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref dataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    dataTreeGridView1.Refresh();
                })); }
        }

        /// <summary>
        /// Saves filter and sort under the same keys Init reads: MDI mode both per database,
        /// selection mode only the sort under the /Selection key; then style and form options are
        /// saved and the result event raised.
        /// </summary>
        private void FormPassiveTrialBalanceAccounts_FormClosing(object sender, FormClosingEventArgs e)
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
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            // Raised on every close, so handlers have to check OKClicked before using the IDs.
            OnGetPassiveTrialBalanceAccountsID(new GetPassiveTrialBalanceAccountsIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Rows with no OA_AccountsID are drawn bold; any exception, such as a row index outside
        /// the table, is swallowed.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try{
            DataRow row = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
            string AccountsID = row["OA_AccountsID"].ToString();
            if (AccountsID == "") e.CellStyle.Font = BoldFont;
            }catch{}
        }

        /// <summary>
        /// Reloads the grid after a delete.
        /// </summary>
        private void dataTreeGridView1_AfterDelete(object sender, AfterDeleteArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// The split button's main part opens its drop-down instead of running a command.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Ends the progress bar started by BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// The copy button has no Click handler of its own, so it is handled through the strip's
        /// ItemClicked.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowUp();
        }

        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowDown();
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowUp();
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowDown();
        }

        /// <summary>
        /// Releases the table, tool objects, business object and grid; nothing may use them once
        /// the form has closed.
        /// </summary>
        private void FormTrialBalancePassiveAccounts_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyPassiveTrialBalanceAccounts.Dispose();

            this.dataTreeGridView1.Dispose();
            

            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }  //  Launch garbage collector for RAM clear
            
        }

        /// <summary>
        /// After a row move, the business object writes the tree order from the grid's table; a
        /// failure shows the recorded error.
        /// </summary>
        private void dataTreeGridView1_AfterMoveRow(object sender, AfterMoveRowArgs e)
        {
            if (!MyPassiveTrialBalanceAccounts.UpdateTreeStructure(e.pDatatable))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
            }
        }
    }

}
