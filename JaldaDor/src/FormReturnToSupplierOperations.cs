/*
 * Lists return-to-supplier documents in a DataTreeGridView and handles their add, edit, delete,
 * export, import, copy, paste, attachment and record-log actions, either as an MDI child or as a
 * selection dialog with a Choose button. The constructor stores the database and interface, then
 * Init loads saved filter and sort, fills DataTable through a ReturnToSupplier object and binds it
 * to the grid. The grid raises Before/After events that this form handles by opening other forms
 * or calling ReturnToSupplier, and then re-syncs single rows by ID. Import and paste both feed
 * rows through DetectCodeAndParent and fillPropertiesFromImportRow before ReturnToSupplier.Update.
 * On closing, filter, sort and grid style are saved and the chosen IDs are raised through
 * GetReturnToSupplierOperationsID.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;

namespace JaldaDor
{
    #region delegate definitions...
    /// <summary>
    /// Signature of the event raised from FormClosing; the args carry the comma-separated
    /// SelectedIDs string and whether Choose was pressed.
    /// </summary>
    public delegate void GetReturnToSupplierOperationsIDEventHandler(object sender, GetReturnToSupplierOperationsIDEventArgs e);
    #endregion

    public partial class FormReturnToSupplierOperations : Form, TranslateMDI
    {

        #region class private definitions...
        /// <summary>
        /// Add into TaskMenu table the record Index by this GUID 
        /// name of task and decription will taken from form name and form text
        /// </summary>
        private string TaskMenuGUID = "2c91a652-c4f5-47d6-aa43-11e24dff634f";
        /// <summary>
        /// One comma-separated column list per imported or exported table: index 0 is the document
        /// header table, index 1 the item-line table. ListImportData and CheckImportDataSetColumns
        /// require the data set to have exactly this many tables (two), and ExportDataSet receives
        /// the same array, so an export can be read back by the import.
        /// </summary>
        private string[] ColumnNamesForImport = new string[2] { "OA_TransactionsID,Document date,Due date,Seller code,Supplier code,Supplier address,Receiver address,Cost centre,Comment,Document number,Parent account of supplier,Purchased item return account,Expense account for item write off,Expense account for fixed asset write off,Payed VAT account,Payed excise account,Currency,Rate,Is rate fixed,RS_Waybill_ID,RS_VAT_ID,RS_TaxDocument_ID,RS Waybill number,RS VAT number,RS Tax document number,Has entries,Status",
                                                               "OA_TransactionsID,OA_ManagerialEntriesID,OA_TransactionsID,OA_ItemsID,Supplier item code,Supplier item name,Supplier item unit,VATRate,ExciseRate,Quantity,Unit,Price,VAT,Excise,Amount,Item type,Register parent account,Quantity in register unit,Cost centre,Item write-off expense account,Comment,Cost unit" };

        /// <summary>
        /// true while the import form is shown, then the RS fields and status are imported too
        /// </summary>
		private bool IsExportImport;

        /// <summary>
        /// Filter in its XML form as produced by the grid's filter dialog; Filter holds the WHERE
        /// text derived from it through GetWHERE_From_FilterXML, and the two must be updated
        /// together.
        /// </summary>
        private String FilterXML = "";

        /// <summary>
        /// Sort text passed to ListFillData and ListRefresh; replaced whenever the grid reports a
        /// new sort and saved to settings when the form closes.
        /// </summary>
        private string SORT_String = "";  // used for fill dataset
        /// <summary>
        /// WHERE text for ListFillData and ListRefresh; in selection mode the constructor's
        /// pFilter_String is first stored here, then Init treats it as filter XML and overwrites
        /// this field with the derived WHERE text.
        /// </summary>
        private string Filter = "";         // used for fill dataset

        // needed classes
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Helper used for parsing values (GetIntValue, GetDoubleValue, GetBooleanValue,
        /// GetStringValue) and for collecting IDs from tables; disposed in FormClosed.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Business object that fills and refreshes the list, deletes records, syncs single rows
        /// and supplies IDFieldName and ViewName; import, export, copy and paste build their own
        /// ReturnToSupplier instances instead of reusing this one.
        /// </summary>
        private ReturnToSupplier MyReturnToSupplierOperation = new ReturnToSupplier();
        // string and database instance
        private string DBName;

        /// <summary>
        /// Database wrapper shared by every call here; its ErrorDataTable collects errors that
        /// ShowErrorMessage later displays, and several methods read or clear that table directly.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Set by TranslateMDIForm; it must be assigned before Init translates the VATTypes names
        /// and before a failed delete uses LocRM.BaseName.
        /// </summary>
        ResourceManager LocRM;
        /// <summary>
        /// Decides which of DBCeConnection or DBConnection the constructors copy from the database
        /// object; only one of them is set.
        /// </summary>
        private bool isDBCompactEdition;

        // DORVOTRO_Interface
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// The list bound to the grid; RefreshGrid sets it to null and refills it by ref, and
        /// filter and refresh handlers hand the new table back to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Copied from the database object only when it is not a Compact Edition database.
        /// </summary>
        private System.Data.SqlClient.SqlConnection DBConnection;
        /// <summary>
        /// Copied from the database object only when it is a Compact Edition database.
        /// </summary>
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        #endregion

        #region public definitions

        /// <summary>
        /// used when the form opens as OAFormShowModeENUM.ShowDialog to return multiple IDs 
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// when the user chooses records the last chosen ID will be in SelectedID Variable
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// MDIChildForm hides the Choose and Close buttons, docks the grid and keeps filter and
        /// sort under the "Name/DBName" settings key; any other mode shows the tool strips, reads
        /// only the sort under the "/Selection" key and lets Escape and Enter act on the form.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;

        // declare default event
        public event GetReturnToSupplierOperationsIDEventHandler GetReturnToSupplierOperationsID;

        /// <summary>
        /// executed when the form is closing 
        /// </summary>
        /// <param name="e">contains the selected IDs</param>
        protected virtual void OnGetReturnToSupplierOperationsID(GetReturnToSupplierOperationsIDEventArgs e)
        {
            // No handler attached means the selection result is simply dropped; the form still
            // closes.
            if (GetReturnToSupplierOperationsID != null)
            {
                // Raised from FormClosing, so handlers run on every close, whether Choose, Close
                // or Escape was used; OKClicked in the args tells them apart.
                GetReturnToSupplierOperationsID(this, e);
            }
        }

        /// <summary>
        /// if true, will be showen Choose button in para with close button
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// is showed when the user have pressed Choose button. to indicate in result that the ok button has been clicked 
        /// </summary>
        private bool OKClicked;
        #endregion

        #region constructors

        /// <summary>
        /// Constructor used for separated form with its own menu
        /// </summary>
        public FormReturnToSupplierOperations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // determine the DBMS
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            // The mode must be set before InitializeComponent and Init, because Init lays out the
            // form by it.
            this.OAFormShowMode = pOAFormShowMode;
            // Keeping the database reference here is needed before Init: Init fills the list
            // through it, and the catch block below logs through it.
            ActiveDatabase = pActiveDatabase;
            // DBName becomes part of the settings keys, so saved filter, sort and selection
            // settings are kept apart per database.
            DBName = pActiveDatabase.DatabaseName;

            // Only the connection type that matches the database kind is copied; the other field
            // stays null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                // Used for the non-Compact case only.
                DBConnection = pActiveDatabase.DBConnection;
            }

            // The interface is used for settings, translation, progress and error display
            // everywhere in the form, so it must be set before Init.
            MyORIS_Interface = pORIS_Interface;

            // Controls must exist before Init changes their visibility, sizes and grid settings.
            InitializeComponent();
            // An exception from Init is not rethrown: it is logged into the database error table
            // and the form is still created, possibly with an unbound or partly set up grid.
            try
            {
                // Loads settings and data and binds the grid.
                Init();
            }
            catch (Exception ex)
            {
                // The error is queued with code -1 and the form name as source; it appears the
                // next time ShowErrorMessage runs, for example in the Load handler when
                // ErrorsCount is above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);

            }
        }

        /// <summary>
        /// Constructor for selection use: pSelectedIDs preselects rows on Load, pFilter_String is
        /// treated as filter XML, pSORT_String overrides the saved selection sort when not empty,
        /// and pShowChooseButton shows the Choose and Close buttons. A call with only three
        /// arguments binds to the first constructor instead, which leaves ShowChooseButton false.
        /// </summary>
        public FormReturnToSupplierOperations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface
                                            , string pSelectedIDs = "", String pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {

            // determine the DBMS
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            // Stored before InitializeComponent so Init can branch on the mode.
            this.OAFormShowMode = pOAFormShowMode;

            // Needed before Init and before the catch that logs into it.
            ActiveDatabase = pActiveDatabase;

            // Read in the Load handler to preselect grid rows, and overwritten by buttonOK_Click
            // with the user's choice.
            SelectedIDs = pSelectedIDs;
            // Still filter XML at this point; Init converts it into WHERE text.
            Filter = pFilter_String;
            // An empty value makes Init fall back to the saved "/Selection" sort.
            SORT_String = pSORT_String;
            // Part of the settings keys used in Init and FormClosing.
            DBName = pActiveDatabase.DatabaseName;
            // Controls button visibility, grid height and whether Enter triggers Choose in
            // KeyDown.
            ShowChooseButton = pShowChooseButton;

            // Same connection choice as in the first constructor.
            if (isDBCompactEdition)
            {
                // Compact Edition connection.
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                // Standard server connection.
                DBConnection = pActiveDatabase.DBConnection;
            }

            // Needed by Init for settings and translation.
            MyORIS_Interface = pORIS_Interface;

            // Controls are created before Init adjusts them.
            InitializeComponent();
            // Failures in Init are logged, not thrown, so a caller always gets a form object.
            try
            {
                // Lays out, loads and binds the grid.
                Init();
            }
            catch (Exception ex)
            {
                // Queued error; shown later by a ShowErrorMessage call.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Runs once from each constructor after InitializeComponent: adjusts layout for the show
        /// mode, enables every grid feature, reads filter and sort, fills DataTable, binds the
        /// grid, translates the form and then the VATTypes names, and finally shows any collected
        /// errors.
        /// </summary>
        private void Init()
        {

            // In MDI mode the parent supplies menus, so the dialog-only buttons are hidden and the
            // grid fills the whole client area.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Cursor.Current is used here, while the other branch sets
                // Application.UseWaitCursor; the matching reset near the end of Init follows the
                // same split.
                Cursor.Current = Cursors.WaitCursor;
                // Drops the designer minimum of 500 by 452 so the child can be sized freely inside
                // its parent.
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;

                // With Fill docking the grid height calculations in the other branch are not
                // needed.
                dataTreeGridView1.Dock = DockStyle.Fill;

            }
            else
            {
                // DoEvents lets the wait cursor appear before the blocking data load below.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                // A dialog-style window offers no minimize button.
                this.MinimizeBox = false;

                // The designer leaves all three tool strips hidden; only non-MDI mode shows them.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // AutoSize is turned off so the designer widths are kept and can be used to place
                // the strips side by side.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // Places Tools right after Action: with the designer width of 179 the Tools strip
                // starts at X 179, and Miscellaneous then starts at 179 plus 354, X 533.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts just under the tool strips, Y 25 with the designer strip height,
                // instead of the designer Y 43.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);



                // Without the Choose button the grid grows down over the button row as well.
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // With designer values 389 minus 0 minus 25 plus 24 minus 2 gives a height of
                    // 386, covering the hidden buttons.
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With designer values 389 minus 0 minus 25 minus 2 gives 362, leaving a
                    // 2-pixel gap above the buttons at Y 389.
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;

                }

            }

            // Every grid feature is switched on; most of the resulting actions come back to this
            // form as Before/After events handled further down.
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableDuplicate = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableAttach = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableGroup = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;
            // Sorting then ends in a grid refresh, which reaches BeforeRefreshGrid and reloads the
            // data with the new SORT_String.
            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;

            // Both filter and sort are read from settings under the "Name/DBName" key, the same
            // key FormClosing writes in MDI mode.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // The final argument asks GetSetting for its setting; the empty string is the
                // default used when nothing is stored.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // Sort saved by FormClosing in MDI mode.
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // The caller's filter argument is taken as filter XML, kept for the grid and later
                // saving, and turned into WHERE text for the query.
                FilterXML = this.Filter;
                // An empty filter XML is passed as is; the resulting WHERE text is whatever
                // GetWHERE_From_FilterXML returns for it.
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort passed by the caller wins over the saved selection sort.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            // A failed fill only shows the error; Init continues and still binds DataTable to the
            // grid.
            if (!MyReturnToSupplierOperation.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false, 0))
            {
                // Displays the errors that ListFillData queued in the database error table.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Turns on relation hyperlinks in the export dialog; the chosen value later arrives in
            // BeforeStartExport as e.AdddRelationHyperlins.
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            // The form's namespace is the name of the assembly used to translate grid texts,
            // matching the namespace passed to the import back-translation and export.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the filled table and hands the grid the view name, the form name for its style
            // settings, the filter XML and sort, the tool strips, the Tools menu and TaskMenuGUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyReturnToSupplierOperation.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Must run before the loop below, because the loop translates through LocRM, which
            // this call assigns.
            TranslateMDIForm();

            // Builds the four display names used in CellFormatting: index i holds the translated
            // name of enum value i minus 1, so stored types -1, 0, 1 and 2 map to indexes 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i - 1)).ToString(), LocRM, "", "");
            }

            // Resets whichever wait cursor the first branch of Init turned on.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }


            // Shows any errors still queued from loading, binding or translation.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads the list with the current Filter and SORT_String into a new table; callers pass
        /// DataTable on to the grid through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is released before refilling so it can be collected, which matters
            // when the optional forced collection below is enabled.
            DataTable = null;
            // The database setting EnableLaunchGCC set to the string "1" turns on a forced garbage
            // collection here and in FormClosed.
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // DataTable is passed by ref and is null at this point, so ListRefresh supplies the
            // new table.
            MyReturnToSupplierOperation.ListRefresh(ref DataTable, Filter, SORT_String, false);
            // Shows errors queued by the refresh; the grid is still given DataTable afterwards.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        // called when the form is opened
        private void FormReturnToSupplierOperations_Load(object sender, EventArgs e)
        {

            // read form options setings
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            // Errors queued earlier, such as an exception caught around Init, are displayed now
            // that the form is opening.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Gives the inner grid keyboard focus so the shortcut keys and Enter work at once.
            this.dataTreeGridView1.treeGridView1.Select();
            // Preselects the rows whose IDs were passed in SelectedIDs; with the first constructor
            // SelectedIDs is empty.
            MyVELVETRO_Tools.SelectMultipleCellsByID(this.MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyReturnToSupplierOperation.IDFieldName);

        }
        #endregion

        #region public methods

        /// <summary>
        /// this method run to translate form. called from whitin Init
        /// </summary>
        public void TranslateMDIForm()
        {
            // Translates the form's texts and keeps the returned resource manager in LocRM, which
            // later code needs for VAT type names and delete errors.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        #endregion

        #region events...

        /// <summary>
        /// Saves the view state and then reports the result; the settings keys here mirror those
        /// read in Init, so a change to one key must be made in both places.
        /// </summary>
        private void FormReturnToSupplierOperations_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MDI mode keeps filter XML and sort; selection mode keeps only the sort under the
            // "/Selection" key, since its filter comes from the caller each time.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // Stores the grid's current layout before the form goes away.
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Sent on every close; OKClicked is false unless buttonOK_Click ran to completion.
            OnGetReturnToSupplierOperationsID(new GetReturnToSupplierOperationsIDEventArgs(SelectedIDs, OKClicked));
        }

        #region events receved from datatreegridview

        /// <summary>
        /// Called after the user builds a filter: stores the XML, derives the WHERE text, reloads
        /// and returns the new table to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Keeping the XML lets FormClosing save it and SetDataSourse restore it next time.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            // The grid takes the freshly loaded table from the event args.
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Insert, add child and duplicate all arrive here; the grid's own insert is cancelled and
        /// the update form is opened with action 0 instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // The new row is added later by GetUpdateID, only after the update form confirms.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Every grid refresh, including the one forced after sorting, reloads from the database
        /// with the current filter and sort.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Deletes the record for the row being deleted; on failure the grid is told to cancel, so
        /// the row stays visible, and the queued errors are shown.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {

            // The ID comes from the source table row at e.RowIndex and is parsed with int.Parse,
            // so a non-numeric ID value would throw here.
            if (!MyReturnToSupplierOperation.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyReturnToSupplierOperation.IDFieldName].ToString()), ActiveDatabase, true))
            {
                e.Cancel = true;
                // LocRM.BaseName is used as the resource name for translating the error, so LocRM
                // must already be set by TranslateMDIForm.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
        }
        /// <summary>
        /// Editing is done in the separate update form with action 1, not in the grid cells.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Stops in-place editing in the grid.
            e.Cancel = true;
            CallFormUpdate(1, false, false);

        }
        #endregion
        // button ok and close clicked..
        #region clicks
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Builds a comma-separated ID list from the selected rows, for example selected rows
            // with IDs 12 and 40 give "12,40" and SelectedID 40, the last one.
            this.SelectedIDs = "";
            // Indexes refer to rows of SourceDataTable, which is read with them below.
            int[] SelectedRowsIndex = this.dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowsIndex != null && SelectedRowsIndex.Length > 0)
            {
                // Each pass overwrites SelectedID, so it ends as the ID of the last index in the
                // array.
                for (int j = 0; j < SelectedRowsIndex.Length; j++)
                {
                    // Adds the separator only between IDs, never in front of the first one.
                    if (this.SelectedIDs != "")
                        this.SelectedIDs += ",";

                    this.SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndex[j]][MyReturnToSupplierOperation.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndex[j]][MyReturnToSupplierOperation.IDFieldName].ToString());
                }
            }
            // With nothing selected, the grid shows its required-field alert and the form stays
            // open with SelectedIDs emptied.
            if (SelectedRowsIndex == null || SelectedRowsIndex.Length == 0)
            {
                this.dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Must be set before Close, because FormClosing reads it when raising the event.
            OKClicked = true;
            // Gives callers that opened the form with ShowDialog an OK result.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closing still runs FormClosing, which raises the event with OKClicked false.
            this.Close();
        }

        /// <summary>
        /// Opens the update form for a new (0) or existing (1) record; action 2 leaves at once.
        /// Update and duplicate need a current row and return silently without one. The form is
        /// shown modeless and reports back through GetUpdateID.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2)
                return;

            int currentColumnIndex = this.dataTreeGridView1.GetGridViewColIndex();
            int currentRowIndex = this.dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            // A duplicate needs the source record's ID even though the action is 0; a plain insert
            // keeps ID 0.
            if (pUpdateAction > 0 || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }

                // Reads the ID from the current row of the source table.
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyReturnToSupplierOperation.IDFieldName].ToString());
            }
        
            // Only the action and ID vary per call; AddChild and Duplicate are not passed on.
            FormReturnToSupplierOperationUpdate form = new FormReturnToSupplierOperationUpdate(pUpdateAction, ID, ActiveDatabase, MyORIS_Interface, null, 0, 0);
      
            // The grid is updated only when this event reports back.
            form.GetReturnToSupplierOperationUpdateID += new GetReturnToSupplierOperationUpdateIDEventHandler(GetUpdateID);
            // Owned by this form, so it stays above it and closes with it.
            form.Owner = this;
            form.Show();
        }

        /// <summary>
        /// Applies the update form's result: for a new record a row holding only the ID is appended
        /// first, then the row is filled from the view and the cursor moves to it.
        /// </summary>
        private void GetUpdateID(object selder, GetReturnToSupplierOperationUpdateIDEventArgs e)
        {

            // Cancelled edits change nothing in the grid.
            if (e.OKClicked)
            {
                
                int currentColumnIndex = this.dataTreeGridView1.GetGridViewColIndex();
                // For action 0 the record is not yet in the grid, so a placeholder row carrying
                // only the ID is added for ListSynchronizeOneRecord to fill.
                if (e.UpdateAction == 0)
                {

                    DataRow TmpRow = dataTreeGridView1.SourceDataTable.NewRow();

                    TmpRow[MyReturnToSupplierOperation.IDFieldName] = MyORIS_Tools.GetIntValue(e.IDValue);

                    dataTreeGridView1.SourceDataTable.Rows.Add(TmpRow);
                }

                // Reloads the one record from the view into the matching row of the source table.
                MyReturnToSupplierOperation.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, MyReturnToSupplierOperation.ViewName, MyReturnToSupplierOperation.IDFieldName, MyORIS_Tools.GetIntValue(e.IDValue));
                
                // Finds the grid row holding the ID, because rows may sit in a different place
                // once sorting or grouping apply.
                int currentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyReturnToSupplierOperation.IDFieldName, e.IDValue, 0, false, false);

                // Updates the grid's totals and counters after a row was added or changed.
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(currentColumnIndex, currentRowIndex);
                dataTreeGridView1.Focus();
            }
        }



        #endregion

        #region my button and menu handlers

        /// <summary>
        /// Menu and tool strip handlers below only forward to grid methods; inserts, edits,
        /// deletes, exports and refreshes then come back to this form through the grid's Before
        /// events.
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
            // Deletes the marked rows; each one passes through BeforeStartDelete.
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
            // The actual export runs in BeforeStartExport, which cancels the grid's own export.
            dataTreeGridView1.ShowFormExport("");

        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Raises BeforeRefreshGrid, which reloads from the database.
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
        #endregion
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        #endregion

        /// <summary>
        /// IsExportImport is true only while the import dialog is open, so
        /// fillPropertiesFromImportRow reads the RS fields and Status only for imports started
        /// here; paste leaves it false.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            // Opens the grid's import dialog; its OK button raises ImporFormOKClick, which does
            // the import.
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        /// <summary>
        /// Reads the chosen file into a data set, imports it record by record, then reloads the
        /// imported records, syncs them into the grid and shows a result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataSet ImportedDataSet = new DataSet();

            VELVETRO.ImportData MyImportTool = new VELVETRO.ImportData();

            ReturnToSupplier ImportObject = new ReturnToSupplier();

            // Both flags start true; the second is only recomputed when the file was read.
            bool IsImportFromXML = true;
            bool IsImportFromFile = true;

            // Reads the file of the chosen import type into ImportedDataSet; a false result means
            // the file could not be read.
            IsImportFromXML = MyImportTool.ImportDataSet(MyORIS_Interface, ref ImportedDataSet, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName, true, false);


            if (IsImportFromXML)
            {
                // e.InsertImportedRecords chooses between adding new records and updating existing
                // ones by ID.
                IsImportFromFile = ListImportData(ActiveDatabase, ImportedDataSet, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;

            // File read errors come from the import tool's ErrorDescription, not from the database
            // error table.
            if (!IsImportFromXML)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportTool.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            // These are errors from the column checks.
            if (!IsImportFromFile)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            // Builds an IN list of IDs from the imported header table, passing the
            // OA_ImportSucceeded column and "0", and loads those records from the database to sync
            // into the grid.
            DataTable FormImportResultTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            
            // The result form opens only when the grid was synced with the reloaded table.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(FormImportResultTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // Shows each imported row with its success flag and error columns added by
                // ListImportData.
                FormFormImportResult formshow = new FormFormImportResult(ImportedDataSet, MyORIS_Interface, dataTreeGridView1, MyReturnToSupplierOperation.IDFieldName, e.InsertImportedRecords, this.ColumnNamesForImport, "")
                {
                    Owner = MyVELVETRO_Tools.GetParentForm(this)
                };
                formshow.Show();

                // Moving to the first imported record is best effort; an empty result table or a
                // missing row is ignored by the empty catch.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, FormImportResultTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Imports every header row: checks the tables, translates column names back, adds result
        /// columns, then for each row loads or creates the record, fills it and saves it, writing
        /// the new ID or the last error into the row.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, ReturnToSupplier ImportObject)
        {
            // A wrong table count is reported by CheckImportDataSetColumns, which queues the error
            // and returns false.
            if (this.ColumnNamesForImport.Length != ImportedDataSet.Tables.Count) return CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords);
            // Column headers in the file may be translated; each table's columns are renamed back
            // to the names in ColumnNamesForImport before they are looked up.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport[0], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport[1], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            // Checks the key columns: OA_TransactionsID in both tables and Has entries in the
            // header table.
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
            {
                return false;
            }

            int TotalResultsCount = ImportedDataSet.Tables[0].Rows.Count;

            // An empty header table counts as a successful import with nothing to do.
            if (TotalResultsCount == 0) { return true; }

            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool ImportSucceeded = true;
            int z = 0;
            // The four added columns carry per-row results to the result form: a success flag,
            // error code, error text and the resource name for translating it.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(String));
            int currentError;
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                // Each row starts as failed and is flipped to true only after a successful Update.
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(z);
                z += 1;


                // Creates a new record or loads the existing one by ID; a failure skips filling
                // and saving.
                bool ParseException = !DetectCodeAndParent(row, InsertImportedRecords, ImportObject);

                // The short-circuit order matters: properties are filled only on a loaded record,
                // and Update runs only when filling raised no error.
                if (!ParseException && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update())
                {
                    // After insert the new ID is written back into the file row, which the reload
                    // in the OK handler relies on.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;

                }
                else
                {
                    // Takes the last queued error for this row and then clears the table, so the
                    // next row's IsError checks start from an empty error list.
                    currentError = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (currentError > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(currentError);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(currentError);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(currentError);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

            }
            MyORIS_Interface.ProgressFinish();
            return ImportSucceeded;

        }
        /// <summary>
        /// Prepares ImportObject for one row: AddNew for inserts, or Get by the row's ID for
        /// updates; false means the record could not be prepared.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, ReturnToSupplier ImportObject)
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
                // For updates the row's ID column must name an existing record; GetIntValue turns
                // the cell text into the ID.
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the table count, then the key columns of each table in order, stopping at the
        /// first failure with an error queued.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            // With the two-entry ColumnNamesForImport, a file with one table or three tables fails
            // here with error code 0.
            if (this.ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(
                       0,
                       "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + this.ColumnNamesForImport.Length + "].",
                       MyORIS_Interface.GetInterfaceErrorDescription(1),
                       "",
                       ErrorTypeENUM.ErrorType_Error,
                       Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                       this.GetType().Name,
                       "CheckImportDataSetColumns",
                       "JaldaDor",
                       0);
                return false;
            }

            // Table 0 is checked before table 1, so a header problem is reported first.
            for (int i = 0; i < this.ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, this.ColumnNamesForImport))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks that the table has its required key columns; only the table number decides which
        /// columns, and the InsertImportedRecords and ColumnNamesForImport parameters are not read.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            // for parent and second table
            foreach (string ColumnName in pTableNumber == 0 ? new string[] { "OA_TransactionsID", "Has entries" } : new string[] { "OA_TransactionsID" })
            {
                // Every table must carry OA_TransactionsID, the key that joins item lines to their
                // document, and the header table "Has entries", which every header row reads.
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnName))
                {
                    // Error 51003 names the first missing column; checking stops there.
                    ActiveDatabase.ErrorAdd(
                        51003,
                        "",
                        "<T>Following columns have to be in import file:</T> " + ColumnName,
                        "",
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name,
                        "CheckImportDataTableColumns",
                        "JaldaDor",
                        0);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keyboard handling applies only outside MDI mode; it relies on KeyPreview being on so the
        /// form sees keys before the grid.
        /// </summary>
        private void FormReturnToSupplierOperations_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Escape closes only when DetectFocusOnFormControll reports true for this form.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            // Enter acts as Choose only when the Choose button is shown.
            if (e.KeyCode == Keys.Return && this.ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Runs the same selection code as the button, which also closes the form on
                // success.
                buttonOK_Click(null, null);
            }

        }


        /// <summary>
        /// Keeps the new sort so the refresh that follows sorting, and FormClosing, use it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a new style is saved right away; others are saved in FormClosing.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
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
        /// Receives a value from a grid extra button: "-1" asks for a full refresh, otherwise the
        /// value is a comma-separated list of IDs whose rows are reloaded from the database.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // Trim lets padded values such as " -1 " still mean a full refresh.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    // The refresh is marshalled to the grid's thread through Invoke.
                    dataTreeGridView1.Invoke((MethodInvoker)(() => { dataTreeGridView1.RefreshGrid(); }));
                }


                return;
            }

            ReturnToSupplier ForSyncronization = new ReturnToSupplier();
            DataTable TMPDataTable = new DataTable();
            // Loads just the listed records into a temporary table; e.ReturnValue is placed
            // directly in the IN clause.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, 0);
            // A true result from ShowErrorMessage stops here without touching the grid.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // For "5,9" this gives the two IDs "5" and "9", each synced separately.
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }


            // The grid is changed only inside Invoke, in the branch where InvokeRequired is true.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)(() =>
                {
                    DataTable dataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Copies each returned record from the temporary table into the grid's
                        // source table by ID.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref dataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                    // Moves the cursor to the first ID in the list.
                    dataTreeGridView1.SetCurrentCellByID(MyORIS_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                }));
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down, the same as the
            // arrow.
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// Replaces the grid's export: reloads the full document data, both header and item tables,
        /// for the current filter or for the selected records only, optionally reorders and trims
        /// columns, and writes it with ColumnNamesForImport.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Cancelling stops the grid from exporting only its own displayed table.
            e.Cancel = true;

            ReturnToSupplier ExportObject = new ReturnToSupplier();
            string ExportFilter = Filter;

            // Selected-records export swaps the current filter for an IN list of the selected IDs.
            if (e.ExportSelectedRecords)
            {
                ExportFilter = ExportObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, ExportObject.IDFieldName, true) + ")";
            }

            DataTable ExportDataTable = new DataTable();
            // The true argument is passed here but false in Init; the code after it reads both
            // ListDataSet.Tables[0] and [1], so this fill must produce the item table too.
            if (!ExportObject.ListFillData(ActiveDatabase, ref ExportDataTable, 0, ExportFilter, SORT_String, true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            VELVETRO.ExportData MyExportTool = new VELVETRO.ExportData();

            // Visible-columns export makes the header table follow the main grid's order and
            // visibility, and the item table follow the style stored under the update form's items
            // grid key.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[0], ExportObject.IDFieldName, dataTreeGridView1.treeGridView1, null, null);

                string MainGridXML = dataTreeGridView1.GetGridStyleXML("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                String[] ColumnNamesByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(MainGridXML);
                String[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(MainGridXML);
                // ID, OA_ManagerialEntriesID and OA_ItemsID are passed in the first list for the
                // item table.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[1], ExportObject.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, ColumnNamesByDisplayIndex, NotVisibleColumns);


            }

            // ColumnNamesForImport and the namespace are passed so the exported column names can
            // be translated and read back by the import.
            if (!MyExportTool.ExportDataSet(MyORIS_Interface, ExportObject.ListDataSet, e.ExportType, e.ExportFilePathAndName, this.ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, ExportObject.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            }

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
        /// Copies the full data of the selected documents, header and item tables, into the
        /// clipboard as a DataSet under the "System.Data.DataSet" format name.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable CopyingDatable = new DataTable();
            CopyingDatable = dataTreeGridView1.GetDataTableBySelectedRows();

            ReturnToSupplier ExportObject = new ReturnToSupplier();
            string CopyFilter = Filter;

            // Overwrites the filter set just above with an IN list of the selected rows' IDs.
            CopyFilter = ExportObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(CopyingDatable, ExportObject.IDFieldName, true) + ")";

            DataTable CopyTable = new DataTable();
            // Loads with the current sort; on failure nothing is placed in the clipboard.
            if (!ExportObject.ListFillData(ActiveDatabase, ref CopyTable, 0, CopyFilter, SORT_String, true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            DataSet CopyDataSet = ExportObject.ListDataSet;

            // Paste looks for the same format name, so both must stay identical.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", CopyDataSet));

        }
        /// <summary>
        /// Reads a DataSet from the clipboard and pastes it; if the clipboard holds no data object
        /// or no DataSet in that format, nothing happens.
        /// </summary>
        private void PasteFromClipboard()
        {
            // A null clipboard object becomes an empty DataObject so the format check below can
            // run without a null test.
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet CopyDataSet;
            if (iData.GetDataPresent("System.Data.DataSet"))
            {
                CopyDataSet = (DataSet)iData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, CopyDataSet);
        }
        /// <summary>
        /// True until the first pasted record that does not reflect information in entries has been
        /// handled, so the entries question is asked at most once per paste.
        /// </summary>
        bool FistrQuesTionInPaste;
        /// <summary>
        /// Answer for the current paste run; reset to false when ListPasteData finishes.
        /// </summary>
        bool CreateEntriesInCasePaste;

        /// <summary>
        /// Creates a new record for each pasted header row, using the import mapping in insert mode
        /// with IsImport false, appends a synced grid row for each one saved, and shows all errors
        /// together at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {

            // Nothing to paste when the data set has no tables or no header rows.
            if (PastedDataSet.Tables.Count == 0)
                return;

            int TotalResultsCount = PastedDataSet.Tables[0].Rows.Count;
            if (TotalResultsCount == 0)
            {
                return;
            }
            MyORIS_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int y = 0;
            ReturnToSupplier PasteObject = new ReturnToSupplier();

            int currentColumnIndex = this.dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the index of the first appended row, for example 10
            // rows already present put the cursor on row 10, the first pasted document.
            int currentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Arms the once-per-paste entries question in fillPropertiesFromImportRow.
            FistrQuesTionInPaste = true;
            // Collects errors from all records with the error table's own schema, while the live
            // table is emptied before each record.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(y);
                y += 1;
                // Moves errors left by the previous record aside, so the IsError checks for this
                // record see only its own errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Always inserts; pasting never updates the source documents.
                if (DetectCodeAndParent(row, true, PasteObject) && fillPropertiesFromImportRow(row, PastedDataSet, PasteObject, true, false) && PasteObject.Update())
                {

                    // Adds a row with only ID and Document number, which ListSynchronizeOneRecord
                    // then fills from the view.
                    DataRow drow = dataTreeGridView1.SourceDataTable.NewRow();
                    drow[PasteObject.IDFieldName] = PasteObject.ID;
                    drow["Document number"] = PasteObject.DocumentNumber;

                    dataTreeGridView1.SourceDataTable.Rows.Add(drow);
                    PasteObject.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable
                        , PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                }
            }
            dataTreeGridView1.RefreshStatistics();
            // Puts the cursor on the first pasted row at the column that was current before.
            dataTreeGridView1.SetCurrentCell(currentColumnIndex, currentRowIndex);
            CreateEntriesInCasePaste = false;
            MyORIS_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            // Restores all collected errors into the live table so a single ShowErrorMessage lists
            // every failed record.
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);

        }
        /// <summary>
        /// Copies one header row and its item lines from the data set into ImportObject. Item lines
        /// are matched by OA_TransactionsID for inserts and by the loaded record's ID for updates.
        /// Then, for imports, entries follow the Has entries column; for paste, they follow the
        /// record or the user's answer. Returns false when any error is queued.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, ReturnToSupplier ImportObject, bool InsertImportedRecords, bool IsImport = true)
        {
            // A row without an ID value cannot be matched to item lines, so it is rejected with
            // its 1-based row number in the message.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(
                    0,
                    "",
                    "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "CheckImportDataSetColumns",
                    "JaldaDor",
                    0);
                return false;
            }

            // Seller and supplier IDs are cleared before the codes are set, so the record is not
            // left with the IDs it was loaded with.
            ImportObject.SellerID = 0;
            ImportObject.SupplierID = 0;

            // Header fields are set only when their column exists in the header table; absent
            // columns leave the loaded or new values unchanged.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                DateTime DocDate;
                // An unparsable date queues an error, which makes the IsError checks further down
                // return false.
                if (DateTime.TryParse(row["Document date"].ToString(), out DocDate))
                {
                    ImportObject.DocumentDate = DocDate;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(
                    0,
                    "",
                    "Document date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "fillPropertiesFromImportRow",
                    "JaldaDor",
                    0);
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
            {
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Due date"))
            {
                try
                {
                    // The flag is set before parsing, and DueDate is assigned only when the text
                    // parses as a date.
                    ImportObject.IsDueDateNULL = true;
                    DateTime DueDate;
                    if (DateTime.TryParse(row["Due date"].ToString(), out DueDate))
                    {
                        ImportObject.DueDate = DueDate;
                    }
                }
                catch { }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Seller code"))
            {
                ImportObject.SellerCode = row["Seller code"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier code"))
            {
                ImportObject.SupplierCode = row["Supplier code"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier address"))
            {
                ImportObject.SupplierAddress = row["Supplier address"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver"))
            {
                ImportObject.Receiver = row["Receiver"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver address"))
            {
                ImportObject.ReceiverAddress = row["Receiver address"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
            {
                ImportObject.CostCentreName = row["Cost centre"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Parent account of supplier"))
            {
                ImportObject.ParentAccountOfSupplier = row["Parent account of supplier"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Purchased item return account"))
            {
                ImportObject.PurchasedItemReturnAccount = row["Purchased item return account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Expense account for item write off"))
            {
                ImportObject.ExpenseForWriteOffAccount = row["Expense account for item write off"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Expense account for fixed asset write off"))
            {
                ImportObject.ExpenseAccountForFixedAssetWriteOff = row["Expense account for fixed asset write off"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payed VAT account"))
            {
                ImportObject.PayedVATAccount = row["Payed VAT account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payed excise account"))
            {
                ImportObject.PayedExciseAccount = row["Payed excise account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency"))
            {
                ImportObject.Currency = row["Currency"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Rate"))
            {
                // GetDoubleValue is called with 8 for the rate, and with 8 again for register
                // quantities further down.
                ImportObject.Rate = MyORIS_Tools.GetDoubleValue(row["Rate"].ToString(), 8);
            }
            
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is rate fixed"))
            {
                ImportObject.IsRateFixed = MyORIS_Tools.GetBooleanValue(row["Is rate fixed"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.DocumentComment = row["Comment"].ToString();
            }           
            // RS identifiers, numbers and Status are taken only during an import started from the
            // import button or menu; a paste leaves them unset.
            if (IsExportImport)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_Waybill_ID"))
                {
                    ImportObject.RS_Waybill_ID = MyORIS_Tools.GetIntValue(row["RS_Waybill_ID"].ToString());
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_VAT_ID"))
                {
                    ImportObject.RS_VAT_ID = MyORIS_Tools.GetIntValue(row["RS_VAT_ID"].ToString());
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Waybill number"))
                {
                    ImportObject.RS_Waybill_Number = row["RS Waybill number"].ToString();
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS VAT number"))
                {
                    ImportObject.RS_VAT_Number = row["RS VAT number"].ToString();
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Tax document number"))
                {
                    ImportObject.RS_TaxDocument_Number = row["RS Tax document number"].ToString();
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_TaxDocument_ID"))
                {
                    ImportObject.RS_TaxDocument_ID = MyORIS_Tools.GetIntValue(row["RS_TaxDocument_ID"].ToString());
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
                {
                    ImportObject.Status = MyORIS_Tools.GetStringValue(row["Status"].ToString());
                }
            }
            // The Checked column marks which item lines survive: all existing lines are unchecked,
            // lines from the file are checked, and unchecked lines are deleted afterwards.
            if (!MyORIS_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
            {
                ImportObject.ItemsView.Columns.Add("Checked", typeof(bool));
            }
            // Read here from the header row, so the Has entries column must exist; the column
            // check guarantees that for imports.
            bool ThereAreEntries = MyORIS_Tools.GetBooleanValue(row["Has entries"].ToString());
            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                ImportObject.ItemsView.Rows[i]["Checked"] = false;
            }
            if (InsertImportedRecords)
            {
                // Finds the file's item lines for this header by its OA_TransactionsID value,
                // compared as text.
                DataRow[] ChooseRow = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");

                // A header without item lines is an error only for imports; a pasted document may
                // have none.
                if (ChooseRow.Length == 0 && IsImport)
                {
                    ActiveDatabase.ErrorAdd(
                        51195,
                        "",
                        "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.",
                        MyORIS_Tools.ErrorCommand,
                         ErrorTypeENUM.ErrorType_Error,
                         Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                         this.GetType().Name,
                         "fillPropertiesFromImportRow",
                         "JaldaDor",
                         0);

                    // The error is written into the row and cleared from the database table at
                    // once, so it does not cause the IsError check below to fail.
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }

                // For inserts every matched line becomes a new ItemsView row.
                for (int j = 0; j < ChooseRow.Length; j++)
                {
                    ImportObject.ItemsView.Rows.Add(new object[] { });
                    int position = ImportObject.ItemsView.Rows.Count - 1;
                    ImportObject.ItemsView.Rows[position]["Checked"] = true;
                    // Each field copy has its own empty catch, so a column missing from the file
                    // or from ItemsView skips just that field.
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["OA_ItemsID"] = ChooseRow[j]["OA_ItemsID"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Supplier item code"] = ChooseRow[j]["Supplier item code"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Supplier item name"] = ChooseRow[j]["Supplier item name"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Supplier item unit"] = ChooseRow[j]["Supplier item unit"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["VATRate"] = ChooseRow[j]["VATRate"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["ExciseRate"] = ChooseRow[j]["ExciseRate"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Quantity"] = ChooseRow[j]["Quantity"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Unit"] = ChooseRow[j]["Unit"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Price"] = ChooseRow[j]["Price"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["VAT"] = ChooseRow[j]["VAT"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Excise"] = ChooseRow[j]["Excise"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Amount"] = ChooseRow[j]["Amount"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Item type"] = ChooseRow[j]["Item type"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Register parent account"] = ChooseRow[j]["Register parent account"];
                    }
                    catch { }

                    try
                    {
                        // Register quantity is copied only when non-zero, for example 0 or an
                        // empty cell leaves the ItemsView value as it was.
                        if (MyORIS_Tools.GetDoubleValue(ChooseRow[j]["Quantity in register unit"].ToString(), 8) != 0)
                        {
                            ImportObject.ItemsView.Rows[position]["Quantity in register unit"] = ChooseRow[j]["Quantity in register unit"];
                        }
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Cost centre"] = ChooseRow[j]["Cost centre"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Item write-off expense account"] = ChooseRow[j]["Item write-off expense account"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Comment"] = ChooseRow[j]["Comment"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Cost unit"] = ChooseRow[j]["Cost unit"];
                    }
                    catch { }
                }
            }
            else
            {
                // For updates the file lines are matched against the ID of the record that Get
                // loaded.
                DataRow[] ChooseRow = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");

                if (ChooseRow.Length == 0 && IsImport)
                {
                    ActiveDatabase.ErrorAdd(
                    51195,
                    "",
                    "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.",
                    MyORIS_Tools.ErrorCommand,
                     ErrorTypeENUM.ErrorType_Error,
                     Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                     this.GetType().Name,
                     "fillPropertiesFromImportRow",
                     "JaldaDor",
                     0);

                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                    ActiveDatabase.ErrorDataTable.Rows.Clear();

                }

                for (int j = 0; j < ChooseRow.Length; j++)
                {
                    // A line is matched to an existing item line by OA_ManagerialEntriesID;
                    // without a match, -1, a new row is appended.
                    int ManagerialEntriesID = MyORIS_Tools.GetIntValue(ChooseRow[j]["OA_ManagerialEntriesID"].ToString());
                    int position = MyORIS_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", ManagerialEntriesID.ToString(), 0, false);
                    if (position == -1)
                    {
                        ImportObject.ItemsView.Rows.Add(new object[] { });
                        position = ImportObject.ItemsView.Rows.Count - 1;
                    }
                    // Marks the line as kept, whether it was updated or added.
                    ImportObject.ItemsView.Rows[position]["Checked"] = true;
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["OA_TransactionsID"] = ChooseRow[j]["OA_TransactionsID"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["OA_ItemsID"] = ChooseRow[j]["OA_ItemsID"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["OA_StockUnitsID"] = ChooseRow[j]["OA_StockUnitsID"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Supplier item code"] = ChooseRow[j]["Supplier item code"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Supplier item name"] = ChooseRow[j]["Supplier item name"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Supplier item unit"] = ChooseRow[j]["Supplier item unit"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["VATRate"] = ChooseRow[j]["VATRate"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["ExciseRate"] = ChooseRow[j]["ExciseRate"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Quantity"] = ChooseRow[j]["Quantity"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Unit"] = ChooseRow[j]["Unit"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Price"] = ChooseRow[j]["Price"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["VAT"] = ChooseRow[j]["VAT"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Excise"] = ChooseRow[j]["Excise"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Amount"] = ChooseRow[j]["Amount"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Item type"] = ChooseRow[j]["Item type"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Register parent account"] = ChooseRow[j]["Register parent account"];
                    }
                    catch { }

                    try
                    {
                        if (MyORIS_Tools.GetDoubleValue(ChooseRow[j]["Quantity in register unit"].ToString(), 8) != 0)
                        {
                            ImportObject.ItemsView.Rows[position]["Quantity in register unit"] = ChooseRow[j]["Quantity in register unit"];
                        }
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Cost centre"] = ChooseRow[j]["Cost centre"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Item write-off expense account"] = ChooseRow[j]["Item write-off expense account"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Comment"] = ChooseRow[j]["Comment"];
                    }
                    catch { }
                    try
                    {
                        ImportObject.ItemsView.Rows[position]["Cost unit"] = ChooseRow[j]["Cost unit"];
                    }
                    catch { }
                }

            }


            // Lines still unchecked were not in the file, so an update removes them from the
            // document.
            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                if (!MyORIS_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[i]["Checked"].ToString()))
                {
                    ImportObject.ItemsView.Rows[i].Delete();
                }
            }
            // Commits the deletions so deleted rows no longer appear in ItemsView.
            ImportObject.ItemsView.AcceptChanges();
            // Any error queued while filling, such as a bad date, stops here before entries are
            // built.
            if (ActiveDatabase.IsError())
                return false;

            // add entries

            if (IsImport)
            {
                // For imports the Has entries column decides whether entries are built or cleared.
                if (ThereAreEntries)
                {
                    ImportObject.CreateTransactionEntries();
                }
                else
                {
                    ImportObject.ClearTransactionEntries();
                }
            }
            else
            {
                // On paste, a document that already reflects information in entries gets them.
                // Otherwise the user is asked once per paste run, unless the stored "do not show"
                // setting is on; then the stored "always create" setting decides.
                if (!ImportObject.ReflectInformationInEntries)
                {
                    // The question or the stored choice is settled once per paste run, at the
                    // first pasted record that does not reflect information in entries.
                    if (FistrQuesTionInPaste)
                    {
                        
                        // The "do not show" setting is read under the update form's key, so both
                        // places share one stored choice.
                        bool DoNotShowThisMessage = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormReturnToSupplierOperationUpdate-CreateEntries", "False", MyORIS_Interface,true));
                        if (!DoNotShowThisMessage)
                        {
                            
                            // Asks whether to create entries; OK sets the answer for the rest of
                            // this paste.
                            FormManagerialEntryQuestion formManagerialEntryQuestion = new FormManagerialEntryQuestion("FormReturnToSupplierOperationUpdate", ActiveDatabase, MyORIS_Interface, false);
                            DialogResult dialogResult = formManagerialEntryQuestion.ShowDialog();
                            if (dialogResult == DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else
                        {
                            // With the question suppressed, a second setting holds the stored
                            // "always create" choice.
                            CreateEntriesInCasePaste = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormReturnToSupplierOperationUpdate-CreateEntries. Always create accounting entries.", "False", MyORIS_Interface, true));
                        }
                    }
                    FistrQuesTionInPaste = false;
                }
                // Entries are built for records that already reflect information in entries or
                // when the paste answer says so.
                if (ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste)
                    ImportObject.CreateTransactionEntries();
            }

            if (ActiveDatabase.IsError())
                return false;

            return true;
        }

        /// <summary>
        /// The grid's own copy and paste are routed to the clipboard DataSet handling here.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        /// <summary>
        /// Opens the binary documents dialog for the current record and, after it closes, re-syncs
        /// that row, since attachments can change what the view shows.
        /// </summary>
        private void ShowAttach()
        {
            int ID = 0;
            // Nothing happens when no row is current.
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }

            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyReturnToSupplierOperation.IDFieldName].ToString());

            FormBinaryDocuments formBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ID, 0, 0, false, 0, 0, 0, 0);
            // Modal, so the row sync below runs only after the dialog is closed.
            formBinaryDocuments.ShowDialog();
            MyReturnToSupplierOperation.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, MyReturnToSupplierOperation.ViewName, MyReturnToSupplierOperation.IDFieldName, ID);

        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        String[] VATTypes = new String[4];
        /// <summary>
        /// Replaces stored VAT type numbers in the two VAT type columns with their translated
        /// names; for example a stored 2 shows VATTypes[3].
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int type = 0;
            try
            {
                DataGridViewRow Row = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Owner VAT type":
                        type = MyORIS_Tools.GetIntValue(Row.Cells["Owner VAT type"].Value.ToString());
                        // Values outside -1 to 2 are left as stored.
                        if (type >= -1 && type <= 2)
                        {
                            e.Value = VATTypes[type + 1];
                        }
                        break;
                    case "DebitorCreditor VAT type":
                        type = MyORIS_Tools.GetIntValue(Row.Cells["DebitorCreditor VAT type"].Value.ToString());
                        if (type >= -1 && type <= 2)
                        {
                            e.Value = VATTypes[type + 1];
                        }
                        break;
                }
            }
            catch { }
        }
        #region group
        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        #endregion

        /// <summary>
        /// Replaces the grid's log view with the record log form for the OA_Transactions record of
        /// the given row, or record 0 when no row is given.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            // Cancels the grid's own log display.
            e.Cancel = true;
            int RecID = 0;
            if (e.RowIndex >= 0)
            {
                // The log is keyed by OA_TransactionsID read from the source table row.
                RecID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }

            FormRecordLog f = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", RecID, true, "");
            // A restore requested in the log form is carried out by EventMaintRestoreLog.
            f.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            f.Owner = MyVELVETRO_Tools.GetParentForm(this);
            f.Show();
        }

        /// <summary>
        /// Restores the operations of the chosen log entries; each restored record is reported
        /// through AfterRestoreLog.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs, "ReturnToSupplier");
        }

        /// <summary>
        /// Adds a placeholder row for the restored ID, fills it from the view and moves the cursor
        /// to it.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int currentColumnIndex = this.dataTreeGridView1.GetGridViewColIndex();

            DataRow TmpRow = dataTreeGridView1.SourceDataTable.NewRow();

            // A row with only the ID lets ListSynchronizeOneRecord fill the rest.
            TmpRow[MyReturnToSupplierOperation.IDFieldName] = e.IDValue;

            dataTreeGridView1.SourceDataTable.Rows.Add(TmpRow);

            MyReturnToSupplierOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyReturnToSupplierOperation.ViewName, MyReturnToSupplierOperation.IDFieldName, e.IDValue);

            int currentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyReturnToSupplierOperation.IDFieldName, e.IDValue.ToString(), 0, false, false);

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(currentColumnIndex, currentRowIndex);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Releases the data, helpers and grid after closing; the forced collection runs only when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void FormReturnToSupplierOperations_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyReturnToSupplierOperation.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

        }

    }
}
