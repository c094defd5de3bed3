/*
 * Shows every entry of one account over a chosen period, currency and cost setting as a statement
 * in a tree grid, and lets the user add, update, duplicate, delete, copy, paste and reorder the
 * transactions behind those rows. The constructors store the database, connection and options,
 * then Init lays out the form for its show mode and restores the period and currency options into
 * the oucdpcc1 panel. Init then fills DataTable through AccountStatementDetailed.ListFillData and
 * binds it to dataTreeGridView1. Later full reloads start when the grid raises BeforeRefreshGrid,
 * while single edits are merged row by row by RefreshTransactionRecords. The first and last rows
 * of DataTable are start and final records, which several methods skip or treat apart. On close
 * the form raises GetAccountStatementDetailedID with the chosen IDs and whether Choose was
 * pressed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Signature of the event the form raises from FormAccountStatementDetailed_FormClosed, so a
    /// caller can read the rows the user chose.
    /// </summary>
    public delegate void GetAccountStatementDetailedIDEventHandler(
        object source, GetAccountStatementDetailedIDEventArgs e);

    /// <summary>
    /// Carries the choice out of the form when it closes, whether it was closed by Choose, by Close
    /// or by Escape.
    /// </summary>
    public class GetAccountStatementDetailedIDEventArgs : EventArgs
    {
        /// <summary>
        /// Comma-separated values of the statement's ID field for the selected rows, built in
        /// buttonOK_Click; it stays empty, or holds whatever a caller assigned, when Choose was not
        /// used.
        /// </summary>
        public string AccountStatementsIDs;
        /// <summary>
        /// True only when the form was closed through buttonOK_Click with at least one row
        /// selected.
        /// </summary>
        public bool OKClicked;

        public GetAccountStatementDetailedIDEventArgs(string pAccountStatementsIDs, bool pOKClicked)
        {
            AccountStatementsIDs = pAccountStatementsIDs;
            OKClicked = pOKClicked;
        }
    }


    public partial class FormAccountStatementDetailed : Form, TranslateMDI
    {
        /// <summary>
        /// Passed unchanged to SetDataSourse as the task menu key of this grid.
        /// </summary>
        String TaskMenuGUID = "bb0fda96-7a15-49a8-bd06-620a98fbe7af";
        /// <summary>
        /// Filter definition produced by the grid's filter form; it is empty when Init passes it to
        /// SetDataSourse and is updated in dataTreeGridView1_AfterConstructFilter.
        /// </summary>
        String FilterXML = "";
        /// <summary>
        /// Sort text reported by the grid after the user builds a sort, kept for the next
        /// SetDataSourse call.
        /// </summary>
        String SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML, and only in MDI child mode.
        /// </summary>
        String Filter = "";
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        /// <summary>
        /// Second JaldaDorTools instance, used only to ask ShowMessageBeforeUpdateTransaction
        /// before the transaction update form opens.
        /// </summary>
        JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Business object behind the statement: it loads and reloads rows, names the ID field and
        /// view, exposes the account type, recalculates balances and moves transactions.
        /// </summary>
        AccountStatementDetailed MyAccountStatementDetailed = new AccountStatementDetailed();
        Transaction MyTransaction = new Transaction();
        Account MyAccount = new Account();
        /// <summary>
        /// Account rows read for the combo button's drop-down list.
        /// </summary>
        DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Statement rows bound to the grid; RefreshGrid and RefreshTransactionRecords replace the
        /// whole table rather than editing it in place, so the grid must be given the new reference
        /// each time.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Image and ID of every transaction type, read once in Init and looked up in
        /// CellFormatting for the "Transaction type" column.
        /// </summary>
        DataTable TransactionTypesDT = new DataTable();
        /// <summary>
        /// Public so a caller can preselect rows before showing the form;
        /// FormAccountStatementDetailed_Load selects the rows with these IDs.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Account number given to the second constructor; only Init's first load reads it, later
        /// loads take the account from the combo button's text box.
        /// </summary>
        string AccountForStatement = "";
        /// <summary>
        /// Holds the global period parsed in Init, of which only the start and end dates are
        /// copied.
        /// </summary>
        DPCC TMP_DPCC = new DPCC();
        /// <summary>
        /// Passed to every statement load; the first constructor forces it to false.
        /// </summary>
        bool IncludeBalanceDateTransactions = true;


        /// <summary>
        /// Backing delegate of the GetAccountStatementDetailedID event.
        /// </summary>
        private event GetAccountStatementDetailedIDEventHandler hc;

        /// <summary>
        /// Invokes the subscribers with this form as source; without any subscriber the call does
        /// nothing.
        /// </summary>
        protected virtual void OnGetAccountStatementDetailedID(GetAccountStatementDetailedIDEventArgs e)
        {
            if (hc != null)
                hc(this, e);
        }

        /// <summary>
        /// Explicit accessors that add and remove handlers on hc.
        /// </summary>
        public event GetAccountStatementDetailedIDEventHandler GetAccountStatementDetailedID
        {
            add
            {
                hc += value;
            }
            remove
            {
                hc -= value;
            }
        }

        /// <summary>
        /// Set by buttonOK_Click just before Close, so that FormClosed reports true in the event
        /// args.
        /// </summary>
        bool OKClicked = false;
        string DBName;
        bool ReadStartBalanceRecords;
        DataBase ActiveDatabase;

        /// <summary>
        /// ID of the account last resolved from the combo button; 0 when the typed number matched
        /// no account.
        /// </summary>
        int AccountID;
        /// <summary>
        /// Set by TranslateMDIForm, which Init calls; the error paths that read LocRM.BaseName rely
        /// on Init having reached that call.
        /// </summary>
        System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Decides which of the two connections the constructors copy from the database object.
        /// </summary>
        bool isDBCompactEdition;
        DORVOTRO_Interface MyDORVOTRO_Interface;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        /// <summary>
        /// MDIChildForm or a dialog-like mode; it drives the layout in Init, whether panel options
        /// are saved as settings, and whether Escape and Return are handled.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Integer ID of the last row in the selection order, set by buttonOK_Click.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Period, currency and cost options used for every load; oucdpcc1 keeps its own copy,
        /// which RefreshGrid and RefreshTransactionRecords copy back here before querying.
        /// </summary>
        DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Transaction ID passed to the initial load and to full reloads as the one to leave out; 0
        /// by default.
        /// </summary>
        int ExcludeOA_TransactionsID;
        /// <summary>
        /// When false, Init hides Choose and Close and the Return key does not choose.
        /// </summary>
        bool ShowChooseButton;
        /// <summary>
        /// When true, the next BeforeRefreshGrid hands back the current DataTable without
        /// reloading, and the flag is cleared at once.
        /// </summary>
        bool RefreshAfterUpdate;

        /// <summary>
        /// Light yellow background painted on rows whose "Main entry" cell is "True".
        /// </summary>
        System.Drawing.Color NominalColor = System.Drawing.Color.FromArgb(255, 255, 192);
        /// <summary>
        /// Row index last styled by dataTreeGridView1_RowPrePaint, so repeated paints of the same
        /// row skip the work.
        /// </summary>
        int PrevRowIndex = -1;
        string DefaultCopyPasteButton = "0";

        /// <summary>
        /// Opens the statement without an account or preset options; MyDPCCstruct then comes from
        /// saved settings in MDI child mode, or from the full-period default in Init.
        /// </summary>
        public FormAccountStatementDetailed(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // This constructor never includes balance-date transactions, whatever the field
            // initializer says.
            IncludeBalanceDateTransactions = false;

            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Controls must exist before Init moves, resizes and binds them.
            InitializeComponent();
            ShowInTaskbar = true;

            // Errors in Init are logged into the database object instead of thrown, so the form
            // still opens; FormAccountStatementDetailed_Load shows them.
            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                    this.Name, this.Name, "", "", 0);
            }

        }


        /// <summary>
        /// Opens the statement for a given account and option set, as used from other forms; the
        /// optional arguments keep the defaults of the first constructor apart from
        /// pReadStartBalanceRecords and pShowChooseButton.
        /// </summary>
        public FormAccountStatementDetailed(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, GalmeBex.DPCCstruct pDPCC, string pAccount, bool pReadStartBalanceRecords = false, int pExcludeOA_TransactionsID = 0, bool pIncludeBalanceDateTransactions = false, bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            MyDPCCstruct = pDPCC;
            AccountForStatement = pAccount;
            DBName = pActiveDatabase.DatabaseName;
            ReadStartBalanceRecords = pReadStartBalanceRecords;
            ExcludeOA_TransactionsID = pExcludeOA_TransactionsID;
            IncludeBalanceDateTransactions = pIncludeBalanceDateTransactions;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            ShowInTaskbar = true;
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                    this.Name, this.Name, "", "", 0);
            }


            // After Init the given account is resolved by its number: a known account rewrites the
            // text box with the stored number and shows its name, while an unknown one (ID 0)
            // clears both; a lookup error is shown and leaves the fields as typed.
            if (!(String.IsNullOrEmpty(pAccount) || pAccount.Trim() == ""))
            {
                oucComboButton1.textBox1.Text = pAccount;

                MyAccount.Get(oucComboButton1.textBox1.Text, ActiveDatabase, true);
                if (ActiveDatabase.IsError())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                }
                else
                {
                    AccountID = MyAccount.ID;
                    if (AccountID == 0)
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
                // Focus goes to the grid so Return and Escape act on the statement at once.
                dataTreeGridView1.Focus();
            }


        }

        /// <summary>
        /// Order matters: layout for the show mode, then the options (settings, global period,
        /// one-year default), grid features, license rules, the oucdpcc1 panel, the data load,
        /// binding, column hiding, the type images and finally translation of the start and final
        /// rows.
        /// </summary>
        private void Init()
        {
            string TMP_String;
            bool TMP_Bool;
            string pGlobalPeriod;

            // In MDI child mode Choose and Close are hidden and the grid grows by the button
            // height; the options come from the per-form, per-database setting that
            // oucdpcc1_OUCCDPCCChanged saves.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = buttonClose.Visible = false;
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                TMP_String = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit",
                    this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                oucdpcc1.SetXML_ToDPCCstruct(TMP_String);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // When the SetGlobalPeriod setting is on (its default is "true"), only the start
                // and end dates are replaced by the global period; currency and cost choices stay
                // as saved for this form.
                TMP_Bool = (MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings",
                   "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true)));

                if (TMP_Bool)
                {
                    pGlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(pGlobalPeriod);

                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // Outside MDI the three tool strips are shown with fixed widths and placed side by
                // side: with the designer sizes toolStripAction at x 2 and width 225 puts
                // toolStripTools at x 227, and its width 276 puts toolStripMiscellaneous at x 503.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The panel, the account bar and the grid are stacked, each starting where the one
                // above ends: with the designer sizes oucdpcc1 sits at y 25, splitContainer1 at 25
                // + 56 = 81, and the grid at 81 + 30 + 1 = 112.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                splitContainer1.Location = new Point(splitContainer1.Location.X,
                    oucdpcc1.Location.Y + oucdpcc1.Height);
                dataTreeGridView1.Location = new Point(0, splitContainer1.Location.Y + splitContainer1.Height + 1);

                // Without the buttons the grid reaches the buttons' bottom edge: with Choose at y
                // 389 and height 24 the height is 389 - 112 + 24 - 1 = 300, while with the buttons
                // shown it is 389 - 112 - 1 = 276.
                if (!(ShowChooseButton))
                {
                    buttonOK.Visible = buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - dataTreeGridView1.Location.Y + buttonOK.Height - 1;

                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - dataTreeGridView1.Location.Y - 1;
                }
            }

            // An unset start date falls back to the start of the full period, and the end is 1
            // January of the following year, so a start in year Y ends on 1 January of Y + 1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }


            // Sorting and filtering are turned off for this grid, while editing, copy, paste and
            // tree moves stay on; the edit requests come back as the Before events handled below.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnableDuplicate = true;

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = false;
            dataTreeGridView1.EnableFilter = false;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.EnableTreeMoveUp = true;
            dataTreeGridView1.EnableTreeMoveDown = true;



            // Names of balance and stock columns handed to the grid as managed by the panel
            // options; HideColumns sets their visibility.
            dataTreeGridView1.FieldsManagedFromDPCC = "Debit stock,Credit stock,Stock balance,"
                + "Debitr balance,Credit balance,"
                + "Debit equivalent balance,Credit equivalent balance,"
                + "Debit equivalent2 balance,Credit equivalent2 balance";


            // A single-currency license hides every equivalent column and forces the register
            // currency, with equivalents switched off, when the options name another currency.
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent," + "Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = MyDPCCstruct.ShowEquivalent = false;
                }

            }
            // A multi-currency license hides only the second equivalent; "-1" becomes "0", so
            // HideColumns shows the first equivalent columns instead of the second.
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
                if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    MyDPCCstruct.CurrenciesIDs = "0";
                }
            }
            // A blank currency list becomes "0", the value HideColumns treats as the equivalent
            // view.
            if (MyDPCCstruct.CurrenciesIDs.Trim() == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }
            // The panel flags are set before SetStructToRichText so the panel's text shows the
            // final options.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // BEGIN WORK
            if (!MyAccountStatementDetailed.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, AccountForStatement, ExcludeOA_TransactionsID, IncludeBalanceDateTransactions))
            {
                // A failed load only shows the queued error; the grid is still bound to whatever
                // DataTable then holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }




            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The tool strips and the Tools menu are handed to the grid here, so the grid controls
            // those buttons from now on.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyAccountStatementDetailed.ViewName, this.Name, MyDORVOTRO_Interface,
                FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Columns exist only after binding, so visibility can only be set at this point.
            HideColumns();

            // Read once; every later row of the "Transaction type" column draws its image from
            // this table.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]",
                TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            // END WORK

            TranslateMDIForm();
            // Translation needs loaded rows, so it runs after the load.
            TranslateStartAndFinalRecord();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors queued during Init, such as a failed type image read.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }


        /// <summary>
        /// Sets which tabs and check boxes the panel offers, then lets InitOUCDPCC adjust
        /// MyDPCCstruct by reference, and finally tags the panel's own copy with the current
        /// account.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            // Diapason tab
            MyDPCCstruct.ShowDiapazonTab = true;

            // Currency tab
            MyDPCCstruct.ShowCurrencyTab = true;

            // Cost centre tab
            MyDPCCstruct.ShowCostCentreTab = true;

            // Cost unit tab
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
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            // The account travels inside the options as a small XML fragment: text "1000" gives
            // "<Account>1000</Account>".
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Account>" + oucComboButton1.textBox1.Text + "</Account>";
        }

        /// <summary>
        /// Full reload for the account in the text box; DataTable is dropped first because
        /// ListRefresh builds a new table by reference, and the old one may be collected when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Account>" + oucComboButton1.textBox1.Text + "</Account>";
            // The panel's copy, now tagged with the account, becomes the form's options, so
            // HideColumns below uses the same settings as the load.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyAccountStatementDetailed.ListRefresh(ref DataTable, oucComboButton1.textBox1.Text, MyDPCCstruct, ExcludeOA_TransactionsID, IncludeBalanceDateTransactions);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            // The new table again needs its start and final rows translated and the columns hidden
            // for the current options.
            TranslateStartAndFinalRecord();
            HideColumns();
        }

        /// <summary>
        /// Only the first and last rows are translated, and only when at least two rows exist,
        /// since those are the start and final records; a table with zero or one row is left alone.
        /// </summary>
        private void TranslateStartAndFinalRecord()
        {
            // Translate start and final record in datatable
            if (DataTable.Rows.Count >= 2)
            {
                DataTable.Rows[0]["Correspondent account"] = MyVELVETRO_Tools.TranslateString(DataTable.Rows[0]["Correspondent account"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                DataTable.Rows[DataTable.Rows.Count - 1]["Correspondent account"] = MyVELVETRO_Tools.TranslateString(DataTable.Rows[DataTable.Rows.Count - 1]["Correspondent account"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
            }
        }

        /// <summary>
        /// Public because the form implements TranslateMDI; it translates the controls and renames
        /// the equivalent columns after the register currencies and current options.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);

            MyVELVETRO_Tools.ChangeEquivalentColumns(dataTreeGridView1.treeGridView1, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }




        /// <summary>
        /// Shows errors queued by the constructors, then focuses the grid and selects the rows
        /// whose IDs a caller put into SelectedIDs before showing the form.
        /// </summary>
        private void FormAccountStatementDetailed_Load(object sender, EventArgs e)
        {
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs),
                dataTreeGridView1, MyAccountStatementDetailed.IDFieldName);
        }

        /// <summary>
        /// In MDI mode the new options are saved per form and database for Init to restore next
        /// time; the grid's RefreshGrid then raises BeforeRefreshGrid, which reloads through
        /// RefreshGrid here.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, VELVETRO.OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit",
                    this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            }
            dataTreeGridView1.RefreshGrid();
            HideColumns();
        }

        /// <summary>
        /// The grid asks for its data here and takes whatever DataTable holds afterwards; a full
        /// reload is skipped once when RefreshAfterUpdate is set.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (!RefreshAfterUpdate)
                RefreshGrid();
            RefreshAfterUpdate = false;
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Keeps the filter and reloads; the WHERE text is derived only in MDI child mode, and the
        /// fresh table is handed back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            }
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds the comma list from the selected rows: indexes {3, 5} whose IDs are 17 and 42
        /// give "17,42", and SelectedID ends as 42.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] TMPIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((TMPIndexes != null) && (TMPIndexes.Length > 0))
            {
                for (int i = 0; i < TMPIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[TMPIndexes[i]][MyAccountStatementDetailed.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(
                        dataTreeGridView1.SourceDataTable.Rows[TMPIndexes[i]][MyAccountStatementDetailed.IDFieldName].ToString());

                }

            }
            // With nothing selected the grid signals the missing choice and the form stays open.
            if ((TMPIndexes == null) || (TMPIndexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // The flag must be set before Close, because FormClosed reads it for the event.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();

        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The menu items and the tool strip buttons below come in pairs that call the same grid
        /// operations.
        /// </summary>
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
        /// A new style can change column visibility, so the option-driven hiding is applied again.
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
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
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            Rectangle TMP = this.toolStripButtonDrillDown.Bounds;
        }
        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle TMP = this.drillDownToolStripMenuItem.Bounds;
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
        /// Keeps the grid's sort text for later binding.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// KeyPreview lets the form see keys before the focused control; MDI children ignore them,
        /// otherwise Escape closes and Return chooses when the focus check on the form passes.
        /// </summary>
        private void FormAccountStatementDetailed_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            if ((e.KeyCode == Keys.Escape)
                && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                Close();
            }
            if ((e.KeyCode == Keys.Return)
                && (ShowChooseButton)
                && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                // Null arguments are enough, since buttonOK_Click does not read them.
                buttonOK_Click(null, null);
            }

        }

        /// <summary>
        /// Only a newly created style is saved, and hiding is applied again because the style may
        /// show columns the options hide.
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
        /// The print header is the panel's text followed by the link label text and the account,
        /// for example "...Account: 1000 Cash".
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text + linkLabel1.Text + ": " + oucComboButton1.textBox1.Text.Trim() + " " + LabelAccountName.Text.Trim();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }
        /// <summary>
        /// Drill-down and the other extra buttons receive the panel's current options, so the forms
        /// they open use the same period and currency.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, VELVETRO.DrillDownButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, VELVETRO.MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// "-1" asks for a full reload; any other value is a comma list of entry IDs whose rows are
        /// read again through Entries and written into the grid's source table one ID at a time,
        /// with grid work marshalled through Invoke.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                return;
            }

            Entries TMP_Entries = new Entries();
            DataTable TMPDataTable = new DataTable();
            TMP_Entries.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0,
                TMP_Entries.IDFieldName + " IN (" + e.ReturnValue + ")", "", false);
            // A true result means an error was shown, so nothing is merged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }
            String[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
            {
                return;
            }
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, TMP_Entries.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
        }

        /// <summary>
        /// The grid's own row delete is cancelled; after a confirmation that defaults to No, the
        /// whole transaction of each marked row is deleted, not just the entry.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
            e.Cancel = true;
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>This action will delete transaction with all entries!</T>\n\n"
                + "<T>If you want delete only selected entry, do this from transaction update form.</T>\n\n"
                + "<T>Delete transaction with all entries anyway?</T>", MyDORVOTRO_Interface, "JaldaDor"),
                MyVELVETRO_Tools.TranslateString("Delete transaction", MyDORVOTRO_Interface, "JaldaDor"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

                // Collects distinct transaction IDs in first-seen order and leaves zeros after
                // them: rows of transactions 7, 7 and 9 give [7, 9, 0]; 0 marks a free slot. Grid
                // row indexes are used directly as DataTable row indexes.
                int[] TMPDeletedID = new int[e.RowsForDelete.Length];
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    int TMPID = MyDORVOTRO_Tools.GetIntValue(DataTable.Rows[e.RowsForDelete[i]]["OA_TransactionsID"].ToString());
                    for (int j = 0; j < e.RowsForDelete.Length; j++)
                    {
                        if (TMPDeletedID[j] == 0)
                        {
                            TMPDeletedID[j] = TMPID;
                            break;
                        }
                        if (TMPDeletedID[j] == TMPID)
                        {
                            break;
                        }
                    }
                }

                // Deletes each collected transaction and stops at the first free slot; a failed
                // delete zeroes its slot so its rows stay in the list, e.g. [7, 9, 0] with 9
                // failing becomes [7, 0, 0].
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    MyDORVOTRO_Interface.Progress(i);
                    if (TMPDeletedID[i] == 0)
                    {
                        break;
                    }
                    if (!MyTransaction.Delete(TMPDeletedID[i], ActiveDatabase, true))
                    {
                        TMPDeletedID[i] = 0;
                    }
                }

                // Scans every slot, not just up to the first zero, because failed deletes leave
                // zeros among valid IDs.
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    if (TMPDeletedID[i] != 0)
                    {
                        deleteEntriesFromList(TMPDeletedID[i].ToString());
                    }
                }

                // AcceptChanges removes the rows marked deleted before the running balances are
                // recalculated and the start and final rows translated again.
                DataTable.AcceptChanges();
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                MyDORVOTRO_Interface.ProgressFinish();
                MyAccountStatementDetailed.RecalculatesAccountStatement(ref DataTable);
                TranslateStartAndFinalRecord();

            }
        }

        /// <summary>
        /// Marks, without removing, every row of the given transaction as deleted; callers must
        /// AcceptChanges or copy only current rows afterwards. ID "7" builds the filter
        /// OA_TransactionsID='7'.
        /// </summary>
        private void deleteEntriesFromList(string OA_TransactionsID)
        {
            DataRow[] TMP_DataRows;
            TMP_DataRows = DataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'");
            foreach (DataRow TMPRow in TMP_DataRows)
            {
                TMPRow.Delete();
            }
        }

        /// <summary>
        /// Importing is refused here and the user is sent to the transactions task instead.
        /// </summary>
        private void dataTreeGridView1_BeforeImport(object sender, VELVETRO.BeforeImportArgs e)
        {
            e.Cancel = true;
            MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>For import transaction(s) use menu</T> [<T>Tasks</T>]-[<T>Accounting</T>]"
                + "-[<T>Results</T>]-[<T>Transactions</T>].", MyDORVOTRO_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Import", MyDORVOTRO_Interface, "JaldaDor"),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// The grid's insert is replaced by the transaction update form in insert mode, keeping the
        /// child and duplicate request.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Update action 0 inserts and 1 updates; 2 returns at once. For update or duplicate the
        /// current row's transaction, entry and column are passed so the form can open on that
        /// cell.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2)
            {
                return;
            }
            int TMPColIndex = dataTreeGridView1.GetGridViewColIndex();
            int TMPRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int EditTransactionID = 0;
            int EditEntryID = 0;
            String EditColumnName = "";


            if ((pUpdateAction > 0) || (Duplicate))
            {
                EditTransactionID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
                EditEntryID = MyDORVOTRO_Tools.GetIntValue(
                    dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_EntriesID"].ToString());
                EditColumnName = dataTreeGridView1.treeGridView1.Columns[TMPColIndex].Name;
            }

            // Starts as the edited transaction; ShowMessageBeforeUpdateTransaction may replace it
            // by reference.
            int TMP_NextUseID = EditTransactionID;

            // Result 0 opens the update form, 1 merges the transaction in TMP_NextUseID without a
            // form, and any other value does nothing.
            int WarringMessageResult = MyAccountingTools.ShowMessageBeforeUpdateTransaction(
                                pUpdateAction,
                                ActiveDatabase,
                                MyDORVOTRO_Interface,
                                EditEntryID,
                                Duplicate,
                                ref TMP_NextUseID);


            if (WarringMessageResult == 0)
            {
                // The form is modeless and owned by this one; its result comes back through
                // GetTransactionUpdateID.
                FormTransactionsUpdate TMPFormTransactionsUpdate = new FormTransactionsUpdate(
                    pUpdateAction, EditTransactionID, ActiveDatabase, MyDORVOTRO_Interface, EditEntryID, EditColumnName, null, true);
                TMPFormTransactionsUpdate.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
                TMPFormTransactionsUpdate.Owner = this;
                TMPFormTransactionsUpdate.Show();
            }

            if (WarringMessageResult == 1)
            {
                RefreshTransactionRecords(pUpdateAction, TMP_NextUseID.ToString());
                return;
            }

        }

        /// <summary>
        /// On OK only the changed transaction is merged into the statement; otherwise any queued
        /// errors are shown.
        /// </summary>
        private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                RefreshTransactionRecords(e.UpdateAction, e.IDValue);
                return;
            }
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

        }


        /// <summary>
        /// Merges one transaction without a full reload: its rows are read alone, their start and
        /// final rows dropped, and for an update the old final row and old rows are removed; the
        /// rest is appended, sorted, recalculated and bound again.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {

            int TMPColIndex = dataTreeGridView1.GetGridViewColIndex();
            int TMPRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            DataTable TEMList = new DataTable();
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;


            // The last argument limits the read to one transaction; exclusion and balance-date
            // inclusion are off here. A false result leaves the statement untouched.
            if (MyAccountStatementDetailed.ListRefresh(ref TEMList, oucComboButton1.textBox1.Text, MyDPCCstruct, 0, false, MyDORVOTRO_Tools.GetIntValue(e_IDValue)))
            {
                // remove from TEMList start and final row
                RemoveStartAndFinelRows(ref TEMList);

                if (e_UpdateAction == 1)
                {
                    DeletePreviousEndFinalRows(e_IDValue.ToString());

                }

                AddNewEntries(TEMList);

                // Sort data table
                DataView dataView = DataTable.DefaultView;
                // Sorting by SortType keeps the start row (0) first and the final row (2) last,
                // then date and transaction ID. ToTable copies only current rows, so rows marked
                // deleted earlier disappear and DataTable becomes a new object.
                dataView.Sort = "SortType,[Transaction date],[OA_TransactionsID]";
                DataTable = dataView.ToTable();

                MyAccountStatementDetailed.RecalculatesAccountStatement(ref DataTable);

                TranslateStartAndFinalRecord();

                // The grid is given the new table reference, since DataTable was replaced by
                // ToTable.
                dataTreeGridView1.SourceDataTable = DataTable;
                dataTreeGridView1.SetDatatableToGrid(true);

                // When the transaction is found in the grid the cursor moves to that row;
                // otherwise it returns to the previous row and column.
                int NewRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, "OA_TransactionsID", e_IDValue, -1, true, false);
                if (NewRowIndex != -1)
                {
                    TMPRowIndex = NewRowIndex;
                }
                dataTreeGridView1.RefreshStatistics();

                dataTreeGridView1.CurrentRowIndex = TMPRowIndex;
                dataTreeGridView1.CurrentColumnIndex = TMPColIndex;

            }
        }

        /// <summary>
        /// The start and final rows have SortType 0 and 2; AcceptChanges removes them from Rows, so
        /// the later copy never reads a deleted row.
        /// </summary>
        private void RemoveStartAndFinelRows(ref DataTable TEMList)
        {
            DataRow[] TMP_DataRows;
            TMP_DataRows = TEMList.Select("SortType=0 OR SortType=2");
            foreach (DataRow TMPRow in TMP_DataRows)
            {
                TMPRow.Delete();
            }
            TEMList.AcceptChanges();
        }

        /// <summary>
        /// The final row is removed only when the last row really has SortType 2; the transaction's
        /// old rows are only marked deleted and drop out when the sorted copy is made.
        /// </summary>
        private void DeletePreviousEndFinalRows(string eIDValue)
        {
            // delete final row in datatable
            if (MyDORVOTRO_Tools.GetIntValue(DataTable.Rows[DataTable.Rows.Count - 1]["SortType"].ToString()) == 2)
            {
                DataTable.Rows[DataTable.Rows.Count - 1].Delete();
            }
            deleteEntriesFromList(eIDValue);

        }

        /// <summary>
        /// Copies every row into a row created from DataTable, so the values land in the
        /// statement's own schema.
        /// </summary>
        private void AddNewEntries(DataTable TEMList)
        {
            // Add new entries
            DataRow NewRow;
            foreach (DataRow TMPRow in TEMList.Rows)
            {
                NewRow = DataTable.NewRow();
                MyDORVOTRO_Tools.CopyDataTableRow(TEMList, TMPRow, NewRow);
                DataTable.Rows.Add(NewRow);
            }
        }

        /// <summary>
        /// Opens the change log of the transaction behind the row; row 0, the start record, gives
        /// ID 0.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int TMP_TransactionsID = 0;

            if (e.RowIndex > 0)
            {
                TMP_TransactionsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            FormRecordLog FormTransactionsRelationLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", TMP_TransactionsID);
            FormTransactionsRelationLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            FormTransactionsRelationLog.Show();
        }

        /// <summary>
        /// The first and last rows are the start and final records and cannot be edited; any other
        /// row opens the update form in update mode.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            if ((dataTreeGridView1.CurrentRowIndex == 0)
                || (dataTreeGridView1.CurrentRowIndex == dataTreeGridView1.SourceDataTable.Rows.Count - 1))
            {
                return;
            }
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Each column is formatted by name, and any error inside is swallowed so a bad value never
        /// breaks painting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            System.Data.DataRow TMP_DataRow;

            try
            {
                TMP_DataRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Delay":
                        // Boolean cells are shown as icons: "True" gives the flag image and null
                        // or false an empty one.
                        if (!(DBNull.Value.Equals(TMP_DataRow[e.ColumnIndex]))
                            && Boolean.Parse(TMP_DataRow[e.ColumnIndex].ToString()))
                        {
                            e.Value = Properties.Resources.Delay;
                        }
                        else
                        {
                            e.Value = Properties.Resources.EmptyImage;
                        }
                        break;
                    case "Documental confirm":
                        try
                        {
                            if (!(DBNull.Value.Equals(TMP_DataRow[e.ColumnIndex]))
                                && Boolean.Parse(TMP_DataRow[e.ColumnIndex].ToString()))
                            {
                                e.Value = Properties.Resources.Documentaconfirm;
                            }
                            else
                            {
                                e.Value = Properties.Resources.EmptyImage;
                            }
                        }
                        catch
                        {
                        }
                        break;
                    case "Correspondent account":

                        System.Drawing.Color TMP_Color = System.Drawing.Color.Black;

                        // Rows of any other category keep the black fore colour set up above.
                        switch (TMP_DataRow["Category"].ToString())
                        {
                            case "0":
                                // no account
                                e.CellStyle.ForeColor = System.Drawing.Color.Black;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
                                break;
                            case "1":
                                // commodity
                                if (TMP_DataRow["Item type"].ToString() == "0")
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                }
                                else if (TMP_DataRow["Item type"].ToString() == "1")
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
                                // person or organization
                                if (TMP_DataRow["Is person"].ToString() == "True")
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
                        if (!(DBNull.Value.Equals(TMP_DataRow["Correspondent account back color"])))
                        {
                            // The back colour is stored as a signed ARGB integer: -256, which is
                            // 0xFFFFFF00, gives opaque yellow; the selection uses the same colour
                            // so it stays visible when selected.
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(Int32.Parse(TMP_DataRow["Correspondent account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }

                        break;
                    case "Account":
                        if (!(DBNull.Value.Equals(TMP_DataRow["Account back color"])))
                        {
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(Int32.Parse(TMP_DataRow["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }

                        break;
                    case "Debit balance":
                    case "Debit equivalent balance":
                    case "Debit equivalent2 balance":
                        // For an active account a non-zero debit balance is shown in red; a value
                        // that does not parse falls to the outer catch and stays unformatted.
                        if (MyAccountStatementDetailed.AccountType == AccountTypeENUM.Active)
                        {
                            if (Double.Parse(e.Value.ToString()) != 0)
                            {
                                e.CellStyle.ForeColor = Color.Red;
                                e.CellStyle.SelectionForeColor = Color.Red;
                            }
                        }
                        break;

                    case "Credit balance":
                    case "Credit equivalent balance":
                    case "Credit equivalent2 balance":
                        // For a passive account a non-zero credit balance is shown in red.
                        if (MyAccountStatementDetailed.AccountType == AccountTypeENUM.Passive)
                        {
                            if (Double.Parse(e.Value.ToString()) != 0)
                            {
                                e.CellStyle.ForeColor = Color.Red;
                                e.CellStyle.SelectionForeColor = Color.Red;
                            }
                        }
                        break;

                    case "Stock balance":
                        // For a passive account only a negative stock balance is red.
                        if (MyAccountStatementDetailed.AccountType == AccountTypeENUM.Passive)
                        {
                            if (Double.Parse(e.Value.ToString()) < 0)
                            {
                                e.CellStyle.ForeColor = Color.Red;
                                e.CellStyle.SelectionForeColor = Color.Red;
                            }
                        }
                        break;

                    case "Transaction type":
                        try
                        {
                            // The type image is looked up by transaction type ID and set on the
                            // cell itself; IDs of 0 or less, unknown IDs and cells of another type
                            // are left unchanged.
                            int TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(TMP_DataRow["TransactionTypesID"].ToString());
                            if (TransactionTypesID > 0)
                            {
                                int TMPIndex = MyDORVOTRO_Tools.FindInDataTable(
                                    TransactionTypesDT, "OA_TransactionTypesID", TransactionTypesID.ToString(), 0, false);
                                if (TMPIndex != -1)
                                {
                                    TextBoxAndImageCell TMPCell = dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as TextBoxAndImageCell;
                                    if (TMPCell != null)
                                    {
                                        TMPCell.Image = MyDORVOTRO_Tools.byteArrayToImage((Byte[])TransactionTypesDT.Rows[TMPIndex]["Image"]);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Main entry rows get the yellow background and the first and last grid rows a bold font;
        /// the style stays on the row, so consecutive paints of the same row are skipped.
        /// </summary>
        private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            if (PrevRowIndex == e.RowIndex)
            {
                return;
            }
            PrevRowIndex = e.RowIndex;

            System.Windows.Forms.DataGridViewRow TMPRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];

            if (TMPRow.Cells["Main entry"].Value.ToString() == "True")
            {
                TMPRow.DefaultCellStyle.BackColor = NominalColor;
            }
            if ((e.RowIndex == 0)
                || (e.RowIndex == dataTreeGridView1.treeGridView1.Rows.Count - 1))
            {
                TMPRow.DefaultCellStyle.Font = new Font(dataTreeGridView1.Font, FontStyle.Bold);
            }

        }

        /// <summary>
        /// Handles three requests from the account box: filling the drop-down list, the browse
        /// button, and Return or Tab to confirm the typed number.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Lists up to ComboButtonListItemsCount accounts whose number starts with the text
                // or whose name contains it, case-insensitively, ordered by number: text "10"
                // matches numbers beginning "10" and names containing "10". CorrectForTSQLLike
                // prepares the text for LIKE with the escape character given.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'"
                    + " OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                    "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row holds the display text "number - name" and the number as
                    // value.
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
                    ListForBrows.Rows[i]["Account"].ToString()});
                }
            }
            else if (e.ButtonClicked)
            {
                string TMP_String;
                TMP_String = e.ComboBoxValue.Trim();
                // Opens the account list as a dialog on the current account; typed text adds a
                // "Start with" filter on the account number.
                FormAccounts TMP_FormAccounts = new FormAccounts(
                    OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase,
                    MyDORVOTRO_Interface,
                    MyAccount.ID.ToString(),
                    (TMP_String == "") ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TMP_String) +
                    "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account" +
                    "\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + TMP_String + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>",
                    "", true, true);

                // A chosen account is read by ID to fill the number and name; ID 0 clears both,
                // and the grid reloads in either case.
                if (TMP_FormAccounts.ShowDialog() == DialogResult.OK)
                {
                    AccountID = TMP_FormAccounts.SelectedID;
                    if (AccountID == 0)
                    {
                        oucComboButton1.textBox1.Text = "";
                        LabelAccountName.Text = "";

                    }
                    else
                    {
                        MyAccount.GetByID(AccountID, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                        }
                        else
                        {
                            oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                            LabelAccountName.Text = MyAccount.AccountName;
                        }
                    }
                    dataTreeGridView1.RefreshGrid();

                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // An empty box only clears the name; otherwise the number is resolved as in the
                // constructor, and the grid reloads only when no lookup error occurred.
                if (oucComboButton1.textBox1.Text == "")
                {
                    LabelAccountName.Text = "";
                    return;
                }
                MyAccount.Get(oucComboButton1.textBox1.Text, ActiveDatabase, true);
                if (ActiveDatabase.IsError())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                }
                else
                {
                    AccountID = MyAccount.ID;
                    if (AccountID == 0)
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
                dataTreeGridView1.Focus();
            }
        }

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Saves the grid style and form options, raises the result event while SelectedIDs and
        /// OKClicked are still set, then disposes the helper objects and the grid.
        /// </summary>
        private void FormAccountStatementDetailed_FormClosed(object sender, FormClosedEventArgs e)
        {
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            OnGetAccountStatementDetailedID(new GetAccountStatementDetailedIDEventArgs(
                        SelectedIDs, OKClicked));
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyJaldaDorTools.Dispose();
            MyAccountStatementDetailed.Dispose();
            MyTransaction.Dispose();
            MyAccount.Dispose();
            DataTable = null;
            ListForBrows = null;
            TransactionTypesDT = null;
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }


        /// <summary>
        /// Sets visibility only when the column exists, so the lists in HideColumns may name
        /// columns the current view lacks.
        /// </summary>
        private void RealHideColumns(String ColName, Boolean IsVisible)
        {
            if (MyVELVETRO_Tools.IsColumnExists(dataTreeGridView1.treeGridView1, ColName))
            {
                dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
            }
        }


        /// <summary>
        /// Stock columns follow ShowStockValues. CurrenciesIDs "0" shows the first equivalent
        /// columns, "-1" the second, and any other value the currency's own columns with the
        /// equivalents per their flags. Errors are logged, not thrown.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                RealHideColumns("Debit stock", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Credit stock", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Stock balance", MyDPCCstruct.ShowStockValues);

                if (!(MyDPCCstruct.ShowStockValues))
                {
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

                if (MyDPCCstruct.CurrenciesIDs == "0")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit equivalent balance", true);
                    RealHideColumns("Credit equivalent balance", true);
                    RealHideColumns("Debit equivalent", true);
                    RealHideColumns("Credit equivalent", true);
                    RealHideColumns("Debit equivalent2 balance", false);
                    RealHideColumns("Credit equivalent2 balance", false);
                    RealHideColumns("Debit equivalent2", false);
                    RealHideColumns("Credit equivalent2", false);
                }
                else if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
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

                    RealHideColumns("Debit equivalent balance", MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent balance", MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Debit equivalent", MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent", MyDPCCstruct.ShowEquivalent);

                    RealHideColumns("Debit equivalent2 balance", MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2 balance", MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Debit equivalent2", MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2", MyDPCCstruct.ShowEquivalent2);
                }

            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                    this.Name, this.Name, "", "", 0);
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Looks up the account ID by number, doubling single quotes in the text; an empty
            // result opens nothing.
            string TMP_AccountsID = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = '" + oucComboButton1.textBox1.Text.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            if (TMP_AccountsID != "")
            {
                // Opens the account's update form in mode 1, modeless and owned by this form.
                FormAccountsUpdate TMPFormAccountsUpdate = new FormAccountsUpdate(1, Int32.Parse(TMP_AccountsID),
                    0, ActiveDatabase, MyDORVOTRO_Interface, null);
                TMPFormAccountsUpdate.Owner = this;
                TMPFormAccountsUpdate.Show();
            }
        }

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, like the arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// With focus in the account bar only the account text is copied; otherwise the
        /// transactions of the selected rows are read again and placed on the clipboard as a
        /// DataSet, the format PasteFromClipboard checks for.
        /// </summary>
        private void CopyToClipboard()
        {
            if (this.ActiveControl == splitContainer1)
            {
                Clipboard.SetDataObject(oucComboButton1.textBox1.Text, false);
            }
            else
            {
                DataTable TMPGridDataTable = new DataTable();
                TMPGridDataTable = dataTreeGridView1.GetDataTableBySelectedRows();


                Transaction TMP_Transaction = new Transaction();

                string WhereSelect = Filter;
                // Selected rows with transaction IDs 7 and 9 give "<ID field> IN (7,9)", so each
                // transaction is read once with all its data.
                WhereSelect = TMP_Transaction.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(
                    TMPGridDataTable, TMP_Transaction.IDFieldName) + ")";
                DataTable DT_Search = new DataTable();

                if (!TMP_Transaction.ListFillData(ActiveDatabase, ref DT_Search, MyDPCCstruct, 0,
                    WhereSelect, "", true, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                DataSet TMPDataSet = TMP_Transaction.ListDataSet;
                Clipboard.SetDataObject(new DataObject("System.Data.DataSet", TMPDataSet));
            }
        }
        private void PasteFromClipboard()
        {
            // An empty clipboard becomes an empty data object, so the format checks below still
            // work.
            IDataObject ClipboardData = Clipboard.GetDataObject() ?? new DataObject();

            DataSet TMPDataSet;

            // Plain text pasted into the account bar replaces the selection with line breaks
            // removed: "1000" pasted into "ABCD" at start 2 over one character gives "AB1000D",
            // caret at 6.
            if ((this.ActiveControl == splitContainer1) && (!ClipboardData.GetDataPresent(typeof(System.Data.DataSet))))
            {
                int selectionStart = oucComboButton1.textBox1.SelectionStart;
                string TMP_String = Clipboard.GetText().Replace("\r\n", "");
                oucComboButton1.textBox1.Text = oucComboButton1.textBox1.Text.Substring(0, selectionStart) + TMP_String
                    + oucComboButton1.textBox1.Text.Substring(selectionStart + oucComboButton1.textBox1.SelectionLength);
                try
                {
                    // A caret position the box rejects is ignored.
                    oucComboButton1.textBox1.SelectionStart = selectionStart + TMP_String.Length;
                }
                catch
                {
                }
            }
            else
            {
                // Without a DataSet on the clipboard nothing is pasted into the grid.
                if (ClipboardData.GetDataPresent(typeof(System.Data.DataSet)))
                {
                    TMPDataSet = (DataSet)ClipboardData.GetData(typeof(System.Data.DataSet));

                }
                else
                {
                    return;
                }
                ListPasteData(ActiveDatabase, TMPDataSet);

            }
        }

        /// <summary>
        /// An empty DataSet does nothing; otherwise the import reads the clipboard, shows a result
        /// form when any row failed, and merges each imported transaction into the statement.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }
            int TMP_RecordCount = PastedDataSet.Tables[0].Rows.Count; // количество записей для копирования
            if (TMP_RecordCount == 0)
            {
                return;
            }

            ClassTransactionstImport ClassTransactionstImport = new ClassTransactionstImport();
            if (!ClassTransactionstImport.ImportData(ActiveDatabase, MyDORVOTRO_Interface, VELVETRO.ExportTypeENUM.ExportTypeToClipboard, "",
                true, System.Reflection.Assembly.GetExecutingAssembly().FullName, this.Name))
            {
                ClassTransactionstImport.DataTableForImport = null;
                return;
            }

            // Rows with OA_ImportSucceeded "False" are listed in a separate result window, while
            // the successful ones are still merged below.
            if (MyDORVOTRO_Tools.FindInDataTable(ClassTransactionstImport.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False", 0, false) != -1)
            {
                VELVETRO.FormFormImportResult TMPFormFormImportResult = new VELVETRO.FormFormImportResult(
                    ClassTransactionstImport.DataTableForImport, MyDORVOTRO_Interface,
                    dataTreeGridView1, MyTransaction.IDFieldName);
                TMPFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                TMPFormFormImportResult.Show();

            }

            int TMPColIndex = dataTreeGridView1.CurrentColumnIndex;
            int TMPExRowsCount = dataTreeGridView1.SourceDataTable.Rows.Count;
            int TMPLastImportedID = 0;
            int i = 0;
            foreach (DataRow TMPRow in ClassTransactionstImport.DataTableForImport.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(i);
                i++;
                // Each succeeded transaction is merged as an insert, and the last one is
                // remembered for the cursor.
                if (MyDORVOTRO_Tools.GetBooleanValue(TMPRow["OA_ImportSucceeded"].ToString()))
                {
                    RefreshTransactionRecords(0, TMPRow["OA_TransactionsID"].ToString());
                    TMPLastImportedID = MyDORVOTRO_Tools.GetIntValue(TMPRow["OA_TransactionsID"].ToString());
                }
            }
            dataTreeGridView1.RefreshStatistics();
            MyDORVOTRO_Interface.ProgressFinish();

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);

            // The grid reloads and the cursor moves only when the error check reports nothing.
            if (!(MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true)))
            {
                dataTreeGridView1.RefreshGrid();
                if (TMPLastImportedID != 0)
                {
                    TMPExRowsCount = 0;
                    // Finds the row index of the last imported transaction, and the cursor moves
                    // there in the previous column.
                    TMPExRowsCount = MyDORVOTRO_Tools.FindIDInDataTable(dataTreeGridView1.SourceDataTable,
                         "OA_TransactionsID", TMPLastImportedID, ref TMPExRowsCount);

                    dataTreeGridView1.SetCurrentCell(TMPColIndex, TMPExRowsCount);
                    dataTreeGridView1.RefreshStatistics();
                }
            }
        }

        /// <summary>
        /// Starts the progress display with the number of rows to delete when the grid asks for it,
        /// and then advances it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            MyDORVOTRO_Interface.Progress(-1);

        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();

        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// The grid's own move is cancelled; the statement object moves the whole transaction up or
        /// down in the grid's table, and equal indexes do nothing.
        /// </summary>
        private void dataTreeGridView1_BeforeMoveRow(object sender, VELVETRO.BeforeMoveRowArgs e)
        {
            e.Cancel = true;
            // Kept before the move so the same entry can be selected after the reload.
            string TMP_OAEntriesID = dataTreeGridView1.SourceDataTable.Rows[e.SourceRowIndex]["OA_EntriesID"].ToString();
            string TMP_MoveNotAllowedString = "";
            if (e.SourceRowIndex < e.DestinationRowIndex)
            {
                if (MyAccountStatementDetailed.MoveTransactionDown((DataTable)dataTreeGridView1.treeGridView1.DataSource, e.SourceRowIndex, ref TMP_MoveNotAllowedString))
                {
                    dataTreeGridView1.RefreshGrid();
                    int TMPExRowsCount = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, "OA_EntriesID", TMP_OAEntriesID, -1, true, false);
                    if (TMPExRowsCount != -1)
                    {
                        dataTreeGridView1.SetCurrentCell(dataTreeGridView1.CurrentColumnIndex, TMPExRowsCount);
                    }
                }
            }
            else
                if (e.SourceRowIndex > e.DestinationRowIndex)
            {
                if (MyAccountStatementDetailed.MoveTransactionUp((DataTable)dataTreeGridView1.treeGridView1.DataSource, e.SourceRowIndex, ref TMP_MoveNotAllowedString))
                {
                    dataTreeGridView1.RefreshGrid();
                    int TMPExRowsCount = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, "OA_EntriesID", TMP_OAEntriesID, -1, true, false);
                    if (TMPExRowsCount != -1)
                    {
                        dataTreeGridView1.SetCurrentCell(dataTreeGridView1.CurrentColumnIndex, TMPExRowsCount);
                    }
                }
            }
            // A move that is not allowed fills this text, which is shown as an error message.
            if (TMP_MoveNotAllowedString != "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                    TMP_MoveNotAllowedString, "JaldaDor", "AccountStatementMoveEntry",
                   MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.MoveRowUp();
        }

        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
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

        /// <summary>
        /// Restores the size and options saved by SaveFormOptionsInToUI on close, then brings the
        /// form to the front.
        /// </summary>
        private void FormAccountStatementDetailed_Shown(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            this.Activate();
        }

        /// <summary>
        /// The export table gets the same equivalent column names as the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }
    }
}
