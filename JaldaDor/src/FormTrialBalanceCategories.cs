/*
 * Shows trial balance category records, each linking two account IDs with an optional note, in a
 * tree grid that can run as an MDI child or as a modal window for choosing records. The
 * constructors copy the database, connection and caller options into fields and then call Init.
 * Init lays out the controls for the mode, restores the saved filter and sort, loads rows through
 * the TrialBalanceCategories object and binds them to the grid. After that, grid events drive the
 * work: inserts and updates open FormTrialBalanceCategoriesUpdate, deletes go through DeleteByID,
 * and imports run through ListImportData. On closing, the form saves filter, sort, style and
 * window settings, then raises GetTrialBalanceCategoriesID with the chosen IDs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using JaldaDor;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using GalmeBex;

namespace JaldaDor
{
    // Class is inherited by Form
    public partial class FormTrialBalanceCategories : Form, TranslateMDI
    {
        /// <summary>
        /// Raised once, from FormClosing. It carries SelectedIDs and OKClicked, so subscribers are
        /// also told when the window closed without Choose being confirmed.
        /// </summary>
        public event GetTrialBalanceCategoriesIDEventHandler GetTrialBalanceCategoriesID;
        /// <summary>
        /// The null check means closing with no subscriber raises nothing.
        /// </summary>
        protected virtual void OnGetTrialBalanceCategoriesID(GetTrialBalanceCategoriesIDEventArgs e)
        {
            if (GetTrialBalanceCategoriesID != null) GetTrialBalanceCategoriesID(this, e);
        }
        
        /// <summary>
        /// These helper objects are disposed in FormClosed and must not be used after the form has
        /// closed.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Supplies ViewName and IDFieldName, which every load, sync, delete and selection step
        /// uses to find rows by ID.
        /// </summary>
        private TrialBalanceCategories MyTrialBalanceCategories = new TrialBalanceCategories();

        private string DBName;
        private DataBase ActiveDatabase;
        private ResourceManager LocRM = null;
        /// <summary>
        /// Passed unchanged to SetDataSourse as its last argument.
        /// </summary>
        private string TaskMenuGUID = "f7917b03-f56d-401b-a107-0563d14383d2";
        /// <summary>
        /// Split on ',' by CheckImportDataTableColumns, and each name must exist in the import
        /// file. For example, a file that has only OA_TrialBalanceCategoriesID and Account1 stops
        /// the import with a warning that names Account2.
        /// </summary>
        private string ColumnNamesForImport = @"OA_TrialBalanceCategoriesID,Account1,Account2";
        
        /// <summary>
        /// Decides which one of the two connection fields the constructors fill. The other field
        /// stays null.
        /// </summary>
        private bool isDBCompactEdition = false;

        private DORVOTRO_Interface MyORIS_Interface;

        private System.Data.SqlClient.SqlConnection DBConnection = null;    
        private SqlCeConnection DBCeConnection = null;                      

        /// <summary>
        /// The working table behind the grid. RefreshGrid replaces it and hands the new table back
        /// through the event args. FormClosed sets it to null.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// When false in modal mode, Init hides Choose and Close and stretches the grid over their
        /// row. It also makes Enter in KeyDown do nothing.
        /// </summary>
        private bool ShowChooseButton = false;                              
        /// <summary>
        /// The grid's filter as XML. Filter below is the WHERE text derived from it by
        /// GetWHERE_From_FilterXML, and SORT_String holds the sort. MDI mode saves the filter and
        /// sort at closing, and modal mode saves only the sort.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String =  "";
        private string Filter = "";

        /// <summary>
        /// On input, a comma-separated list of IDs that Load preselects. On output, buttonOK_Click
        /// rebuilds it from the selected rows.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// The loop in buttonOK_Click overwrites this for each selected row, so only the last one
        /// remains. Selecting rows with IDs 4 and 9 gives SelectedIDs "4,9" and SelectedID 9.
        /// </summary>
        public int SelectedID;                                                       

        /// <summary>
        /// MDIChildForm versus any other mode decides the layout, which settings keys are read and
        /// written, and whether KeyDown handles keys at all.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;                          

        /// <summary>
        /// Set only by buttonOK_Click just before Close, so FormClosing can tell a confirmed choice
        /// from a plain close.
        /// </summary>
        private bool OKClicked = false;


        // Constructor for Form opened with Modal dialog - user have to pick up a value
        public FormTrialBalanceCategories(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // With this constructor, SelectedIDs, Filter and SORT_String stay empty and
            // ShowChooseButton stays false.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;

            DBName = pActiveDatabase.DatabaseName;

            // Only the connection that matches the edition is copied from the database object.
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;

            // Set general interface option
            MyORIS_Interface = pORIS_Interface;
            
            // Init uses the designer controls, so InitializeComponent has to run first.
            InitializeComponent();

            // Exceptions from Init are logged into the database's error list instead of being
            // thrown, so the form still opens. Load shows these errors when ErrorsCount is above
            // zero.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "",
                            ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }


        }

        // Constructor for Form opened with Modal dialog - user have to pick up a value
        public FormTrialBalanceCategories(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, 
            string pSelectedIDs = "",
            string pFilter_String = "",
            string pSORT_String = "",
            bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;

            SelectedIDs = pSelectedIDs;

            // In this constructor the filter argument is filter XML, not a WHERE clause. Init
            // turns it into WHERE text.
            Filter = pFilter_String;

            SORT_String = pSORT_String;

            DBName = pActiveDatabase.DatabaseName;

            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;

            // Set general interface option
            MyORIS_Interface = pORIS_Interface;
            
            InitializeComponent();

            if (Owner == null) ShowInTaskbar = true;
            else ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", 
                            ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }

           
        }

        /// <summary>
        /// Init is not called here, so ActiveDatabase and the connections remain null.
        /// </summary>
        public FormTrialBalanceCategories()
        {
            // provided for Visual Studio Designer only
            InitializeComponent();
        }


        /// <summary>
        /// The order matters. Layout comes first, then the grid features, then the filter and sort,
        /// then loading the data and binding the grid, and translation comes last so it also covers
        /// the controls the grid set up.
        /// </summary>
        private void Init()
        {
            // In MDI mode the toolstrips keep their designer setting of hidden. Only the buttons
            // are hidden and the grid is docked to fill the form.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                MinimumSize = new System.Drawing.Size(0, 0);

                // Hide buttons
                buttonOK.Visible = false;
                buttonClose.Visible = false;

                // Maximize ListControl
                dataTreeGridView1.Dock = DockStyle.Fill;

            }
            else
            {
                // The application-wide wait cursor, followed by DoEvents, lets the cursor change
                // show before the slow load starts.
                System.Windows.Forms.Application.UseWaitCursor = true;       // otherwise it does not work
                System.Windows.Forms.Application.DoEvents();
                MinimizeBox = false;
                toolStripAction.Visible = true;
                toolStripTools.Visible = true;
                toolStripMiscellaneous.Visible = true;
                // AutoSize is turned off first so the strips keep their designer widths while they
                // are placed side by side.
                toolStripAction.AutoSize = false;
                toolStripTools.AutoSize = false;
                toolStripMiscellaneous.AutoSize = false;
                // With the designer widths of 156 and 322, Tools starts at x 156, Miscellaneous at
                // x 478, and the grid at y 25, just under the Action strip.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // Set heigth of ListControl
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the buttons, the grid reaches down over their row. With the designer
                    // values this is 387 - 0 - 25 + 24 - 2 = 384 pixels, compared with 360 when
                    // the buttons stay visible.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }
            // Every grid feature is switched on in both modes.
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

            // MDI mode restores filter and sort under the key name/DBName. Modal mode uses
            // name/SelectionDBName for the sort only, because the caller supplies the filter.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Get users last settings for this form
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Just select some records are displayed
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort passed by the caller takes priority. The saved sort is used only when the
                // argument was empty.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // LIST ALL DATA
            if (!MyTrialBalanceCategories.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "",0))
            {
                // Show error(s)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // The grid is given its import columns and translation namespace before SetDataSourse,
            // so both are set when the data is bound.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Passes the loaded table together with the view name, the filter XML, the sort, both
            // toolstrips and the Tools menu to the grid.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyTrialBalanceCategories.ViewName, this.Name, MyORIS_Interface,
                FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);


            // Now we can translate controlls
            TranslateMDIForm();

            // Change cursor
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;       // otherwise it does not work
            }

            // Show error(s)
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// It refresh only shown rows
        /// </summary>
        private void RefreshGrid()
        {
            // DataTable is set to null and then passed by ref, so ListRefresh fills a new table.
            // The garbage collector runs only when EnableLaunchGCC is "1".
            DataTable = null;
            // Start garbage collector
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            
            // Reloads with the current WHERE text. Sorting is not passed here.
            MyTrialBalanceCategories.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// The ResourceManager returned here is kept in LocRM. The delete handler uses
        /// LocRM.BaseName, so translation must have run before a delete.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        /// <summary>
        /// The window size and position are restored first. Then errors are shown, including any
        /// logged by the constructor's catch. Then the inner grid gets focus and the rows listed in
        /// SelectedIDs are marked.
        /// </summary>
        private void FormTrialBalanceCategories_Load(object sender, EventArgs e)
        {
            // Get position and size of the form
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                // Show error(s)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();

            // Select incoming rows
            // Convert into string with "," as delimiter
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs),dataTreeGridView1, MyTrialBalanceCategories.IDFieldName);

        }

        /// <summary>
        /// The filter dialog supplies new XML. The form rebuilds the WHERE text, reloads, and
        /// returns the new table through e.pDatatable so the grid can rebind.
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
        /// Cancelling stops the grid's own inline insert. Records are added only through the update
        /// form, and e.AddChild is passed along.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;

            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Action 0 inserts and action 1 reads. Action 2 returns at once, so only 0 and 1 open the
        /// update form.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            // pUpdateAction ... insert=0 ,read=1, edit=2

            if (pUpdateAction == 2) return; 

            // Save where is focus
            int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();
            // The column and row are saved here so the cursor can go back to the same column after
            // the grid changes.
            int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            // Find UID if it is an edit
            int ID = 0;
            // For a read, the ID comes from the grid's current row in SourceDataTable, so
            // CurrentRowIndex has to point at a valid row.
            if (pUpdateAction > 0) ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyTrialBalanceCategories.IDFieldName].ToString());

            FormTrialBalanceCategoriesUpdate myForm = new FormTrialBalanceCategoriesUpdate(pUpdateAction, ID, ActiveDatabase, MyORIS_Interface); ;  // 0 ... Insert
            
            // The grid is synced only when the update form returns OK. For an insert, an empty row
            // holding just the new ID is added first, so ListSynchronizeOneRecord has a row to
            // fill from the view. The row is then found again by its ID, because its grid position
            // can differ from its place in the table.
            if (myForm.ShowDialog() == DialogResult.OK)
            {
                // Synchronize Gridview
                // We have to add new UID into Datatable first
                if (pUpdateAction == 0)
                {
                    // Create new Datatable
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();

                    // UID
                    row[MyTrialBalanceCategories.IDFieldName] = myForm.ID;

                    // Add row into Datatable
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }
                // Sycronization of gridview row
                MyTrialBalanceCategories.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyTrialBalanceCategories.ViewName, MyTrialBalanceCategories.IDFieldName, myForm.ID);

                // Move cursor to new record or to position of record what were edited
                // Newly added row has to be found using UID column - find row knowing UID
                CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyTrialBalanceCategories.IDFieldName, myForm.ID.ToString(), 0, false, false);

                // Moves the cursor back to the saved column, on the row of the inserted or viewed
                // record.
                dataTreeGridView1.SetCursor(CurrentColIndex, CurrentRowIndex);

                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// These keys reach the form first because the designer sets KeyPreview. In MDI mode the
        /// handler returns at once.
        /// </summary>
        private void FormTrialBalanceCategories_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            // Esc ... close application, same as buttonClose_Click
            
            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes the form only when DetectFocusOnFormControll returns true.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) Close();
            }

            // Enter ... same as buttonApply_Click
            if ((e.KeyCode == Keys.Return) && ShowChooseButton)
            {
                // Enter acts like Choose only when the Choose button is shown.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// A refresh reloads with the current Filter and gives the new table back to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The sort is only stored here. It is saved to the settings at closing.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Runs once for each row being deleted. The call flagged IsProgressStart opens a progress
        /// bar sized to RowsForDelete.Length. If a delete fails, the progress bar is closed, the
        /// rest of the deletion is cancelled and the errors are shown. Otherwise the progress
        /// advances, and AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length,"");
            }

            // and Delete one BusinessObject record from the database
            if (!MyTrialBalanceCategories.DeleteByID(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyTrialBalanceCategories.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;

                // Show error(s)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels the grid's inline edit and opens the update form with action 1 instead.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the IDs of the selected rows in SourceDataTable. With no rows
        /// selected, the grid raises its alarm and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Returns the list of choosed IDs in "SelectedIDs" property.
            SelectedIDs = "";
            int[] SelectedRows = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRows != null && SelectedRows.Length > 0)
            {
                for (int i = 0; i < SelectedRows.Length; i++)
                {
                    // A comma goes in only between items, so IDs 3 and 8 produce "3" and then
                    // "3,8".
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";

                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyTrialBalanceCategories.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyTrialBalanceCategories.IDFieldName].ToString());
                }
            }
            if (SelectedRows == null || SelectedRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Set before Close so that FormClosing reports a confirmed choice.
            OKClicked = true;

            //return value to caller
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        
        /// <summary>
        /// Each menu item and its matching toolbar button below call the same grid method.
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

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// First, ImportDataTable reads the file the grid's dialog chose into TMP_DataTable. Then
        /// ListImportData writes each row to the database. If both succeed, the imported records
        /// are loaded again by ID, merged into the grid, and a result window opens.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable TMP_DataTable = new System.Data.DataTable();
            ImportData MyImportData = new VELVETRO.ImportData();

            TrialBalanceCategories MyTrialBalanceCategories_FOR_IMPORT = new TrialBalanceCategories();

            bool Success = true;
            bool ListImport = true;
            Success = MyImportData.ImportDataTable(MyORIS_Interface, ref TMP_DataTable, dataTreeGridView1.ImportType, 
                dataTreeGridView1.ImportFilePathAndName, "", true);

            if (Success)
            {
                // Rows are written only when the file could be read.
                ListImport = ListImportData(ActiveDatabase, TMP_DataTable, e.InsertImportedRecords, MyTrialBalanceCategories_FOR_IMPORT);
            }

            Cursor.Current = Cursors.Default;
            if (!Success)
            {
                // Import error
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", 
                    MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData","", "Import",  "VELVETRO"); 
                return;
            }
            // A failed column check reports its errors and stops.
            if (!ListImport)
            {
                // Show error(s)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Now some rows can be added and so in the dataTreeGridView1.SourceDataTable rows has to be synchronized


            DataTable TMPForSynchronization = MyTrialBalanceCategories_FOR_IMPORT.GetDataTable(ActiveDatabase, 0, 
                MyTrialBalanceCategories_FOR_IMPORT.IDFieldName + " IN(" + 
                MyVELVETRO_Tools.ConcatenateIDs(TMP_DataTable, MyTrialBalanceCategories_FOR_IMPORT.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "",0);
                
            // TMPForSynchronization holds the records whose IDs ConcatenateIDs collected from
            // TMP_DataTable. SynchronizeGridWithImportedDatatable merges them into the grid by ID.
            bool SynchronisationSuccess = MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMPForSynchronization, ref dataTreeGridView1, MyTrialBalanceCategories_FOR_IMPORT.IDFieldName);

            if (SynchronisationSuccess)
            {
                // Show resoultn import form
                FormFormImportResult MyFormImportResult = new FormFormImportResult(TMP_DataTable, MyORIS_Interface, dataTreeGridView1, MyTrialBalanceCategories.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");

                // The result window gets the parent form as owner and is shown without blocking,
                // so the grid stays usable.
                MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);

                MyFormImportResult.Show();

                // If TMPForSynchronization has no rows, Rows[0] throws, the catch absorbs it, and
                // the cursor stays where it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyTrialBalanceCategories_FOR_IMPORT.IDFieldName,
                            TMPForSynchronization.Rows[0][MyTrialBalanceCategories_FOR_IMPORT.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns false only when the column check fails. An empty table returns true before the
        /// status columns are added. For every other row, the outcome is written into the row
        /// itself.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords,
            TrialBalanceCategories ImportObject)
        {
            // Turns translated column headers back into the names in ColumnNamesForImport, so the
            // check and the row reads find them.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) return false;

            // Number of rows
            int TotalNumberOfRows = ImportedDataTable.Rows.Count;
            if (TotalNumberOfRows == 0) return true;

            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool Sucessfully = true;

            int i = 0;
            // Now add columns for error trapping
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            int LastErrorLNumber;
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Starts as false and becomes true only after Update succeeds, so every path that
                // falls through counts as failed.
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(i);
                i += 1;

                // In insert mode the object gets a new record. Otherwise it loads the record whose
                // ID is in the row.
                if (!DetectCodeAndParent(row, InsertImportedRecords, ImportObject))
                {
                    // Can not determine UID and Parent and type!
                }
                else
                {
                    if (fillPropertiesFromImportRow(row, ImportObject))
                    {
                        // Update procedure
                        if (ImportObject.Update())
                        {
                            // The ID is written back so that inserted rows carry their new IDs for
                            // the IN list built afterwards.
                            row[ImportObject.IDFieldName] = ImportObject.ID;
                            row["OA_ImportSucceeded"] = true;
                            continue;
                        }
                    }
                }

                // If we have seek the Error
                LastErrorLNumber = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                // Only the last logged error is copied into the row. The whole error table is then
                // cleared, because fillPropertiesFromImportRow fails whenever ErrorsCount is above
                // zero, and without the clear every later row would fail too.
                if (LastErrorLNumber > -1)
                {
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorLNumber);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorLNumber);
                    row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorLNumber);
                    // Then clear Error for next records
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            }

            MyORIS_Interface.ProgressFinish();
            
            return Sucessfully;
        }

        /// <summary>
        /// The row's ID text is turned into a number with GetIntValue before Get loads the record.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, TrialBalanceCategories ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
            {
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)) return false;
            }
            return true;
        }

    
        /// <summary>
        /// Columns are checked in list order, so only the first missing name is reported.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, TrialBalanceCategories ImportObject)
        {
            string[] ColumnNames = this.ColumnNamesForImport.Split(',');
            for  (int i = 0; i < ColumnNames.Length; i++)
            {
                // Every import column is read from every row. If one is missing, warning 51003 is
                // logged and the whole import stops before any row is touched.
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnNames[i]))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnNames[i], "",
                            ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                            "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The ID cell must be non-empty even in insert mode. Each account number is then looked up
        /// in OA_Accounts to get its OA_AccountsID, and Note is taken only if that column exists.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, TrialBalanceCategories ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The reported row number starts at 1: the table's first row, at index 0, is
                // reported as row 1.
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row)+1).ToString() + "]", "",
                            ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                            "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            // Fill up the fields from parametres
            string AccountsID1 = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]='" + MyORIS_Tools.GetIntValue(row["Account1"].ToString().Trim()) + "'", 
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            // Each account cell is trimmed and converted with GetIntValue before it goes into the
            // WHERE text, so [Account] is compared with that integer text. AccountsID1 above does
            // the same for Account1.
            string AccountsID2 = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]='" + MyORIS_Tools.GetIntValue(row["Account2"].ToString().Trim()) + "'", 
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            ImportObject.AccountsID1 = MyORIS_Tools.GetIntValue(AccountsID1);
            ImportObject.AccountsID2 = MyORIS_Tools.GetIntValue(AccountsID2);
        
            // Note is optional and is not in ColumnNamesForImport.
            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Note")) ImportObject.Note = row["Note"].ToString();

            // Any error in the database's error list fails the row, including errors from the
            // lookups above. This is why ListImportData clears the list after each failed row.
            if (ActiveDatabase.ErrorsCount() > 0) return false;

            return true;
        }

        /// <summary>
        /// Saves the style at once only when the style is new. Every style is saved again at
        /// closing.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew) dataTreeGridView1.SaveGridStyle();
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
        /// A return value of "-1" reloads the whole grid. Any other value is a comma-separated list
        /// of IDs, which are loaded again and synced into the grid's source table one by one.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    // Invoke runs the refresh on the grid's own thread.
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }



            TrialBalanceCategories ForSyncronization = new TrialBalanceCategories();
            DataTable TMPDataTable = new DataTable();
            // Each part is trimmed and passed through GetIntValue, so the IN list holds only
            // integer text. For example, " 5, 7" becomes "5,7".
            string SafeReturnValue = string.Join(",", Array.ConvertAll(e.ReturnValue.Split(','), v => MyORIS_Tools.GetIntValue(v.Trim()).ToString()));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeReturnValue + ")", "", 0);
            // Show error(s)
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) 
            { 
                // Stops when ShowErrorMessage returns true after the load.
                return; 
            }


            // Convert into string with "," as delimiter
            string[] ReturnValues = e.ReturnValue.Split(',');
            // If there are no returned IDs, that stop processing
            if (ReturnValues.Length == 0) 
            { 
                return; 
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable DatTab = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DatTab, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    // Repaints the grid after all the listed IDs have been synced.
                    dataTreeGridView1.Refresh();
                });
            }
        }

        /// <summary>
        /// Settings are saved first, under the same keys Init reads for the current mode. Then the
        /// grid style and the window position are saved. The event is raised last, so subscribers
        /// receive the final SelectedIDs and OKClicked.
        /// </summary>
        private void FormTrialBalanceCategories_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save users last settings for this form
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                // A modal window saves only its sort, under the Selection key, because its filter
                // always comes from the caller.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            dataTreeGridView1.SaveGridStyle();

            // Save position and size of the form into UIT options
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Event return selected CODE
            GetTrialBalanceCategoriesIDEventArgs MyEventArgs = new GetTrialBalanceCategoriesIDEventArgs(SelectedIDs, OKClicked);
            OnGetTrialBalanceCategoriesID(MyEventArgs);
        }


        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, the same as clicking the
        /// arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// The Copy button has no Click handler, so the strip's ItemClicked event picks it out by
        /// comparing references.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Disposes the helper objects and the grid after the form has closed, so nothing may use
        /// them afterwards. The garbage collector runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormTrialBalanceCategories_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clear vars
            DataTable = null;
            // Dispose newly created objects
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyTrialBalanceCategories.Dispose();
            dataTreeGridView1.Dispose();
            
            // Start garbage collector
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

     
    }
}
