namespace PRILEVIA
{
    partial class FormDownloadVATInvoices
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDownloadVATInvoices));
            this.textBoxOrganization = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CheckSavePassword = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TextVATInvoiceNumber = new System.Windows.Forms.TextBox();
            this.CheckVATInvoiceNumber = new System.Windows.Forms.CheckBox();
            this.LabelExecutionFrom = new System.Windows.Forms.Label();
            this.DTPickerExecutionDateTo = new System.Windows.Forms.DateTimePicker();
            this.DTPickerExecutionDateFrom = new System.Windows.Forms.DateTimePicker();
            this.CheckExecutionDate = new System.Windows.Forms.CheckBox();
            this.LabelSubscriptionFrom = new System.Windows.Forms.Label();
            this.DTPickerSubscriptionDateTo = new System.Windows.Forms.DateTimePicker();
            this.DTPickerSubscriptionDateFrom = new System.Windows.Forms.DateTimePicker();
            this.CheckSubscriptionDate = new System.Windows.Forms.CheckBox();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.buttonDownloadWaybills = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonReceive = new System.Windows.Forms.Button();
            this.buttonCheckServiceUsers = new System.Windows.Forms.Button();
            this.textBoxServiceUserName = new System.Windows.Forms.ComboBox();
            this.buttonInDetails = new System.Windows.Forms.Button();
            this.buttonConfirmDownload = new System.Windows.Forms.Button();
            this.CheckDownloadWaybillNumbers = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // textBoxOrganization
            // 
            this.textBoxOrganization.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOrganization.Location = new System.Drawing.Point(241, 53);
            this.textBoxOrganization.MaxLength = 255;
            this.textBoxOrganization.Name = "textBoxOrganization";
            this.textBoxOrganization.ReadOnly = true;
            this.textBoxOrganization.Size = new System.Drawing.Size(603, 21);
            this.textBoxOrganization.TabIndex = 3;
            this.textBoxOrganization.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(227, 20);
            this.label1.TabIndex = 63;
            this.label1.Text = "ორგანიზაცია";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CheckSavePassword
            // 
            this.CheckSavePassword.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckSavePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckSavePassword.Location = new System.Drawing.Point(8, 31);
            this.CheckSavePassword.Name = "CheckSavePassword";
            this.CheckSavePassword.Size = new System.Drawing.Size(227, 22);
            this.CheckSavePassword.TabIndex = 1;
            this.CheckSavePassword.Text = "შეინახე პაროლი";
            this.CheckSavePassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckSavePassword.UseVisualStyleBackColor = true;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPassword.Location = new System.Drawing.Point(241, 29);
            this.textBoxPassword.MaxLength = 255;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(603, 21);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(8, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(227, 23);
            this.label5.TabIndex = 62;
            this.label5.Text = "სერვისის მომხმარებლის სახელი";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TextVATInvoiceNumber
            // 
            this.TextVATInvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextVATInvoiceNumber.Location = new System.Drawing.Point(278, 128);
            this.TextVATInvoiceNumber.MaxLength = 255;
            this.TextVATInvoiceNumber.Name = "TextVATInvoiceNumber";
            this.TextVATInvoiceNumber.Size = new System.Drawing.Size(338, 21);
            this.TextVATInvoiceNumber.TabIndex = 11;
            this.TextVATInvoiceNumber.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TextVATInvoiceNumber_MouseClick);
            this.TextVATInvoiceNumber.Enter += new System.EventHandler(this.TextVATInvoiceNumber_Enter);
            this.TextVATInvoiceNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextVATInvoiceNumber_KeyDown);
            // 
            // CheckVATInvoiceNumber
            // 
            this.CheckVATInvoiceNumber.AutoSize = true;
            this.CheckVATInvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckVATInvoiceNumber.Location = new System.Drawing.Point(6, 128);
            this.CheckVATInvoiceNumber.Name = "CheckVATInvoiceNumber";
            this.CheckVATInvoiceNumber.Size = new System.Drawing.Size(190, 19);
            this.CheckVATInvoiceNumber.TabIndex = 10;
            this.CheckVATInvoiceNumber.Text = "ანგარიშ-ფაქტურის ნომერი";
            this.CheckVATInvoiceNumber.UseVisualStyleBackColor = true;
            this.CheckVATInvoiceNumber.CheckedChanged += new System.EventHandler(this.CheckVATInvoiceNumber_CheckedChanged);
            // 
            // LabelExecutionFrom
            // 
            this.LabelExecutionFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelExecutionFrom.Location = new System.Drawing.Point(439, 107);
            this.LabelExecutionFrom.Name = "LabelExecutionFrom";
            this.LabelExecutionFrom.Size = new System.Drawing.Size(17, 17);
            this.LabelExecutionFrom.TabIndex = 86;
            this.LabelExecutionFrom.Text = "-";
            this.LabelExecutionFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DTPickerExecutionDateTo
            // 
            this.DTPickerExecutionDateTo.CustomFormat = "dd.MM.yyyy";
            this.DTPickerExecutionDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerExecutionDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerExecutionDateTo.Location = new System.Drawing.Point(461, 103);
            this.DTPickerExecutionDateTo.Name = "DTPickerExecutionDateTo";
            this.DTPickerExecutionDateTo.Size = new System.Drawing.Size(155, 21);
            this.DTPickerExecutionDateTo.TabIndex = 9;
            // 
            // DTPickerExecutionDateFrom
            // 
            this.DTPickerExecutionDateFrom.CustomFormat = "dd.MM.yyyy";
            this.DTPickerExecutionDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerExecutionDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerExecutionDateFrom.Location = new System.Drawing.Point(278, 103);
            this.DTPickerExecutionDateFrom.Name = "DTPickerExecutionDateFrom";
            this.DTPickerExecutionDateFrom.Size = new System.Drawing.Size(155, 21);
            this.DTPickerExecutionDateFrom.TabIndex = 8;
            // 
            // CheckExecutionDate
            // 
            this.CheckExecutionDate.AutoSize = true;
            this.CheckExecutionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckExecutionDate.Location = new System.Drawing.Point(5, 107);
            this.CheckExecutionDate.Name = "CheckExecutionDate";
            this.CheckExecutionDate.Size = new System.Drawing.Size(249, 19);
            this.CheckExecutionDate.TabIndex = 7;
            this.CheckExecutionDate.Text = "ოპერაციის განხორციელების თარიღი";
            this.CheckExecutionDate.UseVisualStyleBackColor = true;
            this.CheckExecutionDate.CheckedChanged += new System.EventHandler(this.CheckExecutionDate_CheckedChanged);
            // 
            // LabelSubscriptionFrom
            // 
            this.LabelSubscriptionFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSubscriptionFrom.Location = new System.Drawing.Point(439, 81);
            this.LabelSubscriptionFrom.Name = "LabelSubscriptionFrom";
            this.LabelSubscriptionFrom.Size = new System.Drawing.Size(17, 17);
            this.LabelSubscriptionFrom.TabIndex = 85;
            this.LabelSubscriptionFrom.Text = "-";
            this.LabelSubscriptionFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DTPickerSubscriptionDateTo
            // 
            this.DTPickerSubscriptionDateTo.CustomFormat = "dd.MM.yyyy";
            this.DTPickerSubscriptionDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerSubscriptionDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerSubscriptionDateTo.Location = new System.Drawing.Point(461, 79);
            this.DTPickerSubscriptionDateTo.Name = "DTPickerSubscriptionDateTo";
            this.DTPickerSubscriptionDateTo.Size = new System.Drawing.Size(155, 21);
            this.DTPickerSubscriptionDateTo.TabIndex = 6;
            // 
            // DTPickerSubscriptionDateFrom
            // 
            this.DTPickerSubscriptionDateFrom.CustomFormat = "dd.MM.yyyy";
            this.DTPickerSubscriptionDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerSubscriptionDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerSubscriptionDateFrom.Location = new System.Drawing.Point(278, 79);
            this.DTPickerSubscriptionDateFrom.Name = "DTPickerSubscriptionDateFrom";
            this.DTPickerSubscriptionDateFrom.Size = new System.Drawing.Size(155, 21);
            this.DTPickerSubscriptionDateFrom.TabIndex = 5;
            // 
            // CheckSubscriptionDate
            // 
            this.CheckSubscriptionDate.AutoSize = true;
            this.CheckSubscriptionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckSubscriptionDate.Location = new System.Drawing.Point(5, 83);
            this.CheckSubscriptionDate.Name = "CheckSubscriptionDate";
            this.CheckSubscriptionDate.Size = new System.Drawing.Size(142, 19);
            this.CheckSubscriptionDate.TabIndex = 4;
            this.CheckSubscriptionDate.Text = "გამოწერის თარიღი";
            this.CheckSubscriptionDate.UseVisualStyleBackColor = true;
            this.CheckSubscriptionDate.CheckedChanged += new System.EventHandler(this.CheckSubscriptionDate_CheckedChanged);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataTreeGridView1.Location = new System.Drawing.Point(5, 202);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(842, 185);
            this.dataTreeGridView1.TabIndex = 14;
            this.dataTreeGridView1.TabStop = false;
            this.dataTreeGridView1.Visible = false;
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // buttonDownloadWaybills
            // 
            this.buttonDownloadWaybills.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownloadWaybills.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadWaybills.Location = new System.Drawing.Point(5, 171);
            this.buttonDownloadWaybills.Name = "buttonDownloadWaybills";
            this.buttonDownloadWaybills.Size = new System.Drawing.Size(839, 28);
            this.buttonDownloadWaybills.TabIndex = 13;
            this.buttonDownloadWaybills.Text = "ჩამოტვირთე ანგარიშ-ფაქტურები შემოსავლების სამსახურის მონაცემთა ბაზიდან";
            this.buttonDownloadWaybills.UseVisualStyleBackColor = true;
            this.buttonDownloadWaybills.Click += new System.EventHandler(this.buttonDownloadWaybills_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.Location = new System.Drawing.Point(757, 390);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 28);
            this.buttonClose.TabIndex = 19;
            this.buttonClose.Text = "დახურე";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonReceive
            // 
            this.buttonReceive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReceive.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonReceive.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonReceive.Location = new System.Drawing.Point(547, 390);
            this.buttonReceive.Name = "buttonReceive";
            this.buttonReceive.Size = new System.Drawing.Size(211, 28);
            this.buttonReceive.TabIndex = 18;
            this.buttonReceive.Text = "მხოლოდ ჩამოტვირთე";
            this.buttonReceive.UseVisualStyleBackColor = true;
            this.buttonReceive.Visible = false;
            this.buttonReceive.Click += new System.EventHandler(this.buttonReceive_Click);
            // 
            // buttonCheckServiceUsers
            // 
            this.buttonCheckServiceUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCheckServiceUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCheckServiceUsers.Location = new System.Drawing.Point(5, 390);
            this.buttonCheckServiceUsers.Name = "buttonCheckServiceUsers";
            this.buttonCheckServiceUsers.Size = new System.Drawing.Size(177, 28);
            this.buttonCheckServiceUsers.TabIndex = 15;
            this.buttonCheckServiceUsers.TabStop = false;
            this.buttonCheckServiceUsers.Text = "სერვისის შემოწმება";
            this.buttonCheckServiceUsers.UseVisualStyleBackColor = true;
            this.buttonCheckServiceUsers.Click += new System.EventHandler(this.buttonCheckServiceUsers_Click);
            // 
            // textBoxServiceUserName
            // 
            this.textBoxServiceUserName.AllowDrop = true;
            this.textBoxServiceUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxServiceUserName.FormattingEnabled = true;
            this.textBoxServiceUserName.Location = new System.Drawing.Point(241, 2);
            this.textBoxServiceUserName.Name = "textBoxServiceUserName";
            this.textBoxServiceUserName.Size = new System.Drawing.Size(603, 23);
            this.textBoxServiceUserName.TabIndex = 0;
            // 
            // buttonInDetails
            // 
            this.buttonInDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonInDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonInDetails.Location = new System.Drawing.Point(181, 390);
            this.buttonInDetails.Name = "buttonInDetails";
            this.buttonInDetails.Size = new System.Drawing.Size(124, 28);
            this.buttonInDetails.TabIndex = 16;
            this.buttonInDetails.TabStop = false;
            this.buttonInDetails.Text = "დეტალურად";
            this.buttonInDetails.UseVisualStyleBackColor = true;
            this.buttonInDetails.Visible = false;
            this.buttonInDetails.Click += new System.EventHandler(this.buttonInDetails_Click);
            // 
            // buttonConfirmDownload
            // 
            this.buttonConfirmDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfirmDownload.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonConfirmDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonConfirmDownload.Location = new System.Drawing.Point(304, 390);
            this.buttonConfirmDownload.Name = "buttonConfirmDownload";
            this.buttonConfirmDownload.Size = new System.Drawing.Size(243, 28);
            this.buttonConfirmDownload.TabIndex = 17;
            this.buttonConfirmDownload.Text = "დაადასტურე და ჩამოტვირთე";
            this.buttonConfirmDownload.UseVisualStyleBackColor = true;
            this.buttonConfirmDownload.Visible = false;
            this.buttonConfirmDownload.Click += new System.EventHandler(this.buttonOnlyDownload_Click);
            // 
            // CheckDownloadWaybillNumbers
            // 
            this.CheckDownloadWaybillNumbers.AutoSize = true;
            this.CheckDownloadWaybillNumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckDownloadWaybillNumbers.Location = new System.Drawing.Point(5, 149);
            this.CheckDownloadWaybillNumbers.Name = "CheckDownloadWaybillNumbers";
            this.CheckDownloadWaybillNumbers.Size = new System.Drawing.Size(237, 19);
            this.CheckDownloadWaybillNumbers.TabIndex = 12;
            this.CheckDownloadWaybillNumbers.Text = "ჩამოტვირთე ზედნადების ნომრები";
            this.CheckDownloadWaybillNumbers.UseVisualStyleBackColor = true;
            // 
            // FormDownloadVATInvoices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(856, 420);
            this.Controls.Add(this.CheckDownloadWaybillNumbers);
            this.Controls.Add(this.buttonConfirmDownload);
            this.Controls.Add(this.buttonInDetails);
            this.Controls.Add(this.textBoxServiceUserName);
            this.Controls.Add(this.buttonCheckServiceUsers);
            this.Controls.Add(this.buttonReceive);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDownloadWaybills);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.TextVATInvoiceNumber);
            this.Controls.Add(this.CheckVATInvoiceNumber);
            this.Controls.Add(this.LabelExecutionFrom);
            this.Controls.Add(this.DTPickerExecutionDateTo);
            this.Controls.Add(this.DTPickerExecutionDateFrom);
            this.Controls.Add(this.CheckExecutionDate);
            this.Controls.Add(this.LabelSubscriptionFrom);
            this.Controls.Add(this.DTPickerSubscriptionDateTo);
            this.Controls.Add(this.DTPickerSubscriptionDateFrom);
            this.Controls.Add(this.CheckSubscriptionDate);
            this.Controls.Add(this.textBoxOrganization);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CheckSavePassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.label5);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(869, 441);
            this.Name = "FormDownloadVATInvoices";
            this.Text = "ჩამოტვირთე ანგარიშ-ფაქტურები";
            this.Activated += new System.EventHandler(this.FormDownloadOwnVATInvoices_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownloadOwnVATInvoices_FormClosing);
            this.Load += new System.EventHandler(this.FormDownloadOwnVATInvoices_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxOrganization;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox CheckSavePassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TextVATInvoiceNumber;
        private System.Windows.Forms.CheckBox CheckVATInvoiceNumber;
        private System.Windows.Forms.Label LabelExecutionFrom;
        public System.Windows.Forms.DateTimePicker DTPickerExecutionDateTo;
        public System.Windows.Forms.DateTimePicker DTPickerExecutionDateFrom;
        private System.Windows.Forms.CheckBox CheckExecutionDate;
        private System.Windows.Forms.Label LabelSubscriptionFrom;
        public System.Windows.Forms.DateTimePicker DTPickerSubscriptionDateTo;
        public System.Windows.Forms.DateTimePicker DTPickerSubscriptionDateFrom;
        private System.Windows.Forms.CheckBox CheckSubscriptionDate;
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonDownloadWaybills;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonReceive;
        private System.Windows.Forms.Button buttonCheckServiceUsers;
        private System.Windows.Forms.ComboBox textBoxServiceUserName;
        private System.Windows.Forms.Button buttonInDetails;
        private System.Windows.Forms.Button buttonConfirmDownload;
        private System.Windows.Forms.CheckBox CheckDownloadWaybillNumbers;
    }
}
