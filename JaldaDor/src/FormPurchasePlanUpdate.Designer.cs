namespace JaldaDor
{
    partial class FormPurchasePlanUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPurchasePlanUpdate));
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxClose = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.oucComboButtonPurchaseMeans = new VELVETRO.OUCComboButton();
            this.labelParent = new System.Windows.Forms.Label();
            this.oucComboButtonPurchaseTypes = new VELVETRO.OUCComboButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownYear = new System.Windows.Forms.NumericUpDown();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownYear)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(173, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(250, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(339, 199);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 8;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(250, 199);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxClose
            // 
            this.checkBoxClose.Location = new System.Drawing.Point(173, 122);
            this.checkBoxClose.Name = "checkBoxClose";
            this.checkBoxClose.Size = new System.Drawing.Size(139, 23);
            this.checkBoxClose.TabIndex = 4;
            this.checkBoxClose.Text = "Close";
            this.checkBoxClose.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(155, 23);
            this.label5.TabIndex = 67;
            this.label5.Text = "Name";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonPurchaseMeans
            // 
            this.oucComboButtonPurchaseMeans.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonPurchaseMeans.BackColor = System.Drawing.Color.White;
            this.oucComboButtonPurchaseMeans.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPurchaseMeans.Location = new System.Drawing.Point(173, 94);
            this.oucComboButtonPurchaseMeans.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonPurchaseMeans.Multiline = false;
            this.oucComboButtonPurchaseMeans.Name = "oucComboButtonPurchaseMeans";
            this.oucComboButtonPurchaseMeans.Size = new System.Drawing.Size(249, 23);
            this.oucComboButtonPurchaseMeans.TabIndex = 3;
            this.oucComboButtonPurchaseMeans.Tag = "";
            this.oucComboButtonPurchaseMeans.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPurchaseMeans_OUCComboButtonChanged);
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(0, 63);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(170, 31);
            this.labelParent.TabIndex = 69;
            this.labelParent.Text = "Purchase type";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonPurchaseTypes
            // 
            this.oucComboButtonPurchaseTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonPurchaseTypes.BackColor = System.Drawing.Color.White;
            this.oucComboButtonPurchaseTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPurchaseTypes.Location = new System.Drawing.Point(173, 63);
            this.oucComboButtonPurchaseTypes.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonPurchaseTypes.Multiline = false;
            this.oucComboButtonPurchaseTypes.Name = "oucComboButtonPurchaseTypes";
            this.oucComboButtonPurchaseTypes.Size = new System.Drawing.Size(249, 23);
            this.oucComboButtonPurchaseTypes.TabIndex = 2;
            this.oucComboButtonPurchaseTypes.Tag = "";
            this.oucComboButtonPurchaseTypes.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPurchaseTypes_OUCComboButtonChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 31);
            this.label1.TabIndex = 71;
            this.label1.Text = "Purchase mean";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(170, 31);
            this.label3.TabIndex = 73;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(12, 199);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(235, 27);
            this.button1.TabIndex = 6;
            this.button1.Text = "Construct a name";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 23);
            this.label2.TabIndex = 74;
            this.label2.Text = "Year";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numericUpDownYear
            // 
            this.numericUpDownYear.Location = new System.Drawing.Point(173, 38);
            this.numericUpDownYear.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.numericUpDownYear.Minimum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.numericUpDownYear.Name = "numericUpDownYear";
            this.numericUpDownYear.Size = new System.Drawing.Size(91, 20);
            this.numericUpDownYear.TabIndex = 1;
            this.numericUpDownYear.Value = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.numericUpDownYear.ValueChanged += new System.EventHandler(this.numericUpDownYear_ValueChanged);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(173, 149);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(248, 46);
            this.oucComboButtonComment.TabIndex = 75;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // FormPurchasePlanUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 232);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.numericUpDownYear);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.oucComboButtonPurchaseTypes);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.oucComboButtonPurchaseMeans);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.checkBoxClose);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(449, 270);
            this.Name = "FormPurchasePlanUpdate";
            this.Text = "Purchase plan update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPurchasePlanUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPurchasePlanUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormPurchasePlanUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPurchasePlanUpdate_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownYear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBoxClose;
        private System.Windows.Forms.Label label5;
        private VELVETRO.OUCComboButton oucComboButtonPurchaseMeans;
        private System.Windows.Forms.Label labelParent;
        private VELVETRO.OUCComboButton oucComboButtonPurchaseTypes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownYear;
        private VELVETRO.OUCComboButton oucComboButtonComment;
    }
}
