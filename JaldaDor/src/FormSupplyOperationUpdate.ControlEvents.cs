/*
 * Handles the control events of the supply-operation edit form. Each handler takes a choice from a
 * combo button, a grid, a key or a picker form, writes it into MySupplyOperation, and then writes
 * the stored value back into the controls. Most handlers finish by calling
 * ShowReflectionWarning(true). Balance and transaction-link forms return their choice through an
 * event that is subscribed before the form is shown. Account, currency and item forms are read
 * after ShowDialog returns OK. Item-row changes go into the data rows behind dataTreeGridViewItems
 * and are followed by a grid refresh. Handlers that check FormAlreadyActivated do nothing until
 * that flag is true.
 */
#region using

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using VELVETRO;

using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

using DevExpress.XtraPdfViewer;

#endregion

namespace JaldaDor
{
    public partial class FormSupplyOperationUpdate : Form
    {
        #region Controls events

        #region AccountControllers events

        /// <summary>
        /// Keeps the expense account for fixed-asset write-off in step with its combo button. The
        /// control raises this event for three cases: the list needs filling, the button was
        /// clicked, or a key was pressed. Each case returns or falls through to the next.
        /// </summary>
        private void oucComboButtonExpenseAccountForFixedAssetWriteOff_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // The list case restricts the control to entries from the list, hands the list and the
            // typed text to fillAccountCombo, and returns before any key or button logic runs.
            if (e.FillComboListValueNeeded == true)
            {
                oucComboButtonExpenseAccountForFixedAssetWriteOff.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text);

                return;
            }

