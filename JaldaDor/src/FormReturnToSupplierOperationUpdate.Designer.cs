namespace JaldaDor
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FormReturnToSupplierOperationUpdate : Form
    {
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormReturnToSupplierOperationUpdate));
            this.labelRate = new global::System.Windows.Forms.Label();
            this.textBoxAmount = new global::System.Windows.Forms.TextBox();
            this.label14 = new global::System.Windows.Forms.Label();
            this.oucNumericTextBoxRate = new global::VELVETRO.OUCNumericTextBox();
            this.checkBoxIsRateFixed = new global::System.Windows.Forms.CheckBox();
            this.oucComboButtonComment = new global::VELVETRO.OUCComboButton();
            this.label15 = new global::System.Windows.Forms.Label();
            this.label8 = new global::System.Windows.Forms.Label();
            this.oucComboButtonCurrency = new global::VELVETRO.OUCComboButton();
            this.tabControl1 = new global::System.Windows.Forms.TabControl();
            this.tabPage1 = new global::System.Windows.Forms.TabPage();
            this.oucDueDate1 = new global::VELVETRO.OUCDueDate();
            this.label27 = new global::System.Windows.Forms.Label();
            this.textBoxSellerVatType = new global::System.Windows.Forms.TextBox();
            this.button2 = new global::System.Windows.Forms.Button();
            this.oucComboButtonSupplierAddress = new global::VELVETRO.OUCComboButton();
            this.oucComboButtonSupplierCode = new global::VELVETRO.OUCComboButton();
            this.textBoxSupplierName = new global::System.Windows.Forms.TextBox();
            this.label12 = new global::System.Windows.Forms.Label();
            this.label7 = new global::System.Windows.Forms.Label();
            this.textBoxSellerName = new global::System.Windows.Forms.TextBox();
            this.oucComboButtonSellerCode = new global::VELVETRO.OUCComboButton();
            this.label3 = new global::System.Windows.Forms.Label();
            this.tabPage2 = new global::System.Windows.Forms.TabPage();
            this.textBoxReceiverVATType = new global::System.Windows.Forms.TextBox();
            this.oucComboButtonReceiverAddress = new global::VELVETRO.OUCComboButton();
            this.oucComboButtonReceiver = new global::VELVETRO.OUCComboButton();
            this.label1 = new global::System.Windows.Forms.Label();
            this.label4 = new global::System.Windows.Forms.Label();
            this.tabPage5 = new global::System.Windows.Forms.TabPage();
            this.groupBox1 = new global::System.Windows.Forms.GroupBox();
            this.label22 = new global::System.Windows.Forms.Label();
            this.label23 = new global::System.Windows.Forms.Label();
            this.numericUpDownTaxDocumentID = new global::System.Windows.Forms.NumericUpDown();
            this.textBoxTaxDocumentNumber = new global::System.Windows.Forms.TextBox();
            this.label17 = new global::System.Windows.Forms.Label();
            this.label16 = new global::System.Windows.Forms.Label();
            this.label11 = new global::System.Windows.Forms.Label();
            this.label10 = new global::System.Windows.Forms.Label();
            this.numericUpDownVATInvoiceID = new global::System.Windows.Forms.NumericUpDown();
            this.numericUpDownWaybillID = new global::System.Windows.Forms.NumericUpDown();
            this.textBoxVATInvoiceNumber = new global::System.Windows.Forms.TextBox();
            this.textBoxWaybillNumber = new global::System.Windows.Forms.TextBox();
            this.tabPage3 = new global::System.Windows.Forms.TabPage();
            this.panel1 = new global::System.Windows.Forms.Panel();
            this.LabelPayedExciseAccount = new global::System.Windows.Forms.TextBox();
            this.label19 = new global::System.Windows.Forms.Label();
            this.oucComboButtonPayedExciseAccount = new global::VELVETRO.OUCComboButton();
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff = new global::VELVETRO.OUCComboButton();
            this.LabelExpenseAccountForiFixedAssetWriteOff = new global::System.Windows.Forms.Label();
            this.label21 = new global::System.Windows.Forms.Label();
            this.oucComboButtonExpenseAccountForitemWriteOff = new global::VELVETRO.OUCComboButton();
            this.LabelExpenseAccountForitemWriteOff = new global::System.Windows.Forms.Label();
            this.label18 = new global::System.Windows.Forms.Label();
            this.LabelPurchasedItemReturnAccount = new global::System.Windows.Forms.TextBox();
            this.label9 = new global::System.Windows.Forms.Label();
            this.oucComboButtonPurchasedItemReturnAccount = new global::VELVETRO.OUCComboButton();
            this.LabelPayedVATAccount = new global::System.Windows.Forms.TextBox();
            this.label6 = new global::System.Windows.Forms.Label();
            this.LabelParentAccountOfSupplier = new global::System.Windows.Forms.TextBox();
            this.label5 = new global::System.Windows.Forms.Label();
            this.oucComboButtonPayedVATAccount = new global::VELVETRO.OUCComboButton();
            this.oucComboButtonParentAccountofSupplier = new global::VELVETRO.OUCComboButton();
            this.buttonDeleteTransaction = new global::System.Windows.Forms.Button();
            this.buttonUpdateTransaction = new global::System.Windows.Forms.Button();
            this.buttonCreateTransaction = new global::System.Windows.Forms.Button();
            this.labelWarning = new global::System.Windows.Forms.Label();
            this.buttonClose = new global::System.Windows.Forms.Button();
            this.buttonOK = new global::System.Windows.Forms.Button();
            this.label20 = new global::System.Windows.Forms.Label();
            this.oucComboButtonCostCentre = new global::VELVETRO.OUCComboButton();
            this.textBoxDocumentNumber = new global::System.Windows.Forms.NumericUpDown();
            this.label13 = new global::System.Windows.Forms.Label();
            this.label2 = new global::System.Windows.Forms.Label();
            this.dateTimePickerTransactionDate = new global::System.Windows.Forms.DateTimePicker();
            this.tabControl2 = new global::System.Windows.Forms.TabControl();
            this.tabPage4 = new global::System.Windows.Forms.TabPage();
            this.toolStrip2 = new global::System.Windows.Forms.ToolStrip();
            this.toolStripButton11 = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripButton21 = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton31 = new global::System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewItems = new global::VELVETRO.DataTreeGridView();
            this.toolStrip1 = new global::System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewItem = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateItem = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSetItemType = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSetAccount = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSetStock = new global::System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
            this.buttonRelatedDependindTransactions = new global::System.Windows.Forms.Button();
            this.comboBoxStatus = new global::System.Windows.Forms.ComboBox();
            this.textBoxTransactionDocumentNumber = new global::System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownTaxDocumentID).BeginInit();
            ((ISupportInitialize)this.numericUpDownVATInvoiceID).BeginInit();
            ((ISupportInitialize)this.numericUpDownWaybillID).BeginInit();
            this.tabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.textBoxDocumentNumber).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelRate
            // 
            this.labelRate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelRate.Enabled = false;
            this.labelRate.Location = new global::System.Drawing.Point(617, 217);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new global::System.Drawing.Size(69, 23);
            this.labelRate.TabIndex = 139;
            this.labelRate.Text = "Rate";
            this.labelRate.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAmount
            // 
            this.textBoxAmount.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.textBoxAmount.Location = new global::System.Drawing.Point(680, 270);
            this.textBoxAmount.MaxLength = 255;
            this.textBoxAmount.Multiline = true;
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.ReadOnly = true;
            this.textBoxAmount.Size = new global::System.Drawing.Size(146, 23);
            this.textBoxAmount.TabIndex = 120;
            this.textBoxAmount.TabStop = false;
            this.textBoxAmount.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label14
            // 
            this.label14.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label14.Location = new global::System.Drawing.Point(568, 270);
            this.label14.Name = "label14";
            this.label14.Size = new global::System.Drawing.Size(106, 23);
            this.label14.TabIndex = 132;
            this.label14.Text = "Amount";
            this.label14.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // oucNumericTextBoxRate
            // 
            this.oucNumericTextBoxRate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.oucNumericTextBoxRate.BackColor = global::System.Drawing.Color.White;
            this.oucNumericTextBoxRate.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxRate.Enabled = false;
            this.oucNumericTextBoxRate.Location = new global::System.Drawing.Point(692, 216);
            this.oucNumericTextBoxRate.Name = "oucNumericTextBoxRate";
            this.oucNumericTextBoxRate.NumericTextBoxChanged = null;
            this.oucNumericTextBoxRate.Size = new global::System.Drawing.Size(134, 24);
            this.oucNumericTextBoxRate.TabIndex = 7;
            this.oucNumericTextBoxRate.OUCNumericTextBoxChanged += new global::VELVETRO.OUCNumericTextBoxEventHandler(this.oucNumericTextBoxRate_OUCNumericTextBoxChanged);
            // 
            // checkBoxIsRateFixed
            // 
            this.checkBoxIsRateFixed.Location = new global::System.Drawing.Point(276, 218);
            this.checkBoxIsRateFixed.Name = "checkBoxIsRateFixed";
            this.checkBoxIsRateFixed.Size = new global::System.Drawing.Size(335, 23);
            this.checkBoxIsRateFixed.TabIndex = 6;
            this.checkBoxIsRateFixed.Text = "Is rate fixed";
            this.checkBoxIsRateFixed.UseVisualStyleBackColor = true;
            this.checkBoxIsRateFixed.CheckedChanged += new global::System.EventHandler(this.checkBoxIsRateFixed_CheckedChanged);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new global::System.Drawing.Point(185, 243);
            this.oucComboButtonComment.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = false;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new global::System.Drawing.Size(641, 23);
            this.oucComboButtonComment.TabIndex = 8;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // label15
            // 
            this.label15.Location = new global::System.Drawing.Point(24, 243);
            this.label15.Name = "label15";
            this.label15.Size = new global::System.Drawing.Size(159, 23);
            this.label15.TabIndex = 136;
            this.label15.Text = "Comment";
            this.label15.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.Location = new global::System.Drawing.Point(20, 217);
            this.label8.Name = "label8";
            this.label8.Size = new global::System.Drawing.Size(159, 23);
            this.label8.TabIndex = 138;
            this.label8.Text = "Currency";
            this.label8.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonCurrency
            // 
            this.oucComboButtonCurrency.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonCurrency.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCurrency.Location = new global::System.Drawing.Point(185, 217);
            this.oucComboButtonCurrency.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonCurrency.Multiline = false;
            this.oucComboButtonCurrency.Name = "oucComboButtonCurrency";
            this.oucComboButtonCurrency.Size = new global::System.Drawing.Size(83, 23);
            this.oucComboButtonCurrency.TabIndex = 5;
            this.oucComboButtonCurrency.Tag = "";
            this.oucComboButtonCurrency.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCurrency_OUCComboButtonChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new global::System.Drawing.Point(7, 30);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new global::System.Drawing.Size(822, 157);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.oucDueDate1);
            this.tabPage1.Controls.Add(this.label27);
            this.tabPage1.Controls.Add(this.textBoxSellerVatType);
            this.tabPage1.Controls.Add(this.button2);
            this.tabPage1.Controls.Add(this.oucComboButtonSupplierAddress);
            this.tabPage1.Controls.Add(this.oucComboButtonSupplierCode);
            this.tabPage1.Controls.Add(this.textBoxSupplierName);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.textBoxSellerName);
            this.tabPage1.Controls.Add(this.oucComboButtonSellerCode);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Location = new global::System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new global::System.Drawing.Size(814, 131);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Seller/Supplier";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // oucDueDate1
            // 
            this.oucDueDate1.BackColor = global::System.Drawing.Color.Transparent;
            this.oucDueDate1.CustomDateFormat = "";
            this.oucDueDate1.DocumentDate = new global::System.DateTime(0L);
            this.oucDueDate1.DueDate = new global::System.DateTime(2021, 4, 28, 12, 43, 59, 116);
            this.oucDueDate1.Location = new global::System.Drawing.Point(174, 93);
            this.oucDueDate1.Name = "oucDueDate1";
            this.oucDueDate1.Size = new global::System.Drawing.Size(634, 24);
            this.oucDueDate1.TabIndex = 86;
            // 
            // label27
            // 
            this.label27.Location = new global::System.Drawing.Point(6, 92);
            this.label27.Name = "label27";
            this.label27.Size = new global::System.Drawing.Size(162, 23);
            this.label27.TabIndex = 87;
            this.label27.Text = "Due date";
            this.label27.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxSellerVatType
            // 
            this.textBoxSellerVatType.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.textBoxSellerVatType.BackColor = global::System.Drawing.Color.White;
            this.textBoxSellerVatType.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSellerVatType.Location = new global::System.Drawing.Point(600, 6);
            this.textBoxSellerVatType.MaxLength = 255;
            this.textBoxSellerVatType.Name = "textBoxSellerVatType";
            this.textBoxSellerVatType.ReadOnly = true;
            this.textBoxSellerVatType.Size = new global::System.Drawing.Size(175, 20);
            this.textBoxSellerVatType.TabIndex = 83;
            this.textBoxSellerVatType.TabStop = false;
            this.toolTip1.SetToolTip(this.textBoxSellerVatType, "VAT type");
            // 
            // button2
            // 
            this.button2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button2.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.button2.Image = ((Image)(global::JaldaDor.Properties.Resources.AccountAllBalances));
            this.button2.Location = new global::System.Drawing.Point(783, 6);
            this.button2.Name = "button2";
            this.button2.Size = new global::System.Drawing.Size(24, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "&G";
            this.toolTip1.SetToolTip(this.button2, "Account balances (Alt + G)");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new global::System.EventHandler(this.button2_Click);
            // 
            // oucComboButtonSupplierAddress
            // 
            this.oucComboButtonSupplierAddress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.oucComboButtonSupplierAddress.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonSupplierAddress.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonSupplierAddress.Location = new global::System.Drawing.Point(174, 64);
            this.oucComboButtonSupplierAddress.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonSupplierAddress.Multiline = false;
            this.oucComboButtonSupplierAddress.Name = "oucComboButtonSupplierAddress";
            this.oucComboButtonSupplierAddress.Size = new global::System.Drawing.Size(633, 23);
            this.oucComboButtonSupplierAddress.TabIndex = 5;
            this.oucComboButtonSupplierAddress.Tag = "";
            this.oucComboButtonSupplierAddress.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonSupplierAddress_OUCComboButtonChanged);
            // 
            // oucComboButtonSupplierCode
            // 
            this.oucComboButtonSupplierCode.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonSupplierCode.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonSupplierCode.Location = new global::System.Drawing.Point(174, 35);
            this.oucComboButtonSupplierCode.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonSupplierCode.Multiline = false;
            this.oucComboButtonSupplierCode.Name = "oucComboButtonSupplierCode";
            this.oucComboButtonSupplierCode.Size = new global::System.Drawing.Size(145, 23);
            this.oucComboButtonSupplierCode.TabIndex = 3;
            this.oucComboButtonSupplierCode.Tag = "";
            this.oucComboButtonSupplierCode.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonSupplierCode_OUCComboButtonChanged);
            // 
            // textBoxSupplierName
            // 
            this.textBoxSupplierName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxSupplierName.BackColor = global::System.Drawing.Color.White;
            this.textBoxSupplierName.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSupplierName.Location = new global::System.Drawing.Point(325, 35);
            this.textBoxSupplierName.MaxLength = 255;
            this.textBoxSupplierName.Name = "textBoxSupplierName";
            this.textBoxSupplierName.ReadOnly = true;
            this.textBoxSupplierName.Size = new global::System.Drawing.Size(482, 20);
            this.textBoxSupplierName.TabIndex = 4;
            this.textBoxSupplierName.TabStop = false;
            // 
            // label12
            // 
            this.label12.Location = new global::System.Drawing.Point(6, 35);
            this.label12.Name = "label12";
            this.label12.Size = new global::System.Drawing.Size(162, 23);
            this.label12.TabIndex = 81;
            this.label12.Text = "Supplier";
            this.label12.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.Location = new global::System.Drawing.Point(6, 64);
            this.label7.Name = "label7";
            this.label7.Size = new global::System.Drawing.Size(162, 31);
            this.label7.TabIndex = 82;
            this.label7.Text = "Supplier address";
            this.label7.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxSellerName
            // 
            this.textBoxSellerName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxSellerName.BackColor = global::System.Drawing.Color.White;
            this.textBoxSellerName.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSellerName.Location = new global::System.Drawing.Point(325, 6);
            this.textBoxSellerName.MaxLength = 255;
            this.textBoxSellerName.Name = "textBoxSellerName";
            this.textBoxSellerName.ReadOnly = true;
            this.textBoxSellerName.Size = new global::System.Drawing.Size(267, 20);
            this.textBoxSellerName.TabIndex = 1;
            this.textBoxSellerName.TabStop = false;
            // 
            // oucComboButtonSellerCode
            // 
            this.oucComboButtonSellerCode.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonSellerCode.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonSellerCode.Location = new global::System.Drawing.Point(174, 6);
            this.oucComboButtonSellerCode.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonSellerCode.Multiline = false;
            this.oucComboButtonSellerCode.Name = "oucComboButtonSellerCode";
            this.oucComboButtonSellerCode.Size = new global::System.Drawing.Size(145, 23);
            this.oucComboButtonSellerCode.TabIndex = 0;
            this.oucComboButtonSellerCode.Tag = "";
            this.oucComboButtonSellerCode.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonSellerCode_OUCComboButtonChanged);
            // 
            // label3
            // 
            this.label3.Location = new global::System.Drawing.Point(6, 6);
            this.label3.Name = "label3";
            this.label3.Size = new global::System.Drawing.Size(162, 23);
            this.label3.TabIndex = 77;
            this.label3.Text = "Seller";
            this.label3.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.textBoxReceiverVATType);
            this.tabPage2.Controls.Add(this.oucComboButtonReceiverAddress);
            this.tabPage2.Controls.Add(this.oucComboButtonReceiver);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Location = new global::System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new global::System.Drawing.Size(814, 131);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Receiver";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // textBoxReceiverVATType
            // 
            this.textBoxReceiverVATType.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.textBoxReceiverVATType.BackColor = global::System.Drawing.Color.White;
            this.textBoxReceiverVATType.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxReceiverVATType.Location = new global::System.Drawing.Point(624, 6);
            this.textBoxReceiverVATType.MaxLength = 255;
            this.textBoxReceiverVATType.Name = "textBoxReceiverVATType";
            this.textBoxReceiverVATType.ReadOnly = true;
            this.textBoxReceiverVATType.Size = new global::System.Drawing.Size(183, 20);
            this.textBoxReceiverVATType.TabIndex = 84;
            this.textBoxReceiverVATType.TabStop = false;
            this.toolTip1.SetToolTip(this.textBoxReceiverVATType, "VAT type");
            // 
            // oucComboButtonReceiverAddress
            // 
            this.oucComboButtonReceiverAddress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.oucComboButtonReceiverAddress.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonReceiverAddress.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonReceiverAddress.Location = new global::System.Drawing.Point(174, 35);
            this.oucComboButtonReceiverAddress.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonReceiverAddress.Multiline = false;
            this.oucComboButtonReceiverAddress.Name = "oucComboButtonReceiverAddress";
            this.oucComboButtonReceiverAddress.Size = new global::System.Drawing.Size(633, 23);
            this.oucComboButtonReceiverAddress.TabIndex = 1;
            this.oucComboButtonReceiverAddress.Tag = "";
            this.oucComboButtonReceiverAddress.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonReceiverAddress_OUCComboButtonChanged);
            // 
            // oucComboButtonReceiver
            // 
            this.oucComboButtonReceiver.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.oucComboButtonReceiver.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonReceiver.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonReceiver.Location = new global::System.Drawing.Point(174, 6);
            this.oucComboButtonReceiver.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonReceiver.Multiline = false;
            this.oucComboButtonReceiver.Name = "oucComboButtonReceiver";
            this.oucComboButtonReceiver.Size = new global::System.Drawing.Size(442, 23);
            this.oucComboButtonReceiver.TabIndex = 0;
            this.oucComboButtonReceiver.Tag = "";
            this.oucComboButtonReceiver.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonReceiver_OUCComboButtonChanged);
            // 
            // label1
            // 
            this.label1.Location = new global::System.Drawing.Point(6, 6);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(162, 23);
            this.label1.TabIndex = 73;
            this.label1.Text = "Receiver";
            this.label1.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new global::System.Drawing.Point(6, 35);
            this.label4.Name = "label4";
            this.label4.Size = new global::System.Drawing.Size(162, 23);
            this.label4.TabIndex = 74;
            this.label4.Text = "Receiver address";
            this.label4.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBox1);
            this.tabPage5.Location = new global::System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new global::System.Drawing.Size(814, 131);
            this.tabPage5.TabIndex = 3;
            this.tabPage5.Text = "Miscellaneous";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.numericUpDownTaxDocumentID);
            this.groupBox1.Controls.Add(this.textBoxTaxDocumentNumber);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.numericUpDownVATInvoiceID);
            this.groupBox1.Controls.Add(this.numericUpDownWaybillID);
            this.groupBox1.Controls.Add(this.textBoxVATInvoiceNumber);
            this.groupBox1.Controls.Add(this.textBoxWaybillNumber);
            this.groupBox1.Location = new global::System.Drawing.Point(6, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new global::System.Drawing.Size(801, 117);
            this.groupBox1.TabIndex = 78;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Revenue service";
            // 
            // label22
            // 
            this.label22.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new global::System.Drawing.Point(539, 16);
            this.label22.Name = "label22";
            this.label22.Size = new global::System.Drawing.Size(146, 47);
            this.label22.TabIndex = 126;
            this.label22.Text = "Tax document number";
            this.label22.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label23
            // 
            this.label23.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new global::System.Drawing.Point(538, 61);
            this.label23.Name = "label23";
            this.label23.Size = new global::System.Drawing.Size(147, 47);
            this.label23.TabIndex = 125;
            this.label23.Text = "Tax document ID";
            this.label23.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownTaxDocumentID
            // 
            this.numericUpDownTaxDocumentID.Location = new global::System.Drawing.Point(689, 74);
            this.numericUpDownTaxDocumentID.Name = "numericUpDownTaxDocumentID";
            this.numericUpDownTaxDocumentID.Size = new global::System.Drawing.Size(104, 20);
            this.numericUpDownTaxDocumentID.TabIndex = 124;
            // 
            // textBoxTaxDocumentNumber
            // 
            this.textBoxTaxDocumentNumber.Location = new global::System.Drawing.Point(689, 29);
            this.textBoxTaxDocumentNumber.Name = "textBoxTaxDocumentNumber";
            this.textBoxTaxDocumentNumber.Size = new global::System.Drawing.Size(104, 20);
            this.textBoxTaxDocumentNumber.TabIndex = 123;
            // 
            // label17
            // 
            this.label17.Location = new global::System.Drawing.Point(277, 16);
            this.label17.Name = "label17";
            this.label17.Size = new global::System.Drawing.Size(146, 47);
            this.label17.TabIndex = 114;
            this.label17.Text = "VAT invoice number";
            this.label17.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.Location = new global::System.Drawing.Point(277, 61);
            this.label16.Name = "label16";
            this.label16.Size = new global::System.Drawing.Size(146, 47);
            this.label16.TabIndex = 113;
            this.label16.Text = "VAT invoice ID";
            this.label16.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Location = new global::System.Drawing.Point(-3, 16);
            this.label11.Name = "label11";
            this.label11.Size = new global::System.Drawing.Size(146, 47);
            this.label11.TabIndex = 112;
            this.label11.Text = "Waybill Number";
            this.label11.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Location = new global::System.Drawing.Point(-5, 61);
            this.label10.Name = "label10";
            this.label10.Size = new global::System.Drawing.Size(146, 47);
            this.label10.TabIndex = 111;
            this.label10.Text = "Waybill ID";
            this.label10.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownVATInvoiceID
            // 
            this.numericUpDownVATInvoiceID.Location = new global::System.Drawing.Point(429, 74);
            this.numericUpDownVATInvoiceID.Name = "numericUpDownVATInvoiceID";
            this.numericUpDownVATInvoiceID.Size = new global::System.Drawing.Size(104, 20);
            this.numericUpDownVATInvoiceID.TabIndex = 3;
            // 
            // numericUpDownWaybillID
            // 
            this.numericUpDownWaybillID.Location = new global::System.Drawing.Point(147, 74);
            this.numericUpDownWaybillID.Name = "numericUpDownWaybillID";
            this.numericUpDownWaybillID.Size = new global::System.Drawing.Size(104, 20);
            this.numericUpDownWaybillID.TabIndex = 2;
            // 
            // textBoxVATInvoiceNumber
            // 
            this.textBoxVATInvoiceNumber.Location = new global::System.Drawing.Point(429, 29);
            this.textBoxVATInvoiceNumber.Name = "textBoxVATInvoiceNumber";
            this.textBoxVATInvoiceNumber.Size = new global::System.Drawing.Size(104, 20);
            this.textBoxVATInvoiceNumber.TabIndex = 1;
            // 
            // textBoxWaybillNumber
            // 
            this.textBoxWaybillNumber.Location = new global::System.Drawing.Point(147, 29);
            this.textBoxWaybillNumber.Name = "textBoxWaybillNumber";
            this.textBoxWaybillNumber.Size = new global::System.Drawing.Size(104, 20);
            this.textBoxWaybillNumber.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.buttonDeleteTransaction);
            this.tabPage3.Controls.Add(this.buttonUpdateTransaction);
            this.tabPage3.Controls.Add(this.buttonCreateTransaction);
            this.tabPage3.Location = new global::System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new global::System.Drawing.Size(814, 131);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Entries";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.LabelPayedExciseAccount);
            this.panel1.Controls.Add(this.label19);
            this.panel1.Controls.Add(this.oucComboButtonPayedExciseAccount);
            this.panel1.Controls.Add(this.oucComboButtonExpenseAccountForFixedAssetWriteOff);
            this.panel1.Controls.Add(this.LabelExpenseAccountForiFixedAssetWriteOff);
            this.panel1.Controls.Add(this.label21);
            this.panel1.Controls.Add(this.oucComboButtonExpenseAccountForitemWriteOff);
            this.panel1.Controls.Add(this.LabelExpenseAccountForitemWriteOff);
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.LabelPurchasedItemReturnAccount);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.oucComboButtonPurchasedItemReturnAccount);
            this.panel1.Controls.Add(this.LabelPayedVATAccount);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.LabelParentAccountOfSupplier);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.oucComboButtonPayedVATAccount);
            this.panel1.Controls.Add(this.oucComboButtonParentAccountofSupplier);
            this.panel1.Location = new global::System.Drawing.Point(6, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new global::System.Drawing.Size(805, 95);
            this.panel1.TabIndex = 100;
            // 
            // LabelPayedExciseAccount
            // 
            this.LabelPayedExciseAccount.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelPayedExciseAccount.BackColor = global::System.Drawing.Color.White;
            this.LabelPayedExciseAccount.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelPayedExciseAccount.Location = new global::System.Drawing.Point(513, 147);
            this.LabelPayedExciseAccount.MaxLength = 255;
            this.LabelPayedExciseAccount.Multiline = true;
            this.LabelPayedExciseAccount.Name = "LabelPayedExciseAccount";
            this.LabelPayedExciseAccount.ReadOnly = true;
            this.LabelPayedExciseAccount.Size = new global::System.Drawing.Size(240, 23);
            this.LabelPayedExciseAccount.TabIndex = 111;
            this.LabelPayedExciseAccount.TabStop = false;
            // 
            // label19
            // 
            this.label19.Location = new global::System.Drawing.Point(6, 149);
            this.label19.Name = "label19";
            this.label19.Size = new global::System.Drawing.Size(347, 23);
            this.label19.TabIndex = 117;
            this.label19.Text = "Payed excise account";
            this.label19.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonPayedExciseAccount
            // 
            this.oucComboButtonPayedExciseAccount.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonPayedExciseAccount.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPayedExciseAccount.Location = new global::System.Drawing.Point(361, 147);
            this.oucComboButtonPayedExciseAccount.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonPayedExciseAccount.Multiline = false;
            this.oucComboButtonPayedExciseAccount.Name = "oucComboButtonPayedExciseAccount";
            this.oucComboButtonPayedExciseAccount.Size = new global::System.Drawing.Size(149, 23);
            this.oucComboButtonPayedExciseAccount.TabIndex = 110;
            this.oucComboButtonPayedExciseAccount.Tag = "";
            this.oucComboButtonPayedExciseAccount.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPayedExciseAccount_OUCComboButtonChanged);
            // 
            // oucComboButtonExpenseAccountForFixedAssetWriteOff
            // 
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Location = new global::System.Drawing.Point(361, 88);
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Multiline = false;
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Name = "oucComboButtonExpenseAccountForFixedAssetWriteOff";
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Size = new global::System.Drawing.Size(149, 23);
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.TabIndex = 106;
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Tag = "";
            this.oucComboButtonExpenseAccountForFixedAssetWriteOff.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonExpenseAccountForFixedAssetWriteOff_OUCComboButtonChanged);
            // 
            // LabelExpenseAccountForiFixedAssetWriteOff
            // 
            this.LabelExpenseAccountForiFixedAssetWriteOff.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelExpenseAccountForiFixedAssetWriteOff.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelExpenseAccountForiFixedAssetWriteOff.Location = new global::System.Drawing.Point(513, 88);
            this.LabelExpenseAccountForiFixedAssetWriteOff.Name = "LabelExpenseAccountForiFixedAssetWriteOff";
            this.LabelExpenseAccountForiFixedAssetWriteOff.Size = new global::System.Drawing.Size(238, 23);
            this.LabelExpenseAccountForiFixedAssetWriteOff.TabIndex = 107;
            this.LabelExpenseAccountForiFixedAssetWriteOff.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            this.label21.Location = new global::System.Drawing.Point(6, 90);
            this.label21.Name = "label21";
            this.label21.Size = new global::System.Drawing.Size(347, 23);
            this.label21.TabIndex = 116;
            this.label21.Text = "Expense account for fixed asset write off";
            this.label21.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonExpenseAccountForitemWriteOff
            // 
            this.oucComboButtonExpenseAccountForitemWriteOff.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonExpenseAccountForitemWriteOff.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonExpenseAccountForitemWriteOff.Location = new global::System.Drawing.Point(361, 61);
            this.oucComboButtonExpenseAccountForitemWriteOff.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonExpenseAccountForitemWriteOff.Multiline = false;
            this.oucComboButtonExpenseAccountForitemWriteOff.Name = "oucComboButtonExpenseAccountForitemWriteOff";
            this.oucComboButtonExpenseAccountForitemWriteOff.Size = new global::System.Drawing.Size(149, 23);
            this.oucComboButtonExpenseAccountForitemWriteOff.TabIndex = 104;
            this.oucComboButtonExpenseAccountForitemWriteOff.Tag = "";
            this.oucComboButtonExpenseAccountForitemWriteOff.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonExpenseAccountForitemWriteOff_OUCComboButtonChanged);
            // 
            // LabelExpenseAccountForitemWriteOff
            // 
            this.LabelExpenseAccountForitemWriteOff.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelExpenseAccountForitemWriteOff.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelExpenseAccountForitemWriteOff.Location = new global::System.Drawing.Point(513, 61);
            this.LabelExpenseAccountForitemWriteOff.Name = "LabelExpenseAccountForitemWriteOff";
            this.LabelExpenseAccountForitemWriteOff.Size = new global::System.Drawing.Size(240, 23);
            this.LabelExpenseAccountForitemWriteOff.TabIndex = 105;
            this.LabelExpenseAccountForitemWriteOff.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new global::System.Drawing.Point(6, 63);
            this.label18.Name = "label18";
            this.label18.Size = new global::System.Drawing.Size(347, 23);
            this.label18.TabIndex = 115;
            this.label18.Text = "Expense account for item write off";
            this.label18.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelPurchasedItemReturnAccount
            // 
            this.LabelPurchasedItemReturnAccount.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelPurchasedItemReturnAccount.BackColor = global::System.Drawing.Color.White;
            this.LabelPurchasedItemReturnAccount.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelPurchasedItemReturnAccount.Location = new global::System.Drawing.Point(513, 32);
            this.LabelPurchasedItemReturnAccount.MaxLength = 255;
            this.LabelPurchasedItemReturnAccount.Name = "LabelPurchasedItemReturnAccount";
            this.LabelPurchasedItemReturnAccount.ReadOnly = true;
            this.LabelPurchasedItemReturnAccount.Size = new global::System.Drawing.Size(240, 20);
            this.LabelPurchasedItemReturnAccount.TabIndex = 103;
            this.LabelPurchasedItemReturnAccount.TabStop = false;
            // 
            // label9
            // 
            this.label9.Location = new global::System.Drawing.Point(6, 34);
            this.label9.Name = "label9";
            this.label9.Size = new global::System.Drawing.Size(347, 23);
            this.label9.TabIndex = 114;
            this.label9.Text = "Purchased item return account";
            this.label9.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonPurchasedItemReturnAccount
            // 
            this.oucComboButtonPurchasedItemReturnAccount.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonPurchasedItemReturnAccount.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPurchasedItemReturnAccount.Location = new global::System.Drawing.Point(361, 32);
            this.oucComboButtonPurchasedItemReturnAccount.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonPurchasedItemReturnAccount.Multiline = false;
            this.oucComboButtonPurchasedItemReturnAccount.Name = "oucComboButtonPurchasedItemReturnAccount";
            this.oucComboButtonPurchasedItemReturnAccount.Size = new global::System.Drawing.Size(149, 23);
            this.oucComboButtonPurchasedItemReturnAccount.TabIndex = 102;
            this.oucComboButtonPurchasedItemReturnAccount.Tag = "";
            this.oucComboButtonPurchasedItemReturnAccount.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPurchasedItemReturnAccount_OUCComboButtonChanged);
            // 
            // LabelPayedVATAccount
            // 
            this.LabelPayedVATAccount.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelPayedVATAccount.BackColor = global::System.Drawing.Color.White;
            this.LabelPayedVATAccount.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelPayedVATAccount.Location = new global::System.Drawing.Point(513, 118);
            this.LabelPayedVATAccount.MaxLength = 255;
            this.LabelPayedVATAccount.Multiline = true;
            this.LabelPayedVATAccount.Name = "LabelPayedVATAccount";
            this.LabelPayedVATAccount.ReadOnly = true;
            this.LabelPayedVATAccount.Size = new global::System.Drawing.Size(240, 23);
            this.LabelPayedVATAccount.TabIndex = 109;
            this.LabelPayedVATAccount.TabStop = false;
            // 
            // label6
            // 
            this.label6.Location = new global::System.Drawing.Point(6, 120);
            this.label6.Name = "label6";
            this.label6.Size = new global::System.Drawing.Size(347, 23);
            this.label6.TabIndex = 113;
            this.label6.Text = "Payed VAT account";
            this.label6.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelParentAccountOfSupplier
            // 
            this.LabelParentAccountOfSupplier.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelParentAccountOfSupplier.BackColor = global::System.Drawing.Color.White;
            this.LabelParentAccountOfSupplier.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelParentAccountOfSupplier.Location = new global::System.Drawing.Point(513, 3);
            this.LabelParentAccountOfSupplier.MaxLength = 255;
            this.LabelParentAccountOfSupplier.Name = "LabelParentAccountOfSupplier";
            this.LabelParentAccountOfSupplier.ReadOnly = true;
            this.LabelParentAccountOfSupplier.Size = new global::System.Drawing.Size(240, 20);
            this.LabelParentAccountOfSupplier.TabIndex = 101;
            this.LabelParentAccountOfSupplier.TabStop = false;
            // 
            // label5
            // 
            this.label5.Location = new global::System.Drawing.Point(6, 5);
            this.label5.Name = "label5";
            this.label5.Size = new global::System.Drawing.Size(347, 23);
            this.label5.TabIndex = 112;
            this.label5.Text = "Parent account of supplier";
            this.label5.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonPayedVATAccount
            // 
            this.oucComboButtonPayedVATAccount.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonPayedVATAccount.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPayedVATAccount.Location = new global::System.Drawing.Point(361, 118);
            this.oucComboButtonPayedVATAccount.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonPayedVATAccount.Multiline = false;
            this.oucComboButtonPayedVATAccount.Name = "oucComboButtonPayedVATAccount";
            this.oucComboButtonPayedVATAccount.Size = new global::System.Drawing.Size(149, 23);
            this.oucComboButtonPayedVATAccount.TabIndex = 108;
            this.oucComboButtonPayedVATAccount.Tag = "";
            this.oucComboButtonPayedVATAccount.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPayedVATAccount_OUCComboButtonChanged);
            // 
            // oucComboButtonParentAccountofSupplier
            // 
            this.oucComboButtonParentAccountofSupplier.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonParentAccountofSupplier.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonParentAccountofSupplier.Location = new global::System.Drawing.Point(361, 3);
            this.oucComboButtonParentAccountofSupplier.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonParentAccountofSupplier.Multiline = false;
            this.oucComboButtonParentAccountofSupplier.Name = "oucComboButtonParentAccountofSupplier";
            this.oucComboButtonParentAccountofSupplier.Size = new global::System.Drawing.Size(149, 23);
            this.oucComboButtonParentAccountofSupplier.TabIndex = 100;
            this.oucComboButtonParentAccountofSupplier.Tag = "";
            this.oucComboButtonParentAccountofSupplier.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonParentAccountofSupplier_OUCComboButtonChanged);
            // 
            // buttonDeleteTransaction
            // 
            this.buttonDeleteTransaction.Location = new global::System.Drawing.Point(248, 3);
            this.buttonDeleteTransaction.Name = "buttonDeleteTransaction";
            this.buttonDeleteTransaction.Size = new global::System.Drawing.Size(123, 27);
            this.buttonDeleteTransaction.TabIndex = 2;
            this.buttonDeleteTransaction.Text = "Delete";
            this.buttonDeleteTransaction.UseVisualStyleBackColor = true;
            this.buttonDeleteTransaction.Click += new global::System.EventHandler(this.buttonDeleteTransaction_Click);
            // 
            // buttonUpdateTransaction
            // 
            this.buttonUpdateTransaction.Location = new global::System.Drawing.Point(126, 3);
            this.buttonUpdateTransaction.Name = "buttonUpdateTransaction";
            this.buttonUpdateTransaction.Size = new global::System.Drawing.Size(123, 27);
            this.buttonUpdateTransaction.TabIndex = 1;
            this.buttonUpdateTransaction.Text = "Update";
            this.buttonUpdateTransaction.UseVisualStyleBackColor = true;
            this.buttonUpdateTransaction.Click += new global::System.EventHandler(this.buttonUpdateTransaction_Click);
            // 
            // buttonCreateTransaction
            // 
            this.buttonCreateTransaction.Location = new global::System.Drawing.Point(4, 3);
            this.buttonCreateTransaction.Name = "buttonCreateTransaction";
            this.buttonCreateTransaction.Size = new global::System.Drawing.Size(123, 27);
            this.buttonCreateTransaction.TabIndex = 0;
            this.buttonCreateTransaction.Text = "Create";
            this.buttonCreateTransaction.UseVisualStyleBackColor = true;
            this.buttonCreateTransaction.Click += new global::System.EventHandler(this.buttonCreateTransaction_Click);
            // 
            // labelWarning
            // 
            this.labelWarning.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.labelWarning.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelWarning.Location = new global::System.Drawing.Point(46, 506);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new global::System.Drawing.Size(583, 27);
            this.labelWarning.TabIndex = 137;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonClose.Location = new global::System.Drawing.Point(742, 508);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new global::System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 11;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new global::System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.Location = new global::System.Drawing.Point(635, 508);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new global::System.Drawing.Size(108, 27);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new global::System.EventHandler(this.buttonOK_Click);
            // 
            // label20
            // 
            this.label20.Location = new global::System.Drawing.Point(20, 190);
            this.label20.Name = "label20";
            this.label20.Size = new global::System.Drawing.Size(159, 23);
            this.label20.TabIndex = 133;
            this.label20.Text = "Cost centre";
            this.label20.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonCostCentre
            // 
            this.oucComboButtonCostCentre.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.oucComboButtonCostCentre.BackColor = global::System.Drawing.Color.White;
            this.oucComboButtonCostCentre.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostCentre.Location = new global::System.Drawing.Point(185, 190);
            this.oucComboButtonCostCentre.Margin = new global::System.Windows.Forms.Padding(0);
            this.oucComboButtonCostCentre.Multiline = false;
            this.oucComboButtonCostCentre.Name = "oucComboButtonCostCentre";
            this.oucComboButtonCostCentre.Size = new global::System.Drawing.Size(641, 23);
            this.oucComboButtonCostCentre.TabIndex = 4;
            this.oucComboButtonCostCentre.Tag = "";
            this.oucComboButtonCostCentre.OUCComboButtonChanged += new global::VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostCentre_OUCComboButtonChanged);
            // 
            // textBoxDocumentNumber
            // 
            this.textBoxDocumentNumber.Location = new global::System.Drawing.Point(680, 6);
            this.textBoxDocumentNumber.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.textBoxDocumentNumber.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Size = new global::System.Drawing.Size(32, 20);
            this.textBoxDocumentNumber.TabIndex = 1;
            this.textBoxDocumentNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBoxDocumentNumber.Visible = false;
            this.textBoxDocumentNumber.ValueChanged += new global::System.EventHandler(this.textBoxDocumentNumber_ValueChanged);
            // 
            // label13
            // 
            this.label13.Location = new global::System.Drawing.Point(346, 4);
            this.label13.Name = "label13";
            this.label13.Size = new global::System.Drawing.Size(136, 23);
            this.label13.TabIndex = 135;
            this.label13.Text = "Document number";
            this.label13.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new global::System.Drawing.Point(4, 4);
            this.label2.Name = "label2";
            this.label2.Size = new global::System.Drawing.Size(175, 23);
            this.label2.TabIndex = 134;
            this.label2.Text = "Transaction date";
            this.label2.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateTimePickerTransactionDate
            // 
            this.dateTimePickerTransactionDate.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 10F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerTransactionDate.Format = global::System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTransactionDate.Location = new global::System.Drawing.Point(185, 4);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Size = new global::System.Drawing.Size(155, 23);
            this.dateTimePickerTransactionDate.TabIndex = 0;
            this.dateTimePickerTransactionDate.ValueChanged += new global::System.EventHandler(this.dateTimePickerTransactionDate_ValueChanged);
            this.dateTimePickerTransactionDate.Leave += new global::System.EventHandler(this.dateTimePickerTransactionDate_Leave);
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Location = new global::System.Drawing.Point(8, 275);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new global::System.Drawing.Size(819, 232);
            this.tabControl2.TabIndex = 9;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.toolStrip2);
            this.tabPage4.Controls.Add(this.dataTreeGridViewItems);
            this.tabPage4.Controls.Add(this.toolStrip1);
            this.tabPage4.Location = new global::System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new global::System.Drawing.Size(811, 206);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "Items";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.toolStrip2.Dock = global::System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = global::System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton11,
            this.toolStripButton21,
            this.toolStripSeparator6,
            this.toolStripButton31});
            this.toolStrip2.Location = new global::System.Drawing.Point(134, 8);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new global::System.Drawing.Size(78, 25);
            this.toolStrip2.TabIndex = 104;
            this.toolStrip2.Text = "Action";
            this.toolStrip2.Visible = false;
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButton11.Image")));
            this.toolStripButton11.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButton11.Text = "Set item type to selected records where item code is empty";
            this.toolStripButton11.Click += new global::System.EventHandler(this.toolStripButton11_Click);
            // 
            // toolStripButton21
            // 
            this.toolStripButton21.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton21.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButton21.Image")));
            this.toolStripButton21.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton21.Name = "toolStripButton21";
            this.toolStripButton21.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButton21.Text = "Set register parent account to selected records where item code is empty";
            this.toolStripButton21.Click += new global::System.EventHandler(this.toolStripButton21_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new global::System.Drawing.Size(6, 25);
            // 
            // toolStripButton31
            // 
            this.toolStripButton31.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton31.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButton31.Image")));
            this.toolStripButton31.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton31.Name = "toolStripButton31";
            this.toolStripButton31.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButton31.Text = "Add new items by supplier code and name to selected records where item code is emp" +
                "ty";
            this.toolStripButton31.Click += new global::System.EventHandler(this.toolStripButton31_Click);
            // 
            // dataTreeGridViewItems
            // 
            this.dataTreeGridViewItems.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.dataTreeGridViewItems.BackColor = global::System.Drawing.Color.Transparent;
            this.dataTreeGridViewItems.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewItems.CurrentColumnIndex = -1;
            this.dataTreeGridViewItems.CurrentRowIndex = -1;
            this.dataTreeGridViewItems.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewItems.Location = new global::System.Drawing.Point(3, 33);
            this.dataTreeGridViewItems.Margin = new global::System.Windows.Forms.Padding(0);
            this.dataTreeGridViewItems.Name = "dataTreeGridViewItems";
            this.dataTreeGridViewItems.OUCSetChartXML = null;
            this.dataTreeGridViewItems.Size = new global::System.Drawing.Size(804, 171);
            this.dataTreeGridViewItems.TabIndex = 1;
            this.dataTreeGridViewItems.BeforeUpdate += new global::VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridViewItems_BeforeUpdate);
            this.dataTreeGridViewItems.BeforeStartUpdate += new global::VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridViewItems_BeforeStartUpdate);
            this.dataTreeGridViewItems.ComboBoxButtonClick += new global::VELVETRO.ComboBoxButtonEventHandler(this.dataTreeGridViewItems_ComboBoxButtonClick);
            this.dataTreeGridViewItems.ComboButtonButtonClick += new global::VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewItems_ComboButtonButtonClick);
            this.dataTreeGridViewItems.ComboButtonListNeeded += new global::VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewItems_ComboButtonListNeeded);
            this.dataTreeGridViewItems.AfterUpdate += new global::VELVETRO.AfterUpdateEventHandler(this.dataTreeGridViewItems_AfterUpdate);
            this.dataTreeGridViewItems.AfterInsert += new global::VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewItems_AfterInsert);
            this.dataTreeGridViewItems.AfterDelete += new global::VELVETRO.AfterDeleteEventHandler(this.dataTreeGridViewItems_AfterDelete);
            this.dataTreeGridViewItems.CellFormatting += new global::System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridViewItems_CellFormatting);
            this.dataTreeGridViewItems.SelectionChanged += new global::System.EventHandler(this.dataTreeGridViewItems_SelectionChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = global::System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = global::System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewItem,
            this.toolStripButtonUpdateItem,
            this.toolStripButtonDeleteItem,
            this.toolStripSeparator1,
            this.toolStripButtonSetItemType,
            this.toolStripSeparator2,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator3,
            this.toolStripButtonSetAccount,
            this.toolStripButtonSetStock});
            this.toolStrip1.Location = new global::System.Drawing.Point(6, 8);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new global::System.Drawing.Size(236, 25);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "Action";
            // 
            // toolStripButtonAddNewItem
            // 
            this.toolStripButtonAddNewItem.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewItem.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewItem.MergeAction = global::System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewItem.Text = "Add record - Ins";
            this.toolStripButtonAddNewItem.Click += new global::System.EventHandler(this.toolStripButtonAddNewItem_Click);
            // 
            // toolStripButtonUpdateItem
            // 
            this.toolStripButtonUpdateItem.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateItem.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateItem.MergeAction = global::System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateItem.Name = "toolStripButtonUpdateItem";
            this.toolStripButtonUpdateItem.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateItem.Text = "Update - F2";
            this.toolStripButtonUpdateItem.Click += new global::System.EventHandler(this.toolStripButtonUpdateItem_Click);
            // 
            // toolStripButtonDeleteItem
            // 
            this.toolStripButtonDeleteItem.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteItem.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteItem.MergeAction = global::System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteItem.Text = "Delete record - Del";
            this.toolStripButtonDeleteItem.Click += new global::System.EventHandler(this.toolStripButtonDeleteItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new global::System.Drawing.Size(6, 25);
            // 
            // toolStripButtonSetItemType
            // 
            this.toolStripButtonSetItemType.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSetItemType.Image = global::JaldaDor.Properties.Resources.ItemAndService;
            this.toolStripButtonSetItemType.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonSetItemType.Name = "toolStripButtonSetItemType";
            this.toolStripButtonSetItemType.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButtonSetItemType.Text = "Item - Alt+I";
            this.toolStripButtonSetItemType.Click += new global::System.EventHandler(this.toolStripButtonSetItemType_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new global::System.Drawing.Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::JaldaDor.Properties.Resources.AccountAllBalances;
            this.toolStripButton1.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Item accounts balances - Alt+Q";
            this.toolStripButton1.Click += new global::System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::JaldaDor.Properties.Resources.ItemsBalances;
            this.toolStripButton2.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "Import from items balances - Alt+A";
            this.toolStripButton2.Click += new global::System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new global::System.Drawing.Size(6, 25);
            // 
            // toolStripButtonSetAccount
            // 
            this.toolStripButtonSetAccount.BackColor = global::System.Drawing.Color.Transparent;
            this.toolStripButtonSetAccount.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSetAccount.Image = global::JaldaDor.Properties.Resources.ChartOfAccounts;
            this.toolStripButtonSetAccount.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonSetAccount.Name = "toolStripButtonSetAccount";
            this.toolStripButtonSetAccount.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButtonSetAccount.Text = "Set register parent account to selected records";
            this.toolStripButtonSetAccount.Click += new global::System.EventHandler(this.toolStripButtonSetAccount_Click_1);
            // 
            // toolStripButtonSetStock
            // 
            this.toolStripButtonSetStock.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSetStock.Image = global::JaldaDor.Properties.Resources.AccountBalanceToRow;
            this.toolStripButtonSetStock.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonSetStock.Name = "toolStripButtonSetStock";
            this.toolStripButtonSetStock.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButtonSetStock.Text = "Fill [stock] field for selected records.";
            this.toolStripButtonSetStock.Click += new global::System.EventHandler(this.toolStripButtonSetStock_Click);
            // 
            // buttonRelatedDependindTransactions
            // 
            this.buttonRelatedDependindTransactions.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonRelatedDependindTransactions.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.buttonRelatedDependindTransactions.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRelatedDependindTransactions.Image = ((Image)(global::JaldaDor.Properties.Resources.Link));
            this.buttonRelatedDependindTransactions.Location = new global::System.Drawing.Point(8, 509);
            this.buttonRelatedDependindTransactions.Name = "buttonRelatedDependindTransactions";
            this.buttonRelatedDependindTransactions.Size = new global::System.Drawing.Size(30, 26);
            this.buttonRelatedDependindTransactions.TabIndex = 140;
            this.toolTip1.SetToolTip(this.buttonRelatedDependindTransactions, "Related/Depending transactions  (Alt + L)");
            this.buttonRelatedDependindTransactions.UseVisualStyleBackColor = true;
            this.buttonRelatedDependindTransactions.Click += new global::System.EventHandler(this.buttonRelatedDependindTransactions_Click);
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.comboBoxStatus.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStatus.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 10F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxStatus.FormattingEnabled = true;
            this.comboBoxStatus.Items.AddRange(new object[] {
            "",
            "მომზადება",
            "დადასტურებული",
            "დასრულებული",
            "უარყოფილი"});
            this.comboBoxStatus.Location = new global::System.Drawing.Point(680, 3);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Size = new global::System.Drawing.Size(147, 24);
            this.comboBoxStatus.TabIndex = 2;
            this.toolTip1.SetToolTip(this.comboBoxStatus, "Status");
            this.comboBoxStatus.SelectedIndexChanged += new global::System.EventHandler(this.comboBoxStatus_SelectedIndexChanged);
            // 
            // textBoxTransactionDocumentNumber
            // 
            this.textBoxTransactionDocumentNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBoxTransactionDocumentNumber.Location = new global::System.Drawing.Point(488, 6);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Size = new global::System.Drawing.Size(185, 20);
            this.textBoxTransactionDocumentNumber.TabIndex = 1;
            this.textBoxTransactionDocumentNumber.TextChanged += new global::System.EventHandler(this.textBoxTransactionDocumentNumber_TextChanged);
            // 
            // FormReturnToSupplierOperationUpdate
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(832, 537);
            this.Controls.Add(this.textBoxAmount);
            this.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.Controls.Add(this.comboBoxStatus);
            this.Controls.Add(this.buttonRelatedDependindTransactions);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.oucComboButtonCostCentre);
            this.Controls.Add(this.textBoxDocumentNumber);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerTransactionDate);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.labelRate);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.oucNumericTextBoxRate);
            this.Controls.Add(this.checkBoxIsRateFixed);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.oucComboButtonCurrency);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new global::System.Drawing.Size(848, 575);
            this.Name = "FormReturnToSupplierOperationUpdate";
            this.Text = "Return to supplier operation update";
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.FormReturnToSupplierOperationUpdate_FormClosing);
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.FormReturnToSupplierOperationUpdate_FormClosed);
            this.Load += new global::System.EventHandler(this.FormReturnToSupplierOperationUpdate_Load);
            this.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.FormReturnToSupplierOperationUpdate_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.numericUpDownTaxDocumentID).EndInit();
            ((ISupportInitialize)this.numericUpDownVATInvoiceID).EndInit();
            ((ISupportInitialize)this.numericUpDownWaybillID).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.textBoxDocumentNumber).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
