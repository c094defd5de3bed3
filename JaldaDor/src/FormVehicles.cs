/*
 * Shows the vehicle records in a DataTreeGridView, either as an embedded search view
 * (MDIChildForm) or as a dialog for choosing one or more vehicles. The constructor runs
 * InitializeComponent and then Init, which lays out the controls for the mode, restores the saved
 * filter and sort, loads the list through Vehicles.ListFillData and binds it to the grid. The
 * grid's events drive the work: inserts and edits go to FormVehiclesUpdate, deletes go to
 * Vehicles.Delete, and import and paste rows pass through DetectCodeAndParent and
 * fillPropertiesFromImportRow. Filter, FilterXML, SORT_String and the error table in
 * ActiveDatabase are state shared by these paths. On close, FormClosing saves the settings and
 * raises GetVehiclesID, and FormClosed then disposes the helpers.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Globalization;
using JaldaDor.Properties;

using GalmeBex;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{

    #region Derived class (FormVehicles)

    /// <summary>
    /// FormVehicles
    /// </summary>
    public class FormVehicles : System.Windows.Forms.Form, TranslateMDI
    {
        #region Private fields

        /// <summary>
        /// Handed unchanged to the grid's SetDataSourse together with the toolbars and the Tools
        /// menu. Nothing else in this form reads it.
        /// </summary>
        private string TaskMenuGUID = "22517632-CF86-4B3F-9D88-CEF4EE29D28A";
        /// <summary>
        /// Filter in the grid's XML form. This is the value saved under CurrentFilter on close and
        /// given to the grid, while Filter holds the WHERE clause derived from it.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text given to the grid at binding and used to order copied records.
        /// AfterConstructSort updates it, and FormClosing saves it.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE clause used by ListFillData and ListRefresh. In selection mode it holds the
        /// caller's filter XML only until Init converts it.
        /// </summary>
        private string Filter = "";
		/// <summary>
		/// These names must match the field names read in fillPropertiesFromImportRow and the ID
		/// field. The same list goes to the grid, the back-translation of imported headers and the
		/// import result form.
		/// </summary>
		private string ColumnNamesForImport = "OA_VehiclesID,Number,Mark,Trailer,Comment";

        /// <summary>
        /// Helper objects used throughout the form. FormClosed disposes all three, so none of them
        /// may be used after the form has closed.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Supplies IDFieldName and ViewName and does the main list load, the refresh and the
        /// deletes. Import, copy, paste and sync each create their own Vehicles instance instead of
        /// this one.
        /// </summary>
        private OA_BusinessObject.Vehicles MyVehicles = new Vehicles();

        /// <summary>
        /// The table bound to the grid at Init. RefreshGrid replaces it, and FormClosed sets it to
        /// null. The rows the grid currently shows are read through
        /// dataTreeGridView1.SourceDataTable instead.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Backing delegate for the GetVehiclesID event. It is null while nothing is subscribed,
        /// which OnGetVehiclesID checks before invoking it.
        /// </summary>
        private GetVehiclesIDEventHandler MyGetVehiclesIDEventHandler;

        /// <summary>
        /// Part of every settings key, so each database keeps its own saved filter and sort.
        /// </summary>
        private string DBName;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private ResourceManager LocRM;

        /// <summary>
        /// Decides which connection the constructors copy from ActiveDatabase. Only one of
        /// DBCeConnection and DBConnection is assigned per instance; the other stays null.
        /// </summary>
        private bool isDBCompactEdition;

        private DORVOTRO_Interface MyORIS_Interface;

        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        /// <summary>
        /// When false, Init hides Choose and Close and lets the grid take their space, and
        /// FormVehicles_KeyDown ignores Enter.
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// MDIChildForm selects the embedded search view. Any other value gives the dialog layout
        /// with its three toolbars.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Comma-separated vehicle IDs; on input the rows to preselect, after Choose the chosen
        /// rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Set by buttonOK_Click to the ID of the last selected row. It stays 0 if Choose never
        /// succeeds.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Passed to GetVehiclesID on close; true only after Choose closed the form with a
        /// selection.
        /// </summary>
        private bool OKClicked = false;

        #endregion

        #region Constructors (FormVehicles)

        /// <summary>
        /// This constructor leaves ShowChooseButton false. Outside the search view, Choose and
        /// Close are therefore hidden and Enter does not choose.
        /// </summary>
        public FormVehicles(OAFormShowModeENUM pOAFormShowMode,
            OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // All connection data comes from pActiveDatabase, which must not be null. Its first
            // use is this line, before any control exists.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // A compact-edition database uses the SqlCe connection and any other uses
            // SqlConnection.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;
            this.InitializeComponent();
            try
            {
                // InitializeComponent must run first because Init positions and configures the
                // designer controls. Exceptions are logged to ActiveDatabase instead of thrown, so
                // the form still opens and Load shows them.
                Init();
            }
            catch (Exception ex)
            {
                // The full exception text is logged with number -1 under the form's name.
                // FormVehicles_Load finds it through ErrorsCount and shows it.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);

            }
        }


        /// <summary>
        /// Constructor for picking vehicles. pSelectedIDs is a comma-separated ID list preselected
        /// on Load, and pFilter_String is filter XML (see Init).
        /// </summary>
        public FormVehicles(OAFormShowModeENUM pOAFormShowMode,
            OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
            string pSelectedIDs = "",
            string pFilter_String = "",
            string pSORT_String = "",
            bool pShowChooseButton = true)
        {
            // Same setup as the first constructor, plus the caller's selection, filter, sort and
            // the choice of showing the Choose button.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            // Defaults to true, so a caller that omits it gets Choose, Close and Enter-to-choose.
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
            this.InitializeComponent();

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
                // Logged in the same way as in the first constructor, to be shown on Load.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: layout by mode, the feature switches, then resolving filter
        /// and sort, which must come before the data load and SetDataSourse use them. Translation
        /// and the cursor reset follow, and the collected errors are shown last.
        /// </summary>
        private void Init()
        {
            #region UI settings

            // The search view is embedded: no Choose or Close, and the grid fills the form.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // The embedded view only resets the cursor for the current control and does not
                // switch on the application-wide wait cursor.
                Cursor.Current = Cursors.Default;

                // Lets the embedded form shrink below the designer minimum of 500 by 452.
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // The wait cursor is shown and painted before the data loads; it is switched off
                // near the end of Init.
                Application.UseWaitCursor = true;
                // Processes pending messages so the wait cursor is painted before the blocking
                // load below.
                Application.DoEvents();

                // In the dialog the form can be maximized but not minimized.
                MinimizeBox = false;

                // The designer hides the three toolbars, so only the dialog layout shows them. The
                // embedded view leaves them hidden and still passes them to the grid in
                // SetDataSourse.
                toolStripAction.Visible = true;
                toolStripTools.Visible = true;
                toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = false;
                toolStripTools.AutoSize = false;
                toolStripMiscellaneous.AutoSize = false;

                // The three toolbars have AutoSize off, so their designer widths decide placement.
                // With Action 156 wide and Tools 322 wide, Tools starts at X 156 and Miscellaneous
                // at X 478.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts directly under the action toolbar, at Y 25 with the designer
                // height.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the Choose and Close buttons the grid grows over their row. With
                    // designer sizes (button at Y 389, height 24, toolbar height 25) the height is
                    // 389 - 0 - 25 + 24 - 2 = 386, against 362 when the buttons are shown.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y -
                        toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons shown and designer sizes, the height is 389 - 0 - 25 - 2 =
                    // 362. The grid then runs from Y 25 to Y 387, leaving a 2-pixel gap above the
                    // buttons at Y 389.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y -
                        toolStripAction.Height - 2;                        
                }
            }
                        
            // These feature switches are applied in both modes, after the layout has been set.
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

            #endregion

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
            }

            // The search view restores both filter and sort under "<form name>/<database>". The
            // selection view restores only sort, under "<form name>/Selection<database>" with no
            // slash, and takes its filter from the caller.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // The key is the form name and the database name joined by a slash, so each
                // database has its own saved filter.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);

                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    // Only the WHERE clause goes to the query. FilterXML stays as it is for the
                    // grid and for saving on close.
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                // The sort is saved and restored under the same key as the filter.
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In selection mode the caller's filter string is filter XML, not a WHERE clause.
                // It is kept as FilterXML for the grid and converted for the query.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                
                // A sort passed by the caller wins; the saved selection sort is used only when
                // none was given.
                if (SORT_String == "")
                {
                    // For a form named FormVehicles and a database named Main, the key is
                    // "FormVehicles/SelectionMain". FormClosing must write to exactly the same
                    // key.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // If loading fails the errors are shown, and the grid is still bound to whatever the
            // table holds.
            if (!MyVehicles.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                // This load passes an empty sort where CopyToClipboard passes SORT_String. The
                // sort reaches the grid through SetDataSourse instead.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                   System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // The grid uses this list for its import form. It is the same list ListImportData
            // later uses to turn headers back into field names.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            // The namespace is used as the name for translating captions, and the same value is
            // given to BackTranslateDatatableColumns during import.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid receives FilterXML and the sort so it can show and reapply them. It also
            // gets the toolbars and the Tools menu.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null,
                 MyVehicles.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String,
                toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Must run before any delete, because BeforeStartDelete reads LocRM.BaseName and LocRM
            // is assigned only here.
            TranslateMDIForm();
            

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // Each branch undoes the cursor change made for its mode at the start of Init.
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Reports any errors collected while Init ran.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

        }


        /// <summary>
        /// Rebuilds the list with the current Filter only; no sort is passed to ListRefresh. It is
        /// called by the filter and refresh grid events, which then hand the new table back to the
        /// grid.
        /// </summary>
        private void RefreshGrid()
        {
            // The table is dropped and rebuilt by ListRefresh with the current WHERE clause.
            // Callers hand the new table to the grid through e.pDatatable. EnableLaunchGCC "1"
            // forces a collection so the old table is released at once.
            DataTable = null;

            // EnableLaunchGCC is compared as the string "1". Any other value skips the forced
            // collection.
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
       
            // The field is null when ListRefresh is called, so the table later handed to the grid
            // is whatever ListRefresh assigns through ref.
            MyVehicles.ListRefresh(ref DataTable, Filter, "");

            // Any errors from the refresh are shown right away, after every refresh.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Also called through TranslateMDI. It sets LocRM, which the delete error message needs.
        /// </summary>
        public void TranslateMDIForm()
        {
            // TranslateForm translates the form's controls and returns the ResourceManager kept in
            // LocRM, whose BaseName identifies the resources when delete errors are shown.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this,
                MyORIS_Interface, null, false);
        }

        #endregion

        #region Handled events (FormVehicles)
        
        
        //---------------------------- Form -------------------------------

        private void FormVehicles_Load(object sender, EventArgs e)
        {
            // Applies the form options saved under the form name; FormClosing stores them again
            // with SaveFormOptionsInToUI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows errors collected while the constructor ran, including an exception caught
            // around Init.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            //Select grid if data exists
            dataTreeGridView1.treeGridView1.Select();

            // Marks the rows whose IDs were passed in pSelectedIDs.
            MyVELVETRO_Tools.SelectMultipleCellsByID(
                    MyORIS_Tools.GetStringValue(this.SelectedIDs),
                    dataTreeGridView1, MyVehicles.IDFieldName);
        }


        /// <summary>
        /// The settings keys here must match the ones read in Init, or the saved filter and sort
        /// are never restored. The GetVehiclesID event fires on every close, including Close,
        /// Escape and the window button, so subscribers must check OKClicked before using
        /// SelectedIDs.
        /// </summary>
        private void FormVehicles_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The branches here mirror the settings reads in Init. The search view saves filter
            // and sort, and the selection view saves only its sort.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // FilterXML is saved, not the WHERE clause, because Init turns it back into a
                // WHERE clause on the next open.
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // The current grid style is saved on every close. AfterSetStyle saves only newly
            // created styles straight away.
            dataTreeGridView1.SaveGridStyle();

            // Stores the form options that FormVehicles_Load applies on the next open.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Raised last, after all settings are saved. OKClicked is false unless buttonOK_Click
            // set it just before closing.
            OnGetVehiclesID(new GetVehiclesIDEventArgs(SelectedIDs, OKClicked));
        }


        //---------------------------- dataTreeGridView1 -------------------------------


        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            // The grid supplies the new filter as XML, and the reload below must use the WHERE
            // clause built from it.
            Cursor.Current = Cursors.WaitCursor;
            // FilterXML is kept for saving on close and for the grid; the derived WHERE clause is
            // what the query uses.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            // RefreshGrid reads Filter, so Filter has to be updated above before this call.
            RefreshGrid();
            // The grid takes the reloaded table from e.pDatatable; without this it would keep
            // showing the old rows.
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }


        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // The grid's own insert is cancelled; records are added only through
            // FormVehiclesUpdate (action 0).
            e.Cancel = true;
            // Action 0 makes CallFormUpdate open FormVehiclesUpdate for a new record.
            CallFormUpdate(0, e.AddChild);
        }


        /// <summary>
        /// Reloads with the Filter already in place, so a refresh keeps the current filter.
        /// Ordering is left to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Left empty; the per-row deletion happens in dataTreeGridView1_BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }


        /// <summary>
        /// Called once per row being deleted; e.IsProgressStart marks the first row, so the
        /// progress bar is sized to all rows once. The record is deleted by the ID in the source
        /// row at e.RowIndex. On failure the progress is closed and the rest cancelled; otherwise
        /// it is closed in AfterEndDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                // The progress range is set once to the number of rows being deleted.
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // The ID is parsed with int.Parse, which throws if the ID cell does not hold integer
            // text. The row is located by e.RowIndex in SourceDataTable.
            if (!MyVehicles.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyVehicles.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                // LocRM is set by TranslateMDIForm during Init.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            MyORIS_Interface.Progress(-1);
        }


        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // In-grid editing is cancelled; edits go through FormVehiclesUpdate (action 1).
            e.Cancel = true;
            // Action 1 makes CallFormUpdate read the current row's ID and open FormVehiclesUpdate
            // to edit that record.
            CallFormUpdate(1, false);
        }
        
        /// <summary>
        /// Runs when the user confirms the grid's import form. It reads the file into a table,
        /// writes each row through ListImportData, merges the successful records back into the grid
        /// and opens a result form listing every row's outcome.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {       
            Cursor.Current = Cursors.WaitCursor;

            // Filled from the file, then extended by ListImportData with the per-row result
            // columns that FormFormImportResult shows.
            DataTable ImportedResultsDataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            // One Vehicles instance is shared by every imported row; its IDFieldName also builds
            // the reload filter below.
            Vehicles ImportObject = new Vehicles();
            bool res = true;
            bool importres = true;

            // e.ImportType and e.ImportFilePathAndName come from the grid's import form;
            // ImportDataTable reads the file into ImportedResultsDataTable by ref.
            res = MyImportData.ImportDataTable(MyORIS_Interface,
                ref ImportedResultsDataTable, e.ImportType, e.ImportFilePathAndName, "", true);
            // Records are written only if the file could be read into a table.
            if (res)
            {
                // e.InsertImportedRecords decides, in DetectCodeAndParent, whether each row adds a
                // new record or updates the one with the row's ID.
                importres = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords,
                    ImportObject);            
            }

            Cursor.Current = Cursors.Default;

            // A file-read failure is reported with the ImportData error text, not the database
            // error list.
            if (!res)
            {
                // Reported with number -1 and the text from ImportData, because a read failure
                // does not go through ActiveDatabase.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!",
                MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0,
                "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else
            {
                // A failed column check stops here. Partly failed imports go on to sync the grid
                // and show the result form, so the user sees which rows failed.
                if (!importres)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                       System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Reloads from the database only the records marked in OA_ImportSucceeded, using
                // the IDs written back by ListImportData.
                DataTable ImportSucceededrecords = ImportObject.GetDataTable(ActiveDatabase, 0,
                    ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);                 


                // Merges the reloaded records into the grid by ID. The result form opens only when
                // this synchronisation returns true.
                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportSucceededrecords,
                    ref dataTreeGridView1, ImportObject.IDFieldName))
                {
                    // The result form gets the whole imported table, including rows that failed
                    // and their error columns, and the grid so it can work with the rows by ID.
                    FormFormImportResult FormFormImportResult = new FormFormImportResult(ImportedResultsDataTable,
                        MyORIS_Interface, this.dataTreeGridView1, MyVehicles.IDFieldName, e.InsertImportedRecords,
                        ColumnNamesForImport, "");
                    // Shown modeless and owned by the form GetParentForm returns, so this handler
                    // goes on without waiting for the user.
                    FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    FormFormImportResult.Show();
                    try
                    {
                        // Rows[0] throws when no record was imported; the empty catch then leaves
                        // the cursor where it was.
                        dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                            ImportObject.IDFieldName, ImportSucceededrecords.Rows[0][ImportObject.IDFieldName].ToString(),
                            -1, true, false);
                    }
                    catch
                    {
                    }
                }
            }
        }


        /// <summary>
        /// Returns false only when the column check fails. Failures of single rows do not change
        /// the result; they are recorded in each row's OA_Import columns.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase,
            DataTable ImportedDataTable, bool InsertImportedRecords, Vehicles ImportObject)
        {
            // Headers must be turned back into field names first, because the ID check and
            // fillPropertiesFromImportRow look columns up by field name, not by the translated
            // caption.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);
            
            // CheckImportDataTableColumns logs error 51003 when the ID column is missing; the
            // caller then shows it and stops.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            int rowsCount = ImportedDataTable.Rows.Count;
            // An empty file counts as success. No progress bar is opened and no result columns are
            // added.
            if (rowsCount == 0) { return true; }

            // The progress range is the row count, and the caption uses the form's translated
            // title.
            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool result = true;
            int j = 0;

            // These four result columns are read by FormFormImportResult and the grid
            // synchronisation after the import. They are added only after the empty-table return,
            // so a file with no rows never gets them.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Every row starts as failed and is set to true only after its record has been
                // saved.
                row["OA_ImportSucceeded"] = false;

                // Progress gets the index before the row is processed; with three rows the values
                // are 0, 1 and 2.
                MyORIS_Interface.Progress(j);
                j++;

                // The && operators run in order and stop at the first failure. Update runs only
                // after the record has been prepared and every present column copied into it.
                if (DetectCodeAndParent(ActiveDatabase, row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject)
                    && ImportObject.Update())
                {
                    // Writing the ID back matters for inserts: the row then carries the new
                    // record's ID, which is used afterwards to reload and select the imported
                    // records.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    // Rows marked true here are the ones ConcatenateIDs picks for the reload in
                    // the import handler.
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The newest entry in the error table is taken as the cause of this row's
                    // failure. If the failing step logged nothing, the row keeps
                    // OA_ImportSucceeded = false with empty error columns.
                    int ActiveDatabaseLastErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;                    

                    if (ActiveDatabaseLastErrorIndex > -1)
                    {
                        // The error number, text and resource DLL for translation are copied from
                        // the newest entry into this row.
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabaseLastErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabaseLastErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ActiveDatabaseLastErrorIndex);

                        // Clearing the error table is required, not cosmetic.
                        // fillPropertiesFromImportRow fails whenever ActiveDatabase holds any
                        // error, so one leftover error would make every later row fail too.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }                    
                }
            }

            // Closed once after the last row, whether or not any rows failed.
            MyORIS_Interface.ProgressFinish();

            // Still true at this point, so any table that passed the column check returns true
            // however many rows failed.
            return result;
        }


        /// <summary>
        /// Prepares ImportObject for one row. In insert mode a new record is started and the row's
        /// ID value is not used for lookup. Otherwise the existing record with the row's ID is
        /// loaded, and the row fails if it cannot be.
        /// </summary>
        private bool DetectCodeAndParent(DataBase pActiveDatabase, DataRow row, bool InsertImportedRecords, Vehicles ImportObject)
        {
            // The same object serves every row, so each row starts with AddNew or Get. That call
            // decides the values that columns missing from the file keep.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(pActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                // In update mode the row's ID text is converted with GetIntValue and that record
                // is loaded. The row fails if Get returns false.
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), pActiveDatabase, true))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The only column an import file must have is the ID field; the other fields are optional
        /// and are copied only when present. Error 51003 names the missing column.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords,
            Vehicles ImportObject)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    // The message names only the ID field, because that is the only column
                    // checked.
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName,
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    // False here makes ListImportData return false, so the import handler shows
                    // the errors and skips the result form.
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Copies the selected records as they are stored, reloaded by ID in the current sort, not
        /// the grid's visible columns. They are placed on the clipboard as a DataSet, the only
        /// format PasteFromClipboard accepts.
        /// </summary>
        private void CopyToClipboard()
        {
            // The selected grid rows supply only the IDs; the copied values are read again from
            // the database below.
            DataTable SelectedIDsDatatable = new DataTable();

            SelectedIDsDatatable = dataTreeGridView1.GetDataTableBySelectedRows();

            Vehicles CopyObject = new Vehicles();

            string fltr = Filter;
            // Filter applied on top of the WHERE clause from FilterXML? No: this filter replaces
            // it, selecting exactly the selected IDs, so the current Filter does not limit what is
            // copied.
            fltr = CopyObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SelectedIDsDatatable, CopyObject.IDFieldName, true) + ")";
            
            DataTable CopyDatatable = new DataTable();

            // SORT_String sets the order of the copied rows, which is also the order in which they
            // are pasted.
            if (!CopyObject.ListFillData(ActiveDatabase, ref CopyDatatable, 0, fltr, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                    System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet ClipboardData = new DataSet();
            // A copy of the loaded table goes into the DataSet placed on the clipboard.
            ClipboardData.Tables.Add(CopyDatatable.Copy());

            // The format name must match the one PasteFromClipboard checks. Without the copy flag,
            // the data is not kept on the clipboard after the application exits.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ClipboardData));
        }

        private void PasteFromClipboard()
        {
            // Clipboard content that is not a DataSet is ignored without a message; only the first
            // table is pasted.
            IDataObject DataObject = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedDataSet;
            if (DataObject.GetDataPresent("System.Data.DataSet"))
            {
                PastedDataSet = (DataSet)DataObject.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            // Any other tables in the pasted DataSet are ignored.
            DataTable PastedDataTable = PastedDataSet.Tables[0];

            // Pasted rows go through the same preparation and field copying as imported rows.
            ListPasteData(ActiveDatabase, PastedDataTable);

        }

        /// <summary>
        /// Every pasted row becomes a new record, so pasting never overwrites the copied records.
        /// Rows that fail are skipped, and their errors are shown once at the end.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int rowsCount = PastedDataTable.Rows.Count;
            // An empty table does nothing: no progress bar and no error message.
            if (rowsCount == 0) { return; }

            // The progress caption reuses the "Import:" prefix for pasting as well.
            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            int j = 0;
            Vehicles PasteObject = new Vehicles();

            // Holds the current column index; it is used below as the column for SetCurrentCell.
            int StartIndex = dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the index the first pasted row receives. With 10
            // rows before pasting, the cursor lands on row 10 in the current column.
            int EndIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            // Clone copies only the columns, so PasteErrors starts empty with the same layout as
            // the error table.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow Row in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(j);
                j++;
                // Errors pending before this row are moved into PasteErrors and cleared, because
                // fillPropertiesFromImportRow fails on any pending error. If row 1 logs one error,
                // row 2 starts with an empty error table and can still succeed.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // Paste always inserts, so DetectCodeAndParent runs AddNew and the row's ID value
                // only has to be non-empty.
                if (DetectCodeAndParent(ActiveDatabase, Row, true, PasteObject) &&
                    fillPropertiesFromImportRow(PastedDataTable, Row, PasteObject)
                    && PasteObject.Update())
                {
                    // The new grid row gets only the ID; ListSynchronizeOneRecord fills the other
                    // columns from the view.
                    DataRow CurrentDataTablerow = dataTreeGridView1.SourceDataTable.NewRow();
                    CurrentDataTablerow[PasteObject.IDFieldName] = PasteObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(CurrentDataTablerow);
                    PasteObject.ListSynchronizeOneRecord(ActiveDatabase,dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                }
            }

            // Places the cursor on the first pasted row, in the column that was current before
            // pasting.
            dataTreeGridView1.SetCurrentCell(StartIndex, EndIndex);

            MyORIS_Interface.ProgressFinish();
            // The last row's errors are collected too. Then every gathered error goes back into
            // ActiveDatabase so one ShowErrorMessage call shows them all.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }


        /// <summary>
        /// Shared by import and paste: it copies Number, Mark, Trailer and Comment from whichever
        /// of those columns the source has. It returns false when the ID value is empty or when any
        /// error is pending in ActiveDatabase.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row,
            Vehicles PasteObject)
        {
            // An ID value is required even when inserting, because the result columns and the
            // reload after import go by ID. The reported row number is 1-based.
            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                // Logged with number 0 and the method name "CheckImportDataSetColumns". The third
                // row of the table has index 2 and is reported as row [3].
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] " +
                    "<T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]" ,
                "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            
            // Only columns present in the source are copied, trimmed. Absent columns keep the
            // values from AddNew or Get, so an update file with just Number and the ID leaves
            // Mark, Trailer and Comment unchanged.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Number"))
            {
                // The trimmed text is used, so " AB 123 " becomes "AB 123". A DBNull cell becomes
                // an empty string.
                PasteObject.Number = row["Number"].ToString().Trim();
            }
            
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Mark"))
            {
                PasteObject.Mark = row["Mark"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Trailer"))
            {
                PasteObject.Trailer = row["Trailer"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
            {
                PasteObject.Comment = row["Comment"].ToString().Trim();
            }

            // Fails on any error pending in ActiveDatabase, whichever step logged it.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// pUpdateAction is 0 to insert, 1 to update the current row, 2 to do nothing.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            // Action 2 returns before anything is read from the grid.
            if (pUpdateAction == 2)
            {
                return;
            }


            // The current column and row are noted before the dialog opens; the column is restored
            // afterwards.
            int CurrentGridViewCellIndex = dataTreeGridView1.GetGridViewColIndex();
            int CurrentGridViewRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            // This local hides the public SelectedID field, which is not changed here.
            int SelectedID = 0;
            // Only updates need an existing ID; for an insert it stays 0.
            if (pUpdateAction > 0)
            {
                // The ID is read from the source table at CurrentRowIndex, so the current row must
                // be a data row.
                SelectedID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyVehicles.IDFieldName].ToString());
            }

            // The dialog receives the action and, for updates, the record's ID. It loads and saves
            // the record itself.
            FormVehiclesUpdate FormVehiclesUpdate = new FormVehiclesUpdate(
                pUpdateAction, SelectedID, ActiveDatabase, MyORIS_Interface);
            // Owned by this form, and shown modally below, so the grid cannot change while the
            // dialog is open.
            FormVehiclesUpdate.Owner = this;

            // Cancelling the dialog leaves the grid untouched.
            if (FormVehiclesUpdate.ShowDialog() == DialogResult.OK)
            {
                // For an insert this is the new record's ID; for an update it is the edited
                // record's ID again.
                SelectedID = FormVehiclesUpdate.ID;
                if (pUpdateAction == 0)
                {
                    // A new record first gets a row holding only its ID so that
                    // ListSynchronizeOneRecord has a row to fill.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MyVehicles.IDFieldName] = FormVehiclesUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }

                // Re-reads the record from ViewName into its row in SourceDataTable, so the grid
                // shows the saved values, including any the dialog did not edit.
                MyVehicles.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,MyVehicles.ViewName,
                    MyVehicles.IDFieldName, SelectedID);

                // The record is found again by ID because sorting can move it. The cursor returns
                // to the same column.
                CurrentGridViewRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyVehicles.IDFieldName,
                    SelectedID.ToString(), 0, false, false);

                // The cursor goes to the saved column and to the row where the record now sits.
                dataTreeGridView1.SetCursor(CurrentGridViewCellIndex, CurrentGridViewRowIndex);
                dataTreeGridView1.Focus();
            }

        }

        #endregion

        #region Public methods

        /// <summary>
        /// Raises GetVehiclesID; FormClosing is the only caller shown. Being protected virtual, a
        /// derived form can override it.
        /// </summary>
        protected virtual void OnGetVehiclesID(GetVehiclesIDEventArgs e)
        {
            // Skipped when nothing is subscribed, so closing never fails for lack of a listener.
            if (this.MyGetVehiclesIDEventHandler != null)
            {
                MyGetVehiclesIDEventHandler(this, e);
            }
        }

        #endregion

        #region Public events

        /// <summary>
        /// Explicit accessors store subscribers in MyGetVehiclesIDEventHandler, which
        /// OnGetVehiclesID invokes.
        /// </summary>
        public event GetVehiclesIDEventHandler GetVehiclesID
        {
            add { this.MyGetVehiclesIDEventHandler += value; }
            remove { this.MyGetVehiclesIDEventHandler -= value; }
        }

        #endregion


        #region UI events

        //--------------------------- buttons -------------------------------
        
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Builds the comma-separated IDs in selection order. Rows with IDs 4, 7 and 12 give
            // "4,7,12", and SelectedID ends as 12, the last one. With nothing selected the form
            // stays open, and SelectedIDs has already been emptied.
            this.SelectedIDs = "";

            // The returned indexes point into SourceDataTable, which is where the IDs are read.
            int[] SelectedRowsIndex = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowsIndex != null)
            {
                if (SelectedRowsIndex.Length > 0)
                {
                    for (int i = 0; i < SelectedRowsIndex.Length; i++)
                    {
                        if (SelectedIDs != "")
                        {
                            SelectedIDs += ",";
                        }

                        // The cell value is appended through its string form. Each row also
                        // overwrites SelectedID, so the last row wins.
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndex[i]][MyVehicles.IDFieldName];
                        SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndex[i]][MyVehicles.IDFieldName].ToString());
                    }
                }
            }

            // A null result and an empty selection are handled alike: the grid signals that a
            // choice is required and the form stays open.
            if (SelectedRowsIndex == null)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            if (SelectedRowsIndex.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // OKClicked is set before Close because FormClosing reads it when it raises
            // GetVehiclesID.
            OKClicked = true;
            // Gives ShowDialog callers DialogResult.OK; Close then runs FormClosing, which raises
            // GetVehiclesID.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closing this way leaves OKClicked false, so subscribers of GetVehiclesID see no
            // choice.
            this.Close();
        }


        //--------------------------- menu -------------------------------

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu items and toolbar buttons call the same grid methods in pairs; the events those
            // methods raise are handled in this form.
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
            // This is the grid's RefreshGrid, not the form's private one. Its BeforeRefreshGrid
            // event leads back to the form's reload.
            dataTreeGridView1.RefreshGrid();
        }
        

        //--------------------------- toolstrip -------------------------------
        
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
        
        #endregion

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before its controls. The search view
        /// handles neither key. Escape closes and Enter chooses only when DetectFocusOnFormControll
        /// agrees, and Enter only if the Choose button is offered.
        /// </summary>
        private void FormVehicles_KeyDown(object sender, KeyEventArgs e)
        {
            // The embedded view leaves Escape and Enter to its controls.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                {
                    // Escape closes without a choice, leaving OKClicked false.
                    this.Close();
                }
            }
            if (e.KeyCode == Keys.Enter)
            {
                if (ShowChooseButton == true)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                    {
                        // Called with null arguments; buttonOK_Click does not use sender or e.
                        this.buttonOK_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Kept so FormClosing can save it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stored here; the current list is not reloaded. The value reaches the grid on
            // the next open through Init.
            SORT_String = e.SortResult;
        }


        
        /// <summary>
        /// Only a newly created style is saved at once; the current one is saved on close.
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
            // The menu item and the toolbar button both go through ShowFormOptions.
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
        /// Handles a value returned by an additional grid button. It either refreshes everything or
        /// reloads only the named records and merges them into the grid's table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" asks for a full refresh; anything else is a comma-separated
            // list of IDs to re-sync.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    // Invoke runs the refresh on the grid's UI thread.
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }

                return;
            }

            Vehicles ForSyncronization = new Vehicles();
            DataTable TMPDataTable = new DataTable();
            // Only the numeric parts of the returned value reach the IN list, through
            // GetNumericIDList.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0,
                ForSyncronization.IDFieldName + " IN (" + GetNumericIDList(e.ReturnValue) + ")", "", 0);

            // When ShowErrorMessage returns true, the reload above reported errors and the grid is
            // left unchanged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                  System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // The split uses the raw value, so "5, x" gives the parts "5" and " x". Each part is
            // passed to SynchronizeDataTableOneRecord as it is.
            string[] ReturnValues = e.ReturnValue.ToString().Split(new char[] { ',' });

            if (ReturnValues.Length == 0) { return; }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    // A local variable is needed because a property cannot be passed by ref.
                    DataTable DT = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)           
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable,
                          ref DT, ForSyncronization.IDFieldName, ReturnValues[i]);
                        
                    }

                    // Repaints the grid after its source rows have changed.
                    dataTreeGridView1.Refresh();
                });
            }
        }


        /// <summary>
        /// Keeps only parts that parse as integers, culture-independent, so that only digits reach
        /// the IN list. For example " 5, x,12" gives "5,12".
        /// </summary>
        private string GetNumericIDList(string pIDs)
        {
            string Result = "";

            foreach (string Part in pIDs.Split(new char[] { ',' }))
            {
                int ID;
                // NumberStyles.Integer accepts a leading sign and surrounding white space, so "-3"
                // and "+7" both parse.
                if (int.TryParse(Part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ID))
                {
                    if (Result != "")
                    {
                        Result += ",";
                    }

                    // Invariant formatting normalises each part, so "+7" becomes "7" and "007"
                    // becomes "7".
                    Result += ID.ToString(CultureInfo.InvariantCulture);
                }
            }

            return Result;
        }


        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the button part of the split button opens its drop-down list, the same as
            // clicking the arrow.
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

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            // Copy started from inside the grid goes through the same CopyToClipboard as the
            // button and the menu item; e is not changed.
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            // Paste started from inside the grid uses the same path as the toolbar and the menu.
            PasteFromClipboard();
        }

        /// <summary>
        /// Closes the progress bar opened in dataTreeGridView1_BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // ProgressFinish is also called in BeforeStartDelete when a row fails, so it can be
            // reached twice for one delete.
            MyORIS_Interface.ProgressFinish();
        }


        /// <summary>
        /// Runs after FormClosing, which still uses the grid and the tool objects to save settings
        /// and style. Disposal has to stay here and not move into FormClosing.
        /// </summary>
        private void FormVehicles_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The reference is dropped before the helpers are disposed and before the optional
            // forced collection.
            DataTable = null;
            
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyVehicles.Dispose();
            // The grid is disposed explicitly here, after FormClosing has saved its style.
            this.dataTreeGridView1.Dispose();

            // Uses the same "1" switch as RefreshGrid.
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// No line in InitializeComponent creates this container, so Dispose below passes straight
        /// to the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All of the grid's event handlers in this form are connected to it in
        /// InitializeComponent.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Kept hidden by the designer. Its Tools menu is handed to the grid in Init.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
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
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AttachtoolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonAttach;

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing and when it exists; the base class
            // disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with their designer sizes, which Init's layout arithmetic relies on:
        /// the Action toolbar 156 by 25, Tools 322 wide, and the buttons at Y 389, 24 high. Every
        /// menu item and toolbar button starts disabled, and the toolbars and the menu strip start
        /// hidden. MergeAction.Replace on the menu items matters when this menu strip is merged
        /// into another one.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVehicles));
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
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
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AttachtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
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
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();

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
            this.dataTreeGridView1.TabIndex = 20;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeCopy += new VELVETRO.BeforeCopyEventHandler(this.dataTreeGridView1_BeforeCopy);
            this.dataTreeGridView1.BeforePaste += new VELVETRO.BeforePasteEventHandler(this.dataTreeGridView1_BeforePaste);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);

            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(388, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 19;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(286, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 21;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;

            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";

            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new System.EventHandler(this.addRecordToolStripMenuItem_Click);

            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";

            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);

            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);

            this.toolStripSeparator12.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);

            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);

            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);

            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.AttachtoolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator4,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";

            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);

            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);

            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);

            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);

            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);

            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);

            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);

            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new System.EventHandler(this.recordLogToolStripMenuItem_Click);

            this.AttachtoolStripMenuItem.Enabled = false;
            this.AttachtoolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Attach;
            this.AttachtoolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.AttachtoolStripMenuItem.Text = "Record related binary documents";

            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);

            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);

            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);

            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";

            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);

            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(156, 25);
            this.toolStripAction.TabIndex = 22;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;

            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddNewRecord.Click += new System.EventHandler(this.toolStripButtonAddNewRecord_Click);

            this.toolStripButtonAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";

            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);

            this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);

            this.toolStripSeparator11.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);

            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = global::JaldaDor.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);

            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = global::JaldaDor.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);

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
            this.toolStripButtonAttach,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(107, 2);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(322, 25);
            this.toolStripTools.TabIndex = 23;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;

            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::JaldaDor.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new System.EventHandler(this.toolStripButtonPrint_ButtonClick);

            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = global::JaldaDor.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);

            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);

            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = global::JaldaDor.Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);

            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::JaldaDor.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);

            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = global::JaldaDor.Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);

            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = global::JaldaDor.Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);

            this.toolStripButtonRecordLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = global::JaldaDor.Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new System.EventHandler(this.toolStripButtonRecordLog_Click);

            this.toolStripButtonAttach.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = global::JaldaDor.Properties.Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAttach.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAttach.Text = "Record related binary documents";

            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);

            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);

            this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);

            this.toolStripButtonDrillDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            this.toolStripButtonDrillDown.ButtonClick += new System.EventHandler(this.toolStripButtonDrillDown_ButtonClick);

            this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);

            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);

            this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(415, 2);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 24;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 414);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormVehicles";
            this.Text = "Vehicles";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormVehicles_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormVehicles_FormClosed);
            this.Load += new System.EventHandler(this.FormVehicles_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormVehicles_KeyDown);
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

    #endregion
}
