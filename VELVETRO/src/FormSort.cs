/*
 * Lets the user choose which fields sort a list, in what order and in which direction, and turns
 * that choice into a comma-separated expression such as "[B] DESC,[A]" held in SortResult. A
 * constructor fills the private _DataTable with one row per field, taken either from a source
 * table's columns or from another grid's columns in display order. MarkSorts then parses the
 * incoming SortResult into the Sort, Asc/Des and SortSequenceNumber columns and reorders the
 * table. dataGridView1 runs in virtual mode and reads that table by row index, so each toggle,
 * arrow move or drag writes to the table and calls ConstructResult to rebuild SortResult. The
 * expression can also be loaded from or saved to a file, or, when a connection was given, the
 * database style dialog.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Security.Cryptography;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceTools;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.IO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;

namespace VELVETRO
{
    public partial class FormSort : Form
    {
       
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Copied from FormLoadSaveStyle after either database menu action, so a caller can tell
        /// whether stored styles changed while this dialog was open.
        /// </summary>
        public bool StyleHasBeenChenged = false;
        /// <summary>
        /// IsDBCe and IsDB are set only by the two connection-taking constructors; when both stay
        /// false, showColums hides the database menu items and both database handlers return at
        /// once.
        /// </summary>
        private bool IsDBCe;
        private bool IsDB;
        private SqlConnection _Connection;
        private SqlCeConnection _CeConnection;
        /// <summary>
        /// Names the style for the database dialogs and forms the setting key
        /// "&lt;name&gt;/SortFile" that GetExportFile and the file handlers use to remember the
        /// last sort file.
        /// </summary>
        private string _StyleName;
        /// <summary>
        /// Comma-separated Description values whose rows HideRows hides; blank means no row is
        /// hidden.
        /// </summary>
        private string FieldsNotVisible = "";
        /// <summary>
        /// Used as a grid row index: showColums makes row currentColumn current, and
        /// buttonSort_Click stores the chosen row back here for the caller.
        /// </summary>
        public int currentColumn;
        /// <summary>
        /// Sort expression passed into and out of the dialog, e.g. "[B] DESC,[A]"; MarkSorts reads
        /// it and ConstructResult rewrites it.
        /// </summary>
        public string SortResult;
        /// <summary>
        /// One row per field, with the ten columns made by CreateDataField, kept ordered by
        /// SortSequenceNumber; grid row i shows table row i.
        /// </summary>
        public DataTable _DataTable;
        public DataTable _SourceTable;
        public DataTable _FieldTable;
        /// <summary>
        /// The grid whose columns FillDataField lists, in their display order.
        /// </summary>
        private DataGridView _dataGridView;

        /// <summary>
        /// Only sets up the form: no field table is built and showColums is not called, so the grid
        /// stays empty.
        /// </summary>
        public FormSort(OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            FieldsNotVisible = pFieldsNotVisible;
            this.AcceptButton = buttonSort;
            this.CancelButton = buttonClose;
            MyTools.SetFormOptionsFromUI(this, this.Name, pDORVOTRO_Interface);
            LocRM = MyTools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
         }

        /// <summary>
        /// Builds the field list from pSourceTable's columns. Neither connection flag is set, so
        /// the database menu items end up hidden, and after setup the column headers and the
        /// Asc/Des column are hidden too, leaving only the Sort check and the field name.
        /// </summary>
        public FormSort(DataTable pSourceTable, string pSortResult, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            FieldsNotVisible = pFieldsNotVisible;
            LocRM = MyTools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            _SourceTable = pSourceTable;
            SortResult = pSortResult;
            // Order matters: the table must exist before it is filled and be filled before
            // MarkSorts applies SortResult, and showColums must set the grid's RowCount before
            // HideRows walks its rows.
            CreateDataField();
            FillDataFieldFromSourceTable();
            MarkSorts();
            this.AcceptButton = buttonSort;
            this.CancelButton = buttonClose;
            showColums();
            HideRows();
            MyTools.SetFormOptionsFromUI(this, this.Name, pDORVOTRO_Interface);
            dataGridView1.ColumnHeadersVisible = false;
            dataGridView1.Columns[1].Visible = false;
        }

        /// <summary>
        /// Builds the field list from pdataGridView's columns in their display order and keeps a
        /// SQL Server connection for loading and saving styles in the database.
        /// </summary>
        public FormSort(int currentColumn, DataTable pSourceTable, DataTable pFieldTable, DataGridView pdataGridView, string pStyleName, SqlConnection pConnection, string pSortResult, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            IsDBCe = false;
            IsDB = true;
            _StyleName = pStyleName;
            _Connection = pConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            FieldsNotVisible = pFieldsNotVisible;
            LocRM = MyTools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            _SourceTable = pSourceTable;
            _FieldTable = pFieldTable;
            _dataGridView = pdataGridView;
            SortResult = pSortResult;
            CreateDataField();
            FillDataField();
            MarkSorts();
            this.AcceptButton = buttonSort;
            this.CancelButton = buttonClose;
            showColums();
            HideRows();
            MyTools.SetFormOptionsFromUI(this, this.Name, pDORVOTRO_Interface);
        }

        /// <summary>
        /// Same steps as the SqlConnection overload, but marks the store as SQL Server Compact and
        /// keeps an SqlCeConnection, which the database handlers use whenever IsDBCe is set.
        /// </summary>
        public FormSort(int currentColumn, DataTable pSourceTable, DataTable pFieldTable, DataGridView pdataGridView, string pStyleName, SqlCeConnection pConnection, string pSortResult, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            IsDBCe = true;
            IsDB = false;
            _StyleName = pStyleName;
            _CeConnection = pConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            FieldsNotVisible = pFieldsNotVisible;
            LocRM = MyTools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            _SourceTable = pSourceTable;
            _FieldTable = pFieldTable;
            _dataGridView = pdataGridView;
            SortResult = pSortResult;
            CreateDataField();
            FillDataField();
            MarkSorts();
            this.AcceptButton = buttonSort;
            this.CancelButton = buttonClose;
            showColums();
            HideRows();
            MyTools.SetFormOptionsFromUI(this, this.Name, pDORVOTRO_Interface);
        }

        private void HideRows()
        {
            // Entries are compared exactly as split, untrimmed and case-sensitive, against each
            // row's Description (table column 2).
            if (FieldsNotVisible.Trim() == "") { return; }
            string[] loSplit1 = FieldsNotVisible.Split(',');

            // Loops over grid rows but reads _DataTable at the same index, relying on showColums
            // having set RowCount to the table's row count.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (FieldExistsInLimitationList(_DataTable.Rows[i][2].ToString(), loSplit1))
                {
                    dataGridView1.Rows[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Linear exact match over the list; an empty list gives false.
        /// </summary>
        private bool FieldExistsInLimitationList(string FieldName, string[] lFieldsManaged)
        {
            if (lFieldsManaged.Length > 0)
            {
                for (int i = 0; i < lFieldsManaged.Length; i++)
                {
                    if (lFieldsManaged[i] == FieldName) { return true; }
                }
            }
            return false;
        }

        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private VELVETRO_Tools MyTools = new VELVETRO_Tools();

        /// <summary>
        /// Column order is fixed: both fill methods add rows as positional object arrays and
        /// HideRows reads Description by index 2, so adding or moving a column means updating them
        /// as well.
        /// </summary>
        private void CreateDataField()
        {
            _DataTable = new DataTable();
            DataColumn newCol;

            newCol = new DataColumn("Field", System.Type.GetType("System.String")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("Column name", System.Type.GetType("System.String")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("Description", System.Type.GetType("System.String")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("SourceIndex", System.Type.GetType("System.Int32")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("DisplayIndex", System.Type.GetType("System.Int32")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("Sort", System.Type.GetType("System.Boolean")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("Asc/Des", System.Type.GetType("System.Boolean")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("SortSequenceNumber", System.Type.GetType("System.Int32")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("ShowColumn", System.Type.GetType("System.Boolean")); _DataTable.Columns.Add(newCol);
            newCol = new DataColumn("FreezeColumnLeft", System.Type.GetType("System.Boolean")); _DataTable.Columns.Add(newCol);

        }

        /// <summary>
        /// Parses SortResult into the table. Each non-empty comma piece loses a trailing " DESC" or
        /// " ASC" (any case), is stripped of brackets and is looked up in the Description column; a
        /// hit sets Sort and gives the row the piece's position as its SortSequenceNumber.
        /// </summary>
        private void MarkSorts()
        {
            string Field;
            int j = 0;
            string[] loSplit = SortResult.Split(',');
            int Pos;

            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                _DataTable.Rows[i]["Sort"] = false;
                _DataTable.Rows[i]["Asc/Des"] = true;
            }

            foreach (string str in loSplit)
            {
                Field = str;
                if (Field != "")
                {
                    // The length checks keep Substring in range: a piece of five characters or
                    // fewer cannot carry " DESC", and one of four or fewer cannot carry " ASC".
                    if (str.Length > 5)
                        if (str.Substring(str.Length - 5, 5).ToUpper() == " DESC")
                            Field = str.Substring(0, (str.Trim().Length - 5));
                    if (str.Length > 4)
                        if (str.Substring(str.Length - 4, 4).ToUpper() == " ASC")
                            Field = str.Substring(0, (str.Trim().Length - 4));
                    Pos = MyDORVOTRO_Tools.FindInDataTable(_DataTable, "Description", MyDORVOTRO_Tools.GetFieldNameFromStringWithoutBrackets(Field), 0, false);

                    if (Pos >= 0)
                    {
                        // Only an explicit " DESC" clears Asc/Des. Rows that are not named, or
                        // that have no marker, keep the true (ascending) value set at the start
                        // of this method.
                        if (str.Length > 5)
                            if (str.Substring(str.Length - 5, 5).ToUpper() == " DESC")
                                _DataTable.Rows[Pos]["Asc/Des"] = false;

                        _DataTable.Rows[Pos]["Sort"] = true;
                        _DataTable.Rows[Pos]["SortSequenceNumber"] = j;
                    }
                    // j counts every non-empty piece, found or not, so an unknown field leaves a
                    // gap in the numbers instead of shifting the later ones.
                    j++;
                }
            }

            // Example from FillDataField with columns A, B, C (sequence 3, 4, 5) and SortResult
            // "[B] DESC,[A]": B gets 0 and descending, A gets 1, C keeps 5, so the rows become B,
            // A, C.
            _DataTable.DefaultView.Sort = "SortSequenceNumber";
            // ToTable returns a new sorted table that replaces the old reference; the virtual grid
            // shows the new order only once it is repainted, which callers trigger with Refresh.
            _DataTable = (DataTable)_DataTable.DefaultView.ToTable();
        }

        /// <summary>
        /// Adds one row per source column, with the column name as Field, Column name and
        /// Description and index i as source, display and sequence number; each row starts
        /// unsorted, ascending and shown.
        /// </summary>
        private void FillDataFieldFromSourceTable()
        {
            string Field;

            for (int i = 0; i < _SourceTable.Columns.Count; i++)
            {
                Field = _SourceTable.Columns[i].ColumnName;
                
                _DataTable.Rows.Add(new object[] { Field, Field, Field,i, i, false, true, i, true, false});
            }
        }

        /// <summary>
        /// Walks display positions 0 to ColumnCount-1 and, for each, finds the column shown there,
        /// so rows are added in on-screen order; a position that no column holds adds nothing.
        /// </summary>
        private void FillDataField()
        {
            string Field;

            for (int i = 0; i < _dataGridView.ColumnCount; i++)
            {
                for (int j = 0; j < _dataGridView.ColumnCount; j++)
                {

                    if (_dataGridView.Columns[j].DisplayIndex == i)
                    {
                        Field = MyTools.GetDataFieldByDescription(_SourceTable, _FieldTable, _dataGridView.Columns[j].Name);
                        // Column name takes the header text and Description the column's Name,
                        // which is the text ConstructResult writes in brackets. SortSequenceNumber
                        // starts at ColumnCount + i, so when SortResult has fewer pieces than
                        // there are columns, unsorted fields fall after sorted ones: with 4
                        // columns they get 4 to 7.
                        _DataTable.Rows.Add(new object[] { Field, _dataGridView.Columns[j].HeaderText, _dataGridView.Columns[j].Name, j, j, false, true, _dataGridView.ColumnCount + i, true, false});
                        break;
                    }
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// These column objects are created once per form; showColums inserts them and then trims
        /// the grid to its first three columns.
        /// </summary>
        DataGridViewCheckBoxColumn ColmSort = new DataGridViewCheckBoxColumn();
        CheckBoxAndImageColumn ColmAscDec = new CheckBoxAndImageColumn();
        DataGridViewTextBoxColumn ColmFiledName = new DataGridViewTextBoxColumn();
        DataGridViewTextBoxColumn ColmDescription = new DataGridViewTextBoxColumn();
        DataGridViewTextBoxColumn ColmSequenceNumber = new DataGridViewTextBoxColumn();

        Font fnt;

        /// <summary>
        /// Sets the grid up in virtual mode: cells hold no values of their own, and
        /// dataGridView1_CellValueNeeded supplies them from _DataTable.
        /// </summary>
        public void showColums()
        {
            fnt = new Font(this.dataGridView1.Font.Name, this.dataGridView1.Font.Size, FontStyle.Regular, GraphicsUnit.Point);

            if (IsDBCe == false && IsDB == false)
            {
                loadFromDatabaseToolStripMenuItem.Visible = false;
                updateDatabaseStyleToolStripMenuItem.Visible = false;
            }

            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = false;
            dataGridView1.ColumnHeadersVisible = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.VirtualMode = true;
            dataGridView1.AllowDrop = true;

            ColmSort.FlatStyle = FlatStyle.Flat;
            ColmSort.Width = 50;
            dataGridView1.Columns.Insert(0, ColmSort);
            string lHeadrText = "Sort";
            try
            {
                // The header keeps the English text when LocRM is null, lacks the key or throws.
                if (LocRM != null)
                {
                    lHeadrText = LocRM.GetString("Sort") ?? lHeadrText;
                }
            }
            catch { }
            dataGridView1.Columns[0].Name = lHeadrText;

            ColmAscDec.FlatStyle = FlatStyle.Flat;
            ColmAscDec.Width = 50;
            dataGridView1.Columns.Insert(1, ColmAscDec);
            lHeadrText = "Asc/Des";
            try
            {
                if (LocRM != null)
                {
                    lHeadrText = LocRM.GetString("Asc/Des") ?? lHeadrText;
                }
            }
            catch { }
            // Column 1 keeps the fixed Name "Asc/Des" and only its header is localized, whereas
            // columns 0 and 2 take the localized text as their Name.
            dataGridView1.Columns[1].Name = "Asc/Des";
            dataGridView1.Columns[1].HeaderText = lHeadrText;

            dataGridView1.Columns.Insert(2, ColmFiledName);
            lHeadrText = "Column name";
            try
            {
                if (LocRM != null)
                {
                    lHeadrText = LocRM.GetString("Column name") ?? lHeadrText;
                }
            }
            catch { }
            dataGridView1.Columns[2].Name = lHeadrText;


            dataGridView1.Columns.Insert(3, ColmDescription);
            dataGridView1.Columns[3].Name = "Description";

            dataGridView1.Columns.Insert(4, ColmSequenceNumber);
            dataGridView1.Columns[4].Name = "SequenceNumber";

            // Cutting ColumnCount to 3 removes the Description and SequenceNumber columns just
            // inserted, leaving Sort, Asc/Des and Column name at indexes 0 to 2, which the cell
            // handlers address by number.
            dataGridView1.ColumnCount = 3;
            dataGridView1.Columns[2].ReadOnly = true;
            // Setting RowCount is what makes the virtual grid ask for values, and it must equal
            // the table's row count because handlers index the table by grid row.
            dataGridView1.RowCount = _DataTable.Rows.Count;
            textBoxResullt.Text = SortResult;
            ResizeLastColumn();
            // The indexer is [column, row], so this makes row currentColumn current in the Sort
            // column.
            dataGridView1.CurrentCell = dataGridView1[0, currentColumn];
        }

       private ResourceManager LocRM;

        /// <summary>
        /// Column 1 also sets the arrow image each time the cell is fetched, so the image follows
        /// Asc/Des after any toggle or reorder.
        /// </summary>
        private void dataGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.Value = _DataTable.Rows[e.RowIndex]["Sort"];
                return;
            }
            if (e.ColumnIndex == 1)
            {
                e.Value = _DataTable.Rows[e.RowIndex]["Asc/Des"];
                RefreshGridLine(e.RowIndex);
                return;
            }
            if (e.ColumnIndex == 2)
            {
                e.Value = _DataTable.Rows[e.RowIndex]["Column name"];
                return;
            }
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Editing is always cancelled; the check boxes are flipped in CellClick instead, which
            // writes straight to _DataTable.
            e.Cancel = true;
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) { return; }
            if (e.ColumnIndex == 0)
            {
                // The cell's value comes from the table through CellValueNeeded, so negating it
                // flips the stored flag; e.g. clicking a row whose Sort is false sets it to true.
                _DataTable.Rows[e.RowIndex]["Sort"] = !System.Convert.ToBoolean(ColmSort.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
            if (e.ColumnIndex == 1)
            {
                _DataTable.Rows[e.RowIndex]["Asc/Des"] = !System.Convert.ToBoolean(ColmAscDec.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
            // Runs for every click on a row, including one on column 2, so the result text is
            // rebuilt even when nothing changed.
            ConstructResult();
        }

        private void RefreshGridLine(int _row)
        {
            // Image 0 (SortAsc.png) when Asc/Des is true, image 1 (SortDesc.png) otherwise; the
            // flag is compared through its string form "True".
            if (_DataTable.Rows[_row]["Asc/Des"].ToString() == "True")
            {
                ((CheckBoxAndImageCell)(dataGridView1.Rows[_row].Cells[1])).Image = imageList1.Images[0];
            }
            else
            {
                ((CheckBoxAndImageCell)(dataGridView1.Rows[_row].Cells[1])).Image = imageList1.Images[1];
            }
        }

        private void toolStripButtonArrowDown_Click(object sender, EventArgs e)
        {
            int _currentRow = dataGridView1.SelectedCells[0].RowIndex;
            // The last row cannot move down; both the toolbar arrow and Ctrl+D land here.
            if (_currentRow < dataGridView1.RowCount - 1)
            {
                MoveRow(_currentRow, _currentRow + 1);
            }
        }

        private void toolStripButtonArrowUp_Click(object sender, EventArgs e)
        {
            int _currentRow = dataGridView1.SelectedCells[0].RowIndex;
            // Row 0 cannot move up; both the toolbar arrow and Ctrl+U land here.
            if (_currentRow > 0)
            {
                MoveRow(_currentRow, _currentRow - 1);
            }
        }

        private OUQuickSearch ouQuickSearch1;

        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Enter accepts the dialog just as the OK button does.
            if (e.KeyChar == '\r')
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }

            // A space in the Sort or Asc/Des column is dropped; every other key goes to
            // ouQuickSearch1 with column index 2 and _DataTable passed by reference, so the call
            // may replace the table variable.
            if(e.KeyChar == ' ' && dataGridView1.CurrentCell.ColumnIndex < 2) { return; }
            ouQuickSearch1.KeyPressAnalizer(e.KeyChar, null,  dataGridView1, ref _DataTable, 2, MyDORVOTRO_Interface, "Sort", null, false);
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting a DialogResult, unlike Enter and OK.
            if(e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }

            // Ctrl+D, Ctrl+U and Ctrl+X press the move-down, move-up and uncheck-all toolbar
            // buttons.
            if (e.Control == true)
            {
                if (e.KeyCode == Keys.D)
                {
                    toolStripButtonArrowDown.PerformClick();
                }
                else
                    if (e.KeyCode == Keys.U)
                    {
                        toolStripButtonArrowUp.PerformClick();
                    }
                else
                    if (e.KeyCode == Keys.X)
                    {
                        toolStripButton1.PerformClick();
                    }
             }

            // Return is left to KeyPress, which accepts the dialog; every other key, including the
            // Ctrl shortcuts, still reaches KeyDownAnalizer, here with _SourceTable rather than
            // _DataTable.
            if (e.KeyCode == Keys.Return) { return; }
            ouQuickSearch1.KeyDownAnalizer(e.KeyCode, null, dataGridView1, ref _SourceTable, 2, e.Control, false);

        }

        private void buttonSort_Click(object sender, EventArgs e)
        {
            // Records the current row for the caller before closing with OK.
            currentColumn = dataGridView1.CurrentRow.Index;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void dataGridView1_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only after the left button, pressed over a row, leaves the small box
            // set in MouseDown, so plain clicks never start one.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // If the mouse moves outside the rectangle, start the drag.
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {

                    // Proceed with the drag and drop, passing in the row.                   
                    DragDropEffects dropEffect = dataGridView1.DoDragDrop(dataGridView1.Rows[rowIndexFromMouseDown], DragDropEffects.Move);                    

                }
            }
        }

        // Determine whether the mouse moved
        private Rectangle dragBoxFromMouseDown;

        /// <summary>
        /// rowIndexFromMouseDown still holds this row when the drop arrives and is the source row
        /// that MoveRowDragDrop moves.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            // Get the index of the item the mouse is below.
            rowIndexFromMouseDown = dataGridView1.HitTest(e.X, e.Y).RowIndex;
            if (rowIndexFromMouseDown != -1)
            {
                // Remember the point where the mouse down occurred. The DragSize indicates the size that the mouse can move before a drag event should be started.                
                Size dragSize = SystemInformation.DragSize;

                // Create a rectangle using the DragSize, with the mouse position being at the center of the rectangle.
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
                // Reset the rectangle if the mouse is not over a row of the grid.
                dragBoxFromMouseDown = Rectangle.Empty;
        }

        private void dataGridView1_DragOver(object sender, DragEventArgs e)
        {
            // Always allows Move, and auto-scrolls during the drag: within 10 pixels of the top of
            // the first shown row (other than row 0) it scrolls up one row, and near the bottom of
            // the last shown row it scrolls down one.
            e.Effect = DragDropEffects.Move;

            Point lClientPortit = dataGridView1.PointToClient(new Point(e.X, e.Y));

            // The mouse locations are relative to the screen, so they must be 
            // converted to client coordinates.
            rowIndexFromMouseMove = dataGridView1.HitTest(lClientPortit.X, lClientPortit.Y).RowIndex;

            if (rowIndexFromMouseMove == dataGridView1.FirstDisplayedScrollingRowIndex &&
                rowIndexFromMouseMove > 0 && lClientPortit.Y < 10)
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.FirstDisplayedScrollingRowIndex - 1;
            }

            // DisplayedRowCount(true) counts a partly shown last row, so that row is the one that
            // triggers scrolling down.
            int DispalyedRows = dataGridView1.DisplayedRowCount(true);
            if (rowIndexFromMouseMove == dataGridView1.FirstDisplayedScrollingRowIndex + DispalyedRows - 1 &&
                dataGridView1.FirstDisplayedScrollingRowIndex < dataGridView1.Rows.Count)
            {
                int HSBHeight = 0;

                try
                {
                    // Whether the grid's first child control is visible decides if the horizontal
                    // scroll bar height is added; any failure leaves it at 0.
                    if (dataGridView1.Controls[0].Visible == true)
                    {
                        HSBHeight = SystemInformation.HorizontalScrollBarHeight;
                    }
                }
                catch
                {}

                // Example: a grid 282 pixels high with no horizontal bar scrolls down once the
                // pointer's Y passes 272.
                if (lClientPortit.Y + HSBHeight > dataGridView1.Height - 10)
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.FirstDisplayedScrollingRowIndex + 1;
                }

            }
        }

        // The index of the grid row the mouse button was pressed on.
        private int rowIndexFromMouseDown;

        // The index of the grid row currently under the mouse during 
        // a drag operation.
        private int rowIndexOfItemUnderMouseToDrop;

        // The row currently under the mouse during a drag.
        private int rowIndexFromMouseMove;

        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            // Convert the screen coordinates into the point where the user dropped the row.

            Point lClientPortit = dataGridView1.PointToClient(new Point(e.X, e.Y));

            // A drop outside any row gives -1, which MoveRowDragDrop ignores.
            rowIndexOfItemUnderMouseToDrop = dataGridView1.HitTest(lClientPortit.X, lClientPortit.Y).RowIndex;

            if (e.Effect == DragDropEffects.Move)
            {
                MoveRowDragDrop(rowIndexFromMouseDown, rowIndexOfItemUnderMouseToDrop);
            }


        }

        /// <summary>
        /// Swaps the two rows' sequence numbers and re-sorts: with numbers 0 and 1, moving row 0
        /// down gives 1 and 0 and the rows trade places. This relies on FromRow and ToRow being
        /// neighbours, as the arrow handlers pass them.
        /// </summary>
        private void MoveRow(int FromRow, int ToRow)
        {
            int oldSequenceNumber = int.Parse(_DataTable.Rows[FromRow]["SortSequenceNumber"].ToString());
            _DataTable.Rows[FromRow]["SortSequenceNumber"] = _DataTable.Rows[ToRow]["SortSequenceNumber"];
            _DataTable.Rows[ToRow]["SortSequenceNumber"] = oldSequenceNumber;
            _DataTable.DefaultView.Sort = "SortSequenceNumber";
            _DataTable = (DataTable)_DataTable.DefaultView.ToTable();    
            // The selection follows the moved row and keeps its column; Refresh repaints because
            // the virtual grid stores no values.
            dataGridView1.CurrentCell = dataGridView1.Rows[ToRow].Cells[dataGridView1.SelectedCells[0].ColumnIndex];
            dataGridView1.Refresh();
            ConstructResult();
        }

        /// <summary>
        /// The dragged row takes the target's sequence number and the rows in between shift one
        /// step toward the gap. Example with numbers 0,1,2,3, dragging row 1 onto row 3: row 1 gets
        /// 3, rows 3 and 2 drop to 2 and 1, so the new order is rows 0, 2, 3, 1. Dropping a row on
        /// itself changes nothing.
        /// </summary>
        private void MoveRowDragDrop(int FromRow, int ToRow)
        {
            if (ToRow >= 0)
            {
                _DataTable.Rows[FromRow]["SortSequenceNumber"] = _DataTable.Rows[ToRow]["SortSequenceNumber"];

                if (FromRow < ToRow)
                {
                    for (int i = ToRow; i >= FromRow; i--)
                    {
                        if (i != FromRow)
                        {
                            _DataTable.Rows[i]["SortSequenceNumber"] = int.Parse(_DataTable.Rows[i]["SortSequenceNumber"].ToString()) - 1;
                        }
                    }
                }

                // Dragging up raises rows ToRow to FromRow-1 by one; e.g. dragging row 3 onto row
                // 1 in 0,1,2,3 gives the order 0, 3, 1, 2.
                if (FromRow > ToRow)
                {
                    for (int i = ToRow; i < FromRow; i++)
                    {
                        if (i != FromRow)
                        {
                            _DataTable.Rows[i]["SortSequenceNumber"] = int.Parse(_DataTable.Rows[i]["SortSequenceNumber"].ToString()) + 1;
                        }
                    }
                }


                _DataTable.DefaultView.Sort = "SortSequenceNumber";
                _DataTable = (DataTable)_DataTable.DefaultView.ToTable();

                dataGridView1.CurrentCell = dataGridView1.Rows[ToRow].Cells[dataGridView1.SelectedCells[0].ColumnIndex];
                dataGridView1.Refresh();
                ConstructResult();

            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Clears every Sort flag and resets directions to ascending without changing the row
            // order, so the result becomes empty; the current cell is put back after the repaint.
            int lCurrentRow = dataGridView1.CurrentCell.RowIndex;
            int lCurrentColumn = dataGridView1.CurrentCell.ColumnIndex;

            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                _DataTable.Rows[i]["Sort"] = false;
                _DataTable.Rows[i]["Asc/Des"] = true;
            }

            dataGridView1.Refresh();
            dataGridView1.CurrentCell = dataGridView1.Rows[lCurrentRow].Cells[lCurrentColumn];

            ConstructResult();
        }

        private void FormSort_Resize(object sender, EventArgs e)
        {
            ResizeLastColumn();
        }

        private void ResizeLastColumn()
        {
            try
            {
                // Gives column 2 the rest of the width: grid width minus the two 50-pixel columns,
                // minus the grid's second child control and 3. A 340-pixel grid with a 17-pixel
                // child gives 220. Failures such as having fewer than three columns are swallowed.
                dataGridView1.Columns[2].Width = dataGridView1.Width - dataGridView1.Columns[0].Width - dataGridView1.Columns[1].Width - dataGridView1.Controls[1].Width - 3;
            }
            catch
            {}
        }

        /// <summary>
        /// Joins the sorted rows in table order as "[Description]" with " DESC" added when Asc/Des
        /// is false; rows B (sorted, descending), A (sorted) and C (unsorted) give "[B] DESC,[A]".
        /// An empty string means no sort.
        /// </summary>
        private void ConstructResult()
        {
            textBoxResullt.Text = "";
            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                if (_DataTable.Rows[i]["Sort"].ToString() == "True")
                {
                    if (textBoxResullt.Text != "") { textBoxResullt.Text = textBoxResullt.Text + ","; }
                    textBoxResullt.Text = textBoxResullt.Text + "[" + _DataTable.Rows[i]["Description"].ToString() + "]";
                    
                    if (_DataTable.Rows[i]["Asc/Des"].ToString() == "False")
                    {
                        textBoxResullt.Text = textBoxResullt.Text + " DESC";
                    }
                }

            }
            this.SortResult = textBoxResullt.Text;
        }

        private void FormSort_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves this form's window options whichever way it closes.
            MyTools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }

        private OpenFileDialog openFileDialog1;

        private void openGridStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ExportFile = GetExportFile();

            this.openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(ExportFile);
            this.openFileDialog1.Title = "Open Dorvotro Accounting sort";
            this.openFileDialog1.FileName = System.IO.Path.GetFileName(ExportFile);
            this.openFileDialog1.Filter = "Sort|*.OASort";

            // Cancelling returns at once and leaves SortResult and the remembered path unchanged;
            // otherwise the whole file text becomes the new SortResult.
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                SortResult =  File.ReadAllText(openFileDialog1.FileName);
            }
            else
            {
                return;
            }

            MyVELVETRO_Tools.SetSetting("CurrentExportImport", _StyleName + "/SortFile", openFileDialog1.FileName, MyDORVOTRO_Interface);

            textBoxResullt.Text = this.SortResult;

            // MarkSorts only re-flags and reorders the same rows, so the grid's RowCount still
            // matches the table.
            MarkSorts();
            dataGridView1.Refresh();
        }

        private string GetExportFile()
        {
            // Returns the remembered sort-file path, defaulting to the style name. A bare name
            // with no folder is placed under DataExport beside the executable, which is created if
            // needed, or under the current directory if creation fails; e.g. "Invoices" becomes
            // "<startup folder>\DataExport\Invoices".
            string ExportFile = MyVELVETRO_Tools.GetSetting("CurrentExportImport", _StyleName + "/SortFile", _StyleName, MyDORVOTRO_Interface, true);
            string path = System.IO.Path.GetDirectoryName(ExportFile);

            if (path == "")
            {
                path = Application.StartupPath + "\\DataExport";
                if (!(System.IO.Directory.Exists(path)))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    catch
                    {
                        path = System.IO.Directory.GetCurrentDirectory();
                    }
                }
                ExportFile = path + "\\" + ExportFile;
            }

            return ExportFile;
        }

        private SaveFileDialog saveFileDialog1;

        private void saveGridStyleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string ExportFile = GetExportFile();

            this.saveFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(ExportFile);
            this.saveFileDialog1.Title = "Save Dorvotro Accounting sort";
            this.saveFileDialog1.FileName = System.IO.Path.GetFileName(ExportFile);
            this.saveFileDialog1.Filter = "Sort|*.OASort";

            if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                // The path is remembered before writing; ConstructResult runs first so the file
                // gets the grid's current choice, and StreamWriter overwrites any existing file.
                MyVELVETRO_Tools.SetSetting("CurrentExportImport", _StyleName + "/SortFile", saveFileDialog1.FileName, MyDORVOTRO_Interface);

                using (StreamWriter outfile = new StreamWriter(saveFileDialog1.FileName))
                {
                    ConstructResult();
                    outfile.Write(SortResult);
                }
            }
        }

        private void loadFromDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens FormLoadSaveStyle with false as its first argument, using the Compact
            // connection when IsDBCe is set. On OK the returned style replaces SortResult and is
            // re-applied to the rows; StyleHasBeenChenged is copied whatever the dialog returns.
            if (IsDBCe == false && IsDB == false) { return; }
            FormLoadSaveStyle _f;
            if (IsDBCe == true)
            {
                _f = new FormLoadSaveStyle(false, StyleTypeENUM.Sort, _StyleName, SortResult, _CeConnection, MyDORVOTRO_Interface);
            }
            else
            {
                if (IsDB == true)
                {
                    _f = new FormLoadSaveStyle(false, StyleTypeENUM.Sort, _StyleName, SortResult, _Connection, MyDORVOTRO_Interface);
                }
                else
                {
                    return;
                }
            }
            
            if (_f.ShowDialog() == DialogResult.OK)
            {
                SortResult = _f.StyleForLoad;
                textBoxResullt.Text = this.SortResult;
                MarkSorts();
                dataGridView1.Refresh();
            };

            StyleHasBeenChenged = _f.StyleHasBeenChenged;
        }

        private void updateDatabaseStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsDBCe == false && IsDB == false) { return; }
            // Rebuilds SortResult first so the dialog receives the current choice; it opens the
            // same dialog as the load handler, with true as the first argument instead of false.
            ConstructResult();
            FormLoadSaveStyle _f;

            if (IsDBCe == true)
            {
                _f = new FormLoadSaveStyle(true, StyleTypeENUM.Sort, _StyleName, SortResult, _CeConnection, MyDORVOTRO_Interface);
            }
            else
            {
                if (IsDB == true)
                {
                    _f = new FormLoadSaveStyle(true, StyleTypeENUM.Sort, _StyleName, SortResult, _Connection, MyDORVOTRO_Interface);
                }
                else
                {
                    return;
                }
            }
            _f.ShowDialog();
            StyleHasBeenChenged = _f.StyleHasBeenChenged;
        }

        private void dataGridView1_MouseClick(object sender, MouseEventArgs e)
        {
            ouQuickSearch1.ClearQuickSearch();
        }

        private void dataGridView1_Resize(object sender, EventArgs e)
        {
            ouQuickSearch1.ParentResize(dataGridView1);
        }

        private void FormSort_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The tables are dropped once the form closes, so after the dialog returns callers
            // must read SortResult and currentColumn rather than _DataTable, _SourceTable or
            // _FieldTable.
            _DataTable = null;
            _SourceTable = null;
            _FieldTable = null;

        }

        private void FormSort_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
    }
}
