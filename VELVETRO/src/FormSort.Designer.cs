namespace VELVETRO
{
    partial class FormSort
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSort));
            this.buttonSort = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonArrowDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonArrowUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.textBoxResullt = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openGridStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveGridStyleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.loadFromDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateDatabaseStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.ouQuickSearch1 = new OUQuickSearch();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSort
            // 
            this.buttonSort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSort.Location = new System.Drawing.Point(185, 338);
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.Size = new System.Drawing.Size(75, 25);
            this.buttonSort.TabIndex = 0;
            this.buttonSort.Text = "&OK";
            this.buttonSort.UseVisualStyleBackColor = true;
            this.buttonSort.Click += new System.EventHandler(this.buttonSort_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(266, 338);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(1, 52);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(340, 282);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView1_CellValueNeeded);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragDrop);
            this.dataGridView1.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragOver);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView1_KeyPress);
            this.dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseClick);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseMove);
            this.dataGridView1.Resize += new System.EventHandler(this.dataGridView1_Resize);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonArrowDown,
            this.toolStripButtonArrowUp,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(1, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(81, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonArrowDown
            // 
            this.toolStripButtonArrowDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonArrowDown.Image = global::VELVETRO.Properties.Resources.MoveDown;
            this.toolStripButtonArrowDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonArrowDown.Name = "toolStripButtonArrowDown";
            this.toolStripButtonArrowDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonArrowDown.Text = "Move down Ctrl+D";
            this.toolStripButtonArrowDown.Click += new System.EventHandler(this.toolStripButtonArrowDown_Click);
            // 
            // toolStripButtonArrowUp
            // 
            this.toolStripButtonArrowUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonArrowUp.Image = global::VELVETRO.Properties.Resources.MoveUp;
            this.toolStripButtonArrowUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonArrowUp.Name = "toolStripButtonArrowUp";
            this.toolStripButtonArrowUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonArrowUp.Text = "Move up Ctrl+U";
            this.toolStripButtonArrowUp.Click += new System.EventHandler(this.toolStripButtonArrowUp_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::VELVETRO.Properties.Resources.ClearMarked1;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Uncheck all columns Alt+X";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "SortAsc.png");
            this.imageList1.Images.SetKeyName(1, "SortDesc.png");
            this.imageList1.Images.SetKeyName(2, "Fined.png");
            // 
            // textBoxResullt
            // 
            this.textBoxResullt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxResullt.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxResullt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxResullt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxResullt.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxResullt.Location = new System.Drawing.Point(85, 33);
            this.textBoxResullt.Name = "textBoxResullt";
            this.textBoxResullt.Size = new System.Drawing.Size(251, 13);
            this.textBoxResullt.TabIndex = 16;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(341, 24);
            this.menuStrip1.TabIndex = 29;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openGridStyleToolStripMenuItem,
            this.saveGridStyleToolStripMenuItem1,
            this.toolStripSeparator1,
            this.loadFromDatabaseToolStripMenuItem,
            this.updateDatabaseStyleToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openGridStyleToolStripMenuItem
            // 
            this.openGridStyleToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.OpenFile;
            this.openGridStyleToolStripMenuItem.Name = "openGridStyleToolStripMenuItem";
            this.openGridStyleToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.openGridStyleToolStripMenuItem.Text = "Load from file";
            this.openGridStyleToolStripMenuItem.Click += new System.EventHandler(this.openGridStyleToolStripMenuItem_Click);
            // 
            // saveGridStyleToolStripMenuItem1
            // 
            this.saveGridStyleToolStripMenuItem1.Image = global::VELVETRO.Properties.Resources.SaveFile;
            this.saveGridStyleToolStripMenuItem1.Name = "saveGridStyleToolStripMenuItem1";
            this.saveGridStyleToolStripMenuItem1.Size = new System.Drawing.Size(179, 22);
            this.saveGridStyleToolStripMenuItem1.Text = "Save to file";
            this.saveGridStyleToolStripMenuItem1.Click += new System.EventHandler(this.saveGridStyleToolStripMenuItem1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(176, 6);
            // 
            // loadFromDatabaseToolStripMenuItem
            // 
            this.loadFromDatabaseToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.OPenFromDataBases;
            this.loadFromDatabaseToolStripMenuItem.Name = "loadFromDatabaseToolStripMenuItem";
            this.loadFromDatabaseToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.loadFromDatabaseToolStripMenuItem.Text = "Load from database";
            this.loadFromDatabaseToolStripMenuItem.Click += new System.EventHandler(this.loadFromDatabaseToolStripMenuItem_Click);
            // 
            // updateDatabaseStyleToolStripMenuItem
            // 
            this.updateDatabaseStyleToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.SaveToDataBases;
            this.updateDatabaseStyleToolStripMenuItem.Name = "updateDatabaseStyleToolStripMenuItem";
            this.updateDatabaseStyleToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.updateDatabaseStyleToolStripMenuItem.Text = "Save into database";
            this.updateDatabaseStyleToolStripMenuItem.Click += new System.EventHandler(this.updateDatabaseStyleToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // ouQuickSearch1
            // 
            this.ouQuickSearch1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ouQuickSearch1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ouQuickSearch1.Location = new System.Drawing.Point(3, 314);
            this.ouQuickSearch1.Name = "ouQuickSearch1";
            this.ouQuickSearch1.Size = new System.Drawing.Size(154, 20);
            this.ouQuickSearch1.TabIndex = 30;
            this.ouQuickSearch1.Visible = false;
            // 
            // FormSort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(341, 365);
            this.Controls.Add(this.ouQuickSearch1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.textBoxResullt);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSort);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(357, 403);
            this.Name = "FormSort";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sort";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSort_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSort_FormClosed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSort_KeyPress);
            this.Resize += new System.EventHandler(this.FormSort_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonSort;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripButton toolStripButtonArrowDown;
        private System.Windows.Forms.ToolStripButton toolStripButtonArrowUp;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        public System.Windows.Forms.TextBox textBoxResullt;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openGridStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveGridStyleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem loadFromDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateDatabaseStyleToolStripMenuItem;
    }
}
