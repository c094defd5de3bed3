/*
 * Handles the item, account, balance and stock actions of the return-to-supplier edit form, and
 * releases the form's objects when it closes. Most handlers work on rows of the return's ItemsView
 * table. The item grid shows this table through its SourceDataTable, and the handlers find rows by
 * the selected row indexes. After a change they refresh the grid, set the dirty tracker and call
 * ShowReflectionWarning. Lookups open FormAccountBalances, FormItemsBalances or FormAccounts, and
 * the chosen IDs come back through event handlers that copy parent accounts or stock quantities
 * into the rows. The business objects held in fields are reused across calls and disposed in
 * FormClosed.
 */
namespace JaldaDor
{
    using SolteLix;
    using VELVETRO;
    using OA_BusinessObject;
    using OA_InterfaceOptions;
    using GalmeBex;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.Resources;
    using System.Windows.Forms;

    public partial class FormReturnToSupplierOperationUpdate : Form
    {
        /// <summary>
        /// Creates catalogue records for selected rows that are not yet linked. A row qualifies
        /// when its OA_ItemsID parses to 0 and its supplier code, name and unit are all non-blank.
        /// The row's Item type picks what is created: 0 makes an item, 1 a fixed asset and 2 a
        /// service. The new ID, code, name and unit are then written back into the row. Rows with
        /// any other type, or whose AddNew or Update returns false, keep a zero ID.
        /// </summary>
        private void toolStripButton31_Click(object sender, EventArgs e)
        {
            int[] numArray = this.dataTreeGridViewItems.GetSelectedRowIndexes();
            // CheckSelectedRows is consulted before any row is touched, and a false result ends
            // the handler with nothing changed.
            if (!this.CheckSelectedRows())
            {
                return;
            }
            // flag is set once any row passes all three blank checks, even if creating its record
            // fails later, and it decides whether the grid is refreshed.
            bool flag = false;
            if (numArray.Length > 0)
            {
                for (int i = 0; i < numArray.Length; i++)
                {
                    // A row that already has a non-zero item ID is linked already and is passed
                    // over.
                    int intValue = this.MyORIS_Tools.GetIntValue(this.dataTreeGridViewItems.SourceDataTable.Rows[numArray[i]]["OA_ItemsID"].ToString());
                    if (intValue == 0)
                    {
                        string text = this.dataTreeGridViewItems.SourceDataTable.Rows[numArray[i]]["Supplier item code"].ToString().Trim();
                        if (text != "")
                        {
                            string text2 = this.dataTreeGridViewItems.SourceDataTable.Rows[numArray[i]]["Supplier item name"].ToString().Trim();
                            if (text2 != "")
                            {
                                string text3 = this.dataTreeGridViewItems.SourceDataTable.Rows[numArray[i]]["Supplier item unit"].ToString().Trim();
                                if (text3 != "")
                                {
                                    flag = true;
                                    // Errors left over from earlier rows are cleared, so any
                                    // failure reported for this row is its own.
                                    this.ActiveDatabase.ErrorClear();
                                    int num4 = this.MyORIS_Tools.GetIntValue(this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Item type"].ToString());
                                    switch (num4)
                                    {
                                        case 0:
                                            // If the new item cannot be started, the switch is
                                            // left and the row keeps its zero ID.
                                            if (!this.MyItem.AddNew(this.ActiveDatabase))
                                            {
                                                break;
                                            }
                                            this.MyItem.Code = text;
                                            this.MyItem.Name = text2;
                                            // The supplier unit text is looked up as a stock unit.
                                            // If none exists, a unit with that text and an empty
                                            // comment is created and its ID is used. For example,
                                            // an unknown unit 'kg' becomes a new 'kg' stock unit
                                            // before the item is saved.
                                            if (!this.MyStockUnit.Get(text3, this.ActiveDatabase, true))
                                            {
                                                this.ActiveDatabase.ErrorClear();
                                                this.MyStockUnit.AddNew(this.ActiveDatabase);
                                                this.MyStockUnit.Unit = text3;
                                                this.MyStockUnit.Comment = "";
                                                this.MyStockUnit.Update();
                                            }
                                            this.MyItem.OA_StockUnitsID = this.MyStockUnit.ID;
                                            // The row's parent account becomes the new item's
                                            // account.
                                            this.MyItem.OA_AccountsID = this.MyORIS_Tools.GetIntValue(this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["OA_AccountsID"].ToString());
                                            if (!this.MyItem.Update())
                                            {
                                                break;
                                            }
                                            // The new ID and the item's stored code, name and unit
                                            // are written back only after Update succeeds, and the
                                            // non-zero ID makes a later run skip this row.
                                            this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["OA_ItemsID"] = this.MyItem.ID;
                                            this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Code"] = this.MyItem.Code;
                                            this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Item"] = this.MyItem.Name;
                                            this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Unit"] = this.MyItem.Unit;
                                            break;

                                        case 1:
                                            // Same steps as for an item, except that the row's
                                            // account goes to the fixed asset's balance cost
                                            // parent account.
                                            if (!this.MyFixedAsset.AddNew(this.ActiveDatabase))
                                            {
                                                break;
                                            }
                                            this.MyFixedAsset.Code = text;
                                            this.MyFixedAsset.Name = text2;
                                            if (!this.MyStockUnit.Get(text3, this.ActiveDatabase, true))
                                            {
                                                this.ActiveDatabase.ErrorClear();
                                                this.MyStockUnit.AddNew(this.ActiveDatabase);
                                                this.MyStockUnit.Unit = text3;
                                                this.MyStockUnit.Comment = "";
                                                this.MyStockUnit.Update();
                                            }
                                            this.MyFixedAsset.OA_StockUnitsID = this.MyStockUnit.ID;
                                            this.MyFixedAsset.BalanceCostParentAccountOA_AccountsID = this.MyORIS_Tools.GetIntValue(this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["OA_AccountsID"].ToString());
                                            if (!this.MyFixedAsset.Update())
                                            {
                                                break;
                                            }
                                            this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["OA_ItemsID"] = this.MyFixedAsset.ID;
                                            this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Code"] = this.MyFixedAsset.Code;
                                            this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Item"] = this.MyFixedAsset.Name;
                                            this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Unit"] = this.MyFixedAsset.Unit;
                                            break;

                                        case 2:
                                            // Services follow the same sequence, using nested ifs
                                            // in place of early breaks.
                                            if (this.MyService.AddNew(this.ActiveDatabase))
                                            {
                                                this.MyService.Code = text;
                                                this.MyService.Name = text2;
                                                if (!this.MyStockUnit.Get(text3, this.ActiveDatabase, true))
                                                {
                                                    this.ActiveDatabase.ErrorClear();
                                                    this.MyStockUnit.AddNew(this.ActiveDatabase);
                                                    this.MyStockUnit.Unit = text3;
                                                    this.MyStockUnit.Comment = "";
                                                    this.MyStockUnit.Update();
                                                }
                                                this.MyService.OA_StockUnitsID = this.MyStockUnit.ID;
                                                this.MyService.OA_AccountsID = this.MyORIS_Tools.GetIntValue(this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["OA_AccountsID"].ToString());
                                                if (this.MyService.Update())
                                                {
                                                    this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["OA_ItemsID"] = this.MyService.ID;
                                                    this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Code"] = this.MyService.Code;
                                                    this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Item"] = this.MyService.Name;
                                                    this.MyReturnToSupplier.ItemsView.Rows[numArray[i]]["Unit"] = this.MyService.Unit;
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (flag)
            {
                this.dataTreeGridViewItems.Refresh();
            }
        }

        /// <summary>
        /// Loads the cost centre by ID and acts only when it has a non-empty address. The receiver
        /// address becomes 'City, Address', or just the address when the city is blank; for
        /// example, city 'A' and address 'B 1' give 'A, B 1'. The handler then switches to the
        /// second tab, focuses the cost centre box and tells the user the address was changed.
        /// </summary>
        private void SetCostCentreAddress(int CostCentreID)
        {
            CostCentre centre = new CostCentre();
            centre.GetByID(CostCentreID, this.ActiveDatabase, true);
            if (centre.Address != "")
            {
                this.oucComboButtonReceiverAddress.textBox1.Text = (string.IsNullOrWhiteSpace(centre.CityName) ? "" : (centre.CityName + ", ")) + centre.Address;
                this.tabControl1.SelectedIndex = 1;
                this.oucComboButtonCostCentre.Focus();
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, "Attention!", this.MyVELVETRO_Tools.TranslateString("<T>Receiver address</T> <T>was changed!</T>", this.LocRM, "", ""), "JaldaDor", base.Name + "-CostCentreAddress", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Shows balances for every account linked to the return's seller. Nothing opens when
        /// SellerID is 0 or the query finds no accounts.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (this.MyReturnToSupplier.SellerID != 0)
            {
                DataTable dataTable = new DataTable();
                this.MyORIS_Tools.FillDataTableFromDatabase("SELECT Account FROM OA_Accounts WHERE OA_DebitorCreditorID = " + this.MyReturnToSupplier.SellerID, dataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
                if (dataTable.Rows.Count != 0)
                {
                    string text = "";
                    // The account numbers are joined with commas, so rows 2311 and 2312 give
                    // '2311,2312', and that string is passed to FormAccountBalances.
                    foreach (DataRow row in dataTable.Rows)
                    {
                        text = text + (text == "" ? "" : ",") + row[0];
                    }
                    DPCCstruct dpccstruct = new DPCCstruct();
                    // Balances are taken at the date in the transaction date picker.
                    dpccstruct.Date = this.dateTimePickerTransactionDate.Value;
                    FormAccountBalances balances = new FormAccountBalances(OAFormShowModeENUM.Show, this.ActiveDatabase, this.MyORIS_Interface, dpccstruct, -1, text, this.MyReturnToSupplier.ID, false, true, false, "");
                    // The balances window is modeless, so the user's choice arrives later through
                    // GetAccAccountFromBalances.
                    balances.GetAccountBalancesID += new GetAccountBalancesIDEventHandler(this.GetAccAccountFromBalances);
                    balances.Owner = this;
                    balances.Show();
                }
            }
        }

        /// <summary>
        /// Runs when the balances window reports OK and uses only the first returned account ID.
        /// That account's ParentID is read, and if it differs from the return's parent account of
        /// supplier, the fourth tab is shown and the new parent is stored. The combo text and name
        /// label are then refreshed, the box's alarm is set and the reflection warning is raised.
        /// An unchanged parent leaves the form as it is.
        /// </summary>
        private void GetAccAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
        {
            if (e.OKClicked)
            {
                string[] strArray = e.IDValue.Split(new char[] { ',' });
                if (strArray.Length != 0)
                {
                    string value = this.MyORIS_Tools.GetValue("[ParentID]", "[OA_Accounts]", "[OA_AccountsID]=" + this.MyORIS_Tools.GetIntValue(strArray[0]), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
                    if (this.MyReturnToSupplier.OA_ParentAccountOfSupplierID != this.MyORIS_Tools.GetIntValue(value))
                    {
                        this.tabControl1.SelectedIndex = 3;
                        this.tabControl1.Refresh();
                        this.MyReturnToSupplier.OA_ParentAccountOfSupplierID = this.MyORIS_Tools.GetIntValue(value);
                        this.oucComboButtonParentAccountofSupplier.textBox1.Text = this.MyReturnToSupplier.ParentAccountOfSupplier;
                        this.oucComboButtonParentAccountofSupplier.AlarmIsReaqired(true);
                        this.LabelParentAccountOfSupplier.Text = this.MyORIS_Tools.GetStringValue(this.MyORIS_Tools.GetValue("[Name]", "[OA_Accounts]", "[OA_AccountsID]=" + this.MyReturnToSupplier.OA_ParentAccountOfSupplierID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null));
                        this.ShowReflectionWarning(true);
                    }
                }
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.ShowItemBalance_Form();
        }

        /// <summary>
        /// Opens account balances, with stock values, for the item in the current grid row.
        /// Accounts are found by the row's OA_ItemsID. If there are none, a message names the row's
        /// code and item. Otherwise the account numbers are comma-joined as in button2_Click, and
        /// the choice returns through GetItemAccountFromBalances.
        /// </summary>
        private void ShowItemBalance_Form()
        {
            this.dataTreeGridViewItems.CloseAllVELVETRO();
            // Nothing opens when the grid has no current row (index -1).
            if (this.dataTreeGridViewItems.CurrentRowIndex != -1)
            {
                DataTable dataTable = new DataTable();
                this.MyORIS_Tools.FillDataTableFromDatabase("SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID] = " + this.MyORIS_Tools.GetIntValue(this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_ItemsID"].ToString()), dataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
                if (dataTable.Rows.Count == 0)
                {
                    this.MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, "Attention!", "<T>Item</T> [" + this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Code"].ToString() + "] " + this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Item"].ToString() + "\n<T>No account could be found in the chart of accounts for selected item!</T>", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    string text = "";
                    foreach (DataRow row in dataTable.Rows)
                    {
                        text = text + (text == "" ? "" : ",") + row[0];
                    }
                    DPCCstruct dpccstruct = new DPCCstruct();
                    // Unlike the seller lookup, this one asks for stock values as well.
                    dpccstruct.ShowStockValues = true;
                    dpccstruct.Date = this.dateTimePickerTransactionDate.Value;
                    FormAccountBalances balances = new FormAccountBalances(OAFormShowModeENUM.Show, this.ActiveDatabase, this.MyORIS_Interface, dpccstruct, -1, text, this.MyReturnToSupplier.ID, false, true, false, "");
                    balances.GetAccountBalancesID += new GetAccountBalancesIDEventHandler(this.GetItemAccountFromBalances);
                    balances.Owner = this;
                    balances.Show();
                }
            }
        }

        /// <summary>
        /// Loads the first chosen account. If it loads and its parent differs from the current
        /// row's OA_AccountsID, the parent ID and its number go into that row, the grid is
        /// refreshed, the form is marked dirty and the warning is raised. The current row index is
        /// read when the callback runs, not when the window was opened.
        /// </summary>
        private void GetItemAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
        {
            if (e.OKClicked)
            {
                string[] strArray = e.IDValue.Split(new char[] { ',' });
                if (strArray.Length != 0)
                {
                    if (this.MyAccount.Get(this.MyORIS_Tools.GetIntValue(strArray[0]), this.ActiveDatabase, true) && (this.MyAccount.AccountParentID != this.MyORIS_Tools.GetIntValue(this.MyReturnToSupplier.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"].ToString())))
                    {
                        this.MyReturnToSupplier.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"] = this.MyAccount.AccountParentID;
                        this.MyReturnToSupplier.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Register parent account"] = this.MyAccount.ParentAccountNumber;
                        this.dataTreeGridViewItems.Refresh();
                        this._dirtyTracker.IsDirty = true;
                        this.ShowReflectionWarning(true);
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick one account in a modal FormAccounts dialog, which starts from the
        /// first selected row's account. That account is then assigned as register parent account
        /// to every selected row. The criteria XML limits the list to accounts with neither an item
        /// nor a debtor/creditor link. Cancelling the dialog changes nothing.
        /// </summary>
        private void toolStripButtonSetAccount_Click_1(object sender, EventArgs e)
        {
            this.dataTreeGridViewItems.CloseAllVELVETRO();
            int num = 0;
            int num2 = 0;
            string str = "";
            int[] selectedRowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
            if ((selectedRowIndexes != null) && (selectedRowIndexes.Length != 0))
            {
                FormAccounts accounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyORIS_Interface, this.MyReturnToSupplier.ItemsView.Rows[selectedRowIndexes[0]]["OA_AccountsID"].ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
                if (accounts.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Only the first chosen ID is used, and its account number is fetched to show in
                // the Register parent account column.
                string[] strArray2 = accounts.SelectedIDs.Split(new char[] { ',' });
                if (strArray2.Length >= 0)
                {
                    num2 = this.MyORIS_Tools.GetIntValue(strArray2[0]);
                    str = this.MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + this.MyORIS_Tools.GetIntValue(strArray2[0]), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
                }
                // Rows already on that account are left alone, so the dirty flag is set only when
                // at least one row really changes.
                for (num = 0; num < selectedRowIndexes.Length; num++)
                {
                    if (this.MyORIS_Tools.GetIntValue(this.MyReturnToSupplier.ItemsView.Rows[selectedRowIndexes[num]]["OA_AccountsID"].ToString()) != num2)
                    {
                        this.MyReturnToSupplier.ItemsView.Rows[selectedRowIndexes[num]]["OA_AccountsID"] = num2;
                        this.MyReturnToSupplier.ItemsView.Rows[selectedRowIndexes[num]]["Register parent account"] = str;
                        this._dirtyTracker.IsDirty = true;
                    }
                }
                // The warning and the refresh happen whether or not a row changed, and the current
                // cell then moves to the Register parent account column of the current row.
                this.ShowReflectionWarning(true);
                this.dataTreeGridViewItems.Refresh();
                this.dataTreeGridViewItems.SetCurrentCell(this.dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index, this.dataTreeGridViewItems.CurrentRowIndex);
            }
        }

        /// <summary>
        /// Deleting an item row changes the document, so the reflection warning is raised.
        /// </summary>
        private void dataTreeGridViewItems_AfterDelete(object sender, AfterDeleteArgs e)
        {
            this.ShowReflectionWarning(true);
        }

        /// <summary>
        /// Recomputes the grid warning text each time the current row changes. The text is first
        /// cleared, then set to a translated message when the supplier unit is filled and differs
        /// from the row's unit; for example, 'pcs' against 'box' shows '[pcs] &lt;&gt; [box]'.
        /// ShowReflectionWarning is called with false here, whereas the editing handlers pass true.
        /// Nothing happens while there is no source table or current row.
        /// </summary>
        private void dataTreeGridViewItems_SelectionChanged(object sender, EventArgs e)
        {
            if ((this.dataTreeGridViewItems.SourceDataTable != null) && (this.dataTreeGridViewItems.CurrentRowIndex != -1))
            {
                this.WarningTextGridSelectionChanged = "";
                DataGridViewRow row = this.dataTreeGridViewItems.treeGridView1.Rows[this.dataTreeGridViewItems.CurrentRowIndex];
                if ((row.Cells["Supplier item unit"].Value.ToString() != "") && (row.Cells["Unit"].Value.ToString() != row.Cells["Supplier item unit"].Value.ToString()))
                {
                    this.WarningTextGridSelectionChanged = this.MyVELVETRO_Tools.TranslateString("<T>[Unit] is diffetent of [Supplier item unit]!</T> [" + row.Cells["Unit"].Value.ToString() + "] <> [" + row.Cells["Supplier item unit"].Value.ToString() + "]", this.MyORIS_Interface, "JaldaDor");
                }
                this.ShowReflectionWarning(false);
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.ShowAllItemBalance_Form();
        }

        /// <summary>
        /// Opens a modal item balances dialog with stock values, zero results hidden, the
        /// transaction date and the return's cost centre as its filter. The chosen items come back
        /// through GettingItemsBalancesItemsID.
        /// </summary>
        private void ShowAllItemBalance_Form()
        {
            this.dataTreeGridViewItems.CloseAllVELVETRO();
            DPCCstruct dpccstruct = new DPCCstruct();
            dpccstruct.ShowStockValues = true;
            dpccstruct.ShowZeroResults = false;
            dpccstruct.Date = this.dateTimePickerTransactionDate.Value;
            dpccstruct.CostCentreIDs = this.MyReturnToSupplier.OA_CostCentreID.ToString();
            dpccstruct.ShowZeroResults = false;
            FormItemsBalances balances = new FormItemsBalances(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyORIS_Interface, dpccstruct, "", "", "[Item type]", true, false, false);
            balances.GetItemsBalancesItemsID += new GetItemsBalancesItemsIDEventHandler(this.GettingItemsBalancesItemsID);
            balances.ShowDialog();
        }

        /// <summary>
        /// After OK, adds one new ItemsView row for each chosen ID that is found in
        /// e.ItemsBalances. Each new row gets the item ID, the stock unit and the stock figure as
        /// its quantity. IDs that are not found are skipped, but the grid is still refreshed, the
        /// form marked dirty and the warning raised.
        /// </summary>
        private void GettingItemsBalancesItemsID(object sender, GetItemsBalancesItemsIDEventArgs e)
        {
            if (e.OKClicked)
            {
                string[] strArray = e.IDValues.Split(new char[] { ',' });
                // The progress total counts every returned ID, including the ones that end up
                // skipped.
                this.MyORIS_Interface.ProgressStart(strArray.Length, this.toolStripButton2.ToolTipText);
                for (int i = 0; i < strArray.Length; i++)
                {
                    this.MyORIS_Interface.Progress(-1);
                    int num2 = this.MyORIS_Tools.FindInDataTable(e.ItemsBalances, "OA_ItemsID", strArray[i], 0, false);
                    if (num2 != -1)
                    {
                        DataRow row = this.MyReturnToSupplier.ItemsView.NewRow();
                        // The row is added to the table first and filled afterwards.
                        this.MyReturnToSupplier.ItemsView.Rows.Add(row);
                        row["OA_ItemsID"] = this.MyORIS_Tools.GetIntValue(e.ItemsBalances.Rows[num2]["OA_ItemsID"].ToString());
                        row["OA_StockUnitsID"] = this.MyORIS_Tools.GetDoubleValue(e.ItemsBalances.Rows[num2]["OA_StockUnitsID"].ToString(), 8);
                        row["Quantity"] = this.MyORIS_Tools.GetDoubleValue(e.ItemsBalances.Rows[num2]["Stock"].ToString(), 8);
                    }
                }
                this.dataTreeGridViewItems.Refresh();
                this._dirtyTracker.IsDirty = true;
                this.ShowReflectionWarning(true);
                this.MyORIS_Interface.ProgressFinish();
            }
        }

        /// <summary>
        /// Copies the current document number, date and comment into the transaction links before
        /// opening the links window, so the window sees values that are not yet saved. The window
        /// is modeless and reports back through TransactionLinksEventHandler.
        /// </summary>
        private void buttonRelatedDependindTransactions_Click(object sender, EventArgs e)
        {
            this.MyReturnToSupplier.BOTransaction.TransactionLinks.TransactionDocumentNumber = this.textBoxTransactionDocumentNumber.Text;
            this.MyReturnToSupplier.BOTransaction.TransactionLinks.TransactionDate = this.dateTimePickerTransactionDate.Value;
            this.MyReturnToSupplier.BOTransaction.TransactionLinks.TransactionComment = this.oucComboButtonComment.textBox1.Text;
            FormTransactionLinks links = new FormTransactionLinks(this.MyReturnToSupplier.BOTransaction.TransactionLinks, this.ActiveDatabase, this.MyORIS_Interface);
            links.GetTransactionLinks += new GetTransactionLinksEventHandler(this.TransactionLinksEventHandler);
            links.Show();
        }

        /// <summary>
        /// Adds the links window's dirty flag to this form's own.
        /// </summary>
        private void TransactionLinksEventHandler(object selder, GetTransactionLinksEventArgs e)
        {
            this._dirtyTracker.IsDirty = this._dirtyTracker.IsDirty || e.IsDirty;
            // Once the links window reports, this form is activated again.
            base.Activate();
        }

        /// <summary>
        /// Acts only after the form has been activated. The new date is stored on the return, and
        /// then the document number box and the rate box are refilled from the return's
        /// DocumentNumber and Rate.
        /// </summary>
        private void dateTimePickerTransactionDate_Leave(object sender, EventArgs e)
        {
            if (this.FormAlreadyActivated)
            {
                this.ShowReflectionWarning(true);
                this.MyReturnToSupplier.DocumentDate = this.dateTimePickerTransactionDate.Value;
                this.textBoxDocumentNumber.Value = this.MyReturnToSupplier.DocumentNumber;
                this.oucNumericTextBoxRate.numericTextBox1.Text = this.MyReturnToSupplier.Rate.ToString();
            }
        }

        /// <summary>
        /// Acts only after activation and only when the status really changes; an entry of the
        /// designer's list (kept when FillStatus finds no status rows or fails) has no status ID
        /// and is passed by. Any errors collected while setting it are shown at once.
        /// </summary>
        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.FormAlreadyActivated && this.comboBoxStatus.SelectedValue != null && (this.MyReturnToSupplier.OA_StatusID != this.MyORIS_Tools.GetIntValue(this.comboBoxStatus.SelectedValue.ToString())))
            {
                this.MyReturnToSupplier.OA_StatusID = this.MyORIS_Tools.GetIntValue(this.comboBoxStatus.SelectedValue.ToString());
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, "", true);
            }
        }

        /// <summary>
        /// Clears the list and row snapshot references, then disposes the tools, business objects
        /// and item grid held in fields. The return object is disposed only when
        /// BOReturnToSupplierIsExternal is false.
        /// </summary>
        private void FormReturnToSupplierOperationUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.ListForBrows = null;
            this.RowBeforeUpdate = null;
            this.RowAfterUpdate = null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyORIS_Tools.Dispose();
            if (!this.BOReturnToSupplierIsExternal)
            {
                this.MyReturnToSupplier.Dispose();
            }
            this.MyComments.Dispose();
            this.MyDebitorCreditor.Dispose();
            this.MyItem.Dispose();
            this.MyFixedAsset.Dispose();
            this.MyService.Dispose();
            this.MyAccount.Dispose();
            this.MyCostCentre.Dispose();
            this.MyCostUnit.Dispose();
            this.MyStockUnit.Dispose();
            this.MyTransaction.Dispose();
            this.MyCurrency.Dispose();
            this.MyTools.Dispose();
            this.MyStatus.Dispose();
            this.MyJaldaDorTools.Dispose();
            this.dataTreeGridViewItems.Dispose();
            // A forced garbage collection runs only when the database setting EnableLaunchGCC is
            // exactly the string '1'.
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Every text change is copied to the return at once and raises the reflection warning.
        /// </summary>
        private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            this.MyReturnToSupplier.TransactionDocumentNumber = this.textBoxTransactionDocumentNumber.Text;
            this.ShowReflectionWarning(true);
        }

        /// <summary>
        /// Works only when the managerial accounting licence value is 1. Otherwise an
        /// information-type error with code 51214 is added and shown at once. When licensed, it
        /// walks the selected rows under a progress bar, reassigning each row's OA_CostcentreID
        /// column, and then repaints the tree grid.
        /// </summary>
        private void toolStripButtonSetStock_Click(object sender, EventArgs e)
        {
            if (this.ActiveDatabase.LicenseManagerialAccounting != 1)
            {
                this.ActiveDatabase.ErrorAdd(51214, "", this.toolStripButtonSetStock.ToolTipText, "", ErrorTypeENUM.ErrorType_Information, base.Name, base.Name, "toolStripButtonSetStock_Click", "JaldaDor", 0);
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, "", true);
            }
            else
            {
                int[] selectedRowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                this.MyORIS_Interface.ProgressStart(selectedRowIndexes.Length, this.toolStripButtonSetStock.ToolTipText);
                for (int i = 0; i < selectedRowIndexes.Length; i++)
                {
                    this.MyORIS_Interface.Progress(-1);
                    this.MyReturnToSupplier.ItemsView.Rows[selectedRowIndexes[i]]["OA_CostcentreID"] = this.MyReturnToSupplier.ItemsView.Rows[selectedRowIndexes[i]]["OA_CostcentreID"];
                }
                this.dataTreeGridViewItems.treeGridView1.Refresh();
                this.MyORIS_Interface.ProgressFinish();
            }
        }

        /// <summary>
        /// Does the same row pass as toolStripButtonSetStock_Click, but over every ItemsView row
        /// and without the licence check, with the progress total equal to the row count.
        /// </summary>
        private void ResetStock()
        {
            this.MyORIS_Interface.ProgressStart(this.MyReturnToSupplier.ItemsView.Rows.Count, this.toolStripButtonSetStock.ToolTipText);
            for (int i = 0; i < this.MyReturnToSupplier.ItemsView.Rows.Count; i++)
            {
                this.MyORIS_Interface.Progress(-1);
                this.MyReturnToSupplier.ItemsView.Rows[i]["OA_CostcentreID"] = this.MyReturnToSupplier.ItemsView.Rows[i]["OA_CostcentreID"];
            }
            this.dataTreeGridViewItems.treeGridView1.Refresh();
            this.MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// The designer's component container is disposed only on an explicit dispose, and the base
        /// form is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
