/*
 * Keeps the statistics grid under the tree grid in step with it and drives the print, find, group,
 * sort and style features of the control. Most of these actions start by closing open VELVETRO
 * popups and then open a dialog. Results come back through shared fields: SortResult, FinedWhat
 * and ContextSearch, SourceDataTable, and the Statistics and StatisticFuncionts tables. Sorting
 * runs in a fixed order. SortAction stores the current position and re-sorts, either through the
 * AfterConstructSort handler or locally with sortDataGrid. It then puts the cursor back, by the
 * auto-increment key where one exists, and raises AfterSort.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using GalmeBex;
using OA_BusinessObject;
using System.Data.SqlClient;
using OA_InterfaceTools;
using TreeGridViewLib;

using System.Threading;
using System.Data.SqlServerCe;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        /// <summary>
        /// Copies colors, borders, column widths, display order and visibility from treeGridView1
        /// to dataGridViewStat so each statistics cell sits under its grid column. Columns are
        /// matched by Name, not by index. The whole body is inside an empty catch, so any exception
        /// silently ends the styling at that step.
        /// </summary>
        private void SetStatisticStyle()
        {
            try
            {
                dataGridViewStat.EnableHeadersVisualStyles = false;
                // The statistics grid shows one row only, without column headers or scrollbars;
                // its width is set to the full column width at the end of this method.
                dataGridViewStat.VirtualMode = true;
                dataGridViewStat.ColumnHeadersVisible = false;
                dataGridViewStat.ColumnHeadersDefaultCellStyle = treeGridView1.ColumnHeadersDefaultCellStyle;

                dataGridViewStat.RowHeadersVisible = false;
                dataGridViewStat.ScrollBars = ScrollBars.None;

                // A row-header area is added only when the tree grid has one, so the first data
                // column starts at the same x offset in both grids.
                if (treeGridView1.RowHeadersVisible) 
                {
                    dataGridViewStat.RowHeadersVisible = true;
                    dataGridViewStat.RowHeadersBorderStyle = treeGridView1.RowHeadersBorderStyle;
                    dataGridViewStat.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                    // The row template height equals the control height, so the single statistics
                    // row fills the control.
                    dataGridViewStat.RowTemplate.Height = dataGridViewStat.Height;

                    dataGridViewStat.RowHeadersDefaultCellStyle = treeGridView1.RowHeadersDefaultCellStyle;

                    dataGridViewStat.RowHeadersWidth = treeGridView1.RowHeadersWidth;
                }

                dataGridViewStat.RowsDefaultCellStyle.ForeColor = treeGridView1.RowsDefaultCellStyle.ForeColor;
                dataGridViewStat.RowsDefaultCellStyle.BackColor = treeGridView1.RowsDefaultCellStyle.BackColor;
                dataGridViewStat.RowsDefaultCellStyle.SelectionForeColor = treeGridView1.RowsDefaultCellStyle.SelectionForeColor;
                dataGridViewStat.RowsDefaultCellStyle.SelectionBackColor = treeGridView1.RowsDefaultCellStyle.SelectionBackColor;

                dataGridViewStat.GridColor = treeGridView1.GridColor;
                dataGridViewStat.BackgroundColor = treeGridView1.BackgroundColor;
                dataGridViewStat.CellBorderStyle = treeGridView1.CellBorderStyle;

                // StatWholeWidth collects the row-header width plus the width of every visible
                // column. The two frozen indexes are reset to -1 before the columns are scanned.
                StatWholeWidth = 0;
                FrozenDisplayIndex = -1;
                FrozenColumnIndex = -1;

                DataGridViewColumnCollection DVGC = treeGridView1.Columns;
                DataGridViewColumn lastCcolumn = DVGC.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                int lastClumnDiplayIndex = lastCcolumn.DisplayIndex;

                if (treeGridView1.RowHeadersVisible)
                {
                    StatWholeWidth = treeGridView1.RowHeadersWidth;
                }

                int dvColumnIndex;

                for (int I = 0; I < treeGridView1.ColumnCount; I++)
                {
                    // The statistics column is looked up by the tree column's Name, so the two
                    // grids may hold their columns in different collection orders.
                    dvColumnIndex = MyVELVETRO_Tools.GetColumnIndexByName(dataGridViewStat, treeGridView1.Columns[I].Name);

                    // Columns whose cell type is the check box cell keep the statistics grid's own
                    // default cell style; all other columns share the tree column's style object.
                    if ((treeGridView1.Columns[I].CellType.Name != "DataGridViewCheckBoxCell") && (treeGridView1.Columns[I].CellType.Name != "DataGridViewImageColumn"))
                    {
                        dataGridViewStat.Columns[dvColumnIndex].DefaultCellStyle = treeGridView1.Columns[I].DefaultCellStyle;
                    }

                    dataGridViewStat.Columns[dvColumnIndex].Width = treeGridView1.Columns[I].Width;

                    // Only visible columns add to the width. Example: row headers 40, visible
                    // columns 100 and 60, and one hidden column of 80 give StatWholeWidth 200.
                    if(treeGridView1.Columns[I].Visible)
                    {
                        StatWholeWidth = StatWholeWidth + treeGridView1.Columns[I].Width;
                    }
                }

                // For each display position from 0 upward, the tree column at that position is
                // found and its statistics twin gets the same DisplayIndex. Positions are assigned
                // in ascending order because setting one DisplayIndex shifts the others. The inner
                // break stops the scan after the first match, which gives n² column checks in the
                // worst case.
                int CountVisibleFieldsBeforeFrozen = 0;
                for (int DisplayIndex = 0; DisplayIndex < treeGridView1.ColumnCount; DisplayIndex++)
                {
                    for (int I = 0; I < treeGridView1.ColumnCount; I++)
                    {
                        if (DisplayIndex == treeGridView1.Columns[I].DisplayIndex)
                        {
                            CountVisibleFieldsBeforeFrozen++;

                            string tmp = treeGridView1.Columns[I].Name; 

                            int dvColumnDisplayIndex = MyVELVETRO_Tools.GetColumnIndexByName(dataGridViewStat, treeGridView1.Columns[I].Name);
                            dataGridViewStat.Columns[dvColumnDisplayIndex].DisplayIndex = DisplayIndex;

                            string tmp2 = dataGridViewStat.Columns[dvColumnDisplayIndex].Name;

                            break;
                        }
                    }
                }

                // Visibility is copied only after the display order has been set.
                for (int I = 0; I < treeGridView1.ColumnCount; I++)
                {
                    int dvColumnIndex2 = MyVELVETRO_Tools.GetColumnIndexByName(dataGridViewStat, treeGridView1.Columns[I].Name);
                    dataGridViewStat.Columns[dvColumnIndex2].Visible = treeGridView1.Columns[I].Visible; 
                }

                if (FrozenColumnIndex >= 0)
                {
                    dataGridViewStat.Columns[FrozenColumnIndex].Frozen = true;
                }

                // The control is one pixel wider than the summed width. With the example above,
                // 200 becomes 201.
                dataGridViewStat.Width = StatWholeWidth + 1;
            }
            catch
            {
            }
        }

        private void ScrolldataGridViewStat()
        {
        }

        /// <summary>
        /// Builds the one-column string table that ShowFormFind hands to FormFind.
        /// </summary>
        public void createTableForFined()
        {
            TableForFined = new DataTable();
            TableForFined.Columns.Add("SaveFinedValue", typeof(string));

        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowPrintPreview();
        }

        /// <summary>
        /// When PrintDataGrid or PrintDataGridSelectedRows is set, this previews the grid while a
        /// wait form is shown. It then runs the macro of every report row marked Checked. The wait
        /// cursor is set for the whole sequence and reset only at the end.
        /// </summary>
        public void ShowPrintPreview()
        {
            CloseReportDropdownMenus();
            CloseAllVELVETRO();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Print DataGrid
            if(PrintDataGrid || PrintDataGridSelectedRows)
            {
                FormWaitReportPrepare FWP = new FormWaitReportPrepare(this.Name);
                FWP.Show();

                // PrintDataGrid takes priority: when both flags are set, the preview covers all
                // records, not just the selected ones.
                if (PrintDataGrid)
                {
                    PreviwDataGrid(false);
                }
                else
                {
                    PreviwDataGrid(true);
                }

                FWP.Close();
            }

            // Each checked report is run in table order, with a one-second pause on the UI thread
            // after each one.
            foreach (DataRow Dr in ReportsDataTable.Rows)
            {
                if (MyGalmeBex.GetBooleanValue(Dr["Checked"].ToString()) == true)
                {
                    RunReportMacro(Dr);
                    System.Threading.Thread.Sleep(1000);
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Reads the Macro, DLL and FormName columns of a report row. If anyone subscribes to
        /// DrillDownButtonClick, it refreshes the current position and raises that event so the
        /// handler can fill in DPCC. The macro is then run with that DPCC, but only when the macro
        /// text is not empty; the event is raised even when it is.
        /// </summary>
        private void RunReportMacro(DataRow DR)
        {
            string MacroScript = MyGalmeBex.GetStringValue(DR["Macro"].ToString());
            string MetadataDllName = MyGalmeBex.GetStringValue(DR["DLL"].ToString());
            string MetadataFormName = MyGalmeBex.GetStringValue(DR["FormName"].ToString());
            
            DPCCstruct DPCC = new DPCCstruct();
            
            if (DrillDownButtonClick != null)
            {
                getCurrentPosition();
                DrillDownButtonClickArgs args = new DrillDownButtonClickArgs(CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), MacroScript, MetadataDllName, MetadataFormName, DPCC);
                OnDrillDownButtonClick(args);
                DPCC = args.DPCC;
            }

            if (MacroScript != "")
            {
                RunMacro(MacroScript, DPCC, false, "");
            }
        }

        /// <summary>
        /// Builds the header and footer, lets BeforePrint cancel or override them, then opens one
        /// of two previews, chosen by a setting. Nothing happens when there is no source table.
        /// </summary>
        private void PreviwDataGrid(bool SelectedRecords)
        {
            if (SourceDataTable == null)
                return;

	    // The header defaults to the parent's Text. The footer defaults to the database name, the
	    // user name and the current time when a database is active, and to an empty string
	    // otherwise.
	    string UserHeaderText = this.Parent.Text;
            string UserHeaderComment = "";

            string UserFooterText = "";

            if (ActiveDatabase != null)
            {
                UserFooterText = ActiveDatabase.DatabaseName + " " + ActiveDatabase.OA_UserName + " " + DateTime.Now.ToString();
            }

            if (BeforePrint != null)
            {
                BeforePrintArgs args1 = new BeforePrintArgs(false, UserHeaderText, UserHeaderComment, UserFooterText, WizardID, WizardTableID);
                OnBeforePrint(args1);

                if (args1.Cancel)
                {
                    return;
                }

                // A handler turns a header or footer part off only by setting it to an empty
                // string; a null value keeps the default.
                if (args1.PrintHeaderText != null)
                {
                    UserHeaderText = args1.PrintHeaderText;
                }

                if (args1.PrintHeaderComment != null)
                {
                    UserHeaderComment = args1.PrintHeaderComment;
                }
            
                if(args1.PrintFooterText != null)
                {
                    UserFooterText = args1.PrintFooterText;
                }
            }

            // The setting value must be exactly "True" to choose FormPrintPreview; any other value
            // uses the XtraReport preview.
            if (MyVELVETRO_Tools.GetSetting("CurrentSettings", "ShowGridPreviewByMSPrintPreview", "False", MyDORVOTRO_Interface, true) == "True")
            {
                FormPrintPreview FormPP = new FormPrintPreview(SourceDataTable, treeGridView1, MyDORVOTRO_Interface, UserHeaderText, UserHeaderComment, UserFooterText, "");
                FormPP.Show();

            }
            else
            {
                ORIS_XtraReport dorvotroXtraReport = new ORIS_XtraReport();
                if (ActiveDatabase != null)
                {
                    dorvotroXtraReport.EvaluationCopy = ActiveDatabase.EvaluationCopy;
                }
                // Only the selected-records preview passes the selected row indexes, the
                // auto-increment column and the statistic function list; the full preview passes
                // null, -1 and null.
                if (SelectedRecords == true)
                {
                    dorvotroXtraReport.XtraReportPrintPreview(SourceDataTable, _FieldTable, Statistics, treeGridView1, MyDORVOTRO_Interface, UserHeaderText, UserHeaderComment, UserFooterText, ShowStatistic, _StyleName, _ShowCheckBoxInGridPreview, GetSelectedRowIndexes(), AutoIncrementField, StatisticFuncionts);
                }
                else
                {
                    dorvotroXtraReport.XtraReportPrintPreview(SourceDataTable, _FieldTable, Statistics, treeGridView1, MyDORVOTRO_Interface, UserHeaderText, UserHeaderComment, UserFooterText, ShowStatistic, _StyleName, _ShowCheckBoxInGridPreview, null, -1, null);
                }
            }
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormFind();
        }
        /// <summary>
        /// Searches the current column for FinedWhat, starting from the current row and moving in
        /// the given direction. If nothing is found, it wraps around once. Nothing happens when
        /// there is no search text or no current cell; if the wrap also finds nothing, the cursor
        /// stays where it was.
        /// </summary>
        public void SearchNext(bool IsForward = true)
        {
            if (MyGalmeBex.GetStringValue(FinedWhat) != "")
            {
                if (treeGridView1.CurrentCell == null)
                {
                    return;
                }
                // CurColumnIndex holds the current row index and CurColumn holds the column index.
                // SetCursor takes them in the order column, row.
                int CurColumnIndex = treeGridView1.CurrentCell.RowIndex;
                int CurColumn = treeGridView1.CurrentCell.ColumnIndex;

                DataGridViewColumn col = treeGridView1.Columns[CurColumn];

                int NewRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.treeGridView1, SourceDataTable, col, col.Name, FinedWhat, CurColumnIndex, ContextSearch, true, ExistsTreeColumn, IsForward);
                if (NewRowIndex >= 0)
                {
                    SetCursor(CurColumn, NewRowIndex);
                }
                else
                {
                    if (CurColumnIndex >=0)
                    {
                        // The wrap restarts forward searches from -1, before the first row, and
                        // backward searches from Rows.Count, past the last row. Example: 10 rows,
                        // backward from row 2 with the only match at row 7: the first search fails
                        // and the search from 10 finds 7.
                        if (IsForward)
                        {
                            NewRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.treeGridView1, SourceDataTable, col, col.Name, FinedWhat, -1, ContextSearch, true, ExistsTreeColumn, IsForward);
                            if (NewRowIndex >= 0)
                            {
                                SetCursor(CurColumn, NewRowIndex);
                            }
                        }
                        else
                        {
                            NewRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.treeGridView1, SourceDataTable, col, col.Name, FinedWhat, SourceDataTable.Rows.Count, ContextSearch, true, ExistsTreeColumn, IsForward);
                            if (NewRowIndex >= 0)
                            {
                                SetCursor(CurColumn, NewRowIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a single non-modal FormFind in frm. A new form is built when frm is null or has
        /// been disposed, for example after the user closed it; otherwise the open form is only
        /// brought to the front. Nothing happens when EnableFined is false.
        /// </summary>
        public void ShowFormFind()
        {
            CloseAllVELVETRO();

            if (EnableFined)
            {
                if (frm == null)
                {
                    // FinedWhat and SourceDataTable are passed by ref, which lets the constructor
                    // read and write them only during the call. Later search results come back
                    // through the GetGridFindResult event.
                    frm = new FormFind(treeGridView1, treeGridView1, TableForFined, MyDORVOTRO_Interface, ref FinedWhat, ref SourceDataTable, ExistsTreeColumn,
                                       TableName, ContextSearch);

                    frm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    frm.GetGridFindResult += new GetGridFindResultEventHandler(CatchGetAccountsID);
                    frm.Show();
                }
                else if (frm.IsDisposed)
                {
                    frm = new FormFind(treeGridView1, treeGridView1, TableForFined, MyDORVOTRO_Interface, ref FinedWhat, ref SourceDataTable, ExistsTreeColumn,
                                       TableName, ContextSearch);

                    frm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    frm.GetGridFindResult += new GetGridFindResultEventHandler(CatchGetAccountsID);
                    frm.Show();
                }
                else
                {
                    frm.Activate();
                }
            }
        }

        /// <summary>
        /// Stores the search text and context flag from the find form, so later SearchNext calls
        /// use them. It then runs the selection-changed handler with null event arguments.
        /// </summary>
        private void CatchGetAccountsID(object sender, GetGridFindResultEventArgs e)
        {
            FinedWhat = e.FindWhat;
            ContextSearch = e.ContextSearch;
            treeGridView1_SelectionChanged_1(this, null);
        }

        /// <summary>
        /// Finds by field name through the name-based overload, not by the DataGridViewColumn
        /// object that SearchNext uses.
        /// </summary>
        public int FindInTreeGridView(string FieldName, string FindWhat, int StartPosition, bool FindContecst, bool FindStartString = false)
        {
            return MyVELVETRO_Tools.FindInDataGridView(this.treeGridView1, FieldName, FindWhat, StartPosition, FindContecst, FindStartString);
        }

        private void GrouptoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormGroup();
        }

        /// <summary>
        /// Opens FormGroupTool as a modal dialog, after first raising DrillDownButtonClick with
        /// empty macro fields so a handler can supply DPCC. When the dialog closes, the group
        /// buttons are rebuilt. With an active database, the toolbar, report, filter, sort, style,
        /// drill-down, group and import tables are reloaded first; if that reload fails, the
        /// buttons are not rebuilt.
        /// </summary>
        public void ShowFormGroup()
        {
            CloseAllVELVETRO();

            if (SourceDataTable == null)
                return;


            DPCCstruct DPCC = new DPCCstruct();

            string MacroName = "";
            string MetadataDllName = "";
            string MetadataFormName = "";
            if (DrillDownButtonClick != null)
            {
                getCurrentPosition();
                DrillDownButtonClickArgs args = new DrillDownButtonClickArgs(CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), MacroName, MetadataDllName, MetadataFormName, DPCC);
                OnDrillDownButtonClick(args);
                DPCC = args.DPCC;
            }

            FormGroupTool tmpFG;
            // The SQL CE connection is used when SQLCE_Connection is set; in every other case
            // _Connection is passed.
            if (SQLCE_Connection)
                tmpFG = new FormGroupTool(ActiveDatabase, _TableName, SourceDataTable, _FieldTable, treeGridView1, _GroupXML, _FilterXML, _StyleName_Default, _CeConnection, MyDORVOTRO_Interface, FieldsNotVisible, "", DPCC);
            else
                tmpFG = new FormGroupTool(ActiveDatabase, _TableName, SourceDataTable, _FieldTable, treeGridView1, _GroupXML, _FilterXML, _StyleName_Default, _Connection, MyDORVOTRO_Interface, FieldsNotVisible, "", DPCC);

            tmpFG.Owner  = MyVELVETRO_Tools.GetParentForm(this);
            tmpFG.ShowDialog();

            if (ActiveDatabase == null)
            {
                AddGroupButtons();
                return;
            } 

             if (!MyClassReadTPFSSD.ReadTPFSSD(ref ToolBarButtonsDataTable, ref ReportsDataTable, ref FiltrsDataTable, ref SortsDataTable, ref StyleDataTable,
                                            ref DrillDownsDataTable, ref GroupDataTable, ref ImportMacrosDataTable,
                                            ActiveDatabase, TaskMenuGUID, _StyleName_Default))
                return;

           AddGroupButtons();
        }
        
        internal void GroupAction(bool ForceRefresh = false)
        {
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormSort();
        }

        /// <summary>
        /// Opens FormSort on the current column, or on column 0 when the table is empty or there is
        /// no current cell. On OK, it stores the new sort expression and applies it with
        /// SortAction.
        /// </summary>
        public void ShowFormSort()
        {
            CloseAllVELVETRO();

            if (SourceDataTable == null)
                return;

            CurrColumn = 0;
            if (SourceDataTable.Rows.Count != 0)
            {
                if (treeGridView1.CurrentCell != null)
                {
                    CurrColumn = MyGalmeBex.GetIntValue(treeGridView1.CurrentCell.ColumnIndex.ToString());
                }
            }
            FormSort tmp;

            // The overload without a connection is used when neither SQL CE nor SQL Server is
            // active.
            if (SQLCE_Connection)
            { 
                tmp = new FormSort(CurrColumn, SourceDataTable, _FieldTable, treeGridView1, _StyleName_Default, _CeConnection, SortResult, MyDORVOTRO_Interface, FieldsNotVisible);
            }
            else if (SQL_Connection)
            {
                tmp = new FormSort(CurrColumn, SourceDataTable, _FieldTable, treeGridView1, _StyleName_Default, _Connection, SortResult, MyDORVOTRO_Interface, FieldsNotVisible);
            }
            else
            {
                tmp = new FormSort(SourceDataTable, SortResult, MyDORVOTRO_Interface, FieldsNotVisible);
            }

            tmp.Owner = MyVELVETRO_Tools.GetParentForm(this);
            if (tmp.ShowDialog() == DialogResult.OK)
            {
                SortResult = tmp.SortResult;
                SortAction();
            }
            // Buttons are rebuilt whenever the dialog changed a style, even if the user then
            // cancelled the sort.
            if (tmp.StyleHasBeenChenged)
            {
                AdditionalButtons();
            }
        }

        /// <summary>
        /// Re-sorts the data with SortResult and keeps the user on the same record. When
        /// AfterConstructSort has subscribers, the handler builds the sort, and the branch is
        /// chosen by ForceRefrerGridAfterSort, by data-adapter mode and by tree mode. Otherwise
        /// sortDataGrid sorts locally. Afterwards the cursor goes to the row whose auto-increment
        /// value matches the old one, or back to the stored indexes.
        /// </summary>
        internal void SortAction(bool ForceRefresh = false)
        {
            int CurrentColumnIndex = -1;
            int CurrentRowIndex = -1;
            int CurrentGridColumnIndex = -1;
            int CurrentGridRowIndex = -1;
            StorePosition(ref CurrentColumnIndex, ref CurrentRowIndex, ref CurrentGridColumnIndex, ref CurrentGridRowIndex);

            
            // The auto-increment value of the current grid row identifies the record after
            // sorting. If reading it fails, for example because there is no current row, it stays
            // -1 and the exception is swallowed.
            int CurrentAutoIncrementValue = -1;
            if (AutoIncrementField != -1)
            {
                try
                {
                    CurrentAutoIncrementValue = MyGalmeBex.GetIntValue(treeGridView1.Rows[CurrentGridRowIndex].Cells[AutoIncrementField].Value.ToString());

                }
                catch
                {
                }
            }

            MarkToolstripSort();

            if (AfterConstructSort != null)
            {
                // args1 is built here, so its constructor receives SortResult before any "[Level]"
                // prefix is added below.
                AfterConstructSortArgs args1 = new AfterConstructSortArgs(SortResult, SourceDataTable);

                if(ForceRefrerGridAfterSort)
                {
                    if (LevelFieldExists && ExistsTreeColumn)
                    {
                        // In tree mode, Level must lead the sort. Example: "Name DESC" becomes
                        // "[Level],Name DESC" and an empty expression becomes "[Level]". Any
                        // expression that already contains LEVEL in any letter case, even inside
                        // another field name, is left as it is.
                        if (SortResult.ToUpper().IndexOf("[LEVEL]") == -1 && SortResult.ToUpper().IndexOf("LEVEL") == -1)
                        {
                            SortResult = "[Level]" + (SortResult.Trim() != "" ? "," + SortResult : "");
                        }
                    }

                    OnAfterConstructSort(args1);

                    MarkToolstripSort();
                    RefreshGrid();
                }
                else if ((SQLCE_Connection && _CeDataAdapter != null) || (SQL_Connection && _DataAdapter != null))
                {
                    // In data-adapter mode the table is emptied and the grid unbound. The handler
                    // must return the freshly loaded table in pDatatable, which then replaces
                    // SourceDataTable and is bound again.
                    SourceDataTable.Clear();

                    // Tree mode with a parent-id column and an auto-increment field binds through
                    // DataTable; other modes bind through DataSource.
                    if (ExistsTreeColumn && treeGridViewItemParentID != -1 && AutoIncrementField != -1)
                        treeGridView1.DataTable = null;
                    else
                        treeGridView1.DataSource = null;

                    OnAfterConstructSort(args1);

                    SourceDataTable = args1.pDatatable;

                    SetSourceDataTableEvent();
                    SetDatatableToGrid();
                }
                else if (LevelFieldExists && ExistsTreeColumn)
                {
                    OnAfterConstructSort(args1);

                    if (SortResult.ToUpper().IndexOf("[LEVEL]") == -1 && SortResult.ToUpper().IndexOf("LEVEL") == -1)
                    {
                        SortResult = "[Level]" + (SortResult.Trim() != "" ? "," + SortResult : "");
                    }

                    MarkToolstripSort();
                    RefreshGrid();
                }
                else
                {
                    OnAfterConstructSort(args1);

                    MarkToolstripSort();

                    treeGridView1.DataSource = null;
                    try
                    {
                        // Sorts the default view and copies it into a new DataTable in that order.
                        // If the expression is invalid, the message is shown and the unsorted
                        // table is bound again.
                        SourceDataTable.DefaultView.Sort = SortResult;
                        SourceDataTable = SourceDataTable.DefaultView.ToTable();

                        SetSourceDataTableEvent();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message.ToString());
                    }
                    SetDatatableToGrid();
                }
            }
            else
            {
                // Without an AfterConstructSort handler, data-adapter mode cannot sort. The method
                // shows a message and returns before the position is restored and before AfterSort
                // is raised.
                if ((SQLCE_Connection && _CeDataAdapter != null) || (SQL_Connection && _DataAdapter != null))
                {
                    MessageBox.Show("For sorting datatable use AfterConstructSort event in case use DataAdapter (Direct access to data base)!");
                    return;
                }

                sortDataGrid(ForceRefresh: true);
            }

            if (AutoIncrementField != -1)
            {
                // The table row index of the matching auto-increment value becomes the grid row.
                // The column is the grid column stored before the sort.
                int AutoIncrementRecordLineNumber = MyGalmeBex.FindInDataTable(SourceDataTable, AutoIncrementFieldName, CurrentAutoIncrementValue.ToString(), 0, false);

                if (AutoIncrementRecordLineNumber != -1)
                {
                    SetCurrentCell(CurrentGridColumnIndex, AutoIncrementRecordLineNumber);
                }
                else
                {
                    ReStorePosition(ref CurrentColumnIndex, ref CurrentRowIndex, ref CurrentGridColumnIndex, ref CurrentGridRowIndex);
                }
            }
            else
            {
                ReStorePosition(ref CurrentColumnIndex, ref CurrentRowIndex, ref CurrentGridColumnIndex, ref CurrentGridRowIndex);
            }

            if (AfterSort != null)
            {
                AfterSortArgs args = new AfterSortArgs(SourceDataTable);
                OnAfterSort(args);
            }
        }

        /// <summary>
        /// Caches in ReportButton the first toolbar item whose Name contains
        /// ToolStripButtonPrintName. It also caches in ReportMenu the first menu item whose Name
        /// contains ToolStripMenuItemPrintName. The matched toolbar item must be a
        /// ToolStripSplitButton, or the cast throws.
        /// </summary>
        private void MarkToolstripReport()
        {
            if (toolStripTools != null)
            {
                for (int I = 0; I < toolStripTools.Items.Count; I++)
                {

                    if (toolStripTools.Items[I].Name.IndexOf(ToolStripButtonPrintName, 0) != -1)
                    {
                        ReportButton = (ToolStripSplitButton)toolStripTools.Items[I];
                        break;
                    }
                }
            }
            if (toolStripMenu != null)
            {
                for (int I = 0; I < toolStripMenu.DropDownItems.Count; I++)
                {

                    if (toolStripMenu.DropDownItems[I].Name.IndexOf(ToolStripMenuItemPrintName, 0) != -1)
                    {
                        ReportMenu = (ToolStripMenuItem)toolStripMenu.DropDownItems[I];
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Does the same name-substring lookup as MarkToolstripReport, for the style toolbar button
        /// and menu item.
        /// </summary>
        private void MarkToolstripStyle()
        {
            if (toolStripTools != null)
            {
                for (int I = 0; I < toolStripTools.Items.Count; I++)
                {

                    if (toolStripTools.Items[I].Name.IndexOf(ToolStripButtonStyleName, 0) != -1)
                    {
                        StyleButton = (ToolStripSplitButton)toolStripTools.Items[I];
                        break;
                    }
                }
            }
            if (toolStripMenu != null)
            {
                for (int I = 0; I < toolStripMenu.DropDownItems.Count; I++)
                {

                    if (toolStripMenu.DropDownItems[I].Name.IndexOf(ToolStripMenuItemStyleName, 0) != -1)
                    {
                        StyleMenu = (ToolStripMenuItem)toolStripMenu.DropDownItems[I];
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the sort icons on the toolbar button and the menu item. Each is found by name
        /// substring the first time and cached in SortButton or SortMenu, so later calls only
        /// update the icons.
        /// </summary>
        private void MarkToolstripSort()
        {
            if (SortButton != null)
            {
                setSortButtonCheck(SortButton);
            }
            else
            {
                if (toolStripTools != null)
                {
                    for (int I = 0; I < toolStripTools.Items.Count; I++)
                    {
                        if (toolStripTools.Items[I].Name.IndexOf(ToolStripButtonSortName, 0) != -1)
                        {
                            SortButton = (ToolStripSplitButton)toolStripTools.Items[I];
                            setSortButtonCheck((ToolStripSplitButton)toolStripTools.Items[I]);
                            break;
                        }
                    }
                }
            }
            if (SortMenu != null)
            {
                setSortMenuCheck(SortMenu);
            }
            else
            {
                if (toolStripMenu != null)
                {
                    for (int I = 0; I < toolStripMenu.DropDownItems.Count; I++)
                    {
                        if (toolStripMenu.DropDownItems[I].Name.IndexOf(ToolStripMenuItemSortName, 0) != -1)
                        {
                            SortMenu = (ToolStripMenuItem)toolStripMenu.DropDownItems[I];
                            setSortMenuCheck((ToolStripMenuItem)toolStripMenu.DropDownItems[I]);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the marked icon when a sort expression is set and the plain ascending icon when it
        /// is empty. The same image is also put on sortToolStripMenuItem.
        /// </summary>
        private void setSortButtonCheck(ToolStripSplitButton pFilterSort)
        {
            if (SortResult != "")
            {
                Bitmap DorvotroIcon = VELVETRO.Properties.Resources.SortMarked;
                pFilterSort.Image = DorvotroIcon;
                sortToolStripMenuItem.Image = DorvotroIcon;
            }
            else
            {
                Bitmap DorvotroIcon = VELVETRO.Properties.Resources.SortAsc;
                pFilterSort.Image = DorvotroIcon;
                sortToolStripMenuItem.Image = DorvotroIcon;
            }
        }

        private void setSortMenuCheck(ToolStripMenuItem pSortMenu)
        {
            Bitmap Icon;
            if (SortResult != "")
            {
                Icon = VELVETRO.Properties.Resources.SortMarked;
            }
            else
            {
                Icon = VELVETRO.Properties.Resources.SortAsc;
            }

            pSortMenu.Image = Icon;
        }

        /// <summary>
        /// Sorts SourceDataTable locally. It does nothing when a data adapter is present or when
        /// ForceRefrerGridAfterSort is set, because those cases are handled through
        /// AfterConstructSort.
        /// </summary>
        private void sortDataGrid(bool ForceRefresh = false)
        {
            if (_CeDataAdapter != null || _DataAdapter != null)
            {
                return;
            }


            if (ForceRefrerGridAfterSort)
            {
                return;
            }

            // Without a tree column, an empty sort keeps the current order and only repaints when
            // ForceRefresh is set.
            if (!ExistsTreeColumn)
            {
                if (SortResult == "")
                {
                    if (ForceRefresh)
                    {
                        treeGridView1.Refresh();
                    }
                    return;
                }
            }
            else
            {
                // With a tree column and a Level field, Level is always prefixed, so an empty sort
                // still sorts by "[Level]". Without a Level field, an empty sort returns at once.
                if (LevelFieldExists)
                {
                    if (SortResult.ToUpper().IndexOf("[LEVEL]") == -1 && SortResult.ToUpper().IndexOf("LEVEL") == -1)
                    {
                        SortResult = "[Level]" + (SortResult.Trim() != "" ? "," + SortResult : "");
                    }
                }
                else
                {
                    if (SortResult == "")
                    {
                        return;
                    }
                }
            }

            try
            {
                // A new table replaces SourceDataTable, so SetSourceDataTableEvent must hook its
                // handlers to that table. A bad sort expression throws, is swallowed, and leaves
                // the old table in place.
                SourceDataTable.DefaultView.Sort = SortResult;
                SourceDataTable = SourceDataTable.DefaultView.ToTable();

                SetSourceDataTableEvent();
            }
            catch
            {
            }

            // In tree mode with a parent-id column and an auto-increment field, the bound table is
            // cleared and the data is bound again. The final Refresh is then skipped.
            if (ExistsTreeColumn && treeGridViewItemParentID != -1 && AutoIncrementField != -1 && treeGridView1.DataTable != null)
            {
                treeGridView1.DataTable.Clear();
                SetDatatableToGrid();
            }

            if (AfterSort != null)
            {
                AfterSortArgs args = new AfterSortArgs(SourceDataTable);
                OnAfterSort(args);
            }

            if (ExistsTreeColumn && treeGridViewItemParentID != -1 && AutoIncrementField != -1)
                return;
            treeGridView1.Refresh();
        }

        private void styleToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ShowFormStyle();
        }

        /// <summary>
        /// Opens FormStyle as a modal dialog. While it is open, DonotRiseSelectionChange is set. On
        /// OK, it copies the chosen options back, rebuilds GriStyleXML from the grid, and re-syncs
        /// the statistics grid. It then recalculates the statistics, reapplies hidden columns,
        /// raises AfterSetStyle and reloads the quick-search setting.
        /// </summary>
        public void ShowFormStyle()
        {
            DonotRiseSelectionChange = true;
            CloseAllVELVETRO();

            if (SourceDataTable == null)
                return;

            int ColIndex = 0;
            int RowIndex = 0;


            // If there is no current cell, the exception is swallowed and the dialog opens at row
            // 0, column 0.
            try
            {
                ColIndex = MyGalmeBex.GetIntValue(treeGridView1.CurrentCell.ColumnIndex.ToString());
                RowIndex = MyGalmeBex.GetIntValue(treeGridView1.CurrentCell.RowIndex.ToString());
            }
            catch
            {
            }


            FormStyle tmp;

            // SQL Server takes priority over SQL CE here. When neither is set, _Connection is
            // passed.
            if (SQL_Connection)
                tmp = new FormStyle(RowIndex, ColIndex, SourceDataTable, _FieldTable, treeGridView1, dataGridViewStat, Statistics, StatisticFuncionts, StatisticsSavedForRestore,
                                    _ShowRowHeadeNumber, EvenRowBackColor, _TreeColumnName, _ImageColumnNameForTreeColumn, TableName, _StyleName_Default, _Connection, MyDORVOTRO_Interface, 
                                    FieldsManagedFromDPCC, FieldsNotVisible, ParentIsMDI, _ShowCollapsedTree, _ShowCheckBoxInGridPreview, _CollapsLevel);
            else if (SQLCE_Connection)
            {
                tmp = new FormStyle(RowIndex, ColIndex, SourceDataTable, _FieldTable, treeGridView1, dataGridViewStat, Statistics, StatisticFuncionts, StatisticsSavedForRestore,
                                                          _ShowRowHeadeNumber, EvenRowBackColor, _TreeColumnName, _ImageColumnNameForTreeColumn, TableName, _StyleName_Default, _CeConnection, MyDORVOTRO_Interface, 
                                                          FieldsManagedFromDPCC, FieldsNotVisible, ParentIsMDI, _ShowCollapsedTree, _ShowCheckBoxInGridPreview, _CollapsLevel);
            }
            else
            {
                tmp = new FormStyle(RowIndex, ColIndex, SourceDataTable, _FieldTable, treeGridView1, dataGridViewStat, Statistics, StatisticFuncionts, StatisticsSavedForRestore,
                                                              _ShowRowHeadeNumber, EvenRowBackColor, _TreeColumnName, _ImageColumnNameForTreeColumn, TableName, _StyleName_Default, _Connection, MyDORVOTRO_Interface, 
                                                              FieldsManagedFromDPCC, FieldsNotVisible, ParentIsMDI, _ShowCollapsedTree, _ShowCheckBoxInGridPreview, _CollapsLevel);
            }
            if (tmp.ShowDialog() == DialogResult.OK)
            {
                _ShowRowHeadeNumber = tmp._ShowRowHeadeNumber;
                EvenRowBackColor = tmp._EvenRowBackColor;
                _TreeColumnName = tmp._TreeColumnName;
                _ImageColumnNameForTreeColumn = tmp._ImageColumnNameForTreeColumn;
                _ShowCollapsedTree = tmp._ShowCollapsedTree;
                _CollapsLevel = tmp._CollapsLevel;
                _ShowCheckBoxInGridPreview = tmp._ShowCheckBoxInGridPreview;
                GriStyleXML = MyVELVETRO_Tools.GetGridStyle(treeGridView1, StatisticFuncionts, _ShowRowHeadeNumber, EvenRowBackColor, _TreeColumnName,
                                                           _ImageColumnNameForTreeColumn, dataGridViewStat.Visible, true, true, true, 
                                                           _ShowCollapsedTree, _ShowCheckBoxInGridPreview, _CollapsLevel);

                // SetStatisticStyle runs after the style XML is rebuilt, so the statistics grid
                // picks up the new column widths, order and visibility.
                SetStatisticStyle();

                if (dataGridViewStat.Visible)
                {
                    RecalculateStatistics();
                }

                HideNotVisibleAndShowColumns();

                if (AfterSetStyle != null)
                {
                    AfterSetStyleArgs args = new AfterSetStyleArgs(true);
                    OnAfterSetStyle(args);
                }

                treeGridView1.Refresh();

                ouQuickSearch1.QuickSearchInSelectedColumn = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentFind", "QuickSearchInGridBySelectedColumn", "False", MyDORVOTRO_Interface, true));
            }

            DonotRiseSelectionChange = false;
        }

        /// <summary>
        /// Fills the statistics row from SourceDataTable and then from the selected cells, unless
        /// statistics are off or a BeforeFillStatistics handler cancels.
        /// </summary>
        public void RecalculateStatistics()
        {
            if (_ShowStatistic == false)
            {
                return;
            }

            bool Cancell = false;
            if (BeforeFillStatistics != null)
            {
                BeforeFillStatisticsArgs a1 = new BeforeFillStatisticsArgs(false, Statistics);
                OnBeforeFillStatistics(a1);

                if (a1.Cancel)
                {
                    Cancell = true;
                }
            }

            if (!Cancell)
            {
                MyVELVETRO_Tools.FillStatistics(SourceDataTable, Statistics, StatisticFuncionts, StatisticsSavedForRestore);
                RestoreStatistic = true;

                // The selection pass may change RestoreStatistic, SelectedRowsCount, SelectedCells
                // and SelectedRows through their ref parameters.
                MyVELVETRO_Tools.SetStatisticFromSelectedCells(this, ExistsTreeColumn, SourceDataTable, Statistics, StatisticFuncionts, StatisticsSavedForRestore, ref RestoreStatistic, 
                                                              ref SelectedRowsCount, ref MyDORVOTRO_Interface, ref SelectedCells, ref SelectedRows);
            }
            else
            {
                // When cancelled, the current statistics row is copied column by column into the
                // restore table. Both tables must have a row 0 and at least as many columns as
                // Statistics.
                for (int I = 0; I < Statistics.Columns.Count; I++)
                {
                    StatisticsSavedForRestore.Rows[0][I] = Statistics.Rows[0][I];
                }
            }

            dataGridViewStat.ClearSelection();
            dataGridViewStat.Refresh();
        }

        /// <summary>
        /// Empties the field-to-function list. The FieldName and FunctionName columns are added
        /// only when the table has no columns yet, so repeated calls keep the same schema.
        /// </summary>
        private void CreateStatisticFunciontsDataTable()
        {
            StatisticFuncionts.Clear();

            if (StatisticFuncionts.Columns.Count == 0)
            {
                StatisticFuncionts.Columns.Add("FieldName", typeof(string));
                StatisticFuncionts.Columns.Add("FunctionName", typeof(string));
            }
        }

    }
}
