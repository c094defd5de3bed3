/*
 * Maps imported manufacturing-execution rows onto the business object, and handles the form's
 * grid, toolbar and menu events. An import header row fills the object's header fields and
 * replaces its BOM lines with the detail rows linked by OA_TransactionsID. Success is judged by
 * the shared ActiveDatabase error list. The remaining handlers serve two grids: dataTreeGridView1
 * holds the execution list and dataTreeGridView2 holds the BOM lines of the current execution.
 * They cover export, clipboard, attachments, BOM cell colouring, item balances, the status
 * drop-down and teardown on close.
 */
using OA_InterfaceOptions;
using VELVETRO;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TreeGridViewLib;

namespace JaldaDor
{
	public partial class FormManufacturingExecutions : Form, TranslateMDI
    {
        private bool fillPropertiesFromImportRow(DataRow row,DataSet ImportedDataSet, OA_BusinessObject.ManufacturingExecution ImportObject, bool IsImport = true)
        {
            // A row without an ID is rejected before any field is copied. The reported row number
            // is one-based, so the third row of the table is reported as 3.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Information, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                return false;
            }

            // Each optional header field is copied only when its column exists in the header
            // table, so a file holding only some columns leaves the other properties as they were.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Date"))
            {
                if (DateTime.TryParse(row["Date"].ToString(), out DateTime dt))
                {
                    ImportObject.Date = dt;
                }
                else
                {
                    // An unparsable date is logged but does not stop the copy; it still makes the
                    // method return false through the error-count check at the end, unless the
                    // list is cleared further down.
                    ActiveDatabase.ErrorAdd(0, "", "Date" +  "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Information, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "OA_ItemsID"))
            {
                ImportObject.OA_ItemsID = MyORIS_Tools.GetIntValue(row["OA_ItemsID"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Produced quantity"))
            {
                ImportObject.ProducedQuantity = MyORIS_Tools.GetDoubleValue(row["Produced quantity"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Unit"))
            {
                ImportObject.Unit= row["Unit"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre name"))
            {
                ImportObject.CostCentreName = MyORIS_Tools.GetStringValue(row["Cost centre name"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Planning order document number"))
            {
                ImportObject.PlanningOrderDocumentNumber = MyORIS_Tools.GetIntValue(row["Planning order document number"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.Comment = row["Comment"].ToString();
            }

            // The Checked column marks which BOM lines survive. Every existing line is set to
            // false here, and only lines added from the import are set to true, so the later
            // delete pass replaces the old BOM with the imported one.
            if (!MyORIS_Tools.CheckColumnExistanceInDataTable(ImportObject.ManufacturingExecutionBOMView, "Checked"))
            {
                ImportObject.ManufacturingExecutionBOMView.Columns.Add("Checked", typeof(bool));
            }

            for (int i = 0; i < ImportObject.ManufacturingExecutionBOMView.Rows.Count; i++)
            {
                ImportObject.ManufacturingExecutionBOMView.Rows[i]["Checked"] = false;
            }

            // Detail rows are matched on OA_TransactionsID as a string. Single quotes are doubled
            // so a value such as O'Neil becomes 'O''Neil' and does not break the Select
            // expression.
            DataRow[] tblDetail = ImportedDataSet.Tables[1].Select(
                "[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString().Replace("'", "''") + "'");

            if (tblDetail.Length == 0)
            {
                // The missing-detail error is written onto the imported row itself only during an
                // import, so the user can see it next to that row.
                if (IsImport == true)
                {
                    ActiveDatabase.ErrorAdd(51195, "", 
                        "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.",
                        MyORIS_Tools.ErrorCommand,
                        OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");

                    // ErrorsCount() - 1 is the error just added, so its number and text are the
                    // ones copied onto the row.
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);

                    // Clearing the list removes every logged error, including a date message added
                    // above. A row with no detail rows can therefore still return true when
                    // nothing after this point logs an error.
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            }

            if (tblDetail.Length != 0)
            {
                int counter = 1;
                // Numbering continues after the last existing BOM line, because the old lines are
                // still present at this point. For example, if the last old line is 3, two
                // imported lines get 4 and 5, and the old lines are deleted afterwards.
                if (ImportObject.ManufacturingExecutionBOMView.Rows.Count != 0
                    && MyORIS_Tools.CheckColumnExistanceInDataTable(ImportObject.ManufacturingExecutionBOMView, "SequenceNumber"))
                { 
                    counter = MyORIS_Tools.GetIntValue(ImportObject.ManufacturingExecutionBOMView.Rows[ImportObject.ManufacturingExecutionBOMView.Rows.Count-1]["SequenceNumber"].ToString())+1;
                }

                for (int i = 0; i < tblDetail.Length; i++)
                {
                    ImportObject.ManufacturingExecutionBOMView.Rows.Add();
                    int k = ImportObject.ManufacturingExecutionBOMView.Rows.Count - 1;

                    // Each field is set in its own try block, so a column missing from either
                    // table skips only that field and the rest of the line is still filled.
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["Checked"] = true; } catch { }

                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["OA_TransactionsID"] = tblDetail[i]["OA_TransactionsID"]; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["OA_ItemsID"] = tblDetail[i]["OA_ItemsID"]; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["Unit"] = tblDetail[i]["Unit"]; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["Used quantity"] = tblDetail[i]["Used quantity"]; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["Cost centre name"] = tblDetail[i]["Cost centre name"]; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["Quantity for one product"] = tblDetail[i]["Quantity for one product"]; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["Material parent account"] = tblDetail[i]["Material parent account"]; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["OA_CostDriverID"] = tblDetail[i]["OA_CostDriverID"]; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["SequenceNumber"] = counter++; } catch { }
                    try { ImportObject.ManufacturingExecutionBOMView.Rows[k]["Comment"] = tblDetail[i]["Comment"]; } catch { }
                }
            }

            for (int i = 0; i < ImportObject.ManufacturingExecutionBOMView.Rows.Count; i++)
            {
                // Lines still unchecked are the pre-existing ones; AcceptChanges below commits
                // their deletion so they leave the table.
                if (MyORIS_Tools.GetBooleanValue(ImportObject.ManufacturingExecutionBOMView.Rows[i]["Checked"].ToString()) == false)
                {
                    ImportObject.ManufacturingExecutionBOMView.Rows[i].Delete();
                }
            }
            ImportObject.ManufacturingExecutionBOMView.AcceptChanges();

            // Any error in the shared list fails the row, including errors logged before this
            // call.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Cancelling stops the grid's built-in export; the data is reloaded from the database
            // here so that both header and BOM tables are exported.
            e.Cancel = true;

            OA_BusinessObject.ManufacturingExecution ExportObject = new OA_BusinessObject.ManufacturingExecution();
            string filter = this.Filter;

            if (e.ExportSelectedRecords==true)
            {
                // When only selected records are exported, the list filter is replaced by an IN
                // list of their IDs. Otherwise the form's current filter is used.
                filter=ExportObject.IDFieldName+" IN ("+MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, ExportObject.IDFieldName) + ")";
            }

            DataTable ExportList = new DataTable();

            if (ExportObject.ListFillData(ActiveDatabase, ref ExportList, 0, filter, this.SORT_String, true, 0) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            ExportData expData = new ExportData();
            

            if (e.ExportVisibleColumns==true)
            {
                // The header table follows the column order and visibility of the list grid, but
                // always keeps the ID and OA_ItemsID columns.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[0], ExportObject.IDFieldName+",OA_ItemsID", dataTreeGridView1.treeGridView1);

                // The BOM grid style is saved first, so the style read next reflects the columns
                // as currently laid out.
                dataTreeGridView2.SaveGridStyle();
                string style = dataTreeGridView2.GetGridStyleXML("FormManufacturingExecutions/DataTableManufacturingExecutionsBOM/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] columns = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(style);
                string[] notvisible = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(style);

                // The BOM table is reordered from the saved style rather than from a live grid,
                // keeping the execution ID, BOM line ID and item ID columns.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[1], ExportObject.IDFieldName + ",OA_ManufacturingExecutionsBOMID,OA_ItemsID", (TreeGridViewLib.TreeGridView)null, columns, notvisible);
            }

            // ColumnNamesForImport is passed along with the data set, and the ID field name is
            // given as the key column.
            if (expData.ExportDataSet(MyORIS_Interface, ExportObject.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport,
                true, false, true, e.AdddRelationHyperlins,
                ExportObject.IDFieldName, "", this.GetType().Namespace) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
         {
            dataTreeGridView1.ShowFormOptions();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the attachment dialog for the current execution, then refreshes only that record
        /// in the list so changes made in the dialog show without reloading the whole list.
        /// </summary>
        void ShowAttach()
        {
            int id = 0;

            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }

            // int.Parse throws if the ID cell is empty or not an integer.
            id = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyExecution.IDFieldName].ToString());
            FormBinaryDocuments formBinary = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                MyORIS_Interface, id, 0);

            formBinary.ShowDialog();
            MyExecution.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyExecution.ViewName, MyExecution.IDFieldName, id);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Colours BOM cells by row. Scrap lines get a scrap background; the Code cell is coloured
        /// by item type (0, 1, anything else); the quantity and unit cells get a nominal background
        /// for item type 2 and a stock background otherwise.
        /// </summary>
        private void dataTreeGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Any failure, such as a header row index of -1 or a missing column, is swallowed so
            // formatting falls back to the default style.
            try
            {
                DataRow row = ((DataTable)dataTreeGridView2.SourceDataTable).Rows[e.RowIndex];

                if (MyORIS_Tools.GetBooleanValue(row["Is a scrap"].ToString())==true)
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.ScrapColor;
                }

                switch (((DataGridView)dataTreeGridView2.treeGridView1).Columns[e.ColumnIndex].Name)
                {
                    case "Code":
                        if (row["Item type"].ToString() == "0")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else if (row["Item type"].ToString() == "1")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                        }
                        else
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                        }
                        break;
                    case "Used quantity":
                    case "Quantity for one product":
                    case "Unit":
                        if (row["Item type"].ToString() == "2")
                        {
                            e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorNominal;
                        }
                        else
                        {
                            e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorStock;
                        }
                        break;
                }
            }

            catch { };
        }

        /// <summary>
        /// Drops cached tables and disposes the helper and business objects along with both grids.
        /// </summary>
        private void FormManufacturingExecutions_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            Statuses = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyExecution.Dispose();
            MyItem.Dispose();
            MyOrder.Dispose();
            MyPlanningOrder.Dispose();
            MyAccount.Dispose();
            MyComments.Dispose();
            MyCostCentre.Dispose();
            MyCostDriver.Dispose();
            MyStatus.Dispose();
            dataTreeGridView1.Dispose();
            dataTreeGridView2.Dispose();
            // A forced garbage collection runs only when the database setting EnableLaunchGCC is
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// Opens the item balances dialog for the BOM lines selected in dataTreeGridView2, dated by
        /// the current execution row.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            int CurrRow;
            CurrRow = dataTreeGridView2.CurrentRowIndex;
            // Nothing happens when the BOM grid has no current row.
            if (CurrRow == -1)
            { return; };

            GalmeBex.DPCCstruct MyDPCCstruct = new GalmeBex.DPCCstruct();

            MyDPCCstruct.Date = MyORIS_Tools.GetDateTimeValue((DateTime)dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Date"],true);
            MyDPCCstruct.ShowStockValues = true;

            // The show-zero-results choice is remembered per form and database. It defaults to
            // true and is written back after the dialog closes, so the user's last choice
            // persists.
            bool _bValue = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", 
                this.Name+"/ShowZeroResults/" + DBName, 
                "true", MyORIS_Interface, true));
            MyDPCCstruct.ShowZeroResults = _bValue;

            int[] ItemsIDs = dataTreeGridView2.GetSelectedRowIndexes();


            if (ItemsIDs.Length == 0)
            {
                return;
            }

            string filter="";

            // Builds a comma list of item IDs from the selected rows. For IDs 5 and 9 this gives
            // "5,9,", and the trailing comma is then removed to give "5,9".
            for (int i = 0; i < ItemsIDs.Length; i++)
            {
                filter = filter + dataTreeGridView2.SourceDataTable.Rows[ItemsIDs[i]]["OA_ItemsID"].ToString() + ",";
            }

            if (filter.Length > 0)
            {
                filter = filter.Substring(0, filter.Length - 1);
            }

            // The ID list is embedded twice in the XML filter that the balances form accepts: once
            // as an SQL IN clause and once as the criteria value.
            filter = "<MainInfo SQL_WHERESring=\"[ViewOA_Items].[OA_ItemsID] IN (" + filter + ")\" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Matches any comma separated character value in a list\" FieldValue=\"" + filter + "\" FieldTag=\"" + filter + "\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>";


            FormItemsBalances formShowBalances = new FormItemsBalances(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface,
                MyDPCCstruct, "", filter, "",true,false,false);

            formShowBalances.ShowDialog();

            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", 
                this.Name+"/ShowZeroResults/" + DBName, 
                formShowBalances.MyDPCCstruct.ShowZeroResults.ToString(), MyORIS_Interface);
        }

        private void pasteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_ComboBoxButtonClick(object sender, ComboBoxButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Status":

                    // The status table is loaded on first use, detected by it having no columns,
                    // and reused on later clicks.
                    if (Statuses.Columns.Count == 0)
                    {
                        MyStatus.ListFillData(ActiveDatabase, ref Statuses, 0, "", "", 0);
                    }

                    e.CellComboBox.Items.Clear();
                    // An empty first item lets the user clear the status.
                    e.CellComboBox.Items.Add("");

                    foreach (DataRow dr in Statuses.Rows)
                    {
                        e.CellComboBox.Items.Add(dr["Name"].ToString());
                    }

                    break;
            }
        }

        /// <summary>
        /// Releases designer components when disposing, then lets the base form dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
