namespace PRILEVIA
{
    partial class FormDownloadOilsVATInvoices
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
            this.textBoxServiceUserName = new System.Windows.Forms.ComboBox();
            this.buttonCheckServiceUsers = new System.Windows.Forms.Button();
            this.buttonReceive = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonDownloadWaybills = new System.Windows.Forms.Button();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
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
            this.CheckSavePassword = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonInDetails = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxServiceUserName
            // 
            this.textBoxServiceUserName.AllowDrop = true;
            this.textBoxServiceUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxServiceUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxServiceUserName.FormattingEnabled = true;
            this.textBoxServiceUserName.Location = new System.Drawing.Point(323, 2);
            this.textBoxServiceUserName.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxServiceUserName.Name = "textBoxServiceUserName";
            this.textBoxServiceUserName.Size = new System.Drawing.Size(525, 26);
            this.textBoxServiceUserName.TabIndex = 87;
            // 
            // buttonCheckServiceUsers
            // 
            this.buttonCheckServiceUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCheckServiceUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCheckServiceUsers.Location = new System.Drawing.Point(8, 460);
            this.buttonCheckServiceUsers.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCheckServiceUsers.Name = "buttonCheckServiceUsers";
            this.buttonCheckServiceUsers.Size = new System.Drawing.Size(252, 37);
            this.buttonCheckServiceUsers.TabIndex = 100;
            this.buttonCheckServiceUsers.TabStop = false;
            this.buttonCheckServiceUsers.Text = "სერვისის შემოწმება";
            this.buttonCheckServiceUsers.UseVisualStyleBackColor = true;
            this.buttonCheckServiceUsers.Click += new System.EventHandler(this.buttonCheckServiceUsers_Click);
            // 
            // buttonReceive
            // 
            this.buttonReceive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReceive.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonReceive.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonReceive.Location = new System.Drawing.Point(448, 460);
            this.buttonReceive.Margin = new System.Windows.Forms.Padding(4);
            this.buttonReceive.Name = "buttonReceive";
            this.buttonReceive.Size = new System.Drawing.Size(281, 37);
            this.buttonReceive.TabIndex = 102;
            this.buttonReceive.Text = "ჩამოტვირთე";
            this.buttonReceive.UseVisualStyleBackColor = true;
            this.buttonReceive.Visible = false;
            this.buttonReceive.Click += new System.EventHandler(this.buttonReceive_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.Location = new System.Drawing.Point(728, 460);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(120, 37);
            this.buttonClose.TabIndex = 103;
            this.buttonClose.Text = "დახურე";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonDownloadWaybills
            // 
            this.buttonDownloadWaybills.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownloadWaybills.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadWaybills.Location = new System.Drawing.Point(8, 182);
            this.buttonDownloadWaybills.Margin = new System.Windows.Forms.Padding(4);
            this.buttonDownloadWaybills.Name = "buttonDownloadWaybills";
            this.buttonDownloadWaybills.Size = new System.Drawing.Size(839, 37);
            this.buttonDownloadWaybills.TabIndex = 97;
            this.buttonDownloadWaybills.Text = "ჩამოტვირთე ანგარიშ-ფაქტურები შემოსავლების სამსახურის მონაცემთა ბაზიდან";
            this.buttonDownloadWaybills.UseVisualStyleBackColor = true;
            this.buttonDownloadWaybills.Click += new System.EventHandler(this.buttonDownloadWaybills_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataTreeGridView1.Location = new System.Drawing.Point(8, 223);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(839, 232);
            this.dataTreeGridView1.TabIndex = 98;
            this.dataTreeGridView1.TabStop = false;
            this.dataTreeGridView1.Visible = false;
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // TextVATInvoiceNumber
            // 
            this.TextVATInvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextVATInvoiceNumber.Location = new System.Drawing.Point(392, 150);
            this.TextVATInvoiceNumber.Margin = new System.Windows.Forms.Padding(4);
            this.TextVATInvoiceNumber.MaxLength = 255;
            this.TextVATInvoiceNumber.Name = "TextVATInvoiceNumber";
            this.TextVATInvoiceNumber.Size = new System.Drawing.Size(236, 24);
            this.TextVATInvoiceNumber.TabIndex = 96;
            // 
            // CheckVATInvoiceNumber
            // 
            this.CheckVATInvoiceNumber.AutoSize = true;
            this.CheckVATInvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckVATInvoiceNumber.Location = new System.Drawing.Point(8, 150);
            this.CheckVATInvoiceNumber.Margin = new System.Windows.Forms.Padding(4);
            this.CheckVATInvoiceNumber.Name = "CheckVATInvoiceNumber";
            this.CheckVATInvoiceNumber.Size = new System.Drawing.Size(234, 22);
            this.CheckVATInvoiceNumber.TabIndex = 99;
            this.CheckVATInvoiceNumber.Text = "ანგარიშ-ფაქტურის ნომერი";
            this.CheckVATInvoiceNumber.UseVisualStyleBackColor = true;
            this.CheckVATInvoiceNumber.CheckedChanged += new System.EventHandler(this.CheckVATInvoiceNumber_CheckedChanged);
            // 
            // LabelExecutionFrom
            // 
            this.LabelExecutionFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelExecutionFrom.Location = new System.Drawing.Point(607, 124);
            this.LabelExecutionFrom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelExecutionFrom.Name = "LabelExecutionFrom";
            this.LabelExecutionFrom.Size = new System.Drawing.Size(23, 21);
            this.LabelExecutionFrom.TabIndex = 107;
            this.LabelExecutionFrom.Text = "-";
            this.LabelExecutionFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DTPickerExecutionDateTo
            // 
            this.DTPickerExecutionDateTo.CustomFormat = "dd.MM.yyyy";
            this.DTPickerExecutionDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerExecutionDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerExecutionDateTo.Location = new System.Drawing.Point(636, 119);
            this.DTPickerExecutionDateTo.Margin = new System.Windows.Forms.Padding(4);
            this.DTPickerExecutionDateTo.Name = "DTPickerExecutionDateTo";
            this.DTPickerExecutionDateTo.Size = new System.Drawing.Size(205, 24);
            this.DTPickerExecutionDateTo.TabIndex = 94;
            // 
            // DTPickerExecutionDateFrom
            // 
            this.DTPickerExecutionDateFrom.CustomFormat = "dd.MM.yyyy";
            this.DTPickerExecutionDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerExecutionDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerExecutionDateFrom.Location = new System.Drawing.Point(392, 119);
            this.DTPickerExecutionDateFrom.Margin = new System.Windows.Forms.Padding(4);
            this.DTPickerExecutionDateFrom.Name = "DTPickerExecutionDateFrom";
            this.DTPickerExecutionDateFrom.Size = new System.Drawing.Size(205, 24);
            this.DTPickerExecutionDateFrom.TabIndex = 93;
            // 
            // CheckExecutionDate
            // 
            this.CheckExecutionDate.AutoSize = true;
            this.CheckExecutionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckExecutionDate.Location = new System.Drawing.Point(8, 124);
            this.CheckExecutionDate.Margin = new System.Windows.Forms.Padding(4);
            this.CheckExecutionDate.Name = "CheckExecutionDate";
            this.CheckExecutionDate.Size = new System.Drawing.Size(304, 22);
            this.CheckExecutionDate.TabIndex = 95;
            this.CheckExecutionDate.Text = "ოპერაციის განხორციელების თარიღი";
            this.CheckExecutionDate.UseVisualStyleBackColor = true;
            this.CheckExecutionDate.CheckedChanged += new System.EventHandler(this.CheckExecutionDate_CheckedChanged);
            // 
            // LabelSubscriptionFrom
            // 
            this.LabelSubscriptionFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSubscriptionFrom.Location = new System.Drawing.Point(607, 92);
            this.LabelSubscriptionFrom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelSubscriptionFrom.Name = "LabelSubscriptionFrom";
            this.LabelSubscriptionFrom.Size = new System.Drawing.Size(23, 21);
            this.LabelSubscriptionFrom.TabIndex = 106;
            this.LabelSubscriptionFrom.Text = "-";
            this.LabelSubscriptionFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DTPickerSubscriptionDateTo
            // 
            this.DTPickerSubscriptionDateTo.CustomFormat = "dd.MM.yyyy";
            this.DTPickerSubscriptionDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerSubscriptionDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerSubscriptionDateTo.Location = new System.Drawing.Point(636, 89);
            this.DTPickerSubscriptionDateTo.Margin = new System.Windows.Forms.Padding(4);
            this.DTPickerSubscriptionDateTo.Name = "DTPickerSubscriptionDateTo";
            this.DTPickerSubscriptionDateTo.Size = new System.Drawing.Size(205, 24);
            this.DTPickerSubscriptionDateTo.TabIndex = 92;
            // 
            // DTPickerSubscriptionDateFrom
            // 
            this.DTPickerSubscriptionDateFrom.CustomFormat = "dd.MM.yyyy";
            this.DTPickerSubscriptionDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerSubscriptionDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerSubscriptionDateFrom.Location = new System.Drawing.Point(392, 89);
            this.DTPickerSubscriptionDateFrom.Margin = new System.Windows.Forms.Padding(4);
            this.DTPickerSubscriptionDateFrom.Name = "DTPickerSubscriptionDateFrom";
            this.DTPickerSubscriptionDateFrom.Size = new System.Drawing.Size(205, 24);
            this.DTPickerSubscriptionDateFrom.TabIndex = 91;
            // 
            // CheckSubscriptionDate
            // 
            this.CheckSubscriptionDate.AutoSize = true;
            this.CheckSubscriptionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckSubscriptionDate.Location = new System.Drawing.Point(8, 94);
            this.CheckSubscriptionDate.Margin = new System.Windows.Forms.Padding(4);
            this.CheckSubscriptionDate.Name = "CheckSubscriptionDate";
            this.CheckSubscriptionDate.Size = new System.Drawing.Size(173, 22);
            this.CheckSubscriptionDate.TabIndex = 90;
            this.CheckSubscriptionDate.Text = "გამოწერის თარიღი";
            this.CheckSubscriptionDate.UseVisualStyleBackColor = true;
            this.CheckSubscriptionDate.CheckedChanged += new System.EventHandler(this.CheckSubscriptionDate_CheckedChanged);
            // 
            // CheckSavePassword
            // 
            this.CheckSavePassword.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckSavePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckSavePassword.Location = new System.Drawing.Point(12, 38);
            this.CheckSavePassword.Margin = new System.Windows.Forms.Padding(4);
            this.CheckSavePassword.Name = "CheckSavePassword";
            this.CheckSavePassword.Size = new System.Drawing.Size(303, 27);
            this.CheckSavePassword.TabIndex = 88;
            this.CheckSavePassword.Text = "შეინახე პაროლი";
            this.CheckSavePassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckSavePassword.UseVisualStyleBackColor = true;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPassword.Location = new System.Drawing.Point(323, 36);
            this.textBoxPassword.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxPassword.MaxLength = 255;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(525, 24);
            this.textBoxPassword.TabIndex = 89;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(12, 6);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(303, 28);
            this.label5.TabIndex = 104;
            this.label5.Text = "სერვისის მომხმარებლის სახელი";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonInDetails
            // 
            this.buttonInDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonInDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonInDetails.Location = new System.Drawing.Point(262, 460);
            this.buttonInDetails.Margin = new System.Windows.Forms.Padding(4);
            this.buttonInDetails.Name = "buttonInDetails";
            this.buttonInDetails.Size = new System.Drawing.Size(167, 37);
            this.buttonInDetails.TabIndex = 108;
            this.buttonInDetails.TabStop = false;
            this.buttonInDetails.Text = "დეტალურად";
            this.buttonInDetails.UseVisualStyleBackColor = true;
            this.buttonInDetails.Visible = false;
            this.buttonInDetails.Click += new System.EventHandler(this.buttonInDetails_Click);
            // 
            // FormDownloadOilsVATInvoices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(858, 498);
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
            this.Controls.Add(this.CheckSavePassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.label5);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(876, 545);
            this.Name = "FormDownloadOilsVATInvoices";
            this.Text = "ჩამოტვირთე ნავთობის სპეც ანგარიშ-ფაქტურები";
            this.Activated += new System.EventHandler(this.FormDownloadOilsVATInvoices_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownloadOilsVATInvoices_FormClosing);
            this.Load += new System.EventHandler(this.FormDownloadOilsVATInvoices_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox textBoxServiceUserName;
        private System.Windows.Forms.Button buttonCheckServiceUsers;
        private System.Windows.Forms.Button buttonReceive;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonDownloadWaybills;
        private VELVETRO.DataTreeGridView dataTreeGridView1;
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
        private System.Windows.Forms.CheckBox CheckSavePassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonInDetails;
    }
}
