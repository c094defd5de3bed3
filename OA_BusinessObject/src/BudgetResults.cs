/*
 * Builds a budget-results table with one row per cost unit. For each split period it adds
 * approved, modified, detailed, commitment, resource, actual and difference columns, plus
 * purchase-plan and agreement totals. ListFillData sets up twelve read slots, and ListRefresh runs
 * PreAction first because the budget dates, split period, currency and transaction-type IDs it
 * loads shape both the main view query and the eleven aggregate entry queries from
 * ConstrucesEntriesSELECTForTurnover. After one batched read, FillTurnoverByID merges each
 * aggregate into the rows by cost unit ID, SumUp rolls children into parents and derives balances,
 * and LastRemoveZeroResults drops rows without figures. CheckResources runs the same pipeline in a
 * resource mode, kept in the CalculateResources field, that ends with CheckResource recording
 * breaches on the DataBase object. All working state lives in fields, so each refresh overwrites
 * what the previous one left.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using GalmeBex;
using System.IO;
using System.Reflection;
namespace OA_BusinessObject
{
    [ComVisible(true)]
    public partial class BudgetResults: IDisposable
    {
        #region public declaration

        /// <summary>
        /// Helper used for every database read, value conversion, row search and cost-unit tree
        /// lookup in this class; Dispose disposes it.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        DataTable Entries= new DataTable();
        /// <summary>
        /// Each of these public entry tables is replaced on every refresh by one read slot from 1
        /// to 11. It holds an Amount per OA_CostUnitID and, when the split period needs them,
        /// TransactionYear plus month, day or quarter columns.
        /// </summary>
        public DataTable AprrovedEntries = new DataTable();
        public DataTable ModificationEntries = new DataTable();
        public DataTable CommitmentEntries = new DataTable();
        public DataTable ActualEntries = new DataTable();
        public DataTable ActualEntriesReverce = new DataTable();
        public DataTable ActualEntriesWithoutCommitment = new DataTable();
        public DataTable AgreementsWithoutCommitment = new DataTable();
        public DataTable CommitmentsWithoutAgreement = new DataTable();
        public DataTable Agreements = new DataTable();
        
        public DataTable ActualEntriesReverceWithoutCommitment = new DataTable();
        public DataTable PurchasePlanDetaiked = new DataTable();

        public DataTable EntriesForTurnoverMinus = new DataTable();
        
        public DataTable EntriesByParent = new DataTable();
        public DataTable Statistics = new DataTable();
        /// <summary>
        /// Filled by GetSplitPeriods with one row per split period. Its Description names the seven
        /// per-period result columns, and its FromDate and ToDate bound the day-based splits in
        /// SetResult.
        /// </summary>
        public DataTable ResultColumns = new DataTable();
        /// <summary>
        /// Used both as the alias of the main derived query and as the view name whose field list
        /// PreAction loads from OA_ViewFields.
        /// </summary>
        public string ViewName = "ViewBudgetResults";
        /// <summary>
        /// Table whose placeholder boolean and double columns are aliased into the flag and result
        /// columns by InsertResultFieldsIntoView.
        /// </summary>
        public string TableName = "OA_CostUnit";
        public string IDFieldName = "OA_CostUnitID";
        /// <summary>
        /// Filled by PreAction from the transaction-type lookup and written unquoted into the entry
        /// WHERE clauses. It therefore has to hold an ID before ConstructEntriesWHERE runs.
        /// </summary>
        string lOA_TransactionTypesID = "";
        string lOA_TransactionTypesIDForPP = "";
        /// <summary>
        /// Reset by InsertResultFieldsIntoView to empty for no split, so result column names become
        /// bare postfixes such as Approved, which is what the None branches read.
        /// </summary>
        string ResultFieldsNameSeparator = " ";
        /// <summary>
        /// Comma list of every cost unit in the trees of the units being checked, built by
        /// PreAction in resource mode and used to limit the view and entry queries.
        /// </summary>
        string OA_CostUnitIDForCalculateResources = "";
        /// <summary>
        /// Comma list of cost unit IDs handed to CheckResources. PreAction expands it into trees,
        /// and CheckResource walks upward from each of them.
        /// </summary>
        string OA_CostUnitIDsForCalculateResources = "";
        string OA_CostUnitIDBeforeUpdate = "";
        /// <summary>
        /// Name of the last budget row read by PreAction, used only in error messages.
        /// </summary>
        string BadgetName = "";
        string CostCentreName = "";
        string Currency = "";
        #endregion public declaration

        DataBase ActiveDatabase = null;
        /// <summary>
        /// Number of columns in the list table that are not generated result columns; it is set
        /// after each successful read.
        /// </summary>
        public int BaseTableColumnsCount = 0;

        public void Dispose()
        {
            // Dispose(true) releases the tables and the helper; SuppressFinalize tells the runtime
            // that this object needs no finalization pass.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the disposing path does any work. It drops the references to the working tables so
        /// they can be collected, and disposes the helper. The nulled tables must not be used
        /// afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                Entries = null;
                AprrovedEntries = null;
                EntriesForTurnoverMinus = null;
                ModificationEntries = null;
                CommitmentEntries = null;
                ActualEntries = null;
                EntriesByParent = null;
                Statistics = null;
                ResultColumns = null;
                MyORIS_Tools.Dispose();
           }
        }
        #region Property
        public int PageCount
        {
            get
            {
                // Paging figures come from slot 0, the cost-unit view, which is the only slot
                // given page settings in ListFillData. An empty slot array gives 0.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }

        }
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else
                    return 0;
            }

        }
#endregion Property
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, string pExcludeOA_TransactionsID = "", int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, string pExcludeOA_AgreementsID = "")
        {
            // The table passed by ref is replaced by the read result, so this new instance only
            // serves as a placeholder.
            DataTable Dtbl = new DataTable();
            // The bool result of ListFillData is not passed on. Failures show up only as errors
            // recorded on pActiveDataBase, and the returned table may be empty.
            ListFillData(pActiveDataBase, ref Dtbl, pDPCC.Structure, pExcludeOA_TransactionsID, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber, pExcludeOA_AgreementsID);
            return Dtbl;
        }

        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct, string pExcludeOA_TransactionsID = "", int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, string pExcludeOA_AgreementsID = "")
        {
            // Stored for ListRefresh and every SQL builder and error call that follows, all of
            // which read ActiveDatabase rather than a parameter.
            ActiveDatabase = pActiveDatabase;
            // Twelve slots: slot 0 is the cost-unit view, and slots 1 to 11 carry the aggregates
            // for budget transaction types 0 to 10 set in ListRefresh. The arrays are re-created
            // on every call, so PageCount and RowCount reflect the latest read.
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[12];
            WorkingDataTableForList = new DataTable[12];

            // Paging settings go to slot 0 only, so the entry aggregates are read whole while the
            // list itself can be limited or paged.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Slots 1 to 5 get table and key names. Slots 6 to 11 keep default names and are
            // defined by their SQL text alone.
            MySaveDataToDatabaseForList[1].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";

            MySaveDataToDatabaseForList[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabaseForList[2].ID_FieldName = "OA_ManagerialEntriesID";

            MySaveDataToDatabaseForList[3].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabaseForList[3].ID_FieldName = "OA_ManagerialEntriesID";

            MySaveDataToDatabaseForList[4].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[4].ID_FieldName = "OA_EntriesID";

            MySaveDataToDatabaseForList[5].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[5].ID_FieldName = "OA_EntriesID";

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID);
        }

        public bool ListRefresh(ref DataTable ListDataTable,string Filter_String,string SORT_String, GalmeBex.DPCCstruct pDPCCstruct, string pExcludeOA_TransactionsID = "", string pExcludeOA_AgreementsID = "")
        {
            // Hands the database's license type, connections, transactions and timeout to
            // InitDPCCstruct. The struct is then passed by ref so PreAction and the builders below
            // see the same values.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Normalised here because these lists are concatenated straight into IN (...) and NOT
            // IN (...) clauses by PreAction and ConstructEntriesWHERE.
            pDPCCstruct.BudgetIDs = ToIDList(pDPCCstruct.BudgetIDs);
            pDPCCstruct.CostCentreIDs = ToIDList(pDPCCstruct.CostCentreIDs);
            pExcludeOA_TransactionsID = ToIDList(pExcludeOA_TransactionsID);
            pExcludeOA_AgreementsID = ToIDList(pExcludeOA_AgreementsID);
            // PreAction has to run first. It loads the budget date range, split period, currency,
            // transaction-type IDs, the view field list and, in resource mode, the cost-unit trees
            // that the SQL below is built from.
            if (!PreAction(ref pDPCCstruct)) return false;

            // Wraps the generated column list as a derived table named after ViewName, so the
            // permission WHERE and the ORDER BY can refer to [ViewName] columns. Ordering by
            // OA_CostUnitID is what the merge in FillTurnoverByID relies on.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM(" + InsertResultFieldsIntoView(pDPCCstruct) + ") AS [" + ViewName + "] ";
            MySaveDataToDatabaseForList[0].ORDERBY_String = "ORDER BY [" + ViewName + "].[OA_CostUnitID]";
            // GetViewPermission combines the caller's filter with the view's permission condition.
            // Only the main list is filtered this way; the entry queries below are not.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);

            // Slot n+1 gets the aggregate for budget transaction type n, from "0" in slot 1 to
            // "10" in slot 11. The slot index, not the type, decides which public table and which
            // result column receive it below.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "0");
            MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "1");
            MySaveDataToDatabaseForList[3].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "2");
            MySaveDataToDatabaseForList[4].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "3");
            MySaveDataToDatabaseForList[5].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "4");
            MySaveDataToDatabaseForList[6].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "5");
            MySaveDataToDatabaseForList[7].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "6");
            MySaveDataToDatabaseForList[8].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "7");
            MySaveDataToDatabaseForList[9].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "8");
            MySaveDataToDatabaseForList[10].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "9");
            MySaveDataToDatabaseForList[11].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "10");

            // Without the budget-accounting license the error is recorded and the main view is
            // forced empty with 1=2. The read still runs, and the recorded error makes ListRefresh
            // return false at the end.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // One batched read fills all twelve WorkingDataTableForList entries in slot order, on
            // whichever connection and transaction the database object holds.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // The error is recorded first. The slots are then cut down to an empty main view
                // and read again, so the caller still receives a table with the view's columns but
                // no rows.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // Clearing the table name and SQL of slots 1 to 11 leaves only slot 0 active in
                // the second read.
                for (int i = 1; i < MySaveDataToDatabaseForList.Length; i++)
                {
                    MySaveDataToDatabaseForList[i].TableName = "";
                    MySaveDataToDatabaseForList[i].SQL_SELECT_String = "";
                }
                // The result of this second read is ignored. The try block covers the case where
                // slot 0 holds nothing usable, and false is returned either way.
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try { ListDataTable = WorkingDataTableForList[0]; }
                catch { }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            // Subtracts the seven generated columns per split period and five more. Example: 30
            // total columns with 2 periods gives 30 - 14 - 5 = 11.
            BaseTableColumnsCount = ListDataTable.Columns.Count - (ResultColumns.Rows.Count * 7) - 5;
            

            // Slot-to-table mapping: 1 approved, 2 modification, 3 commitment, 4 actual, 5
            // reversed actual, 6 purchase plan, 7 and 8 actual and reversed actual without
            // commitment, 9 agreement items without commitment, 10 agreements, 11 commitments
            // without agreement.
            AprrovedEntries = WorkingDataTableForList[1];
            ModificationEntries = WorkingDataTableForList[2];
            CommitmentEntries = WorkingDataTableForList[3];
            ActualEntries = WorkingDataTableForList[4];
            ActualEntriesReverce = WorkingDataTableForList[5];
            PurchasePlanDetaiked = WorkingDataTableForList[6];
            ActualEntriesWithoutCommitment = WorkingDataTableForList[7];
            ActualEntriesReverceWithoutCommitment = WorkingDataTableForList[8];
            AgreementsWithoutCommitment = WorkingDataTableForList[9];
            Agreements = WorkingDataTableForList[10];
            CommitmentsWithoutAgreement = WorkingDataTableForList[11];

            // Approved and Modified must be merged first, because SetResult sets
            // IsApprovedOrModified there. Later passes with the check flag use that flag to search
            // for an approved ancestor. The postfix picks the target column: Actual receives both
            // positive and reversed sums, and Commitment receives four sources.
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Approved", AprrovedEntries, false);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Modified", ModificationEntries, false);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Commitment", CommitmentEntries, true);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Actual", ActualEntries, true);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Actual", ActualEntriesReverce, false);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Purchase plan", PurchasePlanDetaiked, true);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Commitment", ActualEntriesWithoutCommitment, true);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Commitment", ActualEntriesReverceWithoutCommitment, false);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Commitment", AgreementsWithoutCommitment, true);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Commitment without agreement", CommitmentsWithoutAgreement, true);
            FillTurnoverByID(ref ListDataTable, pDPCCstruct, "Agreement", Agreements, true);

            // SumUp runs before zero removal. It marks parents that only receive child totals with
            // HasResult, so those parents survive LastRemoveZeroResults.
            SumUp(ref ListDataTable, pDPCCstruct);
            LastRemoveZeroResults(ref ListDataTable, pDPCCstruct);
            // Resource checks run only in CheckResources mode. A failed check returns false before
            // AcceptChanges, so rows marked deleted keep their pending state.
            if (CalculateResources)
            {
                if (!CheckResource(ref ListDataTable, pDPCCstruct))
                {
                    return false;
                }
            }
            // Commits pending row changes. This physically removes rows deleted by
            // LastRemoveZeroResults, so the returned table holds no pending edits.
            ListDataTable.AcceptChanges();
            // Any error recorded on the database object makes the refresh report failure,
            // including the approved-code errors raised during the merge.
            if (ActiveDatabase.ErrorsCount() != 0) return false;
            return true;
        }
        /// <summary>
        /// Splits a comma list, trims each part, passes it through GetIntValue and joins the
        /// results again. Example: " 12, 7" becomes "12,7". Null or empty input is returned
        /// unchanged, and the callers treat an empty list as no filter.
        /// </summary>
        private string ToIDList(string pIDs)
        {
            if (string.IsNullOrEmpty(pIDs))
                return pIDs;
            string[] IDs = pIDs.Split(new char[] { ',' });
            for (int i = 0; i < IDs.Length; i++)
                IDs[i] = MyORIS_Tools.GetIntValue(IDs[i].Trim()).ToString();
            return string.Join(",", IDs);
        }
        void MultiplyMinusOne()
        {
            foreach (DataRow DR in ActualEntriesReverce.Rows)
                DR["Amount"] = MyORIS_Tools.GetDoubleValue(DR["Amount"].ToString()) * (-1);
            ActualEntriesReverce.AcceptChanges();
        }

        /// <summary>
        /// Runs a four-slot pre-read, then fills the fields and struct members that the main and
        /// entry SQL depend on. It returns false after rolling back and recording an error if the
        /// read fails, or if the selected budgets use different currencies.
        /// </summary>
        bool PreAction(ref DPCCstruct pDPCCstruct)
        {
            MySaveDataToDatabaseForPreList = new ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTableForPreList = new DataTable[4];
            // Normal mode reads the view's field definitions in SequenceNumber order, which
            // ConstructSQLForView turns into the column list. Resource mode does not build the
            // list from the view, so slot 0 gets a cost-unit query instead.
            if (!CalculateResources)
            {
                MySaveDataToDatabaseForPreList[0].TableName = "OA_ViewFields";
                MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";
                // Single quotes in the view name are doubled so the name fits inside the N'...'
                // literal.
                MySaveDataToDatabaseForPreList[0].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewName.Replace("'", "''") + "')";
                MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";
            }

            else if (OA_TransactionsIDForCalculateResources != 0)
            {
                MySaveDataToDatabaseForPreList[0].SQL_SELECT_String = "SELECT DISTINCT [OA_CostUnitID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID]=" + OA_TransactionsIDForCalculateResources;
            }
            else
            {
                // The 1=2 condition gives an empty result with an OA_CostUnitID column, so slot 0
                // stays valid without rows.
                MySaveDataToDatabaseForPreList[0].SQL_SELECT_String = "SELECT [OA_CostUnitID] FROM [OA_CostUnit] WHERE 1=2";
            }
            // Fetches the two transaction types identified by fixed GUIDs. The loop below decides
            // which of their IDs goes into which field.
            MySaveDataToDatabaseForPreList[1].SQL_SELECT_String = "SELECT [OA_TransactionTypesID],[GUID] FROM [OA_TransactionTypes]  WHERE [GUID]=N'" + "58840F4F-1719-423E-927E-2B4983ADE94C" + "' OR [GUID]=N'" + "001A7FFF-755E-4408-84ED-6B4B94ED0AE2" + "'";
            // The RIGHT JOIN keeps every selected budget even when it has no matching currency
            // row. BudgetIDs comes from ToIDList and is used unquoted.
            MySaveDataToDatabaseForPreList[2].SQL_SELECT_String = "SELECT [OA_Budget].[Name],[OA_Budget].[PeriodStartDate],[OA_Budget].[PeriodEndDate],[OA_Budget].[SplitCriteria],[OA_Budget].[OA_CurrenciesID],[OA_Currencies].[Currency] FROM [OA_Currencies] RIGHT JOIN [OA_Budget] ON [OA_Currencies].[OA_CurrenciesID]=[OA_Budget].[OA_CurrenciesID] WHERE [OA_Budget].[OA_BudgetID] IN (" + pDPCCstruct.BudgetIDs + ")";
            // Falls back to IN (0) when no cost centre is given, which keeps the SQL valid and
            // returns no name.
            MySaveDataToDatabaseForPreList[3].SQL_SELECT_String = "SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID] IN (" + (pDPCCstruct.CostCentreIDs == "" ? "0" : pDPCCstruct.CostCentreIDs) + ")";

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }
            // Cleared before loading so that values from an earlier refresh on the same instance
            // do not carry over when the lookup returns nothing.
            Currency = "";
            OA_CurrenciesID = 0;
            lOA_TransactionTypesID = "";
            lOA_TransactionTypesIDForPP = "";
            if (WorkingDataTableForPreList[1].Rows.Count != 0)
            {
                foreach (DataRow DR in WorkingDataTableForPreList[1].Rows)
                {
                    if (DR["GUID"].ToString() == "58840F4F-1719-423E-927E-2B4983ADE94C")
                        lOA_TransactionTypesID = DR["OA_TransactionTypesID"].ToString();
                    if (DR["GUID"].ToString() == "001A7FFF-755E-4408-84ED-6B4B94ED0AE2")
                        lOA_TransactionTypesIDForPP = DR["OA_TransactionTypesID"].ToString();
                }
            }
            // DateTime.MinValue marks a date that has not been set yet. SplitPeriod -1 means no
            // budget has been seen yet.
            DateTime StartDate = DateTime.MinValue;
            DateTime EndDate = DateTime.MinValue;
            int SplitPeriod = -1;
            bool SplitPeriodEquale = true;

            if (WorkingDataTableForPreList[2].Rows.Count != 0)
            {

                foreach (DataRow DR in WorkingDataTableForPreList[2].Rows)
                {
                    // The first budget fixes the currency. A later budget with another currency ID
                    // records an error and stops. Example: budget A in currency 1, then budget B
                    // in currency 2, gives an error naming A with its currency and B with its.
                    if (OA_CurrenciesID == 0)
                    {
                        Currency = MyORIS_Tools.GetStringValue(DR["Currency"].ToString());
                        OA_CurrenciesID = MyORIS_Tools.GetIntValue(DR["OA_CurrenciesID"].ToString());
                    }
                    else
                        if (OA_CurrenciesID != MyORIS_Tools.GetIntValue(DR["OA_CurrenciesID"].ToString()))
                        {
                            ActiveDatabase.ErrorAdd(51349, "", "[" + BadgetName + "] <T>Currency</T> [" + Currency + "]\n[" + MyORIS_Tools.GetStringValue(DR["Name"].ToString()) + "] <T>Currency</T> [" + MyORIS_Tools.GetStringValue(DR["Currency"].ToString()) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                            return false;
                        }
                    // Assigned after the currency check, so the error message above still shows
                    // the previous budget's name next to the earlier currency.
                    BadgetName = MyORIS_Tools.GetStringValue(DR["Name"].ToString());

                    // Keeps the earliest start and the latest end across all budgets, and skips
                    // null dates. Example: budgets running over months 1 to 6 and 4 to 12 give a
                    // range from month 1 to month 12.
                    if (!System.DBNull.Value.Equals(DR["PeriodStartDate"]))
                    {
                        if (StartDate == DateTime.MinValue || DateTime.Parse(DR["PeriodStartDate"].ToString()) < StartDate)
                            StartDate = DateTime.Parse(DR["PeriodStartDate"].ToString());
                    }
                    if (!System.DBNull.Value.Equals(DR["PeriodEndDate"]))
                    {
                        if (EndDate == DateTime.MinValue || DateTime.Parse(DR["PeriodEndDate"].ToString()) > EndDate)
                            EndDate = DateTime.Parse(DR["PeriodEndDate"].ToString());
                    }
                    // In resource mode the split comes from the budgets themselves. A single
                    // differing SplitCriteria clears SplitPeriodEquale, so the split already in
                    // the struct is kept.
                    if (CalculateResources)
                    {
                        if (SplitPeriod == -1)
                            SplitPeriod = MyORIS_Tools.GetIntValue(DR["SplitCriteria"].ToString());
                        if (SplitPeriod != MyORIS_Tools.GetIntValue(DR["SplitCriteria"].ToString()))
                            SplitPeriodEquale = false;
                    }
                }
            }
            // Both stay DateTime.MinValue when no budget row had that date, and GetSplitPeriods
            // then works on that range.
            pDPCCstruct.DiapazonStartDate = StartDate;
            pDPCCstruct.DiapazonEndDate = EndDate;
            // The integer SplitCriteria is cast straight to SplitPeiodTypeENUM, so stored values
            // must match that enum's numbering.
            if (SplitPeriodEquale && CalculateResources)
                pDPCCstruct.DiapazonSplitPeriod = (SplitPeiodTypeENUM)SplitPeriod;

            if (CalculateResources)
            {
                // Cleared before the loop and passed by ref to GetProgeny for each root.
                // Everything collected across all roots ends up in this one IN list.
                OA_CostUnitIDForCalculateResources = "";

                string[] CostUnitIDs = OA_CostUnitIDsForCalculateResources.Split(new char[] { ',' });
                for (int i = 0; i < CostUnitIDs.Length; i++)
                {
                    // Each given cost unit is first lifted to the root of its tree, so the whole
                    // tree, not just the unit and its descendants, is read and summed.
                    int RootID = MyORIS_Tools.GetRootID("OA_CostUnit", "OA_CostUnitID", MyORIS_Tools.GetIntValue(CostUnitIDs[i]), ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                                                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    MyORIS_Tools.GetProgeny(ref OA_CostUnitIDForCalculateResources, "OA_CostUnit", "OA_CostUnitID", RootID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);
                }

                // Only the first matching cost centre name is kept; it is used in resource error
                // messages.
                if (WorkingDataTableForPreList[3].Rows.Count != 0)
                    CostCentreName = MyORIS_Tools.GetStringValue(WorkingDataTableForPreList[3].Rows[0]["Name"].ToString());
            }

            return true;
        }

        /// <summary>
        /// Returns the SQL for the main list. The extra result columns are written as aliases of
        /// one boolean and one double placeholder column of TableName, so the read yields typed
        /// columns that the in-memory passes then fill.
        /// </summary>
        string InsertResultFieldsIntoView(DPCCstruct pDPCCstruct)
        {
            ResultFieldsNameSeparator = " ";
            // With no split the per-period names lose their separator. A period whose Description
            // is empty then produces the bare names Approved, Modified and so on.
            if (pDPCCstruct.DiapazonSplitPeriod.ToString() == "None")
            {
                ResultFieldsNameSeparator = "";
            }

            // Three flags: HasResult marks rows with any figure, IsApprovedOrModified marks rows
            // with their own approved or modified amount, and CalculateResource marks rows whose
            // Resource is computed.
            string ResultFields = ",[" + TableName + "].[FieldBoolean] AS [HasResult],[" + TableName + "].[FieldBoolean] AS [IsApprovedOrModified],[" + TableName + "].[FieldBoolean] AS [CalculateResource]";

            Tools UniqueTools = new Tools();
            // GetSplitPeriods fills ResultColumns by ref with the periods between the range dates.
            // If it returns false, no per-period columns are added.
            if (UniqueTools.GetSplitPeriods(pDPCCstruct.DiapazonSplitPeriod.ToString(), pDPCCstruct.DiapazonStartDate.Date, pDPCCstruct.DiapazonEndDate.Date, ref ResultColumns, false))
            {
                foreach (DataRow AddDR in ResultColumns.Rows)
                {
                    // Seven columns per period, named Description plus separator plus postfix.
                    // Example: a period described as "Y.03" yields "Y.03 Approved" through "Y.03
                    // Difference".
                    ResultFields += ",[" + TableName + "].[FieldDouble] AS [" + AddDR["Description"].ToString() + ResultFieldsNameSeparator + "Approved]";
                    ResultFields += ",[" + TableName + "].[FieldDouble] AS [" + AddDR["Description"].ToString() + ResultFieldsNameSeparator + "Modified]";
                    ResultFields += ",[" + TableName + "].[FieldDouble] AS [" + AddDR["Description"].ToString() + ResultFieldsNameSeparator + "Detailed]";
                    ResultFields += ",[" + TableName + "].[FieldDouble] AS [" + AddDR["Description"].ToString() + ResultFieldsNameSeparator + "Commitment]";
                    ResultFields += ",[" + TableName + "].[FieldDouble] AS [" + AddDR["Description"].ToString() + ResultFieldsNameSeparator + "Resource]";
                    ResultFields += ",[" + TableName + "].[FieldDouble] AS [" + AddDR["Description"].ToString() + ResultFieldsNameSeparator + "Actual]";
                    ResultFields += ",[" + TableName + "].[FieldDouble] AS [" + AddDR["Description"].ToString() + ResultFieldsNameSeparator + "Difference]";
                }
            }
            // These five totals are never split by period. SetResult and UpdateResult address them
            // by fixed names.
            ResultFields += ",[" + TableName + "].[FieldDouble] AS [Purchase plan],[" + TableName + "].[FieldDouble] AS [Purchase plan difference]";
            ResultFields += ",[" + TableName + "].[FieldDouble] AS [Agreement],[" + TableName + "].[FieldDouble] AS [Commitment without agreement],[" + TableName + "].[FieldDouble] AS [Agreement resource]";
            if (!CalculateResources)
            {
                // Normal mode builds the view query from the field definitions read into slot 0 of
                // the pre-list and appends the result fields.
                return MyORIS_Tools.ConstructSQLForView(TableName, IDFieldName, WorkingDataTableForPreList[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                                                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ResultFields);
            }
            else
            {
                // Resource mode reads only ID, Level and ParentID plus the result fields, limited
                // to the collected trees. Without trees it falls back to the cost units posted in
                // the checked transaction.
                if (OA_CostUnitIDForCalculateResources != "")
                    return "SELECT [OA_CostUnitID],[Level],[ParentID]" + ResultFields + " FROM [OA_CostUnit] WHERE [OA_CostUnitID] IN (" + OA_CostUnitIDForCalculateResources + ")";
                else
                    return "SELECT [OA_CostUnitID],[Level],[ParentID]" + ResultFields + " FROM [OA_CostUnit] WHERE [OA_CostUnitID] IN (SELECT [OA_CostUnitID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID]=" + OA_TransactionsIDForCalculateResources + ")";
            }
        }

        /// <summary>
        /// Walks the cost units bottom-up. Each row with figures first derives its own balances
        /// (mode 2) and is then added into its parent (mode 1), which sets the parent's HasResult
        /// so the parent passes totals on in turn.
        /// </summary>
        void SumUp(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            // OA_CostUnitID must be unique and non-null among the rows, because it becomes the
            // primary key that Rows.Find needs.
            ListDataTable.CaseSensitive = true;


            ListDataTable.PrimaryKey = new DataColumn[] { ListDataTable.Columns["OA_CostUnitID"] };
            DataRow DR_Parent = null;
            DataRow DR_Progeny = null;

            // Rows are sorted by Level and then ParentID, and walked from the end. The highest
            // Level is handled first, so when Level grows with depth every child has been added
            // before its parent's own turn. Sorting by ParentID keeps siblings together.
            DataRow[] DRs = ListDataTable.Select("", "[Level],[ParentID]");
            int ParentID = -1;
            for (int i = DRs.Length - 1; i >= 0; i--)
            {
                DR_Progeny = DRs[i];
                if (MyORIS_Tools.GetBooleanValue(DR_Progeny["HasResult"].ToString()))
                {

                    UpdateResult(pDPCCstruct, DR_Progeny, DR_Progeny, 2);
                    // The parent lookup is cached and repeated only when ParentID changes between
                    // consecutive rows. Example: siblings 7, 8 and 9 under parent 3 cause one
                    // Find.
                    if (ParentID != MyORIS_Tools.GetIntValue(DR_Progeny["ParentID"].ToString()))
                    {
                        DR_Parent = ListDataTable.Rows.Find(DR_Progeny["ParentID"].ToString());
                        ParentID = MyORIS_Tools.GetIntValue(DR_Progeny["ParentID"].ToString());
                    }

                    // A row whose parent is not in the list (top level, or outside the filtered
                    // set) only gets its own balances.
                    if (DR_Parent != null)
                        UpdateResult(pDPCCstruct, DR_Parent, DR_Progeny, 1);
                }
            }

            // Clearing the key drops the unique constraint. Setting the key had made the column
            // non-nullable, so AllowDBNull is restored here.
            ListDataTable.PrimaryKey = null;
            ListDataTable.Columns["OA_CostUnitID"].AllowDBNull = true;
        }

        /// <summary>
        /// Merges one aggregate table into the list by walking both in ascending OA_CostUnitID
        /// order, which the ORDER BY clauses of both queries provide. Example: list 3, 5, 8 and
        /// entries 3, 3, 5, 9. Unit 3 takes two entries, unit 5 one, and the entry for 9 is never
        /// applied.
        /// </summary>
        void FillTurnoverByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, string DescriptionNamePostFix, DataTable pEntriesForTurnover, bool CheckApprovedCodeExistance)
        {
            int offset = 0;
            foreach (DataRow ParentDR in ListDataTable.Rows)
            {
                int ParentDROA_CostUnitID = MyORIS_Tools.GetIntValue(ParentDR["OA_CostUnitID"].ToString());
                for (int i = offset; i < pEntriesForTurnover.Rows.Count; i++)
                {
                    // The offset moves to the entry being examined, including the one that ended
                    // the inner loop, so the next list row starts its scan there instead of at
                    // zero.
                    offset = i;
                    DataRow EntrieDR = pEntriesForTurnover.Rows[i];
                    int EntrieDROA_CostUnitID = MyORIS_Tools.GetIntValue(EntrieDR["OA_CostUnitID"].ToString());
                    if (ParentDROA_CostUnitID == EntrieDROA_CostUnitID)
                    {
                        SetResult(pDPCCstruct, ParentDR, EntrieDR, DescriptionNamePostFix);
                        // When a commitment, actual, purchase-plan or agreement amount lands on a
                        // unit that has no approved or modified amount of its own, the parents are
                        // searched for one.
                        if (CheckApprovedCodeExistance && !MyORIS_Tools.GetBooleanValue(ParentDR["IsApprovedOrModified"].ToString()))
                            CheckApprovedCode(ref ListDataTable, ParentDR["ParentID"].ToString(), ParentDR["OA_CostUnitID"].ToString(), MyORIS_Tools.GetDoubleValue(EntrieDR["Amount"].ToString()), DescriptionNamePostFix);
                    }
                    else if (ParentDROA_CostUnitID < EntrieDROA_CostUnitID)
                        break;
                }
            }
        }
        /// <summary>
        /// Climbs the ParentID chain from the given parent looking for an ancestor marked
        /// IsApprovedOrModified, and returns quietly when one is found. A missing row, or a row
        /// whose ParentID is 0 that is not marked, records an error with the amount and the
        /// original cost unit.
        /// </summary>
        void CheckApprovedCode(ref DataTable ListDataTable, string ParentID, string OA_CostUnitID, double Resource, string DescriptionNamePostFix)
        {
            int SearchParentID = 0;
            int FindRow = MyORIS_Tools.FindInDataTable(ListDataTable, "OA_CostUnitID", ParentID);
            if (FindRow != -1)
            {
                SearchParentID = MyORIS_Tools.GetIntValue(ListDataTable.Rows[FindRow]["ParentID"].ToString());
                // The found row's own flag is checked before its ParentID, so a marked top-level
                // row still satisfies the search.
                if (MyORIS_Tools.GetBooleanValue(ListDataTable.Rows[FindRow]["IsApprovedOrModified"].ToString()))
                    return;
            }

            // Example: unit 9 under 4 under 1, where 1 has ParentID 0. A call for parent 4 finds 4
            // unmarked, recurses with 1, and records the error only if 1 is also unmarked.
            if (FindRow == -1 || SearchParentID == 0)
            {
                ActiveDatabase.ErrorAdd(51326, "", "<T>" + DescriptionNamePostFix + "</T>. <T>Amount</T> [" + Resource + "]\n" + GetBudgetAndCCAndCU(BadgetName, CostCentreName, OA_CostUnitID), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                return;
            }
            else
                CheckApprovedCode(ref ListDataTable, SearchParentID.ToString(), OA_CostUnitID, Resource, DescriptionNamePostFix);
        }

        /// <summary>
        /// Mode 1 adds the child row's summed columns into the parent. Mode 2 derives balances on
        /// the row itself: the caller passes the same row twice, so Progeny and Parent are one row.
        /// </summary>
        void UpdateResult(DPCCstruct pDPCCstruct, DataRow DR_Parent, DataRow DR_Progeny, int IsEntrySumparentOrBalance)
        {
            try
            {
                double Detailed = 0;
                // The split name chooses between the single unprefixed column set and the
                // per-period sets in ResultColumns.
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        {
                            if (IsEntrySumparentOrBalance == 1)
                            {
                                // Values are rounded to eight decimals after each addition to keep
                                // floating-point residue out of the zero and negative tests made
                                // later.
                                DR_Parent["Approved"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Approved"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny["Approved"].ToString()),8);
                                DR_Parent["Modified"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Modified"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny["Modified"].ToString()),8);
                                DR_Parent["Commitment"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Commitment"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny["Commitment"].ToString()),8);
                                DR_Parent["Actual"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Actual"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny["Actual"].ToString()),8);

                                // CalculateResource spreads upward, so a parent computes Resource
                                // whenever any descendant did.
                                if (MyORIS_Tools.GetBooleanValue(DR_Progeny["CalculateResource"].ToString()))
                                    DR_Parent["CalculateResource"] = true;
                            }
                            else if (IsEntrySumparentOrBalance == 2)
                            {
                                // Detailed is Approved plus Modified. Resource is Detailed minus
                                // Commitment, written only when CalculateResource is set.
                                // Difference is Commitment minus Actual. Example: 100 approved, 20
                                // modified, 70 committed and 50 actual give 120, 50 and 20.
                                DR_Parent["Detailed"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Approved"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Parent["Modified"].ToString()),8);
                                if (MyORIS_Tools.GetBooleanValue(DR_Parent["IsApprovedOrModified"].ToString()))
                                    DR_Parent["CalculateResource"] = true;
                                if (MyORIS_Tools.GetBooleanValue(DR_Parent["CalculateResource"].ToString()))
                                {
                                    DR_Parent["Resource"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Detailed"].ToString()) - MyORIS_Tools.GetDoubleValue(DR_Parent["Commitment"].ToString()),8);
                                }
                                DR_Parent["Difference"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Commitment"].ToString()) - MyORIS_Tools.GetDoubleValue(DR_Parent["Actual"].ToString()),8);

                                // Detailed here collects the row's total detailed amount for the
                                // purchase-plan and agreement balances below.
                                Detailed += Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Detailed"].ToString()),8);
                            }
                            break;
                        }
                    default:
                        {
                            Detailed = 0;
                            double Resourse = 0;
                            foreach (DataRow AddDR in ResultColumns.Rows)
                            {
                                if (IsEntrySumparentOrBalance == 1)
                                {
                                    // The per-period names use a literal space, which matches the
                                    // separator InsertResultFieldsIntoView sets for every split
                                    // other than None.
                                    DR_Parent[AddDR["Description"].ToString() + " Approved"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Approved"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny[AddDR["Description"].ToString() + " Approved"].ToString()),8);
                                    DR_Parent[AddDR["Description"].ToString() + " Modified"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Modified"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny[AddDR["Description"].ToString() + " Modified"].ToString()),8);
                                    DR_Parent[AddDR["Description"].ToString() + " Commitment"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Commitment"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny[AddDR["Description"].ToString() + " Commitment"].ToString()),8);
                                    DR_Parent[AddDR["Description"].ToString() + " Actual"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Actual"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny[AddDR["Description"].ToString() + " Actual"].ToString()),8);

                                    if (MyORIS_Tools.GetBooleanValue(DR_Progeny["CalculateResource"].ToString()))
                                        DR_Parent["CalculateResource"] = true;
                                }
                                else if (IsEntrySumparentOrBalance == 2)
                                {
                                    DR_Parent[AddDR["Description"].ToString() + " Detailed"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Approved"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Modified"].ToString()),8);

                                    if (MyORIS_Tools.GetBooleanValue(DR_Parent["IsApprovedOrModified"].ToString()))
                                        DR_Parent["CalculateResource"] = true;
                                    if (MyORIS_Tools.GetBooleanValue(DR_Parent["CalculateResource"].ToString()))
                                    {
                                        // Resource carries over from one period to the next: each
                                        // period adds the previous period's Resource. Example:
                                        // Detailed 100 and 50 with Commitment 30 and 90 give
                                        // Resource 70, then 70 + 50 - 90 = 30.
                                        DR_Parent[AddDR["Description"].ToString() + " Resource"] = Math.Round(Resourse + MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Detailed"].ToString()) - MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Commitment"].ToString()),8);
                                    }
                                    DR_Parent[AddDR["Description"].ToString() + " Difference"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Commitment"].ToString()) - MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Actual"].ToString()),8);

                                    // The carried value is read back from the column, so it
                                    // reflects whatever that period's Resource column holds,
                                    // including when it was not recomputed.
                                    Resourse = MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Resource"].ToString());
                                    // Detailed sums every period, giving the row's total for the
                                    // balances below.
                                    Detailed += Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent[AddDR["Description"].ToString() + " Detailed"].ToString()),8);
                                }
                            }
                            break;
                        }
                }

                if (IsEntrySumparentOrBalance == 1)
                {
                    DR_Parent["Purchase plan"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Purchase plan"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny["Purchase plan"].ToString()),8);
                    DR_Parent["Agreement"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Agreement"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny["Agreement"].ToString()),8);
                    DR_Parent["Commitment without agreement"] = Math.Round(MyORIS_Tools.GetDoubleValue(DR_Parent["Commitment without agreement"].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Progeny["Commitment without agreement"].ToString()),8);
                }
                else if (IsEntrySumparentOrBalance == 2)
                {
                    // Purchase plan difference is the total Detailed minus Purchase plan. Example:
                    // 500 detailed and 200 planned give 300.
                    DR_Parent["Purchase plan difference"] = Math.Round(Detailed - MyORIS_Tools.GetDoubleValue(DR_Progeny["Purchase plan"].ToString()),8);
                    // Agreement resource is computed only on rows with their own approved or
                    // modified amount. It is Detailed minus Commitment without agreement minus
                    // Agreement. Example: 500 - 120 - 250 = 130.
                    if (MyORIS_Tools.GetBooleanValue(DR_Parent["IsApprovedOrModified"].ToString()))
                        DR_Parent["Agreement resource"] = Math.Round(Detailed - MyORIS_Tools.GetDoubleValue(DR_Progeny["Commitment without agreement"].ToString()) - MyORIS_Tools.GetDoubleValue(DR_Progeny["Agreement"].ToString()),8);
                }

                // Reached only when every column access succeeded. Any exception, such as a
                // missing column name, leaves the columns already written in place and HasResult
                // unchanged.
                DR_Parent["HasResult"] = true;
            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// Adds one aggregate row's Amount into the matching column of a list row. The column is
        /// chosen by postfix and, for split periods, by the period the entry's date parts fall
        /// into.
        /// </summary>
        void SetResult(DPCCstruct pDPCCstruct, DataRow DR_ManEntr, DataRow DR_Entries, string DescriptionNamePostFix)
        {
            try
            {
                // These three totals are never split by period, so they skip the period logic and
                // the IsApprovedOrModified flag.
                if (DescriptionNamePostFix == "Purchase plan" || DescriptionNamePostFix == "Agreement" || DescriptionNamePostFix == "Commitment without agreement")
                {
                    DR_ManEntr[DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_ManEntr[DescriptionNamePostFix].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Entries["Amount"].ToString());
                    DR_ManEntr["HasResult"] = true;
                    return;
                }
                int i = 0;
                int j = 0;
                int k = 0;
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        {
                            DR_ManEntr[DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_ManEntr[DescriptionNamePostFix].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Entries["Amount"].ToString());
                            break;
                        }
                    case "Day":
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        {
                            i = MyORIS_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            j = MyORIS_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());
                            k = MyORIS_Tools.GetIntValue(DR_Entries["TransactionDay"].ToString());
                            // Day-based splits rebuild the date and pick the first period with
                            // FromDate <= date < ToDate. A date outside every period adds nothing,
                            // but the row is still marked HasResult.
                            DateTime TransactionDate = new DateTime(i, j, k);
                            foreach (DataRow DR in ResultColumns.Rows)
                            {
                                if (TransactionDate >= MyORIS_Tools.GetDateTimeValue((DateTime)DR["FromDate"]) && TransactionDate < MyORIS_Tools.GetDateTimeValue((DateTime)DR["ToDate"]))
                                {
                                    DR_ManEntr[DR["Description"].ToString() + " " + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_ManEntr[DR["Description"].ToString() + " " + DescriptionNamePostFix].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Entries["Amount"].ToString());
                                    break;
                                }
                            }
                            break;
                        }
                    case "Month":
                        {
                            i = MyORIS_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            j = MyORIS_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());
                            // Month columns are named year, dot, two-digit month, such as "Y.03
                            // Actual". This must match the Descriptions produced by
                            // GetSplitPeriods. A missing column throws and the catch leaves the
                            // row unmarked.
                            DR_ManEntr[i.ToString() + "." + j.ToString("00") + " " + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_ManEntr[i.ToString() + "." + j.ToString("00") + " " + DescriptionNamePostFix].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Entries["Amount"].ToString());
                            break;
                        }
                    case "Quarter":
                        {
                            i = MyORIS_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            j = MyORIS_Tools.GetIntValue(DR_Entries["TransactionQuarter"].ToString());
                            // Quarter columns use the year and the quarter number without padding,
                            // such as "Y.2 Commitment".
                            DR_ManEntr[i.ToString() + "." + j.ToString() + " " + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_ManEntr[i.ToString() + "." + j.ToString() + " " + DescriptionNamePostFix].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Entries["Amount"].ToString());
                            break;
                        }
                    case "Year":
                        {
                            i = MyORIS_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            DR_ManEntr[i.ToString() + " " + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_ManEntr[i.ToString() + " " + DescriptionNamePostFix].ToString()) + MyORIS_Tools.GetDoubleValue(DR_Entries["Amount"].ToString());
                            break;
                        }
                }
                // A split name with no case here adds nothing but still marks the row.
                DR_ManEntr["HasResult"] = true;
                // This flag drives the approved-code search in FillTurnoverByID and the resource
                // decisions in UpdateResult and CheckResource.
                if (DescriptionNamePostFix == "Approved" || DescriptionNamePostFix == "Modified")
                    DR_ManEntr["IsApprovedOrModified"] = true;

            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Builds the aggregate SQL for one budget transaction type from "0" to "10": the amount
        /// column, the cost-unit column it is grouped by, date parts for the split, the source
        /// tables and the filters. Each branch below selects per type.
        /// </summary>
        string ConstrucesEntriesSELECTForTurnover(DPCCstruct pDPCCstruct, string Filter, string pExcludeOA_TransactionsID, string pExcludeOA_AgreementsID, string BudgetTransactionType)
        {
            string SELECT = "";

            // Posted entries of types 3, 4, 6 and 7 sum a currency equivalent column. Equivalent2
            // is used when the budget currency equals the database's second register currency.
            string CurrencyMode = "Equivalent";
            if (OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID2)
                CurrencyMode = "Equivalent2";

            // The purchase plan (type 5) sums Amount per cost unit with no date parts, which fits
            // its single unsplit column.
            if (BudgetTransactionType == "5")
            {
                SELECT = "SELECT SUM(E.Amount) AS [Amount],[E].[OA_CostUnitID] AS [OA_CostUnitID]";
            }
            else if (BudgetTransactionType == "3" || BudgetTransactionType == "4")
            {
                // Types 3 and 6 sum absolute amounts; types 4 and 7 negate the sum. This way
                // reverse entries reduce the same Actual or Commitment column they are merged
                // into.
                if (BudgetTransactionType == "3")
                    SELECT = "SELECT SUM(ABS([E].[" + CurrencyMode + "])) AS [Amount],[E].[OA_CostUnitID] AS [OA_CostUnitID]";
                if (BudgetTransactionType == "4")
                    SELECT = "SELECT SUM(ABS([E].[" + CurrencyMode + "]))*(-1) AS [Amount],[E].[OA_CostUnitID] AS [OA_CostUnitID]";
            }
            else if (BudgetTransactionType == "6" || BudgetTransactionType == "7")
            {
                if (BudgetTransactionType == "6")
                    SELECT = "SELECT SUM(ABS([E].[" + CurrencyMode + "])) AS [Amount],[E].[OA_CostUnitID] AS [OA_CostUnitID]";
                if (BudgetTransactionType == "7")
                    SELECT = "SELECT SUM(ABS([E].[" + CurrencyMode + "]))*(-1) AS [Amount],[E].[OA_CostUnitID] AS [OA_CostUnitID]";
            }
            else if (BudgetTransactionType == "2" && !CalculateResources)
            {
                SELECT = "SELECT SUM(E.Amount) AS [Amount],[E].[OA_CostUnitIDCommitment] AS [OA_CostUnitID]";
            }
            else if (BudgetTransactionType == "8" || BudgetTransactionType == "9")
            {
                SELECT = "SELECT SUM(E.Amount) AS [Amount],[E].[OA_CostUnitIDApprovedBudget] AS [OA_CostUnitID]";
            }
            else if (BudgetTransactionType == "10")
            {
                SELECT = "SELECT SUM(E.Amount) AS [Amount],[E].[OA_CostUnitIDCommitment] AS [OA_CostUnitID]";
            }
            else 
            {
                SELECT = "SELECT SUM(E.Amount) AS [Amount],[E].[OA_CostUnitID] AS [OA_CostUnitID]";
            }
            // Adds date parts matching the split period so each aggregate row covers one cost unit
            // per period. These columns are what SetResult reads to pick the target column.
            if (BudgetTransactionType != "5")
            {
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        {
                            break;
                        }
                    case "Day":
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        {
                            SELECT += ",DatePart(Year , " + T_TransactionDate(BudgetTransactionType) + " ) AS [TransactionYear], DatePart(Month , " + T_TransactionDate(BudgetTransactionType) + ") AS [TransactionMonth], DatePart(Day , " + T_TransactionDate(BudgetTransactionType) + ") AS [TransactionDay]";
                            break;
                        }
                    case "Month":
                        {
                            SELECT += ",DatePart(Year , " + T_TransactionDate(BudgetTransactionType) + ") AS [TransactionYear], DatePart(Month , " + T_TransactionDate(BudgetTransactionType) + ") AS [TransactionMonth]";
                            break;
                        }
                    case "Quarter":
                        {
                            SELECT += ",DatePart(Year , " + T_TransactionDate(BudgetTransactionType) + ") AS [TransactionYear], DatePart(Quarter , " + T_TransactionDate(BudgetTransactionType) + ") AS [TransactionQuarter]";
                            break;
                        }
                    case "Year":
                        {
                            SELECT += ",DatePart(Year , " + T_TransactionDate(BudgetTransactionType) + ") AS [TransactionYear]";
                            break;
                        }
                }
            }
            // Types 3, 4, 6 and 7 read posted entries, types 8 and 9 read agreement items joined
            // to agreements, and the rest read managerial entries joined to transactions.
            if (BudgetTransactionType == "3" || BudgetTransactionType == "4" || BudgetTransactionType == "6" || BudgetTransactionType == "7")
                SELECT += " FROM [OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E]  ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]";
            else if (BudgetTransactionType == "8" || BudgetTransactionType == "9")
                SELECT += " FROM [OA_Agreements] AS [T] RIGHT JOIN [OA_AgreementItems] AS [E]  ON [T].[OA_AgreementsID] = [E].[OA_AgreementsID]";
            else
                SELECT += " FROM [OA_Transactions] AS [T] RIGHT JOIN [OA_ManagerialEntries] AS [E]  ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]";
            SELECT += " WHERE ";
            // Budget filter: posted entries and agreement items carry their own budget ID;
            // managerial entries are filtered through their transaction. An empty list adds no
            // budget filter.
            if (pDPCCstruct.BudgetIDs != "")
            {
                if (BudgetTransactionType == "3" || BudgetTransactionType == "4" ||
                   BudgetTransactionType == "6" || BudgetTransactionType == "7" ||
                   BudgetTransactionType == "8" || BudgetTransactionType == "9")
                    SELECT += " [E].[OA_BudgetID] IN (" + pDPCCstruct.BudgetIDs + ") AND ";
                else
                    SELECT += " [T].[OA_BudgetID] IN (" + pDPCCstruct.BudgetIDs + ") AND ";
            }
            SELECT += ConstructEntriesWHERE(pDPCCstruct, pExcludeOA_TransactionsID, BudgetTransactionType, pExcludeOA_AgreementsID);

            // The GROUP BY and ORDER BY columns must match the cost-unit column chosen in the
            // SELECT branch above, or the merge in FillTurnoverByID would see unsorted IDs.
            if (BudgetTransactionType == "3" || BudgetTransactionType == "4" ||
                BudgetTransactionType == "6" || BudgetTransactionType == "7")
                SELECT += " GROUP BY [E].[OA_CostUnitID]";
            else if (BudgetTransactionType == "2" && !CalculateResources)
                SELECT += " GROUP BY [E].[OA_CostUnitIDCommitment]";
            else if (BudgetTransactionType == "8" || BudgetTransactionType == "9")
                SELECT += " GROUP BY [E].[OA_CostUnitIDApprovedBudget]";
            else if (BudgetTransactionType == "10")
                SELECT += " GROUP BY [E].[OA_CostUnitIDCommitment]";
            else
                SELECT += " GROUP BY [E].[OA_CostUnitID]";

            if (BudgetTransactionType != "5")
            {
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        {
                            break;
                        }
                    case "Day":
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        {
                            // Grouping repeats the DatePart expressions, because the aliases from
                            // the SELECT list cannot be used in GROUP BY.
                            SELECT += ",DatePart(Year , " + T_TransactionDate(BudgetTransactionType) + "), DatePart(Month , " + T_TransactionDate(BudgetTransactionType) + "), DatePart(Day , " + T_TransactionDate(BudgetTransactionType) + ")";
                            break;
                        }
                    case "Month":
                        {
                            SELECT += ",DatePart(Year , " + T_TransactionDate(BudgetTransactionType) + "), DatePart(Month , " + T_TransactionDate(BudgetTransactionType) + ")";
                            break;
                        }
                    case "Quarter":
                        {
                            SELECT += ",DatePart(Year , " + T_TransactionDate(BudgetTransactionType) + "), DatePart(Quarter , " + T_TransactionDate(BudgetTransactionType) + ")";
                            break;
                        }
                    case "Year":
                        {
                            SELECT += ",DatePart(Year , " + T_TransactionDate(BudgetTransactionType) + ")";
                            break;
                        }
                }
            }
            if (BudgetTransactionType == "3" || BudgetTransactionType == "4" ||
                BudgetTransactionType == "6" || BudgetTransactionType == "7")
                SELECT += " ORDER BY [E].[OA_CostUnitID]";
            else if (BudgetTransactionType == "2" && !CalculateResources)
                SELECT += " ORDER BY [E].[OA_CostUnitIDCommitment]";
            else if (BudgetTransactionType == "8" || BudgetTransactionType == "9")
                SELECT += " ORDER BY [E].[OA_CostUnitIDApprovedBudget]";
            else if (BudgetTransactionType == "10")
                SELECT += " ORDER BY [E].[OA_CostUnitIDCommitment]";
            else
                SELECT += " ORDER BY [E].[OA_CostUnitID]";

            // The ORDER BY adds the period aliases after the cost unit, so all rows of one unit
            // stay consecutive as the merge requires.
            if (BudgetTransactionType != "5")
            {
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        {
                            break;
                        }
                    case "Day":
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        {
                            SELECT += ",[TransactionYear],[TransactionMonth],[TransactionDay]";
                            break;
                        }
                    case "Month":
                        {
                            SELECT += ",[TransactionYear],[TransactionMonth]";
                            break;
                        }
                    case "Quarter":
                        {
                            SELECT += ",[TransactionYear],[TransactionQuarter]";
                            break;
                        }
                    case "Year":
                        {
                            SELECT += ",[TransactionYear]";
                            break;
                        }
                }
            }

            return SELECT;
        }
        /// <summary>
        /// Returns the date expression the periods are taken from: the entry's budget date for
        /// posted entries and type 8 agreement items, the agreement date for type 9, and the
        /// transaction date otherwise.
        /// </summary>
        string T_TransactionDate(string BudgetTransactionType)
        {
            if (BudgetTransactionType == "3" || BudgetTransactionType == "4" ||
                BudgetTransactionType == "6" || BudgetTransactionType == "7")
                return "[E].[BudgetTransactionDate]";
            else if (BudgetTransactionType == "8")
                return "[E].[BudgetTransactionDate]";
            else if (BudgetTransactionType == "9")
                return "[T].[Date]";
            else
                return "[T].[TransactionDate]";
        }

        /// <summary>
        /// Builds the filter that follows the optional budget condition. It always starts with a
        /// positive cost-unit condition, which drops rows from the right join that have no cost
        /// unit.
        /// </summary>
        string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, string pExcludeOA_TransactionsID, string BudgetTransactionType, string pExcludeOA_AgreementsID)
        {
            string WHERE = "";

            if (BudgetTransactionType == "8" || BudgetTransactionType == "9")
                WHERE += " [E].[OA_CostUnitIDApprovedBudget]>0 ";
            else
                WHERE += " [E].[OA_CostUnitID]>0 AND [T].[Delay]=0";

            // Purchase-plan rows need the purchase-plan transaction type and a
            // BudgetTransactionType of 0 or 1.
            if (BudgetTransactionType == "5")
                WHERE += " AND [T].[OA_TransactionTypesID]=" + lOA_TransactionTypesIDForPP + " AND ([T].[BudgetTransactionType]=0 OR [T].[BudgetTransactionType]=1) ";
            else if (BudgetTransactionType == "3")
                WHERE += " AND [E].[IsReverseEntry]=0";
            else if (BudgetTransactionType == "4")
                WHERE += " AND [E].[IsReverseEntry]<>0";
            else if (BudgetTransactionType == "6")
                WHERE += " AND [E].[IsReverseEntry]=0 AND [E].[OA_ManagerialEntriesIDCommitment] IS NULL AND [E].[OA_AgreementsID] IS NULL";
            else if (BudgetTransactionType == "7")
                WHERE += " AND [E].[IsReverseEntry]<>0 AND [E].[OA_ManagerialEntriesIDCommitment] IS NULL AND [E].[OA_AgreementsID] IS NULL";
            else if (BudgetTransactionType == "2")
                WHERE += " AND ([T].[OA_TransactionTypesID]=" + lOA_TransactionTypesID + " OR [T].[OA_TransactionTypesID]=" + lOA_TransactionTypesIDForPP + ") AND [T].[BudgetTransactionType]=" + BudgetTransactionType;
            else if (BudgetTransactionType == "8")
                WHERE += " AND [E].[ReflectInBudgetResource] IS NOT NULL AND [E].[ReflectInBudgetResource]=1";
            else if (BudgetTransactionType == "9")
                WHERE += " AND " +
                    "(" +
                    "([T].[OA_TransactionTypesID]=2 AND [T].[BudgetTransactionType] IS NOT NULL AND [T].[BudgetTransactionType]=3 AND [T].[OA_AgreementsID] IS NULL) " +
                    " OR [T].[OA_TransactionTypesID]=3 AND [T].[TransactionDate]<=[T].[Date] AND [T].[BudgetTransactionType]=3 AND [T].[OA_AgreementsID] IS NULL" +
                    " OR [T].[OA_TransactionTypesID]=" + lOA_TransactionTypesID + " AND [T].[BudgetTransactionType]=3 AND [T].[OA_AgreementsID] IS NULL" +
                    " OR [T].[OA_TransactionTypesID] IS NULL"
                    + " )" + " AND [T].[Approved]=1";
            else if (BudgetTransactionType == "10")
                WHERE += " AND [T].[OA_TransactionTypesID]=" + lOA_TransactionTypesID + " AND [T].[BudgetTransactionType]=2 AND [T].[OA_AgreementsID] IS NULL";
            else
                WHERE += " AND [T].[OA_TransactionTypesID]=" + lOA_TransactionTypesID + " AND [T].[BudgetTransactionType]=" + BudgetTransactionType;

            // The cost-centre filter is applied to the entry for posted entries and agreement
            // items, and to the transaction for managerial entries. Example: CheckResources with
            // cost centre 0 passes the list "0", so the filter reads IN (0).
            if (BudgetTransactionType == "3" || BudgetTransactionType == "4" ||
                BudgetTransactionType == "6" || BudgetTransactionType == "7")
                WHERE += MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "" ? " AND [E].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")" : "";
            else if (BudgetTransactionType == "8" || BudgetTransactionType == "9")
                WHERE += MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "" ? " AND [E].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")" : "";
            else
                WHERE += MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "" ? " AND [T].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")" : "";
            // In resource mode with trees collected, the entries are limited to those trees,
            // matching the rows read by the main query.
            if (CalculateResources && OA_CostUnitIDForCalculateResources != "")
            {
                if (BudgetTransactionType == "8" || BudgetTransactionType == "9")
                    WHERE += " AND [E].[OA_CostUnitIDApprovedBudget] IN (" + OA_CostUnitIDForCalculateResources + ")";
                else
                    WHERE += " AND [E].[OA_CostUnitID] IN (" + OA_CostUnitIDForCalculateResources + ")";
            }

            // Agreement exclusions apply only to the agreement queries, and transaction exclusions
            // only to the rest.
            if (pExcludeOA_AgreementsID != "")
            {
                if (BudgetTransactionType == "8" || BudgetTransactionType == "9")
                    WHERE += " AND [E].[OA_AgreementsID] NOT IN (" + pExcludeOA_AgreementsID + ")";
            }
            if (pExcludeOA_TransactionsID != "" && BudgetTransactionType != "8" && BudgetTransactionType != "9")
                WHERE += " AND [E].[OA_TransactionsID] NOT IN (" + pExcludeOA_TransactionsID + ")";
            return WHERE;
        }

        /// <summary>
        /// Unless zero results are requested, marks rows without HasResult for deletion. The loop
        /// runs backwards because deleting a newly added row removes it from the collection at
        /// once.
        /// </summary>
        void LastRemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            if (pDPCCstruct.ShowZeroResults)
                return;

            for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
            {
                DataRow DR = ListDataTable.Rows[i];
                if (!MyORIS_Tools.GetBooleanValue(DR["HasResult"].ToString()))
                    DR.Delete();
            }
        }
        bool CheckResource(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            bool OkResource = true;
            // Commits the deletions first, so the row search below never meets rows marked
            // deleted.
            ListDataTable.AcceptChanges();
            // For each given cost unit, walks upward to the nearest unit with its own approved or
            // modified amount and checks only that row.
            string[] ArrayOfString = OA_CostUnitIDsForCalculateResources.Split(new char[] { ',' });
            for (int i = 0; i < ArrayOfString.Length; i++)
            {
                string ParentIDForCostUnit = ArrayOfString[i];
                while (true)
                {
                    int FindRow = MyORIS_Tools.FindInDataTable(ListDataTable, "OA_CostUnitID", ParentIDForCostUnit);
                    if (FindRow == -1)
                        break;
                    DataRow DR_CostUnit = ListDataTable.Rows[FindRow];
                    ParentIDForCostUnit = DR_CostUnit["ParentID"].ToString();
                    // A row whose ParentID is 0 ends the walk without being checked. Example: 9
                    // under 4 under 1 with ParentID 0: if 4 is marked, 4 is checked; if only 1 is
                    // marked, nothing is.
                    if (MyORIS_Tools.GetIntValue(ParentIDForCostUnit) == 0)
                        break;
                    else if (!MyORIS_Tools.GetBooleanValue(DR_CostUnit["IsApprovedOrModified"].ToString()))
                        continue;
                    if (!RealCheckResource(ref ListDataTable, pDPCCstruct, DR_CostUnit))
                        OkResource = false;
                    break;
                }
            }
            return OkResource;
        }
        /// <summary>
        /// Records an error for each breach found in one row rather than stopping at the first. An
        /// exception ends the checks with the result gathered so far.
        /// </summary>
        bool RealCheckResource(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, DataRow DR_CostUnit)
        {
            bool OKResource = true;
            try
            {
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        {
                            // No split: Resource and Commitment must not be negative, a positive
                            // purchase plan must not exceed Detailed, and Agreement resource must
                            // not be negative.
                            if (MyORIS_Tools.GetDoubleValue(DR_CostUnit["Resource"].ToString()) < 0)
                            {
                                ActiveDatabase.ErrorAdd(51278, "", "<T>Resource</T> [" + DR_CostUnit["Resource"].ToString() + "]\n" + GetBudgetAndCCAndCU(BadgetName, CostCentreName, DR_CostUnit["OA_CostUnitID"].ToString()), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                                OKResource = false;
                            }

                            if (MyORIS_Tools.GetDoubleValue(DR_CostUnit["Purchase plan"].ToString()) > 0 && MyORIS_Tools.GetDoubleValue(DR_CostUnit["Purchase plan"].ToString()) > MyORIS_Tools.GetDoubleValue(DR_CostUnit["Detailed"].ToString()))
                            {
                                ActiveDatabase.ErrorAdd(51299, "", GetPurchaseAndDetailed(DR_CostUnit["Purchase plan"].ToString(), DR_CostUnit["Detailed"].ToString(), BadgetName, CostCentreName, DR_CostUnit["OA_CostUnitID"].ToString()), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                                OKResource = false;
                            }
                            if (MyORIS_Tools.GetDoubleValue(DR_CostUnit["Agreement resource"].ToString()) < 0)
                            {
                                ActiveDatabase.ErrorAdd(51321, "", GetAgreementAndDetailed(DR_CostUnit["Agreement"].ToString(), DR_CostUnit["Detailed"].ToString(), DR_CostUnit["Commitment without agreement"].ToString(), DR_CostUnit["Agreement resource"].ToString(), BadgetName, CostCentreName, DR_CostUnit["OA_CostUnitID"].ToString()), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                                OKResource = false;
                            }
                            if (MyORIS_Tools.GetDoubleValue(DR_CostUnit["Commitment"].ToString()) < 0)
                            {
                                ActiveDatabase.ErrorAdd(51306, "", "<T>Commitment</T> [" + DR_CostUnit["Commitment"].ToString() + "]\n" + GetBudgetAndCCAndCU(BadgetName, CostCentreName, DR_CostUnit["OA_CostUnitID"].ToString()), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                                OKResource = false;
                            }
                            break;
                        }
                    default:
                        {
                            double Resourse = 0;
                            foreach (DataRow AddDR in ResultColumns.Rows)
                            {
                                // Detailed is summed over all periods here. Example: periods of
                                // 100 and 50 give 150, which the purchase plan is then compared
                                // against.
                                Resourse += MyORIS_Tools.GetDoubleValue(DR_CostUnit[AddDR["Description"].ToString() + " Detailed"].ToString());
                                // A negative Resource in any period is an error. Because Resource
                                // carries over from earlier periods, this flags the first period
                                // where the cumulative balance goes below zero.
                                if (MyORIS_Tools.GetDoubleValue(DR_CostUnit[AddDR["Description"].ToString() + " Resource"].ToString()) < 0)
                                {
                                    ActiveDatabase.ErrorAdd(51278, "", "<T>Resource</T> [" + DR_CostUnit[AddDR["Description"].ToString() + " Resource"].ToString() + "]\n<T>Budget</T> [" + BadgetName + "]\n<T>Cost centre</T> [" + CostCentreName + "]\n" + AddDR["Description"].ToString() + "\n" + GetOACostUnitCodeAndName(DR_CostUnit["OA_CostUnitID"].ToString()), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                                    OKResource = false;
                                }
                                if (MyORIS_Tools.GetDoubleValue(DR_CostUnit[AddDR["Description"].ToString() + " Commitment"].ToString()) < 0)
                                {
                                    ActiveDatabase.ErrorAdd(51278, "", "<T>Commitment</T> [" + DR_CostUnit[AddDR["Description"].ToString() + " Commitment"].ToString() + "]\n<T>Budget</T> [" + BadgetName + "]\n<T>Cost centre</T> [" + CostCentreName + "]\n" + AddDR["Description"].ToString() + "\n" + GetOACostUnitCodeAndName(DR_CostUnit["OA_CostUnitID"].ToString()), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                                    OKResource = false;
                                }
                            }
                            // The same purchase-plan and agreement tests as the unsplit case, with
                            // the summed Detailed in place of a single column.
                            if (MyORIS_Tools.GetDoubleValue(DR_CostUnit["Purchase plan"].ToString()) > 0 && MyORIS_Tools.GetDoubleValue(DR_CostUnit["Purchase plan"].ToString()) > Resourse)
                            {
                                ActiveDatabase.ErrorAdd(51299, "", GetPurchaseAndDetailed(DR_CostUnit["Purchase plan"].ToString(), Resourse.ToString(), BadgetName, CostCentreName, DR_CostUnit["OA_CostUnitID"].ToString()), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                                OKResource = false;
                            }
                            if (MyORIS_Tools.GetDoubleValue(DR_CostUnit["Agreement resource"].ToString()) < 0)
                            {
                                ActiveDatabase.ErrorAdd(51321, "", GetAgreementAndDetailed(DR_CostUnit["Agreement"].ToString(), Resourse.ToString(), DR_CostUnit["Commitment without agreement"].ToString(), DR_CostUnit["Agreement resource"].ToString(), BadgetName, CostCentreName, DR_CostUnit["OA_CostUnitID"].ToString()), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                                OKResource = false;
                            }
                            break;
                        }
                }

            }
            catch
            {
            }
            return OKResource;
        }
        /// <summary>
        /// Formats the purchase-plan breach as tag-wrapped labels with the two values, followed by
        /// the budget, cost-centre and cost-unit lines.
        /// </summary>
        string GetPurchaseAndDetailed(string PurchaseValue, string DetauledValue, string BadgetName, string CostCentreName, string OA_CostUnitID)
        {
            return "<T>Purchase plan</T> [" + PurchaseValue + "] > <T>Detailed</T> [" + DetauledValue + "]" + GetBudgetAndCCAndCU(BadgetName, CostCentreName, OA_CostUnitID);
        }
        /// <summary>
        /// Spells out the agreement balance as Detailed minus Agreement minus Commitment without
        /// agreement, equal to Agreement resource, followed by the context lines.
        /// </summary>
        string GetAgreementAndDetailed(string AgreementValue, string DetauledValue, string CommitmentWithoutAgreement, string AgreementResource, string BadgetName, string CostCentreName, string OA_CostUnitID)
        {
            return "<T>Detailed</T> [" + DetauledValue + "]-<T>Agreement</T> [" + AgreementValue + "]-<T>Commitment without agreement</T> [" + CommitmentWithoutAgreement + "]=<T>Agreement resource</T> [" + AgreementResource + "] " + GetBudgetAndCCAndCU(BadgetName, CostCentreName, OA_CostUnitID);
        }
        string GetBudgetAndCCAndCU(string BadgetName, string CostCentreName, string OA_CostUnitID)
        {
            // The cost-centre line is left out when no name was loaded, which happens outside
            // resource mode.
            return "\n<T>Budget</T> [" + BadgetName + "]\n" + (CostCentreName == "" ? "" : "<T>Cost centre</T> [" + CostCentreName + "]\n") + GetOACostUnitCodeAndName(OA_CostUnitID);
        }
        /// <summary>
        /// Runs one query per call to fetch the unit's code and name, returned as "[Code] Name", or
        /// an empty string when the ID matches no row.
        /// </summary>
        string GetOACostUnitCodeAndName(string pOA_CostUnitID)
        {
            string ReturnString = "";
            DataTable pDataTable = new DataTable();


            // The ID goes through GetIntValue before being placed into the SQL text.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + MyORIS_Tools.GetIntValue(pOA_CostUnitID).ToString(), pDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (pDataTable.Rows.Count != 0)
                ReturnString = "[" + pDataTable.Rows[0]["Code"].ToString() + "] " + pDataTable.Rows[0]["Name"].ToString();
            pDataTable = null;
            return ReturnString;
        }

        /// <summary>
        /// Проверка  проводки по "слоям" бюджетов
        /// </summary>
        public bool CheckResources(DataBase pActiveDataBase, int OA_BudgetID, int OA_CostCentreID, int OA_TransactionsID, string pOA_CostUnitIDsForCalculateResources, int OA_AgreementsID = 0)
        {
            // Checks a transaction or agreement against one budget and cost centre by running the
            // full list refresh in resource mode and returning its result.
            bool Result = true;
            DPCCstruct lDPCCstruct;
            lDPCCstruct = new DPCCstruct();

            lDPCCstruct.BudgetIDs = OA_BudgetID.ToString();
            lDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
            // Zero results are hidden, so units without figures are removed before CheckResource
            // walks the tree.
            lDPCCstruct.ShowZeroResults = false;

            DataTable DataTable = new DataTable();
            // These fields switch PreAction, InsertResultFieldsIntoView,
            // ConstrucesEntriesSELECTForTurnover and ListRefresh into resource mode. They must be
            // set before ListFillData.
            CalculateResources = true;
            OA_TransactionsIDForCalculateResources = OA_TransactionsID;
            OA_AgreementsIDForCalculateResources = OA_AgreementsID;
            OA_CostUnitIDsForCalculateResources = pOA_CostUnitIDsForCalculateResources;
            Result = ListFillData(pActiveDataBase, ref DataTable, lDPCCstruct);
            DataTable = null;
            // Switched back after the run so a later ListFillData on this instance builds the
            // normal list again.
            CalculateResources = false;
            return Result;
        }
    }
}
