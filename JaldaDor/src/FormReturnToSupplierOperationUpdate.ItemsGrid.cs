/*
 * Handles editing in the items grid of the return-to-supplier form, plus the comment and seller
 * pickers. BeforeStartUpdate writes each edit straight into MyReturnToSupplier.ItemsView and
 * cancels the grid's own write. Many of its columns copy the value to every selected row. Picker
 * buttons open dialog forms, store the chosen IDs in ID columns and look up the text shown in the
 * cell. AfterUpdate and AfterInsert carry the VAT rate forward through a saved setting and the
 * previous row. The seller picker changes the seller and, when the VAT type moves across zero,
 * asks whether to recalculate item prices.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;

namespace JaldaDor
{
    public partial class FormReturnToSupplierOperationUpdate : Form
    {
        /// <summary>
        /// Writes the edited value into the bound ItemsView row itself and sets e.Cancel for each
        /// handled column, so the grid does not apply the value a second time. Columns not listed
        /// here are not cancelled and get the grid's default update. ID columns take their value
        /// from e.TagValue, which holds the key of the chosen entry, not the visible text.
        /// </summary>
        private void dataTreeGridViewItems_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                // Code and Item share one branch. Each branch uses e.ColumnName afterwards to tell
                // the two apart.
                case "Code":
                case "Item":
                    // The item ID is rewritten when a tag is present, or when there is no tag but
                    // the text differs from the old value. In that second case GetIntValue gets an
                    // empty tag. An untouched cell with no tag leaves OA_ItemsID as it was.
                    if ((e.TagValue != "") || ((e.TagValue == "") && (MyORIS_Tools.GetStringValue(e.NewValue) != MyORIS_Tools.GetStringValue(e.OldValue))))
                    {
                        MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_ItemsID"] = MyORIS_Tools.GetIntValue(e.TagValue);
                    }
                    // Only for the Code column: typed text with no matching tag is kept as the
                    // row's Code, so the user's entry is not lost.
                    if ((e.TagValue == "") && e.NewValue != "" && e.ColumnName == "Code")
                    {
                        MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["Code"] = MyORIS_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true;
                    break;
                // A unit typed without a chosen tag changes nothing in the row, but the edit is
                // still cancelled.
                case "Unit":
                    if (e.TagValue != "")
                    {
                        MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"] = MyORIS_Tools.GetIntValue(e.TagValue);
                    }
                    e.Cancel = true;
                    break;
                // Only the first character of the text is parsed, so a value starting with "3"
                // stores 3. Null clears the cell. An empty string writes nothing at all.
                case "Item type":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            MyReturnToSupplier.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = MyORIS_Tools.GetIntValue(e.NewValue.Substring(0, 1));
                        }
                    }
                    else
                    {
                        // Null is the only case that clears the value; an empty string falls
                        // through both checks and leaves the row unchanged.
                        MyReturnToSupplier.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                // A non-empty value is copied to every selected row, not only the edited one.
                // Clearing with null affects only the edited row.
                case "Register parent account":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            // Each selected index is used directly as an ItemsView row index. Grid
                            // row positions must therefore match the order of the bound table's
                            // rows.
                            int[] SelectedRowIndexes;
                            SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["OA_AccountsID"] = MyORIS_Tools.GetIntValue(e.TagValue);
                            }
                        }
                    }
                    else
                    {
                        MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_AccountsID"] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                // Unlike the other account column, this one has no null or empty check. The tag's
                // integer is written to every selected row even when the cell is emptied.
                case "Item write-off expense account":
                    {
                        int[] SelectedRowIndexes;
                        SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                        for (int i = 0; i < SelectedRowIndexes.Length; i++)
                        {
                            MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["OA_AccountsIDExpenseAccount"] = MyORIS_Tools.GetIntValue(e.TagValue);
                        }
                        e.Cancel = true;
                    }
                    break;
                // Same first-character rule as Item type, but applied to all selected rows. The
                // null case again clears only the edited row, through its column index.
                case "Supplier item VAT type":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            int[] SelectedRowIndexes;
                            SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                // The target is the column named "Supplier item VAT type" itself,
                                // so the ItemsView column must carry that name.
                                MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["Supplier item VAT type"] = MyORIS_Tools.GetIntValue(e.NewValue.Substring(0, 1));
                            }
                        }
                    }
                    else
                    {
                        MyReturnToSupplier.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                // The rate text is stored as typed in every selected row. AfterUpdate then saves
                // the edited row's rate as the default for later rows.
                case "VATRate":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            int[] SelectedRowIndexes;
                            SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["VATRate"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MyReturnToSupplier.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                case "ExciseRate":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            int[] SelectedRowIndexes;
                            SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["ExciseRate"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MyReturnToSupplier.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;
                // Cost centre, Comment and Cost unit copy the plain text into the same-named
                // column of every selected row. An empty or null value is written as whatever
                // GetStringValue returns for it. The ID columns for cost centre and cost unit are
                // set only by the picker button.
                case "Cost centre":
                    {
                        int[] SelectedRowIndexes;
                        SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                        for (int i = 0; i < SelectedRowIndexes.Length; i++)
                        {
                            MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]][e.ColumnName] = MyORIS_Tools.GetStringValue(e.NewValue);
                        }
                        e.Cancel = true;
                    }
                    break;
                case "Comment":
                    {
                        int[] SelectedRowIndexes;
                        SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                        for (int i = 0; i < SelectedRowIndexes.Length; i++)
                        {
                            MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]][e.ColumnName] = MyORIS_Tools.GetStringValue(e.NewValue);
                        }
                        e.Cancel = true;
                    }
                    break;
                case "Cost unit":
                    {
                        int[] SelectedRowIndexes;
                        SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                        for (int i = 0; i < SelectedRowIndexes.Length; i++)
                        {
                            MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]][e.ColumnName] = MyORIS_Tools.GetStringValue(e.NewValue);
                        }
                        e.Cancel = true;
                    }
                    break;
            }
            // Runs after every column, handled or not, so values written straight into the table
            // show up in the grid.
            this.dataTreeGridViewItems.Refresh();
        }

        /// <summary>
        /// Runs once the grid has committed an edit. It saves the VAT rate, reveals register-unit
        /// columns if needed, decides whether the operation now differs from its saved state, and
        /// shows any pending error.
        /// </summary>
        private void dataTreeGridViewItems_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "VATRate":
                    // Saves the edited row's VAT rate under CurrentSettings/VATRate. GetLastVAT
                    // reads it back when there is no earlier row to copy from.
                    MyVELVETRO_Tools.SetSetting("CurrentSettings", "VATRate", MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["VATRate"].ToString(), MyORIS_Interface);
                    break;
            }

            // Must run after the Code or Item change has reached the row, because it reads the
            // row's double-registration flag.
            ItemHasADoubleRegistrationUnit(e.RowIndex, e.ColumnName);

            //Refresh After
            RowAfterUpdate.ImportRow(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]);

            // The edited row is imported into RowAfterUpdate just above and compared at index 0.
            // RowAfterUpdate must therefore be empty beforehand, or an older row would be compared
            // instead. A change in row count alone is also enough to show the warning.
            if ((RowsCountBeforeUpdate != MyReturnToSupplier.ItemsView.Rows.Count) ||
                (!MyORIS_Tools.IsTableRowsEqual(RowBeforeUpdate.Rows[0], RowAfterUpdate, 0)))
            {
                ShowReflectionWarning(true);
            }

            // Called after every edit with the module name "JaldaDor", so any error collected
            // during the update is shown to the user.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "JaldaDor", true);
        }

        /// <summary>
        /// After an item change, shows the "Quantity in register unit" and "Register unit" columns
        /// when the new item has a double registration unit. It only ever makes them visible and
        /// never hides them again. It reads the flag from the grid's SourceDataTable at the same
        /// row index used for ItemsView.
        /// </summary>
        private void ItemHasADoubleRegistrationUnit(int RowIndex, string ColName)
        {
            if ((ColName == "Code" || ColName == "Item") && MyORIS_Tools.GetBooleanValue(this.dataTreeGridViewItems.SourceDataTable.Rows[RowIndex]["Has a double registration unit"].ToString()))
            {
                // Both columns are made visible together if either one is hidden, so they are
                // never left half shown.
                if ((!this.dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible) ||
                    (!this.dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible))
                {
                    this.dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible = true;
                    this.dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible = true;
                }
            }
        }

        /// <summary>
        /// A newly inserted row starts with the VAT rate of the row above it, or with the saved
        /// default. The insert always counts as a change for the warning.
        /// </summary>
        private void dataTreeGridViewItems_AfterInsert(object sender, AfterInsertArgs e)
        {
            MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["VATRate"] = GetLastVAT();
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// Picks the VAT rate for a new row and assumes the new row is the last row of ItemsView.
        /// With 3 rows it reads index 1, the row just before the new one.
        /// </summary>
        private double GetLastVAT()
        {
            // A count of 1 means only the new row exists, so no earlier row can supply a rate.
            if (MyReturnToSupplier.ItemsView.Rows.Count > 1)
            {
                // The row's value goes through ToString, so a DBNull rate becomes an empty string
                // before it is converted.
                return MyORIS_Tools.GetDoubleValue(MyReturnToSupplier.ItemsView.Rows[MyReturnToSupplier.ItemsView.Rows.Count - 2]["VATRate"].ToString(), 8);
            }
            else
            {
                //There isn't an inserted line already; try from the settings
                return MyORIS_Tools.GetDoubleValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "VATRate", "0", MyORIS_Interface, true), 8);
            }
        }

        /// <summary>
        /// Drives the comment combo box in two modes. When the list needs filling, it searches the
        /// comments table for the typed text. When the button is clicked, it opens the comments
        /// form and appends the chosen comments to the text box.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded == true)
            {
                // The list is cleared first so an earlier search does not leave stale entries. On
                // a failed query the list stays empty.
                e.ComboList.Clear();
                // The search is case-insensitive because both sides are upper-cased, and it
                // matches the text anywhere. The typed text is passed through CorrectForTSQLLike
                // with '╚' as the LIKE escape character. At most ComboButtonListItemsCount rows,
                // ordered by comment, are requested.
                if (MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0) == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list entry uses the comment text for both the shown value and the
                    // stored value, because comments are stored as text and not by ID.
                    e.ComboList.Rows.Add(new[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
                // Only refilling the list, without choosing anything, still triggers the warning.
                ShowReflectionWarning(true);
            }
            else
            {
                if (e.ButtonClicked == true)
                {
                    // The form opens with empty filter arguments, so every comment is offered.
                    FormComments formComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                    if (formComments.ShowDialog() == DialogResult.OK)
                    {
                        // Each comma-separated ID is looked up one at a time, so choosing IDs 4
                        // and 9 appends the text of comment 4, then a space, then the text of
                        // comment 9.
                        string[] SelectedIDs = formComments.SelectedIDs.Split(',');

                        for (int i = 0; i < SelectedIDs.Length; i++)
                        {
                            // A space is inserted only between texts, so an empty box never starts
                            // with a leading space.
                            if (oucComboButtonComment.textBox1.Text == "")
                            {
                                oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                            else
                            {
                                oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        // Puts the caret after the appended text so further typing continues at
                        // the end.
                        oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                        ShowReflectionWarning(true);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the "..." button of grid cells. It opens the matching selection form, writes the
        /// chosen IDs into the row's ID columns, and sets the cell text and tag. Setting e.Finish
        /// ends the edit, so the BeforeStartUpdate path is not needed to apply the value.
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            string TagValue = "", Where;
            FormItems SelectionForm;
            string[] SelectedIDs;

            switch (e.ColumnName)
            {
                case "Code":
                case "Item":
                    // The form preselects the item from the cell's tag, or else from the row's
                    // current item ID.
                    if (e.TagValue != "")
                    {
                        TagValue = e.TagValue;
                    }
                    else
                    {
                        TagValue = MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    }
                    // The filter limits the choice to items whose close date is null.
                    SelectionForm = new FormItems(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, TagValue, "<MainInfo SQL_WHERESring=\"[ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"Close date\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true);
                    if (SelectionForm.ShowDialog() == DialogResult.OK)
                    {
                        if (SelectionForm.SelectedIDs != "")
                        {
                            SelectedIDs = SelectionForm.SelectedIDs.Split(',');
                            // Every ID after the first gets a new row at the end of ItemsView. A
                            // choice of "12,15,20" adds rows for 15 and 20, and 12 goes to the
                            // selected rows below.
                            for (int i = 1; i < SelectedIDs.Length; i++)
                            {
                                DataRow newrow = this.MyReturnToSupplier.ItemsView.NewRow();
                                this.MyReturnToSupplier.ItemsView.Rows.Add(newrow);
                                this.MyReturnToSupplier.ItemsView.Rows[this.MyReturnToSupplier.ItemsView.Rows.Count - 1]["OA_ItemsID"] = SelectedIDs[i];
                            }

                            // The first chosen item replaces the item on every selected row, not
                            // only the clicked one.
                            int[] SelectedRowIndexes;
                            SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["OA_ItemsID"] = SelectedIDs[0];
                            }

                            // The cell text is read back from the row after OA_ItemsID has been
                            // set, so it shows the row's current Code or Item.
                            switch (e.ColumnName)
                            {
                                case "Code":
                                    e.CellTextBox.Text = MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["Code"].ToString();
                                    break;
                                case "Item":
                                    e.CellTextBox.Text = MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["Item"].ToString();
                                    break;
                            }

                            // The tag is set to the first ID, which BeforeStartUpdate would read
                            // as the item key.
                            e.TagValue = SelectedIDs[0];
                            this.dataTreeGridViewItems.CurrentColumnIndex = e.ColumnIndex;
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                            ShowReflectionWarning(true);
                            // Finish is set only when at least one item was chosen. Cancelling the
                            // dialog leaves the cell in edit mode.
                            e.Finish = true;
                        }
                    }
                    break;
                case "Unit":
                    {
                        // A unit can only be chosen after the row has an item. With an item ID of
                        // 0 the button does nothing.
                        if (MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) != 0)
                        {
                            string ItemsID;
                            ItemsID = MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                            // Offers the item's own stock unit plus every related unit listed for
                            // it in OA_ItemStockUnits. The item ID is read from the row and placed
                            // into the SQL text.
                            Where = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" + ItemsID + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + ItemsID + "))";
                            FormStockUnits SelectionForm2 = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(), Where, "", true);
                            if (SelectionForm2.ShowDialog() == DialogResult.OK)
                            {
                                // Only the tag and the cell text are set here. Finish is not set,
                                // so the unit ID reaches OA_StockUnitsID later through the Unit
                                // branch of BeforeStartUpdate.
                                e.TagValue = SelectionForm2.SelectedID.ToString();
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + SelectionForm2.SelectedID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);
                                ShowReflectionWarning(true);
                            }
                        }
                    }
                    break;
                case "Register parent account":
                    {
                        // The row's current account ID preselects the entry in the accounts form.
                        // A missing value arrives there as 0.
                        int OA_AccountsID = MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_AccountsID"].ToString());

                        // The filter shows only accounts with no item and no debitor/creditor
                        // link.
                        FormAccounts EditForm = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, OA_AccountsID.ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
                        if (EditForm.ShowDialog() == DialogResult.OK)
                        {
                            // Split always returns at least one element, so SelectedIDs[0] exists
                            // even when nothing was returned.
                            SelectedIDs = EditForm.SelectedIDs.Split(',');
                            if (SelectedIDs.Length >= 0)
                            {
                                int[] SelectedRowIndexes;
                                SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                {
                                    // The first chosen account goes to every selected row.
                                    MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["OA_AccountsID"] = SelectedIDs[0];
                                }

                                this.dataTreeGridViewItems.Refresh();
                                // The table is refreshed before the cell text is set, and the
                                // inner tree grid is refreshed again afterwards, so the looked-up
                                // account name replaces the old text.
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + SelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                                this.dataTreeGridViewItems.treeGridView1.Refresh();
                                e.Finish = true;
                            }
                        }
                    }
                    break;
                case "Item write-off expense account":
                    {
                        // Same flow as the parent account, but it reads and writes
                        // OA_AccountsIDExpenseAccount. The shown name is still looked up in
                        // OA_Accounts.
                        int OA_AccountsIDExpenseAccount = MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_AccountsIDExpenseAccount"].ToString());

                        FormAccounts EditForm = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, OA_AccountsIDExpenseAccount.ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
                        if (EditForm.ShowDialog() == DialogResult.OK)
                        {
                            SelectedIDs = EditForm.SelectedIDs.Split(',');
                            if (SelectedIDs.Length >= 0)
                            {
                                int[] SelectedRowIndexes;
                                SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                {
                                    MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["OA_AccountsIDExpenseAccount"] = SelectedIDs[0];
                                }

                                this.dataTreeGridViewItems.Refresh();
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + SelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                                this.dataTreeGridViewItems.treeGridView1.Refresh();
                                e.Finish = true;
                            }
                        }
                    }
                    break;
                case "Cost centre":
                    {
                        // The cost centre ID goes to every selected row. The cell shows the
                        // centre's Name taken from OA_CostCentre.
                        int CostCentreID = MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_CostCentreID"].ToString());
                        FormCostCentre EditForm = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CostCentreID.ToString(), "", "", true, true);

                        if (EditForm.ShowDialog() == DialogResult.OK)
                        {
                            SelectedIDs = EditForm.SelectedIDs.Split(',');
                            if (SelectedIDs.Length >= 0)
                            {
                                int[] SelectedRowIndexes;
                                SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                {
                                    MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["OA_CostCentreID"] = SelectedIDs[0];
                                }

                                this.dataTreeGridViewItems.Refresh();
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + SelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                                this.dataTreeGridViewItems.treeGridView1.Refresh();
                                e.Finish = true;
                            }
                        }
                    }
                    break;
                case "Cost unit":
                    {
                        // Same flow for cost units, using OA_CostUnitID and the Name from
                        // OA_CostUnit.
                        int CostUnitID = MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_CostUnitID"].ToString());
                        FormCostUnit EditForm = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CostUnitID.ToString(), "", "", true);

                        if (EditForm.ShowDialog() == DialogResult.OK)
                        {
                            SelectedIDs = EditForm.SelectedIDs.Split(',');
                            if (SelectedIDs.Length >= 0)
                            {
                                int[] SelectedRowIndexes;
                                SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                {
                                    MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["OA_CostUnitID"] = SelectedIDs[0];
                                }

                                this.dataTreeGridViewItems.Refresh();
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + SelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                                this.dataTreeGridViewItems.treeGridView1.Refresh();
                                e.Finish = true;
                            }
                        }
                    }
                    break;
                // Unlike the comment text box, only the first chosen comment is used here. Its
                // text is stored directly in the Comment column of every selected row.
                case "Comment":
                    FormComments CommentForm = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);

                    if (CommentForm.ShowDialog() == DialogResult.OK)
                    {
                        SelectedIDs = CommentForm.SelectedIDs.Split(',');
                        if (SelectedIDs.Length >= 0)
                        {
                            int[] SelectedRowIndexes;
                            SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                            // The text is looked up once, before the loop, and the same string is
                            // given to all selected rows.
                            string Comment = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyReturnToSupplier.ItemsView.Rows[SelectedRowIndexes[i]]["Comment"] = Comment;
                            }

                            this.dataTreeGridViewItems.Refresh();
                            this.dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Drives the seller code box. It fills the suggestion list, opens the debitor/creditor
        /// form, and commits or restores the seller on Return, Tab or Escape. Committing a seller
        /// may trigger a VAT-driven price recalculation of the items.
        /// </summary>
        private void oucComboButtonSellerCode_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();
                // A code must start with the typed text, while a name may contain it anywhere.
                // Both comparisons are case-insensitive, and results are ordered by code.
                if (MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonSellerCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%"
                    + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonSellerCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code]", false, 0) == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each entry holds "Code - Name" to display, the bare code, and the
                    // debitor/creditor ID, which becomes the box's tag when chosen.
                    e.ComboList.Rows.Add(new[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
                }
                ShowReflectionWarning(true);
            }
            else
            {
                if (e.ButtonClicked == true)
                {
                    // The current seller ID preselects the entry in the selection form.
                    FormDebitorCreditors ChoiceForm = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyReturnToSupplier.SellerID.ToString(), "", "", true);
                    if (ChoiceForm.ShowDialog() == DialogResult.OK)
                    {
                        string[] SelectedIDs = ChoiceForm.SelectedIDs.Split(',');
                        if (SelectedIDs.Length >= 0)
                        {
                            // Only the first chosen ID is used. All later steps run only if that
                            // record loads.
                            if (MyDebitorCreditor.GetByID(int.Parse(SelectedIDs[0]), ActiveDatabase, true) == true)
                            {
                                // The old VAT type is read before SellerID is assigned so it can
                                // be compared with the value read afterwards.
                                var OldDorCreVATType = MyReturnToSupplier.DebitorCreditorVATType;

                                MyReturnToSupplier.SellerID = MyDebitorCreditor.ID;

                                // The VAT type indexes VATTypes shifted by one, so a type of -1
                                // reads entry 0 and a type of 0 reads entry 1.
                                textBoxSellerVatType.Text = VATTypes[MyReturnToSupplier.DebitorCreditorVATType + 1];

                                // Keeps the box's tag in step with the new seller, so a later
                                // Escape or Return uses this ID.
                                this.oucComboButtonSellerCode.Tag = MyDebitorCreditor.ID.ToString();

                                this.ShowSellerInfo();

                                ShowReflectionWarning(true);

                                bool IsVATTypeChanged = false;

                                // A change counts only when the owner's VAT type is 0 and the
                                // seller's type moves across zero. For example, 0 to 2 counts, but
                                // 1 to 2 or -1 to 0 does not.
                                if (MyReturnToSupplier.OwnerVATType == 0)
                                {
                                    if (OldDorCreVATType != MyReturnToSupplier.DebitorCreditorVATType)
                                    {
                                        if ((OldDorCreVATType <= 0 && MyReturnToSupplier.DebitorCreditorVATType > 0) ||
                                            (OldDorCreVATType > 0 && MyReturnToSupplier.DebitorCreditorVATType <= 0))
                                        {
                                            IsVATTypeChanged = true;
                                        }
                                    }
                                }

                                if ((IsVATTypeChanged == true) && (MyReturnToSupplier.ItemsView.Rows.Count > 0))
                                {
                                    // The flag stays true unless the user answers Yes, so Yes
                                    // passes false to RecalculateVATRateAndPrice and No passes
                                    // true. The prompt is made only when the operation already has
                                    // item rows.
                                    bool YesIsClicked = true;
                                    if (MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Buyer VAT type has been changed. Change the price to the items in the operation?",
                                            "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk,
                                                MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    { YesIsClicked = false; }

                                    // Recalculation runs after either answer; the answer only
                                    // decides the argument.
                                    MyReturnToSupplier.RecalculateVATRateAndPrice(YesIsClicked);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Return or Tab commits whatever ID the tag holds, usually set by choosing a
                    // list entry. It then applies the same VAT-change check as the button path.
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        var OldDorCreVATType = MyReturnToSupplier.DebitorCreditorVATType;

                        // With an empty tag the seller is cleared to 0, and the VAT type text is
                        // left as it was.
                        if (this.oucComboButtonSellerCode.Tag != "")
                        {
                            MyReturnToSupplier.SellerID = MyORIS_Tools.GetIntValue(this.oucComboButtonSellerCode.Tag);

                            this.textBoxSellerVatType.Text = VATTypes[MyReturnToSupplier.DebitorCreditorVATType + 1];
                        }
                        else
                        {
                            MyReturnToSupplier.SellerID = 0;
                        }

                        this.ShowSellerInfo();

                        ShowReflectionWarning(true);

                        bool IsVATTypeChanged = false;

                        // Same across-zero rule as the button path, comparing against the type
                        // read before SellerID changed.
                        if (MyReturnToSupplier.OwnerVATType == 0)
                        {
                            if (OldDorCreVATType != MyReturnToSupplier.DebitorCreditorVATType)
                            {
                                if ((OldDorCreVATType <= 0 && MyReturnToSupplier.DebitorCreditorVATType > 0) ||
                                    (OldDorCreVATType > 0 && MyReturnToSupplier.DebitorCreditorVATType <= 0))
                                {
                                    IsVATTypeChanged = true;
                                }
                            }
                        }

                        if ((IsVATTypeChanged == true) && (MyReturnToSupplier.ItemsView.Rows.Count > 0))
                        {
                            bool YesIsClicked = true;
                            if (MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Buyer VAT type has been changed. Change the price to the items in the operation?",
                                    "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk,
                                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            { YesIsClicked = false; }

                            MyReturnToSupplier.RecalculateVATRateAndPrice(YesIsClicked);
                        }
                    }
                    else
                    {
                        // Escape puts the tag back to the current seller ID and redraws the seller
                        // info, dropping what was typed.
                        if (e.PressedKey == Keys.Escape)
                        {
                            this.oucComboButtonSellerCode.Tag = MyReturnToSupplier.SellerID.ToString();
                            this.ShowSellerInfo();
                        }
                    }
                }
            }
        }
    }
}
