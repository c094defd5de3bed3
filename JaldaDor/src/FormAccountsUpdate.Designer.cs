namespace JaldaDor
{
    partial class FormAccountsUpdate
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAccountsUpdate));
            this.labelParent = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxAccount = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.checkBoxClose = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableMinusStockBalance = new System.Windows.Forms.CheckBox();
            this.checkBoxNonbalance = new System.Windows.Forms.CheckBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxCategory = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxWriteOffMethod = new System.Windows.Forms.ComboBox();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.textBoxAccountBackColor = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(7, 11);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(144, 23);
            this.labelParent.TabIndex = 19;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(406, 315);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(297, 315);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(109, 27);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 269);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 23);
            this.label2.TabIndex = 24;
            this.label2.Text = "Comment";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAccount
            // 
            this.textBoxAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxAccount.Location = new System.Drawing.Point(157, 38);
            this.textBoxAccount.Name = "textBoxAccount";
            this.textBoxAccount.Size = new System.Drawing.Size(213, 20);
            this.textBoxAccount.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 23;
            this.label1.Text = "Account";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 23);
            this.label3.TabIndex = 25;
            this.label3.Text = "Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxName.Location = new System.Drawing.Point(157, 93);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(332, 20);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxName_KeyPress);
            this.textBoxName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxName_KeyUp);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(376, 38);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(32, 24);
            this.button1.TabIndex = 35;
            this.toolTip1.SetToolTip(this.button1, "Account back color");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxClose
            // 
            this.checkBoxClose.Location = new System.Drawing.Point(157, 244);
            this.checkBoxClose.Name = "checkBoxClose";
            this.checkBoxClose.Size = new System.Drawing.Size(332, 23);
            this.checkBoxClose.TabIndex = 6;
            this.checkBoxClose.Text = "Close";
            this.checkBoxClose.UseVisualStyleBackColor = true;
            // 
            // checkBoxEnableMinusStockBalance
            // 
            this.checkBoxEnableMinusStockBalance.Location = new System.Drawing.Point(157, 194);
            this.checkBoxEnableMinusStockBalance.Name = "checkBoxEnableMinusStockBalance";
            this.checkBoxEnableMinusStockBalance.Size = new System.Drawing.Size(332, 23);
            this.checkBoxEnableMinusStockBalance.TabIndex = 4;
            this.checkBoxEnableMinusStockBalance.Text = "Enable Minus Stock Balance";
            this.checkBoxEnableMinusStockBalance.UseVisualStyleBackColor = true;
            // 
            // checkBoxNonbalance
            // 
            this.checkBoxNonbalance.Location = new System.Drawing.Point(157, 171);
            this.checkBoxNonbalance.Name = "checkBoxNonbalance";
            this.checkBoxNonbalance.Size = new System.Drawing.Size(332, 23);
            this.checkBoxNonbalance.TabIndex = 3;
            this.checkBoxNonbalance.Text = "Nonbalance";
            this.checkBoxNonbalance.UseVisualStyleBackColor = true;
            // 
            // comboBoxType
            // 
            this.comboBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point(157, 139);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(332, 24);
            this.comboBoxType.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 138);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 23);
            this.label4.TabIndex = 31;
            this.label4.Text = "Type";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(7, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 23);
            this.label5.TabIndex = 32;
            this.label5.Text = "Category";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxCategory
            // 
            this.comboBoxCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxCategory.FormattingEnabled = true;
            this.comboBoxCategory.Location = new System.Drawing.Point(157, 64);
            this.comboBoxCategory.Name = "comboBoxCategory";
            this.comboBoxCategory.Size = new System.Drawing.Size(332, 24);
            this.comboBoxCategory.TabIndex = 1;
            this.comboBoxCategory.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCategory_SelectionChangeCommitted);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(7, 216);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 23);
            this.label6.TabIndex = 34;
            this.label6.Text = "Write-off method";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxWriteOffMethod
            // 
            this.comboBoxWriteOffMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxWriteOffMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWriteOffMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWriteOffMethod.FormattingEnabled = true;
            this.comboBoxWriteOffMethod.Location = new System.Drawing.Point(157, 217);
            this.comboBoxWriteOffMethod.Name = "comboBoxWriteOffMethod";
            this.comboBoxWriteOffMethod.Size = new System.Drawing.Size(332, 24);
            this.comboBoxWriteOffMethod.TabIndex = 5;
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(157, 270);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(332, 37);
            this.oucComboButtonComment.TabIndex = 7;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(157, 11);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(332, 23);
            this.oucComboButton1.TabIndex = 17;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            // 
            // textBoxAccountBackColor
            // 
            this.textBoxAccountBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAccountBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxAccountBackColor.Location = new System.Drawing.Point(414, 38);
            this.textBoxAccountBackColor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxAccountBackColor.Multiline = true;
            this.textBoxAccountBackColor.Name = "textBoxAccountBackColor";
            this.textBoxAccountBackColor.Size = new System.Drawing.Size(75, 21);
            this.textBoxAccountBackColor.TabIndex = 36;
            this.textBoxAccountBackColor.TabStop = false;
            this.textBoxAccountBackColor.TextChanged += new System.EventHandler(this.textBoxAccountBackColor_TextChanged);
            // 
            // FormAccountsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 350);
            this.Controls.Add(this.textBoxAccountBackColor);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBoxWriteOffMethod);
            this.Controls.Add(this.oucComboButton1);
            this.Controls.Add(this.comboBoxCategory);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.checkBoxNonbalance);
            this.Controls.Add(this.checkBoxEnableMinusStockBalance);
            this.Controls.Add(this.checkBoxClose);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxAccount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(517, 388);
            this.Name = "FormAccountsUpdate";
            this.Text = "Account update";
            this.Activated += new System.EventHandler(this.FormAccountsUpdate_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAccountsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAccountsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormAccountsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAccountsUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelParent;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxAccount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBoxClose;
        private System.Windows.Forms.CheckBox checkBoxEnableMinusStockBalance;
        private System.Windows.Forms.CheckBox checkBoxNonbalance;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxCategory;
        private VELVETRO.OUCComboButton oucComboButton1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxWriteOffMethod;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBoxAccountBackColor;
    }
}
