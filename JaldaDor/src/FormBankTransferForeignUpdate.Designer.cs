namespace JaldaDor
{
    partial class FormBankTransferForeignUpdate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.Label labelTransactionDocumentNumber;
        private System.Windows.Forms.ComboBox comboBoxBankAccountsID;
        private System.Windows.Forms.Label labelBankAccountsID;
        private System.Windows.Forms.ComboBox comboBoxCurrencyID;
        private System.Windows.Forms.Label labelCurrencyID;
        private System.Windows.Forms.ComboBox comboBoxReceiverID;
        private System.Windows.Forms.Label labelReceiverID;
        private System.Windows.Forms.TextBox textBoxReceiverAddress;
        private System.Windows.Forms.Label labelReceiverAddress;
        private System.Windows.Forms.TextBox textBoxReceiverBankAccount;
        private System.Windows.Forms.Label labelReceiverBankAccount;
        private System.Windows.Forms.TextBox textBoxBeneficiaryBankSWIFT;
        private System.Windows.Forms.Label labelBeneficiaryBankSWIFT;
        private System.Windows.Forms.ComboBox comboBoxReceiverParentAccountsID;
        private System.Windows.Forms.Label labelReceiverParentAccountsID;
        private System.Windows.Forms.TextBox textBoxAmount;
        private System.Windows.Forms.Label labelAmount;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.TextBox textBoxAdditionalInfo;
        private System.Windows.Forms.Label labelAdditionalInfo;
        private System.Windows.Forms.ComboBox comboBoxOA_CostCentreID;
        private System.Windows.Forms.Label labelOA_CostCentreID;
        private System.Windows.Forms.ComboBox comboBoxOA_StatusID;
        private System.Windows.Forms.Label labelOA_StatusID;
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
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.labelTransactionDocumentNumber = new System.Windows.Forms.Label();
            this.comboBoxBankAccountsID = new System.Windows.Forms.ComboBox();
            this.labelBankAccountsID = new System.Windows.Forms.Label();
            this.comboBoxCurrencyID = new System.Windows.Forms.ComboBox();
            this.labelCurrencyID = new System.Windows.Forms.Label();
            this.comboBoxReceiverID = new System.Windows.Forms.ComboBox();
            this.labelReceiverID = new System.Windows.Forms.Label();
            this.textBoxReceiverAddress = new System.Windows.Forms.TextBox();
            this.labelReceiverAddress = new System.Windows.Forms.Label();
            this.textBoxReceiverBankAccount = new System.Windows.Forms.TextBox();
            this.labelReceiverBankAccount = new System.Windows.Forms.Label();
            this.textBoxBeneficiaryBankSWIFT = new System.Windows.Forms.TextBox();
            this.labelBeneficiaryBankSWIFT = new System.Windows.Forms.Label();
            this.comboBoxReceiverParentAccountsID = new System.Windows.Forms.ComboBox();
            this.labelReceiverParentAccountsID = new System.Windows.Forms.Label();
            this.textBoxAmount = new System.Windows.Forms.TextBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.labelComment = new System.Windows.Forms.Label();
            this.textBoxAdditionalInfo = new System.Windows.Forms.TextBox();
            this.labelAdditionalInfo = new System.Windows.Forms.Label();
            this.comboBoxOA_CostCentreID = new System.Windows.Forms.ComboBox();
            this.labelOA_CostCentreID = new System.Windows.Forms.Label();
            this.comboBoxOA_StatusID = new System.Windows.Forms.ComboBox();
            this.labelOA_StatusID = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonEntries = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelTransactionDocumentNumber
            // 
            this.labelTransactionDocumentNumber.Location = new System.Drawing.Point(10, 15);
            this.labelTransactionDocumentNumber.Name = "labelTransactionDocumentNumber";
            this.labelTransactionDocumentNumber.Size = new System.Drawing.Size(150, 20);
            this.labelTransactionDocumentNumber.Text = "Document number";
            this.labelTransactionDocumentNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxTransactionDocumentNumber
            // 
            this.textBoxTransactionDocumentNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTransactionDocumentNumber.Location = new System.Drawing.Point(168, 12);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Size = new System.Drawing.Size(500, 21);
            this.textBoxTransactionDocumentNumber.TabIndex = 0;
            // 
            // labelBankAccountsID
            // 
            this.labelBankAccountsID.Location = new System.Drawing.Point(10, 42);
            this.labelBankAccountsID.Name = "labelBankAccountsID";
            this.labelBankAccountsID.Size = new System.Drawing.Size(150, 20);
            this.labelBankAccountsID.Text = "Bank account";
            this.labelBankAccountsID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxBankAccountsID
            // 
            this.comboBoxBankAccountsID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxBankAccountsID.Location = new System.Drawing.Point(168, 39);
            this.comboBoxBankAccountsID.Name = "comboBoxBankAccountsID";
            this.comboBoxBankAccountsID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxBankAccountsID.TabIndex = 1;
            this.comboBoxBankAccountsID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelCurrencyID
            // 
            this.labelCurrencyID.Location = new System.Drawing.Point(10, 69);
            this.labelCurrencyID.Name = "labelCurrencyID";
            this.labelCurrencyID.Size = new System.Drawing.Size(150, 20);
            this.labelCurrencyID.Text = "Currency";
            this.labelCurrencyID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxCurrencyID
            // 
            this.comboBoxCurrencyID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCurrencyID.Location = new System.Drawing.Point(168, 66);
            this.comboBoxCurrencyID.Name = "comboBoxCurrencyID";
            this.comboBoxCurrencyID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxCurrencyID.TabIndex = 2;
            this.comboBoxCurrencyID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelReceiverID
            // 
            this.labelReceiverID.Location = new System.Drawing.Point(10, 96);
            this.labelReceiverID.Name = "labelReceiverID";
            this.labelReceiverID.Size = new System.Drawing.Size(150, 20);
            this.labelReceiverID.Text = "Receiver";
            this.labelReceiverID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxReceiverID
            // 
            this.comboBoxReceiverID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxReceiverID.Location = new System.Drawing.Point(168, 93);
            this.comboBoxReceiverID.Name = "comboBoxReceiverID";
            this.comboBoxReceiverID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxReceiverID.TabIndex = 3;
            this.comboBoxReceiverID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelReceiverAddress
            // 
            this.labelReceiverAddress.Location = new System.Drawing.Point(10, 123);
            this.labelReceiverAddress.Name = "labelReceiverAddress";
            this.labelReceiverAddress.Size = new System.Drawing.Size(150, 20);
            this.labelReceiverAddress.Text = "Receiver address";
            this.labelReceiverAddress.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxReceiverAddress
            // 
            this.textBoxReceiverAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxReceiverAddress.Location = new System.Drawing.Point(168, 120);
            this.textBoxReceiverAddress.Name = "textBoxReceiverAddress";
            this.textBoxReceiverAddress.Size = new System.Drawing.Size(500, 21);
            this.textBoxReceiverAddress.TabIndex = 4;
            // 
            // labelReceiverBankAccount
            // 
            this.labelReceiverBankAccount.Location = new System.Drawing.Point(10, 150);
            this.labelReceiverBankAccount.Name = "labelReceiverBankAccount";
            this.labelReceiverBankAccount.Size = new System.Drawing.Size(150, 20);
            this.labelReceiverBankAccount.Text = "Receiver bank account";
            this.labelReceiverBankAccount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxReceiverBankAccount
            // 
            this.textBoxReceiverBankAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxReceiverBankAccount.Location = new System.Drawing.Point(168, 147);
            this.textBoxReceiverBankAccount.Name = "textBoxReceiverBankAccount";
            this.textBoxReceiverBankAccount.Size = new System.Drawing.Size(500, 21);
            this.textBoxReceiverBankAccount.TabIndex = 5;
            // 
            // labelBeneficiaryBankSWIFT
            // 
            this.labelBeneficiaryBankSWIFT.Location = new System.Drawing.Point(10, 177);
            this.labelBeneficiaryBankSWIFT.Name = "labelBeneficiaryBankSWIFT";
            this.labelBeneficiaryBankSWIFT.Size = new System.Drawing.Size(150, 20);
            this.labelBeneficiaryBankSWIFT.Text = "Beneficiary bank SWIFT";
            this.labelBeneficiaryBankSWIFT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxBeneficiaryBankSWIFT
            // 
            this.textBoxBeneficiaryBankSWIFT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBeneficiaryBankSWIFT.Location = new System.Drawing.Point(168, 174);
            this.textBoxBeneficiaryBankSWIFT.Name = "textBoxBeneficiaryBankSWIFT";
            this.textBoxBeneficiaryBankSWIFT.Size = new System.Drawing.Size(500, 21);
            this.textBoxBeneficiaryBankSWIFT.TabIndex = 6;
            // 
            // labelReceiverParentAccountsID
            // 
            this.labelReceiverParentAccountsID.Location = new System.Drawing.Point(10, 204);
            this.labelReceiverParentAccountsID.Name = "labelReceiverParentAccountsID";
            this.labelReceiverParentAccountsID.Size = new System.Drawing.Size(150, 20);
            this.labelReceiverParentAccountsID.Text = "Receiver account";
            this.labelReceiverParentAccountsID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxReceiverParentAccountsID
            // 
            this.comboBoxReceiverParentAccountsID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxReceiverParentAccountsID.Location = new System.Drawing.Point(168, 201);
            this.comboBoxReceiverParentAccountsID.Name = "comboBoxReceiverParentAccountsID";
            this.comboBoxReceiverParentAccountsID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxReceiverParentAccountsID.TabIndex = 7;
            this.comboBoxReceiverParentAccountsID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelAmount
            // 
            this.labelAmount.Location = new System.Drawing.Point(10, 231);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(150, 20);
            this.labelAmount.Text = "Amount";
            this.labelAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAmount
            // 
            this.textBoxAmount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAmount.Location = new System.Drawing.Point(168, 228);
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Size = new System.Drawing.Size(500, 21);
            this.textBoxAmount.TabIndex = 8;
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(10, 258);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(150, 20);
            this.labelComment.Text = "Comment";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxComment.Location = new System.Drawing.Point(168, 255);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(500, 40);
            this.textBoxComment.TabIndex = 9;
            this.textBoxComment.Multiline = true;
            // 
            // labelAdditionalInfo
            // 
            this.labelAdditionalInfo.Location = new System.Drawing.Point(10, 304);
            this.labelAdditionalInfo.Name = "labelAdditionalInfo";
            this.labelAdditionalInfo.Size = new System.Drawing.Size(150, 20);
            this.labelAdditionalInfo.Text = "Additional info";
            this.labelAdditionalInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAdditionalInfo
            // 
            this.textBoxAdditionalInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAdditionalInfo.Location = new System.Drawing.Point(168, 301);
            this.textBoxAdditionalInfo.Name = "textBoxAdditionalInfo";
            this.textBoxAdditionalInfo.Size = new System.Drawing.Size(500, 21);
            this.textBoxAdditionalInfo.TabIndex = 10;
            // 
            // labelOA_CostCentreID
            // 
            this.labelOA_CostCentreID.Location = new System.Drawing.Point(10, 331);
            this.labelOA_CostCentreID.Name = "labelOA_CostCentreID";
            this.labelOA_CostCentreID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_CostCentreID.Text = "Cost centre";
            this.labelOA_CostCentreID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_CostCentreID
            // 
            this.comboBoxOA_CostCentreID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_CostCentreID.Location = new System.Drawing.Point(168, 328);
            this.comboBoxOA_CostCentreID.Name = "comboBoxOA_CostCentreID";
            this.comboBoxOA_CostCentreID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_CostCentreID.TabIndex = 11;
            this.comboBoxOA_CostCentreID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelOA_StatusID
            // 
            this.labelOA_StatusID.Location = new System.Drawing.Point(10, 358);
            this.labelOA_StatusID.Name = "labelOA_StatusID";
            this.labelOA_StatusID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_StatusID.Text = "Status";
            this.labelOA_StatusID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_StatusID
            // 
            this.comboBoxOA_StatusID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_StatusID.Location = new System.Drawing.Point(168, 355);
            this.comboBoxOA_StatusID.Name = "comboBoxOA_StatusID";
            this.comboBoxOA_StatusID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_StatusID.TabIndex = 12;
            this.comboBoxOA_StatusID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            // FormBankTransferForeignUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 421);
            this.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.Controls.Add(this.labelTransactionDocumentNumber);
            this.Controls.Add(this.comboBoxBankAccountsID);
            this.Controls.Add(this.labelBankAccountsID);
            this.Controls.Add(this.comboBoxCurrencyID);
            this.Controls.Add(this.labelCurrencyID);
            this.Controls.Add(this.comboBoxReceiverID);
            this.Controls.Add(this.labelReceiverID);
            this.Controls.Add(this.textBoxReceiverAddress);
            this.Controls.Add(this.labelReceiverAddress);
            this.Controls.Add(this.textBoxReceiverBankAccount);
            this.Controls.Add(this.labelReceiverBankAccount);
            this.Controls.Add(this.textBoxBeneficiaryBankSWIFT);
            this.Controls.Add(this.labelBeneficiaryBankSWIFT);
            this.Controls.Add(this.comboBoxReceiverParentAccountsID);
            this.Controls.Add(this.labelReceiverParentAccountsID);
            this.Controls.Add(this.textBoxAmount);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.textBoxAdditionalInfo);
            this.Controls.Add(this.labelAdditionalInfo);
            this.Controls.Add(this.comboBoxOA_CostCentreID);
            this.Controls.Add(this.labelOA_CostCentreID);
            this.Controls.Add(this.comboBoxOA_StatusID);
            this.Controls.Add(this.labelOA_StatusID);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonEntries);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.Name = "FormBankTransferForeignUpdate";
            this.Text = "Bank transfer in foreign currency";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBankTransferForeignUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormBankTransferForeignUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormBankTransferForeignUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBankTransferForeignUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
