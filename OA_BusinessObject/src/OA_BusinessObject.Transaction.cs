/*
 * Validates and applies single field changes on a transaction entry held in a DataRow, covering
 * budget links, main-entry and memorial flags, the account, the item and the stock unit. Most
 * setters follow the same path: raise SecondSetValue, treat "0" or "" as a clear request, check a
 * license or row rule, read related records through MyDORVOTRO_Tools, log any failure through
 * ActiveDatabase.ErrorAdd, and copy IDs plus display names into the row. The returned bool reports
 * whether the new value was applied; clears and rejections mostly return false. Account and item
 * lookups share state: GetAccountInfo fills MyAccountProperties and GetItemInfo fills
 * MyItemProperties. Every later check or copy reads Rows[0] of those tables, so it must run only
 * after the matching lookup returned true.
 */
namespace OA_BusinessObject
{
    public partial class Transaction : System.IDisposable
    {
        #region Budgeting

        /// <summary>
        /// Links the entry to an approved-budget cost unit by ID and mirrors that unit into the
        /// ordinary cost unit columns. For example, NewValue "12" for a cost unit with Code "A1"
        /// and Name "Rent" sets OA_CostUnitIDApprovedBudget and OA_CostUnitID to 12, both code
        /// columns to "A1" and both name columns to "Rent". An ID with no matching cost unit still
        /// returns true, but the budget columns stay cleared.
        /// </summary>
        private bool SetOA_CostUnitIDApprovedBudget(string NewValue, System.Data.DataRow CurrentRow)
        {
            // Raised before any early return, so it is set even when the value is rejected below.
            SecondSetValue = true;
            // Clearing comes before validation. A rejected, unlicensed or unreadable value
            // therefore leaves the approved-budget and commitment columns empty instead of keeping
            // the previous unit.
            ClearCostUnitApprovedBudget(CurrentRow);

            // "0" and "" mean no cost unit; the columns were already cleared above, so nothing
            // else is needed.
            if (NewValue == "0" || NewValue == "")
            {
                return false;
            }

            // Budget fields can only be set when LicenseBudgetAccounting is non-zero; otherwise
            // the error is logged and the row keeps the cleared state.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_ManagerialEntriesIDCommitment", "JaldaDor", 0);
                return false;
            }

            // ReadDataFromDatabase takes parallel arrays of request structs and result tables;
            // index 0 of each pairs this one query with its result.
            GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MyDORVOTRO_SaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            System.Data.DataTable[] tDataTable = new System.Data.DataTable[1];

            MyDORVOTRO_SaveDataToDatabase[0].TableName = "OA_CostUnit";
            MyDORVOTRO_SaveDataToDatabase[0].ID_FieldName = "OA_CostUnitID";
            // The ID passes through GetIntValue, so the WHERE clause is built from an integer
            // rather than the raw text.
            MyDORVOTRO_SaveDataToDatabase[0].WHERE_String = "[OA_CostUnitID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MyDORVOTRO_SaveDataToDatabase, tDataTable, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                tDataTable = null;
                return false;
            }

            // An empty result skips the copy but still falls through to return true.
            if (tDataTable[0].Rows.Count != 0)
            {
                // Choosing a cost unit directly removes any link to a commitment entry, because a
                // commitment would supply its own cost units.
                ClearCommitmenFields(CurrentRow);

                CurrentRow["OA_CostUnitIDApprovedBudget"] = MyDORVOTRO_Tools.GetIntValue(NewValue);
                CurrentRow["Approved budget cost unit code"] = MyDORVOTRO_Tools.GetStringValue(tDataTable[0].Rows[0]["Code"].ToString());
                CurrentRow["Approved budget cost unit"] = MyDORVOTRO_Tools.GetStringValue(tDataTable[0].Rows[0]["Name"].ToString());

                // The ordinary cost unit columns get the same ID, code and name as the
                // approved-budget columns.
                CurrentRow["OA_CostUnitID"] = MyDORVOTRO_Tools.GetIntValue(NewValue);
                CurrentRow["Cost unit"] = MyDORVOTRO_Tools.GetStringValue(tDataTable[0].Rows[0]["Name"].ToString());
                CurrentRow["Cost unit code"] = MyDORVOTRO_Tools.GetStringValue(tDataTable[0].Rows[0]["Code"].ToString());
            }

            tDataTable = null;

