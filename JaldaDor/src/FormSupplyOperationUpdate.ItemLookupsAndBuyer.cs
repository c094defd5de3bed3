/*
 * Handles the lookup controls of the supply-operation edit form. Clicks on the item grid's combo
 * buttons open picker dialogs for items, stock units, accounts, cost centres, cost units and
 * comments, and the chosen values are written back into MySupplyOperation.ItemsView. The buyer,
 * header cost centre and buyer parent account combo buttons fill their drop-down lists from
 * database queries, open a picker on button click, and on Return or Tab apply what was typed or
 * chosen; Escape restores the model's value. MySupplyOperation is the single model every path
 * writes into, and ListForBrows is a shared buffer that each list fill reuses. After a change,
 * most paths call ShowReflectionWarning and refresh the grid, and cost-centre changes also rerun
 * ShowSalerPticeType and ResetStock.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Reflection;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormSupplyOperationUpdate : Form
    {
        /// <summary>
        /// Dispatches on the clicked column name. Each branch opens a modal picker that starts on
        /// the row's current value and, on OK, writes the first chosen ID (or text) into every
        /// selected grid row. For item columns, extra IDs are appended as new rows. e.Finish is set
        /// only after a completed pick and never in the Unit branch.
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            string SearchItemID = "";
            string SearchStockUnitID = "";

            switch (e.ColumnName)
            {
                case "Code":
                case "Item":
                    #region ItemID column
                    // The stock-balances picker is used only when LicenseManagerialAccounting
                    // equals 1 and the Item column was clicked. The Code column, and the Item
                    // column without that licence value, fall through to the plain item picker
                    // below.
                    if (ActiveDatabase.LicenseManagerialAccounting == 1 && e.ColumnName == "Item")
                    {
                        // TagValue holds an ID already chosen in the cell editor. When it is
                        // empty, the row's stored OA_ItemsID is used instead, so the dialog opens
                        // on the row's current item.
                        SearchItemID = e.TagValue == "" ? 
                            MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()
                            : e.TagValue;
                        // The balances query is set to the operation's transaction date and
                        // limited to the operation's own cost centre, with stock values shown and
                        // zero results hidden.
                        DPCCstruct ItemLocationStruct = new DPCCstruct();
                        ItemLocationStruct.Date = dateTimePickerTransactionDate.Value;
                        ItemLocationStruct.ShowStockValues = true;
                        ItemLocationStruct.ShowZeroResults = false;
                        ItemLocationStruct.CostCentreIDs = MySupplyOperation.OA_CostCentreID.ToString();

                        // The filter XML carries a ready WHERE text (name contains the typed text
                        // and the item is not closed) and also the criteria the dialog displays.
                        // In the WHERE text, single quotes are doubled for SQL and then
                        // XML-escaped, because the text sits inside an attribute. For example,
                        // O'Neil becomes O''Neil, written as O&apos;&apos;Neil, which the XML
                        // parser reads back as O''Neil. The FieldTag copy is only XML-escaped.
                        FormItemsBalances formItems = new FormItemsBalances(OAFormShowModeENUM.ShowDialog, 
                            ActiveDatabase, MyDORVOTRO_Interface, ItemLocationStruct, SearchItemID,
                            "<MainInfo SQL_WHERESring=\"UPPER([ViewOA_Items].[Name]) LIKE N'%"
                            + System.Security.SecurityElement.Escape(e.CellTextBox.Text.Trim().Replace("'", "''")) + "%' " +
                            "&#xA; AND [ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">" + "  <Fields>" + "    <Field FieldName=\"Name\">" +
                                "      <CriteriaPart Criteria=\"Contains\" FieldValue=\"\" FieldTag=\"" + System.Security.SecurityElement.Escape(e.CellTextBox.Text.Trim()) +
                                    "\" OrAnd=\"\" />" + "    </Field>" + "    <Field FieldName=\"Close date\">" +
                                "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" + "    </Field>" + "  </Fields>"
                            + "</MainInfo>",
                            "[Name],[Manufacturer],[Date of expiration]",
                            true, true, false);

                        // SelectedIDs is a comma-separated list. An empty string means OK was
                        // pressed with nothing chosen, and the cell is then left unchanged.
                        if (formItems.ShowDialog() == DialogResult.OK && formItems.SelectedIDs != "")
                        {
                            string[] ids = formItems.SelectedIDs.Split(',');

                            // The loop starts at 1, so every ID after the first gets a new row
                            // appended at the end. For "12,15,18", two rows are added with 15 and
                            // 18, and 12 goes into the selected rows below. Appending at the end
                            // does not shift the positions of existing rows, so the selected
                            // indexes stay valid.
                            for (int i = 1; i < ids.Length; i++)
                            {
                                // The row is added to the table first and then addressed by its
                                // last index to set OA_ItemsID.
                                DataRow NewRow = MySupplyOperation.ItemsView.NewRow();
                                MySupplyOperation.ItemsView.Rows.Add(NewRow);
                                MySupplyOperation.ItemsView.Rows[MySupplyOperation.ItemsView.Rows.Count - 1]["OA_ItemsID"] = ids[i];
                            }
                            // Grid selection indexes are used directly as ItemsView row positions,
                            // so the grid and the table must list rows in the same order.
                            int[] SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                MySupplyOperation.ItemsView.Rows[SelectedRowIndexes[i]]["OA_ItemsID"] = ids[0];
                            // The editor text is read back from the row's own Code or Item column
                            // rather than from the dialog, so it shows whatever the row holds once
                            // OA_ItemsID has been assigned.
                            switch (e.ColumnName)
                            {
                                case "Code":
                                    e.CellTextBox.Text = MySupplyOperation.ItemsView.Rows[e.RowIndex]["Code"].ToString();
                                    break;
                                case "Item":
                                    e.CellTextBox.Text = MySupplyOperation.ItemsView.Rows[e.RowIndex]["Item"].ToString();
                                    break;
                            }
                            // The editor's tag keeps the first chosen ID, and focus returns to the
                            // clicked column before the message and warning are shown.
                            e.TagValue = ids[0];
                            dataTreeGridViewItems.CurrentColumnIndex = e.ColumnIndex;
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                            ShowReflectionWarning(true);
                            e.Finish = true;
                        }
                        // This break leaves the switch whether or not a pick was made, so the
                        // balances path never falls through to the plain item picker.
                        break;
                    }
                    // Same fallback as above, with the test reversed: a non-empty TagValue wins,
                    // otherwise the row's stored OA_ItemsID is used.
                    SearchItemID = e.TagValue != "" ? e.TagValue
                        : MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // The plain item picker is filtered only to items whose Close date is null.
                    // Unlike the balances picker, it does not pre-filter on the typed text.
                    FormItems formItems1 = new FormItems(OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                                        MyDORVOTRO_Interface, SearchItemID,
                                        "<MainInfo SQL_WHERESring=\"[ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\">" +
                                        "  <Fields>" +
                                        "    <Field FieldName=\"Close date\">" +
                                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                        "    </Field>" +
                                        "  </Fields>" +
                                        "</MainInfo>",
                                        "", true);
                    // The same multi-select handling as the balances branch: the first ID goes to
                    // the selected rows, the rest become new rows, and the editor text and tag are
                    // updated.
                    if (formItems1.ShowDialog() == DialogResult.OK && formItems1.SelectedIDs != "")
                    {
                        string[] ids = formItems1.SelectedIDs.Split(',');

                        for (int i = 1; i < ids.Length; i++)
                        {
                            DataRow NewRow = MySupplyOperation.ItemsView.NewRow();
                            MySupplyOperation.ItemsView.Rows.Add(NewRow);
                            MySupplyOperation.ItemsView.Rows[MySupplyOperation.ItemsView.Rows.Count - 1]["OA_ItemsID"] = ids[i];
                        }
                        int[] SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                        for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            MySupplyOperation.ItemsView.Rows[SelectedRowIndexes[i]]["OA_ItemsID"] = ids[0];

                        switch (e.ColumnName)
                        {
                            case "Code":
                                e.CellTextBox.Text = MySupplyOperation.ItemsView.Rows[e.RowIndex]["Code"].ToString();
                                break;
                            case "Item":
                                e.CellTextBox.Text = MySupplyOperation.ItemsView.Rows[e.RowIndex]["Item"].ToString();
                                break;
                        }
                        e.TagValue = ids[0];
                        dataTreeGridViewItems.CurrentColumnIndex = e.ColumnIndex;
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                        ShowReflectionWarning(true);
                        e.Finish = true;
                    }
                    // The grid is repainted whether the dialog was confirmed or cancelled.
                    dataTreeGridViewItems.treeGridView1.Refresh();
                    break;
                    #endregion
                case "Unit":
                    #region StockUnitsID column
                    // A unit can only be picked once the row has an item. A row whose OA_ItemsID
                    // parses to 0 skips the lookup entirely.
                    if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0) break;

                    SearchItemID = MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // The filter limits units to the item's base unit plus the related units
                    // listed for it in OA_ItemStockUnits. For item 42 it reads (OA_StockUnitsID IN
                    // (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=42 UNION SELECT
                    // RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=42)).
                    SearchStockUnitID = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID="
                        + SearchItemID
                        + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + SearchItemID + "))";
                    FormStockUnits formUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog,
                                        ActiveDatabase, MyDORVOTRO_Interface, MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(),
                                        SearchStockUnitID, "", true);

                    // Unlike the other columns, the chosen unit goes only into the editor's tag
                    // and text. ItemsView and the other selected rows are not touched here, and
                    // e.Finish is not set.
                    if (formUnits.ShowDialog() == DialogResult.OK)
                    {
                        e.TagValue = formUnits.SelectedID.ToString();
                        e.CellTextBox.Text = MyORIS_Tools.GetValue("Unit", "OA_StockUnits",
                            "OA_StockUnitsID=" + formUnits.SelectedID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                            (SqlCeTransaction)null, (SqlTransaction)null);
                        ShowReflectionWarning(true);
                    }
                    dataTreeGridViewItems.treeGridView1.Refresh();
                    break;
                    #endregion
                // The picker opens on the row's current OA_AccountsID. It lists only accounts that
                // are linked neither to an item nor to a debtor/creditor.
                case "Register parent account":
                    #region Register parent account column
                    int accountID = MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_AccountsID"].ToString());
                    FormAccounts formAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog,
                        ActiveDatabase, MyDORVOTRO_Interface, accountID.ToString(),
                        "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null " +
                        " &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "
                        + "\" SQL_WHEREManual=\"False\">"
                        + "  <Fields>"
                        + "    <Field FieldName=\"OA_ItemsID\">"
                        + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                        + "    </Field>"
                        + "    <Field FieldName=\"OA_DebitorCreditorID\">"
                        + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                        + "    </Field>"
                        + "  </Fields>"
                        + "</MainInfo>", "",
                        true, true);
                    if (formAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // Only the first selected ID is used. It is written into OA_AccountsID of
                        // every selected row, and any further IDs are ignored.
                        string[] ids = formAccounts.SelectedIDs.Split(',');
                        if (ids.Length >= 0)
                        {
                            int[] SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                MySupplyOperation.ItemsView.Rows[SelectedRowIndexes[i]]["OA_AccountsID"] = ids[0];
                            dataTreeGridViewItems.Refresh();
                            // The editor shows the account code looked up from OA_Accounts for the
                            // chosen ID, rather than the dialog's display text.
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + ids[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                (SqlCeTransaction)null, (SqlTransaction)null);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;
                    #endregion
                // This works like the parent-account column, with the same account filter, but
                // writes OA_AccountsIDExpenseAccount. The display text is still the Account column
                // of OA_Accounts.
                case "Item write-off expense account":
                    #region Expense account column
                    int expenseAccountID = MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_AccountsIDExpenseAccount"].ToString());
                    FormAccounts formExpenseAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog,
                        ActiveDatabase, MyDORVOTRO_Interface, expenseAccountID.ToString(),
                        "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null " +
                        " &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "
                        + "\" SQL_WHEREManual=\"False\">"
                        + "  <Fields>"
                        + "    <Field FieldName=\"OA_ItemsID\">"
                        + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                        + "    </Field>"
                        + "    <Field FieldName=\"OA_DebitorCreditorID\">"
                        + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                        + "    </Field>"
                        + "  </Fields>"
                        + "</MainInfo>", "",
                        true, true);
                    if (formExpenseAccounts.ShowDialog() == DialogResult.OK)
                    {
                        string[] ids = formExpenseAccounts.SelectedIDs.Split(',');
                        if (ids.Length >= 0)
                        {
                            int[] SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                MySupplyOperation.ItemsView.Rows[SelectedRowIndexes[i]]["OA_AccountsIDExpenseAccount"] = ids[0];
                            dataTreeGridViewItems.Refresh();
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + ids[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                (SqlCeTransaction)null, (SqlTransaction)null);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }

                    dataTreeGridViewItems.treeGridView1.Refresh();
                    break;
                    #endregion
                case "Cost centre":
                    #region Cost centre column
                    // Preselects the row's cost centre. GetIntValue turns the stored value into an
                    // int, so the picker receives a numeric string.
                    int CostCentreID = MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_CostCentreID"].ToString());
                    FormCostCentre formCostCentres = new FormCostCentre(OAFormShowModeENUM.ShowDialog,
                        ActiveDatabase, MyDORVOTRO_Interface, CostCentreID.ToString(), "", "", true, true);
                    if (formCostCentres.ShowDialog() == DialogResult.OK)
                    {
                        // The first chosen cost centre goes into every selected row, and the
                        // editor shows its Name from OA_CostCentre.
                        string[] ids = formCostCentres.SelectedIDs.Split(',');
                        if (ids.Length >= 0)
                        {
                            int[] SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                MySupplyOperation.ItemsView.Rows[SelectedRowIndexes[i]]["OA_CostCentreID"] = ids[0];
                            dataTreeGridViewItems.Refresh();
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_CostCentre",
                                "OA_CostCentreID=" + ids[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                (SqlCeTransaction)null, (SqlTransaction)null);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }

                    dataTreeGridViewItems.treeGridView1.Refresh();
                    break;
                    #endregion
                case "Cost unit":
                    #region Cost unit column
                    // Same pattern as the cost centre column: the picker opens on the row's
                    // OA_CostUnitID, and the first chosen ID is copied into all selected rows.
                    int CostUnitID = MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_CostUnitID"].ToString());
                    FormCostUnit formCostUnits = new FormCostUnit(OAFormShowModeENUM.ShowDialog,
                        ActiveDatabase, MyDORVOTRO_Interface, CostUnitID.ToString(), "", "", true);
                    if (formCostUnits.ShowDialog() == DialogResult.OK)
                    {
                        string[] ids = formCostUnits.SelectedIDs.Split(',');
                        if (ids.Length >= 0)
                        {
                            int[] SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                MySupplyOperation.ItemsView.Rows[SelectedRowIndexes[i]]["OA_CostUnitID"] = ids[0];
                            dataTreeGridViewItems.Refresh();
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_CostUnit",
                                "OA_CostUnitID=" + ids[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                (SqlCeTransaction)null, (SqlTransaction)null);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }

                    dataTreeGridViewItems.treeGridView1.Refresh();
                    break;
                    #endregion
                case "Comment":
                    #region Comment column

                    // The comment picker opens with no preselection, since the row stores comment
                    // text rather than an ID.
                    FormComments formComment = new FormComments(OAFormShowModeENUM.ShowDialog,
                        ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
                    if (formComment.ShowDialog() == DialogResult.OK)
                    {
                        string[] ids = formComment.SelectedIDs.Split(',');
                        if (ids.Length >= 0)
                        {
                            int[] SelectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            // The comment text is fetched once for the first chosen ID and copied
                            // into the Comment column of each selected row. The editor text itself
                            // is not updated in this branch.
                            string Comment = MyORIS_Tools.GetValue("Comment", "OA_Comments",
                                "OA_CommentsID=" + ids[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                (SqlCeTransaction)null, (SqlTransaction)null);

                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                                MySupplyOperation.ItemsView.Rows[SelectedRowIndexes[i]]["Comment"] = Comment;
                            dataTreeGridViewItems.Refresh();

                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Serves three modes of the buyer combo. It fills the drop-down list when asked, opens the
        /// debtor/creditor picker on button click, and otherwise reacts to Return, Tab or Escape.
        /// </summary>
        private void oucComboButtonBuyerCode_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Code is matched as a prefix and Name as a substring, both in upper case. The
                // typed text goes through CorrectForTSQLLike, and the patterns declare '╚' as
                // their ESCAPE character. Results are ordered by Code and capped at
                // ComboButtonListItemsCount. On failure the error is shown and the list stays
                // empty.
                if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonBuyerCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonBuyerCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code]", false, 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Each list row holds, in order, the display text "Code - Name", the bare Code,
                // and the OA_DebitorCreditorID.
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString() + " - "
                                            + ListForBrows.Rows[i]["Name"].ToString(),
                                            ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
                ShowReflectionWarning(true);
                return;
            }

            if (e.ButtonClicked)
            {
                // The picker opens on the current BuyerID.
                FormDebitorCreditors form = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MySupplyOperation.BuyerID.ToString(), "", "", true);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    string[] ids = form.SelectedIDs.Split(',');
                    if (ids.Length >= 0)
                    {
                        // The VAT type is captured before BuyerID is assigned. The comparison
                        // below can only detect a change if assigning BuyerID refreshes
                        // DebitorCreditorVATType.
                        int OldDebitorCreditorVATType = MySupplyOperation.DebitorCreditorVATType;
                        int OldBuyerID = MySupplyOperation.BuyerID;
                        MySupplyOperation.BuyerID = MyORIS_Tools.GetIntValue(ids[0]);
                        // VATTypes is indexed with an offset of one, so VAT type v is shown from
                        // slot v+1. For example, type 0 reads slot 1 and type -1 reads slot 0.
                        textBoxBuyerVatType.Text = VATTypes[MySupplyOperation.DebitorCreditorVATType + 1];
                        ShowBuyerInfo();
                        ShowReflectionWarning(true);
                        ShowSalerPticeType();
                        // The user is prompted only when the VAT type actually changed and the
                        // operation already has item rows. A Yes answer (or Ignore) reprices the
                        // items through RecalculateVATRate, and No keeps the existing prices.
                        if (OldDebitorCreditorVATType != MySupplyOperation.DebitorCreditorVATType && MySupplyOperation.ItemsView.Rows.Count > 0)
                        {
                            DialogResult AnswerToChangePrices = MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                                "Buyer VAT type has been changed. Change the price to the items in the operation?", "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            if (AnswerToChangePrices == DialogResult.Yes || AnswerToChangePrices == DialogResult.Ignore)
                            {
                                MySupplyOperation.RecalculateVATRate();
                            }
                        }
                        dataTreeGridViewItems.treeGridView1.Refresh();
                    }
                }
            }
            else
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        int OldDebitorCreditorVATType = MySupplyOperation.DebitorCreditorVATType;
                        int OldBuyerID = MySupplyOperation.BuyerID;
                        // The Tag holds the ID of the entry chosen from the list. When it is
                        // empty, the buyer is cleared to 0 and the VAT type text is left as it
                        // was.
                        if (oucComboButtonBuyerCode.Tag != "")
                        {
                            MySupplyOperation.BuyerID = MyORIS_Tools.GetIntValue(oucComboButtonBuyerCode.Tag);
                            textBoxBuyerVatType.Text = VATTypes[MySupplyOperation.DebitorCreditorVATType + 1];
                        }
                        else MySupplyOperation.BuyerID = 0;
                        ShowBuyerInfo();
                        ShowReflectionWarning(true);
                        ShowSalerPticeType();
                        if (OldDebitorCreditorVATType != MySupplyOperation.DebitorCreditorVATType && MySupplyOperation.ItemsView.Rows.Count > 0)
                        {
                            DialogResult AnswerToChangePrices = MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                                "Seller VAT type has been changed. Change the price to the items in the operation?", "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            if (AnswerToChangePrices == DialogResult.Yes || AnswerToChangePrices == DialogResult.Ignore)
                            {
                                MySupplyOperation.RecalculateVATRate();
                            }
                        }
                        dataTreeGridViewItems.treeGridView1.Refresh();
                        break;
                    // Escape puts the model's BuyerID back into the Tag and repaints the fields
                    // through ShowBuyerInfo, which discards whatever was typed.
                    case Keys.Escape:
                        oucComboButtonBuyerCode.Tag = MySupplyOperation.BuyerID.ToString();
                        ShowBuyerInfo();
                        break;
                }
        }

        /// <summary>
        /// Copies the buyer and receiver code, name and address from MySupplyOperation into their
        /// controls. It also resets both combos' Tags to the model IDs, so a later Return or Tab
        /// re-applies the stored buyer. The parent account label needs a separate database lookup
        /// by ID.
        /// </summary>
        private void ShowBuyerInfo()
        {
            oucComboButtonBuyerCode.textBox1.Text = MySupplyOperation.BuyerCode;
            textBoxBuyerName.Text = MySupplyOperation.BuyerName;
            oucComboButtonBuyerCode.Tag = MySupplyOperation.BuyerID.ToString();
            oucComboButtonReceiverCode.textBox1.Text = MySupplyOperation.ReceiverCode;
            textBoxReceiverName.Text = MySupplyOperation.ReceiverName;
            oucComboButtonReceiverAddress.textBox1.Text = MySupplyOperation.ReceiverAddress;
            oucComboButtonReceiverCode.Tag = MySupplyOperation.ReceiverID.ToString();

            oucComboButtonParentAccountForBuyer.textBox1.Text = MySupplyOperation.ParentForBuyerAccount;
            // The account name is read from ViewOA_Accounts by OA_ParentForBuyerAccountsID, and
            // GetStringValue turns the lookup result into the label text.
            LabelParentAccountForBuyer.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MySupplyOperation.OA_ParentForBuyerAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                (SqlCeTransaction)null, (SqlTransaction)null));
        }

        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning(true);
                // Each list fill switches the combo to accept only entries chosen from the list,
                // which turns off free text.
                oucComboButtonCostCentre.ForceToChooseFromComboList = true;
                e.ComboList.Clear();

                // Names are matched as an upper-cased substring, ordered by Name and capped at
                // ComboButtonListItemsCount. The shared ListForBrows buffer is reused for this
                // fill.
                if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'%"
                    + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Both list columns carry the Name, because the Return/Tab path below resolves the
                // cost centre by its name through MyCostCentre.Get.
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                ShowReflectionWarning(true);
                return;
            }

            if (e.ButtonClicked)
            {
                FormCostCentre form = new FormCostCentre(OAFormShowModeENUM.ShowDialog,
                ActiveDatabase, MyDORVOTRO_Interface, MySupplyOperation.OA_CostCentreID.ToString(), "", "", true, true);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // After a new header cost centre is picked, the address, price type and stock
                    // are all refreshed. The balances item picker also limits its query by this
                    // cost centre.
                    MySupplyOperation.OA_CostCentreID = form.SelectedID;
                    oucComboButtonCostCentre.textBox1.Text = MySupplyOperation.CostCentreName;
                    SetCostCentreAddress(MySupplyOperation.OA_CostCentreID);
                    ShowReflectionWarning(true);
                    ShowSalerPticeType();
                    ResetStock();
                    dataTreeGridViewItems.treeGridView1.Refresh();
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // The typed name is resolved through MyCostCentre.Get. On error the
                        // operation's cost centre is cleared to 0; on success the ID and address
                        // are applied and focus moves to the OK button.
                        MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MySupplyOperation.OA_CostCentreID = 0;
                            oucComboButtonCostCentre.textBox1.Text = "";
                        }
                        else
                        {
                            MySupplyOperation.OA_CostCentreID = MyCostCentre.ID;
                            SetCostCentreAddress(MySupplyOperation.OA_CostCentreID);
                            buttonOK.Focus();
                        }
                        break;
                    case Keys.Escape:
                        oucComboButtonCostCentre.textBox1.Text = MySupplyOperation.CostCentreName;
                        break;
                }
                // This runs after any key, including Escape and keys not handled above. The text
                // is reset to the model's name and the price type, stock and grid are refreshed
                // each time.
                oucComboButtonCostCentre.textBox1.Text = MySupplyOperation.CostCentreName;
                ShowReflectionWarning(true);
                ShowSalerPticeType();
                ResetStock();
                dataTreeGridViewItems.treeGridView1.Refresh();
            }
        }

        /// <summary>
        /// Handles the buyer parent account combo. The list is filled by fillAccountCombo from the
        /// typed text, the button opens a filtered account picker, and the keys apply or restore
        /// the choice.
        /// </summary>
        private void oucComboButtonParentAccountForBuyer_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning(true);
                oucComboButtonParentAccountForBuyer.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonParentAccountForBuyer.textBox1.Text);
                return;
            }

            if (e.ButtonClicked)
            {
                // The typed text becomes an account-number prefix. It is escaped for LIKE in the
                // WHERE text but copied unchanged into the displayed Start with criterion. Only
                // accounts with no item and no debtor/creditor link are listed. The picker opens
                // on MyAccount.ID.
                string accountPart = e.ComboBoxValue.Trim();
                FormAccounts form = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(accountPart) + "%' ESCAPE '╚'"
                                        + " AND [ViewOA_Accounts].[OA_ItemsID] Is null "
                                        + "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "
                        + "\" SQL_WHEREManual=\"False\">"
                        + "  <Fields>"
                        + "    <Field FieldName=\"Account\">"
                        + "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + accountPart + "\" FieldTag=\"\" OrAnd=\"\" />"
                        + "    </Field>"
                        + "    <Field FieldName=\"OA_ItemsID\">"
                        + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                        + "    </Field>"
                        + "    <Field FieldName=\"OA_DebitorCreditorID\">"
                        + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                        + "    </Field>"
                        + "  </Fields>"
                        + "</MainInfo>", "",
                        true, true);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // This picker's single SelectedID is used rather than a SelectedIDs list. The
                    // text and label are then rebuilt from the model so they match the stored ID.
                    MySupplyOperation.OA_ParentForBuyerAccountsID = form.SelectedID;
                    oucComboButtonParentAccountForBuyer.textBox1.Text = MySupplyOperation.ParentForBuyerAccount;
                    LabelParentAccountForBuyer.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MySupplyOperation.OA_ParentForBuyerAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                        (SqlCeTransaction)null, (SqlTransaction)null));
                }
            }
            else
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // Return or Tab applies the ID held in the combo's Tag, then re-shows the
                        // account code and looks up its name for the label.
                        MySupplyOperation.OA_ParentForBuyerAccountsID = MyORIS_Tools.GetIntValue(oucComboButtonParentAccountForBuyer.Tag);
                        oucComboButtonParentAccountForBuyer.textBox1.Text = MySupplyOperation.ParentForBuyerAccount;
                        LabelParentAccountForBuyer.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MySupplyOperation.OA_ParentForBuyerAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                            (SqlCeTransaction)null, (SqlTransaction)null));
                        break;
                    // Escape restores only the displayed account code. OA_ParentForBuyerAccountsID
                    // and the label keep their current values.
                    case Keys.Escape:
                        oucComboButtonParentAccountForBuyer.textBox1.Text = MySupplyOperation.ParentForBuyerAccount;
                        break;
                }
        }
    }
}
