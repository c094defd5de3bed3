namespace BralaDex
{
    partial class FormSystemOptions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSystemOptions));
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator64 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripTools.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripTools
            // 
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(0, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(371, 25);
            this.toolStripTools.TabIndex = 2;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::BralaDex.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print";
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = global::BralaDex.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFilter.Image")));
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter";
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::BralaDex.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::BralaDex.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style";
            this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = global::BralaDex.Properties.Resources.Export1;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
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
            this.toolStripButtonRefresh.Image = global::BralaDex.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.Refresh_Click);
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
            this.toolStripButtonDrillDown.Image = global::BralaDex.Properties.Resources.DrillDown;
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
            this.toolStripButtonFormOptions.Image = global::BralaDex.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(371, 25);
            this.toolStripAction.TabIndex = 5;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::BralaDex.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add new record";
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::BralaDex.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update";
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = global::BralaDex.Properties.Resources.x;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record";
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
            this.toolStripButtonCopy.Image = global::BralaDex.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy";
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = global::BralaDex.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(168, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(371, 24);
            this.menuStrip1.TabIndex = 6;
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
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::BralaDex.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = global::BralaDex.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click_2);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::BralaDex.Properties.Resources.x;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click_1);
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
            this.toolStripSeparator64,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator2,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.printToolStripMenuItem.Text = "Print";
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click_1);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::BralaDex.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click_2);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Export1;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click_2);
            // 
            // toolStripSeparator64
            // 
            this.toolStripSeparator64.Name = "toolStripSeparator64";
            this.toolStripSeparator64.Size = new System.Drawing.Size(165, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(165, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::BralaDex.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::BralaDex.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Silver;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTreeGridView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(371, 248);
            this.dataTreeGridView1.TabIndex = 0;
            this.dataTreeGridView1.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridView1_BeforeStartUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AfterRefreshGrid += new VELVETRO.AfterRefreshGridEventHandler(this.dataTreeGridView1_AfterRefreshGrid);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(305, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 16;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // FormSystemOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 248);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.dataTreeGridView1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(387, 286);
            this.Name = "FormSystemOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "System temporary options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSystemOptions_FormClosing);
            this.Load += new System.EventHandler(this.FormSystemOptions_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSystemOptions_KeyDown);
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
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
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator64;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
    }
}
