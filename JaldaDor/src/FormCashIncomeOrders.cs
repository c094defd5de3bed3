/*
 * Shows cash income orders in a DataTreeGridView and lets the user add, edit, duplicate, delete,
 * import, copy, paste, attach documents to and view the log of them, either as an MDI child or as
 * a selection window with a Choose button. The constructors store the database and display mode
 * and call Init, which loads the list through ListFillData with a filter and sort taken from saved
 * settings or from the caller, then binds the table to the grid. The grid's Before/After events
 * come back to handlers here: insert and update are cancelled and sent to
 * FormCashIncomeOrderUpdate, whose result event brings one row back in line, while refresh, filter
 * and sort re-query through RefreshGrid. Import and paste share DetectCodeAndParent and
 * fillPropertiesFromImportRow, which rely on ActiveDatabase's error table being cleared between
 * rows. Closing saves filter, sort, grid style and form options and raises GetCashDeskInOrdersID
 * with the chosen IDs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormCashIncomeOrders : Form, TranslateMDI
    {
        #region GetCashDeskInOrdersIDEventHandler

        /// <summary>
        /// Event raised from FormClosing on every close, carrying SelectedIDs and whether Choose
        /// was pressed; a caller that opened the form as a picker subscribes to it to read the
        /// selection.
        /// </summary>
        public event GetCashDeskInOrdersIDEventHandler GetCashDeskInOrdersID
        {
            // Handlers are kept in the private delegate hs rather than a field-like event, so
            // OnGetCashDeskInOrdersID invokes hs directly.
            add { hs += value; }
            remove { hs -= value; }
        }
        private GetCashDeskInOrdersIDEventHandler hs;

        /// <summary>
        /// Raises the event only when at least one handler is attached; with no subscribers the
        /// close proceeds without any notification.
        /// </summary>
        protected virtual void OnGetCashDeskInOrdersID(GetCashDeskInOrdersIDEventArgs e)
        {
            if (hs != null) hs(this, e);
        }

        #endregion

        #region Properties

        // Specific Form
        private string TaskMenuGUID = "a12a9e4c-3a81-4da0-89b8-4a0f1be005d4";
        /// <summary>
        /// Comma-separated column names the import file is expected to use; it is given to the grid
        /// for its import dialog, used to back-translate localized headers in ListImportData, and
        /// passed to the import result window.
        /// </summary>
        private string ColumnNamesForImport = "OA_TransactionsID,Date,Analytical code,Appendix,Corresponding account,Currency,Document number,Payer,Purpose code,Transaction receiver cash account in register currency,Transaction receiver cash account in other currency,Cost centre,Amount,Base,Has entries,Status,Memorial,OA_ManagerialEntriesIDCommitment,OA_CostUnitIDApprovedBudget,OA_CostUnitID,OA_BudgetID,OA_AgreementsID";
        /// <summary>
        /// FilterXML holds the filter in the XML form the grid builds, while Filter holds the WHERE
        /// clause derived from it; both must be updated together.
        /// </summary>
        string FilterXML = ""; // for calculation in Property.Get
        /// <summary>
        /// Current sort expression, replaced by AfterConstructSort and saved to settings when the
        /// form closes.
        /// </summary>
        string SORT_String = ""; // for calculation in Property.Get

        // Common for all Forms
        private string DBName;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Comma-separated IDs: on entry the rows to preselect in Load, after Choose the IDs of the
        /// selected rows, e.g. "12,40".
        /// </summary>
        public string SelectedIDs = "";

        DataBase ActiveDatabase;
        private ResourceManager LocRM;
        bool isDBCompactEdition;
        DORVOTRO_Interface MyDORVOTRO_Interface;
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Stays false when the shorter constructor is used, since only the longer one assigns it.
        /// </summary>
        bool ShowChooseButton;
        string Filter = "";
        OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Shared business object whose ViewName and IDFieldName identify the list's view and key
        /// column; import and paste use their own instances instead.
        /// </summary>
        CashIncomeOrder MyCashDeskInOrders = new CashIncomeOrder();
        /// <summary>
        /// The table bound to the grid; RefreshGrid replaces it and the refresh handlers pass the
        /// new one back to the grid.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Set by Choose to the ID of the last selected row processed, so with several rows
        /// selected only the last one is kept here.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// True only after Choose; passed in the closing event so callers can tell Choose from
        /// Close or Escape.
        /// </summary>
        bool OKClicked;

        /// <summary>
        /// Makes the create-entries question in fillPropertiesFromImportRow appear at most once per
        /// paste; ListPasteData sets it to true and the first row that reaches the question clears
        /// it.
        /// </summary>
        bool FistrQuesTionInPaste; 
        /// <summary>
        /// The answer to that question, applied to every pasted row; ListPasteData resets it to
        /// false after the paste.
        /// </summary>
        bool CreateEntriesInCasePaste;

        #endregion

        #region Конструкторы ----------------------------------------------------------------------------

        /// <summary>
        /// Shorter constructor: SelectedIDs, Filter and SORT_String stay empty and ShowChooseButton
        /// stays false, so in selection mode no Choose or Close button is shown and Init loads the
        /// sort from saved settings.
        /// </summary>
        public FormCashIncomeOrders(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only one of the two connections is stored, depending on whether the database is the
            // compact edition.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // The designer controls must exist before Init, which resizes them and binds the grid.
            this.InitializeComponent();

            // Any exception from Init is logged in ActiveDatabase instead of thrown, so the form
            // is still built, possibly with an empty or partly set-up grid.
            try { Init(); }
            catch (Exception ex) { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }

        /// <summary>
        /// Longer constructor used when the form is opened for selection: the caller can preselect
        /// IDs, pass a filter in XML form, pass a sort, and choose whether Choose and Close buttons
        /// appear.
        /// </summary>
        public FormCashIncomeOrders(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // pFilter_String is treated as filter XML: Init copies it to FilterXML and derives the
            // WHERE clause from it.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            this.InitializeComponent();

            // Nothing has assigned Owner yet at this point in construction, so this sets
            // ShowInTaskbar to true.
            if (this.Owner == null) this.ShowInTaskbar = true;
            else this.ShowInTaskbar = false;

            try { Init(); }
            catch (Exception ex) { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }

        /// <summary>
        /// Arranges the controls for the display mode, enables every grid feature, works out filter
        /// and sort, loads the data and binds it to the grid, then translates the form. Errors
        /// collected during loading are shown at the end.
        /// </summary>
        void Init()
        {
            // As an MDI child the window has no Choose or Close buttons and the grid fills the
            // whole client area.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Application.UseWaitCursor plus DoEvents makes the wait cursor show before the
                // blocking data load; it is turned off again after binding.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                
                this.MinimizeBox = false;
                // Toolbars are placed side by side with fixed widths; with the designer sizes
                // Tools starts at x = 0 + 179 = 179 and Miscellaneous at 179 + 354 = 533.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons the grid also takes the button row: with designer sizes 385
                    // - 0 - 25 + 24 - 2 = 382 pixels high.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With buttons the grid stops 2 pixels above them: 385 - 0 - 25 - 2 = 358
                    // pixels with designer sizes.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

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
                this.MinimumSize = new System.Drawing.Size(0, 0);
                // MDI mode restores the last filter and sort saved under the key made of the form
                // name and database name, e.g. "FormCashIncomeOrders/Main".
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML); // in case of ShowChooseOKButton Filter set properly in calling form
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In selection mode the caller's filter is used as given; the sort falls back to
                // settings under a separate key, the form name plus "/Selection" plus the database
                // name, only when the caller passed no sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML); // in case of ShowChooseOKButton Filter set properly in calling form
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

            // A failed load shows the errors but the empty table is still bound below, so the form
            // opens.
            if (!MyCashDeskInOrders.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = (GetType()).Namespace;
            // Binds the table and gives the grid the view name, form name, current filter XML and
            // sort, and the toolbars and Tools menu it manages.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase,
                null, MyCashDeskInOrders.ViewName, this.Name, MyDORVOTRO_Interface,
                FilterXML, SORT_String,
                toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Sets LocRM; the delete error path reads LocRM.BaseName, so it depends on Init having
            // reached this call.
            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors still queued in ActiveDatabase from loading and binding.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        #endregion

        #region RegresherVars -------------------------

        /// <summary>
        /// Reloads the list with the current Filter and SORT_String into a new DataTable; callers
        /// hand DataTable back to the grid through the event args. GC.Collect runs only when the
        /// database's EnableLaunchGCC setting is "1".
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
            MyCashDeskInOrders.ListRefresh(ref DataTable, Filter, SORT_String);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        #endregion

        #region TranslateMDIForm
        /// <summary>
        /// Translates the form's texts and keeps the returned resource manager in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }
        #endregion

        #region Events --------------------------------------------------------------------------------------

        /// <summary>
        /// Applies saved form options, shows errors left from Init, focuses the tree grid and
        /// selects the rows whose IDs were passed in SelectedIDs, so a picker opens with the
        /// caller's current choice highlighted.
        /// </summary>
        private void FormCashDeskInOrders_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyCashDeskInOrders.IDFieldName);
        }

        /// <summary>
        /// The grid built a new filter: its XML is kept for saving on close, turned into a WHERE
        /// clause, and the list is reloaded and returned to the grid.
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
        /// Cancels the grid's own insert and opens the update form instead; a duplicate passes
        /// through as action 0 with the source row's ID.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Grid refresh re-queries with the current filter and sort and returns the new table to
        /// the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called once per row being deleted; the progress bar is started only on the call flagged
        /// IsProgressStart, sized by the number of rows to delete, and finished in AfterEndDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length);

            // The record ID is read from the source table row at e.RowIndex; if the delete fails
            // the grid's delete is cancelled, progress is finished and the errors are shown.
            if (!MyCashDeskInOrders.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCashDeskInOrders.IDFieldName].ToString()), ActiveDatabase))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
            }

            // Progress(-1) is called after every row, including a failed one.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels in-grid editing and opens the update form for the current row with action 1.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows' ID values, e.g. rows with IDs 12 and 40 give
        /// "12,40", sets OKClicked and closes; FormClosing then raises GetCashDeskInOrdersID with
        /// these values.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] rowindex = dataTreeGridView1.GetSelectedRowIndexes();
            if (rowindex != null && rowindex.Length > 0)
                for (int i = 0; i < rowindex.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    if (dataTreeGridView1.SourceDataTable.Rows.Count != 0)
                    {
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[rowindex[i]][MyCashDeskInOrders.IDFieldName];
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[rowindex[i]][MyCashDeskInOrders.IDFieldName].ToString());
                    }
                }

            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without setting OKClicked, so the closing event reports no choice.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Common functions for all Forms --------------------------------------------------------------

        /// <summary>
        /// Opens FormCashIncomeOrderUpdate modelessly with this form as owner; the outcome comes
        /// back later through GetUpdateID. Action 2 returns at once. Update and duplicate need a
        /// current row and take its ID; a plain insert passes ID 0. With no current row those cases
        /// return without opening anything.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2) return; //  only in hirarchical forms 

            int SourceDataTableColIndex = dataTreeGridView1.GetGridViewColIndex();
            int SourceDataTableRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            if (pUpdateAction > 0 || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1) return;
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCashDeskInOrders.IDFieldName].ToString());
            }

            // Passing null as the last argument and subscribing before Show ensures the result
            // event reaches GetUpdateID when the update form finishes.
            FormCashIncomeOrderUpdate frmUpdate = new FormCashIncomeOrderUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface, null);
            frmUpdate.GetCashIncomeOrderUpdateID += new GetCashIncomeOrderUpdateIDEventHandler(GetUpdateID);
            frmUpdate.Owner = this;
            frmUpdate.Show();
        }

        /// <summary>
        /// Runs when the update form finishes; nothing changes unless it reports OK. For an insert
        /// (action 0) a placeholder row holding only the new ID is added first, so the synchronize
        /// call has a row with that ID to fill from the view. The cursor then moves to that row,
        /// keeping the previous column.
        /// </summary>
        private void GetUpdateID(object selder, GetCashIncomeOrderUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                int SourceDataTableColIndex = dataTreeGridView1.GetGridViewColIndex();

                if (e.UpdateAction == 0)
                {
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyCashDeskInOrders.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }

                MyCashDeskInOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                                             MyCashDeskInOrders.ViewName, MyCashDeskInOrders.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));

                // The row is looked up in the tree grid by ID value, because the grid's display
                // order can differ from the source table's.
                int SourceDataTableRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCashDeskInOrders.IDFieldName, e.IDValue, 0, false, false);
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(SourceDataTableColIndex, SourceDataTableRowIndex);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Menu and toolbar handlers below only forward to the grid's own commands; the grid in
        /// turn raises the Before events handled in this form.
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

        /// <summary>
        /// Shows the grid's import dialog; the chosen options and file come back through
        /// ImporFormOKClick.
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
        /// A failure reading the file stops here with an import error, and a missing column with
        /// its error. Rows that did succeed are loaded into the grid and listed in the result
        /// window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedDataTable = new DataTable();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            CashIncomeOrder MyImportObject = new CashIncomeOrder();
            bool RetVal1 = true;
            bool RetVal2 = true;

            // Reads the file chosen in the grid's import dialog into ImportedDataTable, using the
            // grid's import type and file path.
            RetVal1 = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            if (RetVal1)
                RetVal2 = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, MyImportObject);

            Cursor.Current = Cursors.Default;

            if (!RetVal1) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO"); return; }
            if (!RetVal2) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
            
            // Re-reads records using an IN list built from the imported table with ConcatenateIDs
            // over its ID and OA_ImportSucceeded columns, and merges them into the grid.
            DataTable ResultResource = MyImportObject.GetDataTable(ActiveDatabase, 0, MyImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, MyImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ResultResource, ref dataTreeGridView1, MyImportObject.IDFieldName))
            {
                FormFormImportResult frmImportResult = new FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyCashDeskInOrders.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                frmImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frmImportResult.Show();

                try
                {
                    // Moves the cursor to the first re-read record; when ResultResource has no
                    // rows, Rows[0] throws and the catch leaves the cursor where it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyImportObject.IDFieldName, ResultResource.Rows[0][MyImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves each imported row through a shared CashIncomeOrder and records per-row outcome in
        /// four added columns: success flag, error code, error text and resource DLL for
        /// translating it. Returns false only when required columns are missing; an empty file
        /// returns true without touching progress or adding columns.
        /// </summary>
        bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, CashIncomeOrder ImportObject)
        {
            // Localized headers are mapped back to the names in ColumnNamesForImport before the
            // required-column check, so a translated file still passes.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) return false;

            int RowCount = ImportedDataTable.Rows.Count;
            if (RowCount == 0) return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool RetVal = true;
            int i = 0;
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            int ИндексПоследнейОшибки;
            // Each row starts as failed. The && chain stops at the first step that fails, so
            // properties are filled only for a loaded record and Update runs only when filling
            // left no errors.
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(i);
                i++;

                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) && ImportObject.Update())
                {
                    // The ID written back here is what later identifies the saved record,
                    // including new IDs produced by an insert.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the newest error is copied into the row; the whole error table is then
                    // cleared, otherwise fillPropertiesFromImportRow, which checks ErrorsCount()
                    // == 0, would fail every row after the first failure.
                    ИндексПоследнейОшибки = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ИндексПоследнейОшибки > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ИндексПоследнейОшибки);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ИндексПоследнейОшибки);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ИндексПоследнейОшибки);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyDORVOTRO_Interface.ProgressFinish();

            // RetVal is set only at declaration, so the loop ends with true; per-row failures are
            // visible only in the added columns.
            return RetVal;
        }

        /// <summary>
        /// Prepares ImportObject for a row: in insert mode it calls AddNew, otherwise it loads the
        /// record whose ID is in the row's ID column. Returns false when either call fails, leaving
        /// the error in ActiveDatabase.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, CashIncomeOrder ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase)) return false;
            return true;
        }

        /// <summary>
        /// Only the ID and "Has entries" columns are required. Every other column is optional and
        /// is applied only when present.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, CashIncomeOrder ImportObject)
        {
            // Checks the columns in order and stops at the first missing one, logging error 51003
            // with that column's name.
            foreach (string ColumnName in new string[] { ImportObject.IDFieldName, "Has entries" })
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnName, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, MethodBase.GetCurrentMethod().Name, "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before its controls; in MDI mode they are
        /// ignored. Escape closes and Enter acts as Choose when ShowChooseButton is set, in both
        /// cases only when DetectFocusOnFormControll approves the current focus.
        /// </summary>
        private void FormCashDeskInOrders_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Only stores the sort; it is used by the next reload and saved when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Saves the grid style only when the style dialog reports a new style.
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
        /// e.ReturnValue is either "-1", meaning reload the whole grid, or a comma-separated ID
        /// list such as "5,9", whose records are re-read and merged into the grid. Grid changes are
        /// marshalled with Invoke only when raised off the UI thread; on the UI thread the "-1"
        /// branch just returns and the merge step does not run.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker)delegate { dataTreeGridView1.RefreshGrid(); });
                return;
            }
            
            DataBase pActiveDatabase = ActiveDatabase;
            CashIncomeOrder ForSyncronization = new CashIncomeOrder();
            DataTable TMPDataTable = new DataTable();
            // Reads the listed records with a WHERE such as "ID IN (5,9)"; if errors are then
            // shown, the handler stops before touching the grid.
            ForSyncronization.ListFillData(pActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, pActiveDatabase, Assembly.GetExecutingAssembly().FullName)) return;
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable UserDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Each returned ID brings its row in the grid's source table in line with
                        // the freshly read record.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref UserDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                });
        }


        /// <summary>
        /// MDI mode saves both filter XML and sort under the form-and-database key; selection mode
        /// saves only the sort under its "/Selection" key, so a filter passed by a caller is never
        /// stored. Then grid style and form options are saved and the selection event is raised, on
        /// every close.
        /// </summary>
        private void FormCashDeskInOrders_FormClosing(object sender, FormClosingEventArgs e)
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
            OnGetCashDeskInOrdersID(new GetCashDeskInOrdersIDEventArgs(SelectedIDs, OKClicked));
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
        /// Copies the selected rows to the clipboard as a DataSet in the "System.Data.DataSet"
        /// format. The rows are re-read by ID through ListFillData with the current sort, so the
        /// clipboard holds records as the list query returns them rather than the grid's displayed
        /// cells.
        /// </summary>
        private void CopyToClipboard()
        {
            DataSet ds = new DataSet();
            DataTable SelectedDataTable = new DataTable();

            SelectedDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            CashIncomeOrder MyObject = new CashIncomeOrder();
            // This local Filter hides the field; it is replaced on the next line by an IN list of
            // the selected IDs, so the form's own filter is not used.
            string Filter = this.Filter;
            Filter = MyObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedDataTable, MyObject.IDFieldName) + ")";
            DataTable dt = new DataTable();

            // On a failed read the errors are shown and the clipboard is left as it was.
            if (!MyObject.ListFillData(ActiveDatabase, ref dt, 0, Filter, this.SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            ds.Tables.Add(dt.Copy());
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ds));
        }

        /// <summary>
        /// Reads a DataSet from the clipboard and pastes its first table; anything else on the
        /// clipboard is ignored.
        /// </summary>
        private void PasteFromClipboard()
        {
            string DataObjectName = "System.Data.DataSet";

            // A null clipboard object is replaced by an empty DataObject, so the format check
            // below simply fails and nothing is pasted.
            IDataObject data = Clipboard.GetDataObject() ?? new DataObject();

            DataSet ds;
            if (data.GetDataPresent("System.Data.DataSet"))
            {
                ds = (DataSet)data.GetData(DataObjectName);
            }
            else
            {
                return;
            }

            DataTable PastedDataTable = ds.Tables[0];

            ListPasteData(ActiveDatabase, PastedDataTable);
        }

        /// <summary>
        /// Creates a new record for every pasted row, always through AddNew, and appends each saved
        /// one to the grid. Errors are kept per row: before each row the errors so far are moved
        /// into PasteErrors and cleared, so the ErrorsCount check in fillPropertiesFromImportRow
        /// sees only that row's errors; at the end they are all put back and shown once.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int RowCount = PastedDataTable.Rows.Count;
            if (RowCount == 0) return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            int i = 0;
            CashIncomeOrder ImportObject = new CashIncomeOrder ();
            int SourceDataTableColIndex = dataTreeGridView1.CurrentColumnIndex;
            // The first pasted row is appended at this index, e.g. with 10 rows already loaded it
            // lands at index 10, and the current cell is moved there after the paste.
            int SourceDataTableRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            // Re-arms the create-entries question so it is asked at most once for this paste.
            FistrQuesTionInPaste = true;

            DataRow ActiveRow;
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(i);
                i++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                if (DetectCodeAndParent(row, true, ImportObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, row, ImportObject, false))
                    {
                        if (ImportObject.Update())
                        {
                            // A placeholder row holding only the new ID lets
                            // ListSynchronizeOneRecord fill the rest of the row from the view.
                            ActiveRow = dataTreeGridView1.SourceDataTable.NewRow();
                            ActiveRow[ImportObject.IDFieldName] = ImportObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(ActiveRow);
                            ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName,
                                                         ImportObject.IDFieldName, ImportObject.ID);
                        }
                    }
                }
            }

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(SourceDataTableColIndex, SourceDataTableRowIndex);
            CreateEntriesInCasePaste = false;
            MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            // Puts all collected errors back into the database's error table so the one
            // ShowErrorMessage call lists every failed row.
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
        }

        /// <summary>
        /// Copies one import or paste row onto ImportObject. A row with an empty ID is rejected
        /// with a 1-based row number, e.g. the third row reports "Row number [3]". Only columns
        /// present in the table are applied. Returns true only when ActiveDatabase holds no errors
        /// afterwards, so errors left from earlier rows also make it fail.
        /// </summary>
        bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, CashIncomeOrder ImportObject, bool IsImport = true)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                    "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            // These five IDs are reset to 0 before the text columns such as Payer, Currency and
            // the cash accounts are applied.
            ImportObject.PayerID = 0;
            ImportObject.OA_CashflowCategoriesID = 0;
            ImportObject.OA_CurrenciesID = 0;
            ImportObject.CashAccountInRegisterCurrencyID = 0;
            ImportObject.CashAccountInOtherCurrencyID = 0;

            // An unparsable date is ignored and the record keeps the date it already had.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Date")) try { ImportObject.DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(row["Date"].ToString()), true); } catch { }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document number")) ImportObject.TransactionDocumentNumber = row["Document number"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Payer")) ImportObject.Payer = row["Payer"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Amount")) ImportObject.Amount = MyDORVOTRO_Tools.GetDoubleValue(row["Amount"].ToString().Trim(), 8);
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Appendix")) ImportObject.Appendix = row["Appendix"].ToString().Trim();
            // "Comment" and "Base" both set Base; when both columns exist, "Base" is applied later
            // and wins.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment")) ImportObject.Base = row["Comment"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Purpose code")) ImportObject.PurposeCode = row["Purpose code"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Corresponding account")) ImportObject.CorrAccount = row["Corresponding account"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Base")) ImportObject.Base = row["Base"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Currency")) ImportObject.Currency = row["Currency"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Cost centre")) ImportObject.CostCentreName = row["Cost centre"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Transaction receiver cash account in register currency")) ImportObject.CashAccountInRegisterCurrency = row["Transaction receiver cash account in register currency"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Transaction receiver cash account in other currency")) ImportObject.CashAccountInOtherCurrency = row["Transaction receiver cash account in other currency"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Analytical code")) ImportObject.CashflowCategories = row["Analytical code"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_ManagerialEntriesIDCommitment")) ImportObject.OA_ManagerialEntriesIDCommitment = MyDORVOTRO_Tools.GetIntValue(row["OA_ManagerialEntriesIDCommitment"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_CostUnitIDApprovedBudget")) ImportObject.OA_CostUnitIDApprovedBudget = MyDORVOTRO_Tools.GetIntValue(row["OA_CostUnitIDApprovedBudget"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_CostUnitID")) ImportObject.OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(row["OA_CostUnitID"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_BudgetID")) ImportObject.OA_BudgetID = MyDORVOTRO_Tools.GetIntValue(row["OA_BudgetID"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_AgreementsID")) ImportObject.OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(row["OA_AgreementsID"].ToString());

            // Read without a column check: import guarantees the column through
            // CheckImportDataTableColumns, while paste relies on the pasted table carrying it.
            bool HasEntries = MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());

            // Import sets Status and Memorial and follows "Has entries" exactly, creating or
            // clearing entries. Paste ignores "Has entries" and decides through
            // ReflectInformationInEntries or the user's answer.
            if (IsImport)
            {
                if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Status")) ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString());
                if (HasEntries) ImportObject.CreateTransactionEntries();
                else ImportObject.ClearTransactionEntries();
                if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Memorial")) ImportObject.Memorial =  MyDORVOTRO_Tools.GetIntValue(row["Memorial"].ToString());
            }
            else
            {
                if (!ImportObject.ReflectInformationInEntries)
                {
                    if (FistrQuesTionInPaste)
                    {
                        // The setting read here is the do-not-show flag: when it is false the
                        // question dialog is shown and OK means create entries for this paste;
                        // when it is true the stored "always create" setting decides instead.
                        bool DoShow = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormCashIncomeOrderUpdate-CreateEntries", "False", MyDORVOTRO_Interface, true));
                        if (!DoShow)
                        {
                            FormManagerialEntryQuestion quest = new FormManagerialEntryQuestion("FormCashIncomeOrderUpdate", ActiveDatabase, MyDORVOTRO_Interface, false);
                            DialogResult dlgres = quest.ShowDialog();
                            if (dlgres == DialogResult.OK)
                                CreateEntriesInCasePaste = true;
                        }
                        else
                        {
                            CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormCashIncomeOrderUpdate-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true));
                        }
                    }
                    // Cleared once a row has reached the question, so later rows in the same paste
                    // reuse CreateEntriesInCasePaste.
                    FistrQuesTionInPaste = false;
                }
                if (ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste) ImportObject.CreateTransactionEntries();
            }

            return ActiveDatabase.ErrorsCount() == 0 ? true : false;
        }

        /// <summary>
        /// The grid's own copy and paste requests are served by the same clipboard routines as the
        /// menu and toolbar.
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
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
        /// Closes the progress bar started by the first BeforeStartDelete call.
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
        /// Opens the binary documents window modally for the current row's record and then brings
        /// that row back in line with the view, so changes made there appear in the grid. Does
        /// nothing when no row is current.
        /// </summary>
        private void ShowAttach()
        {
            int ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCashDeskInOrders.IDFieldName].ToString());

            FormBinaryDocuments frmBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ID);
            frmBinaryDocuments.ShowDialog();

            MyCashDeskInOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                                         MyCashDeskInOrders.ViewName, MyCashDeskInOrders.IDFieldName, ID);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        /// <summary>
        /// Cancels the grid's log view and opens FormRecordLog for the OA_Transactions table. The
        /// ID is read from the "OA_TransactionsID" column rather than IDFieldName; with no row
        /// (index below 0) ID stays 0.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;

            int ID = 0;
            if (e.RowIndex >= 0)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }

            FormRecordLog frmRecordLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", ID, true, "");
            // Restores requested in the log window are routed to EventMaintRestoreLog, which
            // re-creates the record and adds it to the grid.
            frmRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            frmRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            frmRecordLog.Show();
        }

        /// <summary>
        /// Restores the chosen log entries through JaldaDorTools for the "CashIncomeOrder" type;
        /// each restored record is announced through AfterRestoreLog to GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools JaldaDorTools = new JaldaDorTools();
            JaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            JaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "CashIncomeOrder");
        }

        /// <summary>
        /// Adds the restored record the same way GetUpdateID adds an insert: a placeholder row with
        /// the ID is synchronized from the view, found in the tree grid, and the cursor moves to it
        /// in the previous column.
        /// </summary>
        void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int SourceDataTableColIndex = dataTreeGridView1.GetGridViewColIndex();

            DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
            row[MyCashDeskInOrders.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(row);

            MyCashDeskInOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, 
                MyCashDeskInOrders.ViewName, MyCashDeskInOrders.IDFieldName, e.IDValue);

            int SourceDataTableRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCashDeskInOrders.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(SourceDataTableColIndex, SourceDataTableRowIndex);

            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Releases the helpers, business object and grid after the window has closed; FormClosing
        /// has already saved settings and raised the selection event, so nothing here may run
        /// before it. GC.Collect runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormCashIncomeOrders_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyCashDeskInOrders.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }
        #endregion

    }
}
