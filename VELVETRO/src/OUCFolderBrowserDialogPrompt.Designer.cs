namespace VELVETRO
{
    partial class OUCFolderBrowserDialogPrompt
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
            this.FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.oucTextBoxButton1 = new VELVETRO.OUCTextBoxButton();
            this.SuspendLayout();
            this.labelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPrompt.Location = new System.Drawing.Point(4, 1);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(293, 19);
            this.labelPrompt.TabIndex = 5;
            this.oucTextBoxButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucTextBoxButton1.BackColor = System.Drawing.Color.White;
            this.oucTextBoxButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucTextBoxButton1.Location = new System.Drawing.Point(2, 22);
            this.oucTextBoxButton1.Name = "oucTextBoxButton1";
            this.oucTextBoxButton1.Size = new System.Drawing.Size(296, 22);
            this.oucTextBoxButton1.TabIndex = 7;
            this.oucTextBoxButton1.OUCTextBoxChanged += new VELVETRO.OUCTextBoxEventHandler(this.oucTextBoxButton1_OUCTextBoxChanged);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.oucTextBoxButton1);
            this.Name = "OUCFolderBrowserDialogPrompt";
            this.Size = new System.Drawing.Size(302, 46);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OUCFolderBrowserDialogPrompt_Paint);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label labelPrompt;
        public OUCTextBoxButton oucTextBoxButton1;
        private System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog1;
    }
}
