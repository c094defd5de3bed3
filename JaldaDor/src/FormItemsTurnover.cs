using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;


using OA_BusinessObject;
using VELVETRO;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormItemsTurnover : System.Windows.Forms.Form, TranslateMDI, RefreshGridMDIForm
    {
         /// <summary>
         /// Passed to the grid's SetDataSourse together with the tool strips and the Tools menu;
         /// the value is used as it stands.
         /// </summary>
         private string TaskMenuGUID = "AA3F14E2-A490-433F-B29C-A4A01BCF3785";
        /// <summary>
        /// Raised only through OnGetItemsTurnoverItemsID below.
        /// </summary>
        public event GetItemsTurnoverItemsIDEventHandler GetItemsTurnoverItemsID;

        /// <summary>
        /// Handle To GetItemsTurnoverItemsID Event
        /// </summary>
        /// <param name="e">GetItemsTurnoverItemsIDEventArgs</param>
        protected virtual void OnGetItemsTurnoverItemsID(GetItemsTurnoverItemsIDEventArgs e)
        {
            // Without subscribers the event field is null, so it is checked before it is invoked.
            if (this.GetItemsTurnoverItemsID != null)
            {
                this.GetItemsTurnoverItemsID(this, e); 
            }
        }

        /// <summary>
        /// After Choose, holds the ID of the last selected row as an int; when several rows are
        /// selected, the earlier IDs are only in SelectedIDs.
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// Header and body of the inconsistency message; both are translated in Load, before the
        /// check thread that shows them is started.
        /// </summary>
        string InconsistencyMessageHeade = "";
        string InconsistencyMessageText = "";
        /// <summary>
        /// Comma-separated IDs, such as "5,9". On input they preselect rows in Init; after Choose
        /// they hold the chosen rows' IDs.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// FilterXML is the grid's filter definition, and Filter is the SQL WHERE text derived from
        /// it with GetWHERE_From_FilterXML. Both are updated together so the saved XML matches the
        /// query being run.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";

        /// <summary>
        /// Background thread that runs CheckItemsInconsistency once, started from Load.
        /// </summary>
        private System.Threading.Thread MacroThread;
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        OA_BusinessObject.ItemsTurnover MyItemsTurnover = new OA_BusinessObject.ItemsTurnover();

        /// <summary>
        /// Scratch object used only to parse the global-period XML, from which single dates are
        /// copied into MyDPCCstruct.
        /// </summary>
        OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();

        private string DBName;
        /// <summary>
        /// Partner whose turnover is shown; 0 makes ReflectDebitorCreditor clear the code and name.
        /// It is passed to every data load and written into AdditionalParameters.
        /// </summary>
        private int OA_DebitorCreditorID = 0;
        OA_BusinessObject.DataBase ActiveDatabase;
        string StockValueFormat = "";
        string FinanceValueFormat = "";
        bool BoxShowResultsInSaleUnit;
        System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Display names for VAT types, indexed 0 to 2. Init fills them with the enum names and
        /// Load replaces them with translations; CellFormatting reads them.
        /// </summary>
        string[] VATTypesItem = new string[3];
        /// <summary>
        /// Table that ListFillData and ListRefresh fill by ref. It is handed to the grid through
        /// SetDataSourse and through e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();
        DataTable FieldDescription = new DataTable();

        OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
        private bool isDBCompactEdition;
        OA_BusinessObject.DebitorCreditor MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();
        /// <summary>
        /// Display names for item types, indexed 0 to 2, filled and translated like VATTypesItem
        /// and used by CellFormatting.
        /// </summary>
        string[] ItemTypes = new string[3];
        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Only one of the two connections is assigned, depending on isDBCompactEdition.
        /// </summary>
        private SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// When false in dialog mode, Init hides Choose and Close and stretches the grid, and
        /// KeyDown ignores Return.
        /// </summary>
        private bool ShowChooseButton = true;
        private OAFormShowModeENUM OAFormShowMode;
        private System.Drawing.Color StockColor = System.Drawing.Color.FromArgb(224, 224, 224);
        private System.Drawing.Color EquivalentColor = System.Drawing.Color.FromArgb(224, 255, 255);
        private System.Drawing.Color Equivalent2Color = System.Drawing.Color.FromArgb(232, 255, 255);
        private bool OKClicked = false;
       
        /// <summary>
        /// Working copy of the date/period/currency/cost-centre/cost-unit settings. Init builds it,
        /// INIT_MyDPCCstruct passes it by ref into the DPCC control, and RefreshGrid copies it back
        /// from the control before each query.
        /// </summary>
        GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Server date, read in Init and refreshed before each grid refresh; CellFormatting
        /// compares expiration dates against its date part.
        /// </summary>
        private DateTime ServerDate;

        /// <summary>
        /// Constructor for OAFormShowMode = OAFormShowModeENUM.MDIChildForm
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pORIS_Interface"></param>
        public FormItemsTurnover
            (
            OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
            OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface
                 )
        {
            // MDI-child constructor: filter, sort and partner stay empty here and are read from
            // saved settings in Init.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Compact-edition databases use the SqlCe connection; all others use the
            // SqlConnection.
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }

            this.MyORIS_Interface = pORIS_Interface;

            // InitializeComponent must run before Init, because Init moves, resizes and configures
            // the controls it creates.
            InitializeComponent();
            ShowInTaskbar = false;
            try
            {
                // A failure in Init is logged through ErrorAdd instead of being thrown, so the
                // form can still be built; Load shows these logged errors.
                this.Init();
            }
            catch (Exception err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Constructor for OAFormShowMode = OAFormShowModeENUM.ShowDialog
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pORIS_Interface"></param>
        /// <param name="pDPCC"></param>
        /// <param name="pSelectedIDs"></param>
        /// <param name="pFilter_String"></param>
        /// <param name="pSORT_String"></param>
        /// <param name="pShowChooseButton"></param>
        /// <param name="pBoxShowResultsInSaleUnit"></param>
        /// <param name="pOA_DebitorCreditorID"></param>
        public FormItemsTurnover
            (
             OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
             OA_BusinessObject.DataBase pActiveDatabase,
             OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
             GalmeBex.DPCCstruct pDPCC,
             string pSelectedIDs = "",
             string pFilter_String = "",
             string pSORT_String = "",
             bool pShowChooseButton = true,
             bool pBoxShowResultsInSaleUnit = false,
             int pOA_DebitorCreditorID = 0
            )
        {
            // Dialog constructor: the caller supplies the DPCC settings, preselected IDs, filter
            // XML, sort, partner and Choose-button visibility, and Init uses them in place of
            // saved settings.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            OA_DebitorCreditorID = pOA_DebitorCreditorID;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;

            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            BoxShowResultsInSaleUnit = pBoxShowResultsInSaleUnit;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }

            this.MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            ShowInTaskbar = false;
            try
            {
                // Errors from Init are logged in the same way as in the MDI constructor and shown
                // by Load.
                this.Init();
            }
            catch (Exception err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }

        }

        /// <summary>
        /// Component raising
        /// </summary>
        private void Init()
        {
            // Read first so that the date is ready before any cell is formatted.
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            // MDI mode hides Choose and Close and gives their space to the grid: with the designer
            // sizes the grid grows from 369 to 369 + 24 = 393.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;

                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + this.buttonOK.Height;

                // The saved DPCC XML lives under "DatePeriodCurrencyCostCentreCostUnit" with key
                // form name + "/" + database; oucdpcc1_OUCCDPCCChanged writes it back under the
                // same key.
                string DatePeriodCurrencyCostCentreCostUnitSetting = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", this.MyORIS_Interface, true);
                this.oucdpcc1.SetXML_ToDPCCstruct(DatePeriodCurrencyCostCentreCostUnitSetting);
                this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;

                // The setting defaults to "true", so the global period overrides the saved start
                // and end dates unless it has been turned off.
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", this.MyORIS_Interface, true));
                if (SetGlobalPeriod)
                {
                    string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", this.MyORIS_Interface, true);
                    this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }

                // An empty setting means nothing was saved for this database yet, so stock and
                // finance values both start visible.
                if (DatePeriodCurrencyCostCentreCostUnitSetting == "")
                {
                    MyDPCCstruct.ShowStockValues = true;
                    MyDPCCstruct.ShowFinanceValues = true;
                }


            }
            else
            {
                // Dialog mode: DoEvents lets the wait cursor appear before the data load, which
                // blocks the UI thread.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                this.MinimizeBox = false;
                this.toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // Lays out the three strips side by side. With the designer sizes (Action at x 2,
                // 156 wide; Tools 276 wide), Tools lands at x 158 and Miscellaneous at x 434.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // Moves the DPCC control down to just below the Action strip: y = 0 + 25 = 25.
                this.oucdpcc1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                // The grid starts below the partner picker: with the designer values, y = 58 + 23
                // = 81.
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.oucComboButtonDebitorCreditor.Location.Y + this.oucComboButtonDebitorCreditor.Height);
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without Choose and Close, the grid also takes the button row: 457 - 81 + 24
                    // - 1 = 399.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.dataTreeGridView1.Location.Y + this.buttonOK.Height - 1;
                }
                else
                {
                    // With the buttons shown, the grid stops one pixel above them: 457 - 81 - 1 =
                    // 375.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.dataTreeGridView1.Location.Y - 1;
                }

                // In dialog mode only the finance-values flag is kept between runs; FormClosing
                // saves it under the same key.
                MyDPCCstruct.ShowFinanceValues = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ShowFinanceValues/" + DBName, "false", this.MyORIS_Interface, true));
            }

            // No start date is set, so the range runs from FullPeriodStart to 1 January of the
            // following year: a start in year Y gives an end of 1 January of Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new System.DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // An empty currency list is replaced with "0" so that later comparisons and the query
            // always see a value.
            if (MyORIS_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // Enables all grid features; the grid uses these flags with the tool strips and menu
            // it is given in SetDataSourse.
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableAttach = true;
            this.dataTreeGridView1.EnableExpandAll = true;
            this.dataTreeGridView1.EnableCollapsAll = true;

            // MDI mode restores the filter, sort and partner from the keys that FormClosing writes
            // back.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", this.MyORIS_Interface, true);
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", this.MyORIS_Interface, true);
                OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/OA_DebitorCreditorID/" + DBName, "0", this.MyORIS_Interface, true));
            }
            else
            {
                // In dialog mode the constructor's filter argument is treated as filter XML and
                // converted here, so FilterXML and Filter stay consistent.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    // Only when the caller gave no sort is the last dialog-mode sort reused;
                    // FormClosing saves it under the same "/Selection" key.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", this.MyORIS_Interface, true);
                }
            }

            // Shows the partner's code and name for the ID settled above; if the ID is not found,
            // both fields are cleared.
            ReflectDebitorCreditor();

            // A single-currency license forces the registered currency whenever another one was
            // saved or passed in.
            if (this.ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                if (this.MyDPCCstruct.CurrenciesIDs != this.ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    this.MyDPCCstruct.CurrenciesIDs = this.ActiveDatabase.RegisterCurrenciesID.ToString();
                    this.MyDPCCstruct.ShowEquivalent = false;
                    this.MyDPCCstruct.ShowEquivalent = false;
                }
            }
            if (this.ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                // With a multi-currency license, "-1" is mapped to "0", the same value an empty
                // list gets above.
                if (this.MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    this.MyDPCCstruct.CurrenciesIDs = "0";
                }
            }

            // Must follow the currency and period fixes above, because it passes the finished
            // struct to the DPCC control.
            this.INIT_MyDPCCstruct();

            this.oucdpcc1.SetStructToRichText();
            // Custom .NET numeric formats with positive, negative and zero sections; the "#" zero
            // section shows zero as an empty cell. With the stock default, 1234.5 shows as
            // "1,234.5000".
            this.StockValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/StockValueFormat/DB_" + DBName, "#,##0.0000;-#,##0.0000;#", this.MyORIS_Interface, true);
            this.FinanceValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/FinanceValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", this.MyORIS_Interface, true);

            // First data load, using the WHERE text, the DPCC settings and the partner ID. A
            // failure is reported through ShowErrorMessage and the form continues with whatever
            // the table holds.
            if (!this.MyItemsTurnover.ListFillData(ActiveDatabase, ref this.DataTable, this.MyDPCCstruct, 0, Filter, "", false, 0, this.OA_DebitorCreditorID))
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the table, filter XML, sort, tool strips and Tools menu to the grid. Later
            // refreshes come back through BeforeRefreshGrid and AfterConstructFilter.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescription,  MyItemsTurnover.ViewName, Name, this.MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, this.TaskMenuGUID);

            // Preselection runs only when IDs were given and the grid has rows.
            if (MyORIS_Tools.GetStringValue(SelectedIDs) != "" && dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                this.dataTreeGridView1.treeGridView1.ClearSelection();
                string[] TMP_IDs = SelectedIDs.Split(',');
                // The first ID decides the current row; if it is not found (-1), Math.Max moves
                // the current row to 0.
                int TMPFirstRowIndex = dataTreeGridView1.FindInTreeGridView(MyItemsTurnover.IDFieldName, TMP_IDs[0], 0, false);
                dataTreeGridView1.CurrentRowIndex = Math.Max(TMPFirstRowIndex, 0);
                int TMPCurrentCellColIndex = this.dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                // Each ID that is found gets its cell in the current column selected; IDs that are
                // not found are skipped. For "5,9" both rows are marked if present.
                for (int i = 0; i < TMP_IDs.Length; i++)
                {
                    int TMPrn = dataTreeGridView1.FindInTreeGridView(MyItemsTurnover.IDFieldName, TMP_IDs[i], 0, false);
                    if (TMPrn >= 0)
                    {
                        dataTreeGridView1.treeGridView1.Rows[TMPrn].Cells[TMPCurrentCellColIndex].Selected = true;
                    }
                }
            }
            // Also sets LocRM, which Load needs in order to translate the type names.
            this.TranslateMDIForm();

            // Fills both arrays with the enum names for values 0, 1 and 2; Load then replaces each
            // name with its translation.
            for (int TMPti = 0; TMPti < 3; TMPti++)
            {
                VATTypesItem[TMPti] = ((OA_BusinessObject.VATTypeItemENUM)TMPti).ToString();
            }

            for (int TMPti = 0; TMPti < 3; TMPti++)
            {
                ItemTypes[TMPti] = ((OA_BusinessObject.ItemTypeENUM)TMPti).ToString();
            }

            // Undoes the cursor change made at the start of Init, in the matching way for each
            // mode.
            if(this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
            // Shows any errors that the loading steps have queued on ActiveDatabase.
            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Puts the partner code into the picker's text box and the name into the label. For an ID
        /// of 0 or an unknown ID, both are cleared.
        /// </summary>
        private void ReflectDebitorCreditor()
        {
            if (this.MyDebitorCreditor.GetByID(this.OA_DebitorCreditorID, this.ActiveDatabase, true))
            {
                this.oucComboButtonDebitorCreditor.textBox1.Text = this.MyDebitorCreditor.Code;
                this.labelDebitorCreditorName.Text = this.MyDebitorCreditor.Name;
            }
            else
            {
                this.oucComboButtonDebitorCreditor.textBox1.Text = "";
                this.labelDebitorCreditorName.Text = "";
            }
        }

        /// <summary>
        /// TranslateMDI member: translates the form's controls and keeps the returned resource
        /// manager in LocRM for later TranslateString calls.
        /// </summary>
        public void TranslateMDIForm()
        {
            this.LocRM = this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
            SetTranslatedHeaderForResultFelds();
        }

        /// <summary>
        /// RefreshGridMDIForm member: takes only the single Date from the global period, not the
        /// start and end dates Init takes, then redraws the DPCC text and reloads the grid.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", this.MyORIS_Interface, true);
            this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
            MyDPCCstruct.Date = TMP_DPCC.Date;
            // Re-initialises the control from the updated struct, so the refresh that follows
            // reads the new date back in RefreshGrid.
            oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyORIS_Interface, ref this.MyDPCCstruct);
            this.oucdpcc1.SetStructToRichText();
            this.dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Chooses which tabs and check boxes the DPCC control offers: period, currency, cost
        /// centre and cost unit tabs, a single currency, and the zero, stock and finance check
        /// boxes; the other options are off.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            this.MyDPCCstruct.ShowDiapazonTab = true;
            this.MyDPCCstruct.ShowCurrencyTab = true;
            this.MyDPCCstruct.ShowCostCentreTab = true;
            this.MyDPCCstruct.ShowCostUnitTab = true;

            this.MyDPCCstruct.ShowDiapazon = true;
            this.MyDPCCstruct.ShowDiapazonSplit = false;
            this.MyDPCCstruct.ShowDate = false;

            this.MyDPCCstruct.ShowConsolidateCurrencies = true;
            this.MyDPCCstruct.ChooseOneCurrency = true;
            this.MyDPCCstruct.ShowCrossRateCheckBox = false;
            this.MyDPCCstruct.ShowZeroResultsCheckBox = true;
            this.MyDPCCstruct.ShowStockValuesCheckBox = true;
            this.MyDPCCstruct.ShowFinanceValuesCheckBox = true;
            this.MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            this.MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            this.MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            // The struct is passed by ref, so the control and this form start from the same
            // settings.
            oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyORIS_Interface, ref this.MyDPCCstruct);
            // The partner ID travels to the query as XML; an ID of 12 gives
            // "<OA_DebitorCreditorID>12</OA_DebitorCreditorID>". RefreshGrid sets it again before
            // every reload, because the partner can change.
            oucdpcc1.MyDPCCstruct.AdditionalParameters = @"<OA_DebitorCreditorID>" + OA_DebitorCreditorID.ToString() + "</OA_DebitorCreditorID>";
        }

        /// <summary>
        /// Reloads the data set for the grid; only BeforeRefreshGrid and AfterConstructFilter call
        /// it, and they then pass DataTable back through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            // Drops the old table first so that, when the database enables it, GC.Collect can free
            // it before the new one is built.
            this.DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            oucdpcc1.MyDPCCstruct.AdditionalParameters = @"<OA_DebitorCreditorID>" + OA_DebitorCreditorID.ToString() + "</OA_DebitorCreditorID>";
            // Takes the control's current settings, so changes made in the DPCC control take
            // effect on this reload.
            MyDPCCstruct = (DPCCstruct)this.oucdpcc1.MyDPCCstruct;
            MyItemsTurnover.ListRefresh(ref DataTable, Filter, "", this.MyDPCCstruct, false, OA_DebitorCreditorID);

            // Runs after every reload so that column visibility follows the current stock and
            // finance flags.
            HideColumns();
        }

        /// <summary>
        /// Runs on MacroThread from Load. When the turnover object reports a non-zero inconsistency
        /// count, it asks the user and on Yes opens a browse dialog over the inconsistency view.
        /// </summary>
        private void CheckItemsInconsistency()
        {
            if (MyItemsTurnover.ItemsInconsistencyInEntries != 0)
            {
                if (MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, InconsistencyMessageHeade, InconsistencyMessageText, "JaldaDor", "Items turnover / item inconsistency ", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The filter XML limits the view by delay, existing entries, item type below
                    // 2, mismatched or missing entry item and a set of transaction types; it is
                    // passed exactly as written.
                    FormViewBrows FormViewBrows = new FormViewBrows(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyORIS_Interface, "ViewOA_ManagerialEntriesInconsistency",
                    "JaldaDor", "Managerial entries", "af4463b9-21c2-4044-a72e-2f6127e1b2e2",

                    @"<MainInfo SQL_WHERESring=""[ViewOA_ManagerialEntriesInconsistency].[Delay]=0 &#xA; AND [ViewOA_ManagerialEntriesInconsistency].[Has entries]=1 &#xA; AND [ViewOA_ManagerialEntriesInconsistency].[ItemType]&lt;2&#xA; AND ([ViewOA_ManagerialEntriesInconsistency].[OA_ItemsID]&lt;&gt;[ViewOA_ManagerialEntriesInconsistency].[Entries OA_ItemsID] OR  [ViewOA_ManagerialEntriesInconsistency].[Entries OA_ItemsID] IS NULL)&#xA; AND [ViewOA_ManagerialEntriesInconsistency].[OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID] IN ('DBE6D069-453E-4DB5-A010-D528DD66227D','FD27857F-2AA4-45E6-9C51-C6DF6284D0B9','51FB3A8D-1B84-4668-B7F9-1F69D269E9B6','D8EBEA85-FF7A-4459-8293-6F280D17A818','BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8','D535E216-9A2E-4049-AF77-70B03859F948'))&#xA;"" SQL_WHEREManual=""True"">  <Fields>    <Field FieldName=""Delay"">      <CriteriaPart Criteria=""="" FieldValue=""0"" FieldTag="""" OrAnd="""" />    </Field>    <Field FieldName=""Has entries"">      <CriteriaPart Criteria=""="" FieldValue=""1"" FieldTag="""" OrAnd="""" />    </Field>    <Field FieldName=""OA_ItemsID"">      <CriteriaPart Criteria=""="" FieldValue="""" FieldTag="""" OrAnd="""" />    </Field>    <Field FieldName=""ItemType"">      <CriteriaPart Criteria=""&lt;"" FieldValue=""2"" FieldTag="""" OrAnd="""" />    </Field>    <Field FieldName=""Entries OA_ItemsID"">      <CriteriaPart Criteria=""="" FieldValue="""" FieldTag="""" OrAnd="""" />    </Field>  </Fields></MainInfo>", "");
                    FormViewBrows.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Shows or hides a column by name; names missing from the grid are skipped, so column sets
        /// without some of these names do not cause an error.
        /// </summary>
        private void RealHideColumns(string ColName, bool IsVisible)
        {
            if (MyVELVETRO_Tools.IsColumnExists(this.dataTreeGridView1.treeGridView1, ColName))
            {
                this.dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
            }
        }

        /// <summary>
        /// Quantity columns follow ShowStockValues; prime-cost, amount and Margin columns follow
        /// ShowFinanceValues. An exception is logged through ErrorAdd and not thrown.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                RealHideColumns("Start (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Accept operations (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Transfer operations - out (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Transfer operations - in (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Supply operations (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Write off operations (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Return to supplier operations (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Return from customer operations (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Prodused in manufacturing (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Used in manufacturing (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Inventory - Excess (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Inventory - Shortage (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Miscellaneous - plus (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Miscellaneous - minus (Quantity)", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Balance (Quantity)", this.MyDPCCstruct.ShowStockValues);

                RealHideColumns("Start (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Accept operations (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Transfer operations - out (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Transfer operations - in (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Supply operations (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Write off operations (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Return to supplier operations (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Return from customer operations (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Prodused in manufacturing (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Used in manufacturing (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Inventory - Excess (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Inventory - Shortage (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Miscellaneous - plus (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Miscellaneous - minus (prime cost)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Balance (prime cost)", this.MyDPCCstruct.ShowFinanceValues);

                RealHideColumns("Accept operations (amount)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Accept operations (amount without VAT)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Supply operations (amount)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Supply operations (amount without VAT)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Return to supplier operations (amount)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Return to supplier operations (amount without VAT)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Return from customer operations (amount)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Return from customer operations (amount without VAT)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Inventory - Excess (amount)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Inventory - Shortage (amount without VAT)", this.MyDPCCstruct.ShowFinanceValues);
                RealHideColumns("Margin", this.MyDPCCstruct.ShowFinanceValues);
            }
            catch (Exception err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Runs after the constructors, so the errors logged by Init are shown here.
        /// </summary>
        private void FormItemsTurnover_Load(object sender, System.EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Translates the type names that Init filled in; this needs the LocRM set by
            // TranslateMDIForm in Init.
            for (int TMPti = 0; TMPti < 3; TMPti++)
            {
                VATTypesItem[TMPti] = MyVELVETRO_Tools.TranslateString(VATTypesItem[TMPti], LocRM, "", "");
            }

            for (int TMPti = 0; TMPti < 3; TMPti++)
            {
                this.ItemTypes[TMPti] = MyVELVETRO_Tools.TranslateString(this.ItemTypes[TMPti], LocRM, "", "");
            }

            this.dataTreeGridView1.treeGridView1.Select();
            this.InconsistencyMessageHeade = MyVELVETRO_Tools.TranslateString("Inconsistency detected in managerial entries.", this.MyORIS_Interface, "JaldaDor");
            // The inconsistency count is read into the text here, before the check thread starts.
            this.InconsistencyMessageText = MyVELVETRO_Tools.TranslateString("["+this.MyItemsTurnover.ItemsInconsistencyInEntries+"] <T>Item is defferent with item in corresponedent accounting entries.</T>\n\n<T>Update the wrong managerial operation. Change wrong item, with correspondent item in entry. Or after changing the managerial operation recreate an entries.</T>\n<T>Show Inconsistent managerial entries?</T>", this.MyORIS_Interface, "JaldaDor");

            // The check runs on its own thread. It is a background thread, so it does not keep the
            // process alive after the UI exits.
            this.MacroThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.CheckItemsInconsistency));
            this.MacroThread.IsBackground = true;
            // The apartment state can only be set before Start; STA is the model Windows Forms
            // dialogs expect.
            this.MacroThread.TrySetApartmentState(ApartmentState.STA);
            this.MacroThread.Start();

        }

        /// <summary>
        /// Saves state under the same keys Init reads: filter, sort and partner in MDI mode, and
        /// sort plus the finance flag in dialog mode. The grid style and form options are saved in
        /// both modes.
        /// </summary>
        private void FormItemsTurnover_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, this.MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, this.MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/OA_DebitorCreditorID/" + DBName, OA_DebitorCreditorID.ToString(), this.MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, this.MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/ShowFinanceValues/" + DBName, MyDPCCstruct.ShowFinanceValues.ToString(), this.MyORIS_Interface);
            }

            this.dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);
        }

        /// <summary>
        /// Collects the IDs of all selected rows into SelectedIDs; rows with IDs 3 and 7 give
        /// "3,7", and SelectedID ends as 7.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedIndexes != null && SelectedIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]][MyItemsTurnover.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]][MyItemsTurnover.IDFieldName].ToString());
                }
            }
            // With nothing selected, the grid gives its alarm and the dialog stays open without a
            // result.
            if (SelectedIndexes == null || SelectedIndexes.Length == 0)
            {
                this.dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            // Setting DialogResult to OK before Close lets the caller of ShowDialog read the
            // result and SelectedIDs.
            DialogResult = DialogResult.OK;
            Close();
       }

       private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        
        /// <summary>
        /// Handles values returned by the grid's additional buttons: "-1" means a full refresh, and
        /// anything else is a comma-separated list of IDs to resynchronise one row at a time.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
       {
            if (e.ReturnValue.Trim() == "-1")
            {
                // The refresh is posted through Invoke only when the call comes from off the UI
                // thread; in either case the method stops here.
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    this.dataTreeGridView1.Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }

            OA_BusinessObject.Turnover ForSyncronization = new OA_BusinessObject.Turnover();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Loads only the changed records: for "4,8" the WHERE is the ID field name followed by
            // "IN (4,8)", using the current DPCC settings.
            ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")");
            // If the load queued errors, they are shown and the grid is left unchanged.
            if (MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            // Rows are merged into the grid's table and the grid repainted; this is done through
            // Invoke, so it runs when the call comes from off the UI thread.
            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke((System.Windows.Forms.MethodInvoker)delegate
                {
                    System.Data.DataTable TMPDataTable1 = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Copies each returned record from the fresh table into the grid's source
                        // table, matched by the ID field.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPDataTable1, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                });
            }
        }
  
        /// <summary>
        /// After the user builds a filter: keeps the XML for saving, derives the WHERE text,
        /// reloads and hands the new table back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.FilterXML = e.FilterXML;
            this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            // Only stored here; FormClosing persists it, and Init passes it to SetDataSourse the
            // next time.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            // Only newly created styles are saved at once; FormClosing saves the current style in
            // every case.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            SetFormatAndColorForResultFelds();
            SetTranslatedHeaderForResultFelds();
            SetDisplayIndexForResultFelds();
        }

        private int HasResultColumnIndex()
        {
            for (int i = 0; i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[i].ColumnName == "HasResult")
                {
                    return i;
                }
            }
            return 0;
        }

        private void HideDisplayResultColumns()
        {
            for (int i = HasResultColumnIndex(); i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                string columnName = dataTreeGridView1.treeGridView1.Columns[i].Name;
                try
                {
                    dataTreeGridView1.treeGridView1.Columns[i].Visible = false;
                }
                catch
                {
                }
            }
        }

        private void SetFormatAndColorForResultFelds()
        {
        }

        private void SetTranslatedHeaderForResultFelds()
        {
        }

        private void SetDisplayIndexForResultFelds()
        {
        }

        private void dataTreeGridView1_AfterRefreshGrid(object sender, VELVETRO.AfterRefreshGridArgs e)
        {
            
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The printout's header is the DPCC control's summary text, so the print shows the
            // period and other settings used.
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text;
        }

        /// <summary>
        /// The grid calls this before each refresh: the server date is renewed for the expiration
        /// colouring, the data is reloaded and the new table is returned.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
            dataTreeGridView1.Focus();
        }

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Drill-down and miscellaneous actions get the DPCC settings currently in the control,
            // not the form's copy.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // Only MDI mode saves the changed settings, under the key Init reads at start; in
            // dialog mode they last only while the form is open.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), this.MyORIS_Interface);
            }
            this.dataTreeGridView1.RefreshGrid();
        }

        private void ShowFormOptions()
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// The tool-strip and menu handlers below each forward to the matching grid dialog or
        /// refresh; the menu items and the buttons share the same actions.
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport();
        }

        private void toolStripButtonRefresh_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click(object sender, System.EventArgs e)
        {
            ShowFormOptions();
        }

        private void printToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void sortToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void styleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport();
        }

        private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void drillDownToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Drawing.Rectangle TMP_Rectangle = this.drillDownToolStripMenuItem.Bounds;
        }

        private void formOptionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonSort_ButtonClick(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before the focused control. MDI children ignore
        /// them, and dialogs close on Escape or choose on Return when Choose is shown.
        /// </summary>
        private void FormItemsTurnover_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            // DetectFocusOnFormControll decides whether the key applies to the form; both keys are
            // checked only when it returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton == true && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Colours and relabels cells from the source row at the same index. Any exception is
        /// ignored, so the cell keeps its default look.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow CurrDataRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Code":
                        Color CommodityColor = Color.Black;
                        // The Code cell's text colour depends on item type: "0" and "1" have their
                        // own colours, and every other value gets the service colours.
                        if (CurrDataRow["Item type"].ToString() == "0")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else if (CurrDataRow["Item type"].ToString() == "1")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                        }
                        else
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                        }
                        break;
                    case "Item type":
                        int TMP_Int = MyORIS_Tools.GetIntValue(CurrDataRow["Item type"].ToString());
                        // ItemTypes has three entries, so only values 0 to 2 are shown by name;
                        // other values keep their raw text.
                        if (TMP_Int < 0 || TMP_Int > 2)
                        {
                            break;
                        }
                        e.Value = this.ItemTypes[TMP_Int];
                        break;
                    case "VAT type":
                        TMP_Int = MyORIS_Tools.GetIntValue(CurrDataRow["VAT type"].ToString());
                        // Same 0-to-2 guard for VAT type names.
                        if (TMP_Int >= 0 && TMP_Int < 3)
                        {
                            e.Value = this.VATTypesItem[TMP_Int];
                        }
                        break;
                }

                // Row colouring is chosen in this order: written off, then close date, then
                // expired, then closed by desintegration, then closed by integration; the first
                // match wins.
                if (CurrDataRow["Written off"].ToString() == "True")
                {
                    Color RedColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = RedColor;
                    e.CellStyle.ForeColor = Color.FromArgb(190, 0, 0);
                    e.CellStyle.SelectionForeColor = Color.FromArgb(252, 220, 222);
                }
                else
                    if (!CurrDataRow["Close date"].Equals(System.DBNull.Value))
                    {
                        Color RedColor = Color.FromArgb(252, 220, 222);
                        e.CellStyle.BackColor = RedColor;
                    }
                    else if (!CurrDataRow["Date of expiration"].Equals(System.DBNull.Value)
                        && MyORIS_Tools.GetDateTimeValue((System.DateTime)CurrDataRow["Date of expiration"], true) < this.ServerDate.Date)
                    {
                        Color GreenColor = Color.FromArgb(215, 255, 215);
                        e.CellStyle.BackColor = GreenColor;
                    }
                    else if (CurrDataRow["Closed by desintegration"].ToString() == "True")
                    {
                        Color RedColor = Color.FromArgb(252, 220, 222);
                        e.CellStyle.BackColor = RedColor;
                        e.CellStyle.ForeColor = Color.Navy;
                        e.CellStyle.SelectionForeColor = Color.FromArgb(215, 215, 255);
                    }
                    else
                if (CurrDataRow["Closed by integration"].ToString() == "True")
                    {
                        Color RedColor = Color.FromArgb(252, 220, 222);
                        e.CellStyle.BackColor = RedColor;
                        e.CellStyle.ForeColor = Color.Green;
                        e.CellStyle.SelectionForeColor = Color.FromArgb(185, 255, 185);
                    }
            }
            catch
            { }
        }

        private void checkBoxShowInSaleUnit_CheckedChanged(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents of the current row's record. With no current row (-1) nothing
        /// happens; the local SelectedID leaves the public field unchanged.
        /// </summary>
        private void ShowAttach()
        {
            int SelectedID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
                return;
            SelectedID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItemsTurnover.IDFieldName].ToString());

            FormBinaryDocuments Form_BinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, MyORIS_Interface, 0, SelectedID, 0, true);
            Form_BinaryDocuments.ShowDialog();
            
        }

        /// <summary>
        /// Attachments opened from the grid use the same path as the toolbar button and the menu
        /// item.
        /// </summary>
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void FormItemsTurnover_Activated(object sender, EventArgs e)
        {
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // The button and the menu item both copy the marked grid records.
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Runs after FormClosing has saved settings and the grid style. It releases the tables and
        /// disposes the helpers and the grid, then runs GC.Collect only when the database enables
        /// it.
        /// </summary>
        private void FormItemsTurnover_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DataTable = null;
            this.FieldDescription = null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyORIS_Tools.Dispose();
            this.MyItemsTurnover.Dispose();
            this.MyTools.Dispose();
            this.MyDebitorCreditor.Dispose();
            this.dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            // The export file name is the view name with "Turnover" appended.
            e.ExportFileName = this.MyItemsTurnover.ViewName + "Turnover";
        }

        /// <summary>
        /// Partner picker events, checked in this order: filling the drop-down list, the picker
        /// button, Return or Tab to accept, and Escape to restore the shown partner.
        /// </summary>
        private void oucComboButtonDebitorCreditor_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                DataTable DataTable = new DataTable();
                // Matches the code by prefix and the name by substring, both upper-cased: typing
                // "ab" gives Code LIKE N'AB%' OR Name LIKE N'%AB%', at most
                // ComboButtonListItemsCount rows ordered by Code. The local table here is separate
                // from the form's DataTable field.
                if (!this.MyDebitorCreditor.ListFillData(ActiveDatabase, ref DataTable, ActiveDatabase.ComboButtonListItemsCount, "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyORIS_Tools.CorrectForTSQLLike(this.oucComboButtonDebitorCreditor.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(this.oucComboButtonDebitorCreditor.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code]", false, 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < DataTable.Rows.Count; i++)
                {
                    // Each list row holds the display text "Code - Name", the code, and the
                    // partner ID.
                    e.ComboList.Rows.Add(DataTable.Rows[i]["Code"].ToString() + " - " + DataTable.Rows[i]["Name"].ToString(), DataTable.Rows[i]["Code"].ToString(), DataTable.Rows[i]["OA_DebitorCreditorID"].ToString());
                }
                DataTable = null;
                return;
            }
            if (e.ButtonClicked)
            {
                    // Opens the partner list with the current ID; after OK the first returned ID
                    // becomes the partner, the code and name are updated and the grid reloads.
                    FormDebitorCreditors FormDebitorCreditors = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, this.MyORIS_Interface, OA_DebitorCreditorID.ToString());
                    if (FormDebitorCreditors.ShowDialog() == DialogResult.OK)
                    {
                        string[] SelectedIDs = FormDebitorCreditors.SelectedIDs.Split(',');
                        OA_DebitorCreditorID = int.Parse(SelectedIDs[0]);
                        ReflectDebitorCreditor();
                        dataTreeGridView1.RefreshGrid();
                    }
                return;
            }
            if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Takes the partner ID from the picker's Tag, then updates the shown code and name
                // and reloads the grid.
                OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(this.oucComboButtonDebitorCreditor.Tag);
                ReflectDebitorCreditor();
                dataTreeGridView1.RefreshGrid();
                return;
            }

            if (e.PressedKey == Keys.Escape)
            {
                // Escape puts back the code and name of the current partner without reloading.
                ReflectDebitorCreditor();
                return;
            }
        }
    }
}
