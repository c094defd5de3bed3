namespace JaldaDor
{
    partial class FormDifferentChartOfAccountsUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDifferentChartOfAccountsUpdate));
            this.labelParent = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxAccount = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.checkBoxNonbalance = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStriputtonAddNewEmployeePositionTitle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateEmployeePositionTitle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteEmployeePositionTitle = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewRelatedAccounts = new VELVETRO.DataTreeGridView();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.label5 = new System.Windows.Forms.Label();
            this.oucComboButtonType = new VELVETRO.OUCComboButton();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(8, 37);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(122, 23);
            this.labelParent.TabIndex = 55;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 171);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(122, 23);
            this.label3.TabIndex = 54;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(134, 89);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(364, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 89);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 23);
            this.label1.TabIndex = 53;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(416, 329);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(323, 329);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 27);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxAccount
            // 
            this.textBoxAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAccount.Location = new System.Drawing.Point(134, 63);
            this.textBoxAccount.Name = "textBoxAccount";
            this.textBoxAccount.Size = new System.Drawing.Size(364, 20);
            this.textBoxAccount.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 23);
            this.label2.TabIndex = 57;
            this.label2.Text = "Account";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 114);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(122, 23);
            this.label4.TabIndex = 59;
            this.label4.Text = "Type";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxType
            // 
            this.comboBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point(134, 115);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(362, 24);
            this.comboBoxType.TabIndex = 2;
            // 
            // checkBoxNonbalance
            // 
            this.checkBoxNonbalance.Location = new System.Drawing.Point(134, 145);
            this.checkBoxNonbalance.Name = "checkBoxNonbalance";
            this.checkBoxNonbalance.Size = new System.Drawing.Size(362, 23);
            this.checkBoxNonbalance.TabIndex = 3;
            this.checkBoxNonbalance.Text = "Nonbalance";
            this.checkBoxNonbalance.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Controls.Add(this.dataTreeGridViewRelatedAccounts);
            this.groupBox1.Location = new System.Drawing.Point(3, 201);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(495, 129);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Related accounts";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStriputtonAddNewEmployeePositionTitle,
            this.toolStripButtonUpdateEmployeePositionTitle,
            this.toolStripButtonDeleteEmployeePositionTitle});
            this.toolStrip1.Location = new System.Drawing.Point(5, 19);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(72, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "Action";
            // 
            // toolStriputtonAddNewEmployeePositionTitle
            // 
            this.toolStriputtonAddNewEmployeePositionTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStriputtonAddNewEmployeePositionTitle.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStriputtonAddNewEmployeePositionTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStriputtonAddNewEmployeePositionTitle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStriputtonAddNewEmployeePositionTitle.Name = "toolStriputtonAddNewEmployeePositionTitle";
            this.toolStriputtonAddNewEmployeePositionTitle.Size = new System.Drawing.Size(23, 22);
            this.toolStriputtonAddNewEmployeePositionTitle.Text = "Add record";
            this.toolStriputtonAddNewEmployeePositionTitle.Click += new System.EventHandler(this.toolStriputtonAddNewEmployeePositionTitle_Click);
            // 
            // toolStripButtonUpdateEmployeePositionTitle
            // 
            this.toolStripButtonUpdateEmployeePositionTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateEmployeePositionTitle.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateEmployeePositionTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateEmployeePositionTitle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateEmployeePositionTitle.Name = "toolStripButtonUpdateEmployeePositionTitle";
            this.toolStripButtonUpdateEmployeePositionTitle.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateEmployeePositionTitle.Text = "Update";
            this.toolStripButtonUpdateEmployeePositionTitle.Click += new System.EventHandler(this.toolStripButtonUpdateEmployeePositionTitle_Click);
            // 
            // toolStripButtonDeleteEmployeePositionTitle
            // 
            this.toolStripButtonDeleteEmployeePositionTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteEmployeePositionTitle.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteEmployeePositionTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteEmployeePositionTitle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteEmployeePositionTitle.Name = "toolStripButtonDeleteEmployeePositionTitle";
            this.toolStripButtonDeleteEmployeePositionTitle.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteEmployeePositionTitle.Text = "Delete record";
            this.toolStripButtonDeleteEmployeePositionTitle.Click += new System.EventHandler(this.toolStripButtonDeleteEmployeePositionTitle_Click);
            // 
            // dataTreeGridViewRelatedAccounts
            // 
            this.dataTreeGridViewRelatedAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewRelatedAccounts.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewRelatedAccounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewRelatedAccounts.CurrentColumnIndex = -1;
            this.dataTreeGridViewRelatedAccounts.CurrentRowIndex = -1;
            this.dataTreeGridViewRelatedAccounts.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewRelatedAccounts.Location = new System.Drawing.Point(5, 45);
            this.dataTreeGridViewRelatedAccounts.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewRelatedAccounts.Name = "dataTreeGridViewRelatedAccounts";
            this.dataTreeGridViewRelatedAccounts.OUCSetChartXML = null;
            this.dataTreeGridViewRelatedAccounts.Size = new System.Drawing.Size(487, 80);
            this.dataTreeGridViewRelatedAccounts.TabIndex = 1;
            this.dataTreeGridViewRelatedAccounts.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewRelatedAccounts_ComboButtonButtonClick);
            this.dataTreeGridViewRelatedAccounts.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewRelatedAccounts_ComboButtonListNeeded);
            this.dataTreeGridViewRelatedAccounts.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewRelatedAccounts_AfterInsert);
            this.dataTreeGridViewRelatedAccounts.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridViewRelatedAccounts_CellFormatting);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(134, 172);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(364, 23);
            this.oucComboButtonComment.TabIndex = 4;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(134, 37);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(364, 23);
            this.oucComboButton1.TabIndex = 8;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(1, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(280, 23);
            this.label5.TabIndex = 63;
            this.label5.Text = "Different chart of account type";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonType
            // 
            this.oucComboButtonType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonType.BackColor = System.Drawing.Color.White;
            this.oucComboButtonType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonType.Enabled = false;
            this.oucComboButtonType.Location = new System.Drawing.Point(284, 9);
            this.oucComboButtonType.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonType.Multiline = false;
            this.oucComboButtonType.Name = "oucComboButtonType";
            this.oucComboButtonType.Size = new System.Drawing.Size(215, 23);
            this.oucComboButtonType.TabIndex = 62;
            this.oucComboButtonType.Tag = "";
            // 
            // FormDifferentChartOfAccountsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 362);
            this.Controls.Add(this.oucComboButtonType);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBoxNonbalance);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.textBoxAccount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.oucComboButton1);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(517, 401);
            this.Name = "FormDifferentChartOfAccountsUpdate";
            this.Text = "Different chart of account update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDifferentChartOfAccountsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDifferentChartOfAccountsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormDifferentChartOfAccountsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDifferentChartOfAccountsUpdate_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VELVETRO.OUCComboButton oucComboButton1; private System.Windows.Forms.Label labelParent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.TextBox textBoxAccount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.CheckBox checkBoxNonbalance;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStriputtonAddNewEmployeePositionTitle;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateEmployeePositionTitle;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteEmployeePositionTitle;
        private VELVETRO.DataTreeGridView dataTreeGridViewRelatedAccounts;
        private System.Windows.Forms.Label label5;
        private VELVETRO.OUCComboButton oucComboButtonType;
    }
}
