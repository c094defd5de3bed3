/*
 * Validates a supplier return document and turns it into accounting entries. CreateTransaction is
 * the entry point. CheckInputsForTransaction first checks the item rows in ItemsView and the
 * configured accounts, reporting each problem through ActiveDatabase.ErrorAdd. Only if that check
 * passes does CreateTransactionEntries rebuild BOTransaction.EntriesListView from the items. That
 * builder debits the supplier for the gross total and credits the return account, VAT and excise;
 * items of type 0 get quantity-only credits, and items of type 1 are credited at their current
 * balance, with the balance on the account named by TotalWearOA_AccountsID and the remainder
 * booked as debits. If a balance lookup fails, CreateTransaction empties the entries again through
 * ClearTransactionEntries.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlServerCe;
using System.Reflection;
using System.IO;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class ReturnToSupplier : IDisposable
    {
        //*****************************************************************************************************************************************
        public bool CreateTransactionEntries()
        {
            // Builds the whole entry list from ItemsView and returns true, or returns false as
            // soon as a balance lookup through MyAccountBalances.ListFillData fails, leaving the
            // rows added so far in EntriesListView for the caller to clear. Dec, Dve and Tri
            // collect the totals of Amount, VAT and Excise over all item rows, and Pet holds one
            // row's net value at a time.
            double Dec = 0;
            double Dve = 0;
            double Tri = 0;
            double Pet = 0;
            DataRow Row = null;
            int i;
            int BaseAccountID = 0;
            double BaseCredit = 0;
            double BaseExtCurrRemains = 0;
            double AccumulatedBaseCredit = 0;
            double AccumulatedExtCurrRemains = 0;
            double Quantity = 0;
            int OA_StockUnitsID = 0;

            // Each row that FillIncomeAccs leaves in this table later becomes one credit entry on
            // the purchased-item return account, carrying that row's cost centre, cost unit and
            // IncomeValue.
            DataTable PurchaseIncomeAccs = new DataTable();
            PurchaseIncomeAccs.Columns.Add("OA_CostCentreID", typeof(int));
            PurchaseIncomeAccs.Columns.Add("OA_CostUnitID", typeof(int));
            PurchaseIncomeAccs.Columns.Add("IncomeValue", typeof(double));

            // Earlier entries are dropped so that a repeated call rebuilds from scratch.
            // Afterwards the table is empty, which is why the supplier entry added below can be
            // addressed as Rows[0].
            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                BOTransaction.EntriesListView.Clear();
            }

            // The column is added on the first run only and kept afterwards. Entries tied to an
            // item row store that row's SequenceNumber here, and all other entries store -1.
            if (!(BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber")))
            {
                BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(int));
            }
            ReasignSequenceNumberSequenceNumber();


            // The header fields are copied from the document on every build, with the comment
            // trimmed, so the untrimmed comment CreateTransaction assigns just before is
            // overwritten here.
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = DocumentComment.Trim();

            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;

            // Every item row counts here, whatever its Item type, so the supplier debit covers all
            // items. Example: rows with Amount 120, VAT 20, Excise 0 and Amount 60, VAT 10, Excise
            // 5 give Dec 180, Dve 30, Tri 5, and net values Pet of 100 and 45.
            for (i = 0; i < ItemsView.Rows.Count; i++)
            {
                Dec = Dec + MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString());
                Dve = Dve + MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString());
                Tri = Tri + MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString());
                Pet = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString()) - MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString()) - MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString());

                // FillIncomeAccs receives the same table on every iteration, so whatever it stores
                // builds up across all item rows before any credit entry is written.
                FillIncomeAccs(PurchaseIncomeAccs, Pet, MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()), MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()));
            }


            // The first entry debits the supplier's sub-account, resolved under
            // OA_ParentAccountOfSupplierID for _SellerID, with the gross total Dec. It is the main
            // entry, uses the document currency and, when IsRateFixed, the document Rate.
            Row = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(Row);
            BOTransaction.EntriesListView.Rows[0]["ManagerialSequenceNumber"] = -1;
            BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = MyAccount.GetAccountByParent(OA_ParentAccountOfSupplierID,AccountCategoryENUM.DebitorCreditor, _SellerID, ActiveDatabase, true, false);
            BOTransaction.EntriesListView.Rows[0]["Debit amount"] = Dec;
            
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;

            if (IsRateFixed)
            {
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = Rate;
            }
            BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            BOTransaction.EntriesListView.Rows[0]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
            BOTransaction.EntriesListView.Rows[0]["Main entry"] = true;

            // Adds one credit per row of PurchaseIncomeAccs, in the same currency and rate as the
            // supplier debit. In the example above, these credits plus 30 VAT and 5 excise balance
            // the 180 debit when the IncomeValue column sums to 145.
            foreach (DataRow Row15 in PurchaseIncomeAccs.Rows)
            {
                Row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(Row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PurchasedItemReturnAccountID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = Row15["IncomeValue"];

                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;

                if (IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = Rate;
                }


                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = Row15["OA_CostCentreID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = Row15["OA_CostUnitID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
            }


            // VAT and excise are each credited only when their total is positive, as one entry on
            // the document cost centre and the database cost unit. A zero or negative total adds
            // no row.
            if (Dve > 0)
            {
                Row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(Row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayedVATAccountID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = Dve;
                
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;


                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;

                if (IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = Rate;
                }
            }


            if (Tri > 0)
            {
                Row = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(Row);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayedExciseAccountsID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = Tri;

                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;


                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;

                if (IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = Rate;
                }
            }

            // The three AccIE variables persist across the type 0 loop and are passed by reference
            // to PrevExpenceAccountIsDiff, so each item sees the values left by the previous one.
            DataRow[] AccountSelection;
            int tmpOA_AccountsID = 0;
            int AccIEOA_AccountsID = 0;
            int AccIECostCentreID = 0;
            int AccIECostUnitID = 0;

            // Items of type 0 produce entries without any amount in this section: only quantities,
            // stock units and accounts are written.
            AccountSelection = ItemsView.Select("[Item type]=0 ");
            {
                for (i = 0; i < AccountSelection.Length; i++)
                {
                    // When PrevExpenceAccountIsDiff returns true, a main entry without amount is
                    // added for the account, cost centre and cost unit it left in the AccIE
                    // variables, in the register currency rather than the document currency. Items
                    // for which it returns false add no such entry.
                    if (PrevExpenceAccountIsDiff(MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_AccountsIDExpenseAccount"].ToString()), 
                        MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostCentreID"].ToString()), 
                        MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostUnitID"].ToString()), 
                        ref AccIEOA_AccountsID, ref AccIECostCentreID, ref AccIECostUnitID))
                    {
                        Row = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(Row);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = AccIEOA_AccountsID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = AccIECostCentreID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = AccIECostUnitID;
                                 
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                        
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                    }

                    // The item's own sub-account is resolved under the row's OA_AccountsID for its
                    // OA_ItemsID, then credited with the row's Quantity in its stock unit. The
                    // cost centre comes from AccIECostCentreID as the call above left it, not from
                    // the row.
                    tmpOA_AccountsID = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item,MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);

                        
                    Row = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(Row);
                    // The item's SequenceNumber ties this entry back to its document row, while
                    // the header entry above keeps -1.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyORIS_Tools.GetIntValue(AccountSelection[i]["SequenceNumber"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = tmpOA_AccountsID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = AccIECostCentreID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;

                        
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = MyORIS_Tools.GetDoubleValue(AccountSelection[i]["Quantity"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_StockUnitsID"].ToString());

                    // Items with a double registration unit also carry their quantity in the
                    // register unit as credit stock. CheckInputsForTransaction rejects such rows
                    // when Quantity is nonzero but this value is zero.
                    if (MyORIS_Tools.GetBooleanValue(AccountSelection[i]["Has a double registration unit"].ToString()))
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit stock"] = MyORIS_Tools.GetDoubleValue(AccountSelection[i]["Quantity in register unit"].ToString());
                    }

                }
            }
                        
            #region Get Debit Accounts
            // Items of type 1 are booked at their current balances read from the account balance
            // list, not at their document amounts.
            AccountSelection = ItemsView.Select("[Item type]=1");
            {
                // Добавяне на дебитните операции 


                if (AccountSelection.Length > 0)
                {
                    // MyDPCCstruct is the filter for the balance queries: document date, document
                    // cost centre, and the register currency and cost unit from MyParameters.
                    // MyParameters must be loaded before those two fields are read from it.
                    MyDPCCstruct.Date = _DocumentDate;
                    MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    MyParameters.Get(ActiveDatabase, true);

                    MyDPCCstruct.CurrenciesIDs = MyParameters.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.CostUnitIDs = MyParameters.RegisterCostUnitID.ToString();
                    DataRow[] ColSelection;
                    BaseAccountID = 0;
                    BaseCredit = 0;
                    BaseExtCurrRemains = 0;
                    AccumulatedBaseCredit = 0.0;
                    AccumulatedExtCurrRemains = 0;
                    Quantity = 0;
                    OA_StockUnitsID = 0;

                    // Each item starts its sums from zero, so the amounts written below belong to
                    // that item alone.
                    for (i = 0; i < AccountSelection.Length; i++)
                    {
                        BaseAccountID = 0;
                        BaseCredit = 0;
                        AccumulatedBaseCredit = 0.0;
                        BaseExtCurrRemains = 0;
                        AccumulatedExtCurrRemains = 0;

                        // The row for the item's own account is added before the balance query and
                        // filled only after it. If the query fails, the method returns with this
                        // row still empty.
                        Row = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(Row);

                        // The item sub-account is resolved the same way as for type 0 items, under
                        // the row's OA_AccountsID for its OA_ItemsID.
                        tmpOA_AccountsID = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item,MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                        
                        Quantity = MyORIS_Tools.GetDoubleValue(AccountSelection[i]["Quantity"].ToString());
                        OA_StockUnitsID = MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_StockUnitsID"].ToString());
                        
                        // A nonzero cost centre on the item row overrides the document cost
                        // centre, both for the balance query and for the entries written for this
                        // item.
                        if (MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostCentreID"].ToString()) != 0)
                        {
                            MyDPCCstruct.CostCentreIDs = AccountSelection[i]["OA_CostCentreID"].ToString();
                        }
                        else
                        {
                            MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                        }

                        // === Определяне на значителността на операцията

                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct,
                                0, _ID, 0, "[OA_AccountsID]=" + tmpOA_AccountsID.ToString(),
                                "", false, false, false, 0, ""))
                        {
                            PurchaseIncomeAccs = null;
                            return false;
                        }
                        // Only balance rows for the chosen cost centre are summed. "Debit
                        // equivalent" gives the item's base amount and "Debit equivalent2" the
                        // second equivalent, and both are then credited to the item account as its
                        // main entry together with the quantity.
                        ColSelection = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for (int j = 0; j < ColSelection.Length; j++)
                        {
                            BaseCredit = BaseCredit + MyORIS_Tools.GetDoubleValue(ColSelection[j]["Debit equivalent"].ToString());
                            BaseExtCurrRemains = BaseExtCurrRemains + MyORIS_Tools.GetDoubleValue(ColSelection[j]["Debit equivalent2"].ToString());
                        }
                        // === Определяне на значителността на операцията


                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyORIS_Tools.GetIntValue(AccountSelection[i]["SequenceNumber"].ToString());
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = tmpOA_AccountsID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = BaseCredit;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent2"] = BaseExtCurrRemains;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = Quantity;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = OA_StockUnitsID;
                        
                        if (MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostCentreID"].ToString()) != 0)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = AccountSelection[i]["OA_CostCentreID"].ToString();
                        }
                        else
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                        }


                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;


                        // TotalWearOA_AccountsID is read from this item's OA_Items row through the
                        // active connection and transaction. When the value is not positive, no
                        // wear entry is made and AccumulatedBaseCredit stays zero, so the whole
                        // balance goes to the expense entry below.
                        BaseAccountID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("TotalWearOA_AccountsID", "OA_Items", "OA_ItemsID=" + MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_ItemsID"].ToString()).ToString(),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

                        if (BaseAccountID > 0)
                        {
                            // The wear sub-account for this item is queried with the same filter,
                            // and this time its "Credit equivalent" columns are summed.
                            tmpOA_AccountsID = MyAccount.GetAccountByParent(BaseAccountID, AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);


                            // === Определяне на значителността на операцията

                            if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct,
                                    0, _ID, 0, "[OA_AccountsID]=" + tmpOA_AccountsID.ToString(),
                                    "", false, false, false, 0, ""))
                            {
                                PurchaseIncomeAccs = null;
                                return false;
                            }
                            // The same cost centre filter applies, so the wear amounts and the
                            // item's balance come from the same cost centre.
                            ColSelection = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                            for (int j = 0; j < ColSelection.Length; j++)
                            {
                                AccumulatedBaseCredit = AccumulatedBaseCredit + MyORIS_Tools.GetDoubleValue(ColSelection[j]["Credit equivalent"].ToString());
                                AccumulatedExtCurrRemains = AccumulatedExtCurrRemains + MyORIS_Tools.GetDoubleValue(ColSelection[j]["Credit equivalent2"].ToString());
                            }
                            // === Определяне на значителността на операцията

                            if (AccumulatedBaseCredit != 0 || AccumulatedExtCurrRemains != 0)
                            {
                                Row = BOTransaction.EntriesListView.NewRow();
                                BOTransaction.EntriesListView.Rows.Add(Row);
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = tmpOA_AccountsID;
                                if (MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostCentreID"].ToString()) != 0)
                                {
                                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostCentreID"].ToString());
                                }
                                else
                                {
                                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                                }


                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = AccumulatedBaseCredit;
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = AccumulatedExtCurrRemains;
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                            }
                        }

                        // The expense debit takes what is left of the item's balance after its
                        // wear. For a balance of 1000 with 400 wear, the entries are credit 1000
                        // on the item, debit 400 on the wear account and debit 600 here, so the
                        // three balance. A zero OA_AccountsIDExpenseAccount on the row falls back
                        // to _OA_ExpenseAccountForFixedAssetWriteOffID.
                        Row = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(Row);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = (MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_AccountsIDExpenseAccount"].ToString()) == 0 ? _OA_ExpenseAccountForFixedAssetWriteOffID : MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_AccountsIDExpenseAccount"].ToString()));
                        if (MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostCentreID"].ToString()) != 0)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostCentreID"].ToString());
                        }
                        else
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                        }

                        // Unlike the other entries for this item, the cost unit is taken from the
                        // item row, not from ActiveDatabase.
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(AccountSelection[i]["OA_CostUnitID"].ToString());
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
                        // Rounding to 8 decimals keeps floating-point leftovers from the
                        // subtraction out of the stored amount.
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Math.Round(BaseCredit - AccumulatedBaseCredit, 8);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = Math.Round(BaseExtCurrRemains - AccumulatedExtCurrRemains, 8);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    }
                }

            }
            #endregion


            // Called once all entries exist. Its result is not examined here, so reaching this
            // line means the method returns true.
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);

            PurchaseIncomeAccs = null;
            return true;
        }
        //=========================================================================================================================================
        private bool CheckInputsForTransaction()
        {
            // Validation runs in two stages. Problems in the item rows are collected first and end
            // the check; only when the rows pass are the seller and the configured accounts
            // checked. Within each stage every problem is reported before returning, so the user
            // sees them together. Returns true only when no error was added.
            bool ItemHasZeroOA_ItemsID = false;
            bool SomeError = false;
            bool ItemWithNonZeroVAT = false;
            bool ItemWithNonZeroExcise = false;

            double AmountSum = 0.0;

            // An empty item list is reported on its own and returns at once, before any other
            // check.
            if (ItemsView.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51158, "", TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);

                return false;
            }

            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                DataRow ErrRow = ItemsView.Rows[i];
                {
                    if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()) == 0)
                    {
                        // A missing OA_ItemsID is reported only for the first such row, because
                        // the flag suppresses repeats. Rows without an account are reported one by
                        // one with their code and name.
                        if (!ItemHasZeroOA_ItemsID)
                        {
                            ItemHasZeroOA_ItemsID = true;
                            ActiveDatabase.ErrorAdd(51156, "", TransactionsID_AndEntryIndexMessage(ErrRow), 
                                "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                this.GetType().Name,  "CheckInputsForTransaction", "JaldaDor", 0);
                            SomeError = true;
                        }
                    }
                    else
                    {
                        // Only item types below 2 need an account, matching the two types that
                        // CreateTransactionEntries books on item accounts.
                        if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0 && 
                            MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) < 2)
                        {
                            ActiveDatabase.ErrorAdd(51163, "", "<T>Item</T> [" + ItemsView.Rows[i]["Code"].ToString() + "]" + ItemsView.Rows[i]["Item"].ToString() +
                                TransactionsID_AndEntryIndexMessage(ErrRow), "", ErrorTypeENUM.ErrorType_Error, 
                                Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                            SomeError = true;
                        }

                        // These flags decide further down whether the VAT and excise accounts must
                        // be configured. Rows without an item never set them.
                        if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString()) > 0)
                        {
                            ItemWithNonZeroVAT = true;
                        }

                        if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString()) > 0)
                        {
                            ItemWithNonZeroExcise = true;
                        }
                    }
                    
                    
                    // This check runs for every row, even one without an item: a double
                    // registration unit with a nonzero Quantity needs a nonzero quantity in the
                    // register unit.
                    if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()) && 
                        MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity"].ToString()) != 0  &&
                        MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString())==0)
                    {
                        ActiveDatabase.ErrorAdd(51246, "", "<T>Item has a double registration unit.</T>\n<T>Item</T> [" + ItemsView.Rows[i]["Code"].ToString() + "]" + ItemsView.Rows[i]["Item"].ToString() + TransactionsID_AndEntryIndexMessage(ErrRow), "",
                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                            "JaldaDor", 0);
                        SomeError = true;
                    }
                }
                
            }

            // CalculateAmountAndExpenceSums also writes _VAT and _Excise by reference, so running
            // the check updates those fields.
            CalculateAmountAndExpenceSums(ref AmountSum, ref _VAT, ref _Excise);

            // A zero or negative total is an error and counts among the first-stage errors.
            if (AmountSum <= 0)
            {
                ActiveDatabase.ErrorAdd(51157, "", TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);
                SomeError = true;
            }


            if (SomeError)
            {
                return false;
            }

            // From here on, the document's seller and the configured accounts are checked. The
            // account messages are prefixed by CheckPars to point the user at the system
            // parameters.
            if (_SellerID < 1)
            {
                ActiveDatabase.ErrorAdd(51164, "", TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);
                SomeError = true;
            }

            if (OA_ParentAccountOfSupplierID < 1)
            {
                ActiveDatabase.ErrorAdd(51165, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);
                SomeError = true;
            }

            if (OA_PurchasedItemReturnAccountID < 1)
            {
                ActiveDatabase.ErrorAdd(51335, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);
                SomeError = true;
            }

            if (OA_ExpenseForWriteOffAccountsID < 1)
            {
                ActiveDatabase.ErrorAdd(51336, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);
                SomeError = true;
            }

            if (OA_ExpenseAccountForFixedAssetWriteOffID < 1)
            {
                ActiveDatabase.ErrorAdd(51337, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);
                SomeError = true;
            }

            // The VAT and excise accounts are required only when some item carries a positive VAT
            // or excise. Both cases report error code 51166.
            if (ItemWithNonZeroVAT && OA_PayedVATAccountID < 1)
            {
                ActiveDatabase.ErrorAdd(51166, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);
                SomeError = true;
            }

            if (ItemWithNonZeroExcise && OA_PayedExciseAccountsID < 1)
            {
                ActiveDatabase.ErrorAdd(51166, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null), "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction",
                    "JaldaDor", 0);
                SomeError = true;
            }

            if (SomeError)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Message prefix shared by the account checks, telling the user to check the system
        /// parameters.
        /// </summary>
        private string CheckPars()
        {
            return "<T>Check the system parameters!</T>\n";
        }
        
        /// <summary>
        /// Removes every entry, resets the comment and returns true. Rows are deleted from the end
        /// because Delete removes a newly added row from the collection at once, which would shift
        /// the indexes in a forward loop. AcceptChanges then removes rows that were only marked as
        /// deleted.
        /// </summary>
        public bool ClearTransactionEntries()
        {
            for (int i = BOTransaction.EntriesListView.Rows.Count - 1; i >= 0; i--)
            {
                BOTransaction.EntriesListView.Rows[i].Delete();
            }

            BOTransaction.EntriesListView.AcceptChanges();
            BOTransaction.TransactionComment = "";
            return true;
        }
        //==========================================================================================================================================
        public bool CreateTransaction()
        {
            // No entries are touched unless the inputs pass validation. If building fails, the
            // partial entries are cleared so that no half-built entry list remains.
            if (!CheckInputsForTransaction())
            {
                return false;
            }

            // CreateTransactionEntries sets the date and comment again, with the comment trimmed.
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = DocumentComment;
            if (!CreateTransactionEntries())
            {
                ClearTransactionEntries();
                return false;
            }

            return true;
        }
        //==========================================================================================================================================

        public void ExpenseCostSharing()
        {
            // Recomputes the document's amount, VAT and excise totals into _Amount, _VAT and
            // _Excise by reference.
            CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
        }
    }
}
