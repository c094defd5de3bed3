/*
 * Validates a transaction and its entry rows before they are saved, and reports negative stock
 * found after saving. CheckProperties handles start-balance, confirmation, budget-date and
 * cost-unit rules. CheckLimits enforces the evaluation and license limits.
 * CorrectDisbalanceAndCheckProperties walks the entries bottom-up and sums non-main balance rows
 * into shared accumulator fields. When it reaches a main entry it hands those sums to
 * DisbalanceAction, then resets them with ClearVariablesForSUM. Every failure is logged through
 * ActiveDatabase.ErrorAdd and turns into a false return, so callers must test the result.
 * SetIDsToEntriesNewRows copies stored entry IDs back into EntriesListView.
 */
using System;
using GalmeBex;
using System.Data;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;

namespace OA_BusinessObject
{
	public partial class Transaction : IDisposable
	{
		#region Accept

        /// <summary>
        /// Reports stock errors for two sets of rows carrying OA_AccountsID, OA_CostCentreID and
        /// Stock. It first loads readable account, item and cost-centre names for every ID in one
        /// read. It then logs 51042 for each current row and 51041 for each last row whose account
        /// and cost-centre pair is absent from the current rows. Example: current (5,2) and last
        /// (5,2),(7,3) give 51042 for (5,2) and 51041 only for (7,3).
        /// </summary>
        private void MinusStockDetectonCurrenct(DataTable CurrErroDT, DataTable LastErroDT)
        {

            // Index 0 holds the account and item query and index 1 the cost-centre query;
            // ReadDataFromDatabase fills Dts in the same order, which the lookups below rely on.
            ORIS_Tools.SaveDataToDatabasestruct[] Saves = new ORIS_Tools.SaveDataToDatabasestruct[2];
            DataTable[] Dts = new DataTable[2];
            // IDs from both tables are joined with a trailing comma that the Substring below
            // strips, so rows 5 and 7 give "5,7," and then "5,7". This expects at least one row
            // across the two tables.
            string Ids = "";
            for (int i = 0; i < CurrErroDT.Rows.Count; i++)
            {
                Ids += CurrErroDT.Rows[i]["OA_AccountsID"].ToString() + ",";
            }
            for (int i = 0; i < LastErroDT.Rows.Count; i++)
            {
                Ids += LastErroDT.Rows[i]["OA_AccountsID"].ToString() + ",";
            }

            // RIGHT JOIN keeps every requested account even when it has no item, so Name, Code and
            // OA_ItemsID can come back null for such accounts. An ID repeated in the IN list
            // yields a single row.
            Saves[0].SQL_SELECT_String = "SELECT [A].[OA_AccountsID],[A].[Account],[I].[Name],[I].[Code],[I].[OA_ItemsID] FROM [OA_Items] AS [I] RIGHT JOIN [OA_Accounts] AS [A] ON [I].[OA_ItemsID]=[A].[OA_ItemsID] WHERE [A].[OA_AccountsID] IN (" + Ids.Substring(0, Ids.Length - 1) + ")";

            string Ids1 = "";
            for (int i = 0; i < CurrErroDT.Rows.Count; i++)
            {
                Ids1 += CurrErroDT.Rows[i]["OA_CostCentreID"].ToString() + ",";
            }
            for (int i = 0; i < LastErroDT.Rows.Count; i++)
            {
                Ids1 += LastErroDT.Rows[i]["OA_CostCentreID"].ToString() + ",";
            }

            // The cost-centre ID list is built the same way as the account list, so the same
            // at-least-one-row expectation applies.
            Saves[1].SQL_SELECT_String = "SELECT [OA_CostCentreID],[Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID] IN (" + Ids1.Substring(0, Ids1.Length - 1) + ")";
            
            // Passes both the CE and the server connection/transaction pairs of ActiveDatabase so
            // the read runs inside the currently open transaction.
            MyORIS_Tools.ReadDataFromDatabase(-1, Saves, Dts,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout);

            // Each message carries the stock, then the account/item block and the cost-centre
            // block (either may be empty when the lookup finds nothing), then the raw IDs. The
            // account ID is also passed as the numeric last argument.
            for (int i = 0; i < CurrErroDT.Rows.Count; i++)
            {
                ActiveDatabase.ErrorAdd(51042, "",
                        "<T>Stock</T>:" + CurrErroDT.Rows[i]["Stock"].ToString() + "\n" + GetAccountNameFromDatatable(Dts[0], CurrErroDT.Rows[i]["OA_AccountsID"].ToString()) + GetCostCentreNameFromDatatable(Dts[1], CurrErroDT.Rows[i]["OA_CostCentreID"].ToString()) +
                        "OA_AccountsID=" + CurrErroDT.Rows[i]["OA_AccountsID"].ToString() +
                        "\nOA_CostCentreID=" + CurrErroDT.Rows[i]["OA_CostCentreID"].ToString() + TransactionMessage(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "MinusStockDetectonCurrenct", "JaldaDor", MyORIS_Tools.GetIntValue(CurrErroDT.Rows[i]["OA_AccountsID"].ToString()));            
            }
            for (int i = 0; i < LastErroDT.Rows.Count; i++)
            {
                // Skips a pair that already produced a 51042 above, so each account and
                // cost-centre pair is reported once.
                if (!ErrorAlreadyExists(CurrErroDT, LastErroDT.Rows[i]["OA_AccountsID"].ToString(), LastErroDT.Rows[i]["OA_CostCentreID"].ToString()))
                {
                    ActiveDatabase.ErrorAdd(51041, "",
                        "<T>Stock</T>:" + LastErroDT.Rows[i]["Stock"].ToString() + "\n" + GetAccountNameFromDatatable(Dts[0], LastErroDT.Rows[i]["OA_AccountsID"].ToString()) + GetCostCentreNameFromDatatable(Dts[1], LastErroDT.Rows[i]["OA_CostCentreID"].ToString()) +
                        "OA_AccountsID=" + LastErroDT.Rows[i]["OA_AccountsID"].ToString() +
                        "\nOA_CostCentreID=" + LastErroDT.Rows[i]["OA_CostCentreID"].ToString() + TransactionMessage(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "MinusStockDetectonCurrenct", "JaldaDor", MyORIS_Tools.GetIntValue(LastErroDT.Rows[i]["OA_AccountsID"].ToString()));
                }
            }
        }

        /// <summary>
        /// Returns true when any current row has both the given account ID and cost-centre ID. An
        /// empty table returns false without building a filter. The values are quoted inside a
        /// DataTable.Select filter expression.
        /// </summary>
        private bool ErrorAlreadyExists(DataTable CurrErroDT,string OA_AccountsID,string OA_CostCentreID)
        {
            if (CurrErroDT.Rows.Count==0)
	        {
                return false;
	        }
            // Both conditions must match in the same row; a match on the account alone is not
            // enough.
            DataRow[] DRS = CurrErroDT.Select("OA_AccountsID='" + OA_AccountsID + "' AND OA_CostCentreID='" + OA_CostCentreID + "'");
            if (DRS.Length>0)
	        {
                return true;
	        }
            return false;
        }

        /// <summary>
        /// Builds the item/account part of a stock error message from the first row of DT whose
        /// OA_AccountsID equals IDValue, searching from row 0. Example: code "A1", name "Nails",
        /// account "310", item 9 gives "&lt;T&gt;Item&lt;/T&gt; [A1] Nails", then the account and
        /// OA_ItemsID lines, ending in a newline. An empty string when not found lets the caller
        /// concatenate without a gap.
        /// </summary>
        private string GetAccountNameFromDatatable(DataTable DT, string IDValue)
        {
            int Index = MyORIS_Tools.FindInDataTable(DT, "OA_AccountsID", IDValue, 0, false);
            if (Index != -1)
            {
                return "<T>Item</T> [" + DT.Rows[Index]["Code"].ToString().Trim() + "] " + DT.Rows[Index]["Name"].ToString().Trim() + 
                    "\n<T>Account</T> [" + DT.Rows[Index]["Account"].ToString() +
                    "]\nOA_ItemsID [" + DT.Rows[Index]["OA_ItemsID"].ToString() + "]\n";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the cost-centre line for the first row whose OA_CostCentreID matches, or an
        /// empty string so the caller's message simply omits it.
        /// </summary>
        private string GetCostCentreNameFromDatatable(DataTable DT, string IDValue)
        {
            int Index = MyORIS_Tools.FindInDataTable(DT, "OA_CostCentreID", IDValue, 0, false);
            if (Index != -1)
            {
                return "<T>Cost centre</T> [" + DT.Rows[Index]["Name"].ToString().Trim() + "]\n";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Writes OA_EntriesID from UpdatedEntries back into the matching EntriesListView rows,
        /// matched by sequence number. Entries are visited in ascending sequence-number order, and
        /// each search resumes at the index of the previous result. This relies on UpdatedEntries
        /// being ordered the same way. Any exception logs 51050 and returns false.
        /// </summary>
        private bool SetIDsToEntriesNewRows(DataTable UpdatedEntries)
        {
            try
            {
                // SecondSetValue is held true while the IDs are written and accepted, and is
                // lowered only after AcceptChanges.
                SecondSetValue = true;
                // An empty filter selects every row; the sort makes the incremental search at the
                // next step valid.
                DataRow[] DRS = EntriesListView.Select("", "[Sequence number]");
                int Index = 0;
                for (int i = 0; i < DRS.Length; i++)
                {
                    Index = MyORIS_Tools.FindInDataTable(UpdatedEntries, "SequenceNumber", DRS[i]["Sequence number"].ToString(), Index, false);
                    if (Index != -1)
                    {
                        DRS[i]["OA_EntriesID"] = UpdatedEntries.Rows[Index]["OA_EntriesID"];
                    }
                }
                // Accepting makes the written IDs part of the unchanged baseline, so they are not
                // treated as pending edits.
                EntriesListView.AcceptChanges();
                SecondSetValue = false;
            }
            catch
            {
                ActiveDatabase.ErrorAdd(51050, "",
                    "Can not set OA_EntriesID by Sequence number" + TransactionMessage(),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies two limits. An evaluation copy may hold at most 200 non-start-balance
        /// transactions: with a count of 200, an insert is refused but an update passes. Without
        /// managerial and budget licenses, an insert must use the database's single cost unit on
        /// every entry, and an update only needs a nonzero cost unit. The first offending entry
        /// stops the check.
        /// </summary>
        private bool CheckLimits(ActionTypeENUM UpdateAction)
        {
            // Deletes are never limited by the evaluation count.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Start-balance transactions are excluded from the count. On update the edited
                // transaction is already stored, so only a count above 200 is refused.
                String CountStr = MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (((UpdateAction == ActionTypeENUM.ActionType_Insert) && (MyORIS_Tools.GetIntValue(CountStr) >= 200))
                        || ((UpdateAction == ActionTypeENUM.ActionType_Update) && (MyORIS_Tools.GetIntValue(CountStr) > 200)))
                {
                    ActiveDatabase.ErrorAdd(51205, "",
                    "<T>You have reached the maximum number of transactions allowed.</T> (200)",
                    "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            // Cost-unit rules apply only when both the managerial and the budget license values
            // are zero.
            if ((ActiveDatabase.LicenseManagerialAccounting == 0) && (ActiveDatabase.LicenseBudgetAccounting == 0))
            {
                foreach (DataRow CurrEntry in EntriesListView.Rows)
                {
                    if (((UpdateAction == ActionTypeENUM.ActionType_Insert) &&
                        (MyORIS_Tools.GetIntValue(CurrEntry["OA_CostUnitID"].ToString()) != ActiveDatabase.OA_CostUnitID)) ||
                        ((UpdateAction == ActionTypeENUM.ActionType_Update) && (MyORIS_Tools.GetIntValue(CurrEntry["OA_CostUnitID"].ToString()) == 0)))
                    {
                        // The message looks up and shows the name of the one allowed cost unit.
                        ActiveDatabase.ErrorAdd(51214, "",
                        "<T>You can use only first cost unit.</T>[" + MyORIS_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + ActiveDatabase.OA_CostUnitID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]\n" +
                        TransactionsID_AndEntryIndexMessage(CurrEntry),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "SetCostUnit", "JaldaDor", 0);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs in this order. A pending database error refuses at once. A stored start-balance
        /// transaction may not be changed here. Unless the transaction is delayed, a non-insert
        /// needs documental confirmation, and a delete then passes. Inserts and updates then go
        /// through the budget checks. Budget errors are all collected before Status is returned, so
        /// one call can log several of them.
        /// </summary>
        public Boolean CheckProperties(ActionTypeENUM UpdateAction)
        {
            //UpdateAction=0 => Addnew, UpdateAction=1 => Update, UpdateAction=2 => Delete
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            // DataTable_.Rows[0] is read as the transaction row, so for update and delete it must
            // already be loaded.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["IsStartBalance"].ToString()))
            {
                ActiveDatabase.ErrorAdd(51037, "",
                    "<T>You can update/delete start balance by start balance business object.</T>" + TransactionMessage(),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            // Delayed transactions skip confirmation and all budget and cost-unit checks and are
            // accepted.
            if (!_TransactionDelay)
            {
                if (UpdateAction != ActionTypeENUM.ActionType_Insert && !CheckDocumentalConfirm())
                {
                    return false;
                }

                if (UpdateAction == ActionTypeENUM.ActionType_Delete)
                {
                    return true;
                }

                // Reused for each cost-unit mismatch: slot 0 reads the approved-budget cost unit
                // and slot 1 the entry's own cost unit.
                ORIS_Tools.SaveDataToDatabasestruct[] Saves = new ORIS_Tools.SaveDataToDatabasestruct[2];
                DataTable[] Dts = new DataTable[2];
                
                Boolean Status = true;
                // Start at the widest range so that a budget with no start or end date leaves that
                // side open.
                DateTime MinDate = DateTime.MinValue;
                DateTime MaxDate = DateTime.MaxValue;
                String Budget = "";

                String _OA_BudgetID = "";
                // Only budgeted entries without a commitment link are checked. Sorting by
                // OA_BudgetID groups entries of the same budget, so the budget row is read once
                // per distinct budget: IDs 3, 3, 8 cause two reads.
                DataRow[] Drs = EntriesListView.Select("[OA_BudgetID]>" + 0 + " AND [OA_ManagerialEntriesIDCommitment] IS NULL", "[OA_BudgetID]");
                for (int i = 0; i < Drs.Length; i++)
                {
                    // A missing budget date logs 51282 and skips this entry's remaining checks
                    // while the loop goes on to the next entry.
                    if (Drs[i]["Budget transaction date"] == DBNull.Value)
                    {
                        ActiveDatabase.ErrorAdd(51282, "",
                            "<T>Budget</T> [" + Budget + "]." + TransactionMessage() +  "\n<T>Sequence number</T> [" + Drs[i]["Sequence number"].ToString() + "]",
                            "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                        Status = false;
                        continue;
                    }
                    // The date text is trimmed and parsed with the current culture. A failed
                    // operation-period check clears Status, but the entry still goes through the
                    // budget-period and cost-unit checks.
                    DateTime dt = DateTime.Parse(Drs[i]["Budget transaction date"].ToString().Trim());
                    if (!MyCheckOperationPeriod.CheckDate(dt, ActiveDatabase))
                    {
                        Status = false;
                    }
                    
                    // A new budget is read only when the ID changes from the previous entry's.
                    if (_OA_BudgetID != Drs[i]["OA_BudgetID"].ToString())
                    {                        
                        _OA_BudgetID = Drs[i]["OA_BudgetID"].ToString();
                        DataTable MyBudgetDT = new DataTable();
                        MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name],[PeriodStartDate],[PeriodEndDate] FROM [OA_Budget] WHERE [OA_BudgetID]=" + _OA_BudgetID, MyBudgetDT,
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        // The budget row is expected to exist; only its null period bounds are
                        // tolerated.
                        if (MyBudgetDT.Rows[0]["PeriodStartDate"] != DBNull.Value)
                        {
                            MinDate = DateTime.Parse(MyBudgetDT.Rows[0]["PeriodStartDate"].ToString().Trim());
                        }                        
                        if (MyBudgetDT.Rows[0]["PeriodEndDate"] != DBNull.Value)
                        {
                            MaxDate = DateTime.Parse(MyBudgetDT.Rows[0]["PeriodEndDate"].ToString().Trim());
                        }
                        Budget = MyORIS_Tools.GetStringValue(MyBudgetDT.Rows[0]["Name"].ToString());                         
                    }

                    // The period is half-open: a date equal to PeriodStartDate passes, while a
                    // date equal to PeriodEndDate is rejected.
                    if ((dt < MinDate) || (dt >= MaxDate))
                    {
                        String MinDt = "";
                        string MaxDt = "";
                        // Open bounds are shown as empty text instead of the MinValue or MaxValue
                        // sentinel.
                        if (MinDate != DateTime.MinValue)
                        {
                            MinDt = MinDate.ToString();
                        }
                        if (MaxDate != DateTime.MaxValue)
                        {
                             MaxDt = MaxDate.ToString();
                        }
                        ActiveDatabase.ErrorAdd(51276, "",
                            "<T>Budget</T> [" + Budget + "].\n<T>Budget transaction date</T> [<d>" + dt.ToString() + "</d>].\n<T>Budget period</T> [<d>" + MinDt.ToString() + "</d> - <d>" + MaxDt.ToString() + "</d>]\n" + TransactionMessage() + "\n<T>Sequence number</T> [" + Drs[i]["Sequence number"].ToString() + "]",
                            "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                        Status = false;
                    }
                    else if (MyORIS_Tools.GetIntValue(Drs[i]["OA_CostUnitIDApprovedBudget"].ToString()) == 0)
                    {
                        // An in-period entry with no approved-budget cost unit logs 51319.
                        ActiveDatabase.ErrorAdd(51319, "",
                            TransactionMessage() + "\n<T>Sequence number</T> [" + Drs[i]["Sequence number"].ToString() + "]",
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                         this.GetType().Name, "CheckPurchasePlanAndBudget", "JaldaDor", 0);
                        Status = false;
                    }
                    else if (MyORIS_Tools.GetIntValue(Drs[i]["OA_CostUnitIDApprovedBudget"].ToString()) != 0 &&
                                !CheckRootAndProgeny(Drs[i]["OA_CostUnitIDApprovedBudget"].ToString(), Drs[i]["OA_CostUnitID"].ToString()))
                    {
                        // The entry's cost unit is neither the approved-budget cost unit nor
                        // listed among its progeny, so both codes and names are read for the
                        // message.
                        Saves[0].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + Drs[i]["OA_CostUnitIDApprovedBudget"].ToString();
                        Saves[1].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + Drs[i]["OA_CostUnitID"].ToString();
                        // A failed read logs the tool's own error and returns false at once,
                        // unlike the other budget checks, which keep scanning.
                        if (!MyORIS_Tools.ReadDataFromDatabase(-1, Saves, Dts,
                            ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                            ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, 
                            ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                        {
                            ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                    this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                            return false;
                        }
                        // The raw-ID text is the fallback. It is replaced by codes and names only
                        // when both cost-unit lookups returned a row.
                        String Error = "OA_CostUnitID [" + Drs[i]["OA_CostUnitID"].ToString() + " - OA_CostUnitIDApprovedBudget [" + Drs[i]["OA_CostUnitIDApprovedBudget"].ToString();
                        if (Dts[0].Rows.Count != 0 && Dts[1].Rows.Count != 0)
                        {
                            Error = (MyORIS_Tools.GetIntValue(Drs[i]["OA_BudgetID"].ToString()) == 0 ? "" : "<T>Budget</T> [" + MyORIS_Tools.GetStringValue(Drs[i]["Budget"].ToString()) + "]\n")
                                + "<T>Approved budget cost unit</T> [" + Dts[0].Rows[0]["Code"].ToString() + " " + Dts[0].Rows[0]["Name"].ToString() + "] - <T>Cost unit</T> [" + Dts[1].Rows[0]["Code"].ToString() + " " + Dts[1].Rows[0]["Name"].ToString() + "]";
                        }
                        ActiveDatabase.ErrorAdd(51287, "",Error,
                            "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                        Status = false;
                    }
                    
                }
                Saves = null;
                Dts = null;
                Drs = null;
                return Status;
            }
            return true;
        }

        /// <summary>
        /// Returns true when Progeny appears as a whole element of the comma list that GetProgeny
        /// fills for Root. Wrapping the list in commas prevents partial matches: "12,45" becomes
        /// ",12,45,", so searching ",4," fails while ",45," succeeds.
        /// </summary>
        private bool CheckRootAndProgeny(String Root, String Progeny)
        {
            String AllProgeny = "";
            MyORIS_Tools.GetProgeny(ref AllProgeny, "OA_CostUnit", "OA_CostUnitID", Root, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);
            AllProgeny = "," + AllProgeny + ",";
            if (AllProgeny.IndexOf("," + Progeny + ",") == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the per-group accumulators shared with the disbalance and rate helpers. It is
        /// called before the walk and again after each main entry closes its group.
        /// </summary>
        private void ClearVariablesForSUM()
        {
            isDiffCurrency = false;
            SaveOA_CurrenciesID = 0;
             
            DebitAmount=0;
            CreditAmount=0;

            DebitEquivalente = 0;
            CreditEquivalente = 0;

            DebitEquivalente2 = 0;
            CreditEquivalente2 = 0;


            MainDebitMustBeExists = 0;
            ExistsRateFixInNonMaimEntry = false;
        }

        /// <summary>
        /// Walks entries from last to first, skipping deleted rows. Every row passes the license
        /// and stock checks. Non-main balance rows add their amounts and equivalents to the shared
        /// sums. A main entry closes the group of rows below it, and DisbalanceAction corrects or
        /// checks it against those sums. Example: main at 0 and non-main at 1 and 2 give sums of
        /// rows 2 and 1, handed over when row 0 is reached.
        /// </summary>
        public Boolean CorrectDisbalanceAndCheckProperties(Boolean EnableCorrectDisbalance = true)
        {
            ClearVariablesForSUM();
            int CurrentAccountsIndex = -1;
            // LastAccountsIndex starts at the last row. After each main entry it takes
            // CurrentAccountsIndex as it stood: the previous main entry's index if no balance
            // non-main row came between them, and -1 otherwise.
            int LastAccountsIndex = EntriesListView.Rows.Count - 1;
            // Set once any balance row is seen; the closing main-entry check applies only then, so
            // a transaction of nonbalance rows alone needs no main entry.
            bool isNoNega = false;
            for (int i = EntriesListView.Rows.Count - 1; i >= 0; i--)
            {
                if (EntriesListView.Rows[i].RowState != DataRowState.Deleted) // Skip deleted rows
                {
                    DataRow CurrEntryRow = EntriesListView.Rows[i];

                    // The first row that fails any check ends the walk with false, and the changes
                    // are not accepted.
                    if (!DetectLicense(CurrEntryRow, i))
                    {
                        return false;
                    }
                    if (!CheckStockAndDebitCreditAmountExistance(CurrEntryRow, i))
                    {
                        return false;
                    }

                    // A row not flagged as nonbalance is a balance row and takes part in grouping.
                    if (MyORIS_Tools.GetBooleanValue(CurrEntryRow["Account nonbalance"].ToString()) == false)
                    {
                        isNoNega = true;
                        if (MyORIS_Tools.GetBooleanValue(CurrEntryRow["Main entry"].ToString()) == false)
                        {
                            if (!DetectRate(CurrEntryRow, i))
                            {
                                return false;
                            }
                            DebitAmount += MyORIS_Tools.GetDoubleValue(CurrEntryRow["Debit amount"].ToString(), 8);
                            CreditAmount += MyORIS_Tools.GetDoubleValue(CurrEntryRow["Credit amount"].ToString(), 8);

                            DebitEquivalente += MyORIS_Tools.GetDoubleValue(CurrEntryRow["Debit equivalent"].ToString(), 8);
                            CreditEquivalente += MyORIS_Tools.GetDoubleValue(CurrEntryRow["Credit equivalent"].ToString(), 8);

                            DebitEquivalente2 += MyORIS_Tools.GetDoubleValue(CurrEntryRow["Debit equivalent2"].ToString(), 8);
                            CreditEquivalente2 += MyORIS_Tools.GetDoubleValue(CurrEntryRow["Credit equivalent2"].ToString(), 8);

                            // Rounding after every addition keeps floating-point drift out of the
                            // balance comparison; for example 0.1 + 0.2 gives 0.30000000000000004,
                            // which rounds to 0.3.
                            DebitAmount = Math.Round(DebitAmount, 8);
                            CreditAmount = Math.Round(CreditAmount, 8);
                            DebitEquivalente = Math.Round(DebitEquivalente, 8);
                            CreditEquivalente = Math.Round(CreditEquivalente, 8);
                            DebitEquivalente2 = Math.Round(DebitEquivalente2, 8);
                            CreditEquivalente2 = Math.Round(CreditEquivalente2, 8);

                            // A non-main balance row means the rows above it have not yet reached
                            // a main entry, so the last-seen main index is cleared.
                            CurrentAccountsIndex = -1;
                            // The row at index 0 is not checked here. MainDebitMustBeExists is
                            // updated by reference and later drives the main-entry check when
                            // correction is disabled.
                            if ((i > 0) && !CheckDebitCreditExistanceInNonMainEntries(CurrEntryRow, ref MainDebitMustBeExists, i))// If in other nonmain entries row,debit and credit amount is 0 show error
                            {
                                return false;
                            }
                        }

                    }
                    else
                    {
                        // Nonbalance rows lose the main flag and their main-entry link, so they
                        // never open or close a group and the main-entry branch below is skipped
                        // for them.
                        if (MyORIS_Tools.GetBooleanValue(CurrEntryRow["Main entry"].ToString()) == true)
                        {
                            CurrEntryRow["Main entry"] = false;
                        }
                        CurrEntryRow["MainEntryID"] = DBNull.Value;
                    }
                    // Order matters: the currency and rate-fixed state must be set before
                    // DisbalanceAction uses the sums, and the sums are cleared only after the rate
                    // is detected, so the next group above starts from zero.
                    if (MyORIS_Tools.GetBooleanValue(CurrEntryRow["Main entry"].ToString()) == true)
                    {
                        if (!EnableCorrectDisbalance)
                        {
                            if (!CheckDebitCreditExistance(CurrEntryRow, MainDebitMustBeExists,i))
                            {
                                return false;
                            }
                        }
                        SetIsRateFixedAndDetectDiffCurrency(CurrEntryRow, i);
                        if (!DisbalanceAction(CurrEntryRow, i, EnableCorrectDisbalance, LastAccountsIndex))
                        {
                            return false;
                        }
                        if (!DetectRate(CurrEntryRow, i))
                        {
                            return false;
                        }
                        ClearVariablesForSUM();
                        LastAccountsIndex = CurrentAccountsIndex;
                        CurrentAccountsIndex = i;
                    }
                }
            }
            // Accepting here keeps the corrections and cleared flags as the baseline, and rows in
            // the Deleted state are removed from the table.
            EntriesListView.AcceptChanges();
            // CurrentAccountsIndex is -1 at the end when the topmost balance row is not a main
            // entry. Example: non-main at 0 and main at 1 set it to 1 at row 1, then row 0 resets
            // it to -1, giving 51043.
            if(isNoNega && CurrentAccountsIndex==-1)
            {                
                ActiveDatabase.ErrorAdd(51043, "",
                    "<T>Transaction must be start by main emtry.</T>\n" + TransactionMessage(),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CorrectDisbalanceAndCheckProperties", "JaldaDor", 0);
                    return false;
            }
            return true;
        }

        

        /// <summary>
        /// DemoLicense Detecting
        /// </summary>
        private bool DetectLicense(DataRow DR, int i)
        {
            // Under a single-currency license, each entry must use the registration currency, and
            // its amounts must equal their equivalents exactly at 8 decimals: debit 100 against
            // equivalent 100.00000001 is refused. The reported sequence number is the row index
            // plus one.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                if (ActiveDatabase.RegisterCurrenciesID != MyORIS_Tools.GetIntValue(DR["OA_CurrenciesID"].ToString()))
                {
                    ActiveDatabase.ErrorAdd(51117, "",
                        "<T>Only registration currency is allowed.</T>\n<T>Register currency</T> [" + ActiveDatabase.RegisterCurrency + "] <T>Entry currency</T> [" + MyORIS_Tools.GetStringValue(DR["Currency"].ToString()) + "] " + TransactionMessage() + 
                        "\n<T>Entry sequence number</T>= " + (i + 1).ToString(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CorrectDisbalanceAndCheckProperties", "JaldaDor", 0);
                    return false;
                }
                if (MyORIS_Tools.GetDoubleValue(DR["Debit amount"].ToString(), 8) != MyORIS_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8))
                {
                    ActiveDatabase.ErrorAdd(51235, "",
                        "<T>Re-enter the debit amount.</T> [" + MyORIS_Tools.GetDoubleValue(DR["Debit amount"].ToString(), 8).ToString() + "<> [" + MyORIS_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8) + "] " + TransactionMessage() +
                        "\n<T>Entry sequence number</T>= " + (i + 1).ToString(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CorrectDisbalanceAndCheckProperties", "JaldaDor", 0);
                    return false;
                }
                if (MyORIS_Tools.GetDoubleValue(DR["Credit amount"].ToString(), 8) != MyORIS_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8))
                {
                    ActiveDatabase.ErrorAdd(51236, "",
                        "<T>Re-enter the credit amount.</T> [" + MyORIS_Tools.GetDoubleValue(DR["Credit amount"].ToString(), 8).ToString() + "] <> [" + MyORIS_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8) + "] " + TransactionMessage() +
                        "\n<T>Entry sequence number</T>= " + (i + 1).ToString(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CorrectDisbalanceAndCheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks one entry's stock and amount fields. A fixed zero rate with amounts calculated
        /// from the equivalent accepts the row at once and skips every later check, including the
        /// account check. Otherwise it checks double-unit quantities, that stock and equivalent sit
        /// on the same side with matching signs, and that an account is present.
        /// </summary>
        private bool CheckStockAndDebitCreditAmountExistance(DataRow DR, int i)
        {
            if (MyORIS_Tools.GetBooleanValue(DR["Is rate fixed"].ToString()) && 
                MyORIS_Tools.GetDoubleValue(DR["Rate"].ToString(), 8) == 0 &&
                (MyORIS_Tools.GetIntValue(DR["Amount calculation type"].ToString()) == (int)AmountCalculationTypeENUM.fromEquivalent))
            {
                return true;
            }
            if (MyORIS_Tools.GetBooleanValue(DR["Has a double registration unit"].ToString()))
            {
                // If both sides lack stock for their quantity, the credit code 51245 is the one
                // reported.
                int Err = 0;
                if (MyORIS_Tools.GetDoubleValue(DR["Debit Quantity"].ToString(), 8) != 0d
                    && MyORIS_Tools.GetDoubleValue(DR["Debit stock"].ToString(), 8) == 0d)
                {
                    Err = 51244;
                }
                if (MyORIS_Tools.GetDoubleValue(DR["Credit Quantity"].ToString(), 8) != 0d
                    && MyORIS_Tools.GetDoubleValue(DR["Credit stock"].ToString(), 8) == 0d)
                {
                    Err = 51245;
                }
                if (Err != 0)
                {
                    ActiveDatabase.ErrorAdd(Err, "",
                        "<T>Item has a double registration unit.</T>\n<T>Account</T> [" + DR["Account"].ToString() + "] " + DR["Account name"].ToString() + TransactionMessage() +
                        "\n<T>Entry sequence number</T> " + (i + 1).ToString(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CheckStockAndDebitCreditAmountExistance", "JaldaDor", 0);
                    return false;
                }
            }
            // Stock on one side and equivalent on the other is refused: debit stock 5 with credit
            // equivalent 50 fails.
            if(MyORIS_Tools.GetDoubleValue(DR["Debit stock"].ToString(), 8) != 0 &&
                MyORIS_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8) != 0)
            {
                ActiveDatabase.ErrorAdd(51245, "",
                     "<T>Debit or credit value must be same side in stock and equivalent fields</T>" + TransactionMessage() + "\n<T>Entry sequence number</T> " + (i + 1).ToString(),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckStockAndDebitCreditAmountExistance", "JaldaDor", 0);
                return false;
            }
            if (MyORIS_Tools.GetDoubleValue(DR["Credit stock"].ToString(), 8) != 0 &&
            MyORIS_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8) != 0)
            {
                ActiveDatabase.ErrorAdd(51122, "",
                    "<T>Debit or credit value must be same side in stock and equivalent fields</T>" + TransactionMessage() + "\n<T>Entry sequence number</T> " + (i + 1).ToString(),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckStockAndDebitCreditAmountExistance", "JaldaDor", 0);
                return false;
            }

            // Only strictly opposite signs fail: debit stock 5 with debit equivalent -50 is
            // refused, while a zero equivalent passes.
            if (MyORIS_Tools.GetDoubleValue(DR["Debit stock"].ToString(), 8) != 0)
            {
                if(((MyORIS_Tools.GetDoubleValue(DR["Debit stock"].ToString(), 8) > 0) && (MyORIS_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8) < 0)) ||
                    ((MyORIS_Tools.GetDoubleValue(DR["Debit stock"].ToString(), 8) < 0) && (MyORIS_Tools.GetDoubleValue(DR["Debit equivalent"].ToString(), 8) > 0)))
                {
                   ActiveDatabase.ErrorAdd(51122, "",
                        "<T>Both amount and stock values must be positive or negarive simultaneously.</T>" + TransactionMessage() + 
                        "\n<T>Entry sequence number</T>= " + (i + 1).ToString(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CheckStockAndDebitCreditAmountExistance", "JaldaDor", 0);
                    return false;
                }
            }
            if (MyORIS_Tools.GetDoubleValue(DR["Credit stock"].ToString(), 8) != 0)
            {
                if (((MyORIS_Tools.GetDoubleValue(DR["Credit stock"].ToString(), 8) > 0) && (MyORIS_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8) < 0)) ||
                    ((MyORIS_Tools.GetDoubleValue(DR["Credit stock"].ToString(), 8) < 0) && (MyORIS_Tools.GetDoubleValue(DR["Credit equivalent"].ToString(), 8) > 0)))
                {
                    ActiveDatabase.ErrorAdd(51179, "",
                         "<T>Both amount and stock values must be positive or negarive simultaneously.</T>" + TransactionMessage() +
                         "\n<T>Entry sequence number</T> " + (i + 1).ToString(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CheckStockAndDebitCreditAmountExistance", "JaldaDor", 0);
                    return false;
                }
            }

            // An entry without an account is accepted only when the transaction is delayed.
            if (!_TransactionDelay && MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString()) == 0)
            {
                ActiveDatabase.ErrorAdd(51179, "",
                    "<T>For save transaction without account mark [Delay] field.</T>" + TransactionMessage() +
                    "\n<T>Entry sequence number</T>= " + (i + 1).ToString(),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckStockAndDebitCreditAmountExistance", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        #endregion
    }
}
