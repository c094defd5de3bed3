/*
 * Builds an account statement as a DataTable for one account and date range. The statement lists
 * each correspondent account's turnover per period, with the account's ancestor groups above it,
 * then a Sum row per period, a Start row with opening balances and a Total row with closing
 * balances. ListFillData, or GetDataTable which wraps it, must run first: it stores the database
 * and creates the one-element settings array that ListRefresh and the PageCount and RowCount
 * properties use. ListRefresh reads balances through Turnover and cuts the range into periods by
 * the split setting. For each period with transactions it builds SQL with getSQLStringByRange,
 * reads it through ORIS_Tools and passes the rows to AddParentsAndCalcSums, which appends them and
 * adds to shared grand totals. At the end the rows are sorted by SortType, running balances are
 * written into the Start and Sum rows, IDs are numbered and ParentID values are remapped to row
 * IDs.
 */
namespace OA_BusinessObject {
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;

    /// <summary>
    /// The class is exposed to COM. It keeps its working state in fields between calls: the query
    /// settings and result arrays for the statement, the account list, the distinct-date list, and
    /// the adapters lent by ref to ORIS_Tools. Each refresh rebuilds this state, so results from an
    /// earlier call are replaced rather than merged.
    /// </summary>
    [ComVisible(true)]
    public class JournalOrder : IDisposable
    {
        /// <summary>
        /// Public disposal entry point. It runs the managed branch of Dispose(bool), which releases
        /// the two helper objects this instance created.
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed because Dispose has already released the helpers.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed cleanup runs only when disposing is true. Otherwise the method does nothing,
        /// because every member it touches is a managed object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the array references are cleared here. The DataTables they held are not
                // disposed, and AccountsInfo and DistinctDates still refer to their tables.
                WorkingDataTableForList = null;
                DTable = null;
                DataTableForDatesDistinct = null;

