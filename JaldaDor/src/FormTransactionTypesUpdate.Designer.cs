namespace JaldaDor
{
    partial class FormTransactionTypesUpdate
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.CheckBox checkBoxContainsManagerialInformation;
        private System.Windows.Forms.Label labelContainsManagerialInformation;
        private VELVETRO.OUCImagePicker oucImagePickerImage;
        private System.Windows.Forms.Label labelImage;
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
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.labelComment = new System.Windows.Forms.Label();
            this.checkBoxContainsManagerialInformation = new System.Windows.Forms.CheckBox();
            this.labelContainsManagerialInformation = new System.Windows.Forms.Label();
            this.oucImagePickerImage = new VELVETRO.OUCImagePicker();
            this.labelImage = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(10, 13);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(126, 23);
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(144, 13);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(322, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(10, 45);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(126, 23);
            this.labelComment.Text = "Comment";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxComment.Location = new System.Drawing.Point(144, 45);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(322, 60);
            this.textBoxComment.TabIndex = 1;
            this.textBoxComment.Multiline = true;
            // 
            // labelContainsManagerialInformation
            // 
            this.labelContainsManagerialInformation.Location = new System.Drawing.Point(10, 117);
            this.labelContainsManagerialInformation.Name = "labelContainsManagerialInformation";
            this.labelContainsManagerialInformation.Size = new System.Drawing.Size(126, 23);
            this.labelContainsManagerialInformation.Text = "Contains managerial information";
            this.labelContainsManagerialInformation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxContainsManagerialInformation
            // 
            this.checkBoxContainsManagerialInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxContainsManagerialInformation.Location = new System.Drawing.Point(144, 117);
            this.checkBoxContainsManagerialInformation.Name = "checkBoxContainsManagerialInformation";
            this.checkBoxContainsManagerialInformation.Size = new System.Drawing.Size(322, 20);
            this.checkBoxContainsManagerialInformation.TabIndex = 2;
            // 
            // labelImage
            // 
            this.labelImage.Location = new System.Drawing.Point(10, 149);
            this.labelImage.Name = "labelImage";
            this.labelImage.Size = new System.Drawing.Size(126, 23);
            this.labelImage.Text = "Image";
            this.labelImage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucImagePickerImage
            // 
            this.oucImagePickerImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucImagePickerImage.Location = new System.Drawing.Point(144, 149);
            this.oucImagePickerImage.Name = "oucImagePickerImage";
            this.oucImagePickerImage.Size = new System.Drawing.Size(64, 64);
            this.oucImagePickerImage.TabIndex = 3;
            this.oucImagePickerImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.oucImagePickerImage.OUCImagePickerChanged += new VELVETRO.OUCImagePickerEventHandler(this.oucImagePickerImage_OUCImagePickerChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(295, 229);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(384, 229);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormTransactionTypesUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 265);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.checkBoxContainsManagerialInformation);
            this.Controls.Add(this.labelContainsManagerialInformation);
            this.Controls.Add(this.oucImagePickerImage);
            this.Controls.Add(this.labelImage);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(494, 304);
            this.Name = "FormTransactionTypesUpdate";
            this.Text = "Transaction type update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTransactionTypesUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTransactionTypesUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormTransactionTypesUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTransactionTypesUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
