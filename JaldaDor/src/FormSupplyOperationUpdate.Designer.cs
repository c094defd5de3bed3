using System;
using System.Windows.Forms;
using OA_InterfaceOptions;

using VELVETRO;
using OA_InterfaceTools;
using GalmeBex;
using OA_BusinessObject;

namespace JaldaDor 
{
    partial class FormSupplyOperationUpdate 
    {
        public event GetSupplyOperationUpdateIDEventHandler GetSupplyOperationUpdateID;
        protected virtual void OnGetSupplyOperationUpdateID(GetSupplyOperationUpdateIDEventArgs e)
        {
            if (GetSupplyOperationUpdateID != null)
                GetSupplyOperationUpdateID(this, e);
        }

        public int ID = 0;
        public int UpdateAction = 0;
        private System.Resources.ResourceManager LocRM = null;
        private DataBase ActiveDatabase = null;
        private ClassFormDirtyTracker _dirtyTracker;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        SupplyOperation MySupplyOperation = new SupplyOperation();
        Comments MyComments = new Comments();
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        Item MyItem = new Item();
        ItemsBalances MyItemsBalances = new ItemsBalances();
        Account MyAccount = new Account();
        CostCentre MyCostCentre = new CostCentre();
        CostUnit MyCostUnit = new CostUnit();
        Currency MyCurrency = new Currency();
        AccountBalances MyAccountBalances = new AccountBalances();
        JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        Tools MyTools = new Tools();
        SalePriceTypes MySalePriceTypes = new SalePriceTypes();
        Status MyStatus = new Status();
        System.Data.DataTable ListForBrows = new System.Data.DataTable();
        DateTime ServerDate;
        string TransactionDateFormat = "";
        string DateFormat = "";
        string NominalFormat = "";
        bool FormAlreadyActivated = false;
        bool BOSupplyOperationIsExternal = false;
        string[] VATTypes = new string[4];
        string[] VATTypesItem = new string[3];
        string[] ItemTypes = new string[3];
        string WarningTextDocumentalConfirm = "", WarningTextReflectChangesInEntries = "", WarningTextGridSelectionChanged = "";
        int RowsCountBeforeUpdate = 0;
        System.Data.DataTable RowBeforeUpdate;
        System.Data.DataTable RowAfterUpdate;
        int OA_ManagerialEntriesIDForSetCursor = 0;
        int OA_EntriesIDForSetCursor = 0;

        public FormSupplyOperationUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, SupplyOperation pSupplyOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0, int pOA_EntriesIDForSetCursor = 0)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;
            OA_EntriesIDForSetCursor = pOA_EntriesIDForSetCursor;
            if (pSupplyOperation != null)
            {
                BOSupplyOperationIsExternal = true;
                MySupplyOperation = pSupplyOperation;
            }

