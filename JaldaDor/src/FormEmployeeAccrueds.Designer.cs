namespace JaldaDor
{
    partial class FormEmployeeAccrueds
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
            System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(FormEmployeeAccrueds));
            dataTreeGridView1=new VELVETRO.DataTreeGridView();
            buttonClose=new System.Windows.Forms.Button();
            buttonOK=new System.Windows.Forms.Button();
            toolStripAction=new System.Windows.Forms.ToolStrip();
            toolStripButtonAddNewRecord=new System.Windows.Forms.ToolStripButton();
            toolStripButtonAddChild=new System.Windows.Forms.ToolStripButton();
            toolStripButtonUpdate=new System.Windows.Forms.ToolStripButton();
            toolStripButtonDeleteRecord=new System.Windows.Forms.ToolStripButton();
            toolStripSeparator11=new System.Windows.Forms.ToolStripSeparator();
            toolStripButtonCopy=new System.Windows.Forms.ToolStripButton();
            toolStripButtonPaste=new System.Windows.Forms.ToolStripButton();
            menuStrip1=new System.Windows.Forms.MenuStrip();
            editToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            addRecordToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            addChildToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            updateToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            deleteToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator12=new System.Windows.Forms.ToolStripSeparator();
            copyToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            pasteToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            toolsToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            printToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            finedToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            sortToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            filterToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            styleToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            exportToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            importToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            recordLogToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            AttachtoolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1=new System.Windows.Forms.ToolStripSeparator();
            refreshToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator4=new System.Windows.Forms.ToolStripSeparator();
            drillDownToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            formOptionsToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            toolStripTools=new System.Windows.Forms.ToolStrip();
            toolStripButtonPrint=new System.Windows.Forms.ToolStripSplitButton();
            toolStripButtonFined=new System.Windows.Forms.ToolStripButton();
            toolStripButtonFilter=new System.Windows.Forms.ToolStripSplitButton();
            toolStripButtonSort=new System.Windows.Forms.ToolStripSplitButton();
            toolStripButtonStyle=new System.Windows.Forms.ToolStripSplitButton();
            toolStripButtonExport=new System.Windows.Forms.ToolStripButton();
            toolStripButtonImport=new System.Windows.Forms.ToolStripButton();
            toolStripButtonRecordLog=new System.Windows.Forms.ToolStripButton();
            toolStripButtonAttach=new System.Windows.Forms.ToolStripButton();
            toolStripSeparator5=new System.Windows.Forms.ToolStripSeparator();
            toolStripButtonRefresh=new System.Windows.Forms.ToolStripButton();
            toolStripSeparator6=new System.Windows.Forms.ToolStripSeparator();
            toolStripButtonDrillDown=new System.Windows.Forms.ToolStripSplitButton();
            toolStripMiscellaneous=new System.Windows.Forms.ToolStrip();
            toolStripButtonFormOptions=new System.Windows.Forms.ToolStripButton();
            toolStripSeparator9=new System.Windows.Forms.ToolStripSeparator();
            splitContainer1=new System.Windows.Forms.SplitContainer();
            toolStripTools2=new System.Windows.Forms.ToolStrip();
            toolStripSplitButton1=new System.Windows.Forms.ToolStripSplitButton();
            toolStripButton7=new System.Windows.Forms.ToolStripButton();
            toolStripButtonStyle2=new System.Windows.Forms.ToolStripSplitButton();
            toolStripButton8=new System.Windows.Forms.ToolStripButton();
            toolStripButton10=new System.Windows.Forms.ToolStripButton();
            toolStripSeparator3=new System.Windows.Forms.ToolStripSeparator();
            toolStripButton11=new System.Windows.Forms.ToolStripButton();
            toolStripSeparator7=new System.Windows.Forms.ToolStripSeparator();
            toolStripAction2=new System.Windows.Forms.ToolStrip();
            toolStripButton3=new System.Windows.Forms.ToolStripButton();
            labelMonth=new System.Windows.Forms.Label();
            label2=new System.Windows.Forms.Label();
            dataTreeGridView2=new VELVETRO.DataTreeGridView();
            labeAccruedYear=new System.Windows.Forms.Label();
            label1=new System.Windows.Forms.Label();
            toolStripAction.SuspendLayout();
            menuStrip1.SuspendLayout();
            toolStripTools.SuspendLayout();
            toolStripMiscellaneous.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            toolStripTools2.SuspendLayout();
            toolStripAction2.SuspendLayout();
            SuspendLayout();
            // 
            // dataTreeGridView1
            // 
            dataTreeGridView1.Anchor=((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)|System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right)));
            dataTreeGridView1.BackColor=System.Drawing.Color.Transparent;
            dataTreeGridView1.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
            dataTreeGridView1.CurrentColumnIndex=-1;
            dataTreeGridView1.CurrentRowIndex=-1;
            dataTreeGridView1.Cursor=System.Windows.Forms.Cursors.Default;
            dataTreeGridView1.Location=new System.Drawing.Point(0, 0);
            dataTreeGridView1.Margin=new System.Windows.Forms.Padding(0);
            dataTreeGridView1.Name="dataTreeGridView1";
            dataTreeGridView1.OUCSetChartXML=null;
            dataTreeGridView1.Size=new System.Drawing.Size(655, 175);
            dataTreeGridView1.TabIndex=38;
            dataTreeGridView1.BeforeInsert+=new VELVETRO.BeforeInsertEventHandler(dataTreeGridView1_BeforeInsert);
            dataTreeGridView1.BeforeUpdate+=new VELVETRO.BeforeUpdateEventHandler(dataTreeGridView1_BeforeUpdate);
            dataTreeGridView1.BeforeStartDelete+=new VELVETRO.BeforeStartDeleteEventHandler(dataTreeGridView1_BeforeStartDelete);
            dataTreeGridView1.AfterEndDelete+=new System.EventHandler(dataTreeGridView1_AfterEndDelete);
            dataTreeGridView1.BeforeStartExport+=new VELVETRO.BeforeStartExportEventHandler(dataTreeGridView1_BeforeStartExport);
            dataTreeGridView1.ImporFormOKClick+=new VELVETRO.ImporFormOKClickEventHandler(dataTreeGridView1_ImporFormOKClick);
            dataTreeGridView1.BeforeDelete+=new VELVETRO.BeforeDeleteEventHandler(dataTreeGridView1_BeforeDelete);
            dataTreeGridView1.BeforeCopy+=new VELVETRO.BeforeCopyEventHandler(dataTreeGridView1_BeforeCopy);
            dataTreeGridView1.BeforePaste+=new VELVETRO.BeforePasteEventHandler(dataTreeGridView1_BeforePaste);
            dataTreeGridView1.BeforeShowLog+=new VELVETRO.BeforeShowLogEventHandler(dataTreeGridView1_BeforeShowLog);
            dataTreeGridView1.AfterConstructFilter+=new VELVETRO.AfterConstructFilterEventHandler(dataTreeGridView1_AfterConstructFilter);
            dataTreeGridView1.AfterConstructSort+=new VELVETRO.AfterConstructSortEventHandler(dataTreeGridView1_AfterConstructSort);
            dataTreeGridView1.AfterSort+=new VELVETRO.AfterSortEventHandler(dataTreeGridView1_AfterSort);
            dataTreeGridView1.BeforeRefreshGrid+=new VELVETRO.BeforeRefreshGridEventHandler(dataTreeGridView1_BeforeRefreshGrid);
            dataTreeGridView1.AdditionalButtonReturnsValue+=new VELVETRO.AdditionalButtonReturnsValueEventHandler(dataTreeGridView1_AdditionalButtonReturnsValue_1);
            dataTreeGridView1.CellFormatting+=new System.Windows.Forms.DataGridViewCellFormattingEventHandler(dataTreeGridView1_CellFormatting);
            dataTreeGridView1.SelectionChanged+=new System.EventHandler(dataTreeGridView1_SelectionChanged);
            // 
            // buttonClose
            // 
            buttonClose.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right)));
            buttonClose.Location=new System.Drawing.Point(561, 390);
            buttonClose.Name="buttonClose";
            buttonClose.Size=new System.Drawing.Size(93, 24);
            buttonClose.TabIndex=37;
            buttonClose.Text="&Close";
            buttonClose.UseVisualStyleBackColor=true;
            buttonClose.Click+=new System.EventHandler(buttonClose_Click);
            // 
            // buttonOK
            // 
            buttonOK.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right)));
            buttonOK.Location=new System.Drawing.Point(487, 390);
            buttonOK.Name="buttonOK";
            buttonOK.Size=new System.Drawing.Size(75, 24);
            buttonOK.TabIndex=36;
            buttonOK.Text="&OK";
            buttonOK.UseVisualStyleBackColor=true;
            buttonOK.Click+=new System.EventHandler(buttonOK_Click);
            // 
            // toolStripAction
            // 
            toolStripAction.Dock=System.Windows.Forms.DockStyle.None;
            toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonAddNewRecord, toolStripButtonAddChild, toolStripButtonUpdate, toolStripButtonDeleteRecord, toolStripSeparator11, toolStripButtonCopy, toolStripButtonPaste });
            toolStripAction.Location=new System.Drawing.Point(0, 1);
            toolStripAction.Name="toolStripAction";
            toolStripAction.Size=new System.Drawing.Size(156, 25);
            toolStripAction.TabIndex=33;
            toolStripAction.Text="Action";
            toolStripAction.Visible=false;
            // 
            // toolStripButtonAddNewRecord
            // 
            toolStripButtonAddNewRecord.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonAddNewRecord.Enabled=false;
            toolStripButtonAddNewRecord.Image=global::JaldaDor.Properties.Resources.New;
            toolStripButtonAddNewRecord.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonAddNewRecord.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonAddNewRecord.Name="toolStripButtonAddNewRecord";
            toolStripButtonAddNewRecord.Size=new System.Drawing.Size(23, 22);
            toolStripButtonAddNewRecord.Text="Add record - Ins";
            toolStripButtonAddNewRecord.Click+=new System.EventHandler(toolStripButtonAddNewRecord_Click);
            // 
            // toolStripButtonAddChild
            // 
            toolStripButtonAddChild.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonAddChild.Enabled=false;
            toolStripButtonAddChild.Image=global::JaldaDor.Properties.Resources.AddChiled;
            toolStripButtonAddChild.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonAddChild.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonAddChild.Name="toolStripButtonAddChild";
            toolStripButtonAddChild.Size=new System.Drawing.Size(23, 22);
            toolStripButtonAddChild.Text="Add child - Ctrl+Ins";
            // 
            // toolStripButtonUpdate
            // 
            toolStripButtonUpdate.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonUpdate.Enabled=false;
            toolStripButtonUpdate.Image=global::JaldaDor.Properties.Resources.Open;
            toolStripButtonUpdate.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonUpdate.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonUpdate.Name="toolStripButtonUpdate";
            toolStripButtonUpdate.Size=new System.Drawing.Size(23, 22);
            toolStripButtonUpdate.Text="Update - F2";
            toolStripButtonUpdate.Click+=new System.EventHandler(toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            toolStripButtonDeleteRecord.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonDeleteRecord.Enabled=false;
            toolStripButtonDeleteRecord.Image=global::JaldaDor.Properties.Resources.x_transp;
            toolStripButtonDeleteRecord.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonDeleteRecord.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonDeleteRecord.Name="toolStripButtonDeleteRecord";
            toolStripButtonDeleteRecord.Size=new System.Drawing.Size(23, 22);
            toolStripButtonDeleteRecord.Text="Delete record - Del";
            toolStripButtonDeleteRecord.Click+=new System.EventHandler(toolStripButtonDeleteRecord_Click);
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripSeparator11.Name="toolStripSeparator11";
            toolStripSeparator11.Size=new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            toolStripButtonCopy.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonCopy.Enabled=false;
            toolStripButtonCopy.Image=global::JaldaDor.Properties.Resources.Copy;
            toolStripButtonCopy.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonCopy.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonCopy.Name="toolStripButtonCopy";
            toolStripButtonCopy.Size=new System.Drawing.Size(23, 22);
            toolStripButtonCopy.Text="Copy - (Ctrl+Shift+C) Ctrl+C";
            toolStripButtonCopy.Click+=new System.EventHandler(toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            toolStripButtonPaste.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonPaste.Enabled=false;
            toolStripButtonPaste.Image=global::JaldaDor.Properties.Resources.Paste;
            toolStripButtonPaste.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonPaste.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonPaste.Name="toolStripButtonPaste";
            toolStripButtonPaste.Size=new System.Drawing.Size(23, 22);
            toolStripButtonPaste.Text="Paste - Ctrl+V";
            toolStripButtonPaste.Click+=new System.EventHandler(toolStripButtonPaste_Click);
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { editToolStripMenuItem, toolsToolStripMenuItem });
            menuStrip1.Location=new System.Drawing.Point(0, 0);
            menuStrip1.Name="menuStrip1";
            menuStrip1.Size=new System.Drawing.Size(655, 24);
            menuStrip1.TabIndex=32;
            menuStrip1.Text="menuStrip1";
            menuStrip1.Visible=false;
            // 
            // editToolStripMenuItem
            // 
            editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { addRecordToolStripMenuItem, addChildToolStripMenuItem, updateToolStripMenuItem, deleteToolStripMenuItem, toolStripSeparator12, copyToolStripMenuItem, pasteToolStripMenuItem });
            editToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            editToolStripMenuItem.Name="editToolStripMenuItem";
            editToolStripMenuItem.Size=new System.Drawing.Size(39, 20);
            editToolStripMenuItem.Text="Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            addRecordToolStripMenuItem.Enabled=false;
            addRecordToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.New;
            addRecordToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            addRecordToolStripMenuItem.Name="addRecordToolStripMenuItem";
            addRecordToolStripMenuItem.ShortcutKeys=System.Windows.Forms.Keys.Insert;
            addRecordToolStripMenuItem.Size=new System.Drawing.Size(222, 22);
            addRecordToolStripMenuItem.Text="Add record";
            addRecordToolStripMenuItem.Click+=new System.EventHandler(addRecordToolStripMenuItem_Click);
            // 
            // addChildToolStripMenuItem
            // 
            addChildToolStripMenuItem.Enabled=false;
            addChildToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.AddChiled;
            addChildToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            addChildToolStripMenuItem.Name="addChildToolStripMenuItem";
            addChildToolStripMenuItem.ShortcutKeys=((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton|System.Windows.Forms.Keys.MButton)|System.Windows.Forms.Keys.Back)|System.Windows.Forms.Keys.Space)|System.Windows.Forms.Keys.Control)));
            addChildToolStripMenuItem.Size=new System.Drawing.Size(222, 22);
            addChildToolStripMenuItem.Text="Add child";
            // 
            // updateToolStripMenuItem
            // 
            updateToolStripMenuItem.Enabled=false;
            updateToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Open;
            updateToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            updateToolStripMenuItem.Name="updateToolStripMenuItem";
            updateToolStripMenuItem.ShortcutKeys=System.Windows.Forms.Keys.F2;
            updateToolStripMenuItem.Size=new System.Drawing.Size(222, 22);
            updateToolStripMenuItem.Text="Update";
            updateToolStripMenuItem.Click+=new System.EventHandler(updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            deleteToolStripMenuItem.Enabled=false;
            deleteToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.x_transp;
            deleteToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            deleteToolStripMenuItem.Name="deleteToolStripMenuItem";
            deleteToolStripMenuItem.Size=new System.Drawing.Size(222, 22);
            deleteToolStripMenuItem.Text="Delete record";
            deleteToolStripMenuItem.Click+=new System.EventHandler(deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            toolStripSeparator12.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripSeparator12.Name="toolStripSeparator12";
            toolStripSeparator12.Size=new System.Drawing.Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            copyToolStripMenuItem.Enabled=false;
            copyToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Copy;
            copyToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            copyToolStripMenuItem.Name="copyToolStripMenuItem";
            copyToolStripMenuItem.ShortcutKeys=((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C|System.Windows.Forms.Keys.Control)));
            copyToolStripMenuItem.Size=new System.Drawing.Size(222, 22);
            copyToolStripMenuItem.Text="Copy (Ctrl+Shift+C)";
            copyToolStripMenuItem.Click+=new System.EventHandler(copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            pasteToolStripMenuItem.Enabled=false;
            pasteToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Paste;
            pasteToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            pasteToolStripMenuItem.Name="pasteToolStripMenuItem";
            pasteToolStripMenuItem.ShortcutKeys=((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V|System.Windows.Forms.Keys.Control)));
            pasteToolStripMenuItem.Size=new System.Drawing.Size(222, 22);
            pasteToolStripMenuItem.Text="Paste";
            pasteToolStripMenuItem.Click+=new System.EventHandler(pasteToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { printToolStripMenuItem, finedToolStripMenuItem, sortToolStripMenuItem, filterToolStripMenuItem, styleToolStripMenuItem, exportToolStripMenuItem, importToolStripMenuItem, recordLogToolStripMenuItem, AttachtoolStripMenuItem, toolStripSeparator1, refreshToolStripMenuItem, toolStripSeparator4, drillDownToolStripMenuItem, formOptionsToolStripMenuItem });
            toolsToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolsToolStripMenuItem.Name="toolsToolStripMenuItem";
            toolsToolStripMenuItem.Size=new System.Drawing.Size(46, 20);
            toolsToolStripMenuItem.Text="Tools";
            // 
            // printToolStripMenuItem
            // 
            printToolStripMenuItem.Enabled=false;
            printToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Print;
            printToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            printToolStripMenuItem.Name="printToolStripMenuItem";
            printToolStripMenuItem.ShortcutKeys=((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P|System.Windows.Forms.Keys.Control)));
            printToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            printToolStripMenuItem.Text="Print";
            printToolStripMenuItem.Click+=new System.EventHandler(printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            finedToolStripMenuItem.Enabled=false;
            finedToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Fined;
            finedToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            finedToolStripMenuItem.Name="finedToolStripMenuItem";
            finedToolStripMenuItem.ShortcutKeys=((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F|System.Windows.Forms.Keys.Control)));
            finedToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            finedToolStripMenuItem.Text="Find";
            finedToolStripMenuItem.Click+=new System.EventHandler(finedToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            sortToolStripMenuItem.Enabled=false;
            sortToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.SortAsc;
            sortToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            sortToolStripMenuItem.Name="sortToolStripMenuItem";
            sortToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            sortToolStripMenuItem.Text="Sort";
            sortToolStripMenuItem.Click+=new System.EventHandler(sortToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            filterToolStripMenuItem.Enabled=false;
            filterToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Filter;
            filterToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            filterToolStripMenuItem.Name="filterToolStripMenuItem";
            filterToolStripMenuItem.ShortcutKeys=((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T|System.Windows.Forms.Keys.Control)));
            filterToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            filterToolStripMenuItem.Text="Filter";
            filterToolStripMenuItem.Click+=new System.EventHandler(filterToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            styleToolStripMenuItem.Enabled=false;
            styleToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Style;
            styleToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            styleToolStripMenuItem.Name="styleToolStripMenuItem";
            styleToolStripMenuItem.ShortcutKeys=System.Windows.Forms.Keys.F10;
            styleToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            styleToolStripMenuItem.Text="Style";
            styleToolStripMenuItem.Click+=new System.EventHandler(styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            exportToolStripMenuItem.Enabled=false;
            exportToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Export;
            exportToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            exportToolStripMenuItem.Name="exportToolStripMenuItem";
            exportToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            exportToolStripMenuItem.Text="Export";
            exportToolStripMenuItem.Click+=new System.EventHandler(exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            importToolStripMenuItem.Enabled=false;
            importToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Import;
            importToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            importToolStripMenuItem.Name="importToolStripMenuItem";
            importToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            importToolStripMenuItem.Text="Import";
            importToolStripMenuItem.Click+=new System.EventHandler(importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            recordLogToolStripMenuItem.Enabled=false;
            recordLogToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Log;
            recordLogToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            recordLogToolStripMenuItem.Name="recordLogToolStripMenuItem";
            recordLogToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            recordLogToolStripMenuItem.Text="Record log";
            recordLogToolStripMenuItem.Click+=new System.EventHandler(recordLogToolStripMenuItem_Click);
            // 
            // AttachtoolStripMenuItem
            // 
            AttachtoolStripMenuItem.Enabled=false;
            AttachtoolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Attach;
            AttachtoolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            AttachtoolStripMenuItem.Name="AttachtoolStripMenuItem";
            AttachtoolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            AttachtoolStripMenuItem.Text="Record related binary documents";
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name="toolStripSeparator1";
            toolStripSeparator1.Size=new System.Drawing.Size(246, 6);
            // 
            // refreshToolStripMenuItem
            // 
            refreshToolStripMenuItem.Enabled=false;
            refreshToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.Refresh;
            refreshToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            refreshToolStripMenuItem.Name="refreshToolStripMenuItem";
            refreshToolStripMenuItem.ShortcutKeys=System.Windows.Forms.Keys.F5;
            refreshToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            refreshToolStripMenuItem.Text="Refresh";
            refreshToolStripMenuItem.Click+=new System.EventHandler(refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name="toolStripSeparator4";
            toolStripSeparator4.Size=new System.Drawing.Size(246, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            drillDownToolStripMenuItem.Enabled=false;
            drillDownToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.DrillDown;
            drillDownToolStripMenuItem.Name="drillDownToolStripMenuItem";
            drillDownToolStripMenuItem.ShortcutKeys=((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X|System.Windows.Forms.Keys.Alt)));
            drillDownToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            drillDownToolStripMenuItem.Text="Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            formOptionsToolStripMenuItem.Enabled=false;
            formOptionsToolStripMenuItem.Image=global::JaldaDor.Properties.Resources.FormOptions;
            formOptionsToolStripMenuItem.MergeAction=System.Windows.Forms.MergeAction.Replace;
            formOptionsToolStripMenuItem.Name="formOptionsToolStripMenuItem";
            formOptionsToolStripMenuItem.ShortcutKeys=System.Windows.Forms.Keys.F12;
            formOptionsToolStripMenuItem.Size=new System.Drawing.Size(249, 22);
            formOptionsToolStripMenuItem.Text="Form options";
            formOptionsToolStripMenuItem.Click+=new System.EventHandler(formOptionsToolStripMenuItem_Click);
            // 
            // toolStripTools
            // 
            toolStripTools.Dock=System.Windows.Forms.DockStyle.None;
            toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonPrint, toolStripButtonFined, toolStripButtonFilter, toolStripButtonSort, toolStripButtonStyle, toolStripButtonExport, toolStripButtonImport, toolStripButtonRecordLog, toolStripButtonAttach, toolStripSeparator5, toolStripButtonRefresh, toolStripSeparator6, toolStripButtonDrillDown });
            toolStripTools.Location=new System.Drawing.Point(0, 1);
            toolStripTools.Name="toolStripTools";
            toolStripTools.Size=new System.Drawing.Size(322, 25);
            toolStripTools.TabIndex=34;
            toolStripTools.Text="Tools";
            toolStripTools.Visible=false;
            // 
            // toolStripButtonPrint
            // 
            toolStripButtonPrint.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonPrint.Enabled=false;
            toolStripButtonPrint.Image=global::JaldaDor.Properties.Resources.Print;
            toolStripButtonPrint.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonPrint.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonPrint.Name="toolStripButtonPrint";
            toolStripButtonPrint.Size=new System.Drawing.Size(32, 22);
            toolStripButtonPrint.Text="Print - Ctrl+P";
            toolStripButtonPrint.ButtonClick+=new System.EventHandler(toolStripButtonPrint_ButtonClick);
            // 
            // toolStripButtonFined
            // 
            toolStripButtonFined.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonFined.Enabled=false;
            toolStripButtonFined.Image=global::JaldaDor.Properties.Resources.Fined;
            toolStripButtonFined.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonFined.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonFined.Name="toolStripButtonFined";
            toolStripButtonFined.Size=new System.Drawing.Size(23, 22);
            toolStripButtonFined.Text="Find - Ctrl+F";
            toolStripButtonFined.Click+=new System.EventHandler(toolStripButtonFined_Click);
            // 
            // toolStripButtonFilter
            // 
            toolStripButtonFilter.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonFilter.Enabled=false;
            toolStripButtonFilter.Image=global::JaldaDor.Properties.Resources.Filter;
            toolStripButtonFilter.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonFilter.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonFilter.Name="toolStripButtonFilter";
            toolStripButtonFilter.Size=new System.Drawing.Size(32, 22);
            toolStripButtonFilter.Text="Filter - Ctrl+T";
            toolStripButtonFilter.ButtonClick+=new System.EventHandler(toolStripButtonFilter_ButtonClick);
            // 
            // toolStripButtonSort
            // 
            toolStripButtonSort.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonSort.Enabled=false;
            toolStripButtonSort.Image=global::JaldaDor.Properties.Resources.SortAsc;
            toolStripButtonSort.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonSort.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonSort.Name="toolStripButtonSort";
            toolStripButtonSort.Size=new System.Drawing.Size(32, 22);
            toolStripButtonSort.Text="Sort";
            toolStripButtonSort.ButtonClick+=new System.EventHandler(toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            toolStripButtonStyle.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonStyle.Enabled=false;
            toolStripButtonStyle.Image=global::JaldaDor.Properties.Resources.Style;
            toolStripButtonStyle.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonStyle.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonStyle.Name="toolStripButtonStyle";
            toolStripButtonStyle.Size=new System.Drawing.Size(32, 22);
            toolStripButtonStyle.Text="Style - F10";
            toolStripButtonStyle.ButtonClick+=new System.EventHandler(toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            toolStripButtonExport.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonExport.Enabled=false;
            toolStripButtonExport.Image=global::JaldaDor.Properties.Resources.Export;
            toolStripButtonExport.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonExport.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonExport.Name="toolStripButtonExport";
            toolStripButtonExport.Size=new System.Drawing.Size(23, 22);
            toolStripButtonExport.Text="Export";
            toolStripButtonExport.Click+=new System.EventHandler(toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            toolStripButtonImport.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonImport.Enabled=false;
            toolStripButtonImport.Image=global::JaldaDor.Properties.Resources.Import;
            toolStripButtonImport.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonImport.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonImport.Name="toolStripButtonImport";
            toolStripButtonImport.Size=new System.Drawing.Size(23, 22);
            toolStripButtonImport.Text="Import";
            toolStripButtonImport.Click+=new System.EventHandler(toolStripButtonImport_Click);
            // 
            // toolStripButtonRecordLog
            // 
            toolStripButtonRecordLog.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonRecordLog.Enabled=false;
            toolStripButtonRecordLog.Image=global::JaldaDor.Properties.Resources.Log;
            toolStripButtonRecordLog.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonRecordLog.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonRecordLog.Name="toolStripButtonRecordLog";
            toolStripButtonRecordLog.Size=new System.Drawing.Size(23, 22);
            toolStripButtonRecordLog.Text="Record log";
            toolStripButtonRecordLog.Click+=new System.EventHandler(toolStripButtonRecordLog_Click);
            // 
            // toolStripButtonAttach
            // 
            toolStripButtonAttach.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonAttach.Enabled=false;
            toolStripButtonAttach.Image=global::JaldaDor.Properties.Resources.Attach;
            toolStripButtonAttach.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonAttach.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonAttach.Name="toolStripButtonAttach";
            toolStripButtonAttach.Size=new System.Drawing.Size(23, 22);
            toolStripButtonAttach.Text="Record related binary documents";
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripSeparator5.Name="toolStripSeparator5";
            toolStripSeparator5.Size=new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            toolStripButtonRefresh.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonRefresh.Enabled=false;
            toolStripButtonRefresh.Image=global::JaldaDor.Properties.Resources.Refresh;
            toolStripButtonRefresh.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonRefresh.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonRefresh.Name="toolStripButtonRefresh";
            toolStripButtonRefresh.Size=new System.Drawing.Size(23, 22);
            toolStripButtonRefresh.Text="Refresh - F5";
            toolStripButtonRefresh.Click+=new System.EventHandler(toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripSeparator6.Name="toolStripSeparator6";
            toolStripSeparator6.Size=new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            toolStripButtonDrillDown.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonDrillDown.Enabled=false;
            toolStripButtonDrillDown.Image=global::JaldaDor.Properties.Resources.DrillDown;
            toolStripButtonDrillDown.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonDrillDown.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonDrillDown.Name="toolStripButtonDrillDown";
            toolStripButtonDrillDown.Size=new System.Drawing.Size(32, 22);
            toolStripButtonDrillDown.Text="Drill down";
            // 
            // toolStripMiscellaneous
            // 
            toolStripMiscellaneous.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right)));
            toolStripMiscellaneous.AutoSize=false;
            toolStripMiscellaneous.Dock=System.Windows.Forms.DockStyle.None;
            toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonFormOptions, toolStripSeparator9 });
            toolStripMiscellaneous.Location=new System.Drawing.Point(580, 1);
            toolStripMiscellaneous.Name="toolStripMiscellaneous";
            toolStripMiscellaneous.Size=new System.Drawing.Size(66, 25);
            toolStripMiscellaneous.TabIndex=35;
            toolStripMiscellaneous.Text="Miscellaneous";
            toolStripMiscellaneous.Visible=false;
            // 
            // toolStripButtonFormOptions
            // 
            toolStripButtonFormOptions.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonFormOptions.Enabled=false;
            toolStripButtonFormOptions.Image=global::JaldaDor.Properties.Resources.FormOptions;
            toolStripButtonFormOptions.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonFormOptions.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonFormOptions.Name="toolStripButtonFormOptions";
            toolStripButtonFormOptions.Size=new System.Drawing.Size(23, 22);
            toolStripButtonFormOptions.Text="Form options - F12";
            toolStripButtonFormOptions.Click+=new System.EventHandler(toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripSeparator9.Name="toolStripSeparator9";
            toolStripSeparator9.Size=new System.Drawing.Size(6, 25);
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)|System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right));
            splitContainer1.FixedPanel=System.Windows.Forms.FixedPanel.Panel1;
            splitContainer1.Location=new System.Drawing.Point(-1, 36);
            splitContainer1.Name="splitContainer1";
            splitContainer1.Orientation=System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(dataTreeGridView1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(toolStripTools2);
            splitContainer1.Panel2.Controls.Add(toolStripAction2);
            splitContainer1.Panel2.Controls.Add(labelMonth);
            splitContainer1.Panel2.Controls.Add(label2);
            splitContainer1.Panel2.Controls.Add(dataTreeGridView2);
            splitContainer1.Panel2.Controls.Add(labeAccruedYear);
            splitContainer1.Panel2.Controls.Add(label1);
            splitContainer1.Size=new System.Drawing.Size(655, 350);
            splitContainer1.SplitterDistance=175;
            splitContainer1.TabIndex=39;
            // 
            // toolStripTools2
            // 
            toolStripTools2.Dock=System.Windows.Forms.DockStyle.None;
            toolStripTools2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripSplitButton1, toolStripButton7, toolStripButtonStyle2, toolStripButton8, toolStripButton10, toolStripSeparator3, toolStripButton11, toolStripSeparator7 });
            toolStripTools2.Location=new System.Drawing.Point(35, 25);
            toolStripTools2.Name="toolStripTools2";
            toolStripTools2.Size=new System.Drawing.Size(157, 25);
            toolStripTools2.TabIndex=35;
            toolStripTools2.Text="Tools";
            // 
            // toolStripSplitButton1
            // 
            toolStripSplitButton1.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripSplitButton1.Image=global::JaldaDor.Properties.Resources.Print;
            toolStripSplitButton1.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripSplitButton1.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripSplitButton1.Name="toolStripSplitButton1";
            toolStripSplitButton1.Size=new System.Drawing.Size(32, 22);
            toolStripSplitButton1.Text="Print - Ctrl+P";
            toolStripSplitButton1.ButtonClick+=new System.EventHandler(toolStripSplitButton1_ButtonClick);
            // 
            // toolStripButton7
            // 
            toolStripButton7.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButton7.Image=global::JaldaDor.Properties.Resources.Fined;
            toolStripButton7.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButton7.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButton7.Name="toolStripButton7";
            toolStripButton7.Size=new System.Drawing.Size(23, 22);
            toolStripButton7.Text="Find - Ctrl+F";
            toolStripButton7.Click+=new System.EventHandler(toolStripButton7_Click);
            // 
            // toolStripButtonStyle2
            // 
            toolStripButtonStyle2.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButtonStyle2.Image=global::JaldaDor.Properties.Resources.Style;
            toolStripButtonStyle2.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButtonStyle2.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButtonStyle2.Name="toolStripButtonStyle2";
            toolStripButtonStyle2.Size=new System.Drawing.Size(32, 22);
            toolStripButtonStyle2.Text="Style - F10";
            toolStripButtonStyle2.ButtonClick+=new System.EventHandler(toolStripSplitButton4_ButtonClick);
            // 
            // toolStripButton8
            // 
            toolStripButton8.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButton8.Image=global::JaldaDor.Properties.Resources.Export;
            toolStripButton8.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButton8.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButton8.Name="toolStripButton8";
            toolStripButton8.Size=new System.Drawing.Size(23, 22);
            toolStripButton8.Text="Export";
            toolStripButton8.Click+=new System.EventHandler(toolStripButton8_Click);
            // 
            // toolStripButton10
            // 
            toolStripButton10.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButton10.Image=global::JaldaDor.Properties.Resources.Log;
            toolStripButton10.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButton10.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButton10.Name="toolStripButton10";
            toolStripButton10.Size=new System.Drawing.Size(23, 22);
            toolStripButton10.Text="Record log";
            toolStripButton10.Visible=false;
            toolStripButton10.Click+=new System.EventHandler(toolStripButton10_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripSeparator3.Name="toolStripSeparator3";
            toolStripSeparator3.Size=new System.Drawing.Size(6, 25);
            // 
            // toolStripButton11
            // 
            toolStripButton11.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButton11.Image=global::JaldaDor.Properties.Resources.Refresh;
            toolStripButton11.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButton11.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButton11.Name="toolStripButton11";
            toolStripButton11.Size=new System.Drawing.Size(23, 22);
            toolStripButton11.Text="Refresh - F5";
            toolStripButton11.Click+=new System.EventHandler(toolStripButton11_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripSeparator7.Name="toolStripSeparator7";
            toolStripSeparator7.Size=new System.Drawing.Size(6, 25);
            // 
            // toolStripAction2
            // 
            toolStripAction2.Dock=System.Windows.Forms.DockStyle.None;
            toolStripAction2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButton3 });
            toolStripAction2.Location=new System.Drawing.Point(0, 25);
            toolStripAction2.Name="toolStripAction2";
            toolStripAction2.Size=new System.Drawing.Size(35, 25);
            toolStripAction2.TabIndex=34;
            toolStripAction2.Text="Action";
            // 
            // toolStripButton3
            // 
            toolStripButton3.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolStripButton3.Image=global::JaldaDor.Properties.Resources.Open;
            toolStripButton3.ImageTransparentColor=System.Drawing.Color.Magenta;
            toolStripButton3.MergeAction=System.Windows.Forms.MergeAction.Replace;
            toolStripButton3.Name="toolStripButton3";
            toolStripButton3.Size=new System.Drawing.Size(23, 22);
            toolStripButton3.Text="Update - F2";
            toolStripButton3.Click+=new System.EventHandler(toolStripButton3_Click);
            // 
            // labelMonth
            // 
            labelMonth.Font=new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelMonth.Location=new System.Drawing.Point(237, 2);
            labelMonth.Name="labelMonth";
            labelMonth.Size=new System.Drawing.Size(125, 23);
            labelMonth.TabIndex=4;
            labelMonth.Text="1";
            labelMonth.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.Location=new System.Drawing.Point(190, 2);
            label2.Name="label2";
            label2.Size=new System.Drawing.Size(47, 23);
            label2.TabIndex=3;
            label2.Text="Month";
            label2.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dataTreeGridView2
            // 
            dataTreeGridView2.Anchor=((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)|System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right)));
            dataTreeGridView2.BackColor=System.Drawing.Color.Transparent;
            dataTreeGridView2.CurrentColumnIndex=-1;
            dataTreeGridView2.CurrentRowIndex=-1;
            dataTreeGridView2.Cursor=System.Windows.Forms.Cursors.Default;
            dataTreeGridView2.Location=new System.Drawing.Point(0, 50);
            dataTreeGridView2.Margin=new System.Windows.Forms.Padding(0);
            dataTreeGridView2.Name="dataTreeGridView2";
            dataTreeGridView2.OUCSetChartXML=null;
            dataTreeGridView2.Size=new System.Drawing.Size(655, 120);
            dataTreeGridView2.TabIndex=2;
            dataTreeGridView2.BeforeUpdate+=new VELVETRO.BeforeUpdateEventHandler(dataTreeGridView2_BeforeUpdate);
            dataTreeGridView2.AfterUpdate+=new VELVETRO.AfterUpdateEventHandler(dataTreeGridView2_AfterUpdate);
            dataTreeGridView2.AfterSetStyle+=new VELVETRO.AfterSetStyleEventHandler(dataTreeGridView2_AfterSetStyle);
            dataTreeGridView2.BeforeRefreshGrid+=new VELVETRO.BeforeRefreshGridEventHandler(dataTreeGridView2_BeforeRefreshGrid);
            dataTreeGridView2.CellFormatting+=new System.Windows.Forms.DataGridViewCellFormattingEventHandler(dataTreeGridView2_CellFormatting);
            dataTreeGridView2.KeyDown+=new System.Windows.Forms.KeyEventHandler(dataTreeGridView2_KeyDown);
            // 
            // labeAccruedYear
            // 
            labeAccruedYear.Font=new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labeAccruedYear.Location=new System.Drawing.Point(140, 2);
            labeAccruedYear.Name="labeAccruedYear";
            labeAccruedYear.Size=new System.Drawing.Size(48, 23);
            labeAccruedYear.TabIndex=1;
            labeAccruedYear.Text="2016";
            labeAccruedYear.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            label1.Location=new System.Drawing.Point(4, 2);
            label1.Name="label1";
            label1.Size=new System.Drawing.Size(132, 23);
            label1.TabIndex=0;
            label1.Text="Accrued year";
            label1.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormEmployeeAccrueds
            // 
            AutoScaleDimensions=new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
            ClientSize=new System.Drawing.Size(655, 414);
            Controls.Add(splitContainer1);
            Controls.Add(buttonClose);
            Controls.Add(buttonOK);
            Controls.Add(menuStrip1);
            Controls.Add(toolStripAction);
            Controls.Add(toolStripTools);
            Controls.Add(toolStripMiscellaneous);
            Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            KeyPreview=true;
            Name="FormEmployeeAccrueds";
            Text="Employee and salary accrueds";
            FormClosing+=new System.Windows.Forms.FormClosingEventHandler(FormEmployeeAccrueds_FormClosing);
            FormClosed+=new System.Windows.Forms.FormClosedEventHandler(FormEmployeeAccrueds_FormClosed);
            Load+=new System.EventHandler(FormEmployeeAccrueds_Load);
            KeyDown+=new System.Windows.Forms.KeyEventHandler(FormEmployeeAccrueds_KeyDown);
            toolStripAction.ResumeLayout(false);
            toolStripAction.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            toolStripTools.ResumeLayout(false);
            toolStripTools.PerformLayout();
            toolStripMiscellaneous.ResumeLayout(false);
            toolStripMiscellaneous.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            toolStripTools2.ResumeLayout(false);
            toolStripTools2.PerformLayout();
            toolStripAction2.ResumeLayout(false);
            toolStripAction2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label1;
        private VELVETRO.DataTreeGridView dataTreeGridView2;
        private System.Windows.Forms.Label labeAccruedYear;
        private System.Windows.Forms.Label labelMonth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStrip toolStripTools2;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle2;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStrip toolStripAction2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripMenuItem AttachtoolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonAttach;
    }
}
