namespace JaldaDor
{
    partial class FormProfitAndLossCategoryUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProfitAndLossCategoryUpdate));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.LabelBankAccountName = new System.Windows.Forms.Label();
            this.oucComboButtonAccount = new VELVETRO.OUCComboButton();
            this.textBoxCategory = new System.Windows.Forms.TextBox();
            this.radioButtonAccount = new System.Windows.Forms.RadioButton();
            this.radioButtonCategory = new System.Windows.Forms.RadioButton();
            this.textBoxParent = new System.Windows.Forms.TextBox();
            this.labelParent = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(443, 140);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 60;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(353, 140);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 59;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.LabelBankAccountName);
            this.groupBox1.Controls.Add(this.oucComboButtonAccount);
            this.groupBox1.Controls.Add(this.textBoxCategory);
            this.groupBox1.Controls.Add(this.radioButtonAccount);
            this.groupBox1.Controls.Add(this.radioButtonCategory);
            this.groupBox1.Location = new System.Drawing.Point(14, 35);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(512, 99);
            this.groupBox1.TabIndex = 58;
            this.groupBox1.TabStop = false;
            // 
            // LabelBankAccountName
            // 
            this.LabelBankAccountName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelBankAccountName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelBankAccountName.Location = new System.Drawing.Point(366, 56);
            this.LabelBankAccountName.Name = "LabelBankAccountName";
            this.LabelBankAccountName.Size = new System.Drawing.Size(140, 23);
            this.LabelBankAccountName.TabIndex = 43;
            this.LabelBankAccountName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oucComboButtonAccount
            // 
            this.oucComboButtonAccount.BackColor = System.Drawing.Color.White;
            this.oucComboButtonAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonAccount.Location = new System.Drawing.Point(224, 56);
            this.oucComboButtonAccount.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonAccount.Multiline = false;
            this.oucComboButtonAccount.Name = "oucComboButtonAccount";
            this.oucComboButtonAccount.Size = new System.Drawing.Size(136, 23);
            this.oucComboButtonAccount.TabIndex = 3;
            this.oucComboButtonAccount.Tag = "";
            this.oucComboButtonAccount.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonAccount_OUCComboButtonChanged);
            // 
            // textBoxCategory
            // 
            this.textBoxCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCategory.Location = new System.Drawing.Point(224, 20);
            this.textBoxCategory.MaxLength = 255;
            this.textBoxCategory.Name = "textBoxCategory";
            this.textBoxCategory.Size = new System.Drawing.Size(282, 20);
            this.textBoxCategory.TabIndex = 1;
            // 
            // radioButtonAccount
            // 
            this.radioButtonAccount.AutoSize = true;
            this.radioButtonAccount.Location = new System.Drawing.Point(7, 62);
            this.radioButtonAccount.Name = "radioButtonAccount";
            this.radioButtonAccount.Size = new System.Drawing.Size(65, 17);
            this.radioButtonAccount.TabIndex = 2;
            this.radioButtonAccount.Text = "Account";
            this.radioButtonAccount.UseVisualStyleBackColor = true;
            // 
            // radioButtonCategory
            // 
            this.radioButtonCategory.AutoSize = true;
            this.radioButtonCategory.Checked = true;
            this.radioButtonCategory.Location = new System.Drawing.Point(7, 20);
            this.radioButtonCategory.Name = "radioButtonCategory";
            this.radioButtonCategory.Size = new System.Drawing.Size(135, 17);
            this.radioButtonCategory.TabIndex = 0;
            this.radioButtonCategory.TabStop = true;
            this.radioButtonCategory.Text = "Profit and loss category";
            this.radioButtonCategory.UseVisualStyleBackColor = true;
            this.radioButtonCategory.CheckedChanged += new System.EventHandler(this.radioButtonCategory_CheckedChanged);
            // 
            // textBoxParent
            // 
            this.textBoxParent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxParent.Location = new System.Drawing.Point(179, 6);
            this.textBoxParent.Multiline = true;
            this.textBoxParent.Name = "textBoxParent";
            this.textBoxParent.ReadOnly = true;
            this.textBoxParent.Size = new System.Drawing.Size(347, 23);
            this.textBoxParent.TabIndex = 62;
            this.textBoxParent.TabStop = false;
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(2, 6);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(171, 23);
            this.labelParent.TabIndex = 61;
            this.labelParent.Text = "Parent category";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FormProfitAndLossCategoryUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 170);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBoxParent);
            this.Controls.Add(this.labelParent);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(555, 208);
            this.Name = "FormProfitAndLossCategoryUpdate";
            this.Text = "Profit and loss category update";
            this.Activated += new System.EventHandler(this.FormProfitAndLossCategoryUpdate_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormProfitAndLossCategoryUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormProfitAndLossCategoryUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormProfitAndLossCategoryUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormProfitAndLossCategoryUpdate_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label LabelBankAccountName;
        private VELVETRO.OUCComboButton oucComboButtonAccount;
        private System.Windows.Forms.TextBox textBoxCategory;
        private System.Windows.Forms.RadioButton radioButtonAccount;
        private System.Windows.Forms.RadioButton radioButtonCategory;
        private System.Windows.Forms.TextBox textBoxParent;
        private System.Windows.Forms.Label labelParent;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
