/*
 * Lists transfer operations in a tree grid, either as an MDI child or as a selection dialog that
 * returns the chosen IDs through GetTransferOperationsID. The constructors store the database and
 * its connection, then Init loads rows with the saved or passed filter and sort and binds them to
 * dataTreeGridView1. The grid raises Before/After events, and this form answers them with its own
 * editing form, delete, export, import, copy-paste, log and attachment handling. Filter, FilterXML
 * and SORT_String are shared state: grid events update them, reloads, export and copy read them,
 * and FormClosing writes them back to settings. Import and paste both pass each header row through
 * DetectCodeAndParent and fillPropertiesFromImportRow before saving the record with Update.
 */
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;

namespace JaldaDor
{
    public partial class FormTransferOperations : Form, TranslateMDI
    {
        #region Members
        /// <summary>
        /// Database name, appended to the settings keys for filter and sort so that each database
        /// keeps its own saved view.
        /// </summary>
        string DBName;
        DataBase ActiveDatabase;
        /// <summary>
        /// Identifier handed to SetDataSourse together with the tool strips and the Tools menu;
        /// this form passes it through unchanged.
        /// </summary>
        string TaskMenuGUID = "BBA3A5CD-6CAF-401F-A2FB-8853E1CA0672";
        /// <summary>
        /// Assigned by TranslateMDIForm. The delete handler reads its BaseName, so it must be set
        /// before any delete starts; Init ensures this by calling TranslateMDIForm.
        /// </summary>
        ResourceManager LocRM;
        /// <summary>
        /// Copied from the database in the constructor. It decides which of DBCeConnection or
        /// DBConnection gets filled; the other one stays null.
        /// </summary>
        bool isDBCompactEdition;
        /// <summary>
        /// Shared business object used for the list load, refresh, delete, single-record
        /// synchronization and the ID field name. Import, paste, export and copy each create their
        /// own TransferOperation instead.
        /// </summary>
        OA_BusinessObject.TransferOperation MyTransferOperation = new OA_BusinessObject.TransferOperation();
        /// <summary>
        /// Reused for every account lookup in fillPropertiesFromImportRow. Its ID is read right
        /// after a successful Get, so only the latest lookup counts.
        /// </summary>
        OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();
        DORVOTRO_Interface MyDORVOTRO_Interface;
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Column layouts for import and export. Element 0 lists the header table's columns and
        /// element 1 the lines table's, each as one comma-separated string.
        /// CheckImportDataSetColumns requires the imported DataSet to have exactly as many tables
        /// as this array has elements, which is two.
        /// </summary>
        string[] ColumnNamesForImport =new string[] 
        { "OA_TransactionsID,Document date,Comment,Document number,Cost centre from,Cost centre to,Has entries,RS_Waybill_ID,RS_TaxDocument_ID,RS Waybill number,RS Tax document number,Has entries,Price type,Status"
        , "OA_TransactionsID,OA_ManagerialEntriesID,OA_ItemsID,Unit,Quantity,Register parent account,Parent account for destination item,Amount,Quantity in register unit,Cost centre from,Cost centre to,Comment"};
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        /// <summary>
        /// When false, dialog mode hides Choose and Close and Enter does not choose. The first
        /// constructor never sets it, so it stays at its default of false there.
        /// </summary>
        bool ShowChooseButton;
        /// <summary>
        /// The filter in XML form, as kept in settings and given to the grid. Filter holds the
        /// WHERE text that GetWHERE_From_FilterXML derives from it.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        /// <summary>
        /// WHERE text used when loading, refreshing and exporting the list.
        /// </summary>
        string Filter = "";
        /// <summary>
        /// Comma-separated IDs. On entry these are the rows to preselect on load; after Choose they
        /// are the chosen rows. The value is passed out when the form closes.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// ID of the last row in the selection that buttonOK_Click walks through.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set only by buttonOK_Click, so closing through Close, Escape or the window box reports
        /// false.
        /// </summary>
        bool OKClicked;
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Rows of the list. RefreshGrid replaces the reference, and the filter and refresh events
        /// hand it back to the grid.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// True until the first pasted record has settled whether entries should be created, so the
        /// question is asked at most once per paste.
        /// </summary>
        bool FistrQuesTionInPaste;
        /// <summary>
        /// The answer to the entries question for the whole paste; ListPasteData resets it after
        /// its loop.
        /// </summary>
        bool CreateEntriesInCasePaste;

        #endregion

        #region Event

        /// <summary>
        /// Raised from FormClosing with SelectedIDs and OKClicked, so subscribers hear about every
        /// close, not only a Choose.
        /// </summary>
        public event GetTransferOperationsIDEventHandler GetTransferOperationsID;
        /// <summary>
        /// Raise helper; an override can act on the result before subscribers receive it.
        /// </summary>
        protected virtual void OnGetTransferOperationsID(GetTransferOperationsIDEventArgs e)
        {
            // Without subscribers nothing is raised.
            if (GetTransferOperationsID != null)
            {
                GetTransferOperationsID(this, e);
            }
        }

        #endregion

