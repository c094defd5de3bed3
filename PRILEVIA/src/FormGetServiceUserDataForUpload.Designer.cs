namespace PRILEVIA
{
    partial class FormGetServiceUserDataForUpload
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGetServiceUserDataForUpload));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.CheckSavePassword = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxSendVATInvoice = new System.Windows.Forms.CheckBox();
            this.buttonCheckServiceUsers = new System.Windows.Forms.Button();
            this.textBoxServiceUserName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.buttonClose.Location = new System.Drawing.Point(751, 149);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(113, 39);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "დახურე";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonUpload
            // 
            this.buttonUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.buttonUpload.Location = new System.Drawing.Point(309, 149);
            this.buttonUpload.Margin = new System.Windows.Forms.Padding(4);
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Size = new System.Drawing.Size(441, 39);
            this.buttonUpload.TabIndex = 5;
            this.buttonUpload.Text = "ატვირთე ანგარიშ-ფაქტურა";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            // 
            // CheckSavePassword
            // 
            this.CheckSavePassword.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckSavePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CheckSavePassword.Location = new System.Drawing.Point(9, 47);
            this.CheckSavePassword.Margin = new System.Windows.Forms.Padding(4);
            this.CheckSavePassword.Name = "CheckSavePassword";
            this.CheckSavePassword.Size = new System.Drawing.Size(300, 27);
            this.CheckSavePassword.TabIndex = 1;
            this.CheckSavePassword.Text = "შეინახე პაროლი";
            this.CheckSavePassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckSavePassword.UseVisualStyleBackColor = true;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.textBoxPassword.Location = new System.Drawing.Point(329, 47);
            this.textBoxPassword.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxPassword.MaxLength = 255;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(537, 24);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label5.Location = new System.Drawing.Point(9, 15);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(300, 28);
            this.label5.TabIndex = 74;
            this.label5.Text = "სერვისის მომხმარებლის სახელი";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxSendVATInvoice
            // 
            this.checkBoxSendVATInvoice.AutoSize = true;
            this.checkBoxSendVATInvoice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.checkBoxSendVATInvoice.Location = new System.Drawing.Point(21, 111);
            this.checkBoxSendVATInvoice.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxSendVATInvoice.Name = "checkBoxSendVATInvoice";
            this.checkBoxSendVATInvoice.Size = new System.Drawing.Size(699, 22);
            this.checkBoxSendVATInvoice.TabIndex = 3;
            this.checkBoxSendVATInvoice.Text = "გადააგზავნე ანგარიშ-ფაქტურა ატვირთვის შემდეგ და მიიღე ანგარიშ-ფაქტურის ნომერი";
            this.checkBoxSendVATInvoice.UseVisualStyleBackColor = true;
            // 
            // buttonCheckServiceUsers
            // 
            this.buttonCheckServiceUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCheckServiceUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.buttonCheckServiceUsers.Location = new System.Drawing.Point(16, 149);
            this.buttonCheckServiceUsers.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCheckServiceUsers.Name = "buttonCheckServiceUsers";
            this.buttonCheckServiceUsers.Size = new System.Drawing.Size(293, 39);
            this.buttonCheckServiceUsers.TabIndex = 4;
            this.buttonCheckServiceUsers.TabStop = false;
            this.buttonCheckServiceUsers.Text = "სერვისის შემოწმება";
            this.buttonCheckServiceUsers.UseVisualStyleBackColor = true;
            this.buttonCheckServiceUsers.Click += new System.EventHandler(this.buttonCheckServiceUsers_Click);
            // 
            // textBoxServiceUserName
            // 
            this.textBoxServiceUserName.AllowDrop = true;
            this.textBoxServiceUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.textBoxServiceUserName.FormattingEnabled = true;
            this.textBoxServiceUserName.Location = new System.Drawing.Point(329, 15);
            this.textBoxServiceUserName.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxServiceUserName.Name = "textBoxServiceUserName";
            this.textBoxServiceUserName.Size = new System.Drawing.Size(537, 26);
            this.textBoxServiceUserName.TabIndex = 75;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new System.Drawing.Point(21, 80);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(843, 28);
            this.label1.TabIndex = 76;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormGetServiceUserDataForUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(880, 191);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxServiceUserName);
            this.Controls.Add(this.buttonCheckServiceUsers);
            this.Controls.Add(this.checkBoxSendVATInvoice);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonUpload);
            this.Controls.Add(this.CheckSavePassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.label5);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(895, 227);
            this.Name = "FormGetServiceUserDataForUpload";
            this.Text = "ანგარიშ-ფაქტურების ვებ სერვისი";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormGetServiceUserDataForUpload_FormClosing);
            this.Load += new System.EventHandler(this.FormGetServiceUserDataForUpload_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonUpload;
        private System.Windows.Forms.CheckBox CheckSavePassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxSendVATInvoice;
        private System.Windows.Forms.Button buttonCheckServiceUsers;
        private System.Windows.Forms.ComboBox textBoxServiceUserName;
        private System.Windows.Forms.Label label1;
    }
}
