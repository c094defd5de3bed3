/*
 * Builds the accounting entries for a supply document in BOTransaction.EntriesListView from the
 * rows of ItemsView. CreateTransactionEntries first validates the document, clears the entry list
 * and copies header fields, then makes one pass over every item row to total amount, VAT, excise
 * and free-supply values and to fill two grouping tables. From those totals it writes the buyer
 * debit, the income, VAT and excise credits and the free-supply reversal. It then adds stock
 * credits for rows of item type 0 and write-off entries for rows of item type 1, using account
 * balances read through MyAccountBalances. The finished list goes to
 * BOTransaction.CorrectDisbalanceAndCheckProperties.
 */
namespace OA_BusinessObject
{
    using GalmeBex;
    using System;
    using System.Data;

    public partial class SupplyOperation : IDisposable
    {
        public bool CreateTransactionEntries()
        {
            // The && short-circuits, so CheckCostOfGoods runs only when CheckInputsForTransaction
            // passes. On false the method returns before the entry list or transaction header is
            // touched.
            if (!(CheckInputsForTransaction() && CheckCostOfGoods()))
            {
                return false;
            }
            // totalAmount, totalVAT and totalExcise add up every item row, free or not, and later
            // become the buyer debit and the VAT and excise credits.
            var totalAmount = 0.0;
            var rowIncome = 0.0;
            var freeSupplyTotal = 0.0;
            var totalVAT = 0.0;
            var totalExcise = 0.0;
            var itemVATType = 0;
            var itemAccountID = 0;
            // Per-row income is passed to FillIncomeAccs, which fills this table. Each row it
            // holds later becomes one credit entry, so how FillIncomeAccs groups rows decides how
            // many income entries appear.
            var incomeAccounts = new DataTable();
            incomeAccounts.Columns.Add("OA_AccountsID", typeof(int));
            incomeAccounts.Columns.Add("OA_CostCentreID", typeof(int));
            incomeAccounts.Columns.Add("OA_CostUnitID", typeof(int));
            incomeAccounts.Columns.Add("IncomeValue", typeof(double));
            // Filled by FillFreeSupplyAccs for free-supply rows only. Each row becomes one debit
            // to the free-supply expense account.
            var freeSupplyAccounts = new DataTable();
            freeSupplyAccounts.Columns.Add("OA_CostCentreID", typeof(int));
            freeSupplyAccounts.Columns.Add("OA_CostUnitID", typeof(int));
            freeSupplyAccounts.Columns.Add("FreeValue", typeof(double));
            // DataTable.Clear removes all rows. The buyer entry below is then written through
            // Rows[0], which relies on the list being empty at that point.
            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                BOTransaction.EntriesListView.Clear();
            }
            // The column is added only when missing, so repeated calls on the same BOTransaction
            // do not try to add it twice.
            if (!BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(int));
            }
            ReasignSequenceNumberSequenceNumber();
            // The transaction header is set from the document before any entry rows are written.
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = DocumentComment.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;
            // Every ItemsView row is visited here regardless of item type, so fixed-asset and
            // goods rows both feed the totals and the income table.
            for (var i = 0; i < ItemsView.Rows.Count; i++)
            {
                totalAmount += MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8);
                totalVAT += MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8);
                totalExcise += MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString(), 8);
                // Net income for the row is the gross amount less VAT and excise. For example, 120
                // - 20 - 0 gives 100. This value is reassigned for each row, while totalAmount,
                // totalVAT and totalExcise are running totals.
                rowIncome = (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8) - MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8)) - MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString(), 8);
                itemVATType = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item VAT type"].ToString());
                // A free-supply row still goes through FillIncomeAccs below, so its income is
                // credited as usual. For example, a free row of 120 with 20 VAT adds 120 to the
                // buyer debit and 100 of income, and later the 120 is credited back to the buyer
                // and debited to expense.
                if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Free supply"].ToString()))
                {
                    freeSupplyTotal += MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8);
                    FillFreeSupplyAccs(freeSupplyAccounts, MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8), MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()), ActiveDatabase.OA_CostUnitID);
                }
                FillIncomeAccs(incomeAccounts, rowIncome, MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8), itemVATType, MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()), MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()));
            }
            // The buyer account is looked up as a DebitorCreditor sub-account of
            // _OA_ParentForBuyerAccountsID for BuyerID. The same ID is reused for the free-supply
            // credit further down.
            var row = BOTransaction.EntriesListView.NewRow();
            var buyerAccId = MyAccount.GetAccountByParent(_OA_ParentForBuyerAccountsID, AccountCategoryENUM.DebitorCreditor, BuyerID, ActiveDatabase, true, false);
            BOTransaction.EntriesListView.Rows.Add(row);
            // Entries that do not come from a single item row get -1 here. Item and fixed-asset
            // entries take the row's SequenceNumber instead.
            BOTransaction.EntriesListView.Rows[0]["ManagerialSequenceNumber"] = -1;
            BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = buyerAccId;
            BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = OA_CostCentreID;
            BOTransaction.EntriesListView.Rows[0]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
            BOTransaction.EntriesListView.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            // The buyer is debited the gross sum of all rows. For example, rows of 120 (VAT 20)
            // and 60 (VAT 10) give a debit of 180, against which the income credits and the VAT
            // credit of 30 are built from the same row figures.
            BOTransaction.EntriesListView.Rows[0]["Debit amount"] = totalAmount;
            // The rate fields are set only when the document has a fixed rate. The same check is
            // repeated for each entry written from the document totals.
            if (_IsRateFixed)
            {
                BOTransaction.EntriesListView.Rows[0]["Is rate fixed"] = true;
                BOTransaction.EntriesListView.Rows[0]["Rate"] = _Rate;
            }
            // One credit entry per grouped income row, carrying that row's account, cost centre
            // and cost unit.
            foreach (DataRow incomeRow in incomeAccounts.Rows)
            {
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = incomeRow["OA_AccountsID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = incomeRow["OA_CostCentreID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = incomeRow["OA_CostUnitID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = incomeRow["IncomeValue"];
                if (_IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
            }
            // The VAT entry is written only when the total is positive, so a zero or negative
            // total produces no VAT credit at all.
            if (totalVAT > 0.0)
            {
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableVATAccountsID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = totalVAT;
                if (_IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
            }
            // Excise follows the same rule as VAT: a credit to OA_PayableExciseAccountsID only
            // when the total is above zero.
            if (totalExcise > 0.0)
            {
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableExciseAccountsID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = totalExcise;
                if (_IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
            }
            // The free-supply expense rows come from freeSupplyAccounts. FillFreeSupplyAccs receives the
            // database cost unit rather than the row's cost unit.
            if (freeSupplyTotal > 0.0)
            {
                // Credits the buyer with the total free-supply amount, offsetting that part of the
                // buyer debit written in the first entry, and flags the entry as Main entry.
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = buyerAccId;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = freeSupplyTotal;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                if (_IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
                // Each grouped free-supply row is debited to _OA_ExpenseAccountForFreeSupplyID
                // with its own cost centre and cost unit.
                foreach (DataRow freeSupplyRow in freeSupplyAccounts.Rows)
                {
                    row = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(row);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_ExpenseAccountForFreeSupplyID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = freeSupplyRow["OA_CostCentreID"];
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = freeSupplyRow["OA_CostUnitID"];
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = freeSupplyRow["FreeValue"];
                    if (_IsRateFixed)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                    }
                }
            }
            // These three are passed by ref to PrevExpenceAccountIsDiff, which compares against
            // and updates them. They start at 0 and carry over from one goods row to the next.
            var accountID = 0;
            var costCentreID = 0;
            var costUnitID = 0;
            // Only goods rows, item type 0, get stock credit entries here. Fixed assets, item type
            // 1, are handled below.
            var rows = ItemsView.Select("[Item type]=0 ");
            for (var j = 0; j < rows.Length; j++)
            {
                // When PrevExpenceAccountIsDiff returns true, a Main entry row with the tracked
                // account, cost centre and cost unit is added in the register currency, with no
                // amount set. The item entries that follow sit under it until the next change.
                if (PrevExpenceAccountIsDiff(MyORIS_Tools.GetIntValue(rows[j]["OA_AccountsIDExpenseAccount"].ToString()), MyORIS_Tools.GetIntValue(rows[j]["OA_CostCentreID"].ToString()), MyORIS_Tools.GetIntValue(rows[j]["OA_CostUnitID"].ToString()), ref accountID, ref costCentreID, ref costUnitID))
                {
                    row = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(row);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = accountID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = costCentreID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = costUnitID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                }
                // Each goods row gets its own credit entry tied to the item through its
                // SequenceNumber.
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyORIS_Tools.GetIntValue(rows[j]["SequenceNumber"].ToString());
                // The stock account is the Item-category sub-account for OA_ItemsID under the
                // row's OA_AccountsID parent.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(rows[j]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(rows[j]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                // The cost centre comes from the value tracked through PrevExpenceAccountIsDiff,
                // not read directly from this row, while the cost unit is the database one.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = costCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyORIS_Tools.GetDoubleValue(rows[j]["OA_StockUnitsID"].ToString(), 8);
                // Only quantities are set on this entry, not amounts.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = MyORIS_Tools.GetDoubleValue(rows[j]["Quantity"].ToString(), 8);
                // Credit stock in the register unit is filled only for items with a double
                // registration unit.
                if (MyORIS_Tools.GetBooleanValue(rows[j]["Has a double registration unit"].ToString()))
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit stock"] = MyORIS_Tools.GetDoubleValue(rows[j]["Quantity in register unit"].ToString(), 8);
                }
            }
            // Fixed-asset rows are written off at their booked value, so balances of the asset and
            // wear accounts are read for each one.
            DataRow[] fixedAssetRows = ItemsView.Select("[Item type]=1");
            if (fixedAssetRows.Length > 0)
            {
                // MyDPCCstruct is the filter handed to ListFillData. Date, currency and cost unit
                // are set once, and the cost centre is reset for each asset below.
                MyDPCCstruct.Date = _DocumentDate;
                MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                // MyParameters.Get is called before RegisterCurrenciesID and RegisterCostUnitID
                // are read from it.
                MyParameters.Get(ActiveDatabase, true);
                MyDPCCstruct.CurrenciesIDs = MyParameters.RegisterCurrenciesID.ToString();
                MyDPCCstruct.CostUnitIDs = MyParameters.RegisterCostUnitID.ToString();
                var totalWearParentAccountID = 0;
                var assetCost = 0.0;
                var assetCost2 = 0.0;
                var accumulatedWear = 0.0;
                var accumulatedWear2 = 0.0;
                var assetQuantity = 0.0;
                var stockUnitID = 0;
                for (var j = 0; j < fixedAssetRows.Length; j++)
                {
                    // The cost and wear sums are reset for each asset, so one asset's balances
                    // never carry into the next.
                    totalWearParentAccountID = 0;
                    assetCost = 0.0;
                    assetCost2 = 0.0;
                    accumulatedWear = 0.0;
                    accumulatedWear2 = 0.0;
                    // The asset's credit entry is added before its balance is read. If a balance
                    // query fails, the entries added so far stay in EntriesListView when the
                    // method returns false.
                    row = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(row);
                    // itemAccountID is the asset's own Item-category sub-account. It is
                    // overwritten later by the wear account lookup.
                    itemAccountID = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                    assetQuantity = MyORIS_Tools.GetDoubleValue(fixedAssetRows[j]["Quantity"].ToString(), 8);
                    stockUnitID = MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_StockUnitsID"].ToString());
                    // The row's cost centre is used when it is non-zero, otherwise the document's.
                    // The same choice is repeated for each of the asset's entries.
                    if (MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_CostCentreID"].ToString()) != 0)
                    {
                        MyDPCCstruct.CostCentreIDs = fixedAssetRows[j]["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    }
                    // Loads balances for this one account into AccountDatatable using the current
                    // filter. A false result disposes both work tables and ends the method with
                    // false.
                    if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + itemAccountID.ToString(), "", false, false, false, 0, ""))
                    {
                        incomeAccounts.Dispose();
                        freeSupplyAccounts.Dispose();
                        return false;
                    }
                    // Only balance rows of the chosen cost centre count. The asset cost is the sum
                    // of their debit equivalents in both value columns.
                    var assetBalanceRows = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                    for (var k = 0; k < assetBalanceRows.Length; k++)
                    {
                        assetCost += MyORIS_Tools.GetDoubleValue(assetBalanceRows[k]["Debit equivalent"].ToString(), 8);
                        assetCost2 += MyORIS_Tools.GetDoubleValue(assetBalanceRows[k]["Debit equivalent2"].ToString(), 8);
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyORIS_Tools.GetIntValue(fixedAssetRows[j]["SequenceNumber"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = itemAccountID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                    // The asset account is credited its full debit balance, so the whole booked
                    // cost is taken off it.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = assetCost;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent2"] = assetCost2;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = assetQuantity;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = stockUnitID;
                    if (MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_CostCentreID"].ToString()) != 0)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = fixedAssetRows[j]["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                    // TotalWearOA_AccountsID is read from the OA_Items row of this item. A value
                    // of 0 or less skips the wear step, and accumulatedWear then stays 0.
                    totalWearParentAccountID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("TotalWearOA_AccountsID", "OA_Items", "OA_ItemsID=" + MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_ItemsID"].ToString()).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (totalWearParentAccountID > 0)
                    {
                        // From here itemAccountID names the wear sub-account under the wear
                        // parent, found with the same item ID.
                        itemAccountID = MyAccount.GetAccountByParent(totalWearParentAccountID, AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                        // The same AccountDatatable and filter are reused, so the asset balances
                        // read above are replaced by the wear balances.
                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + itemAccountID.ToString(), "", false, false, false, 0, ""))
                        {
                            incomeAccounts.Dispose();
                            freeSupplyAccounts.Dispose();
                            return false;
                        }
                        var wearBalanceRows = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for (var l = 0; l < wearBalanceRows.Length; l++)
                        {
                            // Wear is summed from the credit side of the wear account, in both
                            // value columns.
                            accumulatedWear += MyORIS_Tools.GetDoubleValue(wearBalanceRows[l]["Credit equivalent"].ToString(), 8);
                            accumulatedWear2 += MyORIS_Tools.GetDoubleValue(wearBalanceRows[l]["Credit equivalent2"].ToString(), 8);
                        }
                        // A debit to the wear account is added only when either wear sum is
                        // non-zero. It has a fixed rate but no Rate value.
                        if ((accumulatedWear != 0.0) || (accumulatedWear2 != 0.0))
                        {
                            row = BOTransaction.EntriesListView.NewRow();
                            BOTransaction.EntriesListView.Rows.Add(row);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = itemAccountID;
                            if (MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_CostCentreID"].ToString()) != 0)
                            {
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_CostCentreID"].ToString());
                            }
                            else
                            {
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                            }
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = accumulatedWear;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = accumulatedWear2;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        }
                    }
                    // The closing entry for each asset debits the expense side.
                    row = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(row);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    // The row's own expense account is used when set. A value of 0 falls back to
                    // _OA_ExpenseAccountForFixedAssetWriteOffID.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = (MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_AccountsIDExpenseAccount"].ToString()) == 0 ? _OA_ExpenseAccountForFixedAssetWriteOffID : MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_AccountsIDExpenseAccount"].ToString()));
                    if (MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_CostCentreID"].ToString()) != 0)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_CostCentreID"].ToString());
                    }
                    else
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                    }
                    // Unlike the other entries, this one takes its cost unit from the asset row
                    // rather than from ActiveDatabase.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(fixedAssetRows[j]["OA_CostUnitID"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
                    // Writes off the net book value, the cost less the accumulated wear. For
                    // example, a cost of 1000 with 600 of wear gives a debit of 400. With no wear
                    // account or no wear balance, accumulatedWear stays 0 and the whole cost is expensed.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Math.Round((assetCost - accumulatedWear), 8);
                    // The second value column is written off the same way. For example, 500 cost
                    // and 300 wear give 200.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = Math.Round((assetCost2 - accumulatedWear2), 8);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                }
            }
            // Called once after all entries are built. Its result is not checked, and the method
            // returns true after disposing the two work tables.
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);
            incomeAccounts.Dispose();
            freeSupplyAccounts.Dispose();
            return true;
        }
    }
}
