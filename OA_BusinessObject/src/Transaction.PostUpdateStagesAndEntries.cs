/*
 * Maintains the entry rows of a transaction while it is edited and saved. Field setters validate a
 * related document number or related sequence number and copy the linked IDs into the current row,
 * and the stock and cost-centre checks report problems to the active database's error list.
 * CalculareNewDebitOrCredit fills the current row with the amount that balances the last main
 * entry. On save, PostUpdateActionStageII queues SQL text into a one-column table, first from
 * SetCMITR and then from SetFIFOLIFO, and runs the whole list in one call on the active connection
 * and transaction. SetCMITR, UpdateOA_EntriesTable and ClearMainEntryProps share per-group state
 * held in fields, so one pass must go through them in that order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class Transaction : IDisposable
    {
        /// <summary>
        /// Links the current entry to an entry on the same account in another transaction, found by
        /// document number, and returns false with a logged message when none or several match.
        /// SecondSetValue is raised first, so every exit path leaves it set.
        /// </summary>
        private Boolean SetRelatedocumentNumber(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // A blank value or "0" means no link: both related IDs are cleared and the call
            // succeeds without querying the database.
            if (MyDORVOTRO_Tools.GetStringValue(NewValue.Trim()) == "" || MyDORVOTRO_Tools.GetStringValue(NewValue.Trim()) == "0")
            {
                CurrentRow["Related OA_EntriesID"] = System.DBNull.Value;
                CurrentRow["Related OA_TransactionsID"] = System.DBNull.Value;
                return true;
            }
            DataTable LookupEntriesTable = new DataTable();
            // The right joins keep every entry even without a transaction or cost centre, so those
            // columns come back NULL instead of the row being dropped. Single quotes in the
            // document number are doubled before it goes into the N'' literal, and the account ID
            // is inserted as the row's text.
            MyDORVOTRO_Tools.FillDataTableFromDatabase(@"SELECT [T].[OA_TransactionsID],[E].[OA_EntriesID],[E].[OA_CostCentreID],[C].[OA_CostCentreGroupID],[C].[Name] AS [Cost centre]" +
  "FROM [OA_CostCentre] AS [C] RIGHT JOIN  ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] " +
  " ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID]) " +
  " ON [C].[OA_CostCentreID]=[E].[OA_CostCentreID] " +
   " WHERE [E].[OA_AccountsID]=" + CurrentRow["OA_AccountsID"].ToString() +
            " AND [T].[DocumentNumber]=N'" + NewValue.Replace("'", "''") + "'", LookupEntriesTable,
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // No match is error 51056 and leaves the row unchanged.
            if (LookupEntriesTable.Rows.Count == 0)
            {
                LookupEntriesTable = null;
                ActiveDatabase.ErrorAdd(51056, "", "<T>Transaction with specified document number and account not found!</T>\n<T>Document number</T> [" + NewValue + "]" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetRelatedocumentNumber", "JaldaDor", 0);
                return false;
            }
            // With exactly one match, the related entry and transaction IDs, the cost centre ID
            // and name, and the cost centre group are copied, and a NULL group stays DBNull.
            if (LookupEntriesTable.Rows.Count == 1)
            {
                CurrentRow["Related OA_EntriesID"] = MyDORVOTRO_Tools.GetIntValue(LookupEntriesTable.Rows[0]["OA_EntriesID"].ToString());
                CurrentRow["Related OA_TransactionsID"] = MyDORVOTRO_Tools.GetIntValue(LookupEntriesTable.Rows[0]["OA_TransactionsID"].ToString());
                CurrentRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(LookupEntriesTable.Rows[0]["OA_CostCentreID"].ToString());
                CurrentRow["Cost centre"] = MyDORVOTRO_Tools.GetStringValue(LookupEntriesTable.Rows[0]["Cost centre"].ToString());
                if (DBNull.Value.Equals(LookupEntriesTable.Rows[0]["OA_CostCentreGroupID"]))
                    CurrentRow["OA_CostCentreGroupID"] = System.DBNull.Value;
                else
                    CurrentRow["OA_CostCentreGroupID"] = MyDORVOTRO_Tools.GetIntValue(LookupEntriesTable.Rows[0]["OA_CostCentreGroupID"].ToString());
            }
            else
            if (LookupEntriesTable.Rows.Count > 1)
            {
                // Several matches are logged only as a warning (51145), yet the method still
                // returns false and copies nothing, so the user must pick the document explicitly.
                ActiveDatabase.ErrorAdd(51145, "", "<T>More than one transaction with specified document number and account is detected!</T>\n<T>Choose related document from list (use button with thee point).</T>\n<T>Document number</T> [" + NewValue + "]" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                  ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetRelatedocumentNumber", "JaldaDor", 0);
                LookupEntriesTable = null;
                return false;
            }
            LookupEntriesTable = null;
            return true;
        }

        /// <summary>
        /// Accepts a 1-based sequence number that points at another entry of this transaction on
        /// the same account. For example, "3" becomes index 2 and is accepted only if that row
        /// exists, is not the current row and has the same OA_AccountsID. On success the
        /// cross-document link columns are cleared. Text, out-of-range numbers, the row itself or a
        /// different account log error 51056 and change nothing, and the method returns nothing, so
        /// failures show only in the error list.
        /// </summary>
        private void SetRelateSequenceNumber(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int IntentryIndex = 0;
            if (MyDORVOTRO_Tools.GetStringValue(NewValue.Trim()) == "" || MyDORVOTRO_Tools.GetStringValue(NewValue.Trim()) == "0")
            {
                // A blank value or "0" clears only the sequence number column and keeps the
                // related entry and transaction IDs.
                CurrentRow["Related sequence number"] = System.DBNull.Value;
                return;
            }
            if (MyDORVOTRO_Tools.IsStringAnInteger(NewValue.Trim()))
            {
                IntentryIndex = MyDORVOTRO_Tools.GetIntValue(NewValue.Trim()) - 1;
                if (IntentryIndex >= 0 && IntentryIndex != CurrentRow.Table.Rows.IndexOf(CurrentRow) && IntentryIndex < CurrentRow.Table.Rows.Count)
                {
                    int RelatedAccount = MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[IntentryIndex]["OA_AccountsID"].ToString());
                    if (RelatedAccount == MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()))
                    {
                        CurrentRow["Related OA_EntriesID"] = System.DBNull.Value;
                        CurrentRow["Related OA_TransactionsID"] = System.DBNull.Value;
                        return;
                    }
                }
            }
            ActiveDatabase.ErrorAdd(51056, "", "<T>Field</T>[<T>Related sequence number</T>].\n<T>Set entry sequence number with same account from this transaction or set empty value.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
          ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetRelateSequenceNumber", "JaldaDor", 0);
        }

        /// <summary>
        /// Walks the rows from last to first, summing the debit, credit and both equivalent columns
        /// of every non-deleted balance row, and stops at the first main entry it reaches. The
        /// difference between that main entry's amount and those sums is written to CurrentRow.
        /// Example: a main debit of 100 followed by balance rows with credits of 30 and 50 gives
        /// 100 − 80 = 20, written to CurrentRow["Credit amount"]. A zero difference writes nothing,
        /// and with no main entry no column changes.
        /// </summary>
        private void CalculareNewDebitOrCredit(DataRow CurrentRow)
        {
            double MainDebitAmount = 0;
            double MainCreditAmount = 0;
            double MainDebitEquivalent = 0;
            double MainCreditEquivalent = 0;
            double MainDebitEquivalent2 = 0;
            double MainCreditEquivalent2 = 0;
            Boolean CurrenciesISChanging = false;
            int LastOA_CurrenciesID = 0;
            double MainDebitAmountSign;
            double MainCreditAmountSign;
            double MainDebitEquivalentSign;
            double MainCreditEquivalentSign;
            double MainDebitEquivalent2Sign;
            double MainCreditEquivalent2Sign;
            for (int I = EntriesListView.Rows.Count - 1; I >= 0; I--)
            {
                if (EntriesListView.Rows[I].RowState != DataRowState.Deleted)
                {
                    // On the main entry, a debit yields a balancing credit and a credit yields a
                    // balancing debit. Each is the main amount minus both accumulated sums,
                    // rounded to 8 places, and the rule runs separately for amount, equivalent and
                    // equivalent2.
                    if (MyDORVOTRO_Tools.GetBooleanValue(EntriesListView.Rows[I]["Main entry"].ToString()))
                    {
                        MainDebitAmountSign = 0;
                        MainCreditAmountSign = 0;
                        MainDebitEquivalentSign = 0;
                        MainCreditEquivalentSign = 0;
                        MainDebitEquivalent2Sign = 0;
                        MainCreditEquivalent2Sign = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit amount"].ToString(), 8) != 0)
                            MainCreditAmountSign = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit amount"].ToString(), 8) - MainCreditAmount - MainDebitAmount, 8);
                        else
                        if (MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit amount"].ToString(), 8) != 0)
                            MainDebitAmountSign = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit amount"].ToString(), 8) - MainDebitAmount - MainCreditAmount, 8);

                        if (MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit equivalent"].ToString(), 8) != 0)
                            MainCreditEquivalentSign = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit equivalent"].ToString(), 8) - MainCreditEquivalent - MainDebitEquivalent, 8);
                        else
                        if (MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit equivalent"].ToString(), 8) != 0)
                            MainDebitEquivalentSign = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit equivalent"].ToString(), 8) - MainDebitEquivalent - MainCreditEquivalent, 8);

                        if (MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit equivalent2"].ToString(), 8) != 0)
                            MainCreditEquivalent2Sign = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit equivalent2"].ToString(), 8) - MainCreditEquivalent2 - MainDebitEquivalent2, 8);
                        else
                        if (MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit equivalent2"].ToString(), 8) != 0)
                            MainDebitEquivalent2Sign = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit equivalent2"].ToString(), 8) - MainDebitEquivalent2 - MainCreditEquivalent2, 8);

                        // LastOA_CurrenciesID holds the currency of the nearest balance row after
                        // the main entry. A different currency on the main entry, or a change
                        // already seen among those rows, switches to the rate-based branch. It
                        // stays 0 when no balance rows were summed, so no change is detected then.
                        if (LastOA_CurrenciesID != 0 && MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[I]["OA_CurrenciesID"].ToString()) != LastOA_CurrenciesID)
                            CurrenciesISChanging = true;
                        // With a single currency, amounts and equivalents are written directly.
                        // Every path through this block ends in break, so only the last main entry
                        // in the list is ever processed.
                        if (!CurrenciesISChanging)
                        {
                            if (MainDebitAmountSign != 0)
                                CurrentRow["Debit amount"] = MainDebitAmountSign;
                            else
                            if (MainCreditAmountSign != 0)
                                CurrentRow["Credit amount"] = MainCreditAmountSign;

                            if (MainDebitEquivalentSign != 0)
                                CurrentRow["Debit equivalent"] = MainDebitEquivalentSign;
                            else
                            if (MainCreditEquivalentSign != 0)
                                CurrentRow["Credit equivalent"] = MainCreditEquivalentSign;

                            if (MainDebitEquivalent2Sign != 0)
                            {
                                CurrentRow["Debit equivalent2"] = MainDebitEquivalent2Sign;
                                break;
                            }
                            else
                            {
                                if (MainCreditEquivalent2Sign != 0)
                                    CurrentRow["Credit equivalent2"] = MainCreditEquivalent2Sign;
                                break;
                            }
                        }
                        else
                        {
                            // With mixed currencies, the amount is derived from the equivalent
                            // through the current row's Rate, so an equivalent of 200 at Rate 4
                            // gives an amount of 50. A zero Rate leaves the amount untouched.
                            if (MainDebitEquivalentSign != 0)
                            {
                                CurrentRow["Debit equivalent"] = MainDebitEquivalentSign;
                                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(), 8) != 0)
                                    CurrentRow["Debit amount"] = MainDebitEquivalentSign / MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(), 8);
                            }
                            else
                            if (MainCreditEquivalentSign != 0)
                            {
                                CurrentRow["Credit equivalent"] = MainCreditEquivalentSign;
                                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(), 8) != 0)
                                    CurrentRow["Credit amount"] = MainCreditEquivalentSign / MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(), 8);
                            }
                            // Rate2 is then equivalent2 divided by the current row's total amount,
                            // so 150 / 50 = 3. It is skipped when that total is 0.
                            double MainDebitAmount_Plus_MainCreditAmount = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString(), 8) +
                              MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(), 8), 8);

                            if (MainDebitEquivalent2Sign != 0)
                            {
                                CurrentRow["Debit equivalent2"] = MainDebitEquivalent2Sign;
                                if (MainDebitAmount_Plus_MainCreditAmount != 0)
                                    CurrentRow["Rate2"] = MainDebitEquivalent2Sign / MainDebitAmount_Plus_MainCreditAmount;
                                break;
                            }
                            else
                            {
                                if (MainCreditEquivalent2Sign != 0)
                                {
                                    CurrentRow["Credit equivalent2"] = MainCreditEquivalent2Sign;
                                    if (MainDebitAmount_Plus_MainCreditAmount != 0)
                                        CurrentRow["Rate2"] = MainCreditEquivalent2Sign / MainDebitAmount_Plus_MainCreditAmount;
                                }
                                break;
                            }
                        }
                    }
                    else
                    if (!MyDORVOTRO_Tools.GetBooleanValue(EntriesListView.Rows[I]["Account nonbalance"].ToString()))
                    {
                        // Only rows not flagged "Account nonbalance" count toward the sums, and
                        // nonbalance rows are ignored for currency tracking as well.
                        MainDebitAmount = Math.Round(MainDebitAmount + MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit amount"].ToString(), 8), 8);
                        MainCreditAmount = Math.Round(MainCreditAmount + MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit amount"].ToString(), 8), 8);
                        MainDebitEquivalent = Math.Round(MainDebitEquivalent + MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit equivalent"].ToString(), 8), 8);
                        MainCreditEquivalent = Math.Round(MainCreditEquivalent + MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit equivalent"].ToString(), 8), 8);
                        MainDebitEquivalent2 = Math.Round(MainDebitEquivalent2 + MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Debit equivalent2"].ToString(), 8), 8);
                        MainCreditEquivalent2 = Math.Round(MainCreditEquivalent2 + MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[I]["Credit equivalent2"].ToString(), 8), 8);
                        if (LastOA_CurrenciesID != 0 && MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[I]["OA_CurrenciesID"].ToString()) != LastOA_CurrenciesID)
                            CurrenciesISChanging = true;
                        LastOA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[I]["OA_CurrenciesID"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Validates a stock field for the current entry, and an empty value or "0" needs no check.
        /// Otherwise the account type must be 0, with error 51064 for any other type, and the row
        /// must carry an item ID above 0. Without an item ID, error 51065 names the field and the
        /// account.
        /// </summary>
        private Boolean CheckStockAccont(string NewValue, DataRow CurrentRow, string fieldName)
        {

            if (NewValue == "0" || NewValue == "") return true;
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Account type"].ToString()) != 0)
            {
                ActiveDatabase.ErrorAdd(51064, "", "<T>Stock maintenance disable for passive type accounts.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckStockAccont", "JaldaDor", 0);
                return false;
            }
            // A value that becomes "0" or empty only after trimming, such as " 0", returns false
            // here without logging anything.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) > 0)
                return true;
            else
                if (NewValue.Trim() == "0" || NewValue.Trim() == "")
                return false;
            ActiveDatabase.ErrorAdd(51065, "", "[" + fieldName + "] <T>Account</T> [" + CurrentRow["Account"].ToString() + "] <T>is not a item maintanance!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckStockAccont", "JaldaDor", 0);
            return false;
        }

        /// <summary>
        /// An empty value or "0" passes. Any other value requires a nonzero cost centre on the row,
        /// or error 51030 is logged under the name passed in CallerName.
        /// </summary>
        private Boolean CheckCostCentre(string NewValue, DataRow CurrentRow, string CallerName)
        {
            if (NewValue == "0" || NewValue == "") return true;
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) == 0)
            {
                ActiveDatabase.ErrorAdd(51030, "", "<T>Stock maintenance requires cost centre.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, CallerName, "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// On delete, removes every link row in which this transaction appears on either side.
        /// Otherwise, saves the links for the ID read from the first row of DataTable_, and returns
        /// false only when that update fails.
        /// </summary>
        private Boolean PostUpdateActionStageIII(GalmeBex.ActionTypeENUM pUpdateAction)
        {
            if (pUpdateAction == GalmeBex.ActionTypeENUM.ActionType_Delete)
            {
                MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID.ToString() + " OR [OA_TransactionsID]=" + _ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            }
            else
            {
                TransactionLinks.ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
                if (!TransactionLinks.Update())
                {
                    return false;
                }
            }
            return true;

        }

        private Boolean PostUpdateActionStageII(GalmeBex.ActionTypeENUM pUpdateAction)
        {
            // When _TransactionDelay is set, nothing is recalculated and the stage reports
            // success.
            if (_TransactionDelay)
                return true;
            // Commands are collected as text rows and run together afterwards, in the order they
            // were added.
            DataTable SQLCommands = new DataTable();
            SQLCommands.Columns.Add("SQLCommand", typeof(System.String));
            if (pUpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update)
            {
                // On update, the main-entry link and both flags are reset for every entry of the
                // transaction before SetCMITR queues the commands that set them again, so every
                // entry starts from NULL and 0.
                SQLCommands.Rows.Add("UPDATE [OA_Entries] SET [MainEntryID]=NULL,[InternalTurnOver]=0,[TransferWithinCostCentreGroup]=0 WHERE [OA_TransactionsID]=" + _ID.ToString());
            }
            if (!SetCMITR(ref SQLCommands))
            {
                return false;
            }

            SetFIFOLIFO(ref SQLCommands);
            // Each queued command becomes the SQL text of one struct slot, and a DataTable array
            // of the same length is passed alongside for results.
            GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] pSaveDataToDatabasestruct = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[SQLCommands.Rows.Count];
            DataTable[] pDataTable = new DataTable[SQLCommands.Rows.Count];
            for (int Ix = 0; Ix < SQLCommands.Rows.Count; Ix++)
            {
                pSaveDataToDatabasestruct[Ix].SQL_SELECT_String = SQLCommands.Rows[Ix][0].ToString();

            }
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, pSaveDataToDatabasestruct, pDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                // On failure, the error number, text and failing command reported by
                // MyDORVOTRO_Tools are copied to the error list together with the transaction
                // description.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "", MyDORVOTRO_Tools.ErrorDescription + TransactionMessage(), MyDORVOTRO_Tools.ErrorCommand,
                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PostUpdateActionStageII", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Maps FIFO/LIFO rows, which name entries by 1-based sequence number, onto the entry IDs
        /// now held in EntriesListView. For example, sequence number 2 reads OA_EntriesID from row
        /// index 1. A number of 0 or one past the row count queues a DELETE for that FIFO/LIFO row
        /// instead.
        /// </summary>
        private void SetFIFOLIFO(ref DataTable SQLCommands)
        {
            if (FIFOLIFODataTable.Rows.Count == 0)
            {
                return;
            }
            int iSequenceNumber;
            string InvoiceSQLUpdate;

            foreach (DataRow Row in FIFOLIFODataTable.Rows)
            {
                iSequenceNumber = MyDORVOTRO_Tools.GetIntValue(Row["SequenceNumber"].ToString());
                if (iSequenceNumber > 0 && iSequenceNumber <= EntriesListView.Rows.Count)
                {
                    InvoiceSQLUpdate = "";
                    // The invoice entry ID is filled in only while it is still 0 and the invoice
                    // sequence number points at an existing row.
                    if (MyDORVOTRO_Tools.GetIntValue(Row["InvoiceOA_EntriesID"].ToString()) == 0 && MyDORVOTRO_Tools.GetIntValue(Row["InvoiceSequenceNumber"].ToString()) > 0 && MyDORVOTRO_Tools.GetIntValue(Row["InvoiceSequenceNumber"].ToString()) <= EntriesListView.Rows.Count)
                    {
                        string sSeqNum = Row["InvoiceSequenceNumber"].ToString();
                        SQLCommands.Rows.Add("UPDATE [OA_FIFOLIFO] SET [InvoiceOA_EntriesID]=" +
                        EntriesListView.Rows[MyDORVOTRO_Tools.GetIntValue(sSeqNum) - 1]["OA_EntriesID"] +
                        " WHERE OA_TransactionsID = " + _ID +
                            " AND [InvoiceSequenceNumber]=" + sSeqNum);
                    }
                    SQLCommands.Rows.Add("UPDATE [OA_FIFOLIFO] SET [OA_EntriesID]=" +
                      EntriesListView.Rows[iSequenceNumber - 1]["OA_EntriesID"] +
                       InvoiceSQLUpdate +
                      " WHERE OA_TransactionsID = " + _ID.ToString() +
                        " AND [SequenceNumber]=" + iSequenceNumber);


                }
                else
                {
                    SQLCommands.Rows.Add("DELETE [OA_FIFOLIFO]" +
                        " WHERE OA_TransactionsID = " + _ID.ToString() +
                        " AND [SequenceNumber]=" + iSequenceNumber);
                }
            }
        }

        /// <summary>
        /// Walks the entries in order, and each main entry starts a group made of the rows after
        /// it. When a new main entry appears past row 0, the previous group is flushed through
        /// UpdateOA_EntriesTable before the new main entry's values replace it, and the final group
        /// is flushed after the loop. Rows before the first main entry are gathered with
        /// MainEntryID 0.
        /// </summary>
        private Boolean SetCMITR(ref DataTable SQLCommands)
        {
            DataRow row;
            ClearMainEntryProps();
            int iRow = 0;
            for (iRow = 0; iRow < EntriesListView.Rows.Count; iRow++)
            {
                row = EntriesListView.Rows[iRow];
                // The main-entry flag is compared as the exact text "True", whereas
                // CalculareNewDebitOrCredit reads it through GetBooleanValue.
                if (row["Main entry"].ToString() == "True")
                {
                    if (iRow > 0 && !UpdateOA_EntriesTable(ref SQLCommands))
                    {
                        ClearMainEntryProps();
                        return false;
                    }
                    ForUpdateEntriesMainEntryID = MyDORVOTRO_Tools.GetIntValue(row["OA_EntriesID"].ToString());
                    ForUpdateEntriesOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(row["OA_AccountsID"].ToString());
                    OA_CostCentreGroupIDInMain = MyDORVOTRO_Tools.GetIntValue(row["OA_CostCentreGroupID"].ToString());
                    OA_CostCentreIDInMain = MyDORVOTRO_Tools.GetIntValue(row["OA_CostCentreID"].ToString());
                    // Both ID lists start with the main entry's own ID, so the main entry is
                    // flagged together with its same-account rows. These lists are rebuilt here,
                    // not in ClearMainEntryProps.
                    OA_EntriesIDForTransferWithinCostCentreGroup = row["OA_EntriesID"].ToString();
                    OA_EntriesIDForInternalTurnOver = row["OA_EntriesID"].ToString();
                }
                else
                {
                    // Balance rows later get MainEntryID set to the group's main entry, while
                    // nonbalance rows are kept apart so that theirs is set to NULL.
                    if (!MyDORVOTRO_Tools.GetBooleanValue(row["Account nonbalance"].ToString()))
                        ForUpdateEntriesSaveNonMainEntriesID += (ForUpdateEntriesSaveNonMainEntriesID == "" ? "" : ",") + MyDORVOTRO_Tools.GetIntValue(row["OA_EntriesID"].ToString());
                    else
                        ForUpdateEntriesSaveNonBalanceEntriesID += (ForUpdateEntriesSaveNonBalanceEntriesID == "" ? "" : ",") + MyDORVOTRO_Tools.GetIntValue(row["OA_EntriesID"].ToString());
                    // A row on the same account as its main entry marks internal turnover. If the
                    // main entry also has no cost centre group and the same cost centre, the row
                    // marks a transfer within the cost centre group as well.
                    if (ForUpdateEntriesOA_AccountsID == MyDORVOTRO_Tools.GetIntValue(row["OA_AccountsID"].ToString()))
                    {
                        if (OA_CostCentreGroupIDInMain == 0 && OA_CostCentreIDInMain == MyDORVOTRO_Tools.GetIntValue(row["OA_CostCentreID"].ToString()))
                        {
                            OA_EntriesIDForTransferWithinCostCentreGroup += (OA_EntriesIDForTransferWithinCostCentreGroup == "" ? "" : ",") + row["OA_EntriesID"].ToString();
                            IsTransferWithinCostCentreGroup = true;
                        }
                        IsInternalTurnOver = true;
                        OA_EntriesIDForInternalTurnOver += (OA_EntriesIDForInternalTurnOver == "" ? "" : ",") + row["OA_EntriesID"].ToString();

                    }
                }
                // The related sequence number is 1-based. When it names another existing row,
                // RelatedOA_EntriesID becomes that row's entry ID if the accounts match, and NULL
                // otherwise.
                if (MyDORVOTRO_Tools.GetIntValue(row["Related sequence number"].ToString()) != 0)
                {
                    int iEntriesNumber = MyDORVOTRO_Tools.GetIntValue(row["Related sequence number"].ToString()) - 1;
                    if (iEntriesNumber != iRow && iEntriesNumber < EntriesListView.Rows.Count)
                    {
                        int RelatedAccount = MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[iEntriesNumber]["OA_AccountsID"].ToString());
                        if (RelatedAccount == MyDORVOTRO_Tools.GetIntValue(row["OA_AccountsID"].ToString()))
                            SQLCommands.Rows.Add("UPDATE [OA_Entries] SET [RelatedOA_EntriesID]=" + EntriesListView.Rows[iEntriesNumber]["OA_EntriesID"].ToString() +
                                " WHERE OA_EntriesID=" + row["OA_EntriesID"].ToString());
                        else
                            SQLCommands.Rows.Add("UPDATE [OA_Entries] SET [RelatedOA_EntriesID]=NULL " +
                                " WHERE OA_EntriesID=" + row["OA_EntriesID"].ToString());
                    }
                }
            }
            if (!UpdateOA_EntriesTable(ref SQLCommands, true))
            {
                ClearMainEntryProps();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the per-group state. The turnover and transfer ID lists are left alone because
        /// each main entry reassigns them.
        /// </summary>
        private void ClearMainEntryProps()
        {
            OA_CostCentreGroupIDInMain = 0;
            OA_CostCentreIDInMain = 0;
            ForUpdateEntriesMainEntryID = 0;
            ForUpdateEntriesOA_AccountsID = 0;
            ForUpdateEntriesSaveNonMainEntriesID = "";
            ForUpdateEntriesSaveNonBalanceEntriesID = "";
            IsTransferWithinCostCentreGroup = false;
            IsInternalTurnOver = false;
        }

        /// <summary>
        /// Turns the collected group state into UPDATE commands, clears that state and always
        /// returns true. Example: main entry 10 with balance rows 11 and 12 yields "UPDATE
        /// [OA_Entries] SET [MainEntryID]=10 WHERE OA_EntriesID IN(11,12)".
        /// </summary>
        private Boolean UpdateOA_EntriesTable(ref DataTable SQLCommands, Boolean IsLastUpdateCall = false)
        {
            // The "0" keeps the IN list from being empty, which SQL would reject.
            if (ForUpdateEntriesSaveNonMainEntriesID == "") ForUpdateEntriesSaveNonMainEntriesID = "0";
            SQLCommands.Rows.Add("UPDATE [OA_Entries] SET [MainEntryID]=" + ForUpdateEntriesMainEntryID +
                    " WHERE OA_EntriesID IN(" + ForUpdateEntriesSaveNonMainEntriesID + ")");
            if (IsTransferWithinCostCentreGroup)
                SQLCommands.Rows.Add("UPDATE [OA_Entries] SET [TransferWithinCostCentreGroup]=1" +
         " WHERE OA_EntriesID IN(" + OA_EntriesIDForTransferWithinCostCentreGroup + ")");
            if (IsInternalTurnOver)
                SQLCommands.Rows.Add("UPDATE [OA_Entries] SET [InternalTurnOver]=1" +
                " WHERE OA_EntriesID IN(" + OA_EntriesIDForInternalTurnOver + ")");
            if (ForUpdateEntriesSaveNonBalanceEntriesID != "")
                SQLCommands.Rows.Add("UPDATE [OA_Entries] SET [MainEntryID]=NULL" +
                " WHERE OA_EntriesID IN(" + ForUpdateEntriesSaveNonBalanceEntriesID + ")");
            ClearMainEntryProps();
            return true;
        }

        /// <summary>
        /// Builds only the WHERE clause for entry reads. A start-balance read takes every
        /// transaction dated before DiapazonEndDate. Otherwise the range runs from
        /// DiapazonStartDate inclusive to DiapazonEndDate exclusive, with dates formatted according
        /// to isDBCompactEdition.
        /// </summary>
        private string ConstrucesEntriesSELECT(GalmeBex.DPCCstruct pDPCCstruct, string Filter_String, Boolean ReadStartBalanceRecord)
        {
            string whereClause = "";
            if (ReadStartBalanceRecord)
                whereClause = " WHERE [ViewOA_Transactions].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
            else
                whereClause = " WHERE [ViewOA_Transactions].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
                    " AND [ViewOA_Transactions].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
            // An extra filter is ANDed on after any leading "WHERE " in any letter case is cut
            // off, so "where [X]=1" becomes " AND [X]=1".
            if (Filter_String.Trim() != "")
            {
                if (Filter_String.ToUpper().StartsWith("WHERE ", StringComparison.Ordinal))
                    whereClause += " AND " + Filter_String.Substring(6);
                else
                    whereClause += " AND " + Filter_String;
            }
            return whereClause;
        }
        /// <summary>
        /// Chooses the stock calculation from the signs of the stock quantities. Either quantity
        /// being negative marks the row as a reverse entry, which blocks the positive branches. For
        /// example, debit 5 with credit -2 skips the debit and calls
        /// CalculateDebitIncomeByStockValues with 2 and reverse set to true.
        /// </summary>
        private void CalculateAmountByStockValues(DataRow CurrentRow)
        {
            CurrentRow["Is reverse entry"] = 0;
            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit stock"].ToString(), 8) < 0 ||
                MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit stock"].ToString(), 8) < 0)
                CurrentRow["Is reverse entry"] = 1;

            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit stock"].ToString(), 8) > 0 && !MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is reverse entry"].ToString()))
                CalculateDebitIncomeByStockValues(CurrentRow, MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit stock"].ToString(), 8), false);

            // A negative debit stock is passed on as it is, still negative, whereas a negative
            // credit stock below is negated before it is passed.
            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit stock"].ToString(), 8) < 0 && MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is reverse entry"].ToString()))
            {
                RealCalculateWriteOffAmountByStockValues(CurrentRow, MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit stock"].ToString(), 8), true);
            }

            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit stock"].ToString(), 8) > 0 && !MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is reverse entry"].ToString()))
                RealCalculateWriteOffAmountByStockValues(CurrentRow, (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit stock"].ToString(), 8)), false);


            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit stock"].ToString(), 8) < 0 && MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is reverse entry"].ToString()))
                CalculateDebitIncomeByStockValues(CurrentRow, MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit stock"].ToString(), 8) * -1, true);
        }
    }
}
