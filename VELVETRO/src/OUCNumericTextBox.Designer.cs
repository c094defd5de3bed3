namespace VELVETRO
{
    partial class OUCNumericTextBox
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
            this.components = new System.ComponentModel.Container();
            this.numericTextBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // numericTextBox1
            // 
            this.numericTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numericTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.numericTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.numericTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericTextBox1.Location = new System.Drawing.Point(2, 2);
            this.numericTextBox1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.numericTextBox1.MinimumSize = new System.Drawing.Size(0, 20);
            this.numericTextBox1.Multiline = true;
            this.numericTextBox1.Name = "numericTextBox1";
            this.numericTextBox1.Size = new System.Drawing.Size(152, 20);
            this.numericTextBox1.TabIndex = 0;
            this.numericTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericTextBox1.TextChanged += new System.EventHandler(this.numericTextBox1_TextChanged);
            this.numericTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericTextBox1_KeyDown);
            this.numericTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericTextBox1_KeyPress);
            this.numericTextBox1.Leave += new System.EventHandler(this.numericTextBox1_Leave);
            this.numericTextBox1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.numericTextBox1_PreviewKeyDown);

            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Image = global::VELVETRO.Properties.Resources.Calculator;
            this.button1.Location = new System.Drawing.Point(158, 1);
            this.button1.Margin = new System.Windows.Forms.Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(20, 19);
            this.button1.TabIndex = 1;
            this.button1.TabStop = false;
            this.button1.Tag = "Show calculator - Down arrow";
            this.toolTip1.SetToolTip(this.button1, "Show calculator - Down arrow");
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.Leave += new System.EventHandler(this.button1_Leave);
           
            // 
            // OUCNumericTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.numericTextBox1);
            this.Controls.Add(this.button1);
            this.Name = "OUCNumericTextBox";
            this.Size = new System.Drawing.Size(180, 24);
            this.Leave += new System.EventHandler(this.OUCNumericTextBox_Leave_1);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.TextBox numericTextBox1;
        private System.Windows.Forms.ToolTip toolTip1;

    }
}
