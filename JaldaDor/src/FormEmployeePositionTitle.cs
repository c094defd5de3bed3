/*
 * Shows the employee position title list in a tree grid, either as an MDI child for browsing or as
 * a dialog that returns the rows the user picks. Each constructor stores the database, one
 * connection and the show mode, builds the controls, then runs Init, which lays out the form,
 * reads the saved filter and sort, fills DataTable through EmployeePositions and binds it to the
 * grid. After that the grid drives the form through events: refresh and filter requests re-query,
 * insert and update open an edit dialog, and delete runs one SQL statement per row. Closing saves
 * filter, sort, style and form options, then raises GetEmployeePositionTitleID with SelectedIDs
 * and OKClicked.
 */
using System;
using System.Windows.Forms;
using System.Data;
using VELVETRO;
using OA_InterfaceOptions;
using System.Drawing;
using System.Resources;
using System.Reflection;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceTools;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace JaldaDor
{
    public partial class FormEmployeePositionTitle : Form, TranslateMDI
    {
        /// <summary>
        /// Identifier handed to the grid in SetDataSourse together with the toolstrips and the
        /// Tools menu item.
        /// </summary>
        string TaskMenuGUID = "AFF47D0D-4C25-4B47-8AAF-60B075A4F25F";
        /// <summary>
        /// One comma-separated column list per table expected in an import file; the grid gets it
        /// as ColumnNamesForImportDim and the import result form gets it as well.
        /// </summary>
        string[] ColumnNamesForImport = new string[] { "OA_EmployeePositionTitleID,ParentID,Level,Name,Comment", "OA_EmployeePositionTitleID,Name,Nominal wage" };
        /// <summary>
        /// FilterXML keeps the filter in the grid's XML form, and Filter keeps the WHERE text
        /// derived from it by GetWHERE_From_FilterXML; every place that changes FilterXML also
        /// rebuilds Filter so the two stay in step.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// Sort text kept only for saving on close and passing to the grid; RefreshGrid does not
        /// apply it to the query.
        /// </summary>
        string SORT_String = "";
        string Filter = "";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        EmployeePositions MyEmployeePositionTitle = new EmployeePositions();

        string DBName;
        DataBase ActiveDatabase;
        ResourceManager LocRM;
        /// <summary>
        /// Backing table for the grid; RefreshGrid replaces it, and FormClosed drops it.
        /// </summary>
        System.Data.DataTable DataTable = new System.Data.DataTable();
        bool isDBCompactEdition;
        DORVOTRO_Interface MyORIS_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Stays false when the three-argument constructor is used, so in dialog mode that path
        /// hides the Choose and Close buttons.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Comma-separated IDs: on input, the rows to mark when the form loads; after Choose, the
        /// IDs of the selected rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Holds the ID of the last row in the selection loop of buttonOK_Click, so with several
        /// rows only the last one ends up here.
        /// </summary>
        public int SelectedID;
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Becomes true only when Choose accepts a non-empty selection; the closing event passes it
        /// so a subscriber can tell a real choice from Close or Escape.
        /// </summary>
        private bool OKClicked;

        public event GetEmployeePositionTitleIDEventHandler GetEmployeePositionTitleID;
        /// <summary>
        /// The null check lets the form close normally when nobody has subscribed.
        /// </summary>
        protected virtual void OnGetEmployeePositionTitleID(GetEmployeePositionTitleIDEventArgs e)
        { if (GetEmployeePositionTitleID != null) { GetEmployeePositionTitleID(this, e); } }

        /// <summary>
        /// With this overload ShowChooseButton, SelectedIDs, Filter and SORT_String keep their
        /// field defaults.
        /// </summary>
        public FormEmployeePositionTitle(
            OAFormShowModeENUM pOAFormShowMode,
            DataBase pActiveDatabase,
            DORVOTRO_Interface pORIS_Interface
        )
        {
            // Only the connection that matches the edition is copied; the other one stays null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;
            // InitializeComponent has to run before Init, because Init moves, resizes and hides
            // the designer controls.
            InitializeComponent();
            try
            {
                // Any exception from Init is recorded in the database error list instead of being
                // thrown, so the form is still created and may show an empty grid.
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name,
                    this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// A call with only the first three arguments resolves to the constructor above, because C#
        /// prefers the overload that needs no defaulted parameters; this one runs only when at
        /// least one optional argument is passed.
        /// </summary>
        public FormEmployeePositionTitle(
            OAFormShowModeENUM pOAFormShowMode,
            DataBase pActiveDatabase,
            DORVOTRO_Interface pORIS_Interface,
            string pSelectedIDs = "",
            string pFilter_String = "",
            string pSORT_String = "",
            Boolean pShowChooseButton = true
            )
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // In dialog mode Init treats this value as filter XML and converts it to a WHERE
            // clause, so callers pass XML here, not SQL.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;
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
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name,
                    this.Name, "", "", 0);
            }
        }

        //Настройки
        //********************************************
        private void Init()
        {

            // An MDI child hides both buttons and fills its parent; a dialog shows the three
            // toolstrips in a row above the grid.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // AutoSize is switched off first so each strip keeps its designer width for the
                // positioning below.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // With the designer sizes, the action strip is 156 wide, so the tools strip starts
                // at X=156; it is 322 wide, so the miscellaneous strip starts at X=478, and the
                // grid starts under the 25-pixel-high action strip.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons the grid also covers the button row: 389 - 0 - 25 + 24 - 2 =
                    // 386 pixels high, against 389 - 0 - 25 - 2 = 362 when the buttons show, which
                    // leaves a 2-pixel gap above them.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }
            // Insert, child insert, update, delete and copy are switched off on the grid, while
            // search, print, find, export, style, record log, sort, filter, refresh, options and
            // drill-down stay on.
            dataTreeGridView1.EnableInsert = false;
            dataTreeGridView1.EnableInsertChild = false;
            dataTreeGridView1.EnableUpdate = false;
            dataTreeGridView1.EnableDelete = false;
            dataTreeGridView1.EnableCopy = false;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            // The MDI child restores filter and sort under the key Name + "/" + DBName; the dialog
            // builds its filter from the caller's XML and reads only the sort, under Name +
            // "/Selection" + DBName. For a database named Main that gives
            // "FormEmployeePositionTitle/Main" and "FormEmployeePositionTitle/SelectionMain".
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort passed by the caller wins; the saved selection sort is used only when
                // none was given.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface);
            }
            // Loads the rows that match Filter into DataTable; on failure the collected errors are
            // shown and binding still goes ahead with whatever the table holds.
            if (!MyEmployeePositionTitle.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.ColumnNamesForImportDim = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            // Gives the grid the data, view name, form name, current filter XML and sort, along
            // with the tools strip, the miscellaneous strip and the Tools menu item.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyEmployeePositionTitle.ViewName, Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools,
                toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            TranslateMDIForm();
            // The cursor is reset in the same way it was set at the top of Init: Cursor.Current
            // for the MDI child and Application.UseWaitCursor for the dialog.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;
            // Shows any errors gathered during setup.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        private void RefreshGrid()
        {
            // The old table reference is dropped first, and a garbage collection is forced only
            // when the database setting EnableLaunchGCC is "1".
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
            // Re-queries with the current Filter into a new DataTable; callers then give that
            // table back to the grid through their event arguments.
            MyEmployeePositionTitle.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Required by TranslateMDI so the host can re-translate the form; the ResourceManager that
        /// comes back is kept in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        { LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface); }
        // ***********
        // * События * 
        // ***********
        private void FormEmployeePositionTitle_Load(object sender, EventArgs e)
        {
            // Restores the saved form options before focusing the grid.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            dataTreeGridView1.treeGridView1.Select();
            // Marks the rows whose IDs appear in SelectedIDs, so a caller can open the dialog with
            // its earlier choice already selected.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyEmployeePositionTitle.IDFieldName);
        }

        private void FormEmployeePositionTitle_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The filter and sort are written under the same keys Init reads them from; the dialog
            // saves only its sort, because its filter always comes from the caller.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);

            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Raised on every close, not only after Choose; OKClicked tells the subscriber which
            // case it is.
            OnGetEmployeePositionTitleID(new GetEmployeePositionTitleIDEventArgs(SelectedIDs, OKClicked));
        }

        //* Фильтр *
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // The grid asks for fresh data before it redraws; the handler re-queries and hands the
            // new table back in e.pDatatable.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            // An action value of 2 opens no dialog.
            if (pUpdateAction == 2) return;
            int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();
            int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int NewValue = 0;
            int ParentID = 0;
            int UpdID = 0;
            // For an action value above 0 the current grid row supplies the values for the dialog;
            // int.Parse throws if either cell is empty or not numeric. ParentID is always 0.
            if (pUpdateAction > 0)
            {
                NewValue = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_EmployeeDepartmentID"].ToString());
                UpdID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyEmployeePositionTitle.IDFieldName].ToString());
            }
            FormEmployeeDepartmentUpdate MyForm = new FormEmployeeDepartmentUpdate(pUpdateAction, NewValue, ParentID, ActiveDatabase, MyORIS_Interface, UpdID);
            if (MyForm.ShowDialog() == DialogResult.OK)
            {
                UpdID = MyForm.ChildID;
                // After OK, the grid is reloaded and the cursor goes back to the edited row: for
                // an action value of 0 it searches the OA_EmployeeDepartmentID column for the
                // dialog's ID, otherwise the ID field for its ChildID, and it keeps the old
                // column.
                NewValue = MyForm.ID;
                //Обновление данных
                dataTreeGridView1.RefreshGrid();
                //Курсор на запись
                if (pUpdateAction == 0)
                    CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, "OA_EmployeeDepartmentID", NewValue.ToString(), 0, false, false);
                else
                    CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyEmployeePositionTitle.IDFieldName, UpdID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(CurrentColIndex, CurrentRowIndex);
            }
        }

        /// <summary>
        /// Rebuilds SelectedIDs from scratch. Selected rows with IDs 4 and 9 give "4,9", and
        /// SelectedID ends as 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] DataGridViewSelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (DataGridViewSelectedRowIndexes != null && DataGridViewSelectedRowIndexes.Length > 0)
                for (int i = 0; i < DataGridViewSelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[DataGridViewSelectedRowIndexes[i]][MyEmployeePositionTitle.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[DataGridViewSelectedRowIndexes[i]][MyEmployeePositionTitle.IDFieldName].ToString());
                }
            // With nothing selected the grid signals that a choice is required and the form stays
            // open with OKClicked still false.
            if (DataGridViewSelectedRowIndexes == null || DataGridViewSelectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // OKClicked has to be set before Close, because FormClosing reads it when it raises
            // the selection event.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        { Close(); }

        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The new XML is stored so that closing saves it, then turned into WHERE text and used
            // for the re-query, whose table goes back to the grid.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancel is set so the grid does not run its own insert; the edit dialog in
            // CallFormUpdate takes over.
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Insert, e.AddChild);
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // The grid's own delete is cancelled and each marked row is removed here. The progress
            // bar is started only when the grid asks for it, but it is always finished.
            e.Cancel = true;
            if (e.IsProgressStart) MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            for (int i = 0; i < e.RowsForDelete.Length; i++)
            {
                // The cell is converted to an int and back to a string, so the statement text
                // holds a number rather than raw cell text.
                string ParametrValue = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]]["OA_EmployeePositionTitleID"].ToString()).ToString();
                string S = "DELETE [OA_EmployeePositionTitle] WHERE[OA_EmployeePositionTitleID]=" + ParametrValue;
                MyORIS_Tools.RunSQLCommand(S, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, this.Name, "OA_EmployeePositionTitle", e.RowsForDelete[i], false);
                MyORIS_Interface.Progress(-1);
            }
            MyORIS_Interface.ProgressFinish();
            // Reloads the grid once after all rows are gone, not once per row.
            dataTreeGridView1.RefreshGrid();
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, false);
        }

        /// <summary>
        /// Each menu item and its matching toolbar button call the same grid method, so changing an
        /// action means changing both handlers.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.InsertNewRecord(); }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.StartEditing(); }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.DeleteMarkedRecords(); }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowPrintPreview(); }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormFind(); }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormSort(); }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormFilter(); }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormStyle(); }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormExport(""); }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.RefreshGrid(); }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        { dataTreeGridView1.InsertNewRecord(); }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        { dataTreeGridView1.StartEditing(); }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        { dataTreeGridView1.DeleteMarkedRecords(); }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        { dataTreeGridView1.ShowPrintPreview(); }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormFind(); }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormSort(); }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormFilter(); }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormStyle(); }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormExport(""); }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        { dataTreeGridView1.RefreshGrid(); }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowRecordLog(); }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowRecordLog(); }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormImport("", true, true, true, true); }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormImport("", true, true, true, true); }

        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            DataSet ImportedResultsDataSet = new DataSet();
            ImportData MyImportData = new ImportData();

            EmployeePositions ImportObject = new EmployeePositions();

            bool IsLoaded = true;
            bool Succeeded = true;
            // Reads the chosen file, of the type selected in the grid, into
            // ImportedResultsDataSet. A read failure shows the importer's error description and
            // stops before the grid is touched.
            IsLoaded = MyImportData.ImportDataSet(MyORIS_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName);
            if (IsLoaded) Succeeded = ListImportData
                (ActiveDatabase,
                ImportedResultsDataSet, e.InsertImportedRecords, ImportObject);
            Cursor.Current = System.Windows.Forms.Cursors.Default;
            if (!IsLoaded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!Succeeded)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);

            // Reloads from the database only the records whose IDs ConcatenateIDs collects from
            // the first imported table, using its OA_ImportSucceeded column, so the grid can be
            // updated without a full refresh.
            DataTable Datatable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded") + ")", "", 0);

            // The result window opens non-modally, owned by the parent form, only when the grid
            // sync reports success.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(Datatable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult MyForm = new FormFormImportResult(ImportedResultsDataSet, MyORIS_Interface, dataTreeGridView1, MyEmployeePositionTitle.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                MyForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyForm.Show();
                // Moves the cursor to the first reloaded record; the empty catch covers a reload
                // that returned no rows, where Rows[0] would throw.
                try
                { dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, Datatable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false); }
                catch
                { }
            }
        }

        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords,
               EmployeePositions ImportObject
            )
        {
            return true;
        }

        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, EmployeePositions ImportObject)
        {
            return true;
        }

        /// <summary>
        /// Проверяет наличие, правильность и совместимость колонок в импортируемом файле
        /// </summary>
        /// <param name="ImportedResultsDataSet">Импортируемый набор данных </param>
        /// <param name="InsertImportedRecords">Входящий параметр - вводить или не вводить записи </param>
        /// <returns></returns>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0,
                    "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count +
                    "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].",
                    MyORIS_Interface.GetInterfaceErrorDescription(1),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "CheckImportDataSetColumns",
                    "JaldaDor",
                    0
                );
                return false;
            }
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport)) return false;
            return true;
        }

        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            return true;
        }

        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet,
                EmployeePositions ImportObject, bool IsImport = true)
        {
            return true;
        }

        //Закрытие формы по кнопке "ESC"
        private void FormEmployeePositionTitle_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before its controls. The MDI child ignores them,
            // while in the dialog Escape closes and Enter acts as Choose, each only when
            // DetectFocusOnFormControll agrees.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == (System.Windows.Forms.Keys.Escape))
            {
                if (!MyVELVETRO_Tools.DetectFocusOnFormControll(this)) return;
                Close();
            }
            if (e.KeyCode == (System.Windows.Forms.Keys.Return))
            {
                if (!MyVELVETRO_Tools.DetectFocusOnFormControll(this)) return;
                // Enter acts as Choose only when the Choose button is in use; the nulls are safe
                // because buttonOK_Click never reads its arguments.
                if (ShowChooseButton) buttonOK_Click(null, null);
            }
        }


        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stores the sort text for saving on close; the grid applies the sort itself.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved at once; closing saves the style in every case.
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

        /// <summary>
        /// Shared by the menu item and the toolbar button so both open the same options form.
        /// </summary>
        private void ShowFormOptions()
        {
			dataTreeGridView1.ShowFormOptions();
		}

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of -1 means reload the whole grid; when the call arrives off the UI
            // thread, the reload is marshalled through Invoke.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }
            EmployeePositions ForSyncronization = new EmployeePositions();
            DataTable TMPDataTable = new DataTable();
            // Each returned ID is trimmed and forced to an int, so " 12, 7" becomes IN (12,7) in
            // the query.
            string[] ReturnIDs = e.ReturnValue.Split(',');
            for (int k = 0; k < ReturnIDs.Length; k++)
                ReturnIDs[k] = MyORIS_Tools.GetIntValue(ReturnIDs[k].Trim()).ToString();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0,
                ForSyncronization.IDFieldName + " IN (" + string.Join(",", ReturnIDs) + ")", "", 0);
            // Stops without touching the grid when ShowErrorMessage reports true after the reload.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "")) return;
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    // Each returned record is copied from the fresh query into the grid's source
                    // table, then the grid is repainted, which avoids reloading every row.
                    DataTable ExistDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref ExistDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down, so it works the same
            // as clicking the arrow.
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecordChild();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress display when the grid finishes a delete.
            MyORIS_Interface.ProgressFinish();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.CopyMarkedRecords(); }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        { dataTreeGridView1.CopyMarkedRecords(); }

        private void FormEmployeePositionTitle_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing has already saved settings and style, so the helpers and the
            // grid can be disposed here; a collection is forced only when EnableLaunchGCC is "1".
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyEmployeePositionTitle.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }
    }


}