            return true;
        }

        /// <summary>
        /// Links the entry to an agreement. The entry may already point to a commitment, meaning a
        /// managerial entry. In that case the agreement must match the one on the commitment's
        /// transaction. For example, if that transaction carries agreement 7, NewValue "9" is
        /// rejected while "7" is accepted. If the lookup yields 0, any agreement passes.
        /// </summary>
        private bool SetOA_AgreementsID(string NewValue, System.Data.DataRow CurrentRow)
        {
            SecondSetValue = true;

            // Unlike the budget setter, clearing here empties only the agreement columns and
            // leaves budget and commitment columns untouched.
            if (NewValue == "0" || NewValue == "")
            {
                ClearAgreementFields(CurrentRow);
                return false;
            }

            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_ManagerialEntriesIDCommitment", "JaldaDor", 0);
                return false;
            }


            System.Data.DataTable MyDataTable = new System.Data.DataTable();

            // Reads the agreement number under the alias Agreement, the column name
            // SetAgreementValues copies from.
            if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Number] AS [Agreement],[OA_StatusID] FROM [OA_Agreements] WHERE [OA_AgreementsID] = " + MyDORVOTRO_Tools.GetIntValue(NewValue), MyDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_AgreementsID", "JaldaDor", 0);
                MyDataTable = null;
                return false;
            }

            #region [Obligation entry agreement]
            //[Obligation entry agreement]
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesIDCommitment"].ToString()) != 0)
            {
                // The RIGHT JOIN keeps the managerial entry row even without a matching
                // transaction, in which case the agreement ID comes back empty and the check below
                // is skipped.
                string tValue = MyDORVOTRO_Tools.GetValue("SELECT [OA_Transactions].[OA_AgreementsID] FROM [OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID] WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID]=" + CurrentRow["OA_ManagerialEntriesIDCommitment"].ToString(),
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // The mismatch test runs before the row-count check, so a conflicting ID is
                // reported even if no agreement with that ID exists.
                if ((MyDORVOTRO_Tools.GetIntValue(tValue) != 0) && (MyDORVOTRO_Tools.GetIntValue(tValue) != MyDORVOTRO_Tools.GetIntValue(NewValue)))
                {
                    ActiveDatabase.ErrorAdd(51309, "", "OA_AgreementsID [" + NewValue + "] <> [" + tValue + "]\n" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_AgreementsID", "JaldaDor", 0);
                    return false;
                }
            }
            #endregion [Obligation entry agreement]

            // An unknown agreement ID returns false without logging an error and without changing
            // the row.
            if (MyDataTable.Rows.Count == 0)
            {
                MyDataTable = null;
                return false;
            }

            SetAgreementValues(CurrentRow, MyDataTable.Rows[0], NewValue);
            MyDataTable = null;
            return true;
        }
        /// <summary>
        /// Writes the ID exactly as passed and the agreement number read from DR; the caller has
        /// already confirmed DR is a real result row.
        /// </summary>
        private void SetAgreementValues(System.Data.DataRow CurrentRow, System.Data.DataRow DR, string IDValue)
        {
            CurrentRow["OA_AgreementsID"] = IDValue;
            CurrentRow["Agreement"] = DR["Agreement"];
        }
        /// <summary>
        /// Counterpart of SetAgreementValues: both agreement columns become DBNull.
        /// </summary>
        private void ClearAgreementFields(System.Data.DataRow CurrentRow)
        {
            CurrentRow["OA_AgreementsID"] = System.DBNull.Value;
            CurrentRow["Agreement"] = System.DBNull.Value;
        }

        /// <summary>
        /// Links the entry to a commitment, given by its managerial entry ID. It then copies that
        /// entry's budget, cost units, cost centre and agreement into the row through
        /// SetBudgetValues. "0" or "" clears budget, approved-budget cost unit and commitment
        /// columns, but leaves cost unit, cost centre and agreement as they were.
        /// </summary>
        private bool SetOA_ManagerialEntriesIDCommitment(string NewValue, System.Data.DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue == "0" || NewValue == "")
            {
                ClearAllBudgetFields(CurrentRow);
                return false;
            }

            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_ManagerialEntriesIDCommitment", "JaldaDor", 0);
                return false;
            }

            System.Data.DataTable MyDataTable = new System.Data.DataTable();

            // Every RIGHT JOIN is anchored on OA_ManagerialEntries. The entry therefore comes back
            // even when its transaction, budget, cost units, cost centre or agreement are missing,
            // with those columns null. The aliases are the column names SetBudgetValues reads.
            if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_Transactions1].[OA_BudgetID] AS [OA_BudgetID],[OA_Transactions1].[OA_AgreementsID] AS [OA_AgreementsID],[OA_Budget1].[Name] AS [Budget],[OA_Agreements1].[Number] AS [AgreementDocumentNumber],[OA_Transactions1].[TransactionDate] AS [Transaction date],[OA_ManagerialEntries].[OA_CostUnitID] AS [OA_CostUnitID],[OA_CostUnit1].[Code] AS [Code],[OA_CostUnit1].[Name] AS [Cost unit],[OA_Transactions1].[DocumentNumber] AS [Document number],[OA_ManagerialEntries].[OA_CostUnitIDCommitment] AS [OA_CostUnitIDCommitment],[OA_CostUnit2].[Code] AS [Commitment cost unit code],[OA_CostUnit2].[Name] AS [Commitment cost unit],[OA_Transactions1].[OA_CostCentreID] AS [OA_CostCentreID],[OA_CostCentre1].[Name] AS [Cost centre]FROM [OA_Agreements] AS [OA_Agreements1] RIGHT JOIN ([OA_CostUnit] AS [OA_CostUnit2] RIGHT JOIN ([OA_CostCentre] AS [OA_CostCentre1] RIGHT JOIN ([OA_Budget] AS [OA_Budget1] RIGHT JOIN ([OA_CostUnit] AS [OA_CostUnit1] RIGHT JOIN ([OA_Transactions] AS [OA_Transactions1] RIGHT JOIN [OA_ManagerialEntries]ON [OA_Transactions1].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]) ON [OA_CostUnit1].[OA_CostUnitID]=[OA_ManagerialEntries].[OA_CostUnitID]) ON [OA_Budget1].[OA_BudgetID]=[OA_Transactions1].[OA_BudgetID]) ON [OA_CostCentre1].[OA_CostCentreID]=[OA_Transactions1].[OA_CostCentreID]) ON [OA_CostUnit2].[OA_CostUnitID]=[OA_ManagerialEntries].[OA_CostUnitIDCommitment]) ON [OA_Agreements1].[OA_AgreementsID]=[OA_Transactions1].[OA_AgreementsID]  WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID] = " + MyDORVOTRO_Tools.GetIntValue(NewValue), MyDataTable,
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) != true)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_ManagerialEntriesIDCommitment", "JaldaDor", 0);
                MyDataTable = null;
                return false;
            }

            // An unknown managerial entry ID returns false without logging and leaves the row as
            // it was.
            if (MyDataTable.Rows.Count == 0)
            {
                MyDataTable = null;
                return false;
            }

            SetBudgetValues(CurrentRow, MyDataTable.Rows[0], NewValue);
            MyDataTable = null;
            return true;
        }
        /// <summary>
        /// Maps the commitment entry onto this row. The entry's own OA_CostUnitID becomes this
        /// row's approved-budget cost unit, and the entry's OA_CostUnitIDCommitment becomes this
        /// row's ordinary cost unit. For example, entry 40 with cost unit 5 and commitment cost
        /// unit 8 gives OA_CostUnitIDApprovedBudget 5, OA_CostUnitID 8 and
        /// OA_ManagerialEntriesIDCommitment 40. Commitment holds the document number of the entry's
        /// transaction.
        /// </summary>
        private void SetBudgetValues(System.Data.DataRow CurrentRow, System.Data.DataRow DR, string IDValue)
        {
            CurrentRow["OA_BudgetID"] = MyDORVOTRO_Tools.GetIntValue(DR["OA_BudgetID"].ToString());
            CurrentRow["Budget"] = MyDORVOTRO_Tools.GetStringValue(DR["Budget"].ToString());
            // The budget transaction date is taken from this transaction's TransactionDate
            // property, not from the query result.
            CurrentRow["Budget transaction date"] = TransactionDate;
            CurrentRow["OA_CostUnitIDApprovedBudget"] = MyDORVOTRO_Tools.GetIntValue(DR["OA_CostUnitID"].ToString());
            CurrentRow["Approved budget cost unit code"] = MyDORVOTRO_Tools.GetStringValue(DR["Code"].ToString());
            CurrentRow["Approved budget cost unit"] = MyDORVOTRO_Tools.GetStringValue(DR["Cost unit"].ToString());
            CurrentRow["OA_ManagerialEntriesIDCommitment"] = MyDORVOTRO_Tools.GetIntValue(IDValue);
            CurrentRow["Commitment"] = MyDORVOTRO_Tools.GetStringValue(DR["Document number"].ToString());
            CurrentRow["OA_CostUnitID"] = MyDORVOTRO_Tools.GetIntValue(DR["OA_CostUnitIDCommitment"].ToString());
            CurrentRow["Cost unit code"] = MyDORVOTRO_Tools.GetStringValue(DR["Commitment cost unit code"].ToString());
            CurrentRow["Cost unit"] = MyDORVOTRO_Tools.GetStringValue(DR["Commitment cost unit"].ToString());
            CurrentRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(DR["OA_CostCentreID"].ToString()); ;
            CurrentRow["Cost centre"] = MyDORVOTRO_Tools.GetStringValue(DR["Cost centre"].ToString());

            // The agreement is overwritten from the commitment's transaction, keeping it
            // consistent with the check in SetOA_AgreementsID.
            CurrentRow["OA_AgreementsID"] = MyDORVOTRO_Tools.GetIntValue(DR["OA_AgreementsID"].ToString());
            CurrentRow["Agreement"] = MyDORVOTRO_Tools.GetStringValue(DR["AgreementDocumentNumber"].ToString());
        }
        /// <summary>
        /// Top of a clearing chain: this clears budget columns, ClearCostUnitApprovedBudget clears
        /// the approved-budget cost unit, and that in turn calls ClearCommitmenFields.
        /// </summary>
        private void ClearAllBudgetFields(System.Data.DataRow CurrentRow)
        {
            CurrentRow["OA_BudgetID"] = System.DBNull.Value;
            CurrentRow["Budget"] = System.DBNull.Value;
            ClearCostUnitApprovedBudget(CurrentRow);
        }
        /// <summary>
        /// Clearing the approved-budget cost unit always drops the commitment too, since the
        /// commitment is what supplied that unit.
        /// </summary>
        private void ClearCostUnitApprovedBudget(System.Data.DataRow CurrentRow)
        {
            CurrentRow["OA_CostUnitIDApprovedBudget"] = System.DBNull.Value;
            CurrentRow["Approved budget cost unit code"] = System.DBNull.Value;
            CurrentRow["Approved budget cost unit"] = System.DBNull.Value;
            ClearCommitmenFields(CurrentRow);
        }
        private void ClearCommitmenFields(System.Data.DataRow CurrentRow)
        {
            CurrentRow["OA_ManagerialEntriesIDCommitment"] = System.DBNull.Value;
            CurrentRow["Commitment"] = System.DBNull.Value;
        }

        #endregion


        /// <summary>
        /// Handles the Main entry flag. "0" or "" is accepted with no change, and a row that has a
        /// Memorial value is rejected. When the flag is turned on for a row that is not a reverse
        /// entry, each negative debit, credit, equivalent and equivalent2 amount is reset to 0. For
        /// example, a Debit amount of -15.5 becomes 0 while a Credit amount of 20 is kept.
        /// </summary>
        private bool SetMainEntry(string NewValue, System.Data.DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue == "0" || NewValue == "")
            {
                return true;
            }

            // Main entry and Memorial exclude each other; SetMemorial enforces the same rule from
            // the other side.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Memorial"].ToString()) != 0)
            {
                ActiveDatabase.ErrorAdd(51116, "", "<T>First clear memorial field.</T><T>Set memorial in non main entry, because it contains relationship between account and corespondent account.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetMainEntry", "JaldaDor", 0);
                return false;
            }

            // A null disbalance action is replaced by 0 so a main entry always carries a defined
            // action.
            if (System.DBNull.Value.Equals(CurrentRow["Action in case disbalance"]))
            {
                CurrentRow["Action in case disbalance"] = 0;
            }

            // Reverse entries keep their negative amounts; only a forward main entry is clamped.
            if (MyDORVOTRO_Tools.GetBooleanValue(NewValue) == true && MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is reverse entry"].ToString()) == false)
            {
                if ((MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString(), 8)) < 0)
                {
                    CurrentRow["Debit amount"] = 0;
                }
                if ((MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(), 8)) < 0)
                {
                    CurrentRow["Credit amount"] = 0;
                }
                if ((MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit equivalent"].ToString(), 8)) < 0)
                {
                    CurrentRow["Debit equivalent"] = 0;
                }
                if ((MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent"].ToString(), 8)) < 0)
                {
                    CurrentRow["Credit equivalent"] = 0;
                }

                if ((MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit equivalent2"].ToString(), 8)) < 0)
                {
                    CurrentRow["Debit equivalent2"] = 0;
                }
                if ((MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent2"].ToString(), 8)) < 0)
                {
                    CurrentRow["Credit equivalent2"] = 0;
                }
            }

            return true;
        }

        /// <summary>
        /// Accepts a Memorial value only on rows whose Main entry does not read "True". A null Main
        /// entry converts to an empty string and so counts as not main.
        /// </summary>
        private bool SetMemorial(string NewValue, System.Data.DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue == "0" || NewValue == "")
            {
                return true;
            }

            if (CurrentRow["Main entry"].ToString() == "True")
            {
                ActiveDatabase.ErrorAdd(51116, "", "<T>Set memorial in non main entry, because it contains relationship between account and corespondent account.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetMemorial", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        private void SetAmountCalculationType(string NewValue, System.Data.DataRow CurrentRow)
        {
        }

        /// <summary>
        /// Changes nothing in the row; the result only reports whether Main entry reads "True", so
        /// a disbalance action is meaningful only on a main entry.
        /// </summary>
        private bool SetActionInCaseDisbalance(string NewValue, System.Data.DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (CurrentRow["Main entry"].ToString() != "True")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the account from its code. The steps run in this order: load the account into
        /// MyAccountProperties, validate it, write the account ID and descriptive columns, reload
        /// item and stock data for the account's item, and recalculate amounts. An empty code
        /// clears the account, its descriptive columns and the fixed-rate fields, and returns
        /// false.
        /// </summary>
        private bool SetEntryAccount(string NewValue, System.Data.DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "")
            {
                #region [GetAccountInfo]
                if (!GetAccountInfo(NewValue, 0, CurrentRow))
                {
                    return false;
                }
                #endregion [GetAccountInfo]

                #region [CheckAccountProperties]
                if (!CheckAccountProperties(CurrentRow))
                {
                    return false;
                }
                #endregion [CheckAccountProperties]

                #region [Budgeting writeOff method]
                // This reads the row's OA_ItemsID before SetRestOfAccountFields overwrites it. The
                // previous item is therefore tested against the new account's write-off method,
                // and fixed-rate settings are dropped when that method is 0.
                if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != 0 && MyDORVOTRO_Tools.GetIntValue(MyAccountProperties.Rows[0]["WriteOff Method"].ToString()) == 0) //указване на начин на точисляване за ТМА, за счетоводна сметка, която не е към ТМА
                {
                    ClearIsRateFixed(CurrentRow);
                }
                #endregion [Budgeting writeOff method]

                // Only the ID is written here; the Account code column is not touched.
                CurrentRow["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(MyAccountProperties.Rows[0]["OA_AccountsID"].ToString());
                SetRestOfAccountFields(CurrentRow);
            }
            else
            {
                CurrentRow["OA_AccountsID"] = System.DBNull.Value;
                ClearRestOfAccountFields(CurrentRow);
                ClearIsRateFixed(CurrentRow);
                return false;
            }

            // The item ID was just copied from the account, so the stock unit fields follow the
            // new account. If the account has no item, SetOA_ItemsID clears them.
            SetOA_ItemsID(CurrentRow["OA_ItemsID"].ToString(), CurrentRow);
            CalculateAmountByStockValues(CurrentRow);

            return true;
        }
        /// <summary>
        /// Loads one account from ViewOA_Accounts into MyAccountProperties, looking it up by ID
        /// when AccountID is non-zero and by code otherwise. Single quotes in the code are doubled
        /// so the code stays a single N'...' literal. It returns false, after logging, on a read
        /// failure or when no account matches. Callers must check this before reading
        /// MyAccountProperties.Rows[0].
        /// </summary>
        private bool GetAccountInfo(string AccountString, int AccountID, System.Data.DataRow CurrentRow)
        {
            MyAccountPropsStruct[0].TableName = "ViewOA_Accounts";
            MyAccountPropsStruct[0].ID_FieldName = "OA_AccountsID";
            if (AccountID != 0)
            {
                MyAccountPropsStruct[0].WHERE_String = "WHERE [ViewOA_Accounts].[OA_AccountsID] = " + AccountID;
            }
            else
            {
                MyAccountPropsStruct[0].WHERE_String = "WHERE [ViewOA_Accounts].[Account] =N'" + AccountString.Replace("'", "''") + "'";
            }

            if (MyDORVOTRO_Tools.ReadDataFromDatabase(1, MyAccountPropsStruct, MyAccountProps, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetAccountInfo", "JaldaDor", 0);
                return false;
            }

            // MyAccountProperties is replaced even if the table is empty, so a failed lookup does
            // not leave the previous account's data in place.
            MyAccountProperties = MyAccountProps[0];

            if (MyAccountProperties.Rows.Count == 0)
            {
                // The message names the account code or the ID, whichever the lookup used.
                ActiveDatabase.ErrorAdd(51004, "", (AccountID == 0 ? "<T>Account</T> [" + AccountString + "] " : "<T>OA_AccountsID</T> [" + AccountID.ToString() + "] ") + TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetAccountInfo", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same flow as SetEntryAccount, but it starts from an account ID and also writes the
        /// Account code read back from the view. Unlike the code-based setter, the zero branch sets
        /// Account to an empty string and leaves the fixed-rate fields alone.
        /// </summary>
        private bool SetEntryOA_AccountsID(string NewValue, System.Data.DataRow CurrentRow)
        {
            SecondSetValue = true;
            int A_OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (A_OA_AccountsID != 0)
            {
                #region [GetAccountInfo]
                if (!GetAccountInfo("", A_OA_AccountsID, CurrentRow))
                {
                    return false;
                }
                #endregion [GetAccountInfo]

                #region [CheckAccountProperties]
                if (!CheckAccountProperties(CurrentRow))
                {
                    return false;
                }
                #endregion [CheckAccountProperties]

                #region [Budgeting writeOff method]
                //указване на начин на точисляване за ТМА, за счетоводна сметка, която не е към ТМА
                if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != 0 && MyDORVOTRO_Tools.GetIntValue(MyAccountProperties.Rows[0]["WriteOff Method"].ToString()) == 0)
                {
                    ClearIsRateFixed(CurrentRow);
                }
                #endregion [Budgeting writeOff method]

                CurrentRow["OA_AccountsID"] = A_OA_AccountsID;
                CurrentRow["Account"] = MyAccountProperties.Rows[0]["Account"].ToString();

                SetRestOfAccountFields(CurrentRow);
            }

            else
            {
                CurrentRow["OA_AccountsID"] = System.DBNull.Value;
                CurrentRow["Account"] = "";
                ClearRestOfAccountFields(CurrentRow);

                return false;
            }

            SetOA_ItemsID(CurrentRow["OA_ItemsID"].ToString(), CurrentRow);
            CalculateAmountByStockValues(CurrentRow);

            return true;
        }
        /// <summary>
        /// Validates the account loaded by GetAccountInfo. It must be a leaf, and an account whose
        /// Type is 1 may not be used on a row that already carries a non-zero debit or credit stock
        /// quantity. Each failure is logged by the check that finds it.
        /// </summary>
        private bool CheckAccountProperties(System.Data.DataRow CurrentRow)
        {
            #region [IsAccountLeaf]
            if (IsAccountLeaf(CurrentRow) == false)
            {
                return false;
            }
            #endregion [IsAccountLeaf]

            if (MyDORVOTRO_Tools.GetIntValue(MyAccountProperties.Rows[0]["Type"].ToString()) == 1)
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit stock"].ToString(), 8) != 0 || MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["credit stock"].ToString(), 8) != 0)
                {
                    ActiveDatabase.ErrorAdd(51049, "", "<T>Stock maintenance disable for passive type accounts.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckAccountProperties", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Reads the Leaf flag of the loaded account. The error text includes the account code and
        /// name so the user can see which account was refused.
        /// </summary>
        private bool IsAccountLeaf(System.Data.DataRow CurrentRow)
        {
            if (MyDORVOTRO_Tools.GetBooleanValue(MyAccountProperties.Rows[0]["Leaf"].ToString()) == true)
            {
                return true;
            }
            ActiveDatabase.ErrorAdd(51039, "", "<T>Account</T> [" + MyAccountProperties.Rows[0]["Account"].ToString() + " - " + MyAccountProperties.Rows[0]["Name"].ToString() + "]. <T>Only leaf accounts enable in transaction.</T> " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "IsAccountLeaf", "JaldaDor", 0);
            return false;
        }
        /// <summary>
        /// Copies the loaded account's descriptive columns into the row. The debtor/creditor link
        /// is kept only when the account's Close value is non-zero, and the item link only when the
        /// account has a non-zero item. For example, an account with Close 0 gives
        /// OA_DebitorCreditorID DBNull even if the view holds an ID.
        /// </summary>
        private void SetRestOfAccountFields(System.Data.DataRow CurrentRow)
        {
            CurrentRow["Account name"] = MyAccountProperties.Rows[0]["Name"].ToString();
            CurrentRow["Account close"] = MyAccountProperties.Rows[0]["Close"].ToString();
            CurrentRow["Account leaf"] = MyAccountProperties.Rows[0]["Leaf"].ToString();
            CurrentRow["Account type"] = MyAccountProperties.Rows[0]["Type"].ToString();
            CurrentRow["Account category"] = MyAccountProperties.Rows[0]["Category"].ToString(); ;
            CurrentRow["Account nonbalance"] = MyAccountProperties.Rows[0]["Nonbalance"].ToString();
            CurrentRow["Account writeOff method"] = MyDORVOTRO_Tools.GetIntValue(MyAccountProperties.Rows[0]["WriteOff Method"].ToString());
            if (MyDORVOTRO_Tools.GetIntValue(MyAccountProperties.Rows[0]["Close"].ToString()) == 0)
            {
                CurrentRow["OA_DebitorCreditorID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_DebitorCreditorID"] = MyAccountProperties.Rows[0]["OA_DebitorCreditorID"].ToString();
            }
            if (MyDORVOTRO_Tools.GetIntValue(MyAccountProperties.Rows[0]["OA_ItemsID"].ToString()) == 0)
            {
                CurrentRow["OA_ItemsID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_ItemsID"] = MyAccountProperties.Rows[0]["OA_ItemsID"].ToString();
            }

            CurrentRow["Item type"] = MyDORVOTRO_Tools.GetIntValue(MyAccountProperties.Rows[0]["Item type"].ToString());
            CurrentRow["Is person"] = MyDORVOTRO_Tools.GetBooleanValue(MyAccountProperties.Rows[0]["Is person"].ToString());
            CurrentRow["Account back color"] = MyAccountProperties.Rows[0]["Account back color"];
        }

        /// <summary>
        /// Resets the leaf, type and category flags to 0 rather than DBNull and removes the
        /// debtor/creditor, item and color links. Account name, close, nonbalance, write-off
        /// method, item type and is-person are left as they were.
        /// </summary>
        private void ClearRestOfAccountFields(System.Data.DataRow CurrentRow)
        {
            CurrentRow["Account leaf"] = 0;
            CurrentRow["Account type"] = 0;
            CurrentRow["Account category"] = 0;
            CurrentRow["OA_DebitorCreditorID"] = System.DBNull.Value;
            CurrentRow["OA_ItemsID"] = System.DBNull.Value;
            CurrentRow["Account back color"] = System.DBNull.Value;

        }

        /// <summary>
        /// Applies an item ID to the row's stock columns. Zero clears the stock fields. A failed
        /// item lookup returns early; GetItemInfo has already cleared the fields and logged the
        /// error. On success, the stock unit and the register unit are both set to the item's base
        /// unit, the amount calculation type is reset to 0, and SetStockUnit is run for that base
        /// unit.
        /// </summary>
        private void SetOA_ItemsID(string NewValue, System.Data.DataRow CurrentRow)
        {
            int NewOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (NewOA_ItemsID == 0)
            {
                ClearStockFields(CurrentRow);
                return;
            }

            if (!GetItemInfo(NewOA_ItemsID, CurrentRow))
            {
                return;
            }

            CurrentRow["Amount calculation type"] = 0;
            CurrentRow["OA_StockUnitsID"] = MyItemProperties[0].Rows[0]["OA_StockUnitsID"];
            CurrentRow["Unit"] = MyItemProperties[0].Rows[0]["Unit"];
            CurrentRow["Has a double registration unit"] = MyItemProperties[0].Rows[0]["HasDoubleRegisterUnit"];
            CurrentRow["Register unit"] = MyItemProperties[0].Rows[0]["Unit"];
            CurrentRow["OA_StockUnitsIDRegisterUnit"] = MyItemProperties[0].Rows[0]["OA_StockUnitsID"];

            SetStockUnit(MyDORVOTRO_Tools.GetIntValue(MyItemProperties[0].Rows[0]["OA_StockUnitsID"].ToString()), CurrentRow);
        }

        /// <summary>
        /// Reads an item in two queries into MyItemProperties. Table 0 holds its code, name, base
        /// unit and sale unit; table 1 holds its alternative stock units with their register rates.
        /// Both failure paths clear the row's stock fields before returning false, so the caller
        /// need not clear them.
        /// </summary>
        private bool GetItemInfo(int _ID, System.Data.DataRow CurrentRow)
        {
            MyItemPropertiesStruct[0].SQL_SELECT_String = "SELECT [I].[Code],[I].[Name],[I].[OA_StockUnitsID],[I].[HasDoubleRegisterUnit],[I].[OA_StockUnitsID_SaleUnit],[S].[Unit] AS [Unit],[St].[Unit] AS [Sale unit] FROM [OA_StockUnits] AS [St] RIGHT JOIN ([OA_StockUnits] AS [S] RIGHT JOIN [OA_Items] AS [I] ON [S].[OA_StockUnitsID]=[I].[OA_StockUnitsID]) ON [St].[OA_StockUnitsID]=[I].[OA_StockUnitsID_SaleUnit] WHERE [I].[OA_ItemsID]=" + _ID;
            MyItemPropertiesStruct[1].SQL_SELECT_String = "SELECT [U].[StockRegisterRate],[U].[RelatedOA_StockUnitsID],[S].[Unit] FROM [OA_StockUnits] AS [S] RIGHT JOIN [OA_ItemStockUnits] AS [U] ON [S].[OA_StockUnitsID]=[U].[RelatedOA_StockUnitsID] WHERE [U].[OA_ItemsID]=" + _ID;
            if (MyDORVOTRO_Tools.ReadDataFromDatabase((int)UpdateAction, MyItemPropertiesStruct, MyItemProperties, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetItemInfo", "JaldaDor", 0);
                ClearStockFields(CurrentRow);
                return false;
            }

            // Only the item table is checked for rows; an item with no alternative units still
            // succeeds with an empty table 1.
            if (MyItemProperties[0].Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51111, "", "OA_ItemsID [" + _ID + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetItemInfo", "JaldaDor", 0);
                ClearStockFields(CurrentRow);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets the entry's stock unit from a unit name. The row must pass the stock-account and
        /// cost-centre checks first. The name must resolve to an existing OA_StockUnits ID, and the
        /// row's item is reloaded so SetStockUnit sees current item data. Only after all of that is
        /// OA_StockUnitsID written and the stock values and amounts recalculated. "0" or "" clears
        /// the stock fields and returns false.
        /// </summary>
        private bool SetEntryUnit(string NewValue, System.Data.DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue == "0" || NewValue == "")
            {
                ClearStockFields(CurrentRow);
                return false;
            }

            #region [CheckStockAccount]
            //Check StockAccount
            if (CheckStockAccont(NewValue, CurrentRow, "Unit") == false)
            {
                return false;
            }
            #endregion [CheckStockAccount]

            #region [Check CostCentre]
            //Check CostCentre
            if (CheckCostCentre(NewValue, CurrentRow, "SetEntryUnit") == false)
            {
                return false;
            }
            #endregion [Check CostCentre]

            #region [GetStockUnitInfo]
            //GetStockUnitInfo
            string tValue = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // A zero ID means no unit with that name exists, and the row is left unchanged.
            if (MyDORVOTRO_Tools.GetIntValue(tValue) == 0)
            {
                ActiveDatabase.ErrorAdd(51159, "", "<T>Unit</T>[" + NewValue + "]. " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostUnitID", "JaldaDor", 0);
                return false;
            }
            #endregion [GetStockUnitInfo]

            #region [CheckStockUnit]

            // MyItemProperties is refreshed for the row's item here, because SetStockUnit relies
            // on it and an earlier call may have loaded a different item.
            if (!GetItemInfo(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), CurrentRow))
            {
                return false;
            }

            //ТМА и складова единица са различни (в настоящия документ, за ТМА се работи по 2 единици)
            if (!SetStockUnit(int.Parse(tValue), CurrentRow))
            {
                return false;
            }
            #endregion [CheckStockUnit]

            // The unit ID is stored only after SetStockUnit accepted it, so a rejected unit leaves
            // the previous OA_StockUnitsID in place.
            CurrentRow["OA_StockUnitsID"] = int.Parse(tValue);

            SetStockValues(CurrentRow);
            CalculateAmountByStockValues(CurrentRow);

            return true;
        }
    }
}
