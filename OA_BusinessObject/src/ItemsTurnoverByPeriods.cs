/*
 * Builds a per-item turnover report over a date range, optionally split into periods, with money
 * amounts, stock quantities or both. ListFillData prepares four query slots. ListRefresh then
 * reads the item view's field layout, builds the item query with extra placeholder result columns,
 * and builds the entry queries for turnover and for closing balance. All four are run through
 * ORIS_Tools. The returned entry rows are merged into the item rows by OA_ItemsID, which relies on
 * every query being ordered by that ID. Items with no matching entries can then be dropped.
 * ResultColumns is filled while the item SQL is built and is read again when period amounts are
 * assigned, so that order of calls must hold.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM, so callers outside .NET can create it and read the public tables and
    /// counters after a fill.
    /// </summary>
    [ComVisibleAttribute(true)]
    public class ItemsTurnoverByPeriods : IDisposable
    {
        /// <summary>
        /// Helper that runs every read, builds the view SQL and converts cell values; it is
        /// disposed together with this object.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        private DataTable Entries = new DataTable();
        /// <summary>
        /// Turnover rows from query slot 1: all entries when compressed, only positive ones
        /// otherwise.
        /// </summary>
        public DataTable EntriesForTurnover = new DataTable();
        /// <summary>
        /// Negative-only turnover rows from query slot 2; set only in the uncompressed mode.
        /// </summary>
        public DataTable EntriesForTurnoverMinus = new DataTable();
        public DataTable EntriesByParent = new DataTable();
        public DataTable Statistics = new DataTable();
        /// <summary>
        /// Period definitions (Description, FromDate, ToDate) filled by Tools.GetSplitPeriods while
        /// the item SQL is built; their descriptions become result column names and SetResult
        /// matches entry dates against them.
        /// </summary>
        public DataTable ResultColumns = new DataTable();

        /// <summary>
        /// Connection, transactions, timeouts and error log used by every query; set by
        /// ListFillData, so ListRefresh must not be called first.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Number of item columns left after the result columns added by InsertResultFieldsIntoView
        /// are subtracted; computed in ListRefresh.
        /// </summary>
        public int BaseTableColumnsCount;
        /// <summary>
        /// These three names go straight into the generated SQL, so changing them changes which
        /// view, table and key column every query uses.
        /// </summary>
        public string ViewName = "ViewOA_Items";
        public string TableName = "OA_Items";
        public string IDFieldName = "OA_ItemsID";
        // This object opens no transaction, so an open one belongs to the caller.
        private bool IsExternalDBTransaction = true;

        /// <summary>
        /// Query slots for one refresh: 0 is the item view, 1 the positive or all turnover, 2 the
        /// negative turnover, 3 the closing balance; WorkingDataTableForList receives the results
        /// at the same indexes.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Single slot used by PreAction to read the view field layout that
        /// InsertResultFieldsIntoView hands to ConstructSQLForView.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        private DataTable[] WorkingDataTableForPreList;

        /// <summary>
        /// Adapters are passed by ref into every read, so ORIS_Tools can create or reuse them
        /// across calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        private DataTable DistinctDates;
        private bool DistinctDatesLoaded;

        private string AllCombineParenIDs;

        #region Конструкторы/деструкторы

        /// <summary>
        /// Standard dispose pattern; the finalizer is suppressed because only managed references
        /// are released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only references are dropped here; the database connection and transactions in
            // ActiveDatabase are left to their owner.
            if (disposing)
            {
                WorkingDataTableForList = null;
                Entries = null;
                EntriesForTurnover = null;
                EntriesForTurnoverMinus = null;
                EntriesByParent = null;
                Statistics = null;
                ResultColumns = null;

                MyORIS_Tools.Dispose();
            }
        }

        #endregion

        #region "Методы для класса коллекций ItemsTurnoverColumns"

        /// <summary>
        /// Paging figures come from the item query slot after a read, so this property is meant to
        /// be used after ListFillData has created the slot array.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount;
                return 0;
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount;
                return 0;
            }
        }

        /// <summary>
        /// Wraps ListFillData for callers that want a new table back; it uses the Structure of the
        /// given DPCC and passes false for the start date check flag.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, bool pCompressed, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, int OA_DebitorCreditorID = 0)
        {
            DataTable myListDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref myListDataTable, pDPCC.Structure, pCompressed, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber, OA_DebitorCreditorID);
            return myListDataTable;
        }

        /// <summary>
        /// Resets the four query slots on every call, so no settings carry over from an earlier
        /// fill, and then runs ListRefresh. Only slots 0 and 1 get a table name; slot 0 also gets
        /// the row limit and page number used for paging.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, bool pCompressed, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool IgnoreCheckStartDate = false, int PageNumber = 0, int OA_DebitorCreditorID = 0)
        {
            ActiveDatabase = pActiveDatabase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTableForList = new DataTable[4];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            MySaveDataToDatabaseForList[1].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, pCompressed, IgnoreCheckStartDate, OA_DebitorCreditorID);
        }

        /// <summary>
        /// Builds and runs all four queries, works out BaseTableColumnsCount, then fills turnover
        /// before balances. That order matters because FillBalancesByID derives the start balance
        /// from the Total columns that FillTurnoverByID has already summed. Returns false with an
        /// empty, correctly shaped table when the read fails.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, bool pCompressed, bool IgnoreCheckStartDate = false, int OA_DebitorCreditorID = 0)
        {
            int iColumn;

            // Completes the caller's struct with the license type, connections, transactions and
            // timeout of the active database before any SQL is built from it.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The view field layout must be loaded before InsertResultFieldsIntoView runs, since
            // ConstructSQLForView reads it from WorkingDataTableForPreList.
            if (!PreAction(pDPCCstruct)) return false;

            // Wraps the generated view SQL as a derived table named after the view, so the
            // permission WHERE clause and the ORDER BY can refer to it by that name.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM(" + InsertResultFieldsIntoView(pDPCCstruct, pCompressed) + ") AS [" + ViewName + "] ";
            // Ascending item ID order is required by the merge loops in FillTurnoverByID and
            // FillBalancesByID, which walk the entry tables in the same order.
            MySaveDataToDatabaseForList[0].ORDERBY_String = "ORDER BY [" + ViewName + "].[OA_ItemsID]";
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String); ;

            // Compressed mode uses one turnover query with no sign filter. Otherwise slots 1 and 2
            // split entries into positive and negative amounts so they can fill the separate "+"
            // and "-" columns.
            if (pCompressed)
            {
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, "", Filter_String, OA_DebitorCreditorID); ;
                MySaveDataToDatabaseForList[2].SQL_SELECT_String = "";
            }
            else
            {
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, ">0", Filter_String, OA_DebitorCreditorID);
                MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, "<0", Filter_String, OA_DebitorCreditorID);
            }

            MySaveDataToDatabaseForList[3].SQL_SELECT_String = ConstrucesEntriesSELECTForStartBalance(pDPCCstruct, Filter_String, OA_DebitorCreditorID);

            // The -1 and the slot arrays are handed to ORIS_Tools as they are; on success
            // WorkingDataTableForList holds one table per slot.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");

                // Fallback read: the impossible condition 1=2 and blank entry slots return only
                // the schema of the item query, so the caller still receives a table with the
                // right columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                for (iColumn = 1; iColumn < MySaveDataToDatabaseForList.Length; iColumn++)
                {
                    MySaveDataToDatabaseForList[iColumn].TableName = "";
                    MySaveDataToDatabaseForList[iColumn].SQL_SELECT_String = "";
                }
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any failure in this second attempt is swallowed, and the caller's table is left
                // as it was.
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

            // One period row in ResultColumns adds one column per value kind when compressed and
            // two ("+" and "-") otherwise.
            int iBase = ResultColumns.Rows.Count;

            // Each value kind shown also adds a Start balance and a Balance column, hence the 2 or
            // 4. For example, a 20-column result with both kinds, compressed and 3 periods gives
            // 20 - 4 - 3*2 = 10. HasResult is not subtracted, so it counts as a base column.
            if (pDPCCstruct.ShowFinanceValues && pDPCCstruct.ShowStockValues)
            {
                if (pCompressed)
                {
                    BaseTableColumnsCount = ListDataTable.Columns.Count - 4 - iBase * 2;
                }
                else
                {
                    BaseTableColumnsCount = ListDataTable.Columns.Count - 4 - iBase * 4;
                }
            }
            else if (pDPCCstruct.ShowFinanceValues || pDPCCstruct.ShowStockValues)
            {
                if (pCompressed)
                {
                    BaseTableColumnsCount = ListDataTable.Columns.Count - 2 - iBase;
                }
                else
                {
                    BaseTableColumnsCount = ListDataTable.Columns.Count - 2 - iBase * 2;
                }
            }
            else
            {
                BaseTableColumnsCount = ListDataTable.Columns.Count;
            }

            EntriesForTurnover = WorkingDataTableForList[1];

            // Each fill is called with a name suffix that must match the column names produced by
            // InsertResultFieldsIntoView. For example, stock values in uncompressed mode write to
            // "<period>+ (quantity)" and "<period>- (quantity)".
            if (pCompressed)
            {
                if (pDPCCstruct.ShowFinanceValues)
                {
                    FillTurnoverByID(ref ListDataTable, pDPCCstruct, "", "Amount", EntriesForTurnover, false);
                    FillBalancesByID(ref ListDataTable, true, WorkingDataTableForList[3], pDPCCstruct, "", "Amount");
                }
                if (pDPCCstruct.ShowStockValues)
                {
                    FillTurnoverByID(ref ListDataTable, pDPCCstruct, " (quantity)", "Quantity", EntriesForTurnover, true);
                    FillBalancesByID(ref ListDataTable, true, WorkingDataTableForList[3], pDPCCstruct, " (quantity)", "Quantity");
                }
            }
            else
            {
                if (pDPCCstruct.ShowFinanceValues)
                {
                    FillTurnoverByID(ref ListDataTable, pDPCCstruct, "+", "Amount", EntriesForTurnover, false);

                    EntriesForTurnoverMinus = WorkingDataTableForList[2];
                    FillTurnoverByID(ref ListDataTable, pDPCCstruct, "-", "Amount", EntriesForTurnoverMinus, false);

                    FillBalancesByID(ref ListDataTable, false, WorkingDataTableForList[3], pDPCCstruct, "", "Amount");
                }
                if (pDPCCstruct.ShowStockValues)
                {
                    FillTurnoverByID(ref ListDataTable, pDPCCstruct, "+ (quantity)", "Quantity", EntriesForTurnover, true);

                    EntriesForTurnoverMinus = WorkingDataTableForList[2];
                    FillTurnoverByID(ref ListDataTable, pDPCCstruct, "- (quantity)", "Quantity", EntriesForTurnoverMinus, true);

                    FillBalancesByID(ref ListDataTable, false, WorkingDataTableForList[3], pDPCCstruct, " (quantity)", "Quantity");
                }
            }

            // Row removal happens before AcceptChanges, so the rows marked deleted are committed
            // out of the table together with the filled values.
            LastRemoveZeroResults(ref ListDataTable, pDPCCstruct);

            ListDataTable.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Reads the OA_ViewFields rows that belong to ViewName, ordered by SequenceNumber, into
        /// WorkingDataTableForPreList[0]. On failure it calls the rollback helper with the
        /// external-transaction flag and logs the error under the name ListRefresh.
        /// </summary>
        private bool PreAction(DPCCstruct pDPCCstruct)
        {
            MySaveDataToDatabaseForPreList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForPreList = new DataTable[1];

            MySaveDataToDatabaseForPreList[0].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";
            MySaveDataToDatabaseForPreList[0].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewName + "')";
            MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList, ActiveDatabase.DBCeConnection,
                                        ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                        ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the extra column list passed to ConstructSQLForView. Every added column reuses
        /// the table's FieldBoolean or FieldDouble field under a new alias, so the view gets typed
        /// columns with the result names, and they start out holding whatever those fields contain.
        /// Order per kind: Start balance, period columns, Balance.
        /// </summary>
        private string InsertResultFieldsIntoView(DPCCstruct pDPCCstruct, bool pCompressed)
        {
            string InsertSQLString;

            Tools MyTools = new Tools();

            InsertSQLString = ",[" + TableName + "].[FieldBoolean] AS [HasResult]";

            if (pDPCCstruct.ShowFinanceValues)
            {
                InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [Start balance]";

                // GetSplitPeriods refills ResultColumns by ref from the split type and the date
                // range. If it returns false, no period columns are added, but Start balance and
                // Balance still are.
                if (MyTools.GetSplitPeriods(pDPCCstruct.DiapazonSplitPeriod.ToString(), pDPCCstruct.DiapazonStartDate.Date, pDPCCstruct.DiapazonEndDate.Date, ref ResultColumns, true))
                {
                    if (pCompressed)
                    {
                        foreach (DataRow MyDR in ResultColumns.Rows)
                            InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [" + MyDR["Description"] + "]";
                    }
                    else
                    {
                        // Uncompressed mode gives each period a "+" and a "-" column, matching the
                        // sign-split turnover queries in slots 1 and 2.
                        foreach (DataRow MyDR in ResultColumns.Rows)
                        {
                            InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [" + MyDR["Description"] + "+]";
                            InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [" + MyDR["Description"] + "-]";
                        }
                    }
                }

                InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [Balance]";
            }

            if (pDPCCstruct.ShowStockValues)
            {

                InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [Start balance (quantity)]";

                // The same split is computed again for quantities, so ResultColumns holds the
                // periods from this last call when both value kinds are shown.
                if (MyTools.GetSplitPeriods(pDPCCstruct.DiapazonSplitPeriod.ToString(), pDPCCstruct.DiapazonStartDate.Date, pDPCCstruct.DiapazonEndDate.Date, ref ResultColumns, true))
                {
                    if (pCompressed)
                    {
                        foreach (DataRow MyDR in ResultColumns.Rows)
                            InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [" + MyDR["Description"] + " (quantity)]";
                    }
                    else
                    {
                        foreach (DataRow MyDR in ResultColumns.Rows)
                        {
                            InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [" + MyDR["Description"] + "+ (quantity)]";
                            InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [" + MyDR["Description"] + "- (quantity)]";
                        }
                    }
                }

                InsertSQLString = InsertSQLString + ",[" + TableName + "].[FieldDouble] AS [Balance (quantity)]";
            }

            return MyORIS_Tools.ConstructSQLForView(TableName, IDFieldName, WorkingDataTableForPreList[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                     ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, InsertSQLString);
        }

        /// <summary>
        /// Merges balance rows into item rows, with both tables sorted by item ID. iEntryRow
        /// remembers where the previous item stopped, so the entry table is scanned roughly once.
        /// Balance comes from a query summing everything before the end date, so Start balance is
        /// Balance minus this range's turnover. For example, a Balance of 150 with a Total of 40
        /// gives 110.
        /// </summary>
        private void FillBalancesByID(ref DataTable ListDataTable, bool pCompressed, DataTable pEntriesForBalances, DPCCstruct pDPCCstruct, string DescriptionNamePostFix, string EntryFielName)
        {
            int iEntryRow = 0, BalanceByIDsID, iRow, BalanceByIDsEntryID;
            DataRow BalanceByIDsDataRow;

            foreach (DataRow BalanceByIDsDataRow_Temp in ListDataTable.Rows)
            {
                BalanceByIDsID = MyORIS_Tools.GetIntValue(BalanceByIDsDataRow_Temp["OA_ItemsID"].ToString());

                // Entry rows with a smaller ID than the current item are skipped, and the first
                // larger ID stops the scan. That row is kept in iEntryRow, so the next item starts
                // from it.
                for (iRow = iEntryRow; iRow < pEntriesForBalances.Rows.Count; iRow++)
                {
                    iEntryRow = iRow;
                    BalanceByIDsDataRow = pEntriesForBalances.Rows[iRow];

                    BalanceByIDsEntryID = MyORIS_Tools.GetIntValue(BalanceByIDsDataRow["OA_ItemsID"].ToString());

                    if (BalanceByIDsID == BalanceByIDsEntryID)
                    {
                        BalanceByIDsDataRow_Temp["Balance" + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(BalanceByIDsDataRow[EntryFielName].ToString(), 8);

                        if (pCompressed)
                        {
                            BalanceByIDsDataRow_Temp["Start balance" + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(BalanceByIDsDataRow_Temp["Balance" + DescriptionNamePostFix].ToString(), 8) -
                                                                                                 MyORIS_Tools.GetDoubleValue(BalanceByIDsDataRow_Temp["Total" + DescriptionNamePostFix].ToString(), 8);
                        }
                        else
                        {
                            // Total- holds sums of negative entries, so subtracting it adds them
                            // back. For example, 150 - 60 - (-20) = 110.
                            BalanceByIDsDataRow_Temp["Start balance" + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(BalanceByIDsDataRow_Temp["Balance" + DescriptionNamePostFix].ToString(), 8) -
                                                                                                 MyORIS_Tools.GetDoubleValue(BalanceByIDsDataRow_Temp["Total+" + DescriptionNamePostFix].ToString(), 8) -
                                                                                                 MyORIS_Tools.GetDoubleValue(BalanceByIDsDataRow_Temp["Total-" + DescriptionNamePostFix].ToString(), 8);
                        }

                        // Marks the row as having data, which keeps it when zero results are
                        // removed.
                        BalanceByIDsDataRow_Temp["HasResult"] = true;
                    }
                    else
                    if (BalanceByIDsID < BalanceByIDsEntryID) break;
                }
            }
        }

        /// <summary>
        /// Merges turnover rows into item rows in the same sorted, single-pass way as
        /// FillBalancesByID. Each matching entry row is passed to SetResult, which adds it to the
        /// right period column and to the total for the given suffix. An item can match several
        /// entry rows, one per period group.
        /// </summary>
        private void FillTurnoverByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, string DescriptionNamePostFix, string EntryFielName, DataTable pEntriesForTurnover, bool IsQuantity)
        {
            int iEntryRow = 0, TurnoverByIDsID, iRow, TurnoverByIDsEntryID;
            DataRow TurnoverByIDsDataRow;

            foreach (DataRow TurnoverByIDsDataRow_Temp in ListDataTable.Rows)
            {
                TurnoverByIDsID = MyORIS_Tools.GetIntValue(TurnoverByIDsDataRow_Temp["OA_ItemsID"].ToString());

                for (iRow = iEntryRow; iRow < pEntriesForTurnover.Rows.Count; iRow++)
                {
                    iEntryRow = iRow;
                    TurnoverByIDsDataRow = pEntriesForTurnover.Rows[iRow];

                    TurnoverByIDsEntryID = MyORIS_Tools.GetIntValue(TurnoverByIDsDataRow["OA_ItemsID"].ToString());

                    if (TurnoverByIDsID == TurnoverByIDsEntryID)
                    {
                        SetResult(pDPCCstruct, TurnoverByIDsDataRow_Temp, TurnoverByIDsDataRow, DescriptionNamePostFix, EntryFielName, IsQuantity);
                    }
                    else
                    if (TurnoverByIDsID < TurnoverByIDsEntryID) break;
                }
            }
        }

        /// <summary>
        /// Writes one grouped entry row into an item row. The target column name is built from the
        /// entry's date parts and the suffix, and must match a column created by
        /// InsertResultFieldsIntoView. Any exception is swallowed, so an entry whose column is not
        /// found leaves only the changes made before the failure.
        /// </summary>
        private void SetResult(DPCCstruct pDPCCstruct, DataRow DR_DebCred, DataRow DR_Entries, string DescriptionNamePostFix, string EntryFielName, bool IsQuantity)
        {
            try
            {
                {
                    int EntryYear = 0, EntryMonth = 0, EntryDay = 0;

                    switch (pDPCCstruct.DiapazonSplitPeriod)
                    {
                        case SplitPeiodTypeENUM.None:
                            break;

                        // Day-based splits cannot be named from date parts alone. The entry date
                        // is rebuilt and added to the first period whose half-open range
                        // [FromDate, ToDate) contains it.
                        case SplitPeiodTypeENUM.Day:
                        case SplitPeiodTypeENUM.FiveDay:
                        case SplitPeiodTypeENUM.Week:
                        case SplitPeiodTypeENUM.TenDay:
                            EntryYear = MyORIS_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            EntryMonth = MyORIS_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());
                            EntryDay = MyORIS_Tools.GetIntValue(DR_Entries["TransactionDay"].ToString());
                            DateTime EntryDate = new DateTime(EntryYear, EntryMonth, EntryDay);

                            foreach (DataRow rwdata in ResultColumns.Rows)
                            {
                                if (EntryDate >= MyORIS_Tools.GetDateTimeValue((Convert.ToDateTime(rwdata["FromDate"])), true)
                                    && EntryDate < MyORIS_Tools.GetDateTimeValue((Convert.ToDateTime(rwdata["ToDate"])), true))
                                {
                                    DR_DebCred[rwdata["Description"].ToString() + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_DebCred[rwdata["Description"].ToString() + DescriptionNamePostFix].ToString(), 8) +
                                                                                                            MyORIS_Tools.GetDoubleValue(DR_Entries[EntryFielName].ToString(), 8);
                                    break;
                                }
                            }
                            break;

                        // Column name is the year, a dot and the two-digit month. The value is
                        // assigned rather than added, since the query's grouping gives one row per
                        // item and month.
                        case SplitPeiodTypeENUM.Month:
                            EntryYear = MyORIS_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            EntryMonth = MyORIS_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());
                            DR_DebCred[EntryYear.ToString() + "." + EntryMonth.ToString("00") + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_Entries[EntryFielName].ToString(), 8);
                            break;

                        // Quarter names use an unpadded quarter number after the dot, unlike the
                        // padded month.
                        case SplitPeiodTypeENUM.Quarter:
                            EntryYear = MyORIS_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            EntryMonth = MyORIS_Tools.GetIntValue(DR_Entries["TransactionQuarter"].ToString());
                            DR_DebCred[EntryYear.ToString() + "." + EntryMonth.ToString() + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_Entries[EntryFielName].ToString(), 8);
                            break;

                        case SplitPeiodTypeENUM.Year:
                            EntryYear = MyORIS_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                            DR_DebCred[EntryYear.ToString() + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_Entries[EntryFielName].ToString(), 8);
                            break;

                        default:
                            break;
                    }
                }

                // Every entry row also adds into the Total column for its suffix, whatever the
                // split, and FillBalancesByID later reads that total.
                DR_DebCred["Total" + DescriptionNamePostFix] = MyORIS_Tools.GetDoubleValue(DR_DebCred["Total" + DescriptionNamePostFix].ToString(), 8) +
                                                               MyORIS_Tools.GetDoubleValue(DR_Entries[EntryFielName].ToString(), 8);

                DR_DebCred["HasResult"] = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the closing balance query: entry sums per item for every transaction dated before
        /// the range end, with no start bound. GROUP BY and ORDER BY on item ID keep the output in
        /// the order FillBalancesByID expects.
        /// </summary>
        private string ConstrucesEntriesSELECTForStartBalance(DPCCstruct pDPCCstruct, string Filter, int OA_DebitorCreditorID)
        {
            string SQLString = "";

            SQLString = "SELECT ";
            if (pDPCCstruct.ShowFinanceValues)
            {
                // CurrenciesIDs "-1" sums Equivalent2, "0" sums Equivalent, and any other value
                // sums the raw Amount, which ConstructEntriesWHERE then limits to the listed
                // currencies.
                if (pDPCCstruct.CurrenciesIDs == "-1")
                {
                    SQLString += "SUM(E.Equivalent2) AS [Amount],";
                }
                else
                if (pDPCCstruct.CurrenciesIDs == "0")
                {
                    SQLString += "SUM(E.Equivalent) AS [Amount],";
                }
                else
                {
                    SQLString += "SUM(E.Amount) AS [Amount],";
                }
            }
            if (pDPCCstruct.ShowStockValues)
            {
                SQLString += "SUM(E.Stock) AS [Quantity],";
            }
            SQLString += "[A].[OA_ItemsID] AS [OA_ItemsID]";
            // RIGHT JOINs start from entries, but the WHERE conditions on [T] and [A] leave out
            // entries whose transaction or account did not match.
            SQLString += " FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";

            // On the compact edition the item filter is not applied to the entry query. Both
            // branches end with WHERE or AND, so the next fragment must begin with a bare
            // condition.
            if (ActiveDatabase.isDBCompactEdition)
            {
                SQLString += " WHERE ";
            }
            else
            {
                if (Filter == "")
                {
                    SQLString += " WHERE ";
                }
                else
                {
                    SQLString = SQLString + " WHERE [A].[OA_ItemsID] IN (SELECT [OA_ItemsID] FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(Filter) + ") AND ";
                }
            }

            // Limits entries to transactions that have at least one entry on an account of the
            // given debtor or creditor.
            if (OA_DebitorCreditorID != 0)
            {
                SQLString = SQLString + "([E].[OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Entries] WHERE [OA_Entries].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_DebitorCreditorID]=" + OA_DebitorCreditorID.ToString() + "))) AND ";
            }

            SQLString += ConstructEntriesWHERE(pDPCCstruct, "", true);

            SQLString += " GROUP BY [A].[OA_ItemsID]";

            SQLString += " ORDER BY [A].[OA_ItemsID]";

            return SQLString;
        }

        /// <summary>
        /// Builds a turnover query for the date range, grouped by item and by the date parts that
        /// the split needs, and ordered the same way. MoreOrLessZero is "", "&gt;0" or "&lt;0" and
        /// selects all, positive or negative entries. The date part aliases produced here are the
        /// names SetResult reads.
        /// </summary>
        private string ConstrucesEntriesSELECTForTurnover(DPCCstruct pDPCCstruct, string MoreOrLessZero, string Filter, int OA_DebitorCreditorID)
        {
            string SQLString = "";

            SQLString = "SELECT ";
            if (pDPCCstruct.ShowFinanceValues)
            {
                if (pDPCCstruct.CurrenciesIDs == "-1")
                {
                    SQLString += "SUM(E.Equivalent2) AS [Amount],";
                }
                else
                if (pDPCCstruct.CurrenciesIDs == "0")
                {
                    SQLString += "SUM(E.Equivalent) AS [Amount],";
                }
                else
                {
                    SQLString += "SUM(E.Amount) AS [Amount],";
                }
            }
            if (pDPCCstruct.ShowStockValues)
            {
                SQLString += "SUM(E.Stock) AS [Quantity],";
            }
            SQLString += "[A].[OA_ItemsID] AS [OA_ItemsID]";
            // Day-based splits need year, month and day, because the periods are matched by date
            // in SetResult rather than by name.
            switch (pDPCCstruct.DiapazonSplitPeriod)
            {
                case SplitPeiodTypeENUM.None:
                    break;

                case SplitPeiodTypeENUM.Day:
                case SplitPeiodTypeENUM.FiveDay:
                case SplitPeiodTypeENUM.Week:
                case SplitPeiodTypeENUM.TenDay:
                    SQLString = SQLString + ",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Month , [T].[TransactionDate]) AS [TransactionMonth], DatePart(Day , [T].[TransactionDate]) AS [TransactionDay]";
                    break;

                case SplitPeiodTypeENUM.Month:
                    SQLString = SQLString + ",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Month , [T].[TransactionDate]) AS [TransactionMonth]";
                    break;

                case SplitPeiodTypeENUM.Quarter:
                    SQLString = SQLString + ",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Quarter , [T].[TransactionDate]) AS [TransactionQuarter]";
                    break;

                case SplitPeiodTypeENUM.Year:
                    SQLString = SQLString + ",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear]";
                    break;

                default:
                    break;
            }
            SQLString += " FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
            if (ActiveDatabase.isDBCompactEdition)
            {
                SQLString = SQLString + " WHERE ";
            }
            else
            {
                if (Filter == "")
                {
                    SQLString = SQLString + " WHERE ";
                }
                else
                {
                    SQLString = SQLString + " WHERE [A].[OA_ItemsID] IN (SELECT [OA_ItemsID] FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(Filter) + ") AND ";
                }
            }

            if (OA_DebitorCreditorID != 0)
            {
                SQLString = SQLString + "([E].[OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Entries] WHERE [OA_Entries].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_DebitorCreditorID]=" + OA_DebitorCreditorID.ToString() + "))) AND ";
            }

            SQLString += ConstructEntriesWHERE(pDPCCstruct, MoreOrLessZero, false);

            // The GROUP BY must repeat the same DatePart expressions as the SELECT, since the
            // aliases cannot be used there.
            SQLString += " GROUP BY [A].[OA_ItemsID]";

            switch (pDPCCstruct.DiapazonSplitPeriod)
            {
                case SplitPeiodTypeENUM.None:
                    break;

                case SplitPeiodTypeENUM.Day:
                case SplitPeiodTypeENUM.FiveDay:
                case SplitPeiodTypeENUM.Week:
                case SplitPeiodTypeENUM.TenDay:
                    SQLString = SQLString + ",DatePart(Year , [T].[TransactionDate]), DatePart(Month , [T].[TransactionDate]), DatePart(Day , [T].[TransactionDate])";
                    break;

                case SplitPeiodTypeENUM.Month:
                    SQLString = SQLString + ",DatePart(Year , [T].[TransactionDate]), DatePart(Month , [T].[TransactionDate])";
                    break;

                case SplitPeiodTypeENUM.Quarter:
                    SQLString = SQLString + ",DatePart(Year , [T].[TransactionDate]), DatePart(Quarter , [T].[TransactionDate])";
                    break;

                case SplitPeiodTypeENUM.Year:
                    SQLString = SQLString + ",DatePart(Year , [T].[TransactionDate])";
                    break;

                default:
                    break;
            }

            // ORDER BY starts with the item ID for the merge loops, then uses the aliases so the
            // date groups come out in order within each item.
            SQLString += " ORDER BY [A].[OA_ItemsID]";

            switch (pDPCCstruct.DiapazonSplitPeriod)
            {
                case SplitPeiodTypeENUM.None:
                    break;

                case SplitPeiodTypeENUM.Day:
                case SplitPeiodTypeENUM.FiveDay:
                case SplitPeiodTypeENUM.Week:
                case SplitPeiodTypeENUM.TenDay:
                    SQLString = SQLString + ",[TransactionYear],[TransactionMonth],[TransactionDay]";
                    break;

                case SplitPeiodTypeENUM.Month:
                    SQLString = SQLString + ",[TransactionYear],[TransactionMonth]";
                    break;

                case SplitPeiodTypeENUM.Quarter:
                    SQLString = SQLString + ",[TransactionYear],[TransactionQuarter]";
                    break;

                case SplitPeiodTypeENUM.Year:
                    SQLString = SQLString + ",[TransactionYear]";
                    break;

                default:
                    break;
            }

            return SQLString;
        }

        /// <summary>
        /// Returns conditions with no leading AND, to follow the WHERE or AND left by the callers.
        /// Rows must have Delay 0 and an item ID above 0. The sign filter applies to the same
        /// currency column that the SELECT sums.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, string MoreOrLessZero, bool IsStartBalance)
        {
            string WhereString = "";

            WhereString += " [T].[Delay]=0 AND [A].[OA_ItemsID]>0";

            if (MoreOrLessZero != "")
            {
                if (pDPCCstruct.CurrenciesIDs == "-1")
                {
                    WhereString = WhereString + " AND [E].[Equivalent2]" + MoreOrLessZero;
                }
                else
                if (pDPCCstruct.CurrenciesIDs == "0")
                {
                    WhereString = WhereString + " AND [E].[Equivalent]" + MoreOrLessZero;
                }
                else
                {
                    WhereString = WhereString + " AND [E].[Amount]" + MoreOrLessZero;
                }
            }

            // Balance takes everything before the end date. Turnover takes the half-open range
            // from start to end, so Balance minus turnover equals the balance before the start
            // date.
            if (IsStartBalance)
            {
                WhereString = WhereString + " AND [T].[TransactionDate]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
            }
            else
            {
                WhereString = WhereString + " AND [T].[TransactionDate]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[TransactionDate]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
            }

            // "0" and "-1" select an equivalent column and add no currency filter; any other
            // non-empty value is treated as a list of currency IDs.
            if (MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "")
            {
                if (pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1")
                {
                    WhereString = WhereString + " AND [E].[OA_CurrenciesID] IN (" + SafeIDList(pDPCCstruct.CurrenciesIDs) + ")";
                }
            }

            if (MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "") WhereString = WhereString + " AND [E].[OA_CostCentreID] IN (" + SafeIDList(pDPCCstruct.CostCentreIDs) + ")";
            if (MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "") WhereString = WhereString + " AND [E].[OA_CostUnitID] IN (" + SafeIDList(pDPCCstruct.CostUnitIDs) + ")";

            return WhereString;
        }

        /// <summary>
        /// Keeps only digits, commas, minus signs and spaces before a list goes into an IN clause.
        /// For example, "3, 7;x" becomes "3, 7".
        /// </summary>
        private string SafeIDList(string IDs)
        {
            string Result = "";

            foreach (char IDChar in (IDs ?? ""))
            {
                if (char.IsDigit(IDChar) || IDChar == ',' || IDChar == '-' || IDChar == ' ') Result += IDChar;
            }

            return Result;
        }

        /// <summary>
        /// Walks backwards so index positions stay valid while rows are deleted. Rows whose
        /// HasResult is not true are removed unless ShowZeroResults is set.
        /// </summary>
        private void LastRemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            if (pDPCCstruct.ShowZeroResults) return;

            for (int RE = ListDataTable.Rows.Count - 1; RE >= 0; RE--)
            {
                if (!MyORIS_Tools.GetBooleanValue(ListDataTable.Rows[RE]["HasResult"].ToString()))
                {
                    ListDataTable.Rows[RE].Delete();
                }
            }
        }

        #endregion
    }
}
