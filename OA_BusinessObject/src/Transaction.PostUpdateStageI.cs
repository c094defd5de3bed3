/*
 * Checks a transaction's stored entries in the database for an insert, update or delete, and
 * returns false with errors queued on ActiveDatabase when a rule is broken. PostUpdateActionStageI
 * builds one batch of SQL for the action and runs it through MyORIS_Tools.ReadDataFromDatabase on
 * the active connection and transaction. It then inspects the result tables in a fixed order and
 * stops at the first one with rows. The helper methods below turn those tables into user messages,
 * either directly or through the budget and purchase-plan tools, and add TransactionMessage() for
 * context. The update and delete batches end with a statement that deletes this transaction's
 * OA_EntriesAudit rows.
 */
using System;
using System.Data;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class Transaction : IDisposable
    {
        /// <summary>
        /// Returns true when there is nothing to check or every check passes, and false after a
        /// read failure or the first broken rule. The action passed in selects which checks run. A
        /// failure is reported through ErrorAdd or a helper before returning, so one call reports
        /// at most one category of problem.
        /// </summary>
        private bool PostUpdateActionStageI(ActionTypeENUM pUpdateAction)
        {
            // These six guards skip all checks: an insert of a delayed transaction or one with no
            // rows in EntriesListView, an update where the previous and current states are both
            // delayed or neither has entries, and a delete of a transaction that was delayed or
            // had no entries. Because of these guards, a delayed update that reaches the later
            // branch was not delayed before, and a delete that reaches its branch had non-delayed
            // entries.
            if (pUpdateAction == ActionTypeENUM.ActionType_Insert && _TransactionDelay) return true;
            if (pUpdateAction == ActionTypeENUM.ActionType_Insert && EntriesListView.Rows.Count == 0) return true;
            if (pUpdateAction == ActionTypeENUM.ActionType_Update && PreviousTransactionDelay && _TransactionDelay) return true;
            if (pUpdateAction == ActionTypeENUM.ActionType_Update && !_PreviouseTransactionHasEntries && EntriesListView.Rows.Count == 0) return true;
            if (pUpdateAction == ActionTypeENUM.ActionType_Delete && PreviousTransactionDelay) return true;
            if (pUpdateAction == ActionTypeENUM.ActionType_Delete && !_PreviouseTransactionHasEntries) return true;

            // Entries come back ordered by SequenceNumber, so SetIDsToEntriesNewRows receives them
            // in that order.
            string SQL_SELECT_EntriesStringOrderBySequenceNumber = "SELECT [OA_EntriesID],[SequenceNumber] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + " ORDER BY [SequenceNumber]";
            string SQL_SELECT_ClosedAccountsWithEntriesNULL = "";
            // Selects accounts used by this transaction, in either its current entries or its
            // audit rows, that are closed or are not leaf accounts; CloseAndNotLeafAccMessage
            // decides which of these count as errors.
            string SQL_SELECT_ClosedAccountsWithEntries = "SELECT [OA_AccountsID],[Close],[Leaf] FROM [OA_Accounts] WHERE ([OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + ") OR [OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + ")) AND ([Close]=1 OR [Leaf]=0) ";
            // Same as the query above but limited to audit rows; it is used only when an update
            // makes the transaction delayed.
            string SQL_SELECT_ClosedAccountsWithEntriesAudit = "SELECT [OA_AccountsID],[Close],[Leaf] FROM [OA_Accounts] WHERE [OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + ") AND ([Close]=1 OR [Leaf]=0) ";

            string SQL_SELECT_MinusStockCurrenctEntries = "";
            string SQL_SELECT_MinusStockCurrenctEntriesAudit = "";
            string DateAuditFilter = "";
            string SQLSubCombinationOfOA_CostCentreAndOA_AccountsIDs = "";

            // Each default has WHERE 1=2 and returns no rows, so the matching check passes when
            // the budget or agreement lists below are not present.
            string SQL_SELECT_MinusBudgetPlanCommitment = "SELECT [OA_CostUnitIDCommitment] FROM [OA_ManagerialEntries] WHERE 1=2";
            string SQL_SELECT_MinusBudgetIsClosed = "SELECT [OA_BudgetID] FROM [OA_Budget] WHERE 1=2";
            string SQL_SELECT_AgreementIsNotApproved = "SELECT [OA_AgreementsID] FROM [OA_Agreements] WHERE 1=2";
            string SQL_SELECT_ItemsPlanCommitment = "SELECT [OA_ItemsID] FROM [OA_ManagerialEntries] WHERE 1=2";

            // When this is false, the stock queries are never built: the insert batch leaves their
            // slots out and the delete batch fills them with queries that return nothing.
            bool CheckStockBalance = DetectItemInEntries(pUpdateAction);

            if (CheckStockBalance)
            {
                // The compact and full database editions get different SQL text for the same stock
                // checks.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // Sums Stock per account and cost centre over non-delayed transactions on
                    // Category=1 accounts, keeping only accounts whose EnableMinusStockBalance is
                    // 0 or NULL unless ForceCheckStockBalance is set. It keeps only pairs that
                    // this transaction's entries reduce (negative Stock, or positive Stock on a
                    // reverse entry) or that its audit rows had increased, and returns those whose
                    // sum is below zero. For example, a pair with entries +5 and -8 sums to -3 and
                    // is returned. Inside this branch the AdditionalWHERE2 ternary always yields
                    // an empty string, so the account and cost-centre restriction is not inserted.
                    SQL_SELECT_MinusStockCurrenctEntries = "SELECT * FROM (SELECT * FROM  (SELECT SUM([E].[Stock]) AS [Stock],[E].[OA_AccountsID],[E].[OA_CostCentreID] FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] ) ON [A].[OA_AccountsID]=[E].[OA_AccountsID]  WHERE [T].[Delay]=0 AdditionalWHERE AND [A].[Category]=1" + (ForceCheckStockBalance ? "" : " AND ([A].[EnableMinusStockBalance]=0 OR [A].[EnableMinusStockBalance] IS NULL)") + (ActiveDatabase.isDBCompactEdition ? "" : " AdditionalWHERE2 ") + "GROUP BY [E].[OA_AccountsID],[E].[OA_CostCentreID]) AS [E1] JOIN (SELECT [OA_AccountsID] AS [OA_AccountsID1],[OA_CostCentreID] AS [OA_CostCentreID1] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + " AND (([Stock]<0 AND [IsReverseEntry]=0) OR ([Stock]>0 AND [IsReverseEntry]=1))" + "UNION SELECT [OA_AccountsID] AS [OA_AccountsID1],[OA_CostCentreID] AS [OA_CostCentreID1] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + " AND (([Stock]>0 AND [IsReverseEntry]=0) OR ([Stock]<0 AND [IsReverseEntry]=1))) AS [E2]ON [E1].[OA_AccountsID]=[E2].[OA_AccountsID1] AND [E1].[OA_CostCentreID]=[E2].[OA_CostCentreID1] ) AS [Rezult] WHERE [Rezult].[Stock]<0";
                    // The audit variant joins only on pairs that the audit rows had increased; it
                    // serves the delayed update and delete branches, where the current entries are
                    // not checked.
                    SQL_SELECT_MinusStockCurrenctEntriesAudit = "SELECT * FROM (SELECT * FROM  (SELECT SUM([E].[Stock]) AS [Stock],[E].[OA_AccountsID],[E].[OA_CostCentreID] FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID]) ON [A].[OA_AccountsID]=[E].[OA_AccountsID]  WHERE [T].[Delay]=0 AdditionalWHERE  AND [A].[Category]=1" + (ForceCheckStockBalance ? "" : " AND ([A].[EnableMinusStockBalance]=0 OR [A].[EnableMinusStockBalance] IS NULL)") + (ActiveDatabase.isDBCompactEdition ? "" : " AdditionalWHERE2 ") + " GROUP BY [E].[OA_AccountsID],[E].[OA_CostCentreID]) AS [E1] JOIN (SELECT [OA_AccountsID] AS [OA_AccountsID1],[OA_CostCentreID] AS [OA_CostCentreID1] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + " AND (([Stock]>0 AND [IsReverseEntry]=0) OR ([Stock]<0 AND [IsReverseEntry]=1))) AS [E2]ON [E1].[OA_AccountsID]=[E2].[OA_AccountsID1] AND [E1].[OA_CostCentreID]=[E2].[OA_CostCentreID1] ) AS [Rezult] WHERE [Rezult].[Stock]<0";
                    // Limits the sum to transactions dated before this one, or on the same date
                    // with an ID up to _ID, which gives the balance as of this transaction. For
                    // example, for date D and ID 50, a transaction on D with ID 51 is excluded.
                    // Each stock check runs once with this filter and once without it.
                    DateAuditFilter = " AND ([T].[TransactionDate]<" + MyORIS_Tools.SQLDateTime(_TransactionDate, ActiveDatabase.isDBCompactEdition) + " OR ([T].[TransactionDate]=" + MyORIS_Tools.SQLDateTime(_TransactionDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<=" + _ID.ToString() + "))";
                    // For an insert, only the current entries' accounts and cost centres restrict
                    // the sum. Other actions also take these from the audit rows, which can hold
                    // pairs that the current entries no longer use.
                    if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
                        SQLSubCombinationOfOA_CostCentreAndOA_AccountsIDs = "WHERE [E].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + ") AND [E].[OA_CostCentreID] IN (SELECT [OA_CostCentreID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + ") ";
                    else
                        SQLSubCombinationOfOA_CostCentreAndOA_AccountsIDs = "WHERE [E].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + "UNION SELECT [OA_AccountsID] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + ") AND [E].[OA_CostCentreID] IN (SELECT [OA_CostCentreID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + "UNION SELECT [OA_CostCentreID] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + ") ";

                }
                else
                {
                    // The same stock query as in the compact branch, but the transaction and
                    // account conditions sit in INNER JOIN clauses instead of a WHERE after RIGHT
                    // JOINs, and the AdditionalWHERE2 marker is always present.
                    SQL_SELECT_MinusStockCurrenctEntries = "SELECT * FROM (SELECT * FROM  (SELECT SUM([E].[Stock]) AS [Stock],[E].[OA_AccountsID],[E].[OA_CostCentreID] FROM [OA_Accounts] AS [A] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] AND [T].[Delay]=0 AdditionalWHERE ) ON [A].[OA_AccountsID]=[E].[OA_AccountsID] AND [A].[Category]=1" + (ForceCheckStockBalance ? "" : " AND ([A].[EnableMinusStockBalance]=0 OR [A].[EnableMinusStockBalance] IS NULL)") + (ActiveDatabase.isDBCompactEdition ? "" : " AdditionalWHERE2 ") + "GROUP BY [E].[OA_AccountsID],[E].[OA_CostCentreID]) AS [E1] JOIN (SELECT [OA_AccountsID] AS [OA_AccountsID1],[OA_CostCentreID] AS [OA_CostCentreID1] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + " AND (([Stock]<0 AND [IsReverseEntry]=0) OR ([Stock]>0 AND [IsReverseEntry]=1)) UNION SELECT [OA_AccountsID] AS [OA_AccountsID1],[OA_CostCentreID] AS [OA_CostCentreID1] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + " AND (([Stock]>0 AND [IsReverseEntry]=0) OR ([Stock]<0 AND [IsReverseEntry]=1))) AS [E2]ON [E1].[OA_AccountsID]=[E2].[OA_AccountsID1] AND [E1].[OA_CostCentreID]=[E2].[OA_CostCentreID1] ) AS [Rezult] WHERE [Rezult].[Stock]<0";
                    SQL_SELECT_MinusStockCurrenctEntriesAudit = "SELECT * FROM (SELECT * FROM  (SELECT SUM([E].[Stock]) AS [Stock],[E].[OA_AccountsID],[E].[OA_CostCentreID] FROM [OA_Accounts] AS [A] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] AND [T].[Delay]=0 AdditionalWHERE ) ON [A].[OA_AccountsID]=[E].[OA_AccountsID] AND [A].[Category]=1" + (ForceCheckStockBalance ? "" : " AND ([A].[EnableMinusStockBalance]=0 OR [A].[EnableMinusStockBalance] IS NULL)") + (ActiveDatabase.isDBCompactEdition ? "" : " AdditionalWHERE2 ") + "GROUP BY [E].[OA_AccountsID],[E].[OA_CostCentreID]) AS [E1] JOIN (SELECT [OA_AccountsID] AS [OA_AccountsID1],[OA_CostCentreID] AS [OA_CostCentreID1] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + " AND (([Stock]>0 AND [IsReverseEntry]=0) OR ([Stock]<0 AND [IsReverseEntry]=1))) AS [E2]ON [E1].[OA_AccountsID]=[E2].[OA_AccountsID1] AND [E1].[OA_CostCentreID]=[E2].[OA_CostCentreID1] ) AS [Rezult] WHERE [Rezult].[Stock]<0";
                    DateAuditFilter = " AND ([T].[TransactionDate]<" + MyORIS_Tools.SQLDateTime(_TransactionDate, ActiveDatabase.isDBCompactEdition) + " OR ([T].[TransactionDate]=" + MyORIS_Tools.SQLDateTime(_TransactionDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<=" + _ID.ToString() + "))";
                    if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
                        SQLSubCombinationOfOA_CostCentreAndOA_AccountsIDs = "WHERE [E].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + ") AND [E].[OA_CostCentreID] IN (SELECT [OA_CostCentreID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + ") ";
                    else
                        SQLSubCombinationOfOA_CostCentreAndOA_AccountsIDs = "WHERE [E].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + "UNION SELECT [OA_AccountsID] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + ") AND [E].[OA_CostCentreID] IN (SELECT [OA_CostCentreID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + _ID + "UNION SELECT [OA_CostCentreID] FROM [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID + ") ";
                }

                // AdditionalWHERE2 must be replaced before AdditionalWHERE, because the later
                // Replace("AdditionalWHERE", ...) would also match the start of AdditionalWHERE2
                // and leave a stray 2 in the SQL.
                SQL_SELECT_MinusStockCurrenctEntries = SQL_SELECT_MinusStockCurrenctEntries.Replace("AdditionalWHERE2", SQLSubCombinationOfOA_CostCentreAndOA_AccountsIDs);
                SQL_SELECT_MinusStockCurrenctEntriesAudit = SQL_SELECT_MinusStockCurrenctEntriesAudit.Replace("AdditionalWHERE2", SQLSubCombinationOfOA_CostCentreAndOA_AccountsIDs);
            }

            // Budget and agreement checks apply only to a non-delayed transaction, and only when
            // both ID lists for that area are non-empty; otherwise their WHERE 1=2 defaults
            // remain.
            if (!_TransactionDelay)
            {
                if (CombBudgetIDs != "" && CombOA_ManagerialEntriesIDCommitment != "")
                {
                    SQL_SELECT_MinusBudgetPlanCommitment = MyBudgetTools.GetSQLForCheckCommitment(CombOA_ManagerialEntriesIDCommitment);

                    SQL_SELECT_MinusBudgetIsClosed = MyBudgetTools.GetSQLForCheckBudgetIsClosed(CombBudgetIDs);
                }
                
                if(CombAgreementsIDs != "" && CombOA_AgreementsID != "")
                {
                    SQL_SELECT_AgreementIsNotApproved = MyPurchasePlanTools.GetSQLForCheckAgreementStatus(CombOA_AgreementsID);
                    SQL_SELECT_ItemsPlanCommitment = MyPurchasePlanTools.GetSQLForCheckAgreementActual(CombOA_AgreementsID);
                }
            }

            // In the insert batch, slots 0, 2 and 3 hold the entries, the closed accounts and the
            // operation-period check. When stock is checked, its two queries take slots 4 and 5,
            // which moves the four budget and agreement queries from slots 4–7 to slots 6–9.
            if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // The two arrays are parallel: the query in myStruct[n] is read into
                // myDataTables[n], which is why the checks below index the same slot numbers.
                ORIS_Tools.SaveDataToDatabasestruct[] myStruct;
                System.Data.DataTable[] myDataTables;

                if (CheckStockBalance)
                {
                    myStruct = new ORIS_Tools.SaveDataToDatabasestruct[10];
                    myDataTables = new System.Data.DataTable[10];
                }
                else
                {
                    myStruct = new ORIS_Tools.SaveDataToDatabasestruct[8];
                    myDataTables = new System.Data.DataTable[8];
                }

                myStruct[0].SQL_SELECT_String = SQL_SELECT_EntriesStringOrderBySequenceNumber;
                myStruct[1].SQL_SELECT_String = SQL_SELECT_ClosedAccountsWithEntriesNULL;
                myStruct[2].SQL_SELECT_String = SQL_SELECT_ClosedAccountsWithEntries;
                // With no rows in EntriesDataTable, the period slot gets a query that returns
                // nothing, so that check cannot fail.
                if (EntriesDataTable.Rows.Count != 0)
                    myStruct[3].SQL_SELECT_String = MyCheckOperationPeriod.ConstructSQLCommand_ForCheckOperPeriod(ActiveDatabase, _TransactionDate, _TransactionDelay, _TransactionDate, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                else myStruct[3].SQL_SELECT_String = "SELECT 1 WHERE 1=2";
                if (CheckStockBalance)
                {
                    // The same stock query is used twice: once with the date filter, for the
                    // balance as of this transaction, and once with the marker removed, for the
                    // balance across all non-delayed transactions.
                    myStruct[4].SQL_SELECT_String = SQL_SELECT_MinusStockCurrenctEntries.Replace("AdditionalWHERE", DateAuditFilter);
                    myStruct[5].SQL_SELECT_String = SQL_SELECT_MinusStockCurrenctEntries.Replace("AdditionalWHERE", "");

                    myStruct[6].SQL_SELECT_String = SQL_SELECT_MinusBudgetPlanCommitment;
                    myStruct[7].SQL_SELECT_String = SQL_SELECT_MinusBudgetIsClosed;                  
                    myStruct[8].SQL_SELECT_String = SQL_SELECT_AgreementIsNotApproved;
                    myStruct[9].SQL_SELECT_String = SQL_SELECT_ItemsPlanCommitment;
                }
                else
                {
                    myStruct[4].SQL_SELECT_String = SQL_SELECT_MinusBudgetPlanCommitment;
                    myStruct[5].SQL_SELECT_String = SQL_SELECT_MinusBudgetIsClosed;
                    myStruct[6].SQL_SELECT_String = SQL_SELECT_AgreementIsNotApproved;
                    myStruct[7].SQL_SELECT_String = SQL_SELECT_ItemsPlanCommitment;
                }

                // A read failure is logged with the tool's error number, description and command,
                // and the validation stops.
                if (!MyORIS_Tools.ReadDataFromDatabase(-1, myStruct, myDataTables, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PostUpdateActionStageI", "JaldaDor", 0);
                    return false;
                }

                // The checks run in a fixed order: operation period, then closed or non-leaf
                // accounts, then entry ID assignment, then stock, budget commitment, closed
                // budget, agreement status and agreement actuals. The first failure ends the
                // method.
                if (myDataTables[3].Rows.Count > 0)
                {
                    MyCheckOperationPeriod.ErrorAddOperPeriod(ActiveDatabase, myDataTables[3], false);
                    return false;
                }
                if (myDataTables[2].Rows.Count > 0)
                    if (!CloseAndNotLeafAccMessage(myDataTables[2], pUpdateAction)) return false;
                // This runs after the account checks, so a transaction that uses a closed account
                // never gets IDs set on its new entry rows.
                if (!SetIDsToEntriesNewRows(myDataTables[0])) return false;

                if (CheckStockBalance)
                {
                    // A row in either stock table fails the check, and both tables are passed
                    // together to MinusStockDetectonCurrenct.
                    if (myDataTables[4].Rows.Count > 0 || myDataTables[5].Rows.Count > 0)
                    {
                        MinusStockDetectonCurrenct(myDataTables[4], myDataTables[5]);
                        return false;
                    }
                    if (myDataTables[6].Rows.Count > 0)
                    {
                        MinusBudgetActualDetectonCurrenct(myDataTables[6]);
                        return false;
                    }
                    if (myDataTables[7].Rows.Count > 0)
                    {
                        MinusBudgetIsClosedDetectonCurrenct(myDataTables[7]);
                        return false;
                    }
                    if (myDataTables[8].Rows.Count > 0)
                    {
                        AgreementIsNotValidStatusDetectonCurrenct(myDataTables[8]);
                        return false;
                    }
                    if (myDataTables[9].Rows.Count > 0)
                    {
                        AgreementActualDetectonCurrenct(myDataTables[9]);
                        return false;
                    }
                }
                else
                {
                    // Without stock checks, the same four budget and agreement tables sit in slots
                    // 4 to 7, in the same order.
                    if (myDataTables[4].Rows.Count > 0)
                    {
                        MinusBudgetActualDetectonCurrenct(myDataTables[4]);
                        return false;
                    }
                    if (myDataTables[5].Rows.Count > 0)
                    {
                        MinusBudgetIsClosedDetectonCurrenct(myDataTables[5]);
                        return false;
                    }
                    if (myDataTables[6].Rows.Count > 0)
                    {
                        AgreementIsNotValidStatusDetectonCurrenct(myDataTables[6]);
                        return false;
                    }
                    if (myDataTables[7].Rows.Count > 0)
                    {
                        AgreementActualDetectonCurrenct(myDataTables[7]);
                        return false;
                    }
                }
            }

            // A non-delayed update repeats the insert checks on the current entries and ends its
            // batch with a statement that deletes this transaction's audit rows.
            if (pUpdateAction == ActionTypeENUM.ActionType_Update)
            {
                if (!_TransactionDelay)
                {
                    ORIS_Tools.SaveDataToDatabasestruct[] myStruct = new ORIS_Tools.SaveDataToDatabasestruct[11];
                    System.Data.DataTable[] myDataTables = new System.Data.DataTable[11];
                    myStruct[0].SQL_SELECT_String = SQL_SELECT_EntriesStringOrderBySequenceNumber;
                    myStruct[1].SQL_SELECT_String = SQL_SELECT_ClosedAccountsWithEntriesNULL;
                    myStruct[2].SQL_SELECT_String = SQL_SELECT_ClosedAccountsWithEntries;

                    // The period query gets the current date and delay when entries were added to
                    // a transaction that had none, and the previous pair when all entries were
                    // removed. Otherwise it gets the current pair first and the previous pair
                    // second.
                    if (!_PreviouseTransactionHasEntries && EntriesDataTable.Rows.Count > 0)
                        myStruct[3].SQL_SELECT_String = MyCheckOperationPeriod.ConstructSQLCommand_ForCheckOperPeriod(ActiveDatabase, _TransactionDate, _TransactionDelay, _TransactionDate, _TransactionDelay, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    else if (_PreviouseTransactionHasEntries && EntriesDataTable.Rows.Count == 0)
                        myStruct[3].SQL_SELECT_String = MyCheckOperationPeriod.ConstructSQLCommand_ForCheckOperPeriod(ActiveDatabase, PreviousTransactionDate, PreviousTransactionDelay, PreviousTransactionDate, PreviousTransactionDelay, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    else myStruct[3].SQL_SELECT_String = MyCheckOperationPeriod.ConstructSQLCommand_ForCheckOperPeriod(ActiveDatabase, _TransactionDate, _TransactionDelay, PreviousTransactionDate, PreviousTransactionDelay, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    myStruct[4].SQL_SELECT_String = SQL_SELECT_MinusStockCurrenctEntries.Replace("AdditionalWHERE", DateAuditFilter);
                    myStruct[5].SQL_SELECT_String = SQL_SELECT_MinusStockCurrenctEntries.Replace("AdditionalWHERE", "");
                    myStruct[6].SQL_SELECT_String = SQL_SELECT_MinusBudgetPlanCommitment;
                    myStruct[7].SQL_SELECT_String = SQL_SELECT_MinusBudgetIsClosed;
                    myStruct[8].SQL_SELECT_String = SQL_SELECT_AgreementIsNotApproved;
                    myStruct[9].SQL_SELECT_String = SQL_SELECT_ItemsPlanCommitment;
                    // The delete is placed last in the batch, after every query that reads
                    // OA_EntriesAudit for this transaction.
                    myStruct[10].SQL_SELECT_String = "DELETE [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID.ToString();
                    if (!MyORIS_Tools.ReadDataFromDatabase(-1, myStruct, myDataTables, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                    {
                        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PostUpdateActionStageI", "JaldaDor", 0);
                        return false;
                    }

                    // Same checks, in the same order and on the same slot numbers, as the insert
                    // with stock checks.
                    if (myDataTables[3].Rows.Count > 0)
                    {
                        MyCheckOperationPeriod.ErrorAddOperPeriod(ActiveDatabase, myDataTables[3], false);
                        return false;
                    }
                    if (myDataTables[2].Rows.Count > 0)
                        if (!CloseAndNotLeafAccMessage(myDataTables[2], pUpdateAction)) return false;

                    if (!SetIDsToEntriesNewRows(myDataTables[0])) return false;

                    if (myDataTables[4].Rows.Count > 0 || myDataTables[5].Rows.Count > 0)
                    {
                        MinusStockDetectonCurrenct(myDataTables[4], myDataTables[5]);
                        return false;
                    }
                    if (myDataTables[6].Rows.Count > 0)
                    {
                        MinusBudgetActualDetectonCurrenct(myDataTables[6]);
                        return false;
                    }
                    if (myDataTables[7].Rows.Count > 0)
                    {
                        MinusBudgetIsClosedDetectonCurrenct(myDataTables[7]);
                        return false;
                    }
                    if (myDataTables[8].Rows.Count > 0)
                    {
                        AgreementIsNotValidStatusDetectonCurrenct(myDataTables[8]);
                        return false;
                    }
                    if (myDataTables[9].Rows.Count > 0)
                    {
                        AgreementActualDetectonCurrenct(myDataTables[9]);
                        return false;
                    }
                }
                else if (_TransactionDelay)
                {
                    // Five slots: closed accounts from the audit rows, the period check for the
                    // previous date and delay, the two audit stock queries, and the audit delete.
                    ORIS_Tools.SaveDataToDatabasestruct[] myStruct = new ORIS_Tools.SaveDataToDatabasestruct[5];
                    System.Data.DataTable[] myDataTables = new System.Data.DataTable[5];
                    myStruct[0].SQL_SELECT_String = SQL_SELECT_ClosedAccountsWithEntriesAudit;
                    myStruct[1].SQL_SELECT_String = MyCheckOperationPeriod.ConstructSQLCommand_ForCheckOperPeriod(ActiveDatabase, PreviousTransactionDate, PreviousTransactionDelay, PreviousTransactionDate, PreviousTransactionDelay, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    myStruct[2].SQL_SELECT_String = SQL_SELECT_MinusStockCurrenctEntriesAudit.Replace("AdditionalWHERE", DateAuditFilter);
                    myStruct[3].SQL_SELECT_String = SQL_SELECT_MinusStockCurrenctEntriesAudit.Replace("AdditionalWHERE", "");
                    myStruct[4].SQL_SELECT_String = "DELETE [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID.ToString();
                    if (!MyORIS_Tools.ReadDataFromDatabase(-1, myStruct, myDataTables, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                    {
                        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PostUpdateActionStageI", "JaldaDor", 0);
                        return false;
                    }

                    // Checks run in the order period, accounts, stock. No entry IDs are set here,
                    // and the budget and agreement queries are not included because they only
                    // apply to non-delayed transactions.
                    if (myDataTables[1].Rows.Count > 0)
                    {
                        MyCheckOperationPeriod.ErrorAddOperPeriod(ActiveDatabase, myDataTables[1], false);
                        return false;
                    }
                    if (myDataTables[0].Rows.Count > 0)
                        if (!CloseAndNotLeafAccMessage(myDataTables[0], pUpdateAction)) return false;
                    if (myDataTables[2].Rows.Count > 0 || myDataTables[3].Rows.Count > 0)
                    {
                        MinusStockDetectonCurrenct(myDataTables[2], myDataTables[3]);
                        return false;
                    }
                }
            }
            // A delete checks the accounts from entries and audit rows, the period of the previous
            // date and, when items were found, the stock effect of the audit rows.
            if (pUpdateAction == ActionTypeENUM.ActionType_Delete)
            {
                ORIS_Tools.SaveDataToDatabasestruct[] myStruct = new ORIS_Tools.SaveDataToDatabasestruct[5];
                System.Data.DataTable[] myDataTables = new System.Data.DataTable[5];

                myStruct[0].SQL_SELECT_String = SQL_SELECT_ClosedAccountsWithEntries;
                // The period check runs only when EntriesDataTable still has rows; otherwise a
                // query that returns nothing takes its slot.
                if (EntriesDataTable.Rows.Count != 0)
                    myStruct[1].SQL_SELECT_String = MyCheckOperationPeriod.ConstructSQLCommand_ForCheckOperPeriod(ActiveDatabase, PreviousTransactionDate, PreviousTransactionDelay, PreviousTransactionDate, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                else myStruct[1].SQL_SELECT_String = "SELECT 1 WHERE 1=2";

                if (CheckStockBalance)
                {
                    myStruct[2].SQL_SELECT_String = SQL_SELECT_MinusStockCurrenctEntriesAudit.Replace("AdditionalWHERE", DateAuditFilter);
                    myStruct[3].SQL_SELECT_String = SQL_SELECT_MinusStockCurrenctEntriesAudit.Replace("AdditionalWHERE", "");
                }
                else
                {
                    // These queries return no rows, so the stock check below cannot fail when no
                    // item was detected.
                    myStruct[2].SQL_SELECT_String = "SELECT 1 WHERE 1=2";
                    myStruct[3].SQL_SELECT_String = "SELECT 1 WHERE 1=2";
                }
                // As in the update batches, the audit delete comes after every query that reads
                // OA_EntriesAudit.
                myStruct[4].SQL_SELECT_String = "DELETE [OA_EntriesAudit] WHERE [OA_TransactionsID]=" + _ID.ToString();

                if (!MyORIS_Tools.ReadDataFromDatabase(-1, myStruct, myDataTables, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PostUpdateActionStageI", "JaldaDor", 0);
                    return false;
                }

                // The period is checked before the accounts, as in the other branches, so a period
                // error stops the method before any account error is reported.
                if (myDataTables[1].Rows.Count > 0)
                {
                    MyCheckOperationPeriod.ErrorAddOperPeriod(ActiveDatabase, myDataTables[1], false);
                    return false;
                }
                if (myDataTables[0].Rows.Count > 0)
                    if (!CloseAndNotLeafAccMessage(myDataTables[0], pUpdateAction)) return false;
                if (myDataTables[2].Rows.Count > 0 || myDataTables[3].Rows.Count > 0)
                {
                    MinusStockDetectonCurrenct(myDataTables[2], myDataTables[3]);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reports every closed account in CurrDisbalanceDT and, except on delete, every non-leaf
        /// account that the current entries still use. Returns false if any account was reported or
        /// if the table is empty. All rows are examined before returning, so each offending account
        /// is reported in one pass.
        /// </summary>
        private bool CloseAndNotLeafAccMessage(System.Data.DataTable CurrDisbalanceDT, ActionTypeENUM pUpdateAction)
        {
            bool ResultOk = true;
            if (CurrDisbalanceDT.Rows.Count == 0) return false;
            string TempOA_AccountsIDsCSV = "";
            int i = 0;
            for (i = 0; i < CurrDisbalanceDT.Rows.Count; i++)
            {
                // Builds a comma list of account IDs with a trailing comma, which the Substring
                // below trims. For example, IDs 7 and 12 give "7,12,", and the filter becomes
                // [OA_AccountsID] IN (7,12). The empty-table guard above keeps Substring from
                // getting a negative length.
                TempOA_AccountsIDsCSV += CurrDisbalanceDT.Rows[i]["OA_AccountsID"].ToString() + ",";
            }
            System.Data.DataTable AccountingSchemeDT = new System.Data.DataTable();
            Account MyAccount = new Account();
            MyAccount.ListFillData(ActiveDatabase, ref AccountingSchemeDT, 0, "[OA_AccountsID] IN (" + TempOA_AccountsIDsCSV.Substring(0, TempOA_AccountsIDsCSV.Length - 1) + ")", "", 0);
            for (i = 0; i < CurrDisbalanceDT.Rows.Count; i++)
            {
                // The account's code and name are looked up for the message text; when the lookup
                // returns -1, the message starts with an empty prefix instead.
                int iFindInSQLUpdateStringListRezult = MyORIS_Tools.FindInDataTable(AccountingSchemeDT, "OA_AccountsID", CurrDisbalanceDT.Rows[i]["OA_AccountsID"].ToString(), 0, false);
                // A closed account is an error here whatever the action, including delete.
                if (MyORIS_Tools.GetBooleanValue(CurrDisbalanceDT.Rows[i]["Close"].ToString()))
                {
                    ResultOk = false;
                    ActiveDatabase.ErrorAdd(51038, "",
                        (iFindInSQLUpdateStringListRezult == -1 ? "" : "<T>Account</T> [" + AccountingSchemeDT.Rows[iFindInSQLUpdateStringListRezult]["Account"].ToString() + "] " + AccountingSchemeDT.Rows[iFindInSQLUpdateStringListRezult]["Name"].ToString()) + "\n" + "<T>Uncheck close check box for this account and resume or cancel transaction</T>\n" + " OA_AccountisID=" + CurrDisbalanceDT.Rows[i]["OA_AccountsID"].ToString() + TransactionMessage(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PostUpdateActionStageI", "JaldaDor", 0);
                }
                // A non-leaf account is an error only when EntriesListView still has an entry on
                // it, so a non-leaf account found only in the audit rows passes; deletes skip this
                // rule.
                if (!MyORIS_Tools.GetBooleanValue(CurrDisbalanceDT.Rows[i]["Leaf"].ToString()) && pUpdateAction != ActionTypeENUM.ActionType_Delete)
                {
                    int iFindInSelectOrInserOAIDRezult2 = MyORIS_Tools.FindInDataTable(EntriesListView, "OA_AccountsID", CurrDisbalanceDT.Rows[i]["OA_AccountsID"].ToString(), 0, false);
                    if (iFindInSelectOrInserOAIDRezult2 != -1)
                    {
                        ResultOk = false;
                        ActiveDatabase.ErrorAdd(51039, "",
                        (iFindInSQLUpdateStringListRezult == -1 ? "" : "<T>Account</T> [" + AccountingSchemeDT.Rows[iFindInSQLUpdateStringListRezult]["Account"].ToString() + "] " + AccountingSchemeDT.Rows[iFindInSQLUpdateStringListRezult]["Name"].ToString()) + "\n" + "<T>This account can not be use in transacton.</T>\n OA_AccountisID=" + CurrDisbalanceDT.Rows[i]["OA_AccountsID"].ToString() + TransactionMessage(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PostUpdateActionStageI", "JaldaDor", 0);
                    }
                }
            }
            // The temporary table and the Account object are disposed on every path past the
            // empty-table check.
            AccountingSchemeDT.Dispose();
            AccountingSchemeDT = null;
            MyAccount.Dispose();
            MyAccount = null;
            return ResultOk;
        }

        /// <summary>
        /// Passes the commitment rows to the budget tools, which produce the messages with this
        /// transaction's context appended.
        /// </summary>
        private void MinusBudgetActualDetectonCurrenct(System.Data.DataTable ComitmentDT)
        {
            MyBudgetTools.MinusBudgetActualVisualization(ActiveDatabase, ComitmentDT, TransactionMessage());
        }

        /// <summary>
        /// Adds one error 51292 for each budget row, naming the budget by its Name column.
        /// </summary>
        private void MinusBudgetIsClosedDetectonCurrenct(System.Data.DataTable ActualBudgtDT)
        {
            foreach (System.Data.DataRow tempRow in ActualBudgtDT.Rows)
            {
                // Every row is reported before returning; the caller returns false afterwards.
                ActiveDatabase.ErrorAdd(51292, "",
                        "<T>Budget</T> [" + tempRow["Name"].ToString() + "]" + TransactionMessage(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "MinusBudgetIsClosedDetectonCurrenct", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// Adds error 51304 only for agreements whose OA_StatusID, read as an integer by
        /// GetIntValue, is above 2. For example, status 3 is reported and status 2 is not.
        /// </summary>
        private void AgreementIsNotValidStatusDetectonCurrenct(System.Data.DataTable ActualAgreementDT)
        {
            foreach (System.Data.DataRow tempRow in ActualAgreementDT.Rows)
            {
                if(MyORIS_Tools.GetIntValue(tempRow["OA_StatusID"].ToString()) > 2)
                ActiveDatabase.ErrorAdd(51304, "",
                        "<T>Agreement</T> [" + tempRow["AgreementDocumentNumber"].ToString() + "]" + TransactionMessage(),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "AgreementIsNotApprovedDetectonCurrenct", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// Passes the agreement rows to the purchase-plan tools to build the messages, with this
        /// transaction's context appended.
        /// </summary>
        private void AgreementActualDetectonCurrenct(System.Data.DataTable ComitmentDT)
        {
            MyPurchasePlanTools.MinusAgreementActualVisualization(ActiveDatabase, ComitmentDT, TransactionMessage());
        }
    }
}
