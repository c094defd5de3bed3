namespace OA_BusinessObject
{
    using GalmeBex;
    using System;
    using System.Data;

    public partial class SupplyOperation : IDisposable
    {
        /// <summary>
        /// Builds the ledger entries for this delivery in BOTransaction.EntriesListView and returns
        /// false if validation or a balance lookup fails. The view is cleared first, so calling
        /// this again replaces earlier entries instead of adding to them.
        /// </summary>
        public bool CreateTransactionEntries()
        {
            if (!(CheckInputsForTransaction() && CheckCostOfGoods()))
            {
                return false;
            }
            var num = 0.0;
            var num2 = 0.0;
            var num3 = 0.0;
            var num4 = 0.0;
            var num5 = 0.0;
            var num6 = 0;
            var num8 = 0;
            var table = new DataTable();
            table.Columns.Add("OA_AccountsID", typeof(int));
            table.Columns.Add("OA_CostCentreID", typeof(int));
            table.Columns.Add("OA_CostUnitID", typeof(int));
            table.Columns.Add("IncomeValue", typeof(double));
            var targetTable = new DataTable();
            targetTable.Columns.Add("OA_CostCentreID", typeof(int));
            targetTable.Columns.Add("OA_CostUnitID", typeof(int));
            targetTable.Columns.Add("FreeValue", typeof(double));
            // Removes entries from any earlier run before rebuilding them.
            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                BOTransaction.EntriesListView.Clear();
            }
            // ManagerialSequenceNumber is added on demand because the entries view may come
            // without it. Every row written below sets this column.
            if (!BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(int));
            }
            ReasignSequenceNumberSequenceNumber();
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = DocumentComment.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;
            for (var i = 0; i < ItemsView.Rows.Count; i++)
            {
                num += MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8);
                num4 += MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8);
                num5 += MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString(), 8);
                // Net income for the row is the gross amount less VAT and excise. For example, 120
                // - 20 - 0 gives 100. This value is reassigned for each row, while num, num4 and
                // num5 are running totals.
                num2 = (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8) - MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8)) - MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString(), 8);
                num6 = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item VAT type"].ToString());
                if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Free supply"].ToString()))
                {
                    // Free supplies are still counted in gross and income. The buyer is later
                    // credited the free total, which cancels that part of the debit, and the same
                    // value is charged to the free-supply expense account.
                    num3 += MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8);
                    FillFreeSupplyAccs(targetTable, MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8), MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()), ActiveDatabase.OA_CostUnitID);
                }
                FillIncomeAccs(table, num2, MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8), num6, MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()), MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()));
            }
            var row = BOTransaction.EntriesListView.NewRow();
            // The buyer's account is resolved or created once and reused. It takes the gross debit
            // in row 0 and, for free supplies, the offsetting credit below.
            var buyerAccId = MyAccount.GetAccountByParent(_OA_ParentForBuyerAccountsID, AccountCategoryENUM.DebitorCreditor, BuyerID, ActiveDatabase, true, false);
            BOTransaction.EntriesListView.Rows.Add(row);
            // The buyer debit must be row 0, since it is addressed by index 0 right after being
            // added to the empty view.
            BOTransaction.EntriesListView.Rows[0]["ManagerialSequenceNumber"] = -1;
            BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = buyerAccId;
            BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = OA_CostCentreID;
            BOTransaction.EntriesListView.Rows[0]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
            BOTransaction.EntriesListView.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            BOTransaction.EntriesListView.Rows[0]["Debit amount"] = num;
            if (_IsRateFixed)
            {
                BOTransaction.EntriesListView.Rows[0]["Is rate fixed"] = true;
                BOTransaction.EntriesListView.Rows[0]["Rate"] = _Rate;
            }
            foreach (DataRow row2 in table.Rows)
            {
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = row2["OA_AccountsID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = row2["OA_CostCentreID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = row2["OA_CostUnitID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = row2["IncomeValue"];
                if (_IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
            }
            // VAT and excise lines are added only for positive totals. This keeps zero-value
            // credit rows out of the entries.
            if (num4 > 0.0)
            {
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableVATAccountsID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = num4;
                if (_IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
            }
            if (num5 > 0.0)
            {
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableExciseAccountsID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = num5;
                if (_IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
            }
            // The free-supply expense rows come from targetTable. FillFreeSupplyAccs receives the
            // database cost unit rather than the row's cost unit.
            if (num3 > 0.0)
            {
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = buyerAccId;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = num3;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                if (_IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
                foreach (DataRow row3 in targetTable.Rows)
                {
                    row = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(row);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_ExpenseAccountForFreeSupplyID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = row3["OA_CostCentreID"];
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = row3["OA_CostUnitID"];
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = row3["FreeValue"];
                    if (_IsRateFixed)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                    }
                }
            }
            var accountID = 0;
            var costCentreID = 0;
            var costUnitID = 0;
            var rows = ItemsView.Select("[Item type]=0 ");
            for (var j = 0; j < rows.Length; j++)
            {
                // Adds a main expense entry only when the account, cost centre or cost unit
                // changes from the previous stock row. Consecutive rows sharing all three
                // therefore fall under one header. The ref variables carry this state from row to
                // row, so they must start at 0 before the loop.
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
                row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(row);
                // Stock rows keep the item's SequenceNumber so each entry can be traced to its
                // document line. Aggregate entries use -1 because they do not belong to a single
                // line.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyORIS_Tools.GetIntValue(rows[j]["SequenceNumber"].ToString());
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(rows[j]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(rows[j]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                // costCentreID is the value last set by PrevExpenceAccountIsDiff, not this row's
                // own centre. It matches the header entry the row sits under.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = costCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyORIS_Tools.GetDoubleValue(rows[j]["OA_StockUnitsID"].ToString(), 8);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = MyORIS_Tools.GetDoubleValue(rows[j]["Quantity"].ToString(), 8);
                // A second stock quantity is written only for items that are kept in two
                // registration units.
                if (MyORIS_Tools.GetBooleanValue(rows[j]["Has a double registration unit"].ToString()))
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit stock"] = MyORIS_Tools.GetDoubleValue(rows[j]["Quantity in register unit"].ToString(), 8);
                }
            }
            DataRow[] rowArray2 = ItemsView.Select("[Item type]=1");
            if (rowArray2.Length > 0)
            {
                MyDPCCstruct.Date = _DocumentDate;
                MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                // Register currency and cost unit are reloaded here because the balance query must
                // run in register terms. The document currency may differ.
                MyParameters.Get(ActiveDatabase, true);
                MyDPCCstruct.CurrenciesIDs = MyParameters.RegisterCurrenciesID.ToString();
                MyDPCCstruct.CostUnitIDs = MyParameters.RegisterCostUnitID.ToString();
                var num10 = 0;
                var num11 = 0.0;
                var num12 = 0.0;
                var num13 = 0.0;
                var num14 = 0.0;
                var num15 = 0.0;
                var num16 = 0;
                for (var j = 0; j < rowArray2.Length; j++)
                {
                    // The per-asset totals are reset on every pass. If they were not, cost and
                    // wear from earlier assets would be added into later ones.
                    num10 = 0;
                    num11 = 0.0;
                    num12 = 0.0;
                    num13 = 0.0;
                    num14 = 0.0;
                    row = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(row);
                    num8 = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(rowArray2[j]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(rowArray2[j]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                    num15 = MyORIS_Tools.GetDoubleValue(rowArray2[j]["Quantity"].ToString(), 8);
                    num16 = MyORIS_Tools.GetIntValue(rowArray2[j]["OA_StockUnitsID"].ToString());
                    // Uses the row's own cost centre when it has one, and the document's cost
                    // centre when it is 0. The same choice is repeated in the entries below so
                    // they stay consistent with the balance that was read.
                    if (MyORIS_Tools.GetIntValue(rowArray2[j]["OA_CostCentreID"].ToString()) != 0)
                    {
                        MyDPCCstruct.CostCentreIDs = rowArray2[j]["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    }
                    // A failed balance lookup stops the whole run with false. Entries added so far
                    // stay in EntriesListView, so the caller must not post them.
                    if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + num8.ToString(), "", false, false, false, 0, ""))
                    {
                        table.Dispose();
                        targetTable.Dispose();
                        return false;
                    }
                    // The balance rows are filtered to the same cost centre used for the query. If
                    // the lookup and this filter disagree, the credited cost and the debited wear
                    // would come from different centres.
                    var rowArray3 = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                    for (var k = 0; k < rowArray3.Length; k++)
                    {
                        num11 += MyORIS_Tools.GetDoubleValue(rowArray3[k]["Debit equivalent"].ToString(), 8);
                        num12 += MyORIS_Tools.GetDoubleValue(rowArray3[k]["Debit equivalent2"].ToString(), 8);
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyORIS_Tools.GetIntValue(rowArray2[j]["SequenceNumber"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = num8;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = num11;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent2"] = num12;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = num15;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = num16;
                    if (MyORIS_Tools.GetIntValue(rowArray2[j]["OA_CostCentreID"].ToString()) != 0)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = rowArray2[j]["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                    num10 = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("TotalWearOA_AccountsID", "OA_Items", "OA_ItemsID=" + MyORIS_Tools.GetIntValue(rowArray2[j]["OA_ItemsID"].ToString()).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (num10 > 0)
                    {
                        num8 = MyAccount.GetAccountByParent(num10, AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(rowArray2[j]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + num8.ToString(), "", false, false, false, 0, ""))
                        {
                            table.Dispose();
                            targetTable.Dispose();
                            return false;
                        }
                        var rowArray4 = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for (var l = 0; l < rowArray4.Length; l++)
                        {
                            num13 += MyORIS_Tools.GetDoubleValue(rowArray4[l]["Credit equivalent"].ToString(), 8);
                            num14 += MyORIS_Tools.GetDoubleValue(rowArray4[l]["Credit equivalent2"].ToString(), 8);
                        }
                        // A wear entry is added only when there is a balance to reverse. Otherwise
                        // a zero row would be posted against the wear account.
                        if ((num13 != 0.0) || (num14 != 0.0))
                        {
                            row = BOTransaction.EntriesListView.NewRow();
                            BOTransaction.EntriesListView.Rows.Add(row);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = num8;
                            if (MyORIS_Tools.GetIntValue(rowArray2[j]["OA_CostCentreID"].ToString()) != 0)
                            {
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(rowArray2[j]["OA_CostCentreID"].ToString());
                            }
                            else
                            {
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                            }
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = num13;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = num14;
                            // Wear and write-off entries are fixed-rate because they carry
                            // register-currency values taken from balances. Converting them would
                            // change the book amounts.
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        }
                    }
                    row = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(row);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    // A zero expense account on the item row falls back to the default fixed-asset
                    // write-off account, so this entry always has an account.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = (MyORIS_Tools.GetIntValue(rowArray2[j]["OA_AccountsIDExpenseAccount"].ToString()) == 0 ? _OA_ExpenseAccountForFixedAssetWriteOffID : MyORIS_Tools.GetIntValue(rowArray2[j]["OA_AccountsIDExpenseAccount"].ToString()));
                    if (MyORIS_Tools.GetIntValue(rowArray2[j]["OA_CostCentreID"].ToString()) != 0)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(rowArray2[j]["OA_CostCentreID"].ToString());
                    }
                    else
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(rowArray2[j]["OA_CostUnitID"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
                    // Writes off the net book value, the cost less the accumulated wear. For
                    // example, a cost of 1000 with 600 of wear gives a debit of 400. With no wear
                    // account or no wear balance, num13 stays 0 and the whole cost is expensed.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Math.Round((num11 - num13), 8);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = Math.Round((num12 - num14), 8);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                }
            }
            // Runs only after every entry row exists, because any rounding gap is settled across
            // the whole set of rows. If a row is added after this call, the balance check will not
            // cover it.
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);
            table.Dispose();
            targetTable.Dispose();
            return true;
        }
    }
}
