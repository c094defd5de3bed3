namespace VELVETRO
{
    partial class FormLoadSaveStyle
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLoadSaveStyle));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.labelStyleDescription = new System.Windows.Forms.Label();
            this.textBoxStyleName = new System.Windows.Forms.TextBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.dataTreeGridView1 = new DataTreeGridView();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(492, 165);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(100, 31);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.AccessibleDescription = "";
            this.buttonLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLoad.Location = new System.Drawing.Point(389, 165);
            this.buttonLoad.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(97, 28);
            this.buttonLoad.TabIndex = 1;
            this.buttonLoad.Text = "&OK";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // labelStyleDescription
            // 
            this.labelStyleDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStyleDescription.Location = new System.Drawing.Point(7, 166);
            this.labelStyleDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelStyleDescription.MinimumSize = new System.Drawing.Size(151, 20);
            this.labelStyleDescription.Name = "labelStyleDescription";
            this.labelStyleDescription.Size = new System.Drawing.Size(151, 28);
            this.labelStyleDescription.TabIndex = 7;
            this.labelStyleDescription.Text = "Style description";
            this.labelStyleDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxStyleName
            // 
            this.textBoxStyleName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStyleName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxStyleName.Location = new System.Drawing.Point(168, 166);
            this.textBoxStyleName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxStyleName.Multiline = true;
            this.textBoxStyleName.Name = "textBoxStyleName";
            this.textBoxStyleName.Size = new System.Drawing.Size(212, 27);
            this.textBoxStyleName.TabIndex = 0;
            // 
            // buttonSave
            // 
            this.buttonSave.AccessibleDescription = "";
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(385, 165);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(101, 31);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "&OK";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(597, 160);
            this.dataTreeGridView1.TabIndex = 6;
            this.dataTreeGridView1.BeforeInsert += new BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeDelete += new BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.AfterUpdate += new AfterUpdateEventHandler(this.dataTreeGridView1_AfterUpdate);
            this.dataTreeGridView1.AfterDelete += new AfterDeleteEventHandler(this.dataTreeGridView1_AfterDelete);
            this.dataTreeGridView1.SelectionChanged += new System.EventHandler(this.dataTreeGridView1_SelectionChanged);
            // 
            // FormLoadSaveStyle
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 196);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.textBoxStyleName);
            this.Controls.Add(this.labelStyleDescription);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonLoad);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(611, 232);
            this.Name = "FormLoadSaveStyle";
            this.Text = "Load style";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLoadSaveStyle_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormLoadSaveStyle_FormClosed);
            this.Load += new System.EventHandler(this.FormLoadSaveStyle_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonLoad;
        private DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Label labelStyleDescription;
        private System.Windows.Forms.TextBox textBoxStyleName;
        private System.Windows.Forms.Button buttonSave;
    }
}
