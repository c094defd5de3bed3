/*
 * Loads a balance list from the database into a DataTable through OA_BusinessObject.Balances,
 * shows it in the tree grid, and in selection mode returns the IDs of the rows the user picks. The
 * constructors take the database and its connection, build the controls, then call Init. Init lays
 * out the form for the show mode and reads the stored settings, filter and sort. It adjusts
 * MyDPCCstruct to the license, fills the table and binds it to the grid. Later the grid raises
 * BeforeRefreshGrid or AfterConstructFilter, and the handler calls RefreshGrid; RefreshGrid reads
 * the settings from oucdpcc1, queries again and hands DataTable back to the grid. Filter,
 * FilterXML, SORT_String, MyDPCCstruct and DataTable are shared by these steps. They are saved to
 * settings when the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace JaldaDor
{
    /// <summary>
    /// Инвентаризационная ведомость
    /// </summary>
    public partial class FormBalances : System.Windows.Forms.Form, VELVETRO.TranslateMDI, VELVETRO.RefreshGridMDIForm
    {
        #region Events
        /// <summary>
        /// Handlers receive this form as sender; within this class the event is raised through
        /// OnGetBalancesAccountsID.
        /// </summary>
        public event GetBalancesAccountsIDEventHandler GetBalancesAccountsID;
        protected virtual void OnGetBalancesAccountsID(GetBalancesAccountsIDEventArgs e)
        {
            // The null check skips the call when no handler is attached, which would otherwise
            // throw.
            if (GetBalancesAccountsID != null)
                GetBalancesAccountsID(this, e);
        }
        #endregion

        /// <summary>
        /// Taken from ActiveDatabase.DatabaseName and added to every settings key, so each database
        /// keeps its own filter, sort and period settings.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Passed as the last argument of SetDataSourse when the table is bound to the grid.
        /// </summary>
        private string TaskMenuGUID = "95FB5606-B385-414D-8303-946291C7CE50";
        /// <summary>
        /// The filter in the XML form that the grid builds and that is saved on close; Filter is
        /// the WHERE text derived from it by GetWHERE_From_FilterXML.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort clause passed to the queries and saved on close; CorrectSORT_String may prepend
        /// [Level] to it in place.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text used by ListFillData and ListRefresh. In selection mode the constructor
        /// stores the caller's filter here first, and Init then moves it into FilterXML and
        /// replaces it with the derived WHERE text.
        /// </summary>
        private string Filter = "";
        private OA_BusinessObject.DataBase ActiveDatabase;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Supplies the queries (ListFillData, ListRefresh), the view name, the ID column name used
        /// for selection and the Statistics table shown under the grid.
        /// </summary>
        private OA_BusinessObject.Balances MyBalances = new OA_BusinessObject.Balances();
        /// <summary>
        /// Scratch object used only to parse the global period XML and read its Date.
        /// </summary>
        private OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();
        /// <summary>
        /// Set by TranslateMDIForm; Init calls that method before it translates the enum labels,
        /// because the labels are looked up through this manager.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Chooses which connection field the constructors fill; the other one stays null.
        /// </summary>
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Public result table; RefreshGrid sets it to null and ListRefresh fills it again, so a
        /// stored reference to an older table is not updated.
        /// </summary>
        public System.Data.DataTable DataTable = new System.Data.DataTable();
        private System.Data.DataTable FieldDescription = new System.Data.DataTable();
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Comma-separated IDs. As input it marks rows to preselect in Balances_Load; after Choose
        /// it holds the IDs of the picked rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Each label array is indexed by the integer code stored in its column (Type, Category,
        /// WriteOff method, Item type); CellFormatting shows the translated label in place of the
        /// code. Init fills only slots 0 and 1 of this array, and CellFormatting reads only codes 0
        /// and 1.
        /// </summary>
        private string[] AccountTypes = new string[4];
        private string[] AccountCategory = new string[3];
        private string[] AccountWriteOffMethod = new string[4];
        private string[] ItemType = new string[3];
        private bool ShowTreeStructure = true; //на показать древовидную структуру в таблице
        /// <summary>
        /// The first constructor does not set this, so it stays false there: outside MDI mode the
        /// Choose and Close buttons are hidden and Enter does not choose.
        /// </summary>
        private bool ShowChooseButton; //показать кнопку выбрать
        /// <summary>
        /// Holds the date, currencies and display flags that drive the query and the column
        /// visibility; it is taken again from oucdpcc1.MyDPCCstruct in Init and in RefreshGrid.
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Constructor used without a preset selection; filter, sort and SelectedIDs start empty,
        /// and Init gets the DPCC settings from the saved settings in MDI mode.
        /// </summary>
        public FormBalances(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = ActiveDatabase.DatabaseName;

            // Only the connection matching the database edition is kept.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            // Must run before Init, which moves, resizes and hides the controls created here.
            InitializeComponent();

            this.ShowInTaskbar = false;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Any exception from Init is written to the database error list, so the form is still
            // created and the errors are shown later.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }

        /// <summary>
        /// Constructor for selection use: the caller passes the DPCC settings, IDs to preselect, a
        /// filter (read as filter XML by Init), a sort and the tree and Choose flags.
        /// </summary>
        public FormBalances(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, GalmeBex.DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowTreeStructure = true, bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;
            DBName = ActiveDatabase.DatabaseName;
            ShowTreeStructure = pShowTreeStructure;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            this.ShowInTaskbar = false;
            // A form with no owner gets its own taskbar button; an owned form does not.
            if (Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            // As in the other constructor, failures in Init are logged instead of thrown.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }

        /// <summary>
        /// инициализация
        /// </summary>
        private void Init()
        {
            // In MDI child mode the form has no Choose/Close buttons and takes its DPCC settings
            // from the settings store; in any other mode it shows its own toolstrips and keeps the
            // struct the caller passed.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // Reset to the default cursor at the end of Init.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // A zero minimum size lets the child window shrink inside the MDI parent below the
                // designer's 500x450.
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // The grid takes over the space the hidden buttons leave.
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + buttonOK.Height;

                // The XML saved under this form and database is parsed by oucdpcc1, and the struct
                // is then read back from the control, so the form and the control start from the
                // same values.
                string TMP_Str = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

                this.oucdpcc1.SetXML_ToDPCCstruct(TMP_Str);
                this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;

                // When SetGlobalPeriod is true (the default is "true"), the saved global period
                // date replaces the date from this form's own settings; the other settings are
                // kept.
                if (MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true)) == true)
                {
                    string Globaltr = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
                    this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(Globaltr);
                    this.MyDPCCstruct.Date = this.TMP_DPCC.Date;
                }
            }
            else
            {
                // Application.UseWaitCursor is switched off at the end of Init; DoEvents lets the
                // cursor change show before the slow load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                // The three strips are made visible with AutoSize off and placed left to right on
                // the top row. With the designer sizes, Action at X=3 and width 156 puts Tools at
                // X=159; Tools at width 276 puts Miscellaneous at X=435.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // oucdpcc1 goes directly below the strips and the grid directly below oucdpcc1;
                // with the designer heights 25 and 56 the grid starts at Y=81.
                this.oucdpcc1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + toolStripAction.Height);
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);

                /// скрываем кнопки выбрать и закрыть, и изменяем высоту таблицы
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without the buttons the grid reaches down over their row. With the designer
                    // values, 389-25-56+24-2 gives a height of 330, compared with 306 when the
                    // Choose button stays.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + buttonOK.Height - 2;
                }
                else this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height - 2;
            }
            // корректировка даты
            if (MyDPCCstruct.Date.Year == 1) MyDPCCstruct.Date = new System.DateTime(System.DateTime.Now.Year + 1, 1, 1, 0, 0, 0);
            // An empty currency list becomes "0", which HideColumns handles as its own case.
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "") MyDPCCstruct.CurrenciesIDs = "0";

            // Turns on each grid feature; the designer disabled the matching menu items and
            // buttons, and the grid takes them over through SetDataSourse.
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
            // Names the grid columns whose visibility is tied to the DPCC settings; the names must
            // match the view's column names exactly.
            this.dataTreeGridView1.FieldsManagedFromDPCC = "Stock balance,Unit,Debit balance,Credit balance,Debit equivalent,Credit equivalent,Debit equivalent2,Credit equivalent2,Unit cost,Unit cost by equivalent";
            // Under a single-currency license the equivalent columns are hidden. If the stored
            // currency is not the register currency, it is forced to that currency and
            // ShowEquivalent is switched off.
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                this.dataTreeGridView1.FieldsNotVisible = "Debit equivalent,Credit equivalent,Debit equivalent2,Credit equivalent2,Unit cost by equivalent,Unit cost by equivalent2";
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString()) /// если в настройка прошлая или по умолчанию
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }
            // Under a multi-currency license only the second-equivalent columns are hidden, and
            // the "-1" currency choice is mapped to "0".
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                this.dataTreeGridView1.FieldsNotVisible = "Debit equivalent2,Credit equivalent2,Unit cost by equivalent2";
                if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    MyDPCCstruct.CurrenciesIDs = "0";
                }
            }

            // Sets which tabs and check boxes the settings control shows, then hands the struct to
            // oucdpcc1; SetStructToRichText then shows the current settings as text.
            INIT_MyDPCCstruct();
            // определить состояние контролла с настройками
            this.oucdpcc1.SetStructToRichText();

            // узнать Filter и SORT_String
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode restores the filter and sort saved under this form and database by
                // Balances_FormClosing.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Outside MDI mode the caller's filter string is read as filter XML, and the WHERE
                // text is derived from it.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // With no sort from the caller, the sort saved under the "Selection" key is used.
                // That key has no slash before the database name, and FormClosing writes it with
                // the same spelling.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }

            //проверка ошибок
            if (!MyBalances.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, CorrectSORT_String(), false))
            {
                // Shows the errors recorded by a failed fill; the form still goes on to bind
                // whatever the table holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            this.dataTreeGridView1.ShowTreeStructure = this.ShowTreeStructure;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace; //указываем по умолчанию неймспейс для библиотеки перевода
            // Binds the table to the grid and gives it the toolstrips, the Tools menu, the filter
            // XML and the sort, so the grid can drive filter, sort and refresh and call back
            // through its events.
            this.dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyBalances.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Must come before the label arrays below, because it sets LocRM, which those
            // translations use.
            TranslateMDIForm();

            AccountTypes[0] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountTypeENUM.Active.ToString(), LocRM, "", "");
            AccountTypes[1] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountTypeENUM.Passive.ToString(), LocRM, "", "");
            AccountCategory[0] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.Financial.ToString(), LocRM, "", "");
            AccountCategory[1] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.Item.ToString(), LocRM, "", "");
            AccountCategory[2] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.DebitorCreditor.ToString(), LocRM, "", "");
            AccountWriteOffMethod[0] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.None.ToString(), LocRM, "", "");
            AccountWriteOffMethod[1] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.FIFO.ToString(), LocRM, "", "");
            AccountWriteOffMethod[2] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.LIFO.ToString(), LocRM, "", "");
            AccountWriteOffMethod[3] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.FIFO.ToString(), LocRM, "", "");
            ItemType[0] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.Commodity.ToString(), LocRM, "", "");
            ItemType[1] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.FixedAsset.ToString(), LocRM, "", "");
            ItemType[2] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.Service.ToString(), LocRM, "", "");

            // Runs after binding, since it works on the grid's columns.
            HideColumns();

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors recorded during loading, including those from the fill above.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// очищает сортировку от требуемых полей
        /// </summary>
        /// <returns></returns>
        private string CorrectSORT_String()
        {
            // When the grid has a tree column and the sort does not mention LEVEL (in any case,
            // anywhere in the text), [Level] is put first so parent and child rows keep their tree
            // order. For example, "Account DESC" becomes "[Level],Account DESC" and "" becomes
            // "[Level]". The field itself is changed, so the prefixed sort is also what gets saved
            // on close.
            if (this.dataTreeGridView1.ExistsTreeColumn && SORT_String.ToUpper().IndexOf("[LEVEL]") == -1 && SORT_String.ToUpper().IndexOf("LEVEL") == -1)
                SORT_String = "[Level]" + (SORT_String.Trim() != "" ? "," + SORT_String : "");
            return SORT_String;
        }

        /// <summary>
        /// задает настройки компоненту QuickSetFromContextMenu (даты и отчетные периоды)
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            // These flags pick which tabs and check boxes oucdpcc1 offers for this report; the
            // date, currency, cost centre and cost unit tabs are shown, and the period range is
            // not.
            this.MyDPCCstruct.ShowDiapazonTab = true;
            this.MyDPCCstruct.ShowCurrencyTab = true;
            this.MyDPCCstruct.ShowCostCentreTab = true;
            this.MyDPCCstruct.ShowCostUnitTab = true;
            this.MyDPCCstruct.ShowDiapazon = false;
            this.MyDPCCstruct.ShowDiapazonSplit = false;
            this.MyDPCCstruct.ShowDate = true;
            this.MyDPCCstruct.ShowConsolidateCurrencies = true;
            this.MyDPCCstruct.ChooseOneCurrency = true;
            this.MyDPCCstruct.ShowCrossRateCheckBox = true;
            this.MyDPCCstruct.ShowZeroResultsCheckBox = true;
            this.MyDPCCstruct.ShowStockValuesCheckBox = true;
            this.MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            this.MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            this.MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox = true;
            this.MyDPCCstruct.ShowEquivalentCheckBox2 = true;


            // The struct is passed by reference so the control can update the form's copy during
            // InitOUCDPCC.
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct);
        }

        /// <summary>
        /// Refills DataTable with the current filter, sort and the settings now held by oucdpcc1.
        /// BeforeRefreshGrid and AfterConstructFilter call it and then hand the new table to the
        /// grid.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is dropped first so a forced collection can reclaim it before the new
            // one is built.
            this.DataTable = null;
            if (this.ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); } // очищаем память который буфер истории

            // Reads the settings from the control, so changes the user made there since the last
            // query are included.
            this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;
            //заполняем DataTable            
            this.MyBalances.ListRefresh(ref DataTable, Filter, CorrectSORT_String(), MyDPCCstruct);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            // Visibility is set again because the settings that decide it may have changed.
            HideColumns();
        }

        private void RealHideColumns(string ColName, bool IsVisible)
        {
            // Missing columns are skipped, so the same column list works when the view lacks some
            // of them.
            if (MyVELVETRO_Tools.IsColumnExists(this.dataTreeGridView1.treeGridView1, ColName))
            {
                this.dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
            }
        }

        /// <summary>
        /// прячет опред колонки
        /// </summary>
        private void HideColumns()
        {
            // Chooses the visible amount columns by currency mode. Any currency value other than
            // "-1" and "0" shows the balance columns, with the equivalents as flagged. "0" shows
            // only the first equivalent, and "-1" shows only the second. The Unit cost columns are
            // all hidden first, and then at most one is shown again when ShowStockValues is true.
            // For example, currency "5" with ShowStockValues true shows Stock balance, Unit and
            // Unit cost.
            try
            {
                //запас
                RealHideColumns("Stock balance", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Unit", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Unit cost", false);
                RealHideColumns("Unit cost by equivalent", false);
                RealHideColumns("Unit cost by equivalent2", false);

                if (MyDPCCstruct.CurrenciesIDs != "-1" && MyDPCCstruct.CurrenciesIDs != "0")
                {
                    RealHideColumns("Debit balance", true);
                    RealHideColumns("Credit balance", true);
                    RealHideColumns("Debit equivalent", MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent", MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Debit equivalent2", MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2", MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Unit cost", MyDPCCstruct.ShowStockValues);
                }
                else if (MyDPCCstruct.CurrenciesIDs == "0")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit equivalent", true);
                    RealHideColumns("Credit equivalent", true);
                    RealHideColumns("Debit equivalent2", false);
                    RealHideColumns("Credit equivalent2", false);
                    RealHideColumns("Unit cost by equivalent", MyDPCCstruct.ShowStockValues);
                }
                else if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit equivalent", false);
                    RealHideColumns("Credit equivalent", false);
                    RealHideColumns("Debit equivalent2", true);
                    RealHideColumns("Credit equivalent2", true);
                    RealHideColumns("Unit cost by equivalent2", MyDPCCstruct.ShowStockValues);
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged, and the columns already changed keep their new
                // visibility.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }

        /// <summary>
        /// перевод формы
        /// </summary>
        public void TranslateMDIForm()
        {
            // Translates the form's texts and keeps the returned resource manager for the label
            // lookups in Init.
            this.LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            // Adjusts the equivalent column headers to the register currencies and the current
            // settings.
            MyVELVETRO_Tools.ChangeEquivalentColumns(this.dataTreeGridView1.treeGridView1, this.MyDORVOTRO_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }

        /// <summary>
        /// обновить грид вызывается из ядра по нажатию F5
        /// </summary>
        public void RefreshGridMDIForm()
        {
            // Called by the host on F5. It always takes the date from the saved global period,
            // without the SetGlobalPeriod check that Init makes. It then reloads oucdpcc1 and its
            // text before asking the grid to refresh, whose data comes from the BeforeRefreshGrid
            // handler.
            string TMP_Str = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(TMP_Str);
            MyDPCCstruct.Date = TMP_DPCC.Date;
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct);
            this.oucdpcc1.SetStructToRichText();
            this.dataTreeGridView1.RefreshGrid();
        }

        private void Balances_Load(object sender, EventArgs e)
        {
            // Restores the saved window options before the form is shown.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            this.dataTreeGridView1.treeGridView1.Select(); //перешли фокусом на грид!!! иначе F12 дает большие тормоза!!


            // Marks the rows whose ID column value is in SelectedIDs; an empty list selects
            // nothing.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, this.MyBalances.IDFieldName);
        }

        private void Balances_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MDI mode saves the filter and sort under the form and database; selection mode saves
            // only the sort, under the separate "Selection" key that Init reads.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) /// сохраняет настройки по умолчанию
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            // The grid style is saved here, before FormBalances_FormClosed disposes the grid.
            this.dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// закрытие формы
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// после установки фильтра
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            // Stores the grid's new filter XML and its WHERE text, queries again, and returns the
            // new table to the grid through the event arguments.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = this.DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// печать
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// показать форму поиска
        /// </summary>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// показать форму фильтра
        /// </summary>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// показать форму стиля
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            // Run again after the style dialog, because a style may change which columns are
            // visible.
            HideColumns();
        }
        /// <summary>
        /// показать форму экспорта
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// обновить 
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// печать
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// показать форму поиска
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// показать форму фильтра
        /// </summary>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// показать форму стиля
        /// </summary>
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            // Same reason as in the menu handler: the style can change column visibility.
            HideColumns();
        }

        /// <summary>
        /// показать форму экспорта
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// обновить
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// к чему переходить
        /// </summary>
        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            System.Drawing.Rectangle TMP_ButtonRect = this.toolStripButtonDrillDown.Bounds;

        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Drawing.Rectangle TMP_ButtonRect = this.drillDownToolStripMenuItem.Bounds;
        }

        /// <summary>
        /// показать форму сорт
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// показать форму сорт
        /// </summary>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// после сортировки
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            // Only stores the sort; it is applied, with [Level] added when needed, at the next
            // query and saved on close.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// обработка клавиатурных событий формы
        /// </summary>
        private void Balances_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so the form sees keys before the focused control; in
            // MDI child mode the form ignores them.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;  /// при поиске клавиши работать не будут

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) this.Close();
            // Enter acts as Choose only when the Choose button is enabled by ShowChooseButton and
            // the focus check passes.
            if (e.KeyCode == Keys.Return && this.ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) buttonOK_Click(null, null);
        }

        /// <summary>
        /// перед обновлением грида
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            // The grid asks for fresh data here; the table is returned through e.pDatatable and
            // focus goes back to the grid.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = this.DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows' ID column. For example, selected table rows 2
        /// and 5 with IDs 10 and 42 give "10,42". The indexes from GetSelectedRowIndexes are used
        /// directly as rows of SourceDataTable.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //выбрать            
            SelectedIDs = "";
            int[] SelectIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectIndexes != null && SelectIndexes.Length > 0)
            {
                for (int i = 0; i < SelectIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[SelectIndexes[i]][MyBalances.IDFieldName];
                }
            }
            if (SelectIndexes == null || SelectIndexes.Length == 0)
            {
                // With nothing selected the grid shows its warning and the form stays open;
                // SelectedIDs has already been cleared.
                this.dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // DialogResult OK tells the caller that SelectedIDs holds a choice.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        private void drillDownToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            System.Drawing.Rectangle TMP_ButtonRect = this.drillDownToolStripMenuItem.Bounds;
        }

        private void dataTreeGridView1_BeforeFillStatistics(object sender, VELVETRO.BeforeFillStatisticsArgs e)
        {
            // Cancels the grid's own totals and copies row 0 of MyBalances.Statistics into the
            // grid's statistics row by column name. Each source column name must exist in
            // e.Statistics, and both tables need a first row.
            e.Cancel = true;
            for (int i = 0; i < MyBalances.Statistics.Columns.Count; i++)
            {
                e.Statistics.Rows[0][MyBalances.Statistics.Columns[i].ColumnName] = MyBalances.Statistics.Rows[0][i];
            }
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            // Only a new style is saved at once; the column visibility is then applied again on
            // top of it.
            if (e.IsStyleNew)
            {
                this.dataTreeGridView1.SaveGridStyle();
                HideColumns();
            }
        }

        /// <summary>
        /// перед печатью определяет текст для печати
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            // The print header carries the settings text from oucdpcc1, so the printout shows
            // which settings produced the figures.
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text;
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// перед показом вызов из VELVETRO нажатие на кнопку DrillDown
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, VELVETRO.DrillDownButtonClickArgs e)
        {
            // Gives the drill-down the settings now in the control, not the struct stored at the
            // last query.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// перед показом вызов из VELVETRO нажатие на кнопку Miscelenious
        ///(проставить цену, заменить)
        /// </summary>
        private void dataTreeGridView1_MisceleniousButtonClick(object sender, VELVETRO.MisceleniousButtonClickArgs e)
        {
            // Same as for drill-down: the current settings from oucdpcc1 go with the request.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;

        }

        /// <summary>
        /// событие возвращает после заполнения записи полученные IDs
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" means the whole grid should reload; the reload goes through
            // Invoke when the call arrives off the UI thread, and the method returns in either
            // case.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                    this.dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        this.dataTreeGridView1.RefreshGrid();
                    });
                return;
            }
            OA_BusinessObject.Turnover ForSyncronization = new OA_BusinessObject.Turnover();
            DataTable TMPDataTable = new DataTable();
            // Keeps only the entries that parse as integers, after trimming. For example, "12,
            // x,7" becomes "12,7", which is then used as the list in an IN clause.
            string TMP_IDs = string.Join(",", e.ReturnValue.Split(',').Select(x => x.Trim()).Where(x => { int TMP_ID; return int.TryParse(x, out TMP_ID); }));
            // Reads only the returned records, as turnover rows, with the current settings from
            // oucdpcc1.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + TMP_IDs + ")", "", "");
            // Stops when ShowErrorMessage reports that errors were shown.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            // Each returned ID is synchronised from the freshly read rows into the grid's source
            // table. The grid is then repainted on the UI thread through Invoke, so the changes
            // show without a full query.
            if (this.dataTreeGridView1.InvokeRequired)
                this.dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    /// синхронизируем таблице изменения, внесенные в форме выбора сроков
                    DataTable TMP_SourceDataTable = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMP_SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);

                    this.dataTreeGridView1.Refresh();  /// перечитываем грид
                });
        }

        private void oucdpcc1_OUCCDPCCChanged(object sender, VELVETRO.OUCCDPCCEventArgs e)
        {
            // In MDI mode the new settings are saved at once, so they survive a crash as well as a
            // normal close.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) /// сохраняет настройки по умолчанию
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            }

            // The refresh gets its data through BeforeRefreshGrid, which reads the changed
            // settings from oucdpcc1.
            this.dataTreeGridView1.RefreshGrid();

            HideColumns();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Any parse failure, missing column or bad index inside this handler is swallowed, so
            // the cell keeps its default look instead of breaking painting.
            try
            {
                // Maps the grid row to its row in the source table, because the tree view order
                // can differ from the table order.
                int TMP_RowIndex = this.dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow TMP_Row = this.dataTreeGridView1.SourceDataTable.Rows[TMP_RowIndex];
                switch (this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    // Colours the account by its category: 0 black, 1 by item type (commodity,
                    // fixed asset, anything else as service), and 2 by person or organisation. The
                    // later checks override these: closed accounts turn gray, and a stored colour
                    // replaces the non-balance gray background. For example, a closed commodity
                    // account shows gray text.
                    case "Account":
                        switch (TMP_Row["Category"].ToString())
                        {
                            case "0":
                                e.CellStyle.ForeColor = System.Drawing.Color.Black;
                                e.CellStyle.SelectionForeColor = Color.White;
                                break;


                            case "1":
                                switch (TMP_Row["Item type"].ToString())
                                {
                                    case "0": //commodity
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                        break;
                                    case "1": //fixed assets
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                                        break;
                                    default: //service
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                                        break;
                                }
                                break;

                            case "2":
                                if (TMP_Row["Is person"].ToString() == "True")
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.PersonForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.PersonSelectionForeColor;
                                }
                                else
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.OrganzationForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.OrganzationSelectionForeColor;
                                }
                                break;
                        }

                        if (TMP_Row["Close"].ToString() == "True")
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Gray;
                        }

                        if (TMP_Row["Nonbalance"].ToString() == "True")
                        {
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
                        }

                        if (!System.DBNull.Value.Equals(TMP_Row["Account back color"]))
                        {
                            // The column holds a colour as an integer ARGB value; the selection
                            // background is set to match so the colour stays visible on selected
                            // rows.
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(int.Parse(TMP_Row["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }


                        break;

                    case "Type":
                        // Codes outside 0..1 keep the raw value as their display text.
                        int TMP_Int = int.Parse(TMP_Row["Type"].ToString());
                        if (TMP_Int >= 0 && TMP_Int <= 1) e.Value = AccountTypes[TMP_Int];
                        break;

                    case "Category":
                        int TMP_Int1 = int.Parse(TMP_Row["Category"].ToString());
                        if (TMP_Int1 >= 0 && TMP_Int1 <= 3) e.Value = AccountCategory[TMP_Int1];
                        break;

                    case "WriteOff method":
                        TMP_Int = int.Parse(TMP_Row["WriteOff method"].ToString());
                        if (TMP_Int >= 0 && TMP_Int <= 3) e.Value = AccountWriteOffMethod[TMP_Int];
                        break;

                    case "Item type":
                        TMP_Int = int.Parse(TMP_Row["Item type"].ToString());
                        if (TMP_Int >= 0 && TMP_Int <= 3) e.Value = ItemType[TMP_Int];
                        break;

                    // A debit amount is red when the account Type is "1" and the value is not
                    // zero. The credit columns below use Type "0" the same way. For example, Type
                    // "0" with a credit balance of 150 shows red.
                    case "Start debit balance":
                    case "Debit balance":
                    case "Start debit equivalent":
                    case "Debit equivalent":
                    case "Start debit equivalent2":
                    case "Debit equivalent2":
                        if (TMP_Row["Type"].ToString() == "1" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Red;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                        }
                        break;

                    case "Start credit balance":
                    case "Credit balance":
                    case "Start credit equivalent":
                    case "Credit equivalent":
                    case "Start credit equivalent2":
                    case "Credit equivalent2":
                        if (TMP_Row["Type"].ToString() == "0" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Red;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                        }
                        break;

                    case "Stock balance":
                    case "Start stock balance":
                        // Negative stock quantities are shown in red.
                        if (double.Parse(e.Value.ToString()) < 0)
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Red;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                        }
                        break;
                }
            }
            catch { }

        }

        /// <summary>
        /// к чему переходить
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the button part opens the same drop-down as the arrow.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// перед началом удаления
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // The progress bar is started with the number of rows only at the start of a delete
            // run; every call then advances it with Progress(-1).
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// перед удалением
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// после окончания удаления
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress started in BeforeStartDelete.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, VELVETRO.BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void ShowAttach()
        {
            // Needs a current row. The debtor/creditor and item IDs are read from the source
            // table, and GetIntValue turns their text into integers. When both are 0 the row has
            // nothing to attach to and no form opens. Otherwise the documents form is shown
            // modally for that item and object. The toolbar button, the menu item and the grid's
            // BeforeShowAttach event all come here.
            if (this.dataTreeGridView1.CurrentRowIndex == -1) return;

            int ObjectID = MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_DebitorCreditorID"].ToString());
            int ItemID = MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_ItemsID"].ToString());
            if (ObjectID == 0 && ItemID == 0) return;

            //открывать форму или сразу выделять и добавлять
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, 0, ItemID, ObjectID, true);
            MyFormBinaryDocuments.ShowDialog();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the marked rows through the grid; the toolbar button does the same.
            this.dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CopyMarkedRecords();
        }

        private void FormBalances_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing, so settings and grid style are already saved before the
            // helpers and the grid are disposed and the tables dropped.
            this.MyVELVETRO_Tools.Dispose();
            this.MyDORVOTRO_Tools.Dispose();
            this.MyBalances.Dispose();
            this.TMP_DPCC.Dispose();
            this.dataTreeGridView1.Dispose();
            this.DataTable = null;
            this.FieldDescription = null;
            // A forced collection runs only when the database option EnableLaunchGCC is "1", as in
            // RefreshGrid.
            if (this.ActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); }
        }

        private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CollapsAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ExpandAll();
        }

        private void toolStripSeparator2_Click(object sender, EventArgs e)
        {

        }

        private void dataTreeGridView1_BeforeExport(object sender, VELVETRO.BeforeExportArgs e)
        {
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            // Adjusts the equivalent columns of the export table in the same way TranslateMDIForm
            // does for the grid, so exported headers match the screen.
            MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, this.MyDORVOTRO_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }
    }
}
