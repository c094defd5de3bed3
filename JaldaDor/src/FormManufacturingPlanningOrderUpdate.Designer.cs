namespace JaldaDor
{
    partial class FormManufacturingPlanningOrderUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManufacturingPlanningOrderUpdate));
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.label19 = new System.Windows.Forms.Label();
            this.textBoxDocumentNumber = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Orderer = new System.Windows.Forms.Label();
            this.textOrderer = new System.Windows.Forms.TextBox();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.oucOrdererCode = new VELVETRO.OUCComboButton();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDocumentNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(180, 23);
            this.label3.TabIndex = 95;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDate.Location = new System.Drawing.Point(190, 12);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(155, 20);
            this.dateTimePickerDate.TabIndex = 0;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(6, 13);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(180, 23);
            this.label19.TabIndex = 94;
            this.label19.Text = "Date";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxDocumentNumber
            // 
            this.textBoxDocumentNumber.Location = new System.Drawing.Point(192, 39);
            this.textBoxDocumentNumber.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.textBoxDocumentNumber.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Size = new System.Drawing.Size(153, 20);
            this.textBoxDocumentNumber.TabIndex = 1;
            this.textBoxDocumentNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(180, 23);
            this.label1.TabIndex = 93;
            this.label1.Text = "Document number";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(444, 126);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(354, 126);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // Orderer
            // 
            this.Orderer.Location = new System.Drawing.Point(5, 61);
            this.Orderer.Name = "Orderer";
            this.Orderer.Size = new System.Drawing.Size(180, 38);
            this.Orderer.TabIndex = 97;
            this.Orderer.Text = "Orderer";
            this.Orderer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textOrderer
            // 
            this.textOrderer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textOrderer.BackColor = System.Drawing.Color.White;
            this.textOrderer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textOrderer.Location = new System.Drawing.Point(348, 72);
            this.textOrderer.MaxLength = 255;
            this.textOrderer.Name = "textOrderer";
            this.textOrderer.ReadOnly = true;
            this.textOrderer.Size = new System.Drawing.Size(179, 20);
            this.textOrderer.TabIndex = 98;
            this.textOrderer.TabStop = false;
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(189, 99);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.MinimumSize = new System.Drawing.Size(301, 2);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(338, 24);
            this.oucComboButtonComment.TabIndex = 3;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // oucOrdererCode
            // 
            this.oucOrdererCode.BackColor = System.Drawing.Color.White;
            this.oucOrdererCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucOrdererCode.Location = new System.Drawing.Point(189, 71);
            this.oucOrdererCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucOrdererCode.Multiline = false;
            this.oucOrdererCode.Name = "oucOrdererCode";
            this.oucOrdererCode.Size = new System.Drawing.Size(156, 23);
            this.oucOrdererCode.TabIndex = 2;
            this.oucOrdererCode.Tag = "";
            this.oucOrdererCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucOrderer_OUCComboButtonChanged);
            // 
            // FormManufacturingPlanningOrderUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 155);
            this.Controls.Add(this.textOrderer);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.oucOrdererCode);
            this.Controls.Add(this.Orderer);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.textBoxDocumentNumber);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(555, 193);
            this.Name = "FormManufacturingPlanningOrderUpdate";
            this.Text = "Manufacturing planning order update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPlanningOrderUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormManufacturingPlanningOrderUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormPlanningOrderUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPlanningOrderUpdate_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDocumentNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown textBoxDocumentNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private VELVETRO.OUCComboButton oucOrdererCode;
        private System.Windows.Forms.Label Orderer;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.TextBox textOrderer;
    }
}
