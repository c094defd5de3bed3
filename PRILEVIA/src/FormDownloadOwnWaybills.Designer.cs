namespace PRILEVIA
{
    partial class FormDownloadOwnWaybills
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDownloadOwnWaybills));
            this.label5 = new System.Windows.Forms.Label();
            this.CheckSavePassword = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.CheckNotConfirmed = new System.Windows.Forms.CheckBox();
            this.labelCloseDateTo = new System.Windows.Forms.Label();
            this.labelDelivDateTo = new System.Windows.Forms.Label();
            this.labelStartDateTo = new System.Windows.Forms.Label();
            this.labelCreateDateTo = new System.Windows.Forms.Label();
            this.CheckConfirmed = new System.Windows.Forms.CheckBox();
            this.TextComment = new System.Windows.Forms.TextBox();
            this.CheckComment = new System.Windows.Forms.CheckBox();
            this.TextWayBillNumber = new System.Windows.Forms.TextBox();
            this.CheckWayBillNumber = new System.Windows.Forms.CheckBox();
            this.TextAmount = new System.Windows.Forms.TextBox();
            this.CheckAmount = new System.Windows.Forms.CheckBox();
            this.TextDriverTIN = new System.Windows.Forms.TextBox();
            this.CheckDriver = new System.Windows.Forms.CheckBox();
            this.LabelCloseFrom = new System.Windows.Forms.Label();
            this.DTPickerCloseDateTo = new System.Windows.Forms.DateTimePicker();
            this.DTPickerCloseDateFrom = new System.Windows.Forms.DateTimePicker();
            this.CheckClose = new System.Windows.Forms.CheckBox();
            this.LabelDeliveryFrom = new System.Windows.Forms.Label();
            this.DTPickerDelivDateTo = new System.Windows.Forms.DateTimePicker();
            this.DTPickerDelivDateFrom = new System.Windows.Forms.DateTimePicker();
            this.CheckDelivery = new System.Windows.Forms.CheckBox();
            this.LabelStartFrom = new System.Windows.Forms.Label();
            this.DTPickerStartDateTo = new System.Windows.Forms.DateTimePicker();
            this.DTPickerStartDateFrom = new System.Windows.Forms.DateTimePicker();
            this.CheckStart = new System.Windows.Forms.CheckBox();
            this.LabelCreateFrom = new System.Windows.Forms.Label();
            this.DTPickerCreateDateTo = new System.Windows.Forms.DateTimePicker();
            this.DTPickerCreateDateFrom = new System.Windows.Forms.DateTimePicker();
            this.CheckCreate = new System.Windows.Forms.CheckBox();
            this.TextCarNumb = new System.Windows.Forms.TextBox();
            this.CheckCarNumb = new System.Windows.Forms.CheckBox();
            this.CheckStatDeleted = new System.Windows.Forms.CheckBox();
            this.CheckStatClosed = new System.Windows.Forms.CheckBox();
            this.CheckStatActive = new System.Windows.Forms.CheckBox();
            this.CheckStatSaved = new System.Windows.Forms.CheckBox();
            this.CheckStat = new System.Windows.Forms.CheckBox();
            this.TextByer_tin = new System.Windows.Forms.TextBox();
            this.CheckByer_tin = new System.Windows.Forms.CheckBox();
            this.CheckWBTypeSubWB = new System.Windows.Forms.CheckBox();
            this.CheckWBTypeWithoutTransport = new System.Windows.Forms.CheckBox();
            this.CheckWBTypeDistribution = new System.Windows.Forms.CheckBox();
            this.CheckWBTypeReturn = new System.Windows.Forms.CheckBox();
            this.CheckWBTypeWithTransport = new System.Windows.Forms.CheckBox();
            this.CheckWBTypeInternal = new System.Windows.Forms.CheckBox();
            this.CheckWBType = new System.Windows.Forms.CheckBox();
            this.CheckFilter = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxOrganization = new System.Windows.Forms.TextBox();
            this.buttonDownloadWaybills = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonReceive = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonCheckServiceUsers = new System.Windows.Forms.Button();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.textBoxServiceUserName = new System.Windows.Forms.ComboBox();
            this.buttonInDetails = new System.Windows.Forms.Button();
            this.TextTransportationEndPlace = new System.Windows.Forms.TextBox();
            this.CheckTransportationEndPlace = new System.Windows.Forms.CheckBox();
            this.Frame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(215, 23);
            this.label5.TabIndex = 49;
            this.label5.Text = "სერვისის მომხმარებლის სახელი";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CheckSavePassword
            // 
            this.CheckSavePassword.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckSavePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckSavePassword.Location = new System.Drawing.Point(3, 34);
            this.CheckSavePassword.Name = "CheckSavePassword";
            this.CheckSavePassword.Size = new System.Drawing.Size(215, 23);
            this.CheckSavePassword.TabIndex = 1;
            this.CheckSavePassword.Text = "შეინახე პაროლი";
            this.CheckSavePassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckSavePassword.UseVisualStyleBackColor = true;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPassword.Location = new System.Drawing.Point(224, 32);
            this.textBoxPassword.MaxLength = 255;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(430, 21);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // Frame1
            // 
            this.Frame1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Frame1.Controls.Add(this.TextTransportationEndPlace);
            this.Frame1.Controls.Add(this.CheckTransportationEndPlace);
            this.Frame1.Controls.Add(this.CheckNotConfirmed);
            this.Frame1.Controls.Add(this.labelCloseDateTo);
            this.Frame1.Controls.Add(this.labelDelivDateTo);
            this.Frame1.Controls.Add(this.labelStartDateTo);
            this.Frame1.Controls.Add(this.labelCreateDateTo);
            this.Frame1.Controls.Add(this.CheckConfirmed);
            this.Frame1.Controls.Add(this.TextComment);
            this.Frame1.Controls.Add(this.CheckComment);
            this.Frame1.Controls.Add(this.TextWayBillNumber);
            this.Frame1.Controls.Add(this.CheckWayBillNumber);
            this.Frame1.Controls.Add(this.TextAmount);
            this.Frame1.Controls.Add(this.CheckAmount);
            this.Frame1.Controls.Add(this.TextDriverTIN);
            this.Frame1.Controls.Add(this.CheckDriver);
            this.Frame1.Controls.Add(this.LabelCloseFrom);
            this.Frame1.Controls.Add(this.DTPickerCloseDateTo);
            this.Frame1.Controls.Add(this.DTPickerCloseDateFrom);
            this.Frame1.Controls.Add(this.CheckClose);
            this.Frame1.Controls.Add(this.LabelDeliveryFrom);
            this.Frame1.Controls.Add(this.DTPickerDelivDateTo);
            this.Frame1.Controls.Add(this.DTPickerDelivDateFrom);
            this.Frame1.Controls.Add(this.CheckDelivery);
            this.Frame1.Controls.Add(this.LabelStartFrom);
            this.Frame1.Controls.Add(this.DTPickerStartDateTo);
            this.Frame1.Controls.Add(this.DTPickerStartDateFrom);
            this.Frame1.Controls.Add(this.CheckStart);
            this.Frame1.Controls.Add(this.LabelCreateFrom);
            this.Frame1.Controls.Add(this.DTPickerCreateDateTo);
            this.Frame1.Controls.Add(this.DTPickerCreateDateFrom);
            this.Frame1.Controls.Add(this.CheckCreate);
            this.Frame1.Controls.Add(this.TextCarNumb);
            this.Frame1.Controls.Add(this.CheckCarNumb);
            this.Frame1.Controls.Add(this.CheckStatDeleted);
            this.Frame1.Controls.Add(this.CheckStatClosed);
            this.Frame1.Controls.Add(this.CheckStatActive);
            this.Frame1.Controls.Add(this.CheckStatSaved);
            this.Frame1.Controls.Add(this.CheckStat);
            this.Frame1.Controls.Add(this.TextByer_tin);
            this.Frame1.Controls.Add(this.CheckByer_tin);
            this.Frame1.Controls.Add(this.CheckWBTypeSubWB);
            this.Frame1.Controls.Add(this.CheckWBTypeWithoutTransport);
            this.Frame1.Controls.Add(this.CheckWBTypeDistribution);
            this.Frame1.Controls.Add(this.CheckWBTypeReturn);
            this.Frame1.Controls.Add(this.CheckWBTypeWithTransport);
            this.Frame1.Controls.Add(this.CheckWBTypeInternal);
            this.Frame1.Controls.Add(this.CheckWBType);
            this.Frame1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Frame1.Location = new System.Drawing.Point(15, 81);
            this.Frame1.Name = "Frame1";
            this.Frame1.Size = new System.Drawing.Size(776, 370);
            this.Frame1.TabIndex = 5;
            this.Frame1.TabStop = false;
            // 
            // CheckNotConfirmed
            // 
            this.CheckNotConfirmed.AutoSize = true;
            this.CheckNotConfirmed.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckNotConfirmed.Location = new System.Drawing.Point(105, 323);
            this.CheckNotConfirmed.Name = "CheckNotConfirmed";
            this.CheckNotConfirmed.Size = new System.Drawing.Size(82, 19);
            this.CheckNotConfirmed.TabIndex = 37;
            this.CheckNotConfirmed.Text = "მისაღები";
            this.CheckNotConfirmed.UseVisualStyleBackColor = true;
            // 
            // labelCloseDateTo
            // 
            this.labelCloseDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCloseDateTo.Location = new System.Drawing.Point(552, 207);
            this.labelCloseDateTo.Name = "labelCloseDateTo";
            this.labelCloseDateTo.Size = new System.Drawing.Size(78, 20);
            this.labelCloseDateTo.TabIndex = 92;
            this.labelCloseDateTo.Text = "ჩათვლით";
            this.labelCloseDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDelivDateTo
            // 
            this.labelDelivDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDelivDateTo.Location = new System.Drawing.Point(552, 183);
            this.labelDelivDateTo.Name = "labelDelivDateTo";
            this.labelDelivDateTo.Size = new System.Drawing.Size(78, 20);
            this.labelDelivDateTo.TabIndex = 91;
            this.labelDelivDateTo.Text = "ჩათვლით";
            this.labelDelivDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStartDateTo
            // 
            this.labelStartDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStartDateTo.Location = new System.Drawing.Point(552, 159);
            this.labelStartDateTo.Name = "labelStartDateTo";
            this.labelStartDateTo.Size = new System.Drawing.Size(78, 20);
            this.labelStartDateTo.TabIndex = 90;
            this.labelStartDateTo.Text = "ჩათვლით";
            this.labelStartDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCreateDateTo
            // 
            this.labelCreateDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCreateDateTo.Location = new System.Drawing.Point(552, 135);
            this.labelCreateDateTo.Name = "labelCreateDateTo";
            this.labelCreateDateTo.Size = new System.Drawing.Size(78, 20);
            this.labelCreateDateTo.TabIndex = 89;
            this.labelCreateDateTo.Text = "ჩათვლით";
            this.labelCreateDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CheckConfirmed
            // 
            this.CheckConfirmed.AutoSize = true;
            this.CheckConfirmed.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckConfirmed.Location = new System.Drawing.Point(6, 323);
            this.CheckConfirmed.Name = "CheckConfirmed";
            this.CheckConfirmed.Size = new System.Drawing.Size(91, 19);
            this.CheckConfirmed.TabIndex = 36;
            this.CheckConfirmed.Text = "მიღებული";
            this.CheckConfirmed.UseVisualStyleBackColor = true;
            this.CheckConfirmed.CheckedChanged += new System.EventHandler(this.CheckConfirmed_CheckedChanged);
            // 
            // TextComment
            // 
            this.TextComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextComment.Location = new System.Drawing.Point(161, 298);
            this.TextComment.MaxLength = 255;
            this.TextComment.Name = "TextComment";
            this.TextComment.Size = new System.Drawing.Size(604, 21);
            this.TextComment.TabIndex = 35;
            // 
            // CheckComment
            // 
            this.CheckComment.AutoSize = true;
            this.CheckComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckComment.Location = new System.Drawing.Point(6, 298);
            this.CheckComment.Name = "CheckComment";
            this.CheckComment.Size = new System.Drawing.Size(90, 19);
            this.CheckComment.TabIndex = 34;
            this.CheckComment.Text = "კომენტარი";
            this.CheckComment.UseVisualStyleBackColor = true;
            this.CheckComment.CheckedChanged += new System.EventHandler(this.CheckComment_CheckedChanged);
            // 
            // TextWayBillNumber
            // 
            this.TextWayBillNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextWayBillNumber.Location = new System.Drawing.Point(161, 274);
            this.TextWayBillNumber.MaxLength = 255;
            this.TextWayBillNumber.Name = "TextWayBillNumber";
            this.TextWayBillNumber.Size = new System.Drawing.Size(178, 21);
            this.TextWayBillNumber.TabIndex = 33;
            // 
            // CheckWayBillNumber
            // 
            this.CheckWayBillNumber.AutoSize = true;
            this.CheckWayBillNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckWayBillNumber.Location = new System.Drawing.Point(6, 272);
            this.CheckWayBillNumber.Name = "CheckWayBillNumber";
            this.CheckWayBillNumber.Size = new System.Drawing.Size(151, 19);
            this.CheckWayBillNumber.TabIndex = 32;
            this.CheckWayBillNumber.Text = "ზედნადების ნომერი";
            this.CheckWayBillNumber.UseVisualStyleBackColor = true;
            this.CheckWayBillNumber.CheckedChanged += new System.EventHandler(this.CheckWayBillNumber_CheckedChanged);
            // 
            // TextAmount
            // 
            this.TextAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextAmount.Location = new System.Drawing.Point(161, 250);
            this.TextAmount.MaxLength = 255;
            this.TextAmount.Name = "TextAmount";
            this.TextAmount.Size = new System.Drawing.Size(137, 21);
            this.TextAmount.TabIndex = 31;
            // 
            // CheckAmount
            // 
            this.CheckAmount.AutoSize = true;
            this.CheckAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckAmount.Location = new System.Drawing.Point(6, 252);
            this.CheckAmount.Name = "CheckAmount";
            this.CheckAmount.Size = new System.Drawing.Size(111, 19);
            this.CheckAmount.TabIndex = 30;
            this.CheckAmount.Text = "სრული თანხა";
            this.CheckAmount.UseVisualStyleBackColor = true;
            this.CheckAmount.CheckedChanged += new System.EventHandler(this.CheckAmount_CheckedChanged);
            // 
            // TextDriverTIN
            // 
            this.TextDriverTIN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextDriverTIN.Location = new System.Drawing.Point(371, 231);
            this.TextDriverTIN.MaxLength = 255;
            this.TextDriverTIN.Name = "TextDriverTIN";
            this.TextDriverTIN.Size = new System.Drawing.Size(212, 21);
            this.TextDriverTIN.TabIndex = 29;
            // 
            // CheckDriver
            // 
            this.CheckDriver.AutoSize = true;
            this.CheckDriver.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckDriver.Location = new System.Drawing.Point(6, 227);
            this.CheckDriver.Name = "CheckDriver";
            this.CheckDriver.Size = new System.Drawing.Size(349, 19);
            this.CheckDriver.TabIndex = 28;
            this.CheckDriver.Text = "მძღოლის პირადი ნომერი და საიდენტიფიკაციო კოდი";
            this.CheckDriver.UseVisualStyleBackColor = true;
            this.CheckDriver.CheckedChanged += new System.EventHandler(this.CheckDriver_CheckedChanged);
            // 
            // LabelCloseFrom
            // 
            this.LabelCloseFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCloseFrom.Location = new System.Drawing.Point(370, 205);
            this.LabelCloseFrom.Name = "LabelCloseFrom";
            this.LabelCloseFrom.Size = new System.Drawing.Size(17, 17);
            this.LabelCloseFrom.TabIndex = 84;
            this.LabelCloseFrom.Text = "-";
            this.LabelCloseFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DTPickerCloseDateTo
            // 
            this.DTPickerCloseDateTo.CustomFormat = "dd.MM.yyyy";
            this.DTPickerCloseDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerCloseDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerCloseDateTo.Location = new System.Drawing.Point(392, 205);
            this.DTPickerCloseDateTo.Name = "DTPickerCloseDateTo";
            this.DTPickerCloseDateTo.Size = new System.Drawing.Size(155, 21);
            this.DTPickerCloseDateTo.TabIndex = 27;
            this.DTPickerCloseDateTo.ValueChanged += new System.EventHandler(this.DTPickerCloseDateTo_ValueChanged);
            // 
            // DTPickerCloseDateFrom
            // 
            this.DTPickerCloseDateFrom.CustomFormat = "dd.MM.yyyy";
            this.DTPickerCloseDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerCloseDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerCloseDateFrom.Location = new System.Drawing.Point(209, 205);
            this.DTPickerCloseDateFrom.Name = "DTPickerCloseDateFrom";
            this.DTPickerCloseDateFrom.Size = new System.Drawing.Size(155, 21);
            this.DTPickerCloseDateFrom.TabIndex = 26;
            this.DTPickerCloseDateFrom.ValueChanged += new System.EventHandler(this.DTPickerCloseDateFrom_ValueChanged);
            // 
            // CheckClose
            // 
            this.CheckClose.AutoSize = true;
            this.CheckClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckClose.Location = new System.Drawing.Point(6, 205);
            this.CheckClose.Name = "CheckClose";
            this.CheckClose.Size = new System.Drawing.Size(160, 19);
            this.CheckClose.TabIndex = 25;
            this.CheckClose.Text = "დასრულების თარიღი";
            this.CheckClose.UseVisualStyleBackColor = true;
            this.CheckClose.CheckedChanged += new System.EventHandler(this.CheckClose_CheckedChanged);
            // 
            // LabelDeliveryFrom
            // 
            this.LabelDeliveryFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelDeliveryFrom.Location = new System.Drawing.Point(370, 181);
            this.LabelDeliveryFrom.Name = "LabelDeliveryFrom";
            this.LabelDeliveryFrom.Size = new System.Drawing.Size(17, 17);
            this.LabelDeliveryFrom.TabIndex = 80;
            this.LabelDeliveryFrom.Text = "-";
            this.LabelDeliveryFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DTPickerDelivDateTo
            // 
            this.DTPickerDelivDateTo.CustomFormat = "dd.MM.yyyy";
            this.DTPickerDelivDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerDelivDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerDelivDateTo.Location = new System.Drawing.Point(392, 181);
            this.DTPickerDelivDateTo.Name = "DTPickerDelivDateTo";
            this.DTPickerDelivDateTo.Size = new System.Drawing.Size(155, 21);
            this.DTPickerDelivDateTo.TabIndex = 24;
            this.DTPickerDelivDateTo.ValueChanged += new System.EventHandler(this.DTPickerDelivDateTo_ValueChanged);
            // 
            // DTPickerDelivDateFrom
            // 
            this.DTPickerDelivDateFrom.CustomFormat = "dd.MM.yyyy";
            this.DTPickerDelivDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerDelivDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerDelivDateFrom.Location = new System.Drawing.Point(209, 181);
            this.DTPickerDelivDateFrom.Name = "DTPickerDelivDateFrom";
            this.DTPickerDelivDateFrom.Size = new System.Drawing.Size(155, 21);
            this.DTPickerDelivDateFrom.TabIndex = 23;
            this.DTPickerDelivDateFrom.ValueChanged += new System.EventHandler(this.DTPickerDelivDateFrom_ValueChanged);
            // 
            // CheckDelivery
            // 
            this.CheckDelivery.AutoSize = true;
            this.CheckDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckDelivery.Location = new System.Drawing.Point(6, 181);
            this.CheckDelivery.Name = "CheckDelivery";
            this.CheckDelivery.Size = new System.Drawing.Size(139, 19);
            this.CheckDelivery.TabIndex = 22;
            this.CheckDelivery.Text = "ჩაბარების თარიღი";
            this.CheckDelivery.UseVisualStyleBackColor = true;
            this.CheckDelivery.CheckedChanged += new System.EventHandler(this.CheckDelivery_CheckedChanged);
            // 
            // LabelStartFrom
            // 
            this.LabelStartFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelStartFrom.Location = new System.Drawing.Point(370, 157);
            this.LabelStartFrom.Name = "LabelStartFrom";
            this.LabelStartFrom.Size = new System.Drawing.Size(17, 17);
            this.LabelStartFrom.TabIndex = 76;
            this.LabelStartFrom.Text = "-";
            this.LabelStartFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DTPickerStartDateTo
            // 
            this.DTPickerStartDateTo.CustomFormat = "dd.MM.yyyy";
            this.DTPickerStartDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerStartDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerStartDateTo.Location = new System.Drawing.Point(392, 157);
            this.DTPickerStartDateTo.Name = "DTPickerStartDateTo";
            this.DTPickerStartDateTo.Size = new System.Drawing.Size(155, 21);
            this.DTPickerStartDateTo.TabIndex = 21;
            this.DTPickerStartDateTo.ValueChanged += new System.EventHandler(this.DTPickerStartDateTo_ValueChanged);
            // 
            // DTPickerStartDateFrom
            // 
            this.DTPickerStartDateFrom.CustomFormat = "dd.MM.yyyy";
            this.DTPickerStartDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerStartDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerStartDateFrom.Location = new System.Drawing.Point(209, 157);
            this.DTPickerStartDateFrom.Name = "DTPickerStartDateFrom";
            this.DTPickerStartDateFrom.Size = new System.Drawing.Size(155, 21);
            this.DTPickerStartDateFrom.TabIndex = 20;
            this.DTPickerStartDateFrom.ValueChanged += new System.EventHandler(this.DTPickerStartDateFrom_ValueChanged);
            // 
            // CheckStart
            // 
            this.CheckStart.AutoSize = true;
            this.CheckStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckStart.Location = new System.Drawing.Point(6, 157);
            this.CheckStart.Name = "CheckStart";
            this.CheckStart.Size = new System.Drawing.Size(183, 19);
            this.CheckStart.TabIndex = 19;
            this.CheckStart.Text = "ტრანსპ. დაწყების თარიღი";
            this.CheckStart.UseVisualStyleBackColor = true;
            this.CheckStart.CheckedChanged += new System.EventHandler(this.CheckStart_CheckedChanged);
            // 
            // LabelCreateFrom
            // 
            this.LabelCreateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCreateFrom.Location = new System.Drawing.Point(370, 133);
            this.LabelCreateFrom.Name = "LabelCreateFrom";
            this.LabelCreateFrom.Size = new System.Drawing.Size(17, 17);
            this.LabelCreateFrom.TabIndex = 72;
            this.LabelCreateFrom.Text = "-";
            this.LabelCreateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DTPickerCreateDateTo
            // 
            this.DTPickerCreateDateTo.CustomFormat = "dd.MM.yyyy";
            this.DTPickerCreateDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerCreateDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerCreateDateTo.Location = new System.Drawing.Point(392, 133);
            this.DTPickerCreateDateTo.Name = "DTPickerCreateDateTo";
            this.DTPickerCreateDateTo.Size = new System.Drawing.Size(155, 21);
            this.DTPickerCreateDateTo.TabIndex = 18;
            this.DTPickerCreateDateTo.ValueChanged += new System.EventHandler(this.DTPickerCreateDateTo_ValueChanged);
            // 
            // DTPickerCreateDateFrom
            // 
            this.DTPickerCreateDateFrom.CustomFormat = "dd.MM.yyyy";
            this.DTPickerCreateDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DTPickerCreateDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPickerCreateDateFrom.Location = new System.Drawing.Point(209, 133);
            this.DTPickerCreateDateFrom.Name = "DTPickerCreateDateFrom";
            this.DTPickerCreateDateFrom.Size = new System.Drawing.Size(155, 21);
            this.DTPickerCreateDateFrom.TabIndex = 17;
            this.DTPickerCreateDateFrom.ValueChanged += new System.EventHandler(this.DTPickerCreateDateFrom_ValueChanged);
            // 
            // CheckCreate
            // 
            this.CheckCreate.AutoSize = true;
            this.CheckCreate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckCreate.Location = new System.Drawing.Point(6, 133);
            this.CheckCreate.Name = "CheckCreate";
            this.CheckCreate.Size = new System.Drawing.Size(124, 19);
            this.CheckCreate.TabIndex = 16;
            this.CheckCreate.Text = "შექმნის თარიღი";
            this.CheckCreate.UseVisualStyleBackColor = true;
            this.CheckCreate.CheckedChanged += new System.EventHandler(this.CheckCreate_CheckedChanged);
            // 
            // TextCarNumb
            // 
            this.TextCarNumb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextCarNumb.Location = new System.Drawing.Point(163, 110);
            this.TextCarNumb.MaxLength = 255;
            this.TextCarNumb.Name = "TextCarNumb";
            this.TextCarNumb.Size = new System.Drawing.Size(126, 21);
            this.TextCarNumb.TabIndex = 15;
            // 
            // CheckCarNumb
            // 
            this.CheckCarNumb.AutoSize = true;
            this.CheckCarNumb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckCarNumb.Location = new System.Drawing.Point(6, 112);
            this.CheckCarNumb.Name = "CheckCarNumb";
            this.CheckCarNumb.Size = new System.Drawing.Size(126, 19);
            this.CheckCarNumb.TabIndex = 14;
            this.CheckCarNumb.Text = "მანქანის ნომერი";
            this.CheckCarNumb.UseVisualStyleBackColor = true;
            this.CheckCarNumb.CheckedChanged += new System.EventHandler(this.CheckCarNumb_CheckedChanged);
            // 
            // CheckStatDeleted
            // 
            this.CheckStatDeleted.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckStatDeleted.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckStatDeleted.Location = new System.Drawing.Point(513, 84);
            this.CheckStatDeleted.Name = "CheckStatDeleted";
            this.CheckStatDeleted.Size = new System.Drawing.Size(126, 26);
            this.CheckStatDeleted.TabIndex = 13;
            this.CheckStatDeleted.Text = "წაშლილი";
            this.CheckStatDeleted.UseVisualStyleBackColor = true;
            // 
            // CheckStatClosed
            // 
            this.CheckStatClosed.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckStatClosed.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckStatClosed.Location = new System.Drawing.Point(384, 84);
            this.CheckStatClosed.Name = "CheckStatClosed";
            this.CheckStatClosed.Size = new System.Drawing.Size(126, 26);
            this.CheckStatClosed.TabIndex = 12;
            this.CheckStatClosed.Text = "დახურული";
            this.CheckStatClosed.UseVisualStyleBackColor = true;
            // 
            // CheckStatActive
            // 
            this.CheckStatActive.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckStatActive.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckStatActive.Location = new System.Drawing.Point(255, 84);
            this.CheckStatActive.Name = "CheckStatActive";
            this.CheckStatActive.Size = new System.Drawing.Size(126, 26);
            this.CheckStatActive.TabIndex = 11;
            this.CheckStatActive.Text = "გააქტიურებული";
            this.CheckStatActive.UseVisualStyleBackColor = true;
            // 
            // CheckStatSaved
            // 
            this.CheckStatSaved.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckStatSaved.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckStatSaved.Location = new System.Drawing.Point(126, 84);
            this.CheckStatSaved.Name = "CheckStatSaved";
            this.CheckStatSaved.Size = new System.Drawing.Size(126, 26);
            this.CheckStatSaved.TabIndex = 10;
            this.CheckStatSaved.Text = "შენახული";
            this.CheckStatSaved.UseVisualStyleBackColor = true;
            // 
            // CheckStat
            // 
            this.CheckStat.AutoSize = true;
            this.CheckStat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckStat.Location = new System.Drawing.Point(6, 86);
            this.CheckStat.Name = "CheckStat";
            this.CheckStat.Size = new System.Drawing.Size(80, 19);
            this.CheckStat.TabIndex = 9;
            this.CheckStat.Text = "სტატუსი";
            this.CheckStat.UseVisualStyleBackColor = true;
            this.CheckStat.CheckedChanged += new System.EventHandler(this.CheckStat_CheckedChanged);
            // 
            // TextByer_tin
            // 
            this.TextByer_tin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextByer_tin.Location = new System.Drawing.Point(383, 62);
            this.TextByer_tin.MaxLength = 255;
            this.TextByer_tin.Name = "TextByer_tin";
            this.TextByer_tin.Size = new System.Drawing.Size(212, 21);
            this.TextByer_tin.TabIndex = 8;
            // 
            // CheckByer_tin
            // 
            this.CheckByer_tin.AutoSize = true;
            this.CheckByer_tin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckByer_tin.Location = new System.Drawing.Point(6, 60);
            this.CheckByer_tin.Name = "CheckByer_tin";
            this.CheckByer_tin.Size = new System.Drawing.Size(360, 19);
            this.CheckByer_tin.TabIndex = 7;
            this.CheckByer_tin.Text = "მყიდველის პირადი ნომერი და საიდენტიფიკაციო კოდი";
            this.CheckByer_tin.UseVisualStyleBackColor = true;
            this.CheckByer_tin.CheckedChanged += new System.EventHandler(this.CheckByer_tin_CheckedChanged);
            // 
            // CheckWBTypeSubWB
            // 
            this.CheckWBTypeSubWB.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckWBTypeSubWB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckWBTypeSubWB.Location = new System.Drawing.Point(535, 35);
            this.CheckWBTypeSubWB.Name = "CheckWBTypeSubWB";
            this.CheckWBTypeSubWB.Size = new System.Drawing.Size(193, 26);
            this.CheckWBTypeSubWB.TabIndex = 6;
            this.CheckWBTypeSubWB.Text = "ქვეზედნადები";
            this.CheckWBTypeSubWB.UseVisualStyleBackColor = true;
            // 
            // CheckWBTypeWithoutTransport
            // 
            this.CheckWBTypeWithoutTransport.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckWBTypeWithoutTransport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckWBTypeWithoutTransport.Location = new System.Drawing.Point(319, 35);
            this.CheckWBTypeWithoutTransport.Name = "CheckWBTypeWithoutTransport";
            this.CheckWBTypeWithoutTransport.Size = new System.Drawing.Size(216, 26);
            this.CheckWBTypeWithoutTransport.TabIndex = 5;
            this.CheckWBTypeWithoutTransport.Text = "მიწოდება ტრანსპ. გარეშე";
            this.CheckWBTypeWithoutTransport.UseVisualStyleBackColor = true;
            // 
            // CheckWBTypeDistribution
            // 
            this.CheckWBTypeDistribution.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckWBTypeDistribution.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckWBTypeDistribution.Location = new System.Drawing.Point(126, 35);
            this.CheckWBTypeDistribution.Name = "CheckWBTypeDistribution";
            this.CheckWBTypeDistribution.Size = new System.Drawing.Size(193, 26);
            this.CheckWBTypeDistribution.TabIndex = 4;
            this.CheckWBTypeDistribution.Text = "დისტრიბუცია";
            this.CheckWBTypeDistribution.UseVisualStyleBackColor = true;
            // 
            // CheckWBTypeReturn
            // 
            this.CheckWBTypeReturn.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckWBTypeReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckWBTypeReturn.Location = new System.Drawing.Point(535, 10);
            this.CheckWBTypeReturn.Name = "CheckWBTypeReturn";
            this.CheckWBTypeReturn.Size = new System.Drawing.Size(193, 26);
            this.CheckWBTypeReturn.TabIndex = 3;
            this.CheckWBTypeReturn.Text = "მობრუნება";
            this.CheckWBTypeReturn.UseVisualStyleBackColor = true;
            // 
            // CheckWBTypeWithTransport
            // 
            this.CheckWBTypeWithTransport.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckWBTypeWithTransport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckWBTypeWithTransport.Location = new System.Drawing.Point(319, 10);
            this.CheckWBTypeWithTransport.Name = "CheckWBTypeWithTransport";
            this.CheckWBTypeWithTransport.Size = new System.Drawing.Size(216, 26);
            this.CheckWBTypeWithTransport.TabIndex = 2;
            this.CheckWBTypeWithTransport.Text = "მიწოდება ტრანსპორტირებით";
            this.CheckWBTypeWithTransport.UseVisualStyleBackColor = true;
            // 
            // CheckWBTypeInternal
            // 
            this.CheckWBTypeInternal.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckWBTypeInternal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckWBTypeInternal.Location = new System.Drawing.Point(126, 10);
            this.CheckWBTypeInternal.Name = "CheckWBTypeInternal";
            this.CheckWBTypeInternal.Size = new System.Drawing.Size(193, 26);
            this.CheckWBTypeInternal.TabIndex = 1;
            this.CheckWBTypeInternal.Text = "შიდა გადაზიდვა";
            this.CheckWBTypeInternal.UseVisualStyleBackColor = true;
            // 
            // CheckWBType
            // 
            this.CheckWBType.AutoSize = true;
            this.CheckWBType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckWBType.Location = new System.Drawing.Point(6, 29);
            this.CheckWBType.Name = "CheckWBType";
            this.CheckWBType.Size = new System.Drawing.Size(54, 19);
            this.CheckWBType.TabIndex = 0;
            this.CheckWBType.Text = "ტიპი";
            this.CheckWBType.UseVisualStyleBackColor = true;
            this.CheckWBType.CheckedChanged += new System.EventHandler(this.CheckWBType_CheckedChanged);
            // 
            // CheckFilter
            // 
            this.CheckFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckFilter.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckFilter.Location = new System.Drawing.Point(664, 54);
            this.CheckFilter.Name = "CheckFilter";
            this.CheckFilter.Size = new System.Drawing.Size(116, 26);
            this.CheckFilter.TabIndex = 4;
            this.CheckFilter.Text = "ფილტრი";
            this.CheckFilter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CheckFilter.UseVisualStyleBackColor = true;
            this.CheckFilter.CheckedChanged += new System.EventHandler(this.CheckFilter_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(215, 20);
            this.label1.TabIndex = 57;
            this.label1.Text = "ორგანიზაცია";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxOrganization
            // 
            this.textBoxOrganization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxOrganization.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOrganization.Location = new System.Drawing.Point(224, 58);
            this.textBoxOrganization.MaxLength = 255;
            this.textBoxOrganization.Name = "textBoxOrganization";
            this.textBoxOrganization.ReadOnly = true;
            this.textBoxOrganization.Size = new System.Drawing.Size(430, 21);
            this.textBoxOrganization.TabIndex = 3;
            this.textBoxOrganization.TabStop = false;
            // 
            // buttonDownloadWaybills
            // 
            this.buttonDownloadWaybills.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownloadWaybills.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadWaybills.Location = new System.Drawing.Point(12, 458);
            this.buttonDownloadWaybills.Name = "buttonDownloadWaybills";
            this.buttonDownloadWaybills.Size = new System.Drawing.Size(779, 26);
            this.buttonDownloadWaybills.TabIndex = 6;
            this.buttonDownloadWaybills.Text = "ჩამოტვირთე ზედნადებები შემოსავლების სამსახურის მონაცემთა ბაზიდან";
            this.buttonDownloadWaybills.UseVisualStyleBackColor = true;
            this.buttonDownloadWaybills.Click += new System.EventHandler(this.buttonDownloadWaybills_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.Location = new System.Drawing.Point(702, 606);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 26);
            this.buttonClose.TabIndex = 12;
            this.buttonClose.Text = "დახურე";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonReceive
            // 
            this.buttonReceive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReceive.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonReceive.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonReceive.Location = new System.Drawing.Point(519, 606);
            this.buttonReceive.Name = "buttonReceive";
            this.buttonReceive.Size = new System.Drawing.Size(182, 26);
            this.buttonReceive.TabIndex = 11;
            this.buttonReceive.Text = "ჩამოტვირთე";
            this.buttonReceive.UseVisualStyleBackColor = true;
            this.buttonReceive.Visible = false;
            this.buttonReceive.Click += new System.EventHandler(this.buttonReceive_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 492);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(779, 19);
            this.progressBar1.TabIndex = 7;
            this.progressBar1.Visible = false;
            // 
            // buttonCheckServiceUsers
            // 
            this.buttonCheckServiceUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCheckServiceUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCheckServiceUsers.Location = new System.Drawing.Point(12, 607);
            this.buttonCheckServiceUsers.Name = "buttonCheckServiceUsers";
            this.buttonCheckServiceUsers.Size = new System.Drawing.Size(242, 26);
            this.buttonCheckServiceUsers.TabIndex = 9;
            this.buttonCheckServiceUsers.TabStop = false;
            this.buttonCheckServiceUsers.Text = "სერვისის შემოწმება";
            this.buttonCheckServiceUsers.UseVisualStyleBackColor = true;
            this.buttonCheckServiceUsers.Click += new System.EventHandler(this.buttonCheckServiceUsers_Click);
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
            this.dataTreeGridView1.Location = new System.Drawing.Point(12, 512);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(779, 90);
            this.dataTreeGridView1.TabIndex = 8;
            this.dataTreeGridView1.Visible = false;
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // textBoxServiceUserName
            // 
            this.textBoxServiceUserName.AllowDrop = true;
            this.textBoxServiceUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxServiceUserName.FormattingEnabled = true;
            this.textBoxServiceUserName.Location = new System.Drawing.Point(224, 3);
            this.textBoxServiceUserName.Name = "textBoxServiceUserName";
            this.textBoxServiceUserName.Size = new System.Drawing.Size(430, 23);
            this.textBoxServiceUserName.TabIndex = 58;
            // 
            // buttonInDetails
            // 
            this.buttonInDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonInDetails.Location = new System.Drawing.Point(407, 606);
            this.buttonInDetails.Name = "buttonInDetails";
            this.buttonInDetails.Size = new System.Drawing.Size(109, 26);
            this.buttonInDetails.TabIndex = 10;
            this.buttonInDetails.TabStop = false;
            this.buttonInDetails.Text = "დეტალურად";
            this.buttonInDetails.UseVisualStyleBackColor = true;
            this.buttonInDetails.Visible = false;
            this.buttonInDetails.Click += new System.EventHandler(this.buttonInDetails_Click);
            // 
            // TextTransportationEndPlace
            // 
            this.TextTransportationEndPlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextTransportationEndPlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TextTransportationEndPlace.Location = new System.Drawing.Point(295, 343);
            this.TextTransportationEndPlace.MaxLength = 255;
            this.TextTransportationEndPlace.Name = "TextTransportationEndPlace";
            this.TextTransportationEndPlace.Size = new System.Drawing.Size(470, 21);
            this.TextTransportationEndPlace.TabIndex = 94;
            // 
            // CheckTransportationEndPlace
            // 
            this.CheckTransportationEndPlace.AutoSize = true;
            this.CheckTransportationEndPlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CheckTransportationEndPlace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CheckTransportationEndPlace.Location = new System.Drawing.Point(6, 345);
            this.CheckTransportationEndPlace.Name = "CheckTransportationEndPlace";
            this.CheckTransportationEndPlace.Size = new System.Drawing.Size(278, 19);
            this.CheckTransportationEndPlace.TabIndex = 93;
            this.CheckTransportationEndPlace.Text = "ტრანსპორტირების დასრულების ადგილი";
            this.CheckTransportationEndPlace.UseVisualStyleBackColor = true;
            this.CheckTransportationEndPlace.CheckedChanged += new System.EventHandler(this.CheckTransportationEndPlace_CheckedChanged);
            // 
            // FormDownloadOwnWaybills
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(803, 633);
            this.Controls.Add(this.buttonInDetails);
            this.Controls.Add(this.textBoxServiceUserName);
            this.Controls.Add(this.textBoxOrganization);
            this.Controls.Add(this.CheckFilter);
            this.Controls.Add(this.buttonCheckServiceUsers);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDownloadWaybills);
            this.Controls.Add(this.buttonReceive);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CheckSavePassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.label5);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(818, 614);
            this.Name = "FormDownloadOwnWaybills";
            this.Text = "ჩამოტვირთე საკუთარი ზედნადებები";
            this.Activated += new System.EventHandler(this.FormDownloadWaybill_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownloadWaybill_FormClosing);
            this.Load += new System.EventHandler(this.FormDownloadWaybill_Load);
            this.Resize += new System.EventHandler(this.FormDownloadWaybill_Resize);
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox CheckSavePassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.GroupBox Frame1;
        private System.Windows.Forms.CheckBox CheckWBTypeSubWB;
        private System.Windows.Forms.CheckBox CheckWBTypeWithoutTransport;
        private System.Windows.Forms.CheckBox CheckWBTypeDistribution;
        private System.Windows.Forms.CheckBox CheckWBTypeReturn;
        private System.Windows.Forms.CheckBox CheckWBTypeWithTransport;
        private System.Windows.Forms.CheckBox CheckWBTypeInternal;
        private System.Windows.Forms.CheckBox CheckWBType;
        private System.Windows.Forms.CheckBox CheckFilter;
        private System.Windows.Forms.TextBox TextByer_tin;
        private System.Windows.Forms.CheckBox CheckByer_tin;
        private System.Windows.Forms.CheckBox CheckStatDeleted;
        private System.Windows.Forms.CheckBox CheckStatClosed;
        private System.Windows.Forms.CheckBox CheckStatActive;
        private System.Windows.Forms.CheckBox CheckStatSaved;
        private System.Windows.Forms.CheckBox CheckStat;
        private System.Windows.Forms.CheckBox CheckCreate;
        private System.Windows.Forms.TextBox TextCarNumb;
        private System.Windows.Forms.CheckBox CheckCarNumb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxOrganization;
        public System.Windows.Forms.DateTimePicker DTPickerCreateDateFrom;
        private System.Windows.Forms.Label LabelCreateFrom;
        public System.Windows.Forms.DateTimePicker DTPickerCreateDateTo;
        private System.Windows.Forms.Label LabelCloseFrom;
        public System.Windows.Forms.DateTimePicker DTPickerCloseDateTo;
        public System.Windows.Forms.DateTimePicker DTPickerCloseDateFrom;
        private System.Windows.Forms.CheckBox CheckClose;
        private System.Windows.Forms.Label LabelDeliveryFrom;
        public System.Windows.Forms.DateTimePicker DTPickerDelivDateTo;
        public System.Windows.Forms.DateTimePicker DTPickerDelivDateFrom;
        private System.Windows.Forms.CheckBox CheckDelivery;
        private System.Windows.Forms.Label LabelStartFrom;
        public System.Windows.Forms.DateTimePicker DTPickerStartDateTo;
        public System.Windows.Forms.DateTimePicker DTPickerStartDateFrom;
        private System.Windows.Forms.CheckBox CheckStart;
        private System.Windows.Forms.CheckBox CheckConfirmed;
        private System.Windows.Forms.TextBox TextComment;
        private System.Windows.Forms.CheckBox CheckComment;
        private System.Windows.Forms.TextBox TextWayBillNumber;
        private System.Windows.Forms.CheckBox CheckWayBillNumber;
        private System.Windows.Forms.TextBox TextAmount;
        private System.Windows.Forms.CheckBox CheckAmount;
        private System.Windows.Forms.TextBox TextDriverTIN;
        private System.Windows.Forms.CheckBox CheckDriver;
        private System.Windows.Forms.Button buttonDownloadWaybills;
        private System.Windows.Forms.Button buttonClose;
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonReceive;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelCloseDateTo;
        private System.Windows.Forms.Label labelDelivDateTo;
        private System.Windows.Forms.Label labelStartDateTo;
        private System.Windows.Forms.Label labelCreateDateTo;
        private System.Windows.Forms.CheckBox CheckNotConfirmed;
        private System.Windows.Forms.Button buttonCheckServiceUsers;
        private System.Windows.Forms.ComboBox textBoxServiceUserName;
        private System.Windows.Forms.Button buttonInDetails;
        private System.Windows.Forms.TextBox TextTransportationEndPlace;
        private System.Windows.Forms.CheckBox CheckTransportationEndPlace;
    }
}
