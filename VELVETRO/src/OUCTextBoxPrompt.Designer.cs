namespace VELVETRO
{
    partial class OUCTextBoxPrompt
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelPrompt = new System.Windows.Forms.Label();
            this.oucTextBoxButton1 = new VELVETRO.OUCTextBoxButton();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPrompt.Location = new System.Drawing.Point(4, 1);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(293, 17);
            this.labelPrompt.TabIndex = 4;
            // 
            // oucTextBoxButton1
            // 
            this.oucTextBoxButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucTextBoxButton1.BackColor = System.Drawing.Color.White;
            this.oucTextBoxButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucTextBoxButton1.Location = new System.Drawing.Point(2, 22);
            this.oucTextBoxButton1.Name = "oucTextBoxButton1";
            this.oucTextBoxButton1.Size = new System.Drawing.Size(296, 22);
            this.oucTextBoxButton1.TabIndex = 5;
            // 
            // OUCTextBoxPrompt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.oucTextBoxButton1);
            this.Controls.Add(this.labelPrompt);
            this.Name = "OUCTextBoxPrompt";
            this.Size = new System.Drawing.Size(302, 46);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OUCTextBoxPrompt_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label labelPrompt;
        public OUCTextBoxButton oucTextBoxButton1;
    }
}