                // Both helpers are created by field initialisers and owned by this instance, so
                // they are disposed here and not by callers.
                MyORIS_Tools.Dispose();
                MyTurnover.Dispose();
            }
        }

        #region JournalOrder

        /// <summary>
        /// Default source set in ListFillData's settings struct. It is also the view name passed to
        /// IsTableReadable before every read in this class.
        /// </summary>
        public string ViewName = "ViewOA_AccountStatementDetailed";
        /// <summary>
        /// Used only as the first argument of IsTableReadable. No query in this class selects from
        /// it directly.
        /// </summary>
        public string TableName = "OA_Entries";
        /// <summary>
        /// Key column written into the settings struct by ListFillData. ListSynchronizeOneRecord
        /// also uses it to locate the row to refresh.
        /// </summary>
        public string IDFieldName = "OA_EntriesID";

        /// <summary>
        /// Set during ListRefresh. It is reset to 0 at the start and later read from the turnover
        /// row's Type column. 0 selects the debit-minus-credit running balance; any other value
        /// reverses the sign and the columns.
        /// </summary>
        public int AccountType;

        /// <summary>
        /// Helper for every database read and value conversion in this class. After a failed read,
        /// its ErrorNumber, ErrorDescription and ErrorCommand are copied into the database's error
        /// list.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Provides the opening and closing balances of the statement account before any period
        /// rows are built.
        /// </summary>
        private Turnover MyTurnover = new Turnover();

        /// <summary>
        /// One-element settings array for the statement queries, created by ListFillData.
        /// ListRefresh rewrites its SQL, WHERE and ORDER BY before each period read, and PageCount
        /// and RowCount read element 0.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Element 0 receives the result of the current period query and is overwritten by the next
        /// period's read.
        /// </summary>
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Settings and result pair used only by LoadAccountsInfo. LoadAccountsInfo recreates both
        /// on every call.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] SData;
        private DataTable[] DTable;

        /// <summary>
        /// Settings and result pair used only by LoadDistinctDates. LoadDistinctDates recreates
        /// both on every call.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] SDataDatesDistinct;
        private DataTable[] DataTableForDatesDistinct;
        /// <summary>
        /// One row per distinct transaction day in the requested range, in a TDATE column holding
        /// midnight of that day. The split branches filter it in memory to decide which periods
        /// need a query.
        /// </summary>
        private DataTable DistinctDates;
        /// <summary>
        /// Cleared at the start of LoadDistinctDates and set only after a successful read, so a
        /// false value means DistinctDates must not be used.
        /// </summary>
        private bool DistinctDatesLoaded;

        /// <summary>
        /// Non-leaf accounts with ID, code, name, level, parent and back colour.
        /// GetAncestorsByParentID walks parent links through this table.
        /// </summary>
        private DataTable AccountsInfo;
        /// <summary>
        /// Same pattern as DistinctDatesLoaded: false during a load and after a failed read.
        /// </summary>
        private bool AccountsInfoLoaded;

        private bool IsExternalDBTransaction;
        /// <summary>
        /// Adapters are passed by ref to ReadDataFromDatabase, so the helper may assign them. The
        /// same pair is reused by every read in this class.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Set by ListFillData. Every other method takes connections, transactions, the timeout,
        /// the licence type and the error list from it.
        /// </summary>
        private DataBase ActiveDatabase;
        private int SELECT_TOP_RecordsCount;

        /// <summary>
        /// Valid only after ListFillData has created the settings array; before that, reading this
        /// property throws.
        /// </summary>
        public int PageCount
        {
            // Reads the page count from element 0 of the settings array. ListFillData creates that
            // array with exactly one element, so after ListFillData the else branch is not taken.
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// RowCount is read the same way as PageCount. Before ListFillData has run, the array is
        /// null and reading it throws.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Wrapper for callers that want a returned table. The table is passed by ref, and
        /// ListRefresh replaces it through CreateTable and later with a sorted copy, so the value
        /// returned is the final table. The bool from ListFillData is discarded, so after a failure
        /// the caller gets either the original empty table or a partly filled one.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, string Account = "", int SELECT_TOP_RecordsCount = 0,
                                      int PageNumber = 0)
        {
            DataTable ReturnTable = new DataTable();
            // The Structure of pDPCC supplies the date range, split period and ID filters used for
            // the whole refresh.
            this.ListFillData(pActiveDataBase, ref ReturnTable, pDPCC.Structure, Account, SELECT_TOP_RecordsCount, PageNumber);
            return ReturnTable;
        }

        /// <summary>
        /// Stores the database and creates fresh one-element settings and result arrays, then runs
        /// ListRefresh. The SQL text is set later, for each period, inside ListRefresh. The view
        /// name, key column, top count and page number set here stay in the struct for ORIS_Tools.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct, string Account = "", int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            // The arrays are recreated on every call, so SQL and WHERE text left from an earlier
            // report do not carry over.
            this.MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTableForList = new DataTable[1];

            this.MySaveDataToDatabaseForList[0].TableName = ViewName;
            this.MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            this.MySaveDataToDatabaseForList[0].WHERE_String = "";
            // The parameter of the same name hides the field here, so the caller's value is stored
            // in the struct.
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // The bool from ListRefresh becomes this method's result. The caller's table reference
            // is updated through ref.
            return this.ListRefresh(ref ListDataTable, Account, pDPCCstruct);

        }

        /// <summary>
        /// Steps back 0-6 days to the given weekday. Example: Sunday with a Monday start gives 0-1
        /// = -1, then +7 = 6 days back.
        /// </summary>
        private DateTime StartOfWeek(DateTime dt, DayOfWeek startOfWeek)
        {
            // Subtracting the two enum values gives a number from -6 to 6. A negative result means
            // the target weekday falls later in the enum's week order.
            int diff = dt.DayOfWeek - startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }
            // Using .Date drops any time of day, so the result is midnight of the week's first
            // day.
            return dt.AddDays(-1 * diff).Date;
        }

        /// <summary>
        /// Loads every non-leaf account, where Leaf is 0 or null, into AccountsInfo. Success is
        /// reported only through AccountsInfoLoaded, which is cleared first and set again after a
        /// good read, so callers test the flag after calling.
        /// </summary>
        private void LoadAccountsInfo()
        {
            AccountsInfoLoaded = false;

            SData = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            DTable = new DataTable[1];

            // Only non-leaf rows are loaded. A ParentID that points to a leaf account is therefore
            // not found, and the ancestor walk stops there.
            string SQLString = "SELECT OA_AccountsID,Account,Name,Level,ParentID,BackColor FROM OA_Accounts WHERE Leaf=0 OR Leaf Is Null";

            SData[0].ORDERBY_String = "";

            // Readability is checked for the statement's table and view, not for OA_Accounts
            // itself.
            if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
            {
                // If the table cannot be read, the query becomes 1=2 and returns an empty result.
                SData[0].WHERE_String = "1=2";
            }
            else
            {
                SData[0].SQL_SELECT_String = SQLString;
                SData[0].WHERE_String = "";
            }

            // Both the Compact Edition and SQL Server connections are passed, each with the
            // database's current transaction. The result table lands in DTable[0].
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, SData, DTable, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
            ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // The error is logged under the method name ListRefresh. The flag stays false, so
                // GetAncestorsByParentID and ListRefresh see the failure.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh",
                    "JaldaDor", 0);
                return;
            }

            // AccountsInfo refers to the table in DTable[0]; the next load creates a new array and
            // table.
            AccountsInfo = DTable[0];

            AccountsInfoLoaded = true;
        }

        /// <summary>
        /// Ancestors are walked upward until a ParentID is not found among the non-leaf accounts,
        /// then sorted by Level so the root comes first. Passing ref allows the table to be
        /// replaced by its sorted copy.
        /// </summary>
        private void GetAncestorsByParentID(int ParentID, ref DataTable Ancestors)
        {
            // The caller reuses one table for many lookups, so earlier ancestors are removed
            // before the new chain is gathered.
            Ancestors.Clear();
            // An ID of 0 or below means no parent, so the result is left empty.
            if (ParentID < 1) return;

            // ListRefresh loads the account list before any period is processed, so here it is
            // normally already present.
            if (!AccountsInfoLoaded)
            {
                LoadAccountsInfo();
            }

            // A failed load leaves Ancestors empty, and the caller then adds no ancestor rows.
            if (!AccountsInfoLoaded) return;

            while (ParentID > 0)
            {
                // Looks up the current parent among the loaded non-leaf accounts, and only the
                // first match is used.
                var rr = AccountsInfo.Select("OA_AccountsID ='" + ParentID.ToString() + "'");
                if (rr.Length > 0)
                {
                    // The new row copies ID, code, name, level and parent from the matching
                    // account. The Ancestors table must already have these columns.
                    var rw = Ancestors.NewRow();
                    rw["OA_AccountsID"] = rr[0]["OA_AccountsID"];
                    rw["Account"] = rr[0]["Account"];
                    rw["Name"] = rr[0]["Name"];
                    rw["Level"] = rr[0]["Level"];
                    rw["ParentID"] = rr[0]["ParentID"];
                    Ancestors.Rows.Add(rw);

                    // Moves one level up the chain. A ParentID of 0 ends the loop at the while
                    // test.
                    ParentID = Convert.ToInt32(rr[0]["ParentID"]);
                }
                else
                {
                    break;
                }
            }

            // Rows were gathered from the nearest parent up to the root. Example: for the chain
            // 12, then 7, then 3 with levels 2, 1 and 0, rows are added as 12, 7, 3 and the sort
            // turns them into 3, 7, 12.
            if (Ancestors.Rows.Count > 0)
            {
                var MyOrganizationView = Ancestors.DefaultView;
                MyOrganizationView.Sort = "Level";
                // ToTable builds a new table with the same columns, so the caller's variable is
                // switched to the sorted copy through ref.
                Ancestors = MyOrganizationView.ToTable();
            }
        }

        /// <summary>
        /// Reads the distinct days with non-delayed transactions inside the requested range into
        /// DistinctDates. As in LoadAccountsInfo, success is reported only through
        /// DistinctDatesLoaded.
        /// </summary>
        private void LoadDistinctDates(GalmeBex.DPCCstruct pDPCCstruct)
        {
            DistinctDatesLoaded = false;

            // Times are dropped, so the range runs from midnight of the start day up to, but not
            // including, midnight of the end day.
            DateTime DiapazonStartDate = pDPCCstruct.DiapazonStartDate.Date;
            DateTime DiapazonEndDate = pDPCCstruct.DiapazonEndDate.Date;

            SDataDatesDistinct = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            DataTableForDatesDistinct = new DataTable[1];

            // Time is stripped in SQL, so each day appears once no matter how many entries it has.
            string SQLString = "SELECT DISTINCT DATEADD(dd, 0, DATEDIFF(dd, 0, BQ.[TransactionDate])) AS [TDATE] FROM OA_Transactions AS BQ";

            // The Delay=0 condition and the half-open date test are the same ones the per-period
            // query uses, so a day listed here can produce statement rows. Dates are written as
            // yyyy-MM-dd text literals.
            SQLString += " WHERE BQ.[Delay]=0 AND BQ.[TransactionDate]>='" + DiapazonStartDate.ToString("yyyy-MM-dd") +
                         "' AND BQ.[TransactionDate]<'" + DiapazonEndDate.ToString("yyyy-MM-dd") + "'";

            SDataDatesDistinct[0].ORDERBY_String = "";

            // Same readability check as in LoadAccountsInfo, applied before the date list is read.
            if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
            {
                SDataDatesDistinct[0].WHERE_String = "1=2";
            }
            else
            {
                SDataDatesDistinct[0].SQL_SELECT_String = SQLString;
                SDataDatesDistinct[0].WHERE_String = "";
            }

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, SDataDatesDistinct, DataTableForDatesDistinct, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // The error is logged under ListRefresh, and the flag stays false, so each split
                // branch returns false.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh",
                    "JaldaDor", 0);
                return;
            }

            // The split branches later sort this table and replace the reference with the sorted
            // copy.
            DistinctDates = DataTableForDatesDistinct[0];

            DistinctDatesLoaded = true;
        }

        /// <summary>
        /// Rebuilds the whole statement into ListDataTable, which is replaced by a new table. The
        /// order is: normalise the struct, read balances through Turnover, choose a parent filter,
        /// create the columns, process each period, add the Total and Start rows, sort, write
        /// running balances, number the rows and remap ParentID. It returns false if the turnover
        /// read fails, the account or date list cannot be loaded, a split period finds no
        /// transaction days, or the empty retry after a failed read succeeds.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Account, GalmeBex.DPCCstruct pDPCCstruct)
        {
            // The struct is normalised here, before it is copied for the Turnover call and read
            // for dates, split period and filters.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Holds the account's turnover row. Row 0 supplies the start and closing balances, the
            // account type and the ParentIDs list.
            DataTable TurnoverTable = new DataTable();

            string BQParentFilter = "";
            string DataSplitPeriod = "";
            // These grand totals cover all periods. They are passed by ref into every
            // AddParentsAndCalcSums call and written to the Total row.
            double TotalSumDebitAmount = 0;
            double TotalSumCreditAmount = 0;
            double TotalSumDebitEquivalent = 0;
            double TotalSumCreditEquivalent = 0;
            double TotalSumDebitEquivalent2 = 0;
            double TotalSumCreditEquivalent2 = 0;
            double TotalSumDebitStock = 0;
            double TotalSumCreditStock = 0;

            GalmeBex.DPCCstruct TurnoverDPCCstruct = pDPCCstruct;
            // The balances are read for the whole range start to end (ShowZeroResults is set), so
            // the Start and closing balances exist even without turnover.
            TurnoverDPCCstruct.Date = TurnoverDPCCstruct.DiapazonStartDate;
            TurnoverDPCCstruct.ShowDiapazon = false;
            TurnoverDPCCstruct.ShowDate = true;
            TurnoverDPCCstruct.ShowZeroResults = true;


            // The single quote is doubled because the account code is embedded in the SQL text.
            if (!MyTurnover.ListFillData(ActiveDatabase, ref TurnoverTable, TurnoverDPCCstruct, 0, "WHERE [ViewTurnover].[Account]=N'" + Account.Replace("'", "''") + "'", "", "", 0))
            {
                // A Turnover failure ends the refresh before CreateTable runs, so the caller's
                // table is left as it was.
                return false;
            }

            // Reset here, so a run that builds no period rows ends with type 0 and not the
            // previous account's type.
            AccountType = 0;


            if (!string.IsNullOrEmpty(Account))
            {
                // When the turnover row lists ParentIDs, the report covers every account under
                // those parents instead of only the exact account code.
                if (TurnoverTable.Rows.Count > 0 && TurnoverTable.Rows[0]["ParentIDs"].ToString().Trim() != "")
                {
                    // Example: ParentIDs of "4,9" gives a filter for every account whose ParentID
                    // is 4 or 9. getSQLStringByRange then uses it in place of the exact Account
                    // match.
                    BQParentFilter = "(BQ.[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [ParentID] IN(" + TurnoverTable.Rows[0]["ParentIDs"].ToString() + ")))";
                }
            }

            // From here on ListDataTable is a new empty table with the statement columns, and rows
            // from any earlier call are gone.
            CreateTable(ref ListDataTable);

            // With an empty Account no period is processed. The table stays empty, so the Total
            // and Start rows below are skipped and the method returns true with columns only.
            if (!string.IsNullOrEmpty(Account))
            {
                // The account list is reloaded for every statement, so the ancestor rows use the
                // current accounts. A failed load ends the refresh with false.
                LoadAccountsInfo();
                if (!AccountsInfoLoaded)
                {
                    return false;
                }
                // The view's stored declaration is requested from OA_Views by view name. The
                // returned text becomes the base subquery of every period query.
                var DebitCreditID =
                    MyORIS_Tools.GetValue("ViewDeclaration", "OA_Views", "ViewName='ViewOA_AccountStatementDetailed'",
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,
                        ActiveDatabase.oTrans);


                // The split period's name selects the branch below. A name not listed matches no
                // case, so no period rows are added.
                DataSplitPeriod = pDPCCstruct.DiapazonSplitPeriod.ToString();


                var DataTableGetAncestors = new DataTable();
                DataTableGetAncestors.Columns.Add("OA_AccountsID", typeof(int));
                DataTableGetAncestors.Columns.Add("Account", typeof(string));
                DataTableGetAncestors.Columns.Add("Name", typeof(string));
                DataTableGetAncestors.Columns.Add("Level", typeof(int));
                DataTableGetAncestors.Columns.Add("ParentID", typeof(int));
                DataTableGetAncestors.Columns.Add("Category", typeof(int));


                #region PROCESS

                // Each split branch has the same shape: align the first period start, step period
                // by period, clamp each period to the requested range, skip periods without
                // transaction days, query, then append rows through AddParentsAndCalcSums. Periods
                // are appended in date order, and that order decides how rows read after sorting.
                switch (DataSplitPeriod)
                {
                    case "None":
                        {
                            // With no split, one query covers the whole requested range.
                            DateTime RangeStartDate = pDPCCstruct.DiapazonStartDate.Date;
                            DateTime RangeEndDate = pDPCCstruct.DiapazonEndDate.Date;

                            // The view declaration goes in as the base query, and the parent
                            // filter replaces the account match when ParentIDs were found.
                            string SQLString = getSQLStringByRange(RangeStartDate, RangeEndDate, Account, pDPCCstruct, BQParentFilter, DebitCreditID);
                            MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                            if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
                            {
                                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                            }
                            else
                            {
                                MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQLString;
                                MySaveDataToDatabaseForList[0].WHERE_String = "";
                            }

                            // The transaction arguments are passed as null here, while the two
                            // loaders pass the database's oCeTrans and oTrans.
                            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                            {
                                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, 
                                    "ListRefresh", "JaldaDor", 0);
                                // After a failed read, the query is retried with WHERE 1=2 to get
                                // an empty result with the right shape. The method returns false
                                // only when that retry succeeds.
                                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                                if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                {
                                    return false;
                                }
                            }

                            // An empty Range label is passed, so no period caption appears.
                            // DateFrom and DateTo get the requested range.
                            AddParentsAndCalcSums(ref ListDataTable, WorkingDataTableForList[0],
                                RangeStartDate, RangeEndDate, "",
                                ref TotalSumDebitAmount, ref TotalSumCreditAmount, ref TotalSumDebitEquivalent,
                                ref TotalSumCreditEquivalent, ref TotalSumDebitEquivalent2, ref TotalSumCreditEquivalent2,
                                ref TotalSumDebitStock, ref TotalSumCreditStock);
                        }
                        break;
                    case "Day":
                        {
                            // The Day split runs one query per distinct transaction day, not per
                            // calendar day, so days without entries never produce rows.
                            LoadDistinctDates(pDPCCstruct);

                            if (!DistinctDatesLoaded) return false;
                            // With a split period and no transactions in the range, the method
                            // returns false and the Start and Total rows are not built.
                            if (DistinctDates.Rows.Count == 0) return false;

                            // Sorting ascending makes the days appear in date order, because
                            // AddParentsAndCalcSums appends rows in call order.
                            DistinctDates.DefaultView.Sort = "TDATE ASC";
                            DistinctDates = DistinctDates.DefaultView.ToTable();

                            var RangeStartDate = pDPCCstruct.DiapazonStartDate.Date;
                            var RangeEndDate = pDPCCstruct.DiapazonEndDate.Date;

                            for (int i = 0; i < DistinctDates.Rows.Count; i++)
                            {
                                // TDATE holds midnight of the day, as truncated in SQL, so the
                                // one-day range starts exactly at the day boundary.
                                RangeStartDate = Convert.ToDateTime(DistinctDates.Rows[i]["TDATE"]);

                                // Each distinct transaction day becomes a one-day half-open range,
                                // [day, day+1).
                                string SQLString = getSQLStringByRange(RangeStartDate, RangeStartDate.AddDays(1), Account, pDPCCstruct, BQParentFilter, DebitCreditID);

                                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                                if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
                                {
                                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                }
                                else
                                {
                                    MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQLString;
                                    MySaveDataToDatabaseForList[0].WHERE_String = "";
                                }

                                if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                {
                                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                        "ListRefresh", "JaldaDor", 0);
                                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                    MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                                    if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                    {
                                        return false;
                                    }
                                }

                                // The Range label is the single day in dd.MM.yyyy form. DateTo is
                                // the following midnight, which is exclusive.
                                AddParentsAndCalcSums(ref ListDataTable, WorkingDataTableForList[0],
                                    RangeStartDate, RangeStartDate.AddDays(1), RangeStartDate.ToString("dd.MM.yyyy"),
                                    ref TotalSumDebitAmount, ref TotalSumCreditAmount, ref TotalSumDebitEquivalent,
                                    ref TotalSumCreditEquivalent, ref TotalSumDebitEquivalent2, ref TotalSumCreditEquivalent2,
                                    ref TotalSumDebitStock, ref TotalSumCreditStock);
                            }

                        }
                        break;
                    case "FiveDay":
                        {
                            LoadDistinctDates(pDPCCstruct);
                            if (!DistinctDatesLoaded) return false;
                            if (DistinctDates.Rows.Count == 0) return false;

                            // The aligned start may fall before the requested start. The loop
                            // below clamps only the first block back to it.
                            DateTime RangeStartDate = pDPCCstruct.DiapazonStartDate.Date;
                            // The range is aligned to blocks of days 1-5, 6-10, and so on. For
                            // example, day 10 gives 10/5 = 2 with remainder 0, so the block index
                            // drops to 1 and the start becomes day 6. Day 31 gives block 6, which
                            // starts on day 31.
                            int FiveDayPeriod = RangeStartDate.Day / 5;
                            int FiveDayPeriodRemainder = RangeStartDate.Day % 5;

                            if (FiveDayPeriodRemainder == 0)
                            {
                                FiveDayPeriod--;
                            }
                            // The block index yields day 1, 6, 11, 16, 21, 26 or 31, and each is
                            // valid because day 31 only arises in a month that has it. Only this
                            // first block follows the month grid; later blocks step by five days
                            // from it. Example: a start on 28 February in a non-leap year aligns
                            // to the 26th, and the next block begins on 3 March.
                            RangeStartDate = new DateTime(RangeStartDate.Year, RangeStartDate.Month, (FiveDayPeriod * 5) + 1);

                            // Periods are half-open, so the last one ends exactly at the requested
                            // end, and that day is excluded.
                            var RangeEndDate = pDPCCstruct.DiapazonEndDate.Date;

                            DataRow[] FilteredDataRows;

                            var RangeTempStartDate = RangeStartDate;
                            while (true)
                            {
                                // Each block is counted from the aligned start, while
                                // RangeTempStartDate clamps only the first block to the real range
                                // start. Example: start on the 8th gives the block 6th-11th,
                                // queried from the 8th.
                                var tmpRangeEndDate = RangeStartDate.AddDays(5);
                                // After the first block, the block start is always later than the
                                // requested start, so only the first block is clamped.
                                if (RangeTempStartDate < pDPCCstruct.DiapazonStartDate.Date)
                                {
                                    RangeTempStartDate = pDPCCstruct.DiapazonStartDate.Date;
                                }
                                // Clamping to the end keeps the last block inside the requested
                                // range, and the loop test below then ends the loop.
                                if (tmpRangeEndDate > RangeEndDate)
                                {
                                    tmpRangeEndDate = RangeEndDate;
                                }

                                // The in-memory date list lets the code skip periods with no
                                // transactions, so it avoids a database query and an empty Sum
                                // row. The DataTable filter reads #...# dates as MM/dd/yyyy.
                                FilteredDataRows = DistinctDates.Select("[TDATE]>=#" + RangeTempStartDate.ToString("MM/dd/yyyy") + "# AND [TDATE]<#" + tmpRangeEndDate.ToString("MM/dd/yyyy") + "#");

                                if (FilteredDataRows.Length > 0)
                                {


                                    // The query uses the clamped start and end, so turnover is
                                    // never read from outside the requested range.
                                    string SQLString = getSQLStringByRange(RangeTempStartDate, tmpRangeEndDate, Account, pDPCCstruct, BQParentFilter, DebitCreditID);

                                    MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                                    if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
                                    {
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                    }
                                    else
                                    {
                                        MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQLString;
                                        MySaveDataToDatabaseForList[0].WHERE_String = "";
                                    }

                                    if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                    {
                                        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                            "ListRefresh", "JaldaDor", 0);
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                                        if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                        {
                                            return false;
                                        }
                                        
                                    }

                                    // The label shows the clamped start and end. The end is
                                    // exclusive, so it is the first day after the period. Example:
                                    // a block from the 6th to the 11th covers days 6 to 10.
                                    AddParentsAndCalcSums(ref ListDataTable, WorkingDataTableForList[0],
                                        RangeTempStartDate, tmpRangeEndDate, RangeTempStartDate.ToString("dd.MM.yyyy") + " - " + tmpRangeEndDate.ToString("dd.MM.yyyy"),
                                        ref TotalSumDebitAmount, ref TotalSumCreditAmount, ref TotalSumDebitEquivalent,
                                        ref TotalSumCreditEquivalent, ref TotalSumDebitEquivalent2, ref TotalSumCreditEquivalent2,
                                        ref TotalSumDebitStock, ref TotalSumCreditStock);
                                }
                                
                                // The last block is cut at the range end, and the loop stops once
                                // a block reaches it.
                                if (tmpRangeEndDate >= RangeEndDate)
                                {
                                    break;
                                }
                                // Steps from the aligned block start, not from the clamped start,
                                // so later blocks stay five days apart.
                                RangeStartDate = RangeStartDate.AddDays(5);
                                RangeTempStartDate = RangeStartDate;
                            }
                        }
                        break;
                    case "Week":
                        {
                            LoadDistinctDates(pDPCCstruct);
                            if (!DistinctDatesLoaded) return false;
                            if (DistinctDates.Rows.Count == 0) return false;

                            // Starts from the requested start; StartOfWeek then moves it back to
                            // the Monday of that week.
                            DateTime RangeStartDate = pDPCCstruct.DiapazonStartDate.Date;

                            // Weeks start on Monday. A range starting on Sunday the 7th begins its
                            // first week on Monday the 1st, and that week is clamped back to the
                            // 7th.
                            RangeStartDate = StartOfWeek(RangeStartDate, DayOfWeek.Monday);

                            // The week loop ends once a clamped week reaches this exclusive end.
                            var RangeEndDate = pDPCCstruct.DiapazonEndDate.Date;

                            DataRow[] FilteredDataRows;

                            var RangeTempStartDate = RangeStartDate;
                            while (true)
                            {
                                // Each week spans seven days from its Monday start, before
                                // clamping to the range end.
                                var tmpRangeEndDate = RangeStartDate.AddDays(7);

                                if (RangeTempStartDate < pDPCCstruct.DiapazonStartDate.Date)
                                {
                                    RangeTempStartDate = pDPCCstruct.DiapazonStartDate.Date;
                                }
                                if (tmpRangeEndDate > RangeEndDate)
                                {
                                    tmpRangeEndDate = RangeEndDate;
                                }

                                // The same in-memory check as for five-day blocks, so weeks with
                                // no transaction day are skipped without a query.
                                FilteredDataRows = DistinctDates.Select("[TDATE]>=#" + RangeTempStartDate.ToString("MM/dd/yyyy") + "# AND [TDATE]<#" + tmpRangeEndDate.ToString("MM/dd/yyyy") + "#");

                                if (FilteredDataRows.Length > 0)
                                {
                                    string SQLString = getSQLStringByRange(RangeTempStartDate, tmpRangeEndDate, Account, pDPCCstruct, BQParentFilter, DebitCreditID);

                                    MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                                    if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
                                    {
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                    }
                                    else
                                    {
                                        MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQLString;
                                        MySaveDataToDatabaseForList[0].WHERE_String = "";
                                    }

                                    if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                    {
                                        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                            "ListRefresh", "JaldaDor", 0);
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                                        if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                        {
                                            return false;
                                        }
                                    }

                                    // Week rows get a "start - end" label, where the end is the
                                    // following Monday or the clamped range end.
                                    AddParentsAndCalcSums(ref ListDataTable, WorkingDataTableForList[0],
                                        RangeTempStartDate, tmpRangeEndDate, RangeTempStartDate.ToString("dd.MM.yyyy") + " - " + tmpRangeEndDate.ToString("dd.MM.yyyy"),
                                        ref TotalSumDebitAmount, ref TotalSumCreditAmount, ref TotalSumDebitEquivalent,
                                        ref TotalSumCreditEquivalent, ref TotalSumDebitEquivalent2, ref TotalSumCreditEquivalent2,
                                        ref TotalSumDebitStock, ref TotalSumCreditStock);
                                }


                                if (tmpRangeEndDate >= RangeEndDate)
                                {
                                    break;
                                }
                                // Moves to the next Monday, and the loop's first check does not
                                // change it because it is already past the requested start.
                                RangeStartDate = RangeStartDate.AddDays(7);
                                RangeTempStartDate = RangeStartDate;
                            }
                        }

                        break;
                    case "TenDay":
                        {
                            LoadDistinctDates(pDPCCstruct);
                            if (!DistinctDatesLoaded) return false;
                            if (DistinctDates.Rows.Count == 0) return false;

                            DateTime RangeStartDate = pDPCCstruct.DiapazonStartDate.Date;

                            // Ten-day blocks are aligned the same way as five-day blocks. For
                            // example, day 20 gives block 1, which starts on day 11, and day 31
                            // gives block 3, which starts on day 31.
                            int TenDayPeriod = RangeStartDate.Day / 10;
                            int TenDayPeriodRemainder = RangeStartDate.Day % 10;
                            if (TenDayPeriodRemainder == 0)
                            {
                                TenDayPeriod--;
                            }
                            // Days 1-10 map to 1, 11-20 to 11, 21-30 to 21 and 31 to 31. Later
                            // blocks step by ten days and are not realigned at month boundaries.
                            // Example: starting on the 25th of a 30-day month gives blocks from
                            // the 21st, then the 1st, then the 11th of the next month.
                            RangeStartDate = new DateTime(RangeStartDate.Year, RangeStartDate.Month, (TenDayPeriod * 10) + 1);


                            var RangeEndDate = pDPCCstruct.DiapazonEndDate.Date;

                            DataRow[] FilteredDataRows;

                            var RangeTempStartDate = RangeStartDate;
                            while (true)
                            {
                                // Each block is ten days from its unclamped start, then cut at the
                                // range end.
                                var tmpRangeEndDate = RangeStartDate.AddDays(10);

                                if (RangeTempStartDate < pDPCCstruct.DiapazonStartDate.Date)
                                {
                                    RangeTempStartDate = pDPCCstruct.DiapazonStartDate.Date;
                                }
                                if (tmpRangeEndDate > RangeEndDate)
                                {
                                    tmpRangeEndDate = RangeEndDate;
                                }

                                FilteredDataRows = DistinctDates.Select("[TDATE]>=#" + RangeTempStartDate.ToString("MM/dd/yyyy") + "# AND [TDATE]<#" + tmpRangeEndDate.ToString("MM/dd/yyyy") + "#");

                                if (FilteredDataRows.Length > 0)
                                {

                                    string SQLString = getSQLStringByRange(RangeTempStartDate, tmpRangeEndDate, Account, pDPCCstruct, BQParentFilter, DebitCreditID);

                                    MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                                    if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
                                    {
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                    }
                                    else
                                    {
                                        MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQLString;
                                        MySaveDataToDatabaseForList[0].WHERE_String = "";
                                    }

                                    if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                    {
                                        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                            "ListRefresh", "JaldaDor", 0);
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                                        if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                        {
                                            return false;
                                        }
                                    }

                                    // Ten-day rows use the same "start - end" label with an
                                    // exclusive end date.
                                    AddParentsAndCalcSums(ref ListDataTable, WorkingDataTableForList[0],
                                        RangeTempStartDate, tmpRangeEndDate, RangeTempStartDate.ToString("dd.MM.yyyy") + " - " + tmpRangeEndDate.ToString("dd.MM.yyyy"),
                                        ref TotalSumDebitAmount, ref TotalSumCreditAmount, ref TotalSumDebitEquivalent,
                                        ref TotalSumCreditEquivalent, ref TotalSumDebitEquivalent2, ref TotalSumCreditEquivalent2,
                                        ref TotalSumDebitStock, ref TotalSumCreditStock);
                                }

                                if (tmpRangeEndDate >= RangeEndDate)
                                {
                                    break;
                                }
                                RangeStartDate = RangeStartDate.AddDays(10);
                                RangeTempStartDate = RangeStartDate;
                            }
                        }

                        break;
                    case "Month":
                        {
                            LoadDistinctDates(pDPCCstruct);
                            if (!DistinctDatesLoaded) return false;
                            if (DistinctDates.Rows.Count == 0) return false;

                            DateTime RangeStartDate = pDPCCstruct.DiapazonStartDate.Date;

                            // Aligned to the 1st of the start month. Example: a range from the
                            // 15th gives a first period from the 15th up to the 1st of the next
                            // month.
                            RangeStartDate = new DateTime(RangeStartDate.Year, RangeStartDate.Month, 1);

                            var RangeEndDate = pDPCCstruct.DiapazonEndDate.Date;

                            DataRow[] FilteredDataRows;

                            var RangeTempStartDate = RangeStartDate;
                            while (true)
                            {
                                // AddMonths keeps the 1st, so every later period is a whole
                                // calendar month until the end clamp.
                                var tmpRangeEndDate = RangeStartDate.AddMonths(1);

                                if (RangeTempStartDate < pDPCCstruct.DiapazonStartDate.Date)
                                {
                                    RangeTempStartDate = pDPCCstruct.DiapazonStartDate.Date;
                                }
                                if (tmpRangeEndDate > RangeEndDate)
                                {
                                    tmpRangeEndDate = RangeEndDate;
                                }

                                FilteredDataRows = DistinctDates.Select("[TDATE]>=#" + RangeTempStartDate.ToString("MM/dd/yyyy") + "# AND [TDATE]<#" + tmpRangeEndDate.ToString("MM/dd/yyyy") + "#");

                                if (FilteredDataRows.Length > 0)
                                {


                                    string SQLString = getSQLStringByRange(RangeTempStartDate, tmpRangeEndDate, Account, pDPCCstruct, BQParentFilter, DebitCreditID);

                                    MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                                    if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
                                    {
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                    }
                                    else
                                    {
                                        MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQLString;
                                        MySaveDataToDatabaseForList[0].WHERE_String = "";
                                    }

                                    if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                    {
                                        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                            "ListRefresh", "JaldaDor", 0);
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                                        if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                        {
                                            return false;
                                        }
                                    }

                                    // Month rows are labelled from the clamped start to the first
                                    // day of the next month, or to the range end.
                                    AddParentsAndCalcSums(ref ListDataTable, WorkingDataTableForList[0],
                                        RangeTempStartDate, tmpRangeEndDate, RangeTempStartDate.ToString("dd.MM.yyyy") + " - " + tmpRangeEndDate.ToString("dd.MM.yyyy"),
                                        ref TotalSumDebitAmount, ref TotalSumCreditAmount, ref TotalSumDebitEquivalent,
                                        ref TotalSumCreditEquivalent, ref TotalSumDebitEquivalent2, ref TotalSumCreditEquivalent2,
                                        ref TotalSumDebitStock, ref TotalSumCreditStock);
                                }

                                if (tmpRangeEndDate >= RangeEndDate)
                                {
                                    break;
                                }
                                // Steps by calendar month from the 1st, so months of different
                                // length are handled by AddMonths.
                                RangeStartDate = RangeStartDate.AddMonths(1);
                                RangeTempStartDate = RangeStartDate;
                            }
                        }

                        break;
                    case "Quarter":
                        {
                            LoadDistinctDates(pDPCCstruct);
                            if (!DistinctDatesLoaded) return false;
                            if (DistinctDates.Rows.Count == 0) return false;

                            // Starts from the requested start; the branches below move it to the
                            // first day of its calendar quarter.
                            DateTime RangeStartDate = pDPCCstruct.DiapazonStartDate.Date;

                            // The start is aligned to the first day of its calendar quarter.
                            if (RangeStartDate.Month < 4)
                            {
                                RangeStartDate = new DateTime(RangeStartDate.Year, 1, 1);
                            }
                            else if (RangeStartDate.Month < 7)
                            {
                                RangeStartDate = new DateTime(RangeStartDate.Year, 4, 1);
                            }
                            else if (RangeStartDate.Month < 10)
                            {
                                RangeStartDate = new DateTime(RangeStartDate.Year, 7, 1);
                            }
                            else
                            {
                                RangeStartDate = new DateTime(RangeStartDate.Year, 10, 1);
                            }

                            var RangeEndDate = pDPCCstruct.DiapazonEndDate.Date;

                            DataRow[] FilteredDataRows;

                            var RangeTempStartDate = RangeStartDate;
                            while (true)
                            {
                                // Three months from a quarter's first day give the next quarter's
                                // first day, for example 1 April to 1 July.
                                var tmpRangeEndDate = RangeStartDate.AddMonths(3);

                                if (RangeTempStartDate < pDPCCstruct.DiapazonStartDate.Date)
                                {
                                    RangeTempStartDate = pDPCCstruct.DiapazonStartDate.Date;
                                }
                                if (tmpRangeEndDate > RangeEndDate)
                                {
                                    tmpRangeEndDate = RangeEndDate;
                                }

                                FilteredDataRows = DistinctDates.Select("[TDATE]>=#" + RangeTempStartDate.ToString("MM/dd/yyyy") + "# AND [TDATE]<#" + tmpRangeEndDate.ToString("MM/dd/yyyy") + "#");

                                if (FilteredDataRows.Length > 0)
                                {


                                    string SQLString = getSQLStringByRange(RangeTempStartDate, tmpRangeEndDate, Account, pDPCCstruct, BQParentFilter, DebitCreditID);

                                    MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                                    if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
                                    {
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                    }
                                    else
                                    {
                                        MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQLString;
                                        MySaveDataToDatabaseForList[0].WHERE_String = "";
                                    }

                                    if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                    {
                                        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                            "ListRefresh", "JaldaDor", 0);
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                                        if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                        {
                                            return false;
                                        }
                                    }

                                    AddParentsAndCalcSums(ref ListDataTable, WorkingDataTableForList[0],
                                        RangeTempStartDate, tmpRangeEndDate, RangeTempStartDate.ToString("dd.MM.yyyy") + " - " + tmpRangeEndDate.ToString("dd.MM.yyyy"),
                                        ref TotalSumDebitAmount, ref TotalSumCreditAmount, ref TotalSumDebitEquivalent,
                                        ref TotalSumCreditEquivalent, ref TotalSumDebitEquivalent2, ref TotalSumCreditEquivalent2,
                                        ref TotalSumDebitStock, ref TotalSumCreditStock);
                                }
                                
                                if (tmpRangeEndDate >= RangeEndDate)
                                {
                                    break;
                                }

                                // Moves to the next quarter start; RangeTempStartDate follows so
                                // the next period starts unclamped.
                                RangeStartDate = RangeStartDate.AddMonths(3);
                                RangeTempStartDate = RangeStartDate;
                            }
                        }

                        break;
                    case "Year":
                        {
                            LoadDistinctDates(pDPCCstruct);
                            if (!DistinctDatesLoaded) return false;
                            if (DistinctDates.Rows.Count == 0) return false;

                            DateTime RangeStartDate = pDPCCstruct.DiapazonStartDate.Date;

                            // Aligned to 1 January of the start year, so every later period is a
                            // whole calendar year until the end clamp.
                            RangeStartDate = new DateTime(RangeStartDate.Year, 1, 1);

                            var RangeEndDate = pDPCCstruct.DiapazonEndDate.Date;

                            DataRow[] FilteredDataRows;

                            var RangeTempStartDate = RangeStartDate;
                            while (true)
                            {
                                // One year from 1 January gives the next 1 January. The last year
                                // is cut at the range end.
                                var tmpRangeEndDate = RangeStartDate.AddYears(1);

                                if (RangeTempStartDate < pDPCCstruct.DiapazonStartDate.Date)
                                {
                                    RangeTempStartDate = pDPCCstruct.DiapazonStartDate.Date;
                                }
                                if (tmpRangeEndDate > RangeEndDate)
                                {
                                    tmpRangeEndDate = RangeEndDate;
                                }

                                FilteredDataRows = DistinctDates.Select("[TDATE]>=#" + RangeTempStartDate.ToString("MM/dd/yyyy") + "# AND [TDATE]<#" + tmpRangeEndDate.ToString("MM/dd/yyyy") + "#");

                                if (FilteredDataRows.Length > 0)
                                {
                                    string SQLString = getSQLStringByRange(RangeTempStartDate, tmpRangeEndDate, Account, pDPCCstruct, BQParentFilter, DebitCreditID);
                                    MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                                    if (!ActiveDatabase.IsTableReadable(this.TableName, ViewName))
                                    {
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                    }
                                    else
                                    {
                                        MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQLString;
                                        MySaveDataToDatabaseForList[0].WHERE_String = "";
                                    }

                                    if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                    {
                                        ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                            "ListRefresh", "JaldaDor", 0);
                                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                                        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                                        if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                                        {
                                            return false;
                                        }
                                    }

                                    AddParentsAndCalcSums(ref ListDataTable, WorkingDataTableForList[0],
                                        RangeTempStartDate, tmpRangeEndDate, RangeTempStartDate.ToString("dd.MM.yyyy") + " - " + tmpRangeEndDate.ToString("dd.MM.yyyy"),
                                        ref TotalSumDebitAmount, ref TotalSumCreditAmount, ref TotalSumDebitEquivalent,
                                        ref TotalSumCreditEquivalent, ref TotalSumDebitEquivalent2, ref TotalSumCreditEquivalent2,
                                        ref TotalSumDebitStock, ref TotalSumCreditStock);
                                }
                                
                                if (tmpRangeEndDate >= RangeEndDate)
                                {
                                    break;
                                }

                                // Steps by one calendar year and resets the clamped start to the
                                // new year start.
                                RangeStartDate = RangeStartDate.AddYears(1);
                                RangeTempStartDate = RangeStartDate;
                            }
                        }
                        break;
                }

                #endregion PROCESS
            }
            
            #region CALC SUM
            
            // The Total row takes the closing balances from the first turnover row and the
            // turnover sums gathered across all periods.
            if (ListDataTable.Rows.Count > 0)
            {
                var NewRow = ListDataTable.NewRow();
                // The Total row is labelled with the requested end date, which is exclusive. Its
                // balance columns come from the turnover row, and its amount columns from the
                // grand totals gathered across all periods.
                NewRow["Range"] = pDPCCstruct.DiapazonEndDate.Date.ToString("dd.MM.yyyy");
                NewRow["Correspondent account"] = "Total";
                NewRow["Debit amount"] = TotalSumDebitAmount;
                NewRow["Credit amount"] = TotalSumCreditAmount;
                NewRow["Debit equivalent"] = TotalSumDebitEquivalent;
                NewRow["Credit equivalent"] = TotalSumCreditEquivalent;
                NewRow["Debit equivalent2"] = TotalSumDebitEquivalent2;
                NewRow["Credit equivalent2"] = TotalSumCreditEquivalent2;
                NewRow["Debit stock"] = TotalSumDebitStock;
                NewRow["Credit stock"] = TotalSumCreditStock;
                NewRow["Debit balance"] = TurnoverTable.Rows[0]["Debit balance"];
                NewRow["Credit balance"] = TurnoverTable.Rows[0]["Credit balance"];
                NewRow["Debit equivalent balance"] = TurnoverTable.Rows[0]["Debit equivalent"];
                NewRow["Credit equivalent balance"] = TurnoverTable.Rows[0]["Credit equivalent"];
                NewRow["Debit equivalent2 balance"] = TurnoverTable.Rows[0]["Debit equivalent2"];
                NewRow["Credit equivalent2 balance"] = TurnoverTable.Rows[0]["Credit equivalent2"];
                NewRow["Stock balance"] = TurnoverTable.Rows[0]["Stock balance"];
                // SortType 2 places this row after every period row once the table is sorted. The
                // level pass below also stops before the last row, so this row keeps ParentID 0.
                NewRow["Level"] = 0;
                NewRow["ParentID"] = 0;
                NewRow["SortType"] = 2;
                ListDataTable.Rows.Add(NewRow);
            }
            // Count - 1 leaves the Total row just added (if any) with its closing balances. Every
            // other row is reset to 0 before the running balance is filled in.
            for (int i = 0; i < ListDataTable.Rows.Count - 1; i++)
            {
                ListDataTable.Rows[i]["Debit balance"] = 0;
                ListDataTable.Rows[i]["Credit balance"] = 0;
                ListDataTable.Rows[i]["Debit equivalent balance"] = 0;
                ListDataTable.Rows[i]["Credit equivalent balance"] = 0;
                ListDataTable.Rows[i]["Debit equivalent2 balance"] = 0;
                ListDataTable.Rows[i]["Credit equivalent2 balance"] = 0;
                ListDataTable.Rows[i]["Stock balance"] = 0;
            }
            // The Start row is added after the Total row, but it moves to the top when the table
            // is sorted by SortType.
            if (TurnoverTable.Rows.Count > 0 && ListDataTable.Rows.Count > 0)
            {
                // AccountType is read from the turnover row only when period rows exist; otherwise
                // it stays 0.
                AccountType = MyORIS_Tools.GetIntValue(TurnoverTable.Rows[0]["Type"].ToString());
                var NewRow = ListDataTable.NewRow();
                    // Only the opening balances, account ID and labels are set, and its amount
                    // columns stay empty. SortType 0 moves it to the top once the table is sorted.
                    NewRow["Range"] = pDPCCstruct.DiapazonStartDate.Date.ToString("dd.MM.yyyy");
                    NewRow["Debit balance"] = TurnoverTable.Rows[0]["Start debit balance"];
                    NewRow["Credit balance"] = TurnoverTable.Rows[0]["Start credit balance"];
                    NewRow["Debit equivalent balance"] = TurnoverTable.Rows[0]["Start debit equivalent"];
                    NewRow["Credit equivalent balance"] = TurnoverTable.Rows[0]["Start credit equivalent"];
                    NewRow["Debit equivalent2 balance"] = TurnoverTable.Rows[0]["Start debit equivalent2"];
                    NewRow["Credit equivalent2 balance"] = TurnoverTable.Rows[0]["Start credit equivalent2"];
                    NewRow["Stock balance"] = TurnoverTable.Rows[0]["Start stock balance"];
                    NewRow["CorrAccountID"] = TurnoverTable.Rows[0]["OA_AccountsID"];
                    NewRow["Correspondent account"] = "Start";
                    NewRow["Level"] = 0;
                    NewRow["SortType"] = 0;
                    NewRow["ParentID"] = 0;
                    ListDataTable.Rows.Add(NewRow);
            }
            #endregion CALC SUM


            if (!string.IsNullOrEmpty(Account) && ListDataTable.Rows.Count > 0)
            {
                // Sorting by SortType puts the rows in this order: Start (0), period rows in
                // insertion order (1), Total (2). The running balance and the level pass below
                // depend on this order.
                DataView MyOrganizationView = ListDataTable.DefaultView;
                MyOrganizationView.Sort = "SortType";
                // ToTable returns a new table, so ListDataTable now refers to the sorted copy,
                // which is what the caller receives through ref.
                ListDataTable = MyOrganizationView.ToTable();

                // These are signed running balances. Their sign convention depends on AccountType,
                // and only the Start and Sum rows take part.
                double GsumDebitBalance, GsumDebitEquivalentBalance, GsumDebitEquivalent2Balance, Gstockbalance;
                double Gtdebitamount=0;
                double Gtcreditamount=0;
                double Gtdebitequivalent=0;
                double Gtcreditequivalent=0;
                double Gtdebitequivalent2=0;
                double Gtcreditequivalent2=0;

                // The running balance starts from the "Start" row (SortType 0, so it is first
                // after sorting) and then advances by each period's "Sum" row. The per-account
                // rows never affect it.
                var FilteredDataRows = ListDataTable.Select("[Correspondent account]='Start' OR [Correspondent account]='Sum'");
                // Type 0 keeps the balance as debit minus credit. Any other type keeps it as
                // credit minus debit, and the positive side is written to the matching column.
                if (AccountType == 0)
                {
                    if (FilteredDataRows.Length > 0)
                    {
                        // The opening balance is a signed value. Example: Start debit 100 and
                        // credit 30 give 70.
                        GsumDebitBalance = MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Debit balance"].ToString(), 8) -
                                      MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Credit balance"].ToString(), 8);
                        GsumDebitEquivalentBalance =
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Debit equivalent balance"].ToString(), 8) -
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Credit equivalent balance"].ToString(), 8);
                        GsumDebitEquivalent2Balance =
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Debit equivalent2 balance"].ToString(), 8) -
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Credit equivalent2 balance"].ToString(), 8);
                        Gstockbalance =
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Stock balance"].ToString(), 8);

                        // The loop starts at 1 because row 0 supplies the opening balance. Each
                        // later row adds one period's Sum turnover.
                        for (int i = 1; i < FilteredDataRows.Length; i++)
                        {
                            var row = FilteredDataRows[i];

                            // Example: a running balance of 70 with a Sum of debit 50 and credit
                            // 200 becomes 70 + 50 - 200 = -80, so 80 is written to Credit balance.
                            GsumDebitBalance += MyORIS_Tools.GetDoubleValue(row["Debit amount"].ToString(), 8) -
                                           MyORIS_Tools.GetDoubleValue(row["Credit amount"].ToString(), 8);
                            GsumDebitEquivalentBalance += MyORIS_Tools.GetDoubleValue(row["Debit equivalent"].ToString(), 8) -
                                                     MyORIS_Tools.GetDoubleValue(row["Credit equivalent"].ToString(), 8);
                            GsumDebitEquivalent2Balance += MyORIS_Tools.GetDoubleValue(row["Debit equivalent2"].ToString(), 8) -
                                                     MyORIS_Tools.GetDoubleValue(row["Credit equivalent2"].ToString(), 8);
                            // Stock balance is kept as debit minus credit with its sign, in one
                            // column, for either account type.
                            Gstockbalance += MyORIS_Tools.GetDoubleValue(row["Debit stock"].ToString(), 8) -
                                             MyORIS_Tools.GetDoubleValue(row["Credit stock"].ToString(), 8);

                            // A zero balance lands in the credit column. The other column keeps
                            // the 0 set earlier, because only one of the pair is written.
                            if (GsumDebitBalance > 0)
                            {
                                row["Debit balance"] = GsumDebitBalance;
                            }
                            else
                            {
                                row["Credit balance"] = -GsumDebitBalance;
                            }
                            if (GsumDebitEquivalentBalance > 0)
                            {
                                row["Debit equivalent balance"] = GsumDebitEquivalentBalance;
                            }
                            else
                            {
                                row["Credit equivalent balance"] = -GsumDebitEquivalentBalance;
                            }
                            if (GsumDebitEquivalent2Balance > 0)
                            {
                                row["Debit equivalent2 balance"] = GsumDebitEquivalent2Balance;
                            }
                            else
                            {
                                row["Credit equivalent2 balance"] = -GsumDebitEquivalent2Balance;
                            }

                            row["Stock balance"] = Gstockbalance;


                            Gtdebitamount += MyORIS_Tools.GetDoubleValue(row["Debit amount"].ToString(), 8);
                            Gtdebitequivalent += MyORIS_Tools.GetDoubleValue(row["Debit equivalent"].ToString(), 8);
                            Gtdebitequivalent2 += MyORIS_Tools.GetDoubleValue(row["Debit equivalent2"].ToString(), 8);
                            Gtcreditamount += MyORIS_Tools.GetDoubleValue(row["Credit amount"].ToString(), 8);
                            Gtcreditequivalent += MyORIS_Tools.GetDoubleValue(row["Credit equivalent"].ToString(), 8);
                            Gtcreditequivalent2 += MyORIS_Tools.GetDoubleValue(row["Credit equivalent2"].ToString(), 8);
                        }
                    }
                }
                else
                {
                    if (FilteredDataRows.Length > 0)
                    {
                        // Reversed convention: credit minus debit. Example: Start credit 500 and
                        // debit 120 give 380, which stays in Credit balance while it remains
                        // positive.
                        GsumDebitBalance = MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Credit balance"].ToString(), 8) -
                                      MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Debit balance"].ToString(), 8);
                        GsumDebitEquivalentBalance =
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Credit equivalent balance"].ToString(), 8) -
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Debit equivalent balance"].ToString(), 8);
                        GsumDebitEquivalent2Balance =
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Credit equivalent2 balance"].ToString(), 8) -
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Debit equivalent2 balance"].ToString(), 8);
                        Gstockbalance =
                            MyORIS_Tools.GetDoubleValue(FilteredDataRows[0]["Stock balance"].ToString(), 8);

                        for (int i = 1; i < FilteredDataRows.Length; i++)
                        {
                            var row = FilteredDataRows[i];

                            // For this account type, credit raises the balance and debit lowers
                            // it. Example: 380 with a Sum of debit 400 and credit 0 gives -20,
                            // written as Debit balance 20.
                            GsumDebitBalance += MyORIS_Tools.GetDoubleValue(row["Credit amount"].ToString(), 8) -
                                           MyORIS_Tools.GetDoubleValue(row["Debit amount"].ToString(), 8);
                            GsumDebitEquivalentBalance += MyORIS_Tools.GetDoubleValue(row["Credit equivalent"].ToString(), 8) -
                                                     MyORIS_Tools.GetDoubleValue(row["Debit equivalent"].ToString(), 8);
                            GsumDebitEquivalent2Balance += MyORIS_Tools.GetDoubleValue(row["Credit equivalent2"].ToString(), 8) -
                                                     MyORIS_Tools.GetDoubleValue(row["Debit equivalent2"].ToString(), 8);
                            // Stock uses the same debit-minus-credit rule as for type 0 accounts.
                            Gstockbalance += MyORIS_Tools.GetDoubleValue(row["Debit stock"].ToString(), 8) -
                                             MyORIS_Tools.GetDoubleValue(row["Credit stock"].ToString(), 8);

                            row["Stock balance"] = Gstockbalance;

                            // A zero result goes to Debit balance here, the reverse of the type 0
                            // branch.
                            if (GsumDebitBalance > 0)
                            {
                                row["Credit balance"] = GsumDebitBalance;
                            }
                            else
                            {
                                row["Debit balance"] = -GsumDebitBalance;
                            }
                            if (GsumDebitEquivalentBalance > 0)
                            {
                                row["Credit equivalent balance"] = GsumDebitEquivalentBalance;
                            }
                            else
                            {
                                row["Debit equivalent balance"] = -GsumDebitEquivalentBalance;
                            }
                            if (GsumDebitEquivalent2Balance > 0)
                            {
                                row["Credit equivalent2 balance"] = GsumDebitEquivalent2Balance;
                            }
                            else
                            {
                                row["Debit equivalent2 balance"] = -GsumDebitEquivalent2Balance;
                            }
                            
                            
                            Gtdebitamount += MyORIS_Tools.GetDoubleValue(row["Debit amount"].ToString(), 8);
                            Gtdebitequivalent += MyORIS_Tools.GetDoubleValue(row["Debit equivalent"].ToString(), 8);
                            Gtdebitequivalent2 += MyORIS_Tools.GetDoubleValue(row["Debit equivalent2"].ToString(), 8);
                            Gtcreditamount += MyORIS_Tools.GetDoubleValue(row["Credit amount"].ToString(), 8);
                            Gtcreditequivalent += MyORIS_Tools.GetDoubleValue(row["Credit equivalent"].ToString(), 8);
                            Gtcreditequivalent2 += MyORIS_Tools.GetDoubleValue(row["Credit equivalent2"].ToString(), 8);

                        }
                    }
                }

                // IDs are 1-based and follow the sorted row order.
                for (int i = 1; i <= ListDataTable.Rows.Count; i++)
                {
                    // The numbering uses the sorted order, so the Start row gets ID 1 and the
                    // Total row the highest ID.
                    ListDataTable.Rows[i - 1]["ID"] = i;
                }

                //LEVELS
                for (int i = 2; i < ListDataTable.Rows.Count-1; i++)
                {
                    // The value read here is still the account ID, because each row is remapped
                    // only in its own iteration and CorrAccountID is never changed.
                    int MyParentID = MyORIS_Tools.GetIntValue(ListDataTable.Rows[i]["ParentID"].ToString());
                    if (MyParentID > 0)
                    {
                        for (int j = i - 1; j > 0; j-- )
                        {
                            if (MyORIS_Tools.GetIntValue(ListDataTable.Rows[j]["CorrAccountID"].ToString()) == MyParentID)
                            {
                                // Example: a row with ParentID 4, whose parent account sits at
                                // index 5 with ID 6, gets ParentID 6.
                                ListDataTable.Rows[i]["ParentID"] = ListDataTable.Rows[j]["ID"];
                                break;
                            }
                        }
                    }
                }
            }
            TurnoverTable = null;
            // The method also returns true when Account was empty or when the split name matched
            // no case, which leaves the table without period rows.
            return true;
        }

        /// <summary>
        /// Refreshes one row of a list table by ID through ORIS_Tools. The ActiveDatabase and
        /// ViewName parameters hide the fields of the same name, so the passed values are used. The
        /// key column comes from the IDFieldName field, not from the ID_FieldName parameter.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName,
                     this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                     ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

        }

        /// <summary>
        /// The caller's WHERE is used as is unless ShowDiapazon is set; otherwise the date range
        /// and the ID filters are added in front of it.
        /// </summary>
        private string ConstrucesEntriesWHERE(GalmeBex.DPCCstruct pDPCCstruct, string CurretWHERE = "")
        {
            // Starts empty; when ShowDiapazon is false the caller's clause is returned in its
            // place.
            string OurWHERE = "";

            if (pDPCCstruct.ShowDiapazon)
            {
                // Dates are formatted by SQLDateTime, which is told whether the database is
                // Compact Edition. The currency filter is skipped for an empty, "0" or "-1" list,
                // while the cost centre and cost unit filters apply whenever their lists are not
                // empty. Each list passes through SQLIDList first.
                OurWHERE = "WHERE [ViewOA_AccountStatementDetailed].[Transaction date]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
                          " AND [ViewOA_AccountStatementDetailed].[Transaction date]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) +
                          (MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" &&
                           MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1" ? " AND [ViewOA_AccountStatementDetailed].[OA_CurrenciesID] IN (" + SQLIDList(pDPCCstruct.CurrenciesIDs) + ")" : "") +
                          (MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "" ? "AND [ViewOA_AccountStatementDetailed].[OA_CostCentreID] IN (" + SQLIDList(pDPCCstruct.CostCentreIDs) + ")" : "") +
                          (MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "" ? " AND [ViewOA_AccountStatementDetailed].[OA_CostUnitID] IN (" + SQLIDList(pDPCCstruct.CostUnitIDs) + ")" : "");


                // A leading "WHERE " in the caller's clause is removed so that it can be joined
                // with AND.
                if (CurretWHERE.Trim() != "")
                {
                    bool InsertANDWord = false;
                    // Example: " WHERE A=1 " is trimmed, its first six characters match
                    // case-insensitively, and " AND A=1" is appended.
                    if (CurretWHERE.Trim().Length > 6)
                    {
                        if (CurretWHERE.Trim().Substring(0, 6).ToUpper() == "WHERE ")
                        {
                            InsertANDWord = true;
                        }
                    }
                    if (InsertANDWord)
                    {
                        OurWHERE += " AND " + CurretWHERE.Trim().Substring(6);
                    }
                    else
                    {
                        // A clause without the keyword is joined as it stands, after trimming.
                        OurWHERE += " AND " + CurretWHERE.Trim();
                    }
                }
            }
            else
            {
                // Without ShowDiapazon, the caller's clause is returned untouched even if it is
                // empty.
                OurWHERE = CurretWHERE;
            }

            

            return OurWHERE;
        }

        /// <summary>
        /// Replaces the caller's reference with a new table. Its column names match those written
        /// by AddParentsAndCalcSums and by the Start and Total rows. SortType marks Start (0),
        /// period rows (1) and Total (2), and ID is numbered after sorting.
        /// </summary>
        private void CreateTable(ref DataTable ListDataTable)
        {
            ListDataTable = new DataTable();
            // Holds the period label. It is set only on the first row of each period and on the
            // Start and Total rows.
            ListDataTable.Columns.Add("Range", typeof(String));
            ListDataTable.Columns.Add("CorrAccountID", typeof(Int32));
            ListDataTable.Columns.Add("Correspondent account", typeof(String));
            ListDataTable.Columns.Add("Correspondent account back color", typeof(Int32));
            ListDataTable.Columns.Add("Level", typeof(Int32));
            ListDataTable.Columns.Add("OA_ItemsID", typeof(Int32));
            ListDataTable.Columns.Add("OA_DebitorCreditorID", typeof(Int32));
            ListDataTable.Columns.Add("Category", typeof(Int32));
            ListDataTable.Columns.Add("Correspondent account name", typeof(String));
            // Holds the account ID of the parent until ListRefresh's level pass replaces it with a
            // row ID.
            ListDataTable.Columns.Add("ParentID", typeof(Int32));
            ListDataTable.Columns.Add("Debit amount", typeof(Double));
            ListDataTable.Columns.Add("Credit amount", typeof(Double));
            ListDataTable.Columns.Add("Debit equivalent", typeof(Double));
            ListDataTable.Columns.Add("Credit equivalent", typeof(Double));
            ListDataTable.Columns.Add("Debit equivalent2", typeof(Double));
            ListDataTable.Columns.Add("Credit equivalent2", typeof(Double));
            ListDataTable.Columns.Add("Debit stock", typeof(Double));
            ListDataTable.Columns.Add("Credit stock", typeof(Double));
            // The balance columns are filled only for the Start, Sum and Total rows. Every other
            // row is reset to 0 before the running balance is written.
            ListDataTable.Columns.Add("Debit balance", typeof(Double));
            ListDataTable.Columns.Add("Credit balance", typeof(Double));
            ListDataTable.Columns.Add("Debit equivalent balance", typeof(Double));
            ListDataTable.Columns.Add("Credit equivalent balance", typeof(Double));
            ListDataTable.Columns.Add("Debit equivalent2 balance", typeof(Double));
            ListDataTable.Columns.Add("Credit equivalent2 balance", typeof(Double));
            ListDataTable.Columns.Add("Stock balance", typeof(Double));
            // DateFrom is inclusive and DateTo exclusive, matching the range of the query that
            // produced the row.
            ListDataTable.Columns.Add("DateFrom", typeof(DateTime));
            ListDataTable.Columns.Add("DateTo", typeof(DateTime));
            ListDataTable.Columns.Add("SortType", typeof(Int16));
            ListDataTable.Columns.Add("ID", typeof(Int32));
        }

        /// <summary>
        /// BaseQuery is the view declaration SQL, which is wrapped as a subquery. Turnover is
        /// grouped per correspondent account and ordered by account code.
        /// </summary>
        private string getSQLStringByRange(DateTime RangeStartDate, DateTime RangeEndDate, string Account, GalmeBex.DPCCstruct pDPCCstruct, string BQParentFilter, string BaseQuery)
        {
            string SQLString = "";


            // The selected columns and the GROUP BY list match, so each result row is one
            // correspondent combination with its summed turnover.
            SQLString = "SELECT BQ.[CorrAccountID],BQ.[Correspondent account],BQ.[OA_ItemsID],BQ.[OA_DebitorCreditorID],BQ.[Category],BQ.[Correspondent account name],BQ.[Correspondent account back color],BQ.[ParentID],"
            + "SUM(BQ.[Debit amount]) AS [Debit amount],SUM(BQ.[Credit amount]) AS [Credit amount],SUM(BQ.[Debit equivalent]) AS [Debit equivalent],SUM(BQ.[Credit equivalent]) AS [Credit equivalent],"
            + "SUM(BQ.[Debit equivalent2]) AS [Debit equivalent2],SUM(BQ.[Credit equivalent2]) AS [Credit equivalent2],SUM([Debit stock]) AS [Debit stock],SUM([Credit stock]) AS [Credit stock]  FROM (" + BaseQuery + ") AS BQ";


            // Transaction dates use a half-open range, so an entry on RangeEndDate belongs to the
            // next period.
            SQLString += " WHERE BQ.[Delay]=0 AND BQ.[Transaction date]>='" + RangeStartDate.ToString("yyyy-MM-dd") +
                         "' AND BQ.[Transaction date]<'" + RangeEndDate.ToString("yyyy-MM-dd") + "'";

            if (string.IsNullOrEmpty(Account))
            {
                // With no account given, the filter compares against an empty code.
                SQLString += " AND BQ.[Account]=N''";
            }
            else
            {
                //define account parent
                if (BQParentFilter=="")
                {
                    // Single quotes are doubled, so an account code O'1 becomes N'O''1'.
                    SQLString += " AND BQ.[Account]=N'" + Account.Replace("'", "''") + "'";
                }
                else
                {
                    SQLString += " AND " + BQParentFilter;
                }
                
            }

            // Each non-blank list is parsed by SQLIDList before it is put into the IN clause, so
            // only integers reach the SQL.
            if (pDPCCstruct.CostCentreIDs.Trim() != "")
            {
                SQLString += " AND BQ.[OA_CostCentreID] IN(" + SQLIDList(pDPCCstruct.CostCentreIDs) + ")";
            }
            if ( pDPCCstruct.CostUnitIDs.Trim() != "")
            {
                SQLString += " AND BQ.[OA_CostUnitID] IN(" + SQLIDList(pDPCCstruct.CostUnitIDs) + ")";
            }
            // A currency filter is added only when CurrenciesIDs parses to a positive integer, so
            // "0", "-1" and empty mean all currencies.
            if (MyORIS_Tools.GetIntValue(pDPCCstruct.CurrenciesIDs) > 0)
            {
                // The currency condition is an equality, unlike the IN lists above.
                SQLString += " AND BQ.[OA_CurrenciesID] =" + SQLIDList(pDPCCstruct.CurrenciesIDs);
            }
            // Grouping by every non-summed column yields one row per correspondent account, item,
            // debtor or creditor, category and parent combination.
            SQLString += "  GROUP BY BQ.[CorrAccountID],BQ.[Correspondent account],BQ.[OA_ItemsID],BQ.[OA_DebitorCreditorID],BQ.[Category],BQ.[Correspondent account name],BQ.[Correspondent account back color],BQ.[ParentID]";
            // Ordering by account code sets the order in which AddParentsAndCalcSums appends the
            // rows.
            SQLString += " ORDER BY BQ.[Correspondent account]";

            return SQLString;
        }

        /// <summary>
        /// Each comma-separated part is parsed as an invariant integer and re-emitted, so only
        /// numbers reach the IN list. A part that is not a number throws FormatException.
        /// </summary>
        private static string SQLIDList(string IDs)
        {
            // Example: " 3, 05,7" becomes "3,5,7". An empty part, such as one from a trailing
            // comma, fails to parse.
            var Parts = IDs.Split(',');
            for (int i = 0; i < Parts.Length; i++)
            {
                Parts[i] = int.Parse(Parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", Parts);
        }

        /// <summary>
        /// Appends one period's rows to ListDataTable in this order: any missing ancestor accounts,
        /// then each correspondent row, then a "Sum" row. Leaf amounts are rolled up into their
        /// ancestor rows and added to the grand totals passed by ref. If WorkTable is empty,
        /// nothing is added.
        /// </summary>
        private void AddParentsAndCalcSums(ref DataTable ListDataTable, DataTable WorkTable,
                                            DateTime StartDate, DateTime EndDate, string Range,
                                            ref double TotalSumDebitAmount, ref double TotalSumCreditAmount,
                                            ref double TotalSumDebitEquivalent, ref double TotalSumCreditEquivalent,
                                            ref double TotalSumDebitEquivalent2, ref double TotalSumCreditEquivalent2,
                                            ref double TotalSumDebitStock, ref double TotalSumCreditStock)
        {
            DataRow NewRow;
            double sumDebitAmount = 0;
            double sumCreditAmount = 0;
            double sumDebitEquivalent = 0;
            double sumCreditEquivalent = 0;
            double sumDebitEquivalent2 = 0;
            double sumCreditEquivalent2 = 0;
            double sumDebitStock = 0;
            double sumCreditStock = 0;

            // Set once the Range label has been written for this period, so later rows of the
            // period leave Range empty.
            bool InsertRange = false;
            int DefaultRowsCount;

            int tmpParentID;

            // Ancestor buffer that GetAncestorsByParentID reuses for every row of this period. Its
            // columns must include the ones that method writes.
            var DataTableGetAncestors = new DataTable();
            DataTableGetAncestors.Columns.Add("OA_AccountsID", typeof(int));
            DataTableGetAncestors.Columns.Add("Account", typeof(string));
            DataTableGetAncestors.Columns.Add("Name", typeof(string));
            DataTableGetAncestors.Columns.Add("Level", typeof(int));
            DataTableGetAncestors.Columns.Add("ParentID", typeof(int));
            DataTableGetAncestors.Columns.Add("BackColor", typeof(int));

            bool AddParentRow, CalculationItTotals;
            int currLevel;

            if (WorkTable.Rows.Count > 0)
            {
//PROCESS ROWS
                InsertRange = false;
                // Rows before this index belong to earlier periods. Every search below stays at or
                // after it, so each period gets its own ancestor rows and its own sums.
                DefaultRowsCount = ListDataTable.Rows.Count;

                sumDebitAmount = 0;
                sumCreditAmount = 0;
                sumDebitEquivalent = 0;
                sumCreditEquivalent = 0;
                sumDebitEquivalent2 = 0;
                sumCreditEquivalent2 = 0;
                sumDebitStock = 0;
                sumCreditStock = 0;

                int InsertNewRowByID;

                for (int i = 0; i < WorkTable.Rows.Count; i++)
                {
                    currLevel = 0;//For current account level
                    // The leaf's ParentID as returned by the query. Only values above 0 trigger
                    // the ancestor handling, and other rows stay at level 0.
                    tmpParentID = MyORIS_Tools.GetIntValue(WorkTable.Rows[i]["ParentID"].ToString());
                    if (tmpParentID > 0)
                    {//CREATE PARENT ACCOUNT IF NOT EXISTS
                        AddParentRow = false;
                        // This looks for an earlier row of this period with the same parent; if
                        // one exists, the ancestors are already in place and its Level is reused
                        // for this row.
                        for (int MyListDataTableIndex = ListDataTable.Rows.Count - 1;
                            MyListDataTableIndex >= DefaultRowsCount;
                            MyListDataTableIndex--)
                        {
                            if (tmpParentID == MyORIS_Tools.GetIntValue(ListDataTable.Rows[MyListDataTableIndex]["ParentID"].ToString()))
                            {
                                AddParentRow = true;
                                currLevel = MyORIS_Tools.GetIntValue(ListDataTable.Rows[MyListDataTableIndex]["Level"].ToString());
                                break;
                            }
                        }
                        // Otherwise the whole ancestor chain is fetched, root first, and each
                        // ancestor missing from this period is appended before the leaf row.
                        if (!AddParentRow)
                        {
                            GetAncestorsByParentID(tmpParentID, ref DataTableGetAncestors);
                            if (DataTableGetAncestors.Rows.Count > 0)
                            {
                                for (int ii = 0; ii < DataTableGetAncestors.Rows.Count; ii++)
                                {
                                    CalculationItTotals = false;

                                    // The ancestor's account ID is compared with CorrAccountID of
                                    // this period's rows to detect an ancestor that is already
                                    // present.
                                    InsertNewRowByID = MyORIS_Tools.GetIntValue(DataTableGetAncestors.Rows[ii]["OA_AccountsID"].ToString());

                                    // An ancestor may already be present from a sibling branch in
                                    // this period, so it is added only when no row of this period
                                    // carries its ID.
                                    for (int MyListDataTableIndex = ListDataTable.Rows.Count - 1;
                                        MyListDataTableIndex >= DefaultRowsCount;
                                        MyListDataTableIndex--)
                                    {
                                        if (InsertNewRowByID == MyORIS_Tools.GetIntValue(ListDataTable.Rows[MyListDataTableIndex]["CorrAccountID"].ToString()))
                                        {
                                            CalculationItTotals = true;
                                            break;
                                        }
                                    }

                                    if (!CalculationItTotals)
                                    {
                                        NewRow = ListDataTable.NewRow();

                                        NewRow["CorrAccountID"] = DataTableGetAncestors.Rows[ii]["OA_AccountsID"];
                                        NewRow["Correspondent account"] = DataTableGetAncestors.Rows[ii]["Account"];
                                        NewRow["Correspondent account back color"] = DataTableGetAncestors.Rows[ii]["BackColor"];
                                        NewRow["Correspondent account name"] = DataTableGetAncestors.Rows[ii]["Name"];
                                        // Ancestor rows start with empty amount columns. The
                                        // roll-up below adds each leaf's amounts to them.
                                        NewRow["ParentID"] = DataTableGetAncestors.Rows[ii]["ParentID"];
                                        NewRow["DateFrom"] = StartDate;
                                        NewRow["DateTo"] = EndDate;
                                        NewRow["SortType"] = 1;
                                        // Only the first row of each period gets the Range label,
                                        // so the period caption shows once at the top of its
                                        // group.
                                        if (!InsertRange)
                                        {
                                            NewRow["Range"] = Range;
                                            InsertRange = true;
                                        }
                                        // The level comes from the account data, not from the
                                        // position in the chain. Example: ancestors at levels 0
                                        // and 1 give the leaf row level 2.
                                        NewRow["Level"] = DataTableGetAncestors.Rows[ii]["Level"];
                                        // The child row is placed one level below the deepest
                                        // ancestor just added. Ancestors come sorted by Level, so
                                        // the last one added is the deepest.
                                        currLevel = MyORIS_Tools.GetIntValue(DataTableGetAncestors.Rows[ii]["Level"].ToString()) + 1;
                                        ListDataTable.Rows.Add(NewRow);
                                    }
                                }
                            }
                        }
                    }

//PROCESS ROW
                    NewRow = ListDataTable.NewRow();
                    // Every query column is copied as is, including DBNull values.
                    NewRow["CorrAccountID"] = WorkTable.Rows[i]["CorrAccountID"];
                    NewRow["Correspondent account"] = WorkTable.Rows[i]["Correspondent account"];
                    NewRow["Correspondent account back color"] = WorkTable.Rows[i]["Correspondent account back color"];
                    NewRow["OA_ItemsID"] = WorkTable.Rows[i]["OA_ItemsID"];
                    NewRow["OA_DebitorCreditorID"] = WorkTable.Rows[i]["OA_DebitorCreditorID"];
                    NewRow["Category"] = WorkTable.Rows[i]["Category"];
                    NewRow["Correspondent account name"] = WorkTable.Rows[i]["Correspondent account name"];
                    NewRow["ParentID"] = WorkTable.Rows[i]["ParentID"];
                    NewRow["Debit amount"] = WorkTable.Rows[i]["Debit amount"];
                    NewRow["Credit amount"] = WorkTable.Rows[i]["Credit amount"];
                    NewRow["Debit equivalent"] = WorkTable.Rows[i]["Debit equivalent"];
                    NewRow["Credit equivalent"] = WorkTable.Rows[i]["Credit equivalent"];
                    NewRow["Debit equivalent2"] = WorkTable.Rows[i]["Debit equivalent2"];
                    NewRow["Credit equivalent2"] = WorkTable.Rows[i]["Credit equivalent2"];
                    NewRow["Debit stock"] = WorkTable.Rows[i]["Debit stock"];
                    NewRow["Credit stock"] = WorkTable.Rows[i]["Credit stock"];
                    // If no ancestor row was added first, the leaf row itself carries the period's
                    // Range label.
                    if (!InsertRange)
                    {
                        NewRow["Range"] = Range;
                        InsertRange = true;
                    }
                    NewRow["DateFrom"] = StartDate;
                    NewRow["DateTo"] = EndDate;
                    NewRow["SortType"] = 1;
                    NewRow["Level"] = currLevel;

                    // Each amount is converted once through GetDoubleValue with 8 and reused for
                    // the period sums, the grand totals and the parent roll-up, so all three see
                    // the same value.
                    double tRowDebitAmount = MyORIS_Tools.GetDoubleValue(NewRow["Debit amount"].ToString(), 8);
                    double tRowCreditAmount = MyORIS_Tools.GetDoubleValue(NewRow["Credit amount"].ToString(), 8);
                    double tRowDebitEquivalent = MyORIS_Tools.GetDoubleValue(NewRow["Debit equivalent"].ToString(), 8);
                    double tRowCreditEquivalent = MyORIS_Tools.GetDoubleValue(NewRow["Credit equivalent"].ToString(), 8);
                    double tRowDebitEquivalent2 = MyORIS_Tools.GetDoubleValue(NewRow["Debit equivalent2"].ToString(), 8);
                    double tRowCreditEquivalent2 = MyORIS_Tools.GetDoubleValue(NewRow["Credit equivalent2"].ToString(), 8);
                    double tRowDebitStock = MyORIS_Tools.GetDoubleValue(NewRow["Debit stock"].ToString(), 8);
                    double tRowCreditStock = MyORIS_Tools.GetDoubleValue(NewRow["Credit stock"].ToString(), 8);
                    //Calculating totals
                    sumDebitAmount += tRowDebitAmount;
                    sumCreditAmount += tRowCreditAmount;
                    sumDebitEquivalent += tRowDebitEquivalent;
                    sumCreditEquivalent += tRowCreditEquivalent;
                    sumDebitEquivalent2 += tRowDebitEquivalent2;
                    sumCreditEquivalent2 += tRowCreditEquivalent2;
                    sumDebitStock += tRowDebitStock;
                    sumCreditStock += tRowCreditStock;

                    // The same leaf values feed the grand totals across periods. Ancestor rows
                    // never enter either sum, so parent amounts are not counted twice.
                    TotalSumDebitAmount += tRowDebitAmount;
                    TotalSumCreditAmount += tRowCreditAmount;
                    TotalSumDebitEquivalent += tRowDebitEquivalent;
                    TotalSumCreditEquivalent += tRowCreditEquivalent;
                    TotalSumDebitEquivalent2 += tRowDebitEquivalent2;
                    TotalSumCreditEquivalent2 += tRowCreditEquivalent2;
                    TotalSumDebitStock += tRowDebitStock;
                    TotalSumCreditStock += tRowCreditStock;


                    //UPDATE SUMM(recursively)
                    tmpParentID = MyORIS_Tools.GetIntValue(NewRow["ParentID"].ToString()); //use temp var because new row goes in the middle cycle
                    // The leaf row is appended before its parents are updated, which is why the
                    // search below starts at Count - 2.
                    ListDataTable.Rows.Add(NewRow);
                    if (tmpParentID > 0)
                    {//UPDATE PARENT ONLY WHEN THIS IS NECESSARY
                        // Count - 2 skips the row just added, so the search starts at the last row
                        // that was in the table before it.
                        int _MyListDataTableIndex = ListDataTable.Rows.Count - 2; //-(1(New Row) + 1(already has update values by default))
                        // Climbs the chain one parent per pass: find the parent row within this
                        // period, add the leaf amounts, then continue with that row's own
                        // ParentID. Example: a leaf under 7, which is under 3, updates row 7, then
                        // row 3, and row 3's ParentID of 0 ends the loop.
                        while (tmpParentID > 0)
                        {
                            // Rows with an index below DefaultRowsCount belong to earlier periods,
                            // so the climb stops here and parents are summed only within the
                            // current period.
                            if (_MyListDataTableIndex < DefaultRowsCount) //Don't be belongs to current Range data
                            {
                                break;
                            }

                            // Records the ID being searched, so a search that finds no row can be
                            // detected after the for loop.
                            InsertNewRowByID = tmpParentID;

                            for (int MyListDataTableIndex = _MyListDataTableIndex;
                                MyListDataTableIndex >= DefaultRowsCount;
                                MyListDataTableIndex--)
                            {
                                if (tmpParentID == MyORIS_Tools.GetIntValue(ListDataTable.Rows[MyListDataTableIndex]["CorrAccountID"].ToString()))
                                {
                                    // The matched ancestor row is updated in place, and the new
                                    // leaf row is not changed here.
                                    NewRow = ListDataTable.Rows[MyListDataTableIndex];

                                    // Parent totals are rounded to 8 decimals on every addition so
                                    // repeated double sums stay comparable with values read
                                    // through GetDoubleValue(..., 8).
                                    NewRow["Debit amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(NewRow["Debit amount"].ToString(), 8) + tRowDebitAmount, 8);
                                    NewRow["Credit amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(NewRow["Credit amount"].ToString(), 8) + tRowCreditAmount, 8);
                                    NewRow["Debit equivalent"] = Math.Round(MyORIS_Tools.GetDoubleValue(NewRow["Debit equivalent"].ToString(), 8) + tRowDebitEquivalent, 8);
                                    NewRow["Credit equivalent"] = Math.Round(MyORIS_Tools.GetDoubleValue(NewRow["Credit equivalent"].ToString(), 8) + tRowCreditEquivalent, 8);
                                    NewRow["Debit equivalent2"] = Math.Round(MyORIS_Tools.GetDoubleValue(NewRow["Debit equivalent2"].ToString(), 8) + tRowDebitEquivalent2, 8);
                                    NewRow["Credit equivalent2"] = Math.Round(MyORIS_Tools.GetDoubleValue(NewRow["Credit equivalent2"].ToString(), 8) + tRowCreditEquivalent2, 8);
                                    NewRow["Debit stock"] = Math.Round(MyORIS_Tools.GetDoubleValue(NewRow["Debit stock"].ToString(), 8) + tRowDebitStock, 8);
                                    NewRow["Credit stock"] = Math.Round(MyORIS_Tools.GetDoubleValue(NewRow["Credit stock"].ToString(), 8) + tRowCreditStock, 8);

                                    // The next ID to climb to is this ancestor's own ParentID,
                                    // which is still an account ID at this point.
                                    tmpParentID = MyORIS_Tools.GetIntValue(ListDataTable.Rows[MyListDataTableIndex]["ParentID"].ToString());

                                    // The next ancestor is searched only above the parent just
                                    // updated, because an ancestor row is always added before its
                                    // descendants within one range.
                                    _MyListDataTableIndex = MyListDataTableIndex - 1; // less one because this cell aleready did

                                    break;
                                }
                            }
                            // If no row with this parent ID was found, tmpParentID is unchanged
                            // and this break ends the climb; without it the while loop would never
                            // end.
                            if (InsertNewRowByID == tmpParentID)
                            {
                                break;
                            }
                        }
                    }
                }

                // The "Sum" row closes each period and holds only that period's leaf turnover. The
                // running balance pass later looks for rows with this name.
                NewRow = ListDataTable.NewRow();
                NewRow["Correspondent account"] = "Sum";
                NewRow["Debit amount"] = sumDebitAmount;
                NewRow["Credit amount"] = sumCreditAmount;
                NewRow["Debit equivalent"] = sumDebitEquivalent;
                NewRow["Credit equivalent"] = sumCreditEquivalent;
                NewRow["Debit equivalent2"] = sumDebitEquivalent2;
                NewRow["Credit equivalent2"] = sumCreditEquivalent2;
                NewRow["Debit stock"] = sumDebitStock;
                NewRow["Credit stock"] = sumCreditStock;
                NewRow["DateFrom"] = StartDate;
                NewRow["DateTo"] = EndDate;
                // Its CorrAccountID and Range stay empty. Only the turnover and date columns are
                // set, and ListRefresh fills the balance columns later.
                NewRow["Level"] = 0;
                NewRow["ParentID"] = 0;
                NewRow["SortType"] = 1;
                ListDataTable.Rows.Add(NewRow);
            }
        }

        #endregion
    }
}
