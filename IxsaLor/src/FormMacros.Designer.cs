namespace IxsaLor
{
    partial class FormMacros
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMacros));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.collapsAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator61 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator51 = new System.Windows.Forms.ToolStripSeparator();
            this.macroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runMacroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonOpenMacro = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRunMacro = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(536, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 24);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOK.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonOK.Location = new System.Drawing.Point(462, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(614, 24);
            this.menuStrip1.TabIndex = 15;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new System.EventHandler(this.addRecordToolStripMenuItem_Click);
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            this.addChildToolStripMenuItem.Click += new System.EventHandler(this.addChildToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Enabled = false;
            this.moveUpToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.MoveUp;
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.moveUpToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.moveUpToolStripMenuItem.Text = "Move up";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Enabled = false;
            this.moveDownToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.MoveDown;
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.moveDownToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.moveDownToolStripMenuItem.Text = "Move down";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.toolStripSeparator3,
            this.collapsAllToolStripMenuItem,
            this.expandAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator61,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem,
            this.toolStripSeparator51,
            this.macroToolStripMenuItem,
            this.runMacroToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new System.EventHandler(this.recordLogToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(175, 6);
            // 
            // collapsAllToolStripMenuItem
            // 
            this.collapsAllToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.CollapsAll;
            this.collapsAllToolStripMenuItem.Name = "collapsAllToolStripMenuItem";
            this.collapsAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.collapsAllToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.collapsAllToolStripMenuItem.Text = "Collaps all";
            this.collapsAllToolStripMenuItem.Click += new System.EventHandler(this.collapsAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.ExpandAll;
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.expandAllToolStripMenuItem.Text = "Expand all";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator61
            // 
            this.toolStripSeparator61.Name = "toolStripSeparator61";
            this.toolStripSeparator61.Size = new System.Drawing.Size(175, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator51
            // 
            this.toolStripSeparator51.Name = "toolStripSeparator51";
            this.toolStripSeparator51.Size = new System.Drawing.Size(175, 6);
            // 
            // macroToolStripMenuItem
            // 
            this.macroToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.OA_MacroCode1;
            this.macroToolStripMenuItem.Name = "macroToolStripMenuItem";
            this.macroToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.macroToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.macroToolStripMenuItem.Tag = "";
            this.macroToolStripMenuItem.Text = "Open macro";
            this.macroToolStripMenuItem.ToolTipText = "Open macro";
            this.macroToolStripMenuItem.Click += new System.EventHandler(this.macroToolStripMenuItem_Click);
            // 
            // runMacroToolStripMenuItem
            // 
            this.runMacroToolStripMenuItem.Image = global::IxsaLor.Properties.Resources.Run;
            this.runMacroToolStripMenuItem.Name = "runMacroToolStripMenuItem";
            this.runMacroToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.runMacroToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.runMacroToolStripMenuItem.Text = "Run Macro";
            this.runMacroToolStripMenuItem.Click += new System.EventHandler(this.runMacroToolStripMenuItem_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.AutoSize = false;
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonMoveUp,
            this.toolStripButtonMoveDown});
            this.toolStripAction.Location = new System.Drawing.Point(3, 2);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(237, 25);
            this.toolStripAction.TabIndex = 16;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::IxsaLor.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddNewRecord.Click += new System.EventHandler(this.toolStripButtonAddNewRecord_Click);
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = global::IxsaLor.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            this.toolStripButtonAddChild.Click += new System.EventHandler(this.toolStripButtonAddChild_Click);
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::IxsaLor.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = global::IxsaLor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = global::IxsaLor.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = global::IxsaLor.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
            // 
            // toolStripButtonMoveUp
            // 
            this.toolStripButtonMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveUp.Enabled = false;
            this.toolStripButtonMoveUp.Image = global::IxsaLor.Properties.Resources.MoveUp;
            this.toolStripButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveUp.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonMoveUp.Name = "toolStripButtonMoveUp";
            this.toolStripButtonMoveUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMoveUp.Text = "Move up - Ctrl+U";
            this.toolStripButtonMoveUp.Click += new System.EventHandler(this.toolStripButtonMoveUp_Click);
            // 
            // toolStripButtonMoveDown
            // 
            this.toolStripButtonMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveDown.Enabled = false;
            this.toolStripButtonMoveDown.Image = global::IxsaLor.Properties.Resources.MoveDown;
            this.toolStripButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonMoveDown.Name = "toolStripButtonMoveDown";
            this.toolStripButtonMoveDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMoveDown.Text = "Move down - Ctrl+D";
            this.toolStripButtonMoveDown.Click += new System.EventHandler(this.toolStripButtonMoveDown_Click);
            // 
            // toolStripTools
            // 
            this.toolStripTools.AutoSize = false;
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonSort,
            this.toolStripButtonFilter,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(208, 2);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(318, 25);
            this.toolStripTools.TabIndex = 17;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::IxsaLor.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new System.EventHandler(this.toolStripButtonPrint_ButtonClick);
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = global::IxsaLor.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::IxsaLor.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = global::IxsaLor.Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::IxsaLor.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = global::IxsaLor.Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = global::IxsaLor.Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = global::IxsaLor.Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new System.EventHandler(this.toolStripButtonRecordLog_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = global::IxsaLor.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = global::IxsaLor.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = global::IxsaLor.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpenMacro,
            this.toolStripButtonRunMacro});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(488, 2);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(77, 25);
            this.toolStripMiscellaneous.TabIndex = 18;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // toolStripButtonOpenMacro
            // 
            this.toolStripButtonOpenMacro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpenMacro.Image = global::IxsaLor.Properties.Resources.OA_MacroCode;
            this.toolStripButtonOpenMacro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpenMacro.Name = "toolStripButtonOpenMacro";
            this.toolStripButtonOpenMacro.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOpenMacro.Text = "Open macro";
            this.toolStripButtonOpenMacro.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButtonRunMacro
            // 
            this.toolStripButtonRunMacro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRunMacro.Image = global::IxsaLor.Properties.Resources.Run;
            this.toolStripButtonRunMacro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRunMacro.Name = "toolStripButtonRunMacro";
            this.toolStripButtonRunMacro.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRunMacro.Text = "Run Macro";
            this.toolStripButtonRunMacro.Click += new System.EventHandler(this.toolStripButtonRunMacro_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(3, 2);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(608, 384);
            this.dataTreeGridView1.TabIndex = 8;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.AfterMoveRow += new VELVETRO.AfterMoveRowEventHandler(this.dataTreeGridView1_AfterMoveRow);
            this.dataTreeGridView1.BeforePrint += new VELVETRO.BeforePrintEventHandler(this.dataTreeGridView1_BeforePrint);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // FormMacros
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(614, 414);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormMacros";
            this.Text = "Macros";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMacros_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMacros_FormClosed);
            this.Load += new System.EventHandler(this.FormMacros_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMacros_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem collapsAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator51;
        private System.Windows.Forms.ToolStripMenuItem macroToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpenMacro;
        private System.Windows.Forms.ToolStripMenuItem runMacroToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonRunMacro;
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator61;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveUp;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveDown;
    }
}
