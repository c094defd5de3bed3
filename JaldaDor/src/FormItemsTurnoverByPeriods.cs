/*
 * Shows an items turnover report split by periods in a tree grid, either as an MDI child or as a
 * modal selection dialog that returns the chosen record IDs. A constructor stores the database and
 * show mode, then Init reads saved settings, prepares the period and currency structure in
 * oucdpcc1, loads the first table through ItemsTurnoverByPeriods.ListFillData and binds it to
 * dataTreeGridView1. Later reloads run through the grid's events: BeforeRefreshGrid calls
 * RefreshGrid to rebuild DataTable from the layout choice, the debitor/creditor filter and the
 * period structure, and AfterRefreshGrid calls ReorganizeColumns to format, colour and order the
 * per-period result columns. MyDPCCstruct, OA_DebitorCreditorID, Filter, FilterXML and SORT_String
 * are the state these handlers share, and FormClosing saves them per form name and database.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormItemsTurnoverByPeriods : Form, TranslateMDI, RefreshGridMDIForm
    {
        #region class-specific declarations
        /// <summary>
        /// ResourceManager for additional translate
        /// </summary>
        ResourceManager LocRM;

        /// <summary>
        /// Active data base
        /// </summary>
        DataBase ActiveDatabase;

        /// <summary>
        /// Name of active Date Base
        /// </summary>
        string DBName;

        /// <summary>
        /// Active data base is a Compact Edition
        /// </summary>
        bool isDBCompactEdition;

        /// <summary>
        /// ORIS Interface parameters
        /// </summary>
        DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// Data Base Connection
        /// </summary>
        System.Data.SqlClient.SqlConnection DBConnection;

        /// <summary>
        /// Data Base Compact Edition Connection
        /// </summary>
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// used in Selection mode.
        /// </summary>
        bool ShowChooseButton;

        /// <summary>
        /// Parameter that shows how form was opened
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Task menu button GUID, associated with this form
        /// </summary>
        string TaskMenuGUID = "77bdeb0d-0444-4eba-bc89-bf70d17c7e81";

        /// <summary>
        /// Filter's xml
        /// </summary>
        string FilterXML = "";

        /// <summary>
        /// SQL like string for SORT
        /// </summary>
        string SORT_String = "";

        /// <summary>
        /// SQL like string for WHERE
        /// </summary>
        string Filter = "";

        /// <summary>
        /// Interface class
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        /// <summary>
        /// Interface class
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Business Object for form
        /// </summary>
        ItemsTurnoverByPeriods MyItemsTurnoverByPeriods = new ItemsTurnoverByPeriods();

        /// <summary>
        /// Business Object's structure used in ListFillData() function in selection mode 
        /// </summary>
        DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Business Object's additional structure used in ListFillData() function in selection mode 
        /// </summary>
        DPCC TMP_DPCC = new DPCC();

        /// <summary>
        /// For working with Current server date
        /// </summary>
        Tools MyTools = new Tools();

        /// <summary>
        /// Data source for datatreegrid
        /// </summary>
        System.Data.DataTable DataTable = new System.Data.DataTable();

        /// <summary>
        /// A column caption description table
        /// </summary>
        System.Data.DataTable FieldDescription = new System.Data.DataTable();

        /// <summary>
        /// Choose button was pressed
        /// </summary>
        bool OKClicked;

        /// <summary>
        /// Selected record ID. Used in selection mode.
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// A list of selected IDs devided by ",". Used in selection mode.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Color of equivalent cells
        /// </summary>
        Color EquivalentColor = Color.FromArgb(224, 255, 255);

        /// <summary>
        /// Color of equivalent cells 2
        /// </summary>
        Color Equivalent2Color = Color.FromArgb(232, 255, 255);

        /// <summary>
        /// Stock's cell color
        /// </summary>
        Color StockColor = Color.FromArgb(224, 224, 224);

        /// <summary>
        /// Format string for money columns. Init loads it from settings with the default
        /// "#,##0.00;-#,##0.00;#", a three-section .NET pattern (positive;negative;zero), so 1234.5
        /// shows as "1,234.50", -3 shows as "-3.00" and a zero shows as an empty cell.
        /// </summary>
        string ValueFormat = "";
        /// <summary>
        /// Format string for quantity columns, with four decimals and the same three sections: 2.5
        /// shows as "2.5000" and a zero shows as an empty cell.
        /// </summary>
        string QuantityValueFormat = "";

        /// <summary>
        /// Display names for VAT type codes 0 to 2. Init fills them with enum names, Load
        /// translates them, and CellFormatting shows them in place of the raw code; the length of 3
        /// must match the 0..2 range checked there.
        /// </summary>
        string[] VATTypesItem = new string[3];
        /// <summary>
        /// Display names for item type codes 0 to 2, filled, translated and used the same way as
        /// VATTypesItem.
        /// </summary>
        string[] ItemTypes = new string[3];
        /// <summary>
        /// Server time, read in Init and again before each refresh; CellFormatting compares
        /// expiration dates with its Date part.
        /// </summary>
        DateTime ServerDate = new DateTime();

        /// <summary>
        /// Business object used both to look up the chosen debitor/creditor by ID in
        /// ReflectDebitorCreditor and to list candidates for the combo; FormClosed disposes it.
        /// </summary>
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();

        /// <summary>
        /// Debitor Creditor ID
        /// </summary>
        int OA_DebitorCreditorID;

        #endregion

        #region Events
        /// <summary>
        /// Event exposed to other code; it is raised through OnGetItemsTurnoverByPeriodsAccountsID
        /// with this form as sender.
        /// </summary>
        public event GetItemsTurnoverByPeriodsAccountsIDEventHandler GetItemsTurnoverByPeriodsAccountsID;

        /// <summary>
        /// Protected virtual raiser, so a derived form can override it to intercept or extend the
        /// notification.
        /// </summary>
        protected virtual void OnGetItemsTurnoverByPeriodsAccountsID(GetItemsTurnoverByPeriodsAccountsIDEventArgs e)
        {
            // With no subscriber the delegate field is null, and invoking it would throw
            // NullReferenceException, hence the check.
            if (GetItemsTurnoverByPeriodsAccountsID != null)
            {
                GetItemsTurnoverByPeriodsAccountsID(this, e);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for Viewing mode
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pORIS_Interface"></param>
        public FormItemsTurnoverByPeriods(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // The compact-edition flag is read first because it decides which of the two
            // connection fields is filled below.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Only one of DBCeConnection and DBConnection is set and the other stays null, so any
            // code using them has to branch on isDBCompactEdition the same way.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;

            // Controls must exist before Init runs, because Init moves, sizes and fills them.
            InitializeComponent();

            this.ShowInTaskbar = false;

            // Any exception from Init is logged into ActiveDatabase with the form name instead of
            // escaping, so construction completes; Load later shows the queued errors when
            // ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception y)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", y.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }
        /// <summary>
        /// Constructor for Selection mode
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pORIS_Interface"></param>
        /// <param name="pDPCC"></param>
        public FormItemsTurnoverByPeriods(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true, int pOA_DebitorCreditorID = 0 )
        {
            // The selection constructor also takes preselected IDs, an incoming filter, a sort,
            // whether Choose is offered and a starting debitor/creditor ID.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // At this point Filter holds filter XML, not a WHERE clause; Init moves it into
            // FilterXML and converts it.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // The caller's period structure is used as is in selection mode; only the MDI branch
            // of Init replaces it from saved settings.
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            OA_DebitorCreditorID = pOA_DebitorCreditorID;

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

            this.ShowInTaskbar = false;

            try
            {
                // Same guarded initialisation as the viewing constructor: failures are logged, not
                // thrown.
                Init();
            }
            catch (Exception y)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", y.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }
        #endregion

        #region class-specific functionality
        /// <summary>
        /// Inits the specified connections and setting for DataTreeGrid
        /// </summary>
        void Init()
        {
            // Server time is taken first because CellFormatting compares expiration dates with it.
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);

            // The layout choice is stored under "ReprtType" with the key this.Name + "/" + DBName,
            // for example "FormItemsTurnoverByPeriods/Main" for a database named Main; FormClosing
            // writes the same names, so both must be changed together. The "true" argument picks
            // the compressed layout when nothing is stored yet.
            radioButtonCompressed.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("ReprtType", this.Name + "/" + DBName, "true", MyORIS_Interface));

            // The MDI branch restores the saved period structure, the global period and the
            // debitor/creditor; the selection branch lays out the toolbars and buttons by hand.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                // In MDI mode the Choose and Close buttons are hidden and the grid grows by their
                // height: 288 + 24 = 312 with the designer sizes.
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Height += buttonOK.Height;

                // Saved oucdpcc1 XML for this form and database; it is empty on first use, which
                // the check further down treats as a reason to turn on both value kinds.
                string DatePeriodCurrencyCCCU = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface);
                // The control parses the XML, and its structure is copied into MyDPCCstruct so the
                // following steps change that copy.
                oucdpcc1.SetXML_ToDPCCstruct(DatePeriodCurrencyCCCU);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // Global Period
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface));
                // When SetGlobalPeriod is on (argument "true"), the date and range are replaced by
                // the global period stored under "GlobalPeriod/" + DBName; TMP_DPCC is used only
                // to parse that XML.
                if (SetGlobalPeriod)
                {
                    string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    MyDPCCstruct.Date = TMP_DPCC.Date;
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }

                // With no saved structure, both stock and finance values are shown, so the first
                // report contains both column groups.
                if (DatePeriodCurrencyCCCU == "")
                {
                    MyDPCCstruct.ShowStockValues = true;
                    MyDPCCstruct.ShowFinanceValues = true;
                }

                // Restores the debitor/creditor ID that FormClosing saves in MDI mode; "0" is
                // passed when nothing is stored.
                OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/OA_DebitorCreditorID/" + DBName, "0", MyORIS_Interface));

            }
            else
            {
                // Selection mode uses the application-wide wait cursor, and DoEvents lets it
                // appear before the slow load; it is reset near the end of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                // The designer hides all three toolbars; they are shown only in selection mode.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // Turning AutoSize off keeps the designer widths, so the positions computed below
                // come out as expected.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // Toolbars are placed side by side: with the designer sizes Tools starts at X = 2
                // + 156 = 158 and Miscellaneous at 158 + 276 = 434.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The period control goes under the toolbar at Y = 0 + 25 = 25, and the layout
                // group box under it at 25 + 56 = 81.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                groupBox1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);

                // The grid top is taken from the debitor/creditor combo, which keeps its designer
                // place: 65 + 23 = 88.
                dataTreeGridView1.Location = new Point(0, oucComboButtonDebitorCreditor.Location.Y + oucComboButtonDebitorCreditor.Height);

                // Without Choose the grid reaches the bottom of the button area: 393 - 88 + 24 - 1
                // = 328. With Choose it stops one pixel above the buttons: 393 - 88 - 1 = 304.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - dataTreeGridView1.Location.Y + buttonOK.Height - 1;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - dataTreeGridView1.Location.Y - 1;
                }
            }

            // When no range is set, the range starts at FullPeriodStart and ends on January 1 of
            // the next year; a start in year Y gives an end of January 1, Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools PeriodTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = PeriodTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // Called once OA_DebitorCreditorID is final, either restored in the MDI branch or
            // taken from the selection constructor, so the combo shows the matching code and name.
            ReflectDebitorCreditor();

            // An empty currency list is replaced by "0", the value that
            // SetFormatAndColorForResultFelds colours with Equivalent2Color.
            if (MyORIS_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "") MyDPCCstruct.CurrenciesIDs = "0";

            // Base grid settings
            dataTreeGridView1.EnableCopy = true;
            // Every grid tool is switched on before SetDataSourse binds the data, toolbars and
            // Tools menu.
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableAttach = true;

            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;

            // Filter and sort come from saved settings in MDI mode and from the caller in
            // selection mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);

                // The saved filter XML is kept in FilterXML so FormClosing can save it again and
                // the grid can show it; the WHERE text is derived from it.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface);
            }
            else
            {
                // Retreive from the Global Filter
                FilterXML = Filter;
                // The caller's filter arrived as XML in the constructor; it is moved to FilterXML
                // and converted to a WHERE clause.
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // A sort passed by the caller wins. Otherwise the key is this.Name + "/Selection"
                // + DBName, for example "FormItemsTurnoverByPeriods/SelectionMain" with no slash
                // before the database name, the same key FormClosing writes in selection mode.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface);
                }
            }

            /// Visible or not statistical between valuess
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                // Under a single-currency licence any other currency choice is replaced by the
                // register currency, and equivalent display is turned off.
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }

            // Under a multi-currency licence "-1" is replaced by "0".
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency && MyDPCCstruct.CurrenciesIDs == "-1") MyDPCCstruct.CurrenciesIDs = "0";

            // The structure has to be final before this call, because INIT_MyDPCCstruct hands it
            // to oucdpcc1; the rich-text summary is then built from it.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // Formats are stored per form and database under "/ValueFormat/DB_" + DBName and
            // "/QuantityValueFormat/DB_" + DBName.
            ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", MyORIS_Interface);
            QuantityValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/QuantityValueFormat/DB_" + DBName, "#,##0.0000;-#,##0.0000;#", MyORIS_Interface);

            // if error - Show them
            if (!MyItemsTurnoverByPeriods.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, radioButtonCompressed.Checked, 0, Filter, "", false, 0, OA_DebitorCreditorID))
            {
                // A failed load shows the queued errors, and Init then goes on to bind whatever
                // DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // The namespace name tells the grid where to look up translations.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Binds the data with the field descriptions, view name, current filter XML and sort,
            // the toolbars and Tools menu the grid drives, and the task menu GUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescription, MyItemsTurnoverByPeriods.ViewName,
                                  this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Preselection runs only when IDs were passed in and the bound table has rows.
            if (MyORIS_Tools.GetStringValue(SelectedIDs) != "" && dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                dataTreeGridView1.treeGridView1.ClearSelection();

                // For "5,9" the row holding ID 5 becomes current, then the cells of rows 5 and 9
                // in the current column are selected; a negative search result means the ID was
                // not found and is skipped.
                string[] IDsArray = SelectedIDs.Split(',');
                int FirstRowIndex = dataTreeGridView1.FindInTreeGridView(MyItemsTurnoverByPeriods.IDFieldName, IDsArray[0], 0, false);
                if (FirstRowIndex >= 0) dataTreeGridView1.CurrentRowIndex = FirstRowIndex;

                // The column comes from the current cell; with no current cell it is -1 and no
                // cells get selected.
                int CelIndex = dataTreeGridView1.treeGridView1.CurrentCell != null ? dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex : -1;

                for (int i = 0; i < IDsArray.Length; i++)
                {
                    int RowIndex = dataTreeGridView1.FindInTreeGridView(MyItemsTurnoverByPeriods.IDFieldName, IDsArray[i], 0, false);
                    if (RowIndex >= 0 && CelIndex >= 0)
                    {
                        dataTreeGridView1.treeGridView1.Rows[RowIndex].Cells[CelIndex].Selected = true;
                    }
                }
            }

            // TranslateMDIForm sets LocRM, which ReorganizeColumns and Load read, so this call has
            // to stay ahead of them.
            TranslateMDIForm();

            // Untranslated enum names are stored first; Load replaces them with translated text.
            for (int i = 0; i < VATTypesItem.Length; i++)
            {
                VATTypesItem[i] = ((VATTypeItemENUM)i).ToString();
            }

            for (int i = 0; i < ItemTypes.Length; i++)
            {
                ItemTypes[i] = ((ItemTypeENUM)i).ToString();
            }

            // Applies formats, colours and column order to the freshly bound data.
            ReorganizeColumns(true);

            // The cursor is reset the same way it was set for each mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // set the default cursor back 
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // if error - Show them
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }
        }

        /// <summary>
        /// Shows the code and name of OA_DebitorCreditorID; when GetByID returns false both are
        /// cleared, so the combo never keeps a stale name.
        /// </summary>
        void ReflectDebitorCreditor()
        {
            if (MyDebitorCreditor.GetByID(OA_DebitorCreditorID, ActiveDatabase, true))
            {
                oucComboButtonDebitorCreditor.textBox1.Text = MyDebitorCreditor.Code;
                labelDebitorCreditorName.Text = MyDebitorCreditor.Name;
            }
            else
            {
                oucComboButtonDebitorCreditor.textBox1.Text = "";
                labelDebitorCreditorName.Text = "";
            }
        }


        /// <summary>
        /// All the parameter settings for oucDPCC User Control. Same for Base table and Drill down forms
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            // Tab page visibility
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;

            // Diapazon Tab
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = true;
            // The control works on a date range only, with split options, and not on a single
            // date.
            MyDPCCstruct.ShowDate = false;

            // Currency Tab
            MyDPCCstruct.ShowConsolidateCurrencies = true;
            // One currency at a time, with the option to consolidate.
            MyDPCCstruct.ChooseOneCurrency = true;

            // Other
            MyDPCCstruct.ShowCrossRateCheckBox = false;
            // Of the optional check boxes only zero results, stock values and finance values are
            // offered; the last two decide which column groups the formatting and ordering methods
            // touch.
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = true;
            MyDPCCstruct.ShowFinanceValuesCheckBox = true;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            // The structure is passed by ref, so the control can adjust it; the Show* flags above
            // must be set before this call.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            // The layout is passed as XML text, for example "<Compressed>True</Compressed>", since
            // bool.ToString gives "True" or "False"; RefreshGrid later rewrites this string and
            // adds the debitor/creditor ID.
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Compressed>" + radioButtonCompressed.Checked + "</Compressed>";

        }


        /// <summary>
        /// Refreshes the grid data
        /// </summary>
        void RefreshGrid()
        {
            // The old table is dropped before the reload; a forced collection runs only when
            // EnableLaunchGCC is "1".
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            // With ID 42 in compressed layout this gives
            // "<Compressed>True</Compressed><OA_DebitorCreditorID>42</OA_DebitorCreditorID>".
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Compressed>" + radioButtonCompressed.Checked + "</Compressed>" + 
                "<OA_DebitorCreditorID>" + OA_DebitorCreditorID.ToString() + "</OA_DebitorCreditorID>" ;
            // Copies the control's structure back, so period or currency changes the user made in
            // oucdpcc1 reach ListRefresh and the column formatting.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            // ListRefresh fills DataTable by ref; the BeforeRefreshGrid handler then passes it to
            // the grid.
            MyItemsTurnoverByPeriods.ListRefresh(ref DataTable, Filter, "", MyDPCCstruct, radioButtonCompressed.Checked, false, OA_DebitorCreditorID);
            // If error - Show them
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

        }

        /// <summary>
        /// Reorganizes the columns. Also translate form Description into system language.
        /// MyDataTreeGridView1 should already be initialized at this poin
        /// </summary>
        /// <param name="SetDisplayIndex"></param>
        void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            // Headers are translated first, because the stock section below overwrites the
            // quantity headers with its own translated text; reversing the order would undo that.
            MyVELVETRO_Tools.TranslateDataTreeGridView(dataTreeGridView1, LocRM);

            // Formatting comes before ordering; both read the same MyDPCCstruct flags and layout
            // choice.
            SetFormatAndColorForResultFelds();
            SetDisplayIndexForResultFelds();
        }

        /// <summary>
        /// Hides MyDataTreeGridView1 Grid result columns for performance reasons
        /// </summary>
        void HideDisplayResultColumns()
        {
            // Hides every grid column from the first "HasResult" index to the end of the source
            // columns. If HasResult is missing, HasResultColumnIndex returns 0 and every column is
            // hidden; a failure on a single column is ignored.
            for (int i = HasResultColumnIndex(); i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                string ColumnName = dataTreeGridView1.treeGridView1.Columns[i].Name;
                try
                {
                    ((DataGridView)dataTreeGridView1.treeGridView1).Columns[i].Visible = false;
                }
                catch { }
            }
        }


        /// <summary>
        /// Returns the first HasResult field number
        /// </summary>
        /// <returns></returns>
        int HasResultColumnIndex()
        {
            // Linear search by exact column name; returns 0 when there is no match.
            for (int i = 0; i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[i].ColumnName == "HasResult") return i;
            }

            return 0;
        }

        void SetFormatAndColorForResultFelds()
        {
            // HasResult is hidden on every pass. Each column name used below must exist in the
            // grid; an unknown name leads to an exception.
            dataTreeGridView1.treeGridView1.Columns["HasResult"].Visible = false;

            #region Balance between values
            // Finance columns get ValueFormat, right alignment and a background chosen by
            // CurrenciesIDs: "-1" gives EquivalentColor, "0" gives Equivalent2Color, and anything
            // else gives white.
            if (MyDPCCstruct.ShowFinanceValues)
            {
                dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.Format = ValueFormat;
                dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                if (MyDPCCstruct.CurrenciesIDs == "-1")
                    dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.BackColor = EquivalentColor;
                else if (MyDPCCstruct.CurrenciesIDs == "0")
                    dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.BackColor = Equivalent2Color;
                else
                    dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.BackColor = System.Drawing.Color.White;

                // In the compressed layout each ResultColumns row has one column named by its
                // Description; in the expanded layout it has two, Description + "+" and
                // Description + "-", for example "Q1+" and "Q1-".
                if (radioButtonCompressed.Checked)
                {
                    foreach (DataRow DataRow in MyItemsTurnoverByPeriods.ResultColumns.Rows)
                    {
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString()].DefaultCellStyle.Format = ValueFormat;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString()].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        if (MyDPCCstruct.CurrenciesIDs == "-1")
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString()].DefaultCellStyle.BackColor = EquivalentColor;
                        else if (MyDPCCstruct.CurrenciesIDs == "0")
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString()].DefaultCellStyle.BackColor = Equivalent2Color;
                        else
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString()].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    }
                }
                else
                {
                    foreach (DataRow DataRow in MyItemsTurnoverByPeriods.ResultColumns.Rows)
                    {
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+"].DefaultCellStyle.Format = ValueFormat;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "-"].DefaultCellStyle.Format = ValueFormat;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "-"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        if (MyDPCCstruct.CurrenciesIDs == "-1")
                        {
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+"].DefaultCellStyle.BackColor = EquivalentColor;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "-"].DefaultCellStyle.BackColor = EquivalentColor;
                        }
                        else if (MyDPCCstruct.CurrenciesIDs == "0")
                        {
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+"].DefaultCellStyle.BackColor = Equivalent2Color;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "-"].DefaultCellStyle.BackColor = Equivalent2Color;
                        }
                        else
                        {
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "-"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        }
                    }
                }
                // The closing Balance column gets the same format and colour rule as Start
                // balance.
                dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.Format = ValueFormat;
                dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                if (MyDPCCstruct.CurrenciesIDs == "-1")
                    dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.BackColor = EquivalentColor;
                else if (MyDPCCstruct.CurrenciesIDs == "0")
                    dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.BackColor = Equivalent2Color;
                else
                    dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
            }
            #endregion

            #region Stock's Values
            // Quantity columns get QuantityValueFormat, the grey StockColor and headers rebuilt
            // with the translated word "Quantity" in brackets.
            if (MyDPCCstruct.ShowStockValues)
            {

                // With an untranslated word this gives "(Quantity)", appended to each quantity
                // header below.
                string Value = "(" + MyVELVETRO_Tools.TranslateString("Quantity", LocRM) + ")";

                dataTreeGridView1.treeGridView1.Columns["Start balance (quantity)"].DefaultCellStyle.Format = QuantityValueFormat;
                dataTreeGridView1.treeGridView1.Columns["Start balance (quantity)"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataTreeGridView1.treeGridView1.Columns["Start balance (quantity)"].DefaultCellStyle.BackColor = StockColor;
                // Gives a header such as "Start balance (Quantity)", with the first part
                // translated as well.
                dataTreeGridView1.treeGridView1.Columns["Start balance (quantity)"].HeaderText = MyVELVETRO_Tools.TranslateString("Start balance", LocRM) + " " + Value;

                if (radioButtonCompressed.Checked)
                {
                    foreach (DataRow DataRow in MyItemsTurnoverByPeriods.ResultColumns.Rows)
                    {
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + " (quantity)"].DefaultCellStyle.Format = QuantityValueFormat;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + " (quantity)"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + " (quantity)"].DefaultCellStyle.BackColor = StockColor;
                        // Period descriptions are used as they are, without translation, for
                        // example "Q1 (Quantity)".
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + " (quantity)"].HeaderText = DataRow["Description"].ToString() + " " + Value;
                    }
                    // For the total quantity column only the header is set; its format and colour
                    // are left as they were.
                    dataTreeGridView1.treeGridView1.Columns["Total (quantity)"].HeaderText = MyVELVETRO_Tools.TranslateString("Total", LocRM) + " " + Value;
                }
                else
                {
                    foreach (DataRow DataRow in MyItemsTurnoverByPeriods.ResultColumns.Rows)
                    {
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+ (quantity)"].DefaultCellStyle.Format = QuantityValueFormat;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "- (quantity)"].DefaultCellStyle.Format = QuantityValueFormat;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+ (quantity)"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "- (quantity)"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+ (quantity)"].DefaultCellStyle.BackColor = StockColor;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "- (quantity)"].DefaultCellStyle.BackColor = StockColor;
                        // Expanded headers keep the sign, for example "Q1+ (Quantity)" and "Q1-
                        // (Quantity)".
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+ (quantity)"].HeaderText = DataRow["Description"].ToString() + "+ " + Value;
                        dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "- (quantity)"].HeaderText = DataRow["Description"].ToString() + "- " + Value;
                    }
                    dataTreeGridView1.treeGridView1.Columns["Total+ (quantity)"].HeaderText = MyVELVETRO_Tools.TranslateString("Total", LocRM) + "+ " + Value;
                    dataTreeGridView1.treeGridView1.Columns["Total- (quantity)"].HeaderText = MyVELVETRO_Tools.TranslateString("Total", LocRM) + "- " + Value;
                }
                // The closing quantity balance is styled the same way as the opening one.
                dataTreeGridView1.treeGridView1.Columns["Balance (quantity)"].DefaultCellStyle.Format = QuantityValueFormat;
                dataTreeGridView1.treeGridView1.Columns["Balance (quantity)"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataTreeGridView1.treeGridView1.Columns["Balance (quantity)"].DefaultCellStyle.BackColor = StockColor;
                dataTreeGridView1.treeGridView1.Columns["Balance (quantity)"].HeaderText = MyVELVETRO_Tools.TranslateString("Balance", LocRM) + " " + Value;
            }
            #endregion
        }

        void SetDisplayIndexForResultFelds()
        {
            // One try wraps everything, so the first missing column silently stops all later
            // assignments, and the remaining columns keep their earlier order and visibility.
            try
            {
                // Result columns are placed right after the base columns. With 10 base columns,
                // both value kinds and two compressed periods: Start balance 10, its quantity 11,
                // period one 12 and 13, period two 14 and 15, Balance 16, Balance quantity 17.
                int NewDisplayIndex = MyItemsTurnoverByPeriods.BaseTableColumnsCount;

                #region Balance between values
                if (MyDPCCstruct.ShowFinanceValues)
                {
                    dataTreeGridView1.treeGridView1.Columns["Start balance"].DisplayIndex = NewDisplayIndex;
                    dataTreeGridView1.treeGridView1.Columns["Start balance"].Visible = true;
                    NewDisplayIndex++;
                }
                if (MyDPCCstruct.ShowStockValues)
                {
                    dataTreeGridView1.treeGridView1.Columns["Start balance (Quantity)"].DisplayIndex = NewDisplayIndex;
                    dataTreeGridView1.treeGridView1.Columns["Start balance (Quantity)"].Visible = true;
                    NewDisplayIndex++;
                }

                // The compressed layout alternates value and quantity for each period; the
                // expanded layout orders them +, -, + quantity, - quantity.
                if (radioButtonCompressed.Checked)
                {
                    foreach (DataRow DataRow in MyItemsTurnoverByPeriods.ResultColumns.Rows)
                    {
                        if (MyDPCCstruct.ShowFinanceValues)
                        {
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString()].DisplayIndex = NewDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString()].Visible = true;
                            NewDisplayIndex++;
                        }

                        if (MyDPCCstruct.ShowStockValues)
                        {
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + " (Quantity)"].DisplayIndex = NewDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + " (Quantity)"].Visible = true;
                            NewDisplayIndex++;
                        }
                    }
                }
                else
                {
                    foreach (DataRow DataRow in MyItemsTurnoverByPeriods.ResultColumns.Rows)
                    {
                        if (MyDPCCstruct.ShowFinanceValues)
                        {
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+"].DisplayIndex = NewDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+"].Visible = true;
                            NewDisplayIndex++;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "-"].DisplayIndex = NewDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "-"].Visible = true;
                            NewDisplayIndex++;
                        }

                        if (MyDPCCstruct.ShowStockValues)
                        {
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+ (Quantity)"].DisplayIndex = NewDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "+ (Quantity)"].Visible = true;
                            NewDisplayIndex++;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "- (Quantity)"].DisplayIndex = NewDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns[DataRow["Description"].ToString() + "- (Quantity)"].Visible = true;
                            NewDisplayIndex++;
                        }
                    }
                }

                if (MyDPCCstruct.ShowFinanceValues)
                {
                    dataTreeGridView1.treeGridView1.Columns["Balance"].DisplayIndex = NewDisplayIndex;
                    dataTreeGridView1.treeGridView1.Columns["Balance"].Visible = true;
                    NewDisplayIndex++;
                }
                if (MyDPCCstruct.ShowStockValues)
                {
                    dataTreeGridView1.treeGridView1.Columns["Balance (Quantity)"].DisplayIndex = NewDisplayIndex;
                    dataTreeGridView1.treeGridView1.Columns["Balance (Quantity)"].Visible = true;
                    NewDisplayIndex++;
                }
                #endregion
            }
            catch { }
        }

        /// <summary>
        /// Implements TranslateMDIForm()
        /// </summary>
        public void TranslateMDIForm()
        {
            // Keeps the ResourceManager returned by the form translation as LocRM for the later
            // string translations.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        /// <summary>
        /// Implements RefreshGridMDIForm() 
        /// </summary>
        public void RefreshGridMDIForm()
        {
            /// Global Period
            string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface);
            // The global period's range, but not its Date, is applied here whatever the
            // SetGlobalPeriod setting says.
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
            MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
            MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;

            // The control is initialised again with the new range before the grid refresh, so
            // RefreshGrid copies the updated structure back from it.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();

            dataTreeGridView1.RefreshGrid();

        }
        #endregion


        #region Handlers
        /// <summary>
        /// Events used in general cases
        /// </summary>

        private void FormItemsTurnoverByPeriods_Load(object sender, EventArgs e)
        {
            // Restores the saved form options through the helper.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // if error from SP - Show them
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            // Translates the enum names set in Init; LocRM is available because Init already
            // called TranslateMDIForm.
            for (int i = 0; i < VATTypesItem.Length; i++)
            {
                VATTypesItem[i] = MyVELVETRO_Tools.TranslateString(VATTypesItem[i], LocRM);
            }

            for (int i = 0; i < ItemTypes.Length; i++)
            {
                ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM);
            }

             // Focus goes to the grid so keyboard work starts there.
             dataTreeGridView1.treeGridView1.Select();
        }
       
        void FormItemsTurnoverByPeriods_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MDI mode saves the filter XML, sort and debitor/creditor ID under the keys Init
            // reads; selection mode saves only the sort, under its "/Selection" key.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/OA_DebitorCreditorID/" + DBName, OA_DebitorCreditorID.ToString(), MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // Grid style, form options and the layout choice are saved in both modes; "ReprtType"
            // must match the key read in Init.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("ReprtType", this.Name + "/" + DBName, radioButtonCompressed.Checked.ToString(), MyORIS_Interface);
        }

        /// <summary>
        /// Check data
        /// Kick off Choose Button in selection mode
        /// returns ODialogResults.OK
        /// Result: SelectedIDs string
        /// </summary>
        private void buttonOK_Click_1(object sender, EventArgs e)
        {
            // A variant of the Choose handler that reads IDs from the grid's SourceDataTable and
            // also sets SelectedID and OKClicked. Selected rows with IDs 5 and 9 give SelectedIDs
            // "5,9" and SelectedID 9, the last one.
            SelectedIDs = "";

            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null && RowIndexes.Length > 0)
            {
                for (int i = 0; i < RowIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyItemsTurnoverByPeriods.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyItemsTurnoverByPeriods.IDFieldName].ToString());
                }
            }

            // With nothing selected the grid signals that a choice is required, and the form stays
            // open.
            if (RowIndexes == null || RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Runs after the grid's filter dialog: the new XML is stored so it is saved on close,
        /// converted to a WHERE clause and applied through a reload, and the new table is returned
        /// through e.pDatatable.
        /// </summary>
        void dataTreeGridView1_AfterConstructFilter_1(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Tools section: print menu button was pressed 
        /// </summary>
        private void printToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// Tools section: fined menu button was pressed 
        /// </summary>
        private void finedToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Tools section: filter menu button was pressed 
        /// </summary>
        private void filterToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Tools section: style menu button was pressed 
        /// </summary>
        private void styleToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // After the style dialog, this form's formats, colours and order are applied again on
            // top of the chosen style.
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();
        }

        /// <summary>
        /// Tools section: export menu button was pressed 
        /// </summary>
        private void exportToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// Tools section: refresh menu button was pressed 
        /// </summary>
        private void refreshToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Action section: print button was pressed 
        /// </summary>
        private void toolStripButtonPrint_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// Action section: fined button was pressed 
        /// </summary>
        private void toolStripButtonFined_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Action section: filter button was pressed 
        /// </summary>
        private void toolStripButtonFilter_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Action section: style button was pressed 
        /// </summary>
        private void toolStripButtonStyle_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();
        }

        /// <summary>
        /// Action section: export menu button was pressed 
        /// </summary>
        private void toolStripButtonExport_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// Action section: refresh button was pressed 
        /// </summary>
        private void toolStripButtonRefresh_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Action section: sort button was pressed 
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Tools section: sort menu button was pressed 
        /// </summary>
        private void sortToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Only stores the sort text, which FormClosing saves and Init passes back to SetDataSourse
        /// next time.
        /// </summary>
        void dataTreeGridView1_AfterConstructSort_1(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Same Escape and Enter handling as FormItemsTurnoverByPeriods_KeyDown, but without the
        /// ShowChooseButton check.
        /// </summary>
        private void Turnover_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }

        }

        /// <summary>
        /// Refreshes DataTreeGrid
        /// </summary>
        void dataTreeGridView1_BeforeRefreshGrid_1(object sender, BeforeRefreshGridArgs e)
       {
            // The grid raises this before it reloads: the server time is renewed, RefreshGrid
            // rebuilds DataTable, and the table is handed to the grid through e.pDatatable.
            Cursor.Current = Cursors.WaitCursor;
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            RefreshGrid();
            e.pDatatable = DataTable;
            // Columns from this index onward are the per-period result columns that follow the
            // base columns.
            e.RedundantColumnsFirstIndex = MyItemsTurnoverByPeriods.BaseTableColumnsCount;

            Cursor.Current = Cursors.Default;
            // The grid gets focus back after the reload.
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Check data
        /// Kick off Choose Button in selection mode
        /// returns ODialogResults.OK
        /// Result: SelectedIDs string
        /// </summary>
        void buttonOK_Click(object sender, EventArgs e)
        {
            // Wired to Choose in the designer. IDs are read from the form's DataTable using the
            // grid's selected row indexes, which relies on those indexes matching DataTable's row
            // order; rows 5 and 9 give "5,9".
            SelectedIDs = "";

            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null && RowIndexes.Length > 0)
            {
                for (int i = 0; i < RowIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += DataTable.Rows[RowIndexes[i]][MyItemsTurnoverByPeriods.IDFieldName];
                }
            }

            if (RowIndexes == null || RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // The caller sees DialogResult.OK and reads SelectedIDs.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Close selection form without returning values
        /// </summary>
        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            // Closes without setting DialogResult.OK, so a modal caller receives no selection.
            this.Close();
        }

        private void drillDownToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            Rectangle Position = drillDownToolStripMenuItem.Bounds;
        }

        private void dataTreeGridView1_AfterSetStyle_1(object sender, AfterSetStyleArgs e)
        {
            // The new style is saved, and this form's own formatting is applied again only when
            // the style is new.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                ReorganizeColumns();
            }
        }

        /// <summary>
        /// Fill in auxiliary header before print
        /// This lines are printed on every page TOP:Left
        /// </summary>
        void dataTreeGridView1_BeforePrint_1(object sender, BeforePrintArgs e)
        {
            // Each printed page starts with the summary text of the period control.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void ShowFormOptions()
        {
            // Shared by the menu item and the toolbar button.
            dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        void dataTreeGridView1_DrillDownButtonClick_1(object sender, DrillDownButtonClickArgs e)
        {
            // Drill-down receives the control's current structure, so it opens with the same
            // period, currency and cost settings.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        void dataTreeGridView1_MisceleniousButtonClick_1(object sender, MisceleniousButtonClickArgs e)
        {
            // The miscellaneous button gets the same structure as drill-down.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// Events from VELVETRO
        /// Additional button was pressed and returned IDs of the changed records
        /// </summary>
        void dataTreeGridView1_AdditionalButtonReturnsValue_1(object sender, AdditionalButtonReturnsValueArgs e)
        {
            /// If nothing is changed.
            if (e.ReturnValue.Trim() == "-1")
            {
                // "-1" means nothing changed: a full refresh is marshalled onto the grid's thread
                // only when the call arrives from another thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new System.Windows.Forms.MethodInvoker(
               () => { 
                           dataTreeGridView1.RefreshGrid(); 
                    }));
                }
                return;
            }

            // A separate business object instance is used for this partial reload.
            ItemsTurnoverByPeriods MyBankReconciliationRecord1 = new ItemsTurnoverByPeriods();

            DataTable TMPDataTable = new DataTable();

            // Each ID is passed through GetIntValue and back to text before it goes into the IN
            // list; " 3, 7" becomes "IN (3,7)".
            string[] SafeIDs = e.ReturnValue.Split(new char[] { ',' });
            for (int i = 0; i < SafeIDs.Length; i++)
            {
                SafeIDs[i] = MyORIS_Tools.GetIntValue(SafeIDs[i].Trim()).ToString();
            }

            // Reloads only the changed records, using the current period structure and layout; on
            // errors the messages are shown and the method stops.
            MyBankReconciliationRecord1.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, radioButtonCompressed.Checked, 0, ((string)(MyBankReconciliationRecord1.IDFieldName + " IN (" + string.Join(",", SafeIDs) + ")")), "", false);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // The untrimmed return values are then used to merge one record at a time into the
            // grid's table, matched by IDFieldName.
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) return;

            // The merge and repaint take place inside the InvokeRequired branch, marshalled onto
            // the grid's thread.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new System.Windows.Forms.MethodInvoker(
                () =>
                {
                    DataTable MyTreeGridViewDataTable1 = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref MyTreeGridViewDataTable1, MyBankReconciliationRecord1.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();

                }));
            }
        }

        void oucdpcc1_OUCCDPCCChanged_1(object sender, OUCCDPCCEventArgs e)
        {
            // Saves the new structure under the same key Init reads in MDI mode, then reloads the
            // grid.
            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click_1(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonSort_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void FormItemsTurnoverByPeriods_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before its controls. MDI mode ignores them;
            // Escape closes, and Enter triggers Choose only when it is offered, both only when
            // DetectFocusOnFormControll agrees.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }

        }

        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The source row is taken by the grid row index. Any failure, such as a missing
                // column or a bad index, is swallowed, and the cell keeps its default style.
                DataRow DataRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];

                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    // The Code cell's text colour follows the item type: "0" commodity, "1" fixed
                    // asset, anything else service.
                    case "Code":
                        Color CellColor = Color.Black;
                        if (DataRow["Item type"].ToString() == "0") // Commodity
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else if (DataRow["Item type"].ToString() == "1") // FixedAsset
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                        }
                        else // Service
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                        }
                        break;
                    case "Item type":
                        // A code of 1 is shown as the translated ItemTypes[1]; values outside 0..2
                        // keep their raw value.
                        int apa1 = MyORIS_Tools.GetIntValue(DataRow["Item type"].ToString());
                        if (apa1 >= 0 && apa1 <= 2) e.Value = ItemTypes[apa1];
                        break;

                    case "VAT type":
                        // The VAT type code is replaced by the translated name in the same way.
                        int apa = MyORIS_Tools.GetIntValue(DataRow["VAT type"].ToString());
                        if (apa >= 0 && apa <= 2) e.Value = VATTypesItem[apa];
                        break;
                }

                // Row states are checked in a fixed order and only the first match is applied:
                // written off, closed, expired, closed by desintegration, closed by integration.
                // Written off gives a pink background, dark red text and pink selected text.
                if (DataRow["Written off"].ToString() == "True")
                {
                    Color CellColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = CellColor;
                    e.CellStyle.ForeColor = Color.FromArgb(190, 000, 000);
                    e.CellStyle.SelectionForeColor = Color.FromArgb(252, 220, 222);
                }
                else if (!System.DBNull.Value.Equals(DataRow["Close date"]))
                {
                    Color CellColor = Color.FromArgb(252, 220, 222);
                    // A row with any close date gets the pink background only.
                    e.CellStyle.BackColor = CellColor;
                }
                else if (!System.DBNull.Value.Equals(DataRow["Date of expiration"]) && MyORIS_Tools.GetDateTimeValue((DateTime)DataRow["Date of expiration"], true) < ServerDate.Date)
                {
                    // An expiration date before the server's current date turns the row green.
                    Color CellColor = Color.FromArgb(215, 255, 215);
                    e.CellStyle.BackColor = CellColor;
                }
                else if (DataRow["Closed by desintegration"].ToString() == "True")
                {
                    Color CellColor = Color.FromArgb(252, 220, 222);
                    // Closed by desintegration: pink background with navy text.
                    e.CellStyle.BackColor = CellColor;
                    e.CellStyle.ForeColor = Color.Navy;
                    e.CellStyle.SelectionForeColor = Color.FromArgb(215, 215, 255);
                }
                else if (DataRow["Closed by integration"].ToString() == "True")
                {
                    Color CellColor = Color.FromArgb(252, 220, 222);
                    // Closed by integration: pink background with green text.
                    e.CellStyle.BackColor = CellColor;
                    e.CellStyle.ForeColor = Color.Green;
                    e.CellStyle.SelectionForeColor = Color.FromArgb(185, 255, 185);
                }
            }
            catch { }
        }

        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void ShowAttach()
        {
            int RecordID = 0; 

            // With no current row nothing opens.
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            // int.Parse throws on ID text that is not an integer.
            RecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItemsTurnoverByPeriods.IDFieldName].ToString());


            // Opens the binary documents form modally for the current record's ID.
            FormBinaryDocuments F = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog
                , ActiveDatabase, MyORIS_Interface, 0, 0, RecordID);
            F.ShowDialog();
        }

        void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            // A reload brings fresh columns, so formats, colours and order are applied again.
            ReorganizeColumns();
        }

        private void radioButtonCompressed_CheckedChanged(object sender, EventArgs e)
        {
            // Switching layout raises CheckedChanged on both radio buttons, so each handler asks
            // for a refresh; RefreshGrid reads radioButtonCompressed.Checked.
            dataTreeGridView1.RefreshGrid();
        }

        private void radioButtonExpanded_CheckedChanged(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Of the Action strip items, only Copy does anything here.
            if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void FormItemsTurnoverByPeriods_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the tables and disposes the helpers, business objects and grid; a forced
            // collection runs only when EnableLaunchGCC is "1".
            DataTable = null;
            FieldDescription = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyItemsTurnoverByPeriods.Dispose();
            MyDebitorCreditor.Dispose();

            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            // For a view named ViewItems the export file name is "ViewItemsTurnoverByPeriods".
            e.ExportFileName = MyItemsTurnoverByPeriods.ViewName + "TurnoverByPeriods";
        }
        private void oucComboButtonDebitorCreditor_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Builds the combo list from the typed text: for "ab" it matches codes starting with
            // "AB" or names containing "AB", case-insensitive through UPPER. CorrectForTSQLLike
            // prepares the text for LIKE with '╚' as the escape character, and
            // ComboButtonListItemsCount is passed as the row count argument.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                DataTable Dt = new DataTable();
                bool Result = MyDebitorCreditor.ListFillData(ActiveDatabase, ref Dt,
                    ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonDebitorCreditor.textBox1.Text.ToUpper()) + "%' " +
                    "ESCAPE '╚' OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonDebitorCreditor.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                    "[Code]", false);
                if (!Result)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int r = 0; r < Dt.Rows.Count; r++)
                {
                    // Each entry holds the text "Code - Name", the code and the ID, all as
                    // strings.
                    e.ComboList.Rows.Add(new object[] {
                                Dt.Rows[r]["Code"].ToString() + " - " + Dt.Rows[r]["Name"].ToString(),
                                Dt.Rows[r]["Code"].ToString(),
                                Dt.Rows[r]["OA_DebitorCreditorID"].ToString()});
                }

                Dt = null;
            }
            else if (e.ButtonClicked)
            {
                // The picker opens with the current ID preselected; on OK the first returned ID is
                // taken with int.Parse, then the display and grid are refreshed.
                FormDebitorCreditors MyForm = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, OA_DebitorCreditorID.ToString(), "");
                if (MyForm.ShowDialog() == DialogResult.OK)
                {
                    string[] SelectedIDString = MyForm.SelectedIDs.Split(new char[] { ',' });
                    OA_DebitorCreditorID = int.Parse(SelectedIDString[0]);
                    ReflectDebitorCreditor();
                    dataTreeGridView1.RefreshGrid();
                }

            }
            else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
            {
                // Enter or Tab takes the ID from the combo's Tag through GetIntValue, then updates
                // the display and reloads.
                OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(oucComboButtonDebitorCreditor.Tag);
                ReflectDebitorCreditor();
                dataTreeGridView1.RefreshGrid();
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape drops the typed text and shows the current debitor/creditor again.
                ReflectDebitorCreditor();
            }
        }

        #endregion

    }
}
