namespace JaldaDor
{
    partial class FormEmployeeDepartmentUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEmployeeDepartmentUpdate));
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStriputtonAddNewEmployeePositionTitle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateEmployeePositionTitle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteEmployeePositionTitle = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewEmployeePositionTitle = new VELVETRO.DataTreeGridView();
            this.oucComboButtonParent = new VELVETRO.OUCComboButton();
            this.labelParent = new System.Windows.Forms.Label();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(152, 38);
            this.textBoxName.MaxLength = 500;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(315, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(2, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 23);
            this.label3.TabIndex = 33;
            this.label3.Text = "Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(390, 364);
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
            this.buttonOK.Location = new System.Drawing.Point(283, 364);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(108, 27);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Controls.Add(this.dataTreeGridViewEmployeePositionTitle);
            this.groupBox1.Location = new System.Drawing.Point(5, 112);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(468, 247);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Employee position title";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStriputtonAddNewEmployeePositionTitle,
            this.toolStripButtonUpdateEmployeePositionTitle,
            this.toolStripButtonDeleteEmployeePositionTitle});
            this.toolStrip1.Location = new System.Drawing.Point(5, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(72, 25);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "Action";
            // 
            // toolStriputtonAddNewEmployeePositionTitle
            // 
            this.toolStriputtonAddNewEmployeePositionTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStriputtonAddNewEmployeePositionTitle.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStriputtonAddNewEmployeePositionTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStriputtonAddNewEmployeePositionTitle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStriputtonAddNewEmployeePositionTitle.Name = "toolStriputtonAddNewEmployeePositionTitle";
            this.toolStriputtonAddNewEmployeePositionTitle.Size = new System.Drawing.Size(23, 22);
            this.toolStriputtonAddNewEmployeePositionTitle.Text = "Add record";
            this.toolStriputtonAddNewEmployeePositionTitle.Click += new System.EventHandler(this.toolStripButtonAddNewEmployeePositionTitle_Click);
            // 
            // toolStripButtonUpdateEmployeePositionTitle
            // 
            this.toolStripButtonUpdateEmployeePositionTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateEmployeePositionTitle.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateEmployeePositionTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateEmployeePositionTitle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateEmployeePositionTitle.Name = "toolStripButtonUpdateEmployeePositionTitle";
            this.toolStripButtonUpdateEmployeePositionTitle.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateEmployeePositionTitle.Text = "Update";
            this.toolStripButtonUpdateEmployeePositionTitle.Click += new System.EventHandler(this.toolStripButtonUpdateEmployeePositionTitle_Click);
            // 
            // toolStripButtonDeleteEmployeePositionTitle
            // 
            this.toolStripButtonDeleteEmployeePositionTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteEmployeePositionTitle.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteEmployeePositionTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteEmployeePositionTitle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteEmployeePositionTitle.Name = "toolStripButtonDeleteEmployeePositionTitle";
            this.toolStripButtonDeleteEmployeePositionTitle.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteEmployeePositionTitle.Text = "Delete record";
            this.toolStripButtonDeleteEmployeePositionTitle.Click += new System.EventHandler(this.toolStripButtonDeleteEmployeePositionTitle_Click);
            // 
            // dataTreeGridViewEmployeePositionTitle
            // 
            this.dataTreeGridViewEmployeePositionTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewEmployeePositionTitle.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewEmployeePositionTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewEmployeePositionTitle.CurrentColumnIndex = -1;
            this.dataTreeGridViewEmployeePositionTitle.CurrentRowIndex = -1;
            this.dataTreeGridViewEmployeePositionTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewEmployeePositionTitle.Location = new System.Drawing.Point(5, 41);
            this.dataTreeGridViewEmployeePositionTitle.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewEmployeePositionTitle.Name = "dataTreeGridViewEmployeePositionTitle";
            this.dataTreeGridViewEmployeePositionTitle.OUCSetChartXML = null;
            this.dataTreeGridViewEmployeePositionTitle.Size = new System.Drawing.Size(460, 200);
            this.dataTreeGridViewEmployeePositionTitle.TabIndex = 3;
            this.dataTreeGridViewEmployeePositionTitle.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridViewEmployeePositionTitle_BeforeStartDelete);
            this.dataTreeGridViewEmployeePositionTitle.AfterEndDelete += new System.EventHandler(this.dataTreeGridViewEmployeePositionTitle_AfterEndDelete);
            this.dataTreeGridViewEmployeePositionTitle.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridViewEmployeePositionTitle_BeforeDelete);
            this.dataTreeGridViewEmployeePositionTitle.AfterInsert += new VELVETRO.AfterInsertEventHandler(this.dataTreeGridViewEmployeePositionTitle_AfterInsert);
            // 
            // oucComboButtonParent
            // 
            this.oucComboButtonParent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonParent.BackColor = System.Drawing.Color.White;
            this.oucComboButtonParent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonParent.Location = new System.Drawing.Point(152, 8);
            this.oucComboButtonParent.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonParent.Multiline = false;
            this.oucComboButtonParent.Name = "oucComboButtonParent";
            this.oucComboButtonParent.Size = new System.Drawing.Size(315, 23);
            this.oucComboButtonParent.TabIndex = 0;
            this.oucComboButtonParent.Tag = "";
            this.oucComboButtonParent.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonParent_OUCComboButtonChanged);
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(31, 8);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(115, 23);
            this.labelParent.TabIndex = 57;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(152, 73);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = true;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(315, 27);
            this.oucComboButtonComment.TabIndex = 58;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(2, 73);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(144, 24);
            this.label8.TabIndex = 59;
            this.label8.Text = "Comment";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FormEmployeeDepartmentUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 395);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.oucComboButtonParent);
            this.Controls.Add(this.labelParent);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximumSize = new System.Drawing.Size(1500, 434);
            this.MinimumSize = new System.Drawing.Size(500, 333);
            this.Name = "FormEmployeeDepartmentUpdate";
            this.Text = "Employee department update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEmployeeDepartmentUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormEmployeeDepartmentUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormEmployeeDepartmentUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEmployeeDepartmentUpdate_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox1;
        private VELVETRO.DataTreeGridView dataTreeGridViewEmployeePositionTitle;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStriputtonAddNewEmployeePositionTitle;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateEmployeePositionTitle;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteEmployeePositionTitle;
        private VELVETRO.OUCComboButton oucComboButtonParent;
        private System.Windows.Forms.Label labelParent;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.Label label8;
    }
}
