/*
 * Shows cost centres in a hierarchical DataTreeGridView, either as an MDI child or as a chooser
 * window, and reports the chosen IDs through GetCostCentreID when the form closes. The
 * constructors store the database, show mode and optional selection, filter and sort, and then
 * Init lays out the controls, works out the filter and sort, loads DataTable through
 * CostCentre.ListFillData and binds it to the grid. Afterwards the grid drives the form through
 * events: insert and update open FormCostCentreUpdate, delete, row moves and refresh go back to
 * CostCentre, and filter changes rebuild the WHERE text and reload. File import and clipboard
 * paste share DetectCodeAndParent and fillPropertiesFromImportRow to turn one row into a saved
 * CostCentre. Errors pile up in ActiveDatabase's error table and are shown through
 * ShowErrorMessage.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using System.Linq;
using System.Drawing;

using System.Windows.Forms.DataVisualization.Charting;

using DevExpress.XtraPdfViewer;
using System.Reflection;

namespace JaldaDor
{
    public partial class FormCostCentre : Form, TranslateMDI
    {
        #region Events
        /// <summary>
        /// Raised from FormClosing on every close, whether by Choose, Close, Escape or the window
        /// frame, so subscribers can tell the cases apart by the OKClicked flag in the event args.
        /// </summary>
        public event GetCostCentreIDEventHandler GetCostCentreID;
        protected virtual void OnGetCostCentreID(GetCostCentreIDEventArgs e)
        {
            // Copying or checking the delegate first means nothing is raised when no one has
            // subscribed.
            if (GetCostCentreID != null)
                GetCostCentreID(this, e);
        }
        #endregion Events

        #region Declarations

        /// <summary>
        /// Passed as the last argument to the grid's SetDataSourse, together with the tool strips
        /// and the Tools menu.
        /// </summary>
        string TaskMenuGUID = "6e642328-1be4-47b8-8aa4-7ab280025946";
        /// <summary>
        /// Part of the settings key this.Name + "/" + DBName, so the saved filter and sort are kept
        /// separately for each database.
        /// </summary>
        private string DBName = "";

        private DataBase ActiveDatabase;

        ResourceManager LocRM;

        /// <summary>
        /// Decides which connection field the constructors fill. Only one of DBConnection and
        /// DBCeConnection is set, and the other stays null.
        /// </summary>
        private bool isDBCompactEdition;

        private DORVOTRO_Interface MyDORVOTRO_Interface;

        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// The grid gets these names for import. ListImportData uses them to back-translate the
        /// imported headers, and FormFormImportResult receives them too. The column names read in
        /// DetectCodeAndParent and fillPropertiesFromImportRow must match them.
        /// </summary>
        private string ColumnNamesForImport = "OA_CostCentreID,Name,Comment,Address,City,Zip,Parent Cost Centre,Cost centre group,Sale price type,SequenceNumber";

        /// <summary>
        /// The grid's filter description. Filter below always holds the WHERE text derived from it
        /// through GetWHERE_From_FilterXML, and both are updated together.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// The current sort. AfterConstructSort replaces it, CopyToClipboard uses it, and
        /// FormClosing saves it under a key that depends on the show mode.
        /// </summary>
        string SORT_String = "";

        /// <summary>
        /// In chooser mode this first holds the filter XML passed to the constructor. Init then
        /// moves that into FilterXML and replaces it with WHERE text.
        /// </summary>
        private string Filter = "";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        CostCentre MyCostCentre = new CostCentre();
        /// <summary>
        /// The list loaded by Init and reloaded by RefreshGrid. The refresh and filter handlers
        /// give it back to the grid through e.pDatatable. The import handler declares a local
        /// variable with the same name.
        /// </summary>
        DataTable DataTable = new DataTable();

        bool ShowTreeStructure = true;
        /// <summary>
        /// Comma-separated IDs. On input they pick the rows to preselect on Load. buttonOK_Click
        /// rebuilds the list from the grid selection, and FormClosing passes it to subscribers.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Stays false with the shorter constructor. It decides whether Choose and Close are shown
        /// and whether Enter triggers Choose.
        /// </summary>
        bool ShowChooseButton = false;
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Set inside the selection loop of buttonOK_Click, so it ends up holding the ID of the
        /// last row in the selected order.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Becomes true only after a non-empty Choose, just before the form closes.
        /// </summary>
        bool OKClicked = false;
        #endregion Declarations

        #region Constructors
        /// <summary>
        /// Leaves SelectedIDs, filter and sort empty and ShowChooseButton false. Outside MDI mode
        /// this hides both buttons and loads the sort saved for the chooser.
        /// </summary>
        public FormCostCentre(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database edition is copied.
            if (isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Must run before Init, because Init moves, resizes and shows controls that are
            // created here.
            InitializeComponent();

            // Any exception from Init is recorded in ActiveDatabase instead of being thrown, so
            // the form is still built. Load then shows the error when ErrorsCount() is above 0.
            try
            {
                Init();
            }
            catch (System.Exception exc)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", exc.ToString(), "",
                    ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        #endregion Constructors

        #region Constructors
        /// <summary>
        /// Chooser constructor. pSelectedIDs preselects rows, pFilter_String is filter XML that
        /// Init converts to WHERE text, and pSORT_String overrides the saved sort when it is not
        /// empty.
        /// </summary>
        public FormCostCentre(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowTreeStructure = true, bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // Holds filter XML at this point, not a WHERE clause.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowTreeStructure = pShowTreeStructure;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();

            // Sets taskbar visibility from whether Owner is set at this point in construction.
            if (Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            // Same error handling as the other constructor: Init failures are logged, not thrown.
            try
            {
                Init();
            }
            catch (System.Exception exc)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", exc.ToString(), "",
                    ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        #endregion Constructors

        #region Methods

        #region Methods private
        /// <summary>
        /// Does its work in this order: layout for the show mode, grid feature switches, filter and
        /// sort, data load, binding, translation. Binding needs the data load, filter and sort to
        /// be finished first.
        /// </summary>
        private void Init()
        {
            // As an MDI child the grid fills the form and both buttons are hidden. The form's own
            // tool strips stay hidden, as the designer sets them.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Sets an application-wide wait cursor and runs DoEvents so the cursor is painted
                // before the load. It is switched off again near the end of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;
                // The three tool strips are shown and laid out side by side at the top with fixed
                // sizes.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;

                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                // With the designer values (toolStripAction at X 3, width 202, toolStripTools
                // width 322), toolStripTools starts at X 205 and toolStripMiscellaneous at 205 +
                // 322 = 527.
                this.toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts just under the action strip: Y = 2 + 25 = 27 with the designer
                // values.
                this.dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // With buttonOK at Y 389, height 24 and the strip at Y 2, height 25, the grid is
                // 389 - 2 - 25 - 2 = 360 high when the buttons are shown. Without them it grows
                // into the button row: 389 - 2 - 25 + 24 - 2 = 384.
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }
            // Switches on the grid features. The grid answers many of them by raising the Before
            // and After events handled below.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableInsertChild = true;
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
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.EnableTreeMoveUp = true;
            dataTreeGridView1.EnableTreeMoveDown = true;

            // The MDI form restores the filter and sort it saved on its last close, under the key
            // this.Name + "/" + DBName.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                //Data initial set up

                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                //Filter-Option from Find dialog
                FilterXML = Filter;
                // Filter was copied into FilterXML on the line above. Here it is replaced with the
                // WHERE text derived from that XML.
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // Falls back to the sort saved under the separate "/Selection" key, so the chooser
                // and the MDI form remember their sorts independently.
                if (SORT_String == "")
                {
                    //Sort-Option from Find dialog
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }


            // With no sort given or saved, rows are ordered by Level and then SequenceNumber.
            if (SORT_String == "")
            {
                SORT_String = "[Level],[SequenceNumber]";
            }

            // If the load fails, the error is shown but the grid is still bound to whatever
            // DataTable holds.
            if (!MyCostCentre.ListFillData(this.ActiveDatabase, ref DataTable, 0, Filter, "", 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.ShowTreeStructure = ShowTreeStructure;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // The grid receives the data along with the current FilterXML and SORT_String, so it
            // starts with the same filter and sort this form stores and saves.
            dataTreeGridView1.SetDataSourse(DataTable, this.ActiveDatabase, null, MyCostCentre.ViewName, this.Name, this.MyDORVOTRO_Interface,
                FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            TranslateMDIForm();

            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            else
                Application.UseWaitCursor = false;

            // Reports any errors recorded during Init.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Reloads the list through ListRefresh using the current WHERE text. The old reference is
        /// dropped first, and a collection is forced only when the database setting EnableLaunchGCC
        /// is "1". Callers then give this.DataTable to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();
            MyCostCentre.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        #endregion Methods private

        #region Methods public
        /// <summary>
        /// Also stores the ResourceManager in LocRM. BeforeStartDelete reads LocRM.BaseName when a
        /// delete fails, so it relies on this having run.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }
        #endregion Methods public
        #endregion Methods

        #region FormEvents
        /// <summary>
        /// Runs after the constructor and Init. It restores saved form options, shows any errors
        /// logged during construction, focuses the tree grid and selects the rows listed in
        /// SelectedIDs.
        /// </summary>
        private void FormCostCentre_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            this.dataTreeGridView1.treeGridView1.Select();

            // Rows are matched on MyCostCentre.IDFieldName, so SelectedIDs must contain values of
            // that field.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyCostCentre.IDFieldName);
        }
        /// <summary>
        /// Saves the filter and sort under the key for the current mode, then the grid style and
        /// form options, and finally raises GetCostCentreID. If Choose was not used, SelectedIDs
        /// still holds what the constructor received.
        /// </summary>
        private void FormCostCentre_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);

            dataTreeGridView1.SaveGridStyle();


            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);

            OnGetCostCentreID(new GetCostCentreIDEventArgs(SelectedIDs, OKClicked));
        }
        /// <summary>
        /// The grid hands over new filter XML. It is turned into WHERE text, the data is reloaded
        /// with it, and the new table goes back to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            RefreshGrid();
            e.pDatatable = this.DataTable;

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Cancels the grid's own insert and opens the edit form in add mode (0). e.AddChild
        /// decides whether the new record is a child of the current row or its sibling.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = this.DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Runs once per row being deleted. The first call with IsProgressStart opens the progress
        /// indicator sized to RowsForDelete. Each row then steps it with Progress(-1), and
        /// AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {

            if (e.IsProgressStart)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // The ID is read from SourceDataTable at e.RowIndex and must parse as an int. A failed
            // delete closes the progress, cancels the grid's delete and shows the error.
            if (!MyCostCentre.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCostCentre.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;

                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            MyDORVOTRO_Interface.Progress(-1);
        }
        /// <summary>
        /// Cancels in-grid editing and opens the edit form in update mode (1) for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }
        /// <summary>
        /// Builds SelectedIDs in the order of the selected rows. For example, selected rows with
        /// IDs 4 and 9 give "4,9" and SelectedID 9. With no selection, SelectedIDs stays "" and the
        /// form stays open after the grid's alarm.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SelectedIDs = "";
            int[] selectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (selectedRowIndexes != null && selectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < selectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";

                    this.SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][MyCostCentre.IDFieldName];

                    this.SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][MyCostCentre.IDFieldName].ToString());
                }
            }
            if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so that FormClosing passes true to subscribers.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// pUpdateAction 0 adds a record and 1 updates one, and 2 returns at once. It works out the
        /// record ID and parent ID, shows FormCostCentreUpdate modally and, on OK, brings that one
        /// grid row up to date and puts the cursor back on it.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
                return;

            int colIndex = dataTreeGridView1.GetGridViewColIndex();
            int rowIndex = dataTreeGridView1.GetGridViewRowIndex();


            int ID_ForUpdating_InSourceRow = 0;
            int Parent_ID_ForUpdating = 0;

            // An update takes the ID of the grid's current row, so a current row must exist.
            if (pUpdateAction > 0)
                ID_ForUpdating_InSourceRow = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCostCentre.IDFieldName].ToString());
            // With a current row, the new or edited record takes the current row's ParentID, so an
            // add becomes a sibling. With no current row, the parent stays 0.
            if (colIndex >= 0 && dataTreeGridView1.CurrentRowIndex >= 0)
                Parent_ID_ForUpdating = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());
            // Example: the current row has ID 7 and ParentID 3. Add gives parent 3 (a sibling),
            // add child gives parent 7, and update edits ID 7 with parent 3.
            if (pUpdateAction == 0)//ADD
                if (AddChild)
                    Parent_ID_ForUpdating = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCostCentre.IDFieldName].ToString());

            FormCostCentreUpdate FormSupUpdate = new FormCostCentreUpdate(pUpdateAction, ID_ForUpdating_InSourceRow, Parent_ID_ForUpdating, this.ActiveDatabase, MyDORVOTRO_Interface, null);
            FormSupUpdate.Owner = this;
            if (FormSupUpdate.ShowDialog() == DialogResult.OK)
            {
                // After OK the edit form's ID is used. For an add this is the ID of the new
                // record.
                ID_ForUpdating_InSourceRow = FormSupUpdate.ID;

                // For an add, a stub row holding only the ID and ParentID is appended, so that
                // ListSynchronizeOneRecord has a row to fill from the view.
                if (pUpdateAction == 0)
                {
                    DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[MyCostCentre.IDFieldName] = FormSupUpdate.ID;
                    newRow["ParentID"] = FormSupUpdate.ParentID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                }

                MyCostCentre.ListSynchronizeOneRecord(this.ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCostCentre.ViewName, MyCostCentre.IDFieldName, ID_ForUpdating_InSourceRow);
                // The row is searched for by ID in the displayed tree, because its position can
                // differ from its position in SourceDataTable. The cursor goes back to the column
                // it was on.
                rowIndex = MyVELVETRO_Tools.FindInDataGridView((DataGridView)dataTreeGridView1.treeGridView1, MyCostCentre.IDFieldName, ID_ForUpdating_InSourceRow.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(colIndex, rowIndex);
                dataTreeGridView1.Focus();
            }
        }
        /// <summary>
        /// The menu and toolbar handlers below only call the grid. The grid then raises its Before
        /// events, which bring these actions back to this form's handlers.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }
        private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord(true);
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
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }
        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord(true);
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
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        /// <summary>
        /// Reads the chosen file into a local table, saves each row through ListImportData, then
        /// reloads the saved records, syncs them into the grid and shows a modeless result window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            DataTable DataTable = new DataTable();
            ImportData ImportDataUC = new ImportData();
            CostCentre ImportedObject = new CostCentre();
            bool OpenTable = true;
            bool ImportResult = true;

            OpenTable = ImportDataUC.ImportDataTable(this.MyDORVOTRO_Interface, ref DataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);

            if (OpenTable)
                ImportResult = ListImportData(this.ActiveDatabase, DataTable, e.InsertImportedRecords, ImportedObject);

            System.Windows.Forms.Cursor.Current = Cursors.Default;

            // A file that could not be read is reported from ImportDataUC.ErrorDescription, not
            // from the database error table.
            if (!OpenTable)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", ImportDataUC.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!ImportResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Reloads the imported records by ID, using the list ConcatenateIDs builds from the
            // imported table and its OA_ImportSucceeded column.
            DataTable dt = ImportedObject.GetDataTable(this.ActiveDatabase, 0, ImportedObject.IDFieldName + " IN(" +
                    MyVELVETRO_Tools.ConcatenateIDs(DataTable, ImportedObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(dt, ref dataTreeGridView1, ImportedObject.IDFieldName))
            {
                FormFormImportResult f = new FormFormImportResult(
                                               DataTable,
                                               this.MyDORVOTRO_Interface,
                                               this.dataTreeGridView1,
                                               this.MyCostCentre.IDFieldName,
                                               e.InsertImportedRecords,
                                               this.ColumnNamesForImport);

                f.Owner = MyVELVETRO_Tools.GetParentForm(this);
                f.Show();

                // Moves the cursor to the first reloaded record. Any exception is ignored, for
                // example when dt has no rows and dt.Rows[0] throws.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(
                                                        (DataGridView)dataTreeGridView1.treeGridView1,
                                                        ImportedObject.IDFieldName,
                                                        dt.Rows[0][ImportedObject.IDFieldName].ToString(),
                                                        -1, true, false);
                }

                catch
                { ; }

            }

        }
        /// <summary>
        /// Back-translates the headers, checks the required columns, adds four status columns and
        /// then handles each row. A row is loaded or created, filled and saved; on success the new
        /// ID and parent go back into the row, on failure the last logged error does.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, CostCentre ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
                return false;

            // An empty file returns true with no progress shown and no status columns added.
            int Last = ImportedDataTable.Rows.Count;
            if (Last == 0)
                return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + Text);

            bool Result = true;
            int Poss = 0;

            // These columns hold each row's outcome for ConcatenateIDs and FormFormImportResult.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            int I;

            foreach (DataRow mRow in ImportedDataTable.Rows)
            {
                // Each row starts as failed, so any step that fails leaves it false.
                mRow["OA_ImportSucceeded"] = false;
                //Every progress have to be handled!!!
                MyDORVOTRO_Interface.Progress(Poss);
                Poss++;

                // Evaluation stops at the first false: DetectCodeAndParent prepares the object,
                // fillPropertiesFromImportRow copies the fields and Update saves them.
                if (DetectCodeAndParent(mRow, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, mRow, ImportObject) && ImportObject.Update())
                {
                    // Writing the ID back is what lets the import handler reload newly inserted
                    // records.
                    mRow[ImportObject.IDFieldName] = ImportObject.ID;
                    mRow["ParentID"] = ImportObject.CostCentreParentID;
                    mRow["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the most recent error is copied into the row. The error table is then
                    // cleared, because fillPropertiesFromImportRow fails whenever ErrorsCount() is
                    // above 0, and leftover errors would fail every later row.
                    I = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (I > -1)
                    {
                        mRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(I);
                        mRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(I);
                        mRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(I);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return Result;
        }
        /// <summary>
        /// For an insert, AddNew gets the parent's name text. For an update, the record is loaded
        /// by its ID and then, if the file has the column, its parent is looked up by name.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, CostCentre ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(row["Parent Cost Centre"].ToString().Trim(), ActiveDatabase))
                    return false;
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
                // A blank parent name makes the record a root (parent 0). Otherwise the name is
                // matched against [Name] in the object's table, with quotes doubled for the SQL
                // text.
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent Cost Centre"))
                {
                    ImportObject.CostCentreParentID = 0;
                    if (row["Parent Cost Centre"].ToString().Trim() != "")
                    {
                        String CostCentreArticleParentID = MyDORVOTRO_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName, "WHERE [Name]=N'" + row["Parent Cost Centre"].ToString().Replace("'", "''") + "'",
                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        // A looked-up ID of 0 or less counts as not found and logs error 51001.
                        if (MyDORVOTRO_Tools.GetIntValue(CostCentreArticleParentID) > 0)
                            ImportObject.CostCentreParentID = MyDORVOTRO_Tools.GetIntValue(CostCentreArticleParentID);
                        else
                        {
                            ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> [" +
                               row["Parent Cost Centre"].ToString().Trim() + "] <T>Record is not in table.</T> [" + ImportObject.TableName + "]", "", ErrorTypeENUM.ErrorType_Error,
                                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DetectCodeAndParent", "JaldaDor");
                            return false;
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Checks for the ID column, Name and Parent Cost Centre in that order. The first one
        /// missing logs error 51003 and returns false.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, CostCentre ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");

                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");

                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Parent Cost Centre"))
            {
                this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Parent Cost Centre</T>]", "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");

                return false;
            }

            return true;
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys first. As an MDI child it ignores them.
        /// Otherwise Escape closes the form and Enter acts as Choose, but only when
        /// DetectFocusOnFormControll allows it and, for Enter, when the choose button is in use.
        /// </summary>
        private void FormCostCentre_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            if ((e.KeyCode == Keys.Escape) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();

            if ((e.KeyCode == Keys.Return) && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.buttonOK_Click(null, null);
        }
        /// <summary>
        /// Keeping SORT_String current means FormClosing saves the latest sort and CopyToClipboard
        /// reads in the same order.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }
        /// <summary>
        /// A new style is saved right away instead of waiting for the form to close.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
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
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }
        #endregion FormEvents

        /// <summary>
        /// A return value of "-1" means the whole grid is reloaded. Any other value is a comma list
        /// of IDs whose records are reloaded and synced into SourceDataTable one by one.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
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

            CostCentre ForSyncronization = new CostCentre();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();

            // Loads only the returned IDs into a temporary table. Processing stops when
            // ShowErrorMessage returns true.
            ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
                return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
                return;
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable SourceDatatable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDatatable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// Clicking the main part of the drill-down button opens its drop-down, the same as
        /// clicking the arrow.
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
        /// Reads the selected records again from the database by ID, in the current sort order, and
        /// puts them on the clipboard as a DataSet. PasteFromClipboard reads that format by
        /// typeof(DataSet).FullName, which is the same string.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable selectedRowsDatatable = new DataTable();
            selectedRowsDatatable = dataTreeGridView1.GetDataTableBySelectedRows();

            CostCentre MyCostCentre = new CostCentre();
            string filter = this.Filter;

            // The ID list replaces the view filter copied above, so the copy holds exactly the
            // selected records.
            filter = MyCostCentre.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(selectedRowsDatatable, MyCostCentre.IDFieldName, true) + ")";

            DataTable resultDatatable = new DataTable();
            if (!MyCostCentre.ListFillData(ActiveDatabase, ref resultDatatable, 0, filter, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // The DataSet gets a copy of the table made with DataTable.Copy.
            DataSet ds = new DataSet() { Tables = { resultDatatable.Copy() } };
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ds));
        }
        /// <summary>
        /// When the clipboard is empty, an empty DataObject stands in, so the format check fails
        /// and nothing is pasted. Only the first table of the DataSet is used.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject dataObject = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ds;

            if (dataObject.GetDataPresent(typeof(DataSet).FullName))
                ds = (DataSet)dataObject.GetData(typeof(DataSet).FullName);
            else
                return;

            DataTable PastedDataTable = ds.Tables[0];
            ListPasteData(ActiveDatabase, PastedDataTable);
        }
        /// <summary>
        /// Every pasted row is saved as a new record, with its parent resolved from the Parent Cost
        /// Centre text. Each saved record is appended to the grid and synced from the view.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int Last = PastedDataTable.Rows.Count;
            if (Last == 0)
                return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + Text);

            int Poss = 0;
            CostCentre ImportObject = new CostCentre();

            // The index of the first appended row is the row count before the paste. For example,
            // pasting 3 rows into 40 gives new rows 40 to 42, and the cursor goes to row 40.
            int ActiveColIndex = dataTreeGridView1.CurrentColumnIndex;
                int AfterPasteRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            DataRow newRow;
            // Collects errors across all rows. Before each row, the live error table is merged in
            // here and cleared, because fillPropertiesFromImportRow fails whenever errors are
            // pending. After the loop everything is put back for one ShowErrorMessage.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            foreach (DataRow mRow in PastedDataTable.Rows)
            {
                //Every progress have to be handled!!!
                MyDORVOTRO_Interface.Progress(Poss);
                Poss++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                if (DetectCodeAndParent(mRow, true, ImportObject) && fillPropertiesFromImportRow(PastedDataTable, mRow, ImportObject) && ImportObject.Update())
                {         
                    // Same stub-row-then-sync step as an add in CallFormUpdate.
                    newRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[ImportObject.IDFieldName] = ImportObject.ID;
                    newRow["ParentID"] = ImportObject.CostCentreParentID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                    ImportObject.ListSynchronizeOneRecord(this.ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }
            //Call SetCurrentCell as soon as possible - first paste that is not block paste spot the cell without current point - it shall be on first column from begin of the paste
            dataTreeGridView1.SetCurrentCell(ActiveColIndex, AfterPasteRowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }
        /// <summary>
        /// Requires an ID value even for inserts. It copies only the optional columns that exist,
        /// so missing columns keep the values set by AddNew or Get. A group name is then resolved
        /// to its ID.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, CostCentre ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based: the third row of the table is reported as 3.
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" +
                        (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
                ImportObject.CostCentreComment = row["Comment"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
                ImportObject.CostCentreName = row["Name"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Address"))
                ImportObject.Address = row["Address"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "City"))
                ImportObject.CityName = row["City"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Zip"))
                ImportObject.Zip = row["Zip"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Cost centre group"))
                ImportObject.CostCentreGroup = row["Cost centre group"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Sale price type"))
                ImportObject.SalePriceType = row["Sale price type"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "SequenceNumber"))
                ImportObject.SequenceNumber = MyDORVOTRO_Tools.GetIntValue(row["SequenceNumber"].ToString());

            // An empty group name leaves the group ID at 0. A name that matches no group logs
            // error 51036.
            ImportObject.CostCentreGroupID = 0;
            if (ImportObject.CostCentreGroup.Trim() != "")
            {
                String CostCentreGroupID = MyDORVOTRO_Tools.GetValue("[OA_CostCentreGroupID]", "[OA_CostCentreGroup]", "[Name]=N'" +
                    ImportObject.CostCentreGroup.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                if (MyDORVOTRO_Tools.GetIntValue(CostCentreGroupID) == 0)
                {
                    ActiveDatabase.ErrorAdd(51036, "", "<T>Cost centre group</T> :" + ImportObject.CostCentreGroup, "", ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "");
                    return false;
                }
                ImportObject.CostCentreGroupID = MyDORVOTRO_Tools.GetIntValue(CostCentreGroupID);
            }
            // Fails if any error is pending, including errors logged earlier by
            // DetectCodeAndParent or by other code that were not cleared.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;
            return true;
        }

        /// <summary>
        /// The grid's own copy and paste commands go to the same code as the buttons and menu
        /// items.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }
        /// <summary>
        /// Closes the progress that BeforeStartDelete opened.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Releases the table, the helper objects and the grid once the form is closed. A
        /// collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormCostCentre_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyCostCentre.Dispose();

            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();
        }

        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowUp();
        }

        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowDown();
        }

        /// <summary>
        /// After the grid moves a row, the changed tree order in e.pDatatable is written back
        /// through UpdateTreeStructure, and any failure is shown.
        /// </summary>
        private void dataTreeGridView1_AfterMoveRow(object sender, AfterMoveRowArgs e)
        {
            if (!MyCostCentre.UpdateTreeStructure(e.pDatatable))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }
    }
}
