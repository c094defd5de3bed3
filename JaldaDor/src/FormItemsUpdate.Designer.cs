namespace JaldaDor
{
    partial class FormItemsUpdate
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormItemsUpdate));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewUnit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateUnit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteUnit = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxID = new System.Windows.Forms.TextBox();
            this.textBoxManufacturerNumber = new System.Windows.Forms.TextBox();
            this.checkBoxCodeContainsWeight = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.dateTimePickerCloseDate = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxVATType = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textBoxInventoryNumber = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataTreeGridViewItemStockUnits = new VELVETRO.DataTreeGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dataTreeGridViewLocations = new VELVETRO.DataTreeGridView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewLocation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateLocation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteLocation = new System.Windows.Forms.ToolStripButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.dataTreeGridViewResponsiblePerson = new VELVETRO.DataTreeGridView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.oucComboButtonCommnet = new VELVETRO.OUCComboButton();
            this.dateTimePickerDateOfExpiration = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxHasDoubleRegisterUnit = new System.Windows.Forms.CheckBox();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
            this.label9 = new System.Windows.Forms.Label();
            this.toolTip4 = new System.Windows.Forms.ToolTip(this.components);
            this.oucComboButtonExciseUnit = new VELVETRO.OUCComboButton();
            this.label10 = new System.Windows.Forms.Label();
            this.toolTip5 = new System.Windows.Forms.ToolTip(this.components);
            this.oucNumericTextBoxPriceIncreasePercentage = new VELVETRO.OUCNumericTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxCostUnit = new System.Windows.Forms.TextBox();
            this.textBoxGroup = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.dateTimePickerTransmetted = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCodeContainsQuantity = new System.Windows.Forms.CheckBox();
            this.oucComboButtonCostUnitCode = new VELVETRO.OUCComboButton();
            this.oucComboButtonResponsiblePerson = new VELVETRO.OUCComboButton();
            this.oucComboButtonExpenseAccount = new VELVETRO.OUCComboButton();
            this.oucNumericTextBoxExciseRate = new VELVETRO.OUCNumericTextBox();
            this.oucComboButtonManufacturers = new VELVETRO.OUCComboButton();
            this.oucComboButtonSaleUnit = new VELVETRO.OUCComboButton();
            this.oucComboButtonCurrency = new VELVETRO.OUCComboButton();
            this.oucComboButtonGroupCode = new VELVETRO.OUCComboButton();
            this.oucComboButtonUnit = new VELVETRO.OUCComboButton();
            this.oucNumericTextBoxSalePrice = new VELVETRO.OUCNumericTextBox();
            this.oucComboButtonRegisterParentAccount = new VELVETRO.OUCComboButton();
            this.toolTip6 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(436, 559);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 25;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(346, 559);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 24;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxCode
            // 
            this.textBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCode.Location = new System.Drawing.Point(107, 4);
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(253, 20);
            this.textBoxCode.TabIndex = 0;
            this.textBoxCode.TextChanged += new System.EventHandler(this.textBoxCode_TextChanged);
            this.textBoxCode.Leave += new System.EventHandler(this.textBoxCode_Leave);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 23);
            this.label1.TabIndex = 25;
            this.label1.Text = "Barcode";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxName.Location = new System.Drawing.Point(107, 30);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(417, 20);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxName_KeyPress);
            this.textBoxName.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.textBoxName_PreviewKeyDown);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 23);
            this.label3.TabIndex = 27;
            this.label3.Text = "Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(265, 23);
            this.label2.TabIndex = 28;
            this.label2.Text = "Register minimum unit";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewUnit,
            this.toolStripButtonUpdateUnit,
            this.toolStripButtonDeleteUnit});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(72, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "Action";
            // 
            // toolStripButtonAddNewUnit
            // 
            this.toolStripButtonAddNewUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewUnit.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewUnit.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewUnit.Name = "toolStripButtonAddNewUnit";
            this.toolStripButtonAddNewUnit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewUnit.Text = "Add record - Ins";
            this.toolStripButtonAddNewUnit.Click += new System.EventHandler(this.toolStripButtonAddNewUnit_Click);
            // 
            // toolStripButtonUpdateUnit
            // 
            this.toolStripButtonUpdateUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateUnit.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateUnit.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateUnit.Name = "toolStripButtonUpdateUnit";
            this.toolStripButtonUpdateUnit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateUnit.Text = "Update - F2";
            this.toolStripButtonUpdateUnit.Click += new System.EventHandler(this.toolStripButtonUpdateUnit_Click);
            // 
            // toolStripButtonDeleteUnit
            // 
            this.toolStripButtonDeleteUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteUnit.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteUnit.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteUnit.Name = "toolStripButtonDeleteUnit";
            this.toolStripButtonDeleteUnit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteUnit.Text = "Delete record - Del";
            this.toolStripButtonDeleteUnit.Click += new System.EventHandler(this.toolStripButtonDeleteUnit_Click);
            // 
            // textBoxID
            // 
            this.textBoxID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxID.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxID.ForeColor = System.Drawing.SystemColors.GrayText;
            this.textBoxID.Location = new System.Drawing.Point(436, 4);
            this.textBoxID.Multiline = true;
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.ReadOnly = true;
            this.textBoxID.Size = new System.Drawing.Size(87, 23);
            this.textBoxID.TabIndex = 225;
            this.textBoxID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.textBoxID, "OA_ItemsID");
            // 
            // textBoxManufacturerNumber
            // 
            this.textBoxManufacturerNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxManufacturerNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxManufacturerNumber.Location = new System.Drawing.Point(330, 235);
            this.textBoxManufacturerNumber.MaxLength = 255;
            this.textBoxManufacturerNumber.Name = "textBoxManufacturerNumber";
            this.textBoxManufacturerNumber.Size = new System.Drawing.Size(195, 20);
            this.textBoxManufacturerNumber.TabIndex = 16;
            this.toolTip1.SetToolTip(this.textBoxManufacturerNumber, "Manufacturer number");
            // 
            // checkBoxCodeContainsWeight
            // 
            this.checkBoxCodeContainsWeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxCodeContainsWeight.AutoSize = true;
            this.checkBoxCodeContainsWeight.BackColor = System.Drawing.SystemColors.Control;
            this.checkBoxCodeContainsWeight.Location = new System.Drawing.Point(366, 10);
            this.checkBoxCodeContainsWeight.Name = "checkBoxCodeContainsWeight";
            this.checkBoxCodeContainsWeight.Size = new System.Drawing.Size(15, 14);
            this.checkBoxCodeContainsWeight.TabIndex = 1;
            this.toolTip3.SetToolTip(this.checkBoxCodeContainsWeight, "The code contains the weight. Code positions 1-7. Weight positions (whole part positions 8-9 and fraction part positions 10-12) will be used in managerial operators.");
            this.checkBoxCodeContainsWeight.UseVisualStyleBackColor = false;
            this.checkBoxCodeContainsWeight.CheckedChanged += new System.EventHandler(this.checkBoxCodeContainsWeight_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(265, 23);
            this.label4.TabIndex = 153;
            this.label4.Text = "Register parent account";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(3, 133);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(177, 23);
            this.label14.TabIndex = 155;
            this.label14.Text = "Sale price";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(3, 209);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(177, 23);
            this.label11.TabIndex = 170;
            this.label11.Text = "Group";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerCloseDate
            // 
            this.dateTimePickerCloseDate.Checked = false;
            this.dateTimePickerCloseDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerCloseDate.Location = new System.Drawing.Point(418, 262);
            this.dateTimePickerCloseDate.Name = "dateTimePickerCloseDate";
            this.dateTimePickerCloseDate.ShowCheckBox = true;
            this.dateTimePickerCloseDate.Size = new System.Drawing.Size(108, 20);
            this.dateTimePickerCloseDate.TabIndex = 18;
            this.dateTimePickerCloseDate.ValueChanged += new System.EventHandler(this.dateTimePickerCloseDate_ValueChanged);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(220)))), ((int)(((byte)(222)))));
            this.label5.Location = new System.Drawing.Point(294, 261);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(121, 23);
            this.label5.TabIndex = 176;
            this.label5.Text = "Close date";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(3, 159);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(177, 23);
            this.label49.TabIndex = 210;
            this.label49.Text = "Sale unit";
            this.label49.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label13.Location = new System.Drawing.Point(328, 286);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(85, 25);
            this.label13.TabIndex = 212;
            this.label13.Text = "VAT type";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxVATType
            // 
            this.comboBoxVATType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxVATType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVATType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxVATType.FormattingEnabled = true;
            this.comboBoxVATType.Location = new System.Drawing.Point(418, 286);
            this.comboBoxVATType.Name = "comboBoxVATType";
            this.comboBoxVATType.Size = new System.Drawing.Size(108, 24);
            this.comboBoxVATType.TabIndex = 19;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(3, 286);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(177, 25);
            this.label18.TabIndex = 214;
            this.label18.Text = "Inventory number";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInventoryNumber
            // 
            this.textBoxInventoryNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxInventoryNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInventoryNumber.Location = new System.Drawing.Point(183, 288);
            this.textBoxInventoryNumber.MaxLength = 255;
            this.textBoxInventoryNumber.Name = "textBoxInventoryNumber";
            this.textBoxInventoryNumber.Size = new System.Drawing.Size(142, 20);
            this.textBoxInventoryNumber.TabIndex = 20;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 235);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(177, 23);
            this.label6.TabIndex = 216;
            this.label6.Text = "Manufacturer";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(6, 365);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(521, 193);
            this.tabControl1.TabIndex = 23;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataTreeGridViewItemStockUnits);
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(513, 167);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Related units";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataTreeGridViewItemStockUnits
            // 
            this.dataTreeGridViewItemStockUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewItemStockUnits.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewItemStockUnits.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewItemStockUnits.CurrentColumnIndex = -1;
            this.dataTreeGridViewItemStockUnits.CurrentRowIndex = -1;
            this.dataTreeGridViewItemStockUnits.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewItemStockUnits.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridViewItemStockUnits.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewItemStockUnits.Name = "dataTreeGridViewItemStockUnits";
            this.dataTreeGridViewItemStockUnits.OUCSetChartXML = null;
            this.dataTreeGridViewItemStockUnits.Size = new System.Drawing.Size(509, 137);
            this.dataTreeGridViewItemStockUnits.TabIndex = 1;
            this.dataTreeGridViewItemStockUnits.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridViewItemStockUnits_BeforeStartUpdate);
            this.dataTreeGridViewItemStockUnits.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridViewItemStockUnits_BeforeStartDelete);
            this.dataTreeGridViewItemStockUnits.AfterEndDelete += new System.EventHandler(this.dataTreeGridViewItemStockUnits_AfterEndDelete);
            this.dataTreeGridViewItemStockUnits.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridViewItemStockUnits_BeforeDelete);
            this.dataTreeGridViewItemStockUnits.TextBoxButtonClick += new VELVETRO.TextBoxButtonEventHandler(this.dataTreeGridViewItemStockUnits_TextBoxButtonClick);
            this.dataTreeGridViewItemStockUnits.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewItemStockUnits_ComboButtonButtonClick);
            this.dataTreeGridViewItemStockUnits.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewItemStockUnits_ComboButtonListNeeded);
            this.dataTreeGridViewItemStockUnits.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridViewItemStockUnits_AfterUpdate);
            this.dataTreeGridViewItemStockUnits.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewItemStockUnits_AfterInsert);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dataTreeGridViewLocations);
            this.tabPage3.Controls.Add(this.toolStrip2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(513, 167);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Location";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dataTreeGridViewLocations
            // 
            this.dataTreeGridViewLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewLocations.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewLocations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewLocations.CurrentColumnIndex = -1;
            this.dataTreeGridViewLocations.CurrentRowIndex = -1;
            this.dataTreeGridViewLocations.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewLocations.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridViewLocations.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewLocations.Name = "dataTreeGridViewLocations";
            this.dataTreeGridViewLocations.OUCSetChartXML = null;
            this.dataTreeGridViewLocations.Size = new System.Drawing.Size(510, 137);
            this.dataTreeGridViewLocations.TabIndex = 2;
            this.dataTreeGridViewLocations.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewLocations_ComboButtonButtonClick);
            this.dataTreeGridViewLocations.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewLocations_ComboButtonListNeeded);
            this.dataTreeGridViewLocations.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridViewLocations_AfterUpdate);
            this.dataTreeGridViewLocations.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewLocations_AfterInsert);
            this.dataTreeGridViewLocations.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridViewLocations_AfterConstructSort);
            this.dataTreeGridViewLocations.AfterSort += new VELVETRO.AfterSortEventHandler(this.dataTreeGridViewLocations_AfterSort);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewLocation,
            this.toolStripButtonUpdateLocation,
            this.toolStripButtonDeleteLocation});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(72, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "Action";
            // 
            // toolStripButtonAddNewLocation
            // 
            this.toolStripButtonAddNewLocation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewLocation.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewLocation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewLocation.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewLocation.Name = "toolStripButtonAddNewLocation";
            this.toolStripButtonAddNewLocation.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewLocation.Text = "Add record - Ins";
            this.toolStripButtonAddNewLocation.Click += new System.EventHandler(this.toolStripButtonAddNewLocation_Click);
            // 
            // toolStripButtonUpdateLocation
            // 
            this.toolStripButtonUpdateLocation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateLocation.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateLocation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateLocation.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateLocation.Name = "toolStripButtonUpdateLocation";
            this.toolStripButtonUpdateLocation.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateLocation.Text = "Update - F2";
            this.toolStripButtonUpdateLocation.Click += new System.EventHandler(this.toolStripButtonUpdateLocation_Click);
            // 
            // toolStripButtonDeleteLocation
            // 
            this.toolStripButtonDeleteLocation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteLocation.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteLocation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteLocation.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteLocation.Name = "toolStripButtonDeleteLocation";
            this.toolStripButtonDeleteLocation.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteLocation.Text = "Delete record - Del";
            this.toolStripButtonDeleteLocation.Click += new System.EventHandler(this.toolStripButtonDeleteLocation_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.dataTreeGridViewResponsiblePerson);
            this.tabPage4.Controls.Add(this.toolStrip3);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage4.Size = new System.Drawing.Size(513, 167);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Responsible persons";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // dataTreeGridViewResponsiblePerson
            // 
            this.dataTreeGridViewResponsiblePerson.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewResponsiblePerson.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewResponsiblePerson.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewResponsiblePerson.CurrentColumnIndex = -1;
            this.dataTreeGridViewResponsiblePerson.CurrentRowIndex = -1;
            this.dataTreeGridViewResponsiblePerson.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewResponsiblePerson.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridViewResponsiblePerson.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewResponsiblePerson.Name = "dataTreeGridViewResponsiblePerson";
            this.dataTreeGridViewResponsiblePerson.OUCSetChartXML = null;
            this.dataTreeGridViewResponsiblePerson.Size = new System.Drawing.Size(510, 137);
            this.dataTreeGridViewResponsiblePerson.TabIndex = 3;
            this.dataTreeGridViewResponsiblePerson.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewResponsiblePerson_ComboButtonButtonClick);
            this.dataTreeGridViewResponsiblePerson.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewResponsiblePerson_ComboButtonListNeeded);
            this.dataTreeGridViewResponsiblePerson.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridViewResponsiblePerson_AfterUpdate);
            this.dataTreeGridViewResponsiblePerson.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridViewResponsiblePerson_AfterConstructSort);
            this.dataTreeGridViewResponsiblePerson.AfterSort += new VELVETRO.AfterSortEventHandler(this.dataTreeGridViewResponsiblePerson_AfterSort);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
            this.toolStrip3.Location = new System.Drawing.Point(3, 3);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(72, 25);
            this.toolStrip3.TabIndex = 2;
            this.toolStrip3.Text = "Action";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Add record - Ins";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "Update - F2";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "Delete record - Del";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.oucComboButtonCommnet);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(513, 167);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Comment";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // oucComboButtonCommnet
            // 
            this.oucComboButtonCommnet.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCommnet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCommnet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oucComboButtonCommnet.Location = new System.Drawing.Point(3, 3);
            this.oucComboButtonCommnet.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCommnet.Multiline = false;
            this.oucComboButtonCommnet.Name = "oucComboButtonCommnet";
            this.oucComboButtonCommnet.Size = new System.Drawing.Size(507, 161);
            this.oucComboButtonCommnet.TabIndex = 17;
            this.oucComboButtonCommnet.Tag = "";
            this.oucComboButtonCommnet.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCommnet_OUCComboButtonChanged_1);
            // 
            // dateTimePickerDateOfExpiration
            // 
            this.dateTimePickerDateOfExpiration.Checked = false;
            this.dateTimePickerDateOfExpiration.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDateOfExpiration.Location = new System.Drawing.Point(183, 262);
            this.dateTimePickerDateOfExpiration.Name = "dateTimePickerDateOfExpiration";
            this.dateTimePickerDateOfExpiration.ShowCheckBox = true;
            this.dateTimePickerDateOfExpiration.Size = new System.Drawing.Size(108, 20);
            this.dateTimePickerDateOfExpiration.TabIndex = 17;
            this.dateTimePickerDateOfExpiration.ValueChanged += new System.EventHandler(this.dateTimePickerDateOfExpiration_ValueChanged);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(255)))), ((int)(((byte)(215)))));
            this.label7.Location = new System.Drawing.Point(3, 261);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(177, 23);
            this.label7.TabIndex = 218;
            this.label7.Text = "Date of expiration";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxHasDoubleRegisterUnit
            // 
            this.checkBoxHasDoubleRegisterUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxHasDoubleRegisterUnit.AutoSize = true;
            this.checkBoxHasDoubleRegisterUnit.Location = new System.Drawing.Point(506, 62);
            this.checkBoxHasDoubleRegisterUnit.Name = "checkBoxHasDoubleRegisterUnit";
            this.checkBoxHasDoubleRegisterUnit.Size = new System.Drawing.Size(15, 14);
            this.checkBoxHasDoubleRegisterUnit.TabIndex = 4;
            this.toolTip2.SetToolTip(this.checkBoxHasDoubleRegisterUnit, "When performing operations with this item, you must specify the quantity in both units [in the transaction unit] and [in the register unit].");
            this.checkBoxHasDoubleRegisterUnit.UseVisualStyleBackColor = true;
            this.checkBoxHasDoubleRegisterUnit.CheckedChanged += new System.EventHandler(this.checkBoxHasDoubleRegisterUnit_CheckedChanged);
            // 
            // toolTip2
            // 
            this.toolTip2.ToolTipTitle = "Has a double registration unit";
            // 
            // toolTip3
            // 
            this.toolTip3.ToolTipTitle = "Code contains weight.  Code positions 1-7";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 186);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(177, 23);
            this.label9.TabIndex = 221;
            this.label9.Text = "Excise rate";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // toolTip4
            // 
            this.toolTip4.ToolTipTitle = "Excise unit";
            // 
            // oucComboButtonExciseUnit
            // 
            this.oucComboButtonExciseUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonExciseUnit.BackColor = System.Drawing.Color.White;
            this.oucComboButtonExciseUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonExciseUnit.Location = new System.Drawing.Point(330, 184);
            this.oucComboButtonExciseUnit.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonExciseUnit.Multiline = false;
            this.oucComboButtonExciseUnit.Name = "oucComboButtonExciseUnit";
            this.oucComboButtonExciseUnit.Size = new System.Drawing.Size(195, 23);
            this.oucComboButtonExciseUnit.TabIndex = 13;
            this.oucComboButtonExciseUnit.Tag = "";
            this.toolTip4.SetToolTip(this.oucComboButtonExciseUnit, "Excise unit empty value perceived as [Register minimum unit]");
            this.oucComboButtonExciseUnit.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonExciseUnit_OUCComboButtonChanged);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(505, 133);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(19, 23);
            this.label10.TabIndex = 11;
            this.label10.Text = "%";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolTip5
            // 
            this.toolTip5.ToolTipTitle = "Price increase percentage";
            // 
            // oucNumericTextBoxPriceIncreasePercentage
            // 
            this.oucNumericTextBoxPriceIncreasePercentage.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxPriceIncreasePercentage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxPriceIncreasePercentage.Location = new System.Drawing.Point(413, 133);
            this.oucNumericTextBoxPriceIncreasePercentage.Name = "oucNumericTextBoxPriceIncreasePercentage";
            this.oucNumericTextBoxPriceIncreasePercentage.NumericTextBoxChanged = null;
            this.oucNumericTextBoxPriceIncreasePercentage.Size = new System.Drawing.Size(88, 23);
            this.oucNumericTextBoxPriceIncreasePercentage.TabIndex = 10;
            this.toolTip5.SetToolTip(this.oucNumericTextBoxPriceIncreasePercentage, "Will be used when forming the sales price");
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(12, 107);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(265, 23);
            this.label12.TabIndex = 223;
            this.label12.Text = "Item write-off expense account";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label15.Location = new System.Drawing.Point(405, 4);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(28, 23);
            this.label15.TabIndex = 2;
            this.label15.Text = "ID";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label15.Visible = false;
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(3, 314);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(177, 24);
            this.label32.TabIndex = 227;
            this.label32.Text = "Responsible person";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(3, 341);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(177, 23);
            this.label16.TabIndex = 229;
            this.label16.Text = "Cost unit";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCostUnit
            // 
            this.textBoxCostUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCostUnit.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxCostUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCostUnit.Location = new System.Drawing.Point(330, 341);
            this.textBoxCostUnit.MaxLength = 255;
            this.textBoxCostUnit.Name = "textBoxCostUnit";
            this.textBoxCostUnit.ReadOnly = true;
            this.textBoxCostUnit.Size = new System.Drawing.Size(195, 20);
            this.textBoxCostUnit.TabIndex = 230;
            this.textBoxCostUnit.TabStop = false;
            // 
            // textBoxGroup
            // 
            this.textBoxGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxGroup.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxGroup.Location = new System.Drawing.Point(330, 209);
            this.textBoxGroup.MaxLength = 255;
            this.textBoxGroup.Name = "textBoxGroup";
            this.textBoxGroup.ReadOnly = true;
            this.textBoxGroup.Size = new System.Drawing.Size(195, 20);
            this.textBoxGroup.TabIndex = 231;
            this.textBoxGroup.TabStop = false;
            // 
            // label33
            // 
            this.label33.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label33.Location = new System.Drawing.Point(328, 315);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(85, 24);
            this.label33.TabIndex = 232;
            this.label33.Text = "Transmetted";
            this.label33.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerTransmetted
            // 
            this.dateTimePickerTransmetted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerTransmetted.Checked = false;
            this.dateTimePickerTransmetted.CustomFormat = "";
            this.dateTimePickerTransmetted.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTransmetted.Location = new System.Drawing.Point(418, 315);
            this.dateTimePickerTransmetted.Name = "dateTimePickerTransmetted";
            this.dateTimePickerTransmetted.ShowCheckBox = true;
            this.dateTimePickerTransmetted.Size = new System.Drawing.Size(108, 20);
            this.dateTimePickerTransmetted.TabIndex = 233;
            this.dateTimePickerTransmetted.ValueChanged += new System.EventHandler(this.dateTimePickerTransmetted_ValueChanged);
            // 
            // checkBoxCodeContainsQuantity
            // 
            this.checkBoxCodeContainsQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxCodeContainsQuantity.AutoSize = true;
            this.checkBoxCodeContainsQuantity.Location = new System.Drawing.Point(390, 10);
            this.checkBoxCodeContainsQuantity.Name = "checkBoxCodeContainsQuantity";
            this.checkBoxCodeContainsQuantity.Size = new System.Drawing.Size(15, 14);
            this.checkBoxCodeContainsQuantity.TabIndex = 234;
            this.toolTip6.SetToolTip(this.checkBoxCodeContainsQuantity, "The code contains the quantity. Code positions 1-7. Quantity positions  8-12 will be used in managerial operators.");
            this.checkBoxCodeContainsQuantity.UseVisualStyleBackColor = true;
            this.checkBoxCodeContainsQuantity.CheckedChanged += new System.EventHandler(this.checkBoxCodeContainsQuantity_CheckedChanged);
            // 
            // oucComboButtonCostUnitCode
            // 
            this.oucComboButtonCostUnitCode.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCostUnitCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostUnitCode.Location = new System.Drawing.Point(183, 341);
            this.oucComboButtonCostUnitCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostUnitCode.Multiline = false;
            this.oucComboButtonCostUnitCode.Name = "oucComboButtonCostUnitCode";
            this.oucComboButtonCostUnitCode.Size = new System.Drawing.Size(142, 23);
            this.oucComboButtonCostUnitCode.TabIndex = 22;
            this.oucComboButtonCostUnitCode.Tag = "";
            this.oucComboButtonCostUnitCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostUnit_OUCComboButtonChanged);
            // 
            // oucComboButtonResponsiblePerson
            // 
            this.oucComboButtonResponsiblePerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonResponsiblePerson.BackColor = System.Drawing.Color.White;
            this.oucComboButtonResponsiblePerson.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonResponsiblePerson.Location = new System.Drawing.Point(183, 314);
            this.oucComboButtonResponsiblePerson.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonResponsiblePerson.Multiline = false;
            this.oucComboButtonResponsiblePerson.Name = "oucComboButtonResponsiblePerson";
            this.oucComboButtonResponsiblePerson.Size = new System.Drawing.Size(142, 24);
            this.oucComboButtonResponsiblePerson.TabIndex = 21;
            this.oucComboButtonResponsiblePerson.Tag = "";
            this.oucComboButtonResponsiblePerson.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonResponsiblePerson_OUCComboButtonChanged);
            // 
            // oucComboButtonExpenseAccount
            // 
            this.oucComboButtonExpenseAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonExpenseAccount.BackColor = System.Drawing.Color.White;
            this.oucComboButtonExpenseAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonExpenseAccount.Location = new System.Drawing.Point(282, 107);
            this.oucComboButtonExpenseAccount.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonExpenseAccount.Multiline = false;
            this.oucComboButtonExpenseAccount.Name = "oucComboButtonExpenseAccount";
            this.oucComboButtonExpenseAccount.Size = new System.Drawing.Size(243, 23);
            this.oucComboButtonExpenseAccount.TabIndex = 6;
            this.oucComboButtonExpenseAccount.Tag = "";
            this.oucComboButtonExpenseAccount.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonExpenseAccount_OUCComboButtonChanged);
            // 
            // oucNumericTextBoxExciseRate
            // 
            this.oucNumericTextBoxExciseRate.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxExciseRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxExciseRate.Location = new System.Drawing.Point(183, 184);
            this.oucNumericTextBoxExciseRate.Name = "oucNumericTextBoxExciseRate";
            this.oucNumericTextBoxExciseRate.NumericTextBoxChanged = null;
            this.oucNumericTextBoxExciseRate.Size = new System.Drawing.Size(142, 23);
            this.oucNumericTextBoxExciseRate.TabIndex = 12;
            // 
            // oucComboButtonManufacturers
            // 
            this.oucComboButtonManufacturers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonManufacturers.BackColor = System.Drawing.Color.White;
            this.oucComboButtonManufacturers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonManufacturers.Location = new System.Drawing.Point(183, 235);
            this.oucComboButtonManufacturers.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonManufacturers.Multiline = false;
            this.oucComboButtonManufacturers.Name = "oucComboButtonManufacturers";
            this.oucComboButtonManufacturers.Size = new System.Drawing.Size(142, 23);
            this.oucComboButtonManufacturers.TabIndex = 15;
            this.oucComboButtonManufacturers.Tag = "";
            this.oucComboButtonManufacturers.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonManufacturers_OUCComboButtonChanged);
            // 
            // oucComboButtonSaleUnit
            // 
            this.oucComboButtonSaleUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonSaleUnit.BackColor = System.Drawing.Color.White;
            this.oucComboButtonSaleUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonSaleUnit.Location = new System.Drawing.Point(183, 159);
            this.oucComboButtonSaleUnit.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonSaleUnit.Multiline = false;
            this.oucComboButtonSaleUnit.Name = "oucComboButtonSaleUnit";
            this.oucComboButtonSaleUnit.Size = new System.Drawing.Size(342, 23);
            this.oucComboButtonSaleUnit.TabIndex = 9;
            this.oucComboButtonSaleUnit.Tag = "";
            this.oucComboButtonSaleUnit.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonSaleUnit_OUCComboButtonChanged);
            // 
            // oucComboButtonCurrency
            // 
            this.oucComboButtonCurrency.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCurrency.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCurrency.Location = new System.Drawing.Point(330, 133);
            this.oucComboButtonCurrency.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCurrency.Multiline = false;
            this.oucComboButtonCurrency.Name = "oucComboButtonCurrency";
            this.oucComboButtonCurrency.Size = new System.Drawing.Size(80, 23);
            this.oucComboButtonCurrency.TabIndex = 8;
            this.oucComboButtonCurrency.Tag = "";
            this.oucComboButtonCurrency.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCurrency_OUCComboButtonChanged);
            // 
            // oucComboButtonGroupCode
            // 
            this.oucComboButtonGroupCode.BackColor = System.Drawing.Color.White;
            this.oucComboButtonGroupCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonGroupCode.Location = new System.Drawing.Point(183, 209);
            this.oucComboButtonGroupCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonGroupCode.Multiline = false;
            this.oucComboButtonGroupCode.Name = "oucComboButtonGroupCode";
            this.oucComboButtonGroupCode.Size = new System.Drawing.Size(142, 23);
            this.oucComboButtonGroupCode.TabIndex = 14;
            this.oucComboButtonGroupCode.Tag = "";
            this.oucComboButtonGroupCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonGroup_OUCComboButtonChanged);
            // 
            // oucComboButtonUnit
            // 
            this.oucComboButtonUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonUnit.BackColor = System.Drawing.Color.White;
            this.oucComboButtonUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonUnit.Location = new System.Drawing.Point(282, 57);
            this.oucComboButtonUnit.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonUnit.Multiline = false;
            this.oucComboButtonUnit.Name = "oucComboButtonUnit";
            this.oucComboButtonUnit.Size = new System.Drawing.Size(221, 23);
            this.oucComboButtonUnit.TabIndex = 3;
            this.oucComboButtonUnit.Tag = "";
            this.oucComboButtonUnit.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonUnit_OUCComboButtonChanged);
            // 
            // oucNumericTextBoxSalePrice
            // 
            this.oucNumericTextBoxSalePrice.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxSalePrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxSalePrice.Location = new System.Drawing.Point(183, 133);
            this.oucNumericTextBoxSalePrice.Name = "oucNumericTextBoxSalePrice";
            this.oucNumericTextBoxSalePrice.NumericTextBoxChanged = null;
            this.oucNumericTextBoxSalePrice.Size = new System.Drawing.Size(142, 23);
            this.oucNumericTextBoxSalePrice.TabIndex = 7;
            // 
            // oucComboButtonRegisterParentAccount
            // 
            this.oucComboButtonRegisterParentAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonRegisterParentAccount.BackColor = System.Drawing.Color.White;
            this.oucComboButtonRegisterParentAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonRegisterParentAccount.Location = new System.Drawing.Point(282, 82);
            this.oucComboButtonRegisterParentAccount.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonRegisterParentAccount.Multiline = false;
            this.oucComboButtonRegisterParentAccount.Name = "oucComboButtonRegisterParentAccount";
            this.oucComboButtonRegisterParentAccount.Size = new System.Drawing.Size(243, 23);
            this.oucComboButtonRegisterParentAccount.TabIndex = 5;
            this.oucComboButtonRegisterParentAccount.Tag = "";
            this.oucComboButtonRegisterParentAccount.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonRegisterParentAccount_OUCComboButtonChanged);
            // 
            // toolTip6
            // 
            this.toolTip6.ToolTipTitle = "Code contains quantity.  Code positions 1-7";
            // 
            // FormItemsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(533, 588);
            this.Controls.Add(this.checkBoxCodeContainsQuantity);
            this.Controls.Add(this.dateTimePickerTransmetted);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.textBoxGroup);
            this.Controls.Add(this.textBoxCostUnit);
            this.Controls.Add(this.oucComboButtonCostUnitCode);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.oucComboButtonResponsiblePerson);
            this.Controls.Add(this.textBoxID);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.oucComboButtonExpenseAccount);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.oucNumericTextBoxPriceIncreasePercentage);
            this.Controls.Add(this.oucComboButtonExciseUnit);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.oucNumericTextBoxExciseRate);
            this.Controls.Add(this.checkBoxHasDoubleRegisterUnit);
            this.Controls.Add(this.checkBoxCodeContainsWeight);
            this.Controls.Add(this.textBoxInventoryNumber);
            this.Controls.Add(this.textBoxManufacturerNumber);
            this.Controls.Add(this.dateTimePickerDateOfExpiration);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.oucComboButtonManufacturers);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.comboBoxVATType);
            this.Controls.Add(this.oucComboButtonSaleUnit);
            this.Controls.Add(this.oucComboButtonCurrency);
            this.Controls.Add(this.label49);
            this.Controls.Add(this.dateTimePickerCloseDate);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.oucComboButtonGroupCode);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.oucComboButtonUnit);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.oucNumericTextBoxSalePrice);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.oucComboButtonRegisterParentAccount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(549, 625);
            this.Name = "FormItemsUpdate";
            this.Text = "Commodity";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormItemsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormItemsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormItemsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormItemsUpdate_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private VELVETRO.DataTreeGridView dataTreeGridViewItemStockUnits;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewUnit;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateUnit;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteUnit;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Label label4;
        private VELVETRO.OUCComboButton oucComboButtonRegisterParentAccount;
        private System.Windows.Forms.Label label14;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxSalePrice;
        private VELVETRO.OUCComboButton oucComboButtonUnit;
        private VELVETRO.OUCComboButton oucComboButtonGroupCode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.DateTimePicker dateTimePickerCloseDate;
        private System.Windows.Forms.Label label5;
        private VELVETRO.OUCComboButton oucComboButtonCurrency;
        private System.Windows.Forms.Label label49;
        private VELVETRO.OUCComboButton oucComboButtonSaleUnit;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboBoxVATType;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxInventoryNumber;
        private VELVETRO.OUCComboButton oucComboButtonManufacturers;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private VELVETRO.OUCComboButton oucComboButtonCommnet;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateOfExpiration;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxManufacturerNumber;
        private System.Windows.Forms.CheckBox checkBoxCodeContainsWeight;
        private System.Windows.Forms.CheckBox checkBoxHasDoubleRegisterUnit;
        private System.Windows.Forms.ToolTip toolTip3;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxExciseRate;
        private System.Windows.Forms.Label label9;
        private VELVETRO.OUCComboButton oucComboButtonExciseUnit;
        private System.Windows.Forms.ToolTip toolTip4;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxPriceIncreasePercentage;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ToolTip toolTip5;
        private System.Windows.Forms.Label label12;
        private VELVETRO.OUCComboButton oucComboButtonExpenseAccount;
        private System.Windows.Forms.TextBox textBoxID;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label32;
        private VELVETRO.OUCComboButton oucComboButtonResponsiblePerson;
        private VELVETRO.OUCComboButton oucComboButtonCostUnitCode;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxCostUnit;
        private System.Windows.Forms.TextBox textBoxGroup;
        private System.Windows.Forms.TabPage tabPage3;
        private VELVETRO.DataTreeGridView dataTreeGridViewLocations;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewLocation;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateLocation;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteLocation;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransmetted;
        private System.Windows.Forms.TabPage tabPage4;
        private VELVETRO.DataTreeGridView dataTreeGridViewResponsiblePerson;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.CheckBox checkBoxCodeContainsQuantity;
        private System.Windows.Forms.ToolTip toolTip6;
    }
}
