/*
 * Edits one return-from-customer document in a Windows Forms dialog. The constructor stores the
 * database connection and an optional caller-supplied ReturnFromCustomer object, builds the
 * controls and calls Init. Init loads, creates or copies the document according to UpdateAction
 * and ID, applies per-database default accounts to brand-new documents, and copies the object's
 * values into the controls. While the form is open, the object calls back into the form through
 * TotalsChangedEvent to refresh the amount box, and through BeforeReturnFromCustomerResetPrices to
 * ask the user before prime costs are reset. ShowCreateEntriesMessage decides, for a new document
 * that has no entries yet, whether accounting entries are created before the caller goes on.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using System.Resources;


namespace JaldaDor
{
    public partial class FormReturnFromCustomerOperationUpdate : Form
    {
        /// <summary>
        /// Raised through OnGetReturnFromCustomerOperationUpdateID so that listeners can receive
        /// the document's ID.
        /// </summary>
        public event GetReturnFromCustomerOperationUpdateIDEventHandler GetReturnFromCustomerOperationUpdateID;
        /// <summary>
        /// Calls the handlers only when at least one is attached, because invoking a null delegate
        /// would throw.
        /// </summary>
        protected virtual void OnGetReturnFromCustomerOperationUpdateID(GetReturnFromCustomerOperationUpdateIDEventArgs e)
        {
            if (GetReturnFromCustomerOperationUpdateID != null)
                GetReturnFromCustomerOperationUpdateID(this, e);
        }

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Meaning depends on UpdateAction: for an update it is the document to load; for an
        /// insert, 0 creates an empty document and any other value is the document to copy.
        /// </summary>
        public int ID = 0;
        /// <summary>
        /// Holds an ActionTypeENUM value as an int; Init overwrites it with the business object's
        /// own action when that object came from the caller.
        /// </summary>
        public int UpdateAction = 0;

        /// <summary>
        /// Declared but never assigned, so it stays null.
        /// </summary>
        private System.Resources.ResourceManager LocRM = null;

        private DataBase ActiveDatabase = null;
        private ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Decides which of the two connection fields below the constructor fills; only one of them
        /// is set, and the other stays null.
        /// </summary>
        bool isDBCompactEdition = false;
        System.Data.SqlClient.SqlConnection DBConnection = null;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection = null;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Replaced by the constructor's pReturnFromCustomer argument when one is passed; otherwise
        /// Init fills this instance from the database.
        /// </summary>
        ReturnFromCustomer MyReturnFromCustomer = new ReturnFromCustomer();
        Comments MyComments = new Comments();
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        Item MyItem = new Item();
        Account MyAccount = new Account();
        CostCentre MyCostCentre = new CostCentre();
        CostUnit MyCostUnit = new CostUnit();
        AccountBalances MyAccountBalances = new AccountBalances();
        Tools MyTools = new Tools();
        Currency MyCurrency = new Currency();
        Status MyStatus = new Status();
        DataTable ListForBrows = new DataTable();
        JaldaDorTools MyJaldaDorTools = new JaldaDorTools();

        DPCCstruct MyDPCCstruct = new DPCCstruct();
        /// <summary>
        /// These three format strings are empty until Init reads them from settings, so code that
        /// formats values before Init finishes gets the default ToString output.
        /// </summary>
        string TransactionDateFormat = "";
        string DateFormat = "";
        string NominalFormat = "";
        /// <summary>
        /// Stays true while Init copies document values into the controls and is cleared only at
        /// the end of a successful Init; an early return false leaves it true.
        /// </summary>
        bool InitializingFlag = true;
        bool FormAlreadyActivated = false;
        /// <summary>
        /// True when the caller supplied the business object; Init then skips AddNew, Duplicate and
        /// Get, and it also skips the per-database default accounts.
        /// </summary>
        bool BOReturnFromCustomerIsExternal = false;

        /// <summary>
        /// Holds one more slot than VATTypesItem because Init fills it starting from enum value -1;
        /// index 0 is VATTypeENUM -1, so lookups add 1 to the stored VAT type.
        /// </summary>
        string[] VATTypes = new string[4];
        string[] VATTypesItem = new string[3];
        string[] ItemTypes = new string[3];

        string WarningTextDocumentalConfirm = "", WarningTextReflectChangesInEntries = "", WarningTextGridSelectionChanged = "";
        int RowsCountBeforeUpdate = 0;
        DataTable RowBeforeUpdate;
        DataTable RowAfterUpdate;
        /// <summary>
        /// These two IDs are copied from the constructor arguments and left unchanged by the code
        /// shown here.
        /// </summary>
        int OA_ManagerialEntriesIDForSetCursor = 0;
        int OA_EntriesIDForSetCursor = 0;

        private System.ComponentModel.IContainer components;
        private ToolTip toolTip1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private OUCComboButton oucComboButtonReceiverAddress;
        private TextBox textBoxBuyerName;
        private OUCComboButton oucComboButtonBuyerCode;
        private Label label3;
        private OUCComboButton oucComboButtonReceiverCode;
        private TextBox textBoxReceiverName;
        private Label label12;
        private Label label7;
        private TabPage tabPage2;
        private OUCComboButton oucComboButtonSupplierAddress;
        private OUCComboButton oucComboButtonSupplier;
        private Label label4;
        private Label label1;
        private TabPage tabPage4;
        private GroupBox groupBox2;
        private Label label5;
        private Label label16;
        private Label label8;
        private Label label18;
        private NumericUpDown numericUpDownVATInvoiceID;
        private NumericUpDown numericUpDownWaybillID;
        private TextBox textBoxVATInvoiceNumber;
        private TextBox textBoxWaybillNumber;
        private TabPage tabPage3;
        private Panel panel1;
        private OUCComboButton oucComboButtonPayedVATAccount;
        private Label label11;
        private OUCComboButton oucComboButtonParentAccountForBuyer;
        private Label LabelIncomeAccountForEqualize;
        private Label LabelParentAccountForBuyer;
        private OUCComboButton oucComboButtonIncomeAccountForEqualize;
        private Label label17;
        private OUCComboButton oucComboButtonReturnedGoodLossAccount;
        private Label LabelReturnedGoodLossAccount;
        private Label label6;
        private Label label10;
        private Label LabelPayedVATAccount;
        private Label LabelPayedExciseAccount;
        private Label label9;
        private OUCComboButton oucComboButtonPayedExciseAccount;
        private Button buttonDeleteTransaction;
        private Button buttonUpdateTransaction;
        private Button buttonCreateTransaction;
        private Label label20;
        private Label labelWarning;
        private OUCComboButton oucComboButtonCostCentre;
        private OUCComboButton oucComboButtonComment;
        private Label label15;
        private NumericUpDown textBoxDocumentNumber;
        private Label label13;
        private GroupBox groupBox1;
        private DataTreeGridView dataTreeGridViewItems;
        private TextBox textBoxAmount;
        private Label label14;
        private Button buttonClose;
        private Button buttonOK;
        private Label label2;
        private DateTimePicker dateTimePickerTransactionDate;
        private Label labelRate;
        private OUCNumericTextBox oucNumericTextBoxRate;
        private CheckBox checkBoxIsRateFixed;
        private Label label19;
        private OUCComboButton oucComboButtonCurrency;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAddNewItem;
        private ToolStripButton toolStripButtonUpdateItem;
        private ToolStripButton toolStripButtonDeleteItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonShowItem;
        private Button button2;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonSetAccount;
        private TextBox textBoxBuyerVATType;
        private TextBox textBoxSupplierVATType;
        private Label label21;
        private Label label22;
        private NumericUpDown numericUpDownTaxDocumentID;
        private TextBox textBoxTaxDocumentNumber;
        private Label LabelIncomeAccountForUntaxed;
        private Label LabelIncomeAccountForZeroVAT;
        private OUCComboButton oucComboButtonIncomeAccountForUntaxed;
        private OUCComboButton oucComboButtonIncomeAccountForZeroVAT;
        private Label label24;
        private Label label23;
        private Button buttonRelatedDependindTransactions;
        private OUCDueDate oucDueDate1;
        private Label label27;
        private ComboBox comboBoxStatus;
        private TextBox textBoxTransactionDocumentNumber;

        #region Инициализация формы и БО

        /// <summary>
        /// pUpdateAction and pID choose how Init obtains the document; pReturnFromCustomer, when
        /// not null, is used as the document as it stands.
        /// </summary>
        public FormReturnFromCustomerOperationUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, ReturnFromCustomer pReturnFromCustomer = null, int pOA_ManagerialEntriesIDForSetCursor = 0, int pOA_EntriesIDForSetCursor = 0)
        {
            // The compact-edition flag is read from the database object first, because it decides
            // which connection gets copied below.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            if (isDBCompactEdition == true)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pORIS_Interface;
            OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;
            OA_EntriesIDForSetCursor = pOA_EntriesIDForSetCursor;

            if (pReturnFromCustomer != null)
            {
                BOReturnFromCustomerIsExternal = true;
                MyReturnFromCustomer = pReturnFromCustomer;
            }

            // Controls must exist before Init writes to them, so InitializeComponent runs after
            // the fields are stored and before Init.
            InitializeComponent();

            ShowInTaskbar = false;
            // The form appears in the taskbar only when it has no owner at this point in
            // construction.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            // An exception from Init is written to the database error log with the form's name and
            // is not rethrown, so construction still completes. Init's true or false result is not
            // checked here.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                                this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Handler for the business object's TotalsChangedEvent; it writes only the total. With the
        /// default NominalFormat "#0.00;-#0.00;#", a total of 12.5 shows as "12.50", -3 shows as
        /// "-3.00", and 0 shows as an empty box, because the third section "#" prints no digits for
        /// zero.
        /// </summary>
        private void ChangeAmount(double sum, double VAT, double Excise)
        {
            textBoxAmount.Text = sum.ToString(NominalFormat);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside an N'...' literal in a filter
        /// string; for example O'Brien becomes O''Brien. Null becomes an empty string.
        /// </summary>
        private static string SqlText(string pValue)
        {
            return pValue == null ? "" : pValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns false only when creating, copying or loading the document fails; in that case it
        /// returns before any control is filled and before the wait cursor is reset.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            // A single-currency licence leaves the currency picker disabled, so the document keeps
            // the currency it was loaded or created with.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                oucComboButtonCurrency.Enabled = false;
            }

            // Возможные Значения НДС из енама
            for (int i = 0; i < 4; i++)
            {
                // Shifts the index by one so the array covers enum values -1 to 2; VATTypes[0] is
                // the name of VATTypeENUM -1.
                VATTypes[i] = ((VATTypeENUM)(i - 1)).ToString();
            }
            // Возможные Значения НДС для товара
            for (int i = 0; i < 3; i++)
            {
                VATTypesItem[i] = ((VATTypeItemENUM)(i)).ToString();
            }
            //Возможные значения типов элемента
            for (int i = 0; i < 3; i++)
            {
                ItemTypes[i] = ((ItemTypeENUM)(i)).ToString();
            }

            // Subscribed before the document is created or loaded, so totals changes raised during
            // AddNew, Duplicate or Get already reach ChangeAmount.
            MyReturnFromCustomer.TotalsChangedEvent += new ReturnFromCustomer.TotalsChange(ChangeAmount);

            // Each GetSetting call passes a fallback value, such as "dd.MM.yyyy HH:mm:ss", that is
            // used when the setting is absent.
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyDORVOTRO_Interface, true);
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);


            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;
            NominalFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", MyDORVOTRO_Interface, true);

            if (!BOReturnFromCustomerIsExternal)
            {
                switch (UpdateAction)
                {
                    // Insert with ID 0 creates an empty document; insert with another ID builds a
                    // new document from a copy of document ID.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID == 0)
                        {
                            if (MyReturnFromCustomer.AddNew(ActiveDatabase) == false)
                            {
                                return false;
                            }
                        }
                        else //New document based copy of old document
                        {
                            if (MyReturnFromCustomer.Duplicate(ActiveDatabase, ID, true) == false)
                            {
                                return false;
                            }
                        }
                        break;
                    // Loads existing document ID for editing. An UpdateAction that is neither
                    // insert nor update leaves the business object as it was constructed.
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (MyReturnFromCustomer.Get(ID, ActiveDatabase, true) == false)
                        {
                            return false;
                        }
                        break;
                }
            }
            else UpdateAction = (int)MyReturnFromCustomer.UpdateAction;

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New return from customer operation";
            }
            dateTimePickerTransactionDate.Value = MyReturnFromCustomer.DocumentDate;
            // A document number of 0 is shown as 1.
            textBoxDocumentNumber.Value = MyReturnFromCustomer.DocumentNumber == 0 ? 1 : MyReturnFromCustomer.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyReturnFromCustomer.TransactionDocumentNumber;

            //-----------------------------
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert && ID == 0 && !BOReturnFromCustomerIsExternal)
            {
                string tempSetting = "";

                tempSetting = MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "IncomeAccountForEqualize" + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
                // An empty setting leaves the business object's own default account in place; a
                // setting is written only when it differs from that default.
                if (tempSetting != "" && tempSetting != MyReturnFromCustomer.IncomeAccountForEqualize)
                {
                    MyReturnFromCustomer.IncomeAccountForEqualize = tempSetting;
                }
                tempSetting = MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "IncomeAccountForZeroVAT" + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
                if (tempSetting != "" && tempSetting != MyReturnFromCustomer.IncomeAccountForZeroVAT)
                {
                    MyReturnFromCustomer.IncomeAccountForZeroVAT = tempSetting;
                }
                tempSetting = MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "IncomeAccountForUntaxed" + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
                if (tempSetting != "" && tempSetting != MyReturnFromCustomer.IncomeAccountForUntaxed)
                {
                    MyReturnFromCustomer.IncomeAccountForUntaxed = tempSetting;
                }
                tempSetting = MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "ReturnedGoodLossAccount" + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
                if (tempSetting != "" && tempSetting != MyReturnFromCustomer.ReturnedGoodLossAccount)
                {
                    MyReturnFromCustomer.ReturnedGoodLossAccount = tempSetting;
                }
                tempSetting = MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "PayedVATAccount" + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
                if (tempSetting != "" && tempSetting != MyReturnFromCustomer.PayedVATAccount)
                {
                    MyReturnFromCustomer.PayedVATAccount = tempSetting;
                }
                tempSetting = MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "PayedExciseAccount" + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
                if (tempSetting != "" && tempSetting != MyReturnFromCustomer.PayedExciseAccount)
                {
                    MyReturnFromCustomer.PayedExciseAccount = tempSetting;
                }
                // The supplier fields take the stored setting, or the business object's value when
                // no setting exists, and they go straight into the text boxes, not into the
                // business object.
                oucComboButtonSupplier.textBox1.Text = MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "Supplier" + "/" + ActiveDatabase.DatabaseName, MyReturnFromCustomer.Supplier, MyDORVOTRO_Interface, false);
                oucComboButtonSupplierAddress.textBox1.Text = MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "SupplierAddress" + "/" + ActiveDatabase.DatabaseName, MyReturnFromCustomer.SupplierAddress, MyDORVOTRO_Interface, false);

                // The stored cost centre ID defaults to the object's current ID as text, so when
                // the setting is missing tInt equals the current value and nothing changes.
                int tInt = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "OA_CostCentreID" + "/" + ActiveDatabase.DatabaseName, MyReturnFromCustomer.OA_CostCentreID.ToString(), MyDORVOTRO_Interface, false));
                if (tInt != MyReturnFromCustomer.OA_CostCentreID)
                {
                    MyReturnFromCustomer.OA_CostCentreID = tInt;
                }
                // The currency default is applied only when the new document has no currency yet
                // (ID 0).
                if (MyReturnFromCustomer.OA_CurrenciesID == 0)
                {
                    tInt = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("ReturnFromCustomer", "OA_CurrenciesID" + "/" + ActiveDatabase.DatabaseName, MyReturnFromCustomer.OA_CurrenciesID.ToString(), MyDORVOTRO_Interface, false));
                    if (tInt != MyReturnFromCustomer.OA_CurrenciesID)
                    {
                        MyReturnFromCustomer.OA_CurrenciesID = tInt;
                    }
                }
            }
            else
            {
                // For loaded, copied or external documents, supplier and receiver address come
                // from the document itself; in the default branch above, the receiver address box
                // is not filled.
                oucComboButtonSupplier.textBox1.Text = MyReturnFromCustomer.Supplier;
                oucComboButtonSupplierAddress.textBox1.Text = MyReturnFromCustomer.SupplierAddress;
                oucComboButtonReceiverAddress.textBox1.Text = MyReturnFromCustomer.ReceiverAddress;
            }
            //-----------------------------
            oucDueDate1.CustomDateFormat = DateFormat;
            oucDueDate1.DocumentDate = MyReturnFromCustomer.DocumentDate;
            oucDueDate1.DueDate = MyReturnFromCustomer.DueDate;
            // The due-date box is ticked only when the document has a due date.
            oucDueDate1.checkBox1.Checked = !MyReturnFromCustomer.IsDueDateNULL;

            oucComboButtonCostCentre.textBox1.Text = MyReturnFromCustomer.CostCentreName;
            oucComboButtonCurrency.textBox1.Text = MyReturnFromCustomer.Currency;
            
            checkBoxIsRateFixed.Checked = MyReturnFromCustomer.IsRateFixed;
            oucNumericTextBoxRate.numericTextBox1.Text = MyReturnFromCustomer.Rate.ToString();

            // The stored VAT type is shifted by one to index VATTypes; for example a
            // DebitorCreditorVATType of -1 shows VATTypes[0], and 2 shows VATTypes[3].
            textBoxBuyerVATType.Text = VATTypes[MyReturnFromCustomer.DebitorCreditorVATType + 1];
            textBoxSupplierVATType.Text = VATTypes[MyReturnFromCustomer.OwnerVATType + 1];

            oucComboButtonParentAccountForBuyer.textBox1.Text = MyReturnFromCustomer.ParentAccountForBuyer;
            oucComboButtonIncomeAccountForEqualize.textBox1.Text = MyReturnFromCustomer.IncomeAccountForEqualize;
            oucComboButtonIncomeAccountForZeroVAT.textBox1.Text = MyReturnFromCustomer.IncomeAccountForZeroVAT;
            oucComboButtonIncomeAccountForUntaxed.textBox1.Text = MyReturnFromCustomer.IncomeAccountForUntaxed;
            oucComboButtonReturnedGoodLossAccount.textBox1.Text = MyReturnFromCustomer.ReturnedGoodLossAccount;
            oucComboButtonPayedVATAccount.textBox1.Text = MyReturnFromCustomer.PayedVATAccount;
            oucComboButtonPayedExciseAccount.textBox1.Text = MyReturnFromCustomer.PayedExciseAccount;

            // Fetches all seven configured accounts in one query with an IN filter on the Account
            // column, then looks up each account's Name in the same table for its label.
            DataTable tdt1 = new DataTable();
            MyAccount.ListFillData(ActiveDatabase, ref tdt1, 0,
                "[Account] IN "
               + "(N'" + SqlText(MyReturnFromCustomer.ParentAccountForBuyer)
               + "',N'" + SqlText(MyReturnFromCustomer.IncomeAccountForEqualize)
               + "',N'" + SqlText(MyReturnFromCustomer.IncomeAccountForZeroVAT)
               + "',N'" + SqlText(MyReturnFromCustomer.IncomeAccountForUntaxed)
               + "',N'" + SqlText(MyReturnFromCustomer.ReturnedGoodLossAccount)
               + "',N'" + SqlText(MyReturnFromCustomer.PayedVATAccount)
               + "',N'" + SqlText(MyReturnFromCustomer.PayedExciseAccount) + "')",
                "", 0);
            LabelParentAccountForBuyer.Text = MyDORVOTRO_Tools.GetValueFromDataTable(tdt1, "Name", "Account", MyReturnFromCustomer.ParentAccountForBuyer, 0);
            LabelIncomeAccountForEqualize.Text = MyDORVOTRO_Tools.GetValueFromDataTable(tdt1, "Name", "Account", MyReturnFromCustomer.IncomeAccountForEqualize, 0);
            LabelIncomeAccountForZeroVAT.Text = MyDORVOTRO_Tools.GetValueFromDataTable(tdt1, "Name", "Account", MyReturnFromCustomer.IncomeAccountForZeroVAT, 0);
            LabelIncomeAccountForUntaxed.Text = MyDORVOTRO_Tools.GetValueFromDataTable(tdt1, "Name", "Account", MyReturnFromCustomer.IncomeAccountForUntaxed, 0);
            LabelReturnedGoodLossAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(tdt1, "Name", "Account", MyReturnFromCustomer.ReturnedGoodLossAccount, 0);
            LabelPayedVATAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(tdt1, "Name", "Account", MyReturnFromCustomer.PayedVATAccount, 0);
            LabelPayedExciseAccount.Text = MyDORVOTRO_Tools.GetValueFromDataTable(tdt1, "Name", "Account", MyReturnFromCustomer.PayedExciseAccount, 0);
            // The lookup table is used only to fill the labels and is released straight after.
            tdt1 = null;

            oucComboButtonReceiverCode.textBox1.Text = MyReturnFromCustomer.ReceiverCode;
            oucComboButtonReceiverCode.Tag = MyReturnFromCustomer.ReceiverID.ToString();
            textBoxReceiverName.Text = MyReturnFromCustomer.ReceiverName;

            // Для формы выбора из списка чтобы текст в контроле не сбрасывался после переключения OnSelectionChanged
            oucComboButtonReceiverCode.ForceToChooseFromComboList = true;

            // The buyer combo's text and Tag are cleared before choose-from-list mode is switched
            // on, and the document's buyer code is written afterwards.
            oucComboButtonBuyerCode.textBox1.Text = "";
            oucComboButtonBuyerCode.Tag = "";
            oucComboButtonBuyerCode.ForceToChooseFromComboList = true;
            oucComboButtonBuyerCode.textBox1.Text = MyReturnFromCustomer.BuyerCode;
            textBoxBuyerName.Text = MyReturnFromCustomer.BuyerName;

            
            textBoxAmount.Text = MyReturnFromCustomer.Amount.ToString();
            oucComboButtonComment.textBox1.Text = MyReturnFromCustomer.DocumentComment;

            // Raising each Maximum first lets the stored ID fit in the control; the default
            // maximum of a NumericUpDown is 100.
            numericUpDownWaybillID.Maximum = int.MaxValue;
            numericUpDownWaybillID.Text = MyReturnFromCustomer.RS_Waybill_ID.ToString();
            textBoxWaybillNumber.Text = MyReturnFromCustomer.RS_Waybill_Number.ToString();
            numericUpDownVATInvoiceID.Maximum = int.MaxValue;
            numericUpDownVATInvoiceID.Text = MyReturnFromCustomer.RS_VAT_ID.ToString();
            textBoxVATInvoiceNumber.Text = MyReturnFromCustomer.RS_VAT_Number.ToString();
            numericUpDownTaxDocumentID.Maximum = int.MaxValue;
            numericUpDownTaxDocumentID.Text = MyReturnFromCustomer.RS_TaxDocument_ID.ToString();
            textBoxTaxDocumentNumber.Text = MyReturnFromCustomer.RS_TaxDocument_Number.ToString();

            // In the register currency the rate is fixed at 1: the fixed-rate box is unticked and
            // the rate controls are disabled. In other currencies the rate can be edited only
            // while the fixed-rate box is ticked.
            if (MyReturnFromCustomer.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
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
            // The prime-cost confirmation handler is attached after SetItems has run.
            SetItems();

            MyReturnFromCustomer.BeforeReturnFromCustomerResetPrices += new BeforeReturnFromCustomerResetPricesEventHandler(MyBeforeResetPrimeCost);


            Cursor.Current = Cursors.Default;

            // Focus goes to the date picker once loading is done, so it is the first control the
            // user edits.
            HideEntryObjects();
            dateTimePickerTransactionDate.Focus();

            InitializingFlag = false;

            return true;
        }

        /// <summary>
        /// Lets the user veto a prime-cost reset: the reason chooses the first message line,
        /// answering No sets e.Cancel, and answering Yes leaves the reset to go ahead.
        /// CreateEntries and any reason not listed give an empty first line.
        /// </summary>
        private void MyBeforeResetPrimeCost(object sender, BeforeReturnFromCustomerResetPricesEventArgs e)
        {
            string tString = "";
            switch (e.ResetPrimeCostReason)
            {
                case PrimeCostChangingReasonENUM.CreateEntries:
                    tString = "";
                    break;
                case PrimeCostChangingReasonENUM.DocumentDate:
                    tString = "Document date has been changed!";
                    break;
                case PrimeCostChangingReasonENUM.Currency:
                    tString = "Currrency has been changed!";
                    break;
                case PrimeCostChangingReasonENUM.CostCentre:
                    tString = "Cost centre has been changed!";
                    break;
            }
            // Text inside the <T> tags is passed to ShowMessageBox together with this form's
            // context strings.
            if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                "Attention!",
                "<T>" + tString + "</T>" + "\n" + "<T>All item prime cost will be changed.</T>" + "\n\n" + "<T>change prime costs?</T>",
                "JaldaDor",
                "Return from customer operaction reset prime costs",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        #endregion





        // Если не было отказа от создания проводок - проводки создаются
        private bool ShowCreateEntriesMessage()
        {
            // Returns true when the caller may go on. Documents that are not being inserted need
            // no decision here.
            if (MyReturnFromCustomer.UpdateAction != ActionTypeENUM.ActionType_Insert)
            {
                return true;
            }
            // An insert that already has entries has nothing left to decide.
            if (MyReturnFromCustomer.BOTransaction.EntriesListView.Rows.Count != 0)
            {
                return true;
            }

            // Reads the per-form "do not show" flag; the default "False" means the question dialog
            // is shown.
            bool tSetting = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries", "False", MyDORVOTRO_Interface, true));
            if (tSetting == false)
            {
                FormManagerialEntryQuestion JQForm = new FormManagerialEntryQuestion(this.Name, ActiveDatabase, MyDORVOTRO_Interface, true);
                // OK creates the entries and returns whether that worked. No skips entry creation
                // and continues. Any other result, such as closing the dialog, stops the caller.
                DialogResult tDialogResult = JQForm.ShowDialog();
                if (tDialogResult == DialogResult.OK)
                {                    
                    if (createEntries(false))
                    {
                        return true;
                    }
                    return false;
                }
                else if (tDialogResult == DialogResult.No)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // With the dialog suppressed, the stored "always create" choice decides; when it
                // is true and creating the entries fails, the caller is stopped.
                bool tSetting1 = MyDORVOTRO_Tools.GetBooleanValue
                    (MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true));
                bool tSetting2 = MyDORVOTRO_Tools.GetBooleanValue
                    (MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries. You create the entries yourself when you need it.", "True", MyDORVOTRO_Interface, true));

                if (tSetting1 == true)
                {
                    if (createEntries(false) == false)
                    {
                        return false;
                    }
                }
            }
            // Reached when entries were created, or when the suppressed choice says not to create
            // them.
            return true;
        }







    }
}
