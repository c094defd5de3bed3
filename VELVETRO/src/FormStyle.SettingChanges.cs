/*
 * Event handlers of the style form that copy each edited setting onto the main grid _dataGridView
 * and, when it is visible, onto _StatisticdataGridView. Column settings act on columns picked in
 * treeGridView1: GetSortedColumns maps the selected tree rows to grid column indexes through cells
 * 1 and 5, and single-column handlers read the index from cell 5 of the current tree row or from
 * numericUpDown5. Two flags block re-entry. Grid-wide handlers return while FormAlreadyActivated
 * is false, and column handlers return while SelectionChangedIsInProgreass is true; the code sets
 * these flags around its own changes to controls. Changes to visibility and display order unfreeze
 * the frozen block, make the change, then freeze the block again by the name of its last column.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;


namespace VELVETRO
{
	partial class FormStyle
    {



        private void comboBoxBorderStyle2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The early return keeps this handler from touching the grid while
            // FormAlreadyActivated is false. checkBox7's handler clears the flag for a moment so
            // it can reset its own box without running its logic again.
            if (!FormAlreadyActivated) return;
            MyVELVETRO_Tools.SetGrigBorderStyle(_dataGridView, comboBoxBorderStyle2.Text.ToString());
        }

        private void comboBoxAutoSize3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            // SetColumnAutoSize's result enables or disables numericUpDown4, the spinner whose
            // handler writes a column's Width directly, so a manual width can only be entered when
            // the chosen mode allows it.
            numericUpDown4.Enabled = MyVELVETRO_Tools.SetColumnAutoSize(_dataGridView, comboBoxAutoSize3.Text.ToString());
        }

        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            // Resizing applies to every row and can be slow, so the wait cursor is shown until the
            // new mode is in place.
            Cursor.Current = Cursors.WaitCursor;
            // Row auto sizing is switched off and the template height is set to 10 before the
            // chosen mode is applied, so the new mode starts from that baseline and not from the
            // heights the previous mode left.
            _dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
            _dataGridView.RowTemplate.Height = 10;        
            
            MyVELVETRO_Tools.SetRowAutoSize(_dataGridView, comboBox5.Text.ToString());

            Cursor.Current = Cursors.Default;
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            _dataGridView.RowHeadersVisible = checkBox3.Checked;

            if (_StatisticdataGridView.Visible)
                _StatisticdataGridView.RowHeadersVisible = checkBox3.Checked;

            // Row numbers are drawn only while row headers are shown, so hiding the headers also
            // turns numbering off. Unchecking checkBox5 runs its handler, but RowHeadersVisible is
            // already false by then, so that handler's block is skipped; numbering is therefore
            // cleared here.
            if (!checkBox3.Checked)
            {
                checkBox5.Checked = false;
                _ShowRowHeadeNumber = false;
                _dataGridView.EnableRowNumbering = false;
                _dataGridView.Refresh();
            }

        }

        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            MyVELVETRO_Tools.SetRowHeaderBorderStyle(_dataGridView, comboBox6.Text.ToString());
        }

        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            // int.Parse of the decimal's text succeeds only for whole values, so this relies on
            // the spinner having no decimal places.
            _dataGridView.RowHeadersWidth = int.Parse(numericUpDown2.Value.ToString());
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            // Checking numbering while headers are hidden first checks checkBox3. Its handler
            // makes the headers visible, so the block below then runs and turns numbering on.
            // Unchecking while headers are hidden does nothing, because checkBox3's handler has
            // already cleared the numbering state.
            if (checkBox5.Checked)
                if (!_dataGridView.RowHeadersVisible)
                    checkBox3.Checked = true;
            
            if (_dataGridView.RowHeadersVisible)
            {
                _ShowRowHeadeNumber = checkBox5.Checked;
                _dataGridView.EnableRowNumbering = _ShowRowHeadeNumber;
                _dataGridView.Refresh();
            }
        }

        private void linkLabel11_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the same box pair and arguments that the even-row text handler gives
            // SetColor.
            GetColor(textBoxColorEvenRowColor5, textBoxEvenRowColor5, 5, 0, 0);
        }

        private void textBoxColorEvenRowColor5_TextChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
           
            int lR;
            // A text of "0" is treated like an empty box, and text that isn't an int is ignored,
            // so partial typing never reaches the grid. For example, "-16777216" (the ARGB int of
            // opaque black) is stored in _EvenRowBackColor and then applied.
            string lText = textBoxColorEvenRowColor5.Text == "0" ? "" : textBoxColorEvenRowColor5.Text;
            if (lText != "" && int.TryParse(lText, out lR))
                try
                {
                    _EvenRowBackColor = int.Parse(textBoxColorEvenRowColor5.Text);
                    SetColor(textBoxColorEvenRowColor5, textBoxEvenRowColor5, 5, 0, 0);
                }
                catch (Exception lEx)
                {
                    MessageBox.Show(lEx.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // On failure the text is restored from the preview box's BackColor as an ARGB
                    // int. This raises TextChanged again with a value that parses.
                    textBoxColorEvenRowColor5.Text = textBoxEvenRowColor5.BackColor.ToArgb().ToString();
                }
        }

        private void textBoxColorForColor1_TextChanged(object sender, EventArgs e)
        {
            // Each handler pairs a number box with its preview box and passes fixed section and
            // slot arguments to SetColor. Sections 4 and 41 also pass the column chosen in
            // numericUpDown5, and the others pass 0. Unlike the even-row handler, these handlers
            // have no FormAlreadyActivated check, so they run on every text change.
            SetColor(textBoxColorForColor1, textBoxForColor1, 1, 1, 0);
        }

        private void textBoxColorBackColor1_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorBackColor1, textBoxBackColor1, 1, 2, 0);
        }

        private void textBoxColorForColor2_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorForColor2, textBoxForColor2, 2, 1, 0);
        }

        private void textBoxColorBackColor2_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorBackColor2, textBoxBackColor2, 2, 2, 0);
        }

        private void textBoxColorSelectionForeColor2_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorSelectionForeColor2, textBoxSelectionForeColor2, 2, 3, 0);
        }

        private void textBoxColorSelectionBackColor2_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorSelectionBackColor2, textBoxSelectionBackColor2, 2, 4, 0);
        }

        private void textBoxColorGridColor2_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorGridColor2, textBoxGridColor2, 2, 0, 0);
        }

        private void textBoxColorBackGround2_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorBackGround2, textBoxBackGround2, 2, 5, 0);
        }

        private void textBoxColorForColor4_TextChanged(object sender, EventArgs e)
        {
            // The column index comes from numericUpDown5 at the moment the text changes, so the
            // color goes to whichever column that spinner shows.
            SetColor(textBoxColorForColor4, textBoxForColor4, 4, 1, (int)numericUpDown5.Value);
        }

        private void textBoxColorBackColor4_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorBackColor4, textBoxBackColor4, 4, 2, (int)numericUpDown5.Value);
        }

        private void textBoxColorForColor4_1_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorForColor4_1, textBoxForColor4_1, 41, 1, (int)numericUpDown5.Value);
        }

        private void textBoxColorBackColor4_1_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorBackColor4_1, textBoxBackColor4_1, 41, 2, (int)numericUpDown5.Value);
        }

        private void textBoxColorSelectionForeColor4_1_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorSelectionForeColor4_1, textBoxSelectionForeColor4_1, 41, 3, (int)numericUpDown5.Value);
        }

        private void textBoxColorSelectionBackColor4_1_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorSelectionBackColor4_1, textBoxSelectionBackColor4_1, 41, 4, (int)numericUpDown5.Value);
        }

        private void textBoxColorForColor6_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorForColor6, textBoxForColor6, 6, 1, 0);
        }

        private void textBoxColorBackColor6_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorBackColor6, textBoxBackColor6, 6, 2, 0);
        }

        private void textBoxColorSelectionForeColor6_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorSelectionForeColor6, textBoxSelectionForeColor6, 6, 3, 0);
        }

        private void textBoxColorSelectionBackColor6_TextChanged(object sender, EventArgs e)
        {
            SetColor(textBoxColorSelectionBackColor6, textBoxSelectionBackColor6, 6, 4, 0);
        }

        /// <summary>
        /// Removes the font and style settings of one section from the grid, clears the font
        /// controls passed in, and then reloads the form's values from the grid through
        /// FillPropertiesFromDatGridView. A TabIndex outside the cases below changes nothing on the
        /// grid but still clears the controls. Any exception is swallowed, which can leave the
        /// controls partly reset.
        /// </summary>
        private void FontNull(TextBox pNameBox, TextBox pSizeBox, CheckBox pStrikeout, CheckBox pUnderline,
            RadioButton pRegular, RadioButton pBold, RadioButton pItalic, RadioButton pBoldItalic, int TabIndex, int dataGridViewColrIndex)

        {
            try
            {
                // The grid's styles get a fresh default (a new grid's), which is what .NET gives for
                // null; Mono keeps null, and the grid's next paint throws.
                switch (TabIndex)
                {
                    case 1:
                        _dataGridView.ColumnHeadersDefaultCellStyle = new DataGridView().ColumnHeadersDefaultCellStyle;
                        break;
                    case 2:
                        _dataGridView.RowsDefaultCellStyle = new DataGridViewCellStyle();
                        break;
                    case 4:
                        // Only the tree rows that GetSortedColumns keeps are affected. A null
                        // result means it has already shown an error, so no header style is
                        // touched.
                        int[] lSortedIndexes = GetSortedColumns();
                        if (lSortedIndexes != null)
                        {
                            for (int i = 0; i < lSortedIndexes.Length; i++)
                            {
                                _dataGridView.Columns[lSortedIndexes[i]].HeaderCell.Style = null;
                            }
                        }
                        break;
                    case 41:
                        lSortedIndexes = GetSortedColumns();
                        if (lSortedIndexes != null)
                        {
                            for (int i = 0; i < lSortedIndexes.Length; i++)
                            {
                                // Image columns are skipped when clearing the style of each
                                // selected column.
                                if (_dataGridView.Columns[lSortedIndexes[i]].GetType() != typeof(DataGridViewImageColumn))
                                     _dataGridView.Columns[lSortedIndexes[i]].DefaultCellStyle = null;
                            }
                        }

                            // Each step has its own try, so a failing font reset doesn't stop the
                            // style reset, and neither failure reaches the outer catch.
                            try
                        {
                            _dataGridView.Columns[dataGridViewColrIndex].DefaultCellStyle.Font = null;
                        }
                        catch { }
                        try
                        {
                            _dataGridView.Columns[dataGridViewColrIndex].DefaultCellStyle = null;
                        }
                        catch { }
                        break;
                    case 6:
                        _dataGridView.RowHeadersDefaultCellStyle = new DataGridView().RowHeadersDefaultCellStyle;
                        break;

                }
                // The controls are cleared after the grid has changed, so the reload that follows
                // shows the values the grid now has.
                pNameBox.Font = null;
                pNameBox.Text = "";
                pSizeBox.Text = "";
                pStrikeout.Checked = false;
                pUnderline.Checked = false;
                pRegular.Checked = false;
                pBold.Checked = false;
                pItalic.Checked = false;
                pBoldItalic.Checked = false;
                FillPropertiesFromDatGridView();
            }
            catch { }
        }

        /// <summary>
        /// Returns the name of the frozen column with the highest DisplayIndex, or "" when no
        /// column is frozen. For example, A at display 0 frozen, B at display 1 frozen and C at
        /// display 2 not frozen gives "B". The callers keep this name so they can rebuild the
        /// frozen block after moving or hiding columns.
        /// </summary>
        private string GetLastFrozenColumnName()
        {
            string lLastFrozenColumnName = "";
            int lLastFrozenColumnDisplayIndex = -1;
            for (int i = 0; i < _dataGridView.Columns.Count; i++)
            {
                if (_dataGridView.Columns[i].Frozen)
                    if (_dataGridView.Columns[i].DisplayIndex > lLastFrozenColumnDisplayIndex)
                    {
                        lLastFrozenColumnName = _dataGridView.Columns[i].Name;
                        lLastFrozenColumnDisplayIndex = _dataGridView.Columns[i].DisplayIndex;
                    }
            }
            return lLastFrozenColumnName;
        }

        /// <summary>
        /// Only the first frozen column in display order is unfrozen. The grid keeps frozen
        /// columns as a block on the left, so unfreezing one also releases those displayed after
        /// it.
        /// </summary>
        private void ClearFrozenColumnIndex()
        {
            for (int i = 0; i < _dataGridView.Columns.Count; i++)
            {
                if (_dataGridView.Columns[i].Frozen && _dataGridView.Columns[i].DisplayIndex == 0)
                {
                    _dataGridView.Columns[i].Frozen = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Freezes the first column whose Name matches. Setting Frozen on a column also freezes
        /// every column displayed to its left, so this one assignment restores the whole block. The
        /// callers only call this when the name is not "".
        /// </summary>
        private void SetFrozenColumnIndex(string LastFrozenColumnName)
        {
            for (int i = 0; i < _dataGridView.Columns.Count; i++)
            {
                if (_dataGridView.Columns[i].Name == LastFrozenColumnName)
                {
                    _dataGridView.Columns[i].Frozen = true;
                    break;
                }
            }
        }

        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            // The guard stops this handler from acting while Fill_4_TabValues loads the tab's
            // controls.
            if (SelectionChangedIsInProgreass) return;

            try
            {
                if (checkBox6.Checked)
                {
                    // Checking freezes only the column of the current tree row. Its grid index is
                    // the number held in cell 5 of that row.
                    _dataGridView.Columns[int.Parse(treeGridView1.Rows[treeGridView1.CurrentCell.RowIndex].Cells[5].Value.ToString())].Frozen = checkBox6.Checked;

                    if (_StatisticdataGridView.Visible)
                        _StatisticdataGridView.Columns[int.Parse(treeGridView1.Rows[treeGridView1.CurrentCell.RowIndex].Cells[5].Value.ToString())].Frozen = checkBox6.Checked;
				}
                else
                {
                    // Unchecking unfreezes every column whose tree row has 4 in cell 4, not only
                    // the current one.
                    for (int g = 0; g < treeGridView1.Rows.Count; g++)
                    {
                        if (int.Parse(treeGridView1.Rows[g].Cells[4].Value.ToString()) == 4)
                        {
                            _dataGridView.Columns[int.Parse(treeGridView1.Rows[g].Cells[5].Value.ToString())].Frozen = false;

                            if (_StatisticdataGridView.Visible)
                                _StatisticdataGridView.Columns[int.Parse(treeGridView1.Rows[g].Cells[5].Value.ToString())].Frozen = false;
                        }

                    }

                }
                // ReorderColumns runs after both branches, with the display position from
                // numericUpDown3.
                ReorderColumns((int)numericUpDown3.Value);
            }
            catch (Exception lEx)
            {
                MessageBox.Show(lEx.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // The tab is reloaded with the guard flag set, so the controls show the grid's
                // real state again and their handlers don't run while they are refilled.
                SelectionChangedIsInProgreass = true;
                Fill_4_TabValues(treeGridView1.CurrentCell.RowIndex);
                SelectionChangedIsInProgreass = false;
            }
        }

        /// <summary>
        /// Returns the tree row index of each selected cell, in SelectedCells order. Several
        /// selected cells in one row give that row's index more than once.
        /// </summary>
        private int[] GetColumns()
        {

            int[] Selecteditems;
            int count = treeGridView1.GetCellCount(DataGridViewElementStates.Selected);
            Selecteditems = new int[count];
            for (int i = 0; i < count; i++)
            {

                Selecteditems[i] = treeGridView1.SelectedCells[i].RowIndex;
            }
            return Selecteditems;
        }

        /// <summary>
        /// Maps the selected tree cells to grid column indexes and returns them in descending
        /// order. It returns null after showing an error if parsing fails.
        /// </summary>
        private int[] GetSortedColumns()
        {
            int[] Selecteditems;
            try
            {
                int count = treeGridView1.GetCellCount(DataGridViewElementStates.Selected);
                Selecteditems = new int[count];
                for (int i = 0; i < count; i++)
                {
                    Selecteditems[i] = -1;
                    // Only rows whose cell 1 holds 6 give a column index, taken from cell 5. Every
                    // other row is marked -1.
                    if (int.Parse(treeGridView1.Rows[treeGridView1.SelectedCells[i].RowIndex].Cells[1].Value.ToString()) == 6)
                        Selecteditems[i] = int.Parse(treeGridView1.Rows[treeGridView1.SelectedCells[i].RowIndex].Cells[5].Value.ToString());

                }


                // An exchange sort in descending order moves every -1 to the end. For example, [3,
                // -1, 7] becomes [7, 3, -1].
                for (int i = 0; i < count; i++)
                {
                    for (int e = i + 1; e < count; e++)
                    {
                        if (Selecteditems[e] > Selecteditems[i])
                        {
                            int swap = Selecteditems[i];
                            Selecteditems[i] = Selecteditems[e];
                            Selecteditems[e] = swap;

                        }

                    }
                }
                // The array is cut at the first -1, so [7, 3, -1] becomes [7, 3]. When no -1 is
                // present, IndexOf returns -1 and the array keeps its length. Several selected
                // cells in one row can still leave the same index twice.
                int lValidCount = Array.IndexOf(Selecteditems, -1);
                if (lValidCount >= 0)
                    Array.Resize(ref Selecteditems, lValidCount);
            }
            catch (Exception lEx)
            {
                MessageBox.Show(lEx.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                SelectionChangedIsInProgreass = true;
                Fill_4_TabValues(treeGridView1.CurrentCell.RowIndex);
                SelectionChangedIsInProgreass = false;
                return null;
            }

            return Selecteditems;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (SelectionChangedIsInProgreass) return;
            string LastFrozenColumnName = GetLastFrozenColumnName();


            int[] Selecteditems = GetSortedColumns();
            // The list is split on commas without trimming, so an entry only matches a column name
            // written exactly the same.
            string[] lFieldsManaged = FieldsManagedFromDPCC.Split(',');
            

            if (Selecteditems != null)
            {
                // All selected columns are checked before any is changed. If one of them is
                // managed elsewhere, the box is set back under the guard flag and nothing is
                // applied.
                for (int i = 0; i < Selecteditems.Length; i++)
                {
                    if (FieldExistsInLimitationList(_dataGridView.Columns[Selecteditems[i]].Name, lFieldsManaged)) 
                    {
                        DialogResult result = MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Column</T> [" + _dataGridView.Columns[Selecteditems[i]].HeaderText + "]\n <T>For Show/Hide this field use corresponding check box in [Date/Period, Currency, Cost centre/unit] object.</T>", MyDORVOTRO_Interface, "VELVETRO"), 
                            MyVELVETRO_Tools.TranslateString("Ignore set value", MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                        SelectionChangedIsInProgreass = true;
                        checkBox1.Checked = !checkBox1.Checked;
                        SelectionChangedIsInProgreass = false;
                        return;                    
                    }
                }
                // The frozen block is released before the visibility changes and rebuilt
                // afterwards from the saved name, so the frozen range ends at the same column.
                if (LastFrozenColumnName != "")
                    ClearFrozenColumnIndex();

                for (int i = 0; i < Selecteditems.Length; i++)
                {
                    _dataGridView.Columns[Selecteditems[i]].Visible = checkBox1.Checked;

                    if (_StatisticdataGridView.Visible)
                        _StatisticdataGridView.Columns[Selecteditems[i]].Visible = checkBox1.Checked;
                }
                if (LastFrozenColumnName != "")
                    SetFrozenColumnIndex(LastFrozenColumnName);
            }

            // Reordering and focusing run even when GetSortedColumns returned null.
            ReorderColumns((int)numericUpDown3.Value);

            FocusOn_dataGridViewColumn_currentColumn();
               

        }

        /// <summary>
        /// An exact, case-sensitive linear match of FieldName against the list entries.
        /// </summary>
        private bool FieldExistsInLimitationList(string FieldName, string[] lFieldsManaged)
        {
            
            if (lFieldsManaged.Length > 0)
            {
                for (int i = 0; i < lFieldsManaged.Length; i++)
                {
                    if (lFieldsManaged[i] == FieldName)
                        return true;
                }
            }

            return false;
        }

        private void numericUpDown4_ValueChanged(object sender, EventArgs e)
        {
            if (SelectionChangedIsInProgreass) return;
            // Sets the width of the column held in cell 5 of the current tree row. This handler
            // runs only when SelectionChangedIsInProgreass is false.
            _dataGridView.Columns[int.Parse(treeGridView1.Rows[treeGridView1.CurrentCell.RowIndex].Cells[5].Value.ToString())].Width = (int)numericUpDown4.Value;

        }

        private void numericUpDown3_ValueChanged(object sender, EventArgs e)
        {

            if (SelectionChangedIsInProgreass) return;
            string LastFrozenColumnName = GetLastFrozenColumnName();
            try
            {
                if (_dataGridView.FirstDisplayedCell != null)
                {
                    DataGridViewCell lDataGridViewCell = _dataGridView.FirstDisplayedCell;
                    int lDisplayedCellIndexColDisplayIndex = lDataGridViewCell.ColumnIndex;
                }
                // With no column in the scrolling area there is nothing to scroll back to, so the
                // move is skipped.
                if (_dataGridView.FirstDisplayedScrollingColumnIndex == -1) return;

                int lCurrentCellDisplayIndex1 = _dataGridView.Columns[_dataGridView.FirstDisplayedScrollingColumnIndex].DisplayIndex;


                // Visibility is read before the move, and the grid scrolls to the moved column
                // only when it is visible.
                bool Visible = _dataGridView.Columns[int.Parse(numericUpDown5.Value.ToString())].Visible;

                // The frozen block is released before the DisplayIndex change and rebuilt
                // afterwards, as in checkBox1's handler.
                if (LastFrozenColumnName != "")
                    ClearFrozenColumnIndex();                

                _dataGridView.Columns[int.Parse(numericUpDown5.Value.ToString())].DisplayIndex = (int)numericUpDown3.Value;
                if (Visible)
                    _dataGridView.FirstDisplayedScrollingColumnIndex = _dataGridView.Columns[int.Parse(numericUpDown5.Value.ToString())].Index;
                
				if (LastFrozenColumnName != "")
                    SetFrozenColumnIndex(LastFrozenColumnName);

                ReorderColumns((int)numericUpDown3.Value);

                // The statistic grid copies the new order only after the main grid's order is
                // final.
                ReorderStatisticColumns();
            }
            catch (Exception lEx)
            {
                MessageBox.Show(lEx.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                SelectionChangedIsInProgreass = true;
                Fill_4_TabValues(treeGridView1.CurrentCell.RowIndex);
                SelectionChangedIsInProgreass = false;
            }
        }

        /// <summary>
        /// Gives each visible column of the statistic grid the same DisplayIndex as the main-grid
        /// column with the same index. It assigns display positions in ascending order, so later
        /// assignments don't shift positions already set. Hidden columns keep whatever position
        /// results.
        /// </summary>
        private void ReorderStatisticColumns()
        {
            if (!_StatisticdataGridView.Visible) return;
            for (int dIndex = 0; dIndex < _dataGridView.ColumnCount; dIndex++)
            {

                for (int col = 0; col < _dataGridView.ColumnCount; col++)
                {
                    if (_dataGridView.Columns[col].DisplayIndex == dIndex && _dataGridView.Columns[col].Visible)
                    {
                        _StatisticdataGridView.Columns[col].DisplayIndex = dIndex;
                    }
                }
            }
            // The statistic grid's current cell (row 0) and horizontal scroll follow the main
            // grid. Failures here are ignored, for example when the statistic grid has no rows.
            if (_dataGridView.CurrentCell != null)
            {
                try
                {
                    _StatisticdataGridView.CurrentCell = _StatisticdataGridView.Rows[0].Cells[_dataGridView.CurrentCell.ColumnIndex];
                    _StatisticdataGridView.FirstDisplayedScrollingColumnIndex = _dataGridView.FirstDisplayedScrollingColumnIndex;
                }
                catch 
                {
                
                }
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectionChangedIsInProgreass) return;
            int[] Selecteditems = GetSortedColumns();
            if (Selecteditems != null)
            {
                for (int i = 0; i < Selecteditems.Length; i++)
                {
                    // Alignment goes to the header cell style of each selected column. comboBox3's
                    // handler below does the same for cell styles.
                    MyVELVETRO_Tools.SetAlignmentTo_dataGridView(_dataGridView.Columns[Selecteditems[i]].HeaderCell.Style, comboBox1.Text.ToString());
                }
            }


        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectionChangedIsInProgreass) return;
            int[] Selecteditems = GetSortedColumns();
            if (Selecteditems != null)
            {
                for (int i = 0; i < Selecteditems.Length; i++)
                {
                    MyVELVETRO_Tools.SetAlignmentTo_dataGridView(_dataGridView.Columns[Selecteditems[i]].DefaultCellStyle, comboBox3.Text.ToString());
                }
            }
        }

        private void comboBoxImageLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only image columns take a layout. The combo text must be a
            // DataGridViewImageCellLayout name, or Enum.Parse throws.
            if (_dataGridView.Columns[(int)numericUpDown5.Value] is DataGridViewImageColumn)
                ((DataGridViewImageColumn)_dataGridView.Columns[(int)numericUpDown5.Value]).ImageLayout = (DataGridViewImageCellLayout)Enum.Parse(typeof(DataGridViewImageCellLayout), comboBoxImageLayout.Text);

        }

        private void numericUpDown6_ValueChanged(object sender, EventArgs e)
        {
            _currentRow = (int)numericUpDown6.Value;
            // Moves the current cell without a range check. numericUpDown6_ValueChanged_1 does the
            // same with a range check.
            _dataGridView.CurrentCell =  _dataGridView.Rows[_currentRow].Cells[_currentColumn];
        }

        private void checkBox8_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            // Wrapping changes row heights only when rows auto size. Answering Yes sets comboBox5,
            // whose handler applies the new mode. The wrap setting below is applied whatever the
            // answer.
            if (checkBox8.Checked && comboBox5.Text.ToString() == "None")
            {
                DialogResult res = MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>To show effect of this setting you have to set [auto size] = [DisplayedCellsExceptHeaders] in section [Row].</T>\n\n<T>Set appropriate auto size?</T>", typeof(DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface), MyVELVETRO_Tools.TranslateString("Attention!",typeof(DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                           
                 if(res == DialogResult.Yes)
                      comboBox5.Text = "DisplayedCellsExceptHeaders";
            }
            int[] Selecteditems = GetSortedColumns();
            if (Selecteditems != null)
            {
                for (int i = 0; i < Selecteditems.Length; i++)
                {
                    if (checkBox8.Checked)
                    {
                        _dataGridView.Columns[Selecteditems[i]].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                    }
                    else
                    {
                        // NotSet lets the column inherit the wrap mode from the grid's default
                        // styles, instead of forcing no wrapping.
                        _dataGridView.Columns[Selecteditems[i]].DefaultCellStyle.WrapMode = DataGridViewTriState.NotSet;
                    }
                }
            }
        }

        private void checkBox7_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            // Turning the tree on requires an auto-increment field in _FieldTable and both
            // ParentID and Level columns in _DataTable. Turning it off skips these checks.
            if (checkBox7.Checked)
            {

                int lIndex = MyORIS_Tools.FindInDataTable(_FieldTable, "IsAutoIncrement", "True", 0, false);
                if (lIndex == -1)
                {
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Can not find [Auto increment] field in view fields description.</T>\n", MyDORVOTRO_Interface, "VELVETRO") +
                        MyVELVETRO_Tools.TranslateString("Table name:", MyDORVOTRO_Interface, "VELVETRO") + TableName + MyVELVETRO_Tools.TranslateString("\n <T>[Show tree] value will be False.</T>", MyDORVOTRO_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Ignore set value", MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    // FormAlreadyActivated is cleared while the box is unchecked, so the handler
                    // called again by that change returns at once.
                    FormAlreadyActivated = false;
                    checkBox7.Checked = false;
                    FormAlreadyActivated = true;
                    return;
                }

                bool lHasParentIDField = false;
                bool lHasLevelField = false;

                foreach (DataColumn lColumn in _DataTable.Columns)
                {
                    if (lColumn.ColumnName.ToString() == "ParentID") lHasParentIDField = true;
                    if (lColumn.ColumnName.ToString() == "Level") lHasLevelField = true;
                }
                if (!lHasParentIDField || !lHasLevelField)
                {
                    MessageBox.Show((!lHasParentIDField ? MyVELVETRO_Tools.TranslateString("<T>Can not find [ParentID] field in view fields description.</T>\n", MyDORVOTRO_Interface, "VELVETRO") : "") +
                                    (!lHasLevelField ? MyVELVETRO_Tools.TranslateString("<T>Can not find [Level] field in view fields description.</T>\n", MyDORVOTRO_Interface, "VELVETRO") : "") +
                        MyVELVETRO_Tools.TranslateString("Table name:", MyDORVOTRO_Interface, "VELVETRO") + TableName + MyVELVETRO_Tools.TranslateString(" \n <T>[Show tree] value will be False.</T>", MyDORVOTRO_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Ignore set value", MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    FormAlreadyActivated = false;
                    checkBox7.Checked = false;
                    FormAlreadyActivated = true;

                    return;
                }
            }

            MessageBox.Show(MyVELVETRO_Tools.TranslateString("Changing of this property value will have an effect after reopening the grid.", MyDORVOTRO_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

            // _TreeColumnName becomes the current tree row's grid column name while the box is
            // checked, and is emptied otherwise.
            int selectedIndex = treeGridView1.CurrentCell.RowIndex;
            _TreeColumnName = "";
            if (checkBox7.Checked)
            {
                int DataGridViewColunIndex = int.Parse(treeGridView1.Rows[selectedIndex].Cells[5].Value.ToString());
                _TreeColumnName = _dataGridView.Columns[DataGridViewColunIndex].Name.ToString();
            }
        }

        private void numericUpDown8_ValueChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            Cursor.Current = Cursors.WaitCursor;
            _dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
            // If setting the text changes the selection, comboBox5's handler resets the rows
            // before the loop below sets the fixed height. In the other order it would overwrite
            // these heights.
            comboBox5.Text = "None";
            _dataGridView.AllowUserToResizeRows = true;
  
            // Every existing row gets the height, so rows added later use the template height
            // instead.
            foreach (DataGridViewRow row in _dataGridView.Rows)
            {
                row.Height =  (int)numericUpDown8.Value;
            }

            Cursor.Current = Cursors.Default;
        }

        private void numericUpDown6_ValueChanged_1(object sender, EventArgs e)
        {
            try
            {
                _currentRow = (int)numericUpDown6.Value;
                // An index out of range is clamped to the last row. Writing numericUpDown6.Value
                // raises ValueChanged again with an index in range, which then moves the current
                // cell and calls FillGriFieldValues. Any exception is swallowed.
                if (_currentRow >= 0 && _currentRow < _dataGridView.Rows.Count)
                {
                    _dataGridView.CurrentCell = _dataGridView.Rows[_currentRow].Cells[_currentColumn];
                    FillGriFieldValues();
                }
                else
                {
                    _currentRow = _dataGridView.Rows.Count - 1;
                    numericUpDown6.Value = _dataGridView.Rows.Count - 1;
                }
            }
            catch { }
        }



	}




}
