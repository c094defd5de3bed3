/*
 * Builds the accounting entries for an accept operation from its item lines and invoice-expense
 * lines, and also copies item lines into invoice-expense rows. CreateTransactionEntries writes
 * everything into the shared BOTransaction.EntriesListView table in a fixed order: the seller
 * credit row at index 0, then item debits, invoice-expense debits, VAT, excise, free-supply rows
 * and finally income-tax and pension rows. FillEntry and the two gross-up helpers support that
 * build. Row 0 must stay the seller row because the income-tax rows read the seller account back
 * from it, and success is judged by whether ActiveDatabase's error count grew.
 * CopyOperationItemsToInvoiceExpensesItemsTable validates item accounts first, then appends rows
 * to InvoiceExpensesItemsView using the rates that GetRates loads into the shared MyCurrency
 * object.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace OA_BusinessObject
{
    public partial class AcceptOperation : IDisposable
    {
        #region PublicMethods

        /// <summary>
        /// Returns false when the input check fails or when any error was logged during the build;
        /// otherwise it balances the transaction and returns true. On a failed input check the
        /// previous entries are not cleared. On a build error the rows already added stay in
        /// EntriesListView.
        /// </summary>
        public bool CreateTransactionEntries()
        {
            // Errors are counted before and after the build rather than caught, so any error
            // recorded through ActiveDatabase by the calls below makes the method return false.
            int InitialErrorCount = ActiveDatabase.ErrorsCount();
            // FillFreeSupplyAccs fills this table for each free-accept item, and each of its rows
            // later becomes one credit on the free-accept income account.
            DataTable FreeSupplyValuesTable = new DataTable();
            FreeSupplyValuesTable.Columns.Add("OA_CostCentreID", typeof(int));
            FreeSupplyValuesTable.Columns.Add("OA_CostUnitID", typeof(int));
            FreeSupplyValuesTable.Columns.Add("FreeValue", typeof(double));
            // This rate is kept on the object and used by CalculateGrossAmountIncomeTaxAndPancion
            // whenever the seller has no rate of its own.
            DefaultIncomeTaxRate = MyDORVOTRO_Tools.GetDoubleValue(MyDORVOTRO_Tools.GetValue("[IncomeTaxRate]", "[OA_SalaryParameters]", "WHERE [OA_SalaryParametersID]>0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans), 8);
            // A zero value falls back to 20 percent, so together with the seller override the
            // effective income tax rate is never zero.
            if (DefaultIncomeTaxRate == 0)
            {
                DefaultIncomeTaxRate = 20;
            }

            double Row0_CreditAmount = 0;
            double AmountInExciseVATCurrency = 0;
            double ExciseAmount = 0;
            double lVAT = 0;
            double FreeSupplyTotalvalue = 0;
            double lNetTotal = 0;

            DataRow NewRow;
            bool rowsExist = false;
            // Validation runs before the table is cleared, so a failed check leaves the old
            // entries in place.
            if (!CheckInputsForTransaction())
            {
                return false;
            }
            // Clear removes the rows but keeps the columns, so the column added below survives
            // later calls and the Contains check stops it from being added twice.
            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                BOTransaction.EntriesListView.Clear();
            }
            if (!(BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber")))
            {
                // ManagerialSequenceNumber ties an entry to its source item line; rows that come
                // from no item line get -1.
                BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", System.Type.GetType("System.Int32"));
            }
            ReasignSequenceNumberSequenceNumber();
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = DocumentComment.Trim();
            BOTransaction.TransactionDocumentNumber = _TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;
            #region MainAccountRow

            // This first pass only totals values, because the seller credit needs the sum of all
            // Amount values (VAT and excise included) before any debit is written. Example: items
            // of 120 (VAT 20) and 60 (VAT 10) give a credit of 180 and a VAT total of 30.
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                Row0_CreditAmount = Row0_CreditAmount + MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8);
                lVAT = lVAT + MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8);
                ExciseAmount = ExciseAmount + MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString(), 8);

                // Free-accept amounts stay inside the seller credit and are also posted later as a
                // seller debit plus income credits.
                if (MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[i]["Free accept"].ToString()))
                {
                    FreeSupplyTotalvalue = FreeSupplyTotalvalue + MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8);
                    FillFreeSupplyAccs(FreeSupplyValuesTable, MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8), MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()), MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()));
                }
                // Type 2 amounts are totalled separately; a positive total switches on the
                // income-tax and pension rows at the end when the seller pays income tax.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) == 2)
                {
                    lNetTotal = lNetTotal + MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8);
                }

            }
            // The seller row must sit at index 0. The table was just cleared, so Rows.Count - 1
            // below also points at row 0, and the income-tax rows read the seller account from it.
            NewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewRow);

            BOTransaction.EntriesListView.Rows[0]["ManagerialSequenceNumber"] = -1;
            BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = MyAccount.GetAccountByParent(OA_ParentAccountForSellerID, AccountCategoryENUM.DebitorCreditor, _SellerID, this.ActiveDatabase, true);
            BOTransaction.EntriesListView.Rows[0]["Credit amount"] = Row0_CreditAmount;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
            // Unlike the item, VAT and excise rows, the seller row gets the fixed rate even when
            // the document currency is the register currency.
            if (IsRateFixed)
            {
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
            }
            BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            BOTransaction.EntriesListView.Rows[0]["Main entry"] = true;
            #endregion
            #region Fill items table in Warehouse Transaction

            // This second pass writes one debit per item line. Type 2 lines flagged as invoice
            // expense are the exception: they only set rowsExist, and their amounts come from
            // InvoiceExpensesItemsView instead.
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) == 2 && MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[i]["Is invoice expense"].ToString()))
                {
                    rowsExist = true;
                }
                else
                {

                    NewRow = BOTransaction.EntriesListView.NewRow(); ;
                    BOTransaction.EntriesListView.Rows.Add(NewRow);
                    // Copying the item's SequenceNumber here lets invoice-expense rows find this
                    // entry by managerial sequence number further down.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["SequenceNumber"].ToString());
                    // A zero cost centre on the item falls back to the document cost centre.
                    if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()) != 0)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString());
                    }
                    else
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                    }
                    // Stock items resolve their ledger account from the item's parent account and
                    // item id, and carry the quantity, the stock unit and the database's cost
                    // unit.
                    if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) != 2)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()), this.ActiveDatabase, true);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit quantity"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity"].ToString(), 8);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_StockUnitsID"].ToString());
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                        // The stock quantity in the register unit is only set when the item has a
                        // second registration unit.
                        if (MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()))
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit stock"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString(), 8);
                        }
                        // The debit is net of VAT and excise because those get their own debit
                        // rows, which keeps the seller credit balanced. Example: an item of 120
                        // with VAT 20 and no excise debits 100 here and 20 on the VAT row.
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = (MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString(), 8));
                    }
                    else
                    {
                        // Type 2 lines use the account stored on the line itself and the line's
                        // own cost unit, not the database cost unit.
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString());
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString());
                        // When the seller pays income tax, a positive amount is grossed up so the
                        // debit includes the withheld tax and any pension; 1000 at 20 percent
                        // without pension debits 1250. Otherwise the amount is posted net of VAT
                        // and excise, like a stock item.
                        if (MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8) > 0 && SellerIncomeTax)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = CalculateGrossAmountIncomeTaxAndPancion(MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8));
                        }
                        else
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = (MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Excise"].ToString(), 8));
                        }

                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                    // The rate is fixed on the row only when the document currency differs from
                    // the register currency.
                    if (IsRateFixed && _OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    }
                }
            }

            #endregion

            // This block runs only when at least one type 2 invoice-expense item was skipped
            // above. It then turns every expense row with a positive amount into a debit.
            if (rowsExist)
            {
                for (int i = 0; i < InvoiceExpensesItemsView.Rows.Count; i++)
                {
                    if (MyDORVOTRO_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Expense amount"].ToString(), 8) > 0)
                    {

                        NewRow = BOTransaction.EntriesListView.NewRow(); ;
                        BOTransaction.EntriesListView.Rows.Add(NewRow);

                        // An explicit account on the expense row wins; otherwise the account is
                        // resolved from the row's parent account and item, as for stock items.
                        if (MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_AccountsID"].ToString()) > 0)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_AccountsID"].ToString());
                        }
                        else
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_ParentAccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_ItemsID"].ToString()), this.ActiveDatabase, true);
                        }
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = MyDORVOTRO_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Expense amount"].ToString(), 8);
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                        if (MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_CostCentreID"].ToString()) != 0)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_CostCentreID"].ToString());
                        }
                        else
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                        }
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                        if (IsRateFixed && _OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                        }

                        // An expense row already tied to a saved entry keeps that entry id.
                        // Otherwise it is linked through the Sequence Number of the entry whose
                        // ManagerialSequenceNumber equals the row's ManagerialEntrySequenceNumber.
                        if (MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_EntriesID"].ToString()) > 0)
                        {
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Related OA_EntriesID"] = InvoiceExpensesItemsView.Rows[i]["OA_EntriesID"];
                        }
                        else
                        {
                            // GetValueFromDataTable receives the entries table, the result column,
                            // the key column and the key value; an empty result leaves the
                            // relation unset.
                            string lSequenceNumber = MyDORVOTRO_Tools.GetValueFromDataTable(BOTransaction.EntriesListView, "Sequence Number", "ManagerialSequenceNumber", InvoiceExpensesItemsView.Rows[i]["ManagerialEntrySequenceNumber"].ToString());
                            if (lSequenceNumber != "")
                            {
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Related sequence number"] = lSequenceNumber;
                            }

                        }


                    }
                }

            }

            #region VAT
            // All VAT totalled in the first pass goes to a single debit on the paid VAT account,
            // and a total that is not positive adds no row.
            if (lVAT > 0)
            {
                NewRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewRow);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayedVATAccountID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = lVAT;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                if (IsRateFixed && _OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;

                }
            }
            #endregion VAT
            #region Excise
            // Excise is posted like VAT but on its own account, and it is marked as not a main
            // entry.
            if (ExciseAmount > 0)
            {
                NewRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewRow);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayedExciseAccountID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = ExciseAmount;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                if (IsRateFixed && _OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;

                }
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
            }
            #endregion Excise

            // The free-supply total is debited back to the seller account as a main entry, beside
            // the full credit on row 0.
            if (FreeSupplyTotalvalue > 0)
            {
                NewRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewRow);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(OA_ParentAccountForSellerID, AccountCategoryENUM.DebitorCreditor, _SellerID, this.ActiveDatabase, true);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = FreeSupplyTotalvalue;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                // The fixed rate is set whenever IsRateFixed, without the register-currency check
                // used by the item, VAT and excise rows.
                if (IsRateFixed)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;

                // Each row of FreeSupplyValuesTable becomes a credit on the free-accept income
                // account, using that row's cost centre and cost unit rather than the document
                // ones.
                foreach (DataRow InternalRow in FreeSupplyValuesTable.Rows)
                {
                    NewRow = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(NewRow);

                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = _OA_IncomesAccountForFreeAcceptID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = InternalRow["FreeValue"];
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                    if (IsRateFixed)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = InternalRow["OA_CostCentreID"];
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = InternalRow["OA_CostUnitID"];
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;

                }
            }


            // Income-tax and pension rows are added per type 2 item. They use the same gross-up as
            // the item debits, so their amounts match the grossed-up debit of that item.
            if (lNetTotal > 0 && SellerIncomeTax)
            {
                // This flag is read once before the loop; when it is true, the pension expense
                // debit is left out.
                bool MissEmployerPensionFundAccruingEntries = MyDORVOTRO_Tools.GetBooleanValue(MyDORVOTRO_Tools.GetValue("[MissEmployerPensionFundAccruingEntries]", "[OA_SalaryParameters]", "WHERE [OA_SalaryParametersID]>0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                for (int i = 0; i < ItemsView.Rows.Count; i++)
                {
                    if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) == 2)
                    {
                        // Rows with a zero or negative amount are skipped, matching the rows whose
                        // debit was grossed up above.
                        double lSubTotal = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Amount"].ToString(), 8);
                        if (lSubTotal > 0)
                        {
                            // A zero cost centre on the item falls back to the document cost
                            // centre, as in the item pass.
                            int SubCostCentreID = _OA_CostCentreID;
                            if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()) != 0)
                            {
                                SubCostCentreID = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString());
                            }

                            double lAccumulatedPension;
                            double lIncomeTaxAmount;
                            lAccumulatedPension = 0;
                            lIncomeTaxAmount = 0;
                            // The ref overload also returns the gross amount, but only the tax and
                            // pension parts are used here. Example at 20 percent tax and 2 percent
                            // pension on 1000: tax is 250.00 and pension is 25.51.
                            CalculateGrossAmountIncomeTaxAndPancion(lSubTotal, ref lIncomeTaxAmount, ref lAccumulatedPension);
                            if (SellerIncomeTax)
                            {
                                // The tax is credited to the income tax account as a main entry.
                                // The next call repeats the seller account from row 0 with both
                                // amounts zero, which FillEntry leaves with no debit or credit.
                                FillEntry(OA_IncomeTaxAccountID, 0, lIncomeTaxAmount, true, ActiveDatabase.OA_CostUnitID, SubCostCentreID);
                                FillEntry(MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"].ToString()), 0, 0, false, ActiveDatabase.OA_CostUnitID, SubCostCentreID);
                                if (SellerAccumulatedPension)
                                {
                                    FillEntry(OA_AccumulatedPensionAccountID, 0, 0, true, ActiveDatabase.OA_CostUnitID, SubCostCentreID);
                                    // The pension amount is debited on the seller account read
                                    // from row 0. Unless the flag disables it, the same amount is
                                    // also debited on the pension expense account with the item's
                                    // own cost unit.
                                    FillEntry(MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"].ToString()), lAccumulatedPension, 0, false, ActiveDatabase.OA_CostUnitID, SubCostCentreID);
                                    if (!MissEmployerPensionFundAccruingEntries)
                                    {
                                        FillEntry(OA_AccumulatedPensionExpenseAccountID, lAccumulatedPension, 0, false, MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()), SubCostCentreID);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #region Check
            // Any error recorded during the build fails the method before balancing, and the
            // partly built entries stay in the table.
            if (ActiveDatabase.ErrorsCount() > InitialErrorCount)
            {
                return false;
            }
            else
            {
                // Balancing is left to the transaction object and runs only on the success path.
                BOTransaction.CorrectDisbalanceAndCheckProperties(true);
                return true;
            }
            #endregion
        }

        /// <summary>
        /// This overload returns only the gross amount and discards the tax and pension parts.
        /// </summary>
        private double CalculateGrossAmountIncomeTaxAndPancion(double lServiceAmount)
        {
            double IncomeTaxAmount = 0;
            double AccumulatedPension = 0;

            return CalculateGrossAmountIncomeTaxAndPancion(lServiceAmount, ref IncomeTaxAmount, ref AccumulatedPension);
        }

        /// <summary>
        /// Grosses a net amount up so that deducting income tax, plus pension when the seller
        /// accrues it, leaves the net amount. Each result is rounded to 2 decimals. Example with
        /// rate 20, pension 2 and net 1000: gross = 1000 / 0.8 / 0.98 = 1275.51, pension = 25.51,
        /// tax = (1275.51 - 25.51) * 0.2 = 250.00, and 1275.51 - 25.51 - 250.00 = 1000.
        /// </summary>
        private double CalculateGrossAmountIncomeTaxAndPancion(double lServiceAmount, ref double IncomeTaxAmount, ref double AccumulatedPension)
        {
            double lIncomeTaxRate = DefaultIncomeTaxRate;
            // The pension rate is fixed at 2 percent in this method.
            double lPensionRate = 2;
            // A seller-specific rate overrides the default only when it is non-zero.
            if (SellerIncomeTaxRate != 0)
            {
                lIncomeTaxRate = SellerIncomeTaxRate;
            }
            double lAmountWithIncomeTax = 0;

            if (SellerAccumulatedPension)
            {
                // Tax is charged on the gross amount after pension, which is why both divisors
                // apply. A rate of 100 makes a divisor zero, and double division then gives
                // infinity rather than an exception.
                lAmountWithIncomeTax = Math.Round(lServiceAmount / (1 - lIncomeTaxRate / 100) / (1 - lPensionRate / 100), 2);
                AccumulatedPension = SellerAccumulatedPension ? Math.Round(lAmountWithIncomeTax * lPensionRate / 100, 2) : 0;
                IncomeTaxAmount = Math.Round((lAmountWithIncomeTax - AccumulatedPension) * lIncomeTaxRate / 100, 2);
            }
            else
            {
                // Without pension the formula reduces to a single divisor: net 1000 at 20 percent
                // gives a gross of 1250.00 and tax of 250.00.
                lAmountWithIncomeTax = Math.Round(lServiceAmount / (1 - lIncomeTaxRate / 100), 2);
                AccumulatedPension = 0;
                IncomeTaxAmount = Math.Round(lAmountWithIncomeTax * lIncomeTaxRate / 100, 2);
            }

            return lAmountWithIncomeTax;
        }

        /// <summary>
        /// Appends one entry row with ManagerialSequenceNumber -1, so it never links to an item
        /// line. A non-zero debit wins over the credit, and when both are zero neither column is
        /// set. The rate is fixed only when the document currency differs from the register
        /// currency.
        /// </summary>
        private void FillEntry(int AccountID, double DebitAmount, double CreditAmount, bool IsMainEntry, int pOA_CostUnitID, int lOA_CostCentreID)
        {
            DataRow NewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewRow);
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = AccountID;
            if (DebitAmount != 0)
            {
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = DebitAmount;
            }
            else if (CreditAmount != 0)
            {
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = CreditAmount;
            }
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = lOA_CostCentreID;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = pOA_CostUnitID;
            if (IsRateFixed && _OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
            {
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
            }
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = IsMainEntry;
        }

        /// <summary>
        /// Returns true only when at least one item with type below 2 was copied. It returns false
        /// for an empty item list, and also when any such item lacks a parent account; in that case
        /// one error per offending row is logged and nothing is copied.
        /// </summary>
        public bool CopyOperationItemsToInvoiceExpensesItemsTable()
        {
            bool lInvoiceExpenseFound = false;
            int i;
            DataRow NewRow;
            bool noerrors = false;

            if (ItemsView.Rows.Count == 0)
            {
                return false;
            }

            for (i = 0; i < ItemsView.Rows.Count; i++)
            {
                // Every row is checked before anything is copied, so a single bad row stops the
                // whole copy. Row numbers in the message are 1-based, so index 2 is reported as
                // row 3.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) < 2 && MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0)
                {
                    // Set to true when any row fails the check, and true stops the copy below.
                    noerrors = true;
                    ActiveDatabase.ErrorAdd(0, "Missing data !", "<T>Register parent account not specified in Items table row:</T> " + (i + 1).ToString() + " !", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CopyOperationItemsToInvoiceExpensesItemsTable", "JaldaDor", 0);
                }
            }
            if (noerrors)
            {
                return false;
            }

            double CurrentRate = 1;
            double CurrentRate2 = 1;
            // The rates are fetched once and applied to every copied row.
            GetRates(ref CurrentRate, ref CurrentRate2);

            // Ids count down from GetInvoiceExpensesMinID, one per copied row. If it returns -3,
            // three copied rows get -3, -4 and -5.
            int InvoiceExpensesNewID = GetInvoiceExpensesMinID();
            for (i = 0; i < ItemsView.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) < 2)
                {
                    lInvoiceExpenseFound = true;
                    NewRow = InvoiceExpensesItemsView.NewRow();
                    // The row is filled before it is added to the table, using the current id and
                    // both rates.
                    FillItemInfoForInvoiceByInternalTranaction(NewRow, ItemsView.Rows[i], InvoiceExpensesNewID, CurrentRate, CurrentRate2);
                    InvoiceExpensesNewID--;

                    InvoiceExpensesItemsView.Rows.Add(NewRow);
                }
            }

            if (lInvoiceExpenseFound)
            {
                // AcceptChanges marks the new rows as unchanged, so they no longer count as added
                // in the table's change tracking. It is skipped when nothing was copied.
                InvoiceExpensesItemsView.AcceptChanges();
            }
            return lInvoiceExpenseFound;
        }

        /// <summary>
        /// With a fixed rate, the first rate is the document's fixed rate and the second is that
        /// rate scaled by the register currency's Rate2 on the document date; a fixed rate of 2 and
        /// a Rate2 of 0.5 give 2 and 1. Without a fixed rate, both values come from the document
        /// currency on that date. Either path reloads the shared MyCurrency object.
        /// </summary>
        private void GetRates(ref double CurrentRate, ref double CurrentRate2)
        {
            if (IsRateFixed)
            {
                this.MyCurrency.GetByID(this.ActiveDatabase.RegisterCurrenciesID, _DocumentDate, this.ActiveDatabase, true);
                CurrentRate = _Rate;
                CurrentRate2 = _Rate * this.MyCurrency.Rate2;
            }
            else
            {
                this.MyCurrency.GetByID(_OA_CurrenciesID, _DocumentDate, this.ActiveDatabase, true);
                CurrentRate = MyCurrency.Rate;
                CurrentRate2 = MyCurrency.Rate2;
            }
        }

        /// <summary>
        /// Blanks the fields that do not apply to the row's kind. Internal rows lose the parent
        /// account and the managerial sequence link. Other rows lose the cost centre, its name and
        /// the related entry id.
        /// </summary>
        private void ClearInfoForInvoiceByInternalTranaction(DataRow InvoiceExpensesItemsViewRow, bool isInternal)
        {
            if (isInternal)
            {
                InvoiceExpensesItemsViewRow["OA_ParentAccountsID"] = DBNull.Value;
                InvoiceExpensesItemsViewRow["ManagerialEntrySequenceNumber"] = DBNull.Value;
            }
            else
            {
                InvoiceExpensesItemsViewRow["OA_CostCentreID"] = DBNull.Value;
                InvoiceExpensesItemsViewRow["Cost centre"] = DBNull.Value;
                InvoiceExpensesItemsViewRow["OA_EntriesID"] = DBNull.Value;
            }
        }
        #endregion
    }
}
