/*
 * Turns one inventory item row that shows a shortage into accounting entry rows appended to
 * BOTransaction.EntriesListView. The net value (Amount minus VAT minus excise, floored at zero) is
 * first placed into one of three income buckets, chosen by the owner's, the contractor's and the
 * item's VAT types. When the row names a contractor whose account is on balance, the contractor is
 * debited with the full amount and income, VAT and excise are credited. Otherwise a correspondent
 * expense row is paired with VAT, excise and profit-tax credits. Last, the stock or fixed-asset
 * side is written off; the fixed-asset case reads balances through MyAccountBalances into the
 * shared AccountDatatable.
 */
using System;
using System.Data;

namespace OA_BusinessObject
{
    public partial class InventoryOperation
        : IDisposable
    {
        #region AddShortageEntries
        //проверяет налично обложение или начисление на внебалансовые субсчета
        private void AddShortageEntriesOld(DataRow ItemsViewRow)
        {
            // When the row's cost centre parses to 0, the document-level OA_CostCentreID is used
            // instead. The resolved value is written on every entry row this method adds, so all
            // rows of one item share a cost centre.
            int TempActualCostCentreID = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_CostCentreID"].ToString());
            if (TempActualCostCentreID == 0)
            {
                TempActualCostCentreID = OA_CostCentreID;
            }

            // Same fallback for the cost unit, but to the database default. Only some rows below
            // use this resolved value (income, correspondent expense, profit tax, stock write-off
            // expense, fixed-asset residual); the contractor, VAT, excise and stock credit rows
            // take ActiveDatabase.OA_CostUnitID directly.
            int TempActualCostUnitID = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_CostUnitID"].ToString());
            if (TempActualCostUnitID == 0)
            {
                TempActualCostUnitID = ActiveDatabase.OA_CostUnitID;
            }

            int TempDebitorCreditor = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_DebitorCreditorID"].ToString());
            // Amount is the gross value with VAT and excise included. It is posted unchanged as
            // the contractor's debit, while the credits are built from its parts.
            double TempBasePrice = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Amount"].ToString(), 8);
            int TempItemVATType = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["Item VAT type"].ToString());
            int TempDebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["DebitorCreditorVATType"].ToString());
            double TempVATAmount = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["VAT"].ToString(), 8);
            double TempExciseAmount = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Excise"].ToString(), 8);
            // The net is recomputed from the same three cells rather than from the variables
            // above; e.g. Amount 120, VAT 20, Excise 0 gives 100.
            double TempBaseMinusVATMinusExciseAmount = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["VAT"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Excise"].ToString(), 8);
            int TempResponsiblePersonsID = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDResponsiblePerson"].ToString());

            // A negative net, when VAT plus excise exceed Amount, is clamped to 0, so neither the
            // income credit nor the profit tax below can be negative. VAT and excise themselves
            // are not clamped.
            if (TempBaseMinusVATMinusExciseAmount < 0)
            {
                TempBaseMinusVATMinusExciseAmount = 0;
            }

            // Each branch below assigns the net to a single one of these three buckets, or to
            // none. The bucket that is non-zero later decides which income account the contractor
            // branch credits.
            double BalanceSum = 0;
            double BalanceForeignSum = 0;
            double UncoveredSum = 0;
            // With OwnerVATType 0 the contractor's VAT type takes precedence: types 1 and 2 pick a
            // bucket directly, and only other values fall through to the item's VAT type. Any
            // non-zero owner type puts the whole net into BalanceSum regardless of contractor or
            // item.
            if (OwnerVATType == 0)
            {
                switch (TempDebitorCreditorVATType)
                {
                    case 1:
                        UncoveredSum = TempBaseMinusVATMinusExciseAmount;
                        break;
                    case 2:
                        BalanceForeignSum = TempBaseMinusVATMinusExciseAmount;
                        break;
                    default:
                        switch (TempItemVATType)
                        {
                            case 0:
                                BalanceSum = TempBaseMinusVATMinusExciseAmount;
                                break;
                            case 1:
                                UncoveredSum = TempBaseMinusVATMinusExciseAmount;
                                break;
                            case 2:
                                BalanceForeignSum = TempBaseMinusVATMinusExciseAmount;
                                break;
                            // Item VAT types other than 0, 1 and 2 leave all three buckets at 0,
                            // so the income row added below then gets neither an account nor a
                            // credit amount.
                            default:
                                break;
                        }
                        break;
                }
            }
            else
            {
                BalanceSum = TempBaseMinusVATMinusExciseAmount;
            }

            // Profit tax on the clamped net, rounded to 2 decimals; e.g. net 1000 with
            // ProfitTaxRate 20 gives 200. It is only posted in the branch without an on-balance
            // contractor account.
            double MarginalIncomeSum = Math.Round(TempBaseMinusVATMinusExciseAmount * ProfitTaxRate / 100, 2);

            //НАЧАЛО проверка того, что исходный бухучетный счет недосальдовый
            bool accountNonbalance = false;
            // Stays 0 when the row has no contractor; it is only read where TempDebitorCreditor is
            // non-zero.
            int TempKontragentAccountID = 0;

            if (TempDebitorCreditor != 0)
            {
                DataRow NewRow = BOTransaction.EntriesListView.NewRow();

                // The contractor's sub-account is looked up under the responsible person's account
                // when the row gives one, otherwise under the document's default parent
                // _OA_ParentForResponsiblePersonsID.
                if (TempResponsiblePersonsID == 0)
                {
                    TempKontragentAccountID = MyAccount.GetAccountByParent(_OA_ParentForResponsiblePersonsID, AccountCategoryENUM.DebitorCreditor, TempDebitorCreditor, ActiveDatabase, true, false);
                }
                else
                {
                    TempKontragentAccountID = MyAccount.GetAccountByParent(TempResponsiblePersonsID, AccountCategoryENUM.DebitorCreditor, TempDebitorCreditor, ActiveDatabase, true, false);
                }
                // Read straight after the lookup, so it reflects the state MyAccount holds after
                // that call. Moving this line above the lookup would make it describe an earlier
                // call instead.
                accountNonbalance = MyAccount.AccountNonbalance;
            }
            //КОНЕЦ проверки того, что исходный бухучетный счет недосальдовый

            //если счет не недосальдовый, то создаем проводки по счету контрагента
            if (TempDebitorCreditor != 0 && !accountNonbalance)
            {
                // When net, VAT and excise are all 0 there is nothing to post, and no contractor,
                // income or tax rows are created at all.
                if (TempBaseMinusVATMinusExciseAmount != 0 || TempVATAmount != 0 || TempExciseAmount != 0)
                {
                    //стоимость недостачи
                    DataRow NewTolalRow = BOTransaction.EntriesListView.NewRow();

                    // Each row is added to the table first and then filled through Rows[Count -
                    // 1], which is that same row only because nothing else is appended in between.
                    // Rows not tied to the item line get ManagerialSequenceNumber -1.
                    BOTransaction.EntriesListView.Rows.Add(NewTolalRow);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = TempKontragentAccountID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                    // The contractor is debited with the gross Amount, which the credits below add
                    // up to: net income plus VAT plus excise. E.g. Amount 120, VAT 20, excise 0
                    // gives a debit of 120 against credits of 100 and 20.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = TempBasePrice;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;

                    //если есть выручка, то информация по выручке от недостач отдельно
                    if (TempBaseMinusVATMinusExciseAmount != 0)
                    {
                        NewTolalRow = BOTransaction.EntriesListView.NewRow();

                        BOTransaction.EntriesListView.Rows.Add(NewTolalRow);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = TempActualCostUnitID;
                        // These checks pick the income account for whichever bucket holds the net.
                        // Because the buckets are filled exclusively, at most one check applies
                        // and no later check overwrites an earlier one.
                        if (BalanceSum != 0)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_IncomesAccountForSupplyID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = BalanceSum;
                        }
                        if (UncoveredSum != 0)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_IncomesAccountForZeroVATID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = UncoveredSum;
                        }
                        // Tested with > 0 where the others use != 0; with the net clamped at zero,
                        // both tests give the same result.
                        if (BalanceForeignSum > 0)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_IncomesAccountForUntaxedID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = BalanceForeignSum;
                        }
                    }
                    //НАЧАЛО начисления НДС
                    if (TempVATAmount > 0)
                    {
                        // Only positive VAT is credited in this branch, to
                        // OA_PayableVATAccountsID. The branch for non-balance or missing
                        // contractors below credits any non-zero VAT.
                        NewTolalRow = BOTransaction.EntriesListView.NewRow();

                        BOTransaction.EntriesListView.Rows.Add(NewTolalRow);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableVATAccountsID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = TempVATAmount;
                    }
                    //КОНЕЦ начисления НДС
                    //НАЧАЛО начисления Акциза
                    if (TempExciseAmount > 0)
                    {
                        // Excise is credited to OA_PayableExciseAccountsID, likewise only when
                        // positive, with the database cost unit rather than the resolved one.
                        NewTolalRow = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(NewTolalRow);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableExciseAccountsID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = TempExciseAmount;
                    }
                    //КОНЕЦ начисления Акциза
                }
            }
            else
            {
                //если счета контрагента нет, то учитываем проводки как недостачу без контрагента
                if (TempVATAmount != 0 || TempExciseAmount != 0 || MarginalIncomeSum != 0)
                {
                    //стоимость недостачи
                    if (TempDebitorCreditor != 0)
                    {
                        // The contractor is debited here only when its account was found to be
                        // non-balance. A row with no contractor at all gets no contractor debit
                        // and starts directly with the correspondent expense row.
                        if (accountNonbalance)
                        {
                            DataRow NewTolalRow = BOTransaction.EntriesListView.NewRow();

                            BOTransaction.EntriesListView.Rows.Add(NewTolalRow);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = TempKontragentAccountID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                            // Same gross Amount and currency as in the on-balance branch, so a
                            // non-balance contractor still records the full shortage value.
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = TempBasePrice;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                        }
                    }

                    // This correspondent expense row is marked as a main entry but no amount is
                    // set on it here. The VAT, excise and profit-tax rows that follow carry the
                    // credit amounts.
                    DataRow NewTotalRow = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(NewTotalRow);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = TempActualCostUnitID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_CorrespondentExpenseAccountID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;

                    //НАЧАЛО начисления НДС
                    if (TempVATAmount != 0)
                    {
                        // In this branch any non-zero VAT, negative included, is credited, whereas
                        // the contractor branch requires VAT above zero. Excise still requires a
                        // positive amount here.
                        NewTotalRow = BOTransaction.EntriesListView.NewRow();

                        BOTransaction.EntriesListView.Rows.Add(NewTotalRow);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableVATAccountsID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = TempVATAmount;
                    }
                    //КОНЕЦ начисления НДС

                    //НАЧАЛО начисления Акциза
                    if (TempExciseAmount > 0)
                    {
                        NewTotalRow = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(NewTotalRow);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayableExciseAccountsID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = TempExciseAmount;
                    }
                    //КОНЕЦ начисления Акциза

                    //НАЧАЛО начисления налога на прибыль
                    if (MarginalIncomeSum != 0)
                    {
                        // Profit tax is credited to OA_ProfitTaxPayableAccountID with the resolved
                        // cost unit, unlike the VAT and excise rows, which use the database
                        // default cost unit.
                        NewTotalRow = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(NewTotalRow);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = TempActualCostUnitID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_ProfitTaxPayableAccountID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = MarginalIncomeSum;
                    }
                    //КОНЕЦ начисления налога на прибыль
                }
            }

            //НАЧАЛО создания записи по списанию ТМЦ - недостача
            if (MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["Item type"].ToString()) == 0)//описание товара
            {
                // Item type 0 takes the stock path: an expense row on
                // OA_ExpenseForWriteOffAccountsID in register currency, marked main entry, with no
                // amount set here, followed by a credit row on the item's sub-account that carries
                // the shortage quantity.
                DataRow NewTResponsibleRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewTResponsibleRow);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_ExpenseForWriteOffAccountsID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = TempActualCostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;

                NewTResponsibleRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewTResponsibleRow);
                // This credit row carries the item line's SequenceNumber instead of -1, which sets
                // it apart from every other row this method adds for the item.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["SequenceNumber"].ToString());
                // The item's sub-account is resolved under the account stored on the item row, for
                // the row's OA_ItemsID, by the same lookup used for contractor accounts.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["OA_StockUnitsIDActualStockUnit"].ToString(), 8);
                // The credited quantity is the shortage itself, expressed in the item's actual
                // stock unit.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Shortage"].ToString(), 8);
                // For items with a second registration unit, the shortage in that unit is also
                // written, as Credit stock.
                if (MyDORVOTRO_Tools.GetBooleanValue(ItemsViewRow["Has a double registration unit"].ToString()))
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit stock"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Quantity in register unit"].ToString(), 8);
                }
            }
            //КОНЕЦ создания записи по списанию ТМЦ - недостача
            //НАЧАЛО создания записи по списанию ОС - в сумме износа - остальное в воле бухгалтера
            else
            {
                // Item type 1 writes off a fixed asset; item types other than 0 and 1 add no
                // write-off rows at all.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["Item type"].ToString()) == 1)//описание основного средства
                {

                    int WearAccountID = 0;
                    double FixedAssetDebit = 0, FixedAssetDebit2 = 0;
                    double WearCredit = 0, WearCredit2 = 0;
                    double BalanceQuantity = 0;
                    int BalanceStockUnitID = 0;


                    // The fixed asset's own sub-account, resolved the same way as the stock item
                    // account; its balance sets the amount written off.
                    int FixedAssetAccountID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()), ActiveDatabase, true, false);

                    BalanceQuantity = MyDORVOTRO_Tools.GetDoubleValue(ItemsViewRow["Shortage"].ToString(), 8);
                    BalanceStockUnitID = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_StockUnitsIDActualStockUnit"].ToString());

                    //стоимость для списания только из счетов, по которым есть списание (первоначальная или остаточная)
                    MyDPCCstruct.Date = _DocumentDate;
                    // The balance query uses the document cost centre OA_CostCentreID, not the
                    // row's resolved cost centre, together with register currency and the database
                    // cost unit, at the document date.
                    MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.CostUnitIDs = ActiveDatabase.OA_CostUnitID.ToString();

                    // ListFillData fills the shared AccountDatatable, filtered to the asset
                    // account. When it returns false the method returns at once: contractor and
                    // tax rows already appended stay, but no fixed-asset rows are added.
                    if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + FixedAssetAccountID + "", "", false, false, false, 0, ""))
                    {
                        return;
                    }
                    // Only the first returned row is read. With no rows the asset's cost stays 0,
                    // and a credit row of 0 is still posted below.
                    if (AccountDatatable.Rows.Count > 0)
                    {
                        FixedAssetDebit = MyDORVOTRO_Tools.GetDoubleValue(AccountDatatable.Rows[0]["Debit equivalent"].ToString(), 8);
                        FixedAssetDebit2 = MyDORVOTRO_Tools.GetDoubleValue(AccountDatatable.Rows[0]["Debit equivalent2"].ToString(), 8);
                    }

                    //переносим основную запись для недостачи ТМЦ
                    DataRow NewTFixedRow = BOTransaction.EntriesListView.NewRow();
                    // The asset account is credited with its debit balance in both equivalents and
                    // marked Is rate fixed, together with the shortage quantity and stock unit.
                    // This is the main entry and carries the item's SequenceNumber.
                    BOTransaction.EntriesListView.Rows.Add(NewTFixedRow);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["SequenceNumber"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = FixedAssetAccountID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = FixedAssetDebit;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent2"] = FixedAssetDebit2;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;

                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = BalanceQuantity;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = BalanceStockUnitID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;

                    // Reset before the wear lookup so that, when no wear balance is found, the
                    // residual computed below equals the full asset cost.
                    WearCredit2 = 0;
                    WearCredit = 0;

                    //со счета учета амортизации ОС
                    WearAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("TotalWearOA_AccountsID", "OA_Items", "OA_ItemsID=" + MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    bool tempNotValuable = MyDORVOTRO_Tools.GetBooleanValue(MyDORVOTRO_Tools.GetValue("NotValuable", "OA_Items", "OA_ItemsID=" + MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    // A positive wear account splits the write-off into accumulated wear and
                    // residual value. Without one, only items flagged NotValuable get a residual
                    // row.
                    if (WearAccountID > 0)
                    {
                        WearAccountID = MyAccount.GetAccountByParent(WearAccountID, AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()), ActiveDatabase, true, false);

                        // This second query reuses AccountDatatable and overwrites the asset
                        // balance read above, which is why FixedAssetDebit and FixedAssetDebit2
                        // were copied out before it. A false result again ends the method, after
                        // the asset credit row has already been added.
                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + WearAccountID + "", "", false, false, false, 0, ""))
                        {
                            return;
                        }
                        if (AccountDatatable.Rows.Count > 0)
                        {
                            WearCredit = MyDORVOTRO_Tools.GetDoubleValue(AccountDatatable.Rows[0]["Credit equivalent"].ToString(), 8);
                            WearCredit2 = MyDORVOTRO_Tools.GetDoubleValue(AccountDatatable.Rows[0]["Credit equivalent2"].ToString(), 8);
                        }

                        // The wear account is debited with its credit balance only when some wear
                        // has accrued in either equivalent.
                        if (WearCredit != 0 || WearCredit2 != 0)
                        {
                            DataRow NewTWearRow = BOTransaction.EntriesListView.NewRow();
                            BOTransaction.EntriesListView.Rows.Add(NewTWearRow);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = WearAccountID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = WearCredit;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = WearCredit2;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        }

                        //переносим остальное на требуемый счет
                        DataRow NewTFixedRow2 = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(NewTFixedRow2);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                        // The residual goes to the row's own expense account when one is set,
                        // otherwise to _OA_ExpenseAccountForFixedAssetWriteOffID. E.g. cost 5000
                        // and wear 3000 give a residual debit of 2000, so the debits of 3000 and
                        // 2000 match the 5000 credit.
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = ((MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDExpenseAccount"].ToString()) == 0) ? _OA_ExpenseAccountForFixedAssetWriteOffID : MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDExpenseAccount"].ToString()));
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = TempActualCostUnitID;
                        // Unlike the asset credit row, this residual row is not a main entry.
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
                        // Rounded to 8 decimals in both equivalents, so the residual row stays in
                        // step with the asset credit and the wear debit.
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Math.Round(FixedAssetDebit - WearCredit, 8);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = Math.Round(FixedAssetDebit2 - WearCredit2, 8);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    }
                    else
                    {
                        if (tempNotValuable)
                        {
                            // With no wear account, WearCredit and WearCredit2 are still 0, so the
                            // whole asset cost in both equivalents is debited to expense.
                            DataRow NewTFixedRow2 = BOTransaction.EntriesListView.NewRow();
                            BOTransaction.EntriesListView.Rows.Add(NewTFixedRow2);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = ((MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDExpenseAccount"].ToString()) == 0) ? _OA_ExpenseAccountForFixedAssetWriteOffID : MyDORVOTRO_Tools.GetIntValue(ItemsViewRow["OA_AccountsIDExpenseAccount"].ToString()));
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = TempActualCostCentreID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = TempActualCostUnitID;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Math.Round(FixedAssetDebit - WearCredit, 8);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = Math.Round(FixedAssetDebit2 - WearCredit2, 8);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        }
                    }
                }
            }
            //КОНЕЦ создания записи по списанию ОС - в сумме износа - остальное в воле бухгалтера
        }

        #endregion
    }
}
