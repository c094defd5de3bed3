/*
 * Implements a Windows Forms dialog that creates, duplicates or edits one accept operation and
 * shows its header fields, accounts, counterparties and document references. The constructor
 * stores the database connection and options, and may adopt an AcceptOperation object passed in by
 * the caller. It then builds the controls and runs Init, which logs any exception instead of
 * throwing it. Init loads or creates the object according to UpdateAction and ID, applies saved
 * per-database defaults to brand-new operations, fills the controls and looks up the account names
 * in one query. It also subscribes to the object's totals and price-reset events, so later changes
 * refresh the amount boxes and can ask the user about excise values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraPdfViewer.Printing;
using VELVETRO;
using System.Drawing;

using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{
    /// <summary>
    /// Signature of the GetAcceptOperationUpdateID event, which OnGetAcceptOperationUpdateID raises
    /// with this form as sender.
    /// </summary>
    public delegate void GetAcceptOperationUpdateIDEventHandler(object sender, GetAcceptOperationUpdateIDEventArgs e);

    /// <summary>
    /// Single update window of an accept operation
    /// UpdateAction = 0 => New accept operation
    /// UpdateAction = 1 => Update accept operation
    /// </summary>
    public partial class FormAcceptOperationUpdate : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Business object edited by the form; the constructor replaces it with a caller-supplied
        /// object, otherwise Init loads or creates its data.
        /// </summary>
        private AcceptOperation MyAcceptOperation = new AcceptOperation();
        private Comments MyComments = new Comments();
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        private Agreement MyAgreement = new Agreement();
        private Item MyItem = new Item();
        private FixedAssets MyFixedAsset = new FixedAssets();
        private Service MyService = new Service();
        private Account MyAccount = new Account();
        private CostCentre MyCostCentre = new CostCentre();
        private CostUnit MyCostUnit = new CostUnit();
        private StockUnits MyStockUnit = new StockUnits();
        private Transaction MyTransaction = new Transaction();
        private Currency MyCurrency = new Currency();
        private Tools MyTools = new Tools();
        private Status MyStatus = new Status();
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// The three name arrays are sized to match the loops in Init, which fill them from enum
        /// names.
        /// </summary>
        private readonly string[] ItemTypes = new string[3];
        /// <summary>
        /// Holds names for VATTypeENUM values -1 to 2, so a VAT type value v is read at index v +
        /// 1.
        /// </summary>
        private readonly string[] VATTypes = new string[4];
        private readonly string[] VATTypesItem = new string[3];
        private JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        /// <summary>
        /// Backing delegate for the GetAcceptOperationUpdateID event; null while no handler is
        /// subscribed.
        /// </summary>
        private GetAcceptOperationUpdateIDEventHandler gx;
        /// <summary>
        /// Record key: with UpdateAction 1 it is the operation to load; with UpdateAction 0 a
        /// positive value is the operation to duplicate, and zero or less means a blank new one.
        /// </summary>
        public int ID;

        /// <summary>
        /// 0 creates and 1 updates; when the object comes from the caller, Init overwrites this
        /// with the object's own UpdateAction.
        /// </summary>
        public int UpdateAction;
        private ResourceManager LocRM;

        private DataBase ActiveDatabase;
        private FormAccountBalances MyFormAccountBalances;
        private ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Chooses which of DBConnection or DBCeConnection the constructor fills; the other stays
        /// null.
        /// </summary>
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private string TransactionDateFormat;
        private string DateFormat;
        private string NominalFormat;
        private String DBName;
        private bool ForLoaded;
        /// <summary>
        /// True when the constructor received an AcceptOperation, in which case Init skips all
        /// loading and saved defaults.
        /// </summary>
        private bool BOAcceptOperationIsExternal = false;
        private bool FormAlreadyActivated = false;
        private int RowsCountBeforeUpdate = 0;
        private DataTable RowBeforeUpdate;
        private DataTable RowAfterUpdate;

        /// <summary>
        /// Copied from an optional constructor argument; 0 when the caller leaves it out.
        /// </summary>
        private int OA_ManagerialEntriesIDForSetCursor = 0;

        /// <summary>
        /// Copied from an optional constructor argument; 0 when the caller leaves it out.
        /// </summary>
        private int OA_EntriesIDForSetCursor = 0;

        /// <summary>
        /// Comma-separated list of two column names.
        /// </summary>
        private string ColumnNamesForImport = "OA_InvoiceExpensesItemsID,Expense amount";
        private string WarningTextDocumentalConfirm = "";

        private string WarningTextReflectChangesInEntries = "";
        private string WarningTextGridSelectionChanged = "";
        private bool ShowInvoiceExpensesItemsTableUpdateWarning = true;

        private IContainer components;
        private ToolTip toolTip1;
        private Label labelWarning;
        private Button buttonClose;
        private Button buttonOK;
        private DataTreeGridView dataTreeGridViewItems;
        private TextBox textBoxAmount;
        private Label label20;
        private OUCComboButton oucComboButtonCostCentre;
        private OUCComboButton oucComboButtonComment;
        private Label label15;
        private NumericUpDown textBoxDocumentNumber;
        private Label label13;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAddNewItem;
        private ToolStripButton toolStripButtonUpdateItem;
        private ToolStripButton toolStripButtonDeleteItem;
        private Label label14;
        private Label label2;
        public DateTimePicker dateTimePickerTransactionDate;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TextBox textBoxSellerName;
        private OUCComboButton oucComboButtonSellerCode;
        private Label label3;
        private OUCComboButton oucComboButtonSupplierAddress;
        private OUCComboButton oucComboButtonSupplierCode;
        private TextBox textBoxSupplierName;
        private Label label12;
        private Label label7;
        private OUCComboButton oucComboButtonReceiverAddress;
        private OUCComboButton oucComboButtonReceiver;
        private Label label1;
        private Label label4;
        private Button buttonDeleteTransaction;
        private Button buttonUpdateTransaction;
        private Button buttonCreateTransaction;
        private TextBox LabelPayedVATAccount;
        private OUCComboButton oucComboButtonPayedVATAccount;
        private Label label6;
        private TextBox LabelParentAccountForSupplier;
        private OUCComboButton oucComboButtonParentAccountForSeller;
        private Label label5;
        private Button buttonAddNewSupplierItems;
        private Button buttonSetItemTypes;
        private Button buttonSetItemAccounts;
        private TabControl tabControl2;
        private TabPage tabPage4;
        private TabPage tabPage6;
        private DataTreeGridView dataTreeGridViewInvoiceExpensesItems;
        private Button buttonCopyItemsToInvoiceExpensesItemsTable;
        private OUCComboButton oucComboButtonCurrency;
        private Label label8;
        private CheckBox checkBoxIsRateFixed;
        private Label labelRate;
        private OUCNumericTextBox oucNumericTextBoxRate;
        private TextBox textBoxRedistributableInvoiceExpense;
        private Label label9;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStrip toolStrip3;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButtonUpdateInvoiceExpensesItems;
        private ToolStripButton toolStripButtonDeleteInvoiceExpensesItems;
        private ToolStripButton toolStripButtonAddNewItemsFromInvoice;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonImport;
        private TabPage tabPage5;
        private GroupBox groupBox1;
        private TextBox textBoxVATInvoiceNumber;
        private TextBox textBoxWaybillNumber;
        private NumericUpDown numericUpDownWaybillID;
        private NumericUpDown numericUpDownVATInvoiceID;
        private Label label17;
        private Label label16;
        private Label label11;
        private Label label10;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButtonSetItemType;
        private ToolStripButton toolStripButtonSetAccount;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButtonAddItem;
        private ToolStripButton toolStripButtonShowItem;
        private Button button2;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator4;
        private TextBox textBoxSellerVATType;
        private TextBox textBoxReceiverVATType;
        private Label label18;
        private Label label19;
        private NumericUpDown numericUpDownTaxDocumentID;
        private TextBox textBoxTaxDocumentNumber;
        private TextBox LabelIncomesAccountForFreeAccept;
        private OUCComboButton oucComboButtonIncomesAccountForFreeAccept;
        private Label label21;
        private Button buttonRelatedDependindTransactions;
        private OUCDueDate oucDueDate1;
        private Label label27;
        private Label label22;
        private Label LabelPayedExciseAccount;
        private OUCComboButton oucComboButtonPayedExciseAccount;
        private Panel panel1;
        private ComboBox comboBoxStatus;
        private TextBox textBoxTransactionDocumentNumber;
        private OUCComboButton oucComboButtonAgreement;
        private OUCComboButton oucComboButtonIncomeTaxExpenseAccount;
        private Label label25;
        private Label labelIncomeTaxExpenseAccount;
        private OUCComboButton oucComboButtonIncomeTaxAccount;
        private Label label23;
        private Label labelIncomeTaxAccount;
        private GroupBox groupBox2;
        private OUCComboButton oucComboButtonAccumulatedPensionAccount;
        private OUCComboButton oucComboButtonAccumulatedPensionExpenseAccount;
        private Label labelAccumulatedPensionAccount;
        private Label label29;
        private Label label30;
        private Label labelAccumulatedPensionExpenseAccount;
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripMenuItem ShareByEquivalent;
        private ToolStripMenuItem ShareByQuantity;
        private ToolStripMenuItem ShareByStock;
        private ToolStripButton toolStripButtonExport;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton2;

        /// <summary>
        /// Custom accessors route subscriptions straight to the gx delegate.
        /// </summary>
        public event GetAcceptOperationUpdateIDEventHandler GetAcceptOperationUpdateID
        {
            add { gx += value; }
            remove { gx -= value; }
        }

        /// <summary>
        /// Calls the subscribers only when gx is not null, because invoking a null delegate would
        /// throw a NullReferenceException.
        /// </summary>
        protected virtual void OnGetAcceptOperationUpdateID(GetAcceptOperationUpdateIDEventArgs e)
        {
            if (gx != null)
            {
                gx(this, e);
            }
        }

        /// <summary>
        /// Only pUpdateAction, pID, pActiveDatabase and pDORVOTRO_Interface are required; the
        /// object and the two cursor IDs default to null and 0.
        /// </summary>
        public FormAcceptOperationUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase,
                                         DORVOTRO_Interface pDORVOTRO_Interface, AcceptOperation pAcceptOperation = null,
                                         int pOA_ManagerialEntriesIDForSetCursor = 0, 
                                         int pOA_EntriesIDForSetCursor = 0)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            // Compact edition databases use SqlCeConnection and others use SqlConnection; only the
            // matching one is kept.
            if(isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;
            OA_EntriesIDForSetCursor = pOA_EntriesIDForSetCursor;

            // A supplied object is used as it is, and the flag makes Init take UpdateAction from
            // it instead of loading by ID.
            if (pAcceptOperation != null)
            {
                BOAcceptOperationIsExternal = true;
                MyAcceptOperation = pAcceptOperation;
            }

            // InitializeComponent must run before Init, because Init writes into the controls it
            // creates.
            InitializeComponent();
            // A form without an owner gets its own taskbar button; an owned form does not.
            if (Owner == null) ShowInTaskbar = true;
            else ShowInTaskbar = false;
            // Any exception from Init is recorded through ErrorAdd with its full text, and the
            // form is still constructed; Init's false result is not checked here.
            try
            {
                Init();
            }
            catch (Exception E)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", E.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Handler for the object's TotalsChangedEvent: it writes the new sum and redistributable
        /// expense in NominalFormat and repaints the items tree so rows show current values.
        /// </summary>
        private void ChangeAmount(double sum, double RedistributableInvoiceExpense, double VAT, double Excise)
        {
            textBoxAmount.Text = sum.ToString(NominalFormat);
            textBoxRedistributableInvoiceExpense.Text = RedistributableInvoiceExpense.ToString(NominalFormat); 
            this.dataTreeGridViewItems.treeGridView1.Refresh();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside an N'...' SQL literal, e.g.
        /// O'Brien becomes O''Brien; null gives an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns false as soon as Duplicate, AddNew or Get fails, leaving the remaining controls
        /// unfilled; returns true after everything is bound.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            // A single-currency license locks the currency picker.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
                this.oucComboButtonCurrency.Enabled = false;

            // Without budget accounting the agreement picker is hidden, the seller code and name
            // boxes move left to the supplier column, and the name box is widened to end 10 pixels
            // before the seller VAT type box. Example: with the VAT box at X=500 and the name box
            // moved to X=200, the width becomes 290.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                oucComboButtonAgreement.Visible = false;
                label3.Text = "Seller";
                oucComboButtonSellerCode.Location = new Point(oucComboButtonSupplierCode.Location.X, oucComboButtonSellerCode.Location.Y);
                textBoxSellerName.Location = new Point(textBoxSupplierName.Location.X, textBoxSellerName.Location.Y);
                textBoxSellerName.Size = new Size(textBoxSellerVATType.Location.X - textBoxSellerName.Location.X - 10, textBoxSellerName.Size.Height);
            }

            // n runs 0..3 and casts n - 1, so VATTypes[0] is the name of VATTypeENUM value -1 and
            // VATTypes[3] that of value 2.
            for (int n = 0; n < 4; n++)
            {
                VATTypes[n] = ((VATTypeENUM)(n-1)).ToString();
            }
            for (int n = 0; n < 3; n++)
            {
                VATTypesItem[n] = ((VATTypeItemENUM)n).ToString();
            }
            for (int n = 0; n < 3; n++)
            {
                ItemTypes[n] = ((ItemTypeENUM)n).ToString();
            }

            // Subscribed before the object is loaded below, so any totals event raised while it
            // loads already reaches ChangeAmount.
            MyAcceptOperation.TotalsChangedEvent += new AcceptOperation.TotalsChange(this.ChangeAmount);

            // Each format is read from settings with the fallback shown. NominalFormat has
            // positive, negative and zero sections, so 1234.5 shows as "1234.50", -3 as "-3.00",
            // and 0 as an empty string.
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyDORVOTRO_Interface, true);
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;
            NominalFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", MyDORVOTRO_Interface, true);

            // A caller-supplied object skips this block. Case 0 duplicates record ID when ID is
            // positive and otherwise starts a blank operation; case 1 loads record ID. Any other
            // UpdateAction loads nothing.
            if (!BOAcceptOperationIsExternal)
            {
                switch (UpdateAction)
                {
                    case 0:
                        if (ID > 0)
                        {
                            if (!MyAcceptOperation.Duplicate(ActiveDatabase, ID, true)) return false;
                        }
                        else
                        {
                            if (!MyAcceptOperation.AddNew(ActiveDatabase)) return false;
                        }
                        break;
                    case 1:
                        if (!MyAcceptOperation.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }
            }
            else
            {
                // For an int, or an enum based on int, GetHashCode returns the numeric value, so
                // this copies the object's action as 0 or 1.
                UpdateAction = MyAcceptOperation.UpdateAction.GetHashCode();
            }
            // Only brand-new blank operations get saved defaults; duplicates, loaded records and
            // caller-supplied objects keep their own values. Each setting key ends in "/" plus the
            // database name, so every database keeps its own defaults.
            if (UpdateAction == 0 && !BOAcceptOperationIsExternal && ID <= 0)
            {
                string pPayedVATAccount = MyVELVETRO_Tools.GetSetting("AcceptOperation", "PayedVATAccount/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
                // An empty saved account leaves the object's default in place; a different one
                // replaces it.
                if (pPayedVATAccount != "" && pPayedVATAccount != MyAcceptOperation.PayedVATAccount)
                {
                    MyAcceptOperation.PayedVATAccount = pPayedVATAccount;
                }
                string pIncomesAccountForFreeAccept = MyVELVETRO_Tools.GetSetting("AcceptOperation", "IncomesAccountForFreeAccept/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
                if (pIncomesAccountForFreeAccept != "" && pIncomesAccountForFreeAccept != MyAcceptOperation.IncomesAccountForFreeAccept)
                {
                    MyAcceptOperation.IncomesAccountForFreeAccept = pIncomesAccountForFreeAccept;
                }

                // Receiver and address go straight into the controls, with the object's values as
                // the fallback when nothing is saved.
                oucComboButtonReceiver.textBox1.Text = MyVELVETRO_Tools.GetSetting("AcceptOperation", "Receiver/" + ActiveDatabase.DatabaseName, MyAcceptOperation.Receiver, MyDORVOTRO_Interface, false);
                oucComboButtonReceiverAddress.textBox1.Text = MyVELVETRO_Tools.GetSetting("AcceptOperation", "ReceiverAddress/" + ActiveDatabase.DatabaseName, MyAcceptOperation.ReceiverAddress, MyDORVOTRO_Interface, false);

                // The current ID is passed in as text for the fallback and converted back with
                // GetIntValue; the property is assigned only when the value differs.
                int pOA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("AcceptOperation", "OA_CostCentreID/" + ActiveDatabase.DatabaseName, MyAcceptOperation.OA_CostCentreID.ToString(), MyDORVOTRO_Interface, false));
                if (pOA_CostCentreID != MyAcceptOperation.OA_CostCentreID) MyAcceptOperation.OA_CostCentreID = pOA_CostCentreID;

                int pOA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("AcceptOperation", "OA_CurrenciesID/" + ActiveDatabase.DatabaseName, MyAcceptOperation.OA_CurrenciesID.ToString(), MyDORVOTRO_Interface, false));
                if (pOA_CurrenciesID != MyAcceptOperation.OA_CurrenciesID) MyAcceptOperation.OA_CurrenciesID = pOA_CurrenciesID;

                // Expense sharing type is assigned unconditionally, falling back to the object's
                // current value.
                MyAcceptOperation.ExpenseSharingType = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("AcceptOperation", "ExpenseSharingType/" + ActiveDatabase.DatabaseName, MyAcceptOperation.ExpenseSharingType.ToString(), MyDORVOTRO_Interface, false));
            }
            else
            {
                // Existing, duplicated or supplied operations show their stored receiver and
                // supplier addresses.
                oucComboButtonReceiver.textBox1.Text = MyAcceptOperation.Receiver;
                oucComboButtonReceiverAddress.textBox1.Text = MyAcceptOperation.ReceiverAddress;
                oucComboButtonSupplierAddress.textBox1.Text = MyAcceptOperation.SupplierAddress;
            }
            oucDueDate1.CustomDateFormat = DateFormat;
            oucDueDate1.DocumentDate = MyAcceptOperation.DocumentDate;
            oucDueDate1.DueDate = MyAcceptOperation.DueDate;
            // The due date box is checked exactly when the operation has a due date.
            oucDueDate1.checkBox1.Checked = !MyAcceptOperation.IsDueDateNULL;

            // Only new operations get this title; updates keep the designer's title.
            if (UpdateAction == 0)
            {
                this.Text = "New accept operation";
            }

            dateTimePickerTransactionDate.Value = MyAcceptOperation.DocumentDate;
            // A document number of 0 is shown as 1.
            textBoxDocumentNumber.Value = MyAcceptOperation.DocumentNumber == 0 ? 1 : MyAcceptOperation.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyAcceptOperation.TransactionDocumentNumber;
            // Maps the VAT type value to its name by adding 1, e.g. an OwnerVATType of -1 reads
            // VATTypes[0].
            textBoxReceiverVATType.Text = VATTypes[MyAcceptOperation.OwnerVATType + 1];
            oucComboButtonCostCentre.textBox1.Text = MyAcceptOperation.CostCentreName;
            oucComboButtonCurrency.textBox1.Text = MyAcceptOperation.Currency;
            checkBoxIsRateFixed.Checked = MyAcceptOperation.IsRateFixed;
            oucNumericTextBoxRate.numericTextBox1.Text = MyAcceptOperation.Rate.ToString();

            oucComboButtonParentAccountForSeller.textBox1.Text = MyAcceptOperation.ParentAccountForSeller;
            oucComboButtonPayedVATAccount.textBox1.Text = MyAcceptOperation.PayedVATAccount;
            oucComboButtonIncomesAccountForFreeAccept.textBox1.Text = MyAcceptOperation.IncomesAccountForFreeAccept;
            oucComboButtonPayedExciseAccount.textBox1.Text = MyAcceptOperation.PayedExciseAccount;
            oucComboButtonIncomeTaxAccount.textBox1.Text = MyAcceptOperation.IncomeTaxAccount;
            oucComboButtonIncomeTaxExpenseAccount.textBox1.Text = MyAcceptOperation.IncomeTaxExpenseAccount;
            oucComboButtonAccumulatedPensionAccount.textBox1.Text = MyAcceptOperation.AccumulatedPensionAccount;
            oucComboButtonAccumulatedPensionExpenseAccount.textBox1.Text = MyAcceptOperation.AccumulatedPensionExpenseAccount;
            // One query fetches the rows for all eight configured accounts via an IN list of
            // escaped literals. Each label below then looks up the Name of its account in that
            // table.
            DataTable dt = new DataTable();
            MyAccount.ListFillData(ActiveDatabase, ref dt,0,
                "[Account] IN (N'" + EscapeSqlValue(MyAcceptOperation.ParentAccountForSeller) + "',N'" + EscapeSqlValue(MyAcceptOperation.PayedVATAccount) + "',N'" +
                EscapeSqlValue(MyAcceptOperation.IncomesAccountForFreeAccept) + "',N'" + EscapeSqlValue(MyAcceptOperation.PayedExciseAccount) + "',N'" +
                EscapeSqlValue(MyAcceptOperation.IncomeTaxAccount) + "',N'" + EscapeSqlValue(MyAcceptOperation.IncomeTaxExpenseAccount) + "',N'" +
                EscapeSqlValue(MyAcceptOperation.AccumulatedPensionAccount) + "',N'" + EscapeSqlValue(MyAcceptOperation.AccumulatedPensionExpenseAccount) + "')");
            LabelParentAccountForSupplier.Text = MyDORVOTRO_Tools.GetValueFromDataTable(dt, "Name", "Account", MyAcceptOperation.ParentAccountForSeller);
            LabelPayedVATAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(dt, "Name", "Account", MyAcceptOperation.PayedVATAccount);
            LabelIncomesAccountForFreeAccept.Text = MyDORVOTRO_Tools.GetValueFromDataTable(dt, "Name", "Account", MyAcceptOperation.IncomesAccountForFreeAccept);
            LabelPayedExciseAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(dt, "Name", "Account", MyAcceptOperation.PayedExciseAccount);
            labelIncomeTaxAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(dt, "Name", "Account", MyAcceptOperation.IncomeTaxAccount);
            labelIncomeTaxExpenseAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(dt, "Name", "Account", MyAcceptOperation.IncomeTaxExpenseAccount);
            labelAccumulatedPensionAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(dt, "Name", "Account", MyAcceptOperation.AccumulatedPensionAccount);
            labelAccumulatedPensionExpenseAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(dt, "Name", "Account", MyAcceptOperation.AccumulatedPensionExpenseAccount);
            dt = null;

            oucComboButtonAgreement.textBox1.Text = MyAcceptOperation.AgreementNumber;
            oucComboButtonSellerCode.textBox1.Text = MyAcceptOperation.SellerCode;
            // The Tag keeps the seller's numeric ID as a string next to the visible code; the
            // supplier code below follows the same pattern.
            oucComboButtonSellerCode.Tag = MyAcceptOperation.SellerID.ToString();
            textBoxSellerName.Text = MyAcceptOperation.SellerName;
            oucComboButtonSupplierCode.textBox1.Text = MyAcceptOperation.SupplierCode;
            oucComboButtonSupplierCode.Tag = MyAcceptOperation.SupplierID.ToString();
            textBoxSupplierName.Text = MyAcceptOperation.SupplierName;
            textBoxAmount.Text = MyAcceptOperation.Amount.ToString(NominalFormat);
            textBoxRedistributableInvoiceExpense.Text = MyAcceptOperation.RedistributableInvoiceExpense.ToString(NominalFormat);
            oucComboButtonComment.textBox1.Text = MyAcceptOperation.DocumentComment;

            // NumericUpDown has a default maximum of 100, so the limit is raised before each
            // external ID is written to avoid clamping larger values.
            numericUpDownWaybillID.Maximum= int.MaxValue;
            numericUpDownWaybillID.Text = MyAcceptOperation.RS_Waybill_ID.ToString();
            textBoxWaybillNumber.Text =  MyAcceptOperation.RS_Waybill_Number.ToString();
            numericUpDownVATInvoiceID.Maximum = int.MaxValue;
            numericUpDownVATInvoiceID.Text = MyAcceptOperation.RS_VAT_ID.ToString();
            textBoxVATInvoiceNumber.Text = MyAcceptOperation.RS_VAT_Number.ToString();
            numericUpDownTaxDocumentID.Maximum = int.MaxValue;
            numericUpDownTaxDocumentID.Text = MyAcceptOperation.RS_TaxDocument_ID.ToString();
            textBoxTaxDocumentNumber.Text = MyAcceptOperation.RS_TaxDocument_Number.ToString();

            // In the register currency the rate is forced to 1 and cannot be edited. For other
            // currencies the rate field is enabled only while the fixed-rate box is checked.
            if (MyAcceptOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                checkBoxIsRateFixed.Checked = false;
                oucNumericTextBoxRate.numericTextBox1.Text = "1";
                checkBoxIsRateFixed.Enabled = false;
                labelRate.Enabled = false;
                oucNumericTextBoxRate.Enabled = false;
            }
            else
            {
                checkBoxIsRateFixed.Enabled = true;
                if (checkBoxIsRateFixed.Checked)
                {
                    labelRate.Enabled = true;
                    oucNumericTextBoxRate.Enabled = true;
                }
                else
                {
                    labelRate.Enabled = false;
                    oucNumericTextBoxRate.Enabled = false;
                }
            }
            // The item grids are filled only after every header field has been bound.
            SetItems();
            SetIinvoiceExpensesItems();

            // Attached at the end of Init, after the object has been loaded and the grids filled.
            MyAcceptOperation.BeforeAcceptResetPrices += MyBeforeResetPrices;

            Cursor.Current = Cursors.Default;
            HideEntryObjects();

            dateTimePickerTransactionDate.Focus();

            return true;
        }

        /// <summary>
        /// Asks whether excise values should change when the object is about to reset prices. It
        /// returns at once, leaving e.Cancel untouched, when no item row has an ExciseRate above 0.
        /// </summary>
        private void MyBeforeResetPrices(object sender, BeforeAcceptResetPricesEventArgs e)
        {
           DataRow[] foundRows = MyAcceptOperation.ItemsView.Select("[ExciseRate]>0");

           if (foundRows.Length == 0)
           {
              return;
           }
           var s = "";
           // Turns the reset reason into a lead-in line; None and any reason not listed leave it
           // empty.
           switch (e.ResetSalePriceReason)
           {
              case GalmeBex.SalePriceChangingReasonENUM.None:
                 s = "";
                 break;
              case GalmeBex.SalePriceChangingReasonENUM.ChangingBuyerOrReceiver:
                 s = "Buyer or receiver has been changed!";
                 break;
              case GalmeBex.SalePriceChangingReasonENUM.ChangingBuyerOrReceiverVATType:
                 s = "Buyer or receiver VAT type has been changed!";
                 break;
              case GalmeBex.SalePriceChangingReasonENUM.CostCentre:
                 s = "Cost centre has been changed!";
                 break;
              case GalmeBex.SalePriceChangingReasonENUM.Currency:
                 s = "Currrency has been changed!";
                 break;
              case GalmeBex.SalePriceChangingReasonENUM.CurrencyRate:
                 s = "Currrency rate has been changed!";
                 break;
              case GalmeBex.SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType:
                 s = "Sale price type has been changed!";
                 break;
              case GalmeBex.SalePriceChangingReasonENUM.SupplierVATType:
                 s = "Supplier VAT type has been changed!";
                 break;
              case GalmeBex.SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified:
                 s = "Specified cost centre price type becouse buyer or receiver has not price type!";
                 break;
           }

           // Answering No sets e.Cancel so the object can skip the change; Yes, the default
           // button, leaves the reset to proceed.
           if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                                              "<T>" + s + "</T>\n<T>Change the excise values in the operation?</T>",
                                              "JaldaDor",
                                              "Accept operaction reset prices", MessageBoxButtons.YesNo,
                                              MessageBoxIcon.Question,
                                              MessageBoxDefaultButton.Button1) == DialogResult.No)
           {
              e.Cancel = true;
           }
        }
    }
}
