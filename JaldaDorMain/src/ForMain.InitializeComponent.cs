namespace JaldaDor
{
    partial class ForMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// The main window's controls (the fields stand in ForMain.cs): the administration program's
        /// main window with this program's own menu items and buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.copyOfLocalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyOfNetworkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkConvertFromOrisManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttach = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGroup = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.restoreFormsStartPositionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miscellaneousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.questionAndAnswerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewDtatBaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.localFromJaldaDor5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkCopyJaldaDor5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openExistingDataBaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainBackuptoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BackuptoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.RestoretoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.systemOprionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.rinMacroFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.operationPeriodBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.additionalBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taskPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.userToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileHorizontalyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileVerticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cascadeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MultiMDIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutJaldaDorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.remoteAssistanseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.quickStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoLessonsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDuplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripOperPeriod = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPanel2 = new System.Windows.Forms.ToolStripPanel();
            this.toolStripPanel3 = new System.Windows.Forms.ToolStripPanel();
            this.toolStripPanel4 = new System.Windows.Forms.ToolStripPanel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelDBName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelUser = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelProgressText = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelTaskPanel = new System.Windows.Forms.Panel();
            this.dataTreeGridViewTasks = new VELVETRO.DataTreeGridView();
            this.buttonTaskPanelWrop = new System.Windows.Forms.Button();
            this.panelTaskPanelResize = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripPanel1.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripOperPeriod.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelTaskPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.tasksToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.WindowToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.MdiWindowListItem = this.WindowToolStripMenuItem;
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(898, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createNewDtatBaseToolStripMenuItem,
            this.openExistingDataBaseToolStripMenuItem,
            this.toolStripMenuItem1,
            this.mainBackuptoolStripMenuItem,
            this.toolStripSeparator1,
            this.systemOprionsToolStripMenuItem,
            this.toolStripSeparator2,
            this.rinMacroFromFileToolStripMenuItem,
            this.toolStripSeparator13,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(39, 21);
            this.fileToolStripMenuItem.Tag = "";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // createNewDtatBaseToolStripMenuItem
            // 
            this.createNewDtatBaseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.localToolStripMenuItem,
            this.networkToolStripMenuItem,
            this.toolStripSeparator14,
            this.localFromJaldaDor5ToolStripMenuItem,
            this.networkCopyJaldaDor5ToolStripMenuItem,
            this.toolStripSeparator18,
            this.copyOfLocalToolStripMenuItem,
            this.copyOfNetworkToolStripMenuItem,
            this.networkConvertFromOrisManagerToolStripMenuItem});
            this.createNewDtatBaseToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.createNewDtatBaseToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.createNewDtatBaseToolStripMenuItem.Name = "createNewDtatBaseToolStripMenuItem";
            this.createNewDtatBaseToolStripMenuItem.Size = new System.Drawing.Size(234, 24);
            this.createNewDtatBaseToolStripMenuItem.Text = "Create new database";
            this.createNewDtatBaseToolStripMenuItem.Click += new System.EventHandler(this.createNewDtatBaseToolStripMenuItem_Click);
            // 
            // localToolStripMenuItem
            // 
            this.localToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.localToolStripMenuItem.Name = "localToolStripMenuItem";
            this.localToolStripMenuItem.Size = new System.Drawing.Size(298, 28);
            this.localToolStripMenuItem.Text = "Local";
            this.localToolStripMenuItem.Click += new System.EventHandler(this.localToolStripMenuItem_Click);
            // 
            // networkToolStripMenuItem
            // 
            this.networkToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.networkToolStripMenuItem.Name = "networkToolStripMenuItem";
            this.networkToolStripMenuItem.Size = new System.Drawing.Size(298, 28);
            this.networkToolStripMenuItem.Text = "Network";
            this.networkToolStripMenuItem.Click += new System.EventHandler(this.networkToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(295, 6);
            // 
            // localFromJaldaDor5ToolStripMenuItem
            // 
            this.localFromJaldaDor5ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("localFromJaldaDor5ToolStripMenuItem.Image")));
            this.localFromJaldaDor5ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.localFromJaldaDor5ToolStripMenuItem.Name = "localFromJaldaDor5ToolStripMenuItem";
            this.localFromJaldaDor5ToolStripMenuItem.Size = new System.Drawing.Size(298, 28);
            this.localFromJaldaDor5ToolStripMenuItem.Text = "Local (Copy Dorvotro Accounting 5)";
            this.localFromJaldaDor5ToolStripMenuItem.Click += new System.EventHandler(this.localFromJaldaDor5ToolStripMenuItem_Click);
            // 
            // networkCopyJaldaDor5ToolStripMenuItem
            // 
            this.networkCopyJaldaDor5ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("networkCopyJaldaDor5ToolStripMenuItem.Image")));
            this.networkCopyJaldaDor5ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.networkCopyJaldaDor5ToolStripMenuItem.Name = "networkCopyJaldaDor5ToolStripMenuItem";
            this.networkCopyJaldaDor5ToolStripMenuItem.Size = new System.Drawing.Size(298, 28);
            this.networkCopyJaldaDor5ToolStripMenuItem.Text = "Network (Copy Dorvotro Accounting 5)";
            this.networkCopyJaldaDor5ToolStripMenuItem.Click += new System.EventHandler(this.networkCopyJaldaDor5ToolStripMenuItem_Click);
            // 
            // openExistingDataBaseToolStripMenuItem
            // 
            this.openExistingDataBaseToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openExistingDataBaseToolStripMenuItem.Image")));
            this.openExistingDataBaseToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.openExistingDataBaseToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.openExistingDataBaseToolStripMenuItem.Name = "openExistingDataBaseToolStripMenuItem";
            this.openExistingDataBaseToolStripMenuItem.Size = new System.Drawing.Size(234, 24);
            this.openExistingDataBaseToolStripMenuItem.Text = "Open existing database";
            this.openExistingDataBaseToolStripMenuItem.Click += new System.EventHandler(this.openExistingDataBaseToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem1.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(234, 24);
            this.toolStripMenuItem1.Text = "Database list";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // mainBackuptoolStripMenuItem
            // 
            this.mainBackuptoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BackuptoolStripMenuItem,
            this.toolStripSeparator16,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripSeparator15,
            this.RestoretoolStripMenuItem});
            this.mainBackuptoolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("mainBackuptoolStripMenuItem.Image")));
            this.mainBackuptoolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mainBackuptoolStripMenuItem.Name = "mainBackuptoolStripMenuItem";
            this.mainBackuptoolStripMenuItem.Size = new System.Drawing.Size(234, 24);
            this.mainBackuptoolStripMenuItem.Text = "Backup - Restore";
            // 
            // BackuptoolStripMenuItem
            // 
            this.BackuptoolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("BackuptoolStripMenuItem.Image")));
            this.BackuptoolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BackuptoolStripMenuItem.Name = "BackuptoolStripMenuItem";
            this.BackuptoolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.BackuptoolStripMenuItem.Text = "Backup";
            this.BackuptoolStripMenuItem.Click += new System.EventHandler(this.BackuptoolStripMenuItem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(118, 6);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(121, 22);
            this.toolStripMenuItem5.Text = " ";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(121, 22);
            this.toolStripMenuItem6.Text = " ";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(121, 22);
            this.toolStripMenuItem3.Text = " ";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(121, 22);
            this.toolStripMenuItem4.Text = " ";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(118, 6);
            // 
            // RestoretoolStripMenuItem
            // 
            this.RestoretoolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.RestoretoolStripMenuItem.Name = "RestoretoolStripMenuItem";
            this.RestoretoolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.RestoretoolStripMenuItem.Text = "Restore";
            this.RestoretoolStripMenuItem.Click += new System.EventHandler(this.RestoretoolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(231, 6);
            // 
            // systemOprionsToolStripMenuItem
            // 
            this.systemOprionsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("systemOprionsToolStripMenuItem.Image")));
            this.systemOprionsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.systemOprionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.systemOprionsToolStripMenuItem.Name = "systemOprionsToolStripMenuItem";
            this.systemOprionsToolStripMenuItem.Size = new System.Drawing.Size(234, 24);
            this.systemOprionsToolStripMenuItem.Text = "System temporary options";
            this.systemOprionsToolStripMenuItem.Click += new System.EventHandler(this.systemOprionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(231, 6);
            // 
            // rinMacroFromFileToolStripMenuItem
            // 
            this.rinMacroFromFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rinMacroFromFileToolStripMenuItem.Name = "rinMacroFromFileToolStripMenuItem";
            this.rinMacroFromFileToolStripMenuItem.Size = new System.Drawing.Size(234, 24);
            this.rinMacroFromFileToolStripMenuItem.Text = "Run macro from file";
            this.rinMacroFromFileToolStripMenuItem.Click += new System.EventHandler(this.rinMacroFromFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(231, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exitToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.Alt)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(234, 24);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.toolStripMenuItemAttach});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(42, 21);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addRecordToolStripMenuItem.Image")));
            this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addChildToolStripMenuItem.Image")));
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Enabled = false;
            this.duplicateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("duplicateToolStripMenuItem.Image")));
            this.duplicateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control)));
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.duplicateToolStripMenuItem.Text = "Duplicate record";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("updateToolStripMenuItem.Image")));
            this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.updateToolStripMenuItem.Text = "Update";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(220, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBarToolStripMenuItem,
            this.actionBarToolStripMenuItem,
            this.toolBarToolStripMenuItem,
            this.operationPeriodBarToolStripMenuItem,
            this.additionalBarToolStripMenuItem,
            this.taskPanelToolStripMenuItem,
            this.statusBarToolStripMenuItem,
            this.toolStripSeparator10,
            this.userToolsToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(47, 21);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // menuBarToolStripMenuItem
            // 
            this.menuBarToolStripMenuItem.CheckOnClick = true;
            this.menuBarToolStripMenuItem.Name = "menuBarToolStripMenuItem";
            this.menuBarToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.menuBarToolStripMenuItem.Text = "Menu bar";
            this.menuBarToolStripMenuItem.Click += new System.EventHandler(this.menuBarToolStripMenuItem_Click);
            // 
            // actionBarToolStripMenuItem
            // 
            this.actionBarToolStripMenuItem.CheckOnClick = true;
            this.actionBarToolStripMenuItem.Name = "actionBarToolStripMenuItem";
            this.actionBarToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.actionBarToolStripMenuItem.Text = "Action bar";
            this.actionBarToolStripMenuItem.Click += new System.EventHandler(this.acctionToolBarToolStripMenuItem_Click);
            // 
            // toolBarToolStripMenuItem
            // 
            this.toolBarToolStripMenuItem.CheckOnClick = true;
            this.toolBarToolStripMenuItem.Name = "toolBarToolStripMenuItem";
            this.toolBarToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.toolBarToolStripMenuItem.Text = "Tool bar";
            this.toolBarToolStripMenuItem.Click += new System.EventHandler(this.toolBarToolStripMenuItem_Click);
            // 
            // operationPeriodBarToolStripMenuItem
            // 
            this.operationPeriodBarToolStripMenuItem.CheckOnClick = true;
            this.operationPeriodBarToolStripMenuItem.Name = "operationPeriodBarToolStripMenuItem";
            this.operationPeriodBarToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.operationPeriodBarToolStripMenuItem.Text = "Operation/Analytical period bar";
            this.operationPeriodBarToolStripMenuItem.Click += new System.EventHandler(this.operationPeriodBarToolStripMenuItem_Click);
            // 
            // additionalBarToolStripMenuItem
            // 
            this.additionalBarToolStripMenuItem.CheckOnClick = true;
            this.additionalBarToolStripMenuItem.Name = "additionalBarToolStripMenuItem";
            this.additionalBarToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.additionalBarToolStripMenuItem.Text = "Additional bar";
            this.additionalBarToolStripMenuItem.Click += new System.EventHandler(this.additionalBarToolStripMenuItem_Click);
            // 
            // taskPanelToolStripMenuItem
            // 
            this.taskPanelToolStripMenuItem.CheckOnClick = true;
            this.taskPanelToolStripMenuItem.Name = "taskPanelToolStripMenuItem";
            this.taskPanelToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.taskPanelToolStripMenuItem.Text = "Task panel";
            this.taskPanelToolStripMenuItem.Click += new System.EventHandler(this.taskPanelToolStripMenuItem_Click);
            // 
            // statusBarToolStripMenuItem
            // 
            this.statusBarToolStripMenuItem.CheckOnClick = true;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            this.statusBarToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.statusBarToolStripMenuItem.Text = "Status bar";
            this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.statusBarToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(258, 6);
            // 
            // userToolsToolStripMenuItem
            // 
            this.userToolsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("userToolsToolStripMenuItem.Image")));
            this.userToolsToolStripMenuItem.Name = "userToolsToolStripMenuItem";
            this.userToolsToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.userToolsToolStripMenuItem.Text = "User tools";
            this.userToolsToolStripMenuItem.Click += new System.EventHandler(this.userToolsToolStripMenuItem_Click);
            // 
            // tasksToolStripMenuItem
            // 
            this.tasksToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.tasksToolStripMenuItem.Name = "tasksToolStripMenuItem";
            this.tasksToolStripMenuItem.Size = new System.Drawing.Size(52, 21);
            this.tasksToolStripMenuItem.Text = "Tasks";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.toolStripMenuItem2,

            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.toolStripSeparator4,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator8,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(52, 21);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenuItem.Image")));
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.printToolStripMenuItem.Text = "Print";
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("finedToolStripMenuItem.Image")));
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("filterToolStripMenuItem.Image")));
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("sortToolStripMenuItem.Image")));
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("styleToolStripMenuItem.Image")));
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.styleToolStripMenuItem.Text = "Style";
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.importToolStripMenuItem.Text = "Import";
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(179, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(179, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Alt)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            // 
            // WindowToolStripMenuItem
            // 
            this.WindowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tileHorizontalyToolStripMenuItem,
            this.tileVerticallyToolStripMenuItem,
            this.cascadeToolStripMenuItem,
            this.closeAllWindowToolStripMenuItem,
            this.toolStripSeparator3,
            this.MultiMDIToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.toolStripSeparator19,
            this.restoreFormsStartPositionsToolStripMenuItem});
            this.WindowToolStripMenuItem.Name = "WindowToolStripMenuItem";
            this.WindowToolStripMenuItem.Size = new System.Drawing.Size(67, 21);
            this.WindowToolStripMenuItem.Text = "&Window";
            // 
            // tileHorizontalyToolStripMenuItem
            // 
            this.tileHorizontalyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("tileHorizontalyToolStripMenuItem.Image")));
            this.tileHorizontalyToolStripMenuItem.Name = "tileHorizontalyToolStripMenuItem";
            this.tileHorizontalyToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.tileHorizontalyToolStripMenuItem.Text = "Tile &Horizontally";
            this.tileHorizontalyToolStripMenuItem.Click += new System.EventHandler(this.tileHorizontalyToolStripMenuItem_Click);
            // 
            // tileVerticallyToolStripMenuItem
            // 
            this.tileVerticallyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("tileVerticallyToolStripMenuItem.Image")));
            this.tileVerticallyToolStripMenuItem.Name = "tileVerticallyToolStripMenuItem";
            this.tileVerticallyToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.tileVerticallyToolStripMenuItem.Text = "Tile &Vertically";
            this.tileVerticallyToolStripMenuItem.Click += new System.EventHandler(this.tileVerticallyToolStripMenuItem_Click);
            // 
            // cascadeToolStripMenuItem
            // 
            this.cascadeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cascadeToolStripMenuItem.Image")));
            this.cascadeToolStripMenuItem.Name = "cascadeToolStripMenuItem";
            this.cascadeToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.cascadeToolStripMenuItem.Text = "Cascade";
            this.cascadeToolStripMenuItem.Click += new System.EventHandler(this.cascadeToolStripMenuItem_Click);
            // 
            // closeAllWindowToolStripMenuItem
            // 
            this.closeAllWindowToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("closeAllWindowToolStripMenuItem.Image")));
            this.closeAllWindowToolStripMenuItem.Name = "closeAllWindowToolStripMenuItem";
            this.closeAllWindowToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.closeAllWindowToolStripMenuItem.Text = "Close All Window";
            this.closeAllWindowToolStripMenuItem.Click += new System.EventHandler(this.closeAllWindowToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(174, 6);
            // 
            // MultiMDIToolStripMenuItem
            // 
            this.MultiMDIToolStripMenuItem.CheckOnClick = true;
            this.MultiMDIToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MultiMDIToolStripMenuItem.Name = "MultiMDIToolStripMenuItem";
            this.MultiMDIToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.MultiMDIToolStripMenuItem.Text = "Multiple open";
            this.MultiMDIToolStripMenuItem.ToolTipText = "Each window can open more than ones";
            this.MultiMDIToolStripMenuItem.Click += new System.EventHandler(this.MultMDIToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.toolStripSeparator7});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.languageToolStripMenuItem.Text = "Language";
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.CheckOnClick = true;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.englishToolStripMenuItem.Text = "Original";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(119, 6);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutJaldaDorToolStripMenuItem,
            this.remoteAssistanseToolStripMenuItem,
            this.toolStripSeparator17,
            this.quickStartToolStripMenuItem,
            this.videoLessonsToolStripMenuItem,
            this.newsToolStripMenuItem,
            this.miscellaneousToolStripMenuItem,
            this.documentationToolStripMenuItem,
            this.questionAndAnswerToolStripMenuItem,
            this.messagesToolStripMenuItem,
            this.licenseManagerToolStripMenuItem});
            this.helpToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(47, 21);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutJaldaDorToolStripMenuItem
            // 
            this.aboutJaldaDorToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.aboutJaldaDorToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.aboutJaldaDorToolStripMenuItem.Name = "aboutJaldaDorToolStripMenuItem";
            this.aboutJaldaDorToolStripMenuItem.Size = new System.Drawing.Size(312, 34);
            this.aboutJaldaDorToolStripMenuItem.Text = "About Dorvotro Accounting";
            this.aboutJaldaDorToolStripMenuItem.Click += new System.EventHandler(this.aboutJaldaDorToolStripMenuItem_Click);
            // 
            // remoteAssistanseToolStripMenuItem
            // 
            this.remoteAssistanseToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("remoteAssistanseToolStripMenuItem.Image")));
            this.remoteAssistanseToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.remoteAssistanseToolStripMenuItem.Name = "remoteAssistanseToolStripMenuItem";
            this.remoteAssistanseToolStripMenuItem.Size = new System.Drawing.Size(312, 34);
            this.remoteAssistanseToolStripMenuItem.Text = "Remote assistance";
            this.remoteAssistanseToolStripMenuItem.Click += new System.EventHandler(this.remoteAssistanseToolStripMenuItem_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(309, 6);
            // 
            // quickStartToolStripMenuItem
            // 
            this.quickStartToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("quickStartToolStripMenuItem.Image")));
            this.quickStartToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.quickStartToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.quickStartToolStripMenuItem.Name = "quickStartToolStripMenuItem";
            this.quickStartToolStripMenuItem.Size = new System.Drawing.Size(312, 34);
            this.quickStartToolStripMenuItem.Text = "Quick start";
            this.quickStartToolStripMenuItem.Click += new System.EventHandler(this.quickStartToolStripMenuItem_Click);
            // 
            // videoLessonsToolStripMenuItem
            // 
            this.videoLessonsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("videoLessonsToolStripMenuItem.Image")));
            this.videoLessonsToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.videoLessonsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.videoLessonsToolStripMenuItem.Name = "videoLessonsToolStripMenuItem";
            this.videoLessonsToolStripMenuItem.Size = new System.Drawing.Size(312, 34);
            this.videoLessonsToolStripMenuItem.Text = "Video lessons";
            this.videoLessonsToolStripMenuItem.Click += new System.EventHandler(this.videoLessonsToolStripMenuItem_Click);
            // 
            // 
            // 
            // newsToolStripMenuItem
            // 
            this.newsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newsToolStripMenuItem.Image")));
            this.newsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newsToolStripMenuItem.Name = "newsToolStripMenuItem";
            this.newsToolStripMenuItem.Size = new System.Drawing.Size(312, 34);
            this.newsToolStripMenuItem.Text = "System news";
            this.newsToolStripMenuItem.Click += new System.EventHandler(this.newsToolStripMenuItem_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonDuplicate,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonMoveUp,
            this.toolStripButtonMoveDown,
            this.toolStripButtonAttach});
            this.toolStripAction.Location = new System.Drawing.Point(3, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(179, 25);
            this.toolStripAction.TabIndex = 0;
            this.toolStripAction.Text = "Action";
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddNewRecord.Image")));
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddChild.Image")));
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            // 
            // toolStripButtonDuplicate
            // 
            this.toolStripButtonDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDuplicate.Enabled = false;
            this.toolStripButtonDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDuplicate.Image")));
            this.toolStripButtonDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDuplicate.Name = "toolStripButtonDuplicate";
            this.toolStripButtonDuplicate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDuplicate.Text = "Duplicate record - Ctrl+F2";
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUpdate.Image")));
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            // 
            // toolStripPanel1
            // 
            this.toolStripPanel1.Controls.Add(this.toolStripAction);
            this.toolStripPanel1.Controls.Add(this.toolStripTools);
            this.toolStripPanel1.Controls.Add(this.toolStripOperPeriod);
            this.toolStripPanel1.Controls.Add(this.toolStripMiscellaneous);
            this.toolStripPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolStripPanel1.Location = new System.Drawing.Point(0, 25);
            this.toolStripPanel1.Name = "toolStripPanel1";
            this.toolStripPanel1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanel1.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.toolStripPanel1.Size = new System.Drawing.Size(898, 25);
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonStyle,
            this.toolStripButtonGroup,

            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(235, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(299, 25);
            this.toolStripTools.TabIndex = 0;
            this.toolStripTools.Text = "Tools";
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrint.Image")));
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFined.Image")));
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFilter.Image")));
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSort.Image")));
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonStyle.Image")));
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            // 
            // toolStripOperPeriod
            // 
            this.toolStripOperPeriod.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripOperPeriod.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStripOperPeriod.Location = new System.Drawing.Point(534, 0);
            this.toolStripOperPeriod.Name = "toolStripOperPeriod";
            this.toolStripOperPeriod.Size = new System.Drawing.Size(272, 25);
            this.toolStripOperPeriod.TabIndex = 0;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.toolStripButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(140, 22);
            this.toolStripButton1.Text = "Operation period";
            this.toolStripButton1.ToolTipText = "Operation period";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.ForeColor = System.Drawing.Color.Navy;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(120, 22);
            this.toolStripButton2.Text = "Analytical period";
            this.toolStripButton2.ToolTipText = "Analytical period";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(837, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(41, 25);
            this.toolStripMiscellaneous.TabIndex = 0;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripPanel2
            // 
            this.toolStripPanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolStripPanel2.Location = new System.Drawing.Point(0, 50);
            this.toolStripPanel2.Name = "toolStripPanel2";
            this.toolStripPanel2.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.toolStripPanel2.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripPanel2.Size = new System.Drawing.Size(0, 350);
            // 
            // toolStripPanel3
            // 
            this.toolStripPanel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStripPanel3.Location = new System.Drawing.Point(898, 50);
            this.toolStripPanel3.Name = "toolStripPanel3";
            this.toolStripPanel3.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.toolStripPanel3.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolStripPanel3.Size = new System.Drawing.Size(0, 350);
            // 
            // toolStripPanel4
            // 
            this.toolStripPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripPanel4.Location = new System.Drawing.Point(0, 400);
            this.toolStripPanel4.Name = "toolStripPanel4";
            this.toolStripPanel4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanel4.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.toolStripPanel4.Size = new System.Drawing.Size(898, 0);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDBName,
            this.toolStripStatusLabelUser,
            this.toolStripProgressBar1,
            this.toolStripStatusLabelProgressText});
            this.statusStrip1.Location = new System.Drawing.Point(0, 378);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(898, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.Visible = false;
            // 
            // toolStripStatusLabelDBName
            // 
            this.toolStripStatusLabelDBName.ActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripStatusLabelDBName.Image = ((System.Drawing.Image)(resources.GetObject("toolStripStatusLabelDBName.Image")));
            this.toolStripStatusLabelDBName.MergeIndex = 0;
            this.toolStripStatusLabelDBName.Name = "toolStripStatusLabelDBName";
            this.toolStripStatusLabelDBName.Size = new System.Drawing.Size(70, 17);
            this.toolStripStatusLabelDBName.Text = "DBName";
            // 
            // toolStripStatusLabelUser
            // 
            this.toolStripStatusLabelUser.Image = ((System.Drawing.Image)(resources.GetObject("toolStripStatusLabelUser.Image")));
            this.toolStripStatusLabelUser.MergeIndex = 1;
            this.toolStripStatusLabelUser.Name = "toolStripStatusLabelUser";
            this.toolStripStatusLabelUser.Size = new System.Drawing.Size(46, 17);
            this.toolStripStatusLabelUser.Text = "User";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripProgressBar1.MergeIndex = 2;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(136, 16);
            this.toolStripProgressBar1.Step = 1;
            this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.toolStripProgressBar1.ToolTipText = "\"DORVOTRO Accounting Progress bar\"";
            this.toolStripProgressBar1.Visible = false;
            // 
            // toolStripStatusLabelProgressText
            // 
            this.toolStripStatusLabelProgressText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelProgressText.MergeIndex = 3;
            this.toolStripStatusLabelProgressText.Name = "toolStripStatusLabelProgressText";
            this.toolStripStatusLabelProgressText.Size = new System.Drawing.Size(0, 17);
            this.toolStripStatusLabelProgressText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelTaskPanel
            // 
            this.panelTaskPanel.BackColor = System.Drawing.SystemColors.Control;
            this.panelTaskPanel.Controls.Add(this.dataTreeGridViewTasks);
            this.panelTaskPanel.Controls.Add(this.buttonTaskPanelWrop);
            this.panelTaskPanel.Controls.Add(this.panelTaskPanelResize);
            this.panelTaskPanel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panelTaskPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTaskPanel.Location = new System.Drawing.Point(0, 50);
            this.panelTaskPanel.Name = "panelTaskPanel";
            this.panelTaskPanel.Size = new System.Drawing.Size(83, 350);
            this.panelTaskPanel.TabIndex = 11;
            this.panelTaskPanel.Resize += new System.EventHandler(this.panelTaskPanel_Resize);
            // 
            // dataTreeGridViewTasks
            // 
            this.dataTreeGridViewTasks.AutoSize = true;
            this.dataTreeGridViewTasks.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewTasks.CurrentColumnIndex = -1;
            this.dataTreeGridViewTasks.CurrentRowIndex = -1;
            this.dataTreeGridViewTasks.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewTasks.Location = new System.Drawing.Point(4, 3);
            this.dataTreeGridViewTasks.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewTasks.Name = "dataTreeGridViewTasks";
            this.dataTreeGridViewTasks.OUCSetChartXML = null;
            this.dataTreeGridViewTasks.Size = new System.Drawing.Size(65, 345);
            this.dataTreeGridViewTasks.TabIndex = 0;
            this.dataTreeGridViewTasks.SelectionChanged += new System.EventHandler(this.dataTreeGridViewTasks_SelectionChanged);
            this.dataTreeGridViewTasks.CellMouseClick += new System.Windows.Forms.MouseEventHandler(this.dataTreeGridViewTasks_CellMouseClick);
            this.dataTreeGridViewTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataTreeGridViewTasks_KeyDown);
            this.dataTreeGridViewTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataTreeGridViewTasks_MouseDown_1);
            // 
            // buttonTaskPanelWrop
            // 
            this.buttonTaskPanelWrop.Location = new System.Drawing.Point(70, 113);
            this.buttonTaskPanelWrop.Name = "buttonTaskPanelWrop";
            this.buttonTaskPanelWrop.Size = new System.Drawing.Size(12, 61);
            this.buttonTaskPanelWrop.TabIndex = 2;
            this.buttonTaskPanelWrop.Text = "<";
            this.buttonTaskPanelWrop.UseVisualStyleBackColor = true;
            this.buttonTaskPanelWrop.Click += new System.EventHandler(this.button1_Click);
            // 
            // panelTaskPanelResize
            // 
            this.panelTaskPanelResize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.panelTaskPanelResize.BackColor = System.Drawing.SystemColors.Control;
            this.panelTaskPanelResize.Cursor = System.Windows.Forms.Cursors.VSplit;
            this.panelTaskPanelResize.Location = new System.Drawing.Point(74, 0);
            this.panelTaskPanelResize.Margin = new System.Windows.Forms.Padding(0);
            this.panelTaskPanelResize.Name = "panelTaskPanelResize";
            this.panelTaskPanelResize.Size = new System.Drawing.Size(5, 347);
            this.panelTaskPanelResize.TabIndex = 1;
            this.panelTaskPanelResize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            this.panelTaskPanelResize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseMove);
            this.panelTaskPanelResize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseUp);
            // 
            // copyOfLocalToolStripMenuItem
            // 
            this.copyOfLocalToolStripMenuItem.Name = "copyOfLocalToolStripMenuItem";
            this.copyOfLocalToolStripMenuItem.Text = "Copy of local database";
            this.copyOfLocalToolStripMenuItem.Click += new System.EventHandler(this.copyOfLocalToolStripMenuItem_Click);
            // 
            // copyOfNetworkToolStripMenuItem
            // 
            this.copyOfNetworkToolStripMenuItem.Name = "copyOfNetworkToolStripMenuItem";
            this.copyOfNetworkToolStripMenuItem.Text = "Copy of network database";
            this.copyOfNetworkToolStripMenuItem.Click += new System.EventHandler(this.copyOfNetworkToolStripMenuItem_Click);
            // 
            // networkConvertFromOrisManagerToolStripMenuItem
            // 
            this.networkConvertFromOrisManagerToolStripMenuItem.Name = "networkConvertFromOrisManagerToolStripMenuItem";
            this.networkConvertFromOrisManagerToolStripMenuItem.Text = "Network database from Manager";
            this.networkConvertFromOrisManagerToolStripMenuItem.Click += new System.EventHandler(this.networkConvertFromOrisManagerToolStripMenuItem_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.Text = "Move up";
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.Text = "Move down";
            // 
            // toolStripMenuItemAttach
            // 
            this.toolStripMenuItemAttach.Name = "toolStripMenuItemAttach";
            this.toolStripMenuItemAttach.Text = "Attachments";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "Group";
            // 
            // toolStripButtonMoveUp
            // 
            this.toolStripButtonMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveUp.Enabled = false;
            this.toolStripButtonMoveUp.Name = "toolStripButtonMoveUp";
            this.toolStripButtonMoveUp.Text = "Move up";
            // 
            // toolStripButtonMoveDown
            // 
            this.toolStripButtonMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveDown.Enabled = false;
            this.toolStripButtonMoveDown.Name = "toolStripButtonMoveDown";
            this.toolStripButtonMoveDown.Text = "Move down";
            // 
            // toolStripButtonAttach
            // 
            this.toolStripButtonAttach.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Text = "Record related binary documents";
            // 
            // toolStripButtonGroup
            // 
            this.toolStripButtonGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGroup.Enabled = false;
            this.toolStripButtonGroup.Name = "toolStripButtonGroup";
            this.toolStripButtonGroup.Text = "Grouping";
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            // 
            // restoreFormsStartPositionsToolStripMenuItem
            // 
            this.restoreFormsStartPositionsToolStripMenuItem.Name = "restoreFormsStartPositionsToolStripMenuItem";
            this.restoreFormsStartPositionsToolStripMenuItem.Text = "Restore forms start positions";
            this.restoreFormsStartPositionsToolStripMenuItem.Click += new System.EventHandler(this.restoreFormsStartPositionsToolStripMenuItem_Click);
            // 
            // miscellaneousToolStripMenuItem
            // 
            this.miscellaneousToolStripMenuItem.Name = "miscellaneousToolStripMenuItem";
            this.miscellaneousToolStripMenuItem.Text = "Documents";
            // 
            // documentationToolStripMenuItem
            // 
            this.documentationToolStripMenuItem.Name = "documentationToolStripMenuItem";
            this.documentationToolStripMenuItem.Text = "Documentation";
            this.documentationToolStripMenuItem.Click += new System.EventHandler(this.documentationToolStripMenuItem_Click);
            // 
            // questionAndAnswerToolStripMenuItem
            // 
            this.questionAndAnswerToolStripMenuItem.Name = "questionAndAnswerToolStripMenuItem";
            this.questionAndAnswerToolStripMenuItem.Text = "Questions and answers";
            this.questionAndAnswerToolStripMenuItem.Click += new System.EventHandler(this.questionAndAnswerToolStripMenuItem_Click);
            // 
            // messagesToolStripMenuItem
            // 
            this.messagesToolStripMenuItem.Name = "messagesToolStripMenuItem";
            this.messagesToolStripMenuItem.Text = "Messages";
            this.messagesToolStripMenuItem.Click += new System.EventHandler(this.messagesToolStripMenuItem_Click);
            // 
            // licenseManagerToolStripMenuItem
            // 
            this.licenseManagerToolStripMenuItem.Name = "licenseManagerToolStripMenuItem";
            this.licenseManagerToolStripMenuItem.Text = "License manager";
            this.licenseManagerToolStripMenuItem.Click += new System.EventHandler(this.licenseManagerToolStripMenuItem_Click);
            this.networkConvertFromOrisManagerToolStripMenuItem.Visible = false;
            // 
            // ForMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 400);
            this.Controls.Add(this.panelTaskPanel);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStripPanel4);
            this.Controls.Add(this.toolStripPanel3);
            this.Controls.Add(this.toolStripPanel2);
            this.Controls.Add(this.toolStripPanel1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ForMain";
            this.Text = "JaldaDor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.ForMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ForMain_FormClosing);
            this.Load += new System.EventHandler(this.ForMain_Load);
            this.Resize += new System.EventHandler(this.ForMain_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripPanel1.ResumeLayout(false);
            this.toolStripPanel1.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripOperPeriod.ResumeLayout(false);
            this.toolStripOperPeriod.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelTaskPanel.ResumeLayout(false);
            this.panelTaskPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
