namespace JaldaDor
{
    partial class FormCostCentreLocationsUpdate
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxLocation;
        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.ComboBox comboBoxOA_CostCentreID;
        private System.Windows.Forms.Label labelOA_CostCentreID;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.Label labelComment;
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
            this.textBoxLocation = new System.Windows.Forms.TextBox();
            this.labelLocation = new System.Windows.Forms.Label();
            this.comboBoxOA_CostCentreID = new System.Windows.Forms.ComboBox();
            this.labelOA_CostCentreID = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.labelComment = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelLocation
            // 
            this.labelLocation.Location = new System.Drawing.Point(10, 13);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(126, 23);
            this.labelLocation.Text = "Location";
            this.labelLocation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxLocation
            // 
            this.textBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLocation.Location = new System.Drawing.Point(144, 13);
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.Size = new System.Drawing.Size(322, 20);
            this.textBoxLocation.TabIndex = 0;
            // 
            // labelOA_CostCentreID
            // 
            this.labelOA_CostCentreID.Location = new System.Drawing.Point(10, 45);
            this.labelOA_CostCentreID.Name = "labelOA_CostCentreID";
            this.labelOA_CostCentreID.Size = new System.Drawing.Size(126, 23);
            this.labelOA_CostCentreID.Text = "Cost centre";
            this.labelOA_CostCentreID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOA_CostCentreID
            // 
            this.comboBoxOA_CostCentreID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOA_CostCentreID.Location = new System.Drawing.Point(144, 45);
            this.comboBoxOA_CostCentreID.Name = "comboBoxOA_CostCentreID";
            this.comboBoxOA_CostCentreID.Size = new System.Drawing.Size(322, 20);
            this.comboBoxOA_CostCentreID.TabIndex = 1;
            this.comboBoxOA_CostCentreID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(10, 77);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(126, 23);
            this.labelComment.Text = "Comment";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxComment.Location = new System.Drawing.Point(144, 77);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(322, 60);
            this.textBoxComment.TabIndex = 2;
            this.textBoxComment.Multiline = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(295, 153);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 27);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(384, 153);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormCostCentreLocationsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 189);
            this.Controls.Add(this.textBoxLocation);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.comboBoxOA_CostCentreID);
            this.Controls.Add(this.labelOA_CostCentreID);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(494, 228);
            this.Name = "FormCostCentreLocationsUpdate";
            this.Text = "Cost centre location update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCostCentreLocationsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCostCentreLocationsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormCostCentreLocationsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCostCentreLocationsUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
