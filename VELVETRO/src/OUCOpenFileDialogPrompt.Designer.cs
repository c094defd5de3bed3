using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    partial class OUCOpenFileDialogPrompt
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
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.oucTextBoxButton1 = new VELVETRO.OUCTextBoxButton();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPrompt.Location = new System.Drawing.Point(4, 1);
            this. labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(293, 19);
            this.labelPrompt.TabIndex = 4;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // oucTextBoxButton1
            // 
            this.oucTextBoxButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.oucTextBoxButton1.BackColor = System.Drawing.Color.White;
            this.oucTextBoxButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucTextBoxButton1.Location = new System.Drawing.Point(2, 22);
            this.oucTextBoxButton1.Name = "oucTextBoxButton1";
            this.oucTextBoxButton1.Size = new System.Drawing.Size(296, 22);
            this.oucTextBoxButton1.TabIndex = 6;
            this.oucTextBoxButton1.OUCTextBoxChanged += new VELVETRO.OUCTextBoxEventHandler(this.oucTextBoxButton1_OUCTextBoxChanged);
            // 
            // OUCOpenFileDialogPrompt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.oucTextBoxButton1);
            this.Controls.Add(this.labelPrompt);
            this.Name = "OUCOpenFileDialogPrompt";
            this.Size = new System.Drawing.Size(302, 46);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OUCOpenFileDialogPrompt_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label labelPrompt;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        public VELVETRO.OUCTextBoxButton oucTextBoxButton1;
    }
}
