/*
 * Builds a turnover sheet over the chart of accounts: for each account row read from a view it
 * works out start balances, period debit and credit turnovers and closing balances for amount,
 * equivalent, second equivalent and stock. ListFillData sets up three reads: the account view,
 * signed start sums per account, and period turnovers per account. ListRefresh runs those reads,
 * then passes the list table through a fixed chain: statistics setup, per-account filling, filling
 * of parents whose children are absent (through a temporary OA_TreeBranches batch), bottom-up
 * netting and roll-up, and removal of empty rows. The steps share ActiveDatabase, the read specs
 * and ListDataTableDR, so they must run in that order.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. One instance keeps the state of its last refresh: the source tables, the
    /// Statistics totals row and the branch batch key. PageCount, RowCount, Statistics and the
    /// entry tables therefore describe the most recent ListFillData call.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Turnover : IDisposable
    {
        /// <summary>
        /// Helper used for all SQL execution, value parsing and error details; it is disposed
        /// together with this object.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Set by ListFillData. Every later step reads its connections, transactions, license type
        /// and edition flag from here, so ListRefresh cannot run before ListFillData has been
        /// called at least once.
        /// </summary>
        private DataBase ActiveDatabase;
        private bool IsExternalDBTransaction = false;

        /// <summary>
        /// Index of the HasResult column in the view result minus one, set after each successful
        /// read.
        /// </summary>
        public int BaseTableColumnsCount = 0;
        /// <summary>
        /// Three read specifications, filled by ListFillData: slot 0 is the paged account view,
        /// slot 1 the start-balance sums and slot 2 the period turnover sums. Slot 0's WHERE_String
        /// is also reused while building the entry SQL.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Tables filled by ReadDataFromDatabase, one per slot of MySaveDataToDatabaseForList and
        /// in the same order.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter = null;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter = null;
        /// <summary>
        /// Period turnover rows per account, taken from slot 2, with the columns DebitAmount
        /// through CreditStock already split into sides.
        /// </summary>
        private DataTable Entries = new DataTable();     //Detail accounts entries
        private String AllCombineParenIDs;

        /// <summary>
        /// Signed start sums per account (Amount, Equivalent, Equivalent2, Stock), taken from slot
        /// 1 and ordered by account ID.
        /// </summary>
        public DataTable EntriesForBalance = new DataTable();     //Entries
        /// <summary>
        /// Sorted snapshot of the list rows shared by the filling steps. Each step re-selects it
        /// with its own sort order before using it.
        /// </summary>
        private DataRow[] ListDataTableDR;

        /// <summary>
        /// Read only on Compact Edition, where it decides whether the view's WHERE clause is copied
        /// into the entry queries. ListRefresh sets it to false after those queries are built.
        /// </summary>
        public bool FilterIsByAccountsID = false;
        private Tools BO_Tools = new Tools();

        /// <summary>
        /// Per-parent debit and credit sums used by GetTurnsByParent. It is reset and refilled once
        /// for start balances and once for turnovers.
        /// </summary>
        public DataTable EntriesByParent = new DataTable();     //Entries
        /// <summary>
        /// Holds a single row of grand totals over root accounts. SumStatistics copies values by
        /// column name, so every column here must also exist in the list table.
        /// </summary>
        public DataTable Statistics = new DataTable();

        /// <summary>
        /// View, table and key names for the listing. They can be changed before ListFillData,
        /// which copies ViewName and IDFieldName into the read spec.
        /// </summary>
        public string ViewName = "ViewTurnover";
        public string TableName = "OA_Accounts";
        public string IDFieldName = "OA_AccountsID";

        /// <summary>
        /// Adapter and command-builder pairs used to write the branch batch, one pair per database
        /// edition. InitializeBranchIds creates them and SaveBranches disposes them after a
        /// successful write.
        /// </summary>
        private SqlCeDataAdapter BranchesCeAdapter = null;
        private SqlCeCommandBuilder BranchesCeCommandBuilder = null;
        private SqlDataAdapter BranchesAdapter = null;
        private SqlCommandBuilder BranchesCommandBuilder = null;
        /// <summary>
        /// Rows of (ID, OA_TreeBranchesIdentityID) queued for OA_TreeBranches. The column order
        /// comes from the SELECT in InitializeBranchIds.
        /// </summary>
        private DataTable BranchesDataTable = new DataTable();
        /// <summary>
        /// Every non-leaf account with its ParentID, used to walk the account tree without further
        /// queries.
        /// </summary>
        private DataTable NotLeafeIDs = new DataTable();
        /// <summary>
        /// Key of the OA_TreeBranchesIdentity row that tags this refresh's branch rows, so they can
        /// be queried and deleted as one batch.
        /// </summary>
        private int OA_TreeBranchesIdentityID = 0;
        /// <summary>
        /// The caller's entry filter. It is applied only to period turnover sub-selects, never to
        /// start balances.
        /// </summary>
        private string EntriesFilter_String = "";

        //IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup is managed only: the table references are dropped and both helper objects
            // are disposed.
            if (disposing)
            {
                WorkingDataTableForList = null;
                Entries = null;
                EntriesForBalance = null;
                EntriesByParent = null;
                Statistics = null;

                MyDORVOTRO_Tools.Dispose();
                BO_Tools.Dispose();
            }
        }

        public int PageCount
        {
            get
            {
                // Reports the paging figures of slot 0, the view. The array is created by
                // ListFillData, so reading this property before that call meets a null array.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Has the same precondition as PageCount; the count comes from the view read in slot 0.
        /// </summary>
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
        /// Convenience wrapper that runs ListFillData into a new table and returns it, dropping the
        /// success flag. After a failed read, the returned table is the one from the fallback read
        /// that uses WHERE 1=2.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", string pEntriesFilter_String = "", int PageNumber = 0)
        {
            DataTable TmpListingTable = new DataTable();
            ListFillData(pActiveDataBase, ref TmpListingTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, pEntriesFilter_String, PageNumber);
            return TmpListingTable;
        }


        /// <summary>
        /// Creates fresh read specs on every call, so no setting from an earlier refresh carries
        /// over. Only slot 0 gets the top-N limit and page number. Slots 1 and 2 are marked not for
        /// update because they will hold aggregate SQL, which ListRefresh supplies through
        /// SQL_SELECT_String.
        /// </summary>
        public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", string pEntriesFilter_String = "", int PageNumber = 0)
        {
            this.ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTableForList = new DataTable[3];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            MySaveDataToDatabaseForList[1].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";
            MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

            MySaveDataToDatabaseForList[2].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[2].ID_FieldName = "OA_EntriesID";
            MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, pEntriesFilter_String);
        }

        /// <summary>
        /// Builds the three queries, reads them in one call and runs the post-processing chain on
        /// the list table. Returns false when the read fails, after logging the error.
        /// </summary>
        public Boolean ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, string pEntriesFilter_String = "")
        {

            // Copies the active connections, transactions, timeout and license type into the
            // period parameters before they are used to build SQL.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            EntriesFilter_String = pEntriesFilter_String;

            Tools MyTools = new Tools();
            // A period that starts before the configured start date is refused. An error is logged
            // and slot 0 gets WHERE 1=2, so the view read returns its columns but no rows.
            if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
            {
                ActiveDatabase.ErrorAdd(51123, "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>" + "\n" +
                                                   "<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>" + "\n\n" +
                                                   "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {

                MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
                // The database's permission filter is combined with the caller's filter. The
                // result also limits the entry queries below to visible accounts, so it must be
                // set before they are built.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
                // Slot 1 gets signed sums of everything before the period start, because
                // IsStartBalance defaults to true. Slot 2 gets debit and credit turnovers inside
                // the period. Both are ordered by account ID for the forward searches in
                // FillBalancesAndTurnsByID.
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForBalances(pDPCCstruct);
                MySaveDataToDatabaseForList[1].ORDERBY_String = "OA_AccountsID";
                MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECT(pDPCCstruct, false, "", false);
                MySaveDataToDatabaseForList[2].ORDERBY_String = "OA_AccountsID";
            }
            MyTools.Dispose();
            MyTools = null;

            FilterIsByAccountsID = false;

            // On failure the error is logged and slot 0 is read again with WHERE 1=2 and no
            // ordering, so the caller still receives a table with the view's columns. The try
            // block guards the assignment in case that second read leaves nothing usable.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            EntriesForBalance = WorkingDataTableForList[1];
            Entries = WorkingDataTableForList[2];

            // Counts the view columns before HasResult as base columns. For example, HasResult at
            // index 12 gives 11.
            BaseTableColumnsCount = MyDORVOTRO_Tools.GetColumnIndexInDatatable(WorkingDataTableForList[0], "HasResult") - 1;
            // Order matters here. Per-account values must be in place before parents without
            // children are filled, and all values must exist before StartAndSumUp nets and rolls
            // them up. RemoveZeroResults relies on the HasResult flags set by all the earlier
            // steps.
            AddStatisticsFields(pDPCCstruct);
            FillBalancesAndTurnsByID(ref ListDataTable, pDPCCstruct);
            DetectParentWithoutProgeny(ref ListDataTable, pDPCCstruct);
            StartAndSumUp(ref ListDataTable, pDPCCstruct);
            RemoveZeroResults(ref ListDataTable, pDPCCstruct);
            // AcceptChanges also removes the rows that RemoveZeroResults marked as Deleted, so the
            // caller sees only the remaining rows.
            ListDataTable.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Strips one leading WHERE keyword, case-insensitively, so the filter can be wrapped in
        /// parentheses inside another WHERE. For example, " where Amount&gt;0 " becomes
        /// "Amount&gt;0". Text of six characters or fewer after trimming is returned trimmed but
        /// otherwise unchanged.
        /// </summary>
        private string Remove_WHERE(string EntriesFilter_String)
        {
            string TmpStr = EntriesFilter_String.Trim();
            if ((TmpStr.Length > 6) && (TmpStr.ToUpper().Substring(0, 6) == "WHERE "))
            {
                TmpStr = TmpStr.Substring(6);
            }
            return TmpStr;
        }

        /// <summary>
        /// Appends the conditions shared by all entry queries. It starts with AND when a WHERE
        /// already exists and with WHERE otherwise, keeps only transactions with Delay 0 and,
        /// unless internal turns are requested, drops internal turnover entries.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, bool GlueAND, bool IsStartBalance)
        {
            string TmpStr = "";
            if (GlueAND)
            {
                TmpStr = " AND ";
            }
            else
            {
                TmpStr = " WHERE ";
            }
            TmpStr += " [T].[Delay]=0 ";

            if (!pDPCCstruct.IncludeInternalTurns)
            {
                TmpStr = TmpStr + " AND [E].[InternalTurnOver]=0";
            }

            // A start balance covers every transaction dated before the period start,
            // start-balance transactions included. A turnover covers non-start-balance
            // transactions with start <= date < end, so the end date itself is excluded.
            if (IsStartBalance)
            {
                TmpStr = TmpStr + " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition);
            }
            else
            {
                TmpStr = TmpStr + " AND [T].[IsStartBalance]=0 AND [T].[TransactionDate]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition);
                TmpStr = TmpStr + " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
            }

            // The currency filter applies only to a real currency list. The values "0" and "-1",
            // which DetectHasRezult treats as the equivalent and second-equivalent modes, add no
            // filter.
            if ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "") && (pDPCCstruct.CurrenciesIDs != "0") && (pDPCCstruct.CurrenciesIDs != "-1"))
            {
                TmpStr = TmpStr + " AND [E].[OA_CurrenciesID] IN (" + IntegerIDList(pDPCCstruct.CurrenciesIDs) + ")";
            }

            // ID lists pass through IntegerIDList, so only parsed integers or NULL reach the SQL
            // text.
            if ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != ""))
            {
                TmpStr = TmpStr + " AND [E].[OA_CostCentreID] IN (" + IntegerIDList(pDPCCstruct.CostCentreIDs) + ")";
            }
            if ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != ""))
            {
                TmpStr = TmpStr + " AND [E].[OA_CostUnitID] IN (" + IntegerIDList(pDPCCstruct.CostUnitIDs) + ")";
            }
            return TmpStr;
        }

        /// <summary>
        /// Normalises a comma list of integers using the invariant culture; for example, " 5, 012"
        /// becomes "5,12". If any part fails to parse, the whole list becomes NULL. Since IN (NULL)
        /// matches no rows, a bad list filters everything out instead of being ignored.
        /// </summary>
        private string IntegerIDList(string IDs)
        {
            string[] Parts = IDs.Split(',');
            for (int i = 0; i < Parts.Length; i++)
            {
                long TmpID;
                if (!Int64.TryParse(Parts[i].Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out TmpID))
                    return "NULL";
                Parts[i] = TmpID.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return String.Join(",", Parts);
        }

        /// <summary>
        /// Builds the 26 total columns on first use and only clears the rows on later refreshes.
        /// Either way it ends with exactly one new row of empty values, which SumStatistics then
        /// adds into. The empty catch leaves whatever columns were added before a failure.
        /// </summary>
        private void AddStatisticsFields(DPCCstruct pDPCCstruct)
        {
            if (Statistics.Columns.Count == 0)
            {
                try
                {
                    Statistics.Columns.Add("Start debit balance", typeof(System.Double));
                    Statistics.Columns.Add("Start credit balance", typeof(System.Double));
                    Statistics.Columns.Add("Turnover debit", typeof(System.Double));
                    Statistics.Columns.Add("Turnover credit", typeof(System.Double));
                    Statistics.Columns.Add("Difference of turnover", typeof(System.Double));
                    Statistics.Columns.Add("Debit balance", typeof(System.Double));
                    Statistics.Columns.Add("Credit balance", typeof(System.Double));

                    Statistics.Columns.Add("Start debit equivalent", typeof(System.Double));
                    Statistics.Columns.Add("Start credit equivalent", typeof(System.Double));
                    Statistics.Columns.Add("Turnover debit equivalent", typeof(System.Double));
                    Statistics.Columns.Add("Turnover credit equivalent", typeof(System.Double));
                    Statistics.Columns.Add("Difference of turnover equivalent", typeof(System.Double));
                    Statistics.Columns.Add("Debit equivalent", typeof(System.Double));
                    Statistics.Columns.Add("Credit equivalent", typeof(System.Double));

                    Statistics.Columns.Add("Start debit equivalent2", typeof(System.Double));
                    Statistics.Columns.Add("Start credit equivalent2", typeof(System.Double));
                    Statistics.Columns.Add("Turnover debit equivalent2", typeof(System.Double));
                    Statistics.Columns.Add("Turnover credit equivalent2", typeof(System.Double));
                    Statistics.Columns.Add("Difference of turnover equivalent2", typeof(System.Double));
                    Statistics.Columns.Add("Debit equivalent2", typeof(System.Double));
                    Statistics.Columns.Add("Credit equivalent2", typeof(System.Double));

                    Statistics.Columns.Add("Start stock balance", typeof(System.Double));
                    Statistics.Columns.Add("Turnover stock debit", typeof(System.Double));
                    Statistics.Columns.Add("Turnover stock credit", typeof(System.Double));
                    Statistics.Columns.Add("Difference of turnover stock", typeof(System.Double));
                    Statistics.Columns.Add("Stock balance", typeof(System.Double));
                }
                catch { }
            }
            else
            {
                Statistics.Clear();
            }
            Statistics.Rows.Add();
        }

        /// <summary>
        /// Finds non-leaf accounts in the list that have no child rows in the list. Each one gets,
        /// in ParentIDs, the comma list of itself and all its non-leaf descendants. These IDs are
        /// stored as a batch in OA_TreeBranches so GetTurnsByParent can sum the entries of every
        /// account beneath them. The batch rows are then deleted.
        /// </summary>
        private void DetectParentWithoutProgeny(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            ListDataTableDR = ListDataTable.Select("", "[ParentID]");

            // Uses two orders, both ascending: ListDataTableDR by ParentID and ListRows by account
            // ID. This lets HasProgeny scan forward with a shared ParentIDIndex instead of
            // searching from the start for each account.
            System.Data.DataRow[] ListRows = ListDataTable.Select("", "[OA_AccountsID]");
            int ParentIDIndex = 0;
            AllCombineParenIDs = "";

            bool FirstTime = true;
            for (int j = 0; j < ListRows.Length; j++)
            {
                System.Data.DataRow dr = ListRows[j];
                int DRID = Int32.Parse(dr["OA_AccountsID"].ToString());
                if ((!MyDORVOTRO_Tools.GetBooleanValue(dr["Leaf"].ToString())) && (!HasProgeny(ListDataTableDR, Int32.Parse(dr["OA_AccountsID"].ToString()), Int32.Parse(dr["Level"].ToString()), ref ParentIDIndex)))
                {

                    string CombineParenIDs = "";
                    // The tree and the batch key are loaded only when the first such parent
                    // appears, so a listing in which every parent has children never touches
                    // OA_TreeBranches.
                    if (FirstTime)
                    {
                        InitializeBranchIds();
                        FirstTime = false;
                    }
                    SaveProgenyParentIDs(dr["OA_AccountsID"].ToString(), ref CombineParenIDs);
                    dr["ParentIDs"] = CombineParenIDs;

                }
            }

            // The parent list is passed as a subquery over the batch instead of literal IDs, which
            // keeps the generated SQL the same size however many descendants there are. When
            // SaveBranches returns false, no sums are fetched and no cleanup runs, although
            // ParentIDs stays set on the marked rows.
            if (SaveBranches())
            {
                GetTurnsByParent(ref ListDataTable, pDPCCstruct, "SELECT [ID] FROM [OA_TreeBranches] WHERE [OA_TreeBranchesIdentityID]=" + OA_TreeBranchesIdentityID.ToString());

                MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TreeBranches] WHERE [OA_TreeBranchesIdentityID]=" + OA_TreeBranchesIdentityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TreeBranchesIdentity] WHERE [OA_TreeBranchesIdentityID]=" + OA_TreeBranchesIdentityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            ListRows = null;
        }

        /// <summary>
        /// Writes the queued branch rows to OA_TreeBranches and returns true on success. Compact
        /// Edition uses the adapter's generated INSERT; SQL Server uses SqlBulkCopy inside the
        /// active transaction, mapping columns by position. The guard tests NotLeafeIDs, which only
        /// InitializeBranchIds fills. After a successful write the adapters are disposed and the
        /// queue emptied.
        /// </summary>
        private bool SaveBranches()
        {
            if (NotLeafeIDs.Rows.Count == 0)
                return false;
            else
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    try
                    {
                        BranchesCeAdapter.Update(BranchesDataTable);
                    }
                    catch (SqlCeException)
                    {
                        return false;
                    }
                    catch (Exception)
                    {
                        return false;
                    }

                    BranchesCeAdapter.Dispose();
                    BranchesCeCommandBuilder.Dispose();
                }
                else
                {
                    SqlBulkCopy bulkCopy = new SqlBulkCopy(ActiveDatabase.DBConnection, SqlBulkCopyOptions.Default, ActiveDatabase.oTrans);

                    try
                    {
                        // A BatchSize equal to the row count sends every row in a single batch.
                        bulkCopy.BatchSize = BranchesDataTable.Rows.Count;

                        // Set the destination table
                        bulkCopy.DestinationTableName = "dbo.OA_TreeBranches";

                        // Write data to the database
                        bulkCopy.WriteToServer(BranchesDataTable);
                    }
                    finally
                    {
                        if (bulkCopy != null)
                        {
                            ((IDisposable)bulkCopy).Dispose();
                        }
                    }
                    BranchesAdapter.Dispose();
                    BranchesCommandBuilder.Dispose();
                }

                BranchesDataTable.Clear();
                BranchesDataTable.Dispose();
                return true;
            }
        }
        /// <summary>
        /// Loads every non-leaf account, inserts a new OA_TreeBranchesIdentity row and keeps the
        /// key that InsertIntoDB returns. It then fills BranchesDataTable from a SELECT on that new
        /// key. The fill brings the columns (ID, OA_TreeBranchesIdentityID) in the order
        /// SaveProgenyParentIDs writes them, and gives the command builder the table it needs to
        /// generate INSERTs.
        /// </summary>
        private void InitializeBranchIds()
        {
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[ParentID] FROM OA_Accounts WHERE [Leaf]=0 ORDER BY [Level],[ParentID],[OA_AccountsID]",
                                                                                  NotLeafeIDs, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                                                  ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            String TableIdentitySELECTString = "SELECT [ID],[OA_TreeBranchesIdentityID] FROM [OA_TreeBranches] WHERE [OA_TreeBranchesIdentityID]=";
            if (ActiveDatabase.isDBCompactEdition)
            {
                OA_TreeBranchesIdentityID = MyDORVOTRO_Tools.InsertIntoDB("OA_TreeBranchesIdentity", "OA_TreeBranchesIdentityID", "", "", ActiveDatabase.DBCeConnection, (SqlCeTransaction)null, ActiveDatabase.CommandTimeout);
                TableIdentitySELECTString += OA_TreeBranchesIdentityID.ToString();
                BranchesCeAdapter = new SqlCeDataAdapter(TableIdentitySELECTString, ActiveDatabase.DBCeConnection);
                BranchesCeCommandBuilder = new SqlCeCommandBuilder(BranchesCeAdapter);
                BranchesCeAdapter.Fill(BranchesDataTable);
            }
            else
            {
                OA_TreeBranchesIdentityID = MyDORVOTRO_Tools.InsertIntoDB("OA_TreeBranchesIdentity", "OA_TreeBranchesIdentityID", "", "", ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
                TableIdentitySELECTString += OA_TreeBranchesIdentityID.ToString();
                BranchesAdapter = new SqlDataAdapter(TableIdentitySELECTString, ActiveDatabase.DBConnection);
                BranchesCommandBuilder = new SqlCommandBuilder(BranchesAdapter);
                // SqlClient requires a command on a connection with a pending transaction to carry
                // that transaction, so the SELECT is enlisted explicitly.
                BranchesAdapter.SelectCommand.Transaction = ActiveDatabase.oTrans;
                BranchesAdapter.Fill(BranchesDataTable);
            }
        }

        /// <summary>
        /// Walks NotLeafeIDs depth-first, queueing and listing descendants before the account
        /// itself. For example, if 10 has non-leaf children 11 and 12 and 11 has child 20, calling
        /// it for 10 yields "20,11,12,10" and queues four branch rows. Leaf accounts are not
        /// listed; their entries are reached through their ParentID.
        /// </summary>
        private void SaveProgenyParentIDs(string ParentID, ref string CombineParenIDs)
        {
            // NotLeafeIDs holds only non-leaf accounts, so the recursion stops at accounts whose
            // children are all leaves.
            System.Data.DataRow[] ListRows = NotLeafeIDs.Select("[ParentID]='" + ParentID + "'");
            for (int i = 0; i < ListRows.Length; i++)
            {
                SaveProgenyParentIDs(ListRows[i]["OA_AccountsID"].ToString(), ref CombineParenIDs);
            }
            BranchesDataTable.Rows.Add(new object[] { ParentID, OA_TreeBranchesIdentityID });
            CombineParenIDs = CombineParenIDs + (CombineParenIDs == "" ? "" : ",") + ParentID;
        }

        /// <summary>
        /// Merge-style scan: the rows are sorted by ParentID and callers ask for IDs in ascending
        /// order, so every ParentID smaller than the current ID can be skipped for good. For
        /// example, with ParentIDs 0,0,3,3,7, asking for 3 advances the index to 2 and finds a
        /// match. Asking next for 5 moves to index 4, sees 7 and returns false.
        /// </summary>
        private bool HasProgeny(System.Data.DataRow[] ListDataTableDR, int IDValue, int CurrentLevel, ref int StartParentIDIndex)
        {
            for (int i = StartParentIDIndex; i < ListDataTableDR.Length; i++)
            {
                int TmpID = Int32.Parse(ListDataTableDR[i]["ParentID"].ToString());
                if (TmpID == IDValue)
                {
                    return true;
                }
                if (TmpID > IDValue)
                {
                    return false;
                }
                else
                {
                    StartParentIDIndex = i + 1;
                }
            }
            return false;

        }

        /// <summary>
        /// Computes signed sums per account. Amount is summed only for a real currency list and
        /// Equivalent2 only under the dual-currency license; otherwise the column is a constant 0.
        /// The sign later decides the debit or credit side. The caller's entry filter is not
        /// applied here, so it narrows turnovers but not start balances.
        /// </summary>
        private string ConstrucesEntriesSELECTForBalances(DPCCstruct pDPCCstruct, bool ConstructByParent = false, string AllCombineParenIDs = "", bool IsStartBalance=true)
        {
            bool PlusWHERE = false;
            String TmpSQl = "SELECT " + ((pDPCCstruct.CurrenciesIDs != "-1") && (pDPCCstruct.CurrenciesIDs != "0") ? "SUM(E.Amount) AS Amount," : "0 AS Amount,") + "SUM(E.Equivalent) AS Equivalent," +
                (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency ? "SUM(E.Equivalent2) AS Equivalent2," : "0 AS Equivalent2,") + "SUM(E.Stock) AS Stock " +
                ",[E].[OA_AccountsID] AS [OA_AccountsID]" +
                " FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
            // Limits entries to accounts visible in the view. On SQL Server this is an IN subquery
            // over the view with its WHERE, and the shared conditions then join with AND. On
            // Compact Edition the view WHERE, minus its keyword, is appended right after the join,
            // and only when FilterIsByAccountsID is set; the shared conditions then begin with
            // WHERE.
            if (MySaveDataToDatabaseForList[0].WHERE_String != "")
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    if (FilterIsByAccountsID)
                    {
                        PlusWHERE = false;
                        if (MySaveDataToDatabaseForList[0].WHERE_String.Substring(0, 6).ToUpper() == "WHERE ")
                        {
                            TmpSQl += " AND [E]." + MySaveDataToDatabaseForList[0].WHERE_String.Substring(6);
                        }
                    }
                }
                else
                {
                    PlusWHERE = true;
                    TmpSQl += " WHERE [E].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM ";
                    TmpSQl += " " + MySaveDataToDatabaseForList[0].TableName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + " )";
                }
            }

            TmpSQl += ConstructEntriesWHERE(pDPCCstruct, PlusWHERE, IsStartBalance);

            TmpSQl += " GROUP BY [E].[OA_AccountsID]";
            return TmpSQl;

        }

        /// <summary>
        /// Splits each measure into debit and credit. There is one sub-select per side and measure,
        /// each filling only its own column with zeros elsewhere; they are combined by UNION and
        /// summed per account or per parent in the outer query. Amount parts appear only for a real
        /// currency list and Equivalent2 parts only under the dual-currency license.
        /// </summary>
        private string ConstrucesEntriesSELECT(DPCCstruct pDPCCstruct, bool ConstructByParent = false, string AllCombineParenIDs = "", bool IsStartBalance = true)
        {

            string TmpSQl = "";

            TmpSQl = "SELECT " +
                     "SUM(DebitAmount) AS DebitAmount" +
                     ",SUM(CreditAmount) AS CreditAmount" +
                     ",SUM(DebitEquivalent) AS DebitEquivalent" +
                     ",SUM(CreditEquivalent) AS CreditEquivalent" +
                     ",SUM(DebitEquivalent2) AS DebitEquivalent2" +
                     ",SUM(CreditEquivalent2) AS CreditEquivalent2" +
                     ",SUM(DebitStock) AS DebitStock" +
                     ",SUM(CreditStock) AS CreditStock" +
                     "," + (ConstructByParent ? "ParentID" : "OA_AccountsID" ) +
                     " FROM (";


            // A positive value is debit and a negative one credit, and reverse entries swap this.
            // For example, entries of 100 and -30 plus a reverse entry of -20 give DebitAmount 100
            // + (-20) = 80 and CreditAmount -(-30) = 30. Credit sums are cast to float and
            // negated, so both sides come out positive for normal entries.
            if ((pDPCCstruct.CurrenciesIDs != "-1") && (pDPCCstruct.CurrenciesIDs != "0"))
            {
                TmpSQl = TmpSQl +
                            "SELECT SUM([E].[Amount]) AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                         ConstrucFROM_And_WHERE("(([E].[Amount]>0 AND [E].[IsReverseEntry]=0) OR ([E].[Amount]<0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, ConstructByParent, AllCombineParenIDs, IsStartBalance) + " UNION ";

                TmpSQl = TmpSQl +
                            "SELECT 0 AS DebitAmount,CAST(SUM([E].[Amount])AS float)*(-1) AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                         ConstrucFROM_And_WHERE("(([E].[Amount]<0 AND [E].[IsReverseEntry]=0) OR ([E].[Amount]>0 AND [E].[IsReverseEntry]<>0)) ", pDPCCstruct, ConstructByParent, AllCombineParenIDs, IsStartBalance) + " UNION ";
            }

            TmpSQl = TmpSQl +
                        "SELECT 0 AS DebitAmount,0 AS CreditAmount,SUM([E].[Equivalent]) AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                     ConstrucFROM_And_WHERE("(([E].[Equivalent]>0 AND [E].[IsReverseEntry]=0) OR ([E].[Equivalent]<0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, ConstructByParent, AllCombineParenIDs, IsStartBalance) + " UNION ";

            TmpSQl = TmpSQl +
                        "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,CAST(SUM([E].[Equivalent]) AS float)*(-1) AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                     ConstrucFROM_And_WHERE("(([E].[Equivalent]<0 AND [E].[IsReverseEntry]=0) OR ([E].[Equivalent]>0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, ConstructByParent, AllCombineParenIDs, IsStartBalance) + " UNION ";

            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
            {
                TmpSQl = TmpSQl +
                            "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,SUM([E].[Equivalent2]) AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                         ConstrucFROM_And_WHERE("(([E].[Equivalent2]>0 AND [E].[IsReverseEntry]=0) OR ([E].[Equivalent2]<0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, ConstructByParent, AllCombineParenIDs, IsStartBalance) + " UNION ";

                TmpSQl = TmpSQl +
                            "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,CAST(SUM([E].[Equivalent2]) AS float)*(-1) AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                         ConstrucFROM_And_WHERE("(([E].[Equivalent2]<0 AND [E].[IsReverseEntry]=0) OR ([E].[Equivalent2]>0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, ConstructByParent, AllCombineParenIDs, IsStartBalance) + " UNION ";
            }

            TmpSQl = TmpSQl +
                         "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,SUM([E].[Stock]) AS DebitStock,0 AS CreditStock " +
                     ConstrucFROM_And_WHERE("(([E].[Stock]>0 AND [E].[IsReverseEntry]=0) OR ([E].[Stock]<0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, ConstructByParent, AllCombineParenIDs, IsStartBalance) + " UNION ";

            TmpSQl = TmpSQl +
                        "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,CAST(SUM([E].[Stock]) AS float)*(-1) AS CreditStock " +
                     ConstrucFROM_And_WHERE("(([E].[Stock]<0 AND [E].[IsReverseEntry]=0) OR ([E].[Stock]>0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, ConstructByParent, AllCombineParenIDs, IsStartBalance);

            // UNION drops duplicate rows. Two sub-select rows for the same key can only be equal
            // when all their measures are zero, so the outer sums are not affected.
            TmpSQl = TmpSQl + ") AS [AA] GROUP BY [AA]." + (ConstructByParent ? "[ParentID]" : "[OA_AccountsID]");

            return TmpSQl;
        }

        /// <summary>
        /// Builds the FROM and WHERE of one sub-select. It adds the side condition, then the
        /// caller's entry filter for turnovers only (its own WHERE stripped and wrapped in
        /// parentheses). Next comes either the parent restriction or the view restriction, then the
        /// shared conditions from ConstructEntriesWHERE, and finally grouping by account or by
        /// ParentID.
        /// </summary>
        private string ConstrucFROM_And_WHERE(string NecessaryWHERE, DPCCstruct pDPCCstruct, bool ConstructByParent = false, String AllCombineParenIDs = "", bool IsStartBalance = true)
        {
            string TmpSQl;
            TmpSQl = (ConstructByParent ? ",[A].[ParentID] AS [ParentID] " : ",[A].[OA_AccountsID] AS [OA_AccountsID]") +
                     " FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";

            if (!IsStartBalance && EntriesFilter_String !="")
            {
                TmpSQl = TmpSQl + " WHERE (" + Remove_WHERE(EntriesFilter_String) + ") AND "+ NecessaryWHERE ;
            }
            else
            {
                TmpSQl = TmpSQl + " WHERE " + NecessaryWHERE;
            }

            // In parent mode AllCombineParenIDs is inserted as given, whether it is a literal list
            // or the batch subquery from DetectParentWithoutProgeny. The view restriction is
            // skipped in this mode, so hidden child accounts are still counted.
            if (ConstructByParent)
                TmpSQl = TmpSQl + " AND [A].[ParentID] IN (" + AllCombineParenIDs + ") ";

            if (!ConstructByParent && MySaveDataToDatabaseForList[0].WHERE_String != "")
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    if (FilterIsByAccountsID)
                    {
                        if (MySaveDataToDatabaseForList[0].WHERE_String.Substring(0, 6).ToUpper() == "WHERE ")
                        {
                            TmpSQl += " AND [A]." + MySaveDataToDatabaseForList[0].WHERE_String.Substring(6);
                        }
                    }
                }
                else
                {
                    TmpSQl += " AND [A].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM ";
                    TmpSQl += " " + MySaveDataToDatabaseForList[0].TableName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + " )";
                }
            }
            TmpSQl += ConstructEntriesWHERE(pDPCCstruct, true, IsStartBalance);

            if (ConstructByParent)
            {
                TmpSQl += " GROUP BY [ParentID]";
            }
            else
            {
                TmpSQl += " GROUP BY [A].[OA_AccountsID]";
            }

            return TmpSQl;
        }

        /// <summary>
        /// Reads the ViewDeclaration column of OA_Views for ViewName. Single quotes are doubled so
        /// the name stays inside the N'...' literal, and a null ViewName becomes an empty name.
        /// Only the Compact Edition connection and transaction are passed.
        /// </summary>
        private string getViewDeclaration()
        {
            return MyDORVOTRO_Tools.GetValue("ViewDeclaration", "OA_Views", " ViewName =N'" + (ViewName ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
        }

        /// <summary>
        /// Runs the parent-mode query twice, first for start balances and then for period
        /// turnovers, and hands each result to FillTurnsByParent. Reset runs before each fill so
        /// the table takes that result's columns. An empty parent list returns at once, since IN ()
        /// would not be valid SQL.
        /// </summary>
        private void GetTurnsByParent(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, string AllCombineParenIDs = "")
        {
            if (AllCombineParenIDs == "")
            {
                return;
            }

            EntriesByParent.Reset();
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(ConstrucesEntriesSELECT(pDPCCstruct, true, AllCombineParenIDs), EntriesByParent, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(ConstrucesEntriesSELECT(pDPCCstruct, true, AllCombineParenIDs), EntriesByParent, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            FillTurnsByParent(ref ListDataTable, EntriesByParent, true, pDPCCstruct);

            EntriesByParent.Reset();
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(ConstrucesEntriesSELECT(pDPCCstruct, true, AllCombineParenIDs, false), EntriesByParent, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase(ConstrucesEntriesSELECT(pDPCCstruct, true, AllCombineParenIDs, false), EntriesByParent, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            FillTurnsByParent(ref ListDataTable, EntriesByParent, false, pDPCCstruct);
        }

        /// <summary>
        /// Copies per-account sums into the list rows, which are sorted by account ID like both
        /// source tables. StartIndex passes the last match to FindInDataTable as its start
        /// position. Source rows with no matching list row (index -1) are skipped.
        /// </summary>
        private void FillBalancesAndTurnsByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            ListDataTableDR = ListDataTable.Select("", "OA_AccountsID");

            int StartIndex = 0;
            for (int j = 0; j < EntriesForBalance.Rows.Count; j++)
            {
                int TmpIndex = MyDORVOTRO_Tools.FindInDataTable(ListDataTableDR, "OA_AccountsID", EntriesForBalance.Rows[j]["OA_AccountsID"].ToString(), StartIndex);
                if (TmpIndex > -1)
                {
                    System.Data.DataRow SourceDR = EntriesForBalance.Rows[j];
                    System.Data.DataRow DestinDR = ListDataTableDR[TmpIndex];

                    // Signed start sums are split by sign. A value above zero goes to the debit
                    // column; zero or below goes to the credit column as a positive number rounded
                    // to 8 places. For example, Amount -250.5 sets Start credit balance to 250.5,
                    // while 0 sets Start credit balance to 0. Stock stays signed in a single
                    // column.
                    if (MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Amount"].ToString()) > 0)
                    {
                        DestinDR["Start debit balance"] = MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Amount"].ToString());
                    }
                    else
                    {
                        DestinDR["Start credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Amount"].ToString()) * -1.0, 8);
                    }

                    if (MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Equivalent"].ToString()) > 0)
                    {
                        DestinDR["Start debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Equivalent"].ToString()), 8);
                    }
                    else
                    {
                        DestinDR["Start credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Equivalent"].ToString()) * -1.0, 8);
                    }

                    if (MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Equivalent2"].ToString()) > 0)
                    {
                        DestinDR["Start debit equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Equivalent2"].ToString());
                    }
                    else
                    {
                        DestinDR["Start credit equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Equivalent2"].ToString()) * -1.0;
                    }

                    DestinDR["Start stock balance"] = MyDORVOTRO_Tools.GetDoubleValue(SourceDR["Stock"].ToString());

                    // At this point HasResult sees only the start columns. The turnover loop below
                    // recomputes it once turnovers are in.
                    DestinDR["HasResult"] = DetectHasRezult(ListDataTableDR[TmpIndex], pDPCCstruct);
                    StartIndex = TmpIndex;

                }
            }

            StartIndex = 0;
            for (int j = 0; j < Entries.Rows.Count; j++)
            {
                int TmpIndex = MyDORVOTRO_Tools.FindInDataTable(ListDataTableDR, "OA_AccountsID", Entries.Rows[j]["OA_AccountsID"].ToString(), StartIndex);
                if (TmpIndex > -1)
                {
                    System.Data.DataRow SourceDR = Entries.Rows[j];
                    System.Data.DataRow DestinDR = ListDataTableDR[TmpIndex];

                    // Turnovers are already split into sides by the SQL, so they are copied
                    // without conversion.
                    DestinDR["Turnover debit"] = SourceDR["DebitAmount"];
                    DestinDR["Turnover credit"] = SourceDR["CreditAmount"];

                    DestinDR["Turnover debit equivalent"] = SourceDR["DebitEquivalent"];
                    DestinDR["Turnover credit equivalent"] = SourceDR["CreditEquivalent"];

                    DestinDR["Turnover debit equivalent2"] = SourceDR["DebitEquivalent2"];
                    DestinDR["Turnover credit equivalent2"] = SourceDR["CreditEquivalent2"];

                    DestinDR["Turnover stock debit"] = SourceDR["DebitStock"];
                    DestinDR["Turnover stock credit"] = SourceDR["CreditStock"];

                    DestinDR["HasResult"] = DetectHasRezult(ListDataTableDR[TmpIndex], pDPCCstruct);
                    StartIndex = TmpIndex;
                }
            }
        }

        /// <summary>
        /// For each list row marked with ParentIDs, adds up all per-parent rows whose ParentID is
        /// in that list, covering every account below it and rounding each step to 8 places. Start
        /// sums are netted to one side: debit 500 and credit 200 set Start debit balance to 300,
        /// and equal sums set Start credit balance to 0. Turnovers are stored gross, and stock is
        /// left untouched.
        /// </summary>
        private void FillTurnsByParent(ref DataTable ListDataTable, DataTable EntriesByParent, bool IsStartBalance, DPCCstruct pDPCCstruct)
        {
            if (EntriesByParent.Rows.Count == 0)
                return;

            for (int i = 0; i < ListDataTable.Rows.Count; i++)
            {
                System.Data.DataRow DRFr = ListDataTable.Rows[i];

                if (DRFr["ParentIDs"].ToString() != "")
                {
                    // ParentIDs is a comma list of integers built by SaveProgenyParentIDs, so it
                    // fits straight into the IN expression of DataTable.Select.
                    System.Data.DataRow[] ListRows = EntriesByParent.Select("ParentID IN (" + DRFr["ParentIDs"].ToString() + ")", "");

                    double DebitAmount = 0;
                    double CreditAmount = 0;
                    double DebitEquivalent = 0;
                    double CreditEquivalent = 0;
                    double DebitEquivalent2 = 0;
                    double CreditEquivalent2 = 0;

                    for (int j = 0; j < ListRows.Length; j++)
                    {
                        DebitAmount = Math.Round(DebitAmount + MyDORVOTRO_Tools.GetDoubleValue(ListRows[j]["DebitAmount"].ToString()),8);
                        CreditAmount = Math.Round(CreditAmount + MyDORVOTRO_Tools.GetDoubleValue(ListRows[j]["CreditAmount"].ToString()),8);

                        DebitEquivalent = Math.Round(DebitEquivalent + MyDORVOTRO_Tools.GetDoubleValue(ListRows[j]["DebitEquivalent"].ToString()), 8);
                        CreditEquivalent = Math.Round(CreditEquivalent + MyDORVOTRO_Tools.GetDoubleValue(ListRows[j]["CreditEquivalent"].ToString()),8);

                        DebitEquivalent2 = Math.Round(DebitEquivalent2 + MyDORVOTRO_Tools.GetDoubleValue(ListRows[j]["DebitEquivalent2"].ToString()),8);
                        CreditEquivalent2 = Math.Round(CreditEquivalent2 + MyDORVOTRO_Tools.GetDoubleValue(ListRows[j]["CreditEquivalent2"].ToString()),8);
                    }
                    if (IsStartBalance)
                    {
                        if (DebitAmount > CreditAmount)
                        {
                            DRFr["Start debit balance"] = Math.Round(DebitAmount - CreditAmount,8);
                        }
                        else
                        {
                            DRFr["Start credit balance"] = Math.Round(CreditAmount - DebitAmount,8);
                        }

                        if (DebitEquivalent > CreditEquivalent)
                        {
                            DRFr["Start debit equivalent"] = Math.Round(DebitEquivalent - CreditEquivalent,8);
                        }
                        else
                        {
                            DRFr["Start credit equivalent"] = Math.Round(CreditEquivalent - DebitEquivalent,8);
                        }

                        if (DebitEquivalent2 > CreditEquivalent2)
                        {
                            DRFr["Start debit equivalent2"] = Math.Round(DebitEquivalent2 - CreditEquivalent2,8);
                        }
                        else
                        {
                            DRFr["Start credit equivalent2"] = Math.Round(CreditEquivalent2 - DebitEquivalent2,8);
                        }
                    }
                    else
                    {
                        DRFr["Turnover debit"] = DebitAmount;
                        DRFr["Turnover credit"] = CreditAmount;

                        DRFr["Turnover debit equivalent"] = DebitEquivalent;
                        DRFr["Turnover credit equivalent"] = CreditEquivalent;

                        DRFr["Turnover debit equivalent2"] = DebitEquivalent2;
                        DRFr["Turnover credit equivalent2"] = CreditEquivalent2;
                    }
                    DRFr["HasResult"] = DetectHasRezult(DRFr, pDPCCstruct);
                }
            }
        }

        /// <summary>
        /// Rolls values up the tree. Rows sorted by Level and ParentID are walked from the end, so
        /// deeper rows are netted and added to their parent before the parent itself is processed.
        /// Rows without HasResult are skipped and add nothing. A row whose parent is not in the
        /// list becomes a root and is added into Statistics.
        /// </summary>
        private void StartAndSumUp(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {

            ListDataTable.CaseSensitive = true;

            // The primary key lets Rows.Find locate the parent. Setting it makes the column
            // non-nullable, so after the loop both the key and that restriction are removed.
            ListDataTable.PrimaryKey = new DataColumn[1] { ListDataTable.Columns["OA_AccountsID"] };
            DataRow ParentDR = null;
            DataRow ToDR = null;
            DataRow[] SortedDataRows = ListDataTable.Select("", "[Level],[ParentID]");
            int CurrentParentID = -1;
            for (int j = SortedDataRows.Length - 1; j >= 0; j--)
            {
                ToDR = SortedDataRows[j];
                if (MyDORVOTRO_Tools.GetBooleanValue(ToDR["HasResult"].ToString()))
                {
                    LastBalanceAndCorrect(ToDR);

                    // The sort keeps rows with the same ParentID together, so the parent row is
                    // looked up only when the ID changes; the initial -1 forces the first lookup.
                    if (CurrentParentID != MyDORVOTRO_Tools.GetIntValue(ToDR["ParentID"].ToString()))
                    {
                        ParentDR = ListDataTable.Rows.Find(ToDR["ParentID"].ToString());
                        CurrentParentID = MyDORVOTRO_Tools.GetIntValue(ToDR["ParentID"].ToString());
                    }

                    if (ParentDR != null)
                    {
                        // Start values are passed after netting and turnovers are passed gross.
                        // For example, a child with start debit 100, start credit 30 and turnover
                        // credit 40 adds start debit 70 and turnover credit 40 to its parent.
                        // Stock is not rolled up.
                        SumToParent(ParentDR, MyDORVOTRO_Tools.GetDoubleValue(ToDR["Start debit balance"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(ToDR["Start credit balance"].ToString()),
                                MyDORVOTRO_Tools.GetDoubleValue(ToDR["Turnover debit"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(ToDR["Turnover credit"].ToString()),
                                MyDORVOTRO_Tools.GetDoubleValue(ToDR["Start debit equivalent"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(ToDR["Start credit equivalent"].ToString()),
                                MyDORVOTRO_Tools.GetDoubleValue(ToDR["Turnover debit equivalent"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(ToDR["Turnover credit equivalent"].ToString()),
                                MyDORVOTRO_Tools.GetDoubleValue(ToDR["Start debit equivalent2"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(ToDR["Start credit equivalent2"].ToString()),
                                MyDORVOTRO_Tools.GetDoubleValue(ToDR["Turnover debit equivalent2"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(ToDR["Turnover credit equivalent2"].ToString()), MyDORVOTRO_Tools.GetBooleanValue(ToDR["HasResult"].ToString())
                                );
                    }
                    else
                    {
                        ToDR["IsRoot"] = true;
                        SumStatistics(ToDR);
                    }
                }
            }


            ListDataTable.PrimaryKey = null;
            ListDataTable.Columns["OA_AccountsID"].AllowDBNull = true;
        }

        /// <summary>
        /// For amount, equivalent and equivalent2, nets each start pair to one side and computes
        /// the closing balance as start plus debit turnover minus credit turnover. For example,
        /// start debit 100, start credit 30, turnover debit 20 and turnover credit 150 give start
        /// debit 70 and a closing value of 70 + 20 - 150 = -60, stored as Credit balance 60.
        /// Non-positive results go to the credit side, so a zero balance reads 0 on both sides.
        /// </summary>
        private void LastBalanceAndCorrect(DataRow DR_To)
        {
            double TmpDiff = 0.00;

            // Stock columns are computed only for rows linked to an item (OA_ItemsID not zero).
            // The stock difference keeps its sign, unlike the money differences at the end of this
            // method.
            if (MyDORVOTRO_Tools.GetIntValue(DR_To["OA_ItemsID"].ToString()) != 0)
            {
                //Stock balance calculate
                DR_To["Stock balance"]= (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock balance"].ToString())
                                         + MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover stock debit"].ToString())
                                         - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover stock credit"].ToString()));

                //Difference of turnover stock calculate
                DR_To["Difference of turnover stock"] = (Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover stock debit"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover stock credit"].ToString()), 8));
            }

            //Start balance calculate
            TmpDiff = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString());
            TmpDiff =  Math.Round(TmpDiff, 8);
            if (TmpDiff> 0)
            {
                DR_To["Start debit balance"] = TmpDiff;
                DR_To["Start credit balance"] = 0;
            }
            else
            {
                DR_To["Start debit balance"] = 0;
                TmpDiff *= -1;
                TmpDiff = Math.Round(TmpDiff, 8);
                DR_To["Start credit balance"] = TmpDiff;
            }


            // Debi balance calculate
            TmpDiff = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString())
                        + MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit"].ToString()));
            TmpDiff = Math.Round(TmpDiff, 8);
            if (TmpDiff > 0)
            {
                DR_To["Debit balance"] = TmpDiff;
                DR_To["Credit balance"] = 0;
            }
            else
            {
                DR_To["Debit balance"] = 0;
                TmpDiff *= -1;
                TmpDiff = Math.Round(TmpDiff, 8);
                DR_To["Credit balance"] = TmpDiff;
            }

            // Start balance Equvalatent calculate
            TmpDiff = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString());
            TmpDiff = Math.Round(TmpDiff, 8);
            if (TmpDiff > 0)
            {
                DR_To["Start debit equivalent"] = TmpDiff;
                DR_To["Start credit equivalent"] = 0;
            }
            else
            {
                DR_To["Start debit equivalent"] = 0;
                TmpDiff *= -1;
                TmpDiff = Math.Round(TmpDiff, 8);
                DR_To["Start credit equivalent"] = TmpDiff;
            }

            // Debi balance Equvalatent calculate
            TmpDiff = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString())
                        + MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent"].ToString()));
            TmpDiff = Math.Round(TmpDiff, 8);

            if (TmpDiff > 0)
            {
                DR_To["Debit equivalent"] = TmpDiff;
                DR_To["Credit equivalent"] = 0;
            }
            else
            {
                DR_To["Debit equivalent"] = 0;
                TmpDiff *= -1;
                TmpDiff = Math.Round(TmpDiff, 8);
                DR_To["Credit equivalent"] = TmpDiff;
            }

            // Start balance Equvalatent calculate
            TmpDiff = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString());
            TmpDiff = Math.Round(TmpDiff, 8);
            if (TmpDiff > 0)
            {
                DR_To["Start debit equivalent2"] = TmpDiff;
                DR_To["Start credit equivalent2"] = 0;
            }
            else
            {
                DR_To["Start debit equivalent2"] = 0;
                TmpDiff *= -1;
                TmpDiff = Math.Round(TmpDiff, 8);
                DR_To["Start credit equivalent2"] = TmpDiff;
            }

            TmpDiff = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString())
                        + MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent2"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent2"].ToString()));
            TmpDiff = Math.Round(TmpDiff, 8);
            if (TmpDiff > 0)
            {
                DR_To["Debit equivalent2"] = TmpDiff;
                DR_To["Credit equivalent2"] = 0;
            }
            else
            {
                DR_To["Debit equivalent2"] = 0;
                TmpDiff *= -1;
                TmpDiff = Math.Round(TmpDiff, 8);
                DR_To["Credit equivalent2"] = TmpDiff;
            }

            // Difference of turnover  calculate
            DR_To["Difference of turnover"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit"].ToString()), 8));
            // Money differences are absolute values; for example, debit 20 and credit 150 give
            // 130.
            DR_To["Difference of turnover equivalent"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent"].ToString()), 8));
            DR_To["Difference of turnover equivalent2"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent2"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent2"].ToString()), 8));
        }

        /// <summary>
        /// Adds a root row into the single Statistics row, column by column and by name. Only rows
        /// whose Nonbalance value prints as False are counted, so a null Nonbalance is excluded as
        /// well.
        /// </summary>
        private void SumStatistics(DataRow DR_To)
        {
            if (DR_To["Nonbalance"].ToString() == "False")
            {
                for (int i = 0; i < Statistics.Columns.Count; i++)
                {
                    Statistics.Rows[0][i] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0][i].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(DR_To[Statistics.Columns[i].ColumnName].ToString()), 8);
                }
            }
        }

        /// <summary>
        /// Adds a child's values to the parent's current ones, rounding each to 8 places, and
        /// copies the child's HasResult. That flag is always true here because StartAndSumUp calls
        /// this method only for rows with a result, which is how a parent with no entries of its
        /// own becomes visible.
        /// </summary>
        private void SumToParent(DataRow DR_To, double TMPStartDebitBalance, double TMPStartCreditBalance, double TMPTurnoverDebit, double TMPTurnoverCredit,
                                 double TMPStartDebitEquivalent, double TMPStartCreditEquivalent, double TMPTurnoverDebitEquivalent, double TMPTurnoverCreditEquivalent,
                                 double TMPStartDebitEquivalent2, double TMPStartCreditEquivalent2, double TMPTurnoverDebitEquivalent2, double TMPTurnoverCreditEquivalent2, Boolean HasResult)
        {
            DR_To["Start debit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) + TMPStartDebitBalance, 8);
            DR_To["Start credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString()) + TMPStartCreditBalance, 8);
            DR_To["Turnover debit"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit"].ToString()) + TMPTurnoverDebit, 8);
            DR_To["Turnover credit"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit"].ToString()) + TMPTurnoverCredit, 8);

            DR_To["Start debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString()) + TMPStartDebitEquivalent, 8);
            DR_To["Start credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString()) + TMPStartCreditEquivalent, 8);
            DR_To["Turnover debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent"].ToString()) + TMPTurnoverDebitEquivalent, 8);
            DR_To["Turnover credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent"].ToString()) + TMPTurnoverCreditEquivalent, 8);

            DR_To["Start debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString()) + TMPStartDebitEquivalent2, 8);
            DR_To["Start credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString()) + TMPStartCreditEquivalent2, 8);
            DR_To["Turnover debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent2"].ToString()) + TMPTurnoverDebitEquivalent2, 8);
            DR_To["Turnover credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent2"].ToString()) + TMPTurnoverCreditEquivalent2, 8);

            DR_To["HasResult"] = HasResult;
        }

        /// <summary>
        /// With ShowZeroResults off, marks every row without HasResult as deleted. The loop runs
        /// backwards so indices stay valid if a row is removed at once; ListRefresh's AcceptChanges
        /// removes the rest.
        /// </summary>
        private void RemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            if (!pDPCCstruct.ShowZeroResults)
            {

                for (int j = ListDataTable.Rows.Count - 1; j >= 0; j--)
                {
                    if (MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[j]["HasResult"].ToString()) == false)
                    {
                        ListDataTable.Rows[j].Delete();
                    }
                }
            }
        }

        /// <summary>
        /// A row has a result when any column relevant to the chosen mode is not zero. Stock
        /// columns count when ShowStockValues is set. After that, only equivalents count for "0"
        /// and only second equivalents for "-1". Any other value counts amounts and equivalents,
        /// plus second equivalents under the dual-currency license. The first non-zero value
        /// returns true.
        /// </summary>
        private bool DetectHasRezult(DataRow Dr, DPCCstruct pDPCCstruct)
        {
            if (pDPCCstruct.ShowStockValues)
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Stock balance"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover stock debit"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover stock credit"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start stock balance"].ToString()) != 0)
                    return true;
            }

            if (pDPCCstruct.CurrenciesIDs == "0")
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover debit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover credit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start debit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start credit equivalent"].ToString()) != 0)
                    return true;
            }
            else
            if (pDPCCstruct.CurrenciesIDs == "-1")
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent2"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent2"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover debit equivalent2"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover credit equivalent2"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start debit equivalent2"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start credit equivalent2"].ToString()) != 0)
                    return true;
            }
            else
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit balance"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit balance"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover debit"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover credit"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start debit balance"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start credit balance"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover debit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover credit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start debit equivalent"].ToString()) != 0)
                    return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start credit equivalent"].ToString()) != 0)
                    return true;

                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                {

                    if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent2"].ToString()) != 0)
                        return true;
                    if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent2"].ToString()) != 0)
                        return true;
                    if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover debit equivalent2"].ToString()) != 0)
                        return true;
                    if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Turnover credit equivalent2"].ToString()) != 0)
                        return true;
                    if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start debit equivalent2"].ToString()) != 0)
                        return true;
                    if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Start credit equivalent2"].ToString()) != 0)
                        return true;
                }
            }
            return false;
        }
    }
}
