/*
 * Shows purchase plan transactions in a tree grid bound to a DataTable, with a range panel
 * (oucdpcc1) above it that holds dates, cost centres and budgets. A constructor stores the mode,
 * database and interface, then Init lays out the controls, settles the range, filter and sort,
 * loads the table and binds it; Load then translates the type names and reselects any IDs passed
 * in. Grid events come back here: refresh and filter reload through RefreshGrid, while insert and
 * update open separate non-modal forms whose OK callbacks resynchronise single rows. Delete,
 * import, export, copy, paste, attachments and log restore go through the business objects and
 * then patch SourceDataTable in place. Filter, FilterXML, SORT_String, MyDPCCstruct and DataTable
 * are shared by all these handlers, and closing saves the settings and raises
 * GetPurchasePlanTransactionID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Resources;
using System.ComponentModel;

using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using OA_InterfaceTools;
using TreeGridViewLib;

namespace JaldaDor
{
    /// <summary>
    /// List of purchase plan transactions. It runs either embedded in a task panel, where range,
    /// filter and sort persist in settings, or as a standalone list or picker that returns the
    /// selected IDs through GetPurchasePlanTransactionID.
    /// </summary>
    public class FormPurchasePlanTransactions : Form, TranslateMDI
    {
        /// <summary>
        /// Passed unchanged as the last argument of SetDataSourse, together with the two toolstrips
        /// and the Tools menu item that the grid receives there.
        /// </summary>
        string TaskMenuGUID = "001A7FFF-755E-4408-84ED-6B4B94ED0AE2";
        /// <summary>
        /// Filter in the grid's XML form. Init loads it, AfterConstructFilter replaces it,
        /// SetDataSourse hands it to the grid, and FormClosing saves it for the embedded form.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort expression passed to every list load and to the grid. AfterConstructSort replaces
        /// it; clipboard copy does not use it and passes an empty sort.
        /// </summary>
        private string SORT_String = "";

        /// <summary>
        /// In the standalone constructor this first holds the caller's filter XML. Init converts
        /// it, and from then on it is the WHERE text used by ListFillData, ListRefresh and export.
        /// </summary>
        private string Filter = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Used for value conversion (GetIntValue, GetStringValue), direct database reads into
        /// DataTables, row lookups and image decoding; disposed in FormClosed.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Supplies IDFieldName and ViewName, the list loads, single-record synchronisation and
        /// deletion. Export, copy and attachments create their own instances or use this one as
        /// noted there.
        /// </summary>
        private PurchasePlanTransaction MyPurchasePlanTransaction = new PurchasePlanTransaction();
        /// <summary>
        /// Used only in Init, to parse the saved global period XML before its dates are copied into
        /// MyDPCCstruct.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();
        /// <summary>
        /// Init copies its column list. ImportData fills its DataTableForImport, which the file
        /// import handler reads and then sets back to null.
        /// </summary>
        private ClassPurchasePlanTransactionstImport MyClassPurchasePlanTransactionstImport = new ClassPurchasePlanTransactionstImport();
        /// <summary>
        /// The table loaded by Init and replaced on each RefreshGrid. After binding, row edits go
        /// through dataTreeGridView1.SourceDataTable, not this field.
        /// </summary>
        private System.Data.DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Maps OA_TransactionTypesID to a stored image. Filled once in Init and searched by
        /// CellFormatting for the Transaction type column.
        /// </summary>
        private System.Data.DataTable TransactionTypesDT = new System.Data.DataTable();

        /// <summary>
        /// Column names shared by import checks, export and the import result form; set once in
        /// Init from the import helper.
        /// </summary>
        string[] ColumnNamesForImport;

        /// <summary>
        /// Comma-separated IDs used both ways: as input, Load reselects these rows; as output,
        /// buttonOK_Click rebuilds it and FormClosing sends it with the event.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Raised when the form closes, carrying SelectedIDs and whether Choose was used.
        /// </summary>
        public event GetPurchasePlanTransactionIDEventHandler GetPurchasePlanTransactionID;
        /// <summary>
        /// Raises the event only when a handler is attached. FormClosing is the only caller, so it
        /// fires once per close.
        /// </summary>
        protected virtual void OnGetPurchasePlanTransactionID(GetPurchasePlanTransactionIDEventArgs e)
        {
            if (GetPurchasePlanTransactionID != null)
                GetPurchasePlanTransactionID(this, e);
        }
        /// <summary>
        /// Its PurchasePlanTransactionType names are translated in Load, and it is disposed in
        /// FormClosed. Several methods declare a local of the same name, which hides this field
        /// inside them.
        /// </summary>
        private  OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools(); 
        
        /// <summary>
        /// One translated name per type number; index 0 to 2 is the number shown in the Purchase
        /// plan transaction type column.
        /// </summary>
        private string[] PurchasePlanTransactionType = new string[3];

        /// <summary>
        /// Becomes true only in buttonOK_Click after a non-empty selection; it stays false for
        /// every other way of closing.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// Part of every settings key, so each database keeps separate range, filter and sort
        /// settings for this form.
        /// </summary>
        private string DBName;
        private DataBase ActiveDatabase;
        /// <summary>
        /// Set by TranslateMDIForm at the end of Init. Load uses it to translate the type names and
        /// the delete handler uses its BaseName, so both depend on Init having reached translation.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Decides whether Choose and Close are shown in standalone mode and whether Enter chooses
        /// in KeyDown.
        /// </summary>
        private bool ShowChooseButton = false;

        bool isDBCompactEdition = false;
        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// MDIChildForm selects the embedded behaviour in Init, FormClosing, KeyDown and the
        /// range-change handler; any other value takes the standalone branch.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// After Choose, the ID of the last selected row; 0 until then.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Current range. It comes from the constructor or saved settings, gets its tab flags in
        /// INIT_MyDPCCstruct, and is replaced from the panel at each RefreshGrid.
        /// </summary>
        public GalmeBex.DPCCstruct MyDPCCstruct = new GalmeBex.DPCCstruct();

        /// <summary>
        /// Constructor without a preset range or selection. ShowChooseButton stays false, so the
        /// Choose and Close buttons are hidden. Errors in Init are logged, not thrown.
        /// </summary>
        public FormPurchasePlanTransactions
            (
                                                OAFormShowModeENUM pOAFormShowMode,
                                                DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface
            )
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            // Mode, database and interface are stored before InitializeComponent and Init, because
            // Init reads all three.
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyORIS_Interface = pORIS_Interface;

            // Creates the controls that Init moves and resizes, so it must run before Init.
            InitializeComponent();
            ShowInTaskbar = false;

            try
            {
                // An exception here is recorded through ErrorAdd with code -1 and the form name,
                // so construction still completes with whatever state Init reached.
                Init();
            }
            catch (Exception ex)
            {
                // Error has been detected
                ActiveDatabase.ErrorAdd(-1, "Error!",
                    ex.ToString(), "",
                    ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Constructor for standalone use or picking. It receives a range, preselected IDs, filter
        /// XML and sort string.
        /// </summary>
        public FormPurchasePlanTransactions
            (
                                                OAFormShowModeENUM pOAFormShowMode,
                                                DataBase pActiveDatabase,
                                                OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
                                                GalmeBex.DPCCstruct pDPCC,

                                                string pSelectedIDs = "",
                                                string pFilter_String = "",
                                                string pSORT_String = "",
                                                bool pShowChooseButton = true
            )
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // Stored before Init runs: Init converts Filter and uses SORT_String, while
            // SelectedIDs is read later, in Load.
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // A range with a non-minimum start date is kept as given; only a start of
            // DateTime.MinValue makes Init substitute the full-period default.
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            // With the default true the Choose and Close buttons stay visible and the grid is
            // sized to leave room for them.
            ShowChooseButton = pShowChooseButton;
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            ShowInTaskbar = false;

            // Nothing before this line assigns Owner, so it is still null here and the form shows
            // in the taskbar.
            if (this.Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;

            try
            {
                // Same error handling as the other constructor: failures inside Init are logged,
                // not thrown to the caller.
                Init();
            }
            catch (Exception ex)
            {
                // Error has been detected
                ActiveDatabase.ErrorAdd(-1, "Error!",
                    ex.ToString(), "",
                    ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }//no wizard construct
        /// <summary>
        /// Runs once per constructor. Its order matters: the range must be final before
        /// INIT_MyDPCCstruct and the first ListFillData, the table must be loaded before
        /// SetDataSourse, and TranslateMDIForm sets LocRM, which Load needs next.
        /// </summary>
        private void Init()
        {
            // The embedded mode reads its range from saved settings. The standalone mode lays out
            // the toolstrips, panel and grid by code.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Only the cursor is changed here; the standalone branch sets the application-wide
                // wait cursor instead, and the end of Init undoes whichever was set.
                Cursor.Current = Cursors.WaitCursor;

                // Drops the designer minimum of 500 by 452 so the hosting panel can make the form
                // smaller.
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;

                // Embedded forms hide both buttons, so the grid grows by one button height into
                // the freed space.
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + this.buttonOK.Height;

                //грузим настройки из панели моментальных форм
                string DateAndStructures = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                // Saved under the form name plus database name, so each database keeps its own
                // range for this embedded screen.
                oucdpcc1.SetXML_ToDPCCstruct(DateAndStructures);
                // After parsing, the panel holds the saved range, and the form takes its struct so
                // the later steps use the saved values.
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                //IsGlobalPeriod
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));
                // The global period replaces only the start and end dates. The cost centre and
                // budget choices loaded above stay as saved.
                if (SetGlobalPeriod == true)
                {
                    // The global period is stored once per database under CurrentSettings, shared
                    // rather than kept per form.
                    string CurrentGlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    // The parsed struct is stored back into TMP_DPCC so its DiapazonStartDate and
                    // DiapazonEndDate read the global dates.
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(CurrentGlobalPeriod);

                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // UseWaitCursor together with DoEvents lets the wait cursor appear before the long
                // load that follows.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                // The designer leaves all three toolstrips hidden; only the standalone form shows
                // them, the embedded form keeps them hidden.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                // AutoSize off keeps each toolstrip at its designer width, which the placement
                // below relies on.
                this.toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // The strips sit side by side. With the designer widths, Tools starts at 0 + 179 =
                // 179 and Miscellaneous at 179 + 322 = 501.
                toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // The panel sits directly under the Action strip, e.g. at y = 0 + 25 = 25 with the
                // designer strip height.
                oucdpcc1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                // The grid sits directly under the panel, e.g. at y = 25 + 60 = 85.
                dataTreeGridView1.Location = new System.Drawing.Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);

                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;

                    // With the designer sizes (panel top 25, panel height 60, OK button top 389,
                    // height 24) the grid gets 389 − 25 − 60 + 24 − 2 = 326 without buttons, and
                    // 302 with them.
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + this.buttonOK.Height - 2;
                }
                else
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height - 2;
            }
            
            // A zero start date means no range was supplied. The range then runs from the
            // full-period start to 1 January of the following year, e.g. a start in March of year
            // Y gives an end of 1 January of Y+1.
            if (this.MyDPCCstruct.DiapazonStartDate == System.DateTime.MinValue)
            {
                OA_BusinessObject.Tools MyJaldaDorTools = new Tools();

                this.MyDPCCstruct.DiapazonStartDate = MyJaldaDorTools.FullPeriodStart(ActiveDatabase);
                // The end depends only on the start year, so a start of 1 March and a start of 1
                // December of the same year give the same end.
                this.MyDPCCstruct.DiapazonEndDate = new DateTime(this.MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // The same column list checks import files and is passed to export and to the import
            // result form.
            ColumnNamesForImport = MyClassPurchasePlanTransactionstImport.ColumnNamesForImport;

            // Hands the final range to the panel; calling it before the range is settled would
            // show the panel with the wrong dates.
            INIT_MyDPCCstruct();

            // Writes the range as text into the panel; BeforePrint later uses that text as the
            // print header.
            oucdpcc1.SetStructToRichText();

            #region Attach DataTreeGridView events
            // Insert, update and delete are enabled on the grid, but its BeforeInsert,
            // BeforeUpdate and BeforeDelete events are handled below, which cancel the grid's own
            // action and use this form's edit forms and delete logic.
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableDuplicate = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;

            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableAttach = true;

            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            // The grid is set to refresh after a sort; AfterConstructSort below only stores the
            // new sort string.
            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;

            this.dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            #endregion

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Filter and sort are read per form name and database, the same keys FormClosing
                // writes.
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In a standalone form the constructor's filter argument is filter XML. FilterXML
                // keeps it for the grid, and Filter becomes the WHERE text used in queries.
                this.FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort passed by the caller wins. Otherwise the saved selection sort is used;
                // its key differs from the embedded key, so the two modes keep separate sorts.
                if (SORT_String == "")
                    this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            // A failed load only shows the error. The form still opens, bound to whatever
            // DataTable holds.
            if (!this.MyPurchasePlanTransaction.ListFillData(ActiveDatabase, ref DataTable, this.MyDPCCstruct, 0, Filter, this.SORT_String, false, 0))
            {
                // The error list in ActiveDatabase is shown here; the method goes on to bind the
                // grid anyway.
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            //Инициализируем строку для проверки соответствия файла на импорт настойке грида
            dataTreeGridView1.ColumnNamesForImportDim = ColumnNamesForImport;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            // Tells the grid which namespace to use when translating its texts.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            

            // Binds the loaded table and gives the grid the view name, the form name for its style
            // storage, the filter XML, the sort string and the toolstrips and menu it manages.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, this.MyPurchasePlanTransaction.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Transaction type images are read once here and reused by CellFormatting, which
            // queries nothing per cell.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            // Translates the form's texts and stores the returned ResourceManager in LocRM.
            TranslateMDIForm();

            // Resets the cursor the same way it was set at the start of Init for this mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors collected during Init, including those from the type image query.
            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Shows the period, cost centre, budget and purchase plan tabs and hides currency and all
        /// option checkboxes. The panel is initialised with the resulting struct.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            this.MyDPCCstruct.ShowDiapazonTab = true;
            this.MyDPCCstruct.ShowCurrencyTab = false;
            this.MyDPCCstruct.ShowCostCentreTab = true;
            this.MyDPCCstruct.ShowBudgetTab = true;
            this.MyDPCCstruct.ShowPurchasePlanTab = true;
            
            this.MyDPCCstruct.ShowDiapazon = true;
            this.MyDPCCstruct.ShowDiapazonSplit = false;

            this.MyDPCCstruct.ShowConsolidateCurrencies = false;
            this.MyDPCCstruct.ChooseOneCurrency = false;
            this.MyDPCCstruct.ShowCrossRateCheckBox = false;
            this.MyDPCCstruct.ShowZeroResultsCheckBox = false;
            this.MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            this.MyDPCCstruct.ShowStockValuesCheckBox = false;
            this.MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            this.MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            // The struct is passed by ref, so the panel can adjust it; the panel keeps its own
            // copy that RefreshGrid later reads back.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }
        /// <summary>
        /// Called from BeforeRefreshGrid and AfterConstructFilter, which both hand the new
        /// DataTable back to the grid through their event arguments. It reads Filter and
        /// SORT_String as they stand at call time.
        /// </summary>
        private void RefreshGrid()
        {
            // The table is dropped before the reload, so ListRefresh fills a fresh table through
            // the ref argument. A forced collection runs only when EnableLaunchGCC is "1".
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();

            // Takes the range from the panel, so a date or cost-centre change made there applies
            // to this reload.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            // ListRefresh fills DataTable through the ref argument using the current WHERE text,
            // sort and range.
            MyPurchasePlanTransaction.ListRefresh(ref DataTable, Filter, SORT_String, MyDPCCstruct, false);

            // Shows any errors left by the reload; the caller still receives whatever DataTable
            // now holds.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }//RefreshGrid
        /// <summary>
        /// Public because the TranslateMDI interface requires it; it can be called again later to
        /// retranslate the form.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }//TranslateMDIForm
        /// <summary>
        /// Runs after the constructor, so Init has already loaded the grid and set LocRM when these
        /// steps run.
        /// </summary>
        private void FormPurchasePlanTransactions_Load(object sender, EventArgs e)
        {
            // Translates the three type names once. CellFormatting reads them by type number 0 to
            // 2.
            for (int i = 0; i < 3; i++)
            {
                PurchasePlanTransactionType[i] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.PurchasePlanTransactionType[i], LocRM, "", "");
            }

            // Applies form options saved under the form name, such as size or position handled by
            // the helper.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows pending errors only when there are any, unlike Init's final unconditional
            // call.
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            // Focus goes to the inner grid first, so the reselected rows below are in the control
            // that has focus.
            this.dataTreeGridView1.treeGridView1.Select();
            // Reselects the rows whose IDs the caller passed in, so a picker opens on its earlier
            // choice.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPurchasePlanTransaction.IDFieldName);
        }
        /// <summary>
        /// Settings are saved before the event is raised, so a handler that reopens the form reads
        /// the values just stored.
        /// </summary>
        private void FormPurchasePlanTransactions_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // The embedded form saves filter and sort under the same keys Init reads them
                // from. A standalone form saves only the sort, under its selection key.
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);

            // Stores the grid's column layout and the form options for the next opening.
            this.dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Raised on every close. Without OK, OKClicked is false and SelectedIDs still holds
            // whatever it held before, possibly the caller's value.
            OnGetPurchasePlanTransactionID(new GetPurchasePlanTransactionIDEventArgs(SelectedIDs, OKClicked));
        } 

        /// <summary>
        /// Reached when the grid refreshes, which the refresh menu item, the refresh button and a
        /// range change all start.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // The warning appears only when rows are already shown, because only then can some of
            // them vanish.
            if (dataTreeGridView1.SourceDataTable.Rows.Count != 0)
                MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, "Attantion!", "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!", "VELVETRO", "AfterRefreshMayDisappearRecords", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            // The wait cursor covers both the reload and the handover of the new table.
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            // The reloaded table is handed back to the grid through the event arguments.
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }//dataTreeGridView1_BeforeRefreshGrid

        #region Choose System Procedure
        /// <summary>
        /// Also called from KeyDown with null arguments when Enter is pressed in a choosing form.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // SelectedIDs is rebuilt from the current selection as a comma-separated list.
            SelectedIDs = "";

            // The indexes are positions in SourceDataTable and are used directly as row numbers
            // there.
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";
                    // IDs are joined in selection order, e.g. rows with IDs 12 and 15 give
                    // "12,15".
                    SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyPurchasePlanTransaction.IDFieldName];

                    // SelectedID is overwritten on each pass, so it ends as the ID of the last
                    // selected row, e.g. "12,15" gives 15.
                    SelectedID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyPurchasePlanTransaction.IDFieldName].ToString());
                }
            }

            // An empty selection raises the grid's alarm and keeps the form open. SelectedIDs is
            // then empty and OKClicked stays false.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set only after the empty-selection check, so the close event reports true only for a
            // real choice.
            OKClicked = true;

            // Setting DialogResult before Close lets a ShowDialog caller read OK as well as the
            // event.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }//buttonOK_Click
        #endregion

        #region Close Form Procedure
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closing this way raises the close event with OKClicked false.
            Close();
        }//buttonClose_Click
        #endregion

        #region DataTreeGridView general procedures

        #region CallFormUpdate Procedure
        /// <summary>
        /// Form Call
        /// </summary>
        /// <param name="pUpdateAction">
        /// Update=1,
        /// Insert=0,
        /// NoCall=2
        /// </param>
        /// <param name="AddChild">True => Add Child, else false</param>
        /// <param name="Duplicate">True => Duplicate, false => else</param>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            // 2 is the no-call action: no form opens at all.
            if (pUpdateAction == 2)
                return;

            dataTreeGridView1.GetGridViewColIndex();
            dataTreeGridView1.GetGridViewRowIndex();

            // An insert keeps ActiveRow at 0, so the update form gets 0 as the transaction ID; an
            // update or duplicate keeps the type ID at 0.
            int ActiveRow = 0, AgreementsID = 0, OA_PurchasePlanTransactionTypeID = 0;
            // Update and duplicate work on the current row, so they need a selected row. A plain
            // insert has no row and asks for the transaction type first.
            if (pUpdateAction >= 1 || Duplicate)
            {
                // No current row means no target row, so nothing opens.
                if (this.dataTreeGridView1.CurrentRowIndex == -1)
                    return;

                // The row's own ID goes through int.Parse, while the agreement ID goes through
                // GetIntValue, so an empty OA_AgreementsID gives 0 instead of an exception.
                ActiveRow = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPurchasePlanTransaction.IDFieldName].ToString());
                AgreementsID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_AgreementsID"].ToString());
            }
            else
            {
                // The type chooser is modal; cancelling it ends the insert before any edit form is
                // created.
                FormChoosePurchasePlanTransactionType FormChoosePurchasePlanTransactionTypeObj = new FormChoosePurchasePlanTransactionType(this.MyORIS_Interface);
                if (FormChoosePurchasePlanTransactionTypeObj.ShowDialog() == DialogResult.OK)
                {
                    OA_PurchasePlanTransactionTypeID = FormChoosePurchasePlanTransactionTypeObj.PurchasePlanTransactionType;
                }
                else
                    return;
            }

            // A row that belongs to an agreement is edited through the agreement form instead. Its
            // callback refreshes every transaction of that agreement, not just this row.
            if (AgreementsID != 0)
            {
                // The agreement form receives the same action and the agreement ID, not the
                // transaction ID taken above.
                FormAgreementsUpdate FormAgreementsUpdateObj =
                    new FormAgreementsUpdate(
                    pUpdateAction, 
                    AgreementsID, ActiveDatabase, MyORIS_Interface,
                    null, 0,
                    false, "");

                // Its OK callback is GetTransactionAgrUpdateID, which resynchronises every
                // transaction of the agreement.
                FormAgreementsUpdateObj.GetAgreementsUpdateID += new GetAgreementsUpdateIDEventHandler(GetTransactionAgrUpdateID);
                FormAgreementsUpdateObj.Owner = this;
                // Show is non-modal, so this method returns at once and the grid changes only
                // later, in the callback.
                FormAgreementsUpdateObj.Show();
            }
            else
            {
            // A duplicate arrives with action 0 and the source row's ID, so the update form gets
            // an insert action together with an existing transaction ID.
            FormPurchasePlanTransactionUpdate FormPurchasePlanTransactionUpdateObj =
            new FormPurchasePlanTransactionUpdate(pUpdateAction, ActiveRow, ActiveDatabase, MyORIS_Interface, null, 0, OA_PurchasePlanTransactionTypeID);

            // GetTransactionUpdateID is called when the form reports its result; only an OK result
            // changes the grid.
            FormPurchasePlanTransactionUpdateObj.GetPurchasePlanTransactionUpdateID += new GetPurchasePlanTransactionUpdateIDEventHandler(GetTransactionUpdateID);
            FormPurchasePlanTransactionUpdateObj.Owner = this;
            FormPurchasePlanTransactionUpdateObj.Show();
            }
        }//CallFormUpdate
        /// <summary>
        /// Refreshes the grid only when the update form was closed with OK.
        /// </summary>
        private void GetTransactionUpdateID(object selder, GetPurchasePlanTransactionUpdateIDEventArgs e)
        {
            // The form's own action is passed on, so an insert result appends a new grid row and
            // an update result only resynchronises an existing one.
            if (e.OKClicked)
                RefreshTransactionRecords(e.UpdateAction, e.IDValue);
        }
        /// <summary>
        /// Refreshes every transaction that belongs to the agreement reported by the agreement
        /// form, but only after OK.
        /// </summary>
        private void GetTransactionAgrUpdateID(object selder, GetAgreementsUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                DataTable TMP_DataTable = new DataTable();
                // The agreement ID passes through GetIntValue, so only a number reaches the SQL
                // text. Each transaction found is refreshed on its own, one query per row.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_AgreementsID]=" + MyORIS_Tools.GetIntValue(e.IDValue.ToString()),
                    TMP_DataTable,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // With an insert action each found transaction gets a new grid row appended, even
                // one the grid already shows.
                foreach (DataRow TMP_DataRow in TMP_DataTable.Rows)
                {
                    RefreshTransactionRecords(e.UpdateAction, TMP_DataRow["OA_TransactionsID"].ToString());
                }
            }
        }
        /// <summary>
        /// Shared by both update callbacks. It brings one transaction's row up to date and puts the
        /// cursor on it.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            // The column is taken before the table changes, so the cursor returns to the same
            // column on the refreshed row.
            int SelectedCell = dataTreeGridView1.GetGridViewColIndex();

            // For an insert the grid has no row with the new ID yet. One holding only the ID is
            // appended so the synchronisation below has a row to match.
            if (e_UpdateAction == 0) //insert
            {
                DataRow dr = this.dataTreeGridView1.SourceDataTable.NewRow();
                dr[MyPurchasePlanTransaction.IDFieldName] = MyORIS_Tools.GetIntValue(e_IDValue);
                this.dataTreeGridView1.SourceDataTable.Rows.Add(dr);
            }

            // Reloads the row with this ID from the view into SourceDataTable, filling the ID-only
            // row an insert has just appended.
            MyPurchasePlanTransaction.ListSynchronizeOneRecord(ActiveDatabase, this.dataTreeGridView1.SourceDataTable, MyPurchasePlanTransaction.ViewName, MyPurchasePlanTransaction.IDFieldName, MyORIS_Tools.GetIntValue(e_IDValue));

            // Finds the refreshed row by its ID in the displayed grid, so sorting in the view is
            // taken into account.
            int ActiveRow = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, MyPurchasePlanTransaction.IDFieldName, e_IDValue, 0, false, false);

            // Puts the cursor on the refreshed row in the column remembered at the start.
            dataTreeGridView1.SetCursor(SelectedCell, ActiveRow);

            // Row counts and totals are recomputed after the table changed.
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.Focus();
        }//RefreshTransactionRecords
        #endregion

        #region Construct SQLString By Filter
        /// <summary>
        /// Raised after the user builds a filter in the grid. Both forms are stored, the list is
        /// reloaded, and the new table goes back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            // The WHERE text is derived from the XML every time, so the two fields always describe
            // the same filter after this handler.
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }//dataTreeGridView1_AfterConstructFilter
        #endregion

        #region Menu Items
        /// <summary>
        /// The menu items below sit in a hidden menu strip with shortcut keys and
        /// MergeAction.Replace; each, like its toolbar twin, only calls the matching grid method.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }//addRecordToolStripMenuItem_Click

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }//updateToolStripMenuItem_Click

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }//deleteToolStripMenuItem_Click

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }//printToolStripMenuItem_Click

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }//finedToolStripMenuItem_Click

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }//sortToolStripMenuItem_Click

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }//filterToolStripMenuItem_Click

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }//styleToolStripMenuItem_Click

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }//exportToolStripMenuItem_Click

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }//refreshToolStripMenuItem_Click

        #endregion MenuItem

        #region ToolStrip Buttons
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }//toolStripButtonAddNewRecord_Click

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }//toolStripButtonUpdate_Click

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }//toolStripButtonDeleteRecord_Click

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }//toolStripButtonPrint_ButtonClick

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }//toolStripButtonFined_Click

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }//toolStripButtonSort_ButtonClick

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }//toolStripButtonFilter_ButtonClick

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }//toolStripButtonStyle_ButtonClick

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }//toolStripButtonExport_Click

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }//toolStripButtonRefresh_Click
        #endregion ToolStrip Buttons

        /// <summary>
        /// Add record, add child and duplicate all arrive here through the grid's insert path.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // The grid's own insert is cancelled. The record is edited in a separate non-modal
            // form, and the grid changes only when that form reports OK through
            // GetTransactionUpdateID.
            e.Cancel = true;
            
            // Action 0 is insert; with Duplicate set, CallFormUpdate reads the current row instead
            // of asking for a type.
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }//dataTreeGridView1_BeforeInsert

        /// <summary>
        /// e.Cancel is set before the question, so the grid never deletes on its own, whether the
        /// user answers Yes or No.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            e.Cancel = true;
            // Button2 is the default, so a stray Enter answers No and deletes nothing.
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Delete transaction</T>\n\n<T>Are you sure?</T>", MyORIS_Interface, "JaldaDor"),
                MyVELVETRO_Tools.TranslateString("Delete transaction", MyORIS_Interface, "JaldaDor"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The progress range equals the number of marked rows.
                this.MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

                // Walks the marked rows from last to first, so each removal from SourceDataTable
                // leaves the positions still to be read unchanged, provided RowsForDelete lists
                // ascending indexes. The loop stops at the first database failure; rows deleted
                // before that stay deleted both in the database and in the grid.
                for (int i = e.RowsForDelete.Length - 1; i >= 0; i--)
                {
                    // The ID is read before the row is removed, since removal changes what that
                    // position holds.
                    int PurchasePlanTransactionID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]][MyPurchasePlanTransaction.IDFieldName].ToString());
                    // The progress value counts down from the last index, e.g. 3 rows report 2, 1,
                    // 0.
                    this.MyORIS_Interface.Progress(i);
                    if (!this.MyPurchasePlanTransaction.Delete(PurchasePlanTransactionID, ActiveDatabase, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                        break;
                    }
                    // The database delete succeeded, so the matching rows are removed from the
                    // grid table as well.
                    deleteTransactionFromList(PurchasePlanTransactionID);
                }
                // Progress is finished and statistics recomputed even when the loop stopped on a
                // failure.
                this.MyORIS_Interface.ProgressFinish();
                dataTreeGridView1.RefreshStatistics();
            }
        }//dataTreeGridView1_BeforeDelete
        /// <summary>
        /// Removes rows by ID from SourceDataTable after a successful database delete.
        /// </summary>
        private void deleteTransactionFromList(int OA_PurchasePlanTransactionsID)
        {
            // Removes every grid row whose OA_TransactionsID matches, then AcceptChanges so the
            // rows leave the table instead of staying behind in the Deleted state.
            foreach (DataRow _dataRow in dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_PurchasePlanTransactionsID.ToString() + "'"))
            {
                _dataRow.Delete();
            }

            // AcceptChanges commits every pending change in SourceDataTable, not only these
            // deletions.
            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // As with insert, the grid's in-place edit is cancelled in favour of the update form.
            e.Cancel = true;
            // Action 1 is update; CallFormUpdate then needs a current row and returns without one.
            CallFormUpdate(1, false, false);
        }//dataTreeGridView1_BeforeUpdate

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }//recordLogToolStripMenuItem_Click

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }//toolStripButtonRecordLog_Click

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }//importToolStripMenuItem_Click 

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }//toolStripButtonImport_Click
        
        /// <summary>
        /// Raised when the user confirms the grid's import form. ImportData does the import; on
        /// success the imported records are read back and merged into the grid.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            bool ImportOK =
                MyClassPurchasePlanTransactionstImport.ImportData(
                                    ActiveDatabase,
                                    MyORIS_Interface,
                                    e.ImportType,
                                    e.ImportFilePathAndName,
                                    e.InsertImportedRecords,
                                    System.Reflection.Assembly.GetExecutingAssembly().FullName, "");

            // A failed import ends here, before any grid change.
            if (!ImportOK)
            {
                // The import table is cleared on failure too, so a later import or paste never
                // sees rows left over from this one.
                MyClassPurchasePlanTransactionstImport.DataTableForImport = null;
                return;
            }

            // Transaction provides the ID field name and the query for reading back the imported
            // records.
            OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();

            OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools();
            TMP_DPCC.DiapazonStartDate = MyJaldaDorTools.FullPeriodStart(ActiveDatabase);
            TMP_DPCC.DiapazonEndDate = MyJaldaDorTools.FullPeriodEnd(ActiveDatabase);

            // Imported transactions are reloaded across the full accounting period, not the
            // on-screen range, so records outside the chosen dates still reach the grid. The IDs
            // come from the import table, selected by its OA_ImportSucceeded column.
            DataTable dsel = MyTransaction.GetDataTable(ActiveDatabase, TMP_DPCC, 0, MyTransaction.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(MyClassPurchasePlanTransactionstImport.DataTableForImport.Tables[0], MyTransaction.IDFieldName,
                                            "OA_ImportSucceeded", "0", ",") + ")", "", false, 0);

            // The result form appears only when the grid merge reports success.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(dsel, ref this.dataTreeGridView1, MyTransaction.IDFieldName))
            {
                FormFormImportResult FormFormImportResultObj =
                    new FormFormImportResult(MyClassPurchasePlanTransactionstImport.DataTableForImport, MyORIS_Interface,
                                                this.dataTreeGridView1, MyPurchasePlanTransaction.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                // The result form is owned by the parent form, not this one.
                FormFormImportResultObj.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormFormImportResultObj.Show();
            }

            dataTreeGridView1.RefreshStatistics();

            // The import table is cleared on success as well, the same as on failure.
            MyClassPurchasePlanTransactionstImport.DataTableForImport = null;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }//dataTreeGridView1_ImporFormOKClick

        /// <summary>
        /// Builds the export from a fresh database load rather than from the grid's table.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // The grid's built-in export is cancelled. The form builds its own dataset, which
            // carries detail tables as well as the list.
            e.Cancel = true;

            // A separate instance is used here, so the ListDataSet exported below belongs to this
            // export alone.
            OA_BusinessObject.PurchasePlanTransaction MyPurchasePlanTransaction = new OA_BusinessObject.PurchasePlanTransaction();
            string filter_String = this.Filter;

            // With "selected records only" the filter becomes an ID list and the current filter is
            // dropped. Otherwise the current filter and the on-screen range apply.
            if (e.ExportSelectedRecords)
                filter_String = MyPurchasePlanTransaction.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, MyPurchasePlanTransaction.IDFieldName, true) + ")";

            DataTable dt = new DataTable();
            // The load fills ListDataSet, which is what gets exported; dt itself is not passed on.
            if (!MyPurchasePlanTransaction.ListFillData(ActiveDatabase, ref dt, MyDPCCstruct, 0, filter_String, this.SORT_String, true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            
            VELVETRO.ExportData MyExportData = new ExportData();
            
            if (e.ExportVisibleColumns)
            {
                // The main table follows the grid's column order and visibility. The detail table
                // in Tables[1] follows the saved style of the update form's entries grid, keeping
                // its two key columns.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyPurchasePlanTransaction.ListDataSet.Tables[0], MyPurchasePlanTransaction.IDFieldName, dataTreeGridView1.treeGridView1, null, null);
                
                // The detail columns follow the style saved under this key for the update form's
                // entries grid.
                string stile = dataTreeGridView1.GetGridStyleXML("FormPurchasePlanTransactionsUpdate/Entries/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] colByDispInd = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(stile);
                string[] unnvisib = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(stile);
                
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyPurchasePlanTransaction.ListDataSet.Tables[1], MyPurchasePlanTransaction.IDFieldName + ",OA_EntriesID", null, colByDispInd, unnvisib);
            }

            // A false result from ExportDataSet shows the collected errors; the file may then be
            // missing or partial.
            if (!MyExportData.ExportDataSet(MyORIS_Interface, MyPurchasePlanTransaction.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport,
                true, false, e.AdddRelationHyperlins, e.AdddRelationHyperlins, MyPurchasePlanTransaction.IDFieldName, "", this.GetType().Namespace))
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }//dataTreeGridView1_BeforeStartExport

        /// <summary>
        /// KeyPreview is set in the designer, so this handler sees keys before the focused control
        /// does.
        /// </summary>
        private void FormPurchasePlanTransactions_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape and Enter are left to the host when the form is embedded.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Escape closes only when focus is on one of this form's controls.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();

            // Enter chooses only when the choose button is shown and focus is on this form.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }//FormPurchasePlanTransactions_KeyDown

        #region DPCCChanged procedures
        /// <summary>
        /// Raised when the user changes the range in the panel.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // The embedded form saves the new range at once, under the key Init reads it from.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // сохраняем настройки диапазонов в панель быстрых форм
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
            // The grid's refresh goes through BeforeRefreshGrid, where RefreshGrid takes the new
            // range from the panel.
            dataTreeGridView1.RefreshGrid();
        }//oucdpcc1_OUCCDPCCChanged
        #endregion

        /// <summary>
        /// Only stores the new sort; the grid was set in Init to refresh itself after sorting.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }//dataTreeGridView1_AfterConstructSort

        /// <summary>
        /// Sets colours for every cell of a row from the row's type, status and closed flag, and
        /// replaces the values of three columns with images or translated text.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Formatting runs for every painted cell. Any failure, such as a missing column or a
            // row index outside SourceDataTable, leaves that cell with default formatting instead
            // of interrupting painting.
            try
            {
                DataRow pDataRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];

                // Read from the row, not the cell, so every column of the row gets the same
                // colour.
                int OA_PuerchPlanTrTypes = MyORIS_Tools.GetIntValue(pDataRow["Purchase plan transaction type"].ToString());
                // Closed rows and rows with status 3 or higher are greyed. The background colour
                // below is set independently of this.
                if (pDataRow["Close"].ToString() == bool.TrueString || MyORIS_Tools.GetIntValue(pDataRow["OA_StatusID"].ToString()) >= 3)
                {
                    e.CellStyle.ForeColor = Color.Gray;
                }
                // Type 1 and type 2 get their own background colours. Every other value, including
                // 0 and unknown numbers, falls back to white.
                if (OA_PuerchPlanTrTypes == 1)
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorBudgetModification;
                }
                else if (OA_PuerchPlanTrTypes == 2)
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorCommitment;
                }
                else
                {
                    e.CellStyle.BackColor = Color.White;
                }

                // Column names come from the view, so a renamed view column drops out of this
                // switch silently.
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Delay":
                        // A null or false Delay shows an empty image, so the image column never
                        // receives a bare value.
                        if (!DBNull.Value.Equals(pDataRow[e.ColumnIndex]) && bool.Parse(pDataRow[e.ColumnIndex].ToString()))
                        {
                            // A true Delay shows the Delay image from the project resources.
                            e.Value = JaldaDor.Properties.Resources.Delay;
                        }
                        else
                            e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        break;

                    case "Purchase plan transaction type":
                        // The range check matches the three translated names, so an out-of-range
                        // type keeps the raw value.
                        if (OA_PuerchPlanTrTypes >= 0 && OA_PuerchPlanTrTypes <= 2)
                            e.Value = PurchasePlanTransactionType[OA_PuerchPlanTrTypes];
                        break;

                    case "Transaction type":
                        try
                        {
                            // A missing or non-numeric type ID gives 0 through GetIntValue and is
                            // skipped by the positive check below.
                            int OA_TransactionTypesID = MyORIS_Tools.GetIntValue(pDataRow["OA_TransactionTypesID"].ToString());
                            // Only positive type IDs are looked up, in the table cached once in
                            // Init. The image is set only when the cell really is a
                            // TextBoxAndImageCell.
                            if (OA_TransactionTypesID > 0)
                            {
                                // FindInDataTable returns -1 when the type ID is not in the cached
                                // table.
                                int rowIndex = MyORIS_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", OA_TransactionTypesID.ToString(), 0, false);
                                if (rowIndex != -1)
                                {
                                    VELVETRO.TextBoxAndImageCell cell = dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as VELVETRO.TextBoxAndImageCell;
                                    if (cell != null)
                                        cell.Image = MyORIS_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[rowIndex]["Image"]);
                                }
                            }
                        }
                        catch
                        { }

                        break;
                }
            }
            catch
            { }
        }//dataTreeGridView1_CellFormatting

        /// <summary>
        /// Grid style changes other than new styles are not saved here; FormClosing saves the style
        /// anyway.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Saves only a newly created style, not every style change.
            if (e.IsStyleNew == true)
                dataTreeGridView1.SaveGridStyle();
        }//dataTreeGridView1_AfterSetStyle

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The panel's range text becomes the print header, so the printout shows which period
            // and cost centres it covers.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }//dataTreeGridView1_BeforePrint

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }//formOptionsToolStripMenuItem_Click

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }//toolStripButtonFormOptions_Click

        /// <summary>
        /// Menu item and toolbar button share this one call.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }//ShowFormOptions

        /// <summary>
        /// The drill-down gets the panel's current range, which can differ from MyDPCCstruct until
        /// the next refresh.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }//dataTreeGridView1_DrillDownButtonClick

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            // Same range source as the drill-down button.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }//dataTreeGridView1_MisceleniousButtonClick

        #region dataTreeGridView1_AdditionalButtonReturnsValue
        /// <summary>
        /// Handles a value returned by an extra grid button: either a request to reload everything
        /// or a list of changed IDs to resynchronise.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" asks for a full reload. Anything else is a comma-separated ID
            // list, e.g. "12,15", resynchronised row by row.
            if (e.ReturnValue.Trim() == "-1")
            {
                // The grid work is marshalled onto the grid's own thread through Invoke.
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate()
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                return;
            }

            // Rows are reloaded through Transaction, in the panel's current range, limited to the
            // returned IDs.
            Transaction ForSyncronization = new Transaction();
            DataTable TMPDataTable = new DataTable();

            // The returned text is placed directly in the IN list, so it must be a comma-separated
            // list of numbers.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, false, 0);
            // Stops when ShowErrorMessage reports an error from the load above, before the grid is
            // touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
                return;

            // Each piece is one ID, e.g. "12,15" gives "12" and "15".
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0)
                return;

            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new MethodInvoker(delegate()
                {
                    // Each listed ID is copied from the reloaded table into the grid's table, row
                    // by row.
                    DataTable dt = dataTreeGridView1.SourceDataTable;
                    for (int j = 0; j < ReturnValues.Length; j++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref dt, ForSyncronization.IDFieldName, ReturnValues[j]);
                    // Repaints the grid after all rows are synchronised.
                    dataTreeGridView1.Refresh();
                }));
        }//dataTreeGridView1_AdditionalButtonReturnsValue
        #endregion

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // The main part of the split button only opens its drop-down.
            toolStripButtonDrillDown.ShowDropDown();
        }//toolStripButtonDrillDown_ButtonClick

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }//toolStripButtonCopy_Click

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }//copyToolStripMenuItem_Click
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }//toolStripButtonPaste_Click

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }//pasteToolStripMenuItem_Click

        /// <summary>
        /// Puts the selected transactions, read fresh from the database, on the clipboard as a
        /// DataSet.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable dt = new DataTable();
            // The selected rows supply only the IDs for the query below.
            dt = dataTreeGridView1.GetDataTableBySelectedRows();

            PurchasePlanTransaction MyPurchasePlanTransaction = new PurchasePlanTransaction();
            string filter_String = this.Filter;

            // The selected IDs replace the current filter entirely.
            filter_String = MyPurchasePlanTransaction.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(dt, MyPurchasePlanTransaction.IDFieldName, true) + ")";

            DataTable tt = new DataTable();

            // A new range struct with only the dates set, separate from the panel's range.
            GalmeBex.DPCCstruct e_DPCC = new GalmeBex.DPCCstruct();
            OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools();

            // Clipboard copy ignores the on-screen range. It reads from one second after the start
            // date to one day past the full period end, so the selected IDs are found whatever
            // their date.
            e_DPCC.DiapazonStartDate = MyJaldaDorTools.GetStartDate(ActiveDatabase).AddSeconds(1);            
            e_DPCC.DiapazonEndDate = MyJaldaDorTools.FullPeriodEnd(ActiveDatabase).AddDays(1);

            // The load fills ListDataSet; on failure nothing is placed on the clipboard.
            if (!MyPurchasePlanTransaction.ListFillData(ActiveDatabase, ref tt, e_DPCC, 0, filter_String, "", true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Pasting reads this DataSet back under the same format name "System.Data.DataSet".
            DataSet DataSetForClipboard = MyPurchasePlanTransaction.ListDataSet;
            // The whole ListDataSet goes onto the clipboard, including any detail tables.
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", DataSetForClipboard));
        }//CopyToClipboard

        /// <summary>
        /// Imports from the clipboard with a separate import helper, then merges the records that
        /// were imported into the grid.
        /// </summary>
        private void PasteFromClipboard()
        {
            // A local helper, so the field's DataTableForImport used by file import is not
            // touched.
            ClassPurchasePlanTransactionstImport MyClassPurchasePlanTransactionstImport = new ClassPurchasePlanTransactionstImport();

            bool ImportOK =
                            MyClassPurchasePlanTransactionstImport.ImportData(
                                    ActiveDatabase,
                                    MyORIS_Interface,
                                    VELVETRO.ExportTypeENUM.ExportTypeToClipboard,
                                    "",
                                    true,
                                    System.Reflection.Assembly.GetExecutingAssembly().FullName, "FormPurchasePlanTransactions");

            if (!ImportOK)
            {
                // Nothing reaches the grid when the clipboard import fails.
                MyClassPurchasePlanTransactionstImport.DataTableForImport = null;
                return;
            }

            // Taken before the paste so the cursor can go back to this column afterwards.
            int ActiveColumn = dataTreeGridView1.CurrentColumnIndex;
            // The row count before the paste becomes the target row, i.e. the position just past
            // the old rows. With 10 rows the cursor goes to row index 10.
            int ActiveRow = dataTreeGridView1.SourceDataTable.Rows.Count;

            // Transaction supplies the ID field and query for reading back the pasted records.
            Transaction MyTransaction = new OA_BusinessObject.Transaction();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();

            OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools();
            // The full accounting period is used, so pasted records outside the on-screen range
            // still reach the grid.
            TMP_DPCC.DiapazonStartDate = MyJaldaDorTools.FullPeriodStart(ActiveDatabase);            
            TMP_DPCC.DiapazonEndDate = MyJaldaDorTools.FullPeriodEnd(ActiveDatabase);

            // Collects the IDs of the import table by its OA_ImportSucceeded column, as the file
            // import does.
            DataTable dsel = MyTransaction.GetDataTable(ActiveDatabase, TMP_DPCC, 0, MyTransaction.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(MyClassPurchasePlanTransactionstImport.DataTableForImport.Tables[0], MyTransaction.IDFieldName,
                                            "OA_ImportSucceeded", "0", ",") + ")", "", false, 0);


            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(dsel, ref this.dataTreeGridView1, MyTransaction.IDFieldName))
            {
                // After a paste the result form appears only when at least one row has
                // OA_ImportSucceeded "False". A file import shows it whenever the grid
                // synchronisation succeeds.
                if (MyORIS_Tools.FindInDataTable(MyClassPurchasePlanTransactionstImport.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False", 0, false) != -1)
                {
                    FormFormImportResult FormFormImportResultObj =
                        new FormFormImportResult(MyClassPurchasePlanTransactionstImport.DataTableForImport, MyORIS_Interface,
                                                this.dataTreeGridView1, MyPurchasePlanTransaction.IDFieldName, true, ColumnNamesForImport, "");
                    FormFormImportResultObj.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    FormFormImportResultObj.Show();
                }
            }

            // Statistics are recomputed whether or not the result form appeared.
            dataTreeGridView1.RefreshStatistics();

            // The local import table is released once the grid is up to date.
            MyClassPurchasePlanTransactionstImport.DataTableForImport = null;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            // Puts the cursor back on the remembered column at the row index taken before the
            // paste.
            this.dataTreeGridView1.SetCurrentCell(ActiveColumn, ActiveRow);
        }//PasteFromClipboard

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through the grid's duplicate path, which reaches BeforeInsert with Duplicate
            // set.
            dataTreeGridView1.DuplicateRecord();
        }//duplicateToolStripMenuItem_Click
        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }//toolStripButtonDuplicate_Click

        /// <summary>
        /// Progress for deletes the grid performs itself; IsProgressStart marks the first call of a
        /// run.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                this.MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // Progress(-1) is called for each delete step without a concrete position.
            this.MyORIS_Interface.Progress(-1);
        }//dataTreeGridView1_BeforeStartDelete

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress started in BeforeStartDelete.
            this.MyORIS_Interface.ProgressFinish();
        }//dataTreeGridView1_AfterEndDelete

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }//toolStripButtonAttach_Click

        /// <summary>
        /// Opens the binary documents dialog for the current transaction, then resynchronises that
        /// row.
        /// </summary>
        private void ShowAttach()
        {
            int ActiveRow = 0;

            // Without a current row there is no transaction to attach to.
            if (this.dataTreeGridView1.CurrentRowIndex == -1)
                return;

            ActiveRow = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPurchasePlanTransaction.IDFieldName].ToString());
            // The dialog is modal, so the resynchronisation below runs only after it closes.
            FormBinaryDocuments FormBinaryDocumentsObj = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ActiveRow, 0, 0, false, 0, 0, 0, 0);
            FormBinaryDocumentsObj.ShowDialog();

            // Resynchronises the row after the documents dialog closes, so values depending on
            // attachments are current.
            MyPurchasePlanTransaction.ListSynchronizeOneRecord(ActiveDatabase, this.dataTreeGridView1.SourceDataTable, MyPurchasePlanTransaction.ViewName, MyPurchasePlanTransaction.IDFieldName, ActiveRow);
        }//ShowAttach
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }//AttachtoolStripMenuItem_Click

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }//dataTreeGridView1_BeforeShowAttach

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }//dataTreeGridView1_BeforeCopy

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }//dataTreeGridView1_BeforePaste

        #region Show Log
        /// <summary>
        /// Cancels the grid's own log and opens the record log for the OA_Transactions table
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;

            int selectedRow = 0;
            // With no row selected, selectedRow stays 0.
            if (e.RowIndex >= 0)
                selectedRow = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());

            // The log form is non-modal and owned by the parent form; the ID is 0 when no row was
            // selected.
            FormRecordLog MyFormRecordLog = new FormRecordLog(this.MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", (int)selectedRow, true, "");

            // Restoring from the log comes back through EventMaintRestoreLog.
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }//dataTreeGridView1_BeforeShowLog
        #endregion


        #region Show Log
        /// <summary>
        /// Restores the chosen log entries; each restored record is reported through
        /// AfterRestoreLog to GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyAccountingTools = new JaldaDorTools();

            MyAccountingTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyAccountingTools.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs, "");
        }//EventMaintRestoreLog

        /// <summary>
        /// Shows a restored record in the grid and moves the cursor to it, keeping the current
        /// column.
        /// </summary>
        void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int SelectedCell = dataTreeGridView1.GetGridViewColIndex();

            // The restored record gets a new grid row holding only its ID before it is
            // synchronised, the same way as an insert.
            DataRow dr = this.dataTreeGridView1.SourceDataTable.NewRow();
            dr[MyPurchasePlanTransaction.IDFieldName] = e.IDValue;
            this.dataTreeGridView1.SourceDataTable.Rows.Add(dr);

            MyPurchasePlanTransaction.ListSynchronizeOneRecord(ActiveDatabase, this.dataTreeGridView1.SourceDataTable, MyPurchasePlanTransaction.ViewName, MyPurchasePlanTransaction.IDFieldName, (int)e.IDValue);

            // The row is found in the displayed grid by its ID after synchronisation.
            int ActiveRow = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, MyPurchasePlanTransaction.IDFieldName, e.IDValue.ToString(), 0, false, false);

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(SelectedCell, ActiveRow);
            dataTreeGridView1.Focus();

        }//GetRestoredRecord
        #endregion Show Log

        /// <summary>
        /// Dispose after Form Closed
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">FormClosedEventArgs</param>
        private void FormPurchasePlanTransactions_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the tables and disposes the helpers and the grid once the form is gone. The
            // forced collection depends on the same EnableLaunchGCC setting as RefreshGrid.
            DataTable = null;
            TransactionTypesDT = null;
            // The helpers and the grid are disposed here, after the form has closed, when no more
            // grid events use them.
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyJaldaDorTools.Dispose();
            MyPurchasePlanTransaction.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();
        }//FormPurchasePlanTransactions_FormClosed
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer container; it disposes only the components it holds.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only the designer container is disposed here; helpers and the grid are handled in
        /// FormClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Init repositions the toolstrips, panel and grid from these sizes, and
        /// every action menu item and toolbar button starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPurchasePlanTransactions));
            this.buttonClose = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            this.toolStripButtonDuplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.oucdpcc1 = new VELVETRO.OUCDPCC();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(390, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 19;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 21;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.New;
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
            this.addChildToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Enabled = false;
            this.duplicateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("duplicateToolStripMenuItem.Image")));
            this.duplicateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.duplicateToolStripMenuItem.Text = "Duplicate record";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Open;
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
            this.deleteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Copy;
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
            this.pasteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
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
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new System.EventHandler(this.recordLogToolStripMenuItem_Click);
            // 
            // AttachtoolStripMenuItem
            // 
            this.AttachtoolStripMenuItem.Enabled = false;
            this.AttachtoolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Attach;
            this.AttachtoolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.AttachtoolStripMenuItem.Text = "Record related binary documents";
            this.AttachtoolStripMenuItem.Click += new System.EventHandler(this.AttachtoolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonDuplicate,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(179, 25);
            this.toolStripAction.TabIndex = 22;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::JaldaDor.Properties.Resources.New;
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
            this.toolStripButtonAddChild.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            // 
            // toolStripButtonDuplicate
            // 
            this.toolStripButtonDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDuplicate.Enabled = false;
            this.toolStripButtonDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDuplicate.Image")));
            this.toolStripButtonDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDuplicate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDuplicate.Name = "toolStripButtonDuplicate";
            this.toolStripButtonDuplicate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDuplicate.Text = "Duplicate record - Ctrl+F2";
            this.toolStripButtonDuplicate.Click += new System.EventHandler(this.toolStripButtonDuplicate_Click);
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::JaldaDor.Properties.Resources.Open;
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
            this.toolStripButtonDeleteRecord.Image = global::JaldaDor.Properties.Resources.x_transp;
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
            this.toolStripButtonCopy.Image = global::JaldaDor.Properties.Resources.Copy;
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
            this.toolStripButtonPaste.Image = global::JaldaDor.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripButtonAttach,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(0, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(322, 25);
            this.toolStripTools.TabIndex = 23;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::JaldaDor.Properties.Resources.Print;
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
            this.toolStripButtonFined.Image = global::JaldaDor.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = global::JaldaDor.Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::JaldaDor.Properties.Resources.Style;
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
            this.toolStripButtonExport.Image = global::JaldaDor.Properties.Resources.Export;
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
            this.toolStripButtonImport.Image = global::JaldaDor.Properties.Resources.Import;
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
            this.toolStripButtonRecordLog.Image = global::JaldaDor.Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new System.EventHandler(this.toolStripButtonRecordLog_Click);
            // 
            // toolStripButtonAttach
            // 
            this.toolStripButtonAttach.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = global::JaldaDor.Properties.Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAttach.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAttach.Text = "Record related binary documents";
            this.toolStripButtonAttach.Click += new System.EventHandler(this.toolStripButtonAttach_Click);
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
            this.toolStripButtonRefresh.Image = global::JaldaDor.Properties.Resources.Refresh;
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
            this.toolStripButtonDrillDown.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            this.toolStripButtonDrillDown.ButtonClick += new System.EventHandler(this.toolStripButtonDrillDown_ButtonClick);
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
            this.dataTreeGridView1.Location = new System.Drawing.Point(1, 63);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(481, 323);
            this.dataTreeGridView1.TabIndex = 20;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.BeforeStartExport += new VELVETRO.BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeCopy += new VELVETRO.BeforeCopyEventHandler(this.dataTreeGridView1_BeforeCopy);
            this.dataTreeGridView1.BeforePaste += new VELVETRO.BeforePasteEventHandler(this.dataTreeGridView1_BeforePaste);
            this.dataTreeGridView1.BeforeShowLog += new VELVETRO.BeforeShowLogEventHandler(this.dataTreeGridView1_BeforeShowLog);
            this.dataTreeGridView1.BeforeShowAttach += new VELVETRO.BeforeShowAttachEventHandler(this.dataTreeGridView1_BeforeShowAttach);
            this.dataTreeGridView1.BeforePrint += new VELVETRO.BeforePrintEventHandler(this.dataTreeGridView1_BeforePrint);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.DrillDownButtonClick += new VELVETRO.DrillDownButtonClickEventHandler(this.dataTreeGridView1_DrillDownButtonClick);
            this.dataTreeGridView1.MisceleniousButtonClick += new VELVETRO.MisceleniousButtonClickEventHandler(this.dataTreeGridView1_MisceleniousButtonClick);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // oucdpcc1
            // 
            this.oucdpcc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucdpcc1.BackColor = System.Drawing.Color.Transparent;
            this.oucdpcc1.Location = new System.Drawing.Point(0, 0);
            this.oucdpcc1.Name = "oucdpcc1";
            this.oucdpcc1.Size = new System.Drawing.Size(482, 60);
            this.oucdpcc1.TabIndex = 28;
            this.oucdpcc1.WizardDTID = 0;
            this.oucdpcc1.WizardObjectID = 0;
            this.oucdpcc1.OUCCDPCCChanged += new VELVETRO.OUCCDPCCEventHandler(this.oucdpcc1_OUCCDPCCChanged);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(415, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 29;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(287, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormPurchasePlanTransactions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 414);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.oucdpcc1);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormPurchasePlanTransactions";
            this.Text = "Purchase plan transactions";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPurchasePlanTransactions_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPurchasePlanTransactions_FormClosed);
            this.Load += new System.EventHandler(this.FormPurchasePlanTransactions_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPurchasePlanTransactions_KeyDown);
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

        /// <summary>
        /// The grid this form drives; its SourceDataTable is the table every row-level handler
        /// edits.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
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
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        /// <summary>
        /// Range panel; its MyDPCCstruct is read at each refresh, drill-down and extra-button
        /// reload.
        /// </summary>
        private VELVETRO.OUCDPCC oucdpcc1;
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
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDuplicate;
        private System.Windows.Forms.ToolStripButton toolStripButtonAttach;
        private System.Windows.Forms.ToolStripMenuItem AttachtoolStripMenuItem;
        #endregion
    }//FormPurchasePlanTransactions
}//namespace JaldaDor