        #region Init
        /// <summary>
        /// Constructor without selection arguments: filter, sort and preselection stay empty, and
        /// ShowChooseButton stays false.
        /// </summary>
        public FormTransferOperations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            // ActiveDatabase serves every load, delete, save and error report in this form, so it
            // must be set before Init runs.
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database edition is kept.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            // The interface object is needed by Init for settings, translation and error display.
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            //------------------------
            InitializeComponent();
            //------------------------
            try
            {
                // Init runs after InitializeComponent because it moves and configures the
                // designer's controls. Any exception is logged through ErrorAdd instead of
                // stopping construction, which can leave the form without rows.
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Dialog constructor. pFilter_String is filter XML that Init converts to WHERE text,
        /// pSORT_String is sort text, and pSelectedIDs is a comma list that is preselected on load.
        /// </summary>
        public FormTransferOperations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // Kept as the preselection, and also returned unchanged on close when Choose is not
            // clicked.
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            // Stored before Init, because Init uses it to size the grid.
            ShowChooseButton = pShowChooseButton;
            //----------
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            //------------------------
            InitializeComponent();
            //------------------------
            if (Owner == null)
            { ShowInTaskbar = true; }
            else
            { ShowInTaskbar = false; }
            // Same guarded Init call as in the other constructor.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Lays out the form for its show mode and switches on every grid feature. It then works
        /// out the filter and sort, loads the rows and binds them to the grid, and translates the
        /// form. Errors collected during the load are shown at the end.
        /// </summary>
        private void Init()
        {

            // As an MDI child the form fills its parent: no minimum size, no dialog buttons, and
            // the grid docked to fill. The three tool strips stay hidden, as they were in the
            // designer.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Dialog mode uses the application-wide wait cursor and pumps messages once so the
                // cursor appears before the load blocks the thread.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                //set location for panels
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // AutoSize is switched off so that the designer widths stay fixed and the strips
                // can be placed side by side.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // The strips are chained left to right. With the designer sizes, Action spans X 0
                // to 179, Tools starts at X 179 and is 354 wide, so Miscellaneous starts at X 533.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // The grid starts directly under the strips, at Y 25 given the designer strip
                // height of 25.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons the grid also covers the button row. With buttonOK at Y 389
                    // and 24 high, the height is 389 - 0 - 25 + 24 - 2 = 386 pixels.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With buttons the grid stops 2 pixels above them: 389 - 0 - 25 - 2 = 362
                    // pixels with the designer values.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }
            // Every grid feature is switched on. For insert, update, delete, export, import, log,
            // attachments, copy and paste, the matching events wired in InitializeComponent are
            // answered by this form.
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
                //----------------------
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                // The MDI sort is read from the same key, replacing any sort from the constructor.
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                // Dialog mode: the caller's filter argument is XML, so it is stored as FilterXML
                // and its WHERE text replaces Filter.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort from the caller wins. Only an empty one falls back to the sort saved
                // under Name plus /Selection plus DBName, a key kept apart from the MDI one.
                if (SORT_String == "" )
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
                }
            }
            // Loads the list with the current filter and sort. On failure the errors are shown,
            // but binding still goes ahead with whatever DataTable holds.
            if(!MyTransferOperation.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            // The grid uses this namespace for its translations.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the rows and hands the grid the settings name, filter XML, sort, the Tools and
            // Miscellaneous strips, the Tools menu and TaskMenuGUID. The Action strip and the Edit
            // menu are not passed.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyTransferOperation.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Translation comes after binding and assigns LocRM, which the delete handler needs.
            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Restores the cursor that matches how Init set it in each mode: per-thread for
                // MDI, application-wide for dialogs.
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors queued during Init in a single message.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }
       
        /// <summary>
        /// Reloads the list into DataTable with the current Filter and SORT_String. Callers hand
        /// the result to the grid through their event args.
        /// </summary>
        private void RefreshGrid()
        {
            // The old reference is dropped first, so a collection forced when EnableLaunchGCC is
            // "1" can reclaim the previous table before ListRefresh builds the new one.
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            // ListRefresh fills DataTable through the ref argument.
            MyTransferOperation.ListRefresh(ref DataTable, Filter, SORT_String);
            if (!MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName)) return;
        }

        /// <summary>
        /// Part of TranslateMDI; Init also calls it.
        /// </summary>
        public void TranslateMDIForm()
        {
            // The returned ResourceManager is kept in LocRM for later error display.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
        }

