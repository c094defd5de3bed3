/*
 * Hosts the in-cell editors of the tree grid: a numeric text box, a date-time picker, a check box,
 * an image picker and a document picker. Each Activate method places its editor over the grid cell
 * at CurrRow/CurrColumn, loads the value from SourceDataTable row CurrTreeRow, and focuses the
 * editor. When an editor reports Enter or Tab, its handler raises BeforeStartUpdate so a
 * subscriber can replace the value or cancel. It then writes the value through a typed
 * Set…ToDatatableCell method, persists it with UpdateDB, raises UfterUpdateEvent, stores the
 * selection, moves the cursor and hides the editor. Escape only hides the editor. All of this
 * shares the CurrColumn, SaveCurrColumn, CurrTreeRow, CurrRow and eKeyChar state of the partial
 * class.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Drawing.Design;
using System.Threading;
using GalmeBex;

namespace VELVETRO
{
    public partial class DataTreeGridView: UserControl
    {
        #region OUCNumericTextBox Events
        /// <summary>
        /// Сохранение введенного текста и выход из режима редактирования.
        /// Клавиша Enter.
        /// </summary>
        private void oucNumericTextBox1_OUCNumericTextBoxChanged(object sender, 
                                                                 OUCNumericTextBoxEventArgs e)
        {
            // Becomes true only when a BeforeStartUpdate subscriber sets Cancel. It skips the
            // table write and UpdateDB, but the editor still closes and the cursor still moves.
            bool UpdateEditCancel = false;

            // The pre-update event is raised only for the two commit keys. Escape and any other
            // key go straight to the branches below, and of those only Escape does anything.
            if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                bool nullvalues = false;

                // In this handler the event is raised only when there are subscribers and a source
                // table, because the old value is read from SourceDataTable.
                if (this.BeforeStartUpdate != null && this.SourceDataTable != null)
                {
                    string TMPCA_ColumnName = "";
                    // When the editor's Tag is set, its text goes to subscribers as a separate
                    // column-name value. When Tag is null, an empty string is sent instead.
                    if (this.oucNumericTextBox1.Tag != null) { TMPCA_ColumnName = this.oucNumericTextBox1.Tag.ToString(); }
                    SaveCurrColumn = CurrColumn;
                    // The args carry the data-row and column indexes, the column name, the old
                    // cell text and the typed text. A subscriber may change NewValue or set
                    // Cancel.
                    BeforeStartUpdateArgs args = new BeforeStartUpdateArgs(false, this.CurrTreeRow, this.CurrColumn, this.GetColumnNameForEventParameter(), this.SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(), e.NumericTextBoxValue, nullvalues, TMPCA_ColumnName, this.WizardID, this.WizardTableID);
                    args.FinishEditing = true;
                    this.OnBeforeStartUpdate(args);

                    // A subscriber may move the selection, so both column indexes are put back to
                    // the saved column. DonotRiseSelectionChange is raised only around these two
                    // assignments so that restoring them does not run selection-change handling,
                    // and it must be lowered again afterwards.
                    this.DonotRiseSelectionChange = true;
                    this.CurrentColumnIndex = SaveCurrColumn;
                    this.CurrColumn = SaveCurrColumn;
                    this.DonotRiseSelectionChange = false;
                    // Whatever the subscriber left in NewValue replaces the typed text. If the
                    // subscriber did not touch it, it is the same text.
                    e.NumericTextBoxValue = args.NewValue;

                    if (args.Cancel)
                    {
                        UpdateEditCancel = true;
                    }
                }
            }

            // On Enter the order is: write the cell, persist, raise the after-update event, store
            // the selection, move the cursor unless the editor is closing because focus left it,
            // and only then hide the editor.
            if (e.PressedKey == Keys.Return)
            {
                if (!UpdateEditCancel)
                {
                    // SetNumericValueToDatatableCell returns false only when SourceDataTable is
                    // null. In that case the editor keeps focus and stays open. A failed
                    // conversion is rolled back inside that method and still returns true, so
                    // UpdateDB runs.
                    if (this.SetNumericValueToDatatableCell(e.NumericTextBoxValue) == false)
                    {
                        this.oucNumericTextBox1.numericTextBox1.Focus();
                        return;
                    }
                    // When saving to the database fails, the editor stays visible and focused, so
                    // the user can correct the value or press Escape.
                    if (this.UpdateDB() == false)
                    {
                        this.oucNumericTextBox1.numericTextBox1.Focus();
                        return;
                    }
                }

                // Raised even when a subscriber cancelled, since only the write and the save are
                // skipped.
                this.UfterUpdateEvent("");

                this.SaveSelctedCells();

                if (!e.Leave)
                {
                    this.SetCellAfterEnterKey();
                }

                this.oucNumericTextBox1.Visible = false;
            }
            else if (e.PressedKey == Keys.Tab)
            {
                if (!UpdateEditCancel)
                {
                    if (this.SetNumericValueToDatatableCell(e.NumericTextBoxValue) == false)
                    {
                        this.oucNumericTextBox1.numericTextBox1.Focus();
                        return;
                    }
                    if (this.UpdateDB() == false)
                    {
                        this.oucNumericTextBox1.numericTextBox1.Focus();
                        return;
                    }
                }

                // Tab hides the editor before the after-update event and the selection save, which
                // is the reverse of the Enter branch.
                this.oucNumericTextBox1.Visible = false;

                this.UfterUpdateEvent("");

                this.SaveSelctedCells();

                if (!e.Leave)
                {
                    // The negated Shift flag is passed on, so Tab moves forward and Shift+Tab
                    // moves backward.
                    this.SetNextCellAfterTabKey(!e.Shift);

                    // CallVELVETRO runs only after a Tab move, never after Enter.
                    this.CallVELVETRO();
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape leaves the data table untouched and raises no events, so the typed text
                // is discarded.
                this.oucNumericTextBox1.Visible = false;
            }
        }



        /// <summary>
        /// Writes typed text into SourceDataTable[CurrTreeRow, CurrColumn] inside one row edit,
        /// trying up to three forms of the decimal separator. An empty string stores DBNull, not
        /// zero. It returns false only for a missing table. If any step throws, the row edit is
        /// cancelled, the error is reported and the method returns true.
        /// </summary>
        private bool SetNumericValueToDatatableCell(string e_Value)
        {
            if (this.SourceDataTable == null) { return false; }
            bool UpdateEditCancel = false;
            // CurrColumn is reset to this snapshot after each write, so every later read and write
            // uses the same column even if a write changed it.
            SaveCurrColumn = CurrColumn;
            
            #region Try to set new Value

            try
            {
                NumberFormatInfo cInfo = CultureInfo.CurrentUICulture.NumberFormat;
                string TMPChar = cInfo.NumberDecimalSeparator;

                // BeginEdit groups the attempts below into one row edit, which EndEdit commits or
                // CancelEdit rolls back.
                this.SourceDataTable.Rows[CurrTreeRow].BeginEdit();
                if (e_Value == "")
                {
                    this.SourceDataTable.Rows[CurrTreeRow][CurrColumn] = DBNull.Value;
                }
                else
                {
                    try
                    {
                        // First attempt: the raw text is assigned and the DataTable converts it to
                        // the column type. A conversion error is swallowed so the separator
                        // retries below still run.
                        this.SourceDataTable.Rows[CurrTreeRow][CurrColumn] = e_Value;
                    }
                    catch { }
                    CurrColumn = SaveCurrColumn;

                    //проверка введенного числа после присаивания на корректность введеного десятич разделителя
                    try
                    {
                        // Second attempt: both the typed text and the cell's text are read back
                        // through MyGalmeBex.GetDoubleValue with argument 8. If the two results
                        // differ, the text is written again with dots replaced by commas. For
                        // example, when "2.5" does not read back as the same number, "2,5" is
                        // written next.
                        if (MyGalmeBex.GetDoubleValue(e_Value, 8) != MyGalmeBex.GetDoubleValue(this.SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(), 8))
                        {
                            this.SourceDataTable.Rows[CurrTreeRow][CurrColumn] = e_Value.Replace(".", ",");
                        }
                    }
                    catch { }
                    CurrColumn = SaveCurrColumn;

                    // Third attempt: dots are replaced by the current thread's UI-culture decimal
                    // separator. This step has no inner try, so a conversion error here reaches
                    // the outer catch and cancels the whole row edit.
                    if (MyGalmeBex.GetDoubleValue(e_Value, 8) != MyGalmeBex.GetDoubleValue(this.SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(), 8))
                    {
                        NumberFormatInfo nfi = Thread.CurrentThread.CurrentUICulture.NumberFormat;
                        string ci = nfi.NumberDecimalSeparator;
                        this.SourceDataTable.Rows[CurrTreeRow][CurrColumn] = e_Value.Replace(".", ci);
                    }
                }
                // After a successful write, the grid's current cell is set back to
                // GridCurrentColumnIndex/GridCurrentRowIndex. An exception from this line also
                // cancels the edit.
                this.treeGridView1.CurrentCell = this.treeGridView1[GridCurrentColumnIndex, GridCurrentRowIndex];
            }
            catch (Exception e)
            {
                // Rolls back whatever the attempts assigned. The error is logged through
                // ActiveDatabase when one is present, with "UpdateDB" as the method label;
                // otherwise it is shown in a message box.
                this.SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                UpdateEditCancel = true;
                if (this.ActiveDatabase != null)
                {
                    this.ActiveDatabase.ErrorAdd(51068, "", e.Message, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                }
                else
                {
                    MessageBox.Show(e.Message);
                }
            }
            CurrColumn = SaveCurrColumn;
            #endregion

            // Both outcomes return true, so callers go on to UpdateDB even after a rollback.
            if (UpdateEditCancel == true)
            {
                this.SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                return true;
            }
            else
            {
                // Commits the row edit and repaints the grid so the converted value shows at once.
                this.SourceDataTable.Rows[CurrTreeRow].EndEdit();
                this.treeGridView1.Refresh();
                return true;
            }
        }
        #endregion

        #region OUCDateTimePicker Events
        /// <summary>
        /// Активация панели редактирования.
        /// </summary>
        private void ActivateDateTimePicker()
        {
            // GetCellDisplayRectangle is relative to the grid, so the grid's Left and Top are
            // added to place the picker in the user control's coordinates. The picker is sized one
            // pixel smaller than the cell.
            Rectangle rec;
            rec = treeGridView1.GetCellDisplayRectangle(this.CurrColumn, this.CurrRow, true);
            this.oucDateTimePicker1.Left = rec.Left + this.treeGridView1.Left;
            this.oucDateTimePicker1.Top = rec.Top + this.treeGridView1.Top;
            this.oucDateTimePicker1.Width = rec.Width - 1;
            this.oucDateTimePicker1.Height = rec.Height - 1;

            // Single-letter standard format strings are translated into the invariant culture's
            // pattern for the picker's CustomFormat. Anything else is passed through as is. For
            // example, "d" becomes the invariant short date pattern "MM/dd/yyyy", while
            // "dd.MM.yyyy HH:mm" is used unchanged. In this mapping "f", "F", "g", "o", "O" and
            // "U" give the full pattern, "G" gives the long date, and "t" and "T" give the short
            // time.
            if (this.treeGridView1.Columns[this.CurrColumn].DefaultCellStyle.Format != "")
            {
                // Patterns come from the invariant culture regardless of the user's culture.
                CultureInfo clInfo = CultureInfo.InvariantCulture;

                this.oucDateTimePicker1.dateTimePicker1.Format = DateTimePickerFormat.Custom;

                switch (this.treeGridView1.Columns[this.CurrColumn].DefaultCellStyle.Format)
                {
                    case "d":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.ShortDatePattern.ToString();
                        break;
                    case "D":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.LongDatePattern.ToString();
                        break;
                    case "f":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.FullDateTimePattern.ToString();
                        break;
                    case "F":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.FullDateTimePattern.ToString();
                        break;
                    case "g":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.FullDateTimePattern.ToString();
                        break;
                    case "G":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.LongDatePattern.ToString();
                        break;
                    case "m":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.MonthDayPattern.ToString();
                        break;
                    case "M":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.MonthDayPattern.ToString();
                        break;
                    case "o":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.FullDateTimePattern.ToString(); ;
                        break;
                    case "O":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.FullDateTimePattern.ToString(); ;
                        break;
                    case "r":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.RFC1123Pattern.ToString();
                        break;
                    case "R":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.RFC1123Pattern.ToString();
                        break;
                    case "s":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.SortableDateTimePattern.ToString();
                        break;
                    case "S":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.SortableDateTimePattern.ToString();
                        break;
                    case "t":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.ShortTimePattern.ToString();
                        break;
                    case "T":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.ShortTimePattern.ToString();
                        break;
                    case "u":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.UniversalSortableDateTimePattern.ToString();
                        break;
                    case "U":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.FullDateTimePattern.ToString();
                        break;
                    case "y":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.YearMonthPattern.ToString();
                        break;
                    case "Y":
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = clInfo.DateTimeFormat.YearMonthPattern.ToString();
                        break;
                    default:
                        this.oucDateTimePicker1.dateTimePicker1.CustomFormat = this.treeGridView1.Columns[this.CurrColumn].DefaultCellStyle.Format;
                        break;
                }
            }

            #region If Datetime.Value = DBNull.Value then set Today

            // A DBNull cell opens at today's date. Otherwise the cell text is parsed with
            // DateTime.Parse under the current culture, and text that does not parse throws out of
            // this method.
            if (DBNull.Value.Equals(this.SourceDataTable.Rows[CurrTreeRow][CurrColumn]))
            {
                this.oucDateTimePicker1.dateTimePicker1.Value = DateTime.Today;
            }
            else
            {
                this.oucDateTimePicker1.dateTimePicker1.Value = DateTime.Parse(this.SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString());
            }
            #endregion

            // The format is set to Custom whatever the column format is. With an empty column
            // format, the picker keeps whatever CustomFormat it already had. ShowUpDown false
            // gives the drop-down calendar instead of spin buttons.
            this.oucDateTimePicker1.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.oucDateTimePicker1.dateTimePicker1.ShowUpDown = false;

            // Font precedence is: the grid's row default style, then the column's default style,
            // then the grid's default style.
            if (this.treeGridView1.RowsDefaultCellStyle.Font != null)
            {
                this.oucDateTimePicker1.dateTimePicker1.Font = this.treeGridView1.RowsDefaultCellStyle.Font;
            }
            else if (this.treeGridView1.Columns[this.CurrColumn].DefaultCellStyle.Font != null)
            {
                this.oucDateTimePicker1.dateTimePicker1.Font = this.treeGridView1.Columns[this.CurrColumn].DefaultCellStyle.Font;
            }
            else
            {
                this.oucDateTimePicker1.dateTimePicker1.Font = this.treeGridView1.DefaultCellStyle.Font;
            }
            this.oucDateTimePicker1.Visible = true;
            // Tag is cleared, so BeforeStartUpdate receives an empty column-name value for an
            // editor opened here.
            this.oucDateTimePicker1.Tag = "";
            this.oucDateTimePicker1.dateTimePicker1.Focus();

            // eKeyChar is the key that started editing, with "" and "NONE" meaning no key. A digit
            // is replayed with SendKeys after focus so the first keystroke lands in the picker.
            // For example, typing 1 on a date cell opens the picker and sends "1" to it. Other
            // characters are dropped.
            if ((eKeyChar != "") && (eKeyChar != "NONE") && (Char.IsDigit(eKeyChar[0]) == true))
            {
                SendKeys.Send(eKeyChar[0].ToString());
            }

            // If the grid's current cell no longer matches CurrRow/CurrColumn after activation,
            // SetCurrentCell realigns it.
            if (this.CurrRow != this.treeGridView1.CurrentCell.RowIndex || this.CurrColumn != this.treeGridView1.CurrentCell.ColumnIndex)
            {
                this.SetCurrentCell(this.CurrColumn, this.CurrRow);
            }
        }



        /// <summary>
        /// Сохранение введенной в оконное поле даты и времени в таблицу и выход из режима редактирования.
        /// </summary>
        private void oucDateTimePicker1_OUCDateTimePickerChanged(object sender, 
                                                                 OUCDateTimePickerEventArgs e)
        {
            bool UpdateEditCancel = false;

            if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                bool nullvalues = false;

                // Only the presence of subscribers is checked here; the old value is then read
                // from SourceDataTable directly.
                if (this.BeforeStartUpdate != null)
                {
                    string  TMPCA_ColumnName = "";
                    if (this.oucDateTimePicker1.Tag != null) { TMPCA_ColumnName = this.oucDateTimePicker1.Tag.ToString(); }

                    SaveCurrColumn = CurrColumn;
                    // The new value is sent as the picker's DateTime.ToString() text in the
                    // current culture.
                    BeforeStartUpdateArgs args = new BeforeStartUpdateArgs(false, this.CurrTreeRow, this.CurrColumn, this.GetColumnNameForEventParameter(), this.SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(), e.DateTimePickerValue.ToString(), nullvalues, TMPCA_ColumnName, this.WizardID, this.WizardTableID);
                    args.FinishEditing = true;
                    this.OnBeforeStartUpdate(args);

                    this.DonotRiseSelectionChange = true;
                    this.CurrentColumnIndex = SaveCurrColumn;
                    this.CurrColumn = SaveCurrColumn;
                    this.DonotRiseSelectionChange = false;

                    // NewValue is parsed back with DateTime.Parse and passed through
                    // MyGalmeBex.GetDateTimeValue with true. When the subscriber leaves it
                    // unchanged, this round trip through default text drops fractions of a second.
                    // Text that does not parse throws here.
                    e.DateTimePickerValue = MyGalmeBex.GetDateTimeValue(DateTime.Parse(args.NewValue), true);

                    if (args.Cancel)
                    {
                        UpdateEditCancel = true;
                    }
                }
            }

            if (e.PressedKey == Keys.Return)
            {

                if (!UpdateEditCancel)
                {
                    if (this.SetDateTimeValueToDatatableCell(e.DateTimePickerValue) == false)
                    {
                        this.oucDateTimePicker1.dateTimePicker1.Focus();
                        return;
                    }
                    if (this.UpdateDB() == false)
                    {
                        this.oucDateTimePicker1.dateTimePicker1.Focus();
                        return;
                    }
                }

                this.UfterUpdateEvent("");

                this.SaveSelctedCells();

                if (!e.Leave)
                {
                    this.SetCellAfterEnterKey();
                }

                this.oucDateTimePicker1.Visible = false;
            }
            else if (e.PressedKey == Keys.Tab)
            {
                if (!UpdateEditCancel)
                {
                    if (this.SetDateTimeValueToDatatableCell(e.DateTimePickerValue) == false)
                    {
                        this.oucDateTimePicker1.dateTimePicker1.Focus();
                        return;
                    }
                    if (this.UpdateDB() == false)
                    {
                        this.oucDateTimePicker1.dateTimePicker1.Focus();
                        return;
                    }
                }
                this.oucDateTimePicker1.Visible = false;

                this.UfterUpdateEvent("");

                this.SaveSelctedCells();

                // In this Tab branch the cursor moves and CallVELVETRO runs without checking
                // e.Leave, unlike the numeric and check box handlers.
                this.SetNextCellAfterTabKey(!e.Shift);

                this.CallVELVETRO();
            }
            else if (e.PressedKey == Keys.Escape)
            {
                this.oucDateTimePicker1.Visible = false;
            }
        }


        /// <summary>
        /// Assigns the DateTime to the current cell in one row edit and resets the grid's current
        /// cell. It returns false only for a missing table. Any exception cancels the edit, is
        /// reported, and true is still returned.
        /// </summary>
        private bool SetDateTimeValueToDatatableCell(DateTime e_Value)
        {
            if (this.SourceDataTable == null) { return false; }
            bool UpdateEditCancel = false;
            SaveCurrColumn = CurrColumn;
            #region Try to set new Value

            try
            {
                this.SourceDataTable.Rows[CurrTreeRow].BeginEdit();
                this.SourceDataTable.Rows[CurrTreeRow][CurrColumn] = e_Value;
                this.treeGridView1.CurrentCell = this.treeGridView1[GridCurrentColumnIndex, GridCurrentRowIndex];
            }
            catch (Exception e)
            {
                this.SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                UpdateEditCancel = true;
                if (this.ActiveDatabase != null)
                {
                    this.ActiveDatabase.ErrorAdd(51068, "", e.Message, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                }
                else
                {
                    MessageBox.Show(e.Message);
                }
            }
            CurrColumn = SaveCurrColumn;
            #endregion

            if (UpdateEditCancel == true)
            {
                this.SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                return true;
            }
            else
            {
                this.SourceDataTable.Rows[CurrTreeRow].EndEdit();
                this.treeGridView1.Refresh();
                return true;
            }
        }
        #endregion

        #region OUCCheckBox Events
        /// <summary>
        /// Активация.
        /// </summary>
        private void ActivateCheckBox()
        {
            // This editor sets the grid's current cell before it appears, so the selection already
            // matches the cell being edited.
            Rectangle rec;
            rec = treeGridView1.GetCellDisplayRectangle(this.CurrColumn, this.CurrRow, true);

            this.treeGridView1.CurrentCell = this.treeGridView1[this.CurrColumn, this.CurrRow];

            this.oucCheckBox1.Left = rec.Left + this.treeGridView1.Left;
            this.oucCheckBox1.Top = rec.Top + this.treeGridView1.Top;
            this.oucCheckBox1.Width = rec.Width - 1;
            this.oucCheckBox1.Height = rec.Height - 1;
            this.oucCheckBox1.Visible = true;
            this.oucCheckBox1.checkBox1.Visible = true;

            #region
            try
            {
                // A space that opened the editor toggles the value: null, "false", "" or "0" opens
                // checked, and anything else opens unchecked. With any other start key the box
                // mirrors the cell; for example, a cell holding "True" opens checked.
                if (this.eKeyChar == " ")
                {
                    if (this.treeGridView1.Rows[CurrRow].Cells[CurrColumn].Value == null)
                    {
                        this.oucCheckBox1.checkBox1.Checked = true;
                    }
                    else if (this.treeGridView1.Rows[CurrRow].Cells[CurrColumn].Value.ToString().ToLower() == "false" || this.treeGridView1.Rows[CurrRow].Cells[CurrColumn].Value.ToString() == "" || this.treeGridView1.Rows[CurrRow].Cells[CurrColumn].Value.ToString() == "0")
                    {
                        this.oucCheckBox1.checkBox1.Checked = true;
                    }
                    else
                    {
                        this.oucCheckBox1.checkBox1.Checked = false;
                    }
                }
                else
                {
                    if (this.treeGridView1.Rows[CurrRow].Cells[CurrColumn].Value == null)
                    {
                        this.oucCheckBox1.checkBox1.Checked = false;
                    }
                    else if (this.treeGridView1.Rows[CurrRow].Cells[CurrColumn].Value.ToString().ToLower() == "false" || this.treeGridView1.Rows[CurrRow].Cells[CurrColumn].Value.ToString() == "" || this.treeGridView1.Rows[CurrRow].Cells[CurrColumn].Value.ToString() == "0")
                    {
                        this.oucCheckBox1.checkBox1.Checked = false;
                    }
                    else
                    {
                        this.oucCheckBox1.checkBox1.Checked = true;
                    }
                }
            }
            catch { }
            #endregion

            // Clears Tag so the column-name value sent to BeforeStartUpdate is empty.
            this.oucCheckBox1.Tag = "";
            this.oucCheckBox1.checkBox1.Focus();

            if (this.CurrRow != this.treeGridView1.CurrentCell.RowIndex || this.CurrColumn != this.treeGridView1.CurrentCell.ColumnIndex)
            {
                this.SetCurrentCell(this.CurrColumn, this.CurrRow);
            }
        }


        /// <summary>
        /// Запись в БД.
        /// </summary>
        private void oucCheckBox1_OUCCheckBoxChanged(object sender, 
                                                     OUCCheckBoxEventArgs e )
        {
            bool UpdateEditCancel = false;

            if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                bool nullvalues = false;

                // The check box value is sent to subscribers as "True" or "False", and the old
                // value as the cell's text.
                if (this.BeforeStartUpdate != null)
                {
                    string TMPCA_ColumnName = "";
                    if (this.oucCheckBox1.Tag != null) { TMPCA_ColumnName = this.oucCheckBox1.Tag.ToString(); }
                    SaveCurrColumn = CurrColumn;
                    BeforeStartUpdateArgs args = new BeforeStartUpdateArgs(false, this.CurrTreeRow, this.CurrColumn, this.GetColumnNameForEventParameter(), this.SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(), e.CheckValue.ToString(), nullvalues, TMPCA_ColumnName, this.WizardID, this.WizardTableID);
                    args.FinishEditing = true;
                    this.OnBeforeStartUpdate(args);

                    this.DonotRiseSelectionChange = true;
                    this.CurrentColumnIndex = SaveCurrColumn;
                    this.CurrColumn = SaveCurrColumn;
                    this.DonotRiseSelectionChange = false;
                    // The subscriber's NewValue is turned back into a bool with
                    // MyGalmeBex.GetBooleanValue, so a subscriber can override the checked state.
                    e.CheckValue = MyGalmeBex.GetBooleanValue(args.NewValue);
                    if (args.Cancel)
                    {
                        UpdateEditCancel = true;
                    }
                }
            }

            if (e.PressedKey == Keys.Return)
            {

                if (!UpdateEditCancel)
                {
                    // As with the other editors, a false result means only that SourceDataTable is
                    // missing, and the editor keeps focus.
                    if (this.SetBoolValueToDatatableCell(e.CheckValue) == false)
                    {
                        this.oucCheckBox1.checkBox1.Focus();
                        return;
                    }

                    if (this.UpdateDB() == false)
                    {
                        this.oucCheckBox1.checkBox1.Focus();
                        return;
                    }
                }
                this.UfterUpdateEvent("");

                this.SaveSelctedCells();

                if (!e.Leave)
                {
                    this.SetCellAfterEnterKey();
                }

                this.oucCheckBox1.Visible = false;
            }
            else if (e.PressedKey == Keys.Tab)
            {
                if (!UpdateEditCancel)
                {
                    if (this.SetBoolValueToDatatableCell(e.CheckValue) == false)
                    {
                        this.oucCheckBox1.checkBox1.Focus();
                        return;
                    }

                    if (this.UpdateDB() == false)
                    {
                        this.oucCheckBox1.checkBox1.Focus();
                        return;
                    }
                }
                this.oucCheckBox1.Visible = false;

                this.UfterUpdateEvent("");

                this.SaveSelctedCells();

                if (!e.Leave)
                {
                    this.SetNextCellAfterTabKey(!e.Shift);

                    this.CallVELVETRO();
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                this.oucCheckBox1.Visible = false;
            }
        }



        /// <summary>
        /// Writes the bool into the current cell in one row edit and resets the grid's current
        /// cell. It returns false only for a missing table. A failed assignment is cancelled,
        /// reported, and still returns true.
        /// </summary>
        private bool SetBoolValueToDatatableCell(bool e_Value)
        {
            if (this.SourceDataTable == null) { return false; }
            bool UpdateEditCancel = false;
            SaveCurrColumn = CurrColumn;

            #region Пробуем присвоить новое значение
            try
            {
                this.SourceDataTable.Rows[CurrTreeRow].BeginEdit();
                this.SourceDataTable.Rows[CurrTreeRow][CurrColumn] = e_Value;
                this.treeGridView1.CurrentCell = this.treeGridView1[GridCurrentColumnIndex, GridCurrentRowIndex];
            }
            catch (Exception e)
            {
                this.SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                UpdateEditCancel = true;
                if (this.ActiveDatabase != null)
                {
                    this.ActiveDatabase.ErrorAdd(51068, "", e.Message, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                }
                else
                {
                    MessageBox.Show(e.Message);
                }
            }
            CurrColumn = SaveCurrColumn;
            #endregion

            if (UpdateEditCancel == true)
            {
                this.SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                return true;
            }
            else
            {
                this.SourceDataTable.Rows[CurrTreeRow].EndEdit();
                this.treeGridView1.Refresh();
                return true;
            }
        }
        #endregion

        #region OUCImagePicker Events
        /// <summary>
        /// Метод активации панели ввода Image.
        /// </summary>
        private void ActivateImage()
        {
            Rectangle rec;
            rec = treeGridView1.GetCellDisplayRectangle(this.CurrColumn, this.CurrRow, true);
            // Запись о выделении текущей ячейки
            this.treeGridView1.CurrentCell = this.treeGridView1[this.CurrColumn, this.CurrRow];
            //  Размещение контрола на форме
            this.oucImagePicker1.Left = rec.Left + this.treeGridView1.Left;
            this.oucImagePicker1.Top = rec.Top + this.treeGridView1.Top;
            this.oucImagePicker1.Width = rec.Width - 1;
            this.oucImagePicker1.Height = rec.Height - 1;

            // Сделать панельку видимой
            this.oucImagePicker1.Visible = true;
            // Clears the user control's own background image; the picker's own image is set below.
            this.BackgroundImage = null;

            #region Установка изображения
            // A non-null cell must hold a byte array, which MyGalmeBex.byteArrayToImage turns into
            // the picker's preview. A DBNull cell shows no image.
            if (!DBNull.Value.Equals(this.SourceDataTable.Rows[CurrTreeRow][CurrColumn]))
            {
                this.oucImagePicker1.BackgroundImage = MyGalmeBex.byteArrayToImage((byte[])this.SourceDataTable.Rows[CurrTreeRow][CurrColumn]);
            }
            else
            {
                this.oucImagePicker1.BackgroundImage = null;
            }
            #endregion

            this.oucImagePicker1.Tag = "";
            // Focus goes to the open button, so Enter or Tab can be handled by the picker right
            // away.
            this.oucImagePicker1.buttonOpen.Focus();

            if (this.CurrRow != this.treeGridView1.CurrentCell.RowIndex || this.CurrColumn != this.treeGridView1.CurrentCell.ColumnIndex)
            {
                this.SetCurrentCell(this.CurrColumn, this.CurrRow);
            }
        }

        /// <summary>
        /// Сохранение или отмена выбранного изображения и выход из режима редактирования.
        /// </summary>
        private void oucImagePicker1_OUCImagePickerChanged(object sender, 
                                                           OUCImagePickerEventArgs e)
        {
            bool UpdateEditCancel = false;

            if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                #region
                // Subscribers get only the null state, not the image bytes. The old value is "NOT
                // NULL" when the cell has data, and the new value is "NOT NULL" when the picker
                // holds an image. NewValue is never read back, so a subscriber can cancel but
                // cannot replace the image.
                string Val1 = "NULL";
                string Val2 = "NULL";

                if (!DBNull.Value.Equals(this.SourceDataTable.Rows[CurrTreeRow][CurrColumn]))
                {
                    Val1 = "NOT NULL";
                }
                if (e.ResultImagePickerValue != null)
                {
                    Val2 = "NOT NULL";
                }
                bool nullvalues = false;
                #endregion

                if (this.BeforeStartUpdate != null)
                {
                    string TMPCA_ColumnName = "";
                    if (this.oucImagePicker1.Tag != null) { TMPCA_ColumnName = this.oucImagePicker1.Tag.ToString(); }
                    SaveCurrColumn = CurrColumn;

                    BeforeStartUpdateArgs args = new BeforeStartUpdateArgs(false, this.CurrTreeRow, this.CurrColumn, this.GetColumnNameForEventParameter(), Val1, Val2, nullvalues, TMPCA_ColumnName, this.WizardID, this.WizardTableID);
                    args.FinishEditing = true;
                    this.OnBeforeStartUpdate(args);

                    this.DonotRiseSelectionChange = true;
                    this.CurrentColumnIndex = SaveCurrColumn;
                    this.CurrColumn = SaveCurrColumn;
                    this.DonotRiseSelectionChange = false;
                    
                    if (args.Cancel)
                    {
                        UpdateEditCancel = true;
                    }
                }
            }
 
            if (e.PressedKey == Keys.Return)
            {
                if (!UpdateEditCancel)
                {
                    if (this.SetImageValueToDatatableCell(e.ResultImagePickerValue) == false)
                    {
                        this.oucImagePicker1.buttonOpen.Focus();
                        return;
                    }

                    if (this.UpdateDB() == false)
                    {
                        this.oucImagePicker1.buttonOpen.Focus();
                        return;
                    }
                }

                this.UfterUpdateEvent("");

                this.SaveSelctedCells();
                // In this Enter branch the cursor moves without checking e.Leave.
                this.SetCellAfterEnterKey();

                // RaiseImageChanged is turned off before hiding on every exit key: Enter, Tab and
                // Escape.
                this.oucImagePicker1.RaiseImageChanged = false;
                this.oucImagePicker1.Visible = false;
            }
            else if (e.PressedKey == Keys.Tab)
            {
                if (!UpdateEditCancel)
                {
                    if (this.SetImageValueToDatatableCell(e.ResultImagePickerValue) == false)
                    {
                        this.oucImagePicker1.buttonOpen.Focus();
                        return;
                    }

                    if (this.UpdateDB() == false)
                    {
                        this.oucImagePicker1.buttonOpen.Focus();
                        return;
                    }
                }
                this.oucImagePicker1.RaiseImageChanged = false;
                this.oucImagePicker1.Visible = false;

                this.UfterUpdateEvent("");

                this.SaveSelctedCells();

                this.SetNextCellAfterTabKey(!e.Shift);

                this.CallVELVETRO();
            }
            else if (e.PressedKey == Keys.Escape)
            {
                this.oucImagePicker1.RaiseImageChanged = false;
                this.oucImagePicker1.Visible = false;
            }
        }


        /// <summary>
        /// Converts the image with MyGalmeBex.imageToByteArray and stores the bytes in the current
        /// cell. Unlike the other setters, it neither resets the grid's current cell nor refreshes
        /// the grid. It returns false only for a missing table, and true otherwise, even after a
        /// cancelled edit.
        /// </summary>
        private bool SetImageValueToDatatableCell(Image e_Value)
        {
            if (this.SourceDataTable == null) { return false; }
            bool UpdateEditCancel = false;
            SaveCurrColumn = CurrColumn;

            #region Пробуем присвоить новое значение
            try
            {
                this.SourceDataTable.Rows[CurrTreeRow].BeginEdit();
                this.SourceDataTable.Rows[CurrTreeRow][CurrColumn] = MyGalmeBex.imageToByteArray(e_Value, "");
            }
            catch (Exception e)
            {
                this.SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                UpdateEditCancel = true;
                if (this.ActiveDatabase != null)
                {
                    this.ActiveDatabase.ErrorAdd(51068, "", e.Message, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                }
                else
                {
                    MessageBox.Show(e.Message);
                }
            }
            CurrColumn = SaveCurrColumn;
            #endregion

            if (UpdateEditCancel == true)
            {
                this.SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                return true;
            }
            else
            {
                this.SourceDataTable.Rows[CurrTreeRow].EndEdit();
                return true;
            }

        }
        #endregion

        #region OUCDocumentPicker Events
        /// <summary>
        /// Метод активации панели ввода Document.
        /// </summary>
        private void ActivateDocument()
        {
            // Positions the document picker over the cell the same way the other editors are
            // positioned. This method only loads a document for display; no commit handler for it
            // appears here.
            Rectangle rec;
            rec = treeGridView1.GetCellDisplayRectangle(this.CurrColumn, this.CurrRow, true);
            this.oucDocumentPicker1.Left = rec.Left + this.treeGridView1.Left;
            this.oucDocumentPicker1.Top = rec.Top + this.treeGridView1.Top;
            this.oucDocumentPicker1.Width = rec.Width - 1;
            this.oucDocumentPicker1.Height = rec.Height - 1;
            this.oucDocumentPicker1.Visible = true;
            // Cleared first so a document from a previously edited cell is never shown for this
            // one.
            this.oucDocumentPicker1.ResultDocument = null;

            #region Подготовка документа к предоставлению.

            // The document is loaded only when the cell is not DBNull. The bytes are fetched from
            // the database, not taken from the grid's table.
            if (!DBNull.Value.Equals(this.SourceDataTable.Rows[CurrTreeRow][CurrColumn]))
            {
                try
                {
                    // The row's auto-increment key is needed to find the stored document. An
                    // AutoIncrementField of -1 means no such key is known, so the picker is closed
                    // with a message.
                    if (this.AutoIncrementField != -1)//УНИКАЛЬНОЕ
                    {
                        // TableName may name a view: OA_Views is queried for the table behind it,
                        // with single quotes doubled in the name. When no row matches, an empty
                        // result falls back to TableName itself.
                        String RealTable = MyGalmeBex.GetValue("[TableName]", "[OA_Views]", "[ViewName]='" + this.TableName.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, null, null);

                        if (RealTable == "")
                        {
                            RealTable = TableName;
                        }

                        long AutoIncrementValue;
                        // When the key text does not parse as a long, AutoIncrementValue stays 0.
                        long.TryParse(this.SourceDataTable.Rows[CurrTreeRow][AutoIncrementFieldName].ToString(), out AutoIncrementValue);

                        // Reads the CA_ColumnName column of the one matching row into
                        // TMPDataTable. For example, key 42 gives "SELECT [col] FROM table WHERE
                        // [key]=42", with the number formatted in the invariant culture.
                        MyGalmeBex.FillDataTableFromDatabase("SELECT [" + CA_ColumnName + "] FROM " + RealTable + " WHERE [" + AutoIncrementFieldName + "]=" + AutoIncrementValue.ToString(CultureInfo.InvariantCulture), TMPDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, null, null);
  
                        // When no row comes back or the column is DBNull, ResultDocument stays
                        // null.
                        if (TMPDataTable.Rows.Count > 0 && !DBNull.Value.Equals(TMPDataTable.Rows[0][0]))
                        {
                            this.oucDocumentPicker1.ResultDocument = (byte[])TMPDataTable.Rows[0][0];
                        }

                    }
                    else
                    {
                        MessageBox.Show("AutoIncrement field does not determined!");
                        this.oucDocumentPicker1.Visible = false;
                        return;
                    }
                }
                catch (Exception e)
                {
                    // A load failure hides the picker but does not return, so the Tag reset, focus
                    // and current-cell check below still run.
                    MessageBox.Show(e.Message);
                    this.oucDocumentPicker1.Visible = false;
                }
            }
            #endregion

            this.oucDocumentPicker1.Tag = "";
            this.oucDocumentPicker1.buttonOpen.Focus();

            // Realigns the grid's current cell when it no longer matches CurrRow/CurrColumn, as
            // the other Activate methods do.
            if (this.CurrRow != this.treeGridView1.CurrentCell.RowIndex || this.CurrColumn != this.treeGridView1.CurrentCell.ColumnIndex)
            {
                this.SetCurrentCell(this.CurrColumn, this.CurrRow);
            }
        }

        #endregion
    }
}
