/*
 * Builds a list of account balances for an account tree as of one date. For amount, equivalent and
 * equivalent2 it splits each balance into debit and credit columns, and it also keeps stock
 * quantities, unit costs and a one-row totals table. ListFillData sets up two reads: the filtered
 * balances view, and the sums of entries per account. ListRefresh then loads both and may rescale
 * the equivalents by a cross rate. It copies each account's sums into that account's row. For
 * parent accounts whose children were filtered out, it queries whole-subtree totals through rows
 * it writes to OA_TreeBranches and later deletes. Finally it nets and rolls the balances up from
 * the deepest level to the roots, and drops rows that have nothing to show. Class fields carry
 * state from step to step, so the steps must run in the order ListRefresh calls them.
 */
using GalmeBex;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. A caller loads data with GetDataTable or ListFillData, and after that can
    /// call ListRefresh again with new filters. PageCount, RowCount, Statistics and
    /// EntriesForBalance describe the most recent refresh.
    /// </summary>
    [ComVisible(true)]
    public class Balances : IDisposable
    {
        #region Initialize

        /// <summary>
        /// One tool instance serves every database read and write, value conversion and error
        /// detail in this class. Dispose releases it.
        /// </summary>
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        DataTable Entries = new DataTable();
        /// <summary>
        /// Holds the entry sums per account (Amount, Equivalent, Equivalent2, Stock, OA_AccountsID)
        /// up to the report date, read as the second table in ListRefresh. Its Equivalent columns
        /// may be rescaled in place by the cross-rate step.
        /// </summary>
        public DataTable EntriesForBalance = new DataTable();
        /// <summary>
        /// Holds entry sums grouped by ParentID for the subtrees of parent accounts that have no
        /// children in the list. It is reset before each fill.
        /// </summary>
        public DataTable EntriesByParent = new DataTable();
        /// <summary>
        /// A single-row table of grand totals over the root accounts. Its columns are created on
        /// the first refresh, and its one row is rebuilt on every refresh.
        /// </summary>
        public DataTable Statistics = new DataTable();

        /// <summary>
        /// ViewName serves as the list source, as the name passed to the permission filter and as
        /// the key looked up in OA_Views.
        /// </summary>
        public string ViewName = "ViewBalances";
        public string TableName = "OA_Accounts";
        public string IDFieldName = "OA_AccountsID";

        private DataBase ActiveDatabase;
        private bool IsExternalDBTransaction;

        /// <summary>
        /// Set after each successful read to one less than the column index of HasResult in the
        /// list table; for example, HasResult at index 12 gives 11.
        /// </summary>
        public int BaseTableColumnsCount = 0;


        /// <summary>
        /// Pending rows for OA_TreeBranches, each a non-leaf account ID tagged with this run's
        /// identity ID.
        /// </summary>
        private DataTable BranchesDataTable = new DataTable();
        /// <summary>
        /// Every non-leaf account and its parent, loaded by InitializeBranchIds.
        /// SaveProgenyParentIDs walks subtrees through this table.
        /// </summary>
        private DataTable NotLeafeIDs = new DataTable();

        /// <summary>
        /// Two read specifications, created anew in ListFillData: index 0 is the balances view, and
        /// index 1 is the read-only entry sums.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;//0 basee table 1 entries

        /// <summary>
        /// Passed by reference to ReadDataFromDatabase, so the helper can create or reuse them
        /// across refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        #region Local variablaes as class globals
        private string AllCombineParenIDs = "";
        /// <summary>
        /// A sorted snapshot of the list rows. FillBalancesByID reassigns it sorted by account ID,
        /// and DetectParentWithoutProgeny reassigns it sorted by ParentID.
        /// </summary>
        private DataRow[] ListDataTableDR;
        #endregion

        #region Local variablaes for save branches into database
        private SqlCeDataAdapter BranchesCeAdapter;
        private SqlCeCommandBuilder BranchesCeCommandBuilder;

        private SqlDataAdapter BranchesAdapter;
        private SqlCommandBuilder BranchesCommandBuilder;

        /// <summary>
        /// The ID of the OA_TreeBranchesIdentity row created for the current run. Every branch row
        /// carries it, so the subtree query and the cleanup touch only this run's rows.
        /// </summary>
        private int OA_TreeBranchesIdentityID;
        #endregion

        #endregion Initialize end



        #region Disposer

        /// <summary>
        /// Releases the managed tables and the tool instance; there is no finalizer work to
        /// suppress beyond the standard pattern.
        /// </summary>
        public void Dispose()
        {
                Dispose(true);
                GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
                // Only managed references are dropped, and the tool instance is the only member
                // disposed explicitly.
                if (disposing)
                {
                        WorkingDataTableForList = null;
                        Entries = null;
                        EntriesForBalance = null;
                        EntriesByParent = null;
                        Statistics = null;
                        BranchesDataTable = null;
                        NotLeafeIDs = null;
                        MyDORVOTRO_Tools.Dispose();
                }
        }

        #endregion


        #region Public properties

        #region Returns Page and Row counts

        /// <summary>
        /// Reads the page count that ReadDataFromDatabase stored in the view specification.
        /// ListFillData must have run first, because the array is created only there.
        /// </summary>
        public int PageCount
        {
                get
                {
                        if (MySaveDataToDatabaseForList.Length > 0)
                                return MySaveDataToDatabaseForList[0].PageCount;
                        return 0;
                }
        }

        /// <summary>
        /// Reads the total row count reported for the balances view. Like PageCount, it depends on
        /// ListFillData having created the specification array.
        /// </summary>
        public int RowCount
        {
                get
                {
                        if (MySaveDataToDatabaseForList.Length > 0)
                                return MySaveDataToDatabaseForList[0].RowCount;
                        return 0;
                }
        }
        #endregion

        #endregion

        #region Get list data table
        /// <summary>
        /// Convenience entry that always skips the start-date check and ignores the success flag.
        /// On a failed read the caller gets the empty fallback table or a new empty table.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC,
  int SELECT_TOP_RecordsCount = 0, // = 0return all records which found
  string Filter_String = "",
  string SORT_String = "",
  int PageNumber = 0)
        {
                DataTable ListDataTable = new DataTable();
                ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, true, PageNumber);
                return ListDataTable;
        }


        /// <summary>
        /// Stores the database, resets both read specifications with the given paging and filter,
        /// and runs a full refresh. It returns ListRefresh's result.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct,
                int SELECT_TOP_RecordsCount = 0, // 0 return all records which found
                string Filter_String = "",
                string SORT_String = "",
                bool IgnoreCheckStartDate = false,
          int PageNumber = 0)
        {
                ActiveDatabase = pActiveDatabase;

                // New arrays on every call, so filter, sort and paging settings from earlier calls
                // are not carried over.
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];

                MySaveDataToDatabaseForList[0].TableName = ViewName;
                MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
                MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
                MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
                MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
                MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

                MySaveDataToDatabaseForList[1].TableName = "OA_Entries";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";
                // The entries read only supplies sums; nothing in it is written back.
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

                return (ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, IgnoreCheckStartDate));
        }



        /// <summary>
        /// Runs the whole pipeline. It reads the view and the entry sums, applies the cross rate,
        /// fills balances, handles parents whose children are hidden, rolls up to the roots, and
        /// removes empty rows. It returns false only when the database read fails.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct,
                bool IgnoreCheckStartDate = false)
        {
                // Prepares pDPCCstruct with the license type, connections, transactions and
                // timeout of the active database before it is used to build SQL.
                MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, false, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
              
              MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
                // The user filter is wrapped by the view permission filter. The entries query
                // built next embeds this WHERE string, so the two lines must stay in this order.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);

                // Sums are ordered by account ID so that FillBalancesByID can merge them against
                // list rows sorted the same way.
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForBalances(pDPCCstruct);
                MySaveDataToDatabaseForList[1].ORDERBY_String = "OA_AccountsID";

                if (!IgnoreCheckStartDate)
                {
                        Tools MyTools = new Tools();
                        // A report date before the start date is logged but does not stop the
                        // refresh. The filter becomes 1=2, so the list comes back with its columns
                        // and no rows.
                        if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.Date))
                        {
                                ActiveDatabase.ErrorAdd(51124, "", "<T>Date</T> <d>" + pDPCCstruct.Date + "</d>\n" +
                                        "<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>", MyDORVOTRO_Tools.ErrorCommand,
                                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                        this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                        }
                        MyTools.Dispose();
                        MyTools = null;
                }

                // Reads the view into WorkingDataTableForList[0] and the entry sums into [1],
                // using whichever connection and transaction the database holds.
                if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                 ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
  ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                {
                        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                "ListRefresh", "JaldaDor", 0);
                        // On a failed read, it retries with a filter that matches nothing and with
                        // no entries query, so the caller still gets a table with the right
                        // columns. The method returns false whether or not the retry succeeds.
                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                        MySaveDataToDatabaseForList[1].SQL_SELECT_String = "";

                        if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                         ActiveDatabase.DBCeConnection,
                          ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
                  ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                ListDataTable = WorkingDataTableForList[0];

                        return false;
                }

                ListDataTable = WorkingDataTableForList[0];
                EntriesForBalance = WorkingDataTableForList[1];

                // HasResult marks where the view's own columns end; for example, HasResult at
                // index 12 gives 11.
                BaseTableColumnsCount = MyDORVOTRO_Tools.GetColumnIndexInDatatable(WorkingDataTableForList[0], "HasResult") - 1;

                #region Check for apply cross rate logic
                // The cross rate applies only when a cross-rate currency is set and there are
                // entry sums to rescale. If GetRate fails, the values stay unchanged.
                if ((pDPCCstruct.CrossRateCurrency != null) && (pDPCCstruct.CrossRateCurrency.Trim() != "") && (EntriesForBalance.Rows.Count > 0))
                {
                        Currency TMPCurrency = new Currency();
                        double LocalRate = 1;
                        if (TMPCurrency.GetRate(pDPCCstruct.Date, pDPCCstruct.CrossRateCurrency, ActiveDatabase))
                        {

                                // With CurrenciesIDs "0", Equivalent is divided by Rate per unit.
                                // For example, Rate 250 with NumberOfUnits 100 gives 2.5, so an
                                // Equivalent of 500 becomes 200.
                                if (pDPCCstruct.CurrenciesIDs == "0") // get only equivalent
                                {
                                        LocalRate = TMPCurrency.Rate;
                                        if (TMPCurrency.NumberOfUnits != 0)
                                                LocalRate /= TMPCurrency.NumberOfUnits;

                                        // A zero rate sets every Equivalent to zero rather than
                                        // dividing by it.
                                        if (LocalRate != 0)
                                                for (int EntriesIndex = 0; EntriesIndex < EntriesForBalance.Rows.Count; EntriesIndex++)
                                                        EntriesForBalance.Rows[EntriesIndex]["Equivalent"] = MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[EntriesIndex]["Equivalent"].ToString()) / LocalRate;
                                        else
                                                for (int EntriesIndex = 0; EntriesIndex < EntriesForBalance.Rows.Count; EntriesIndex++)
                                                        EntriesForBalance.Rows[EntriesIndex]["Equivalent"] = 0;

                                }

                                // With CurrenciesIDs "-1", Equivalent2 is divided by Rate2 as is,
                                // without a NumberOfUnits adjustment, and a zero Rate2 zeroes the
                                // column.
                                if (pDPCCstruct.CurrenciesIDs == "-1") // get only equivalent2
                                {
                                        LocalRate = TMPCurrency.Rate2;
                                        if (LocalRate != 0)
                                                for (int EntriesIndex = 0; EntriesIndex < EntriesForBalance.Rows.Count; EntriesIndex++)
                                                        EntriesForBalance.Rows[EntriesIndex]["Equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[EntriesIndex]["Equivalent2"].ToString()) / LocalRate;
                                        else
                                                for (int EntriesIndex = 0; EntriesIndex < EntriesForBalance.Rows.Count; EntriesIndex++)
                                                        EntriesForBalance.Rows[EntriesIndex]["Equivalent2"] = 0;


                                }
                        }
                        TMPCurrency.Dispose();
                        TMPCurrency = null;
                }
                #endregion

                // The order matters. The statistics row must exist before roots are added. Direct
                // balances must be set before childless parents get their subtree totals.
                // HasResult must be set on all rows before StartAndSumUp and RemoveZeroResults
                // read it.
                AddStatisticsFields(pDPCCstruct);

                FillBalancesByID(ref ListDataTable, pDPCCstruct);



                DetectParentWithoutProgeny(ref ListDataTable, pDPCCstruct);

                StartAndSumUp(ref ListDataTable, pDPCCstruct);

                RemoveZeroResults(ref ListDataTable, pDPCCstruct);

                // Commits the rows marked deleted by RemoveZeroResults, so they leave the table,
                // and resets the row states of the values just computed.
                ListDataTable.AcceptChanges();
                return true;
        }

        /// <summary>
        /// Builds the entry conditions shared by every query, starting with AND when the caller
        /// already has a WHERE. Only undelayed transactions dated on or before the report day
        /// count. Start balances are excluded unless IsLastBalance is set. Currency, cost centre
        /// and cost unit lists narrow the entries when given.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, bool GlueAND, bool IsLastBalance)
        {

                string LocalWHEREstring = "";
                if (GlueAND)
                        LocalWHEREstring = " AND ";
                else
                        LocalWHEREstring = " WHERE ";



                LocalWHEREstring += " [T].[Delay]=0 ";

                if (!IsLastBalance)
                        LocalWHEREstring += " AND [T].[IsStartBalance]=0 ";


                // Comparing with "less than the next day's midnight" includes transactions at any
                // time on the report day.
                LocalWHEREstring += " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.Date.Date.AddDays(1), ActiveDatabase.isDBCompactEdition);

                // "0" and "-1" select the equivalent-only and equivalent2-only modes rather than
                // currency IDs, so they add no currency filter.
                if ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "") &&
                        (pDPCCstruct.CurrenciesIDs != "0") && (pDPCCstruct.CurrenciesIDs != "-1"))
                        LocalWHEREstring += " AND [E].[OA_CurrenciesID] IN (" + ToIDList(pDPCCstruct.CurrenciesIDs) + ")";

                if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "")
                        LocalWHEREstring += " AND [E].[OA_CostCentreID] IN (" + ToIDList(pDPCCstruct.CostCentreIDs) + ")";

                if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "")
                        LocalWHEREstring += " AND [E].[OA_CostUnitID] IN (" + ToIDList(pDPCCstruct.CostUnitIDs) + ")";

                return LocalWHEREstring;
        }

        /// <summary>
        /// Normalizes a comma-separated ID list before it goes into SQL; for example, " 3, 5"
        /// becomes "3,5". If any part is not an integer, the whole list becomes NULL, and IN (NULL)
        /// matches no rows.
        /// </summary>
        private string ToIDList(string IDs)
        {
                string[] Parts = IDs.Split(',');
                for (int i = 0; i < Parts.Length; i++)
                {
                        long ID;
                        if (!long.TryParse(Parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ID))
                                return "NULL";
                        Parts[i] = ID.ToString(CultureInfo.InvariantCulture);
                }
                return string.Join(",", Parts);
        }

        /// <summary>
        /// Appends the computed balance columns to a list table. The empty catch ignores failures
        /// such as a column name that already exists.
        /// </summary>
        private void AddAdditionalFields(ref DataTable ListDataTable, DPCCstruct pDCPWstruct)
        {
                try
                {
                        ListDataTable.Columns.Add("ParentIDs", typeof(string));
                        ListDataTable.Columns.Add("HasResult", typeof(bool));

                        ListDataTable.Columns.Add("IsRoot", typeof(bool));

                        ListDataTable.Columns.Add("Debit balance", typeof(double));
                        ListDataTable.Columns.Add("Credit balance", typeof(double));
                        ListDataTable.Columns.Add("Stock balance", typeof(double));

                        ListDataTable.Columns.Add("Debit equivalent", typeof(double));
                        ListDataTable.Columns.Add("Credit equivalent", typeof(double));

                        ListDataTable.Columns.Add("Debit equivalent2", typeof(double));
                        ListDataTable.Columns.Add("Credit equivalent2", typeof(double));
                }
                catch
                {

                }
        }

        /// <summary>
        /// Creates the seven total columns the first time. On later refreshes it only clears the
        /// old row, so the columns persist.
        /// </summary>
        private void AddStatisticsFields(DPCCstruct pDPCCstruct)
        {
                if (Statistics.Columns.Count == 0)
                {
                        try
                        {
                                {
                                        Statistics.Columns.Add("Debit balance", typeof(double));
                                        Statistics.Columns.Add("Credit balance", typeof(double));
                                        Statistics.Columns.Add("Debit equivalent", typeof(double));
                                        Statistics.Columns.Add("Credit equivalent", typeof(double));
                                        Statistics.Columns.Add("Debit equivalent2", typeof(double));
                                        Statistics.Columns.Add("Credit equivalent2", typeof(double));
                                        Statistics.Columns.Add("Stock balance", typeof(double));
                                }
                        }
                        catch
                        {

                        }
                }
                else
                        Statistics.Clear();

                // Statistics.Rows[0] is the accumulator that SumBalanceStatistics and
                // SumStatistics add into. It starts with every field DBNull, which GetDoubleValue
                // is relied on to read as zero.
                Statistics.Rows.Add(); //create 1st empty row
        }

        /// <summary>
        /// Finds non-leaf accounts in the list that have no child rows in it, for example because
        /// the filter hid the children. For each one it records the IDs of its whole non-leaf
        /// subtree in ParentIDs. It then fetches totals grouped by parent for those subtrees and
        /// deletes the scratch branch rows.
        /// </summary>
        private void DetectParentWithoutProgeny(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
                // One snapshot is sorted by ParentID and the other by account ID, so HasProgeny
                // can scan both in step with a single moving index.
                ListDataTableDR = ListDataTable.Select("", "[ParentID]");
                DataRow[] ListDataTableDR1 = ListDataTable.Select("", "[OA_AccountsID]");

                int StartParentIDIndex = 0;
                AllCombineParenIDs = "";
                bool IsFirstRunn = true;

                for (int i = 0; i < ListDataTableDR1.Length; i++)
                {
                        DataRow Dr = ListDataTableDR1[i];
                        // Leaf accounts are skipped. A non-leaf account qualifies only when no
                        // list row names it as ParentID.
                        if ((!MyDORVOTRO_Tools.GetBooleanValue(Dr["Leaf"].ToString())) &&
                                (!HasProgeny(ListDataTableDR, int.Parse(Dr["OA_AccountsID"].ToString()),
                                int.Parse(Dr["Level"].ToString()),
                ref StartParentIDIndex)))
                        {
                                string CommaSeparatedParentIDs = "";

                                // The branch table, identity row and non-leaf list are created
                                // only when the first childless parent is found.
                                if (IsFirstRunn)
                                {
                                        InitializeBranchIds();
                                        IsFirstRunn = false;
                                }

                                // Collects the account and all its non-leaf descendants; an
                                // account 10 with non-leaf children 11 and 12, where 12 has child
                                // 15, gets "11,15,12,10".
                                SaveProgenyParentIDs(Dr["OA_AccountsID"].ToString(), ref CommaSeparatedParentIDs);

                                Dr["ParentIDs"] = CommaSeparatedParentIDs;
                        }
                }
                // SaveBranches returns false when no branches were collected or the Compact write
                // failed. In that case no subtree totals are fetched and nothing is deleted.
                if (SaveBranches())
                {
                        // Instead of a literal list, a subquery over this run's branch rows serves
                        // as the parent ID set, so the IN clause holds a single SELECT however
                        // large the subtree is.
                        GetTurnsByParent(ref ListDataTable, pDPCCstruct, "SELECT [ID] FROM [OA_TreeBranches] WHERE [OA_TreeBranchesIdentityID]=" + OA_TreeBranchesIdentityID);

                        //delete branches
                        MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TreeBranches] WHERE [OA_TreeBranchesIdentityID]=" + OA_TreeBranchesIdentityID,
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        // The identity row is removed after its branch rows, which leaves no trace
                        // of the run in either table.
                        MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TreeBranchesIdentity] WHERE [OA_TreeBranchesIdentityID]=" + OA_TreeBranchesIdentityID,
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }

                ListDataTableDR1 = null;
        }


        /// <summary>
        /// Writes the collected branch rows to OA_TreeBranches. On Compact Edition it uses the
        /// adapter and command builder, and on SQL Server it uses a bulk copy inside the current
        /// transaction. It returns false when there is nothing to write or the Compact update
        /// throws.
        /// </summary>
        private bool SaveBranches()
        {
                // NotLeafeIDs is filled only by InitializeBranchIds, so on a first run an empty
                // table means no childless parent was found.
                if (NotLeafeIDs.Rows.Count == 0)
                { return false; }
                if (ActiveDatabase.isDBCompactEdition == true)
                {
                        try
                        {
                                // The command builder created in InitializeBranchIds supplies the
                                // INSERT for every added row.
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
                    // The bulk copy runs in the active transaction, so the later SELECT and DELETE
                    // on the same connection see its rows. The whole table goes in one batch.
                    using (SqlBulkCopy Bcopy = new SqlBulkCopy(ActiveDatabase.DBConnection, SqlBulkCopyOptions.Default, ActiveDatabase.oTrans))
                    {
                        Bcopy.BatchSize = BranchesDataTable.Rows.Count;
                        Bcopy.DestinationTableName = "dbo.OA_TreeBranches";
                        Bcopy.WriteToServer(BranchesDataTable);
                    }
                        BranchesAdapter.Dispose();
                        BranchesCommandBuilder.Dispose();
                }
                // Clearing the rows keeps the next run from sending this run's branches again.
                BranchesDataTable.Clear();
                BranchesDataTable.Dispose();
                return true;
        }

        /// <summary>
        /// Loads every non-leaf account ordered by level and parent, and inserts a new
        /// OA_TreeBranchesIdentity row to get this run's ID. It then fills BranchesDataTable from a
        /// query that matches no rows yet, so the table gets the [ID] and
        /// [OA_TreeBranchesIdentityID] columns for the rows added later.
        /// </summary>
        private void InitializeBranchIds()
        {
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[ParentID] FROM OA_Accounts WHERE [Leaf]=0 ORDER BY [Level],[ParentID],[OA_AccountsID]",
                                NotLeafeIDs, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                string tmpTreeBranchSQLString = "SELECT [ID],[OA_TreeBranchesIdentityID] FROM [OA_TreeBranches] WHERE [OA_TreeBranchesIdentityID]=";

                if (ActiveDatabase.isDBCompactEdition)
                {
                        // InsertIntoDB returns the new identity value that tags this run's
                        // branches.
                        OA_TreeBranchesIdentityID = MyDORVOTRO_Tools.InsertIntoDB("OA_TreeBranchesIdentity",
                "OA_TreeBranchesIdentityID", "", "", ActiveDatabase.DBCeConnection, null, ActiveDatabase.CommandTimeout);
                        tmpTreeBranchSQLString += (OA_TreeBranchesIdentityID).ToString();

                        BranchesCeAdapter = new SqlCeDataAdapter(tmpTreeBranchSQLString, ActiveDatabase.DBCeConnection);
                        BranchesCeCommandBuilder = new SqlCeCommandBuilder(BranchesCeAdapter);
                        // Fill brings back only the schema, because no branch rows exist yet for a
                        // newly created identity.
                        BranchesCeAdapter.Fill(BranchesDataTable);
                }
                else
                {
                        OA_TreeBranchesIdentityID = MyDORVOTRO_Tools.InsertIntoDB("OA_TreeBranchesIdentity",
                 "OA_TreeBranchesIdentityID", "", "", ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout);
                        tmpTreeBranchSQLString += (OA_TreeBranchesIdentityID).ToString();

                        BranchesAdapter = new SqlDataAdapter(tmpTreeBranchSQLString, ActiveDatabase.DBConnection);
                        BranchesCommandBuilder = new SqlCommandBuilder(BranchesAdapter);
                        BranchesAdapter.Fill(BranchesDataTable);
                }

        }

        /// <summary>
        /// Depth-first walk over NotLeafeIDs. Children are added before their parent, so every
        /// non-leaf descendant is written to BranchesDataTable and appended to the comma list, with
        /// the starting account last.
        /// </summary>
        private void SaveProgenyParentIDs(string ParentID, ref string CombineParenIDs)
        {
                DataRow[] ProgenyDataRows = NotLeafeIDs.Select("[ParentID]='" + ParentID + "'");
                for (int i = 0; i < ProgenyDataRows.Length; i++)
                        SaveProgenyParentIDs(ProgenyDataRows[i]["OA_AccountsID"].ToString(), ref CombineParenIDs);

                // The ID goes in as an object, and the column types come from the schema filled in
                // InitializeBranchIds.
                BranchesDataTable.Rows.Add(new object[] { ParentID, OA_TreeBranchesIdentityID });

                CombineParenIDs += ((CombineParenIDs == "") ? "" : ",") + ParentID;
        }

        /// <summary>
        /// Merge-style check whether any row has IDValue as ParentID. The rows are sorted by
        /// ParentID, and callers pass IDs in ascending order. StartParentIDIndex skips rows whose
        /// ParentID is below IDValue, so later calls resume there instead of rescanning from zero.
        /// </summary>
        private bool HasProgeny(DataRow[] ListDataTableDR, int IDValue, int CurrentLevel,
 ref int StartParentIDIndex)
        {
                for (int i = StartParentIDIndex; i < ListDataTableDR.Length; i++)
                {
                        int TmpParentID = int.Parse(ListDataTableDR[i]["ParentID"].ToString());

                        // A match leaves the index in place, because the next, larger ID cannot
                        // match rows already passed.
                        if (TmpParentID == IDValue)
                                return true;

                        else if (TmpParentID > IDValue)
                                return false;

                        StartParentIDIndex = i + 1;
                }

                return false;
        }

        /// <summary>
        /// Builds the grouped sums of entries per account for the second table. Amount is summed
        /// only when specific currencies are chosen, because sums across currencies are replaced by
        /// 0. Equivalent2 is summed only under the dual-register license.
        /// </summary>
        private string ConstrucesEntriesSELECTForBalances(DPCCstruct pDPCCstruct, bool ConstructByParent = false, string AllCombineParenIDs = "", bool IsLastBalance = true)
        {
                bool HasWHERE = false;

                string LocalSQLString = "SELECT "
                        +((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs)!="") && (pDPCCstruct.CurrenciesIDs!="-1") && (pDPCCstruct.CurrenciesIDs!="0") ? "SUM(E.Amount) AS Amount," : "0 AS Amount,")
                        +"SUM(E.Equivalent) AS Equivalent,"
                        +(ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency ? "SUM(E.Equivalent2) AS Equivalent2," : "0 AS Equivalent2,")
                        + "SUM(E.Stock) AS Stock "
                        + ",[E].[OA_AccountsID] AS [OA_AccountsID]"
                        + " FROM [OA_Accounts] AS [A] RIGHT JOIN "
                        + "([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) "
                        + "ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";




                // On SQL Server the sums are limited to accounts the filtered view returns. On
                // Compact Edition all accounts are summed, and FillBalancesByID skips the ones
                // missing from the list.
                if ((MySaveDataToDatabaseForList[0].WHERE_String != "") && (!ActiveDatabase.isDBCompactEdition))
                {
                        HasWHERE = true;
                        LocalSQLString += " WHERE [E].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM ";
                        LocalSQLString += " " + MySaveDataToDatabaseForList[0].TableName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + " )";
                }


                LocalSQLString += ConstructEntriesWHERE(pDPCCstruct, HasWHERE, IsLastBalance);

                LocalSQLString += " GROUP BY [E].[OA_AccountsID]";

                return LocalSQLString;
        }

        /// <summary>
        /// Builds debit and credit turnovers by unioning one grouped subquery per sign and measure,
        /// each filling only its own column. The outer query adds them per account, or per ParentID
        /// when ConstructByParent is set. For example, entries of +100 and -30 on one account give
        /// DebitAmount 100 and CreditAmount 30.
        /// </summary>
        private string ConstrucesEntriesSELECT( DPCCstruct pDPCCstruct, bool ConstructByParent = false, string AllCombineParenIDs = "", bool IsLastBalance = true)
        {
                string LocalSQLString = "";


                LocalSQLString = "SELECT SUM(DebitAmount) AS DebitAmount," +
                        "SUM(CreditAmount) AS CreditAmount," +
                        "SUM(DebitEquivalent) AS DebitEquivalent," +
                        "SUM(CreditEquivalent) AS CreditEquivalent," +
                        "SUM(DebitEquivalent2) AS DebitEquivalent2," +
                        "SUM(CreditEquivalent2) AS CreditEquivalent2," +
                        "SUM(DebitStock) AS DebitStock," +
                        "SUM(CreditStock) AS CreditStock," +
                        ((ConstructByParent == true) ? "ParentID" : "OA_AccountsID") +
                       " FROM (";
                //the subquery is more stable at circuit conditions and the open database is using from other loops
                if ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "") &&
                        (pDPCCstruct.CurrenciesIDs != "-1") && (pDPCCstruct.CurrenciesIDs != "0"))
                {
                        // Amount turnovers appear only when explicit currency IDs are given;
                        // otherwise those columns are missing from the inner rows and come out as
                        // nothing.
                        LocalSQLString +=    "SELECT SUM([E].[Amount]) AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                                ConstrucFROM_And_WHERE("[E].[Amount]>0", pDPCCstruct, ConstructByParent,
                                                AllCombineParenIDs, IsLastBalance) +
                                        " UNION " +
                                        "SELECT 0 AS DebitAmount,ABS(SUM([E].[Amount])) AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                ConstrucFROM_And_WHERE("[E].[Amount]<0", pDPCCstruct, ConstructByParent,
                                                AllCombineParenIDs, IsLastBalance) +
                                        " UNION ";
                }
                // Equivalent turnovers are always included. ABS turns the negative sum into a
                // positive credit.
                LocalSQLString +=      "SELECT 0 AS DebitAmount,0 AS CreditAmount,SUM([E].[Equivalent]) AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                                ConstrucFROM_And_WHERE("[E].[Equivalent]>0", pDPCCstruct, ConstructByParent,
                                                AllCombineParenIDs, IsLastBalance) +
                                        " UNION " +
                                        "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,ABS(SUM([E].[Equivalent])) AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                ConstrucFROM_And_WHERE("[E].[Equivalent]<0", pDPCCstruct, ConstructByParent,
                                                AllCombineParenIDs, IsLastBalance) +
                                        " UNION ";
          // Equivalent2 turnovers are added only under the dual-register license.
          if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                {
                        LocalSQLString +=    "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,SUM([E].[Equivalent2]) AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
       ConstrucFROM_And_WHERE("[E].[Equivalent2]>0", pDPCCstruct, ConstructByParent,
                                                AllCombineParenIDs, IsLastBalance) +
                                        " UNION " +
                                        "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,ABS(SUM([E].[Equivalent2])) AS CreditEquivalent2,0 AS DebitStock,0 AS CreditStock " +
                        ConstrucFROM_And_WHERE("[E].[Equivalent2]<0", pDPCCstruct, ConstructByParent,
                                                AllCombineParenIDs, IsLastBalance) +
                                        " UNION ";
                }
                // The stock pair ends the union without a trailing UNION, so it must stay last.
                LocalSQLString +=      "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,SUM([E].[Stock]) AS DebitStock,0 AS CreditStock " +
                                ConstrucFROM_And_WHERE("[E].[Stock]>0", pDPCCstruct, ConstructByParent,
                                                AllCombineParenIDs, IsLastBalance) +
                                        " UNION " +
                                        "SELECT 0 AS DebitAmount,0 AS CreditAmount,0 AS DebitEquivalent,0 AS CreditEquivalent,0 AS DebitEquivalent2,0 AS CreditEquivalent2,0 AS DebitStock,ABS(SUM([E].[Stock])) AS CreditStock " +
                ConstrucFROM_And_WHERE("[E].[Stock]<0", pDPCCstruct, ConstructByParent,
                                                AllCombineParenIDs, IsLastBalance);

                // Grouping and ordering use the same key column that ConstrucFROM_And_WHERE
                // selected for each inner query.
                LocalSQLString += ") AS [AA] GROUP BY [AA]." + ((ConstructByParent == true) ? "[ParentID]" : "[OA_AccountsID]") +
                                " ORDER BY [AA]." + (ConstructByParent == true ? "[ParentID]" : "[OA_AccountsID]");
                return LocalSQLString;
        }

        /// <summary>
        /// Builds the FROM, WHERE and GROUP BY tail of one inner subquery. NecessaryWHERE picks the
        /// sign, and the parent list or the view filter limits the accounts. The shared entry
        /// conditions are then appended with AND.
        /// </summary>
        private string ConstrucFROM_And_WHERE(string NecessaryWHERE, DPCCstruct pDPCCstruct,
                bool ConstructByParent = false, string AllCombineParenIDs = "",
          bool IsLastBalance = true)
        {
                string LocalWHEREstring = ((ConstructByParent == true) ? ",[A].[ParentID] AS [ParentID] " : ",[A].[OA_AccountsID] AS [OA_AccountsID]")
                 + " FROM [OA_Accounts] AS [A] RIGHT JOIN "
                        + "([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) "
                        + "ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";

                LocalWHEREstring += " WHERE " + NecessaryWHERE;

                // AllCombineParenIDs is put into the SQL as is. GetTurnsByParent passes a subquery
                // over OA_TreeBranches here.
                if (ConstructByParent == true)
                        LocalWHEREstring += " AND [A].[ParentID] IN (" + AllCombineParenIDs + ") ";

                // The view filter applies only to per-account queries, so subtree totals include
                // children the filter hides.
                if ((ConstructByParent == false) && (MySaveDataToDatabaseForList[0].WHERE_String != ""))
                {
                        LocalWHEREstring += " AND [A].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM ";
                        // On Compact Edition the stored view text is inlined as a derived table
                        // aliased by the view name, and the filter is appended to it.
                        if (ActiveDatabase.isDBCompactEdition)
                                LocalWHEREstring += " (" + getViewDeclaration() + ") AS " + MySaveDataToDatabaseForList[0].TableName + " " + MySaveDataToDatabaseForList[0].WHERE_String + " )";
                        else
                                LocalWHEREstring += " " + MySaveDataToDatabaseForList[0].TableName + " " + MySaveDataToDatabaseForList[0].WHERE_String + " )";
                }

                LocalWHEREstring += ConstructEntriesWHERE(pDPCCstruct, true, IsLastBalance);

                if (ConstructByParent)
                        LocalWHEREstring += " GROUP BY [ParentID]";
                else
                        LocalWHEREstring += " GROUP BY [A].[OA_AccountsID]";


                return LocalWHEREstring;
        }

        /// <summary>
        /// Reads the stored declaration text for ViewName from OA_Views over the Compact
        /// connection, doubling any apostrophes in the name.
        /// </summary>
        private string getViewDeclaration()
        {
                return MyDORVOTRO_Tools.GetValue("ViewDeclaration", "OA_Views",
                  " ViewName =N'" + (ViewName ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
        }

        /// <summary>
        /// Fetches turnovers grouped by ParentID for the given parent ID set and turns them into
        /// balances on the rows that have ParentIDs.
        /// </summary>
        private void GetTurnsByParent(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, string AllCombineParenIDs = "")
        {

                // Reset drops both schema and rows, so a new fill cannot mix with columns from an
                // earlier run.
                EntriesByParent.Reset();

                if (ActiveDatabase.isDBCompactEdition)
                        MyDORVOTRO_Tools.FillDataTableFromDatabase(ConstrucesEntriesSELECT(pDPCCstruct, true, AllCombineParenIDs), EntriesByParent,
                                ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                else
                        MyDORVOTRO_Tools.FillDataTableFromDatabase(ConstrucesEntriesSELECT(pDPCCstruct, true, AllCombineParenIDs), EntriesByParent,
                                ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);


                FillTurnsByParent(ref ListDataTable, EntriesByParent, true, pDPCCstruct);
        }

        /// <summary>
        /// Copies each account's entry sums into its list row. Positive values become debit
        /// balances and the rest become credit balances, stock and unit costs are set, and
        /// HasResult is computed. Both sides are sorted by account ID, so the search can resume
        /// from the last match.
        /// </summary>
        private void FillBalancesByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
                ListDataTableDR = ListDataTable.Select("", "OA_AccountsID");

                DataRow Dr_To;
                DataRow Dr_From;

                int StartAccountsIDIndex = 0;
                int FindedIndex;
                for (int i = 0; i < EntriesForBalance.Rows.Count; i++)
                {
                        // Sums for accounts not in the list return -1 and are ignored.
                        FindedIndex = MyDORVOTRO_Tools.FindInDataTable(ListDataTableDR, "OA_AccountsID", EntriesForBalance.Rows[i]["OA_AccountsID"].ToString(), StartAccountsIDIndex, false);
                        if (FindedIndex > -1)
                        {
                                Dr_From = EntriesForBalance.Rows[i];
                                Dr_To = ListDataTableDR[FindedIndex];

                                // A sum of 0 goes to the credit side as 0. An Amount of -250 gives
                                // Credit balance 250 and leaves Debit balance untouched.
                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Amount"].ToString()) > 0)
                                        Dr_To["Debit balance"] = MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Amount"].ToString());
                                else
                                        Dr_To["Credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Amount"].ToString()) * -1, 8);

                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Equivalent"].ToString()) > 0)
                                        Dr_To["Debit equivalent"] = MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Equivalent"].ToString());
                                else
                                        Dr_To["Credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Equivalent"].ToString()) * -1, 8);

                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Equivalent2"].ToString()) > 0)
                                        Dr_To["Debit equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Equivalent2"].ToString());
                                else
                                        Dr_To["Credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Equivalent2"].ToString()) * -1, 8);


                                Dr_To["Stock balance"] = MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Stock"].ToString());



                                //set unit prices
                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Stock"].ToString()) != 0)
                                {
                                        // Unit cost divides value by stock; for example, Amount
                                        // 1200 and Stock 40 give 30. These columns are set only
                                        // when the stock is non-zero.
                                        Dr_To["Unit cost"] = MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Amount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Stock"].ToString());
                                        Dr_To["Unit cost by equivalent"] = MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Equivalent"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Stock"].ToString());

                                        Dr_To["Unit cost by equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Equivalent2"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(Dr_From["Stock"].ToString());

                                }


                                // Uses the balances just written, so it must come after all the
                                // column assignments.
                                Dr_To["HasResult"] = DetectHasRezult(ListDataTableDR[FindedIndex], pDPCCstruct);

                                // The next search starts at this match, because EntriesForBalance
                                // is also ordered by account ID.
                                StartAccountsIDIndex = FindedIndex;
                        }
                }
        }

        /// <summary>
        /// For each row with a ParentIDs list, it adds up the turnovers of all listed parents,
        /// which cover every account in that subtree. With IsLastBalance it then writes the net of
        /// each pair to one side and recomputes HasResult. Stock is not handled here.
        /// </summary>
        private void FillTurnsByParent(ref DataTable ListDataTable, DataTable EntriesByParent, bool IsLastBalance, DPCCstruct pDPCCstruct)
        {
                if (EntriesByParent.Rows.Count == 0)
                        return;

                EntriesByParent.CaseSensitive = true;
                // ParentID is unique after grouping, so it can serve as the key and speed up the
                // IN lookups below.
                EntriesByParent.PrimaryKey = new DataColumn[] { EntriesByParent.Columns["ParentID"] };

                for (int i = 0; i < ListDataTable.Rows.Count; i++)
                {
                        DataRow Dr_To = ListDataTable.Rows[i];
                        if (Dr_To["ParentIDs"].ToString() != "")
                        {
                                // ParentIDs holds plain integers built from account IDs, so it
                                // works directly as an expression list; for example, "ParentID IN
                                // (11,15,12,10)".
                                DataRow[] FoundRows = EntriesByParent.Select("ParentID IN (" + Dr_To["ParentIDs"].ToString() + ")", "");
                                double TmpDebitAmount = 0;
                                double TmpCreditAmount = 0;
                                double TMPDebitEquivalent = 0;
                                double TMPCreditEquivalent = 0;
                                double TMPDebitEquivalent2 = 0;
                                double TMPCreditEquivalent2 = 0;

                                for (int j = 0; j < FoundRows.Length; j++)
                                {
                                        // Each running sum is rounded to 8 places to keep
                                        // floating-point noise out of the comparisons below.
                                        TmpDebitAmount = Math.Round(TmpDebitAmount +
                                                MyDORVOTRO_Tools.GetDoubleValue(FoundRows[j]["DebitAmount"].ToString()), 8);

                                        TmpCreditAmount = Math.Round(TmpCreditAmount +
                                                MyDORVOTRO_Tools.GetDoubleValue(FoundRows[j]["CreditAmount"].ToString()), 8);

                                        TMPDebitEquivalent = Math.Round(TMPDebitEquivalent +
                                                MyDORVOTRO_Tools.GetDoubleValue(FoundRows[j]["DebitEquivalent"].ToString()), 8);

                                        TMPCreditEquivalent = Math.Round(TMPCreditEquivalent +
                                                MyDORVOTRO_Tools.GetDoubleValue(FoundRows[j]["CreditEquivalent"].ToString()), 8);

                                        TMPDebitEquivalent2 = Math.Round(TMPDebitEquivalent2 +
                                                MyDORVOTRO_Tools.GetDoubleValue(FoundRows[j]["DebitEquivalent2"].ToString()), 8);

                                        TMPCreditEquivalent2 = Math.Round(TMPCreditEquivalent2 +
                                                MyDORVOTRO_Tools.GetDoubleValue(FoundRows[j]["CreditEquivalent2"].ToString()), 8);
                                }
                                if (IsLastBalance)
                                {
                                        // Only the larger side is written. Debit 300 against
                                        // credit 120 gives Debit balance 180, and equal turnovers
                                        // write Credit balance 0.
                                        if (TmpDebitAmount > TmpCreditAmount)
                                                Dr_To["Debit balance"] = Math.Round(TmpDebitAmount - TmpCreditAmount, 8);
                                        else Dr_To["Credit balance"] = Math.Round(TmpCreditAmount - TmpDebitAmount, 8);

                                        if (TMPDebitEquivalent > TMPCreditEquivalent)
                                                Dr_To["Debit equivalent"] = Math.Round(TMPDebitEquivalent - TMPCreditEquivalent, 8);
                                        else Dr_To["Credit equivalent"] = Math.Round(TMPCreditEquivalent - TMPDebitEquivalent, 8);

                                        if (TMPDebitEquivalent2 > TMPCreditEquivalent2)
                                                Dr_To["Debit equivalent2"] = Math.Round(TMPDebitEquivalent2 - TMPCreditEquivalent2, 8);
                                        else Dr_To["Credit equivalent2"] = Math.Round(TMPCreditEquivalent2 - TMPDebitEquivalent2, 8);
                                }

                                Dr_To["HasResult"] = DetectHasRezult(Dr_To, pDPCCstruct);
                        }
                }
        }

        /// <summary>
        /// Rolls balances up the tree. Rows sorted by level and parent are visited from the deepest
        /// level upward. Each row with a result is netted and added into its parent, which marks
        /// the parent as having a result before the parent's own turn comes. Rows whose parent is
        /// not in the list become roots and add to Statistics.
        /// </summary>
        private void StartAndSumUp(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
                ListDataTable.CaseSensitive = true;
                // The key lets Rows.Find locate a parent row by its account ID. Setting it
                // requires unique account IDs in the list.
                ListDataTable.PrimaryKey = new DataColumn[] { ListDataTable.Columns["OA_AccountsID"] };

                DataRow DR_Parent_To = null;
                DataRow DRFrom;
                // In reverse order, children are visited before their parents. For example,
                // children with debit 100 and credit 30 push both into the parent, and the parent
                // then nets to debit 70.
                DataRow[] ListDataTableDR = ListDataTable.Select("", "[Level],[ParentID]");
                int tmpParentID = -1;
                for (int i = ListDataTableDR.Length - 1; i >= 0; i--)
                {
                        DRFrom = ListDataTableDR[i];

                        if (MyDORVOTRO_Tools.GetBooleanValue(DRFrom["HasResult"].ToString()))
                        {
                                // Netting before the push means a parent receives each child's
                                // balance on only one side.
                                BalanceAndCorrect(DRFrom);
                                // Siblings are adjacent in this sort, so the parent lookup runs
                                // only when ParentID changes.
                                if (tmpParentID != MyDORVOTRO_Tools.GetIntValue(DRFrom["ParentID"].ToString()))
                                {
                                        DR_Parent_To = ListDataTable.Rows.Find(DRFrom["ParentID"].ToString());
                                        tmpParentID = MyDORVOTRO_Tools.GetIntValue(DRFrom["ParentID"].ToString());
                                }
                                if (DR_Parent_To != null)
                                {
                                        SumToParent(DR_Parent_To,
                                                        MyDORVOTRO_Tools.GetDoubleValue(DRFrom["Debit balance"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(DRFrom["Credit balance"].ToString()),
                                                        MyDORVOTRO_Tools.GetDoubleValue(DRFrom["Debit equivalent"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(DRFrom["Credit equivalent"].ToString()),
                                                        MyDORVOTRO_Tools.GetDoubleValue(DRFrom["Debit equivalent2"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(DRFrom["Credit equivalent2"].ToString()),
                                                        MyDORVOTRO_Tools.GetBooleanValue(DRFrom["HasResult"].ToString())
                                        );
                                }
                                else
                                {
                                        // Only roots add to the totals, and their balances already
                                        // include all rolled-up descendants, so nothing is counted
                                        // twice.
                                        DRFrom["IsRoot"] = true;
                                        SumBalanceStatistics(DRFrom);
                                }
                        }

                }

                // Dropping the key and allowing nulls again undoes the constraints that setting
                // PrimaryKey put on OA_AccountsID.
                ListDataTable.PrimaryKey = null;
                ListDataTable.Columns["OA_AccountsID"].AllowDBNull = true;
        }

        /// <summary>
        /// Replaces each debit and credit pair with its net on one side; for example, debit 50 and
        /// credit 80 become debit 0 and credit 30. Rows without a result are left unchanged.
        /// </summary>
        private void BalanceAndCorrect(DataRow DR_To)
        {
                if (MyDORVOTRO_Tools.GetBooleanValue(DR_To["HasResult"].ToString()) == false)
                        return;

                double TMP = 0;

                TMP = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString());
                // A net of exactly zero takes the else branch and stores 0 on both sides.
                if (TMP > 0)
                {
                        DR_To["Debit balance"] = TMP;
                        DR_To["Credit balance"] = 0;
                }
                else
                {
                        DR_To["Debit balance"] = 0;
                        TMP *= -1;
                        TMP = Math.Round(TMP, 8);
                        DR_To["Credit balance"] = TMP;
                }



                TMP = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString());
                if (TMP > 0)
                {
                        DR_To["Debit equivalent"] = TMP;
                        DR_To["Credit equivalent"] = 0;
                }
                else
                {
                        DR_To["Debit equivalent"] = 0;
                        TMP *= -1;
                        TMP = Math.Round(TMP, 8);
                        DR_To["Credit equivalent"] = TMP;
                }

                TMP = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString());
                if (TMP > 0)
                {
                        DR_To["Debit equivalent2"] = TMP;
                        DR_To["Credit equivalent2"] = 0;
                }
                else
                {
                        DR_To["Debit equivalent2"] = 0;
                        TMP *= -1;
                        TMP = Math.Round(TMP, 8);
                        DR_To["Credit equivalent2"] = TMP;
                }
        }

        /// <summary>
        /// Adds one row, given by index, into the totals row, column by column, matching columns by
        /// name and rounding to 8 places.
        /// </summary>
        private void SumStatistics(ref DataTable ListDataTable, int ListDataTable_RowIndex)
        {
                // Only rows whose Nonbalance value renders as "False" count. A DBNull renders as
                // an empty string and is skipped.
                if (ListDataTable.Rows[ListDataTable_RowIndex]["Nonbalance"].ToString() == "False")
                        for (int i = 0; i < Statistics.Columns.Count; i++)
                        {
                                Statistics.Rows[0][i] =
                                        Math.Round(
                                                        MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0][i].ToString()) +
                                                        MyDORVOTRO_Tools.GetDoubleValue(ListDataTable.Rows[ListDataTable_RowIndex][Statistics.Columns[i].ColumnName].ToString()), 8);
                        }
        }

        /// <summary>
        /// Adds a root row's balances into the totals row. The same Nonbalance rule applies, and
        /// Stock balance is included with the six balance columns.
        /// </summary>
        private void SumBalanceStatistics(DataRow DR_To)
        {
                if (DR_To["Nonbalance"].ToString() == "False")
                        for (int i = 0; i < Statistics.Columns.Count; i++)
                        {
                                Statistics.Rows[0][i] =
                                        Math.Round(
                                                        MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0][i].ToString()) +
                                                        MyDORVOTRO_Tools.GetDoubleValue(DR_To[Statistics.Columns[i].ColumnName].ToString()), 8);
                        }
        }

        /// <summary>
        /// Adds a child's six netted values into the parent's columns, rounding to 8 places, and
        /// stores the child's HasResult on the parent. StartAndSumUp always passes true, so the
        /// parent is included when its own turn comes.
        /// </summary>
        private void SumToParent(DataRow DR_To, double TMPDebitBalance, double TMPCreditBalance,
                double TMPDebitEquivalent, double TMPCreditEquivalent,
                  double TMPDebitEquivalent2, double TMPCreditEquivalent2,
                bool HasResult)
        {


                DR_To["Debit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString()) +
                                TMPDebitBalance, 8);

                DR_To["Credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString()) +
                                TMPCreditBalance, 8);

                DR_To["Debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString()) +
                                TMPDebitEquivalent, 8);

                DR_To["Credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString()) +
                                TMPCreditEquivalent, 8);

                DR_To["Debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString()) +
                                TMPDebitEquivalent2, 8);

                DR_To["Credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString()) +
                                TMPCreditEquivalent2, 8);

                        DR_To["HasResult"] = HasResult; //even if was from previus iteration 
        }

        /// <summary>
        /// When zero results are hidden, marks every row without a result for deletion. The loop
        /// runs backwards because Delete can remove rows that were added and never committed, which
        /// shifts the indexes after them. AcceptChanges in ListRefresh then removes the marked
        /// rows.
        /// </summary>
        private void RemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
                if (!pDPCCstruct.ShowZeroResults)
                {
                        for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
                        {
                                if (!MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString()))
                                        ListDataTable.Rows[i].Delete();
                        }
                }
        }

        /// <summary>
        /// Decides whether a row has anything to show, according to the display mode. A non-zero
        /// stock counts when stock values are shown. "0" looks only at equivalent and "-1" only at
        /// equivalent2. Otherwise amount and equivalent are checked, and equivalent2 too under the
        /// dual-register license.
        /// </summary>
        private bool DetectHasRezult(DataRow Dr, DPCCstruct pDPCCstruct)
        {
                if ((pDPCCstruct.ShowStockValues) &&
                        (MyDORVOTRO_Tools.GetDoubleValue(Dr["Stock balance"].ToString()) != 0) )
                        return true;

                if (pDPCCstruct.CurrenciesIDs == "0") //get Equivalent only
                {
                        if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent"].ToString()) != 0)
                                return true;
                        if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent"].ToString()) != 0)
                                return true;
                }
                else
                {
                        if (pDPCCstruct.CurrenciesIDs == "-1") //get Equivalent2 only
                        {
                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent2"].ToString()) != 0)
                                        return true;
                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent2"].ToString()) != 0)
                                        return true;
                        }
                        else
                        {
                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit balance"].ToString()) != 0)
                                        return true;
                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit balance"].ToString()) != 0)
                                        return true;
                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent"].ToString()) != 0)
                                        return true;
                                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent"].ToString()) != 0)
                                        return true;
                                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                                {
                                        if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent2"].ToString()) != 0)
                                                return true;
                                        if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent2"].ToString()) != 0)
                                                return true;
                                }
                        }
                }


                return false;
        }
        #endregion
    }
}
