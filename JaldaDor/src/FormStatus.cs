/*
 * Shows a grid of status records, either as an MDI child or as a dialog for choosing records, and
 * keeps the grid in step with the database. Init loads the filter and sort settings, fills a
 * DataTable through Status.ListFillData and passes it to the grid. The grid then raises events
 * back here: insert and update open FormStatusUpdate, delete removes each record, filter and
 * refresh reload the table, and import and paste write rows one at a time through a Status object.
 * Filter and sort settings are saved on closing. GetStatusID then reports the chosen IDs and
 * whether Choose was pressed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using System.Resources;
using System.Reflection;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;


namespace JaldaDor
{
    public partial class FormStatus : Form, VELVETRO.TranslateMDI
    {
        #region GetStatusID Event
        /// <summary>
        /// Raised once from FormStatus_FormClosing, carrying SelectedIDs and OKClicked so a caller
        /// can read the choice after the form closes.
        /// </summary>
        public event GetStatusIDEventHandler GetStatusID;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnGetStatusID(GetStatusIDEventArgs e)
        {
            if (GetStatusID != null)
                GetStatusID(this, e);
        }
        #endregion

        #region Private variable
        //String
        private string TaskMenuGUID = "23537291-6131-46B4-8BAE-ADBF3E487127";
        /// <summary>
        /// Column list given to the grid's import, to back-translation of imported headers and to
        /// the import result form; ListImportData requires the ID and Name columns.
        /// </summary>
        private string ColumnNamesForImport = "OA_StatusID,Name";
        /// <summary>
        /// Filter definition as the grid builds it; it is saved in settings and converted into the
        /// WHERE text kept in Filter.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text from the grid's sort form or from settings; it is handed back to the grid and
        /// used when copying rows.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text passed to ListFillData and ListRefresh. In dialog mode the constructor first
        /// stores the caller's filter XML here, and Init converts it.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Part of the settings keys, so each database keeps its own filter and sort.
        /// </summary>
        private string DBName = null;

        //Objects
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Supplies GetIntValue, GetStringValue and GetIDsFromDatatable for ID conversion.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Business object that loads, refreshes, deletes and synchronizes grid rows; it also
        /// provides IDFieldName and ViewName.
        /// </summary>
        private Status MyStatus = new Status();
        /// <summary>
        /// Table shown by the grid. RefreshGrid replaces it, and handlers hand the new one back to
        /// the grid.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Shared error store: failures are added here and shown through ShowErrorMessage, so
        /// clearing its ErrorDataTable changes which errors later checks see.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Set by TranslateMDIForm; its BaseName is used for delete error messages, so translation
        /// must run before any delete.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Chooses which of the two connection fields the constructors fill.
        /// </summary>
        private bool isDBCompactEdition = false;

        //Interface object       
        private DORVOTRO_Interface MyORIS_Interface;

        //Database connection
        private SqlConnection DBConnection;
        /// <summary>
        /// Only one of DBConnection and DBCeConnection is assigned, depending on
        /// isDBCompactEdition.
        /// </summary>
        private SqlCeConnection DBCeConnection;

        //Selected in grid
        public string SelectedIDs = "";

        //General
        private bool ShowChooseButton = true;

        // Form WindowState
        OAFormShowModeENUM OAFormShowMode = OAFormShowModeENUM.ShowDialog;
        #endregion
        /// <summary>
        /// ID of the last row in the selection when Choose is pressed; for IDs 4 and 7 it ends as
        /// 7.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set only in buttonOK_Click, so closing by Close, Escape or the window box reports false
        /// through GetStatusID.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// Executable form
        /// </summary>
        /// <param name="pActiveDatabase">Active Database</param>
        public FormStatus(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // Read before InitializeComponent because Init, which runs at the end, depends on the
            // mode and the database.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;

            //Interface object
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;

            // The two editions use different connection types, so only the matching one is taken.
            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }

            //Interface
            this.MyORIS_Interface = pORIS_Interface;

            // Must come before Init, which moves and resizes the designer controls.
            InitializeComponent();

            // Init;
            try
            {
                // Any exception is logged in ActiveDatabase rather than thrown, so the form is
                // still built and Load shows the error.
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary> 
        ///  Сhoice form. Child form
        /// </summary>
        // Constructor [will be used when form is opened as a child]
        public FormStatus(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, String pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // Same setup as the other constructor, plus the initial selection, filter, sort and
            // Choose button option used in dialog mode.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;

            //Interface object
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            // Filter XML from the caller; Init turns it into WHERE text in dialog mode.
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            //Interface
            this.MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            // Shows the form in the taskbar when it has no owner and hides it otherwise.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            // Init;
            try
            {
                // Errors are recorded instead of thrown, as in the first constructor.
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Helps to init form
        /// </summary>
        private void Init()
        {
            // An MDI child hides the dialog buttons and lets the grid fill the form; the designer
            // menu and toolbars stay hidden in this mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new Size(0, 0);

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor appear before the data is loaded.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;

                // In dialog mode the three toolbars are shown side by side at the top instead of
                // being merged into a parent menu.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                // With the designer sizes, Tools starts at X 0 + 156 = 156 and Miscellaneous at
                // 156 + 322 = 478.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // The grid starts right under the toolbars: Y 0 + 25 = 25.
                this.dataTreeGridView1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;

                    // Without buttons the grid grows over their space: 389 - 0 - 25 + 24 - 2 = 386
                    // with the designer sizes.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons shown the grid stops 2 pixels above them: 389 - 0 - 25 - 2
                    // = 362.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
                }
            }

            // Customize dataTreeGridView1
            this.dataTreeGridView1.EnableInsert = true;
            // Each Enable flag turns on one grid feature, and the matching menu and toolbar items
            // route to it.
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;


            // The MDI child restores the last filter and sort saved under "Name/DBName";
            // FormStatus_FormClosing writes the same keys.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In dialog mode the caller's filter is used as the filter XML and its WHERE text
                // is derived from it.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // A saved dialog sort, under "Name/SelectionDBName", is used only when the caller
                // passed none.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // Loads the filtered rows into DataTable by ref; on failure the errors are shown and
            // the grid still gets whatever table is there.
            if (!MyStatus.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Set before SetDataSourse so that import and translation use these values.
            this.dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Hands the grid its data, the filter and sort, and the toolbars and Tools menu it
            // manages.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyStatus.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Sets LocRM, which BeforeStartDelete uses for error messages.
            TranslateMDIForm();

            // Undoes the wait cursor set at the start of Init for this mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Reports any errors recorded during loading.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Refresh grid
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is released before the reload, and GC.Collect runs only when the
            // database setting EnableLaunchGCC is "1".
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // Refills DataTable by ref using the current WHERE text; callers must then pass the
            // new DataTable to the grid through e.pDatatable.
            MyStatus.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Call Main Translate procedure
        /// </summary>
        public void TranslateMDIForm()
        {
            //This metod is used for MDI form. Params:  UCform is current form, interface, isMain - not used for MDI forms;
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, this.MyORIS_Interface, null, false);
        }

        /// <summary>
        /// FormLoad
        /// </summary>
        private void FormStatus_Load(object sender, EventArgs e)
        {
            // Set Form Options
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows errors left by Init, because exceptions there were recorded rather than
            // thrown.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Focuses the inner grid, then marks the rows whose IDs are in SelectedIDs, such as an
            // earlier selection passed by the caller.
            this.dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, MyStatus.IDFieldName);
        }

        /// <summary>
        /// FormClosing
        /// </summary> 
        private void FormStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves under the same keys Init reads: filter and sort for the MDI child, and only
            // the sort for the dialog.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, this.FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, this.SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, this.SORT_String, MyORIS_Interface);
            }

            // Style and form options are saved before GetStatusID is raised, so the event comes
            // last.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            OnGetStatusID(new GetStatusIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// dataTreeGridView1_AfterConstructFilter
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            // The grid's new filter XML replaces the old one; the WHERE text is rebuilt, the data
            // reloaded and the new table returned to the grid.
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// //dataTreeGridView1_BeforeInsert
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            // Cancel
            e.Cancel = true;

            // Call FormAdd
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Insert, e.AddChild);
        }

        /// <summary>
        /// dataTreeGridView1_BeforeRefreshGrid
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Reloads with the current filter and gives the grid the new table.
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// //dataTreeGridView1_BeforeStartDelete
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // Progress start
            if (e.IsProgressStart)
            {
                // Starts a progress bar sized to the number of rows being deleted; this handler
                // runs once per row and AfterEndDelete finishes the bar.
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // The record ID is read from the source table row at e.RowIndex and deleted in the
            // database before the grid removes the row.
            if (!MyStatus.Delete(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyStatus.IDFieldName].ToString()), ActiveDatabase, true))
            {
                // Progress Finish
                MyORIS_Interface.ProgressFinish();

                // Cancel keeps the grid row when the database delete fails.
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // Progress
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// //dataTreeGridView1_BeforeUpdate
        /// </summary>       
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Cancel
            e.Cancel = true;

            // Call FormAdd
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, false);
        }

        /// <summary>
        /// buttonOK_Click
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Cleared first, so nothing from the previous choice remains in the result.
            SelectedIDs = "";
            int[] SelectedRows = this.dataTreeGridView1.GetSelectedRowIndexes();

            // Builds a comma list of IDs in selection order: rows with IDs 4 and 7 give "4,7".
            if (SelectedRows != null && SelectedRows.Length > 0)
            {
                for (int i = 0; i < SelectedRows.Length; i++)
                {
                    if (SelectedIDs != "")
                    {                        
                        SelectedIDs += ",";
                    }

                    SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyStatus.IDFieldName];

                    SelectedID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyStatus.IDFieldName].ToString());
                }
            }

            // Without a selection the grid shows its required-value alarm and the form stays open.
            if (SelectedRows == null || SelectedRows.Length == 0)
            {
                this.dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Sets the flag reported by GetStatusID, then closes with OK.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        /// <summary>
        /// buttonClose_Click
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Closing runs FormStatus_FormClosing, which saves settings and raises GetStatusID
            // with OKClicked still false.
            this.Close();
        }

        /// <summary>
        /// CallFormUpdate
        /// </summary>
        private void CallFormUpdate(Int32 pUpdateAction, bool AddChild)
        {
            // View returns at once and no dialog is opened.
            if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_View)
            {
                // View returns at once and opens no dialog.
                return;
            }

            // The cursor position is kept so the same column can be selected again after the
            // dialog.
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            // Stays 0 for insert; the dialog returns the new ID.
            int UpdateElementID = 0;

            // For Modification and Copy
            if (pUpdateAction > (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                // Actions numbered above Insert edit an existing record, so its ID is read from
                // the current row.
                UpdateElementID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyStatus.IDFieldName].ToString());
            }

            // Owner is set so the dialog stays tied to this form.
            FormStatusUpdate NewFormStatusUpdate = new FormStatusUpdate(pUpdateAction, UpdateElementID, ActiveDatabase, MyORIS_Interface);

            NewFormStatusUpdate.Owner = this;
            // The grid changes only when the dialog returns OK.
            if (NewFormStatusUpdate.ShowDialog() == DialogResult.OK)
            {
                // LastInsertedRecordID;
                UpdateElementID = NewFormStatusUpdate.ID;

                // Add new row the grid
                if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
                {
                    // Adds a row holding only the new ID, which ListSynchronizeOneRecord then
                    // fills from the view.
                    DataRow NewDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewDataRow[MyStatus.IDFieldName] = NewFormStatusUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewDataRow);
                }

                // Synchronize Grid
                MyStatus.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyStatus.ViewName, MyStatus.IDFieldName, UpdateElementID);

                // Position on updated row
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyStatus.IDFieldName, UpdateElementID.ToString(), 0, false, false);
                // The edited or new row is found again by ID, because sorting can move it.
                dataTreeGridView1.SetCursor(ColumnIndex, RowIndex);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// addRecordToolStripMenuItem_Click
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The grid raises BeforeInsert, which cancels its own insert and opens
            // FormStatusUpdate.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// updateToolStripMenuItem_Click
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Leads to BeforeUpdate, which opens the update dialog.
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// deleteToolStripMenuItem_Click
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Leads to BeforeStartDelete for each marked row, then AfterEndDelete.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// printToolStripMenuItem_Click
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Handlers down to toolStripButtonRefresh_Click each call one grid command; the menu
            // item and toolbar button for the same command do the same thing.
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// finedToolStripMenuItem_Click
        /// </summary>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// sortToolStripMenuItem_Click
        /// </summary>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// filterToolStripMenuItem_Click
        /// </summary>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The grid's filter form ends in AfterConstructFilter, which reloads the data.
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// styleToolStripMenuItem_Click
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// exportToolStripMenuItem_Click
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// refreshToolStripMenuItem_Click
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Leads to BeforeRefreshGrid, which reloads the data with the current filter.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// toolStripButtonAddNewRecord_Click
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// toolStripButtonUpdate_Click
        /// </summary>
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// toolStripButtonDeleteRecord_Click
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// toolStripButtonPrint_ButtonClick
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// toolStripButtonFined_Click
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// toolStripButtonSort_ButtonClick
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// toolStripButtonFilter_ButtonClick
        /// </summary>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// toolStripButtonStyle_ButtonClick
        /// </summary>
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// toolStripButtonExport_Click
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// toolStripButtonRefresh_Click
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // Leads to BeforeRefreshGrid, which reloads the data with the current filter.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// //recordLogToolStripMenuItem_Click
        /// </summary>
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the change log of the current record.
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// //toolStripButtonRecordLog_Click
        /// </summary>
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// toolStripButtonImport_Click
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // The grid's import form leads to ImporFormOKClick once it is confirmed.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// importToolStripMenuItem_Click
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same import as the toolbar button.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// //dataTreeGridView1_ImporFormOKClick
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // Reads the chosen file into a new table, writes its rows through a separate Status
            // object, and then adds the affected records to the grid.
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedDataTable = new DataTable();
            ImportData ImportData = new ImportData();
            Status ImportObject = new Status();
            bool ImportSucceeded = true;
            bool ImportOneSucceeded = true;

            // Type and path come from the grid's import form.
            ImportSucceeded = ImportData.ImportDataTable(MyORIS_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            if (ImportSucceeded)
            {
                // Runs only when the file was read; e.InsertImportedRecords selects inserting new
                // records or updating existing ones.
                ImportOneSucceeded = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;

            // ImportSucceeded covers reading the file and ImportOneSucceeded covers writing the
            // records. A read error shows ImportData's own message, a failed column check its
            // errors; either stops the import. Otherwise the grid is synchronized.
            if (!ImportSucceeded)
            {
                // Shows ImportData's own error text rather than the database error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", ImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (!ImportOneSucceeded)
                {
                    // Column check errors stop here, before the grid is touched.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Synchronize Grid with ID`s from datatable
                DataTable ForSyncronization = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
                // Loads the imported records again by ID and merges them into the grid; the result
                // form opens only if that works.
                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ForSyncronization, ref dataTreeGridView1, ImportObject.IDFieldName))
                {
                    // The result form is given the imported table and shows the success and error
                    // columns added to it for each row.
                    FormFormImportResult Result_FormImport = new VELVETRO.FormFormImportResult(ImportedDataTable, MyORIS_Interface, dataTreeGridView1, MyStatus.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                    Result_FormImport.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    Result_FormImport.Show();

                    try
                    {
                        // Rows[0] throws when the query returned no rows; the empty catch then
                        // leaves the current row as it was.
                        dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ForSyncronization.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// //ListImportData;
        /// </summary>            
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, Status ImportObject)
        {
            // Turns translated column headers back into field names before the columns are
            // checked.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                // The missing column error is already in ActiveDatabase for the caller to show.
                return false;
            }

            int ImportedDataTableRowCount = ImportedDataTable.Rows.Count;
            if (ImportedDataTableRowCount == 0)
            {
                // An empty file passes with nothing written.
                return true;
            }

            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool AllWorksOK = true;
            int ProgressValue = 0;

            //Prepare ErrorDescriptionDataTable
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            int ErrorDescriptionDataTablePosition;
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;

                MyORIS_Interface.Progress(ProgressValue);
                ProgressValue++;

                // The steps run in order and stop at the first failure: load or create the record,
                // copy the row values, then save.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) && ImportObject.Update())
                {
                    //LastInsertedRecordID
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the last recorded error is copied into the row.
                    ErrorDescriptionDataTablePosition = ActiveDatabase.ErrorDataTable.Rows.Count - 1;

                    if (ErrorDescriptionDataTablePosition > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorDescriptionDataTablePosition);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorDescriptionDataTablePosition);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorDescriptionDataTablePosition);
                        // Clearing the errors lets the next row start without them; otherwise
                        // fillPropertiesFromImportRow would see an old error and fail every later
                        // row.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyORIS_Interface.ProgressFinish();

            return AllWorksOK;
        }

        /// <summary>
        /// Detect Code And Parent
        /// </summary>  
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Status ImportObject)
        {
            // Insert mode creates a blank record. Otherwise the record named by the row's ID is
            // loaded; an ID that does not parse is passed as whatever GetIntValue returns.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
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

            }

            return true;
        }

        /// <summary>
        /// //CheckImportDataTableColumns;
        /// </summary>            
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, Status ImportObject)
        {
            // The ID column is required in both modes; in insert mode fillPropertiesFromImportRow
            // also needs it to be non-empty.
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            // Name is the only data column imported.
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            return true;
        }

        /// <summary>
        /// FormStatus_KeyDown
        /// </summary>
        private void FormStatus_KeyDown(object sender, KeyEventArgs e)
        {
            // Control mode
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI children ignore these keys here.
                return;
            }

            // Close form
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // KeyPreview is on, so Escape reaches the form before the child control gets it.
                this.Close();
            }

            // Choose
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Enter acts as Choose only when the Choose button is enabled.
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// dataTreeGridView1_AfterConstructSort
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            // Kept so FormStatus_FormClosing can save it and CopyToClipboard can sort by it.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// dataTreeGridView1_AfterSetStyle
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Saves only a newly created style.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }
        /// <summary>
        /// formOptionsToolStripMenuItem_Click
        /// </summary>
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// toolStripButtonFormOptions_Click
        /// </summary>
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// ShowFormOptions
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// dataTreeGridView1_AdditionalButtonReturnsValue
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A value of "-1" asks for a full reload, which runs through Invoke when called from
            // another thread; in every case the method returns here.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker)delegate { dataTreeGridView1.RefreshGrid(); });
                }
                return;
            }

            // Loads only the returned records, with the ID list cleaned by GetSafeIDList.
            Status ForSyncronization = new Status();

            DataTable TMPDataTable = new DataTable();

            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + GetSafeIDList(e.ReturnValue) + ")", "", 0);
            // Stops if loading recorded errors, which ShowErrorMessage reports by returning true.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            // The grid's table is changed inside Invoke, on the thread that owns the grid.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Updates one grid row for each returned ID from the freshly loaded
                        // records.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    this.dataTreeGridView1.Refresh();
                });
            }
        }

        /// <summary>
        /// Keeps only numeric IDs of a comma separated list
        /// </summary>
        private string GetSafeIDList(string pIDs)
        {
            // Keeps only entries that parse as integers: " 3, x,12" becomes "3,12"; an empty input
            // gives "".
            string Result = "";
            foreach (string IDValue in pIDs.Split(','))
            {
                int ParsedID;
                if (int.TryParse(IDValue.Trim(), out ParsedID))
                {
                    if (Result != "")
                    {
                        Result += ",";
                    }
                    Result += ParsedID.ToString();
                }
            }
            return Result;
        }

        /// <summary>
        /// toolStripButtonDrillDown_ButtonClick
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // The button part opens the same dropdown as the arrow.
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
        /// Copies whole records rather than the grid cells: the selected IDs are loaded again with
        /// the current sort, and the resulting table is put on the clipboard as a DataSet.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable DataTableForSelectedRows = new DataTable();
            DataTableForSelectedRows = dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.Status CopyingObject = new OA_BusinessObject.Status();
            string Filter = this.Filter;
            // Only the selected IDs matter; the form's current filter is replaced here.
            Filter = CopyingObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(DataTableForSelectedRows, CopyingObject.IDFieldName, true) + ")";

            DataTable TMPDataTable = new DataTable();
            if (!CopyingObject.ListFillData(ActiveDatabase, ref TMPDataTable, 0, Filter, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            System.Data.DataSet copData = new DataSet();
            // The clipboard gets a copy, so later changes to TMPDataTable do not reach it.
            copData.Tables.Add(TMPDataTable.Copy());
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", copData));
        }

        private void PasteFromClipboard()
        {
            // An empty clipboard becomes an empty DataObject, so the format check below simply
            // fails.
            IDataObject clib = Clipboard.GetDataObject() ?? new DataObject();

            DataSet Pasteddataset;
            if (clib.GetDataPresent("System.Data.DataSet"))
            {
                Pasteddataset = (DataSet)clib.GetData("System.Data.DataSet");
            }
            else
            {
                // Anything other than the DataSet format placed by CopyToClipboard is ignored.
                return;
            }

            // Only the first table is pasted.
            DataTable PastedDataTable = Pasteddataset.Tables[0];

            ListPasteData(ActiveDatabase, PastedDataTable);
        }

        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            // Writes every pasted row as a new record and appends it to the grid; errors from all
            // rows are collected and shown once at the end.
            int PastedDataTableRowCount = PastedDataTable.Rows.Count;
            if (PastedDataTableRowCount == 0)
            {
                return;
            }

            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);


            int ProgressValue = 0;
            Status PasteObject = new Status();
            int CurrentColumnIndex = this.dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the index of the first pasted row: with 10 rows it
            // is 10, where the cursor goes afterwards.
            int CurrentRowIndex = this.dataTreeGridView1.SourceDataTable.Rows.Count;
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(ProgressValue);
                ProgressValue++;
                // Moves the previous row's errors aside and clears the store, because
                // fillPropertiesFromImportRow fails whenever any error is present.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Always inserts, so pasted rows become new records whatever their IDs.
                if (DetectCodeAndParent(row, true, PasteObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, row, PasteObject))
                    {
                        if (PasteObject.Update())
                        {
                            // Adds a row holding only the new ID, which the synchronization then
                            // fills from the view.
                            DataRow NewDataRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                            NewDataRow[PasteObject.IDFieldName] = PasteObject.ID;
                            this.dataTreeGridView1.SourceDataTable.Rows.Add(NewDataRow);

                            PasteObject.ListSynchronizeOneRecord(ActiveDatabase, this.dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);

                        }
                    }
                }
            }
            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, CurrentRowIndex);

            MyORIS_Interface.ProgressFinish();
            // Gathers the last row's errors too and puts the full list back so one message shows
            // all of them.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, Status ImportObject)
        {
            // Rows whose ID cell is empty are rejected; the message gives a 1-based row number, so
            // the first row is "[1]".
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            // Name is copied, trimmed, only when the column exists.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
                ImportObject.Name = row["Name"].ToString().Trim();

            // Fails on any error in the store, including ones from earlier steps; callers clear
            // the store between rows for this reason.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Grid paste and copy commands use the same clipboard methods as the menu and toolbar.
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Deletion is done row by row in BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Ends the progress bar started in BeforeStartDelete.
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Releases the table and disposes the helper objects and the grid after closing;
        /// GC.Collect runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormStatus_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyStatus.Dispose();
            this.dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
