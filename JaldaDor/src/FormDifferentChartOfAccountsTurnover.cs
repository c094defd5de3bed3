/*
 * Shows a grid of balances and turnovers for one chosen different-chart-of-accounts type, over the
 * date, period, currency and cost settings held in the oucdpcc1 control, and in dialog mode lets
 * the user pick rows and return their IDs. Both constructors copy the database and mode, then Init
 * loads saved settings (MDI-child mode) or lays out the toolstrips (other modes), resolves the
 * type name to an ID, normalises the currency selection in MyDPCCstruct, loads DataTable through
 * MyDifferentChartOfAccountsTurnover and binds it to dataTreeGridView1. Later reloads come through
 * the grid's BeforeRefreshGrid and AfterConstructFilter handlers, which call RefreshGrid to reread
 * the control's settings, refill DataTable with the current Filter and SORT_String and reapply
 * column visibility through HideColumns. Filter, sort and type name are stored on close under keys
 * built from the form name and database name, and read back by the next Init.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using JaldaDor.Properties;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormDifferentChartOfAccountsTurnover : Form, VELVETRO.TranslateMDI, VELVETRO.RefreshGridMDIForm
    {
        #region Встроенные переменные

        /// <summary>
        /// Passed as the last argument of the grid's SetDataSourse call in Init, together with the
        /// toolstrips and the Tools menu item; it is not read anywhere else here.
        /// </summary>
        private string TaskMenuGUID = "9c0a66e6-a5cd-4e5b-a4b6-6c6a2da79d02";
        /// <summary>
        /// Filter held as XML; Filter below is the WHERE text derived from it by
        /// GetWHERE_From_FilterXML, and both are replaced together whenever the grid builds a new
        /// filter.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// Sort expression used for loading; CorrectSORT_String may rewrite it in place to start
        /// with [Level], so the saved value can differ from what the user chose.
        /// </summary>
        string SORT_String = "";
        /// <summary>
        /// In dialog mode the constructor first stores the caller's filter XML here, and Init then
        /// moves it to FilterXML and replaces this field with the WHERE text.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// These helper objects live for the form's lifetime and are disposed in FormClosed, so
        /// they can still be used in FormClosing.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DifferentChartOfAccountsTurnover MyDifferentChartOfAccountsTurnover = new DifferentChartOfAccountsTurnover();
        private DifferentChartOfAccountsType MyDifferentChartOfAccountsType = new DifferentChartOfAccountsType();
        private DPCC TMP_DPCC = new DPCC();
        /// <summary>
        /// Reused buffer for the type lookup list, refilled by ref on each combo-list request.
        /// </summary>
        System.Data.DataTable ListForBrows = new System.Data.DataTable();
        /// <summary>
        /// Public and replaced on every RefreshGrid; the refresh and filter handlers hand the new
        /// instance back to the grid through their event arguments.
        /// </summary>
        public System.Data.DataTable DataTable = new System.Data.DataTable();
        private System.Data.DataTable FieldDescription = new System.Data.DataTable();

        #region Событие GetDifferentChartOfAccountsTurnoverAccountsIDEventArgs возвращения выбранных ID счетов, его делегат и вызывающий метод

        public event GetDifferentChartOfAccountsTurnoverAccountsIDEventHandler GetDifferentChartOfAccountsTurnoverAccountsID;

        /// <summary>
        /// Raises the event only when at least one handler is attached, which avoids invoking a
        /// null delegate.
        /// </summary>
        protected virtual void OnGetDifferentChartOfAccountsTurnoverAccountsID(GetDifferentChartOfAccountsTurnoverAccountsIDEventArgs e)
        {
            if (GetDifferentChartOfAccountsTurnoverAccountsID != null)
            {
                GetDifferentChartOfAccountsTurnoverAccountsID(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Comma-separated record IDs: on input the Load handler preselects the matching rows, and
        /// buttonOK_Click rebuilds it from the current selection, so rows with IDs 14 and 30 give
        /// "14,30".
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Database name appended to every settings key, so each database keeps its own filter,
        /// sort, type and period.
        /// </summary>
        private String DBName;
        private DataBase ActiveDatabase;
        private System.Resources.ResourceManager LocRM;
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Only one of the two connections is assigned, depending on isDBCompactEdition; the other
        /// stays null.
        /// </summary>
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// MDIChildForm versus any other mode decides the layout, which settings are loaded and
        /// saved, and whether Escape and Enter are handled.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Stays false when the short constructor is used, since only the long constructor sets it;
        /// when false in non-MDI mode the OK and Close buttons are hidden and Enter does not
        /// choose.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Stays 0 until Init or the type combo resolves a name; the value is passed to every data
        /// load as the type filter.
        /// </summary>
        private int OA_DifferentChartOfAccountsTypeID = 0;
        private string DifferentChartOfAccountsTypeName = "";
        /// <summary>
        /// Translated captions filled in Init, indexed in the order the enum names are assigned
        /// there; CellFormatting reads AccountTypes to show the Type column as text.
        /// </summary>
        string[] AccountTypes = new string[4];
        string[] AccountCategory = new string[3];
        string[] AccountWriteOffMethod = new string[4];
        string[] ItemType = new string[3];
        #endregion

        #region Входящие параметры Формы
        /// <summary>
        /// Report settings (date, currencies, equivalents and more); RefreshGrid copies it back
        /// from oucdpcc1.MyDPCCstruct before each reload, and it is passed by ref to InitOUCDPCC.
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        private bool ShowTreeStructure = true;
        #endregion

        #region Конструктор и деструктор - Constructor and destructor
        /// <summary>
        /// Short form: type name, filter, sort and preselected IDs stay empty and ShowChooseButton
        /// false, so in MDI-child mode Init takes the type name and the period from saved settings
        /// instead.
        /// </summary>
        public FormDifferentChartOfAccountsTurnover(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            // Picks the connection matching the database edition; the other connection field is
            // left unset.
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            // Must run before Init, because Init moves, resizes and configures the
            // designer-created controls.
            InitializeComponent();
            this.ShowInTaskbar = false;
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // A failure in Init is logged through ErrorAdd instead of thrown, so the form is still
            // created but may hold an empty or partly set up grid.
            try
            {
                this.Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Long form for selection dialogs: the caller supplies the report settings, type name,
        /// preselected IDs, filter XML and sort, plus whether the tree and the Choose button are
        /// shown.
        /// </summary>
        public FormDifferentChartOfAccountsTurnover(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface
            , DPCCstruct pDPCC, string pDifferentChartOfAccountsTypeName, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowTreeStructure = true, bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.MyDPCCstruct = pDPCC;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowTreeStructure = pShowTreeStructure;
            this.ShowChooseButton = pShowChooseButton;
            this.DifferentChartOfAccountsTypeName = pDifferentChartOfAccountsTypeName;
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            this.ShowInTaskbar = false;
            // No owner has been assigned while the constructor runs, so this check finds null and
            // the form is shown in the taskbar.
            if (this.Owner == null)
            { this.ShowInTaskbar = true; }
            else
            { this.ShowInTaskbar = false; }
            try
            {
                this.Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Runs the whole setup in order: layout and saved settings, type ID lookup, currency
        /// normalisation, DPCC control initialisation, filter and sort selection, data load and
        /// binding, translation, caption arrays and column visibility.
        /// </summary>
        private void Init()
        {
            #region Загрузка настроек из UI

            // MDI-child mode hides both buttons and gives their height to the grid, then restores
            // type name and report settings from the keys "<form name>/<database name>".
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                this.buttonOK.Visible = false; this.buttonClose.Visible = false;
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + this.buttonOK.Height;
                this.DifferentChartOfAccountsTypeName = (string)MyVELVETRO_Tools.GetSetting("DifferentChartOfAccountsTypeName", this.Name + "/" + this.DBName, "", MyDORVOTRO_Interface);
                string S = (string)MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, "", MyDORVOTRO_Interface);
                // The saved XML is parsed into the control first and then copied out, so the
                // struct and the control start with the same values.
                this.oucdpcc1.SetXML_ToDPCCstruct(S);
                this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;


                #region При наличии глоабального периода применяем его
                // The setting defaults to "true", so the global period is applied unless it was
                // turned off; only its Date replaces the saved one, the rest of the saved settings
                // stay.
                bool My_Bool_ = MyDORVOTRO_Tools.GetBooleanValue((string)this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + this.DBName, "true", this.MyDORVOTRO_Interface));
                if (My_Bool_)
                {
                    string GlobalPeriodXMLstruct = (string)this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + this.DBName, "", this.MyDORVOTRO_Interface);
                    this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriodXMLstruct);
                    this.MyDPCCstruct.Date = this.TMP_DPCC.Date;
                };
                #endregion
            }
            else
            {
                // Application-wide wait cursor, with DoEvents so it is shown before the slow load
                // begins.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // Toolstrips are laid side by side: with the designer sizes toolStripAction sits
                // at X=3 and is 156 wide, so toolStripTools goes to X=159 and
                // toolStripMiscellaneous follows it.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // Stacks the DPCC control under the toolbar row and the grid under that control,
                // replacing the designer positions.
                this.oucdpcc1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                this.dataTreeGridView1.Location = new Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false; this.buttonClose.Visible = false;
                    // With the designer sizes the DPCC control is at Y=25 and 56 high and buttonOK
                    // is at Y=464, 24 high: without buttons the grid gets 464-25-56+24-2 = 405
                    // pixels and takes over the button row; with buttons the else branch gives 381
                    // and leaves a 2-pixel gap above them.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + this.buttonOK.Height - 2;
                }
                else { this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height - 2; }
            }
            #endregion
            // Looks up the type ID by name with an N'' literal; single quotes are doubled so a
            // name such as A'B becomes A''B inside the query.
            OA_DifferentChartOfAccountsTypeID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_DifferentChartOfAccountsTypeID", "OA_DifferentChartOfAccountsType", "Name=N'" + DifferentChartOfAccountsTypeName.Trim().Replace("'", "''") + "'"
                    , this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
            this.oucComboButtonType.textBox1.Text = DifferentChartOfAccountsTypeName;

            // Year 1 means the date is still the DateTime default, so it is replaced by 1 January
            // of the following year, 00:00.
            if (this.MyDPCCstruct.Date.Year == 1) { this.MyDPCCstruct.Date = new DateTime(DateTime.Now.Year + 1, 1, 1, 0, 0, 0); }
            // An empty currency list becomes "0"; HideColumns treats "0" and "-1" as special cases
            // and any other value as a list of specific currencies.
            if (MyDORVOTRO_Tools.GetStringValue(this.MyDPCCstruct.CurrenciesIDs) == "")
            {
                this.MyDPCCstruct.CurrenciesIDs = "0";
            };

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
            // Comma-separated column names handed to the grid; they must match the data table's
            // column names exactly, as HideColumns and CellFormatting match columns by the same
            // strings.
            this.dataTreeGridView1.FieldsManagedFromDPCC = "Start stock balance,Turnover stock debit,Turnover stock credit,Stock balance,Unit" +
                                                    ",Start debit balance,Start credit balance,Turnover debit,Turnover credit,Debit balance,Credit balance" +
                                                    ",Start debit equivalent,Start credit equivalent,Turnover debit equivalent,Turnover credit equivalent,Debit equivalent" +
                                                    ",Credit equivalent,Start debit equivalent2,Start credit equivalent2,Turnover debit equivalent2,Turnover credit equivalent2" +
                                                    ",Debit equivalent2,Credit equivalent2";
            // Single-currency licence: every equivalent column is hidden, the currency is forced
            // to the register currency and equivalents are switched off.
            if (this.ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                this.dataTreeGridView1.FieldsNotVisible = "Start debit equivalent,Start credit equivalent,Turnover debit equivalent,Turnover credit equivalent,Debit equivalent,Credit equivalent" +
                                                          ",Start debit equivalent2,Start credit equivalent2,Turnover debit equivalent2,Turnover credit equivalent2,Debit equivalent2,Credit equivalent2";
                if (this.MyDPCCstruct.CurrenciesIDs != this.ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    this.MyDPCCstruct.CurrenciesIDs = this.ActiveDatabase.RegisterCurrenciesID.ToString();
                    this.MyDPCCstruct.ShowEquivalent = false; this.MyDPCCstruct.ShowEquivalent = false;
                };
            }; //Если режим не Мультивалюта

            // Multi-currency licence: only the second equivalent set is hidden, and a "-1"
            // selection is turned into "0".
            if (this.ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                this.dataTreeGridView1.FieldsNotVisible = "Start debit equivalent2,Start credit equivalent2,Turnover debit equivalent2,Turnover credit equivalent2,Debit equivalent2,Credit equivalent2";
                if (this.MyDPCCstruct.CurrenciesIDs == "-1") { this.MyDPCCstruct.CurrenciesIDs = "0"; };
            }; //Если режим не MCA

            // The struct flags are set and pushed into the control before SetStructToRichText
            // renders its description text.
            INIT_MyDPCCstruct();
            this.oucdpcc1.SetStructToRichText();



            // MDI-child mode reads filter and sort from saved settings; other modes use the
            // caller's filter and fall back to the sort saved under "<form
            // name>/Selection<database name>" (no separator before the database name) only when
            // the caller passed none.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.FilterXML = (string)this.MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface);
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML); };
                this.SORT_String = (string)this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface);
            }
            else
            {
                this.FilterXML = Filter;
                this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                if (this.SORT_String == "")
                {
                    this.SORT_String = (string)this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyDORVOTRO_Interface);
                }
            }

            //Билдим таблицу данных
            if (!this.MyDifferentChartOfAccountsTurnover.ListFillData(this.ActiveDatabase, ref this.DataTable, MyDPCCstruct, 0,
              this.Filter, CorrectSORT_String(), false, 0, this.OA_DifferentChartOfAccountsTypeID))
            { MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName); };

            // The loaded table is bound together with the filter XML, sort string, toolstrips and
            // Tools menu item.
            this.dataTreeGridView1.ShowTreeStructure = this.ShowTreeStructure;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridView1.SetDataSourse(this.DataTable, ActiveDatabase, null, MyDifferentChartOfAccountsTurnover.ViewName, this.Name, this.MyDORVOTRO_Interface, FilterXML, SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);
            // Translation sets LocRM, which the TranslateString calls below need, so it has to
            // come before the caption arrays are filled.
            this.TranslateMDIForm();

            //Описание возможных значений
            this.AccountTypes[0] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountTypeENUM.Active.ToString(), this.LocRM, "", "");
            this.AccountTypes[1] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountTypeENUM.Passive.ToString(), this.LocRM, "", "");

            this.AccountCategory[0] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.Financial.ToString(), this.LocRM, "", "");
            this.AccountCategory[1] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.Item.ToString(), this.LocRM, "", "");
            this.AccountCategory[2] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.DebitorCreditor.ToString(), this.LocRM, "", "");

            this.AccountWriteOffMethod[0] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.None.ToString(), this.LocRM, "", "");
            this.AccountWriteOffMethod[1] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.FIFO.ToString(), this.LocRM, "", "");
            this.AccountWriteOffMethod[2] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.LIFO.ToString(), this.LocRM, "", "");
            this.AccountWriteOffMethod[3] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.Avarage.ToString(), this.LocRM, "", "");

            this.ItemType[0] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.Commodity.ToString(), this.LocRM, "", "");
            this.ItemType[1] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.FixedAsset.ToString(), this.LocRM, "", "");
            this.ItemType[2] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.Service.ToString(), this.LocRM, "", "");


            // Runs after binding, when the grid's columns exist; RealHideColumns skips any column
            // that is not there.
            HideColumns();

            // Clears whichever wait cursor was set at the start of Init for this mode.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { Cursor.Current = Cursors.Default; } else { Application.UseWaitCursor = false; }
            MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Prepends [Level] when the grid has a tree column and the sort does not mention LEVEL in
        /// any case: "[Name] DESC" becomes "[Level],[Name] DESC" and an empty sort becomes
        /// "[Level]". The field itself is rewritten, so repeated calls do not add it twice.
        /// </summary>
        private string CorrectSORT_String()
        {
            if (this.dataTreeGridView1.ExistsTreeColumn && this.SORT_String.ToUpper().IndexOf("[LEVEL]") == -1 && this.SORT_String.ToUpper().IndexOf("LEVEL") == -1)
            {
                SORT_String = "[Level]" + (SORT_String.Trim() != "" ? "," + this.SORT_String : "");
            }
            return this.SORT_String;
        }


        /// <summary>
        /// Chooses which tabs and checkboxes the DPCC control offers (stock, unit and averaging
        /// options off), then initialises the control with the struct passed by ref and displays
        /// its description.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            this.MyDPCCstruct.ShowDiapazonTab = true;
            this.MyDPCCstruct.ShowCurrencyTab = true;
            this.MyDPCCstruct.ShowCostCentreTab = true;
            this.MyDPCCstruct.ShowCostUnitTab = true;

            this.MyDPCCstruct.ShowDiapazon = true;
            this.MyDPCCstruct.ShowConsolidateCurrencies = true;
            this.MyDPCCstruct.ChooseOneCurrency = true;

            this.MyDPCCstruct.ShowZeroResultsCheckBox = true;
            this.MyDPCCstruct.ShowStockValuesCheckBox = false;
            this.MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = true;
            this.MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            this.MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox = true;
            this.MyDPCCstruct.ShowEquivalentCheckBox2 = true;
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct); //Инициализуем и выводим на экран описание    
        }

        /// <summary>
        /// Reload path behind the grid's refresh and filter events: copies the control's current
        /// settings into MyDPCCstruct, lets ListRefresh build a new DataTable by ref, shows any
        /// errors and reapplies column visibility. It does not bind the table; the callers return
        /// it through their event arguments.
        /// </summary>
        private void RefreshGrid()
        {

            this.DataTable = null;
            // Forced garbage collection runs only when the database setting is the string "1".
            if (this.ActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); };
            this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;
            this.MyDifferentChartOfAccountsTurnover.ListRefresh(ref this.DataTable, this.Filter, CorrectSORT_String(), this.MyDPCCstruct, false, OA_DifferentChartOfAccountsTypeID);
            MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            HideColumns();
        }

        /// <summary>
        /// Sets a column's Visible flag (true or false, despite the name) only if the column
        /// exists, so absent columns are skipped without error.
        /// </summary>
        private void RealHideColumns(string ColName, bool IsVisible)
        {
            if (this.MyVELVETRO_Tools.IsColumnExists(this.dataTreeGridView1.treeGridView1, ColName))
            {
                this.dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
            };
        }
        /// <summary>
        /// Column visibility follows CurrenciesIDs: a specific currency shows the base amounts and
        /// the equivalent sets per the ShowEquivalent flags; "0" shows only the first equivalent
        /// set; "-1" shows only the second equivalent set. Failures are logged, not thrown.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                // Any value other than "-1" and "0", for example "3", is taken as specific
                // currencies and lands here.
                if (this.MyDPCCstruct.CurrenciesIDs != "-1" && this.MyDPCCstruct.CurrenciesIDs != "0")
                {
                    RealHideColumns("Start debit balance", true);
                    RealHideColumns("Start credit balance", true);
                    RealHideColumns("Turnover debit", true);
                    RealHideColumns("Turnover credit", true);
                    RealHideColumns("Difference of turnover", true);
                    RealHideColumns("Debit balance", true);
                    RealHideColumns("Credit balance", true);

                    RealHideColumns("Start debit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Start credit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Turnover debit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Turnover credit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Difference of turnover equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Debit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent", this.MyDPCCstruct.ShowEquivalent);

                    RealHideColumns("Start debit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Start credit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Turnover debit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Turnover credit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Difference of turnover equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Debit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                }
                else
                    if (this.MyDPCCstruct.CurrenciesIDs == "0")
                    {
                        RealHideColumns("Start debit balance", false);
                        RealHideColumns("Start credit balance", false);
                        RealHideColumns("Turnover debit", false);
                        RealHideColumns("Turnover credit", false);
                        RealHideColumns("Difference of turnover", false);
                        RealHideColumns("Debit balance", false);
                        RealHideColumns("Credit balance", false);

                        RealHideColumns("Start debit equivalent", true);
                        RealHideColumns("Start credit equivalent", true);
                        RealHideColumns("Turnover debit equivalent", true);
                        RealHideColumns("Turnover credit equivalent", true);
                        RealHideColumns("Difference of turnover equivalent", true);
                        RealHideColumns("Debit equivalent", true);
                        RealHideColumns("Credit equivalent", true);

                        RealHideColumns("Start debit equivalent2", false);
                        RealHideColumns("Start credit equivalent2", false);
                        RealHideColumns("Turnover debit equivalent2", false);
                        RealHideColumns("Turnover credit equivalent2", false);
                        RealHideColumns("Difference of turnover equivalent2", false);
                        RealHideColumns("Debit equivalent2", false);
                        RealHideColumns("Credit equivalent2", false);
                    }
                    else if (this.MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        RealHideColumns("Start debit balance", false);
                        RealHideColumns("Start credit balance", false);
                        RealHideColumns("Turnover debit", false);
                        RealHideColumns("Turnover credit", false);
                        RealHideColumns("Difference of turnover", false);
                        RealHideColumns("Debit balance", false);
                        RealHideColumns("Credit balance", false);

                        RealHideColumns("Start debit equivalent", false);
                        RealHideColumns("Start credit equivalent", false);
                        RealHideColumns("Turnover debit equivalent", false);
                        RealHideColumns("Turnover credit equivalent", false);
                        RealHideColumns("Difference of turnover equivalent", false);
                        RealHideColumns("Debit equivalent", false);
                        RealHideColumns("Credit equivalent", false);

                        RealHideColumns("Start debit equivalent2", true);
                        RealHideColumns("Start credit equivalent2", true);
                        RealHideColumns("Turnover debit equivalent2", true);
                        RealHideColumns("Turnover credit equivalent2", true);
                        RealHideColumns("Difference of turnover equivalent2", true);
                        RealHideColumns("Debit equivalent2", true);
                        RealHideColumns("Credit equivalent2", true);
                    }
            }
            catch (Exception ex)
            {
            this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }


        /// <summary>
        /// Interface member: rebuilds LocRM from the form translation and then adjusts the grid's
        /// equivalent columns for the register currencies and the current settings.
        /// </summary>
        public void TranslateMDIForm()
        {
            this.LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, this.MyDORVOTRO_Interface);
            this.MyVELVETRO_Tools.ChangeEquivalentColumns(this.dataTreeGridView1.treeGridView1, this.MyDORVOTRO_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }

        /// <summary>
        /// Interface member: always reapplies the global period date, without the SetGlobalPeriod
        /// check that Init makes, then reinitialises and redraws the DPCC control and asks the grid
        /// to refresh.
        /// </summary>
        public void RefreshGridMDIForm()
        {

            string GlobalPeriodXMLstruct = (string)this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + this.DBName, "", this.MyDORVOTRO_Interface);
            this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriodXMLstruct);
            this.MyDPCCstruct.Date = this.TMP_DPCC.Date;
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct);
            this.oucdpcc1.SetStructToRichText();
            this.dataTreeGridView1.RefreshGrid();
        }
        #endregion

        #region Обработка событий формы - Form event operation
        /// <summary>
        /// After restoring saved form options and showing errors, focuses the grid and marks the
        /// rows whose IDFieldName value appears in SelectedIDs.
        /// </summary>
        private void DifferentChartOfAccountsTurnover_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);
            if (this.ActiveDatabase.ErrorsCount() > 0) { MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName); }
            this.dataTreeGridView1.treeGridView1.Select();
            this.MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, MyDifferentChartOfAccountsTurnover.IDFieldName);
        }

        /// <summary>
        /// MDI-child mode stores filter XML, sort and type name under "&lt;form
        /// name&gt;/&lt;database name&gt;"; other modes store only the sort, under the Selection
        /// key that Init reads back. Report settings are not stored here but on each change in
        /// oucdpcc1_OUCCDPCCChanged.
        /// </summary>
        private void DifferentChartOfAccountsTurnover_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, this.FilterXML, this.MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("DifferentChartOfAccountsTypeName", this.Name + "/" + this.DBName, this.DifferentChartOfAccountsTypeName, this.MyDORVOTRO_Interface);
            }
            else { MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface); }
            this.dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Takes the filter XML built by the grid, turns it into WHERE text, reloads and hands the
        /// new table back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.FilterXML = e.FilterXML; this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
            RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // HideColumns runs afterwards so that the currency-driven visibility is applied again
            // over the chosen style.
            this.dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reload is left to the grid; the form's data reaches it through the BeforeRefreshGrid
            // handler.
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            // Same as the Style menu item: visibility is reapplied after the style dialog.
            this.dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();

        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Only stores the new sort; it takes effect on the next load and is saved on close.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            this.SORT_String = e.SortResult;
        }

        /// <summary>
        /// Ignored in MDI-child mode; otherwise Escape closes and Enter chooses (only when the
        /// Choose button is enabled), both only when DetectFocusOnFormControll returns true.
        /// KeyPreview in the designer lets the form see keys before the focused control.
        /// </summary>
        private void DifferentChartOfAccountsTurnover_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { Close(); };
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { buttonOK_Click(null, null); };
        }

        /// <summary>
        /// Supplies fresh data when the grid refreshes: reloads through RefreshGrid, returns the
        /// new table and gives focus back to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
            this.dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows' IDFieldName values, for example rows holding
        /// IDs 14 and 30 give "14,30". With no selection the grid shows its alarm and the form
        /// stays open with SelectedIDs empty; otherwise DialogResult is set to OK before closing so
        /// ShowDialog returns OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SelectedIDs = "";
            int[] rowsIndexses = this.dataTreeGridView1.GetSelectedRowIndexes();
            if (rowsIndexses != null && rowsIndexses.Length > 0)
            {
                for (int i = 0; i < rowsIndexses.Length; i++)
                {
                    if (this.SelectedIDs != "") { this.SelectedIDs += ","; };
                    this.SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[rowsIndexses[i]][MyDifferentChartOfAccountsTurnover.IDFieldName];
                }
            }
            if (rowsIndexses == null || rowsIndexses.Length == 0)
            { this.dataTreeGridView1.AlarmIsReaqired(); return; };
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        private void drillDownToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancels the grid's own statistics and copies row 0 of the business object's Statistics
        /// table, column by column by name, into the grid's statistics row; both tables need a
        /// first row with matching column names.
        /// </summary>
        private void dataTreeGridView1_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {
            e.Cancel = true;
            for (int i = 0; i < this.MyDifferentChartOfAccountsTurnover.Statistics.Columns.Count; i++)
            {
                e.Statistics.Rows[0][this.MyDifferentChartOfAccountsTurnover.Statistics.Columns[i].ColumnName] = this.MyDifferentChartOfAccountsTurnover.Statistics.Rows[0][i];
            }
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a new style is saved at once, and column visibility is reapplied after it.
            if (e.IsStyleNew) { this.dataTreeGridView1.SaveGridStyle(); HideColumns(); };
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // Uses the DPCC control's description text as the printed header, so the print shows
            // the period and currency it was built for.
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text;
        }
        #endregion

        #region Формирование параметров вывода, печать, фильтр, сортировкa, формы, поиск - Other procedure
        /// <summary>
        /// Shared by the Form options menu item and toolbar button.
        /// </summary>
        private void ShowFormOptions()
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {

            // Reads the settings straight from the control, which can be newer than MyDPCCstruct
            // until the next RefreshGrid.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }


        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        } //Нажатие дополнительной кнопки в системном меню

        /// <summary>
        /// A return value of "-1" asks for a full refresh, which is marshalled to the UI thread
        /// through Invoke when the call comes from another thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    this.dataTreeGridView1.Invoke((MethodInvoker)(() => this.dataTreeGridView1.RefreshGrid()));
                }
                return;
            }

            // Otherwise the value is a comma-separated ID list: those Turnover records are loaded
            // into a temporary table with the filter "<IDFieldName> IN (12,15)" for a value
            // "12,15". The handler stops if the load reported errors.
            Turnover ForSyncronization = new Turnover();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0,
                ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", "");

            if (this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName)) { return; }

            // Each returned ID is merged from the temporary table into the grid's source table on
            // the UI thread through Invoke, and the grid is then repainted.
            String[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) { return; }
            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke((MethodInvoker)(() =>
                {
                    System.Data.DataTable SourceTable = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        this.MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceTable,
                            ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    this.dataTreeGridView1.Refresh();

                }));
            }

        } //Кнопке синхронизации вернула значение
        #endregion

        /// <summary>
        /// In MDI-child mode the new settings are saved as XML at once, then the grid reloads and
        /// visibility is reapplied for the new currency selection.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), this.MyDORVOTRO_Interface);
            }
            this.dataTreeGridView1.RefreshGrid();
            HideColumns();
        }



        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Formatting is keyed on the grid column name while data is read from the source table
        /// row; any exception leaves the cell with its default formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Grid row indexes differ from table indexes when the tree reorders rows, so the
                // grid maps the row before the table is read.
                int rowIndex = this.dataTreeGridView1.GetTableIndex(e.RowIndex);
                System.Data.DataRow row = this.dataTreeGridView1.SourceDataTable.Rows[rowIndex];


                switch (this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    // Rows whose Nonbalance field reads "True" get a light grey Account cell.
                    case ("Account"):
                        if (row["Nonbalance"].ToString() == "True")
                        { e.CellStyle.BackColor = System.Drawing.Color.FromArgb(230, 230, 230); };
                        break;
                    case ("Type"):
                        // The stored number is replaced by its translated caption: "0" shows
                        // AccountTypes[0] and "1" shows AccountTypes[1]; other values keep the raw
                        // number.
                        int tmpA = int.Parse(row["Type"].ToString());
                        if (tmpA < 0 || tmpA > 1) { break; }
                        e.Value = AccountTypes[tmpA];
                        break;
                    // Debit-side columns turn red when the account's Type text equals the Passive
                    // enum value as a number and the amount is non-zero.
                    case ("Start debit balance"):
                    case ("Debit balance"):
                    case ("Start debit equivalent"):
                    case ("Debit equivalent"):
                    case ("Start debit equivalent2"):
                    case ("Debit equivalent2"):
                        // Пассивный счет Дебет  - окрашиваем ненулевое дебетовое сальдо
                        if (row["Type"].ToString() == ((Byte)AccountTypeENUM.Passive).ToString() && double.Parse(e.Value.ToString())!=0)
                        { e.CellStyle.ForeColor = System.Drawing.Color.Red; e.CellStyle.SelectionForeColor = System.Drawing.Color.Red; }; //Ячейку  выделяем красным
                        break;
                    // Credit-side columns turn red when the account type is Active and the amount
                    // is non-zero.
                    case ("Start credit balance"):
                    case ("Credit balance"):
                    case ("Start credit equivalent"):
                    case ("Credit equivalent"):
                    case ("Start credit equivalent2"):
                    case ("Credit equivalent2"):

                        // Активный счет Кредит  - окрашиваем ненулевое кредитовое сальдо
                        if (row["Type"].ToString() == ((Byte)AccountTypeENUM.Active).ToString() && double.Parse(e.Value.ToString()) != 0)
                        { e.CellStyle.ForeColor = System.Drawing.Color.Red; e.CellStyle.SelectionForeColor = System.Drawing.Color.Red; }; //Ячейку  выделяем красным
                        break;
                };

                
            }
            catch { }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // The main part of the drill-down split button opens its drop-down list.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // The progress bar is started with the number of rows to delete only when the grid
            // signals the start; Progress(-1) is then called on every event.
            if (e.IsProgressStart)
            { this.MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length); };
            this.MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {

            // Closes the progress started in BeforeStartDelete.
            this.MyDORVOTRO_Interface.ProgressFinish();

        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }


        /// <summary>
        /// Reads OA_DebitorCreditorID and OA_ItemsID from the current row and opens the binary
        /// documents dialog for them; nothing happens with no current row or when both IDs are 0.
        /// </summary>
        private void ShowAttach()
        {
            if (dataTreeGridView1.CurrentRowIndex == -1)
            { return; };
            Int32 TurnoverID = MyDORVOTRO_Tools.GetIntValue((this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_DebitorCreditorID"]).ToString());
            Int32 DisturbanceTurnoverID = MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_ItemsID"].ToString());
            if (TurnoverID == 0 && DisturbanceTurnoverID == 0)
            { return; };

            FormBinaryDocuments form = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface
                , 0, DisturbanceTurnoverID, TurnoverID, true);
            form.ShowDialog();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Runs after FormClosing, so the helpers used there to save settings are disposed only
        /// now; the tables are dropped and collection is forced only when the database setting is
        /// "1".
        /// </summary>
        private void FormDifferentChartOfAccountsTurnover_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.MyVELVETRO_Tools.Dispose();
            this.MyDORVOTRO_Tools.Dispose();
            this.MyDifferentChartOfAccountsTurnover.Dispose();
            this.MyDifferentChartOfAccountsType.Dispose();
            this.TMP_DPCC.Dispose();
            this.dataTreeGridView1.Dispose();

            this.DataTable = null;
            this.FieldDescription = null;
            this.ListForBrows = null;

            if (this.ActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); };
        }

        /// <summary>
        /// Handles three cases of the type combo: filling its drop-down list, the browse button,
        /// and Enter or Tab after typing a name.
        /// </summary>
        private void oucComboButtonType_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Lists up to ComboButtonListItemsCount types whose upper-cased name contains the
                // typed text, ordered by name; the text goes through CorrectForTSQLLike and the
                // pattern uses '╚' as its escape character.
                if (!this.MyDifferentChartOfAccountsType.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount
                    , "UPPER([Name]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonType.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0))
                { MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName); return; };
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each entry puts the type name in both columns of the combo list.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                };
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // Opens the type selector positioned on the current ID; on OK the chosen
                    // type's name and ID replace the current ones and the grid reloads.
                    FormDifferentChartOfAccountsType Form = new FormDifferentChartOfAccountsType(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface
                        , OA_DifferentChartOfAccountsTypeID.ToString());

                    if (Form.ShowDialog() == DialogResult.OK)
                    {
                        this.MyDifferentChartOfAccountsType.Get(Form.SelectedID, this.ActiveDatabase);
                        this.oucComboButtonType.textBox1.Text = this.MyDifferentChartOfAccountsType.Name;
                        DifferentChartOfAccountsTypeName = this.MyDifferentChartOfAccountsType.Name;
                        OA_DifferentChartOfAccountsTypeID = this.MyDifferentChartOfAccountsType.ID;
                        this.dataTreeGridView1.RefreshGrid();
                    };
                }
                else
                {
                    if (((Keys)e.PressedKey == Keys.Enter) || ((Keys)e.PressedKey == Keys.Tab))
                    {
                        // Looks the type up by the typed name; on a database error the ID becomes
                        // 0 and the text is cleared, with no reload.
                        this.MyDifferentChartOfAccountsType.Get(this.oucComboButtonType.textBox1.Text, this.ActiveDatabase);
                        if (this.ActiveDatabase.IsError()) { OA_DifferentChartOfAccountsTypeID = 0; this.oucComboButtonType.textBox1.Text = ""; return; }
                        this.oucComboButtonType.textBox1.Text = this.MyDifferentChartOfAccountsType.Name;
                        DifferentChartOfAccountsTypeName = this.MyDifferentChartOfAccountsType.Name;
                        OA_DifferentChartOfAccountsTypeID = this.MyDifferentChartOfAccountsType.ID;
                        this.dataTreeGridView1.RefreshGrid();
                    }
                }
            }
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Applies the same equivalent-column adjustment as the screen to the table being
            // exported.
            this.MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, this.MyDORVOTRO_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }
    }
}
