namespace JaldaDor
{
    partial class FormOrdersFromByuerUpdate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DateTimePicker dateTimePickerDocumentDate;
        private System.Windows.Forms.Label labelDocumentDate;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.Label labelTransactionDocumentNumber;
        private System.Windows.Forms.ComboBox comboBoxBuyerID;
        private System.Windows.Forms.Label labelBuyerID;
        private System.Windows.Forms.ComboBox comboBoxOA_CurrenciesID;
        private System.Windows.Forms.Label labelOA_CurrenciesID;
        private System.Windows.Forms.ComboBox comboBoxOA_CostCentreID;
        private System.Windows.Forms.Label labelOA_CostCentreID;
        private System.Windows.Forms.ComboBox comboBoxOA_SalePriceTypesID;
        private System.Windows.Forms.Label labelOA_SalePriceTypesID;
        private System.Windows.Forms.DateTimePicker dateTimePickerDueDate;
        private System.Windows.Forms.Label labelDueDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerDeliveryDate;
        private System.Windows.Forms.Label labelDeliveryDate;
        private System.Windows.Forms.TextBox textBoxDocumentComment;
        private System.Windows.Forms.Label labelDocumentComment;
        private System.Windows.Forms.ComboBox comboBoxOA_StatusID;
        private System.Windows.Forms.Label labelOA_StatusID;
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
            this.dateTimePickerDocumentDate = new System.Windows.Forms.DateTimePicker();
            this.labelDocumentDate = new System.Windows.Forms.Label();
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.labelTransactionDocumentNumber = new System.Windows.Forms.Label();
            this.comboBoxBuyerID = new System.Windows.Forms.ComboBox();
            this.labelBuyerID = new System.Windows.Forms.Label();
            this.comboBoxOA_CurrenciesID = new System.Windows.Forms.ComboBox();
            this.labelOA_CurrenciesID = new System.Windows.Forms.Label();
            this.comboBoxOA_CostCentreID = new System.Windows.Forms.ComboBox();
            this.labelOA_CostCentreID = new System.Windows.Forms.Label();
            this.comboBoxOA_SalePriceTypesID = new System.Windows.Forms.ComboBox();
            this.labelOA_SalePriceTypesID = new System.Windows.Forms.Label();
            this.dateTimePickerDueDate = new System.Windows.Forms.DateTimePicker();
            this.labelDueDate = new System.Windows.Forms.Label();
            this.dateTimePickerDeliveryDate = new System.Windows.Forms.DateTimePicker();
            this.labelDeliveryDate = new System.Windows.Forms.Label();
            this.textBoxDocumentComment = new System.Windows.Forms.TextBox();
            this.labelDocumentComment = new System.Windows.Forms.Label();
            this.comboBoxOA_StatusID = new System.Windows.Forms.ComboBox();
            this.labelOA_StatusID = new System.Windows.Forms.Label();
            this.toolStripItems = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewItems = new VELVETRO.DataTreeGridView();
            this.buttonOK = new System.Windows.Forms.Button();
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
            // labelBuyerID
            // 
            this.labelBuyerID.Location = new System.Drawing.Point(10, 69);
            this.labelBuyerID.Name = "labelBuyerID";
            this.labelBuyerID.Size = new System.Drawing.Size(150, 20);
            this.labelBuyerID.Text = "Buyer";
            this.labelBuyerID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxBuyerID
            // 
            this.comboBoxBuyerID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxBuyerID.Location = new System.Drawing.Point(168, 66);
            this.comboBoxBuyerID.Name = "comboBoxBuyerID";
            this.comboBoxBuyerID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxBuyerID.TabIndex = 2;
            this.comboBoxBuyerID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBuyerID.SelectedIndexChanged += new System.EventHandler(this.SetChoices);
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
            this.comboBoxOA_CurrenciesID.SelectedIndexChanged += new System.EventHandler(this.SetChoices);
            // 
            // labelOA_CostCentreID
            // 
            this.labelOA_CostCentreID.Location = new System.Drawing.Point(10, 123);
            this.labelOA_CostCentreID.Name = "labelOA_CostCentreID";
            this.labelOA_CostCentreID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_CostCentreID.Text = "Cost centre";
            this.labelOA_CostCentreID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_CostCentreID
            // 
            this.comboBoxOA_CostCentreID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_CostCentreID.Location = new System.Drawing.Point(168, 120);
            this.comboBoxOA_CostCentreID.Name = "comboBoxOA_CostCentreID";
            this.comboBoxOA_CostCentreID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_CostCentreID.TabIndex = 4;
            this.comboBoxOA_CostCentreID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOA_CostCentreID.SelectedIndexChanged += new System.EventHandler(this.SetChoices);
            // 
            // labelOA_SalePriceTypesID
            // 
            this.labelOA_SalePriceTypesID.Location = new System.Drawing.Point(10, 150);
            this.labelOA_SalePriceTypesID.Name = "labelOA_SalePriceTypesID";
            this.labelOA_SalePriceTypesID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_SalePriceTypesID.Text = "Sale price type";
            this.labelOA_SalePriceTypesID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_SalePriceTypesID
            // 
            this.comboBoxOA_SalePriceTypesID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_SalePriceTypesID.Location = new System.Drawing.Point(168, 147);
            this.comboBoxOA_SalePriceTypesID.Name = "comboBoxOA_SalePriceTypesID";
            this.comboBoxOA_SalePriceTypesID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_SalePriceTypesID.TabIndex = 5;
            this.comboBoxOA_SalePriceTypesID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOA_SalePriceTypesID.SelectedIndexChanged += new System.EventHandler(this.SetChoices);
            // 
            // labelDueDate
            // 
            this.labelDueDate.Location = new System.Drawing.Point(10, 177);
            this.labelDueDate.Name = "labelDueDate";
            this.labelDueDate.Size = new System.Drawing.Size(150, 20);
            this.labelDueDate.Text = "Due date";
            this.labelDueDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerDueDate
            // 
            this.dateTimePickerDueDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerDueDate.Location = new System.Drawing.Point(168, 174);
            this.dateTimePickerDueDate.Name = "dateTimePickerDueDate";
            this.dateTimePickerDueDate.Size = new System.Drawing.Size(500, 21);
            this.dateTimePickerDueDate.TabIndex = 6;
            // 
            // labelDeliveryDate
            // 
            this.labelDeliveryDate.Location = new System.Drawing.Point(10, 204);
            this.labelDeliveryDate.Name = "labelDeliveryDate";
            this.labelDeliveryDate.Size = new System.Drawing.Size(150, 20);
            this.labelDeliveryDate.Text = "Delivery date";
            this.labelDeliveryDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerDeliveryDate
            // 
            this.dateTimePickerDeliveryDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerDeliveryDate.Location = new System.Drawing.Point(168, 201);
            this.dateTimePickerDeliveryDate.Name = "dateTimePickerDeliveryDate";
            this.dateTimePickerDeliveryDate.Size = new System.Drawing.Size(500, 21);
            this.dateTimePickerDeliveryDate.TabIndex = 7;
            // 
            // labelDocumentComment
            // 
            this.labelDocumentComment.Location = new System.Drawing.Point(10, 231);
            this.labelDocumentComment.Name = "labelDocumentComment";
            this.labelDocumentComment.Size = new System.Drawing.Size(150, 20);
            this.labelDocumentComment.Text = "Comment";
            this.labelDocumentComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxDocumentComment
            // 
            this.textBoxDocumentComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDocumentComment.Location = new System.Drawing.Point(168, 228);
            this.textBoxDocumentComment.Name = "textBoxDocumentComment";
            this.textBoxDocumentComment.Size = new System.Drawing.Size(500, 40);
            this.textBoxDocumentComment.TabIndex = 8;
            this.textBoxDocumentComment.Multiline = true;
            // 
            // labelOA_StatusID
            // 
            this.labelOA_StatusID.Location = new System.Drawing.Point(10, 277);
            this.labelOA_StatusID.Name = "labelOA_StatusID";
            this.labelOA_StatusID.Size = new System.Drawing.Size(150, 20);
            this.labelOA_StatusID.Text = "Status";
            this.labelOA_StatusID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_StatusID
            // 
            this.comboBoxOA_StatusID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_StatusID.Location = new System.Drawing.Point(168, 274);
            this.comboBoxOA_StatusID.Name = "comboBoxOA_StatusID";
            this.comboBoxOA_StatusID.Size = new System.Drawing.Size(500, 21);
            this.comboBoxOA_StatusID.TabIndex = 9;
            this.comboBoxOA_StatusID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            // FormOrdersFromByuerUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 596);
            this.Controls.Add(this.dateTimePickerDocumentDate);
            this.Controls.Add(this.labelDocumentDate);
            this.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.Controls.Add(this.labelTransactionDocumentNumber);
            this.Controls.Add(this.comboBoxBuyerID);
            this.Controls.Add(this.labelBuyerID);
            this.Controls.Add(this.comboBoxOA_CurrenciesID);
            this.Controls.Add(this.labelOA_CurrenciesID);
            this.Controls.Add(this.comboBoxOA_CostCentreID);
            this.Controls.Add(this.labelOA_CostCentreID);
            this.Controls.Add(this.comboBoxOA_SalePriceTypesID);
            this.Controls.Add(this.labelOA_SalePriceTypesID);
            this.Controls.Add(this.dateTimePickerDueDate);
            this.Controls.Add(this.labelDueDate);
            this.Controls.Add(this.dateTimePickerDeliveryDate);
            this.Controls.Add(this.labelDeliveryDate);
            this.Controls.Add(this.textBoxDocumentComment);
            this.Controls.Add(this.labelDocumentComment);
            this.Controls.Add(this.comboBoxOA_StatusID);
            this.Controls.Add(this.labelOA_StatusID);
            this.Controls.Add(this.toolStripItems);
            this.Controls.Add(this.dataTreeGridViewItems);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.Name = "FormOrdersFromByuerUpdate";
            this.Text = "Order from buyer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOrdersFromByuerUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormOrdersFromByuerUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormOrdersFromByuerUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOrdersFromByuerUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
