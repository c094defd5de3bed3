using System;
using System.Windows.Forms;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    partial class FormInventoryOperationUpdate
    {
        public event GetInventoryOperationUpdateIDEventHandler GetInventoryOperationUpdateID;
        protected virtual void OnGetInventoryOperationUpdateID(GetInventoryOperationUpdateIDEventArgs e)
        {
            if (GetInventoryOperationUpdateID != null)
                GetInventoryOperationUpdateID(this, e);
        }

        public int UpdateAction = 0;
        private System.Resources.ResourceManager LocRM = null;
        private ClassFormDirtyTracker _dirtyTracker;
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        Comments MyComments = new Comments();
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        Person MyPerson = new Person();
        Item MyItem = new Item();
        ItemsBalances MyItemsBalances = new ItemsBalances();
        CostCentre MyCostCentre = new CostCentre();
        CostUnit MyCostUnit = new CostUnit();
        Currency MyCurrency = new Currency();
        AccountBalances MyAccountBalances = new AccountBalances();
        JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        Tools MyTools = new Tools();
        SalePriceTypes MySalePriceTypes = new SalePriceTypes();
        Status MyStatus = new Status();
        System.Data.DataTable ListForBrows = new System.Data.DataTable();
        string TransactionDateFormat = "";
        string DateFormat = "";
        string NominalFormat = "";
        bool FormAlreadyActivated = false;
        bool BOInventoryOperationIsExternal = false;
        string[] VATTypes = new string[4];
        string[] VATTypesItem = new string[3];
        string[] ItemTypes = new string[3];
        string WarningTextDocumentalConfirm = "", WarningTextReflectChangesInEntries = "", WarningTextGridSelectionChanged = "";
        int RowsCountBeforeUpdate = 0;
        System.Data.DataTable RowBeforeUpdate;
        System.Data.DataTable RowAfterUpdate;
        int OA_ManagerialEntriesIDForSetCursor = 0;
        int OA_EntriesIDForSetCursor = 0;

        public FormInventoryOperationUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, InventoryOperation pInventoryOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0, int pOA_EntriesIDForSetCursor = 0)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;
            OA_EntriesIDForSetCursor = pOA_EntriesIDForSetCursor;
            if (pInventoryOperation != null)
            {
                BOInventoryOperationIsExternal = true;
                MyInventoryOperation = pInventoryOperation;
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

        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
                oucComboButtonCurrency.Enabled = false;
            for (int i = 0; i < 4; i++) VATTypes[i] = ((VATTypeENUM)(i - 1)).ToString();
            for (int i = 0; i < 3; i++) VATTypesItem[i] = ((VATTypeItemENUM)(i)).ToString();
            for (int i = 0; i < 3; i++) ItemTypes[i] = ((ItemTypeENUM)(i)).ToString();

            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyDORVOTRO_Interface, true);
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
            NominalFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", MyDORVOTRO_Interface, true);
            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;

            if (!BOInventoryOperationIsExternal)
            {
                switch (UpdateAction)
                {
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID == 0 ? !MyInventoryOperation.AddNew(ActiveDatabase) : !MyInventoryOperation.Duplicate(ActiveDatabase, ID, true))
                            return false;
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyInventoryOperation.Get(ID, ActiveDatabase, true))
                            return false;
                        break;
                }
            }
            else UpdateAction = (int)MyInventoryOperation.UpdateAction;

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
                this.Text = "New inventory operation";
            dateTimePickerTransactionDate.Value = MyInventoryOperation.DocumentDate;
            textBoxDocumentNumber.Maximum = int.MaxValue;
            textBoxDocumentNumber.Value = MyInventoryOperation.DocumentNumber == 0 ? 1 : MyInventoryOperation.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyInventoryOperation.TransactionDocumentNumber;
            dateTimePickerOrderDate.Value = MyInventoryOperation.OrderDate < dateTimePickerOrderDate.MinDate ? MyInventoryOperation.DocumentDate : MyInventoryOperation.OrderDate;
            textBoxOrerNumber.Text = MyInventoryOperation.OrderNumber;
            numericUpDownProfitTaxRate.Value = (decimal)MyInventoryOperation.ProfitTaxRate;
            oucComboButtonSupplier.textBox1.Text = MyInventoryOperation.Supplier;
            oucComboButtonCostCentre.textBox1.Text = MyInventoryOperation.CostCentreName;
            oucComboButtonCurrency.textBox1.Text = MyInventoryOperation.Currency;
            checkBoxIsRateFixed.Checked = MyInventoryOperation.IsRateFixed;
            oucNumericTextBoxRate.numericTextBox1.Text = MyInventoryOperation.Rate.ToString();
            textBoxSupplierVATType.Text = VATTypes[MyInventoryOperation.OwnerVATType + 1];
            oucComboButtonParentAccountForBuyer.textBox1.Text = MyInventoryOperation.ParentForResponsiblePerson;
            oucComboButtonPayableVATAccount.textBox1.Text = MyInventoryOperation.PayableVATAccount;
            oucComboButtonPayableExciseAccount.textBox1.Text = MyInventoryOperation.PayableExciseAccount;
            oucComboButtonIncomesAccountForSupply.textBox1.Text = MyInventoryOperation.IncomesAccountForSupply;
            oucComboButtonIncomesAccountForZeroVAT.textBox1.Text = MyInventoryOperation.IncomesAccountForZeroVAT;
            oucComboButtonIncomesAccountForUntaxed.textBox1.Text = MyInventoryOperation.IncomesAccountForUntaxed;
            oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MyInventoryOperation.ExpenseForWriteOffAccount;
            oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MyInventoryOperation.ExpenseAccountForFixedAssetWriteOff;
            oucComboButtonCorrespondentExpenseAccount.textBox1.Text = MyInventoryOperation.CorrespondentExpenseAccount;
            oucComboButtonNonOperatingProfitAccount.textBox1.Text = MyInventoryOperation.NonOperatingProfitAccount;
            oucComboButtonProfitTaxPayableAccount.textBox1.Text = MyInventoryOperation.ProfitTaxPayableAccount;
            oucComboButtonComment.textBox1.Text = MyInventoryOperation.DocumentComment;
            if (MyInventoryOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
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
            if (MyInventoryOperation.BOTransaction.EntriesListView.Rows.Count != 0) return true;
            if (!MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries", "False", MyDORVOTRO_Interface, true)))
            {
                DialogResult DResult = new FormManagerialEntryQuestion(this.Name, ActiveDatabase, MyDORVOTRO_Interface, true).ShowDialog();
                if (DResult == DialogResult.OK) return createEntries(false);
                return DResult == DialogResult.No;
            }
            if (MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true)))
                return createEntries(false);
            return true;
        }

        private VELVETRO.OUCComboButton oucComboButtonSupplier;
        private VELVETRO.OUCComboButton oucComboButtonCostCentre;
        private VELVETRO.OUCComboButton oucComboButtonCurrency;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private VELVETRO.OUCComboButton oucComboButtonParentAccountForBuyer;
        private VELVETRO.OUCComboButton oucComboButtonPayableVATAccount;
        private VELVETRO.OUCComboButton oucComboButtonExpenseAccountForitemWriteOff;
        private VELVETRO.OUCComboButton oucComboButtonExpenseAccountForFixedAssetWriteOff;
        private System.Windows.Forms.TextBox textBoxSupplierVATType;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.TextBox textBoxOrerNumber;
        private System.Windows.Forms.Label LabelParentAccountForBuyer;
        private System.Windows.Forms.Label LabelPayableVATAccount;
        private System.Windows.Forms.Label LabelExpenseAccountForitemWriteOff;
        private System.Windows.Forms.Label LabelExpenseAccountForiFixedAssetWriteOff;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.NumericUpDown textBoxDocumentNumber;
        private System.Windows.Forms.NumericUpDown numericUpDownProfitTaxRate;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransactionDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerOrderDate;
        private System.Windows.Forms.ComboBox comboBoxSalePriceType;
        private System.Windows.Forms.ComboBox comboBoxStatus;
        private System.Windows.Forms.CheckBox checkBoxIsRateFixed;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxRate;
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
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff = new VELVETRO.OUCComboButton();
            this.oucComboButtonCorrespondentExpenseAccount = new VELVETRO.OUCComboButton();
            this.oucComboButtonNonOperatingProfitAccount = new VELVETRO.OUCComboButton();
            this.oucComboButtonProfitTaxPayableAccount = new VELVETRO.OUCComboButton();
            this.textBoxSupplierVATType = new System.Windows.Forms.TextBox();
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.textBoxOrerNumber = new System.Windows.Forms.TextBox();
            this.LabelParentAccountForBuyer = new System.Windows.Forms.Label();
            this.LabelPayableVATAccount = new System.Windows.Forms.Label();
            this.LabelPayableExciseAccount = new System.Windows.Forms.Label();
            this.LabelIncomesAccountForSupply = new System.Windows.Forms.Label();
            this.LabelIncomesAccountForZeroVAT = new System.Windows.Forms.Label();
            this.LabelIncomesAccountForUntaxed = new System.Windows.Forms.Label();
            this.LabelExpenseAccountForitemWriteOff = new System.Windows.Forms.Label();
            this.LabelExpenseAccountForiFixedAssetWriteOff = new System.Windows.Forms.Label();
            this.labelCorrespondentExpenseAccount = new System.Windows.Forms.Label();
            this.labelNonOperatingProfitAccount = new System.Windows.Forms.Label();
            this.labelProfitTaxPayableAccount = new System.Windows.Forms.Label();
            this.labelRate = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.textBoxDocumentNumber = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownProfitTaxRate = new System.Windows.Forms.NumericUpDown();
            this.dateTimePickerTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerOrderDate = new System.Windows.Forms.DateTimePicker();
            this.comboBoxSalePriceType = new System.Windows.Forms.ComboBox();
            this.comboBoxStatus = new System.Windows.Forms.ComboBox();
            this.checkBoxIsRateFixed = new System.Windows.Forms.CheckBox();
            this.oucNumericTextBoxRate = new VELVETRO.OUCNumericTextBox();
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
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            this.oucComboButtonSupplier.Name = "oucComboButtonSupplier";
            this.oucComboButtonSupplier.Location = new System.Drawing.Point(10, 10);
            this.oucComboButtonSupplier.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonSupplier);
            this.oucComboButtonCostCentre.Name = "oucComboButtonCostCentre";
            this.oucComboButtonCostCentre.Location = new System.Drawing.Point(10, 36);
            this.oucComboButtonCostCentre.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonCostCentre);
            this.oucComboButtonCurrency.Name = "oucComboButtonCurrency";
            this.oucComboButtonCurrency.Location = new System.Drawing.Point(10, 62);
            this.oucComboButtonCurrency.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonCurrency);
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Location = new System.Drawing.Point(10, 88);
            this.oucComboButtonComment.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonComment);
            this.oucComboButtonParentAccountForBuyer.Name = "oucComboButtonParentAccountForBuyer";
            this.oucComboButtonParentAccountForBuyer.Location = new System.Drawing.Point(10, 114);
            this.oucComboButtonParentAccountForBuyer.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonParentAccountForBuyer);
            this.oucComboButtonPayableVATAccount.Name = "oucComboButtonPayableVATAccount";
            this.oucComboButtonPayableVATAccount.Location = new System.Drawing.Point(10, 140);
            this.oucComboButtonPayableVATAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonPayableVATAccount);
            this.oucComboButtonPayableExciseAccount.Name = "oucComboButtonPayableExciseAccount";
            this.oucComboButtonPayableExciseAccount.Location = new System.Drawing.Point(10, 166);
            this.oucComboButtonPayableExciseAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonPayableExciseAccount);
            this.oucComboButtonIncomesAccountForSupply.Name = "oucComboButtonIncomesAccountForSupply";
            this.oucComboButtonIncomesAccountForSupply.Location = new System.Drawing.Point(10, 192);
            this.oucComboButtonIncomesAccountForSupply.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonIncomesAccountForSupply);
            this.oucComboButtonIncomesAccountForZeroVAT.Name = "oucComboButtonIncomesAccountForZeroVAT";
            this.oucComboButtonIncomesAccountForZeroVAT.Location = new System.Drawing.Point(10, 218);
            this.oucComboButtonIncomesAccountForZeroVAT.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonIncomesAccountForZeroVAT);
            this.oucComboButtonIncomesAccountForUntaxed.Name = "oucComboButtonIncomesAccountForUntaxed";
            this.oucComboButtonIncomesAccountForUntaxed.Location = new System.Drawing.Point(10, 244);
            this.oucComboButtonIncomesAccountForUntaxed.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonIncomesAccountForUntaxed);
            this.oucComboButtonExpenseAccountForitemWriteOff.Name = "oucComboButtonExpenseAccountForitemWriteOff";
            this.oucComboButtonExpenseAccountForitemWriteOff.Location = new System.Drawing.Point(10, 270);
            this.oucComboButtonExpenseAccountForitemWriteOff.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonExpenseAccountForitemWriteOff);
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Name = "oucComboButtonExpenseAccountForFixedAssetWriteOff";
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Location = new System.Drawing.Point(10, 296);
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonExpenseAccountForFixedAssetWriteOff);
            this.oucComboButtonCorrespondentExpenseAccount.Name = "oucComboButtonCorrespondentExpenseAccount";
            this.oucComboButtonCorrespondentExpenseAccount.Location = new System.Drawing.Point(10, 322);
            this.oucComboButtonCorrespondentExpenseAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonCorrespondentExpenseAccount);
            this.oucComboButtonNonOperatingProfitAccount.Name = "oucComboButtonNonOperatingProfitAccount";
            this.oucComboButtonNonOperatingProfitAccount.Location = new System.Drawing.Point(10, 348);
            this.oucComboButtonNonOperatingProfitAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonNonOperatingProfitAccount);
            this.oucComboButtonProfitTaxPayableAccount.Name = "oucComboButtonProfitTaxPayableAccount";
            this.oucComboButtonProfitTaxPayableAccount.Location = new System.Drawing.Point(10, 374);
            this.oucComboButtonProfitTaxPayableAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucComboButtonProfitTaxPayableAccount);
            this.textBoxSupplierVATType.Name = "textBoxSupplierVATType";
            this.textBoxSupplierVATType.Location = new System.Drawing.Point(10, 400);
            this.textBoxSupplierVATType.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxSupplierVATType);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Location = new System.Drawing.Point(10, 426);
            this.textBoxTransactionDocumentNumber.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.textBoxOrerNumber.Name = "textBoxOrerNumber";
            this.textBoxOrerNumber.Location = new System.Drawing.Point(10, 452);
            this.textBoxOrerNumber.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxOrerNumber);
            this.LabelParentAccountForBuyer.Name = "LabelParentAccountForBuyer";
            this.LabelParentAccountForBuyer.Location = new System.Drawing.Point(10, 478);
            this.LabelParentAccountForBuyer.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelParentAccountForBuyer);
            this.LabelPayableVATAccount.Name = "LabelPayableVATAccount";
            this.LabelPayableVATAccount.Location = new System.Drawing.Point(10, 504);
            this.LabelPayableVATAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelPayableVATAccount);
            this.LabelPayableExciseAccount.Name = "LabelPayableExciseAccount";
            this.LabelPayableExciseAccount.Location = new System.Drawing.Point(10, 530);
            this.LabelPayableExciseAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelPayableExciseAccount);
            this.LabelIncomesAccountForSupply.Name = "LabelIncomesAccountForSupply";
            this.LabelIncomesAccountForSupply.Location = new System.Drawing.Point(10, 556);
            this.LabelIncomesAccountForSupply.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelIncomesAccountForSupply);
            this.LabelIncomesAccountForZeroVAT.Name = "LabelIncomesAccountForZeroVAT";
            this.LabelIncomesAccountForZeroVAT.Location = new System.Drawing.Point(10, 582);
            this.LabelIncomesAccountForZeroVAT.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelIncomesAccountForZeroVAT);
            this.LabelIncomesAccountForUntaxed.Name = "LabelIncomesAccountForUntaxed";
            this.LabelIncomesAccountForUntaxed.Location = new System.Drawing.Point(10, 608);
            this.LabelIncomesAccountForUntaxed.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelIncomesAccountForUntaxed);
            this.LabelExpenseAccountForitemWriteOff.Name = "LabelExpenseAccountForitemWriteOff";
            this.LabelExpenseAccountForitemWriteOff.Location = new System.Drawing.Point(10, 634);
            this.LabelExpenseAccountForitemWriteOff.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelExpenseAccountForitemWriteOff);
            this.LabelExpenseAccountForiFixedAssetWriteOff.Name = "LabelExpenseAccountForiFixedAssetWriteOff";
            this.LabelExpenseAccountForiFixedAssetWriteOff.Location = new System.Drawing.Point(10, 660);
            this.LabelExpenseAccountForiFixedAssetWriteOff.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.LabelExpenseAccountForiFixedAssetWriteOff);
            this.labelCorrespondentExpenseAccount.Name = "labelCorrespondentExpenseAccount";
            this.labelCorrespondentExpenseAccount.Location = new System.Drawing.Point(10, 686);
            this.labelCorrespondentExpenseAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.labelCorrespondentExpenseAccount);
            this.labelNonOperatingProfitAccount.Name = "labelNonOperatingProfitAccount";
            this.labelNonOperatingProfitAccount.Location = new System.Drawing.Point(10, 712);
            this.labelNonOperatingProfitAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.labelNonOperatingProfitAccount);
            this.labelProfitTaxPayableAccount.Name = "labelProfitTaxPayableAccount";
            this.labelProfitTaxPayableAccount.Location = new System.Drawing.Point(10, 738);
            this.labelProfitTaxPayableAccount.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.labelProfitTaxPayableAccount);
            this.labelRate.Name = "labelRate";
            this.labelRate.Location = new System.Drawing.Point(10, 764);
            this.labelRate.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.labelRate);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Location = new System.Drawing.Point(10, 790);
            this.labelWarning.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.labelWarning);
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Location = new System.Drawing.Point(10, 816);
            this.textBoxDocumentNumber.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.textBoxDocumentNumber);
            this.numericUpDownProfitTaxRate.Name = "numericUpDownProfitTaxRate";
            this.numericUpDownProfitTaxRate.Location = new System.Drawing.Point(10, 842);
            this.numericUpDownProfitTaxRate.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.numericUpDownProfitTaxRate);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Location = new System.Drawing.Point(10, 868);
            this.dateTimePickerTransactionDate.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.dateTimePickerTransactionDate);
            this.dateTimePickerOrderDate.Name = "dateTimePickerOrderDate";
            this.dateTimePickerOrderDate.Location = new System.Drawing.Point(10, 894);
            this.dateTimePickerOrderDate.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.dateTimePickerOrderDate);
            this.comboBoxSalePriceType.Name = "comboBoxSalePriceType";
            this.comboBoxSalePriceType.Location = new System.Drawing.Point(10, 920);
            this.comboBoxSalePriceType.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.comboBoxSalePriceType);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Location = new System.Drawing.Point(10, 946);
            this.comboBoxStatus.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.comboBoxStatus);
            this.checkBoxIsRateFixed.Name = "checkBoxIsRateFixed";
            this.checkBoxIsRateFixed.Location = new System.Drawing.Point(10, 972);
            this.checkBoxIsRateFixed.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.checkBoxIsRateFixed);
            this.oucNumericTextBoxRate.Name = "oucNumericTextBoxRate";
            this.oucNumericTextBoxRate.Location = new System.Drawing.Point(10, 998);
            this.oucNumericTextBoxRate.Size = new System.Drawing.Size(400, 21);
            tabPageDocument.Controls.Add(this.oucNumericTextBoxRate);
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
            this.dataTreeGridViewItems.ComboButtonButtonClick += this.dataTreeGridViewItems_ComboButtonButtonClick;
            this.oucComboButtonCostCentre.OUCComboButtonChanged += this.oucComboButtonCostCentre_OUCComboButtonChanged;
            this.oucComboButtonParentAccountForBuyer.OUCComboButtonChanged += this.oucComboButtonParentAccountForBuyer_OUCComboButtonChanged;
            this.oucComboButtonExpenseAccountForitemWriteOff.OUCComboButtonChanged += this.oucComboButtonExpenseAccountForitemWriteOff_OUCComboButtonChanged;
            this.oucComboButtonPayableVATAccount.OUCComboButtonChanged += this.oucComboButtonPayableVATAccount_OUCComboButtonChanged;
            this.dataTreeGridViewItems.ComboButtonListNeeded += this.dataTreeGridViewItems_ComboButtonListNeeded;
            this.dataTreeGridViewItems.BeforeStartUpdate += this.dataTreeGridViewItems_BeforeStartUpdate;
            this.dataTreeGridViewItems.AfterUpdate += this.dataTreeGridViewItems_AfterUpdate;
            this.dataTreeGridViewItems.AfterInsert += this.dataTreeGridViewItems_AfterInsert;
            this.oucComboButtonComment.OUCComboButtonChanged += this.oucComboButtonComment_OUCComboButtonChanged;
            this.buttonCreateTransaction.Click += this.buttonCreateTransaction_Click;
            this.buttonUpdateTransaction.Click += this.buttonUpdateTransaction_Click;
            this.buttonDeleteTransaction.Click += this.buttonDeleteTransaction_Click;
            this.dataTreeGridViewItems.BeforeUpdate += this.dataTreeGridViewItems_BeforeUpdate;
            this.dateTimePickerTransactionDate.ValueChanged += this.dateTimePickerTransactionDate_ValueChanged;
            this.textBoxDocumentNumber.ValueChanged += this.textBoxDocumentNumber_ValueChanged;
            this.dataTreeGridViewItems.CellFormatting += this.dataTreeGridViewItems_CellFormatting;
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.OUCComboButtonChanged += this.oucComboButtonExpenseAccountForFixedAssetWriteOff_OUCComboButtonChanged;
            this.textBoxDocumentNumber.KeyPress += this.textBoxDocumentNumber_KeyPress;
            this.dataTreeGridViewItems.BeforeStartDelete += this.dataTreeGridViewItems_BeforeStartDelete;
            this.dataTreeGridViewItems.BeforeDelete += this.dataTreeGridViewItems_BeforeDelete;
            this.dataTreeGridViewItems.AfterEndDelete += this.dataTreeGridViewItems_AfterEndDelete;
            this.dataTreeGridViewItems.SelectionChanged += this.dataTreeGridViewItems_SelectionChanged;
            this.button2.Click += this.button2_Click;
            this.toolStripButton1.Click += this.toolStripButton1_Click;
            this.oucComboButtonPayableExciseAccount.OUCComboButtonChanged += this.oucComboButtonPayableExciseAccount_OUCComboButtonChanged;
            this.oucComboButtonProfitTaxPayableAccount.OUCComboButtonChanged += this.oucComboButtonProfitTaxPayableAccount_OUCComboButtonChanged;
            this.oucComboButtonIncomesAccountForZeroVAT.OUCComboButtonChanged += this.oucComboButtonIncomesAccountForZeroVAT_OUCComboButtonChanged;
            this.oucComboButtonIncomesAccountForUntaxed.OUCComboButtonChanged += this.oucComboButtonIncomesAccountForUntaxed_OUCComboButtonChanged;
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
            this.toolStripButton3.Click += this.toolStripButton3_Click;
            this.dateTimePickerTransactionDate.Leave += this.dateTimePickerTransactionDate_Leave;
            this.comboBoxStatus.SelectedIndexChanged += this.comboBoxStatus_SelectedIndexChanged;
            this.FormClosed += this.FormInventoryOperationUpdate_FormClosed;
            this.numericUpDownProfitTaxRate.ValueChanged += this.numericUpDownProfitTaxRate_ValueChanged;
            this.textBoxTransactionDocumentNumber.TextChanged += this.textBoxTransactionDocumentNumber_TextChanged;
            this.buttonOK.Click += this.buttonOK_Click;
            this.buttonClose.Click += this.buttonClose_Click;
            this.Load += this.FormInventoryOperationUpdate_Load;
            this.FormClosing += this.FormInventoryOperationUpdate_FormClosing;
            this.KeyDown += this.FormInventoryOperationUpdate_KeyDown;
            this.oucComboButtonSupplier.OUCComboButtonChanged += this.oucComboButtonSupplier_OUCComboButtonChanged;
            this.toolStripButtonAddNewItem.Click += this.toolStripButtonAddNewItem_Click;
            this.toolStripButtonUpdateItem.Click += this.toolStripButtonUpdateItem_Click;
            this.toolStripButtonDeleteItem.Click += this.toolStripButtonDeleteItem_Click;
            this.panel1.Paint += this.panel1_Paint;
            this.oucComboButtonIncomesAccountForSupply.OUCComboButtonChanged += this.oucComboButtonIncomesAccountForInventory_OUCComboButtonChanged;
            this.oucComboButtonCorrespondentExpenseAccount.OUCComboButtonChanged += this.oucComboButtonVATCorrespondentExpenseAccount_OUCComboButtonChanged;
            this.oucComboButtonNonOperatingProfitAccount.OUCComboButtonChanged += this.oucComboButton_NonOperatingProfitAccount_OUCComboButtonChanged;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FormInventoryOperationUpdate";
            this.Text = "FormInventoryOperationUpdate";
            this.ResumeLayout(false);
        }

    }
}
