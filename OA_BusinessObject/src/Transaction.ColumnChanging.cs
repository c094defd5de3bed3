/*
 * Keeps a transaction's entry rows in step between an editable view table, whose columns have
 * display names such as "Debit amount" and "Cost centre", and rows of another table.
 * OnColumnChanging checks each edit of a view column and passes it to a matching Set* helper; when
 * a helper returns false, the column keeps its current value. OnTableNewRow fills a new view row
 * with defaults, taken from ParametersView or from the last entry that is not deleted.
 * OnRowDeleting rolls a row back when CheckDocumentalConfirm refuses. SetEntryOneRow copies one
 * view row into a target row and folds each debit and credit pair into one signed value. The
 * shared SecondSetValue flag stops the helpers' own writes to the same row from being checked a
 * second time.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class Transaction : IDisposable
    {
        /// <summary>
        /// Copies the view row MyViewRow into MyRow. i is the zero-based position of the entry, and
        /// ActionInCaseDisbalanceInMainEntry carries the main entry's disbalance action from one
        /// call to the next. Each debit and credit pair becomes one signed column: the debit is
        /// kept as it is, and the credit is negated and rounded to 8 places. For example, debit 0
        /// with credit 150.25 stores -150.25. ID cells that read as 0 become DBNull. For currency,
        /// cost centre and cost unit, a zero is replaced by the database defaults instead.
        /// </summary>
        private void SetEntryOneRow(DataRow MyRow, DataRow MyViewRow, Int32 i, ref Int32 ActionInCaseDisbalanceInMainEntry)
        {
            // A zero account ID is stored as DBNull rather than 0, so the target row holds no
            // account instead of a reference to ID 0. The same zero-to-DBNull rule applies to most
            // of the ID columns further down.
            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_AccountsID"].ToString()) == 0 )
            {
                MyRow["OA_AccountsID"] = DBNull.Value; // Not Null Problem - Filtering 0
            }
            else
            {
                MyRow["OA_AccountsID"] = MyViewRow["OA_AccountsID"];
            }

            MyRow["Comment"] = MyViewRow["Comment"];

            // All six signed columns start at 0. A pair whose debit and credit are both zero
            // therefore stores 0 and does not keep an older value of MyRow.
            MyRow["Amount"] = 0;
            MyRow["Equivalent"] = 0;
            MyRow["Equivalent2"] = 0;
            MyRow["Quantity"] = 0;
            MyRow["Stock"] = 0;
            MyRow["StockAvailable"] = 0;

            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit amount"].ToString(), 8) != 0)
            {
                MyRow["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit amount"].ToString(), 8);
            }

            // The credit is tested after the debit, so when both cells are nonzero the credit
            // overwrites the debit. For example, debit 10 with credit 4 stores -4. The same order
            // holds for every pair below.
            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit amount"].ToString(), 8) != 0)
            {
                // Negating and then calling Math.Round with 8 keeps the credit at the same 8-place
                // precision the debit is read with. This pattern repeats for equivalent,
                // equivalent 2, quantity, stock and stock available.
                MyRow["Amount"] = Math.Round((-1) * MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit amount"].ToString(), 8), 8);
            }

            // Equivalent
            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit equivalent"].ToString(), 8) != 0)
            {
                MyRow["Equivalent"] = MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit equivalent"].ToString(), 8);
            }

            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit equivalent"].ToString(), 8) != 0)
            {
                MyRow["Equivalent"] = Math.Round((-1) * MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit equivalent"].ToString(), 8), 8);
            }

            // Equivalent 2
            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit equivalent2"].ToString(), 8) != 0)
            {
                MyRow["Equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit equivalent2"].ToString(), 8);
            }

            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit equivalent2"].ToString(), 8) != 0)
            {
                MyRow["Equivalent2"] = Math.Round((-1) * MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit equivalent2"].ToString(), 8), 8);
            }

            // Quantity
            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit quantity"].ToString(), 8) != 0)
            {
                MyRow["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit quantity"].ToString(), 8);
            }

            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit quantity"].ToString(), 8) != 0)
            {
                MyRow["Quantity"] = Math.Round((-1) * MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit quantity"].ToString(), 8), 8);
            }

            // Stock
            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit stock"].ToString(), 8) != 0)
            {
                MyRow["Stock"] = MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit stock"].ToString(), 8);
            }

            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit stock"].ToString(), 8) != 0)
            {
                MyRow["Stock"] = Math.Round((-1) * MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit stock"].ToString(), 8), 8);
            }

            // Stock Available
            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit stock available"].ToString(), 8) != 0)
            {
                MyRow["StockAvailable"] = MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit stock available"].ToString(), 8);
            }

            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit stock available"].ToString(), 8) != 0)
            {
                MyRow["StockAvailable"] = Math.Round((-1) * MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit stock available"].ToString(), 8), 8);
            }

            // Reverse entry
            MyRow["IsReverseEntry"] = 0;
            // A negative value typed on either side of the equivalent pair or the stock pair marks
            // the entry as a reverse entry (1). Amounts, quantities, equivalent 2 and stock
            // available play no part in this test. For example, Credit stock -5 stores Stock 5 and
            // sets IsReverseEntry to 1.
            if (MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit equivalent"].ToString(), 8) < 0 || 
                MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit equivalent"].ToString(), 8) < 0 ||
                MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Debit stock"].ToString(), 8) < 0 ||
                MyDORVOTRO_Tools.GetDoubleValue(MyViewRow["Credit stock"].ToString(), 8) < 0)
            {
                MyRow["IsReverseEntry"] = 1;
            }

            // Register rate
            MyRow["StockRegisterRate"] = MyViewRow["Stock register rate"];

            // Main entry
            MyRow["MainEntry"] = MyDORVOTRO_Tools.GetBooleanValue(MyViewRow["Main entry"].ToString());
            
            // Others
            MyRow["Rate"] = MyViewRow["Rate"];
            MyRow["Rate2"] = MyViewRow["Rate2"];
            // The view row is renumbered to i + 1 before its number is copied. So i = 0 gives both
            // rows sequence number 1, and both tables end up numbered in the order in which the
            // caller passes i.
            MyViewRow["Sequence number"] = i + 1;
            MyRow["SequenceNumber"] = MyViewRow["Sequence number"];
            MyRow["Memorial"] = MyViewRow["Memorial"];
            MyRow["IsRateFixed"] = MyViewRow["Is rate fixed"];
            MyRow["InternalTurnOver"] = 0; // Left default false
            MyRow["MainEntryID"] = MyViewRow["MainEntryID"];
            
            // Not Null Problem with zerows
            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_CashflowCategoriesID"].ToString()) == 0)
            {
                MyRow["OA_CashflowCategoriesID"] = DBNull.Value;
            }
            else
            {
                MyRow["OA_CashflowCategoriesID"] = MyViewRow["OA_CashflowCategoriesID"];
            }

            // A zero currency, cost centre or cost unit is not left empty like the plain foreign
            // keys. It is replaced by the register currency and the default cost centre and cost
            // unit held by ActiveDatabase.
            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_CurrenciesID"].ToString()) == 0)
            {
                MyRow["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
            }
            else
            {
                MyRow["OA_CurrenciesID"] = MyViewRow["OA_CurrenciesID"];
            }

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_CostCentreID"].ToString()) == 0)
            {
                MyRow["OA_CostCentreID"] = ActiveDatabase.OA_CostCentreID;
            }
            else
            {
                MyRow["OA_CostCentreID"] = MyViewRow["OA_CostCentreID"];
            }

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_CostUnitID"].ToString()) == 0)
            {
                MyRow["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
            }
            else
            {
                MyRow["OA_CostUnitID"] = MyViewRow["OA_CostUnitID"];
            }

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_StockUnitsID"].ToString()) == 0)
            {
                MyRow["OA_StockUnitsID"] = DBNull.Value;
            }
            else
            {
                MyRow["OA_StockUnitsID"] = MyViewRow["OA_StockUnitsID"];
            }

            // The transaction, related entry and related transaction IDs follow the zero-to-DBNull
            // rule, so a row with no link to another entry stores no reference at all.
            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_TransactionsID"].ToString()) == 0)
            {
                MyRow["OA_TransactionsID"] = DBNull.Value;
            }
            else
            {
                MyRow["OA_TransactionsID"] = MyViewRow["OA_TransactionsID"];
            }

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["Related OA_EntriesID"].ToString()) == 0)
            {
                MyRow["RelatedOA_EntriesID"] = DBNull.Value;
            }
            else
            {
                MyRow["RelatedOA_EntriesID"] = MyViewRow["Related OA_EntriesID"];
            }

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["Related OA_TransactionsID"].ToString()) == 0)
            {
                MyRow["RelatedOA_TransactionsID"] = DBNull.Value;
            }
            else
            {
                MyRow["RelatedOA_TransactionsID"] = MyViewRow["Related OA_TransactionsID"];
            }

            MyRow["AmountCalculationType"] = MyViewRow["Amount calculation type"];

            // Action in case disbalance
            if (MyViewRow["Main entry"].ToString() == "True")
            {
                // A main entry (cell text exactly "True") stores its own disbalance action and
                // passes it out through the ref parameter. Any other entry takes whatever that
                // parameter holds. The caller must keep one variable across all calls for a
                // transaction. Entries handled before the main entry get the value the caller
                // started with. This test compares the cell's text, not the GetBooleanValue result
                // used for MainEntry above.
                MyRow["ActionInCaseDisbalance"] = MyViewRow["Action in case disbalance"];
                // For eugenium entries - Set intances
                ActionInCaseDisbalanceInMainEntry = MyDORVOTRO_Tools.GetIntValue(MyViewRow["Action in case disbalance"].ToString());
            }
            else 
            {
                MyRow["ActionInCaseDisbalance"] = ActionInCaseDisbalanceInMainEntry;
            }


            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_SalaryResultsID"].ToString()) == 0)
            {
                MyRow["OA_SalaryResultsID"] = DBNull.Value;
            }
            else
            {
                MyRow["OA_SalaryResultsID"] = MyViewRow["OA_SalaryResultsID"];
            }

            MyRow["RelatedSequenceNumber"] = MyViewRow["Related sequence number"];
            MyRow["TransferWithinCostCentreGroup"] = 0; // Default false

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_ManagerialEntriesIDCommitment"].ToString()) == 0)
            {
                MyRow["OA_ManagerialEntriesIDCommitment"] = DBNull.Value;
            }
            else
            {
                MyRow["OA_ManagerialEntriesIDCommitment"] = MyViewRow["OA_ManagerialEntriesIDCommitment"];
            }

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_BudgetID"].ToString()) == 0)
            {
                MyRow["OA_BudgetID"] = DBNull.Value;
            }
            else
            {
                MyRow["OA_BudgetID"] = MyViewRow["OA_BudgetID"];
            }

            // The budget date stays empty when the cell is DBNull or holds DateTime.MinValue; any
            // other date is copied as it is. DateTime.Parse works on the cell's text form in the
            // current culture.
            if (DBNull.Value.Equals(MyViewRow["Budget transaction date"]))
            {
                MyRow["BudgetTransactionDate"] = DBNull.Value;
            }
            else
            {
                if (DateTime.Parse(MyViewRow["Budget transaction date"].ToString()) == DateTime.MinValue)
                {
                    MyRow["BudgetTransactionDate"] = DBNull.Value;
                }
                else
                {
                    MyRow["BudgetTransactionDate"] = MyViewRow["Budget transaction date"];
                }
            }

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_CostUnitIDApprovedBudget"].ToString()) == 0)
            {
                MyRow["OA_CostUnitIDApprovedBudget"] = DBNull.Value;
            }
            else
            {
                MyRow["OA_CostUnitIDApprovedBudget"] = MyViewRow["OA_CostUnitIDApprovedBudget"];
            }

            if (MyDORVOTRO_Tools.GetIntValue(MyViewRow["OA_AgreementsID"].ToString()) == 0)
            {
                MyRow["OA_AgreementsID"] = DBNull.Value;
            }
            else
            {
                MyRow["OA_AgreementsID"] = MyViewRow["OA_AgreementsID"];
            }
        }

        /// <summary>
        /// Handles a row that is about to be deleted. When CheckDocumentalConfirm returns false,
        /// the row's pending changes are rolled back with RejectChanges. Otherwise the row is left
        /// alone.
        /// </summary>
        private void OnRowDeleting(object sender, DataRowChangeEventArgs args)
        {
            // Proveruj datalist eventove
            if (CheckDocumentalConfirm() == false)
            {
                args.Row.RejectChanges();
            }
        }

        /// <summary>
        /// Fills a new view row with defaults before the user edits it. The first row takes its
        /// values from the single parameters row and becomes the main entry. Later rows copy
        /// currency, rates and cost centre from the last row that is not deleted. When
        /// CheckDocumentalConfirm refuses, the row gets no defaults and SecondSetValue is not
        /// touched.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            // Proveruj datalist eventove
            if (CheckDocumentalConfirm() == false)
            {
                return;
            }

            // The flag stays raised for the whole method. Any OnColumnChanging call caused by the
            // assignments below therefore returns at once instead of running the per-column
            // checks. The flag is cleared again at the end.
            SecondSetValue = true;

            // Rows.Count also counts rows in the Deleted state. Rows that were deleted but not yet
            // accepted keep the view out of this first-row branch.
            if (EntriesListView.Rows.Count == 0) // Prott roww
            {
                // The first entry reads the register currency, cost centre and cost unit from
                // ParametersView.Rows[0], so that row must exist.
                args.Row["Currency"] = ParametersView.Rows[0]["Register currency"];
                args.Row["OA_CurrenciesID"] = ParametersView.Rows[0]["RegisterCurrenciesID"];
                args.Row["Cost centre"] = ParametersView.Rows[0]["Cost centre name"];
                args.Row["OA_CostCentreID"] = ParametersView.Rows[0]["OA_CostCentreID"];
                args.Row["Cost unit"] = ParametersView.Rows[0]["Cost unit name"];
                args.Row["Cost unit code"] = ParametersView.Rows[0]["Cost unit code"];

                // The cost centre group is copied only when the parameters row has one. A DBNull
                // there leaves the new row's own default in place.
                if (!DBNull.Value.Equals(ParametersView.Rows[0]["OA_CostCentreGroupID"]))
                {
                    args.Row["OA_CostCentreGroupID"] = ParametersView.Rows[0]["OA_CostCentreGroupID"];
                }

                args.Row["OA_CostUnitID"] = ParametersView.Rows[0]["OA_CostUnitID"];

                args.Row["Main entry"] = 1;
                // Called directly because the guard flag keeps OnColumnChanging from reacting to
                // the OA_CurrenciesID assignment above. Its return value is not checked.
                SetOA_CurrenciesID(ParametersView.Rows[0]["RegisterCurrenciesID"].ToString(), args.Row);
                args.Row["Sequence number"] = 1;
            }
            else // Second or some row
            {
                // Set last valid Currency selection
                int x = EntriesListView.Rows.Count - 1;
                // Walks back from the last index and lowers x for each deleted row until it finds
                // one that is not Deleted. Rows [ok, ok, deleted] end with x = 1. If every row is
                // deleted, x ends at -1 and the block below is skipped. The new row then gets no
                // currency, cost centre or sequence number.
                for (int i = x; i >= 0; i--)
                {
                    if (EntriesListView.Rows[i].RowState != DataRowState.Deleted)
                    {
                        break;
                    }

                    x--;
                }

                // Check if [x] valid
                if (x >= 0)
                {
                    // Currency, both rates and the cost centre follow the previous entry, but the
                    // cost unit is always reset to the parameters default. The sequence number set
                    // below is Count + 1, and Count includes deleted rows. So with three rows, one
                    // of them Deleted, the new row gets 4.
                    args.Row["Currency"] = EntriesListView.Rows[x]["Currency"];
                    args.Row["OA_CurrenciesID"] = EntriesListView.Rows[x]["OA_CurrenciesID"];
                    args.Row["Rate"] = EntriesListView.Rows[x]["Rate"];
                    args.Row["Rate2"] = EntriesListView.Rows[x]["Rate2"];
                    args.Row["Cost centre"] = EntriesListView.Rows[x]["Cost centre"];
                    args.Row["OA_CostCentreID"] = EntriesListView.Rows[x]["OA_CostCentreID"];

                    // Always Defaul
                    args.Row["Cost unit"] = ParametersView.Rows[0]["Cost unit name"];
                    args.Row["Cost unit code"] = ParametersView.Rows[0]["Cost unit code"];
                    args.Row["OA_CostUnitID"] = ParametersView.Rows[0]["OA_CostUnitID"];

                    // Set cost centre group
                    String OA_CostCentreGroupID = MyDORVOTRO_Tools.GetValue("OA_CostCentreGroupID", "OA_CostCentre", "OA_CostCentreID=" + EntriesListView.Rows[x]["OA_CostCentreID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // The group is read from OA_CostCentre for the copied cost centre ID. An empty
                    // string result leaves OA_CostCentreGroupID unset. A non-empty result is
                    // stored as an integer.
                    if (OA_CostCentreGroupID != "")
                    {
                        args.Row["OA_CostCentreGroupID"] = MyDORVOTRO_Tools.GetIntValue(OA_CostCentreGroupID);
                    }

                    // Set new numbering
                    args.Row["Sequence number"] = EntriesListView.Rows.Count + 1;

                    // Is rate fixed
                    args.Row["Is rate fixed"] = (Boolean) false;

                    // Set new amounts to prevent DataTable error
                    CalculareNewDebitOrCredit(args.Row);
                }
            }
            
            // ClearStockFields runs for both branches, including the case where every earlier row
            // is deleted. So it runs for each new row that passed CheckDocumentalConfirm.
            ClearStockFields(args.Row);

            SecondSetValue = false;
        }

        /// <summary>
        /// Checks each proposed value of a view column before it is stored. Numeric columns are
        /// first normalised with GetDoubleValue at 8 places. The matching Set* helper then updates
        /// the dependent columns of the row. When a helper returns false, ProposedValue is set back
        /// to the row's current value, so the column keeps what it had. Columns not listed in the
        /// switch are accepted unchanged. Any exception inside the switch is swallowed, and
        /// ProposedValue is stored as it stands at that moment.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // Second set values - always true
            if (SecondSetValue == true)
            {
                // Re-entry guard. The Set* helpers write other columns of the same row, and each
                // such write raises this event again. While the flag is set, those nested writes
                // pass through unchecked.
                return;
            }

            // FROM Buttons in mainLedgerEntries and others - Proveruj datalist eventove
            if (args.Column.ColumnName != "" && CheckDocumentalConfirm() == false)
            {
                // A refusal keeps the old value by proposing the current cell content, not by
                // throwing. The edit simply has no effect and the caller sees no error.
                args.ProposedValue = args.Row[args.Column.ColumnName];
                return;
            }

            // FROM Grid Datalist - Proveruj datalist eventove
            try
            {
                // The switch matches the view's display column names exactly, including spaces and
                // case. A column whose name differs falls through and is stored without any check.
                switch (args.Column.ColumnName)
                {
                    case "Account":
                        if (SetEntryAccount(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_AccountsID":
                        if (SetEntryOA_AccountsID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Debit amount":
                        // The proposed value is replaced by the GetDoubleValue result before the
                        // helper sees it. The column therefore receives the normalised number, and
                        // the helper receives that number's text form. The other debit, credit,
                        // quantity and stock cases do the same.
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetDebitAmount(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Credit amount":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetCreditAmount(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Currency":
                        if (SetCurrency(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_CurrenciesID":
                        if (SetOA_CurrenciesID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Is rate fixed":
                        if (SetIsRateFixed(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Rate":
                        if (SetRate(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Rate2":
                        if (SetRate2(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Debit equivalent":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetDebitequivalent(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Credit equivalent":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetCreditEquivalent(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Debit equivalent2":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetDebitequivalent2(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Credit equivalent2":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetCreditEquivalent2(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Debit quantity":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetDebitquantity(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Credit quantity":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetCreditquantity(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Debit stock":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetDebitstock(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Credit stock":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetCreditstock(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Stock register rate":
                        if (SetRegisterRate(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Debit stock available":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetDebitStockAvailable(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Credit stock available":
                        args.ProposedValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (SetCreditStockAvailable(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Unit":
                        if (SetEntryUnit(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_StockUnitsID":
                        if (SetEntryOA_StockUnitsID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Cost centre":
                        if (SetCostCentre(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_CostCentreID":
                        if (SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Cost unit code":
                        if (SetCostUnitCode(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Cost unit":
                        if (SetCostUnit(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_CostUnitID":
                        if (SetOA_CostUnitID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Cash flow":
                        if (SetCashFlowAbridgment(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_CashflowCategoriesID":
                        if (SetOA_CashflowCategoriesID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Amount calculation type":
                        // Only the first character of the proposed text reaches the helper, and
                        // its result is ignored, so this column is never rolled back here. An
                        // empty text makes Substring throw, and the catch below swallows that
                        // exception.
                        SetAmountCalculationType(args.ProposedValue.ToString().Substring(0, 1), args.Row);
                        break;

                    case "Action in case disbalance":
                        if (SetActionInCaseDisbalance(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_ItemsID":
                        // OA_ItemsID is not set through this handler. An edit records error 51048,
                        // which points to the account columns, and no helper runs.
                        ActiveDatabase.ErrorAdd(51048, "", "Use [OA_Accounts] or [Account] fields for update [OA_ItemsID]", "",
                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "OnColumnChanging", "JaldaDor", 0);
                        break;

                    case "Related OA_EntriesID":
                        if (SetRelatedOA_EntriesID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Related document number" :
                        if (SetRelatedocumentNumber(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Related sequence number":
                        // The helper's result is not checked, so this handler never rolls back a
                        // related sequence number.
                        SetRelateSequenceNumber(args.ProposedValue.ToString(), args.Row);
                        break;

                    case "Memorial":
                        if (SetMemorial(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Main entry":
                        if (SetMainEntry(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_BudgetID":
                        if (SetOA_BudgetID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Budget":
                        if (SetBudget(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_CostUnitIDApprovedBudget":
                        if (SetOA_CostUnitIDApprovedBudget(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_ManagerialEntriesIDCommitment":
                        if (SetOA_ManagerialEntriesIDCommitment(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_AgreementsID":
                        if (SetOA_AgreementsID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                } // End of switch
            }
            catch 
            {
            }

            // Clearing the flag here closes both the nested-write window a helper opened and the
            // one raised after a refusal, so the next user edit is checked again.
            SecondSetValue = false;
        }

        // End of OnColumnChanging

        #region Subordinates

        private Boolean SetBudget(String NewValue, DataRow CurrentRow)
        {  // Budget/CostUnitRequired
            // Looks up a budget by name. When found, it writes the budget's ID and name to the row
            // and fills an empty budget date. The flag is raised first so that these writes skip
            // OnColumnChanging's checks. Budget fields are cleared before any check. An empty or
            // "0" value, a missing license, a lookup error or an empty lookup result therefore all
            // return false with the fields already cleared.
            SecondSetValue = true;

            // Clear budget fields
            ClearAllBudgetFields(CurrentRow);

            // Check for empty values
            if ((NewValue == "0") || (NewValue == ""))
            {
                return false;
            }

            // Budget use requires LicenseBudgetAccounting. With 0, the edit is refused and error
            // 51279 is logged with the transaction and entry reference built by
            // TransactionsID_AndEntryIndexMessage.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "",
                                        TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "SetOA_ManagerialEntriesIDCommitment",
                                        "JaldaDor", 0);
                return false;
            }

            // Check if exist Budget
            String Budget_ID = "";
            // Single quotes are doubled before the name goes into the filter. If no budget has
            // that name, the value is rejected.
            Budget_ID = MyDORVOTRO_Tools.GetValue("OA_BudgetID", "OA_Budget", "Name =N'" + NewValue.Replace("'", "''") + "'", 
                                              ActiveDatabase.DBCeConnection, 
                                              ActiveDatabase.DBConnection, 
                                              ActiveDatabase.CommandTimeout, 
                                              ActiveDatabase.oCeTrans, 
                                              ActiveDatabase.oTrans);

            // GetValue reports failure through ErrorNumber rather than by throwing. A nonzero
            // value is copied into ActiveDatabase's error list, together with the tool's
            // description and command, and the edit is refused.
            if (MyDORVOTRO_Tools.ErrorNumber != 0)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, MyDORVOTRO_Tools.ErrorDescription, "",
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "SetOA_ManagerialEntriesIDCommitment",
                                        "JaldaDor", 0);
                return false;
            }

            // An empty lookup result refuses the edit, so no ID is written.
            if (Budget_ID == "")
            {
                return false;
            }

            // The ID and the name are written together, so the two budget columns describe the
            // same budget.
            CurrentRow["OA_BudgetID"] = Budget_ID;
            CurrentRow["Budget"] = NewValue;

            // Set transaction date
            if (DBNull.Value.Equals(CurrentRow["Budget transaction date"]))
            {
                // A budget date already present is kept; only an empty one takes
                // this.TransactionDate.
                CurrentRow["Budget transaction date"] = this.TransactionDate;
            }

            return true;
        }

        /// <summary>
        /// Counterpart of SetBudget that starts from the ID. It reads the name from OA_Budget for
        /// that ID and writes both columns. It raises the flag, clears the budget fields and checks
        /// the license in the same order as SetBudget. It returns false for an empty or "0" value,
        /// a missing license or a lookup error.
        /// </summary>
        private Boolean SetOA_BudgetID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            // Clearing comes before the empty check. An empty or "0" ID therefore returns false
            // only after ClearAllBudgetFields has already run.
            ClearAllBudgetFields(CurrentRow);

            // Check for empty values
            if ( (NewValue == "0") || (NewValue == "") )
            {
                return false;
            }

            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "",
                                        TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "SetOA_ManagerialEntriesIDCommitment",
                                        "JaldaDor", 0);
                return false;
            }

            String Budget_Name = "";
            // The ID text goes through GetIntValue before it is put into the filter, so the filter
            // holds only an integer. For "12" it reads OA_BudgetID = 12.
            Budget_Name = MyDORVOTRO_Tools.GetValue("Name", "OA_Budget", "OA_BudgetID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                ActiveDatabase.DBCeConnection,
                                                ActiveDatabase.DBConnection,
                                                ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans,
                                                ActiveDatabase.oTrans);
            if (MyDORVOTRO_Tools.ErrorNumber != 0)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, MyDORVOTRO_Tools.ErrorDescription, "",
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "SetOA_ManagerialEntriesIDCommitment",
                                        "JaldaDor", 0);
                return false;
            }

            // OA_BudgetID gets the integer form of the input rather than the raw text, so it
            // matches the value used in the lookup filter.
            CurrentRow["OA_BudgetID"] = MyDORVOTRO_Tools.GetIntValue(NewValue);
            CurrentRow["Budget"] = Budget_Name;

            // Set transaction date
            if (DBNull.Value.Equals(CurrentRow["Budget transaction date"]))
            {
                // As in SetBudget, an existing budget date is left alone and only an empty one
                // takes the transaction date.
                CurrentRow["Budget transaction date"] = this.TransactionDate;
            }

            return true;
        }

        #endregion
    } // End of main
} // End of namespace
