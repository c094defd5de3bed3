namespace VELVETRO
{
    partial class OUCComboButtonPrompt
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label labelName;
        public System.Windows.Forms.Label labelPrompt;
        public OUCComboButton oucComboButton1;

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
            this.labelName = new System.Windows.Forms.Label();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.oucComboButton1 = new OUCComboButton();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.Location = new System.Drawing.Point(161, 21);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(136, 21);
            this.labelName.TabIndex = 5;
            // 
            // labelPrompt
            // 
            this.labelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPrompt.Location = new System.Drawing.Point(4, 1);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(293, 20);
            this.labelPrompt.TabIndex = 3;
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.Location = new System.Drawing.Point(2, 22);
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(150, 21);
            this.oucComboButton1.TabIndex = 6;
            this.oucComboButton1.Tag = "";
            // 
            // OUCComboButtonPrompt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.oucComboButton1);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelPrompt);
            this.Name = "OUCComboButtonPrompt";
            this.Size = new System.Drawing.Size(302, 46);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OUCComboButtonPrompt_Paint);
            this.ResumeLayout(false);
        }
    }
}
