namespace JaldaDor
{
    partial class FormSalaryAccruedFieldsUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSalaryAccruedFieldsUpdate));
            this.textBoxDeclaration = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxFieldtype = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxRepeatableField = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // textBoxDeclaration
            // 
            this.textBoxDeclaration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDeclaration.Location = new System.Drawing.Point(120, 56);
            this.textBoxDeclaration.Name = "textBoxDeclaration";
            this.textBoxDeclaration.Size = new System.Drawing.Size(365, 20);
            this.textBoxDeclaration.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 23);
            this.label3.TabIndex = 33;
            this.label3.Text = "Declaration";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(404, 167);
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
            this.buttonOK.Location = new System.Drawing.Point(314, 167);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(120, 18);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(365, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 23);
            this.label1.TabIndex = 35;
            this.label1.Text = "Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxFieldtype
            // 
            this.comboBoxFieldtype.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFieldtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFieldtype.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxFieldtype.FormattingEnabled = true;
            this.comboBoxFieldtype.Items.AddRange(new object[] {
            "int",
            "bit",
            "nvarchar",
            "numeric",
            "datetime"});
            this.comboBoxFieldtype.Location = new System.Drawing.Point(120, 96);
            this.comboBoxFieldtype.Name = "comboBoxFieldtype";
            this.comboBoxFieldtype.Size = new System.Drawing.Size(365, 24);
            this.comboBoxFieldtype.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 98);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 23);
            this.label2.TabIndex = 37;
            this.label2.Text = "Type";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxRepeatableField
            // 
            this.checkBoxRepeatableField.Location = new System.Drawing.Point(120, 136);
            this.checkBoxRepeatableField.Name = "checkBoxRepeatableField";
            this.checkBoxRepeatableField.Size = new System.Drawing.Size(367, 24);
            this.checkBoxRepeatableField.TabIndex = 39;
            this.checkBoxRepeatableField.Text = "Repeatable field";
            this.checkBoxRepeatableField.UseVisualStyleBackColor = true;
            // 
            // FormSalaryAccruedFieldsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 200);
            this.Controls.Add(this.checkBoxRepeatableField);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxFieldtype);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxDeclaration);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(517, 238);
            this.Name = "FormSalaryAccruedFieldsUpdate";
            this.Text = "Salary accrued fields update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSalaryAccruedFieldsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSalaryAccruedFieldsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormSalaryAccruedFieldsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSalaryAccruedFieldsUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxDeclaration;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxFieldtype;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxRepeatableField;
    }
}
