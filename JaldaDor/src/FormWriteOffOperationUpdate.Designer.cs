namespace JaldaDor
{
    partial class FormWriteOffOperationUpdate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DateTimePicker dateTimePickerDocumentDate;
        private System.Windows.Forms.Label labelDocumentDate;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.Label labelTransactionDocumentNumber;
        private System.Windows.Forms.ComboBox comboBoxOA_ExpenseForWriteOffAccountsID;
        private System.Windows.Forms.Label labelOA_ExpenseForWriteOffAccountsID;
        private System.Windows.Forms.TextBox textBoxDocumentComment;
        private System.Windows.Forms.Label labelDocumentComment;
        private System.Windows.Forms.ComboBox comboBoxOA_StatusID;
        private System.Windows.Forms.Label labelOA_StatusID;
        private System.Windows.Forms.ToolStrip toolStripItems;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
        private VELVETRO.DataTreeGridView dataTreeGridViewItems;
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
            this.comboBoxOA_ExpenseForWriteOffAccountsID = new System.Windows.Forms.ComboBox();
            this.labelOA_ExpenseForWriteOffAccountsID = new System.Windows.Forms.Label();
            this.textBoxDocumentComment = new System.Windows.Forms.TextBox();
            this.labelDocumentComment = new System.Windows.Forms.Label();
            this.comboBoxOA_StatusID = new System.Windows.Forms.ComboBox();
            this.labelOA_StatusID = new System.Windows.Forms.Label();
            this.toolStripItems = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewItems = new VELVETRO.DataTreeGridView();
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
            // labelOA_ExpenseForWriteOffAccountsID
            // 
            this.labelOA_ExpenseForWriteOffAccountsID.Location = new System.Drawing.Point(10, 69);
            this.labelOA_ExpenseForWriteOffAccountsID.Name = "labelOA_ExpenseForWriteOffAccountsID";
            this.labelOA_ExpenseForWriteOffAccountsID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_ExpenseForWriteOffAccountsID.Text = "Expense account";
            this.labelOA_ExpenseForWriteOffAccountsID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_ExpenseForWriteOffAccountsID
            // 
            this.comboBoxOA_ExpenseForWriteOffAccountsID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_ExpenseForWriteOffAccountsID.Location = new System.Drawing.Point(168, 66);
            this.comboBoxOA_ExpenseForWriteOffAccountsID.Name = "comboBoxOA_ExpenseForWriteOffAccountsID";
            this.comboBoxOA_ExpenseForWriteOffAccountsID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_ExpenseForWriteOffAccountsID.TabIndex = 2;
            this.comboBoxOA_ExpenseForWriteOffAccountsID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelDocumentComment
            // 
            this.labelDocumentComment.Location = new System.Drawing.Point(10, 96);
            this.labelDocumentComment.Name = "labelDocumentComment";
            this.labelDocumentComment.Size = new System.Drawing.Size(150, 20);
            this.labelDocumentComment.Text = "Comment";
            this.labelDocumentComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxDocumentComment
            // 
            this.textBoxDocumentComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDocumentComment.Location = new System.Drawing.Point(168, 93);
            this.textBoxDocumentComment.Name = "textBoxDocumentComment";
            this.textBoxDocumentComment.Size = new System.Drawing.Size(500, 40);
            this.textBoxDocumentComment.TabIndex = 3;
            this.textBoxDocumentComment.Multiline = true;
            // 
            // labelOA_StatusID
            // 
            this.labelOA_StatusID.Location = new System.Drawing.Point(10, 142);
            this.labelOA_StatusID.Name = "labelOA_StatusID";
            this.labelOA_StatusID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_StatusID.Text = "Status";
            this.labelOA_StatusID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_StatusID
            // 
            this.comboBoxOA_StatusID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_StatusID.Location = new System.Drawing.Point(168, 139);
            this.comboBoxOA_StatusID.Name = "comboBoxOA_StatusID";
            this.comboBoxOA_StatusID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_StatusID.TabIndex = 4;
            this.comboBoxOA_StatusID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // toolStripItems
            // 
            this.toolStripItems.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripButtonAddNewItem, this.toolStripButtonDeleteItem });
            this.toolStripItems.Location = new System.Drawing.Point(10, 166);
            this.toolStripItems.Name = "toolStripItems";
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Text = "Add";
            this.toolStripButtonAddNewItem.Click += new System.EventHandler(this.toolStripButtonAddNewItem_Click);
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Text = "Delete";
            this.toolStripButtonDeleteItem.Click += new System.EventHandler(this.toolStripButtonDeleteItem_Click);
            // 
            // dataTreeGridViewItems
            // 
            this.dataTreeGridViewItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewItems.CurrentColumnIndex = -1;
            this.dataTreeGridViewItems.CurrentRowIndex = -1;
            this.dataTreeGridViewItems.Location = new System.Drawing.Point(10, 194);
            this.dataTreeGridViewItems.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewItems.Name = "dataTreeGridViewItems";
            this.dataTreeGridViewItems.Size = new System.Drawing.Size(658, 220);
            this.dataTreeGridViewItems.TabIndex = 5;
            this.dataTreeGridViewItems.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewItems_ComboButtonListNeeded);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(407, 422);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonEntries
            // 
            this.buttonEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEntries.Location = new System.Drawing.Point(496, 422);
            this.buttonEntries.Name = "buttonEntries";
            this.buttonEntries.Size = new System.Drawing.Size(83, 27);
            this.buttonEntries.TabIndex = 7;
            this.buttonEntries.Text = "Entries";
            this.buttonEntries.UseVisualStyleBackColor = true;
            this.buttonEntries.Click += new System.EventHandler(this.buttonEntries_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(585, 422);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 8;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormWriteOffOperationUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 461);
            this.Controls.Add(this.dateTimePickerDocumentDate);
            this.Controls.Add(this.labelDocumentDate);
            this.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.Controls.Add(this.labelTransactionDocumentNumber);
            this.Controls.Add(this.comboBoxOA_ExpenseForWriteOffAccountsID);
            this.Controls.Add(this.labelOA_ExpenseForWriteOffAccountsID);
            this.Controls.Add(this.textBoxDocumentComment);
            this.Controls.Add(this.labelDocumentComment);
            this.Controls.Add(this.comboBoxOA_StatusID);
            this.Controls.Add(this.labelOA_StatusID);
            this.Controls.Add(this.toolStripItems);
            this.Controls.Add(this.dataTreeGridViewItems);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonEntries);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.Name = "FormWriteOffOperationUpdate";
            this.Text = "Write-off operation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWriteOffOperationUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormWriteOffOperationUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormWriteOffOperationUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormWriteOffOperationUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
