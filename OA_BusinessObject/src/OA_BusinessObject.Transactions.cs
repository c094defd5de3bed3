/*
 * Values the stock-item rows of a transaction's in-memory EntriesListView and writes the results
 * back into their debit or credit amount, equivalent and rate columns. Returned goods, and
 * reversed write-offs, are valued by a LIFO pass that reads earlier transactions from the database
 * and then merges in the current transaction's rows. Ordinary write-offs are valued by the method
 * stored in OA_Accounts.WriteOffMethod, either by an average over balances or by GetFIFO_LIFO. The
 * field CurrenctManEntryIndexInEntriesList is shared state:
 * RealCalculateWriteOffAmountByStockValues sets it before valuing, the average helpers only fold
 * in rows below it, and CorrectMainEntry adjusts the debit of the row at that index.
 * GetItemPrimeCost reuses the same valuation to price one unit of an item at a given date; it
 * changes TransactionDate for the call and restores it on each of its return paths.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject {
    /// <summary>
    /// Represents a financial transaction and provides methods for calculating
    /// debit/credit income, write-offs, and cost valuations using various
    /// accounting methods (FIFO, LIFO, and Average).
    /// </summary>
    public partial class Transaction : IDisposable {
        // ------------------------------------------------------------------
        // Instance Methods (Debit/Credit Calculations)
        // ------------------------------------------------------------------

        /// <summary>
        /// Calculates debit and credit income based on historical stock values,
        /// valued with the LIFO logic for returned goods.
        /// </summary>
        /// <param name="CurrentRow">The row in the EntriesListView to compute values for.</param>
        /// <param name="pStockValue">The stock used for the calculation.</param>
        /// <param name="pIsReverseEntry">True if this entry reverses a previous one; false otherwise.</param>
        private Boolean CalculateDebitIncomeByStockValues(DataRow CurrentRow, Double pStockValue, Boolean pIsReverseEntry) {
            // If no item is linked, nothing to calculate
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) == 0) {
                // A row with no linked item is left untouched and still counts as success, so the
                // caller's processing of the remaining rows goes on.
                return true;
            }

            // Valuation runs in two cases only: calculation type 1 on a normal entry, or type 0
            // (write-off) on a reverse entry. Every other combination falls through to the final
            // return true and leaves the row unchanged.
            if ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["Amount calculation type"].ToString()) == 1 && !pIsReverseEntry) ||
                (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Amount calculation type"].ToString()) == 0 && pIsReverseEntry)) {
                // A zero stock has nothing to value, so the row keeps its current amounts and the
                // method reports success.
                if (pStockValue == 0) {
                    return true;
                }

                // The row's position is later used to read EntriesListView.Rows at that index, so
                // CurrentRow is expected to belong to EntriesListView for the method column and
                // the merged rows to line up.
                Int32 iIndexInEntriesList = CurrentRow.Table.Rows.IndexOf(CurrentRow);
                Double iEquivalentAmountInTransactionCurrency = 0;
                Double iEquivalentAmountInRegisterCurrency = 0;

                // Perform the historical calculation via GetAmount_ReturnTheGoods
                if (!GetAmount_ReturnTheGoods(
                    MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()),
                    MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()),
                    MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreGroupID"].ToString()),
                    MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_EntriesID"].ToString()),
                    iIndexInEntriesList,
                    pStockValue,
                    ref iEquivalentAmountInTransactionCurrency,
                    ref iEquivalentAmountInRegisterCurrency
                )) {
                    // The row is only written after a successful valuation, so on failure it keeps
                    // its previous values.
                    return false;
                }

                // Round the results for consistency
                iEquivalentAmountInTransactionCurrency = Math.Round(iEquivalentAmountInTransactionCurrency, 8);
                // Both results are rounded to 8 decimals, the same precision used by every
                // GetDoubleValue read in this file, so the ratios below divide values of matching
                // precision.
                iEquivalentAmountInRegisterCurrency = Math.Round(iEquivalentAmountInRegisterCurrency, 8);

                // Populate the row's fields based on reversed/not-reversed
                if (!pIsReverseEntry) {
                    // Normal debit income
                    CurrentRow["Debit equivalent"] = iEquivalentAmountInTransactionCurrency;
                    // The credit side is cleared and both rates are reset to 0 before they are
                    // computed. A rate whose divisor turns out to be 0 therefore stays at 0 rather
                    // than keeping an older value.
                    CurrentRow["Debit equivalent2"] = iEquivalentAmountInRegisterCurrency;
                    CurrentRow["Credit amount"] = 0;
                    CurrentRow["Credit equivalent"] = 0;
                    CurrentRow["Credit equivalent2"] = 0;
                    CurrentRow["Is rate fixed"] = true;
                    CurrentRow["Rate"] = 0;
                    CurrentRow["Rate2"] = 0;

                    // Rate calculations dependent on currency
                    if (CurrentRow["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID.ToString()) {
                        // Row in the first register currency: the amount equals the
                        // transaction-currency equivalent and Rate is 1. Rate2 is the ratio of the
                        // two equivalents, for example 50 / 100 = 0.5 when the equivalents are 100
                        // and 50.
                        CurrentRow["Debit amount"] = iEquivalentAmountInTransactionCurrency;
                        CurrentRow["Rate"] = 1;
                        if (iEquivalentAmountInTransactionCurrency != 0) {
                            CurrentRow["Rate2"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit equivalent2"].ToString(), 8)
                                                  / iEquivalentAmountInTransactionCurrency;
                        }
                    } else if (CurrentRow["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID2.ToString()) {
                        // Row in the second register currency: the amount comes from the
                        // register-currency equivalent and Rate2 is 1. With equivalents 100 and
                        // 50, Rate = 100 / 50 = 2.
                        CurrentRow["Debit amount"] = iEquivalentAmountInRegisterCurrency;
                        if (iEquivalentAmountInRegisterCurrency != 0) {
                            CurrentRow["Rate"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit equivalent"].ToString(), 8)
                                                 / iEquivalentAmountInRegisterCurrency;
                        }
                        CurrentRow["Rate2"] = 1;
                    } else {
                        // Some other currency
                        if (iEquivalentAmountInTransactionCurrency != 0) {
                            CurrentRow["Rate"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit equivalent"].ToString(), 8)
                                                 / iEquivalentAmountInTransactionCurrency;
                        }
                        if (iEquivalentAmountInRegisterCurrency != 0) {
                            CurrentRow["Rate2"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit equivalent2"].ToString(), 8)
                                                  / iEquivalentAmountInRegisterCurrency;
                        }
                    }
                } else {
                    // Reverse debit income (subtract the amounts)
                    CurrentRow["Credit equivalent"] = Math.Round(iEquivalentAmountInTransactionCurrency * -1, 8);
                    CurrentRow["Credit equivalent2"] = Math.Round(iEquivalentAmountInRegisterCurrency * -1, 8);
                    CurrentRow["Debit amount"] = 0;
                    CurrentRow["Debit equivalent"] = 0;
                    CurrentRow["Debit equivalent2"] = 0;
                    CurrentRow["Is rate fixed"] = true;
                    CurrentRow["Rate"] = 0;
                    CurrentRow["Rate2"] = 0;

                    if (CurrentRow["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID.ToString()) {
                        // First register currency: Credit amount mirrors the negated
                        // transaction-currency equivalent and Rate is fixed at 1.
                        CurrentRow["Credit amount"] = Math.Round(iEquivalentAmountInTransactionCurrency * -1, 8);
                        CurrentRow["Rate"] = 1;
                        if (iEquivalentAmountInTransactionCurrency != 0) {
                            // The stored credit equivalent is the negated value, so it is divided
                            // by the negated amount.
                            CurrentRow["Rate2"] = Math.Round(
                                MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent2"].ToString(), 8)
                                / (iEquivalentAmountInTransactionCurrency * -1), 8);
                        }
                    } else if (CurrentRow["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID2.ToString()) {
                        // Second register currency: with results -100 and -50, the credit
                        // equivalents are 100 and 50, Credit amount is 50, Rate is 100 / 50 = 2
                        // and Rate2 is 1.
                        CurrentRow["Credit amount"] = iEquivalentAmountInRegisterCurrency * -1;
                        if (iEquivalentAmountInRegisterCurrency != 0) {
                            CurrentRow["Rate"] = Math.Round(
                                MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent"].ToString(), 8)
                                / (iEquivalentAmountInRegisterCurrency * -1), 8);
                        }
                        CurrentRow["Rate2"] = 1;
                    } else {
                        // Other currency: Credit amount is not assigned in this branch. Each rate
                        // is written only when its divisor is nonzero and otherwise stays at the 0
                        // set above.
                        if (iEquivalentAmountInTransactionCurrency != 0) {
                            CurrentRow["Rate"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent"].ToString(), 8)
                                                 / (iEquivalentAmountInTransactionCurrency * -1);
                        }
                        if (iEquivalentAmountInRegisterCurrency != 0) {
                            CurrentRow["Rate2"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent2"].ToString(), 8)
                                                  / (iEquivalentAmountInRegisterCurrency * -1);
                        }
                    }
                }
            }

            // Reached either after the row was filled or when the type and reverse-flag
            // combination did not call for valuation.
            return true;
        }

        /// <summary>
        /// Corrects the main entry if the write-off amount changed, adjusting debit fields with the difference.
        /// </summary>
        private void CorrectMainEntry(
            Double PrevAmount,
            Double PrevEquivalent,
            Double PrevEquivalent2,
            Double NewAmount,
            Double Newquivalent,
            Double Newquivalent2
        ) {
            // Adjusts the debit of the main entry by the change in a write-off credit.
            // CurrenctManEntryIndexInEntriesList must already point at the main entry;
            // RealCalculateWriteOffAmountByStockValues sets it before calling this method.
            DataRow row = EntriesListView.Rows[CurrenctManEntryIndexInEntriesList];

            // Only the difference is applied. For example, a debit of 500 with a previous credit
            // of 120 and a new credit of 150 becomes 500 - 120 + 150 = 530.
            row["Debit amount"] =
                Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["Debit amount"].ToString(), 8)
                           - PrevAmount + NewAmount, 8);

            row["Debit equivalent"] =
                Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["Debit equivalent"].ToString(), 8)
                           - PrevEquivalent + Newquivalent, 8);

            row["Debit equivalent2"] =
                Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["Debit equivalent2"].ToString(), 8)
                           - PrevEquivalent2 + Newquivalent2, 8);

            // AcceptChanges is called on the whole EntriesListView, so pending edits of every row,
            // including the write-off row just filled, are committed at this point.
            EntriesListView.AcceptChanges();
        }

        /// <summary>
        /// Calculates write-off values for the transaction's row based on the account's valuation method
        /// from the DB: "Avarage", "FIFO", or "LIFO".
        /// </summary>
        private Boolean RealCalculateWriteOffAmountByStockValues(DataRow CurrentRow, Double pStockValue, Boolean pIsReverseEntry) {
            // If no item => nothing to do
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) == 0) {
                // A row with no item is left as it is and reported as success.
                return true;
            }

            // Only applies if "Amount calculation type" == 0 (WriteOff mode)
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Amount calculation type"].ToString()) == 0) {
                if (pStockValue == 0) {
                    // With zero stock there is nothing to write off, so the row is left unchanged.
                    return true;
                }

                Int32 iIndexInEntriesList = CurrentRow.Table.Rows.IndexOf(CurrentRow);
                // Stores the main entry's index in shared state. The average helpers only include
                // in-memory rows below this index, and CorrectMainEntry adjusts the row at this
                // index.
                CurrenctManEntryIndexInEntriesList = GetMainEntruIndex(iIndexInEntriesList);

                Double iEquivalentAmountInTransactionCurrency = 0;
                Double iEquivalentAmountInRegisterCurrency = 0;

                // Apply the appropriate valuation method
                if (GetAmount_FIFO_LIFO_AVA(
                        MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()),
                        MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()),
                        MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreGroupID"].ToString()),
                        MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_EntriesID"].ToString()),
                        iIndexInEntriesList,
                        pStockValue,
                        ref iEquivalentAmountInTransactionCurrency,
                        ref iEquivalentAmountInRegisterCurrency))
                {
                    // For a normal write-off, negative results are clamped to 0, so a valuation of
                    // -3.5 is written as 0.
                    if (!pIsReverseEntry) {
                        if (iEquivalentAmountInTransactionCurrency < 0) {
                            iEquivalentAmountInTransactionCurrency = 0;
                        }
                        if (iEquivalentAmountInRegisterCurrency < 0) {
                            iEquivalentAmountInRegisterCurrency = 0;
                        }

                        // Preserve old values for possible correction in the main entry
                        Double prevCreditAmount = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(), 8);
                        Double prevCreditEquivalent = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent"].ToString(), 8);
                        Double prevCreditEquivalent2 = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent2"].ToString(), 8);

                        // Assign new computed amounts
                        CurrentRow["Credit equivalent"] = iEquivalentAmountInTransactionCurrency;
                        CurrentRow["Credit equivalent2"] = iEquivalentAmountInRegisterCurrency;
                        CurrentRow["Is rate fixed"] = true;
                        CurrentRow["Debit amount"] = 0;
                        CurrentRow["Debit equivalent"] = 0;
                        CurrentRow["Debit equivalent2"] = 0;
                        CurrentRow["Rate"] = 0;
                        CurrentRow["Rate2"] = 0;

                        // Normalizing & computing rates
                        if (CurrentRow["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID.ToString()) {
                            // First register currency: with equivalents 200 and 100, Credit amount
                            // is 200, Rate is 1 and Rate2 is 100 / 200 = 0.5.
                            CurrentRow["Credit amount"] = iEquivalentAmountInTransactionCurrency;
                            CurrentRow["Rate"] = 1;
                            if (iEquivalentAmountInTransactionCurrency != 0) {
                                CurrentRow["Rate2"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent2"].ToString(), 8)
                                                      / iEquivalentAmountInTransactionCurrency;
                            }
                        } else if (CurrentRow["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID2.ToString()) {
                            // Second register currency: Credit amount takes the register-currency
                            // equivalent, Rate is the ratio of the equivalents and Rate2 is 1.
                            CurrentRow["Credit amount"] = iEquivalentAmountInRegisterCurrency;
                            if (iEquivalentAmountInRegisterCurrency != 0) {
                                CurrentRow["Rate"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent"].ToString(), 8)
                                                     / iEquivalentAmountInRegisterCurrency;
                            }
                            CurrentRow["Rate2"] = 1;
                        } else {
                            // Other currency: Credit amount is not assigned, so the amount passed
                            // to CorrectMainEntry equals the previous one. Only the two
                            // equivalents then move the main entry's debit.
                            if (iEquivalentAmountInTransactionCurrency != 0) {
                                CurrentRow["Rate"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent"].ToString(), 8)
                                                     / iEquivalentAmountInTransactionCurrency;
                            }
                            if (iEquivalentAmountInRegisterCurrency != 0) {
                                CurrentRow["Rate2"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent2"].ToString(), 8)
                                                      / iEquivalentAmountInRegisterCurrency;
                            }
                        }

                        // Correct the main entry’s debit if needed
                        if (CurrenctManEntryIndexInEntriesList != iIndexInEntriesList) {
                            CorrectMainEntry(prevCreditAmount,
                                             prevCreditEquivalent,
                                             prevCreditEquivalent2,
                                             MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(), 8),
                                             iEquivalentAmountInTransactionCurrency,
                                             iEquivalentAmountInRegisterCurrency);
                        }
                    }
                } else {
                    // A failed valuation returns false without touching the row. This includes an
                    // account whose method is None or matches no known method.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Convenience method if we don't need detailed FIFO/LIFO tables; it passes empty tables for Invoises/Expenses.
        /// Delegates to Get_ReturnTheGoods(...) with FillAdditionalFields=false, and returns false
        /// when the read or the valuation fails.
        /// </summary>
        private Boolean GetAmount_ReturnTheGoods(
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID,
            Int32 OA_EntriesID,
            Int32 IndexInEntriesList,
            Double Stock,
            ref Double Equivalent,
            ref Double Equivalent2
        ) {
            // Both tables are local, so they are discarded; Equivalent and Equivalent2 reach the
            // caller.
            Boolean CalculateSucceed = true;
            // Both tables are passed by reference to satisfy the signature of Get_ReturnTheGoods.
            // FillAdditionalFields is false here, so they are not filled.
            DataTable Invoises = new DataTable();
            DataTable Expenses = new DataTable();

            // The method is read from the in-memory row's "Account writeOff method" column rather
            // than from OA_Accounts. It only shapes the returns query, because the write-off side
            // of Get_ReturnTheGoods always uses LIFO. The call below succeeds only if
            // Get_ReturnTheGoods returns true and also leaves CalculateSucceed true.
            AccountWriteOffMethodENUM Method =
                (AccountWriteOffMethodENUM)MyDORVOTRO_Tools.GetIntValue(
                    EntriesListView.Rows[IndexInEntriesList]["Account writeOff method"].ToString());

            // Delegate to the main logic method
            return Get_ReturnTheGoods(
                OA_AccountsID,
                OA_CostCentreID,
                OA_CostCentreGroupID,
                OA_EntriesID,
                IndexInEntriesList,
                Stock,
                Method,
                ref Equivalent,
                ref Equivalent2,
                ref CalculateSucceed,
                ref Invoises,
                ref Expenses,
                false) && CalculateSucceed;
        }

        /// <summary>
        /// Primary method for "ReturnTheGoods" valuation. Uses the LIFO approach,
        /// combines DB data with the transaction's own rows, and computes final Equivalent/Equivalent2.
        /// </summary>
        public Boolean Get_ReturnTheGoods(
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID,
            Int32 OA_EntriesID,
            Int32 IndexInEntriesList,
            Double Stock,
            AccountWriteOffMethodENUM Method,
            ref Double Equivalent,
            ref Double Equivalent2,
            ref Boolean CalculateSucceed,
            ref DataTable Invoises,
            ref DataTable Expenses,
            Boolean FillAdditionalFields = false
        ) {
            // The flag is reset so that it reflects only this run. CalculateLIFO receives it by
            // reference and can clear it.
            CalculateSucceed = true;

            // Two queries are read in a single call: index 0 holds write-offs from earlier
            // transactions, always built for LIFO, and index 1 holds returns, built with the
            // caller's Method. Each result lands in DataTableArray at the same index.
            DORVOTRO_Tools.SaveDataToDatabasestruct[] StructArray = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            DataTable[] DataTableArray = new DataTable[2];

            // Query DB for earlier transactions
            StructArray[0].SQL_SELECT_String = FIFO_SQLCommand_WriteOfFromPrevTrnsactionString(
                OA_AccountsID,
                OA_CostCentreID,
                OA_CostCentreGroupID,
                AccountWriteOffMethodENUM.LIFO,
                FillAdditionalFields,
                true
            );
            // The returns query uses the Method passed in, unlike the write-off query above, which
            // is fixed to LIFO.
            StructArray[1].SQL_SELECT_String = FIFO_SQLCommand_ReturnFromPrevTrnsactionString(
                OA_AccountsID,
                OA_CostCentreID,
                OA_CostCentreGroupID,
                Method,
                false,
                false
            );

            // Execute the read from DB
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(
                    -1,
                    StructArray,
                    DataTableArray,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout))
            {
                // A failed read is logged with the tool's error number, description and command
                // plus this transaction's message, and the method returns false. Equivalent and
                // Equivalent2 are left as the caller passed them.
                ActiveDatabase.ErrorAdd(
                    MyDORVOTRO_Tools.ErrorNumber,
                    "Can not get data!",
                    $"{MyDORVOTRO_Tools.ErrorDescription}{TransactionMessage()}",
                    MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "Get_ReturnTheGoods",
                    "JaldaDor",
                    0
                );

                // CalculateSucceed is still true on this path, so callers have to check the return
                // value as well as the flag.
                return false;
            }

            // Sort DB-based tables
            SortTables(ref DataTableArray[0], ref DataTableArray[1], AccountWriteOffMethodENUM.LIFO);

            // Apply the current transaction's write-offs and returns so far
            FIFO_WriteOfFromCurrentTransaction(
                ref DataTableArray[0],
                OA_AccountsID,
                OA_CostCentreID,
                OA_CostCentreGroupID,
                IndexInEntriesList,
                AccountWriteOffMethodENUM.LIFO,
                true
            );

            // The current transaction's rows up to IndexInEntriesList are merged in after the
            // database tables are sorted, write-offs first and then returns, both with LIFO.
            FIFO_ReturnFromCurrentTransaction(
                ref DataTableArray[1],
                OA_AccountsID,
                OA_CostCentreID,
                OA_CostCentreGroupID,
                IndexInEntriesList,
                AccountWriteOffMethodENUM.LIFO
            );

            // The negation is unconditional: a stock of -5 becomes 5, but a stock of 5 would
            // become -5. The signs therefore depend on how the queries and the in-memory merges
            // produce them.
            SetPositiveValues(ref DataTableArray[0], ref DataTableArray[1]);

            // Optionally add more columns
            if (FillAdditionalFields) {
                // The extra columns are added only when the caller asked for the detailed table.
                AddAdditionalFields(ref DataTableArray[0], true);
            }

            // Perform LIFO logic
            DataTable ReResult = new DataTable();
            // CalculateLIFO works through the prepared tables for the requested Stock. It writes
            // the valued amounts to Equivalent and Equivalent2 and reports problems through
            // CalculateSucceed, which this method does not examine.
            CalculateLIFO(
                ref DataTableArray[0],
                ReResult,
                DataTableArray[1],
                Stock,
                ref Equivalent,
                ref Equivalent2,
                ref CalculateSucceed,
                OA_EntriesID,
                IndexInEntriesList,
                FillAdditionalFields
            );

            // If requested, assign Invoises
            if (FillAdditionalFields && Invoises != null) {
                // The caller's Invoises is replaced with the processed write-off table only when
                // detail was requested and the caller passed a non-null table.
                Invoises = DataTableArray[0];
            }

            // True means only that the database read succeeded. Whether the valuation itself
            // succeeded is carried in CalculateSucceed.
            return true;
        }

        /// <summary>
        /// Negates the quantity, stock and amount values in the invoice table and the stock in the write-off table.
        /// </summary>
        private void SetPositiveValues(ref DataTable Invoices, ref DataTable WriteOf) {
            // Invoice rows have their quantity, stock and both amounts negated, each rounded to 8
            // decimals.
            foreach (DataRow row in Invoices.Rows) {
                row["InvoiceQuantity"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["InvoiceQuantity"].ToString(), 8) * -1, 8);
                row["Stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["Stock"].ToString(), 8) * -1, 8);
                row["ActualAmount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["ActualAmount"].ToString(), 8) * -1, 8);
                row["ActualAmount2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["ActualAmount2"].ToString(), 8) * -1, 8);
            }

            // Write-off rows only have their Stock column negated.
            foreach (DataRow row in WriteOf.Rows) {
                row["Stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(row["Stock"].ToString(), 8) * -1, 8);
            }
        }

        // ------------------------------------------------------------------
        // Additional (Overloaded) Methods for Specific Use Cases
        // ------------------------------------------------------------------

        /// <summary>
        /// Returns the "prime cost" of a stock item based on a date,
        /// using either FIFO, LIFO, or Average logic. Optionally scales the result by pOA_StockUnitsID Measure.
        /// </summary>
        public Double GetItemPrimeCost(
            DataBase pActiveDataBase,
            DateTime pDate,
            Int32 pOA_ItemsID,
            Int32 pOA_CostCentreID,
            Boolean pReturnPpimeCostInSecondResidterCurrency = false,
            Int32 pOA_StockUnitsID = 0
        ) {
            // Resetting the main-entry index to 0 makes the average helpers' loops over earlier
            // in-memory rows run zero times, so only database balances are averaged.
            CurrenctManEntryIndexInEntriesList = 0;
            // ActiveDatabase is replaced by the argument and, unlike TransactionDate, is not
            // restored afterwards.
            ActiveDatabase = pActiveDataBase;
            // The current date is kept so that each return path below can restore it.
            DateTime oOldTransactionDate = TransactionDate;

            // Temporarily set to the function's date
            TransactionDate = pDate;

            // Both results start at 0, so a valuation that writes nothing yields a cost of 0.
            Double ReEquivalent = 0.0;
            Double ReEquivalent2 = 0.0;

            // Query DB for cost centre group, account, item, stock units
            DORVOTRO_Tools.SaveDataToDatabasestruct[] StructArray = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            // The four queries go by index: [0] is the cost centre's group, [1] is the item's
            // stock account (a child of the item's own account tagged with the same item id), [2]
            // is the item type and base stock unit, and [3] is the conversion measure for the
            // requested unit.
            DataTable[] TableArray = new DataTable[4];

            // The identifiers are integers concatenated into the SQL text.
            StructArray[0].SQL_SELECT_String = "SELECT [OA_CostCentreGroupID] FROM [OA_CostCentre] WHERE [OA_CostCentreID]="
                                              + pOA_CostCentreID;
            // The account must both have ParentID equal to the item's OA_AccountsID and carry the
            // item's own id. Without such an account, table [1] is empty and the method returns 0.
            StructArray[1].SQL_SELECT_String = "SELECT [OA_AccountsID] FROM [OA_Accounts]  " +
                                              "WHERE [ParentID] IN (SELECT [OA_AccountsID] FROM [OA_Items] WHERE [OA_ItemsID]="
                                              + pOA_ItemsID + ") AND [OA_ItemsID]=" + pOA_ItemsID;
            StructArray[2].SQL_SELECT_String = "SELECT [ItemType],[OA_StockUnitsID] FROM [OA_Items] WHERE [OA_ItemsID]="
                                              + pOA_ItemsID;
            // This query runs even when pOA_StockUnitsID is 0. Its result is only read when a unit
            // other than the base unit is requested.
            StructArray[3].SQL_SELECT_String = "SELECT [Measure] FROM [OA_ItemStockUnits] WHERE [OA_ItemsID]="
                                              + pOA_ItemsID + " AND [RelatedOA_StockUnitsID]=" + pOA_StockUnitsID;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(
                    -1,
                    StructArray,
                    TableArray,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout))
            {
                // When the read fails, the date is restored and 0 is returned, which callers
                // cannot tell apart from a real zero cost.
                TransactionDate = oOldTransactionDate;
                TableArray = null;
                StructArray = null;
                return 0;
            }

            // If item is of type=0 (stocked) and we found cost center & account
            if (TableArray[2].Rows.Count != 0 &&
                MyDORVOTRO_Tools.GetIntValue(TableArray[2].Rows[0]["ItemType"].ToString()) == 0 &&
                TableArray[0].Rows.Count != 0 &&
                TableArray[1].Rows.Count != 0)
            {
                // Retrieve cost by LIFO/FIFO/Avg (Method from DB is applied inside GetAmount_FIFO_LIFO_AVA)
                GetAmount_FIFO_LIFO_AVA(
                    MyDORVOTRO_Tools.GetIntValue(TableArray[1].Rows[0]["OA_AccountsID"].ToString()),
                    pOA_CostCentreID,
                    MyDORVOTRO_Tools.GetIntValue(TableArray[0].Rows[0]["OA_CostCentreGroupID"].ToString()),
                    0,
                    0,
                    1.0,
                    ref ReEquivalent,
                    ref ReEquivalent2
                );

                // The valuation above asks for a stock of 1.0 with entry id 0, so its results are
                // the cost of one base unit. Its boolean result is ignored, and a failed valuation
                // leaves both results at 0. The date is restored right after valuing, before the
                // unit conversion.
                TransactionDate = oOldTransactionDate;

                // Apply measure scaling if pOA_StockUnitsID != 0
                if (pOA_StockUnitsID != 0 &&
                    pOA_StockUnitsID != MyDORVOTRO_Tools.GetIntValue(TableArray[2].Rows[0]["OA_StockUnitsID"].ToString()))
                {
                    // Converts the unit cost to the requested stock unit by multiplying by its
                    // Measure. For example, 2.5 per base unit with a measure of 12 gives 30.
                    Double ReMeasure = 0.0;
                    if (TableArray[3].Rows.Count != 0) {
                        ReMeasure = MyDORVOTRO_Tools.GetDoubleValue(TableArray[3].Rows[0]["Measure"].ToString(), 8);
                    }

                    // A missing or zero measure returns a cost of 0, not the base-unit cost.
                    if (ReMeasure != 0) {
                        ReEquivalent *= ReMeasure;
                        ReEquivalent2 *= ReMeasure;
                    } else {
                        ReEquivalent = 0;
                        ReEquivalent2 = 0;
                    }
                }

                // Releasing the local arrays here has no effect on the value returned.
                TableArray = null;
                StructArray = null;

                // Decide which cost (transaction or register currency) to return
                if (pReturnPpimeCostInSecondResidterCurrency) {
                    // Returns the cost in the second register currency when asked.
                    return ReEquivalent2;
                }
                // Otherwise returns the cost in the transaction (first register) currency.
                return ReEquivalent;
            }

            // Reached when the item row is missing, its ItemType is not 0, or no cost centre row
            // or stock account was found; the result is then 0.
            TableArray = null;
            StructArray = null;
            TransactionDate = oOldTransactionDate;
            return 0.0;
        }

        // ------------------------------------------------------------------
        // Private / Protected Helper Methods
        // ------------------------------------------------------------------

        /// <summary>
        /// Performs the final determination of which logic to use ("Avarage", "FIFO", "LIFO") 
        /// and returns the cost from the distinct path.
        /// </summary>
        private Boolean GetAmount_FIFO_LIFO_AVA(
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID,
            Int32 OA_EntriesID,
            Int32 IndexInEntriesList,
            Double Stock,
            ref Double Equivalent,
            ref Double Equivalent2
        ) {
            // The flag and the two tables only satisfy the GetFIFO_LIFO signature and are
            // discarded afterwards.
            Boolean CalculateSucceed = true;
            DataTable DummyTable = new DataTable();
            DataTable DummyTable2 = new DataTable();

            // Grab the DB-based valuation method
            AccountWriteOffMethodENUM Method =
                (AccountWriteOffMethodENUM)MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(
                    "[WriteOffMethod]",
                    "[OA_Accounts]",
                    "[OA_AccountsID]=" + OA_AccountsID,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.ConnectionTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans
                ));

            // The method comes from OA_Accounts.WriteOffMethod for the given account, not from the
            // entry row. FIFO and LIFO share GetFIFO_LIFO, with Method selecting the direction.
            // The result depends only on that call's return value, not on the CalculateSucceed
            // flag it sets.
            switch (Method) {
                case AccountWriteOffMethodENUM.Avarage:
                    // AvarageCalc has a single return true, so the average path returns true
                    // unless an exception is thrown.
                    if (AvarageCalc(
                            OA_AccountsID,
                            OA_CostCentreID,
                            OA_CostCentreGroupID,
                            IndexInEntriesList,
                            Stock,
                            ref Equivalent,
                            ref Equivalent2)) {
                        return true;
                    }
                    // Leaving the switch after a failed call reaches the final return false.
                    break;

                case AccountWriteOffMethodENUM.FIFO:
                    // FIFO valuation without detail tables (FillAdditionalFields false).
                    if (GetFIFO_LIFO(
                            OA_AccountsID,
                            OA_CostCentreID,
                            OA_CostCentreGroupID,
                            OA_EntriesID,
                            IndexInEntriesList,
                            Stock,
                            Method,
                            ref Equivalent,
                            ref Equivalent2,
                            ref CalculateSucceed,
                            ref DummyTable,
                            ref DummyTable2,
                            false)) {
                        return true;
                    }
                    break;

                case AccountWriteOffMethodENUM.LIFO:
                    // LIFO valuation goes through the same call as FIFO; only Method differs.
                    if (GetFIFO_LIFO(
                            OA_AccountsID,
                            OA_CostCentreID,
                            OA_CostCentreGroupID,
                            OA_EntriesID,
                            IndexInEntriesList,
                            Stock,
                            Method,
                            ref Equivalent,
                            ref Equivalent2,
                            ref CalculateSucceed,
                            ref DummyTable,
                            ref DummyTable2,
                            false)) {
                        return true;
                    }
                    break;

                // An account set to None has no valuation method, so write-off valuation reports
                // failure.
                case AccountWriteOffMethodENUM.None:
                    // No write-off valuation
                    return false;
            }

            // Also reached for a stored value that matches no case.
            return false;
        }

        /// <summary>
        /// Computes the average stock per quantity from prior DB data and the current transaction in memory.
        /// </summary>
        private Boolean CalculateAvarageStockByQuantity(
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID,
            Double Quantity,
            ref Double Stock,
            Int32 IndexInEntriesList
        ) {
            // The output starts at 0, so it stays 0 when either balance is zero. The result is the
            // total stock divided by the total quantity: 300 over 60 gives 5.
            Stock = 0.0;
            Double StockBalance = 0.0;
            Double QuantityBalance = 0.0;

            // This read is given both the compact and the full connection together, whereas
            // AvarageCalc picks one by isDBCompactEdition.
            DataTable oDataTable = new DataTable();

            // Fill from DB
            MyDORVOTRO_Tools.FillDataTableFromDatabase(
                AvarageStockSQL_Command_FromPrevTrnsaction(
                    OA_AccountsID,
                    OA_CostCentreID,
                    OA_CostCentreGroupID),
                oDataTable,
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans
            );

            // When the query returns a row, its sums seed the balances; otherwise both start from
            // 0.
            if (oDataTable.Rows.Count != 0) {
                StockBalance = MyDORVOTRO_Tools.GetDoubleValue(oDataTable.Rows[0]["Stock"].ToString(), 8);
                QuantityBalance = MyDORVOTRO_Tools.GetDoubleValue(oDataTable.Rows[0]["Quantity"].ToString(), 8);
            }

            // Account for the in-memory (current transaction) stock/quantity
            AvarageStock_ByCurrentTransValues(
                ref oDataTable,
                OA_AccountsID,
                OA_CostCentreID,
                OA_CostCentreGroupID,
                IndexInEntriesList,
                ref QuantityBalance,
                ref StockBalance
            );

            // The division happens only when both totals are nonzero, which avoids dividing by
            // zero and returns 0 for an empty position.
            if (StockBalance != 0 && QuantityBalance != 0) {
                Stock = StockBalance / QuantityBalance;
            }

            // The method returns true in every case, so an empty or failed read simply produces a
            // Stock of 0.
            Stock = Math.Round(Stock, 8);
            return true;
        }

        /// <summary>
        /// Gathers prior DB data & the current transaction in memory to compute an average-based Equivalent/Equivalent2.
        /// </summary>
        private Boolean AvarageCalc(
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID,
            Int32 IndexInEntriesList,
            Double Stock,
            ref Double Equivalent,
            ref Double Equivalent2
        ) {
            // These balances accumulate the database sums first and then the current transaction's
            // earlier rows.
            Double Balance = 0.0;
            Double EquivalentBalance = 0.0;
            Double EquivalentBalance2 = 0.0;

            DataTable oDataTable = new DataTable();

            // Fill from DB
            if (ActiveDatabase.isDBCompactEdition) {
                // A compact-edition database is read through its own connection and transaction;
                // any other database uses the regular ones.
                MyDORVOTRO_Tools.FillDataTableFromDatabase(
                    AvarageSQL_Command_FromPrevTrnsaction(
                        OA_AccountsID,
                        OA_CostCentreID,
                        OA_CostCentreGroupID),
                    oDataTable,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans
                );
            } else {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(
                    AvarageSQL_Command_FromPrevTrnsaction(
                        OA_AccountsID,
                        OA_CostCentreID,
                        OA_CostCentreGroupID),
                    oDataTable,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oTrans
                );
            }

            // Stock, Equivalent and Equivalent2 sums seed the balances when a row comes back.
            if (oDataTable.Rows.Count != 0) {
                Balance = MyDORVOTRO_Tools.GetDoubleValue(oDataTable.Rows[0]["Stock"].ToString(), 8);
                EquivalentBalance = MyDORVOTRO_Tools.GetDoubleValue(oDataTable.Rows[0]["Equivalent"].ToString(), 8);
                EquivalentBalance2 = MyDORVOTRO_Tools.GetDoubleValue(oDataTable.Rows[0]["Equivalent2"].ToString(), 8);
            }

            // Account for the in-memory (current transaction) stock/equivalent
            Avarage_ByCurrentTransValues(
                ref oDataTable,
                OA_AccountsID,
                OA_CostCentreID,
                OA_CostCentreGroupID,
                IndexInEntriesList,
                ref Balance,
                ref EquivalentBalance,
                ref EquivalentBalance2
            );

            // Reset outbound values
            Equivalent = 0.0;
            // The outputs are zeroed before the check, so a zero balance, or a request for more
            // stock than the balance holds, yields 0.
            Equivalent2 = 0.0;

            // If valid balance, compute proportionally
            if (Balance != 0 && Math.Round(Stock, 8) <= Math.Round(Balance, 8)) {
                // The value is proportional to the share of stock taken. With Stock 4, Balance 10,
                // EquivalentBalance 250 and EquivalentBalance2 60, the results are 100 and 24.
                Equivalent = Stock * EquivalentBalance / Balance;
                Equivalent2 = Stock * EquivalentBalance2 / Balance;
            }

            // The results are rounded to 8 decimals. The comparison above also uses rounded
            // values, so 10.000000001 counts as not exceeding a balance of 10.
            Equivalent = Math.Round(Equivalent, 8);
            Equivalent2 = Math.Round(Equivalent2, 8);
            return true;
        }

        /// <summary>
        /// Builds the SQL for retrieving earlier transactions for average-based valuation (stock and quantity).
        /// </summary>
        private String AvarageStockSQL_Command_FromPrevTrnsaction(
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID
        ) {
            // A positive group id sums over every cost centre in the group, ignoring
            // OA_CostCentreID, and leaves out entries flagged TransferWithinCostCentreGroup (0 or
            // NULL are kept). Otherwise the sums cover the single cost centre. The text from
            // GetTransactionJoin is inserted between the join and the ON or WHERE clause.
            if (OA_CostCentreGroupID > 0) {
                return
                    "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] " +
                    "FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + ")" +
                    "ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID +
                    " WHERE ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) " +
                    "AND [E].[OA_AccountsID]=" + OA_AccountsID;
            }
            // A group id of 0 or less falls back to filtering by account and cost centre.
            return
                "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] " +
                "FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() +
                "WHERE [E].[OA_AccountsID]=" + OA_AccountsID +
                " AND [E].[OA_CostCentreID]=" + OA_CostCentreID;
        }

        /// <summary>
        /// Builds the SQL for retrieving earlier transactions for average-based valuation (including Equivalent/Equivalent2).
        /// </summary>
        private String AvarageSQL_Command_FromPrevTrnsaction(
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID
        ) {
            // Same grouping rules as the stock-and-quantity query, but it sums the Equivalent and
            // Equivalent2 columns instead of Quantity.
            if (OA_CostCentreGroupID > 0) {
                return
                    "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Equivalent]) as [Equivalent],SUM([E].[Equivalent2]) as [Equivalent2] " +
                    "FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + ")" +
                    "ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID +
                    " WHERE ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) " +
                    "AND [E].[OA_AccountsID]=" + OA_AccountsID;
            }
            // The single-cost-centre form, used when the group id is 0 or less.
            return
                "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Equivalent]) as [Equivalent],SUM([E].[Equivalent2]) as [Equivalent2] " +
                "FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() +
                "WHERE [E].[OA_AccountsID]=" + OA_AccountsID +
                " AND [E].[OA_CostCentreID]=" + OA_CostCentreID;
        }

        /// <summary>
        /// Used by the average approach to incorporate rows from the current transaction's in-memory EntriesListView.
        /// This is for computing the new stock/quantity.
        /// </summary>
        private void AvarageStock_ByCurrentTransValues(
            ref DataTable lDataTable,
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID,
            Int32 IndexInEntriesList,
            ref Double Quantity,
            ref Double Stock
        ) {
            // No cost centre group => match by AccountsID + CostCentreID only
            if (OA_CostCentreGroupID == 0) {
                // Only rows before CurrenctManEntryIndexInEntriesList are added, so the main entry
                // and any rows after it are not included. Each matching row adds debit minus
                // credit, so a debit stock of 40 with credit 0 adds 40.
                for (Int32 i = 0; i < CurrenctManEntryIndexInEntriesList; i++) {
                    // This guard stops the loop from reading past the end of EntriesListView when
                    // the stored index is larger than the row count.
                    if (i < EntriesListView.Rows.Count) {
                        DataRow oRow = EntriesListView.Rows[i];
                        // Without a group, a row counts only if both its account and its cost
                        // centre match.
                        if (MyDORVOTRO_Tools.GetIntValue(oRow["OA_AccountsID"].ToString()) == OA_AccountsID &&
                            MyDORVOTRO_Tools.GetIntValue(oRow["OA_CostCentreID"].ToString()) == OA_CostCentreID)
                        {
                            Stock += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit stock"].ToString(), 8)
                                                - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit stock"].ToString(), 8), 8);
                            // Quantity follows the same debit-minus-credit rule; a debit quantity
                            // of 8 adds 8.
                            Quantity += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit quantity"].ToString(), 8)
                                                   - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit quantity"].ToString(), 8), 8);
                        }
                    }
                }
            } else {
                // Use cost centre group
                for (Int32 i = 0; i < CurrenctManEntryIndexInEntriesList; i++) {
                    // With a group, a row counts if its account and its cost centre group match,
                    // whatever its cost centre.
                    if (i < EntriesListView.Rows.Count) {
                        DataRow oRow = EntriesListView.Rows[i];
                        if (MyDORVOTRO_Tools.GetIntValue(oRow["OA_AccountsID"].ToString()) == OA_AccountsID &&
                            MyDORVOTRO_Tools.GetIntValue(oRow["OA_CostCentreGroupID"].ToString()) == OA_CostCentreGroupID)
                        {
                            // Each row's contribution is rounded to 8 decimals before it is added.
                            Stock += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit stock"].ToString(), 8)
                                                - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit stock"].ToString(), 8), 8);
                            Quantity += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit quantity"].ToString(), 8)
                                                   - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit quantity"].ToString(), 8), 8);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used by the average approach to incorporate rows from the current transaction's in-memory EntriesListView.
        /// This is for computing the new stock/equivalent values.
        /// </summary>
        private void Avarage_ByCurrentTransValues(
            ref DataTable lDataTable,
            Int32 OA_AccountsID,
            Int32 OA_CostCentreID,
            Int32 OA_CostCentreGroupID,
            Int32 IndexInEntriesList,
            ref Double Balance,
            ref Double EquivalentBalance,
            ref Double EquivalentBalance2
        ) {
            // The same row range and matching rules as AvarageStock_ByCurrentTransValues, but here
            // the stock and both equivalents are accumulated.
            if (OA_CostCentreGroupID == 0) {
                for (Int32 i = 0; i < CurrenctManEntryIndexInEntriesList; i++) {
                    if (i < EntriesListView.Rows.Count) {
                        DataRow oRow = EntriesListView.Rows[i];
                        if (MyDORVOTRO_Tools.GetIntValue(oRow["OA_AccountsID"].ToString()) == OA_AccountsID &&
                            MyDORVOTRO_Tools.GetIntValue(oRow["OA_CostCentreID"].ToString()) == OA_CostCentreID)
                        {
                            // Each matching row adds its debit minus credit for stock and for both
                            // equivalents, each rounded to 8 decimals.
                            Balance += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit stock"].ToString(), 8)
                                                  - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit stock"].ToString(), 8), 8);
                            EquivalentBalance += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit Equivalent"].ToString(), 8)
                                                            - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit Equivalent"].ToString(), 8), 8);
                            EquivalentBalance2 += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit Equivalent2"].ToString(), 8)
                                                             - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit Equivalent2"].ToString(), 8), 8);
                        }
                    }
                }
            } else {
                // The group case matches on account and cost centre group instead of cost centre.
                for (Int32 i = 0; i < CurrenctManEntryIndexInEntriesList; i++) {
                    if (i < EntriesListView.Rows.Count) {
                        DataRow oRow = EntriesListView.Rows[i];
                        if (MyDORVOTRO_Tools.GetIntValue(oRow["OA_AccountsID"].ToString()) == OA_AccountsID &&
                            MyDORVOTRO_Tools.GetIntValue(oRow["OA_CostCentreGroupID"].ToString()) == OA_CostCentreGroupID)
                        {
                            // For example, a row with debit stock 5 and Debit Equivalent 125
                            // raises Balance by 5 and EquivalentBalance by 125.
                            Balance += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit stock"].ToString(), 8)
                                                  - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit stock"].ToString(), 8), 8);
                            EquivalentBalance += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit Equivalent"].ToString(), 8)
                                                            - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit Equivalent"].ToString(), 8), 8);
                            EquivalentBalance2 += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(oRow["Debit Equivalent2"].ToString(), 8)
                                                             - MyDORVOTRO_Tools.GetDoubleValue(oRow["Credit Equivalent2"].ToString(), 8), 8);
                        }
                    }
                }
            }
        }
    }
}
