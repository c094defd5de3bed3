/*
 * Shows the balances of one account, or of a comma-separated list of accounts, in a tree grid. It
 * runs either as an MDI child that keeps its period, filter, sort and report type in user
 * settings, or as a dialog opened for a given account where the user can pick rows with Choose. A
 * constructor stores the database and mode and calls Init, which lays out the controls, prepares
 * the period struct through INIT_MyDPCCstruct, loads the first rows with
 * AccountBalances.ListFillData and binds them with SetDataSourse. Later full reloads go through
 * dataTreeGridView1.RefreshGrid: the grid raises BeforeRefreshGrid, whose handler calls
 * RefreshGrid to rebuild DataTable from the current control values and hands it back. Load clears
 * InitializingProcess and sets FormAlreadyActivated, which the option handlers check before they
 * refresh. FormClosed saves settings, raises GetAccountBalancesID with the selection and disposes
 * the helpers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace JaldaDor
{
    public partial class FormAccountBalances : Form, VELVETRO.TranslateMDI, VELVETRO.RefreshGridMDIForm
    {
        /// <summary>
        /// Raised exactly once, from FormAccountBalances_FormClosed, so the opener receives the
        /// chosen IDs, whether OK was pressed, the grid's source table and its selected rows.
        /// </summary>
        public event GetAccountBalancesIDEventHandler GetAccountBalancesID;

        /// <summary>
        /// Standard raise helper: it does nothing when no handler is attached, so a form opened
        /// without a listener closes normally.
        /// </summary>
        protected virtual void OnGetAccountBalancesID(GetAccountBalancesIDEventArgs e)
        {
            if (GetAccountBalancesID != null)
            {
                GetAccountBalancesID(this, e);
            }
        }

        /// <summary>
        /// Passed unchanged to dataTreeGridView1.SetDataSourse together with the tool strips and
        /// the Tools menu item.
        /// </summary>
        private string TaskMenuGUID = "5B0C42FC-F68C-48E6-BDE7-4BE4C9A7780D";
        
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        /// <summary>
        /// Business object that loads and refreshes the balance rows; it also supplies StockUnit,
        /// SaleUnit, ItemUnitsView, IDFieldName and ViewName, which the unit box, the Choose button
        /// and the grid binding read after each load.
        /// </summary>
        private OA_BusinessObject.AccountBalances MyAccountBalances = new OA_BusinessObject.AccountBalances();
        private OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
        private OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();
        /// <summary>
        /// Scratch object used only to turn the global-period XML setting into a date, in Init and
        /// in RefreshGridMDIForm.
        /// </summary>
        private OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();
        /// <summary>
        /// Buffer filled by MyAccount.ListFillData each time the account box asks for its drop-down
        /// list.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Rows currently bound to the grid. RefreshGrid sets it to null and lets ListRefresh fill
        /// it again, and the BeforeRefreshGrid handler passes the new table back to the grid.
        /// </summary>
        private DataTable DataTable = new DataTable();


        
        /// <summary>
        /// Works in both directions: a caller can set it before Show so Load preselects those rows,
        /// and buttonOK_Click overwrites it with the chosen IDs joined by commas.
        /// </summary>
        public string SelectedIDs = "";
        public int SelectedID;
        /// <summary>
        /// 0 selects the expanded report (separate debit and credit balance columns) and 1 the
        /// compressed one (a single Balance column). -1 tells Init to read the value saved under
        /// the "ReprtType" setting, whose default is 1.
        /// </summary>
        private int ReportType = -1;
        
        /// <summary>
        /// Set only by buttonOK_Click after at least one row was selected; reported to the opener
        /// through GetAccountBalancesID.
        /// </summary>
        private bool OKClicked;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private int AccountID;
        /// <summary>
        /// One account number or a comma-separated list; the presence of a comma is what Init,
        /// RefreshGrid, GetItemFields and HideColumns test to switch to multi-account behaviour.
        /// </summary>
        private string AccountForBalances = "";
        /// <summary>
        /// Filter in XML form; Filter holds the WHERE text derived from it by
        /// GetWHERE_From_FilterXML. In MDI mode FilterXML is read from and saved back to the
        /// "CurrentFilter" setting.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Updated by dataTreeGridView1_AfterConstructSort and saved at close, under a different
        /// setting key for MDI and for dialog mode.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        /// <summary>
        /// Transaction left out of the balances. RefreshGrid passes it on only while the chosen
        /// date is not later than BalanceDate.
        /// </summary>
        private int ExcludeOA_TransactionsID;
        private bool IncludeBalanceDateTransactions = true;
        private string DBName;
        /// <summary>
        /// Initial state of checkBoxShowInSaleUnit in dialog mode; in MDI mode Init reads the
        /// checkbox state from settings instead.
        /// </summary>
        private bool BoxShowResultsInSaleUnit;
        /// <summary>
        /// Unit name the caller wants the results expressed in; Init passes it to the first load
        /// and preselects it in comboBoxUnits when it is not blank.
        /// </summary>
        private string ShowResultsIneUnit = "";

        /// <summary>
        /// Filled by TranslateMDIForm; the account-entry handler later reads LocRM.BaseName when it
        /// reports errors, so Init has to reach the translation step first.
        /// </summary>
        private ResourceManager LocRM;
        private bool isDBCompactEdition;

        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        Color NominalColor = Color.FromArgb(255, 255, 192);

        private int PrevRowIndex = -1;

        /// <summary>
        /// Date of the period struct as first loaded; RefreshGrid compares newer choices against it
        /// to decide whether ExcludeOA_TransactionsID still applies.
        /// </summary>
        private DateTime BalanceDate = DateTime.MinValue;

        /// <summary>
        /// When false, Init hides Choose and Close and the Enter key no longer triggers
        /// buttonOK_Click.
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// True from construction until FormAccountBalances_Load ends; the radio-button handlers
        /// return at once while it is set, so Init can check radioButtonCompressed without starting
        /// a reload.
        /// </summary>
        private bool InitializingProcess = true;

        /// <summary>
        /// Constructor used for the plain form: it leaves ReportType at -1, the account list empty
        /// and MyDPCCstruct unset, so Init takes them from saved settings when the mode is
        /// MDIChildForm.
        /// </summary>
        public FormAccountBalances(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            this.OAFormShowMode = pOAFormShowMode;

            this.ActiveDatabase = pActiveDatabase;

            this.DBName = pActiveDatabase.DatabaseName;

            // Only one of the two connection fields is filled, chosen by the database edition.
            if (this.isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Controls must exist before Init, which moves, resizes and binds them.
            InitializeComponent();

            this.ShowInTaskbar = true;

            // Any exception from Init is recorded in the database error list instead of escaping
            // the constructor; Load shows pending errors when the form opens.
            try
            {
                Init();
            }
            catch (Exception ex) 
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        private GalmeBex.DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Constructor used when the form is opened for a given account and period, usually as a
        /// selection dialog. Every optional argument is stored before Init runs, because Init reads
        /// them to lay out the form and to load the first rows.
        /// </summary>
        public FormAccountBalances(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, GalmeBex.DPCCstruct pDPCC, int pReportType = -1, string pAccount = "",
            int pExcludeOA_TransactionsID = 0, bool pIncludeBalanceDateTransactions = false, bool pShowChooseButton = true,
            bool pBoxShowResultsInSaleUnit = false, string pShowResultsIneUnit = "")
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            this.OAFormShowMode = pOAFormShowMode;

            this.ActiveDatabase = pActiveDatabase;

            this.MyDPCCstruct = pDPCC;

            this.ReportType = pReportType;
            this.AccountForBalances = pAccount;

            this.DBName = pActiveDatabase.DatabaseName;

            this.ExcludeOA_TransactionsID = pExcludeOA_TransactionsID;

            // Remembers the date passed in; Init later overwrites BalanceDate with
            // MyDPCCstruct.Date, which can differ when that date is DateTime.MinValue and gets
            // replaced by the full period end.
            this.BalanceDate = pDPCC.Date;

            this.IncludeBalanceDateTransactions = pIncludeBalanceDateTransactions;

            this.ShowChooseButton = pShowChooseButton;

            this.BoxShowResultsInSaleUnit = pBoxShowResultsInSaleUnit;

            this.ShowResultsIneUnit = pShowResultsIneUnit;

            if (this.isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            this.ShowInTaskbar = true;

            if (this.Owner == null) this.ShowInTaskbar = true;
            else this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }

            // Runs after Init, so the grid is already loaded; this block only resolves the account
            // number and name for display. A list with commas is shown as typed, without a lookup.
            if (MyDORVOTRO_Tools.GetStringValue(pAccount.Trim()) != "")
            {
                if (pAccount.IndexOf(',') == -1)
                {
                    oucComboButton1.textBox1.Text = pAccount;
                    // The third argument of Get is true here and in every other call in this
                    // class; errors are read afterwards from ActiveDatabase.IsError.
                    this.MyAccount.Get(oucComboButton1.textBox1.Text, this.ActiveDatabase, true);
                    if (this.ActiveDatabase.IsError())
                        this.MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, this.ActiveDatabase, "JaldaDor", true);
                    else
                    {
                        this.AccountID = MyAccount.ID;
                        // An ID of 0 means the number matched no account, so both the number box
                        // and the name label are cleared.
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
                    }
                }
                else
                    oucComboButton1.textBox1.Text = pAccount;

                dataTreeGridView1.Focus();
            }

        }

        /// <summary>
        /// Prepares the form in three stages: mode-specific layout and settings, then license and
        /// period rules applied to MyDPCCstruct, then the first data load and grid binding followed
        /// by column visibility, unit list and translation. The order matters because HideColumns
        /// and StockUnitBoxCompose read values that ListFillData and GetItemFields set.
        /// </summary>
        private void Init()
        {
            string TMPString;

            OA_BusinessObject.Tools MyTools;

            bool SetGlobalPeriod;
            string GlobalPeriod;


            // MDI child: the report type, the period struct and the sale-unit flag come from user
            // settings keyed by form name and database name, and the dialog buttons are hidden.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                ReportType = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("ReprtType", this.Name + "/" + DBName, "1", MyDORVOTRO_Interface, true));

                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
               
                // Grows the grid by one button height into the space freed by the hidden buttons.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                TMPString = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

                oucdpcc1.SetXML_ToDPCCstruct(TMPString);

                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // The "SetGlobalPeriod" setting defaults to true, in which case only the date of
                // the saved global period replaces the date loaded just above; the other parts of
                // the struct stay as saved for this form.
                SetGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" +
                    DBName, "true", MyDORVOTRO_Interface, true));

                if (SetGlobalPeriod)
                {
                    GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + this.DBName, "", MyDORVOTRO_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    this.MyDPCCstruct.Date = TMP_DPCC.Date;
                }
            }
            else
            {
                // Dialog mode reads the saved report type only when the caller did not pass one.
                if (ReportType == -1)
                {
                    ReportType = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("ReprtType", this.Name + "/" + DBName, "1", MyDORVOTRO_Interface, true));
                }

                // The wait cursor is set application-wide and DoEvents lets it appear before the
                // slow load; it is switched off at the end of Init.
                System.Windows.Forms.Application.UseWaitCursor = true;

                System.Windows.Forms.Application.DoEvents();

                MinimizeBox = false;

                // The three tool strips are made visible with fixed sizes and placed side by side
                // from left to right.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // With the designer values toolStripAction starts at X 1 and is 156 wide, so
                // toolStripTools moves to X 157 and, being 253 wide, puts toolStripMiscellaneous
                // at X 410.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // Each panel is stacked directly under the previous one. With designer sizes:
                // oucdpcc1 at Y 1+25=26, splitContainer1 at 26+26=52, groupBox1 at 52+29=81, and
                // the grid at 81+48+1=130.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                splitContainer1.Location = new Point(splitContainer1.Location.X, oucdpcc1.Location.Y + oucdpcc1.Height);

                groupBox1.Location = new Point(0, splitContainer1.Location.Y + splitContainer1.Height);

                groupBoxShowResult.Location = new Point(groupBoxShowResult.Location.X, groupBox1.Location.Y);

                dataTreeGridView1.Location = new Point(0, groupBox1.Location.Y + groupBox1.Height + 1);

                checkBoxShowInSaleUnit.Checked = BoxShowResultsInSaleUnit;

                // Without a Choose button the grid reaches down to the buttons' bottom edge; with
                // it, the grid stops one pixel above the buttons.
                if (!this.ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = (buttonOK.Location.Y - dataTreeGridView1.Location.Y) + buttonOK.Height - 1;
                }
                else
                    dataTreeGridView1.Height = (buttonOK.Location.Y - dataTreeGridView1.Location.Y) - 1;
            }


            // InitializingProcess is still true, so checking this radio button does not start a
            // reload.
            if (ReportType == 1) radioButtonCompressed.Checked = true;

            // An unset date falls back to the end of the full period reported by the database
            // tools.
            if (MyDPCCstruct.Date == DateTime.MinValue)
            {
                MyTools = new OA_BusinessObject.Tools();
                MyDPCCstruct.Date = MyTools.FullPeriodEnd(this.ActiveDatabase);
            }


            dataTreeGridView1.EnableCopy = true;

            dataTreeGridView1.EnableQuickSearch = true; 
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableRefresh = true;

            dataTreeGridView1.EnableFormOptions = true;

            dataTreeGridView1.EnableDrillDown = true;

            // Comma-separated list of grid column names; spaces inside the names are part of the
            // names.
            dataTreeGridView1.FieldsManagedFromDPCC = "Debit stock,Credit stock,Stock balance,Debit balance,Credit balance,Debit amount,Credit amount,Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent,Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";


            // A single-currency license forces the currency list to the register currency and
            // turns equivalents off. FieldsNotVisible set here is assigned again by the license
            // switch after the data load, before SetDataSourse.
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent,Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }

            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
                // A multi-currency license replaces a currency list of "-1" with "0" and keeps any
                // other value.
                if (MyDPCCstruct.CurrenciesIDs == "-1") MyDPCCstruct.CurrenciesIDs = "0";
            }


            // Must run before SetStructToRichText so the period control describes the adjusted
            // struct.
            INIT_MyDPCCstruct();

            oucdpcc1.SetStructToRichText();

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);

                // The saved XML filter is read first and then converted to a WHERE clause.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

                // Setting the checkbox here does not reload the grid, because FormAlreadyActivated
                // is still false and its handler returns at once.
                checkBoxShowInSaleUnit.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ShowRezultsInSaleUnit/" + DBName, "false", MyDORVOTRO_Interface, true));
            }
            else
            {
                FilterXML = Filter;

                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // Dialog mode keeps its sort under a separate key ending in "/Selection" plus the
                // database name, which FormClosed writes back in the same form.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);

                // Shows the sale-unit options only when at least one listed account is linked to
                // an item whose HasDoubleRegisterUnit is non-zero.
                DataTable TransactionDatatable = new DataTable();
                // The comma list becomes a Unicode IN list with quotes doubled: "1010,20'A" gives
                // IN (N'1010',N'20''A').
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [HasDoubleRegisterUnit] FROM [OA_Items] RIGHT JOIN " +
                    "[OA_Accounts] ON [OA_Items].[OA_ItemsID]=[OA_Accounts].[OA_ItemsID] WHERE [OA_Accounts].[Account] IN (N'" +
                    AccountForBalances.Replace("'", "''").Replace(",", "',N'") + "')", TransactionDatatable, this.ActiveDatabase.DBCeConnection,
                    this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);

                if (TransactionDatatable.Rows.Count != 0)
                {
                    DataRow[] R = TransactionDatatable.Select("[HasDoubleRegisterUnit]<>0");

                    if (R.Length != 0) groupBoxShowResult.Visible = true;
                }
                TransactionDatatable = null;
            }


            // Puts the requested account or list into the account box; the constructor may replace
            // a single number with the number returned by the lookup.
            oucComboButton1.textBox1.Text = AccountForBalances;


            BalanceDate = MyDPCCstruct.Date;


            // A single account is filtered by equality and gets the sale-unit flag and unit; a
            // list is filtered with IN and always loads in stock units with no unit name.
            if (AccountForBalances.IndexOf(',') == -1)
            {
                if (!MyAccountBalances.ListFillData(this.ActiveDatabase, ref DataTable, MyDPCCstruct, ReportType, ExcludeOA_TransactionsID, 0,
                    "[Account]='" + AccountForBalances.Replace("'", "''") + "'", "", false, IncludeBalanceDateTransactions, checkBoxShowInSaleUnit.Checked, 0,
                    this.ShowResultsIneUnit))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                }
            }
            else
            {
                if (!MyAccountBalances.ListFillData(this.ActiveDatabase, ref DataTable, MyDPCCstruct, ReportType, ExcludeOA_TransactionsID, 0,
                    "[Account] IN (N'" + AccountForBalances.Replace("'", "''").Replace(",", "',N'") + "')", "", false, IncludeBalanceDateTransactions, false, 0, ""))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                }
            }

            // This assignment replaces both earlier FieldsNotVisible values and is the one in
            // force when the grid is bound below.
            switch (ActiveDatabase.LicenseType)
            {
                case GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Currency,OA_CurrenciesID,Debit equivalent,Credit equivalent,Debit equivalent2,Credit equivalent2,Cost unit,OA_CostUnitID,Unit cost by equivalent,Unit cost by equivalent2";
                    break;
                case GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Rate,Debit equivalent2,Credit equivalent2,Rate2,Cost unit,OA_CostUnitID,Debit equivalent2,Credit equivalent2,Unit cost by equivalent2";
                    break;
            }
            



            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Binds the loaded rows and hands the grid its view name, form name, filter, sort,
            // both tool strips, the Tools menu item and TaskMenuGUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyAccountBalances.ViewName, this.Name, MyDORVOTRO_Interface,
                FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);


            // GetItemFields decides ShowStockValues, which HideColumns reads next, so the two
            // calls must stay in this order.
            GetItemFields(AccountForBalances);

            HideColumns();

            // Built after the load because the unit names come from MyAccountBalances.
            StockUnitBoxCompose();

            if (this.ShowResultsIneUnit.Trim() != "") this.comboBoxUnits.Text = ShowResultsIneUnit;
            
            TranslateMDIForm();

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                System.Windows.Forms.Application.UseWaitCursor = false;

            // Shows errors collected during the whole of Init in one message.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Rebuilds the unit list: the stock unit first, then each related unit from ItemUnitsView,
        /// then the sale unit if it is not already in the list. Example: stock "kg", related "g"
        /// and "t", sale "g" gives kg, g, t. The selected text follows checkBoxShowInSaleUnit.
        /// Setting Text can raise comboBoxUnits_SelectedIndexChanged, which only acts while
        /// FormAlreadyActivated is true.
        /// </summary>
        void StockUnitBoxCompose()
        {
            comboBoxUnits.Items.Clear();

            comboBoxUnits.Items.Add(MyAccountBalances.StockUnit);

            if (MyAccountBalances.ItemUnitsView != null && MyAccountBalances.ItemUnitsView.Rows.Count != 0)
                foreach (DataRow R in MyAccountBalances.ItemUnitsView.Rows)
                    comboBoxUnits.Items.Add(R["Related unit"].ToString());

            if (MyAccountBalances.SaleUnit != "")
            {
                bool ifexcist = false;
                for (int i = 0; i < comboBoxUnits.Items.Count; i++)
                    if (comboBoxUnits.Items[i].ToString() == this.MyAccountBalances.SaleUnit)
                    {
                        ifexcist = true;
                        break;
                    }
                if (!ifexcist) comboBoxUnits.Items.Add(this.MyAccountBalances.SaleUnit);
            }

            if (checkBoxShowInSaleUnit.Checked) comboBoxUnits.Text = this.MyAccountBalances.SaleUnit;
            else comboBoxUnits.Text = this.MyAccountBalances.StockUnit;
        }

        /// <summary>
        /// For a single account, ShowStockValues becomes true only when its OA_ItemsID is above 0,
        /// and then the sale-unit group is shown as well. For a comma list nothing changes, so the
        /// previous ShowStockValues stays in force.
        /// </summary>
        void GetItemFields(string pAccount)
        {
            if (pAccount.IndexOf(',') == -1)
            {
                this.MyDPCCstruct.ShowStockValues = false;

                string OAMeasuresID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Accounts", "[Account]='" + pAccount.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                if (MyDORVOTRO_Tools.GetIntValue(OAMeasuresID) > 0)
                {
                    this.MyDPCCstruct.ShowStockValues = true;
                    groupBoxShowResult.Visible = true;
                }
            }
        }

        /// <summary>
        /// Chooses which parts of the period control are shown (range and date, no currency or cost
        /// tabs), hands the struct to the control by ref, and stores account, report type and
        /// sale-unit flag in AdditionalParameters.
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = false;
            MyDPCCstruct.ShowCostUnitTab = false;
            MyDPCCstruct.ShowDate = true;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = true;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            // Example: account 1010, ReportType 1, box unchecked gives
            // "<Account>1010</Account><ReportType>1</ReportType><ShowRezultsInSaleUnti>False</ShowRezultsInSaleUnti>".
            // During Init the account box is only filled after this call; RefreshGrid rebuilds the
            // string from the current values before every reload.
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Account>" + oucComboButton1.textBox1.Text + "</Account><ReportType>" + ReportType + 
                "</ReportType><ShowRezultsInSaleUnti>" + checkBoxShowInSaleUnit.Checked + "</ShowRezultsInSaleUnti>";
        }


        /// <summary>
        /// Called only from the BeforeRefreshGrid handler. It reloads DataTable from the account
        /// box, the period control, ReportType and the unit controls, then recomputes stock
        /// visibility and column visibility.
        /// </summary>
        void RefreshGrid()
        {
            DataTable = null;
            // A forced collection runs only when the database option EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            this.oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Account>" + oucComboButton1.textBox1.Text + "</Account><ReportType>" + ReportType + 
                "</ReportType><ShowRezultsInSaleUnti>" + checkBoxShowInSaleUnit.Checked  +"</ShowRezultsInSaleUnti>";
            
            // The period control owns the current struct; copying it here makes later readers such
            // as HideColumns and the export handler use what the user chose.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            int transaction_ID = 0;
            // The excluded transaction counts only up to the original balance date. Example:
            // BalanceDate 31 March; choosing 31 March or earlier passes the ID, choosing 30 April
            // passes 0.
            if (ExcludeOA_TransactionsID != 0 && MyDPCCstruct.Date <= BalanceDate) transaction_ID = ExcludeOA_TransactionsID;

            // A comma in the account box switches to an IN list (here without the N prefix) with
            // the sale-unit flag kept but no unit name.
            if (oucComboButton1.textBox1.Text.IndexOf(',') == -1)
                MyAccountBalances.ListRefresh(ref (this.DataTable), "[Account]='" + oucComboButton1.textBox1.Text.Replace("'", "''") + "'", "",
                    MyDPCCstruct, ReportType, transaction_ID, false, IncludeBalanceDateTransactions, checkBoxShowInSaleUnit.Checked, comboBoxUnits.Text);
            else
                MyAccountBalances.ListRefresh(ref (this.DataTable), "[Account] IN ('" + oucComboButton1.textBox1.Text.Replace("'", "''").Replace(",", "','") + "')",
                    "", MyDPCCstruct, ReportType, transaction_ID, false, IncludeBalanceDateTransactions, checkBoxShowInSaleUnit.Checked, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            GetItemFields(oucComboButton1.textBox1.Text);

            HideColumns();
        }

        /// <summary>
        /// Columns absent from the current data set are skipped, so the same visibility rules work
        /// for every report type and license.
        /// </summary>
        void RealHideColumns(string ColName, bool IsVisible)
        {
            if (MyVELVETRO_Tools.IsColumnExists(this.dataTreeGridView1.treeGridView1, ColName))
                dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
        }

        /// <summary>
        /// Applies column visibility in a fixed order: report type first, then stock columns, then
        /// license rules that can hide columns the first step showed, then the Account and Name
        /// columns, which appear only for a multi-account list. Any exception is recorded in the
        /// database error list.
        /// </summary>
        void HideColumns()
        {
            try
            {
                // Expanded report (0): separate debit and credit balances are shown and the net
                // Balance columns hidden; any other value does the reverse.
                if (ReportType == 0)
                {
                    RealHideColumns("Debit balance", true);
                    RealHideColumns("Credit balance", true);
                    RealHideColumns("Debit equivalent", true);
                    RealHideColumns("Credit equivalent", true);
                    RealHideColumns("Debit equivalent2", true);
                    RealHideColumns("Credit equivalent2", true);

                    RealHideColumns("Balance", false);
                    RealHideColumns("Equivalent", false);
                    RealHideColumns("Equivalent2", false);
                }
                else
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit equivalent", false);
                    RealHideColumns("Credit equivalent", false);
                    RealHideColumns("Debit equivalent2", false);
                    RealHideColumns("Credit equivalent2", false);

                    RealHideColumns("Balance", true);
                    RealHideColumns("Equivalent", true);
                    RealHideColumns("Equivalent2", true);
                }

                // Stock balance, unit and unit cost follow ShowStockValues, which GetItemFields
                // sets per account.
                RealHideColumns("Stock balance", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Unit", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Unit cost", MyDPCCstruct.ShowStockValues);


                switch (ActiveDatabase.LicenseType)
                {
                    // A single-currency license hides every equivalent column, overriding the
                    // report-type step above.
                    case GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                        RealHideColumns("Unit cost by equivalent", false);
                        RealHideColumns("Unit cost by equivalent2", false);
                        RealHideColumns("Equivalent", false);
                        RealHideColumns("Debit equivalent", false);
                        RealHideColumns("Credit equivalent", false);
                        RealHideColumns("Equivalent2", false);
                        RealHideColumns("Debit equivalent2", false);
                        RealHideColumns("Credit equivalent2", false);
                        break;
                    case GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency:
                        RealHideColumns("Unit cost by equivalent", MyDPCCstruct.ShowStockValues);
                        RealHideColumns("Equivalent2", false);
                        RealHideColumns("Debit equivalent2", false);
                        RealHideColumns("Credit equivalent2", false);
                        break;
                    case GalmeBex.LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency:
                        RealHideColumns("Unit cost by equivalent", MyDPCCstruct.ShowStockValues);
                        RealHideColumns("Unit cost by equivalent2", MyDPCCstruct.ShowStockValues);
                        break;
                }



                // With several accounts each row needs its account number and name to be
                // identified; with one account they are already in the header controls.
                if (oucComboButton1.textBox1.Text.IndexOf(',') != -1)
                {
                    RealHideColumns("Account", true);
                    RealHideColumns("Name", true);
                }
                else
                {
                    RealHideColumns("Account", false);
                    RealHideColumns("Name", false);
                }

                // Statistics are recomputed after the visibility changes.
                dataTreeGridView1.RefreshStatistics();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Implements the translation interface: translates the form's texts, stores the returned
        /// resource manager in LocRM, then adjusts the equivalent columns for the register
        /// currencies and the current struct.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface,
                null, false);

            MyVELVETRO_Tools.ChangeEquivalentColumns(dataTreeGridView1.treeGridView1, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies,
                MyDPCCstruct);
        }

        /// <summary>
        /// Implements the refresh interface: copies the date of the global period setting into the
        /// struct and reinitialises the period control; it does not reload the grid itself.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
            this.MyDPCCstruct.Date = TMP_DPCC.Date;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();
        }

        /// <summary>
        /// Runs after Init: shows errors left from construction, focuses the grid and reselects
        /// rows listed in SelectedIDs. Clearing InitializingProcess and setting
        /// FormAlreadyActivated at the end makes the radio, checkbox and unit handlers start
        /// reloading on change.
        /// </summary>
        private void FormAccountBalances_Load(object sender, EventArgs e)
        {
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyAccountBalances.IDFieldName);

            InitializingProcess = false;
            FormAlreadyActivated = true;
        }

        /// <summary>
        /// A new period choice is saved at once in MDI mode, then the grid reloads through
        /// BeforeRefreshGrid and the columns are shown or hidden again.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, VELVETRO.OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);

            dataTreeGridView1.RefreshGrid();
            HideColumns();
        }

        /// <summary>
        /// Bridge between the grid and this form: the grid asks for fresh data, RefreshGrid
        /// rebuilds DataTable, and the table goes back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Collects the ID column of every selected row into SelectedIDs and leaves SelectedID at
        /// the last one. Example: selected IDs 5 and 9 give "5,9" and SelectedID 9. With nothing
        /// selected the grid signals an alarm and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] SelectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedIndexes != null && SelectedIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]][MyAccountBalances.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]][MyAccountBalances.IDFieldName].ToString());
                }
            }

            if (SelectedIndexes == null || SelectedIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // The flag and DialogResult are set only after a non-empty selection, and both reach
            // the caller.
            OKClicked = true;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// HideColumns runs again after the style dialog so the report-type, stock and license
        /// rules still decide which columns are visible.
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Keeps the last sort the grid built so FormClosed can save it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form first. An MDI child ignores them; in
        /// dialog mode Escape closes and Enter acts like Choose (only when ShowChooseButton is
        /// true), each only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormAccountBalances_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();

            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// Only a newly created style is saved, after which the visibility rules are applied again.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                HideColumns();
            }
        }

        /// <summary>
        /// The print header is the period text followed by the link label, the account number and
        /// its name, for example "...Account: 1010 Cash".
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text +
                linkLabel1.Text + ": " + oucComboButton1.textBox1.Text.Trim() + " " + LabelAccountName.Text.Trim();
        }
        
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Both the drill-down and the miscellaneous buttons receive the struct currently held by
        /// the period control.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, VELVETRO.DrillDownButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, VELVETRO.MisceleniousButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// A return value of "-1" asks for a full reload. Any other value is a comma list of entry
        /// IDs: those entries are loaded for the current period, each one is merged into the grid's
        /// source table by ID, and the grid is repainted.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // The reload is marshalled to the grid's thread through Invoke.
                if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke(new MethodInvoker(() => { dataTreeGridView1.RefreshGrid(); }));
                return;
            }

            OA_BusinessObject.Entries ForSyncronization = new OA_BusinessObject.Entries();
            DataTable TMPDataTable = new DataTable();

            // The list goes straight into an IN clause: "12,15" gives "<IDFieldName> IN (12,15)".
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" +
                e.ReturnValue + ")", "", false, 0);

            // ShowErrorMessage returning true stops here, so the grid is not synchronised with an
            // incomplete table.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
                return;

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });

            if (ReturnValues.Length == 0) return;

            // The merge and repaint run on the grid's thread through Invoke.
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        DataTable ParentDataTable = dataTreeGridView1.SourceDataTable;

                        for (int i = 0; i < ReturnValues.Length; i++)
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref ParentDataTable, ForSyncronization.IDFieldName,
                                ReturnValues[i]);

                        dataTreeGridView1.Refresh();
                    }));
        }

        /// <summary>
        /// Saves state, reports the result, then tears down. MDI mode saves filter, sort and
        /// sale-unit choice; dialog mode saves only its sort under the "/Selection" key. The report
        /// type, grid style and form options are saved in both modes.
        /// </summary>
        private void FormAccountBalances_FormClosed(object sender, FormClosedEventArgs e)
        {
            
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
            MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);

            MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/ShowRezultsInSaleUnit/" + DBName, checkBoxShowInSaleUnit.Checked.ToString(), MyDORVOTRO_Interface);

            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            MyVELVETRO_Tools.SetSetting("ReprtType", this.Name + "/" + DBName, ReportType.ToString(), MyDORVOTRO_Interface);
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Must run before dataTreeGridView1.Dispose below, because the event arguments read
            // the grid's source table and selected rows.
            OnGetAccountBalancesID(new GetAccountBalancesIDEventArgs(SelectedIDs, OKClicked, dataTreeGridView1.SourceDataTable, dataTreeGridView1.SelectedRows));

            // Clearing the flag keeps the checkbox and unit handlers from reloading while the form
            // is being torn down.
            FormAlreadyActivated = false;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyAccountBalances.Dispose();
            MyTransaction.Dispose();
            MyAccount.Dispose();
            TMP_DPCC.Dispose();
            dataTreeGridView1.Dispose() ;

            ListForBrows = null;
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

        }

        /// <summary>
        /// Looks up the internal ID for the number in the account box and opens the account editor
        /// for it as an owned, non-modal window; with no match nothing opens.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string ResearchAccountsID = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = '" + oucComboButton1.textBox1.Text.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            if (ResearchAccountsID != "")
            {
                // int.Parse relies on the lookup returning the ID as digits whenever it is not
                // empty.
                FormAccountsUpdate MyFormAccountsUpdate = new FormAccountsUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, int.Parse(ResearchAccountsID),
            0, ActiveDatabase, this.MyDORVOTRO_Interface, null);

                MyFormAccountsUpdate.Owner = this;
                MyFormAccountsUpdate.Show();
            }

        }

        /// <summary>
        /// Clicking the button part of the drill-down split button only opens its drop-down; the
        /// menu item does the same.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// The account box raises this for three cases: filling the drop-down while the user types,
        /// the browse button, and Enter or Tab. The second and third resolve the account, decide
        /// whether the sale-unit group is visible, reload the grid and rebuild the unit list.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {

                e.ComboList.Clear();

                // Lists up to ComboButtonListItemsCount leaf accounts, ordered by number, whose
                // upper-cased number starts with the typed text or whose name contains it.
                // Example: typing "10" matches N'10%' on Account and N'%10%' on Name.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "[Leaf]=1  AND (UPPER([Account]) LIKE N'" +
                                MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" +
                                MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row holds the display text "number - name" and the number as the
                    // value.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
                            ListForBrows.Rows[i]["Account"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                string v = e.ComboBoxValue.Trim();

                // Builds a filter that opens the accounts form on the accounts already typed; a
                // list such as "1010,1020" becomes IN (N'1010',N'1020'). An empty box gives no
                // filter.
                string XML = "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] IN (N'" + v.Replace("'", "''").Replace(",", "',N'") + 
                    "')\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Matches any comma separated " +
                    "character value in a list\" FieldValue=\"" + v + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>";

                if (v == "") XML = "";

                FormAccounts MyFormAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, this.MyDORVOTRO_Interface,
                    MyAccount.ID.ToString(), XML, "", true, true);

                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    // Hidden first and shown again only when a single chosen account is linked to
                    // an item.
                    groupBoxShowResult.Visible = false;

                    // One ID: the account is read by ID and its number and name are shown; an ID
                    // of 0 clears both.
                    if (MyFormAccounts.SelectedIDs.IndexOf(',') == -1)
                    {
                        AccountID = MyFormAccounts.SelectedID;
                        if (AccountID == 0)
                        {
                            oucComboButton1.textBox1.Text = "";
                            LabelAccountName.Text = "";
                        }
                        else
                        {
                            MyAccount.GetByID(AccountID, this.ActiveDatabase, true);
                            if (ActiveDatabase.IsError())
                                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                            else
                            {

                                oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                                LabelAccountName.Text = MyAccount.AccountName;
                                if (MyAccount.OA_ItemsID != 0)
                                    groupBoxShowResult.Visible = true;
                            }
                        }
                    }
                    else
                    {
                        // Several IDs: their account numbers are read and joined with commas, for
                        // example IDs 3 and 7 giving "1010,1020"; the name label keeps its
                        // previous text.
                        oucComboButton1.textBox1.Text = "";

                        DataTable TransactionDatatable = new DataTable();
                        MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Account],[OA_ItemsID] FROM [OA_Accounts] WHERE [OA_AccountsID] IN (" +
                            MyFormAccounts.SelectedIDs + ")", TransactionDatatable, this.ActiveDatabase.DBCeConnection,
                            this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
                        foreach (DataRow DR in TransactionDatatable.Rows)
                            oucComboButton1.textBox1.Text += (oucComboButton1.textBox1.Text == "" ? "" : ",") + DR["Account"].ToString();
                    }

                    // The reload goes through BeforeRefreshGrid, which also calls GetItemFields
                    // and HideColumns; the unit list is rebuilt afterwards from the newly loaded
                    // values.
                    dataTreeGridView1.RefreshGrid();

                    StockUnitBoxCompose();
                }
            }
            else
            {
                // Enter or Tab confirms typed text. An empty box clears the name and returns
                // without reloading; an unknown number reloads with the text as typed and leaves
                // the name label unchanged.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    groupBoxShowResult.Visible = false;

                    if (oucComboButton1.textBox1.Text == "")
                    {
                        LabelAccountName.Text = "";
                        return;
                    }
                    else
                    {
                        MyAccount.Get(oucComboButton1.textBox1.Text, this.ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                        else
                        {
                            AccountID = MyAccount.ID;
                            if (AccountID != 0)
                            {
                                LabelAccountName.Text = MyAccount.AccountName;
                                oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                                if (MyAccount.OA_ItemsID != 0)
                                    groupBoxShowResult.Visible = true;
                            }
                            dataTreeGridView1.RefreshGrid();
                            StockUnitBoxCompose();
                        }
                    }
                    dataTreeGridView1.Focus();
                    return;
                }
            }

        }

        /// <summary>
        /// Starts a progress bar sized to the rows being deleted when the grid reports a new run,
        /// and advances it on every call; AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                this.MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            this.MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            this.MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Paints amounts red when they sit on the unexpected side. Rows with Type "1" get red
        /// non-zero debit amounts, rows with Type "0" red non-zero credit amounts, and any negative
        /// stock balance is red. Example: Type "1" with Debit balance 250 turns red, with 0 it
        /// keeps the default colour.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The grid row index is used directly as the row index in the source table.
                DataRow SelectedDR = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Start debit balance":
                    case "Start debit equivalent":
                    case "Debit balance":
                    case "Debit equivalent":
                    case "Debit equivalent2":
                    case "Start debit equivalent2":
                        if (SelectedDR["Type"].ToString() == "1" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Red;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                        }
                        break;
                    case "Start credit balance":
                    case "Credit balance":
                    case "Credit equivalent":
                    case "Start credit equivalent":
                    case "Credit equivalent2":
                    case "Start credit equivalent2":
                        if (SelectedDR["Type"].ToString() == "0" && double.Parse(e.Value.ToString()) !=0)
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Red;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                        }
                        break;
                    case "Stock balance":
                    case "Start stock balance":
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
        /// Switching options raises this handler and radioButtonCompressed_CheckedChanged; both set
        /// ReportType to the same value and reload through BeforeRefreshGrid.
        /// </summary>
        private void radioButtonExpanded_CheckedChanged(object sender, EventArgs e)
        {
            if (this.InitializingProcess) return;

            if (radioButtonExpanded.Checked)
                ReportType = 0;
            else
                ReportType = 1;

            dataTreeGridView1.RefreshGrid();
        }

        private void radioButtonCompressed_CheckedChanged(object sender, EventArgs e)
        {
            if (this.InitializingProcess) return;

            if (radioButtonCompressed.Checked)
                ReportType = 1;
            else
                ReportType = 0;

            dataTreeGridView1.RefreshGrid();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard();
        }

        /// <summary>
        /// When the account area has focus the account text goes to the clipboard; otherwise the
        /// grid copies its marked records.
        /// </summary>
        void CopyToClipboard()
        {
            if (this.ActiveControl == this.splitContainer1)
                Clipboard.SetDataObject(this.oucComboButton1.textBox1.Text, false);
            else
                dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Also serves as a re-entry guard: the checkbox and unit handlers clear it while changing
        /// each other's control, so one user change reloads the grid once.
        /// </summary>
        private bool FormAlreadyActivated = false;

        /// <summary>
        /// Keeps the unit box in step with the checkbox (sale unit when checked, stock unit when
        /// not), then reloads once.
        /// </summary>
        private void checkBoxShowInSaleUnit_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.FormAlreadyActivated) return;

            FormAlreadyActivated = false;
            if (this.checkBoxShowInSaleUnit.Checked) this.comboBoxUnits.Text = MyAccountBalances.SaleUnit;
            else this.comboBoxUnits.Text = MyAccountBalances.StockUnit;
            FormAlreadyActivated = true;

            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Restores the form options that FormClosed saved with SaveFormOptionsInToUI.
        /// </summary>
        private void FormAccountBalances_Shown(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Choosing the sale unit checks the box and any other unit clears it, then the grid
        /// reloads once. Example: sale unit "g" and selection "g" check the box.
        /// </summary>
        private void comboBoxUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.FormAlreadyActivated) return;

            FormAlreadyActivated = false;
            if (this.comboBoxUnits.Text == MyAccountBalances.SaleUnit) checkBoxShowInSaleUnit.Checked = true;
            else checkBoxShowInSaleUnit.Checked = false;
            FormAlreadyActivated = true;

            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Applies to the exported table the same ChangeEquivalentColumns call that
        /// TranslateMDIForm applies to the grid, using the struct from the latest load.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }
    }
}
