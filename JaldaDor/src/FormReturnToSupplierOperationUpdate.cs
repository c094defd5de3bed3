/*
 * Edits one return-to-supplier operation and loads it into the form so its fields can be changed.
 * The constructor stores the database, the interface options and the optional external business
 * object, builds the controls and then calls Init. Init loads or creates the ReturnToSupplier
 * object according to UpdateAction and ID, applies per-database default settings to new
 * operations, and copies the object's values into the controls. ShowCreateEntriesMessage decides
 * whether accounting entries are created for a newly inserted operation, either by asking in a
 * dialog or by following a stored choice. The ReturnToSupplier object, MyReturnToSupplier, is the
 * shared state that every step reads from or writes to.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

#endregion;

namespace JaldaDor
{
    /// <summary>
    ///
    /// </summary>
    public partial class FormReturnToSupplierOperationUpdate : Form
    {
        #region Defines

        /// <summary>
        /// Raised through OnGetReturnToSupplierOperationUpdateID, which passes this form as the
        /// sender.
        /// </summary>
        public event GetReturnToSupplierOperationUpdateIDEventHandler GetReturnToSupplierOperationUpdateID;

        /// <summary>
        /// Invokes the event only when a handler is attached, so raising it with no subscribers
        /// does nothing.
        /// </summary>
        protected virtual void OnGetReturnToSupplierOperationUpdateID(GetReturnToSupplierOperationUpdateIDEventArgs e)
        {
            if (this.GetReturnToSupplierOperationUpdateID != null)
                this.GetReturnToSupplierOperationUpdateID(this, e);
        }

        #region Methods

        /// <summary>
        /// Key of the operation being edited. When inserting, a value above zero names an existing
        /// operation to copy, and zero or less starts a blank one.
        /// </summary>
        public int ID;

        /// <summary>
        /// Holds a GalmeBex.ActionTypeENUM value cast to int. When the business object comes from
        /// the caller, Init replaces it with the object's own UpdateAction.
        /// </summary>
        public int UpdateAction;

        private System.Resources.ResourceManager LocRM;

        private OA_BusinessObject.DataBase ActiveDatabase;

        private VELVETRO.ClassFormDirtyTracker _dirtyTracker;

        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// Replaced by the caller's object in the constructor when one is passed in. Otherwise Init
        /// fills this instance from the database.
        /// </summary>
        private OA_BusinessObject.ReturnToSupplier MyReturnToSupplier = new OA_BusinessObject.ReturnToSupplier();

        private OA_BusinessObject.Comments MyComments = new OA_BusinessObject.Comments();

        private OA_BusinessObject.DebitorCreditor MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();

        private OA_BusinessObject.Item MyItem = new OA_BusinessObject.Item();

        private OA_BusinessObject.FixedAssets MyFixedAsset = new OA_BusinessObject.FixedAssets();

        private OA_BusinessObject.Service MyService = new OA_BusinessObject.Service();

        private OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();

        private OA_BusinessObject.CostCentre MyCostCentre = new OA_BusinessObject.CostCentre();

        private OA_BusinessObject.CostUnit MyCostUnit = new OA_BusinessObject.CostUnit();

        private OA_BusinessObject.StockUnits MyStockUnit = new OA_BusinessObject.StockUnits();

        private OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();

        private OA_BusinessObject.Currency MyCurrency = new OA_BusinessObject.Currency();

        private OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();

        private OA_BusinessObject.Status MyStatus = new OA_BusinessObject.Status();

        private JaldaDorTools MyJaldaDorTools = new JaldaDorTools();

        /// <summary>
        /// Chooses which of the two connection fields below the constructor fills. Only the field
        /// matching the edition is assigned.
        /// </summary>
        private bool isDBCompactEdition;

        private SqlConnection DBConnection;

        private SqlCeConnection DBCeConnection;

        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        private System.Data.DataTable ListForBrows = new System.Data.DataTable();

        private String TransactionDateFormat;

        private String DateFormat;

        private String NominalFormat;

        private String DBName;

        private bool FormAlreadyActivated;

        /// <summary>
        /// True when the caller supplied the business object. Init then skips loading from the
        /// database and skips the per-database defaults.
        /// </summary>
        private bool BOReturnToSupplierIsExternal;

        private int RowsCountBeforeUpdate;

        private System.Data.DataTable RowBeforeUpdate;

        private System.Data.DataTable RowAfterUpdate;

        /// <summary>
        /// Entry keys handed in by the caller, kept as given by the constructor.
        /// </summary>
        private int OA_ManagerialEntriesIDForSetCursor;

        private int OA_EntriesIDForSetCursor;

        /// <summary>
        /// Filled by Init with the names of the ItemTypeENUM values 0 to 2.
        /// </summary>
        private string[] ItemTypes = new string[3];

        /// <summary>
        /// Filled by Init with the names of the VATTypeENUM values -1 to 2, shifted up by one so
        /// they fit indices 0 to 3.
        /// </summary>
        private string[] VATTypes = new string[4];

        /// <summary>
        /// Filled by Init with the names of the VATTypeItemENUM values 0 to 2.
        /// </summary>
        private string[] VATTypesItem = new string[3];

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private Label labelRate;
        private TextBox textBoxAmount;
        private Label label14;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxRate;
        private CheckBox checkBoxIsRateFixed;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private Label label15;
        private Label label8;
        private VELVETRO.OUCComboButton oucComboButtonCurrency;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private VELVETRO.OUCComboButton oucComboButtonSupplierAddress;
        private VELVETRO.OUCComboButton oucComboButtonSupplierCode;
        private TextBox textBoxSupplierName;
        private Label label12;
        private Label label7;
        private TextBox textBoxSellerName;
        private VELVETRO.OUCComboButton oucComboButtonSellerCode;
        private Label label3;
        private TabPage tabPage2;
        private VELVETRO.OUCComboButton oucComboButtonReceiverAddress;
        private VELVETRO.OUCComboButton oucComboButtonReceiver;
        private Label label1;
        private Label label4;
        private TabPage tabPage5;
        private GroupBox groupBox1;
        private Label label17;
        private Label label16;
        private Label label11;
        private Label label10;
        private NumericUpDown numericUpDownVATInvoiceID;
        private NumericUpDown numericUpDownWaybillID;
        private TextBox textBoxVATInvoiceNumber;
        private TextBox textBoxWaybillNumber;
        private TabPage tabPage3;
        private Button buttonDeleteTransaction;
        private Button buttonUpdateTransaction;
        private Button buttonCreateTransaction;
        private Label labelWarning;
        private Button buttonClose;
        private Button buttonOK;
        private Label label20;
        private VELVETRO.OUCComboButton oucComboButtonCostCentre;
        private NumericUpDown textBoxDocumentNumber;
        private Label label13;
        private Label label2;
        public DateTimePicker dateTimePickerTransactionDate;
        private TabControl tabControl2;
        private TabPage tabPage4;
        private VELVETRO.DataTreeGridView dataTreeGridViewItems;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAddNewItem;
        private ToolStripButton toolStripButtonUpdateItem;
        private ToolStripButton toolStripButtonDeleteItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonSetItemType;
        private ToolStripSeparator toolStripSeparator2;
        private ToolTip toolTip1;
        private Panel panel1;
        private TextBox LabelPayedExciseAccount;
        private Label label19;
        private VELVETRO.OUCComboButton oucComboButtonPayedExciseAccount;
        private VELVETRO.OUCComboButton oucComboButtonExpenseAccountForFixedAssetWriteOff;
        private Label LabelExpenseAccountForiFixedAssetWriteOff;
        private Label label21;
        private VELVETRO.OUCComboButton oucComboButtonExpenseAccountForitemWriteOff;
        private Label LabelExpenseAccountForitemWriteOff;
        private Label label18;
        private TextBox LabelPurchasedItemReturnAccount;
        private Label label9;
        private VELVETRO.OUCComboButton oucComboButtonPurchasedItemReturnAccount;
        private TextBox LabelPayedVATAccount;
        private Label label6;
        private TextBox LabelParentAccountOfSupplier;
        private Label label5;
        private VELVETRO.OUCComboButton oucComboButtonPayedVATAccount;
        private VELVETRO.OUCComboButton oucComboButtonParentAccountofSupplier;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton11;
        private ToolStripButton toolStripButton21;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton31;
        private Button button2;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonSetAccount;
        private ToolStripButton toolStripButton2;
        private TextBox textBoxSellerVatType;
        private TextBox textBoxReceiverVATType;
        private Label label22;
        private Label label23;
        private NumericUpDown numericUpDownTaxDocumentID;
        private TextBox textBoxTaxDocumentNumber;
        private Button buttonRelatedDependindTransactions;
        private VELVETRO.OUCDueDate oucDueDate1;
        private Label label27;
        private ComboBox comboBoxStatus;
        private TextBox textBoxTransactionDocumentNumber;
        private ToolStripButton toolStripButtonSetStock;

        #endregion Controls

        #region WarningText

        private String WarningTextDocumentalConfirm = "";  // The system issues a warning if the user tries to set the "Is documental confirmed" mark for a return to supplier operation.

        /// <summary>
        /// Starts empty and is not given any other value in this code.
        /// </summary>
        private String WarningTextReflectChangesInEntries = ""; // Warning if item line is changed.

        private String WarningTextGridSelectionChanged = "";

        #endregion WarningText

        #endregion Defines

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        public FormReturnToSupplierOperationUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, OA_BusinessObject.ReturnToSupplier pReturnToSupplier = null, int pOA_ManagerialEntriesIDForSetCursor = 0, int pOA_EntriesIDForSetCursor = 0)
        {
            // Both the edition flag and the matching connection are copied from the active
            // database. Only the connection that fits the edition is assigned.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.ActiveDatabase = pActiveDatabase;

            this.UpdateAction = pUpdateAction;
            this.ID = pID;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;
            this.OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;
            this.OA_EntriesIDForSetCursor = pOA_EntriesIDForSetCursor;

            // A non-null object means the caller already prepared the operation. It replaces the
            // default instance and marks the object as external.
            if (pReturnToSupplier != null)
            {
                this.BOReturnToSupplierIsExternal = true;
                this.MyReturnToSupplier = pReturnToSupplier;
            }

            // Must come before Init, because Init writes into the controls that this call creates.
            InitializeComponent();

            // If Owner==null => The Owner of this Window is TaskBar - Start
            // If Owner!=null => The Owner of this Window is From - End
            this.ShowInTaskbar = false;
            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            // An exception thrown from Init is recorded through ActiveDatabase.ErrorAdd together
            // with the form name. The form is still constructed, and any fields not yet filled
            // stay at their designer values.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        #endregion CONSTRUCTOR

        #region Calculations

        // -------------------------------------------------------------------
        /// <summary>
        /// It is automatically carried out when receiving an event TotalsChangedEvent
        /// </summary>
        /// <param name="sum"> Amount.</param>
        /// <param name="VAT"> VAT.</param>
        /// <param name="Excise"> Excise.</param>
        // -------------------------------------------------------------------
        private void ChangeAmount(Double sum, Double VAT, Double Excise)
        {
            // Only the sum is shown, formatted with NominalFormat. For example, with the default
            // pattern "#0.00;-#0.00;#", a sum of 12.5 appears as "12.50" and zero appears as "".
            textBoxAmount.Text = sum.ToString(NominalFormat);
        }

        #endregion Calculations

        #region Init

        // -------------------------------------------------------------------
        /// <summary>
        /// Basic parameter initialization procedure.
        /// </summary>
        // -------------------------------------------------------------------
        private bool Init()
        {
            // Shows the wait cursor while the business object is loaded and the controls are
            // filled. It is set back to the default near the end of the method.
            Cursor.Current = Cursors.WaitCursor;

            // With a single-currency license the currency picker is disabled, so the user cannot
            // change the currency.
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency) oucComboButtonCurrency.Enabled = false;

            // Index i holds the enum value i - 1. For example, VATTypes[0] is the name of value -1
            // and VATTypes[3] is the name of value 2. Later lookups therefore add 1 to the stored
            // VAT type.
            for (int i = 0; i < 4; i++) VATTypes[i] = ((OA_BusinessObject.VATTypeENUM)(i - 1)).ToString();
            for (int i = 0; i < 3; i++) VATTypesItem[i] = ((OA_BusinessObject.VATTypeItemENUM)i).ToString();
            for (int i = 0; i < 3; i++) ItemTypes[i] = ((OA_BusinessObject.ItemTypeENUM)i).ToString();

            // This handler refers to the Change mount procedure.
            MyReturnToSupplier.TotalsChangedEvent += new OA_BusinessObject.ReturnToSupplier.TotalsChange(ChangeAmount);

            // Each setting has a default that is used when nothing is stored. The date-time format
            // is applied to the transaction date picker right away.
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyORIS_Interface, true);
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;
            NominalFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", MyORIS_Interface, true);

            #region Get Business Object

            // Only an operation owned by this form is loaded here. For the insert and update
            // actions, a failed Duplicate, AddNew or Get makes Init return false before any
            // control is filled. Any other action value leaves the default object untouched.
            if (!this.BOReturnToSupplierIsExternal)
            {
                switch (UpdateAction)
                {
                    case (int)GalmeBex.ActionTypeENUM.ActionType_Insert:
                        // In insert mode a positive ID means a copy of that existing operation is
                        // created through Duplicate. Otherwise AddNew starts an empty operation.
                        if (this.ID > 0)
                        {
                            if (!MyReturnToSupplier.Duplicate(ActiveDatabase, ID, true)) return false;
                        }
                        else
                        {
                            if (!MyReturnToSupplier.AddNew(ActiveDatabase)) return false;
                        }
                        break;

                    case (int)GalmeBex.ActionTypeENUM.ActionType_Update:
                        // Update mode loads the operation with the given ID.
                        if (!MyReturnToSupplier.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }
            }
            else
                UpdateAction = (int)MyReturnToSupplier.UpdateAction;

            #endregion Get Business Object

            // Only inserts change the window caption. Updates keep the caption set by the
            // designer.
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert) this.Text = "New return to supplier operation";

            #region Set variable fiels from BO

            this.dateTimePickerTransactionDate.Value = MyReturnToSupplier.DocumentDate;

            // A document number of 0 is shown as 1, while any other number is shown unchanged. For
            // example, 0 is shown as 1 and 57 is shown as 57.
            textBoxDocumentNumber.Value =
                (MyReturnToSupplier.DocumentNumber == 0) ?
                1 : MyReturnToSupplier.DocumentNumber;

            textBoxTransactionDocumentNumber.Text = MyReturnToSupplier.TransactionDocumentNumber;

            // Only new operations created by this form take the stored defaults. Each setting key
            // ends with "/" plus the database name, so every database keeps its own defaults. An
            // empty result means nothing is stored, so the object keeps its value, and a value is
            // assigned only when it differs from the current one.
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert && !BOReturnToSupplierIsExternal)
            {
                String setting;

                setting = MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "PurchasedItemReturnAccount/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, false);
                if ((setting != "") && (setting != MyReturnToSupplier.PurchasedItemReturnAccount)) MyReturnToSupplier.PurchasedItemReturnAccount = setting;

                setting = MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "ExpenseForWriteOffAccount/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, false);
                if ((setting != "") && (setting != MyReturnToSupplier.ExpenseForWriteOffAccount)) MyReturnToSupplier.ExpenseForWriteOffAccount = setting;

                setting = MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "ExpenseAccountForFixedAssetWriteOff/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, false);
                if ((setting != "") && (setting != MyReturnToSupplier.ExpenseAccountForFixedAssetWriteOff)) MyReturnToSupplier.ExpenseAccountForFixedAssetWriteOff = setting;

                setting = MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "PayedVATAccount/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, false);
                if ((setting != "") && (setting != MyReturnToSupplier.PayedVATAccount)) MyReturnToSupplier.PayedVATAccount = setting;

                setting = MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "PayedExciseAccount/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, false);
                if ((setting != "") && (setting != MyReturnToSupplier.PayedExciseAccount)) MyReturnToSupplier.PayedExciseAccount = setting;

                // Here the object's own Receiver and ReceiverAddress serve as the defaults. When
                // no setting is stored, the controls show the object's values.
                oucComboButtonReceiver.textBox1.Text = MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "Receiver/" + ActiveDatabase.DatabaseName, MyReturnToSupplier.Receiver, MyORIS_Interface, false);
                oucComboButtonReceiverAddress.textBox1.Text = MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "ReceiverAddress/" + ActiveDatabase.DatabaseName, MyReturnToSupplier.ReceiverAddress, MyORIS_Interface, false);
                oucComboButtonSupplierAddress.textBox1.Text = MyReturnToSupplier.SupplierAddress;

                // The current cost centre ID, converted to a string, is the default, and the
                // result is converted back with GetIntValue. For example, with ID 5 and no stored
                // setting, "5" becomes 5, which equals the current ID, so nothing is assigned.
                int oa_thisdivisionid = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "OA_CostCentreID/" + ActiveDatabase.DatabaseName, MyReturnToSupplier.OA_CostCentreID.ToString(), MyORIS_Interface, false));
                if (oa_thisdivisionid != MyReturnToSupplier.OA_CostCentreID) MyReturnToSupplier.OA_CostCentreID = oa_thisdivisionid;

                // The currency ID follows the same rule as the cost centre ID. A stored value that
                // differs from the object's currency ID replaces it.
                int oa_currenciesid = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("ReturnToSupplier", "OA_CurrenciesID/" + ActiveDatabase.DatabaseName, MyReturnToSupplier.OA_CurrenciesID.ToString(), MyORIS_Interface, false));
                if (oa_currenciesid != MyReturnToSupplier.OA_CurrenciesID) MyReturnToSupplier.OA_CurrenciesID = oa_currenciesid;
            }
            else
            {
                oucComboButtonReceiver.textBox1.Text = MyReturnToSupplier.Receiver;
                oucComboButtonReceiverAddress.textBox1.Text = MyReturnToSupplier.ReceiverAddress;
                oucComboButtonSupplierAddress.textBox1.Text = MyReturnToSupplier.SupplierAddress;
            }

            // The due-date control gets the date format first, then the document date and the due
            // date.
            oucDueDate1.CustomDateFormat = this.DateFormat;
            oucDueDate1.DocumentDate = MyReturnToSupplier.DocumentDate;
            oucDueDate1.DueDate = MyReturnToSupplier.DueDate;
            // The checkbox is ticked exactly when the operation has a due date. When IsDueDateNULL
            // is true, it is left unticked.
            oucDueDate1.checkBox1.Checked = !MyReturnToSupplier.IsDueDateNULL;

            // Adds 1 to match the shifted VATTypes layout. For example, a stored VAT type of -1
            // reads VATTypes[0], and a VAT type of 2 reads VATTypes[3].
            this.textBoxSellerVatType.Text = VATTypes[MyReturnToSupplier.DebitorCreditorVATType + 1];
            this.textBoxReceiverVATType.Text = VATTypes[MyReturnToSupplier.OwnerVATType + 1];

            this.oucComboButtonCostCentre.textBox1.Text = MyReturnToSupplier.CostCentreName;
            this.oucComboButtonParentAccountofSupplier.textBox1.Text = MyReturnToSupplier.ParentAccountOfSupplier;
            this.oucComboButtonPurchasedItemReturnAccount.textBox1.Text = MyReturnToSupplier.PurchasedItemReturnAccount;
            this.oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MyReturnToSupplier.ExpenseForWriteOffAccount;
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MyReturnToSupplier.ExpenseAccountForFixedAssetWriteOff;
            this.oucComboButtonPayedVATAccount.textBox1.Text = MyReturnToSupplier.PayedVATAccount;
            this.oucComboButtonPayedExciseAccount.textBox1.Text = MyReturnToSupplier.PayedExciseAccount;
            this.oucComboButtonCurrency.textBox1.Text = MyReturnToSupplier.Currency;

            this.checkBoxIsRateFixed.Checked = MyReturnToSupplier.IsRateFixed;
            oucNumericTextBoxRate.numericTextBox1.Text = MyReturnToSupplier.Rate.ToString();

            DataTable AccountDataTable = new DataTable();
            // All six account names are fetched with one filtered query using an IN list. Each
            // code passes through EscapeSqlValue, so an account code like 10'1 goes into the
            // filter as N'10''1'. The lines below then look up each name by matching the Account
            // column against its code.
            MyAccount.ListFillData(ActiveDatabase, ref AccountDataTable, 0, "[Account] IN (N'" + EscapeSqlValue(MyReturnToSupplier.ParentAccountOfSupplier) + "',N'" + EscapeSqlValue(MyReturnToSupplier.PurchasedItemReturnAccount) + "',N'" + EscapeSqlValue(MyReturnToSupplier.ExpenseForWriteOffAccount) + "',N'" + EscapeSqlValue(MyReturnToSupplier.ExpenseAccountForFixedAssetWriteOff) + "',N'" + EscapeSqlValue(MyReturnToSupplier.PayedVATAccount) + "',N'" + EscapeSqlValue(MyReturnToSupplier.PayedExciseAccount) + "')", "", 0);
            LabelParentAccountOfSupplier.Text = MyORIS_Tools.GetValueFromDataTable(AccountDataTable, "Name", "Account", MyReturnToSupplier.ParentAccountOfSupplier, 0);
            LabelPurchasedItemReturnAccount.Text = MyORIS_Tools.GetValueFromDataTable(AccountDataTable, "Name", "Account", MyReturnToSupplier.PurchasedItemReturnAccount, 0);
            LabelExpenseAccountForitemWriteOff.Text = MyORIS_Tools.GetValueFromDataTable(AccountDataTable, "Name", "Account", MyReturnToSupplier.ExpenseForWriteOffAccount, 0);
            LabelExpenseAccountForiFixedAssetWriteOff.Text = MyORIS_Tools.GetValueFromDataTable(AccountDataTable, "Name", "Account", MyReturnToSupplier.ExpenseAccountForFixedAssetWriteOff, 0);
            LabelPayedVATAccount.Text = MyORIS_Tools.GetValueFromDataTable(AccountDataTable, "Name", "Account", MyReturnToSupplier.PayedVATAccount, 0);
            LabelPayedExciseAccount.Text = MyORIS_Tools.GetValueFromDataTable(AccountDataTable, "Name", "Account", MyReturnToSupplier.PayedExciseAccount, 0);
            // The temporary table is only needed for the six lookups above.
            AccountDataTable = null;

            oucComboButtonSellerCode.textBox1.Text = MyReturnToSupplier.SellerCode;
            // The Tag holds the seller's ID as a string, next to the visible seller code. The
            // supplier combo uses the same pattern.
            oucComboButtonSellerCode.Tag = MyReturnToSupplier.SellerID.ToString();
            textBoxSellerName.Text = MyReturnToSupplier.SellerName;
            oucComboButtonSupplierCode.textBox1.Text = MyReturnToSupplier.SupplierCode;
            oucComboButtonSupplierCode.Tag = MyReturnToSupplier.SupplierID.ToString();
            textBoxSupplierName.Text = MyReturnToSupplier.SupplierName;

            this.textBoxAmount.Text = MyReturnToSupplier.Amount.ToString(NominalFormat);

            this.oucComboButtonComment.textBox1.Text = MyReturnToSupplier.DocumentComment;

            #endregion

            #region Setting wayBill and waybillID

            // Each Maximum is raised to int.MaxValue before the ID is written. Otherwise document
            // IDs above the control's default maximum of 100 would be cut down to that limit.
            numericUpDownWaybillID.Maximum = int.MaxValue;
            numericUpDownWaybillID.Text = MyReturnToSupplier.RS_Waybill_ID.ToString();
            textBoxWaybillNumber.Text   = MyReturnToSupplier.RS_Waybill_Number.ToString();
            numericUpDownVATInvoiceID.Maximum = int.MaxValue;
            numericUpDownVATInvoiceID.Text = MyReturnToSupplier.RS_VAT_ID.ToString();
            textBoxVATInvoiceNumber.Text = MyReturnToSupplier.RS_VAT_Number.ToString();
            numericUpDownTaxDocumentID.Maximum = int.MaxValue;
            numericUpDownTaxDocumentID.Text = MyReturnToSupplier.RS_TaxDocument_ID.ToString();
            textBoxTaxDocumentNumber.Text = MyReturnToSupplier.RS_TaxDocument_Number.ToString();

            #endregion Setting wayBill and waybillID

            // Runs only after every header field is filled from the business object.
            SetItems();

            Cursor.Current = Cursors.Default;

            HideEntryObjects();

            // Set focus
            dateTimePickerTransactionDate.Focus();

            return true; // OK!
        }

        // -------------------------------------------------------------------
        /// <summary>
        /// Doubles the single quotes of a value placed into a SQL filter.
        /// </summary>
        // -------------------------------------------------------------------
        private static string EscapeSqlValue(string value)
        {
            // A null value is returned as null. When that null is joined into the IN list above,
            // it becomes the empty literal N''.
            return (value == null) ? value : value.Replace("'", "''");
        }

        #endregion Init

        #region CreateEntriesMessage

        // -------------------------------------------------------------------
        /// <summary>
        /// Asks whether accounting entries are to be created for a new return to supplier operation
        /// </summary>
        ///
        /// <returns>
        /// Return true if the operation completed successfully
        /// Return false if an error encountered
        /// </returns>
        // -------------------------------------------------------------------
        private bool ShowCreateEntriesMessage()
        {
            // add new purchased return
            if (MyReturnToSupplier.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                // Only inserted operations can trigger entry creation. An update returns true at
                // once, with no question and no entries.
                return true;
            }

            // When the operation already has entries, nothing more is asked or created.
            if (MyReturnToSupplier.BOTransaction.EntriesListView.Rows.Count != 0)
            {
                return true;
            }

            // When the "do not show" setting is false, which is also the default, the question
            // dialog is shown. Otherwise the stored choices below decide what happens.
            bool checkBoxState1 = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries", "False", MyORIS_Interface, true));

            if (!checkBoxState1)
            {
                // OK creates the entries and succeeds only if creation works. No succeeds without
                // creating entries. Any other result, or a failed creation, returns false.
                FormManagerialEntryQuestion formManagerialEntryQuestion = new FormManagerialEntryQuestion(this.Name, ActiveDatabase, MyORIS_Interface, true);
                System.Windows.Forms.DialogResult DR = formManagerialEntryQuestion.ShowDialog();

                if (DR == DialogResult.OK)
                {
                    if (createEntries(false))
                    {
                        return true;
                    }
                }
                else if (DR == DialogResult.No)
                {
                    return true;
                }

                return false;
            }

            // These settings hold the choice kept when the dialog was suppressed. The "always
            // create" choice is false by default.
            bool checkBoxState2 = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries. Always create accounting entries.", "False", MyORIS_Interface, true));
            bool checkBoxState3 = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries. You create the entries yourself when you need it.", "True", MyORIS_Interface, true));

            // Because of short-circuit evaluation, createEntries runs only when the "always
            // create" choice is set. False is returned only when that creation fails, and every
            // other case succeeds.
            if (checkBoxState2 && createEntries(false) == false)
            {
                return false;
            }

            return true;
        }

        #endregion CreateEntriesMessage
    }
}
