namespace JaldaDor
{
    partial class FormTrialBalanceNegativeBalances
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelQuestion;
        private System.Windows.Forms.DataGridView dataGridViewNegativeBalances;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonClose;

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
            this.labelQuestion = new System.Windows.Forms.Label();
            this.dataGridViewNegativeBalances = new System.Windows.Forms.DataGridView();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNegativeBalances)).BeginInit();
            this.SuspendLayout();
            // 
            // labelQuestion
            // 
            this.labelQuestion.Location = new System.Drawing.Point(12, 9);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(476, 23);
            this.labelQuestion.Text = "These accounts have a negative balance. Continue the calculation?";
            // 
            // dataGridViewNegativeBalances
            // 
            this.dataGridViewNegativeBalances.AllowUserToAddRows = false;
            this.dataGridViewNegativeBalances.AllowUserToDeleteRows = false;
            this.dataGridViewNegativeBalances.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewNegativeBalances.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewNegativeBalances.Location = new System.Drawing.Point(12, 35);
            this.dataGridViewNegativeBalances.Name = "dataGridViewNegativeBalances";
            this.dataGridViewNegativeBalances.ReadOnly = true;
            this.dataGridViewNegativeBalances.Size = new System.Drawing.Size(476, 240);
            this.dataGridViewNegativeBalances.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(316, 285);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Continue";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(405, 285);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // FormTrialBalanceNegativeBalances
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(500, 324);
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.dataGridViewNegativeBalances);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.Name = "FormTrialBalanceNegativeBalances";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Negative balances";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTrialBalanceNegativeBalances_FormClosing);
            this.Load += new System.EventHandler(this.FormTrialBalanceNegativeBalances_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNegativeBalances)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
