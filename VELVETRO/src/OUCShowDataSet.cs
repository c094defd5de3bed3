/*
 * A WinForms user control that shows one table of a DataSet at a time in a DataTreeGridView, with
 * a combo box to choose the table. ShowDataSet fills the combo with table names and sets its
 * selection. That raises SelectedIndexChanged, whose handler stores the index and calls
 * SetDatasetTabelToGrid. SetDatasetTabelToGrid resets the grid's actions, turns on those named in
 * the caller's collection string, binds the chosen table and moves to the saved row and column.
 * SelectionChanged updates that saved cell only after loading has finished.
 */
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVETRO
{
    public class OUCShowDataSet : UserControl
    {

        public DataSet SourceDataSet;
        public int CurrentTableIndex;
        /// <summary>
        /// False while ShowDataSet is loading, so selection changes raised by rebinding the grid do
        /// not overwrite RowIndex and ColIndex. Set true once the combo selection has been applied.
        /// </summary>
        bool FormAlredyActivated;
        /// <summary>
        /// These three indexes are not reset by ShowDataSet. A new DataSet therefore reopens at the
        /// last table index, row and column when that table index exists.
        /// </summary>
        int TableIndex;
        int RowIndex;
        int ColIndex;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxDatasetsTable;
        private DataTreeGridView dataTreeGridView3;

        /// <summary>
        /// Searched by substring in SetDatasetTabelToGrid. The empty default matches no flag, so
        /// the grid keeps only what its own defaults and resets leave on.
        /// </summary>
        String lEnableCollection = "";

        // ctor
        public OUCShowDataSet()
        {
            InitializeComponent();
        }

        public void ShowDataSet(DataSet pSourceDataSet,
                                int pCurrentTableIndex = 0,
                                string EnableCollection = "")
        {
            // Turned off before the combo is refilled, so that binding does not feed the grid's
            // selection back into RowIndex and ColIndex.
            FormAlredyActivated = false;
            this.SourceDataSet = pSourceDataSet;
            lEnableCollection = EnableCollection;

            comboBoxDatasetsTable.Items.Clear();
            // With no tables the method returns early. The combo stays empty, the grid is not
            // rebound and FormAlredyActivated stays false.
            if (SourceDataSet.Tables.Count == 0)
            {  return;  }

            for (int i = 0; i < SourceDataSet.Tables.Count; i++)
            {
                comboBoxDatasetsTable.Items.Add(SourceDataSet.Tables[i].TableName);
            }

            // Setting SelectedIndex raises SelectedIndexChanged, which does the binding. A saved
            // TableIndex of 3 with only 2 tables falls back to 0. The empty catch swallows any
            // exception thrown while the selection is set or the grid is bound.
            try
            {
                if (TableIndex < SourceDataSet.Tables.Count)
                { comboBoxDatasetsTable.SelectedIndex = TableIndex; }
                else
                { comboBoxDatasetsTable.SelectedIndex = 0; }
            }
            catch { }
            FormAlredyActivated = true;
        }

        private void comboBoxDatasetsTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Remembers the chosen table so later ShowDataSet calls reopen it and
            // SetDatasetTabelToGrid binds it.
            TableIndex = comboBoxDatasetsTable.SelectedIndex;
            SetDatasetTabelToGrid();
        }

        void SetDatasetTabelToGrid()
        {
            dataTreeGridView3.ReflectEnablesOnToolsAndMenus = false;
            dataTreeGridView3.EnableQuickSearch = true;

            // The style hides the row header and sets a Name column 200 wide at display index 0
            // and a Value column 300 wide at display index 1. Automatic column sizing is off.
            dataTreeGridView3.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"False\" /><Column Name=\"Name\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"0\" Width=\"200\"></Column><Column Name=\"Value\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"1\" Width=\"300\"></Column></ColumnStyle></Style>";
            // Flags are found by substring, so "EnableInsertChild" also turns on EnableInsert,
            // "EnableDragDropOutOfLimmit" also turns on EnableDragDrop, and so on. The flags are
            // first turned off, so each load enables only what its own collection lists.
            if (SourceDataSet != null)
            {
                dataTreeGridView3.DisableAllActions();
                dataTreeGridView3.EnableLastCellEndEditOnTabKeyPress = false;
                if (lEnableCollection.IndexOf("EnableInsert") != -1) { dataTreeGridView3.EnableInsert = true; }
                if (lEnableCollection.IndexOf("EnableInsertChild") != -1){dataTreeGridView3.EnableInsertChild = true;}
                if (lEnableCollection.IndexOf("EnableUpdate") != -1) {dataTreeGridView3.EnableUpdate = true;}
                if (lEnableCollection.IndexOf("EnableQuickSearch") != -1) {dataTreeGridView3.EnableQuickSearch = true;}
                if (lEnableCollection.IndexOf("EnableDelete") != -1) { dataTreeGridView3.EnableDelete = true; }
                if (lEnableCollection.IndexOf("EnableCopy") != -1) { dataTreeGridView3.EnableCopy = true; }
                if (lEnableCollection.IndexOf("EnablePaste") != -1) { dataTreeGridView3.EnablePaste = true; }
                if (lEnableCollection.IndexOf("EnablePrint") != -1){dataTreeGridView3.EnablePrint = true;}
                if (lEnableCollection.IndexOf("EnableFined") != -1) { dataTreeGridView3.EnableFined = true; }
                if (lEnableCollection.IndexOf("EnableSort") != -1){dataTreeGridView3.EnableSort = true;}
                if (lEnableCollection.IndexOf("EnableFilter") != -1) {dataTreeGridView3.EnableFilter = true;}
                if (lEnableCollection.IndexOf("EnableStyle") != -1){dataTreeGridView3.EnableStyle = true;}
                if (lEnableCollection.IndexOf("EnableExport") != -1){dataTreeGridView3.EnableExport = true;}
                if (lEnableCollection.IndexOf("EnableImport") != -1){dataTreeGridView3.EnableImport = true; }
                if (lEnableCollection.IndexOf("EnableChart") != -1) { dataTreeGridView3.EnableChart = true;}
                if (lEnableCollection.IndexOf("EnableRecordLog") != -1){dataTreeGridView3.EnableRecordLog = true;}
                if (lEnableCollection.IndexOf("EnableRefresh") != -1){dataTreeGridView3.EnableRefresh = true; }
                if (lEnableCollection.IndexOf("EnableFormOptions") != -1) { dataTreeGridView3.EnableFormOptions = true; }
                if (lEnableCollection.IndexOf("EnableDrillDown") != -1) { dataTreeGridView3.EnableDrillDown = true; }
                if (lEnableCollection.IndexOf("EnableDragDrop") != -1){dataTreeGridView3.EnableDragDrop = true;}
                if (lEnableCollection.IndexOf("EnableDragDropOutOfLimmit") != -1){dataTreeGridView3.EnableDragDropOutOfLimmit = true;}
                if (lEnableCollection.IndexOf("EnableTreeMoveUp") != -1){dataTreeGridView3.EnableTreeMoveUp = true; }
                if (lEnableCollection.IndexOf("EnableTreeMoveDown") != -1) { dataTreeGridView3.EnableTreeMoveDown = true; }
                if (lEnableCollection.IndexOf("EnableTreeMoveRight") != -1) { dataTreeGridView3.EnableTreeMoveRight = true; }
                if (lEnableCollection.IndexOf("EnableTreeMoveLeft") != -1){ dataTreeGridView3.EnableTreeMoveLeft = true;}
                if (lEnableCollection.IndexOf("EnableCollapsAll") != -1){dataTreeGridView3.EnableCollapsAll = true;}
                if (lEnableCollection.IndexOf("EnableExpandAll") != -1) { dataTreeGridView3.EnableExpandAll = true;}
                if (lEnableCollection.IndexOf("EnableLastCellEndEditOnTabKeyPress") != -1) { dataTreeGridView3.EnableLastCellEndEditOnTabKeyPress = true;}

                // Binding comes after the flags are set. The saved row and column are applied
                // afterwards, so the user returns to the cell they last selected in this table
                // slot.
                dataTreeGridView3.SetDataSourse(SourceDataSet.Tables[TableIndex]);
                dataTreeGridView3.CurrentRowIndex = RowIndex;
                dataTreeGridView3.CurrentColumnIndex = ColIndex;
            }
            else
            { dataTreeGridView3.SourceDataTable = null; }
        }

        private void dataTreeGridView3_SelectionChanged(object sender, EventArgs e)
        {
            // Ignores the selection events raised while ShowDataSet is still loading.
            if (FormAlredyActivated)
            {
                RowIndex = dataTreeGridView3.CurrentRowIndex;
                ColIndex = dataTreeGridView3.CurrentColumnIndex;
            }
        }

        /// <summary>
        /// When disposing, and only if components is non-null, this empties and removes the held
        /// DataSet's tables, then disposes the DataSet and the grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (SourceDataSet != null)
                {
                    // Clears every table's rows before any table is removed from the collection.
                    for (int i = SourceDataSet.Tables.Count - 1; i >= 0; i--)
                    {  SourceDataSet.Tables[i].Clear();  }

                    // Runs backwards by index, so removing a table does not shift the tables still
                    // to be visited. Each table is removed by its name.
                    for (int i = SourceDataSet.Tables.Count - 1; i >= 0; i--)
                    {
                        string TabalName = SourceDataSet.Tables[i].TableName;
                        SourceDataSet.Tables.Remove(TabalName);
                    }
                    SourceDataSet.Dispose();
                    SourceDataSet = null;
                }

                dataTreeGridView3.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The combo is anchored left and right so it widens with the control, and
        /// the grid is anchored on all four sides so it fills the area below. The grid starts at
        /// row and column -1. Both event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxDatasetsTable = new System.Windows.Forms.ComboBox();
            this.dataTreeGridView3 = new VELVETRO.DataTreeGridView();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label2.Location = new System.Drawing.Point(3, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 16);
            this.label2.TabIndex = 15;
            this.label2.Text = "Table";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxDatasetsTable
            // 
            this.comboBoxDatasetsTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDatasetsTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.comboBoxDatasetsTable.FormattingEnabled = true;
            this.comboBoxDatasetsTable.Location = new System.Drawing.Point(70, 3);
            this.comboBoxDatasetsTable.Name = "comboBoxDatasetsTable";
            this.comboBoxDatasetsTable.Size = new System.Drawing.Size(172, 24);
            this.comboBoxDatasetsTable.TabIndex = 13;
            this.comboBoxDatasetsTable.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatasetsTable_SelectedIndexChanged);
            // 
            // dataTreeGridView3
            // 
            this.dataTreeGridView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView3.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView3.CurrentColumnIndex = -1;
            this.dataTreeGridView3.CurrentRowIndex = -1;
            this.dataTreeGridView3.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.dataTreeGridView3.Location = new System.Drawing.Point(2, 29);
            this.dataTreeGridView3.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView3.Name = "dataTreeGridView3";
            this.dataTreeGridView3.OUCSetChartXML = null;
            this.dataTreeGridView3.Size = new System.Drawing.Size(242, 72);
            this.dataTreeGridView3.TabIndex = 14;
            this.dataTreeGridView3.SelectionChanged += new System.EventHandler(this.dataTreeGridView3_SelectionChanged);
            // 
            // OUCShowDataSet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxDatasetsTable);
            this.Controls.Add(this.dataTreeGridView3);
            this.Name = "OUCShowDataSet";
            this.Size = new System.Drawing.Size(245, 103);
            this.ResumeLayout(false);

        }
    }
}
