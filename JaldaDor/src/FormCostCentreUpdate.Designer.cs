namespace JaldaDor
{
    partial class FormCostCentreUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCostCentreUpdate));
            this.labelParent = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCostCentre = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.oucComboButton2 = new VELVETRO.OUCComboButton();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.CostCentreGroup = new System.Windows.Forms.Label();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.oucComboButtonCity = new VELVETRO.OUCComboButton();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxZip = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.comboBoxSalePriceType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(8, 12);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(197, 23);
            this.labelParent.TabIndex = 47;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 234);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(197, 23);
            this.label3.TabIndex = 46;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCostCentre
            // 
            this.textBoxCostCentre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCostCentre.Location = new System.Drawing.Point(211, 41);
            this.textBoxCostCentre.Name = "textBoxCostCentre";
            this.textBoxCostCentre.Size = new System.Drawing.Size(382, 20);
            this.textBoxCostCentre.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 23);
            this.label1.TabIndex = 45;
            this.label1.Text = "Cost centre";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(511, 280);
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
            this.buttonOK.Location = new System.Drawing.Point(421, 280);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // oucComboButton2
            // 
            this.oucComboButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButton2.BackColor = System.Drawing.Color.White;
            this.oucComboButton2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton2.Location = new System.Drawing.Point(211, 67);
            this.oucComboButton2.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton2.Multiline = false;
            this.oucComboButton2.Name = "oucComboButton2";
            this.oucComboButton2.Size = new System.Drawing.Size(382, 23);
            this.oucComboButton2.TabIndex = 1;
            this.oucComboButton2.Tag = "";
            this.toolTip1.SetToolTip(this.oucComboButton2, "The same goods will have common price in the cost centre under within one warehous" +
        "e group.");
            this.oucComboButton2.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton2_OUCComboButtonChanged);
            this.oucComboButton2.Load += new System.EventHandler(this.oucComboButton2_Load);
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAddress.Location = new System.Drawing.Point(211, 96);
            this.textBoxAddress.Multiline = true;
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(382, 43);
            this.textBoxAddress.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 99);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(197, 23);
            this.label2.TabIndex = 49;
            this.label2.Text = "Address";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(211, 12);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(382, 23);
            this.oucComboButton1.TabIndex = 9;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            // 
            // CostCentreGroup
            // 
            this.CostCentreGroup.Location = new System.Drawing.Point(8, 67);
            this.CostCentreGroup.Name = "CostCentreGroup";
            this.CostCentreGroup.Size = new System.Drawing.Size(197, 23);
            this.CostCentreGroup.TabIndex = 51;
            this.CostCentreGroup.Text = "Group";
            this.CostCentreGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(211, 236);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(382, 35);
            this.oucComboButtonComment.TabIndex = 6;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // oucComboButtonCity
            // 
            this.oucComboButtonCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCity.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCity.Location = new System.Drawing.Point(211, 146);
            this.oucComboButtonCity.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCity.Multiline = false;
            this.oucComboButtonCity.Name = "oucComboButtonCity";
            this.oucComboButtonCity.Size = new System.Drawing.Size(382, 23);
            this.oucComboButtonCity.TabIndex = 3;
            this.oucComboButtonCity.Tag = "";
            this.oucComboButtonCity.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCity_OUCComboButtonChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(61, 146);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 23);
            this.label6.TabIndex = 56;
            this.label6.Text = "City";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxZip
            // 
            this.textBoxZip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxZip.Location = new System.Drawing.Point(211, 175);
            this.textBoxZip.MaxLength = 50;
            this.textBoxZip.Name = "textBoxZip";
            this.textBoxZip.Size = new System.Drawing.Size(382, 20);
            this.textBoxZip.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(61, 175);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(144, 23);
            this.label7.TabIndex = 55;
            this.label7.Text = "Zip";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(2, 196);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(203, 39);
            this.label15.TabIndex = 68;
            this.label15.Text = "Items sale price type";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxSalePriceType
            // 
            this.comboBoxSalePriceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSalePriceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSalePriceType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxSalePriceType.FormattingEnabled = true;
            this.comboBoxSalePriceType.Location = new System.Drawing.Point(211, 203);
            this.comboBoxSalePriceType.Name = "comboBoxSalePriceType";
            this.comboBoxSalePriceType.Size = new System.Drawing.Size(383, 24);
            this.comboBoxSalePriceType.TabIndex = 5;
            this.comboBoxSalePriceType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSalePriceType_SelectedIndexChanged);
            // 
            // FormCostCentreUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 317);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.comboBoxSalePriceType);
            this.Controls.Add(this.oucComboButtonCity);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxZip);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.oucComboButton2);
            this.Controls.Add(this.CostCentreGroup);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.oucComboButton1);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCostCentre);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(620, 355);
            this.Name = "FormCostCentreUpdate";
            this.Text = "Cost centre update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCostCentreUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCostCentreUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCostCentreUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCostCentreUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VELVETRO.OUCComboButton oucComboButton1;
        private System.Windows.Forms.Label labelParent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCostCentre;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label label2;
        private VELVETRO.OUCComboButton oucComboButton2;
        private System.Windows.Forms.Label CostCentreGroup;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private VELVETRO.OUCComboButton oucComboButtonCity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxZip;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox comboBoxSalePriceType;
        


    }
}
