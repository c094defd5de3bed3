/*
 * Lists fixed-asset records in a tree grid and lets the user add, edit, delete, copy, paste,
 * import, export and attach documents to them, either as an MDI child or as a selection dialog
 * with a Choose button. A constructor stores the database handle and show mode, then Init loads
 * the list through MyFixedAssets with the current Filter and SORT_String and binds it to
 * dataTreeGridView1. From then on the grid raises events that this form handles: it writes each
 * change back through the FixedAssets business object and resynchronises the affected rows.
 * Filter, FilterXML and SORT_String are shared state that refresh, copy and export reuse, and
 * FormClosing saves them under keys that depend on the show mode. In dialog mode the Choose button
 * gathers the selected IDs into SelectedIDs, which FormClosing passes to GetFixedAssetsID
 * subscribers together with OKClicked.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormFixedAssets : Form, TranslateMDI
    {
        #region Events

        /// <summary>
        /// Raised from FormFixedAssets_FormClosing on every close, not only after Choose, so
        /// subscribers read the OK flag in the event args before using the IDs it carries.
        /// </summary>
        public event GetFixedAssetsIDEventHandler GetFixedAssetsID;

        /// <summary>
        /// Raises GetFixedAssetsID through the usual protected virtual pattern, so a derived form
        /// can intercept or extend the notification by overriding this method.
        /// </summary>
        protected virtual void OnGetFixedAssetsID(GetFixedAssetsIDEventArgs e)
        {
            // An event with no subscribers is a null delegate and invoking it would throw, so the
            // call happens only when at least one handler is attached.
            if (GetFixedAssetsID != null)
            {
                GetFixedAssetsID(this, e);
            }
        }

        #endregion Events

        #region Variables

        /// <summary>
        /// Database name taken from the active database, used only to build per-database settings
        /// keys. The MDI key is Name + "/" + DBName and the selection key is Name + "/Selection" +
        /// DBName, with no slash after Selection: for a database called Acc the keys are
        /// "FormFixedAssets/Acc" and "FormFixedAssets/SelectionAcc".
        /// </summary>
        private string DBName;
        /// <summary>
        /// Business-layer database handle shared with every business object this form creates. It
        /// also collects errors through ErrorAdd and ErrorDataTable, which ShowErrorMessage later
        /// displays and clears.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Resource manager returned by TranslateMDIForm. It stays null until Init calls
        /// TranslateMDIForm, and the enum translation loops in Init and the delete error path
        /// depend on it being set.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Picks which of the two connection fields a constructor fills; only the matching one is
        /// assigned and the other stays null.
        /// </summary>
        private bool isDBCompactEdition;
        /// <summary>
        /// Host interface used for progress reporting, settings storage, translation and error
        /// display; it is passed to nearly every helper and child form.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Set only by the second constructor, whose default is true. The first constructor never
        /// assigns it, so it stays false there and Init hides Choose and Close in dialog mode.
        /// </summary>
        private bool ShowChooseButton;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose this holds the ID of the last row in the selected-row list, because the
        /// loop in buttonOK_Click overwrites it on each pass.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Becomes true only in buttonOK_Click after at least one row is selected; FormClosing
        /// passes it on so listeners can tell a choice from a plain close.
        /// </summary>
        private bool OKClicked;
        /// <summary>
        /// Server time, fetched in Init and again before every grid refresh. CellFormatting
        /// compares each row's expiration date against its date part to colour expired assets.
        /// </summary>
        private DateTime ServerDate;

        #region Task menu

        /// <summary>
        /// Passed unchanged to SetDataSourse together with the toolstrips and the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "80814BA8-1EF8-4908-A065-D190433C7B9C";

        #endregion Task menu

        #region Import 

        /// <summary>
        /// Two comma-separated column lists, one per import table: the first is the main asset
        /// table and the second the item locations table. Its length of 2 is the exact table count
        /// CheckImportDataSetColumns demands, each entry drives BackTranslateDatatableColumns for
        /// the table with the same index, and the whole array also goes to ExportDataSet and the
        /// import result form.
        /// </summary>
        private string[] ColumnNamesForImport = {
      "OA_ItemsID,Code,Name,Depreciation accrue method,Item groups,Inventory number,Production date,Income date,Date functioning began,Date of expiration,Close date,Balance cost,Quantity,Liquidation value,Service life,Production quantity service life,Production quantity charging period,Remained months quantity service life,Year depreciation coefficient,Charging months quantity,Depreciation cost,Depreciation accrue amount,Total wear,Balance cost revaluation amount,VAT,Balance cost parent account,Department,Comment,Unit,Manufacturer number,Written off,Total wear by purchase document,Transmetted,Sale price,Currency,OA_DebitorCreditorID,Wear accrue parent account,Not valuable,Cost centre,Total wear revaluation amount,Identity number,Closed by desintegration,Closed by integration,VAT type,Manufacturer,Calculate_E,Calculate_G,Calculate_S,Item write-off expense account,Cost unit,Cost unit code,Item group code,Technical datas",
      "OA_ItemsID,OA_ItemLocationsID,Cost centre,Location"
                                        };

        #endregion Import 

        #region Filter String

        /// <summary>
        /// Filter in the XML form produced by the grid's filter form. Filter holds the WHERE clause
        /// derived from it, and FormClosing saves this XML in MDI mode so Init can restore it next
        /// time.
        /// </summary>
        private string FilterXML = "";

        #endregion

        #region Sort String

        /// <summary>
        /// Current sort expression, replaced whenever the grid's sort form finishes
        /// (AfterConstructSort). Refresh, copy and export all pass it to ListFillData, and
        /// FormClosing saves it.
        /// </summary>
        private string SORT_String = "";

        #endregion Sort String

        #region Filter String For Int

        /// <summary>
        /// WHERE clause used for loading and refreshing. In dialog mode the second constructor
        /// first stores the caller's filter text here, and Init treats that text as filter XML and
        /// overwrites this field with the WHERE clause built from it.
        /// </summary>
        private string Filter = "";

        #endregion Filter String For Int

        /// <summary>
        /// Helper objects owned by the form; FormFixedAssets_FormClosed disposes all four.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Business object used for the list, for single-record edits in BeforeStartUpdate and for
        /// the ID field and view names. Each edit reloads it with Get, so whatever it held before
        /// is replaced.
        /// </summary>
        private OA_BusinessObject.FixedAssets MyFixedAssets = new OA_BusinessObject.FixedAssets();
        private OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
        /// <summary>
        /// List data loaded by Init and reloaded by RefreshGrid, always passed by ref so the
        /// business object can supply the table. After a reload, handlers hand it back to the grid
        /// through e.pDatatable.
        /// </summary>
        private System.Data.DataTable DataTable = new System.Data.DataTable();

        /// <summary>
        /// Translated names for VAT type values 0 to 2, filled in Init by casting each index to
        /// VATTypeItemENUM; CellFormatting shows them in place of the stored number.
        /// </summary>
        private string[] VATTypes = new string[3];

        /// <summary>
        /// Comma-separated record IDs. On input it lists the rows to preselect when the form loads;
        /// on Choose it is rebuilt from the grid selection, for example "7,9" for two selected rows
        /// with those IDs.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Translated names for depreciation accrue methods 0 to 6, indexed by the stored method
        /// value and used by CellFormatting for display.
        /// </summary>
        private string[] DepreciationAccrueTypes = new string[7];

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Constructor used without any preselection, filter or sort. It leaves ShowChooseButton
        /// false and does not touch ShowInTaskbar, then builds the controls and loads the list.
        /// </summary>
        public FormFixedAssets(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only one connection field is filled, matching the database edition; the other one
            // stays null for the life of the form.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Designer controls must exist before Init, because Init resizes, shows and binds
            // them.
            InitializeComponent();
            //Constructs form strings
            try
            {
                // Init runs inside the constructor, so a failure is recorded in ActiveDatabase's
                // error list instead of being thrown; the form is still created, and
                // FormFixedAssets_Load shows the recorded errors when the form opens.
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }


        }

        /// <summary>
        /// Constructor for selection use: pSelectedIDs is a comma-separated list of rows to
        /// preselect, pFilter_String is filter XML that Init converts to a WHERE clause, an empty
        /// pSORT_String makes Init load the saved selection sort, and pShowChooseButton controls
        /// whether Choose and Close are shown.
        /// </summary>
        public FormFixedAssets(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }


            //Constructs form strings
            try
            {
                // Same error handling as the first constructor: an Init exception becomes an entry
                // in ActiveDatabase's error list rather than a failed construction.
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }

        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Init
        /// </summary>
        private void Init()
        {
            // Server time is read first so that CellFormatting already has a date to compare
            // against when the grid paints its first rows.
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            //--------------------
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode: a wait cursor for the load, no minimum size, no dialog buttons, and a
                // grid that fills the whole client area, because the toolstrips keep their
                // designer setting Visible = false in this branch.
                Cursor.Current = Cursors.WaitCursor;

                // Clears the designer minimum of 500 x 452 so the child window can be sized freely
                // inside the MDI parent.
                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;

            }
            else
            {

                // Dialog mode uses the application-wide wait cursor, and DoEvents lets the cursor
                // change take effect before the long load starts; the cursor is reset near the end
                // of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                // Shows the three toolstrips and turns AutoSize off so their designer widths stay
                // fixed, which the position arithmetic below relies on.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // Lays the strips side by side: with toolStripAction at X 0 and 156 wide,
                // toolStripTools starts at X 156, and with its width of 322 toolStripMiscellaneous
                // starts at X 478.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts directly under the action strip: Y 0 plus its height of 25 gives
                // Y 25.
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without Choose and Close the grid reaches down over the button row: with the
                    // button at Y 389 and 24 high and a 25-high strip at Y 0, the height is 389 -
                    // 0 - 25 + 24 - 2 = 386.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons visible the grid stops above them: 389 - 0 - 25 - 2 = 362
                    // with the designer sizes.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }

            }

            // Turns on the grid features whose commands are served by this form's menu items,
            // toolbar buttons and event handlers below.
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
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            //--------------------
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                //Build where from Filter_String
                this.MinimumSize = new System.Drawing.Size(0, 0);

                // MDI mode restores the last filter XML that FormClosing saved under the
                // Name/DBName key, turns it into the WHERE clause used for loading, and then
                // restores the sort from the same key.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Dialog mode ignores saved filters: the caller's filter text is taken as the XML
                // and converted to a WHERE clause, and the saved selection sort is used only when
                // the caller passed no sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }


            // Loads the list into the DataTable field by ref using Filter and SORT_String. A false
            // result shows the errors but does not stop Init, so the grid is still bound to
            // whatever table came back.
            if (MyFixedAssets.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, 0, false) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }


            // Tells the grid which namespace's resources to use when it translates its own texts.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the table and passes the grid everything it needs to run its own filter, sort,
            // toolbar and menu handling: view name, form name, filter XML, sort, both toolstrips,
            // the Tools menu and the task menu GUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyFixedAssets.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Translation has to come before the two loops below, because it is what sets LocRM,
            // which they pass to TranslateString.
            TranslateMDIForm();

            // Fills the VAT names by converting each index 0 to 2 to its VATTypeItemENUM name and
            // translating that name; CellFormatting relies on this array being filled before the
            // grid paints.
            for (int i = 0; i < 3; i++)
            {
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeItemENUM)i).ToString(), LocRM);
            }

            // Same approach for the seven depreciation methods; the range 0 to 6 matches the
            // bounds check in CellFormatting and the values listed in the import validation
            // message.
            for (int i = 0; i < 7; i++)
            {
                DepreciationAccrueTypes[i] = MyVELVETRO_Tools.TranslateString(((DepreciationAccrueMethodENUM)i).ToString(), LocRM);
            }

            //--------------------
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // Each mode resets the cursor the same way it set it at the start of Init.
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            //Show Error
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// RefreshGrid
        /// </summary>
        private void RefreshGrid()
        {
            // Reload used after a filter change and before a grid refresh. It drops the old table,
            // runs a forced garbage collection only when the database setting EnableLaunchGCC is
            // "1", and then lets ListRefresh fill the field again by ref with the current Filter
            // and SORT_String. Callers copy the field into e.pDatatable afterwards.
            DataTable = null;
            //GCC
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            //--------------------
            MyFixedAssets.ListRefresh(ref DataTable, Filter, SORT_String, false);
            //Show Error
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

        }

        /// <summary>
        /// Translate MDI Form
        /// </summary>
        public void TranslateMDIForm()
        {
            // Public because the form implements TranslateMDI, so the host can also call it to
            // retranslate the form; the resource manager it returns becomes LocRM, which enum
            // translation and error display use.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }
        #endregion Methods

        #region Events

        /// <summary>
        /// First display: restores the saved form options, shows any errors recorded during
        /// construction (including a failed Init), focuses the inner grid, and selects the rows
        /// whose IDs are listed in SelectedIDs.
        /// </summary>
        private void FormFixedAssets_Load(object sender, EventArgs e)
        {
            //Restore form Options from user interface
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Errors from the constructor could not be shown earlier, so they are shown here once
            // the window exists.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            //Select first row and first column
            dataTreeGridView1.treeGridView1.Select();
            // Matches the preselection IDs against the IDFieldName column; this is how a dialog
            // opened from another form highlights the currently chosen asset.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyFixedAssets.IDFieldName);

        }
        /// <summary>
        /// Saves the view state, then notifies listeners. This runs before FormClosed disposes the
        /// grid, which is why the grid style can still be saved here.
        /// </summary>
        private void FormFixedAssets_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MDI mode saves both filter XML and sort under the Name/DBName key, the same keys
            // Init reads back when the MDI form opens.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);

                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                // Dialog mode saves only the sort, under the Selection key that Init reads when no
                // sort is passed in; a filter passed in by a caller is never saved.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            // Grid style is saved on every close, not only after a style change.
            dataTreeGridView1.SaveGridStyle();
            //Save forms options in to user interface
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            //Fires event trigger when need to return acquired IDs
            OnGetFixedAssetsID(new GetFixedAssetsIDEventArgs(SelectedIDs, OKClicked));


        }


        /// <summary>
        /// Runs after the user confirms the grid's filter form. It stores the new XML (so
        /// FormClosing saves it), derives the WHERE clause, reloads the data and hands the new
        /// table back to the grid through e.pDatatable.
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
        /// Cancels the grid's built-in row insert and opens the full update dialog in add mode
        /// (action 0) instead, forwarding the grid's add-child flag.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Refreshes the server time before reloading so that expiry colouring is based on the
        /// current date, then hands the new table back to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called once per row being deleted. The first call starts a progress bar sized to all
        /// rows marked for deletion; AfterEndDelete finishes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // delete item
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // Reads the record ID from SourceDataTable at the grid's row index; int.Parse throws
            // if the ID cell is empty. When Delete returns false, the progress bar is closed,
            // e.Cancel tells the grid not to remove the row, and the database errors are shown.
            if (MyFixedAssets.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyFixedAssets.IDFieldName].ToString()), ActiveDatabase, true) == false)
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                //Show Error
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // Reports progress after every row, including one whose delete just failed.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Commits an in-cell edit. It reloads the current row's record, changes only the property
        /// for the edited column, and writes the record back with Update; columns that are not
        /// listed still go through Get and Update unchanged.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {

            // The record is chosen by the grid's CurrentRowIndex, not by an index carried in the
            // event arguments.
            int UpdatedID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyFixedAssets.IDFieldName].ToString());

            // Loading the record fresh ensures that Update writes the stored values for every
            // other field, not values left over from an earlier edit or picker.
            MyFixedAssets.Get(UpdatedID, ActiveDatabase, true);
            switch (e.ColumnName)
            {
                case "Code":
                    MyFixedAssets.Code = e.NewValue;
                    break;
                case "Name":
                    MyFixedAssets.Name = e.NewValue;
                    break;
                // Lookup pattern used by several columns: TagValue holds the ID chosen in the
                // drop-down or picker. With an empty tag, the ID is changed only if the text
                // actually changed; for example, clearing "Unit" from "pcs" to empty sets the ID
                // from the empty tag and blanks the cell text, while re-entering the same text
                // without a pick leaves the record untouched.
                case "Item groups":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        // When no ID was picked, the displayed text is blanked, so the cell never
                        // shows a name that no ID stands behind.
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                case "Manufacturer":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.OA_ManufacturersID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                // Numeric columns are converted with GetDoubleValue using the same precision
                // argument 8 that the import path uses.
                case "Quantity":
                    MyFixedAssets.Quantity = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Unit":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                case "Inventory number":
                    MyFixedAssets.InventoryNumber = e.NewValue;
                    break;
                case "Production date":
                    // A null value clears the date by setting the NULL flag. Any other text goes
                    // through DateTime.Parse, which throws on text it cannot read, before
                    // GetDateTimeValue normalises it.
                    if (e.NewValue != null)
                    {
                        MyFixedAssets.IsProductionDateNULL = false;
                        MyFixedAssets.ProductionDate = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(e.NewValue), true);
                    }
                    else
                    {
                        MyFixedAssets.IsProductionDateNULL = true;
                    }
                    break;
                case "Income date":
                    if (e.NewValue != null)
                    {
                        MyFixedAssets.IsIncomeDateNULL = false;
                        MyFixedAssets.IncomeDate = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(e.NewValue), true);
                    }
                    else
                    {
                        MyFixedAssets.IsIncomeDateNULL = true;
                    }
                    break;
                case "Date functioning began":
                    if (e.NewValue != null)
                    {
                        MyFixedAssets.IsDateFunctioningBeganNULL = false;
                        MyFixedAssets.DateFunctioningBegan = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(e.NewValue), true);
                    }
                    else
                    {
                        MyFixedAssets.IsDateFunctioningBeganNULL = true;
                    }

                    break;
                case "Close date":
                    if (e.NewValue != null)
                    {
                        MyFixedAssets.IsCloseDateNULL = false;
                        MyFixedAssets.CloseDate =MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(e.NewValue), true);
                    }
                    else
                    {
                        MyFixedAssets.IsCloseDateNULL = true;
                    }
                    break;
                case "Date of expiration":
                    if (e.NewValue != null)
                    {
                        MyFixedAssets.IsDateOfExpirationNull = false;
                        MyFixedAssets.DateOfExpiration = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(e.NewValue), true);
                    }
                    else
                    {
                        MyFixedAssets.IsDateOfExpirationNull = true;
                    }
                    break;
                case "Balance cost":
                    MyFixedAssets.BalanceCost = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Liquidation value":
                    MyFixedAssets.LiquidationValue = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Service life":
                    MyFixedAssets.ServiceLife = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Production quantity service life":
                    MyFixedAssets.ProductionQuantityServiceLife = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Production quantity charging period":
                    MyFixedAssets.ProductionQuantityChargingPeriod = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Remained months quantity service life":
                    MyFixedAssets.RemainedMonthsQuantityServiceLife = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Year depreciation coefficient":
                    MyFixedAssets.YearDepreciationCoefficient = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Charging months quantity":
                    MyFixedAssets.ChargingMonthsQuantity = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Depreciation cost":
                    MyFixedAssets.DepreciationCost = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Depreciation accrue amount":
                    MyFixedAssets.DepreciationAccrueAmount = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Total wear":
                    MyFixedAssets.TotalWear = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Total wear revaluation amount":
                    MyFixedAssets.TotalWearRevaluationAmount = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                // The responsible person is stored as OA_DebitorCreditorID, the same field that
                // the "Responsible person" picker and the import column of that name fill.
                case "Responsible person":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                case "Department":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.OA_EmployeeDepartmentID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                case "Balance cost parent account":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.BalanceCostParentAccountOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                case "Wear accrue parent account":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.TotalWearOA_AccounstID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                case "Item write-off expense account":
                    // This column stores account text rather than an ID, unlike the two
                    // parent-account columns above.
                    MyFixedAssets.ItemWriteOffExpenseAccount = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    break;
                case "VAT":
                    MyFixedAssets.VAT = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Comment":
                    MyFixedAssets.Comment = e.NewValue;
                    break;
                // Same null or parse rule as the other date columns.
                case "Transmetted":
                    if (e.NewValue != null)
                    {
                        MyFixedAssets.IsTransmettedNULL = false;
                        MyFixedAssets.Transmetted = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(e.NewValue), true);
                    }
                    else
                    {
                        MyFixedAssets.IsTransmettedNULL = true;
                    }
                    break;
                case "Cost centre":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                // Both cost unit columns change the same OA_CostUnitID, so editing either the name
                // or the code picks the same record.
                case "Cost unit":
                case "Cost unit code":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        e.NewValue = e.TagValue == "" ? "" : e.NewValue;
                    }
                    break;
                // Check columns reuse the lookup guard, but the value comes from the new cell text
                // through GetBooleanValue and the tag is not used.
                case "Closed by desintegration":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.ClosedByDesintegration = MyDORVOTRO_Tools.GetBooleanValue(e.NewValue);
                    }
                    break;
                case "Closed by integration":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.ClosedByIntegration = MyDORVOTRO_Tools.GetBooleanValue(e.NewValue);
                    }
                    break;
                case "Written off":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.WrittenOff = MyDORVOTRO_Tools.GetBooleanValue(e.NewValue);
                    }
                    break;
                case "Not valuable":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.NotValuable = MyDORVOTRO_Tools.GetBooleanValue(e.NewValue);
                    }
                    break;
                case "Manufacturer number":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.ManufacturerNumber = e.NewValue;
                    }
                    break;
                case "Total wear by purchase document":
                    MyFixedAssets.TotalWearByPurchaseDocument = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                case "Sale price":
                    MyFixedAssets.SalePrice = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
                // Currency is stored as its code text; the currency picker puts that text itself
                // into TagValue instead of an ID.
                case "Currency":
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyFixedAssets.Currencies = e.NewValue;
                    }
                    break;
                case "Balance cost revaluation amount":
                    MyFixedAssets.BalanceCostRevaluationAmount = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8);
                    break;
            }

            // One Update per edited cell; any error it records is shown right away.
            MyFixedAssets.Update();
            //Show Error
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Handles the cell's button: opens the matching picker form as a dialog with the row's
        /// current ID preselected. On OK it takes the first returned ID, stores it in e.TagValue
        /// and writes the display text into the cell editor, so BeforeStartUpdate receives both
        /// when the edit is committed.
        /// </summary>
        private void dataTreeGridView1_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {

            switch (e.ColumnName)
            {
                case "Item groups":
                    {
                        // The preselected ID comes from the hidden ID column of the first selected
                        // row; indexing [0] throws if no row is selected.
                        string ItemGroupID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_ItemGroupID"].ToString();

                        FormItemGroup frmItemGroup = new FormItemGroup(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ItemGroupID, "", "", true);
                        if (frmItemGroup.ShowDialog() == DialogResult.OK)
                        {
                            // Pickers return comma-separated IDs, and only the first is used: a
                            // return of "12,15" gives ID 12 and a name lookup with WHERE
                            // "OA_ItemGroupID=12".
                            string[] RetValList = frmItemGroup.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                MyFixedAssets.OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(RetValList[0]);
                                e.TagValue = MyFixedAssets.OA_ItemGroupID.ToString();
                                // GetValue reads a single column of a single row by WHERE text,
                                // passing both connections and the command timeout so it works
                                // with either database edition.
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_ItemGroup", "OA_ItemGroupID=" + RetValList[0],
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                case "Manufacturer":
                    {
                        string ManufacturersID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_ManufacturersID"].ToString();

                        FormManufacturers frmManufacturers = new FormManufacturers(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ManufacturersID, "", "", true);
                        if (frmManufacturers.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmManufacturers.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                MyFixedAssets.OA_ManufacturersID = MyDORVOTRO_Tools.GetIntValue(RetValList[0]);
                                e.TagValue = MyFixedAssets.OA_ManufacturersID.ToString();
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Manufacturers", "OA_ManufacturersID=" + RetValList[0],
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                case "Unit":
                    {
                        string UnitID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_StockUnitsID"].ToString();

                        FormStockUnits frmStockUnits = new FormStockUnits(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, UnitID, "", "", true);
                        if (frmStockUnits.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmStockUnits.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                MyFixedAssets.OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(RetValList[0]);
                                e.TagValue = MyFixedAssets.OA_StockUnitsID.ToString();
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + RetValList[0],
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                // The person is loaded as a Person object, so the ID and the name come from the
                // same record instead of from a separate lookup query.
                case "Responsible person":
                    {
                        string DebitorCreditorID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_DebitorCreditorID"].ToString();

                        FormPerson frmPerson = new FormPerson(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, DebitorCreditorID, "", "", true);
                        if (frmPerson.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmPerson.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                Person TempPerson = new Person();
                                TempPerson.Get(MyDORVOTRO_Tools.GetIntValue(RetValList[0]), ActiveDatabase, true);
                                MyFixedAssets.OA_DebitorCreditorID = TempPerson.ID;
                                e.TagValue = MyFixedAssets.OA_DebitorCreditorID.ToString();
                                e.CellTextBox.Text = TempPerson.Name;
                                
                            }
                        }
                        break;
                    }
                case "Department":
                    {
                        string EmployeeDepartmentID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_EmployeeDepartmentID"].ToString();

                        FormEmployeeDepartment frmEmployeeDepartment = new FormEmployeeDepartment(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, EmployeeDepartmentID, "", "", true);
                        if (frmEmployeeDepartment.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmEmployeeDepartment.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                MyFixedAssets.OA_EmployeeDepartmentID = MyDORVOTRO_Tools.GetIntValue(RetValList[0]);
                                e.TagValue = MyFixedAssets.OA_EmployeeDepartmentID.ToString();
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_EmployeeDepartment", "OA_EmployeeDepartmentID=" + RetValList[0],
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                // Account picker with a preset filter: only accounts without an item or debtor
                // link whose Account starts with the text already typed. SQL_WHERESring carries
                // the ready WHERE clause with LIKE wildcards escaped by CorrectForTSQLLike and an
                // ESCAPE clause, while the Field entries describe the same three criteria in
                // structured form.
                case "Balance cost parent account":
                    {
                        string AccountsID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_AccountsID"].ToString();

                        FormAccounts frmAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, AccountsID,
                                                                    "<MainInfo SQL_WHERESring=\"[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND [Account] LIKE N'"
                                                                    + MyDORVOTRO_Tools.CorrectForTSQLLike(e.CellTextBox.Text) + "%' ESCAPE '╚' \" SQL_WHEREManual=\"False\">" +
                                                                    "  <Fields>" +
                                                                    "    <Field FieldName=\"Account\">" +
                                                                    "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + e.CellTextBox.Text + "\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "    <Field FieldName=\"OA_ItemsID\">" +
                                                                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                                                                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "  </Fields>" +
                                                                    "</MainInfo>", "", true, true);
                        if (frmAccounts.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmAccounts.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                MyFixedAssets.BalanceCostParentAccountOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(RetValList[0]);
                                e.TagValue = MyFixedAssets.BalanceCostParentAccountOA_AccountsID.ToString();
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + RetValList[0],
                                                     ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                // Same picker and filter as the balance cost account; only the row column read for
                // preselection and the property set differ.
                case "Wear accrue parent account":
                    {
                        string TotalWearOA_AccountsID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["TotalWearOA_AccountsID"].ToString();

                        FormAccounts frmAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, TotalWearOA_AccountsID,
                                                                      "<MainInfo SQL_WHERESring=\"[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND [Account] LIKE N'"
                                                                    + MyDORVOTRO_Tools.CorrectForTSQLLike(e.CellTextBox.Text) + "%' ESCAPE '╚' \" SQL_WHEREManual=\"False\">" +
                                                                    "  <Fields>" +
                                                                    "    <Field FieldName=\"Account\">" +
                                                                    "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + e.CellTextBox.Text + "\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "    <Field FieldName=\"OA_ItemsID\">" +
                                                                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                                                                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "  </Fields>" +
                                                                    "</MainInfo>", "", true, true);
                        if (frmAccounts.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmAccounts.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                MyFixedAssets.TotalWearOA_AccounstID = MyDORVOTRO_Tools.GetIntValue(RetValList[0]);
                                e.TagValue = MyFixedAssets.TotalWearOA_AccounstID.ToString();
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + RetValList[0],
                                                         ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                // Third use of the account picker; the result goes to OA_AccountsIDExpenseAccount,
                // while BeforeStartUpdate stores this column's cell text through
                // ItemWriteOffExpenseAccount.
                case "Item write-off expense account":
                    {
                        string OA_AccountsIDExpenseAccount = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_AccountsIDExpenseAccount"].ToString();

                        FormAccounts frmAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, OA_AccountsIDExpenseAccount,
                                                                      "<MainInfo SQL_WHERESring=\"[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND [Account] LIKE N'"
                                                                    + MyDORVOTRO_Tools.CorrectForTSQLLike(e.CellTextBox.Text) + "%' ESCAPE '╚' \" SQL_WHEREManual=\"False\">" +
                                                                    "  <Fields>" +
                                                                    "    <Field FieldName=\"Account\">" +
                                                                    "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + e.CellTextBox.Text + "\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "    <Field FieldName=\"OA_ItemsID\">" +
                                                                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                                                                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                    "    </Field>" +
                                                                    "  </Fields>" +
                                                                    "</MainInfo>", "", true, true);

                        if (frmAccounts.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmAccounts.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                MyFixedAssets.OA_AccountsIDExpenseAccount = MyDORVOTRO_Tools.GetIntValue(RetValList[0]);
                                e.TagValue = MyFixedAssets.OA_AccountsIDExpenseAccount.ToString();
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + RetValList[0],
                                                         ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                // The comment picker opens without preselection, and the picked comment's text
                // replaces the cell text. No tag is set, because the "Comment" column is saved
                // straight from the new text.
                case "Comment":
                    {
                        FormComments frmComments = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                                                                    "", "", "", true);

                        if (frmComments.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmComments.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + RetValList[0],
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                // The picked cost centre is loaded by ID so that both the ID and the displayed
                // CostCentreName come from that record.
                case "Cost centre":
                    {
                        string CostCentreID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_CostCentreID"].ToString();

                        FormCostCentre frmCostCentre = new FormCostCentre(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CostCentreID,
                                                                          "", "", true, true);

                        if (frmCostCentre.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmCostCentre.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                CostCentre CC = new CostCentre();
                                CC.GetByID(MyDORVOTRO_Tools.GetIntValue(RetValList[0]), ActiveDatabase, true);
                                MyFixedAssets.OA_CostCentreID = CC.ID;
                                e.TagValue = MyFixedAssets.OA_CostCentreID.ToString();
                                e.CellTextBox.Text = CC.CostCentreName;
                            }
                        }
                        break;
                    }
                // Both cost unit columns open the same picker and set the same ID, mirroring how
                // BeforeStartUpdate handles them.
                case "Cost unit":
                case "Cost unit code":
                    {
                        string CostUnitID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.GetSelectedRowIndexes()[0]]["OA_CostUnitID"].ToString();

                        FormCostUnit frmCostUnit = new FormCostUnit(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CostUnitID,
                                                                          "", "", true);

                        if (frmCostUnit.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmCostUnit.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                CostUnit CC = new CostUnit();
                                CC.GetByID(MyDORVOTRO_Tools.GetIntValue(RetValList[0]), ActiveDatabase, true);
                                MyFixedAssets.OA_CostUnitID = CC.ID;
                                e.TagValue = MyFixedAssets.OA_CostUnitID.ToString();
                                e.CellTextBox.Text = CC.CostUnitName;
                            }
                        }
                        break;
                    }
                // Currency picker: it is passed a struct whose Date is the server time. The typed
                // code is resolved to an ID for preselection, and the ID stays 0 when the cell is
                // empty or no currency matches.
                case "Currency":
                    {
                        GalmeBex.DPCCstruct TmpDPCC = new GalmeBex.DPCCstruct();
                        // This local instance hides the form's MyTools field for the rest of the
                        // block.
                        OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
                        TmpDPCC.Date = MyTools.GetServerDateTime(ActiveDatabase);
                        
                        Int32 TmpCurrencyID = 0;

                        if (e.CellTextBox.Text != "")
                        {
                            Currency TmpCurrency = new Currency();

                            if (TmpCurrency.Get(e.CellTextBox.Text, ActiveDatabase, true))
                            {
                                TmpCurrencyID = TmpCurrency.ID;
                            }
                        }


                        FormCurrencies frmCurrencies = new FormCurrencies(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, TmpDPCC, TmpCurrencyID.ToString(),
                                                                                 "", "", true);

                        if (frmCurrencies.ShowDialog() == DialogResult.OK)
                        {
                            string[] RetValList = frmCurrencies.SelectedIDs.Split(',');

                            if (RetValList.Length >= 0)
                            {
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Currency", "OA_Currencies", "OA_CurrenciesID=" + RetValList[0],
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                                // The tag is the currency code, the same value as the cell text,
                                // because the "Currency" column is saved as text.
                                e.TagValue = e.CellTextBox.Text;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Fills a cell's drop-down while the user types. Each case clears the list, requires a
        /// choice from it, queries at most ComboButtonListItemsCount matching records (a fixed 10
        /// for units) and adds rows of display text, cell text and, for lookup columns, the record
        /// ID. Typed text is uppercased and escaped, and "%x%" patterns match anywhere while "x%"
        /// patterns match only at the start.
        /// </summary>
        private void dataTreeGridView1_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            System.Data.DataTable tmpDataTable = new System.Data.DataTable();

            switch (e.ColumnName)
            {
                case "Item groups":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        ItemGroup TmpItemGroups = new ItemGroup();
                        // Typing "ab" produces WHERE UPPER([Name]) LIKE N'%AB%' with an ESCAPE
                        // clause, sorted by [Name].
                        if (TmpItemGroups.ListFillData(ActiveDatabase,
                                                        ref tmpDataTable,
                                                        ActiveDatabase.ComboButtonListItemsCount,
                                                        "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                                                        "[Name]", 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            // On a query error the errors are shown and the list stays empty,
                            // because it was cleared above.
                            return;
                        }

                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            // The three entries are display text, cell text and OA_ItemGroupID;
                            // BeforeStartUpdate expects the ID of the chosen record in TagValue.
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["OA_ItemGroupID"].ToString() });
                        }


                        break;
                    }
                case "Manufacturer":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        Manufacturers TmpManufacturers = new Manufacturers();
                        if (TmpManufacturers.ListFillData(ActiveDatabase,
                               ref tmpDataTable,
                               ActiveDatabase.ComboButtonListItemsCount,
                               "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                               "[Name]", 0) == false)
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["OA_ManufacturersID"].ToString() });
                        }


                        break;
                    }
                case "Unit":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        StockUnits TmpStockUnits = new StockUnits();
                        // Units match from the start of the Unit text, are capped at 10 rather
                        // than the database setting, and are not sorted.
                        if (TmpStockUnits.ListFillData(ActiveDatabase,
                               ref tmpDataTable,
                               10,
                               " UPPER([Unit]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0) == false)
                        {
                            //Show error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Unit"].ToString(), tmpDataTable.Rows[i]["Unit"].ToString(), tmpDataTable.Rows[i]["OA_StockUnitsID"].ToString() });
                        }


                        break;
                    }
                case "Responsible person":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        Person TmpPerson = new Person();
                        // Person lists take extra arguments that the other business objects do
                        // not; they are passed as shown.
                        if (TmpPerson.ListFillData(ActiveDatabase,
                                                    ref tmpDataTable,
                                                    ActiveDatabase.ComboButtonListItemsCount,
                                                    "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                                                    "[Name]", false, 0,false) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["OA_DebitorCreditorID"].ToString() });
                        }


                        break;
                    }
                case "Department":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        EmployeeDepartment TmpEmployeeDepartment = new EmployeeDepartment();
                        // Departments match from the start of the name, unlike most lists here,
                        // which match anywhere in it.
                        if (TmpEmployeeDepartment.ListFillData(ActiveDatabase,
                               ref tmpDataTable,
                               ActiveDatabase.ComboButtonListItemsCount,
                               "UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                               "[Name]", false, 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["OA_EmployeeDepartmentID"].ToString() });
                        }


                        break;
                    }
                case "Balance cost parent account":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        Account TmpAccount = new Account();
                        // Accounts are limited to those without an item or debtor link and matched
                        // from the start of the account text, the same rule the account picker's
                        // filter uses.
                        if (TmpAccount.ListFillData(ActiveDatabase,
                                                  ref tmpDataTable,
                                                  ActiveDatabase.ComboButtonListItemsCount,
                                                  "[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND UPPER([Account]) LIKE N'" +
                                                  MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            // The list shows "Account - Name", but only the account text goes into
                            // the cell, with the account ID alongside.
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Account"].ToString() + " - " + tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Account"].ToString(), tmpDataTable.Rows[i]["OA_AccountsID"].ToString() });
                        }


                        break;
                    }
                case "Wear accrue parent account":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        Account TmpAccount = new Account();
                        if (TmpAccount.ListFillData(ActiveDatabase,
                                                  ref tmpDataTable,
                                                  ActiveDatabase.ComboButtonListItemsCount,
                                                  "[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND UPPER([Account]) LIKE N'" +
                                                  MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Account"].ToString() + " - " + tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Account"].ToString(), tmpDataTable.Rows[i]["OA_AccountsID"].ToString() });
                        }


                        break;
                    }
                case "Item write-off expense account":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        Account TmpAccount = new Account();
                        if (TmpAccount.ListFillData(ActiveDatabase,
                                                  ref tmpDataTable,
                                                  ActiveDatabase.ComboButtonListItemsCount,
                                                  "[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND UPPER([Account]) LIKE N'" +
                                                  MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Account"].ToString() + " - " + tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Account"].ToString(), tmpDataTable.Rows[i]["OA_AccountsID"].ToString() });
                        }


                        break;
                    }
                case "Comment":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        Comments TmpComments = new Comments();
                        if (TmpComments.ListFillData(ActiveDatabase, ref tmpDataTable,
                                                    ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" +
                                                    MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            // Comment rows have no ID entry, because comments are saved as plain
                            // text.
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Comment"].ToString(), tmpDataTable.Rows[i]["Comment"].ToString() });
                        }


                        break;
                    }
                case "Cost centre":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        CostCentre TmpCostCentre = new CostCentre();
                        if (TmpCostCentre.ListFillData(ActiveDatabase, ref tmpDataTable,
                                                     ActiveDatabase.ComboButtonListItemsCount,
                                                     "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                                                     "[Name]", 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["OA_CostCentreID"].ToString() });
                        }


                        break;
                    }
                case "Cost unit":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        CostUnit TmpCostCentre = new CostUnit();
                        // Cost units match the typed text in either the name or the code and are
                        // sorted by code, then name.
                        if (TmpCostCentre.ListFillData(ActiveDatabase, ref tmpDataTable,
                                                     ActiveDatabase.ComboButtonListItemsCount,
                                                     "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" +
                                                     " OR UPPER([Code]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                                                     "[Code],[Name]", 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            // The list shows "Code - Name", while the cell receives the name.
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Code"].ToString() + " - " + tmpDataTable.Rows[i]["Name"].ToString(),
                                                               tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["OA_CostUnitID"].ToString() });
                        }


                        break;
                    }
                case "Currency":
                    {
                        e.ComboList.Clear();
                        e.ForceToChooseFromComboList = true;

                        Currency TmpCurrency = new Currency();
                        // Currencies match the code from its start or the name anywhere.
                        if (TmpCurrency.ListFillData(ActiveDatabase, ref tmpDataTable,
                                                  ActiveDatabase.ComboButtonListItemsCount,
                                                  "UPPER([Currency]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper())
                                                  + "%' ESCAPE '╚' OR UPPER([Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Currency]", 0) == false)
                        {
                            //Show Error
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < tmpDataTable.Rows.Count; i++)
                        {
                            // The list shows "Currency - Name" and puts only the code into the
                            // cell; there is no ID entry.
                            e.ComboList.Rows.Add(new object[] { tmpDataTable.Rows[i]["Currency"].ToString() + " - " + tmpDataTable.Rows[i]["Name"].ToString(), tmpDataTable.Rows[i]["Currency"].ToString() });
                        }


                        break;
                    }

            }
        }

        /// <summary>
        /// Columns in this list cannot be edited in the cell; the grid's edit is cancelled and the
        /// full update dialog opens for the current row instead. Every other column goes on to
        /// in-cell editing, which BeforeStartUpdate commits.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Update item
            switch (e.ColumnName)
            {
                case "OA_ItemsID":
                case "Item type":
                case "Depreciation accrue method":
                case "OA_ItemGroupID":
                case "OA_ManufacturersID":
                case "OA_AccountsID":
                case "OA_EmployeeDepartmentID":
                case "OA_StockUnitsID":
                case "OA_DebitorCreditorID":
                case "TotalWearOA_AccountsID":
                case "OA_CostCentreID":
                case "Identity number":
                case "VAT type":
                case "Record related binary documents":
                    e.Cancel = true;
                    CallFormUpdate(1, false);
                    break;
                default:
                    break;
            }
        }
        #region Buttons Events
        /// <summary>
        /// Choose: rebuilds SelectedIDs from the selected rows in the order the grid returns them,
        /// so rows with IDs 7 and 9 give "7,9" and SelectedID 9. With no selection the grid shows
        /// its required-choice alarm and the dialog stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (RowIndexes != null && RowIndexes.Length > 0)
            {
                for (int i = 0; i < RowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyFixedAssets.IDFieldName].ToString();
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyFixedAssets.IDFieldName].ToString());
                }
            }
            if (RowIndexes == null || RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // The flag and DialogResult are set before Close, so the FormClosing notification
            // reports a confirmed choice.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closing this way leaves OKClicked false, so GetFixedAssetsID listeners receive the IDs
        /// with a not-confirmed flag.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion Buttons Events

        #region CallFormUpdate
        /// <summary>
        /// Opens FormFixedAssetsUpdate. Action 0 adds a record, 1 updates the current row and 2
        /// returns at once. After OK it refreshes or appends the row from the view and puts the
        /// cursor back in the saved column on that record's row.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            //Save position
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            // The grid position is saved before the dialog opens so the cursor can return to the
            // same column afterwards.
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int pUpdateID = 0;

            if (pUpdateAction > 0)
            {
                // For update, the record ID comes from the grid's current row; an empty ID cell
                // makes int.Parse throw.
                pUpdateID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyFixedAssets.IDFieldName].ToString());
            }

            FormFixedAssetsUpdate frmFixedAssets = new FormFixedAssetsUpdate(pUpdateAction, pUpdateID, ActiveDatabase, MyDORVOTRO_Interface);

            // Owner is set so the modal update dialog belongs to this form.
            frmFixedAssets.Owner = this;

            if (frmFixedAssets.ShowDialog() == DialogResult.OK)
            {
                // For add, the dialog supplies the new record's ID; for update it returns the ID
                // that was edited.
                pUpdateID = frmFixedAssets.ID;
                if (pUpdateAction == 0)
                {
                    // Add new
                    DataRow dataRowFixedAssets = dataTreeGridView1.SourceDataTable.NewRow();
                    // A new row holding only the ID is appended, so that the synchronise call
                    // below can find it and fill in its other columns from the view.
                    dataRowFixedAssets[MyFixedAssets.IDFieldName] = frmFixedAssets.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(dataRowFixedAssets);
                }

                // Reloads just this record from the view into SourceDataTable instead of
                // refreshing the whole list.
                MyFixedAssets.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyFixedAssets.ViewName, MyFixedAssets.IDFieldName, pUpdateID);

                //Find updated row by id and select him
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyFixedAssets.IDFieldName, pUpdateID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                dataTreeGridView1.Focus();
            }
        }
        #endregion CallFormUpdate

        #region Main Menu Events
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks the grid to insert; this form's BeforeInsert handler cancels the grid's own
            // insert and opens the update dialog instead.
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu command opens the update dialog only when the grid is not in editing mode;
            // the toolbar button below has no such check.
            if (dataTreeGridView1.IsStartEditingMode() == false)
            {
                CallFormUpdate(1, false);
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes the marked rows; each row's delete arrives in
            // dataTreeGridView1_BeforeStartDelete, and AfterEndDelete closes the progress bar.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu items and toolbar buttons for print, find, sort, filter, style and export call
            // the grid's own forms; sort and filter results come back through AfterConstructSort
            // and AfterConstructFilter.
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
            // The grid's refresh raises BeforeRefreshGrid, where this form reloads the data with
            // the current filter and sort.
            dataTreeGridView1.RefreshGrid();
        }
        #endregion Main Menu Events

        #region toolStrip Buttons
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            // Opens the update dialog for the current row directly, without the editing-mode check
            // the menu command makes.
            CallFormUpdate(1, false);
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
        #endregion toolStrip Buttons

        #region Add/Remove RecordLog


        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the grid's record log; BeforeShowLog cancels the grid's own log and opens this
            // form's log window.
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        #endregion Add/Remove RecordLog

        #region Import


        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // Opens the grid's import form; when the user confirms it, the grid raises
            // ImporFormOKClick, where the rows are actually written.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);

        }

        /// <summary>
        /// Import pipeline: read the file chosen in the grid into a DataSet, write each row through
        /// ListImportData, then re-read the records that succeeded, merge them into the grid and
        /// open a non-modal result form that lists the outcome of every row.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            //Local Variables
            DataSet ImportedResultsDataSet = new DataSet();
            ImportData MyImportData = new ImportData();
            OA_BusinessObject.FixedAssets ImportObject = new OA_BusinessObject.FixedAssets();
            Boolean successImport = true;
            Boolean successList = true;
            //-------------------------------------
            successImport = MyImportData.ImportDataSet(MyDORVOTRO_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);
            if (successImport)
            {
                successList = ListImportData(ActiveDatabase, ImportedResultsDataSet, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;
            // A read failure shows ImportData's own error text; a failure in ListImportData shows
            // the errors stored in the database handle.
            if (!successImport)
            {//error occured during import dataset
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!successList)
            {
                //Show Error
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Builds an IN list from the IDs in the imported table, selected through the
            // OA_ImportSucceeded column that ListImportData filled for each row.
            DataTable successDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" +
                MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

            // The result form opens only when the succeeded records were merged into the grid.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(successDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult frmFormImportResult;

                frmFormImportResult = new FormFormImportResult(ImportedResultsDataSet, MyDORVOTRO_Interface, dataTreeGridView1,
                                                                MyFixedAssets.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                // The result form is owned by the parent form found by GetParentForm, not by this
                // child, and is shown without blocking.
                frmFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frmFormImportResult.Show();

                // When no record succeeded, Rows[0] throws and the empty catch leaves the current
                // row as it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, successDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Writes each imported row to the database. Column headers are translated back to field
        /// names first, the table layout is checked, and each row is then loaded or created, filled
        /// and updated. The outcome of each row, including the last recorded error, is written into
        /// four status columns that the result form and the success query read.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataSet ImportedDataSet, Boolean InsertImportedRecords, FixedAssets ImportObject)
        {
            //Back translate datatable columns
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);

            // The locations table is optional, so it is translated only when the file contains it.
            if (ImportedDataSet.Tables.Count > 1)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);
            }

            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
            {
                return false;
            }

            int TotalRecordsForImport = ImportedDataSet.Tables[0].Rows.Count;
            //check wether import file is zero
            if (TotalRecordsForImport == 0)
            {//nothing to import
                // An empty main table ends the import here, before the status columns are added.
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");

            Boolean Success = true;
            int currentRow = 0;

            // Status columns added to the caller's table, so the result form and the success ID
            // query can read each row's outcome.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                // Rows start as failed and are marked succeeded only after the whole chain below
                // passes.
                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(currentRow);
                currentRow = currentRow + 1;

                // Short-circuit chain: when the record cannot be created or loaded, the fill step
                // is skipped; when a property fails, Update is skipped.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, true, InsertImportedRecords) && ImportObject.Update())
                {
                    // Writes the ID back into the row, so inserted records get their new ID for
                    // the success query and the grid merge.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the last recorded error is copied into the row; with two errors
                    // LastErrorIndex is 1. Clearing the error table afterwards stops this row's
                    // errors from failing the next row's ErrorsCount check in
                    // fillPropertiesFromImportRow.
                    int LastErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

            }

            MyDORVOTRO_Interface.ProgressFinish();
            return Success;
        }

        /// <summary>
        /// Detect Code and Parent(GroupID)
        /// </summary>
        /// <param name="row"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <param name="ImportObject"></param>
        /// <returns></returns>
        private bool DetectCodeAndParent(DataRow row, Boolean InsertImportedRecords, FixedAssets ImportObject)
        {
            // Prepares ImportObject for the row: in insert mode it starts a new record with
            // AddNew, and otherwise it loads the record whose ID is in the row. A false return
            // skips the row.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                // In update mode the row's ID is converted with GetIntValue, and a record that
                // cannot be loaded fails the row.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;

            }
            return true;
        }
        #endregion Import

        /// <summary>
        /// Check Import Data Columns
        /// </summary>
        /// <param name="ImportedResultsDataSet"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <returns></returns>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, Boolean InsertImportedRecords)
        {
            //--------------------------
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                // The file must contain exactly as many tables as ColumnNamesForImport has
                // entries; a one-sheet file gives the message with [1] found and [2] required.
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].", MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "",
                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            // Table 0 is always checked, while an empty locations table is skipped so files
            // without locations still import.
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (i > 0)
                {
                    if (MyDORVOTRO_Tools.IsDataTableEmpty(ImportedResultsDataSet.Tables[i]))
                    {
                        continue;
                    }
                }
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check Import Data Table Columns
        /// </summary>
        /// <param name="ImportedResultsDataTable"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <param name="pTableNumber"></param>
        /// <param name="ColumnNamesForImport"></param>
        /// <returns></returns>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, Boolean InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {

            // Each pass checks that the table has an OA_ItemsID column; without it, error 51003 is
            // recorded and the import stops before any row is written.
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_ItemsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_ItemsID", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }

        #region CheckKeyForShow

        /// <summary>
        /// Keyboard shortcuts for dialog mode only. KeyPreview is on in the designer, so the form
        /// sees keys before the focused control; DetectFocusOnFormControll decides whether the key
        /// applies.
        /// </summary>
        private void FormFixedAssets_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }


            // Escape closes the dialog without a choice, leaving OKClicked false.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && ShowChooseButton == true && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Enter acts as Choose only when the Choose button is shown; the handler does not
                // use its arguments, so nulls are passed.
                buttonOK_Click(null, null);
            }


        }


        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Keeps the grid's new sort so refresh, copy and export use it and FormClosing saves
            // it.
            SORT_String = e.SortResult;
        }
        #endregion CheckKeyForShow
        #region Grid style
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved right away; FormClosing saves the style again on
            // every close.
            if (e.IsStyleNew == true)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the grid's form options dialog, from the menu item or the toolbar button.
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Handles a value returned from a grid button. "-1" asks for a full grid refresh. Any
        /// other value is a comma-separated ID list: those records are loaded in one query and each
        /// is merged into SourceDataTable, with the grid work marshalled onto the grid's thread
        /// through Invoke.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired == true)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }

                return;
            }
            OA_BusinessObject.FixedAssets ForSyncronization = new OA_BusinessObject.FixedAssets();

            System.Data.DataTable TMPDataTable = new System.Data.DataTable();

            // One query for every returned ID, for example WHERE <IDFieldName> IN (12,15) for a
            // value of "12,15".
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable,
                                                0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0, false);

            // ShowErrorMessage returns true when it showed errors; in that case nothing is merged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
            {
                return;
            }



            // Merges each returned ID from the freshly loaded table into the grid's source table
            // by reference, then repaints the grid.
            MethodInvoker LabelUpdater = delegate
            {
                System.Data.DataTable DTBL = dataTreeGridView1.SourceDataTable;

                for (int i = 0; i < ReturnValues.Length; i++)
                {
                    MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DTBL, ForSyncronization.IDFieldName, ReturnValues[i]);
                }
                dataTreeGridView1.Refresh();
            };

            // Invoke the anonymous method on the thread of the owner control.  
            if (dataTreeGridView1.InvokeRequired == true)
            {
                dataTreeGridView1.Invoke(LabelUpdater);
            }

        }

        #endregion Grid style

        /// <summary>
        /// Colours each cell by the state of its row and swaps stored enum numbers for translated
        /// names. The row is read at the same index from SourceDataTable. Any exception, such as a
        /// missing column or an out-of-range index, is swallowed, so formatting never stops
        /// painting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow myRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];

                // Only the first matching state applies, in this order: written off, closed,
                // expired, closed by disintegration, closed by integration, zero accrual, accrual
                // above cost, otherwise white. A row that is written off and also has a close date
                // gets only the written-off style.
                if (myRow["Written off"].ToString() == "True")
                {//Item is Written off
                    Color MyCellColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = MyCellColor;
                    e.CellStyle.ForeColor = Color.FromArgb(190, 0, 0);
                    e.CellStyle.SelectionForeColor = Color.FromArgb(252, 220, 222);

                }
                else if (!DBNull.Value.Equals(myRow["Close date"]))
                {// Close date
                    // Any non-null close date gives the written-off background without changing
                    // the text colour.
                    Color MyCellColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = MyCellColor;
                }
                else if ((!DBNull.Value.Equals(myRow["Date of expiration"])) && MyDORVOTRO_Tools.GetDateTimeValue((DateTime)myRow["Date of expiration"], true) < ServerDate.Date)
                {//The validity expires
                    // Expired means the expiration date, normalised by GetDateTimeValue, is before
                    // the date part of ServerDate, so an asset expiring today is not yet coloured.
                    Color MyCellColor = Color.FromArgb(215, 255, 215);
                    e.CellStyle.BackColor = MyCellColor;

                }
                else if (myRow["Closed by desintegration"].ToString() == "True")
                {// Closed by desintegration
                    // Closed by disintegration shares the written-off background but uses navy
                    // text.
                    Color MyCellColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = MyCellColor;
                    e.CellStyle.ForeColor = Color.Navy;
                    e.CellStyle.SelectionForeColor = Color.FromArgb(215, 215, 255);
                }
                else if (myRow["Closed by integration"].ToString() == "True")
                {// Closed by integration 
                    // Closed by integration shares the same background with green text.
                    Color MyCellColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = MyCellColor;
                    e.CellStyle.ForeColor = Color.Green;
                    e.CellStyle.SelectionForeColor = Color.FromArgb(185, 255, 185);
                }
                else if (MyDORVOTRO_Tools.GetDoubleValue(myRow["Depreciation accrue amount"].ToString(), 8) == 0)
                {//Closes
                    // A depreciation accrue amount of 0 gets its own background; the amount is
                    // parsed with GetDoubleValue.
                    Color MyCellColor = Color.FromArgb(217, 236, 255);
                    e.CellStyle.BackColor = MyCellColor;

                }
                else if (MyDORVOTRO_Tools.GetDoubleValue(myRow["Depreciation accrue amount"].ToString(), 8) > MyDORVOTRO_Tools.GetDoubleValue(myRow["Depreciation cost"].ToString(), 8))
                {//More than has been bought
                    // An accrue amount above the depreciation cost gets another background, for
                    // example 120 against a cost of 100.
                    Color MyCellColor = Color.FromArgb(210, 255, 210);
                    e.CellStyle.BackColor = MyCellColor;
                }
                else if (e.CellStyle.BackColor != Color.White)
                {
                    // Styles in a DataGridView can carry over between paints, so rows matching no
                    // state are set back to white explicitly.
                    e.CellStyle.BackColor = Color.White;
                }

                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Depreciation accrue method":

                        int iDepreciationAccrueMethod = MyDORVOTRO_Tools.GetIntValue(myRow["Depreciation accrue method"].ToString());

                        // Only values 0 to 6 are replaced by their translated names; any other
                        // value is shown as stored.
                        if (iDepreciationAccrueMethod >= 0 && iDepreciationAccrueMethod < 7)
                        {

                            e.Value = DepreciationAccrueTypes[iDepreciationAccrueMethod];

                        }
                        break;
                    case "VAT type":
                        int iVATType = MyDORVOTRO_Tools.GetIntValue(myRow["VAT type"].ToString());

                        // VAT types 0 to 2 are shown by name, matching the three entries
                        // translated in Init.
                        if (iVATType >= 0 && iVATType <= 2)
                        {

                            e.Value = VATTypes[iVATType];

                        }
                        break;

                    default:
                        break;
                }
            }
            catch
            {
            }

        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // Copy from the toolbar button, the menu and the grid's BeforeCopy event all run the
            // same method.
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
        /// Copies the selected records as a DataSet. If a cell is being edited, only that cell's
        /// text is copied. Otherwise the selected rows' IDs are used to reload the full records
        /// with the current sort, and the business object's ListDataSet is placed on the clipboard.
        /// </summary>
        private void CopyToClipboard()
        {
            if (dataTreeGridView1.CopyToClipboardFromEditingCell())
            {
                return;
            }


            //Get filtered data from grid

            System.Data.DataTable tmpDataTable = new System.Data.DataTable();
            // Only the ID column of the selected rows matters; the full data is reloaded from the
            // database below.
            tmpDataTable = dataTreeGridView1.GetDataTableBySelectedRows();


            OA_BusinessObject.FixedAssets TmpFixedAssets = new OA_BusinessObject.FixedAssets();


            string tmpWHERE = Filter;

            // The WHERE lists the selected IDs joined by GetIDsFromDatatable, so the current
            // filter plays no part in a copy.
            tmpWHERE = TmpFixedAssets.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(tmpDataTable, TmpFixedAssets.IDFieldName, true) + ")";


            System.Data.DataTable dtbl = new System.Data.DataTable();

            // The final true is passed so that ListDataSet is filled, because that DataSet, not
            // dtbl, is what goes on the clipboard.
            if (TmpFixedAssets.ListFillData(ActiveDatabase, ref dtbl, 0, tmpWHERE, SORT_String, 0, true) == false)
            {
                //Show Error
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

                return;
            }

            System.Data.DataSet ds = TmpFixedAssets.ListDataSet;

            // The format name is the DataSet type's full name, which is what
            // GetDataPresent(typeof(DataSet)) looks up when pasting.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ds));
        }

        private void PasteFromClipboard()
        {
            // If a cell is being edited, the clipboard text goes into that cell and no records are
            // created.
            if (dataTreeGridView1.PasteFromClipboardToEditingCell())
            {
                return;
            }

            // An empty clipboard yields null, which is replaced by an empty DataObject so the
            // format check below fails quietly.
            IDataObject iDT = Clipboard.GetDataObject() ?? new DataObject();

            System.Data.DataSet ds;
            //---------------------------------------- import data set
            if (iDT.GetDataPresent(typeof(System.Data.DataSet)))
            {
                // Only a DataSet copied by CopyToClipboard, or by any source using the same
                // format, is pasted; other clipboard content is ignored.
                ds = (System.Data.DataSet)iDT.GetData(typeof(System.Data.DataSet));

            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, ds);
        }

        /// <summary>
        /// Creates a new record for every row of the pasted table through the same fill code as
        /// import. Inventory numbers are not copied, because IsImport is false. Each new record is
        /// appended to the grid, and all errors are shown together at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, System.Data.DataSet PastedDataSet)
        {

            if (PastedDataSet.Tables.Count == 0)
            {
                return;

            }

            int TotalRecordsForImport = PastedDataSet.Tables[0].Rows.Count;


            //check wether import file is zero
            if (TotalRecordsForImport == 0)
            {//nothing to import
                return;
            }

            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");

            int currentRow = 0;
            OA_BusinessObject.FixedAssets ImportObject = new OA_BusinessObject.FixedAssets();
            // The current column and row count are saved before pasting so the cursor can be
            // placed on the first pasted row afterwards.
            int currentIndex = dataTreeGridView1.CurrentColumnIndex;

            int TotalRows = dataTreeGridView1.SourceDataTable.Rows.Count;


            // Empty copy of the error table layout, used to collect the errors of every row.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (System.Data.DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(currentRow);
                currentRow = currentRow + 1;
                // Moves the errors gathered so far into PasteErrors and clears the shared table,
                // so fillPropertiesFromImportRow's ErrorsCount check sees only this row's errors
                // and one bad row does not fail all the rows after it.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Insert mode is always used, so pasted rows become new records even though they
                // carry their source IDs, which only satisfy the required-ID check.
                if (DetectCodeAndParent(row, true, ImportObject) && fillPropertiesFromImportRow(row, PastedDataSet, ImportObject, false) && ImportObject.Update())
                {
                    System.Data.DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[ImportObject.IDFieldName] = ImportObject.ID;
                    // As in CallFormUpdate, a row holding only the ID is appended and then filled
                    // from the view.
                    dataTreeGridView1.SourceDataTable.Rows.Add(newRow);

                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }

            }

            dataTreeGridView1.RefreshStatistics();
            // TotalRows is the row count before pasting, which is the index of the first pasted
            // row: with 40 rows and 3 pasted, the cursor goes to row 40.
            dataTreeGridView1.SetCurrentCell(currentIndex, TotalRows);

            MyDORVOTRO_Interface.ProgressFinish();
            // Puts the last row's errors together with the earlier ones back into the shared table
            // so one ShowErrorMessage call reports them all.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies the columns that exist in the row onto ImportObject. An empty ID fails at once,
        /// and an invalid VAT type fails at once. Other bad values only record an error, but any
        /// error recorded in the database handle makes the row fail at the end. Columns missing
        /// from the file leave the property as the record already had it.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.FixedAssets ImportObject, Boolean IsImport = true, Boolean InsertImportedRecords = true)
        {
            if ((row[ImportObject.IDFieldName].ToString() == ""))
            {//Row without ID
                // Row numbers in messages are 1-based: the third row of the table is reported as
                // [3].
                ActiveDatabase.ErrorAdd(0, "" ,"[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                                     ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            bool Success = true;

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Code"))
            {
                ImportObject.Code = row["Code"].ToString().Trim();
            }


            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Name"))
            {
                ImportObject.Name = row["Name"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Depreciation accrue method"))
            {
                // Values that are not defined in DepreciationAccrueMethodENUM are rejected with a
                // message listing 0 to 6; the property keeps its earlier value.
                if (!Enum.IsDefined(typeof(DepreciationAccrueMethodENUM), MyDORVOTRO_Tools.GetIntValue(row["Depreciation accrue method"].ToString())))

                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>Depreciation accrue method</T> [" + row["Depreciation accrue method"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1,2,3,4,5,6].\n<T>Code</T>" + ImportObject.Code, "",
                                                          ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "", 0);
                    Success = false;
                }
                else
                {
                    ImportObject.DepreciationAccrueMethod = (DepreciationAccrueMethodENUM)MyDORVOTRO_Tools.GetIntValue(row["Depreciation accrue method"].ToString());
                }
            }

            //ItemGroup
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item groups") && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item group code")
                && MyDORVOTRO_Tools.GetStringValue(row["Item groups"].ToString()) == "" && MyDORVOTRO_Tools.GetStringValue(row["Item group code"].ToString()) == "")
            {
                // When both item group columns are present and both are empty, the group is
                // cleared; otherwise the name and the code, whichever is given, are passed as
                // text.
                ImportObject.OA_ItemGroupID = 0;
            }
            else
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item groups") && MyDORVOTRO_Tools.GetStringValue(row["Item groups"].ToString()) != "")
                {
                    ImportObject.ItemGroup = row["Item groups"].ToString().Trim();
                }

                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item group code") && MyDORVOTRO_Tools.GetStringValue(row["Item group code"].ToString()) != "")
                {
                    ImportObject.ItemGroupCode = row["Item group code"].ToString().Trim();
                }
            }
            //Technical datas
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Technical datas"))
            {
                ImportObject.TechnicalDatas = row["Technical datas"].ToString().Trim();
            }


            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Manufacturer"))
            {
                ImportObject.Manufacturer = row["Manufacturer"].ToString().Trim();
            }

            // Skipped when pasting, so copied records do not take over the source's inventory
            // number.
            if (IsImport && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Inventory number"))
            {
                ImportObject.InventoryNumber = row["Inventory number"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Production date"))
            {
                DateTime dtProductionDate;
                // Date rule used for every date column: empty text sets the NULL flag, readable
                // text sets the date, and unreadable text records an error while the old value
                // stays.
                if (string.IsNullOrEmpty(row["Production date"].ToString()))
                {
                    ImportObject.IsProductionDateNULL = true;
                }
                else if (DateTime.TryParse(row["Production date"].ToString(), out dtProductionDate))
                {
                    ImportObject.ProductionDate = dtProductionDate;
                    ImportObject.IsProductionDateNULL = false;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "" ,"Production date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                      ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Income date"))
            {
                DateTime dtIncomeDate;
                if (string.IsNullOrEmpty(row["Income date"].ToString()))
                {
                    ImportObject.IsIncomeDateNULL = true;
                }
                else if (DateTime.TryParse(row["Income date"].ToString(), out dtIncomeDate))
                {
                    ImportObject.IncomeDate = dtIncomeDate;
                    ImportObject.IsIncomeDateNULL = false;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "" ,"Income date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                      ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Date functioning began"))
            {
                DateTime dtDateFunctioningBegan;
                if (string.IsNullOrEmpty(row["Date functioning began"].ToString()))
                {
                    ImportObject.IsDateFunctioningBeganNULL = true;
                }
                else if (DateTime.TryParse(row["Date functioning began"].ToString(), out dtDateFunctioningBegan))
                {
                    ImportObject.DateFunctioningBegan = dtDateFunctioningBegan;
                    ImportObject.IsDateFunctioningBeganNULL = false;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "" ,"Date functioning began<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                      ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Close date"))
            {
                DateTime dtCloseDate;
                if (string.IsNullOrEmpty(row["Close date"].ToString()))
                {
                    ImportObject.IsCloseDateNULL = true;
                }
                else if (DateTime.TryParse(row["Close date"].ToString(), out dtCloseDate))
                {
                    ImportObject.CloseDate = dtCloseDate;
                    ImportObject.IsCloseDateNULL = false;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "" ,"Close date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                      ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Date of expiration"))
            {
                DateTime dtDateOfExpiration;
                if (string.IsNullOrEmpty(row["Date of expiration"].ToString()))
                {
                    ImportObject.IsDateOfExpirationNull = true;
                }
                else if (DateTime.TryParse(row["Date of expiration"].ToString(), out dtDateOfExpiration))
                {
                    ImportObject.DateOfExpiration = dtDateOfExpiration;
                    ImportObject.IsDateOfExpirationNull = false;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "" ,"Date of expiration<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                      ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Balance cost"))
            {
                // Numeric columns are trimmed and converted with GetDoubleValue with precision 8,
                // as the in-cell edits are.
                ImportObject.BalanceCost = MyDORVOTRO_Tools.GetDoubleValue(row["Balance cost"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Quantity"))
            {
                ImportObject.Quantity = MyDORVOTRO_Tools.GetDoubleValue(row["Quantity"].ToString().Trim(),8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Liquidation value"))
            {
                ImportObject.LiquidationValue = MyDORVOTRO_Tools.GetDoubleValue(row["Liquidation value"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Service life"))
            {
                ImportObject.ServiceLife = MyDORVOTRO_Tools.GetDoubleValue(row["Service life"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Production quantity service life"))
            {
                ImportObject.ProductionQuantityServiceLife = MyDORVOTRO_Tools.GetDoubleValue(row["Production quantity service life"].ToString().Trim(),8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Production quantity charging period"))
            {
                ImportObject.ProductionQuantityChargingPeriod = MyDORVOTRO_Tools.GetDoubleValue(row["Production quantity charging period"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Remained months quantity service life"))
            {
                ImportObject.RemainedMonthsQuantityServiceLife = MyDORVOTRO_Tools.GetDoubleValue(row["Remained months quantity service life"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Year depreciation coefficient"))
            {
                ImportObject.YearDepreciationCoefficient = MyDORVOTRO_Tools.GetDoubleValue(row["Year depreciation coefficient"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Charging months quantity"))
            {
                ImportObject.ChargingMonthsQuantity = MyDORVOTRO_Tools.GetDoubleValue(row["Charging months quantity"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Depreciation cost"))
            {
                ImportObject.DepreciationCost = MyDORVOTRO_Tools.GetDoubleValue(row["Depreciation cost"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Depreciation accrue amount"))
            {
                ImportObject.DepreciationAccrueAmount = MyDORVOTRO_Tools.GetDoubleValue(row["Depreciation accrue amount"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Total wear"))
            {
                ImportObject.TotalWear = MyDORVOTRO_Tools.GetDoubleValue(row["Total wear"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Balance cost revaluation amount"))
            {
                ImportObject.BalanceCostRevaluationAmount = MyDORVOTRO_Tools.GetDoubleValue(row["Balance cost revaluation amount"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "VAT"))
            {
                ImportObject.VAT = MyDORVOTRO_Tools.GetDoubleValue(row["VAT"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Balance cost parent account"))
            {
                ImportObject.BalanceCostParentAccount = row["Balance cost parent account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item write-off expense account"))
            {
                ImportObject.ItemWriteOffExpenseAccount = row["Item write-off expense account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Department"))
            {
                ImportObject.Department = row["Department"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.Comment = row["Comment"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Unit"))
            {
                ImportObject.Unit = row["Unit"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Manufacturer number"))
            {
                ImportObject.ManufacturerNumber = row["Manufacturer number"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "VAT type"))
            {
                // An undefined VAT type stops the row immediately with a message listing 0 and 1.
                if (!Enum.IsDefined(typeof(VATTypeENUM), MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString())))
                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>VAT type</T> [" + row["VAT type"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1].", "",
                                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "", 0);
                    return false;
                }
                ImportObject.VATType = (VATTypeItemENUM)MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Written off"))
            {
                bool bWrittenOff;
                // Boolean rule used for the check columns: bool.TryParse accepts "True" or "False"
                // in any case, blank text means false without an error, and other text means false
                // with an error that fails the row.
                if (Boolean.TryParse(row["Written off"].ToString(), out bWrittenOff))
                {
                    ImportObject.WrittenOff = bWrittenOff;

                }
                else //Set default value
                {
                    if (string.IsNullOrWhiteSpace(row["Written off"].ToString()))
                    {
                        ImportObject.WrittenOff = false;
                    }
                    else
                    {
                        ImportObject.WrittenOff = false;
                        ActiveDatabase.ErrorAdd(0, "" ,"Written off<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                       ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                    }
                }

            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Total wear by purchase document"))
            {
                ImportObject.TotalWearByPurchaseDocument = MyDORVOTRO_Tools.GetDoubleValue(row["Total wear by purchase document"].ToString().Trim(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Transmetted"))
            {
                DateTime dtTransmetted;
                if (string.IsNullOrEmpty(row["Transmetted"].ToString()))
                {
                    ImportObject.IsTransmettedNULL = true;
                }
                else if (DateTime.TryParse(row["Transmetted"].ToString(), out dtTransmetted))
                {
                    ImportObject.Transmetted = dtTransmetted;
                    ImportObject.IsTransmettedNULL = false;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "" ,"Transmetted<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                      ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Sale price"))
            {
                ImportObject.SalePrice = MyDORVOTRO_Tools.GetDoubleValue(row["Sale price"].ToString().Trim(), 8);
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency"))
            {
                ImportObject.Currencies = row["Currency"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Identity number"))
            {
                // The "Identity number" column fills the responsible person's identity number.
                ImportObject.ResponsiblePersonIdentityNumber = row["Identity number"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Wear accrue parent account"))
            {
                ImportObject.WearAccrueParentAccount = row["Wear accrue parent account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Not valuable"))
            {
                bool bNotValuable;

                if (bool.TryParse(row["Not valuable"].ToString(), out bNotValuable))
                {

                    ImportObject.NotValuable = bNotValuable;
                }
                else //Set default value
                {
                    if (string.IsNullOrWhiteSpace(row["Not valuable"].ToString()))
                    {
                        ImportObject.NotValuable = false;
                    }
                    else
                    {
                        ImportObject.NotValuable = false;
                        ActiveDatabase.ErrorAdd(0, "" ,"Not valuable<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                       ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                    }
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
            {
                ImportObject.CostCentre = row["Cost centre"].ToString();
            }

            // Cost unit follows the item group rule: both columns present and empty clear the ID,
            // otherwise the given name and code are passed as text.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit") && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit code")
                && MyDORVOTRO_Tools.GetStringValue(row["Cost unit"].ToString()) == "" && MyDORVOTRO_Tools.GetStringValue(row["Cost unit code"].ToString()) == "")
            {
                ImportObject.OA_CostUnitID = 0;
            }
            else
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit") && MyDORVOTRO_Tools.GetStringValue(row["Cost unit"].ToString()) != "")
                {

                    ImportObject.CostUnit = row["Cost unit"].ToString();
                }

                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit code") && MyDORVOTRO_Tools.GetStringValue(row["Cost unit code"].ToString()) != "")
                {
                    ImportObject.CostUnitCode = row["Cost unit code"].ToString();

                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Total wear revaluation amount"))
            {
                ImportObject.TotalWearRevaluationAmount = MyDORVOTRO_Tools.GetDoubleValue(row["Total wear revaluation amount"].ToString().Trim(), 8);
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "OA_DebitorCreditorID"))
            {
                // A raw person ID column, when present, sets OA_DebitorCreditorID directly.
                ImportObject.OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(row["OA_DebitorCreditorID"].ToString().Trim());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Closed by desintegration"))
            {
                bool bClosedByDesintegration;
                if (bool.TryParse(row["Closed by desintegration"].ToString(), out bClosedByDesintegration))
                {
                    ImportObject.ClosedByDesintegration = bClosedByDesintegration;
                }
                else //Set default value
                {
                    if (string.IsNullOrWhiteSpace(row["Closed by desintegration"].ToString()))
                    {
                        ImportObject.ClosedByDesintegration = false;
                    }
                    else
                    {
                        ImportObject.ClosedByDesintegration = false;
                        ActiveDatabase.ErrorAdd(0, "" ,"Closed by desintegration<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                       ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                    }
                }

            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Closed by integration"))
            {
                bool bClosedByIntegration;
                if (bool.TryParse(row["Closed by integration"].ToString(), out bClosedByIntegration))
                {
                    ImportObject.ClosedByIntegration = bClosedByIntegration;
                }
                else //Set default value
                {
                    if (string.IsNullOrWhiteSpace(row["Closed by integration"].ToString()))
                    {
                        ImportObject.ClosedByIntegration = false;
                    }
                    else
                    {
                        ImportObject.ClosedByIntegration = false;
                        ActiveDatabase.ErrorAdd(0, "" ,"Closed by integration<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                       ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                    }
                }
            }

            // When Calculate_E is true, the formula runs on the values filled so far and its
            // result, rounded to 2 decimals, replaces the accrue amount; a formula result of
            // "123.456" becomes 123.46.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Calculate_E") && MyDORVOTRO_Tools.GetBooleanValue(row["Calculate_E"].ToString()))
            {
                double Sum;
                if (double.TryParse(ImportObject.Calculate_E(""), out Sum))

                {
                    ImportObject.DepreciationAccrueAmount = Math.Round(Sum, 2);
                }
                else
                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Error in formula (E)</T>", "",
                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            // Runs after E, so when both flags are true the G result replaces the E result.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Calculate_G") && MyDORVOTRO_Tools.GetBooleanValue(row["Calculate_G"].ToString()))
            {
                double Sum;
                if (double.TryParse(ImportObject.Calculate_G(""), out Sum))

                {
                    ImportObject.DepreciationAccrueAmount = Math.Round(Sum, 2);
                }
                else
                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Error in formula (G)</T>", "",
                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            // Runs last, so a row exported by this form, which sets all three flags, ends up with
            // the S result on re-import.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Calculate_S") && MyDORVOTRO_Tools.GetBooleanValue(row["Calculate_S"].ToString()))
            {
                double Sum;
                if (double.TryParse(ImportObject.Calculate_S(""), out Sum))

                {
                    ImportObject.DepreciationAccrueAmount = Math.Round(Sum, 2);
                }
                else
                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Error in formula (S)</T>", "",
                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }


            //ItemLocation
            if (ImportedDataSet.Tables.Count > 1 && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "OA_ItemLocationsID"))
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "OA_CostCentreLocationsID"))
                {
                    // The resolved ID column is added the first time it is needed, so later rows
                    // find it already present.
                    ImportedDataSet.Tables[1].Columns.Add("OA_CostCentreLocationsID", typeof(System.Int32));
                }

                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Cost centre") && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "Location"))
                {
                    foreach (DataRow rowLoc in ImportedDataSet.Tables[1].Rows)
                    {
                        // Location rows with an empty cost centre or location are skipped without
                        // an error.
                        if (rowLoc["Cost centre"].ToString() != "" && rowLoc["Location"].ToString() != "")
                        {
                            string sGetLocationIDQuery = "";
                            //retrieve CostCentreID by Name
                            sGetLocationIDQuery = "SELECT [OA_CostCentreLocationsID]  FROM [OA_CostCentre] RIGHT JOIN " +
                                                  "[OA_CostCentreLocations] ON [OA_CostCentre].[OA_CostCentreID]=[OA_CostCentreLocations].[OA_CostCentreID]" +
                                                  "  WHERE [OA_CostCentre].[Name]=N'" + rowLoc["Cost centre"].ToString().Replace("'", "''") + "' AND [OA_CostCentreLocations].[Location]=N'" + rowLoc["Location"].ToString().Replace("'", "''") + "'";
                            // Single quotes in both values are doubled before they are placed in
                            // the SQL text, so "A'B" becomes N'A''B'. The query runs inside the
                            // database handle's current transactions.
                            string sCostCentreLocationsID = MyDORVOTRO_Tools.GetValue(sGetLocationIDQuery,
                                                            ActiveDatabase.DBCeConnection,
                                                            ActiveDatabase.DBConnection,
                                                            ActiveDatabase.ConnectionTimeout,
                                                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                            if (MyDORVOTRO_Tools.GetIntValue(sCostCentreLocationsID) != 0)
                            {
                                rowLoc["OA_CostCentreLocationsID"] = MyDORVOTRO_Tools.GetIntValue(sCostCentreLocationsID);

                            }
                            else
                            {
                                // A pair that cannot be resolved records an error, which fails the
                                // current main row through the final ErrorsCount check.
                                ActiveDatabase.ErrorAdd(-1, "", "<T>Table</T> 2. <T>No location!</T> [" + rowLoc["Cost centre"].ToString() + "],[" + rowLoc["Location"].ToString() + "].", "",
                                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                            }

                        }
                    }

                }
                else
                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Fields required!</T> [<T>Cost centre</T>], [<T>Location</T>]", "",
                                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
                // Picks the location rows whose OA_ItemsID text equals this row's ID, for example
                // [OA_ItemsID]= '12', and imports them into the record's locations view keyed by
                // OA_ItemLocationsID.
                DataRow[] dr = ImportedDataSet.Tables[1].Select("[OA_ItemsID]= \'" + row["OA_ItemsID"].ToString() + "\'");
                MyDORVOTRO_Tools.ImportDataTable(dr, ImportObject.DataTableLocationsView, "OA_ItemLocationsID", InsertImportedRecords, "OA_CostCentreLocationsID");
            }

            // Any error in the database handle fails the row, including date, boolean, formula and
            // location errors recorded above without returning early.
            if (ActiveDatabase.ErrorsCount() != 0)
                Success = false;
            return Success;
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            // Paste and copy started by the grid itself go through the same methods as the toolbar
            // and menu.
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress bar that BeforeStartDelete opened on the first deleted row.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu item, toolbar button and the grid's BeforeShowAttach event all open the same
            // documents dialog.
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        /// <summary>
        /// Opens the binary documents dialog for the current record and then reloads that row from
        /// the view; without a current row it does nothing.
        /// </summary>
        private void ShowAttach()
        {
            int CurrentID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }

            // The current row's ID is passed as the record the documents belong to; int.Parse
            // throws if the ID cell is empty.
            CurrentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyFixedAssets.IDFieldName].ToString());
            FormBinaryDocuments frmBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 0, CurrentID, 0, false);
            frmBinaryDocuments.ShowDialog();

            // After the modal dialog closes, the row is reloaded so the grid shows the record as
            // it is now stored.
            MyFixedAssets.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyFixedAssets.ViewName, MyFixedAssets.IDFieldName, CurrentID);
        }
        //Event
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Replaces the grid's own export. All records matching the current filter are reloaded
            // with the current sort, or only the selected ones when requested, and the business
            // object's ListDataSet is written to the chosen file.
            e.Cancel = true;
            //Get filtered data from grid
            OA_BusinessObject.FixedAssets TmpFixedAssets = new OA_BusinessObject.FixedAssets();
            string tmpWHERE = Filter;

            if (e.ExportSelectedRecords)
            {
                // Exporting the selection uses the IDs of the rows the grid passed in, instead of
                // the filter.
                tmpWHERE = TmpFixedAssets.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, TmpFixedAssets.IDFieldName, true) + ")";
            }


            System.Data.DataTable dtbl = new System.Data.DataTable();

            // The final true fills ListDataSet, which is what the export writes.
            if (TmpFixedAssets.ListFillData(ActiveDatabase, ref dtbl, 0, tmpWHERE, SORT_String, 0, true) == false)
            {
                //Show Error
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

                return;
            }
            try
            {
                // Adds the three formula flag columns; the empty catch covers the case where they
                // already exist.
                TmpFixedAssets.ListDataSet.Tables[0].Columns.Add("Calculate_E", typeof(System.Boolean));
                TmpFixedAssets.ListDataSet.Tables[0].Columns.Add("Calculate_G", typeof(System.Boolean));
                TmpFixedAssets.ListDataSet.Tables[0].Columns.Add("Calculate_S", typeof(System.Boolean));
            }
            catch
            {

            }

            // Every exported row asks for all three recalculations, so re-importing the file
            // recalculates the accrue amount, with the S formula applied last.
            foreach (DataRow row in TmpFixedAssets.ListDataSet.Tables[0].Rows)
            {
                row["Calculate_E"] = true;
                row["Calculate_G"] = true;
                row["Calculate_S"] = true;
            }
            ExportData MyExportData = new ExportData();
            if (e.ExportVisibleColumns)
            {
                // With the visible-columns option, the main table is reordered and trimmed to
                // match the grid's columns, keeping the ID field.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(TmpFixedAssets.ListDataSet.Tables[0], TmpFixedAssets.IDFieldName, dataTreeGridView1.treeGridView1);

                // The second table is trimmed using the column order and hidden columns read from
                // the stored grid style under this key.
                string tmpGridStyleXML = dataTreeGridView1.GetGridStyleXML("FormItemsUpdate/StockUnits/MDI", MyDORVOTRO_Interface,
                                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] tmpColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(tmpGridStyleXML);
                string[] NotVisibleColumn = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(tmpGridStyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(TmpFixedAssets.ListDataSet.Tables[1], TmpFixedAssets.IDFieldName + ",OA_ItemStockUnitsID", null, tmpColumnsByDisplayIndex, NotVisibleColumn);
            }

            // Writes both tables with ColumnNamesForImport as header names, so the file can be
            // imported back by this form.
            if (MyExportData.ExportDataSet(MyDORVOTRO_Interface, TmpFixedAssets.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true,
                                           e.AdddRelationHyperlins, TmpFixedAssets.IDFieldName, "", this.GetType().Namespace) == false)
            {
                //Show Error
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        #region Record Log
        /// <summary>
        /// Replaces the grid's log view with a non-modal record log window for the clicked item, or
        /// ID 0 when no row is given, owned by the parent form.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int ItemID = 0;
            if (e.RowIndex >= 0)
                ItemID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString());

            FormRecordLog FormLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Items", ItemID, true, "FixedAssets");
            // Restores picked in the log window are carried out by EventMaintRestoreLog, which
            // adds each restored record back to the grid through GetRestoredRecord.
            FormLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            FormLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            FormLog.Show();
        }

        /// <summary>
        /// Runs the restore for the chosen log entries through JaldaDorTools and subscribes
        /// GetRestoredRecord to its AfterRestoreLog event before starting it.
        /// </summary>
        private void EventMaintRestoreLog(Object selder, BeforeFormRestoreLogArgs e)
        {
            //Process operation
            JaldaDorTools MyBackgroundProcess = new JaldaDorTools();
            MyBackgroundProcess.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyBackgroundProcess.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "");

        }

        /// <summary>
        /// Adds the restored record to the grid: a row holding only the ID is appended, filled from
        /// the view, selected in the saved column, and the grid statistics are refreshed.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();

            //add new record to source datatable
            DataRow dRow = dataTreeGridView1.SourceDataTable.NewRow();
            dRow[MyFixedAssets.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(dRow);
            MyFixedAssets.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyFixedAssets.ViewName, MyFixedAssets.IDFieldName, e.IDValue);

            //select new row by id
            int CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyFixedAssets.IDFieldName, e.IDValue.ToString(), 0, false, false);


            dataTreeGridView1.RefreshStatistics();

            dataTreeGridView1.SetCursor(CurrentColIndex, CurrentRowIndex);
            dataTreeGridView1.Focus();

        }
        #endregion Record Log

        /// <summary>
        /// Final cleanup after the window has closed: releases the table reference, disposes the
        /// helpers and the grid, and runs a forced garbage collection only when EnableLaunchGCC is
        /// "1". FormClosing has already saved settings and grid style, so disposing the grid here
        /// is safe to do last.
        /// </summary>
        private void FormFixedAssets_FormClosed(object sender, FormClosedEventArgs e)
        {
            //clear unmanaged memory
            DataTable = null;
            //Dispose MyVELVETRO_Tools
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyFixedAssets.Dispose();
            MyTools.Dispose();
            dataTreeGridView1.Dispose();
            //GCC
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
        #endregion Events
    }
}
