namespace JaldaDor
{
    partial class FormEmployeeUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEmployeeUpdate));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxNominalWage = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.dateTimePickerValidFrom = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxLegalName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxClockNumber = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxIDCardIssuedBy = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxBankName = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxBirthDay = new System.Windows.Forms.TextBox();
            this.textBoxIDCardDate = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dateTimePickerFiredDate = new System.Windows.Forms.DateTimePicker();
            this.label23 = new System.Windows.Forms.Label();
            this.textBoxCostUnit = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.dateTimePickerCloseDate = new System.Windows.Forms.DateTimePicker();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxCountry = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.checkBoxFreelancer = new System.Windows.Forms.CheckBox();
            this.oucComboButtonCalendar = new VELVETRO.OUCComboButton();
            this.oucComboButtonCostUnitCode = new VELVETRO.OUCComboButton();
            this.oucComboButtonCostCentre = new VELVETRO.OUCComboButton();
            this.oucComboButtonCommnet = new VELVETRO.OUCComboButton();
            this.oucComboButtonPersonCode = new VELVETRO.OUCComboButton();
            this.oucComboButtonPositionTitle = new VELVETRO.OUCComboButton();
            this.oucComboButtonDepartment = new VELVETRO.OUCComboButton();
            this.oucComboButtonPhone = new VELVETRO.OUCComboButton();
            this.oucComboButtonIDCardNumber = new VELVETRO.OUCComboButton();
            this.oucComboButtonBankCode = new VELVETRO.OUCComboButton();
            this.oucComboButtonBankAccount = new VELVETRO.OUCComboButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxNominalWage
            // 
            this.textBoxNominalWage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNominalWage.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxNominalWage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxNominalWage.Location = new System.Drawing.Point(478, 143);
            this.textBoxNominalWage.MaxLength = 255;
            this.textBoxNominalWage.Name = "textBoxNominalWage";
            this.textBoxNominalWage.ReadOnly = true;
            this.textBoxNominalWage.Size = new System.Drawing.Size(93, 20);
            this.textBoxNominalWage.TabIndex = 237;
            this.textBoxNominalWage.TabStop = false;
            this.textBoxNominalWage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.textBoxNominalWage, "Nominal wage");
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(506, 453);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 18;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(417, 453);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 17;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // dateTimePickerValidFrom
            // 
            this.dateTimePickerValidFrom.Checked = false;
            this.dateTimePickerValidFrom.CustomFormat = "";
            this.dateTimePickerValidFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerValidFrom.Location = new System.Drawing.Point(248, 229);
            this.dateTimePickerValidFrom.Name = "dateTimePickerValidFrom";
            this.dateTimePickerValidFrom.ShowCheckBox = true;
            this.dateTimePickerValidFrom.Size = new System.Drawing.Size(155, 20);
            this.dateTimePickerValidFrom.TabIndex = 8;
            this.dateTimePickerValidFrom.ValueChanged += new System.EventHandler(this.dateTimePickerValidFrom_ValueChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 228);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(234, 23);
            this.label2.TabIndex = 169;
            this.label2.Text = "Valid from";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(6, 365);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(234, 23);
            this.label19.TabIndex = 162;
            this.label19.Text = "Comment";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 23);
            this.label1.TabIndex = 171;
            this.label1.Text = "Birthday";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(168, 23);
            this.label3.TabIndex = 173;
            this.label3.Text = "Date";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 23);
            this.label4.TabIndex = 175;
            this.label4.Text = "Identity number";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(6, 35);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(234, 23);
            this.label16.TabIndex = 177;
            this.label16.Text = "Legal name";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxLegalName
            // 
            this.textBoxLegalName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLegalName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLegalName.Location = new System.Drawing.Point(248, 36);
            this.textBoxLegalName.MaxLength = 255;
            this.textBoxLegalName.Name = "textBoxLegalName";
            this.textBoxLegalName.ReadOnly = true;
            this.textBoxLegalName.Size = new System.Drawing.Size(323, 20);
            this.textBoxLegalName.TabIndex = 1;
            this.textBoxLegalName.TabStop = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 89);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(234, 23);
            this.label5.TabIndex = 179;
            this.label5.Text = "Clock number";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxClockNumber
            // 
            this.textBoxClockNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxClockNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxClockNumber.Location = new System.Drawing.Point(248, 89);
            this.textBoxClockNumber.MaxLength = 255;
            this.textBoxClockNumber.Name = "textBoxClockNumber";
            this.textBoxClockNumber.ReadOnly = true;
            this.textBoxClockNumber.Size = new System.Drawing.Size(323, 20);
            this.textBoxClockNumber.TabIndex = 3;
            this.textBoxClockNumber.TabStop = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(4, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(168, 23);
            this.label6.TabIndex = 181;
            this.label6.Text = "Address";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxAddress.Location = new System.Drawing.Point(186, 19);
            this.textBoxAddress.MaxLength = 255;
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.ReadOnly = true;
            this.textBoxAddress.Size = new System.Drawing.Size(318, 20);
            this.textBoxAddress.TabIndex = 0;
            this.textBoxAddress.TabStop = false;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(4, 112);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(168, 23);
            this.label7.TabIndex = 183;
            this.label7.Text = "Phone";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 117);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(234, 23);
            this.label8.TabIndex = 185;
            this.label8.Text = "Department";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(6, 143);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(234, 23);
            this.label9.TabIndex = 187;
            this.label9.Text = "Position title";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(12, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(168, 23);
            this.label10.TabIndex = 189;
            this.label10.Text = "Number";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(12, 64);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(168, 23);
            this.label11.TabIndex = 191;
            this.label11.Text = "Issued by";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxIDCardIssuedBy
            // 
            this.textBoxIDCardIssuedBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIDCardIssuedBy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxIDCardIssuedBy.Location = new System.Drawing.Point(194, 65);
            this.textBoxIDCardIssuedBy.MaxLength = 255;
            this.textBoxIDCardIssuedBy.Multiline = true;
            this.textBoxIDCardIssuedBy.Name = "textBoxIDCardIssuedBy";
            this.textBoxIDCardIssuedBy.ReadOnly = true;
            this.textBoxIDCardIssuedBy.Size = new System.Drawing.Size(312, 23);
            this.textBoxIDCardIssuedBy.TabIndex = 2;
            this.textBoxIDCardIssuedBy.TabStop = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(12, 10);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(168, 23);
            this.label12.TabIndex = 193;
            this.label12.Text = "Bank code";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(12, 37);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(168, 23);
            this.label13.TabIndex = 195;
            this.label13.Text = "Bank name";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxBankName
            // 
            this.textBoxBankName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBankName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxBankName.Location = new System.Drawing.Point(194, 38);
            this.textBoxBankName.MaxLength = 255;
            this.textBoxBankName.Multiline = true;
            this.textBoxBankName.Name = "textBoxBankName";
            this.textBoxBankName.ReadOnly = true;
            this.textBoxBankName.Size = new System.Drawing.Size(312, 23);
            this.textBoxBankName.TabIndex = 1;
            this.textBoxBankName.TabStop = false;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(12, 68);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(168, 23);
            this.label14.TabIndex = 197;
            this.label14.Text = "Bank account";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxBirthDay
            // 
            this.textBoxBirthDay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBirthDay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxBirthDay.Location = new System.Drawing.Point(248, 63);
            this.textBoxBirthDay.MaxLength = 255;
            this.textBoxBirthDay.Name = "textBoxBirthDay";
            this.textBoxBirthDay.ReadOnly = true;
            this.textBoxBirthDay.Size = new System.Drawing.Size(323, 20);
            this.textBoxBirthDay.TabIndex = 2;
            this.textBoxBirthDay.TabStop = false;
            // 
            // textBoxIDCardDate
            // 
            this.textBoxIDCardDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIDCardDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxIDCardDate.Location = new System.Drawing.Point(194, 37);
            this.textBoxIDCardDate.MaxLength = 255;
            this.textBoxIDCardDate.Multiline = true;
            this.textBoxIDCardDate.Name = "textBoxIDCardDate";
            this.textBoxIDCardDate.ReadOnly = true;
            this.textBoxIDCardDate.Size = new System.Drawing.Size(312, 23);
            this.textBoxIDCardDate.TabIndex = 1;
            this.textBoxIDCardDate.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(585, 434);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.checkBoxFreelancer);
            this.tabPage1.Controls.Add(this.textBoxNominalWage);
            this.tabPage1.Controls.Add(this.dateTimePickerFiredDate);
            this.tabPage1.Controls.Add(this.label23);
            this.tabPage1.Controls.Add(this.textBoxCostUnit);
            this.tabPage1.Controls.Add(this.oucComboButtonCalendar);
            this.tabPage1.Controls.Add(this.label22);
            this.tabPage1.Controls.Add(this.oucComboButtonCostUnitCode);
            this.tabPage1.Controls.Add(this.label20);
            this.tabPage1.Controls.Add(this.dateTimePickerCloseDate);
            this.tabPage1.Controls.Add(this.label17);
            this.tabPage1.Controls.Add(this.oucComboButtonCostCentre);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.oucComboButtonCommnet);
            this.tabPage1.Controls.Add(this.dateTimePickerValidFrom);
            this.tabPage1.Controls.Add(this.label19);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.textBoxBirthDay);
            this.tabPage1.Controls.Add(this.oucComboButtonPersonCode);
            this.tabPage1.Controls.Add(this.textBoxLegalName);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.oucComboButtonPositionTitle);
            this.tabPage1.Controls.Add(this.textBoxClockNumber);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.oucComboButtonDepartment);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(577, 408);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Employee";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerFiredDate
            // 
            this.dateTimePickerFiredDate.Checked = false;
            this.dateTimePickerFiredDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFiredDate.Location = new System.Drawing.Point(248, 283);
            this.dateTimePickerFiredDate.Name = "dateTimePickerFiredDate";
            this.dateTimePickerFiredDate.ShowCheckBox = true;
            this.dateTimePickerFiredDate.Size = new System.Drawing.Size(155, 20);
            this.dateTimePickerFiredDate.TabIndex = 10;
            this.dateTimePickerFiredDate.ValueChanged += new System.EventHandler(this.dateTimePickerFiredDate_ValueChanged);
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(183)))), ((int)(((byte)(176)))));
            this.label23.Location = new System.Drawing.Point(6, 282);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(234, 23);
            this.label23.TabIndex = 236;
            this.label23.Text = "Fired date";
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCostUnit
            // 
            this.textBoxCostUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCostUnit.BackColor = System.Drawing.Color.White;
            this.textBoxCostUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCostUnit.Location = new System.Drawing.Point(406, 197);
            this.textBoxCostUnit.MaxLength = 255;
            this.textBoxCostUnit.Name = "textBoxCostUnit";
            this.textBoxCostUnit.ReadOnly = true;
            this.textBoxCostUnit.Size = new System.Drawing.Size(165, 20);
            this.textBoxCostUnit.TabIndex = 234;
            this.textBoxCostUnit.TabStop = false;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(6, 337);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(234, 23);
            this.label22.TabIndex = 233;
            this.label22.Text = "Calendar";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(6, 197);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(234, 23);
            this.label20.TabIndex = 231;
            this.label20.Text = "Cost unit";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerCloseDate
            // 
            this.dateTimePickerCloseDate.Checked = false;
            this.dateTimePickerCloseDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerCloseDate.Location = new System.Drawing.Point(248, 256);
            this.dateTimePickerCloseDate.Name = "dateTimePickerCloseDate";
            this.dateTimePickerCloseDate.ShowCheckBox = true;
            this.dateTimePickerCloseDate.Size = new System.Drawing.Size(155, 20);
            this.dateTimePickerCloseDate.TabIndex = 9;
            this.dateTimePickerCloseDate.ValueChanged += new System.EventHandler(this.dateTimePickerCloseDate_ValueChanged);
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(220)))), ((int)(((byte)(222)))));
            this.label17.Location = new System.Drawing.Point(6, 255);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(234, 23);
            this.label17.TabIndex = 193;
            this.label17.Text = "Close date";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(6, 170);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(234, 23);
            this.label15.TabIndex = 189;
            this.label15.Text = "Cost centre";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label21);
            this.tabPage2.Controls.Add(this.textBoxCountry);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.textBoxCity);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.textBoxAddress);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.oucComboButtonPhone);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(577, 408);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Address";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(4, 79);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(168, 23);
            this.label21.TabIndex = 187;
            this.label21.Text = "Country";
            this.label21.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCountry
            // 
            this.textBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCountry.Location = new System.Drawing.Point(186, 80);
            this.textBoxCountry.MaxLength = 255;
            this.textBoxCountry.Name = "textBoxCountry";
            this.textBoxCountry.ReadOnly = true;
            this.textBoxCountry.Size = new System.Drawing.Size(318, 20);
            this.textBoxCountry.TabIndex = 2;
            this.textBoxCountry.TabStop = false;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(4, 47);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(168, 23);
            this.label18.TabIndex = 185;
            this.label18.Text = "City";
            this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCity
            // 
            this.textBoxCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCity.Location = new System.Drawing.Point(186, 48);
            this.textBoxCity.MaxLength = 255;
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.ReadOnly = true;
            this.textBoxCity.Size = new System.Drawing.Size(318, 20);
            this.textBoxCity.TabIndex = 1;
            this.textBoxCity.TabStop = false;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label10);
            this.tabPage4.Controls.Add(this.textBoxIDCardDate);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.label11);
            this.tabPage4.Controls.Add(this.textBoxIDCardIssuedBy);
            this.tabPage4.Controls.Add(this.oucComboButtonIDCardNumber);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(577, 408);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "ID card";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label12);
            this.tabPage3.Controls.Add(this.textBoxBankName);
            this.tabPage3.Controls.Add(this.label14);
            this.tabPage3.Controls.Add(this.label13);
            this.tabPage3.Controls.Add(this.oucComboButtonBankCode);
            this.tabPage3.Controls.Add(this.oucComboButtonBankAccount);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(577, 408);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Bank";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // checkBoxFreelancer
            // 
            this.checkBoxFreelancer.Location = new System.Drawing.Point(249, 310);
            this.checkBoxFreelancer.Name = "checkBoxFreelancer";
            this.checkBoxFreelancer.Size = new System.Drawing.Size(322, 23);
            this.checkBoxFreelancer.TabIndex = 11;
            this.checkBoxFreelancer.Text = "Freelancer";
            this.checkBoxFreelancer.UseVisualStyleBackColor = true;
            this.checkBoxFreelancer.CheckedChanged += new System.EventHandler(this.checkBoxFreelancer_CheckedChanged);
            // 
            // oucComboButtonCalendar
            // 
            this.oucComboButtonCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCalendar.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCalendar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCalendar.Location = new System.Drawing.Point(248, 337);
            this.oucComboButtonCalendar.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCalendar.Multiline = false;
            this.oucComboButtonCalendar.Name = "oucComboButtonCalendar";
            this.oucComboButtonCalendar.Size = new System.Drawing.Size(323, 23);
            this.oucComboButtonCalendar.TabIndex = 12;
            this.oucComboButtonCalendar.TabStop = false;
            this.oucComboButtonCalendar.Tag = "";
            this.oucComboButtonCalendar.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCalendar_OUCComboButtonChanged);
            // 
            // oucComboButtonCostUnitCode
            // 
            this.oucComboButtonCostUnitCode.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCostUnitCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostUnitCode.Location = new System.Drawing.Point(248, 197);
            this.oucComboButtonCostUnitCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostUnitCode.Multiline = false;
            this.oucComboButtonCostUnitCode.Name = "oucComboButtonCostUnitCode";
            this.oucComboButtonCostUnitCode.Size = new System.Drawing.Size(155, 23);
            this.oucComboButtonCostUnitCode.TabIndex = 7;
            this.oucComboButtonCostUnitCode.Tag = "";
            this.oucComboButtonCostUnitCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostUnit_OUCComboButtonChanged);
            // 
            // oucComboButtonCostCentre
            // 
            this.oucComboButtonCostCentre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCostCentre.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCostCentre.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostCentre.Location = new System.Drawing.Point(248, 170);
            this.oucComboButtonCostCentre.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostCentre.Multiline = false;
            this.oucComboButtonCostCentre.Name = "oucComboButtonCostCentre";
            this.oucComboButtonCostCentre.Size = new System.Drawing.Size(323, 23);
            this.oucComboButtonCostCentre.TabIndex = 6;
            this.oucComboButtonCostCentre.TabStop = false;
            this.oucComboButtonCostCentre.Tag = "";
            this.oucComboButtonCostCentre.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostCentre_OUCComboButtonChanged);
            // 
            // oucComboButtonCommnet
            // 
            this.oucComboButtonCommnet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCommnet.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCommnet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCommnet.Location = new System.Drawing.Point(248, 365);
            this.oucComboButtonCommnet.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCommnet.Multiline = true;
            this.oucComboButtonCommnet.Name = "oucComboButtonCommnet";
            this.oucComboButtonCommnet.Size = new System.Drawing.Size(323, 34);
            this.oucComboButtonCommnet.TabIndex = 13;
            this.oucComboButtonCommnet.Tag = "";
            this.oucComboButtonCommnet.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCommnet_OUCComboButtonChanged);
            // 
            // oucComboButtonPersonCode
            // 
            this.oucComboButtonPersonCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonPersonCode.BackColor = System.Drawing.Color.White;
            this.oucComboButtonPersonCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPersonCode.Location = new System.Drawing.Point(248, 10);
            this.oucComboButtonPersonCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonPersonCode.Multiline = false;
            this.oucComboButtonPersonCode.Name = "oucComboButtonPersonCode";
            this.oucComboButtonPersonCode.Size = new System.Drawing.Size(323, 23);
            this.oucComboButtonPersonCode.TabIndex = 0;
            this.oucComboButtonPersonCode.Tag = "";
            this.oucComboButtonPersonCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPersonCode_OUCComboButtonChanged);
            // 
            // oucComboButtonPositionTitle
            // 
            this.oucComboButtonPositionTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonPositionTitle.BackColor = System.Drawing.Color.White;
            this.oucComboButtonPositionTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPositionTitle.Location = new System.Drawing.Point(248, 143);
            this.oucComboButtonPositionTitle.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonPositionTitle.Multiline = false;
            this.oucComboButtonPositionTitle.Name = "oucComboButtonPositionTitle";
            this.oucComboButtonPositionTitle.Size = new System.Drawing.Size(227, 23);
            this.oucComboButtonPositionTitle.TabIndex = 5;
            this.oucComboButtonPositionTitle.TabStop = false;
            this.oucComboButtonPositionTitle.Tag = "";
            this.oucComboButtonPositionTitle.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPositionTitle_OUCComboButtonChanged);
            // 
            // oucComboButtonDepartment
            // 
            this.oucComboButtonDepartment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonDepartment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonDepartment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonDepartment.Location = new System.Drawing.Point(248, 117);
            this.oucComboButtonDepartment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonDepartment.Multiline = false;
            this.oucComboButtonDepartment.Name = "oucComboButtonDepartment";
            this.oucComboButtonDepartment.Size = new System.Drawing.Size(323, 23);
            this.oucComboButtonDepartment.TabIndex = 4;
            this.oucComboButtonDepartment.Tag = "";
            this.oucComboButtonDepartment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonDepartment_OUCComboButtonChanged);
            // 
            // oucComboButtonPhone
            // 
            this.oucComboButtonPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonPhone.BackColor = System.Drawing.Color.White;
            this.oucComboButtonPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPhone.Location = new System.Drawing.Point(186, 112);
            this.oucComboButtonPhone.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonPhone.Multiline = false;
            this.oucComboButtonPhone.Name = "oucComboButtonPhone";
            this.oucComboButtonPhone.Size = new System.Drawing.Size(318, 23);
            this.oucComboButtonPhone.TabIndex = 3;
            this.oucComboButtonPhone.Tag = "";
            this.oucComboButtonPhone.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPhone_OUCComboButtonChanged);
            // 
            // oucComboButtonIDCardNumber
            // 
            this.oucComboButtonIDCardNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonIDCardNumber.BackColor = System.Drawing.Color.White;
            this.oucComboButtonIDCardNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonIDCardNumber.Location = new System.Drawing.Point(194, 10);
            this.oucComboButtonIDCardNumber.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonIDCardNumber.Multiline = false;
            this.oucComboButtonIDCardNumber.Name = "oucComboButtonIDCardNumber";
            this.oucComboButtonIDCardNumber.Size = new System.Drawing.Size(312, 23);
            this.oucComboButtonIDCardNumber.TabIndex = 0;
            this.oucComboButtonIDCardNumber.Tag = "";
            this.oucComboButtonIDCardNumber.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonIDCardNumber_OUCComboButtonChanged);
            // 
            // oucComboButtonBankCode
            // 
            this.oucComboButtonBankCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonBankCode.BackColor = System.Drawing.Color.White;
            this.oucComboButtonBankCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonBankCode.Location = new System.Drawing.Point(194, 10);
            this.oucComboButtonBankCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonBankCode.Multiline = false;
            this.oucComboButtonBankCode.Name = "oucComboButtonBankCode";
            this.oucComboButtonBankCode.Size = new System.Drawing.Size(312, 23);
            this.oucComboButtonBankCode.TabIndex = 0;
            this.oucComboButtonBankCode.Tag = "";
            this.oucComboButtonBankCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonBankCode_OUCComboButtonChanged);
            // 
            // oucComboButtonBankAccount
            // 
            this.oucComboButtonBankAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonBankAccount.BackColor = System.Drawing.Color.White;
            this.oucComboButtonBankAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonBankAccount.Location = new System.Drawing.Point(194, 68);
            this.oucComboButtonBankAccount.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonBankAccount.Multiline = false;
            this.oucComboButtonBankAccount.Name = "oucComboButtonBankAccount";
            this.oucComboButtonBankAccount.Size = new System.Drawing.Size(312, 23);
            this.oucComboButtonBankAccount.TabIndex = 2;
            this.oucComboButtonBankAccount.TabStop = false;
            this.oucComboButtonBankAccount.Tag = "";
            this.oucComboButtonBankAccount.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonBankAccount_OUCComboButtonChanged);
            // 
            // FormEmployeeUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 483);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(616, 522);
            this.Name = "FormEmployeeUpdate";
            this.Text = "Employee update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEmployeeUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormEmployeeUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormEmployeeUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEmployeeUpdate_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.DateTimePicker dateTimePickerValidFrom;
        private System.Windows.Forms.Label label2;
        private VELVETRO.OUCComboButton oucComboButtonCommnet;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private VELVETRO.OUCComboButton oucComboButtonPersonCode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxLegalName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxClockNumber;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxAddress;
        private VELVETRO.OUCComboButton oucComboButtonPhone;
        private System.Windows.Forms.Label label7;
        private VELVETRO.OUCComboButton oucComboButtonDepartment;
        private System.Windows.Forms.Label label8;
        private VELVETRO.OUCComboButton oucComboButtonPositionTitle;
        private System.Windows.Forms.Label label9;
        private VELVETRO.OUCComboButton oucComboButtonIDCardNumber;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxIDCardIssuedBy;
        private VELVETRO.OUCComboButton oucComboButtonBankCode;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxBankName;
        private VELVETRO.OUCComboButton oucComboButtonBankAccount;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxBirthDay;
        private System.Windows.Forms.TextBox textBoxIDCardDate;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage3;
        private VELVETRO.OUCComboButton oucComboButtonCostCentre;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DateTimePicker dateTimePickerCloseDate;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxCity;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBoxCountry;
        private VELVETRO.OUCComboButton oucComboButtonCostUnitCode;
        private System.Windows.Forms.Label label20;
        private VELVETRO.OUCComboButton oucComboButtonCalendar;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox textBoxCostUnit;
        private System.Windows.Forms.DateTimePicker dateTimePickerFiredDate;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBoxNominalWage;
        private System.Windows.Forms.CheckBox checkBoxFreelancer;
    }
}
