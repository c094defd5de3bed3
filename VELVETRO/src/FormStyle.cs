/*
 * Backs a style editor for a DataGridView. It builds a DataTable of style categories with one
 * child entry per grid column in display order, binds that table to a tree grid, and copies the
 * grid's current fonts, colors, sizes and modes into the editor's controls. ReorderColumns
 * rewrites the per-column entries in place after columns move, marks frozen columns bold and
 * hidden ones gray, and refreshes each entry's value preview from the current row. FillStyleTypes
 * must run before ReorderColumns and FillGriFieldValues, because it adds the table's columns and
 * sets GridViewColumRows, the offset both rely on. The flags FormAlreadyActivated and
 * SelectionChangedIsInProgreass are shared with the selection handlers so that moving the current
 * cell in code does not re-enter the selection logic.
 */
using GalmeBex;
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TreeGridViewLib;
using DevExpress.XtraPrinting;

namespace VELVETRO
{
    public partial class FormStyle : Form
    {
        /// <summary>
        /// Copies every style setting of _dataGridView into its editor control, one group at a
        /// time: grid options, column header, rows, then row header. All of it runs inside one try
        /// with an empty catch, so the first exception ends the copy and leaves the remaining
        /// controls with whatever they showed before.
        /// </summary>
        private void FillPropertiesFromDatGridView()
        {
            try
            {
                SetFontPropertiesFromDatGridView(_dataGridView.Font, textBoxFontName0, textBoxFontSize0, checkBoxFontStrikeout0, checkBoxFontUnderline0, radioButtonFontRegular0, radioButtonFontBold0, radioButtonFontItalic0, radioButtonFontBoldItalic0, textBoxFontType0);
                checkBoxShowStatistic.Checked = _StatisticdataGridView.Visible;
                checkBoxShowCollapsedTree.Checked = _ShowCollapsedTree;
                numericUpDownCollapsLevel.Value = _CollapsLevel;
                checkBoxShowCheckBoxInGridPreview.Checked = _ShowCheckBoxInGridPreview;

                if (_dataGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                { checkBoxFullRowSelect.Checked = true; }
                else
                { checkBoxFullRowSelect.Checked = false; }

                checkBox4.Checked = _dataGridView.ColumnHeadersVisible;

                // The box is cleared first, so any copy mode other than
                // EnableAlwaysIncludeHeaderText shows as unchecked.
                checkBox9.Checked = false;
                if (_dataGridView.ClipboardCopyMode == DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText)
                {
                    checkBox9.Checked = true;
                }

                SetFontPropertiesFromDatGridView(_dataGridView.ColumnHeadersDefaultCellStyle.Font, textBoxFontName1, textBoxFontSize1, checkBoxFontStrikeout1, checkBoxFontUnderline1, radioButtonFontRegular1, radioButtonFontBold1, radioButtonFontItalic1, radioButtonFontBoldItalic1, textBoxFontType1);
                comboBox2.Text = _dataGridView.ColumnHeadersDefaultCellStyle.Alignment.ToString();
                numericUpDown1.Value = _dataGridView.ColumnHeadersHeight;

                comboBox7.Text = _dataGridView.ColumnHeadersBorderStyle.ToString();
                comboBox8.Text = _dataGridView.ColumnHeadersHeightSizeMode.ToString();

                SetColorFromDataGridView(_dataGridView.ColumnHeadersDefaultCellStyle.ForeColor, textBoxColorForColor1, textBoxForColor1);
                SetColorFromDataGridView(_dataGridView.ColumnHeadersDefaultCellStyle.BackColor, textBoxColorBackColor1, textBoxBackColor1);

                SetFontPropertiesFromDatGridView(_dataGridView.RowsDefaultCellStyle.Font, textBoxFontName2, textBoxFontSize2, checkBoxFontStrikeout2, checkBoxFontUnderline2, radioButtonFontRegular2, radioButtonFontBold2, radioButtonFontItalic2, radioButtonFontBoldItalic2, textBoxFontType2);

                // An unset row style color is Color.Empty, whose ToArgb() is 0. Such a color
                // clears the text box and swatch instead of showing a color. The same test repeats
                // for back, selection fore and selection back colors, while the background, grid
                // and row-header colors are always shown.
                if (_dataGridView.RowsDefaultCellStyle.ForeColor.ToArgb() != 0)
                { SetColorFromDataGridView(_dataGridView.RowsDefaultCellStyle.ForeColor, textBoxColorForColor2, textBoxForColor2); }
                else
                { EmptyColorFromDataGridView(textBoxColorForColor2, textBoxForColor2); }

                if (_dataGridView.RowsDefaultCellStyle.BackColor.ToArgb() != 0)
                { SetColorFromDataGridView(_dataGridView.RowsDefaultCellStyle.BackColor, textBoxColorBackColor2, textBoxBackColor2); }
                else
                { EmptyColorFromDataGridView(textBoxColorBackColor2, textBoxBackColor2); }

                if (_dataGridView.RowsDefaultCellStyle.SelectionForeColor.ToArgb() != 0)
                { SetColorFromDataGridView(_dataGridView.RowsDefaultCellStyle.SelectionForeColor, textBoxColorSelectionForeColor2, textBoxSelectionForeColor2); }
                else
                { EmptyColorFromDataGridView(textBoxColorSelectionForeColor2, textBoxSelectionForeColor2); }

                if (_dataGridView.RowsDefaultCellStyle.SelectionBackColor.ToArgb() != 0)
                { SetColorFromDataGridView(_dataGridView.RowsDefaultCellStyle.SelectionBackColor, textBoxColorSelectionBackColor2, textBoxSelectionBackColor2); }
                else
                { EmptyColorFromDataGridView(textBoxColorSelectionBackColor2, textBoxSelectionBackColor2); }

                SetColorFromDataGridView(_dataGridView.BackgroundColor, textBoxColorBackGround2, textBoxBackGround2);
                SetColorFromDataGridView(_dataGridView.GridColor, textBoxColorGridColor2, textBoxGridColor2);

                comboBoxBorderStyle2.Text = _dataGridView.CellBorderStyle.ToString();
                comboBoxAutoSize3.Text = _dataGridView.AutoSizeColumnsMode.ToString();

                // FillStyleTypes limits this control to the range 0 to RowCount - 1. The row
                // height is read only when the grid has a current row.
                numericUpDown6.Value = _currentRow;
                if (_dataGridView.CurrentRow != null)
                {
                    numericUpDown8.Value = _dataGridView.CurrentRow.Height;
                }

                comboBox5.Text = _dataGridView.AutoSizeRowsMode.ToString();

                // _EvenRowBackColor holds a packed ARGB integer. The raw number goes into the text
                // box, and a swatch is painted only when it is non-zero, so 0 leaves the swatch
                // unchanged.
                textBoxColorEvenRowColor5.Text = _EvenRowBackColor.ToString(); ;
                if (_EvenRowBackColor != 0)
                {
                    textBoxEvenRowColor5.BackColor = Color.FromArgb(_EvenRowBackColor);
                }

                checkBox3.Checked = _dataGridView.RowHeadersVisible;
                comboBox6.Text = _dataGridView.RowHeadersBorderStyle.ToString();
                numericUpDown2.Value = _dataGridView.RowHeadersWidth;
                checkBox5.Checked = _ShowRowHeadeNumber;

                SetFontPropertiesFromDatGridView(_dataGridView.RowHeadersDefaultCellStyle.Font, textBoxFontName6, textBoxFontSize6, checkBoxFontStrikeout6, checkBoxFontUnderline6, radioButtonFontRegular6, radioButtonFontBold6, radioButtonFontItalic6, radioButtonFontBoldItalic6, textBoxFontType6);
                SetColorFromDataGridView(_dataGridView.RowHeadersDefaultCellStyle.ForeColor, textBoxColorForColor6, textBoxForColor6);
                SetColorFromDataGridView(_dataGridView.RowHeadersDefaultCellStyle.BackColor, textBoxColorBackColor6, textBoxBackColor6);
                SetColorFromDataGridView(_dataGridView.RowHeadersDefaultCellStyle.SelectionForeColor, textBoxColorSelectionForeColor6, textBoxSelectionForeColor6);
                SetColorFromDataGridView(_dataGridView.RowHeadersDefaultCellStyle.SelectionBackColor, textBoxColorSelectionBackColor6, textBoxSelectionBackColor6);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The parameter order is Regular, Bold, Italic, BoldItalic, and callers pass the buttons
        /// in that same order.
        /// </summary>
        private void SetFontPropertiesFromDatGridView(Font pFont, TextBox pNameBox, TextBox pSizeBox, CheckBox pStrikeout, CheckBox pUnderline, RadioButton pRegular, RadioButton pBold, RadioButton pItalic, RadioButton pBoldItalic, TextBox FontType)
        {
            // With a font, the name, size, strikeout and underline are copied, and one of the four
            // style buttons is chosen. Without a font, every control in the group is cleared.
            if (pFont != null)
            {
                pNameBox.Text = pFont.Name;
                try
                {
                    pSizeBox.Text = pFont.Size.ToString();
                }
                catch
                {
                }
                pStrikeout.Checked = pFont.Strikeout;
                pUnderline.Checked = pFont.Underline;

                // Regular is set as the default before the Bold/Italic combination is tested, so a
                // plain font ends with only Regular checked by this code.
                pRegular.Checked = true;


                if (pFont.Bold && pFont.Italic)
                {
                    pBoldItalic.Checked = pFont.Bold;
                }
                else if (pFont.Bold)
                {
                    pBold.Checked = pFont.Bold;
                }
                else if (pFont.Italic)
                {
                    pItalic.Checked = pFont.Italic;
                }

                // The four checks run in the order Regular, Italic, Bold, BoldItalic, and each one
                // overwrites the label, so the last checked button wins. For a bold italic font,
                // Regular and BoldItalic are both set above, and the label ends as the BoldItalic
                // button's text.
                if (pRegular.Checked == true) { FontType.Text = pRegular.Text; }
                if (pItalic.Checked == true) { FontType.Text = pItalic.Text; }
                if (pBold.Checked == true) { FontType.Text = pBold.Text; }
                if (pBoldItalic.Checked == true) { FontType.Text = pBoldItalic.Text; }
            }
            else
            {
                // A null font clears all four style buttons, so no style appears selected and the
                // type label is empty.
                pNameBox.Font = null;
                pNameBox.Text = "";
                pSizeBox.Text = "";
                pStrikeout.Checked = false;
                pUnderline.Checked = false;
                pRegular.Checked = false;
                pBoldItalic.Checked = false;
                pBold.Checked = false;
                pItalic.Checked = false;
                FontType.Text = "";
            }
        }

        private void FillStyleTypes()
        {
            // Defines the table the tree grid displays. The column order matches the tree columns
            // made in ConstructTree, so Name sits at index 3 (the tree column), Type at 4,
            // SourceIndex at 5, ColumnEditType at 6 and OriginalName at 7.
            StyleTypes.Columns.Add("ID", typeof(int));
            StyleTypes.Columns.Add("ParentID", typeof(int));
            StyleTypes.Columns.Add("Level", typeof(int));
            StyleTypes.Columns.Add("Name", typeof(string));
            StyleTypes.Columns.Add("Type", typeof(byte));
            StyleTypes.Columns.Add("SourceIndex", typeof(int));
            StyleTypes.Columns.Add("ColumnEditType", typeof(int));
            StyleTypes.Columns.Add("OriginalName", typeof(string));
            StyleTypes.Columns.Add("KeyImage", typeof(byte[]));
            StyleTypes.Columns.Add("GridValue", typeof(string));

            // IDs start at 1. The six category rows take IDs 1 to 6, and cG_ID ends at 7 for the
            // first column entry. cG_ID_ColumnStyle captures the ID of the Column style row (6),
            // which becomes the parent of every column entry.
            int cG_ID = 1;
            int cG_ID_ColumnStyle = 1;
            string Name;

            string Name1;


            // With a resource manager, each display name is looked up by its English text, and the
            // English text is kept if the lookup throws. The else branch adds the same six rows
            // with the English names.
            if (LocRM != null)
            {
                Name = "Grid style";
                try
                {
                    Name = LocRM.GetString("Grid style");
                }
                catch { }
                // Values are ID, ParentID, Level, Name, Type, SourceIndex, ColumnEditType and
                // OriginalName. KeyImage and GridValue are left unset. Grid style and Column style
                // are roots (parent 0, level 0), and the next four rows hang under ID 1.
                StyleTypes.Rows.Add(new object[] { cG_ID, 0, 0, Name, 0, 0, 0, "" });
                cG_ID++;

                Name = "Column header";
                try
                {
                    Name = LocRM.GetString("Column header");
                }
                catch { }
                StyleTypes.Rows.Add(new object[] { cG_ID, 1, 1, Name, 1, 0, 0, "" });
                cG_ID++;

                Name = "Grid";
                try
                {
                    Name = LocRM.GetString("Grid");
                }
                catch { }
                StyleTypes.Rows.Add(new object[] { cG_ID, 1, 1, Name, 2, 0, 0, "" });
                cG_ID++;

                Name = "Row";
                try
                {
                    Name = LocRM.GetString("Row");
                }
                catch { }
                StyleTypes.Rows.Add(new object[] { cG_ID, 1, 1, Name, 5, 0, 0, "" });
                cG_ID++;

                Name = "Row header";
                try
                {
                    Name = LocRM.GetString("Row header");
                }
                catch { }
                StyleTypes.Rows.Add(new object[] { cG_ID, 1, 1, Name, 6, 0, 0, "" });
                cG_ID++;


                Name = "Column style";
                try
                {
                    Name = LocRM.GetString("Column style");
                }
                catch { }
                StyleTypes.Rows.Add(new object[] { cG_ID, 0, 0, Name, 3, 0, 0, "" });
                cG_ID_ColumnStyle = cG_ID;
                cG_ID++;


                Name1 = "Column style -";
                try
                {
                    Name1 = LocRM.GetString("Column style -");
                }
                catch { }
                // The localized "Column style -" text is kept in ColumnstyleStr, apart from the
                // table.
                ColumnstyleStr = Name1;
            }
            else
            {
                Name = "Grid style";
                StyleTypes.Rows.Add(new object[] { cG_ID, 0, 0, Name, 0, 0, 0, "" });
                cG_ID++;

                Name = "Column header";
                StyleTypes.Rows.Add(new object[] { cG_ID, 1, 1, Name, 1, 0, 0, "" });
                cG_ID++;

                Name = "Grid";
                StyleTypes.Rows.Add(new object[] { cG_ID, 1, 1, Name, 2, 0, 0, "" });
                cG_ID++;

                Name = "Row";
                StyleTypes.Rows.Add(new object[] { cG_ID, 1, 1, Name, 5, 0, 0, "" });
                cG_ID++;

                Name = "Row header";
                StyleTypes.Rows.Add(new object[] { cG_ID, 1, 1, Name, 6, 0, 0, "" });
                cG_ID++;

                Name = "Column style";
                StyleTypes.Rows.Add(new object[] { cG_ID, 0, 0, Name, 3, 0, 0, "" });
                cG_ID_ColumnStyle = cG_ID;
                cG_ID++;

                ColumnstyleStr = "Column style -";
            }

            // These ranges bound the column and row pickers to valid zero-based indexes of the
            // grid.
            numericUpDown3.Minimum = 0;
            numericUpDown3.Maximum = _dataGridView.ColumnCount - 1;

            numericUpDown6.Minimum = 0;
            numericUpDown6.Maximum = _dataGridView.RowCount - 1;

            // Six category rows occupy table rows 0 to 5, so cG_ID - 1 = 6 is the index of the
            // first column entry. ReorderColumns and FillGriFieldValues both address column
            // entries at this offset.
            GridViewColumRows = cG_ID - 1; // первая позиция для поля в списке типов
            int ts = 0;
            // The inner loop finds which column sits at display position tp, so entries follow
            // on-screen order. Example: columns A, B, C with DisplayIndex 2, 0, 1 give the order B
            // (ts = 1), C (ts = 2), A (ts = 0).
            for (int tp = 0; tp < _dataGridView.ColumnCount; tp++)
            {
                for (int bt = 0; bt < _dataGridView.ColumnCount; bt++)
                {
                    if (tp == _dataGridView.Columns[bt].DisplayIndex)
                    {
                        ts = bt;
                        break;
                    }
                }
                // Each column entry is a child of the Column style row at level 1 with type 4. It
                // stores the header text as its name, the column's own index as SourceIndex, the
                // type returned by GetColumnType, and the column name as OriginalName.
                StyleTypes.Rows.Add(new object[] { cG_ID, cG_ID_ColumnStyle, 1, _dataGridView.Columns[ts].HeaderText.ToString(), 4, ts, MyVELVETRO_Tools.GetColumnType(_DataTable, _FieldTable, _dataGridView.Columns[ts].Name, false), _dataGridView.Columns[ts].Name });
                cG_ID++;
            }
        }

        /// <summary>
        /// Fills the GridValue cell of every column entry with the value of that column in the
        /// current grid row, walking columns in display order just as FillStyleTypes does. Nothing
        /// is written when _currentRow is -1.
        /// </summary>
        private void FillGriFieldValues()
        {
            int col = 0;
            for (int tp = 0; tp < _dataGridView.ColumnCount; tp++)
            {
                for (int bt = 0; bt < _dataGridView.ColumnCount; bt++)
                {
                    if (tp == _dataGridView.Columns[bt].DisplayIndex)
                    {
                        col = bt;
                        break;
                    }
                }
                if (_currentRow != -1)
                {
                    // tp + 6 is the same offset as GridViewColumRows: the six category rows come
                    // first.
                    StyleTypes.Rows[tp + 6]["GridValue"] = _dataGridView.Rows[_currentRow].Cells[col].Value.ToString();
                }

            }
        }


        /// <summary>
        /// Rewrites the existing column entries to match the current display order instead of
        /// adding rows, then reselects the entry at treeGridView1RowIndex positions past the first
        /// column entry.
        /// </summary>
        private void ReorderColumns(int treeGridView1RowIndex)
        {
            // Clearing FormAlreadyActivated makes treeGridView1_SelectionChanged_1 return at once,
            // so setting CurrentCell below does not trigger SelectionChanged. Both flags are
            // restored at the end.
            FormAlreadyActivated = false;
            SelectionChangedIsInProgreass = true;
            int ts = 0;
            for (int tp = 0; tp < _dataGridView.ColumnCount; tp++)
            {
                for (int bt = 0; bt < _dataGridView.ColumnCount; bt++)
                {
                    if (tp == _dataGridView.Columns[bt].DisplayIndex)
                    {
                        ts = bt;
                        break;
                    }
                }

                // Indexes 3, 6, 7 and 5 are Name, ColumnEditType, OriginalName and SourceIndex in
                // the StyleTypes layout. SourceIndex must be refreshed because the column at a
                // given display position may now differ.
                StyleTypes.Rows[tp + GridViewColumRows][3] = _dataGridView.Columns[ts].HeaderText;
                StyleTypes.Rows[tp + GridViewColumRows][6] = MyVELVETRO_Tools.GetColumnType(_DataTable, _FieldTable, _dataGridView.Columns[ts].Name, false);
                StyleTypes.Rows[tp + GridViewColumRows][7] = _dataGridView.Columns[ts].Name;
                StyleTypes.Rows[tp + GridViewColumRows][5] = ts;

                // Freeze
                Boolean fox = _dataGridView.Columns[ts].Frozen;
                // Frozen columns are drawn bold in the tree and others regular. Hidden columns are
                // drawn gray and visible ones black.
                if (fox.ToString() == "True")
                {
                    treeGridView1.Rows[tp + GridViewColumRows].Cells[3].Style.Font = fntBold;
                }
                else
                {
                    treeGridView1.Rows[tp + GridViewColumRows].Cells[3].Style.Font = fntRegular;
                }
                // Visible
                if (_dataGridView.Columns[ts].Visible.ToString() == "True")
                {
                    treeGridView1.Rows[tp + GridViewColumRows].Cells[3].Style.ForeColor = Color.Black;
                }
                else
                {
                    treeGridView1.Rows[tp + GridViewColumRows].Cells[3].Style.ForeColor = Color.Gray;
                }

                // Both the tree row and the column's own index are passed on, since the two differ
                // once columns are reordered.
                RealColoringHeaderAndFields(tp + GridViewColumRows, ts);
            }
            // The value previews are rebuilt after the loop, because each entry may now stand for
            // a different column.
            FillGriFieldValues();


            treeGridView1.Refresh();

            // While the offset is still zero there are no column entries to reselect. Otherwise
            // the tree column cell at GridViewColumRows + index is selected; for example, index 2
            // selects row 8.
            if (GridViewColumRows > 0)
            {
                treeGridView1.CurrentCell = treeGridView1[3, GridViewColumRows + treeGridView1RowIndex];
            }

            FormAlreadyActivated = true;
            SelectionChangedIsInProgreass = false;
        }

        /// <summary>
        /// Sets up the tree grid in virtual mode over StyleTypes. Its columns are added in the same
        /// order as the table's columns: ID, Parent, Level, Tree, State, SourceIndex,
        /// ColumnEditType, OriginalName, an image column and GridValue. This keeps the index-based
        /// settings at the end aligned with the table.
        /// </summary>
        private void ConstructTree()
        {
            treeGridView1.AutoGenerateColumns = false;
            treeGridView1.VirtualMode = true;
            treeGridView1.RowHeadersVisible = false;

            int cCount = treeGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            treeGridView1.Columns[cCount].Name = "ID";
            treeGridView1.Columns[cCount].Visible = false;

            cCount = treeGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            treeGridView1.Columns[cCount].Name = "Parent";
            treeGridView1.Columns[cCount].Visible = false;

            cCount = treeGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            treeGridView1.Columns[cCount].Name = "Level";
            treeGridView1.Columns[cCount].Visible = false;

            TreeGridViewColumn col = new TreeGridViewColumn();

            col.Name = "Tree";
            col.HeaderText = "";
            // The tree column is given the control's width less 70 pixels.
            col.Width = treeGridView1.Width - 70;
            treeGridView1.Columns.Add(col);

            cCount = treeGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            treeGridView1.Columns[cCount].Name = "State";
            treeGridView1.Columns[cCount].Visible = false;

            cCount = treeGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            treeGridView1.Columns[cCount].Name = "SourceIndex";
            treeGridView1.Columns[cCount].Visible = false;

            cCount = treeGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            treeGridView1.Columns[cCount].Name = "ColumnEditType";
            treeGridView1.Columns[cCount].Visible = false;

            cCount = treeGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            treeGridView1.Columns[cCount].Name = "OriginalName";
            treeGridView1.Columns[cCount].Visible = false;

            cCount = treeGridView1.Columns.Add(new DataGridViewImageColumn());
            treeGridView1.Columns[cCount].Name = "IsAutoIncrement";
            treeGridView1.Columns[cCount].HeaderText = "";
            treeGridView1.Columns[cCount].Visible = false;
            treeGridView1.Columns[cCount].Width = 18;

            ((DataGridViewImageColumn)treeGridView1.Columns[cCount]).ImageLayout = DataGridViewImageCellLayout.Normal;

            treeGridView1.CellBorderStyle = DataGridViewCellBorderStyle.RaisedHorizontal;

            cCount = treeGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            treeGridView1.Columns[cCount].Name = "GridValue";
            treeGridView1.Columns[cCount].HeaderText = "";
            treeGridView1.Columns[cCount].Visible = true;
            treeGridView1.Columns[cCount].Width = 500;

            // ItemID and ItemParentID point at columns 0 and 1 (ID and Parent). TreeColumnIndex 3
            // is the Tree column, and the final ItemImage value, 8, is the image column added
            // above.
            treeGridView1.ItemID = 0;
            treeGridView1.ItemParentID = 1;
            treeGridView1.TreeColumnIndex = 3;
            treeGridView1.ItemImage = -1;
            treeGridView1.ItemImage = 8;
            treeGridView1.DataTable = StyleTypes;
            treeGridView1.DrawLines = false;
        }

        /// <summary>
        /// Commits pending row changes in _DataTable before closing, without setting a dialog
        /// result.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            _DataTable.AcceptChanges();
            Close();
        }

        /// <summary>
        /// Snapshots the live settings into the *Saved fields, builds Savedtyle from the grid and
        /// those snapshots, persists the quick-search checkbox under "CurrentFind", and then closes
        /// with DialogResult.OK.
        /// </summary>
        private void buttonSort_Click(object sender, EventArgs e)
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
            MyVELVETRO_Tools.SetSetting("CurrentFind", "QuickSearchInGridBySelectedColumn", checkBoxQuickSearchInGridBySelectedColumn.Checked.ToString(), MyDORVOTRO_Interface);

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Forwards resizes to the quick search control so it can reposition relative to the tree
        /// grid.
        /// </summary>
        private void treeGridView1_Resize_1(object sender, EventArgs e)
        {
            ouQuickSearch1.ParentResize(treeGridView1);
        }

        /// <summary>
        /// Ignored while FormAlreadyActivated is false, which is the case while ReorderColumns
        /// moves the current cell.
        /// </summary>
        private void treeGridView1_SelectionChanged_1(object sender, EventArgs e)
        {
            if (FormAlreadyActivated == false)
            {
                return;
            }

            int index = treeGridView1.CurrentCell.RowIndex;
            SelectionChanged(index);
        }

        /// <summary>
        /// Moves focus in _dataGridView to _currentColumn and, when it is hidden off to the side,
        /// scrolls it into view. Hidden columns are skipped entirely, and nothing is selected when
        /// _currentRow is negative.
        /// </summary>
        private void FocusOn_dataGridViewColumn_currentColumn()
        {
            if (_dataGridView.Columns[_currentColumn].Visible == true)
            {
                try
                {
                    if (_currentRow >= 0)
                    {
                        _dataGridView.CurrentCell = _dataGridView[_currentColumn, _currentRow];
                        if (_StatisticdataGridView.Visible)
                        {
                            try
                            {
                                // The statistic grid is kept on the same column in its row 0 when
                                // it is shown. Failures there are ignored so they do not reach the
                                // outer catch.
                                _StatisticdataGridView.CurrentCell = _StatisticdataGridView[_currentColumn, 0];
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Frozen columns are always on screen, so no scrolling is needed.
                    if (_dataGridView.Columns[_currentColumn].Frozen) { return; }

                    if (_dataGridView.FirstDisplayedCell != null)
                    {
                        DataGridViewCell fx = _dataGridView.FirstDisplayedCell;
                        // DisplayedColumnCount(true) also counts a partially visible column, so
                        // lsCell - 1 is the last column at least partly shown. Example: first
                        // displayed column 4 with five shown gives lsCell 9, so column 8 and later
                        // scroll, and columns below 4 scroll as well.
                        int lsCell = fx.ColumnIndex + _dataGridView.DisplayedColumnCount(true);
                        // Левый частично заслоненный ячейкой
                        if (_currentColumn < fx.ColumnIndex)
                        {
                            _dataGridView.FirstDisplayedScrollingColumnIndex = _dataGridView.CurrentCell.ColumnIndex;
                        }
                        // Последний , тоже частично видимый
                        else if (_currentColumn >= lsCell - 1)
                        {
                            _dataGridView.FirstDisplayedScrollingColumnIndex = _dataGridView.CurrentCell.ColumnIndex;
                        }
                    }
                }
                catch (Exception)
                {
                    // On any failure, the tab values for the selected tree row are refilled with
                    // the in-progress flag raised around the call.
                    SelectionChangedIsInProgreass = true;
                    Fill_4_TabValues(treeGridView1.CurrentCell.RowIndex);
                    SelectionChangedIsInProgreass = false;
                }
            }
        }

    }
}
