namespace VELVETRO
{
    partial class OUCComboBoxPrompt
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
            this.oucComboBox1 = new VELVETRO.OUCComboBox();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrompt.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPrompt.Location = new System.Drawing.Point(4, 1);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(293, 20);
            this.labelPrompt.TabIndex = 4;
            // 
            // oucComboBox1
            // 
            this.oucComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboBox1.BackColor = System.Drawing.Color.White;
            this.oucComboBox1.Location = new System.Drawing.Point(1, 21);
            this.oucComboBox1.Name = "oucComboBox1";
            this.oucComboBox1.Size = new System.Drawing.Size(300, 22);
            this.oucComboBox1.TabIndex = 0;
            this.oucComboBox1.OUCComboBoxChanged += new VELVETRO.OUCComboBoxEventHandler(this.oucComboBox1_OUCComboBoxChanged);
            // 
            // OUCComboBoxPrompt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.oucComboBox1);
            this.Controls.Add(this.labelPrompt);
            this.Name = "OUCComboBoxPrompt";
            this.Size = new System.Drawing.Size(302, 46);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OUCComboBoxPrompt_Paint);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label labelPrompt;
        public OUCComboBox oucComboBox1;
    }
}
