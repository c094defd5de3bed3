namespace VELVETRO
{
    partial class OUCDPCCPrompt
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
            this.labelPrompt = new System.Windows.Forms.Label();
            this.oucdpcc1 = new VELVETRO.OUCDPCC();
            this.SuspendLayout();
            this.labelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPrompt.Location = new System.Drawing.Point(5, 1);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(293, 17);
            this.labelPrompt.TabIndex = 5;
            this.oucdpcc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucdpcc1.BackColor = System.Drawing.Color.Transparent;
            this.oucdpcc1.Location = new System.Drawing.Point(2, 20);
            this.oucdpcc1.Name = "oucdpcc1";
            this.oucdpcc1.Size = new System.Drawing.Size(296, 34);
            this.oucdpcc1.TabIndex = 6;
            this.oucdpcc1.WizardDTID = 0;
            this.oucdpcc1.WizardObjectID = 0;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.oucdpcc1);
            this.Controls.Add(this.labelPrompt);
            this.Name = "OUCDPCCPrompt";
            this.Size = new System.Drawing.Size(302, 55);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OUCDPCCPrompt_Paint);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label labelPrompt;
        public OUCDPCC oucdpcc1;
    }
}
