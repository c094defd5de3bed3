/*
 * Runs a find dialog over either a RichTextBox or a grid. In RichTextBox mode a Find click clears
 * old highlights, marks each occurrence of the text and adds the text to the history table shared
 * with the caller. In grid mode, Find next and Find previous scan from the current cell, in one
 * chosen column or across visible columns, then wrap to the other end, and move the grid's current
 * cell to the first match found. Matching reads the source DataTable and depends on the column
 * type. A grid hit, and closing the form, both raise GetGridFindResult; comboBoxColumns.Tag holds
 * either a column name or the fixed all-columns marker that selects the scan mode.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.ComponentModel;
using TreeGridViewLib;
using GalmeBex;
using OA_InterfaceTools;
using OA_BusinessObject;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing.Design;
using DevExpress.XtraReports.UI;

namespace VELVETRO
{
    /// <summary>
    /// Handler signature for GetGridFindResult, which carries the search text and context flag to
    /// the owner of the grid.
    /// </summary>
    public delegate void GetGridFindResultEventHandler(object sender, GetGridFindResultEventArgs e);

    /// <summary>
    /// Read-only payload built from FinedWhat and the check box state at the moment of a grid hit
    /// or of closing.
    /// </summary>
    public class GetGridFindResultEventArgs : EventArgs
    {
        private string _FindWhat;
        private Boolean _ContextSearch;

        public GetGridFindResultEventArgs(string FindWhat,Boolean ContextSearch)
        {
            _FindWhat = FindWhat;
            _ContextSearch = ContextSearch;
        }
        public string FindWhat
        {
            get { return _FindWhat; }
        }

        public Boolean ContextSearch
        {
            get { return _ContextSearch; }
        }
    }

    public class FormFind : Form
    {
        /// <summary>
        /// Instance created per form; FormClosed disposes it, so translation and option saving must
        /// happen before that.
        /// </summary>
        private VELVETRO_Tools MyTools = new VELVETRO_Tools();
        /// <summary>
        /// RichTextBox mode: the column picker and Find previous are unused here, and no
        /// AcceptButton or CancelButton is set, so Return and Escape are handled by the KeyDown
        /// handlers instead.
        /// </summary>
        public FormFind(RichTextBox pRichTextBox, int FindStartFrom, DataTable POldFindDataTable, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, ref string pFinedWhat, string GridTableName = "",Boolean ContextSearch = false)
        {
            lFindStartFrom = FindStartFrom;

            IsRichTextBox = true;
            lRichTextBox = pRichTextBox;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            ShowInTaskbar = false;

            _GridTableName = GridTableName;
            checkBoxContextSearch.Checked = ContextSearch;
            buttonPrevious.Visible = false;
            buttonOK.Text = "Find";
            // Setting Text fires TextChanged, but SetStartSerch returns at once because
            // _dataGridView is still null in this mode.
            comboBoxFinedWhat.Text = pFinedWhat;
            _DataTable = POldFindDataTable;
            TranslateWords();
            FillFinedWhatCombo();
        }

        /// <summary>
        /// Grid mode; the grid and tables are stored before FillColumnCombo and before the search
        /// text is set, because both the combo fill and the TextChanged handler read _dataGridView.
        /// </summary>
        public FormFind(TreeGridViewLib.TreeGridView treeGridView, DataGridView dataGridView, DataTable POldFindDataTable, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, ref string pFinedWhat, ref DataTable SourceDataTable, Boolean ExistsTreeColumn = false, string GridTableName = "", Boolean ContextSearch = false)
        {
            IsRichTextBox = false;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();
            ShowInTaskbar = false;

            _GridTableName = GridTableName;
            // Checking the box fires CheckedChanged, which copies the value into the public
            // ContextSearch field used by the text comparison.
            checkBoxContextSearch.Checked = ContextSearch;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonClose;

            _treeGridView = treeGridView;
            _dataGridView = dataGridView;
            _DataTable = POldFindDataTable;
            _SourceDataTable = SourceDataTable;
            _ExistsTreeColumn = ExistsTreeColumn;

            // TranslateWords runs first because it sets AllCols, the display text of the first
            // column-combo entry.
            TranslateWords();
            FillColumnCombo();
            comboBoxFinedWhat.Text = pFinedWhat;
            FillFinedWhatCombo();
        }

        public event GetGridFindResultEventHandler GetGridFindResult;

        private string _GridTableName = "";
        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        protected virtual void OnGetGridFindResult(GetGridFindResultEventArgs e)
        {
            if (GetGridFindResult != null)
                GetGridFindResult(this, e);
        }

        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Index 0 is the all-columns entry; any other entry stores its column name in Tag and, if
        /// that column is visible and the grid has rows, moves the current cell to it in the same
        /// row before focus returns to the text box.
        /// </summary>
        private void comboBoxColumns_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            SetStartSerch();

            if (comboBoxColumns.SelectedIndex > 0)
            {
                string ColName = (comboBoxColumns.Items[comboBoxColumns.SelectedIndex] as ComboItem).Tag;
                comboBoxColumns.Tag = ColName;
                if (_dataGridView.Columns[ColName].Visible.ToString() == "True" && _dataGridView.RowCount != 0)
                {
                    _dataGridView.CurrentCell = _dataGridView[ColName, _dataGridView.CurrentCell.RowIndex];
                }
            }
            else
            {
                comboBoxColumns.Tag = "-- All column --";
            }

            comboBoxFinedWhat.Select();
        }

        /// <summary>
        /// Records the text in FinedWhat so event args carry it, then searches forward in grid mode
        /// or highlights in RichTextBox mode.
        /// </summary>
        private void buttonOK_Click_1(object sender, EventArgs e)
        {
            FinedWhat = comboBoxFinedWhat.Text;

            if (!IsRichTextBox)
            {
                searchForQuickSerch(true);
                return;
            }

            // Find in RichTextBox
            searchInRichTextBox();

        }

        /// <summary>
        /// Clears earlier highlights, then marks each occurrence. The loop continues while the next
        /// start is at or before the last match, and each new start is one past the previous hit, so
        /// overlapping occurrences are marked too. With no match, LastIndexOf gives -1 and the loop
        /// never runs.
        /// </summary>
        private void searchInRichTextBox()
        {
            lRichTextBox.Select(0, lRichTextBox.Text.Length);
            lRichTextBox.SelectionBackColor = System.Drawing.Color.White;
            int SearchStart = lRichTextBox.TextLength;
            int TagCharPosition;
            TagCharPosition = 0;

            // Worked case: text "aaa" and search "aa" give ii 1; starts 0 and 1 each mark a hit
            // and the next start, 2, ends the loop.
            int ii = lRichTextBox.Text.LastIndexOf(comboBoxFinedWhat.Text);
            while (TagCharPosition <= ii)
            {
                // Find searches from TagCharPosition to the end and selects the hit, so the next
                // line colours only that selection.
                lRichTextBox.Find(comboBoxFinedWhat.Text, TagCharPosition, SearchStart, RichTextBoxFinds.None);
                lRichTextBox.SelectionBackColor = System.Drawing.Color.FromArgb(246, 185, 77);
                TagCharPosition = lRichTextBox.Text.IndexOf(comboBoxFinedWhat.Text, TagCharPosition) + 1;
            }

            // Only this path adds the term to the history table.
            AddTo_DataTable(comboBoxFinedWhat.Text);
        }

        private void comboBoxFinedWhat_TextChanged(object sender, EventArgs e)
        {
            SetStartSerch();
        }

        private string AllCols;
        /// <summary>
        /// Adds an all-columns entry, then each visible column in screen order, and preselects the
        /// current cell's column, or column 0 when the grid is empty.
        /// </summary>
        private void FillColumnCombo()
        {
            this.Text = this.Text + " " + _GridTableName;

            if (_dataGridView.ColumnCount == 0)
            {
                return;
            }

            // The display text may be translated, but the tag stays the fixed marker that the
            // search code compares against.
            comboBoxColumns.Items.Add(new ComboItem(AllCols, "-- All column --"));

            // The outer loop walks display positions and the inner loop finds the column at each
            // one, so with B at DisplayIndex 0 and A at 1 the list reads B, A.
            for (int i = 0; i < _dataGridView.ColumnCount; i++)
            {
                for (int i2 = 0; i2 < _dataGridView.ColumnCount; i2++)
                {
                    if (_dataGridView.Columns[i2].DisplayIndex == i && _dataGridView.Columns[i2].Visible == true)
                    {
                        comboBoxColumns.Items.Add(new ComboItem(_dataGridView.Columns[i2].HeaderText, _dataGridView.Columns[i2].Name));
                    }
                }

            }

            if (_dataGridView.RowCount != 0)
            {
                comboBoxColumns.Text = _dataGridView.Columns[_dataGridView.CurrentCell.ColumnIndex].HeaderText;
                comboBoxColumns.Tag = _dataGridView.Columns[_dataGridView.CurrentCell.ColumnIndex].Name;
            }
            else
            {
                comboBoxColumns.Text = _dataGridView.Columns[0].HeaderText;
                comboBoxColumns.Tag = _dataGridView.Columns[0].Name;
            }
        }

        /// <summary>
        /// Keeps the English all-columns label when no resource manager is returned, when GetString
        /// returns null, or when the lookup throws.
        /// </summary>
        private void TranslateWords()
        {
            ResourceManager rm = MyTools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            if (rm == null)
            {
                return;
            }

            // Labels
            AllCols = "-- All column --";
            try
            {
                AllCols = rm.GetString("-- All column --") ?? AllCols;
            }
            catch 
            {
            }

        }

        /// <summary>
        /// Loads the first field of each history row into the drop-down; nothing is loaded when no
        /// interface is supplied.
        /// </summary>
        private void FillFinedWhatCombo()
        {
            if (MyDORVOTRO_Interface == null)
            {
                return;
            }

            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                comboBoxFinedWhat.Items.Add(_DataTable.Rows[i][0]);
            }
        }

        /// <summary>
        /// A string.Compare match against any row's first field ends the method, so a term appears
        /// once; otherwise it goes into both the caller's table and the drop-down.
        /// </summary>
        private void AddTo_DataTable(string FinedWhat)
        {
            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                if (string.Compare(FinedWhat, _DataTable.Rows[i][0].ToString()) == 0)
                {
                    return;
                }
            }

            _DataTable.Rows.Add(new object[] {
        FinedWhat
      });
            comboBoxFinedWhat.Items.Add(FinedWhat);
        }

        /// <summary>
        /// Returns true when a match was found and made current; false when there is no current
        /// cell or both passes fail, in which case the "Can not find data!" label is shown.
        /// </summary>
        private Boolean searchForQuickSerch(Boolean IsForward)
        {
            if (_dataGridView.CurrentCell == null)
            {
                labelNoMoreResult.Visible = true;
                return false;
            }

            Cursor.Current = Cursors.WaitCursor;

            if (IsForward)
            {
                QuickSirchedRow = _dataGridView.CurrentCell.RowIndex;
                // In single-column mode one cell per row is checked, so the current row is skipped
                // by starting on the next one.
                if (comboBoxColumns.Tag.ToString() != "-- All column --")
                {
                    QuickSirchedRow = QuickSirchedRow + 1;
                }
                // For a forward search, the column index may go past the last column. SearchByRows
                // then moves on to the next row.
                QuickSirchedCol = _dataGridView.CurrentCell.ColumnIndex + 1;

                // Search from selected row
                if (SearchByRows(QuickSirchedRow, _dataGridView.Rows.Count - 1, QuickSirchedCol, _dataGridView.ColumnCount - 1, IsForward))
                {
                    Cursor.Current = Cursors.Default;
                    return true;
                }


                // Search from the first row
                if (SearchByRows(0, QuickSirchedRow, 0, QuickSirchedCol, IsForward))
                {
                    Cursor.Current = Cursors.Default;
                    return true;
                }
            }
            else
            {
                QuickSirchedRow = _dataGridView.CurrentCell.RowIndex;
                // Mirror of the forward case; on row 0 this gives -1, the compare for that row
                // throws inside its catch and returns false, and the wrap pass below runs.
                if (comboBoxColumns.Tag.ToString() != "-- All column --")
                {
                    QuickSirchedRow = QuickSirchedRow - 1;
                }
                // For a backward search, the column may become -1. SearchByRows then moves on to
                // the previous row.
                QuickSirchedCol = _dataGridView.CurrentCell.ColumnIndex - 1;

                if (SearchByRows (QuickSirchedRow,0,QuickSirchedCol,0, IsForward))
                {
                    Cursor.Current = Cursors.Default; 
                    return true;
                }

                // Wrap-around pass starting from the last row and moving upward.
                if (SearchByRows(_dataGridView.Rows.Count - 1, QuickSirchedRow, _dataGridView.ColumnCount - 1, QuickSirchedRow, IsForward))
                {
                    Cursor.Current = Cursors.Default;
                    return true;
                }
            }

            labelNoMoreResult.Visible = true;
            Cursor.Current = Cursors.Default;
            return false;
        }

        /// <summary>
        /// Walks rows from StartRow one step at a time in the chosen direction, stopping after
        /// EndRow going forward or below row 0 going backward. On a hit it sets the current cell,
        /// raises GetGridFindResult and returns true.
        /// </summary>
        private Boolean SearchByRows(int StartRow, int EndRow, int StartCol, int EndCol, Boolean IsForward)
        {
            int ColIndex = StartCol;
            for (int r = StartRow; ; )
            {
                if (comboBoxColumns.Tag.ToString() != "-- All column --")
                {
                    // The grid column is looked up by the same name used for the source table, so
                    // grid and table column names must match.
                    DataGridViewColumn GridColumn = _dataGridView.Columns[comboBoxColumns.Tag.ToString()];

                    if (RealCompareCellToFiledfValue(r, comboBoxColumns.Tag.ToString(), GridColumn))
                    {
                        // Only the row changes; the current cell keeps its column.
                        _dataGridView.CurrentCell = _dataGridView[_dataGridView.CurrentCell.ColumnIndex, r];
                        if (GetGridFindResult != null)
                        {
                            GetGridFindResultEventArgs NewEvents = new GetGridFindResultEventArgs(FinedWhat, checkBoxContextSearch.Checked);
                            OnGetGridFindResult(NewEvents);
                        }
                        return (true);
                    }
                }
                else
                {
                    bool LoopInCols = true;

                    while (LoopInCols)
                    {
                        // A start column outside the grid, from either direction, moves on to the
                        // next row in the search direction.
                        if (ColIndex > _dataGridView.Columns.Count - 1 || ColIndex < 0)
                        {
                            break;
                        }
                        // Index-based mode uses the same index in the grid and in
                        // _SourceDataTable, so grid column i must hold table column i.
                        DataGridViewColumn GridColumn = _dataGridView.Columns[ColIndex];
                        if (GridColumn.Visible == true)
                        {
                            if (RealCompareCellToFiledfValue(r, ColIndex, GridColumn))
                            {
                                _dataGridView.CurrentCell = _dataGridView[ColIndex, r];
                                if (GetGridFindResult != null)
                                {
                                    GetGridFindResultEventArgs NewEvents = new GetGridFindResultEventArgs(FinedWhat, checkBoxContextSearch.Checked);
                                    OnGetGridFindResult(NewEvents);
                                }
                                return (true);
                            }
                        }
                        if(IsForward)
                        {
                            ColIndex++;
                            if (ColIndex >= _dataGridView.ColumnCount)
                            {
                                LoopInCols = false;
                            }
                        }
                        else
                        {
                            ColIndex--;
                            if (ColIndex < 0)
                            {
                                LoopInCols = false;
                            }
                        }
                    }
                    // Only the first row starts mid-row; each later row is scanned from its first
                    // column going forward or its last column going backward.
                    if (IsForward)
                    {                   
                        ColIndex = 0;
                    }
                    else
                    {
                        ColIndex = _dataGridView.ColumnCount - 1;
                    }
                }
                if (IsForward)
                {
                    r++;
                    if (r > EndRow)
                    {
                        break;
                    }
                }
                else
                {
                    r--;
                    if (r < 0)
                    {
                        break;
                    }
                }
            }

            return (false);
        }

        /// <summary>
        /// Maps the grid row to a table row through the tree view when a tree column exists, then
        /// compares by the column's data type. Any exception, such as a row index outside the
        /// table, an unparsable number or DBNull, is caught and counts as no match.
        /// </summary>
        private Boolean RealCompareCellToFiledfValue(int RowIndex, int ColIndex, DataGridViewColumn DGVC)
        {
            try
            {
                int TableRowIndex = RowIndex;

                if (_ExistsTreeColumn)
                {
                    // Get real data table row index
                    TableRowIndex = _treeGridView.GetTableIndex(RowIndex);
                }

                DataColumn GridDataColumn = _SourceDataTable.Columns[ColIndex];
                string DataGridValue;
                if (GridDataColumn.DataType == typeof(Int32) || GridDataColumn.DataType == typeof(Double))
                {
                    // Get returned value format
                    string DataGridValueFormat = DGVC.DefaultCellStyle.Format;

                    // Make formated value
                    DataGridValue = Double.Parse(_SourceDataTable.Rows[TableRowIndex][ColIndex].ToString()).ToString(DataGridValueFormat);

                    // Compare values
                    if (double.Parse(DataGridValue) == double.Parse(comboBoxFinedWhat.Text))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (GridDataColumn.DataType == typeof(DateTime) || GridDataColumn.DataType == typeof(TimeSpan))
                {
                    // Get date value format
                    string DataGridValueFormat = DGVC.DefaultCellStyle.Format;

                    // Make formated value
                    DataGridValue = DateTime.Parse(_SourceDataTable.Rows[TableRowIndex][ColIndex].ToString()).ToString(DataGridValueFormat);

                    // Compare values
                    return (CompareValues(DataGridValue, false, false));
                }
                else if (GridDataColumn.DataType == typeof(bool))
                {
                    // Boolean cells match only search text "0" for false or "1" for true; any
                    // other text never matches.
                    if ((comboBoxFinedWhat.Text.Trim() == "0" && bool.Parse(_SourceDataTable.Rows[TableRowIndex][ColIndex].ToString()) == false) || (comboBoxFinedWhat.Text.Trim() == "1" && bool.Parse(_SourceDataTable.Rows[TableRowIndex][ColIndex].ToString()) == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else            
                {
                    // Text and other types are compared upper-cased, by substring when context
                    // search is on and by prefix otherwise.
                    DataGridValue = _SourceDataTable.Rows[TableRowIndex][ColIndex].ToString().ToUpper();
                    
                    // Compare values
                    return (CompareValues(DataGridValue, ContextSearch, false));
                }


            }
            catch
            {
            }

            return (false);
        }

        /// <summary>
        /// Same comparison as the index overload, but both the table column and the cell are read
        /// by column name.
        /// </summary>
        private Boolean RealCompareCellToFiledfValue(int RowIndex, string ColName, DataGridViewColumn DGVC)
        {
            try
            {
                int TableRowIndex = RowIndex;

                if (_ExistsTreeColumn)
                {
                    // Get real data table row index
                    TableRowIndex = _treeGridView.GetTableIndex(RowIndex);
                }
                DataColumn GridDataColumn;

                GridDataColumn = _SourceDataTable.Columns[ColName];

                string DataGridValue;
                if (GridDataColumn.DataType == typeof(Int32) || GridDataColumn.DataType == typeof(Double))
                {
                    // Get returned value format
                    string DataGridValueFormat = DGVC.DefaultCellStyle.Format;

                    // Make formated value
                    DataGridValue = Double.Parse(_SourceDataTable.Rows[TableRowIndex][ColName].ToString()).ToString(DataGridValueFormat);

                    // Compare values
                    if (double.Parse(DataGridValue) == double.Parse(comboBoxFinedWhat.Text))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (GridDataColumn.DataType == typeof(DateTime) || GridDataColumn.DataType == typeof(TimeSpan))
                {
                    // Get date value format
                    string DataGridValueFormat = DGVC.DefaultCellStyle.Format;

                    // Make formated value
                    DataGridValue = DateTime.Parse(_SourceDataTable.Rows[TableRowIndex][ColName].ToString()).ToString(DataGridValueFormat);

                    // Compare values
                    return (CompareValues(DataGridValue, false, false));
                }
                else if (GridDataColumn.DataType == typeof(bool))
                {
                    if ((comboBoxFinedWhat.Text.Trim() == "0" && bool.Parse(_SourceDataTable.Rows[TableRowIndex][ColName].ToString()) == false) || (comboBoxFinedWhat.Text.Trim() == "1" && bool.Parse(_SourceDataTable.Rows[TableRowIndex][ColName].ToString()) == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    DataGridValue = _SourceDataTable.Rows[TableRowIndex][ColName].ToString().ToUpper();

                    // Compare values
                    return (CompareValues(DataGridValue, ContextSearch, false));
                }
            }
            catch
            {
            }

            return (false);
        }

        /// <summary>
        /// The search text is upper-cased in the first two branches while DataGridValue is used as
        /// passed, so callers upper-case text values first. The length check keeps Substring from
        /// throwing: "VELVET" with search "vel" gives prefix "VEL", a match.
        /// </summary>
        private Boolean CompareValues(string DataGridValue, Boolean pContextSearch, Boolean WholeEqual)
        {
            try
            {
                if (pContextSearch)
                {
                    if (DataGridValue.IndexOf(comboBoxFinedWhat.Text.ToUpper()) >= 0)
                    {
                        return (true);
                    }
                }
                else if (!WholeEqual)
                {
                    if (DataGridValue.Length >= comboBoxFinedWhat.Text.Length  && DataGridValue.Substring(0, comboBoxFinedWhat.Text.Length) == comboBoxFinedWhat.Text.ToUpper())
                    {
                        return (true);
                    }
                }
                else
                {
                    if (DataGridValue == comboBoxFinedWhat.Text)
                    {
                        return (true);
                    }
                }
            }
            catch
            {
            }

            return (false);
        }

        /// <summary>
        /// Last text submitted by a Find button; passed out in GetGridFindResultEventArgs.
        /// </summary>
        public string FinedWhat;

        /// <summary>
        /// Kept equal to the check box by its CheckedChanged handler; used for text columns.
        /// </summary>
        public Boolean ContextSearch;

        // Start Search position
        private int StartSerchRow;
        private int StartSerchCol;
        private Boolean GotoStart = false;

        // Selected
        private int QuickSirchedRow;
        /// <summary>
        /// Start row and column computed by searchForQuickSerch for the current pass.
        /// </summary>
        private int QuickSirchedCol;

        /// <summary>
        /// Runs when the search text or chosen column changes; its visible effect is hiding the
        /// no-result label. It returns early until a grid is assigned.
        /// </summary>
        private void SetStartSerch()
        {
            // If form not showed
            if (_dataGridView == null)
            {
                return;
            }

            labelNoMoreResult.Visible = false;
            if (_dataGridView.RowCount != 0)
            {
                QuickSirchedRow = _dataGridView.CurrentCell.RowIndex + 1;
            }
            else
            {
                QuickSirchedRow = 1;
            }
            StartSerchRow = QuickSirchedRow;

            StartSerchCol = QuickSirchedCol;
            GotoStart = false;
            QuickSirchedCol = 0;
        }
        DataGridView _dataGridView;

        TreeGridViewLib.TreeGridView _treeGridView;

        DataTable _DataTable;
        DataTable _SourceDataTable;

        Boolean _ExistsTreeColumn;
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// Passes the final search text and context flag to the owner, then saves the form's
        /// options, which Load restores through SetFormOptionsFromUI.
        /// </summary>
        private void FormFind_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (GetGridFindResult != null)
            {
                GetGridFindResultEventArgs NewEvents = new GetGridFindResultEventArgs(FinedWhat, checkBoxContextSearch.Checked);
                OnGetGridFindResult(NewEvents);
            }

            MyTools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// RichTextBox mode has no columns, so the column picker and its label are hidden.
        /// </summary>
        private void FormFind_Load(object sender, EventArgs e)
        {
            MyTools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (IsRichTextBox)
            {
                comboBoxColumns.Visible = false;
                label2.Visible = false;
            }
        }

        private void FormFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            else if (e.KeyCode == Keys.Return)
            {
                buttonOK_Click_1(this, e);
            }
        }

        /// <summary>
        /// Lets Return search and Escape close while typing in the search box.
        /// </summary>
        private void comboBoxFinedWhat_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            else if (e.KeyCode == Keys.Return)
            {
                buttonOK_Click_1(this, e);
            }
        }

        private void checkBoxContextSearch_CheckedChanged(object sender, EventArgs e)
        {
            ContextSearch = checkBoxContextSearch.Checked;
        }

        /// <summary>
        /// Drops this form's references to both tables and disposes MyTools; the tables themselves
        /// belong to the caller.
        /// </summary>
        private void FormFind_FormClosed(object sender, FormClosedEventArgs e)
        {
            _DataTable = null;
            _SourceDataTable = null;
            MyTools.Dispose();
        }

        RichTextBox lRichTextBox;
        Boolean IsRichTextBox;
        int lFindStartFrom;
        /// <summary>
        /// Backward grid search; this button is hidden in RichTextBox mode.
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            FinedWhat = comboBoxFinedWhat.Text;
            searchForQuickSerch(false);
        }

        private IContainer components = null;
        private Label label1;
        private ComboBox comboBoxFinedWhat;
        private ComboBox comboBoxColumns;
        private Label label2;
        private Button buttonOK;
        private Button buttonClose;
        private Label labelNoMoreResult;
        private CheckBox checkBoxContextSearch;
        private Button buttonPrevious;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires their events. The no-result label starts
        /// hidden, and the form stays on top, centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormFind));
            this.label1 = new Label();
            this.comboBoxFinedWhat = new ComboBox();
            this.comboBoxColumns = new ComboBox();
            this.label2 = new Label();
            this.buttonOK = new Button();
            this.buttonClose = new Button();
            this.labelNoMoreResult = new Label();
            this.checkBoxContextSearch = new CheckBox();
            this.buttonPrevious = new Button();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.Location = new Point(6, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(101, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Find what";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            //
            // comboBoxFinedWhat
            //
            this.comboBoxFinedWhat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxFinedWhat.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.comboBoxFinedWhat.FormattingEnabled = true;
            this.comboBoxFinedWhat.Location = new Point(112, 4);
            this.comboBoxFinedWhat.Name = "comboBoxFinedWhat";
            this.comboBoxFinedWhat.Size = new Size(310, 24);
            this.comboBoxFinedWhat.TabIndex = 0;
            this.comboBoxFinedWhat.TextChanged += new EventHandler(this.comboBoxFinedWhat_TextChanged);
            this.comboBoxFinedWhat.KeyDown += new KeyEventHandler(this.comboBoxFinedWhat_KeyDown);
            //
            // comboBoxColumns
            //
            this.comboBoxColumns.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxColumns.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxColumns.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.comboBoxColumns.FormattingEnabled = true;
            this.comboBoxColumns.Location = new Point(112, 32);
            this.comboBoxColumns.Name = "comboBoxColumns";
            this.comboBoxColumns.Size = new Size(310, 24);
            this.comboBoxColumns.TabIndex = 1;
            this.comboBoxColumns.SelectionChangeCommitted += new EventHandler(this.comboBoxColumns_SelectionChangeCommitted);
            //
            // label2
            //
            this.label2.Location = new Point(6, 32);
            this.label2.Name = "label2";
            this.label2.Size = new Size(101, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Column";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            //
            // buttonOK
            //
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(6, 113);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(151, 25);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Find next";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click_1);
            //
            // buttonClose
            //
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.Location = new Point(328, 113);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(87, 25);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click_1);
            //
            // labelNoMoreResult
            //
            this.labelNoMoreResult.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelNoMoreResult.ForeColor = Color.FromArgb(192, 0, 0);
            this.labelNoMoreResult.Location = new Point(4, 84);
            this.labelNoMoreResult.Name = "labelNoMoreResult";
            this.labelNoMoreResult.Size = new Size(417, 26);
            this.labelNoMoreResult.TabIndex = 6;
            this.labelNoMoreResult.Text = "Can not find data!";
            this.labelNoMoreResult.TextAlign = ContentAlignment.MiddleCenter;
            this.labelNoMoreResult.Visible = false;
            //
            // checkBoxContextSearch
            //
            this.checkBoxContextSearch.Location = new Point(112, 59);
            this.checkBoxContextSearch.Name = "checkBoxContextSearch";
            this.checkBoxContextSearch.Size = new Size(203, 23);
            this.checkBoxContextSearch.TabIndex = 2;
            this.checkBoxContextSearch.Text = "Context search";
            this.checkBoxContextSearch.UseVisualStyleBackColor = true;
            this.checkBoxContextSearch.CheckedChanged += new EventHandler(this.checkBoxContextSearch_CheckedChanged);
            //
            // buttonPrevious
            //
            this.buttonPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonPrevious.Location = new Point(157, 113);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new Size(171, 25);
            this.buttonPrevious.TabIndex = 4;
            this.buttonPrevious.Text = "Find previous";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new EventHandler(this.buttonPrevious_Click);
            //
            // FormFind
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(425, 140);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.checkBoxContextSearch);
            this.Controls.Add(this.labelNoMoreResult);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxColumns);
            this.Controls.Add(this.comboBoxFinedWhat);
            this.Controls.Add(this.label1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(441, 179);
            this.Name = "FormFind";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.FormFind_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FormFind_FormClosed);
            this.Load += new EventHandler(this.FormFind_Load);
            this.KeyDown += new KeyEventHandler(this.FormFind_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
