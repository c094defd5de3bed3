namespace JaldaDor
{
    partial class FormBankTransfersUpdate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DateTimePicker dateTimePickerDocumentDate;
        private System.Windows.Forms.Label labelDocumentDate;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.Label labelTransactionDocumentNumber;
        private System.Windows.Forms.ComboBox comboBoxBankAccountsID;
        private System.Windows.Forms.Label labelBankAccountsID;
        private System.Windows.Forms.ComboBox comboBoxReceiverID;
        private System.Windows.Forms.Label labelReceiverID;
        private System.Windows.Forms.TextBox textBoxReceiverBankAccount;
        private System.Windows.Forms.Label labelReceiverBankAccount;
        private System.Windows.Forms.ComboBox comboBoxReceiverParentAccountsID;
        private System.Windows.Forms.Label labelReceiverParentAccountsID;
        private System.Windows.Forms.TextBox textBoxAmount;
        private System.Windows.Forms.Label labelAmount;
        private System.Windows.Forms.TextBox textBoxTreasuryCode;
        private System.Windows.Forms.Label labelTreasuryCode;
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
            this.dateTimePickerDocumentDate = new System.Windows.Forms.DateTimePicker();
            this.labelDocumentDate = new System.Windows.Forms.Label();
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.labelTransactionDocumentNumber = new System.Windows.Forms.Label();
            this.comboBoxBankAccountsID = new System.Windows.Forms.ComboBox();
            this.labelBankAccountsID = new System.Windows.Forms.Label();
            this.comboBoxReceiverID = new System.Windows.Forms.ComboBox();
            this.labelReceiverID = new System.Windows.Forms.Label();
            this.textBoxReceiverBankAccount = new System.Windows.Forms.TextBox();
            this.labelReceiverBankAccount = new System.Windows.Forms.Label();
            this.comboBoxReceiverParentAccountsID = new System.Windows.Forms.ComboBox();
            this.labelReceiverParentAccountsID = new System.Windows.Forms.Label();
            this.textBoxAmount = new System.Windows.Forms.TextBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.textBoxTreasuryCode = new System.Windows.Forms.TextBox();
            this.labelTreasuryCode = new System.Windows.Forms.Label();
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
            // labelBankAccountsID
            // 
            this.labelBankAccountsID.Location = new System.Drawing.Point(10, 69);
            this.labelBankAccountsID.Name = "labelBankAccountsID";
            this.labelBankAccountsID.Size = new System.Drawing.Size(150, 20);
            this.labelBankAccountsID.Text = "Bank account";
            this.labelBankAccountsID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxBankAccountsID
            // 
            this.comboBoxBankAccountsID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxBankAccountsID.Location = new System.Drawing.Point(168, 66);
            this.comboBoxBankAccountsID.Name = "comboBoxBankAccountsID";
            this.comboBoxBankAccountsID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxBankAccountsID.TabIndex = 2;
            this.comboBoxBankAccountsID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            // labelReceiverBankAccount
            // 
            this.labelReceiverBankAccount.Location = new System.Drawing.Point(10, 123);
            this.labelReceiverBankAccount.Name = "labelReceiverBankAccount";
            this.labelReceiverBankAccount.Size = new System.Drawing.Size(150, 20);
            this.labelReceiverBankAccount.Text = "Receiver bank account";
            this.labelReceiverBankAccount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxReceiverBankAccount
            // 
            this.textBoxReceiverBankAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxReceiverBankAccount.Location = new System.Drawing.Point(168, 120);
            this.textBoxReceiverBankAccount.Name = "textBoxReceiverBankAccount";
            this.textBoxReceiverBankAccount.Size = new System.Drawing.Size(500, 21);
            this.textBoxReceiverBankAccount.TabIndex = 4;
            // 
            // labelReceiverParentAccountsID
            // 
            this.labelReceiverParentAccountsID.Location = new System.Drawing.Point(10, 150);
            this.labelReceiverParentAccountsID.Name = "labelReceiverParentAccountsID";
            this.labelReceiverParentAccountsID.Size = new System.Drawing.Size(150, 20);
            this.labelReceiverParentAccountsID.Text = "Receiver account";
            this.labelReceiverParentAccountsID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxReceiverParentAccountsID
            // 
            this.comboBoxReceiverParentAccountsID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxReceiverParentAccountsID.Location = new System.Drawing.Point(168, 147);
            this.comboBoxReceiverParentAccountsID.Name = "comboBoxReceiverParentAccountsID";
            this.comboBoxReceiverParentAccountsID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxReceiverParentAccountsID.TabIndex = 5;
            this.comboBoxReceiverParentAccountsID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelAmount
            // 
            this.labelAmount.Location = new System.Drawing.Point(10, 177);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(150, 20);
            this.labelAmount.Text = "Amount";
            this.labelAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAmount
            // 
            this.textBoxAmount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAmount.Location = new System.Drawing.Point(168, 174);
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Size = new System.Drawing.Size(500, 21);
            this.textBoxAmount.TabIndex = 6;
            // 
            // labelTreasuryCode
            // 
            this.labelTreasuryCode.Location = new System.Drawing.Point(10, 204);
            this.labelTreasuryCode.Name = "labelTreasuryCode";
            this.labelTreasuryCode.Size = new System.Drawing.Size(150, 20);
            this.labelTreasuryCode.Text = "Treasury code";
            this.labelTreasuryCode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxTreasuryCode
            // 
            this.textBoxTreasuryCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTreasuryCode.Location = new System.Drawing.Point(168, 201);
            this.textBoxTreasuryCode.Name = "textBoxTreasuryCode";
            this.textBoxTreasuryCode.Size = new System.Drawing.Size(500, 21);
            this.textBoxTreasuryCode.TabIndex = 7;
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(10, 231);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(150, 20);
            this.labelComment.Text = "Comment";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxComment.Location = new System.Drawing.Point(168, 228);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(500, 40);
            this.textBoxComment.TabIndex = 8;
            this.textBoxComment.Multiline = true;
            // 
            // labelAdditionalInfo
            // 
            this.labelAdditionalInfo.Location = new System.Drawing.Point(10, 277);
            this.labelAdditionalInfo.Name = "labelAdditionalInfo";
            this.labelAdditionalInfo.Size = new System.Drawing.Size(150, 20);
            this.labelAdditionalInfo.Text = "Additional info";
            this.labelAdditionalInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAdditionalInfo
            // 
            this.textBoxAdditionalInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAdditionalInfo.Location = new System.Drawing.Point(168, 274);
            this.textBoxAdditionalInfo.Name = "textBoxAdditionalInfo";
            this.textBoxAdditionalInfo.Size = new System.Drawing.Size(500, 21);
            this.textBoxAdditionalInfo.TabIndex = 9;
            // 
            // labelOA_CostCentreID
            // 
            this.labelOA_CostCentreID.Location = new System.Drawing.Point(10, 304);
            this.labelOA_CostCentreID.Name = "labelOA_CostCentreID";
            this.labelOA_CostCentreID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_CostCentreID.Text = "Cost centre";
            this.labelOA_CostCentreID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_CostCentreID
            // 
            this.comboBoxOA_CostCentreID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_CostCentreID.Location = new System.Drawing.Point(168, 301);
            this.comboBoxOA_CostCentreID.Name = "comboBoxOA_CostCentreID";
            this.comboBoxOA_CostCentreID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_CostCentreID.TabIndex = 10;
            this.comboBoxOA_CostCentreID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelOA_StatusID
            // 
            this.labelOA_StatusID.Location = new System.Drawing.Point(10, 331);
            this.labelOA_StatusID.Name = "labelOA_StatusID";
            this.labelOA_StatusID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_StatusID.Text = "Status";
            this.labelOA_StatusID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_StatusID
            // 
            this.comboBoxOA_StatusID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_StatusID.Location = new System.Drawing.Point(168, 328);
            this.comboBoxOA_StatusID.Name = "comboBoxOA_StatusID";
            this.comboBoxOA_StatusID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_StatusID.TabIndex = 11;
            this.comboBoxOA_StatusID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(407, 355);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonEntries
            // 
            this.buttonEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEntries.Location = new System.Drawing.Point(496, 355);
            this.buttonEntries.Name = "buttonEntries";
            this.buttonEntries.Size = new System.Drawing.Size(83, 27);
            this.buttonEntries.TabIndex = 13;
            this.buttonEntries.Text = "Entries";
            this.buttonEntries.UseVisualStyleBackColor = true;
            this.buttonEntries.Click += new System.EventHandler(this.buttonEntries_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(585, 355);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 14;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormBankTransfersUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 394);
            this.Controls.Add(this.dateTimePickerDocumentDate);
            this.Controls.Add(this.labelDocumentDate);
            this.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.Controls.Add(this.labelTransactionDocumentNumber);
            this.Controls.Add(this.comboBoxBankAccountsID);
            this.Controls.Add(this.labelBankAccountsID);
            this.Controls.Add(this.comboBoxReceiverID);
            this.Controls.Add(this.labelReceiverID);
            this.Controls.Add(this.textBoxReceiverBankAccount);
            this.Controls.Add(this.labelReceiverBankAccount);
            this.Controls.Add(this.comboBoxReceiverParentAccountsID);
            this.Controls.Add(this.labelReceiverParentAccountsID);
            this.Controls.Add(this.textBoxAmount);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.textBoxTreasuryCode);
            this.Controls.Add(this.labelTreasuryCode);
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
            this.Name = "FormBankTransfersUpdate";
            this.Text = "Bank transfer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBankTransfersUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormBankTransfersUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormBankTransfersUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBankTransfersUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
