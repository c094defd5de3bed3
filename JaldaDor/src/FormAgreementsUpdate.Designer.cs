namespace JaldaDor
{
    partial class FormAgreementsUpdate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.TextBox textBoxNumber;
        private System.Windows.Forms.Label labelNumber;
        private System.Windows.Forms.ComboBox comboBoxOA_DebitorCreditorID;
        private System.Windows.Forms.Label labelOA_DebitorCreditorID;
        private System.Windows.Forms.DateTimePicker dateTimePickerTermOfValidityFrom;
        private System.Windows.Forms.Label labelTermOfValidityFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerTermOfValidityTo;
        private System.Windows.Forms.Label labelTermOfValidityTo;
        private System.Windows.Forms.TextBox textBoxBasis;
        private System.Windows.Forms.Label labelBasis;
        private System.Windows.Forms.TextBox textBoxNameOfPurchaseObject;
        private System.Windows.Forms.Label labelNameOfPurchaseObject;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.ComboBox comboBoxOA_StatusID;
        private System.Windows.Forms.Label labelOA_StatusID;
        private System.Windows.Forms.CheckBox checkBoxClose;
        private System.Windows.Forms.Label labelClose;
        private System.Windows.Forms.ToolStrip toolStripItems;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
        private VELVETRO.DataTreeGridView dataTreeGridViewItems;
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
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.labelDate = new System.Windows.Forms.Label();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.labelNumber = new System.Windows.Forms.Label();
            this.comboBoxOA_DebitorCreditorID = new System.Windows.Forms.ComboBox();
            this.labelOA_DebitorCreditorID = new System.Windows.Forms.Label();
            this.dateTimePickerTermOfValidityFrom = new System.Windows.Forms.DateTimePicker();
            this.labelTermOfValidityFrom = new System.Windows.Forms.Label();
            this.dateTimePickerTermOfValidityTo = new System.Windows.Forms.DateTimePicker();
            this.labelTermOfValidityTo = new System.Windows.Forms.Label();
            this.textBoxBasis = new System.Windows.Forms.TextBox();
            this.labelBasis = new System.Windows.Forms.Label();
            this.textBoxNameOfPurchaseObject = new System.Windows.Forms.TextBox();
            this.labelNameOfPurchaseObject = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.labelComment = new System.Windows.Forms.Label();
            this.comboBoxOA_StatusID = new System.Windows.Forms.ComboBox();
            this.labelOA_StatusID = new System.Windows.Forms.Label();
            this.checkBoxClose = new System.Windows.Forms.CheckBox();
            this.labelClose = new System.Windows.Forms.Label();
            this.toolStripItems = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewItems = new VELVETRO.DataTreeGridView();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelDate
            // 
            this.labelDate.Location = new System.Drawing.Point(10, 15);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(150, 20);
            this.labelDate.Text = "Date";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerDate.Location = new System.Drawing.Point(168, 12);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(500, 21);
            this.dateTimePickerDate.TabIndex = 0;
            // 
            // labelNumber
            // 
            this.labelNumber.Location = new System.Drawing.Point(10, 42);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(150, 20);
            this.labelNumber.Text = "Number";
            this.labelNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNumber.Location = new System.Drawing.Point(168, 39);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Size = new System.Drawing.Size(500, 21);
            this.textBoxNumber.TabIndex = 1;
            // 
            // labelOA_DebitorCreditorID
            // 
            this.labelOA_DebitorCreditorID.Location = new System.Drawing.Point(10, 69);
            this.labelOA_DebitorCreditorID.Name = "labelOA_DebitorCreditorID";
            this.labelOA_DebitorCreditorID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_DebitorCreditorID.Text = "Debitor/creditor";
            this.labelOA_DebitorCreditorID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_DebitorCreditorID
            // 
            this.comboBoxOA_DebitorCreditorID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_DebitorCreditorID.Location = new System.Drawing.Point(168, 66);
            this.comboBoxOA_DebitorCreditorID.Name = "comboBoxOA_DebitorCreditorID";
            this.comboBoxOA_DebitorCreditorID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_DebitorCreditorID.TabIndex = 2;
            this.comboBoxOA_DebitorCreditorID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelTermOfValidityFrom
            // 
            this.labelTermOfValidityFrom.Location = new System.Drawing.Point(10, 96);
            this.labelTermOfValidityFrom.Name = "labelTermOfValidityFrom";
            this.labelTermOfValidityFrom.Size = new System.Drawing.Size(150, 20);
            this.labelTermOfValidityFrom.Text = "Valid from";
            this.labelTermOfValidityFrom.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerTermOfValidityFrom
            // 
            this.dateTimePickerTermOfValidityFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerTermOfValidityFrom.Location = new System.Drawing.Point(168, 93);
            this.dateTimePickerTermOfValidityFrom.Name = "dateTimePickerTermOfValidityFrom";
            this.dateTimePickerTermOfValidityFrom.Size = new System.Drawing.Size(500, 21);
            this.dateTimePickerTermOfValidityFrom.TabIndex = 3;
            // 
            // labelTermOfValidityTo
            // 
            this.labelTermOfValidityTo.Location = new System.Drawing.Point(10, 123);
            this.labelTermOfValidityTo.Name = "labelTermOfValidityTo";
            this.labelTermOfValidityTo.Size = new System.Drawing.Size(150, 20);
            this.labelTermOfValidityTo.Text = "Valid to";
            this.labelTermOfValidityTo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerTermOfValidityTo
            // 
            this.dateTimePickerTermOfValidityTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerTermOfValidityTo.Location = new System.Drawing.Point(168, 120);
            this.dateTimePickerTermOfValidityTo.Name = "dateTimePickerTermOfValidityTo";
            this.dateTimePickerTermOfValidityTo.Size = new System.Drawing.Size(500, 21);
            this.dateTimePickerTermOfValidityTo.TabIndex = 4;
            // 
            // labelBasis
            // 
            this.labelBasis.Location = new System.Drawing.Point(10, 150);
            this.labelBasis.Name = "labelBasis";
            this.labelBasis.Size = new System.Drawing.Size(150, 20);
            this.labelBasis.Text = "Basis";
            this.labelBasis.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxBasis
            // 
            this.textBoxBasis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBasis.Location = new System.Drawing.Point(168, 147);
            this.textBoxBasis.Name = "textBoxBasis";
            this.textBoxBasis.Size = new System.Drawing.Size(500, 21);
            this.textBoxBasis.TabIndex = 5;
            // 
            // labelNameOfPurchaseObject
            // 
            this.labelNameOfPurchaseObject.Location = new System.Drawing.Point(10, 177);
            this.labelNameOfPurchaseObject.Name = "labelNameOfPurchaseObject";
            this.labelNameOfPurchaseObject.Size = new System.Drawing.Size(150, 20);
            this.labelNameOfPurchaseObject.Text = "Purchase object";
            this.labelNameOfPurchaseObject.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNameOfPurchaseObject
            // 
            this.textBoxNameOfPurchaseObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNameOfPurchaseObject.Location = new System.Drawing.Point(168, 174);
            this.textBoxNameOfPurchaseObject.Name = "textBoxNameOfPurchaseObject";
            this.textBoxNameOfPurchaseObject.Size = new System.Drawing.Size(500, 21);
            this.textBoxNameOfPurchaseObject.TabIndex = 6;
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(10, 204);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(150, 20);
            this.labelComment.Text = "Comment";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxComment.Location = new System.Drawing.Point(168, 201);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(500, 40);
            this.textBoxComment.TabIndex = 7;
            this.textBoxComment.Multiline = true;
            // 
            // labelOA_StatusID
            // 
            this.labelOA_StatusID.Location = new System.Drawing.Point(10, 250);
            this.labelOA_StatusID.Name = "labelOA_StatusID";
            this.labelOA_StatusID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_StatusID.Text = "Status";
            this.labelOA_StatusID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_StatusID
            // 
            this.comboBoxOA_StatusID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_StatusID.Location = new System.Drawing.Point(168, 247);
            this.comboBoxOA_StatusID.Name = "comboBoxOA_StatusID";
            this.comboBoxOA_StatusID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_StatusID.TabIndex = 8;
            this.comboBoxOA_StatusID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelClose
            // 
            this.labelClose.Location = new System.Drawing.Point(10, 277);
            this.labelClose.Name = "labelClose";
            this.labelClose.Size = new System.Drawing.Size(150, 20);
            this.labelClose.Text = "Closed";
            this.labelClose.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxClose
            // 
            this.checkBoxClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxClose.Location = new System.Drawing.Point(168, 274);
            this.checkBoxClose.Name = "checkBoxClose";
            this.checkBoxClose.Size = new System.Drawing.Size(500, 21);
            this.checkBoxClose.TabIndex = 9;
            // 
            // toolStripItems
            // 
            this.toolStripItems.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripButtonAddNewItem, this.toolStripButtonDeleteItem });
            this.toolStripItems.Location = new System.Drawing.Point(10, 301);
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
            this.dataTreeGridViewItems.Location = new System.Drawing.Point(10, 329);
            this.dataTreeGridViewItems.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewItems.Name = "dataTreeGridViewItems";
            this.dataTreeGridViewItems.Size = new System.Drawing.Size(658, 220);
            this.dataTreeGridViewItems.TabIndex = 10;
            this.dataTreeGridViewItems.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewItems_ComboButtonListNeeded);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(496, 557);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(585, 557);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 12;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormAgreementsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 596);
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.textBoxNumber);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.comboBoxOA_DebitorCreditorID);
            this.Controls.Add(this.labelOA_DebitorCreditorID);
            this.Controls.Add(this.dateTimePickerTermOfValidityFrom);
            this.Controls.Add(this.labelTermOfValidityFrom);
            this.Controls.Add(this.dateTimePickerTermOfValidityTo);
            this.Controls.Add(this.labelTermOfValidityTo);
            this.Controls.Add(this.textBoxBasis);
            this.Controls.Add(this.labelBasis);
            this.Controls.Add(this.textBoxNameOfPurchaseObject);
            this.Controls.Add(this.labelNameOfPurchaseObject);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.comboBoxOA_StatusID);
            this.Controls.Add(this.labelOA_StatusID);
            this.Controls.Add(this.checkBoxClose);
            this.Controls.Add(this.labelClose);
            this.Controls.Add(this.toolStripItems);
            this.Controls.Add(this.dataTreeGridViewItems);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.Name = "FormAgreementsUpdate";
            this.Text = "Agreement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAgreementsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAgreementsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormAgreementsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAgreementsUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
