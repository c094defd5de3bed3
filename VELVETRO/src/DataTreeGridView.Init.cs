/*
 * Lays out the child controls of DataTreeGridView between BeginInit/EndInit and
 * SuspendLayout/ResumeLayout, so layout is done once at the end; every named menu item is built
 * through MenuItem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        /// <summary>
        /// Creates the grid, the statistics strip under it, the hidden cell editors, the quick
        /// search and the context menu, and joins them to the handlers of this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeGridView1 = new TreeGridViewLib.TreeGridView();
            this.dataGridViewStat = new System.Windows.Forms.DataGridView();
            this.oucTextBoxButton1 = new OUCTextBoxButton();
            this.oucNumericTextBox1 = new OUCNumericTextBox();
            this.oucDateTimePicker1 = new OUCDateTimePicker();
            this.oucCheckBox1 = new OUCCheckBox();
            this.oucImagePicker1 = new OUCImagePicker();
            this.oucDocumentPicker1 = new OUCDocumentPicker();
            this.oucComboBox1 = new OUCComboBox();
            this.oucComboButton1 = new OUCComboButton();
            this.ouQuickSearch1 = new OUQuickSearch();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStat)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.addToolStripMenuItem = MenuItem("addToolStripMenuItem", "Add", this.addToolStripMenuItem_Click);
            this.addSunToolStripMenuItem = MenuItem("addSunToolStripMenuItem", "Add child", this.addSunToolStripMenuItem_Click);
            this.duplicateToolStripMenuItem = MenuItem("duplicateToolStripMenuItem", "Duplicate", this.duplicateToolStripMenuItem_Click);
            this.updateToolStripMenuItem = MenuItem("updateToolStripMenuItem", "Update", this.updateToolStripMenuItem_Click);
            this.deleteToolStripMenuItem = MenuItem("deleteToolStripMenuItem", "Delete", this.deleteToolStripMenuItem_Click);
            this.copyToolStripMenuItem = MenuItem("copyToolStripMenuItem", "Copy", this.copyToolStripMenuItem_Click);
            this.pasteToolStripMenuItem = MenuItem("pasteToolStripMenuItem", "Paste", this.pasteToolStripMenuItem_Click);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.finedToolStripMenuItem = MenuItem("finedToolStripMenuItem", "Find", this.finedToolStripMenuItem_Click);
            this.sortToolStripMenuItem = MenuItem("sortToolStripMenuItem", "Sort", this.sortToolStripMenuItem_Click);
            this.filterToolStripMenuItem = MenuItem("filterToolStripMenuItem", "Filter", this.filterToolStripMenuItem_Click);
            this.grouptoolStripMenuItem = MenuItem("grouptoolStripMenuItem", "Group", this.GrouptoolStripMenuItem_Click);
            this.styleToolStripMenuItem = MenuItem("styleToolStripMenuItem", "Style", this.styleToolStripMenuItem_Click_1);
            this.refreshToolStripMenuItem = MenuItem("refreshToolStripMenuItem", "Refresh", this.refreshToolStripMenuItem_Click);
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = MenuItem("printToolStripMenuItem", "Print", this.printToolStripMenuItem_Click);
            this.exportToolStripMenuItem = MenuItem("exportToolStripMenuItem", "Export", this.exportToolStripMenuItem_Click);
            this.importToolStripMenuItem = MenuItem("importToolStripMenuItem", "Import", this.importToolStripMenuItem_Click);
            this.moveUpToolStripMenuItem = MenuItem("moveUpToolStripMenuItem", "Move up", this.moveUpToolStripMenuItem_Click);
            this.moveDownToolStripMenuItem = MenuItem("moveDownToolStripMenuItem", "Move down", this.moveDownToolStripMenuItem_Click);
            this.moveRightToolStripMenuItem = MenuItem("moveRightToolStripMenuItem", "Move right", this.moveRightToolStripMenuItem_Click);
            this.moveLeftToolStripMenuItem = MenuItem("moveLeftToolStripMenuItem", "Move left", this.moveLeftToolStripMenuItem_Click);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.colapsAllToolStripMenuItem = MenuItem("colapsAllToolStripMenuItem", "Collapse all", this.contractTreeToolStripMenuItem_Click);
            this.expandAllToolStripMenuItem = MenuItem("expandAllToolStripMenuItem", "Expand all", this.expandTreeToolStripMenuItem_Click);
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = MenuItem("drillDownToolStripMenuItem", "Drill down", this.drillDownToolStripMenuItem_Click);
            this.recordLogToolStripMenuItem = MenuItem("recordLogToolStripMenuItem", "Record log", this.recordLogToolStripMenuItem_Click);
            this.attachToolStripMenuItem = MenuItem("attachToolStripMenuItem", "Attach", this.attachToolStripMenuItem_Click);
            this.formOptionsToolStripMenuItem = MenuItem("formOptionsToolStripMenuItem", "Form options", this.formOptionsToolStripMenuItem_Click);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.addToolStripMenuItem, this.addSunToolStripMenuItem, this.duplicateToolStripMenuItem, this.updateToolStripMenuItem,
                this.deleteToolStripMenuItem, this.copyToolStripMenuItem, this.pasteToolStripMenuItem, this.toolStripSeparator1,
                this.finedToolStripMenuItem, this.sortToolStripMenuItem, this.filterToolStripMenuItem, this.grouptoolStripMenuItem,
                MenuItem("chartToolStripMenuItem", "Chart", this.chartToolStripMenuItem_Click),
                this.styleToolStripMenuItem, this.refreshToolStripMenuItem, this.toolStripSeparator2, this.printToolStripMenuItem,
                this.exportToolStripMenuItem, this.importToolStripMenuItem, this.moveUpToolStripMenuItem, this.moveDownToolStripMenuItem,
                this.moveRightToolStripMenuItem, this.moveLeftToolStripMenuItem, this.toolStripSeparator3, this.colapsAllToolStripMenuItem,
                this.expandAllToolStripMenuItem, this.toolStripSeparator4, this.drillDownToolStripMenuItem, this.recordLogToolStripMenuItem,
                this.attachToolStripMenuItem, this.formOptionsToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            // 
            // treeGridView1
            // 
            this.treeGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeGridView1.Location = new System.Drawing.Point(0, 0);
            this.treeGridView1.Name = "treeGridView1";
            this.treeGridView1.Size = new System.Drawing.Size(400, 300);
            this.treeGridView1.AllowUserToAddRows = false;
            this.treeGridView1.AllowUserToDeleteRows = false;
            this.treeGridView1.AllowDrop = true;
            this.treeGridView1.ReadOnly = true;
            this.treeGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.treeGridView1_CellDoubleClick);
            this.treeGridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.treeGridView1_CellFormatting);
            this.treeGridView1.CellMouseClick += new DataGridViewCellMouseEventHandler(this.treeGridView1_CellMouseClick);
            this.treeGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(this.treeGridView1_CellPainting);
            this.treeGridView1.CellValidated += new DataGridViewCellEventHandler(this.treeGridView1_CellValidated);
            this.treeGridView1.CellValueNeeded += new DataGridViewCellValueEventHandler(this.treeGridView1_CellValueNeeded_1);
            this.treeGridView1.CellValueNeededEx += new TreeGridViewLib.TreeGridViewCellValueEventHandler(this.treeGridView1_CellValueNeededEx);
            this.treeGridView1.ColumnAdded += new DataGridViewColumnEventHandler(this.treeGridView1_ColumnAdded);
            this.treeGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.treeGridView1_ColumnHeaderMouseClick);
            this.treeGridView1.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.treeGridView1_ColumnWidthChanged_1);
            this.treeGridView1.DragDrop += new DragEventHandler(this.treeGridView1_DragDrop);
            this.treeGridView1.DragOver += new DragEventHandler(this.treeGridView1_DragOver);
            this.treeGridView1.KeyDown += new KeyEventHandler(this.treeGridView1_KeyDown_1);
            this.treeGridView1.KeyPress += new KeyPressEventHandler(this.treeGridView1_KeyPress_1);
            this.treeGridView1.MouseClick += new MouseEventHandler(this.treeGridView1_MouseClick);
            this.treeGridView1.MouseDown += new MouseEventHandler(this.treeGridView1_MouseDown_1);
            this.treeGridView1.MouseMove += new MouseEventHandler(this.treeGridView1_MouseMove);
            this.treeGridView1.Resize += new EventHandler(this.treeGridView1_Resize);
            this.treeGridView1.RowHeadersWidthChanged += new EventHandler(this.treeGridView1_RowHeadersWidthChanged_1);
            this.treeGridView1.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.treeGridView1_RowPrePaint);
            this.treeGridView1.Scroll += new ScrollEventHandler(this.treeGridView1_Scroll_1);
            this.treeGridView1.SelectionChanged += new EventHandler(this.treeGridView1_SelectionChanged_1);
            // 
            // dataGridViewStat
            // 
            this.dataGridViewStat.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewStat.Location = new System.Drawing.Point(0, 278);
            this.dataGridViewStat.Name = "dataGridViewStat";
            this.dataGridViewStat.Size = new System.Drawing.Size(400, 22);
            this.dataGridViewStat.AllowUserToAddRows = false;
            this.dataGridViewStat.ReadOnly = true;
            this.dataGridViewStat.Visible = false;
            this.dataGridViewStat.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridViewStat_CellPainting);
            this.dataGridViewStat.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dataGridViewStat_CellValueNeeded);
            this.dataGridViewStat.ColumnAdded += new DataGridViewColumnEventHandler(this.dataGridViewStat_ColumnAdded);
            // 
            // cell editors, shown over the current cell while it is edited
            // 
            this.oucTextBoxButton1.Name = "oucTextBoxButton1";
            this.oucTextBoxButton1.Visible = false;
            this.oucTextBoxButton1.OUCTextBoxChanged += new OUCTextBoxEventHandler(this.oucTextBoxButton1_OUCTextBoxChanged);
            this.oucTextBoxButton1.OUCTextBoxCaretChanged += new OUCTextBoxCaretEventHandler(this.oucTextBoxButton1_OUCTextBoxCaretChanged);
            this.oucNumericTextBox1.Name = "oucNumericTextBox1";
            this.oucNumericTextBox1.Visible = false;
            this.oucNumericTextBox1.OUCNumericTextBoxChanged += new OUCNumericTextBoxEventHandler(this.oucNumericTextBox1_OUCNumericTextBoxChanged);
            this.oucDateTimePicker1.Name = "oucDateTimePicker1";
            this.oucDateTimePicker1.Visible = false;
            this.oucDateTimePicker1.OUCDateTimePickerChanged += new OUCDateTimePickerEventHandler(this.oucDateTimePicker1_OUCDateTimePickerChanged);
            this.oucCheckBox1.Name = "oucCheckBox1";
            this.oucCheckBox1.Visible = false;
            this.oucCheckBox1.OUCCheckBoxChanged += new OUCCheckBoxEventHandler(this.oucCheckBox1_OUCCheckBoxChanged);
            this.oucImagePicker1.Name = "oucImagePicker1";
            this.oucImagePicker1.Visible = false;
            this.oucImagePicker1.OUCImagePickerChanged += new OUCImagePickerEventHandler(this.oucImagePicker1_OUCImagePickerChanged);
            this.oucDocumentPicker1.Name = "oucDocumentPicker1";
            this.oucDocumentPicker1.Visible = false;
            this.oucDocumentPicker1.OUCDocumentPickerChanged += new OUCDocumentPickerEventHandler(this.oucDocumentPicker1_OUCDocumentPickerChanged);
            this.oucComboBox1.Name = "oucComboBox1";
            this.oucComboBox1.Visible = false;
            this.oucComboBox1.OUCComboBoxChanged += new OUCComboBoxEventHandler(this.oucComboBox1_OUCComboBoxChanged);
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Visible = false;
            this.oucComboButton1.OUCComboButtonChanged += new OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            this.ouQuickSearch1.Name = "ouQuickSearch1";
            this.ouQuickSearch1.Visible = false;
            // 
            // DataTreeGridView
            // 
            this.Controls.Add(this.oucTextBoxButton1);
            this.Controls.Add(this.oucNumericTextBox1);
            this.Controls.Add(this.oucDateTimePicker1);
            this.Controls.Add(this.oucCheckBox1);
            this.Controls.Add(this.oucImagePicker1);
            this.Controls.Add(this.oucDocumentPicker1);
            this.Controls.Add(this.oucComboBox1);
            this.Controls.Add(this.oucComboButton1);
            this.Controls.Add(this.ouQuickSearch1);
            this.Controls.Add(this.dataGridViewStat);
            this.Controls.Add(this.treeGridView1);
            this.Name = "DataTreeGridView";
            this.Size = new System.Drawing.Size(400, 300);
            this.Resize += new EventHandler(this.DataTreeGridView_Resize);
            this.MouseDoubleClick += new MouseEventHandler(this.DataTreeGridView_MouseDoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.treeGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStat)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Tag keeps a copy of the display text; a null click leaves the item without a handler.
        /// </summary>
        private ToolStripMenuItem MenuItem(string name, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = name;
            item.Text = text;
            item.Tag = text;
            if (click != null) item.Click += click;
            return item;
        }
    }
}
