/*
 * Shows the statement of one account in a tree grid, read for the period, currency, cost centre
 * and cost unit settings that the oucdpcc1 control holds as a DPCC structure. Each constructor
 * stores the database, its connection and the options, then calls Init, which lays out the form
 * for its show mode, fills DataTable through AccountStatement.ListFillData and binds it to the
 * grid. Later full reloads run through the grid's RefreshGrid, which raises BeforeRefreshGrid;
 * that handler calls the form's RefreshGrid and hands DataTable back to the grid. Inserts, updates
 * and deletes are taken over by the form: edits open FormTransactionsUpdate, and
 * RefreshTransactionRecords merges only the changed transaction's rows into DataTable, re-sorts it
 * and recalculates balances. The code treats the first and last rows as the start and final
 * balance rows (SortType 0 and 2). On close the form raises GetAccountStatementID with the chosen
 * IDs and whether Choose was clicked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVETRO;
using System.Resources;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Form for display account statement
    /// </summary>
    public partial class FormAccountStatement : System.Windows.Forms.Form, TranslateMDI
    {
        /// <summary>
        /// Task menu GUID
        /// </summary>
        private string TaskMenuGUID = "af22e7c5-9cd9-42bf-847a-6c4340c0eb3b";
        /// <summary>
        /// Filter XML built by the grid's filter form; handed to SetDataSourse in Init and replaced
        /// in AfterConstructFilter.
        /// </summary>
        private string FilterXML = "";

        /// <summary>
        /// SORT_String
        /// </summary>
        private string SORT_String = "";

        /// <summary>
        /// Filter
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// Tools for VELVETRO
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        /// <summary>
        /// Tools
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// JaldaDor Tools
        /// </summary>
        private JaldaDorTools MyJaldaDorTools = new JaldaDorTools();

        /// <summary>
        /// Class for Transaction 
        /// </summary>
        private JaldaDorTools MyAccountingTools = new JaldaDorTools();

        /// <summary>
        /// Class for AccountStatement 
        /// </summary>
        private OA_BusinessObject.AccountStatement MyAccountStatement = new OA_BusinessObject.AccountStatement();

        /// <summary>
        /// Class for Transaction 
        /// </summary>
        private OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();

        /// <summary>
        /// Class for Account 
        /// </summary>
        private OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();

        /// <summary>
        /// TMP_DPCC
        /// </summary>
        private OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();

        /// <summary>
        /// DataTable
        /// </summary>
        private DataTable ListForBrows = new DataTable();

        /// <summary>
        /// DataTable
        /// </summary>
        private DataTable TransactionTypesDT = new DataTable();

        /// <summary>
        /// DataTable
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// SelectedIDs of rows 
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Account number given to the second constructor and used only by Init's first fill; later
        /// reloads read the account from oucComboButton1's text box instead, and the first
        /// constructor leaves this empty.
        /// </summary>
        private string AccountForStatement = "";

        /// <summary>
        /// Both constructors overwrite this initial value: the first sets false, the second copies
        /// its parameter; RefreshGrid passes it to ListRefresh, while RefreshTransactionRecords
        /// always passes false.
        /// </summary>
        private bool IncludeBalanceDateTransactions = true;

        /// <summary>
        /// Background colour that RowPrePaint gives rows whose "Main entry" cell reads "True".
        /// </summary>
        private Color NominalColor = System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xC0);

        /// <summary>
        /// Index of the row RowPrePaint last styled, so a repeated paint of the same row is
        /// skipped; -1 means no row yet.
        /// </summary>
        private int PrevRowIndex = -1;

        private string DefaultCopyPasteButton = "0";

        /// <summary>
        /// OK button clicked
        /// </summary>
        private bool OKClicked;

        /// <summary>
        /// Database name
        /// </summary>
        private string DBName;

        /// <summary>
        /// Read start balance records
        /// </summary>
        private bool ReadStartBalanceRecords;

        /// <summary>
        /// Active database
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;

        /// <summary>
        /// Account ID
        /// </summary>
        private int AccountID;

        /// <summary>
        /// Resource manager
        /// </summary>
        private System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Is database compact edition
        /// </summary>
        private bool isDBCompactEdition;

        /// <summary>
        /// DORVOTRO_Interface
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// SQL connection
        /// </summary>
        private System.Data.SqlClient.SqlConnection DBConnection;

        /// <summary>
        /// SQL CE connection
        /// </summary>
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// Form show mode
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Selected ID
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// DPCC structure
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Transaction excluded from statement
        /// </summary>
        private int ExcludeOA_TransactionsID;

        /// <summary>
        /// Show choose button
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// Refresh after update
        /// </summary>
        private bool RefreshAfterUpdate;

        /// <summary>
        /// GetAccountStatementIDEventHandler
        /// </summary>
        public event GetAccountStatementIDEventHandler GetAccountStatementID;
        /// <summary>
        /// OnGetAccountStatementID
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnGetAccountStatementID(GetAccountStatementIDEventArgs e)
        {
            // Raised only when a handler is attached; FormClosed is the caller, passing
            // SelectedIDs and OKClicked.
            if (GetAccountStatementID != null)
                GetAccountStatementID(this, e);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pOAFormShowMode">OAFormShowModeENUM</param>
        /// <param name="pActiveDatabase">DataBase</param>
        /// <param name="pORIS_Interface">DORVOTRO_Interface</param>
        public FormAccountStatement(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // Database settings are copied before InitializeComponent and Init, because Init reads
            // ActiveDatabase, the connections and DBName.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // This constructor takes no account, so AccountForStatement stays empty and the first
            // fill in Init runs with an empty account.
            IncludeBalanceDateTransactions = false;
            // Only the connection that matches the database edition is stored; the other field
            // stays null.
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;
            // Controls must exist before Init, which moves, resizes and binds them.
            InitializeComponent();
			
            this.ShowInTaskbar = true;

            // Any exception from Init is recorded in ActiveDatabase's error list instead of being
            // thrown, so the form is still created; the Load handler shows pending errors when
            // ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                // The error is logged with the form name as source so ShowErrorMessage can report
                // it later.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pOAFormShowMode">OAFormShowModeENUM</param>
        /// <param name="pActiveDatabase">DataBase</param>
        /// <param name="pORIS_Interface">DORVOTRO_Interface</param>
        /// <param name="pDPCC">DPCC</param>
        public FormAccountStatement(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
            DPCCstruct pDPCC, string pAccount, bool pReadStartBalanceRecords = false,
            int pExcludeOA_TransactionsID = 0, bool pIncludeBalanceDateTransactions = false,
            bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // In MDI child mode Init replaces this structure with the one saved in the settings,
            // so the caller's DPCC is used only in dialog mode.
            MyDPCCstruct = pDPCC;
            // Used by Init's ListFillData so the grid opens on this account.
            AccountForStatement = pAccount;
            DBName = pActiveDatabase.DatabaseName;
            ReadStartBalanceRecords = pReadStartBalanceRecords;
            // Transaction ID passed to ListFillData and to RefreshGrid's ListRefresh to leave it
            // out of the statement; RefreshTransactionRecords passes 0 instead.
            ExcludeOA_TransactionsID = pExcludeOA_TransactionsID;
            IncludeBalanceDateTransactions = pIncludeBalanceDateTransactions;
            // Decides in Init whether Choose and Close are shown, and in KeyDown whether Return
            // acts as Choose.
            ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
            this.ShowInTaskbar = true;

            try
            {
                // A form that has just been created has no Owner yet, so the first branch is the
                // one taken here.
                if (Owner == null)
                    this.ShowInTaskbar = true;
                else
                    this.ShowInTaskbar = false;
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
			

            
            // The account is looked up after Init so the name label and the text box show the
            // stored account; a null, empty or blank account skips this block.
            if (!string.IsNullOrEmpty(pAccount) && pAccount.Trim() != "")
            {
                // Text is set first because Get reads the account number from this text box.
                this.oucComboButton1.textBox1.Text = pAccount;
                MyAccount.Get(this.oucComboButton1.textBox1.Text, ActiveDatabase, true);
                if (ActiveDatabase.IsError())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                }
                else
                {
                    AccountID = MyAccount.ID;
                    // An ID of 0 means no account matched the number, so both the label and the
                    // text box are cleared.
                    if (AccountID == 0)
                    {
                        LabelAccountName.Text = "";
                        this.oucComboButton1.textBox1.Text = "";
                    }
                    else
                    {
                        // On a match the text box is rewritten with the stored account number, so
                        // later reloads use that exact value.
                        LabelAccountName.Text = MyAccount.AccountName;
                        this.oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                    }
                }
                // Focus goes to the grid so keyboard commands act on the statement rows.
                this.dataTreeGridView1.Focus();
            }

        }

        /// <summary>
        /// Init
        /// </summary>
        private void Init()
        {


            // MDI child mode: no Choose or Close buttons, the grid takes their height, and the
            // DPCC comes from the setting saved under this form's name and database name.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // Wait cursor set here is reset to Default at the end of Init for this mode.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Clearing MinimumSize lets the child window shrink inside its parent below the
                // designer minimum.
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;
                // Same setting key and subkey that oucdpcc1_OUCCDPCCChanged writes, so the last
                // period and currency choice is restored.
                string DPCCstruct = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, "", MyORIS_Interface, true);
                this.oucdpcc1.SetXML_ToDPCCstruct(DPCCstruct);
                // The control's parsed structure becomes the working copy that the rest of Init
                // adjusts.
                MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;

                // The global-period setting defaults to "true"; when on, only the start and end
                // dates are replaced by the stored global period, and the other DPCC fields stay
                // as loaded.
                bool UseGlobalPeriodDate = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));
                if (UseGlobalPeriodDate)
                {
                    string GlobalPeriodDate = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    // TMP_DPCC parses the global period XML so its range dates can be copied
                    // across.
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriodDate);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }

            }
            else
            {
                // Dialog mode uses the application-wide wait cursor; DoEvents lets it appear
                // before the slow fill starts.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                this.MinimizeBox = false;

                // The three toolbars are shown and laid left to right; with AutoSize off they keep
                // their designer widths, so an Action strip at X 3 with width 225 puts Tools at X
                // 228, and Tools width 276 puts Miscellaneous at X 504.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // Controls are stacked below the toolbars: DPCC control, then the account split
                // container, then the grid one pixel lower.
                this.oucdpcc1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                this.splitContainer1.Location = new System.Drawing.Point(this.splitContainer1.Location.X, 
                    this.oucdpcc1.Location.Y + this.oucdpcc1.Height);

                this.dataTreeGridView1.Location = new Point(0, this.splitContainer1.Location.Y + this.splitContainer1.Height + 1);
                // With designer sizes the grid starts at Y 116 (25 + 56 + 34 + 1); without Choose
                // it reaches 389 − 116 + 24 − 1 = 296 pixels, over the hidden buttons, otherwise
                // 389 − 116 − 1 = 272, stopping above them.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = this.buttonOK.Location.Y - this.dataTreeGridView1.Location.Y + this.buttonOK.Height - 1;
                }
                else
                    dataTreeGridView1.Height = this.buttonOK.Location.Y - this.dataTreeGridView1.Location.Y - 1;
            }
            // With no start date the range defaults to the database's full-period start up to 1
            // January of the next year, so a start in year Y ends at the first day of year Y + 1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools Tools = new OA_BusinessObject.Tools();
                MyDPCCstruct.DiapazonStartDate = Tools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }
            // The grid's own sort and filter are switched off; all other listed grid features are
            // on.
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnableDuplicate = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableSort = false;
            this.dataTreeGridView1.EnableFilter = false;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;
            this.dataTreeGridView1.EnableTreeMoveUp = true;
            this.dataTreeGridView1.EnableTreeMoveDown = true;
            // Comma-separated column names handed to the grid as managed from the DPCC settings;
            // HideColumns sets the visibility of these columns itself.
            this.dataTreeGridView1.FieldsManagedFromDPCC = "Debit stock,Credit stock,Stock balance,Debit balance,Credit balance,Debit equivalent balance,Credit equivalent balance,Debit equivalent2 balance,Credit equivalent2 balance";



            // Single-currency licence: equivalent columns are hidden and the currency choice is
            // forced to the register currency with equivalents off.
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
            // Multi-currency licence hides only the second-equivalent columns, and the "-1"
            // currency choice is turned into "0".
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
                if (MyDPCCstruct.CurrenciesIDs == "-1")
                    MyDPCCstruct.CurrenciesIDs = "0";
            }
            // An empty currency list becomes "0", one of the two special values HideColumns
            // branches on.
            if (MyDPCCstruct.CurrenciesIDs.Trim() == "") MyDPCCstruct.CurrenciesIDs = "0";


            // Pushes the adjusted structure into oucdpcc1 before its rich-text summary is built
            // and before the data is read.
            INIT_MyDPCCstruct();

            this.oucdpcc1.SetStructToRichText();
            // First fill of DataTable for AccountForStatement; on failure the stored errors are
            // shown, and the grid is still bound to whatever the table holds.
            if (!MyAccountStatement.ListFillData(ActiveDatabase, ref this.DataTable, MyDPCCstruct,
                AccountForStatement, ExcludeOA_TransactionsID, IncludeBalanceDateTransactions,0,0))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds DataTable to the grid and gives it the toolbars, the Tools menu and the task
            // menu GUID, so the grid can manage those items.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyAccountStatement.ViewName,
                this.Name, this.MyORIS_Interface, FilterXML, SORT_String, this.toolStripTools, this.toolStripMiscellaneous,
                toolsToolStripMenuItem, TaskMenuGUID);

            // Column visibility can only be set after SetDataSourse has built the columns.
            HideColumns();
            // Transaction type images are read once here; CellFormatting looks up each row's type
            // in this table to draw its icon.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]",
                    TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                          ActiveDatabase.CommandTimeout);

            // Translating the form also sets LocRM, whose BaseName later error messages use.
            TranslateMDIForm();
            // Freshly read start and final rows carry untranslated descriptions, so they are
            // translated after every fill.
            TranslateStartAndFinalRecord();

            MyVELVETRO_Tools.ChangeEquivalentColumns(this.dataTreeGridView1.treeGridView1, MyORIS_Interface,
                ActiveDatabase.RegisterCurrencies, MyDPCCstruct);

            // Restores the cursor in the same way it was set for the show mode.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            else
                System.Windows.Forms.Application.UseWaitCursor = false;
            // Shows any errors gathered during Init.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// INIT_MyDPCCstruct
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            // Sets which tabs and check boxes the DPCC control offers for an account statement;
            // zero results and internal turns are forced off on every call.
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowConsolidateCurrencies = true;
            MyDPCCstruct.ChooseOneCurrency = true;

            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = false;
            MyDPCCstruct.ShowZeroResults = false;
            MyDPCCstruct.ShowStockValuesCheckBox = true;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.IncludeInternalTurns = false;

            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = true;
            MyDPCCstruct.ShowEquivalentCheckBox2 = true;
            // The control may change the structure passed by reference, and keeps its own copy in
            // MyDPCCstruct.
            this.oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            // The account text rides in the control's AdditionalParameters as an Account element;
            // it is set after InitOUCDPCC so that call cannot overwrite it.
            this.oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Account>" + this.oucComboButton1.textBox1.Text + "</Account>";
        }

        /// <summary>
        /// Refresh grid
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is dropped before ListRefresh builds a new one through its ref
            // parameter.
            DataTable = null;

            // A forced collection runs only when the database option EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();

            // The DPCC control is the source of truth: its structure, with the current account
            // added, replaces the form's copy before reading.
            this.oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Account>" + this.oucComboButton1.textBox1.Text + "</Account>";
            MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;
            // Reloads the whole statement for the account now in the text box; the last argument
            // is 0 here, while RefreshTransactionRecords passes one transaction ID to read only
            // its rows.
            this.MyAccountStatement.ListRefresh(ref DataTable, this.oucComboButton1.textBox1.Text, MyDPCCstruct,
                   ExcludeOA_TransactionsID, IncludeBalanceDateTransactions,0);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            TranslateStartAndFinalRecord();

            // New data can change which currency or stock columns apply, so visibility is set
            // again.
            HideColumns();
        }

        /// <summary>
        /// Translate StartBalance and FinalBalance records description
        /// </summary>
        private void TranslateStartAndFinalRecord()
        {
            // With fewer than two rows there is no start and final pair, so nothing is translated;
            // otherwise the first and last rows' "Correspondent account" text is translated with
            // the JaldaDor resources.
            if (DataTable.Rows.Count >= 2)
            {
                DataTable.Rows[0]["Correspondent account"] = MyVELVETRO_Tools.TranslateString(DataTable.Rows[0]["Correspondent account"].ToString(), MyORIS_Interface, "JaldaDor");
                DataTable.Rows[DataTable.Rows.Count - 1]["Correspondent account"] = MyVELVETRO_Tools.TranslateString(DataTable.Rows[DataTable.Rows.Count - 1]["Correspondent account"].ToString(), MyORIS_Interface, "JaldaDor");
            }

        }

        /// <summary>
        /// TranslateMDIForm
        /// </summary>
        public void TranslateMDIForm()
        {
            // Returns the resource manager used for this form; Init calls this before any
            // ShowErrorMessage that reads LocRM.BaseName.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        /// <summary>
        /// FormFormAccountStatement_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormFormAccountStatement_Load(object sender, EventArgs e)
        {
            // Shows errors logged while the constructor ran, such as an exception caught around
            // Init.
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            this.dataTreeGridView1.treeGridView1.Select();
            // Reselects the rows whose IDs a caller placed in SelectedIDs before showing the form.
            MyVELVETRO_Tools.SelectMultipleCellsByID(this.MyORIS_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, MyAccountStatement.IDFieldName);

        }

        /// <summary>
        /// oucdpcc1_OUCCDPCCChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // In MDI child mode the new choice is saved under the key Init reads, so the next
            // opening starts with it.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName,
                    this.oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);

            // Goes through the grid, which raises BeforeRefreshGrid, where the form reloads
            // DataTable with the new DPCC.
            dataTreeGridView1.RefreshGrid();

            // Stock and currency options may have changed, so column visibility is recomputed.
            HideColumns();
        }

        /// <summary>
        /// dataTreeGridView1_BeforeRefreshGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // When RefreshAfterUpdate is set, the reload is skipped once and the current DataTable
            // is handed back; the flag is cleared either way.
            if (!RefreshAfterUpdate)
                RefreshGrid();
            RefreshAfterUpdate = false;
            // The grid displays whatever table is put here.
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Focus();
        }

        /// <summary>
        /// dataTreeGridView1_AfterConstructFilter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The filter XML is kept; in MDI child mode it is also converted to a WHERE clause
            // stored in Filter.
            FilterXML = e.FilterXML;
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            }
            // Reloads the statement and returns the new table to the grid.
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;


        }


        /// <summary>
        /// buttonOK_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Builds a comma list of ID-field values over all selected rows; SelectedID keeps the
            // last one, so rows with IDs 5 and 9 give "5,9" and 9.
            SelectedIDs = "";
            int[] SelectedRowIndexs = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowIndexs != null)
                if (SelectedRowIndexs.Length > 0)
                    for (int i = 0; i < SelectedRowIndexs.Length; i++)
                    {
                        if (SelectedIDs != "")
                            SelectedIDs += ",";
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexs[i]][MyAccountStatement.IDFieldName];
                        SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexs[i]][MyAccountStatement.IDFieldName].ToString());
                    }
            // With no selection the grid signals that a choice is required and the form stays
            // open.
            if (SelectedRowIndexs == null || SelectedRowIndexs.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // OKClicked is passed in GetAccountStatementID when the form closes.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// buttonClose_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closing here leaves OKClicked false, which FormClosed reports to
            // GetAccountStatementID listeners.
            Close();
        }

        /// <summary>
        /// printToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar split button both open the grid's print preview.
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// finedToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button both open the grid's find form.
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// filterToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the grid's filter form; a built filter comes back through
            // AfterConstructFilter.
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// styleToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The style form can change the column set, so visibility rules are applied again
            // afterwards.
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        /// <summary>
        /// exportToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same export call as the toolbar button.
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// refreshToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reload goes through the grid so that BeforeRefreshGrid supplies the new table.
            dataTreeGridView1.RefreshGrid();

        }

        /// <summary>
        /// toolStripButtonPrint_ButtonClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            // Same preview call as the Print menu item.
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// toolStripButtonFined_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            // Same find form as the Find menu item.
            dataTreeGridView1.ShowFormFind();

        }


        /// <summary>
        /// toolStripButtonFilter_ButtonClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            // Same filter form as the Filter menu item.
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// toolStripButtonStyle_ButtonClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            // As in the Style menu item, visibility is reapplied after the style form closes.
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        /// <summary>
        /// toolStripButtonExport_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            // Same export call as the Export menu item.
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// toolStripButtonRefresh_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // Same reload path as the Refresh menu item.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// dataTreeGridView1_BeforeFillStatistics
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeFillStatistics(object sender, VELVETRO.BeforeFillStatisticsArgs e)
        {

        }

        /// <summary>
        /// toolStripButtonDrillDown_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            Rectangle loc_Rectangle = this.toolStripButtonDrillDown.Bounds;
        }

        /// <summary>
        /// drillDownToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle loc_Rectangle = this.drillDownToolStripMenuItem.Bounds;
        }


        /// <summary>
        /// toolStripButtonSort_ButtonClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            // Opens the grid's sort form; the result arrives in AfterConstructSort.
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// sortToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same sort form as the toolbar split button.
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// dataTreeGridView1_AfterLoadStyle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterLoadStyle(object sender, VELVETRO.AfterLoadStyleArgs e)
        {

        }

        /// <summary>
        /// dataTreeGridView1_AfterConstructSort
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            // Keeps the sort expression the grid built.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// FormFormAccountStatement_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormFormAccountStatement_KeyDown(object sender, KeyEventArgs e)
        {
            // In MDI child mode Escape and Return are left to the controls; KeyPreview lets the
            // form see keys first in other modes.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;
            // Escape closes the form only when DetectFocusOnFormControll returns true for the
            // focused control.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            // Return acts as the Choose button only when that button is meant to be shown.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// dataTreeGridView1_AfterSetStyle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            // A newly created style is saved at once and the form's column visibility rules are
            // reapplied on top of it.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                HideColumns();
            }

        }

        /// <summary>
        /// dataTreeGridView1_BeforePrint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            // Print header is the DPCC summary text followed by the link label text, ": ", the
            // trimmed account number and the trimmed account name.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text + linkLabel1.Text + ": " + oucComboButton1.textBox1.Text.Trim() + " " + LabelAccountName.Text.Trim();
        }

        /// <summary>
        /// toolStripButtonFormOptions_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            // Toolbar and menu both go through ShowFormOptions.
            ShowFormOptions();
        }

        /// <summary>
        /// formOptionsToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// ShowFormOptions
        /// </summary>
        private void ShowFormOptions()
        {
            // Single place that opens the grid's form options dialog.
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// dataTreeGridView1_DrillDownButtonClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, VELVETRO.DrillDownButtonClickArgs e)
        {
            // Drill-down receives the control's current DPCC so it uses the same period and
            // currency as the statement.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// dataTreeGridView1_MisceleniousButtonClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_MisceleniousButtonClick(object sender, VELVETRO.MisceleniousButtonClickArgs e)
        {
            // Same DPCC hand-over as drill-down.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// dataTreeGridView1_AdditionalButtonReturnsValue
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {

            // A return value of "-1" asks for a full reload, run on the grid's thread through
            // Invoke when the call arrives from another thread.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                return;
            }

            // Otherwise the value is a comma list of entry IDs; those entries are read with an IN
            // filter on the Entries ID field.
            OA_BusinessObject.Entries ForSyncronization = new OA_BusinessObject.Entries();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, 0);
            // ShowErrorMessage returns true when it showed an error, and then nothing is
            // synchronized.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
                return;

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) return;
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    // Each returned ID's row is copied from the freshly read table into the grid's
                    // source table by ID, then the grid repaints.
                    System.Data.DataTable SourseDataTable = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourseDataTable, ForSyncronization.IDFieldName,
                             ReturnValues[i]);
                    dataTreeGridView1.Refresh();
                }));

        }

        /// <summary>
        /// dataTreeGridView1_BeforeDelete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
            // The grid's own delete is always cancelled; when the user confirms, the form deletes
            // whole transactions, and the default button is No.
            e.Cancel = true;
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>This action will delete transaction with all entries!</T>\n\n" +
                "<T>If you want delete only selected entry, do this from transaction update form.</T>\n\n" +
                "<T>Delete transaction with all entries anyway?</T>", MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Delete transaction", MyORIS_Interface, "JaldaDor"),
            System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2) ==
            DialogResult.Yes)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

                // Several selected rows can belong to one transaction; each ID is stored once in
                // the first free slot, so transaction IDs 7, 7, 12 give [7, 12, 0].
                int[] IDsForDelete = new int[e.RowsForDelete.Length];
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    // The transaction ID is read from the form's DataTable at the grid's row
                    // index.
                    int intIDValue = MyORIS_Tools.GetIntValue(DataTable.Rows[e.RowsForDelete[i]]["OA_TransactionsID"].ToString());


                    for (int j = 0; j < e.RowsForDelete.Length; j++)
                        if (IDsForDelete[j] == 0)
                        {
                            IDsForDelete[j] = intIDValue;
                            break;
                        }
                        else
                            if (IDsForDelete[j] == intIDValue)
                            break;
                }
                // Stops at the first empty slot, the end of the unique IDs; a failed delete zeroes
                // its slot so its rows stay in the list.
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    MyORIS_Interface.Progress(i);
                    if (IDsForDelete[i] == 0) break;
                    if (!MyTransaction.Delete(IDsForDelete[i], ActiveDatabase, true))
                        IDsForDelete[i] = 0;
                }
                // Removes from the list every row of each transaction that was deleted.
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                    if (IDsForDelete[i] != 0)
                        deleteEntriesFromList(IDsForDelete[i].ToString());


                // Commits the row deletions so the deleted rows leave the table.
                DataTable.AcceptChanges();
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                MyORIS_Interface.ProgressFinish();

                // Running balances and the closing row are recomputed after rows were removed,
                // then the start and final texts are translated again.
                MyAccountStatement.RecalculatesAccountStatement(ref DataTable);
                TranslateStartAndFinalRecord();

            }
        }

        /// <summary>
        /// deleteEntriesFromList
        /// </summary>
        /// <param name="OA_TransactionsID"></param>
        private void deleteEntriesFromList(string OA_TransactionsID)
        {
            // Marks every row of the given transaction as deleted; they leave the table on
            // AcceptChanges, or in RefreshTransactionRecords when DefaultView.ToTable copies only
            // current rows.
            foreach (DataRow row in DataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'"))
                row.Delete();
        }

        /// <summary>
        /// dataTreeGridView1_BeforeImport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeImport(object sender, VELVETRO.BeforeImportArgs e)
        {
            // Import is refused here; the message points the user to the Transactions task
            // instead.
            e.Cancel = true;
            MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>For import transaction(s) use menu</T> [<T>Tasks</T>]-[<T>Accounting</T>]-[<T>Results</T>]-[<T>Transactions</T>].", MyORIS_Interface, "JaldaDor"),
                 MyVELVETRO_Tools.TranslateString("Import", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// dataTreeGridView1_BeforeInsert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            // The grid's insert is cancelled and the transaction form opens in add mode, passing
            // the grid's child and duplicate flags.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }


        /// <summary>
        ///  CallFormUpdate
        /// </summary>
        /// <param name="pUpdateAction">UpdateAction</param>
        /// <param name="AddChild">bool</param>
        /// <param name="Duplicate">bool</param>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            // Action 2 is ignored; BeforeInsert passes 0 and BeforeUpdate passes 1.
            if (pUpdateAction == 2)
                return;
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int IDValueInt = 0;
            int EntryIDValueInt = 0;
            string CurrentColname = "";
            // For an update or a duplicate, the current row's transaction ID, entry ID and column
            // name are read so the edit form can open on that entry.
            if (pUpdateAction > 0 || Duplicate)
            {
                IDValueInt = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
                EntryIDValueInt = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_EntriesID"].ToString());
                CurrentColname = ((DataTreeGridView)this.dataTreeGridView1).treeGridView1.Columns[ColIndex].Name;
            }
            // Starts with the current transaction ID; ShowMessageBeforeUpdateTransaction may
            // change it through ref.
            int ret_IDValue = IDValueInt;
            int Ret = MyAccountingTools.ShowMessageBeforeUpdateTransaction(pUpdateAction, ActiveDatabase, MyORIS_Interface,
                EntryIDValueInt, Duplicate, ref ret_IDValue);

            // Result 0 opens the edit form modeless with this form as Owner, and its outcome
            // arrives in GetTransactionUpdateID; result 1 merges the transaction at once; any
            // other result does nothing.
            if (Ret == 0)
            {
                FormTransactionsUpdate MyFormTransactionsUpdate = new FormTransactionsUpdate(pUpdateAction,
                    IDValueInt, ActiveDatabase, MyORIS_Interface, EntryIDValueInt,
                    CurrentColname,null,true);
                // The edit form reports back through this event, so the list is refreshed only
                // after it finishes.
                MyFormTransactionsUpdate.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
                MyFormTransactionsUpdate.Owner = this;
                MyFormTransactionsUpdate.Show();
            }
            else if (Ret == 1)
                RefreshTransactionRecords(pUpdateAction, ret_IDValue.ToString());
        }


        /// <summary>
        /// GetTransactionUpdateID
        /// </summary>
        /// <param name="selder"></param>
        /// <param name="e"></param>
        private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
            // When OK was clicked, only the edited transaction's rows are merged; otherwise
            // pending errors are shown.
            if (e.OKClicked)
                RefreshTransactionRecords(e.UpdateAction, e.IDValue);
            else
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// RefreshTransactionRecords
        /// </summary>
        /// <param name="e_UpdateAction">int</param>
        /// <param name="e_IDValue">string</param>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            // With no account in the text box there is no statement to merge into.
            if (this.oucComboButton1.textBox1.Text == "")
                return;
            // The current column and row are kept so the cursor can return there.
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;
            // Reads only the given transaction's rows for the current account and DPCC, with no
            // exclusion and balance-date transactions off.
            if (MyAccountStatement.ListRefresh(ref TMPDataTable, this.oucComboButton1.textBox1.Text, MyDPCCstruct,
                0, false, MyORIS_Tools.GetIntValue(e_IDValue)))
            {
                // The partial result brings its own start and final rows; they are dropped so only
                // entries are merged.
                RemoveStartAndFinelRows(ref TMPDataTable);
                // For an update the transaction's old rows and the final row are removed first; an
                // insert only appends.
                if (e_UpdateAction == 1)
                    DeletePreviousEndFinalRows(e_IDValue.ToString());
                AddNewEntries(TMPDataTable);
                // Sorting by SortType, date and transaction ID keeps the start row first and the
                // final row last; ToTable also leaves out rows marked deleted.
                DataView dv = DataTable.DefaultView;
                dv.Sort = "SortType,[Transaction date],[OA_TransactionsID]";
                DataTable = dv.ToTable();
                // Running balances are recomputed over the new order.
                MyAccountStatement.RecalculatesAccountStatement(ref DataTable);
                TranslateStartAndFinalRecord();


                // The merged table becomes the grid's source and is redrawn.
                dataTreeGridView1.SourceDataTable = DataTable;
                dataTreeGridView1.SetDatatableToGrid(true);
                // The cursor moves to the merged transaction when it is found; otherwise it goes
                // back to the old row, with the old column in both cases.
                int NewRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, "OA_TransactionsID",
                        e_IDValue, -1, true, false);
                if (NewRowIndex != -1) RowIndex = NewRowIndex;
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.CurrentRowIndex = RowIndex;
                dataTreeGridView1.CurrentColumnIndex = ColIndex;
            }
        }

        /// <summary>
        /// RemoveStartAndFinelRows
        /// </summary>
        /// <param name="TEMList"></param>
        private void RemoveStartAndFinelRows(ref System.Data.DataTable TEMList)
        {
            // Rows with SortType 0 or 2 are the start and final balance rows; AcceptChanges
            // removes them so only entries are copied on.
            foreach (DataRow row in TEMList.Select("SortType=0 OR SortType=2"))
                row.Delete();
            TEMList.AcceptChanges();
        }

        /// <summary>
        /// DeletePreviousEndFinalRows
        /// </summary>
        private void DeletePreviousEndFinalRows(string eIDValue)
        {
            // The last row is removed only when its SortType is 2, the final balance row; then all
            // rows of the transaction are marked deleted.
            if (MyORIS_Tools.GetIntValue(DataTable.Rows[DataTable.Rows.Count - 1]["SortType"].ToString()) == 2)
                DataTable.Rows[DataTable.Rows.Count - 1].Delete();
            deleteEntriesFromList(eIDValue);
        }


        /// <summary>
        /// AddNewEntries
        /// </summary>
        /// <param name="TEMList"></param>
        private void AddNewEntries(System.Data.DataTable TEMList)
        {
            // Each row is copied into a new row of DataTable's schema and appended at the end;
            // RefreshTransactionRecords sorts them into place afterwards.
            DataRow Row;
            foreach (DataRow row2 in TEMList.Rows)
            {
                Row = DataTable.NewRow();
                MyORIS_Tools.CopyDataTableRow(TEMList, row2, Row);
                DataTable.Rows.Add(Row);
            }
        }

        /// <summary>
        /// dataTreeGridView1_BeforeShowLog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            // The grid's own log is cancelled; the log form opens for the OA_Transactions record
            // of the row, and row 0 or a negative index gives ID 0.
            e.Cancel = true;
            int IDValue = 0;
            if (e.RowIndex > 0)
                IDValue = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            FormRecordLog MyFormRecordLog2 = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", IDValue, false, "");
            // The log form is owned by the parent form, not by this form.
            MyFormRecordLog2.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog2.Show();
        }

        /// <summary>
        /// dataTreeGridView1_BeforeUpdate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // The grid's editing is always cancelled; the first and last rows are balance rows and
            // open nothing.
            e.Cancel = true;
            if (dataTreeGridView1.CurrentRowIndex == 0 ||
                dataTreeGridView1.CurrentRowIndex == dataTreeGridView1.SourceDataTable.Rows.Count - 1)
                return;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// dataTreeGridView1_CellFormatting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // All formatting is wrapped in a catch-all, so a bad value leaves the cell with its
            // default look instead of breaking painting.
            try
            {
                // The data row is taken from the grid's source table at the display row index.
                DataRow Row = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Delay")
                {
                    // Boolean columns are shown as images: the Delay image when true, an empty
                    // image when false or null.
                    if (!DBNull.Value.Equals(Row[e.ColumnIndex]) && bool.Parse(Row[e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Delay;
                    }
                    else
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                }
                else if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Documental confirm")
                {
                    // Same true/false image rule as Delay, with its own catch.
                    try
                    {
                        if (!DBNull.Value.Equals(Row[e.ColumnIndex]) && bool.Parse(Row[e.ColumnIndex].ToString()))
                        {
                            e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
                        }
                        else
                            e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }
                    catch { }
                }
                else if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Correspondent account")
                {
                    Color CellForeColor = Color.Black;
                    // Category "0" is black, "1" takes the commodity, fixed asset or service
                    // colours by "Item type" 0, 1 or other, and "2" takes the person or
                    // organisation colours; other categories keep the default.
                    switch (Row["Category"].ToString())
                    {
                        case "0":
                            e.CellStyle.ForeColor = Color.Black;
                            e.CellStyle.SelectionForeColor = Color.White;
                            break;
                        case "1":
                            if (Row["Item type"].ToString() == "0")
                            {
                                e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                            }
                            else if (Row["Item type"].ToString() == "1")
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
                            if (Row["Is person"].ToString() == "True")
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
                    // A stored back colour is an ARGB integer, also used when the cell is
                    // selected.
                    if (!DBNull.Value.Equals(Row["Correspondent account back color"]))
                    {
                        e.CellStyle.BackColor = System.Drawing.Color.FromArgb(int.Parse(Row["Correspondent account back color"].ToString()));
                        e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                    }
                }
                else if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Account")
                {
                    // Same stored ARGB back colour rule for the Account column.
                    if (!DBNull.Value.Equals(Row["Account back color"]))
                    {
                        e.CellStyle.BackColor = System.Drawing.Color.FromArgb(int.Parse(Row["Account back color"].ToString()));
                        e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                    }
                }
                else if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Debit balance" ||
                    dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Debit equivalent balance" ||
                    dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Debit equivalent2 balance")
                {
                    // Debit balances are shown in red when AccountType is "1" and the value is
                    // nonzero.
                    if (MyAccountStatement.AccountType.ToString() == "1" && double.Parse(e.Value.ToString()) != 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                }
                else if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Credit balance" ||
                    dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Credit equivalent balance" ||
                    dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Credit equivalent2 balance")
                {
                    // Credit balances are shown in red when AccountType is "0" and the value is
                    // nonzero.
                    if (MyAccountStatement.AccountType.ToString() == "0" && double.Parse(e.Value.ToString()) != 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                }
                else if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Stock balance")
                {
                    // A negative stock balance is shown in red when AccountType is "0".
                    if (MyAccountStatement.AccountType.ToString() == "0" && double.Parse(e.Value.ToString()) < 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                }
                else if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Transaction type")
                {
                    try
                    {
                        // Only a type ID above 0 is looked up; its image is taken from
                        // TransactionTypesDT, read once in Init.
                        int TransactionTypesID = MyORIS_Tools.GetIntValue(Row["TransactionTypesID"].ToString());
                        if (TransactionTypesID > 0)
                        {
                            int Index = MyORIS_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", TransactionTypesID.ToString(), 0, false);
                            if (Index != -1)
                            {
                                // The image is set only when the cell is a text-and-image cell.
                                VELVETRO.TextBoxAndImageCell MyTextBoxAndImageCell = this.dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as VELVETRO.TextBoxAndImageCell;
                                if (MyTextBoxAndImageCell != null)
                                    MyTextBoxAndImageCell.Image = MyORIS_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[Index]["Image"]);
                            }
                        }
                    }
                    catch { }
                }
            }
            catch
            {

            }
        }

        private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {

            // Styling is skipped when the same row is painted again right after itself.
            if (PrevRowIndex == e.RowIndex)
                return;
            PrevRowIndex = e.RowIndex;
            System.Windows.Forms.DataGridViewRow Row = this.dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
            // Rows marked as main entry get the NominalColor background.
            if (Row.Cells["Main entry"].Value.ToString() == "True")
                Row.DefaultCellStyle.BackColor = NominalColor;
            // The first and last grid rows, the start and final balance rows, are drawn bold.
            if (e.RowIndex == 0 ||
                e.RowIndex == this.dataTreeGridView1.treeGridView1.Rows.Count - 1)
                Row.DefaultCellStyle.Font = new System.Drawing.Font(dataTreeGridView1.Font, FontStyle.Bold);
        }


        /// <summary>
        /// oucComboButton1_OUCComboButtonChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void oucComboButton1_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // Handles three cases: filling the drop-down list, the browse button, and a key press
            // in the text box.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Lists up to ComboButtonListItemsCount accounts whose number starts with, or
                // whose name contains, the typed text, compared in upper case with the text
                // escaped by CorrectForTSQLLike for the LIKE pattern.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper())
                    + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Each item shows "number - name" and carries the number, so account 1010 named
                // Cash shows "1010 - Cash" and yields "1010".
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
                        ListForBrows.Rows[i]["Account"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                // The browse dialog opens with the current account ID and, when text was typed, a
                // filter XML for accounts starting with that text.
                string Filter = e.ComboBoxValue.Trim();
                FormAccounts MyFormAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                  ActiveDatabase, this.MyORIS_Interface, MyAccount.ID.ToString(),
                  (Filter == "" ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + MyORIS_Tools.CorrectForTSQLLike(Filter) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + Filter + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>"),
                  "", true, true);
                if (MyFormAccounts.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    AccountID = MyFormAccounts.SelectedID;
                    // Choosing ID 0 clears the account; otherwise the account is read by ID and
                    // shown; in both cases the grid reloads.
                    if (AccountID == 0)
                    {
                        this.oucComboButton1.textBox1.Text = "";
                        LabelAccountName.Text = "";
                    }
                    else
                    {
                        MyAccount.GetByID(AccountID, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                        }
                        else
                        {
                            this.oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                            LabelAccountName.Text = MyAccount.AccountName;
                        }
                    }
                    dataTreeGridView1.RefreshGrid();
                }
            }
            else
            {
                // Only Return and Tab commit a typed account; an empty box just clears the name
                // label without reloading.
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    if (this.oucComboButton1.textBox1.Text == "")
                    {
                        LabelAccountName.Text = "";
                        return;
                    }
                    // Looks the typed number up; no match clears both fields, and the grid reloads
                    // for whatever account remains.
                    MyAccount.Get(this.oucComboButton1.textBox1.Text, ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    }
                    else
                    {
                        AccountID = MyAccount.ID;
                        if (AccountID == 0)
                        {
                            LabelAccountName.Text = "";
                            this.oucComboButton1.textBox1.Text = "";
                        }
                        else
                        {
                            LabelAccountName.Text = MyAccount.AccountName;
                            this.oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                        }
                        dataTreeGridView1.RefreshGrid();
                    }
                    // Focus returns to the grid after the account is committed.
                    this.dataTreeGridView1.Focus();
                }
            }
        }

        /// <summary>
        /// addRecordToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Insert goes through the grid, whose BeforeInsert handler here opens the transaction
            // form.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// toolStripButtonAddNewRecord_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            // Same insert path as the Add record menu item.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// updateToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The grid starts editing the current row.
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// toolStripButtonUpdate_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// toolStripButtonDeleteRecord_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // The grid deletes the marked rows through its delete events.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// deleteToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// FormAccountStatement_FormClosed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormAccountStatement_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Style and form options are saved first, while the grid is still alive.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Listeners get the chosen IDs and whether Choose was clicked; Close alone leaves
            // OKClicked false.
            OnGetAccountStatementID(new GetAccountStatementIDEventArgs(this.SelectedIDs, this.OKClicked));
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyJaldaDorTools.Dispose();
            MyAccountStatement.Dispose();
            MyTransaction.Dispose();
            MyAccount.Dispose();
            dataTreeGridView1.Dispose();
            // Tables are released after the tools and business objects are disposed.
            DataTable = null;
            ListForBrows = null;
            TransactionTypesDT = null;
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();
        }

        /// <summary>
        /// RealHideColumns
        /// </summary>
        /// <param name="ColName">string</param>
        /// <param name="IsVisible">bool</param>
        private void RealHideColumns(string ColName, bool IsVisible)
        {
            // A column missing from the grid is skipped, so one rule set serves every column
            // layout.
            if (MyVELVETRO_Tools.IsColumnExists(dataTreeGridView1.treeGridView1, ColName))
                dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
        }

        /// <summary>
        /// HideColumns
        /// </summary>
        private void HideColumns()
        {
            // Stock columns follow ShowStockValues; unit cost and balance columns are then chosen
            // by CurrenciesIDs, where "0" shows the equivalent columns, "-1" the second-equivalent
            // columns, and any other value the plain columns plus the equivalents switched on.
            try
            {
                RealHideColumns("Debit stock", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Credit stock", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Stock balance", MyDPCCstruct.ShowStockValues);

                if (!MyDPCCstruct.ShowStockValues)
                {
                    // With stock values off, every unit cost column is hidden whatever the
                    // currency choice.
                    RealHideColumns("Unit cost", false);
                    RealHideColumns("Unit cost by equivalent", false);
                    RealHideColumns("Unit cost by equivalent2", false);
                }
                else
                {
                    if (MyDPCCstruct.CurrenciesIDs == "0")
                    {
                        RealHideColumns("Unit cost", false);
                        RealHideColumns("Unit cost by equivalent", true);
                        RealHideColumns("Unit cost by equivalent2", false);
                    }
                    else if (MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        RealHideColumns("Unit cost", false);
                        RealHideColumns("Unit cost by equivalent", false);
                        RealHideColumns("Unit cost by equivalent2", true);
                    }
                    else
                    {
                        RealHideColumns("Unit cost", true);
                        RealHideColumns("Unit cost by equivalent", MyDPCCstruct.ShowEquivalent);
                        RealHideColumns("Unit cost by equivalent2", MyDPCCstruct.ShowEquivalent2);
                    }
                }
                // The same three-way currency split decides which debit and credit balance columns
                // are shown.
                if (MyDPCCstruct.CurrenciesIDs == "0")
                {
                    RealHideColumns("Debit balance", false); RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit equivalent balance", true); RealHideColumns("Credit equivalent balance", true); RealHideColumns("Debit equivalent", true); RealHideColumns("Credit equivalent", true);
                    RealHideColumns("Debit equivalent2 balance", false); RealHideColumns("Credit equivalent2 balance", false); RealHideColumns("Debit equivalent2", false); RealHideColumns("Credit equivalent2", false);
                }
                else
                    if (MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        RealHideColumns("Debit balance", false); RealHideColumns("Credit balance", false);
                        RealHideColumns("Debit equivalent balance", false); RealHideColumns("Credit equivalent balance", false); RealHideColumns("Debit equivalent", false); RealHideColumns("Credit equivalent", false);
                        RealHideColumns("Debit equivalent2 balance", true); RealHideColumns("Credit equivalent2 balance", true); RealHideColumns("Debit equivalent2", true); RealHideColumns("Credit equivalent2", true);
                    }
                    else
                    {
                        // For a specific currency the plain amount and balance columns are shown,
                        // and each equivalent set follows its own flag.
                        RealHideColumns("Debit balance", true); RealHideColumns("Credit balance", true);
                        RealHideColumns("Debit amount", true); RealHideColumns("Credit amount", true);
                        RealHideColumns("Debit equivalent balance", MyDPCCstruct.ShowEquivalent); RealHideColumns("Credit equivalent balance", MyDPCCstruct.ShowEquivalent); RealHideColumns("Debit equivalent", MyDPCCstruct.ShowEquivalent); RealHideColumns("Credit equivalent", MyDPCCstruct.ShowEquivalent);
                        RealHideColumns("Debit equivalent2 balance", MyDPCCstruct.ShowEquivalent2); RealHideColumns("Credit equivalent2 balance", MyDPCCstruct.ShowEquivalent2); RealHideColumns("Debit equivalent2", MyDPCCstruct.ShowEquivalent2); RealHideColumns("Credit equivalent2", MyDPCCstruct.ShowEquivalent2);
                    }

            }
            catch (Exception e)
            {
                // A failure is logged in ActiveDatabase's error list instead of being thrown.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Finds the account's ID by its number, doubling single quotes for the SQL literal; an
            // empty result means no such account and nothing opens.
            string AccountID = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = '" + oucComboButton1.textBox1.Text.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            if (AccountID != "")
            {
                // Opens the account's own update form in mode 1, owned by this form.
                FormAccountsUpdate MyFormAccountsUpdate = new FormAccountsUpdate(1, int.Parse(AccountID), 0, ActiveDatabase, MyORIS_Interface, null);
                MyFormAccountsUpdate.Owner = this;
                MyFormAccountsUpdate.Show();
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the button part of the split button opens its drop-down list.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // Toolbar and menu both go through CopyToClipboard.
            CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            // Toolbar and menu both go through PasteFromClipboard.
            PasteFromClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();

        }

        private void CopyToClipboard()
        {
            // When the account area has focus, only the account number text is copied.
            if (this.ActiveControl == this.splitContainer1)
            {
                Clipboard.SetDataObject(this.oucComboButton1.textBox1.Text, false);
                return;
            }

            // Otherwise the transaction IDs of the selected rows are gathered and those whole
            // transactions are read, using a local Transaction object separate from the field.
            DataTable GoodTransactionDtentriesTable = new DataTable();
            GoodTransactionDtentriesTable = dataTreeGridView1.GetDataTableBySelectedRows();
            OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
            string MyFilter = Filter;
            MyFilter = MyTransaction.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(GoodTransactionDtentriesTable, MyTransaction.IDFieldName, true) + ")";
            DataTable SelectedDataTable = new DataTable();
            if (!MyTransaction.ListFillData(ActiveDatabase, ref SelectedDataTable, this.MyDPCCstruct, 0, MyFilter, "", true, false, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            DataSet MyDS = MyTransaction.ListDataSet;
            // The transactions' DataSet goes to the clipboard under the "System.Data.DataSet"
            // format that PasteFromClipboard looks for.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", MyDS));

        }

        private void PasteFromClipboard()
        {
            // An empty clipboard is replaced by an empty DataObject so the format checks below
            // need no null test.
            System.Windows.Forms.IDataObject dataobj = Clipboard.GetDataObject() ?? new DataObject();
            if (this.ActiveControl == this.splitContainer1 && !dataobj.GetDataPresent("System.Data.DataSet"))
            {
                // Pasted text replaces the selection at the caret with CRLF pairs removed; "10"
                // with the caret at 2 and "20" on the clipboard becomes "1020" with the caret at
                // 4.
                int myindex = this.oucComboButton1.textBox1.SelectionStart;
                string stri = Clipboard.GetText().Replace("\r\n", "");
                this.oucComboButton1.textBox1.Text = this.oucComboButton1.textBox1.Text.Substring(0, myindex)
                    + stri + this.oucComboButton1.textBox1.Text.Substring(myindex + this.oucComboButton1.textBox1.SelectionLength);
                try
                {
                    this.oucComboButton1.textBox1.SelectionStart = myindex + stri.Length;
                }
                catch { }
                return;
            }

            DataSet SourceDataSet;
            // Outside the account area only a DataSet on the clipboard is pasted; plain text is
            // ignored.
            if (dataobj.GetDataPresent("System.Data.DataSet"))
            {
                SourceDataSet = (DataSet)dataobj.GetData("System.Data.DataSet");
            }
            else return;
            ListPasteData(ActiveDatabase, SourceDataSet);
        }

        /// <summary>
        /// ListPasteData
        /// </summary>
        /// <param name="pActiveDatabase"></param>
        /// <param name="PastedDataSet"></param>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            // An empty DataSet, with no tables or no rows, pastes nothing.
            if (PastedDataSet.Tables.Count == 0) return;
            int DataSetCount = PastedDataSet.Tables[0].Rows.Count;
            if (DataSetCount == 0) return;

            ClassTransactionstImport MyTransactionstImportClass = new ClassTransactionstImport();
            // The import class is given the clipboard export type, not PastedDataSet; on failure
            // its result table is dropped.
            if (!MyTransactionstImportClass.ImportData(ActiveDatabase, MyORIS_Interface, VELVETRO.ExportTypeENUM.ExportTypeToClipboard,
                "", true, System.Reflection.Assembly.GetExecutingAssembly().FullName, this.Name))
            {
                MyTransactionstImportClass.DataTableForImport = null;
                return;
            }

            // When any row failed to import, a result form lists the outcome modelessly while
            // pasting goes on.
            int Index = MyORIS_Tools.FindInDataTable(MyTransactionstImportClass.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False", 0, false);
            if (Index != -1)
            {
                FormFormImportResult MyFormFormImportResult = new FormFormImportResult(MyTransactionstImportClass.DataTableForImport, this.MyORIS_Interface,
                     dataTreeGridView1, MyTransaction.IDFieldName, true);
                MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormFormImportResult.Show();
            }

            int ColIndex = dataTreeGridView1.CurrentColumnIndex;
            Index = dataTreeGridView1.SourceDataTable.Rows.Count;
            int LastTransactionID = 0;
            int i = 0;
            // Each imported transaction is merged into the list in insert mode, and the last one's
            // ID is kept for positioning.
            foreach (DataRow ImportRow in MyTransactionstImportClass.DataTableForImport.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(i);
                i++;
                if (MyORIS_Tools.GetBooleanValue(ImportRow["OA_ImportSucceeded"].ToString()))
                {
                    RefreshTransactionRecords(0, ImportRow["OA_TransactionsID"].ToString());
                    LastTransactionID = MyORIS_Tools.GetIntValue(ImportRow["OA_TransactionsID"].ToString());
                }
            }
            dataTreeGridView1.RefreshStatistics();
            MyORIS_Interface.ProgressFinish();
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true)) return;
            // After the merges the grid reloads in full, then the cursor moves to the last pasted
            // transaction in the kept column.
            dataTreeGridView1.RefreshGrid();
            if (LastTransactionID != 0)
            {
                Index = 0;
                Index = MyORIS_Tools.FindIDInDataTable(dataTreeGridView1.SourceDataTable, "OA_TransactionsID", LastTransactionID, ref Index);
                dataTreeGridView1.SetCurrentCell(ColIndex, Index);
                dataTreeGridView1.RefreshStatistics();
            }
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // The progress bar starts only when the grid says so; AfterEndDelete closes it.
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            MyORIS_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {

        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            // Shows the grid's record log for the current row.
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            // Toolbar and menu both ask the grid to duplicate the current record.
            dataTreeGridView1.DuplicateRecord();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            // The grid's copy request runs the form's copy of whole transactions.
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            // The grid's paste request runs the form's paste.
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeMoveRow(object sender, VELVETRO.BeforeMoveRowArgs e)
        {
            // The grid's move is always cancelled; the moved row's entry ID is kept so it can be
            // found again after the reload.
            e.Cancel = true;
            string EntriesID = dataTreeGridView1.SourceDataTable.Rows[e.SourceRowIndex]["OA_EntriesID"].ToString();
            string Error = "";
            // A move to a higher index moves the transaction down, to a lower index up; equal
            // indexes move nothing.
            if (e.SourceRowIndex < e.DestinationRowIndex)
            {
                if (MyAccountStatement.MoveTransactionDown((System.Data.DataTable)dataTreeGridView1.treeGridView1.DataSource, e.SourceRowIndex,
                    ref Error))
                {
                    // After a successful move the grid reloads and the cursor returns to the same
                    // entry when it is found.
                    dataTreeGridView1.RefreshGrid();
                    int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, "OA_EntriesID", EntriesID, -1, true, false);
                    if (RowIndex != -1)
                        dataTreeGridView1.SetCurrentCell(dataTreeGridView1.CurrentColumnIndex, RowIndex);
                }
            }
            else if (e.SourceRowIndex > e.DestinationRowIndex)
            {
                if (MyAccountStatement.MoveTransactionUp((System.Data.DataTable)dataTreeGridView1.treeGridView1.DataSource, e.SourceRowIndex,
                    ref Error))
                {
                    dataTreeGridView1.RefreshGrid();
                    int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, "OA_EntriesID", EntriesID, -1, true, false);
                    if (RowIndex != -1)
                        dataTreeGridView1.SetCurrentCell(dataTreeGridView1.CurrentColumnIndex, RowIndex);
                }
            }
            // A reason returned by the move call is shown in a message box.
            if (Error != "")
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", Error, "JaldaDor", "AccountStatementMoveEntry",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            // Toolbar and menu both ask the grid to move the current row.
            dataTreeGridView1.MoveRowUp();
        }

        private void toolStripButtonDown_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowDown();
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowUp();
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowDown();
        }

        private void FormAccountStatement_Shown(object sender, EventArgs e)
        {
            // Restores the form options saved in FormClosed, then brings the form to the front.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            this.Activate();
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            // The export table gets the same equivalent column changes that Init applies to the
            // grid.
            MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, this.MyORIS_Interface,
                ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }
    }
}
