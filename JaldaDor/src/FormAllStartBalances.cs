/*
 * Lists the opening balances of accounts, split by currency, cost centre and cost unit, in a tree
 * grid, and lets the user edit, insert, delete, import and pick them. The constructors store the
 * database and its connection, then call Init. Init restores saved settings, loads the data
 * through StartBalances.ListFillData, sets up oucdpcc1 and binds the grid. After that, the grid
 * drives everything through events: cell edits go to a StartBalances setter and then reload that
 * one record from ViewAllStartBalances, and refreshes and filters rebuild DataTable through
 * RefreshGrid. MyDCPWstruct holds the shared date and dimension selection. Before each write, the
 * Save* fields and DPCCstructTMP are refilled from the row being worked on.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Resources;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;

using System.Data.SqlServerCe;

using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormAllStartBalances : Form, TranslateMDI
    {
        /// <summary>
        /// Identifier passed as the last argument of SetDataSourse; the grid library decides what
        /// it is used for.
        /// </summary>
        private string TaskMenuGUID = "e22319d4-615d-454b-9868-b420d395c0e4";
        /// <summary>
        /// Part of every settings key, written as Name + "/" + DBName, so saved filters, sorts and
        /// selections are kept apart for each database.
        /// </summary>
        private string DBName = null;
        private DataBase ActiveDatabase = null;
        /// <summary>
        /// Only one of the two connections is assigned, chosen by isDBCompactEdition; the other
        /// stays null.
        /// </summary>
        private SqlConnection DBConnection = null;
        private SqlCeConnection DBCeConnection = null;
        /// <summary>
        /// Comma-separated import columns. They are given to the grid, to
        /// BackTranslateDatatableColumns and to the import result form. CheckImportDataTableColumns
        /// requires only the first five.
        /// </summary>
        private string ColumnNamesForImport = "OA_EntriesID,Account,Currency,Cost centre,Cost unit,Start debit balance,Start credit balance,Start quantity,Start stock available,Start debit equivalent,Start credit equivalent,Start debit equivalent2,Start credit equivalent2,Is rate fixed,Unit";

        /// <summary>
        /// FilterXML is the grid's filter description, while Filter is the WHERE text built from it
        /// by GetWHERE_From_FilterXML and passed to ListFillData and ListRefresh. The two must be
        /// updated together, as AfterConstructFilter does.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text received from the grid in AfterConstructSort, and saved in FormClosing under a
        /// key that depends on the show mode.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        /// <summary>
        /// Backing table bound to the grid; RefreshGrid replaces it with a freshly loaded one that
        /// is filled by reference.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Comma-separated values of the ID field. On load, the rows they name are preselected;
        /// after Choose, they hold the rows picked, for the caller to read once ShowDialog returns
        /// OK.
        /// </summary>
        public string SelectedIDs = "";
        public event GetAllStartBalancesAccountsIDEventHandler GetAllStartBalancesAccountsID;

        /// <summary>
        /// Resource manager returned by TranslateForm; it is later handed to
        /// MessageStartBalanceChanging when the start date changes.
        /// </summary>
        private ResourceManager LocRM = null;
        private bool isDBCompactEdition = false;

        DORVOTRO_Interface MyORIS_Interface = null;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private JaldaDorTools myClassJaldaDorTools = new JaldaDorTools();
        /// <summary>
        /// Shared business object behind the list load, the start date, every per-cell setter,
        /// delete, and the entry ID read in AfterInsert.
        /// </summary>
        private OA_BusinessObject.StartBalances MyStartBalances = new StartBalances();
        private OA_BusinessObject.Account MyAccount = new Account();
        private OA_BusinessObject.Currency MyCurrency = new Currency();
        private OA_BusinessObject.CostCentre MyCostCentre = new CostCentre();
        private OA_BusinessObject.CostUnit MyCostUnit = new CostUnit();
        private DataTable FildsDescriptionForBrows = new DataTable();
        /// <summary>
        /// Reused buffer that each combo list query refills before its rows are copied into the
        /// combo list.
        /// </summary>
        private DataTable ListForBrows = new DataTable();

        /// <summary>
        /// Chooses between the MDI-child layout, with no buttons and settings restored, and the
        /// dialog layout; it also decides which settings keys are used and whether Escape and Enter
        /// are handled.
        /// </summary>
        OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Set only by the second constructor; with the first one it stays false, so in dialog mode
        /// the Choose and Close buttons are hidden.
        /// </summary>
        bool ShowChooseButton;

        /// <summary>
        /// Current date, currency, cost centre and cost unit selection, together with the column
        /// options shown by oucdpcc1. RefreshGrid and HideColumns read it, and RefreshGrid takes it
        /// back from the control before every reload.
        /// </summary>
        private GalmeBex.DPCCstruct MyDCPWstruct = new GalmeBex.DPCCstruct();

        /// <summary>
        /// Dimensions of one record, built by FillDPCCstructTMP from the Save* fields; every setter
        /// and delete call receives it.
        /// </summary>
        GalmeBex.DPCCstruct DPCCstructTMP = new DPCCstruct();
        /// <summary>
        /// Save* fields hold the currency, cost centre and cost unit of the row being worked on.
        /// BeforeInsert seeds them from the database defaults, FillSaveVarsFomRow overwrites them
        /// from a row, and AfterInsert copies them into the new row.
        /// </summary>
        int SaveOA_CurrenciesID = 0;
        int SaveOA_CostCentreID = 0;
        int SaveOA_CostUnitID = 0;
        string SaveOA_Currency = "";
        string SaveOA_CostCentre = "";
        string SaveOA_CostUnit = "";
        /// <summary>
        /// Dimensions resolved for a single import row; DetectCodeAndParent clears and refills it
        /// for every row.
        /// </summary>
        GalmeBex.DPCCstruct DCPCstructForImport = new DPCCstruct();
        /// <summary>
        /// Lookup tables of code or name against ID. ListImportData loads them once per import, and
        /// DetectCodeAndParent searches them for every row, so the database is not queried once per
        /// row.
        /// </summary>
        DataTable CurrenciesForImport = new DataTable();
        DataTable CostCentreForImport = new DataTable();
        DataTable CostUnitForImport = new DataTable();

        /// <summary>
        /// Standard event raiser: when nothing has subscribed, the null check makes it do nothing.
        /// </summary>
        protected virtual void OnGetAllStartBalancesAccountsID(GetAllStartBalancesAccountsIDEventArgs e)
        {
            if (GetAllStartBalancesAccountsID != null) GetAllStartBalancesAccountsID(this, e);
        }

        /// <summary>
        /// Constructor with no preset selection, filter or sort; MyDCPWstruct starts empty and
        /// ShowChooseButton stays false.
        /// </summary>
        public FormAllStartBalances(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // Read before InitializeComponent because it decides which connection is stored.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;

            MyDCPWstruct = new GalmeBex.DPCCstruct();

            if (isDBCompactEdition == true) this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else this.DBConnection = pActiveDatabase.DBConnection;
            this.MyORIS_Interface = pORIS_Interface;

            // Must come before Init, which moves, resizes and binds the designer controls.
            this.InitializeComponent();

            this.ShowInTaskbar = false;
            
            try
            {
                this.Init();
            }
            catch (Exception e)
            {
                // An exception from Init does not stop construction: it is queued in the database
                // error list, and FormAllStartBalances_Load shows it because ErrorsCount() is then
                // above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Constructor used for picking records. pSelectedIDs marks rows to preselect,
        /// pFilter_String is read by Init as filter XML, pSORT_String overrides the saved sort when
        /// it is not empty, and pShowChooseButton decides whether Choose and Close are shown.
        /// </summary>
        public FormAllStartBalances(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface,
            GalmeBex.DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;

            // Kept in Filter only for a moment: in dialog mode Init moves this text into FilterXML
            // and replaces Filter with the WHERE text built from it.
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            // Becomes the initial selection; in MDI mode Init overwrites it with the XML saved for
            // this form and database.
            this.MyDCPWstruct = pDPCC;

            this.DBName = pActiveDatabase.DatabaseName;

            this.ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition == true) this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else this.DBConnection = pActiveDatabase.DBConnection;
            this.MyORIS_Interface = pORIS_Interface;

            this.InitializeComponent();

            this.ShowInTaskbar = false;
            // Owner is read before any caller can assign it, since construction has not finished
            // yet.
            if (this.Owner == null) this.ShowInTaskbar = true;
            else this.ShowInTaskbar = false;

            try
            {
                this.Init();
            }
            catch (Exception e)
            {
                // Same handling as the first constructor: the failure is queued and then shown on
                // load.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Builds the layout for the show mode, restores filter and sort, loads the data, applies
        /// the license rules, prepares oucdpcc1, binds the grid and translates the form. The steps
        /// depend on one another: the columns exist only after SetDataSourse, so HideColumns and
        /// TranslateMDIForm come after it.
        /// </summary>
        private void Init()
        {
            // Forma rodoma barinimo veiksmo reikmems
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // In MDI mode only the current cursor is changed; dialog mode switches the whole
                // application to the wait cursor and switches it back at the end of Init.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // With no buttons, the grid takes over the strip where they were.
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + this.buttonOK.Height;
                // Restores the last selection saved by FormClosing under the same setting name and
                // key.
                string DPCC_XML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                oucdpcc1.SetXML_ToDPCCstruct(DPCC_XML);
                MyDCPWstruct = oucdpcc1.MyDPCCstruct;
            }
            else // Forma rodoma normaliai
            {
                Application.UseWaitCursor = true;
                // Lets the wait cursor show before the slow load begins.
                Application.DoEvents();
                MinimizeBox = false;


                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // The three toolstrips are placed side by side from the left. oucdpcc1 goes under
                // them and the grid under oucdpcc1, so each position depends on the one before it.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                this.oucdpcc1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);

                if (this.ShowChooseButton == false)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // At designer sizes oucdpcc1 starts at 1 + 25 = 26 and is 56 high. With the
                    // buttons, the grid height is 390 - 26 - 56 - 2 = 306 and it ends 2 pixels
                    // above them. Without the buttons, it gains their 24 pixels and becomes 330.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + this.buttonOK.Height - 2;
                }
                else this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height - 2;
            }

            // Uzpildomas datagridview irankis
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableExpandAll = true;
            this.dataTreeGridView1.EnableCollapsAll = true;
            // These are the columns whose visibility HideColumns ties to the options in
            // MyDCPWstruct.
            this.dataTreeGridView1.FieldsManagedFromDPCC = "Start stock,Start quantity,Unit,Start debit equivalent,Start credit equivalent,Start debit equivalent2,Start credit equivalent2,Is rate fixed";

            // Jei reziks SELECTION tai nuskaitomi filtrai is ankstesnio karto
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                // MDI mode restores the filter and sort saved by FormClosing; dialog mode works
                // from what the caller passed in.
                this.FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", this.MyORIS_Interface, true);

                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                }

                this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", this.MyORIS_Interface, true);
            }
            else
            {
                // The caller's filter text is taken as XML and turned into a WHERE clause.
                this.FilterXML = Filter;
                this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);

                // Dialog mode uses a key with "/Selection", so its saved sort stays separate from
                // the MDI form's sort.
                if (this.SORT_String == "") this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", this.MyORIS_Interface, true);
            }

            this.dataTreeGridView1.ColumnNamesForImport = this.ColumnNamesForImport;

            // On failure the queued errors are shown, but Init carries on and binds whatever
            // DataTable holds.
            if (MyStartBalances.ListFillData(ActiveDatabase, ref DataTable, this.MyDCPWstruct, 0, Filter) == false) MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            // The license type decides which amount columns can be seen and which currency values
            // are allowed.
            switch (this.ActiveDatabase.LicenseType)
            {
                case LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                    // A single-currency license hides all equivalent and rate columns.
                    dataTreeGridView1.FieldsNotVisible = "Start debit equivalent,Start credit equivalent,Rate,Start debit equivalent2,Start credit equivalent2,Rate2,Is rate fixed";

                    // This forces the selection to the register currency and turns equivalents
                    // off. It runs after the first load, so the forced currency is used from the
                    // next RefreshGrid onward.
                    if (MyDCPWstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                    {
                        MyDCPWstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                        MyDCPWstruct.ShowEquivalent = false;
                        MyDCPWstruct.ShowEquivalent2 = false;
                    }
                    break;
                case LicenseTypeENUM.LicenseTypeENUM_MultyCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Rate,Start debit equivalent2,Start credit equivalent2,Rate2";
                    // Under a multi-currency license, the currency value "-1" is replaced with
                    // "0".
                    if (MyDCPWstruct.CurrenciesIDs == "-1") MyDCPWstruct.CurrenciesIDs = "0";
                    break;
            }

            // Sets the tabs, prompts and start date, and only then has SetStructToRichText show
            // them.
            this.INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();


            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The toolstrips, the tools menu and the task identifier are handed to the grid, which
            // works them from here on.
            this.dataTreeGridView1.SetDataSourse(DataTable, this.ActiveDatabase, null, this.MyStartBalances.ViewName, this.Name, this.MyORIS_Interface,
                this.FilterXML, this.SORT_String, this.toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, this.TaskMenuGUID);

            // Column visibility must be applied after binding, because RealHideColumns skips any
            // column that does not exist yet.
            this.HideColumns();
            this.TranslateMDIForm();

            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            else Application.UseWaitCursor = false;

            // Shows any errors queued during Init, such as a failed load.
            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        } //Init

        /// <summary>
        /// Fills in the tab and checkbox flags and the date prompt, then passes the struct to
        /// oucdpcc1 by reference.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDCPWstruct.ShowDiapazonTab = true;
            MyDCPWstruct.ShowCurrencyTab = true;

            // Periodas
            MyDCPWstruct.PeriodDatePrompt = "Start date";
            MyDCPWstruct.PeriodDatePromptDLL_NameForTranslate = "JaldaDor";

            MyDCPWstruct.ShowCostCentreTab = true;
            MyDCPWstruct.ShowCostUnitTab = true;

            MyDCPWstruct.ShowDate = true;
            MyDCPWstruct.ShowEquivalentCheckBox = true;
            MyDCPWstruct.ShowEquivalentCheckBox2 = true;
            MyDCPWstruct.ShowStockValuesCheckBox = true;

            // The date always starts as the stored start date, whatever date came from saved
            // settings or from the caller.
            MyDCPWstruct.Date = MyStartBalances.GetStartDate(ActiveDatabase);
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyORIS_Interface, ref MyDCPWstruct);
        }

        /// <summary>
        /// Reloads the grid data with the current filter and the selection currently in oucdpcc1.
        /// It is called from BeforeRefreshGrid and AfterConstructFilter, which give the new
        /// DataTable back to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            this.DataTable = null;
            // Forces a garbage collection only when the database setting EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            // Picks up whatever the user last chose in oucdpcc1 before reloading.
            MyDCPWstruct = oucdpcc1.MyDPCCstruct;
            MyStartBalances.ListRefresh(ref this.DataTable, this.Filter, "", MyDCPWstruct);

            // After the refresh, both copies of the selection take the business object's
            // TransactionDate, and the text is redrawn so the shown date matches the data.
            MyDCPWstruct.Date = MyStartBalances.TransactionDate;
            oucdpcc1.MyDPCCstruct.Date = MyStartBalances.TransactionDate;
            oucdpcc1.SetStructToRichText();

            // The show-stock and equivalent options may have changed, so visibility is applied
            // again.
            this.HideColumns();

            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Shows or hides the stock and equivalent columns according to the flags in MyDCPWstruct.
        /// An exception is queued as an error rather than thrown.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                this.RealHideColumns("Start stock", this.MyDCPWstruct.ShowStockValues);
                this.RealHideColumns("Start quantity", this.MyDCPWstruct.ShowStockValues);
                this.RealHideColumns("Unit", this.MyDCPWstruct.ShowStockValues);


                this.RealHideColumns("Start debit equivalent", this.MyDCPWstruct.ShowEquivalent);
                this.RealHideColumns("Start credit equivalent", this.MyDCPWstruct.ShowEquivalent);

                this.RealHideColumns("Start debit equivalent2", this.MyDCPWstruct.ShowEquivalent2);
                this.RealHideColumns("Start credit equivalent2", this.MyDCPWstruct.ShowEquivalent2);

                // The rate flag matters only when some equivalent is shown. For example,
                // ShowEquivalent false and ShowEquivalent2 true hide the first equivalent pair but
                // show the second pair and "Is rate fixed".
                if (MyDCPWstruct.ShowEquivalent == true || MyDCPWstruct.ShowEquivalent2 == true) RealHideColumns("Is rate fixed", true);
                else RealHideColumns("Is rate fixed", false);
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// The second argument sets Visible directly, so true shows the column. Columns the grid
        /// does not have are skipped without error.
        /// </summary>
        private void RealHideColumns(string ColName, bool IsVisible)
        {
            if (MyVELVETRO_Tools.IsColumnExists(dataTreeGridView1.treeGridView1, ColName))
            {
                this.dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
            }
        }

        /// <summary>
        /// Public member of TranslateMDI. It translates the form controls and then the context menu
        /// texts one by one. The Tag values stay in English, so contextMenuStrip1_ItemClicked can
        /// still switch on them.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);

            for (int i = 0; i < contextMenuStrip1.Items.Count; i++)
            {
                contextMenuStrip1.Items[i].Text = MyVELVETRO_Tools.TranslateString(contextMenuStrip1.Items[i].Text, LocRM);
            }

            // Adjusts the equivalent columns using the register currencies and the current
            // selection; export does the same in BeforeStartExport.
            MyVELVETRO_Tools.ChangeEquivalentColumns(this.dataTreeGridView1.treeGridView1, MyORIS_Interface, ActiveDatabase.RegisterCurrencies, this.MyDCPWstruct);
        }

        /// <summary>
        /// Runs after the constructor, so errors queued by Init are shown here first; then the grid
        /// gets focus and the rows named in SelectedIDs are selected.
        /// </summary>
        private void FormAllStartBalances_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            this.dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, MyStartBalances.IDFieldName);
        }

        /// <summary>
        /// Saves state for the next time the form opens. The keys match the ones Init reads: in MDI
        /// mode the filter, sort and selection, otherwise only the sort under the "/Selection" key.
        /// </summary>
        private void FormAllStartBalances_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes any open grid popups before the state is saved.
            this.dataTreeGridView1.CloseAllVELVETRO();
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, this.FilterXML, this.MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, this.SORT_String, this.MyORIS_Interface);

                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), this.MyORIS_Interface);
            }
            else MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, this.SORT_String, this.MyORIS_Interface);

            // The grid style and the form options are saved in both modes.
            this.dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Handles a change in oucdpcc1. A new date is saved as the start date, and the grid is
        /// refreshed every time.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, VELVETRO.OUCCDPCCEventArgs e)
        {
            DateTime SaveDate = MyStartBalances.GetStartDate(ActiveDatabase);

            // Nothing is written when the chosen date equals the stored start date.
            if (DateTime.Compare(SaveDate, e.pDPCCstruct.Date) != 0)
            {
                // A first call with both flags false. Only if it succeeds is the user asked to
                // confirm, and only after confirmation is the call repeated with both flags true.
                bool retVal = MyStartBalances.SetStartDate(e.pDPCCstruct.Date, false, false, ActiveDatabase);
                if (retVal == true)
                    if (myClassJaldaDorTools.MessageStartBalanceChanging(true, this.MyORIS_Interface, this.ActiveDatabase, this.LocRM) == true)
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        retVal = MyStartBalances.SetStartDate(e.pDPCCstruct.Date, true, true, ActiveDatabase);
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }

                // If either call failed, the event's date is put back to the stored start date and
                // the queued errors are shown. If the user declines, retVal is still true from the
                // first call, so the date is not reset.
                if (retVal != true)
                {
                    DPCCstruct structTMP = e.pDPCCstruct;
                    structTMP.Date = MyStartBalances.GetStartDate(ActiveDatabase);
                    e.pDPCCstruct = structTMP;
                    MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }
            }
            //Perpaisomos lenteles
            this.dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// The grid asks for new data: this reloads it and returns the new table through
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// The user built a new filter: its XML is kept for saving, turned into WHERE text, and the
        /// data is reloaded under it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.FilterXML = e.FilterXML;
            this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);

            this.RefreshGrid();
            
            e.pDatatable = this.DataTable;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Saves the style only when the grid marks it as new.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew == true) this.dataTreeGridView1.SaveGridStyle();
        }

        /// <summary>
        /// Collects the ID field of each selected row into a comma list, then closes with OK. For
        /// example, selected rows with IDs 17 and 40 give "17,40".
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SelectedIDs = "";

            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((RowIndexes != null) && (RowIndexes.Length > 0))
            {
                for (int i = 0; i < RowIndexes.Length; i++)
                {
                    if (this.SelectedIDs != "") this.SelectedIDs += ",";
                    // The selected indexes are looked up in this.DataTable, the table loaded by
                    // Init or RefreshGrid.
                    this.SelectedIDs += this.DataTable.Rows[RowIndexes[i]][MyStartBalances.IDFieldName];
                }
            }

            // When no row is selected, the grid raises its alarm, SelectedIDs stays empty and the
            // form stays open.
            if ((RowIndexes == null) || (RowIndexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void dataTreeGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
        }

        /////STARTAS Stulpelio reiksmes keitimas ////////

        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Stops some edits before they begin. "Unit" cannot be edited here, and quantity and
            // stock can be edited only on rows whose OA_ItemsID reads as a non-zero value.
            switch (e.ColumnName)
            {
                case "Unit":
                    e.Cancel = true;
                    break;
                case "Start quantity":
                    if (MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0) e.Cancel = true;
                    break;
                case "Start stock":
                    if (MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0) e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Fills the Unit drop-down for the row's item: first the item's main unit, then each
        /// related unit from ItemUnitsView. A row with a DBNull item gets an empty list.
        /// </summary>
        private void dataTreeGridView1_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Unit":
                    {
                        e.CellComboBox.Items.Clear();

                        if (!System.DBNull.Value.Equals(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"]))
                        {
                            Item ItemTMP = new Item();
                            ItemTMP.Get(int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()), this.ActiveDatabase, true, 0);

                            e.CellComboBox.Items.Add(ItemTMP.Unit);   // Pagrindinis vienetas

                            for (int i = 0; i < ItemTMP.ItemUnitsView.Rows.Count; i++)
                            {
                                e.CellComboBox.Items.Add(ItemTMP.ItemUnitsView.Rows[i]["Related unit"].ToString());
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Opens a picker dialog for the clicked column with the row's current ID preselected. On
        /// OK, the first returned ID is looked up, and its display value (code or name) is written
        /// into the cell's text box.
        /// </summary>
        private void dataTreeGridView1_ComboButtonButtonClick(object sender, VELVETRO.ComboButtonButtonEventArgs e)
        {
            int SALGR_OA_TypesID;

            switch (e.ColumnName)
            {
                case "Account":
                    SALGR_OA_TypesID = this.MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString());
                    string AccountTMP = e.CellTextBox.Text.Trim();
                    // When text has been typed, the accounts dialog opens with a filter XML for
                    // accounts whose code starts with that text. The LIKE pattern is escaped by
                    // CorrectForTSQLLike, with the escape character named in the clause.
                    FormAccounts AccountsForm = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, SALGR_OA_TypesID.ToString(), (e.CellTextBox.Text.Trim() == "") ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + this.MyORIS_Tools.CorrectForTSQLLike(AccountTMP) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + AccountTMP + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>", "", true, true);
                    if (AccountsForm.ShowDialog() == DialogResult.OK)
                    {
                        string[] ReturnValues = AccountsForm.SelectedIDs.Split(',');
                        if (ReturnValues.Length > 0)
                        {
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + ReturnValues[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                        }
                    }
                    break;
                case "Currency":
                    SALGR_OA_TypesID = this.MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_CurrenciesID"].ToString());
                    GalmeBex.DPCCstruct dpccTMP = new DPCCstruct();
                    // The currency picker gets only the current date, so it lists currencies as of
                    // the start date.
                    dpccTMP.Date = this.MyDCPWstruct.Date;
                    FormCurrencies CurrenciesForm = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, dpccTMP, SALGR_OA_TypesID.ToString(), "", "", true);
                    if (CurrenciesForm.ShowDialog() == DialogResult.OK)
                    {
                        string[] ReturnValues = CurrenciesForm.SelectedIDs.Split(',');
                        if (ReturnValues.Length > 0)
                        {
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Currency", "OA_Currencies", "OA_CurrenciesID=" + ReturnValues[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                        }
                    }
                    break;
                case "Cost centre":
                    SALGR_OA_TypesID = this.MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_CostCentreID"].ToString());
                    // Cost centres and cost units are written back by Name, since that is what
                    // their grid columns show and what BeforeStartUpdate looks up.
                    FormCostCentre CostCentreForm = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, SALGR_OA_TypesID.ToString(), "", "", true, true);
                    if (CostCentreForm.ShowDialog() == DialogResult.OK)
                    {
                        string[] ReturnValues = CostCentreForm.SelectedIDs.Split(',');
                        if (ReturnValues.Length > 0)
                        {
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + ReturnValues[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                        }
                    }
                    break;
                case "Cost unit":
                    SALGR_OA_TypesID = this.MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_CostunitID"].ToString());
                    FormCostUnit CostUnitForm = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, SALGR_OA_TypesID.ToString(), "", "", true);
                    if (CostUnitForm.ShowDialog() == DialogResult.OK)
                    {
                        string[] ReturnValues = CostUnitForm.SelectedIDs.Split(',');
                        if (ReturnValues.Length > 0)
                        {
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + ReturnValues[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the type-ahead list for a combo cell. The typed text is uppercased, and a row
        /// matches when its code or name starts with it or its name or comment contains it. Each
        /// list row holds a display text "code - name" and the code that is stored.
        /// </summary>
        private void dataTreeGridView1_ComboButtonListNeeded(object sender, VELVETRO.ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Account":
                    e.ComboList.Clear();
                    // Only leaf accounts ([Leaf]=1) are offered, sorted by account code and
                    // limited to ComboButtonListItemsCount. For example, typing "24" lists
                    // accounts whose code starts with "24" or whose name contains "24".
                    if (MyAccount.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount,
                        " [Leaf]=1 AND (UPPER([Account]) LIKE N'" + this.MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " +
                        "UPPER([Name]) LIKE N'%" + this.MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')"
                        , "[Account]") == false)
                    {
                        // On a failed query the errors are shown and the combo list stays empty,
                        // because it was cleared first.
                        MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    else
                    {
                        for (int i = 0; i < this.ListForBrows.Rows.Count; i++)
                            e.ComboList.Rows.Add(new object[] { this.ListForBrows.Rows[i]["Account"].ToString() + " - " + this.ListForBrows.Rows[i]["Name"].ToString(),
                                                            this.ListForBrows.Rows[i]["Account"].ToString() });
                    }
                    break;
                case "Currency":
                    e.ComboList.Clear();

                    GalmeBex.DPCCstruct dpccTMP = new DPCCstruct();
                    // Like the picker, the currency list uses only the current start date.
                    dpccTMP.Date = this.MyDCPWstruct.Date;

                    if (MyCurrency.ListFillData(this.ActiveDatabase, ref this.ListForBrows, dpccTMP, this.ActiveDatabase.ComboButtonListItemsCount,
                        " UPPER([Currency]) LIKE N'" + this.MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " +
                        "UPPER([Name]) LIKE N'%" + this.MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                        , "") == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    else
                    {
                        for (int i = 0; i < this.ListForBrows.Rows.Count; i++)
                            e.ComboList.Rows.Add(new object[] { this.ListForBrows.Rows[i]["Currency"].ToString() + " - " + this.ListForBrows.Rows[i]["Name"].ToString(),
                                                            this.ListForBrows.Rows[i]["Currency"].ToString() });
                    }
                    break;
                case "Cost centre":
                    e.ComboList.Clear();
                    if (MyCostCentre.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount,
                        " UPPER([Name]) LIKE N'" + this.MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " +
                        "UPPER([Comment]) LIKE N'%" + this.MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                        , "") == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    else
                    {
                        for (int i = 0; i < this.ListForBrows.Rows.Count; i++)
                            e.ComboList.Rows.Add(new object[] { this.ListForBrows.Rows[i]["Name"].ToString() + " - " + this.ListForBrows.Rows[i]["Comment"].ToString(),
                                                            this.ListForBrows.Rows[i]["Name"].ToString() });
                    }
                    break;
                case "Cost unit":
                    e.ComboList.Clear();
                    if (MyCostUnit.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount,
                        " UPPER([Name]) LIKE N'" + this.MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " +
                        "UPPER([Comment]) LIKE N'%" + this.MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                        , "") == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    else
                    {
                        for (int i = 0; i < this.ListForBrows.Rows.Count; i++)
                            e.ComboList.Rows.Add(new object[] { this.ListForBrows.Rows[i]["Name"].ToString() + " - " + this.ListForBrows.Rows[i]["Comment"].ToString(),
                                                            this.ListForBrows.Rows[i]["Name"].ToString() });
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes a single cell edit to the database. First the row's dimensions are loaded into
        /// the Save* fields and DPCCstructTMP. Then the column picks a StartBalances setter, called
        /// with the account ID, those dimensions, the value and the row's OA_EntriesID. Any failure
        /// or queued error cancels the edit. On success, the row is reloaded from
        /// ViewAllStartBalances.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            this.FillSaveVarsFomRow(e.RowIndex);
            this.FillDPCCstructTMP(e.RowIndex);

            bool retVal = true;

            // Read once here for the amount, equivalent and stock setters below.
            int OA_AccountsID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString());

            switch (e.ColumnName)
            {
                case "Account":
                    {
                        // The account code must exist. If it does not, error 51051 is queued, and
                        // the check after the switch cancels the edit.
                        bool exists = this.MyAccount.Get(e.NewValue.ToString(), this.ActiveDatabase, true);
                        if (exists == false)
                        {
                            this.ActiveDatabase.ErrorAdd(51051, "", "<T>Account</T> [" + e.NewValue.ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                            break;
                        }
                        else
                        {
                            // Errors queued by Get stop the write even when it reports that the
                            // account exists.
                            if (this.ActiveDatabase.ErrorsCount() > 0) break;
                            retVal = MyStartBalances.SetAccount(e.NewValue.ToString(), DPCCstructTMP, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase);
                        }

                        break;
                    }

                case "Start debit balance":
                    // A new value that reads as 0 and equals the old value writes nothing. The
                    // same guard is repeated for each amount and stock column below.
                    if ((MyORIS_Tools.GetDoubleValue(e.NewValue, 8) == 0) && (e.OldValue == e.NewValue)) break;
                    // Each side is written with 0 on the other side. For example, typing 150 as a
                    // debit calls SetStartBalance(account, dims, 150, 0, entry, db, false). The
                    // credit, equivalent and equivalent2 cases below follow the same pattern.
                    retVal = MyStartBalances.SetStartBalance(OA_AccountsID, DPCCstructTMP, MyORIS_Tools.GetDoubleValue(e.NewValue.ToString(), 8), 0, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase, false);
                    break;
                case "Start credit balance":
                    if ((MyORIS_Tools.GetDoubleValue(e.NewValue, 8) == 0) && (e.OldValue == e.NewValue)) break;
                    retVal = MyStartBalances.SetStartBalance(OA_AccountsID, DPCCstructTMP, 0, MyORIS_Tools.GetDoubleValue(e.NewValue.ToString(), 8), MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase, false);
                    break;

                case "Start debit equivalent":
                    if ((MyORIS_Tools.GetDoubleValue(e.NewValue, 8) == 0) && (e.OldValue == e.NewValue)) break;
                    retVal = MyStartBalances.SetStartBalanceEquivalent(OA_AccountsID, DPCCstructTMP, MyORIS_Tools.GetDoubleValue(e.NewValue.ToString(), 8), 0, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase, false);
                    break;
                case "Start credit equivalent":
                    if ((MyORIS_Tools.GetDoubleValue(e.NewValue, 8) == 0) && (e.OldValue == e.NewValue)) break;
                    retVal = MyStartBalances.SetStartBalanceEquivalent(OA_AccountsID, DPCCstructTMP, 0, MyORIS_Tools.GetDoubleValue(e.NewValue.ToString(), 8), MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase, false);
                    break;

                case "Start debit equivalent2":
                    if ((MyORIS_Tools.GetDoubleValue(e.NewValue, 8) == 0) && (e.OldValue == e.NewValue)) break;
                    retVal = MyStartBalances.SetStartBalanceEquivalent2(OA_AccountsID, DPCCstructTMP, MyORIS_Tools.GetDoubleValue(e.NewValue.ToString(), 8), 0, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase, false);
                    break;
                case "Start credit equivalent2":
                    if ((MyORIS_Tools.GetDoubleValue(e.NewValue, 8) == 0) && (e.OldValue == e.NewValue)) break;
                    retVal = MyStartBalances.SetStartBalanceEquivalent2(OA_AccountsID, DPCCstructTMP, 0, MyORIS_Tools.GetDoubleValue(e.NewValue.ToString(), 8), MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase, false);
                    break;

                case "Start stock":
                    if ((MyORIS_Tools.GetDoubleValue(e.NewValue, 8) == 0) && (e.OldValue == e.NewValue)) break;
                    retVal = MyStartBalances.SetStartStockBalance(OA_AccountsID, this.DPCCstructTMP, MyORIS_Tools.GetDoubleValue(e.NewValue.ToString(), 8), MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase);
                    break;
                case "Start stock available":
                    if ((MyORIS_Tools.GetDoubleValue(e.NewValue, 8) == 0) && (e.OldValue == e.NewValue)) break;
                    retVal = MyStartBalances.SetStartStockAvalableBalance(OA_AccountsID, this.DPCCstructTMP, MyORIS_Tools.GetDoubleValue(e.NewValue.ToString(), 8), MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase);
                    break;

                case "Currency":
                    // The typed currency code is turned into an ID, with quotes doubled for SQL,
                    // and placed into the dimensions before the entry is moved.
                    DPCCstructTMP.CurrenciesIDs = MyORIS_Tools.GetValue("OA_CurrenciesID", "OA_Currencies", "Currency='" + (e.NewValue + "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                    retVal = MyStartBalances.SetAccount(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString()), DPCCstructTMP, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase);

                    // Once the entry has been moved to the new currency, any positive debit or
                    // credit balance in the row is written again under the new dimensions. Zero
                    // and negative amounts are not rewritten.
                    if (retVal == true)
                    {
                        if (e.OldValue != e.NewValue)
                        {
                            if (MyORIS_Tools.GetDoubleValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Start debit balance"].ToString(), 8) > 0)
                            {
                                retVal = MyStartBalances.SetStartBalance(OA_AccountsID, DPCCstructTMP, MyORIS_Tools.GetDoubleValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Start debit balance"].ToString(), 8), 0, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase, false);
                            }
                            if (MyORIS_Tools.GetDoubleValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Start credit balance"].ToString(), 8) > 0)
                            {
                                retVal = MyStartBalances.SetStartBalance(OA_AccountsID, DPCCstructTMP, 0, MyORIS_Tools.GetDoubleValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Start credit balance"].ToString(), 8), MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase, false);
                            }
                        }
                    }

                    break;
                case "Cost centre":
                    // An empty cell clears the cost centre; otherwise the name is looked up and
                    // its ID is used. A failed lookup queues an error, and the check below stops
                    // the write.
                    DPCCstructTMP.CostCentreIDs = "";
                    if (e.NewValue != "")
                    {
                        MyCostCentre.Get(e.NewValue.ToString(), this.ActiveDatabase, true);
                        this.DPCCstructTMP.CostCentreIDs = MyCostCentre.ID.ToString();
                    }
                    if (ActiveDatabase.ErrorsCount() > 0) break;
                    retVal = MyStartBalances.SetAccount(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString()), DPCCstructTMP, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase);
                    break;
                case "Cost unit":
                    // Handled the same way as the cost centre: empty clears it, otherwise the name
                    // is looked up, and a failed lookup stops the write.
                    DPCCstructTMP.CostUnitIDs = "";
                    if (e.NewValue != "")
                    {
                        MyCostUnit.Get(e.NewValue.ToString(), this.ActiveDatabase, true, "");
                        DPCCstructTMP.CostUnitIDs = this.MyCostUnit.ID.ToString();
                    }
                    if (ActiveDatabase.ErrorsCount() > 0) break;
                    retVal = MyStartBalances.SetAccount(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString()), DPCCstructTMP, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), this.ActiveDatabase);
                    break;
                case "Is rate fixed":
                    retVal = MyStartBalances.SetIsRateFixed(MyORIS_Tools.GetBooleanValue(e.NewValue.ToString()), MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString()), this.DPCCstructTMP, this.ActiveDatabase);
                    break;
                case "Unit":
                    retVal = MyStartBalances.SetStartStockUnit(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString()), DPCCstructTMP, e.NewValue, 0, ActiveDatabase);
                    break;
                case "Start quantity":
                    // The quantity is written together with the row's current stock unit ID.
                    retVal = MyStartBalances.SetStartStockQuantity(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString()),
                                                                    DPCCstructTMP,
                                                                    MyORIS_Tools.GetDoubleValue(e.NewValue, 8),
                                                                    MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_StockUnitsID"].ToString()),
                                                                    0,
                                                                    ActiveDatabase);
                    break;

                // Columns not listed here cannot be edited: the edit is cancelled and editing
                // ends.
                default:
                    e.Cancel = true;
                    e.FinishEditing = true;
                    break;
            }

            // ErrorsCount covers every error in the database list, so an error queued anywhere
            // before this point also cancels the edit.
            if (retVal == false || (this.ActiveDatabase.ErrorsCount() > 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                e.Cancel = true;
                e.FinishEditing = true;
                return;
            }

            // Perkrauna dataTable
            MyORIS_Tools.SynchronizeDataTableOneRecord(dataTreeGridView1.SourceDataTable, "ViewAllStartBalances", "OA_EntriesID",
                MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()),
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, null, null, ActiveDatabase.CommandTimeout);
        } //BeforeStartUpdate

        /// <summary>
        /// Prepares a new record: it takes the database's default currency, cost centre and cost
        /// unit, overrides them from the row at e.RowIndex when the table has rows, and creates an
        /// empty start balance with those dimensions. AfterInsert later copies the same values and
        /// the new entry ID into the grid row.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            SaveOA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
            SaveOA_CostCentreID = ActiveDatabase.OA_CostCentreID;
            SaveOA_CostUnitID = ActiveDatabase.OA_CostUnitID;
            SaveOA_Currency = ActiveDatabase.RegisterCurrency;
            SaveOA_CostCentre = ActiveDatabase.RegisterCostCentre;
            SaveOA_CostUnit = ActiveDatabase.RegisterCostUnit;

            // Jeigu ne tuscia lentele tai nustatomos paskutinio iraso reiksmes is DataTable
            if (this.dataTreeGridView1.SourceDataTable.Rows.Count > 0 && e.RowIndex >= 0) this.FillSaveVarsFomRow(e.RowIndex);
            this.FillDPCCstructTMP(e.RowIndex);

            // Account 0, amounts 0 and entry 0 are passed; on failure the insert is cancelled.
            if (MyStartBalances.SetStartBalance(0, this.DPCCstructTMP, 0, 0, 0, ActiveDatabase, false) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, "JaldaDor", true);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Copies the row's dimension IDs and names into the Save* fields. A cost centre or cost
        /// unit ID that reads as 0 falls back to the database default, while the currency is taken
        /// as it is.
        /// </summary>
        private void FillSaveVarsFomRow(int RowIndex)
        {
            this.SaveOA_CurrenciesID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_CurrenciesID"].ToString());
            this.SaveOA_CostCentreID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_CostCentreID"].ToString());
            this.SaveOA_CostUnitID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_CostUnitID"].ToString());

            this.SaveOA_Currency = this.dataTreeGridView1.SourceDataTable.Rows[RowIndex]["Currency"].ToString();
            this.SaveOA_CostCentre = this.dataTreeGridView1.SourceDataTable.Rows[RowIndex]["Cost centre"].ToString();
            this.SaveOA_CostUnit = this.dataTreeGridView1.SourceDataTable.Rows[RowIndex]["Cost unit"].ToString();
            if (this.SaveOA_CostCentreID == 0)
            {
                this.SaveOA_CostCentreID = ActiveDatabase.OA_CostCentreID;
                this.SaveOA_CostCentre = ActiveDatabase.RegisterCostCentre;
            }
            if (this.SaveOA_CostUnitID == 0)
            {
                this.SaveOA_CostUnitID = ActiveDatabase.OA_CostUnitID;
                this.SaveOA_CostUnit = ActiveDatabase.RegisterCostUnit;
            }
        }

        /// <summary>
        /// Builds DPCCstructTMP from the current date and the Save* fields. The currency is always
        /// set, even to "0", but a cost centre or cost unit ID of 0 leaves that part empty rather
        /// than "0".
        /// </summary>
        private void FillDPCCstructTMP(int RowIndex)
        {
            this.DPCCstructTMP.Date = this.MyDCPWstruct.Date;
            this.DPCCstructTMP.CurrenciesIDs = this.SaveOA_CurrenciesID.ToString();
            this.DPCCstructTMP.CostCentreIDs = "";
            this.DPCCstructTMP.CostUnitIDs = "";
            if (this.SaveOA_CostCentreID != 0) this.DPCCstructTMP.CostCentreIDs = this.SaveOA_CostCentreID.ToString();
            if (this.SaveOA_CostUnitID != 0) this.DPCCstructTMP.CostUnitIDs = this.SaveOA_CostUnitID.ToString();
        }

        /// <summary>
        /// Completes the new grid row with the dimensions used by BeforeInsert and the entry ID
        /// from MyStartBalances, then reloads that record from ViewAllStartBalances.
        /// </summary>
        private void dataTreeGridView1_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
        {
            this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_CurrenciesID"] = this.SaveOA_CurrenciesID;
            if (this.SaveOA_CostCentreID != 0) this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_CostCentreID"] = this.SaveOA_CostCentreID;
            if (this.SaveOA_CostUnitID != 0) this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_CostUnitID"] = this.SaveOA_CostUnitID;
            // Later edits and deletes read OA_EntriesID from this row, so it must hold the new
            // entry's ID.
            this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"] = this.MyStartBalances.OA_EntriesID;

            MyORIS_Tools.SynchronizeDataTableOneRecord(this.DataTable, "ViewAllStartBalances", "OA_EntriesID", this.MyStartBalances.OA_EntriesID,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, null, null, ActiveDatabase.CommandTimeout);
        } //AfterInsert

        /////PABAIGA Stulpelio reiksmes keitimas ////////


        /////STARTAS - Virsutinis meniu ////////

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Edit menu, the Tools menu and the toolbar buttons below all just call the
            // matching grid command, so menu and toolbar always act the same.
            this.dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void importToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The boolean flags are passed to the grid's import form; the import itself happens in
            // dataTreeGridView1_ImporFormOKClick.
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonImport_Click(object sender, System.EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        /////PABAIGA - Virsutinis meniu ////////


        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // Deletes the entry for the row under its own dimensions. On failure the progress
            // display is closed, the errors are shown and the delete is cancelled.
            this.FillSaveVarsFomRow(e.RowIndex);
            this.FillDPCCstructTMP(e.RowIndex);

            if (!MyStartBalances.Delete(0, MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString()), DPCCstructTMP, ActiveDatabase))
            {
                MyORIS_Interface.ProgressFinish();
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                e.Cancel = true;
            }
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            // Kept so that FormClosing can save it.
            this.SORT_String = e.SortResult;
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// With KeyPreview on, the form sees keys before its controls. Escape closes the form and
        /// Enter acts as Choose, but only outside MDI mode and only when DetectFocusOnFormControll
        /// returns true.
        /// </summary>
        private void FormAllStartBalances_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Return && this.ShowChooseButton == true && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                this.buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Runs an import once the user confirms it. The file is read into a local table, which is
        /// separate from the DataTable field. Each row is applied by ListImportData, the grid is
        /// updated, and a window lists the result of every row.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            DataTable DataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            OA_BusinessObject.StartBalances ImportObject = new StartBalances();
            bool Imported = true;
            bool ListImportDataResult = true;

            // Importuojama
            Imported = MyImportData.ImportDataTable(this.MyORIS_Interface, ref DataTable,
                dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName,
                "", true);

            // Rows are processed only when the file was read.
            if (Imported == true) ListImportDataResult = ListImportData(this.ActiveDatabase, DataTable, e.InsertImportedRecords, ImportObject);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (Imported == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                // A failure here means the whole import could not start, such as a missing column
                // or a failed lookup load. Failures of single rows are reported in the result
                // window instead.
                if (ListImportDataResult == false) { MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); return; }

                if (e.InsertImportedRecords == false)
                {
                    // In update mode the changed rows are matched by OA_EntriesID and synced; in
                    // insert mode the whole grid is reloaded.
                    MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(DataTable, ref dataTreeGridView1, "OA_EntriesID");
                }
                else
                {
                    dataTreeGridView1.RefreshGrid();
                }
                // Rodomas importuotu failu sarasas, kurio importavimas attidiko pasirinktus filtrus
                FormFormImportResult FormFormImportResults = new FormFormImportResult(DataTable, MyORIS_Interface, this.dataTreeGridView1,
                    "OA_EntriesID", e.InsertImportedRecords,
                    this.ColumnNamesForImport, "");
                FormFormImportResults.Owner = this;
                // This second assignment replaces the first, so the owner is the form returned by
                // GetParentForm.
                FormFormImportResults.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormFormImportResults.Show();

            } //Jei importavimo metu nebuvo klaidu
        }

        /// <summary>
        /// Applies an imported table row by row. First the headers are translated back to their
        /// column names, the required columns are checked, and the three lookup tables are loaded.
        /// Then each row is resolved, filled and saved, and its outcome is recorded in added
        /// columns. It returns false only when the preparation fails.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.StartBalances ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

            if (CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject) == false) return false;

            if (MyORIS_Tools.FillDataTableFromDatabase("SELECT [Currency],[OA_CurrenciesID] FROM [OA_Currencies]", this.CurrenciesForImport, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout) == false ||
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_CostCentreID] FROM [OA_CostCentre]", this.CostCentreForImport, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout) == false ||
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_CostUnitID] FROM [OA_CostUnit]", this.CostUnitForImport, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Import error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            int i;
            int RecordCount = ImportedDataTable.Rows.Count;
            // An empty file counts as a success and adds no result columns.
            if (RecordCount == 0) return true;

            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool ListImportDataResult = true;

            int Index = 0;
            // These four columns carry each row's outcome to FormFormImportResult.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;

                MyORIS_Interface.Progress(Index);
                Index++;
                int OA_EntriesID = MyORIS_Tools.GetIntValue(row["OA_EntriesID"].ToString());

                // The && short-circuits, so a row stops at the first step that fails, whether
                // resolving its dimensions, filling its properties, or saving.
                if (this.DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && this.fillPropertiesFromImportRow(row, ImportObject, OA_EntriesID) && ImportObject.Update(OA_EntriesID, false))
                {
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The last queued error becomes this row's error. The error list is then
                    // cleared, so the next row starts clean and one bad row does not mark later
                    // rows or the whole import as failed.
                    i = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (i > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(i);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(i);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(i);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyORIS_Interface.ProgressFinish();

            // Never changed after being set to true, so single-row failures show only in the
            // result columns.
            return ListImportDataResult;
        }

        /// <summary>
        /// Turns the row's currency, cost centre and cost unit into IDs and loads the matching
        /// start balance into ImportObject. A missing currency, or a named cost centre or cost unit
        /// that is not found, queues error 51034 and rejects the row. For example, an unknown
        /// currency code fails the row before any database read.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, StartBalances ImportObject)
        {
            DCPCstructForImport.CurrenciesIDs = "";
            DCPCstructForImport.CostCentreIDs = "";
            DCPCstructForImport.CostUnitIDs = "";

            int FindRow = MyORIS_Tools.FindInDataTable(CurrenciesForImport, "Currency", row["Currency"].ToString());
            if (FindRow == -1)
            {
                ActiveDatabase.ErrorAdd(51034, "", "<T>Currency does not exist!</T>" + row["Currency"].ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DCPCstructForImport.CurrenciesIDs = CurrenciesForImport.Rows[FindRow]["OA_CurrenciesID"].ToString();

            // A blank cost centre or cost unit leaves that dimension empty rather than being an
            // error.
            if (row["Cost centre"].ToString().Trim() != "")
            {
                FindRow = MyORIS_Tools.FindInDataTable(CostCentreForImport, "Name", row["Cost centre"].ToString());
                if (FindRow == -1)
                {
                    ActiveDatabase.ErrorAdd(51034, "", "<T>Cost Centre does not exist!</T>" + row["Cost centre"].ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    return false;
                }
                DCPCstructForImport.CostCentreIDs = CostCentreForImport.Rows[FindRow]["OA_CostCentreID"].ToString();
            }
            if (row["Cost unit"].ToString().Trim() != "")
            {
                FindRow = MyORIS_Tools.FindInDataTable(CostUnitForImport, "Name", row["Cost unit"].ToString());
                if (FindRow == -1)
                {
                    ActiveDatabase.ErrorAdd(51034, "", "<T>Cost Unit does not exist!</T>" + row["Cost unit"].ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    return false;
                }
                DCPCstructForImport.CostUnitIDs = CostUnitForImport.Rows[FindRow]["OA_CostunitID"].ToString();
            }

            if (InsertImportedRecords == true)
            {
                // Insert mode reads with entry ID 0, and a balance that already has any non-zero
                // amount, equivalent or stock is rejected with 51035 instead of being overwritten.
                if (ImportObject.Get(MyORIS_Tools.GetStringValue(row["Account"].ToString()), DCPCstructForImport, ActiveDatabase, 0) == false) return false;
                if (ImportObject.StartBalanceDataTable_.Rows.Count > 0 && (MyORIS_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["Amount"].ToString(), 8) != 0 || MyORIS_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["Equivalent"].ToString(), 8) != 0 || MyORIS_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["Equivalent2"].ToString(), 8) != 0 || MyORIS_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["Stock"].ToString(), 8) != 0 || MyORIS_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["StockAvailable"].ToString(), 8) != 0))
                {
                    OA_BusinessObject.Tools t = new OA_BusinessObject.Tools();
                    ActiveDatabase.ErrorAdd(51035, "", "<T>Account</T>=" + MyORIS_Tools.GetStringValue(row["Account"].ToString()) + t.ConstructDPCCString(DCPCstructForImport, ActiveDatabase), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListImportData", "JaldaDor", 0);
                    return false;
                }
            }
            else
            {
                // Update mode reads by the file's OA_EntriesID, and the start balance must already
                // exist.
                if (ImportObject.Get(MyORIS_Tools.GetStringValue(row["Account"].ToString()), DCPCstructForImport, ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_EntriesID"].ToString())) == false) return false;

                if (ImportObject.StartBalanceDataTable_.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51034, "", "<T>Cant find start balance.</T>\n<T>Account</T> [" + row["Account"].ToString() + "] " + "<T>Currency</T> [" + row["Currency"].ToString() + "] " + "<T>Cost centre</T> [" + row["Cost centre"].ToString() + "] " + "<T>Cost unit</T> [" + row["Cost unit"].ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    return false;
                }
            }
            // Makes sure each table holds at least one row before fillPropertiesFromImportRow sets
            // the properties.
            if (ImportObject.TransacitonsDataTable_.Rows.Count == 0) ImportObject.TransacitonsDataTable_.Rows.Add(new object[] { });
            if (ImportObject.StartBalanceDataTable_.Rows.Count == 0) ImportObject.StartBalanceDataTable_.Rows.Add(new object[] { });
            return true;
        }

        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.StartBalances ImportObject)
        {
            // DetectCodeAndParent reads these columns from every row; the amount columns are optional.
            foreach (string ColumnName in new string[] { "OA_EntriesID", "Account", "Currency", "Cost centre", "Cost unit" })
            {
                // Stops at the first missing column, so a file lacking two of them reports only
                // the first.
                if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnName) == false)
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnName, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the row's values into ImportObject. OA_EntriesID must not be blank in either
        /// mode; the error gives a 1-based row number, so the third row reports "[3]".
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, StartBalances ImportObject, int pOA_EntriesID = 0)
        {
            if (row["OA_EntriesID"].ToString() == "")
            {
                this.ActiveDatabase.ErrorAdd(0, "", "[OA_EntriesID] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            // Each value is set in its own try, so a column missing from the file, which makes the
            // row indexer throw, is simply skipped and the others are still set.
            try { ImportObject.Account = row["Account"].ToString();}
            catch { }
            try { ImportObject.Currency = row["Currency"].ToString(); }
            catch { }
            try { ImportObject.CostCentre = row["Cost centre"].ToString(); }
            catch { }
            try { ImportObject.CostUnit = row["Cost unit"].ToString(); }
            catch { }
            try { ImportObject.DebitStartBalance = MyORIS_Tools.GetDoubleValue(row["Start debit balance"].ToString(), 8); }
            catch { }
            try { ImportObject.CreditStartBalance = MyORIS_Tools.GetDoubleValue(row["Start credit balance"].ToString(), 8); }
            catch { }
            try { ImportObject.IsRateFixed = MyORIS_Tools.GetBooleanValue(row["Is rate fixed"].ToString()); }
            catch { }
            try { ImportObject.DebitStartEquivalent = MyORIS_Tools.GetDoubleValue(row["Start debit equivalent"].ToString(), 8); }
            catch { }
            try { ImportObject.CreditStartEquivalent = MyORIS_Tools.GetDoubleValue(row["Start credit equivalent"].ToString(), 8); }
            catch { }
            try { ImportObject.DebitStartEquivalent2 = MyORIS_Tools.GetDoubleValue(row["Start debit equivalent2"].ToString(), 8); }
            catch { }
            try { ImportObject.CreditStartEquivalent2 = MyORIS_Tools.GetDoubleValue(row["Start credit equivalent2"].ToString(), 8); }
            catch { }
            try { ImportObject.StartQuantityBalance = MyORIS_Tools.GetDoubleValue(row["Start quantity"].ToString(), 8); }
            catch { }
            try { ImportObject.StartStockAvalableBalance = MyORIS_Tools.GetDoubleValue(row["Start stock available"].ToString(), 8); }
            catch { }

            // Catches errors that the property setters queue instead of throwing.
            if (ActiveDatabase.ErrorsCount() > 0) return false;

            return true;
        }

        /// <summary>
        /// Colours cells. The column name is taken from SourceDataTable by the grid column index,
        /// so it relies on the two having the same column order. Any exception, such as a DBNull
        /// value that cannot be parsed, leaves the default style.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow dr = this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                String ColumnName = this.dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ColumnName;

                switch (ColumnName)
                {
                    case "Account":

                        // The account text colour depends on Category: 0 is black; 1 is coloured
                        // by Item type (0 commodity, 1 fixed asset, anything else service); 2 is
                        // person or organisation.
                        switch (dr["Category"].ToString())
                        {
                            case "0":
                                e.CellStyle.ForeColor = Color.Black;

                                e.CellStyle.SelectionForeColor = Color.White;
                                break;
                            case "1":
                                if (dr["Item type"].ToString() == "0")
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                    break;
                                }
                                if (dr["Item type"].ToString() == "1")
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
                            case "2":
                                if (dr["Is person"].ToString() == "True")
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

                        // A stored back colour is an ARGB integer and is used for the selected
                        // state too.
                        if (!System.DBNull.Value.Equals(dr["Account back color"]))
                        {
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(int.Parse(dr["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }  

                        break;
                    case "Start debit balance":
                    case "Debit balance":
                    case "Start debit equivalent":
                    case "Debit equivalent":
                    case "Start debit equivalent2":
                    case "Debit equivalent2":
                        // A non-zero debit on a row with Type "1" is shown in red. For example,
                        // Type "1" with a start debit of 200 turns red, while 0 does not.
                        if (dr["Type"].ToString() == "1" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Red;
                        }
                        break;  
                    case "Start credit balance":
                    case "Credit balance":
                    case "Start credit equivalent":
                    case "Credit equivalent":
                    case "Start credit equivalent2":
                    case "Credit equivalent2":
                        // The mirror rule for credits: a non-zero credit on a row with Type "0" is
                        // shown in red.
                        if (dr["Type"].ToString() == "0" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Red;
                        }
                        break;
                    case "Start quantity":
                    case "Start stock":
                        if (e.Value != null && double.Parse(e.Value.ToString()) < 0)      // Neigiami skaiciai raudonu sriftu
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Red;
                        }
                        break;
                }
            }
            catch { }
        }

        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            // The printout header is the text oucdpcc1 shows, so it carries the selection.
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text;
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }

        private void ShowFormOptions()
        {
            this.dataTreeGridView1.ShowFormOptions();
        }
        
        private void dataTreeGridView1_DrillDownButtonClick(object sender, VELVETRO.DrillDownButtonClickArgs e)
        {
            // Both buttons receive the current selection from oucdpcc1.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, VELVETRO.MisceleniousButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// Handles values sent back by an added button. "-1" asks for a full refresh. Otherwise the
        /// value is a comma list of IDs; for example, "12,15" reloads records matching "ID IN
        /// (12,15)" and syncs each one into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // Both the refresh and the row sync run only through Invoke, that is, only when
                // InvokeRequired is true.
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    this.dataTreeGridView1.Invoke((MethodInvoker)delegate()
                    {
                        this.dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }

            OA_BusinessObject.StartBalances StartBalancesForSyncronization = new OA_BusinessObject.StartBalances();
            System.Data.DataTable TMPDataTable = new DataTable();

            StartBalancesForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0, "" + StartBalancesForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");

            // When ShowErrorMessage reports that it showed errors, the sync is skipped.
            if (this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true) == true)
                return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke((MethodInvoker)delegate()
                {
                    System.Data.DataTable DataTableTMP;
                    DataTableTMP = dataTreeGridView1.SourceDataTable;
                    for (int m = 0; m < ReturnValues.Length; m++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DataTableTMP, StartBalancesForSyncronization.IDFieldName, ReturnValues[m]);
                    }
                    this.dataTreeGridView1.Refresh();
                });
            }
        } // AdditionalButtonReturnsValue

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A click on the main part of the button opens its drop-down, the same as the arrow
            // does.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        private void oucdpcc1_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks on the selection control, the menus or the toolstrips, and resizing, all
            // close the grid's open popups first.
            this.dataTreeGridView1.CloseAllVELVETRO();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.dataTreeGridView1.CloseAllVELVETRO();
        }

        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.dataTreeGridView1.CloseAllVELVETRO();
        }

        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.dataTreeGridView1.CloseAllVELVETRO();
        }

        private void toolStripMiscellaneous_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.dataTreeGridView1.CloseAllVELVETRO();
        }

        private void FormAllStartBalances_Resize(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CloseAllVELVETRO();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress display once the grid has finished a delete.
            MyORIS_Interface.ProgressFinish();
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
        /// Switches on the item's Tag, which TranslateMDIForm does not translate, so these cases
        /// work in any language.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Tag.ToString())
            {
                case "Account start balance log":
                    int RowIndex = dataTreeGridView1.CurrentRowIndex;
                    // With no current row, nothing is shown.
                    if (RowIndex < 0) break;
                    int OA_AccountsEntriesID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_EntriesID"].ToString());
                    MyVELVETRO_Tools.ShowLog(MyORIS_Interface, ActiveDatabase, "OA_Entries", OA_AccountsEntriesID);
                    break;
                case "Start date log":
                    string RowIDs = "";
                    DataTable DataTableTMP = new DataTable();
                    // Gathers the IDs of all transactions with IsStartBalance=1 into a comma list
                    // and cuts off the trailing comma. For example, 3 and 8 give "3,8," and then
                    // "3,8". With no such transactions, no log is shown.
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [IsStartBalance]=1", DataTableTMP, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    foreach (DataRow row in DataTableTMP.Rows)
                    {
                        RowIDs += row[0].ToString() + ",";
                    }
                    if (RowIDs != "")
                    {
                        RowIDs = RowIDs.Substring(0, RowIDs.Length - 1);
                        MyVELVETRO_Tools.ShowLog(MyORIS_Interface, ActiveDatabase, "OA_Transactions", RowIDs);
                    }
                    break;
            }
        }


        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            // Cancels the grid's own log and shows the two-item menu, so the user picks the
            // account log or the start date log.
            e.Cancel = true;
            this.contextMenuStrip1.Show(this.MyORIS_Interface.MainForm, new Point(Control.MousePosition.X, Control.MousePosition.Y));
        }

        /// <summary>
        /// Disposes the helpers, business objects and grid, and drops the tables; a garbage
        /// collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormAllStartBalances_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.MyVELVETRO_Tools.Dispose();
            this.MyORIS_Tools.Dispose();
            this.myClassJaldaDorTools.Dispose();
            this.MyStartBalances.Dispose();
            this.MyAccount.Dispose();
            this.MyCurrency.Dispose();
            this.MyCostCentre.Dispose();
            this.MyCostUnit.Dispose();
            this.dataTreeGridView1.Dispose();
            this.DataTable = null;
            this.FildsDescriptionForBrows = null;
            this.ListForBrows = null;
            this.CurrenciesForImport = null;
            this.CostCentreForImport = null;
            this.CostUnitForImport = null;

            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            // Applies the same equivalent-column adjustment as TranslateMDIForm, so exported
            // columns match those on screen.
            this.MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, this.MyORIS_Interface, ActiveDatabase.RegisterCurrencies, this.MyDCPWstruct);
        }
    }
}
