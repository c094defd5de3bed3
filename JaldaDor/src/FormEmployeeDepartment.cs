/*
 * Shows employee departments in a tree grid, either as an MDI child browser or as a dialog for
 * picking one or more departments. The constructor stores the database and connection, builds the
 * controls, then runs Init, which lays out the form, works out the filter and sort, loads rows
 * through the EmployeeDepartment object and binds them to the grid. Edits go through
 * FormEmployeeDepartmentUpdate, and deletes, refreshes, filters, imports and exports come back as
 * grid events handled here. On closing, the filter and sort are saved and GetEmployeeDepartmentID
 * reports the chosen IDs and whether Choose was pressed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using OA_InterfaceOptions;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
namespace JaldaDor
{
    public partial class FormEmployeeDepartment : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Part of the settings keys for the saved filter and sort, so each database keeps its own
        /// values.
        /// </summary>
        private string DBName;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Picks which of the two connection fields below gets filled.
        /// </summary>
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Set only by the second constructor; the first leaves it false, so a dialog built that
        /// way hides Choose and Close and ignores Enter.
        /// </summary>
        private bool ShowChooseButton;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose, holds the ID of the last selected row visited.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Becomes true only in buttonOK_Click, just before Close, so subscribers can tell a real
        /// choice from a plain close.
        /// </summary>
        private bool OKClicked;

        /// <summary>
        /// Raised from FormEmployeeDepartment_FormClosing on every close, whatever way the form is
        /// closed.
        /// </summary>
        public event GetEmployeeDepartmentIDEventHandler GetEmployeeDepartmentID;

        protected virtual void OnGetEmployeeDepartmentID(GetEmployeeDepartmentIDEventArgs e)
        {
            // With no subscribers the event is skipped.
            if (GetEmployeeDepartmentID != null)
            {
                GetEmployeeDepartmentID(this, e);
            }
        }

        /// <summary>
        /// Handed unchanged to the grid's SetDataSourse call in Init.
        /// </summary>
        private string TaskMenuGUID = "238e70fd-f94c-4515-8808-0de84752d38f";
        /// <summary>
        /// One column list per table: departments first, then the position titles of each
        /// department. CheckImportDataSetColumns requires exactly this many tables in an import,
        /// and export uses the same lists.
        /// </summary>
        private string[] ColumnNamesForImport = new string[] { "OA_EmployeeDepartmentID,ParentID,Name,Comment", "OA_EmployeeDepartmentID,OA_EmployeePositionTitleID,Name,Nominal wage" };
        /// <summary>
        /// XML form of the filter, which the grid and the settings store use; Filter below is the
        /// WHERE text built from it.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        /// <summary>
        /// WHERE text used for loading. In dialog mode the constructor puts the caller's filter XML
        /// here, and Init then moves it into FilterXML and rebuilds this field from it.
        /// </summary>
        private string Filter = "";
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private OA_BusinessObject.EmployeeDepartment MyEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();
        /// <summary>
        /// Rebuilt by RefreshGrid and handed back to the grid through event args.
        /// </summary>
        private System.Data.DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Comma-separated IDs. On entry they are the rows to preselect in Load; after Choose they
        /// are the picked records, sent out in GetEmployeeDepartmentID.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Leaves SelectedIDs, Filter, SORT_String and ShowChooseButton at their defaults. When
        /// called with exactly three arguments, C# overload resolution picks this constructor over
        /// the one with optional parameters.
        /// </summary>
        public FormEmployeeDepartment(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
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
            MyORIS_Interface = pORIS_Interface;
            // Must run before Init, because Init moves and resizes the controls made here.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // An exception from Init is logged, not rethrown, so the form is still built;
                // FormEmployeeDepartment_Load later shows the logged errors.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        public FormEmployeeDepartment(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
            // Owner has not been set yet at this point, so the form starts with ShowInTaskbar
            // true.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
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
        /// Prepares the form before it is first shown: layout for the show mode, grid features,
        /// filter and sort, first data load, binding and translation. It uses a wait cursor that it
        /// resets at the end.
        /// </summary>
        private void Init()
        {
            // As an MDI child, the grid fills the form and the Choose and Close buttons are
            // hidden.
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
                // DoEvents lets the application-wide wait cursor appear before the slow load.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;
                // The three toolbars are placed side by side at the top, Tools right after Action
                // and Miscellaneous after Tools, with the grid just under Action. AutoSize is off,
                // so their widths stay fixed.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                // Grid height runs from under the toolbar down to the buttons. With designer
                // values, buttonOK Y 389, Action Y 0 and height 25, the grid is 389-0-25-2 = 362
                // high and ends 2 px above the buttons. With the buttons hidden it gains
                // buttonOK's 24 px and becomes 386 high.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // Turns on every grid feature, in both show modes.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableInsertChild = true;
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

            // An MDI child restores the filter and sort it saved at closing, keyed by form name
            // and database. A dialog uses the filter the caller passed, and, only if no sort was
            // passed, the sort saved under the "/Selection" key, e.g.
            // "FormEmployeeDepartment/SelectionMain" for a database named Main.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // A failed load only shows the error; binding still goes ahead with whatever DataTable
            // holds.
            if (!MyEmployeeDepartment.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", false, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.ColumnNamesForImportDim = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the rows together with the saved filter and sort, and also passes the Tools
            // toolbar, the Miscellaneous toolbar and the Tools menu to the grid.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, (System.Data.DataTable)null, MyEmployeeDepartment.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Also sets LocRM, which the delete error path reads, so it has to run before any
            // delete.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads the rows for the current Filter and leaves the result in DataTable. Callers then
        /// hand that table to the grid. Sort is not passed here. The old table reference is dropped
        /// first, and a forced collection follows when the database setting EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyEmployeeDepartment.ListRefresh(ref DataTable, Filter, "", false);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// The TranslateMDI member. Translates the form's texts and keeps the returned resource
        /// manager in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, (ToolTip)null, false);
        }

        /// <summary>
        /// Runs after construction. Restores saved form options, then shows any errors logged so
        /// far, including one caught from Init. Then it focuses the grid and selects the rows
        /// listed in SelectedIDs.
        /// </summary>
        private void FormEmployeeDepartment_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyEmployeeDepartment.IDFieldName);
        }

        /// <summary>
        /// Saves settings under the same keys Init reads. An MDI child stores filter and sort; a
        /// dialog stores only the sort, so a dialog's filter always comes from its caller. Then it
        /// saves grid style and form options and reports SelectedIDs and OKClicked.
        /// </summary>
        private void FormEmployeeDepartment_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            OnGetEmployeeDepartmentID(new GetEmployeeDepartmentIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid asks for fresh rows; they are loaded with the current Filter and returned in
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens the edit dialog. Callers use 0 for a new record and 1 for an update; 2 returns at
        /// once. For a current row with ID 7 and ParentID 3: Add record gets ParentID 3, so it
        /// becomes a sibling; Add child gets ParentID 7; Update gets ID 7 and ParentID 3.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;
            int ParentID = 0;
            if (pUpdateAction > 0)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyEmployeeDepartment.IDFieldName].ToString());
            }
            // Whenever a cell is current, ParentID starts as the current row's parent; only an
            // added child replaces it below.
            if (ColIndex >= 0 && dataTreeGridView1.CurrentRowIndex >= 0)
            {
                ParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());
            }
            // The add-child branch reads CurrentRowIndex without a range check, so it relies on a
            // current row being set.
            if (pUpdateAction == 0 && AddChild)
            {
                ParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyEmployeeDepartment.IDFieldName].ToString());
            }

            FormEmployeeDepartmentUpdate FormUpdate = new FormEmployeeDepartmentUpdate(pUpdateAction, ID, ParentID, ActiveDatabase, MyORIS_Interface, -1, null);
            if (FormUpdate.ShowDialog() == DialogResult.OK)
            {
                // For an insert, this is the ID the dialog's record received.
                ID = FormUpdate.ID;
                if (pUpdateAction == 0)
                {
                    // A new record first enters the grid's table as a row with only ID and
                    // ParentID. Then insert and update alike are filled from the view by ID.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MyEmployeeDepartment.IDFieldName] = FormUpdate.ID;
                    NewRow["ParentID"] = FormUpdate.ParentID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }
                MyEmployeeDepartment.ListSynchronizeOneRecord(dataTreeGridView1.SourceDataTable, MyEmployeeDepartment.ViewName, MyEmployeeDepartment.IDFieldName, ID);
                // The row is found again by ID, because its place in the tree may have changed,
                // and the cursor returns to the same column.
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyEmployeeDepartment.IDFieldName, ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(ColIndex, RowIndex);
            }
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows in selection order. Rows with IDs 4 and 9 give
        /// "4,9", and SelectedID ends as 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRows = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRows != null && SelectedRows.Length > 0)
            {
                for (int i = 0; i < SelectedRows.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyEmployeeDepartment.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyEmployeeDepartment.IDFieldName].ToString());
                }
            }
            // With nothing selected the grid signals that a choice is needed and the form stays
            // open. SelectedIDs has already been cleared, so a later close reports an empty
            // string.
            if (SelectedRows == null || SelectedRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so the event raised in FormClosing carries true.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The grid has built a new filter; it is stored in both forms, rows are reloaded, and the
        /// table goes back in e.pDatatable. An MDI child saves FilterXML when it closes.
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
        /// Cancels the grid's own insert and uses the edit dialog instead; e.AddChild tells a child
        /// from a sibling.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Deletes the record of the row at e.RowIndex. A progress bar sized to
        /// e.RowsForDelete.Length starts only when e.IsProgressStart is set. On failure the
        /// progress is finished, the grid's delete is cancelled, and the error is shown using
        /// LocRM, which Init set through TranslateMDIForm.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            if (!MyEmployeeDepartment.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyEmployeeDepartment.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Runs after every row, failed or not; dataTreeGridView1_AfterEndDelete closes the
            // progress.
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels in-grid editing and opens the edit dialog for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Each Edit and Tools menu item below has a toolbar twin that calls the same grid method,
        /// so they behave the same.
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
            // Calls the grid's own RefreshGrid, not this form's private method of the same name.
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
            // Import and its menu twin below open the grid's import form with the same arguments.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Runs once the user confirms the import. First the file is read into a DataSet, then
        /// ListImportData writes each row, then the affected records are reloaded and merged into
        /// the grid. File-read errors and database errors are shown by separate calls.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedDataSet = new DataSet();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            OA_BusinessObject.EmployeeDepartment ImportObject = new OA_BusinessObject.EmployeeDepartment();
            bool ImportSucceeded = true;
            bool ListImportSucceeded = true;
            ImportSucceeded = MyImportData.ImportDataSet(MyORIS_Interface, ref ImportedDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);
            if (ImportSucceeded)
            {
                ListImportSucceeded = ListImportData(ActiveDatabase, ImportedDataSet, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            if (!ImportSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!ListImportSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            // Loads the imported records by an ID IN(...) filter, with the IDs gathered from the
            // first table's ID and OA_ImportSucceeded columns.
            System.Data.DataTable ImportedTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result window is not modal, and it is owned by the parent form of this one.
                VELVETRO.FormFormImportResult FormImportResult = new VELVETRO.FormFormImportResult(ImportedDataSet, MyORIS_Interface, dataTreeGridView1, MyEmployeeDepartment.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                FormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormImportResult.Show();
                // Moves the cursor to the first imported record. If ImportedTable has no rows,
                // Rows[0] throws, and the empty catch leaves the cursor where it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ImportedTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes one imported department per row of the first table, together with its position
        /// titles. Column headers are first translated back to internal names. A validation failure
        /// returns false. Failures in single rows do not change the return value; they are recorded
        /// in the status columns added below.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, OA_BusinessObject.EmployeeDepartment ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            if (ImportedDataSet.Tables.Count > 1)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);
            }
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords, ImportObject))
            {
                return false;
            }
            int RowsCount = ImportedDataSet.Tables[0].Rows.Count;
            // An empty first table returns true before any progress bar or status column is
            // created.
            if (RowsCount == 0)
            {
                return true;
            }
            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool Result = true;
            int RowNumber = 0;
            // These status columns travel with the DataSet to the ID gathering and to the result
            // window.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            int LastErrorIndex;
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(RowNumber);
                RowNumber++;
                // Short-circuit order matters: load or create the object, copy the row's values,
                // then save. The first step that fails stops the rest.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, true, InsertImportedRecords) && ImportObject.Update())
                {
                    // The ID from the save replaces the file's ID, so the reload and the result
                    // window see real keys.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    LastErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorIndex);
                        // Clearing is needed because fillPropertiesFromImportRow fails whenever
                        // ErrorsCount() is above zero. One failed row's leftover error would
                        // otherwise fail every row after it.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyORIS_Interface.ProgressFinish();
            return Result;
        }

        /// <summary>
        /// Prepares ImportObject for one row. Insert mode creates a new record under the row's
        /// ParentID. Update mode loads the record by the row's ID and, if the file has a ParentID
        /// column, checks and sets the new parent.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.EmployeeDepartment ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(MyORIS_Tools.GetIntValue(row["ParentID"].ToString().Trim()), ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "ParentID"))
                {
                    int ParentID = MyORIS_Tools.GetIntValue(row["ParentID"].ToString());
                    // A parent above 0 must exist; GetValue returning "" means no such record, and
                    // the row fails with error 51001. A ParentID of 0 or less skips the lookup and
                    // is assigned as it is. The WHERE text is built from the parsed int, so only
                    // digits reach it.
                    if (ParentID > 0 && MyORIS_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName, "WHERE [" + ImportObject.IDFieldName + "]=" + ParentID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, (System.Data.SqlServerCe.SqlCeTransaction)null, (System.Data.SqlClient.SqlTransaction)null) == "")
                    {
                        ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> [" + ParentID.ToString() + "] <T>Record is not in table.</T> [" + ImportObject.TableName + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DetectCodeAndParent", "JaldaDor", 0);
                        return false;
                    }
                    ImportObject.ParentID = ParentID;
                }
            }
            return true;
        }

        /// <summary>
        /// An import must have exactly as many tables as ColumnNamesForImport lists, two, and each
        /// table must pass the column check.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords, OA_BusinessObject.EmployeeDepartment ImportObject)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].", MyORIS_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], ImportObject))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the ID column is required here; this method does not check Name, Comment or other
        /// columns.
        /// </summary>
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, OA_BusinessObject.EmployeeDepartment ImportObject)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies one department row into ImportObject and imports its position titles. The ID cell
        /// must not be empty, even when inserting, because it links the row to its position-title
        /// rows in the second table. An empty cell on the third row reports "Row number [3]".
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.EmployeeDepartment ImportObject, bool IsImport = true, bool InsertImportedRecords = true)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            ImportObject.Name = row["Name"].ToString();
            ImportObject.Comment = row["Comment"].ToString();
            // The ID is compared as a quoted filter literal with apostrophes doubled, so a value
            // like O'Neil becomes 'O''Neil' and the expression stays valid.
            DataRow[] PositionTitleRows = ImportedDataSet.Tables[1].Select("[OA_EmployeeDepartmentID]= '" + row["OA_EmployeeDepartmentID"].ToString().Replace("'", "''") + "'");
            MyORIS_Tools.ImportDataTable(PositionTitleRows, ImportObject.EmployeePositionTitleView, "OA_EmployeePositionTitleID", InsertImportedRecords, "Name,Nominal wage");
            // Errors logged by the position-title import fail the whole row, which is why
            // ListImportData clears errors after each failed row.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before the focused control. Keys are ignored for
        /// an MDI child. Escape closes the form, and Enter acts like Choose only when the Choose
        /// button is shown; both also need DetectFocusOnFormControll to return true.
        /// </summary>
        private void FormEmployeeDepartment_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Keeps the latest grid sort. It is used by export and saved when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// A newly created style is saved right away, not only when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Handles a value sent back by an extra grid button. "-1" asks for a full reload.
        /// Otherwise the value is a comma list of IDs whose records are reloaded and merged into
        /// the grid. Both grid updates run only inside the Invoke branches, which means only when
        /// the event arrives on a thread other than the grid's.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }
            OA_BusinessObject.EmployeeDepartment ForSyncronization = new OA_BusinessObject.EmployeeDepartment();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            List<string> SafeIDs = new List<string>();
            // Only parts that parse as integers reach the IN filter, so "5, x,12" becomes "5,12".
            foreach (string Value in e.ReturnValue.Split(','))
            {
                int ID;
                if (int.TryParse(Value.Trim(), out ID))
                {
                    SafeIDs.Add(ID.ToString());
                }
            }
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + string.Join(",", SafeIDs) + ")", "", false, 0);
            // When the call reports errors after the reload, the merge is skipped.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true))
            {
                return;
            }
            // Unlike SafeIDs, these are the raw parts; each is passed as an ID to the per-record
            // sync.
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0)
            {
                return;
            }
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    System.Data.DataTable SourceTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// Replaces the grid's export. Rows are reloaded with the current sort, using either the
        /// current Filter or, for selected records only, an ID IN(...) filter. Both tables are
        /// written out with ColumnNamesForImport, the same lists that import checks against.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            e.Cancel = true;
            OA_BusinessObject.EmployeeDepartment ExportObject = new OA_BusinessObject.EmployeeDepartment();
            string ExportFilter = Filter;
            if (e.ExportSelectedRecords)
            {
                ExportFilter = ExportObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, ExportObject.IDFieldName, true) + ")";
            }
            System.Data.DataTable ExportTable = new System.Data.DataTable();
            if (!ExportObject.ListFillData(ActiveDatabase, ref ExportTable, 0, ExportFilter, SORT_String, true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            VELVETRO.ExportData MyExportData = new VELVETRO.ExportData();
            // Departments follow the main grid's column order and visibility. Position titles
            // follow the saved style of the grid keyed
            // "FormEmployeeDepartmentUpdate/EmployeeDepartment". The two ID columns named here are
            // kept in the second table.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[0], ExportObject.IDFieldName, dataTreeGridView1.treeGridView1, (string[])null, (string[])null);
                string StyleXML = dataTreeGridView1.GetGridStyleXML("FormEmployeeDepartmentUpdate/EmployeeDepartment", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(StyleXML);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(StyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[1], ExportObject.IDFieldName + ",OA_EmployeePositionTitleID", (TreeGridViewLib.TreeGridView)null, ColumnsByDisplayIndex, NotVisibleColumns);
            }
            if (!MyExportData.ExportDataSet(MyORIS_Interface, ExportObject.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, ExportObject.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        /// <summary>
        /// Clicking the button part opens the same drop-down as the arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecordChild();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Closes the progress started in dataTreeGridView1_BeforeStartDelete once all rows are
        /// handled.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Runs after FormClosing, which still uses the grid to save its style. This handler
        /// releases the helpers, the business object and the grid, and forces a collection when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void FormEmployeeDepartment_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyEmployeeDepartment.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
