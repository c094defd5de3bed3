namespace JaldaDor
{
    partial class FormDocumentsUpdate
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDocumentsUpdate));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.dataTreeGridViewPersons = new VELVETRO.DataTreeGridView();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.label1 = new System.Windows.Forms.Label();
            this.oucComboButtonDocumentType = new VELVETRO.OUCComboButton();
            this.oucPeriodAndDays1 = new VELVETRO.OUCPeriodAndDays();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.tabPage2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(515, 328);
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
            this.buttonOK.Location = new System.Drawing.Point(426, 328);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.Location = new System.Drawing.Point(369, 10);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Size = new System.Drawing.Size(145, 20);
            this.textBoxNumber.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(262, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(104, 23);
            this.label13.TabIndex = 104;
            this.label13.Text = "Number";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDate.Location = new System.Drawing.Point(133, 10);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(123, 23);
            this.dateTimePickerDate.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 23);
            this.label2.TabIndex = 105;
            this.label2.Text = "Date";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(0, 96);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(128, 23);
            this.label15.TabIndex = 107;
            this.label15.Text = "Comment";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 23);
            this.label3.TabIndex = 127;
            this.label3.Text = "Term of validity";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(128, 23);
            this.label5.TabIndex = 130;
            this.label5.Text = "Subject";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSubject.Location = new System.Drawing.Point(133, 64);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new System.Drawing.Size(467, 20);
            this.textBoxSubject.TabIndex = 3;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.toolStrip1);
            this.tabPage2.Controls.Add(this.dataTreeGridViewPersons);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(589, 148);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Linked persons";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewItem,
            this.toolStripButtonUpdateItem,
            this.toolStripButtonDeleteItem,
            this.toolStripSeparator1});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(78, 25);
            this.toolStrip1.TabIndex = 34;
            this.toolStrip1.Text = "Action";
            // 
            // toolStripButtonAddNewItem
            // 
            this.toolStripButtonAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewItem.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewItem.Text = "Add record - Ins";
            this.toolStripButtonAddNewItem.Click += new System.EventHandler(this.toolStripButtonAddNewItem_Click);
            // 
            // toolStripButtonUpdateItem
            // 
            this.toolStripButtonUpdateItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateItem.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateItem.Name = "toolStripButtonUpdateItem";
            this.toolStripButtonUpdateItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateItem.Text = "Update - F2";
            this.toolStripButtonUpdateItem.Click += new System.EventHandler(this.toolStripButtonUpdateItem_Click);
            // 
            // toolStripButtonDeleteItem
            // 
            this.toolStripButtonDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteItem.Text = "Delete record - Del";
            this.toolStripButtonDeleteItem.Click += new System.EventHandler(this.toolStripButtonDeleteItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // dataTreeGridViewPersons
            // 
            this.dataTreeGridViewPersons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewPersons.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewPersons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewPersons.CurrentColumnIndex = -1;
            this.dataTreeGridViewPersons.CurrentRowIndex = -1;
            this.dataTreeGridViewPersons.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewPersons.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridViewPersons.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewPersons.Name = "dataTreeGridViewPersons";
            this.dataTreeGridViewPersons.OUCSetChartXML = null;
            this.dataTreeGridViewPersons.Size = new System.Drawing.Size(583, 118);
            this.dataTreeGridViewPersons.TabIndex = 33;
            this.dataTreeGridViewPersons.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridViewPersons_BeforeStartUpdate);
            this.dataTreeGridViewPersons.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewPersons_ComboButtonButtonClick);
            this.dataTreeGridViewPersons.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewPersons_ComboButtonListNeeded);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.textBoxDescription);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(589, 148);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Description";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDescription.Location = new System.Drawing.Point(3, 3);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(583, 142);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.WordWrap = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(3, 150);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(597, 174);
            this.tabControl1.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 23);
            this.label1.TabIndex = 140;
            this.label1.Text = "Type";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oucComboButtonDocumentType
            // 
            this.oucComboButtonDocumentType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonDocumentType.BackColor = System.Drawing.Color.White;
            this.oucComboButtonDocumentType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonDocumentType.Location = new System.Drawing.Point(133, 38);
            this.oucComboButtonDocumentType.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonDocumentType.Multiline = false;
            this.oucComboButtonDocumentType.Name = "oucComboButtonDocumentType";
            this.oucComboButtonDocumentType.Size = new System.Drawing.Size(467, 23);
            this.oucComboButtonDocumentType.TabIndex = 2;
            this.oucComboButtonDocumentType.Tag = "";
            this.oucComboButtonDocumentType.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonDocumentType_OUCComboButtonChanged);
            // 
            // oucPeriodAndDays1
            // 
            this.oucPeriodAndDays1.BackColor = System.Drawing.Color.Transparent;
            this.oucPeriodAndDays1.CustomDateFormat = "";
            this.oucPeriodAndDays1.DateFrom = new System.DateTime(2023, 10, 26, 12, 56, 5, 32);
            this.oucPeriodAndDays1.DateTo = new System.DateTime(2023, 10, 26, 12, 56, 5, 32);
            this.oucPeriodAndDays1.Days = 0;
            this.oucPeriodAndDays1.Location = new System.Drawing.Point(133, 123);
            this.oucPeriodAndDays1.Name = "oucPeriodAndDays1";
            this.oucPeriodAndDays1.Size = new System.Drawing.Size(339, 22);
            this.oucPeriodAndDays1.TabIndex = 5;
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(133, 96);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = false;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(467, 23);
            this.oucComboButtonComment.TabIndex = 4;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // FormDocumentsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 366);
            this.Controls.Add(this.oucComboButtonDocumentType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxSubject);
            this.Controls.Add(this.oucPeriodAndDays1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.textBoxNumber);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(620, 404);
            this.Name = "FormDocumentsUpdate";
            this.Text = "Document update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDocumentsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDocumentsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormDocumentsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDocumentsUpdate_KeyDown);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxNumber;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Label label2;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label3;
        private VELVETRO.OUCPeriodAndDays oucPeriodAndDays1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.TabControl tabControl1;
        private VELVETRO.OUCComboButton oucComboButtonDocumentType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private VELVETRO.DataTreeGridView dataTreeGridViewPersons;
    }
}
