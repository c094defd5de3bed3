namespace MelroRo
{
    partial class FormParameters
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormParameters));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkBoxSaveLog = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ComboBoxInitialDataLanguage = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBoxSetTransCreateUpdtaeDateTime = new System.Windows.Forms.CheckBox();
            this.checkBoxClearLog = new System.Windows.Forms.CheckBox();
            this.checkBoxClearDateTiemInTrans = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ComboBoxTypeOfOrganization = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxRegisterCurrency = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxRegisterCurrency2 = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxEnableItemCodeContecstSearch = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxComboButtonListItemsCount = new System.Windows.Forms.NumericUpDown();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxComboButtonListItemsCount)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(484, 354);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 25);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(392, 354);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(93, 25);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxSaveLog
            // 
            this.checkBoxSaveLog.AutoSize = true;
            this.checkBoxSaveLog.Location = new System.Drawing.Point(14, 92);
            this.checkBoxSaveLog.Name = "checkBoxSaveLog";
            this.checkBoxSaveLog.Size = new System.Drawing.Size(119, 17);
            this.checkBoxSaveLog.TabIndex = 10;
            this.checkBoxSaveLog.Text = "Save actions in log.";
            this.checkBoxSaveLog.UseVisualStyleBackColor = true;
            this.checkBoxSaveLog.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // ComboBoxInitialDataLanguage
            // 
            this.ComboBoxInitialDataLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboBoxInitialDataLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxInitialDataLanguage.Enabled = false;
            this.ComboBoxInitialDataLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxInitialDataLanguage.FormattingEnabled = true;
            this.ComboBoxInitialDataLanguage.Location = new System.Drawing.Point(209, 33);
            this.ComboBoxInitialDataLanguage.Name = "ComboBoxInitialDataLanguage";
            this.ComboBoxInitialDataLanguage.Size = new System.Drawing.Size(356, 23);
            this.ComboBoxInitialDataLanguage.TabIndex = 33;
            this.toolTip1.SetToolTip(this.ComboBoxInitialDataLanguage, "Chart of accounts, cash flows and profit-loss categories, banks, cities and more.");
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Image = global::MelroRo.Properties.Resources.Log;
            this.button1.Location = new System.Drawing.Point(13, 279);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(26, 25);
            this.button1.TabIndex = 40;
            this.toolTip1.SetToolTip(this.button1, "Parameters log");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxSetTransCreateUpdtaeDateTime
            // 
            this.checkBoxSetTransCreateUpdtaeDateTime.AutoSize = true;
            this.checkBoxSetTransCreateUpdtaeDateTime.Location = new System.Drawing.Point(13, 152);
            this.checkBoxSetTransCreateUpdtaeDateTime.Name = "checkBoxSetTransCreateUpdtaeDateTime";
            this.checkBoxSetTransCreateUpdtaeDateTime.Size = new System.Drawing.Size(280, 17);
            this.checkBoxSetTransCreateUpdtaeDateTime.TabIndex = 11;
            this.checkBoxSetTransCreateUpdtaeDateTime.Text = "Set create and last update datetime in to transactions.";
            this.checkBoxSetTransCreateUpdtaeDateTime.UseVisualStyleBackColor = true;
            // 
            // checkBoxClearLog
            // 
            this.checkBoxClearLog.AutoSize = true;
            this.checkBoxClearLog.Location = new System.Drawing.Point(14, 115);
            this.checkBoxClearLog.Name = "checkBoxClearLog";
            this.checkBoxClearLog.Size = new System.Drawing.Size(143, 17);
            this.checkBoxClearLog.TabIndex = 12;
            this.checkBoxClearLog.Text = "Clear existing system log.";
            this.checkBoxClearLog.UseVisualStyleBackColor = true;
            // 
            // checkBoxClearDateTiemInTrans
            // 
            this.checkBoxClearDateTiemInTrans.AutoSize = true;
            this.checkBoxClearDateTiemInTrans.Location = new System.Drawing.Point(13, 175);
            this.checkBoxClearDateTiemInTrans.Name = "checkBoxClearDateTiemInTrans";
            this.checkBoxClearDateTiemInTrans.Size = new System.Drawing.Size(314, 17);
            this.checkBoxClearDateTiemInTrans.TabIndex = 13;
            this.checkBoxClearDateTiemInTrans.Text = "Clear create and last update datetime in existing transactions.";
            this.checkBoxClearDateTiemInTrans.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(11, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(192, 21);
            this.label7.TabIndex = 35;
            this.label7.Text = "Initial data language";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ComboBoxTypeOfOrganization
            // 
            this.ComboBoxTypeOfOrganization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboBoxTypeOfOrganization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxTypeOfOrganization.Enabled = false;
            this.ComboBoxTypeOfOrganization.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxTypeOfOrganization.FormattingEnabled = true;
            this.ComboBoxTypeOfOrganization.Location = new System.Drawing.Point(209, 6);
            this.ComboBoxTypeOfOrganization.Name = "ComboBoxTypeOfOrganization";
            this.ComboBoxTypeOfOrganization.Size = new System.Drawing.Size(355, 23);
            this.ComboBoxTypeOfOrganization.TabIndex = 32;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(11, 8);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(192, 21);
            this.label8.TabIndex = 34;
            this.label8.Text = "Type of organization";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxRegisterCurrency
            // 
            this.comboBoxRegisterCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRegisterCurrency.Enabled = false;
            this.comboBoxRegisterCurrency.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxRegisterCurrency.FormattingEnabled = true;
            this.comboBoxRegisterCurrency.Location = new System.Drawing.Point(209, 62);
            this.comboBoxRegisterCurrency.Name = "comboBoxRegisterCurrency";
            this.comboBoxRegisterCurrency.Size = new System.Drawing.Size(73, 23);
            this.comboBoxRegisterCurrency.TabIndex = 37;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(9, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(192, 21);
            this.label5.TabIndex = 36;
            this.label5.Text = "Register currency";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(395, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 21);
            this.label1.TabIndex = 38;
            this.label1.Text = "Second";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxRegisterCurrency2
            // 
            this.comboBoxRegisterCurrency2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRegisterCurrency2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRegisterCurrency2.Enabled = false;
            this.comboBoxRegisterCurrency2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxRegisterCurrency2.FormattingEnabled = true;
            this.comboBoxRegisterCurrency2.Location = new System.Drawing.Point(466, 63);
            this.comboBoxRegisterCurrency2.Name = "comboBoxRegisterCurrency2";
            this.comboBoxRegisterCurrency2.Size = new System.Drawing.Size(99, 23);
            this.comboBoxRegisterCurrency2.TabIndex = 39;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(2, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(578, 336);
            this.tabControl1.TabIndex = 40;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.ComboBoxTypeOfOrganization);
            this.tabPage1.Controls.Add(this.comboBoxRegisterCurrency);
            this.tabPage1.Controls.Add(this.checkBoxSaveLog);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.checkBoxSetTransCreateUpdtaeDateTime);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.checkBoxClearLog);
            this.tabPage1.Controls.Add(this.comboBoxRegisterCurrency2);
            this.tabPage1.Controls.Add(this.checkBoxClearDateTiemInTrans);
            this.tabPage1.Controls.Add(this.ComboBoxInitialDataLanguage);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(570, 310);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Main";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxEnableItemCodeContecstSearch);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.textBoxComboButtonListItemsCount);
            this.groupBox1.Location = new System.Drawing.Point(14, 203);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(526, 70);
            this.groupBox1.TabIndex = 115;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ComboButton lists";
            // 
            // checkBoxEnableItemCodeContecstSearch
            // 
            this.checkBoxEnableItemCodeContecstSearch.Location = new System.Drawing.Point(9, 42);
            this.checkBoxEnableItemCodeContecstSearch.Name = "checkBoxEnableItemCodeContecstSearch";
            this.checkBoxEnableItemCodeContecstSearch.Size = new System.Drawing.Size(511, 24);
            this.checkBoxEnableItemCodeContecstSearch.TabIndex = 115;
            this.checkBoxEnableItemCodeContecstSearch.Text = "Enable item code contecst search";
            this.checkBoxEnableItemCodeContecstSearch.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(6, 14);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(409, 23);
            this.label13.TabIndex = 114;
            this.label13.Text = "Combo items count";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxComboButtonListItemsCount
            // 
            this.textBoxComboButtonListItemsCount.Location = new System.Drawing.Point(421, 17);
            this.textBoxComboButtonListItemsCount.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.textBoxComboButtonListItemsCount.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.textBoxComboButtonListItemsCount.Name = "textBoxComboButtonListItemsCount";
            this.textBoxComboButtonListItemsCount.Size = new System.Drawing.Size(99, 20);
            this.textBoxComboButtonListItemsCount.TabIndex = 113;
            this.textBoxComboButtonListItemsCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataTreeGridView1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(570, 310);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Other options";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTreeGridView1.Location = new System.Drawing.Point(3, 3);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(564, 304);
            this.dataTreeGridView1.TabIndex = 0;
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            // 
            // FormParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 382);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(608, 420);
            this.Name = "FormParameters";
            this.Text = "System parameters";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormParameters_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormParameters_FormClosed);
            this.Load += new System.EventHandler(this.FormParameters_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormParameters_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxComboButtonListItemsCount)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.CheckBox checkBoxSaveLog;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBoxSetTransCreateUpdtaeDateTime;
        private System.Windows.Forms.CheckBox checkBoxClearLog;
        private System.Windows.Forms.CheckBox checkBoxClearDateTiemInTrans;
        private System.Windows.Forms.ComboBox ComboBoxInitialDataLanguage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox ComboBoxTypeOfOrganization;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxRegisterCurrency;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxRegisterCurrency2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.NumericUpDown textBoxComboButtonListItemsCount;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxEnableItemCodeContecstSearch;
    }
}
