/*
 * Shows bank-transfer records from a BankTransfers object in a DataTreeGridView, either as an MDI
 * child working list or as a dialog that returns the rows the user picks. The constructors store
 * the database, its connection and the interface object, then Init lays the form out by show mode,
 * restores filter and sort, loads the rows and binds them to the grid. Insert and update requests
 * from the grid are cancelled and sent to a separate update form, whose callback patches one row
 * of the grid's SourceDataTable. Delete, import, copy and paste, attachments and log restore also
 * go through BankTransfers and then patch or reload grid rows. Filter, FilterXML, SORT_String and
 * DataTable are shared by these handlers; settings are saved on closing, when GetBankTransfersID
 * reports the selection.
 */
using System;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Configuration;
using VELVETRO;
using System.IO;
using System.Windows;
using System.Reflection;
using System.Data.SqlTypes;
using System.Resources;
using System.Data;

using System.Data.SqlClient;
using System.Data.SqlServerCe;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormBankTransfers : System.Windows.Forms.Form, TranslateMDI
    {
        #region User defined variables

        //GUID
        private String TaskMenuGUID = "7a529cf3-b497-43ce-bf98-4c5d971ed636";

        /// <summary>
        /// Comma-separated column names used for import and paste. The grid receives them for its
        /// import form, ListImportData translates file headers back to them, the result form gets
        /// them, and fillPropertiesFromImportRow reads these same names one by one from each row.
        /// </summary>
        private String ColumnNamesForImport =
            "OA_TransactionsID,Comment,Payer bank account,Tax payer code,Receiver bank account,"
            + "Amount,Additional information,Payer bank code,Receiver bank code,Treasury code," 
            + "Document number,Document date,Payer code,Receiver code,Bank account," 
            + "Receiver parent account,Cost centre,Has entries,Status,OA_ManagerialEntriesIDCommitment," 
            + "OA_CostUnitIDApprovedBudget,OA_CostUnitID,OA_BudgetID,OA_AgreementsID";
            
        
        /// <summary>
        /// Filter in XML form, as stored in settings and handed to the grid. Init and
        /// AfterConstructFilter derive Filter from it with GetWHERE_From_FilterXML, so the two
        /// always change together.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text used for every load, refresh and copy. AfterConstructSort replaces it, and
        /// FormClosing saves it under a key that depends on the show mode.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML. In dialog mode it first holds the constructor's
        /// filter argument, which Init then treats as XML and converts.
        /// </summary>
        private string Filter = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Supplies IDFieldName and ViewName for every grid lookup and performs loads, refreshes,
        /// deletes and one-row syncs. Import and paste use their own instances so they do not
        /// disturb this one.
        /// </summary>
        private BankTransfers MyBankTransfers = new BankTransfers();

        /// <summary>
        /// Rows from the last load. RefreshGrid replaces it, and the filter and refresh handlers
        /// hand it back to the grid through e.pDatatable; FormClosed sets it to null.
        /// </summary>
        private DataTable DataTable = new DataTable();
        #endregion

        #region Event handler GetBankTransfersID

        /// <summary>
        /// On GetBankTransfersID event action
        /// </summary>
        public event GetBankTransfersIDEventHandler GetBankTransfersID;

        /// <summary>
        /// Raises GetBankTransfersID only when someone subscribed; FormClosing is the sole caller,
        /// passing the final SelectedIDs and OKClicked.
        /// </summary>
        protected virtual void OnGetBankTransfersID(GetBankTransfersIDEventArgs e)
        {
            if (GetBankTransfersID != null)
                GetBankTransfersID(this, e);
        }
        #endregion

        #region Declare for the registration interface

        /// <summary>
        /// Database name appended to the settings keys, so filter and sort are remembered
        /// separately for each database.
        /// </summary>
        private string DBName;

        /// <summary>
        /// Supplies the connection and the shared error list that ErrorAdd, ErrorsCount, IsError
        /// and ErrorDataTable read and write throughout the form.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Filled by TranslateMDIForm; BeforeStartDelete reads LocRM.BaseName when a delete fails,
        /// so it relies on Init having reached translation.
        /// </summary>
        ResourceManager LocRM;

        #region Event handler that translating all labels on form.

        /// <summary>
        /// Translates the form's labels for the executing assembly and keeps the returned
        /// ResourceManager in LocRM. Init calls it after the grid is bound.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName,
                this, MyDORVOTRO_Interface, null, false);
        }

        #endregion
        /// <summary>
        /// Copied from the database object; decides whether DBCeConnection or DBConnection is
        /// filled, and only one of them is set.
        /// </summary>
        private bool isDBCompactEdition;

        private DORVOTRO_Interface MyDORVOTRO_Interface;

        private SqlConnection DBConnection;

        private SqlCeConnection DBCeConnection;
        #endregion

        #region Initial variables
        /// <summary>
        /// Hold the Form show mode
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Only the second constructor sets it, defaulting to true; the first leaves it false. In
        /// dialog mode false hides Choose and Close and lets the grid take their space, and Enter
        /// triggers Choose only while it is true.
        /// </summary>
        private bool ShowChooseButton;

        //Selected id, in working mode
        public int SelectedID = 0;
        /// <summary>
        /// Comma-separated IDs. On Load it marks the preselected rows; after Choose it holds the
        /// chosen IDs that GetBankTransfersID reports.
        /// </summary>
        public string SelectedIDs = "";

        #endregion

        #region Return values

        /// <summary>
        /// Becomes true only when Choose finds at least one marked row. Any other close reports
        /// false.
        /// </summary>
        private bool OKClicked = false;

        #endregion

        /// <summary>
        /// Constructor without preselection, filter or sort. Fields are copied before
        /// InitializeComponent; Init runs afterwards because it moves and resizes the controls that
        /// InitializeComponent creates.
        /// </summary>
        public FormBankTransfers(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase,
            DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Compact edition uses the SqlCe connection, otherwise the SQL Server one.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            // Any exception from Init is recorded in the database error list instead of
            // propagating, so the form is still built; FormBankTransfers_Load shows such errors
            // when ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }


        /// <summary>
        /// Constructor for the selection dialog. pFilter_String is filter XML that Init converts,
        /// and an empty pSORT_String makes Init read the last sort saved for selection mode.
        /// </summary>
        public FormBankTransfers(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase,
            DORVOTRO_Interface pDORVOTRO_Interface,
            String pSelectedIDs = "",
            String pFilter_String = "", 
            string pSORT_String = "", 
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
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            // The form shows in the taskbar only when no Owner is set at this point.
            if (Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;

            try
            {
                // Same error handling as the first constructor: failures go to ActiveDatabase and
                // are shown later.
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Lays the form out by show mode, enables grid features, restores or converts filter and
        /// sort, loads rows with ListFillData, binds them to the grid, translates the labels and
        /// restores the cursor. Later handlers rely on this order, for example LocRM being set only
        /// after binding.
        /// </summary>
        private void Init()
        {
            // MDI child: the grid fills the form and the Choose and Close buttons are hidden. The
            // wait cursor is set through Cursor.Current, so the same mechanism is used to reset it
            // at the end.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                this.MinimumSize = new System.Drawing.Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Dialog mode sets the application-wide wait cursor, and DoEvents lets it paint
                // before the slow load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;
                // All three toolbars are shown with AutoSize off, so their designer widths stay
                // fixed and they can be placed side by side in one row.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // With designer sizes, toolStripAction spans 0 to 179, so toolStripTools starts at
                // X 179 and toolStripMiscellaneous at 179 + 354 = 533.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width,
                    0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X +
                    toolStripTools.Width, 0);

                // Grid starts just under the toolbar row: 0 + 25 = Y 25 with designer sizes.
                dataTreeGridView1.Location = new System.Drawing.Point(0,
                    toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    // Without the buttons the grid also takes the button row: 389 - 0 - 25 + 24 -
                    // 2 = 386 pixels with designer sizes.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y -
                        toolStripAction.Height + buttonOK.Height) - 2;
                }
                else
                {
                    // With the buttons the grid stops above them: 389 - 0 - 25 - 2 = 362 pixels.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y -
                        toolStripAction.Height) - 2;
                }
            }

            // Every grid feature is switched on here; the designer creates all menu items and
            // toolbar buttons disabled.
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
                // MDI mode restores the last filter XML and sort saved under "<form
                // name>/<database name>", the same keys FormClosing writes.
                this.MinimumSize = new System.Drawing.Size(0, 0);

                //Setting
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Selection mode treats the constructor filter as XML. An empty sort falls back to
                // the key "<form name>/Selection<database name>", which has no separator before
                // the database name.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }


            //Set the data source
            if (!MyBankTransfers.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, 0))
            {
                // A failed load only shows the errors; binding still continues with whatever
                // DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // The grid receives the import column names, the namespace for translation and the
            // data source. It also gets the toolbars, the Tools menu and the task GUID.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyBankTransfers.ViewName, this.Name,
                MyDORVOTRO_Interface, FilterXML, SORT_String,
                toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            TranslateMDIForm();

            // Resets the cursor the same way it was set for the mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors collected during loading and binding.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String. It forces a garbage
        /// collection only when the database's EnableLaunchGCC setting is "1". Callers hand the new
        /// table to the grid themselves.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();

            MyBankTransfers.ListRefresh(ref DataTable, Filter, SORT_String);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        #region Form events

        /// <summary>
        /// Applies saved form options and shows errors left from construction. It then focuses the
        /// inner grid and marks the rows whose IDs are listed in SelectedIDs.
        /// </summary>
        private void FormBankTransfers_Load(object sender, EventArgs e)
        {
            //Set properties from Settings
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyBankTransfers.IDFieldName);
        }

        /// <summary>
        /// Saves filter and sort under the mode's keys, then the grid style and form options.
        /// Finally it raises GetBankTransfersID.
        /// </summary>
        private void FormBankTransfers_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);

            dataTreeGridView1.SaveGridStyle();
            
            //Save form properties
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Runs on every close path, including Close, Escape and the window button; unless
            // Choose ran, OKClicked is false and SelectedIDs still holds the constructor's value.
            OnGetBankTransfersID(new GetBankTransfersIDEventArgs(SelectedIDs, OKClicked));
        }
        #endregion

        #region DataTreeGridView events
        /// <summary>
        /// The grid built a new filter: keep its XML, convert it to WHERE text, reload, and return
        /// the new table through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// The grid's own insert is cancelled; the update form opens with action 0 and ID 0.
        /// Add-child and duplicate requests take the same path with their flags.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Reloads with the current filter and sort and hands the table back to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Handles one row of a delete. When IsProgressStart is set, progress starts with the
        /// number of rows to delete. The record is deleted by the ID in SourceDataTable at
        /// e.RowIndex. A failure ends the progress, cancels the delete and shows the errors.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            if (!MyBankTransfers.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyBankTransfers.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();

                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // Progress is called with -1 after each row, whether its delete failed or not.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Grid editing is cancelled; the update form opens with action 1 for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }
        #endregion 

        #region InitUpdateFormInterface 
        /// <summary>
        /// Builds SelectedIDs from the marked rows in SourceDataTable, e.g. rows with IDs 4 and 8
        /// give "4,8", and SelectedID ends as 8, the last one read.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] MarkedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (MarkedRowIndexes != null && MarkedRowIndexes.Length > 0)
            {
                for (int i = 0; i < MarkedRowIndexes.Length; ++i)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";

                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[MarkedRowIndexes[i]][MyBankTransfers.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[MarkedRowIndexes[i]][MyBankTransfers.IDFieldName].ToString());
                }
            }

            // With no marked row the grid signals that a choice is required, and the form stays
            // open with SelectedIDs emptied.
            if (MarkedRowIndexes == null || MarkedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // The flag is set before Close so FormClosing reports a successful choice.
            OKClicked = true;

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        //-------------------------------------------------------------------------------------
        // Call form update
        //-------------------------------------------------------------------------------------
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            // Action 2 opens nothing.
            if (pUpdateAction == 2)
                return;

            int iCurrentCol = dataTreeGridView1.GetGridViewColIndex();
            int iCurrentRow = dataTreeGridView1.GetGridViewRowIndex();

            int CurrentId = 0;
            // Update and duplicate need a current row and silently do nothing without one; a plain
            // insert or add-child keeps ID 0.
            if (pUpdateAction > 0 || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1)
                    return;

                // The ID is parsed from the current SourceDataTable row; a non-integer value
                // throws here.
                CurrentId = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBankTransfers.IDFieldName].ToString());
            }

            FormBankTransfersUpdate frmUpdate;
            // The update form is modeless and owned by this form; its result comes back through
            // GetUpdateID once it is done.
            frmUpdate = new FormBankTransfersUpdate(pUpdateAction, CurrentId, ActiveDatabase, MyDORVOTRO_Interface, null);
            frmUpdate.GetBankTransfersUpdateID += new GetBankTransfersUpdateIDEventHandler(GetUpdateID);
            frmUpdate.Owner = this;
            frmUpdate.Show();
        }

        /// <summary>
        /// Called by the update form. Nothing happens unless OK was clicked. Action 0 first adds an
        /// empty row carrying the new ID so ListSynchronizeOneRecord has a row to fill from the
        /// view. The row is then located in the grid, statistics are refreshed and the cursor moves
        /// there, keeping the current column.
        /// </summary>
        void GetUpdateID(object selder, GetBankTransfersUpdateIDEventArgs e)
        {
            int iNewCurrentRowIndex;

            if (e.OKClicked)
            {
                int iCurrentCol = dataTreeGridView1.GetGridViewColIndex();
                if (e.UpdateAction == 0)
                {
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyBankTransfers.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }

                MyBankTransfers.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                MyBankTransfers.ViewName, MyBankTransfers.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                // Searches the visible grid by ID, so the index fits the grid's current sort and
                // grouping.
                iNewCurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBankTransfers.IDFieldName, e.IDValue, 0, false, false);

                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(iCurrentCol, iNewCurrentRowIndex);

                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Each menu item here has a toolbar button that calls the same grid method, so both entry
        /// points behave alike.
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

        #region ToolStripeMenu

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
            dataTreeGridView1.RefreshGrid();
        }

        #endregion

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        #region Import

        /// <summary>
        /// Opens the grid's import form; confirming it raises ImporFormOKClick, where the file is
        /// actually read.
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
        /// Import flow: read the file into a table, then create or update a record for each row
        /// with ListImportData. Only rows that succeeded are reloaded into the grid before the
        /// per-row results are shown.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            DataTable ImportedResultsDataTable = new DataTable();
            VELVETRO.ImportData MyVELVETRO_MiscTools = new VELVETRO.ImportData();
            
            BankTransfers ImportObject = new BankTransfers();

            bool bSucceed = true;
            bool bListImportResult = true;

            // ImportData reads the chosen file and type into ImportedResultsDataTable, which also
            // collects the per-row results later.
            bSucceed = MyVELVETRO_MiscTools.ImportDataTable(MyDORVOTRO_Interface, ref ImportedResultsDataTable, 
                dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);

            // Rows are processed only if reading succeeded; otherwise bListImportResult keeps its
            // true default and the read error is reported below.
            if (bSucceed)
                bListImportResult = ListImportData(ActiveDatabase, ImportedResultsDataTable,
                    e.InsertImportedRecords, ImportObject);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (!bSucceed)
            {
                // Read errors come from ImportData's ErrorDescription, not from the database error
                // list.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", 
                    MyVELVETRO_MiscTools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            // A failed column check is reported and stops the import.
            if (!bListImportResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            //Now refresh only imported ids
            DataTable FormDatatable = ImportObject.GetDataTable(ActiveDatabase, 0,
                ImportObject.IDFieldName + " IN(" +
                MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")",
                "", 0);

            // After the imported records are merged into the grid, the result form opens with a
            // non-modal Show. It is owned by the parent form and shows what happened to each row.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(FormDatatable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult FormFormImportResult1 = new FormFormImportResult(ImportedResultsDataTable,
                    MyDORVOTRO_Interface, dataTreeGridView1, MyBankTransfers.IDFieldName,
                    e.InsertImportedRecords, ColumnNamesForImport, ColumnNamesForImport);

                FormFormImportResult1.Owner = MyVELVETRO_Tools.GetParentForm(this);

                FormFormImportResult1.Show();

                try
                {
                    // Moves to the first reloaded record; when nothing was reloaded, Rows[0]
                    // throws and the empty catch leaves the current row where it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                        ImportObject.IDFieldName, FormDatatable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        //---------------------------------------------------------------------------------------------
        // ListImportData
        //---------------------------------------------------------------------------------------------
        private bool ListImportData(DataBase pActiveDatabase, System.Data.DataTable ImportedDataTable, 
            bool InsertImportedRecords, BankTransfers ImportObject)
        {
            // Renames translated file headers back to the names in ColumnNamesForImport, so the
            // row lookups below find them.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            // A missing required column stops the whole import with false.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
                return false;

            // An empty file counts as success and gets no result columns.
            Int32 ImportedImportRowsNumber = ImportedDataTable.Rows.Count;
            if (ImportedImportRowsNumber == 0)
                return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool ListImportDataRet = true;

            // Result columns are added to the imported table itself; the result form and
            // ConcatenateIDs read them.
            int i = 0;
            //Add additional columns
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            int LastRecordId;

            // Each row starts as failed. It is created or loaded by DetectCodeAndParent, filled,
            // and saved with Update. On success the new or existing ID is written back into the
            // row, which the caller uses to reload those records.
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                //Set success as false
                row["OA_ImportSucceeded"] = false;


                MyDORVOTRO_Interface.Progress(i);
                i++;

                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject, true) &&
                    ImportObject.Update())
                {
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    //Set success cos success
                    row["OA_ImportSucceeded"] = true;
                }
                else//------------------------------------------
                {
                    //Update errors
                    LastRecordId = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastRecordId > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastRecordId);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastRecordId);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastRecordId);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }//------------------------------------------
            }
            MyDORVOTRO_Interface.ProgressFinish();

            // Per-row failures do not change this value; they are reported through the added
            // result columns instead.
            return ListImportDataRet;
        }

        //------------------------------------------------------------------------------------------
        // DetectCodeAndParent
        //------------------------------------------------------------------------------------------
        private bool DetectCodeAndParent(DataRow row, 
            bool InsertImportedRecords, BankTransfers ImportObject)
        {
            // Insert mode starts a blank record with AddNew; update mode loads the record whose ID
            // is in the row's ID column. Paste always passes insert mode.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase, ""))
                    return false;
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
            }

            return true;
        }

        //---------------------------------------------------------------------
        // Detect required import columns
        //---------------------------------------------------------------------
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable,
            bool InsertImportedRecords, BankTransfers ImportObject)
        {
            // Only the ID column is required; when it is missing, error 51003 naming that column
            // is logged and false is returned.
            for (int i = 0; i < ColumnNamesForImport.Length; ++i)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "",
                        "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "",
                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);

                    return false;
                }

            }

            return true;
        }
        #endregion

        #endregion
        /// <summary>
        /// KeyPreview is on, so these keys reach the form first. MDI children ignore them. In
        /// dialog mode Escape closes the form and Enter acts as Choose when that button is offered,
        /// both only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormBankTransfers_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// The new sort is kept for later refreshes, copies and the settings saved on closing.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// A newly created grid style is saved at once rather than waiting for FormClosing.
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
        /// Handles values returned by an additional grid button. "-1" means reload the whole grid.
        /// Otherwise the comma-separated IDs are reloaded from the database and each one is
        /// synchronized into SourceDataTable. The grid changes are marshalled to its thread through
        /// Invoke.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                return;
            }

            BankTransfers ForSyncronization = new BankTransfers();
            DataTable TMPDataTable = new DataTable();

            string SafeReturnIDs = "";
            // Only integer parts go into the query text, e.g. " 12, x,7" becomes "12,7".
            foreach (string ReturnID in e.ReturnValue.Split(','))
            {
                int ParsedID;
                if (int.TryParse(ReturnID.Trim(), out ParsedID))
                    SafeReturnIDs += (SafeReturnIDs == "" ? "" : ",") + ParsedID.ToString();
            }

            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0,
                ForSyncronization.IDFieldName + " IN (" + SafeReturnIDs + ")", "", 0);

            // A true result from ShowErrorMessage stops the update.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, 
                Assembly.GetExecutingAssembly().FullName, true))
                return;
            
            string[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
                return;

            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        System.Data.DataTable MainDatatable = dataTreeGridView1.SourceDataTable;

                        // Each raw returned value is used as the key for syncing one record from
                        // TMPDataTable into the grid's table.
                        for (int i = 0; i < ReturnValues.Length; ++i)
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref MainDatatable, ForSyncronization.IDFieldName, ReturnValues[i]);

                        dataTreeGridView1.Refresh();
                    });
        }

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down too, so both parts act
        /// the same.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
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
        /// Copies the marked rows as a DataSet. The records are reloaded by ID from the database,
        /// in the current sort, instead of copying the grid table, so the clipboard holds only the
        /// list's own columns.
        /// </summary>
        private void CopyToClipboard()
        {
            //Get the orriginal filter. Here the datatable contain additional columns
            //and we cannot use the fillData filter
            DataTable DataTableForSync = new DataTable();
            DataTableForSync = dataTreeGridView1.GetDataTableBySelectedRows();

            BankTransfers SourceObject = new BankTransfers();

            //Filter only by the ids. 
            String CopyFilterXML = Filter;
            CopyFilterXML = SourceObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(DataTableForSync, SourceObject.IDFieldName, true) + ")";

            //Fill the data from database.
            DataTable MyDataTable = new DataTable();
            // A failed reload shows the errors and leaves the clipboard unchanged.
            if (!SourceObject.ListFillData(ActiveDatabase, ref MyDataTable, 0, CopyFilterXML, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet DataSet = new DataSet();
            DataSet.Tables.Add(MyDataTable.Copy());
            // The format name equals DataSet's full type name, which is what
            // GetDataPresent(typeof(DataSet)) looks for in PasteFromClipboard.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", DataSet));
        }
        //------------------------------------------------------------------------
        // PasteFromClipboard
        //------------------------------------------------------------------------
        private void PasteFromClipboard()
        {
            // An empty clipboard becomes an empty DataObject, so the type check below fails and
            // nothing is pasted.
            IDataObject ClipboardData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet DataSet = new DataSet();

            if (ClipboardData.GetDataPresent(typeof(DataSet)))
            {
                //First DataSet
                DataSet = (DataSet)ClipboardData.GetData(typeof(DataSet));
            }
            else
                return;
              
            DataTable DataTableForPaste = new DataTable();
            
            //From the first table.
            DataTableForPaste = DataSet.Tables[0];

            // Only the first table of the DataSet is pasted.
            ListPasteData(ActiveDatabase, DataTableForPaste);
        }
        //---------------------------------------------------------------------------------------------
        // ListPasteData
        //---------------------------------------------------------------------------------------------
        bool FistrQuesTionInPaste;
        /// <summary>
        /// Whether pasted records get accounting entries, decided by the first question of a paste;
        /// reset after every paste.
        /// </summary>
        bool CreateEntriesInCasePaste = false;

        /// <summary>
        /// Creates a new record for each pasted row. Rows that succeed are appended to
        /// SourceDataTable and filled from the view. Rows that fail are skipped, and their errors
        /// are collected and shown together at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, System.Data.DataTable PastedDataTable)
        {
            Int32 PastedImportModeledRowsNumber = PastedDataTable.Rows.Count;

            if (PastedImportModeledRowsNumber == 0)
                return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
            int i = 0;

            BankTransfers ImportObject = new BankTransfers();

            //Save the ID
            int SourceColId = dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the SourceDataTable index of the first appended row;
            // e.g. with 10 rows the cursor is later set to row 10.
            int SourceRowId = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Empty copy of the error table's structure, used to collect every row's errors.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            FistrQuesTionInPaste = true;

            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(i);
                i++;
                // The previous row's errors are moved aside and the live table cleared.
                // fillPropertiesFromImportRow's error checks then see only the current row.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                if (DetectCodeAndParent(row, true, ImportObject) &&

                    fillPropertiesFromImportRow(PastedDataTable, row, ImportObject, false) &&

                    ImportObject.Update())
                {
                    //Add rows in datatable
                    DataRow NewSourceDataTableRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewSourceDataTableRow[ImportObject.IDFieldName] = ImportObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewSourceDataTableRow);

                    //Refresh the datasource
                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                        ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(SourceColId, SourceRowId);

            CreateEntriesInCasePaste = false;

            MyDORVOTRO_Interface.ProgressFinish();

            // Adds the last row's errors, puts all collected errors back into the live table and
            // shows them in one message.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies the row's columns that exist in the table onto ImportObject and returns false if
        /// any error was logged. The ID column must be non-empty even when a new record is being
        /// created. Status and "Has entries" are applied only on import; on paste the entry rules
        /// use the setting and the question.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, BankTransfers ImportObject, bool IsImport)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based, e.g. the third row reports "[3]".
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] " +
                    "<T>Field value required!</T> <T>Row number</T>" + " [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]"
                    , "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);

                return false;
            }
            //---------------------------------------------------

            #region Import

            ImportObject.PayerID = 0;
            // Payer and receiver IDs and bank IDs are zeroed on each call; the same ImportObject
            // serves every row of an import or paste.
            ImportObject.PayerBankID = 0;
            ImportObject.ReceiverID = 0;
            ImportObject.ReceiverBankID = 0;

            //Transaction date
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document date"))
            {
                // An unparseable date is ignored and leaves the document date unchanged, so the
                // row is not failed for it.
                try
                {
                    ImportObject.DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(row["Document date"].ToString()), true);
                }
                catch { }
            }
	
            //Document number
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document number"))
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString();
            
            // Payer code
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Payer code"))
                ImportObject.PayerCode = row["Payer code"].ToString().Trim();

            // Payer bank code
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Payer bank code"))
                ImportObject.PayerBankCode = row["Payer bank code"].ToString().Trim();

            // Payer bank account
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Payer bank account"))
                ImportObject.PayerBankAccount = row["Payer bank account"].ToString().Trim();

            // Tax Payer code
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Tax payer code"))
                ImportObject.TaxPayerCode = row["Tax payer code"].ToString().Trim();

            // Receiver code
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver code"))
                ImportObject.ReceiverCode = row["Receiver code"].ToString().Trim();

            // Receiver bank code
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver bank code"))
                ImportObject.ReceiverBankCode = row["Receiver bank code"].ToString().Trim();

            // Receiver bank account
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver bank account"))
                ImportObject.ReceiverBankAccount = row["Receiver bank account"].ToString().Trim();

            // Treasury code
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Treasury code"))
                ImportObject.TreasuryCode = row["Treasury code"].ToString().Trim();

            // Amount
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Amount"))
                ImportObject.Amount = MyDORVOTRO_Tools.GetDoubleValue(row["Amount"].ToString(), 8);

            // Comment
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
                ImportObject.Comment = row["Comment"].ToString().Trim();

            // Additional information
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Additional information"))
                ImportObject.AdditionalInfo = row["Additional information"].ToString().Trim();

            // Cost centre
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Cost centre"))
                ImportObject.CostCentreName =  row["Cost centre"].ToString().Trim();

            // Bank account
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Bank account"))
                ImportObject.BankAccount =  row["Bank account"].ToString().Trim();

            // Receiver parent account
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver parent account"))
                ImportObject.ReceiverParentAccount =  row["Receiver parent account"].ToString().Trim();

            // OA_ManagerialEntriesIDCommitment
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_ManagerialEntriesIDCommitment"))
                ImportObject.OA_ManagerialEntriesIDCommitment = MyDORVOTRO_Tools.GetIntValue(row["OA_ManagerialEntriesIDCommitment"].ToString());

            // OA_CostUnitIDApprovedBudget
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_CostUnitIDApprovedBudget"))
                ImportObject.OA_CostUnitIDApprovedBudget = MyDORVOTRO_Tools.GetIntValue(row["OA_CostUnitIDApprovedBudget"].ToString());

            // OA_CostUnitID
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_CostUnitID"))
                ImportObject.OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(row["OA_CostUnitID"].ToString());

            // OA_BudgetID
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_BudgetID"))
                ImportObject.OA_BudgetID = MyDORVOTRO_Tools.GetIntValue(row["OA_BudgetID"].ToString());

            // OA_AgreementsID
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_AgreementsID"))
                ImportObject.OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(row["OA_AgreementsID"].ToString());

            
            // Has entries
            bool HasEntries = MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Has entries") &&
                MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());
            #endregion

            //-------------------------------------------
            if (ActiveDatabase.IsError())
                return false;

            // Import only: Status is copied, and "Has entries" decides whether transaction entries
            // are created or cleared.
            if (IsImport)
            {
                // Status
                if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Status"))
                    ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString());

                if (HasEntries)
                    ImportObject.CreateTransactionEntries();
                else
                    ImportObject.ClearTransactionEntries();
            }
            else
            {
                // A record with ReflectInformationInEntries set gets entries. Once the user
                // confirms the question, every later pasted row also gets entries. The flag is
                // reset only after the loop, at the end of ListPasteData.
                if (ImportObject.ReflectInformationInEntries != true)
                {
                
                    // The question is asked once per paste. If the user suppressed it, the
                    // remembered "always create" setting decides instead; otherwise OK in the
                    // dialog turns entry creation on.
                    if (FistrQuesTionInPaste)
                    {
                        bool DoNotShowGrn = MyDORVOTRO_Tools.GetBooleanValue(
                            MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormBankTransfersUpdate-CreateEntries", "False", MyDORVOTRO_Interface, true));

                        if (!DoNotShowGrn)
                        {
                            FormManagerialEntryQuestion FormIssuedInvoicesSubLineByProduct;
                            FormIssuedInvoicesSubLineByProduct = new FormManagerialEntryQuestion("FormBankTransfersUpdate", ActiveDatabase, MyDORVOTRO_Interface, false);
                            System.Windows.Forms.DialogResult SetLoansRepayments_Date = FormIssuedInvoicesSubLineByProduct.ShowDialog();
                            if(SetLoansRepayments_Date == System.Windows.Forms.DialogResult.OK)
                                CreateEntriesInCasePaste = true;
                        }
                        else
                        {
                            CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(
                                MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormBankTransfersUpdate-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true));
                        }
                    }

                    // Cleared after the first row that reaches this check, so later rows reuse the
                    // same decision.
                    FistrQuesTionInPaste = false;
                }
                
                // Entries are created when the record itself has ReflectInformationInEntries set
                // or when the paste decision was yes.
                if (ImportObject.ReflectInformationInEntries == true || CreateEntriesInCasePaste)
                    ImportObject.CreateTransactionEntries();
            }

            // Catches errors from CreateTransactionEntries as well as earlier ones; in paste the
            // error table was cleared for this row, so earlier rows cannot fail it.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Grid copy and paste requests use the same clipboard routines as the menu and toolbar.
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
        /// Ends the progress started in BeforeStartDelete once the grid finishes deleting.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }
        #region Attach

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents dialog for the current record. The dialog is modal, so the
        /// record is synchronized from the view only after it closes. Nothing happens without a
        /// current row.
        /// </summary>
        private void ShowAttach()
        {
            int Current_ID = 0;

            if(dataTreeGridView1.CurrentRowIndex == -1)
                return;

            Current_ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBankTransfers.IDFieldName].ToString());

            FormBinaryDocuments FormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog,
                ActiveDatabase, MyDORVOTRO_Interface, Current_ID, 0, 0, false, 0, 0, 0, 0);
            FormBinaryDocuments.ShowDialog();

            MyBankTransfers.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
            MyBankTransfers.ViewName, MyBankTransfers.IDFieldName, Current_ID);

        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        #endregion

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        /// <summary>
        /// The grid's own log view is cancelled. The log form opens for the row's OA_TransactionsID
        /// value, or 0 when no row is given, and is owned by the parent form. Its restore request
        /// is handled by EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int CurrentBankTransfersID = 0;

            if (e.RowIndex >= 0)
                CurrentBankTransfersID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());

            VELVETRO.FormRecordLog FormRecordLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", CurrentBankTransfersID, true, "");
            FormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            FormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            FormRecordLog.Show();
        }

        /// <summary>
        /// Restores the logged operations with the "BankTransfers" key; each restored record raises
        /// AfterRestoreLog, handled by GetRestoredRecord.
        /// </summary>
        void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "BankTransfers");
        }

        /// <summary>
        /// Adds a row carrying the restored ID, fills it from the view, then moves the cursor
        /// there, as GetUpdateID does for a new record.
        /// </summary>
        void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int iCurrentCol = dataTreeGridView1.GetGridViewColIndex();

            DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
            row[MyBankTransfers.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(row);

            MyBankTransfers.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
            MyBankTransfers.ViewName, MyBankTransfers.IDFieldName, e.IDValue);
            
            int iNewCurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBankTransfers.IDFieldName, e.IDValue.ToString(), 0, false, false);

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(iCurrentCol, iNewCurrentRowIndex);

            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Releases the table, the tools, the BankTransfers object and the grid after closing. It
        /// forces a garbage collection only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormBankTransfers_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyBankTransfers.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();
        }
	
    }
}
