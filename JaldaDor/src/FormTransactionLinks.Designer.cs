namespace JaldaDor
{
    partial class FormTransactionLinks
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTransactionLinks));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxDocumentNumber = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewLinkeTransaction = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteLinkeTransaction = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUpdateLinkeTransaction = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonManagerialOperation = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridRelatedTransaction = new VELVETRO.DataTreeGridView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dataTreeGridDependOnTransaction = new VELVETRO.DataTreeGridView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonUpdateDependingTransaction = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLinkManagerialOperation = new System.Windows.Forms.ToolStripButton();
            this.oucComboButtonTransType = new VELVETRO.OUCComboButton();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(503, 304);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 25);
            this.buttonClose.TabIndex = 119;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(413, 304);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 25);
            this.buttonOK.TabIndex = 118;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(327, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 23);
            this.label4.TabIndex = 127;
            this.label4.Text = "Transaction type";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(145, 23);
            this.label3.TabIndex = 126;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(140, 23);
            this.label2.TabIndex = 125;
            this.label2.Text = "Transaction date";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerTransactionDate
            // 
            this.dateTimePickerTransactionDate.Enabled = false;
            this.dateTimePickerTransactionDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTransactionDate.Location = new System.Drawing.Point(155, 1);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Size = new System.Drawing.Size(155, 20);
            this.dateTimePickerTransactionDate.TabIndex = 120;
            // 
            // textBoxDocumentNumber
            // 
            this.textBoxDocumentNumber.Enabled = false;
            this.textBoxDocumentNumber.Location = new System.Drawing.Point(155, 27);
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Size = new System.Drawing.Size(171, 20);
            this.textBoxDocumentNumber.TabIndex = 121;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 29);
            this.label1.TabIndex = 124;
            this.label1.Text = "Document number";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(4, 80);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(592, 222);
            this.splitContainer1.SplitterDistance = 122;
            this.splitContainer1.TabIndex = 128;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Controls.Add(this.dataTreeGridRelatedTransaction);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(583, 118);
            this.groupBox1.TabIndex = 36;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "The chosen operation is related to following transactions";
            this.groupBox1.Text = "The chosen operation is related to following transactions";
            this.toolTip1.SetToolTip(this.groupBox1, "The chosen operation is related to following transactions");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewLinkeTransaction,
            this.toolStripButtonDeleteLinkeTransaction,
            this.toolStripSeparator1,
            this.toolStripButtonUpdateLinkeTransaction,
            this.toolStripButtonManagerialOperation});
            this.toolStrip1.Location = new System.Drawing.Point(3, 18);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(101, 25);
            this.toolStrip1.TabIndex = 35;
            this.toolStrip1.Text = "Action";
            // 
            // toolStripButtonAddNewLinkeTransaction
            // 
            this.toolStripButtonAddNewLinkeTransaction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewLinkeTransaction.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewLinkeTransaction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewLinkeTransaction.Name = "toolStripButtonAddNewLinkeTransaction";
            this.toolStripButtonAddNewLinkeTransaction.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewLinkeTransaction.Text = "Add new link";
            this.toolStripButtonAddNewLinkeTransaction.Click += new System.EventHandler(this.toolStripButtonAddNewLinkeTransaction_Click);
            // 
            // toolStripButtonDeleteLinkeTransaction
            // 
            this.toolStripButtonDeleteLinkeTransaction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteLinkeTransaction.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteLinkeTransaction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteLinkeTransaction.Name = "toolStripButtonDeleteLinkeTransaction";
            this.toolStripButtonDeleteLinkeTransaction.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteLinkeTransaction.Text = "Delete link";
            this.toolStripButtonDeleteLinkeTransaction.Click += new System.EventHandler(this.toolStripButtonDeleteLinkeTransaction_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUpdateLinkeTransaction
            // 
            this.toolStripButtonUpdateLinkeTransaction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateLinkeTransaction.Image = global::JaldaDor.Properties.Resources.Transactions;
            this.toolStripButtonUpdateLinkeTransaction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateLinkeTransaction.Name = "toolStripButtonUpdateLinkeTransaction";
            this.toolStripButtonUpdateLinkeTransaction.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateLinkeTransaction.Text = "Transaction";
            this.toolStripButtonUpdateLinkeTransaction.Click += new System.EventHandler(this.toolStripButtonUpdateLinkeTransaction_Click);
            // 
            // toolStripButtonManagerialOperation
            // 
            this.toolStripButtonManagerialOperation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonManagerialOperation.Image = global::JaldaDor.Properties.Resources.ManagerialOperations;
            this.toolStripButtonManagerialOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonManagerialOperation.Name = "toolStripButtonManagerialOperation";
            this.toolStripButtonManagerialOperation.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonManagerialOperation.Text = "Managerial transaction";
            this.toolStripButtonManagerialOperation.Click += new System.EventHandler(this.toolStripButtonManagerialOperation_Click);
            // 
            // dataTreeGridRelatedTransaction
            // 
            this.dataTreeGridRelatedTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridRelatedTransaction.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridRelatedTransaction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridRelatedTransaction.CurrentColumnIndex = -1;
            this.dataTreeGridRelatedTransaction.CurrentRowIndex = -1;
            this.dataTreeGridRelatedTransaction.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridRelatedTransaction.Location = new System.Drawing.Point(3, 46);
            this.dataTreeGridRelatedTransaction.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridRelatedTransaction.Name = "dataTreeGridRelatedTransaction";
            this.dataTreeGridRelatedTransaction.OUCSetChartXML = null;
            this.dataTreeGridRelatedTransaction.Size = new System.Drawing.Size(577, 71);
            this.dataTreeGridRelatedTransaction.TabIndex = 34;
            this.toolTip1.SetToolTip(this.dataTreeGridRelatedTransaction, "The chosen operation is related to following transactions");
            this.dataTreeGridRelatedTransaction.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridRelatedTransaction_BeforeInsert);
            this.dataTreeGridRelatedTransaction.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridRelatedTransaction_BeforeUpdate);
            this.dataTreeGridRelatedTransaction.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridRelatedTransaction_BeforeStartUpdate);
            this.dataTreeGridRelatedTransaction.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridRelatedTransaction_CellFormatting);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.dataTreeGridDependOnTransaction);
            this.groupBox2.Controls.Add(this.toolStrip3);
            this.groupBox2.Location = new System.Drawing.Point(6, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(580, 91);
            this.groupBox2.TabIndex = 107;
            this.groupBox2.TabStop = false;
            this.groupBox2.Tag = "The following transactions have link  to the selected transaction";
            this.groupBox2.Text = "The following transactions have link  to the selected transaction";
            this.toolTip1.SetToolTip(this.groupBox2, "The following transactions have link  to the selected transaction");
            // 
            // dataTreeGridDependOnTransaction
            // 
            this.dataTreeGridDependOnTransaction.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridDependOnTransaction.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridDependOnTransaction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridDependOnTransaction.CurrentColumnIndex = -1;
            this.dataTreeGridDependOnTransaction.CurrentRowIndex = -1;
            this.dataTreeGridDependOnTransaction.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridDependOnTransaction.Location = new System.Drawing.Point(3, 43);
            this.dataTreeGridDependOnTransaction.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridDependOnTransaction.Name = "dataTreeGridDependOnTransaction";
            this.dataTreeGridDependOnTransaction.OUCSetChartXML = null;
            this.dataTreeGridDependOnTransaction.Size = new System.Drawing.Size(574, 45);
            this.dataTreeGridDependOnTransaction.TabIndex = 106;
            this.toolTip1.SetToolTip(this.dataTreeGridDependOnTransaction, "The following transactions have link  to the selected transaction");
            this.dataTreeGridDependOnTransaction.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridDependibgTransactions_BeforeInsert);
            this.dataTreeGridDependOnTransaction.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridDependOnTransaction_BeforeUpdate);
            this.dataTreeGridDependOnTransaction.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridDependOnTransaction_BeforeStartUpdate);
            this.dataTreeGridDependOnTransaction.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridDependOnTransaction_CellFormatting);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUpdateDependingTransaction,
            this.toolStripButtonLinkManagerialOperation});
            this.toolStrip3.Location = new System.Drawing.Point(3, 18);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(49, 25);
            this.toolStrip3.TabIndex = 105;
            this.toolStrip3.Text = "Action";
            // 
            // toolStripButtonUpdateDependingTransaction
            // 
            this.toolStripButtonUpdateDependingTransaction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateDependingTransaction.Image = global::JaldaDor.Properties.Resources.Transactions;
            this.toolStripButtonUpdateDependingTransaction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateDependingTransaction.Name = "toolStripButtonUpdateDependingTransaction";
            this.toolStripButtonUpdateDependingTransaction.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateDependingTransaction.Text = "Transaction";
            this.toolStripButtonUpdateDependingTransaction.Click += new System.EventHandler(this.toolStripButtonUpdateDependingTransaction_Click);
            // 
            // toolStripButtonLinkManagerialOperation
            // 
            this.toolStripButtonLinkManagerialOperation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLinkManagerialOperation.Image = global::JaldaDor.Properties.Resources.ManagerialOperations;
            this.toolStripButtonLinkManagerialOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLinkManagerialOperation.Name = "toolStripButtonLinkManagerialOperation";
            this.toolStripButtonLinkManagerialOperation.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonLinkManagerialOperation.Text = "Managerial transaction";
            this.toolStripButtonLinkManagerialOperation.Click += new System.EventHandler(this.toolStripButtonLinkManagerialOperation_Click);
            // 
            // oucComboButtonTransType
            // 
            this.oucComboButtonTransType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonTransType.BackColor = System.Drawing.Color.White;
            this.oucComboButtonTransType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonTransType.Enabled = false;
            this.oucComboButtonTransType.Location = new System.Drawing.Point(460, 26);
            this.oucComboButtonTransType.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonTransType.Multiline = false;
            this.oucComboButtonTransType.Name = "oucComboButtonTransType";
            this.oucComboButtonTransType.Size = new System.Drawing.Size(136, 23);
            this.oucComboButtonTransType.TabIndex = 122;
            this.oucComboButtonTransType.Tag = "";
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Enabled = false;
            this.oucComboButtonComment.Location = new System.Drawing.Point(155, 52);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(441, 23);
            this.oucComboButtonComment.TabIndex = 123;
            this.oucComboButtonComment.Tag = "";
            // 
            // FormTransactionLinks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 330);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.oucComboButtonTransType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerTransactionDate);
            this.Controls.Add(this.textBoxDocumentNumber);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(618, 368);
            this.Name = "FormTransactionLinks";
            this.Text = "Related/Depending transactions";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTransactionLinks_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTransactionLinks_FormClosed);
            this.Load += new System.EventHandler(this.FormTransactionLinks_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTransactionLinks_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private VELVETRO.OUCComboButton oucComboButtonTransType;
        private System.Windows.Forms.Label label4;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransactionDate;
        private System.Windows.Forms.TextBox textBoxDocumentNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private VELVETRO.DataTreeGridView dataTreeGridRelatedTransaction;
        private VELVETRO.DataTreeGridView dataTreeGridDependOnTransaction;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateDependingTransaction;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewLinkeTransaction;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateLinkeTransaction;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteLinkeTransaction;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonManagerialOperation;
        private System.Windows.Forms.ToolStripButton toolStripButtonLinkManagerialOperation;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
