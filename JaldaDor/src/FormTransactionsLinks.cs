/*
 * Shows transaction links in a tree grid, either as an MDI child window or as a dialog for picking
 * records. The constructors store the database, the display mode and the starting period, filter
 * and sort, then call Init. Init lays out the controls, loads filter, sort and period settings,
 * fills the data table and binds it to the grid. Grid events send filter, sort and refresh
 * requests back through RefreshGrid, which reloads the shared DataTable. On closing, the filter,
 * sort, grid style and window options are saved, and GetTransactionsLinksID reports the chosen IDs
 * together with whether Choose completed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;


namespace JaldaDor
{
    /// <summary>
    /// Signature for the event that reports the chosen IDs and the Choose flag when the form
    /// closes.
    /// </summary>
    public delegate void GetTransactionsLinksIDEventHandler(object sender, GetTransactionsLinksIDEventArgs e);

    public partial class FormTransactionsLinks : System.Windows.Forms.Form, TranslateMDI
    {
        /// <summary>
        /// Explicit accessors store subscribers in the private delegate field ku, which
        /// OnGetTransactionsLinksID invokes.
        /// </summary>
        public event GetTransactionsLinksIDEventHandler GetTransactionsLinksID
        {
            add { ku += value; }
            remove { ku -= value; }
        }

        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse together with the tool strips and the Tools
        /// menu.
        /// </summary>
        private string TaskMenuGUID = "2039b06f-0094-4a09-a84a-e091f26f875c";
        // Variables
        private string FilterXML = "";
        /// <summary>
        /// Starts as the constructor argument or a saved setting, is replaced by
        /// AfterConstructFilter/AfterConstructSort, and is written back to settings in FormClosing.
        /// </summary>
        private string SORT_String = "";
        private string[] ColumnNamesForImport;
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML; it is passed to
        /// ListFillData and ListRefresh.
        /// </summary>
        private string Filter = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Data access object that supplies the view name and ID field name and loads, refreshes
        /// and resynchronises the rows.
        /// </summary>
        private TransactionsLinks MyTransaction = new TransactionsLinks();
        private DPCC TMP_DPCC = new DPCC();
        private ClassTransactionstImport MyClassTransactionstImport = new ClassTransactionstImport();

        private GetTransactionsLinksIDEventHandler ku;
        /// <summary>
        /// Set only by a successful buttonOK_Click and reported to subscribers from FormClosing; it
        /// stays false when the form is closed any other way.
        /// </summary>
        private bool OKClicked;
        private String DBName;
        private bool ReadStartBalanceRecord;
        /// <summary>
        /// After Choose, holds the ID of the last row in the selection order; SelectedIDs holds all
        /// of them, comma separated.
        /// </summary>
        public int SelectedID;
        public string SelectedIDs = "";
        /// <summary>
        /// Shared table: ListFillData fills it in Init, RefreshGrid rebuilds it, and the grid
        /// receives it through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();
        private DataTable TransactionTypesDT = new DataTable();
        private DataBase ActiveDatabase;
        private System.Resources.ResourceManager LocRM = null;
        private bool ShowChooseButton;
        private bool isDBCompactEdition;

        private DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// Tree depth passed to the load and refresh calls; it is reread from the
        /// MaxExpendedTreeLevel setting with a default of "10".
        /// </summary>
        private int MaxLevel = 10;
        /// <summary>
        /// Date, currency and cost period structure; in MDI mode it comes from saved settings,
        /// otherwise from the caller, and RefreshGrid copies it back from oucdpcc1.
        /// </summary>
        public DPCCstruct MyDPCCstruct;
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Raises GetTransactionsLinksID; the null check means nothing happens when no handler is
        /// attached.
        /// </summary>
        protected virtual void OnGetTransactionsLinksID(GetTransactionsLinksIDEventArgs e)
        {
            if (ku != null)
                ku(this, e);
        }

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pDORVOTRO_Interface"></param>

        public FormTransactionsLinks(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Every field Init reads must be set before InitializeComponent and Init run, because
            // Init uses them right away.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception e)
            {
                // Errors from Init are recorded in the database error list rather than thrown, so
                // the form is still built; FormTransactionsLinks_Load shows them later.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);

            }
        }

        /// <summary>
        /// Other constructor
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pDORVOTRO_Interface"></param>
        /// <param name="pDPCC"></param>
        /// <param name="pSelectedIDs"></param>
        /// <param name="pFilter_String"></param>
        /// <param name="pSORT_String"></param>
        /// <param name="pReadStartBalanceRecord"></param>
        /// <param name="pShowChooseButton"></param>
        public FormTransactionsLinks(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pReadStartBalanceRecord = false, bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // Comma-separated IDs that the Load handler preselects in the grid.
            SelectedIDs = pSelectedIDs;
            // In dialog mode this string is treated as filter XML; Init moves it into FilterXML
            // and turns it into WHERE text.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            ReadStartBalanceRecord = pReadStartBalanceRecord;
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            if (Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;

            try
            {
                // Same error handling as the MDI constructor: a failing Init is logged and the
                // form is still created.
                Init();

            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        #endregion

        #region Init
        /// <summary>
        /// Initialisation of form
        /// </summary>
        private void Init()
        {
            // MDI branch: the Choose and Close buttons are hidden and their space goes to the
            // grid, and the period comes from saved settings instead of the caller.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new Size(0, 0);

                // Hide buttons
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;

                // Enlarge the data grid
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                // Read form settings
                string Setting = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "",
                    MyDORVOTRO_Interface, true);

                // Loads the saved period XML into the control, then copies the resulting structure
                // into MyDPCCstruct.
                oucdpcc1.SetXML_ToDPCCstruct(Setting);

                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                //Read Global Period
                Boolean UseGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue(
MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true));
                // When the global period flag is on (the default string is "true"), only the start
                // and end dates are replaced by the global period; the other fields keep the
                // per-form values.
                if (UseGlobalPeriod)
                {
                    Setting = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "",
                        MyDORVOTRO_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(Setting);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // Dialog branch: DoEvents lets the wait cursor appear before the slow loading
                // starts.
                Application.UseWaitCursor = true; Application.DoEvents();
                this.MinimizeBox = false;
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                // The three tool strips are placed side by side on row 0, each starting at the
                // previous strip's X plus its width; with the designer sizes the Tools strip
                // starts at 179.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // Stacks the period control under the tool strips and the grid under the period
                // control.
                this.oucdpcc1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);

                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // The grid fills the space down to the Choose button. With the designer sizes
                    // (period control at Y 25, height 28, buttonOK at Y 389, height 24) it is
                    // 389-25-28-2 = 334 high with buttons shown, and 358 when the buttons are
                    // hidden.
                    dataTreeGridView1.Height = this.buttonOK.Location.Y - oucdpcc1.Location.Y
                        - oucdpcc1.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = this.buttonOK.Location.Y - oucdpcc1.Location.Y
                        - oucdpcc1.Height - 2;
                }
            }


            // Set form settings
            MaxLevel = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/MaxExpendedTreeLevel/DB_" + DBName, "10",
                   MyDORVOTRO_Interface, true));

            // An unset start date (DateTime.MinValue) is replaced by the database's full period
            // start, and the end date becomes 1 January of the next year, so a start in year Y
            // ends at the start of Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools MyTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            ColumnNamesForImport = MyClassTransactionstImport.ColumnNamesForImport;

            // Must run before SetStructToRichText so the control shows text for the structure
            // after its tabs are configured.
            INIT_MyDPCCstruct();

            oucdpcc1.SetStructToRichText();

            // Turns on every grid tool the form's menus and tool strips can trigger.
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;


            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // Read Filter and sort settings
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                // Rebuilds the WHERE text from the saved filter XML so Filter and FilterXML
                // describe the same filter.
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

            }
            else
            {
                // Dialog mode: the constructor's filter string becomes FilterXML. A saved
                // selection sort is used only when the caller passed no sort string.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    // The key is Name + "/Selection" + DBName with no slash before the database
                    // name, which matches the key written in FormClosing.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }


            // Loads the rows into DataTable using the period, filter and depth; a false result
            // shows the errors collected on the database.
            if (!MyTransaction.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, MaxLevel, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.ColumnNamesForImportDim = this.ColumnNamesForImport;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the loaded table to the grid with the view name, filter XML and sort, and
            // hands over the tool strips and the Tools menu.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyTransaction.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String,
                this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, TaskMenuGUID);
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", TransactionTypesDT,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            TranslateMDIForm();

            // Resets the cursor the same way the matching branch at the top of Init set it.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors collected while initialising.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        private void INIT_MyDPCCstruct()
        {
            // Only the date range tab and range display are enabled; currency, cost centre and
            // cost unit tabs and all option checkboxes are hidden.
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = false;
            MyDPCCstruct.ShowCostUnitTab = false;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowConsolidateCurrencies = false;
            MyDPCCstruct.ChooseOneCurrency = false;

            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;
            // Passed by ref so the control can adjust the structure it is given.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
        }
        #endregion

        #region RefreshGrid
        /// <summary>
        /// Do refresh
        /// </summary>
        private void RefreshGrid()
        {
            // Drops the old table before reloading; when EnableLaunchGCC is "1" a garbage
            // collection is forced to release it.
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            MaxLevel = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/MaxExpendedTreeLevel/DB_" + DBName, "10",
                   MyDORVOTRO_Interface, true));
            // Takes the period currently shown in the control so the reload uses what the user
            // picked.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            // Rebuilds DataTable by ref with the current Filter, period and depth; callers then
            // pass it to the grid through e.pDatatable.
            MyTransaction.ListRefresh(ref DataTable, Filter, MyDPCCstruct, MaxLevel);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        #endregion

        #region TranslateMDIForm
        /// <summary>
        /// Implements TranslateMDI; translates the form's texts and keeps the returned resource
        /// manager in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }
        #endregion
        /// <summary>
        /// Form load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormTransactionsLinks_Load(object sender, EventArgs e)
        {
            // Applies saved window options before anything is shown.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            // Focuses the inner tree grid, then selects the rows whose ID field matches an entry
            // in SelectedIDs.
            this.dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyTransaction.IDFieldName);

        }
        /// <summary>
        /// Happens when the form is closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormTransactions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves filter and sort under the same keys Init reads: Name/DBName in MDI mode, and
            // only the sort under the Selection key in dialog mode.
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

            // Subscribers receive SelectedIDs and OKClicked. SelectedIDs still holds the
            // constructor value unless Choose rebuilt it.
            OnGetTransactionsLinksID(new GetTransactionsLinksIDEventArgs(this.SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid asks for fresh data: the table is reloaded and returned to it through
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            
            e.pDatatable = DataTable;


            Cursor.Current = Cursors.Default;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {


            // Builds a comma-separated list of the ID field from the selected rows. For rows with
            // IDs 5 and 9 this gives "5,9", and SelectedID ends as 9.
            this.SelectedIDs = "";
            int[] i = this.dataTreeGridView1.GetSelectedRowIndexes();
            if (i != null && i.Length > 0)
            {
                for (int ss = 0; ss < i.Length; ss++)
                {
                    if (this.SelectedIDs != "")
                    {
                        this.SelectedIDs += ",";
                    }
                    this.SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[i[ss]][MyTransaction.IDFieldName]; ;

                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[i[ss]][MyTransaction.IDFieldName].ToString());
                }
            }


            // With nothing selected the grid shows its required-value alarm and the form stays
            // open; SelectedIDs has already been cleared to "".
            if (i == null || i.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // OKClicked must be set before Close, because FormClosing reports it to subscribers.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            this.Close();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Work With DataGridView

        #region DataTreeGridView1_EventHandlers
        #region GetTransactionsLinksUpdateID
        /// <summary>
        /// After an edit form returns with OK, an UpdateAction of 0 first adds an empty row
        /// carrying the new ID. The row is then filled from the view by ID, and the cursor moves to
        /// it in the same column.
        /// </summary>
        private void GetTransactionsLinksUpdateID(Object selder, GetTransactionUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                int SelectedCol = dataTreeGridView1.GetGridViewColIndex();
                DataRow NewDR;
                if (e.UpdateAction == 0)
                {
                    NewDR = dataTreeGridView1.SourceDataTable.NewRow();
                    NewDR[MyTransaction.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewDR);

                }
                MyTransaction.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
            MyTransaction.ViewName, MyTransaction.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                int FoundIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyTransaction.IDFieldName, e.IDValue, 0, false, false);
                dataTreeGridView1.SetCursor(SelectedCol, FoundIndex);
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.Focus();

            }
        }
        #endregion
        /// <summary>
        /// A new filter from the grid is stored as XML and WHERE text, the table is reloaded, and
        /// it is returned through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            this.RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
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
        /// <summary>
        /// Removes every row whose OA_TransactionsID equals the given value, then accepts changes
        /// so the rows leave the table instead of staying marked deleted.
        /// </summary>
        private void deleteTransactionFromList(int OA_TransactionsID)
        {
            DataRow[] ARowsToDel = dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID.ToString() + "'");
            foreach (DataRow DeleteRow in ARowsToDel)
            {
                DeleteRow.Delete();
            }
            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys first; in MDI mode no keys are handled here.
        /// </summary>
        private void FormTransactions_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;
            // Escape closes and Enter triggers Choose only when DetectFocusOnFormControll is true;
            // Enter also needs the Choose button to be enabled for this form.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }

        }


        #region DPCC ValueChanged Event handler
        /// <summary>
        /// In MDI mode the new period is saved under the key Init reads, so the next opening starts
        /// with it; in both modes the grid is then refreshed.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {

                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            }

            dataTreeGridView1.RefreshGrid();
        }
        #endregion

        #endregion
        #endregion


        /// <summary>
        /// Only stores the sort so FormClosing can save it; the grid handles the sorting itself.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Converts the grid's display row index into the source table index before the row
                // is read.
                int RowIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow RowDV = dataTreeGridView1.SourceDataTable.Rows[RowIndex];

                // The boolean columns "Delay" and "Documental confirm" are shown as an icon when
                // true and an empty image when false.
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Delay":
                        if (MyDORVOTRO_Tools.GetBooleanValue(RowDV[e.ColumnIndex].ToString()))
                        {
                            e.Value = global::JaldaDor.Properties.Resources.Delay;
                        }
                        else
                        {
                            e.Value = global::JaldaDor.Properties.Resources.EmptyImage;
                        }
                        break;
                    case "Documental confirm":
                        if (MyDORVOTRO_Tools.GetBooleanValue(RowDV[e.ColumnIndex].ToString()))
                        {
                            e.Value = global::JaldaDor.Properties.Resources.Documentaconfirm;
                        }
                        else
                        {
                            e.Value = global::JaldaDor.Properties.Resources.EmptyImage;
                        }
                        break;
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// Saves the grid style only when the style event marks it as new.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The printed header shows the period text from the period control.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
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

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Gives drill-down the period currently shown in the control, not the copy saved at
            // the last refresh.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // The split button's main part opens its drop-down instead of running an action.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Does nothing when no row is current. Otherwise it parses the row's ID, opens the binary
        /// documents dialog for it, and afterwards resynchronises that one row from the view.
        /// </summary>
        private void ShowAttach()
        {
            int RecordID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            // int.Parse throws if the ID field is empty or not numeric.
            RecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyTransaction.IDFieldName].ToString());
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                    MyDORVOTRO_Interface, RecordID, 0, 0, false, 0, 0, 0, 0);
            MyFormBinaryDocuments.ShowDialog();
            MyTransaction.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyTransaction.ViewName, MyTransaction.IDFieldName, RecordID);

        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void FormTransactionsLinks_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the tables and disposes the helpers and the grid after closing; FormClosing
            // has already saved the settings.
            DataTable = null;
            TransactionTypesDT = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyTransaction.Dispose();
            MyClassTransactionstImport.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Refreshes the grid only when the returned value trims to "-1" and the call arrives off
        /// the grid's thread, in which case the refresh is marshalled through Invoke.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            MethodInvoker act = null;
            if (e.ReturnValue.Trim() == "-1" && dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(act = () =>
                {
                    dataTreeGridView1.RefreshGrid();
                });
            }
        }
    }
}