            InitializeComponent();
            ShowInTaskbar = Owner == null;

            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        private void ChangeAmount(double sum, double VAT, double Excise)
        {
            textBoxAmount.Text = sum.ToString(NominalFormat);
        }

        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
                oucComboButtonCurrency.Enabled = false;
            for (int i = 0; i < 4; i++) VATTypes[i] = ((VATTypeENUM)(i - 1)).ToString();
            for (int i = 0; i < 3; i++) VATTypesItem[i] = ((VATTypeItemENUM)(i)).ToString();
            for (int i = 0; i < 3; i++) ItemTypes[i] = ((ItemTypeENUM)(i)).ToString();
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);

            MySupplyOperation.TotalsChangedEvent += new SupplyOperation.TotalsChange(ChangeAmount);
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyDORVOTRO_Interface, true);
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
            NominalFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", MyDORVOTRO_Interface, true);
            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;

            if (!BOSupplyOperationIsExternal)
            {
                switch (UpdateAction)
                {
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID == 0 ? !MySupplyOperation.AddNew(ActiveDatabase) : !MySupplyOperation.Duplicate(ActiveDatabase, ID, true))
                            return false;
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MySupplyOperation.Get(ID, ActiveDatabase, true))
                            return false;
                        break;
                }
            }
            else UpdateAction = (int)MySupplyOperation.UpdateAction;

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
                this.Text = "New supply operation";
            dateTimePickerTransactionDate.Value = MySupplyOperation.DocumentDate;
            textBoxDocumentNumber.Maximum = int.MaxValue;
            textBoxDocumentNumber.Value = MySupplyOperation.DocumentNumber == 0 ? 1 : MySupplyOperation.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MySupplyOperation.TransactionDocumentNumber;
            oucComboButtonSupplier.textBox1.Text = MySupplyOperation.Supplier;
            oucComboButtonSupplierAddress.textBox1.Text = MySupplyOperation.SupplierAddress;
            oucComboButtonReceiverAddress.textBox1.Text = MySupplyOperation.ReceiverAddress;
            oucDueDate1.CustomDateFormat = DateFormat;
            oucDueDate1.DocumentDate = MySupplyOperation.DocumentDate;
            oucDueDate1.DueDate = MySupplyOperation.DueDate;
            oucDueDate1.checkBox1.Checked = !MySupplyOperation.IsDueDateNULL;
            oucComboButtonCostCentre.textBox1.Text = MySupplyOperation.CostCentreName;
            oucComboButtonCurrency.textBox1.Text = MySupplyOperation.Currency;
            checkBoxIsRateFixed.Checked = MySupplyOperation.IsRateFixed;
            oucNumericTextBoxRate.numericTextBox1.Text = MySupplyOperation.Rate.ToString();
            textBoxBuyerVatType.Text = VATTypes[MySupplyOperation.DebitorCreditorVATType + 1];
            textBoxSupplierVATType.Text = VATTypes[MySupplyOperation.OwnerVATType + 1];
            oucComboButtonParentAccountForBuyer.textBox1.Text = MySupplyOperation.ParentForBuyerAccount;
            oucComboButtonPayableVATAccount.textBox1.Text = MySupplyOperation.PayableVATAccount;
            oucComboButtonPayableExciseAccount.textBox1.Text = MySupplyOperation.PayableExciseAccount;
            oucComboButtonIncomesAccountForSupply.textBox1.Text = MySupplyOperation.IncomesAccountForSupply;
            oucComboButtonIncomesAccountForZeroVAT.textBox1.Text = MySupplyOperation.IncomesAccountForZeroVAT;
            oucComboButtonIncomesAccountForUntaxed.textBox1.Text = MySupplyOperation.IncomesAccountForUntaxed;
            oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MySupplyOperation.ExpenseForWriteOffAccount;
            oucComboButtonExpenseAccountForFreeSupply.textBox1.Text = MySupplyOperation.ExpenseAccountForFreeSupply;
            oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MySupplyOperation.ExpenseAccountForFixedAssetWriteOff;
            oucComboButtonReceiverCode.textBox1.Text = MySupplyOperation.ReceiverCode;
            oucComboButtonReceiverCode.Tag = MySupplyOperation.ReceiverID.ToString();
            textBoxReceiverName.Text = MySupplyOperation.ReceiverName;
            oucComboButtonReceiverCode.ForceToChooseFromComboList = true;
            oucComboButtonBuyerCode.ForceToChooseFromComboList = true;
            oucComboButtonBuyerCode.textBox1.Text = MySupplyOperation.BuyerCode;
            oucComboButtonBuyerCode.Tag = MySupplyOperation.BuyerID.ToString();
            textBoxBuyerName.Text = MySupplyOperation.BuyerName;
            textBoxAmount.Text = MySupplyOperation.Amount.ToString(NominalFormat);
            oucComboButtonComment.textBox1.Text = MySupplyOperation.DocumentComment;
            numericUpDownWaybillID.Maximum = int.MaxValue;
            numericUpDownWaybillID.Text = MySupplyOperation.RS_Waybill_ID.ToString();
            textBoxWaybillNumber.Text = MySupplyOperation.RS_Waybill_Number.ToString();
            numericUpDownVATInvoiceID.Maximum = int.MaxValue;
            numericUpDownVATInvoiceID.Text = MySupplyOperation.RS_VAT_ID.ToString();
            textBoxVATInvoiceNumber.Text = MySupplyOperation.RS_VAT_Number.ToString();
            numericUpDownTaxDocumentID.Maximum = int.MaxValue;
            numericUpDownTaxDocumentID.Text = MySupplyOperation.RS_TaxDocument_ID.ToString();
            textBoxTaxDocumentNumber.Text = MySupplyOperation.RS_TaxDocument_Number.ToString();
            if (MySupplyOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                checkBoxIsRateFixed.Checked = false;
                oucNumericTextBoxRate.numericTextBox1.Text = "1";
                checkBoxIsRateFixed.Enabled = false;
            }
            labelRate.Enabled = oucNumericTextBoxRate.Enabled = checkBoxIsRateFixed.Enabled && checkBoxIsRateFixed.Checked;
            SetItems();
            Cursor.Current = Cursors.Default;
            return true;
        }

        private bool ShowCreateEntriesMessage()
        {
            if (UpdateAction != (int)ActionTypeENUM.ActionType_Update) return true;
            if (MySupplyOperation.BOTransaction.EntriesListView.Rows.Count != 0) return true;
            if (!MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries", "False", MyDORVOTRO_Interface, true)))
            {
                DialogResult DResult = new FormManagerialEntryQuestion(this.Name, ActiveDatabase, MyDORVOTRO_Interface, true).ShowDialog();
                if (DResult == DialogResult.OK) return createEntries(false);
                return DResult == DialogResult.No;
            }
            if (MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true)))
                return createEntries(false);
            return true;
        }

        private VELVETRO.OUCComboButton oucComboButtonSupplier;
        private VELVETRO.OUCComboButton oucComboButtonSupplierAddress;
        private VELVETRO.OUCComboButton oucComboButtonBuyerCode;
        private VELVETRO.OUCComboButton oucComboButtonReceiverCode;
        private VELVETRO.OUCComboButton oucComboButtonReceiverAddress;
        private VELVETRO.OUCComboButton oucComboButtonCostCentre;
        private VELVETRO.OUCComboButton oucComboButtonCurrency;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private VELVETRO.OUCComboButton oucComboButtonParentAccountForBuyer;
        private VELVETRO.OUCComboButton oucComboButtonPayableVATAccount;
        private VELVETRO.OUCComboButton oucComboButtonPayableExciseAccount;
        private VELVETRO.OUCComboButton oucComboButtonIncomesAccountForSupply;
        private VELVETRO.OUCComboButton oucComboButtonIncomesAccountForZeroVAT;
        private VELVETRO.OUCComboButton oucComboButtonIncomesAccountForUntaxed;
        private VELVETRO.OUCComboButton oucComboButtonExpenseAccountForitemWriteOff;
        private VELVETRO.OUCComboButton oucComboButtonExpenseAccountForFreeSupply;
        private VELVETRO.OUCComboButton oucComboButtonExpenseAccountForFixedAssetWriteOff;
        private System.Windows.Forms.TextBox textBoxBuyerName;
        private System.Windows.Forms.TextBox textBoxBuyerVatType;
        private System.Windows.Forms.TextBox textBoxReceiverName;
        private System.Windows.Forms.TextBox textBoxSupplierVATType;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.TextBox textBoxAmount;
        private System.Windows.Forms.TextBox textBoxWaybillNumber;
        private System.Windows.Forms.TextBox textBoxVATInvoiceNumber;
        private System.Windows.Forms.TextBox textBoxTaxDocumentNumber;
        private System.Windows.Forms.Label LabelParentAccountForBuyer;
        private System.Windows.Forms.Label LabelPayableVATAccount;
        private System.Windows.Forms.Label LabelPayableExciseAccount;
        private System.Windows.Forms.Label LabelIncomesAccountForSupply;
        private System.Windows.Forms.Label LabelIncomesAccountForZeroVAT;
        private System.Windows.Forms.Label LabelIncomesAccountForUntaxed;
        private System.Windows.Forms.Label LabelExpenseAccountForitemWriteOff;
        private System.Windows.Forms.Label LabelExpenseAccountForFreeSupply;
        private System.Windows.Forms.Label LabelExpenseAccountForiFixedAssetWriteOff;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.NumericUpDown textBoxDocumentNumber;
        private System.Windows.Forms.NumericUpDown numericUpDownWaybillID;
        private System.Windows.Forms.NumericUpDown numericUpDownVATInvoiceID;
        private System.Windows.Forms.NumericUpDown numericUpDownTaxDocumentID;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransactionDate;
        private System.Windows.Forms.ComboBox comboBoxSalePriceType;
        private System.Windows.Forms.ComboBox comboBoxStatus;
        private System.Windows.Forms.CheckBox checkBoxIsRateFixed;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxRate;
        private VELVETRO.OUCDueDate oucDueDate1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonCreateTransaction;
        private System.Windows.Forms.Button buttonUpdateTransaction;
        private System.Windows.Forms.Button buttonDeleteTransaction;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button buttonRelatedDependindTransactions;
        private VELVETRO.DataTreeGridView dataTreeGridViewItems;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonSetAccount;
        private System.Windows.Forms.ToolStripButton toolStripButtonSetStock;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            System.Windows.Forms.TabPage tabPageDocument = new System.Windows.Forms.TabPage("Document");
            System.Windows.Forms.TabPage tabPageItems = new System.Windows.Forms.TabPage("Items");
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.oucComboButtonSupplier = new VELVETRO.OUCComboButton();
            this.oucComboButtonSupplierAddress = new VELVETRO.OUCComboButton();
            this.oucComboButtonBuyerCode = new VELVETRO.OUCComboButton();
            this.oucComboButtonReceiverCode = new VELVETRO.OUCComboButton();
            this.oucComboButtonReceiverAddress = new VELVETRO.OUCComboButton();
            this.oucComboButtonCostCentre = new VELVETRO.OUCComboButton();
            this.oucComboButtonCurrency = new VELVETRO.OUCComboButton();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.oucComboButtonParentAccountForBuyer = new VELVETRO.OUCComboButton();
            this.oucComboButtonPayableVATAccount = new VELVETRO.OUCComboButton();
            this.oucComboButtonPayableExciseAccount = new VELVETRO.OUCComboButton();
            this.oucComboButtonIncomesAccountForSupply = new VELVETRO.OUCComboButton();
            this.oucComboButtonIncomesAccountForZeroVAT = new VELVETRO.OUCComboButton();
            this.oucComboButtonIncomesAccountForUntaxed = new VELVETRO.OUCComboButton();
            this.oucComboButtonExpenseAccountForitemWriteOff = new VELVETRO.OUCComboButton();
            this.oucComboButtonExpenseAccountForFreeSupply = new VELVETRO.OUCComboButton();
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff = new VELVETRO.OUCComboButton();
            this.textBoxBuyerName = new System.Windows.Forms.TextBox();
            this.textBoxBuyerVatType = new System.Windows.Forms.TextBox();
            this.textBoxReceiverName = new System.Windows.Forms.TextBox();
            this.textBoxSupplierVATType = new System.Windows.Forms.TextBox();
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.textBoxAmount = new System.Windows.Forms.TextBox();
            this.textBoxWaybillNumber = new System.Windows.Forms.TextBox();
            this.textBoxVATInvoiceNumber = new System.Windows.Forms.TextBox();
            this.textBoxTaxDocumentNumber = new System.Windows.Forms.TextBox();
            this.LabelParentAccountForBuyer = new System.Windows.Forms.Label();
            this.LabelPayableVATAccount = new System.Windows.Forms.Label();
            this.LabelPayableExciseAccount = new System.Windows.Forms.Label();
            this.LabelIncomesAccountForSupply = new System.Windows.Forms.Label();
            this.LabelIncomesAccountForZeroVAT = new System.Windows.Forms.Label();
            this.LabelIncomesAccountForUntaxed = new System.Windows.Forms.Label();
            this.LabelExpenseAccountForitemWriteOff = new System.Windows.Forms.Label();
            this.LabelExpenseAccountForFreeSupply = new System.Windows.Forms.Label();
            this.LabelExpenseAccountForiFixedAssetWriteOff = new System.Windows.Forms.Label();
            this.labelRate = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.textBoxDocumentNumber = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownWaybillID = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownVATInvoiceID = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTaxDocumentID = new System.Windows.Forms.NumericUpDown();
            this.dateTimePickerTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.comboBoxSalePriceType = new System.Windows.Forms.ComboBox();
            this.comboBoxStatus = new System.Windows.Forms.ComboBox();
            this.checkBoxIsRateFixed = new System.Windows.Forms.CheckBox();
            this.oucNumericTextBoxRate = new VELVETRO.OUCNumericTextBox();
            this.oucDueDate1 = new VELVETRO.OUCDueDate();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonCreateTransaction = new System.Windows.Forms.Button();
            this.buttonUpdateTransaction = new System.Windows.Forms.Button();
            this.buttonDeleteTransaction = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.buttonRelatedDependindTransactions = new System.Windows.Forms.Button();
            this.dataTreeGridViewItems = new VELVETRO.DataTreeGridView();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonShowItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSetAccount = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSetStock = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            this.oucComboButtonSupplier.Name = "oucComboButtonSupplier";
            this.oucComboButtonSupplier.Location = new System.Drawing.Point(10, 10);
            this.oucComboButtonSupplier.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonSupplier);
            this.oucComboButtonSupplierAddress.Name = "oucComboButtonSupplierAddress";
            this.oucComboButtonSupplierAddress.Location = new System.Drawing.Point(10, 36);
            this.oucComboButtonSupplierAddress.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonSupplierAddress);
            this.oucComboButtonBuyerCode.Name = "oucComboButtonBuyerCode";
            this.oucComboButtonBuyerCode.Location = new System.Drawing.Point(10, 62);
            this.oucComboButtonBuyerCode.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonBuyerCode);
            this.oucComboButtonReceiverCode.Name = "oucComboButtonReceiverCode";
            this.oucComboButtonReceiverCode.Location = new System.Drawing.Point(10, 88);
            this.oucComboButtonReceiverCode.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonReceiverCode);
            this.oucComboButtonReceiverAddress.Name = "oucComboButtonReceiverAddress";
            this.oucComboButtonReceiverAddress.Location = new System.Drawing.Point(10, 114);
            this.oucComboButtonReceiverAddress.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonReceiverAddress);
            this.oucComboButtonCostCentre.Name = "oucComboButtonCostCentre";
            this.oucComboButtonCostCentre.Location = new System.Drawing.Point(10, 140);
            this.oucComboButtonCostCentre.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonCostCentre);
            this.oucComboButtonCurrency.Name = "oucComboButtonCurrency";
            this.oucComboButtonCurrency.Location = new System.Drawing.Point(10, 166);
            this.oucComboButtonCurrency.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonCurrency);
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Location = new System.Drawing.Point(10, 192);
            this.oucComboButtonComment.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonComment);
            this.oucComboButtonParentAccountForBuyer.Name = "oucComboButtonParentAccountForBuyer";
            this.oucComboButtonParentAccountForBuyer.Location = new System.Drawing.Point(10, 218);
            this.oucComboButtonParentAccountForBuyer.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonParentAccountForBuyer);
            this.oucComboButtonPayableVATAccount.Name = "oucComboButtonPayableVATAccount";
            this.oucComboButtonPayableVATAccount.Location = new System.Drawing.Point(10, 244);
            this.oucComboButtonPayableVATAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonPayableVATAccount);
            this.oucComboButtonPayableExciseAccount.Name = "oucComboButtonPayableExciseAccount";
            this.oucComboButtonPayableExciseAccount.Location = new System.Drawing.Point(10, 270);
            this.oucComboButtonPayableExciseAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonPayableExciseAccount);
            this.oucComboButtonIncomesAccountForSupply.Name = "oucComboButtonIncomesAccountForSupply";
            this.oucComboButtonIncomesAccountForSupply.Location = new System.Drawing.Point(10, 296);
            this.oucComboButtonIncomesAccountForSupply.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonIncomesAccountForSupply);
            this.oucComboButtonIncomesAccountForZeroVAT.Name = "oucComboButtonIncomesAccountForZeroVAT";
            this.oucComboButtonIncomesAccountForZeroVAT.Location = new System.Drawing.Point(10, 322);
            this.oucComboButtonIncomesAccountForZeroVAT.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonIncomesAccountForZeroVAT);
            this.oucComboButtonIncomesAccountForUntaxed.Name = "oucComboButtonIncomesAccountForUntaxed";
            this.oucComboButtonIncomesAccountForUntaxed.Location = new System.Drawing.Point(10, 348);
            this.oucComboButtonIncomesAccountForUntaxed.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonIncomesAccountForUntaxed);
            this.oucComboButtonExpenseAccountForitemWriteOff.Name = "oucComboButtonExpenseAccountForitemWriteOff";
            this.oucComboButtonExpenseAccountForitemWriteOff.Location = new System.Drawing.Point(10, 374);
            this.oucComboButtonExpenseAccountForitemWriteOff.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonExpenseAccountForitemWriteOff);
            this.oucComboButtonExpenseAccountForFreeSupply.Name = "oucComboButtonExpenseAccountForFreeSupply";
            this.oucComboButtonExpenseAccountForFreeSupply.Location = new System.Drawing.Point(10, 400);
            this.oucComboButtonExpenseAccountForFreeSupply.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonExpenseAccountForFreeSupply);
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Name = "oucComboButtonExpenseAccountForFixedAssetWriteOff";
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Location = new System.Drawing.Point(10, 426);
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonExpenseAccountForFixedAssetWriteOff);
            this.textBoxBuyerName.Name = "textBoxBuyerName";
            this.textBoxBuyerName.Location = new System.Drawing.Point(10, 452);
            this.textBoxBuyerName.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxBuyerName);
            this.textBoxBuyerVatType.Name = "textBoxBuyerVatType";
            this.textBoxBuyerVatType.Location = new System.Drawing.Point(10, 478);
            this.textBoxBuyerVatType.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxBuyerVatType);
            this.textBoxReceiverName.Name = "textBoxReceiverName";
            this.textBoxReceiverName.Location = new System.Drawing.Point(10, 504);
            this.textBoxReceiverName.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxReceiverName);
            this.textBoxSupplierVATType.Name = "textBoxSupplierVATType";
            this.textBoxSupplierVATType.Location = new System.Drawing.Point(10, 530);
            this.textBoxSupplierVATType.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxSupplierVATType);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Location = new System.Drawing.Point(10, 556);
            this.textBoxTransactionDocumentNumber.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Location = new System.Drawing.Point(10, 582);
            this.textBoxAmount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxAmount);
            this.textBoxWaybillNumber.Name = "textBoxWaybillNumber";
            this.textBoxWaybillNumber.Location = new System.Drawing.Point(10, 608);
            this.textBoxWaybillNumber.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxWaybillNumber);
            this.textBoxVATInvoiceNumber.Name = "textBoxVATInvoiceNumber";
            this.textBoxVATInvoiceNumber.Location = new System.Drawing.Point(10, 634);
            this.textBoxVATInvoiceNumber.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxVATInvoiceNumber);
            this.textBoxTaxDocumentNumber.Name = "textBoxTaxDocumentNumber";
            this.textBoxTaxDocumentNumber.Location = new System.Drawing.Point(10, 660);
            this.textBoxTaxDocumentNumber.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxTaxDocumentNumber);
            this.LabelParentAccountForBuyer.Name = "LabelParentAccountForBuyer";
            this.LabelParentAccountForBuyer.Location = new System.Drawing.Point(10, 686);
            this.LabelParentAccountForBuyer.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelParentAccountForBuyer);
            this.LabelPayableVATAccount.Name = "LabelPayableVATAccount";
            this.LabelPayableVATAccount.Location = new System.Drawing.Point(10, 712);
            this.LabelPayableVATAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelPayableVATAccount);
            this.LabelPayableExciseAccount.Name = "LabelPayableExciseAccount";
            this.LabelPayableExciseAccount.Location = new System.Drawing.Point(10, 738);
            this.LabelPayableExciseAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelPayableExciseAccount);
            this.LabelIncomesAccountForSupply.Name = "LabelIncomesAccountForSupply";
            this.LabelIncomesAccountForSupply.Location = new System.Drawing.Point(10, 764);
            this.LabelIncomesAccountForSupply.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelIncomesAccountForSupply);
            this.LabelIncomesAccountForZeroVAT.Name = "LabelIncomesAccountForZeroVAT";
            this.LabelIncomesAccountForZeroVAT.Location = new System.Drawing.Point(10, 790);
            this.LabelIncomesAccountForZeroVAT.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelIncomesAccountForZeroVAT);
            this.LabelIncomesAccountForUntaxed.Name = "LabelIncomesAccountForUntaxed";
            this.LabelIncomesAccountForUntaxed.Location = new System.Drawing.Point(10, 816);
            this.LabelIncomesAccountForUntaxed.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelIncomesAccountForUntaxed);
            this.LabelExpenseAccountForitemWriteOff.Name = "LabelExpenseAccountForitemWriteOff";
            this.LabelExpenseAccountForitemWriteOff.Location = new System.Drawing.Point(10, 842);
            this.LabelExpenseAccountForitemWriteOff.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelExpenseAccountForitemWriteOff);
            this.LabelExpenseAccountForFreeSupply.Name = "LabelExpenseAccountForFreeSupply";
            this.LabelExpenseAccountForFreeSupply.Location = new System.Drawing.Point(10, 868);
            this.LabelExpenseAccountForFreeSupply.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelExpenseAccountForFreeSupply);
            this.LabelExpenseAccountForiFixedAssetWriteOff.Name = "LabelExpenseAccountForiFixedAssetWriteOff";
            this.LabelExpenseAccountForiFixedAssetWriteOff.Location = new System.Drawing.Point(10, 894);
            this.LabelExpenseAccountForiFixedAssetWriteOff.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelExpenseAccountForiFixedAssetWriteOff);
            this.labelRate.Name = "labelRate";
            this.labelRate.Location = new System.Drawing.Point(10, 920);
            this.labelRate.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.labelRate);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Location = new System.Drawing.Point(10, 946);
            this.labelWarning.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.labelWarning);
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Location = new System.Drawing.Point(10, 972);
            this.textBoxDocumentNumber.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxDocumentNumber);
            this.numericUpDownWaybillID.Name = "numericUpDownWaybillID";
            this.numericUpDownWaybillID.Location = new System.Drawing.Point(10, 998);
            this.numericUpDownWaybillID.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.numericUpDownWaybillID);
            this.numericUpDownVATInvoiceID.Name = "numericUpDownVATInvoiceID";
            this.numericUpDownVATInvoiceID.Location = new System.Drawing.Point(10, 1024);
            this.numericUpDownVATInvoiceID.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.numericUpDownVATInvoiceID);
            this.numericUpDownTaxDocumentID.Name = "numericUpDownTaxDocumentID";
            this.numericUpDownTaxDocumentID.Location = new System.Drawing.Point(10, 1050);
            this.numericUpDownTaxDocumentID.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.numericUpDownTaxDocumentID);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Location = new System.Drawing.Point(10, 1076);
            this.dateTimePickerTransactionDate.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.dateTimePickerTransactionDate);
            this.comboBoxSalePriceType.Name = "comboBoxSalePriceType";
            this.comboBoxSalePriceType.Location = new System.Drawing.Point(10, 1102);
            this.comboBoxSalePriceType.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.comboBoxSalePriceType);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Location = new System.Drawing.Point(10, 1128);
            this.comboBoxStatus.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.comboBoxStatus);
            this.checkBoxIsRateFixed.Name = "checkBoxIsRateFixed";
            this.checkBoxIsRateFixed.Location = new System.Drawing.Point(10, 1154);
            this.checkBoxIsRateFixed.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.checkBoxIsRateFixed);
            this.oucNumericTextBoxRate.Name = "oucNumericTextBoxRate";
            this.oucNumericTextBoxRate.Location = new System.Drawing.Point(10, 1180);
            this.oucNumericTextBoxRate.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucNumericTextBoxRate);
            this.oucDueDate1.Name = "oucDueDate1";
            this.oucDueDate1.Location = new System.Drawing.Point(10, 1206);
            this.oucDueDate1.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucDueDate1);
            tabPageDocument.AutoScroll = true;
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Text = "toolStripButtonAddNewItem";
            this.toolStrip1.Items.Add(this.toolStripButtonAddNewItem);
            this.toolStripButtonUpdateItem.Name = "toolStripButtonUpdateItem";
            this.toolStripButtonUpdateItem.Text = "toolStripButtonUpdateItem";
            this.toolStrip1.Items.Add(this.toolStripButtonUpdateItem);
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Text = "toolStripButtonDeleteItem";
            this.toolStrip1.Items.Add(this.toolStripButtonDeleteItem);
            this.toolStripButtonShowItem.Name = "toolStripButtonShowItem";
            this.toolStripButtonShowItem.Text = "toolStripButtonShowItem";
            this.toolStrip1.Items.Add(this.toolStripButtonShowItem);
            this.toolStripButtonSetAccount.Name = "toolStripButtonSetAccount";
            this.toolStripButtonSetAccount.Text = "toolStripButtonSetAccount";
            this.toolStrip1.Items.Add(this.toolStripButtonSetAccount);
            this.toolStripButtonSetStock.Name = "toolStripButtonSetStock";
            this.toolStripButtonSetStock.Text = "toolStripButtonSetStock";
            this.toolStrip1.Items.Add(this.toolStripButtonSetStock);
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStrip1.Items.Add(this.toolStripButton1);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStrip1.Items.Add(this.toolStripButton2);
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Text = "toolStripButton3";
            this.toolStrip1.Items.Add(this.toolStripButton3);
            this.dataTreeGridViewItems.Name = "dataTreeGridViewItems";
            this.dataTreeGridViewItems.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPageItems.Controls.Add(this.dataTreeGridViewItems);
            tabPageItems.Controls.Add(this.toolStrip1);
            this.tabControl1.Controls.Add(tabPageDocument);
            this.tabControl1.Controls.Add(tabPageItems);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Location = new System.Drawing.Point(10, 8);
            this.buttonOK.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.buttonOK);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Text = "Close";
            this.buttonClose.Location = new System.Drawing.Point(106, 8);
            this.buttonClose.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.buttonClose);
            this.buttonCreateTransaction.Name = "buttonCreateTransaction";
            this.buttonCreateTransaction.Text = "CreateTransaction";
            this.buttonCreateTransaction.Location = new System.Drawing.Point(202, 8);
            this.buttonCreateTransaction.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.buttonCreateTransaction);
            this.buttonUpdateTransaction.Name = "buttonUpdateTransaction";
            this.buttonUpdateTransaction.Text = "UpdateTransaction";
            this.buttonUpdateTransaction.Location = new System.Drawing.Point(298, 8);
            this.buttonUpdateTransaction.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.buttonUpdateTransaction);
            this.buttonDeleteTransaction.Name = "buttonDeleteTransaction";
            this.buttonDeleteTransaction.Text = "DeleteTransaction";
            this.buttonDeleteTransaction.Location = new System.Drawing.Point(394, 8);
            this.buttonDeleteTransaction.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.buttonDeleteTransaction);
            this.button2.Name = "button2";
            this.button2.Text = "2";
            this.button2.Location = new System.Drawing.Point(490, 8);
            this.button2.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.button2);
            this.buttonRelatedDependindTransactions.Name = "buttonRelatedDependindTransactions";
            this.buttonRelatedDependindTransactions.Text = "RelatedDependindTransactions";
            this.buttonRelatedDependindTransactions.Location = new System.Drawing.Point(586, 8);
            this.buttonRelatedDependindTransactions.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.buttonRelatedDependindTransactions);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Height = 40;
            this.panel1.Name = "panel1";
            this.oucComboButtonExpenseAccountForitemWriteOff.OUCComboButtonChanged += this.oucComboButtonExpenseAccountForitemWriteOff_OUCComboButtonChanged;
            this.oucComboButtonPayableVATAccount.OUCComboButtonChanged += this.oucComboButtonPayableVATAccount_OUCComboButtonChanged;
            this.oucComboButtonPayableExciseAccount.OUCComboButtonChanged += this.oucComboButtonPayableExciseAccount_OUCComboButtonChanged;
            this.oucComboButtonIncomesAccountForSupply.OUCComboButtonChanged += this.oucComboButtonIncomesAccountForSupply_OUCComboButtonChanged;
            this.oucComboButtonIncomesAccountForZeroVAT.OUCComboButtonChanged += this.oucComboButtonIncomesAccountForZeroVAT_OUCComboButtonChanged;
            this.oucComboButtonIncomesAccountForUntaxed.OUCComboButtonChanged += this.oucComboButtonIncomesAccountForUntaxed_OUCComboButtonChanged;
            this.oucComboButtonExpenseAccountForFreeSupply.OUCComboButtonChanged += this.oucComboButtonExpenseAccountForFreeSupply_OUCComboButtonChanged;
            this.dataTreeGridViewItems.ComboButtonListNeeded += this.dataTreeGridViewItems_ComboButtonListNeeded;
            this.dataTreeGridViewItems.BeforeStartUpdate += this.dataTreeGridViewItems_BeforeStartUpdate;
            this.dataTreeGridViewItems.AfterUpdate += this.dataTreeGridViewItems_AfterUpdate;
            this.dataTreeGridViewItems.AfterInsert += this.dataTreeGridViewItems_AfterInsert;
            this.oucComboButtonComment.OUCComboButtonChanged += this.oucComboButtonComment_OUCComboButtonChanged;
            this.toolStripButton3.Click += this.toolStripButton3_Click;
            this.dateTimePickerTransactionDate.Leave += this.dateTimePickerTransactionDate_Leave;
            this.comboBoxStatus.SelectedIndexChanged += this.comboBoxStatus_SelectedIndexChanged;
            this.FormClosed += this.FormSupplyOperationUpdate_FormClosed;
            this.textBoxTransactionDocumentNumber.TextChanged += this.textBoxTransactionDocumentNumber_TextChanged;
            this.toolStripButtonSetStock.Click += this.toolStripButtonSetStock_Click;
            this.buttonCreateTransaction.Click += this.buttonCreateTransaction_Click;
            this.buttonUpdateTransaction.Click += this.buttonUpdateTransaction_Click;
            this.buttonDeleteTransaction.Click += this.buttonDeleteTransaction_Click;
            this.dataTreeGridViewItems.BeforeUpdate += this.dataTreeGridViewItems_BeforeUpdate;
            this.oucComboButtonSupplierAddress.OUCComboButtonChanged += this.oucComboButtonSupplierAddress_OUCComboButtonChanged;
            this.oucComboButtonReceiverAddress.OUCComboButtonChanged += this.oucComboButtonReceiverAddress_OUCComboButtonChanged;
            this.dateTimePickerTransactionDate.ValueChanged += this.dateTimePickerTransactionDate_ValueChanged;
            this.textBoxDocumentNumber.ValueChanged += this.textBoxDocumentNumber_ValueChanged;
            this.dataTreeGridViewItems.CellFormatting += this.dataTreeGridViewItems_CellFormatting;
            this.dataTreeGridViewItems.ComboButtonButtonClick += this.dataTreeGridViewItems_ComboButtonButtonClick;
            this.oucComboButtonBuyerCode.OUCComboButtonChanged += this.oucComboButtonBuyerCode_OUCComboButtonChanged;
            this.oucComboButtonCostCentre.OUCComboButtonChanged += this.oucComboButtonCostCentre_OUCComboButtonChanged;
            this.oucComboButtonParentAccountForBuyer.OUCComboButtonChanged += this.oucComboButtonParentAccountForBuyer_OUCComboButtonChanged;
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.OUCComboButtonChanged += this.oucComboButtonExpenseAccountForFixedAssetWriteOff_OUCComboButtonChanged;
            this.textBoxDocumentNumber.KeyPress += this.textBoxDocumentNumber_KeyPress;
            this.dataTreeGridViewItems.BeforeStartDelete += this.dataTreeGridViewItems_BeforeStartDelete;
            this.dataTreeGridViewItems.BeforeDelete += this.dataTreeGridViewItems_BeforeDelete;
            this.dataTreeGridViewItems.AfterEndDelete += this.dataTreeGridViewItems_AfterEndDelete;
            this.dataTreeGridViewItems.SelectionChanged += this.dataTreeGridViewItems_SelectionChanged;
            this.button2.Click += this.button2_Click;
            this.toolStripButton1.Click += this.toolStripButton1_Click;
            this.toolStripButtonSetAccount.Click += this.toolStripButtonSetAccount_Click;
            this.toolStripButtonShowItem.Click += this.toolStripButtonShowItem_Click;
            this.dataTreeGridViewItems.AfterDelete += this.dataTreeGridViewItems_AfterDelete;
            this.oucComboButtonCurrency.OUCComboButtonChanged += this.oucComboButtonCurrency_OUCComboButtonChanged;
            this.checkBoxIsRateFixed.CheckedChanged += this.checkBoxIsRateFixed_CheckedChanged;
            this.oucNumericTextBoxRate.OUCNumericTextBoxChanged += this.oucNumericTextBoxRate_OUCNumericTextBoxChanged;
            this.toolStripButton2.Click += this.toolStripButton2_Click;
            this.dataTreeGridViewItems.ComboBoxButtonClick += this.dataTreeGridViewItems_ComboBoxButtonClick;
            this.buttonRelatedDependindTransactions.Click += this.buttonRelatedDependindTransactions_Click;
            this.comboBoxSalePriceType.SelectedIndexChanged += this.comboBoxSalePriceType_SelectedIndexChanged;
            this.buttonOK.Click += this.buttonOK_Click;
            this.buttonClose.Click += this.buttonClose_Click;
            this.Load += this.FormSupplyOperationUpdate_Load;
            this.FormClosing += this.FormSupplyOperationUpdate_FormClosing;
            this.KeyDown += this.FormSupplyOperationUpdate_KeyDown;
            this.oucComboButtonSupplier.OUCComboButtonChanged += this.oucComboButtonSupplier_OUCComboButtonChanged;
            this.oucComboButtonReceiverCode.OUCComboButtonChanged += this.oucComboButtonReceiverCode_OUCComboButtonChanged;
            this.toolStripButtonAddNewItem.Click += this.toolStripButtonAddNewItem_Click;
            this.toolStripButtonUpdateItem.Click += this.toolStripButtonUpdateItem_Click;
            this.toolStripButtonDeleteItem.Click += this.toolStripButtonDeleteItem_Click;
            this.panel1.Paint += this.panel1_Paint;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FormSupplyOperationUpdate";
            this.Text = "FormSupplyOperationUpdate";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            DPCCstruct DC;
            Int32[] ItemsIDList;
            String ItemsID;
            FormSalePrices FSP;
            Int32 i;

            ItemsIDList = dataTreeGridViewItems.GetSelectedRowIndexes();
            ItemsID = "";
            for (i = 0; i < ItemsIDList.Length; i++)
            {
                ItemsID += (ItemsID == "" ? "" : ",")
                           + dataTreeGridViewItems.SourceDataTable.Rows[ItemsIDList[i]]["OA_ItemsID"].ToString();
            }

            DC = new DPCCstruct();
            DC.Date = dateTimePickerTransactionDate.Value;
            DC.CostCentreIDs = MySupplyOperation.OA_CostCentreID.ToString();
            FSP = new FormSalePrices(OA_InterfaceOptions.OAFormShowModeENUM.Show,
                                     ActiveDatabase,
                                     MyDORVOTRO_Interface,
                                     DC,
                                     "",
                                     "[OA_ItemsID] IN (" + ItemsID + ")",
                                     "",
                                     true);
            FSP.Show();
        }

        private void dateTimePickerTransactionDate_Leave(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            ShowReflectionWarning(true);
            MySupplyOperation.DocumentDate = dateTimePickerTransactionDate.Value;

            textBoxDocumentNumber.Value = MySupplyOperation.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MySupplyOperation.TransactionDocumentNumber;
            oucNumericTextBoxRate.numericTextBox1.Text = MySupplyOperation.Rate.ToString();

            dataTreeGridViewItems.treeGridView1.Refresh();
        }

        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            if (MySupplyOperation.OA_StatusID != MyORIS_Tools.GetIntValue(comboBoxStatus.SelectedValue.ToString()))
            {
                MySupplyOperation.OA_StatusID = MyORIS_Tools.GetIntValue(comboBoxStatus.SelectedValue.ToString());
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
            }
        }

        private void FormSupplyOperationUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            RowBeforeUpdate = null;
            RowAfterUpdate = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            if (!BOSupplyOperationIsExternal) MySupplyOperation.Dispose();
            MyComments.Dispose();
            MyDebitorCreditor.Dispose();
            MyItem.Dispose();
            MyItemsBalances.Dispose();
            MyAccount.Dispose();
            MyCostCentre.Dispose();
            MyCostUnit.Dispose();
            MyCurrency.Dispose();
            MyAccountBalances.Dispose();
            MyJaldaDorTools.Dispose();
            MyTools.Dispose();
            MySalePriceTypes.Dispose();
            MyStatus.Dispose();

            dataTreeGridViewItems.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

        private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            MySupplyOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            ShowReflectionWarning(true);
        }

        private void toolStripButtonSetStock_Click(object sender, EventArgs e)
        {
            Int32[] Index;
            Int32 i;

            if (ActiveDatabase.LicenseManagerialAccounting != 1)
            {
                ActiveDatabase.ErrorAdd(51214,
                                        "",
                                        toolStripButtonSetStock.ToolTipText,
                                        "",
                                        ErrorTypeENUM.ErrorType_Warning,
                                        this.Name,
                                        this.Name,
                                        "toolStripButtonSetStock_Click",
                                        "JaldaDor",
                                        0);
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                return;
            }

            Index = dataTreeGridViewItems.GetSelectedRowIndexes();
            MyDORVOTRO_Interface.ProgressStart(Index.Length, toolStripButtonSetStock.ToolTipText);
            for (i = 0; i < Index.Length; i++)
            {
                MyDORVOTRO_Interface.Progress(-1);
                MySupplyOperation.ItemsView.Rows[Index[i]]["OA_CostcentreID"] = MySupplyOperation.ItemsView.Rows[Index[i]]["OA_CostcentreID"];
            }
            dataTreeGridViewItems.treeGridView1.Refresh();
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void ResetStock()
        {
            MyDORVOTRO_Interface.ProgressStart(MySupplyOperation.ItemsView.Rows.Count, toolStripButtonSetStock.ToolTipText);
            for (int i = 0; i < MySupplyOperation.ItemsView.Rows.Count; i++)
            {
                MyDORVOTRO_Interface.Progress(-1);
                MySupplyOperation.ItemsView.Rows[i]["OA_CostcentreID"] = MySupplyOperation.ItemsView.Rows[i]["OA_CostcentreID"];
            }
            dataTreeGridViewItems.treeGridView1.Refresh();
            MyDORVOTRO_Interface.ProgressFinish();
        }
    }
}
