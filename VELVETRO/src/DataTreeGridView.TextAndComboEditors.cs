/*
 * Edits tree-grid cells in place with overlay editor controls. CallVELVETRO checks its
 * preconditions and lets BeforeUpdate subscribers cancel. It then asks MyVELVETRO_Tools for the
 * column's edit type and calls one Activate method, which places the matching control over the
 * current cell and fills it from SourceDataTable, or from eKeyChar when a typed key started the
 * edit. The change handlers for the text-box-button, combo-button and combo-box editors share one
 * sequence on Return or Tab: raise BeforeStartUpdate, write through SetStringValueToDatatableCell,
 * call UpdateDB, raise the after-update event and save the selection. Enter then moves the current
 * cell, while Tab moves to the next cell and calls CallVELVETRO again to open its editor.
 * CurrColumn, CurrRow, CurrTreeRow, eKeyChar and the editor flags are shared fields that every
 * step reads and writes, so the Activate methods must run after CurrColumn and CurrRow point at
 * the cell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OA_BusinessObject;
using System.IO;
using System.Reflection;
using TreeGridViewLib;
using DevExpress.XtraReports.UI;
using VELVETRO;
using GalmeBex;


namespace VELVETRO {
    public partial class DataTreeGridView : System.Windows.Forms.UserControl {
        #region My Code
   
        #region GridView
        /// <summary>
        /// Puts back a saved scroll position and current cell; -1 in a row or column index skips
        /// that part. A row index past the end is clamped to the last row: with RowCount 10 and a
        /// saved row of 12, row 9 is used. The ref parameters are only read. Both assignments share
        /// one try, so if the first throws, the current cell is not restored either.
        /// </summary>
        private void ReStorePosition(ref int firstVisibleColIndex, ref int firstVisibleRowIndex, ref int curCellColIndex, ref int curCellRowIndex) {
            try {
                // RowCount > 0 keeps the clamp from indexing row -1 of an empty grid.
                if (firstVisibleColIndex != -1 && firstVisibleRowIndex != -1 && treeGridView1.RowCount > 0) {
                    // izvajam try-catch, ker v nekaterih okoljih to povzroca errorje
                    treeGridView1.FirstDisplayedCell = firstVisibleRowIndex < treeGridView1.RowCount ? treeGridView1[firstVisibleColIndex, firstVisibleRowIndex] : treeGridView1[firstVisibleColIndex, treeGridView1.RowCount - 1];
                }
                // Same clamp as above, applied to the current cell instead of the first displayed
                // cell.
                if (curCellColIndex != -1 && curCellRowIndex != -1 && treeGridView1.RowCount > 0) {
                    // izvajam try-catch, ker v nekaterih okoljih to povzroca errorje
                    treeGridView1.CurrentCell = curCellRowIndex < treeGridView1.RowCount ? treeGridView1[curCellColIndex, curCellRowIndex] : treeGridView1[curCellColIndex, treeGridView1.RowCount - 1];
                }
            } catch {
            }
        }

        #endregion Grid
        #region VELVETRO

        /// <summary>
        /// Opens the editor for the cell at CurrColumn/CurrRow; CurrRow locates the grid cell,
        /// while CurrTreeRow indexes SourceDataTable.Rows. Each guard returns silently, so an empty
        /// table, disabled updates or a column index past the table's columns opens nothing.
        /// </summary>
        private void CallVELVETRO() {
            if (SourceDataTable == null) { return; }
            if (SourceDataTable.Rows.Count == 0) { return; }
            if (!EnableUpdate) { return; }
            // CurrColumn is checked against the data table's columns, not the grid's, because the
            // value and edit type are taken from SourceDataTable.
            if (CurrColumn >= SourceDataTable.Columns.Count) { return; }
            // The args are built only when subscribers exist; IsDoubleClick and eKeyChar tell the
            // handler whether a double click or a keystroke started the edit, and setting Cancel
            // stops before any editor is shown.
            if (BeforeUpdate != null) {
                BeforeUpdateArgs MyBeforeUpdateArgs = new BeforeUpdateArgs(false, CurrTreeRow, CurrColumn,
                                                                        GetColumnNameForEventParameter(),
                                                                        GetGridViewRowIndex(), IsDoubleClick, WizardID, WizardTableID, eKeyChar);
                OnBeforeUpdate(MyBeforeUpdateArgs);
                if (MyBeforeUpdateArgs.Cancel) { return; }
            }

            // dam na hitro, da ne gre nikoli v Exception
            if (CurrColumn == -1) {
                // This check comes after BeforeUpdate, so subscribers are still notified for
                // column -1; without it, the Columns[CurrColumn] lookups below would throw.
                return;
            }
            // Paired with BringToFrontPositionOnVertScrollBar at the end; both run only when the
            // method gets past every guard.
            SendToBackPositionOnVertScrollBar();
            // The edit type is looked up by column name against SourceDataTable and _FieldTable;
            // an edit type with no case below opens no editor, but the status-row sync and the
            // IsDoubleClick reset still run.
            ColumnEditType = MyVELVETRO_Tools.GetColumnType(SourceDataTable, _FieldTable, SourceDataTable.Columns[CurrColumn].ColumnName, true);
            CA_ColumnName = MyVELVETRO_Tools.GetColumnCaption(SourceDataTable, _FieldTable, SourceDataTable.Columns[CurrColumn].ColumnName);
            switch (ColumnEditType) {
                // Plain TextBox is an editable text box with its button hidden; the flag must be
                // set before Activate because Activate reads it to decide ReadOnly.
                case ColumnEditTypeENUM.TextBox: {
                        TextBoxButtonIsWithUpdate = true;
                        ActivateTextBoxWithouButton();
                        break;
                    }
                // With the flag false, ActivateTextBox makes the text read-only, so the value can
                // change only through the button's TextBoxButtonClick handler.
                case ColumnEditTypeENUM.TextBoxButton: {
                        TextBoxButtonIsWithUpdate = false;
                        ActivateTextBox();
                        break;
                    }
                case ColumnEditTypeENUM.TextBoxButtonWithUpdate: {
                        TextBoxButtonIsWithUpdate = true;
                        ActivateTextBox();
                        break;
                    }
                // NumericBoxIsWithCalculator controls whether ActivateNumericTextBox shows button1
                // and how wide it makes the text field.
                case ColumnEditTypeENUM.NumericBox: {
                        NumericBoxIsWithCalculator = true;
                        ActivateNumericTextBox();
                        break;
                    }
                case ColumnEditTypeENUM.NumericBoxWithoutCalculator: {
                        NumericBoxIsWithCalculator = false;
                        ActivateNumericTextBox();
                        break;
                    }
                // DropDownList lets the user pick only from the list; ComboBoxWithTextBox below
                // uses DropDown, which also accepts typed text.
                case ColumnEditTypeENUM.ComboBox: {
                        ActivateComboBox(ComboBoxStyle.DropDownList);
                        break;
                    }
                case ColumnEditTypeENUM.ComboButton: {
                        ActivateComboButton(ComboBoxStyle.DropDownList);
                        break;
                    }
                case ColumnEditTypeENUM.ComboBoxWithTextBox: {
                        ActivateComboBox(ComboBoxStyle.DropDown);
                        break;
                    }
                case ColumnEditTypeENUM.DateTimePicker: {
                        ActivateDateTimePicker();
                        break;
                    }
                case ColumnEditTypeENUM.CheckBox: {
                        ActivateCheckBox();
                        break;
                    }
                case ColumnEditTypeENUM.ImagePicker: {
                        ActivateImage();
                        break;
                    }
                case ColumnEditTypeENUM.DocumentPicker: {
                        ActivateDocument();
                        break;
                    }
            }

            // ce je prikazana se statuts vrstica, potem v njej kopiram indeitente, ki jih kopiram v statusbar 
            if (dataGridViewStat.Visible) {
                // Moves the status grid's current cell in row 0 to the same column index as the
                // edited cell; any exception, for example when the status grid has fewer columns,
                // is ignored.
                try {
                    dataGridViewStat.CurrentCell = dataGridViewStat[treeGridView1.CurrentCell.ColumnIndex, 0];
                } catch {
                }
            }
            // Reset so that a later call started by a key or by Tab is not reported to
            // BeforeUpdate as a double click.
            IsDoubleClick = false;
            BringToFrontPositionOnVertScrollBar();
        }

        /// <summary>
        /// Hides all eight editor controls without writing their contents to SourceDataTable, so
        /// any pending text is dropped.
        /// </summary>
        public void CloseAllVELVETRO() {
            if (oucTextBoxButton1.Visible) {oucTextBoxButton1.Visible = false;}
            if (oucComboBox1.Visible) {oucComboBox1.Visible = false;}
            if (oucComboButton1.Visible) {oucComboButton1.Visible = false; }
            if (oucNumericTextBox1.Visible) {oucNumericTextBox1.Visible = false;}
            if (oucDateTimePicker1.Visible) {oucDateTimePicker1.Visible = false;}
            if (oucCheckBox1.Visible) {oucCheckBox1.Visible = false;}
            if (oucImagePicker1.Visible) {oucImagePicker1.Visible = false;}
            if (oucDocumentPicker1.Visible) {oucDocumentPicker1.Visible = false;}
        }

        #region TextBoxButton

        /// <summary>
        /// Opens the text editor with its button hidden. Font precedence: the grid's
        /// RowsDefaultCellStyle, then the column's DefaultCellStyle, then the grid's
        /// DefaultCellStyle. The text is made read-only when TextBoxButtonIsWithUpdate is false.
        /// </summary>
        private void ActivateTextBoxWithouButton() {
            // The cell rectangle is relative to the grid; the code below adds the grid's Left and
            // Top to turn it into editor coordinates.
            Rectangle CurrCellRect = treeGridView1.GetCellDisplayRectangle(CurrColumn, CurrRow, true);
            if (treeGridView1.RowsDefaultCellStyle.Font != null) { oucTextBoxButton1.textBox1.Font = treeGridView1.RowsDefaultCellStyle.Font; }
            else {
                if (treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font != null) { oucTextBoxButton1.textBox1.Font = treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font; }
                else { oucTextBoxButton1.textBox1.Font = treeGridView1.DefaultCellStyle.Font; }
            }
            // The editor stays hidden while it is moved and filled, and is shown again just before
            // it takes focus.
            oucTextBoxButton1.Visible = false;

            // Example: a cell at (40, 20) sized 100x22 in a grid at (5, 30) puts the editor at
            // (44, 49) sized 101x23, one pixel larger on each side so it covers the cell border.
            oucTextBoxButton1.Left = CurrCellRect.Left + treeGridView1.Left - 1;
            oucTextBoxButton1.Top = CurrCellRect.Top + treeGridView1.Top - 1;
            oucTextBoxButton1.Width = CurrCellRect.Width + 1;
            oucTextBoxButton1.Height = CurrCellRect.Height + 1;
            oucTextBoxButton1.textBox1.AcceptsTab = true;

            oucTextBoxButton1.button1.Visible = false;
            oucTextBoxButton1.textBox1.ReadOnly = !TextBoxButtonIsWithUpdate;
            oucTextBoxButton1.textBox1.Dock = System.Windows.Forms.DockStyle.None;
            // With the button hidden, the text box takes the editor width less a 10-pixel margin:
            // 101 gives 91.
            oucTextBoxButton1.textBox1.Width = oucTextBoxButton1.Width - 10;
            oucTextBoxButton1.textBox1.Location = new Point(3, 2);

            // eKeyChar holds the key that started editing; empty and "NONE" both mean no key. A
            // typed key replaces the cell's content, and SelectionStart 2 is clamped by the text
            // box to the end of the one-character text, so the caret follows the key.
            if (eKeyChar != "" && eKeyChar != "NONE") {
                // These two lines act on oucComboButton1, not on oucTextBoxButton1.
                oucComboButton1.textBox1.Focus();
                oucComboButton1.RaiseTextChanged = true;
                oucTextBoxButton1.textBox1.Text = eKeyChar;
                oucTextBoxButton1.textBox1.SelectionStart = 2;
            } else {
                oucComboButton1.RaiseTextChanged = false;
                // A DBNull cell is shown as empty text; any other value is shown through ToString.
                if (DBNull.Value.Equals(SourceDataTable.Rows[CurrTreeRow][CurrColumn])) {
                    oucTextBoxButton1.textBox1.Text = "";
                } else {
                    oucTextBoxButton1.textBox1.Text = SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString();
                    oucTextBoxButton1.textBox1.SelectionStart = 0; //mogoce sem 0 pustiti, v primeru ce zelimo da se ne zagree editor
                }
            }
            // Tag is cleared on every open; the Return/Tab handler passes it as the extra value of
            // BeforeStartUpdate.
            oucTextBoxButton1.Tag = "";
            oucTextBoxButton1.Visible = true;
            oucTextBoxButton1.textBox1.Focus();
        }

        /// <summary>
        /// Same placement and font rules as ActivateTextBoxWithouButton, but button1 is shown, the
        /// editor is made visible before its text is filled, and the grid's current cell is
        /// realigned at the end.
        /// </summary>
        private void ActivateTextBox() {
            Rectangle CurrCellRect = treeGridView1.GetCellDisplayRectangle(CurrColumn, CurrRow, true);
            if (treeGridView1.RowsDefaultCellStyle.Font != null) { oucTextBoxButton1.textBox1.Font = treeGridView1.RowsDefaultCellStyle.Font; }
            else {
                if (treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font != null) { oucTextBoxButton1.textBox1.Font = treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font; }
                else { oucTextBoxButton1.textBox1.Font = treeGridView1.DefaultCellStyle.Font; }
            }

            oucTextBoxButton1.Left = CurrCellRect.Left + treeGridView1.Left - 1;
            oucTextBoxButton1.Top = CurrCellRect.Top + treeGridView1.Top - 1;
            oucTextBoxButton1.Width = CurrCellRect.Width + 1;
            oucTextBoxButton1.Height = CurrCellRect.Height + 1;
            oucTextBoxButton1.button1.Visible = true;
            oucTextBoxButton1.textBox1.Dock = System.Windows.Forms.DockStyle.None;
            // The text box leaves room for the button plus a 10-pixel margin: a 101-pixel editor
            // with a 25-pixel button gives a 66-pixel text box.
            oucTextBoxButton1.textBox1.Width = oucTextBoxButton1.Width - oucTextBoxButton1.button1.Width - 10;
            oucTextBoxButton1.textBox1.Location = new Point(3, 2);
            oucTextBoxButton1.Visible = true;
            oucTextBoxButton1.textBox1.AcceptsTab = true;
            // ReadOnly is true for TextBoxButton and false for TextBox and
            // TextBoxButtonWithUpdate, following the flag CallVELVETRO set.
            oucTextBoxButton1.textBox1.ReadOnly = !TextBoxButtonIsWithUpdate;

            if (eKeyChar != "" && eKeyChar != "NONE") {
                oucTextBoxButton1.textBox1.Text = eKeyChar;
                oucTextBoxButton1.textBox1.SelectionStart = 2;
            } else {
                if (DBNull.Value.Equals(SourceDataTable.Rows[CurrTreeRow][CurrColumn])) {
                    oucTextBoxButton1.textBox1.Text = "";
                } else {
                    oucTextBoxButton1.textBox1.Text = SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString();
                }
            }
            oucTextBoxButton1.Tag = "";
            oucTextBoxButton1.textBox1.Focus();
            // If the grid's CurrentCell differs from the cell being edited, SetCurrentCell moves
            // it, so the grid's selection matches the editor.
            if (CurrRow != treeGridView1.CurrentCell.RowIndex || CurrColumn != treeGridView1.CurrentCell.ColumnIndex) {
                SetCurrentCell(CurrColumn, CurrRow);
            }
        }

        /// <summary>
        /// Handles button clicks and keys from the text editor. A button click goes to
        /// TextBoxButtonClick first. Return and Tab then pass through BeforeStartUpdate, the write
        /// and UpdateDB, and the navigation step. Escape hides the editor without writing.
        /// </summary>
        private void oucTextBoxButton1_OUCTextBoxChanged(object sender, OUCTextBoxEventArgs e) {
            bool FinishEditing = false;
            // The subscriber decides: FinishEditing skips the write but still runs the key
            // handling below; Cancel only refocuses; otherwise its textBoxValue replaces the text
            // and the editor stays open. With no subscriber, a click falls through to the key
            // checks.
            if (e.ButtonClicked) {
                string tempValue = e.textBoxValue;
                bool MyErrorRaised = false;
                if (TextBoxButtonClick != null) {
                    TextBoxButtonEventArgs MyTextBoxButtonEventArgs = new TextBoxButtonEventArgs(false, tempValue, CurrRow, CurrColumn,
                                                                                                    GetColumnNameForEventParameter(), MyErrorRaised, WizardID, WizardTableID);
                    OnTextBoxButtonClick(MyTextBoxButtonEventArgs);
                    if (MyTextBoxButtonEventArgs.FinishEditing) {
                        FinishEditing = true;
                    } else {
                        if (MyTextBoxButtonEventArgs.Cancel) {
                            oucTextBoxButton1.textBox1.Focus();
                            return;
                        }
                        oucTextBoxButton1.textBox1.Text = MyTextBoxButtonEventArgs.textBoxValue;
                        return;
                    }
                }
            }
            if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab) {
                bool Cancel = false;
                if (BeforeStartUpdate != null) {
                    string tempValue = "";
                    if (oucTextBoxButton1.Tag != null) { tempValue = oucTextBoxButton1.Tag.ToString(); }
                    // The column is saved before BeforeStartUpdate and restored after it, with
                    // DonotRiseSelectionChange raised only during the restore, so the write below
                    // targets the column that was being edited.
                    SaveCurrColumn = CurrColumn;
                    BeforeStartUpdateArgs MyBeforeStartUpdateArgs = new BeforeStartUpdateArgs(false, CurrTreeRow, CurrColumn,
                                                                                                        GetColumnNameForEventParameter(),
                                                                                                        SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(),
                                                                                                        e.textBoxValue,
                                                                                                        Cancel, tempValue, WizardID, WizardTableID);
                    // NewValue from the handler replaces the typed value, so subscribers can
                    // rewrite it. Their Cancel sets FinishEditing, which skips the write and
                    // UpdateDB but still hides the editor and raises the after-update event.
                    MyBeforeStartUpdateArgs.FinishEditing = true;
                    OnBeforeStartUpdate(MyBeforeStartUpdateArgs);
                    DonotRiseSelectionChange = true;
                    CurrentColumnIndex = SaveCurrColumn;
                    CurrColumn = SaveCurrColumn;
                    DonotRiseSelectionChange = false;
                    e.textBoxValue = MyBeforeStartUpdateArgs.NewValue;
                    if (MyBeforeStartUpdateArgs.Cancel) {
                        FinishEditing = true;
                    }
                }
            }
            if (e.PressedKey == Keys.Return) {
                if (FinishEditing == false) {
                    // If the write or the database update fails, the editor stays visible and
                    // focused with the user's text, and the after-update event is not raised.
                    if (!SetStringValueToDatatableCell(e.textBoxValue)) {oucTextBoxButton1.textBox1.Focus(); return;}
                    if (!UpdateDB()) { oucTextBoxButton1.textBox1.Focus(); return; }
                }
                // Enter raises the after-update event before hiding and calls
                // SetCellAfterEnterKey, but opens no editor. Tab, below, hides first, moves
                // forward (or backward with Shift) and opens the editor at the new cell through
                // CallVELVETRO. When e.Leave is set, editing ended because focus left, so the
                // current cell is not moved.
                UfterUpdateEvent("");
                SaveSelctedCells();
                if (!e.Leave) {SetCellAfterEnterKey();}
                oucTextBoxButton1.Visible = false;
            } else if (e.PressedKey == Keys.Tab) {
                if (FinishEditing == false) {
                    if (!SetStringValueToDatatableCell(e.textBoxValue)) { oucTextBoxButton1.textBox1.Focus(); return; }
                    if (!UpdateDB()) { oucTextBoxButton1.textBox1.Focus(); return; }
                }
                oucTextBoxButton1.Visible = false;
                UfterUpdateEvent("");
                SaveSelctedCells();
                if (!e.Leave) {SetNextCellAfterTabKey(!e.Shift);CallVELVETRO();}
            } else if (e.PressedKey == Keys.Escape) {
                oucTextBoxButton1.Visible = false;
                oucTextBoxEventHandler("");
            }
        }


        #endregion TextBoxButton

        #region ComboButton
        /// <summary>
        /// Opens the combo-button editor one pixel inside the cell on each side (width and height
        /// minus 1, no -1 offset). RaiseTextChanged is true only when a typed key started the edit
        /// and false when the stored value is loaded.
        /// </summary>
        private void ActivateComboButton(ComboBoxStyle _style) {
            Rectangle CurrCellRect = treeGridView1.GetCellDisplayRectangle(CurrColumn, CurrRow, true);
            if (treeGridView1.RowsDefaultCellStyle.Font != null) { oucComboButton1.textBox1.Font = treeGridView1.RowsDefaultCellStyle.Font; }
            else {
                if (treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font != null) { oucComboButton1.textBox1.Font = treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font; }
                else { oucComboButton1.textBox1.Font = treeGridView1.DefaultCellStyle.Font; }
            }
            oucComboButton1.Visible = false;
            oucComboButton1.Left = CurrCellRect.Left + treeGridView1.Left;
            oucComboButton1.Top = CurrCellRect.Top + treeGridView1.Top;
            oucComboButton1.Width = CurrCellRect.Width - 1;
            oucComboButton1.Height = CurrCellRect.Height - 1;
            oucComboButton1.textBox1.AcceptsTab = true;

            oucComboButton1.Visible = true;
            oucComboButton1.Tag = "";

            // The key path leaves Combolist as it was; only the stored-value path below clears it.
            if (eKeyChar != "" && eKeyChar != "NONE") {
                oucComboButton1.textBox1.Focus();
                oucComboButton1.RaiseTextChanged = true;
                oucComboButton1.textBox1.Text = eKeyChar;
                oucComboButton1.textBox1.SelectionStart = 2;
                return;
            } else {
                oucComboButton1.RaiseTextChanged = false;
                // Combolist is cleared on both branches, so no list from a previous cell remains;
                // entries come from ComboButtonListNeeded subscribers when the editor sets
                // FillComboListValueNeeded.
                if (DBNull.Value.Equals(SourceDataTable.Rows[CurrTreeRow][CurrColumn])) {
                    oucComboButton1.textBox1.Text = "";
                    oucComboButton1.Combolist.Rows.Clear();
                } else {
                    oucComboButton1.textBox1.Text = SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString();
                    oucComboButton1.Combolist.Rows.Clear();
                    
                }
                oucComboButton1.textBox1.Focus();
                return;
            }
        }

        /// <summary>
        /// Three exclusive cases: the editor asks for its list, its button was clicked, or a key
        /// was pressed. The key case follows the same Return/Tab/Escape sequence as the text editor
        /// but also carries the Tag value into the after-update event.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e) {
            bool FinishEditing = false;
            if (e.FillComboListValueNeeded) {
                ComboButtonListNeededEventArgs MyComboButtonListNeededEventArgs = new ComboButtonListNeededEventArgs(
                                                                                                        CurrTreeRow,
                                                                                                        CurrColumn,
                                                                                                        GetColumnNameForEventParameter(),
                                                                                                        e.ComboBoxValue,
                                                                                                        e.ComboList,
                                                                                                        oucComboButton1.ForceToChooseFromComboList,
                                                                                                        WizardID, WizardTableID);
                OnComboButtonListNeeded(MyComboButtonListNeededEventArgs);
                // ForceToChooseFromComboList is sent to the handler and read back, so the
                // subscriber can change whether free text is accepted.
                oucComboButton1.ForceToChooseFromComboList = MyComboButtonListNeededEventArgs.ForceToChooseFromComboList;
            } else if (e.ButtonClicked) {
                if (ComboButtonButtonClick != null) {
                    string tempValue = "";
                    if (oucComboButton1.Tag != null) { tempValue = oucComboButton1.Tag.ToString(); }
                    bool MyErrorRaised = false;
                    bool MyFinish = false;
                    ComboButtonButtonEventArgs MyComboButtonButtonEventArgs = new ComboButtonButtonEventArgs(CurrTreeRow, CurrColumn,
                                                                                                                GetColumnNameForEventParameter(),
                                                                                                                oucComboButton1.textBox1,
                                                                                                                tempValue, MyErrorRaised, MyFinish, GetGridViewRowIndex(),
                                                                                                                WizardID, WizardTableID);
                    OnComboButtonButtonClick(MyComboButtonButtonEventArgs);
                    // Unless cancelled, the handler's TagValue becomes the editor's Tag, which is
                    // later passed both to BeforeStartUpdate and to UfterUpdateEvent.
                    if (MyComboButtonButtonEventArgs.Cancel == false) {
                        oucComboButton1.Tag = MyComboButtonButtonEventArgs.TagValue;
                        oucComboButton1.textBox1.Focus();
                    }
                    // Finish hides and clears the editor without writing to SourceDataTable.
                    if (MyComboButtonButtonEventArgs.Finish) {
                        oucComboButton1.Visible = false;
                        oucComboButton1.textBox1.Text = "";
                        return;
                    }
                }
            } else {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab) {
                    bool Cancel = false;
                    // This handler also requires SourceDataTable to be non-null before reading the
                    // old value for the args.
                    if (BeforeStartUpdate != null && SourceDataTable != null) {
                        string tempValue = "";
                        if (oucComboButton1.Tag != null) { tempValue = oucComboButton1.Tag.ToString(); }

                        SaveCurrColumn = CurrColumn;
                        BeforeStartUpdateArgs MyBeforeStartUpdateArgs = new BeforeStartUpdateArgs(false, CurrTreeRow, CurrColumn,
                                                                                                        GetColumnNameForEventParameter(),
                                                                                                        SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(),
                                                                                                        e.ComboBoxValue, Cancel, tempValue,
                                                                                                        WizardID, WizardTableID);
                        MyBeforeStartUpdateArgs.FinishEditing = true;
                        OnBeforeStartUpdate(MyBeforeStartUpdateArgs);
                        DonotRiseSelectionChange = true;
                        CurrentColumnIndex = SaveCurrColumn;
                        CurrColumn = SaveCurrColumn;
                        DonotRiseSelectionChange = false;
                        e.ComboBoxValue = MyBeforeStartUpdateArgs.NewValue;
                        if (MyBeforeStartUpdateArgs.Cancel) {
                            FinishEditing = true;
                        }
                    }
                }
                if (e.PressedKey == Keys.Return) {
                    if (FinishEditing == false) {
                        if (!SetStringValueToDatatableCell(e.ComboBoxValue)) { oucComboButton1.textBox1.Focus(); return; }
                        if (!UpdateDB()) {oucComboButton1.textBox1.Focus();return;}
                    }
                    // The Tag set by the button handler is passed to the after-update event; the
                    // text is cleared after navigation, so the next open starts empty.
                    string MyTagValue = ""; if (oucComboButton1.Tag != null) { MyTagValue = oucComboButton1.Tag.ToString(); }
                    UfterUpdateEvent(MyTagValue);
                    oucComboButton1.Visible = false;
                    SaveSelctedCells();
                    if (!e.Leave) { SetCellAfterEnterKey(); }
                    oucComboButton1.textBox1.Text = "";
                } else if (e.PressedKey == Keys.Tab) {
                    if (FinishEditing == false) {
                        if (!SetStringValueToDatatableCell(e.ComboBoxValue)) { oucComboButton1.textBox1.Focus(); return; }
                        if (!UpdateDB()) { oucComboButton1.textBox1.Focus(); return; }
                    }
                    string MyTagValue = ""; if (oucComboButton1.Tag != null) { MyTagValue = oucComboButton1.Tag.ToString(); }
                    UfterUpdateEvent(MyTagValue);
                    oucComboButton1.Visible = false;
                    SaveSelctedCells();
                    if (!e.Leave) { SetNextCellAfterTabKey(!e.Shift); CallVELVETRO(); }
                } else if (e.PressedKey == Keys.Escape) {
                    // Escape hides the editor and clears its text without writing.
                    oucComboButton1.Visible = false;
                    oucComboButton1.textBox1.Text = "";
                }
            }
        }

      /// <summary>
      /// Writes a string into row CurrTreeRow, column CurrColumn of SourceDataTable inside
      /// BeginEdit/EndEdit. Returns false only when the table is null or the assignment throws;
      /// CurrTreeRow -1 writes nothing and returns true. The DataRow converts the string to the
      /// column's DataType, so text that does not convert, such as "abc" in an integer column,
      /// throws and the row edit is cancelled.
      /// </summary>
      private bool SetStringValueToDatatableCell(string e_Value) {
            if (SourceDataTable == null) { return false; }
            if (CurrTreeRow != -1) {
                SaveCurrColumn = CurrColumn;
                bool MyError = false;
                SourceDataTable.Rows[CurrTreeRow].BeginEdit();
                try {
                    SourceDataTable.Rows[CurrTreeRow][CurrColumn] = e_Value;
                    //Select Row and Cell for Focus
                    treeGridView1.CurrentCell = treeGridView1[GridCurrentColumnIndex, GridCurrentRowIndex];
                } catch (Exception ex) {
                    MyError = true;
                    if (ActiveDatabase != null) {
                        // With a database object the error is logged through ErrorAdd with code
                        // 51068; without one it is shown in a message box.
                        ActiveDatabase.ErrorAdd(51068, "", ex.Message, "",
                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            GetType().Name, "UpdateDB", "", 0);
                    } else {
                        MessageBox.Show(ex.Message);
                    }
                }
                // CurrColumn is put back to its value from before the write on both the success
                // and the failure path.
                CurrColumn = SaveCurrColumn;
                if (MyError) {
                    SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                    treeGridView1.Refresh();
                    return false;
                }
                SourceDataTable.Rows[CurrTreeRow].EndEdit();
                treeGridView1.Refresh();
            }
            return true;
        }

        /// <summary>
        /// The combo-box editor's handler. A button click raises ComboBoxButtonClick with the combo
        /// control itself and returns; with no subscriber, the click does nothing further because
        /// the key branch is in the else.
        /// </summary>
        private void oucComboBox1_OUCComboBoxChanged(object sender, OUCComboBoxEventArgs e) {
            bool FinishEditing = false;
            if (e.ButtonClicked) {
                if (ComboBoxButtonClick != null) {
                    ComboBoxButtonEventArgs MyComboBoxButtonEventArgs = new ComboBoxButtonEventArgs(CurrTreeRow, CurrColumn,
                                                                                                        GetColumnNameForEventParameter(),
                                                                                                        oucComboBox1.comboBox1,
                                                                                                        WizardID, WizardTableID);
                    OnComboBoxButtonClick(MyComboBoxButtonEventArgs);
                    return;
                }
            } else {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab) {
                    bool Cancel = false;
                    // Unlike the combo-button handler, this does not check SourceDataTable for
                    // null before reading the old value.
                    if (BeforeStartUpdate != null) {
                        string tempValue = "";
                        if (oucComboBox1.Tag != null) { tempValue = oucComboBox1.Tag.ToString(); }
                        SaveCurrColumn = CurrColumn;
                        BeforeStartUpdateArgs MyBeforeStartUpdateArgs = new BeforeStartUpdateArgs(false, CurrTreeRow, CurrColumn,
                                                                                                        GetColumnNameForEventParameter(),
                                                                                                        SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString(),
                                                                                                        e.ComboBoxValue, Cancel, tempValue,
                                                                                                        WizardID, WizardTableID);
                        MyBeforeStartUpdateArgs.FinishEditing = true;
                        OnBeforeStartUpdate(MyBeforeStartUpdateArgs);
                        DonotRiseSelectionChange = true;
                        CurrentColumnIndex = SaveCurrColumn;
                        CurrColumn = SaveCurrColumn;
                        DonotRiseSelectionChange = false;
                        e.ComboBoxValue = MyBeforeStartUpdateArgs.NewValue;
                        if (MyBeforeStartUpdateArgs.Cancel) {
                            FinishEditing = true;
                        }
                    }
                }
                if (e.PressedKey == Keys.Return) {
                    // je potrebno se premaknit na naslednjo celico, ker se lahko zgodi, da ne bo vec kontrole treba
                    if (FinishEditing == false) {
                        if (!SetStringValueToDatatableCell(e.ComboBoxValue)) { oucComboBox1.comboBox1.Focus(); return; }
                        if (!UpdateDB()) { oucComboBox1.comboBox1.Focus(); return; }
                    }
                    UfterUpdateEvent("");
                    SaveSelctedCells();
                    if (!e.Leave) { SetCellAfterEnterKey(); }
                    oucComboBox1.Visible = false;
                } else if (e.PressedKey == Keys.Tab) {
                    // As with Return, a failed write or update keeps the editor open and focused,
                    // and the Tab move is skipped.
                    if (FinishEditing == false) {
                        if (!SetStringValueToDatatableCell(e.ComboBoxValue)) { oucComboBox1.comboBox1.Focus(); return; }
                        if (!UpdateDB()) { oucComboBox1.comboBox1.Focus(); return; }
                    }
                    oucComboBox1.Visible = false;
                    UfterUpdateEvent("");
                    SaveSelctedCells();
                    if (!e.Leave) { SetNextCellAfterTabKey(!e.Shift); CallVELVETRO(); }
                } else if (e.PressedKey == Keys.Escape) {
                    // Escape only hides the combo; the value in the table is unchanged.
                    oucComboBox1.Visible = false;
                }
            }
        }
        #endregion ComboButton

        #region ComboBox
        /// <summary>
        /// Opens the combo over the exact cell rectangle. The DropDownStyle passed in is applied
        /// after the text is set.
        /// </summary>
        private void ActivateComboBox(ComboBoxStyle _style) {
            Rectangle CurrCellRect = treeGridView1.GetCellDisplayRectangle(CurrColumn, CurrRow, true);
            if (treeGridView1.RowsDefaultCellStyle.Font != null) { oucComboBox1.comboBox1.Font = treeGridView1.RowsDefaultCellStyle.Font; }
            else {
                if (treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font != null) { oucComboBox1.comboBox1.Font = treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font; }
                else { oucComboBox1.comboBox1.Font = treeGridView1.DefaultCellStyle.Font; }
            }

            oucComboBox1.Visible = false;
            oucComboBox1.Left = CurrCellRect.Left + treeGridView1.Left;
            oucComboBox1.Top = CurrCellRect.Top + treeGridView1.Top;
            oucComboBox1.Width = CurrCellRect.Width;
            oucComboBox1.Height = CurrCellRect.Height;
            oucComboBox1.Visible = true;
            // For DBNull the text is cleared and the selection removed, but the item list from a
            // previous cell is left as it was.
            if (DBNull.Value.Equals(SourceDataTable.Rows[CurrTreeRow][CurrColumn])) {
                oucComboBox1.comboBox1.Text = "";
                oucComboBox1.comboBox1.SelectedIndex = -1;
            } else {
                // The list is replaced by the single current value, so in DropDownList style the
                // Text assignment can select an existing item.
                oucComboBox1.comboBox1.Items.Clear();
                oucComboBox1.comboBox1.Items.Add(SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString());
                oucComboBox1.comboBox1.Text = SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString();
            }
            oucComboBox1.Tag = "";

            oucComboBox1.comboBox1.DropDownStyle = _style;
            oucComboBox1.comboBox1.Focus();

            if (CurrRow != treeGridView1.CurrentCell.RowIndex || CurrColumn != treeGridView1.CurrentCell.ColumnIndex) {
                SetCurrentCell(CurrColumn, CurrRow);
            }
        }

        #endregion ComboBox

        #region NumericBox

        /// <summary>
        /// Opens the numeric editor one pixel inside the cell. The calculator button is shown only
        /// when NumericBoxIsWithCalculator is true. CallFromGrid is set on every open.
        /// </summary>
        private void ActivateNumericTextBox() {
            Rectangle CurrCellRect = treeGridView1.GetCellDisplayRectangle(CurrColumn, CurrRow, true);
            if (treeGridView1.RowsDefaultCellStyle.Font != null) { oucNumericTextBox1.numericTextBox1.Font = treeGridView1.RowsDefaultCellStyle.Font; }
            else {
                if (treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font != null) { oucNumericTextBox1.numericTextBox1.Font = treeGridView1.Columns[CurrColumn].DefaultCellStyle.Font; }
                else { oucNumericTextBox1.numericTextBox1.Font = treeGridView1.DefaultCellStyle.Font; }

            }

            oucNumericTextBox1.Left = CurrCellRect.Left + treeGridView1.Left;
            oucNumericTextBox1.Top = CurrCellRect.Top + treeGridView1.Top;
            oucNumericTextBox1.Width = CurrCellRect.Width - 1;
            oucNumericTextBox1.Height = CurrCellRect.Height - 1;
            oucNumericTextBox1.button1.Visible = NumericBoxIsWithCalculator;
            oucNumericTextBox1.CallFromGrid = true;
            oucNumericTextBox1.numericTextBox1.AcceptsTab = true;
            // Without the calculator button, the numeric field takes the editor width less 5
            // pixels; with the button, its width is not changed here.
            if (NumericBoxIsWithCalculator == false) { oucNumericTextBox1.numericTextBox1.Width = oucNumericTextBox1.Width - 5; }

            oucNumericTextBox1.Visible = true;
            if (eKeyChar != "" && eKeyChar != "NONE") {
                // A typed key is kept only if it is a digit or "-"; any other key clears the text,
                // and SelectionStart 1 on the empty text is clamped to 0.
                if (Char.IsDigit(eKeyChar[0]) || eKeyChar == "-") {
                    oucNumericTextBox1.numericTextBox1.Text = eKeyChar;
                    oucNumericTextBox1.numericTextBox1.SelectionStart = 2;
                } else {
                    oucNumericTextBox1.numericTextBox1.Text = "";
                    oucNumericTextBox1.numericTextBox1.SelectionStart = 1;
                }
            } else {
                // When CurrTreeRow is -1, the text is not set here.
                if (CurrTreeRow != -1) {
                    if (DBNull.Value.Equals(SourceDataTable.Rows[CurrTreeRow][CurrColumn])) {
                        oucNumericTextBox1.numericTextBox1.Text = "";
                    } else if (SourceDataTable.Rows[CurrTreeRow][CurrColumn].GetType() == typeof(decimal) || SourceDataTable.Rows[CurrTreeRow][CurrColumn].GetType() == typeof(double)) {
                        double DecValue = double.Parse(SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString());
                        oucNumericTextBox1.numericTextBox1.Text = DecValue.ToString();
                    } else {
                        oucNumericTextBox1.numericTextBox1.Text = SourceDataTable.Rows[CurrTreeRow][CurrColumn].ToString();
                    }
                }
            }
            oucNumericTextBox1.Tag = "";
            oucNumericTextBox1.numericTextBox1.Focus();
            // Same realignment as in the other editors: the grid's current cell is moved to the
            // edited cell if it differs.
            if (CurrRow != treeGridView1.CurrentCell.RowIndex || CurrColumn != treeGridView1.CurrentCell.ColumnIndex) {
                SetCurrentCell(CurrColumn, CurrRow);
            }
        }
        #endregion NumericBox

        #endregion VELVETRO
        #endregion My code
    }
}
