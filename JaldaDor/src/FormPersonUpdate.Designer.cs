namespace JaldaDor
{
    partial class FormPersonUpdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPersonUpdate));
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewBankAccount = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateBankAccount = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteBankAccount = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewBankAccounts = new VELVETRO.DataTreeGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewAddresses = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateAddresses = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteAddresses = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewAddresses = new VELVETRO.DataTreeGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewPhines = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdatePhones = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeletePhones = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewPhones = new VELVETRO.DataTreeGridView();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewLegalIdentifiers = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateLegalIdentifiers = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteLegalIdentifiers = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewLegalIdentifiers = new VELVETRO.DataTreeGridView();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.dataTreeGridViewEmploymentHistory = new VELVETRO.DataTreeGridView();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.textBoxClockNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePickerBirthDay = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxZip = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBoxIsForeigner = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxVATType = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.comboBoxSalePriceType = new System.Windows.Forms.ComboBox();
            this.labelBeTaxed = new System.Windows.Forms.Label();
            this.checkBoxIncomeTax = new System.Windows.Forms.CheckBox();
            this.checkBoxAccumulatedPension = new System.Windows.Forms.CheckBox();
            this.labelIncomeTaxRate = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.oucComboButtonGender = new VELVETRO.OUCComboButton();
            this.oucComboButtonRegisterParentAccount = new VELVETRO.OUCComboButton();
            this.oucNumericTextBoxIncomeTaxRate = new VELVETRO.OUCNumericTextBox();
            this.oucComboGroup = new VELVETRO.OUCComboButton();
            this.oucComboButtonCountry = new VELVETRO.OUCComboButton();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.oucComboButtonCity = new VELVETRO.OUCComboButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.toolStrip5.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxName.Location = new System.Drawing.Point(198, 34);
            this.textBoxName.MaxLength = 500;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(540, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(192, 23);
            this.label3.TabIndex = 33;
            this.label3.Text = "First and last name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCode
            // 
            this.textBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCode.ForeColor = System.Drawing.Color.Brown;
            this.textBoxCode.Location = new System.Drawing.Point(198, 7);
            this.textBoxCode.MaxLength = 50;
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(540, 20);
            this.textBoxCode.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 23);
            this.label1.TabIndex = 31;
            this.label1.Text = "Identity number";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(651, 499);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 20;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(561, 499);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 19;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(8, 378);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(730, 120);
            this.tabControl1.TabIndex = 18;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Controls.Add(this.dataTreeGridViewBankAccounts);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(722, 94);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Bank accounts";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewBankAccount,
            this.toolStripButtonUpdateBankAccount,
            this.toolStripButtonDeleteBankAccount});
            this.toolStrip1.Location = new System.Drawing.Point(1, 1);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(72, 25);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "Action";
            // 
            // toolStripButtonAddNewBankAccount
            // 
            this.toolStripButtonAddNewBankAccount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewBankAccount.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewBankAccount.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewBankAccount.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewBankAccount.Name = "toolStripButtonAddNewBankAccount";
            this.toolStripButtonAddNewBankAccount.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewBankAccount.Text = "Add record";
            this.toolStripButtonAddNewBankAccount.Click += new System.EventHandler(this.toolStripButtonAddNewBankAccount_Click);
            // 
            // toolStripButtonUpdateBankAccount
            // 
            this.toolStripButtonUpdateBankAccount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateBankAccount.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateBankAccount.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateBankAccount.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateBankAccount.Name = "toolStripButtonUpdateBankAccount";
            this.toolStripButtonUpdateBankAccount.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateBankAccount.Text = "Update";
            this.toolStripButtonUpdateBankAccount.Click += new System.EventHandler(this.toolStripButtonUpdateBankAccount_Click);
            // 
            // toolStripButtonDeleteBankAccount
            // 
            this.toolStripButtonDeleteBankAccount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteBankAccount.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteBankAccount.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteBankAccount.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteBankAccount.Name = "toolStripButtonDeleteBankAccount";
            this.toolStripButtonDeleteBankAccount.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteBankAccount.Text = "Delete record";
            this.toolStripButtonDeleteBankAccount.Click += new System.EventHandler(this.toolStripButtonDeleteBankAccount_Click);
            // 
            // dataTreeGridViewBankAccounts
            // 
            this.dataTreeGridViewBankAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewBankAccounts.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewBankAccounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewBankAccounts.CurrentColumnIndex = -1;
            this.dataTreeGridViewBankAccounts.CurrentRowIndex = -1;
            this.dataTreeGridViewBankAccounts.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewBankAccounts.Location = new System.Drawing.Point(0, 27);
            this.dataTreeGridViewBankAccounts.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewBankAccounts.Name = "dataTreeGridViewBankAccounts";
            this.dataTreeGridViewBankAccounts.OUCSetChartXML = null;
            this.dataTreeGridViewBankAccounts.Size = new System.Drawing.Size(722, 67);
            this.dataTreeGridViewBankAccounts.TabIndex = 31;
            this.dataTreeGridViewBankAccounts.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridViewBankAccounts_BeforeStartDelete);
            this.dataTreeGridViewBankAccounts.AfterEndDelete += new System.EventHandler(this.dataTreeGridViewBankAccounts_AfterEndDelete);
            this.dataTreeGridViewBankAccounts.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridViewBankAccounts_BeforeDelete);
            this.dataTreeGridViewBankAccounts.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewBankAccounts_ComboButtonButtonClick);
            this.dataTreeGridViewBankAccounts.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewBankAccounts_ComboButtonListNeeded);
            this.dataTreeGridViewBankAccounts.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridViewBankAccounts_AfterUpdate);
            this.dataTreeGridViewBankAccounts.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewBankAccounts_AfterInsert);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.toolStrip2);
            this.tabPage2.Controls.Add(this.dataTreeGridViewAddresses);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(722, 94);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Addresses";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewAddresses,
            this.toolStripButtonUpdateAddresses,
            this.toolStripButtonDeleteAddresses});
            this.toolStrip2.Location = new System.Drawing.Point(1, 1);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(72, 25);
            this.toolStrip2.TabIndex = 32;
            this.toolStrip2.Text = "Action";
            // 
            // toolStripButtonAddNewAddresses
            // 
            this.toolStripButtonAddNewAddresses.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewAddresses.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewAddresses.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewAddresses.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewAddresses.Name = "toolStripButtonAddNewAddresses";
            this.toolStripButtonAddNewAddresses.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewAddresses.Text = "Add record";
            this.toolStripButtonAddNewAddresses.Click += new System.EventHandler(this.toolStripButtonAddNewAddresses_Click);
            // 
            // toolStripButtonUpdateAddresses
            // 
            this.toolStripButtonUpdateAddresses.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateAddresses.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateAddresses.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateAddresses.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateAddresses.Name = "toolStripButtonUpdateAddresses";
            this.toolStripButtonUpdateAddresses.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateAddresses.Text = "Update";
            this.toolStripButtonUpdateAddresses.Click += new System.EventHandler(this.toolStripButtonUpdateAddresses_Click);
            // 
            // toolStripButtonDeleteAddresses
            // 
            this.toolStripButtonDeleteAddresses.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteAddresses.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteAddresses.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteAddresses.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteAddresses.Name = "toolStripButtonDeleteAddresses";
            this.toolStripButtonDeleteAddresses.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteAddresses.Text = "Delete record";
            this.toolStripButtonDeleteAddresses.Click += new System.EventHandler(this.toolStripButtonDeleteAddresses_Click);
            // 
            // dataTreeGridViewAddresses
            // 
            this.dataTreeGridViewAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewAddresses.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewAddresses.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewAddresses.CurrentColumnIndex = -1;
            this.dataTreeGridViewAddresses.CurrentRowIndex = -1;
            this.dataTreeGridViewAddresses.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewAddresses.Location = new System.Drawing.Point(0, 27);
            this.dataTreeGridViewAddresses.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewAddresses.Name = "dataTreeGridViewAddresses";
            this.dataTreeGridViewAddresses.OUCSetChartXML = null;
            this.dataTreeGridViewAddresses.Size = new System.Drawing.Size(722, 42);
            this.dataTreeGridViewAddresses.TabIndex = 31;
            this.dataTreeGridViewAddresses.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewAddresses_ComboButtonButtonClick);
            this.dataTreeGridViewAddresses.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewAddresses_ComboButtonListNeeded);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.toolStrip3);
            this.tabPage3.Controls.Add(this.dataTreeGridViewPhones);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(722, 94);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Phones";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewPhines,
            this.toolStripButtonUpdatePhones,
            this.toolStripButtonDeletePhones});
            this.toolStrip3.Location = new System.Drawing.Point(1, 1);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(72, 25);
            this.toolStrip3.TabIndex = 32;
            this.toolStrip3.Text = "Action";
            // 
            // toolStripButtonAddNewPhines
            // 
            this.toolStripButtonAddNewPhines.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewPhines.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewPhines.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewPhines.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewPhines.Name = "toolStripButtonAddNewPhines";
            this.toolStripButtonAddNewPhines.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewPhines.Text = "Add record";
            this.toolStripButtonAddNewPhines.Click += new System.EventHandler(this.toolStripButtonAddNewPhines_Click);
            // 
            // toolStripButtonUpdatePhones
            // 
            this.toolStripButtonUpdatePhones.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdatePhones.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdatePhones.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdatePhones.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdatePhones.Name = "toolStripButtonUpdatePhones";
            this.toolStripButtonUpdatePhones.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdatePhones.Text = "Update";
            this.toolStripButtonUpdatePhones.Click += new System.EventHandler(this.toolStripButtonUpdatePhones_Click);
            // 
            // toolStripButtonDeletePhones
            // 
            this.toolStripButtonDeletePhones.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeletePhones.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeletePhones.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeletePhones.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeletePhones.Name = "toolStripButtonDeletePhones";
            this.toolStripButtonDeletePhones.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeletePhones.Text = "Delete record";
            this.toolStripButtonDeletePhones.Click += new System.EventHandler(this.toolStripButtonDeletePhones_Click);
            // 
            // dataTreeGridViewPhones
            // 
            this.dataTreeGridViewPhones.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewPhones.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewPhones.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewPhones.CurrentColumnIndex = -1;
            this.dataTreeGridViewPhones.CurrentRowIndex = -1;
            this.dataTreeGridViewPhones.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewPhones.Location = new System.Drawing.Point(0, 27);
            this.dataTreeGridViewPhones.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewPhones.Name = "dataTreeGridViewPhones";
            this.dataTreeGridViewPhones.OUCSetChartXML = null;
            this.dataTreeGridViewPhones.Size = new System.Drawing.Size(722, 42);
            this.dataTreeGridViewPhones.TabIndex = 31;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.toolStrip4);
            this.tabPage4.Controls.Add(this.dataTreeGridViewLegalIdentifiers);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(722, 94);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Legal identifiers";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // toolStrip4
            // 
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewLegalIdentifiers,
            this.toolStripButtonUpdateLegalIdentifiers,
            this.toolStripButtonDeleteLegalIdentifiers});
            this.toolStrip4.Location = new System.Drawing.Point(1, 1);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(72, 25);
            this.toolStrip4.TabIndex = 32;
            this.toolStrip4.Text = "Action";
            // 
            // toolStripButtonAddNewLegalIdentifiers
            // 
            this.toolStripButtonAddNewLegalIdentifiers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewLegalIdentifiers.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewLegalIdentifiers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewLegalIdentifiers.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewLegalIdentifiers.Name = "toolStripButtonAddNewLegalIdentifiers";
            this.toolStripButtonAddNewLegalIdentifiers.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewLegalIdentifiers.Text = "Add record";
            this.toolStripButtonAddNewLegalIdentifiers.Click += new System.EventHandler(this.toolStripButtonAddNewLegalIdentifiers_Click);
            // 
            // toolStripButtonUpdateLegalIdentifiers
            // 
            this.toolStripButtonUpdateLegalIdentifiers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateLegalIdentifiers.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateLegalIdentifiers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateLegalIdentifiers.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateLegalIdentifiers.Name = "toolStripButtonUpdateLegalIdentifiers";
            this.toolStripButtonUpdateLegalIdentifiers.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateLegalIdentifiers.Text = "Update";
            this.toolStripButtonUpdateLegalIdentifiers.Click += new System.EventHandler(this.toolStripButtonUpdateLegalIdentifiers_Click);
            // 
            // toolStripButtonDeleteLegalIdentifiers
            // 
            this.toolStripButtonDeleteLegalIdentifiers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteLegalIdentifiers.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteLegalIdentifiers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteLegalIdentifiers.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteLegalIdentifiers.Name = "toolStripButtonDeleteLegalIdentifiers";
            this.toolStripButtonDeleteLegalIdentifiers.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteLegalIdentifiers.Text = "Delete record";
            this.toolStripButtonDeleteLegalIdentifiers.Click += new System.EventHandler(this.toolStripButtonDeleteLegalIdentifiers_Click);
            // 
            // dataTreeGridViewLegalIdentifiers
            // 
            this.dataTreeGridViewLegalIdentifiers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewLegalIdentifiers.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewLegalIdentifiers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewLegalIdentifiers.CurrentColumnIndex = -1;
            this.dataTreeGridViewLegalIdentifiers.CurrentRowIndex = -1;
            this.dataTreeGridViewLegalIdentifiers.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewLegalIdentifiers.Location = new System.Drawing.Point(0, 27);
            this.dataTreeGridViewLegalIdentifiers.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewLegalIdentifiers.Name = "dataTreeGridViewLegalIdentifiers";
            this.dataTreeGridViewLegalIdentifiers.OUCSetChartXML = null;
            this.dataTreeGridViewLegalIdentifiers.Size = new System.Drawing.Size(722, 42);
            this.dataTreeGridViewLegalIdentifiers.TabIndex = 31;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.dataTreeGridViewEmploymentHistory);
            this.tabPage5.Controls.Add(this.toolStrip5);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(722, 94);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Employment history";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // dataTreeGridViewEmploymentHistory
            // 
            this.dataTreeGridViewEmploymentHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewEmploymentHistory.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewEmploymentHistory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewEmploymentHistory.CurrentColumnIndex = -1;
            this.dataTreeGridViewEmploymentHistory.CurrentRowIndex = -1;
            this.dataTreeGridViewEmploymentHistory.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewEmploymentHistory.Location = new System.Drawing.Point(0, 27);
            this.dataTreeGridViewEmploymentHistory.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewEmploymentHistory.Name = "dataTreeGridViewEmploymentHistory";
            this.dataTreeGridViewEmploymentHistory.OUCSetChartXML = null;
            this.dataTreeGridViewEmploymentHistory.Size = new System.Drawing.Size(722, 42);
            this.dataTreeGridViewEmploymentHistory.TabIndex = 34;
            // 
            // toolStrip5
            // 
            this.toolStrip5.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip5.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
            this.toolStrip5.Location = new System.Drawing.Point(1, 1);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Size = new System.Drawing.Size(72, 25);
            this.toolStrip5.TabIndex = 33;
            this.toolStrip5.Text = "Action";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Add record";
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
            this.toolStripButton2.Text = "Update";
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
            this.toolStripButton3.Text = "Delete record";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // textBoxClockNumber
            // 
            this.textBoxClockNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxClockNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxClockNumber.Location = new System.Drawing.Point(198, 87);
            this.textBoxClockNumber.MaxLength = 500;
            this.textBoxClockNumber.Name = "textBoxClockNumber";
            this.textBoxClockNumber.Size = new System.Drawing.Size(540, 20);
            this.textBoxClockNumber.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(192, 23);
            this.label2.TabIndex = 38;
            this.label2.Text = "Clock number";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(192, 23);
            this.label4.TabIndex = 39;
            this.label4.Text = "Birth day";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerBirthDay
            // 
            this.dateTimePickerBirthDay.Checked = false;
            this.dateTimePickerBirthDay.CustomFormat = "";
            this.dateTimePickerBirthDay.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerBirthDay.Location = new System.Drawing.Point(198, 63);
            this.dateTimePickerBirthDay.Name = "dateTimePickerBirthDay";
            this.dateTimePickerBirthDay.ShowCheckBox = true;
            this.dateTimePickerBirthDay.Size = new System.Drawing.Size(135, 20);
            this.dateTimePickerBirthDay.TabIndex = 2;
            this.dateTimePickerBirthDay.ValueChanged += new System.EventHandler(this.dateTimePickerBirthDay_ValueChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(192, 23);
            this.label5.TabIndex = 48;
            this.label5.Text = "City";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxZip
            // 
            this.textBoxZip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxZip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxZip.Location = new System.Drawing.Point(198, 192);
            this.textBoxZip.MaxLength = 50;
            this.textBoxZip.Name = "textBoxZip";
            this.textBoxZip.Size = new System.Drawing.Size(540, 20);
            this.textBoxZip.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 191);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(192, 23);
            this.label6.TabIndex = 47;
            this.label6.Text = "Zip";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxAddress.Location = new System.Drawing.Point(198, 113);
            this.textBoxAddress.MaxLength = 50;
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(540, 20);
            this.textBoxAddress.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 112);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(192, 23);
            this.label7.TabIndex = 46;
            this.label7.Text = "Address";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(3, 355);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(192, 23);
            this.label8.TabIndex = 50;
            this.label8.Text = "Comment";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxIsForeigner
            // 
            this.checkBoxIsForeigner.AutoSize = true;
            this.checkBoxIsForeigner.Location = new System.Drawing.Point(198, 221);
            this.checkBoxIsForeigner.Name = "checkBoxIsForeigner";
            this.checkBoxIsForeigner.Size = new System.Drawing.Size(15, 14);
            this.checkBoxIsForeigner.TabIndex = 9;
            this.checkBoxIsForeigner.UseVisualStyleBackColor = true;
            this.checkBoxIsForeigner.CheckedChanged += new System.EventHandler(this.checkBoxIsForeigner_CheckedChanged);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(3, 221);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(192, 24);
            this.label11.TabIndex = 51;
            this.label11.Text = "Is foreigner";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 166);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(192, 23);
            this.label9.TabIndex = 54;
            this.label9.Text = "Country";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(54, 267);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(138, 25);
            this.label13.TabIndex = 62;
            this.label13.Text = "VAT type";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxVATType
            // 
            this.comboBoxVATType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVATType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxVATType.FormattingEnabled = true;
            this.comboBoxVATType.Location = new System.Drawing.Point(198, 267);
            this.comboBoxVATType.Name = "comboBoxVATType";
            this.comboBoxVATType.Size = new System.Drawing.Size(135, 24);
            this.comboBoxVATType.TabIndex = 11;
            this.comboBoxVATType.SelectedIndexChanged += new System.EventHandler(this.comboBoxVATType_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(3, 238);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(192, 25);
            this.label14.TabIndex = 64;
            this.label14.Text = "Group";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(3, 315);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(192, 39);
            this.label15.TabIndex = 66;
            this.label15.Text = "Items sale price type";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxSalePriceType
            // 
            this.comboBoxSalePriceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSalePriceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSalePriceType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxSalePriceType.FormattingEnabled = true;
            this.comboBoxSalePriceType.Location = new System.Drawing.Point(198, 322);
            this.comboBoxSalePriceType.Name = "comboBoxSalePriceType";
            this.comboBoxSalePriceType.Size = new System.Drawing.Size(540, 24);
            this.comboBoxSalePriceType.TabIndex = 16;
            this.comboBoxSalePriceType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSalePriceType_SelectedIndexChanged);
            // 
            // labelBeTaxed
            // 
            this.labelBeTaxed.Location = new System.Drawing.Point(3, 294);
            this.labelBeTaxed.Name = "labelBeTaxed";
            this.labelBeTaxed.Size = new System.Drawing.Size(192, 25);
            this.labelBeTaxed.TabIndex = 67;
            this.labelBeTaxed.Text = "Be taxed";
            this.labelBeTaxed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxIncomeTax
            // 
            this.checkBoxIncomeTax.AutoSize = true;
            this.checkBoxIncomeTax.Location = new System.Drawing.Point(198, 298);
            this.checkBoxIncomeTax.Name = "checkBoxIncomeTax";
            this.checkBoxIncomeTax.Size = new System.Drawing.Size(78, 17);
            this.checkBoxIncomeTax.TabIndex = 13;
            this.checkBoxIncomeTax.Text = "Income tax";
            this.checkBoxIncomeTax.UseVisualStyleBackColor = true;
            this.checkBoxIncomeTax.CheckedChanged += new System.EventHandler(this.checkBoxIncomeTax_CheckedChanged);
            // 
            // checkBoxAccumulatedPension
            // 
            this.checkBoxAccumulatedPension.AutoSize = true;
            this.checkBoxAccumulatedPension.Location = new System.Drawing.Point(582, 298);
            this.checkBoxAccumulatedPension.Name = "checkBoxAccumulatedPension";
            this.checkBoxAccumulatedPension.Size = new System.Drawing.Size(128, 17);
            this.checkBoxAccumulatedPension.TabIndex = 15;
            this.checkBoxAccumulatedPension.Text = "Accumulated pension";
            this.checkBoxAccumulatedPension.UseVisualStyleBackColor = true;
            this.checkBoxAccumulatedPension.CheckedChanged += new System.EventHandler(this.checkBoxAccumulatedPension_CheckedChanged);
            // 
            // labelIncomeTaxRate
            // 
            this.labelIncomeTaxRate.Location = new System.Drawing.Point(308, 294);
            this.labelIncomeTaxRate.Name = "labelIncomeTaxRate";
            this.labelIncomeTaxRate.Size = new System.Drawing.Size(176, 25);
            this.labelIncomeTaxRate.TabIndex = 70;
            this.labelIncomeTaxRate.Text = "Income tax rate";
            this.labelIncomeTaxRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(339, 267);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(254, 25);
            this.label10.TabIndex = 155;
            this.label10.Text = "Register parent account";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(339, 59);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(254, 25);
            this.label12.TabIndex = 157;
            this.label12.Text = "Gender";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oucComboButtonGender
            // 
            this.oucComboButtonGender.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonGender.BackColor = System.Drawing.Color.White;
            this.oucComboButtonGender.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonGender.Location = new System.Drawing.Point(593, 60);
            this.oucComboButtonGender.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonGender.Multiline = false;
            this.oucComboButtonGender.Name = "oucComboButtonGender";
            this.oucComboButtonGender.Size = new System.Drawing.Size(145, 23);
            this.oucComboButtonGender.TabIndex = 3;
            this.oucComboButtonGender.Tag = "";
            this.oucComboButtonGender.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonGender_OUCComboButtonChanged);
            // 
            // oucComboButtonRegisterParentAccount
            // 
            this.oucComboButtonRegisterParentAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonRegisterParentAccount.BackColor = System.Drawing.Color.White;
            this.oucComboButtonRegisterParentAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonRegisterParentAccount.Location = new System.Drawing.Point(593, 272);
            this.oucComboButtonRegisterParentAccount.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonRegisterParentAccount.Multiline = false;
            this.oucComboButtonRegisterParentAccount.Name = "oucComboButtonRegisterParentAccount";
            this.oucComboButtonRegisterParentAccount.Size = new System.Drawing.Size(145, 23);
            this.oucComboButtonRegisterParentAccount.TabIndex = 12;
            this.oucComboButtonRegisterParentAccount.Tag = "";
            this.oucComboButtonRegisterParentAccount.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonRegisterParentAccount_OUCComboButtonChanged);
            // 
            // oucNumericTextBoxIncomeTaxRate
            // 
            this.oucNumericTextBoxIncomeTaxRate.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxIncomeTaxRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxIncomeTaxRate.Enabled = false;
            this.oucNumericTextBoxIncomeTaxRate.Location = new System.Drawing.Point(490, 297);
            this.oucNumericTextBoxIncomeTaxRate.Name = "oucNumericTextBoxIncomeTaxRate";
            this.oucNumericTextBoxIncomeTaxRate.NumericTextBoxChanged = null;
            this.oucNumericTextBoxIncomeTaxRate.Size = new System.Drawing.Size(79, 24);
            this.oucNumericTextBoxIncomeTaxRate.TabIndex = 14;
            // 
            // oucComboGroup
            // 
            this.oucComboGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboGroup.BackColor = System.Drawing.Color.White;
            this.oucComboGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboGroup.Location = new System.Drawing.Point(198, 239);
            this.oucComboGroup.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboGroup.Multiline = false;
            this.oucComboGroup.Name = "oucComboGroup";
            this.oucComboGroup.Size = new System.Drawing.Size(540, 23);
            this.oucComboGroup.TabIndex = 10;
            this.oucComboGroup.Tag = "";
            this.oucComboGroup.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboGroup_OUCComboButtonChanged);
            // 
            // oucComboButtonCountry
            // 
            this.oucComboButtonCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCountry.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCountry.Location = new System.Drawing.Point(198, 166);
            this.oucComboButtonCountry.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCountry.Multiline = false;
            this.oucComboButtonCountry.Name = "oucComboButtonCountry";
            this.oucComboButtonCountry.Size = new System.Drawing.Size(540, 23);
            this.oucComboButtonCountry.TabIndex = 7;
            this.oucComboButtonCountry.Tag = "";
            this.oucComboButtonCountry.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCountry_OUCComboButtonChanged);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(198, 355);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(540, 23);
            this.oucComboButtonComment.TabIndex = 17;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // oucComboButtonCity
            // 
            this.oucComboButtonCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCity.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCity.Location = new System.Drawing.Point(198, 140);
            this.oucComboButtonCity.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCity.Multiline = false;
            this.oucComboButtonCity.Name = "oucComboButtonCity";
            this.oucComboButtonCity.Size = new System.Drawing.Size(540, 23);
            this.oucComboButtonCity.TabIndex = 6;
            this.oucComboButtonCity.Tag = "";
            this.oucComboButtonCity.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCity_OUCComboButtonChanged);
            // 
            // FormPersonUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 530);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.oucComboButtonGender);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.oucComboButtonRegisterParentAccount);
            this.Controls.Add(this.oucNumericTextBoxIncomeTaxRate);
            this.Controls.Add(this.labelIncomeTaxRate);
            this.Controls.Add(this.checkBoxAccumulatedPension);
            this.Controls.Add(this.checkBoxIncomeTax);
            this.Controls.Add(this.labelBeTaxed);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.comboBoxSalePriceType);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.oucComboGroup);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.comboBoxVATType);
            this.Controls.Add(this.oucComboButtonCountry);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.checkBoxIsForeigner);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.oucComboButtonCity);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxZip);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.dateTimePickerBirthDay);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxClockNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximumSize = new System.Drawing.Size(1500, 999);
            this.MinimumSize = new System.Drawing.Size(765, 567);
            this.Name = "FormPersonUpdate";
            this.Text = "Person update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPersonUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPersonUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormPersonUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPersonUpdate_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewBankAccount;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateBankAccount;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteBankAccount;
        private VELVETRO.DataTreeGridView dataTreeGridViewBankAccounts;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewAddresses;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateAddresses;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteAddresses;
        private VELVETRO.DataTreeGridView dataTreeGridViewAddresses;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewPhines;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdatePhones;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeletePhones;
        private VELVETRO.DataTreeGridView dataTreeGridViewPhones;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewLegalIdentifiers;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateLegalIdentifiers;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteLegalIdentifiers;
        private VELVETRO.DataTreeGridView dataTreeGridViewLegalIdentifiers;
        private System.Windows.Forms.TextBox textBoxClockNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dateTimePickerBirthDay;
        private VELVETRO.OUCComboButton oucComboButtonCity;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxZip;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label label7;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBoxIsForeigner;
        private System.Windows.Forms.Label label11;
        private VELVETRO.OUCComboButton oucComboButtonCountry;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboBoxVATType;
        private System.Windows.Forms.Label label14;
        private VELVETRO.OUCComboButton oucComboGroup;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox comboBoxSalePriceType;
        private System.Windows.Forms.Label labelBeTaxed;
        private System.Windows.Forms.CheckBox checkBoxIncomeTax;
        private System.Windows.Forms.CheckBox checkBoxAccumulatedPension;
        private System.Windows.Forms.Label labelIncomeTaxRate;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxIncomeTaxRate;
        private System.Windows.Forms.Label label10;
        private VELVETRO.OUCComboButton oucComboButtonRegisterParentAccount;
        private System.Windows.Forms.TabPage tabPage5;
        private VELVETRO.DataTreeGridView dataTreeGridViewEmploymentHistory;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.Label label12;
        private VELVETRO.OUCComboButton oucComboButtonGender;
    }
}
