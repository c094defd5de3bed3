namespace JaldaDor
{
    partial class FormOwner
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOwner));
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFirstPerson = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxSecondPerson = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewBankAccount = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateBankAccount = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteBankAccount = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewBankAccounts = new VELVETRO.DataTreeGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewAddresses = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateAddresses = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteAddresses = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewAddresses = new VELVETRO.DataTreeGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewPhones = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdatePhones = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeletePhones = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewPhones = new VELVETRO.DataTreeGridView();
            this.oucComboButtonCity = new VELVETRO.OUCComboButton();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxZip = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.oucComboButtonCountry = new VELVETRO.OUCComboButton();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxVATType = new System.Windows.Forms.ComboBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(162, 35);
            this.textBoxName.MaxLength = 500;
            this.textBoxName.Multiline = true;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(465, 43);
            this.textBoxName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 23);
            this.label3.TabIndex = 40;
            this.label3.Text = "Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCode
            // 
            this.textBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCode.Location = new System.Drawing.Point(162, 9);
            this.textBoxCode.MaxLength = 50;
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(465, 20);
            this.textBoxCode.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 39;
            this.label1.Text = "Code";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(536, 519);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 25);
            this.buttonClose.TabIndex = 11;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(447, 519);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 25);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAddress.Location = new System.Drawing.Point(162, 84);
            this.textBoxAddress.MaxLength = 500;
            this.textBoxAddress.Multiline = true;
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(465, 43);
            this.textBoxAddress.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 23);
            this.label2.TabIndex = 43;
            this.label2.Text = "Address";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxFirstPerson
            // 
            this.textBoxFirstPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFirstPerson.Location = new System.Drawing.Point(162, 220);
            this.textBoxFirstPerson.MaxLength = 50;
            this.textBoxFirstPerson.Name = "textBoxFirstPerson";
            this.textBoxFirstPerson.Size = new System.Drawing.Size(465, 20);
            this.textBoxFirstPerson.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 220);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 23);
            this.label4.TabIndex = 45;
            this.label4.Text = "First person";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxSecondPerson
            // 
            this.textBoxSecondPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSecondPerson.Location = new System.Drawing.Point(162, 246);
            this.textBoxSecondPerson.MaxLength = 50;
            this.textBoxSecondPerson.Name = "textBoxSecondPerson";
            this.textBoxSecondPerson.Size = new System.Drawing.Size(465, 20);
            this.textBoxSecondPerson.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 246);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 23);
            this.label5.TabIndex = 47;
            this.label5.Text = "Second person";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(7, 304);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(624, 209);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Controls.Add(this.dataTreeGridViewBankAccounts);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(616, 183);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Bank accounts";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewBankAccount,
            this.toolStripButtonUpdateBankAccount,
            this.toolStripButtonDeleteBankAccount});
            this.toolStrip1.Location = new System.Drawing.Point(2, 7);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(72, 25);
            this.toolStrip1.TabIndex = 0;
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
            this.dataTreeGridViewBankAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewBankAccounts.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewBankAccounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewBankAccounts.CurrentColumnIndex = -1;
            this.dataTreeGridViewBankAccounts.CurrentRowIndex = -1;
            this.dataTreeGridViewBankAccounts.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewBankAccounts.Location = new System.Drawing.Point(2, 32);
            this.dataTreeGridViewBankAccounts.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewBankAccounts.Name = "dataTreeGridViewBankAccounts";
            this.dataTreeGridViewBankAccounts.OUCSetChartXML = null;
            this.dataTreeGridViewBankAccounts.Size = new System.Drawing.Size(613, 145);
            this.dataTreeGridViewBankAccounts.TabIndex = 1;
            this.dataTreeGridViewBankAccounts.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridViewBankAccounts_BeforeStartUpdate);
            this.dataTreeGridViewBankAccounts.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridViewBankAccounts_BeforeStartDelete);
            this.dataTreeGridViewBankAccounts.AfterEndDelete += new System.EventHandler(this.dataTreeGridViewBankAccounts_AfterEndDelete);
            this.dataTreeGridViewBankAccounts.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridViewBankAccounts_BeforeDelete);
            this.dataTreeGridViewBankAccounts.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewBankAccounts_ComboButtonButtonClick);
            this.dataTreeGridViewBankAccounts.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewBankAccounts_ComboButtonListNeeded);
            this.dataTreeGridViewBankAccounts.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewBankAccounts_AfterInsert);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.Transparent;
            this.tabPage3.Controls.Add(this.toolStrip3);
            this.tabPage3.Controls.Add(this.dataTreeGridViewAddresses);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(616, 183);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Addresses";
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewAddresses,
            this.toolStripButtonUpdateAddresses,
            this.toolStripButtonDeleteAddresses});
            this.toolStrip3.Location = new System.Drawing.Point(2, 7);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(72, 25);
            this.toolStrip3.TabIndex = 38;
            this.toolStrip3.Text = "Action";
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
            this.dataTreeGridViewAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewAddresses.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewAddresses.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewAddresses.CurrentColumnIndex = -1;
            this.dataTreeGridViewAddresses.CurrentRowIndex = -1;
            this.dataTreeGridViewAddresses.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewAddresses.Location = new System.Drawing.Point(2, 32);
            this.dataTreeGridViewAddresses.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewAddresses.Name = "dataTreeGridViewAddresses";
            this.dataTreeGridViewAddresses.OUCSetChartXML = null;
            this.dataTreeGridViewAddresses.Size = new System.Drawing.Size(613, 144);
            this.dataTreeGridViewAddresses.TabIndex = 37;
            this.dataTreeGridViewAddresses.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewAddresses_ComboButtonButtonClick);
            this.dataTreeGridViewAddresses.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewAddresses_ComboButtonListNeeded);
            this.dataTreeGridViewAddresses.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewAddresses_AfterInsert);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.toolStrip2);
            this.tabPage2.Controls.Add(this.dataTreeGridViewPhones);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(616, 183);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Phones";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewPhones,
            this.toolStripButtonUpdatePhones,
            this.toolStripButtonDeletePhones});
            this.toolStrip2.Location = new System.Drawing.Point(2, 7);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(72, 25);
            this.toolStrip2.TabIndex = 36;
            this.toolStrip2.Text = "Action";
            // 
            // toolStripButtonAddNewPhones
            // 
            this.toolStripButtonAddNewPhones.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewPhones.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewPhones.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewPhones.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewPhones.Name = "toolStripButtonAddNewPhones";
            this.toolStripButtonAddNewPhones.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewPhones.Text = "Add record";
            this.toolStripButtonAddNewPhones.Click += new System.EventHandler(this.toolStripButtonAddNewPhones_Click);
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
            this.dataTreeGridViewPhones.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewPhones.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewPhones.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewPhones.CurrentColumnIndex = -1;
            this.dataTreeGridViewPhones.CurrentRowIndex = -1;
            this.dataTreeGridViewPhones.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewPhones.Location = new System.Drawing.Point(2, 32);
            this.dataTreeGridViewPhones.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewPhones.Name = "dataTreeGridViewPhones";
            this.dataTreeGridViewPhones.OUCSetChartXML = null;
            this.dataTreeGridViewPhones.Size = new System.Drawing.Size(613, 144);
            this.dataTreeGridViewPhones.TabIndex = 35;
            this.dataTreeGridViewPhones.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewPhones_AfterInsert);
            // 
            // oucComboButtonCity
            // 
            this.oucComboButtonCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCity.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCity.Location = new System.Drawing.Point(162, 133);
            this.oucComboButtonCity.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCity.Multiline = false;
            this.oucComboButtonCity.Name = "oucComboButtonCity";
            this.oucComboButtonCity.Size = new System.Drawing.Size(464, 23);
            this.oucComboButtonCity.TabIndex = 3;
            this.oucComboButtonCity.Tag = "";
            this.oucComboButtonCity.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCity_OUCComboButtonChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 23);
            this.label6.TabIndex = 52;
            this.label6.Text = "City";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxZip
            // 
            this.textBoxZip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxZip.Location = new System.Drawing.Point(162, 195);
            this.textBoxZip.MaxLength = 50;
            this.textBoxZip.Name = "textBoxZip";
            this.textBoxZip.Size = new System.Drawing.Size(464, 20);
            this.textBoxZip.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 195);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(144, 23);
            this.label7.TabIndex = 51;
            this.label7.Text = "Zip";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonCountry
            // 
            this.oucComboButtonCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCountry.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCountry.Location = new System.Drawing.Point(162, 164);
            this.oucComboButtonCountry.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCountry.Multiline = false;
            this.oucComboButtonCountry.Name = "oucComboButtonCountry";
            this.oucComboButtonCountry.Size = new System.Drawing.Size(464, 23);
            this.oucComboButtonCountry.TabIndex = 4;
            this.oucComboButtonCountry.Tag = "";
            this.oucComboButtonCountry.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCountry_OUCComboButtonChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 164);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(144, 23);
            this.label9.TabIndex = 56;
            this.label9.Text = "Country";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 273);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(144, 23);
            this.label8.TabIndex = 58;
            this.label8.Text = "VAT type";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxVATType
            // 
            this.comboBoxVATType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxVATType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVATType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxVATType.FormattingEnabled = true;
            this.comboBoxVATType.Location = new System.Drawing.Point(162, 274);
            this.comboBoxVATType.Name = "comboBoxVATType";
            this.comboBoxVATType.Size = new System.Drawing.Size(465, 24);
            this.comboBoxVATType.TabIndex = 8;
            // 
            // FormOwner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(643, 556);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.comboBoxVATType);
            this.Controls.Add(this.oucComboButtonCountry);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.oucComboButtonCity);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxZip);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.textBoxSecondPerson);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxFirstPerson);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(659, 594);
            this.Name = "FormOwner";
            this.Text = "Owner update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOwner_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormOwner_FormClosed);
            this.Load += new System.EventHandler(this.FormOwner_Load);
            this.Shown += new System.EventHandler(this.FormOwner_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOwner_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxFirstPerson;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxSecondPerson;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewBankAccount;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateBankAccount;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteBankAccount;
        private VELVETRO.DataTreeGridView dataTreeGridViewBankAccounts;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewPhones;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdatePhones;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeletePhones;
        private VELVETRO.DataTreeGridView dataTreeGridViewPhones;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewAddresses;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateAddresses;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteAddresses;
        private VELVETRO.DataTreeGridView dataTreeGridViewAddresses;
        private VELVETRO.OUCComboButton oucComboButtonCity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxZip;
        private System.Windows.Forms.Label label7;
        private VELVETRO.OUCComboButton oucComboButtonCountry;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxVATType;
    }
}
