/*
 * Connects a tree-capable grid to a DataTable and keeps it in step with refreshes, selection,
 * cell-value requests and the keyboard. SetDataSourse stores the table, connection, style, filter
 * and toolbars, then runs the setup calls. A refresh clears any open editors and saves the scroll
 * and current-cell position. It then lets a BeforeRefreshGrid handler cancel or supply a new
 * table, rebinds, re-sorts and restores the position. Tree mode is used when a tree column exists
 * and the parent-ID and auto-increment field indexes are set; it binds through the grid's
 * DataTable property, and plain mode binds through DataSource. The KeyDown handler sets
 * DonotStartEditing and DonotCalcStatistick on each keystroke, and the later KeyPress and
 * SelectionChanged handlers read them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Reflection;
using System.Drawing.Drawing2D;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        /// <summary>
        /// All fields are assigned before the setup calls run, so ReflectEnables, LoadSavedStyle,
        /// ColumsAnalizer, createTableForFined and AdditionalButtons see the new table, connection,
        /// style and toolbars. The filter XML is turned into a WHERE string right away and kept in
        /// _SQL_WHERESring next to the XML. The style name goes through CorrectStryleName together
        /// with the view or table name, so the stored _StyleName can differ from the StyleName
        /// argument.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable, SqlCeConnection pConnectionForGridDateAndPublicStyleSaveing
                    , string ViewOrTableName, string StyleName, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFilterXML
                    , string pSortResult
                    , ToolStrip ptoolStripTools = null, ToolStrip ptoolStripMiscellaneous = null
                    , ToolStripMenuItem ptoolStripMenu = null, string pTaskMenuGUID = "")
        {
            SaveProperties = true;
            SourceDataTable = pDataTable;
            SetSourceDataTableEvent();
            _CeConnection = pConnectionForGridDateAndPublicStyleSaveing;
            SQLCE_Connection = true;
            _TableName = ViewOrTableName;
            _StyleName = CorrectStryleName(ViewOrTableName, StyleName);
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            _FilterXML = pFilterXML;
            _SQL_WHERESring =  MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);
            SortResult = pSortResult;
            TaskMenuGUID = pTaskMenuGUID;
            toolStripTools = ptoolStripTools;
            toolStripMiscellaneous = ptoolStripMiscellaneous;
            toolStripMenu = ptoolStripMenu;

            ReflectEnables (false);
            LoadSavedStyle();
            ColumsAnalizer(false);
            createTableForFined();

            AdditionalButtons();
        }

        /// <summary>
        /// Turns the tree library's cancel args into this control's BeforeExpandCollapseArgs.
        /// Cancel is copied back afterwards so that a subscriber setting Cancel stops the expand or
        /// collapse. With no subscriber, the library event is left as it is.
        /// </summary>
        public void lBeforeExpandCollapse(object sender, TreeGridViewLib.TreeGridViewCancelEventArgs e)
        {
            if (this.beforeExpandCollapse != null)
            {
                BeforeExpandCollapseArgs eceaa = new BeforeExpandCollapseArgs (e.Cancel, e.Action, e.NodeID);
                OnBeforeExpandCollapse(eceaa);
                e.Cancel = eceaa.Cancel;
            }
        }

        /// <summary>
        /// Works like the before-handler, but also always moves the vertical scrollbar cursor
        /// afterwards, because expanding or collapsing changes the number of visible rows.
        /// </summary>
        public void lAfterExpandCollapse(object sender, TreeGridViewLib.TreeGridViewCancelEventArgs e)
        {
            if (this.afterExpandCollapse != null)
            {
                AfterExpandCollapseArgs eceaa = new AfterExpandCollapseArgs(e.Cancel, e.Action, e.NodeID);
                OnAfterExpandCollapse(eceaa);
                e.Cancel = eceaa.Cancel;
            }
            this.SetCursorPositionOnVerticalScrillBar(1);
        }
       
        /// <summary>
        /// A RowIndex of -1 means the quick search found nothing, so only the context-search flag
        /// is updated. On a hit, the current cell moves to the found cell and the selection handler
        /// is called directly, so that statistics and subscribers update even if setting
        /// CurrentCell raises no event.
        /// </summary>
        public void QuickSearchSucceed(object sender, QuickSearchSucceededArgs e)
        {
            if (e.RowIndex != -1)
            {
                treeGridView1.CurrentCell = treeGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
                treeGridView1_SelectionChanged_1(this, null);
                FinedWhat = e.FinedWhat;
            }
            ContextSearch = e.QuickSuearchIsContext;
        }

        /// <summary>
        /// A caller table is used only when it has at least one row; a null or empty one falls
        /// through to the database lookup. With no ActiveDatabase, _FieldTable is left unchanged.
        /// </summary>
        private void GetFieldDescriptions(DataTable CallerFieldDescriptions)
        {
            if (CallerFieldDescriptions != null)
                if (CallerFieldDescriptions.Rows.Count > 0)
                {
                    _FieldTable = CallerFieldDescriptions;
                    return;
                }
            if (ActiveDatabase == null)
                return;
            _FieldTable = new DataTable();
            // Loads field descriptions for the view whose name equals _TableName. A null name
            // becomes an empty string, and single quotes are doubled so that a name containing an
            // apostrophe stays inside the N'...' literal.
            MyGalmeBex.FillDataTableFromDatabase ("SELECT * FROM [OA_ViewFields] WHERE OA_ViewsID in (SELECT OA_ViewsID FROM OA_Views WHERE ViewName =N'" + (_TableName ?? "").Replace("'", "''") + "')"
                , _FieldTable
                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            // When the view has no stored fields, a default description table is built: one row
            // per source column. Each row has the column name three times, three empty strings,
            // five false flags and 0. For example, columns Id and Name give two rows.
            if (_FieldTable.Rows.Count == 0)
            {
                _FieldTable = new DataTable();
                MyVELVETRO_Tools.CreateFieldDescriptionTable(ref _FieldTable);

                if (SourceDataTable != null)
                    foreach (DataColumn dc in SourceDataTable.Columns)
                    {
                        _FieldTable.Rows.Add(new object[] { dc.ColumnName, dc.ColumnName, dc.ColumnName, "", "", "", false, false, false, false, false, 0 });
                    }
            }
        }

        /// <summary>
        /// Three guards stop the work: the suppression flag set during refresh, a form that is not
        /// yet activated, and an unbound statistics grid.
        /// </summary>
        private void treeGridView1_SelectionChanged_1(object sender, EventArgs e)
        {
            if (this.DonotRiseSelectionChange)
                return;
            if (!this.FormAlreadyActivated)
                return;
            if (dataGridViewStat.DataSource == null)
                return;
            // FormAlreadyActivated is cleared while subscribers run. If a handler changes the
            // selection, the nested call then returns at the guard above instead of recursing.
            if (this.selectionChanged != null)
            {
                this.FormAlreadyActivated = false;
                this.selectionChanged(this, e);
                this.FormAlreadyActivated = true;
            }
            // Statistics are computed only when the statistics grid is shown and the last
            // keystroke was not Ctrl+A. This skips summing a possibly huge select-all.
            if (dataGridViewStat.Visible == true)
                if (this.DonotCalcStatistick == false)
                {
                    try
                    {
                        FillSelectedRowIndexes();
                        // FillSelectedRowIndexes can leave earlier indexes behind. When no full
                        // row is selected, SelectedRows is emptied, so the statistics cover cells
                        // only.
                        if (treeGridView1.Rows.GetRowCount(DataGridViewElementStates.Selected) == 0)
                            this.SelectedRows = new int[0];
                        MyVELVETRO_Tools.SetStatisticFromSelectedCells (
                              this, this.ExistsTreeColumn
                            , this.SourceDataTable
                            , this.Statistics
                            , this.StatisticFuncionts
                            , this.StatisticsSavedForRestore
                            , ref this.RestoreStatistic
                            , ref this.SelectedRowsCount
                            , ref this.MyDORVOTRO_Interface
                            , ref this.SelectedCells
                            , ref this.SelectedRows
                            );
                        dataGridViewStat.CurrentCell = dataGridViewStat[treeGridView1.CurrentCell.ColumnIndex, 0]; // for foucing horizontal scrolling;
                        // The selection arrays are only working storage for the statistics call.
                        // They are reset so that the next selection change starts empty.
                        this.SelectedCells = new int[0, 0];
                        this.SelectedRows = new int[0];
                    }

                    catch
                    {
                    }
                                       
                }

            // Runs on every path past the guards, including when statistics fail or are skipped.
            this.SetCursorPositionOnVerticalScrillBar(1);
            this.SelectionChangedDone = true;
        }

        /// <summary>
        /// Order matters: open editors are closed before the current position is read, and the
        /// editor is then opened for that position.
        /// </summary>
        public void StartEditing()
        {
            CloseAllVELVETRO();
            getCurrentPosition();
            CallVELVETRO();
        }

        /// <summary>
        /// Open editors are closed even when refresh is disabled.
        /// </summary>
        public void RefreshGrid()
        {
            CloseAllVELVETRO();
            if (EnableRefresh == false)
                return;
            pBeforeRefreshGrid();
        }

        /// <summary>
        /// Returns 0 when there is no current cell, so the caller cannot tell "no cell" from "first
        /// row".
        /// </summary>
        public  int GetGridViewRowIndex()
        {
            if ((treeGridView1.CurrentCell != null))
                return  treeGridView1.CurrentCell.RowIndex  ;
            else
                return 0;
        }

        public int GetGridViewColIndex()
        {
            if (( treeGridView1.CurrentCell != null))
                return  treeGridView1.CurrentCell.ColumnIndex;
            else
                return 0;
        }

        /// <summary>
        /// Clear removes the rows but keeps the columns. The grid is then unbound through the
        /// property that matches the binding mode, tree or plain.
        /// </summary>
        public void ClearGridView()
        {
            if (SourceDataTable != null)
                try
                {
                    SourceDataTable.Clear();
                }
                catch 
                {
                }
            if (this.ExistsTreeColumn && this.treeGridViewItemParentID != -1 && this.AutoIncrementField != -1)
            {
                treeGridView1.DataTable = null;
            }
            else
            {
                treeGridView1.DataSource = null;
            }
            return;
        }

        /// <summary>
        /// A row index past the end is clamped to the last row. For example, RowCount 10 and
        /// RowIndex 15 select row 9. An empty grid or a bad column index throws inside the try and
        /// leaves the cursor unchanged.
        /// </summary>
        public void SetCursor(int ColumnIndex,int RowIndex)
        {
            if (treeGridView1.RowCount >= 0 && ColumnIndex >=0 && RowIndex>=0)
                try
                {
                    treeGridView1.CurrentCell = RowIndex < treeGridView1.RowCount ? treeGridView1[ColumnIndex, RowIndex] : treeGridView1[ColumnIndex, treeGridView1.RowCount - 1];
                    // The cached indexes are taken from the cell the grid actually selected, so
                    // they match after clamping.
                    this.CurrentRowIndex = treeGridView1.CurrentCell.RowIndex;
                    this.CurrentColumnIndex = treeGridView1.CurrentCell.ColumnIndex;
                    treeGridView1_SelectionChanged_1(this, null);
                }
                catch
                {
                }
        }
        /// <summary>
        /// Positions start at -1 and keep that value when the grid has no displayed or current
        /// cell.
        /// </summary>
        private void pBeforeRefreshGrid()
        {

            int preFirstDisplayeColumnIndex = -1, preFirstDisplayRowIndex = -1, preCurrentColIndex = -1, preCurrentRowIndex = -1;
            StorePosition(ref preFirstDisplayeColumnIndex, ref preFirstDisplayRowIndex, ref preCurrentColIndex, ref preCurrentRowIndex);

            // Without a BeforeRefreshGrid subscriber, this block is skipped and the existing
            // SourceDataTable is only re-sorted and rebound below.
            if (this.BeforeRefreshGrid != null)
            {

                int RedundantColumnsFirstIndex = -1;
                // The handler gets RedundantColumnsFirstIndex set to -1 and the current sort. It
                // may cancel, put a new table in pDatatable, or set the index of the first column
                // to drop.
                BeforeRefreshGridArgs bdea = new BeforeRefreshGridArgs(
                     false, null, WizardID, WizardTableID, RedundantColumnsFirstIndex
                   , SortResult);
                OnBeforeRefreshGrid (bdea);
                if (bdea.Cancel)
                    return;
                // Selection events are silenced before the columns are removed and the grid is
                // unbound, because both change the selection.
                DonotRiseSelectionChange = true;
                try
                {
                    if (bdea.RedundantColumnsFirstIndex != -1)
                        // story DataTable can be have alot of unnecessary columns, so remove unnecessary column before clear table
                        RemoveRedundantColumnsInGrid(bdea.RedundantColumnsFirstIndex);
                }
                catch
                {
                }
                if (this.ExistsTreeColumn && this.treeGridViewItemParentID != -1 && this.AutoIncrementField != -1)
                {
                    try
                    {
                        SourceDataTable.Clear ();
                    }
                    catch
                    {
                    }
                    treeGridView1.DataTable = null;
                }
                else
                {
                    treeGridView1.DataSource = null;
                }
                // A null or column-less table returns here, after the grid has been unbound. The
                // grid stays empty, and the position restore and AfterRefreshGrid are skipped.
                if (bdea.pDatatable == null)
                    return;
                if (bdea.pDatatable.Columns.Count == 0)
                    return;
                if (this.ExistsTreeColumn && this.treeGridViewItemParentID != -1 && this.AutoIncrementField != -1)
                {
                    this.SourceDataTable = bdea.pDatatable;
                }
                else
                {
                    this.SourceDataTable = bdea.pDatatable;

                }
                // The change-event wiring is set up again for the new table object.
                SetSourceDataTableEvent();
                // Columns removed from the grids earlier are put back to match the new table.
                if (bdea.RedundantColumnsFirstIndex != -1)
                {
                    InsertColumnsInGrid();
                }
            }
            this.DonotRiseSelectionChange = true;
            sortDataGrid(false);
            SetDatatableToGrid(true);

            // A collapsed-tree setting wins over the expand level. _CollapsLevel 0 leaves the tree
            // as the rebinding built it.
            if (this._ShowCollapsedTree == true)
                treeGridView1.CollapseAll();
            else
            {
                if (ExistsTreeColumn && _CollapsLevel > 0)
                {
                    treeGridView1.ExpandToLevel(_CollapsLevel);
                }
            }

            // The saved first-displayed and current cell are restored before selection events are
            // turned back on.
            ReStorePosition(ref preFirstDisplayeColumnIndex, ref preFirstDisplayRowIndex, ref preCurrentColIndex, ref preCurrentRowIndex);
            DonotRiseSelectionChange = false;

            if (this.AfterRefreshGrid != null)
            {
                AfterRefreshGridArgs bdeaf = new AfterRefreshGridArgs();
                OnAfterRefreshGrid (bdeaf);
            }

            // RemoveRedundantColumnsInGrid sets the scrollbars to None while it works, so they are
            // set back to Both here.
            if (treeGridView1.ScrollBars != ScrollBars.Both)
                treeGridView1.ScrollBars = ScrollBars.Both;
        }

        private void RemoveRedundantColumnsInGrid(int RedundantColumnIndex)
        {

            // Auto-generation is turned off and virtual mode turned on for both grids before any
            // column is removed, so that removing columns does not bring back generated columns.
            this.treeGridView1.AutoGenerateColumns = false;
            this.treeGridView1.VirtualMode = true;

            this.dataGridViewStat.AutoGenerateColumns = false;
            this.dataGridViewStat.VirtualMode = true;

            this.treeGridView1.ScrollBars = ScrollBars.None;
            try
            {
                int fromGridViewRedundantColumnsCount = this.treeGridView1.Columns.GetColumnCount(DataGridViewElementStates.Displayed);
                System.Collections.Generic.List<string> redundantColumnNames = new System.Collections.Generic.List<string>();
                // cose deleting some column cancel the remainder columns so iterate some times for delete 
                for (int i = RedundantColumnIndex; i < SourceDataTable.Columns.Count; i++)
                {
                    redundantColumnNames.Add(SourceDataTable.Columns[i].ColumnName);
                }
                for (int i = 0; i < redundantColumnNames.Count; i++)
                {
                    // Any exception, such as a name that one grid does not have, ends the loop and
                    // leaves the remaining columns in place.
                    this.treeGridView1.Columns[redundantColumnNames[i]].Visible = false;
                    this.treeGridView1.Columns.Remove(redundantColumnNames[i]);
                    this.dataGridViewStat.Columns[redundantColumnNames[i]].Visible = false;
                    this.dataGridViewStat.Columns.Remove(redundantColumnNames[i]);
                }
                redundantColumnNames.Clear();
            }
            catch
            {
            }

            this.treeGridView1.ScrollBars = ScrollBars.Both;
        }
        /// <summary>
        /// Changes SourceDataTable in place by removing every column that NewDT lacks. The loop
        /// runs backwards so that each removal does not shift columns not yet checked. The result
        /// is false if any column was removed or NewDT has a column that the source lacks. Example:
        /// source {A,B,C} and new {B,C,D} leave the source as {B,C} and return false.
        /// </summary>
        private bool CheckMergeTable(DataTable NewDT)
        {
            bool tableColumnsAreSame = true;
            for (int i = SourceDataTable.Columns.Count - 1; i >= 0; i--)
            {
                if (!MyGalmeBex.CheckColumnExistanceInDataTable(NewDT, SourceDataTable.Columns[i].ColumnName))
                {
                    SourceDataTable.Columns.Remove(SourceDataTable.Columns[i].ColumnName);
                    tableColumnsAreSame = false;
                }
            }
            for (int i = NewDT.Columns.Count - 1; i >= 0; i--)
            {
                if (!MyGalmeBex.CheckColumnExistanceInDataTable(SourceDataTable, NewDT.Columns[i].ColumnName))
                {
                    tableColumnsAreSame = false;
                }
            }
            return tableColumnsAreSame;
        }

        /// <summary>
        /// Different counts decide at once. With equal counts, every source column name must appear
        /// in the new table. For example, {A,B} and {A,C} differ because B is missing.
        /// </summary>
        private bool ColumnsIsDifferente(DataTable SourceDataTable, DataTable NewDatatable)
        {
            if (SourceDataTable.Columns.Count != NewDatatable.Columns.Count)
                return true;

            foreach (DataColumn dc in SourceDataTable.Columns)
            {
                if (!MyGalmeBex.CheckColumnExistanceInDataTable(NewDatatable,dc.ColumnName))
                    return true;
            }
            return false;

        }
        private void ReorganizeTableColumn(DataTable SourceDataTable, DataTable NewDatatable)
        {
            // The column list is copied first, because removing from the Columns collection while
            // enumerating it would throw.
            foreach (DataColumn dc in SourceDataTable.Columns.Cast<DataColumn>().ToList())
            {
                if (!MyGalmeBex.CheckColumnExistanceInDataTable(NewDatatable,dc.ColumnName))
                    SourceDataTable.Columns.Remove(dc);
            }
            // Merge with its default schema action adds columns that are only in NewDatatable.
            // Rows are matched on the primary key when there is one; otherwise they are appended.
            SourceDataTable.Merge(NewDatatable);

        }

        /// <summary>
        /// Reads the first displayed cell and the current cell into the refs. A ref is left
        /// unchanged when its cell is null.
        /// </summary>
        private void StorePosition(ref int firstVisibleColIndex, ref int firstVisibleRowIndex, ref int curCellColIndex, ref int curCellRowIndex)
        {
            if (treeGridView1.FirstDisplayedCell != null)
            {
                firstVisibleColIndex = treeGridView1.FirstDisplayedCell.ColumnIndex;
                firstVisibleRowIndex = treeGridView1.FirstDisplayedCell.RowIndex;
            }
            if (treeGridView1.CurrentCell != null)
            {
                curCellColIndex = treeGridView1.CurrentCell.ColumnIndex;
                curCellRowIndex = treeGridView1.CurrentCell.RowIndex;
            }
        }

        private void treeGridView1_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            // Tab, Enter and Escape (27) never start editing or quick search.
            if (e.KeyChar == '\t' || e.KeyChar == '\r' || e.KeyChar == 27)
                return;
            // DonotStartEditing is set by KeyDown for this same keystroke, so Ctrl combinations,
            // Insert, Delete and F10 do not start an editor.
            if (DonotStartEditing == false)
            {
                // When quick search is on, each printable key goes to the search box and never
                // opens an editor.
                if (EnableQuickSearch)
                {
                    ouQuickSearch1.KeyPressAnalizer (e.KeyChar, treeGridView1, treeGridView1, ref SourceDataTable, CurrentColumnIndex, MyDORVOTRO_Interface, _StyleName, dataGridViewStat, ExistsTreeColumn);
                    return;
                }
                // The typed character is kept in eKeyChar only while StartEditing runs, and is
                // cleared afterwards.
                eKeyChar = e.KeyChar.ToString();
                StartEditing();
                eKeyChar = "";
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // On the last visible column of the last row, Tab sends Enter instead. This ends the
            // edit, because there is no further cell for Tab to move to.
            if (keyData == Keys.Tab && EnableLastCellEndEditOnTabKeyPress == true)
            {
                DataGridViewColumnCollection dgvc = this.treeGridView1.Columns;
                DataGridViewColumn lastColumn =
                            ((DataGridViewColumnCollection)dgvc).GetLastColumn(
                                DataGridViewElementStates.Visible,
                                DataGridViewElementStates.None);
                if (this.treeGridView1.CurrentCell != null && lastColumn != null && this.treeGridView1.CurrentCell.RowIndex == this.treeGridView1.Rows.Count - 1 && this.treeGridView1.CurrentCell.ColumnIndex == lastColumn.Index)
                {
                    SendKeys.Send("{ENTER}");
                }
            }
            // Returning false without calling the base method stops Delete from being handled as a
            // command key, so it reaches the grid's KeyDown handler and DeleteMarkedRecords.
            if (keyData == Keys.Delete)
                return false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void treeGridView1_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Both flags are reset on every key press and set again below only for the keys that
            // need them. KeyPress and SelectionChanged read them after this handler.
            DonotStartEditing = false;
            DonotCalcStatistick = false;

            if (e.Alt == true)
            {
                if (e.KeyCode == Keys.Right && treeGridView1.CurrentRow.Index > -1)
                {
                    e.Handled = true;
                    this.treeGridView1.ExpandRow(treeGridView1.CurrentRow.Index);
                }
                if (e.KeyCode == Keys.Left && treeGridView1.CurrentRow.Index > -1)
                {
                    e.Handled = true;
                    treeGridView1.CollapseRow(treeGridView1.CurrentRow.Index);
                }
                // Alt+M raises the record-mark event with true and Alt+U raises it with false.
                // Nothing happens without a subscriber.
                if (e.KeyCode == Keys.M && this.recordMarkKeyDown != null)
                {
                    RecordMarkKeyDownArgs rmkda = new RecordMarkKeyDownArgs(true);
                    OnRecordMarkKeyDown(rmkda);
                }
                if (e.KeyCode == Keys.U && this.recordMarkKeyDown != null)
                {
                    RecordMarkKeyDownArgs rmkda = new RecordMarkKeyDownArgs(false);
                    OnRecordMarkKeyDown(rmkda);
                }
            }
            // Ctrl+F2 calls RealInsertNewRecord(false, true) and plain F2 starts editing. Both
            // return here, so quick search never sees F2.
            if (e.KeyCode == Keys.F2)
            {
                if (e.Control) // Control + F2 
                {
                    this.RealInsertNewRecord (false, true);
                }
                else
                    this.StartEditing();
                return;
            }
            if (e.KeyCode == Keys.F5)
                RefreshGrid();
            // Insert passes whether Ctrl is held to RealInsertNewRecord and returns before quick
            // search.
            if (e.KeyCode == Keys.Insert)
            {
                DonotStartEditing = true;
                RealInsertNewRecord (e.Control, false);
                return;
            }
            // Ctrl+Delete is left out here and is not otherwise handled in this method.
            if (e.KeyCode == Keys.Delete && e.Control == false)
            {
                DonotStartEditing = true;
                DeleteMarkedRecords ();
            }
            // Any Ctrl combination blocks editing on the following KeyPress. Ctrl+A also skips the
            // statistics pass.
            if (e.Control == true)
            {
                DonotStartEditing = true;
                if (e.KeyCode == Keys.A)
                    DonotCalcStatistick = true;
                if (e.KeyCode == Keys.C)
                    DonotStartEditing = true;
                if (e.KeyCode == Keys.F)
                {
                    ShowFormFind ();
                }
                if (e.KeyCode == Keys.T)
                    ShowFormFilter();
                // KeyValue 48 is the top-row 0 key, so Ctrl+0 sets the current cell to NULL after
                // a confirmation.
                if (e.KeyValue == 48)
                {
                    SetNULL();
                }
                if (e.KeyCode == Keys.P)
                    ShowPrintPreview();
                // Ctrl+D opens the drill-down menu on a grid with drill-downs, and moves the row
                // down on any other.
                if (e.KeyCode == Keys.D && EnableDrillDown)
                {
                    this.ShowDrillDownMenue();
                }
                // Ctrl+Alt+C copies the grid's clipboard content through the clipboard data
                // object.
                if (e.Alt == true && e.KeyCode == Keys.C)
                {
                    Clipboard.SetDataObject(treeGridView1.GetClipboardContent());
                }
                if (e.KeyCode == Keys.U)
                    MoveRowUp();
                if (e.KeyCode == Keys.D && !EnableDrillDown)
                    MoveRowDown();
                if (e.KeyCode == Keys.L)
                    MoveRowLeft();
                if (e.KeyCode == Keys.R)
                    MoveRowRight();
                if (e.KeyCode == Keys.E)
                    ExpandAll();
                if (e.KeyCode == Keys.Q)
                    CollapsAll();

            }
            // F3 runs here only while the quick-search box is hidden. Shift alone passes false and
            // any other modifier state passes true. For example, Ctrl+Shift+F3 passes true.
            if (e.KeyCode == Keys.F3 && this.ouQuickSearch1.Visible == false)
            {
                if (Control.ModifierKeys == Keys.Shift)
                    SearchNext(false);
                else
                    SearchNext(true);
                return;
            }

            if (e.KeyCode == Keys.F10)
            {
                DonotStartEditing = true;
                ShowFormStyle();
            }
            // Enter with no modifiers is marked so that no KeyPress is raised for it.
            if (e.KeyData == Keys.Return)
            {
                e.SuppressKeyPress = true;
            }

            // Quick search gets every key except Return, including keys already handled above, and
            // is told whether Ctrl was held.
            if (this.EnableQuickSearch && e.KeyCode!=Keys.Return)
            {
                ouQuickSearch1.KeyDownAnalizer(e.KeyCode, treeGridView1, treeGridView1, ref SourceDataTable, CurrentColumnIndex, e.Control, ExistsTreeColumn);
                return;
            }
        }

        /// <summary>
        /// A BeforeUpdate subscriber can stop the change before the user is asked.
        /// </summary>
        private void SetNULL()
        {
            getCurrentPosition ();
            if (this.BeforeUpdate != null)
            {
                BeforeUpdateArgs bda = new BeforeUpdateArgs(false, CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), GetGridViewRowIndex (), false, WizardID, WizardTableID, "");
                OnBeforeUpdate (bda);

                if (bda.Cancel)
                    return;
            }
            // Both strings go through TranslateString with the executing assembly and the VELVETRO
            // name, so the prompt follows the interface language.
            if (MessageBox.Show(
                MyVELVETRO_Tools.TranslateString("<T>Set NULL value to field!</T>\n\n<T>Are you sure?</T>", System.Reflection.Assembly.GetExecutingAssembly(), "VELVETRO", MyDORVOTRO_Interface)
                , MyVELVETRO_Tools.TranslateString("Attention!", System.Reflection.Assembly.GetExecutingAssembly(), "VELVETRO", MyDORVOTRO_Interface)
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // The position is read again after the modal dialog, just before the cell is
                // written, so the write goes to the current cell.
                getCurrentPosition ();
                SetNULLValueToDatatableCell();
                UpdateDB();
                UfterUpdateEvent("");
            }

        }

        /// <summary>
        /// Writes DBNull into the current row and column between BeginEdit and EndEdit. If the
        /// BeforeStartUpdate subscriber cancels, the method returns false and nothing is written.
        /// </summary>
        private bool SetNULLValueToDatatableCell()
        {

            bool Error = false;
            SourceDataTable.Rows[CurrTreeRow].BeginEdit();

            if (this.BeforeStartUpdate != null)
            {
                bool Cancel=false;
                string OldValue=null;
                // The subscriber gets the cell's current value as a string, with OldValue passed
                // as null and Cancel as false.
                BeforeStartUpdateArgs bsuuda = new BeforeStartUpdateArgs(false
                    , CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(), OldValue, Cancel,"", WizardID, WizardTableID);
                OnBeforeStartUpdate(bsuuda);
                if (bsuuda.Cancel)
                    return false;
            }

            try
            {
                // This assignment throws when the column does not allow nulls or is read-only. In
                // that case the edit is cancelled, so the row goes back to its earlier values.
                SourceDataTable.Rows[CurrTreeRow][CurrColumn] = DBNull.Value;
            }
            catch (Exception er)
            {
                SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                Error = true;
                // With a database object, the failure is logged with code 51068 and the assembly
                // file and type names. Without one, the message is shown in a box.
                if (ActiveDatabase != null)
                    ActiveDatabase.ErrorAdd(51068, "", er.Message, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB");
                else
                    MessageBox.Show(er.Message);
            }
            if (Error)
            {
                SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                return true;
            }
            else
                SourceDataTable.Rows[CurrTreeRow].EndEdit();

            return true;
        }

        /// <summary>
        /// Any scroll first closes open editors, because they would no longer line up with their
        /// cells.
        /// </summary>
        private void treeGridView1_Scroll_1(object sender, ScrollEventArgs e)
        {
            this.CloseAllVELVETRO();
            try
            {
                // The statistics grid is shifted left by the horizontal scroll offset so its
                // columns stay under the main grid's columns. For example, Left 0 and offset 120
                // put it at -120.
                dataGridViewStat.Left = treeGridView1.Left - treeGridView1.HorizontalScrollingOffset;
            }
            catch
            {
            }
        }

        private void treeGridView1_MouseDown_1(object sender, MouseEventArgs e)
        {
            // Any click closes open report dropdowns first.
            CloseReportDropdownMenus();
            if (e.Button == MouseButtons.Right)
            {
                // Menu items are enabled and translated just before the context menu is shown at
                // the click point, which is stored in MousePosition_X and MousePosition_Y.
                ReflectEnables (true); 
                TranslatePopupMenu();
                contextMenuStrip1.Show (this, new Point(e.X, e.Y));
                MousePosition_X = e.X;
                MousePosition_Y = e.Y +200;
                return;
            }
            if (!this.EnableDragDrop)
                return;

            // HitTest gives -1 for clicks outside any data row, such as headers or empty space.
            this.rowIndexFromMouseDown = treeGridView1.HitTest(e.X, e.Y).RowIndex;
            if (this.rowIndexFromMouseDown != -1)
            {
                // Remember the point where the mouse down occurred. 

                // The DragSize indicates the size that the mouse can move 

                // before a drag event should be started.                 

                Size dragSize = SystemInformation.DragSize;

                // Create a rectangle using the DragSize, with the mouse position being

                // at the center of the rectangle.

                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2))
                                                    , dragSize);
                // A BeforeDragDrop subscriber gets the data-table index of the row and the grid
                // row index. If it cancels, the drag box is cleared to Rectangle.Empty, just as
                // for a click outside a row.
                int TableIndex = GetTableIndex(rowIndexFromMouseDown);
                if (this.BeforeDragDrop != null)
                {
                    BeforeDragDropArgs bddda = new BeforeDragDropArgs(false, TableIndex, rowIndexFromMouseDown);
                    OnBeforeDragDrop(bddda);
                    if (bddda.Cancel)
                    {
                        dragBoxFromMouseDown = Rectangle.Empty;
                        return;
                    }

                }
            }
            else
                // Reset the rectangle if the mouse is not over a row.
                dragBoxFromMouseDown = Rectangle.Empty;

        }

        /// <summary>
        /// An external CellValueNeeded handler is asked first. Any non-null value it sets is used
        /// as is, and the built-in lookup below is skipped.
        /// </summary>
        private void treeGridView1_CellValueNeeded_1(object sender, DataGridViewCellValueEventArgs e)
        {
            if (this.CellValueNeeded != null)
            {
                DataGridViewCellValueEventHandler handler = this.CellValueNeeded;
                if (handler != null)
                {
                    handler(this, e);
                    if (e.Value != null)
                        // Obvious if user event can setvalue without error so event cancel.
                        return;
                }
            }

            if (SourceDataTable == null)
                return;

            // Grid columns beyond the table's column count get no value from here.
            if (e.ColumnIndex >= SourceDataTable.Columns.Count)
                return;

            // The edit type comes from the field description table, so it controls how each raw
            // value is shown.
            ColumnEditType = MyVELVETRO_Tools.GetColumnType(SourceDataTable , _FieldTable, SourceDataTable.Columns[e.ColumnIndex].ColumnName, false);
            switch (ColumnEditType)
            {
                // A check box shows DBNull as unchecked, because the cell needs a boolean.
                case ColumnEditTypeENUM.CheckBox:
                    try
                    {
                        if (DBNull.Value.Equals(SourceDataTable.Rows[e.RowIndex][e.ColumnIndex]))
                            e.Value = false;
                        else
                            e.Value = SourceDataTable.Rows[e.RowIndex][e.ColumnIndex];
                    }
                    catch
                    {
                    }
                    break;

                // A document picker shows the image only when the stored value reads "1". DBNull
                // and every other value show no image.
                case ColumnEditTypeENUM.DocumentPicker:
                    e.Value = null;
                    if (!DBNull.Value.Equals(SourceDataTable.Rows[e.RowIndex][e.ColumnIndex]))
                    {
                        try
                        {
                            if (SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString() == "1")
                                e.Value = Properties.Resources.PaperBack;
                        }
                        catch
                        {
                        }

                    }
                    break;

                // Other columns show the raw value. An out-of-range row throws and leaves the
                // value unset.
                default:
                    try
                    {
                        e.Value = SourceDataTable.Rows[e.RowIndex][e.ColumnIndex];
                    }
                    catch
                    {
                    }
                    break;

            }
        }

        /// <summary>
        /// Width changes before the form is activated are ignored. After that, the statistics grid
        /// layout and column visibility are set again to match.
        /// </summary>
        private void treeGridView1_RowHeadersWidthChanged_1(object sender, EventArgs e)
        {
            if (this.FormAlreadyActivated)
            {
                SetStatisticStyle();
                HideNotVisibleAndShowColumns();
            }
        }

        private void treeGridView1_ColumnWidthChanged_1(object sender, DataGridViewColumnEventArgs e)
        {
            if (this.FormAlreadyActivated)
            {
                SetStatisticStyle();
                HideNotVisibleAndShowColumns();
            }
        }

        /// <summary>
        /// Rows with odd indexes (1, 3, 5 …), which are every second row on screen, get
        /// EvenRowBackColor as an ARGB value. A setting of 0 turns striping off. The color is
        /// applied when a cell value is requested, so rows are colored as they are drawn.
        /// </summary>
        private void treeGridView1_CellValueNeededEx(object sender, TreeGridViewLib.TreeGridViewCellValueEventArgs e)
        {

            if (this.EvenRowBackColor != 0)
            {
                try
                {
                    if (e.RowIndex % 2 != 0)
                    {
                        treeGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb (this.EvenRowBackColor );
                    }
                }
                catch
                {
                }
            }
            // With an external handler, check box columns are answered here with DBNull shown as
            // false and never reach the handler. Other columns go to the handler first, and a
            // non-null result ends the method.
            if (this.CellValueNeeded !=null)
            {
                DataGridViewCellValueEventHandler handler = this.CellValueNeeded;
                if (handler != null)
                {
                    ColumnEditType = MyVELVETRO_Tools.GetColumnType(SourceDataTable, _FieldTable, SourceDataTable.Columns[e.ColumnIndex].ColumnName, false);
                    switch (ColumnEditType)
                    {
                        case ColumnEditTypeENUM.CheckBox:
                            try
                            {
                                if (DBNull.Value.Equals(SourceDataTable.Rows[e.RowIndex][e.ColumnIndex]))
                                    e.Value = false;
                                else
                                    e.Value = SourceDataTable.Rows[e.RowIndex][e.ColumnIndex];
                            }
                            catch
                            {
                            }
                            return;

                        default:
                            handler(this, e);
                            if (e.Value != null)
                                // Obvious if user event can setvalue without error so event cancel.
                                return;
                            break;

                    }
                }
            }

            // This is the built-in lookup, used when there is no handler or the handler left the
            // value null. Any exception leaves the value unset.
            try
            {
                ColumnEditType = MyVELVETRO_Tools.GetColumnType(SourceDataTable, _FieldTable, SourceDataTable.Columns[e.ColumnIndex].ColumnName, false);
                switch (ColumnEditType)
                {
                    case ColumnEditTypeENUM.CheckBox:
                        try
                        {
                            if (DBNull.Value.Equals(SourceDataTable.Rows[e.RowIndex][e.ColumnIndex]))
                                e.Value = false;
                            else
                                e.Value = SourceDataTable.Rows[e.RowIndex][e.ColumnIndex];
                        }
                        catch
                        {
                        }
                        break;

                    // Here any non-null value shows the document image. Only DBNull shows none.
                    case ColumnEditTypeENUM.DocumentPicker:
                        e.Value = null;
                        if (!DBNull.Value.Equals(SourceDataTable.Rows[e.RowIndex][e.ColumnIndex]))
                        {
                            try
                            {
                                e.Value = Properties.Resources.PaperBack;
                            }
                            catch
                            {
                            }

                        }
                        break;

                    default:
                        e.Value = SourceDataTable.Rows[e.RowIndex][e.ColumnIndex];
                        break;

                }
            }
            catch
            {
            }

        }
    }
}
