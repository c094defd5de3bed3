/*
 * Adds and deletes rows of SourceDataTable behind the tree grid treeGridView1, and reads or moves
 * the grid's current cell. Inserting takes one of four paths: a tree table or a flat grid, each
 * either written to the database first through MyGalmeBex (SQL_Update or SQLCE_Update) or only
 * added in memory. Deleting builds SelectedRows with FillSelectedRowIndexes, asks the user to
 * confirm, then deletes row by row and pushes each change through the data adapters.
 * getCurrentPosition caches the current cell in CurrColumn, CurrRow, CurrTreeRow and the
 * GridCurrent fields, which the insert, delete and event code then read. In tree mode, grid
 * display rows are mapped to table rows with GetTableIndex. Handlers of the Before events can
 * cancel an insert or a delete.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.OleDb;
using OA_BusinessObject;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using TreeGridViewLib;
using System.Data.SqlServerCe;

namespace VELVETRO
{
	public partial class DataTreeGridView
	{
		#region Private Methods
		/// <summary>
		/// pAddChild makes the new row a child of the current row; otherwise it becomes a sibling
		/// that shares the current row's parent. pDuplicate is only passed on to the BeforeInsert
		/// and AfterInsert arguments. Every path, including cancellation and refusal, returns true,
		/// so the result does not tell whether a row was added.
		/// </summary>
		private bool RealInsertNewRecord(bool pAddChild, bool pDuplicate)
		{
			#region IF WIZARD - BeforeInsert
			CloseAllVELVETRO();
			// While the grid is in editing mode, no row is added.
			if (IsStartEditingMode()) return true;
			// A child insert is governed by EnableInsertChild and a sibling insert by
			// EnableInsert.
			if (pAddChild)
			{
				if (!EnableInsertChild) return true;
			}
			else
			{
				if (!this.EnableInsert) return true;
			}
			// Fills CurrTreeRow and CurrColumn so that BeforeInsert receives the current position.
			getCurrentPosition();
			this.Focus();
			bool AddChild = pAddChild;
            bool Duplicate = pDuplicate;
            // A handler can stop the insert by setting e.Cancel. Without a handler, CurrColumn
            // comes from the first displayed cell instead of the current cell.
            if (this.BeforeInsert != null)
			{
				BeforeInsertArgs e = new BeforeInsertArgs(false, AddChild, CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), WizardID, WizardTableID, Duplicate);
				OnBeforeInsert(e);
				if (e.Cancel)
					return true;
			}
			else
			{
				if (treeGridView1.FirstDisplayedCell != null)
					CurrColumn = treeGridView1.FirstDisplayedCell.ColumnIndex;
			}
			#endregion IF WIZARD - BeforeInsert
			#region Only TreeView Table
			if (ExistsTreeColumn)
			{
				if (SQL_Update || SQLCE_Update)
				{
					// Reads the position again, so the parent is taken from whichever cell is
					// current after the BeforeInsert handlers have run.
					getCurrentPosition();
					int parent = 0;
					// When the table is empty, parent stays 0 and the new row is top level. For
					// example, if the current row has ItemID 7 and ItemParentID 3, a child gets
					// parent 7 and a sibling gets parent 3. int.Parse needs the ID column of that
					// row to hold an integer.
					if(SourceDataTable.Rows.Count > 0)
					{
					    if (AddChild)
						    parent = int.Parse(SourceDataTable.Rows[this.CurrTreeRow][this.treeGridView1.ItemID].ToString());
					    else
						    parent = int.Parse(SourceDataTable.Rows[this.CurrTreeRow][this.treeGridView1.ItemParentID].ToString());
					 }
				    // The database insert returns the new key. The row is mirrored into
				    // SourceDataTable only when that key is above zero.
				    int newID = 0;
				    if (SQL_Update)
				    {
					    newID = MyGalmeBex.InsertChildIntoDB(_TableName, SourceDataTable.Columns[treeGridView1.ItemID].ColumnName, parent, _Connection, 0, null, "", "");
				    }
				    else if (SQLCE_Update)
				    {
					    newID = MyGalmeBex.InsertChildIntoDB(_TableName, SourceDataTable.Columns[treeGridView1.ItemID].ColumnName, parent, _CeConnection, 0, null, "", "");
				    }
                    if (newID > 0)
					{
						// Only the ID and the parent are set locally. Afterwards
						// SynchronizeDataTableOneRecord is given the table, the key column and
						// newID, together with both connections and the command timeout, which is
						// 0 when there is no ActiveDatabase.
						System.Data.DataRow rr = SourceDataTable.NewRow();
						try
						{
							rr[treeGridView1.ItemID] = newID;
							rr[treeGridView1.ItemParentID] = parent;
							SourceDataTable.Rows.Add(rr);
						}
						catch (System.Data.SqlClient.SqlException exc)
						{
							MessageBox.Show("Error in adding row!" + exc.Message);
						}
						catch (System.Data.SqlServerCe.SqlCeException exc)
						{
							MessageBox.Show("Error in adding row!" + exc.Message);
						}
						MyGalmeBex.SynchronizeDataTableOneRecord(SourceDataTable, _TableName, SourceDataTable.Columns[treeGridView1.ItemID].ColumnName, newID, this._CeConnection, this._Connection, null, null, ActiveDatabase == null ? 0 : ActiveDatabase.CommandTimeout);
						
						// The current cell is saved before AcceptChanges and restored afterwards.
						// AcceptChanges marks the added row Unchanged, so a later adapter Update
						// will not insert it a second time.
						if (this.treeGridView1.CurrentCell != null)
						{
							int tmpCol = this.treeGridView1.CurrentCell.ColumnIndex;
							int tmpRow = this.treeGridView1.CurrentCell.RowIndex;
							SourceDataTable.AcceptChanges();
							this.treeGridView1.CurrentCell = this.treeGridView1[tmpCol, tmpRow];
                        }
						else
						{
							SourceDataTable.AcceptChanges();
						}
						if (!ExistsTreeColumn)
						{
							this.treeGridView1.CurrentCell = this.treeGridView1[treeGridView1.CurrentCell.ColumnIndex, SourceDataTable.Rows.Count -1];
						}
                        UfterUpdateEvent();
					}
				}
				else
				{
					// The in-memory tree path needs both AutoIncrementField and
					// treeGridViewItemParentID; if either is -1, nothing is added. It scans every
					// row for the largest ID and the largest SequenceNumber. For example, IDs 1, 4
					// and 9 with SequenceNumbers 2 and 5 give a new ID of 10 and a SequenceNumber
					// of 6.
					if ((AutoIncrementField != -1) && (treeGridViewItemParentID != -1))
					{
						int MaxID = 0;
						int MaxSequenceNumber = 0;
						foreach (System.Data.DataRow r in SourceDataTable.Rows)
						{
							int v = MyGalmeBex.GetIntValue(r[AutoIncrementField].ToString());
							if (v > MaxID) MaxID = v;
							int x = MyGalmeBex.GetIntValue(r["SequenceNumber"].ToString());
							if (x > MaxSequenceNumber) MaxSequenceNumber = x;
						}
						MaxID = MaxID + 1;
						System.Data.DataRow rr = SourceDataTable.NewRow();
						rr[AutoIncrementField] = MaxID;
						int parent = 0;
						int currLevel = 0;
						// With no current row, parent stays 0 and Level is left unset. A child
						// gets the current row's Level plus one (level 2 gives 3), and a sibling
						// keeps the same Level.
						if (CurrTreeRow != -1)
						{
							if (LevelFieldExists)
								currLevel = MyGalmeBex.GetIntValue(SourceDataTable.Rows[CurrTreeRow]["Level"].ToString());
							if (AddChild)
							{
								parent = int.Parse(SourceDataTable.Rows[this.CurrTreeRow][this.treeGridView1.ItemID].ToString());
								if (LevelFieldExists)
								{
									rr["Level"] = currLevel + 1;
									currLevel = currLevel + 1;
								}
							}
							else
							{
								parent = int.Parse(SourceDataTable.Rows[this.CurrTreeRow][this.treeGridViewItemParentID].ToString());
								if (LevelFieldExists)
								rr["Level"] = currLevel;
							}
						}
						rr[treeGridViewItemParentID] = parent;
						rr["SequenceNumber"] = MaxSequenceNumber + 1;
						MaxSequenceNumber = MaxSequenceNumber + 1;
						SourceDataTable.Rows.Add(rr);
						// AcceptChanges is called only when a current cell exists; otherwise the
						// new row stays in the Added state.
						if (this.treeGridView1.CurrentCell != null)
						{
							SourceDataTable.AcceptChanges();
						}
					}
				}
			}
			#endregion Only TreeView Table
            #region #### Grid
            else if (SQL_Update || SQLCE_Update)
            {
                // Checks that AutoIncrementField names a real column. An out-of-range index such
                // as -1 throws and is handled by the catch, which shows the same message and
                // stops.
                try
                {
                    if (SourceDataTable.Columns[AutoIncrementField].ColumnName == "")
                    {
                        MessageBox.Show("Error in getting AutoIncrement Field!");
                        return true;
                    }
                }
                catch {
                    MessageBox.Show("Error in getting AutoIncrement Field!");
                    return true;
                }

                // InsertRecordIntoDB returns the new key. As in the tree path, a row is mirrored
                // locally only when that key is positive.
                int newID = 0;
                if (SQL_Update)
				{
                	newID = MyGalmeBex.InsertRecordIntoDB(_TableName, SourceDataTable.Columns[AutoIncrementField].ColumnName, _Connection, 0, null, "", "");
                }
				else if (SQLCE_Update)
				{
                	newID = MyGalmeBex.InsertRecordIntoDB(_TableName, SourceDataTable.Columns[AutoIncrementField].ColumnName, _CeConnection, 0, null, "", "");
                }
                if (newID > 0)
                {
                    System.Data.DataRow rr = SourceDataTable.NewRow();
                    try
                    {
                        rr[AutoIncrementField] = newID;
                        SourceDataTable.Rows.Add(rr);
                    }
                    catch (System.Data.SqlClient.SqlException exc)
                    {
                        MessageBox.Show("Error in adding row!" + exc.Message);
                    }
                    catch (System.Data.SqlServerCe.SqlCeException exc)
                    {
                        MessageBox.Show("Error in adding row!" + exc.Message);
                    }

                    // The synchronisation timeout is 0 without an ActiveDatabase; otherwise it is
                    // that database's CommandTimeout.
                    if (ActiveDatabase == null)
					{
                        MyGalmeBex.SynchronizeDataTableOneRecord(SourceDataTable, _TableName, SourceDataTable.Columns[AutoIncrementField].ColumnName, newID, this._CeConnection, this._Connection, null, null, 0);
                    }
                    else
					{
						MyGalmeBex.SynchronizeDataTableOneRecord(SourceDataTable, _TableName, SourceDataTable.Columns[AutoIncrementField].ColumnName, newID, this._CeConnection, this._Connection, null, null, ActiveDatabase.CommandTimeout);
					}
					
                    // The current cell is restored around AcceptChanges, so the added row is
                    // recorded as Unchanged without the selection jumping.
                    if (this.treeGridView1.CurrentCell != null)
                    {
                        int tmpCol = this.treeGridView1.CurrentCell.ColumnIndex;
                        int tmpRow = this.treeGridView1.CurrentCell.RowIndex;
                        tmpCol = this.treeGridView1.CurrentCell.ColumnIndex;
                        tmpRow = this.treeGridView1.CurrentCell.RowIndex;
                        SourceDataTable.AcceptChanges();
                        this.treeGridView1.CurrentCell = this.treeGridView1[tmpCol, tmpRow];
                    }
                    else
					{
                        SourceDataTable.AcceptChanges();
                    }
                    // Moves to the last table row, where Rows.Add appended the new record, keeping
                    // the column CurrColumn. This assumes flat-grid rows line up with table rows.
                    if (!ExistsTreeColumn && CurrColumn != -1)
                    {
                        this.treeGridView1.CurrentCell = this.treeGridView1[CurrColumn, SourceDataTable.Rows.Count - 1];
                    }
                    // Raises AfterUpdate for the new record and recalculates statistics if they
                    // are shown.
                    UfterUpdateEvent();
                }
            }
            else
            {
                // In memory only: a blank row is added. If the grid has no source, the method
                // returns before AfterInsert is raised.
                System.Data.DataRow rr = SourceDataTable.NewRow();
                int tmpCurrRow = -1;
                if (this.treeGridView1.CurrentCell != null)
                {
                    int tmpCurrCol = this.treeGridView1.CurrentCell.ColumnIndex;
                    tmpCurrRow = this.treeGridView1.CurrentCell.RowIndex;
                }
                // Any exception from the checks or from Rows.Add is swallowed, so a failed add
                // produces no message.
                try
                {
                    if (ExistsTreeColumn && treeGridViewItemParentID != -1 && AutoIncrementField != -1)
                    {
                        if (this.treeGridView1.DataTable == null) return true;
                    }
                    else
                    {
                        if (this.treeGridView1.DataSource == null) return true;
                    }
                    SourceDataTable.Rows.Add(rr);
                }
                catch { }
                if (this.treeGridView1.CurrentCell != null)
                {
	                int tmpCol = this.treeGridView1.CurrentCell.ColumnIndex;
	                int tmpRow = this.treeGridView1.CurrentCell.RowIndex;
	                SourceDataTable.AcceptChanges();
	                this.treeGridView1.CurrentCell = this.treeGridView1[tmpCol, tmpRow];
                }
                // Puts the current cell on the last table row in the visible column with the
                // lowest DisplayIndex. For example, with DisplayIndex values 2, 0, 1, 3 on columns
                // 0 to 3, all visible, the search starts at column 3, moves to column 0 and then
                // to column 1, and picks column 1.
                if (!ExistsTreeColumn)
                {
                    try
                    {
                        tmpCurrRow = SourceDataTable.Rows.Count;
                        tmpCurrRow--;
                        CurrColumn = this.treeGridView1.Columns.Count - 1;
                        int maxDisplayIndex = CurrColumn;
                        for (int i = 0; i < this.treeGridView1.Columns.Count; i++)
                        {
                            if (this.treeGridView1.Columns[i].Visible && this.treeGridView1.Columns[i].DisplayIndex < maxDisplayIndex)
                            {
                                maxDisplayIndex = this.treeGridView1.Columns[i].DisplayIndex;
                                CurrColumn = i;
                            }
                        }
                        this.treeGridView1.CurrentCell = this.treeGridView1[CurrColumn, tmpCurrRow];
                    }
                    catch { }
                }
            }
            #endregion #### Grid
            // The new row is expected to be the last table row. That index is passed to
            // AfterInsert, and the grid is rebound with SetDatatableToGrid(false) only when an
            // AfterInsert handler is attached.
            CurrTreeRow = SourceDataTable.Rows.Count - 1;
            if (this.AfterInsert != null)
			{
                string ucColumnName = GetColumnNameForEventParameter();
				AfterInsertArgs e = new AfterInsertArgs(AddChild, CurrTreeRow, CurrColumn, ucColumnName, WizardID, WizardTableID, Duplicate);
				OnAfterInsert(e);
                SetDatatableToGrid(false);
			}
			return true;
		}
        /// <summary>
        /// Returns false when there is no ActiveDatabase and true when it reports any errors.
        /// DeleteMarkedRecords uses this to roll a deletion back.
        /// </summary>
        private bool IsExistsActivedatabaseError()
        {
            bool result = false;
            if (this.ActiveDatabase == null) return result;
            if (this.ActiveDatabase.ErrorsCount() != 0) result = true;
            return result;
        }
        /// <summary>
        /// Looks up the grid column index CurrColumn in SourceDataTable.Columns, so it relies on
        /// grid and table columns sharing indexes. It returns "" when CurrColumn is -1 or out of
        /// range.
        /// </summary>
        private string GetColumnNameForEventParameter()
        {
            if (this.CurrColumn != -1)
            {
                try
                {
                    return SourceDataTable.Columns[this.CurrColumn].ColumnName;
                }
                catch { }
            }
            return "";
        }
        /// <summary>
        /// The context-menu delete clears with CloseAllVELVETRO before running the normal confirmed
        /// delete.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CloseAllVELVETRO();
            DeleteMarkedRecords();
        }
        /// <summary>
        /// When snapshots are enabled and one has been saved, that saved array is returned as it
        /// is; otherwise the selection is rebuilt and the SelectedRows field itself is returned.
        /// </summary>
        public int[] GetSelectedRowIndexes()
        {
            if (this.EnableSavedSelectedCellUftedUpdate && this.SavedSelectedRowsUfterUpdate != null)
                return this.SavedSelectedRowsUfterUpdate;
            FillSelectedRowIndexes();            
            return SelectedRows;
        }
        /// <summary>
        /// Dropping both snapshots makes the next GetSelectedRowIndexes rebuild the selection from
        /// the grid.
        /// </summary>
        public void ClearSelectedCellsIndexes()
        {
            this.SavedSelectedCellsUfterUpdate = null;
            this.SavedSelectedRowsUfterUpdate = null;
        }
        /// <summary>
        /// Copies SelectedCells and SelectedRows into separate arrays. FillSelectedRowIndexes later
        /// assigns new arrays to those fields and leaves the saved copies alone. Returns false
        /// without saving when snapshots are disabled.
        /// </summary>
        private bool SaveSelctedCells()
        {
            if (!this.EnableSavedSelectedCellUftedUpdate) return false;
            FillSelectedRowIndexes();
            this.SavedSelectedCellsUfterUpdate = (int[,])this.SelectedCells.Clone();
            for (int i = 0; i < this.SelectedCells.GetLength(0); i++)
            {
                for (int j = 0; j < this.SelectedCells.GetLength(1); j++)
                {
                    this.SavedSelectedCellsUfterUpdate[i, j] = this.SelectedCells[i, j];
                }
            }
            this.SavedSelectedRowsUfterUpdate = (int[])this.SelectedRows.Clone();
            for (int i = 0; i < this.SelectedRows.GetLength(0); i++)
            {
                this.SavedSelectedRowsUfterUpdate[i] = this.SelectedRows[i];
            }
            return true;
        }
        
        /// <summary>
        /// SelectedCells is filled as n rows of (column index, table row index), and SelectedRows
        /// as sorted table row indexes. In tree mode, grid display rows are converted with
        /// GetTableIndex.
        /// </summary>
        public void FillSelectedRowIndexes()
        {
            int[] cellRowIndexes;
            try
            {
                // Sized from the collection it is filled from: Mono's GetCellCount(Selected) leaves out the
                // cells of a row selected by its header, which SelectedCells holds.
                int CellSelectionCount = this.treeGridView1.SelectedCells.Count;
                this.SelectedCells = new int[CellSelectionCount, 2];
                int NextIndex = -1;
                if (ExistsTreeColumn)
                {
                    foreach (DataGridViewCell dgvSelectedCell in this.treeGridView1.SelectedCells)
                    {
                        this.SelectedCells[++NextIndex, 0] = dgvSelectedCell.ColumnIndex;
                        this.SelectedCells[NextIndex, 1] = this.treeGridView1.GetTableIndex(dgvSelectedCell.RowIndex);
                    }
                    
                }
                else
                {
                    foreach (DataGridViewCell dgvSelectedCell in this.treeGridView1.SelectedCells)
                    {
                        this.SelectedCells[++NextIndex, 0] = dgvSelectedCell.ColumnIndex;
                        this.SelectedCells[NextIndex, 1] = dgvSelectedCell.RowIndex;
                    }
                }
                // If only individual cells are selected, the rows are derived from those cells. If
                // any whole rows are selected, only those rows count, and rows that have just some
                // cells selected are ignored.
                int RowSelectionCount = this.treeGridView1.Rows.GetRowCount(DataGridViewElementStates.Selected);
                if (CellSelectionCount > 0 && RowSelectionCount == 0)
                {
                    cellRowIndexes = new int[CellSelectionCount];
                    NextIndex = -1;
                    if (ExistsTreeColumn)
                    {
                        foreach (DataGridViewCell dgvSelectedCell in this.treeGridView1.SelectedCells)
                        {
                            cellRowIndexes[++NextIndex] = this.treeGridView1.GetTableIndex(dgvSelectedCell.RowIndex);
                        }
                    }
                    else
                    {
                        foreach (DataGridViewCell dgvSelectedCell in this.treeGridView1.SelectedCells)
                        {
                            cellRowIndexes[++NextIndex] = dgvSelectedCell.RowIndex;
                        }
                    }
                    // Sorting groups repeated rows, so each first occurrence is counted once. For
                    // example, cells in rows 5, 2, 5, 2 and 8 sort to 2, 2, 5, 5, 8 and give
                    // SelectedRows {2, 5, 8}.
                    Array.Sort(cellRowIndexes);
                    int previousRow = -1;
                    int distinctRowCount = 0;
                    for (int i = 0; i < cellRowIndexes.Length; i++)
                    {
                        if (cellRowIndexes[i] != previousRow)
                        {
                            previousRow = cellRowIndexes[i];
                            distinctRowCount++;
                        }
                    }
                    this.SelectedRows = new int[distinctRowCount];
                    previousRow = -1;
                    NextIndex = -1;
                    for (int i = 0; i < cellRowIndexes.Length; i++)
                    {
                        if (cellRowIndexes[i] != previousRow)
                        {
                            previousRow = cellRowIndexes[i];
                            this.SelectedRows[++NextIndex] = previousRow;
                        }
                    }
                    cellRowIndexes = new int[0];
                }

                else if (RowSelectionCount > 0)
                {
                    // Each fully selected row appears once and is sorted ascending, which the
                    // backward delete loop relies on.
                    this.SelectedRows = new int[RowSelectionCount];
                    NextIndex = -1;
                    if (ExistsTreeColumn)
                    {
                        foreach (var dataGridViewRow in this.treeGridView1.SelectedRows)
                        {
                            this.SelectedRows[++NextIndex] = this.treeGridView1.GetTableIndex(((DataGridViewRow)dataGridViewRow).Index);
                        }
                    }
                    else
                    {
                        foreach (var dataGridViewRow in this.treeGridView1.SelectedRows)
                        {
                            this.SelectedRows[++NextIndex] = ((DataGridViewRow)dataGridViewRow).Index;
                        }
                    }
                    Array.Sort(this.SelectedRows);
                }

                else if (RowSelectionCount == 0)
                {
                    // Reached when nothing at all is selected, leaving an empty row list.
                    this.SelectedRows = new int[0];
                }
            } catch (Exception exc) {
                // After any failure both arrays are emptied, so callers see no selection rather
                // than partial data.
                MessageBox.Show(exc.Message, "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.SelectedCells = new int[0, 0];
                this.SelectedRows = new int[0];
                cellRowIndexes = new int[0];
            }
        }
        /// <summary>
        /// Always returns true. The current cell must exist, because its RowIndex is read before
        /// the enable checks.
        /// </summary>
        public bool CopyMarkedRecords()
        {
            if (IsStartEditingMode()) return true;
            CloseAllVELVETRO();
            if (SourceDataTable.Rows.Count == 0) return true;
            int location = this.treeGridView1.CurrentCell.RowIndex;
            if (!EnableCopy) return true;
            if (SourceDataTable.Rows.Count == 0) return true;
            if (IsStartEditingMode()) return true;
            FillSelectedRowIndexes();
            if (SelectedRows.Length > 0)
            {
                string MessageText = "";
                string DLL_Name = "VELVETRO";
                // When a BeforeCopy handler is attached, copying is left to it (it receives
                // SelectedRows); otherwise the grid's own clipboard content is placed on the
                // clipboard.
                if (this.BeforeCopy != null)
                {
                    BeforeCopyArgs e = new BeforeCopyArgs(SelectedRows, WizardID, WizardTableID, MessageText, DLL_Name);
                    OnBeforeCopy(e);
                }
                else
                {
                    System.Windows.Forms.Clipboard.SetDataObject(this.treeGridView1.GetClipboardContent());
                }
            }
            return true;
        }
        /// <summary>
        /// Nothing is pasted here. The method only raises BeforePaste for a handler to act on, and
        /// it always returns true.
        /// </summary>
        public bool PasteMarkedRecords()
        {
            if (IsStartEditingMode()) return true;
            CloseAllVELVETRO();
            string MessageText = "";
            string DLL_Name = "VELVETRO";
            if (this.BeforePaste != null)
            {
                BeforePasteArgs e = new BeforePasteArgs(WizardID, WizardTableID, MessageText, DLL_Name);
                OnBeforePaste(e);
            }
            return true;
        }

        /// <summary>
        /// Needs a table with rows, a current cell, EnableDelete set and no active editing;
        /// otherwise it returns true at once. loc remembers the grid row so the cursor can be put
        /// back near it afterwards.
        /// </summary>
        public bool DeleteMarkedRecords()
        {
            if (this.SourceDataTable == null) return true;
            if (this.SourceDataTable.Rows.Count == 0) return true;
            if (this.treeGridView1.CurrentCell == null) return true;
            int loc = this.treeGridView1.CurrentCell.RowIndex;
            if (!EnableDelete) return true;
            if (SourceDataTable.Rows.Count == 0) return true;
            if (IsStartEditingMode()) return true;
            FillSelectedRowIndexes();
            if (SelectedRows.Length > 0)
            {
                #region ### WIZARD - BeforeDelete
                string WizardMessageText = "";
                string DLL_Name = "VELVETRO";
                // A handler can cancel the delete, or supply a message that is translated and
                // shown above the confirmation question.
                if (this.BeforeDelete != null)
                {
                    BeforeDeleteArgs e = new BeforeDeleteArgs(false, SelectedRows, WizardID, WizardTableID, WizardMessageText, DLL_Name);
                    OnBeforeDelete(e);
                    if (e.Cancel) return true;
                    if (e.MessageText != "")
                    {
                        DLL_Name = e.DLL_Name;
                        WizardMessageText = MyVELVETRO_Tools.TranslateString(e.MessageText, MyDORVOTRO_Interface, DLL_Name) + "\r\n\r\n";
                    }
                }
                #endregion ### WIZARD - BeforeDelete
                // The setting chooses the default button: "True" makes Yes the default, and any
                // other value makes No the default. Without MyDORVOTRO_Interface, Yes is the
                // default.
                string DeleteDefaultButton = "True";
                if (this.MyDORVOTRO_Interface != null)
                {
                    DeleteDefaultButton = MyVELVETRO_Tools.GetSetting("CurrentSettings", "Message - Delete selected row. Default is OK Button", "True", this.MyDORVOTRO_Interface, true);
                }
                DialogResult result = MessageBox.Show((this.Parent.Text == "" ? "" : "[" + this.Parent.Text + "]\n\n") + WizardMessageText + MyVELVETRO_Tools.TranslateString("Are you sure?", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface), MyVELVETRO_Tools.TranslateString("Delete selected row(s).", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, DeleteDefaultButton == "True" ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    // Selection-change notifications are suppressed while rows are removed. The
                    // flag is cleared before selectionChanged is raised once at the end.
                    DonotRiseSelectionChange = true;
                    try
                    {
                        bool IsFirstRow = true;
                        // Works from the highest index down. Deleting an Added row, or the
                        // AcceptChanges that the adapter Update performs, removes rows from the
                        // collection and shifts every later index. Lower indexes still to be
                        // processed stay valid.
                        for (int i = SelectedRows.Length - 1; i >= 0; i--)
                        {
                            // Skips negative entries and rows that are already marked Deleted.
                            if (SelectedRows[i] >= 0 && SourceDataTable.Rows[SelectedRows[i]].RowState != System.Data.DataRowState.Deleted)
                            {
                                bool Cancel = false;
                                if (this.BeforeStartDelete != null)
                                {
                                    // IsFirstRow is true only for the first row actually
                                    // processed. If a handler cancels, the loop stops but rows
                                    // deleted before that stay deleted.
                                    BeforeStartDeleteArgs e = new BeforeStartDeleteArgs(Cancel, SelectedRows[i], SelectedRows, IsFirstRow);
                                    OnBeforeStartDelete(e);
                                    Cancel = e.Cancel;
                                }
                                if (Cancel) break;
                                IsFirstRow = false;
                                System.Data.DataRow rr = SourceDataTable.Rows[SelectedRows[i]];
                                rr.Delete();
                                #region Only TreeView Table
                                // The ActiveDatabase error count is checked before this row's
                                // Update runs. With no errors, each configured adapter writes the
                                // deletion at once and AfterDelete follows.
                                if (!IsExistsActivedatabaseError())
                                {
                                    if (SQL_Update && this._DataAdapter != null)
                                    {
                                        this._DataAdapter.Update(SourceDataTable);
                                    }
                                    if (SQLCE_Update && this._CeDataAdapter != null)
                                    {
                                        this._CeDataAdapter.Update(SourceDataTable);
                                    }
                                    #region #### WIZARD - AfterDelete
                                    if (this.AfterDelete != null)
                                    {
                                        string DeleteUCColumnName = "";
                                        DeleteUCColumnName = GetColumnNameForEventParameter();
                                        AfterDeleteArgs e = new AfterDeleteArgs(SelectedRows[i], CurrColumn, DeleteUCColumnName, WizardID, WizardTableID);
                                        OnAfterDelete(e);
                                    }
                                    #endregion #### WIZARD - AfterDelete
                                }
                                else
                                {
                                    // If errors are found, this row is restored and the method
                                    // returns false, skipping AcceptChanges, the cursor move and
                                    // RefreshStatistics.
                                    rr.RejectChanges();
                                    DonotRiseSelectionChange = false;
                                    if (this.selectionChanged != null) this.selectionChanged(null, null);
                                    return false;
                                }
                                #endregion Only TreeView Table
                            }
                        }
                        // AcceptChanges removes rows that are still marked Deleted in the
                        // memory-only case. The current cell is saved and restored around it.
                        if (this.treeGridView1.CurrentCell != null)
                        {
                            int col = this.treeGridView1.CurrentCell.ColumnIndex;
                            int row = this.treeGridView1.CurrentCell.RowIndex;
                            SourceDataTable.AcceptChanges();
                            this.treeGridView1.CurrentCell = this.treeGridView1[col, row];
                        }
                        else
                        {
                            SourceDataTable.AcceptChanges();
                        }
                    }
                    catch (Exception e) {
                        // Exceptions from the loop are shown, and repositioning still runs.
                        MessageBox.Show(e.Message);
                    }
                    try
                    {
                        // Keeps the cursor on the same grid row if it still exists, or else moves
                        // it to the last row. For example, with 10 rows, cursor at 9 and rows 8
                        // and 9 deleted, 8 rows remain and the cursor moves to row 7.
                        if (loc < SourceDataTable.Rows.Count)
                        {
                            this.treeGridView1.CurrentCell = this.treeGridView1[this.treeGridView1.CurrentCell.ColumnIndex, loc];
                        }
                        else
                        {
                            if (SourceDataTable.Rows.Count > 0)
                                this.treeGridView1.CurrentCell = this.treeGridView1[this.treeGridView1.CurrentCell.ColumnIndex, SourceDataTable.Rows.Count - 1];
                        }
                    }
                    catch { }
                    if (this.selectionChanged != null) this.selectionChanged(null, null);
                    DonotRiseSelectionChange = false;
                }
            }
            // Statistics are refreshed even when nothing was deleted or the user answered No.
            RefreshStatistics();
            return true;
        }
        
        /// <summary>
        /// Only marks the row Deleted, or removes it if it was newly added. It does not update the
        /// database, accept changes or raise events. A negative index returns true with nothing
        /// done, and an out-of-range index shows the error and returns false.
        /// </summary>
        public bool DeleteRecordInSourceDataTable(int RowIndexInSourceDataTable)
        {
            try
            {
                if (RowIndexInSourceDataTable >= 0 && SourceDataTable.Rows[RowIndexInSourceDataTable].RowState != System.Data.DataRowState.Deleted)
                {
                    System.Data.DataRow rr = SourceDataTable.Rows[RowIndexInSourceDataTable];
                    rr.Delete();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills every slot with -1, the value the delete loop skips as empty.
        /// </summary>
        private void InitRowsForDelete(int[] TMPSelectedRows)
        {
            for (int i = 0; i < TMPSelectedRows.Length; i++)
            {
                TMPSelectedRows[i] = -1;
            }
        }
        /// <summary>
        /// Writes the row number into the given slot only if no slot already holds it. A duplicate
        /// leaves the array unchanged, and a slot index outside the array throws.
        /// </summary>
        private void AddRowIntoDimention(int[] TMPSelectedRows, int DataTableRowNUmber, int DimentionIndexForAdd)
        {
            for (int i = 0; i < TMPSelectedRows.Length; i++)
            {
                if (TMPSelectedRows[i] == DataTableRowNUmber)
                {
                    return;
                }
            }
            TMPSelectedRows[DimentionIndexForAdd] = DataTableRowNUmber;
        }
        #endregion Private Methods
        #region OUCSetChartXML Event
        /// <summary>
        /// Backing field for the OUCSetChartXML handler, exposed through a plain get/set property.
        /// </summary>
        private EventHandler _OUCSetChartXML = null;
        public EventHandler OUCSetChartXML
        {
            get { return _OUCSetChartXML; }
            set { _OUCSetChartXML = value; }
        }
        #endregion 
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartEditing();
        }
        /// <summary>
        /// Converts a grid display row to its SourceDataTable row through the tree grid.
        /// </summary>
        public int GetTableIndex(int GridRowIndex)
        {
            return this.treeGridView1.GetTableIndex(GridRowIndex);
        }
        /// <summary>
        /// Resets all five position fields to -1 first, so without a current cell every one of them
        /// reads as -1. CurrRow and GridCurrentRowIndex hold the grid row, while CurrTreeRow holds
        /// the table row in tree mode.
        /// </summary>
        private void getCurrentPosition()
        {
            CurrColumn = -1;
            CurrRow = -1;
            CurrTreeRow = -1;
            GridCurrentRowIndex = -1;
            GridCurrentColumnIndex = -1;
            if (this.treeGridView1.CurrentCell != null)
            {
                CurrColumn = this.treeGridView1.CurrentCell.ColumnIndex;
                CurrRow = this.treeGridView1.CurrentCell.RowIndex;
                if(this.ExistsTreeColumn)
                {
	                CurrTreeRow = this.treeGridView1.GetTableIndex(this.treeGridView1.CurrentCell.RowIndex);
                }
                else
                {
	                CurrTreeRow = CurrRow;
                }
                GridCurrentRowIndex = this.treeGridView1.CurrentCell.RowIndex;
                GridCurrentColumnIndex = this.treeGridView1.CurrentCell.ColumnIndex;
            }
        }
        /// <summary>
        /// Returns without moving when neither the argument nor AutoIncrementFieldName gives an ID
        /// field. Reading CurrentColumnIndex runs getCurrentPosition and overwrites
        /// GridCurrentRowIndex, so the row has to be set after the column.
        /// </summary>
        public void SetCurrentCellByID(int pIDValue, string pAutoIncrementFieldName = "")
        {
            string IDField = pAutoIncrementFieldName;
            if(IDField == "" && this.AutoIncrementFieldName == "") return;
            if (string.IsNullOrEmpty(IDField)) IDField = this.AutoIncrementFieldName;
            GridCurrentColumnIndex = this.CurrentColumnIndex;
            if (this.ExistsTreeColumn)
            {
                GridCurrentRowIndex = this.treeGridView1.GetTreeIndexByNodeID(pIDValue);
            }            
            else
            {
                // In a flat grid, the table row found for the ID is used directly as the grid row
                // index.
                GridCurrentRowIndex = MyGalmeBex.FindInDataTable(this.SourceDataTable, IDField, pIDValue.ToString(), 0, false);
            }
            RealSetCurrentCell();
            this.ActiveControl = treeGridView1;
        }
        /// <summary>
        /// Both indexes are grid indexes. The grid gets focus even if the cell cannot be set.
        /// </summary>
        public void SetCurrentCell(int pCurrentColumnIndex, int pCurrentRowIndex)
        {
            GridCurrentRowIndex = pCurrentRowIndex;
            GridCurrentColumnIndex = pCurrentColumnIndex;
            RealSetCurrentCell();
            this.ActiveControl = treeGridView1;
        }
        /// <summary>
        /// Column -1 with a valid row selects the first displayed column. A valid but hidden column
        /// falls back to the first displayed column. Out-of-range values change nothing, and errors
        /// from setting the cell are swallowed.
        /// </summary>
        private void RealSetCurrentCell()
        {
            if (this.GridCurrentColumnIndex == -1
                            && this.GridCurrentRowIndex >= 0
                            && this.GridCurrentRowIndex < this.treeGridView1.RowCount)
            {
                try
                {
                    this.GridCurrentColumnIndex = GetFirstDisplayColumnIndex();
                    this.treeGridView1.CurrentCell = this.treeGridView1[this.GridCurrentColumnIndex, this.GridCurrentRowIndex];
                }
                catch { }
            }

            else
            {
                if (this.GridCurrentColumnIndex >= 0
                    && this.GridCurrentColumnIndex < this.treeGridView1.ColumnCount
                    && this.GridCurrentRowIndex >= 0
                    && this.GridCurrentRowIndex < this.treeGridView1.RowCount)
                {
                    try
                    {
                        if (this.treeGridView1.Columns[this.GridCurrentColumnIndex].Visible)
                            this.treeGridView1.CurrentCell = this.treeGridView1[this.GridCurrentColumnIndex, this.GridCurrentRowIndex];
                        else
                            this.treeGridView1.CurrentCell = this.treeGridView1[GetFirstDisplayColumnIndex(), this.GridCurrentRowIndex];
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Returns the visible column with the lowest DisplayIndex, or 0 when no column is visible.
        /// For example, visible columns with DisplayIndex 3, 1 and 2 give index 1.
        /// </summary>
        public int GetFirstDisplayColumnIndex()
        {
            int DisplayIndex = this.treeGridView1.Columns.Count;
            int Idx = 0;
            for (int i = 0; i < this.treeGridView1.Columns.Count; i++)
            {
                if (this.treeGridView1.Columns[i].Visible && this.treeGridView1.Columns[i].DisplayIndex < DisplayIndex)
                {
                    DisplayIndex = this.treeGridView1.Columns[i].DisplayIndex;
                    Idx = i;
                }
            }
            return Idx;
        }
        /// <summary>
        /// The getter refreshes the position and returns the table row (in tree mode), or -1 when
        /// there is no current cell. The setter takes a grid row and keeps the stored
        /// GridCurrentColumnIndex.
        /// </summary>
        public int CurrentRowIndex
        {
            get
            {
                getCurrentPosition();
                return CurrTreeRow;
            }
            set
            {
                this.GridCurrentRowIndex = value;
                this.RealSetCurrentCell();
            }

        }
        /// <summary>
        /// The getter returns the grid column of the current cell, or -1. The setter keeps the
        /// stored GridCurrentRowIndex, so the row value left by the last read or set is reused.
        /// </summary>
        public int CurrentColumnIndex
        {
            get
            {
                getCurrentPosition();
                return GridCurrentColumnIndex;
            }
            set
            {
                this.GridCurrentColumnIndex = value;
                this.RealSetCurrentCell();
            }
        }
        private void addSunToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RealInsertNewRecord(true, false);
        }
        
        /// <summary>
        /// Uses CurrTreeRow and CurrColumn as they were last stored, without refreshing them, when
        /// building AfterUpdate. Statistics are recalculated only while dataGridViewStat is
        /// visible.
        /// </summary>
        public void UfterUpdateEvent(string TagValue = "")
        {
            DonotRiseSelectionChange = true;
            if (this.treeGridView1.CurrentCell != null)
            {
                int col = this.treeGridView1.CurrentCell.ColumnIndex;
                int row = this.treeGridView1.CurrentCell.RowIndex;
            }
            DonotRiseSelectionChange = false;
            if (this.AfterUpdate != null)
            {
                AfterUpdateArgs e = new AfterUpdateArgs(CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), WizardID, WizardTableID, TagValue);
                OnAfterUpdate(e);
            }
			if(this.dataGridViewStat.Visible)
			{
				RecalculateStatistics();
			}
        }
		/// <summary>
		/// Raises AfterEscapeUpdate with the stored position, and does nothing when no handler is
		/// attached.
		/// </summary>
		private void UfterEscapeUpdateEvent()
        {
            if (this.AfterEscapeUpdate != null)
            {
                AfterEscapeUpdateArgs e = new AfterEscapeUpdateArgs(CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), WizardID, WizardTableID);
                OnAfterEscapeUpdate(e);
            }
        }
        /// <summary>
        /// The AfterTreeCollapsAll handler runs after the collapse and before the vertical scroll
        /// bar position is set.
        /// </summary>
        public void CollapsAll()
        {
            CloseAllVELVETRO();
            this.treeGridView1.CollapseAll();
            if (this.AfterTreeCollapsAll != null)
            {
                AfterTreeCollapsAllArgs e = new AfterTreeCollapsAllArgs();
                OnAfterTreeCollapsAll(e);
            }
            SetCursorPositionOnVerticalScrillBar(1);
        }
    }
}
