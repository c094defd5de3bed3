/*
 * Handles the events of the supply operation's items grid and of the comment combo button. The
 * ComboButtonListNeeded handler fills each lookup column's drop-down by querying business objects
 * with LIKE filters built from the typed text. The shared ListForBrows table is reused as the
 * query buffer. BeforeStartUpdate writes the chosen IDs or values straight into
 * MySupplyOperation.ItemsView, often for every selected row, and cancels the grid's own write.
 * AfterUpdate then stores the VAT rate as a setting, may reveal the double-registration columns
 * and compares the row with its pre-edit snapshot to raise the reflection warning.
 */
using GalmeBex;
using OA_BusinessObject;
using VELVETRO;
using DevExpress.XtraPdfViewer;
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace JaldaDor
{
    public partial class FormSupplyOperationUpdate : Form
    {
        private void dataTreeGridViewItems_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            // i walks the query results; j is the fifth value of each item combo row and is reset
            // for every row.
            int i, j;

            switch (e.ColumnName)
            {
                case "Code":
                case "Item":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    // With managerial accounting licensed, the Item list comes from item balances
                    // and shows stock. Otherwise, and always for the Code column, it comes from
                    // the plain item list.
                    if ((e.ColumnName == "Item") && (ActiveDatabase.LicenseManagerialAccounting == 1))
                    {
                        // Balances are taken at the transaction date, include stock values, omit
                        // zero results and are limited to the operation's cost centre.
                        DPCCstruct DPCC = new DPCCstruct();
                        DPCC.Date = dateTimePickerTransactionDate.Value;
                        DPCC.ShowStockValues = true;
                        DPCC.ShowZeroResults = false;
                        DPCC.CostCentreIDs = MySupplyOperation.OA_CostCentreID.ToString();
                        // The filter keeps items that are not closed and whose upper-cased name
                        // contains the typed text anywhere. The typed text passes through
                        // CorrectForTSQLLike, and ESCAPE '╚' names the pattern's escape character.
                        // At most ComboButtonListItemsCount rows return, ordered by name,
                        // manufacturer and expiration date.
                        if (!MyItemsBalances.ListFillData(ActiveDatabase, ref ListForBrows, DPCC, ActiveDatabase.ComboButtonListItemsCount, "[Close date] IS NULL AND (UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')", "[Name],[Manufacturer],[Date of expiration]", false, false, false, 0, 0))
                        {
                            // On failure the list stays empty, since it was already cleared above.
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        string s;
                        for (i = 0; i < ListForBrows.Rows.Count; i++)
                        {
                            // The display text is built in steps. For example, Name "Tablet",
                            // Manufacturer "Maker", no expiration, Stock 12 and Sale unit "box"
                            // give "Tablet /Maker (12 box)".
                            s = ListForBrows.Rows[i]["Name"].ToString().Trim();
                            j = 0;
                            if (!DBNull.Value.Equals(ListForBrows.Rows[i]["Manufacturer"]))
                                s = s + " /" + ListForBrows.Rows[i]["Manufacturer"].ToString().Trim();
                            if (!DBNull.Value.Equals(ListForBrows.Rows[i]["Date of expiration"]))
                            {

                                // An expiration date earlier than the server's date sets j to the
                                // fixed value; any other row keeps j at 0.
                                if (MyORIS_Tools.GetDateTimeValue((DateTime)ListForBrows.Rows[i]["Date of expiration"], true) < ServerDate.Date)
                                    j = -2621481;
                                // The expiration date is shown in brackets in DateFormat whether
                                // or not it has passed.
                                s = s + " [" + MyORIS_Tools.GetDateTimeValue((DateTime)ListForBrows.Rows[i]["Date of expiration"], true).ToString(DateFormat) + "]";
                            }
                            s = s + " (" + ListForBrows.Rows[i]["Stock"].ToString() + " " + ListForBrows.Rows[i]["Sale unit"].ToString() + ")";
                            // The row has five values: display text, plain name as the value, item
                            // ID, a constant 0 and the j value.
                            e.ComboList.Rows.Add(new object[] { s, ListForBrows.Rows[i]["Name"].ToString()
                                                    , ListForBrows.Rows[i]["OA_ItemsID"].ToString()
                                                    , 0, j });
                        }
                    }
                    else
                    {
                        switch (e.ColumnName)
                        {
                            case "Item":
                                // The Item and Code branches differ only in the last flag passed
                                // to FillDataForComboList.
                                if (!MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, false))
                                {
                                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                                    return;
                                }
                                break;
                            case "Code":
                                if (!MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, true))
                                {
                                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                                    return;
                                }
                                break;
                        }
                    }
                    break;
                case "Unit":
                    e.ComboList.Clear();
                    // No unit is offered until the row has an item ID, so the list stays empty.
                    if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        return;
                    string TempItemID = "";
                    string Where;
                    TempItemID = MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // Allowed units are the item's own stock unit plus every related unit listed
                    // for it in OA_ItemStockUnits, joined by UNION.
                    Where = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID="
                        + TempItemID + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID="
                        + TempItemID + "))";
                    // Units match by prefix only: there is no leading %, unlike the item name
                    // search.
                    Where = Where + " AND (UPPER([Unit]) LIKE N'"
                    + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')";

                    StockUnits StockUnitsInstance = new StockUnits();
                    if (!StockUnitsInstance.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, Where, "", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // The unit name fills both the display and value columns; the unit ID is
                        // the third value.
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Unit"].ToString()
                                                    , ListForBrows.Rows[i]["Unit"].ToString()
                                                    , ListForBrows.Rows[i]["OA_StockUnitsID"].ToString() });
                    }
                    break;
                case "Register parent account":
                case "Item write-off expense account":
                    e.ComboList.Clear();
                    // Both account columns share this list. An account matches when its number
                    // starts with the text or its name contains it. Accounts tied to an item or to
                    // a debitor/creditor are excluded, and results are ordered by account number.
                    if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "(UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " + "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + @"%' ESCAPE '╚') AND [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null", @"[Account]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Displayed as "Account - Name", for example "1200 - Cash". The value is
                        // the account number and the third value is its ID.
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - "
                                                    + ListForBrows.Rows[i]["Name"].ToString()
                                                    , ListForBrows.Rows[i]["Account"].ToString()
                                                    , ListForBrows.Rows[i]["OA_AccountsID"].ToString()
                                                     });
                    }
                    break;
                case "Cost centre":
                    e.ComboList.Clear();
                    // A cost centre matches when its name or comment contains the text. Only two
                    // values are added, so the stored value is the name and no ID is carried.
                    if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        " UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR "
                        + "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Displayed as "Name - Comment"; the comment is appended even when it is
                        // empty, leaving a trailing " - ".
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString() + " - "
                                                    + ListForBrows.Rows[i]["Comment"].ToString()
                                                     , ListForBrows.Rows[i]["Name"].ToString()
                                                    });
                    }
                    break;
                case "Cost unit":
                    e.ComboList.Clear();
                    // Cost units use the same name-or-comment match and two-value rows as cost
                    // centres.
                    if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        " UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR "
                        + "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString() + " - "
                                                    + ListForBrows.Rows[i]["Comment"].ToString()
                                                     , ListForBrows.Rows[i]["Name"].ToString()
                                                    });
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes edits into ItemsView and cancels the grid's own write for every listed column
        /// except Unit; Refresh then shows the values written directly.
        /// </summary>
        private void dataTreeGridViewItems_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            int[] SelectedRowsIndexes;
            int i;
            switch (e.ColumnName)
            {
                case "Code":
                case "Item":
                    // The ID is written whenever a list entry was chosen, or when no entry was
                    // chosen but the text changed. Unchanged text with an empty tag keeps the
                    // existing ID.
                    if ((e.TagValue != "") || ((e.TagValue == "") && (MyORIS_Tools.GetStringValue(e.NewValue) != MyORIS_Tools.GetStringValue(e.OldValue))))
                    {
                        MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"]
                            = MyORIS_Tools.GetIntValue(e.TagValue);
                    }
                    // A code typed without picking a list entry is still stored in the Code
                    // column.
                    if ((e.TagValue == "") && (e.NewValue != "") && (e.ColumnName == "Code"))
                    {
                        MySupplyOperation.ItemsView.Rows[e.RowIndex]["Code"]
                            = MyORIS_Tools.GetStringValue(e.NewValue);
                    }
                    // Cancelling stops the grid from writing its own value over the ID and code
                    // set above.
                    e.Cancel = true;
                    break;
                case "Unit":
                    // Unit is the only listed column left to the grid's normal write; it just ends
                    // editing.
                    e.FinishEditing = true;
                    break;
                case "Register parent account":
                    // A null value clears the account of the current row only. A non-empty value
                    // is copied to every selected row. An empty string changes nothing but still
                    // cancels.
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (i = 0; i < SelectedRowsIndexes.Length; i++)
                            {
                                MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]]["OA_AccountsID"]
                                    = MyORIS_Tools.GetIntValue(e.TagValue);
                            }
                        }
                    }
                    else
                    {
                        MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_AccountsID"] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                case "Item write-off expense account":
                    // Unlike the parent account, there is no null or empty check: every selected
                    // row receives GetIntValue of the tag.
                    int[] SelectedRowsIndexes2 = dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (i = 0; i < SelectedRowsIndexes2.Length; i++)
                    {
                        MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes2[i]]["OA_AccountsIDExpenseAccount"] = MyORIS_Tools.GetIntValue(e.TagValue);
                    }
                    e.Cancel = true;
                    break;
                case "RS item VAT type":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (i = 0; i < SelectedRowsIndexes.Length; i++)
                            {
                                // Only the first character of the chosen text is parsed, so "2 -
                                // ..." stores 2. This works only for codes of a single digit.
                                MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]]["RS item VAT type"]
                                    = MyORIS_Tools.GetIntValue(e.NewValue.Substring(0, 1));
                            }
                        }
                    }
                    else
                    {
                        // The null case clears the current row by column index rather than by
                        // name.
                        MySupplyOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                case "VATRate":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (i = 0; i < SelectedRowsIndexes.Length; i++)
                            {
                                // The VAT rate text is stored as given into each selected row,
                                // with no conversion here.
                                MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]]["VATRate"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MySupplyOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                case "ExciseRate":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (i = 0; i < SelectedRowsIndexes.Length; i++)
                            {
                                MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]]["ExciseRate"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MySupplyOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                case "Free supply":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (i = 0; i < SelectedRowsIndexes.Length; i++)
                            {
                                MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]]["Free supply"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MySupplyOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                case "Item type":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (i = 0; i < SelectedRowsIndexes.Length; i++)
                            {
                                // Item type uses the same first-character rule as the VAT type: "1
                                // ..." stores 1.
                                MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]]["Item type"]
                                    = MyORIS_Tools.GetIntValue(e.NewValue.Substring(0, 1));
                            }
                        }
                    }
                    else
                    {
                        MySupplyOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                case "Cost centre":
                    // Cost centre, comment and cost unit have no empty check. Clearing the cell
                    // therefore clears the value in all selected rows.
                    SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (i = 0; i < SelectedRowsIndexes.Length; i++)
                    {
                        MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]][e.ColumnName]
                            = MyORIS_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true;
                    break;
                case "Comment":
                    SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (i = 0; i < SelectedRowsIndexes.Length; i++)
                    {
                        MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]][e.ColumnName]
                            = MyORIS_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true;
                    break;
                case "Cost unit":
                    SelectedRowsIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (i = 0; i < SelectedRowsIndexes.Length; i++)
                    {
                        MySupplyOperation.ItemsView.Rows[SelectedRowsIndexes[i]][e.ColumnName]
                            = MyORIS_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true;
                    break;
            }
            // Runs for every column, including ones no case handles.
            dataTreeGridViewItems.Refresh();
        }

        private void dataTreeGridViewItems_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "VATRate":
                    // The last VAT rate entered is saved as a setting; GetLastVAT reads it back as
                    // the default when too few rows exist.
                    MyVELVETRO_Tools.SetSetting("CurrentSettings",
                        "VATRate",
                        MySupplyOperation.ItemsView.Rows[e.RowIndex]["VATRate"].ToString(),
                        MyDORVOTRO_Interface); break;
            }

            // Runs for every column, but the method itself acts only after a Code or Item edit.
            ItemHasADoubleRegistrationUnit(e.RowIndex, e.ColumnName);

            // ImportRow appends a copy of the edited row to RowAfterUpdate. RowBeforeUpdate and
            // RowsCountBeforeUpdate must already hold the pre-edit state for this comparison to
            // mean anything.
            RowAfterUpdate.ImportRow(MySupplyOperation.ItemsView.Rows[e.RowIndex]);
            // The warning is raised when a row was added or removed, or when the edited row's
            // values differ from the snapshot.
            if ((RowsCountBeforeUpdate != MySupplyOperation.ItemsView.Rows.Count) ||
                (MyORIS_Tools.IsTableRowsEqual(RowBeforeUpdate.Rows[0], RowAfterUpdate, 0) == false))
                ShowReflectionWarning(true);
            // ShowErrorMessage is called after every update, not only after a failed call.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "JaldaDor", true);
        }

        private void ItemHasADoubleRegistrationUnit(int RowIndex, string ColName)
        {
            // Only picking an item can change whether the row has a double registration unit.
            if (ColName != "Code" &&
                ColName != "Item")
                return;

            // The flag is read from the grid's source table at the same row index as the edited
            // row.
            bool HasADoubleRegistrationUnit = MyORIS_Tools.GetBooleanValue(
                dataTreeGridViewItems.SourceDataTable.Rows[RowIndex]["Has a double registration unit"].ToString());

            if (!HasADoubleRegistrationUnit)
                return;

            // Both columns are made visible if either is hidden. Nothing here hides them again
            // when an item without the flag is chosen.
            if (!dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible ||
               !dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible)
            {
                dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible = true;
                dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible = true;
            }
        }


        private void dataTreeGridViewItems_AfterInsert(object sender, AfterInsertArgs e)
        {
        }

        /// <summary>
        /// Го враќа ДДВ процентот за последниот сместен артикл
        /// </summary>
        /// <returns></returns>
        private double GetLastVAT()
        {
            // The function reads the row before the last, so with one row or none it falls back to
            // the saved setting. That setting defaults to "0" when never stored.
            if (MySupplyOperation.ItemsView.Rows.Count <= 1)
                return MyORIS_Tools.GetDoubleValue(MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                                    "VATRate",
                                                                    "0",
                                                                    MyDORVOTRO_Interface, true)
                                                                    , 8);
            // With 5 rows this reads index 3, the second-to-last row.
            return MyORIS_Tools.GetDoubleValue(MySupplyOperation.ItemsView.Rows[MySupplyOperation.ItemsView.Rows.Count - 2]["VATRate"].ToString(), 8);
        }


        /// <summary>
        /// Serves two paths of the comment combo button: filling its drop-down from typed text, or
        /// picking comments through a dialog when its button is clicked.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Comments containing the typed text anywhere are listed, up to
                // ComboButtonListItemsCount, ordered by comment text.
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The comment text serves as both display and value; no ID is carried.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString()
                                                    , ListForBrows.Rows[i]["Comment"].ToString()
                                                      });
                }
                // Filling the list raises the reflection warning even if no comment is then
                // chosen.
                ShowReflectionWarning(true);
            }
            else if (e.ButtonClicked)
            {
                // A modal comments dialog opens; on OK, its SelectedIDs holds the chosen IDs as a
                // comma-separated string.
                FormComments MyFormComments
                    = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase
                        , MyDORVOTRO_Interface, "", "", "", true);
                if (MyFormComments.ShowDialog() == DialogResult.OK)
                {
                    // Each chosen comment is looked up by ID and appended. With an empty box and
                    // IDs "3,7", the text becomes "<comment 3> <comment 7>"; existing text gets
                    // each comment after a space.
                    string[] TempArray = MyFormComments.SelectedIDs.Split(',');
                    for (int i = 0; i < TempArray.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                            oucComboButtonComment.textBox1.Text
                                                = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + TempArray[i],
                                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                                        ActiveDatabase.CommandTimeout, null, null);
                        else
                            oucComboButtonComment.textBox1.Text
                                                = oucComboButtonComment.textBox1.Text
                                                + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + TempArray[i],
                                                                     ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                                     ActiveDatabase.CommandTimeout, null, null);
                    }
                    // Places the caret after the appended text.
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                }
            }
        }
    }
}
