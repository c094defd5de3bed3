/*
 * Lets the user build a chart from the rows of a source table. One row per column of a caller's
 * grid is listed in a virtual-mode grid: ticking AxisX picks the column used for category labels,
 * and ticking AxisY adds a column as a data series with a chosen chart type. _DataTable holds
 * these choices; the grid reads it through CellValueNeeded, while the click and combo-box handlers
 * write to it and call ConstructResult, which rebuilds every series from _SourceTable. The
 * constructor must run CreateDataField before showColums, since the grid's row count comes from
 * _DataTable, and must apply the incoming chart description before the first ConstructResult.
 * Typing letters or digits runs an incremental search over the column names, and F3 finds the next
 * match; on closing, the choices are turned into a description by GetChartDescription and passed
 * to OUCSetChartXML subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GalmeBex;
using OA_InterfaceOptions;

namespace VELVETRO
{
    public partial class FormChart : Form
    {
        public int currentColumn;
        public string ChartResult;
        /// <summary>
        /// Backing store for dataGridView1, with one row per column of _dataGridView in display
        /// order: AxisX and AxisY flags, Description (the grid column name), ChartType text, and
        /// Field (the _SourceTable column that gets plotted).
        /// </summary>
        public DataTable _DataTable;  
        /// <summary>
        /// Rows of this table become chart points; each Field value in _DataTable must name one of
        /// its columns, or the DataRow indexer throws while the chart is built.
        /// </summary>
        public DataTable _SourceTable;
        public DataTable _FieldTable;
        /// <summary>
        /// The caller's grid whose columns are offered for charting; only its Columns and their
        /// DisplayIndex are read.
        /// </summary>
        private DataGridView _dataGridView;

        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        private VELVETRO_Tools MyORIS_OC_Tools = new VELVETRO_Tools();
        private DataGridViewCheckBoxColumn ColmSort = new DataGridViewCheckBoxColumn();
        /// <summary>
        /// The AxisY column; a CheckBoxAndImageColumn is stored as a DataGridViewCheckBoxColumn
        /// here, so the grid treats it as a check box column.
        /// </summary>
        private DataGridViewCheckBoxColumn ColmAscDec = new CheckBoxAndImageColumn();
        private DataGridViewTextBoxColumn ColmFiledName = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn ColmSequenceNumber = new DataGridViewTextBoxColumn();
        private DataGridViewComboBoxColumn colComboBox1 = new DataGridViewComboBoxColumn();

        /// <summary>
        /// Text typed so far for the incremental search over the Description column; arrow keys
        /// clear it and Backspace trims it.
        /// </summary>
        private string QuickSearch = "";
        /// <summary>
        /// Row where searchForQuickSearch starts scanning; only the F3 handler moves it, so typed
        /// characters search from the last F3 start.
        /// </summary>
        private int QuickSearchStartRow = 0;
        /// <summary>
        /// Index of the last matched row, used by F3 to continue from the row after it.
        /// </summary>
        private int QuickSearchedRow = 0;
        /// <summary>
        /// Bold font applied to the character that made a search fail.
        /// </summary>
        private Font fnt = new Font("Sylfine", 8, FontStyle.Bold, GraphicsUnit.Point);

        public event OUCSetChartXMLEventHandler OUCSetChartXML;
        /// <summary>
        /// Raises OUCSetChartXML with the given arguments; it is called from FormChart_FormClosing.
        /// </summary>
        protected virtual void OnOUCSetChartXML(OUCSetChartXMLEventArgs e)
        {
            OUCSetChartXML(this, e);
        }

        public FormChart(int currentColumn, DataTable pSourceTable, DataTable pFieldTable,DataGridView pdataGridView,string ChartXML, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // The inputs are stored before the later steps because CreateDataField reads
            // _dataGridView, _SourceTable and _FieldTable.
            MyORIS_Interface = pORIS_Interface;
            _SourceTable = pSourceTable;
            _FieldTable = pFieldTable;
            _dataGridView = pdataGridView;

            InitializeComponent();
            this.ShowInTaskbar = false;
            // Must run before showColums, which sizes the grid from _DataTable.Rows.Count.
            CreateDataField();
            showColums();

            // Applies the incoming chart description to the freshly built _DataTable, so the first
            // ConstructResult draws that selection.
            MyORIS_OC_Tools.SetChartDescription(_DataTable, ChartXML);
            ConstructResult();

            // Restores form options through the interface; FormChart_FormClosing saves them again
            // with SaveFormOptionsInToUI.
            MyORIS_OC_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        private void ShowChrt()
        {
        }

        private void CreateDataField()
        {
            _DataTable = new DataTable();
            _DataTable.Columns.Add("AxisX", System.Type.GetType("System.Boolean"));
            _DataTable.Columns.Add("AxisY", System.Type.GetType("System.Boolean"));
            _DataTable.Columns.Add("Description", System.Type.GetType("System.String"));
            _DataTable.Columns.Add("ChartType", System.Type.GetType("System.String"));
            _DataTable.Columns.Add("Field", System.Type.GetType("System.String"));

            // The outer loop walks display positions 0..n-1 and the inner loop finds the column
            // shown at each one, so rows follow what the user sees rather than the collection
            // order. For example, Amount (DisplayIndex 1) and Date (DisplayIndex 0) give rows
            // Date, then Amount. A position with no matching column adds no row.
            for (int i = 0; i < _dataGridView.ColumnCount; i++)
            {
                for (int j = 0; j < _dataGridView.ColumnCount; j++)
                {
                    if (_dataGridView.Columns[j].DisplayIndex == i)
                    {
                        String DataField = MyORIS_OC_Tools.GetDataFieldByDescription(_SourceTable, _FieldTable, _dataGridView.Columns[j].Name);
                        // New rows start unticked on both axes with chart type Column, the Series
                        // default, so ConstructResult skips SetChartType for them.
                        _DataTable.Rows.Add( new Object[]{false, false, _dataGridView.Columns[j].Name,"Column", DataField});
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns dataGridView1 into a four-column virtual grid (AxisX, AxisY, column name, chart
        /// type) over _DataTable; its values come from dataGridView1_CellValueNeeded, not from the
        /// cells themselves.
        /// </summary>
        public void showColums()
        {
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = false;
            dataGridView1.ColumnHeadersVisible = true;
            dataGridView1.RowHeadersVisible = false;
            // In virtual mode the grid keeps no cell values, so changes to _DataTable appear only
            // when cells are requested again, for example after Refresh.
            dataGridView1.VirtualMode = true;
            dataGridView1.AllowDrop = true;

            ColmSort.FlatStyle = FlatStyle.Flat;
            ColmSort.Width = 40;
            // The designer does not add any columns to dataGridView1, so these inserts at indexes
            // 0..3 define the grid's columns and the indexes every handler uses.
            dataGridView1.Columns.Insert(0, ColmSort);
            dataGridView1.Columns[0].Name = "AxisX";
            
            ColmAscDec.FlatStyle = FlatStyle.Flat;
            ColmAscDec.Width = 40;
            dataGridView1.Columns.Insert(1, ColmAscDec);
            dataGridView1.Columns[1].Name = "AxisY";
            dataGridView1.Columns[1].HeaderText = "AxisY";

            dataGridView1.Columns.Insert(2, ColmFiledName);
            dataGridView1.Columns[2].Name = "Column name";
            ColmFiledName.Width = 80;

            dataGridView1.Columns.Insert(3, colComboBox1);
            dataGridView1.Columns[3].Name = "ChartType";

            // This replaces the "ChartType" name set just above, so the column's final Name is
            // "Chart type"; the code here addresses it by index 3.
            colComboBox1.Name = "Chart type";
            colComboBox1.Width = 60;
            colComboBox1.FlatStyle = FlatStyle.Standard;
            colComboBox1.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            // These strings match the case labels in SetChartType and the SeriesChartType member
            // names; an item added here without a matching case there leaves the series type
            // unchanged.
            colComboBox1.Items.AddRange(new object[] {"Area",
"Bar",
"BoxPlot",
"Bubble",
"Candlestick",
"Column",
"Doughnut",
"ErrorBar",
"FastLine",
"FastPoint",
"Funnel",
"Kagi",
"Line",
"Pie",
"Point",
"PointAndFigure",
"Polar",
"Pyramid",
"Radar",
"Range",
"RangeBar",
"RangeColumn",
"Renko",
"Spline",
"SplineArea",
"SplineRange",
"StackedArea",
"StackedArea100",
"StackedBar",
"StackedBar100",
"StackedColumn",
"StackedColumn100",
"StepLine",
"Stock",
"ThreeLineBreak"
});
            dataGridView1.ColumnCount = 4;
            // Column name cells cannot be edited; only the check boxes (handled in CellClick) and
            // the combo box change the data.
            dataGridView1.Columns[2].ReadOnly = true;
            
            // The row count decides how many rows request values through CellValueNeeded, so it
            // must be set after _DataTable is filled.
            dataGridView1.RowCount = _DataTable.Rows.Count;
        }

        /// <summary>
        /// Gives the column name column whatever grid width is left after the two check box
        /// columns, the grid's second child control and 3 pixels. For example, a 242-wide grid with
        /// 40 and 40 and a 17-wide control gives 242-40-40-17-3 = 142.
        /// </summary>
        private void ResizeLastColumn()
        {
            dataGridView1.Columns[2].Width = dataGridView1.Width - dataGridView1.Columns[0].Width - dataGridView1.Columns[1].Width -  dataGridView1.Controls[1].Width - 3 ;
        }

        /// <summary>
        /// Supplies cell values for the virtual grid from the _DataTable row with the same index;
        /// the Field column has no grid column and is never shown.
        /// </summary>
        private void dataGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.Value = _DataTable.Rows[e.RowIndex]["AxisX"];
            }
            if (e.ColumnIndex == 1)
            {
                e.Value = _DataTable.Rows[e.RowIndex]["AxisY"];
            }
            if (e.ColumnIndex == 2)
            {
                e.Value = _DataTable.Rows[e.RowIndex]["Description"];
            }
            if (e.ColumnIndex == 3)
            {
                e.Value = _DataTable.Rows[e.RowIndex]["ChartType"];
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void dataGridView1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

            // Enter accepts the form with DialogResult OK; KeyDown lets Return through so that
            // this handler sees it.
            if (e.KeyChar == '\r')
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
                return;
            }

            // Space on the two check box columns is left to the grid to toggle and is not added to
            // the search.
            if (e.KeyChar == ' ' && dataGridView1.CurrentCell.ColumnIndex < 2)
                return;

            // Backspace removes the last search character without searching again, so the current
            // cell stays on the previous match.
            if (e.KeyChar == (System.Char)8 && QuickSearch.Length > 0)
            {
                if (QuickSearch.Length > 0)
                    QuickSearch = QuickSearch.Substring(0, QuickSearch.Length - 1);
                this.richTextBoxSearch.Text = QuickSearch;
                return;
            }
            char pressedChar = (char)(e.KeyChar);
            // Only letters and digits extend the search; all other characters are ignored.
            if (Char.IsLetterOrDigit(pressedChar))
            {
                QuickSearch += pressedChar;
                // The selection is reset to gray before the new search string is shown, undoing
                // any red marking left by an earlier failed search.
                richTextBoxSearch.SelectionStart = 0;
                richTextBoxSearch.SelectionLength = 0;
                richTextBoxSearch.SelectionColor = Color.Gray;
                this.richTextBoxSearch.Text = QuickSearch;
                // On no match the character is dropped from QuickSearch but still shown after it,
                // selected in bold red. For example, if "Am" matches and "Amx" fails, QuickSearch
                // stays "Am" and the box shows "Amx" with the x in red.
                if (!searchForQuickSearch())
                {
                    if (QuickSearch.Length > 0)
                        QuickSearch = QuickSearch.Substring(0, QuickSearch.Length - 1);
                    Console.Beep();
                    this.richTextBoxSearch.Text = QuickSearch + pressedChar;
                    richTextBoxSearch.SelectionStart = QuickSearch.Length;
                    richTextBoxSearch.SelectionLength = 1;
                    richTextBoxSearch.SelectionFont = fnt;
                    richTextBoxSearch.SelectionColor = Color.Red;
                }
            }
            return;
        }

        void dataGridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, unlike Enter in the KeyPress handler.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Return)
                return;

            if (e.KeyCode == Keys.Space && dataGridView1.CurrentCell.ColumnIndex < 2)
                return;

            // Any arrow key ends the incremental search, so the next letter starts a new search
            // string.
            if (e.KeyCode == Keys.Left | e.KeyCode == Keys.Right | e.KeyCode == Keys.Up | e.KeyCode == Keys.Down)
                ClearQuickSearch();

            // F3 looks for the next match after the last found row and wraps to the top when none
            // follows. With matches at rows 1 and 4: from 1 it goes to 4; from 4 it finds nothing
            // from row 5 on, restarts at 0 and lands on row 1.
            if (e.KeyCode == Keys.F3)
            {
                QuickSearchStartRow = QuickSearchedRow + 1;
                if (!searchForQuickSearch())
                {
                    QuickSearchStartRow = 0;
                    searchForQuickSearch();
                }
            }
        }
        /// <summary>
        /// Scans column 2 from QuickSearchStartRow down for the first row whose text contains
        /// QuickSearch, case sensitive and at any position. It moves the current cell there and
        /// records the row. An empty QuickSearch matches the first row scanned. With no match it
        /// returns false and leaves the current cell unchanged.
        /// </summary>
        private bool searchForQuickSearch()
        {
            for (int i = QuickSearchStartRow; i < dataGridView1.Rows.Count; i++)
            {
                // The cell value comes from CellValueNeeded, that is, the Description in
                // _DataTable.
                if (dataGridView1.Rows[i].Cells[2].Value.ToString().IndexOf(QuickSearch) >= 0)
                {
                    QuickSearchedRow = i;
                    dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells[2];
                    return true;
                }
            }
            return false;
        }

        private void ClearQuickSearch()
        {
            QuickSearch = "";
            this.richTextBoxSearch.Text = QuickSearch;
        }

        /// <summary>
        /// Clicks on the header row (index -1) are ignored; otherwise the flag in _DataTable is set
        /// to the opposite of the shown value and the chart is redrawn.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == 0)
            {
                // ColmSort.DataGridView is the grid holding the column, dataGridView1, so this
                // reads the shown check box value and stores its opposite.
                _DataTable.Rows[e.RowIndex]["AxisX"] = !Convert.ToBoolean(this.ColmSort.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);

                // Turning AxisX on clears it on every other row, so at most one row supplies the
                // labels. Refresh is needed because the virtual grid would otherwise keep showing
                // stale ticks on the other rows.
                if (Convert.ToBoolean(_DataTable.Rows[e.RowIndex]["AxisX"]))
                {
                    for (int i = 0; i < _DataTable.Rows.Count; i++)
                    {
                        if (i != e.RowIndex)
                        {
                            _DataTable.Rows[i]["AxisX"] = false;
                        }
                    }

                    dataGridView1.Refresh();
                }

                ConstructResult();
            }

            if (e.ColumnIndex == 1)
            {
                // Unlike AxisX, several rows may be ticked for AxisY, and each one becomes its own
                // series.
                _DataTable.Rows[e.RowIndex]["AxisY"] = !Convert.ToBoolean(this.ColmAscDec.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);

                ConstructResult();
            }
        }

        /// <summary>
        /// Rebuilds the chart from scratch out of _DataTable and _SourceTable: first the category
        /// labels from the first AxisX row, then one series per AxisY row in table order, each with
        /// one point per source row.
        /// </summary>
        private void ConstructResult()
        {
            // Counts the series added in this pass; since Series was cleared, it equals the index
            // of the series just added.
            int DataSerieNumber = 0;
            
            chart1.Series.Clear ();

            chart1.ChartAreas[0].AxisX.CustomLabels.Clear();

            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                if (Convert.ToBoolean(_DataTable.Rows[i]["AxisX"]))
                {
                    // Adds one label per source row, each spanning one unit centered on j + 1;
                    // with 3 source rows the ranges are 0.5-1.5, 1.5-2.5 and 2.5-3.5. The break
                    // keeps only the first ticked row.
                    for (int j = 0; j < _SourceTable.Rows.Count; j++)
                    {
                        chart1.ChartAreas[0].AxisX.CustomLabels.Add(j+0.5, j+1.5, _SourceTable.Rows[j][_DataTable.Rows[i]["Field"].ToString()].ToString());
                    }
                    break;
                }
            }

            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                if (Convert.ToBoolean(_DataTable.Rows[i]["AxisY"]))
                {
                    Series MySeries = new Series();
                    
                    MySeries.ChartArea = "ChartArea1";
                    MySeries.Legend = "Legend1";
                    // The series is named by the column description, which also serves as its
                    // legend text.
                    MySeries.Name = _DataTable.Rows[i]["Description"].ToString();
                    chart1.Series.Add(MySeries);

                    for (int j = 0; j < _SourceTable.Rows.Count; j++)
                    {
                        if (!DBNull.Value.Equals(_SourceTable.Rows[j][_DataTable.Rows[i]["Field"].ToString()]))
                        {
                            try
                            {
                                chart1.Series[DataSerieNumber].Points.AddY(Convert.ToDouble(_SourceTable.Rows[j][_DataTable.Rows[i]["Field"].ToString()]));
                            }
                            catch
                            {
                                chart1.Series[DataSerieNumber].Points.AddY(0);
                            }
                        }
                        else
                        {
                            chart1.Series[DataSerieNumber].Points.AddY(0);
                        }
                    }

                    // A new series has the default Column type, so only other types are set. If
                    // setting one throws, the message is shown and AxisY is cleared in _DataTable,
                    // though the series stays on the chart until the next rebuild.
                    if (_DataTable.Rows[i]["ChartType"].ToString() != chart1.Series[DataSerieNumber].ChartType.ToString())
                    {
                        try
                        {
                            SetChartType(DataSerieNumber, _DataTable.Rows[i]["ChartType"].ToString());
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            _DataTable.Rows[i]["AxisY"] = false;
                        }
                    }
                    DataSerieNumber += 1;
                }
            }
        }

        /// <summary>
        /// Sets the given series to the SeriesChartType member with the same name; a name with no
        /// case, such as an empty string, leaves the type unchanged.
        /// </summary>
        private void SetChartType(int SeriesNumber, string ChartType)
        {
            switch (ChartType)
            {
                case "Area":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Area;
                    break;
                case "Bar":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Bar;
                    break;
                case "BoxPlot":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.BoxPlot;
                    break;
                case "Bubble":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Bubble;
                    break;
                case "Candlestick":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Candlestick;
                    break;
                case "Column":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Column;
                    break;
                case "Doughnut":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Doughnut;
                    break;
                case "ErrorBar":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.ErrorBar;
                    break;
                case "FastLine":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.FastLine;
                    break;
                case "FastPoint":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.FastPoint;
                    break;
                case "Funnel":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Funnel;
                    break;
                case "Kagi":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Kagi;
                    break;
                case "Line":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Line;
                    break;
                case "Pie":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Pie;
                    break;
                case "Point":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Point;
                    break;
                case "PointAndFigure":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.PointAndFigure;
                    break;
                case "Polar":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Polar;
                    break;
                case "Pyramid":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Pyramid;
                    break;
                case "Radar":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Radar;
                    break;
                case "Range":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Range;
                    break;
                case "RangeBar":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.RangeBar;
                    break;
                case "RangeColumn":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.RangeColumn;
                    break;
                case "Renko":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Renko;
                    break;
                case "Spline":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Spline;
                    break;
                case "SplineArea":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.SplineArea;
                    break;
                case "SplineRange":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.SplineRange;
                    break;
                case "StackedArea":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.StackedArea;
                    break;
                case "StackedArea100":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.StackedArea100;
                    break;
                case "StackedBar":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.StackedBar;
                    break;
                case "StackedBar100":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.StackedBar100;
                    break;
                case "StackedColumn":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.StackedColumn;
                    break;
                case "StackedColumn100":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.StackedColumn100;
                    break;
                case "StepLine":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.StepLine;
                    break;
                case "Stock":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.Stock;
                    break;
                case "ThreeLineBreak":
                    chart1.Series[SeriesNumber].ChartType = SeriesChartType.ThreeLineBreak;
                    break;
            }
        }

        /// <summary>
        /// Subscribes to the combo box editor's TextChanged only while column 3 is being edited, so
        /// the chart follows the choice as soon as the text changes, before the cell value is
        /// committed.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridView1.CurrentCell.ColumnIndex == 3)
            {
                if (e.Control is ComboBox)
                {
                    ComboBox comboBox = e.Control as ComboBox;
                    comboBox.TextChanged += new EventHandler(ComboBox_TextChanged);

                }
            }
        }

        private void ComboBox_TextChanged(Object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // Writes to the _DataTable row of the current cell, which is the row being edited,
            // then redraws.
            _DataTable.Rows[dataGridView1.CurrentCell.RowIndex]["ChartType"] = cb.Text;

            ConstructResult();
        }


        /// <summary>
        /// Publishes the selections through OUCSetChartXML before saving the form options, so the
        /// caller receives the final state of _DataTable.
        /// </summary>
        private void FormChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnOUCSetChartXML(new OUCSetChartXMLEventArgs(MyORIS_OC_Tools.GetChartDescription(this._DataTable)));
            MyORIS_OC_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }
    }
}
