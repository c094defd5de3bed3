/*
 * Loads OM transaction, advance-account and cash-desk order rows into OA transaction tables, and
 * holds the per-column fix-ups those loads run. Every Fill method clears and refills the shared
 * _columnMappings list with source/target column pairs, builds a list of SpecialActions delegates
 * and passes both to CopyTableOM2OA. The plain transaction load copies straight into the OA table
 * and then fills missing cost centres. The advance-account and cash-desk loads copy into
 * OA_Transactions_Temp and then merge that table into the OA table by matching
 * OM_Table_ID_Field_TransactionsID. The SpecialActions methods work on the source DataTable,
 * adding columns or rewriting values before the copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormCopyOfManager
    {
        private void SpecialActionsForDebitCredit(DataTable omSourceTable)
        {
            // DataColumnCollection.Add throws DuplicateNameException if a column with the same
            // name already exists, so this must run only once on a given table, and the source
            // table must not already carry any of these names.
            omSourceTable.Columns.Add("Amount", typeof(Double));
            omSourceTable.Columns.Add("Equivalent", typeof(Double));
            omSourceTable.Columns.Add("Equivalent2", typeof(Double));
            omSourceTable.Columns.Add("Quantity", typeof(Double));
            omSourceTable.Columns.Add("Stock", typeof(Double));
            omSourceTable.Columns.Add("StockAvailable", typeof(Double));
            // With DefaultValue false, rows skipped by the EntriesID filter below read false
            // rather than DBNull. Only flagged rows are ever set to true.
            var newColumn = new DataColumn("IsReverseEntry", typeof(bool)) { DefaultValue = false };
            omSourceTable.Columns.Add(newColumn);
            double amountDbl, amountCrdt;
            var omFieldNamesDbt = new[] { "DebitAmount", "DebitEquivalent", "DebitEquivalent2", "DebitQuantity", "DebitStock" };
            var omFieldNamesCrdt = new[] { "CreditAmount", "CreditEquivalent", "CreditEquivalent2", "CreditQuantity", "CreditStock" };
            var oaFieldNames = new[] { "Amount", "Equivalent", "Equivalent2", "Quantity", "Stock" };
            // Rows without an EntriesID keep DBNull in Amount, Equivalent, Equivalent2, Quantity,
            // Stock and StockAvailable, because none of the loop body runs for them.
            foreach (var row in omSourceTable.Select("EntriesID IS NOT NULL"))
            {
                // The three name arrays are parallel. Index i pairs a debit column and a credit
                // column with the one target column, for example DebitQuantity and CreditQuantity
                // with Quantity.
                for (int i = 0; i < oaFieldNames.Length; i++)
                {
                    // The result of TryParse is ignored. A failed parse leaves the out value at 0,
                    // so DBNull (whose ToString is empty) and unparsable text both behave as zero.
                    // Parsing uses the current culture.
                    Double.TryParse(row[omFieldNamesDbt[i]].ToString(), out amountDbl);
                    Double.TryParse(row[omFieldNamesCrdt[i]].ToString(), out amountCrdt);
                    // Debit takes precedence. With DebitAmount 100 and CreditAmount 40, Amount
                    // becomes 100 and the credit is dropped. The credit side is read only when the
                    // debit is exactly zero.
                    if (amountDbl != 0)
                    {
                        // Rounds to eight decimal places, with halves going away from zero, so
                        // long binary fractions do not reach the target column.
                        row[oaFieldNames[i]] = Math.Round(amountDbl,8, MidpointRounding.AwayFromZero);
                    }
                    else if (amountCrdt != 0)
                    {
                        // Credits are stored negated. With DebitAmount 0 and CreditAmount 150,
                        // Amount becomes -150.
                        row[oaFieldNames[i]] = -1 * Math.Round(amountCrdt, 8, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // Both sides zero or unparsable gives an explicit 0 instead of leaving
                        // DBNull.
                        row[oaFieldNames[i]] = 0;
                    }
                }
                // Tests the raw debit and credit columns, not the signed Amount built above. A
                // negative debit or credit amount whose quantity is zero or negative is flagged as
                // a reverse entry. A negative amount with a positive quantity is not flagged.
                // As with the TryParse calls above, DBNull or non-numeric values count as zero.
                double debitAmount, debitQuantity, creditAmount, creditQuantity;
                Double.TryParse(row["DebitAmount"].ToString(), out debitAmount);
                Double.TryParse(row["DebitQuantity"].ToString(), out debitQuantity);
                Double.TryParse(row["CreditAmount"].ToString(), out creditAmount);
                Double.TryParse(row["CreditQuantity"].ToString(), out creditQuantity);
                if (debitAmount < 0
                    && debitQuantity <= 0)
                {
                    row["IsReverseEntry"] = true;
                }
                else if (creditAmount < 0
                         && creditQuantity <= 0)
                {
                    row["IsReverseEntry"] = true;
                }
                // StockAvailable starts as a copy of the signed Stock value computed above. For
                // example, a credit stock of 5 gives -5 in both columns.
                row["StockAvailable"] = row["Stock"];
            }

        }
        /// <summary>
        /// Runs the related-table lookup for AnalyticalFieldID first and then passes that same
        /// column to MakeIDSynchronisation, mapping OM_Analytics ids to OA_CashflowCategories ids.
        /// Swapping the two calls would hand the synchronisation a column the lookup has not yet
        /// processed.
        /// </summary>
        private void SpecialActionsForAnalyticalFieldID(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "AnalyticalFieldID", "OM_Analytics", "EntriesID","Abridgment", "AnalyticalField", "AnalyticsID");
            MakeIDSynchronisation("OM_Analytics", "OA_CashflowCategories", "AnalyticsID", "OA_CashflowCategoriesID", omSourceTable, "AnalyticalFieldID");
        }

        /// <summary>
        /// Copies OM transactions directly into the OA table, then sets a default cost centre on
        /// rows that still have none. Returns false only when CopyTableOM2OA fails. Errors from the
        /// cost-centre update are shown to the user but do not change the result.
        /// </summary>
        private bool Fill_TransactionsFromTransactions(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + @" -> " + oaTableName + @". " + @"70/120");
            string omIDField = AddOMTableIDField2OATable(omTableName, oaTableName);
            // _columnMappings is a field shared by every Fill method. Clearing it here keeps the
            // previous load's pairs out of this copy.
            _columnMappings.Clear();
            // The first pair sends the OM primary key to the column name returned by
            // AddOMTableIDField2OATable for this OM/OA table pair.
            _columnMappings.Add(new[] { "TransactionsID", omIDField });
            // OA_TransactionTypesID is not read from the OM table as loaded.
            // SpecialActionsForVBAProject adds it, so that action must stay in the list below for
            // this mapping to have a source column.
            _columnMappings.Add(new[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new[] { "Comment", "Comment" });
            _columnMappings.Add(new[] { "Delay", "Delay" });
            _columnMappings.Add(new[] { "DepartmentsID", "OA_DepartmentsID" });
            _columnMappings.Add(new[] { "DocumentalConfirm", "DocumentalConfirm" });
            _columnMappings.Add(new[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new[] { "LastUpdate", "LastUpdateDate" });
            _columnMappings.Add(new[] { "TransactionDate", "TransactionDate" });
            _columnMappings.Add(new[] { "UsersID", "OA_UsersID" });
            _columnMappings.Add(new[] { "HasEntries", "HasEntries" });
            var specialActions = new List<SpecialActions>
            {
                SpecialActionsForVBAProject,
                SpecialActionsForDepartmentsID,
                SpecialActionsForUsersID,
                SpecialActionsForTransactionDateFromTransactionDate,
                SpecialActionsForHasEntries
            };
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }
            // Runs only after a successful copy, so a failed copy leaves existing NULL cost
            // centres untouched.
            UpdateCostCentreIDs2SQLTable(oaTableName);
            
            return true;
        }
        /// <summary>
        /// Sets OA_CostCentreID to 1 on every row of the given OA table where it is NULL. Rows that
        /// already have a cost centre are left as they are.
        /// </summary>
        private void UpdateCostCentreIDs2SQLTable(string oaTableName)
        {
            // The table name is formatted into the text because SQL identifiers cannot be passed
            // as parameters. Only the value travels as a parameter.
            const string queryTemplate = @"UPDATE {0} SET OA_CostCentreID = @OA_CostCentreID WHERE OA_CostCentreID IS NULL";
            var query = string.Format(queryTemplate, oaTableName);
            using (var connection = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    connection.Open();
                    var sqlCommand = connection.CreateCommand();
                    sqlCommand.CommandText = query;
                    sqlCommand.CommandTimeout = _connectionDataOA.CommandTimeout;
                    // AddWithValue with the string "1" sends an nvarchar parameter, which SQL
                    // Server converts to the column's type when it assigns the value.
                    sqlCommand.Parameters.AddWithValue("@OA_CostCentreID", "1");
                    sqlCommand.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    // The exception is shown in a message box and not rethrown, so the caller
                    // carries on and still returns true.
                    System.Windows.Forms.MessageBox.Show(e.Message, @"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                finally
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Adds OA_TransactionTypesID and fills it by looking up each row's VBAProject value in the
        /// fixed map below. The matching string is then passed to GetTransactionTypeID.
        /// </summary>
        private void SpecialActionsForVBAProject(DataTable omSourceTable)
        {
            // The keys must match VBAProject values exactly, because the default string comparer
            // is case-sensitive. A value missing from the map gets no transaction type.
            var transactionTypeMap = new Dictionary<string, string>
            {
                { "Asset_Accrue_of_Depreciation",           "7DA7B7AE-A534-4ED0-BAEF-DB12E81832F3" },
                { "Asset_Bundle",                           "334ED4A1-0422-4620-BD7D-0C3B19E0F0BA" },
                { "Asset_Desintegration",                   "8483C14A-5E50-4861-99E0-BC65076E4FC8" },
                { "Asset_Integration",                      "B3680909-CBAF-4B27-8330-DFD6F8DA57AE" },
                { "Asset_Inv_expences",                     "98D4A2F0-7573-4ED5-88B2-24A06B60A67F" },
                { "Asset_Revaluation",                      "06D02B1A-B84B-4F01-8A0F-6F31A0126A40" },
                { "Asset_Write_Off",                        "B2F19768-BE9A-469C-85F2-4C44ABDBA983" },
                { "Exchange_Currency",                      "F0F6457C-D595-4BDA-80DF-0AC8A643AABA" },
                { "ImportBankStatement",                    "26B570AC-7B62-4986-96B4-3F862192D6E8" },
                { "RecoverProfirLoss",                      "743FEE03-258E-4486-A3F0-5713FADA9827" },
                { "Revaluate",                              "1D7542F2-2946-414B-AA78-A0DB9F1FEE00" },
                { "SalaryTransactions",                     "CDAFFDC2-3DA6-4BB8-BE23-BE5A45DB6DE2" },
                { "SalaryPaymentWithCash",                  "D1F00DBD-D8CC-4A43-9446-EC47ABB1D938" },
                { "RecoverPLAccout",                        "9C3BF92C-ED15-4041-BA3A-0750D6DBC8A2" },
                { "OMFExecution",                           "B5D522B1-79EE-432C-BAB3-FA42A677128E" }
            };
            // The column is Int32, so GetTransactionTypeID must return something convertible to
            // Int32. Rows not matched below keep DBNull.
            omSourceTable.Columns.Add("OA_TransactionTypesID", typeof(Int32));
            foreach (DataRow row in omSourceTable.Rows)
            {
                // A DBNull VBAProject becomes an empty string, which is not a key, so that row is
                // skipped.
                if (transactionTypeMap.ContainsKey(row["VBAProject"].ToString()))
                {
                    row["OA_TransactionTypesID"] = GetTransactionTypeID(transactionTypeMap[row["VBAProject"].ToString()]);
                }
            }

        }

        /// <summary>
        /// Loads advance-account rows into OA_Transactions_Temp and then updates the matching OA
        /// rows from it. The OA rows are found by the OM transaction id carried in
        /// OM_Table_ID_Field_TransactionsID, and the method stops with false at the first failed
        /// step.
        /// </summary>
        private bool Fill_TransactionsFromOMBdgAdvanceAccount(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + @" -> " + oaTableName + @". " + @"84/120");
            string omIDField = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new[] { "OMBdgAdvanceAccountID", omIDField });
            _columnMappings.Add(new[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new[] { "DastinationPoint", "Destination" });
            _columnMappings.Add(new[] { "DateFrom", "DateFrom" });
            _columnMappings.Add(new[] { "DateTo", "DateTo" });
            _columnMappings.Add(new[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new[] { "OMPEmployeeID", "OA_EmployeeID" });
            _columnMappings.Add(new[] { "OrderDate", "OrderDate" });
            _columnMappings.Add(new[] { "OrderNumber", "DocumentNumber" });
            _columnMappings.Add(new[] { "ProjectsID", "OA_CostCentreID" });
            _columnMappings.Add(new[] { "StartBalance", "AddvanceAmount" });
            _columnMappings.Add(new[] { "SumAmount", "RecievedAmount" });
            _columnMappings.Add(new[] { "ExpensAmount", "Amount" });
            _columnMappings.Add(new[] { "NumericDocNumber", "NumericDocumentNumber" });
            _columnMappings.Add(new[] { "AdvanceAccountNumber", "AddvanceAccountNumber" });
            _columnMappings.Add(new[] { "Delay", "Delay" });
            // TransactionsID goes into the join key. UpdateOATable later uses this column to find
            // the OA row each advance account belongs to.
            _columnMappings.Add(new[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });
            var specialActions = new List<SpecialActions>
            {
                SpecialActionsForTransactionTypesIDForOMBdgAdvanceAccount,
                SpecialActionsForAmountFields,
                SpecialActionsForEmployeeID,
                SpecialActionsForHasEntries,
                SpecialActionsForCostCentreIDFromProjectsIDWithDefaultCostCentreID,
                SpecialActionsForTransactionDelay
            };
            // Skips mapping index 0, the OM ID column, because the temp table gets that column
            // separately from AddOMTableIDField2OATable below. The rest are joined as
            // "OA_TransactionTypesID,Destination,DateFrom,…".
            var fieldList =
                string.Join(",", 
                    _columnMappings
                        .Where((item, index) => index > 0)
                        .Select(item => item[1])
                        .ToList());

            // The cash-desk loads share this temp table name, so they must not run interleaved.
            if (!CreateTempOATransactionTable("OA_Transactions_Temp", fieldList))
            {
                return false;
            }
            // This second call adds the OM ID column, left out of fieldList, to the temp table so
            // that the first mapping has a target there. Its return value is not needed because
            // omIDField already holds the name.
            AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");
            if (! CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, null, null,
                            specialActions, false))
            {
                return false;
            }
            // Keeps every target column, the OM ID column included, except the join key. The join
            // key only locates rows and is not overwritten.
            var columnList = new List<string>();
            columnList.AddRange( _columnMappings
                                .Where(item => item[1] != "OM_Table_ID_Field_TransactionsID")
                                .Select(item => item[1])
                                .ToList());
            // Both key arguments name the same column, so a temp row updates the OA row whose
            // OM_Table_ID_Field_TransactionsID holds the same value.
            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", columnList, 
                                "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Replaces missing amounts with 0. For example, StartBalance 500, SumAmount NULL and
        /// ExpensAmount 20 leaves 500 and 20 and sets SumAmount to 0.
        /// </summary>
        private void SpecialActionsForAmountFields(DataTable omSourceTable)
        {
            // The filter limits the loop to rows with at least one NULL among the three columns.
            // Each column is then checked on its own, so non-null values in the same row are kept.
            foreach (var row in omSourceTable.Select("StartBalance IS NULL OR SumAmount IS NULL OR ExpensAmount IS NULL"))
            {
                // DBNull.ToString() returns an empty string, so IsNullOrWhiteSpace catches DBNull
                // as well as blank text.
                if (String.IsNullOrWhiteSpace(row["StartBalance"].ToString()))
                {
                    row["StartBalance"] = 0;
                }
                if (String.IsNullOrWhiteSpace(row["SumAmount"].ToString()))
                {
                    row["SumAmount"] = 0;
                }
                if (String.IsNullOrWhiteSpace(row["ExpensAmount"].ToString()))
                {
                    row["ExpensAmount"] = 0;
                }
            }
        }
        private void SpecialActionsForEmployeeID(DataTable omSourceTable)
        {
            // Преобразование ID-ника сотрудника из OMPEmployee в OA_Employee
            MakeIDSynchronisation("OMPEmployee", "OA_Employee", "OMPEmployeeID", "OA_EmployeeID", omSourceTable, "OMPEmployeeID");
        }
        /// <summary>
        /// Each source kind passes its own fixed type identifier to
        /// GenerateTransactionTypesIDForOperations. This one is used for advance accounts, while
        /// the cash-desk in and out orders use different constants.
        /// </summary>
        private void SpecialActionsForTransactionTypesIDForOMBdgAdvanceAccount(DataTable omSourceTable)
        {
            GenerateTransactionTypesIDForOperations(omSourceTable, "E27B4FB6-2305-4272-B511-A84BB8E33FC0");

        }

        /// <summary>
        /// Follows the same temp-table-and-update sequence as the advance-account load, with
        /// cash-desk out-order columns. It returns false as soon as creating, copying or updating
        /// fails.
        /// </summary>
        private bool Fill_TransactionsFromCashDeskOutOrders(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + @" -> " + oaTableName + @". " + @"83/120");
            string omIDField = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new[] { "OMPCashDeskOutOrdersID", omIDField });
            _columnMappings.Add(new[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new[] { "Amount", "Amount" });
            _columnMappings.Add(new[] { "Document", "Document" });
            _columnMappings.Add(new[] { "NumDatPlace", "DateAndPlace" });
            _columnMappings.Add(new[] { "Appendix", "AdditionalInfo" });
            _columnMappings.Add(new[] { "Base", "DocumentComment" });
            _columnMappings.Add(new[] { "CorrAccountID", "OA_AccountsID" });
            _columnMappings.Add(new[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new[] { "Date", "DocumentDate" });
            _columnMappings.Add(new[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new[] { "Number", "DocumentNumber" });
            _columnMappings.Add(new[] { "PurposeCode", "PurposeCode" });
            _columnMappings.Add(new[] { "Receiver", "Receiver" });
            // For out orders the client becomes the receiver. The in-order load maps ClientsID to
            // PayerID instead, and both pass through SpecialActionsForClientsID.
            _columnMappings.Add(new[] { "ClientsID", "ReceiverID" });
            _columnMappings.Add(new[] { "TransactionReceiverCashAccountInOtherCurrencyID", "TransactionReceiverCashAccountInOtherCurrencyID" });
            _columnMappings.Add(new[] { "TransactionReceiverCashAccountInRegisterCurrencyID", "TransactionReceiverCashAccountInRegisterCurrencyID" });
            _columnMappings.Add(new[] { "NumericDocNumber", "NumericDocumentNumber" });
            _columnMappings.Add(new[] { "Delay", "Delay" });
            _columnMappings.Add(new[] { "ProjectsID", "OA_CostCentreID" });
            // AnalyticsID is not read from the OM table as loaded.
            // SpecialActionsForCashflowCategoriesIDFromTransactionIDAnalyticsID in the list below
            // adds it.
            _columnMappings.Add(new[] { "AnalyticsID", "OA_CashflowCategoriesID" });
            _columnMappings.Add(new[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });
            var specialActions = new List<SpecialActions>
            {
                SpecialActionsForTransactionTypesIDForCashDeskOutOrders,
                SpecialActionsForCorrAccountForCashDeskOutOrders,
                SpecialActionsForCostCentreIDFromTransactionIDProjectsID,
                SpecialActionsForCashflowCategoriesIDFromTransactionIDAnalyticsID,
                SpecialActionsForCurrenciesID,
                SpecialActionsForClientsID,
                SpecialActionsForHasEntries,
                SpecialActionsForReceiverIDForTransactionReceiverCashAccountInOtherCurrencyIDForCashDeskOutOrders,
                SpecialActionsForReceiverIDForTransactionReceiverCashAccountInRegisterCurrencyIDForCashDeskOutOrders,
                SpecialActionsForTransactionDelay,
            };
            // Built exactly as in the advance-account load: every target except the OM ID column
            // at index 0.
            var fieldList =
                string.Join(",",
                    _columnMappings
                        .Where((item, index) => index > 0)
                        .Select(item => item[1])
                        .ToList());

            if (!CreateTempOATransactionTable("OA_Transactions_Temp", fieldList))
            {
                return false;
            }
            // Adds the OM ID column to the temp table, since fieldList left it out.
            AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");
            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, null, null,
                            specialActions, false))
            {
                return false;
            }
            var columnList = new List<string>();
            // Excludes only the join key from the columns the update writes.
            columnList.AddRange(_columnMappings
                                .Where(item => item[1] != "OM_Table_ID_Field_TransactionsID")
                                .Select(item => item[1])
                                .ToList());
            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", columnList,
                                "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false;
            }

            return true;
        }
        private void SpecialActionsForTransactionDateFromDate(DataTable omSourceTable)
        {
            SetTransactionDateNotNull(omSourceTable, "Date");
        }
        /// <summary>
        /// Resolves the register-currency receiver account, looking up rows by
        /// OMPCashDeskOutOrdersID, and then maps OM_Accounts ids to OA_Accounts ids in the same
        /// column. The lookup must run before the synchronisation.
        /// </summary>
        private void SpecialActionsForReceiverIDForTransactionReceiverCashAccountInRegisterCurrencyIDForCashDeskOutOrders(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "TransactionReceiverCashAccountInRegisterCurrencyID", "OM_Accounts", "OMPCashDeskOutOrdersID", "Account", "TransactionReceiverCashAccountInRegisterCurrency", "AccountsID");
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "TransactionReceiverCashAccountInRegisterCurrencyID");
        }
        /// <summary>
        /// Same two steps as the register-currency variant, applied to the other-currency receiver
        /// account column.
        /// </summary>
        private void SpecialActionsForReceiverIDForTransactionReceiverCashAccountInOtherCurrencyIDForCashDeskOutOrders(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "TransactionReceiverCashAccountInOtherCurrencyID", "OM_Accounts", "OMPCashDeskOutOrdersID", "Account", "TransactionReceiverCashAccountInOtherCurrency", "AccountsID");
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "TransactionReceiverCashAccountInOtherCurrencyID");
        }
        /// <summary>
        /// Same lookup-then-synchronise pair for the correspondent account. The in-order version
        /// differs only by its OMPCashDeskInOrdersID key column.
        /// </summary>
        private void SpecialActionsForCorrAccountForCashDeskOutOrders(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "CorrAccountID", "OM_Accounts", "OMPCashDeskOutOrdersID", "Account", "CorrAccount", "AccountsID");
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "CorrAccountID");
        }
        private void SpecialActionsForTransactionTypesIDForCashDeskOutOrders(DataTable omSourceTable)
        {
            GenerateTransactionTypesIDForOperations(omSourceTable, "FB8EB091-B40A-459E-986B-336C4EEC0E48");

        }

        /// <summary>
        /// Cash-desk in-order load following the same temp-table-and-update sequence as the
        /// out-order load. Here the client maps to PayerID and the source key is
        /// OMPCashDeskInOrdersID.
        /// </summary>
        private bool Fill_TransactionsFromCashDeskInOrders(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + @" -> " + oaTableName + @". " + @"82/120");
            string omIDField = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new[] { "OMPCashDeskInOrdersID", omIDField });
            _columnMappings.Add(new[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new[] { "Amount", "Amount" });
            _columnMappings.Add(new[] { "Appendix", "AdditionalInfo" });
            _columnMappings.Add(new[] { "Base", "DocumentComment" });
            _columnMappings.Add(new[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new[] { "ClientsID", "PayerID" });
            _columnMappings.Add(new[] { "CorrAccountID", "OA_AccountsID" });
            _columnMappings.Add(new[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new[] { "Date", "DocumentDate" });
            _columnMappings.Add(new[] { "Number", "DocumentNumber" });
            _columnMappings.Add(new[] { "Payer", "Payer" });
            _columnMappings.Add(new[] { "TransactionReceiverCashAccountInOtherCurrencyID", "TransactionReceiverCashAccountInOtherCurrencyID" });
            _columnMappings.Add(new[] { "TransactionReceiverCashAccountInRegisterCurrencyID", "TransactionReceiverCashAccountInRegisterCurrencyID" });
            _columnMappings.Add(new[] { "NumericDocNumber", "NumericDocumentNumber" });
            _columnMappings.Add(new[] { "Delay", "Delay" });
            _columnMappings.Add(new[] { "ProjectsID", "OA_CostCentreID" });
            _columnMappings.Add(new[] { "AnalyticsID", "OA_CashflowCategoriesID" });
            _columnMappings.Add(new[] { "PurposeCode", "PurposeCode" });
            _columnMappings.Add(new[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });
            var specialActions = new List<SpecialActions>
            {
                SpecialActionsForTransactionTypesIDForCashDeskInOrders,
                SpecialActionsForClientsID,
                SpecialActionsForHasEntries,
                SpecialActionsForCostCentreIDFromTransactionIDProjectsID,
                SpecialActionsForCashflowCategoriesIDFromTransactionIDAnalyticsID,
                SpecialActionsForCorrAccountForCashDeskInOrders,
                SpecialActionsForCurrenciesID,
                SpecialActionsForReceiverIDForTransactionReceiverCashAccountInOtherCurrencyIDForCashDeskInOrders,
                SpecialActionsForReceiverIDForTransactionReceiverCashAccountInRegisterCurrencyIDForCashDeskInOrders,
                SpecialActionsForTransactionDelay,
            };
            var fieldList =
                string.Join(",",
                    _columnMappings
                        .Where((item, index) => index > 0)
                        .Select(item => item[1])
                        .ToList());

            if (!CreateTempOATransactionTable("OA_Transactions_Temp", fieldList))
            {
                return false;
            }
            AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");
            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, null, null,
                            specialActions, false))
            {
                return false;
            }
            var columnList = new List<string>();
            columnList.AddRange(_columnMappings
                                .Where(item => item[1] != "OM_Table_ID_Field_TransactionsID")
                                .Select(item => item[1])
                                .ToList());
            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", columnList,
                                "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// Derives a cash-flow category for each source row from the first OM entry of its
        /// transaction. It matches that entry's AnalyticalField against OM_Analytics.Abridgment,
        /// then converts the found OM analytics id to the OA_CashflowCategories id.
        /// </summary>
        private void SpecialActionsForCashflowCategoriesIDFromTransactionIDAnalyticsID(DataTable omSourceTable)
        {
            // Adding the column throws if it already exists, so this action must appear only once
            // per table.
            omSourceTable.Columns.Add("AnalyticsID", typeof (Int32));
            var entriesTable = new DataTable();
            // Both tables are loaded whole on every call, and the row loop below filters them in
            // memory.
            GetOMTable(entriesTable, "OM_Entries", "", null, null, false);
            var analyticsTable = new DataTable();
            GetOMTable(analyticsTable, "OM_Analytics", "", null, null, false);
            // Rows without a TransactionsID, or with no entry or abridgment match, keep DBNull in
            // AnalyticsID.
            foreach (var row in omSourceTable.Select("TransactionsID IS NOT NULL"))
            {
                // The id is concatenated without quotes, so the filter works as a numeric
                // comparison. For example, TransactionsID 42 gives "TransactionsID = 42".
                if (entriesTable.Select("TransactionsID = " + row["TransactionsID"]).Count() > 0)
                {
                    // Only the first matching entry is used. Single quotes are doubled for the
                    // DataTable filter syntax, so a value A'B becomes A''B inside the quoted
                    // literal.
                    var analyticsID = entriesTable.Select("TransactionsID = " + row["TransactionsID"])[0]["AnalyticalField"].ToString().Replace("'", "''");
                    if (analyticsTable.Select("Abridgment = '" + analyticsID + "'").Count() > 0)
                    {
                        // If several analytics rows share an abridgment, the first one returned by
                        // Select wins.
                        row["AnalyticsID"] = analyticsTable.Select("Abridgment = '" + analyticsID + "'")[0]["AnalyticsID"];
                    }
                }
            }
            // Runs after the loop so that the synchronisation sees the OM ids just filled in.
            MakeIDSynchronisation("OM_Analytics", "OA_CashflowCategories", "AnalyticsID", "OA_CashflowCategoriesID", omSourceTable, "AnalyticsID");
        }
        /// <summary>
        /// Correspondent account for in orders: looks up rows by OMPCashDeskInOrdersID, then maps
        /// OM_Accounts ids to OA_Accounts ids.
        /// </summary>
        private void SpecialActionsForCorrAccountForCashDeskInOrders(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "CorrAccountID", "OM_Accounts", "OMPCashDeskInOrdersID", "Account", "CorrAccount", "AccountsID");
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "CorrAccountID");
        }
        /// <summary>
        /// Resolves the register-currency receiver account for in orders, then synchronises it to
        /// OA_Accounts.
        /// </summary>
        private void SpecialActionsForReceiverIDForTransactionReceiverCashAccountInRegisterCurrencyIDForCashDeskInOrders(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "TransactionReceiverCashAccountInRegisterCurrencyID", "OM_Accounts", "OMPCashDeskInOrdersID", "Account", "TransactionReceiverCashAccountInRegisterCurrency", "AccountsID");
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "TransactionReceiverCashAccountInRegisterCurrencyID");
        }
        /// <summary>
        /// Resolves the other-currency receiver account for in orders, then synchronises it to
        /// OA_Accounts.
        /// </summary>
        private void SpecialActionsForReceiverIDForTransactionReceiverCashAccountInOtherCurrencyIDForCashDeskInOrders(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "TransactionReceiverCashAccountInOtherCurrencyID", "OM_Accounts", "OMPCashDeskInOrdersID", "Account", "TransactionReceiverCashAccountInOtherCurrency", "AccountsID");
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "TransactionReceiverCashAccountInOtherCurrencyID");
        }
        /// <summary>
        /// Shared by both cash-desk loads. The converted ClientsID then feeds ReceiverID for out
        /// orders and PayerID for in orders.
        /// </summary>
        private void SpecialActionsForClientsID(DataTable omSourceTable)
        {
            // Преобразование ID-ника клиентов из OMPClients в OA_DebitorCreditor
            MakeIDSynchronisation("OMPClients", "OA_DebitorCreditor", "OMPClientsID", "OA_DebitorCreditorID", omSourceTable, "ClientsID");
        }
        /// <summary>
        /// Fixed type identifier for cash-desk in orders, distinct from the out-order and
        /// advance-account constants.
        /// </summary>
        private void SpecialActionsForTransactionTypesIDForCashDeskInOrders(DataTable omSourceTable)
        {
            GenerateTransactionTypesIDForOperations(omSourceTable, "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD");

        }

    }
}
