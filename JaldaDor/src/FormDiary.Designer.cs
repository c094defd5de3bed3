namespace JaldaDor
{
    partial class FormDiary
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStriputtonAddNewTask;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateTask;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteTask;
        private VELVETRO.DataTreeGridView dataTreeGridViewTasks;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.MonthCalendar monthCalendar1;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button buttonHoliday;
        private System.Windows.Forms.CheckBox checkBoxBeforeDate;
        private System.Windows.Forms.CheckBox checkBoxDoneTasks;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.Button buttonCalendarPanelWrop;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDiary));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStriputtonAddNewTask = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateTask = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteTask = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonHoliday = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.checkBoxBeforeDate = new System.Windows.Forms.CheckBox();
            this.checkBoxDoneTasks = new System.Windows.Forms.CheckBox();
            this.dataTreeGridViewTasks = new VELVETRO.DataTreeGridView();
            this.buttonCalendarPanelWrop = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStriputtonAddNewTask,
            this.toolStripButtonUpdateTask,
            this.toolStripButtonDeleteTask,
            this.toolStripSeparator1,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStrip1.Location = new System.Drawing.Point(251, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(124, 25);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "Action";
            // 
            // toolStriputtonAddNewTask
            // 
            this.toolStriputtonAddNewTask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStriputtonAddNewTask.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStriputtonAddNewTask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStriputtonAddNewTask.Name = "toolStriputtonAddNewTask";
            this.toolStriputtonAddNewTask.Size = new System.Drawing.Size(23, 22);
            this.toolStriputtonAddNewTask.Text = "Add record";
            this.toolStriputtonAddNewTask.Click += new System.EventHandler(this.toolStriputtonAddNewTask_Click);
            // 
            // toolStripButtonUpdateTask
            // 
            this.toolStripButtonUpdateTask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateTask.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateTask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateTask.Name = "toolStripButtonUpdateTask";
            this.toolStripButtonUpdateTask.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateTask.Text = "Update record";
            this.toolStripButtonUpdateTask.Click += new System.EventHandler(this.toolStripButtonUpdateTask_Click);
            // 
            // toolStripButtonDeleteTask
            // 
            this.toolStripButtonDeleteTask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteTask.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteTask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteTask.Name = "toolStripButtonDeleteTask";
            this.toolStripButtonDeleteTask.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteTask.Text = "Delete record";
            this.toolStripButtonDeleteTask.Click += new System.EventHandler(this.toolStripButtonDeleteTask_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = global::JaldaDor.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Image = global::JaldaDor.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // buttonHoliday
            // 
            this.buttonHoliday.Image = global::JaldaDor.Properties.Resources.Holiday;
            this.buttonHoliday.Location = new System.Drawing.Point(4, 4);
            this.buttonHoliday.Name = "buttonHoliday";
            this.buttonHoliday.Size = new System.Drawing.Size(40, 32);
            this.buttonHoliday.TabIndex = 43;
            this.toolTip1.SetToolTip(this.buttonHoliday, "Holiday");
            this.buttonHoliday.UseVisualStyleBackColor = true;
            this.buttonHoliday.Click += new System.EventHandler(this.buttonHoliday_Click);
            // 
            // button13
            // 
            this.button13.Image = global::JaldaDor.Properties.Resources._1_3;
            this.button13.Location = new System.Drawing.Point(191, 4);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(40, 32);
            this.button13.TabIndex = 42;
            this.button13.Tag = "";
            this.toolTip1.SetToolTip(this.button13, "Short/Long calendar");
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monthCalendar1.Location = new System.Drawing.Point(4, 38);
            this.monthCalendar1.MaxSelectionCount = 1;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.TabIndex = 41;
            this.monthCalendar1.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateChanged);
            // 
            // checkBoxBeforeDate
            // 
            this.checkBoxBeforeDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxBeforeDate.Location = new System.Drawing.Point(381, 1);
            this.checkBoxBeforeDate.Name = "checkBoxBeforeDate";
            this.checkBoxBeforeDate.Size = new System.Drawing.Size(132, 38);
            this.checkBoxBeforeDate.TabIndex = 46;
            this.checkBoxBeforeDate.Text = "Before date";
            this.checkBoxBeforeDate.UseVisualStyleBackColor = true;
            this.checkBoxBeforeDate.Click += new System.EventHandler(this.checkBoxBeforeDate_Click);
            // 
            // checkBoxDoneTasks
            // 
            this.checkBoxDoneTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxDoneTasks.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxDoneTasks.Checked = true;
            this.checkBoxDoneTasks.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxDoneTasks.Location = new System.Drawing.Point(489, 6);
            this.checkBoxDoneTasks.Name = "checkBoxDoneTasks";
            this.checkBoxDoneTasks.Size = new System.Drawing.Size(141, 24);
            this.checkBoxDoneTasks.TabIndex = 47;
            this.checkBoxDoneTasks.Text = "All tasks";
            this.checkBoxDoneTasks.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxDoneTasks.ThreeState = true;
            this.checkBoxDoneTasks.UseVisualStyleBackColor = true;
            this.checkBoxDoneTasks.Click += new System.EventHandler(this.checkBoxDoneTasks_Click);
            // 
            // dataTreeGridViewTasks
            // 
            this.dataTreeGridViewTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewTasks.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewTasks.CurrentColumnIndex = -1;
            this.dataTreeGridViewTasks.CurrentRowIndex = -1;
            this.dataTreeGridViewTasks.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewTasks.Location = new System.Drawing.Point(251, 38);
            this.dataTreeGridViewTasks.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewTasks.Name = "dataTreeGridViewTasks";
            this.dataTreeGridViewTasks.OUCSetChartXML = null;
            this.dataTreeGridViewTasks.Size = new System.Drawing.Size(380, 164);
            this.dataTreeGridViewTasks.TabIndex = 2;
            this.dataTreeGridViewTasks.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridViewTasks_BeforeInsert);
            this.dataTreeGridViewTasks.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridViewTasks_BeforeStartDelete);
            this.dataTreeGridViewTasks.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridViewTasks_AfterUpdate);
            this.dataTreeGridViewTasks.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridViewTasks_BeforeRefreshGrid);
            // 
            // buttonCalendarPanelWrop
            // 
            this.buttonCalendarPanelWrop.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.buttonCalendarPanelWrop.Location = new System.Drawing.Point(233, 90);
            this.buttonCalendarPanelWrop.Name = "buttonCalendarPanelWrop";
            this.buttonCalendarPanelWrop.Size = new System.Drawing.Size(15, 61);
            this.buttonCalendarPanelWrop.TabIndex = 2;
            this.buttonCalendarPanelWrop.Text = "<";
            this.buttonCalendarPanelWrop.UseVisualStyleBackColor = true;
            this.buttonCalendarPanelWrop.Click += new System.EventHandler(this.buttonTaskPanelWrop_Click);
            // 
            // FormDiary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 210);
            this.Controls.Add(this.buttonCalendarPanelWrop);
            this.Controls.Add(this.monthCalendar1);
            this.Controls.Add(this.buttonHoliday);
            this.Controls.Add(this.button13);
            this.Controls.Add(this.dataTreeGridViewTasks);
            this.Controls.Add(this.checkBoxBeforeDate);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.checkBoxDoneTasks);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(656, 248);
            this.Name = "FormDiary";
            this.Text = "Diary";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDiary_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDiary_FormClosed);
            this.Load += new System.EventHandler(this.FormDiary_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDiary_KeyDown);
            this.Resize += new System.EventHandler(this.FormDiary_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
