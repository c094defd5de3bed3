namespace BralaDex
{
    partial class FormRestore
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRestore));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonRestoreFolder = new System.Windows.Forms.Button();
            this.labelBackUpFilePath = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRestore = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.checkedListBoxDataBaseList = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // buttonRestoreFolder
            // 
            this.buttonRestoreFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRestoreFolder.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRestoreFolder.Location = new System.Drawing.Point(476, 41);
            this.buttonRestoreFolder.Name = "buttonRestoreFolder";
            this.buttonRestoreFolder.Size = new System.Drawing.Size(31, 23);
            this.buttonRestoreFolder.TabIndex = 1;
            this.buttonRestoreFolder.Text = ". . .";
            this.buttonRestoreFolder.UseVisualStyleBackColor = true;
            this.buttonRestoreFolder.Click += new System.EventHandler(this.buttonRestoreFolder_Click);
            // 
            // labelBackUpFilePath
            // 
            this.labelBackUpFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBackUpFilePath.BackColor = System.Drawing.SystemColors.Control;
            this.labelBackUpFilePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelBackUpFilePath.Location = new System.Drawing.Point(8, 40);
            this.labelBackUpFilePath.Name = "labelBackUpFilePath";
            this.labelBackUpFilePath.Size = new System.Drawing.Size(463, 24);
            this.labelBackUpFilePath.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Backup file path";
            // 
            // buttonRestore
            // 
            this.buttonRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRestore.Location = new System.Drawing.Point(387, 362);
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Size = new System.Drawing.Size(120, 23);
            this.buttonRestore.TabIndex = 6;
            this.buttonRestore.Text = "Restore";
            this.buttonRestore.UseVisualStyleBackColor = true;
            this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStatus.AutoSize = true;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(8, 363);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(13, 20);
            this.labelStatus.TabIndex = 8;
            this.labelStatus.Text = " ";
            // 
            // checkedListBoxDataBaseList
            // 
            this.checkedListBoxDataBaseList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBoxDataBaseList.CheckOnClick = true;
            this.checkedListBoxDataBaseList.FormattingEnabled = true;
            this.checkedListBoxDataBaseList.Location = new System.Drawing.Point(8, 80);
            this.checkedListBoxDataBaseList.Name = "checkedListBoxDataBaseList";
            this.checkedListBoxDataBaseList.Size = new System.Drawing.Size(496, 274);
            this.checkedListBoxDataBaseList.TabIndex = 9;
            this.checkedListBoxDataBaseList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxDataBaseList_ItemCheck);
            // 
            // FormRestore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 393);
            this.Controls.Add(this.checkedListBoxDataBaseList);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonRestore);
            this.Controls.Add(this.labelBackUpFilePath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonRestoreFolder);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(533, 431);
            this.Name = "FormRestore";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restore";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRestore_FormClosing);
            this.Load += new System.EventHandler(this.FormRestore_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button buttonRestoreFolder;
        private System.Windows.Forms.Label labelBackUpFilePath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonRestore;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.CheckedListBox checkedListBoxDataBaseList;
    }
}
