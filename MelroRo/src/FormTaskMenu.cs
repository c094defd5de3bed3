/*
 * Shows the task menu records in a tree grid so they can be edited in MDI child mode or picked in
 * any other mode. The constructor stores the database and calls Init, which lays out the window,
 * restores or takes the filter and sort, fills DataTable through TaskMenu.ListFillData, binds the
 * grid and preselects IDs. Later grid events come back to this form: inserts and edits are
 * redirected to FormTaskMenuUpdate, deletes and row moves are written through TaskMenu, and
 * refresh and filter reload the table and hand it back to the grid. Import and paste use the same
 * chain for each row: DetectCodeAndParent, then fillPropertiesFromImportRow, then Update.
 * ActiveDatabase's error list is shared by all of these steps as the channel for failures.
 * FormClosing stores settings and raises GetTaskMenuID, and FormClosed releases the helpers and
 * the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace MelroRo
{
    /// <summary>
    /// Window over the task menu tree. In MDI child mode it manages entries; in any other mode it acts
    /// as a picker that returns the chosen IDs through SelectedIDs and GetTaskMenuID.
    /// </summary>
    public class FormTaskMenu : Form, TranslateMDI
    {
        /// <summary>
        /// Listeners get SelectedIDs and the OK flag through GetTaskMenuIDEventArgs.
        /// OnGetTaskMenuID is called only from FormClosing, so a listener attached after the window
        /// has closed hears nothing.
        /// </summary>
        public event GetTaskMenuIDEventHandler GetTaskMenuID;

        /// <summary>
        /// Passed as the last argument to SetDataSourse.
        /// </summary>
        private string TaskMenuGUID = "351600f2-cd73-49e2-89c8-ac65374138bd";
        /// <summary>
        /// The names are comma-separated, so no name may contain a comma. Every name is required in
        /// an import file. The same string drives header back-translation and is passed to the
        /// import result form.
        /// </summary>
        private string ColumnNamesForImport = "OA_TaskMenuID,Menu text,GUID,Parent GUID,DLL,Form name,Macro,View name,View update Macro";
        /// <summary>
        /// Copied from DatabaseName in the constructor. It becomes part of every settings key, so
        /// each database keeps its own saved filter and sort.
        /// </summary>
        private string DBName;
        /// <summary>
        /// The filter in the grid's XML form. Init restores it or takes it from the caller,
        /// AfterConstructFilter replaces it, and FormClosing writes it back in MDI child mode only.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// The sort clause passed to ListFillData, SetDataSourse and the clipboard reload.
        /// RefreshGrid passes an empty string to ListRefresh in its place.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// The WHERE text made from FilterXML by GetWHERE_From_FilterXML. The longer constructor
        /// first stores the caller's string here, and Init then treats that string as filter XML
        /// and converts it.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Assigned by TranslateMDIForm, which Init calls after the grid is bound.
        /// BeforeStartDelete reads its BaseName when it reports a failed delete.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Copied from the database in both constructors. It decides which of the two connection
        /// fields is filled.
        /// </summary>
        private bool isDBCompactEdition;
        /// <summary>
        /// Settings, translation, error display and grid helper calls go through this object.
        /// FormClosed disposes it.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Passed on to nearly every settings, translation, progress and error call, and to
        /// FormTaskMenuUpdate and the result form.
        /// </summary>
        private ORIS_Interface MyORIS_Interface;
        /// <summary>
        /// Replaced by the caller's database in both constructors. Its error list collects failures
        /// from every step, and several handlers read and clear that list directly.
        /// </summary>
        private DataBase ActiveDatabase = new DataBase();
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Business object behind the displayed list. It supplies IDFieldName and ViewName and runs
        /// fill, refresh, delete, single-record sync and tree-structure writes. Import, paste, copy
        /// and the additional-button sync each create their own TaskMenu instead of using this one.
        /// </summary>
        private TaskMenu MyTaskMenu = new TaskMenu();

        /// <summary>
        /// ListFillData fills this table in Init, and RefreshGrid replaces it. The filter and
        /// refresh handlers hand it to the grid through e.pDatatable. Elsewhere, rows are read
        /// through the grid's SourceDataTable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Only the longer constructor assigns it. Outside MDI child mode it decides whether OK and
        /// Close are shown and whether Enter acts as OK.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Chooses between editor layout (MDIChildForm) and picker layout, which settings keys are
        /// used, and whether the keyboard shortcuts in KeyDown apply.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Labels for macro type codes 0, 1, 2, 3 and 6. Code 6 sits at index 4, so CellFormatting
        /// maps codes by case, not by index.
        /// </summary>
        private string[] MacroTypes = new string[5];

        /// <summary>
        /// Comma-separated IDs. On input it preselects rows. After OK it holds the chosen IDs; for
        /// example, rows with IDs 5 and 12 give "5,12".
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Set only by a successful OK, so GetTaskMenuID listeners can tell a pick apart from
        /// Close, Escape or the window's close box.
        /// </summary>
        private bool OKClicked = false;

        /// <summary>
        /// Three-argument form: no preselection, no passed filter or sort, and ShowChooseButton
        /// keeps its default of false.
        /// </summary>
        public FormTaskMenu(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, ORIS_Interface pORIS_Interface)
        {
            // Only the connection matching the database edition is taken; the other one stays
            // null.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            this.MyORIS_Interface = pORIS_Interface;

            // Init sets the cursor back to Default near its end.
            Cursor.Current = Cursors.WaitCursor;
            // The controls must exist before Init changes buttons, strips and the grid.
            InitializeComponent();
            this.ShowInTaskbar = false;

            // Init errors are logged on ActiveDatabase rather than thrown, so the form still
            // opens. Load shows them.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "");
            }

        }
        /// <summary>
        /// A call with only the first three arguments binds to the constructor above, not this one.
        /// C# prefers the overload that needs no omitted optional parameters. That constructor
        /// leaves ShowChooseButton false, which hides OK and Close outside MDI child mode.
        /// </summary>
        public FormTaskMenu(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, ORIS_Interface pORIS_Interface,
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            // Init reads this value to preselect rows. OK later overwrites it with the chosen IDs.
            this.SelectedIDs = pSelectedIDs;
            // Stored as given. Init then passes it through GetWHERE_From_FilterXML, so callers
            // must pass filter XML rather than a WHERE clause.
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            // The only place ShowChooseButton is set. A true default here shows OK and Close in
            // the picker layout.
            this.ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            this.MyORIS_Interface = pORIS_Interface;

            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "");
            }
        }

        #region Event Methods

        /// <summary>
        /// Raises GetTaskMenuID only when a handler is attached.
        /// </summary>
        protected virtual void OnGetTaskMenuID(GetTaskMenuIDEventArgs e)
        {
            if (this.GetTaskMenuID != null)
            {
                // sender is this form. The args carry the SelectedIDs and OKClicked values that
                // FormClosing builds.
                GetTaskMenuID(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Called once from a constructor, before Load. Its order is layout, grid switches, filter
        /// and sort, fill, binding, preselection, translation, macro labels and error display.
        /// Preselection comes after SetDataSourse because FindInTreeGridView searches the bound
        /// grid.
        /// </summary>
        private void Init()
        {
            #region Layout

            // In MDI child mode the window is an editor, not a picker, so OK and Close are hidden and
            // the grid fills the form.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // The three tool strips have AutoSize off and are chained by X, so each starts
                // where the previous one ends. The grid starts just below the action strip: Y 2 +
                // 25 = 27 with the designer values.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // With the designer values, toolStripAction at X 3 and width 226 puts
                // toolStripTools at X 229, and width 347 then puts toolStripMiscellaneous at X
                // 576. Both strips are set to Y 0.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                this.dataTreeGridView1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                if (ShowChooseButton == false)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without OK and Close, the grid also takes the button row. With the designer
                    // values (OK at Y 389, height 24; action strip at Y 2, height 25) this gives
                    // 389 - 2 - 25 + 24 - 2 = 384. The branch below gives 389 - 2 - 25 - 2 = 360.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
                }
            }

            // Every feature switch is set the same way in both modes, and all of them are set
            // before SetDataSourse is called below.
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableInsertChild = true;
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
            this.dataTreeGridView1.EnableCollapsAll = true;
            this.dataTreeGridView1.EnableExpandAll = true;
            this.dataTreeGridView1.EnableTreeMoveUp = true;
            this.dataTreeGridView1.EnableTreeMoveDown = true;
            this.dataTreeGridView1.EnableTreeMoveLeft = true;
            this.dataTreeGridView1.EnableTreeMoveRight = true;
            this.dataTreeGridView1.EnableDragDrop = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;

            #endregion

            #region Filter and sort
            // MDI child mode restores the filter XML and the sort saved under "FormTaskMenu/" plus the
            // database name. Selection mode treats the passed filter as filter XML. It falls back
            // to a saved sort only when none was passed, and that sort is stored under a separate
            // key, e.g. "FormTaskMenu/SelectionMain" for a database named Main.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Cleared only in MDI child mode, so the designer minimum of 500 by 452 still
                // applies to the picker window.
                this.MinimumSize = new Size(0, 0);
                // For a database named Main the key is FormTaskMenu/Main, the same key FormClosing
                // writes in this mode.
                this.FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                this.FilterXML = this.Filter;
                this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                if (this.SORT_String == "")
                    this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            // Fallback when neither a passed nor a saved sort exists. In that case FormClosing
            // also saves this value.
            if (SORT_String == "")
            {
                // Orders by the Level column, then by SequenceNumber.
                this.SORT_String = "[Level],[SequenceNumber]";
            }
            #endregion

            // A failed fill shows the error, but the grid is still bound below.
            Boolean tmp = MyTaskMenu.ListFillData(this.ActiveDatabase, ref this.DataTable, 0, this.Filter, this.SORT_String);
            // A false result shows the logged error at once. The table, possibly empty, is still
            // bound below.
            if (tmp == false)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);

            // Hands the grid the same column list that CheckImportDataTableColumns checks and the
            // result form receives.
            dataTreeGridView1.ColumnNamesForImport = this.ColumnNamesForImport;
            // Binds the table together with the filter XML, the sort, the tool strips, the Tools
            // menu and TaskMenuGUID. After this, other handlers read the rows back through
            // SourceDataTable.
            dataTreeGridView1.SetDataSourse(this.DataTable, this.ActiveDatabase, null, MyTaskMenu.ViewName, this.Name, this.MyORIS_Interface, this.FilterXML, this.SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, TaskMenuGUID);

            // Preselect the passed IDs. The selection is cleared first; then, for each ID found,
            // the cell in the current column is selected. IDs that are not found are skipped.
            if (MyORIS_Tools.GetStringValue(this.SelectedIDs) != "" && dataTreeGridView1.SourceDataTable.Rows.Count > 0)
            {
                this.dataTreeGridView1.treeGridView1.ClearSelection();
                string[] tmpArr = this.SelectedIDs.Split(',');
                // The first ID found becomes the current row, so its column is the one the loop
                // below selects in.
                int tmpFirstRow = dataTreeGridView1.FindInTreeGridView(MyTaskMenu.IDFieldName, tmpArr[0], 0, false, false);
                if (tmpFirstRow >= 0)
                    this.dataTreeGridView1.CurrentRowIndex = tmpFirstRow;
                int tmpCol = this.dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                // For SelectedIDs "5,12", the row with ID 5 becomes current, and then the cell in
                // that column is selected in the rows for 5 and 12.
                for (int i = 0; i < tmpArr.Length; i++)
                {
                    int tmprow = dataTreeGridView1.FindInTreeGridView(MyTaskMenu.IDFieldName, tmpArr[i], 0, false, false);
                    if (tmprow >= 0)
                    {
                        this.dataTreeGridView1.treeGridView1.Rows[tmprow].Cells[tmpCol].Selected = true;
                    }
                }
            }

            // Runs after binding, so the translation reaches the controls and strips that
            // SetDataSourse has already received.
            TranslateMDIForm();

            // These are translated once here, so CellFormatting, which runs for every painted
            // cell, only reads the array.
            MacroTypes[0] = this.MyVELVETRO_Tools.TranslateString("0 - Universal macro.", MyORIS_Interface, "IxsaLor");
            MacroTypes[1] = this.MyVELVETRO_Tools.TranslateString("1 - Form macro - Additional button on the form toolbar.", MyORIS_Interface, "IxsaLor");
            MacroTypes[2] = this.MyVELVETRO_Tools.TranslateString("2 - Form macro - Menu item for [Report] button.", MyORIS_Interface, "IxsaLor");
            MacroTypes[3] = this.MyVELVETRO_Tools.TranslateString("3 - Form macro - Menu item for [Drill down] button.", MyORIS_Interface, "IxsaLor");
            MacroTypes[4] = this.MyVELVETRO_Tools.TranslateString("6 - Form macro - Import.", MyORIS_Interface, "IxsaLor");

            Cursor.Current = Cursors.Default;

            // Shows any errors still pending from the steps above.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Public because the form implements TranslateMDI. The returned ResourceManager is kept in
        /// LocRM for later error display.
        /// </summary>
        public void TranslateMDIForm()
        {
            this.LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        #region Grid Events

        /// <summary>
        /// The grid's filter dialog yields filter XML. It is turned into a WHERE clause, the table
        /// is reloaded, and the new table is handed back through e.pDatatable for the grid to bind.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Kept so that FormClosing can persist the dialog's filter in MDI child mode.
            this.FilterXML = e.FilterXML;
            this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
            this.RefreshGrid();
            // Set after RefreshGrid so the grid binds the reloaded table, not the one it held
            // before.
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same hand-back as the filter case: the grid binds the table set in e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Reloads with the current Filter, so a refresh keeps the active filter.
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The old table reference is dropped before reloading. A forced collection runs only when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            this.DataTable = null;
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
            // Receives the current WHERE text and an empty sort. The stored SORT_String is not
            // passed on this path.
            MyTaskMenu.ListRefresh(ref this.DataTable, this.Filter, "");
            // Errors from ListRefresh are shown here, before the calling handler hands the table
            // to the grid.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Collects the IDs of the selected rows in selection order. SelectedIDs is cleared first,
        /// so with nothing selected it ends empty, the required alarm is shown, and the window
        /// stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SelectedIDs = "";
            int[] selectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (selectedRowIndexes != null && selectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < selectedRowIndexes.Length; i++)
                {
                    if (this.SelectedIDs != "")
                        this.SelectedIDs += ",";
                    // With selected rows whose IDs are 3, 9 and 14, the string grows as "3", "3,9"
                    // and then "3,9,14". A comma is added only when the string is already
                    // non-empty.
                    this.SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][this.MyTaskMenu.IDFieldName];
                }
            }

            if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
            {
                // DialogResult is left unset here, so the window stays open and OKClicked stays
                // false.
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Must come before Close, because Close runs FormClosing, which reads OKClicked to
            // build the event args.
            this.OKClicked = true;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        #endregion

       
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // OKClicked stays false, and SelectedIDs still holds whatever the caller passed in.
            // Listeners get both values unchanged.
            this.Close();
        }

        /// <summary>
        /// Restores saved form options, shows errors kept from the constructor, and focuses the
        /// inner grid so keys go to it.
        /// </summary>
        private void FormTaskMenu_Load(object sender, EventArgs e)
        {
            // Applies the options that FormClosing saved through SaveFormOptionsInToUI before the
            // window appears.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (this.ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);

            dataTreeGridView1.treeGridView1.Select();

        }

        /// <summary>
        /// Saves the filter and sort under the same keys Init reads. Selection mode saves only the
        /// sort, so a passed filter is not remembered. GetTaskMenuID is raised on every close, with
        /// OKClicked false unless OK closed the window.
        /// </summary>
        private void FormTaskMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both branches use the same keys that Init reads for this mode. The selection key
            // adds "/Selection" before the database name.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm )
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, this.FilterXML, this.MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, this.SORT_String, this.MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, this.SORT_String, this.MyORIS_Interface);
            }

            // The grid style is saved on every close, in both modes, before FormClosed disposes
            // the grid.
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Raised last, after all settings have been stored.
            OnGetTaskMenuID(new GetTaskMenuIDEventArgs(this.SelectedIDs, this.OKClicked));

        }

        /// <summary>
        /// The sort is only kept here; FormClosing persists it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            this.SORT_String = e.SortResult;
        }

        #region Button and Menu events


        /// <summary>
        /// Each menu item has a tool button twin that calls the same grid method. The keyboard
        /// shortcuts sit on the menu items in the designer.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// The true argument asks for a child record. CallFormUpdate then uses the current row's ID
        /// as the parent when AddChild is set.
        /// </summary>
        private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord(true);
        }
        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord(true);
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The import itself runs in dataTreeGridView1_ImporFormOKClick, which reads the file
            // type and path from the grid.
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CollapsAll();
        }
        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ExpandAll();
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        #endregion

        #region TreeGrid Update Methods
        /// <summary>
        /// The grid's own insert is cancelled; records are added through FormTaskMenuUpdate
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            // Action 0 selects the new-record path in CallFormUpdate, and AddChild comes from the
            // grid's args.
            this.CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// The record is deleted in the database before the grid removes the row. On failure the
        /// delete is cancelled, so the grid keeps the row.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // The ID is parsed from the table row at e.RowIndex. A value that is not an integer
            // throws from int.Parse before any delete.
            if (!MyTaskMenu.Delete(int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][this.MyTaskMenu.IDFieldName].ToString()), ActiveDatabase))
            {
                e.Cancel = true;
                // Passes LocRM.BaseName as the source name, where most other calls pass the
                // assembly name.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, this.ActiveDatabase, this.LocRM.BaseName);
            }
        }

        /// <summary>
        /// The grid's own edit is cancelled; the current record is edited in FormTaskMenuUpdate.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            // Action 1 selects the edit path. AddChild has no effect on edits.
            this.CallFormUpdate(1, false);
        }

        /// <summary>
        /// pUpdateAction 0 means a new record, 1 means edit the current one, and 2 returns at once.
        /// For an edit, id is the current row's ID. parentID takes the current row's ParentID for an
        /// edit (FormTaskMenuUpdate saves it back), and for a new record when the current column index
        /// is above 0; for a new child it is replaced by the current row's own ID.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, Boolean AddChild)
        {
            if (pUpdateAction == 2)
                return;
            // Column and row are taken before the dialog opens, so the cursor can return to the
            // same column afterwards.
            int colPos = this.dataTreeGridView1.GetGridViewColIndex();
            int rowPos = this.dataTreeGridView1.GetGridViewRowIndex();
            int id = 0;
            int parentID = 0;
            if (pUpdateAction > 0)
                id = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyTaskMenu.IDFieldName].ToString());
            // For example, take a current row with ID 8 and ParentID 3. An edit gives id 8 and
            // parentID 3. A new record from column 2 gives parentID 3, and with AddChild it gives
            // 8. From column 0 without AddChild, parentID stays 0.
            if (colPos > 0 || pUpdateAction > 0)
                parentID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());

            if (pUpdateAction == 0)  //NewRecord
            {
                if (AddChild)
                    parentID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyTaskMenu.IDFieldName].ToString());
            }
            FormTaskMenuUpdate FormTaskMenuUpdate = new FormTaskMenuUpdate(pUpdateAction, id, parentID, this.ActiveDatabase, this.MyORIS_Interface);
            // Setting the owner keeps the modal dialog in front of this window.
            FormTaskMenuUpdate.Owner = this;
            if (FormTaskMenuUpdate.ShowDialog() == DialogResult.OK)
            {
                // id now comes from the dialog. For a new record the dialog is the only place the
                // new ID is known.
                id = FormTaskMenuUpdate.ID;
                if (pUpdateAction == 0 ) //NewRecord
                {
                    // The new row gets only an ID and a ParentID, enough for
                    // ListSynchronizeOneRecord to find it and fill the rest from the database.
                    DataRow newRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[this.MyTaskMenu.IDFieldName] = FormTaskMenuUpdate.ID;
                    newRow["ParentID"] = FormTaskMenuUpdate.ParentID;
                    this.dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                }

                this.MyTaskMenu.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, id);

                // The row is found by ID again, since after synchronising it may sit at another
                // grid position. The cursor goes back to the column it was on.
                rowPos = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, this.MyTaskMenu.IDFieldName, id.ToString(), 0, false, false);

                // SetCursor gets the original column and the row index found again by ID.
                this.dataTreeGridView1.SetCursor(colPos, rowPos);
                this.dataTreeGridView1.Focus();
            }
        }
        #endregion

        #region Import methods

        /// <summary>
        /// Import runs in two stages: reading the file, then writing the rows. A read failure shows
        /// the reader's own error. Otherwise, errors from failed rows are shown, and when the grid
        /// sync returns true the per-row result form opens.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // ImportDataTable fills this table, and ListImportData then adds status columns to it.
            // The same object reaches the grid sync and the result form.
            DataTable ImportedTable = new DataTable();
            ImportData MyImportData = new ImportData();
            // One TaskMenu serves every row. For each row, AddNew or Get is called on it before
            // its fields are filled.
            TaskMenu ImportObject = new TaskMenu();

            Boolean IsImport = true;
            Boolean TMPIsImportSucceeded = true;

            // Reads the import type and file path that the grid holds.
            IsImport = MyImportData.ImportDataTable(this.MyORIS_Interface, ref ImportedTable, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName);

            if (IsImport)
                TMPIsImportSucceeded = ListImportData(this.ActiveDatabase, ImportedTable, e.InsertImportedRecords, ImportObject);

            Cursor.Current = Cursors.Default;

            if (IsImport == false)
            {
                // The reader's ErrorDescription is shown directly rather than through
                // ActiveDatabase's error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (TMPIsImportSucceeded == false)
                {
                    // Shows what the column check logged, such as 51002 or 51003. Errors from
                    // single rows were already cleared in the loop.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, this.ActiveDatabase, "JaldaDor");
                }

                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedTable, ref dataTreeGridView1, this.MyTaskMenu.IDFieldName))
                {
                    FormFormImportResult FormFormImportResult = new FormFormImportResult(ImportedTable, this.MyORIS_Interface, this.dataTreeGridView1, this.MyTaskMenu.IDFieldName, e.InsertImportedRecords, this.ColumnNamesForImport, this.GetType().Namespace);
                    FormFormImportResult.Owner = this.MyVELVETRO_Tools.GetParentForm(this);
                    // Show rather than ShowDialog: the result form is modeless, and this handler
                    // returns at once.
                    FormFormImportResult.Show();
                }
            }
        }

        /// <summary>
        /// Writes each imported row to the database and records the outcome on the row itself.
        /// Returns false only when the column check fails. Per-row failures leave the result true
        /// and show up in the OA_Import columns instead.
        /// </summary>
        private Boolean ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, Boolean InsertImportedRecords, TaskMenu ImportObject)
        {
            // Headers are back-translated before the check, so translated headers can match the
            // names in ColumnNamesForImport.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport, this.MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);
            if (this.CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords) == false)
            {
                return false;
            }

            // With zero rows no status columns are added and no progress is shown, and the import
            // still counts as successful.
            int RecordCount = ImportedDataTable.Rows.Count;

            if (RecordCount == 0)
                return true;

            // The title uses the window text, for example "Import: Tasks" with the designer text.
            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            Boolean Result = true;
            int j = 0;

            // These status columns travel with ImportedTable to the result form. Each row starts
            // as failed and is set to true only after Update succeeds.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow Row in ImportedDataTable.Rows)
            {
                Row["OA_ImportSucceeded"] = false;
                // Receives the zero-based index before the increment: 0 for the first row, and n -
                // 1 for the last of n rows.
                MyORIS_Interface.Progress(j);
                j++;

                // The order matters. The parent or the existing record is resolved first, then the
                // fields are filled, and Update runs only if both succeed.
                if (DetectCodeAndParent(Row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(Row, ImportObject) && ImportObject.Update())
                {
                    // The ID and ParentID from the database are written back, so the grid sync,
                    // which matches on IDFieldName, can find inserted rows.
                    Row[ImportObject.IDFieldName] = ImportObject.ID;
                    Row["ParentID"] = ImportObject.ParentID;
                    Row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The last entry in the database error list is copied onto the row as its
                    // error, and then the list is cleared. Without the clear,
                    // fillPropertiesFromImportRow would see ErrorsCount above 0 and reject every
                    // later row, even a valid one.
                    int LastErrorNumber = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastErrorNumber > -1)
                    {
                        Row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorNumber);
                        Row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorNumber);
                        Row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorNumber);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyORIS_Interface.ProgressFinish();
            return Result;
        }

        private Boolean DetectCodeAndParent(DataRow row, Boolean InsertImportedRecords, TaskMenu ImportObject)
        {
            // Insert mode creates a new record under the entry whose GUID is in the Parent GUID
            // cell. Update mode loads the existing record by the ID in the file.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(row["Parent GUID"].ToString().Trim(), this.ActiveDatabase))
                    return false;
            }
            else
            {
                // GetIntValue turns the ID text into an int for Get. A record that Get cannot load
                // fails the row.
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase))
                    return false;
                // In update mode the parent changes only when the file has a Parent GUID column.
                // An empty cell moves the record to ParentID 0. An unknown GUID logs error 51001
                // and fails the row.
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent GUID"))
                {
                    ImportObject.ParentID = 0;
                    if (row["Parent GUID"].ToString().Trim() != "")
                    {
                        // Apostrophes are doubled because the GUID is spliced into an SQL string
                        // literal. For example, a'b becomes 'a''b'.
                        string Result = MyORIS_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName, "WHERE [GUID]='" + row["Parent GUID"].ToString().Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        // A returned ID of 0 or below counts as not found.
                        if (MyORIS_Tools.GetIntValue(Result) > 0)
                            ImportObject.ParentID = MyORIS_Tools.GetIntValue(Result);
                        else
                        {
                            this.ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> [" + row["Parent GUID"].ToString().Trim() + "] <T>Record is not in table.</T>[" + ImportObject.TableName + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                            return false;
                        }

                    }
                }
            }

            // Insert mode never reads the ID column here, but fillPropertiesFromImportRow still
            // requires that cell to be non-empty.
            return true;
        }

        /// <summary>
        /// Every name in ColumnNamesForImport must be present, in insert and update mode alike. The
        /// first missing one stops the import with error 51003, whose text lists all the required
        /// names.
        /// </summary>
        private Boolean CheckImportDataTableColumns(DataTable ImportedResultsDataTable, Boolean InsertImportedRecords)
        {
            // An empty table logs 51002 and stops before the column loop.
            if (MyORIS_Tools.IsDataTableEmpty(ImportedResultsDataTable))
            {
                this.ActiveDatabase.ErrorAdd(51002, "", "Check import file.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            // With the current list, the split gives nine names, and each is looked up in turn.
            string[] ColumnNamesForImportArr = ColumnNamesForImport.Split(',');

            for (int i = 0; i < ColumnNamesForImportArr.Length; i++)
                if (MyORIS_Tools.CheckColumnExistanceInDataTable(ImportedResultsDataTable, ColumnNamesForImportArr[i]) == false)
                {
                    this.ActiveDatabase.ErrorAdd(51003, "", "<T>Column</T> :" + ColumnNamesForImportArr[i] + "\n<T>Following columns have to be in import file:</T> " + ColumnNamesForImport, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            return true;
        }

        /// <summary>
        /// The ID cell must be non-empty in both modes. Text values are trimmed. When an optional
        /// column is absent, the property keeps the value from AddNew or Get. For Image, DBNull
        /// clears it, while a value that is not a byte array is ignored and the previous image
        /// stays.
        /// </summary>
        private Boolean fillPropertiesFromImportRow(DataRow row, TaskMenu ImportObject)
        {
            // The row number in the message is one-based, so the third row reports [3].
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                this.ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Menu text"))
            {
                ImportObject.MenuText = row["Menu text"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "GUID"))
            {
                // In update mode an imported GUID replaces the stored one. In insert mode it is
                // set after AddNew.
                ImportObject.GUID = row["GUID"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "DLL"))
            {
                ImportObject.DLL = row["DLL"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Form name"))
            {
                ImportObject.FormName = row["Form name"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Macro"))
            {
                ImportObject.Macro = row["Macro"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "View name"))
            {
                // The "View name" column is assigned to the View property.
                ImportObject.View = row["View name"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "View update Macro"))
            {
                ImportObject.ViewUpdateMacro = row["View update Macro"].ToString().Trim();
            }

            // Image is not in ColumnNamesForImport, so the column check never requires it.
            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Image"))
            {
                if (row["Image"] != System.DBNull.Value)
                {
                    try
                    {
                        ImportObject.Image = (byte[])row["Image"];
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ImportObject.Image = null;
                }
            }
            
            

            // Any error in the list fails the row, not only one logged for this row.
            // ListImportData clears the list after each failure to keep this per row.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before the grid. In MDI child mode they are
        /// ignored. Enter acts as OK only when the choose button is shown.
        /// </summary>
        private void FormMacros_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;
            
            // DetectFocusOnFormControll gates both keys. Escape goes through Close, so FormClosing
            // raises GetTaskMenuID with OKClicked false.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();
            // buttonOK_Click is called with null arguments, which it does not read.
            if (e.KeyCode == Keys.Return && this.ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// A new style is saved at once instead of waiting for FormClosing.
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

        /// <summary>
        /// The menu item and the tool button both lead here.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// A return value of "-1" asks for a full refresh. Anything else is a comma-separated ID
        /// list spliced into an IN clause; for example, "4,7" gives IDFieldName IN (4,7). Those
        /// rows are reloaded and merged one by one. Grid changes are made only when InvokeRequired
        /// is true.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            #region Refresh

            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                      {
                          this.dataTreeGridView1.RefreshGrid();
                      }));
                }
                return;
            }


            #endregion

            DataTable TMPDataTable = new DataTable();

            OA_BusinessObject.TaskMenu ForSyncronization = new OA_BusinessObject.TaskMenu();

            // A separate TaskMenu loads only the returned IDs into TMPDataTable. MyTaskMenu and
            // the grid's table are not touched yet.
            ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");

            // When ShowErrorMessage returns true, the handler stops before any merge, and the grid
            // keeps its current rows.
            if (MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase))
                return;

            #region Take values
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });

            if (ReturnValues.Length == 0)
                return;
            #endregion

            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    // Holds the grid's SourceDataTable reference. Each returned ID is merged from
                    // TMPDataTable, and Refresh then repaints.
                    DataTable tmpDatatable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref tmpDatatable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    this.dataTreeGridView1.Refresh();

                }));

            }

        }

        /// <summary>
        /// Grid row indexes differ from table indexes in a tree, so the table row is found through
        /// GetTableIndex. Only rows with a non-empty OA_MacrosID are formatted. Exceptions are
        /// swallowed so a missing column never breaks painting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int RowIndex = this.dataTreeGridView1.GetTableIndex(e.RowIndex);

                DataRow row = this.dataTreeGridView1.SourceDataTable.Rows[RowIndex];

                #region Set macro background
                // Rows without an OA_MacrosID value keep their raw Macro type text and the default
                // colours.
                if (row["OA_MacrosID"].ToString() != "")
                {
                    // e.Value changes only the displayed text of the Macro type column. The value
                    // stored in the row stays the raw code.
                    if (this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Macro type")
                    {
                        // For example, a row with Macro type "6" shows MacroTypes[4], and the
                        // block below gives it an Azure background.
                        switch (row["Macro type"].ToString())
                        {
                            case "":
                            case "0":
                                e.Value = this.MacroTypes[0];
                                break;
                            case "1":
                                e.Value = this.MacroTypes[1];
                                break;
                            case "2":
                                e.Value = this.MacroTypes[2];
                                break;
                            case "3":
                                e.Value = this.MacroTypes[3];
                                break;
                            case "6":
                                e.Value = this.MacroTypes[4];
                                break;
                            default:
                                break;
                        }
                    }

                    // Codes 0 and empty keep the default background. Unknown codes keep both their
                    // raw text and the default colour.
                    if (row["Macro type"].ToString() != "" && row["Macro type"].ToString() != "0")
                    {
                        // This block sits outside the column-name check, so the colour applies to
                        // every cell of the row.
                        switch (row["Macro type"].ToString())
                        {
                            case "":
                            case "0":
                                e.CellStyle.BackColor = Color.White;
                                break;
                            case "1":
                                e.CellStyle.BackColor = Color.LightBlue;
                                break;
                            case "2":
                                e.CellStyle.BackColor = Color.LightSkyBlue;
                                break;
                            case "3":
                                e.CellStyle.BackColor = Color.LightCyan;
                                break;
                            case "6":
                                e.CellStyle.BackColor = Color.Azure;
                                break;
                            default:
                                break;
                        }
                    }
                }
                #endregion

            }
            catch { }
        }

        /// <summary>
        /// After each move the whole table's tree structure is written back. A failure only shows
        /// the error; the moved row stays where it is.
        /// </summary>
        private void dataTreeGridView1_AfterMoveRow(object sender, AfterMoveRowArgs e)
        {
            // e.pDatatable is the grid's table after the move, and its tree structure is written
            // as a whole.
            if (!this.MyTaskMenu.UpdateTreeStructure(e.pDatatable))
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase);
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens the same drop-down as its arrow.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// The designer wires this handler to toolStripButtonMoveUp.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.MoveRowUp();
        }

        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.MoveRowDown();
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.MoveRowUp();
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.MoveRowDown();
        }

        #region Clipboard

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// The selected rows are reloaded from the database in the current sort order, so the
        /// clipboard holds full records. Wrapping them in a DataSet matches the
        /// "System.Data.DataSet" format that PasteFromClipboard checks for.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedRowsTable = new DataTable();
            SelectedRowsTable = this.dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.TaskMenu copyToClipboard = new OA_BusinessObject.TaskMenu();
            string Filter_String = Filter;
            // The selected IDs go into an IN clause, so only those records are reloaded. The
            // current grid Filter is not applied to this reload.
            Filter_String = copyToClipboard.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SelectedRowsTable, copyToClipboard.IDFieldName) + ")";

            DataTable ClipboardDataTable = new DataTable();

            Boolean tmp = copyToClipboard.ListFillData(this.ActiveDatabase, ref ClipboardDataTable, 0, Filter_String, this.SORT_String);
            // A failed reload returns after showing the error and leaves the clipboard untouched.
            if (tmp == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }


            DataSet ds = new DataSet();
            // Adding a copy keeps ClipboardDataTable itself out of the new DataSet.
            ds.Tables.Add(ClipboardDataTable.Copy());
            // With this one-argument overload, the data is not kept on the clipboard after the
            // application exits.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ds));

        }

        #endregion


        #region Paste

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }
        /// <summary>
        /// The current row becomes the parent of everything pasted. A clipboard without a DataSet
        /// is ignored.
        /// </summary>
        private void PasteFromClipboard()
        {
            int[] CurrentRows = this.dataTreeGridView1.GetSelectedRowIndexes();
            // The parent ID is read from the current row's OA_TaskMenuID column before the
            // clipboard is checked.
            string OA_TaskMenuID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TaskMenuID"].ToString();

            // A null clipboard object becomes an empty DataObject, which fails the format check
            // below and returns.
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ds;

            if (iData.GetDataPresent("System.Data.DataSet"))
            {
                ds = (DataSet)iData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }
            // Only the first table of the DataSet is pasted.
            DataTable PasteDataTable = ds.Tables[0];
            ListPasteData(this.ActiveDatabase, PasteDataTable, OA_TaskMenuID);
        }
        /// <summary>
        /// Every pasted row is inserted as a new child of OA_TaskMenuID, and the grid reloads after
        /// each saved row. Afterwards the cursor goes to the row index equal to the old row count;
        /// for example, 40 rows before pasting puts it on index 40. Errors are shown once, at the
        /// end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable, string OA_TaskMenuID)
        {
            int RecordCount = PastedDataTable.Rows.Count;

            // An empty table returns before progress starts and before the grid position is saved.
            if (RecordCount == 0)
                return;

            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
         
            int j = 0;
            TaskMenu PasteObject = new TaskMenu();

            // Column and row count are captured before any insert, for the cursor step at the end.
            int SelectedColIndex = this.dataTreeGridView1.CurrentColumnIndex;
            int tmpRowCount = this.dataTreeGridView1.SourceDataTable.Rows.Count;
            // Clone copies only the schema of the error table, so this is an empty collector with
            // the same columns.
            DataTable PasteErrors = this.ActiveDatabase.ErrorDataTable.Clone();

            foreach (DataRow Row in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(j);
                j++;
                // Each row starts with an empty error list, so a failed row does not reject the
                // rows after it; the errors are kept and shown together at the end.
                PasteErrors.Merge(this.ActiveDatabase.ErrorDataTable);
                this.ActiveDatabase.ErrorDataTable.Rows.Clear();
                // The paste overloads are used. The true argument picks the AddNew branch under
                // OA_TaskMenuID.
                if (DetectCodeAndParent(Row, true, PasteObject, OA_TaskMenuID))
                    if (fillPropertiesFromImportRow(PastedDataTable, Row, PasteObject, OA_TaskMenuID))
                        if(PasteObject.Update())
                        {
                            // Runs after each saved row, so pasting n rows reloads the grid up to
                            // n times.
                            this.dataTreeGridView1.RefreshGrid();
                        }
            }

            this.dataTreeGridView1.SetCurrentCell(SelectedColIndex, tmpRowCount);
            MyORIS_Interface.ProgressFinish();
            // The last row's errors are merged in too. The collected list then replaces
            // ActiveDatabase's list, so the one ShowErrorMessage call shows errors from every row.
            PasteErrors.Merge(this.ActiveDatabase.ErrorDataTable);
            this.ActiveDatabase.ErrorDataTable.Rows.Clear();
            this.ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, this.ActiveDatabase);
        }

        /// <summary>
        /// Paste variant of the field copy. The ID cell is still required and values pass through
        /// GetStringValue and GetIntValue. Macro type is copied, and GUID is not read.
        /// </summary>
        private Boolean fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, TaskMenu PasteObject, string OA_TaskMenuID)
        {
            // The ID value is only checked. It is never copied to PasteObject.
            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                this.ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Menu text"))
            {
                PasteObject.MenuText = MyORIS_Tools.GetStringValue(row["Menu text"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "DLL"))
            {
                PasteObject.DLL = MyORIS_Tools.GetStringValue(row["DLL"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Form name"))
            {
                PasteObject.FormName = MyORIS_Tools.GetStringValue(row["Form name"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Macro"))
            {
                PasteObject.Macro = MyORIS_Tools.GetStringValue(row["Macro"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Macro type"))
            {
                // The text is parsed with GetIntValue into MacroType. The import path has no such
                // step.
                PasteObject.MacroType = MyORIS_Tools.GetIntValue(row["Macro type"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "View name"))
            {
                PasteObject.View = MyORIS_Tools.GetStringValue(row["View name"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "View update macro"))
            {
                PasteObject.ViewUpdateMacro = MyORIS_Tools.GetStringValue(row["View update macro"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Image"))
            {
                // DBNull clears the image. Any other value is cast to byte[].
                if (row["Image"] != System.DBNull.Value)
                    PasteObject.Image =(byte[])row["Image"];
                else
                    PasteObject.Image = null;
            }
            // ListPasteData cleared the error list before this row, so only this row's errors
            // count here.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Paste variant. It inserts under a parent given by ID rather than by GUID; ListPasteData
        /// always calls it in insert mode.
        /// </summary>
        private Boolean DetectCodeAndParent(DataRow row, Boolean InsertImportedRecords, TaskMenu ImportObject, string OA_TaskMenuID)
        {
            if (InsertImportedRecords)
            {
                // The parent is the ID of the row that was current when the paste started.
                if (!ImportObject.AddNew(MyORIS_Tools.GetIntValue( OA_TaskMenuID), this.ActiveDatabase))
                    return false;
            }
            else
            {
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase))
                    return false;
            }

            return true;
        }
        #endregion
        /// <summary>
        /// Releases the table, the helper objects and the grid after closing. A forced collection
        /// runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormTaskMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();

            MyTaskMenu.Dispose();
            // Disposed after FormClosing has already saved its style.
            this.dataTreeGridView1.Dispose();
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }

        

        #region Code generated by the Windows Form Designer

        /// <summary>
        /// Container for designer components. Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The tree grid that every handler works through. Its events are wired in
        /// InitializeComponent.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Hidden in the designer. Its Edit and Tools items use MergeAction.Replace.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        /// <summary>
        /// Passed to SetDataSourse together with toolStripTools and toolStripMiscellaneous.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem collapsAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        /// <summary>
        /// The three tool strips start hidden and have AutoSize off. Init shows and places them
        /// outside MDI child mode.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator51;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveUp;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveDown;

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose. base.Dispose then
            // releases the form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer code. The Add child shortcut flags combine to Control+Insert: Space 0x20 | Back
        /// 0x08 | MButton 0x04 | LButton 0x01 = 0x2D, which is Keys.Insert. This matches the button
        /// text "Ctrl+Ins".
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormTaskMenu));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.collapsAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator51 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(398, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 24);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(324, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 15;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::MelroRo.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new System.EventHandler(this.addRecordToolStripMenuItem_Click);
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = global::MelroRo.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.LButton;
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            this.addChildToolStripMenuItem.Click += new System.EventHandler(this.addChildToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::MelroRo.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);            
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Enabled = false;
            this.moveUpToolStripMenuItem.Image = global::MelroRo.Properties.Resources.MoveUp;
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.moveUpToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.moveUpToolStripMenuItem.Text = "Move up";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Enabled = false;
            this.moveDownToolStripMenuItem.Image = global::MelroRo.Properties.Resources.MoveDown;
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.moveDownToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.moveDownToolStripMenuItem.Text = "Move down";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.toolStripSeparator3,
            this.collapsAllToolStripMenuItem,
            this.expandAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator51,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::MelroRo.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::MelroRo.Properties.Resources.FilterMarked;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new System.EventHandler(this.recordLogToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(167, 6);
            // 
            // collapsAllToolStripMenuItem
            // 
            this.collapsAllToolStripMenuItem.Image = global::MelroRo.Properties.Resources.CollapsAll;
            this.collapsAllToolStripMenuItem.Name = "collapsAllToolStripMenuItem";
            this.collapsAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.collapsAllToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.collapsAllToolStripMenuItem.Text = "Collaps all";
            this.collapsAllToolStripMenuItem.Click += new System.EventHandler(this.collapsAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Image = global::MelroRo.Properties.Resources.ExpandAll;
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.expandAllToolStripMenuItem.Text = "Expand all";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::MelroRo.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator51
            // 
            this.toolStripSeparator51.Name = "toolStripSeparator51";
            this.toolStripSeparator51.Size = new System.Drawing.Size(167, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::MelroRo.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::MelroRo.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.AutoSize = false;
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonMoveUp,
            this.toolStripButtonMoveDown});
            this.toolStripAction.Location = new System.Drawing.Point(3, 2);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(226, 25);
            this.toolStripAction.TabIndex = 16;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::MelroRo.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddNewRecord.Click += new System.EventHandler(this.toolStripButtonAddNewRecord_Click);
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = global::MelroRo.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            this.toolStripButtonAddChild.Click += new System.EventHandler(this.toolStripButtonAddChild_Click);
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::MelroRo.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = global::MelroRo.Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = global::MelroRo.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = global::MelroRo.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
            // 
            // toolStripButtonMoveUp
            // 
            this.toolStripButtonMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveUp.Enabled = false;
            this.toolStripButtonMoveUp.Image = global::MelroRo.Properties.Resources.MoveUp;
            this.toolStripButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveUp.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonMoveUp.Name = "toolStripButtonMoveUp";
            this.toolStripButtonMoveUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMoveUp.Text = "Move up - Ctrl+U";
            this.toolStripButtonMoveUp.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButtonMoveDown
            // 
            this.toolStripButtonMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveDown.Enabled = false;
            this.toolStripButtonMoveDown.Image = global::MelroRo.Properties.Resources.MoveDown;
            this.toolStripButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonMoveDown.Name = "toolStripButtonMoveDown";
            this.toolStripButtonMoveDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMoveDown.Text = "Move down - Ctrl+D";
            this.toolStripButtonMoveDown.Click += new System.EventHandler(this.toolStripButtonMoveDown_Click);
            // 
            // toolStripTools
            // 
            this.toolStripTools.AutoSize = false;
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonSort,
            this.toolStripButtonFilter,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(128, 2);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(347, 25);
            this.toolStripTools.TabIndex = 17;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::MelroRo.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new System.EventHandler(this.toolStripButtonPrint_ButtonClick);
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = global::MelroRo.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::MelroRo.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = global::MelroRo.Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::MelroRo.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = global::MelroRo.Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = global::MelroRo.Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = global::MelroRo.Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new System.EventHandler(this.toolStripButtonRecordLog_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = global::MelroRo.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = global::MelroRo.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            this.toolStripButtonDrillDown.ButtonClick += new System.EventHandler(this.toolStripButtonDrillDown_ButtonClick);
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = global::MelroRo.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(3, 2);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(478, 384);
            this.dataTreeGridView1.TabIndex = 8;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.AfterMoveRow += new VELVETRO.AfterMoveRowEventHandler(this.dataTreeGridView1_AfterMoveRow);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(415, 2);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 18;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // FormTaskMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 414);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormTaskMenu";
            this.Text = "Tasks";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTaskMenu_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTaskMenu_FormClosed);
            this.Load += new System.EventHandler(this.FormTaskMenu_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMacros_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
