/*
 * Shows TrialBalanceAccountsRelations records in a DataTreeGridView, either as an MDI child or as
 * a selection dialog with its own tool strips and a Choose button. The constructors store the
 * database and connection, build the controls and call Init, which lays out the strips, restores
 * filter and sort from settings, fills DataTable through ListFillData and binds it to the grid.
 * Grid events then call back into this form. Insert and update open
 * FormTrialBalanceAccountsRelationsUpdate and resynchronize one row. Filter and refresh reload
 * DataTable, delete removes one ID per row, and import writes each file row through a business
 * object. On closing, the filter and sort are saved and GetTrialBalanceAccountsRelationsID reports
 * SelectedIDs and whether Choose was clicked.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormTrialBalanceAccountsRelations : Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormClosing on every close, carrying SelectedIDs and OKClicked, so a caller
        /// learns what was chosen or that nothing was.
        /// </summary>
        public event GetTrialBalanceAccountsRelationsIDEventHandler GetTrialBalanceAccountsRelationsID;

        /// <summary>
        /// The null check lets the form close without error when no handler is attached.
        /// </summary>
        protected virtual void OnGetTrialBalanceAccountsRelationsID(GetTrialBalanceAccountsRelationsIDEventArgs e)
        {
            if (GetTrialBalanceAccountsRelationsID != null)
            {
                GetTrialBalanceAccountsRelationsID(this, e);
            }
        }

        #region Properties
        /// <summary>
        /// Passed as the last argument of SetDataSourse together with the tool strips and the Tools
        /// menu item.
        /// </summary>
        private string TaskMenuGUID = "f5637d3e-4ea2-4edf-8d0a-08a5667c6ec2";
        /// <summary>
        /// Part of every settings key: Name + "/" + DBName in MDI mode and Name + "/Selection" +
        /// DBName in selection mode, so each database keeps its own filter and sort.
        /// </summary>
        private string DBName;

        private DataBase ActiveDatabase;
        private ResourceManager LocRM = null;
        /// <summary>
        /// Decides which of DBConnection and DBCeConnection the constructors fill; the other stays
        /// null.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Every name here must be a column of an imported table (CheckImportDataTableColumns), and
        /// fillPropertiesFromImportRow reads "Main account", "Corresponding account" and "Debit" by
        /// these exact names after back-translation.
        /// </summary>
        private string ColumnNamesForImport = "OA_TrialBalanceAccountsRelationsID,Main account,Corresponding account,Debit";

        /// <summary>
        /// The first constructor never sets this, so it stays false there: Init hides Choose and
        /// Close, and Enter does not choose.
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// MDIChildForm fills the parent with the grid and keeps filter and sort per database; any
        /// other mode is laid out as a dialog.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// FilterXML is the grid's filter description and Filter the WHERE text derived from it by
        /// GetWHERE_From_FilterXML; both are replaced together whenever the filter changes.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        private string Filter = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Loads, refreshes, deletes and synchronizes rows for the grid; import uses a separate
        /// instance.
        /// </summary>
        private TrialBalanceAccountsRelations MyTrialBalanceAccountsRelations = new TrialBalanceAccountsRelations();
        /// <summary>
        /// Replaced by RefreshGrid and handed back to the grid through e.pDatatable in the filter
        /// and refresh handlers.
        /// </summary>
        private DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Set by Choose to the ID of the last row in the selection loop; with rows 7 and 12
        /// selected it ends as 12.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Comma-joined IDs: on input the rows to preselect in Load, on output the rows chosen, for
        /// example "7,12".
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// True only after Choose succeeds; a close through Escape, Close or the window frame
        /// reports false.
        /// </summary>
        private bool OKClicked = false;
        #endregion Properties
        #region Constructors
        /// <summary>
        /// Leaves SelectedIDs empty, ShowChooseButton false and ShowInTaskbar at its default.
        /// </summary>
        public FormTrialBalanceAccountsRelations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Controls must exist before Init touches them. Errors from Init are logged with
            // ErrorAdd instead of thrown, so the form is still created with whatever Init
            // finished.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                    this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Used for selection: pSelectedIDs preselects rows, pFilter_String is read by Init as
        /// filter XML, and pSORT_String overrides the saved sort when not empty.
        /// </summary>
        public FormTrialBalanceAccountsRelations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            // Owner is read before any caller can assign it, so the value here reflects the state
            // at construction; a later Owner does not revisit this.
            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                    this.Name, this.Name, "", "", 0);
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Steps run in order: layout by show mode, grid features, filter and sort, data load,
        /// binding, translation, cursor reset and error display. TranslateMDIForm must run before
        /// any delete, because the delete handler reads LocRM.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode sets only the current cursor; the dialog path sets
                // Application.UseWaitCursor and calls DoEvents so the wait cursor shows before the
                // load starts.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                // The designer hides all three strips; only dialog mode shows them.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // AutoSize off keeps the design widths, which the next two lines use to place the
                // strips side by side: with widths 156 and 322, Tools starts at X 156 and
                // Miscellaneous at X 478.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // Places the grid just under the Action strip, at Y 25 with the design height of
                // 25.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons the grid reaches down over their space. With design sizes,
                    // OK at Y 407, height 24 and strip height 25 give 407 - 0 - 25 + 24 - 2 = 404;
                    // with buttons the next line gives 407 - 25 - 2 = 380.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            #region Fill Important information

            // Every grid feature is switched on; the enabled state of each tool strip item is left
            // to the grid.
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
            dataTreeGridView1.EnableDrillDown = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode restores the last filter XML and sort saved by FormClosing under
                // Name/DBName and turns the XML into WHERE text.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In selection mode the filter passed to the constructor is taken as XML; the
                // saved selection sort is used only when the caller passed no sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }
            // A failed load shows its errors, yet binding continues with whatever DataTable holds.
            if (!MyTrialBalanceAccountsRelations.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // After binding, the grid asks this form for new data through BeforeRefreshGrid and
            // AfterConstructFilter rather than querying itself.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyTrialBalanceAccountsRelations.ViewName,
                this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            #endregion
            #region Translete MDI form

            TranslateMDIForm();

            #endregion

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors still held by ActiveDatabase at the end of Init.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// The business object refills DataTable through the ref argument using the current Filter;
        /// callers then hand DataTable to the grid. The collection runs only when EnableLaunchGCC
        /// is the string "1".
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
            MyTrialBalanceAccountsRelations.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Stores the ResourceManager returned by TranslateForm in LocRM, whose BaseName the delete
        /// handler passes when showing errors.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }
        #endregion
        #region Event handlers
        #region Form events
        /// <summary>
        /// Runs only InitializeComponent. The handlers expect ActiveDatabase and
        /// MyDORVOTRO_Interface, which only the other constructors set.
        /// </summary>
        public FormTrialBalanceAccountsRelations()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs after construction, so form options are applied on top of the Init layout.
        /// </summary>
        private void FormTrialBalanceAccountsRelations_Load(object sender, EventArgs e)
        {
            // Set form options from Database
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // The message is shown only while ActiveDatabase holds errors.
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            // The inner treeGridView1 gets focus so keys reach the grid, then rows whose ID is
            // listed in SelectedIDs are marked; with "7,12" those two rows are selected.
            dataTreeGridView1.treeGridView1.Select();
            // Mark as Selected
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyTrialBalanceAccountsRelations.IDFieldName);
        }
        #endregion
        #region Grid Evant handlers
        /// <summary>
        /// The new FilterXML is kept so FormClosing can save it in MDI mode; the reloaded table
        /// goes back to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Cancelling stops the grid's own insert; the record is created through the update form
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Insert, e.AddChild);
        }
        /// <summary>
        /// For update, the ID comes from the grid's current row; insert uses 0. On OK the form's
        /// returned ID is used: insert first adds an empty row with that ID, then
        /// ListSynchronizeOneRecord fills the row from the view, and the cursor moves to it. Cancel
        /// leaves the grid unchanged.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            // View opens nothing.
            if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_View)
                return;

            // Column and row are read before the dialog so the cursor can return to the same
            // column afterwards.
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;

            // AddChild doesn't exists at this moment!
            if (pUpdateAction > (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
                ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyTrialBalanceAccountsRelations.IDFieldName].ToString());

            FormTrialBalanceAccountsRelationsUpdate frm = new FormTrialBalanceAccountsRelationsUpdate(pUpdateAction, ID,
                ActiveDatabase, MyDORVOTRO_Interface);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                ID = frm.ID;
                // If record was added
                if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
                {
                    // The row holds only the ID so the synchronization step can find it and fill
                    // the other columns.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MyTrialBalanceAccountsRelations.IDFieldName] = frm.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }
                // Synchronize DataRow
                MyTrialBalanceAccountsRelations.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                    MyTrialBalanceAccountsRelations.ViewName, MyTrialBalanceAccountsRelations.IDFieldName, ID);

                // Find affected row
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyTrialBalanceAccountsRelations.IDFieldName,
                    ID.ToString(), 0, false, false);

                // RowIndex is the row found by ID, since an insert or a sort can move the record
                // away from its old position.
                dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                dataTreeGridView1.Focus();
            }
        }
        /// <summary>
        /// Reloads with the current Filter and hands the new table to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Called once per marked row. The progress bar opens only when e.IsProgressStart is set,
        /// sized to e.RowsForDelete.Length; AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // A failed delete cancels the rest of the delete, closes the progress and shows the
            // collected errors.
            if (!MyTrialBalanceAccountsRelations.DeleteByID(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyTrialBalanceAccountsRelations.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // The progress step is taken after every row, including a failed one.
            MyDORVOTRO_Interface.Progress(-1);
        }
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, false);
        }
        /// <summary>
        /// With rows holding IDs 7 and 12 selected, SelectedIDs becomes "7,12" and SelectedID 12.
        /// With no selection the grid raises its required alarm and the form stays open with
        /// SelectedIDs empty.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] ar = dataTreeGridView1.GetSelectedRowIndexes();
            if (ar != null && ar.Length > 0)
                for (int i = 0; i < ar.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[ar[i]][MyTrialBalanceAccountsRelations.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[ar[i]][MyTrialBalanceAccountsRelations.IDFieldName].ToString());
                }

            if (ar == null || ar.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;
            // FormClosing then raises the event with OKClicked true.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Closing here still raises the event, with OKClicked false.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// These menu and toolbar handlers forward to the grid; each menu item and its matching
        /// button call the same grid method.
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
            // This is the grid's own RefreshGrid, not the private RefreshGrid of this form.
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
            // The import itself runs when the grid raises ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        /// <summary>
        /// Reads the chosen file into ImportedDataTable, writes each row through ListImportData,
        /// then reloads the affected records, merges them into the grid and shows a result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedDataTable = new DataTable();
            // This local named ID is the file reader, not a record ID.
            ImportData ID = new ImportData();

            // A separate instance from MyTrialBalanceAccountsRelations, reused for every imported
            // row.
            TrialBalanceAccountsRelations ImportObject = new TrialBalanceAccountsRelations();

            bool Result = true;
            bool Finish = true;

            Result = ID.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            if (Result)
                Finish = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);

            Cursor.Current = Cursors.Default;

            #region IMPORT AGREGATION
            // A file that could not be read stops here with the reader's own error text. A failure
            // from ListImportData is shown and stops there too.
            if (!Result)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", ID.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (!Finish)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Reloads the imported rows' records from the database, with IDs joined by
            // ConcatenateIDs using the OA_ImportSucceeded column, so the grid gets values as
            // stored.
            DataTable DataTableForSynchronization = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName +
                " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

            // The result form is shown only when the grid synchronization reports success.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(DataTableForSynchronization, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult frm_result = new FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface, dataTreeGridView1,
                    MyTrialBalanceAccountsRelations.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                frm_result.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frm_result.Show();
                try
                {
                    // Moves the cursor to the first reloaded record. The empty catch covers a
                    // reload that returned no rows, where Rows[0] throws.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, DataTableForSynchronization.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {

                }
            }
            #endregion
        }
        /// <summary>
        /// Imported headers are turned back into the names in ColumnNamesForImport before the
        /// column check. An empty table returns true before any status column is added. Finish is
        /// never set to false, so rows that fail are reported only in their status columns.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, TrialBalanceAccountsRelations ImportObject)
        {
            #region Mapping

            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
                return false;

            int ImportedRecordsCounter = ImportedDataTable.Rows.Count;
            if (ImportedRecordsCounter == 0)
                return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool Finish = true;

            int RowCounter = 0;

            // Added after the column check; FormFormImportResult receives this table with these
            // columns.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(String));

            int ColCounter;
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(RowCounter);
                RowCounter++;

                // A row counts as imported only if all three steps succeed in order; the new or
                // existing ID is then written back into the row.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportObject) && ImportObject.Update())
                {
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Index of the most recent error, copied into the failed row. Clearing the
                    // error table matters: fillPropertiesFromImportRow fails whenever ErrorsCount
                    // is above zero, so leftover errors would fail every later row.
                    ColCounter = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ColCounter > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ColCounter);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ColCounter);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ColCounter);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();
            return Finish;
            #endregion
        }
        /// <summary>
        /// Insert mode starts a new record with AddNew; otherwise the record named by the row's ID
        /// column is loaded with Get, and a missing record fails the row.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, TrialBalanceAccountsRelations ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                    return false;
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Fails with error 51003 when the imported table lacks one of the import columns, all of
        /// which every row reads.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, TrialBalanceAccountsRelations ImportObject)
        {
            // The check stops at the first missing name, so only that name is reported.
            string[] Cols = ColumnNamesForImport.Split(',');
            for (int i = 0; i < Cols.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, Cols[i]))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + Cols[i], "",
                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The ID column must be filled even in insert mode. Both account columns are looked up in
        /// OA_Accounts by account number, and any error recorded during the lookups fails the row.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, TrialBalanceAccountsRelations ImportObject)
        {
            #region Check if required fields have values

            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // Row numbers are one-based: the first data row is reported as [1].
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> " +
                    "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            #endregion

            #region Detect MainAccountID   
            // The cell goes through GetIntValue before it is placed in the quoted condition, so
            // the query text holds that integer, not the raw cell.
            string MainAccountID = MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                      "OA_Accounts",
                      "[Account]='" + MyDORVOTRO_Tools.GetIntValue(row["Main account"].ToString().Trim()) + "'",
                      ActiveDatabase.DBCeConnection,
                      ActiveDatabase.DBConnection,
                      ActiveDatabase.CommandTimeout,
                      null,
                      null);

            #endregion
            #region Detect CorrAccountID

            string CorrAccountID = MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                      "OA_Accounts",
                      "[Account]='" + MyDORVOTRO_Tools.GetIntValue(row["Corresponding account"].ToString().Trim()) + "'",
                      ActiveDatabase.DBCeConnection,
                      ActiveDatabase.DBConnection,
                      ActiveDatabase.CommandTimeout,
                      null,
                      null);

            #endregion

            ImportObject.MainAccountID = MyDORVOTRO_Tools.GetIntValue(MainAccountID);
            ImportObject.CorrAccountID = MyDORVOTRO_Tools.GetIntValue(CorrAccountID);
            // Convert.ToByte accepts 0 to 255; a value such as 300 throws OverflowException, which
            // nothing in this method catches.
            ImportObject.DebitCredit = Convert.ToByte(MyDORVOTRO_Tools.GetIntValue(row["Debit"].ToString()));

            if (ActiveDatabase.ErrorsCount() > 0)
                return false;

            return true;
        }
        /// <summary>
        /// KeyPreview is on, so these keys arrive before the focused control handles them. MDI mode
        /// ignores them.
        /// </summary>
        private void FormTrialBalanceAccountsRelations_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            // Enter chooses only when the Choose button is shown, so the first constructor's form
            // does not respond to Enter.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // buttonOK_Click reads neither argument, so nulls are passed.
                buttonOK_Click(null, null);
            }
        }
        /// <summary>
        /// Kept so FormClosing can save it under the key for the current show mode.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }
        /// <summary>
        /// Only a newly created style is saved here; FormClosing saves the style again regardless.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
        }
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        /// <summary>
        /// A value of "-1" asks for a full refresh; anything else is read as comma-separated IDs to
        /// reload. Both the refresh and the row merge run only through Invoke, that is, when the
        /// event arrives off the grid's thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                    this.dataTreeGridView1.Invoke(new MethodInvoker(() => { this.dataTreeGridView1.RefreshGrid(); }));
                return;
            }

            TrialBalanceAccountsRelations ForSyncronization = new TrialBalanceAccountsRelations();
            DataTable TMPDataTable = new DataTable();

            // The value goes into the IN list as given: "5,9" becomes IDFieldName IN (5,9).
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN ("
                + e.ReturnValue + ")", "", 0);

            // A true result from ShowErrorMessage ends the handler before any row is touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                return;

            string[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
                return;

            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable SourceDataTableTMP = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Merges each reloaded record into the grid's source table by ID.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTableTMP, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    this.dataTreeGridView1.Refresh();
                }));
            }
        }
        /// <summary>
        /// Each mode saves under the same keys Init reads: MDI saves filter XML and sort under
        /// Name/DBName, selection mode only the sort under Name/Selection plus DBName. The grid
        /// style and form options are saved, then the event is raised.
        /// </summary>
        private void FormTrialBalanceAccountsRelations_FormClosing(object sender, FormClosingEventArgs e)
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

            // Save form options in Database
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Event
            OnGetTrialBalanceAccountsRelationsID(new GetTrialBalanceAccountsRelationsIDEventArgs(SelectedIDs, OKClicked));
        }
        /// <summary>
        /// Clicking the main part of the split button opens its drop-down list.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }
        #endregion
        /// <summary>
        /// The handler is attached but leaves the delete as it is.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {

        }
        /// <summary>
        /// Closes the progress bar opened by the first BeforeStartDelete call.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }
        /// <summary>
        /// The Copy button has no Click handler of its own, so the strip's ItemClicked event
        /// handles it.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }
        #endregion
        #region Form disposing handlers
        /// <summary>
        /// Runs after FormClosing has saved settings and raised the event, then releases the
        /// helpers and the grid; a collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormTrialBalanceAccountsRelations_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyTrialBalanceAccountsRelations.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
        #endregion
    }
}
