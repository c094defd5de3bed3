namespace JaldaDor
{
    partial class FormCashIncomeOrderUpdate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DateTimePicker dateTimePickerDocumentDate;
        private System.Windows.Forms.Label labelDocumentDate;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.Label labelTransactionDocumentNumber;
        private System.Windows.Forms.ComboBox comboBoxPayerID;
        private System.Windows.Forms.Label labelPayerID;
        private System.Windows.Forms.ComboBox comboBoxOA_CurrenciesID;
        private System.Windows.Forms.Label labelOA_CurrenciesID;
        private System.Windows.Forms.TextBox textBoxAmount;
        private System.Windows.Forms.Label labelAmount;
        private System.Windows.Forms.ComboBox comboBoxCashAccountInRegisterCurrencyID;
        private System.Windows.Forms.Label labelCashAccountInRegisterCurrencyID;
        private System.Windows.Forms.ComboBox comboBoxCashAccountInOtherCurrencyID;
        private System.Windows.Forms.Label labelCashAccountInOtherCurrencyID;
        private System.Windows.Forms.ComboBox comboBoxOA_AccountsID;
        private System.Windows.Forms.Label labelOA_AccountsID;
        private System.Windows.Forms.ComboBox comboBoxOA_CashflowCategoriesID;
        private System.Windows.Forms.Label labelOA_CashflowCategoriesID;
        private System.Windows.Forms.ComboBox comboBoxOA_CostCentreID;
        private System.Windows.Forms.Label labelOA_CostCentreID;
        private System.Windows.Forms.ComboBox comboBoxOA_StatusID;
        private System.Windows.Forms.Label labelOA_StatusID;
        private System.Windows.Forms.TextBox textBoxBase;
        private System.Windows.Forms.Label labelBase;
        private System.Windows.Forms.TextBox textBoxAppendix;
        private System.Windows.Forms.Label labelAppendix;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonEntries;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dateTimePickerDocumentDate = new System.Windows.Forms.DateTimePicker();
            this.labelDocumentDate = new System.Windows.Forms.Label();
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.labelTransactionDocumentNumber = new System.Windows.Forms.Label();
            this.comboBoxPayerID = new System.Windows.Forms.ComboBox();
            this.labelPayerID = new System.Windows.Forms.Label();
            this.comboBoxOA_CurrenciesID = new System.Windows.Forms.ComboBox();
            this.labelOA_CurrenciesID = new System.Windows.Forms.Label();
            this.textBoxAmount = new System.Windows.Forms.TextBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.comboBoxCashAccountInRegisterCurrencyID = new System.Windows.Forms.ComboBox();
            this.labelCashAccountInRegisterCurrencyID = new System.Windows.Forms.Label();
            this.comboBoxCashAccountInOtherCurrencyID = new System.Windows.Forms.ComboBox();
            this.labelCashAccountInOtherCurrencyID = new System.Windows.Forms.Label();
            this.comboBoxOA_AccountsID = new System.Windows.Forms.ComboBox();
            this.labelOA_AccountsID = new System.Windows.Forms.Label();
            this.comboBoxOA_CashflowCategoriesID = new System.Windows.Forms.ComboBox();
            this.labelOA_CashflowCategoriesID = new System.Windows.Forms.Label();
            this.comboBoxOA_CostCentreID = new System.Windows.Forms.ComboBox();
            this.labelOA_CostCentreID = new System.Windows.Forms.Label();
            this.comboBoxOA_StatusID = new System.Windows.Forms.ComboBox();
            this.labelOA_StatusID = new System.Windows.Forms.Label();
            this.textBoxBase = new System.Windows.Forms.TextBox();
            this.labelBase = new System.Windows.Forms.Label();
            this.textBoxAppendix = new System.Windows.Forms.TextBox();
            this.labelAppendix = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonEntries = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelDocumentDate
            // 
            this.labelDocumentDate.Location = new System.Drawing.Point(10, 15);
            this.labelDocumentDate.Name = "labelDocumentDate";
            this.labelDocumentDate.Size = new System.Drawing.Size(150, 20);
            this.labelDocumentDate.Text = "Date";
            this.labelDocumentDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerDocumentDate
            // 
            this.dateTimePickerDocumentDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerDocumentDate.Location = new System.Drawing.Point(168, 12);
            this.dateTimePickerDocumentDate.Name = "dateTimePickerDocumentDate";
            this.dateTimePickerDocumentDate.Size = new System.Drawing.Size(500, 21);
            this.dateTimePickerDocumentDate.TabIndex = 0;
            // 
            // labelTransactionDocumentNumber
            // 
            this.labelTransactionDocumentNumber.Location = new System.Drawing.Point(10, 42);
            this.labelTransactionDocumentNumber.Name = "labelTransactionDocumentNumber";
            this.labelTransactionDocumentNumber.Size = new System.Drawing.Size(150, 20);
            this.labelTransactionDocumentNumber.Text = "Document number";
            this.labelTransactionDocumentNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxTransactionDocumentNumber
            // 
            this.textBoxTransactionDocumentNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTransactionDocumentNumber.Location = new System.Drawing.Point(168, 39);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Size = new System.Drawing.Size(500, 21);
            this.textBoxTransactionDocumentNumber.TabIndex = 1;
            // 
            // labelPayerID
            // 
            this.labelPayerID.Location = new System.Drawing.Point(10, 69);
            this.labelPayerID.Name = "labelPayerID";
            this.labelPayerID.Size = new System.Drawing.Size(150, 20);
            this.labelPayerID.Text = "Payer";
            this.labelPayerID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxPayerID
            // 
            this.comboBoxPayerID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPayerID.Location = new System.Drawing.Point(168, 66);
            this.comboBoxPayerID.Name = "comboBoxPayerID";
            this.comboBoxPayerID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxPayerID.TabIndex = 2;
            this.comboBoxPayerID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelOA_CurrenciesID
            // 
            this.labelOA_CurrenciesID.Location = new System.Drawing.Point(10, 96);
            this.labelOA_CurrenciesID.Name = "labelOA_CurrenciesID";
            this.labelOA_CurrenciesID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_CurrenciesID.Text = "Currency";
            this.labelOA_CurrenciesID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_CurrenciesID
            // 
            this.comboBoxOA_CurrenciesID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_CurrenciesID.Location = new System.Drawing.Point(168, 93);
            this.comboBoxOA_CurrenciesID.Name = "comboBoxOA_CurrenciesID";
            this.comboBoxOA_CurrenciesID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_CurrenciesID.TabIndex = 3;
            this.comboBoxOA_CurrenciesID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelAmount
            // 
            this.labelAmount.Location = new System.Drawing.Point(10, 123);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(150, 20);
            this.labelAmount.Text = "Amount";
            this.labelAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAmount
            // 
            this.textBoxAmount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAmount.Location = new System.Drawing.Point(168, 120);
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Size = new System.Drawing.Size(500, 21);
            this.textBoxAmount.TabIndex = 4;
            // 
            // labelCashAccountInRegisterCurrencyID
            // 
            this.labelCashAccountInRegisterCurrencyID.Location = new System.Drawing.Point(10, 150);
            this.labelCashAccountInRegisterCurrencyID.Name = "labelCashAccountInRegisterCurrencyID";
            this.labelCashAccountInRegisterCurrencyID.Size = new System.Drawing.Size(150, 20);
            this.labelCashAccountInRegisterCurrencyID.Text = "Cash account";
            this.labelCashAccountInRegisterCurrencyID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxCashAccountInRegisterCurrencyID
            // 
            this.comboBoxCashAccountInRegisterCurrencyID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCashAccountInRegisterCurrencyID.Location = new System.Drawing.Point(168, 147);
            this.comboBoxCashAccountInRegisterCurrencyID.Name = "comboBoxCashAccountInRegisterCurrencyID";
            this.comboBoxCashAccountInRegisterCurrencyID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxCashAccountInRegisterCurrencyID.TabIndex = 5;
            this.comboBoxCashAccountInRegisterCurrencyID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelCashAccountInOtherCurrencyID
            // 
            this.labelCashAccountInOtherCurrencyID.Location = new System.Drawing.Point(10, 177);
            this.labelCashAccountInOtherCurrencyID.Name = "labelCashAccountInOtherCurrencyID";
            this.labelCashAccountInOtherCurrencyID.Size = new System.Drawing.Size(150, 20);
            this.labelCashAccountInOtherCurrencyID.Text = "Cash account in other currency";
            this.labelCashAccountInOtherCurrencyID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxCashAccountInOtherCurrencyID
            // 
            this.comboBoxCashAccountInOtherCurrencyID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCashAccountInOtherCurrencyID.Location = new System.Drawing.Point(168, 174);
            this.comboBoxCashAccountInOtherCurrencyID.Name = "comboBoxCashAccountInOtherCurrencyID";
            this.comboBoxCashAccountInOtherCurrencyID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxCashAccountInOtherCurrencyID.TabIndex = 6;
            this.comboBoxCashAccountInOtherCurrencyID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelOA_AccountsID
            // 
            this.labelOA_AccountsID.Location = new System.Drawing.Point(10, 204);
            this.labelOA_AccountsID.Name = "labelOA_AccountsID";
            this.labelOA_AccountsID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_AccountsID.Text = "Corresponding account";
            this.labelOA_AccountsID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_AccountsID
            // 
            this.comboBoxOA_AccountsID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_AccountsID.Location = new System.Drawing.Point(168, 201);
            this.comboBoxOA_AccountsID.Name = "comboBoxOA_AccountsID";
            this.comboBoxOA_AccountsID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_AccountsID.TabIndex = 7;
            this.comboBoxOA_AccountsID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelOA_CashflowCategoriesID
            // 
            this.labelOA_CashflowCategoriesID.Location = new System.Drawing.Point(10, 231);
            this.labelOA_CashflowCategoriesID.Name = "labelOA_CashflowCategoriesID";
            this.labelOA_CashflowCategoriesID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_CashflowCategoriesID.Text = "Cash flow";
            this.labelOA_CashflowCategoriesID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_CashflowCategoriesID
            // 
            this.comboBoxOA_CashflowCategoriesID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_CashflowCategoriesID.Location = new System.Drawing.Point(168, 228);
            this.comboBoxOA_CashflowCategoriesID.Name = "comboBoxOA_CashflowCategoriesID";
            this.comboBoxOA_CashflowCategoriesID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_CashflowCategoriesID.TabIndex = 8;
            this.comboBoxOA_CashflowCategoriesID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelOA_CostCentreID
            // 
            this.labelOA_CostCentreID.Location = new System.Drawing.Point(10, 258);
            this.labelOA_CostCentreID.Name = "labelOA_CostCentreID";
            this.labelOA_CostCentreID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_CostCentreID.Text = "Cost centre";
            this.labelOA_CostCentreID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_CostCentreID
            // 
            this.comboBoxOA_CostCentreID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_CostCentreID.Location = new System.Drawing.Point(168, 255);
            this.comboBoxOA_CostCentreID.Name = "comboBoxOA_CostCentreID";
            this.comboBoxOA_CostCentreID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_CostCentreID.TabIndex = 9;
            this.comboBoxOA_CostCentreID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelOA_StatusID
            // 
            this.labelOA_StatusID.Location = new System.Drawing.Point(10, 285);
            this.labelOA_StatusID.Name = "labelOA_StatusID";
            this.labelOA_StatusID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_StatusID.Text = "Status";
            this.labelOA_StatusID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_StatusID
            // 
            this.comboBoxOA_StatusID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_StatusID.Location = new System.Drawing.Point(168, 282);
            this.comboBoxOA_StatusID.Name = "comboBoxOA_StatusID";
            this.comboBoxOA_StatusID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_StatusID.TabIndex = 10;
            this.comboBoxOA_StatusID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelBase
            // 
            this.labelBase.Location = new System.Drawing.Point(10, 312);
            this.labelBase.Name = "labelBase";
            this.labelBase.Size = new System.Drawing.Size(150, 20);
            this.labelBase.Text = "Base";
            this.labelBase.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxBase
            // 
            this.textBoxBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBase.Location = new System.Drawing.Point(168, 309);
            this.textBoxBase.Name = "textBoxBase";
            this.textBoxBase.Size = new System.Drawing.Size(500, 40);
            this.textBoxBase.TabIndex = 11;
            this.textBoxBase.Multiline = true;
            // 
            // labelAppendix
            // 
            this.labelAppendix.Location = new System.Drawing.Point(10, 358);
            this.labelAppendix.Name = "labelAppendix";
            this.labelAppendix.Size = new System.Drawing.Size(150, 20);
            this.labelAppendix.Text = "Appendix";
            this.labelAppendix.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAppendix
            // 
            this.textBoxAppendix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAppendix.Location = new System.Drawing.Point(168, 355);
            this.textBoxAppendix.Name = "textBoxAppendix";
            this.textBoxAppendix.Size = new System.Drawing.Size(500, 21);
            this.textBoxAppendix.TabIndex = 12;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(407, 382);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonEntries
            // 
            this.buttonEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEntries.Location = new System.Drawing.Point(496, 382);
            this.buttonEntries.Name = "buttonEntries";
            this.buttonEntries.Size = new System.Drawing.Size(83, 27);
            this.buttonEntries.TabIndex = 14;
            this.buttonEntries.Text = "Entries";
            this.buttonEntries.UseVisualStyleBackColor = true;
            this.buttonEntries.Click += new System.EventHandler(this.buttonEntries_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(585, 382);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormCashIncomeOrderUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 421);
            this.Controls.Add(this.dateTimePickerDocumentDate);
            this.Controls.Add(this.labelDocumentDate);
            this.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.Controls.Add(this.labelTransactionDocumentNumber);
            this.Controls.Add(this.comboBoxPayerID);
            this.Controls.Add(this.labelPayerID);
            this.Controls.Add(this.comboBoxOA_CurrenciesID);
            this.Controls.Add(this.labelOA_CurrenciesID);
            this.Controls.Add(this.textBoxAmount);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.comboBoxCashAccountInRegisterCurrencyID);
            this.Controls.Add(this.labelCashAccountInRegisterCurrencyID);
            this.Controls.Add(this.comboBoxCashAccountInOtherCurrencyID);
            this.Controls.Add(this.labelCashAccountInOtherCurrencyID);
            this.Controls.Add(this.comboBoxOA_AccountsID);
            this.Controls.Add(this.labelOA_AccountsID);
            this.Controls.Add(this.comboBoxOA_CashflowCategoriesID);
            this.Controls.Add(this.labelOA_CashflowCategoriesID);
            this.Controls.Add(this.comboBoxOA_CostCentreID);
            this.Controls.Add(this.labelOA_CostCentreID);
            this.Controls.Add(this.comboBoxOA_StatusID);
            this.Controls.Add(this.labelOA_StatusID);
            this.Controls.Add(this.textBoxBase);
            this.Controls.Add(this.labelBase);
            this.Controls.Add(this.textBoxAppendix);
            this.Controls.Add(this.labelAppendix);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonEntries);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.Name = "FormCashIncomeOrderUpdate";
            this.Text = "Cash income order";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCashIncomeOrderUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCashIncomeOrderUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCashIncomeOrderUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCashIncomeOrderUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
