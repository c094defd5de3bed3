/*
 * Runs the style editor's interactive side: keyboard, mouse and drag-and-drop on treeGridView1
 * (its rows stand for the target grid's settings and columns), loading and saving style text from
 * files or a database, resetting fonts and colours, and deciding whether the form may close. The
 * target grid is _dataGridView, and its style is held partly in the grid itself and partly in
 * flags such as _ShowRowHeadeNumber and _EvenRowBackColor. SaveStyle snapshots those flags and the
 * serialized grid into the *Saved fields and Savedtyle, which EnablCloseForm and the restore menu
 * later compare against or reapply. Every load path calls SetEmptyStyle before SetGridStyle, so
 * formatting from the previous style can't survive, and then refreshes the editor from the grid.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Design;
using OA_BusinessObject;
using DevExpress.XtraPrinting.DataNodes;
using GalmeBex;
using OA_InterfaceTools;

namespace VELVETRO
{
    public partial class FormStyle : Form
    {

        #region Form event procedures

        /// <summary>
        /// Enter (char 13) sets DialogResult to OK before closing, which lets EnablCloseForm allow
        /// the close without comparing against the snapshot. Every other character goes to the
        /// quick search over StyleTypes.
        /// </summary>
        private void treeGridView1_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                DialogResult = DialogResult.OK;
                this.Close();
                return;
            }

            ouQuickSearch1.KeyPressAnalizer(e.KeyChar, null, treeGridView1, ref StyleTypes, 3, MyDORVOTRO_Interface, "Style");
        }



        /// <summary>
        /// Escape closes the form through FormClosing, so the unsaved-changes prompt can still
        /// appear. Return and Space stop here so they never reach the quick search; Return is
        /// already handled in KeyPress. Ctrl+D and Ctrl+U press the arrow toolbar buttons and still
        /// continue on to KeyDownAnalizer with the Control flag set.
        /// </summary>
        private void treeGridView1_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { this.Close(); return; }
            if (e.KeyCode == Keys.Return) return;
            if (e.KeyCode == Keys.Space) return;
            if (e.Control)
            {
                if (e.KeyCode == Keys.D) toolStripButtonArrowDown.PerformClick();
                else if (e.KeyCode == Keys.U) toolStripButtonArrowUp.PerformClick();
            }
            ouQuickSearch1.KeyDownAnalizer(e.KeyCode, null, treeGridView1, ref _FieldTable, 3, e.Control);
        }


        /// <summary>
        /// A drag starts only while the left button is held and the pointer has left the box set in
        /// MouseDown. The row recorded at mouse down is the drag payload. An empty box, set when
        /// the press missed every row, never starts a drag.
        /// </summary>
        private void treeGridView1_MouseMove_1(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                    treeGridView1.DoDragDrop(treeGridView1.Rows[rowIndexFromMouseDown], DragDropEffects.Move);
            }
        }


        /// <summary>
        /// The box is centred on the press point and sized by SystemInformation.DragSize. With a
        /// 4x4 drag size and a press at (100,50), the box runs from (98,48) with size 4x4, so a
        /// move of 3 pixels in any direction starts the drag.
        /// </summary>
        private void treeGridView1_MouseDown_1(object sender, MouseEventArgs e)
        {
            ouQuickSearch1.ClearQuickSearch();
            rowIndexFromMouseDown = treeGridView1.HitTest(e.X, e.Y).RowIndex;
            if (rowIndexFromMouseDown != -1)
            {
                Size dragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
            }
            else
                dragBoxFromMouseDown = Rectangle.Empty;

        }

        /// <summary>
        /// Always reports Move, so DragDrop's effect check passes, and scrolls the grid while
        /// dragging near its edges. If the pointer is over a column but over no row (the header
        /// area), it scrolls up two rows, clamped at 0: a first visible row of 5 becomes 3, and 1
        /// becomes 0. If it is over the first visible row, that row isn't row 0, and it is within
        /// 20 pixels of the top, it scrolls up one row.
        /// </summary>
        private void treeGridView1_DragOver_1(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;

            Point clientPoint = treeGridView1.PointToClient(new Point(e.X, e.Y));
            int ColIndexFromDropPoint = 0;
            ColIndexFromDropPoint = treeGridView1.HitTest(clientPoint.X, clientPoint.Y).ColumnIndex;
            rowIndexFromMouseMove = treeGridView1.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
            if (rowIndexFromMouseMove == -1 && ColIndexFromDropPoint != -1)
            {
                treeGridView1.FirstDisplayedScrollingRowIndex = Math.Max(0, treeGridView1.FirstDisplayedScrollingRowIndex - 2);
            }
            else if (rowIndexFromMouseMove == treeGridView1.FirstDisplayedScrollingRowIndex &&
                    rowIndexFromMouseMove > 0 && clientPoint.Y < 20)
            {
                treeGridView1.FirstDisplayedScrollingRowIndex = treeGridView1.FirstDisplayedScrollingRowIndex - 1;
            }
            // DisplayedRowCount(true) counts partly visible rows, so
            // FirstDisplayedScrollingRowIndex + nCount - 1 is the lowest row on screen. With a
            // first row of 10 and a count of 8, that is row 17. Downward scrolling is considered
            // only over that row or over no row at all, and only while the first visible row isn't
            // the last row.
            int nCount = treeGridView1.DisplayedRowCount(true);
            if (rowIndexFromMouseMove == -1 ||
                rowIndexFromMouseMove == treeGridView1.FirstDisplayedScrollingRowIndex + nCount - 1)
            {
                if (treeGridView1.FirstDisplayedScrollingRowIndex < treeGridView1.Rows.Count - 1)
                {
                    int VertOffsett = 0;
                    try
                    {
                        // The grid's first child control is treated as the horizontal scroll bar.
                        // When it is visible, its height is added so the bottom trigger zone sits
                        // above it. Any exception leaves the offset at 0.
                        if (treeGridView1.Controls[0].Visible)
                        {
                            VertOffsett = SystemInformation.HorizontalScrollBarHeight;
                        }
                    }
                    catch
                    {
                    }
                    // Scrolls down one row when the pointer is within 10 pixels of the bottom. For
                    // example, with a height of 300 and a 17-pixel bar, it scrolls once Y passes
                    // 273.
                    if ((clientPoint).Y + VertOffsett > treeGridView1.Height - 10)
                        treeGridView1.FirstDisplayedScrollingRowIndex = treeGridView1.FirstDisplayedScrollingRowIndex + 1;
                }
            }
        }


        /// <summary>
        /// The drop row is taken from a hit test after converting screen coordinates to client
        /// coordinates. It is -1 when the drop falls outside all rows, and MoveRowDragDrop then
        /// rejects it.
        /// </summary>
        private void treeGridView1_DragDrop_1(object sender, DragEventArgs e)
        {
            Point clientPoint = treeGridView1.PointToClient(new Point(e.X, e.Y));
            rowIndexOfItemUnderMouseToDrop = treeGridView1.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
            if (e.Effect == DragDropEffects.Move)
            {
                MoveRowDragDrop(rowIndexFromMouseDown, rowIndexOfItemUnderMouseToDrop);
            }

        }


        /// <summary>
        /// Closes on Escape at form level, the same as the grid's own Escape handling, so the close
        /// still passes through FormClosing's check.
        /// </summary>
        private void FormStyle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) this.Close();
        }
        #endregion



        #region Change order of  columns subroutines


        /// <summary>
        /// Moves a grid column to the position of the drop row. Both row indices must lie inside
        /// StyleTypes, and both rows must have "4" in column 4; otherwise a warning is shown and
        /// nothing moves. Column 5 of a row holds the index of its column in _dataGridView. The new
        /// DisplayIndex is the tree row minus GridViewColumRows: with GridViewColumRows 6, a drop
        /// on row 9 gives DisplayIndex 3.
        /// </summary>
        private void MoveRowDragDrop(int FromRow, int ToRow)
        {

            if (FromRow < 0 || FromRow >= StyleTypes.Rows.Count) return;
            if (ToRow < 0 || ToRow >= StyleTypes.Rows.Count) return;


            if (StyleTypes.Rows[FromRow][4].ToString() == "4" && StyleTypes.Rows[ToRow][4].ToString() == "4")
            {
                // The name of the last frozen column is kept before the move. Freezing is lifted
                // for the move and then applied again by that name, so the frozen boundary stays
                // at the same named column rather than at a fixed position.
                string FrozenColumnName = GetLastFrozenColumnName();
                try
                {

                    //снимаем заморозку, если выбранная колонка заморожена.
                    if (FrozenColumnName != "")
                    {
                        ClearFrozenColumnIndex();
                    }


                    _dataGridView.Columns[int.Parse(StyleTypes.Rows[FromRow][5].ToString())].DisplayIndex = ToRow - GridViewColumRows;
                    // Focus moves to the grid column of the drop-target row, which now sits at the
                    // requested display position.
                    _currentColumn = int.Parse(StyleTypes.Rows[ToRow][5].ToString());
                    FocusOn_dataGridViewColumn_currentColumn();

                    //возвращаем заморозку на колонки.
                    if (FrozenColumnName != "")
                    {
                        SetFrozenColumnIndex(FrozenColumnName);
                    }

                    //текущий порядок колонок
                    ReorderColumns(ToRow - GridViewColumRows);

                    // After reordering, the property tabs are refilled for the tree's current row
                    // and the autoincrement field is looked up again, so the editor matches the
                    // new order.
                    Fill_4_TabValues(treeGridView1.CurrentCell.RowIndex);
                    FindAutoincFildName();
                }
                catch (Exception e1)
                {
                    // Any failure in the move is shown to the user. The tabs are then refilled for
                    // the current row with SelectionChangedIsInProgreass raised during the refill
                    // and lowered afterwards.
                    MessageBox.Show(e1.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    SelectionChangedIsInProgreass = true;
                    Fill_4_TabValues(treeGridView1.CurrentCell.RowIndex);
                    SelectionChangedIsInProgreass = false;
                }

            }
            else
            {
                // Reached when either end of the drag is not a column row, for example a settings
                // row or a position off the rows.
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("Drag and drop place must be particular column.", MyDORVOTRO_Interface, "VELVETRO"),
                                                                  MyVELVETRO_Tools.TranslateString("Incorrect movement.", MyDORVOTRO_Interface, "VELVETRO"),
                                                                  MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion


        #region Import and export grid style



        /// <summary>
        /// Loads a style file. The dialog starts from the path GetExportFile gives, and Cancel
        /// returns before the setting or the grid is touched. On a chosen file, the path is
        /// remembered for this table, the grid is cleared with SetEmptyStyle, and the file text is
        /// applied through SetGridStyle, which also writes the style flags through its ref
        /// arguments. The editor is then refilled, _DataTable is marked unchanged, and the columns
        /// are reordered.
        /// </summary>
        private void openGridStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ExportFileName;
            ExportFileName = GetExportFile();

            openFileDialog1.InitialDirectory = Path.GetDirectoryName(ExportFileName);
            openFileDialog1.Title = "Open Dorvotro Accounting grid style";
            openFileDialog1.FileName = Path.GetFileName(ExportFileName);
            openFileDialog1.Filter = "Grid style|*.OAStyle";

            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                GriStyleXML = File.ReadAllText(openFileDialog1.FileName);
            }
            else
            {
                return;
            }

            // The key TableName + "/StyleFile" is the same one GetExportFile reads and the save
            // handler writes, so open and save share one remembered path for each table.
            MyVELVETRO_Tools.SetSetting("CurrentExportImport", TableName + "/StyleFile", openFileDialog1.FileName, MyDORVOTRO_Interface);

            SetEmptyStyle();

            MyVELVETRO_Tools.SetGridStyle(_dataGridView, _StatisticFuncionts, ref _ShowRowHeadeNumber, ref _EvenRowBackColor, ref _TreeColumnName, ref _ImageColumnNameForTreeColumn, ref  _ShowStatistic, GriStyleXML,false, ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);

            FillPropertiesFromDatGridView();
            _DataTable.AcceptChanges();
            ReorderColumns(0);



        }

        /// <summary>
        /// Builds the default style file path. An empty stored setting becomes "Temp". A value
        /// without a directory is placed under DataExport in the application's startup folder,
        /// which is created if missing; if creation throws, the current directory is used. For
        /// example, a stored value of "Orders" becomes the DataExport folder plus "\Orders", while
        /// a value that already has a directory is returned unchanged.
        /// </summary>
        private string GetExportFile()
        {
            string ExportFileFile;
            ExportFileFile = MyVELVETRO_Tools.GetSetting("CurrentExportImport", TableName + "/StyleFile", TableName, MyDORVOTRO_Interface, true);
            if (ExportFileFile == "")
            {
                ExportFileFile = "Temp";
            }

            string path = Path.GetDirectoryName(ExportFileFile);
            if (path == "")
            {
                path = Application.StartupPath + @"\DataExport";

                if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {
                        path = Directory.GetCurrentDirectory();
                    }
                }

                ExportFileFile = path + @"\" + ExportFileFile;
            }
            return ExportFileFile;
        }

        /// <summary>
        /// Saves the current style to the chosen file. The path is remembered before writing. The
        /// StreamWriter creates or overwrites the file even when GetGridStyle returns an empty
        /// string, in which case the file is left empty.
        /// </summary>
        private void saveGridStyleToolStripMenuItem1_Click(object sender, EventArgs e)
        {


            string fDialogInitialDirectory;
            string ExportFileName;
            ExportFileName = GetExportFile();

            fDialogInitialDirectory = Path.GetDirectoryName(ExportFileName);
            saveFileDialog1.InitialDirectory = Path.GetDirectoryName(ExportFileName);
            saveFileDialog1.Title = "Save Dorvotro Accounting grid style";
            saveFileDialog1.FileName = Path.GetFileName(ExportFileName);
            saveFileDialog1.Filter = "Grid style|*.OAStyle";

            if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                MyVELVETRO_Tools.SetSetting("CurrentExportImport", TableName + "/StyleFile", saveFileDialog1.FileName, MyDORVOTRO_Interface);

                using (StreamWriter writer = new StreamWriter(saveFileDialog1.FileName))
                {

                    string GridStyle = "";
                    GridStyle = MyVELVETRO_Tools.GetGridStyle(_dataGridView, _StatisticFuncionts, _ShowRowHeadeNumber, _EvenRowBackColor, _TreeColumnName, _ImageColumnNameForTreeColumn, _ShowStatistic, true, true, false, _ShowCollapsedTree, _ShowCheckBoxInGridPreview, _CollapsLevel);

                    if (GridStyle != "")
                    {
                        writer.Write(GridStyle);
                    }

                }


            }



        }
        #endregion


        #region Set Font values
        /// <summary>
        /// Resets font group 1 through FontNull with the matching set of name, size, effect and
        /// style controls; the buttons below do the same for groups 2, 4, 41 and 6.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            FontNull(textBoxFontName1, textBoxFontSize1, checkBoxFontStrikeout1, checkBoxFontUnderline1, radioButtonFontRegular1, radioButtonFontBold1, radioButtonFontItalic1, radioButtonFontBoldItalic1, 1,0);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            FontNull(textBoxFontName2, textBoxFontSize2, checkBoxFontStrikeout2, checkBoxFontUnderline2, radioButtonFontRegular2, radioButtonFontBold2, radioButtonFontItalic2, radioButtonFontBoldItalic2, 2,0);
        }




        /// <summary>
        /// Groups 4 and 41 pass the value of numericUpDown5 to FontNull and then call
        /// FirstSelection; the other groups pass 0 and do neither.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            FontNull(textBoxFontName4, textBoxFontSize4, checkBoxFontStrikeout4, checkBoxFontUnderline4, radioButtonFontRegular4, radioButtonFontBold4, radioButtonFontItalic4, radioButtonFontBoldItalic4, 4, (int)numericUpDown5.Value);
            FirstSelection();
        }



        private void button5_Click(object sender, EventArgs e)
        {
            FontNull(textBoxFontName4_1, textBoxFontSize4_1, checkBoxFontStrikeout4_1, checkBoxFontUnderline4_1, radioButtonFontRegular4_1, radioButtonFontBold4_1, radioButtonFontItalic4_1, radioButtonFontBoldItalic4_1, 41, (int)numericUpDown5.Value);
            FirstSelection();
        }


        private void button6_Click(object sender, EventArgs e)
        {
            FontNull(textBoxFontName6, textBoxFontSize6, checkBoxFontStrikeout6, checkBoxFontUnderline6, radioButtonFontRegular6, radioButtonFontBold6, radioButtonFontItalic6, radioButtonFontBoldItalic6, 6, 0);
        }
        #endregion

        /// <summary>
        /// Clears the alternating row colour; zero in _EvenRowBackColor means none. When the grid
        /// has rows, row 0's background becomes the sample colour and is applied through
        /// SetColorToDataGridView with target 5, under a wait cursor. With no rows, only the flag
        /// is cleared.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            _EvenRowBackColor = 0;
            if (_dataGridView.Rows.Count > 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                textBoxColorEvenRowColor5.Text = "";
                Color Col = _dataGridView.Rows[0].DefaultCellStyle.BackColor;
                textBoxEvenRowColor5.BackColor = Col;
                SetColorToDataGridView(Col, 5, 0,0);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }


        /// <summary>
        /// Takes the snapshot that later decides whether there are unsaved changes. Each flag is
        /// copied to its *Saved twin, and the grid is serialized into Savedtyle using those copies.
        /// EnablCloseForm and the restore menu both compare against or reapply this snapshot.
        /// </summary>
        private void SaveStyle()
        {
            _ShowRowHeadeNumberSaved = _ShowRowHeadeNumber;
            _EvenRowBackColorSaved = _EvenRowBackColor;
            _TreeColumnNameSaved = _TreeColumnName;
            _ImageColumnNameForTreeColumnSaved = _ImageColumnNameForTreeColumn;
            _ShowStatisticSaved = _ShowStatistic;
            _ShowCollapsedTreeSaved = _ShowCollapsedTree;
            _CollapsLevelSaved = _CollapsLevel;
            _ShowCheckBoxInGridPreviewSaved = _ShowCheckBoxInGridPreview;

            Savedtyle = MyVELVETRO_Tools.GetGridStyle(_dataGridView, _StatisticFuncionts, _ShowRowHeadeNumberSaved, _EvenRowBackColorSaved, _TreeColumnNameSaved, _ImageColumnNameForTreeColumnSaved, _ShowStatisticSaved, true, true, true, _ShowCollapsedTreeSaved, _ShowCheckBoxInGridPreviewSaved, _CollapsLevelSaved);

        }

        /// <summary>
        /// Only adjusts the form's layout on load; the style snapshot is taken elsewhere.
        /// </summary>
        private void FormStyle_Load(object sender, EventArgs e)
        {
            SetAutoFit(); 
        }

        /// <summary>
        /// Closing is cancelled when EnablCloseForm returns false. Otherwise the form's layout is
        /// saved, along with the widths of tree columns 9 and 3 under the names "Width1" and
        /// "Width2", so the editor reopens at the same size.
        /// </summary>
        private void FormStyle_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!EnablCloseForm())
            {
                e.Cancel = true;
                return;
            }


            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Form options", this.Name + "Width1", treeGridView1.Columns[9].Width.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Form options", this.Name + "Width2", treeGridView1.Columns[3].Width.ToString(), MyDORVOTRO_Interface);
        }


        /// <summary>
        /// An OK result always allows the close. Otherwise the current grid is serialized and
        /// compared with Savedtyle after trimming, and each flag is compared with its saved twin.
        /// _ShowStatistic is refreshed from its checkbox after serialization, so only the flag
        /// comparison sees the new value. With no difference, the close goes ahead. With a
        /// difference, Yes restores the snapshot and closes, and No returns false so FormClosing
        /// cancels.
        /// </summary>
        private bool EnablCloseForm()
        {
            if (DialogResult == DialogResult.OK)
            {
                return true;
            }

            string CurrentStyle = MyVELVETRO_Tools.GetGridStyle(_dataGridView, _StatisticFuncionts, _ShowRowHeadeNumber, _EvenRowBackColor, _TreeColumnName, _ImageColumnNameForTreeColumn, _ShowStatistic, true, true, true, _ShowCollapsedTree, _ShowCheckBoxInGridPreview, _CollapsLevel);

            _ShowStatistic = checkBoxShowStatistic.Checked;

            if (CurrentStyle.Trim() != Savedtyle.Trim() ||
                _ShowRowHeadeNumber != _ShowRowHeadeNumberSaved ||
                _EvenRowBackColor != _EvenRowBackColorSaved ||
                _TreeColumnName != _TreeColumnNameSaved ||
                _ShowStatistic != _ShowStatisticSaved || 
                _ImageColumnNameForTreeColumn != _ImageColumnNameForTreeColumnSaved ||
                _ShowCollapsedTree != _ShowCollapsedTreeSaved ||
                _ShowCheckBoxInGridPreview != _ShowCheckBoxInGridPreviewSaved ||
                _CollapsLevel != _CollapsLevelSaved)
            {
                DialogResult dlgRes = MessageBox.Show(MyVELVETRO_Tools.TranslateString("Are you sure?", typeof(DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface),
                                                      MyVELVETRO_Tools.TranslateString("All changes will be lost.", typeof(DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface),
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (dlgRes == DialogResult.Yes)
                {
                    SetEmptyStyle();
                    // Clears the grid and then reapplies the snapshot text. The ref arguments
                    // write the row-header and even-row values back into their *Saved fields,
                    // while the other flags receive the restored values.
                    MyVELVETRO_Tools.SetGridStyle(_dataGridView, _StatisticFuncionts, ref _ShowRowHeadeNumberSaved, ref _EvenRowBackColorSaved, ref _TreeColumnName, ref _ImageColumnNameForTreeColumn, ref  _ShowStatistic, Savedtyle, false,ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);

                    // When the restored style shows statistics, they are recomputed from
                    // _DataTable and the statistics grid is shown and laid out again.
                    if (_ShowStatistic)
                    {
                        MyVELVETRO_Tools.FillStatistics(_DataTable, _Statistics, _StatisticFuncionts, _StatisticsSavedForRestore);
                        _StatisticdataGridView.Visible = true;
                        ShowStatisticGrid();

                    }

                    // The tree state is reset only when the collapse checkbox or level differs
                    // from the snapshot: everything collapses if the snapshot says collapsed, and
                    // otherwise the tree expands to the saved level.
                    if (checkBoxShowCollapsedTree.Checked != _ShowCollapsedTreeSaved || numericUpDownCollapsLevel.Value != _CollapsLevelSaved)
                    {
                        if (_ShowCollapsedTreeSaved)
                        {
                            _dataGridView.CollapseAll();
                        }
                        else
                        {
                            _dataGridView.ExpandToLevel(_CollapsLevelSaved);
                        }
                    }

                    return true;

                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reapplies the snapshot without closing. Four flags are copied back first; the others are
        /// refreshed by SetGridStyle's ref arguments. It uses the same empty, apply and refill
        /// order as loading a file.
        /// </summary>
        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ShowRowHeadeNumber = _ShowRowHeadeNumberSaved;
            _EvenRowBackColor = _EvenRowBackColorSaved;
            _TreeColumnName = _TreeColumnNameSaved;
            _ShowStatistic = _ShowStatisticSaved;

            SetEmptyStyle();
            MyVELVETRO_Tools.SetGridStyle(_dataGridView, _StatisticFuncionts, ref _ShowRowHeadeNumber, ref _EvenRowBackColor, ref _TreeColumnName, ref _ImageColumnNameForTreeColumn, ref  _ShowStatistic, Savedtyle, false, ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);
            FillPropertiesFromDatGridView();

        }

        private void clearFontAndColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEmptyStyle();
            FirstSelection();
        }

        /// <summary>
        /// Returns the grid to a plain state. Grid and background colours are copied from the
        /// editor's own tree grid, and font groups 1, 2 and 6 are reset. The option controls get
        /// fixed defaults only when the grid has rows, because the even-row sample reads row 0's
        /// background. Every column loses its header style and is unfrozen. Image and checkbox
        /// columns keep their default cell style; all other columns lose theirs.
        /// </summary>
        private void SetEmptyStyle()
        {

            _dataGridView.GridColor = treeGridView1.GridColor;
            _dataGridView.BackgroundColor = treeGridView1.BackgroundColor;
            FontNull(textBoxFontName1, textBoxFontSize1, checkBoxFontStrikeout1, checkBoxFontUnderline1, radioButtonFontRegular1, radioButtonFontBold1, radioButtonFontItalic1, radioButtonFontBoldItalic1, 1,0);
            FontNull(textBoxFontName2, textBoxFontSize2, checkBoxFontStrikeout2, checkBoxFontUnderline2, radioButtonFontRegular2, radioButtonFontBold2, radioButtonFontItalic2, radioButtonFontBoldItalic2, 2,0);
            FontNull(textBoxFontName6, textBoxFontSize6, checkBoxFontStrikeout6, checkBoxFontUnderline6, radioButtonFontRegular6, radioButtonFontBold6, radioButtonFontItalic6, radioButtonFontBoldItalic6, 6, 0);


            comboBox4.Text = "";

            if (_dataGridView.Rows.Count > 0)
            {
                checkBoxShowStatistic.Checked = false;
                checkBox4.Checked = true;
                checkBox9.Checked = true;


                numericUpDown1.Value = 23;
                comboBox2.Text = "NotSet";
                comboBox7.Text = "None";
                comboBoxBorderStyle2.Text = "None";
                comboBox5.Text = "None";

                numericUpDown8.Value = 22;
                _EvenRowBackColor = 0;
                checkBox3.Checked = false;
                checkBox5.Checked = false;
                numericUpDown2.Value = 41;
                comboBox6.Text = "Raised";
                comboBoxAutoSize3.Text = "None";
                textBoxColorEvenRowColor5.Text = "";
                Color Col = _dataGridView.Rows[0].DefaultCellStyle.BackColor;
                textBoxEvenRowColor5.BackColor = Col;
                SetColorToDataGridView(Col, 5, 0, 0);

            }

            for (int i = 0; i < _dataGridView.ColumnCount; i++)
            {
                _dataGridView.Columns[i].HeaderCell.Style = null;
                if (_dataGridView.Columns[i].GetType() != typeof(DataGridViewImageColumn) &&
                    _dataGridView.Columns[i].GetType() != typeof(DataGridViewCheckBoxColumn))
                {
                    _dataGridView.Columns[i].DefaultCellStyle = null;
                }
                _dataGridView.Columns[i].Frozen = false;
            }

            // Runs after every column has been unfrozen, so each column can be returned to its
            // natural position (DisplayIndex equal to its index) and made visible before frozen
            // and hidden styles are reapplied.
            for (int i = 0; i < _dataGridView.ColumnCount; i++)
            {
                _dataGridView.Columns[i].DisplayIndex = i;
                if (!_dataGridView.Columns[i].Visible)
                {
                    _dataGridView.Columns[i].Visible = true; 
                }
                
            }
            SetFrozenHideColumnsStyle(); 



            // Statistic functions are removed entirely, while a statistics table that had rows is
            // reduced to a single empty row.
            if (_StatisticFuncionts != null)
            {
                _StatisticFuncionts.Rows.Clear();
            }

            if (_Statistics != null)
            {
                if (_Statistics.Rows.Count > 0)
                {
                    _Statistics.Rows.Clear();
                    _Statistics.Rows.Add();
                }
            }


        }


        /// <summary>
        /// Applies the typed or chosen format string to every column GetSortedColumns returns; a
        /// null result means none are selected. It does nothing until the form is activated. If the
        /// assignment throws, the format is reset to empty.
        /// </summary>
        private void comboBox4_Validated(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            int[] i1;
            i1 = GetSortedColumns();

            if (i1 != null)
            {
                for (int i = 0; i < i1.Length; i++)
                {
                    try
                    {
                        _dataGridView.Columns[i1[i]].DefaultCellStyle.Format = comboBox4.Text.ToString();
                    }
                    catch
                    {
                        _dataGridView.Columns[i1[i]].DefaultCellStyle.Format = "";
                    }
                }
            }
        }

        /// <summary>
        /// Does the same as the Validated handler, so picking a format from the list takes effect
        /// without leaving the box.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            int[] i1;
            i1 = GetSortedColumns();

            if (i1 != null)
            {
                for (int i = 0; i < i1.Length; i++)
                {
                    try
                    {
                        _dataGridView.Columns[i1[i]].DefaultCellStyle.Format = comboBox4.Text.ToString();
                    }
                    catch
                    {
                        _dataGridView.Columns[i1[i]].DefaultCellStyle.Format = "";
                    }
                }
            }
        }

        /// <summary>
        /// Sets the null display text of the selected columns to the literal "NULL" when checked
        /// and clears it when unchecked.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            int[] i1;
            i1 = GetSortedColumns();

            if (i1 != null)
            {
                for (int i = 0; i < i1.Length; i++)
                {
                    if (checkBox2.Checked)
                    {
                        _dataGridView.Columns[i1[i]].DefaultCellStyle.NullValue = "NULL";
                    }
                    else
                    {
                        _dataGridView.Columns[i1[i]].DefaultCellStyle.NullValue = null;
                    }
                }
            }
        }

        public System.Windows.Forms.ComboBox comboBox { get; set; }
        public System.Windows.Forms.ComboBox McomboBox { get; set; }

        /// <summary>
        /// Shows or hides the statistics grid according to the checkbox and lays both grids out
        /// again. It is ignored before activation.
        /// </summary>
        private void checkBoxShowStatistic_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            _StatisticdataGridView.Visible = checkBoxShowStatistic.Checked;
            ShowStatisticGrid();
        }


        /// <summary>
        /// Divides the parent's height between the grids. With the statistics grid visible, the
        /// main grid becomes the parent height minus the statistics height minus 1, and the
        /// statistics grid sits at the bottom: a parent of 500 and statistics of 60 give a main
        /// grid of 439 and a statistics top of 440. When hidden, the main grid fills the parent
        /// less 2 pixels each way. Hidden columns are then reapplied.
        /// </summary>
        private void ShowStatisticGrid()
        {

            if (_StatisticdataGridView.Visible)
            {
                _dataGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                _dataGridView.Height = _dataGridView.Parent.Height - _StatisticdataGridView.Height - 1;
                _StatisticdataGridView.Top = _dataGridView.Parent.Height - _StatisticdataGridView.Height;
                _StatisticdataGridView.Visible = true;
            }
            else
            {
                _dataGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                _dataGridView.Height = _dataGridView.Parent.Height - 2;
                _dataGridView.Width = _dataGridView.Parent.Width - 2;
                _StatisticdataGridView.Visible = false;
            }

            HideNotVisibleColumns();
        }

        /// <summary>
        /// Picking a non-empty function while the statistics grid is hidden asks whether to show
        /// it. Yes sets the grid visible and ticks the checkbox, which also runs that checkbox's
        /// handler. The function is then stored for the field named in column 7 of each tree row
        /// GetColumns returns.
        /// </summary>
        private void comboBoxStatFunc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            DialogResult dlRes;
            if (!_StatisticdataGridView.Visible && comboBoxStatFunc.Text.ToString() != "")
            {
                dlRes = MessageBox.Show(MyVELVETRO_Tools.TranslateString("Would you like to show statistic?", MyDORVOTRO_Interface, "VELVETRO"),
                                           MyVELVETRO_Tools.TranslateString("Statistic grid is unvisible.", MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                if (dlRes == DialogResult.Yes)
                {
                    _StatisticdataGridView.Visible = true;
                    checkBoxShowStatistic.Checked = true;
                }
            }

            int[] i1;
            i1 = GetColumns();

            if (i1 != null)
            {
                for (int i = 0; i < i1.Length; i++)
                {

                    MyVELVETRO_Tools.SaveStatFuncForField(_StatisticFuncionts, treeGridView1.Rows[i1[i]].Cells[7].Value.ToString(), comboBoxStatFunc.Text.ToString());
                }
            }
        }

        private void toolStripComboBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads a style from a database through FormLoadSaveStyle. The CE connection is used when
        /// IsDBCe is set, the other connection when only IsDB is set, and nothing happens when
        /// neither is set. On OK, the loaded text goes through the usual empty-then-apply sequence.
        /// </summary>
        private void loadFromDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {


            FormLoadSaveStyle FormLoadSaveStyle;
            if (IsDBCe)
            {
                FormLoadSaveStyle = new FormLoadSaveStyle(false, StyleTypeENUM.GridStyle, StyleName, GriStyleXML, DBCeConnection, MyDORVOTRO_Interface);
            }
            else if (IsDB)
            {
                FormLoadSaveStyle = new FormLoadSaveStyle(false, StyleTypeENUM.GridStyle, StyleName, GriStyleXML, DBConnection, MyDORVOTRO_Interface);
            }
            else
            {
                return;
            }

            FormLoadSaveStyle.Owner = MyVELVETRO_Tools.GetParentForm(this);

            if (FormLoadSaveStyle.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetEmptyStyle();
                GriStyleXML = FormLoadSaveStyle.StyleForLoad;
                MyVELVETRO_Tools.SetGridStyle(_dataGridView, _StatisticFuncionts, ref _ShowRowHeadeNumber, ref _EvenRowBackColor, ref _TreeColumnName, ref _ImageColumnNameForTreeColumn, ref  _ShowStatistic, GriStyleXML,false, ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);

                // Brings the option controls in line with the flags SetGridStyle has just set.
                // Because this runs after activation, their change handlers may also run.
                checkBoxShowStatistic.Checked = _ShowStatistic;
                checkBoxShowCollapsedTree.Checked = _ShowCollapsedTree;
                numericUpDownCollapsLevel.Value = _CollapsLevel;
                checkBoxShowCheckBoxInGridPreview.Checked = _ShowCheckBoxInGridPreview;

                FillPropertiesFromDatGridView();
                ReorderColumns(0);
                ColoringHeaderAndFields();

                // Any exception while colouring is swallowed, so a bad colour value doesn't stop
                // _DataTable from being accepted or the hidden columns from being reapplied.
                try
                {
                    // Odd rows get the stored colour; zero means there is none. The loop runs to
                    // the data grid's row count.
                    if (_EvenRowBackColor != 0)
                    {
                        int i = 0;
                        for (i = 0; i < _dataGridView.Rows.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                _dataGridView.Rows[i].DefaultCellStyle.BackColor =System.Drawing.Color.FromArgb(_EvenRowBackColor);
                            }
                        }
                    }
                }
                catch
                {
                }

                _DataTable.AcceptChanges();
                HideNotVisibleColumns();

            }
        }

        /// <summary>
        /// Colours each tree row for a column in display order. For each display position i, the
        /// column whose DisplayIndex is i is found (0 if none matches), and tree row i +
        /// GridViewColumRows is coloured from it. With GridViewColumRows 6, the column shown first
        /// colours tree row 6.
        /// </summary>
        private void ColoringHeaderAndFields()
        {
            int nnrow = 0;
            for (int i = 0; i < _dataGridView.ColumnCount; i++)
            {
                nnrow = 0;
                for (int ii = 0; ii < _dataGridView.ColumnCount; ii++)
                {
                    if (i == _dataGridView.Columns[ii].DisplayIndex)
                    {
                        nnrow = ii;
                        break;
                    }
                }
                RealColoringHeaderAndFields(i + GridViewColumRows, nnrow);
            }

        }

        /// <summary>
        /// Tree cells 3 and 8 take the column's header background, and cell 9 takes its cell
        /// background, so the list previews each column's colours.
        /// </summary>
        private void RealColoringHeaderAndFields(int RowIndex, int SourceNumber)
        {
            treeGridView1.Rows[RowIndex].Cells[3].Style.BackColor = _dataGridView.Columns[SourceNumber].HeaderCell.Style.BackColor;
            treeGridView1.Rows[RowIndex].Cells[8].Style.BackColor = _dataGridView.Columns[SourceNumber].HeaderCell.Style.BackColor;
            treeGridView1.Rows[RowIndex].Cells[9].Style.BackColor = _dataGridView.Columns[SourceNumber].DefaultCellStyle.BackColor;
        }

    }


}
