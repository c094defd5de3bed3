/*
 * Shows the bank records in a DataTreeGridView, either as an MDI child or as a selection dialog
 * with a Choose button. The constructor picks the SQL Server or Compact connection, and Init sets
 * the layout for the show mode, restores filter and sort settings, loads rows through
 * Banks.ListFillData and binds them to the grid. Grid events send insert and update to the
 * FormBanksUpdate dialog, delete to Banks.Delete, and filter and refresh to RefreshGrid. Import
 * and paste both save rows through DetectCodeAndParent, fillPropertiesFromImportRow and
 * Banks.Update. Errors collect in ActiveDatabase and are shown through ShowErrorMessage; on
 * closing the form saves its settings and raises GetBanksID with the chosen IDs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormBanks : Form, TranslateMDI
    {
        /// <summary>
        /// Shared database object: every step here records its errors in it, and ShowErrorMessage
        /// reads them back from it.
        /// </summary>
        DataBase ActiveDatabase;
        string DBName;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        /// <summary>
        /// Decides which of the two connection fields the constructors fill; the other one stays
        /// null.
        /// </summary>
        bool isDBCompactEdition;

        ResourceManager LocRM;
        DORVOTRO_Interface MyDORVOTRO_Interface;

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        Banks MyBanks = new Banks();

        /// <summary>
        /// MDIChildForm gives the docked list with no Choose or Close buttons; any other value
        /// gives the dialog layout with visible tool strips. This value also picks the settings
        /// keys in Init and FormClosing and switches keyboard handling on or off.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Passed unchanged to the grid in SetDataSourse.
        /// </summary>
        string TaskMenuGUID = "793c0aeb-26bb-45a5-ad21-7ba8f81aad54";

        /// <summary>
        /// Comma list of import columns. It goes to the grid, to BackTranslateDatatableColumns in
        /// ListImportData and to the import result form.
        /// </summary>
        string ColumnNamesForImport = "OA_BanksID,Code,Name";

        /// <summary>
        /// FilterXML holds the filter definition, and Filter holds the WHERE text that
        /// GetWHERE_From_FilterXML builds from it. The two are always updated together. FilterXML
        /// is what gets saved, and Filter is what is queried.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";

        /// <summary>
        /// The grid's source table. RefreshGrid replaces it with a new table, and the refreshed
        /// table is handed back to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// After Choose, SelectedIDs holds every selected ID joined by commas, and SelectedID holds
        /// only the last one. Before that, SelectedIDs holds the IDs the caller passed in, which
        /// Load uses to preselect rows.
        /// </summary>
        public int SelectedID;
        public string SelectedIDs = "";
        bool ShowChooseButton = true;
        /// <summary>
        /// Only buttonOK_Click sets this to true. It is sent with GetBanksID so the listener can
        /// tell a choice apart from a plain close.
        /// </summary>
        bool OKClicked = false;

        public event GetBanksIDEventHandler GetBanksID;
        /// <summary>
        /// Raised once from FormClosing, on every close, whether or not a row was chosen.
        /// </summary>
        protected virtual void OnGetBanksID(GetBanksIDEventArgs e)
        {
            if (GetBanksID != null)
                GetBanksID(this, e);
        }

        /// <summary>
        /// A call with exactly these three arguments binds to this overload and not to the one with
        /// optional parameters. In that case SelectedIDs and Filter stay empty, ShowChooseButton
        /// stays true, and ShowInTaskbar is not set here.
        /// </summary>
        public FormBanks(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Has to run before Init, because Init moves, resizes and hides the controls that
            // InitializeComponent creates.
            InitializeComponent();

            // If Init fails, the exception is logged in ActiveDatabase and not rethrown, so the
            // form is still built, possibly with no data bound.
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
        public FormBanks(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
                      string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "",
                      bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // In selection mode Init reads pFilter_String as filter XML, not as a WHERE clause,
            // and converts it at the Filter assignment.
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

            if (Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;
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
        /// Sets up the layout for the show mode and turns on every grid feature. It then loads the
        /// saved or passed filter and sort, fills DataTable, binds it to the grid and translates
        /// the form. Any error collected along the way is shown at the end.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // As an MDI child only the current cursor changes. The dialog branch uses
                // Application.UseWaitCursor with DoEvents so the wait cursor appears before the
                // form is shown, and the end of Init resets whichever one was set.
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true; Application.DoEvents();
                MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Puts the three strips side by side and the grid just below them. With the
                // designer widths of 156 and 322, the Tools strip starts at x=156 and the
                // Miscellaneous strip at x=478.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                // When Choose is hidden, the grid grows over the button row. With the designer
                // values (button at y=390, height 24, action strip height 25) the grid is
                // 390-0-25+24-2=387 high without buttons, and 390-0-25-2=363 high with them.
                if (!ShowChooseButton) { buttonOK.Visible = false; buttonClose.Visible = false; dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2; }
                else { dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2; }
            }

            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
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

            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;

            // The MDI list restores both filter and sort from the key "<form name>/<database>".
            // The selection dialog uses the filter passed by the caller, and takes the sort from
            // "<form name>/Selection<database>" only when the caller passed none. FormClosing
            // writes to these same keys.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }
            Int32 SuccessStatus = 0;
            // The sort is not passed to ListFillData; SORT_String goes to the grid in
            // SetDataSourse. A false result only shows the error, and binding still goes ahead
            // with whatever DataTable holds.
            if (!MyBanks.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", SuccessStatus))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Besides the data, the grid receives the Tools and Miscellaneous strips, the Tools
            // menu item and TaskMenuGUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase,
                                          null, MyBanks.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String,
                                          toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Also sets LocRM, which the delete handler needs later.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Runs whatever the outcome, so errors recorded anywhere in Init are passed to
            // ShowErrorMessage.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                  System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Drops the old table, optionally forces a garbage collection when EnableLaunchGCC is "1",
        /// and asks the MyBanks instance that did the first load to re-query with the current
        /// Filter. Callers must hand DataTable back to the grid themselves.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            { GC.Collect(); }
            MyBanks.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
              System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// The ResourceManager returned here is kept in LocRM. BeforeStartDelete reads
        /// LocRM.BaseName, so this method has to run before any delete.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName,
              this, MyDORVOTRO_Interface, null, false);
        }

        /// <summary>
        /// Form options are restored before focus moves to the inner grid. SelectMultipleCellsByID
        /// then marks the rows whose IDs appear in SelectedIDs, so IDs passed by the caller show up
        /// preselected.
        /// </summary>
        private void FormBanks_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                       System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyBanks.IDFieldName);
        }
        /// <summary>
        /// The MDI list saves both filter and sort. The selection dialog saves only the sort,
        /// because its filter came from the caller. Grid style and form options are saved next, and
        /// GetBanksID goes out last with the final SelectedIDs and OKClicked.
        /// </summary>
        private void FormBanks_FormClosing(object sender, FormClosingEventArgs e)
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

            // If Choose was pressed with nothing selected, buttonOK_Click had already cleared
            // SelectedIDs. A later close then reports an empty string with OKClicked false.
            OnGetBanksID(new GetBanksIDEventArgs(SelectedIDs, OKClicked));

        }

        /// <summary>
        /// Takes the filter built by the grid, keeps both its XML and WHERE forms, reloads the data
        /// and gives the new table back through e.pDatatable.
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

        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancels the grid's own insert and opens the edit dialog in add mode (action 0)
            // instead.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Lets the grid's refresh use RefreshGrid, so the current Filter is applied.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Handles one row of a delete at a time. The progress bar starts on the first row, sized
        /// to RowsForDelete.Length, and advances by one call per row. On a failed Banks.Delete the
        /// progress ends, the delete is cancelled and the error is shown. Int32.Parse throws if the
        /// ID cell is not an integer.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            if (!MyBanks.Delete(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyBanks.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Cancels in-grid editing and opens the edit dialog for the current row (action 1).
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Joins the IDs of the selected rows, in the order GetSelectedRowIndexes returns them. For
        /// selected rows with IDs 4 and 9 this gives SelectedIDs "4,9" and SelectedID 9. With no
        /// selection the grid raises its alarm and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            Int32[] Ind = dataTreeGridView1.GetSelectedRowIndexes();
            if (Ind != null && Ind.Length > 0)
            {
                for (int i = 0; i < Ind.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[Ind[i]][MyBanks.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[Ind[i]][MyBanks.IDFieldName].ToString());
                }
            }
            if (Ind == null || Ind.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Action 0 adds a record with ID 0, and any positive action edits the current row's
        /// record. Action 2 returns at once. Cancelling the dialog leaves the grid unchanged. After
        /// OK, an add first appends a row holding only the new ID, so that ListSynchronizeOneRecord
        /// can find it and fill the rest from the view. The cursor then moves to the row found by
        /// that ID, in the column it was in before.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) return;
            Int32 CurentColIndex = dataTreeGridView1.GetGridViewColIndex();
            Int32 CurentRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;
            // Uses the grid's CurrentRowIndex straight into SourceDataTable, so it fails if no row
            // is current.
            if (pUpdateAction > 0) ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBanks.IDFieldName].ToString());

            FormBanksUpdate DialogFormUpdate = new FormBanksUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
            if (DialogFormUpdate.ShowDialog() == DialogResult.OK)
            {
                ID = DialogFormUpdate.ID;

                if (pUpdateAction == 0)
                {
                    DataRow MyNewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    MyNewRow[MyBanks.IDFieldName] = DialogFormUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(MyNewRow);
                }
                MyBanks.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                    MyBanks.ViewName, MyBanks.IDFieldName, ID);

                CurentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                    MyBanks.IDFieldName, ID.ToString(), 0, false, false);

                dataTreeGridView1.SetCursor(CurentColIndex, CurentRowIndex);

                dataTreeGridView1.Focus();
            }
        }

        #region Pogi

        /// <summary>
        /// The menu items and toolbar buttons in this region only forward to the matching grid
        /// command. Each command has one menu handler and one button handler that make the same
        /// call.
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

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        #endregion

        #region Import
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        /// <summary>
        /// ImportDataTable reads the file chosen in the import form, with the grid's ImportType,
        /// into ImportedDataTable. A false result means reading failed, and then ImportData's
        /// ErrorDescription is shown instead of the database errors. After a successful save, the
        /// records whose IDs ConcatenateIDs collects, using the OA_ImportSucceeded column, are
        /// fetched again and merged into the grid. A result form then opens, modeless and owned by
        /// the parent form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedDataTable = new DataTable();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            Banks ImportObject = new Banks();
            bool ImportClosed = true;
            bool ImportSuccessed = true;
            ImportClosed = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            if (ImportClosed)
            {
                ImportSuccessed = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            if (!ImportClosed)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription,
                                      MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!ImportSuccessed)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                 System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            DataTable BooksDataTable = ImportObject.GetDataTable(ActiveDatabase, 0,
                  ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName,
                                            "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(BooksDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult FormFormImportResult = new FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface,
                dataTreeGridView1, MyBanks.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormFormImportResult.Show();
                // The empty catch also absorbs the index error from Rows[0] when the fetch
                // returned no records, so the current row simply stays where it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                          ImportObject.IDFieldName, BooksDataTable.Rows[0][ImportObject.IDFieldName].ToString(),
                            -1, true, false);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Maps translated column headers back to field names and requires the ID and Name columns;
        /// an empty file counts as success. Each row is saved through the shared ImportObject, and
        /// the result is written into four added columns: success flag, error code, error text and
        /// resource name. Per-row failures do not change the return value, which stays true once
        /// the column check has passed.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, Banks ImportObject)
        {
            #region Check data
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) return (false);

            int ImportedRecordsCount = ImportedDataTable.Rows.Count;
            if (ImportedRecordsCount == 0) return (true);
            #endregion

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool ResultBool = true;
            int i = 0;

            ImportedDataTable.Columns.Add("OA_ImportSucceeded", System.Type.GetType("System.Boolean"));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", System.Type.GetType("System.String"));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", System.Type.GetType("System.String"));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", System.Type.GetType("System.String"));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(i);
                i++;
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) &&
                    ImportObject.Update())
                {
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                    continue;
                }
                // Only the last recorded error is copied to the row. Clearing the error table
                // afterwards matters, because fillPropertiesFromImportRow fails whenever any error
                // is already present, so a leftover error would make every later row fail too.
                int ErrorNumber = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                if (ErrorNumber > -1)
                {
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorNumber);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorNumber);
                    row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorNumber);
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return (ResultBool);
        }

        /// <summary>
        /// In insert mode it creates a new record on ImportObject. Otherwise it loads the existing
        /// record whose ID is in the row. This has to succeed before properties are set, because
        /// Update saves whatever record ImportObject holds.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Banks ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return (false);
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()),
                                    ActiveDatabase, true))
                    return (false);
            }
            return (true);
        }
        /// <summary>
        /// The ID column and the Name column are required, and Code is optional. A missing column
        /// adds error 51003 naming it and stops the import before any row is saved.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, Banks ImportObject)
        {
            #region Check id field exist
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T>" +
                               " [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return (false);
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return (false);
            }
            #endregion
            return (true);
        }

        #endregion

        /// <summary>
        /// Works only in dialog mode and only when DetectFocusOnFormControll allows it. KeyPreview
        /// is on, so the form sees keys before the grid does. Escape closes the form, and Enter
        /// acts like Choose when that button is shown.
        /// </summary>
        private void FormBanks_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                Close();
            }
            if ((e.KeyCode == Keys.Enter) && (ShowChooseButton) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                buttonOK_Click(null, null);
            }
        }

        #region DataTreeGridView events
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // The stored sort is saved on close and is also used to order the rows that
            // CopyToClipboard fetches.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved right away; FormClosing saves the style again in
            // any case.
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
        /// A return value of "-1" asks for a full grid refresh. Any other value must be a comma
        /// list of integer IDs, and one bad part stops the handler; an empty string also stops it,
        /// since it splits into one part that does not parse. For "12,15" the filter becomes
        /// "&lt;ID field&gt; IN (12,15)", and each of those rows in SourceDataTable is synced from
        /// the fetched table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                return;
            }
            foreach (string IDValue in e.ReturnValue.Split(new Char[] { ',' }))
            {
                int ParsedID;
                if (!Int32.TryParse(IDValue, out ParsedID)) return;
            }
            Banks ForSyncronization = new Banks();
            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            // Stops before touching the grid when ShowErrorMessage returns true after the fetch.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                     System.Reflection.Assembly.GetExecutingAssembly().FullName, true)) return;
            string[] ReturnValues = e.ReturnValue.Split(new Char[] { ',' });
            if (ReturnValues.Length == 0) return;
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable SDT = dataTreeGridView1.SourceDataTable;
                    for (int j = 0; j < ReturnValues.Length; j++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SDT,
                         ForSyncronization.IDFieldName, ReturnValues[j]);
                    }
                    dataTreeGridView1.Refresh();
                }));
        }
        #endregion

        /// <summary>
        /// Opens the split button's drop-down; its items are not added in this class.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        #region Copy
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
        /// Fetches the selected records again from the database, not from the grid cells, using
        /// their IDs and the current SORT_String. It puts a copy of the result into a DataSet on
        /// the clipboard under the "System.Data.DataSet" format, which PasteFromClipboard reads
        /// back.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedRows = new DataTable();
            SelectedRows = dataTreeGridView1.GetDataTableBySelectedRows();
            Banks Object = new Banks();
            string locFilter = Filter;
            locFilter = Object.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedRows, Object.IDFieldName, true) + ")";
            DataTable ResultDataTable = new DataTable();
            if (!Object.ListFillData(ActiveDatabase, ref ResultDataTable, 0, locFilter, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            DataSet TMPPastedDataSet = new DataSet();
            TMPPastedDataSet.Tables.Add(ResultDataTable.Copy());
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", TMPPastedDataSet));
        }

        /// <summary>
        /// Does nothing when the clipboard holds no "System.Data.DataSet" data; otherwise only the
        /// first table is pasted.
        /// </summary>
        private void PasteFromClipboard()
        {
            System.Windows.Forms.IDataObject PastedDataObject = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
            DataSet TMPPastedDataSet;
            if (PastedDataObject.GetDataPresent("System.Data.DataSet"))
                TMPPastedDataSet = (System.Data.DataSet)PastedDataObject.GetData
                         ("System.Data.DataSet");
            else
                return;
            DataTable ImportedDataTable = TMPPastedDataSet.Tables[0];

            ListPasteData(ActiveDatabase, ImportedDataTable);
        }

        /// <summary>
        /// Every pasted row is added as a new record, even one copied from an existing record. Each
        /// new row is appended to the grid and synced from the view. The cursor goes to the row
        /// index equal to the row count before pasting, which is the first pasted row: with 10 rows
        /// and 3 pasted, it lands on index 10.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            #region No data - return
            int ImportedRecordsCount = PastedDataTable.Rows.Count;
            if (ImportedRecordsCount == 0) return;
            #endregion

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            int i = 0;
            Banks ImportObj = new Banks();
            int CurentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            int CurentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // An empty copy of the error table's schema, used to collect errors across all rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(i);
                i++;
                // Moves earlier errors into PasteErrors and clears the live table, so
                // fillPropertiesFromImportRow checks only the current row's errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                if (!DetectCodeAndParent(row, true, ImportObj))
                    continue;
                if (!fillPropertiesFromImportRow(PastedDataTable, row, ImportObj)) continue;

                if (!ImportObj.Update()) continue;

                DataRow MyNewRow = dataTreeGridView1.SourceDataTable.NewRow();
                MyNewRow[ImportObj.IDFieldName] = ImportObj.ID;
                dataTreeGridView1.SourceDataTable.Rows.Add(MyNewRow);
                ImportObj.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                                                              ImportObj.ViewName, ImportObj.IDFieldName, ImportObj.ID);
            }
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(CurentColumnIndex, CurentRowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            // Merges the last row's errors, then puts the full collection back into
            // ActiveDatabase, so one ShowErrorMessage call reports every failed row.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Shared by import and paste. The row must carry an ID value, and its row number (index
        /// plus 1) is put in the error message. Code and Name are trimmed and copied only when
        /// those columns exist. It returns false if any error is present in ActiveDatabase,
        /// including ones left from earlier steps.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, Banks ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T>" +
                               " <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return (false);
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Code")) ImportObject.Code = row["Code"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name")) ImportObject.Name = row["Name"].ToString().Trim();
            if (ActiveDatabase.ErrorsCount() > 0) return false;
            return (true);
        }

        /// <summary>
        /// The grid's own copy and paste commands run the same methods as the toolbar and menu.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        #endregion Copy

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Runs after FormClosing, which still uses the grid to save its style, so the grid and
        /// helpers are disposed only here. The optional garbage collection follows the same
        /// EnableLaunchGCC setting as RefreshGrid.
        /// </summary>
        private void FormBanks_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyBanks.Dispose();
            dataTreeGridView1.Dispose();
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            { GC.Collect(); }
        }
    }
}
