/*
 * Lists gender records in a DataTreeGridView and lets the user add, edit, delete, copy, paste,
 * import and choose them. The constructors store the database and its connection, then Init sets
 * the layout by show mode, restores or applies the filter and sort, loads rows through
 * MyGender.ListFillData into DataTable and binds that table to the grid. Grid events send inserts
 * and updates to CallFormUpdate, deletes to MyGender.Delete, and imported or pasted rows through
 * DetectCodeAndParent and fillPropertiesFromImportRow. Filter, FilterXML and SORT_String are
 * shared state: grid events overwrite them, RefreshGrid reads Filter, and FormGender_FormClosing
 * saves them and raises GetGenderID with the chosen IDs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    /// <summary>
    /// Gender
    /// </summary>
    public partial class FormGender : Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormGender_FormClosing on every close, with SelectedIDs and OKClicked.
        /// Callers therefore hear about Close and Escape too, and see OKClicked false in those
        /// cases.
        /// </summary>
        public event GetGenderIDEventHandler GetGenderID;

        /// <summary>
        /// Raises the GetGenderID event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnGetGenderID(GetGenderIDEventArgs e)
        {
            // With no handler attached nothing is raised, and the selection is simply dropped when
            // the form closes.
            if (GetGenderID != null)
                GetGenderID(this, e);
        }

        // ---------------- DEFINE CONSTANTS ----------------

        #region Constants, Variables, DataTables

        string TaskMenuGUID = "293270B1-B56E-47EF-955F-CAADF6192051";
        /// <summary>
        /// Helper used for settings, translation, error display, grid search and row
        /// synchronisation. FormGender_FormClosed disposes it.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Converts grid cell text to ints and ID lists. GetIntValue parses the IDs read from grid
        /// rows.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Business object behind the list. It supplies IDFieldName and ViewName and does the fill,
        /// refresh, delete and single-row sync. Import, paste and copy each create their own Gender
        /// instance instead of using this one.
        /// </summary>
        private Gender MyGender = new Gender();
        /// <summary>
        /// Set by TranslateMDIForm. dataTreeGridView1_BeforeStartDelete reads its BaseName when a
        /// delete fails, so Init must have run first.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Part of the settings key, Name + "/" + DBName, so each database keeps its own saved
        /// filter and sort.
        /// </summary>
        private string DBName;

        /// <summary>
        /// Passed to every data call and also used as the error sink. ErrorAdd, ErrorsCount and
        /// ErrorDataTable collect errors, and ShowErrorMessage displays them later.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Decides which of the two connection fields the constructors fill. The other one stays
        /// null.
        /// </summary>
        private bool isDBCompactEdition;
        /// <summary>
        /// Host interface used for settings, translation and the progress bar (ProgressStart,
        /// Progress, ProgressFinish).
        /// </summary>
        private DORVOTRO_Interface MyORIS_Interface;

        // Set up connection
        private SqlConnection DBConnection;
        /// <summary>
        /// Filled only when isDBCompactEdition is true; DBConnection is filled otherwise.
        /// </summary>
        private SqlCeConnection DBCeConnection;

        /// <summary>
        /// After Choose this holds the ID of the last selected row. When several rows are chosen,
        /// SelectedIDs keeps all of them and this keeps only the last.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Becomes true only in buttonOK_Click, once at least one row is selected. It travels with
        /// SelectedIDs to GetGenderID when the form closes.
        /// </summary>
        private bool OKClicked = false;

        /// <summary>
        /// Comma list of importable columns. The grid uses it for import, ListImportData
        /// back-translates it, and it is passed to the import result form.
        /// </summary>
        private string ColumnNamesForImport = "OA_GenderID,Code,Name";

        /// <summary>
        /// Table bound to the grid. RefreshGrid nulls it and lets ListRefresh refill it, and the
        /// grid events then hand the new table back through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// MDIChildForm means a docked list: Choose and Close are hidden, Escape and Enter are
        /// ignored, and the per-database settings key is used. Any other mode behaves as a picker
        /// dialog with tool strips.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// When false in picker mode, Choose and Close are hidden, the grid grows into their space
        /// and Enter no longer chooses.
        /// </summary>
        private bool ShowChooseButton = true;
        /// <summary>
        /// Comma-separated IDs. On entry these are the rows Load preselects; after Choose they are
        /// the chosen rows, e.g. "3,7".
        /// </summary>
        public string SelectedIDs = "";

        #endregion		// Constants

        #region CONSTRUCTORS
        // -------------------------------------------------------------------------------
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        public FormGender(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // Read first because it decides which connection is taken just below.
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

            // Must run before Init, which works on the controls created here.
            InitializeComponent();
            // Errors in Init are recorded rather than thrown, so the form still opens.
            // FormGender_Load shows them because ErrorsCount is then above zero.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // The code -1 and the form name as source mark where the error came from in the
                // error list.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",ErrorTypeENUM.ErrorType_Error,this.Name,this.Name,"",  "", 0);
            }
        }

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        public FormGender(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // Same setup as the three-argument constructor, plus a preset selection, filter, sort
            // and the Choose option. A call with exactly three arguments binds to the other
            // constructor, because C# prefers the overload that needs no default arguments.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // pFilter_String is treated as filter XML. In picker mode Init copies it into
            // FilterXML and turns it into WHERE text; in MDIChildForm mode Init replaces it with
            // the saved setting.
            Filter = pFilter_String;
            // If this stays empty, Init loads the saved selection sort in picker mode.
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

            // Nothing before this line sets Owner, so at construction time the form normally gets
            // ShowInTaskbar true. Setting an Owner later does not change that value.
            if (Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        #endregion	// Constructor

        #region Languages
        // ---------------- LANGUAGES ----------------

        private string FilterXML="";
        /// <summary>
        /// Sort text passed to the grid and to the ListFillData call in CopyToClipboard.
        /// AfterConstructSort updates it and FormGender_FormClosing saves it.
        /// </summary>
        private string SORT_String="";
        /// <summary>
        /// WHERE text derived from FilterXML. The initial load and RefreshGrid both use it.
        /// </summary>
        private string Filter="";

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Prepares the form and loads the data
        /// </summary>
        private void Init()
        {
            // As an MDI child, the grid alone fills the form.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Clears the designer's 500x450 minimum so the child can be sized freely inside
                // its parent.
                this.MinimumSize = new Size(0, 0);
                //Hide buttons
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;

            }
            else
            {
                // Application-wide wait cursor, because the dialog is not shown yet. DoEvents lets
                // the cursor appear before loading begins.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                // The designer hides all three tool strips. Picker mode shows them, fixes their
                // size, places them left to right by width and puts the grid just below the action
                // strip.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    // With no buttons the grid reaches down over their row. With the designer
                    // sizes (action strip at Y 0 and height 25, buttonOK at Y 390 and height 24)
                    // this gives 390 - 0 - 25 + 24 - 2 = 387 pixels.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {

                    // With buttons the grid stops 2 pixels above them: 390 - 0 - 25 - 2 = 363
                    // pixels with the designer sizes.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }


            }

            // Turns on each grid feature through the grid's own switches. The designer creates the
            // matching menu items and tool buttons disabled; the strips and the Tools menu go to
            // the grid in SetDataSourse below.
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

            //---LOAD FORM---
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                //Take FilterXML,SORT_String from the user settings
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                // Both settings use the key Name + "/" + DBName, the same key
                // FormGender_FormClosing writes in MDI mode. Filter becomes the WHERE text built
                // from the saved XML.
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                //Use the filter String for filling DataTable
                FilterXML = Filter;
                // In picker mode the constructor's filter string is converted the same way. The
                // fallback sort key is Name + "/Selection" + DBName, with no slash before the
                // database name, and closing writes that same key.
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                //if SORT_String was not set in constructor it will be get from User Setting
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name +"/Selection"+ DBName, "", MyORIS_Interface, true);

            }



            //---GET DATA---
            if (!MyGender.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                // A failed load only shows the errors. The grid is still bound below to whatever
                // the table holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Set before SetDataSourse so the grid knows the importable columns.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            // The namespace tells the grid where to look up translations for column captions.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the table and hands over the tool strips, the Tools menu and TaskMenuGUID.
            // FilterXML and SORT_String set the grid's starting filter and sort.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyGender.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            //-TRANSLATE -FORM- AND -FORM-CONTROLS-
            TranslateMDIForm();
            // Restores the same kind of cursor that was set at the start of Init for this mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Show Error Messages if any
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads DataTable with the current Filter. AfterConstructFilter and BeforeRefreshGrid
        /// call it and then pass DataTable back to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            // The old rows are released before the reload; ListRefresh gets the reference by ref
            // and sets it.
            DataTable = null;

            //Force GC to release Memory
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                // A full collection runs only when EnableLaunchGCC is the string "1".
                GC.Collect();
            }

            // Only Filter is passed, so a filter built since loading is applied. Errors land in
            // ActiveDatabase and are shown on the next line.
            MyGender.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }


        // ---------------- LANGUAGES ----------------
        /// <summary>
        /// Translate form in the current language
        /// </summary>

        public void TranslateMDIForm()
        {

            // Keeps the returned resource manager in LocRM. The delete handler's error message
            // reads its BaseName later.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }
        #endregion	// Languages



        #region Form Event handlers
        // ---------------- FORM EVENT HANDLERS ----------------

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Form Load event
        /// </summary>
        private void FormGender_Load(object sender, EventArgs e)
        {
            // Applies the options stored under this form's name. FormGender_FormClosing saves them
            // back with SaveFormOptionsInToUI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows errors recorded after Init's own ShowErrorMessage call, such as the ones added
            // in the constructor's catch.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Focuses the inner grid so the keyboard works on it right away.
            dataTreeGridView1.treeGridView1.Select();
            // Preselects the rows whose IDFieldName values appear in SelectedIDs.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyGender.IDFieldName);
        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Form Closing event
        /// </summary>
        private void FormGender_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Save Sort and Filter String
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode saves both the filter XML and the sort under the per-database key that
                // Init reads back. Picker mode saves only the sort.
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);

            // Saves the grid's layout style before the form and grid go away.
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Raised last, after settings are saved. OKClicked tells handlers whether SelectedIDs
            // came from Choose or is still the preset list.
            OnGetGenderID(new GetGenderIDEventArgs(SelectedIDs, OKClicked));
        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// AfterConstructFilter event
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            // The grid supplies new filter XML. The form rebuilds the WHERE text, reloads, and
            // returns the fresh table through e.pDatatable so the grid shows the filtered rows.
            Cursor.Current = Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// BeforeInsert event
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            // Cancels the grid's own insert so the record is entered in FormGenderUpdate instead,
            // with action 0 meaning a new record.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// BeforeRefreshGrid event
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            // Same reload as after a filter change, but with the current Filter unchanged.
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// BeforeStartDelete event
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // Runs once per row being deleted. The progress bar starts only on the row flagged
            // IsProgressStart and is sized to RowsForDelete.Length.
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // Deletes by the ID in the source row at e.RowIndex. The ID text must parse as an int,
            // or Int32.Parse throws.
            if (!MyGender.Delete(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyGender.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.LocRM.BaseName, true);
            }
            // Advances the progress bar. dataTreeGridView1_AfterEndDelete closes it after the last
            // row.
            MyORIS_Interface.Progress(-1);
        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// BeforeUpdate event
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Cancels the grid's own edit so the record is edited in FormGenderUpdate with action
            // 1.
            e.Cancel = true;
            CallFormUpdate(1, false);
        }
        #endregion

        #region Actions
        // ---------------- FORM ACTIONS ----------------

        /// <summary>
        /// Action - Choose the selected records and exit the form
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //Multi Gender ID select.
            SelectedIDs = "";
            // Collects the IDs of all selected rows into a comma list, in the order the grid
            // returns them. For example, rows with IDs 3 and 7 give "3,7", and SelectedID ends as
            // 7.
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null && RowIndexes.Length > 0)                
            {
                for (int i = 0; i < RowIndexes.Length; i++)
                {
                    // The comma goes only between entries, never before the first one.
                    if (SelectedIDs != "")
                        SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyGender.IDFieldName];

                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyGender.IDFieldName].ToString());
                }
            }

            // With nothing selected, the grid shows its required alert and the form stays open
            // with SelectedIDs empty.
            if (RowIndexes == null || RowIndexes.Length==0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close, so FormGender_FormClosing passes true through GetGenderID.
            OKClicked = true;
            //Close
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Action - Exit the form
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            //Close
            this.Close();
        }
        #endregion

        #region Forms Events

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Call FormUpdate
        /// pUpdateAction/0-insert 1-update 2-delete
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            // Action 2 does nothing here; deletes go through dataTreeGridView1_BeforeStartDelete.
            if (pUpdateAction == 2)
                return;

            // The column is remembered so the cursor can return to it after the dialog.
            int SelectedColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int SelectedRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ActionID = 0;
            if (pUpdateAction > 0)
            {
                // An update reads the ID from the current row of the source table. An insert keeps
                // ActionID 0, so the update form creates a new record.
                ActionID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyGender.IDFieldName].ToString());
            }

            FormGenderUpdate FormGenderUpdate = new FormGenderUpdate(pUpdateAction, ActionID, ActiveDatabase, MyORIS_Interface);
            //Show Form
            if (FormGenderUpdate.ShowDialog() == DialogResult.OK)
            {
                // The dialog's ID is the saved record's ID, which is new for inserts.
                ActionID = FormGenderUpdate.ID;
                if (pUpdateAction == 0) // Add
                {
                    // An insert adds a row holding only the ID. The sync call below fills the
                    // other columns.
                    DataRow newDR = dataTreeGridView1.SourceDataTable.NewRow();
                    newDR[MyGender.IDFieldName] = FormGenderUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newDR);
                }

                // Reloads only this record from ViewName into the grid's table, rather than
                // reloading the whole list.
                MyGender.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyGender.ViewName, MyGender.IDFieldName, ActionID);

                //--------------------------
                //----SELECT CURSOR---------
                SelectedRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyGender.IDFieldName, ActionID.ToString(), 0, false, false);
                // Looks up the row by ID and keeps the earlier column, so the cursor lands on the
                // edited or newly added record.
                dataTreeGridView1.SetCursor(SelectedColumnIndex, SelectedRowIndex);

                dataTreeGridView1.Focus();

            }
        }

        #endregion

        #region Form Constrols Events
        // ---------------- FORM CONSTROLS EVENTS ---------------- 

        /// <summary>
        /// Add New button event handler
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each menu item and its matching tool button call the same grid method, so both paths
            // behave the same way.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Update button event handler
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }


        /// <summary>
        /// Delete button event handler
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Print button event handler
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// Fined button event handler
        /// </summary>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Sort button event handler
        /// </summary>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Filter button event handler
        /// </summary>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Style button event handler
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// Export button event handler
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// Refresh button event handler
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This is the grid's own RefreshGrid, not the form's private method with the same
            // name.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// toolStripButtonAddNewRecord event handler
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// toolStripButtonUpdate event handler
        /// </summary>
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// toolStripButtonDeleteRecord event handler
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// toolStripButtonPrint event handler
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// toolStripButtonFined event handler
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// toolStripButtonSort event handler
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// toolStripButtonFilter event handler
        /// </summary>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// toolStripButtonStyle event handler
        /// </summary>
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// toolStripButtonExport event handler
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// toolStripButtonRefresh event handler
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// RecordLog button event handler
        /// </summary>
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// toolStripButtonRecordLog event handler
        /// </summary>
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// toolStripButtonImport event handler
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // Opens the grid's import dialog with the same arguments as
            // importToolStripMenuItem_Click.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Import button event handler
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// dataTreeGridView1 ImporFormOKClick event handler
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // Runs after the user confirms the grid's import dialog. The steps are: read the file,
            // save each row, reload what was saved, sync it into the grid, then show the per-row
            // results.
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedDataTable = new DataTable();
            ImportData ImportData = new ImportData();
            // A separate Gender instance is reused for every imported row, which leaves MyGender's
            // state untouched.
            Gender ImportObject = new Gender();
            bool ImportResult = true;
            bool ListImportDataResult = true;

            // Reads the file chosen in the grid's import dialog, using the import type the grid
            // recorded, into ImportedDataTable.
            ImportResult = ImportData.ImportDataTable(MyORIS_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);

            if (ImportResult)
            {
                // Runs only when the file was read. Otherwise ListImportDataResult stays true and
                // the first branch below reports the file error.
                ListImportDataResult = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;

            if (!ImportResult)
            {
                // File read errors come from ImportData.ErrorDescription, not from the database
                // error list, so this explicit overload is used.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", ImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else
            {
                if (!ListImportDataResult)
                {
                    // Reports validation failures, such as a missing column, that
                    // CheckImportDataTableColumns wrote to ActiveDatabase.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                else
                {
                    DataTable ImportSucceeded = new DataTable();
                    // Reloads the imported records with an IN list of IDs that ConcatenateIDs
                    // builds from ImportedDataTable, using the OA_ImportSucceeded column that
                    // ListImportData filled.
                    ImportSucceeded = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded","0", ",") + ")", "", 0);

                    // The result form opens only when the reloaded records were merged into the
                    // grid.
                    if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportSucceeded, ref dataTreeGridView1, ImportObject.IDFieldName))
                    {
                        // Non-modal form listing each imported row with its tracking columns,
                        // owned by the parent form.
                        FormFormImportResult ImportResultForm = new FormFormImportResult(ImportedDataTable, MyORIS_Interface, dataTreeGridView1, MyGender.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                        ImportResultForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                        ImportResultForm.Show();

                        //Select Imported records in the TreeGrid Control
                        try
                        {
                            // Puts the cursor on the first reloaded record. The empty catch covers
                            // the case where ImportSucceeded has no rows and Rows[0] throws.
                            dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ImportSucceeded.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                        }
                        catch
                        { }
                    }
                }
            }
        }

        #region Import

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Import
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, Gender ImportObject)
        {
            //Auto Translate import
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

            // A missing ID or Name column stops the whole import before any row is saved.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            int ImportedDataTableRowsCount = ImportedDataTable.Rows.Count;

            // An import file with no rows counts as success, and nothing is saved.
            if (ImportedDataTableRowsCount == 0)
            {
                return true;
            }

            // The progress bar is sized to the row count and advanced once per row in the loop.
            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool ImportRowResult = true;
            int q = 0;

            //Add Import Tracking columns
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            // The tracking columns let the result form show each row's outcome. They are added
            // after the column check, so a rejected table is left unchanged.
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow aRow in ImportedDataTable.Rows)
            {
                // Defaults to false, so every path that fails the row leaves it false.
                aRow["OA_ImportSucceeded"] = false;//set default value for ImportSucceeded column

                //Progress
                MyORIS_Interface.Progress(q);
                q++;

                // Detect Code and Parent !!!
                if (DetectCodeAndParent(aRow, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, aRow, ImportObject))
                {
                    // Update saves the object filled from the row. On success the new or existing
                    // ID is written back into the row, where the IN list later finds it.
                    if (ImportObject.Update())
                    {
                        aRow[ImportObject.IDFieldName] = ImportObject.ID;
                        aRow["OA_ImportSucceeded"] = true;
                    }
                    else
                    {
                        //update ImportResultDataTable
                        int N_row = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        // Only the last error in the list is copied into the row. The list is then
                        // cleared so the next row starts empty, because
                        // fillPropertiesFromImportRow fails whenever ErrorsCount is above zero.
                        if (N_row > -1)
                        {
                            aRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(N_row);
                            aRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(N_row);
                            aRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(N_row);
                        }
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                else
                {
                    //update ImportResultDataTable

                    int N_row = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    // Same error capture for a row that failed before saving, in either AddNew/Get
                    // or the field checks.
                    if (N_row > -1)
                    {
                        aRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(N_row);
                        aRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(N_row);
                        aRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(N_row);
                    }
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                    continue;
                }//else
            }//foreach

            MyORIS_Interface.ProgressFinish();

            // Nothing in the loop sets ImportRowResult to false, so failed rows still return true.
            // They are reported through the tracking columns instead.
            return ImportRowResult;

        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// DetectCodeAndParent
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Gender ImportObject)
        {
            // In insert mode AddNew prepares a blank record. In update mode the existing record is
            // loaded by the row's ID, and a failed load fails the row.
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

        // -------------------------------------------------------------------------------
        /// <summary>
        /// CheckImportDataSetColumns
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, Gender ImportObject)
        {

            // The ID column is required in both modes; fillPropertiesFromImportRow also rejects
            // empty ID values.
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                //Write error
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            // Name is the only data column required. Code is optional and applied only when
            // present.
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                //Write error
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }


            return true;

        }
        #endregion


        #endregion

        #region Key Down
        // -------------------------------------------------------------------------------
        /// <summary>
        /// Key Down event
        /// </summary>
        private void FormGender_KeyDown(object sender, KeyEventArgs e)
        {
            // An MDI child leaves Escape and Enter to its parent.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes the form only when DetectFocusOnFormControll returns true.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    this.Close();
            }
            if (e.KeyCode == Keys.Return)
            {
                // Enter chooses only when Choose is offered, through the same path as the button.
                if (ShowChooseButton)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                        buttonOK_Click(null, null);
                }
            }
        }

        #endregion

        #region Tool Strip Events

        /// <summary>
        /// DataTreeGrid AfterConstructSort event handler.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Keeps the latest sort so closing saves it and copying uses it.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// DataTreeGrid AfterSetStyle event handler
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved right away; closing saves the style again.
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
        }

        /// <summary>
        /// FormOptions button event handler
        /// </summary>
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The F12 menu item and the tool button both open the grid's options form.
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// toolStripButtonFormOptions event handler
        /// </summary>
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        #endregion

        #region AdditionalButtonReturnsValue
        /// <summary>
        /// Parameterless delegate used to run the grid updates on the grid's thread through Invoke.
        /// </summary>
        delegate void Delegate_dataTreeGridView1_AdditionalButtonReturnsValue();
        /// <summary>
        /// Synchronizes the grid with the records returned by an additional button
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            #region AdditionalButtonReturnsValue
            // The value "-1" asks for a full refresh instead of syncing particular IDs. The
            // refresh is marshalled through Invoke when InvokeRequired is true.
            if (e.ReturnValue.Trim() == "-1")
            {
                //Synchronize gridView
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new Delegate_dataTreeGridView1_AdditionalButtonReturnsValue(delegate()
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                return;
            }

            #region DataTable Definition

            //Only numeric IDs are accepted in the selection
            foreach (string ReturnValueItem in e.ReturnValue.Split(','))
            {
                int ParsedID;
                // Every comma item must parse as an int. For example, "4, 9" passes and "4,x"
                // returns with no change, so ReturnValue can go into the IN clause below as it is.
                if (!int.TryParse(ReturnValueItem.Trim(), out ParsedID))
                    return;
            }

            Gender ForSyncronization = new Gender();
            DataTable TMPDataTable = new DataTable();
            // Fetches only the returned records into a temporary table.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            // ShowErrorMessage returns true when errors were shown, and the grid is then left
            // unchanged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))//if(Error)
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }
            #endregion

            //Synchronize gridView
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new Delegate_dataTreeGridView1_AdditionalButtonReturnsValue(delegate()
                {
                    // Copies each returned record from TMPDataTable into the grid's source table
                    // by ID, then repaints the grid.
                    DataTable TMPtreeGridDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        //Syschronize Grid records
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPtreeGridDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));

            #endregion
        }

        #endregion

        #region Copy, Paste, Cut data

        /// <summary>
        /// toolStripButtonDrillDown event handler
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the drill-down button only opens its drop-down.
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // The tool button, the menu item and the grid's BeforeCopy event all go through
            // CopyToClipboard.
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

        //EDIT METHODS

        #region Make Copy
        private void CopyToClipboard()
        {
            //set DataTable from selected rows
            DataTable SelectedRowsDataTable = new DataTable();
            // The grid's selected rows may not carry every field, so they are used only for their
            // IDs.
            SelectedRowsDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            //Prepere Data
            Gender CopyObject = new Gender();
            string SelectByArgument = Filter;
            // Builds an IN list of the selected IDs and then refetches those records with all
            // fields, so a later paste has full data.
            SelectByArgument = CopyObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SelectedRowsDataTable, CopyObject.IDFieldName, true) + ")";

            DataTable CopyDataTable = new DataTable();
            //get data from server with all fields included


            if (!CopyObject.ListFillData(ActiveDatabase, ref CopyDataTable, 0, SelectByArgument, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            // Stores a copy of the table inside a DataSet under the "System.Data.DataSet" format,
            // the format PasteFromClipboard looks for.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", new DataSet() { Tables = { CopyDataTable.Copy() } }));
        }

        #endregion

        #region Paste and Insert
        // -------------------------------------------------------------------------------
        /// <summary>
        /// Paste and Insert
        /// </summary>
        private void PasteFromClipboard()
        {
            DataTable ResultDataTable = new DataTable();

            //get Data table from buffer
            IDataObject clipboardData1 = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ds;

            // Clipboard content without the DataSet format, such as plain text, makes paste do
            // nothing. A null GetDataObject result is replaced by an empty DataObject.
            if (clipboardData1.GetDataPresent("System.Data.DataSet"))
            {
                ds = (DataSet)clipboardData1.GetData("System.Data.DataSet");
                // Only the first table of the DataSet is pasted.
                ResultDataTable = ds.Tables[0];
            }
            else
            {
                return;
            }
            ListPasteData(ActiveDatabase, ResultDataTable);
        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// ListPasteData
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {

            int PastedDataTableRowsCount = PastedDataTable.Rows.Count;

            // Pasting an empty table does nothing; no progress bar appears and no message is
            // shown.
            if (PastedDataTableRowsCount == 0)
            {
                return;
            }

            // The progress label reuses the "Import" text.
            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
            int q = 0;

            // One Gender instance is reused for every pasted row; each row gets a fresh AddNew.
            Gender PasteObject = new Gender();
            //save current position
            int SelectedRowIndex = dataTreeGridView1.CurrentColumnIndex;
            int SelectedColumnIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // PasteErrors copies ErrorDataTable's schema and gathers errors across rows, because
            // the live list is cleared before each row.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            foreach (DataRow aRow in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(q);
                q++;
                // Earlier errors are moved aside and the list is cleared, so the checks for each
                // row see only that row's errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // Pasted rows always become new records, with insert mode forced to true. The
                // copied ID only has to be present for the field check; Code and Name are taken
                // from the row.
                if (DetectCodeAndParent(aRow, true, PasteObject) && fillPropertiesFromImportRow(PastedDataTable, aRow, PasteObject))
                {
                    if (PasteObject.Update())
                    {
                        // Adds an ID-only row, then fills the rest from the view, the same way an
                        // insert does in CallFormUpdate.
                        DataRow newDR = dataTreeGridView1.SourceDataTable.NewRow();
                        newDR[PasteObject.IDFieldName] = PasteObject.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(newDR);

                        //Syschronize Grid records
                        PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                    }
                }
            }


            dataTreeGridView1.RefreshStatistics();//Refresh rows; 
            dataTreeGridView1.SetCurrentCell(SelectedRowIndex, SelectedColumnIndex);
            MyORIS_Interface.ProgressFinish();
            // Collects the last row's errors, then puts all gathered errors back into
            // ActiveDatabase.ErrorDataTable so a single message shows them all.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);

        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Fills the object properties from an imported or pasted row
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, Gender ImportObject)
        {
            //Check Values
            //FromID
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The row number is one-based, so a failure on the third row reports 3.
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }


            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Code"))
            {
                // Code is set only when the column exists; GetIntValue turns its text into an int.
                ImportObject.Code = MyORIS_Tools.GetIntValue(row["Code"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
            {
                // Name is trimmed, so " Male " is stored as "Male".
                ImportObject.Name = row["Name"].ToString().Trim();
            }

            // Any error in the list fails the row, including errors that AddNew or Get added
            // earlier for it. This is why both callers clear the list for each row.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }


            return true;
        }

        #endregion

        #endregion

        // -------------------------------------------------------------------------------
        /// <summary>
        /// BeforeCopy event
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            // The grid's copy event takes the same path as the copy button.
            CopyToClipboard();
        }

        // -------------------------------------------------------------------------------
        /// <summary>
        /// BeforePaste event
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            // The grid's paste event takes the same path as the paste button.
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Closes the progress bar that dataTreeGridView1_BeforeStartDelete started.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            //Close MessageCaption
            MyORIS_Interface.ProgressFinish();
        }

        private void FormGender_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Dispose other objects
            MyVELVETRO_Tools.Dispose();
            // Releases the helpers and the business object when the form closes.
            MyORIS_Tools.Dispose();
            MyGender.Dispose();
            // Disposes the grid explicitly after the helpers.
            dataTreeGridView1.Dispose();

            //release memory
            DataTable = null;

            //Force GC to release Memory
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                // As in RefreshGrid, a full collection runs only when EnableLaunchGCC is "1".
                GC.Collect();
            }
        }


    }//Form Class
}//Namespace Class
