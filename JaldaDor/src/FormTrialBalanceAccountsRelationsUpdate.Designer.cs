namespace JaldaDor
{
    partial class FormTrialBalanceAccountsRelationsUpdate
    {
        /// <summary>
        /// Required designer variable for JaldaDor
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used for JaldaDor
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
        /// Required method for Designer support for JaldaDor- do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTrialBalanceAccountsRelationsUpdate));
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.LabelAccountName = new System.Windows.Forms.Label();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonCredit = new System.Windows.Forms.RadioButton();
            this.radioButtonDebit = new System.Windows.Forms.RadioButton();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.LabelCorrAccountName = new System.Windows.Forms.Label();
            this.oucComboButton2 = new VELVETRO.OUCComboButton();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(12, 12);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(183, 24);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Main account";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // LabelAccountName
            // 
            this.LabelAccountName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelAccountName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelAccountName.Location = new System.Drawing.Point(343, 12);
            this.LabelAccountName.Name = "LabelAccountName";
            this.LabelAccountName.Size = new System.Drawing.Size(269, 23);
            this.LabelAccountName.TabIndex = 39;
            this.LabelAccountName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(201, 12);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(136, 23);
            this.oucComboButton1.TabIndex = 0;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonCredit);
            this.groupBox1.Controls.Add(this.radioButtonDebit);
            this.groupBox1.Location = new System.Drawing.Point(201, 46);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(212, 44);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // radioButtonCredit
            // 
            this.radioButtonCredit.AutoSize = true;
            this.radioButtonCredit.Location = new System.Drawing.Point(111, 17);
            this.radioButtonCredit.Name = "radioButtonCredit";
            this.radioButtonCredit.Size = new System.Drawing.Size(52, 17);
            this.radioButtonCredit.TabIndex = 1;
            this.radioButtonCredit.Text = "Credit";
            this.radioButtonCredit.UseVisualStyleBackColor = true;
            // 
            // radioButtonDebit
            // 
            this.radioButtonDebit.AutoSize = true;
            this.radioButtonDebit.Checked = true;
            this.radioButtonDebit.Location = new System.Drawing.Point(17, 17);
            this.radioButtonDebit.Name = "radioButtonDebit";
            this.radioButtonDebit.Size = new System.Drawing.Size(50, 17);
            this.radioButtonDebit.TabIndex = 0;
            this.radioButtonDebit.TabStop = true;
            this.radioButtonDebit.Text = "Debit";
            this.radioButtonDebit.UseVisualStyleBackColor = true;
            // 
            // linkLabel2
            // 
            this.linkLabel2.Location = new System.Drawing.Point(12, 100);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(183, 24);
            this.linkLabel2.TabIndex = 6;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Corresponding account";
            this.linkLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // LabelCorrAccountName
            // 
            this.LabelCorrAccountName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelCorrAccountName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelCorrAccountName.Location = new System.Drawing.Point(343, 101);
            this.LabelCorrAccountName.Name = "LabelCorrAccountName";
            this.LabelCorrAccountName.Size = new System.Drawing.Size(269, 23);
            this.LabelCorrAccountName.TabIndex = 43;
            this.LabelCorrAccountName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oucComboButton2
            // 
            this.oucComboButton2.BackColor = System.Drawing.Color.White;
            this.oucComboButton2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton2.Location = new System.Drawing.Point(201, 101);
            this.oucComboButton2.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton2.Multiline = false;
            this.oucComboButton2.Name = "oucComboButton2";
            this.oucComboButton2.Size = new System.Drawing.Size(136, 23);
            this.oucComboButton2.TabIndex = 2;
            this.oucComboButton2.Tag = "";
            this.oucComboButton2.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton2_OUCComboButtonChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.CausesValidation = false;
            this.buttonClose.Location = new System.Drawing.Point(529, 137);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(440, 137);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormTrialBalanceAccountsRelationsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 166);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.LabelCorrAccountName);
            this.Controls.Add(this.oucComboButton2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.LabelAccountName);
            this.Controls.Add(this.oucComboButton1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(630, 204);
            this.Name = "FormTrialBalanceAccountsRelationsUpdate";
            this.Text = "Closable accounts update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTrialBalanceAccountsRelationsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTrialBalanceAccountsRelationsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormTrialBalanceAccountsRelationsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTrialBalanceAccountsRelationsUpdate_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label LabelAccountName;
        private VELVETRO.OUCComboButton oucComboButton1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonCredit;
        private System.Windows.Forms.RadioButton radioButtonDebit;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label LabelCorrAccountName;
        private VELVETRO.OUCComboButton oucComboButton2;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
