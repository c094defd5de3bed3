/*
 * Keeps a tree-or-flat data grid's sequence numbers in step with row moves, paints its header
 * cells and row colours, and handles clicks, header sorting, the record log and row drag-and-drop.
 * SourceDataTable is the shared model. ReorderSequenceNumber rebuilds and renumbers it, and
 * SortResult holds the sort keys. Header clicks edit SortResult and header painting reads it back
 * to draw the arrows. Drag-and-drop runs as MouseMove, then DragOver, then DragDrop. MouseMove
 * starts a drag from rowIndexFromMouseDown and DragDrop finds the target row. A tree drop goes
 * through SetTreeProperties; a flat drop swaps sequence numbers and then calls
 * ReorderSequenceNumber. The text-box-button handler turns the caret position into screen
 * coordinates for its subscribers and writes their edited text back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Windows;
using System.Data.SqlClient;
using TreeGridViewLib;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {

        /// <summary>
        /// Re-sorts SourceDataTable by sequence number, or by Level and then sequence number when a
        /// tree is used, and rebinds it to the grid. It then walks the grid rows in display order,
        /// giving each row its display index as its sequence number. In tree mode it also
        /// recomputes Level. Finally it puts the current cell back on the row whose auto-increment
        /// value equals IDValue and raises AfterMoveRow.
        /// </summary>
        public void ReorderSequenceNumber(int IDValue)
        {
            // The value of CurrColumn is captured before the table is rebuilt and is passed back
            // to SetCurrentCell at the end.
            int CurrRow = CurrColumn;
            // Tree mode needs a tree column, a parent ID and an auto-increment field. In that mode
            // the tree grid is detached through its DataTable property; otherwise it is detached
            // through DataSource.
            if ((ExistsTreeColumn) && (treeGridViewItemParentID != -1) && (AutoIncrementField != -1))
            {
                SourceDataTable.DefaultView.Sort = "Level," + "[" + SequenceNumberFieldName + "]";
                // ToTable builds a new table whose rows are physically in the view's sort order.
                // The old table is cleared and replaced, so row positions in SourceDataTable now
                // follow the sort.
                SourceDataTableCopy = SourceDataTable.DefaultView.ToTable();
                SourceDataTable.Clear();
                this.treeGridView1.DataTable = null;
            }
            else
            {
                SourceDataTable.DefaultView.Sort = "[" + SequenceNumberFieldName + "]";
                SourceDataTableCopy = SourceDataTable.DefaultView.ToTable();
                SourceDataTable.Clear();
                this.treeGridView1.DataSource = null;
            }

            SourceDataTable = SourceDataTableCopy;
            // This runs after the swap, so it acts on the new table object rather than the cleared
            // one.
            SetSourceDataTableEvent();
            SetDatatableToGrid(false);

            //Recalculate level and order no
            int CalcLevel = 0;
            // This holds the ParentID of the previously visited row. A row with the same parent
            // reuses CalcLevel and skips the parent lookup.
            int ParentAsPreviousRow = 0;

            // Example: a parent with ID 7 and Level 1 gives Level 2 to its first child, found by
            // lookup. The next child with ParentID 7 reuses 2 without a lookup. A row whose
            // ParentID is 0 gets Level 0.
            for (int i = 0; i < treeGridView1.Rows.Count; i++)
            {
                int apInd1 = i;
                if (ExistsTreeColumn)
                {
                    // GetTableIndex maps the display row to its table row. A row that maps to -1
                    // gets no new sequence number or level.
                    apInd1 = treeGridView1.GetTableIndex(i);
                    if (apInd1 != -1)
                    {
                        SourceDataTable.Rows[apInd1][SequenceNumberFieldName] = i;

                        int ParentIndex = MyGalmeBex.GetIntValue(SourceDataTable.Rows[apInd1]["ParentID"].ToString());
                        if (ParentIndex != 0)
                        {
                            if (ParentIndex != ParentAsPreviousRow)
                            {
                                // The parent is looked up by its auto-increment value. If the
                                // parent's row was visited earlier in this loop, its freshly
                                // written Level is the one read. A parent that is not found gives
                                // Level 0.
                                int apInd = MyGalmeBex.FindInDataTable(SourceDataTable, AutoIncrementFieldName, ParentIndex.ToString(), 0, false);
                                if (apInd != -1)
                                {
                                    CalcLevel = MyGalmeBex.GetIntValue(SourceDataTable.Rows[apInd]["Level"].ToString()) + 1;
                                }
                                else CalcLevel = 0;
                            }
                        }
                        else CalcLevel = 0;

                        ParentAsPreviousRow = ParentIndex;
                        if (ExistsTreeColumn) SourceDataTable.Rows[apInd1]["Level"] = CalcLevel;
                    }
                }
                else
                {
                    // In flat mode the grid row index is used directly as the table row index.
                    SourceDataTable.Rows[apInd1][SequenceNumberFieldName] = i;
                }
                // UpdateDB is called once per grid row, so a grid of n rows makes n calls.
                UpdateDB();

            }

            // This finds the display index of the moved row by its ID. If it is not found (-1),
            // the current cell is left as the rebind left it.
            int CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(treeGridView1, AutoIncrementFieldName, IDValue.ToString(), -1, false, false);
            if (CurrentRowIndex != -1)
            {
                SetCurrentCell(CurrRow, CurrentRowIndex);
            }

            if (AfterMoveRow != null)
            {
                // Subscribers receive the rebuilt SourceDataTable, not the one that existed when
                // the method started.
                AfterMoveRowArgs e = new AfterMoveRowArgs(SourceDataTable);
                OnAfterMoveRow(e);
            }
        }

        private void contractTreeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CollapsAll();
        }

        private void expandTreeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExpandAll();
        }


        /// <summary>
        /// Returns true when any one of the eight in-place editor controls is visible; a visible
        /// editor is taken to mean a cell edit is in progress.
        /// </summary>
        public bool IsStartEditingMode()
        {
            if (oucImagePicker1.Visible)
            {
                return true;
            }
            if (oucNumericTextBox1.Visible)
            {
                return true;
            }
            if (oucTextBoxButton1.Visible)
            {
                return true;
            }
            if (oucDateTimePicker1.Visible)
            {
                return true;
            }
            if (oucCheckBox1.Visible)
            {
                return true;
            }
            if (oucDocumentPicker1.Visible)
            {
                return true;
            }
            if (oucComboBox1.Visible)
            {
                return true;
            }
            if (oucComboButton1.Visible)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With statistics shown, the grid shrinks to leave room for the statistics grid at the
        /// bottom of the parent. For example, a parent of 400 px and a statistics grid of 40 px
        /// give a grid height of 359 and a statistics top of 360. Otherwise only the statistics
        /// grid's Left is shifted by the horizontal scroll offset.
        /// </summary>
        private void treeGridView1_Resize(object sender, EventArgs e)
        {
            //Repositioning of statistics grid
            if (_ShowStatistic)
            {
                treeGridView1.Height = treeGridView1.Parent.Height - dataGridViewStat.Height - 1; //the last pixel is treeGridView1 border
                dataGridViewStat.Top = (treeGridView1.Parent.Height - dataGridViewStat.Height);
            }
            else
            {
                dataGridViewStat.Left = treeGridView1.Left - (treeGridView1.HorizontalScrollingOffset);
            }

            ouQuickSearch1.ParentResize(treeGridView1);
            SetCursorPositionOnVerticalScrillBar(1);
        }

        /// <summary>
        /// This supplies values in virtual mode. An index outside the Statistics table raises an
        /// exception, which is swallowed and leaves the cell empty.
        /// </summary>
        private void dataGridViewStat_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Set the cell value from the Statistics table.
            try
            {
                e.Value = Statistics.Rows[e.RowIndex][e.ColumnIndex];
            }
            catch { }
        }

        /// <summary>
        /// Only the row header cells of the statistics grid are drawn here. They show the
        /// SourceDataTable row count, followed by the selected count in parentheses when it is
        /// nonzero, for example "120(3)".
        /// </summary>
        private void dataGridViewStat_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == -1 && e.RowIndex > -1)
            {
                e.PaintBackground(e.CellBounds, true);

                using (SolidBrush drawBrush = new SolidBrush(Color.Black))
                {
                    StringFormat drawFormat = new StringFormat();
                    drawFormat.Alignment = StringAlignment.Center;
                    drawFormat.LineAlignment = StringAlignment.Center;

                    if (SelectedRowsCount != 0)
                    {
                        e.Graphics.DrawString(SourceDataTable.Rows.Count.ToString() + "(" + SelectedRowsCount.ToString() + ")", e.CellStyle.Font, drawBrush, e.CellBounds, drawFormat);
                    }
                    else
                    {
                        e.Graphics.DrawString(SourceDataTable.Rows.Count.ToString(), e.CellStyle.Font, drawBrush, e.CellBounds, drawFormat);
                    }
                }
                // Marking the event handled stops the grid from drawing its default header content
                // over the text.
                e.Handled = true;
            }

        }


        /// <summary>
        /// Colours rows at odd indices, which are the 2nd, 4th and later rows in 1-based counting.
        /// A colour value of 0 turns this off. Rows at even indices are not reset, and an exception
        /// on any row is swallowed so the loop goes on.
        /// </summary>
        public void SetEvenRowColor()
        {
            //Set color of even DataGridViewRow
            if (EvenRowBackColor != 0)
            {
                for (int i = 0; i < treeGridView1.RowCount; i++)
                {
                    try
                    {
                        if (i % 2 != 0)
                        {
                            // Color.FromArgb(int) reads EvenRowBackColor as a packed 32-bit ARGB
                            // value.
                            treeGridView1.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(EvenRowBackColor);
                        }
                    }
                    catch { }
                }
            }
        }



        public void treeGridView1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The subscriber event is raised first and the quick search is cleared afterwards, on
            // every click.
            if (gridMouseClick != null) gridMouseClick(this, e);

            ouQuickSearch1.ClearQuickSearch();
        }

        private void treeGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the column header row (RowIndex -1) are not forwarded, but the quick
            // search is still cleared.
            if ((cellMouseClick != null) && (e.RowIndex != -1)) cellMouseClick(this, e);

            ouQuickSearch1.ClearQuickSearch();
        }



        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowRecordLog();
        }


        /// <summary>
        /// Opens the change log for the current record. A BeforeShowLog subscriber may cancel, or
        /// may substitute the table name and the index of the auto-increment column used for the
        /// record ID. The form is shown modeless and owned by the parent form. Restore requests
        /// from it are forwarded through EventMaintRestoreLog.
        /// </summary>
        public void ShowRecordLog()
        {
            CloseAllVELVETRO();

            if (SourceDataTable == null) return;

            getCurrentPosition();

            String _TableName1 = _TableName;
            int AutoIncrementField1 = AutoIncrementField;

            if (BeforeShowLog != null)
            {
                BeforeShowLogArgs args = new BeforeShowLogArgs(false, CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), _TableName1, AutoIncrementField1);
                OnBeforeShowLog(args);
                if (args.Cancel) return;
                _TableName1 = args.TableName;
                AutoIncrementField1 = args.AutoIncrementFieldIndex;
            }
            if (ActiveDatabase == null) return;

            // Looks up the underlying table name for a view in OA_Views. Single quotes in the name
            // are doubled, and a null name becomes an empty string.
            String ViewIdentification = MyGalmeBex.GetValue("[TableName]", "[OA_Views]", "[ViewName]=N'" + (_TableName1 ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            // An empty lookup result means the name is not a registered view, so the name itself
            // is used.
            if (ViewIdentification == "")
            {
                ViewIdentification = _TableName1;
            }

            // The record ID stays 0 when there is no current row or the table is empty.
            int ID = 0;
            if ((CurrentRowIndex != -1) && (SourceDataTable.Rows.Count != 0))
            {
                ID = MyGalmeBex.GetIntValue(SourceDataTable.Rows[CurrentRowIndex][AutoIncrementField1].ToString());
            }
            FormRecordLog FormRecordLog1 = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", ViewIdentification, ID, EnableRestoreFromLog, "");
            FormRecordLog1.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            FormRecordLog1.Owner = MyVELVETRO_Tools.GetParentForm(this);
            FormRecordLog1.Show();
        }

        /// <summary>
        /// Forwards only the log IDs to beforeRestoreLog subscribers; nothing is passed back to the
        /// log form.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            if (beforeRestoreLog != null)
            {
                BeforeRestoreLogArgs args = new BeforeRestoreLogArgs(e.LogIDs);
                OnBeforeRestoreLog(args);
            }
        }



        /// <summary>
        /// With sorting disabled, header clicks do nothing. A Shift-click adds to a multi-column
        /// sort; a plain click replaces the sort. Statistics are recalculated only while their grid
        /// is visible.
        /// </summary>
        private void treeGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (EnableSort == false) return;

            int ColumnIndex = e.ColumnIndex;
            SortByHeaderClick(treeGridView1.Columns[e.ColumnIndex].Name, (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            SortAction(true);

            if (dataGridViewStat.Visible)
                RecalculateStatistics();
        }



        /// <summary>
        /// SortResult is a comma-separated list of "[Col]" or "[Col] DESC" entries. A plain click
        /// cycles one column from ascending to descending to no sort, and drops every other key. A
        /// Shift-click cycles the column within the list: absent becomes appended ascending,
        /// ascending becomes descending, and descending is removed.
        /// </summary>
        private void SortByHeaderClick(String ColIndex, Boolean ShiftPress)
        {
            string ColumnName = treeGridView1.Columns[ColIndex].Name;

            if (ShiftPress)
            {
                // Removing a descending key can leave stray commas, which are tidied. For example,
                // "[A],[B] DESC" becomes "[A]," and then "[A]", and "[A] DESC,[B]" becomes ",[B]"
                // and then "[B]".
                if (SortResult.IndexOf("[" + ColumnName + "] DESC") != -1)
                {
                    SortResult = SortResult.Replace("[" + ColumnName + "] DESC", "");
                    SortResult = SortResult.Replace(",,", ",");
                    if (SortResult.Trim() == ",") SortResult = "";
                    if (SortResult.Length > 0 && SortResult.Substring(SortResult.Length - 1) == ",") SortResult = SortResult.Substring(0, SortResult.Length - 1);
                    if (SortResult.Length > 0 && SortResult.Substring(0, 1) == ",") SortResult = SortResult.Substring(1);
                }
                else
                    if (SortResult.IndexOf("[" + ColumnName + "]") != -1)
                        SortResult = SortResult.Replace("[" + ColumnName + "]", "[" + ColumnName + "] DESC");
                else
                    SortResult = SortResult + (SortResult.Trim() == "" ? "" : ",") + "[" + ColumnName + "]";
            }
            else
            {
                if (SortResult.IndexOf("[" + ColumnName + "] DESC") != -1)
                    SortResult = "";
                else
                    if (SortResult.IndexOf("[" + ColumnName + "]") != -1)
                    SortResult = "[" + ColumnName + "] DESC";
                else
                    SortResult = "[" + ColumnName + "]";
            }
        }



        private void treeGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (!DonotUseAdvancedBorderStyle)
            {
                try
                {
                    // In full-row selection the current cell gets a double outset border so it
                    // stands out within the selected row. An exception, such as there being no
                    // current cell, is swallowed.
                    if ((e.RowIndex != -1) && (e.ColumnIndex != -1) && (treeGridView1.SelectionMode == DataGridViewSelectionMode.FullRowSelect) && treeGridView1.CurrentCell.RowIndex == e.RowIndex && treeGridView1.CurrentCell.ColumnIndex == e.ColumnIndex)
                    {
                        e.AdvancedBorderStyle.All = DataGridViewAdvancedCellBorderStyle.OutsetDouble;
                    }
                }
                catch { }
            }

            // From here on, only column header cells of sorted columns are custom-drawn. Nothing
            // is drawn when there is no sort (unless called from the wizard) or when the sort is
            // only "[Level]".
            if (e.RowIndex != -1) return;
            if (e.ColumnIndex == -1) return;
            if (CalledFromWizard == false && SortResult == "") return;
            if (SortResult == "[Level]") return;

            String CompareString = treeGridView1.Columns[e.ColumnIndex].Name;
            Boolean SortDescending = false;
            int InSortString = SortResult.IndexOf("[" + CompareString + "]");
            if (InSortString != -1)
            {
                if (SortResult.IndexOf("[" + CompareString + "] DESC") != -1)
                    SortDescending = true;
            }
            else return;

            int Level = 0;
            int LevelPos = 0;
            String strLevel = "";

            // Counting ']' gives the number of sort keys and this column's 1-based position. For
            // "[A],[B] DESC", column B has Level 2 and LevelPos 2, so its header reads "2." plus
            // the header text.
            Level = SortResult.Split(']').Length - 1;
            LevelPos = SortResult.Substring(0, InSortString).Split(']').Length;

            if (ExistsTreeColumn)
            {
                // With a tree column, both numbers are reduced by one, which discounts one key
                // ahead of this column's.
                Level--;
                LevelPos--;
            }

            // The position prefix appears only when more than one key is counted.
            if (Level > 1) strLevel = LevelPos.ToString() + ".";

            // Under Mono the header's cell style may hold no font: the grid's own font is taken then.
            if (e.CellStyle.Font == null) e.CellStyle.Font = treeGridView1.Font;
            int myValueCellLeft = e.CellBounds.X;
            // This centres vertically within the cell height. For example, a 24 px cell with a 14
            // px font gives a top of 5.
            int myValueCellTop = e.CellBounds.Height / 2 - e.CellStyle.Font.Height / 2;

            // Middle and NotSet alignments place the arrow at the cell's left edge, vertically
            // centred. Top alignments place it at 0,0, and bottom alignments at x 0 with its top
            // at the cell height minus the font height.
            switch (e.CellStyle.Alignment)
            {
                case DataGridViewContentAlignment.BottomCenter:
                    myValueCellLeft = 0;
                    myValueCellTop = e.CellBounds.Height - e.CellStyle.Font.Height;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                    myValueCellLeft = 0;
                    myValueCellTop = e.CellBounds.Height - e.CellStyle.Font.Height;
                    break;
                case DataGridViewContentAlignment.BottomRight:
                    myValueCellLeft = 0;
                    myValueCellTop = e.CellBounds.Height - e.CellStyle.Font.Height;
                    break;
                case DataGridViewContentAlignment.MiddleCenter:
                    myValueCellLeft = e.CellBounds.X;
                    myValueCellTop = e.CellBounds.Height / 2 - e.CellStyle.Font.Height / 2;
                    break;
                case DataGridViewContentAlignment.MiddleLeft:
                    myValueCellLeft = e.CellBounds.X;
                    myValueCellTop = e.CellBounds.Height / 2 - e.CellStyle.Font.Height / 2;
                    break;
                case DataGridViewContentAlignment.MiddleRight:
                    myValueCellLeft = e.CellBounds.X;
                    myValueCellTop = e.CellBounds.Height / 2 - e.CellStyle.Font.Height / 2;
                    break;
                case DataGridViewContentAlignment.NotSet:
                    myValueCellLeft = e.CellBounds.X;
                    myValueCellTop = e.CellBounds.Height / 2 - e.CellStyle.Font.Height / 2;
                    break;
                case DataGridViewContentAlignment.TopCenter:
                    myValueCellLeft = 0;
                    myValueCellTop = 0;
                    break;
                case DataGridViewContentAlignment.TopLeft:
                    myValueCellLeft = 0;
                    myValueCellTop = 0;
                    break;
                case DataGridViewContentAlignment.TopRight:
                    myValueCellLeft = 0;
                    myValueCellTop = 0;
                    break;

            }

            // Only the background is painted by the grid. The arrow image and the header text are
            // then drawn by hand, and e.Handled keeps the grid from drawing over them.
            e.PaintBackground(e.ClipBounds, false);
            Rectangle rectSort;
            rectSort = new Rectangle(myValueCellLeft, myValueCellTop, VELVETRO.Properties.Resources.SortAsc.Width, VELVETRO.Properties.Resources.SortAsc.Height);
            if (SortDescending == false)
            {
                e.Graphics.DrawImageUnscaled(VELVETRO.Properties.Resources.SortAsc, rectSort);
            }
            else
            {
                e.Graphics.DrawImageUnscaled(VELVETRO.Properties.Resources.SortDes, rectSort);
            }

            using (SolidBrush drawBrush = new SolidBrush(e.CellStyle.ForeColor))
            {
                Rectangle rectString;
                // The text starts 1 px to the right of the arrow and uses the remaining cell
                // width. SortAsc's size is used for both arrows.
                rectString = new Rectangle(myValueCellLeft + VELVETRO.Properties.Resources.SortAsc.Width + 1, myValueCellTop, e.CellBounds.Width - VELVETRO.Properties.Resources.SortAsc.Width - 1, e.CellBounds.Height / 2 + e.CellStyle.Font.Height / 2);
                e.Graphics.DrawString(strLevel + e.Value.ToString(), e.CellStyle.Font, drawBrush, rectString);
            }

            e.Handled = true;
        }


        private void treeGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Point point = treeGridView1.PointToClient(Cursor.Position);
            DataGridView.HitTestInfo hit = treeGridView1.HitTest(point.X, point.Y);
            // The public HitTestInfo.Type has no value for the row divider, so the non-public
            // "typeInternal" field of the .NET Framework's HitTestInfo is read by name to tell a
            // row-resize hit apart from a cell hit. A double-click on a row border is ignored.
            // Mono's HitTestInfo has no such field: its public Type is read.
            FieldInfo test = hit.GetType().GetField("typeInternal", BindingFlags.NonPublic | BindingFlags.Instance);
            string Result = (test != null ? test.GetValue(hit) : hit.Type).ToString();

            if (Result.Equals("RowResizeTop") || Result.Equals("RowResizeBottom"))
                return;

            // On a data row, a double-click always starts editing. When updates are disabled and
            // drill-down is enabled, the drill-down menu is shown first at the cursor position.
            if (e.RowIndex != -1)
            {
                IsDoubleClick = true;
                if (EnableUpdate == false && EnableDrillDown == true)
                {
                    this.TranslateDrillDownPopupMenu();
                    contextMenuStrip2.Show(this, new Point(point.X, point.Y));
                }
                this.StartEditing();
            }
        }

        /// <summary>
        /// Translates the drill-down menu and shows it at the cursor position, for callers outside
        /// the double-click handler.
        /// </summary>
        public void ShowDrillDownMenue()
        {
            this.TranslateDrillDownPopupMenu();
            Point point = treeGridView1.PointToClient(Cursor.Position);
            DataGridView.HitTestInfo hit = treeGridView1.HitTest(point.X, point.Y);
            FieldInfo test = hit.GetType().GetField("typeInternal", BindingFlags.NonPublic | BindingFlags.Instance);
            string Result = (test != null ? test.GetValue(hit) : hit.Type).ToString();
            contextMenuStrip2.Show(this, new Point(point.X, point.Y));
        }


        /// <summary>
        /// Applies the same odd-index row colouring as SetEvenRowColor, row by row as each row is
        /// about to paint, then forwards the event to rowPrePaint subscribers.
        /// </summary>
        private void treeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            //Set color of even DataGridViewRow
            if (EvenRowBackColor != 0)
            {
                try
                {
                    if (e.RowIndex % 2 != 0)
                    {
                        treeGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(EvenRowBackColor);
                    }
                }
                catch { }
            }

            if (rowPrePaint != null)
                rowPrePaint?.Invoke(this, e);
        }

        private void treeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // An empty image cell is formatted as no image, which .NET's image cell shows as it shows DBNull;
            // Mono's converts DBNull to an Image and throws while painting.
            if (e.Value == DBNull.Value && treeGridView1.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                e.Value = null;
                e.FormattingApplied = true;
            }
            // Exceptions thrown by CellFormatting subscribers are swallowed here.
            try
            {
                if (CellFormatting != null)
                    CellFormatting?.Invoke(this, e);
            }
            catch { }
        }


        /// <summary>
        /// Forwards each caret change, with the key character that caused it, to the shared handler
        /// below.
        /// </summary>
        private void oucTextBoxButton1_OUCTextBoxCaretChanged(object sender, OUCTextBoxCaretEventArgs e)
        {
            oucTextBoxEventHandler(e.TextBoxButtonKeyChar);
        }

        /// <summary>
        /// Raises TextBoxButtonKeyPress with the editor text, the caret position, the modifier keys
        /// and screen coordinates measured from the caret's line. The subscriber may rewrite Text
        /// and CursorPosition, and both are written back to the editor afterwards.
        /// </summary>
        public void oucTextBoxEventHandler(String TextBoxButtonKeyChar)
        {
            if (TextBoxButtonKeyPress != null)
            {
                int[] R = { 0, 0 };
                TextBoxButtonKeyPressEventArgs MyTextBoxButtonKeyPressEventArgs;

                // When the inner text box is hidden, subscribers get empty text and zero positions
                // and nothing is written back.
                if (oucTextBoxButton1.textBox1.Visible == false)
                {
                    MyTextBoxButtonKeyPressEventArgs = new TextBoxButtonKeyPressEventArgs("", 0, 0, 0, R, "", false, false, false);
                    OnTextBoxButtonKeyPress(MyTextBoxButtonKeyPressEventArgs);
                    return;
                }

                bool IsShift = (ModifierKeys & Keys.Shift) == 0 ? false : true;
                bool IsAlt = (ModifierKeys & Keys.Alt) == 0 ? false : true;
                bool IsControl = (ModifierKeys & Keys.Control) == 0 ? false : true;

                int xMethodEnd = oucTextBoxButton1.textBox1.SelectionStart;
                int Line = 0;
                int xMethodStart = 0;

                // This finds the first character index of the caret's line as the last line start
                // before the caret. GetFirstCharIndexFromLine returns -1 past the last line, which
                // ends the loop. For example, in "ab\r\ncd" with the caret at 5, line starts 0 and
                // 4 are both below 5, so xMethodStart is 4.
                while (oucTextBoxButton1.textBox1.GetFirstCharIndexFromLine(Line) < xMethodEnd && oucTextBoxButton1.textBox1.GetFirstCharIndexFromLine(Line) != -1)
                {
                    xMethodStart = oucTextBoxButton1.textBox1.GetFirstCharIndexFromLine(Line);
                    if (xMethodStart == -1) break;
                    Line++;
                }

                // The loop leaves xMethodStart at 0 when it never runs, so the two are equal only
                // when the caret is at 0. The start then becomes -1, which sends control to the
                // unmeasured branch below.
                if (xMethodStart == xMethodEnd)
                    xMethodStart--;

                int PositionX = 0;
                int PositionY = 0;

                int TextBoxX = this.PointToScreen(oucTextBoxButton1.Location).X;
                int TextBoxY = this.PointToScreen(oucTextBoxButton1.Location).Y;
                int TextBoxWidth = oucTextBoxButton1.textBox1.Width;
                int TextBoxHeight = oucTextBoxButton1.textBox1.Height;

                if (oucTextBoxButton1.textBox1.Text != "" && xMethodStart >= 0)
                {
                    Font font1 = new Font(oucTextBoxButton1.textBox1.Font.Name, oucTextBoxButton1.textBox1.Font.Size, FontStyle.Bold);
                    // Measures, in bold, the text from the line start to the caret. PositionX is
                    // the editor's screen X plus that width, and PositionY is just below the text
                    // box.
                    SizeF textSize = oucTextBoxButton1.textBox1.CreateGraphics().MeasureString(oucTextBoxButton1.textBox1.Text.Substring(xMethodStart, xMethodEnd - xMethodStart), font1, oucTextBoxButton1.textBox1.Width, new StringFormat(0));

                    PositionX = this.PointToScreen(oucTextBoxButton1.Location).X + (int)textSize.Width;
                    PositionY = this.PointToScreen(oucTextBoxButton1.Location).Y + oucTextBoxButton1.textBox1.Height;

                    int[] ParentPos = { 0, 0 };

                    String[] Classes = new String[2];
                    String[] Methods = new String[2];
                    int[] Levels = new int[2];

                    MyVELVETRO_Tools.ParseMethodName(oucTextBoxButton1.textBox1.Text, xMethodEnd, ref ParentPos, ref Classes, ref  Methods, ref Levels);

                    // ParseMethodName fills two character positions. Each R entry is the screen X
                    // of the text up to that position, measured the same way with backslashes
                    // removed. A position before the line start is clamped to an empty measure.
                    int PosIndex = ParentPos[0] - xMethodStart > 0 ? ParentPos[0] - xMethodStart : 0;
                    textSize = oucTextBoxButton1.textBox1.CreateGraphics().MeasureString(oucTextBoxButton1.textBox1.Text.Substring(xMethodStart, PosIndex).Replace("\\", ""), font1, oucTextBoxButton1.textBox1.Width, new StringFormat(0));

                    // Widths above 15 px are pulled back by 15, so a width of 40 gives X+25 while
                    // a width of 10 gives X+10.
                    R[0] = this.PointToScreen(oucTextBoxButton1.Location).X + (int)textSize.Width - ((int)textSize.Width > 15 ? 15 : 0);

                    PosIndex = ParentPos[1] - xMethodStart > 0 ? ParentPos[1] - xMethodStart : 0;
                    textSize = oucTextBoxButton1.textBox1.CreateGraphics().MeasureString(oucTextBoxButton1.textBox1.Text.Substring(xMethodStart, PosIndex).Replace("\\", ""), font1, oucTextBoxButton1.textBox1.Width, new StringFormat(0));

                    R[1] = this.PointToScreen(oucTextBoxButton1.Location).X + (int)textSize.Width - ((int)textSize.Width > 15 ? 15 : 0);
                }
                else
                {
                    PositionX = this.PointToScreen(oucTextBoxButton1.Location).X;
                    PositionY = this.PointToScreen(oucTextBoxButton1.Location).Y + oucTextBoxButton1.textBox1.Height;
                    R[0] = this.PointToScreen(oucTextBoxButton1.Location).X;
                    R[1] = this.PointToScreen(oucTextBoxButton1.Location).X;
                }

                MyTextBoxButtonKeyPressEventArgs = new TextBoxButtonKeyPressEventArgs(oucTextBoxButton1.textBox1.Text, xMethodEnd, PositionX, PositionY, R, TextBoxButtonKeyChar, IsShift, IsAlt, IsControl);
                TextBoxButtonKeyChar = "";

                IsShift = false;
                IsAlt = false;
                IsControl = false;

                OnTextBoxButtonKeyPress(MyTextBoxButtonKeyPressEventArgs);

                // Change events are suppressed while the subscriber's text is written back. The
                // caret is restored only if it still fits within the new text.
                oucTextBoxButton1.DoNotRaiseTextChangeEvent = true;
                oucTextBoxButton1.textBox1.Text = MyTextBoxButtonKeyPressEventArgs.Text;

                if (MyTextBoxButtonKeyPressEventArgs != null && MyTextBoxButtonKeyPressEventArgs.CursorPosition <= oucTextBoxButton1.textBox1.Text.Length)
                {
                    oucTextBoxButton1.textBox1.SelectionStart = MyTextBoxButtonKeyPressEventArgs.CursorPosition;
                }

                oucTextBoxButton1.DoNotRaiseTextChangeEvent = false;
            }
        }

        private void treeGridView1_MouseMove(object sender, MouseEventArgs e)
        {
            treeGridView1.Cursor = Cursors.Default;

            // A drag starts only with the left button held, once the pointer leaves
            // dragBoxFromMouseDown and rowIndexFromMouseDown is a valid row. An empty drag box
            // never starts one. The grid row itself is the drag data, with a Move effect.
            if (EnableDragDrop == false) return;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (dragBoxFromMouseDown != Rectangle.Empty &&
                    !dragBoxFromMouseDown.Contains(e.X, e.Y) && rowIndexFromMouseDown >= 0 && rowIndexFromMouseDown < treeGridView1.Rows.Count)
                {

                    treeGridView1.DoDragDrop(treeGridView1.Rows[rowIndexFromMouseDown], DragDropEffects.Move);
                }
            }
        }

        private void treeGridView1_DragOver(object sender, DragEventArgs e)
        {
            if (EnableDragDrop == false) return;
            e.Effect = DragDropEffects.Move;

            // Scroll the DataGridView during the drag-over.
            // Test for the existence of the scroll bars and
            // whether the mouse pointer is close to the grid edge.
            // If it all checks out, scroll accordingly.
            Point clientPoint = treeGridView1.PointToClient(new Point(e.X, e.Y));
            // The hit test gives -1 when the pointer is not over a row.
            rowIndexFromMouseMove = treeGridView1.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            int numRowsVisible = treeGridView1.DisplayedRowCount(true);

            // This scrolls down when the pointer is on or past the second-to-last visible row and
            // within 10 px of the grid bottom. For example, with row 20 first and 10 rows visible,
            // that is row 28 onwards. The height of the horizontal scroll bar is added when the
            // grid's first child control is visible.
            if (rowIndexFromMouseMove + 1 >= treeGridView1.FirstDisplayedScrollingRowIndex + numRowsVisible - 1)
            {
                if (treeGridView1.FirstDisplayedScrollingRowIndex < treeGridView1.Rows.Count)
                {
                    int HorScroll = 0;
                    try
                    {
                        if (treeGridView1.Controls[0].Visible)
                            HorScroll = SystemInformation.HorizontalScrollBarHeight;
                    }
                    catch { }
                    if (clientPoint.Y + HorScroll > treeGridView1.Height - 10)
                        treeGridView1.FirstDisplayedScrollingRowIndex = treeGridView1.FirstDisplayedScrollingRowIndex + 1;
                }
            }
            else
            {
                // This scrolls up one row when the pointer is over a row at or above the first
                // displayed row, but never from row 0.
                if (rowIndexFromMouseMove > 0 && rowIndexFromMouseMove <= treeGridView1.FirstDisplayedScrollingRowIndex)
                {
                    treeGridView1.FirstDisplayedScrollingRowIndex = treeGridView1.FirstDisplayedScrollingRowIndex - 1;
                }
            }
        }

        private void treeGridView1_DragDrop(object sender, DragEventArgs e)
        {
            if (EnableDragDrop == false) return;
            Point clientPoint = treeGridView1.PointToClient(new Point(e.X, e.Y));
            rowIndexOfItemUnderMouseToDrop = treeGridView1.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
            if (e.Effect == DragDropEffects.Move)
            {
                // The drop target must be a row within the table's row count unless
                // EnableDragDropOutOfLimmit is set.
                if (EnableDragDropOutOfLimmit || (rowIndexOfItemUnderMouseToDrop > -1 && rowIndexOfItemUnderMouseToDrop < SourceDataTable.Rows.Count))
                {
                    int TableIndexFromRow = this.GetTableIndex(rowIndexFromMouseDown);
                    int TableIndexToRow = this.GetTableIndex(rowIndexOfItemUnderMouseToDrop);

                    if (AfterDragDrop != null)
                    {
                        // Subscribers see both table indices and grid indices, and may cancel
                        // before anything changes.
                        AfterDragDropArgs args = new AfterDragDropArgs(false, TableIndexFromRow, TableIndexToRow, rowIndexFromMouseDown, rowIndexOfItemUnderMouseToDrop);
                        OnAfterDragDrop(args);
                        if (args.Cancel) return;
                    }

                    int CurrSeqNo = -1;
                    int NewSeqNo = -1;
                    if (CheckTreeColumnsExistance())
                    {
                        MyGalmeBex.GetIntValue(treeGridView1.Rows[rowIndexFromMouseDown].Cells["Level"].Value.ToString());
                        CurrSeqNo = MyGalmeBex.GetIntValue(treeGridView1.Rows[rowIndexFromMouseDown].Cells[SequenceNumberFieldName].Value.ToString());

                        int NewLevel = MyGalmeBex.GetIntValue(treeGridView1.Rows[rowIndexOfItemUnderMouseToDrop].Cells["Level"].Value.ToString());
                        int NewParentId = MyGalmeBex.GetIntValue(treeGridView1.Rows[rowIndexOfItemUnderMouseToDrop].Cells["ParentID"].Value.ToString());
                        NewSeqNo = MyGalmeBex.GetIntValue(treeGridView1.Rows[rowIndexOfItemUnderMouseToDrop].Cells[SequenceNumberFieldName].Value.ToString());

                        // In tree mode the dragged row takes the target row's parent, level and
                        // sequence number through SetTreeProperties.
                        SetTreeProperties(rowIndexFromMouseDown, NewParentId, NewLevel, NewSeqNo, rowIndexOfItemUnderMouseToDrop, -1, -1, (NewSeqNo + 1));
                    }
                    else
                    {
                        if (CheckSequenceNumberExistance())
                        {
                            CurrSeqNo = MyGalmeBex.GetIntValue(treeGridView1.Rows[rowIndexFromMouseDown].Cells[SequenceNumberFieldName].Value.ToString());
                            NewSeqNo = MyGalmeBex.GetIntValue(treeGridView1.Rows[rowIndexOfItemUnderMouseToDrop].Cells[SequenceNumberFieldName].Value.ToString());
                            // In flat mode the dragged row takes the target's sequence number and
                            // the target moves one after it. ReorderSequenceNumber then renumbers
                            // every row 0..n-1 in the sorted order. Grid row indices are used
                            // directly as SourceDataTable row indices here.
                            SourceDataTable.Rows[rowIndexFromMouseDown][SequenceNumberFieldName] = NewSeqNo;
                            SourceDataTable.Rows[rowIndexOfItemUnderMouseToDrop][SequenceNumberFieldName] = NewSeqNo + 1;
                            int ID = MyGalmeBex.GetIntValue(SourceDataTable.Rows[rowIndexFromMouseDown][AutoIncrementField].ToString());
                            ReorderSequenceNumber(ID);
                        }
                    }
                }
            }
        }

        public string TableName
        {
            get { return _TableName; }
        }

        /// <summary>
        /// Reports the statistics grid's current visibility, not the _ShowStatistic field that the
        /// resize handler reads.
        /// </summary>
        public bool ShowStatistic
        {
            get { return dataGridViewStat.Visible; }
        }

        public String TreeColumnName
        {
            get { return _TreeColumnName; }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }

    }
}
