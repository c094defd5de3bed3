/*
 * Shows cash outlay orders in a VELVETRO DataTreeGridView, either as an MDI child list or as a
 * selection dialog that returns the IDs the user chose. A constructor stores the database and its
 * connection, then calls Init. Init lays out the toolbars, restores or accepts a filter and sort,
 * fills DataTable through the CashOutLayOrder business object and binds it to the grid. After
 * that, the grid drives the form through events: inserts and edits open FormCashOutlayOrderUpdate,
 * refreshes and filters re-query with the shared Filter and SORT_String, and import and paste
 * write records one row at a time through a CashOutLayOrder. Closing saves the filter, sort, style
 * and options and raises GetCashDeskOutOrdersID with the selection.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Data;
using System.IO;
using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormCashOutlayOrders : System.Windows.Forms.Form, VELVETRO.TranslateMDI
    {
        #region // ---------------------------------------------------------   EVENT
        /// <summary>
        /// Raised from FormClosing on every close, whether the user clicked Choose or not, with the
        /// SelectedIDs string and the OKClicked flag.
        /// </summary>
        public event GetCashDeskOutOrdersIDEventHandler GetCashDeskOutOrdersID;
        /// <summary>
        /// Calls the attached handlers with this form as sender; when none are attached nothing
        /// happens.
        /// </summary>
        protected virtual void OnGetCashDeskOutOrdersID(GetCashDeskOutOrdersIDEventArgs e)
        {
            if (GetCashDeskOutOrdersID != null)
                GetCashDeskOutOrdersID(this, e);
        }
        #endregion

        #region // ---------------------------------------------------------   GENERAL

        #region // ---------------------------------------------------------   VARIABLE

        #region // ---------------------------------------------------------   GENERAL VARIABLE
        /// <summary>
        /// Part of the settings key for the saved filter and sort, so each database keeps its own
        /// values.
        /// </summary>
        string DBName;
        /// <summary>
        /// Helper for settings, translation, grid lookups and error display; FormClosed disposes
        /// it.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Helper for converting cell text to int, double, bool and string; FormClosed disposes it.
        /// </summary>
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Supplies the connection and collects errors: ErrorAdd appends to ErrorDataTable, and
        /// ShowErrorMessage and ErrorsCount read that table.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// Set by TranslateMDIForm at the end of a normal Init; BeforeStartDelete passes its
        /// BaseName when it reports a failed delete.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Copied from the database; decides which of the two connection fields below is filled.
        /// </summary>
        bool isDBCompactEdition;
        /// <summary>
        /// Business object shared by list loading, refresh, deleting and one-record sync. Its
        /// IDFieldName and ViewName name the key column and the source view everywhere in this
        /// form.
        /// </summary>
        OA_BusinessObject.CashOutLayOrder MyCashDeskOutOrders = new OA_BusinessObject.CashOutLayOrder();
        /// <summary>
        /// Filled only for a full SQL Server database; stays null in compact edition mode.
        /// </summary>
        System.Data.SqlClient.SqlConnection DBConnection;
        /// <summary>
        /// Filled only in compact edition mode; stays null otherwise.
        /// </summary>
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Current list data. RefreshGrid replaces it, and the filter and refresh handlers hand it
        /// back to the grid through e.pDatatable.
        /// </summary>
        System.Data.DataTable DataTable = new System.Data.DataTable();
        #endregion

        #region  // ---------------------------------------------------------   EXIST FORM VARIABLE
        /// <summary>
        /// Comma-separated canonical column names. The grid gets them for import,
        /// BackTranslateDatatableColumns maps translated headers back to them, and
        /// fillPropertiesFromImportRow reads cells by these exact names.
        /// </summary>
        private String ColumnNamesForImport = "OA_TransactionsID,Date,Analytical code,Appendix,Receiver,Corresponding account,Currency,Document number,Purpose code,Transaction receiver cash account in register currency,Transaction receiver cash account in other currency,Cost centre,Amount,Document,Date and place,Base,Has entries,Status,Memorial,OA_ManagerialEntriesIDCommitment,OA_CostUnitIDApprovedBudget,OA_CostUnitID,OA_BudgetID,OA_AgreementsID";
        /// <summary>
        /// Set only by the second constructor. With the first it keeps the default false, so in
        /// dialog mode Init hides Choose and Close and Enter does not choose.
        /// </summary>
        bool ShowChooseButton;
        /// <summary>
        /// After Choose, the ID of the last selected row. For selected IDs 5 and 9 it ends as 9.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// On entry, the IDs that Load preselects. After Choose, the comma-separated IDs of the
        /// selected rows, for example "5,9".
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// MDIChildForm versus any other mode decides the layout, where the filter and sort come
        /// from and where they are saved, and whether Escape and Enter are handled.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Becomes true only in buttonOK_Click, so closing handlers can tell Choose apart from any
        /// other close.
        /// </summary>
        bool OKClicked = false;
        #endregion
        
        /// <summary>
        /// Shorter constructor with no preselection, filter or sort. Under C# overload rules, a
        /// call with exactly these three arguments binds here rather than to the overload with
        /// optional parameters.
        /// </summary>
        public FormCashOutlayOrders(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // The connection chosen below depends on this flag, so it is read first.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Must run before Init, which changes the controls that InitializeComponent creates.
            InitializeComponent();
            // Init failures are recorded in the database error list instead of being thrown, so
            // the form still opens; Load then shows them when ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Constructor used for selection. pFilter_String is filter XML: Init copies it to
        /// FilterXML and converts it to a WHERE clause. pSORT_String, when empty, is replaced by
        /// the saved selection sort.
        /// </summary>
        public FormCashOutlayOrders(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            // Stored in Filter only for now; Init treats it as XML and overwrites Filter with the
            // converted WHERE text.
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();
            if (Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        #endregion

        #region // ---------------------------------------------------------   INIT
        /// <summary>
        /// Sets up the layout for the show mode, enables every grid feature, picks the filter and
        /// sort, loads the data and binds it. The filter and sort must be settled before
        /// ListFillData and SetDataSourse read them.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // The MDI child only changes the current cursor. Dialog mode sets
                // Application.UseWaitCursor and pumps messages so the wait cursor appears before
                // the slow load.
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // Clears the designer minimum size so the docked child can shrink freely.
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                this.MinimizeBox = false;

                // The toolstrips are hidden in the designer; only the stand-alone window shows
                // them, side by side along the top.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // Toolstrips are placed left to right from the Action strip's right edge. With the
                // designer values (X 9, width 179, Tools width 354), Tools starts at X 188 and
                // Miscellaneous at X 542.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // The grid starts just under the Action strip; with the designer values that is Y
                // 5 + 25 = 30.
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                if (!this.ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without the buttons, the grid stretches down to the bottom edge of buttonOK.
                    // With the designer values that is 385 - 5 - 25 + 24 - 2 = 377 pixels tall.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons, the grid ends 2 pixels above them: 385 - 5 - 25 - 2 = 353
                    // pixels, so from Y 30 down to 383.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2; ;
                }
            }

            // Every grid feature is switched on in both modes; only the visible buttons and layout
            // differ.
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableDuplicate = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableAttach = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableGroup = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;
            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;

            // The MDI child restores the filter XML and sort saved by FormClosing under the key
            // form name + "/" + DBName. The WHERE text is derived from the restored XML.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                }
                this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface);
            }
            else
            {
                // Dialog mode converts the caller's filter XML. Its sort comes from a separate key
                // with no separator before the database name: form name "FormCashOutlayOrders" and
                // database "Main" give "FormCashOutlayOrders/SelectionMain".
                this.FilterXML = this.Filter;
                this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                if (this.SORT_String == "")
                    this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyDORVOTRO_Interface);
            }

            // A failed load shows the error but still binds whatever DataTable holds, so the form
            // opens with an empty or partial list.
            if (!MyCashDeskOutOrders.ListFillData(ActiveDatabase, ref DataTable, 0, this.Filter, this.SORT_String, 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);

            // The import column list and namespace must be set before SetDataSourse so the grid's
            // import and translation use them.
            this.dataTreeGridView1.ColumnNamesForImport = this.ColumnNamesForImport;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the grid the data, the source view, the form name, the filter XML, the sort,
            // the two toolstrips, the Tools menu and TaskMenuGUID in one call.
            this.dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyCashDeskOutOrders.ViewName, this.Name, MyDORVOTRO_Interface, this.FilterXML, this.SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);
            // Translation runs after binding and stores the ResourceManager used later for delete
            // errors.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
            // Shows any errors collected while loading, after the cursor has been restored.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }
        /// <summary>
        /// Re-queries with the current Filter and SORT_String through ListRefresh, which fills
        /// DataTable by reference. The grid is not rebound here; the event handlers pass DataTable
        /// back through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is released first, so the optional forced collection can reclaim it
            // before the new one is built.
            DataTable = null;
            // A full garbage collection runs only when the database setting EnableLaunchGCC is
            // exactly "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyCashDeskOutOrders.ListRefresh(ref DataTable, this.Filter, this.SORT_String);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }
        #endregion

        #region // ---------------------------------------------------------   TRANSLATE
        /// <summary>
        /// Implements VELVETRO.TranslateMDI. The form is translated and the returned
        /// ResourceManager is kept in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }
        #endregion

        #endregion

        #region // ---------------------------------------------------------   IMPORT OPERATIONS
        /// <summary>
        /// Imports rows into ImportObject one at a time, either inserting new records or updating
        /// existing ones. Returns false only when required columns are missing. When rows fail it
        /// still returns true, and the outcome of each row is recorded in the status columns added
        /// below.
        /// </summary>
        bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.CashOutLayOrder ImportObject)
        {
            // Renames translated headers to the canonical names first; the column check and every
            // cell read depend on them.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport, this.MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            int ImportedResultNumber = ImportedDataTable.Rows.Count;
            // An empty file counts as success, with no progress dialog and no status columns.
            if (ImportedResultNumber == 0)
            {
                return true;
            }

            this.MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool ImportSucceeded = true;
            int index = 0;
            // These four columns carry the result of each row; the caller and FormFormImportResult
            // read them after the import.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is marked as succeeded only when all three steps
                // below succeed.
                row["OA_ImportSucceeded"] = false;
                this.MyDORVOTRO_Interface.Progress(index);
                index++;
                // The steps short-circuit: the row is filled only after the record was created or
                // loaded, and Update runs only if filling raised no error.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) && ImportObject.Update())
                {
                    // Writes the ID back so inserted rows carry their new key, which the caller
                    // uses to reload the imported records.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The last recorded error is taken as this row's reason. Clearing the table
                    // afterwards matters because fillPropertiesFromImportRow fails whenever any
                    // error is present, so leftover errors would fail every later row.
                    int RecordIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (RecordIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(RecordIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(RecordIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(RecordIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            this.MyDORVOTRO_Interface.ProgressFinish();
            return ImportSucceeded;
        }
        /// <summary>
        /// Prepares the reused ImportObject for one row. Insert mode calls AddNew; update mode
        /// loads the record whose ID is in the row. Either way, values left over from the previous
        /// row are replaced.
        /// </summary>
        bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.CashOutLayOrder ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                // GetIntValue converts the ID text; if Get fails, the row is skipped with whatever
                // error Get recorded.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Checks the ID column and "Has entries", the only cells fillPropertiesFromImportRow reads
        /// without first checking that they exist. Stops at the first missing one, records error
        /// 51003 and returns false.
        /// </summary>
        bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.CashOutLayOrder ImportObject)
        {
            foreach (string ColumnName in new string[] { ImportObject.IDFieldName, "Has entries" })
            {
                // Only the ID and "Has entries" columns are required. All other columns are
                // optional and are filled only when present.
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnName))
                {
                    this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnName,
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region // ---------------------------------------------------------   FUNCTION

        #region // ---------------------------------------------------------   FORM FUNCTION

        /// <summary>
        /// Applies the saved form options, shows errors left from construction, focuses the inner
        /// tree grid and preselects the rows whose IDs are in SelectedIDs.
        /// </summary>
        private void FormCashDeskOutOrders_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
            // The inner grid must have focus before the selection call for the preselected cells
            // to belong to the active control.
            this.dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, MyCashDeskOutOrders.IDFieldName);
        }

        #endregion 

        #region // ---------------------------------------------------------   DATAGRIDVIEW FUNCTION
        /// <summary>
        /// Stores the new filter XML, derives the WHERE text and re-queries. Filter must be updated
        /// before RefreshGrid because RefreshGrid reads it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.FilterXML = e.FilterXML;
            this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
            this.RefreshGrid();
            // The grid takes the new table from the event args; RefreshGrid itself does not
            // rebind.
            e.pDatatable = this.DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the update form for a new record (action 0),
        /// passing on the add-child and duplicate flags.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }
        /// <summary>
        /// A refresh from the grid re-queries with the current filter and sort and returns the new
        /// table through the args.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Called once for each row being deleted. The progress bar starts only when the grid marks
        /// the first call, and AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                this.MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // The ID comes from the source table row at e.RowIndex; int.Parse throws if the cell
            // is not integer text.
            if (!MyCashDeskOutOrders.Delete(int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCashDeskOutOrders.IDFieldName].ToString()), ActiveDatabase))
            {
                // On failure the progress bar is closed and the grid is told to cancel before the
                // error is shown.
                this.MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, LocRM.BaseName);
            }
            this.MyDORVOTRO_Interface.Progress(-1);
        }
        #endregion 

        #region // ---------------------------------------------------------   BUTTON FUNCTION
        /// <summary>
        /// Collects the IDs of all selected rows into SelectedIDs, marks OKClicked and closes;
        /// FormClosing then reports the selection. With selected rows holding IDs 3, 7 and 12,
        /// SelectedIDs becomes "3,7,12" and SelectedID becomes 12.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Any preselection passed in is dropped, so only the current selection is reported.
            SelectedIDs = "";
            var selrows = this.dataTreeGridView1.GetSelectedRowIndexes();
            if (selrows != null && selrows.Length > 0)
            {
                for (int i = 0; i < selrows.Length; i++)
                {
                    // A comma goes before every ID except the first.
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    if (this.dataTreeGridView1.SourceDataTable.Rows.Count != 0)
                    {
                        // Selected indexes are row positions in SourceDataTable, not in the
                        // visible tree.
                        SelectedIDs = SelectedIDs + this.dataTreeGridView1.SourceDataTable.Rows[selrows[i]][MyCashDeskOutOrders.IDFieldName].ToString();
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[selrows[i]][MyCashDeskOutOrders.IDFieldName].ToString());
                    }
                }
            }
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Closes without setting OKClicked, so the closing event reports that nothing was chosen.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Opens FormCashOutlayOrderUpdate without blocking, with this form as owner; its result
        /// comes back through GetUpdateID. Action 0 without Duplicate opens an empty record with ID
        /// 0. An action above 0, or a duplicate, needs the current row's ID. Action 2 opens
        /// nothing.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild = false, bool Duplicate = false)
        {
            if (pUpdateAction == 2)
            {
                return;
            }
            dataTreeGridView1.GetGridViewColIndex();
            dataTreeGridView1.GetGridViewRowIndex();
            int ob_ID = 0;
            if (pUpdateAction > 0 || Duplicate)
            {
                // A current row index of -1 means no current row, so editing or duplicating does
                // nothing.
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }
                ob_ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCashDeskOutOrders.IDFieldName].ToString());
            }
            FormCashOutlayOrderUpdate FormUpdateObject = new FormCashOutlayOrderUpdate(pUpdateAction, ob_ID, ActiveDatabase, MyDORVOTRO_Interface, null);
            // Subscribing before Show ensures the result event reaches GetUpdateID.
            FormUpdateObject.GetCashOutlayOrderUpdateID += new GetCashOutlayOrderUpdateIDEventHandler(GetUpdateID);
            FormUpdateObject.Owner = this;
            FormUpdateObject.Show();
        }
        /// <summary>
        /// Runs when the update form reports back, and only when the user confirmed. A new record
        /// (action 0) first gets a row that holds only its ID. Then the row is synchronized from
        /// the view, located in the tree, the statistics are refreshed and the cursor moves to it.
        /// </summary>
        private void GetUpdateID(object selder, GetCashOutlayOrderUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                // Read before the table changes, so the cursor returns to the same column.
                int ColumnNumber = dataTreeGridView1.GetGridViewColIndex();
                DataRow NewRow;
                if (e.UpdateAction == 0)
                {
                    // The added row holds only the key; ListSynchronizeOneRecord is then called
                    // with that same ID to bring the rest of the row from the view.
                    NewRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MyCashDeskOutOrders.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    this.dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }
                MyCashDeskOutOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCashDeskOutOrders.ViewName, MyCashDeskOutOrders.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                // The tree position can differ from the source table position, so the row is
                // looked up by ID.
                int rowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, MyCashDeskOutOrders.IDFieldName, e.IDValue);

                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(ColumnNumber, rowIndex);
                dataTreeGridView1.Focus();
            }
        }
        #endregion 

        #region // ---------------------------------------------------------   CONTEXT MENU
        /// <summary>
        /// Edit and Tools menu items forward to the same grid methods as the matching toolbar
        /// buttons. The designer binds their shortcuts: Insert, F2, Ctrl+P, Ctrl+F, Ctrl+T, F10 and
        /// F5.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }
        #endregion
        #region // ---------------------------------------------------------   TOOLSTRIP MENU
        /// <summary>
        /// Toolbar buttons call the same grid methods as the menu items above.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }
        /// <summary>
        /// The import file chosen in the grid's dialog is processed in
        /// dataTreeGridView1_ImporFormOKClick.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        #endregion

        #region //---------------------------------------------------------   Event dataTreeGridView1
        /// <summary>
        /// Reads the chosen file into a table, imports its rows, then reloads the affected records
        /// from the database. It then synchronizes them into the grid, shows a result window and
        /// moves to the first imported record.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            DataTable ImportedResultsDataTable = new DataTable();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            OA_BusinessObject.CashOutLayOrder ImportObject = new OA_BusinessObject.CashOutLayOrder();
            bool ImportSuccess = true;
            bool ListImportDataSuccess = true;

            // The file type and path come from the grid's import dialog; when reading fails,
            // ListImportData is skipped.
            ImportSuccess = MyImportData.ImportDataTable(this.MyDORVOTRO_Interface, ref ImportedResultsDataTable, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName, "");
            if (ImportSuccess)
            {
                ListImportDataSuccess = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = System.Windows.Forms.Cursors.Default;
            if (!ImportSuccess)
            {
                // A read failure is reported from ImportData's own error description, not from the
                // database error list.
                MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            // This is false only when required columns were missing; failures of single rows
            // appear in the result window instead.
            if (!ListImportDataSuccess)
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            // The IN list is built by ConcatenateIDs from the results table, with the
            // OA_ImportSucceeded column passed along, so only records written by this import are
            // reloaded.
            DataTable ImportedSourceDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0") + ")");
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedSourceDataTable, ref this.dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result window receives the results table with its four status columns and
                // the import mode, so each row's error can be shown.
                FormFormImportResult os = new FormFormImportResult(ImportedResultsDataTable, MyDORVOTRO_Interface, this.dataTreeGridView1, MyCashDeskOutOrders.IDFieldName, e.InsertImportedRecords, this.ColumnNamesForImport, "");
                os.Owner = MyVELVETRO_Tools.GetParentForm(this);
                os.Show();
                // If no record came back, Rows[0] throws, and the empty catch leaves the current
                // row where it was.
                try
                {
                    this.dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1,
                        ImportObject.IDFieldName, ImportedSourceDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true);
                }
                catch { }
            }
        }

        #endregion

        #region //---------------------------------------------------------   Event Form
        /// <summary>
        /// KeyPreview is on, so this handler sees keys before the grid does. The MDI child ignores
        /// them. Escape closes, and Enter chooses only when the Choose button is shown; both apply
        /// only when DetectFocusOnFormControll agrees.
        /// </summary>
        private void FormCashDeskOutOrders_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.buttonOK_Click(null, null);
            }
        }
        #endregion

        #region //---------------------------------------------------------   Event dataTreeGridView1
        /// <summary>
        /// Only stores the sort, which later refreshes and FormClosing use; this handler does not
        /// re-query.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            this.SORT_String = e.SortResult;
        }
        /// <summary>
        /// A style is written only when the grid reports it as new; FormClosing saves the style
        /// again in any case.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                this.dataTreeGridView1.SaveGridStyle();
            }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Reacts to a value returned by one of the grid's additional buttons. "-1" asks for a full
        /// refresh. Any other value is a comma-separated ID list whose records are reloaded and
        /// synchronized into the grid one by one.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    // The grid work goes through Invoke so it runs on the thread that owns the
                    // grid.
                    this.dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        this.dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }

            OA_BusinessObject.CashOutLayOrder ForSyncronization = new OA_BusinessObject.CashOutLayOrder();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Builds a filter such as "<ID field> IN (12,15)" from the returned value and loads
            // just those records into a temporary table.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")");
            // Stops when ShowErrorMessage reports true, leaving the grid untouched after a failed
            // load.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
                return;

            var ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
                return;

            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    // The grid's own source table is passed by reference, so each synchronized
                    // record changes the grid's data directly.
                    System.Data.DataTable DataK = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DataK, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    this.dataTreeGridView1.Refresh();
                });
            }
        }

        /// <summary>
        /// Saves the view state, then raises GetCashDeskOutOrdersID. The MDI child stores both the
        /// filter XML and the sort under the form/DBName key. Dialog mode stores only the sort,
        /// under the Selection key that Init reads. FormClosed disposes the grid later, so the
        /// style is saved while the grid still exists.
        /// </summary>
        private void FormCashDeskOutOrders_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, this.MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, this.MyDORVOTRO_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, this.MyDORVOTRO_Interface);
            this.dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);
            OnGetCashDeskOutOrdersID(new GetCashDeskOutOrdersIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Cancels editing inside the grid and opens the update form for the current row (action
        /// 1).
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1);
        }

        /// <summary>
        /// The toolbar button, the menu item and the grid's BeforeCopy event all use one copy
        /// routine.
        /// </summary>
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }
        /// <summary>
        /// The toolbar button, the menu item and the grid's BeforePaste event all use one paste
        /// routine.
        /// </summary>
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }
        /// <summary>
        /// Copies the selected orders as full records. Their IDs are turned into an IN filter,
        /// reloaded with the current sort and put on the clipboard as a DataSet. The format name
        /// "System.Data.DataSet" is the full type name, which is what PasteFromClipboard's
        /// type-based lookup asks for.
        /// </summary>
        void CopyToClipboard()
        {
            System.Data.DataTable COD_TMP = new System.Data.DataTable();
            COD_TMP = this.dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.CashOutLayOrder CSO = new OA_BusinessObject.CashOutLayOrder();

            string tmp_Filter = this.Filter;
            // Reloads rather than copying the grid rows, so the clipboard carries every column
            // ListFillData returns.
            tmp_Filter = CSO.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(COD_TMP, CSO.IDFieldName) + ")";

            System.Data.DataTable CashOutOrders_TMP = new System.Data.DataTable();
            if (!CSO.ListFillData(ActiveDatabase, ref CashOutOrders_TMP, 0, tmp_Filter, this.SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }
            // The loaded table is copied into a new DataSet, and that DataSet is what goes on the
            // clipboard.
            System.Data.DataSet ds = new DataSet() { Tables = { CashOutOrders_TMP.Copy() } };
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", ds));
        }
        /// <summary>
        /// Takes a DataSet from the clipboard and pastes its first table as new records. A null
        /// clipboard object is replaced by an empty DataObject so the check below still works, and
        /// any other clipboard content is ignored.
        /// </summary>
        void PasteFromClipboard()
        {

            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();

            System.Data.DataSet ds;
            if (iData.GetDataPresent(typeof(System.Data.DataSet)))
            {
                ds = (System.Data.DataSet)iData.GetData(typeof(System.Data.DataSet));
            }
            else
            {
                return;
            }
            System.Data.DataTable PasteDataTable = ds.Tables[0];

            ListPasteData(ActiveDatabase, PasteDataTable);
        }

        /// <summary>
        /// Reset to true at the start of each paste. The first row whose object does not reflect
        /// information in entries asks the question, then this becomes false, so the rest of the
        /// paste reuses that answer.
        /// </summary>
        bool FistrQuesTionInPaste = true;
        /// <summary>
        /// ListPasteData sets this back to false after its loop, so the answer given in one paste
        /// applies to the rest of that paste only.
        /// </summary>
        bool CreateEntriesInCasePaste = false;

        /// <summary>
        /// Inserts every pasted row as a new record (insert mode true) and fills it in paste mode
        /// (IsImport false). Each row that saves is appended to the grid and synchronized from the
        /// view. Errors are collected per row and shown together at the end.
        /// </summary>
        void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int PastedResultNumber = PastedDataTable.Rows.Count;
            if (PastedResultNumber == 0)
            {
                return;
            }

            this.MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
            int index = 0;
            OA_BusinessObject.CashOutLayOrder PasteObject = new OA_BusinessObject.CashOutLayOrder();

            int ColumnNumber = this.dataTreeGridView1.CurrentColumnIndex;
            // The count before pasting is the index of the first appended row. If the grid held 10
            // rows, the cursor later goes to row 10, the first pasted record.
            int RowNumber = this.dataTreeGridView1.SourceDataTable.Rows.Count;

            this.FistrQuesTionInPaste = true;
            // Clone copies only the schema, giving an empty table of the same shape to gather
            // errors in.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                this.MyDORVOTRO_Interface.Progress(index);
                index++;
                // Errors from the previous row are moved aside and the live table is cleared. The
                // ErrorsCount check in fillPropertiesFromImportRow then sees only the current
                // row's errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // Unlike import, a failed paste row leaves no mark in any status column; its
                // errors surface only in the message at the end.
                if (DetectCodeAndParent(row, true, PasteObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, row, PasteObject, false) && PasteObject.Update())
                    {
                        DataRow InsertRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                        InsertRow[PasteObject.IDFieldName] = PasteObject.ID;
                        this.dataTreeGridView1.SourceDataTable.Rows.Add(InsertRow);
                        PasteObject.ListSynchronizeOneRecord(ActiveDatabase, this.dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                    }
                }
            }
            this.dataTreeGridView1.RefreshStatistics();
            this.dataTreeGridView1.SetCurrentCell(ColumnNumber, RowNumber);
            CreateEntriesInCasePaste = false;
            this.MyDORVOTRO_Interface.ProgressFinish();
            // The last row's errors are collected too, then everything is put back into the live
            // error table so a single ShowErrorMessage shows all of them.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
        }

        /// <summary>
        /// Copies the cells present in the row into ImportObject and returns false if the database
        /// error list is not empty afterwards. Import mode also sets Status and Memorial and sets
        /// entries from "Has entries". Paste mode creates entries when the object reflects
        /// information in entries or the user agreed.
        /// </summary>
        bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, OA_BusinessObject.CashOutLayOrder ImportObject, bool IsImport = true)
        {
            // The ID cell must not be empty, even for inserts; the error message numbers rows from
            // 1, so the first row is reported as [1].
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            DateTime DocDate;
            // These IDs are cleared before the text fields are set, so a row never keeps IDs left
            // by AddNew, by Get or by an earlier row.
            ImportObject.ReceiverID = 0;
            ImportObject.OA_CashflowCategoriesID = 0;
            ImportObject.OA_CurrenciesID = 0;
            ImportObject.CashAccountInRegisterCurrencyID = 0;
            ImportObject.CashAccountInOtherCurrencyID = 0;

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Date"))
            {
                // An unparsable date records an error but filling continues; the final ErrorsCount
                // check then fails the row. Without a Date column, the date left by AddNew or Get
                // stays.
                if (DateTime.TryParse(row["Date"].ToString(), out DocDate))
                    ImportObject.DocumentDate = DocDate;
                else
                    ActiveDatabase.ErrorAdd(0, "", "Date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                     "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
            }

            // Optional columns are copied only when present; a missing column keeps the value from
            // AddNew or Get.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document number"))
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver"))
                ImportObject.Receiver = row["Receiver"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Amount"))
                ImportObject.Amount = MyDORVOTRO_Tools.GetDoubleValue(row["Amount"].ToString().Trim(), 8);
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Appendix"))
                ImportObject.Appendix = row["Appendix"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Purpose code"))
                ImportObject.PurposeCode = row["Purpose code"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Corresponding account"))
                ImportObject.CorrAccount = row["Corresponding account"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document"))
                ImportObject.Document = row["Document"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Date and place"))
                ImportObject.DateAndPlace = row["Date and place"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Base"))
                ImportObject.Base = row["Base"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Analytical code"))
                ImportObject.CashflowCategories = row["Analytical code"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Currency"))
                ImportObject.Currency = row["Currency"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Cost centre"))
                ImportObject.CostCentreName = row["Cost centre"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Transaction receiver cash account in register currency"))
                ImportObject.CashAccountInRegisterCurrency = row["Transaction receiver cash account in register currency"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Transaction receiver cash account in other currency"))
                ImportObject.CashAccountInOtherCurrency = row["Transaction receiver cash account in other currency"].ToString().Trim();
            // Link IDs are converted from cell text with GetIntValue.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_ManagerialEntriesIDCommitment"))
                ImportObject.OA_ManagerialEntriesIDCommitment = MyDORVOTRO_Tools.GetIntValue(row["OA_ManagerialEntriesIDCommitment"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_CostUnitIDApprovedBudget"))
                ImportObject.OA_CostUnitIDApprovedBudget = MyDORVOTRO_Tools.GetIntValue(row["OA_CostUnitIDApprovedBudget"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_CostUnitID"))
                ImportObject.OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(row["OA_CostUnitID"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_BudgetID"))
                ImportObject.OA_BudgetID = MyDORVOTRO_Tools.GetIntValue(row["OA_BudgetID"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_AgreementsID"))
                ImportObject.OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(row["OA_AgreementsID"].ToString());

            // Read without checking that the column exists. Import guarantees it through
            // CheckImportDataTableColumns; paste relies on the copied table containing it.
            bool HasEntries = MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());

            if (IsImport)
            {
                if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Status"))
                    ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString());
                // Import makes the entries match the file: they are created when "Has entries" is
                // true and cleared otherwise.
                if (HasEntries)
                {
                    ImportObject.CreateTransactionEntries();
                }
                else
                {
                    ImportObject.ClearTransactionEntries();
                }

                if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Memorial"))
                    ImportObject.Memorial = MyDORVOTRO_Tools.GetIntValue(row["Memorial"].ToString());
            }
            else
            {
                if (!ImportObject.ReflectInformationInEntries)
                {
                    if (FistrQuesTionInPaste)
                    {
                        // If "do not show" was saved earlier, the stored "always create" answer
                        // decides. Otherwise the question dialog is shown, and OK switches entry
                        // creation on for the rest of this paste.
                        bool DoNotShowThisMessage = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormCashOutlayOrderUpdate-CreateEntries", "False", MyDORVOTRO_Interface));
                        if (!DoNotShowThisMessage)
                        {
                            FormManagerialEntryQuestion MyFormConfirm = new FormManagerialEntryQuestion("FormCashOutlayOrderUpdate", ActiveDatabase, MyDORVOTRO_Interface, false);
                            DialogResult ConfirmButtonClicked = MyFormConfirm.ShowDialog();
                            if (ConfirmButtonClicked == DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else
                        {
                            CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormCashOutlayOrderUpdate-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface));
                        }
                    }
                    // Set even when no dialog was needed, so at most one question is asked per
                    // paste.
                    this.FistrQuesTionInPaste = false;
                }

                if (ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste)
                {
                    ImportObject.CreateTransactionEntries();
                }
            }
            // Any error in the list fails the row, including errors left by earlier steps, which
            // is why both callers clear the table between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;
            return true;
        }

        #endregion

        #region // ---------------------------------------------------------   Event dataTreeGridView1
        /// <summary>
        /// Duplicate from the toolbar and the menu both go through the grid's DuplicateRecord.
        /// </summary>
        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DuplicateRecord();
        }
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DuplicateRecord();
        }
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }
        /// <summary>
        /// Nothing to do here; each row is deleted in BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }
        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened for the first row.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            this.MyDORVOTRO_Interface.ProgressFinish();
        }

        #region // ---------------------------------------------------------   ATTACH
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        /// <summary>
        /// Opens the binary documents dialog for the current order and waits until it closes.
        /// Afterwards the row is synchronized again from the view. Nothing happens when there is no
        /// current row.
        /// </summary>
        private void ShowAttach()
        {
            int ob_ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            // int.Parse throws if the ID cell is not integer text.
            ob_ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCashDeskOutOrders.IDFieldName].ToString());
            FormBinaryDocuments FSB = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ob_ID);
            FSB.ShowDialog();
            MyCashDeskOutOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCashDeskOutOrders.ViewName, MyCashDeskOutOrders.IDFieldName, ob_ID);
        }
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        #endregion

        #region // ---------------------------------------------------------   GROUP
        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormGroup();
        }
        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormGroup();
        }
        #endregion

        #region // ---------------------------------------------------------   OPEN RECORD LOG
        /// <summary>
        /// Replaces the grid's own log view. The record ID is read from the OA_TransactionsID
        /// column; with no row (index below 0) it stays 0. The log window is modeless and owned by
        /// the parent form, and restore requests go to EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int RecordID = 0;
            if (e.RowIndex >= 0)
            {
                RecordID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            VELVETRO.FormRecordLog frm = new VELVETRO.FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", RecordID, true);
            frm.BeforeFormRestoreLog += new VELVETRO.BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            frm.Owner = MyVELVETRO_Tools.GetParentForm(this);
            frm.Show();
        }
        /// <summary>
        /// Restores the selected log entries through JaldaDorTools; GetRestoredRecord receives each
        /// restored ID.
        /// </summary>
        void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "CashOutLayOrder");
        }
        /// <summary>
        /// Adds a row for the restored ID, synchronizes it from the view and moves the cursor to
        /// it, as GetUpdateID does for a new record.
        /// </summary>
        void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int ColumnNumber = dataTreeGridView1.GetGridViewColIndex();
            DataRow NewRow = this.dataTreeGridView1.SourceDataTable.NewRow();
            NewRow[MyCashDeskOutOrders.IDFieldName] = e.IDValue;
            this.dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
            MyCashDeskOutOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCashDeskOutOrders.ViewName, MyCashDeskOutOrders.IDFieldName, e.IDValue);
            int rowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, MyCashDeskOutOrders.IDFieldName, e.IDValue.ToString());

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(ColumnNumber, rowIndex);
            dataTreeGridView1.Focus();
        }
        #endregion

        #region // ---------------------------------------------------------   FORM CLOSED
        /// <summary>
        /// Runs after FormClosing has saved the settings. It releases the table, disposes the
        /// helpers, the business object and the grid, and forces a collection only when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void FormCashOutlayOrders_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            this.MyDORVOTRO_Tools.Dispose();
            this.MyCashDeskOutOrders.Dispose();
            this.dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
        #endregion

        #endregion

        #endregion // ---------------------------------------------------------   GENERAL FUNCTION

        #region // ---------------------------------------------------------   EXIST FORM PROPERTY
        /// <summary>
        /// Passed to SetDataSourse together with the data.
        /// </summary>
        string TaskMenuGUID = "2b0e3ccd-c66b-44a1-8217-8c4caa0ca49f";
        /// <summary>
        /// Filter as XML; the filter events and Init set it, and the MDI child saves it on close.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// Current ORDER text, used by every query and saved on close.
        /// </summary>
        string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML through GetWHERE_From_FilterXML; RefreshGrid and Init
        /// pass it to the business object.
        /// </summary>
        string Filter = "";
        #endregion
    }
}
