namespace JaldaDor
{
    partial class FormCostUnitUpdate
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCostUnitUpdate));
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.labelParent = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCostUnit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(185, 12);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(305, 23);
            this.oucComboButton1.TabIndex = 5;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(8, 12);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(171, 23);
            this.labelParent.TabIndex = 55;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(171, 23);
            this.label3.TabIndex = 54;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCostUnit
            // 
            this.textBoxCostUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCostUnit.Location = new System.Drawing.Point(185, 62);
            this.textBoxCostUnit.Name = "textBoxCostUnit";
            this.textBoxCostUnit.Size = new System.Drawing.Size(305, 20);
            this.textBoxCostUnit.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(171, 23);
            this.label1.TabIndex = 53;
            this.label1.Text = "Cost unit";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(408, 158);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(319, 158);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(185, 89);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(305, 61);
            this.oucComboButtonComment.TabIndex = 2;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // textBoxCode
            // 
            this.textBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCode.Location = new System.Drawing.Point(186, 38);
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(305, 20);
            this.textBoxCode.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(171, 23);
            this.label2.TabIndex = 57;
            this.label2.Text = "Code";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FormCostUnitUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 191);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.oucComboButton1);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCostUnit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(517, 229);
            this.Name = "FormCostUnitUpdate";
            this.Text = "Cost unit update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCostUnitUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCostUnitUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCostUnitUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCostUnitUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VELVETRO.OUCComboButton oucComboButton1;
        private System.Windows.Forms.Label labelParent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCostUnit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label label2;
    }
}
