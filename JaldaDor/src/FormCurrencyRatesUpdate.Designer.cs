namespace JaldaDor
{
    partial class FormCurrencyRatesUpdate
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox comboBoxOA_CurrenciesID;
        private System.Windows.Forms.Label labelOA_CurrenciesID;
        private System.Windows.Forms.DateTimePicker dateTimePickerRateDate;
        private System.Windows.Forms.Label labelRateDate;
        private System.Windows.Forms.TextBox textBoxNumberOfUnits;
        private System.Windows.Forms.Label labelNumberOfUnits;
        private System.Windows.Forms.TextBox textBoxRate;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.TextBox textBoxRateBuy;
        private System.Windows.Forms.Label labelRateBuy;
        private System.Windows.Forms.TextBox textBoxRateSale;
        private System.Windows.Forms.Label labelRateSale;
        private System.Windows.Forms.TextBox textBoxNumberOfUnits2;
        private System.Windows.Forms.Label labelNumberOfUnits2;
        private System.Windows.Forms.TextBox textBoxRate2;
        private System.Windows.Forms.Label labelRate2;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBoxOA_CurrenciesID = new System.Windows.Forms.ComboBox();
            this.labelOA_CurrenciesID = new System.Windows.Forms.Label();
            this.dateTimePickerRateDate = new System.Windows.Forms.DateTimePicker();
            this.labelRateDate = new System.Windows.Forms.Label();
            this.textBoxNumberOfUnits = new System.Windows.Forms.TextBox();
            this.labelNumberOfUnits = new System.Windows.Forms.Label();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.labelRate = new System.Windows.Forms.Label();
            this.textBoxRateBuy = new System.Windows.Forms.TextBox();
            this.labelRateBuy = new System.Windows.Forms.Label();
            this.textBoxRateSale = new System.Windows.Forms.TextBox();
            this.labelRateSale = new System.Windows.Forms.Label();
            this.textBoxNumberOfUnits2 = new System.Windows.Forms.TextBox();
            this.labelNumberOfUnits2 = new System.Windows.Forms.Label();
            this.textBoxRate2 = new System.Windows.Forms.TextBox();
            this.labelRate2 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelOA_CurrenciesID
            // 
            this.labelOA_CurrenciesID.Location = new System.Drawing.Point(10, 13);
            this.labelOA_CurrenciesID.Name = "labelOA_CurrenciesID";
            this.labelOA_CurrenciesID.Size = new System.Drawing.Size(126, 23);
            this.labelOA_CurrenciesID.Text = "Currency";
            this.labelOA_CurrenciesID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_CurrenciesID
            // 
            this.comboBoxOA_CurrenciesID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_CurrenciesID.Location = new System.Drawing.Point(144, 13);
            this.comboBoxOA_CurrenciesID.Name = "comboBoxOA_CurrenciesID";
            this.comboBoxOA_CurrenciesID.Size = new System.Drawing.Size(322, 20);
            this.comboBoxOA_CurrenciesID.TabIndex = 0;
            this.comboBoxOA_CurrenciesID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelRateDate
            // 
            this.labelRateDate.Location = new System.Drawing.Point(10, 45);
            this.labelRateDate.Name = "labelRateDate";
            this.labelRateDate.Size = new System.Drawing.Size(126, 23);
            this.labelRateDate.Text = "Date";
            this.labelRateDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerRateDate
            // 
            this.dateTimePickerRateDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerRateDate.Location = new System.Drawing.Point(144, 45);
            this.dateTimePickerRateDate.Name = "dateTimePickerRateDate";
            this.dateTimePickerRateDate.Size = new System.Drawing.Size(322, 20);
            this.dateTimePickerRateDate.TabIndex = 1;
            this.dateTimePickerRateDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // labelNumberOfUnits
            // 
            this.labelNumberOfUnits.Location = new System.Drawing.Point(10, 77);
            this.labelNumberOfUnits.Name = "labelNumberOfUnits";
            this.labelNumberOfUnits.Size = new System.Drawing.Size(126, 23);
            this.labelNumberOfUnits.Text = "Units";
            this.labelNumberOfUnits.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNumberOfUnits
            // 
            this.textBoxNumberOfUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNumberOfUnits.Location = new System.Drawing.Point(144, 77);
            this.textBoxNumberOfUnits.Name = "textBoxNumberOfUnits";
            this.textBoxNumberOfUnits.Size = new System.Drawing.Size(322, 20);
            this.textBoxNumberOfUnits.TabIndex = 2;
            // 
            // labelRate
            // 
            this.labelRate.Location = new System.Drawing.Point(10, 109);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(126, 23);
            this.labelRate.Text = "Rate";
            this.labelRate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxRate
            // 
            this.textBoxRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRate.Location = new System.Drawing.Point(144, 109);
            this.textBoxRate.Name = "textBoxRate";
            this.textBoxRate.Size = new System.Drawing.Size(322, 20);
            this.textBoxRate.TabIndex = 3;
            // 
            // labelRateBuy
            // 
            this.labelRateBuy.Location = new System.Drawing.Point(10, 141);
            this.labelRateBuy.Name = "labelRateBuy";
            this.labelRateBuy.Size = new System.Drawing.Size(126, 23);
            this.labelRateBuy.Text = "Buy rate";
            this.labelRateBuy.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxRateBuy
            // 
            this.textBoxRateBuy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRateBuy.Location = new System.Drawing.Point(144, 141);
            this.textBoxRateBuy.Name = "textBoxRateBuy";
            this.textBoxRateBuy.Size = new System.Drawing.Size(322, 20);
            this.textBoxRateBuy.TabIndex = 4;
            // 
            // labelRateSale
            // 
            this.labelRateSale.Location = new System.Drawing.Point(10, 173);
            this.labelRateSale.Name = "labelRateSale";
            this.labelRateSale.Size = new System.Drawing.Size(126, 23);
            this.labelRateSale.Text = "Sale rate";
            this.labelRateSale.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxRateSale
            // 
            this.textBoxRateSale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRateSale.Location = new System.Drawing.Point(144, 173);
            this.textBoxRateSale.Name = "textBoxRateSale";
            this.textBoxRateSale.Size = new System.Drawing.Size(322, 20);
            this.textBoxRateSale.TabIndex = 5;
            // 
            // labelNumberOfUnits2
            // 
            this.labelNumberOfUnits2.Location = new System.Drawing.Point(10, 205);
            this.labelNumberOfUnits2.Name = "labelNumberOfUnits2";
            this.labelNumberOfUnits2.Size = new System.Drawing.Size(126, 23);
            this.labelNumberOfUnits2.Text = "Units 2";
            this.labelNumberOfUnits2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNumberOfUnits2
            // 
            this.textBoxNumberOfUnits2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNumberOfUnits2.Location = new System.Drawing.Point(144, 205);
            this.textBoxNumberOfUnits2.Name = "textBoxNumberOfUnits2";
            this.textBoxNumberOfUnits2.Size = new System.Drawing.Size(322, 20);
            this.textBoxNumberOfUnits2.TabIndex = 6;
            // 
            // labelRate2
            // 
            this.labelRate2.Location = new System.Drawing.Point(10, 237);
            this.labelRate2.Name = "labelRate2";
            this.labelRate2.Size = new System.Drawing.Size(126, 23);
            this.labelRate2.Text = "Rate 2";
            this.labelRate2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxRate2
            // 
            this.textBoxRate2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRate2.Location = new System.Drawing.Point(144, 237);
            this.textBoxRate2.Name = "textBoxRate2";
            this.textBoxRate2.Size = new System.Drawing.Size(322, 20);
            this.textBoxRate2.TabIndex = 7;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(295, 273);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(384, 273);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormCurrencyRatesUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 309);
            this.Controls.Add(this.comboBoxOA_CurrenciesID);
            this.Controls.Add(this.labelOA_CurrenciesID);
            this.Controls.Add(this.dateTimePickerRateDate);
            this.Controls.Add(this.labelRateDate);
            this.Controls.Add(this.textBoxNumberOfUnits);
            this.Controls.Add(this.labelNumberOfUnits);
            this.Controls.Add(this.textBoxRate);
            this.Controls.Add(this.labelRate);
            this.Controls.Add(this.textBoxRateBuy);
            this.Controls.Add(this.labelRateBuy);
            this.Controls.Add(this.textBoxRateSale);
            this.Controls.Add(this.labelRateSale);
            this.Controls.Add(this.textBoxNumberOfUnits2);
            this.Controls.Add(this.labelNumberOfUnits2);
            this.Controls.Add(this.textBoxRate2);
            this.Controls.Add(this.labelRate2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(494, 348);
            this.Name = "FormCurrencyRatesUpdate";
            this.Text = "Currency rate update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCurrencyRatesUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCurrencyRatesUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCurrencyRatesUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCurrencyRatesUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
