namespace MelroRo
{
    partial class FormTaskMenuUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTaskMenuUpdate));
            this.labelParent = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonOpenMacro = new System.Windows.Forms.Button();
            this.checkBoxIsSeparator = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxGUID = new System.Windows.Forms.TextBox();
            this.comboBoxDLL = new System.Windows.Forms.ComboBox();
            this.comboBoxFormName = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.comboBoxMacroDLL = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxMacro = new System.Windows.Forms.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.textBoxViewUpdateMacro = new System.Windows.Forms.TextBox();
            this.checkBoxCreateMacro = new System.Windows.Forms.CheckBox();
            this.comboBoxView = new System.Windows.Forms.ComboBox();
            this.comboBoxViewDLL = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.comboBoxGroupDLL = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDownSequenceNUmber = new System.Windows.Forms.NumericUpDown();
            this.oucImagePicker1 = new VELVETRO.OUCImagePicker();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSequenceNUmber)).BeginInit();
            this.SuspendLayout();
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(7, 6);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(144, 23);
            this.labelParent.TabIndex = 55;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxName.Location = new System.Drawing.Point(157, 35);
            this.textBoxName.Multiline = true;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(344, 23);
            this.textBoxName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 53;
            this.label1.Text = "Menu text";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(429, 304);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(328, 304);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(102, 27);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonOpenMacro
            // 
            this.buttonOpenMacro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpenMacro.Enabled = false;
            this.buttonOpenMacro.Image = global::MelroRo.Properties.Resources.OA_MacroCode;
            this.buttonOpenMacro.Location = new System.Drawing.Point(457, 63);
            this.buttonOpenMacro.Name = "buttonOpenMacro";
            this.buttonOpenMacro.Size = new System.Drawing.Size(29, 24);
            this.buttonOpenMacro.TabIndex = 65;
            this.toolTip1.SetToolTip(this.buttonOpenMacro, "Open macro");
            this.buttonOpenMacro.UseVisualStyleBackColor = true;
            this.buttonOpenMacro.Click += new System.EventHandler(this.buttonOpenMacro_Click);
            // 
            // checkBoxIsSeparator
            // 
            this.checkBoxIsSeparator.AutoSize = true;
            this.checkBoxIsSeparator.Location = new System.Drawing.Point(157, 66);
            this.checkBoxIsSeparator.Name = "checkBoxIsSeparator";
            this.checkBoxIsSeparator.Size = new System.Drawing.Size(110, 17);
            this.checkBoxIsSeparator.TabIndex = 1;
            this.checkBoxIsSeparator.Text = "Menu is separator";
            this.checkBoxIsSeparator.UseVisualStyleBackColor = true;
            this.checkBoxIsSeparator.CheckedChanged += new System.EventHandler(this.checkBoxIsSeparator_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(139, 23);
            this.label2.TabIndex = 57;
            this.label2.Text = "DLL name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(139, 23);
            this.label3.TabIndex = 58;
            this.label3.Text = "Form name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 231);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 23);
            this.label4.TabIndex = 59;
            this.label4.Text = "GUID";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 264);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 23);
            this.label5.TabIndex = 60;
            this.label5.Text = "Image";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxGUID
            // 
            this.textBoxGUID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxGUID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxGUID.Location = new System.Drawing.Point(155, 231);
            this.textBoxGUID.Multiline = true;
            this.textBoxGUID.Name = "textBoxGUID";
            this.textBoxGUID.Size = new System.Drawing.Size(344, 23);
            this.textBoxGUID.TabIndex = 3;
            // 
            // comboBoxDLL
            // 
            this.comboBoxDLL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDLL.FormattingEnabled = true;
            this.comboBoxDLL.Location = new System.Drawing.Point(149, 6);
            this.comboBoxDLL.Name = "comboBoxDLL";
            this.comboBoxDLL.Size = new System.Drawing.Size(332, 21);
            this.comboBoxDLL.TabIndex = 0;
            this.comboBoxDLL.DropDown += new System.EventHandler(this.comboBoxDLL_DropDown);
            // 
            // comboBoxFormName
            // 
            this.comboBoxFormName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFormName.FormattingEnabled = true;
            this.comboBoxFormName.Location = new System.Drawing.Point(149, 31);
            this.comboBoxFormName.Name = "comboBoxFormName";
            this.comboBoxFormName.Size = new System.Drawing.Size(332, 21);
            this.comboBoxFormName.TabIndex = 1;
            this.comboBoxFormName.DropDown += new System.EventHandler(this.comboBoxFormName_DropDown);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(12, 93);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(500, 126);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.comboBoxDLL);
            this.tabPage1.Controls.Add(this.comboBoxFormName);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.ImageIndex = 1;
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(492, 99);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "DLL";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.comboBoxMacroDLL);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.comboBoxMacro);
            this.tabPage2.ImageIndex = 0;
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(492, 99);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Macro";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // comboBoxMacroDLL
            // 
            this.comboBoxMacroDLL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMacroDLL.FormattingEnabled = true;
            this.comboBoxMacroDLL.Location = new System.Drawing.Point(296, 6);
            this.comboBoxMacroDLL.Name = "comboBoxMacroDLL";
            this.comboBoxMacroDLL.Size = new System.Drawing.Size(190, 21);
            this.comboBoxMacroDLL.TabIndex = 58;
            this.comboBoxMacroDLL.DropDown += new System.EventHandler(this.comboBoxMacroDLL_DropDown);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(281, 22);
            this.label6.TabIndex = 59;
            this.label6.Text = "DLL name for translate";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxMacro
            // 
            this.comboBoxMacro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMacro.FormattingEnabled = true;
            this.comboBoxMacro.Location = new System.Drawing.Point(4, 32);
            this.comboBoxMacro.Name = "comboBoxMacro";
            this.comboBoxMacro.Size = new System.Drawing.Size(481, 21);
            this.comboBoxMacro.TabIndex = 0;
            this.comboBoxMacro.DropDown += new System.EventHandler(this.comboBoxMacro_DropDown);
            this.comboBoxMacro.SelectedIndexChanged += new System.EventHandler(this.comboBoxMacro_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.buttonOpenMacro);
            this.tabPage3.Controls.Add(this.textBoxViewUpdateMacro);
            this.tabPage3.Controls.Add(this.checkBoxCreateMacro);
            this.tabPage3.Controls.Add(this.comboBoxView);
            this.tabPage3.Controls.Add(this.comboBoxViewDLL);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.ImageIndex = 2;
            this.tabPage3.Location = new System.Drawing.Point(4, 23);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(492, 99);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "View";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // textBoxViewUpdateMacro
            // 
            this.textBoxViewUpdateMacro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxViewUpdateMacro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxViewUpdateMacro.Location = new System.Drawing.Point(296, 63);
            this.textBoxViewUpdateMacro.Multiline = true;
            this.textBoxViewUpdateMacro.Name = "textBoxViewUpdateMacro";
            this.textBoxViewUpdateMacro.Size = new System.Drawing.Size(160, 23);
            this.textBoxViewUpdateMacro.TabIndex = 64;
            this.textBoxViewUpdateMacro.Leave += new System.EventHandler(this.textBoxViewUpdateMacro_Leave);
            // 
            // checkBoxCreateMacro
            // 
            this.checkBoxCreateMacro.Location = new System.Drawing.Point(9, 60);
            this.checkBoxCreateMacro.Name = "checkBoxCreateMacro";
            this.checkBoxCreateMacro.Size = new System.Drawing.Size(278, 34);
            this.checkBoxCreateMacro.TabIndex = 63;
            this.checkBoxCreateMacro.Text = "View update macro";
            this.checkBoxCreateMacro.UseVisualStyleBackColor = true;
            this.checkBoxCreateMacro.CheckedChanged += new System.EventHandler(this.checkBoxCreateMacro_CheckedChanged);
            // 
            // comboBoxView
            // 
            this.comboBoxView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxView.FormattingEnabled = true;
            this.comboBoxView.Location = new System.Drawing.Point(6, 33);
            this.comboBoxView.Name = "comboBoxView";
            this.comboBoxView.Size = new System.Drawing.Size(481, 21);
            this.comboBoxView.TabIndex = 62;
            this.comboBoxView.DropDown += new System.EventHandler(this.comboBoxView_DropDown);
            // 
            // comboBoxViewDLL
            // 
            this.comboBoxViewDLL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxViewDLL.FormattingEnabled = true;
            this.comboBoxViewDLL.Location = new System.Drawing.Point(296, 6);
            this.comboBoxViewDLL.Name = "comboBoxViewDLL";
            this.comboBoxViewDLL.Size = new System.Drawing.Size(190, 21);
            this.comboBoxViewDLL.TabIndex = 61;
            this.comboBoxViewDLL.DropDown += new System.EventHandler(this.comboBoxViewDLL_DropDown);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(281, 22);
            this.label8.TabIndex = 60;
            this.label8.Text = "DLL name for translate";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.comboBoxGroup);
            this.tabPage4.Controls.Add(this.comboBoxGroupDLL);
            this.tabPage4.Controls.Add(this.label9);
            this.tabPage4.ImageIndex = 3;
            this.tabPage4.Location = new System.Drawing.Point(4, 23);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(492, 99);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Grouping";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxGroup.FormattingEnabled = true;
            this.comboBoxGroup.Location = new System.Drawing.Point(6, 33);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(481, 21);
            this.comboBoxGroup.TabIndex = 63;
            this.comboBoxGroup.DropDown += new System.EventHandler(this.comboBoxGroup_DropDown);
            this.comboBoxGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroup_SelectedIndexChanged);
            // 
            // comboBoxGroupDLL
            // 
            this.comboBoxGroupDLL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxGroupDLL.FormattingEnabled = true;
            this.comboBoxGroupDLL.Location = new System.Drawing.Point(296, 6);
            this.comboBoxGroupDLL.Name = "comboBoxGroupDLL";
            this.comboBoxGroupDLL.Size = new System.Drawing.Size(190, 21);
            this.comboBoxGroupDLL.TabIndex = 62;
            this.comboBoxGroupDLL.DropDown += new System.EventHandler(this.comboBoxGroupDLL_DropDown);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(6, 5);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(281, 22);
            this.label9.TabIndex = 61;
            this.label9.Text = "DLL name for translate";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OA_Macro.gif");
            this.imageList1.Images.SetKeyName(1, "OA_DLL.gif");
            this.imageList1.Images.SetKeyName(2, "View.gif");
            this.imageList1.Images.SetKeyName(3, "Group.gif");
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(7, 289);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(144, 23);
            this.label7.TabIndex = 63;
            this.label7.Text = "Sequence number";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numericUpDownSequenceNUmber
            // 
            this.numericUpDownSequenceNUmber.Location = new System.Drawing.Point(155, 290);
            this.numericUpDownSequenceNUmber.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownSequenceNUmber.Name = "numericUpDownSequenceNUmber";
            this.numericUpDownSequenceNUmber.Size = new System.Drawing.Size(86, 20);
            this.numericUpDownSequenceNUmber.TabIndex = 5;
            // 
            // oucImagePicker1
            // 
            this.oucImagePicker1.BackColor = System.Drawing.Color.White;
            this.oucImagePicker1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.oucImagePicker1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oucImagePicker1.Location = new System.Drawing.Point(155, 258);
            this.oucImagePicker1.Name = "oucImagePicker1";
            this.oucImagePicker1.Size = new System.Drawing.Size(73, 28);
            this.oucImagePicker1.TabIndex = 4;
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(157, 6);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(344, 23);
            this.oucComboButton1.TabIndex = 8;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            // 
            // FormTaskMenuUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 337);
            this.Controls.Add(this.numericUpDownSequenceNUmber);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.textBoxGUID);
            this.Controls.Add(this.oucImagePicker1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.checkBoxIsSeparator);
            this.Controls.Add(this.oucComboButton1);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(529, 375);
            this.Name = "FormTaskMenuUpdate";
            this.Text = "Task menu update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTaskMenuUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTaskMenuUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormTaskMenuUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTaskMenuUpdate_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSequenceNUmber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private VELVETRO.OUCComboButton oucComboButton1;
        private System.Windows.Forms.Label labelParent;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBoxIsSeparator;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private VELVETRO.OUCImagePicker oucImagePicker1;
        private System.Windows.Forms.TextBox textBoxGUID;
        private System.Windows.Forms.ComboBox comboBoxDLL;
        private System.Windows.Forms.ComboBox comboBoxFormName;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ComboBox comboBoxMacro;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericUpDownSequenceNUmber;
        private System.Windows.Forms.ComboBox comboBoxMacroDLL;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ComboBox comboBoxView;
        private System.Windows.Forms.ComboBox comboBoxViewDLL;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.ComboBox comboBoxGroupDLL;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxGroup;
        private System.Windows.Forms.Button buttonOpenMacro;
        private System.Windows.Forms.TextBox textBoxViewUpdateMacro;
        private System.Windows.Forms.CheckBox checkBoxCreateMacro;
    }
}