        /// <summary>
        /// Restores saved form options, shows pending errors, focuses the inner grid, and
        /// preselects the rows whose IDs are listed in SelectedIDs.
        /// </summary>
        private void FormTransferOperations_Load(object sender, EventArgs e)
        {
            //-----restore form setings
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            //-----
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);//display erors
            //--------------
            dataTreeGridView1.treeGridView1.Select();
            // Preselection runs after focus has gone to the inner grid. Matching is done on
            // MyTransferOperation.IDFieldName.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyTransferOperation.IDFieldName);
        }

        /// <summary>
        /// Saves settings in the same layout Init reads them. MDI mode writes filter and sort under
        /// Name/DBName; dialog mode writes only the sort under Name plus /Selection plus DBName, so
        /// a caller's filter is never stored.
        /// </summary>
        private void FormTransferOperations_FormClosing(object sender, FormClosingEventArgs e)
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
            // Grid style and window options are saved on every close, in both modes.
            dataTreeGridView1.SaveGridStyle();
            // The last step raises GetTransferOperationsID, so the caller sees the final
            // SelectedIDs. These still equal the preselection when Choose was not clicked.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            //-----
            OnGetTransferOperationsID(new GetTransferOperationsIDEventArgs(SelectedIDs, OKClicked));
        }

        #endregion
        #region StandardEvents
        /// <summary>
        /// Goes through the grid, whose BeforeInsert handler below opens the editing form.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// The grid's filter dialog hands back new filter XML. Both forms of the filter are updated
        /// before RefreshGrid reads Filter, and the reloaded table goes back through e.pDatatable.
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
        /// Cancels the grid's own insert and opens the editing form in insert mode (action 0). For
        /// a duplicate, the current row's ID is passed along.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }
        
        /// <summary>
        /// A refresh requested by the grid reloads with the current filter and sort and returns the
        /// table through the event args.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called for the rows being deleted. A call that reports IsProgressStart opens a progress
        /// bar sized to RowsForDelete, and each call deletes one record by its ID.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // The ID is read from the grid's source table at e.RowIndex and must parse as an int,
            // otherwise int.Parse throws.
            if (!MyTransferOperation.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyTransferOperation.IDFieldName].ToString()), ActiveDatabase))
            {
                // On failure the progress bar is closed here, Cancel tells the grid to stop, and
                // the errors are shown under LocRM.BaseName.
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
            }

            // Progress(-1) is reported after every attempt, including a failed one. AfterEndDelete
            // closes the bar after a normal run.
            MyDORVOTRO_Interface.Progress(-1);    
        }

        /// <summary>
        /// Records are never edited inside the grid itself. The grid's edit is cancelled and the
        /// editing form opens in update mode (action 1) for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows in their returned order. For example, rows
        /// with IDs 4 and 9 give "4,9" and SelectedID 9, the last one.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedIndexes != null && SelectedIndexes.Length > 0)
            {
                for (int I = 0; I < SelectedIndexes.Length; I++)
                {
                    // A comma goes before every ID except the first.
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[I]][MyTransferOperation.IDFieldName];
                    // Overwritten on each pass, so only the last selected row's ID remains.
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[I]][MyTransferOperation.IDFieldName].ToString());
                }
            }
            // With nothing selected, the grid signals that a choice is required and the dialog
            // stays open. SelectedIDs has already been cleared at this point.
            if (SelectedIndexes == null || SelectedIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // OKClicked is set before Close so that FormClosing reports it to
            // GetTransferOperationsID subscribers.
            OKClicked = true;
            // DialogResult OK lets a caller that used ShowDialog tell Choose apart from the other
            // ways of closing.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens FormTransferOperationUpdate without blocking. Action 0 inserts, action 1 updates,
        /// and action 2 returns at once. ID is 0 for a fresh insert; for an update or a duplicate
        /// it is the current row's ID, and with no current row nothing opens.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2) return;
            int CurrentColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;
            if (pUpdateAction > 0 || Duplicate)
            {
                // A CurrentRowIndex of -1 means the grid has no current row.
                if (dataTreeGridView1.CurrentRowIndex == -1) return;
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyTransferOperation.IDFieldName].ToString());
            }
            // A duplicate keeps action 0 but carries the source row's ID.
            FormTransferOperationUpdate ChoseDlg = new FormTransferOperationUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface, null, 0, 0);
            // Show does not wait, so the result arrives later through GetUpdateID. Owner keeps the
            // editor above this form.
            ChoseDlg.GetTransferOperationUpdateID += new GetTransferOperationUpdateIDEventHandler(GetUpdateID);
            ChoseDlg.Owner = this;
            ChoseDlg.Show();
        }

        /// <summary>
        /// Reflects a saved edit in the grid without a full reload. For an insert, a placeholder
        /// row holding only the new ID is added first, and ListSynchronizeOneRecord then fills it
        /// from the view using that ID. The row is then located in the grid, the cursor returns to
        /// the previous column, and focus comes back.
        /// </summary>
        private void GetUpdateID(object selder, GetTransferOperationUpdateIDEventArgs e)
        {
            // Cancelled edits leave the grid unchanged.
            if (e.OKClicked)
            {
                // The column is taken before the sync, so the cursor can return to it afterwards.
                int ColIndex = dataTreeGridView1.GetGridViewColIndex();
                if (e.UpdateAction == 0)
                {
                    DataRow newDataRow;
                    newDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newDataRow[MyTransferOperation.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(newDataRow);
                }
                MyTransferOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyTransferOperation.ViewName, MyTransferOperation.IDFieldName,
                                                                                    MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                // The cursor row is found by searching treeGridView1 for the ID.
                int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyTransferOperation.IDFieldName, e.IDValue, 0, false, false);
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// The menu entries and their matching tool buttons below call the same grid methods.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Deletes the marked rows through the grid; the database delete itself happens in
        /// dataTreeGridView1_BeforeStartDelete.
        /// </summary>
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
            // Passes an empty argument to ShowFormExport; the export itself is done in
            // dataTreeGridView1_BeforeStartExport.
            dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Grid-level refresh; dataTreeGridView1_BeforeRefreshGrid supplies the reloaded rows.
            dataTreeGridView1.RefreshGrid();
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
            // Uses the same four true flags as the Import menu entry; the file is read in
            // dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Runs after the user confirms the import dialog. It reads the file into a DataSet and
        /// saves each header row as a record through ListImportData. It then reloads the records
        /// with an ID IN list built from the result table and its OA_ImportSucceeded column, merges
        /// them into the grid, and opens a window listing per-row results.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedResultsDataSet = new DataSet();
            VELVETRO.ImportData Improter = new VELVETRO.ImportData();
            // A separate business object keeps the import away from MyTransferOperation;
            // ListImportData loads each record into it in turn.
            OA_BusinessObject.TransferOperation ForSyncronization = new OA_BusinessObject.TransferOperation();
            bool ImportIsOK = true;
            bool ListImportIsOK = true;

            // The file type and path come from the grid's import dialog.
            ImportIsOK = Improter.ImportDataSet(MyDORVOTRO_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);
            if (ImportIsOK)
            {
                // The row loop runs only when the file could be read.
                ListImportIsOK = ListImportData(ActiveDatabase , ImportedResultsDataSet, e.InsertImportedRecords, ForSyncronization);
            }
            Cursor.Current = Cursors.Default;

            // A file that could not be read reports the importer's own error text, not the
            // database error list.
            if (!ImportIsOK)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", Improter.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "",
                                                 "Import", "VELVETRO");
                return;
            }
            //------------
            if (!ListImportIsOK)
            {
                // Structural failures, such as a wrong table count or a missing required column,
                // are shown here from the database error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }
            //------------
            DataTable GetNewRecordsWhichImported = ForSyncronization.GetDataTable(ActiveDatabase,
                                                                                0,
                                                                                ForSyncronization.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0],
                                                                                                                            ForSyncronization.IDFieldName,
                                                                                                                            "OA_ImportSucceeded",
                                                                                                                            "0",
                                                                                                                            ",") + ")");
            //------------
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(GetNewRecordsWhichImported, ref dataTreeGridView1, ForSyncronization.IDFieldName))
            {
                //--------------
                FormFormImportResult ReslutWindow = new FormFormImportResult(ImportedResultsDataSet, MyDORVOTRO_Interface, dataTreeGridView1,
                                                MyTransferOperation.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                // The result window is owned by the parent form and opens without blocking. It
                // receives the import DataSet with its result columns, the grid, the insert flag
                // and ColumnNamesForImport.
                ReslutWindow.Owner = MyVELVETRO_Tools.GetParentForm(this);
                ReslutWindow.Show();
                //--------------
                try
                {
                    // Moves the cursor to the first reloaded record. If no record was saved,
                    // Rows[0] throws and the empty catch leaves the cursor where it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ForSyncronization.IDFieldName,
                                                                                    GetNewRecordsWhichImported.Rows[0][ForSyncronization.IDFieldName].ToString(), -1, true, false);
                }
                catch { };
            }
        }

        /// <summary>
        /// Saves each header row of the first table as one transfer operation. Column names are
        /// first mapped back from their translated form, then the tables are checked. For each row
        /// the record is loaded or created, its fields and lines are copied, and it is saved.
        /// Result columns on the first table record each row's outcome, its new ID and its last
        /// error for the result window.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase ,DataSet ImportedDataSet, bool InsertImportedRecords, OA_BusinessObject.TransferOperation ImportObject)
        {
            // Back-translation must come before the checks, because CheckImportDataTableColumns
            // looks for untranslated names such as Has entries.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            // The lines table may be missing at this point; CheckImportDataSetColumns rejects that
            // case next.
            if (ImportedDataSet.Tables.Count > 1)
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);
            //--------
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords)) return false;
            Int32 Count = ImportedDataSet.Tables[0].Rows.Count;
            // An empty header table counts as success, with no progress bar and no result columns
            // added.
            if (Count == 0) return true;
            //-------------------------
            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");

            bool Result = true;
            int index = 0;
            // The four result columns are added before the loop, and every row starts with
            // OA_ImportSucceeded false.
            ImportedDataSet.Tables[0].Columns.Add(new DataColumn("OA_ImportSucceeded", typeof(Boolean)));
            ImportedDataSet.Tables[0].Columns.Add(new DataColumn("OA_ImportErrorCode", typeof(string)));
            ImportedDataSet.Tables[0].Columns.Add(new DataColumn("OA_ImportErrorDescriprion", typeof(string)));
            ImportedDataSet.Tables[0].Columns.Add(new DataColumn("OA_ResourceDLL_ForTranslation", typeof(string)));
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;
                // Progress is reported with the zero-based row index before the row is processed.
                MyDORVOTRO_Interface.Progress(index);
                index++;
                // The short-circuit order matters: no fields are copied when loading or creating
                // fails, and Update runs only when the copy left no errors.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) &&
                ImportObject.Update())
                {
                    // The row's ID column receives the saved record's ID, replacing whatever value
                    // came from the file.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the newest error is kept for each row: with three errors queued, rc is
                    // 2 and the third one is copied. The list is then cleared so the next row
                    // starts without errors.
                    int rc = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (rc > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(rc);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(rc);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(rc);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }//foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            //------------------------------
            MyDORVOTRO_Interface.ProgressFinish();
            // Single-row failures are left in the result columns rather than in the return value.
            return Result;
        }

        /// <summary>
        /// Prepares ImportObject for one row. In insert mode AddNew starts a new record; otherwise
        /// Get loads the existing one by the row's ID. A failed load returns false and leaves its
        /// errors in the database list.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.TransferOperation ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
            {
                // The row's ID is converted with GetIntValue before the lookup.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase)) return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that the DataSet has as many tables as ColumnNamesForImport has entries, which is
        /// two, then checks each table's required columns.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                // The message carries the actual and expected counts, for example [1] and [2] for
                // a file without a lines table.
                ActiveDatabase.ErrorAdd(00, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].", MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "",
                                                            ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                            this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            // Tables are checked in order, and the first failure stops the check.
            for (int I = 0; I < ColumnNamesForImport.Length; I++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[I], InsertImportedRecords, I , ColumnNamesForImport))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every table must carry OA_TransactionsID, the key that ties lines to their document, and
        /// the header table "Has entries". All other columns are optional and read only when
        /// present.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            // The first missing name ends the check, so one message names one column even when
            // several are absent.
            foreach (string ColumnName in pTableNumber == 0 ? new string[] { "OA_TransactionsID", "Has entries" } : new string[] { "OA_TransactionsID" })
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnName, "", ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keyboard shortcuts for dialog mode only; KeyPreview, set in InitializeComponent, lets
        /// the form see keys before its controls. Escape closes and Enter chooses, each only when
        /// DetectFocusOnFormControll returns true; Enter also needs ShowChooseButton.
        /// </summary>
        private void FormTransferOperations_KeyDown(object sender, KeyEventArgs e)
        {
            // An MDI child ignores these keys entirely.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            if ((e.KeyCode == Keys.Escape) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();
            // Enter calls the Choose handler directly with null arguments, which that handler does
            // not read.
            if ((e.KeyCode == Keys.Enter) && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// Stored for later reloads, export, copy, and the sort setting saved on close.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only a newly created style is saved at once; FormClosing saves the style in all cases.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew) dataTreeGridView1.SaveGridStyle();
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
        /// Handles a value returned by an additional grid button. "-1" asks for a full grid
        /// refresh; anything else is a comma list of IDs whose records are reloaded and merged into
        /// the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {

            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    // The grid is touched only through Invoke, on the thread that owns it.
                    dataTreeGridView1.Invoke(new MethodInvoker(() => { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }

            OA_BusinessObject.TransferOperation ForSyncronization = new OA_BusinessObject.TransferOperation();
            DataTable TMPDataTable = new DataTable();
            // Loads just the returned records; for example, ReturnValue "15,16" gives the
            // condition ID IN (15,16) on the ID field.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")");
            // The handler stops whenever ShowErrorMessage returns true.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
            {
                return;
            };
            // Split on commas; each piece is used as an ID string below.
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) return;
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    // Each returned ID is synchronized from the temporary table into the grid's
                    // source table. The grid is then repainted and the cursor placed on the first
                    // ID, 15 in the example above.
                    DataTable SenderDataTable = dataTreeGridView1.SourceDataTable;
                    for (int I = 0; I < ReturnValues.Length; I++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SenderDataTable, ForSyncronization.IDFieldName, ReturnValues[I]);
                    }
                    dataTreeGridView1.Refresh();
                    dataTreeGridView1.SetCurrentCellByID(MyDORVOTRO_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                }));
            }
        }

        /// <summary>
        /// Clicking the split button's main part opens its own drop-down, so both halves show the
        /// drill-down choices.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// Replaces the grid's export. The grid's export is cancelled, full header and line data
        /// are loaded from the database, and the two-table DataSet is exported. The WHERE text is
        /// the current Filter, or an ID list built from the grid's export rows when only selected
        /// records are wanted; the sort is SORT_String.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;
            OA_BusinessObject.TransferOperation ListExportDataObject = new OA_BusinessObject.TransferOperation();
            string WhereAndOrderFields = Filter;
            // The ID list comes from e.DataTableForExport, so what gets exported is exactly the
            // rows the grid offered.
            if (e.ExportSelectedRecords) WhereAndOrderFields = ListExportDataObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, ListExportDataObject.IDFieldName) + ")";
            DataTable ExportDataTable = new DataTable();
            // ListFillData is called with an extra true here; the ListDataSet read below supplies
            // the exported tables.
            if (!ListExportDataObject.ListFillData(ActiveDatabase, ref ExportDataTable, 0, WhereAndOrderFields, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            VELVETRO.ExportData ListExportData = new VELVETRO.ExportData();
            // Visible-columns export. The header table follows the grid's column order and
            // visibility. The lines table follows the style saved under the
            // FormTransferOperationUpdate key, whose XML gives display order and hidden columns,
            // while the ID, OA_ManagerialEntriesID and OA_ItemsID columns are passed as ones to
            // keep.
            if (e.ExportVisibleColumns)
            {
                //main table
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ListExportDataObject.ListDataSet.Tables[0], ListExportDataObject.IDFieldName, dataTreeGridView1.treeGridView1);
                //items table
                string XML = dataTreeGridView1.GetGridStyleXML("FormTransferOperationUpdate/TransferOperation/MDI", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] Arr = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(XML);
                string[] Arr1 = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(XML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ListExportDataObject.ListDataSet.Tables[1], ListExportDataObject.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, Arr, Arr1);
            }

            // ColumnNamesForImport also goes to the exporter: these are the same layouts the
            // import checks against.
            if (!ListExportData.ExportDataSet(MyDORVOTRO_Interface, ListExportDataObject.ListDataSet, e.ExportType,
                                        e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins,
                                        ListExportDataObject.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
        }

        #endregion
        /// <summary>
        /// The copy button, the menu entry and the grid's BeforeCopy all lead to CopyToClipboard.
        /// </summary>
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
        /// Copies whole records, not cells. The selected rows only supply IDs; the full header and
        /// line data are reloaded with ListFillData and put on the clipboard as a DataSet under the
        /// format name System.Data.DataSet, which PasteFromClipboard reads back.
        /// </summary>
        private void CopyToClipboard()
        {
            //get selected rows
            DataTable CopyDatatable = new DataTable();
            // The grid returns a table of the selected rows, which serves only as a source of IDs.
            CopyDatatable = dataTreeGridView1.GetDataTableBySelectedRows();
            //get totalInformation about selected rows
            OA_BusinessObject.TransferOperation ListExportDataObject = new OA_BusinessObject.TransferOperation();
            string WhereAndOrderFields = Filter;
            // The condition is an ID IN list built from the selected rows.
            WhereAndOrderFields = ListExportDataObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(CopyDatatable, ListExportDataObject.IDFieldName) + ")";
            DataTable ExportDataTable = new DataTable();
            if (!ListExportDataObject.ListFillData(ActiveDatabase, ref ExportDataTable, 0, WhereAndOrderFields, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            DataSet TransfertDataSet = ListExportDataObject.ListDataSet;
            // The DataObject holds the DataSet under a custom format name, the only format the
            // paste side looks for.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", TransfertDataSet));
        }

        /// <summary>
        /// Reads a DataSet placed by CopyToClipboard. A missing clipboard object falls back to an
        /// empty DataObject, and any other clipboard content makes the paste do nothing.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet RetrievedDataSet;
            if (iData.GetDataPresent("System.Data.DataSet"))
            {
                // The stored object is cast straight to DataSet.
                RetrievedDataSet = (DataSet)iData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            // Pasted records are always inserted as new records; ListPasteData passes true to
            // DetectCodeAndParent.
            ListPasteData(ActiveDatabase, RetrievedDataSet);
        }

        /// <summary>
        /// Creates a new record for each header row of the first pasted table, fills it from the
        /// row and its lines, and appends each saved record to the grid. Errors from all rows are
        /// collected and shown once at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            // An empty DataSet or header table leaves before any progress bar starts.
            if (PastedDataSet.Tables.Count == 0) return;
            Int32 Count = PastedDataSet.Tables[0].Rows.Count;
            if (Count == 0) return;
            //-------------------------
            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");

            int index = 0;
            // One business object is reused for all rows; DetectCodeAndParent resets it with
            // AddNew for each row.
            OA_BusinessObject.TransferOperation ForPasteOperation = new OA_BusinessObject.TransferOperation();
            int CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting equals the index of the first appended row; for
            // example, with 10 existing rows the cursor ends on row 10.
            int CurrentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Reset so that the entries question comes up only for the first pasted record that
            // needs it.
            FistrQuesTionInPaste = true;
            // An empty table with the error list's schema, used to collect errors across rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(index);
                index++;
                // The previous row's errors move to PasteErrors and the list is cleared, because
                // fillPropertiesFromImportRow fails whenever the list holds any error. Otherwise
                // one bad row would fail every later one.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // Insert mode with IsImport false: the row's ID must be non-empty, the RS fields
                // and Status are not copied, and no result columns are written.
                if (DetectCodeAndParent(row, true, ForPasteOperation) &&
                fillPropertiesFromImportRow(row, PastedDataSet, ForPasteOperation, true, false) &&
                ForPasteOperation.Update())
                {
                    DataRow newDataRow = dataTreeGridView1.SourceDataTable.NewRow();

                    // A placeholder row with the new ID and document number;
                    // ListSynchronizeOneRecord then fills the rest from the view.
                    newDataRow[ForPasteOperation.IDFieldName] = ForPasteOperation.ID;
                    newDataRow["Document number"] = ForPasteOperation.DocumentNumber;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newDataRow);
                    ForPasteOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ForPasteOperation.ViewName, ForPasteOperation.IDFieldName, ForPasteOperation.ID);
                }
            }
            //----------------------
            dataTreeGridView1.RefreshStatistics();
            // The cursor goes to the first pasted row, in the column that was current before.
            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, CurrentRowIndex);
            // The entries answer does not carry over to the next paste.
            CreateEntriesInCasePaste = false;
            MyDORVOTRO_Interface.ProgressFinish();
            // The last row's errors join the collection, which then replaces the error list so
            // that a single ShowErrorMessage shows them all.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
        }

        /// <summary>
        /// Copies one header row and its lines from the DataSet into ImportObject. Header fields
        /// are set only for columns present in the first table; lines come from the second table by
        /// OA_TransactionsID. Existing item rows are marked unchecked and matched or added lines
        /// checked, then unchecked rows are deleted, so only the file's lines remain. Returns false
        /// when any error is queued. IsImport false means the paste path.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.TransferOperation ImportObject,bool InsertImportedRecords, bool IsImport = true)
        {
            // An empty ID cell stops the row at once with an error naming its 1-based position;
            // for example, the fourth row reports [4].
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // Error code 00 is passed with the CheckImportDataSetColumns label as the method
                // name.
                ActiveDatabase.ErrorAdd(00, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            DateTime DateTimeResult;

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                // DateTime.TryParse uses the current culture. An unreadable date adds an error but
                // the copy continues, and the error checks near the end then fail the row.
                if (DateTime.TryParse(row["Document date"].ToString(), out DateTimeResult))
                {
                    ImportObject.DocumentDate = DateTimeResult;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(00, "", "Document date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, 
                                                                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, 
                                                                        "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            //---
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim();
            //---
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre from"))
                ImportObject.CostCentreFrom = row["Cost centre from"].ToString();
            //---
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre to"))
                ImportObject.CostCentreTo = row["Cost centre to"].ToString();
            //---
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
                ImportObject.DocumentComment = row["Comment"].ToString();
            //---
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
            {
                // Checked is a working column, added to ItemsView on first use, that marks which
                // item rows survive this row.
                ImportObject.ItemsView.Columns.Add("Checked",typeof(bool));
            }
            //-----
            if (IsImport)
            {
                // RS numbers, RS IDs and Status come only from imported files, not from pasted
                // data.
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Waybill number"))
                {
                    ImportObject.RS_Waybill_Number = row["RS Waybill number"].ToString();
                }
                //---
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_Waybill_ID"))
                {
                    ImportObject.RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_Waybill_ID"].ToString());
                }
                //---
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Tax document number"))
                {
                    ImportObject.RS_TaxDocument_Number = row["RS Tax document number"].ToString();
                }
                //---
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_TaxDocument_ID"))
                {
                    ImportObject.RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_TaxDocument_ID"].ToString());
                }
                //---
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
                {
                    ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString());
                }
            }
            //---
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Price type"))
            {
                // Price type is copied for both import and paste.
                ImportObject.SalePriceType = MyDORVOTRO_Tools.GetStringValue(row["Price type"].ToString());
            }
            //---
            bool DataSetHasManagerialEntries = MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());
            for (int I = 0; I < ImportObject.ItemsView.Rows.Count; I++)
            {
                // Every existing item row starts unchecked; rows not checked again below are
                // deleted after the line copy.
                ImportObject.ItemsView.Rows[I]["Checked"] = false;
            }
            // Insert mode appends every matching line as a new item row.
            if (InsertImportedRecords)
            {
                DataRow[] Rows;
                // Lines are matched on the header row's OA_TransactionsID value as written in the
                // file; for example, header '12' takes all lines whose OA_TransactionsID is 12.
                Rows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");

                // A header without lines is recorded only for imports. The error is copied into
                // the result columns that ListImportData added, then cleared from the list, so by
                // itself it does not fail the row.
                if (Rows.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                                                        "fillPropertiesFromImportRow", "JaldaDor", 0);
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                for (int I = 0; I < Rows.Length; I++)
                {
                    // A new item row. The fields below are copied one at a time, and each
                    // try/catch leaves a field unchanged when the column is missing or the value
                    // does not fit.
                    ImportObject.ItemsView.Rows.Add();
                    //-----------
                    int RowIndex = ImportObject.ItemsView.Rows.Count - 1;
                    ImportObject.ItemsView.Rows[RowIndex]["Checked"] = true;
                    try { ImportObject.ItemsView.Rows[RowIndex]["OA_ItemsID"] = Rows[I]["OA_ItemsID"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Quantity"] = Rows[I]["Quantity"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Unit"] = Rows[I]["Unit"]; }
                    catch { };
                    try
                    {
                        // A zero register quantity is not copied, so the item keeps its current
                        // value.
                        if (MyDORVOTRO_Tools.GetDoubleValue(Rows[I]["Quantity in register unit"].ToString(), 8) != 0)
                            ImportObject.ItemsView.Rows[RowIndex]["Quantity in register unit"] = Rows[I]["Quantity in register unit"];
                    }
                    catch { };
                    // Accounts are looked up with MyAccount.Get from the cell text. When Get
                    // fails, the account column is left as it was.
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Register parent account"))
                        if (MyAccount.Get(Rows[I]["Register parent account"].ToString(), ActiveDatabase))
                        {
                            ImportObject.ItemsView.Rows[RowIndex]["OA_AccountsID"] = MyAccount.ID;
                        }
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Parent account for destination item"))
                        if (MyAccount.Get(Rows[I]["Parent account for destination item"].ToString(), ActiveDatabase))
                        {
                            ImportObject.ItemsView.Rows[RowIndex]["OA_AccountsIDTo"] = MyAccount.ID;
                        }
                    try { ImportObject.ItemsView.Rows[RowIndex]["Amount"] = Rows[I]["Amount"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Cost centre from"] = Rows[I]["Cost centre from"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Cost centre to"] = Rows[I]["Cost centre to"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Comment"] = Rows[I]["Comment"]; }
                    catch { };
                }
            }
            else
            {
                // Update mode matches lines on the loaded record's ID, not on the file's header
                // value.
                DataRow[] Rows;
                Rows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID + "'");

                if (Rows.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                                                        "fillPropertiesFromImportRow", "JaldaDor", 0);
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                for (int I = 0; I < Rows.Length; I++)
                {
                    int ImportEntryID = MyDORVOTRO_Tools.GetIntValue(Rows[I]["OA_ManagerialEntriesID"].ToString());
                    int RowIndex = MyDORVOTRO_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", ImportEntryID.ToString(),0);
                    if (RowIndex == -1)
                    {
                        //this is new row
                        ImportObject.ItemsView.Rows.Add();
                        RowIndex = ImportObject.ItemsView.Rows.Count - 1;
                    }

                    ImportObject.ItemsView.Rows[RowIndex]["Checked"] = true;
                    // Update mode also copies OA_TransactionsID and OA_StockUnitsID.
                    try { ImportObject.ItemsView.Rows[RowIndex]["OA_TransactionsID"] = Rows[I]["OA_TransactionsID"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["OA_ItemsID"] = Rows[I]["OA_ItemsID"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["OA_StockUnitsID"] = Rows[I]["OA_StockUnitsID"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Quantity"] = Rows[I]["Quantity"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Unit"] = Rows[I]["Unit"]; }
                    catch { };
                    try
                    {
                        if (MyDORVOTRO_Tools.GetDoubleValue(Rows[I]["Quantity in register unit"].ToString(), 8) != 0)
                            ImportObject.ItemsView.Rows[RowIndex]["Quantity in register unit"] = Rows[I]["Quantity in register unit"];
                    }
                    catch { };
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Register parent account"))
                        if (MyAccount.Get(Rows[I]["Register parent account"].ToString(), ActiveDatabase))
                        {
                            ImportObject.ItemsView.Rows[RowIndex]["OA_AccountsID"] = MyAccount.ID;
                        }
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Parent account for destination item"))
                        if (MyAccount.Get(Rows[I]["Parent account for destination item"].ToString(), ActiveDatabase))
                        {
                            ImportObject.ItemsView.Rows[RowIndex]["OA_AccountsIDTo"] = MyAccount.ID;
                        }
                    try { ImportObject.ItemsView.Rows[RowIndex]["Amount"] = Rows[I]["Amount"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Cost centre from"] = Rows[I]["Cost centre from"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Cost centre to"] = Rows[I]["Cost centre to"]; }
                    catch { };
                    try { ImportObject.ItemsView.Rows[RowIndex]["Comment"] = Rows[I]["Comment"]; }
                    catch { };
                }
            }
            //---
            for (int I = 0; I < ImportObject.ItemsView.Rows.Count; I++)
            {
                // Rows left unchecked are marked deleted here and removed from ItemsView by
                // AcceptChanges.
                bool ItemWasChecked = MyDORVOTRO_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[I]["Checked"].ToString());
                if (!ItemWasChecked)
                {
                    ImportObject.ItemsView.Rows[I].Delete();
                }
            }
            ImportObject.ItemsView.AcceptChanges();
            //-----------
            if (ActiveDatabase.IsError()) return false;
            //-----------
            //Create entries
            if (IsImport)
            {
                // Imports follow the header row's Has entries value, which import checking
                // requires as a column: entries are created when it is true and cleared otherwise.
                if (DataSetHasManagerialEntries)
                {
                    ImportObject.CreateTransactionEntries();
                }
                else
                {
                    ImportObject.ClearTransactionEntries();
                }
            }
            else
            {
                // Paste: when a record does not already reflect its information in entries, the
                // user is asked once per paste whether to create them. If a saved do-not-show
                // setting applies, a second setting supplies the answer instead.
                if (!ImportObject.ReflectInformationInEntries)
                {
                    if (FistrQuesTionInPaste)
                    {
                        // The setting under FormTransferOperationUpdate-CreateEntries decides
                        // whether the question dialog appears.
                        bool DoNotShow = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormTransferOperationUpdate-CreateEntries", "False", MyDORVOTRO_Interface));
                        if (!DoNotShow)
                        {
                            FormManagerialEntryQuestion ShowMessage = new FormManagerialEntryQuestion("FormTransferOperationUpdate", ActiveDatabase, MyDORVOTRO_Interface, false);
                            DialogResult DRMessage = ShowMessage.ShowDialog();
                            // Only OK means create entries; any other result leaves
                            // CreateEntriesInCasePaste as it was.
                            if (DRMessage == DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else
                        {
                            CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormTransferOperationUpdate-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface));
                        }
                    }//if(FistrQuesTionInPaste)
                    // Cleared after the first record that reaches this branch, so later records
                    // reuse CreateEntriesInCasePaste.
                    FistrQuesTionInPaste = false;
                }//if (!ImportObject.ReflectInformationInEntries)
                // Entries are created when the record already reflects its information in entries
                // or the paste-wide answer is yes.
                if(ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste)
                {
                    ImportObject.CreateTransactionEntries();
                }
            }
            //------
            if (ActiveDatabase.ErrorsCount() > 0) return false;
            // Reached only when no error is counted, including the date error above.
            return true;
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// The grid's copy and paste events use the same clipboard code as the buttons.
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
        //-----------
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }
        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened, once the grid's delete run ends.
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
        /// Opens the binary documents dialog for the current row's record and waits for it to
        /// close. The row is then resynchronized so that changes made there show in the grid.
        /// Without a current row nothing happens.
        /// </summary>
        private void ShowAttach()
        {
            int ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            // The ID must parse as an int; int.Parse throws otherwise.
            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyTransferOperation.IDFieldName].ToString());
            FormBinaryDocuments FR = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ID);
            //---------------
            FR.ShowDialog();
            //---------------
            MyTransferOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyTransferOperation.ViewName, MyTransferOperation.IDFieldName, ID);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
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
        /// Replaces the grid's log view with FormRecordLog for OA_Transactions. It uses the current
        /// record's OA_TransactionsID, or 0 when e.RowIndex is negative.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int ID = 0;
            if (e.RowIndex >= 0)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            else
            {
                ID = 0;//--show all log
            }
            // The log form is non-modal and owned by the parent form; restore requests come back
            // through EventMaintRestoreLog.
            FormRecordLog ShowLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", ID,true);
            ShowLog.BeforeFormRestoreLog += EventMaintRestoreLog;
            ShowLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            ShowLog.Show();
        }

        /// <summary>
        /// Hands the chosen log entries to JaldaDorTools for restoring as TransferOperation;
        /// restored records are reported through AfterRestoreLog to GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools Tools = new JaldaDorTools();
            Tools.AfterRestoreLog += GetRestoredRecord;
            Tools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "TransferOperation");
        }

        /// <summary>
        /// Appends a restored record the same way GetUpdateID handles an insert: a placeholder row
        /// with the ID, synchronization from the view, then the cursor and focus restored.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            DataRow newDataRow;
            newDataRow = dataTreeGridView1.SourceDataTable.NewRow();
            newDataRow[MyTransferOperation.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(newDataRow);
            MyTransferOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyTransferOperation.ViewName, MyTransferOperation.IDFieldName, e.IDValue);
            int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyTransferOperation.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(ColIndex, RowIndex);
            dataTreeGridView1.Focus();

        }
        //-----------
        private void FormTransferOperations_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing, which has already saved settings and raised
            // GetTransferOperationsID, so the list, the helpers and the grid are released here.
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyTransferOperation.Dispose();
            MyAccount.Dispose();
            dataTreeGridView1.Dispose();
            // Optional forced collection, controlled by the same EnableLaunchGCC setting as
            // RefreshGrid.
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }
    }
}
