namespace JaldaDor
{
    partial class FormCurrenciesUpdate
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label label1;       
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCurrenciesUpdate));
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.oucNumericTextBoxQuantity = new VELVETRO.OUCNumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBoxCurrency = new System.Windows.Forms.PictureBox();
            this.pictureBoxCurrency2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxRegistercurrency = new System.Windows.Forms.PictureBox();
            this.pictureBoxRegistercurrency2 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.labelCurrency2 = new System.Windows.Forms.Label();
            this.labelRegisterCurrency2 = new System.Windows.Forms.Label();
            this.labelRegisterCurrency = new System.Windows.Forms.Label();
            this.dateTimePickerRateDate = new System.Windows.Forms.DateTimePicker();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.oucNumericTextBoxBuyRate = new VELVETRO.OUCNumericTextBox();
            this.oucNumericTextBSaleRate = new VELVETRO.OUCNumericTextBox();
            this.oucNumericTextBoxRate2 = new VELVETRO.OUCNumericTextBox();
            this.oucNumericTextBoxRate = new VELVETRO.OUCNumericTextBox();
            this.oucNumericTextBoxQuantity2 = new VELVETRO.OUCNumericTextBox();
            this.oucImagePicker1 = new VELVETRO.OUCImagePicker();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCurrency2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRegistercurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRegistercurrency2)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(157, 38);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(486, 20);
            this.textBoxName.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 23);
            this.label3.TabIndex = 33;
            this.label3.Text = "Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCode
            // 
            this.textBoxCode.Location = new System.Drawing.Point(157, 12);
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(63, 20);
            this.textBoxCode.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 31;
            this.label1.Text = "Currency";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(559, 180);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 12;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(440, 180);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(119, 27);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // oucNumericTextBoxQuantity
            // 
            this.oucNumericTextBoxQuantity.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxQuantity.Location = new System.Drawing.Point(14, 112);
            this.oucNumericTextBoxQuantity.Name = "oucNumericTextBoxQuantity";
            this.oucNumericTextBoxQuantity.NumericTextBoxChanged = null;
            this.oucNumericTextBoxQuantity.Size = new System.Drawing.Size(98, 24);
            this.oucNumericTextBoxQuantity.TabIndex = 4;
            this.oucNumericTextBoxQuantity.Tag = "0";
            this.toolTip1.SetToolTip(this.oucNumericTextBoxQuantity, "1111");
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(407, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(151, 23);
            this.label2.TabIndex = 35;
            this.label2.Text = "Image";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBoxCurrency
            // 
            this.pictureBoxCurrency.Location = new System.Drawing.Point(159, 112);
            this.pictureBoxCurrency.Name = "pictureBoxCurrency";
            this.pictureBoxCurrency.Size = new System.Drawing.Size(27, 24);
            this.pictureBoxCurrency.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxCurrency.TabIndex = 36;
            this.pictureBoxCurrency.TabStop = false;
            // 
            // pictureBoxCurrency2
            // 
            this.pictureBoxCurrency2.Location = new System.Drawing.Point(159, 142);
            this.pictureBoxCurrency2.Name = "pictureBoxCurrency2";
            this.pictureBoxCurrency2.Size = new System.Drawing.Size(27, 24);
            this.pictureBoxCurrency2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxCurrency2.TabIndex = 37;
            this.pictureBoxCurrency2.TabStop = false;
            // 
            // pictureBoxRegistercurrency
            // 
            this.pictureBoxRegistercurrency.Location = new System.Drawing.Point(369, 112);
            this.pictureBoxRegistercurrency.Name = "pictureBoxRegistercurrency";
            this.pictureBoxRegistercurrency.Size = new System.Drawing.Size(27, 24);
            this.pictureBoxRegistercurrency.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxRegistercurrency.TabIndex = 38;
            this.pictureBoxRegistercurrency.TabStop = false;
            // 
            // pictureBoxRegistercurrency2
            // 
            this.pictureBoxRegistercurrency2.Location = new System.Drawing.Point(369, 142);
            this.pictureBoxRegistercurrency2.Name = "pictureBoxRegistercurrency2";
            this.pictureBoxRegistercurrency2.Size = new System.Drawing.Size(27, 24);
            this.pictureBoxRegistercurrency2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxRegistercurrency2.TabIndex = 39;
            this.pictureBoxRegistercurrency2.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(201, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 40;
            this.label4.Text = "=";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(201, 146);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(13, 13);
            this.label5.TabIndex = 41;
            this.label5.Text = "=";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelCurrency
            // 
            this.labelCurrency.Location = new System.Drawing.Point(118, 112);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Size = new System.Drawing.Size(40, 19);
            this.labelCurrency.TabIndex = 42;
            this.labelCurrency.Text = "CUR";
            this.labelCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCurrency2
            // 
            this.labelCurrency2.Location = new System.Drawing.Point(118, 146);
            this.labelCurrency2.Name = "labelCurrency2";
            this.labelCurrency2.Size = new System.Drawing.Size(40, 15);
            this.labelCurrency2.TabIndex = 43;
            this.labelCurrency2.Text = "CUR";
            this.labelCurrency2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelRegisterCurrency2
            // 
            this.labelRegisterCurrency2.Location = new System.Drawing.Point(321, 146);
            this.labelRegisterCurrency2.Name = "labelRegisterCurrency2";
            this.labelRegisterCurrency2.Size = new System.Drawing.Size(40, 15);
            this.labelRegisterCurrency2.TabIndex = 45;
            this.labelRegisterCurrency2.Text = "CUR";
            this.labelRegisterCurrency2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelRegisterCurrency
            // 
            this.labelRegisterCurrency.Location = new System.Drawing.Point(321, 116);
            this.labelRegisterCurrency.Name = "labelRegisterCurrency";
            this.labelRegisterCurrency.Size = new System.Drawing.Size(40, 15);
            this.labelRegisterCurrency.TabIndex = 44;
            this.labelRegisterCurrency.Text = "CUR";
            this.labelRegisterCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateTimePickerRateDate
            // 
            this.dateTimePickerRateDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerRateDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerRateDate.Location = new System.Drawing.Point(299, 68);
            this.dateTimePickerRateDate.Name = "dateTimePickerRateDate";
            this.dateTimePickerRateDate.Size = new System.Drawing.Size(131, 23);
            this.dateTimePickerRateDate.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(17, 68);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(276, 23);
            this.label11.TabIndex = 53;
            this.label11.Text = "Date for currency rate";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox1.Location = new System.Drawing.Point(14, 168);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(420, 41);
            this.checkBox1.TabIndex = 10;
            this.checkBox1.Text = "Auto calculate rate for second register currency";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(530, 88);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(116, 21);
            this.label9.TabIndex = 49;
            this.label9.Text = "Sale rate";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(417, 88);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 21);
            this.label8.TabIndex = 48;
            this.label8.Text = "Buy rate";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(217, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(98, 21);
            this.label7.TabIndex = 47;
            this.label7.Text = "Rate";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(14, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(98, 21);
            this.label6.TabIndex = 46;
            this.label6.Text = "Quantity";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oucNumericTextBoxBuyRate
            // 
            this.oucNumericTextBoxBuyRate.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxBuyRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxBuyRate.Location = new System.Drawing.Point(423, 112);
            this.oucNumericTextBoxBuyRate.Name = "oucNumericTextBoxBuyRate";
            this.oucNumericTextBoxBuyRate.NumericTextBoxChanged = null;
            this.oucNumericTextBoxBuyRate.Size = new System.Drawing.Size(98, 24);
            this.oucNumericTextBoxBuyRate.TabIndex = 6;
            // 
            // oucNumericTextBSaleRate
            // 
            this.oucNumericTextBSaleRate.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBSaleRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBSaleRate.Location = new System.Drawing.Point(538, 112);
            this.oucNumericTextBSaleRate.Name = "oucNumericTextBSaleRate";
            this.oucNumericTextBSaleRate.NumericTextBoxChanged = null;
            this.oucNumericTextBSaleRate.Size = new System.Drawing.Size(98, 24);
            this.oucNumericTextBSaleRate.TabIndex = 7;
            // 
            // oucNumericTextBoxRate2
            // 
            this.oucNumericTextBoxRate2.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxRate2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxRate2.Location = new System.Drawing.Point(220, 142);
            this.oucNumericTextBoxRate2.Name = "oucNumericTextBoxRate2";
            this.oucNumericTextBoxRate2.NumericTextBoxChanged = null;
            this.oucNumericTextBoxRate2.Size = new System.Drawing.Size(98, 24);
            this.oucNumericTextBoxRate2.TabIndex = 9;
            // 
            // oucNumericTextBoxRate
            // 
            this.oucNumericTextBoxRate.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxRate.Location = new System.Drawing.Point(220, 112);
            this.oucNumericTextBoxRate.Name = "oucNumericTextBoxRate";
            this.oucNumericTextBoxRate.NumericTextBoxChanged = null;
            this.oucNumericTextBoxRate.Size = new System.Drawing.Size(98, 24);
            this.oucNumericTextBoxRate.TabIndex = 5;
            this.oucNumericTextBoxRate.Tag = "1";
            // 
            // oucNumericTextBoxQuantity2
            // 
            this.oucNumericTextBoxQuantity2.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxQuantity2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxQuantity2.Location = new System.Drawing.Point(14, 142);
            this.oucNumericTextBoxQuantity2.Name = "oucNumericTextBoxQuantity2";
            this.oucNumericTextBoxQuantity2.NumericTextBoxChanged = null;
            this.oucNumericTextBoxQuantity2.Size = new System.Drawing.Size(98, 24);
            this.oucNumericTextBoxQuantity2.TabIndex = 8;
            // 
            // oucImagePicker1
            // 
            this.oucImagePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.oucImagePicker1.BackColor = System.Drawing.Color.White;
            this.oucImagePicker1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.oucImagePicker1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oucImagePicker1.Location = new System.Drawing.Point(568, 12);
            this.oucImagePicker1.Name = "oucImagePicker1";
            this.oucImagePicker1.Size = new System.Drawing.Size(73, 23);
            this.oucImagePicker1.TabIndex = 1;
            this.oucImagePicker1.OUCImagePickerChanged += new VELVETRO.OUCImagePickerEventHandler(this.oucImagePicker1_OUCImagePickerChanged);
            // 
            // FormCurrenciesUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 210);
            this.Controls.Add(this.oucNumericTextBoxQuantity);
            this.Controls.Add(this.oucNumericTextBoxBuyRate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.oucNumericTextBSaleRate);
            this.Controls.Add(this.oucImagePicker1);
            this.Controls.Add(this.oucNumericTextBoxRate2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.oucNumericTextBoxRate);
            this.Controls.Add(this.oucNumericTextBoxQuantity2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateTimePickerRateDate);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.pictureBoxCurrency);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.pictureBoxCurrency2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.pictureBoxRegistercurrency);
            this.Controls.Add(this.labelRegisterCurrency2);
            this.Controls.Add(this.pictureBoxRegistercurrency2);
            this.Controls.Add(this.labelRegisterCurrency);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelCurrency2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelCurrency);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(669, 248);
            this.Name = "FormCurrenciesUpdate";
            this.Text = "Currency Update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCurrenciesUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCurrenciesUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCurrenciesUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCurrenciesUpdate_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCurrency2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRegistercurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRegistercurrency2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBoxCurrency;
        private System.Windows.Forms.PictureBox pictureBoxCurrency2;
        private System.Windows.Forms.PictureBox pictureBoxRegistercurrency;
        private System.Windows.Forms.PictureBox pictureBoxRegistercurrency2;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxQuantity2;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxRate;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxRate2;
        private VELVETRO.OUCNumericTextBox oucNumericTextBSaleRate;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxBuyRate;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxQuantity;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelCurrency;
        private System.Windows.Forms.Label labelCurrency2;
        private System.Windows.Forms.Label labelRegisterCurrency2;
        private System.Windows.Forms.Label labelRegisterCurrency;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private VELVETRO.OUCImagePicker oucImagePicker1;
        private System.Windows.Forms.DateTimePicker dateTimePickerRateDate;
        private System.Windows.Forms.Label label11;
    }//FormCurrenciesUpdate
}//namespace
