/*
 * Handles the events raised by the grids on the wizard's table pages. Most handlers report the
 * event to OnUpdateStatus as a colon-separated string built from the
 * WizardVariablesAndTablesForShow row at e.WizardID. Others supply print header and footer text
 * and row or cell colors from the property tables. Filtering keeps the full row set in a DS table
 * named "SavedTable_" plus the table name, with rows numbered 1..n in a SavedTableID column.
 * Before each new filter, edits, deletions and new rows in the filtered table are merged back into
 * that copy. The copy's rows are then put back into the live table, which is filtered and swapped
 * into DS under the same name. TableFilterErase undoes this, and all of these steps share DS and
 * the oucTablePrompt array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Security.Cryptography;
using System.Xml.Linq;
using TreeGridViewLib;

using System.Data.SqlServerCe;

using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Extensions;




namespace IxsaLor
{
    public partial class FormWizard : Form
    {
        #region Events

        /// <summary>
        /// Reports an inserted row. Example: Objectype "T", VariableName "Orders" and stored
        /// PageNumber "2" give "T:Orders:AfterInsert:3". The stored page number plus one is the
        /// same numbering that TableFilterErase turns back by subtracting one.
        /// </summary>
        private void dataTreeGridViewAfterInsert(object selder, VELVETRO.AfterInsertArgs e)
        {
            Int32 WizardID = e.WizardID;
            // Int32.Parse throws on an empty or non-numeric PageNumber cell, and nothing here
            // catches it, so the exception reaches whoever raised the grid event.
            Int32 WizardPageNumber = Int32.Parse(this.WizardVariablesAndTablesForShow.Rows[WizardID]["PageNumber"].ToString());
            WizardPageNumber++;
            string strVariableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString() + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString() + ":AfterInsert:" + WizardPageNumber.ToString();
            ProgressEventArgs Prog = new ProgressEventArgs(strVariableName);
            OnUpdateStatus(this, Prog);
        }

        /// <summary>
        /// The filter and sort handlers below replace DS tables with new DataTable objects under
        /// the same name. Looking the table up by name here hands the grid the object currently
        /// held in DS.
        /// </summary>
        private void dataTreeGridViewBeforeRefreshGrid(object selder, VELVETRO.BeforeRefreshGridArgs e)
        {
            string TableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString();
            e.pDatatable = DS.Tables[TableName];
            // The status string is sent only once FormAlreadyLoaded is set, so refreshes during
            // the form's first load raise no OnUpdateStatus call.
            if (FormAlreadyLoaded)
            {
                Int32 WizardPageNumber = Int32.Parse(this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
                string strVariableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString() + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString() + ":BeforeRefreshGrid:" + WizardPageNumber.ToString();
                ProgressEventArgs Prog = new ProgressEventArgs(strVariableName);
                OnUpdateStatus(this, Prog);
            }
        }

        private void dataTreeGridViewBeforeInsert(object selder, VELVETRO.BeforeInsertArgs e)
        {

        }

        /// <summary>
        /// Reports a pending delete in the same "Objectype:VariableName:Event:Page" shape, with
        /// Page being the stored page number plus one.
        /// </summary>
        private void dataTreeGridViewBeforeDelete(object selder, VELVETRO.BeforeDeleteArgs e)
        {
            Int32 WizardPageNumber = Int32.Parse(this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
            string strVariableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString() + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString() + ":BeforeDelete:" + WizardPageNumber.ToString();
            ProgressEventArgs Prog = new ProgressEventArgs(strVariableName);
            OnUpdateStatus(this, Prog);
        }

        /// <summary>
        /// Reports a pending import in the same string shape as the other handlers.
        /// </summary>
        private void dataTreeGridBeforeImport(object selder, VELVETRO.BeforeImportArgs e)
        {
            Int32 WizardPageNumber = Int32.Parse(this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
            string strVariableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString() + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString() + ":BeforeImport:" + WizardPageNumber.ToString();
            ProgressEventArgs Prog = new ProgressEventArgs(strVariableName);
            OnUpdateStatus(this, Prog);
        }

        /// <summary>
        /// Supplies print texts from the first WizardTableReportProperties row matching the table
        /// name and page. Unlike the status strings, this filter uses the raw stored PageNumber,
        /// without adding one.
        /// </summary>
        private void dataTreeGridBeforePrint(object selder, VELVETRO.BeforePrintArgs e)
        {
            try
            {                
                // All three texts are emptied first, so that when no row matches or any step
                // throws, printing gets empty strings.
                e.PrintHeaderText = "";
                e.PrintHeaderComment = "";
                e.PrintFooterText = "";
                string strTableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString();
                Int32 WizardPageNumber = Int32.Parse(this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString());
                // If Select or Parse throws, the catch returns with whatever texts are already
                // set, which are the empty strings from above.
                DataRow[] ReportRows = this.WizardTableReportProperties.Select("[TableName]='" + strTableName + "' AND [PageNumber]=" + WizardPageNumber);
                if (ReportRows.Length > 0)
                {
                    e.PrintHeaderText = ReportRows[0]["HeaderText"].ToString();
                    e.PrintHeaderComment = ReportRows[0]["HeaderComment"].ToString();
                    e.PrintFooterText = ReportRows[0]["FooterText"].ToString();
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Reports marking or unmarking rows. Because strMark already ends in a colon, a checked
        /// box on stored page 0 gives "Objectype:Name:CheckRecords:1".
        /// </summary>
        private void OUCTablePromptMarkUnmarkKeys(object selder, VELVETRO.OUCTablePromptMarkUnmarkKeysEventArgs e)
        {
            Int32 WizardPageNumber = Int32.Parse(this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
            string strMark = e.Checked ? "CheckRecords:" : "UnCheckRecords:";
            string strVariableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString() + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString() + ":" + strMark + WizardPageNumber.ToString();
            ProgressEventArgs Prog = new ProgressEventArgs(strVariableName);
            OnUpdateStatus(this, Prog);
        }

        /// <summary>
        /// The OK click of the import form is reported as "AfterImport", as opposed to
        /// "BeforeImport" above.
        /// </summary>
        private void dataTreeGridImporFormOKClick(object selder, VELVETRO.ImporFormOKClickArgs e)
        {
            Int32 WizardPageNumber = Int32.Parse(this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
            string strVariableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString() + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString() + ":AfterImport:" + WizardPageNumber.ToString();
            ProgressEventArgs Prog = new ProgressEventArgs(strVariableName);
            OnUpdateStatus(this, Prog);
        }

        /// <summary>
        /// PageNumber is expected in the one-based form used in the status strings and is turned
        /// back into the stored value before comparing. Example: page 3 matches rows whose
        /// PageNumber text is "2". The comparison is between strings, so the stored text must match
        /// exactly.
        /// </summary>
        public void TableFilterErase(int PageNumber,string TableName)
        {
            Int32 CurrPageNumber = PageNumber - 1;
            
            // Every prompt whose grid's WizardID row has this page and table name is handled. When
            // no saved copy exists, nothing changes.
            for (int i = 0; i < this.oucTablePrompt.Length; i++)
            {
                Int32 WizTabID = this.oucTablePrompt[i].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[WizTabID]["PageNumber"].ToString() == CurrPageNumber.ToString() &&
                    WizardVariablesAndTablesForShow.Rows[WizTabID]["VariableName"].ToString() == TableName)
                {
                    string CopyTableName = "SavedTable_" + TableName;
                    int CopyTableIndex = GetTableIndex(CopyTableName);
                    if ( CopyTableIndex  != -1)
                    {
                        for (int j = 0; j < this.DS.Tables.Count; j++)
                            if (this.DS.Tables[j].TableName == CopyTableName)
                            {
                                // The merge must come first, so that edits, deletions and inserts
                                // made while filtered reach the copy before the live table is
                                // cleared. Clearing keeps the columns, SavedTableID included, and
                                // CopyTable refills every row from the copy. Removing the copy
                                // makes the next filter take a fresh snapshot.
                                ReflectChngesToSavedTable(TableName, CopyTableName, oucTablePrompt[i].SavedTableIDSelRows);
                                this.DS.Tables[TableName].Clear();
                                CopyTable(CopyTableName, TableName);
                                this.DS.Tables.Remove(CopyTableName);
                                // The grid's own filter state, toolstrip mark and display are
                                // reset after DS again holds the unfiltered rows.
                                this.oucTablePrompt[i].dataTreeGridView1.FilterErase();
                                this.oucTablePrompt[i].dataTreeGridView1.MarkToolstripFilter();
                                this.oucTablePrompt[i].dataTreeGridView1.RefreshGrid();                               
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the filter dialog the full saved copy when one exists, so that a new filter is
        /// built over all rows rather than only those left by the previous filter. With no copy
        /// yet, the live DS table of the same name is used.
        /// </summary>
        private void dataTreeGridBeforeFilterShow(object selder, VELVETRO.BeforeFilterShowArgs e)
        {
            string CopyTableName = "SavedTable_" + e.SourceDataTable.TableName;            
            Int32 CopyTableIndex = GetTableIndex(CopyTableName);
            if (CopyTableIndex == -1)
            {
                Int32 SourceTableIndex = GetTableIndex(e.SourceDataTable.TableName);
                e.SourceDataTable = DS.Tables[SourceTableIndex];
                return;
            }
            else 
            {
                e.SourceDataTable = DS.Tables[CopyTableIndex];            
            }
        }

        /// <summary>
        /// After the user builds a filter, SaveSourceTableChanges leaves the DS table holding every
        /// row with its SavedTableID. The table is then selected with the new WHERE text and
        /// swapped into DS. Example: with 5 rows and WHERE "Qty &gt; 2" matching the rows with IDs
        /// 2 and 4, DS "Orders" becomes a 2-row table, while "SavedTable_Orders" keeps all 5.
        /// </summary>
        private void dataTreeGridAfterFilterShow(object selder, VELVETRO.AfterConstructFilterArgs e)
        {
            string TableName=e.pDatatable.TableName;
            for (int i = 0; i < this.DS.Tables.Count; i++)
            {
                if(DS.Tables[i].TableName==TableName)
                {                    
                    try
                    {
                        SaveSourceTableChanges(TableName, oucTablePrompt[e.WizardTableID].SavedTableIDSelRows);
                        if (e.SortResult.Trim() == "")
                        {
                            // With no sort given, ordering by SavedTableID keeps the original row
                            // order, since the IDs were written 1..n in row order.
                            e.pDatatable = RowsToTable(DS.Tables[i].Select(e.SQL_WHERESring,"SavedTableID"), DS.Tables[i]);
                        }
                        else
                        {
                            e.pDatatable = RowsToTable(DS.Tables[i].Select(e.SQL_WHERESring,e.SortResult), DS.Tables[i]);
                        }
                        // An empty WHERE means the filter was cleared and every row was selected.
                        // The copy is dropped, so the next filter snapshots the table afresh.
                        if ( e.SQL_WHERESring == "" )
                        {
                            DS.Tables.Remove("SavedTable_"+TableName);
                        }
                    }
                    catch
                    {
                        
                    }
                    // The selected-ID list has been used by the merge and is cleared, so a later
                    // merge does not treat those IDs as deletion candidates again.
                    oucTablePrompt[e.WizardTableID].SavedTableIDSelRows = null;
                    // DataSet table names must be unique, so the old table is removed before the
                    // renamed result is added under the same name.
                    e.pDatatable.TableName = TableName;
                    this.DS.Tables.Remove(TableName);
                    this.DS.Tables.Add(e.pDatatable);                    
                    return;
                }
            }
        }

        /// <summary>
        /// On the first filter, the whole table is numbered and snapshotted into the copy. On later
        /// filters, changes are merged into the copy and the live table is refilled from it, so
        /// that the following Select sees every row.
        /// </summary>
        private void SaveSourceTableChanges(string TableName, int[] SavedTableIDSelRows)
        {
            string CopyTableName = "SavedTable_" + TableName;
            int CopyTableIndex = GetTableIndex(CopyTableName);
            int SourceTableIndex = GetTableIndex(TableName);
            if (CopyTableIndex == -1)
            {
                SaveSourceTable(TableName, CopyTableName);                
            }
            else
            {
                ReflectChngesToSavedTable(TableName, CopyTableName, SavedTableIDSelRows);
                DS.Tables[TableName].Clear();
                CopyTable(CopyTableName,TableName);
            }
        }

        /// <summary>
        /// The order is deletions, then edited rows, then new rows, then renumbering the copy 1..n.
        /// Example: IDs 1..5, row 3 deleted and one row added gives rows 1, 2, 4, 5 plus the new
        /// row, renumbered 1..5. Renumbering makes the IDs in the live table stale, but both
        /// callers clear and refill it right afterwards.
        /// </summary>
        private void ReflectChngesToSavedTable(string TableName, string SavedTableName, int[] SavedTableIDSelRows)
        {
            EraseDeletedRows(TableName, SavedTableName, SavedTableIDSelRows);
            CopyChangedRows(TableName, SavedTableName);
            AddNewRows(TableName, SavedTableName);
            SetIDToTable(SavedTableName);
                
        }

        /// <summary>
        /// SavedTableIDSelRows lists IDs to check, and an entry of 0 is skipped. A copy row is
        /// deleted only when its ID no longer appears in the live table, meaning the row was
        /// removed while filtered. With a null array nothing is deleted and AcceptChanges is not
        /// called.
        /// </summary>
        private void EraseDeletedRows(string TableName, string SavedTableName, int[] SavedTableIDSelRows)
        {
            if (SavedTableIDSelRows != null)
            {
                for (int i = 0; i < SavedTableIDSelRows.Length; i++)
                { 
                    if(SavedTableIDSelRows[i]!=0)
                    {
                        int tbl_rindex = MyORIS_Tools.FindInDataTable(DS.Tables[TableName], "SavedTableID", SavedTableIDSelRows[i].ToString(), 0, false);
                        if (tbl_rindex == -1)
                        {
                            int SavedRowIndex = MyORIS_Tools.FindInDataTable(DS.Tables[SavedTableName], "SavedTableID", SavedTableIDSelRows[i].ToString(), 0, false);
                            if (SavedRowIndex != -1)
                            {
                                DS.Tables[SavedTableName].Rows[SavedRowIndex].Delete();
                            }
                        }
                    }
                } 
                // Delete only marks the rows, and reading values from a Deleted row throws.
                // AcceptChanges takes them out of Rows before the copy and add steps read the
                // table.
                DS.Tables[SavedTableName].AcceptChanges();
            }
        }

        /// <summary>
        /// Rows whose SavedTableID value GetIntValue turns into 0 are treated as added since the
        /// numbering, because numbered rows start at 1. Each such row is appended to the copy as a
        /// blank row and filled by column name.
        /// </summary>
        private void AddNewRows(string TableName, string SavedTableName)
        {
            foreach (DataRow dr in DS.Tables[TableName].Rows)
            {
                if (MyORIS_Tools.GetIntValue(dr["SavedTableID"].ToString()) == 0)
                {
                    DS.Tables[SavedTableName].Rows.Add();
                    int tbl_rindex = DS.Tables[SavedTableName].Rows.Count - 1;
                    MyORIS_Tools.CopyDataTableRowByColumnName(DS.Tables[TableName], dr, DS.Tables[SavedTableName].Rows[tbl_rindex]);                    
                }
            }
        }

        /// <summary>
        /// Every numbered row overwrites the copy row with the same ID, whether or not it was
        /// edited. Rows whose ID is not found in the copy are left out.
        /// </summary>
        private void CopyChangedRows(string TableName, string SavedTableName)
        {
            foreach (DataRow dr in DS.Tables[TableName].Rows)
            {
                if (MyORIS_Tools.GetIntValue(dr["SavedTableID"].ToString()) != 0)
                {
                    int tbl_rindex = MyORIS_Tools.FindInDataTable(DS.Tables[SavedTableName], "SavedTableID", dr["SavedTableID"].ToString(), 0, false);
                    if (tbl_rindex != -1)
                    {
                        MyORIS_Tools.CopyDataTableRowByColumnName(DS.Tables[TableName], dr, DS.Tables[SavedTableName].Rows[tbl_rindex]);
                    }
                }
            }
        }

        /// <summary>
        /// Appends rows without clearing the target, so callers clear it first when they mean to
        /// replace its contents. Values are matched by column name, so the two tables need not
        /// share column order.
        /// </summary>
        private void CopyTable(string FromTable,string ToTable)
        {
            foreach (DataRow dr in DS.Tables[FromTable].Rows)
            {                
                DS.Tables[ToTable].Rows.Add();
                int tbl_rindex = DS.Tables[ToTable].Rows.Count - 1;
                MyORIS_Tools.CopyDataTableRowByColumnName(DS.Tables[FromTable], dr, DS.Tables[ToTable].Rows[tbl_rindex]);                
            }
        }

        /// <summary>
        /// The source is numbered before copying, so both tables carry the same SavedTableID
        /// values. The copy gets only column names and types, with no keys or constraints. A column
        /// whose Add throws is skipped and its values are not copied.
        /// </summary>
        private  void SaveSourceTable(string TableName, string SavedTableName)
        {
            SetIDToTable(TableName);
            DS.Tables.Add(SavedTableName);
            foreach (DataColumn dc in DS.Tables[TableName].Columns)
            {
                try
                {
                    DS.Tables[SavedTableName].Columns.Add(dc.ColumnName,dc.DataType);
                }
                catch
                {
                }
            }
            CopyTable(TableName,SavedTableName);
        }

        /// <summary>
        /// Adds an Int32 SavedTableID column when it is missing and writes 1..n in the current row
        /// order. Example: three rows get 1, 2, 3, overwriting any earlier values.
        /// </summary>
        private void SetIDToTable(string TableName)
        {
            if (!MyORIS_Tools.CheckColumnExistanceInDataTable(DS.Tables[TableName], "SavedTableID"))
            {
                DS.Tables[TableName].Columns.Add("SavedTableID", typeof(Int32));
            }
            for (int i = 0; i < DS.Tables[TableName].Rows.Count; i++)
            {
                DS.Tables[TableName].Rows[i]["SavedTableID"] = i+1;
            }            
        }

        /// <summary>
        /// A linear scan with a case-sensitive exact name match. It returns -1 when no table has
        /// the name.
        /// </summary>
        private Int32 GetTableIndex(string TableName)
        {
            for (int i = 0; i < this.DS.Tables.Count; i++)
            {
                if (DS.Tables[i].TableName == TableName)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// CopyToDataTable throws on an empty sequence. When nothing matches, a Clone is returned
        /// instead, which has the source schema and no rows.
        /// </summary>
        private DataTable RowsToTable(DataRow[] Rows, DataTable SourceTable)
        {
            return Rows.Length > 0 ? Rows.CopyToDataTable<DataRow>() : SourceTable.Clone();
        }

        private void RestoreSourceTable(DataTable CurrentTable, DataTable SavedTable)
        {

        }


        /// <summary>
        /// Swaps the grid's sorted table into DS under the same name. When DS has no table of that
        /// name, nothing is replaced.
        /// </summary>
        private void dataTreeGridAfterSort(object selder, VELVETRO.AfterSortArgs e)
        {
            string TableName = e.pDatatable.TableName;
            for (int i = 0; i < this.DS.Tables.Count; i++)
            {
                if (DS.Tables[i].TableName == TableName)
                {
                    this.DS.Tables.Remove(TableName);
                    this.DS.Tables.Add(e.pDatatable);
                    return;
                }
            }
        }

        /// <summary>
        /// Colors are applied in two layers. First come row colors from the first
        /// WizardTableRowColorProperties row for the table, then cell colors from the row matching
        /// both table and column, which run later and so win. Each rule names data columns whose
        /// integer values go to Color.FromArgb as packed ARGB. Example: -65536 (0xFFFF0000) is
        /// opaque red.
        /// </summary>
        private void dataTreeGridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if ( this.WizardTableRowColorProperties != null && this.WizardTableRowColorProperties.Rows.Count > 0)
                {                    
                    string TableName = (sender as VELVETRO.DataTreeGridView).TableName;
                    DataRow[] RowColorProperties = this.WizardTableRowColorProperties.Select("[TableName]='" + TableName + "'");
                    if (RowColorProperties.Length > 0)
                    {
                        string ColumnNameForForeColor = RowColorProperties[0]["ColumnNameForForeColor"].ToString();
                        string ColumnNameForBackColor = RowColorProperties[0]["ColumnNameForBackColor"].ToString();

                        string ColumnNameForSelectionForeColor = RowColorProperties[0]["ColumnNameForSelectionForeColor"].ToString();
                        string ColumnNameForSelectionBackColor = RowColorProperties[0]["ColumnNameForSelectionBackColor"].ToString();
                        Int32 RowIndex = e.RowIndex;
                        // With a tree column, the grid's display row index is mapped to a
                        // DataTable row index by the grid's GetTableIndex before the row is read.
                        if ((sender as VELVETRO.DataTreeGridView).ExistsTreeColumn)
                        {
                            RowIndex = (sender as VELVETRO.DataTreeGridView).GetTableIndex(e.RowIndex);
                        }
                        // In the row layer, a DBNull color value leaves that style property as it
                        // was.
                        for (int i = 0; i < this.DS.Tables.Count; i++)
                        {
                            if (DS.Tables[i].TableName == TableName)
                            {
                                DataRow dr= DS.Tables[i].Rows[RowIndex];
                                if (ColumnNameForForeColor != "" && !DBNull.Value.Equals(dr[ColumnNameForForeColor]))
                                {
                                    e.CellStyle.ForeColor = Color.FromArgb(MyORIS_Tools.GetIntValue(dr[ColumnNameForForeColor].ToString()));
                                }
                                if (ColumnNameForBackColor != "" && !DBNull.Value.Equals(dr[ColumnNameForBackColor]))
                                {
                                    e.CellStyle.BackColor = Color.FromArgb(MyORIS_Tools.GetIntValue(dr[ColumnNameForBackColor].ToString()));
                                }
                                if (ColumnNameForSelectionForeColor != "" && !DBNull.Value.Equals(dr[ColumnNameForSelectionForeColor]))
                                {
                                    e.CellStyle.SelectionForeColor = Color.FromArgb(MyORIS_Tools.GetIntValue(dr[ColumnNameForSelectionForeColor].ToString()));
                                }
                                if (ColumnNameForSelectionBackColor != "" && !DBNull.Value.Equals(dr[ColumnNameForSelectionBackColor]))
                                {
                                    e.CellStyle.SelectionBackColor = Color.FromArgb(MyORIS_Tools.GetIntValue(dr[ColumnNameForSelectionBackColor].ToString()));
                                }
                            }
                        }
                    }
                }


                if (WizardTableCellColorProperties != null && WizardTableCellColorProperties.Rows.Count > 0)
                {
                    string TableName = (sender as VELVETRO.DataTreeGridView).TableName;
                    string ColumnName = (sender as VELVETRO.DataTreeGridView).treeGridView1.Columns[e.ColumnIndex].Name;
                    DataRow[] CellColorProperties = this.WizardTableCellColorProperties.Select("[TableName]='" + TableName + "' AND [ColumnName]='"+ColumnName+"'");
                    // With no cell rule, the handler ends here, and the row colors already set
                    // stay in place.
                    if (CellColorProperties.Length == 0) return;
                    {
                        string ColumnNameForForeColor = CellColorProperties[0]["ColumnNameForForeColor"].ToString();
                        string ColumnNameForBackColor = CellColorProperties[0]["ColumnNameForBackColor"].ToString();

                        string ColumnNameForSelectionForeColor = CellColorProperties[0]["ColumnNameForSelectionForeColor"].ToString();
                        string ColumnNameForSelectionBackColor = CellColorProperties[0]["ColumnNameForSelectionBackColor"].ToString();

                        Int32 RowIndex = e.RowIndex;
                        if ((sender as VELVETRO.DataTreeGridView).ExistsTreeColumn)
                        {
                            RowIndex = (sender as VELVETRO.DataTreeGridView).GetTableIndex(e.RowIndex);
                        }

                        for (int i = 0; i < this.DS.Tables.Count; i++)
                        {
                            if (DS.Tables[i].TableName == TableName)
                            {
                                DataRow dr = DS.Tables[i].Rows[RowIndex];
                                if (ColumnNameForForeColor != "")
                                {
                                    if ( !DBNull.Value.Equals(dr[ColumnNameForForeColor]))
                                    {
                                        e.CellStyle.ForeColor = Color.FromArgb(MyORIS_Tools.GetIntValue(dr[ColumnNameForForeColor].ToString()));
                                    }
                                    else
                                    {
                                        // In the cell layer, a DBNull color value takes the color
                                        // from the inherited style of the grid's CurrentCell. With
                                        // no current cell, the access throws and the outer catch
                                        // ends formatting.
                                        e.CellStyle.ForeColor = (sender as VELVETRO.DataTreeGridView).treeGridView1.CurrentCell.InheritedStyle.ForeColor;
                                    }                                    
                                }

                                if (ColumnNameForBackColor != "")
                                {
                                    if (!DBNull.Value.Equals(dr[ColumnNameForBackColor]))
                                    {
                                        e.CellStyle.BackColor = Color.FromArgb(MyORIS_Tools.GetIntValue(dr[ColumnNameForBackColor].ToString()));
                                    }
                                    else
                                    {
                                        e.CellStyle.BackColor = (sender as VELVETRO.DataTreeGridView).treeGridView1.CurrentCell.InheritedStyle.BackColor;
                                    } 
                                }

                                if (ColumnNameForSelectionForeColor != "")
                                {
                                    if (!DBNull.Value.Equals(dr[ColumnNameForSelectionForeColor]))
                                    {
                                        e.CellStyle.SelectionForeColor = Color.FromArgb(MyORIS_Tools.GetIntValue(dr[ColumnNameForSelectionForeColor].ToString()));
                                    }
                                    else
                                    {
                                        e.CellStyle.SelectionForeColor =(sender as VELVETRO.DataTreeGridView).treeGridView1.CurrentCell.InheritedStyle.SelectionForeColor;
                                    } 
                                }
                                if (ColumnNameForSelectionBackColor != "")
                                {
                                    if (!DBNull.Value.Equals(dr[ColumnNameForSelectionBackColor]))
                                    {
                                        e.CellStyle.SelectionBackColor = Color.FromArgb(MyORIS_Tools.GetIntValue(dr[ColumnNameForSelectionBackColor].ToString()));
                                    }
                                    else
                                    {
                                        e.CellStyle.SelectionBackColor =(sender as VELVETRO.DataTreeGridView).treeGridView1.CurrentCell.InheritedStyle.SelectionBackColor;
                                    } 
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Runs after a cell edit and only acts when WizardTableColumnProperties has a row for this
        /// table, stored page and column. FieldUpdateType "22" names a combo column whose selected
        /// item's tag is stored in the ID column named by WizardTableComboValues.
        /// </summary>
        private void dataTreeGridAfterUpdate(object selder, VELVETRO.AfterUpdateArgs e)
        {
            DataRow[] ColumnProperty = this.WizardTableColumnProperties.Select("[TableName]='" + this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim()
                + "' AND [PageNumber]=" + this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim()
                + " AND [ColumnName]='" + e.ColumnName + "'");

            if (ColumnProperty.Length > 0)
            {
                string IDColumn = "";
                if (ColumnProperty[0]["FieldUpdateType"].ToString() == "22")
                {
                    DataRow[] ComboValue = this.WizardTableComboValues.Select("[TableName]='" + this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim()
                    + "' AND [PageNumber]=" + this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim()
                    + " AND [ColumnName]='" + e.ColumnName + "'");
                    if (ComboValue.Length > 0)
                    {
                        IDColumn = ComboValue[0]["ColumnNameForSaveIDValue"].ToString();
                    }
                }
                // A repeatable column spreads the edited value, and the tag ID where there is one,
                // to every selected row. Otherwise only the edited row's ID column is set.
                if (MyORIS_Tools.GetBooleanValue(ColumnProperty[0]["ColumnValueIsRepeatable"].ToString()))
                {
                    // GetSelectedRowIndexes is called before SelectedRows is read. Those indexes
                    // are used directly as SourceDataTable row indexes.
                    oucTablePrompt[e.WizardTableID].dataTreeGridView1.GetSelectedRowIndexes();
                    Int32[] MSelRows = oucTablePrompt[e.WizardTableID].dataTreeGridView1.SelectedRows;
                    
                    for (int i = 0; i < MSelRows.Length; i++)
                    {
                        if (IDColumn != "")
                        {
                            try
                            {
                                // With an empty tag and an empty edited value, each selected row
                                // gets a DBNull ID and the empty value. With a non-empty tag, each
                                // row gets the tag as its ID, and rows other than the edited one
                                // also get the value. An empty tag with a non-empty value changes
                                // nothing.
                                if (e.TagValue == "" && MyORIS_Tools.GetStringValue(oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnName].ToString()) == "")
                                {
                                    oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[MSelRows[i]][IDColumn] = DBNull.Value;
                                    oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[MSelRows[i]][e.ColumnName] = oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnName];
                                }
                                else if (e.TagValue != "")
                                {
                                    oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[MSelRows[i]][IDColumn] = e.TagValue;
                                    if (MSelRows[i] != e.RowIndex)
                                    {
                                        oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[MSelRows[i]][e.ColumnName] = oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnName];
                                    }
                                }

                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Without an ID column, only the value is copied, and the edited row
                            // is skipped because it already holds it.
                            if (MSelRows[i] != e.RowIndex)
                            {
                                oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[MSelRows[i]][e.ColumnName] = oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnName];
                            }
                        }
                    }
                    oucTablePrompt[e.WizardTableID].dataTreeGridView1.treeGridView1.Refresh();
                }
                else
                {
                    if (IDColumn != "")
                    {
                        try
                        {
                            // An empty tag clears the ID column to DBNull rather than storing an
                            // empty string.
                            if (e.TagValue == "")
                            {
                                oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][IDColumn] = DBNull.Value;
                            }
                            else
                            {
                                oucTablePrompt[e.WizardTableID].dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][IDColumn] = e.TagValue;
                            }
                            oucTablePrompt[e.WizardTableID].dataTreeGridView1.treeGridView1.Refresh();
                        }
                        catch
                        {
                        }
                        
                    }
                }

                // Reports the edit as "Objectype:VariableName:ColumnName:Page", with Page being
                // the stored page number plus one.
                Int32 WizardPageNumber = Int32.Parse(this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1;
                string strVariableName = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"].ToString() + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString() + ":" + e.ColumnName + ":" + WizardPageNumber.ToString();
                ProgressEventArgs Prog = new ProgressEventArgs(strVariableName);
                OnUpdateStatus(this, Prog);
            }
        }

        /// <summary>
        /// Turns filter XML into a condition that can be appended to an existing WHERE. A leading
        /// "WHERE " is stripped case-insensitively, so "where a=1" returns " AND a=1". A blank
        /// condition returns an empty string.
        /// </summary>
        private string GlueFilter(string SourceFilter)
        {
            string WHERE =  this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(SourceFilter);
            if ( WHERE .Length>6 &&  WHERE.ToUpper().Substring(0, 6) == "WHERE ")
            {
                WHERE = WHERE.Substring(6);
            }
            if (WHERE.Trim() != "")
            {
                return " AND " + WHERE;
            }
            return "";
        }
        #endregion

    }
}
