/*
 * Shows the entries of one account for a period, currency and cost centre held in a DPCC struct.
 * The struct is shared by the DPCC control, the list object and the column-visibility logic. The
 * constructors store the database connection and call Init, which lays out the form for its show
 * mode, settles the struct, loads the first list and binds it to the tree grid. After that, every
 * reload goes through the grid: dataTreeGridView1.RefreshGrid raises BeforeRefreshGrid, whose
 * handler copies the struct back from the control, rebuilds DataTable, hands it to the grid and
 * reapplies HideColumns. Insert, update, delete, import and log requests from the grid are
 * cancelled and sent to transaction forms or to whole-transaction deletion. On close, the filter,
 * sort, grid style and form options are saved, and GetJournalOrderID reports the chosen IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
namespace JaldaDor
{
    /// <summary>
    /// Lists one account's entries for the period, currency and cost centre chosen in the DPCC
    /// control. Works either as a Work window or as a chooser that returns the IDs of the chosen
    /// rows.
    /// </summary>
    public class FormJournalOrder : Form, TranslateMDI ,RefreshGridMDIForm
    {
        /// <summary>
        /// Fixed GUID passed as the last argument of SetDataSourse, together with the tool strips
        /// and the Tools menu item.
        /// </summary>
        private String TaskMenuGUID = "3bdc1e00-f4fe-4e27-8fae-cb08a438f70a";

        /// <summary>
        /// Raised once when the form closes, carrying SelectedIDs and whether Choose was used.
        /// </summary>
        public event GetJournalOrderIDEventHandler GetJournalOrderID;

        /// <summary>
        /// Raises GetJournalOrderID only when a handler is attached. FormJournalOrder_FormClosed is
        /// its only caller in this class, so subscribers hear from it once per form, after the
        /// settings are saved.
        /// </summary>
        protected virtual void OnGetJournalOrderID(GetJournalOrderIDEventArgs e)
        {
            if (GetJournalOrderID != null)
            {
                GetJournalOrderID(this, e);
            }
        }

        /// <summary>
        /// Filter definition as XML. In Work mode it is read from the CurrentFilter setting, it is
        /// handed to the grid in SetDataSourse, AfterConstructFilter replaces it, and FormClosed
        /// writes it back under the same key.
        /// </summary>
        String FilterXML = "";
        /// <summary>
        /// Sort expression for the grid. Init loads it from the CurrentSort setting under the key
        /// for the show mode, AfterConstructSort replaces it, and FormClosed saves it under that
        /// same key.
        /// </summary>
        String SORT_String = "";
        /// <summary>
        /// WHERE text built from FilterXML by GetWHERE_From_FilterXML, in Init and in
        /// AfterConstructFilter.
        /// </summary>
        String Filter = "";
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        JaldaDorTools MyJaldaDorTools = new JaldaDorTools();

        /// <summary>
        /// Tools instance used by CallFormUpdate, where ShowMessageBeforeUpdateTransaction decides
        /// whether the transaction update form opens, the list refreshes at once, or nothing
        /// happens.
        /// </summary>
        JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Column description table. Init creates it with CreateFieldDescriptionTable, adds one row
        /// for the ID column, and passes it to SetDataSourse for the grid's column setup.
        /// </summary>
        DataTable FieldDescriptionRelation = new DataTable();
        /// <summary>
        /// List object that fills DataTable (ListFillData in Init, ListRefresh in RefreshGrid). It
        /// also supplies ViewName and IDFieldName to the grid code, and the AccountType read by
        /// CellFormatting to colour balances.
        /// </summary>
        JournalOrder MyFormJournalOrder = new JournalOrder();
        /// <summary>
        /// Transaction object used only by BeforeDelete, which deletes whole transactions by ID,
        /// one per distinct OA_TransactionsID among the selected rows.
        /// </summary>
        OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
        /// <summary>
        /// Account object shared by the account box logic: Get looks an account up by number,
        /// GetByID by ID, and ListFillData fills the drop-down. Its ID is also passed to
        /// FormAccounts as the starting selection.
        /// </summary>
        OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();
        /// <summary>
        /// Scratch DPCC used only to parse the global period XML. Only its start and end dates are
        /// copied into MyDPCCstruct, so the currency and cost centre choices are kept.
        /// </summary>
        OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();
        /// <summary>
        /// Buffer for the account drop-down query, refilled on each request and capped at
        /// ComboButtonListItemsCount rows.
        /// </summary>
        DataTable ListForBrows = new DataTable();

        /// <summary>
        /// Working list. ListFillData fills it in Init, RefreshGrid rebuilds it, and
        /// BeforeRefreshGrid and AfterConstructFilter pass it to the grid through e.pDatatable. The
        /// translation and formatting code reads its rows by column name.
        /// </summary>
        DataTable DataTable = new DataTable();

        /// <summary>
        /// Database object that carries the connections, licence type, register currency and an
        /// error list. Most failures here are recorded on it (ErrorAdd, or by the business objects)
        /// and then shown with ShowErrorMessage.
        /// </summary>
        OA_BusinessObject.DataBase ActiveDatabase;

        /// <summary>
        /// ID of the account last resolved from the box or the chooser. 0 means the number was not
        /// found or the chooser returned none; the box and label are then cleared.
        /// </summary>
        int AccountID;

        // Keep it public
        public string SelectedIDs = "";

        /// <summary>
        /// Database name appended to every settings key, so saved DPCC choices, filter and sort are
        /// kept apart for each database.
        /// </summary>
        string DBName;

        /// <summary>
        /// Account number given to the second constructor, and empty after the first. Init's first
        /// ListFillData reads it, so the list starts filled for that account.
        /// </summary>
        string AccountForStatement = "";

        /// <summary>
        /// Resource manager returned by TranslateForm in TranslateMDIForm. Its BaseName labels
        /// several error messages, so it is only usable after TranslateMDIForm has run, which Init
        /// does near its end.
        /// </summary>
        System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Chooses which connection the constructors copy: the CE one for a compact-edition
        /// database, the SQL Server one otherwise.
        /// </summary>
        bool isDBCompactEdition;
        /// <summary>
        /// Host interface used for settings, translation, error display and the progress bar.
        /// </summary>
        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Set only by a successful Choose. FormClosed reports it in GetJournalOrderID, so a close
        /// by Escape or Close reports false.
        /// </summary>
        bool OKClicked = false;
        /// <summary>
        /// Only one of the two connections is assigned, according to isDBCompactEdition.
        /// </summary>
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        bool ReadStartBalanceRecords;

        /// <summary>
        /// When false outside Work mode, Choose and Close are hidden, the grid takes their height,
        /// and Enter no longer chooses. The second constructor defaults it to true.
        /// </summary>
        bool ShowChooseButton;
        /// <summary>
        /// MDIChildForm is Work mode. Any other value is treated as selection use by the layout,
        /// the settings keys, the cursor handling and the keyboard handler.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;

        Color NominalColor = Color.FromArgb(255, 255, 192);

        // Keep it public
        public int SelectedID;

        /// <summary>
        /// Period, currency, cost centre and display flags. Init settles it, INIT_MyDPCCstruct
        /// hands it to the DPCC control by ref, and RefreshGrid replaces it with the control's copy
        /// before each reload, so HideColumns sees the control's latest values.
        /// </summary>
        GalmeBex.DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Initialize a new instance of FormJournalOrder 
        /// </summary>
        /// <param name="pOAFormShowMode">OAFormShowModeENUM</param>
        /// <param name="pActiveDatabase">DataBase</param>
        public FormJournalOrder(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // A compact-edition database uses the CE connection; any other uses the SQL Server
            // connection.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;

            // InitializeComponent must come before Init, because Init reads, moves and resizes the
            // controls the designer creates.
            this.InitializeComponent();

            this.ShowInTaskbar = true;

            // Init failures are recorded on the database object instead of thrown, so the form is
            // still created; Load shows any collected errors before the form appears.
            try
            {
                this.Init();                
            }
            catch (System.Exception ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
            
        }

        /// <summary>
        /// Opens the list for a given account. pDPCC seeds MyDPCCstruct before Init, but in Work
        /// mode Init replaces it with the saved settings for this form and database.
        /// pReadStartBalanceRecords is stored, and pShowChooseButton controls the Choose and Close
        /// buttons in selection use.
        /// </summary>
        public FormJournalOrder(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, DPCCstruct pDPCC, string pAccount, bool pReadStartBalanceRecords = false, bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.MyDPCCstruct = pDPCC;
            this.AccountForStatement = pAccount;
            this.DBName  = pActiveDatabase.DatabaseName;
            this.ReadStartBalanceRecords = pReadStartBalanceRecords;
            this.ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;

            this.InitializeComponent();

            this.ShowInTaskbar = true;
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            try
            {
                this.Init();
            }
            catch (System.Exception ex)
            {
                // Errors from Init are recorded in the same way as in the first constructor; the
                // account lookup below still runs.
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }

            // A non-blank account preloads the box and the grid. An unknown number (ID 0) clears
            // both the box and the label.
            if (!(pAccount == null || pAccount.Trim() == ""))
            {
                oucComboButton1.textBox1.Text = pAccount;
                    // Looks the account up by number; the third argument is passed as true, as in
                    // the other lookups in this class.
                    MyAccount.Get(oucComboButton1.textBox1.Text, ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    }
                    else
                    {
                        this.AccountID = MyAccount.ID;
                        if (this.AccountID == 0)
                        {
                            LabelAccountName.Text = "";
                            oucComboButton1.textBox1.Text = "";
                        }
                        else
                        {
                            LabelAccountName.Text = MyAccount.AccountName;
                            oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                        }
                        // The box is filled before this refresh because RefreshGrid reads the
                        // account from the box, not from AccountID.
                        dataTreeGridView1.RefreshGrid();
                    }
                // Focus moves to the grid whether or not the lookup failed.
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Lays out the form for its show mode, settles MyDPCCstruct, loads the first list and
        /// binds the grid. The order matters: the struct must be complete before INIT_MyDPCCstruct
        /// hands it to the control, and DataTable and the field descriptions must be ready before
        /// SetDataSourse.
        /// </summary>
        private void Init()
        {
            // Bold copy of the grid font for CellFormatting. Load rebuilds it in case the grid
            // font changed after this point.
            BoldFont = new Font(dataTreeGridView1.Font, FontStyle.Bold);
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // The wait cursor stays on until the end of Init, where it is reset in the same
                // mode-specific way.
                Cursor.Current = Cursors.WaitCursor;
                // Clears the designer's 500 by 369 minimum size so the window can be made smaller
                // in Work mode.
                this.MinimumSize = new Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // In Work mode the Choose and Close buttons are hidden, and the grid grows into
                // their space.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                // The saved DPCC settings are keyed by form name plus database name, so each
                // database keeps its own period and currency choice.
                string SettingValue = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                // The control parses the saved XML, and the struct is then taken back from the
                // control, so MyDPCCstruct and the control start from the same values.
                oucdpcc1.SetXML_ToDPCCstruct(SettingValue);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // The global period is used unless the setting says otherwise, and it replaces
                // only the dates of the saved settings.
                bool GlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));
                if (GlobalPeriod)
                {
                    // The global period is stored as DPCC XML under its own key per database; only
                    // its dates are used below.
                    string globalperiod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(globalperiod);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // DoEvents lets the wait cursor appear before the slow load below.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                // In selection use the window cannot be minimised.
                this.MinimizeBox = false;
                // Auto-sizing is switched off so the strips keep fixed widths, which the position
                // arithmetic below relies on.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                ToolStrip ts = toolStripTools;
                // Each tool strip is placed right after the previous one's width, so these three
                // lines must keep this order.
                ts.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);

                ToolStrip tsmisc = toolStripMiscellaneous;
                tsmisc.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                VELVETRO.OUCDPCC oucdpcc = oucdpcc1;
                // The DPCC control is placed directly below the action strip, at the strip's Y
                // plus its height.
                oucdpcc.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                SplitContainer sc = splitContainer1;
                // The account strip is placed below the DPCC control, keeping its own X.
                sc.Location = new Point(splitContainer1.Location.X, oucdpcc1.Location.Y + oucdpcc1.Height);

                DataTreeGridView tgv = dataTreeGridView1;
                // The grid's Y is taken from the link label, whose Location is relative to the
                // split container panel that holds it.
                tgv.Location = new Point(0, linkLabel1.Location.Y + linkLabel1.Height);
                if (!this.ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // The grid fills the space down to the buttons. When the buttons are hidden,
                    // it also takes their height.
                    dataTreeGridView1.Height = this.buttonOK.Location.Y - oucComboButton1.Location.Y - oucComboButton1.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    // With the designer values (Choose at Y 312, account box at Y 3 and height
                    // 23), this gives 312 - 3 - 23 - 2 = 284. The branch above adds the button
                    // height of 24, giving 308.
                    dataTreeGridView1.Height = this.buttonOK.Location.Y - oucComboButton1.Location.Y - oucComboButton1.Height - 2;
                }

            }

            // A period left unset becomes the whole calendar year: start is 1 January of the
            // current year Y, and end is 1 January of Y + 1. End is derived from the start's year,
            // so a saved start with no end gets the next 1 January after it.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue) { MyDPCCstruct.DiapazonStartDate = new DateTime(DateTime.Now.Year, 1, 1); }
            // Must run after the start date is settled, because the end date is built from the
            // start's year.
            if (MyDPCCstruct.DiapazonEndDate == DateTime.MinValue) { MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1); }

            // Insert, update and delete are switched off in the grid, while copy, print, find,
            // export, filter, refresh, the record log, drill-down and expand or collapse stay
            // available.
            dataTreeGridView1.EnableInsert = false;
            dataTreeGridView1.EnableUpdate = false;
            dataTreeGridView1.EnableDelete = false;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = false;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = false;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;
            // Lists the same 15 columns that HideColumns switches: three stock columns plus the
            // amount, balance, equivalent and equivalent2 groups of four each.
            dataTreeGridView1.FieldsManagedFromDPCC = "Debit stock,Credit stock,Stock balance,Debit balance,Credit balance,Debit amount,Credit amount,Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent,Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
            // With a one-currency licence, the equivalent columns are always hidden and the
            // currency is forced to the register currency. Equivalents are switched off only when
            // the currency had to be changed.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent,Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2"; 
                // With a two-currency licence, the equivalent2 columns are hidden. "-1" selects
                // those columns in HideColumns, so it is mapped to "0", which shows the first
                // equivalent instead.
                if (MyDPCCstruct.CurrenciesIDs == "-1") { MyDPCCstruct.CurrenciesIDs = "0"; }
            }
            // Runs after the licence adjustments, because the struct is handed to the DPCC control
            // by ref and the control shows whatever it holds at this point.
            INIT_MyDPCCstruct();

            // Builds the text summary of the DPCC settings. BeforePrint reads it back through
            // DPCCRichText for the printed header.
            oucdpcc1.SetStructToRichText();

            // Work mode reads the saved filter and sort for this form and database. Selection use
            // reads only a sort, kept under its own key that FormClosed writes back.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // Work mode reads the filter saved under the form name and database name, the key
                // FormClosed writes.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Filter is still empty at this point in selection use, so FilterXML starts empty
                // and the WHERE string is built from that empty value.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // Loads the first list for the account passed to the constructor, which is empty when
            // none was given.
            if (!MyFormJournalOrder.ListFillData(ActiveDatabase, ref this.DataTable, MyDPCCstruct, this.AccountForStatement, 0, 0))
            {
                // A failed first load only shows the error; Init goes on to bind the grid with
                // whatever DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Creates the description table's columns; the row added next must follow that column
            // order.
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionRelation);
            // Adds a description for the ID column, which must be in place before the table is
            // bound below.
            FieldDescriptionRelation.Rows.Add(new Object[] { "ID" ,"ID","ID","","","",false,true,false,false,ColumnEditTypeENUM.Auto});
            // Column captions are translated using this form's namespace as the resource source.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Binds DataTable with the saved filter and sort, and passes the tool strips and the
            // Tools menu item to the grid.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescriptionRelation, MyFormJournalOrder.ViewName,
                this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, this.toolsToolStripMenuItem,
                TaskMenuGUID);
            // Runs after SetDataSourse, because ChangeEquivalentColumns works on treeGridView1's
            // columns, which exist only once the grid is bound.
            this.TranslateMDIForm();

            // Translates the label rows of the first load, since the grid refresh path that
            // normally does this has not run yet.
            TranslateStartAndFinalRecord();

            // Resets the cursor in the same way it was set at the start of Init: Cursor.Current
            // for Work mode, Application.UseWaitCursor otherwise.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors collected on the database object during Init.
            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Sets which DPCC tabs and options the control offers. Zero results are always shown, and
        /// internal turns are always excluded.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            // All four tabs (period, currency, cost centre, cost unit) are offered, with one
            // currency chosen at a time.
            this.MyDPCCstruct.ShowDiapazonTab = true;
            this.MyDPCCstruct.ShowCurrencyTab = true;
            this.MyDPCCstruct.ShowCostCentreTab = true;
            this.MyDPCCstruct.ShowCostUnitTab = true;
            this.MyDPCCstruct.ShowDiapazon = true;
            this.MyDPCCstruct.ShowDiapazonSplit = true;
            this.MyDPCCstruct.ShowConsolidateCurrencies = true;
            this.MyDPCCstruct.ChooseOneCurrency = true;
            this.MyDPCCstruct.ShowCrossRateCheckBox = false;
            
            // The zero-results and internal-turns checkboxes are hidden, so the forced values
            // below cannot be changed by the user.
            this.MyDPCCstruct.ShowZeroResultsCheckBox = false;
            this.MyDPCCstruct.ShowZeroResults = true;

            // Stock values can be toggled by the user; HideColumns shows or hides the three stock
            // columns from this flag.
            this.MyDPCCstruct.ShowStockValuesCheckBox = true;

            this.MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            this.MyDPCCstruct.IncludeInternalTurns = false;
            this.MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            this.MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;

            // Both equivalent checkboxes are offered; HideColumns reads ShowEquivalent and
            // ShowEquivalent2 only when CurrenciesIDs is neither "0" nor "-1".
            this.MyDPCCstruct.ShowEquivalentCheckBox = true;
            this.MyDPCCstruct.ShowEquivalentCheckBox2 = true;

            // The struct goes in by ref. AdditionalParameters is then set on the control's copy,
            // which RefreshGrid copies back before every reload.
            this.oucdpcc1.InitOUCDPCC(ActiveDatabase, this.MyORIS_Interface, ref this.MyDPCCstruct);
            // The account travels to the DPCC control as an XML element inside
            // AdditionalParameters.
            this.oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Account>" + this.oucComboButton1.textBox1.Text + "</Account>";
        }

        /// <summary>
        /// Rebuilds the list for the current account and DPCC settings. It runs inside the grid's
        /// BeforeRefreshGrid or AfterConstructFilter event, which then hands DataTable back to the
        /// grid.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table reference is dropped before ListRefresh fills the field through ref,
            // so a failed refresh leaves no stale rows in this field.
            this.DataTable = null;

            // A forced collection runs only when the database setting EnableLaunchGCC is "1".
            if (this.ActiveDatabase.EnableLaunchGCC == "1")         
            {
                GC.Collect();
            }

            // The account is written into AdditionalParameters before the struct is copied back,
            // so the list is read with the account currently typed in the box.
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Account>" + oucComboButton1.textBox1.Text + "</Account>";
            // Takes the struct from the DPCC control, so period, currency or cost centre changes
            // made in the control apply to this refresh and to HideColumns.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            // The list is read for the account number currently in the box, with the settings just
            // copied from the control.
            MyFormJournalOrder.ListRefresh(ref this.DataTable, this.oucComboButton1.textBox1.Text, this.MyDPCCstruct);
            // Errors are shown after every refresh; the steps below still run.
            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            // Label rows are translated before the grid shows the table, because ListRefresh
            // returns them untranslated.
            TranslateStartAndFinalRecord();
            // Column visibility is reapplied from the struct copied above, so a currency change in
            // the control shows or hides the matching columns.
            this.HideColumns();
        }

        /// <summary>
        /// Rows with an empty CorrAccountID carry a label in the Correspondent account column that
        /// is translated here. Nothing is translated unless the table has at least two rows. The
        /// first row's label is translated whatever its CorrAccountID holds.
        /// </summary>
        private void TranslateStartAndFinalRecord()
        {
            if (DataTable.Rows.Count >= 2)
            {
                DataTable.Rows[0]["Correspondent account"] = this.MyVELVETRO_Tools.TranslateString(DataTable.Rows[0]["Correspondent account"].ToString(), this.MyORIS_Interface, "JaldaDor");

                foreach (DataRow Row in this.DataTable.Rows)
                {
                    if (Row["CorrAccountID"].ToString() == "")
                    {
                        Row["Correspondent account"] = this.MyVELVETRO_Tools.TranslateString(Row["Correspondent account"].ToString(), this.MyORIS_Interface, "JaldaDor");
                    }
                }
            }
        }

        /// <summary>
        /// Part of the TranslateMDI interface. Translates the form's captions, keeps the returned
        /// resource manager in LocRM, then adjusts the equivalent columns of the grid from the
        /// register currencies and the current struct.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, this.MyORIS_Interface);
            MyVELVETRO_Tools.ChangeEquivalentColumns(dataTreeGridView1.treeGridView1, this.MyORIS_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }
        
        /// <summary>
        /// Called from outside when the global period changes. Only the dates are taken from it;
        /// currency and cost centre stay as the user left them.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            // rereading global DPCC
            string globalperiod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(globalperiod);
            MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
            MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;

            // The control is re-initialised by ref so it shows the new dates; its summary text is
            // then rebuilt.
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyORIS_Interface, ref this.MyDPCCstruct);
            oucdpcc1.SetStructToRichText();
            // Reloads through the grid, so BeforeRefreshGrid copies the struct back and
            // HideColumns runs again.
            this.dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Selects the rows whose IDs the caller put in SelectedIDs before showing. The bold font
        /// is rebuilt because the grid font may have changed since Init.
        /// </summary>
        private void FormJournalOrder_Load(object sender, EventArgs e)
        {
            // Shows errors collected during construction, such as an Init failure recorded on the
            // database object.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Select all rows from list passed from caller.
            this.dataTreeGridView1.treeGridView1.Select();
            // The caller's comma list is matched against the IDFieldName column; an empty list
            // selects nothing.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1,
                        MyFormJournalOrder.IDFieldName);

            // In case the user selected different grid font and it is changed form initial one ...
            BoldFont = new Font(dataTreeGridView1.Font, FontStyle.Bold);
        }

        /// <summary>
        /// In Work mode, each change in the DPCC control is saved at once so the next opening
        /// restores it.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Saved under the same key Init reads, so the next Work window on this database
                // starts with these settings.
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), this.MyORIS_Interface);
            }

            // The refresh copies the struct back from the control, so the new settings apply to
            // the list.
            dataTreeGridView1.RefreshGrid();
            // HideColumns runs again after the refresh, using the struct the refresh just copied.
            this.HideColumns();
            
        }

        /// <summary>
        /// The grid asks for data here. Whatever DataTable holds after RefreshGrid becomes the
        /// grid's source, so call dataTreeGridView1.RefreshGrid rather than this method to reload.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Holds the wait cursor while RefreshGrid queries the database.
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
            // Focus returns to the grid after each reload.
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// The new filter is kept for saving on close, and the list is rebuilt. The WHERE string
        /// itself is refreshed only in Work mode.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The new filter is kept in FilterXML, which FormClosed saves in Work mode.
            FilterXML = e.FilterXML;
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            }
            RefreshGrid();
            
            // The rebuilt table goes back to the grid through the args, in the same way as in
            // BeforeRefreshGrid.
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds a comma list of the chosen IDs in selection order, and SelectedID keeps the last
        /// one. For example, rows with IDs 5 and 9 give "5,9" and SelectedID 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first so a previous choice cannot survive when nothing is selected.
            SelectedIDs = "";

            // Get ID for Selected Record
            int[] SelectedRowsIndex = dataTreeGridView1.GetSelectedRowIndexes();
            // Row indexes from GetSelectedRowIndexes are used directly as SourceDataTable row
            // indexes.
            if (SelectedRowsIndex != null && SelectedRowsIndex.Length > 0)
            {
                for (int i = 0; i < SelectedRowsIndex.Length; i++)
                {
                    if (SelectedIDs != "") { SelectedIDs = SelectedIDs + ","; }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndex[i]][MyFormJournalOrder.IDFieldName];
                    // GetIntValue converts the cell text; SelectedID ends up holding the ID of the
                    // last index in the array.
                    SelectedID = this.MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndex[i]][MyFormJournalOrder.IDFieldName].ToString());

                }
            }

            // With nothing selected, the grid signals the user and the form stays open with
            // SelectedIDs empty.
            if (SelectedRowsIndex == null || SelectedRowsIndex.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // OKClicked is set before Close because FormClosed reads it when raising
            // GetJournalOrderID.
            OKClicked = true;
            // DialogResult OK tells a ShowDialog caller that a choice was made.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes without setting OKClicked, so GetJournalOrderID still fires, with false and
            // the current SelectedIDs.
            Close();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// After the style dialog, the currency and stock rules are applied again, since the style
        /// may have changed column visibility; the tool strip Style button does the same.
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Every refresh goes through the grid, which raises BeforeRefreshGrid, rather than
            // calling the private RefreshGrid directly.
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            // The sort dialog's result arrives in AfterConstructSort, which keeps it for saving on
            // close.
            dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stored here; FormClosed saves it under the key for the show mode.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Keys act only when not in Work mode. Escape closes the form, and Enter chooses only
        /// while the Choose button is in use.
        /// </summary>
        private void FormJournalOrder_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on in the designer, so the form sees these keys before the focused
            // control does.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // The handler is called directly with null arguments; buttonOK_Click does not read
                // sender or e.
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Only a newly created style is saved, and column visibility is reapplied because the
        /// style may have changed it.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Restyling resets column visibility, so HideColumns runs again after it.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                this.HideColumns();
            }
        }

        /// <summary>
        /// The printed header repeats the DPCC summary and the account number and name.
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // For example, with the link label reading Account, the box holding 1010 and the name
            // label Cash, the header ends with "Account: 1010 Cash" after the DPCC summary.
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text + this.linkLabel1.Text + ": " + this.oucComboButton1.textBox1.Text.Trim() + " " + this.LabelAccountName.Text.Trim();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// Shared by the tool strip button and the menu item.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Drill-down and miscellaneous actions receive the DPCC settings currently shown in the
        /// control.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // The control's copy is passed, so settings changed in the control but not yet
            // reloaded are what the drill-down receives.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// Handles a value returned by an additional grid button. "-1" asks for a reload. Any other
        /// value is treated as a comma list of entry IDs whose rows are read again and merged into
        /// the grid's table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    this.dataTreeGridView1.Invoke((MethodInvoker)delegate() { this.dataTreeGridView1.RefreshGrid(); });
                }
                return;
            }
            Entries Entry = new Entries();
            DataTable Dtbl = new DataTable();
            // The IDs are placed into an IN list, so "4,8" gives a condition of the form
            // IDFieldName IN (4,8), read with the control's current DPCC settings.
            Entry.ListFillData(ActiveDatabase, ref Dtbl, oucdpcc1.MyDPCCstruct, 0, (Entry.IDFieldName + " IN (" + e.ReturnValue + ")"));
            // Stops when ShowErrorMessage returns true, so no rows are merged after a failed read.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }
            // Each ID in the comma list is synchronised on its own.
            String[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) { return; }
            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke((MethodInvoker)delegate() { 
                    DataTable Dtbl1 = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                       // Updates the one row with this ID in the grid's table from the freshly
                       // read table Dtbl.
                       MyVELVETRO_Tools.SynchronizeDataTableOneRecord(Dtbl, ref Dtbl1, Entry.IDFieldName, ReturnValues[i]);
                    }
                    // Redraws the grid so the merged rows appear.
                    this.dataTreeGridView1.Refresh();
                });
            }
        }

        /// <summary>
        /// The grid's own delete is always cancelled; this handler deletes whole transactions
        /// instead of single entries, and only after the user confirms. The confirmation defaults
        /// to No.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            e.Cancel = true;
            if (MessageBox.Show(this.MyVELVETRO_Tools.TranslateString("<T>This action will delete transaction with all entries!</T>\n\n<T>If you want delete only selected entry, do this from transaction update form.</T>\n\n<T>Delete transaction with all entries anyway?</T>", this.MyORIS_Interface, "JaldaDor"), this.MyVELVETRO_Tools.TranslateString("Delete transaction", this.MyORIS_Interface, "JaldaDor"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Collects each distinct transaction ID once, in a slot array as long as the
                // number of selected rows, where 0 marks an unused slot. For example, rows with
                // transaction IDs 7, 7 and 12 give [7, 12, 0].
                int[] OA_TransactionsIDs = new int[e.RowsForDelete.Length];
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    int ID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]]["OA_TransactionsID"].ToString());
                    for (int j = 0; j < e.RowsForDelete.Length; j++)
                    {
                        if (OA_TransactionsIDs[j] == 0)
                        {
                            OA_TransactionsIDs[j] = ID;
                            break;
                        }
                        if (OA_TransactionsIDs[j] == ID)
                        {
                            break;
                        }
                    }
                }
                // The progress range is the number of selected rows, although the loop stops at
                // the first empty slot.
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    MyORIS_Interface.Progress(i);
                    // The first 0 marks the end of the distinct IDs, so the loop stops there
                    // rather than running to the end of the array.
                    if (OA_TransactionsIDs[i] == 0)
                    {
                        break;
                    }
                    // Deletion stops at the first transaction that fails to delete. Transactions
                    // deleted before it stay deleted, and their rows stay removed from the grid.
                    if (!MyTransaction.Delete(OA_TransactionsIDs[i], ActiveDatabase, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                        break;
                    }
                    // The transaction's rows are removed from the grid's table at once, so the
                    // display matches what was deleted even if a later delete fails.
                    deleteEntriesFromList(OA_TransactionsIDs[i].ToString());
                }
                MyORIS_Interface.ProgressFinish();
                // Reloads from the database at the end, which also runs HideColumns and the label
                // translation.
                dataTreeGridView1.RefreshGrid();
            }
        }

        /// <summary>
        /// Removes from the grid's table every row of one transaction; for example, "12" removes
        /// all rows whose OA_TransactionsID equals 12.
        /// </summary>
        private void deleteEntriesFromList(String OA_TransactionsID)
        {
            // The ID is compared as a quoted value in the DataTable filter expression.
            // AcceptChanges then drops the rows marked Deleted, so later row indexes no longer
            // count them.
            foreach (DataRow row in dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'"))
            {
                row.Delete();
            }
            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {
            // Import through the grid is always cancelled; the message names the menu path to use
            // instead.
            e.Cancel = true;
            MessageBox.Show(this.MyVELVETRO_Tools.TranslateString("<T>For import transaction(s) use menu</T> [<T>Tasks</T>]-[<T>Accounting</T>]-[<T>Results</T>]-[<T>Transactions</T>].", this.MyORIS_Interface, "JaldaDor"), this.MyVELVETRO_Tools.TranslateString("Import", this.MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // The grid's insert is cancelled and replaced by action 0 of CallFormUpdate, which
            // adds a new transaction; Duplicate is passed on.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Action 0 adds, 1 updates and 2 (copy) does nothing. The current row's transaction and
        /// entry IDs are read only for actions above 0, and both must parse as integers.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2) { return; }//Copy action

            // The column and row index are read before any form opens.
            int SelectedColIndex = dataTreeGridView1.GetGridViewColIndex();
            int SelectedRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int TransactionsID = 0;
            int EntriesID = 0;
            string ColumnName = "";

            if (pUpdateAction > 0)
            {
                // Both IDs are read from the current row and parsed with int.Parse, which throws
                // on text that is not an integer.
                TransactionsID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
                EntriesID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_EntriesID"].ToString());
                // The name of the current column is passed to the update form.
                ColumnName = dataTreeGridView1.treeGridView1.Columns[SelectedColIndex].Name;
            }
            int ResultTransactionID = TransactionsID;
            // Result 0 opens the update form; result 1 refreshes at once using the transaction ID
            // the call may have changed. Any other result does nothing.
            int i = MyAccountingTools.ShowMessageBeforeUpdateTransaction(pUpdateAction, ActiveDatabase, MyORIS_Interface, EntriesID, Duplicate, ref ResultTransactionID);
            if (i == 0)
            {
                // The update form gets the IDs from the row, not ResultTransactionID. It is shown
                // without a dialog, so the list refreshes later through GetTransactionUpdateID.
                FormTransactionsUpdate FormTransactionsUpdate1 = new FormTransactionsUpdate(pUpdateAction, TransactionsID, ActiveDatabase, MyORIS_Interface, EntriesID, ColumnName);
                // The subscription is what refreshes this list after the update form is confirmed.
                FormTransactionsUpdate1.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
                FormTransactionsUpdate1.Show();
            }
            else if (i == 1)
            {
                RefreshTransactionRecords(pUpdateAction, ResultTransactionID.ToString());
            }
        }

        /// <summary>
        /// Called by the update form; nothing happens unless that form was confirmed.
        /// </summary>
        private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                RefreshTransactionRecords(e.UpdateAction, e.IDValue);
            }
        }

        /// <summary>
        /// Does nothing while no account is entered. Actions 0 and 1 reload the whole grid after a
        /// successful fetch. The saved cursor position is restored only for other actions or after
        /// a failed fetch.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            if (oucComboButton1.textBox1.Text == "") { return; }
            int SelectedColIndex = dataTreeGridView1.GetGridViewColIndex();
            int SelectedRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            OA_BusinessObject.Entries AccountEntry = new OA_BusinessObject.Entries();
            DataTable TempDataTable = new DataTable();
            // Reads the transaction's entries with an empty DPCC struct. For ID 42, the condition
            // is [OA_TransactionsID]=42; the fetch serves only to check that the read succeeds.
            if (AccountEntry.ListFillData(ActiveDatabase, ref TempDataTable, new GalmeBex.DPCCstruct(), 0, "[OA_TransactionsID]=" + e_IDValue))
            {
                if (e_UpdateAction == 0)
                {
                    // Adds and updates both reload the whole grid.
                    dataTreeGridView1.RefreshGrid();
                    return;
                }
                else if (e_UpdateAction == 1)
                {
                    dataTreeGridView1.RefreshGrid();
                    return;
                }
            }
            else
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            } 
            // Reached only for other actions or after a failed fetch, so the cursor position saved
            // at the start is restored.
            dataTreeGridView1.CurrentRowIndex = SelectedRowIndex;
            dataTreeGridView1.CurrentColumnIndex = SelectedColIndex;
        }

        /// <summary>
        /// The log is always opened here instead of the grid's own. It is the log of the row's
        /// transaction, with ID 0 when no row is current.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int OA_TransactionsID = 0;
            if (e.RowIndex >= 0)
            {
                // The transaction ID comes from the row at e.RowIndex, parsed with int.Parse.
                OA_TransactionsID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            // The record log is opened for the OA_Transactions table and the chosen transaction
            // ID.
            Form FormRecordLog = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", OA_TransactionsID);
            // The log's owner is the parent form returned by GetParentForm.
            FormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            FormRecordLog.Show();
        }

        /// <summary>
        /// Editing is always cancelled in the grid and routed to the transaction update form. The
        /// first row is never opened for editing.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            // Row 0 is skipped. It is one of the label rows that TranslateStartAndFinalRecord
            // translates.
            if (dataTreeGridView1.CurrentRowIndex == 0) { return; }
            if (dataTreeGridView1.CurrentRowIndex == dataTreeGridView1.SourceDataTable.Rows.Count - 1) { return; }//Ignore last removed row
            // Action 1 opens the update form for the current row's transaction and entry.
            CallFormUpdate(1, false, false);
        }


        /// <summary>
        /// Rows with no corresponding account, or with ID "1", are drawn bold. Any parse or lookup
        /// failure in this handler is swallowed, so the cell keeps its default look.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {

                // The displayed row index is mapped to a SourceDataTable index with GetTableIndex
                // before the row is read.
                int RowIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow ORow = dataTreeGridView1.SourceDataTable.Rows[RowIndex];

                string CorraccountID = ORow["CorrAccountID"].ToString();
                string ID = ORow["ID"].ToString();
                // Label rows, which have an empty CorrAccountID, and the row with ID "1" are drawn
                // in BoldFont.
                if (CorraccountID == "" || ID == "1")
                {
                    e.CellStyle.Font = BoldFont;
                }

                // The cell's column name selects the rule below; columns not listed keep the
                // grid's default style.
                string ColumnName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
                switch (ColumnName)
                {
                    case "Debit balance":
                    case "Debit equivalent balance":
                    case "Debit equivalent2 balance":
                        // For accounts of type 1, any nonzero debit balance is shown in red.
                        // Credit balances are checked the same way for type 0 below.
                        if (MyFormJournalOrder.AccountType.ToString() == "1" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Red;
                        }
                        break;

                    case "Credit balance":
                    case "Credit equivalent balance":
                    case "Credit equivalent2 balance":
                        if (MyFormJournalOrder.AccountType.ToString() == "0" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Red;
                        }
                        break;

                    case "Documental confirm":
                        try
                        {
                            // Values that are not a boolean fall into the inner catch, and the
                            // cell keeps its raw value.
                            if (!DBNull.Value.Equals(ORow[e.ColumnIndex]) && Boolean.Parse(ORow[e.ColumnIndex].ToString()))
                            {
                                // True values are replaced by an image from the project resources,
                                // and false or empty values by an empty image.
                                e.Value = Properties.Resources.Documentaconfirm;
                            }
                            else
                            {
                                e.Value = Properties.Resources.EmptyImage;
                            }
                        }
                        catch { }
                        break;

                    case "Delay":
                        // Unlike "Documental confirm", there is no inner try here. A value that is
                        // not a boolean goes to the outer catch, and the rest of the formatting
                        // for that cell is skipped.
                        if (!DBNull.Value.Equals(ORow[e.ColumnIndex]) && Boolean.Parse(ORow[e.ColumnIndex].ToString()))
                        {
                            e.Value = Properties.Resources.Delay;
                        }
                        else
                        {
                            e.Value = Properties.Resources.EmptyImage;
                        }
                        break;

                    case "Stock balance":
                        // For type 0 accounts, only a negative stock balance turns red, not any
                        // nonzero value.
                        if (MyFormJournalOrder.AccountType.ToString() == "0" && double.Parse(e.Value.ToString()) < 0)
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Red;
                        }
                        break;

                    case "Correspondent account":
                        //set account back color
                        if (!DBNull.Value.Equals(ORow["Correspondent account back color"]))
                        {
                            // The back colour is stored as a packed ARGB integer and is reused for
                            // the selection, so the colour stays visible on selected rows.
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(Int32.Parse(ORow["Correspondent account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }

                        // Category picks the fore colour. "1" is split by Item type ("0", "1" or
                        // any other value), and "2" is split by Is person. Any other category
                        // keeps the grid's default colours.
                        switch (ORow["Category"].ToString())
                        {
                            case "0":
                                e.CellStyle.ForeColor = Color.Black;
                                // Category "0" gets black text that turns white when selected.
                                e.CellStyle.SelectionForeColor = Color.White;
                                break;
                            case "1":
                                if (ORow["Item type"].ToString() == "0")
                                {
                                    //is commodity
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                }
                                else
                                {
                                    if (ORow["Item type"].ToString() == "1")
                                    {
                                        //is fixed assets
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                                    }
                                    else
                                    {
                                        //is service
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                                    }
                                }
                                break;
                            case "2":
                                if (ORow["Is person"].ToString() == "True")
                                {
                                    //is person
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.PersonForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.PersonSelectionForeColor;
                                }
                                else
                                {
                                    //is organization
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.OrganzationForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.OrganzationSelectionForeColor;
                                }
                                break;
                        }
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Bold copy of the grid font, created in Init and again in Load, and applied to label rows
        /// in CellFormatting.
        /// </summary>
        Font BoldFont;

        private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {

        }

        /// <summary>
        /// One handler serves three cases: filling the drop-down list, the browse button, and
        /// Return or Tab in the box.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {

            // 3 Possibles actions
            // a. Filling combo list
            // b. Button pressed
            // c. Specific key pressed

            // a. Filling combo list
            if (e.FillComboListValueNeeded)
            {
                // The list is cleared before the query, so a failed query leaves it empty.
                e.ComboList.Clear();

                // Matches accounts whose number starts with the typed text, or whose name contains
                // it, case-insensitively. The list is capped at ComboButtonListItemsCount, and '╚'
                // is the escape character for the LIKE patterns.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Account]) LIKE N'" + this.MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + this.MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // For example, a row with Account 1010 and Name Cash becomes the item "1010 -
                // Cash" with the value "1010".
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each item shows "number - name", and its value column holds the number
                    // alone.
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
                                                        ListForBrows.Rows[i]["Account"].ToString()});
                }
            }


            // b. Button pressed
            else if (e.ButtonClicked)
            {
                // The value is trimmed before it is used in the chooser's filter. A cancelled
                // chooser leaves the box, the label and the grid unchanged.
                string TextBoxValue = e.ComboBoxValue.Trim();

                // Opens the account list in selection mode, pre-filtered to numbers starting with
                // the typed text; the filter is empty when the box is empty.
                FormAccounts FormAccounts1 = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase,MyORIS_Interface,
                    MyAccount.ID.ToString(),
                    TextBoxValue == "" ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + MyORIS_Tools.CorrectForTSQLLike(TextBoxValue) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + TextBoxValue + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>"
                    ,"", true, true);
                // When used as Choose form has to be showed as Dialog not as Form
                if (FormAccounts1.ShowDialog() == DialogResult.OK)
                {
                    // The chooser's selection replaces AccountID whatever the box held before.
                    AccountID = FormAccounts1.SelectedID;
                    // An ID of 0 from the chooser clears the account, and the grid is still
                    // refreshed.
                    if (AccountID == 0)
                    {
                        oucComboButton1.textBox1.Text = "";
                        LabelAccountName.Text = "";
                    }
                    else
                    {
                        // The account is looked up by ID to fill both the number in the box and
                        // the name label.
                        MyAccount.GetByID(AccountID, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                        }
                        else
                        {
                            oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                            LabelAccountName.Text = MyAccount.AccountName;
                        }
                    }
                    // The grid reloads for the new box value, including after the account was
                    // cleared.
                    dataTreeGridView1.RefreshGrid();
                }
            }

            // c. Specific key pressed
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // An empty box only clears the name label, and the grid is not reloaded.
                if (oucComboButton1.textBox1.Text == "")
                {
                    LabelAccountName.Text = "";
                    return;
                }
                // The typed number is looked up; an error leaves the box as typed and skips the
                // refresh.
                MyAccount.Get(oucComboButton1.textBox1.Text, ActiveDatabase, true);
                if (ActiveDatabase.IsError())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                }
                else
                {
                    this.AccountID = MyAccount.ID;
                    // An ID of 0 means the number was not found, so the box and label are cleared
                    // before the refresh.
                    if (this.AccountID == 0)
                    {
                        LabelAccountName.Text = "";
                        oucComboButton1.textBox1.Text = "";
                    }
                    else
                    {
                        LabelAccountName.Text = MyAccount.AccountName;
                        oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                    }
                    dataTreeGridView1.RefreshGrid();
                }
                // After Return or Tab, focus moves to the grid, including after a failed lookup.
                dataTreeGridView1.Focus();
            }
        }

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Delegates to the grid; the grid's insert handling in this class is in BeforeInsert.
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Delegates to the grid; editing in this class is handled in BeforeUpdate.
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // Delegates to the grid; deletion in this class is handled in BeforeDelete and its
            // progress handlers.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Filter and sort are saved under separate keys for Work and selection use, and those keys
        /// must match the ones read in Init. The event is raised last, so subscribers see the final
        /// SelectedIDs and OKClicked.
        /// </summary>
        private void FormJournalOrder_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, this.MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, this.MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, this.MyORIS_Interface);
            }
            // The grid style is saved on every close, in both show modes.
            dataTreeGridView1.SaveGridStyle();
            // Saves the form options; Shown restores them with SetFormOptionsFromUI under the same
            // form name.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);
            OnGetJournalOrderID(new GetJournalOrderIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Columns missing from the current grid style are skipped, so a style that drops a column
        /// does not break HideColumns.
        /// </summary>
        private void RealHideColumns(String ColName, bool IsVisible)
        {
            // IsColumnExists is checked first, so a column that is not in the grid is simply
            // skipped.
            if (MyVELVETRO_Tools.IsColumnExists(this.dataTreeGridView1.treeGridView1, ColName))
            {
                this.dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
            }
        }

        /// <summary>
        /// Column visibility follows CurrenciesIDs. "0" shows only the equivalent columns. "-1"
        /// shows only the equivalent2 columns. Any other value shows the amount and balance
        /// columns, with each equivalent group governed by its own flag. Stock columns follow
        /// ShowStockValues in every case. Errors are recorded on the database object, not thrown.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                RealHideColumns("Debit stock", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Credit stock", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Stock balance", this.MyDPCCstruct.ShowStockValues);
                // Tested in this order: "0", then "-1", then every other value. For example,
                // CurrenciesIDs "5" with ShowEquivalent true and ShowEquivalent2 false shows
                // amounts, balances and equivalents, and hides the equivalent2 columns.
                if (this.MyDPCCstruct.CurrenciesIDs == "0")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit amount", false);
                    RealHideColumns("Credit amount", false);
                    RealHideColumns("Debit equivalent balance", true);
                    RealHideColumns("Credit equivalent balance", true);
                    RealHideColumns("Debit equivalent", true);
                    RealHideColumns("Credit equivalent", true);
                    RealHideColumns("Debit equivalent2 balance", false);
                    RealHideColumns("Credit equivalent2 balance", false);
                    RealHideColumns("Debit equivalent2", false);
                    RealHideColumns("Credit equivalent2", false);
                }
                else if (this.MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit amount", false);
                    RealHideColumns("Credit amount", false);
                    RealHideColumns("Debit equivalent balance", false);
                    RealHideColumns("Credit equivalent balance", false);
                    RealHideColumns("Debit equivalent", false);
                    RealHideColumns("Credit equivalent", false);
                    RealHideColumns("Debit equivalent2 balance", true);
                    RealHideColumns("Credit equivalent2 balance", true);
                    RealHideColumns("Debit equivalent2", true);
                    RealHideColumns("Credit equivalent2", true);
                }
                else
                {
                    RealHideColumns("Debit balance", true);
                    RealHideColumns("Credit balance", true);
                    RealHideColumns("Debit amount", true);
                    RealHideColumns("Credit amount", true);
                    RealHideColumns("Debit equivalent balance", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent balance", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Debit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Debit equivalent2 balance", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2 balance", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Debit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only recorded here; they appear at the next ShowErrorMessage, such as
                // the one after each refresh.
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Opens the account whose number is in the box, with quotes doubled for the SQL literal.
        /// Nothing opens when no account matches.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The value passed to the query has its quotes doubled: a box holding A'1 is searched
            // as N'A''1'. Both connections are passed, together with the command timeout.
            string AccountID = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = N'" + oucComboButton1.textBox1.Text.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            if (AccountID != "")
            {
                // Opens the account update form with action 1 for the found ID, parsed with
                // int.Parse.
                FormAccountsUpdate f = new FormAccountsUpdate(1, int.Parse(AccountID), 0, ActiveDatabase, MyORIS_Interface, null);
                f.Show();
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A click on the main part of the drill-down button opens its drop-down list.
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// The progress bar is started only on the grid's first call and is then advanced once per
        /// call.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                // The progress range is the number of rows the grid is about to delete.
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyORIS_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress bar started in BeforeStartDelete.
            MyORIS_Interface.ProgressFinish();
        }

        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// When the account strip has focus, the account number is copied as text instead of the
        /// grid records.
        /// </summary>
        private void CopyToClipboard()
        {
            // The account box sits inside splitContainer1, so this check picks the account strip.
            if (this.ActiveControl == this.splitContainer1)
            {
                // The copy argument is false, so the text is not required to stay on the clipboard
                // after the application exits.
                Clipboard.SetDataObject(this.oucComboButton1.textBox1.Text, false);
                return;
            }
            // Otherwise the marked grid records are copied.
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void FormJournalOrder_ForeColorChanged(object sender, EventArgs e)
        {
            DataTable = null;
            ListForBrows = null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyORIS_Tools.Dispose();
            this.MyFormJournalOrder.Dispose();
            this.MyTransaction.Dispose();
            this.MyAccount.Dispose();
            this.MyJaldaDorTools.Dispose();
            this.dataTreeGridView1.Dispose();

            // Garbage Collector
            if (this.ActiveDatabase.EnableLaunchGCC == "1")         
            {
                GC.Collect();
            }
        }

        private void FormJournalOrder_Shown(object sender, EventArgs e)
        {
            // Restores the form options saved in FormClosed, once the form is on screen.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyORIS_Interface);
        }

        private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CollapsAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ExpandAll();
        }

        /// <summary>
        /// Exported columns get the same equivalent column names as the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Export uses the same register currencies and struct as TranslateMDIForm, so exported
            // headers match the grid's.
            MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, MyORIS_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: controls, menu shortcuts and event wiring. Init later moves and resizes
        /// several of these controls, and shows or hides the tool strips and buttons, according to
        /// the show mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.collapsAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.oucdpcc1 = new VELVETRO.OUCDPCC();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.LabelAccountName = new System.Windows.Forms.Label();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(489, 24);
            this.menuStrip1.TabIndex = 26;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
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
            this.toolStripSeparator1,
            this.collapsAllToolStripMenuItem,
            this.expandAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator3,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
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
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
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
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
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
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(168, 6);
            // 
            // collapsAllToolStripMenuItem
            // 
            this.collapsAllToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.CollapsAll;
            this.collapsAllToolStripMenuItem.Name = "collapsAllToolStripMenuItem";
            this.collapsAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.collapsAllToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.collapsAllToolStripMenuItem.Text = "Collaps all";
            this.collapsAllToolStripMenuItem.Click += new System.EventHandler(this.collapsAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.ExpandAll;
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.expandAllToolStripMenuItem.Text = "Expand all";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(168, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(168, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            this.drillDownToolStripMenuItem.Click += new System.EventHandler(this.drillDownToolStripMenuItem_Click);
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(2, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(156, 25);
            this.toolStripAction.TabIndex = 27;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            this.toolStripAction.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripAction_ItemClicked);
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
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonSort,
            this.toolStripButtonFilter,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(128, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(253, 25);
            this.toolStripTools.TabIndex = 28;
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
            this.toolStripButtonDrillDown.Click += new System.EventHandler(this.toolStripButtonDrillDown_Click);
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
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // oucdpcc1
            // 
            this.oucdpcc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucdpcc1.BackColor = System.Drawing.Color.Transparent;
            this.oucdpcc1.Location = new System.Drawing.Point(2, 1);
            this.oucdpcc1.Name = "oucdpcc1";
            this.oucdpcc1.Size = new System.Drawing.Size(487, 56);
            this.oucdpcc1.TabIndex = 0;
            this.oucdpcc1.WizardDTID = 0;
            this.oucdpcc1.WizardObjectID = 0;
            this.oucdpcc1.OUCCDPCCChanged += new VELVETRO.OUCCDPCCEventHandler(this.oucdpcc1_OUCCDPCCChanged);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(2, 1);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(80, 21);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Account";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // LabelAccountName
            // 
            this.LabelAccountName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelAccountName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelAccountName.Location = new System.Drawing.Point(3, 3);
            this.LabelAccountName.Name = "LabelAccountName";
            this.LabelAccountName.Size = new System.Drawing.Size(257, 23);
            this.LabelAccountName.TabIndex = 40;
            this.LabelAccountName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(86, 3);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(130, 23);
            this.oucComboButton1.TabIndex = 1;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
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
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 92);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(489, 217);
            this.dataTreeGridView1.TabIndex = 5;
            this.dataTreeGridView1.TabStop = false;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.BeforeStartExport += new VELVETRO.BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
            this.dataTreeGridView1.BeforeImport += new VELVETRO.BeforeImportEventHandler(this.dataTreeGridView1_BeforeImport);
            this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeShowLog += new VELVETRO.BeforeShowLogEventHandler(this.dataTreeGridView1_BeforeShowLog);
            this.dataTreeGridView1.BeforePrint += new VELVETRO.BeforePrintEventHandler(this.dataTreeGridView1_BeforePrint);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.DrillDownButtonClick += new VELVETRO.DrillDownButtonClickEventHandler(this.dataTreeGridView1_DrillDownButtonClick);
            this.dataTreeGridView1.MisceleniousButtonClick += new VELVETRO.MisceleniousButtonClickEventHandler(this.dataTreeGridView1_MisceleniousButtonClick);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            this.dataTreeGridView1.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataTreeGridView1_RowPrePaint);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(396, 312);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(294, 312);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 62);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.oucComboButton1);
            this.splitContainer1.Panel1.Controls.Add(this.linkLabel1);
            this.splitContainer1.Panel1MinSize = 220;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.LabelAccountName);
            this.splitContainer1.Size = new System.Drawing.Size(489, 28);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 41;
            // 
            // FormJournalOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 338);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.oucdpcc1);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 369);
            this.Name = "FormJournalOrder";
            this.Text = "Journal order";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormJournalOrder_FormClosed);
            this.Load += new System.EventHandler(this.FormJournalOrder_Load);
            this.Shown += new System.EventHandler(this.FormJournalOrder_Shown);
            this.ForeColorChanged += new System.EventHandler(this.FormJournalOrder_ForeColorChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormJournalOrder_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Hidden in the designer. Its Tools item is passed to the grid in SetDataSourse.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        /// <summary>
        /// Hidden in the designer and made visible by Init in selection use, with the other two
        /// tool strips placed after it.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        /// <summary>
        /// Passed to the grid in SetDataSourse, together with the miscellaneous strip.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        /// <summary>
        /// DPCC control that holds the copy of the struct the user edits; RefreshGrid and the
        /// drill-down handlers read its MyDPCCstruct.
        /// </summary>
        private VELVETRO.OUCDPCC oucdpcc1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        /// <summary>
        /// Shows the account name. It is cleared whenever the account is unknown or the box is
        /// emptied.
        /// </summary>
        private System.Windows.Forms.Label LabelAccountName;
        /// <summary>
        /// Account box. Its inner textBox1 holds the account number that RefreshGrid, the print
        /// header, the link label and the clipboard copy all read.
        /// </summary>
        private VELVETRO.OUCComboButton oucComboButton1;
        /// <summary>
        /// Tree grid that shows the list. Its Before* events are routed to handlers in this class
        /// that cancel or redirect the grid's own actions.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// The Choose button. Its handler builds SelectedIDs and closes the form with DialogResult
        /// OK.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Holds the account box and link label in one panel and the account name label in the
        /// other.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem collapsAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
