namespace JaldaDor
{
    partial class FormBudgetTransactionUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBudgetTransactionUpdate));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxDelay = new System.Windows.Forms.CheckBox();
            this.buttonAgreement = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxDocumentNumber = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBudgetResult = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewEntries = new VELVETRO.DataTreeGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelBudgeTransactionType = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dateTimePickerDocumentDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelAgreement = new System.Windows.Forms.Label();
            this.labelAgreementDescription = new System.Windows.Forms.Label();
            this.oucComboButtonAgreement = new VELVETRO.OUCComboButton();
            this.oucComboButtonCostCentre = new VELVETRO.OUCComboButton();
            this.oucComboButtonBudget = new VELVETRO.OUCComboButton();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDocumentNumber)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxDelay
            // 
            this.checkBoxDelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxDelay.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxDelay.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.checkBoxDelay.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(115, 185, 104);
            this.checkBoxDelay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxDelay.Image = global::JaldaDor.Properties.Resources.Delay;
            this.checkBoxDelay.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkBoxDelay.Location = new System.Drawing.Point(6, 361);
            this.checkBoxDelay.Name = "checkBoxDelay";
            this.checkBoxDelay.Size = new System.Drawing.Size(30, 26);
            this.checkBoxDelay.TabIndex = 117;
            this.checkBoxDelay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxDelay.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.checkBoxDelay, "Delay  (Alt + Z)");
            this.checkBoxDelay.UseVisualStyleBackColor = true;
            this.checkBoxDelay.CheckedChanged += new System.EventHandler(this.checkBoxDelay_CheckedChanged);
            // 
            // buttonAgreement
            // 
            this.buttonAgreement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAgreement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAgreement.Image = ((System.Drawing.Image)(resources.GetObject("buttonAgreement.Image")));
            this.buttonAgreement.Location = new System.Drawing.Point(651, 89);
            this.buttonAgreement.Name = "buttonAgreement";
            this.buttonAgreement.Size = new System.Drawing.Size(24, 23);
            this.buttonAgreement.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonAgreement, "Agreement");
            this.buttonAgreement.UseVisualStyleBackColor = true;
            this.buttonAgreement.Visible = false;
            this.buttonAgreement.Click += new System.EventHandler(this.button2_Click);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(1, 143);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(175, 23);
            this.label15.TabIndex = 101;
            this.label15.Text = "Comment";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxDocumentNumber
            // 
            this.textBoxDocumentNumber.Location = new System.Drawing.Point(408, 20);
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
            this.textBoxDocumentNumber.Size = new System.Drawing.Size(41, 20);
            this.textBoxDocumentNumber.TabIndex = 1;
            this.textBoxDocumentNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBoxDocumentNumber.Visible = false;
            this.textBoxDocumentNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDocumentNumber_KeyPress);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(11, 45);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(70, 23);
            this.label13.TabIndex = 100;
            this.label13.Text = "Number";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Controls.Add(this.dataTreeGridViewEntries);
            this.groupBox1.Location = new System.Drawing.Point(6, 169);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(675, 188);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cost units";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewItem,
            this.toolStripButtonUpdateItem,
            this.toolStripButtonDeleteItem,
            this.toolStripSeparator1,
            this.toolStripButtonBudgetResult});
            this.toolStrip1.Location = new System.Drawing.Point(5, 20);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(101, 25);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "Action";
            // 
            // toolStripButtonAddNewItem
            // 
            this.toolStripButtonAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewItem.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewItem.Text = "Add record - Ins";
            this.toolStripButtonAddNewItem.Click += new System.EventHandler(this.toolStripButtonAddNewItem_Click);
            // 
            // toolStripButtonUpdateItem
            // 
            this.toolStripButtonUpdateItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateItem.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateItem.Name = "toolStripButtonUpdateItem";
            this.toolStripButtonUpdateItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateItem.Text = "Update - F2";
            this.toolStripButtonUpdateItem.Click += new System.EventHandler(this.toolStripButtonUpdateItem_Click);
            // 
            // toolStripButtonDeleteItem
            // 
            this.toolStripButtonDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteItem.Text = "Delete record - Del";
            this.toolStripButtonDeleteItem.Click += new System.EventHandler(this.toolStripButtonDeleteItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonBudgetResult
            // 
            this.toolStripButtonBudgetResult.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBudgetResult.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonBudgetResult.Image")));
            this.toolStripButtonBudgetResult.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBudgetResult.Name = "toolStripButtonBudgetResult";
            this.toolStripButtonBudgetResult.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonBudgetResult.Text = "Budget results";
            this.toolStripButtonBudgetResult.Click += new System.EventHandler(this.toolStripButtonBudgetResult_Click);
            // 
            // dataTreeGridViewEntries
            // 
            this.dataTreeGridViewEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewEntries.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewEntries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewEntries.CurrentColumnIndex = -1;
            this.dataTreeGridViewEntries.CurrentRowIndex = -1;
            this.dataTreeGridViewEntries.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewEntries.Location = new System.Drawing.Point(5, 48);
            this.dataTreeGridViewEntries.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewEntries.Name = "dataTreeGridViewEntries";
            this.dataTreeGridViewEntries.OUCSetChartXML = null;
            this.dataTreeGridViewEntries.Size = new System.Drawing.Size(667, 135);
            this.dataTreeGridViewEntries.TabIndex = 0;
            this.dataTreeGridViewEntries.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridViewEntries_BeforeInsert);
            this.dataTreeGridViewEntries.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridViewEntries_BeforeUpdate);
            this.dataTreeGridViewEntries.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridViewEntries_BeforeStartUpdate);
            this.dataTreeGridViewEntries.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewEntries_ComboButtonButtonClick);
            this.dataTreeGridViewEntries.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewEntries_ComboButtonListNeeded);
            this.dataTreeGridViewEntries.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridViewEntries_AfterUpdate);
            this.dataTreeGridViewEntries.AfterRefreshGrid += new VELVETRO.AfterRefreshGridEventHandler(this.dataTreeGridViewEntries_AfterRefreshGrid);
            this.dataTreeGridViewEntries.SelectionChanged += new System.EventHandler(this.dataTreeGridViewEntries_SelectionChanged);
            this.dataTreeGridViewEntries.Leave += new System.EventHandler(this.dataTreeGridViewEntries_Leave);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(598, 361);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(507, 361);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(1, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(175, 39);
            this.label2.TabIndex = 98;
            this.label2.Text = "Transaction date";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateTimePickerTransactionDate
            // 
            this.dateTimePickerTransactionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerTransactionDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTransactionDate.Location = new System.Drawing.Point(179, 34);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Size = new System.Drawing.Size(131, 23);
            this.dateTimePickerTransactionDate.TabIndex = 0;
            this.dateTimePickerTransactionDate.ValueChanged += new System.EventHandler(this.dateTimePickerTransactionDate_ValueChanged);
            // 
            // textBoxTransactionDocumentNumber
            // 
            this.textBoxTransactionDocumentNumber.Location = new System.Drawing.Point(87, 46);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Size = new System.Drawing.Size(122, 20);
            this.textBoxTransactionDocumentNumber.TabIndex = 1;
            this.textBoxTransactionDocumentNumber.TextChanged += new System.EventHandler(this.textBoxTransactionDocumentNumber_TextChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(1, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(175, 23);
            this.label3.TabIndex = 103;
            this.label3.Text = "Transaction type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelBudgeTransactionType
            // 
            this.labelBudgeTransactionType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelBudgeTransactionType.Location = new System.Drawing.Point(179, 3);
            this.labelBudgeTransactionType.Name = "labelBudgeTransactionType";
            this.labelBudgeTransactionType.Size = new System.Drawing.Size(131, 23);
            this.labelBudgeTransactionType.TabIndex = 104;
            this.labelBudgeTransactionType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.dateTimePickerDocumentDate);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.textBoxDocumentNumber);
            this.groupBox3.Location = new System.Drawing.Point(463, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(212, 81);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Document";
            // 
            // dateTimePickerDocumentDate
            // 
            this.dateTimePickerDocumentDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerDocumentDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDocumentDate.Location = new System.Drawing.Point(86, 15);
            this.dateTimePickerDocumentDate.Name = "dateTimePickerDocumentDate";
            this.dateTimePickerDocumentDate.Size = new System.Drawing.Size(123, 23);
            this.dateTimePickerDocumentDate.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 23);
            this.label1.TabIndex = 101;
            this.label1.Text = "Date";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(1, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(175, 23);
            this.label4.TabIndex = 105;
            this.label4.Text = "Budget";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelWarning
            // 
            this.labelWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWarning.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.labelWarning.Location = new System.Drawing.Point(42, 362);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(455, 27);
            this.labelWarning.TabIndex = 115;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(1, 116);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(175, 23);
            this.label5.TabIndex = 116;
            this.label5.Text = "Cost centre";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelAgreement
            // 
            this.labelAgreement.Location = new System.Drawing.Point(1, 89);
            this.labelAgreement.Name = "labelAgreement";
            this.labelAgreement.Size = new System.Drawing.Size(175, 23);
            this.labelAgreement.TabIndex = 118;
            this.labelAgreement.Text = "Agreement";
            this.labelAgreement.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelAgreement.Visible = false;
            // 
            // labelAgreementDescription
            // 
            this.labelAgreementDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAgreementDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelAgreementDescription.Location = new System.Drawing.Point(313, 89);
            this.labelAgreementDescription.Name = "labelAgreementDescription";
            this.labelAgreementDescription.Size = new System.Drawing.Size(335, 23);
            this.labelAgreementDescription.TabIndex = 120;
            this.labelAgreementDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelAgreementDescription.Visible = false;
            // 
            // oucComboButtonAgreement
            // 
            this.oucComboButtonAgreement.BackColor = System.Drawing.Color.White;
            this.oucComboButtonAgreement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonAgreement.Location = new System.Drawing.Point(179, 89);
            this.oucComboButtonAgreement.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonAgreement.Multiline = false;
            this.oucComboButtonAgreement.Name = "oucComboButtonAgreement";
            this.oucComboButtonAgreement.Size = new System.Drawing.Size(131, 23);
            this.oucComboButtonAgreement.TabIndex = 3;
            this.oucComboButtonAgreement.Tag = "";
            this.oucComboButtonAgreement.Visible = false;
            this.oucComboButtonAgreement.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonAgreement_OUCComboButtonChanged);
            // 
            // oucComboButtonCostCentre
            // 
            this.oucComboButtonCostCentre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCostCentre.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCostCentre.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostCentre.Location = new System.Drawing.Point(179, 116);
            this.oucComboButtonCostCentre.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostCentre.Multiline = false;
            this.oucComboButtonCostCentre.Name = "oucComboButtonCostCentre";
            this.oucComboButtonCostCentre.Size = new System.Drawing.Size(496, 23);
            this.oucComboButtonCostCentre.TabIndex = 5;
            this.oucComboButtonCostCentre.Tag = "";
            this.oucComboButtonCostCentre.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostCentre_OUCComboButtonChanged);
            // 
            // oucComboButtonBudget
            // 
            this.oucComboButtonBudget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonBudget.BackColor = System.Drawing.Color.White;
            this.oucComboButtonBudget.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonBudget.Location = new System.Drawing.Point(179, 60);
            this.oucComboButtonBudget.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonBudget.Multiline = false;
            this.oucComboButtonBudget.Name = "oucComboButtonBudget";
            this.oucComboButtonBudget.Size = new System.Drawing.Size(281, 23);
            this.oucComboButtonBudget.TabIndex = 2;
            this.oucComboButtonBudget.Tag = "";
            this.oucComboButtonBudget.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonBudget_OUCComboButtonChanged);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(179, 143);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = false;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(496, 23);
            this.oucComboButtonComment.TabIndex = 6;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // FormBudgetTransactionUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 389);
            this.Controls.Add(this.buttonAgreement);
            this.Controls.Add(this.labelAgreementDescription);
            this.Controls.Add(this.oucComboButtonAgreement);
            this.Controls.Add(this.labelAgreement);
            this.Controls.Add(this.checkBoxDelay);
            this.Controls.Add(this.oucComboButtonCostCentre);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.oucComboButtonBudget);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.labelBudgeTransactionType);
            this.Controls.Add(this.dateTimePickerTransactionDate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(700, 427);
            this.Name = "FormBudgetTransactionUpdate";
            this.Text = "Budget transaction";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBudgetTransactionUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormBudgetTransactionUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormBudgetTransactionUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBudgetTransactionUpdate_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDocumentNumber)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolTip toolTip1;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown textBoxDocumentNumber;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
        private VELVETRO.DataTreeGridView dataTreeGridViewEntries;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransactionDate;
        private VELVETRO.OUCComboButton oucComboButtonBudget;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelBudgeTransactionType;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DateTimePicker dateTimePickerDocumentDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.ToolStripButton toolStripButtonBudgetResult;
        private System.Windows.Forms.Label label5;
        private VELVETRO.OUCComboButton oucComboButtonCostCentre;
        private System.Windows.Forms.CheckBox checkBoxDelay;
        private System.Windows.Forms.Label labelAgreement;
        private VELVETRO.OUCComboButton oucComboButtonAgreement;
        private System.Windows.Forms.Label labelAgreementDescription;
        private System.Windows.Forms.Button buttonAgreement;
    }
}
