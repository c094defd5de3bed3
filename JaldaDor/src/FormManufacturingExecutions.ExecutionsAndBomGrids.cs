/*
 * Handles editing, inserting, deleting and menu commands for two tree grids: the upper grid lists
 * manufacturing executions, and the lower grid shows the bill-of-materials rows of whichever
 * execution is loaded into MyExecution. Edits are caught in the BeforeStartUpdate handlers and
 * written into MyExecution, either through SetIDs or straight into its BOM view table. The
 * execution is then saved with Update, and the affected grid is refreshed or synchronized; nearly
 * every case cancels the grid's own edit. Selection changes in the upper grid reload MyExecution
 * and refresh the lower grid, which takes its rows from MyExecution.ManufacturingExecutionBOMView.
 * dataTreeGridView1_SelectionChangedRowIndex remembers the last loaded row, and setting it to -1
 * forces the next reload.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormManufacturingExecutions : Form,TranslateMDI
    {
        /// <summary>
        /// Runs before the execution grid commits a cell edit. It reloads the row's execution,
        /// applies the new value itself and then, in every column except Status, cancels the grid's
        /// edit so the grid never stores the raw typed text.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {

            // Edits that arrive before the form has been activated are cancelled outright, so
            // nothing is loaded or saved while the form is still starting.
            if (!FormAlreadyActivated)
            {
                e.Cancel = true;
                return;
            }

            string aItemCode="";
            if (e.TagValue == "")
                aItemCode=dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
            else
                aItemCode = e.TagValue;

            // Only the Unit case uses this ID, to resynchronize that single row after its save.
            int tManufacturingExecutionID = MyORIS_Tools.GetIntValue( dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString());

            // Each case reloads the edited row's execution with GetByID and writes only if that
            // load succeeds. Each SetIDs call passes a different single true flag among its
            // boolean arguments, together with the tag value, number, date or text that goes with
            // it.
            switch (e.ColumnName)
            {
                // Code and Product name share one path: the tag value from the chosen combo entry
                // is turned into an int and passed as the first SetIDs argument.
                case "Code":
                case "Product name":
                    if (MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase))
                        SetIDs(MyORIS_Tools.GetIntValue(e.TagValue), 0, true, false, false, false, false, false, false, DateTime.Now, false, "");
                    // The cancel happens whether or not the execution loaded, so a failed load
                    // leaves the cell as it was.
                    e.Cancel = true;
                    return;

                case "Produced quantity":
                    if (MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase))
                    {                       
                        // The typed text is converted to a double and passed as the second SetIDs
                        // argument, with 0 as the first.
                        SetIDs (0, MyORIS_Tools.GetDoubleValue(e.NewValue,8), false, false, false, false, true, false, false, DateTime.Now, false, "");
                        // Resetting the cached index to -1 makes the next SelectionChanged call
                        // (AfterUpdate triggers one) reload the execution, even though the current
                        // row has not moved.
                        dataTreeGridView1_SelectionChangedRowIndex = -1;
                    }
                    e.Cancel = true;
                    return;

                case "Unit":
                     if (MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase))
                     {
                    
                        // After SetIDs, this case also sets the stock unit directly and saves the
                        // execution itself, then refreshes only this row in the grid's table.
                        SetIDs(MyORIS_Tools.GetIntValue(e.TagValue), 0, false, false, true, false, false, false, false, DateTime.Now, false, "");
                        // An empty tag means no list entry was picked, so the stock unit stays as
                        // SetIDs left it.
                        if (e.TagValue != "")
                            MyExecution.OA_StockUnitsID = MyORIS_Tools.GetIntValue(e.TagValue);
                        // A failed save shows the error, but the row is still resynchronized
                        // below, so the grid shows what the database holds.
                        if (!MyExecution.Update(false))
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);

                        // Only the row with tManufacturingExecutionID is re-read into the source
                        // table; the other rows are not touched.
                        MyExecution.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyExecution.ViewName, MyExecution.IDFieldName, tManufacturingExecutionID);
                        dataTreeGridView1_SelectionChangedRowIndex = -1;
                    }
                    e.Cancel = true;
                    return;

                case "Comment":
                    if (MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase))
                    {
                        // Comment is the only case that passes text: the last flag is true and
                        // e.NewValue goes in as the final argument.
                        SetIDs(0, 0, false, false, false, false, false, false, false, DateTime.Now, true, e.NewValue);                        
                    }
                    e.Cancel = true;
                    return;

                case "Cost centre name":
                    if (MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase))
                    {
                        SetIDs(MyORIS_Tools.GetIntValue(e.TagValue), 0, false, false, false, true, false, false, false, DateTime.Now, false, "");

                        // The chosen cost centre ID is also kept as a setting. The SetIDs result
                        // is not checked, so the setting is written whenever the execution loaded.
                        MyVELVETRO_Tools.SetSetting("CurrentSettings", "ManufacturingOA_CostCentreID", e.TagValue, MyORIS_Interface);
                    }
                    e.Cancel = true;
                    return;

                case "Execution order document number":
                    if (MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase))
                    {
                        SetIDs(MyORIS_Tools.GetIntValue(e.TagValue), 0, false, true, false, false, false, false, false, DateTime.Now, false, "");

                        // The execution order ID is also stored as a setting, under the same
                        // conditions as the cost centre setting above.
                        MyVELVETRO_Tools.SetSetting("CurrentSettings", "OA_ManufacturingExecutionOrderID", e.TagValue, MyORIS_Interface);
                    }
                    e.Cancel = true;
                    return;

                case "Planning order document number":
                    if (MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase))
                    {
                        SetIDs(MyORIS_Tools.GetIntValue(e.TagValue), 0, false, false, false, false, false, true, false, DateTime.Now, false, "");
                    }
                    e.Cancel = true;
                    return;

                case "Date":
                    if (MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase))
                    {
                        DateTime tDateTime;
                        // Text that DateTime.TryParse rejects cancels before SetIDs, so an
                        // unreadable date changes nothing.
                        if (!DateTime.TryParse(e.NewValue, out tDateTime))
                        {
                            e.Cancel = true;
                            return;
                        }
                        // DateTime.Parse cannot throw here, because TryParse has just accepted the
                        // same string under the same current culture.
                        SetIDs(0, 0, false, false, false, false, false, false, true, MyORIS_Tools.GetDateTimeValue(DateTime.Parse(e.NewValue),true), false, "");
                        
                    }
                    e.Cancel = true;
                    return;

                // Status applies to every selected row, not only the edited one. Each execution is
                // loaded, changed and saved on its own, and failed saves are reported.
                case "Status":
                    // This flag stays true only if every selected row saved; a single failure
                    // makes the edit cancel below.
                    bool tStatusSaved = true;
                    int[] tSelectedIndexes=dataTreeGridView1.GetSelectedRowIndexes();
                    for (int i = 0; i < tSelectedIndexes.Length; i++)
                    {
                        // Each selected grid index is used as a row index into the source table to
                        // read that execution's ID.
                        int tManufacturingExeId=MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[tSelectedIndexes[i]][MyExecution.IDFieldName].ToString());
                        if (MyExecution.GetByID(tManufacturingExeId, ActiveDatabase))
                        {
                            // The new text is stored as the status without any conversion or
                            // check.
                            MyExecution.Status = e.NewValue;
                            if (!MyExecution.Update( false))
                            {
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                                tStatusSaved = false;
                            }
                        }
                    }
                    // Unless a save failed, this case does not cancel, so the grid goes on to apply
                    // the edit itself after the full refresh.
                    dataTreeGridView1.RefreshGrid();
                    if (!tStatusSaved)
                        e.Cancel = true;
                    break;
            }

        }

        /// <summary>
        /// After any committed edit, the selection logic runs again. It returns early while the
        /// cached index still equals the current row, so the BOM grid reloads only when a case has
        /// reset the index to -1 (Produced quantity and Unit do).
        /// </summary>
        private void dataTreeGridView1_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            dataTreeGridView1_SelectionChanged(null, null);
        }

        /// <summary>
        /// The BOM grid receives the new row when its inner grid has focus or is already in editing
        /// mode; otherwise the execution grid does. Update and delete below check focus only.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.treeGridView1.Focused || dataTreeGridView2.IsStartEditingMode())
                dataTreeGridView2.InsertNewRecord();
            else
                dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// The toolbar buttons always act on the execution grid, whichever grid has focus.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.treeGridView1.Focused)
                dataTreeGridView2.StartEditing();
            else
                dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.treeGridView1.Focused)
                dataTreeGridView2.DeleteMarkedRecords();
            else
                dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// After executions are deleted, the cached index is cleared so the row that becomes
        /// current is loaded into MyExecution, and the progress display is finished.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            dataTreeGridView1_SelectionChangedRowIndex = -1;
            dataTreeGridView1_SelectionChanged(null, null);
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Keeps MyExecution and the BOM grid in step with the current row of the execution grid.
        /// It does nothing until the form has been activated.
        /// </summary>
        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (FormAlreadyActivated)
            {
                // With no rows left, GetByID is called with 0 in place of a row ID, and the BOM
                // grid is still refreshed below.
                if (dataTreeGridView1.SourceDataTable.Rows.Count == 0)
                {
                    MyExecution.GetByID(0, ActiveDatabase);
                }
                else
                {
                    // Repeated events for the row that is already loaded return early, without
                    // reloading the execution or refreshing the BOM grid.
                    if (dataTreeGridView1_SelectionChangedRowIndex == dataTreeGridView1.CurrentRowIndex)
                        return;
                    // A row in the Deleted state cannot be read by column (DataRow throws for its
                    // current version), so no reload happens and MyExecution keeps the record it
                    // had.
                    if (dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex].RowState != DataRowState.Deleted)
                        MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase);
                }
                // Refreshing makes the BOM grid fetch its table again through
                // dataTreeGridView2_BeforeRefreshGrid, which means it shows the BOM rows of the
                // execution that was just loaded.
                dataTreeGridView2.RefreshGrid();
                dataTreeGridView1_SelectionChangedRowIndex = dataTreeGridView1.CurrentRowIndex;
                // A nonzero OA_ManagerialEntriesIDForSetCursor asks for the cursor to be placed
                // once. It is cleared after SetPosition so later selection changes do not move the
                // cursor again.
                if (OA_ManagerialEntriesIDForSetCursor != 0)
                {
                    SetPosition();
                    OA_ManagerialEntriesIDForSetCursor = 0;
                }
            }
        }

        private void refresMatrialGrid()
        {
        }

        /// <summary>
        /// The BOM grid always displays MyExecution's BOM view table, so whichever execution was
        /// last loaded decides its rows.
        /// </summary>
        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            e.pDatatable = MyExecution.ManufacturingExecutionBOMView;
        }

        /// <summary>
        /// Replaces the grid's own insert. It appends a blank row to the BOM view, saves the whole
        /// execution, refreshes, and then puts the cursor on the new row.
        /// </summary>
        private void dataTreeGridView2_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;

            // With no current execution row there is nothing to attach a BOM row to, and the
            // insert is simply dropped.
            if (dataTreeGridView1.CurrentRowIndex == -1)
                return;

            DataRow tDataRow = MyExecution.ManufacturingExecutionBOMView.NewRow();
            // If ShowErrorMessage returns true, the insert stops before the new row is added to
            // the table.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true))
                return;
            MyExecution.ManufacturingExecutionBOMView.Rows.Add(tDataRow);

            // The new row's SequenceNumber is read from the last table row before the save, so the
            // row can be found again after the grid is rebuilt.
            string tCode =  MyExecution.ManufacturingExecutionBOMView.Rows[MyExecution.ManufacturingExecutionBOMView.Rows.Count - 1]["SequenceNumber"].ToString();
            
            MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
            if (!MyExecution.Update(true))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);

            dataTreeGridView2.RefreshGrid();
            // FindInDataGridView returns -1 when no grid row has that SequenceNumber; in that case
            // the cursor is left where the refresh put it.
            int tRowIndex=MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView2.treeGridView1, "SequenceNumber",tCode, -1, false, false);
            if (tRowIndex != -1)
            {
                dataTreeGridView2.CurrentRowIndex = tRowIndex;
                // The cursor lands in the Code column of the new row, where the material is chosen
                // next.
                dataTreeGridView2.CurrentColumnIndex=MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView2.treeGridView1, "Code");
            }
        }



        /// <summary>
        /// Runs for each BOM row being deleted. The first call, marked by IsProgressStart, sizes
        /// the progress display to the number of rows. Each call only marks the matching BOM view
        /// row as deleted; the database save happens once, in dataTreeGridView2_AfterEndDelete.
        /// </summary>
        private void dataTreeGridView2_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

            int tIDValue = 0;
            int tGetMyExecutionBOMRowIndex = getMyExecutionBOMRowIndexRowGridIndex(e.RowIndex, ref tIDValue);
            // A grid row with no matching BOM view row is skipped, but progress still advances.
            if (tGetMyExecutionBOMRowIndex != -1)
                MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex].Delete();
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Maps a row index in the BOM grid's source table to a row index in MyExecution's BOM view
        /// by matching OA_ManagerialEntriesID, since the two are separate tables. For example, if
        /// grid row 2 holds entry 57 and entry 57 sits at BOM row 5, it returns 5 and sets IDValue
        /// to 57. With no match it returns -1 and leaves IDValue unchanged.
        /// </summary>
        private int getMyExecutionBOMRowIndexRowGridIndex(int RowIndex,ref int IDValue)
        {
            int tGetMyExecutionBOMRowIndex = MyORIS_Tools.FindInDataTable(MyExecution.ManufacturingExecutionBOMView, "OA_ManagerialEntriesID",
                dataTreeGridView2.SourceDataTable.Rows[RowIndex]["OA_ManagerialEntriesID"].ToString(), 0, false);
            if (tGetMyExecutionBOMRowIndex != -1)
            {
                IDValue = MyORIS_Tools.GetIntValue(MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["OA_ManagerialEntriesID"].ToString());
                return tGetMyExecutionBOMRowIndex;
            }
            else
                return -1;
        }

        /// <summary>
        /// A single Update saves every row marked deleted during this delete, and then the progress
        /// display is closed.
        /// </summary>
        private void dataTreeGridView2_AfterEndDelete(object sender, EventArgs e)
        {
            if (!MyExecution.Update(false))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Fills the drop-down list for a BOM grid column from a filtered database query on the
        /// shared ListForBrows table. Each list row holds three values: the text shown, a second
        /// text value, and the record's ID last.
        /// </summary>
        private void dataTreeGridView2_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            string tFilter="";
            string tCurrentItemID="";
            int i;
            OA_BusinessObject.StockUnits tStockUnits;
            switch (e.ColumnName)
            {
                case "Material name":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    // Item codes match as a prefix of the typed text, or anywhere in the code when
                    // ComboButtonListEnableItemCodeContecstSearch is on; names match anywhere. For
                    // typed text bo with that option off, the code pattern is the escaped form of
                    // BO followed by %, and the name pattern wraps it in % on both sides.
                    if (!MyItem.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Code])" + " LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name])" + " LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Name]", false, 0, 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    // For this column the second value is the item name; the Code column below
                    // uses the item code instead.
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString()+" - "+ListForBrows.Rows[i]["Name"].ToString(), 
                            ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_ItemsID"].ToString() });
                    break;

                case "Code":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    if (!MyItem.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Code])" + " LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name])" + " LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Name]", false, 0, 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString()+" - "+ListForBrows.Rows[i]["Name"].ToString(), 
                            ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_ItemsID"].ToString() });
                    break;

                case "Unit":
                    e.ComboList.Clear();
                    // A row with no item gets an empty unit list, because units are offered per
                    // item.
                    if (MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        return;
                    tCurrentItemID=dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // The allowed units are the item's own stock unit plus every related unit
                    // listed for it in OA_ItemStockUnits. For item 12, both subqueries filter on
                    // OA_ItemsID=12.
                    tFilter="(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" +tCurrentItemID 
                            +" UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + tCurrentItemID + "))";
                    // Among the allowed units, only those whose name starts with the typed text
                    // are listed.
                    tFilter = tFilter + " AND (UPPER([Unit]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper().ToUpper()) + "%' ESCAPE '╚')";
                    tStockUnits = new OA_BusinessObject.StockUnits();
                    if (!tStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, tFilter, "", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString() });
                    break;

                case "Cost centre name":
                    e.ComboList.Clear();
                    // Cost centres match when the typed text appears anywhere in the name; only
                    // single quotes in the text are doubled here.
                    if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + e.ComboTextboxValue.ToUpper().Replace("'", "''") + "%'", "[Name]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), 
                            ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CostCentreID"].ToString() });
                    break;

                case "Cost driver":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    // The cost driver item is read from the grid's source table, like the other
                    // cases.
                    string tOA_Items_CostDriverID = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // Only cost drivers linked to the row's item are offered, filtered by
                    // description.
                    if (!MyCostDriver.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "[OA_ItemsID]=" + tOA_Items_CostDriverID + " AND UPPER([Description]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                        "[Description]", false, 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Description"].ToString(), ListForBrows.Rows[i]["Description"].ToString(), 
                            ListForBrows.Rows[i]["OA_CostDriverID"].ToString() });
                    break;
                case "Material parent account":
                    e.ComboList.Clear();
                    // Accounts match by number prefix or by name anywhere, and only accounts
                    // linked to neither an item nor a debtor or creditor are offered.
                    if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "(UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                        + " OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') AND [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null","[Account]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
                    break;
            }
        }

        /// <summary>
        /// Runs before a BOM grid cell edit is committed. It finds the matching BOM view row, loads
        /// the execution named in the row's OA_TransactionsID, writes the value into the BOM view,
        /// saves, and cancels the grid's own edit.
        /// </summary>
        private void dataTreeGridView2_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            int tSelectedRootRowIndex=0;
            // The entry ID that comes back through the ref argument is what later gets passed to
            // SynchronizeBOMRecord.
            int tGetMyExecutionBOMRowIndex = getMyExecutionBOMRowIndexRowGridIndex(e.RowIndex, ref tSelectedRootRowIndex);
            // A grid row without a matching BOM view row cannot be saved, so the edit is dropped.
            if (tGetMyExecutionBOMRowIndex == -1)
            {
                e.Cancel = true;
                return;
            }

            int tseletedItemIndex=MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            // Only -1 is rejected here. Any other value, 0 included, goes on to GetByID, whose
            // result is not checked.
            if (tseletedItemIndex == -1)
            {
                e.Cancel = true;
                return;
            }
            MyExecution.GetByID(tseletedItemIndex, ActiveDatabase);

            switch (e.ColumnName)
            {

                case "Code":
                case "Material name":
                    string tCurrentItemID="";
                    // With no list choice the row's current item is kept, and an empty result
                    // writes nothing.
                    if (e.TagValue == "")
                        tCurrentItemID = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    else
                        tCurrentItemID = e.TagValue;
                    if (tCurrentItemID!="")
                    {
                        MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["OA_ItemsID"] = tCurrentItemID;
                        MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
                        if (!MyExecution.Update(false))                        
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                        SynchronizeBOMRecord(tSelectedRootRowIndex);
                    }
                    e.Cancel = true;
                    return;

                case "Used quantity":
                    // The typed text is converted to a double and stored in the BOM view; the
                    // execution is then saved and the BOM grid refreshed.
                    MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["Used quantity"] = MyORIS_Tools.GetDoubleValue(e.NewValue, 8);
                    MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
                    if (!MyExecution.Update(false))
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                    SynchronizeBOMRecord(tSelectedRootRowIndex);
                    e.Cancel = true;
                    return;

                case "Quantity for one product":
                    MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["Quantity for one product"] = MyORIS_Tools.GetDoubleValue(e.NewValue, 8);
                    MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
                    if (!MyExecution.Update(false))
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                    SynchronizeBOMRecord(tSelectedRootRowIndex);
                    e.Cancel = true;
                    return;

                case "Comment":
                    // Comment, cost centre and account are applied to every selected row. Each grid
                    // index is mapped to its BOM table row by entry ID.
                    int[] tRowIndexes=dataTreeGridView2.GetSelectedRowIndexes();
                    for (int i = 0; i < tRowIndexes.Length; i++)
                    {
                        int tBOMIDValue = 0;
                        int tBOMRowIndex = getMyExecutionBOMRowIndexRowGridIndex(tRowIndexes[i], ref tBOMIDValue);
                        if (tBOMRowIndex != -1)
                            MyExecution.ManufacturingExecutionBOMView.Rows[tBOMRowIndex]["Comment"] = e.NewValue;
                    }
                    // All the selected rows are saved together by this single Update.
                    MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
                    if (!MyExecution.Update(false))
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                    SynchronizeBOMRecord(tSelectedRootRowIndex);
                    e.Cancel = true;
                    return;

                case "Unit":
                    // An empty tag means no unit was picked from the list, so nothing is written
                    // or saved.
                    if (e.TagValue != "")
                    {
                        MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["OA_StockUnitsID"] = MyORIS_Tools.GetIntValue(e.TagValue);
                        MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
                        if (!MyExecution.Update(false))
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                        SynchronizeBOMRecord(tSelectedRootRowIndex);
                    }
                    e.Cancel = true;
                    return;

                case "Cost centre name":
                    string tOA_CostCentreID = "";
                    if (e.TagValue == "")
                        tOA_CostCentreID = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_CostCentreID"].ToString();
                    else
                        tOA_CostCentreID = e.TagValue;
                    if (tOA_CostCentreID != "")
                    {
                        // The cost centre goes to every selected row, not only the edited one.
                        int[] tChoosedRowIndexes = dataTreeGridView2.GetSelectedRowIndexes();
                        for (int i = 0; i < tChoosedRowIndexes.Length; i++)
                        {
                            int tBOMIDValue = 0;
                            int tBOMRowIndex = getMyExecutionBOMRowIndexRowGridIndex(tChoosedRowIndexes[i], ref tBOMIDValue);
                            if (tBOMRowIndex != -1)
                                MyExecution.ManufacturingExecutionBOMView.Rows[tBOMRowIndex]["OA_CostCentreID"] = tOA_CostCentreID;
                        }
                        MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
                        if (!MyExecution.Update(true))
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                        // Instead of a full grid refresh, the grid's source table is synchronized
                        // with the BOM view by OA_ManagerialEntriesID and then repainted.
                        MyExecution.SynchronizeTwoDataTable(MyExecution.ManufacturingExecutionBOMView, dataTreeGridView2.SourceDataTable, "OA_ManagerialEntriesID");
                        dataTreeGridView2.treeGridView1.Refresh();
                    }
                    e.Cancel = true;
                    return;

                case "Cost driver":
                    int tCostDriverID=0;
                    // With no list choice, the cost driver is set to 0 rather than kept.
                    if (e.TagValue != "")
                        tCostDriverID=MyORIS_Tools.GetIntValue(e.TagValue);
                    MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["OA_CostDriverID"] = tCostDriverID;
                    if (!MyExecution.Update(false))
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                    SynchronizeBOMRecord(tSelectedRootRowIndex);
                    e.Cancel = true;
                    return;
                case "Material parent account":
                    string tMaterialOA_AccountCodeID = "";
                    if (e.TagValue == "")
                        tMaterialOA_AccountCodeID = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["MaterialOA_AccountsID"].ToString();
                    else
                        tMaterialOA_AccountCodeID = e.TagValue;
                    if (tMaterialOA_AccountCodeID != "")
                    {
                        // The account goes to every selected row, each mapped to its BOM view row
                        // by entry ID.
                        int[] tChoosedRowIndexes = dataTreeGridView2.GetSelectedRowIndexes();
                        for (int i = 0; i < tChoosedRowIndexes.Length; i++)
                        {
                            int tBOMIDValue = 0;
                            int tBOMRowIndex = getMyExecutionBOMRowIndexRowGridIndex(tChoosedRowIndexes[i], ref tBOMIDValue);
                            if (tBOMRowIndex != -1)
                                MyExecution.ManufacturingExecutionBOMView.Rows[tBOMRowIndex]["MaterialOA_AccountsID"] = tMaterialOA_AccountCodeID;
                        }
                        MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
                        if (!MyExecution.Update(true))
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                        MyExecution.SynchronizeTwoDataTable(MyExecution.ManufacturingExecutionBOMView, dataTreeGridView2.SourceDataTable, "OA_ManagerialEntriesID");
                        dataTreeGridView2.treeGridView1.Refresh();
                    }
                    e.Cancel = true;
                    return;
                    
                case "Is a scrap":
                case "Scrap unit prime cost":
                case "Scrap prime cost":
                    // The three scrap columns share one save path. The flag is converted to a
                    // bool, and the two costs to doubles.
                    if (e.ColumnName == "Is a scrap")
                        MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["Is a scrap"] = MyORIS_Tools.GetBooleanValue(e.NewValue);
                    else if (e.ColumnName == "Scrap unit prime cost")
                        MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["Scrap unit prime cost"] = MyORIS_Tools.GetDoubleValue(e.NewValue, 8);
                    else
                        MyExecution.ManufacturingExecutionBOMView.Rows[tGetMyExecutionBOMRowIndex]["Scrap prime cost"] = MyORIS_Tools.GetDoubleValue(e.NewValue, 8);
                    MyExecution.UpdateAction = ActionTypeENUM.ActionType_Update;
                    // If the save fails, the upper grid is repainted and the BOM grid's table is
                    // not synchronized. On success, only the BOM grid's source table is
                    // synchronized and repainted.
                    if (!MyExecution.Update(true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                        dataTreeGridView1.treeGridView1.Refresh();
                    }
                    else
                    {
                        MyExecution.SynchronizeTwoDataTable(MyExecution.ManufacturingExecutionBOMView, dataTreeGridView2.SourceDataTable, "OA_ManagerialEntriesID");
                        dataTreeGridView2.treeGridView1.Refresh();
                    }
                    e.Cancel = true;
                    return;
            }
        }

        /// <summary>
        /// Rebuilds the whole BOM grid from the BOM view; the ID argument does not narrow the
        /// refresh.
        /// </summary>
        private void SynchronizeBOMRecord(int  IDValue)
        {
            dataTreeGridView2.RefreshGrid();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Print, find and style act on the BOM grid while its inner grid has focus, and on the
            // execution grid otherwise.
            if (dataTreeGridView2.treeGridView1.Focused)
                dataTreeGridView2.ShowPrintPreview();
            else
                dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.treeGridView1.Focused)
                dataTreeGridView2.ShowFormFind();
            else
                dataTreeGridView1.ShowFormFind();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.treeGridView1.Focused)
                dataTreeGridView2.ShowFormStyle();
            else
                dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripSplitButton2_ButtonClick(object sender, EventArgs e)
        {
            // This toolbar button and the other BOM toolbar buttons below always target the BOM
            // grid, whatever has focus.
            dataTreeGridView2.ShowPrintPreview();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }

        private void toolStripSplitButton3_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormStyle();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sort, filter, export, record log and refresh always act on the execution grid.
            dataTreeGridView1.ShowFormSort();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripSplitButton4_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormSort();
        }

        /// <summary>
        /// Turns a filter built in the grid into a WHERE clause, reloads the executions with it,
        /// and hands the reloaded table back to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // FilterXML is kept along with the derived Filter, which the form's RefreshGrid is
            // then called to load with.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            // DataTableExecution is handed back only after RefreshGrid has returned.
            e.pDatatable = DataTableExecution;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
}