            if (e.ButtonClicked)
            {
                // The trimmed combo text is used as an account-number prefix. The
                // CorrectForTSQLLike form goes into the SQL LIKE, with '╚' as its escape
                // character, and the raw text goes into the Account criteria part. For typed text
                // "71", the filter becomes [Account] LIKE N'71%'.
                string AccountNumber = e.ComboBoxValue.Trim();

                // The XML filter limits the account picker to accounts that start with the prefix
                // and are linked to neither an item nor a debtor/creditor.
                FormAccounts f = new FormAccounts
                    (OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(AccountNumber) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + AccountNumber + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>", "",
                        true, true);

                // Only OK changes anything. The chosen ID is stored first, and the combo text and
                // name label are then rebuilt from the stored ID, so the controls show what the
                // operation now holds.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    MySupplyOperation.OA_ExpenseAccountForFixedAssetWriteOffID = f.SelectedID;
                    oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MySupplyOperation.ExpenseAccountForFixedAssetWriteOff;
                    // The label shows the account's [Name], read from ViewOA_Accounts by the
                    // stored account ID.
                    LabelExpenseAccountForiFixedAssetWriteOff.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MySupplyOperation.OA_ExpenseAccountForFixedAssetWriteOffID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }
            }
            else
            {
                // Return or Tab accepts the entry whose ID is held in the control's Tag, converted
                // with GetIntValue. The text and label are then refreshed from the operation in
                // the same way as the button case.
                if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                {
                    MySupplyOperation.OA_ExpenseAccountForFixedAssetWriteOffID = MyORIS_Tools.GetIntValue(oucComboButtonExpenseAccountForFixedAssetWriteOff.Tag);
                    oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MySupplyOperation.ExpenseAccountForFixedAssetWriteOff;
                    LabelExpenseAccountForiFixedAssetWriteOff.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MySupplyOperation.OA_ExpenseAccountForFixedAssetWriteOffID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }
                else
                    if (e.PressedKey == Keys.Escape)
                        oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MySupplyOperation.ExpenseAccountForFixedAssetWriteOff;
            }
        }
        #endregion

        /// <summary>
        /// Blocks every key except a digit or a control key. For example, '5' and Backspace get
        /// through, while 'a' and '-' are dropped.
        /// </summary>
        private void textBoxDocumentNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the digits 0 to 9 and control characters such as Backspace get through.
            if (((int)e.KeyChar < (int)'0' || ((int)e.KeyChar > (int)'9')) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true; // Don't show pressed key
            }
        }

        #region dataTreeGridViewItems events

        /// <summary>
        /// BeforeStartDelete, BeforeDelete and AfterEndDelete have empty bodies, so a grid delete
        /// runs with no extra checks. Only AfterDelete below does work.
        /// </summary>
        private void dataTreeGridViewItems_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
        }

        private void dataTreeGridViewItems_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridViewItems_AfterEndDelete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the unit warning for the newly selected row and shows it. When there is no
        /// table or no current row, it returns without touching the warning text.
        /// </summary>
        private void dataTreeGridViewItems_SelectionChanged(object sender, EventArgs e)
        {
            if ((dataTreeGridViewItems.SourceDataTable == null) || (dataTreeGridViewItems.CurrentRowIndex == -1))
                return;

            // The warning is cleared first, so a row without a conflict shows no warning text left
            // over from the row selected before.
            WarningTextGridSelectionChanged = "";
            DataGridViewRow MyDataGridViewRow = dataTreeGridViewItems.treeGridView1.Rows[dataTreeGridViewItems.CurrentRowIndex];

            // Warns only when the row has an item ID and an RS item unit, and the two units
            // differ. For example, Unit "kg" with RS item unit "pcs" gives "... [kg] <> [pcs]". An
            // empty RS item unit or item ID never warns.
            if ((MyDataGridViewRow.Cells["RS item unit"].Value.ToString() != "")
                && (MyDataGridViewRow.Cells["OA_ItemsID"].Value.ToString() != "")
                && (MyDataGridViewRow.Cells["Unit"].Value.ToString() != MyDataGridViewRow.Cells["RS item unit"].Value.ToString()))
            {
                WarningTextGridSelectionChanged = MyVELVETRO_Tools.TranslateString("<T>[Unit] is diffetent of [RS item unit]!</T> [" + 
                    MyDataGridViewRow.Cells["Unit"].Value.ToString() + "] <> [" + 
                    MyDataGridViewRow.Cells["RS item unit"].Value.ToString() + "]",
                    MyDORVOTRO_Interface, "JaldaDor");
            }

            // This handler passes false, while the handlers that change data pass true.
            ShowReflectionWarning(false);
        }

        #endregion

        #region oucComboButtons events

        /// <summary>
        /// Loads the cost centre by ID and, if it has an address, copies that address into the
        /// supplier address box. A cost centre with an empty address leaves the box unchanged and
        /// shows no message.
        /// </summary>
        private void SetCostCentreAddress(int CostCentreID)
        {
            CostCentre cc = new CostCentre();
            cc.GetByID(CostCentreID, this.ActiveDatabase, true);

            if (cc.Address != "")
            {
                // A non-blank city is put in front of the address with ", " between them. A blank
                // or whitespace-only city gives the address alone.
                oucComboButtonSupplierAddress.textBox1.Text = (string.IsNullOrWhiteSpace(cc.CityName) ? "" : cc.CityName + ", ") + cc.Address;

                // Switches to the second tab and focuses the cost-centre combo before showing the
                // notice, so the user sees where the change came from.
                tabControl1.SelectedIndex = 1;
                this.oucComboButtonCostCentre.Focus();

                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                    MyVELVETRO_Tools.TranslateString("<T>Supplier address</T> <T>was changed!</T>", LocRM, "", ""),
                    "JaldaDor", this.Name + "-CostCentreAddress",
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        #endregion

        #endregion

        #region My events

        #region ParentAccountForBuyers events

        /// <summary>
        /// Shows the account balances of the buyer's accounts. It does nothing when BuyerID is 0 or
        /// when the buyer has no account in OA_Accounts.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (MySupplyOperation.BuyerID != 0)
            {
                DataTable dt = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT Account FROM OA_Accounts WHERE OA_DebitorCreditorID = " + MySupplyOperation.BuyerID.ToString(),
                    dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

                if (dt.Rows.Count == 0)
                {
                    return;
                }
                string AccountsForBalances = "";

                foreach (DataRow dr in dt.Rows)
                {
                    // Joins the account numbers with commas and no leading comma. For example,
                    // rows "2110" and "2120" give "2110,2120".
                    AccountsForBalances = AccountsForBalances + (AccountsForBalances == "" ? "" : ",") + dr[0].ToString();
                }

                DPCCstruct StruceParameters = new DPCCstruct();
                StruceParameters.Date = dateTimePickerTransactionDate.Value;

                // The balances form is modeless. Its result comes back later through
                // GetAccAccountFromBalances, which is subscribed before Show so no selection is
                // missed. Owner is set so the form stays tied to this window.
                FormAccountBalances f = new FormAccountBalances(OAFormShowModeENUM.Show, ActiveDatabase, MyDORVOTRO_Interface, StruceParameters,
                    -1, AccountsForBalances, MySupplyOperation.ID, false, true, false, "");
                f.GetAccountBalancesID += new GetAccountBalancesIDEventHandler(GetAccAccountFromBalances);
                f.Owner = this;
                f.Show();
            }
        }

        /// <summary>
        /// Takes the parent of the first account picked in the balances form and makes it the
        /// operation's parent account for buyers. Cancel or a parent equal to the current one
        /// changes nothing.
        /// </summary>
        private void GetAccAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
        {
            if (e.OKClicked == false)
                return;

            // Only the first ID is used. For example, "17,23" gives "17".
            string[] AccAr = e.IDValue.Split(new char[] { ',' });

            if (AccAr.Length == 0)
                return;

            string parent = MyORIS_Tools.GetValue("[ParentID]", "[OA_Accounts]", "[OA_AccountsID]=" + AccAr[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            if (MySupplyOperation.OA_ParentForBuyerAccountsID != MyORIS_Tools.GetIntValue(parent))
            {
                // Switches to the fourth tab and repaints it before the values change, so the user
                // sees the parent-account fields being updated.
                tabControl1.SelectedIndex = 3;
                tabControl1.Refresh();
                MySupplyOperation.OA_ParentForBuyerAccountsID = MyORIS_Tools.GetIntValue(parent);
                oucComboButtonParentAccountForBuyer.textBox1.Text = MySupplyOperation.ParentForBuyerAccount;
                // The combo is flagged with AlarmIsReaqired(true), and its label is reloaded with
                // the parent account's [Name] from OA_Accounts.
                oucComboButtonParentAccountForBuyer.AlarmIsReaqired(true);

                LabelParentAccountForBuyer.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[OA_Accounts]",
                    "[OA_AccountsID]=" + MySupplyOperation.OA_ParentForBuyerAccountsID.ToString(), ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));

                ShowReflectionWarning(true);
            }
        }
        #endregion

        #region ItemBalances events
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            ShowAllItemBalance_Form();
        }

        /// <summary>
        /// Opens the item balances for the operation's cost centre on the transaction date, as a
        /// dialog. Items picked there are added as rows through GettingItemsBalancesItemsID.
        /// </summary>
        private void ShowAllItemBalance_Form()
        {
            dataTreeGridViewItems.CloseAllVELVETRO();

            GalmeBex.DPCCstruct StruceParameters = new GalmeBex.DPCCstruct();
            // The balances show stock values and hide zero results. ShowZeroResults is set to
            // false twice, so the second line has no further effect.
            StruceParameters.ShowStockValues = true;
            StruceParameters.ShowZeroResults = false;
            StruceParameters.Date = dateTimePickerTransactionDate.Value;
            StruceParameters.CostCentreIDs = MySupplyOperation.OA_CostCentreID.ToString();
            StruceParameters.ShowZeroResults = false;

            FormItemsBalances MyForm = new FormItemsBalances(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                StruceParameters, "", "", "[Item type]", true, true, false);
            // The handler is attached before ShowDialog, because the picked item IDs arrive only
            // through this event while the dialog is open.
            MyForm.GetItemsBalancesItemsID += new GetItemsBalancesItemsIDEventHandler(GettingItemsBalancesItemsID);
            MyForm.ShowDialog();
        }

        /// <summary>
        /// Adds one ItemsView row for each picked item ID that is also found in e.ItemsBalances,
        /// filling the item ID, stock unit and quantity from the balance row. IDs not found are
        /// skipped without a message.
        /// </summary>
        private void GettingItemsBalancesItemsID(object sender, GetItemsBalancesItemsIDEventArgs e)
        {
            if (e.OKClicked == false)
                return;

            // Splits the comma-separated IDs. The progress bar is sized to their count and
            // advanced once per ID, whether or not the ID is found.
            string[] ItemsIDs = e.IDValues.Split(new char[] { ',' });
            MyDORVOTRO_Interface.ProgressStart(ItemsIDs.Length, toolStripButton1.ToolTipText);

            for (int i = 0; i < ItemsIDs.Length; i++)
            {
                MyDORVOTRO_Interface.Progress(-1);
                int j = MyORIS_Tools.FindInDataTable(e.ItemsBalances, "OA_ItemsID", ItemsIDs[i], 0, false);

                if (j != -1)
                {
                    // The new row is added to ItemsView before any field is set, so each later
                    // assignment is made on a row that already belongs to the table.
                    DataRow NewDataRow = MySupplyOperation.ItemsView.NewRow();
                    MySupplyOperation.ItemsView.Rows.Add(NewDataRow);
                    // FillStockOfGoods is false only while OA_ItemsID is assigned. It is set back
                    // to true before the stock unit and quantity are written.
                    MySupplyOperation.FillStockOfGoods = false;
                    NewDataRow["OA_ItemsID"] = MyORIS_Tools.GetIntValue(e.ItemsBalances.Rows[j]["OA_ItemsID"].ToString());
                    MySupplyOperation.FillStockOfGoods = true;
                    NewDataRow["OA_StockUnitsID"] = MyORIS_Tools.GetDoubleValue(e.ItemsBalances.Rows[j]["OA_StockUnitsID"].ToString(), 8);
                    // The quantity is the item's balance "Stock", read with 8 decimal places. A
                    // picked item therefore starts with its whole balance as its quantity.
                    NewDataRow["Quantity"] = MyORIS_Tools.GetDoubleValue(e.ItemsBalances.Rows[j]["Stock"].ToString(), 8);
                }
            }

            dataTreeGridViewItems.Refresh();
            // The form is marked dirty and the warning is shown once, after the loop, even if no
            // ID matched.
            _dirtyTracker.IsDirty = true;
            ShowReflectionWarning(true);
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Shows the balances of the chart-of-accounts accounts linked to the current row's item,
        /// passing that row's Unit as the stock unit. It returns at once when no row is current.
        /// </summary>
        private void ShowItemBalance_Form()
        {
            dataTreeGridViewItems.CloseAllVELVETRO();

            if (dataTreeGridViewItems.CurrentRowIndex == -1)
                return;

            DataTable dt = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID] = " + dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_ItemsID"].ToString(),
                dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            string StockUnit = dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["Unit"].ToString();

            // An item with no linked account shows its code and name in a notice and opens
            // nothing.
            if (dt.Rows.Count == 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "<T>Item</T> [" + dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["Code"].ToString() + "] " +
                                        dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["Item"].ToString() + "\n" +
                                        "<T>No account could be found in the chart of accounts for selected item!</T>", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }

            string AccountsForBalances = "";

            foreach (DataRow dr in dt.Rows)
            {
                AccountsForBalances = AccountsForBalances + (AccountsForBalances == "" ? "" : ",") + dr[0].ToString();
            }

            DPCCstruct StruceParameters = new DPCCstruct();
            StruceParameters.ShowStockValues = true;
            StruceParameters.Date = dateTimePickerTransactionDate.Value;
            // The modeless balances form reports back through GetItemAccountFromBalances.
            FormAccountBalances f = new FormAccountBalances(OAFormShowModeENUM.Show, ActiveDatabase, MyDORVOTRO_Interface, StruceParameters,
                -1, AccountsForBalances, MySupplyOperation.ID,false,true,false, StockUnit);
            f.GetAccountBalancesID += new GetAccountBalancesIDEventHandler(GetItemAccountFromBalances);
            f.Owner = this;
            f.Show();
        }
        /// <summary>
        /// Loads the first picked account into MyAccount. If that account's parent differs from the
        /// row's OA_AccountsID, it writes the parent ID and parent account number into the row. The
        /// row used is the grid's current row at the time the event arrives.
        /// </summary>
        private void GetItemAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
        {
            if (e.OKClicked == false)
                return;

            string[] AccAr = e.IDValue.Split(new char[] { ',' });

            if (AccAr.Length == 0)
                return;

            if (MyAccount.Get(MyORIS_Tools.GetIntValue(AccAr[0]), ActiveDatabase, true))
            {
                // The row is changed, marked dirty and refreshed only when the parent differs. If
                // MyAccount.Get fails, nothing is changed.
                if (MyAccount.AccountParentID != MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"].ToString()))
                {
                    MySupplyOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"] = MyAccount.AccountParentID;
                    MySupplyOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["Register parent account"] = MyAccount.ParentAccountNumber;
                    dataTreeGridViewItems.Refresh();
                    _dirtyTracker.IsDirty = true;
                    ShowReflectionWarning(true);
                }
            }
        }
        #endregion

        #region toolStripButtonSetAccount events

        /// <summary>
        /// Sets one chosen register parent account on every selected item row. Rows that already
        /// hold that account are left as they are.
        /// </summary>
        private void toolStripButtonSetAccount_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.CloseAllVELVETRO();

            int AccParrentID = 0;
            string parentAccountName = "";
            int RowSelectedIndex;
            // Returns when no grid row is selected.
            int[] SelectIndex = dataTreeGridViewItems.GetSelectedRowIndexes();

            if (SelectIndex == null || SelectIndex.Length == 0)
                return;

            // The account picker opens on the first selected row's current account. Its filter
            // hides accounts that are tied to an item or a debtor/creditor.
            FormAccounts f = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                MySupplyOperation.ItemsView.Rows[SelectIndex[0]]["OA_AccountsID"].ToString(),
                "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  " +
                "&#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                "  <Fields>" +
                "    <Field FieldName=\"OA_ItemsID\">" +
                "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                "    </Field>" +
                "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                "    </Field>" +
                "  </Fields>" +
                "</MainInfo>", "", 
                true, true);

            if (f.ShowDialog() == DialogResult.OK)
            {
                // Only the first of the picked IDs is used. Its account number is read from
                // OA_Accounts so the grid can show it next to the ID.
                string[] RelatedAccounts = f.SelectedIDs.Split(new char[] { ',' });

                if (RelatedAccounts.Length >= 0)
                {
                    AccParrentID = MyORIS_Tools.GetIntValue(RelatedAccounts[0]);
                    parentAccountName = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID="+ RelatedAccounts[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                }
                else
                    return;
            }
            else
                return;
            

            for (RowSelectedIndex = 0; RowSelectedIndex < SelectIndex.Length; RowSelectedIndex++)
            {
                // Compares each selected row's OA_AccountsID with the chosen ID. Only rows that
                // differ are rewritten and mark the form dirty.
                if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[SelectIndex[RowSelectedIndex]]["OA_AccountsID"].ToString()) != AccParrentID)
                {
                    MySupplyOperation.ItemsView.Rows[SelectIndex[RowSelectedIndex]]["OA_AccountsID"] = AccParrentID;
                    MySupplyOperation.ItemsView.Rows[SelectIndex[RowSelectedIndex]]["Register parent account"] = parentAccountName;
                    _dirtyTracker.IsDirty = true;
                }
            }
            // The warning and refresh run even when no row changed. The current cell is then moved
            // to the "Register parent account" column of the current row.
            ShowReflectionWarning(true);
            dataTreeGridViewItems.Refresh();
            dataTreeGridViewItems.SetCurrentCell(dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index, dataTreeGridViewItems.CurrentRowIndex);

            return;
        }
        #endregion

        #region toolStripButtonShowItem events

        /// <summary>
        /// Opens the edit form that matches the current row's item type as a dialog. After OK, it
        /// reloads the row's register parent account. It returns when no row is current or the
        /// row's OA_ItemsID reads as 0.
        /// </summary>
        private void toolStripButtonShowItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.CloseAllVELVETRO();

            int SelRowIndex = dataTreeGridViewItems.CurrentRowIndex;
            
            if (SelRowIndex < 0)
                return;

            int ItemID = MyORIS_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["OA_ItemsID"].ToString());

            if (ItemID == 0)
                return;

            // ItemType is read inside the database's open transactions (oCeTrans, oTrans) and with
            // ConnectionTimeout. The queries in the other handlers pass null transactions and
            // CommandTimeout.
            int itype = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + ItemID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

            // Types 0, 1 and 2 open the item, fixed-asset and service forms. Any other ItemType
            // value opens nothing.
            switch (itype)
            {
                // Item
                case 0:
                    FormItemsUpdate fiu = new FormItemsUpdate(GalmeBex.ActionTypeENUM.ActionType_Update, ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                    if (fiu.ShowDialog() == DialogResult.OK)
                    {
                        SetItemProperties(SelRowIndex, ItemID);
                    }
                    break;
                // Fixed asset
                case 1:
                    // This form takes the action type as an int, so the enum is cast. The other
                    // two forms take the enum itself.
                    FormFixedAssetsUpdate ffau = new FormFixedAssetsUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                    if (ffau.ShowDialog() == DialogResult.OK)
                    {
                        SetItemProperties(SelRowIndex, ItemID);
                    }
                    break;
                // Service
                case 2:
                    FormServiceUpdate fsu = new FormServiceUpdate(GalmeBex.ActionTypeENUM.ActionType_Update, ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                    if (fsu.ShowDialog() == DialogResult.OK)
                    {
                        SetItemProperties(SelRowIndex, ItemID);
                    }
                    break;
            }
            return;
        }

        /// <summary>
        /// Reads the account number linked to the item through OA_Items.OA_AccountsID and writes it
        /// into the row's "Register parent account" cell. Only that cell changes, and the form is
        /// not marked dirty.
        /// </summary>
        private void SetItemProperties(int SelRowIndex, int ItemID)
        {
            string account = MyORIS_Tools.GetValue(
                "SELECT [Account] FROM [OA_Items] RIGHT JOIN [OA_Accounts] ON [OA_Items].[OA_AccountsID]=[OA_Accounts].[OA_AccountsID] WHERE [OA_Items].[OA_ItemsID]=" + ItemID.ToString(),
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);

            dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["Register parent account"] = account;
            dataTreeGridViewItems.Refresh();
        }
        #endregion

        /// <summary>
        /// A completed row delete is the one delete stage that shows the warning.
        /// </summary>
        private void dataTreeGridViewItems_AfterDelete(object sender, AfterDeleteArgs e)
        {
            ShowReflectionWarning(true);
        }

        #region Currencies

        /// <summary>
        /// Keeps the operation's currency in step with its combo button, using the same three cases
        /// as the account combo: fill the list, button click, or key press.
        /// </summary>
        private void oucComboButtonCurrency_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded == true)
            {
                ShowReflectionWarning(true);

                // The list is cleared and refilled with at most ComboButtonListItemsCount
                // currencies, sorted by [Currency].
                e.ComboList.Clear();

                // The typed text is upper-cased and made safe for LIKE. Codes must start with it,
                // while names only need to contain it. For example, "eu" gives UPPER([Currency])
                // LIKE N'EU%' OR UPPER([Name]) Like N'%EU%'.
                if (!MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Currency]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                            "OR UPPER([Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) +
                            "%' ESCAPE '╚'", "[Currency]", 0))
                {
                    // If loading the list fails, an error message is shown and the list stays
                    // empty.
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row holds three values: the display text "code - name", the
                    // currency code, and the OA_CurrenciesID.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Currency"].ToString() + " - " +
                            ListForBrows.Rows[i]["Name"].ToString(),
                            ListForBrows.Rows[i]["Currency"].ToString(),
                            ListForBrows.Rows[i]["OA_CurrenciesID"].ToString() });
                }

                return;
            }

            if (e.ButtonClicked)
            {
                DPCCstruct StruceParameters = new DPCCstruct();
                StruceParameters.Date = dateTimePickerTransactionDate.Value;

                FormCurrencies f = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                   MyDORVOTRO_Interface, StruceParameters, MySupplyOperation.OA_CurrenciesID.ToString(),
                    "", "", true);

                if (f.ShowDialog() == DialogResult.OK)
                {
                    // The transaction date is copied to DocumentDate before the currency ID is
                    // set. The rate box is then filled from the operation's Rate.
                    MySupplyOperation.DocumentDate = dateTimePickerTransactionDate.Value;
                    MySupplyOperation.OA_CurrenciesID = f.SelectedID;
                    oucComboButtonCurrency.textBox1.Text = MySupplyOperation.Currency;
                    oucNumericTextBoxRate.numericTextBox1.Text = MySupplyOperation.Rate.ToString();

                    // if we selected RegisterCurrency
                    if (MySupplyOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                    {
                        checkBoxIsRateFixed.Checked = false;
                        oucNumericTextBoxRate.numericTextBox1.Text = "1";
                        checkBoxIsRateFixed.Enabled = false;
                        labelRate.Enabled = false;
                        oucNumericTextBoxRate.Enabled = false;
                    }
                    else
                    {
                        checkBoxIsRateFixed.Enabled = true;

                        // For any other currency, the fixed-rate box becomes usable, but the rate
                        // field is editable only while the box is checked.
                        if (checkBoxIsRateFixed.Checked)
                        {
                            labelRate.Enabled = true;
                            oucNumericTextBoxRate.Enabled = true;
                        }
                        else
                        {
                            labelRate.Enabled = false;
                            oucNumericTextBoxRate.Enabled = false;
                        }
                    }

                    ShowReflectionWarning(true);
                    // The grid is repainted so its cells are redrawn after the currency change.
                    dataTreeGridViewItems.treeGridView1.Refresh();
                }
            }
            else
            {
                // Return or Tab takes the currency ID from the combo's Tag and applies the same
                // date, rate and register-currency steps as a button pick.
                if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                {
                    MySupplyOperation.DocumentDate = dateTimePickerTransactionDate.Value;
                    MySupplyOperation.OA_CurrenciesID = MyORIS_Tools.GetIntValue(oucComboButtonCurrency.Tag);
                    oucNumericTextBoxRate.numericTextBox1.Text = MySupplyOperation.Rate.ToString();

                    // if we selected RegisterCurrency
                    if (MySupplyOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                    {
                        checkBoxIsRateFixed.Checked = false;
                        oucNumericTextBoxRate.numericTextBox1.Text = "1";
                        checkBoxIsRateFixed.Enabled = false;
                        labelRate.Enabled = false;
                        oucNumericTextBoxRate.Enabled = false;
                    }
                    else
                    {
                        checkBoxIsRateFixed.Enabled = true;

                        if (checkBoxIsRateFixed.Checked)
                        {
                            labelRate.Enabled = true;
                            oucNumericTextBoxRate.Enabled = true;
                        }
                        else
                        {
                            labelRate.Enabled = false;
                            oucNumericTextBoxRate.Enabled = false;
                        }
                    }

                    ShowReflectionWarning(true);
                    dataTreeGridViewItems.treeGridView1.Refresh();
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonCurrency.textBox1.Text = MySupplyOperation.Currency;
                }
                // Every key press that reaches this branch ends with the combo text reset to the
                // operation's stored currency code.
                oucComboButtonCurrency.textBox1.Text = MySupplyOperation.Currency;
            }
            return;
        }

        /// <summary>
        /// For every grid row, writes OA_ItemsID back to itself and then puts back the Unit read
        /// beforehand. Assigning a DataRow column raises the table's column-change events even for
        /// an equal value. Any change to Unit made during that assignment is overwritten by the
        /// saved value.
        /// </summary>
        private void RecalculateSalePrice()
        {
            string datarowUnit;

            foreach (DataRow MyDataRow in dataTreeGridViewItems.SourceDataTable.Rows)
            {
                datarowUnit = MyDataRow["Unit"].ToString();

                MyDataRow["OA_ItemsID"] = MyDataRow["OA_ItemsID"];
                MyDataRow["Unit"] = datarowUnit;
            }
        }
        #endregion

        #region isRateFixed and Rate
        /// <summary>
        /// Enables the rate field and its label only while the rate is fixed. It then stores the
        /// flag and shows the operation's resulting Rate.
        /// </summary>
        private void checkBoxIsRateFixed_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIsRateFixed.Checked)
            {
                oucNumericTextBoxRate.Enabled = true;
                labelRate.Enabled = true;
            }
            else
            {
                oucNumericTextBoxRate.Enabled = false;
                labelRate.Enabled = false;
            }

            MySupplyOperation.IsRateFixed = checkBoxIsRateFixed.Checked;
            oucNumericTextBoxRate.numericTextBox1.Text = MySupplyOperation.Rate.ToString();
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// Copies a typed rate into MySupplyOperation.Rate. Nothing is done before the form is
        /// activated, for a value read as 0, for a change that carries Keys.None, or when the
        /// value, read with 8 decimal places, equals the current Rate.
        /// </summary>
        private void oucNumericTextBoxRate_OUCNumericTextBoxChanged(object sender, OUCNumericTextBoxEventArgs e)
        {
            if (FormAlreadyActivated == false)
                return;

            if (MyORIS_Tools.GetDoubleValue(e.NumericTextBoxValue, 8) == 0)
                return;

            if (e.PressedKey == Keys.None)
                return;

            if (MySupplyOperation.Rate != MyORIS_Tools.GetDoubleValue(e.NumericTextBoxValue, 8))
            {
                MySupplyOperation.Rate = MyORIS_Tools.GetDoubleValue(e.NumericTextBoxValue, 8);

                ShowReflectionWarning(true);
            }
        }
        #endregion

        #region toolStripButtonShowItemBalance
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            ShowItemBalance_Form();
        }
        #endregion

        #region dataTreeGridViewItems_ComboBoxButtonClick

        /// <summary>
        /// Rebuilds the drop-down of a grid combo cell each time its button is clicked. Each entry
        /// reads "index - name" for indexes 0 to 2, for example "1 - " + ItemTypes[1]. Columns
        /// other than these two keep their items.
        /// </summary>
        private void dataTreeGridViewItems_ComboBoxButtonClick(object sender, ComboBoxButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                //To VAT rate item ComboBox
                case "RS item VAT type":
                    e.CellComboBox.Items.Clear();
                    e.CellComboBox.Items.Add("0 - " + VATTypesItem[0]);
                    e.CellComboBox.Items.Add("1 - " + VATTypesItem[1]);
                    e.CellComboBox.Items.Add("2 - " + VATTypesItem[2]);
                    break;
                //Item type
                case "Item type":
                    e.CellComboBox.Items.Clear();
                    e.CellComboBox.Items.Add("0 - " + ItemTypes[0]);
                    e.CellComboBox.Items.Add("1 - " + ItemTypes[1]);
                    e.CellComboBox.Items.Add("2 - " + ItemTypes[2]);
                    break;
            }
        }

        #endregion

        #region Paint
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        #endregion

        #region Panel events

        #region tabPageAccounting
        #region buttonRelatedDependindTransactions_Click
        /// <summary>
        /// Copies the current document number, date and comment into the transaction links before
        /// the modeless links form opens, so the form starts from what the user sees. The form's
        /// changes come back through TransactionLinksEventHandler.
        /// </summary>
        private void buttonRelatedDependindTransactions_Click(object sender, EventArgs e)
        {
            MySupplyOperation.BOTransaction.TransactionLinks.TransactionDocumentNumber = textBoxDocumentNumber.Value.ToString();
            MySupplyOperation.BOTransaction.TransactionLinks.TransactionDate = this.dateTimePickerTransactionDate.Value;
            MySupplyOperation.BOTransaction.TransactionLinks.TransactionComment = oucComboButtonComment.textBox1.Text;

            FormTransactionLinks f = new FormTransactionLinks(MySupplyOperation.BOTransaction.TransactionLinks, ActiveDatabase, MyDORVOTRO_Interface);
            {
                f.GetTransactionLinks += new GetTransactionLinksEventHandler(TransactionLinksEventHandler);
                f.Show();
            }
        }

        private void TransactionLinksEventHandler(object selder, GetTransactionLinksEventArgs e)
        {
            // A change in the links form makes this form dirty, then focus returns to this form.
            _dirtyTracker.IsDirty = _dirtyTracker.IsDirty || e.IsDirty;
            this.Activate();
        }

        #endregion
        #endregion

        /// <summary>
        /// Stores a newly chosen sale price type and repaints the grid. It does nothing before the
        /// form is activated or when the chosen value equals the stored one.
        /// </summary>
        private void comboBoxSalePriceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FormAlreadyActivated == false)
                return;

            if (MySupplyOperation.OA_SalePriceTypesID != MyORIS_Tools.GetIntValue(comboBoxSalePriceType.SelectedValue.ToString()))
            {
                MySupplyOperation.OA_SalePriceTypesID = MyORIS_Tools.GetIntValue(comboBoxSalePriceType.SelectedValue.ToString());
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                ShowReflectionWarning(true);
                dataTreeGridViewItems.treeGridView1.Refresh();
            }
        }
        #endregion

        #endregion
    }
}
