/*
 * A Windows Forms dialog for editing an ordered list of sale price formulas in one grid, beside a
 * grid of the variables those formulas may reference. Formulas are loaded once in Init and edited
 * in place through drag-and-drop and grid update events, each of which marks the dirty tracker.
 * They are then either saved on their own (Save formulas), or saved together with prices
 * recalculated for every row of the caller's sale prices table inside one database transaction
 * (Change sale prices). When a sale prices table and a row index are passed in, the variable grid
 * gets a current value column and the formula grid gets a Result column, which Calculate result
 * fills for that one row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Holds two grids: dataTreeGridView2 shows SalePriceFormulasDT, one row per formula with its
    /// target SalePriceField, and dataTreeGridView1 shows the SalePriceVariables table of
    /// MySalePriceFormulas. Most handlers change the grids' SourceDataTable rows rather than the
    /// cells.
    /// </summary>
    public class FormSalePriceFormulas : Form
    {
        #region Variables

        // Interfaces
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// This one instance fills the formula table, supplies SalePriceVariables, calculates
        /// prices and saves formulas, so the form keeps it for its whole lifetime.
        /// </summary>
        SalePriceFormulas MySalePriceFormulas = new SalePriceFormulas();
        /// <summary>
        /// Loaded for one item and one price field at a time in SaveAllSalepRices, then updated.
        /// </summary>
        SalePrices MySalePrices = new SalePrices();

        DORVOTRO_Interface MyDORVOTRO_Interface;
        DataBase ActiveDatabase;
        /// <summary>
        /// Column descriptions for the formula grid; CreateFieldDescriptionTable builds its schema
        /// and GetSaleFormulas adds the rows.
        /// </summary>
        DataTable FieldDescriptionTable = new DataTable();
        /// <summary>
        /// The caller's sale prices table, one row per item with a column per price field. It is
        /// null when the first constructor is used, which disables Calculate result and makes
        /// Change sale prices return at once.
        /// </summary>
        DataTable SalePricesDataTable;
        /// <summary>
        /// Formula rows from ListFillData, which becomes the formula grid's SourceDataTable;
        /// handlers use grid row indexes directly as indexes into this table.
        /// </summary>
        DataTable SalePriceFormulasDT = new DataTable();

        bool FormAlreadyActivated;
        private ClassFormDirtyTracker _dirtyTracker;
        private ResourceManager LocRM;
        /// <summary>
        /// Sort expression for the variable grid: read from settings in GetItemFields, updated by
        /// AfterConstructSort and written back when the form closes.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// Grid column position looked up after binding; used to put the cursor on the Formula cell
        /// after a variable is dropped.
        /// </summary>
        private int FormulaIndex;
        private int EnableFormulaIndex;
        int GragRowIndex = -1;
        /// <summary>
        /// Name of the variable dragged out of the variable grid. A non-empty value tells
        /// dataTreeGridView2_AfterDragDrop to append it to a formula instead of reordering rows,
        /// and every drop path resets it to empty.
        /// </summary>
        string DragVariable = "";
        /// <summary>
        /// Index into SalePricesDataTable of the row used for current values and results; -1 means
        /// no row, which turns both features off.
        /// </summary>
        int CurentRow = -1;
        string SelectedIDs = "";
        private System.ComponentModel.IContainer components;

        private SplitContainer splitContainer1;
        private Label label1;
        private DataTreeGridView dataTreeGridView1;
        private Button buttonClose;
        private Button buttonOK;
        private Button button1;
        private Button button2;
        private DataTreeGridView dataTreeGridView2;
        private ProgressBar progressBar1;
        #endregion Variables

        #region Initializations

        /// <summary>
        /// Opens the form without a sale prices table, so CurentRow stays -1. Init runs after
        /// InitializeComponent because it configures the grids created there.
        /// </summary>
        public FormSalePriceFormulas(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();

            // An exception from Init is logged to the database error list instead of being thrown,
            // so the form still opens; the Shown handler displays it.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Information, this.Name, this.Name);
            }
        }

        /// <summary>
        /// The fields are assigned before InitializeComponent and Init so that
        /// AddAndFillValueColumn and GetSaleFormulas already see the table and the row index.
        /// </summary>
        public FormSalePriceFormulas(DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, DataTable pSalePricesDataTable = null, int pCurentRow = -1, string pSelectedIDs = "")
        {
            ActiveDatabase = pActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            SalePricesDataTable = pSalePricesDataTable;
            CurentRow = pCurentRow;
            SelectedIDs = pSelectedIDs;

            InitializeComponent();

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Information, this.Name, this.Name);
            }
        }

        /// <summary>
        /// The order matters: the formula table is filled before GetSaleFormulas binds it, and
        /// translation runs last so it sees the finished grids. It returns true whenever it
        /// completes; failures reach the constructors as exceptions.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Fills SalePriceFormulasDT by reference, sorted by SequenceNumber, so the grid order
            // follows the sequence order.
            MySalePriceFormulas.ListFillData(ActiveDatabase, ref SalePriceFormulasDT, 0, "", "SequenceNumber", 0);

            // Get data
            GetItemFields();

            // Get data
            GetSaleFormulas();

            // Translate form
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);

            Cursor.Current = Cursors.Default;
            FormAlreadyActivated = true;

            return true;
        }

        private void GetItemFields()
        {
            // Options form
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableDragDrop = true;
            dataTreeGridView1.EnableDragDropOutOfLimmit = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableStyle = true;

            // Get parameters from the UI table
            SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface);

            // Add Translated column
            AddTranslatedColumn();

            // Runs before SetDataSourse so that the Current value column already exists when the
            // grid builds its columns.
            AddAndFillValueColumn();

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // No field description table is passed here, so the columns come from the variable
            // table itself.
            dataTreeGridView1.SetDataSourse(MySalePriceFormulas.SalePriceVariables, ActiveDatabase, null, this.Name + "/ViewOA_Items", this.Name + "/ViewOA_Items", MyDORVOTRO_Interface, "", SORT_String);
        }

        private void AddTranslatedColumn()
        {
            foreach (DataRow dr in MySalePriceFormulas.SalePriceVariables.Rows)
            {
                dr["Description"] = MyVELVETRO_Tools.TranslateString(dr["Variable"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
            }
        }

        /// <summary>
        /// Copies the selected sale price row into a Current value column of the variable table,
        /// matching each Variable name to a column of SalePricesDataTable. The column is added only
        /// once, so repeated calls from BeforeRefreshGrid only refresh the values. Without a table
        /// or a row, it disables Calculate result and returns.
        /// </summary>
        private void AddAndFillValueColumn()
        {
            if(SalePricesDataTable == null || CurentRow == -1)
            {
                this.button1.Enabled = false;
                return;
            }

            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(MySalePriceFormulas.SalePriceVariables, "Current value"))
            {
                MySalePriceFormulas.SalePriceVariables.Columns.Add("Current value", typeof(string));
            }

            DataRow Row = SalePricesDataTable.Rows[CurentRow];

            foreach (DataRow dr in MySalePriceFormulas.SalePriceVariables.Rows)
            {
                // A variable with no matching column is logged as an information error and
                // skipped, and its current value is left as it was.
                if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(SalePricesDataTable, dr["Variable"].ToString()))
                {
                    ActiveDatabase.ErrorAdd(51136, "", "<T>Sale price field</T> [" + dr["Variable"].ToString() + "]" + "\n" + "<T>Reopen [Sale prices] form in case they was opened.</T>",
                        "", ErrorTypeENUM.ErrorType_Information, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CalculatePrice", "JaldaDor");
                    continue;
                }

                // A failing conversion is ignored, so one bad cell does not stop the remaining
                // variables.
                try
                {
                    dr["Current value"] = Row[dr["Variable"].ToString()].ToString();
                }
                catch
                { }
            }
        }
        #endregion Initializations

        #region DataGridEvents

        private void FormSalePriceFormulas_Load(object sender, EventArgs e)
        {
            // Created on Load, which runs after the constructor; the handlers below set IsDirty
            // directly.
            _dirtyTracker = new ClassFormDirtyTracker(this);
        }

        /// <summary>
        /// Asks for confirmation only when IsDirty is set, and answering no cancels the close
        /// without saving anything. Otherwise the sort, both grid styles and the form options are
        /// saved, and IsDirty is cleared.
        /// </summary>
        private void FormSalePriceFormulas_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Save parameters in the UI table
            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + ActiveDatabase.DatabaseName, SORT_String, MyDORVOTRO_Interface);

            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView2.SaveGridStyle();

            // Save "Form's options" for current form in database
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            FormAlreadyActivated = false;
            _dirtyTracker.IsDirty = false;
        }

        private void FormSalePriceFormulas_Shown(object sender, EventArgs e)
        {
            // Apply "Form's options" for current form from database
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Shows errors logged during construction, including those from Init and
            // AddAndFillValueColumn.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // On first display, selects the variable that matches the target field of the first
            // formula.
            if(dataTreeGridView2.SourceDataTable.Rows.Count != 0)
            {
                SetCursorOnVariable(dataTreeGridView2.SourceDataTable.Rows[0]["SalePriceField"].ToString());
            }
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        private void GetSaleFormulas()
        {
            // Add [Result] column
            if (SalePricesDataTable != null && CurentRow != -1)
            {
                SalePriceFormulasDT.Columns.Add("Result", typeof(double));
            }

            dataTreeGridView2.EnableUpdate = true;
            dataTreeGridView2.EnablePrint = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableStyle = true;
            dataTreeGridView2.EnableDragDrop = true;
            dataTreeGridView2.EnableDragDropOutOfLimmit = true;

            // The rows added below describe the formula table's columns. Result is described only
            // when that column was added above.
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionTable);

            // EnableFormula
            FieldDescriptionTable.Rows.Add("EnableFormula", "EnableFormula", "Enable formula", "", "", "", true, false, false, false, false, 0);

            // SalePriceField
            FieldDescriptionTable.Rows.Add("SalePriceField", "SalePriceField", "Sale price field", "", "", "", false, false, false, false, false, 1);

            // Equals
            FieldDescriptionTable.Rows.Add("Equals", "Equals", "=", "", "", "", false, false, false, false, false, 1);

            // Formula
            FieldDescriptionTable.Rows.Add("Formula", "Formula", "Formula", "", "", "", false, false, false, false, false, 0);

            // OA_SalePriceFormulas
            FieldDescriptionTable.Rows.Add("OA_SalePriceFormulas", "OA_SalePriceFormulas", "", "", "", "", false, false, false, false, false, 1);

            // SequenceNumber
            FieldDescriptionTable.Rows.Add("SequenceNumber", "SequenceNumber", "", "", "", "", false, false, false, false, false, 1);

            if (SalePricesDataTable != null && CurentRow != -1)
            {
                // Result
                FieldDescriptionTable.Rows.Add("Result", "Result", "", "", "", "", false, false, false, false, false, 1);
            }

            dataTreeGridView2.DLL_NameForTranslate = this.GetType().Namespace;

            // The same per-form key is passed twice as the grid's settings key.
            dataTreeGridView2.SetDataSourse(SalePriceFormulasDT, ActiveDatabase, FieldDescriptionTable, this.Name + "/Firmulas", this.Name + "/Firmulas", MyDORVOTRO_Interface, "", "");

            // Looked up after SetDataSourse, because the grid columns exist only after binding.
            FormulaIndex = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView2.treeGridView1, "Formula");
            EnableFormulaIndex = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView2.treeGridView1, "EnableFormula");
        }

        /// <summary>
        /// Takes the first cell of the pressed row in the variable grid as the name of the dragged
        /// variable.
        /// </summary>
        private void dataTreeGridView1_BeforeDragDrop(object sender, BeforeDragDropArgs e)
        {
            GragRowIndex = e.GridRowIndexFromMouseDown;
            DragVariable = dataTreeGridView1.treeGridView1.Rows[e.GridRowIndexFromMouseDown].Cells[0].Value.ToString();
        }

        /// <summary>
        /// A drop inside the variable grid is always cancelled and clears DragVariable. The
        /// variable list is never reordered, and a stale name is not appended to a formula later.
        /// </summary>
        private void dataTreeGridView1_AfterDragDrop(object sender, AfterDragDropArgs e)
        {
            DragVariable = "";
            e.Cancel = true;
        }

        /// <summary>
        /// A drop outside any row is cancelled. If a variable was dragged from the other grid, "
        /// [name]" is appended to the Formula of the target row; for example, "A * 2" with Cost
        /// dropped on it becomes "A * 2 [Cost]". Otherwise the drop reorders formulas.
        /// </summary>
        private void dataTreeGridView2_AfterDragDrop(object sender, AfterDragDropArgs e)
        {
            if(e.GridRowIndexOfItemUnderMouseToDrop == -1)
            {
                DragVariable = "";
                e.Cancel = true;
                return;
            }

            // New drag operation
            if (DragVariable != "")
            {
                dataTreeGridView2.SourceDataTable.Rows[e.GridRowIndexOfItemUnderMouseToDrop]["Formula"] = dataTreeGridView2.SourceDataTable.Rows[e.GridRowIndexOfItemUnderMouseToDrop]["Formula"].ToString() + " [" + DragVariable + "]";
                DragVariable = "";
                dataTreeGridView2.SetCurrentCell(FormulaIndex, e.GridRowIndexOfItemUnderMouseToDrop);
                _dirtyTracker.IsDirty = true;
                return;
            }

            // Change places operation
            if (e.GridRowIndexFromMouseDown < e.GridRowIndexOfItemUnderMouseToDrop)
            {
                for (int i = e.GridRowIndexFromMouseDown; i < e.GridRowIndexOfItemUnderMouseToDrop; i++)
                {
                    MoveFormula(i, i + 1);
                }
            }
            else
            {
                if (e.GridRowIndexFromMouseDown > e.GridRowIndexOfItemUnderMouseToDrop)
                {
                    for (int i = e.GridRowIndexFromMouseDown; i > e.GridRowIndexOfItemUnderMouseToDrop; i--)
                    {
                        MoveFormula(i, i - 1);
                    }
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Keeps the current cell on the target row in the same column, then repaints because
            // the table changed underneath the grid.
            dataTreeGridView2.SetCurrentCell(dataTreeGridView2.CurrentColumnIndex, e.GridRowIndexOfItemUnderMouseToDrop);
            dataTreeGridView2.treeGridView1.Refresh();
            _dirtyTracker.IsDirty = true;
        }

        /// <summary>
        /// Swaps the SalePriceField, Formula and EnableFormula values of two rows. Other columns,
        /// including SequenceNumber and OA_SalePriceFormulas, stay at their positions.
        /// </summary>
        private void MoveFormula(int FromIndex, int ToIndex)
        {
            string SalePriceField = dataTreeGridView2.SourceDataTable.Rows[ToIndex]["SalePriceField"].ToString();
            string Formula = dataTreeGridView2.SourceDataTable.Rows[ToIndex]["Formula"].ToString();
            bool EnableFormula = MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridView2.SourceDataTable.Rows[ToIndex]["EnableFormula"].ToString());

            dataTreeGridView2.SourceDataTable.Rows[ToIndex]["SalePriceField"] = dataTreeGridView2.SourceDataTable.Rows[FromIndex]["SalePriceField"].ToString();
            dataTreeGridView2.SourceDataTable.Rows[ToIndex]["Formula"] = dataTreeGridView2.SourceDataTable.Rows[FromIndex]["Formula"].ToString();
            dataTreeGridView2.SourceDataTable.Rows[ToIndex]["EnableFormula"] = dataTreeGridView2.SourceDataTable.Rows[FromIndex]["EnableFormula"].ToString();

            dataTreeGridView2.SourceDataTable.Rows[FromIndex]["SalePriceField"] = SalePriceField;
            dataTreeGridView2.SourceDataTable.Rows[FromIndex]["Formula"] = Formula;
            dataTreeGridView2.SourceDataTable.Rows[FromIndex]["EnableFormula"] = EnableFormula;
        }

        private void dataTreeGridView2_BeforeDragDrop(object sender, BeforeDragDropArgs e)
        {

        }

        /// <summary>
        /// Direct edits in the variable grid are always cancelled.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
        }

        private void dataTreeGridView2_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {

        }

        /// <summary>
        /// An edit of EnableFormula or Formula is applied to every selected row, not just the
        /// edited cell; for example, typing "[Cost] * 2" with three rows selected sets all three
        /// formulas. The grid's own update is then cancelled because the table already holds the
        /// new values. Other columns go through the grid's normal update.
        /// </summary>
        private void dataTreeGridView2_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "EnableFormula":
                    int[] SelectedRowIndexes = dataTreeGridView2.GetSelectedRowIndexes();

                    for (int i = 0; i < SelectedRowIndexes.Length; i++)
                    {
                        dataTreeGridView2.SourceDataTable.Rows[SelectedRowIndexes[i]]["EnableFormula"] = MyDORVOTRO_Tools.GetBooleanValue(e.NewValue);
                    }

                    _dirtyTracker.IsDirty = true;
                    e.Cancel = true;
                    break;

                case "Formula":
                    int[] SelectedRowIndexes2 = dataTreeGridView2.GetSelectedRowIndexes();

                    for (int i = 0; i < SelectedRowIndexes2.Length; i++)
                    {
                        dataTreeGridView2.SourceDataTable.Rows[SelectedRowIndexes2[i]]["Formula"] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    }

                    _dirtyTracker.IsDirty = true;
                    e.Cancel = true;
                    break;
            }

            // The repaint runs for every column, including the ones not handled above.
            dataTreeGridView2.treeGridView1.Refresh();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Any edit that the grid completes on its own marks the form dirty.
        /// </summary>
        private void dataTreeGridView2_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            _dirtyTracker.IsDirty = true;
        }

        /// <summary>
        /// Saves only the formulas, without recalculating prices. On failure the logged errors are
        /// shown and the form stays open with its edits.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!MySalePriceFormulas.SaveFormulas(dataTreeGridView2.SourceDataTable))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
                return;
            }

            _dirtyTracker.IsDirty = false;
            this.Close();
        }

        /// <summary>
        /// Follows the focused cell. In the SalePriceField column it selects that field in the
        /// variable grid. In the Formula column it selects the variable in the first bracket pair;
        /// for example, "[Cost] + [Tax]" gives IndexOf 0, and the lookup returns Cost.
        /// </summary>
        private void dataTreeGridView2_SelectionChanged(object sender, EventArgs e)
        {
            // Skips selection events that arrive before the grid is bound.
            if (dataTreeGridView2.SourceDataTable == null)
                return;

            int CurrentRowIndex = dataTreeGridView2.CurrentRowIndex;

            if (CurrentRowIndex != -1)
            {
                if (dataTreeGridView2.treeGridView1.Columns[dataTreeGridView2.CurrentColumnIndex].Name == "SalePriceField")
                {
                    string SalePriceFiekd = dataTreeGridView2.treeGridView1.Rows[CurrentRowIndex].Cells["SalePriceField"].Value.ToString();
                    SetCursorOnVariable(SalePriceFiekd);
                }
                else
                {
                    if (dataTreeGridView2.treeGridView1.Columns[dataTreeGridView2.CurrentColumnIndex].Name == "Formula")
                    {
                        int CursorPosition = dataTreeGridView2.treeGridView1.Rows[CurrentRowIndex].Cells["Formula"].Value.ToString().IndexOf('[');

                        if (CursorPosition != -1)
                        {
                            ShowVariablenFromFormul(dataTreeGridView2.treeGridView1.Rows[CurrentRowIndex].Cells["Formula"].Value.ToString(), CursorPosition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes current the variable row whose Variable column equals the given name; a name that
        /// is not listed leaves the selection unchanged.
        /// </summary>
        private void SetCursorOnVariable(string SalePriceField)
        {
            if (dataTreeGridView1.SourceDataTable == null)
                return;

            int TreeRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, "Variable", SalePriceField);

            if (TreeRowIndex != -1)
            {
                dataTreeGridView1.CurrentRowIndex = TreeRowIndex;
            }
        }

        /// <summary>
        /// Runs while the user types in the formula editor, so the variable around the caret is
        /// selected as they type.
        /// </summary>
        private void dataTreeGridView2_TextBoxButtonKeyPress(object sender, TextBoxButtonKeyPressEventArgs e)
        {
            ShowVariablenFromFormul(e.Text, e.CursorPosition);
        }

        /// <summary>
        /// Scans left from the caret. Reaching "]" first means the caret is outside any bracket, so
        /// it returns. Reaching "[" starts a scan right for "]", and the text between the two is
        /// selected. Example: in "[Cost] * [Tax]" with the caret at 10, "[" is found at 9 and "]"
        /// at 13, which gives Substring(10, 3) = "Tax"; with the caret at 6, "]" is found at 5.
        /// </summary>
        private void ShowVariablenFromFormul(string Text, int CursorPosition)
        {
            // Show variable
            try
            {
                if (Text == "")
                {
                    return;
                }

                string Variable = "";
                int CursorPositionPlus = CursorPosition;
                int Len = Text.Length;

                // A caret equal to the text length makes Substring throw, and the catch below ends
                // the lookup quietly.
                for (int i = CursorPositionPlus; i >= 0; i--)
                {
                    if (Text.Substring(i, 1) == "]")
                        return;

                    if (Text.Substring(i, 1) == "[")
                    {
                        for (int j = CursorPositionPlus; j < Len; j++)
                        {
                            if (Text.Substring(j, 1) == "]")
                            {
                                Variable = Text.Substring(i + 1, j - i - 1);

                                SetCursorOnVariable(Variable);
                                return;
                            }
                        }
                        return;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// On refresh, the current values are reloaded and the grid is handed the same variable
        /// table.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            AddAndFillValueColumn();

            e.pDatatable = MySalePriceFormulas.SalePriceVariables;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Evaluates every enabled, non-empty formula against a one-row copy of the selected sale
        /// prices row, so the caller's table is not changed here. All formula rows use this same
        /// copy, in grid order.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (SalePricesDataTable == null || CurentRow == -1)
                return;

            // Clone copies only the schema; ImportRow then adds the selected row, which is why
            // index 0 is used below.
            DataTable SalePricesData = SalePricesDataTable.Clone();
            SalePricesData.ImportRow(SalePricesDataTable.Rows[CurentRow]);

            for (int i = 0; i < dataTreeGridView2.SourceDataTable.Rows.Count; i++)
            {
                string ResultResult = "";

                if (MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridView2.SourceDataTable.Rows[i]["EnableFormula"].ToString()) && dataTreeGridView2.SourceDataTable.Rows[i]["Formula"].ToString().Trim() != "")
                {
                    bool Result = MySalePriceFormulas.CalculatePrice(SalePricesData, 0, dataTreeGridView2.SourceDataTable.Rows[i]["SalePriceField"].ToString(), dataTreeGridView2.SourceDataTable.Rows[i]["Formula"].ToString());

                    if (!Result)
                    {
                        dataTreeGridView2.SourceDataTable.Rows[i]["Result"] = DBNull.Value;
                        continue;
                    }

                    // The calculated value is read back from the copy's target column and stored
                    // in Result. Failed or disabled rows get DBNull, so no old result stays
                    // visible.
                    ResultResult = SalePricesData.Rows[0][dataTreeGridView2.SourceDataTable.Rows[i]["SalePriceField"].ToString()].ToString();
                    dataTreeGridView2.SourceDataTable.Rows[i]["Result"] = MyDORVOTRO_Tools.GetDoubleValue(ResultResult , 8);
                }
                else
                {
                    dataTreeGridView2.SourceDataTable.Rows[i]["Result"] = DBNull.Value;
                }
            }

            dataTreeGridView2.treeGridView1.Refresh();

            dataTreeGridView1.treeGridView1.Refresh();

            // Errors logged during calculation are shown after the results are already displayed.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
        }

        /// <summary>
        /// Recalculates every row of SalePricesDataTable in memory first, then saves the formulas
        /// and writes the new prices inside one transaction. The maximum is twice the row count
        /// because calculation and saving each advance the bar once per row; for example, 50 items
        /// give 100 steps.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (SalePricesDataTable == null)
                return;

            progressBar1.Maximum = SalePricesDataTable.Rows.Count * 2;

            // Prepare to save values
            if (!CalculateAllSalepRices())
                return;

            // Start transaction
            MyDORVOTRO_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //Save formulas
            if (!SaveFormulas())
                return;

            //Save pre calculated sale prices
            if (!SaveAllSalepRices())
                return;

            // Commit transaction
            MyDORVOTRO_Tools.DB_CommitTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Set only on this path, so the caller can tell that prices were written.
            this.DialogResult = DialogResult.OK;
            _dirtyTracker.IsDirty = false;
            this.Close();
        }

        /// <summary>
        /// CalculatePrices runs once per item row with all formula rows. SaveAllSalepRices later
        /// reads the calculated prices from SalePricesDataTable's columns. This returns false when
        /// ShowErrorMessage returns true, which stops button2_Click before any transaction starts.
        /// </summary>
        private bool CalculateAllSalepRices()
        {
            for (int i = 0; i < SalePricesDataTable.Rows.Count; i++)
            {
                progressBar1.Value = i + 1;

                MySalePriceFormulas.CalculatePrices(SalePricesDataTable, i, dataTreeGridView2.SourceDataTable);
            }

            // На ошибки и сообщения смотрим
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A failed formula save rolls back the transaction begun in button2_Click before the
        /// errors are shown.
        /// </summary>
        private bool SaveFormulas()
        {
            if (!MySalePriceFormulas.SaveFormulas(dataTreeGridView2.SourceDataTable))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);

                return false;
            }

            return true;
        }

        /// <summary>
        /// For each item row and each enabled formula, loads the stored price by OA_ItemsID and
        /// field name and overwrites its SalePrice with the value calculated into that row; records
        /// that Get does not find are skipped. For example, 10 items with 3 enabled formulas give
        /// up to 30 updates. Errors logged anywhere in the loop lead to one rollback at the end.
        /// </summary>
        private bool SaveAllSalepRices()
        {
            for (int i = 0; i < SalePricesDataTable.Rows.Count; i++)
            {
                // Continues from the value CalculateAllSalepRices reached, so after both passes
                // the bar is at its maximum.
                progressBar1.Value = progressBar1.Value + 1;

                foreach (DataRow dr in dataTreeGridView2.SourceDataTable.Rows)
                {
                    if (MyDORVOTRO_Tools.GetBooleanValue(dr["EnableFormula"].ToString()))
                    {
                        if (MySalePrices.Get(ActiveDatabase, MyDORVOTRO_Tools.GetIntValue(SalePricesDataTable.Rows[i]["OA_ItemsID"].ToString()), dr["SalePriceField"].ToString()))
                        {
                            MySalePrices.SalePrice = MyDORVOTRO_Tools.GetDoubleValue(SalePricesDataTable.Rows[i][dr["SalePriceField"].ToString()].ToString(), 8);

                            MySalePrices.Update();
                        }
                    }
                }
            }

            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            return true;
        }

        #endregion DataGridEvents

        /// <summary>
        /// Releases the tables, helper objects and both grids after the form closes. GC.Collect is
        /// forced only when the database's EnableLaunchGCC setting is "1".
        /// </summary>
        private void FormSalePriceFormulas_FormClosed(object sender, FormClosedEventArgs e)
        {
            #region Clean

            // Interfaces
            FieldDescriptionTable = null;
            SalePricesDataTable = null;
            SalePriceFormulasDT = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MySalePriceFormulas.Dispose();
            MySalePrices.Dispose();
            dataTreeGridView1.Dispose();
            dataTreeGridView2.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            #endregion Clean
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The formula grid sits in the split container's first panel, and the variable grid with
        /// its label sits in the second. The second panel keeps its size when the form is resized.
        /// All grid and form event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSalePriceFormulas));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataTreeGridView2 = new VELVETRO.DataTreeGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataTreeGridView2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.dataTreeGridView1);
            this.splitContainer1.Size = new System.Drawing.Size(728, 290);
            this.splitContainer1.SplitterDistance = 453;
            this.splitContainer1.TabIndex = 0;
            // 
            // dataTreeGridView2
            // 
            this.dataTreeGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView2.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView2.CurrentColumnIndex = -1;
            this.dataTreeGridView2.CurrentRowIndex = -1;
            this.dataTreeGridView2.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView2.Location = new System.Drawing.Point(4, 2);
            this.dataTreeGridView2.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView2.Name = "dataTreeGridView2";
            this.dataTreeGridView2.OUCSetChartXML = null;
            this.dataTreeGridView2.Size = new System.Drawing.Size(449, 284);
            this.dataTreeGridView2.TabIndex = 1;
            this.dataTreeGridView2.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView2_BeforeUpdate);
            this.dataTreeGridView2.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridView2_BeforeStartUpdate);
            this.dataTreeGridView2.TextBoxButtonKeyPress += new VELVETRO.TextBoxButtonKeyPressEventHandler(this.dataTreeGridView2_TextBoxButtonKeyPress);
            this.dataTreeGridView2.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridView2_AfterUpdate);
            this.dataTreeGridView2.BeforeDragDrop += new VELVETRO.BeforeDragDropEventHandler(this.dataTreeGridView2_BeforeDragDrop);
            this.dataTreeGridView2.AfterDragDrop += new VELVETRO.AfterDragDropEventHandler(this.dataTreeGridView2_AfterDragDrop);
            this.dataTreeGridView2.SelectionChanged += new System.EventHandler(this.dataTreeGridView2_SelectionChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(4, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(268, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Item fields and sale price types";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 33);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(272, 253);
            this.dataTreeGridView1.TabIndex = 0;
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.BeforeDragDrop += new VELVETRO.BeforeDragDropEventHandler(this.dataTreeGridView1_BeforeDragDrop);
            this.dataTreeGridView1.AfterDragDrop += new VELVETRO.AfterDragDropEventHandler(this.dataTreeGridView1_AfterDragDrop);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(650, 294);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 27);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(470, 294);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(181, 27);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Save formulas";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(249, 294);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(222, 27);
            this.button1.TabIndex = 2;
            this.button1.Text = "Calculate result";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(4, 294);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(245, 27);
            this.button2.TabIndex = 1;
            this.button2.Text = "Change sale prices";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(4, 322);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(721, 11);
            this.progressBar1.TabIndex = 5;
            // 
            // FormSalePriceFormulas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(727, 334);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(743, 355);
            this.Name = "FormSalePriceFormulas";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sale price formulas";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSalePriceFormulas_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSalePriceFormulas_FormClosed);
            this.Load += new System.EventHandler(this.FormSalePriceFormulas_Load);
            this.Shown += new System.EventHandler(this.FormSalePriceFormulas_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
