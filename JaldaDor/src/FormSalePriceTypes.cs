/*
 * Shows sale price types in a tree grid, either as an MDI child or as a selection dialog, and
 * connects the grid's events to the SalePriceTypes business object for loading, filtering,
 * editing, deleting, importing, copying and pasting. The constructors store the database
 * connection and then call Init. Init sets the layout for the show mode, restores the saved filter
 * and sort, fills the shared DataTable and binds it to the grid; errors collected in
 * ActiveDatabase are then shown in Load. Grid events call back into the form: filter and refresh
 * reload the table through RefreshGrid, insert and update open FormSalePriceTypesUpdate, and
 * import and paste write records row by row before synchronizing the grid. On closing, the filter
 * and sort are saved and GetSalePriceTypesID reports SelectedIDs and whether Choose was clicked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using System.Data.SqlServerCe;
using System.Data.SqlClient;

using VELVETRO;
using SolteLix;
using OA_InterfaceOptions;
using OA_BusinessObject;

namespace JaldaDor
{
    /// <summary>
    /// Signature of GetSalePriceTypesID; the args are built in FormClosing from SelectedIDs and
    /// OKClicked.
    /// </summary>
    public delegate void GetSalePriceTypesIDEventHandler(object sender, GetSalePriceTypesIDEventArgs e);

    public partial class FormSalePriceTypes : Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormClosing on every close, including Close and Escape, with OKClicked as
        /// the second argument, so a close without Choose still delivers the SelectedIDs given to
        /// the constructor.
        /// </summary>
        public event GetSalePriceTypesIDEventHandler GetSalePriceTypesID;
        protected virtual void OnGetSalePriceTypesID(GetSalePriceTypesIDEventArgs e)
        {
            // Copying the delegate to a local before the null test means a subscriber removed
            // between the test and the call cannot cause a NullReferenceException.
            GetSalePriceTypesIDEventHandler handle = GetSalePriceTypesID;

            if (handle != null)  handle(this, e);
        }

        /// <summary>
        /// Passed to SetDataSourse together with the Tools strips and menu.
        /// </summary>
        String TaskMenuGUID = "DB2CE074-1B2E-42CC-94E1-02A13911DA2E";
        /// <summary>
        /// Comma separated column names for import; Description and Is closed match the columns
        /// read by fillPropertiesFromImportRow, and the same list goes to the grid, the column
        /// back-translation and the import result form.
        /// </summary>
        String ColumnNamesForImport = "OA_SalePriceTypesID,Description,Is closed";

        String DBName;
        /// <summary>
        /// Filter as XML, from the filter dialog or from saved settings; Filter below holds the
        /// WHERE text derived from it, and FilterXML is what FormClosing saves in MDI mode.
        /// </summary>
        String FilterXML = "";
        String SORT_String = "";
        /// <summary>
        /// WHERE text used by ListFillData and ListRefresh; in dialog mode the constructor first
        /// stores filter XML here, and Init converts it.
        /// </summary>
        String Filter = "";
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Used for the list queries, deletes and the ID field and view names; import, paste, copy
        /// and synchronization create their own SalePriceTypes instances instead.
        /// </summary>
        OA_BusinessObject.SalePriceTypes MySalePriceTypes = new OA_BusinessObject.SalePriceTypes();

        /// <summary>
        /// Set by TranslateMDIForm during Init; BeforeStartDelete reads its BaseName when it
        /// reports a failed delete.
        /// </summary>
        System.Resources.ResourceManager LocRM;

        bool isDBCompactEdition = false;
        DORVOTRO_Interface MyDORVOTRO_Interface;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;

        /// <summary>
        /// Shared list table: Init fills it, RefreshGrid replaces it, and the filter and refresh
        /// handlers give the new one to the grid through e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// False by default, so the first constructor in dialog mode hides Choose and Close; the
        /// second constructor defaults it to true.
        /// </summary>
        bool ShowChooseButton = false;
        OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Comma separated IDs: on input they are the rows preselected in Load, on output the rows
        /// chosen by buttonOK_Click.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Holds the ID of the last row in the chosen selection.
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// Set only by buttonOK_Click and passed to GetSalePriceTypesID so listeners can tell
        /// Choose apart from a plain close.
        /// </summary>
        bool OKClicked;

        /// <summary>
        /// Opens the list with no preselection, filter or sort arguments; Filter stays empty, so in
        /// dialog mode only a saved selection sort is applied.
        /// </summary>
        public FormSalePriceTypes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Only the connection that matches the database edition is stored; the other field
            // stays null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // The controls must exist before Init changes their layout and binds the grid.
            InitializeComponent();

            // A failure in Init is logged in ActiveDatabase rather than thrown, so the form still
            // opens and Load shows the error because ErrorsCount is then above zero.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error
                    , this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Dialog entry point: pSelectedIDs preselects rows, pFilter_String is filter XML that Init
        /// turns into WHERE text, and a non-empty pSORT_String takes the place of the saved
        /// selection sort.
        /// </summary>
        public FormSalePriceTypes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", 
            string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            // Taskbar visibility depends on whether Owner is already set while the constructor
            // runs.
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
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error
                    , this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Lays out the form by show mode, switches on the grid features, restores filter and sort,
        /// loads the list and binds it to the grid; it must run after InitializeComponent.
        /// </summary>
        private void Init()
        {
            // As an MDI child the grid fills the form and Choose and Close are hidden; the
            // toolstrips stay hidden and are passed to the grid in SetDataSourse.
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
                // DoEvents lets the wait cursor appear before the load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;

                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                // With AutoSize off each strip keeps its designer width, so the strips sit side by
                // side: toolStripAction is 156 wide, so toolStripTools goes to x 156 and
                // toolStripMiscellaneous to 156 + 322 = 478.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts just below the action strip.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                // The grid ends 2 pixels above the buttons, which gives 389 - 0 - 25 - 2 = 362 at
                // designer sizes; when the buttons are hidden the grid takes their 24 pixel row as
                // well and is 386 high.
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
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;

            // MDI mode restores both the filter XML and the sort saved under Name + "/" + DBName;
            // dialog mode uses the filter passed in and reads only a sort, under a separate key.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // At this point Filter holds the caller's filter XML, so it is moved to FilterXML
                // before it is replaced by its WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    // This key has no slash before the database name, for example
                    // "FormSalePriceTypes/SelectionShop" for a database named Shop; FormClosing
                    // writes the same key.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }

            // If the load fails, the error is shown but binding goes on with whatever the table
            // holds.
            if (!MySalePriceTypes.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            //-----------------------------------------------------------------------------------
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Passes the table, view name, filter XML, sort, Tools strips and menu and
            // TaskMenuGUID to the grid in one call.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MySalePriceTypes.ViewName, this.Name, MyDORVOTRO_Interface, 
                FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Translation runs after binding and sets LocRM.
            TranslateMDIForm();

            // Restores the cursor in the same way it was set at the start of Init for this mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            //-----------------------------------------------------------------------------------
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads the list with the current WHERE text; callers give the new DataTable to the grid
        /// through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is dropped first so the optional collection below can reclaim it
            // before the reload.
            DataTable = null;

            // Collection runs only when the database setting EnableLaunchGCC is the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            MySalePriceTypes.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Applies translations to the form and keeps the resource manager in LocRM for later error
        /// messages.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        /// <summary>
        /// Restores saved form options, shows errors queued during construction, focuses the inner
        /// grid and marks the rows whose IDs are in SelectedIDs.
        /// </summary>
        private void FormSalePriceTypes_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            //-----------------------------------------------------------------------------------
            dataTreeGridView1.treeGridView1.Select();

            //zaznaczenie wierszy w datagrid
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MySalePriceTypes.IDFieldName);
        }

        /// <summary>
        /// Saves the filter and sort under the same keys Init reads, then the grid style and form
        /// options, and finally raises GetSalePriceTypesID.
        /// </summary>
        private void FormSalePriceTypes_FormClosing(object sender, FormClosingEventArgs e)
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

            // OKClicked is false unless Choose succeeded, so Close and Escape report the unchanged
            // SelectedIDs together with false.
            OnGetSalePriceTypesID(new GetSalePriceTypesIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Keeps the new filter XML so it is saved on close, turns it into WHERE text and reloads
        /// the list with it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            //refreshgrid
            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the update form in insert mode (action 0)
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;

            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Replaces the grid's own refresh with a reload through the business object that uses the
        /// current filter.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs for each row to delete; a call flagged IsProgressStart starts the progress bar with
        /// the number of rows in the batch.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // Reads the ID from the SourceDataTable row and deletes that record; on failure it
            // closes the progress, cancels the delete and shows the errors.
            if (!MySalePriceTypes.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MySalePriceTypes.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // Progress(-1) is called after every row, whether the delete succeeded or failed.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels the grid's editing and opens the update form for the current row (action 1).
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;

            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Joins the IDs of all selected rows with commas; for rows with IDs 3 and 7, SelectedIDs
        /// becomes "3,7" and SelectedID becomes 7.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first so the chosen IDs replace the preselected ones passed in.
            SelectedIDs = "";
            int[] RowsForChoose = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowsForChoose != null && RowsForChoose.Length > 0)
            {
                for (int i = 0; i < RowsForChoose.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }

                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowsForChoose[i]][MySalePriceTypes.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowsForChoose[i]][MySalePriceTypes.IDFieldName].ToString());
                }
            }
            else
            {
                // With no selection the grid signals the missing choice, and the form stays open
                // with OKClicked false.
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Set before Close so that FormClosing passes true to GetSalePriceTypesID.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// pUpdateAction 0 inserts and 1 updates the current row; 2 returns at once. When the
        /// update form returns OK, the grid is synchronized with the saved record or records and
        /// the cursor moves to the record's row.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            // Column and row are read before the dialog opens so the cursor can come back to the
            // same column.
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;

            // Only an update needs an ID, taken from the SourceDataTable row at CurrentRowIndex.
            if (pUpdateAction > 0)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MySalePriceTypes.IDFieldName].ToString());
            }

            FormSalePriceTypesUpdate MyFormSalePriceTypesUpdate = new FormSalePriceTypesUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
            MyFormSalePriceTypesUpdate.Owner = this;
            if (MyFormSalePriceTypesUpdate.ShowDialog() == DialogResult.OK)
            {
                ID = MyFormSalePriceTypesUpdate.ID;

                // A non-empty IDs list means the update form saved several records: each one gets
                // a new row holding only its ID, which is then synchronized by that ID against
                // ViewName.
                if (MyFormSalePriceTypesUpdate.IDs != "")
                {
                    String[] MultipleIDsChoosen = MyFormSalePriceTypesUpdate.IDs.Split(new Char[] { ',' });
                    for (int i = 0; i < MultipleIDsChoosen.Length; i++)
                    {
                        DataRow rw = dataTreeGridView1.SourceDataTable.NewRow();
                        rw[MySalePriceTypes.IDFieldName] = MultipleIDsChoosen[i];
                        dataTreeGridView1.SourceDataTable.Rows.Add(rw);
                        MySalePriceTypes.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySalePriceTypes.ViewName, MySalePriceTypes.IDFieldName, MyDORVOTRO_Tools.GetIntValue(MultipleIDsChoosen[i]));
                    }
                }
                else if (ID != 0)
                {
                    // Only an insert adds a row; an update synchronizes the row that already holds
                    // the ID.
                    if (pUpdateAction == 0)
                    {
                        DataRow rw = dataTreeGridView1.SourceDataTable.NewRow();
                        rw[MySalePriceTypes.IDFieldName] = MyFormSalePriceTypesUpdate.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(rw);
                    }

                    MySalePriceTypes.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySalePriceTypes.ViewName, MySalePriceTypes.IDFieldName, ID);
                }

                // The cursor moves to the row with the saved ID and keeps the column chosen before
                // the dialog; when ID is 0 the grid is left as it was.
                if (ID != 0)
                {
                    RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MySalePriceTypes.IDFieldName, ID.ToString(), 0, false, false);

                    dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                    dataTreeGridView1.Focus();
                }

            }
        }

        /// <summary>
        /// These menu and toolstrip handlers forward to the matching grid methods.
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
        /// KeyPreview is on, so the form sees keys before the focused control; in MDI mode the keys
        /// are left to the controls.
        /// </summary>
        private void FormSalePriceTypes_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            // Escape closes the form, and Return acts like Choose only when the Choose button is
            // shown; both also need DetectFocusOnFormControll to return true.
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
        /// Keeps the sort chosen in the grid so it is saved on close and used to order copied
        /// records.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only a newly created style is saved right away; the current style is saved again in
        /// FormClosing.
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
        /// Synchronizes the grid with the records whose IDs come back as a comma separated list in
        /// e.ReturnValue.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" skips the per-record synchronization; the grid is refreshed
            // through Invoke when the call arrives off the grid's thread.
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

            // A separate object and table load the returned records, and the ID list goes through
            // GetSafeIDList so only integers reach the IN clause.
            SalePriceTypes ForSyncronization = new SalePriceTypes();
            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0
                , ForSyncronization.IDFieldName + " IN (" + GetSafeIDList(e.ReturnValue) + ")", "", 0);

            // When ShowErrorMessage returns true, the handler stops before it touches the grid.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            String[] ReturnValues = e.ReturnValue.Split(new Char[] { ',' });
            if (ReturnValues.Length == 0)
            {
                return;
            }

            // Grid changes are made through Invoke: each returned ID is synchronized from
            // TMPDataTable into SourceDataTable, and the grid is then repainted.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable DGVSourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DGVSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        //Keeps only whole numbers from a comma separated list of IDs
        private string GetSafeIDList(string pIDs)
        {
            // Null gives an empty list. For " 4, x,12 ,-3" the parts trim to 4, x, 12 and -3; x
            // fails int.TryParse, so the result is "4,12,-3".
            StringBuilder SafeIDs = new StringBuilder();
            if (pIDs == null)
            {
                return "";
            }

            foreach (String Part in pIDs.Split(new Char[] { ',' }))
            {
                int ID;
                if (int.TryParse(Part.Trim(), out ID))
                {
                    if (SafeIDs.Length > 0)
                    {
                        SafeIDs.Append(",");
                    }
                    // The parsed int is appended rather than the text part, so "007" is written as
                    // "7".
                    SafeIDs.Append(ID);
                }
            }

            return SafeIDs.ToString();
        }

        /// <summary>
        /// Reads the chosen file into a table, writes its rows through ListImportData, then loads
        /// the imported records, synchronizes the grid with them and shows the results form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool ImportResults = false;
            bool ListImportResults = true;

            DataTable ImportedResultsDataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            SalePriceTypes ImportObject = new SalePriceTypes();

            // ImportDataTable fills ImportedResultsDataTable from the file; a false result skips
            // the row import altogether.
            ImportResults = MyImportData.ImportDataTable(MyDORVOTRO_Interface
     , ref ImportedResultsDataTable, e.ImportType, e.ImportFilePathAndName, "", true);

            if (ImportResults)
            {
                ListImportResults = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;

            // A file read failure shows the reader's ErrorDescription; a failed row import shows
            // the errors kept in ActiveDatabase.
            if (ImportResults == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription
                    , MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (ListImportResults == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                //Prepre datatable for syncronization
                DataTable SyncronizationDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN("
                    + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

                //Syncronize grid with imported datatable
                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(SyncronizationDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
                {
                    // The results form receives the imported table with its per-row status columns
                    // and opens modeless, owned by the parent form.
                    FormFormImportResult MyFormFormImportResult = new FormFormImportResult(ImportedResultsDataTable, MyDORVOTRO_Interface
                        , dataTreeGridView1, MySalePriceTypes.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                    MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    MyFormFormImportResult.Show();

                    // Moves to the first synchronized record; the empty catch leaves the current
                    // row as it is when the lookup throws, for example when the synchronization
                    // table is empty.
                    try
                    {
                        dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1
                            , ImportObject.IDFieldName, SyncronizationDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Writes each imported row as a record and stores the outcome in added status columns; it
        /// returns false only when the ID column is missing.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, SalePriceTypes ImportObject)
        {
            //Zamiana nazw kolumn na te, z ktorych sie importuje
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            // The ID column is required in both insert and update mode.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            // An empty file succeeds without the status columns being added.
            int ImportedRowsCount = ImportedDataTable.Rows.Count;
            if (ImportedRowsCount == 0)
            {
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            Boolean ImportResults = true;

            //Performing Import
            int Progress = 0;

            //Add additional fields to import datatable
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            // For each failed row, the error code, description and translation DLL are copied here
            // from ActiveDatabase.
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(String));

            int ErrorIndex;

            //Import line by line
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Set to false first so the bool cast below never meets DBNull; it becomes true
                // only after Update succeeds.
                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(Progress);
                Progress++;

                //-------------------------------------------------------
                // Import
                //-------------------------------------------------------
                if (!DetectCodeAndParent(row, InsertImportedRecords, ImportObject))
                {

                }
                else
                {
                    // DetectCodeAndParent has left ImportObject as a new record or as the existing
                    // one loaded by ID; the row's values are copied into it and then saved.
                    if (!fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject))
                    {
                    }
                    else
                    {
                        if (!ImportObject.Update())
                        {

                        }
                        else
                        {
                            // The saved ID is written back so that new records can be found and
                            // synchronized afterwards.
                            row[ImportObject.IDFieldName] = ImportObject.ID;
                            row["OA_ImportSucceeded"] = true;
                        }
                    }
                }

                if ((bool)row["OA_ImportSucceeded"] == false)
                {
                    // The latest error belongs to this row, because the table is cleared after
                    // each failed row; with no errors (index -1) the row keeps only its failed
                    // flag.
                    ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;

                    if (ErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                        // Clearing keeps this row's errors from being reported for later rows and
                        // from failing them through the ErrorsCount test in
                        // fillPropertiesFromImportRow.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyDORVOTRO_Interface.ProgressFinish();

            return ImportResults;
        }

        /// <summary>
        /// Prepares ImportObject with AddNew for inserts, or with Get by the row's ID for updates;
        /// false leaves the row unimported.
        /// </summary>
        bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, SalePriceTypes ImportObject)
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
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false with error 51003 when the table lacks the ID column; the other columns are
        /// optional.
        /// </summary>
        bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, SalePriceTypes ImportObject)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error
                        , Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                        , this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A click on the main part of the split button also opens its drop-down.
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
        /// Re-reads the selected records in full from the database, ordered by the current sort,
        /// and puts them on the clipboard as a DataSet.
        /// </summary>
        void CopyToClipboard()
        {
            DataTable CopingDataTable = new DataTable();
            CopingDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            SalePriceTypes ToCopyObject = new SalePriceTypes();
            String CopingFilter = Filter;

            // The IN list is built from the IDs found in the selected rows.
            CopingFilter = ToCopyObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(CopingDataTable, ToCopyObject.IDFieldName, true) + ")";

            CopingDataTable = new DataTable();
            if (!ToCopyObject.ListFillData(ActiveDatabase, ref CopingDataTable, 0, CopingFilter, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet ds = new DataSet();

            // A copy of the table goes into a new DataSet under the format name that
            // PasteFromClipboard checks for.
            DataTable CopyTable = CopingDataTable.Copy();

            ds.Tables.Add(CopyTable);
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ds));
        }

        void PasteFromClipboard()
        {
            // A missing clipboard object becomes an empty DataObject, so any content without the
            // DataSet format just returns.
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ds1;

            if (iData.GetDataPresent("System.Data.DataSet"))
            {
                ds1 = (DataSet)iData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            // Only the first table of the DataSet is pasted.
            DataTable PastedDataTable = ds1.Tables[0];
            ListPasteData(ActiveDatabase, PastedDataTable);
        }

        /// <summary>
        /// Inserts each pasted row as a new record, appends it to the grid, and collects the errors
        /// from all rows for one message at the end.
        /// </summary>
        void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int ImportedRowsCount = PastedDataTable.Rows.Count;
            if (ImportedRowsCount == 0)
            {
                return;
            }

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            int Progress = 0;

            SalePriceTypes PasteObject = new SalePriceTypes();

            int col = dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the index of the first pasted row; with 10 rows, the
            // cursor goes to index 10.
            int NewRecordRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            // Clone copies only the structure, which gives an empty table to collect errors in.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(Progress);
                Progress++;
                // Each row starts with an empty error table, so the ErrorsCount test in
                // fillPropertiesFromImportRow sees only this row's errors; earlier errors are kept
                // in PasteErrors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Insert mode is forced, so pasted rows always become new records whatever ID they
                // carry.
                if (DetectCodeAndParent(row, true, PasteObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, row, PasteObject))
                    {
                        if (PasteObject.Update())
                        {
                            DataRow rw = dataTreeGridView1.SourceDataTable.NewRow();
                            rw[PasteObject.IDFieldName] = PasteObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(rw);

                            PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable
                                , PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                        }
                    }
                }
            }

            dataTreeGridView1.SetCurrentCell(col, NewRecordRowIndex);

            MyDORVOTRO_Interface.ProgressFinish();

            // The last row's errors are merged as well, then all collected errors are put back
            // into ActiveDatabase so one message lists them.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies the optional Description and Is closed values from the row into the object; the
        /// ID column value must be non-empty even for inserts.
        /// </summary>
        bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, SalePriceTypes PasteObject)
        {
            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based, so the third row of the table reports [3].
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error
                    , Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);

                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Is closed"))
            {
                // Is closed is read as a boolean and Description is trimmed; a missing column
                // leaves the property unchanged.
                PasteObject.IsClosed = MyDORVOTRO_Tools.GetBooleanValue(row["Is closed"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Description"))
            {
                PasteObject.Description = row["Description"].ToString().Trim();
            }

            // Any error still pending in ActiveDatabase fails the row, which is why callers clear
            // that table between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Closes the progress started by BeforeStartDelete and tells the user to reopen the Sale
        /// prices form.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
            MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!"
                , "Reopen [Sale prices] form in case they was opened."
                , "JaldaDor", "Sale price type - Reopen Sale prices form.", MessageBoxButtons.OK
                , MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Rows whose Is closed value prints as True are drawn in red; any exception, such as a
        /// missing column, leaves the cell style unchanged.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow row = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                if (row["Is closed"].ToString() == "True")
                {
                    e.CellStyle.ForeColor = Color.Red;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releases the table, the tools, the business object and the grid once the form has
        /// closed; collection again depends on EnableLaunchGCC.
        /// </summary>
        private void FormSalePriceTypes_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MySalePriceTypes.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
