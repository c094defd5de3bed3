/*
 * Loads one grid column's style settings into the editor controls of this style form, and writes
 * font and color choices back onto the configured DataGridView. Fill_4_TabValues reads a row of
 * treeGridView1 to find a grid column index and an edit type. It then copies that column's layout,
 * alignment, fonts and colors into the controls and shows only the options that edit type uses.
 * Link-label handlers call GetFont or GetColor with a numeric tab code (0, 1, 2, 4, 41, 6) and,
 * for colors, a color-type code. GetFont applies the chosen font at once, while GetColor only
 * writes an ARGB integer into a text box, which SetColor later turns into a color and applies
 * through SetColorToDataGridView. The FormAlreadyActivated flag is shared state: SetColor and the
 * change handlers do nothing while it is false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using VELVETRO.Properties;
using Microsoft.CSharp;
using GalmeBex;


namespace VELVETRO
{
    public partial class FormStyle : Form
    {
        #region PRIVATE FUNTIONS
        
        /// <summary>
        /// Fills the column-style controls for the tree row at pCurrRow. It reads the grid column
        /// index from cell 5, the display text from cell 3, the edit type from cell 6 and the
        /// statistic key from cell 7, and then reads every other value from that column of
        /// _dataGridView.
        /// </summary>
        private void Fill_4_TabValues(int pCurrRow)
        {
            // Cleared first, so the handlers below that check FormAlreadyActivated do nothing
            // while this method assigns control values, and the column is not rewritten with the
            // values being loaded.
            FormAlreadyActivated= false;
            // Cell 5 must hold the grid column index as text. int.Parse throws on null or
            // non-numeric text, and the index must also be valid for _dataGridView.Columns.
            int dataGridViewColrIndex = int.Parse(((DataGridView)this.treeGridView1).Rows[pCurrRow].Cells[5].Value.ToString());
            label20.Text = this.ColumnstyleStr + " " + ((DataGridView)this.treeGridView1).Rows[pCurrRow].Cells[3].Value.ToString();
            // Resets the tree-column controls, so a column that is not the tree column never shows
            // the previous column's state.
            checkBox7.Checked = false; label32.Visible = false; comboBoxImageColumn.Visible = false;
            // A column is the tree column only when its Name matches _TreeColumnName exactly.
            if (this._TreeColumnName != null && ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].Name == this._TreeColumnName.ToString())
            {
                checkBox7.Checked = true;
                // FillImageColumn always puts "--NotSet--" at position 0, so a count above 1 means
                // at least one ImagePicker column was found to choose from.
                if (comboBoxImageColumn.Items.Count > 1) { label32.Visible = true; comboBoxImageColumn.Visible = true; }
            }
            checkBox6.Checked = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].Frozen;
            checkBox1.Checked = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].Visible;
            // NumericUpDown.Value throws when the value lies outside Minimum..Maximum. The empty
            // catch then leaves the control at its previous value instead of failing the whole
            // load. The next two blocks do the same.
            try { numericUpDown4.Value = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].Width; }
            catch { }
            try { numericUpDown3.Value = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DisplayIndex; }
            catch { }
            // numericUpDown5 holds the column's Index, which the column-tab event handlers pass on
            // as dataGridViewColIndex.
            try { numericUpDown5.Value = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].Index; }
            catch { }
            // Only DataGridViewTriState.True checks the wrap box. NotSet and False both leave it
            // unchecked.
            this.checkBox8.Checked = false;
            if (((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.WrapMode == DataGridViewTriState.True)
            {
                checkBox8.Checked = true;
            }

            // The alignment enum name, for example MiddleLeft, goes into the combo text; the
            // header and the cell alignment are shown separately.
            this.comboBox1.Text = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].HeaderCell.Style.Alignment.ToString();
            this.comboBox3.Text = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.Alignment.ToString();

            // Only image columns have an ImageLayout. For any other column, comboBoxImageLayout
            // keeps whatever text it had.
            if (((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex] is DataGridViewImageColumn)
            {
                this.comboBoxImageLayout.Text = ((DataGridViewImageColumn)((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex]).ImageLayout.ToString();
            }
            // The header cell's font goes into the controls with suffix 4, and the column's
            // default cell font goes into those with suffix 4_1, matching tab codes 4 and 41 in
            // GetFont.
            this.SetFontPropertiesFromDatGridView(((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].HeaderCell.Style.Font,
                this.textBoxFontName4, this.textBoxFontSize4, this.checkBoxFontStrikeout4, this.checkBoxFontUnderline4,
                this.radioButtonFontRegular4, this.radioButtonFontBold4, this.radioButtonFontItalic4, this.radioButtonFontBoldItalic4, this.textBoxFontType4);
            this.SetFontPropertiesFromDatGridView(((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.Font,
                this.textBoxFontName4_1, this.textBoxFontSize4_1, this.checkBoxFontStrikeout4_1, this.checkBoxFontUnderline4_1,
                this.radioButtonFontRegular4_1, this.radioButtonFontBold4_1, this.radioButtonFontItalic4_1, this.radioButtonFontBoldItalic4_1, this.textBoxFontType4_1);

            // The header colors are shown as a signed ARGB number plus a swatch. A color that was
            // never set gives 0, which SetColor later ignores, so it is not applied back.
            this.SetColorFromDataGridView(((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].HeaderCell.Style.ForeColor, this.textBoxColorForColor4, this.textBoxForColor4);
            this.SetColorFromDataGridView(((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].HeaderCell.Style.BackColor, this.textBoxColorBackColor4, this.textBoxBackColor4);

            this.SetColorFromDataGridView(((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.ForeColor, this.textBoxColorForColor4_1, this.textBoxForColor4_1);
            this.SetColorFromDataGridView(((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.BackColor, this.textBoxColorBackColor4_1, this.textBoxBackColor4_1);
            this.SetColorFromDataGridView(((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.SelectionForeColor, this.textBoxColorSelectionForeColor4_1, this.textBoxSelectionForeColor4_1);
            this.SetColorFromDataGridView(((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.SelectionBackColor, this.textBoxColorSelectionBackColor4_1, this.textBoxSelectionBackColor4_1);

            // Every optional control is hidden first; the switch below reveals only those that fit
            // the edit type. A type with no case keeps them all hidden.
            this.label2.Visible = false; this.comboBox4.Visible = false; this.labelStatFunc.Visible = false; this.comboBoxStatFunc.Visible = false;this.label31.Visible = false; this.comboBoxImageLayout.Visible = false;
            this.checkBox8.Visible = false; this.checkBox2.Visible = false; this.checkBox7.Visible = false;
                
            // Cell 6 is unboxed straight to ColumnEditTypeENUM, so it must hold a boxed value of
            // that enum or of its underlying integral type. A string there throws
            // InvalidCastException.
            ColumnEditTypeENUM colType = (ColumnEditTypeENUM)((DataGridView)this.treeGridView1).Rows[pCurrRow].Cells[6].Value;
            switch (colType)
            {
                // Text and combo editors offer wrap, null text and the tree-column flag, but no
                // format list.
                case ColumnEditTypeENUM.TextBox: case ColumnEditTypeENUM.TextBoxButton: case ColumnEditTypeENUM.TextBoxButtonWithUpdate: 
                case ColumnEditTypeENUM.ComboBox: case ColumnEditTypeENUM.ComboBoxWithTextBox: case ColumnEditTypeENUM.ComboButton: 
                {
                    this.checkBox8.Visible = true; this.checkBox2.Visible = true; this.checkBox7.Visible = true;
                    SetNULLCheckBox(dataGridViewColrIndex);
                    break;
                }
                // Numeric editors get the format combo with numeric patterns plus the
                // statistic-function combo.
                case ColumnEditTypeENUM.NumericBox:
                {
                    this.label2.Visible = true; this.comboBox4.Visible = true; this.checkBox2.Visible = true; this.checkBox7.Visible = true;
                    this.labelStatFunc.Visible = true; this.comboBoxStatFunc.Visible = true;
                    SetNULLCheckBox(dataGridViewColrIndex); 
                    // The column's current Format is written into the combo text before the item
                    // list is rebuilt.
                    this.comboBox4.Text = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.Format;
                    FillNumericFormats(); FillStatisticFunctions();
                    // Cell 7 of the tree row is the key passed with _StatisticFuncionts to look up
                    // which function to show. ToString throws if that cell is null.
                    this.comboBoxStatFunc.Text = MyVELVETRO_Tools.GetStatFuncForField(this._StatisticFuncionts, ((DataGridView)this.treeGridView1).Rows[pCurrRow].Cells[7].Value.ToString());
                    break;
                } 
                // This branch is the same as NumericBox.
                case ColumnEditTypeENUM.NumericBoxWithoutCalculator:
                {
                    this.label2.Visible = true; this.comboBox4.Visible = true; this.checkBox2.Visible = true; this.checkBox7.Visible = true;
                    this.labelStatFunc.Visible = true; this.comboBoxStatFunc.Visible = true;
                    SetNULLCheckBox(dataGridViewColrIndex);
                    this.comboBox4.Text = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.Format;
                    FillNumericFormats();FillStatisticFunctions();
                    this.comboBoxStatFunc.Text = MyVELVETRO_Tools.GetStatFuncForField(this._StatisticFuncionts, ((DataGridView)this.treeGridView1).Rows[pCurrRow].Cells[7].Value.ToString());
                    break;

                }
                // Date pickers get the date format list but no statistic function.
                case ColumnEditTypeENUM.DateTimePicker:
                {
                    this.label2.Visible = true; this.comboBox4.Visible = true; this.checkBox2.Visible = true; this.checkBox7.Visible = true;
                    SetNULLCheckBox(dataGridViewColrIndex);
                    this.comboBox4.Text = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.Format;
                    FillDateFormats();
                    break;
                    
                }
                // Unlike DateTimePicker, comboBox4.Text is not loaded from the column's Format
                // here, so it keeps the text from the last column shown.
                case ColumnEditTypeENUM.PeriodPicker:
                {
                    this.label2.Visible = true; this.comboBox4.Visible = true; this.checkBox2.Visible = true; this.checkBox7.Visible = true;
                    SetNULLCheckBox(dataGridViewColrIndex);
                    FillDateFormats();
                    break;
                }
                // For check-box columns, the format and null state are loaded, but comboBox4 and
                // checkBox2 stay hidden because nothing here makes them visible.
                case ColumnEditTypeENUM.CheckBox:
                {
                    this.comboBox4.Text = ((DataGridView)this._dataGridView).Columns[dataGridViewColrIndex].DefaultCellStyle.Format;
                    SetNULLCheckBox(dataGridViewColrIndex);
                    break;
                }
                // Image columns show only the image-layout controls.
                case ColumnEditTypeENUM.ImagePicker:
                {
                    this.label31.Visible = true; this.comboBoxImageLayout.Visible = true;
                    break;
                }
                
            }
            // Set again only at the very end, so the controls react to user edits only after every
            // value is loaded.
            FormAlreadyActivated = true;
                    
        }

        /// <summary>
        /// checkBox2 is checked when the column's DefaultCellStyle.NullValue is non-null and its
        /// text is non-empty. For example, a NullValue of "n/a" checks it, while "" or null leave
        /// it unchecked.
        /// </summary>
        private void SetNULLCheckBox(int CurrColumnIndex)
        {
            checkBox2.Checked = false;
            if (((DataGridView)this._dataGridView).Columns[CurrColumnIndex].DefaultCellStyle.NullValue != null && 
                ((DataGridView)this._dataGridView).Columns[CurrColumnIndex].DefaultCellStyle.NullValue.ToString() != "")
            {
                checkBox2.Checked=true;
            }
        }
        /// <summary>
        /// Rebuilds the list on each call, so entries never pile up. The blank first entry stands
        /// for no statistic function.
        /// </summary>
        private void FillStatisticFunctions()
        {
            comboBoxStatFunc.Items.Clear();
            comboBoxStatFunc.Items.Add("");
            comboBoxStatFunc.Items.Add("SUM");
            comboBoxStatFunc.Items.Add("MIN");
            comboBoxStatFunc.Items.Add("MAX");
            comboBoxStatFunc.Items.Add("AVG");
        }
        /// <summary>
        /// Lists the Name of every grid column whose StyleTypes row has edit type ImagePicker,
        /// after a fixed "--NotSet--" entry, and then preselects the image column currently linked
        /// to the tree column.
        /// </summary>
        private void FillImageColumn()
        {
            comboBoxImageColumn.Items.Clear();
            comboBoxImageColumn.Items.Add("--NotSet--");
            int colStrIndex;
            for (int i = 0; i < ((DataGridView)this._dataGridView).Columns.Count;i++)
            {
                // Grid columns are matched to StyleTypes rows by their original name. A result of
                // -1 means no row was found, and that column is skipped.
                colStrIndex = MyORIS_Tools.FindInDataTable(this.StyleTypes, "OriginalName", ((DataGridView)this._dataGridView).Columns[i].Name, 0, false);
                
                // Column 6 of StyleTypes holds the edit type, and it is unboxed to the enum the
                // same way as cell 6 of the tree row.
                if (colStrIndex != -1 && (ColumnEditTypeENUM)this.StyleTypes.Rows[colStrIndex][6] == ColumnEditTypeENUM.ImagePicker)
                {
                    comboBoxImageColumn.Items.Add(this.StyleTypes.Rows[colStrIndex]["Name"]);
                }
            }

            // When _ImageColumnNameForTreeColumn has no StyleTypes row, the combo text is left as
            // it was.
            colStrIndex = MyORIS_Tools.FindInDataTable(this.StyleTypes, "OriginalName", this._ImageColumnNameForTreeColumn, 0, false);
            if (colStrIndex != -1) 
            {
                comboBoxImageColumn.Text = this.StyleTypes.Rows[colStrIndex]["Name"].ToString();
            }
                
        }
        /// <summary>
        /// Numeric format strings for comboBox4. The custom patterns have three sections,
        /// positive;negative;zero, and the zero section "#" renders zero as an empty cell. For
        /// example, 1234.5 with "#,##0.00;-#,##0.00;#" shows 1,234.50 with the current culture's
        /// separators, and 0 shows nothing. D, D6 and X apply only to integral values. The empty
        /// last entry lets the user clear the format.
        /// </summary>
        private void FillNumericFormats()
        {
            comboBox4.Items.Clear();
            comboBox4.Items.Add("#0.00;-#0.00;#"); comboBox4.Items.Add("#0.0000;-#0.0000;#"); comboBox4.Items.Add("#0.000000;-#0.000000;#");
            comboBox4.Items.Add("#,##0.00;-#,##0.00;#"); comboBox4.Items.Add("#,##0.0000;-#,##0.0000;#"); comboBox4.Items.Add("#,##0.00000000;-#,##0.00000000;#");
            comboBox4.Items.Add("C"); comboBox4.Items.Add("C4"); comboBox4.Items.Add("D"); comboBox4.Items.Add("D6");
            comboBox4.Items.Add("E"); comboBox4.Items.Add("F2"); comboBox4.Items.Add("F4"); comboBox4.Items.Add("N0");
            comboBox4.Items.Add("N2"); comboBox4.Items.Add("N4"); comboBox4.Items.Add("P");  comboBox4.Items.Add("X");
            comboBox4.Items.Add("");
            
        }
        /// <summary>
        /// Date format strings for comboBox4: the standard single-letter .NET specifiers, three
        /// fixed day.month.year patterns, and an empty entry to clear the format.
        /// </summary>
        private void FillDateFormats()
        {
            comboBox4.Items.Clear();
            comboBox4.Items.Add("d"); comboBox4.Items.Add("D"); comboBox4.Items.Add("f"); comboBox4.Items.Add("F");
            comboBox4.Items.Add("g"); comboBox4.Items.Add("G"); comboBox4.Items.Add("M"); comboBox4.Items.Add("O");
            comboBox4.Items.Add("R"); comboBox4.Items.Add("s"); comboBox4.Items.Add("t"); comboBox4.Items.Add("T");
            comboBox4.Items.Add("u"); comboBox4.Items.Add("U"); comboBox4.Items.Add("Y");
            comboBox4.Items.Add("dd.MM.yyyy"); comboBox4.Items.Add("dd.MM.yyyy HH:mm"); comboBox4.Items.Add("dd.MM.yyyy HH:mm:ss");
            comboBox4.Items.Add("");
        }
        
        /// <summary>
        /// Opens the font dialog, starting from pNameBox's own font. On OK it applies the chosen
        /// font to the part of the grid selected by TabIndex, then copies name, size, strikeout,
        /// underline and style into the given controls. FontType is cleared before the dialog
        /// opens, so it stays empty if the dialog is cancelled.
        /// </summary>
        private void GetFont(TextBox pNameBox, TextBox pSizeBox, CheckBox pStrikeout, CheckBox pUnderline ,RadioButton pRegular, RadioButton pBold, RadioButton pItalic, RadioButton pBoldItalic,int TabIndex, int dataGridViewColrIndex, TextBox FontType)
        {
            fontDialog1.Font = pNameBox.Font;
            FontType.Text = "";
            
            DialogResult result = fontDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    // Tab codes: 0 is the whole grid, 1 the column-header default style, 2 the row
                    // default style, 4 the header cells of the selected columns, 41 their default
                    // cell style, and 6 the row-header default style. Codes 3, 5 and any others
                    // change no font, but the controls below are still updated.
                    switch (TabIndex)
                    {
                        case 0:
                            ((DataGridView)this._dataGridView).Font = fontDialog1.Font;
                            break;
                        case 1:
                            ((DataGridView)this._dataGridView).ColumnHeadersDefaultCellStyle.Font = fontDialog1.Font;
                            break;
                        case 2:
                            ((DataGridView)this._dataGridView).RowsDefaultCellStyle.Font = fontDialog1.Font;
                            break;
                        case 4:
                            // GetSortedColumns supplies grid column indexes. A null result applies
                            // the font to no column.
                            int[] selectCol = GetSortedColumns();
                            if (selectCol != null)
                            {
                                for (int i = 0; i < selectCol.Length; i++)
                                {
                                    ((DataGridView)this._dataGridView).Columns[selectCol[i]].HeaderCell.Style.Font = fontDialog1.Font;
                                }
                            }
                            break;
                        case 41:
                            int[] selectCol1 = GetSortedColumns();
                            if (selectCol1 != null)
                            {
                                for (int i = 0; i < selectCol1.Length; i++)
                                {
                                    // The test compares exact types, so plain image and check-box
                                    // columns keep their cell font, but a subclass of either is
                                    // still changed.
                                    if (((DataGridView)this._dataGridView).Columns[selectCol1[i]].GetType() != typeof(DataGridViewImageColumn) && ((DataGridView)this._dataGridView).Columns[selectCol1[i]].GetType() != typeof(DataGridViewCheckBoxColumn))
                                        ((DataGridView)this._dataGridView).Columns[selectCol1[i]].DefaultCellStyle.Font = fontDialog1.Font;
                                }
                            }
                            break;
                        case 6:
                            ((DataGridView)this._dataGridView).RowHeadersDefaultCellStyle.Font = fontDialog1.Font;
                            break;
                        case 3:
                            break;
                        case 5:
                            break;
                        default:
                            break;
                    }

                    // The controls are updated only after the grid accepted the font, so an
                    // exception above leaves the controls unchanged.
                    pNameBox.Text = fontDialog1.Font.Name;
                    pSizeBox.Text = fontDialog1.Font.Size.ToString();
                    pStrikeout.Checked = fontDialog1.Font.Strikeout;
                    pUnderline.Checked = fontDialog1.Font.Underline;
                    // Regular is checked first as the fallback, and the branches below check at
                    // most one style button.
                    pRegular.Checked = true;
                    if (fontDialog1.Font.Bold && fontDialog1.Font.Italic)
                        pBoldItalic.Checked = fontDialog1.Font.Bold;
                    else if(fontDialog1.Font.Bold)
                        pBold.Checked = fontDialog1.Font.Bold;
                    else if(fontDialog1.Font.Italic)
                        pItalic.Checked = fontDialog1.Font.Italic;
                    // Later tests override earlier ones, so FontType gets the caption of the last
                    // checked button in the order Regular, Italic, Bold, BoldItalic. For example,
                    // a bold italic font ends with pBoldItalic.Text.
                    if(pRegular.Checked)FontType.Text=pRegular.Text;
                    if (pItalic.Checked) FontType.Text = pItalic.Text;
                    if (pBold.Checked) FontType.Text = pBold.Text;
                    if (pBoldItalic.Checked) FontType.Text = pBoldItalic.Text;
                }
                catch (Exception ex)
                {
                    // Any failure while applying the font is shown with the full exception text,
                    // and the dialog's choice is then not copied to the controls.
                    MessageBox.Show(ex.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }

        }
        
        /// <summary>
        /// Shows a color as its signed ARGB integer plus a swatch. For example, Color.Red becomes
        /// -65536 and Color.White becomes -1.
        /// </summary>
        private void SetColorFromDataGridView(Color pColor, TextBox pTextBox, TextBox pColorBox)
        {
            pTextBox.Text = pColor.ToArgb().ToString();
            pColorBox.BackColor = pColor;
        }
        /// <summary>
        /// Shows "no color": empty text and a white swatch.
        /// </summary>
        private void EmptyColorFromDataGridView(TextBox pTextBox, TextBox pColorBox)
        {
            pTextBox.Text = "";
            pColorBox.BackColor = System.Drawing.Color.White;
        }
        /// <summary>
        /// Applies one color to the grid according to TabIndex and ColorType. ColorType 1 is fore
        /// color, 2 back color, 3 selection fore color and 4 selection back color. In tab 2, 0 is
        /// the grid line color and 5 the background color. Tab 5 colors alternate rows, whatever
        /// the ColorType. Tab 3 and unknown codes do nothing.
        /// </summary>
        private void SetColorToDataGridView(Color pColor, int TabIndex, int ColorType, int dataGridViewColIndex)
        {
            int[] selectCol;
           
            
            switch (TabIndex)
            {
                case 1:
                    switch (ColorType)
                    {
                        case 1:
                            ((DataGridView)this._dataGridView).ColumnHeadersDefaultCellStyle.ForeColor = pColor;
                            break;
                        case 2:
                            ((DataGridView)this._dataGridView).ColumnHeadersDefaultCellStyle.BackColor = pColor;
                            break;
                    }
                    break;
                case 2:
                    switch (ColorType)
                    {
                        case 1:
                            ((DataGridView)this._dataGridView).RowsDefaultCellStyle.ForeColor = pColor;
                            break;
                        case 2:
                            ((DataGridView)this._dataGridView).RowsDefaultCellStyle.BackColor = pColor;
                            break;
                        case 3:
                            ((DataGridView)this._dataGridView).RowsDefaultCellStyle.SelectionForeColor = pColor;
                            break;
                        case 4:
                            ((DataGridView)this._dataGridView).RowsDefaultCellStyle.SelectionBackColor = pColor;
                            break;
                        case 0:
                            ((DataGridView)this._dataGridView).GridColor = pColor;
                            break;
                        case 5:
                            ((DataGridView)this._dataGridView).BackgroundColor = pColor;
                            break;
                    }
                    break;
                case 4:
                    // Tabs 4 and 41 change each selected column returned by GetSortedColumns. A
                    // null result changes nothing.
                    selectCol = GetSortedColumns();
                    if (selectCol != null)
                    {
                        for (int i= 0; i < selectCol.Length; i++)
                        {
                            switch (ColorType)
                            {
                                case 1:
                                    ((DataGridView)this._dataGridView).Columns[selectCol[i]].HeaderCell.Style.ForeColor = pColor;
                                    break;
                                case 2:
                                    ((DataGridView)this._dataGridView).Columns[selectCol[i]].HeaderCell.Style.BackColor = pColor;
                                    // ColoringHeaderAndFields runs once per selected column after
                                    // each back-color change, not once per call.
                                    ColoringHeaderAndFields();
                                    break;
                            }
                        }
                    }
                    break;
                case 41:
                    selectCol = GetSortedColumns();
                    if (selectCol != null)
                    {
                        for (int i = 0; i < selectCol.Length; i++)
                        {
                            switch (ColorType)
                            {
                                case 1:
                                    ((DataGridView)this._dataGridView).Columns[selectCol[i]].DefaultCellStyle.ForeColor = pColor;
                                    break;
                                case 2:
                                    ((DataGridView)this._dataGridView).Columns[selectCol[i]].DefaultCellStyle.BackColor = pColor;
                                    ColoringHeaderAndFields();
                                    break;
                                case 3:
                                    ((DataGridView)this._dataGridView).Columns[selectCol[i]].DefaultCellStyle.SelectionForeColor = pColor;
                                    break;
                                case 4:
                                    ((DataGridView)this._dataGridView).Columns[selectCol[i]].DefaultCellStyle.SelectionBackColor = pColor;
                                    break;
                            }
                        }
                    }
                    break;
                case 5:
                    // The ARGB value is stored in _EvenRowBackColor. Parsing its own string gives
                    // back the same integer, and 0 is treated as no color.
                    _EvenRowBackColor = int.Parse(pColor.ToArgb().ToString());
                    if (_EvenRowBackColor != 0)
                    {
                        for (int i = 0; i < ((DataGridView)this._dataGridView).RowCount; i++)
                        {
                            // Zero-based odd indexes are colored. For example, with 5 rows,
                            // indexes 1 and 3 get the color, which are the 2nd and 4th rows. Only
                            // rows present at this moment are changed.
                            if (i % 2 != 0)
                            {
                               ((DataGridView)this._dataGridView).Rows[i].DefaultCellStyle.BackColor = pColor;
                            }
                        }
                    }
                    break;
                case 6:
                    switch (ColorType)
                    {
                        case 1:
                            ((DataGridView)this._dataGridView).RowHeadersDefaultCellStyle.ForeColor = pColor;
                            break;
                        case 2:
                            ((DataGridView)this._dataGridView).RowHeadersDefaultCellStyle.BackColor = pColor;
                            break;
                        case 3:
                            ((DataGridView)this._dataGridView).RowHeadersDefaultCellStyle.SelectionForeColor = pColor;
                            break;
                        case 4:
                            ((DataGridView)this._dataGridView).RowHeadersDefaultCellStyle.SelectionBackColor = pColor;
                            break;
                    }
                    break;
                case 3:
                    break;
                default:
                    break;
            }
            
        }
        /// <summary>
        /// Lets the user pick a color for one text box and swatch pair. The dialog is seeded with
        /// the box's current ARGB value unless the text is "0" or not a number. On OK only the two
        /// text boxes change; GetColor itself does not touch the grid.
        /// </summary>
        private void GetColor(TextBox pTextBox, TextBox pColorBox, int TabIndex, int ColorType, int dataGridViewColIndex)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.AllowFullOpen = true;
            colorDialog.AnyColor = true;
            colorDialog.SolidColorOnly = false;
            
            int col;
            // "0" is mapped to empty so that TryParse fails. An unset color then opens the dialog
            // at its default instead of at a fully transparent black.
            string pCol = pTextBox.Text == "0" ? "" : pTextBox.Text;
            if (int.TryParse(pCol, out col))
            {
                col = int.Parse(pTextBox.Text);
                colorDialog.Color = Color.FromArgb(col);
            }
            
            // The chosen color is stored as a signed ARGB string. For example, pure blue becomes
            // -16776961.
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                pTextBox.Text = colorDialog.Color.ToArgb().ToString();
                pColorBox.BackColor = colorDialog.Color;
            }
        }
        /// <summary>
        /// Applies the ARGB integer typed or stored in pTextBox to the swatch and to the grid part
        /// picked by TabIndex and ColorType. It does nothing while the form is loading values, when
        /// the text is not an integer, or when the value is 0.
        /// </summary>
        private void SetColor(TextBox pTextBox, TextBox pColorBox, int TabIndex, int ColorType, int dataGridViewColIndex)
        {
            if (!FormAlreadyActivated) return;
                        
            int isZ;
            // For example, text "-65536" parses, is non-zero, and applies red. Text "abc" or "0"
            // changes nothing.
            if (int.TryParse(pTextBox.Text, out isZ))
            {
                if (isZ != 0)
                {
                    try
                    {

                        isZ = int.Parse(pTextBox.Text);
                        pColorBox.BackColor = Color.FromArgb(isZ);
                        SetColorToDataGridView(Color.FromArgb(isZ), TabIndex, ColorType, dataGridViewColIndex);
                    }
                    catch (Exception ex)
                    {
                        // If applying the color to the grid fails, the error is shown and the text
                        // is reset from the swatch's current color.
                        MessageBox.Show(ex.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        pTextBox.Text = pColorBox.BackColor.ToArgb().ToString();
                    }

                }
            }
            
                      
        }
        
        #endregion
        #region EVENTS
        
        /// <summary>
        /// Rows tab (code 2): fore color (type 1).
        /// </summary>
        private void buttonColorForecolor2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorForColor2, this.textBoxForColor2, 2, 1, 0);
        }

        /// <summary>
        /// Rows tab: back color (type 2).
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorBackColor2, this.textBoxBackColor2, 2, 2, 0);
        }

        /// <summary>
        /// Rows tab: selection fore color (type 3).
        /// </summary>
        private void buttonColorSelectionForeColor2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorSelectionForeColor2, this.textBoxSelectionForeColor2, 2, 3, 0);
        }

        /// <summary>
        /// Rows tab: selection back color (type 4).
        /// </summary>
        private void buttonColorBackcolor2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorSelectionBackColor2, this.textBoxSelectionBackColor2, 2, 4, 0);
        }

        /// <summary>
        /// Rows tab: grid background color (type 5).
        /// </summary>
        private void buttonColorBackGroundColor2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorBackGround2, this.textBoxBackGround2, 2, 5, 0);
        }

        /// <summary>
        /// Rows tab: grid line color (type 0).
        /// </summary>
        private void buttonColorGridColor2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorGridColor2, this.textBoxGridColor2, 2, 0, 0);
        }

        /// <summary>
        /// Rows tab: font of the rows' default cell style.
        /// </summary>
        private void button1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetFont(this.textBoxFontName2, this.textBoxFontSize2, this.checkBoxFontStrikeout2, this.checkBoxFontUnderline2, this.radioButtonFontRegular2, this.radioButtonFontBold2, this.radioButtonFontItalic2, this.radioButtonFontBoldItalic2, 2, 0, this.textBoxFontType2);
        }

        /// <summary>
        /// Grid-wide font (tab code 0).
        /// </summary>
        private void buttonFont1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetFont(this.textBoxFontName0, this.textBoxFontSize0, this.checkBoxFontStrikeout0, this.checkBoxFontUnderline0, this.radioButtonFontRegular0, this.radioButtonFontBold0, this.radioButtonFontItalic0, this.radioButtonFontBoldItalic0, 0, 0, this.textBoxFontType0);
        }

        /// <summary>
        /// Column tab header font (code 4). The font goes to every column returned by
        /// GetSortedColumns, not just the index in numericUpDown5.
        /// </summary>
        private void buttonFont4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetFont(this.textBoxFontName4, this.textBoxFontSize4, this.checkBoxFontStrikeout4, this.checkBoxFontUnderline4, this.radioButtonFontRegular4, this.radioButtonFontBold4, this.radioButtonFontItalic4, this.radioButtonFontBoldItalic4, 4, (int)this.numericUpDown5.Value, this.textBoxFontType4);
        }

        /// <summary>
        /// Column tab header fore color (code 4, type 1).
        /// </summary>
        private void buttonColorForecolor4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorForColor4, this.textBoxForColor4, 4, 1, (int)numericUpDown5.Value);
        }

        /// <summary>
        /// Column tab header back color (code 4, type 2).
        /// </summary>
        private void buttonColorBackcolor4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorBackColor4, this.textBoxBackColor4, 4, 2, (int)numericUpDown5.Value);
        }

        /// <summary>
        /// Column tab cell font (code 41), which skips image and check-box columns.
        /// </summary>
        private void buttonFont4_1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetFont(this.textBoxFontName4_1, this.textBoxFontSize4_1, this.checkBoxFontStrikeout4_1, this.checkBoxFontUnderline4_1, this.radioButtonFontRegular4_1, this.radioButtonFontBold4_1, this.radioButtonFontItalic4_1, this.radioButtonFontBoldItalic4_1, 41, (int)numericUpDown5.Value, this.textBoxFontType4_1);
        }

        /// <summary>
        /// Column tab cell fore color (code 41, type 1).
        /// </summary>
        private void buttonColorForecolor4_1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorForColor4_1, this.textBoxForColor4_1, 41, 1, (int)numericUpDown5.Value);
        }

        /// <summary>
        /// Column tab cell back color (code 41, type 2).
        /// </summary>
        private void buttonColorBackcolor4_1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorBackColor4_1, this.textBoxBackColor4_1, 41, 2, (int)numericUpDown5.Value);
        }

        /// <summary>
        /// Column tab cell selection fore color (code 41, type 3).
        /// </summary>
        private void buttonColorSelectionForeColor4_1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorSelectionForeColor4_1, this.textBoxSelectionForeColor4_1, 41, 3, (int)numericUpDown5.Value);
        }

        /// <summary>
        /// Column tab cell selection back color (code 41, type 4).
        /// </summary>
        private void buttonColorSelectionBackColor4_1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorSelectionBackColor4_1, this.textBoxSelectionBackColor4_1, 41, 4, (int)numericUpDown5.Value);
        }

        /// <summary>
        /// Row-header font (tab code 6).
        /// </summary>
        private void linkLabel1_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetFont(this.textBoxFontName6, this.textBoxFontSize6, this.checkBoxFontStrikeout6, this.checkBoxFontUnderline6, this.radioButtonFontRegular6, this.radioButtonFontBold6, this.radioButtonFontItalic6, this.radioButtonFontBoldItalic6, 6, 0, this.textBoxFontType6);
        }

        /// <summary>
        /// Row-header fore color (code 6, type 1).
        /// </summary>
        private void linkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorForColor6, this.textBoxForColor6, 6, 1, 0);
        }

        /// <summary>
        /// Row-header back color (code 6, type 2).
        /// </summary>
        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorBackColor6, this.textBoxBackColor6, 6, 2, 0);
        }

        /// <summary>
        /// Row-header selection fore color (code 6, type 3).
        /// </summary>
        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorSelectionForeColor6, this.textBoxSelectionForeColor6, 6, 3, 0);
        }

        /// <summary>
        /// Row-header selection back color (code 6, type 4).
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorSelectionBackColor6, this.textBoxSelectionBackColor6, 6, 4, 0);
        }

        /// <summary>
        /// The size mode is switched to EnableResizing before the height is set, so the explicit
        /// height is not left to automatic sizing.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            ((DataGridView)this._dataGridView).ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            ((DataGridView)this._dataGridView).ColumnHeadersHeight = int.Parse(numericUpDown1.Value.ToString());
        }

        /// <summary>
        /// Column-header default font (tab code 1).
        /// </summary>
        private void linkLabel12_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetFont(this.textBoxFontName1, this.textBoxFontSize1, this.checkBoxFontStrikeout1, this.checkBoxFontUnderline1, this.radioButtonFontRegular1, this.radioButtonFontBold1, this.radioButtonFontItalic1, this.radioButtonFontBoldItalic1, 1, 0, this.textBoxFontType1);
        }


        /// <summary>
        /// The alignment is passed by its text name from comboBox2 and applied to the column-header
        /// default style.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            MyVELVETRO_Tools.SetAlignmentTo_dataGridView(((DataGridView)this._dataGridView).ColumnHeadersDefaultCellStyle,this.comboBox2.Text.ToString());
        }


        /// <summary>
        /// Shows or hides the whole column-header row.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            ((DataGridView)this._dataGridView).ColumnHeadersVisible = checkBox4.Checked;
        }

        /// <summary>
        /// Column-header default fore color (code 1, type 1).
        /// </summary>
        private void linkLabel18_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorForColor1, this.textBoxForColor1, 1, 1, 0);
        }

        /// <summary>
        /// Column-header default back color (code 1, type 2).
        /// </summary>
        private void linkLabel17_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GetColor(this.textBoxColorBackColor1, this.textBoxBackColor1, 1, 2, 0);
        }

        /// <summary>
        /// The header border style is applied from comboBox7's text, which MyVELVETRO_Tools turns
        /// into a border style.
        /// </summary>
        private void comboBox7_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            MyVELVETRO_Tools.SetColumnHesderBorderStyle(this._dataGridView, comboBox7.Text.ToString());
        }

        #endregion


        

    }
}
