/*
 * Checks budget commitments against agreements and builds the SQL and error messages that report
 * where commitments or actual entries turn negative. CheckAgreementCommitment runs four queries in
 * one ReadDataFromDatabase call. It nets approved agreement items against commitment entries per
 * cost unit in the caller's EntriesView table through AddEntriesViewNewRowForAgreement, and
 * records an error on the DataBase object for each overdrawn cost unit and for an agreement whose
 * commitments exceed its amount. SanitizeIDList reduces caller-supplied ID strings to parsed
 * integers before the SQL builders and the two visualization methods splice them into query text.
 * The visualization methods only append messages and return nothing.
 */
using GalmeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;

namespace OA_BusinessObject
{
    public class BudgetTools
    {
        /// <summary>
        /// Shared helper used by CheckAgreementCommitment and AddEntriesViewNewRowForAgreement for
        /// reading and value conversion; the two visualization methods create and dispose their own
        /// instance instead.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        //************************************************************************
        public void Dispose()
        {
            // Releases the shared helper through Dispose(bool), then tells the garbage collector
            // that no finalizer run is needed for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        //************************************************************************
        protected virtual void Dispose(bool disposing)
        {
            // The helper is released only on explicit disposal; with disposing false nothing is
            // done.
            if (disposing)
            {
                MyORIS_Tools.Dispose();
            }
        }
        //************************************************************************
        public bool CheckAgreementCommitment(DataBase ActiveDatabase, DataTable EntriesView, int OA_AgreementsID, int OA_BudgetID, int OA_CostCentreID, bool CheckAgreementItemsExistance = true)
        {
            // A zero in any of the three IDs means there is nothing to check, so true is returned
            // before EntriesView is cleared, and the caller's table keeps whatever it held.
            if (OA_AgreementsID == 0 || OA_BudgetID == 0 || OA_CostCentreID == 0)
            {
                return true; //this is OK
            }
            //**********************
            bool IsFine = true;
            //***********************
            ORIS_Tools.SaveDataToDatabasestruct[] MyORISData2Save = new ORIS_Tools.SaveDataToDatabasestruct[4];
            // The four result tables come back in the same order as the four queries: [0]
            // agreement items, [1] commitment entries, [2] agreement header amount, [3] summed
            // commitment transactions for the agreement.
            DataTable[] DTxsdCent2Save = new DataTable[4];
            // The caller's table must already have the columns OA_CostUnitID, Code, Cost unit and
            // Amount, because AddEntriesViewNewRowForAgreement writes those by name.
            EntriesView.Clear(); // DataTable to hold data from OA_AgreementItems and OA_ManagerialEntries

            //Get OA_AgreementItems item
            MyORISData2Save[0].SQL_SELECT_String = " SELECT [OA_Agreements].[Number] AS [Agreement number],[OA_Budget].[Name] AS [Budget],[OA_CostCentre].[Name] AS [Cost centre],[OA_CostUnit].[Code] AS [Code],[OA_CostUnit].[Name] AS [Cost unit],[OA_AgreementItems].[Amount] AS [Amount],[OA_AgreementItems].[OA_CostUnitIDApprovedBudget] AS [OA_CostUnitID] "
                                                 + " FROM [OA_Budget] RIGHT JOIN ([OA_CostCentre] RIGHT JOIN ([OA_CostUnit] RIGHT JOIN ([OA_Agreements] RIGHT JOIN [OA_AgreementItems] "
                                                 + "  ON [OA_Agreements].[OA_AgreementsID]=[OA_AgreementItems].[OA_AgreementsID]) "
                                                 + "  ON [OA_CostUnit].[OA_CostUnitID]=[OA_AgreementItems].[OA_CostUnitIDApprovedBudget]) "
                                                 + "  ON [OA_CostCentre].[OA_CostCentreID]=[OA_AgreementItems].[OA_CostCentreID]) "
                                                 + "  ON [OA_Budget].[OA_BudgetID]=[OA_AgreementItems].[OA_BudgetID] "
                                                 + " WHERE [OA_AgreementItems].[OA_BudgetID]=" + OA_BudgetID + " AND [OA_AgreementItems].[OA_CostCentreID]=" + OA_CostCentreID + " AND [OA_Agreements].[OA_AgreementsID] = " + OA_AgreementsID
                                                 + " AND ([OA_AgreementItems].[ReflectInBudgetResource] IS NULL OR [OA_AgreementItems].[ReflectInBudgetResource]=0)";
            //Get commitment entries
            MyORISData2Save[1].SQL_SELECT_String = " SELECT [OA_CostUnit].[Code],[OA_CostUnit].[Name] AS [Cost unit],[OA_ManagerialEntries].[Amount],[OA_ManagerialEntries].[OA_CostUnitID] "
                                                 + " FROM [OA_CostUnit] RIGHT JOIN ([OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] "
                                                 + "  ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]) "
                                                 + "  ON [OA_CostUnit].[OA_CostUnitID]=[OA_ManagerialEntries].[OA_CostUnitID]  "
                                                 + " WHERE [OA_Transactions].[OA_BudgetID]=" + OA_BudgetID + " AND [OA_Transactions].[OA_CostCentreID]=" + OA_CostCentreID + " AND [OA_Transactions].[Delay]=0 "
                                                 + " AND [OA_Transactions].[BudgetTransactionType]=2 "
                                                 + " AND [OA_Transactions].[OA_AgreementsID] = " + OA_AgreementsID + " AND [OA_Transactions].[OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]=N'58840F4F-1719-423E-927E-2B4983ADE94C')";

            //Get Amount for Agreement in OA_Agreements
            MyORISData2Save[2].SQL_SELECT_String = " SELECT [OA_Agreements].[Number] AS [Agreement number],[OA_Agreements].[Amount] AS [Amount] "
                                                 + " FROM [OA_Agreements] "
                                                 + " WHERE [OA_Agreements].[OA_AgreementsID] = " + OA_AgreementsID;
            //Get Amount for Commitment between Agreement and Purchase inrequisitions in [OA_Transactions]
            MyORISData2Save[3].SQL_SELECT_String = " SELECT SUM([OA_Transactions].[Amount]) AS [Amount] "
                                                 + " FROM "
                                                 + " [OA_Transactions] "
                                                    + " WHERE [OA_Transactions].[Delay]=0 "
                                                 + " AND [OA_Transactions].[BudgetTransactionType]=2 "
                                                 + " AND [OA_Transactions].[OA_AgreementsID] = " + OA_AgreementsID
                                                 + " AND [OA_Transactions].[OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]=N'58840F4F-1719-423E-927E-2B4983ADE94C')";

            //Execute Select command
            if (MyORIS_Tools.ReadDataFromDatabase(-1, MyORISData2Save, DTxsdCent2Save, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                // On a failed read, the helper's error number, description and command are
                // recorded, and false is returned with EntriesView left empty from the Clear
                // above.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckAgreementCommitment", "JaldaDor", 0);
                // The local references are dropped the same way as at the normal exit before
                // returning.
                DTxsdCent2Save[0] = null;
                DTxsdCent2Save[1] = null;
                DTxsdCent2Save[2] = null;
                DTxsdCent2Save[3] = null;
                MyORISData2Save = null;
                DTxsdCent2Save = null;
                return false;
            }
            //**************** cost unit plus ******************
            AddEntriesViewNewRowForAgreement(DTxsdCent2Save[0], true, EntriesView);
            //**************** cost unit minus ******************
            AddEntriesViewNewRowForAgreement(DTxsdCent2Save[1], false, EntriesView, CheckAgreementItemsExistance);
            //********************************
            int i;
            // Runs backwards because Delete on rows added since the Clear removes them from the
            // collection at once, and walking down keeps the remaining indexes valid. For example,
            // items 1000 against commitments 1000 give 0 and the row is removed, while items 500
            // against commitments 700 give -200 and an error.
            for (i = EntriesView.Rows.Count - 1; i >= 0; i--)
            {
                //*****
                if (MyORIS_Tools.GetDoubleValue(EntriesView.Rows[i]["Amount"].ToString(), 8) == 0)
                {
                    // A zero balance means the cost unit is exactly used up, so the row is dropped
                    // and EntriesView keeps only cost units with a remaining or overdrawn amount.
                    EntriesView.Rows[i].Delete();
                }
                else if (MyORIS_Tools.GetDoubleValue(EntriesView.Rows[i]["Amount"].ToString(), 8) < 0)
                {
                    // When agreement item rows exist, the budget, cost centre and agreement names
                    // come from the first of them. Otherwise, for example when only commitments
                    // were found, they are looked up by ID.
                    if (DTxsdCent2Save[0].Rows.Count != 0)
                    {
                        // Error 51310 gives the negative amount with the cost unit code and name,
                        // followed by the names read from the first agreement item row.
                        ActiveDatabase.ErrorAdd(51310, "",
                                    "<T>Amount</T> ["
                                    + MyORIS_Tools.GetDoubleValue(EntriesView.Rows[i]["Amount"].ToString(), 8)
                                    + "]\n<T>Cost unit</T> ["
                                    + MyORIS_Tools.GetStringValue(EntriesView.Rows[i]["Code"].ToString())
                                    + "] "
                                    + MyORIS_Tools.GetStringValue(EntriesView.Rows[i]["Cost unit"].ToString())
                                    + "\n"
                                    + "<T>Cost centre</T> ["
                                    + MyORIS_Tools.GetStringValue(DTxsdCent2Save[0].Rows[0]["Cost centre"].ToString())
                                    + "]\n<T>Budget</T> ["
                                    + MyORIS_Tools.GetStringValue(DTxsdCent2Save[0].Rows[0]["Budget"].ToString())
                                    + "]\n<T>Agreement</T> ["
                                    + MyORIS_Tools.GetStringValue(DTxsdCent2Save[0].Rows[0]["Agreement number"].ToString()) + "]"
                        , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckAgreementCommitment", "JaldaDor", 0);
                    }
                    else
                    {
                        // Same message as above, but each name is fetched through a separate
                        // GetValue call on the active connection and transaction, so it costs
                        // three extra database reads per overdrawn cost unit.
                        ActiveDatabase.ErrorAdd(51310, "",
                                    "<T>Amount</T> ["
                                    + MyORIS_Tools.GetDoubleValue(EntriesView.Rows[i]["Amount"].ToString(), 8)
                                    + "]\n<T>Cost unit</T> ["
                                    + MyORIS_Tools.GetStringValue(EntriesView.Rows[i]["Code"].ToString())
                                    + "] "
                                    + MyORIS_Tools.GetStringValue(EntriesView.Rows[i]["Cost unit"].ToString())
                                    + "\n"
                                    + "<T>Budget</T> ["
                                    + MyORIS_Tools.GetValue("Name", "OA_Budget", "OA_BudgetID=" + OA_BudgetID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)
                                    + "]\n<T>Cost centre</T> ["
                                    + MyORIS_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + OA_CostCentreID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)
                                    + "]\n<T>Agreement</T> ["
                                    + MyORIS_Tools.GetValue("Number", "OA_Agreements", "OA_AgreementsID=" + OA_AgreementsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]"
                        , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckAgreementCommitment", "JaldaDor", 0);
                    }
                    // The loop goes on after a failure, so every overdrawn cost unit gets its own
                    // error before the method returns.
                    IsFine = false;
                }
            }
            // Marks the surviving rows as unchanged, so the caller receives a table with no
            // pending edits.
            EntriesView.AcceptChanges();
            //****************************
            //Double check for Agreement and Commitment
            if (DTxsdCent2Save[2].Rows.Count != 0 && DTxsdCent2Save[3].Rows.Count != 0
                && MyORIS_Tools.GetDoubleValue(DTxsdCent2Save[2].Rows[0]["Amount"].ToString(), 8) < MyORIS_Tools.GetDoubleValue(DTxsdCent2Save[3].Rows[0]["Amount"].ToString(), 8))
            {
                // This second check ignores cost units and the budget and cost centre filter. It
                // compares the agreement's header amount with the sum of all non-delayed
                // commitment transactions on that agreement. For example, an agreement of 10000
                // against commitments totalling 10500 is reported. The agreement number is added
                // to the message only when item rows were read.
                ActiveDatabase.ErrorAdd(51310, "",
                    "<T>Agreement amount</T> ["
                    + MyORIS_Tools.GetDoubleValue(DTxsdCent2Save[2].Rows[0]["Amount"].ToString(), 8)
                    + "] < <T>Commitment amount</T> ["
                    + MyORIS_Tools.GetDoubleValue(DTxsdCent2Save[3].Rows[0]["Amount"].ToString(), 8)
                    + "]\n"
                    + (DTxsdCent2Save[0].Rows.Count != 0
                        ? ("<T>Agreement</T> [" + MyORIS_Tools.GetStringValue(DTxsdCent2Save[0].Rows[0]["Agreement number"].ToString()) + "]")
                        : "")
                ,"", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckAgreementCommitment", "JaldaDor", 0);
                // An agreement exceeded in total fails the check even when every cost unit balance
                // was fine.
                IsFine = false;
            }
            // Drops the result tables and query structs before returning.
            DTxsdCent2Save[0] = null;
            DTxsdCent2Save[1] = null;
            DTxsdCent2Save[2] = null;
            DTxsdCent2Save[3] = null;
            MyORISData2Save = null;
            DTxsdCent2Save = null;
            // True only when no cost unit balance is negative and the agreement amount covers the
            // summed commitments.
            return IsFine;
        }
        //*******************************************************
        private void AddEntriesViewNewRowForAgreement(DataTable DT, bool IsPlusAction, DataTable EntriesView, bool CheckAgreementItemsExistance = true)
        {
            int OA_CostUnitID;
            int i;
            DataRow newRow;
            // Each source row is merged into EntriesView by OA_CostUnitID: plus rows add their
            // amount and minus rows subtract theirs. For example, items of 600 and 400 for cost
            // unit 7 make one row of 1000, and a commitment of 1200 for unit 7 then brings it to
            // -200. The plus call runs first, so no cost unit 0 row exists yet when items are
            // added.
            foreach (DataRow dr in DT.Rows)
            {
                // The cost unit converted here decides both the lookup key and the zero case
                // tested below.
                OA_CostUnitID = MyORIS_Tools.GetIntValue(dr["OA_CostUnitID"].ToString());
                // A return of -1 means no row for this cost unit exists yet; any other value is
                // the index of the row to update.
                i = MyORIS_Tools.FindInDataTable(EntriesView, "OA_CostUnitID", OA_CostUnitID.ToString(), 0, false);
                if (i == -1) //New Cost unit
                {
                    // Only an approved item with a real cost unit opens a row. A commitment opens
                    // one as a negative amount when it has no cost unit or when the agreement's
                    // items are checked (not on the agreement's delete), so a commitment for a
                    // cost unit the agreement does not plan is then reported as overdrawn.
                    if ((IsPlusAction == true && OA_CostUnitID != 0) || (IsPlusAction == false && (OA_CostUnitID == 0 || CheckAgreementItemsExistance)))
                    {
                        // The new row starts with this source row's cost unit, code, name and
                        // signed amount; later source rows with the same cost unit update it in
                        // place.
                        newRow = EntriesView.NewRow();
                        newRow["OA_CostUnitID"] = OA_CostUnitID;
                        newRow["Code"] = dr["Code"].ToString();
                        newRow["Cost unit"] = dr["Cost unit"].ToString();
                        if (IsPlusAction == true)
                        {
                            newRow["Amount"] = MyORIS_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                        }
                        else
                        {
                            // A commitment that opens a row is stored negated, so an unplanned
                            // cost unit with a commitment of 300 starts at -300 and is later
                            // reported. When CheckAgreementItemsExistance is false and the cost
                            // unit is neither known nor 0, the commitment is skipped entirely.
                            newRow["Amount"] = MyORIS_Tools.GetDoubleValue(dr["Amount"].ToString(), 8) * (-1);
                        }
                        EntriesView.Rows.Add(newRow);
                    }
                }
                else
                {
                    if (IsPlusAction == true)
                    {
                        // The current total is read back from the row's Amount through its string
                        // form and then increased by this item's amount.
                        EntriesView.Rows[i]["Amount"] = MyORIS_Tools.GetDoubleValue(EntriesView.Rows[i]["Amount"].ToString(), 8)
                        + MyORIS_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                    }
                    else
                    {
                        // Subtracts the commitment from the existing total; a result below zero is
                        // what CheckAgreementCommitment reports as overdrawn.
                        EntriesView.Rows[i]["Amount"] = MyORIS_Tools.GetDoubleValue(EntriesView.Rows[i]["Amount"].ToString(), 8)
                        - MyORIS_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                    }
                }
            }
        }
        //***************************************************
        private string SanitizeIDList(string IDs)
        {
            // Null or empty input gives an empty string; callers decide how an empty list is used
            // in their SQL.
            if (string.IsNullOrEmpty(IDs))
            {
                return "";
            }
            List<string> CleanIDs = new List<string>();
            // Each comma-separated part is trimmed and parsed as a long, and any part that does
            // not parse is dropped without an error. For example, " 12, x,7 " becomes "12,7".
            foreach (string IDPart in IDs.Split(','))
            {
                long ID;
                if (long.TryParse(IDPart.Trim(), out ID))
                {
                    // The parsed number is written back in its normal form, so "007" becomes "7"
                    // and "+5" becomes "5". Only digits and a minus sign can reach the SQL text.
                    CleanIDs.Add(ID.ToString());
                }
            }
            // If no part parses, the result is an empty string, just as for empty input.
            return string.Join(",", CleanIDs);
        }
        //***************************************************
        public string GetSQLForCheckCommitment(string CombOA_ManagerialEntriesIDCommitment)
        {
            // The cleaned list is spliced into three IN clauses below, one for each part of the
            // union.
            CombOA_ManagerialEntriesIDCommitment = SanitizeIDList(CombOA_ManagerialEntriesIDCommitment);
            // For each commitment entry ID, the query unions three amounts: the commitment's own
            // managerial amount, the absolute equivalents of non-reverse actual entries negated,
            // and the absolute equivalents of reverse entries added back. RecCount counts the
            // actual entries. The outer query keeps the IDs whose total is below zero. For
            // example, commitment 1000, entries 1200 and reversals 100 give 1000 - 1200 + 100 =
            // -100, so that ID is returned.
            return " SELECT * FROM ( SELECT SUM([Amount]) AS [Amount],SUM([RecCount]) AS [RecCount],[OA_ManagerialEntriesIDCommitment] FROM "
                    + " ( "
                    + "     SELECT SUM([OA_ManagerialEntries].[Amount]) AS [Amount], 0 AS [RecCount] ,[OA_ManagerialEntries].[OA_ManagerialEntriesID] AS [OA_ManagerialEntriesIDCommitment] "
                    + "     FROM "
                    + "      [OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] "
                    + "      ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]  "
                    + " WHERE [OA_Transactions].[Delay]=0 "
                    + " AND [OA_ManagerialEntries].[OA_ManagerialEntriesID] IN (" + CombOA_ManagerialEntriesIDCommitment+ ") "
                    + " GROUP BY [OA_ManagerialEntries].[OA_ManagerialEntriesID] "
                    + "  UNION "
                    + "  SELECT CAST(SUM(ABS([Equivalent])) AS float) * (-1) AS [Amount],COUNT(*) AS [RecCount],[OA_Entries].[OA_ManagerialEntriesIDCommitment] "
                    + "  FROM [OA_Transactions] RIGHT JOIN [OA_Entries]  "
                    + "   ON [OA_Transactions].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID]  "
                    + "   WHERE [OA_Transactions].[Delay]=0  "
                    + "   AND [OA_Entries].[OA_ManagerialEntriesIDCommitment] IN (" + CombOA_ManagerialEntriesIDCommitment + ") "
                    + "  AND [OA_Entries].[IsReverseEntry] = 0 "
                    + "  GROUP BY [OA_Entries].[OA_ManagerialEntriesIDCommitment] "
                    + "  UNION"
                    + "  SELECT SUM(ABS([Equivalent])) AS [Amount],COUNT(*) AS [RecCount],[OA_Entries].[OA_ManagerialEntriesIDCommitment] "
                    + "  FROM [OA_Transactions] RIGHT JOIN [OA_Entries]  "
                    + "   ON [OA_Transactions].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID]  "
                    + "   WHERE [OA_Transactions].[Delay]=0  "
                    + "   AND [OA_Entries].[OA_ManagerialEntriesIDCommitment] IN (" + CombOA_ManagerialEntriesIDCommitment + ") "
                    + "  AND [OA_Entries].[IsReverseEntry] = 1 "
                    + "  GROUP BY [OA_Entries].[OA_ManagerialEntriesIDCommitment] "
                    + " ) AS [Commitment] GROUP BY [OA_ManagerialEntriesIDCommitment] "
                    + " ) AS [MinusCommitment] WHERE [MinusCommitment].[Amount]<0";
        }
        //***************************************************
        public string GetSQLForCheckBudgetIsClosed(string CombBudgetIDs)
        {
            string SQLText = "";
            // The budget list is cleaned the same way as the commitment IDs.
            CombBudgetIDs = SanitizeIDList(CombBudgetIDs);
            // An empty list becomes "0" so the IN clause stays valid. For example, "3,abc" gives
            // IN (3), and "" gives IN (0).
            SQLText = "SELECT [OA_BudgetID],[Name] FROM [OA_Budget] WHERE [Close]=1 AND [OA_BudgetID] IN (" + (CombBudgetIDs == "" ? "0" : CombBudgetIDs) + ")";
            return SQLText;
        }
        //****************************************************
        public void AgreementAmountVisualization(DataBase ActiveDatabase, string OA_AgreementsID, string TransactionMessage)
        {
            // A local helper is used here and disposed after the try/catch, so the shared field is
            // not touched.
            ORIS_Tools isdTools = new ORIS_Tools();
            ORIS_Tools.SaveDataToDatabasestruct[] MyORISData2Save = new ORIS_Tools.SaveDataToDatabasestruct[2];
            DataTable[] DTxsdCent2Save = new DataTable[2];
            try
            {
                // The agreement ID goes through the list cleaner before it is used in two equality
                // conditions.
                OA_AgreementsID = SanitizeIDList(OA_AgreementsID);
                //Get agreement
                MyORISData2Save[0].SQL_SELECT_String = " SELECT [OA_Agreements].[Amount],[OA_Agreements].[DocumentNumber],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name] "
                                                     + " FROM [OA_DebitorCreditor] RIGHT JOIN [OA_Agreements] "
                                                     + " ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_Agreements].[OA_DebitorCreditorID] "
                                                     + " WHERE [OA_Agreements].[OA_AgreementsID] = " + OA_AgreementsID;
                //Get MC
                MyORISData2Save[1].SQL_SELECT_String = " SELECT SUM([OA_ManagerialEntries].[Amount]) AS [Amount] "
                                                     + " FROM [OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID] "
                                                     + " WHERE [OA_Transactions].[OA_AgreementsID] = " + OA_AgreementsID
                                                     + " AND [OA_Transactions].[BudgetTransactionType]=2 "
                                                     + " AND [OA_Transactions].[OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID] = N'58840F4F-1719-423E-927E-2B4983ADE94C' )";
                //Execute Select command
                isdTools.ReadDataFromDatabase(-1, MyORISData2Save, DTxsdCent2Save, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
                // The second query is a SUM without GROUP BY and yields a single row. Unlike
                // CheckAgreementCommitment's sum, it has no Delay filter, so delayed commitment
                // transactions are included in the total shown.
                if (DTxsdCent2Save[0].Rows.Count != 0 && DTxsdCent2Save[1].Rows.Count != 0)
                {
                    // Error 51301 is recorded whenever the agreement is found, without comparing
                    // the amounts. It shows the document number, debtor or creditor code and name,
                    // agreement amount and total commitment, followed by the caller's
                    // TransactionMessage.
                    ActiveDatabase.ErrorAdd(51301, "", "<T>Agreement</T> "
                                                    + isdTools.GetStringValue(DTxsdCent2Save[0].Rows[0]["DocumentNumber"].ToString())
                                                    + " [" + isdTools.GetStringValue(DTxsdCent2Save[0].Rows[0]["Code"].ToString())
                                                    + "] " + isdTools.GetStringValue(DTxsdCent2Save[0].Rows[0]["Name"].ToString())
                                                    + "\n<T>Agreement amount</T> ( " + isdTools.GetDoubleValue(DTxsdCent2Save[0].Rows[0]["Amount"].ToString(), 8)
                                                    + ") "
                                                    + "\n<T>Total commitment amount</T> ("
                                                    + isdTools.GetDoubleValue(DTxsdCent2Save[1].Rows[0]["Amount"].ToString(), 8)
                                                    + ")"
                                                    + "\n" + TransactionMessage
                                                    , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "MinusBudgetActualDetectonCurrenct", "JaldaDor", 0);
                }
            }
            catch (Exception ex)
            {
                // An exception is recorded with its message and TransactionMessage and is not
                // rethrown, so the caller continues normally.
                ActiveDatabase.ErrorAdd(
                              -1, "Error: try - AgreementAmountVisualization"
                              , ex.Message + TransactionMessage
                              , ""
                              , ErrorTypeENUM.ErrorType_Error
                              , Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "MinusBudgetActualDetectonCurrenct"
                              , "JaldaDor", 0);
            }
            // Runs after the catch, which does not rethrow, so the local helper is disposed
            // whether the reads succeeded or not.
            isdTools.Dispose();
            isdTools = null;
            MyORISData2Save = null;
            DTxsdCent2Save = null;
        }
        //******************************************************
        public void MinusBudgetActualVisualization(DataBase ActiveDatabase, DataTable ComitmentDT, string TransactionMessage)
        {
            // A local helper is used and disposed once after the loop, and the query structs and
            // result tables are reused for every row.
            ORIS_Tools isdTools = new ORIS_Tools();
            ORIS_Tools.SaveDataToDatabasestruct[] MyORISData2Save = new ORIS_Tools.SaveDataToDatabasestruct[2];
            DataTable[] DTxsdCent2Save = new DataTable[2];
            try
            {
                // Each row of ComitmentDT needs an OA_ManagerialEntriesIDCommitment column, as the
                // query from GetSQLForCheckCommitment returns, and gets its own pair of queries
                // and possibly one message.
                for (int i = 0; i < ComitmentDT.Rows.Count; i++)
                {
                    // Each ID is cleaned on its own before it is spliced into the two equality
                    // conditions.
                    string CommitmentID = SanitizeIDList(ComitmentDT.Rows[i]["OA_ManagerialEntriesIDCommitment"].ToString());
                    // Actual amount is computed as the absolute equivalents of non-reverse entries
                    // minus those of reverse entries, the opposite sign to the parts in
                    // GetSQLForCheckCommitment. For example, 1200 in entries and 100 in reversals
                    // show an actual of 1100.
                    MyORISData2Save[0].SQL_SELECT_String = " SELECT SUM([Amount]) AS [Amount] FROM ( "
                            + " SELECT SUM(ABS([Equivalent])) AS [Amount]  "
                            + " FROM [OA_Transactions] RIGHT JOIN [OA_Entries]  "
                            + " ON [OA_Transactions].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID]  "
                            + " WHERE [OA_Transactions].[Delay]=0 "
                            + " AND [OA_Entries].[IsReverseEntry] = 0 "
                            + " AND [OA_Entries].[OA_ManagerialEntriesIDCommitment] =" + CommitmentID
                            + "  UNION  "
                            + "  SELECT CAST(SUM(ABS([Equivalent])) AS float) * (-1) AS [Amount]  "
                            + "  FROM [OA_Transactions] RIGHT JOIN [OA_Entries]  "
                            + "   ON [OA_Transactions].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID]  "
                            + "   WHERE [OA_Transactions].[Delay]=0 "
                            + "   AND [OA_Entries].[IsReverseEntry] = 1  "
                            + "   AND [OA_Entries].[OA_ManagerialEntriesIDCommitment] =" + CommitmentID
                            + ") AS [EntryResult]";

                    // Reads the commitment entry's budget, purchase plan, date, document number,
                    // cost unit, item group and amount. The cost unit and item group are joined
                    // through the entry's commitment columns, not through the OA_CostUnitID used
                    // in CheckAgreementCommitment.
                    MyORISData2Save[1].SQL_SELECT_String = " SELECT [OA_Budget].[Name] AS [Budget],[OA_PurchasePlan].[Name] AS [PurchasePlan],[OA_Transactions].[OA_PurchasePlanID],[OA_Transactions].[TransactionDate],[OA_Transactions].[DocumentNumber],[OA_CostUnit].[Code],[OA_CostUnit].[Name],[OA_ItemGroup].[Code] AS [CPV Code],[OA_ItemGroup].[Name] AS [CPV],[OA_ManagerialEntries].[Amount] "
                                                         + " FROM [OA_PurchasePlan] RIGHT JOIN ([OA_Budget] RIGHT JOIN ([OA_Transactions] RIGHT JOIN ([OA_ItemGroup] RIGHT JOIN ([OA_CostUnit] RIGHT JOIN [OA_ManagerialEntries] "
                                                         + " ON [OA_CostUnit].[OA_CostUnitID]=[OA_ManagerialEntries].[OA_CostUnitIDCommitment]) "
                                                         + " ON [OA_ItemGroup].[OA_ItemGroupID]=[OA_ManagerialEntries].[OA_ItemGroupIDCommitment]) "
                                                         + " ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]) "
                                                         + " ON [OA_Budget].[OA_BudgetID]=[OA_Transactions].[OA_BudgetID]) "
                                                         + " ON [OA_PurchasePlan].[OA_PurchasePlanID]=[OA_Transactions].[OA_PurchasePlanID] "
                                                         + " WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID] =" + CommitmentID;

                    //Execute Select command
                    isdTools.ReadDataFromDatabase(-1, MyORISData2Save, DTxsdCent2Save, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
                    // A message is added only when both queries returned a row for this
                    // commitment.
                    if (DTxsdCent2Save[0].Rows.Count != 0 && DTxsdCent2Save[1].Rows.Count != 0)
                    {
                        // Error 51281 sets the commitment amount against the actual amount with
                        // budget, date, document number and cost unit. The ID printed is the raw
                        // value from ComitmentDT, not the cleaned one.
                        ActiveDatabase.ErrorAdd(51281, "", "<T>Commitment</T> [" + isdTools.GetDoubleValue(DTxsdCent2Save[1].Rows[0]["Amount"].ToString(), 8) + "] "
                                                        + "<T>Actual</T> [" + isdTools.GetDoubleValue(DTxsdCent2Save[0].Rows[0]["Amount"].ToString(), 8) + "]"
                                                        + "\n<T>Budget</T> [" + DTxsdCent2Save[1].Rows[0]["Budget"].ToString() + "] "
                                                        + "[<d>" + DTxsdCent2Save[1].Rows[0]["TransactionDate"].ToString() + "</d> - #" + DTxsdCent2Save[1].Rows[0]["DocumentNumber"].ToString() + "]"
                                                        + "\n<T>Cost unit</T> [" + DTxsdCent2Save[1].Rows[0]["Code"].ToString() + "] " + DTxsdCent2Save[1].Rows[0]["Name"].ToString()
                                                        + "\nOA_ManagerialEntriesIDCommitment ["
                                                        + ComitmentDT.Rows[i]["OA_ManagerialEntriesIDCommitment"].ToString() + "]"
                                                        + "\n" + TransactionMessage
                                                        , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "MinusBudgetActualDetectonCurrenct", "JaldaDor", 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // The try surrounds the whole loop, so an exception on one commitment skips all
                // later rows after it is recorded.
                ActiveDatabase.ErrorAdd(
                              -1, "Error: try - MinusBudgetActualDetectonCurrent"
                              , ex.Message + TransactionMessage
                              , ""
                              , ErrorTypeENUM.ErrorType_Error
                              , Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "MinusBudgetActualDetectonCurrenct"
                              , "JaldaDor", 0);
            }
            // Runs after the catch, so the local helper is disposed whether or not the loop
            // finished.
            isdTools.Dispose();
            isdTools = null;
            MyORISData2Save = null;
            DTxsdCent2Save = null;
        }
    //**************  End module code  *******************
    }
}
