using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceTools;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormSupplyOperations : Form, TranslateMDI
    {
        /// <summary>
        /// Set only while the import form is open from the toolbar or menu; while it is true,
        /// fillPropertiesFromImportRow also copies the RS_ identifiers, RS numbers and Status,
        /// which a paste never copies.
        /// </summary>
        private Boolean IsExportImport;
        /// <summary>
        /// Database name, part of every settings key this form reads and writes, so each database
        /// keeps its own filter and sort.
        /// </summary>
        private String DBName;
        /// <summary>
        /// Shared database object: connections, the error table that import and paste read and
        /// clear, and the ErrorAdd target for failures caught in the constructors.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Filled by TranslateMDIForm; the VAT type loop in Init needs it, so translation must run
        /// first. Delete errors also use its BaseName.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Chooses which of the two connections below the constructors copy from ActiveDatabase;
        /// the other stays null.
        /// </summary>
        private Boolean isDBCompactEdition;
        /// <summary>
        /// Passed to every settings, translation, progress and message call in this form.
        /// </summary>
        DORVOTRO_Interface MyDORVOTRO_Interface;
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        //Form parameters   
        private Boolean ShowChooseButton;
        /// <summary>
        /// Decides the layout in Init, the settings keys, and whether KeyDown handles Escape and
        /// Enter; MDIChildForm is the only value the code tests.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Set by buttonOK_Click to the ID of the last selected row; stays 0 if Choose never
        /// succeeds.
        /// </summary>
        public int SelectedID = 0;

        /// <summary>
        /// Identifier passed to SetDataSourse together with the tool strips and menu; its value is
        /// used as given.
        /// </summary>
        private string TaskMenuGUID = "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6";
        /// <summary>
        /// Two comma-separated header lists, the first for the document table and the second for
        /// the items table. Their count, 2, is the number of tables CheckImportDataSetColumns
        /// demands, and the same lists drive column back-translation on import and column naming on
        /// export.
        /// </summary>
        private string[] ColumnNamesForImport = {"OA_TransactionsID,Document date,Due date,Supplier,Supplier address,Comment,Document number,Buyer code,Cost centre,Parent account for a buyer,Expense account for item write off,Payable VAT account,Payable excise account,Receiver code,Receiver address,Incomes account for supply,Incomes account for zero VAT supply,Incomes account for untaxed supply,Expense account for free supply,Has entries,RS_Waybill_ID,RS_VAT_ID,RS_TaxDocument_ID,RS Waybill number,RS VAT number,RS Tax document number,Is rate fixed,Currency,Rate,Price type,Status" , 
                                     "OA_TransactionsID,OA_ManagerialEntriesID,OA_ItemsID,Unit,Amount,Excise,ExciseRate,Quantity,VAT,VATRate,Quantity in register unit,Cost centre,Item write-off expense account,Comment,Cost unit" };
        /// <summary>
        /// Filter as XML, the form the grid and the CurrentFilter setting keep; Filter below is the
        /// WHERE text derived from it with GetWHERE_From_FilterXML.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text passed to ListFillData and ListRefresh; updated only by AfterConstructSort and
        /// saved under CurrentSort on closing.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE condition for the list. In selection mode the constructor argument arrives here as
        /// filter XML and Init converts it in place.
        /// </summary>
        private string Filter = "";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Business object used for listing, deleting and row synchronisation of the grid; import,
        /// paste, export and copy create their own instances.
        /// </summary>
        SupplyOperation MySupplyOperation = new SupplyOperation();
        /// <summary>
        /// Grid source. RefreshGrid replaces it, and the refresh and filter handlers hand the new
        /// object back to the grid through e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Comma-separated IDs. On entry, the rows to highlight at Load; after Choose, the chosen
        /// rows; always sent out by the closing event.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Translated names for VAT type values -1 to 2, stored at indexes 0 to 3 and read by
        /// CellFormatting.
        /// </summary>
        string[] VATTypes = new string[4];
        /// <summary>
        /// True only after a successful Choose; reported with SelectedIDs when the form closes, so
        /// a listener can tell Choose from Close or Escape.
        /// </summary>
        Boolean OKClicked;
        /// <summary>
        /// True until the first document without ReflectInformationInEntries in a paste has settled
        /// the entries question; ListPasteData sets it true at the start of each paste.
        /// </summary>
        Boolean FistrQuesTionInPaste;
        // default value, this variable will change
        Boolean CreateEntriesInCasePaste = false;

        /// <summary>
        /// Raised from FormClosing on every close, carrying SelectedIDs and OKClicked.
        /// </summary>
        public event GetSupplyOperationsIDEventHandler GetSupplyOperationsID;

        /// <summary>
        /// Raises the event only when a listener is attached; with none, nothing happens.
        /// </summary>
        protected virtual void OnGetSupplyOperationsID(GetSupplyOperationsIDEventArgs e)
        {
            if (GetSupplyOperationsID != null) { GetSupplyOperationsID(this, e); }
        }

        #region Form constructors
        /// <summary>
        /// Short constructor: no preselected IDs, filter or sort, and ShowChooseButton keeps its
        /// default false, so outside MDI mode Init hides Choose and Close and stretches the grid
        /// over their row.
        /// </summary>
        public FormSupplyOperations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only one connection is kept, depending on the database edition.
            if (isDBCompactEdition) { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else { DBConnection = pActiveDatabase.DBConnection; }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // InitializeComponent must come before Init, which reads and moves the designer
            // controls.
            InitializeComponent();
            // A failure in Init is not thrown to the caller; it is added to ActiveDatabase's error
            // list, and Load shows it because ErrorsCount is then above zero.
            try { Init(); }
            catch (Exception e) { ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0); }
        }
        #endregion

        #region Form constructors
        /// <summary>
        /// Full constructor used for selection: pSelectedIDs are rows to highlight, pFilter_String
        /// is filter XML that Init converts to WHERE text, and an empty pSORT_String lets Init fall
        /// back to the saved selection sort.
        /// </summary>
        public FormSupplyOperations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface
                                   , string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", Boolean pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition) { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else { DBConnection = pActiveDatabase.DBConnection; }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            if (Owner == null) { ShowInTaskbar = true; }
            else { ShowInTaskbar = false; } 
            try { Init(); }
            catch (Exception e) { ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0); }
        }

        /// <summary>
        /// Lays out the form by mode, enables the grid features, restores or derives filter and
        /// sort, loads the list and builds the grid over it.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI branch: designer sizes do not apply, the buttons hide and the grid fills the
                // child window; the tool strips keep their designer Visible false.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;                
            }
            else
            {
                // Wait cursor for the whole application, with DoEvents so it is painted before the
                // slow load; it is cleared near the end of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // AutoSize off keeps the strips at their designer widths so the chained locations
                // below hold: with designer values the tools strip lands at x=179 and the
                // miscellaneous strip at 179+354=533.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // The grid starts right under the action strip, at y = 0 + 25 = 25 with designer
                // values.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons the grid also takes the button row: 389 - 0 - 25 + 24 - 2 =
                    // 386 with designer values.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With buttons the grid stops 2 pixels above them: 389 - 0 - 25 - 2 = 362 with
                    // designer values.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // Set dataTreeGridView1 properties
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;            
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableGroup = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // MDI mode ignores the filter and sort arguments and restores both from settings
                // keyed by form name and database, e.g. "FormSupplyOperations/Acc" for a database
                // named Acc.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML); }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            // Open from menu (or from list to select by X)
            else
            {
                // Selection mode: the Filter argument holds XML; it is kept as FilterXML for the
                // grid and Filter is replaced by its WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") 
                {
                    // The saved selection sort is used only when none was passed; its key has no
                    // slash before the database name, e.g. "FormSupplyOperations/SelectionAcc",
                    // and FormClosing writes to the same key.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }

            // Loads the list into DataTable by ref; the literal 0 and false are passed as they
            // are.
            if (!MySupplyOperation.ListFillData(ActiveDatabase, ref DataTable
                                                      , 0, Filter, SORT_String, false))
            {
                // A load failure is shown at once, but Init still goes on to build the grid over
                // whatever DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            // Translation of grid texts looks up resources by this namespace.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Build grid
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MySupplyOperation.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String
                                    , toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Must run before the VAT loop, since it sets LocRM.
            TranslateMDIForm();

            // OWNER VARIANTS
            for (int i = 0; i < 4; i++)
            {
                // Index i holds the translated name of enum value i-1: i=0 gives value -1 and i=3
                // gives value 2, matching CellFormatting's VATTypes[value + 1].
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i-1)).ToString(), LocRM);
            }

            // Undoes whichever wait cursor the mode set at the top of Init.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Cursor.Current = Cursors.Default;
            else { Application.UseWaitCursor = false; }

            // Shows any errors logged during the rest of Init, such as from building or
            // translating the grid.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        #endregion

        #region Refresh grid
        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String. Callers must hand DataTable
        /// back to the grid afterwards, as the refresh and filter handlers do through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            // free datatable memory. Auto garbage collector doesn't clear memory
            DataTable = null;
            // The forced collection runs only when the database setting is exactly "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }

            // ListRefresh fills the nulled DataTable through ref.
            MySupplyOperation.ListRefresh(ref DataTable, Filter, SORT_String, false);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        #endregion

        /// <summary>
        /// Translates the form's texts and keeps the returned resource manager in LocRM for later
        /// string lookups.
        /// </summary>
        public void TranslateMDIForm() { LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null); }

        #region Form events
        private void FormSupplyOperations_Load(object sender, EventArgs e)
        {
            // Restores form options that FormClosing saved.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            // Errors logged during construction, including a caught Init failure, surface here.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();// this is for use up, down, page up, page down on grid when form is shown
            // Highlights the rows whose IDs are in SelectedIDs, so a selection window opens on the
            // records chosen before.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MySupplyOperation.IDFieldName);
        }
        #endregion

        #region Form events
        /// <summary>
        /// Saves filter and sort under the keys Init read, then grid style and form options, then
        /// reports the selection. In selection mode only the sort is saved, so a passed filter is
        /// not kept.
        /// </summary>
        private void FormSupplyOperations_FormClosing(object sender, FormClosingEventArgs e)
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

            // Runs on every close, so listeners get OKClicked false after Close or Escape, with
            // SelectedIDs still holding what was passed in.
            OnGetSupplyOperationsID(new GetSupplyOperationsIDEventArgs(SelectedIDs, OKClicked));
        }
        #endregion

        #region DataTreeGridView events
        /// <summary>
        /// The grid built a new filter: keep its XML, derive the WHERE text, reload, and give the
        /// new table to the grid.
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
        /// Cancels the grid's own insert and opens the update form instead with action 0; a
        /// duplicate also uses action 0 but passes the current row's ID.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            this.CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// The grid asks for fresh data; it is reloaded from the database with the current filter
        /// and sort.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs per row being deleted; progress starts only on the call flagged IsProgressStart,
        /// sized to all rows to delete, and AfterEndDelete finishes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart) { MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, ""); }

            // Deletes by the row's ID taken from SourceDataTable; on failure the progress is
            // closed, the grid is told to cancel, and the error is shown.
            if (!MySupplyOperation.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MySupplyOperation.IDFieldName].ToString())
                                           , ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // Advances the delete progress for this row, also after a failed delete.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels in-grid editing; the current row opens in the update form with action 1.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            this.CallFormUpdate(1, false, false);
        }
        #endregion

        #region Buttons events
        /// <summary>
        /// Collects the IDs of the selected rows; with none selected it signals the grid and keeps
        /// the form open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Reset first, so a Choose with nothing selected leaves it empty.
            SelectedIDs = "";
            int[] result;
            result = dataTreeGridView1.GetSelectedRowIndexes();
            if (result != null) { if (result != null && result.Length > 0)
            {
                // Builds a comma list in selection order, e.g. rows with IDs 12 and 15 give
                // "12,15", and SelectedID ends as 15.
                for (int i = 0; i < result.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[result[i]][MySupplyOperation.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[result[i]][MySupplyOperation.IDFieldName].ToString());
                    
                }
            } }

            // Empty selection: AlarmIsReaqired signals the grid, and the form stays open with
            // OKClicked still false.
            if (result == null || result.Length == 0)
            {
                this.dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Set before Close so FormClosing reports the selection as chosen; DialogResult OK
            // also serves callers that used ShowDialog.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region FormUpdateSupplyCall
        /// <summary>
        /// Opens FormSupplyOperationUpdate modeless with this form as owner; its result arrives
        /// later through GetUpdateID. pUpdateAction is 0 to insert or duplicate and 1 to update.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, Boolean AddChild, Boolean Duplicate)
        {
            // Action 2 opens nothing; the callers shown pass only 0 or 1.
            if (pUpdateAction == 2) { return; }
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int EditID = 0;

            if (pUpdateAction > 0 ||Duplicate)
            {
                // Update and duplicate need a source row; without a current row nothing opens.
                if (dataTreeGridView1.CurrentRowIndex == -1) { return; }
                EditID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MySupplyOperation.IDFieldName].ToString());
            }

            FormSupplyOperationUpdate MyFormSupplyOperationUpdate = new FormSupplyOperationUpdate(pUpdateAction, EditID, ActiveDatabase, MyDORVOTRO_Interface, null, 0, 0);
            // Subscribed before Show so the reply from the update form is not missed.
            MyFormSupplyOperationUpdate.GetSupplyOperationUpdateID += new GetSupplyOperationUpdateIDEventHandler(GetUpdateID);
            MyFormSupplyOperationUpdate.Owner = this;
            // Modeless, so this list stays usable while the update form is open.
            MyFormSupplyOperationUpdate.Show();
        }

        /// <summary>
        /// Reply from the update form. An insert adds a row holding only the new ID and
        /// ListSynchronizeOneRecord fills it from the view; an update just re-reads its existing
        /// row. The cursor then moves to that row in the previous column.
        /// </summary>
        private void GetUpdateID(object selder, GetSupplyOperationUpdateIDEventArgs e)
        {
            // Nothing changes when the update form closed without OK.
            if (e.OKClicked)
            {
                int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
                DataRow NewRow;
                if (e.UpdateAction == 0)
                {
                    NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MySupplyOperation.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }

                MySupplyOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySupplyOperation.ViewName
                                                                   , MySupplyOperation.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                
                // Finds the grid row for the ID, searching from row 0.
                int Index = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MySupplyOperation.IDFieldName
                        , e.IDValue, 0, false, false);

                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(ColumnIndex, Index);
                dataTreeGridView1.Focus();
            }
        }

        #endregion

        #region MenuToolbarEvents
        /// <summary>
        /// The menu and toolbar handlers below only forward to grid methods; the grid's Before and
        /// After events handled in this form do the supply-operation work.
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
            this.dataTreeGridView1.RefreshGrid();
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

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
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
            this.dataTreeGridView1.RefreshGrid();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        #endregion        

        #region Import Functions
        /// <summary>
        /// The flag is true only during the import form call, so fillPropertiesFromImportRow copies
        /// the RS_ and Status fields only for imports completed inside it.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        /// <summary>
        /// Reads the chosen file into a DataSet, saves each document, then loads the saved
        /// documents, merges them into the grid and shows a per-row result form. A file read
        /// failure and a failed column check each end with an error message and no grid change.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedDataSet = new DataSet();
            VELVETRO.ImportData ImportData = new VELVETRO.ImportData();
            SupplyOperation ImportObject = new SupplyOperation();
            Boolean BooleanResult = true;
            Boolean ResultList = true;
            // File type and path come from the grid's import form.
            BooleanResult = ImportData.ImportDataSet(MyDORVOTRO_Interface, ref ImportedDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);

            if (BooleanResult)
            {
                ResultList = ListImportData(ActiveDatabase, ImportedDataSet, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;
            if (!BooleanResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", ImportData.ErrorDescription,
                                                  MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            // show Data
            if (!ResultList)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Reloads the documents by an IN list of IDs gathered from table 0 with its
            // OA_ImportSucceeded column, so the grid shows them as the view returns them.
            DataTable TMPDataTable = ImportObject.GetDataTable(ActiveDatabase, 0
                   , ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

            // show imported results
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMPDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result form lists the imported rows with the status columns ListImportData
                // added.
                FormFormImportResult MyImportResultForm = new FormFormImportResult(ImportedDataSet, MyDORVOTRO_Interface, dataTreeGridView1, MySupplyOperation.IDFieldName
                                              , e.InsertImportedRecords, ColumnNamesForImport, "");
                MyImportResultForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyImportResultForm.Show();
                // Move cursor to the first row, loaded from file
                try { dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1
                                                                                                   , ImportObject.IDFieldName, TMPDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false); }
                catch { }
            }
        }

        /// <summary>
        /// Saves each document row of the imported set and marks it in four status columns. It
        /// returns false when the column check fails; per-row failures are written into the row
        /// instead, and zero rows return true before the columns are added.
        /// </summary>
        private Boolean ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, Boolean InsertImportedRecords, SupplyOperation ImportObject
                                      )
        {
            // translate or back translate columns
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            // Headers in the file may be translated; back-translation renames them to the names in
            // ColumnNamesForImport, and the items table is renamed only when present.
            if (ImportedDataSet.Tables.Count > 1)
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            // Runs after back-translation, since it looks for the untranslated OA_TransactionsID.
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords)) { return false; }
            int rowsCount = ImportedDataSet.Tables[0].Rows.Count;
            // An empty file counts as success, with nothing saved and no progress shown.
            if (rowsCount == 0) { return true; }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            Boolean BooleanResult = true;
            int rowIndex = 0;

            // Status columns are added only after validation and after the zero-row exit.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(String));

            // each ID on main table
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                // Starts as failed; set true only after Update succeeds.
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(rowIndex);
                rowIndex++;
                // Short-circuit order: a failed AddNew or Get skips filling and saving, and a
                // failed fill skips Update.
                if (this.DetectCodeAndParent(row, InsertImportedRecords, ImportObject)
                     && this.fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject
                     , InsertImportedRecords, true)
                     && ImportObject.Update())
                {
                    // Replaces the file's key with the saved ID, which the follow-up IN query
                    // relies on.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the latest error is copied into the row; clearing the table afterwards
                    // keeps this row's errors from failing the next row, because
                    // fillPropertiesFromImportRow returns false whenever the error table is not
                    // empty.
                    int LastErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return BooleanResult;
        }

        /// <summary>
        /// Prepares ImportObject: a new empty document for inserts, or the stored document whose ID
        /// is in the row for updates. Returns false when either call fails.
        /// </summary>
        private Boolean DetectCodeAndParent(DataRow row, Boolean InsertImportedRecords, SupplyOperation ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) { return false; }
            }
            else
            {
                // The ID text goes through GetIntValue before Get.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)) { return false; }
            }

            return true;
        }

        /// <summary>
        /// The file must hold exactly as many tables as ColumnNamesForImport has entries, two; e.g.
        /// a one-table file logs "[1] ... [2]" and stops the import.
        /// </summary>
        private Boolean CheckImportDataSetColumns(DataSet ImportedResultsDataSet, Boolean InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count.ToString() + "]. <T>Must be</T> [" + ColumnNamesForImport.Length.ToString() + "].", MyDORVOTRO_Interface.GetInterfaceErrorDescription(1)
                    , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // Then each table is checked in turn, stopping at the first failure.
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport)) { return false; }
            }

            return true;
        }

        /// <summary>
        /// A table passes when it has an OA_TransactionsID column, which links item rows to their
        /// document; otherwise error 51003 is logged and the import stops.
        /// </summary>
        private Boolean CheckImportDataTableColumns(DataTable ImportedResultsDataTable, Boolean InsertImportedRecords, int pTableNumber, String[] ColumnNamesForImport)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_TransactionsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_TransactionsID", ""
                        , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// KeyPreview is set in the designer, so these keys reach the form before the grid. MDI
        /// children ignore them.
        /// </summary>
        private void FormSupplyOperations_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            // Escape closes only when the helper confirms focus is on a control of this form.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            // Enter acts as Choose only when the Choose button is shown.
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Only stores the sort; it takes effect on the next RefreshGrid and is saved on closing.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Saves a newly created style at once instead of waiting for closing.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }


        /// <summary>
        /// The grid reports a value from an additional button: "-1" requests a full refresh,
        /// otherwise the value is a comma list of record IDs that are re-read in one query and each
        /// synchronised into the grid's source table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // The refresh here and the sync below run only through Invoke, that is, when the
                // event arrives off the UI thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() => { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }

            SupplyOperation ForSyncronization = new SupplyOperation();
            DataTable TMPDataTable = new DataTable();
            string SafeIDs = "";
            // Keeps only entries that parse as integers, e.g. " 12, x,15" becomes "12,15", before
            // they go into the IN list.
            foreach (string ReturnID in e.ReturnValue.Split(','))
            {
                int ParsedID;
                if (!int.TryParse(ReturnID.Trim(), out ParsedID)) { continue; }
                if (SafeIDs != "") { SafeIDs += ","; }
                SafeIDs += ParsedID.ToString();
            }
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable
                                      , 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", false);

            // Stops when the load reported errors, which have just been shown.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) { return; }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) { return; }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() => {
                    DataTable SourceDatatable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Each returned ID is synchronised from TMPDataTable into the grid source,
                        // using the unparsed text values.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDatatable, ForSyncronization.IDFieldName, ReturnValues[i]); 
                    }
                    dataTreeGridView1.Refresh();
                    // The cursor moves to the first returned ID.
                    dataTreeGridView1.SetCurrentCellByID(
                        MyDORVOTRO_Tools.GetIntValue(ReturnValues[0])
                        , ForSyncronization.IDFieldName);
                }));
            }
        }

        /// <summary>
        /// Clicking the button half opens the drop-down too, so both halves show the drill-down
        /// list.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }
        #region Export Functions
        /// <summary>
        /// Replaces the grid's export: reloads the data with items from the database and writes
        /// that data set. Selected-records export filters by the IDs in the grid's export table;
        /// otherwise the form's current WHERE text is used.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;
            SupplyOperation ExportObject = new SupplyOperation();
            // The local copy shadows the field, so choosing selected records does not change the
            // form's filter.
            String Filter = this.Filter;
            if (e.ExportSelectedRecords)
            {
               // e.g. selected IDs 3 and 8 give the ID field followed by IN (3,8).
               Filter = ExportObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, ExportObject.IDFieldName, true) + ")";
            }

            DataTable DataTableForExport = new DataTable();
            // Last argument true, as in copy; ListDataSet then holds table 0 and the items table 1
            // used below.
            if (!ExportObject.ListFillData(ActiveDatabase, ref DataTableForExport
                                         , 0, Filter, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            VELVETRO.ExportData ExportData = new VELVETRO.ExportData();
            if (e.ExportVisibleColumns)
            {
                // select only table1 columns
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[0], ExportObject.IDFieldName, this.dataTreeGridView1.treeGridView1, null, null);

                // items table columns by the style of the update form grid
                string ItemsStyleXML = dataTreeGridView1.GetGridStyleXML("FormSupplyOperationUpdate/SupplyOperation/MDI", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                // Item columns follow the style saved for the update form's items grid, under the
                // key "FormSupplyOperationUpdate/SupplyOperation/MDI".
                string[] ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(ItemsStyleXML);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(ItemsStyleXML);
                // The ID, OA_ManagerialEntriesID and OA_ItemsID columns are passed alongside the
                // style's order; import matches item lines by these columns.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[1], ExportObject.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, ColumnsByDisplayIndex, NotVisibleColumns);
            }

            // ColumnNamesForImport supplies the header names, the same lists import
            // back-translates from, so an exported file can be imported again.
            if (!ExportData.ExportDataSet(MyDORVOTRO_Interface, ExportObject.ListDataSet
                                        , e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true
                                        , false, true, e.AdddRelationHyperlins, ExportObject.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }
        #endregion
        

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }     
        
        /// <summary>
        /// Reloads the selected documents with their items and puts the whole data set on the
        /// clipboard; on a load failure the clipboard is left as it was.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable ExportDataTable = new DataTable();
            // Selected rows only; the list itself is not changed.
            ExportDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            SupplyOperation ExportObject = new SupplyOperation();
            String Filter = this.Filter;
            // The value taken from the field is replaced straight away; copy always filters by the
            // selected IDs.
            Filter = ExportObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(ExportDataTable, ExportObject.IDFieldName, true) + ")";
            DataTable DataTableForExport = new DataTable();
            if (!ExportObject.ListFillData(ActiveDatabase, ref DataTableForExport
                                         , 0, Filter, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet ClipboardDataSet = ExportObject.ListDataSet;
            // The format name "System.Data.DataSet" is the full type name that the typeof(DataSet)
            // check in PasteFromClipboard looks up.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ClipboardDataSet));
        }

        /// <summary>
        /// Only a DataSet on the clipboard is pasted; an empty clipboard becomes an empty
        /// DataObject and nothing happens.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject IDClipboard = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedDataSet;
            
            if (IDClipboard.GetDataPresent(typeof(DataSet)))
            {
                PastedDataSet = (DataSet)IDClipboard.GetData(typeof(DataSet));
            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, PastedDataSet);
        }

        /// <summary>
        /// Inserts every pasted document as a new record, appends it to the grid, puts the cursor
        /// on the first pasted row and shows all errors together at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet
                                      )
        {
            // no tables or no rows
            if (PastedDataSet.Tables.Count == 0) { return; }
            // nothing to update, continue
            int rowsCount = PastedDataSet.Tables[0].Rows.Count;
            if (rowsCount == 0) { return; }

            // Progress counts document rows, not item rows.
            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int rowIndex = 0;
            SupplyOperation ImportObject = new SupplyOperation();
            int ColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // Row count before pasting, that is the index the first appended row gets; e.g. 40
            // rows before the paste puts the cursor on row 40.
            int RowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            
            // The entries question is asked again for each paste.
            FistrQuesTionInPaste = true;

            // Empty table with the error table's columns, used to collect errors across rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            // each ID on main table
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(rowIndex);
                rowIndex++;
                // Moves the previous row's errors aside so each row starts with an empty error
                // table; otherwise one failing row would make fillPropertiesFromImportRow fail for
                // every later row.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // Pasted rows always insert (true), and IsImport false skips writing status
                // columns the pasted set does not have.
                if (this.DetectCodeAndParent(row, true, ImportObject)
                     && this.fillPropertiesFromImportRow(row, PastedDataSet, ImportObject
                     , true, false)
                     && ImportObject.Update())
                {

                    // The row starts with ID and document number and is then completed from the
                    // view.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[ImportObject.IDFieldName] = ImportObject.ID;
                    NewRow["Document number"] = ImportObject.DocumentNumber;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName
                                                       , ImportObject.IDFieldName, ImportObject.ID);
                }
            }
            // Statistics are refreshed once after all rows.
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(ColumnIndex, RowIndex);
            // Reset so the next paste creates no entries until its question is answered.
            CreateEntriesInCasePaste = false;
            MyDORVOTRO_Interface.ProgressFinish();

            // The last row's errors are added, then the collected set is moved back into the error
            // table so ShowErrorMessage shows them all.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }
        
        /// <summary>
        /// Copies one document row and its item rows from the data set into ImportObject. Returns
        /// false when the ID is empty or when the error table holds any error after filling or
        /// after the entries step. IsImport separates file import from paste.
        /// </summary>
        private Boolean fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, SupplyOperation ImportObject
                                                   , Boolean InsertImportedRecords, Boolean IsImport = true
                                                   )
        {
            // The row number shown is 1-based: the third row reports [3].
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error
                    , Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // Cleared because one ImportObject serves every row of an import or paste, and the
            // text fields below are set only when their columns exist.
            ImportObject.SupplierID = 0;
            ImportObject.ReceiverID = 0;
            ImportObject.BuyerID = 0;

            // Don't use all times defined columns
            DateTime TMPDateTime;
            // Each header column is optional; an absent column leaves the object's value as it
            // was.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                if (DateTime.TryParse(row["Document date"].ToString(), out TMPDateTime)) { ImportObject.DocumentDate = TMPDateTime; }
                else
                {
                    // A bad date logs an error but filling continues; the IsError check near the
                    // end then fails the row.
                    ActiveDatabase.ErrorAdd(0, "", "Document date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error
                    , Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }
            // Document number is trimmed; Comment below is kept untrimmed.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number")) { ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim(); }

            DateTime DueDate;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Due date"))
            {
                try
                {
                    // The flag is set before parsing, and the date is assigned only when the text
                    // parses.
                    ImportObject.IsDueDateNULL = true;
                    if (DateTime.TryParse(row["Due date"].ToString(), out DueDate))
                    { ImportObject.DueDate = DueDate; }
                }
                catch { }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier")) { ImportObject.Supplier = row["Supplier"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier address")) { ImportObject.SupplierAddress = row["Supplier address"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Buyer code")) { ImportObject.BuyerCode = row["Buyer code"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver code")) { ImportObject.ReceiverCode = row["Receiver code"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver address")) { ImportObject.ReceiverAddress = row["Receiver address"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre")) { ImportObject.CostCentreName = row["Cost centre"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Parent account for a buyer")) { ImportObject.ParentForBuyerAccount = row["Parent account for a buyer"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Expense account for item write off")) { ImportObject.ExpenseForWriteOffAccount = row["Expense account for item write off"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payable VAT account")) { ImportObject.PayableVATAccount = row["Payable VAT account"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payable excise account")) { ImportObject.PayableExciseAccount = row["Payable excise account"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Incomes account for supply")) { ImportObject.IncomesAccountForSupply = row["Incomes account for supply"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Incomes account for zero VAT supply")) { ImportObject.IncomesAccountForZeroVAT = row["Incomes account for zero VAT supply"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Incomes account for untaxed supply")) { ImportObject.IncomesAccountForUntaxed = row["Incomes account for untaxed supply"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Expense account for free supply")) { ImportObject.ExpenseAccountForFreeSupply = row["Expense account for free supply"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment")) { ImportObject.DocumentComment = row["Comment"].ToString(); }
            // Boolean and numeric columns are converted through GetBooleanValue and GetDoubleValue
            // rather than parsed directly.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is rate fixed")) { ImportObject.IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(row["Is rate fixed"].ToString()); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency")) { ImportObject.Currency = row["Currency"].ToString(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Rate")) { ImportObject.Rate = MyDORVOTRO_Tools.GetDoubleValue(row["Rate"].ToString(), 8); }

            // Export/import from DB2DB
            if (IsExportImport)
            {
                // RS_ IDs and numbers and Status are copied only during a file import opened from
                // this form; see IsExportImport.
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_Waybill_ID")) { ImportObject.RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_Waybill_ID"].ToString()); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_VAT_ID")) { ImportObject.RS_VAT_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_VAT_ID"].ToString()); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Waybill number")) { ImportObject.RS_Waybill_Number = row["RS Waybill number"].ToString(); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS VAT number")) { ImportObject.RS_VAT_Number = row["RS VAT number"].ToString(); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Tax document number")) { ImportObject.RS_TaxDocument_Number = row["RS Tax document number"].ToString(); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_TaxDocument_ID")) { ImportObject.RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_TaxDocument_ID"].ToString()); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status")) { ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString()); }
            }

            // Defaults to false, so a file without a Has entries column clears entries on import.
            Boolean HasEntries = false;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Has entries"))
            {
                HasEntries = MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Price type"))
            {
                ImportObject.SalePriceType = MyDORVOTRO_Tools.GetStringValue(row["Price type"].ToString());
            }
            // fill items
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked")) { ImportObject.ItemsView.Columns.Add("Checked", typeof(Boolean)); }
            // set for deletion
            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                // Every current item line starts unchecked; lines not matched below stay unchecked
                // and are deleted after matching.
                ImportObject.ItemsView.Rows[i]["Checked"] = false;
            }
            
            // The insert path links item rows by the file's own OA_TransactionsID, since the new
            // document has no database ID yet.
            if (InsertImportedRecords)
            {
            
                // The Select filter compares the column as quoted text, e.g. [OA_TransactionsID]=
                // '5'.
                DataRow[] dr = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");
                if (dr.Length == 0)
                {
                    // On import, a document with no item rows records error 51195 in its status
                    // columns and clears the error table, so this does not fail the IsError check
                    // and the document keeps no item lines. Paste rows have no status columns, so
                    // nothing is written there.
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand
                            , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

                for (int i = 0; i < dr.Length; i++)
                {
                    // Each item row becomes a new checked line; each copy sits in its own try, so
                    // a column missing on either side is skipped without losing the rest.
                    ImportObject.ItemsView.Rows.Add();
                    int inewRow = ImportObject.ItemsView.Rows.Count - 1;
                    ImportObject.ItemsView.Rows[inewRow]["Checked"] = true;
                    try { ImportObject.ItemsView.Rows[inewRow]["OA_ItemsID"] = dr[i]["OA_ItemsID"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["VATRate"] = dr[i]["VATRate"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["ExciseRate"] = dr[i]["ExciseRate"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Quantity"] = dr[i]["Quantity"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Unit"] = dr[i]["Unit"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Price"] = dr[i]["Price"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["VAT"] = dr[i]["VAT"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Excise"] = dr[i]["Excise"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Amount"] = dr[i]["Amount"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Price"] = dr[i]["Price"]; } catch { }
                    // Quantity in register unit is copied only when non-zero.
                    try { if (MyDORVOTRO_Tools.GetDoubleValue(dr[i]["Quantity in register unit"].ToString(), 8) != 0) { ImportObject.ItemsView.Rows[inewRow]["Quantity in register unit"] = dr[i]["Quantity in register unit"]; } } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Cost centre"] = dr[i]["Cost centre"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Item write-off expense account"] = dr[i]["Item write-off expense account"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Comment"] = dr[i]["Comment"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Cost unit"] = dr[i]["Cost unit"]; } catch { }
                }
            }
            else
            {
                // The update path finds item rows by the stored document's ID, loaded by Get.
                DataRow[] dr = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");
                if (dr.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand
                            , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

                for (int i = 0; i < dr.Length; i++)
                {
                    // The entry ID text goes through GetIntValue before matching.
                    int OATransEntriesID = MyDORVOTRO_Tools.GetIntValue(dr[i]["OA_ManagerialEntriesID"].ToString());

                    int inewRow = MyDORVOTRO_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", OATransEntriesID.ToString(), 0, false);
                    if (inewRow == -1)
                    {
                        ImportObject.ItemsView.Rows.Add();
                        inewRow = ImportObject.ItemsView.Rows.Count - 1;
                    }

                    ImportObject.ItemsView.Rows[inewRow]["Checked"] = true;
                    try { ImportObject.ItemsView.Rows[inewRow]["OA_TransactionsID"] = dr[i]["OA_TransactionsID"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["OA_ItemsID"] = dr[i]["OA_ItemsID"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["OA_StockUnitsID"] = dr[i]["OA_StockUnitsID"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["VATRate"] = dr[i]["VATRate"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["ExciseRate"] = dr[i]["ExciseRate"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Quantity"] = dr[i]["Quantity"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Unit"] = dr[i]["Unit"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Price"] = dr[i]["Price"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["VAT"] = dr[i]["VAT"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Excise"] = dr[i]["Excise"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Amount"] = dr[i]["Amount"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Price"] = dr[i]["Price"]; } catch { }
                    try { if (MyDORVOTRO_Tools.GetDoubleValue(dr[i]["Quantity in register unit"].ToString(), 8) != 0) { ImportObject.ItemsView.Rows[inewRow]["Quantity in register unit"] = dr[i]["Quantity in register unit"]; } } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Cost centre"] = dr[i]["Cost centre"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Item write-off expense account"] = dr[i]["Item write-off expense account"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Comment"] = dr[i]["Comment"]; } catch { }
                    try { ImportObject.ItemsView.Rows[inewRow]["Cost unit"] = dr[i]["Cost unit"]; } catch { }
                }
            }
            
            // Deletes every line left unchecked; AcceptChanges then removes the deleted rows from
            // the table.
            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[i]["Checked"].ToString()))
                {
                    ImportObject.ItemsView.Rows[i].Delete();
                }
            }
            ImportObject.ItemsView.AcceptChanges();
            // Any error logged so far, e.g. a bad document date, fails the row before entries are
            // touched.
            if (ActiveDatabase.IsError()) { return false; }
            
            if (IsImport)
            {
                // Import follows the Has entries column: entries are created or cleared.
                if (HasEntries) { ImportObject.CreateTransactionEntries(); }
                else { ImportObject.ClearTransactionEntries(); }
            }
            else
            {
                // Paste path. A document with ReflectInformationInEntries set gets entries without
                // a question; the others follow the answer given for this paste.
                // Copy/Paste ask only one time for one copy
                if (!ImportObject.ReflectInformationInEntries)
                {
                    // The question is settled once per paste, by the first document without
                    // ReflectInformationInEntries; later documents reuse CreateEntriesInCasePaste.
                    if (FistrQuesTionInPaste)
                    {
                        // Reads the suppression flag under the update form's key, with "False" as
                        // default.
                        Boolean PasteDoNotShowThisMessage = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormSupplyOperationUpdate-CreateEntries", "False"
                                                                                                                   , MyDORVOTRO_Interface, true));

                        if (!PasteDoNotShowThisMessage)
                        {
                            // If "PasteDoNotShowThisMessage" true - no question!
                            FormManagerialEntryQuestion MyQuestionform = new FormManagerialEntryQuestion("FormSupplyOperationUpdate"
                                                                                                                    , ActiveDatabase, MyDORVOTRO_Interface, false);
                            DialogResult result = MyQuestionform.ShowDialog();
                            // OK means create entries; any other result leaves
                            // CreateEntriesInCasePaste false.
                            if (result == DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else { CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormSupplyOperationUpdate-CreateEntries. Always create accounting entries.", "False"
                                                                                                                   , MyDORVOTRO_Interface, true)); }
                    }

                    // Cleared even when no question was shown, so the suppression settings are
                    // read only once per paste.
                    FistrQuesTionInPaste = false;
                }

                // Entries are created when the document requires them or the paste answer says so;
                // otherwise a paste creates none.
                if (ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste) { ImportObject.CreateTransactionEntries(); }
            }
            // Errors from creating entries fail the row too.
            if (ActiveDatabase.ErrorsCount() > 0) { return false; }

            return true;
        }
        
        /// <summary>
        /// The grid's copy and paste shortcuts go through the same methods as the buttons and menu
        /// items.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            
        }

        /// <summary>
        /// Closes the progress started in BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }
        
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents dialog modally for the current row's ID, then re-reads that
        /// row so changes from the dialog show in the grid. Without a current row no dialog opens.
        /// </summary>
        private void ShowAttach()
        {
            int EditID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            EditID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MySupplyOperation.IDFieldName].ToString());
            FormBinaryDocuments WDF = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, EditID, 0, 0, false);
            WDF.ShowDialog();
            // Synchronised only after the dialog closes, since ShowDialog blocks until then.
            MySupplyOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                    MySupplyOperation.ViewName, MySupplyOperation.IDFieldName, EditID);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        
        /// <summary>
        /// Shows the VAT type columns as translated names instead of numbers; values outside -1 to
        /// 2 keep their raw text.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int value = 0;
            // Any exception, e.g. a null cell value, leaves the cell's default formatting.
            try
            {
                DataGridViewRow CurrentRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Owner VAT type":
                        value = MyDORVOTRO_Tools.GetIntValue(CurrentRow.Cells["Owner VAT type"].Value.ToString());
                        if (value >= -1 && value <= 2)
                        {
                            // e.g. value 1 shows VATTypes[2], the name of enum value 1.
                            e.Value = VATTypes[value + 1];
                        }
                        break;

                    case "DebitorCreditor VAT type":
                        value = MyDORVOTRO_Tools.GetIntValue(CurrentRow.Cells["DebitorCreditor VAT type"].Value.ToString());
                        if (value >= -1 && value <= 2)
                        {
                            e.Value = VATTypes[value + 1];
                        }                        
                        break;

                    default:
                        break;
                }
            }
            catch { }
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        
        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }        
        
        /// <summary>
        /// Replaces the grid's log with FormRecordLog for the row's OA_TransactionsID, or 0 when no
        /// row index is given; restores requested there go to EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;

            int LogDataSourceID = 0;
            if (e.RowIndex >= 0)
            {
                LogDataSourceID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }

            // The table name "OA_Transactions" and the other literals are passed as given.
            FormRecordLog MyFormRecordLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", LogDataSourceID, true, "");
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            // The owner comes from GetParentForm rather than this form.
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }
       
        /// <summary>
        /// Restores the selected log entries as a supply operation; each restored record arrives
        /// through GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "SupplyOperation");            
        }

        /// <summary>
        /// Always adds a new grid row for the restored ID, fills it from the view and moves the
        /// cursor to it in the current column.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();

            DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
            NewRow[MySupplyOperation.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);

            MySupplyOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySupplyOperation.ViewName
                                                               , MySupplyOperation.IDFieldName, e.IDValue);

            int Index = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MySupplyOperation.IDFieldName
                    , e.IDValue.ToString(), 0, false, false);

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(ColumnIndex, Index);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Drops the table and disposes the helpers, business object and grid after closing.
        /// </summary>
        private void FormSupplyOperations_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            // VELVETRO
            MyVELVETRO_Tools.Dispose();

            // DORVOTRO_Tools
            MyDORVOTRO_Tools.Dispose();

            // BusinessObject
            MySupplyOperation.Dispose();

            // DataTreeGridView
            dataTreeGridView1.Dispose();

            // Same setting as in RefreshGrid: collection is forced only when it is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }
        }
    }
}
