using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    #region Events
    public partial class FormOrdersOfTransfers : Form, TranslateMDI
    {
        #region GetOrdersOfTransfersOperationsIDEventHandler

        /// <summary>
        /// Raised once from FormClosing with SelectedIDs and OKClicked, so a subscriber is told of
        /// every close and uses the flag to tell Choose apart from Close or Esc.
        /// </summary>
        public event GetOrdersOfTransfersOperationsIDEventHandler GetOrdersOfTransfersOperationsID;

        /// <summary>
        /// Invokes the event only when a handler is attached, because with no subscribers the
        /// delegate is null and calling it would throw.
        /// </summary>
        protected virtual void OnGetOrdersOfTransfersOperationsID(GetOrdersOfTransfersOperationsIDEventArgs e)
        {
            if (GetOrdersOfTransfersOperationsID != null)
                GetOrdersOfTransfersOperationsID(this, e);
        }

        #endregion
    }
    #endregion

    #region Constructors

    public partial class FormOrdersOfTransfers
    {
        /// <summary>
        /// Passed as the last argument to the grid's SetDataSourse in Init and used as it stands.
        /// </summary>
        private string TaskMenuGUID = "C996BECD-7441-4D07-988D-4A1C2190383D";

        /// <summary>
        /// One comma-separated column list per table: entry 0 for the header table and entry 1 for
        /// the item table. ListImportData requires the imported DataSet to have exactly this many
        /// tables, and export and the import result form get the same array. Both lists start with
        /// OA_TransactionsID, which links item rows to their header row.
        /// </summary>
        private string[] ColumnNamesForImport = new string[] { "OA_TransactionsID,Document date,Comment,Document number,Cost centre from,Cost centre to,Price type,Status"
                                                              ,"OA_TransactionsID,OA_ManagerialEntriesID,OA_ItemsID,Unit,Quantity,Amount,Quantity in register unit,Cost centre from,Cost centre to,Comment"};
        /// <summary>
        /// FilterXML is the filter in the XML form the grid works with; Filter is the WHERE text
        /// derived from it by GetWHERE_From_FilterXML; SORT_String is the sort clause. Load,
        /// refresh, export and copy read all three, and FormClosing saves them.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        /// <summary>
        /// In the selection constructor this first holds the caller's filter XML. Init moves that
        /// into FilterXML and then overwrites Filter with the derived WHERE text.
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// Part of every settings key, so saved filter and sort are kept per form and per database.
        /// </summary>
        private string DBName;

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Besides the connections, this supplies the shared ErrorDataTable that loading, deleting,
        /// importing and pasting add to, read and clear.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// List-level business object. Its IDFieldName and ViewName name the key column and view
        /// used to read ids from grid rows and to sync single rows after edits, attachments and log
        /// restores.
        /// </summary>
        OrdersOfTransfers MyOrdersOfTransfersOperation = new OrdersOfTransfers();
        /// <summary>
        /// Reused for every account-code lookup while filling item rows, so its ID always holds the
        /// result of the latest successful Get.
        /// </summary>
        Account MyAccount = new Account();
        /// <summary>
        /// Assigned only in TranslateMDIForm. The delete handler reads its BaseName when reporting
        /// errors.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Decides which of the two connection fields the constructors fill; the other one stays
        /// null.
        /// </summary>
        private bool isDBCompactEdition;

        private DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Filled by ListFillData in Init and replaced by ListRefresh in RefreshGrid. The grid gets
        /// it through SetDataSourse and later through e.pDatatable.
        /// </summary>
        System.Data.DataTable DataTable = new DataTable();
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Only the selection constructor sets this; the other constructor leaves it false. Init
        /// uses it to hide the buttons and resize the grid, and KeyDown uses it to decide whether
        /// Enter chooses.
        /// </summary>
        private bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// After Choose, SelectedIDs lists the IDs of all selected rows and SelectedID holds the
        /// last one: selected rows with IDs 5 and 9 give "5,9" and 9. On entry, SelectedIDs from
        /// the caller marks the rows Load selects.
        /// </summary>
        public int SelectedID = 0; // selected refference type   		
        public string SelectedIDs = "";

        /// <summary>
        /// Set only when buttonOK_Click completes with at least one row selected, just before the
        /// form closes.
        /// </summary>
        private bool OKClicked;
        private bool FistrQuesTionInPaste;
        private bool CreateEntriesInCasePaste;

        /// <summary>
        /// Constructor without selection arguments. InitializeComponent has to run before Init,
        /// because Init changes controls it creates.
        /// </summary>
        public FormOrdersOfTransfers(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            if (isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;

            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            // Exceptions from Init are added to the database error table instead of being thrown,
            // so the form is still constructed with whatever Init managed to set up.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Selection constructor. pSelectedIDs preselects rows in Load, pFilter_String is filter
        /// XML that Init converts to WHERE text, and an empty pSORT_String makes Init fall back to
        /// the sort saved for selection mode.
        /// </summary>
        public FormOrdersOfTransfers(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface,
         string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;

            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            if (Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;

            try
            {
                // As in the other constructor, a failure inside Init is logged into the error
                // table and not rethrown.
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Lays out the controls for the show mode, turns on every grid feature, resolves filter
        /// and sort, loads the data, binds it with the toolstrips and the Tools menu, translates
        /// the captions and finally reports queued errors.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // As an MDI child the grid fills the form and the Choose and Close buttons are
                // hidden. The dialog branch sets Application.UseWaitCursor and calls DoEvents so
                // the wait cursor shows before the load blocks the UI thread.
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;
                // The toolstrips are hidden at design time. In dialog mode they are shown with
                // AutoSize off, so the widths set at design time are the ones read when they are
                // placed below.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // The strips sit side by side: with design widths of 179 and 354, Tools starts at
                // x 179 and Miscellaneous at x 533, and the grid starts just below the action
                // strip.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // With the button row, the grid ends 2 px above Choose. Without it, the grid also
                // takes the button height. With the design values (Choose at y 389 and 24 high,
                // action strip 25 high at y 0) that is 389-25-2=362 against 389-25+24-2=386.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }
            // Every grid feature is on. The grid's insert, update, delete, export, import, log,
            // attach, copy and paste events are all handled further down in this class.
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

            // An MDI child reads filter XML and sort from settings keyed by form name plus "/"
            // plus DBName. Selection mode takes the filter from the caller and reads a saved sort
            // under the "/Selection" key only when none was passed, so the two modes keep separate
            // sorts.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            // On a failed load the errors are shown, but binding still goes ahead with whatever
            // the table holds.
            if (!(MyOrdersOfTransfersOperation.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false, 0)))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Passes the current FilterXML and SORT_String along with the toolstrips, the Tools
            // menu and TaskMenuGUID, so the grid starts with the same filter and sort that were
            // used to load the rows.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyOrdersOfTransfersOperation.ViewName, this.Name, MyORIS_Interface,
                 FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Reports any errors queued in ActiveDatabase while loading, binding or translating.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String. The filter and refresh
        /// handlers pass the result back to the grid through e.pDatatable. The old reference is
        /// cleared first so that, with EnableLaunchGCC set to "1", GC.Collect can free the old
        /// table before the new one is built.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
            MyOrdersOfTransfersOperation.ListRefresh(ref DataTable, Filter, SORT_String, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        #region TranslateMDIForm
        /// <summary>
        /// Translates the form's captions and keeps the returned resource manager in LocRM for
        /// later error reporting.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }
        #endregion

        #endregion

        #region FormFunctions
        /// <summary>
        /// Restores saved form options, shows pending errors, focuses the inner grid, then selects
        /// the rows whose IDs are listed in SelectedIDs.
        /// </summary>
        private void FormOrdersOfTransfers_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyOrdersOfTransfersOperation.IDFieldName);
        }
        /// <summary>
        /// Runs on Choose, Close, Esc or the title-bar close. It saves filter and sort under the
        /// keys Init reads (only the sort in selection mode, since the filter there comes from the
        /// caller), saves grid style and form options, then raises the selection event.
        /// </summary>
        private void FormOrdersOfTransfers_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
             
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            OnGetOrdersOfTransfersOperationsID(new GetOrdersOfTransfersOperationsIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Filter must be rebuilt from the new XML before RefreshGrid, because RefreshGrid reads
        /// Filter. The reloaded table goes back to the grid in e.pDatatable.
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
        /// Cancels the grid's own inline insert and opens the update form in add mode (action 0).
        /// The Duplicate flag makes CallFormUpdate pass the current row's ID.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }
        /// <summary>
        /// Reloads with the current filter and sort and hands the fresh table to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Called once for each row being deleted. The first call starts a progress bar sized to
        /// RowsForDelete. A failed delete closes the progress bar, cancels the grid's removal of
        /// the row and shows the errors; AfterEndDelete closes the progress bar after a run that
        /// succeeds.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            // The ID is read from the source table row at e.RowIndex. int.Parse throws when that
            // cell is empty or not numeric.
            if (!(MyOrdersOfTransfersOperation.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]
                [MyOrdersOfTransfersOperation.IDFieldName].ToString()), ActiveDatabase, true)))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            MyORIS_Interface.Progress(-1);
        }
        /// <summary>
        /// Cancels inline editing and opens the update form in edit mode (action 1) for the current
        /// row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }
        /// <summary>
        /// Builds SelectedIDs from every selected row. When no row is selected the grid's
        /// required-value alarm fires and the form stays open; otherwise the dialog result is OK
        /// and Close sends FormClosing, which raises the event.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] rows = dataTreeGridView1.GetSelectedRowIndexes();

            // A null array and an empty one both end up in the alarm branch below.
            if (rows != null)
            {
                if (rows.Length > 0)
                {
                    for (int i = 0; i < rows.Length; i++)
                    {
                        if (SelectedIDs != "")
                            SelectedIDs += ",";
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[rows[i]][MyOrdersOfTransfersOperation.IDFieldName];
                        SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[rows[i]][MyOrdersOfTransfersOperation.IDFieldName].ToString());
                    }
                }
            }
            if (rows == null || rows.Length == 0)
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

        /// <summary>
        /// Callers pass 0 for add and 1 for edit; 2 returns at once. Edit and duplicate need a
        /// current row and do nothing without one. The update form is shown modeless and owned by
        /// this form, so this method returns at once and the grid is updated later in GetUpdateID.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2)
                return;

            int rowIndex = dataTreeGridView1.GetGridViewColIndex();
            int colIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            // Only a plain add passes ID 0. Duplicating the row with ID 42 opens the form with
            // action 0 and ID 42.
            if (pUpdateAction > 0 || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1)
                    return;
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]
                    [MyOrdersOfTransfersOperation.IDFieldName].ToString());
            }

            FormOrdersOfTransfersUpdate fFormOrdersOfTransfersOperationUpdate = new FormOrdersOfTransfersUpdate(pUpdateAction, ID, ActiveDatabase
                , MyORIS_Interface, null, 0);
            // Subscribed before Show, so the update form's confirmation reaches GetUpdateID.
            fFormOrdersOfTransfersOperationUpdate.GetOrdersOfTransfersUpdateID += new GetOrdersOfTransfersUpdateIDEventHandler(GetUpdateID);
            fFormOrdersOfTransfersOperationUpdate.Owner = this;
            fFormOrdersOfTransfersOperationUpdate.Show();
        }
        /// <summary>
        /// Acts only when the update form reports OK. For UpdateAction 0 a placeholder row holding
        /// only the new ID is appended so ListSynchronizeOneRecord has a row to fill from the view;
        /// edits resync the existing row. The record is then found in the displayed grid by ID,
        /// statistics are refreshed and the cursor is moved to it.
        /// </summary>
        private void GetUpdateID(object selder, GetOrdersOfTransfersUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                int rowIndex = dataTreeGridView1.GetGridViewColIndex();

                if (e.UpdateAction == 0)
                {
                    DataRow TempRow;
                    TempRow = dataTreeGridView1.SourceDataTable.NewRow();
                    TempRow[MyOrdersOfTransfersOperation.IDFieldName] = MyORIS_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(TempRow);
                }
                MyOrdersOfTransfersOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                    MyOrdersOfTransfersOperation.ViewName, MyOrdersOfTransfersOperation.IDFieldName, MyORIS_Tools.GetIntValue(e.IDValue));

                int colIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyOrdersOfTransfersOperation.IDFieldName, e.IDValue, 0, false, false);
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(rowIndex, colIndex);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Each Edit and Tools menu item and its toolbar twin call the same grid method, so both
        /// paths behave the same.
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
        /// <summary>
        /// The import form is opened with the same arguments from the toolbar and the menu.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Reads the chosen file into a DataSet with the import type and path the grid collected,
        /// then writes the records through ListImportData. A read failure is reported from
        /// ImportData's own description, a write failure from the database error table. The written
        /// records are then reloaded by ID, merged into the grid and listed in the result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataSet ImportedDataSet = new DataSet();
            ImportData MyImportData = new ImportData();
            OrdersOfTransfers objImport = new OrdersOfTransfers();

            bool Succeeded = true;
            bool ListSucceeded = true;

            Succeeded = MyImportData.ImportDataSet(MyORIS_Interface, ref ImportedDataSet, dataTreeGridView1.ImportType
                , dataTreeGridView1.ImportFilePathAndName, true, false);

            if (Succeeded)
                ListSucceeded = ListImportData (ActiveDatabase, ImportedDataSet, e.InsertImportedRecords, objImport);

            Cursor.Current = Cursors.Default;

            if (!Succeeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!ListSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            // No header rows means nothing was written, so there is nothing to merge.
            if (ImportedDataSet.Tables[0].Rows.Count == 0)
                return;

            // Builds an IN(...) filter from the ID column of the imported header table, using the
            // OA_ImportSucceeded column ListImportData added. After a successful row that column
            // holds the database ID written back by ListImportData.
            DataTable MergeDataTable = objImport.GetDataTable(ActiveDatabase, 0, objImport.IDFieldName + " IN(" +
                 MyVELVETRO_Tools.ConcatenateIDs(ImportedDataSet.Tables[0], objImport.IDFieldName, "OA_ImportSucceeded", "0", ",") +
                  ")" , "", 0);

            // The result form and the cursor move happen only when merging into the grid returns
            // true.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(MergeDataTable, ref dataTreeGridView1, objImport.IDFieldName))
            {
                FormFormImportResult MyResultForm = new FormFormImportResult(ImportedDataSet, MyORIS_Interface, dataTreeGridView1
                                                                                   , MyOrdersOfTransfersOperation.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyResultForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyResultForm.Show();

                // Moves the cursor to the first merged record. If MergeDataTable has no rows,
                // Rows[0] throws and the empty catch leaves the cursor where it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, objImport.IDFieldName
                       , MergeDataTable.Rows[0][objImport.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Checks the table count, translates both tables' column headers back to the internal
        /// names in ColumnNamesForImport, validates them, then for each header row creates or loads
        /// a record, fills it and saves it. Row failures are recorded in that row's status columns;
        /// after a completed loop the method returns true.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, OrdersOfTransfers ImportObject)
        {
            // A file with a different table count goes straight to CheckImportDataSetColumns,
            // which logs "Wrong number of tables" and returns false, so Tables[1] is never read
            // from a one-table file.
            if (ColumnNamesForImport.Length != ImportedDataSet.Tables.Count)
                return CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords);
            // Must come before the column check and before the reads by name such as "Document
            // date", which use the untranslated names.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
                return false;

            int rc = ImportedDataSet.Tables[0].Rows.Count;
            if (rc == 0)
                return true;

            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool result = true;
            int i = 0;

            // Status columns are added once, after validation. The result form and the ID
            // concatenation in ImporFormOKClick read them.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            int ErrorRowIndex;

            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;

                MyORIS_Interface.Progress(i);
                i++;

                // The && chain short-circuits: filling runs only after the record was created or
                // loaded, and Update only after filling returned true.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords)
                    && ImportObject.Update())
                {
                    // Writing the saved ID back into the import row lets the caller reload exactly
                    // these records afterwards.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the last error row is copied into the import row. The shared table is
                    // then cleared so the next row's checks see only that row's errors. When the
                    // table is empty the index is -1 and the row keeps no error code.
                    ErrorRowIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorRowIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorRowIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorRowIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorRowIndex);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyORIS_Interface.ProgressFinish();
            return result;
        }

        /// <summary>
        /// Resets the reused business object for the next row: insert mode calls AddNew, update
        /// mode loads the record whose ID is in the row. Either failure returns false and leaves
        /// its error in ActiveDatabase. Paste always passes insert mode.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OrdersOfTransfers ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!(ImportObject.AddNew(ActiveDatabase)))
                    return false;
            }
            else
            {
                if (!(ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The count check comes first. A one-table file logs "[1]. Must be [2]." and returns false
        /// before any table is indexed.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count +
                  "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "]."
                    , MyORIS_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, (Path.GetFileName(Assembly.GetExecutingAssembly().Location)),
                    this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                // Every table named in ColumnNamesForImport is checked in turn; the first one that
                // fails ends the check with false.
                if (!(CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Requires an OA_TransactionsID column in the given table and logs error 51003 when it is
        /// missing.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {

                if (!(MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_TransactionsID")))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_TransactionsID", ""
                            , ErrorTypeENUM.ErrorType_Error, (Path.GetFileName(Assembly.GetExecutingAssembly().Location)), this.GetType().Name
                            , "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before the focused control. In MDI mode keys are
        /// ignored. Esc closes and Enter chooses (only when the Choose button is shown), each only
        /// when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormOrdersOfTransfers_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    Close();
            }
            else if (e.KeyCode == Keys.Return)
            {
                // buttonOK_Click does not read its sender or event arguments, so passing nulls is
                // fine.
                if (ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Keeps the sort chosen in the grid so RefreshGrid, export, copy and the settings saved on
        /// close all use it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Saves the grid style only when the style is new.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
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
        /// The extra button returns "-1" to ask for a full grid refresh, or a comma-separated ID
        /// list of records to resync. For "12,15" the records are loaded with the filter ID IN
        /// (12,15), each one is synced into the grid source, and the cell of record 12 becomes
        /// current.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                return;
            }

            OrdersOfTransfers ForSyncronization = new OrdersOfTransfers();
            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, 0);

            // A true result from ShowErrorMessage stops the sync before the grid is touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
                return;

            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable myTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref myTable, ForSyncronization.IDFieldName, ReturnValues[i]);

                    dataTreeGridView1.Refresh();
                    dataTreeGridView1.SetCurrentCellByID(MyORIS_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                }));
        }

        /// <summary>
        /// Clicking the main part of the split button opens the same drop-down as its arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        #endregion

        #region Export and Import
        /// <summary>
        /// Cancels the grid's own export and exports the full records through the business object
        /// instead. With ExportSelectedRecords the current filter is replaced by an ID list of the
        /// chosen rows: rows 3 and 7 give ID IN (3,7).
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;

            OrdersOfTransfers ExportOrdersOfTransfers = new OrdersOfTransfers();
            string MyFilter = Filter;

            if (e.ExportSelectedRecords)
                MyFilter = ExportOrdersOfTransfers.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport
                    , ExportOrdersOfTransfers.IDFieldName, true) + ")";

            DataTable TMPDataTable = new DataTable();

            // The export below reads ExportOrdersOfTransfers.ListDataSet after this call, not
            // TMPDataTable.
            if (!ExportOrdersOfTransfers.ListFillData(ActiveDatabase, ref TMPDataTable, 0, MyFilter, SORT_String, true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            ExportData MyExportData = new ExportData();
            // With visible columns only, the header table follows the main grid's columns, and the
            // item table follows the column order and hidden columns in the saved style of the
            // items grid in the update form. The ID, OA_ManagerialEntriesID and OA_ItemsID names
            // are passed alongside as a separate list.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportOrdersOfTransfers.ListDataSet.Tables[0], ExportOrdersOfTransfers.IDFieldName, dataTreeGridView1.treeGridView1);

                String GridStyleXml = dataTreeGridView1.GetGridStyleXML("FormOrdersOfTransfersUpdate/OrdersOfTransfersItems/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColumnNewOrder = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(GridStyleXml);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(GridStyleXml);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportOrdersOfTransfers.ListDataSet.Tables[1], ExportOrdersOfTransfers.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, ColumnNewOrder, NotVisibleColumns);
            }

            // The exporter gets the same ColumnNamesForImport lists that the importer checks.
            if (!(MyExportData.ExportDataSet(MyORIS_Interface, ExportOrdersOfTransfers.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport,
                         true, false, true, e.AdddRelationHyperlins, ExportOrdersOfTransfers.IDFieldName, "", this.GetType().Namespace)))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);


        }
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
        /// Reloads the full records for the selected rows with an ID IN(...) filter and puts the
        /// business object's ListDataSet on the clipboard. Paste reads the header rows from
        /// Tables[0] and their items from Tables[1].
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable TMPDataTable = new DataTable();
            TMPDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            OrdersOfTransfers ExportOrdersOfTransfers = new OrdersOfTransfers();
            string MyFilter = Filter;

            MyFilter = ExportOrdersOfTransfers.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMPDataTable
                    , ExportOrdersOfTransfers.IDFieldName, true) + ")";

            DataTable TMPDataTable2 = new DataTable();

            if (!ExportOrdersOfTransfers.ListFillData(ActiveDatabase, ref TMPDataTable2, 0, MyFilter, SORT_String, true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet CopyDataSet = ExportOrdersOfTransfers.ListDataSet;

            // PasteFromClipboard looks for the same "System.Data.DataSet" format name, so the two
            // names must stay equal.
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", CopyDataSet));
        }
        private void PasteFromClipboard ()
        {
            // With no clipboard object an empty DataObject is used, so the format check fails and
            // paste returns without changes.
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedDataSet;
            if (iData.GetDataPresent("System.Data.DataSet"))
                PastedDataSet = (System.Data.DataSet)(iData.GetData("System.Data.DataSet"));
            else
                return;

            ListPasteData(ActiveDatabase, PastedDataSet);
        }
        /// <summary>
        /// Each pasted header row becomes a new record (insert mode). IsImport is false, so Status
        /// is not copied and a header without items raises no error. A saved record gets a
        /// placeholder row holding its ID and document number, which is then synced from the view.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0) return;
            int rc = PastedDataSet.Tables[0].Rows.Count;
            if (rc == 0) return;
            MyORIS_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int i = 0;

            OrdersOfTransfers PasteObject = new OrdersOfTransfers();
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            int rowIndex = dataTreeGridView1.CurrentColumnIndex;
            int colIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Set at the start of every paste; this and CreateEntriesInCasePaste at the end are
            // the only places the shown code touches these flags.
            FistrQuesTionInPaste = true;

            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(i);
                i++;
                // Earlier errors are merged into PasteErrors before the shared table is cleared,
                // so they are kept. Each row's checks in fillPropertiesFromImportRow then see only
                // that row's errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // In insert mode, item rows are matched by the pasted row's own OA_TransactionsID,
                // so each header brings along the items copied with it.
                if (DetectCodeAndParent(row, true, PasteObject)
                    && fillPropertiesFromImportRow(row, PastedDataSet, PasteObject, true, false) 
                    && PasteObject.Update() )
                {
                    DataRow TempRow;
                    TempRow = dataTreeGridView1.SourceDataTable.NewRow();
                    TempRow[PasteObject.IDFieldName] = PasteObject.ID;
                    TempRow["Document number"] = PasteObject.DocumentNumber;
                    dataTreeGridView1.SourceDataTable.Rows.Add(TempRow);
                    PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                        PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                }
            }

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(rowIndex, colIndex);

            CreateEntriesInCasePaste = false;

            MyORIS_Interface.ProgressFinish();
            // After the loop the last row's errors are collected as well. The full set is put back
            // into the shared table and shown once.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies one header row and its item rows onto the business object. The ID cell must not
        /// be empty. Header fields are set only when their column exists, so missing columns keep
        /// the values from AddNew or Get. Existing item rows are marked unchecked, imported ones
        /// checked, and unchecked rows are removed at the end. Returns false if any error is
        /// queued.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OrdersOfTransfers ImportObject, bool InsertImportedRecords, bool IsImport = true)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based: the third row of the table is reported as [3].
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] " +
                  "<T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]"
                    , "", ErrorTypeENUM.ErrorType_Error, (Path.GetFileName(Assembly.GetExecutingAssembly().Location)),
                    this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                DateTime date;
                // An unparsable date is logged but filling goes on. The logged error then makes
                // the final check return false.
                if (DateTime.TryParse(row["Document date"].ToString(), out date))
                    ImportObject.DocumentDate = date;
                else
                    ActiveDatabase.ErrorAdd(0, "", "Document date" +
                     "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]"
                     , "", ErrorTypeENUM.ErrorType_Error, (Path.GetFileName(Assembly.GetExecutingAssembly().Location)),
                     this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre from"))
                ImportObject.CostCentreFrom = row["Cost centre from"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre to"))
                ImportObject.CostCentreTo = row["Cost centre to"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
                ImportObject.DocumentComment = row["Comment"].ToString();
            // The "Checked" column is added to the items table once, when missing. The reused
            // object keeps it for later rows.
            if (!MyORIS_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
                ImportObject.ItemsView.Columns.Add("Checked", typeof(bool));
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Price type"))
                ImportObject.SalePriceType = MyORIS_Tools.GetStringValue(row["Price type"].ToString());
            if (IsImport)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
                    ImportObject.Status = MyORIS_Tools.GetStringValue(row["Status"].ToString());
            }
            // Unmarking every existing item first means items not present in the import are
            // deleted below.
            for (int j = 0; j < ImportObject.ItemsView.Rows.Count; j++)
                ImportObject.ItemsView.Rows[j]["Checked"] = false;

            if (InsertImportedRecords)
            {
                // The value is quoted into the Select filter: header OA_TransactionsID 15 gives
                // [OA_TransactionsID]= '15'.
                DataRow[] Rows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");
                // For an import, a header with no matching items gets error 51195. That error is
                // copied into the row's status columns and then cleared from the shared table.
                if (Rows.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() +
                            " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error
                            , (Path.GetFileName(Assembly.GetExecutingAssembly().Location)),
                            this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                // Each matching item becomes a new item row. Every cell copy sits in its own try
                // with an empty catch, so a column missing from either table is skipped and the
                // rest still copy.
                for (int i = 0; i < Rows.Length; i++)
                {
                    ImportObject.ItemsView.Rows.Add();
                    int arRId = ImportObject.ItemsView.Rows.Count - 1;
                    ImportObject.ItemsView.Rows[arRId]["Checked"] = true;
                    try
                    {
                        ImportObject.ItemsView.Rows[arRId]["OA_ItemsID"] = Rows[i]["OA_ItemsID"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[arRId]["Quantity"] = Rows[i]["Quantity"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[arRId]["Unit"] = Rows[i]["Unit"];
                    }
                    catch { }
                    try
                    {
                        // The register-unit quantity is copied only when it parses to a nonzero
                        // value; otherwise the item row keeps what it had.
                        if (MyORIS_Tools.GetDoubleValue(Rows[i]["Quantity in register unit"].ToString(), 8) != 0)
                            ImportObject.ItemsView.Rows[arRId]["Quantity in register unit"] = Rows[i]["Quantity in register unit"];
                    }
                    catch { }
                    // The account code is resolved through MyAccount. When the column is missing
                    // or Get fails, the item's account ID stays as it was.
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Register parent account") && MyAccount.Get(Rows[i]["Register parent account"].ToString(), ActiveDatabase, true))
                        ImportObject.ItemsView.Rows[arRId]["OA_AccountsID"] = MyAccount.ID;
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Parent account for destination item") && MyAccount.Get(Rows[i]["Parent account for destination item"].ToString(), ActiveDatabase, true))
                        ImportObject.ItemsView.Rows[arRId]["OA_AccountsIDTo"] = MyAccount.ID;
                    try
                    {
                        ImportObject.ItemsView.Rows[arRId]["Amount"] = Rows[i]["Amount"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[arRId]["Cost centre from"] = Rows[i]["Cost centre from"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[arRId]["Cost centre to"] = Rows[i]["Cost centre to"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[arRId]["Comment"] = Rows[i]["Comment"];
                    }
                    catch { }
                }
            }
            else
            {
                // In update mode items are matched by the loaded record's ID, not by the value in
                // the import row.
                DataRow[] Rows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");
                if (Rows.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() +
                            " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error
                            , (Path.GetFileName(Assembly.GetExecutingAssembly().Location)),
                            this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

                for (int i = 0; i < Rows.Length; i++)
                {
                    int OAManagerialEntriesID = MyORIS_Tools.GetIntValue(Rows[i]["OA_ManagerialEntriesID"].ToString());
                    // An existing item with the same OA_ManagerialEntriesID is updated in place.
                    // FindInDataTable returns -1 when there is none, and then a new item row is
                    // added.
                    int rowId = MyORIS_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", OAManagerialEntriesID.ToString(), 0, false);
                    if (rowId == -1)
                    {
                        ImportObject.ItemsView.Rows.Add();
                        rowId = ImportObject.ItemsView.Rows.Count - 1;
                    }
                    ImportObject.ItemsView.Rows[rowId]["Checked"] = true;
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["OA_TransactionsID"] = Rows[i]["OA_TransactionsID"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["OA_ItemsID"] = Rows[i]["OA_ItemsID"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["OA_StockUnitsID"] = Rows[i]["OA_StockUnitsID"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["Quantity"] = Rows[i]["Quantity"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["Unit"] = Rows[i]["Unit"];
                    }
                    catch { }
                    try
                    {
                        if (MyORIS_Tools.GetDoubleValue(Rows[i]["Quantity in register unit"].ToString(), 8) != 0)
                            ImportObject.ItemsView.Rows[rowId]["Quantity in register unit"] = Rows[i]["Quantity in register unit"];
                    }
                    catch { }
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Register parent account") && MyAccount.Get(Rows[i]["Register parent account"].ToString(), ActiveDatabase, true))
                        ImportObject.ItemsView.Rows[rowId]["OA_AccountsID"] = MyAccount.ID;
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Parent account for destination item") && MyAccount.Get(Rows[i]["Parent account for destination item"].ToString(), ActiveDatabase, true))
                        ImportObject.ItemsView.Rows[rowId]["OA_AccountsIDTo"] = MyAccount.ID;
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["Amount"] = Rows[i]["Amount"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["Cost centre from"] = Rows[i]["Cost centre from"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["Cost centre to"] = Rows[i]["Cost centre to"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[rowId]["Comment"] = Rows[i]["Comment"];
                    }
                    catch { }
                }
            }

            // Removes items still unchecked. AcceptChanges then commits the removals, so ItemsView
            // holds only the imported items when Update runs.
            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
                if (!MyORIS_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[i]["Checked"].ToString()))
                    ImportObject.ItemsView.Rows[i].Delete();
            ImportObject.ItemsView.AcceptChanges();

            // Any queued error fails the row, including the date and missing-item errors recorded
            // above.
            if (ActiveDatabase.IsError())
                return false;
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;

            return true;
        }
        #endregion

        #region Sort/Group/Filter

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// The grid's own copy and paste events go through the same methods as the toolbar and
        /// menu.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// The grid's duplicate reaches BeforeInsert with the Duplicate flag set.
        /// </summary>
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
        /// Closes the progress bar started in BeforeStartDelete once the whole delete run has
        /// finished.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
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
        /// Opens the binary documents form modally for the current record, then resyncs that row so
        /// any change made there shows in the list. Does nothing when no row is current.
        /// </summary>
        private void ShowAttach()
        {
            int currentRecordID = 0;

            if (dataTreeGridView1.CurrentRowIndex == -1)
                return;
            currentRecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]
                    [MyOrdersOfTransfersOperation.IDFieldName].ToString());

            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface
                                                                                     , currentRecordID, 0, 0, false, 0 ,0, 0, 0);
            MyFormBinaryDocuments.ShowDialog();
            MyOrdersOfTransfersOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyOrdersOfTransfersOperation.ViewName, MyOrdersOfTransfersOperation.IDFieldName, currentRecordID);
        }

        /// <summary>
        /// The grid's own attach request opens the same modal form as the toolbar and menu.
        /// </summary>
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
        /// Rows whose "Linked operations" value is not empty get the BackColorAlreadyUsed
        /// background; all others get white. The grid row index is used as the SourceDataTable row
        /// index, and the empty catch ignores indexes or columns that do not exist.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow myRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                if (myRow["Linked operations"] != null && myRow["Linked operations"].ToString() != "")
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorAlreadyUsed;
                else
                    e.CellStyle.BackColor = Color.White;
            }
            catch { }
        }
        #endregion

        #region Logging and Binary documets
        /// <summary>
        /// Cancels the grid's own log view and opens the record log for the OA_Transactions table
        /// modeless. With no row the ID is 0. Restores requested there go through
        /// EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int OA_TransactionsID = 0;
            if (e.RowIndex >= 0)
                OA_TransactionsID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            FormRecordLog MyFormRecordLog = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo"
                                            , "OA_Transactions", OA_TransactionsID, true, "");
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }

        /// <summary>
        /// GetRestoredRecord is subscribed before the restore starts, so rows restored during the
        /// call reach the grid.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyAccountingTools = new JaldaDorTools();
            MyAccountingTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyAccountingTools.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs, "OrdersOfTransfers");
        }

        /// <summary>
        /// Same pattern as adding in GetUpdateID: append a placeholder row with the restored ID,
        /// fill it from the view, refresh statistics and move the cursor onto it.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int rowIndex = dataTreeGridView1.GetGridViewColIndex();
            DataRow TempRow;
            TempRow = dataTreeGridView1.SourceDataTable.NewRow();
            TempRow[MyOrdersOfTransfersOperation.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(TempRow);
            MyOrdersOfTransfersOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyOrdersOfTransfersOperation.ViewName, MyOrdersOfTransfersOperation.IDFieldName, e.IDValue);

            int colIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyOrdersOfTransfersOperation.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(rowIndex, colIndex);
            dataTreeGridView1.Focus();
        }
        #endregion

        #region Closing
        /// <summary>
        /// FormClosed fires after FormClosing, so settings and grid style were saved while these
        /// objects were still alive. Here the helpers and the grid are disposed, and GC.Collect
        /// runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormOrdersOfTransfers_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyOrdersOfTransfersOperation.Dispose();
            MyAccount.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }
        #endregion

    }
}
