namespace JaldaDor
{
    partial class FormTransactionsUpdate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelTransactionDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransactionDate;
        private System.Windows.Forms.Label labelTransactionDocumentNumber;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.Label labelTransactionType;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.CheckBox checkBoxDelay;
        private System.Windows.Forms.CheckBox checkBoxDocumentalConfirm;
        private System.Windows.Forms.ToolStrip toolStripEntries;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
        private VELVETRO.DataTreeGridView dataTreeGridViewEntries;
        private System.Windows.Forms.Button buttonOK;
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
            this.labelTransactionDate = new System.Windows.Forms.Label();
            this.dateTimePickerTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.labelTransactionDocumentNumber = new System.Windows.Forms.Label();
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.labelTransactionType = new System.Windows.Forms.Label();
            this.labelComment = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.checkBoxDelay = new System.Windows.Forms.CheckBox();
            this.checkBoxDocumentalConfirm = new System.Windows.Forms.CheckBox();
            this.toolStripEntries = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewEntries = new VELVETRO.DataTreeGridView();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripEntries.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTransactionDate
            // 
            this.labelTransactionDate.Location = new System.Drawing.Point(10, 12);
            this.labelTransactionDate.Name = "labelTransactionDate";
            this.labelTransactionDate.Size = new System.Drawing.Size(110, 23);
            this.labelTransactionDate.Text = "Transaction date";
            this.labelTransactionDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerTransactionDate
            // 
            this.dateTimePickerTransactionDate.Location = new System.Drawing.Point(128, 10);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Size = new System.Drawing.Size(150, 20);
            this.dateTimePickerTransactionDate.TabIndex = 0;
            // 
            // labelTransactionDocumentNumber
            // 
            this.labelTransactionDocumentNumber.Location = new System.Drawing.Point(290, 12);
            this.labelTransactionDocumentNumber.Name = "labelTransactionDocumentNumber";
            this.labelTransactionDocumentNumber.Size = new System.Drawing.Size(110, 23);
            this.labelTransactionDocumentNumber.Text = "Document number";
            this.labelTransactionDocumentNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxTransactionDocumentNumber
            // 
            this.textBoxTransactionDocumentNumber.Location = new System.Drawing.Point(408, 10);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Size = new System.Drawing.Size(150, 20);
            this.textBoxTransactionDocumentNumber.TabIndex = 1;
            // 
            // labelTransactionType
            // 
            this.labelTransactionType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTransactionType.Location = new System.Drawing.Point(570, 12);
            this.labelTransactionType.Name = "labelTransactionType";
            this.labelTransactionType.Size = new System.Drawing.Size(212, 23);
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(10, 40);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(110, 23);
            this.labelComment.Text = "Comment";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxComment.Location = new System.Drawing.Point(128, 38);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(654, 20);
            this.textBoxComment.TabIndex = 2;
            // 
            // checkBoxDelay
            // 
            this.checkBoxDelay.Location = new System.Drawing.Point(128, 64);
            this.checkBoxDelay.Name = "checkBoxDelay";
            this.checkBoxDelay.Size = new System.Drawing.Size(150, 24);
            this.checkBoxDelay.TabIndex = 3;
            this.checkBoxDelay.Text = "Delay";
            // 
            // checkBoxDocumentalConfirm
            // 
            this.checkBoxDocumentalConfirm.Location = new System.Drawing.Point(290, 64);
            this.checkBoxDocumentalConfirm.Name = "checkBoxDocumentalConfirm";
            this.checkBoxDocumentalConfirm.Size = new System.Drawing.Size(200, 24);
            this.checkBoxDocumentalConfirm.TabIndex = 4;
            this.checkBoxDocumentalConfirm.Text = "Documental confirm";
            // 
            // toolStripEntries
            // 
            this.toolStripEntries.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripEntries.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewItem,
            this.toolStripButtonUpdateItem,
            this.toolStripButtonDeleteItem});
            this.toolStripEntries.Location = new System.Drawing.Point(10, 94);
            this.toolStripEntries.Name = "toolStripEntries";
            this.toolStripEntries.Size = new System.Drawing.Size(200, 25);
            // 
            // toolStripButtonAddNewItem
            // 
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Text = "Add";
            this.toolStripButtonAddNewItem.Click += new System.EventHandler(this.toolStripButtonAddNewItem_Click);
            // 
            // toolStripButtonUpdateItem
            // 
            this.toolStripButtonUpdateItem.Name = "toolStripButtonUpdateItem";
            this.toolStripButtonUpdateItem.Text = "Edit";
            this.toolStripButtonUpdateItem.Click += new System.EventHandler(this.toolStripButtonUpdateItem_Click);
            // 
            // toolStripButtonDeleteItem
            // 
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Text = "Delete";
            this.toolStripButtonDeleteItem.Click += new System.EventHandler(this.toolStripButtonDeleteItem_Click);
            // 
            // dataTreeGridViewEntries
            // 
            this.dataTreeGridViewEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewEntries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewEntries.CurrentColumnIndex = -1;
            this.dataTreeGridViewEntries.CurrentRowIndex = -1;
            this.dataTreeGridViewEntries.Location = new System.Drawing.Point(10, 122);
            this.dataTreeGridViewEntries.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewEntries.Name = "dataTreeGridViewEntries";
            this.dataTreeGridViewEntries.Size = new System.Drawing.Size(772, 290);
            this.dataTreeGridViewEntries.TabIndex = 5;
            this.dataTreeGridViewEntries.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewEntries_ComboButtonListNeeded);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(610, 422);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(699, 422);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormTransactionsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 461);
            this.Controls.Add(this.labelTransactionDate);
            this.Controls.Add(this.dateTimePickerTransactionDate);
            this.Controls.Add(this.labelTransactionDocumentNumber);
            this.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.Controls.Add(this.labelTransactionType);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.checkBoxDelay);
            this.Controls.Add(this.checkBoxDocumentalConfirm);
            this.Controls.Add(this.toolStripEntries);
            this.Controls.Add(this.dataTreeGridViewEntries);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(600, 300);
            this.Name = "FormTransactionsUpdate";
            this.Text = "Transaction";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTransactionsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTransactionsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormTransactionsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTransactionsUpdate_KeyDown);
            this.toolStripEntries.ResumeLayout(false);
            this.toolStripEntries.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
