namespace JaldaDor
{
    partial class FormTrialBalanceCategoriesUpdate
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox comboBoxAccountsID1;
        private System.Windows.Forms.Label labelAccountsID1;
        private System.Windows.Forms.ComboBox comboBoxAccountsID2;
        private System.Windows.Forms.Label labelAccountsID2;
        private System.Windows.Forms.TextBox textBoxNote;
        private System.Windows.Forms.Label labelNote;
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
            this.comboBoxAccountsID1 = new System.Windows.Forms.ComboBox();
            this.labelAccountsID1 = new System.Windows.Forms.Label();
            this.comboBoxAccountsID2 = new System.Windows.Forms.ComboBox();
            this.labelAccountsID2 = new System.Windows.Forms.Label();
            this.textBoxNote = new System.Windows.Forms.TextBox();
            this.labelNote = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelAccountsID1
            // 
            this.labelAccountsID1.Location = new System.Drawing.Point(10, 13);
            this.labelAccountsID1.Name = "labelAccountsID1";
            this.labelAccountsID1.Size = new System.Drawing.Size(126, 23);
            this.labelAccountsID1.Text = "Account 1";
            this.labelAccountsID1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxAccountsID1
            // 
            this.comboBoxAccountsID1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAccountsID1.Location = new System.Drawing.Point(144, 13);
            this.comboBoxAccountsID1.Name = "comboBoxAccountsID1";
            this.comboBoxAccountsID1.Size = new System.Drawing.Size(322, 20);
            this.comboBoxAccountsID1.TabIndex = 0;
            this.comboBoxAccountsID1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelAccountsID2
            // 
            this.labelAccountsID2.Location = new System.Drawing.Point(10, 45);
            this.labelAccountsID2.Name = "labelAccountsID2";
            this.labelAccountsID2.Size = new System.Drawing.Size(126, 23);
            this.labelAccountsID2.Text = "Account 2";
            this.labelAccountsID2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxAccountsID2
            // 
            this.comboBoxAccountsID2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAccountsID2.Location = new System.Drawing.Point(144, 45);
            this.comboBoxAccountsID2.Name = "comboBoxAccountsID2";
            this.comboBoxAccountsID2.Size = new System.Drawing.Size(322, 20);
            this.comboBoxAccountsID2.TabIndex = 1;
            this.comboBoxAccountsID2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelNote
            // 
            this.labelNote.Location = new System.Drawing.Point(10, 77);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(126, 23);
            this.labelNote.Text = "Note";
            this.labelNote.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNote
            // 
            this.textBoxNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNote.Location = new System.Drawing.Point(144, 77);
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.Size = new System.Drawing.Size(322, 60);
            this.textBoxNote.TabIndex = 2;
            this.textBoxNote.Multiline = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(295, 153);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(384, 153);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormTrialBalanceCategoriesUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 189);
            this.Controls.Add(this.comboBoxAccountsID1);
            this.Controls.Add(this.labelAccountsID1);
            this.Controls.Add(this.comboBoxAccountsID2);
            this.Controls.Add(this.labelAccountsID2);
            this.Controls.Add(this.textBoxNote);
            this.Controls.Add(this.labelNote);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(494, 228);
            this.Name = "FormTrialBalanceCategoriesUpdate";
            this.Text = "Trial balance category update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTrialBalanceCategoriesUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTrialBalanceCategoriesUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormTrialBalanceCategoriesUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTrialBalanceCategoriesUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
