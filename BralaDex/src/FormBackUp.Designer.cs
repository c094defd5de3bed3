namespace BralaDex
{
    partial class FormBackUp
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBackUp));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonBackUpFolder = new System.Windows.Forms.Button();
            this.labelBackUpFilePath = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonBackUp = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.checkedListBoxDataBaseListSQL = new System.Windows.Forms.CheckedListBox();
            this.checkBoxSelectAllSQL = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboSQLServers = new System.Windows.Forms.ComboBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.checkedListBoxDataBaseListLocal = new System.Windows.Forms.CheckedListBox();
            this.checkBoxSelectAllLocal = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonBackUpFolder
            // 
            this.buttonBackUpFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonBackUpFolder.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.buttonBackUpFolder.Location = new System.Drawing.Point(585, 41);
            this.buttonBackUpFolder.Name = "buttonBackUpFolder";
            this.buttonBackUpFolder.Size = new System.Drawing.Size(31, 23);
            this.buttonBackUpFolder.TabIndex = 1;
            this.buttonBackUpFolder.Text = ". . .";
            this.buttonBackUpFolder.UseVisualStyleBackColor = true;
            this.buttonBackUpFolder.Click += new System.EventHandler(this.buttonBackUpFolder_Click);
            // 
            // labelBackUpFilePath
            // 
            this.labelBackUpFilePath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelBackUpFilePath.BackColor = System.Drawing.SystemColors.Control;
            this.labelBackUpFilePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelBackUpFilePath.Location = new System.Drawing.Point(8, 40);
            this.labelBackUpFilePath.Name = "labelBackUpFilePath";
            this.labelBackUpFilePath.Size = new System.Drawing.Size(572, 24);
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
            // buttonBackUp
            // 
            this.buttonBackUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonBackUp.Location = new System.Drawing.Point(448, 416);
            this.buttonBackUp.Name = "buttonBackUp";
            this.buttonBackUp.Size = new System.Drawing.Size(166, 26);
            this.buttonBackUp.TabIndex = 6;
            this.buttonBackUp.Text = "Backup";
            this.buttonBackUp.UseVisualStyleBackColor = true;
            this.buttonBackUp.Click += new System.EventHandler(this.buttonBackUp_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.labelStatus.AutoSize = true;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelStatus.Location = new System.Drawing.Point(8, 417);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(13, 20);
            this.labelStatus.TabIndex = 8;
            this.labelStatus.Text = " ";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "CreateNetworkDataBase.ico");
            this.imageList1.Images.SetKeyName(1, "CreateLocalDataBase.ico");
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Location = new System.Drawing.Point(8, 80);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(608, 328);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Databases on your computer";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(16, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(582, 297);
            this.tabControl1.TabIndex = 10;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.comboSQLServers);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.checkBoxSelectAllSQL);
            this.tabPage2.Controls.Add(this.checkedListBoxDataBaseListSQL);
            this.tabPage2.ImageIndex = 0;
            this.tabPage2.Location = new System.Drawing.Point(4, 32);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(574, 261);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Network";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // checkedListBoxDataBaseListSQL
            // 
            this.checkedListBoxDataBaseListSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkedListBoxDataBaseListSQL.CheckOnClick = true;
            this.checkedListBoxDataBaseListSQL.FormattingEnabled = true;
            this.checkedListBoxDataBaseListSQL.Location = new System.Drawing.Point(12, 44);
            this.checkedListBoxDataBaseListSQL.Name = "checkedListBoxDataBaseListSQL";
            this.checkedListBoxDataBaseListSQL.Size = new System.Drawing.Size(550, 199);
            this.checkedListBoxDataBaseListSQL.TabIndex = 13;
            this.checkedListBoxDataBaseListSQL.UseCompatibleTextRendering = true;
            // 
            // checkBoxSelectAllSQL
            // 
            this.checkBoxSelectAllSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxSelectAllSQL.AutoSize = true;
            this.checkBoxSelectAllSQL.Location = new System.Drawing.Point(488, 11);
            this.checkBoxSelectAllSQL.Name = "checkBoxSelectAllSQL";
            this.checkBoxSelectAllSQL.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxSelectAllSQL.Size = new System.Drawing.Size(70, 17);
            this.checkBoxSelectAllSQL.TabIndex = 15;
            this.checkBoxSelectAllSQL.Text = "Check all";
            this.checkBoxSelectAllSQL.UseVisualStyleBackColor = true;
            this.checkBoxSelectAllSQL.CheckedChanged += new System.EventHandler(this.checkBoxSelectAllSQL_CheckedChanged);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label5.Location = new System.Drawing.Point(12, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(196, 21);
            this.label5.TabIndex = 16;
            this.label5.Text = "SQL Server on this computer";
            // 
            // comboSQLServers
            // 
            this.comboSQLServers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboSQLServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSQLServers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.comboSQLServers.FormattingEnabled = true;
            this.comboSQLServers.Location = new System.Drawing.Point(216, 8);
            this.comboSQLServers.Name = "comboSQLServers";
            this.comboSQLServers.Size = new System.Drawing.Size(176, 23);
            this.comboSQLServers.TabIndex = 17;
            this.comboSQLServers.DropDown += new System.EventHandler(this.comboSQLServers_DropDown);
            this.comboSQLServers.SelectedIndexChanged += new System.EventHandler(this.comboSQLServers_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.checkBoxSelectAllLocal);
            this.tabPage1.Controls.Add(this.checkedListBoxDataBaseListLocal);
            this.tabPage1.ImageIndex = 1;
            this.tabPage1.Location = new System.Drawing.Point(4, 32);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(574, 261);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Local";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // checkedListBoxDataBaseListLocal
            // 
            this.checkedListBoxDataBaseListLocal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkedListBoxDataBaseListLocal.CheckOnClick = true;
            this.checkedListBoxDataBaseListLocal.FormattingEnabled = true;
            this.checkedListBoxDataBaseListLocal.Location = new System.Drawing.Point(16, 32);
            this.checkedListBoxDataBaseListLocal.Name = "checkedListBoxDataBaseListLocal";
            this.checkedListBoxDataBaseListLocal.Size = new System.Drawing.Size(544, 214);
            this.checkedListBoxDataBaseListLocal.TabIndex = 10;
            this.checkedListBoxDataBaseListLocal.UseCompatibleTextRendering = true;
            // 
            // checkBoxSelectAllLocal
            // 
            this.checkBoxSelectAllLocal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxSelectAllLocal.AutoSize = true;
            this.checkBoxSelectAllLocal.Location = new System.Drawing.Point(490, 8);
            this.checkBoxSelectAllLocal.Name = "checkBoxSelectAllLocal";
            this.checkBoxSelectAllLocal.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxSelectAllLocal.Size = new System.Drawing.Size(70, 17);
            this.checkBoxSelectAllLocal.TabIndex = 12;
            this.checkBoxSelectAllLocal.Text = "Check all";
            this.checkBoxSelectAllLocal.UseVisualStyleBackColor = true;
            this.checkBoxSelectAllLocal.CheckedChanged += new System.EventHandler(this.checkBoxSelectAllLocal_CheckedChanged);
            // 
            // FormBackUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 447);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonBackUp);
            this.Controls.Add(this.labelBackUpFilePath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBackUpFolder);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new System.Drawing.Size(642, 485);
            this.Name = "FormBackUp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Backup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBackUp_FormClosing);
            this.Load += new System.EventHandler(this.FormBackUp_Load);
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button buttonBackUpFolder;
        private System.Windows.Forms.Label labelBackUpFilePath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonBackUp;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.CheckBox checkBoxSelectAllLocal;
        private System.Windows.Forms.CheckedListBox checkedListBoxDataBaseListLocal;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ComboBox comboSQLServers;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxSelectAllSQL;
        private System.Windows.Forms.CheckedListBox checkedListBoxDataBaseListSQL;
    }
}
