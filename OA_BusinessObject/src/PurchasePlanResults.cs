/*
 * Builds a purchase plan results table with one row per item group. It reads the item group view
 * and four grouped entry queries in one batch, then spreads their amounts and quantities into
 * per-period Approved, Modified and Agreement columns. It rolls these up the item group hierarchy
 * and derives Detailed and Resource totals. GetDataTable or ListFillData prepares the read slots
 * and calls ListRefresh, which runs PreAction, builds the SQL, then calls FillTurnoverByID, SumUp,
 * LastRemoveZeroResults and, in resource mode, CheckResource in that order. ActiveDatabase,
 * ResultColumns, the transaction type ID and the plan, cost centre and budget names are fields
 * shared by these steps, and errors are collected in ActiveDatabase.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Data;

using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    /// <summary>
    /// One instance keeps the read slots, the period list, the resource-mode switches and the
    /// looked-up names in fields between calls. Concurrent calls on the same instance would
    /// therefore overwrite each other's state.
    /// </summary>
    [ComVisible(true)]
    public class PurchasePlanResults : IDisposable
    {
        #region     Variables and Properties
        /// <summary>
        /// Helper object that runs every database read in this class and converts cell text to
        /// numbers, booleans and strings. Dispose disposes it, so the instance cannot be used again
        /// afterwards.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Set by ListFillData. ListRefresh and every step after it take connections, transactions,
        /// timeouts, permissions and the error list from it, so ListRefresh needs ListFillData to
        /// have run first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Count of result columns that are not added result columns. ListRefresh sets it after
        /// each read; the HasResult and IsApprovedOrModified flag columns stay inside this count.
        /// </summary>
        public int BaseTableColumnsCount;

        // это таблица записей проводок по статусу "Проводка."
        private DataTable Entries = new DataTable();

        // это таблица записей проводок по статусу "Одобрениe."
        public DataTable AprrovedEntries = new DataTable();
        // это таблица записей проводок по статусу "Изменение."
        public DataTable ModificationEntries = new DataTable();
        // это таблица записей проводок по статусу "Заключён договор."
        public DataTable AgreementEntries = new DataTable();
        public DataTable EntriesForTurnoverMinus = new DataTable();
        public DataTable EntriesByParent = new DataTable();


        /// <summary>
        /// Holds one row per reporting period, filled by GetSplitPeriods in
        /// InsertResultFieldsIntoView. Its Description, FromDate and ToDate cells are read later.
        /// Every per-period column name in this class is built from Description, so the same table
        /// must still be in place when SetResult, UpdateResult and CheckResource run.
        /// </summary>
        public DataTable Statistics = new DataTable();
        public DataTable ResultColumns = new DataTable();

        // This object opens no transaction, so an open one belongs to the caller.
        private bool IsExternalDBTransaction = true;


        /// <summary>
        /// Used as the alias of the derived table in the main query, as the key for looking up view
        /// fields in OA_Views, and as the name passed to the permission filter.
        /// </summary>
        public string ViewName = "ViewPurchasePlanResults";

        /// <summary>
        /// Source of every added result column. Each column is an alias of this table's FieldDouble
        /// or FieldBoolean, so the result table gets typed columns under the alias names.
        /// </summary>
        public string TableName = "OA_ItemGroup";
        public string IDFieldName = "OA_ItemGroupID";


        /// <summary>
        /// Five read slots used by ListRefresh. Slot 0 is the item group view and slots 1 to 4 are
        /// the grouped entry queries. The parallel DataTable array receives one result table per
        /// slot.
        /// </summary>
        GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        System.Data.DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Six lookup slots filled and read by PreAction. They hold the view field list or the item
        /// groups of a transaction, the transaction type, plan years and names, cost centre and
        /// budget names, and one budget ID.
        /// </summary>
        GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        System.Data.DataTable[] WorkingDataTableForPreList;

        /// <summary>
        /// Paging figures reported by the helper for slot 0. They are only available after
        /// ListFillData has created the slot array; before that the array is null.
        /// </summary>
        public int PageCount
        {
            get
            {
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

        /// <summary>
        /// Adapters passed by reference to every ReadDataFromDatabase call, so the helper can keep
        /// and reuse them across the main read and the PreAction read.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;


        /// <summary>
        /// ID of the transaction type found by GUID in PreAction. ConstructEntriesWHERE puts it
        /// into every non-agreement query, so PreAction must run before the SQL is built.
        /// </summary>
        private string lOA_TransactionTypesID = "";
        private string lOA_TransactionTypesIDForAgr = "";

        /// <summary>
        /// Set by InsertResultFieldsIntoView to an empty string for split period "None" and to a
        /// single space otherwise. It is placed between a period description and the suffix in each
        /// result column name.
        /// </summary>
        private string ResultFieldsNameSeparator = " ";

        private DataTable DistinctDates;
        private bool DistinctDatesLoaded;


        private string AllCombineParenIDs;

        // если False, то всегда идет создание таблицы, алгоритм расчета ресурсов не идет
        private bool CalculateResources;

        /// <summary>
        /// Transaction whose item groups are checked in resource mode. When it is 0, PreAction slot
        /// 0 and the fallback view SQL match no rows through it.
        /// </summary>
        private int OA_TransactionsIDForCalculateResources;

        /// <summary>
        /// Comma-separated item group IDs gathered by PreAction from the roots of
        /// OA_ItemGroupIDBeforeUpdate. When it is not empty, it limits the view rows, the entry
        /// queries and the rows kept by CheckResource.
        /// </summary>
        private string OA_ItemGroupIDForCalculateResources = "";
        /// <summary>
        /// Comma-separated item group IDs given to CheckResources. PreAction splits this list and
        /// finds the root of each ID.
        /// </summary>
        private string OA_ItemGroupIDBeforeUpdate = "";

        /// <summary>
        /// Filled by PreAction in resource mode from the first row of each lookup. These names are
        /// only used to build error texts. BudgetName is emptied when no budgeted transaction is
        /// found, which drops the budget line from messages.
        /// </summary>
        string PurchasePlanName = "";
        string CostCentreName = "";
        string BudgetName = "";
        #endregion

        #region     Functions
        /// <summary>
        /// Standard dispose entry: it runs the managed cleanup and tells the runtime that no
        /// finalization is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Drops the references to the result tables and disposes the helper. After this call the
        /// public table fields read as null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                this.Entries = null;
                
                this.AprrovedEntries = null;
                this.EntriesForTurnoverMinus = null;
                this.ModificationEntries = null;
                this.AgreementEntries = null;
                this.EntriesByParent = null;
                this.Statistics = null;

                this.ResultColumns = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }

        /// <summary>
        /// Convenience wrapper that returns a new table filled by ListFillData. The boolean result
        /// is discarded, so a caller learns about failures only through the error list of
        /// pActiveDataBase. Both exclusion IDs default to 0, which means nothing is excluded.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase,
                                        DPCC pDPCC, 
                                            int pExcludeOA_TransactionsID = 0, 
                                            int pExcludeOA_AgreementsID = 0,
                                                int SELECT_TOP_RecordsCount = 0, 
                                                    string Filter_String = "", 
                                                        string SORT_String="",
                                                        int PageNumber = 0)
        {
            DataTable             ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
           
        }
        /// <summary>
        /// Stores the database and creates fresh read slots, then hands the work to ListRefresh.
        /// Calling it again discards the slots of the previous call, so PageCount and RowCount then
        /// describe the new read.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, 
            ref DataTable ListDataTable, 
            GalmeBex.DPCCstruct pDPCCstruct, 
            int pExcludeOA_TransactionsID = 0, 
            int pExcludeOA_AgreementsID = 0,
            int SELECT_TOP_RecordsCount = 0, 
            string Filter_String = "", 
            string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;

            // Five slots: the item group view plus four entry queries, one for each transaction
            // kind used by ListRefresh.
            MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[5];
            WorkingDataTableForList = new DataTable[5];

            // Only slot 0 takes the TOP count and page number, so paging applies to item group
            // rows and not to the entry queries.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Slots 1 to 3 get a table and ID name, while slot 4 gets only the SQL that
            // ListRefresh sets later.
            MySaveDataToDatabaseForList[1].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";

            MySaveDataToDatabaseForList[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabaseForList[2].ID_FieldName = "OA_ManagerialEntriesID";


            MySaveDataToDatabaseForList[3].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabaseForList[3].ID_FieldName = "OA_ManagerialEntriesID";

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID);

        }
        /// <summary>
        /// Runs a full read and calculation with the slots prepared by ListFillData. It normalizes
        /// the ID lists, runs PreAction, builds the five queries, reads them in one call, then
        /// fills, sums, prunes and checks the result table. It returns false on a read failure, a
        /// failed PreAction, a failed resource check, or when ActiveDatabase holds any errors at
        /// the end.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, GalmeBex.DPCCstruct pDPCCstruct, int pExcludeOA_TransactionsID = 0, int pExcludeOA_AgreementsID = 0)
        {
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The ID lists are spliced straight into IN clauses below, so GetSafeIDList first
            // strips every character except digits, commas, minus signs and spaces.
            pDPCCstruct.PurchasePlanIDs = GetSafeIDList(pDPCCstruct.PurchasePlanIDs);
            pDPCCstruct.CostCentreIDs = GetSafeIDList(pDPCCstruct.CostCentreIDs);
            pDPCCstruct.BudgetIDs = GetSafeIDList(pDPCCstruct.BudgetIDs);

            // PreAction must run first. It sets the date range, the transaction type ID, the
            // resource item group list and possibly clears BudgetIDs, and the SQL built next
            // depends on all of these.
            if (!PreAction(ref pDPCCstruct))
                return false;


            // The view SQL, with the result columns added, is wrapped as a derived table named
            // after ViewName. This lets the ORDER BY and the permission filter address it by that
            // alias.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM(" + InsertResultFieldsIntoView(pDPCCstruct) + ") AS [" + ViewName + "] ";
            // Ascending OA_ItemGroupID order is required by the merge scan in FillTurnoverByID,
            // which walks this table and each entry table in step.
            MySaveDataToDatabaseForList[0].ORDERBY_String = "ORDER BY [" + ViewName + "].[OA_ItemGroupID]";


            // The filter text goes through GetViewPermission. Its return value becomes the whole
            // WHERE clause of slot 0.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "0");
            MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "1");
            MySaveDataToDatabaseForList[3].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "2");
            MySaveDataToDatabaseForList[4].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, Filter_String, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, "5");


            // Without the budget accounting licence, an error is logged and slot 0 is forced to
            // match no rows. The entry queries still run, but there are no item group rows for
            // them to land on.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "",
                        OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }


            // One call reads five result sets: the item group view plus the entries with
            // BudgetTransactionType 0, 1, agreement items ("2") and commitments ("5"). Slots 1 to 4
            // become AprrovedEntries, ModificationEntries, AgreementEntries and commitments in that order.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                            ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MSSQLProductVersion))
            {
                // On a failed read, the error is logged and slot 0 is reread with "1=2". Slots 1
                // to 4 are blanked first, so only the view query runs again. Whatever table that
                // second read puts in slot 0 is handed back to the caller, and false is returned.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                        OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                for (int i = 1; i < MySaveDataToDatabaseForList.Length; i++)
                {
                    MySaveDataToDatabaseForList[i].TableName = "";
                    MySaveDataToDatabaseForList[i].SQL_SELECT_String = "";
                }


                // The result of this retry is not checked. The try block below only guards the
                // handover of slot 0.
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                    // сами связи не создаются, не ругаемся, так как сам  WorkingDataTableForList[0] должен выбираться всегда
                }

                return false;
            }

            // The result table is the slot 0 table itself, so every later step edits the table the
            // caller receives.
            ListDataTable = WorkingDataTableForList[0];

            // Removes the added columns from the count. Each period adds three columns per shown
            // value kind, and Agreement and Resource add two per kind. For example, with 4 periods
            // and both kinds, 4 × 6 + 4 = 28 columns are removed. The two flag columns stay in the
            // count.
            BaseTableColumnsCount = ListDataTable.Columns.Count;
            if ((pDPCCstruct.ShowFinanceValues == true) && (pDPCCstruct.ShowStockValues == true))
                BaseTableColumnsCount = ListDataTable.Columns.Count - ResultColumns.Rows.Count * 6 - 4;
            else if ((pDPCCstruct.ShowFinanceValues == true) || (pDPCCstruct.ShowStockValues == true))
                BaseTableColumnsCount = ListDataTable.Columns.Count - ResultColumns.Rows.Count * 3 - 2;
                

        
            // это таблица записей проводок по статусу "Одобрениe."
            AprrovedEntries = WorkingDataTableForList[1];
            // это таблица записей проводок по статусу "Изменение."
            ModificationEntries = WorkingDataTableForList[2];
            // это таблица записей проводок по статусу "Заключён договор."
            AgreementEntries = WorkingDataTableForList[3];



            // Each entry table is merged into the result rows. Slot 4 uses the postfix "Agreement"
            // as well, so commitments are added into the same Agreement columns as agreement
            // items, whatever their date parts.
            FillTurnoverByID(ref ListDataTable,
                pDPCCstruct, "Approved", AprrovedEntries);
            FillTurnoverByID(ref ListDataTable,
                pDPCCstruct, "Modified", ModificationEntries);
            FillTurnoverByID(ref ListDataTable,
                pDPCCstruct, "Agreement", AgreementEntries);
            FillTurnoverByID(ref ListDataTable,
                pDPCCstruct, "Agreement", WorkingDataTableForList[4]);


            // SumUp needs all entry values in place first: it rolls up children into parents and
            // derives Detailed and Resource from the filled columns.
            SumUp(ref ListDataTable, pDPCCstruct);

            // Zero rows are removed only after SumUp. Rows whose HasResult was set during the
            // rollup survive even though they had no entries of their own.
            LastRemoveZeroResults(ref ListDataTable, pDPCCstruct);

            // проверяем избыток ресурса
            if (CalculateResources)
                if (!CheckResource(ref ListDataTable, pDPCCstruct))
                    return false;


            // Commits the deletions made by LastRemoveZeroResults and the value edits, so deleted
            // rows disappear from the table and every remaining row reads as unchanged.
            ListDataTable.AcceptChanges();

            // Any error counted by ActiveDatabase makes the result false, including the 51294
            // entries logged by SumUp's approval check even when no read failed.
            if (ActiveDatabase.ErrorsCount() != 0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Runs one batched lookup read and fills the state the SQL builders need: the transaction
        /// type ID and the plan year range in both modes. In resource mode it also fills the item
        /// group IDs to check, the plan, cost centre and budget names, and possibly clears the
        /// budget filter. On a read failure it rolls back through the helper, logs the error and
        /// returns false.
        /// </summary>
        private bool PreAction(ref GalmeBex.DPCCstruct pDPCCstruct)
        {
            //шаблонные преобразования
            MySaveDataToDatabaseForPreList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[6];
            WorkingDataTableForPreList = new DataTable[6];

            // In normal mode slot 0 loads the field list of the view, ordered by SequenceNumber,
            // which InsertResultFieldsIntoView passes to ConstructSQLForView. Quotes in ViewName
            // are doubled before it is placed in the literal.
            if (!CalculateResources)
            {
                MySaveDataToDatabaseForPreList[0].TableName = "OA_ViewFields";
                MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";

                MySaveDataToDatabaseForPreList[0].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + (ViewName == null ? "" : ViewName.Replace("'", "''")) + "')";
                MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";
            }
            else
            {
                // In resource mode slot 0 instead lists the distinct item groups of the checked
                // transaction. With no transaction the query is built to return nothing.
                if (OA_TransactionsIDForCalculateResources != 0)
                    MySaveDataToDatabaseForPreList[0].SQL_SELECT_String = "SELECT DISTINCT [OA_ItemGroupID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID]=" + OA_TransactionsIDForCalculateResources;
                else
                    MySaveDataToDatabaseForPreList[0].SQL_SELECT_String = "SELECT [OA_ItemGroupID] FROM [OA_ItemGroup] WHERE 1=2";
            }
            // Looks up the transaction type by its fixed GUID. The loop below copies its ID into
            // lOA_TransactionTypesID, which stays empty when no row matches.
            MySaveDataToDatabaseForPreList[1].SQL_SELECT_String = "SELECT [OA_TransactionTypesID],[GUID] FROM [OA_TransactionTypes]  WHERE [GUID]=N'001A7FFF-755E-4408-84ED-6B4B94ED0AE2' ";

            // Slots 2 to 4 fill the plan year range and the names used in error messages. An empty
            // cost centre or budget list becomes "0" so the IN clause stays valid.
            MySaveDataToDatabaseForPreList[2].SQL_SELECT_String = "SELECT [Year],[Name] FROM [OA_PurchasePlan] WHERE [OA_PurchasePlanID] IN (" + pDPCCstruct.PurchasePlanIDs + ")";
            MySaveDataToDatabaseForPreList[3].SQL_SELECT_String = "SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID] IN (" + (pDPCCstruct.CostCentreIDs == "" ? "0" : pDPCCstruct.CostCentreIDs) + ")";
            MySaveDataToDatabaseForPreList[4].SQL_SELECT_String = "SELECT [Name] FROM [OA_Budget] WHERE [OA_BudgetID] IN (" + (string.IsNullOrEmpty(pDPCCstruct.BudgetIDs) ? "0" : pDPCCstruct.BudgetIDs) + ")";
            
            //SqlCeDataAdapter - не поддерживает TOP x PERCENT
            MySaveDataToDatabaseForPreList[5].SQL_SELECT_String = "SELECT TOP " + (ActiveDatabase.isDBCompactEdition ? "(1)" : "1" ) + 
                " [OA_BudgetID] " + 
                " FROM [OA_Transactions] " + 
                    " WHERE [OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]=N'001A7FFF-755E-4408-84ED-6B4B94ED0AE2') " + 
                    " AND [OA_PurchasePlanID] IN (" + pDPCCstruct.PurchasePlanIDs + ") AND [OA_CostCentreID] IN (" + (pDPCCstruct.CostCentreIDs == "" ? "0" : pDPCCstruct.CostCentreIDs) + ")";


            // All six lookups run in one call, so a failure of any of them stops PreAction before
            // any field is updated.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList,
                                            ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MSSQLProductVersion))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                        OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }


            // Both IDs are reset on every run, so a value from an earlier call never carries over
            // when the lookup finds nothing.
            lOA_TransactionTypesID = "";
            lOA_TransactionTypesIDForAgr = "";

            if (WorkingDataTableForPreList[1].Rows.Count != 0)
                foreach (DataRow DR in WorkingDataTableForPreList[1].Rows)
                    if (DR["GUID"].ToString() == "001A7FFF-755E-4408-84ED-6B4B94ED0AE2")
                        lOA_TransactionTypesID = DR["OA_TransactionTypesID"].ToString();




            // The range runs from 1 January of the earliest plan year to 1 January of the year
            // after the latest one. For example, plans for years N and N+2 give a start of 1
            // January N and an end of 1 January N+3. Rows with a null Year are skipped, and with
            // no usable row both dates stay at DateTime.MinValue.
            DateTime StartDate = DateTime.MinValue, EndDate = DateTime.MinValue, TmpDate;
            if (WorkingDataTableForPreList[2].Rows.Count != 0)
                foreach (DataRow DR in WorkingDataTableForPreList[2].Rows)
                {
                    if (!DBNull.Value.Equals(DR["Year"]))
                    {
                        TmpDate = new DateTime(MyDORVOTRO_Tools.GetIntValue(DR["Year"].ToString()), 1, 1);
                        if (StartDate == DateTime.MinValue || TmpDate < StartDate)
                            StartDate = TmpDate;

                        TmpDate = new DateTime(MyDORVOTRO_Tools.GetIntValue(DR["Year"].ToString()) + 1, 1, 1);
                        if (EndDate == DateTime.MinValue || TmpDate > EndDate)
                            EndDate = TmpDate;
                    }
                }

            // The range is written back into the caller's struct through the ref parameter.
            // InsertResultFieldsIntoView uses it to generate the period columns.
            pDPCCstruct.DiapazonStartDate = StartDate;
            pDPCCstruct.DiapazonEndDate = EndDate;


            // под расчет ресурсов не надо
            if (!CalculateResources)
                return true;


            // для каждого элемента классификатора, на который меняется, получаем всех его потомков
            OA_ItemGroupIDForCalculateResources = "";

            // Each ID in the list is mapped to its root item group, and all descendants of that
            // root are gathered into OA_ItemGroupIDForCalculateResources. This means the whole
            // tree of every touched group is checked, not just the groups themselves.
            string[] TmpArr = OA_ItemGroupIDBeforeUpdate.Split(',');
            for (int i = 0; i < TmpArr.Length; i++)
            {
                // Each list entry is converted with GetIntValue before the root lookup.
                int RootID = MyDORVOTRO_Tools.GetRootID("OA_ItemGroup", "OA_ItemGroupID", MyDORVOTRO_Tools.GetIntValue(TmpArr[i]),
                                                    ActiveDatabase.DBCeConnection,  ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                MyDORVOTRO_Tools.GetProgeny(ref OA_ItemGroupIDForCalculateResources, "OA_ItemGroup", "OA_ItemGroupID", RootID.ToString(),
                                                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                    ActiveDatabase.ConnectionTimeout);
            }


            // Only the first row of each lookup supplies a name. With several plans, cost centres
            // or budgets, the messages show just one of them.
            if (WorkingDataTableForPreList[2].Rows.Count != 0)
                PurchasePlanName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForPreList[2].Rows[0]["Name"].ToString());
            if (WorkingDataTableForPreList[3].Rows.Count != 0)
                CostCentreName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForPreList[3].Rows[0]["Name"].ToString());
            if (WorkingDataTableForPreList[4].Rows.Count != 0)
                BudgetName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForPreList[4].Rows[0]["Name"].ToString());

            // When no transaction of the looked-up type exists for the plan and cost centre, or
            // its budget ID is 0, the budget filter, budget name and budget display value are
            // cleared. Queries then ignore the budget and messages omit it.
            if (WorkingDataTableForPreList[5].Rows.Count == 0 || MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForPreList[5].Rows[0][0].ToString()) == 0)
            {
                BudgetName = "";
                pDPCCstruct.BudgetIDs = "";
                pDPCCstruct.BudgetForShow = "";
            }


            return true;
        }
        /// <summary>
        /// Builds the SELECT for the result rows. The added columns are HasResult and
        /// IsApprovedOrModified, then three value columns per period for each shown kind, then
        /// Agreement and Resource for each kind. In normal mode they are appended to the view SQL
        /// built from the field list. In resource mode it selects OA_ItemGroupID, Level and
        /// ParentID from OA_ItemGroup for the groups being checked. Either way ResultColumns is
        /// refilled as a side effect.
        /// </summary>
        private string InsertResultFieldsIntoView(GalmeBex.DPCCstruct pDPCCstruct)
        {
            // The separator decides the column names. With a split, a period described as D gets
            // "D Approved"; with "None" it gets "DApproved".
            ResultFieldsNameSeparator = " ";
            if (pDPCCstruct.DiapazonSplitPeriod.ToString() == "None")
                ResultFieldsNameSeparator = "";

            // Both flag columns are aliases of FieldBoolean, so their start value is whatever that
            // field holds. SetResult and UpdateResult later set them to true.
            string InsertString = ",[" + TableName + "].[FieldBoolean] AS [HasResult],[" + TableName + "].[FieldBoolean] AS [IsApprovedOrModified]";

            Tools MyTools = new Tools();
            // ResultColumns is filled for the chosen split over the plan date range. When
            // GetSplitPeriods fails, no per-period columns are added, but Agreement and Resource
            // still are.
            if (MyTools.GetSplitPeriods(pDPCCstruct.DiapazonSplitPeriod.ToString(), pDPCCstruct.DiapazonStartDate.Date, pDPCCstruct.DiapazonEndDate.Date, ref ResultColumns, false))
            {
                foreach (DataRow dr in ResultColumns.Rows)
                {
                    // For each period and kind there are three columns: Approved and Modified
                    // receive entry sums, and Detailed is computed by UpdateResult. Each starts
                    // from the value of FieldDouble, and the amounts are added to it.
                    if (pDPCCstruct.ShowFinanceValues == true)
                    {
                        InsertString = InsertString + ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + ResultFieldsNameSeparator + "Approved]";
                        InsertString = InsertString + ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + ResultFieldsNameSeparator + "Modified]";
                        // итог = одобренное + исправленное
                        InsertString = InsertString + ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + ResultFieldsNameSeparator + "Detailed]";
                    }
                    if (pDPCCstruct.ShowStockValues == true)
                    {
                        InsertString = InsertString + ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + ResultFieldsNameSeparator + "Approved (quantity)]";
                        InsertString = InsertString + ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + ResultFieldsNameSeparator + "Modified (quantity)]";
                        // итог = одобренное + исправленное
                        InsertString = InsertString + ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + ResultFieldsNameSeparator + "Detailed (quantity)]";
                    }
                }
            }

            // Agreement and Resource are single columns with no period part. Agreement collects
            // every agreement item and commitment regardless of date, and Resource is derived from
            // the period totals.
            if (pDPCCstruct.ShowFinanceValues == true)
                InsertString = InsertString + ",[" + TableName + "].[FieldDouble] AS [Agreement],[" + TableName + "].[FieldDouble] AS [Resource]";
            if (pDPCCstruct.ShowStockValues == true)
                InsertString = InsertString + ",[" + TableName + "].[FieldDouble] AS [Agreement (quantity)],[" + TableName + "].[FieldDouble] AS [Resource (quantity)]";

            // Normal mode delegates the SELECT to ConstructSQLForView, using the field list read
            // in PreAction slot 0.
            if (!CalculateResources)
            {
                return MyDORVOTRO_Tools.ConstructSQLForView(TableName, IDFieldName, WorkingDataTableForPreList[0], 
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, 
                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 
                    InsertString);
            }
            else
            {
                // Resource mode limits the rows to the collected item group trees. When that list
                // is empty, it falls back to the groups that carry entries of the checked
                // transaction.
                if (OA_ItemGroupIDForCalculateResources != "")
                    return "SELECT [OA_ItemGroupID],[Level],[ParentID]" + InsertString + " FROM [OA_ItemGroup] " +
                            "WHERE [OA_ItemGroupID] IN (" + OA_ItemGroupIDForCalculateResources + ")";
                else
                    return "SELECT [OA_ItemGroupID],[Level],[ParentID]" + InsertString + " FROM [OA_ItemGroup] " +
                            "WHERE [OA_ItemGroupID] IN (SELECT [OA_ItemGroupID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID]=" + OA_TransactionsIDForCalculateResources + ")";
            }
        }
        /// <summary>
        /// Rolls values up the hierarchy in one bottom-up pass. For every row with HasResult, mode
        /// 2 first computes that row's Detailed and Resource, then mode 1 adds its Approved,
        /// Modified and Agreement values into its parent and marks the parent with HasResult. When
        /// the parent is reached later, its own mode 2 pass sees the summed values. For example,
        /// children with Approved 100 and with Approved 40 and Modified 10 give the parent Approved
        /// 140, Modified 10 and Detailed 150.
        /// </summary>
        private void SumUp(ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct)
        {
            ListDataTable.CaseSensitive = true;
            // Rows.Find needs a primary key. It is set only for this pass and removed again at the
            // end.
            ListDataTable.PrimaryKey = new DataColumn[] { ListDataTable.Columns["OA_ItemGroupID"] };

            DataRow DR_Parent = null;
            DataRow CurrRow = null;

            // Sorting by Level and then ParentID keeps siblings next to each other. Totals reach
            // the top only if every child has a larger Level than its parent, because a parent's
            // mode 2 pass must come after all of its children in the reversed order.
            DataRow[] drs = ListDataTable.Select("", "[Level],[ParentID]");
            bool ApprovedOrModified = false;
            int ParentID = -1;
            // Walking the array backwards visits the highest Level first. HasResult is read at
            // visit time, so a parent marked by its children during this loop is picked up when it
            // comes up.
            for (int i = drs.Length - 1; i >= 0; i--)
            {
                CurrRow = drs[i];
                if (MyDORVOTRO_Tools.GetBooleanValue(CurrRow["HasResult"].ToString()))
                {
                    // выводим итоги
                    UpdateResult(pDPCCstruct, CurrRow, CurrRow, 2);

                    // The parent row is looked up only when ParentID changes. Since siblings are
                    // adjacent, this means one Find per sibling group. A ParentID of 0 matches no
                    // row unless some item group has ID 0, so roots add into nothing.
                    if (ParentID != MyDORVOTRO_Tools.GetIntValue(CurrRow["ParentID"].ToString()))
                    {
                        DR_Parent = ListDataTable.Rows.Find(CurrRow["ParentID"].ToString());
                        ParentID = MyDORVOTRO_Tools.GetIntValue(CurrRow["ParentID"].ToString());
                    }

                    // A root gets no mode 1 call, so its values stay as computed in its own mode 2
                    // pass.
                    if (DR_Parent != null)
                        UpdateResult(pDPCCstruct, DR_Parent, CurrRow, 1);

                    CheckApprovedCodeExistance(CurrRow, ref ApprovedOrModified);
                }
            }


            // Setting a primary key makes its column reject nulls. Once the key is removed,
            // AllowDBNull is set back to true.
            ListDataTable.PrimaryKey = null;
            ListDataTable.Columns["OA_ItemGroupID"].AllowDBNull = true;
        }
        /// <summary>
        /// In bottom-up order, any approved or modified non-root row sets the flag. When a root row
        /// (ParentID 0) is reached, error 51294 is logged if the root itself, whose flag already
        /// carries the approvals rolled up from its own descendants, is not approved or modified.
        /// The flag is then cleared for the next root.
        /// </summary>
        private void CheckApprovedCodeExistance(DataRow CurrRow, ref bool ApprovedOrModified)
        {
            if (MyDORVOTRO_Tools.GetIntValue(CurrRow["ParentID"].ToString()) == 0)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(CurrRow["IsApprovedOrModified"].ToString()))
                {
                    // The message lists the plan, the budget line only when a budget name is
                    // known, the cost centre and the item group's code and name. The names are
                    // filled only by PreAction in resource mode, so in normal mode they keep their
                    // initial empty values.
                    ActiveDatabase.ErrorAdd(51294, "", "\n<T>Purchase plan</T> [" + PurchasePlanName + 
                                                            "]\n" + (BudgetName != "" ? "<T>Budget</T> [" + BudgetName + "]\n" : "") + 
                                                            "<T>Cost centre</T> [" + CostCentreName +"]\n" + GetOAItemGroupCodeAndName(CurrRow["OA_ItemGroupID"].ToString()),
                                                "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ChechResource", "JaldaDor");
                }
                ApprovedOrModified = false;
            }
            else
            {
                if (MyDORVOTRO_Tools.GetBooleanValue(CurrRow["IsApprovedOrModified"].ToString()))
                {
                    ApprovedOrModified = true;
                }
            }
        }
        /// <summary>
        /// Merges the entry table into the result rows, which are assumed sorted ascending by
        /// OA_ItemGroupID, as are the entries. Each result row resumes scanning from the last entry
        /// index reached. Matching entries are applied, and the scan stops at the first larger ID.
        /// For example, with rows 3, 5, 9 and entries 3, 3, 7, 9: row 3 takes the first two entries
        /// and stops at 7, row 5 stops at 7 at once, and row 9 passes 7 and takes the last entry.
        /// Entry 7 has no row and is dropped.
        /// </summary>
        private void FillTurnoverByID(ref DataTable ListDataTable,
            GalmeBex.DPCCstruct pDPCCstruct, string DescriptionNamePostFix, DataTable pEntriesForTurnover)
        {
            int CycleLastIndex = 0;

            // по этим таблицам пробегаем в цикле
            // OA_ItemGroupID у них должны быть по возрастанию отсортированы

            foreach (DataRow ListDataRow in ListDataTable.Rows)
            {
                int CurrentOA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(ListDataRow["OA_ItemGroupID"].ToString());

                for (int j = CycleLastIndex; j < pEntriesForTurnover.Rows.Count; j++)
                {
                    // это нужно для того, чтобы начинать цикл не проверяя выполнение условий на проводки, что были до текущей проведённой проводки
                    CycleLastIndex = j;
                    DataRow ETDataRow = pEntriesForTurnover.Rows[j];

                    int EntryOA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(ETDataRow["OA_ItemGroupID"].ToString());
                    if (CurrentOA_ItemGroupID == EntryOA_ItemGroupID)
                    {
                        SetResult(pDPCCstruct, ListDataRow, ETDataRow, DescriptionNamePostFix);
                    }
                    else if (CurrentOA_ItemGroupID < EntryOA_ItemGroupID)
                        break;
                }
            }
        }
        /// <summary>
        /// Mode 1 adds the child's Approved, Modified and Agreement values, per period and for each
        /// shown kind, into DR_Parent and copies a true IsApprovedOrModified upward. Mode 2 works
        /// on one row: it computes each Detailed as Approved plus Modified and totals them across
        /// periods. When the row is approved or modified, it sets Resource to that total minus
        /// Agreement. Every sum is rounded to 8 decimal places, and any exception stops the update
        /// without setting HasResult.
        /// </summary>
        private void UpdateResult(GalmeBex.DPCCstruct pDPCCstruct, DataRow DR_Parent, DataRow DR_Progeny, int IsEntrySumparentOrBalance)
        {
            try
            {
                // теоретически можно использовать рекурсивный алгоритм, но он сильно комплектнее, так как разыскивать итоги придется по линейке
                double Detailed_Amount = 0.0;
                double Detailed_Quantity = 0.0;

                // The "None" branch reads plain column names such as "Approved". The other
                // branches build names from each period's Description, a space and the suffix.
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        // Mode 1 leaves Detailed and Resource of the parent untouched. Those
                        // columns are recomputed from the summed values when the parent itself
                        // gets its mode 2 call.
                        if (IsEntrySumparentOrBalance == 1)
                        {
                            if (pDPCCstruct.ShowFinanceValues == true)
                            {
                                DR_Parent["Approved"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Approved"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny["Approved"].ToString(), 8), 8);
                                DR_Parent["Modified"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Modified"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny["Modified"].ToString(), 8), 8);

                                if (MyDORVOTRO_Tools.GetBooleanValue(DR_Progeny["IsApprovedOrModified"].ToString()))
                                    DR_Parent["IsApprovedOrModified"] = true;
                            }
                            if (pDPCCstruct.ShowStockValues == true)
                            {
                                DR_Parent["Approved (quantity)"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Approved (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny["Approved (quantity)"].ToString(), 8), 8);
                                DR_Parent["Modified (quantity)"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Modified (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny["Modified (quantity)"].ToString(), 8), 8);

                                if (MyDORVOTRO_Tools.GetBooleanValue(DR_Progeny["IsApprovedOrModified"].ToString()))
                                    DR_Parent["IsApprovedOrModified"] = true;
                            }
                        }
                        else if (IsEntrySumparentOrBalance == 2)
                        {
                            if (pDPCCstruct.ShowFinanceValues == true)
                            {
                                // Detailed is rebuilt from the row's current Approved and Modified
                                // values, so repeated mode 2 calls give the same result instead of
                                // adding up.
                                DR_Parent["Detailed"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Approved"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Modified"].ToString(), 8), 8);
                                Detailed_Amount += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Detailed"].ToString(), 8), 8);
                            }
                            if (pDPCCstruct.ShowStockValues == true)
                            {
                                DR_Parent["Detailed (quantity)"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Approved (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Modified (quantity)"].ToString(), 8), 8);
                                Detailed_Quantity += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Detailed (quantity)"].ToString(), 8), 8);
                            }
                        }
                        break;
                    default:

                        // The totals start from zero here as well, so Resource always reflects
                        // only the periods of this call.
                        Detailed_Amount = 0.0;
                        Detailed_Quantity = 0.0;

                        foreach (DataRow DR in ResultColumns.Rows)
                        {
                            if (IsEntrySumparentOrBalance == 1)
                            {
                                if (pDPCCstruct.ShowFinanceValues == true)
                                {
                                    DR_Parent[DR["Description"].ToString() + " Approved"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Approved"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny[DR["Description"].ToString() + " Approved"].ToString(), 8), 8);

                                    DR_Parent[DR["Description"].ToString() + " Modified"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Modified"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny[DR["Description"].ToString() + " Modified"].ToString(), 8), 8);

                                    if (MyDORVOTRO_Tools.GetBooleanValue(DR_Progeny["IsApprovedOrModified"].ToString()))
                                        DR_Parent["IsApprovedOrModified"] = true;
                                }
                                if (pDPCCstruct.ShowStockValues == true)
                                {
                                    DR_Parent[DR["Description"].ToString() + " Approved (quantity)"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Approved (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny[DR["Description"].ToString() + " Approved (quantity)"].ToString(), 8), 8);

                                    DR_Parent[DR["Description"].ToString() + " Modified (quantity)"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Modified (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny[DR["Description"].ToString() + " Modified (quantity)"].ToString(), 8), 8);

                                    if (MyDORVOTRO_Tools.GetBooleanValue(DR_Progeny["IsApprovedOrModified"].ToString()))
                                        DR_Parent["IsApprovedOrModified"] = true;
                                }
                            }
                            else if (IsEntrySumparentOrBalance == 2)
                            {
                                if (pDPCCstruct.ShowFinanceValues == true)
                                {
                                    DR_Parent[DR["Description"].ToString() + " Detailed"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Approved"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Modified"].ToString(), 8), 8);
                                    Detailed_Amount += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Detailed"].ToString(), 8), 8);
                                }
                                if (pDPCCstruct.ShowStockValues == true)
                                {
                                    DR_Parent[DR["Description"].ToString() + " Detailed (quantity)"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Approved (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Modified (quantity)"].ToString(), 8), 8);
                                    Detailed_Quantity += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[DR["Description"].ToString() + " Detailed (quantity)"].ToString(), 8), 8);
                                }
                            }
                        }
                        break;
                }

                if (IsEntrySumparentOrBalance == 1)
                {
                    if (pDPCCstruct.ShowFinanceValues == true)
                    {
                        DR_Parent["Agreement"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Agreement"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny["Agreement"].ToString(), 8), 8);
                    }
                    if (pDPCCstruct.ShowStockValues == true)
                    {
                        DR_Parent["Agreement (quantity)"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Agreement (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Progeny["Agreement (quantity)"].ToString(), 8), 8);
                    }
                }
                else if (IsEntrySumparentOrBalance == 2)
                {
                    // Resource is written only for rows flagged as approved or modified. Other
                    // rows keep their starting value. For example, Detailed totals of 80 and 50
                    // with Agreement 120 give a Resource of 10.
                    if ((pDPCCstruct.ShowFinanceValues == true) && (MyDORVOTRO_Tools.GetBooleanValue(DR_Parent["IsApprovedOrModified"].ToString())))
                    {
                        DR_Parent["Resource"] = Math.Round(Detailed_Amount - MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Agreement"].ToString(), 8), 8);
                    }
                    if ((pDPCCstruct.ShowStockValues == true) && (MyDORVOTRO_Tools.GetBooleanValue(DR_Parent["IsApprovedOrModified"].ToString())))
                    {
                        DR_Parent["Resource (quantity)"] = Math.Round(Detailed_Quantity - MyDORVOTRO_Tools.GetDoubleValue(DR_Parent["Agreement (quantity)"].ToString(), 8), 8);
                    }
                }

                // Marks the row as carrying values. SumUp relies on this to roll a parent up
                // later, and LastRemoveZeroResults relies on it to keep the row.
                DR_Parent["HasResult"] = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds one grouped entry row into a result row. Agreement values go into the single
        /// Agreement columns. Approved and Modified values go into the period column chosen by the
        /// entry's date parts, or into the plain column when there is no split. The row is then
        /// marked with HasResult, and with IsApprovedOrModified for approvals and modifications. A
        /// missing column throws, and the catch drops the whole entry, including the flags.
        /// </summary>
        private void SetResult(GalmeBex.DPCCstruct pDPCCstruct, DataRow DR_ManEntr, DataRow DR_Entries, string DescriptionNamePostFix)
        {
            try
            {
                // Agreement rows, whether items or commitments, ignore the split and any date
                // parts, so all of them add into one column for the item group.
                if (DescriptionNamePostFix == "Agreement")
                {
                    if (pDPCCstruct.ShowFinanceValues == true)
                    {
                        DR_ManEntr[DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[DescriptionNamePostFix].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
                    }
                    if (pDPCCstruct.ShowStockValues == true)
                    {
                        DR_ManEntr[DescriptionNamePostFix + " (quantity)"] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[DescriptionNamePostFix + " (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Quantity"].ToString(), 8);
                    }
                }
                else
                {
                    int year = 0, month = 0, day = 0;
                    DateTime entryDate;

                    // The value kinds written depend on ShowFinanceValues and ShowStockValues,
                    // which must match the flags used to build the SELECT. Otherwise the Amount or
                    // Quantity cell read here would be missing.
                    switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                    {
                        case "None":
                            if (pDPCCstruct.ShowFinanceValues == true)
                            {
                                DR_ManEntr[DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[DescriptionNamePostFix].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
                            }
                            if (pDPCCstruct.ShowStockValues == true)
                            {
                                DR_ManEntr[DescriptionNamePostFix + " (quantity)"] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[DescriptionNamePostFix + " (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Quantity"].ToString(), 8);
                            }
                            break;
                        case "Day":
                        case "FiveDay":
                        case "Week":
                        case "TenDay":
                            year = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            month = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());
                            day = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionDay"].ToString());

                            // Day-based splits rebuild the entry date from its year, month and day
                            // parts. A part that does not form a valid date throws, and the entry
                            // is dropped.
                            entryDate = new DateTime(year, month, day);
                            // The first period with FromDate ≤ date < ToDate receives the amount.
                            // The end is exclusive, so a date equal to one period's ToDate falls
                            // into the next period.
                            foreach (DataRow DR in ResultColumns.Rows)
                                if (entryDate >= MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DR["FromDate"], true) && entryDate < MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DR["ToDate"], true))
                                {
                                    if (pDPCCstruct.ShowFinanceValues == true)
                                    {
                                        DR_ManEntr[DR["Description"].ToString() + " " + DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[DR["Description"].ToString() + " " + DescriptionNamePostFix].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
                                    }
                                    if (pDPCCstruct.ShowStockValues == true)
                                    {
                                        DR_ManEntr[DR["Description"].ToString() + " " + DescriptionNamePostFix + " (quantity)"] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[DR["Description"].ToString() + " " + DescriptionNamePostFix + " (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Quantity"].ToString(), 8);
                                    }
                                    break;
                                }
                            break;
                        case "Month":

                            year = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            month = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());

                            if (pDPCCstruct.ShowFinanceValues == true)
                            {
                                // The column name is the year, a dot and the two-digit month, for
                                // example "Y.03 Approved" for month 3 of year Y. It must match a
                                // period Description exactly, or the write throws and is skipped.
                                DR_ManEntr[year.ToString() + "." + month.ToString("00") + " " + DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[year.ToString() + "." + month.ToString("00") + " " + DescriptionNamePostFix].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
                            }
                            if (pDPCCstruct.ShowStockValues == true)
                            {
                                DR_ManEntr[year.ToString() + "." + month.ToString("00") + " " + DescriptionNamePostFix + " (quantity)"] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[year.ToString() + "." + month.ToString("00") + " " + DescriptionNamePostFix + " (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Quantity"].ToString(), 8);
                            }
                            break;
                        case "Quarter":

                            year = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            month = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionQuarter"].ToString());

                            if (pDPCCstruct.ShowFinanceValues == true)
                            {
                                // The quarter number is not padded, so quarter 3 of year Y writes
                                // to "Y.3 Modified".
                                DR_ManEntr[year.ToString() + "." + month.ToString() + " " + DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[year.ToString() + "." + month.ToString() + " " + DescriptionNamePostFix].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);

                            }
                            if (pDPCCstruct.ShowStockValues == true)
                            {
                                DR_ManEntr[year.ToString() + "." + month.ToString() + " " + DescriptionNamePostFix + " (quantity)"] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[year.ToString() + "." + month.ToString() + " " + DescriptionNamePostFix + " (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Quantity"].ToString(), 8);
                            }
                            break;
                        case "Year":
                            year = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());

                            if (pDPCCstruct.ShowFinanceValues == true)
                            {
                                // For a yearly split the column name is the year followed by a
                                // space and the suffix.
                                DR_ManEntr[year.ToString() + " " + DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[year.ToString() + " " + DescriptionNamePostFix].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
                            }

                            if (pDPCCstruct.ShowStockValues == true)
                            {
                                DR_ManEntr[year.ToString() + " " + DescriptionNamePostFix + " (quantity)"] = MyDORVOTRO_Tools.GetDoubleValue(DR_ManEntr[year.ToString() + " " + DescriptionNamePostFix + " (quantity)"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Quantity"].ToString(), 8);
                            }

                            break;
                    }
                }
                // This is reached only when every write above succeeded, because an exception
                // jumps straight to the catch.
                DR_ManEntr["HasResult"] = true;
                if (DescriptionNamePostFix == "Approved" || DescriptionNamePostFix == "Modified")
                    DR_ManEntr["IsApprovedOrModified"] = true;
            }
            catch
            {
                // вдруг записей не окажется, при условии о возложенных обязнностях по проверки их наличия. при таком условии вряд-ли что будет, но все же.
            }
        }

        /// <summary>
        /// PurchasePlanTransactionType "0" and "1" read managerial entries filtered by
        /// BudgetTransactionType. "2" reads agreement items grouped by OA_ItemGroupIDCommitment
        /// with no date split. "3" and "4" select reverse or non-reverse agreement entries, and the
        /// SELECT list is not built for them here. "5" reads the commitments (BudgetTransactionType 2)
        /// by OA_ItemGroupIDCommitment.
        /// </summary>
        private string ConstrucesEntriesSELECTForTurnover(GalmeBex.DPCCstruct pDPCCstruct,
                                                            string  Filter, 
                                                                int     pExcludeOA_TransactionsID, 
                                                                int     pExcludeOA_AgreementsID, 
                                                                string PurchasePlanTransactionType)
        {
            string s = "";
            // Types 3 and 4 get no SELECT list here, so their query starts directly with the date
            // parts or FROM.
            if (PurchasePlanTransactionType != "3" && PurchasePlanTransactionType != "4")
            {
                // Types 2 and 5 report OA_ItemGroupIDCommitment under the name OA_ItemGroupID, so
                // FillTurnoverByID matches them to result rows by the commitment group. The SUM
                // columns appear only for the shown value kinds.
                if (PurchasePlanTransactionType == "2" || PurchasePlanTransactionType == "5")
                    s = "SELECT " + (pDPCCstruct.ShowFinanceValues == true ? "SUM(E.Amount) AS [Amount]," : "") + (pDPCCstruct.ShowStockValues == true ? "SUM(E.Quantity) AS [Quantity]," : "") + "[E].[OA_ItemGroupIDCommitment] AS [OA_ItemGroupID]";
                else
                    s = "SELECT " + (pDPCCstruct.ShowFinanceValues == true ? "SUM(E.Amount) AS [Amount]," : "") + (pDPCCstruct.ShowStockValues == true ? "SUM(E.Quantity) AS [Quantity]," : "") + "[E].[OA_ItemGroupID] AS [OA_ItemGroupID]";
            }

            // Agreement items have no transaction date, so the date field is cleared for type 2,
            // and no date parts are produced for it below.
            string DateField = "[T].[TransactionDate]";
            if (PurchasePlanTransactionType == "2")
                DateField = "";


            // The date parts added here must match the split that SetResult reads. Type 5 gets
            // them as well, but SetResult uses the Agreement branch for it and ignores them. Each
            // period row of type 5 is still summed into Agreement; for example, commitments of 30
            // and 20 in two months give 50.
            if (PurchasePlanTransactionType != "2")
            {
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        break;
                    case "Day":
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        s = s + ",DatePart(Year , " + DateField + ") AS [TransactionYear], DatePart(Month , " + DateField + ") AS [TransactionMonth], DatePart(Day , " + DateField + ") AS [TransactionDay]";
                        break;
                    case "Month":
                        s = s + ",DatePart(Year , " + DateField + ") AS [TransactionYear], DatePart(Month , " + DateField + ") AS [TransactionMonth]";
                        break;
                    case "Quarter":
                        s = s + ",DatePart(Year , " + DateField + ") AS [TransactionYear], DatePart(Quarter , " + DateField + ") AS [TransactionQuarter]";
                        break;
                    case "Year":
                        s = s + ",DatePart(Year , " + DateField + ") AS [TransactionYear]";
                        break;
                }
            }

            if (PurchasePlanTransactionType == "3" || PurchasePlanTransactionType == "4")
            {
                s = s + " FROM [OA_Transactions] AS [T] RIGHT JOIN " +
                   "   ([OA_Transactions] AS [P] RIGHT JOIN " +
                   "   ([OA_ManagerialEntries] AS [M] RIGHT JOIN " +
                   "   [OA_Entries] AS [E] " +
                   "    ON [M].[OA_ManagerialEntriesID]=[E].[OA_ManagerialEntriesIDAgreement]) " +
                   "  ON [P].[OA_TransactionsID]=[M].[OA_TransactionsID]) " +
                   "  ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID] ";
            }
            else if (PurchasePlanTransactionType == "2")
            {
                // Agreement items are read from OA_AgreementItems with their agreement joined. The
                // RIGHT JOIN keeps every item even when no agreement row matches.
                s = s + " FROM [OA_Agreements] AS [T] RIGHT JOIN " +
                   "   [OA_AgreementItems] AS [E] " +
                   "    ON [T].[OA_AgreementsID] = [E].[OA_AgreementsID] ";
            }
            else
            {
                // Types 0, 1 and 5 read managerial entries joined to their transactions.
                // Transaction fields such as the date, Delay, type and budget come from the T
                // alias.
                s = s + " FROM [OA_Transactions] AS [T] RIGHT JOIN [OA_ManagerialEntries] AS [E] " +
                   " ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]";
            }


            // With no plan list the clause starts with "1=1", so the fragments from
            // ConstructEntriesWHERE can all begin with AND. Otherwise the plan condition takes
            // that place: on E for agreement items and on T for the others.
            s = s + " WHERE " + (pDPCCstruct.PurchasePlanIDs == "" ? "1=1" : "");
            if (pDPCCstruct.PurchasePlanIDs != "")
            {
                if (PurchasePlanTransactionType == "3" || PurchasePlanTransactionType == "4")
                {
                    s = s + " [P].[OA_PurchasePlanID] IN (" + pDPCCstruct.PurchasePlanIDs + ") ";
                }

                if (PurchasePlanTransactionType == "2")
                {
                    s = s + " [E].[OA_PurchasePlanID] IN (" + pDPCCstruct.PurchasePlanIDs + ") ";
                }
                else
                {
                    s = s + " [T].[OA_PurchasePlanID] IN (" + pDPCCstruct.PurchasePlanIDs + ") ";
                }
            }

            // All remaining filters come from ConstructEntriesWHERE as AND fragments.
            s = s + ConstructEntriesWHERE(pDPCCstruct, pExcludeOA_TransactionsID, pExcludeOA_AgreementsID, PurchasePlanTransactionType);


            // The GROUP BY column is the same one that the SELECT aliases as OA_ItemGroupID, so
            // each query gives one summed row per item group.
            if (PurchasePlanTransactionType == "3" || PurchasePlanTransactionType == "4")
            {
                s = s + " GROUP BY [M].[OA_ItemGroupIDCommitment]";
            }
            else if (PurchasePlanTransactionType == "2" || PurchasePlanTransactionType == "5")
            {
                s = s + " GROUP BY [E].[OA_ItemGroupIDCommitment]";
            }
            else
            {
                s = s + " GROUP BY [E].[OA_ItemGroupID]";
            }


            // Each date part that appears in the SELECT list is repeated in GROUP BY, as SQL
            // requires for non-aggregated columns. This yields one row per item group and period.
            if (PurchasePlanTransactionType != "2")
            {
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        break;
                    case "Day":
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        s = s + ",DatePart(Year , " + DateField + "), DatePart(Month , " + DateField + "), DatePart(Day , " + DateField + ")";
                        break;
                    case "Month":
                        s = s + ",DatePart(Year , " + DateField + "), DatePart(Month , " + DateField + ")";
                        break;
                    case "Quarter":
                        s = s + ",DatePart(Year , " + DateField + "), DatePart(Quarter , " + DateField + ")";
                        break;
                    case "Year":
                        s = s + ",DatePart(Year , " + DateField + ")";
                        break;
                }
            }


            // Ordering ascending by item group is what FillTurnoverByID's merge scan requires.
            if (PurchasePlanTransactionType == "3" || PurchasePlanTransactionType == "4")
            {
                s = s + " ORDER BY [M].[OA_ItemGroupIDCommitment]";
            }
            else if (PurchasePlanTransactionType == "2" || PurchasePlanTransactionType == "5")
            {
                s = s + " ORDER BY [E].[OA_ItemGroupIDCommitment]";
            }
            else
            {
                s = s + " ORDER BY [E].[OA_ItemGroupID]";
            }

            // Within an item group, rows are further ordered by the aliased date parts.
            if (PurchasePlanTransactionType != "2")
            {
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        break;
                    case "Day":
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        s = s + ",[TransactionYear],[TransactionMonth],[TransactionDay]";
                        break;
                    case "Month":
                        s = s + ",[TransactionYear],[TransactionMonth]";
                        break;
                    case "Quarter":
                        s = s + ",[TransactionYear],[TransactionQuarter]";
                        break;
                    case "Year":
                        s = s + ",[TransactionYear]";
                        break;
                }
            }

            return s;
        }
        /// <summary>
        /// Returns AND fragments only. Non-agreement queries always get Delay=0 and the transaction
        /// type from PreAction, plus a BudgetTransactionType: "5" maps to 2, while "0" and "1" are
        /// used as they are. Cost centre and budget filters apply only to non-empty lists, and a
        /// budget list of "0" counts as empty. In resource mode the entries are limited to the
        /// collected item groups. An exclusion ID of 0 excludes nothing.
        /// </summary>
        private string ConstructEntriesWHERE(GalmeBex.DPCCstruct pDPCCstruct, int pExcludeOA_TransactionsID, int pExcludeOA_AgreementsID, string PurchasePlanTransactionType)
        {
            string s = "";

            if (PurchasePlanTransactionType != "2")
                s = s + " AND [T].[Delay]=0 AND [T].[OA_TransactionTypesID]=" + lOA_TransactionTypesID;

            if (PurchasePlanTransactionType == "3")
                s = s + " AND [E].[IsReverseEntry]=0";
            else if (PurchasePlanTransactionType == "4")
                s = s + " AND [E].[IsReverseEntry]<>0";
            else if (PurchasePlanTransactionType != "2")
                s = s + " AND [T].[BudgetTransactionType]=" + (PurchasePlanTransactionType == "5" ? "2" : PurchasePlanTransactionType);

            // Agreement items get no cost centre filter. Only transaction-based queries filter by
            // cost centre.
            if (PurchasePlanTransactionType != "2")
                s = s + (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "" ? " AND [T].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")" : "");

            // The budget is read from the agreement item for type 2 and from the transaction for
            // the other types.
            if (PurchasePlanTransactionType == "2")
                s = s + (pDPCCstruct.BudgetIDs != "" && pDPCCstruct.BudgetIDs != "0" ? " AND [E].[OA_BudgetID] IN (" + pDPCCstruct.BudgetIDs + ")" : "");
            else
                s = s + (pDPCCstruct.BudgetIDs != "" && pDPCCstruct.BudgetIDs != "0" ? " AND [T].[OA_BudgetID] IN (" + pDPCCstruct.BudgetIDs + ")" : "");


            // This limit uses E.OA_ItemGroupID for every type, including the types that group by
            // OA_ItemGroupIDCommitment.
            if (CalculateResources && OA_ItemGroupIDForCalculateResources != "")
                s = s + " AND [E].[OA_ItemGroupID] IN (" + OA_ItemGroupIDForCalculateResources + ")";

            // Agreement items are excluded by agreement ID and other entries by transaction ID, so
            // the amounts of the document being checked can be left out.
            if (PurchasePlanTransactionType == "2")
            {
                if (pExcludeOA_AgreementsID != 0)
                    s = s + " AND [E].[OA_AgreementsID]<>" + pExcludeOA_AgreementsID;
            }
            else
            {
                if (pExcludeOA_TransactionsID != 0)
                    s = s + " AND [E].[OA_TransactionsID]<>" + pExcludeOA_TransactionsID;
            }

            return s;
        }

        /// <summary>
        /// Marks every row whose HasResult is not true as deleted unless zero results are
        /// requested. It walks the rows backwards. The rows leave the table at the AcceptChanges in
        /// ListRefresh.
        /// </summary>
        private void LastRemoveZeroResults(ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct)
        {
            if (pDPCCstruct.ShowZeroResults)
                return;
            // строки развернутых записей нужны для построения корректой иерархии, нельзя при построении иерархии сразу вырезать строки нулевых итогов
            for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
                if (!MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString()))
                    ListDataTable.Rows[i].Delete();
        }
        /// <summary>
        /// Runs in resource mode after SumUp. It removes rows outside the collected item group
        /// trees, then logs error 51294 for each row whose Resource is negative. In a split it
        /// checks each period's " Resource" column and logs at most one error per row. It returns
        /// false when any error was logged, and an exception on a row is swallowed so that row
        /// counts as passing.
        /// </summary>
        private bool CheckResource(ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct)
        {
            bool ret = true;

            if (OA_ItemGroupIDForCalculateResources != "")
            {
                // DataTable.Select accepts the comma-separated ID list as an IN list. The matching
                // rows are marked deleted here.
                foreach (DataRow TmpDR in ListDataTable.Select("[OA_ItemGroupID] NOT IN (" + OA_ItemGroupIDForCalculateResources + ")"))
                    TmpDR.Delete();
            }

            // Reading the fields of a row still marked Deleted throws. Accepting the changes first
            // removes those rows before the loop reads each remaining row.
            ListDataTable.AcceptChanges();

            foreach (DataRow DR in ListDataTable.Rows)
            {
                try
                {
                    switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                    {
                        case "None":
                        {
                            // A negative Resource means the approved and modified total is below
                            // the agreements and commitments. For example, a Detailed total of 100
                            // against an Agreement of 130 gives -30.
                            if (MyDORVOTRO_Tools.GetDoubleValue(DR["Resource"].ToString(), 8) < 0)
                            {
                                ActiveDatabase.ErrorAdd(51294, "", "<T>Resource</T> [" + DR["Resource"].ToString() + "]" +
                                                                    "\n<T>Purchase plan</T> [" + PurchasePlanName +
                                                                    "]\n" + (BudgetName != "" ? "<T>Budget</T> [" + BudgetName + "]\n" : "") +
                                                                    "<T>Cost centre</T> [" + CostCentreName + 
                                                                    "]\n" + GetOAItemGroupCodeAndName(DR["OA_ItemGroupID"].ToString()),
                                                "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, 
                                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), 
                                                        GetType().Name, "ChechResource", "JaldaDor");
                                    
                                ret = false;
                            }
                            break;
                        }
                        default:
                        {
                            // The period Description is added to the message, so it shows which
                            // period went negative.
                            foreach (DataRow DR2 in ResultColumns.Rows)
                            {
                                if (MyDORVOTRO_Tools.GetDoubleValue(DR[DR2["Description"].ToString() +" Resource"].ToString(), 8) < 0)
                                {
                                    ActiveDatabase.ErrorAdd(51294, "", "<T>Resource</T> [" + DR[DR2["Description"].ToString() + " Resource"].ToString() + "]" + 
                                                                        "\n<T>Purchase plan</T> [" + PurchasePlanName + 
                                                                        "]\n" + (BudgetName != "" ? "<T>Budget</T> [" + BudgetName + "]\n" : "") +
                                                                        "<T>Cost centre</T> [" + CostCentreName + 
                                                                        "]\n" + DR2["Description"].ToString() + 
                                                                        "\n" + GetOAItemGroupCodeAndName(DR["OA_ItemGroupID"].ToString()),
                                                    "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), 
                                                            GetType().Name, "ChechResource", "JaldaDor");

                                    ret = false;
                                    // The break leaves only the period loop, so the scan continues
                                    // with the next row.
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
                catch
                {
                }
            }

            return ret;
        }
        #endregion



        /// <summary>
        /// Returns the item group's code and name for error messages, or an empty string when no
        /// row is found.
        /// </summary>
        private string GetOAItemGroupCodeAndName(string pOA_ItemGroupID)
        {
            string ret = "";
            DataTable GetDataTable = new DataTable();
            // The ID is converted to an integer before it is placed in the SQL, so only a number
            // reaches the query.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_ItemGroup] WHERE [OA_ItemGroupID]=" + MyDORVOTRO_Tools.GetIntValue(pOA_ItemGroupID).ToString(), GetDataTable,
                ActiveDatabase.DBCeConnection,  ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (GetDataTable.Rows.Count != 0)
                ret = "<T>CPV group</T> [" + GetDataTable.Rows[0]["Code"].ToString() + "] " + GetDataTable.Rows[0]["Name"].ToString();

            GetDataTable = null;

            return ret;
        }

        /// <summary>
        /// Keeps only digits, commas, minus signs and spaces; for example "12, 7;x" becomes "12,
        /// 7". A null or empty input is returned unchanged.
        /// </summary>
        private string GetSafeIDList(string pIDs)
        {
            if (string.IsNullOrEmpty(pIDs))
                return pIDs;

            System.Text.StringBuilder SafeIDs = new System.Text.StringBuilder();
            foreach (char ch in pIDs)
                if ((ch >= '0' && ch <= '9') || ch == ',' || ch == '-' || ch == ' ')
                    SafeIDs.Append(ch);

            return SafeIDs.ToString();
        }

        /// <summary>
        /// Checks the resources of one plan, budget and cost centre after a change to one
        /// transaction. It switches the object into resource mode, runs a full ListFillData with
        /// both value kinds and without zero rows, and returns its result. Each negative resource
        /// is in the error list of pActiveDataBase.
        /// </summary>
        public bool CheckResources(DataBase pActiveDataBase, int OA_PurchasePlanID, int OA_BudgetID, int OA_CostCentreID, int OA_TransactionsID, string pOA_ItemGroupIDBeforeUpdate)
        {
            bool ret = true;

            GalmeBex.DPCCstruct DPCCstruct;
            DPCCstruct   = new GalmeBex.DPCCstruct();

            DPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
            DPCCstruct.PurchasePlanIDs = OA_PurchasePlanID.ToString();
            // A budget ID of 0 becomes "0", which ConstructEntriesWHERE treats as no budget
            // filter.
            DPCCstruct.BudgetIDs = OA_BudgetID.ToString();

            DPCCstruct.ShowZeroResults = false;
            DPCCstruct.ShowStockValues = true;
            DPCCstruct.ShowFinanceValues = true;

            DataTable ListDataTable = new DataTable();
            // These three fields drive PreAction, InsertResultFieldsIntoView,
            // ConstructEntriesWHERE and CheckResource, so they are set before ListFillData runs.
            CalculateResources = true;
            OA_TransactionsIDForCalculateResources = OA_TransactionsID;
            OA_ItemGroupIDBeforeUpdate = pOA_ItemGroupIDBeforeUpdate;

            ret = ListFillData(pActiveDataBase, ref ListDataTable, DPCCstruct, 0, 0, 0, "", "", 0);
            ListDataTable = null;
            // Resource mode is switched off again, so later GetDataTable calls on this instance
            // build the normal view and skip CheckResource.
            CalculateResources = false;
            return ret;
        }

    }
}
