/*
 * Supports a manufacturing execution grid in which each row is an execution record linked to an
 * item, a unit, a cost centre, an execution order and a planning order. When a combo cell needs
 * suggestions, ComboButtonListNeeded queries the matching list into the shared ListForBrows table
 * and copies each result into e.ComboList as display text, cell value and id. When a cell's button
 * is pressed, ComboButtonButtonClick opens a picker dialog and passes the chosen id to SetIDs, or
 * creates extra records when several items are picked. SetIDs loads each selected row into the
 * shared MyExecution object, sets the flagged field, saves it, and re-reads the changed rows from
 * the record's view. BeforeUpdate cancels edits to execution-order columns and to records whose
 * execution is already done.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Data.SqlClient;
using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormManufacturingExecutions : Form, TranslateMDI
    {
        /// <summary>
        /// Builds the suggestion list for the combo cell named by e.ColumnName, limited to
        /// ActiveDatabase.ComboButtonListItemsCount rows. Every branch that runs empties
        /// e.ComboList before it fills it, so a failed query leaves the list empty after the error
        /// is shown. ListForBrows is reused as the result buffer by every branch. Each added row
        /// holds display text, then the value written to the cell, then the record id, except for
        /// comments, which carry no id. Unknown columns fall to the default branch and get no
        /// suggestions.
        /// </summary>
        private void dataTreeGridView1_ComboButtonListNeeded(object sender, VELVETRO.ComboButtonListNeededEventArgs e)
        {
            string WhereUnit = "";
            string ItemID = "";
            switch (e.ColumnName)
            {
                case "Product name":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    // The code matches as a prefix, or anywhere when
                    // ComboButtonListEnableItemCodeContecstSearch is on, while the name always
                    // matches anywhere. Both sides are upper-cased so the comparison ignores case,
                    // and the ESCAPE clause sets '╚' as the LIKE escape character. For example,
                    // typed "ab" with context search off gives UPPER([Code]) LIKE N'AB%' ... OR
                    // UPPER([Name]) LIKE N'%AB%', provided CorrectForTSQLLike leaves "AB"
                    // unchanged. Results are sorted by [Name].
                    if (!MyItem.ListFillData(ActiveDatabase, ref this.ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + @"%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + @"%' ESCAPE '╚'", "[Name]", false))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name);
                        return;
                    }
                    for (int Count = 0; Count < this.ListForBrows.Rows.Count; Count++)
                    {
                        // The display shows "Code - Name", but the value is the Name, because this
                        // column holds the product name. The item id goes in the third position.
                        e.ComboList.Rows.Add(this.ListForBrows.Rows[Count]["Code"].ToString() + " - " + ListForBrows.Rows[Count]["Name"].ToString(), this.ListForBrows.Rows[Count]["Name"].ToString(), this.ListForBrows.Rows[Count]["OA_ItemsID"].ToString());
                    }
                    break;
                // This branch runs the same query as the product name branch. It differs only in
                // the value it returns, which is the Code, because this column holds the item
                // code.
                case "Code":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    if (!MyItem.ListFillData(ActiveDatabase, ref this.ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + @"%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + @"%' ESCAPE '╚'", "[Name]", false))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name);
                        return;
                    }
                    for (int Count = 0; Count < this.ListForBrows.Rows.Count; Count++)
                    {
                        e.ComboList.Rows.Add(this.ListForBrows.Rows[Count]["Code"].ToString() + " - " + ListForBrows.Rows[Count]["Name"].ToString(), this.ListForBrows.Rows[Count]["Code"].ToString(), this.ListForBrows.Rows[Count]["OA_ItemsID"].ToString());
                    }
                    break;
                case "Unit":
                    e.ComboList.Clear();
                    // Units depend on the item, so the list stays empty until the row has an item
                    // id that reads as nonzero.
                    if (MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        return;
                    ItemID = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // Allowed units are the item's own stock unit plus any related units listed in
                    // OA_ItemStockUnits. For example, item 7 with base unit 3 and related unit 5
                    // gives OA_StockUnitsID IN (3, 5). UNION removes a unit that appears in both.
                    WhereUnit = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" + ItemID + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + ItemID + "))";
                    // The list is then narrowed to units whose name starts with the typed text,
                    // ignoring case.
                    WhereUnit += @" AND (UPPER([Unit]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper().ToUpper()) + @"%' ESCAPE '╚')";
                    StockUnits MyStockUnits = new StockUnits();
                    if (!MyStockUnits.ListFillData(ActiveDatabase, ref this.ListForBrows, ActiveDatabase.ComboButtonListItemsCount, WhereUnit, "", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name);
                        return;
                    }
                    for (int Count = 0; Count < this.ListForBrows.Rows.Count; Count++)
                    {
                        // Display text and value are both the unit name, and the stock unit id
                        // goes third.
                        e.ComboList.Rows.Add(this.ListForBrows.Rows[Count]["Unit"].ToString(), this.ListForBrows.Rows[Count]["Unit"].ToString(), this.ListForBrows.Rows[Count]["OA_StockUnitsID"].ToString());
                    }
                    break;
                case "Comment":
                    e.ComboList.Clear();
                    // Comments match when they contain the typed text. Unlike the item branches,
                    // the text only has its quotes doubled, so LIKE wildcards typed into it keep
                    // their meaning.
                    if (!MyComments.ListFillData(ActiveDatabase, ref this.ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + e.ComboTextboxValue.ToUpper().Replace("'", "''") + "%'", "[Comment]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name);
                        return;
                    }
                    for (int Count = 0; Count < this.ListForBrows.Rows.Count; Count++)
                    {
                        // Only display text and value are added. No id is attached, because the
                        // cell stores the comment text itself.
                        e.ComboList.Rows.Add(ListForBrows.Rows[Count]["Comment"].ToString(), this.ListForBrows.Rows[Count]["Comment"].ToString());
                    }
                    break;
                case "Cost centre name":
                    e.ComboList.Clear();
                    // Cost centres match when their name contains the typed text, and the cost
                    // centre id travels as the third value.
                    if (!this.MyCostCentre.ListFillData(ActiveDatabase, ref this.ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + e.ComboTextboxValue.ToUpper().Replace("'", "''") + "%'", "[Name]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name);
                        return;
                    }
                    for (int Count = 0; Count < this.ListForBrows.Rows.Count; Count++)
                    {
                        e.ComboList.Rows.Add(this.ListForBrows.Rows[Count]["Name"].ToString(), this.ListForBrows.Rows[Count]["Name"].ToString(), this.ListForBrows.Rows[Count]["OA_CostCentreID"].ToString());
                    }
                    break;
                case "Execution order document number":
                    string WhereStr = "";
                    // Execution orders are matched by the exact document number, ignoring case.
                    // Empty text leaves the filter empty, so the first ComboButtonListItemsCount
                    // orders by document number are listed.
                    if (e.ComboTextboxValue.ToUpper() != "")
                    {
                        WhereStr = "UPPER([Document number]) =N'" + e.ComboTextboxValue.ToUpper().Replace("'", "''") + "'";
                    }
                    e.ComboList.Clear();
                    if (!this.MyOrder.ListFillData(ActiveDatabase, ref this.ListForBrows, ActiveDatabase.ComboButtonListItemsCount, WhereStr, "[Document number]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name);
                        return;
                    }
                    for (int Count = 0; Count < this.ListForBrows.Rows.Count; Count++)
                    {
                        // Display is "number [date] [account]", with the date formatted by
                        // TransactionDateFormat. For example, order "E-12" with account "WIP"
                        // shows as "E-12 [<formatted date>] [WIP]". The cast requires a non-null
                        // Date in every returned row.
                        e.ComboList.Rows.Add(ListForBrows.Rows[Count]["Document number"].ToString() + @" [" + ((DateTime)ListForBrows.Rows[Count]["Date"]).ToString(this.TransactionDateFormat) + @"] [" + ListForBrows.Rows[Count]["Work in process account"].ToString() + @"]", this.ListForBrows.Rows[Count]["Document number"].ToString(), this.ListForBrows.Rows[Count]["OA_ManufacturingExecutionOrderID"].ToString());
                    }
                    break;
                case "Planning order document number":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    // Planning orders match on a document number prefix, or anywhere in it when
                    // context search is on, or on any part of their comment. The user must pick
                    // from the list.
                    if (!this.MyPlanningOrder.ListFillData(ActiveDatabase, ref this.ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Document number]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + @"%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + @"%' ESCAPE '╚'", "[Document number]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, MethodInfo.GetCurrentMethod().ReflectedType.Assembly.GetName().Name);
                        return;
                    }
                    for (int Count = 0; Count < this.ListForBrows.Rows.Count; Count++)
                    {
                        e.ComboList.Rows.Add(this.ListForBrows.Rows[Count]["Document number"].ToString() + " - " + ListForBrows.Rows[Count]["Comment"].ToString(), this.ListForBrows.Rows[Count]["Document number"].ToString(), this.ListForBrows.Rows[Count]["OA_ManufacturingPlanningOrderID"].ToString());
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Handles the button inside a combo cell by opening the picker form for that column, with
        /// this form as owner except for the execution order picker. For item, unit, cost centre,
        /// execution order and planning order, an OK result is written to the selected records, and
        /// e.Cancel and e.Finish are set so the grid does not apply its own edit. Comments are only
        /// appended to the cell's editor text, and normal editing continues afterwards.
        /// </summary>
        private void dataTreeGridView1_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            string WhereUnit = "";
            string ItemID = "";
            switch (e.ColumnName)
            {
                case "Product name":
                case "Code":
                    string ID;
                    // The picker opens on the id held in the cell's tag, or on the row's stored
                    // item id when the tag is empty.
                    if (e.TagValue != "")
                        ID = e.TagValue;
                    else
                        ID = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    FormItems MyFormItems = new FormItems(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ID, "", "", true);
                    MyFormItems.Owner = this;
                    if (MyFormItems.ShowDialog() != DialogResult.OK)
                        break;
                    // OK with nothing selected leaves the row unchanged.
                    if (MyFormItems.SelectedIDs == "")
                        break;
                    // This per-database setting in the Manufacturing section defaults to "False".
                    // It decides which execution order the extra records get when several items
                    // are picked.
                    bool isAutomatictallyCreated = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Manufacturing", @"AutoCreateExecutionOrder/DB_" + ActiveDatabase.DatabaseName, "False", MyORIS_Interface));
                    // Cursor position is saved so it can be restored after the table is
                    // re-synchronized and redrawn.
                    int TempCurrentColumIndex = dataTreeGridView1.CurrentColumnIndex;
                    int TempCurrentRowIndex = dataTreeGridView1.CurrentRowIndex;
                    int ExecutionID = 0;
                    int CostCentreID = 0;
                    int IndexCounter = 0;
                    string UpdatedRecordIDs = "";
                    // SelectedIDs is a comma-separated list. With one id, the else branch applies
                    // it to every selected row through SetIDs. With several, the first replaces
                    // the item of the current record and each further id creates a new record.
                    string[] tempIDS = MyFormItems.SelectedIDs.Split(',');
                    if (tempIDS.Length > 1)
                    {
                        for (int TempCounter = 0; TempCounter < tempIDS.Length; TempCounter++)
                        {
                            if (TempCounter == 0)
                            {
                                // The current row's record is loaded and its item replaced. Its
                                // execution order and cost centre are kept as defaults for the
                                // records added in the later passes.
                                MyExecution.GetByID(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyExecution.IDFieldName].ToString()), ActiveDatabase);
                                MyExecution.OA_ItemsID = MyORIS_Tools.GetIntValue(tempIDS[TempCounter]);
                                MyExecution.Update();
                                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"] = tempIDS[TempCounter];
                                ExecutionID = MyExecution.OA_ManufacturingExecutionOrderID;
                                CostCentreID = MyExecution.OA_CostCentreID;
                                UpdatedRecordIDs = MyExecution.ID.ToString();
                                e.TagValue = MyFormItems.SelectedID.ToString();
                                // The cell's tag and editor text are set from SelectedID, with the
                                // text being that item's Name read from OA_Items.
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_Items", "OA_ItemsID=" + MyFormItems.SelectedID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                            }
                            else
                            {
                                if (isAutomatictallyCreated)
                                    ExecutionID = -1;
                                // IndexCounter is never changed in this loop, so every AddNew call
                                // receives 0.
                                this.MyExecution.AddNew(ActiveDatabase, ExecutionID, CostCentreID, IndexCounter);
                                MyExecution.OA_ItemsID = MyORIS_Tools.GetIntValue(tempIDS[TempCounter]);
                                MyExecution.Update();
                                // The new grid row carries only the item id and record id. Its
                                // other columns come from the synchronization after the loop.
                                DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                                NewRow["OA_ItemsID"] = tempIDS[TempCounter];
                                NewRow[MyExecution.IDFieldName] = MyExecution.ID;
                                dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                                // The new record's id is appended to the comma list, building
                                // something like "41,57,58", so only those rows are re-read.
                                UpdatedRecordIDs = UpdatedRecordIDs + ((UpdatedRecordIDs == "") ? "" : ",") + dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.SourceDataTable.Rows.Count - 1][MyExecution.IDFieldName].ToString();
                            }
                        }
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                        // On the compact edition, the view's SELECT text is read from OA_Views and
                        // wrapped as a derived table aliased with the view name. On the server,
                        // the view is queried directly. In both cases, SynchronizeDataTableRecords
                        // refreshes the grid rows whose IDFieldName is in UpdatedRecordIDs.
                        if (ActiveDatabase.isDBCompactEdition)
                        {
                            string tstr1 = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + MyExecution.ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout);
                            MyORIS_Tools.SynchronizeDataTableRecords(dataTreeGridView1.SourceDataTable, @"SELECT * FROM (" + tstr1 + ") AS " + MyExecution.ViewName, MyExecution.IDFieldName, UpdatedRecordIDs, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
                        }
                        else
                        {
                            MyORIS_Tools.SynchronizeDataTableRecords(dataTreeGridView1.SourceDataTable, @"SELECT * FROM " + MyExecution.ViewName, MyExecution.IDFieldName, UpdatedRecordIDs, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
                        }
                        dataTreeGridView1.treeGridView1.Refresh();
                        dataTreeGridView1.SetCurrentCell(TempCurrentColumIndex, TempCurrentRowIndex);
                    }
                    else
                    {
                        // A single pick goes through SetIDs with the item flag set, so it is
                        // applied to every selected row.
                        SetIDs(MyFormItems.SelectedID, 0, true, false, false, false, false, false, false, DateTime.Now, false, "");
                    }
                    e.Cancel = true;
                    e.Finish = true;
                    break;
                case "Unit":
                    // As with the unit suggestions, the unit picker needs an item on the row and
                    // does nothing without one.
                    if (MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        return;
                    ItemID = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    WhereUnit = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" + ItemID + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + ItemID + "))";
                    // The picker is limited to the units allowed for the row's item and opens on
                    // the row's current unit.
                    FormStockUnits MyFormStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(), WhereUnit, "", true);
                    MyFormStockUnits.Owner = this;
                    if (MyFormStockUnits.ShowDialog() != DialogResult.OK)
                        break;
                    SetIDs(MyFormStockUnits.SelectedID, 0, false, false, true, false, false, false, false, DateTime.Now, false, "");
                    e.Cancel = true;
                    e.Finish = true;
                    break;
                case "Comment":
                    // Chosen comment texts are appended to the editor text with single spaces. For
                    // example, cell text "A" plus picked comments "B" and "C" gives "A B C".
                    // Nothing is saved here, because the normal cell edit stores the text.
                    FormComments MyFormComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                    MyFormComments.Owner = this;
                    if (MyFormComments.ShowDialog() == DialogResult.OK)
                    {
                        string[] tempCommentIDS = MyFormComments.SelectedIDs.Split(',');
                        for (int TempCounter = 0; TempCounter < tempCommentIDS.Length; TempCounter++)
                        {
                            e.CellTextBox.Text = e.CellTextBox.Text + ((e.CellTextBox.Text == "") ? "" : " ") + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + tempCommentIDS[TempCounter], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        }
                    }
                    break;
                case "Cost centre name":
                    // The cost centre picker opens on the row's current cost centre.
                    string SelectedCostCentreID = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_CostCentreID"].ToString();
                    FormCostCentre MyFormCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, SelectedCostCentreID, "", "", true, true);
                    MyFormCostCentre.Owner = this;
                    if (MyFormCostCentre.ShowDialog() != DialogResult.OK)
                        break;
                    SetIDs(MyFormCostCentre.SelectedID, 0, false, false, false, true, false, false, false, DateTime.Now, false, "");
                    e.Cancel = true;
                    e.Finish = true;
                    break;
                case "Execution order document number":
                    // The execution order picker opens on the row's current execution order, and
                    // the chosen id is applied through SetIDs with the execution order flag.
                    string ExecutionOrderID = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ManufacturingExecutionOrderID"].ToString();
                    FormManufacturingExecutionOrder MyFormExecutionOrder = new FormManufacturingExecutionOrder(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ExecutionOrderID, "", "", true);
                    if (MyFormExecutionOrder.ShowDialog() != DialogResult.OK)
                        break;
                    SetIDs(MyFormExecutionOrder.SelectedID, 0, false, true, false, false, false, false, false, DateTime.Now, false, "");
                    e.Cancel = true;
                    e.Finish = true;
                    break;
                case "Planning order document number":
                    string PlanningID;
                    // As with items, the picker opens on the tag value first, and otherwise on the
                    // row's stored planning order id.
                    if (e.TagValue != "")
                        PlanningID = e.TagValue;
                    else
                        PlanningID = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ManufacturingPlanningOrderID"].ToString();
                    FormManufacturingPlanningOrder MyFormPlanningOrder = new FormManufacturingPlanningOrder(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, PlanningID, "", "", true);
                    MyFormPlanningOrder.Owner = this;
                    if (MyFormPlanningOrder.ShowDialog() == DialogResult.OK)
                    {
                        SetIDs(MyFormPlanningOrder.SelectedID, 0, false, false, false, false, false, true, false, DateTime.Now, false, "");
                        e.Cancel = true;
                        e.Finish = true;
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Applies one change to the record of every selected grid row, then re-reads those rows
        /// from the view. The flags choose the fields written: SelectdID feeds item, unit, cost
        /// centre, execution order and planning order, while ProducedQuantity, NewDate and
        /// NewComment feed their own flags. A zero SelectdID with the item, unit, cost centre or
        /// execution order flag returns before anything changes. A zero planning order id is
        /// written as given.
        /// </summary>
        private void SetIDs(int SelectdID, double ProducedQuantity, bool IsItem, bool IsExecutionOrder, bool IsUnit, bool IsCostCente, bool IsQuantity, bool IsPlanningOrder, bool IsDate, DateTime NewDate, bool IsComment, string NewComment)
        {
            if (IsExecutionOrder && SelectdID == 0)
                return;
            if (IsUnit && SelectdID == 0)
                return;
            if (IsCostCente && SelectdID == 0)
                return;
            if (IsItem && SelectdID == 0)
                return;
            int TempCurrentColumIndex =dataTreeGridView1.CurrentColumnIndex;
            int TempCurrentRowIndex =dataTreeGridView1.CurrentRowIndex;
            // The selected indexes are refreshed first so that SelectedRows reflects the current
            // selection.
            dataTreeGridView1.FillSelectedRowIndexes();
            int[] TempSelectedRows = dataTreeGridView1.SelectedRows;
            string UpdatedRecordIDs = "";
            for (int Count = 0; Count < TempSelectedRows.Length; Count++)
            {
                string RelationId = dataTreeGridView1.SourceDataTable.Rows[TempSelectedRows[Count]][MyExecution.IDFieldName].ToString();
                // The one shared MyExecution object is reloaded for each row, so values from the
                // previous row never carry over.
                this.MyExecution.GetByID(MyORIS_Tools.GetIntValue(RelationId), ActiveDatabase);
                if (IsItem)
                {
                    MyExecution.OA_ItemsID = SelectdID;
                }
                if (IsUnit)
                {
                    MyExecution.OA_StockUnitsID = SelectdID;
                }
                if (IsCostCente)
                {
                    MyExecution.OA_CostCentreID = SelectdID;
                }
                if (IsExecutionOrder)
                {
                    MyExecution.OA_ManufacturingExecutionOrderID = SelectdID;
                }
                if (IsQuantity)
                {
                    MyExecution.ProducedQuantity = ProducedQuantity;
                }
                if (IsPlanningOrder)
                {
                    MyExecution.OA_ManufacturingPlanningOrderID = SelectdID;
                }
                if (IsDate)
                {
                    MyExecution.Date = NewDate;
                }
                if (IsComment)
                {
                    MyExecution.Comment = NewComment;
                }
                MyExecution.Update();
                // Each saved record's id is added to the comma list that limits the
                // re-synchronization below.
                UpdatedRecordIDs = UpdatedRecordIDs + ((UpdatedRecordIDs == "") ? "" : ",") + dataTreeGridView1.SourceDataTable.Rows[TempSelectedRows[Count]][MyExecution.IDFieldName].ToString();
            }
            this.MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
            // The flag is cleared while the table is re-synchronized and set again afterwards, so
            // code that checks it sees the form as not activated during the refresh.
            FormAlreadyActivated = false;
            // This is the same compact edition and server split used after a multi-item pick. The
            // view text comes from OA_Views on the compact edition, and the view is queried
            // directly on the server.
            if (ActiveDatabase.isDBCompactEdition)
            {
                string tstr1 = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + MyExecution.ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout);
                MyORIS_Tools.SynchronizeDataTableRecords(dataTreeGridView1.SourceDataTable, @"SELECT * FROM (" + tstr1 + ") AS " + MyExecution.ViewName, MyExecution.IDFieldName, UpdatedRecordIDs, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
            }
            else
            {
                MyORIS_Tools.SynchronizeDataTableRecords(dataTreeGridView1.SourceDataTable, @"SELECT * FROM " + MyExecution.ViewName, MyExecution.IDFieldName, UpdatedRecordIDs, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
            }
            FormAlreadyActivated = true;
            dataTreeGridView1.treeGridView1.Refresh();
            // The cursor returns to the saved cell after the redraw.
            dataTreeGridView1.SetCurrentCell(TempCurrentColumIndex, TempCurrentRowIndex);
        }

        /// <summary>
        /// Runs before the grid writes a cell edit. It checks ExecutionAlreadyDone on whatever
        /// record MyExecution holds at that moment and cancels the edit when it returns true. It
        /// does not return at that point, so the column checks below still run. The three listed
        /// columns always cancel with a translated warning, while any other column passes unless
        /// the first check cancelled it.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            if (this.MyExecution.ExecutionAlreadyDone())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                e.Cancel = true;
            }
            // This shared second paragraph is appended to each warning after a blank line. The
            // text in angle-bracket T markers is passed through TranslateString along with the
            // rest of the message.
            string tStr="<T>Update [execusion order document number] and press show list butoon.</T>";
            switch (e.ColumnName)
            {

                // These columns come from the linked execution order, so they can only be changed
                // in the execution orders list, never in this grid.
                case "Execution order comment":
                    e.Cancel = true;
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString(@"<T>Change [Execution order comment] in execution orders list.</T>"+"\n\n"+tStr, MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Action restriction!", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case "Work in process account":
                    e.Cancel = true;
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString(@"<T>Change [work in process account] in execution orders list.</T>" + "\n\n" + tStr, MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Action restriction!", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case "Execution order date":
                    e.Cancel = true;
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString(@"<T>Change [execution order date] in execution orders list.</T>" + "\n\n" + tStr, MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Action restriction!", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                default: break;
            }
        }
    }
}
