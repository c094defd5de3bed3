namespace JaldaDor
{
    partial class FormManufacturingExecutionOrderUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManufacturingExecutionOrderUpdate));
            this.label5 = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDocumentNumber = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.oucWorkInProcessAccount = new VELVETRO.OUCComboButton();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.checkBoxRedistributeTotalCost = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDocumentNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(12, 158);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(171, 25);
            this.label5.TabIndex = 95;
            this.label5.Text = "Comment";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDate.Location = new System.Drawing.Point(197, 6);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(155, 25);
            this.dateTimePickerDate.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(180, 25);
            this.label1.TabIndex = 94;
            this.label1.Text = "Date";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxDocumentNumber
            // 
            this.textBoxDocumentNumber.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDocumentNumber.Location = new System.Drawing.Point(197, 33);
            this.textBoxDocumentNumber.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.textBoxDocumentNumber.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Size = new System.Drawing.Size(153, 25);
            this.textBoxDocumentNumber.TabIndex = 1;
            this.textBoxDocumentNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(180, 25);
            this.label2.TabIndex = 93;
            this.label2.Text = "Document number";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.Location = new System.Drawing.Point(503, 187);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 29);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK.Location = new System.Drawing.Point(413, 187);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 29);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // oucWorkInProcessAccount
            // 
            this.oucWorkInProcessAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucWorkInProcessAccount.BackColor = System.Drawing.Color.White;
            this.oucWorkInProcessAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucWorkInProcessAccount.Location = new System.Drawing.Point(197, 70);
            this.oucWorkInProcessAccount.Margin = new System.Windows.Forms.Padding(0);
            this.oucWorkInProcessAccount.Multiline = false;
            this.oucWorkInProcessAccount.Name = "oucWorkInProcessAccount";
            this.oucWorkInProcessAccount.Size = new System.Drawing.Size(394, 25);
            this.oucWorkInProcessAccount.TabIndex = 2;
            this.oucWorkInProcessAccount.Tag = "";
            this.oucWorkInProcessAccount.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucWorkInProcessAccount_OUCComboButtonChanged);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.oucComboButtonComment.Location = new System.Drawing.Point(197, 158);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.MinimumSize = new System.Drawing.Size(301, 2);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(396, 26);
            this.oucComboButtonComment.TabIndex = 3;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // checkBoxRedistributeTotalCost
            // 
            this.checkBoxRedistributeTotalCost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxRedistributeTotalCost.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxRedistributeTotalCost.Location = new System.Drawing.Point(197, 98);
            this.checkBoxRedistributeTotalCost.Name = "checkBoxRedistributeTotalCost";
            this.checkBoxRedistributeTotalCost.Size = new System.Drawing.Size(401, 57);
            this.checkBoxRedistributeTotalCost.TabIndex = 98;
            this.checkBoxRedistributeTotalCost.Text = "Redistribute the total cost in proportion to the number of products produced";
            this.checkBoxRedistributeTotalCost.UseVisualStyleBackColor = true;
            this.checkBoxRedistributeTotalCost.CheckedChanged += new System.EventHandler(this.checkBoxRedistributeTotalCost_CheckedChanged);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Sylfaen", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(3, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(180, 47);
            this.label6.TabIndex = 100;
            this.label6.Text = "Work in process account";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FormManufacturingExecutionOrderUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 218);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.oucWorkInProcessAccount);
            this.Controls.Add(this.checkBoxRedistributeTotalCost);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxDocumentNumber);
            this.Controls.Add(this.label2);
            this.Font = new System.Drawing.Font("Sylfaen", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(614, 256);
            this.Name = "FormManufacturingExecutionOrderUpdate";
            this.Text = "Manufacturing execution order update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormExecutionOrderUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormManufacturingExecutionOrderUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormExecutionOrderUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormExecutionOrderUpdate_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDocumentNumber)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown textBoxDocumentNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private VELVETRO.OUCComboButton oucWorkInProcessAccount;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.CheckBox checkBoxRedistributeTotalCost;
        private System.Windows.Forms.Label label6;
    }
}
