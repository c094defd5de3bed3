namespace JaldaDor
    {
    partial class FormCashflowCategoriesUpdate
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCashflowCategoriesUpdate));
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelParent = new System.Windows.Forms.Label();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.label2 = new System.Windows.Forms.Label();
            this.oucComboButtonName = new VELVETRO.OUCComboButton();
            this.oucComboButtonAlternativeName = new VELVETRO.OUCComboButton();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 23);
            this.label3.TabIndex = 33;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCode
            // 
            this.textBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCode.Location = new System.Drawing.Point(159, 84);
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(332, 20);
            this.textBoxCode.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 31;
            this.label1.Text = "Abridgment";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.CausesValidation = false;
            this.buttonClose.Location = new System.Drawing.Point(407, 161);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(317, 161);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(9, 9);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(144, 23);
            this.labelParent.TabIndex = 35;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(159, 9);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(332, 23);
            this.oucComboButton1.TabIndex = 0;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            this.oucComboButton1.Load += new System.EventHandler(this.oucComboButton1_Load);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 40);
            this.label2.TabIndex = 37;
            this.label2.Text = "Alternative comment";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonName
            // 
            this.oucComboButtonName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonName.BackColor = System.Drawing.Color.White;
            this.oucComboButtonName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonName.Location = new System.Drawing.Point(159, 38);
            this.oucComboButtonName.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonName.Multiline = true;
            this.oucComboButtonName.Name = "oucComboButtonName";
            this.oucComboButtonName.Size = new System.Drawing.Size(332, 43);
            this.oucComboButtonName.TabIndex = 1;
            this.oucComboButtonName.Tag = "";
            this.oucComboButtonName.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonName_OUCComboButtonChanged);
            // 
            // oucComboButtonAlternativeName
            // 
            this.oucComboButtonAlternativeName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonAlternativeName.BackColor = System.Drawing.Color.White;
            this.oucComboButtonAlternativeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonAlternativeName.Location = new System.Drawing.Point(160, 113);
            this.oucComboButtonAlternativeName.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonAlternativeName.Multiline = true;
            this.oucComboButtonAlternativeName.Name = "oucComboButtonAlternativeName";
            this.oucComboButtonAlternativeName.Size = new System.Drawing.Size(332, 43);
            this.oucComboButtonAlternativeName.TabIndex = 3;
            this.oucComboButtonAlternativeName.Tag = "";
            this.oucComboButtonAlternativeName.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonAlternativeName_OUCComboButtonChanged);
            // 
            // FormCashflowCategoriesUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 198);
            this.Controls.Add(this.oucComboButtonAlternativeName);
            this.Controls.Add(this.oucComboButtonName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.oucComboButton1);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(517, 236);
            this.Name = "FormCashflowCategoriesUpdate";
            this.Text = "Cashflow category update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCashflowCategoriesUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCashflowCategoriesUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCashflowCategoriesUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCashflowCategoriesUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private VELVETRO.OUCComboButton oucComboButton1;
        private System.Windows.Forms.Label labelParent;
        private System.Windows.Forms.Label label2;
        private VELVETRO.OUCComboButton oucComboButtonName;
        private VELVETRO.OUCComboButton oucComboButtonAlternativeName;
        }
    }
