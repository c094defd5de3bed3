namespace VELVETRO
{
    partial class OUCNumericTextBoxPrompt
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPrompt = new System.Windows.Forms.Label();
            this.oucNumericTextBox1 = new VELVETRO.OUCNumericTextBox();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPrompt.Location = new System.Drawing.Point(5, 1);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(293, 17);
            this.labelPrompt.TabIndex = 4;
            // 
            // oucNumericTextBox1
            // 
            this.oucNumericTextBox1.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBox1.Location = new System.Drawing.Point(2, 21);
            this.oucNumericTextBox1.Name = "oucNumericTextBox1";
            this.oucNumericTextBox1.NumericTextBoxChanged = null;
            this.oucNumericTextBox1.Size = new System.Drawing.Size(150, 23);
            this.oucNumericTextBox1.TabIndex = 5;
            // 
            // OUCNumericTextBoxPrompt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.oucNumericTextBox1);
            this.Controls.Add(this.labelPrompt);
            this.Name = "OUCNumericTextBoxPrompt";
            this.Size = new System.Drawing.Size(302, 46);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OUCNumericTextBoxPrompt_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label labelPrompt;
        public OUCNumericTextBox oucNumericTextBox1;

    }
}
