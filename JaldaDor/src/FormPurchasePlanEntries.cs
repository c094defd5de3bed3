/*
 * Backs a purchase plan entries window that runs either as an MDI child list or as a selection
 * dialog. Rows are loaded through PurchasePlanEntries into the DataTreeGridView, and the grid's
 * Before/After events are handled here. The constructors store the show mode and connection and
 * then call Init, which lays out the controls, reads the saved filter, sort and oucdpcc1 settings,
 * fills DataTable and hands it to the grid; Load then translates labels and restores the
 * selection. Inserts, updates, deletes, imports, pastes and attachments are written through other
 * forms or business objects, after which SourceDataTable is patched in place rather than fully
 * reloaded. On closing, settings are saved and GetPurchasePlanEntriesID reports the chosen IDs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using OA_BusinessObject;
using VELVETRO;
using GalmeBex;


namespace JaldaDor
{
    public partial class FormPurchasePlanEntries : Form, TranslateMDI
    {
        /// <summary>
        /// Raised only from FormClosing, so subscribers get the selected IDs and the OKClicked flag
        /// once per close, whether the user chose rows or simply closed the window.
        /// </summary>
        public event GetPurchasePlanEntriesIDEventHandler GetPurchasePlanEntriesID;
        /// <summary>
        /// Raise helper; the null check skips the call when nobody has subscribed to
        /// GetPurchasePlanEntriesID.
        /// </summary>
        protected virtual void OnGetPurchasePlanEntriesID(GetPurchasePlanEntriesIDEventArgs e)
        {
            if (GetPurchasePlanEntriesID != null)
                GetPurchasePlanEntriesID(this, e);
        }

        /// <summary>
        /// Identifier string handed unchanged to the grid's SetDataSourse, together with the tool
        /// strips and the Tools menu item.
        /// </summary>
        private string TaskMenuGUID = "2650D78B-CA46-49FE-A86D-54E00EE444F4";
        /// <summary>
        /// Filter in XML form. AfterConstructFilter replaces it, and in MDI mode it is saved under
        /// the "CurrentFilter" setting on close and read back in Init.
        /// </summary>
        public string FilterXML = "";
        /// <summary>
        /// Sort text taken from AfterConstructSort, from the caller or from settings; it is passed
        /// to every list fill and saved under a "CurrentSort" key on close.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text produced from FilterXML by GetWHERE_From_FilterXML. In selection mode the
        /// second constructor first stores the caller's filter XML here, and Init then moves it
        /// into FilterXML and converts it.
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// Helper objects are created per form instance, and all of them except
        /// MyJaldaDorToolsForLog are disposed in FormClosed, so they must not be used after the
        /// form has closed.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools();
        /// <summary>
        /// Its AfterRestoreLog event is subscribed in EventMaintRestoreLog so that a transaction
        /// restored from the log is loaded back into the grid.
        /// </summary>
        private JaldaDorTools MyJaldaDorToolsForLog = new JaldaDorTools();
        private JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Business object behind the list. ListFillData and ListRefresh load the grid table, and
        /// IDFieldName names the column used for selection and for Choose.
        /// </summary>
        private PurchasePlanEntries MyPurchasePlanEntries = new PurchasePlanEntries();
        /// <summary>
        /// Deletes whole transactions in BeforeDelete; its IDFieldName is also given to the import
        /// result windows.
        /// </summary>
        private PurchasePlanTransaction MyPurchasePlanTransaction = new PurchasePlanTransaction();
        /// <summary>
        /// Scratch object used only in Init to parse the global period XML before its start and end
        /// dates are copied into MyDPCCstruct.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();

        /// <summary>
        /// Selects between MDI child behaviour and selection dialog behaviour in Init, KeyDown,
        /// FormClosing and oucdpcc1_OUCCDPCCChanged.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        
        /// <summary>
        /// Becomes true only in buttonOK_Click once at least one row is selected; it is passed to
        /// GetPurchasePlanEntriesID subscribers on close.
        /// </summary>
        private bool OKClicked;
        /// <summary>
        /// Set by the second constructor and left false by the first. When false, Init hides the
        /// Choose and Close buttons in selection mode and KeyDown ignores Enter.
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// After Choose, holds the ID of the last row in the selection loop; for example, selected
        /// rows with IDs 12 and 40 leave 40.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Comma-separated IDs. On input it marks the rows that Load selects; after Choose it holds
        /// the chosen rows' IDs, for example "12,40".
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Settings struct shared with oucdpcc1. INIT_MyDPCCstruct passes it by ref to the control,
        /// and RefreshGrid takes the control's MyDPCCstruct back before each reload.
        /// </summary>
        private DPCCstruct MyDPCCstruct;

        /// <summary>
        /// The current result set filled by ListFillData or ListRefresh. It reaches the grid
        /// through SetDataSourse or through e.pDatatable in the refresh handlers.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Pairs of image and OA_TransactionTypesID loaded once in Init; CellFormatting looks them
        /// up to draw a type icon in the "Transaction type" column.
        /// </summary>
        private DataTable TransactionTypesDT = new DataTable();

        /// <summary>
        /// Column index applied as the grid's current column in Load; Init sets it from
        /// SelectedColumnName when the caller gave one.
        /// </summary>
        private int SelCol;
        /// <summary>
        /// Row index applied as the grid's current row in Load.
        /// </summary>
        private int SelRow;
        /// <summary>
        /// Database name appended to every settings key, so the saved filter, sort and period
        /// values are kept separately for each database.
        /// </summary>
        private string DBName;

        //-----------------v.2.27
        private string[] PurchasePlanTransactionType = new string[3];
        //-------------^-v.2.27-^

        //-----------------v.2.30
        private System.Drawing.Color NominalColor = System.Drawing.Color.FromArgb(255, 255, 192);
        //-------------^-v.2.30-^

        //-----------------v.2.36
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// The most recent update form opened by CallFormUpdate. It is shown modelessly and reports
        /// back through GetTransactionUpdateID.
        /// </summary>
        private FormPurchasePlanTransactionUpdate MyFormPurchasePlanTransactionUpdate;
        /// <summary>
        /// Column name supplied by the caller; Init turns it into SelCol through
        /// GetColumnIndexByName.
        /// </summary>
        private string SelectedColumnName="";
        /// <summary>
        /// The latest record log window opened by BeforeShowLog; it is kept so its restore event
        /// can be handled.
        /// </summary>
        private VELVETRO.FormRecordLog MyFormRecordLog;
        private int ExportTansactionOrPurchasePlanEntries;
        /// <summary>
        /// Resource manager returned by TranslateForm. Load uses it to translate the transaction
        /// type names, so TranslateMDIForm has to run in Init before Load.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Choice made in BeforeExport and read in BeforeStartExport; the value 0 makes this form
        /// export whole transactions itself instead of letting the grid export its rows.
        /// </summary>
        private int ExportTansactionOrEntries;
        /// <summary>
        /// Copied from the database in the constructors. It decides which one of the two connection
        /// fields below gets filled.
        /// </summary>
        private bool isDBCompactEdition;
        /// <summary>
        /// Host interface passed to every call for settings, translation, messages and progress.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Filled only when the database is not the compact edition.
        /// </summary>
        private System.Data.SqlClient.SqlConnection DBConnection;
        /// <summary>
        /// Filled only when the database is the compact edition.
        /// </summary>
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        //-------------^-v.2.36-^

        public FormPurchasePlanEntries(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // Fields are assigned before InitializeComponent and Init because Init reads them for
            // settings keys, layout and data loading.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database edition is stored; the other field
            // stays null.
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            this.MyORIS_Interface = pORIS_Interface;

            // InitializeComponent creates the controls that Init moves and fills, so it has to run
            // first.
            InitializeComponent();

            this.ShowInTaskbar = true;

            // An exception from Init is logged through ActiveDatabase.ErrorAdd instead of being
            // thrown, so the form is still constructed, possibly with an empty or partly set up
            // grid.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Constructor for selection use. Besides the first constructor's arguments it takes the
        /// pre-selected IDs, a filter in XML form, a sort, a column to focus and whether the Choose
        /// button is shown.
        /// </summary>
        public FormPurchasePlanEntries(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", string pSelectedColumnName = "", bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            this.SelectedColumnName = pSelectedColumnName;
            // Despite the field's name, this value is filter XML; Init moves it into FilterXML and
            // replaces Filter with the converted WHERE text.
            this.Filter = pFilter_String;
            // A non-empty sort from the caller takes priority over the saved selection sort in
            // Init.
            this.SORT_String = pSORT_String;
            // The caller's struct is the starting point; Init may replace its dates before handing
            // it to oucdpcc1.
            this.MyDPCCstruct = pDPCC;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            this.MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            this.ShowInTaskbar = true;
            // Shows the form in the taskbar when it has no owner and hides it from the taskbar
            // otherwise.
            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            // Init errors are logged the same way as in the first constructor.
            try
            {
               Init();
            }
            catch (Exception e)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Runs once from a constructor. The date range has to be settled before INIT_MyDPCCstruct
        /// gives the struct to oucdpcc1, and the filter and sort have to be known before
        /// ListFillData and SetDataSourse.
        /// </summary>
        private void Init()
        {
            //for form show mode
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // The MDI branch uses the per-control cursor, and the dialog branch further down
                // uses the application-wide wait cursor; the end of Init resets whichever one was
                // set.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // As an MDI child the form has no size limit and no Choose or Close buttons.
                this.MinimumSize = new Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // The grid takes over the space of the hidden buttons; with the designer sizes it
                // grows from 327 to 351 pixels.
                this.dataTreeGridView1.Height += this.buttonOK.Height;

                //for datp period, currency, costcentre and costunit
                //-------------------------------------------------v.2.29
                string DateCurrencyCostCenterCostUnit = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, "", this.MyORIS_Interface);
                // Restores the settings that oucdpcc1_OUCCDPCCChanged saved for this form and
                // database, then adopts the control's struct as the working copy.
                oucdpcc1.SetXML_ToDPCCstruct(DateCurrencyCostCenterCostUnit);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // SetGlobalPeriod defaults to "true" when it has not been stored. In that case
                // only the start and end dates are replaced by the saved global period, and the
                // other restored values stay.
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + this.DBName, "true", this.MyORIS_Interface));
                if (SetGlobalPeriod)
                {
                    // Read from the "CurrentSettings" section under a key that ends in the
                    // database name, like the other settings keys.
                    string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + this.DBName, "", this.MyORIS_Interface);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // In the dialog branch DoEvents lets the wait cursor appear before the slow data
                // load starts.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();

                this.MinimizeBox = false;

                //for toolstrip`s in one row
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                // AutoSize is switched off after the strips become visible, so their widths stay
                // fixed while they are placed next to each other.
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                // Places the three strips in one row, each starting where the previous one ends;
                // for example, an action strip 179 wide at X 0 puts the tools strip at X 179.
                // oucdpcc1 and the grid are then stacked below.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                this.oucdpcc1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);
                // The grid fills the space down to the buttons. With the designer values oucdpcc1
                // sits at Y 25 with height 56 and Choose sits at Y 389, so the grid gets 389 - 25
                // - 56 - 2 = 306 pixels and ends 2 pixels above the buttons. With the buttons
                // hidden it gains their 24 pixels as well.
                if (!this.ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height - 2;
                }
            }

            // When neither settings nor the caller gave a start date, the range runs from
            // FullPeriodStart to 1 January of the following year; a start in year Y ends on 1
            // January of Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools MyGalmeBex = new OA_BusinessObject.Tools();
                MyDPCCstruct.DiapazonStartDate = MyGalmeBex.FullPeriodStart(this.ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
                MyGalmeBex.Dispose();
                MyGalmeBex = null;
            }

            // Must follow the date handling above, because INIT_MyDPCCstruct passes the finished
            // struct to oucdpcc1.
            INIT_MyDPCCstruct();

            // Updates oucdpcc1's text display to match the struct; BeforePrint later copies that
            // text into the print header.
            this.oucdpcc1.SetStructToRichText();
            //-------------^-v.2.29-^

            //Set visible/enable properties
            this.dataTreeGridView1.EnableInsert = true;
            // Enabling these features only makes them available. Insert, update, delete, copy,
            // paste and attachment requests are then intercepted by this form's Before handlers.
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDuplicate = true;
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
            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;

            //for form show mode
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode reads the filter XML and sort saved for this form and database and
                // converts the filter into WHERE text.
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyORIS_Interface);
                if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyORIS_Interface);
            }
            else  //selection form
            {
                // Selection mode takes the caller's filter XML from Filter, keeps it in FilterXML
                // and converts it. The caller's sort is used when given, otherwise the sort saved
                // under the "/Selection" key.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyORIS_Interface);
            }            
            
            //Fill data source
            if (!MyPurchasePlanEntries.ListFillData(ActiveDatabase, ref this.DataTable, MyDPCCstruct, 0, Filter, SORT_String, 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            // Single-currency licences hide every equivalent and rate column, multi-currency
            // licences hide only the second set, and other licence types leave FieldsNotVisible
            // unchanged.
            if (this.ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
                this.dataTreeGridView1.FieldsNotVisible = "Debit equivalent,Credit equivalent,Rate,Debit equivalent2,Credit equivalent2,Rate2,Is rate fixed";
            if (this.ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                this.dataTreeGridView1.FieldsNotVisible = "Debit equivalent2,Credit equivalent2,Rate2";
            
            //Make restore log handler
            this.dataTreeGridView1.BeforeRestoreLog += RestoreLog;

            //Namespace of DLL is used for DLL name
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            //Set grid source value
            this.dataTreeGridView1.SetDataSourse(DataTable, this.ActiveDatabase, null, MyPurchasePlanEntries.ViewName, this.Name, this.MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);

            //Fill TransactionTypesDT -----------------v.2.36
            this.MyORIS_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", this.TransactionTypesDT, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            //-------------^-v.2.36-^

            if (this.SelectedColumnName != "")
                this.SelCol = MyVELVETRO_Tools.GetColumnIndexByName(this.dataTreeGridView1.treeGridView1, this.SelectedColumnName);

            //Supports translation
            this.TranslateMDIForm();

            //for form show mode
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            else
                System.Windows.Forms.Application.UseWaitCursor = false;

            // Shows, in one message, any errors that ActiveDatabase collected while Init ran,
            // including those from the list fill.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        //restore log event (currently not used!) ---------------------------v.2.36
        private void RestoreLog(object sender, BeforeRestoreLogArgs e)
        {
        }
        //--------------------------------------------v.2.36^
        
        //Initiate filter and other properties
        private void INIT_MyDPCCstruct()
        {
            // Shows the period, cost centre, budget and purchase plan tabs, hides the currency
            // tab, and hides all the optional checkboxes before the control is set up.
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowBudgetTab = true;
            MyDPCCstruct.ShowPurchasePlanTab = true;

            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowConsolidateCurrencies = false;
            MyDPCCstruct.ChooseOneCurrency = false;  //Set only one currency (and consolidate all currencies)=false
            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            // Passed by ref so that InitOUCDPCC can update the form's own struct, which the grid
            // refresh later reads again through oucdpcc1.MyDPCCstruct.
            oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyORIS_Interface, ref this.MyDPCCstruct);
        }
                
        /// <summary>
        /// Reloads DataTable with the current Filter, SORT_String and oucdpcc1 settings. Callers
        /// hand the new table back to the grid through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table reference is dropped first; an explicit collection runs only when
            // EnableLaunchGCC is the text "1".
            DataTable = null;
            if (this.ActiveDatabase.EnableLaunchGCC == "1")  System.GC.Collect();
            // Uses the control's current struct, so any period or options the user changed in
            // oucdpcc1 apply, not only those from Init.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyPurchasePlanEntries.ListRefresh(ref DataTable, Filter, SORT_String, MyDPCCstruct);
            // Displays errors collected during ListRefresh, if any.
            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Implements TranslateMDI. Init calls it, and the LocRM it stores is needed by Load.
        /// </summary>
        public void TranslateMDIForm()
        {
            //----------------v.2.36
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, this.MyORIS_Interface);
            //----------------^v.2.36-^
        }

        /// <summary>
        /// Translates the three purchase plan type names for CellFormatting, applies saved form
        /// options, then restores the current cell and the multi-selection given by SelectedIDs.
        /// </summary>
        private void FormPurchasePlanEntries_Load(object sender, EventArgs e)
        {
            //-----------------v.2.27
            for (int i = 0; i < 3; i++)
            {
                // Index i equals the value stored in the "Purchase plan transaction type" column,
                // so CellFormatting can show the text for value 0, 1 or 2 directly.
                this.PurchasePlanTransactionType[i] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.PurchasePlanTransactionType[i], LocRM, "", "");
            }
            //-------------^-v.2.27-^

            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyORIS_Interface);
            // Errors from applying form options are shown at once instead of waiting for a later
            // message.
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            //Set falgs
            SetFlags();

            // Applies the row and column chosen by the caller, for example SelCol from
            // SelectedColumnName.
            this.dataTreeGridView1.CurrentRowIndex = this.SelRow;
            this.dataTreeGridView1.CurrentColumnIndex = this.SelCol;

            // Focusing the inner grid lets keyboard navigation and Enter work immediately.
            this.dataTreeGridView1.treeGridView1.Select();
            // Selects every row whose IDFieldName value appears in SelectedIDs, so a reopened
            // selection dialog shows the earlier choice.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, MyPurchasePlanEntries.IDFieldName);
        }

        /// <summary>
        /// MDI mode saves both the filter XML and the sort. Selection mode saves only the sort,
        /// under a separate "/Selection" key, so a sort used while choosing never replaces the
        /// list's own sort.
        /// </summary>
        private void FormPurchasePlanEntries_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // Key format example: for database "Main" the key becomes
                // "FormPurchasePlanEntries/Main".
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, FilterXML, this.MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, SORT_String, this.MyORIS_Interface);
            }
            else
            {
                // No slash separates "Selection" from the database name; for database "Main" the
                // key is "FormPurchasePlanEntries/SelectionMain", matching the key Init reads.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, SORT_String, this.MyORIS_Interface);
            }

            // Grid style and form options are saved before the result event is raised.
            this.dataTreeGridView1.SaveGridStyle();
            //-----------------v.2.32
            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);
            //-------------^-v.2.32-^
                        
            OnGetPurchasePlanEntriesID(new GetPurchasePlanEntriesIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Disposes the helper objects and the grid and drops both tables; a collection is forced
        /// only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormPurchasePlanEntries_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            this.MyJaldaDorTools.Dispose();
            this.MyPurchasePlanEntries.Dispose();
            this.MyPurchasePlanTransaction.Dispose();
            this.TMP_DPCC.Dispose();                              //v.2.30
            MyAccountingTools.Dispose();
            this.dataTreeGridView1.Dispose();
            DataTable = null;
            TransactionTypesDT = null;
            if (this.ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();
        }

        /// <summary>
        /// Builds SelectedIDs from the grid's selected rows; for example, rows holding IDs 12 and
        /// 40 give "12,40". With nothing selected the grid raises an alarm and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first, so a previous choice never mixes with the new one.
            SelectedIDs = "";
            int[] _SelectedRows = this.dataTreeGridView1.GetSelectedRowIndexes();  //v.2.24
            if (_SelectedRows!=null && _SelectedRows.Length > 0)  //v.2.24
            {
                for (int i = 0; i < _SelectedRows.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    // The selected indexes are used as positions in SourceDataTable, and each ID
                    // is read from the IDFieldName column.
                    SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[_SelectedRows[i]][MyPurchasePlanEntries.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[_SelectedRows[i]][MyPurchasePlanEntries.IDFieldName].ToString());
                }
            }

            //-------------------v.2.24
            if (_SelectedRows == null || _SelectedRows.Length == 0)
            {
                //non selected rows - alarm
                this.dataTreeGridView1.AlarmIsReaqired();
                // Returns without closing; SelectedIDs stays empty and OKClicked stays false.
                return;
            }
            //-------------^-v.2.24-^
            OKClicked = true;
            // DialogResult serves ShowDialog callers, while OKClicked reaches subscribers through
            // the event raised in FormClosing.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // FormClosing still runs and raises the result event, with OKClicked left false.
            this.Close();
        }

        /// <summary>
        /// Stores the new filter XML for saving on close, derives its WHERE text and reloads the
        /// rows; the reloaded table returns to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Warns that a refresh can drop rows that no longer match the period or filter, but only
        /// when the grid currently has rows. It then reloads, returns the table and refocuses the
        /// grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            //----------------v.2.24
            if (this.dataTreeGridView1.SourceDataTable.Rows.Count > 0) {
                //--------------------------------------------v.2.26
                MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, //OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface, 
                   "Attantion!",  //string RecordMark, 
                   "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!",  //string DefaultMesage, 
                   "VELVETRO",  //string AssemblyName
                   "AfterRefreshMayDisappearRecords",  //string CodeMessageGeneral, 
                   MessageBoxButtons.OK,   //MessageBoxButtons MessageBoxButtons
                   MessageBoxIcon.Asterisk,  //MessageBoxIcon MessageBoxIcon
                   MessageBoxDefaultButton.Button1 //MessageBoxDefaultButton MessageBoxDefaultButton
                );
                //--------------------------------------------^-v.2.26-^
            }
            Cursor.Current = Cursors.WaitCursor;  //v.2.24
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
            this.dataTreeGridView1.Focus();
            //---------------------------v.2.24
        }

        //-------------------------------------------------------tool`s strip
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the tool button of each feature below call the same grid method,
            // so both entry points behave the same.
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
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

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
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

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            // Called with an empty argument; the choice between transactions and entries is made
            // in BeforeExport and BeforeStartExport.
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //-----------------v.2.27
            this.dataTreeGridView1.ShowFormImport("");
            //-------------^-v.2.27-^
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            //-----------------v.2.27
            this.dataTreeGridView1.ShowFormImport("");
            //-------------^-v.2.27-^
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The grid refresh raises BeforeRefreshGrid, whose handler here does the reload.
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        //----------------------------------------------------------
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancels the grid's own row insert. New, child and duplicate requests all open the
            // update form with action 0, and duplicates also carry the current row's IDs.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Cancels in-grid editing and opens the update form for the current row with action 1.
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Opens the transaction update form. A new record, meaning action 0 without Duplicate,
        /// first asks for the purchase plan transaction type. An update or duplicate takes both IDs
        /// from the current row. Action 2 returns immediately.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2) return;

            int _CurrentColumnIndex = this.dataTreeGridView1.GetGridViewColIndex();
            int _CurrentRowIndex = this.dataTreeGridView1.GetGridViewRowIndex();
            int _RecordID = 0;
            int _RecordID2 = 0;
            int _PurchasePlanTransactionType = 0;

            if (pUpdateAction > 0 || Duplicate)
            {
                // -1 means there is no current row, so nothing opens; int.Parse on the two ID
                // cells also needs them to hold numeric text.
                if (this.dataTreeGridView1.CurrentRowIndex == -1) return;
                _RecordID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
                _RecordID2 = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_ManagerialEntriesID"].ToString());
                string _ColumnName = this.dataTreeGridView1.treeGridView1.Columns[_CurrentColumnIndex].Name;
            }
            else
            {
                //-----------------v.2.32
                FormChoosePurchasePlanTransactionType MyFormChoosePurchasePlanTransactionType = new FormChoosePurchasePlanTransactionType(this.MyORIS_Interface);
                // Cancelling the type dialog abandons the insert.
                if (MyFormChoosePurchasePlanTransactionType.ShowDialog() == DialogResult.OK)
                    _PurchasePlanTransactionType = MyFormChoosePurchasePlanTransactionType.PurchasePlanTransactionType;
                else
                    return;
                //-------------^-v.2.32-^
            }
            //Call form update
            MyFormPurchasePlanTransactionUpdate = new FormPurchasePlanTransactionUpdate(pUpdateAction, _RecordID, this.ActiveDatabase, this.MyORIS_Interface, null, _RecordID2, _PurchasePlanTransactionType);
            // The handler is attached before Show, so the result comes back once the user confirms
            // in the update form.
            MyFormPurchasePlanTransactionUpdate.GetPurchasePlanTransactionUpdateID += new GetPurchasePlanTransactionUpdateIDEventHandler(GetTransactionUpdateID);
            // The owner keeps the update form above this one. Show is modeless, so this method
            // returns while the form is still open.
            MyFormPurchasePlanTransactionUpdate.Owner = this;
            MyFormPurchasePlanTransactionUpdate.Show();
        }

        /// <summary>
        /// Acts only when the update form was confirmed, refreshing that transaction's rows; for
        /// example, ID 57 gives the filter "[OA_TransactionsID]=57".
        /// </summary>
        private void GetTransactionUpdateID(object selder, GetPurchasePlanTransactionUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                RefreshTransactionRecords(e.UpdateAction, "[OA_TransactionsID]=" + e.IDValue);
            }
        }

        /// <summary>
        /// Same refresh, keyed by the agreement ID instead of the transaction ID.
        /// </summary>
        private void GetTransactionAgrUpdateID(object selder, GetAgreementsUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                RefreshTransactionRecords(e.UpdateAction, "[OA_AgreementsID]=" + e.IDValue);
            }
        }

        /// <summary>
        /// Patches SourceDataTable for one transaction instead of reloading the list. It loads that
        /// transaction's entries into a temporary table, then appends them for action 0 or merges
        /// them into existing rows for action 1. Finally it restores the current cell.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            int _CurrentColumnIndex = this.dataTreeGridView1.GetGridViewColIndex();
            int _CurrentRowIndex = this.dataTreeGridView1.GetGridViewRowIndex();
            PurchasePlanEntries TMP_PurchasePlanEntries = new PurchasePlanEntries();
            DataTable TMP_DataTable = new DataTable();
            // A default DPCCstruct and a sort by OA_ManagerialEntriesID are used; the update
            // branch depends on that order.
            if (TMP_PurchasePlanEntries.ListFillData(this.ActiveDatabase, ref TMP_DataTable, new DPCCstruct(), 0, e_IDValue, "OA_ManagerialEntriesID", 0))
            {
                if (e_UpdateAction == 0)
                {
                    // The cursor moves to the first appended row, whose index is the old row
                    // count.
                    _CurrentRowIndex = this.dataTreeGridView1.SourceDataTable.Rows.Count;
                    for (int i = 0; i < TMP_DataTable.Rows.Count; i++)
                    {
                            // ImportRow copies the row's values and state into the grid table;
                            // AcceptChanges below commits them.
                            this.dataTreeGridView1.SourceDataTable.ImportRow(TMP_DataTable.Rows[i]);
                    }
                }
                else
                    if (e_UpdateAction == 1)
                    {
                        //Remove updatesources records
                        DataRow[] updateSourcesRecords = this.dataTreeGridView1.SourceDataTable.Select(e_IDValue, "OA_ManagerialEntriesID");
                        // The grid rows and the fetched rows are both ordered by
                        // OA_ManagerialEntriesID, so each search can resume from the last match
                        // index instead of starting over.
                        int curIndex1 = 0;
                        for (int i = 0; i < updateSourcesRecords.Length; i++)
                        {
                            int NewIndex = this.MyORIS_Tools.FindInDataTable(TMP_DataTable, "OA_ManagerialEntriesID", updateSourcesRecords[i]["OA_ManagerialEntriesID"].ToString(), curIndex1, false);
                            // A grid entry that the fresh load no longer returns was removed from
                            // the transaction, so its grid row is deleted.
                            if (NewIndex == -1)
                                updateSourcesRecords[i].Delete();
                            else
                                curIndex1 = NewIndex;
                        }


                        // Taken after the deletions. Select returns only current rows, sorted by
                        // entry ID, for the merge below.
                        DataRow[] tmpDataTable_Rows = this.dataTreeGridView1.SourceDataTable.Select("", "OA_ManagerialEntriesID");

                        curIndex1 = 0;
                        for (int i = 0; i < TMP_DataTable.Rows.Count; i++)
                        {
                            //find in tmpDataTable_Rows
                            int idx = MyORIS_Tools.FindIDInDataTable(tmpDataTable_Rows, "OA_ManagerialEntriesID", MyORIS_Tools.GetIntValue(TMP_DataTable.Rows[i]["OA_ManagerialEntriesID"].ToString()), ref curIndex1);
                            // A fresh row with a grid match copies its values onto that grid row;
                            // fresh rows without a match are not added by this branch.
                            if (idx != -1)
                            {
                                curIndex1 = idx;
                                MyORIS_Tools.CopyDataTableRow(TMP_DataTable, i, tmpDataTable_Rows[idx]);
                            }
                        }
                    }
                // Commits the changes, so deleted rows leave the table and imported or edited rows
                // carry no pending state.
                this.dataTreeGridView1.SourceDataTable.AcceptChanges();
            }
            else
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            // The temporary business object is disposed whether or not the load succeeded.
            TMP_PurchasePlanEntries.Dispose();
            //-----------------v.2.30
            TMP_DataTable = null;
            //-------------^-v.2.30-^

            this.dataTreeGridView1.RefreshStatistics();
            // Restores the cell that was current before the patch; after action 0 the row is the
            // first appended one.
            this.dataTreeGridView1.CurrentRowIndex = _CurrentRowIndex;
            this.dataTreeGridView1.CurrentColumnIndex = _CurrentColumnIndex;
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // The grid runs its delete sequence, whose BeforeDelete is answered by the handler
            // below.
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Cancels the grid's row delete and, after confirmation, deletes each whole transaction
        /// that owns a marked row, then removes all of that transaction's rows from the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            e.Cancel = true;
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>This action will delete transaction with all purchase plan entries!</T>\n\n<T>If you want delete only selected entry, do this from transaction update form.</T>\n\n<T>Delete purchase plan entries anyway?</T>", this.MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Delete purchase plan entries.", this.MyORIS_Interface, "JaldaDor"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                int TransactionsGroupsDeleteCount = 0;
                // Collects distinct transaction IDs, with 0 marking a free slot. For example,
                // marked rows with transactions 7, 7 and 9 give [7, 9, 0] and a count of 2.
                int[] _transactions = new int[e.RowsForDelete.Length];
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    int _RecordID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]]["OA_TransactionsID"].ToString());
                    for (int j = 0; j < e.RowsForDelete.Length; j++)
                    {
                        // A free slot means this ID was not seen yet, so it is stored and counted;
                        // finding the same ID earlier ends the scan without adding it.
                        if (_transactions[j] == 0)
                        {
                            _transactions[j] = _RecordID;
                            TransactionsGroupsDeleteCount++;
                            break;
                        }
                        else
                        {
                            if (_transactions[j] == _RecordID)
                                break;
                        }
                    }
                }
                //Progress Bar
                this.MyORIS_Interface.ProgressStart(TransactionsGroupsDeleteCount, "");
                for (int i = 0; i < TransactionsGroupsDeleteCount; i++)
                {
                    this.MyORIS_Interface.Progress(i);
                    // Zero marks the end of the filled slots, although the loop count already
                    // stops at the last one.
                    if (_transactions[i] == 0) break;
                    // Stops at the first failed delete after showing the errors; transactions
                    // deleted before it stay removed from the grid.
                    if (!MyPurchasePlanTransaction.Delete(_transactions[i], this.ActiveDatabase, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        break;
                    }
                    //synchronize trannsactions list DataTable 
                    deletePurchasePlanEntriesFromList(_transactions[i].ToString());
                }
                // Progress is closed and statistics refreshed even when the loop stopped early.
                this.MyORIS_Interface.ProgressFinish();
                this.dataTreeGridView1.RefreshStatistics();
            }
        }

        /// <summary>
        /// Remove PurchasePlan Entries sub rows
        /// </summary>
        private void deletePurchasePlanEntriesFromList(string OA_TransactionsID)
        {
            // Selects every grid row of the transaction as text; for example, ID 57 gives
            // "OA_TransactionsID='57'".
            System.Data.DataRow[] selects = this.dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'");
            foreach (DataRow drow in selects)
            {
                drow.Delete();
            }
            // Commits the deletions so the rows leave the table.
            this.dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        /// <summary>
        /// Cancels the grid's log and opens the record log of the OA_Transactions record on the
        /// row; with no row the ID stays 0.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int _RecordID = 0;
            if (e.RowIndex >= 0)
            {
                _RecordID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            //-------------------v.2.25
            //-----------------v.2.34
            MyFormRecordLog = new FormRecordLog(this.MyORIS_Interface, this.ActiveDatabase, "MelroRo", "OA_Transactions", _RecordID, true, "");
            //-------------^-v.2.34-^
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            // The window is owned by the parent form and shown modelessly.
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
            //---------------^-v.2.25-^
        }

        /// <summary>
        /// Event maintenance to restore record with log
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            // GetRestoredRecord is subscribed before the restore runs, so the restored transaction
            // can be loaded into the grid.
            MyJaldaDorToolsForLog.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            //------------------------v.2.36
            MyJaldaDorToolsForLog.RestoreOperationFromLog(this.ActiveDatabase, this.MyORIS_Interface, e.LogIDs, "");
            //----------------------^v.2.36-^
        }

        /// <summary>
        /// Refresh restores record in form
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            // Action 0 appends the restored transaction's entries as new rows.
            RefreshTransactionRecords(0, e.IDValue.ToString());
        }

        /// <summary>
        /// Asks whether to export transactions or entries. Without OK the export is cancelled.
        /// Choice 0 hides the grid's "export visible columns" option.
        /// </summary>
        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            //--------------------------v.2.36
            FormChooseTransactionsOrEntries MyForm = new FormChooseTransactionsOrEntries(this.MyORIS_Interface);
            if (MyForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                e.Cancel = true;
            this.ExportTansactionOrEntries = MyForm.ExportType;
            if (this.ExportTansactionOrEntries == 0)
            {
                dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = false;
            }
            else
            {
                dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = true;
            }
            //--------------------^v.2.36-^
        }

        /// <summary>
        /// For choice 0, cancels the grid's own export and writes whole transactions instead,
        /// reading them from PurchasePlanTransaction with a WHERE clause built for the chosen rows.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            //--------------------------v.2.36
            if (this.ExportTansactionOrEntries == 0)
            {
                e.Cancel = true;

                DataTable TMP_DataTable = new DataTable();
                // Rows selected in the grid; their transaction IDs are used when only the selected
                // records are exported.
                TMP_DataTable = this.dataTreeGridView1.GetDataTableBySelectedRows();

                //-----------------------v.2.34
                PurchasePlanTransaction TMP_PurchasePlanTransaction = new PurchasePlanTransaction();
                string TMP_SqlWhere = Filter;

                if (e.ExportSelectedRecords)
                {
                    // Example: selected rows of transactions 3 and 8 give "<IDFieldName> IN
                    // (3,8)".
                    TMP_SqlWhere = TMP_PurchasePlanTransaction.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMP_DataTable, TMP_PurchasePlanTransaction.IDFieldName, false) + ")";
                }
                else
                {
                    if (this.ActiveDatabase.isDBCompactEdition)
                    {
                        // On the compact edition the view's SQL is read from OA_Views and used as
                        // a derived table, with the filter joined through GlueWHERE.
                        string SQLViewOA_PurchasePlanEntries = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'ViewOA_PurchasePlanEntries'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans);

                        TMP_SqlWhere = TMP_PurchasePlanTransaction.IDFieldName + " IN (SELECT " + TMP_PurchasePlanTransaction.IDFieldName + " FROM" +
                            " (" + SQLViewOA_PurchasePlanEntries + ") AS [ViewOA_PurchasePlanEntries] " + MyORIS_Tools.GlueWHERE(Filter) + ")";
                    }
                    else
                    {
                        // Otherwise the current Filter text follows the view name directly inside
                        // the subquery.
                        TMP_SqlWhere = TMP_PurchasePlanTransaction.IDFieldName + " IN (SELECT [OA_TransactionsID] FROM [ViewOA_PurchasePlanEntries] " + Filter + ")";
                    }
                }
            
                DataTable TMP_DT = new DataTable();

                DPCCstruct TMPDPCCStruct = new DPCCstruct();

                OA_BusinessObject.Tools TMPMyJaldaDorTools = new OA_BusinessObject.Tools();
                // The range runs from one second after GetStartDate to one day after
                // FullPeriodEnd.
                TMPDPCCStruct.DiapazonStartDate = TMPMyJaldaDorTools.GetStartDate(this.ActiveDatabase).AddSeconds(1);
                TMPDPCCStruct.DiapazonEndDate = TMPMyJaldaDorTools.FullPeriodEnd(this.ActiveDatabase).AddDays(1);

                if (!TMP_PurchasePlanTransaction.ListFillData(this.ActiveDatabase, ref TMP_DT, TMPDPCCStruct, 0, TMP_SqlWhere, "", true, 0))
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                else
                {
                    //----------v.2.36
                    ClassPurchasePlanTransactionstImport TMP_ClassPurchasePlanTransactionstImport = new ClassPurchasePlanTransactionstImport();
                    //----------^v.2.36-^
                    VELVETRO.ExportData ExpData = new VELVETRO.ExportData();
                    // The column names of the import class are passed with the data set, and any
                    // export errors are shown.
                    if (!ExpData.ExportDataSet(this.MyORIS_Interface, TMP_PurchasePlanTransaction.ListDataSet, e.ExportType, e.ExportFilePathAndName, TMP_ClassPurchasePlanTransactionstImport.ColumnNamesForImport, true, false, e.AdddRelationHyperlins, e.AdddRelationHyperlins, TMP_PurchasePlanTransaction.IDFieldName, "", this.GetType().Namespace))
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }
            }
            //--------------------^v.2.36-^
        }

        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {
        }

        /// <summary>
        /// Only the selection dialog reacts. KeyPreview lets the form see keys first. Escape closes
        /// and Enter chooses, both only when the focus check succeeds.
        /// </summary>
        private void FormPurchasePlanEntries_KeyDown(object sender, KeyEventArgs e)
        {
            //-----------------v.2.27
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;
            //-------------^-v.2.27-^

            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    this.Close();

            // Enter acts as Choose only when the Choose button is shown.
            if (e.KeyCode == System.Windows.Forms.Keys.Return && this.ShowChooseButton)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    this.buttonOK_Click(null, null);
        }

        /// <summary>
        /// In MDI mode the control's state is saved as XML for the next Init. Both modes then
        /// refresh the grid so the new settings apply.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            //-----------------v.2.29
            //-----------------v.2.36
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), this.MyORIS_Interface);
            //-------------^-v.2.36-^
            this.dataTreeGridView1.RefreshGrid();
            //-------------^-v.2.29-^
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Stored for the next reload and for saving on close.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Formats each cell from its source row: closed rows are grey, the Delay and type columns
        /// get images or text, and other columns get a background by purchase plan transaction
        /// type. Any exception is swallowed, leaving default formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Uses e.RowIndex as a position in SourceDataTable, so grid rows and source rows
                // must keep the same order.
                DataRow dRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                //------------------v.2.27
                int _PurchasePlanTransactionType = MyORIS_Tools.GetIntValue(dRow["Purchase plan transaction type"].ToString());

                //v.2.13
                if (dRow["Close"].ToString() == "True")
                    e.CellStyle.ForeColor = Color.Gray;

                // Chosen by column name, so renamed columns fall through to the default colouring.
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Quantity":                        
                        break;
                    case "Delay":
                        // A true value shows the Delay image; DBNull or false shows an empty
                        // image.
                        if (!System.DBNull.Value.Equals(dRow[e.ColumnIndex]) && bool.Parse(dRow[e.ColumnIndex].ToString()))
                            e.Value = JaldaDor.Properties.Resources.Delay;
                        else
                            e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        break;

                    //--------------------v.2.31
                    case "Transaction type":
                        try
                        {
                            int _OA_TransactionTypeID = MyORIS_Tools.GetIntValue(dRow["OA_TransactionTypesID"].ToString());
                            if (_OA_TransactionTypeID > 0)
                            {
                                // Looks up the row's type in TransactionTypesDT and, when found,
                                // puts its image bytes into the cell.
                                int RowIndex = MyORIS_Tools.FindInDataTable(this.TransactionTypesDT, "OA_TransactionTypesID", _OA_TransactionTypeID.ToString(), 0, false);
                                if (RowIndex != -1)
                                {
                                    //------------------------v.2.32
                                    VELVETRO.TextBoxAndImageCell myImageCell = dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as VELVETRO.TextBoxAndImageCell;
                                    if (myImageCell != null)
                                    {
                                        myImageCell.Image = this.MyORIS_Tools.byteArrayToImage((byte[])this.TransactionTypesDT.Rows[RowIndex]["Image"]);
                                    }
                                    //-------------------------^-v.2.32-^
                                }                            
                            }
                        }
                        catch {
                        }
                        break;
                    case "Purchase plan transaction type":
                        // Values outside 0 to 2 keep the raw value; for example, 1 shows the
                        // translated name at index 1.
                        if (_PurchasePlanTransactionType < 0 || _PurchasePlanTransactionType > 2) break;
                        e.Value = this.PurchasePlanTransactionType[_PurchasePlanTransactionType];
                        break;
                    //-------------^-v.2.31-^
                    default:
                        // Modification rows and commitment rows get their own background colours,
                        // and commitments with OA_StatusID 3 or more also get grey text; all other
                        // rows are white.
                        if (_PurchasePlanTransactionType == (int)OA_BusinessObject.BudgetTransactionTypeENUM.BudgetTransactionType_Modification)
                            e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorBudgetModification;
                        else
                            if (_PurchasePlanTransactionType == (int)OA_BusinessObject.BudgetTransactionTypeENUM.BudgetTransactionType_Commitment)
                            {
                                e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorCommitment;
                                //--------------------v.2.34
                                if (MyORIS_Tools.GetIntValue(dRow["OA_StatusID"].ToString()) >= 3)
                                    e.CellStyle.ForeColor = Color.Gray;
                            }
                            else
                                e.CellStyle.BackColor = Color.White;
                        break;
                }
            }
            catch
            {
            }
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a new style is saved immediately; all styles are saved again on close.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // Prints the period and other settings shown in oucdpcc1 as the page header.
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

        //-------------------v.2.27
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Drill-down uses the control's current settings, not the copy from Init.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }
        //-------------^-v.2.27-^

        private void SetFlags()
        {

        }

        //-----------------v.2.32
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // The text "-1" requests a full grid refresh. Otherwise the text is a comma-separated
            // ID list; those records are reloaded and merged into the grid one by one.
            if (e.ReturnValue.Trim() == "-1")
            {
                //-------------v.2.36
                if (this.dataTreeGridView1.InvokeRequired)
                    this.dataTreeGridView1.Invoke(new MethodInvoker(() => { this.dataTreeGridView1.RefreshGrid(); }));
                //-------------^-v.2.36-^
                return;
            }

            
            PurchasePlanEntries ForSyncronization = new PurchasePlanEntries();
            DataTable TMPDataTable = new DataTable();
            // For example, "5,8" loads "<IDFieldName> IN (5,8)" within the current oucdpcc1
            // settings.
            ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            
            // Stops when ShowErrorMessage reports errors from the load.
            if (MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) return;

            // The grid update runs inside Invoke, so it happens only when InvokeRequired is true.
            if (this.dataTreeGridView1.InvokeRequired)
                this.dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable DT = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Merges each returned ID's record from TMPDataTable into SourceDataTable
                        // by IDFieldName.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DT, ForSyncronization.IDFieldName, ReturnValues[i]);                            
                    }
                    dataTreeGridView1.Refresh();
                }));
        }
        //-------------^-v.2.32-^

        #region Drill down buttons processing
        //-------------v.2.31
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A click on the button part also opens its drop-down list.
            toolStripButtonDrillDown.ShowDropDown();
        }
        //-------------^-v.2.31-^
        #endregion

        #region Copy/paste

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // The button, the menu item and the grid's BeforeCopy all copy through
            // CopyToClipboard.
            CopyToClipboard();
        }
        
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            // The button, the menu item and the grid's BeforePaste all paste through
            // PasteFromClipboard.
            PasteFromClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Copy to clipboard
        /// </summary>
        private void CopyToClipboard()
        {
            // Puts the whole transactions behind the selected rows on the clipboard as a DataSet,
            // loaded with the same ID list and date range as the selected-records export.
            DataTable TMP_DataTable = new DataTable();
            TMP_DataTable = this.dataTreeGridView1.GetDataTableBySelectedRows();

            PurchasePlanTransaction TMP_PurchasePlanTransaction = new PurchasePlanTransaction();
            string TMP_SqlWhere = this.Filter;
            // Example: selected rows of transactions 3 and 8 give "<IDFieldName> IN (3,8)".
            TMP_SqlWhere = TMP_PurchasePlanTransaction.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMP_DataTable, TMP_PurchasePlanTransaction.IDFieldName, false) + ")";

            DataTable TMP_DT = new DataTable();

            DPCCstruct TMPDPCCStruct = new DPCCstruct();

            OA_BusinessObject.Tools TMPMyJaldaDorTools = new OA_BusinessObject.Tools();
            // Same range as the export: one second after GetStartDate to one day after
            // FullPeriodEnd.
            TMPDPCCStruct.DiapazonStartDate = TMPMyJaldaDorTools.GetStartDate(this.ActiveDatabase).AddSeconds(1);
            TMPDPCCStruct.DiapazonEndDate = TMPMyJaldaDorTools.FullPeriodEnd(this.ActiveDatabase).AddDays(1);

            if (!TMP_PurchasePlanTransaction.ListFillData(this.ActiveDatabase, ref TMP_DT, TMPDPCCStruct, 0, TMP_SqlWhere, "", true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            System.Data.DataSet TMP_DataSet = TMP_PurchasePlanTransaction.ListDataSet;
            // Stored under the format name "System.Data.DataSet", the format the import class
            // reads with ExportTypeToClipboard.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", TMP_DataSet));
        }

        /// <summary>
        /// Paste from clipboard
        /// </summary>
        private void PasteFromClipboard()
        {
            //-------------------------v.2.34
            ClassPurchasePlanTransactionstImport TMP_ClassPurchasePlanTransactionstImport = new ClassPurchasePlanTransactionstImport();

            // Imports transactions from the clipboard. A result window appears only when some row
            // failed. Each succeeded transaction's entries are loaded and appended to the grid.
            if (!TMP_ClassPurchasePlanTransactionstImport.ImportData(this.ActiveDatabase, this.MyORIS_Interface, VELVETRO.ExportTypeENUM.ExportTypeToClipboard, "", true, System.Reflection.Assembly.GetExecutingAssembly().FullName, "FormPurchasePlanEntries"))
            {
                TMP_ClassPurchasePlanTransactionstImport.DataTableForImport = null;
                return;
            }

            //Show import result window
            if (MyORIS_Tools.FindInDataTable(TMP_ClassPurchasePlanTransactionstImport.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False", 0, false) != -1)
            {
                FormFormImportResult TMP_FormFormImportResult = new FormFormImportResult(TMP_ClassPurchasePlanTransactionstImport.DataTableForImport, this.MyORIS_Interface, dataTreeGridView1, MyPurchasePlanTransaction.IDFieldName, true, (string[])null);

                TMP_FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                TMP_FormFormImportResult.Show();
            }
            
            int ActiveColumnIndex = this.dataTreeGridView1.CurrentColumnIndex;
            // The old row count is the index of the first appended row, which becomes the current
            // cell.
            int LastRowIndex = this.dataTreeGridView1.SourceDataTable.Rows.Count;

            PurchasePlanEntries TMP_PurchasePlanEntries = new PurchasePlanEntries();
            DataTable TMP_DT = new DataTable();

            GalmeBex.DPCCstruct TMP_DPCCstruct = new GalmeBex.DPCCstruct();
            OperPeriods TMP_OperPeriods = new OperPeriods();

            OA_BusinessObject.Tools TMPMyJaldaDorTools = new OA_BusinessObject.Tools();
            TMP_DPCCstruct.DiapazonStartDate = TMPMyJaldaDorTools.FullPeriodStart(this.ActiveDatabase);
            // Starts at FullPeriodStart and ends at a fixed end date, so pasted entries of any
            // later date are included.
            TMP_DPCCstruct.DiapazonEndDate = new DateTime(2099, 01, 01);

            int StartProgressStep = 0;
            foreach (System.Data.DataRow NewRow in TMP_ClassPurchasePlanTransactionstImport.DataTableForImport.Tables[0].Rows)
            {
                this.MyORIS_Interface.Progress(StartProgressStep); StartProgressStep++;
                // Only rows the import marked as succeeded are loaded, each by its
                // OA_TransactionsID.
                if (MyORIS_Tools.GetBooleanValue(NewRow["OA_ImportSucceeded"].ToString()))
                {
                    if (MyPurchasePlanEntries.ListFillData(this.ActiveDatabase, ref TMP_DT, TMP_DPCCstruct, 0, "[ViewOA_PurchasePlanEntries].[OA_TransactionsID]=" + NewRow["OA_TransactionsID"].ToString(), this.SORT_String, 0))
                    {
                        for (int i = 0; i < TMP_DT.Rows.Count; i++)
                        {
                            DataRow NewDataRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                            DataRow TMP_DataRow = TMP_DT.Rows[i];
                            MyORIS_Tools.CopyDataTableRow(TMP_DT, i, NewDataRow);
                            this.dataTreeGridView1.SourceDataTable.Rows.Add(NewDataRow);
                        }
                    }
                }
            }
            this.dataTreeGridView1.RefreshStatistics();
            // Moves to the first pasted row in the column that was active.
            this.dataTreeGridView1.SetCurrentCell(ActiveColumnIndex, LastRowIndex);
            this.MyORIS_Interface.ProgressFinish();

            // Shows errors from the import and the loads together.
            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, "", true);
            //-------------------------^-v.2.34-^
        }
        
        /// <summary>
        /// Event copy to clipboard
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            // The grid's copy request goes through the same clipboard method as the buttons.
            CopyToClipboard();
        }

        /// <summary>
        /// Event paste from clipboard
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }
        #endregion

        /// <summary>
        /// Duplicate record
        /// </summary>
        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            // The grid's duplicate request raises BeforeInsert with Duplicate set, which opens the
            // update form.
            dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// Duplicate record
        /// </summary>
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// Start deleting records
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // Progress is started only when the grid asks for it; Progress(-1) follows each call.
            if (e.IsProgressStart)
                this.MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            this.MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// End deleting records
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress display opened in BeforeStartDelete.
            this.MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Show record related attach
        /// </summary>
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        
        /// <summary>
        /// Show record related attach
        /// </summary>
        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Show record related attach
        /// </summary>
        private void ShowAttach()
        {
            // Opens the binary documents dialog for the current row's transaction, then refreshes
            // that transaction's rows. With no current row it returns.
            int _RecordID = 0;
            if (this.dataTreeGridView1.CurrentRowIndex == -1) return;
            _RecordID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
            
            FormBinaryDocuments TMPFormBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyORIS_Interface, _RecordID, 0, 0);
            // Modal, so the refresh below runs only after the dialog closes.
            TMPFormBinaryDocuments.ShowDialog();

            // Action 1 merges fresh values into the existing rows of this transaction.
            RefreshTransactionRecords(1, _RecordID.ToString());
        }

        /// <summary>
        /// Show attach (record related files)
        /// </summary>
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            // The grid's attachment request uses the same path as the button and the menu item.
            ShowAttach();
        }

        /// <summary>
        /// Import
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            //----------------v.2.31
            ClassPurchasePlanTransactionstImport TMP_ClassPurchasePlanTransactionstImport = new ClassPurchasePlanTransactionstImport();
            // Imports from the file chosen in the grid's import form and always shows the result
            // window. The rows of each imported transaction are then either added when not yet
            // present, or copied over rows already in the grid.
            if (!TMP_ClassPurchasePlanTransactionstImport.ImportData(this.ActiveDatabase, this.MyORIS_Interface, e.ImportType, e.ImportFilePathAndName, e.InsertImportedRecords, System.Reflection.Assembly.GetExecutingAssembly().FullName, ""))
            {
                TMP_ClassPurchasePlanTransactionstImport.DataTableForImport = null;
                return;
            }

            //Show import result window
            FormFormImportResult TMP_FormFormImportResult = new FormFormImportResult(TMP_ClassPurchasePlanTransactionstImport.DataTableForImport, this.MyORIS_Interface, dataTreeGridView1, MyPurchasePlanTransaction.IDFieldName, true, TMP_ClassPurchasePlanTransactionstImport.ColumnNamesForImport);

            TMP_FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
            TMP_FormFormImportResult.Show();
            
            int ActiveColumnIndex = this.dataTreeGridView1.CurrentColumnIndex;
            // The old row count marks the first row that may be added, and it becomes the current
            // cell.
            int LastRowIndex = this.dataTreeGridView1.SourceDataTable.Rows.Count;

            PurchasePlanEntries TMP_PurchasePlanEntries = new PurchasePlanEntries();
            DataTable TMP_DT = new DataTable();

            GalmeBex.DPCCstruct TMP_DPCCstruct = new GalmeBex.DPCCstruct();
            OperPeriods TMP_OperPeriods = new OperPeriods();

            OA_BusinessObject.Tools TMPMyJaldaDorTools = new OA_BusinessObject.Tools();
            TMP_DPCCstruct.DiapazonStartDate = TMPMyJaldaDorTools.FullPeriodStart(ActiveDatabase);
            TMP_DPCCstruct.DiapazonEndDate = new DateTime(2099, 01, 01);

            int StartProgressStep = 0;
            foreach (System.Data.DataRow NewRow in TMP_ClassPurchasePlanTransactionstImport.DataTableForImport.Tables[0].Rows)
            {
                this.MyORIS_Interface.Progress(StartProgressStep); StartProgressStep++;
                if (MyPurchasePlanEntries.ListFillData(this.ActiveDatabase, ref TMP_DT, TMP_DPCCstruct, 0, "[ViewOA_PurchasePlanEntries].[OA_TransactionsID]=" + NewRow["OA_TransactionsID"].ToString(), this.SORT_String, 0))
                {
                    for (int i = 0; i < TMP_DT.Rows.Count; i++)
                    {
                        // Insert mode adds only entries whose OA_ManagerialEntriesID is not
                        // already in the grid, so importing twice gives no duplicate rows.
                        if (e.InsertImportedRecords)  //if add
                        {
                            int RowIndex = MyORIS_Tools.FindInDataTable(this.dataTreeGridView1.SourceDataTable, "OA_ManagerialEntriesID", TMP_DT.Rows[i]["OA_ManagerialEntriesID"].ToString(), 0, false);
                            if (RowIndex==-1)
                            {
                                DataRow TMP_DataRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                                DataRow ImportedRow = TMP_DT.Rows[i];
                                MyORIS_Tools.CopyDataTableRow(TMP_DT, i, TMP_DataRow);
                                this.dataTreeGridView1.SourceDataTable.Rows.Add(TMP_DataRow);
                            }
                        }
                        else                          //if refresh
                        {
                            int RowIndex = MyORIS_Tools.FindInDataTable(this.dataTreeGridView1.SourceDataTable, "OA_ManagerialEntriesID", TMP_DT.Rows[i]["OA_ManagerialEntriesID"].ToString(), 0, false);
                            if (RowIndex != -1) //refresh
                            {
                                // Refresh mode overwrites only matching rows; entries not already
                                // in the grid are skipped.
                                MyORIS_Tools.CopyDataTableRow(ref TMP_DT, i, this.dataTreeGridView1.SourceDataTable, RowIndex);
                            }
                        }                        
                    }
                }
            }
            // Redraws the grid, updates its statistics and moves to the first added row before
            // progress ends.
            this.dataTreeGridView1.Refresh();
            this.dataTreeGridView1.RefreshStatistics();
            this.dataTreeGridView1.SetCurrentCell(ActiveColumnIndex, LastRowIndex);
            this.MyORIS_Interface.ProgressFinish();

            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, "", true);
            //-------------^-v.2.34-^
        }

        //-------------------v.2.36
        private void toolStripSplitGroup_ButtonClick(object sender, EventArgs e)
        {
            // The group button and the menu item open the same grouping form.
            this.dataTreeGridView1.ShowFormGroup();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormGroup();
        }
        //-------------^-v.2.36-^
    }
}
