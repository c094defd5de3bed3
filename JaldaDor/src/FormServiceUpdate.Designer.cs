using System;
using VELVETRO;

namespace JaldaDor
{
    partial class FormServiceUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JaldaDor.FormServiceUpdate));
            this.label14 = new System.Windows.Forms.Label();
            this.oucNumericTextBoxSalePrice = new VELVETRO.OUCNumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxID = new System.Windows.Forms.TextBox();
            this.oucComboButtonUnit = new VELVETRO.OUCComboButton();
            this.label4 = new System.Windows.Forms.Label();
            this.oucComboButtonExpenseAccountForServicePurchase = new VELVETRO.OUCComboButton();
            this.oucComboButtonGroupCode = new VELVETRO.OUCComboButton();
            this.label11 = new System.Windows.Forms.Label();
            this.dateTimePickerCloseDate = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.oucComboButtonCurrency = new VELVETRO.OUCComboButton();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxVATType = new System.Windows.Forms.ComboBox();
            this.oucComboButtonCommnet = new VELVETRO.OUCComboButton();
            this.label19 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.oucComboButtonCostUnitCode = new VELVETRO.OUCComboButton();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxGroup = new System.Windows.Forms.TextBox();
            this.textBoxCostUnit = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(67, 138);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(239, 23);
            this.label14.TabIndex = 164;
            this.label14.Text = "Sale price";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucNumericTextBoxSalePrice
            // 
            this.oucNumericTextBoxSalePrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucNumericTextBoxSalePrice.BackColor = System.Drawing.Color.White;
            this.oucNumericTextBoxSalePrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucNumericTextBoxSalePrice.Location = new System.Drawing.Point(317, 136);
            this.oucNumericTextBoxSalePrice.Name = "oucNumericTextBoxSalePrice";
            this.oucNumericTextBoxSalePrice.NumericTextBoxChanged = null;
            this.oucNumericTextBoxSalePrice.Size = new System.Drawing.Size(105, 24);
            this.oucNumericTextBoxSalePrice.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(301, 23);
            this.label2.TabIndex = 163;
            this.label2.Text = "Register minimum unit";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(151, 38);
            this.textBoxName.Multiline = true;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(358, 43);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxName_KeyPress);
            this.textBoxName.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.textBoxName_PreviewKeyDown);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 23);
            this.label3.TabIndex = 162;
            this.label3.Text = "Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCode
            // 
            this.textBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCode.Location = new System.Drawing.Point(151, 12);
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(231, 20);
            this.textBoxCode.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 161;
            this.label1.Text = "Code";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(431, 296);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 11;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(342, 296);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxID
            // 
            this.textBoxID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxID.ForeColor = System.Drawing.SystemColors.GrayText;
            this.textBoxID.Location = new System.Drawing.Point(419, 12);
            this.textBoxID.Multiline = true;
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.ReadOnly = true;
            this.textBoxID.Size = new System.Drawing.Size(91, 23);
            this.textBoxID.TabIndex = 229;
            this.textBoxID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.textBoxID, "OA_ItemsID");
            // 
            // oucComboButtonUnit
            // 
            this.oucComboButtonUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonUnit.BackColor = System.Drawing.Color.White;
            this.oucComboButtonUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonUnit.Location = new System.Drawing.Point(317, 84);
            this.oucComboButtonUnit.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonUnit.Multiline = false;
            this.oucComboButtonUnit.Name = "oucComboButtonUnit";
            this.oucComboButtonUnit.Size = new System.Drawing.Size(192, 23);
            this.oucComboButtonUnit.TabIndex = 2;
            this.oucComboButtonUnit.Tag = "";
            this.oucComboButtonUnit.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonUnit_OUCComboButtonChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(301, 23);
            this.label4.TabIndex = 166;
            this.label4.Text = "Expense account for service purchase";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonExpenseAccountForServicePurchase
            // 
            this.oucComboButtonExpenseAccountForServicePurchase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonExpenseAccountForServicePurchase.BackColor = System.Drawing.Color.White;
            this.oucComboButtonExpenseAccountForServicePurchase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonExpenseAccountForServicePurchase.Location = new System.Drawing.Point(317, 110);
            this.oucComboButtonExpenseAccountForServicePurchase.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonExpenseAccountForServicePurchase.Multiline = false;
            this.oucComboButtonExpenseAccountForServicePurchase.Name = "oucComboButtonExpenseAccountForServicePurchase";
            this.oucComboButtonExpenseAccountForServicePurchase.Size = new System.Drawing.Size(192, 23);
            this.oucComboButtonExpenseAccountForServicePurchase.TabIndex = 3;
            this.oucComboButtonExpenseAccountForServicePurchase.Tag = "";
            this.oucComboButtonExpenseAccountForServicePurchase.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonExpenseAccountForServicePurchase_OUCComboButtonChanged);
            // 
            // oucComboButtonGroupCode
            // 
            this.oucComboButtonGroupCode.BackColor = System.Drawing.Color.White;
            this.oucComboButtonGroupCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonGroupCode.Location = new System.Drawing.Point(317, 163);
            this.oucComboButtonGroupCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonGroupCode.Multiline = false;
            this.oucComboButtonGroupCode.Name = "oucComboButtonGroupCode";
            this.oucComboButtonGroupCode.Size = new System.Drawing.Size(140, 23);
            this.oucComboButtonGroupCode.TabIndex = 6;
            this.oucComboButtonGroupCode.Tag = "";
            this.oucComboButtonGroupCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonGroupCode_OUCComboButtonChanged);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(64, 163);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(242, 23);
            this.label11.TabIndex = 168;
            this.label11.Text = "Group";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerCloseDate
            // 
            this.dateTimePickerCloseDate.Checked = false;
            this.dateTimePickerCloseDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerCloseDate.Location = new System.Drawing.Point(320, 190);
            this.dateTimePickerCloseDate.Name = "dateTimePickerCloseDate";
            this.dateTimePickerCloseDate.ShowCheckBox = true;
            this.dateTimePickerCloseDate.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerCloseDate.TabIndex = 7;
            this.dateTimePickerCloseDate.ValueChanged += new System.EventHandler(this.dateTimePickerCloseDate_ValueChanged);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(220)))), ((int)(((byte)(222)))));
            this.label5.Location = new System.Drawing.Point(34, 189);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(272, 23);
            this.label5.TabIndex = 178;
            this.label5.Text = "Close date";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonCurrency
            // 
            this.oucComboButtonCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCurrency.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCurrency.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCurrency.Location = new System.Drawing.Point(426, 137);
            this.oucComboButtonCurrency.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCurrency.Multiline = false;
            this.oucComboButtonCurrency.Name = "oucComboButtonCurrency";
            this.oucComboButtonCurrency.Size = new System.Drawing.Size(83, 23);
            this.oucComboButtonCurrency.TabIndex = 5;
            this.oucComboButtonCurrency.Tag = "";
            this.oucComboButtonCurrency.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCurrency_OUCComboButtonChanged);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(162, 212);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(144, 25);
            this.label13.TabIndex = 214;
            this.label13.Text = "VAT type";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxVATType
            // 
            this.comboBoxVATType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxVATType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVATType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxVATType.FormattingEnabled = true;
            this.comboBoxVATType.Location = new System.Drawing.Point(317, 213);
            this.comboBoxVATType.Name = "comboBoxVATType";
            this.comboBoxVATType.Size = new System.Drawing.Size(192, 24);
            this.comboBoxVATType.TabIndex = 8;
            // 
            // oucComboButtonCommnet
            // 
            this.oucComboButtonCommnet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCommnet.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCommnet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCommnet.Location = new System.Drawing.Point(151, 267);
            this.oucComboButtonCommnet.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCommnet.Multiline = true;
            this.oucComboButtonCommnet.Name = "oucComboButtonCommnet";
            this.oucComboButtonCommnet.Size = new System.Drawing.Size(358, 26);
            this.oucComboButtonCommnet.TabIndex = 215;
            this.oucComboButtonCommnet.Tag = "";
            this.oucComboButtonCommnet.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCommnet_OUCComboButtonChanged);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(7, 271);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(144, 26);
            this.label19.TabIndex = 216;
            this.label19.Text = "Comment";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label53
            // 
            this.label53.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label53.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label53.Location = new System.Drawing.Point(388, 12);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(28, 23);
            this.label53.TabIndex = 228;
            this.label53.Text = "ID";
            this.label53.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label53.Visible = false;
            // 
            // oucComboButtonCostUnitCode
            // 
            this.oucComboButtonCostUnitCode.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCostUnitCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostUnitCode.Location = new System.Drawing.Point(317, 240);
            this.oucComboButtonCostUnitCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostUnitCode.Multiline = false;
            this.oucComboButtonCostUnitCode.Name = "oucComboButtonCostUnitCode";
            this.oucComboButtonCostUnitCode.Size = new System.Drawing.Size(140, 23);
            this.oucComboButtonCostUnitCode.TabIndex = 9;
            this.oucComboButtonCostUnitCode.Tag = "";
            this.oucComboButtonCostUnitCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostUnit_OUCComboButtonChanged);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(5, 240);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(301, 23);
            this.label16.TabIndex = 231;
            this.label16.Text = "Cost unit";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxGroup
            // 
            this.textBoxGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxGroup.BackColor = System.Drawing.Color.White;
            this.textBoxGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxGroup.Location = new System.Drawing.Point(460, 163);
            this.textBoxGroup.MaxLength = 255;
            this.textBoxGroup.Name = "textBoxGroup";
            this.textBoxGroup.ReadOnly = true;
            this.textBoxGroup.Size = new System.Drawing.Size(49, 20);
            this.textBoxGroup.TabIndex = 233;
            this.textBoxGroup.TabStop = false;
            // 
            // textBoxCostUnit
            // 
            this.textBoxCostUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCostUnit.BackColor = System.Drawing.Color.White;
            this.textBoxCostUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCostUnit.Location = new System.Drawing.Point(460, 240);
            this.textBoxCostUnit.MaxLength = 255;
            this.textBoxCostUnit.Name = "textBoxCostUnit";
            this.textBoxCostUnit.ReadOnly = true;
            this.textBoxCostUnit.Size = new System.Drawing.Size(49, 20);
            this.textBoxCostUnit.TabIndex = 232;
            this.textBoxCostUnit.TabStop = false;
            // 
            // FormServiceUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 327);
            this.Controls.Add(this.textBoxGroup);
            this.Controls.Add(this.textBoxCostUnit);
            this.Controls.Add(this.oucComboButtonCostUnitCode);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.textBoxID);
            this.Controls.Add(this.label53);
            this.Controls.Add(this.oucComboButtonCommnet);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.comboBoxVATType);
            this.Controls.Add(this.oucComboButtonCurrency);
            this.Controls.Add(this.dateTimePickerCloseDate);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.oucComboButtonGroupCode);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.oucComboButtonExpenseAccountForServicePurchase);
            this.Controls.Add(this.oucComboButtonUnit);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.oucNumericTextBoxSalePrice);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(534, 365);
            this.Name = "FormServiceUpdate";
            this.Text = "Service update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormServiceUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormServiceUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormServiceUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormServiceUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label14;
        private VELVETRO.OUCNumericTextBox oucNumericTextBoxSalePrice;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private OUCComboButton oucComboButtonUnit;
        private System.Windows.Forms.Label label4;
        private OUCComboButton oucComboButtonExpenseAccountForServicePurchase;
        private OUCComboButton oucComboButtonGroupCode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.DateTimePicker dateTimePickerCloseDate;
        private System.Windows.Forms.Label label5;
        private OUCComboButton oucComboButtonCurrency;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboBoxVATType;
        private OUCComboButton oucComboButtonCommnet;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox textBoxID;
        private System.Windows.Forms.Label label53;
        private OUCComboButton oucComboButtonCostUnitCode;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxGroup;
        private System.Windows.Forms.TextBox textBoxCostUnit;
    }
}
